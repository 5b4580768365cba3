/*
 * Static catalogue of quest upgrades. GetQuestUpgradeList returns the ids, and GetQuestUpgradeData
 * builds a fresh definition for one id. A definition holds a level cap, a description, a value
 * formula (initialValue + perLevelInc × level), a cost formula (initialCost + costIncPerLevel ×
 * level), optional feature or unlock requirements, an icon and a display style. QuestUpgrade reads
 * these definitions on each cost lookup and purchase, and every id in the list has a matching case
 * in the switch.
 */
using System.Collections.Generic;

public class QuestUpgradeData
{
    public int id;
    /// <summary>
    /// The level cap; 1 marks a one-time purchase.
    /// </summary>
    public int maxLevel;
    public string desc;
    /// <summary>
    /// Value at level 0; it stays 0 when an entry leaves it unset.
    /// </summary>
    public double initialValue;
    /// <summary>
    /// Defaults to 1, so an entry that omits it, such as id 50, has value 0 + 1 × 1 = 1 after its
    /// single purchase.
    /// </summary>
    public double perLevelInc = 1;
    /// <summary>
    /// Cost of the first purchase, at level 0.
    /// </summary>
    public double initialCost;
    /// <summary>
    /// Added to the cost once for each level already owned; when it is 0, every level costs the
    /// same.
    /// </summary>
    public double costIncPerLevel;
    /// <summary>
    /// Left at the enum's default when an entry names no feature requirement.
    /// </summary>
    public Feature featureReq;
    /// <summary>
    /// Only id 100 sets this, using it instead of featureReq.
    /// </summary>
    public Unlocks unlockReq;
    /// <summary>
    /// Set to true on the slot, foreman, faction and other one-off unlock entries.
    /// </summary>
    public bool unlock;
    public string icon;
    /// <summary>
    /// Only ids 5, 6 and 20 set a multiplier display.
    /// </summary>
    public UpgradeDisplayType displayType;

	public static List<int> GetQuestUpgradeList()
	{
		// A new list is built on each call, so callers may change it without affecting later
		// calls.
		return new List<int> { 1, 2, 3, 4, 5, 6, 7, 20, 50, 55, 60, 70, 72, 100, 200, 220, 300, 400, 410, 500, 510, 520, 600, 700, 800, 1000, 1010, 1200 };
	}

