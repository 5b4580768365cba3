/*
 * Holds the catalogue of diver upgrades and the arithmetic that prices their levels.
 * GetDiverUpgradeData turns an integer id, normally a DiverUpgradeTypes value cast to int, into a
 * newly built DiverUpgradeData, or null when no case matches. Each instance carries what it
 * changes (upgradeType, modType, valuePerLevel), a level cap, a linear price rule and a set of
 * prerequisite nodes paired by position with required levels. Every cost helper goes through
 * CalculateUpgradeCost. That method prices one level and returns 0 for any level from 1 upward
 * that is at or past maxLevel, so multi-level sums stop growing at the cap. Instances share no
 * state, and each helper reads only the instance's own fields and its arguments.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// One record per upgrade node, plus pricing helpers that read only maxLevel, baseCost and
/// costIncPerLevel. Instances are built field by field through object initializers in
/// GetDiverUpgradeData, so any field a case leaves out keeps the default declared here or its
/// type's zero value.
/// </summary>
public class DiverUpgradeData
{ 
    
    /// <summary>
    /// Set in every case to the id that was passed to GetDiverUpgradeData, so an instance always
    /// reports the key it was looked up by.
    /// </summary>
    public int id; 
    
    /// <summary>
    /// Names the global modifier this node feeds. Several nodes can share one value, for example
    /// three different cases all use GlobalModTypes.diveSpeed and three use
    /// GlobalModTypes.numDivers.
    /// </summary>
    public GlobalModTypes upgradeType;
    public string name;
    /// <summary>
    /// Display text. Some cases write it out in full; others join a percentage prefix to whatever
    /// CustomFunctions.GetGlobalModDescription returns, so that text is built anew on every factory
    /// call.
    /// </summary>
    public string desc;
    /// <summary>
    /// Amount granted per level. For mult entries it is a fraction (0.03 pairs with a "+3%" desc);
    /// for flat entries it is a whole count such as 1 or 5. Reduction entries keep it positive and
    /// carry the minus sign only in desc.
    /// </summary>
    public float valuePerLevel;
    /// <summary>
    /// Only the genericDiverUpgrade case sets this to true; every other case leaves it at false.
    /// </summary>
    public bool unlockByDefault;
    /// <summary>
    /// Exclusive upper bound on purchasable levels. The pricing loops run from the current level up
    /// to maxLevel - 1, and CalculateUpgradeCost returns 0 for levels from 1 upward that are at or
    /// beyond it. For example, with maxLevel 1 only level 0 has a price.
    /// </summary>
    public int maxLevel;
	
	/// <summary>
	/// Price of buying the first level, meaning the price at current level 0, because
	/// CalculateUpgradeCost starts from this value and adds nothing when the level is 0.
	/// </summary>
	public int baseCost;
	/// <summary>
	/// Added to the price once for each level already owned, which makes the price linear: baseCost
	/// + costIncPerLevel * level. Cases with maxLevel 1 that omit it leave it at 0, and even where
	/// it is set it has no effect, since only level 0 is ever priced.
	/// </summary>
	public int costIncPerLevel;

    /// <summary>
    /// Set to true only on the flat, point-granting or count-granting cases, such as the
    /// extra-diver, artifact-slot, talent-point and quest-crest nodes. Everything else leaves it at
    /// false.
    /// </summary>
    public bool permanent;

    /// <summary>
    /// Defaults to mult, so a case that omitted it would be multiplicative. Every case here sets it
    /// explicitly anyway, with flat used for the whole-number grants.
    /// </summary>
    public ModType modType = ModType.mult;

    /// <summary>
    /// Prerequisite node ids. They match unlockLevelsRequired by position, and in every case here
    /// the two lists have equal length. Some entries are written as DiverUpgradeTypes casts and
    /// others as raw integers. A raw literal does not follow any renumbering of the enum.
    /// </summary>
    public List<int> unlockNodeRequired = new List<int>();
	/// <summary>
	/// Required value for the node at the same index in unlockNodeRequired. For example, { 5, 5, 5
	/// } pairs one value with each of three nodes. Empty lists, as on genericDiverUpgrade, mean no
	/// prerequisites are listed.
	/// </summary>
	public List<int> unlockLevelsRequired = new List<int>();

    /// <summary>
    /// Leaves every field at its declared default. The factory's object initializers assign the
    /// real values after this body runs.
    /// </summary>
    public DiverUpgradeData()
    {

    }

    /// <summary>
    /// Sums the prices of howManyLevels consecutive levels starting at curLevel, with no check
    /// against maxLevel. Levels past the cap still add nothing, because CalculateUpgradeCost
    /// returns 0 there. For example, with base 1, inc 1, max 100, curLevel 3 and 10 levels, the sum
    /// is 4+5+…+13 = 85. Zero or a negative count returns 0.
    /// </summary>
    public int CalcCostForMultipleLevels(int curLevel, int howManyLevels)
    {
        int totalCost = 0;

        for(int i = 0; i < howManyLevels; i++)
        {
            // Each iteration prices the level being bought. The price depends on the level owned
            // before the purchase, so curLevel + i rather than curLevel + i + 1 is passed.
            totalCost += CalculateUpgradeCost(curLevel + i);
        }

        return totalCost;
    }

    /// <summary>
    /// Same sum as CalcCostForMultipleLevels with the count fixed at 10. For example, from level 95
    /// of a base 1, inc 1, max 100 node, it adds 96+97+98+99+100 for levels 95–99, then five zeros
    /// for 100–104, giving 490.
    /// </summary>
    public int CalculateCostFor10Levels(int currentLevel)
    {
        int cost = 0;

        // No maxLevel bound on the loop itself. The zero price returned for levels at or past the
        // cap is what keeps the total from counting nonexistent levels.
        for(int i = 0; i < 10; i++)
        {
            cost += CalculateUpgradeCost(currentLevel + i);
        }

        return cost;
    }

    /// <summary>
    /// Returns the total spent on as many consecutive levels as pointsAvailable covers, buying in
    /// order from currentLevel. It matches the count from CalculateMaxAffordableLevels. For
    /// example, with base 2, inc 2, max 10, level 0 and 10 points, the running totals are 2, 6, 12;
    /// 12 overshoots, so 6 is returned.
    /// </summary>
    public int CalculateCostForMaxAffordable(int currentLevel, int pointsAvailable)
    {
        int cost = 0;

        // Starts at the current level and stops before maxLevel. If currentLevel is already at or
        // above the cap, the loop body never runs and 0 comes back.
        for(int i = currentLevel; i < maxLevel; i++)
        {
            cost += CalculateUpgradeCost(i);

            // Strict greater-than: a running total exactly equal to pointsAvailable still counts
            // as affordable and the loop continues.
            if (cost > pointsAvailable)
            {
                // Takes back only the level that broke the budget and returns at once. Later,
                // cheaper levels are never tried, and with a non-negative costIncPerLevel prices
                // never fall as the level rises, so none would fit.
                return cost = cost - CalculateUpgradeCost(i);
            }
        }

        // Reached when every remaining level up to the cap fits the budget; the value is then the
        // same as CalculateCostToMax.
        return cost;
    }

    /// <summary>
    /// Total price of every level from currentLevel through maxLevel - 1. For example, the generic
    /// upgrade (base 1, inc 1, max 100) from level 0 costs 100*1 + 1*(99*100/2) = 5050. At or above
    /// the cap the result is 0.
    /// </summary>
    public int CalculateCostToMax(int currentLevel)
    {
        int cost = 0;

        for(int i = currentLevel; i < maxLevel; i++)
        {
            cost += CalculateUpgradeCost(i);
        }

        return cost;
    }

    /// <summary>
    /// Plain difference with no clamping: it gives 0 at the cap and a negative number if
    /// currentLevel exceeds maxLevel.
    /// </summary>
    public int CalculateLevelsToMax(int currentLevel)
    {
        return maxLevel - currentLevel;

    }

    /// <summary>
    /// Counts how many consecutive levels, bought in order from currentLevel, fit within
    /// pointsAvailable. It walks the same loop as CalculateCostForMaxAffordable, so the two results
    /// describe the same purchase. For example, with base 2, inc 2, max 10, level 0 and 10 points,
    /// levels 0 and 1 cost 6 in total and the third would reach 12, so 2 is returned.
    /// </summary>
    public int CalculateMaxAffordableLevels(int currentLevel, int pointsAvailable)
    {
        int cost = 0;
        int totalBought = 0;

        // Never counts beyond maxLevel, so the result is at most maxLevel - currentLevel when that
        // is positive, and 0 otherwise.
        for(int i = currentLevel; i < maxLevel; i++)
        {
            cost += CalculateUpgradeCost(i);

            // A negative or zero budget fails on the first level, since every price here is at
            // least 1, so the count is 0.
            if(cost > pointsAvailable)
            {
                break;
            }

            // Incremented only after the affordability check passes, so the level that breaks the
            // budget is not counted.
            totalBought++;
        }

        return totalBought;

    }

    /// <summary>
    /// Price of buying the next level when currentLevel levels are owned: baseCost plus
    /// costIncPerLevel added once per owned level. For example, with base 10, inc 5, max 25, level
    /// 3 costs 10 + 3*5 = 25, and level 24 costs 130. For any currentLevel of 1 or more that is at
    /// or past maxLevel, it returns 0. At level 0 or below, the loop is skipped and baseCost is
    /// returned unchanged.
    /// </summary>
    public int CalculateUpgradeCost(int currentLevel)
	{
		int cost = baseCost;
		
		// Runs currentLevel times, once per owned level, so each pass adds exactly one increment.
		// Zero or negative input skips it entirely.
		for(int i = 1; i < currentLevel + 1; i++)
		{
			// The cap test reads currentLevel, not i, so its outcome is the same on every pass.
			// Either all currentLevel increments are added, or the method returns 0 on the first
			// pass.
			if(currentLevel < maxLevel)
			{
				cost+= costIncPerLevel;
			}
			else
			{
				// Exhausted levels price at 0, and the multi-level sums rely on that to stay
				// bounded when asked for levels past the cap.
				cost = 0;
				return 0; 
			}
		}
		
		// Plain int arithmetic. The largest single price in this catalogue is the generic
		// upgrade's level 99 at 100, far from overflow.
		return cost;
	}

    //made static cause this is used in two different ways and it seemed easier to make it a static function then to create the object twice
    public static DiverUpgradeData GetDiverUpgradeData(int id)
    {
        // Every case builds a new object with its own new lists. A caller that edits the returned
        // instance or its lists does not affect any later lookup of the same id.
        switch (id)
        {

            //07-14-23 you need basic upgrades for your diving, and will need a gold sink too to get the gold out
            case (int)DiverUpgradeTypes.genericDiverUpgrade:

                // The only node with unlockByDefault set and with empty prerequisite lists. Base 1
                // and inc 1 make level n cost n + 1, so all 100 levels cost 5050. valuePerLevel
                // 0.0025 matches the 0.25% in desc.
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveBoost,
                    modType = ModType.mult,
                    name = "Generic Total Diving Boost",
                    desc = "0.25% total diving boost (rewards, speed, per completion increase, floor, etc)",
                    valuePerLevel = 0.0025f,
                    maxLevel = 100,
                    baseCost = 1,
                    costIncPerLevel = 1,
                    unlockByDefault = true,
                    unlockNodeRequired = new List<int> { },
                    unlockLevelsRequired = new List<int> { }
                };

            // Lists genericDiverUpgrade as its prerequisite, paired with 1. With base 1, inc 1 and
            // 10 levels, prices run 1 to 10 for a total of 55.
            case (int)DiverUpgradeTypes.dungeonResourceIncrease:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveSpecialRewards,
                    modType = ModType.mult,
                    name = "Uniquely Rewarding",
                    desc = "+3% dungeon diving resource rewards",
                    valuePerLevel = 0.03f,
                    maxLevel = 10,
                    baseCost = 1,
                    costIncPerLevel = 1,
                    unlockNodeRequired = new List<int> { (int)DiverUpgradeTypes.genericDiverUpgrade },
                    unlockLevelsRequired = new List<int> { 1 }
                };

            // Chained from dungeonResourceIncrease with a paired value of 5, and gives the same
            // +3% per level. Doubled pricing (base 2, inc 2) makes prices 2 to 20, 110 in total.
            case (int)DiverUpgradeTypes.dungeonResourceIncrease2:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveSpecialRewards,
                    modType = ModType.mult,
                    name = "Uniquelyer Rewardinger",
                    desc = "+3% dungeon diving resource rewards",
                    valuePerLevel = 0.03f,
                    maxLevel = 10,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { (int)DiverUpgradeTypes.dungeonResourceIncrease },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite dungeonResourceIncrease2 paired with 5. Base 5 and inc 5 over 25 levels
            // give prices 5 to 125, 1625 in total.
            case (int)DiverUpgradeTypes.dungeonBlacksmithResourceIncrease:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.blacksmithAllCosts,
                    modType = ModType.mult,
                    name = "Broke Blacksmithing",
                    desc = "2% discount for all blacksmith activities",
                    valuePerLevel = 0.02f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { (int)DiverUpgradeTypes.dungeonResourceIncrease2 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Its prerequisite is the raw id 1020 rather than an enum cast, paired with 5. The
            // same literal appears on the next several blacksmith cases. Pricing of base 2, inc 2,
            // max 10 totals 110.
            case (int)DiverUpgradeTypes.dungeonBlacksmithResourceIncrease2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allBlacksmithResources,
                    modType = ModType.mult,
                    name = "Adundant Salvaging",
                    desc = "+3% more blacksmith resources from salvaging equipment",
                    valuePerLevel = 0.03f,
                    maxLevel = 10,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 1020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Same prerequisite pair (1020, 5) and the same 110-point price curve as the salvaging
            // node above; only upgradeType and the 0.04 per level differ.
            case (int)DiverUpgradeTypes.dungeonBlacksmithtierIncrease:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.salvageTierBoost,
                    modType = ModType.mult,
                    name = "Stupdendous Salvaging",
                    desc = "+4% chance for higher tier resources when salvaging equipment",
                    valuePerLevel = 0.04f,
                    maxLevel = 10,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 1020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4 and inc 4 over 25 levels: level n costs 4(n+1), so the last level costs 100
            // and the full run costs 1300.
            case (int)DiverUpgradeTypes.dungeonBlacksmithCraftSpeed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.craftingSpeed,
                    modType = ModType.mult,
                    name = "Faster Forging",
                    desc = "+3% faster equipment crafting",
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 1020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // A higher start than increment: base 10, inc 5 gives 10, 15, 20, … up to 130 at level
            // 24, for 1750 in total.
            case (int)DiverUpgradeTypes.dungeonBlacksmithRarity:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.craftRarity,
                    modType = ModType.mult,
                    name = "Rare Rarity",
                    desc = "+1% equipment crafting rarity",
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 10,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 1020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Flat node marked permanent, with valuePerLevel 1 and 10 levels. Prices step 10, 20,
            // … 100, totalling 550.
            case (int)DiverUpgradeTypes.dungeonBlacksmithUpgradePoints:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.blacksmithUpgPoints,
                    modType = ModType.flat,
                    name = "Upgrade for Upgrade Points",
                    desc = "+1 Blacksmith Upgrade Point",
                    valuePerLevel = 1f,
                    maxLevel = 10,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 1020 },
                    unlockLevelsRequired = new List<int> { 5 },
                    permanent = true
                };

            // desc is "+1% " joined to the GetGlobalModDescription text for fusionQuality, built
            // each time this case runs. Base 10, inc 5, max 20 sums to 1150.
            case (int)DiverUpgradeTypes.blacksmithFusionQuality:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.fusionQuality,
                    modType = ModType.mult,
                    name = "Fantastic Fusion",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.fusionQuality),
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 10,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 1020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Same pattern of desc prefix plus looked-up text. Base 10 and inc 6 over 25 levels
            // total 250 + 6*300 = 2050.
            case (int)DiverUpgradeTypes.artChargeAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeAll,
                    modType = ModType.mult,
                    name = "Rapid Charging",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargeAll),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 10,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 1020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // The first of seven colour charge nodes that share base 6, inc 6, max 25 (1950 to
            // max) and 0.03 per level. This one lists 1030 with a paired value of 1.
            case (int)DiverUpgradeTypes.artChargeRed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeRed,
                    modType = ModType.mult,
                    name = "Red Dead Recharging",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargeRed),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 1030 },
                    unlockLevelsRequired = new List<int> { 1 }
                };

            // Lists the raw id 10310 paired with 2. Across the colour nodes, both the listed id
            // and the paired value rise by one per case: 10310→2, 10311→3, up to 10316→8.
            case (int)DiverUpgradeTypes.artChargeBlue:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeBlue,
                    modType = ModType.mult,
                    name = "Chargin the Blues",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargeBlue),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 10310 },
                    unlockLevelsRequired = new List<int> { 2 }
                };

            // Continues the colour sequence with prerequisite 10311 paired with 3; otherwise it
            // matches the other colour entries' pricing of 1950 to max.
            case (int)DiverUpgradeTypes.artChargeGreen:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeGreen,
                    modType = ModType.mult,
                    name = "Green With Chargy",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargeGreen),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 10311 },
                    unlockLevelsRequired = new List<int> { 3 }
                };

            // Prerequisite 10312 paired with 4; same 6-point base and increment as the other
            // colour nodes.
            case (int)DiverUpgradeTypes.artChargeYellow:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeYellow,
                    modType = ModType.mult,
                    name = "Mellow Yellow",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargeYellow),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 10312 },
                    unlockLevelsRequired = new List<int> { 4 }
                };

            // Prerequisite 10313 paired with 5; same 1950 total to max.
            case (int)DiverUpgradeTypes.artChargePurple:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargePurple,
                    modType = ModType.mult,
                    name = "Purple Charge Eaters",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargePurple),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 10313 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 10314 paired with 6; same pricing and 0.03 per level.
            case (int)DiverUpgradeTypes.artChargeOrange:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeOrange,
                    modType = ModType.mult,
                    name = "Charging Carrots",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargeOrange),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 10314 },
                    unlockLevelsRequired = new List<int> { 6 }
                };

            // Prerequisite 10315 paired with 7; same pricing as its siblings.
            case (int)DiverUpgradeTypes.artChargeWhite:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeWhite,
                    modType = ModType.mult,
                    name = "I'm Dreaming of White Chargers",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargeWhite),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 10315 },
                    unlockLevelsRequired = new List<int> { 7 }
                };

            // Last of the colour chain, with prerequisite 10316 paired with 8, the highest paired
            // value in that group.
            case (int)DiverUpgradeTypes.artChargeBlack:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeBlack,
                    modType = ModType.mult,
                    name = "Black Hole Charger",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artChargeBlack),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 10316 },
                    unlockLevelsRequired = new List<int> { 8 }
                };

            // desc carries a leading "-2% " while valuePerLevel stays a positive 0.02. Ten levels
            // at base 6, inc 6 cost 330 in total.
            case (int)DiverUpgradeTypes.artifactUpgradeCost:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artifactUpgCost,
                    modType = ModType.mult,
                    name = "Artifact Avarice",
                    desc = "-2% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artifactUpgCost),
                    valuePerLevel = 0.02f,
                    maxLevel = 10,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 1030 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Prerequisite 1031 paired with 10. Same 330-point curve as the node above.
            case (int)DiverUpgradeTypes.artifactSlotChargeSpeed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artSlotChargeSpeed,
                    modType = ModType.mult,
                    name = "Loose Slots",
                    desc = "+4% faster artifact slot charging",
                    valuePerLevel = 0.04f,
                    maxLevel = 10,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 1031 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Only five levels but steep: 20, 30, 40, 50, 60, totalling 200. valuePerLevel 0.005
            // matches the "+0.5% " prefix.
            case (int)DiverUpgradeTypes.artifactPower:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artifactPower,
                    modType = ModType.mult,
                    name = "Awesome Artifacts",
                    desc = "+0.5% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.artifactPower),
                    valuePerLevel = 0.005f,
                    maxLevel = 5,
                    baseCost = 20,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 1032 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Single-level permanent node. costIncPerLevel is omitted, so it is 0, and with
            // maxLevel 1 only level 0 is priced at 250; level 1 prices at 0 and there is nothing
            // further to buy.
            case (int)DiverUpgradeTypes.artifactSlot1:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.unlock, //unlocks something - special case
                    modType = ModType.flat,
                    name = "Artifact Me",
                    desc = "Unlock a new artifact",
                    valuePerLevel = 1f,
                    maxLevel = 1,
                    baseCost = 250,
                    unlockNodeRequired = new List<int> { 1033 },
                    unlockLevelsRequired = new List<int> { 5 },
                    permanent = true
                };

            // Same one-shot shape as the previous node, at 500 points, with prerequisite 1034
            // paired with 1.
            case (int)DiverUpgradeTypes.artifactSlot2:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    name = "Artifact Me Again",
                    desc = "Unlock a new artifact",
                    valuePerLevel = 1f,
                    maxLevel = 1,
                    baseCost = 500,
                    unlockNodeRequired = new List<int> { 1034 },
                    unlockLevelsRequired = new List<int> { 1 },
                    permanent = true
                };

            // First of the expedition nodes priced at base 15, inc 8 over 15 levels: prices 15 to
            // 127, 1065 in total.
            case (int)DiverUpgradeTypes.expeditionSpeed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedSpeed,
                    modType = ModType.mult,
                    name = "Exped-E-O Speedwagon",
                    desc = "+2% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.expedSpeed),
                    valuePerLevel = 0.02f,
                    maxLevel = 15,
                    baseCost = 15,
                    costIncPerLevel = 8,
                    unlockNodeRequired = new List<int> { 1030 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // "-2% " desc prefix with a positive 0.02 value. Same 1065-point curve as
            // expeditionSpeed, with prerequisite 1040 paired with 5.
            case (int)DiverUpgradeTypes.expeditionCost:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedCost,
                    modType = ModType.mult,
                    name = "Uh Oh Exped-eos",
                    desc = "-2% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.expedCost),
                    valuePerLevel = 0.02f,
                    maxLevel = 15,
                    baseCost = 15,
                    costIncPerLevel = 8,
                    unlockNodeRequired = new List<int> { 1040 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Shares both the prerequisite pair (1040, 5) and the 1065-point curve with
            // expeditionCost.
            case (int)DiverUpgradeTypes.expeditionMaxDistance:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedMaxDistance,
                    modType = ModType.mult,
                    name = "Maxy Distancy",
                    desc = "+2% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.expedMaxDistance),
                    valuePerLevel = 0.02f,
                    maxLevel = 15,
                    baseCost = 15,
                    costIncPerLevel = 8,
                    unlockNodeRequired = new List<int> { 1040 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Two prerequisites, 1041 and 1042, each paired with 5 by position. Pricing is the
            // same 1065 total.
            case (int)DiverUpgradeTypes.expeditionRewards:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedRewards,
                    modType = ModType.mult,
                    name = "Fruitful Frolicking",
                    desc = "+2% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.expedRewards),
                    valuePerLevel = 0.02f,
                    maxLevel = 15,
                    baseCost = 15,
                    costIncPerLevel = 8,
                    unlockNodeRequired = new List<int> { 1041, 1042 },
                    unlockLevelsRequired = new List<int> { 5, 5 }
                };

            // Steeper increment than its siblings: base 15, inc 10 gives 15 to 155, 1275 in total.
            case (int)DiverUpgradeTypes.expeditionSuccess:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedSuccess,
                    modType = ModType.mult,
                    name = "Valuable Ventures",
                    desc = "+2% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.expedSuccess),
                    valuePerLevel = 0.02f,
                    maxLevel = 15,
                    baseCost = 15,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 1043 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Flat grant of 1 per level. Its increment of 15 is larger than its base of 10, so
            // prices run 10, 25, 40, … 145, totalling 775.
            case (int)DiverUpgradeTypes.expeditionUpgradePoints:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedUpgPoints,
                    modType = ModType.flat,
                    name = "Opulent Opportunities",
                    desc = "+1 " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.expedUpgPoints),
                    valuePerLevel = 1f,
                    maxLevel = 10,
                    baseCost = 10,
                    costIncPerLevel = 15,
                    unlockNodeRequired = new List<int> { 1043 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Flat +5 per level, matching the desc text. It pairs nodes 1010 and 3010 with 5 each.
            // Base 4 and inc 4 over 25 levels total 1300.
            case (int)DiverUpgradeTypes.apothSpace:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.buildingSpace,
                    modType = ModType.flat,
                    name = "Space, the Final Fartier",
                    desc = "+5 building space",
                    valuePerLevel = 5,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 1010, 3010 },
                    unlockLevelsRequired = new List<int> { 5, 5 }
                };

            // Prerequisite 2000 paired with 10. Base 6, inc 6, max 15 gives prices 6 to 90, 720 in
            // total.
            case (int)DiverUpgradeTypes.apothBuildSpeed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.buildSpeed,
                    modType = ModType.mult,
                    name = "I Feel the Need for Building Speed",
                    desc = "+2% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.buildSpeed),
                    valuePerLevel = 0.02f,
                    maxLevel = 15,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 2000 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // The first of four nodes requiring 2010. Their paired values run 5, 6, 7 and 10. Base
            // 7 and inc 7 over 15 levels total 840.
            case (int)DiverUpgradeTypes.apothWorkerGainTime:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.workerGainTime,
                    modType = ModType.mult,
                    name = "Hard Help is Good to Find",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.workerGainTime),
                    valuePerLevel = 0.01f,
                    maxLevel = 15,
                    baseCost = 7,
                    costIncPerLevel = 7,
                    unlockNodeRequired = new List<int> { 2010 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 2010 paired with 6. Base 8 and inc 8 over 15 levels: prices 8 to 120,
            // 960 in total.
            case (int)DiverUpgradeTypes.apothWorkerEfficiency:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.workerEffectiveness,
                    modType = ModType.mult,
                    name = "Bad Help is Soft to Find",
                    desc = "+2% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.workerEffectiveness),
                    valuePerLevel = 0.02f,
                    maxLevel = 15,
                    baseCost = 8,
                    costIncPerLevel = 8,
                    unlockNodeRequired = new List<int> { 2010 },
                    unlockLevelsRequired = new List<int> { 6 }
                };

            // Flat +1 per level with prerequisite 2010 paired with 7. Base 5 and inc 5 over 25
            // levels total 1625.
            case (int)DiverUpgradeTypes.apothWorkerMax:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.workerMax,
                    modType = ModType.flat,
                    name = "Mediocre Help is OK to Find",
                    desc = "+1 " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.workerMax),
                    valuePerLevel = 1,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 2010 },
                    unlockLevelsRequired = new List<int> { 7 }
                };

            // Prerequisite 2010 paired with 10. Base 15 with a smaller inc of 5 gives 15 to 85
            // over 15 levels, 750 in total.
            case (int)DiverUpgradeTypes.apothBuildEfficiency:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.buildEfficiency,
                    modType = ModType.mult,
                    name = "Prudent Productions",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.buildEfficiency),
                    valuePerLevel = 0.01f,
                    maxLevel = 15,
                    baseCost = 15,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 2010 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Prerequisite 2020 paired with 5. Base 10, inc 4 over 25 levels totals 250 + 4*300 =
            // 1450.
            case (int)DiverUpgradeTypes.apothResourceCap:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.resourceCap,
                    modType = ModType.mult,
                    name = "Crapped Out or Capped Out",
                    desc = "+4% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.resourceCap),
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 10,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 2020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 2020 paired with 6. Base 10, inc 10, max 10: 10 to 100, 550 in total.
            case (int)DiverUpgradeTypes.apothForemanLearnSpeed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.foremanLearnSpeed,
                    modType = ModType.mult,
                    name = "Training Hard or Hardly Training",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.foremanLearnSpeed),
                    valuePerLevel = 0.03f,
                    maxLevel = 10,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 2020 },
                    unlockLevelsRequired = new List<int> { 6 }
                };

            // Flat +1 with only five levels, priced 50, 75, 100, 125, 150, for 500 in total.
            case (int)DiverUpgradeTypes.apothMaxInterventionPoints:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.maxInterventionPoints,
                    modType = ModType.flat,
                    name = "Maximum Overintervention",
                    desc = "+1 " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.maxInterventionPoints),
                    valuePerLevel = 1f,
                    maxLevel = 5,
                    baseCost = 50,
                    costIncPerLevel = 25,
                    unlockNodeRequired = new List<int> { 2020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 2030 paired with 2. Base 10, inc 10 over 10 levels totals 550.
            case (int)DiverUpgradeTypes.apothInterventionExecutionSpeed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.interventionExecutionSpeed,
                    modType = ModType.mult,
                    name = "Quick, to the Intervene-mobile",
                    desc = "+4% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.interventionExecutionSpeed),
                    valuePerLevel = 0.04f,
                    maxLevel = 10,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 2030 },
                    unlockLevelsRequired = new List<int> { 2 }
                };

            // Same prerequisite pair and the same 550-point curve as the execution-speed node;
            // only upgradeType differs.
            case (int)DiverUpgradeTypes.apothInterventionPointRegen:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.interventionPointRegen,
                    modType = ModType.mult,
                    name = "Intervene Intermeme",
                    desc = "+4% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.interventionPointRegen),
                    valuePerLevel = 0.04f,
                    maxLevel = 10,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 2030 },
                    unlockLevelsRequired = new List<int> { 2 }
                };

            // One-shot permanent node that lists three prerequisites, 2030, 2031 and 2032, each
            // paired with 5. With no increment set, its single level costs 250.
            case (int)DiverUpgradeTypes.moreDivers1:
				return new DiverUpgradeData
				{
                    id = id,
					upgradeType = GlobalModTypes.numDivers,
                    modType = ModType.flat,
                    name = "All Right, We'll Get One More",
					desc = "+1 max divers",
					valuePerLevel = 1,
					maxLevel = 1,
                    baseCost = 250,
					unlockNodeRequired = new List<int> { 2030, 2031, 2032 },
					unlockLevelsRequired = new List<int> { 5, 5, 5 },
                    permanent = true
				};

            // Lists genericDiverUpgrade paired with 1, like the first resource node. Base 1, inc 1
            // over 30 levels totals 465.
            case (int)DiverUpgradeTypes.diveDuration:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveSpeed,
                    modType = ModType.mult,
                    name = "Dive Faster!",
                    desc = "+2% faster dungeon diving",
                    valuePerLevel = 0.02f,
                    maxLevel = 30,
                    baseCost = 1,
                    costIncPerLevel = 1,
                    unlockNodeRequired = new List<int> { (int)DiverUpgradeTypes.genericDiverUpgrade },
                    unlockLevelsRequired = new List<int> { 1 }
                };

            // Prerequisite 3000 paired with 5. Base 2, inc 2 over 20 levels gives 2 to 40, 420 in
            // total.
            case (int)DiverUpgradeTypes.diveIncrease:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveTimeIncreasePerCompetion,
                    modType = ModType.mult,
                    name = "Getting Slower More Slowly",
                    desc = "1% reduction in dive time increase per completion",
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 3000 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 3010 paired with 5. Base 2, inc 2 over 25 levels totals 650.
            case (int)DiverUpgradeTypes.diveFloor:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveTimeFloor,
                    modType = ModType.mult,
                    name = "Get Floored",
                    desc = "1% Reduction in dive time floor",
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 3010 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Also feeds diveSpeed but at 0.01 per level. Forty levels at base 20, inc 5 cost 20
            // to 215, 800 + 5*780 = 4700 in total.
            case (int)DiverUpgradeTypes.diveDuration2:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveSpeed,
                    modType = ModType.mult,
                    name = "Double Time Diving",
                    desc = "+1% faster dungeon diving",
                    valuePerLevel = 0.01f,
                    maxLevel = 40,
                    baseCost = 20,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 3020 },
                    unlockLevelsRequired = new List<int> { 10 }
                };
            // Field for field identical to diveDuration2 apart from id and name, including the
            // 4700-point total and the prerequisite pair (3020, 10).
            case (int)DiverUpgradeTypes.diveDuration3:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveSpeed,
                    modType = ModType.mult,
                    name = "Swift Diving",
                    desc = "+1% faster dungeon diving",
                    valuePerLevel = 0.01f,
                    maxLevel = 40,
                    baseCost = 20,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 3020 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Base 1, inc 1 over 50 levels: the last level costs 50 and the full run 1275.
            // Prerequisite 3020 paired with 3.
            case (int)DiverUpgradeTypes.diveAdventuringSpeed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.adventureSpeed,
                    modType = ModType.mult,
                    name = "Accelerated Adventuring",
                    desc = "+1% adventuring speed",
                    valuePerLevel = 0.01f,
                    maxLevel = 50,
                    baseCost = 1,
                    costIncPerLevel = 1,
                    unlockNodeRequired = new List<int> { 3020 },
                    unlockLevelsRequired = new List<int> { 3 }
                };

            // Base 2, inc 2 over 50 levels totals 100 + 2*1225 = 2550.
            case (int)DiverUpgradeTypes.diveSecretMapTravelSpeed:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.secretMapTravelSpeed,
                    modType = ModType.mult,
                    name = "Speedy Secrets",
                    desc = "+1% secret map adventuring speed",
                    valuePerLevel = 0.01f,
                    maxLevel = 50,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 3030 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Same 2550-point curve and the same prerequisite pair (3030, 10) as the travel-speed
            // node, with 0.04 per level.
            case (int)DiverUpgradeTypes.diveSecretMapDiscoveryChance:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.secretMapDiscoveryChance,
                    modType = ModType.mult,
                    name = "Not So Secret Areas",
                    desc = "+4% secret map discovery chance",
                    valuePerLevel = 0.04f,
                    maxLevel = 50,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 3030 },
                    unlockLevelsRequired = new List<int> { 10 }
                };
            // Base 5, inc 5 over 50 levels: prices 5 to 250, 6375 in total.
            case (int)DiverUpgradeTypes.diveSecretMapStats:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.secretMapEnemyNerf,
                    modType = ModType.mult,
                    name = "Secretive Wimps",
                    desc = "1% weaker secret map enemies",
                    valuePerLevel = 0.01f,
                    maxLevel = 50,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 3030 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Three prerequisites, 3040, 3041 and 3042, each paired with 5. Base 5 with inc 3 over
            // 50 levels totals 250 + 3*1225 = 3925.
            case (int)DiverUpgradeTypes.diveEventSuccess:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.dungeonEventSuccess,
                    modType = ModType.mult,
                    name = "Better Decisions",
                    desc = "+1% dungeon event success chance",
                    valuePerLevel = 0.01f,
                    maxLevel = 50,
                    baseCost = 5,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 3040, 3041, 3042 },
                    unlockLevelsRequired = new List<int> { 5, 5, 5 }
                };

            // First of five nodes requiring 3050 with a paired value of 5. Base 5, inc 5 over 50
            // levels totals 6375.
            case (int)DiverUpgradeTypes.diveEventTicketChance:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.dungeonTicketChance,
                    modType = ModType.mult,
                    name = "Slippery Tickets",
                    desc = "+3% chance for ticket drop from dungeon events",
                    valuePerLevel = 0.03f,
                    maxLevel = 50,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 3050 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Flat +1 with just two levels, priced 50 then 100, 150 in total.
            case (int)DiverUpgradeTypes.diveStartingTickets:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.startingDungeonTickets,
                    modType = ModType.flat,
                    name = "Born on Third Base",
                    desc = "+1 starting ticket on dungeon runs",
                    valuePerLevel = 1,
                    maxLevel = 2,
                    baseCost = 50,
                    costIncPerLevel = 50,
                    unlockNodeRequired = new List<int> { 3050 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Same 6375-point curve as the ticket-chance node, at 0.02 per level.
            case (int)DiverUpgradeTypes.diveProbeEnemies:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.infPortalFewerEnemies,
                    modType = ModType.mult,
                    name = "Barren Portals",
                    desc = "2% fewer Infinity Portal enemies",
                    valuePerLevel = 0.02f,
                    maxLevel = 50,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 3050 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Twenty levels at base 5, inc 5: prices 5 to 100, 1050 in total.
            case (int)DiverUpgradeTypes.diveEntryCost:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.infPortalEntryCost,
                    modType = ModType.mult,
                    name = "Bargain Portals",
                    desc = "3% cheaper infinity portal probing costs",
                    valuePerLevel = 0.03f,
                    maxLevel = 20,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 3050 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // valuePerLevel 0.0025 matches the 0.25% text. Base 10, inc 10 over 15 levels totals
            // 1200.
            case (int)DiverUpgradeTypes.diveEnemyGrowthRate:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.infPortalEnemyGrowth,
                    modType = ModType.mult,
                    name = "Feeble Portals",
                    desc = "0.25% slower infinity portal enemy power increase rate",
                    valuePerLevel = 0.0025f,
                    maxLevel = 15,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 3050 },
                    unlockLevelsRequired = new List<int> { 5 }
                };


            // One-shot permanent node requiring genericDiverUpgrade paired with 1, and the
            // cheapest of the three numDivers nodes at 10 points.
            case (int)DiverUpgradeTypes.moreDiversCompTab:
				return new DiverUpgradeData
				{
                    id = id,
					upgradeType = GlobalModTypes.numDivers,
                    modType = ModType.flat,
                    name = "How About Another One?",
					desc = "+1 max divers",
					valuePerLevel = 1,
					maxLevel = 1,
                    baseCost = 10,
					unlockNodeRequired = new List<int> { (int)DiverUpgradeTypes.genericDiverUpgrade },
					unlockLevelsRequired = new List<int> { 1 },
					permanent = true
                };

            // Flat +5 per level, matching desc, and permanent. Base 2, inc 4: prices 2, 6, 10, …
            // 78, totalling 800.
            case (int)DiverUpgradeTypes.talentPoints:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.talentPoints,
                    modType = ModType.flat,
                    name = "Talentless Show",
                    desc = "+5 talent points for all heroes",
                    valuePerLevel = 5f,
                    maxLevel = 20,
                    baseCost = 2,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 5000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    permanent = true
                };

            // Base 3, inc 3 over 30 levels: prices 3 to 90, 1395 in total. Prerequisite 5010
            // paired with 5.
            case (int)DiverUpgradeTypes.xpGainsAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpHero,
                    modType = ModType.mult,
                    name = "No Points in Experience",
                    desc = "+2% hero XP",
                    valuePerLevel = 0.02f,
                    maxLevel = 30,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 5010 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // The first of four XP nodes sharing prerequisite 5020, whose paired values are 5, 6,
            // 7 and 8. All four share the 1395-point curve of the hero XP node.
            case (int)DiverUpgradeTypes.xpGains7:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpSkill,
                    modType = ModType.mult,
                    name = "Skilled Skills",
                    desc = "+2% skill XP",
                    valuePerLevel = 0.02f,
                    maxLevel = 30,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 5020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            // Prerequisite 5020 paired with 6; otherwise matches the skill XP node.
            case (int)DiverUpgradeTypes.xpGains7_1:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpClass,
                    modType = ModType.mult,
                    name = "So Classy",
                    desc = "+2% class XP",
                    valuePerLevel = 0.02f,
                    maxLevel = 30,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 5020 },
                    unlockLevelsRequired = new List<int> { 6 }
                };
            // Prerequisite 5020 paired with 7; same pricing and 0.02 per level.
            case (int)DiverUpgradeTypes.xpGains7_2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpActivity,
                    modType = ModType.mult,
                    name = "After School Activities",
                    desc = "+2% activity XP",
                    valuePerLevel = 0.02f,
                    maxLevel = 30,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 5020 },
                    unlockLevelsRequired = new List<int> { 7 }
                };

            // Prerequisite 5020 paired with 8; same 1395-point curve.
            case (int)DiverUpgradeTypes.xpGainsAll_3: //feature XP gains

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpFeature,
                    modType = ModType.mult,
                    name = "Feature, Not a Bug",
                    desc = "+2% feature XP",
                    valuePerLevel = 0.02f,
                    maxLevel = 30,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 5020 },
                    unlockLevelsRequired = new List<int> { 8 }
                };

            // Prerequisite 5020 paired with 9, the highest paired value among the 5020 XP nodes.
            case (int)DiverUpgradeTypes.xpGainsAll_4:				//faction

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpFaction,
                    modType = ModType.mult,
                    name = "Faction Traction",
                    desc = "+2% faction XP",
                    valuePerLevel = 0.02f,
                    maxLevel = 30,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 5020 },
                    unlockLevelsRequired = new List<int> { 9 }
                };

            // Combat nodes at base 5, inc 5 over 25 levels cost 1625 to max; those at base 6, inc
            // 6 cost 1950. This one lists 5020 paired with 5.
            case (int)DiverUpgradeTypes.combatBonus1:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageRegular,
                    modType = ModType.mult,
                    name = "Damage, LLC",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.damageRegular),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 5020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 5030 paired with 5; 1625-point curve.
            case (int)DiverUpgradeTypes.combatBonus2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageCrit,
                    modType = ModType.mult,
                    name = "Crit is Lit",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.damageCrit),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 5030 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // 0.03 per level, matching the "+3% " prefix. Prerequisite 5031 paired with 5; 1625 to
            // max.
            case (int)DiverUpgradeTypes.combatBonus9:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageSplash,
                    modType = ModType.mult,
                    name = "Bathing in Blood",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.damageSplash),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 5031 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Same prerequisite pair (5031, 5) and 1625-point curve as the splash node, at 0.01
            // per level.
            case (int)DiverUpgradeTypes.combatBonus6:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageBoss,
                    modType = ModType.mult,
                    name = "#1 Boss",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.damageBoss),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 5031 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 6 over 25 levels: prices 6 to 150, 1950 in total.
            case (int)DiverUpgradeTypes.combatBonus3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damagePhysical,
                    modType = ModType.mult,
                    name = "Let's Get Physical",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.damagePhysical),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 5030 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 5034 paired with 5; 1950-point curve.
            case (int)DiverUpgradeTypes.combatBonus4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageMagical,
                    modType = ModType.mult,
                    name = "That Was Magical",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.damageMagical),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 5034 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Same prerequisite node 5034 as the magical node but paired with 10; 1950-point
            // curve.
            case (int)DiverUpgradeTypes.combatBonus5:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damagePsionic,
                    modType = ModType.mult,
                    name = "Psionic Not Bionic",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.damagePsionic),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 5034 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Defensive counterpart at base 5, inc 5, 1625 to max, with prerequisite 5020 paired
            // with 5.
            case (int)DiverUpgradeTypes.combatBonusDef1:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.defendRegular,
                    modType = ModType.mult,
                    name = "Damage, Lessened",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.defendRegular),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 5020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 5040 paired with 5; 1625-point curve.
            case (int)DiverUpgradeTypes.combatBonusDef2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.defendCrit,
                    modType = ModType.mult,
                    name = "Weak Crits",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.defendCrit),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 5040 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // 0.03 per level with a "+3% " prefix. Prerequisite 5041 paired with 5; 1625 to max.
            case (int)DiverUpgradeTypes.combatBonusDef1_7:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.chanceDeflect,
                    modType = ModType.mult,
                    name = "Can't Damage This",
                    desc = "+3% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.chanceDeflect),
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 5041 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            // Prerequisite 5041 paired with 6. Base 6, inc 6 over 25 levels totals 1950.
            case (int)DiverUpgradeTypes.combatBonusDef1_8:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.defendSkill,
                    modType = ModType.mult,
                    name = "Their Skills Suck",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.defendSkill),
                    valuePerLevel = 0.05f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 5041 },
                    unlockLevelsRequired = new List<int> { 6 }
                };
            // Prerequisite 5040 paired with 5; base 5, inc 5, totalling 1625.
            case (int)DiverUpgradeTypes.combatBonusDef3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.defendPhysical,
                    modType = ModType.mult,
                    name = "Physically Defensive",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.defendPhysical),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 5040 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 5044 paired with 5; base 6, inc 6, totalling 1950.
            case (int)DiverUpgradeTypes.combatBonusDef4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.defendMagical,
                    modType = ModType.mult,
                    name = "Magically Defensive",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.defendMagical),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 5044 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Same prerequisite node 5044 paired with 6; 1950-point curve.
            case (int)DiverUpgradeTypes.combatBonusDef5:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.defendPsionic,
                    modType = ModType.mult,
                    name = "Mind Armor",
                    desc = "+1% " + CustomFunctions.GetGlobalModDescription(GlobalModTypes.defendPsionic),
                    valuePerLevel = 0.01f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 5044 },
                    unlockLevelsRequired = new List<int> { 6 }
                };

            // Lists genericDiverUpgrade paired with 1. Fifteen levels at base 1, inc 1 cost 1 to
            // 15, 120 in total.
            case (int)DiverUpgradeTypes.dungeonStandardResourceIncrease:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveNormalRewards,
                    modType = ModType.mult,
                    name = "Boring Rewards",
                    desc = "+3% standard dungeon rewards",
                    valuePerLevel = 0.03f,
                    maxLevel = 15,
                    baseCost = 1,
                    costIncPerLevel = 1,
                    unlockNodeRequired = new List<int> { (int)DiverUpgradeTypes.genericDiverUpgrade },
                    unlockLevelsRequired = new List<int> { 1 }
                };

            // Chained from dungeonStandardResourceIncrease with a paired value of 5. Base 2, inc 2
            // over 25 levels totals 650.
            case (int)DiverUpgradeTypes.dungeonStandardResourceIncrease2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveNormalRewards,
                    modType = ModType.mult,
                    name = "More Boringer Rewards",
                    desc = "+3% standard dungeon rewards",
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { (int)DiverUpgradeTypes.dungeonStandardResourceIncrease },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Prerequisite 7010 paired with 10. Base 3, inc 3 over 25 levels: prices 3 to 75, 975
            // in total.
            case (int)DiverUpgradeTypes.dungeonBoonMath:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.mathFragments,
                    modType = ModType.mult,
                    name = "Fragmented Reality",
                    desc = "+3% math fragment gain",
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7010 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // Same prerequisite pair and 975-point curve as the math fragment node.
            case (int)DiverUpgradeTypes.dungeonBoonApothCredits:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.apothCreditBonus,
                    modType = ModType.mult,
                    name = "Credit Creditor",
                    desc = "+3% more market credit gain",
                    valuePerLevel = 0.03f,
                    maxLevel = 25,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7010 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            #region ooze
            // Resource focus groups follow one shape: the first node lists 7010 or another group's
            // id, the next nodes list raw ids in the same group's range, and the closing "all"
            // node lists the last of them. This one costs base 2, inc 2, 650 to max.
            case (int)DiverUpgradeTypes.oozeFocus:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ooze,
                    modType = ModType.mult,
                    name = "Ooze Criminal",
                    desc = "+4% global ooze gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7010 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4 with inc 2 over 25 levels: prices 4 to 52, 100 + 600 = 700 in total.
            case (int)DiverUpgradeTypes.oozeFocus2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ooze2,
                    modType = ModType.mult,
                    name = "Some Like it Ooze",
                    desc = "+4% global amoebic ooze gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 3: prices 4 to 76, 1000 in total.
            case (int)DiverUpgradeTypes.oozeFocus3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ooze3,
                    modType = ModType.mult,
                    name = "Ahem, Some Phlegm",
                    desc = "+4% global phlegm ingot gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 4: prices 4 to 100, 1300 in total. Prerequisite 7022 paired with 5.
            case (int)DiverUpgradeTypes.oozeFocus4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ooze4,
                    modType = ModType.mult,
                    name = "Times Gone Bile",
                    desc = "+4% global viscous bile gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7022 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 4: prices 6 to 102, 1350 in total. Prerequisite 7021 paired with 5.
            case (int)DiverUpgradeTypes.oozeFocus5:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ooze5,
                    modType = ModType.mult,
                    name = "That'sa Spicy Cube of Goo",
                    desc = "+4% global gelatinous cube gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7021 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 6: prices 6 to 150, 1950 in total. Prerequisite 7023 paired with 5.
            case (int)DiverUpgradeTypes.oozeFocus6:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ooze6,
                    modType = ModType.mult,
                    name = "Vile Pile",
                    desc = "+4% global vile ooze gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 7023 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Twenty levels at 0.01 each, priced 10 to 200, 2100 in total. The ooze "all" node
            // lists 7024.
            case (int)DiverUpgradeTypes.oozeFocusAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allOoze,
                    modType = ModType.mult,
                    name = "Slime All the Time",
                    desc = "+1% global all ooze gain",
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 7024 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            #endregion

            // Same price curve as oozeFocus (650 to max), with prerequisite 7010 paired with 5.
            case (int)DiverUpgradeTypes.woodFocus:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.wood,
                    modType = ModType.mult,
                    name = "You Wood",
                    desc = "+4% global oak logs gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7010 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 2, 700 to max; prerequisite 7030 paired with 5.
            case (int)DiverUpgradeTypes.woodFocus2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.wood2,
                    modType = ModType.mult,
                    name = "See You on the Marrow",
                    desc = "+4% global marrow logs gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7030 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 3, 1000 to max; same prerequisite pair as woodFocus2.
            case (int)DiverUpgradeTypes.woodFocus3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.wood3,
                    modType = ModType.mult,
                    name = "Unlucky Logs",
                    desc = "+4% global leprilogs gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7030 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 4, 1300 to max; prerequisite 7032 paired with 5.
            case (int)DiverUpgradeTypes.woodFocus4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.wood4,
                    modType = ModType.mult,
                    name = "Chilly Me Timbers",
                    desc = "+4% global frozen logs gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7032 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 4, 1350 to max; prerequisite 7031 paired with 5.
            case (int)DiverUpgradeTypes.woodFocus5:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.wood5,
                    modType = ModType.mult,
                    name = "Glowing, Not Growing",
                    desc = "+4% global nether logs gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7031 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 6, 1950 to max; prerequisite 7033 paired with 5.
            case (int)DiverUpgradeTypes.woodFocus6:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.wood6,
                    modType = ModType.mult,
                    name = "Kenny Possessed Loggins",
                    desc = "+4% global possessed log gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 7033 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Twenty levels at base 10, inc 10, 2100 to max; prerequisite 7034 paired with 5.
            case (int)DiverUpgradeTypes.woodFocusAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allWood,
                    modType = ModType.mult,
                    name = "I Wood Not Do That",
                    desc = "+1% global all logs gain",
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 7034 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            #region mullets
            // Cheaper increment than the other group openers: base 2, inc 1 gives 2 to 26, 350 in
            // total.
            case (int)DiverUpgradeTypes.mulletsFocus:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.mullets,
                    modType = ModType.mult,
                    name = "Something Mullet This Way Comes",
                    desc = "+4% global golden mullet gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 2,
                    costIncPerLevel = 1,
                    unlockNodeRequired = new List<int> { 7010 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 2, 700 to max; prerequisite 7040 paired with 5.
            case (int)DiverUpgradeTypes.mulletsFocus2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.mullets2,
                    modType = ModType.mult,
                    name = "Not Mary Ann",
                    desc = "+4% global ginger mullet gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7040 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 3: prices 6 to 78, 1050 in total.
            case (int)DiverUpgradeTypes.mulletsFocus3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.mullets3,
                    modType = ModType.mult,
                    name = "I See Dead Mullets",
                    desc = "+4% global ghost mullet gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7040 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 8, inc 4: prices 8 to 104, 1400 in total. Prerequisite 7041 paired with 5.
            case (int)DiverUpgradeTypes.mulletsFocus4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.mullets4,
                    modType = ModType.mult,
                    name = "Anime I Go Outside and Play?",
                    desc = "+4% global anime mullet gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 8,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7041 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Twenty levels at base 10, inc 10, 2100 to max; prerequisite 7042 paired with 5.
            case (int)DiverUpgradeTypes.mulletsFocusAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allMullets,
                    modType = ModType.mult,
                    name = "All For Mullets and Mullets For All",
                    desc = "+1% global all mullet gain",
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 7042 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            #endregion

            #region ore
            // Opens the ore group with prerequisite 7020 paired with 5. Base 2, inc 2, 650 to max.
            case (int)DiverUpgradeTypes.oreFocus:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ore,
                    modType = ModType.mult,
                    name = "Truth Ore Dare",
                    desc = "+4% global iron ore gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7020 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 2, 700 to max; prerequisite 7050 paired with 5.
            case (int)DiverUpgradeTypes.oreFocus2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ore2,
                    modType = ModType.mult,
                    name = "High Ore Low",
                    desc = "+4% global musgravite ore gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7050 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 3, 1000 to max; same prerequisite pair as oreFocus2.
            case (int)DiverUpgradeTypes.oreFocus3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ore3,
                    modType = ModType.mult,
                    name = "Black Ore White",
                    desc = "+4% global malachite ore gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7050 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 4, 1300 to max; prerequisite 7052 paired with 5.
            case (int)DiverUpgradeTypes.oreFocus4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ore4,
                    modType = ModType.mult,
                    name = "Orcs Ore Humans",
                    desc = "+4% global azurite ore gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7052 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 4, 1350 to max; prerequisite 7051 paired with 5.
            case (int)DiverUpgradeTypes.oreFocus5:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ore5,
                    modType = ModType.mult,
                    name = "Sweet Ore Sour",
                    desc = "+4% global cinnabar ore gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7051 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // The steepest focus node: base 10, inc 10 over 25 levels costs 10 to 250, 3250 in
            // total.
            case (int)DiverUpgradeTypes.oreFocus6:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ore6,
                    modType = ModType.mult,
                    name = "Fire Ore Ice",
                    desc = "+4% global brimstone ore gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 7053 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Twenty levels at base 10, inc 10, 2100 to max; prerequisite 7054 paired with 5.
            case (int)DiverUpgradeTypes.oreFocusAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allOre,
                    modType = ModType.mult,
                    name = "Good Ore Evil",
                    desc = "+1% global all ore gain",
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 7054 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            #endregion

            #region gems
            // Opens the gems group with prerequisite 7030 paired with 5. Base 2, inc 2, 650 to
            // max.
            case (int)DiverUpgradeTypes.gemsFocus:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gems,
                    modType = ModType.mult,
                    name = "Gemini Gemini",
                    desc = "+4% global aqua gem gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 2,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7030 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 2, 700 to max; prerequisite 7060 paired with 5.
            case (int)DiverUpgradeTypes.gemsFocus2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gems2,
                    modType = ModType.mult,
                    name = "Jewel of the Denial",
                    desc = "+4% lucent jewel gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 2,
                    unlockNodeRequired = new List<int> { 7060 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 3, 1000 to max; same prerequisite pair as gemsFocus2.
            case (int)DiverUpgradeTypes.gemsFocus3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gems3,
                    modType = ModType.mult,
                    name = "Auroralcite for Sore Eyes",
                    desc = "+4% auroralcite gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7060 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 4, 1300 to max; prerequisite 7062 paired with 5.
            case (int)DiverUpgradeTypes.gemsFocus4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gems4,
                    modType = ModType.mult,
                    name = "One and Only Sun",
                    desc = "+4% sun shard gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7062 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 4, 1350 to max; prerequisite 7061 paired with 5.
            case (int)DiverUpgradeTypes.gemsFocus5:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gems5,
                    modType = ModType.mult,
                    name = "Quit Gelfling Around",
                    desc = "+4% dark crystal gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7061 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 6, 1950 to max; prerequisite 7063 paired with 5.
            case (int)DiverUpgradeTypes.gemsFocus6:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gems6,
                    modType = ModType.mult,
                    name = "Soul Stoners",
                    desc = "+4% global soulstone gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 7063 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Twenty levels at base 10, inc 10, 2100 to max; prerequisite 7064 paired with 5.
            case (int)DiverUpgradeTypes.gemsFocusAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allGems,
                    modType = ModType.mult,
                    name = "All Gem on the Western Front",
                    desc = "+1% global all gems gain",
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 7064 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            #endregion

            #region runestones
            // Opens the runestone group with prerequisite 7050 paired with 5. Base 3, inc 3: 3 to
            // 75, 975 in total.
            case (int)DiverUpgradeTypes.runestonesFocus:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.runestones,
                    modType = ModType.mult,
                    name = "Runescones?  Yummy!",
                    desc = "+4% global ordinary runestone gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7050 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 3, 1000 to max; prerequisite 7070 paired with 5.
            case (int)DiverUpgradeTypes.runestonesFocus2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.runestones2,
                    modType = ModType.mult,
                    name = "Mystic Pizza",
                    desc = "+4% global mystic runestone gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7070 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 4, 1300 to max; same prerequisite pair as runestonesFocus2.
            case (int)DiverUpgradeTypes.runestonesFocus3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.runestones3,
                    modType = ModType.mult,
                    name = "Oija Board",
                    desc = "+4% global occult runestone gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7070 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 4, 1350 to max; prerequisite 7072 paired with 5.
            case (int)DiverUpgradeTypes.runestonesFocus4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.runestones4,
                    modType = ModType.mult,
                    name = "Vi Would Be Proud",
                    desc = "+4% global arcane runestone gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7072 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 6, 1950 to max; prerequisite 7071 paired with 5.
            case (int)DiverUpgradeTypes.runestonesFocus5:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.runestones5,
                    modType = ModType.mult,
                    name = "HexMex is the Best Food",
                    desc = "+4% global hex runestone gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 7071 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 8, inc 8: prices 8 to 200, 2600 in total. Prerequisite 7073 paired with 5.
            case (int)DiverUpgradeTypes.runestonesFocus6:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.runestones6,
                    modType = ModType.mult,
                    name = "Crystal Palace",
                    desc = "+4% global crystal runestone gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 8,
                    costIncPerLevel = 8,
                    unlockNodeRequired = new List<int> { 7073 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Dearer than the other "all" nodes: twenty levels at base 12, inc 12 cost 12 to 240,
            // 2520 in total.
            case (int)DiverUpgradeTypes.runestonesFocusAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allRunestones,
                    modType = ModType.mult,
                    name = "All Stones For All People",
                    desc = "+1% global all runestone gain",
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 12,
                    costIncPerLevel = 12,
                    unlockNodeRequired = new List<int> { 7074 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            #endregion

            #region prints
            // Opens the prints group with prerequisite 7060 paired with 5. Base 3, inc 3, 975 to
            // max.
            case (int)DiverUpgradeTypes.printsFocus:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.prints,
                    modType = ModType.mult,
                    name = "Blueberry Papers",
                    desc = "+4% global blueprints gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 3,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7060 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 3, 1000 to max; prerequisite 7080 paired with 5.
            case (int)DiverUpgradeTypes.printsFocus2:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.prints2,
                    modType = ModType.mult,
                    name = "Slapping Maps",
                    desc = "+4% global map prints gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 3,
                    unlockNodeRequired = new List<int> { 7080 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 4, inc 4, 1300 to max; same prerequisite pair as printsFocus2.
            case (int)DiverUpgradeTypes.printsFocus3:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.prints3,
                    modType = ModType.mult,
                    name = "Cursive is Worthless",
                    desc = "+4% global letter prints gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 4,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7080 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 4, 1350 to max; prerequisite 7082 paired with 5.
            case (int)DiverUpgradeTypes.printsFocus4:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.prints4,
                    modType = ModType.mult,
                    name = "Charting a Course",
                    desc = "+4% global chart prints gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 4,
                    unlockNodeRequired = new List<int> { 7082 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 6, inc 6, 1950 to max; prerequisite 7081 paired with 5.
            case (int)DiverUpgradeTypes.printsFocus5:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.prints5,
                    modType = ModType.mult,
                    name = "The Eye Seeing All",
                    desc = "+4% global illuminati prints gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 6,
                    costIncPerLevel = 6,
                    unlockNodeRequired = new List<int> { 7081 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Base 8, inc 8, 2600 to max; prerequisite 7083 paired with 5.
            case (int)DiverUpgradeTypes.printsFocus6:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.prints6,
                    modType = ModType.mult,
                    name = "Angry Prince",
                    desc = "+4% global redprints gain",
                    valuePerLevel = 0.04f,
                    maxLevel = 25,
                    baseCost = 8,
                    costIncPerLevel = 8,
                    unlockNodeRequired = new List<int> { 7083 },
                    unlockLevelsRequired = new List<int> { 5 }
                };

            // Same 2520-point curve as the runestone "all" node; prerequisite 7084 paired with 5.
            case (int)DiverUpgradeTypes.printsFocusAll:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allPrints,
                    modType = ModType.mult,
                    name = "Goodnight Sweet Prints",
                    desc = "+1% global all prints gain",
                    valuePerLevel = 0.01f,
                    maxLevel = 20,
                    baseCost = 12,
                    costIncPerLevel = 12,
                    unlockNodeRequired = new List<int> { 7084 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            #endregion

            // "-2%" appears only in desc; valuePerLevel is a positive 0.02. Base 5, inc 5 over 25
            // levels totals 1625.
            case (int)DiverUpgradeTypes.expeditionHireBoost:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.heroHireCost,
                    modType = ModType.mult,
                    name = "Heroes Union Busting",
                    desc = "-2% hero hire cost",
                    valuePerLevel = 0.02f,
                    maxLevel = 25,
                    baseCost = 5,
                    costIncPerLevel = 5,
                    unlockNodeRequired = new List<int> { 7040 },
                    unlockLevelsRequired = new List<int> { 10 }
                };

            // One-shot permanent node priced at 100. With maxLevel 1 only level 0 is ever priced,
            // so costIncPerLevel 100 never enters any sum.
            case (int)DiverUpgradeTypes.moreDivers2:
                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.numDivers,
                    modType = ModType.flat,
                    name = "You Think We Need One More?",
                    desc = "+1 max divers",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    baseCost = 100,
                    costIncPerLevel = 100,
                    unlockNodeRequired = new List<int> { 7100 },
                    unlockLevelsRequired = new List<int> { 10 },
                    permanent = true
                };

            // upgradeType is GlobalModTypes.none, so this node names no modifier target, though it
            // is flat, permanent and grants 5 per level by its fields. Ten levels at base 10, inc
            // 10 cost 550.
            case (int)DiverUpgradeTypes.questCreststAdded:

                return new DiverUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.none,
                    modType = ModType.flat,
                    name = "Crests For Nothing",
                    desc = "+5 quest crests",
                    valuePerLevel = 5f,
                    maxLevel = 10,
                    baseCost = 10,
                    costIncPerLevel = 10,
                    unlockNodeRequired = new List<int> { 7120 },
                    unlockLevelsRequired = new List<int> { 1 },
                    permanent = true
                };

        }

        // Reached by any id without a case, so callers receive null rather than an exception and
        // must check for it before reading fields or calling the cost helpers.
        return null;
    }
}
