/*
 * Tracks the bought level of one quest upgrade and applies its effect when it is bought. Each
 * instance stores only id, level and current value, while the catalogue entry from
 * QuestUpgradeData.GetQuestUpgradeData supplies the cost and value formulas, so callers pass that
 * entry into GetUpgradeCost and LevelUp. LevelUp raises the level, recomputes value, then
 * dispatches on id to a side effect in one of the GameManager's subsystems, usually followed by a
 * pop-up. Catalogue ids with no case here (4 to 7, 55, 72) change only level and value.
 */
using System.Collections.Generic;

[System.Serializable]
public class QuestUpgrade
{
	public int id;

	public int level;

	public double value;

	public QuestUpgrade() { }

	/// <summary>
	/// Starts at level 0 with value equal to initialValue, which is what LevelUp's formula gives at
	/// level 0.
	/// </summary>
	public QuestUpgrade(QuestUpgradeData data)
	{
		id = data.id;
		value = data.initialValue;
	}

	public double GetUpgradeCost(QuestUpgradeData data)
	{
		// The cost of the next purchase grows linearly with the current level, and nothing here
		// checks maxLevel. For id 1 (5 plus 15 per level) it is 5 at level 0, 20 at level 1 and 50
		// at level 3.
		return data.initialCost + data.costIncPerLevel * level;
	}

	public void LevelUp(QuestUpgradeData data, GameManager GM)
	{
		// The level is raised before value is recomputed, so value reflects the new level; id 5
		// going from level 1 to 2 gives 1 + 0.1 × 2 = 1.2.
		level++;
		value = data.initialValue + data.perLevelInc * level;

		switch (id)
		{
			// Generates one quest of the matching tier and then calls LoadQuests; cases 2 and 3
			// repeat this pair for the weekly and monthly tiers.
			case 1:
				GM.player.quester.GenerateQuest(QuestTier.daily, GM);
				GM.questMgr.LoadQuests();
				break;

			case 2:
				GM.player.quester.GenerateQuest(QuestTier.weekly, GM);
				GM.questMgr.LoadQuests();
				break;

			case 3:
				GM.player.quester.GenerateQuest(QuestTier.monthly, GM);
				GM.questMgr.LoadQuests();
				break;

			case 20:
				GM.GetGlobalModValue(GlobalModTypes.questFlushRegenSpeed, true, ModType.mult);
				break;

			case 50:
				// Reruns the skill manager's startup setup rather than adding a slot directly;
				// cases 300, 410 and 700 follow the same pattern with their own managers.
				GM.skillMgr.SetupOnStartup();
				GM.PopUpBox("Skill Slot Unlocked", "That upgrade unlocked another skill slot!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Battle/skill");
				break;

			case 60:
				// Max heroes is recalculated before the slots are repopulated, so the repopulation
				// sees the new count.
				GM.heroMgr.CalculateMaxHeroes();
				GM.heroMgr.RepopulateHeroSlots();
				GM.PopUpBox("Hero Slot Unlocked", "That upgrade unlocked another hero slot!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Resources/Hero");
				break;

			case 70:
				// Always unlocks foreman 5, matching the foreman5 icon; the catalogue gives id 70
				// a maxLevel of 1.
				GM.player.fortress.GetForeman(5).UnlockForeman();
				GM.PopUpBox("New Foreman Discovered", "You've hired a new foreman!  Go make sure she is training!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Foremen/foreman5");
				break;

			case 100:
				GM.factionMgr.UnlockFaction(10);
				GM.PopUpBox("New Faction Contacted", "A new faction has made contact and wishes to align with you!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Factions/10");
				break;

			case 200:
				GM.player.alchemist.UnlockNextVat(GM);
				GM.PopUpBox("Alchemizer Unlocked", "That upgrade unlocked another alchemizer!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/UI/marketplace/alchemizer");
				break;

			case 220:
				GM.player.apothecary.UnlockNextDistiller(GM);
				GM.PopUpBox("Distiller Unlocked", "That upgrade unlocked another distiller!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/UI/apothecary/distiller");
				break;

			case 300:
				GM.blacksmithMgr.SetUpOnStartup();
				GM.PopUpBox("Crafting Queue Unlocked", "You can now queue one additional craft at the blacksmith!", 3, Feature.quests, "Icons/Buildings/Forge");
				break;

			case 400:
				// The object returned by UnlockNextArtifact supplies the id used to look up the
				// name and icon path for the pop-up.
				ArtifactData temp = ArtifactDB.GetArtifactData(GM.player.artifactory.UnlockNextArtifact().id);
				GM.PopUpBox("Artifact Discovered", "You've found a new artifact, " + temp.name + "!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Artifacts/" + temp.id);
				break;

			case 410:
				GM.artifactMgr.SetupOnStartup();
				GM.PopUpBox("Artifact Charging Slot Unlocked", "That upgrade unlocked an artifact charger!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/UI/artifacts/battery");
				break;

			case 500:
				GM.expeditionMgr.DeployNewExpeditionTeam();
				GM.PopUpBox("Expedition Team Unlocked", "That upgrade unlocked another expedition team!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Expedition/cart");
				break;

			case 510:
				// Raises the player's expedition choice count directly rather than going through a
				// manager.
				GM.player.expeditions.numAvailableExpeditions += 1;
				GM.PopUpBox("+1 Available Expedition", "You now have 1 more available expedition to choose from!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Expedition/cart");
				break;

			case 520:
				// Only shows a pop-up; apart from level and value, this case changes no state.
				GM.PopUpBox("New Expedition Type", "Rare expeditions to hunt ghosts can now spawn!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Expedition/crestQuest");
				break;

			case 600:
				GM.player.researchLab.UnlockNextResearchTeam(GM);
				GM.PopUpBox("Research Team Unlocked", "You've unlocked another research team!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Resources/Research");
				break;

			case 700:
				GM.blessingMgr.SetUpOnStartUp();
				GM.PopUpBox("Blessing Slot Unlocked", "You've unlocked another blessing slot!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Resources/blessing");
				break;

			case 800:
				// Unlike the other unlock cases, this one shows no pop-up.
				GM.player.library.UnlockNextBook(GM);
				break;

			case 1000:
				GM.player.garden.UnlockNextPlot(GM);
				GM.PopUpBox("Garden Plot Unlocked", "You've unlocked another garden plot!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/UI/Garden/dirtplot");
				break;

			case 1010:
				// The int returned by UnlockNextUpgrade becomes the suffix of the garden icon
				// path.
				int j = GM.player.garden.UnlockNextUpgrade();
				GM.PopUpBox("New Troll Discovered", "You've lured another troll to your garden!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/Garden/" + j);
				break;

			case 1200:
				// Only shows a pop-up; Reliquary.ConfirmActiveSlots adds this upgrade's level to
				// its slot count.
				GM.PopUpBox("Pedestal Unlocked", "You've unlocked another relic pedestal!  " + RandGen.GetCongrats(), 3, Feature.quests, "Icons/UI/relics/pedestal");
				break;
		}
	}
}