	/// <summary>
	/// Builds a new object on every call, so changing a returned definition does not affect later
	/// lookups; unknown ids return null.
	/// </summary>
	public static QuestUpgradeData GetQuestUpgradeData(int id)
	{
		switch(id)
		{
			// Value goes from 3 at level 0 to 7 at max level 4; the four purchases cost 5, 20, 35
			// and 50, 110 in all.
			case 1: return new QuestUpgradeData{ id = id, maxLevel = 4, desc = "+1 offered daily quest", initialValue = 3, perLevelInc = 1, initialCost = 5, costIncPerLevel = 15, icon = "Icons/UI/calendar" };
			case 2: return new QuestUpgradeData{ id = id, maxLevel = 5, desc = "+1 offered weekly quest", initialValue = 2, perLevelInc = 1, initialCost = 10, costIncPerLevel = 10, icon = "Icons/UI/calendar" };
			case 3: return new QuestUpgradeData{ id = id, maxLevel = 6, desc = "+1 offered monthly quest", initialValue = 1, perLevelInc = 1, initialCost = 15, costIncPerLevel = 5, icon = "Icons/UI/calendar" };
			case 4: return new QuestUpgradeData{ id = id, maxLevel = 9, desc = "Increase max quest rarity tier", initialValue = 0, perLevelInc = 1, initialCost = 10, costIncPerLevel = 10 };
			// Value rises by 0.1 per level, from 1.0 to 2.0 at level 10.
			case 5: return new QuestUpgradeData{ id = id, maxLevel = 10, desc = "Increase odds for higher rarity quests", initialValue = 1, perLevelInc = .1, initialCost = 4, costIncPerLevel = 2, icon = "Icons/Rarity/any", displayType = UpgradeDisplayType.xMultiplier };
			case 6: return new QuestUpgradeData{ id = id, maxLevel = 10, desc = "Increase crest rewards", initialValue = 1, perLevelInc = .1, initialCost = 10, costIncPerLevel = 5, icon = "Icons/Resources/questCrest", displayType = UpgradeDisplayType.xMultiplier };
			// A smaller step of 0.05 gives 1.5 at level 10.
			case 7: return new QuestUpgradeData{ id = id, maxLevel = 10, desc = "Increase quest requirement divider", initialValue = 1, perLevelInc = .05, initialCost = 10, costIncPerLevel = 5, icon = "Icons/Bonuses/questRequirements" };

			// Because costIncPerLevel is 0, each of the 20 levels costs 1, and value climbs from 1
			// to 3.
			case 20: return new QuestUpgradeData{ id = id, maxLevel = 20, desc = "Increase flush generation speed 10%", initialValue = 1, perLevelInc = .1, initialCost = 1, costIncPerLevel = 0, icon = "Icons/UI/marketplace/flush", displayType = UpgradeDisplayType.xMultiplier };

			case 50: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "+1 skill slot", initialCost = 200, unlock = true, icon = "Icons/Battle/skill" };
			case 55: return new QuestUpgradeData{ id = id, maxLevel = 10, desc = "+10 talent points for all heroes", initialCost = 10, costIncPerLevel = 10, icon = "Icons/UI/talentPoints" };
			case 60: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "+1 hero slot", initialCost = 200, unlock = true, icon = "Icons/Resources/Hero" };
			case 70: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Hire a new foreman", initialCost = 200, unlock = true, icon = "Icons/Foremen/foreman5" };
			case 72: return new QuestUpgradeData{ id = id, maxLevel = 4, desc = "+5% permanent build speed and efficiency boost", initialValue = 1, perLevelInc = .05, initialCost = 25, costIncPerLevel = 25, icon = "Icons/Bonuses/buildSpeed" };
			// Gated by Unlocks.factions through unlockReq rather than through featureReq.
			case 100: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a new (sucky) faction", initialCost = 100, unlock = true, unlockReq = Unlocks.factions, icon = "Icons/Factions/10" };
			case 200: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a new alchemizer", initialCost = 30, unlock = true, featureReq = Feature.alchemy, icon = "Icons/UI/marketplace/alchemizer" };
			case 220: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a new distiller", initialCost = 30, unlock = true, featureReq = Feature.apothecary, icon = "Icons/UI/apothecary/distiller" };
			case 300: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "+1 forge queue", initialCost = 25, unlock = true, featureReq = Feature.blacksmith, icon = "Icons/buildings/Forge" };

			// Three purchases that cost 40, 80 and 120.
			case 400: return new QuestUpgradeData{ id = id, maxLevel = 3, desc = "Unlock a new artifact", initialCost = 40, costIncPerLevel = 40, unlock = true, featureReq = Feature.artifacts, icon = "Icons/Resources/artifact" };
			case 410: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a new artifact charger", initialCost = 100, unlock = true, featureReq = Feature.artifacts, icon = "Icons/UI/artifacts/battery" };

			case 500: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a new expedition team", initialCost = 100, unlock = true, featureReq = Feature.expedition, icon = "Icons/Expedition/cart" };
			case 510: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "+1 available expedition to choose from", initialCost = 20, unlock = true, featureReq = Feature.expedition, icon = "Icons/Expedition/cart" };
			case 520: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Discover how to undertake rare expeditions to hunt ghosts", initialCost = 40, unlock = true, featureReq = Feature.expedition, icon = "Icons/Expedition/crestQuest" };

			case 600: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a new research team", initialCost = 150, unlock = true, featureReq = Feature.research, icon = "Icons/Resources/Research" };
			case 700: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a new blessing slot", initialCost = 150, unlock = true, featureReq = Feature.blessings, icon = "Icons/Resources/blessing" };
			case 800: return new QuestUpgradeData{ id = id, maxLevel = 3, desc = "Unlock a new book", initialCost = 50, costIncPerLevel = 50, unlock = true, featureReq = Feature.library, icon = "Icons/Buildings/Library" };
			case 1000: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a new garden plot", initialCost = 150, unlock = true, featureReq = Feature.garden, icon = "Icons/UI/Garden/dirtPlot" };
			// Five purchases whose cost rises from 50 to 250.
			case 1010: return new QuestUpgradeData{ id = id, maxLevel = 5, desc = "Lure a new troll to the garden", initialCost = 50, costIncPerLevel = 50, featureReq = Feature.garden, unlock = true, icon = "Icons/UI/Garden/feedTrolls" };
			case 1200: return new QuestUpgradeData{ id = id, maxLevel = 1, desc = "Unlock a Relic Pedestal", initialCost = 300, featureReq = Feature.relics, unlock = true, icon = "Icons/UI/relics/pedestal" };
			default: return null;
		}
	}
}
