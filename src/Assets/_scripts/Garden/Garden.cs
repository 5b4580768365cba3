/*
 * Holds the garden's saved state: its plots, the highest plant unlocked so far, the engineering
 * effort still needed, and the upgrades owned. Engineer turns a duration into hours and spends it
 * against engineeringEffortLeft. When that runs out, UnlockNextPlant raises the plant tier (or the
 * excess level once the tier is at 30), resets the effort cost and adds an upgrade through
 * UnlockUpgradeForThisPlant or UnlockNextUpgrade. The summary getters fold per-plot metrics into
 * maximums or sums. The two bonus lookups map a GlobalModTypes value to a fixed upgrade id and
 * fall back to a neutral value when that upgrade is not owned. UnlockGarden is the one-time entry
 * point that adds the first plot and grants the first four upgrades.
 */
using System.Collections.Generic;

[System.Serializable]
public class Garden
{
    /// <summary>
    /// Counts plant unlocks earned after highestUnlockedPlant reached its cap of 30; it feeds both
    /// the effort formula in UnlockNextPlant and the multipliers in CalculateExcessEngLevelBonus.
    /// </summary>
    public int excessEngineeringLevels;

    public List<GardenPlot> gardenPlots=new List<GardenPlot>();
    /// <summary>
    /// Plant tier unlocked so far, starting at 1; UnlockNextPlant never raises it past 30.
    /// </summary>
    public int highestUnlockedPlant = 1;
    /// <summary>
    /// Engineering still needed for the next unlock, in the same unit Engineer gets by dividing its
    /// duration by 3600; UnlockNextPlant replaces it with a new cost after each unlock.
    /// </summary>
    public double engineeringEffortLeft = 20f;
    /// <summary>
    /// Only owned upgrades are stored, so an id missing from this list means that upgrade is still
    /// locked; the lookups below take the first entry with a matching id.
    /// </summary>
    public List<GardenUpgrade> gardenUpgrades = new List<GardenUpgrade>();
    public bool confirmGardenActions = true;
    public bool confirmTrollFeeding = true;
    public int quickPlant = 1;
    public bool hideUnfoundTrolls, hideMaxedTrolls;


    /// <summary>
    /// Reads the excess count from GM.player.garden, not from this instance's field. With 5 excess
    /// levels the bonus is 0.2, so grow gives 1.2, replant 1.05, transition 1.1, and any other
    /// function gives 1.
    /// </summary>
    public double CalculateExcessEngLevelBonus(GameManager GM, GardenPlotFunction function)
    {
        // Each excess level adds 4 percent before the per-function scaling below.
        double bonus = GM.player.garden.excessEngineeringLevels * 0.04;

        switch (function)
        {
            case GardenPlotFunction.grow:
                return 1 + bonus;

            case GardenPlotFunction.replant:
                return 1 + (bonus * 0.25f);

            case GardenPlotFunction.transition:
                return 1 + (bonus * 0.5f);

            default:
                return 1;
        }
    }

    //returns whether a new plant was unlocked.
    public bool Engineer(double effectiveDuration, GameManager GM)
    {
        // Converts the duration into the unit engineeringEffortLeft is kept in.
        double convertedTime = effectiveDuration / 3600f;
        // Meeting the remaining effort exactly also counts as finishing. Half of any surplus
        // carries toward the next unlock: with 2 left and 6 supplied, the surplus of 4 becomes 2.
        if (engineeringEffortLeft <= convertedTime)
        {
            //unlock a new plant
            double remainingTime = (convertedTime - engineeringEffortLeft) * 0.5f;
            // This must run before the carry-over is subtracted, because UnlockNextPlant
            // overwrites engineeringEffortLeft with the new cost; subtracting first would lose the
            // carry-over.
            UnlockNextPlant(GM);
            engineeringEffortLeft -= remainingTime;
            // If the carry-over exceeds the new cost, the effort is set to a small positive
            // remainder rather than left negative. At most one unlock happens per call, so a later
            // call is needed to finish the next one.
            if (engineeringEffortLeft < 0)
            {
                engineeringEffortLeft = 0.02; //super low chance to grab another one if we already have overflow
            }
            // Returns true even when the tier is already at 30 and the unlock only added an excess
            // level.
            return true;
        }
        else
        {
            // Normal progress: nothing is unlocked and the full converted time is spent.
            engineeringEffortLeft -= convertedTime;
            return false;
        }
    }
    
    /// <summary>
    /// Largest value of the largestHarvest metric across plots; returns 0 when there are no plots
    /// or every metric is 0 or below.
    /// </summary>
    public double GetBiggestHarvest()
    {
        double biggestHarvest = 0;

        foreach (GardenPlot plot in gardenPlots)
        {
            double harvest = plot.metrics.GetMetricValue(MetricType.largestHarvest);
            if (harvest > biggestHarvest)
            {
                biggestHarvest = harvest;
            }
        }

        return biggestHarvest;
    }

    /// <summary>
    /// Returns null when the upgrade is not owned, and callers rely on null to mean locked.
    /// </summary>
    public GardenUpgrade GetGardenUpgrade(int id)
    {
        return gardenUpgrades.Find(upgrade => upgrade.id == id);
    }

    /// <summary>
    /// Same max-over-plots scan as GetBiggestHarvest, but for the longestHarvest metric.
    /// </summary>
    public double GetLongestHarvest()
    {
        double longestHarvest = 0;

        foreach (GardenPlot plot in gardenPlots)
        {
            double harvest = plot.metrics.GetMetricValue(MetricType.longestHarvest);
            if (harvest > longestHarvest)
            {
                longestHarvest = harvest;
            }
        }
        return longestHarvest;
    }

    /// <summary>
    /// Highest plantsGrown count on any single plot, not a total; 0 when there are no plots.
    /// </summary>
    public int GetMostPlantsFromOnePlot()
    {
        int mostPlants = 0;
        foreach (GardenPlot plot in gardenPlots)
        {
            if (plot.plantsGrown.Count > mostPlants)
            {
                mostPlants = plot.plantsGrown.Count;
            }
        }

        return mostPlants;
    }

    /// <summary>
    /// Sums each plot's GetTotalPlantsGrown, so it counts plants harvested rather than harvest
    /// events (GetTotalHarvests counts events).
    /// </summary>
    public double GetTotalHarvestQuantity()
    {
        double harvestTotal = 0;

        foreach (GardenPlot plot in gardenPlots)
        {

            harvestTotal = harvestTotal + plot.GetTotalPlantsGrown();
        }

        return harvestTotal;
    }

    public int GetTotalHarvests()
    {
        int totalHarvests = 0;
        foreach (GardenPlot plot in gardenPlots)
        {
            // Convert.ToInt32 rounds the double metric to the nearest integer, with halves going
            // to even, before adding it.
            totalHarvests += System.Convert.ToInt32(plot.metrics.GetMetricValue(MetricType.totalHarvests));
        }

        return totalHarvests;
    }

    /// <summary>
    /// Lookup for bonuses added as flat amounts: only these four types are mapped, and an unmapped
    /// type or an upgrade that is not owned yields 0.
    /// </summary>
    public double GetUpgradeBonusFlatValue(GlobalModTypes bonusType)
    {
        GardenUpgrade upgrade = null;
        switch (bonusType)
        {
            case GlobalModTypes.talentPoints:
                upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 71);
                break;
            case GlobalModTypes.startingDungeonTickets:
                upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 111);
                break;
            case GlobalModTypes.buildingSpace:
                upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 153);
                break;
            case GlobalModTypes.maxInterventionPoints:
                upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 210);
                break;
        }

        if (upgrade != null)
        {
            return upgrade.GetBonusValue();
        }

        return 0f;
    }

    /// <summary>
    /// Maps each bonus type to one fixed upgrade id; for example, xpHero reads upgrade 21. Each id
    /// appears in only one of the two lookups, so a type served by GetUpgradeBonusFlatValue is not
    /// handled here.
    /// </summary>
    public double GetUpgradeBonusValue(GlobalModTypes bonusType)
    {
        GardenUpgrade upgrade = null;
        switch (bonusType)
        {
            case GlobalModTypes.defendRegular: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 1); break;
            case GlobalModTypes.defendSkill: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 2); break;
            case GlobalModTypes.ooze: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 5); break;
            case GlobalModTypes.turds: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 7); break;
            case GlobalModTypes.damageRegular: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 10); break;
            case GlobalModTypes.damageSkill: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 11); break;
            case GlobalModTypes.damageCrit: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 12); break;
            case GlobalModTypes.maxHP: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 20); break;
            case GlobalModTypes.xpHero: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 21); break;
            case GlobalModTypes.buildSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 22); break;
            case GlobalModTypes.wood: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 23); break;
            case GlobalModTypes.skillCooldown: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 30); break;
            case GlobalModTypes.buildEfficiency: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 31); break;
            case GlobalModTypes.spirit: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 32); break;
            case GlobalModTypes.gardenEngineeringSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 33); break;
            case GlobalModTypes.craftingSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 40); break;
            case GlobalModTypes.foremanLearnSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 41); break;
            case GlobalModTypes.speedHealing:upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 42); break;
            case GlobalModTypes.ore: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 43); break;
            case GlobalModTypes.artChargeAll: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 50); break;
            case GlobalModTypes.skillRecovery: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 51); break;
            case GlobalModTypes.chanceDodge: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 52); break;
            case GlobalModTypes.xpSkill: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 53); break;
            case GlobalModTypes.dropChanceAll: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 60); break;
            case GlobalModTypes.xpFaction: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 61); break;
            case GlobalModTypes.chanceSplash: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 62); break;
            case GlobalModTypes.gems: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 63); break;
            case GlobalModTypes.expedRewards: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 70); break;
            case GlobalModTypes.damageBoss: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 72); break;
            case GlobalModTypes.equipmentRarity: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 73); break;
            case GlobalModTypes.expedSuccess: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 80); break;
            case GlobalModTypes.alchMaxVatCapacity: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 81); break;
            case GlobalModTypes.mulletude: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 82); break;
            case GlobalModTypes.researchSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 90); break;
            case GlobalModTypes.luck: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 91); break;
            case GlobalModTypes.dungeonEventSuccess: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 92); break;
            case GlobalModTypes.combatRewards: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 93); break;
            case GlobalModTypes.toughness: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 100); break;
            case GlobalModTypes.runestones: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 101); break;
            case GlobalModTypes.damageSplash: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 102); break;
            case GlobalModTypes.xpClass: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 103); break;
            case GlobalModTypes.blessingCost: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 110); break;
            case GlobalModTypes.fusionSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 112); break;
            case GlobalModTypes.alchAllCost: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 113); break;
            case GlobalModTypes.strength: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 120); break;
            case GlobalModTypes.diveSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 121); break;
            case GlobalModTypes.apothBrewSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 122); break;
            case GlobalModTypes.allBlacksmithResources: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 123); break;
            case GlobalModTypes.studySpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 130); break;
            case GlobalModTypes.xpActivity: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 131); break;
            case GlobalModTypes.apothDistillSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 132); break;
            case GlobalModTypes.questRequirements: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 133); break;
            case GlobalModTypes.trialDifficulty: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 140); break;
            case GlobalModTypes.expedRarity: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 141); break;
            case GlobalModTypes.dungeonEventFailRedux: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 142); break;
            case GlobalModTypes.artSlotChargeSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 143); break;
            case GlobalModTypes.gardenHarvestAmount: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 150); break;
            case GlobalModTypes.dungeonCooldown: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 151); break;
            case GlobalModTypes.blessingPower: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 152); break;
            case GlobalModTypes.prestigePoints: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 160); break;
            case GlobalModTypes.gardenPrepTime: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 161); break;
            case GlobalModTypes.relicTriggerTime: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 162); break;
            case GlobalModTypes.interventionPointRegen: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 170); break;
            case GlobalModTypes.allDungeonResources: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 171); break;
            case GlobalModTypes.prints: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 180); break;
            case GlobalModTypes.relicCharge: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 181); break;
            case GlobalModTypes.dojoTrainSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 190); break;
            case GlobalModTypes.damagePhysical: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 200); break;
            case GlobalModTypes.relicDrawbackReduce: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 201); break;
            case GlobalModTypes.damageMagical: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 220); break;
            case GlobalModTypes.questNewGenChance: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 230); break;
            case GlobalModTypes.relicProduction: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 231); break;
            case GlobalModTypes.itemEffectiveness: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 240); break;
            case GlobalModTypes.gardenGrowthCycleTime: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 250); break;
            case GlobalModTypes.dojoRepairSpeed: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 251); break;
            case GlobalModTypes.roamerBoost: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 260); break;
            case GlobalModTypes.relicPower: upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 280); break;
            case GlobalModTypes.allstats:upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 290); break;
            case GlobalModTypes.resistAllStatus:upgrade = gardenUpgrades.Find(upgrade => upgrade.id == 300); break;
        }

        if (upgrade != null)
        {
            return upgrade.GetBonusValue();
        }

        // Unmapped types and upgrades that are not owned both yield 1 here, whereas the flat
        // lookup yields 0.
        return 1f;
    }

    /// <summary>
    /// Adds the first plot before the feature is unlocked and the garden manager is set up, so the
    /// setup sees at least one plot.
    /// </summary>
    public void UnlockGarden(GameManager GM)
    {
        UnlockNextPlot(GM);
        GM.player.GetFeature(Feature.garden).Unlock(GM, false);
        GM.menuController.CheckButtonUnlocks();
        GM.gardenMgr.SetupOnStartup();
        GM.player.researchLab.UnlockResearch(55, GM, false);
        GM.player.researchLab.UnlockResearch(56, GM, false);
        GM.player.researchLab.UnlockResearch(57, GM, false);
        // Each call takes the first id in upgrade-list order that is not yet owned, so this grants
        // four different upgrades, or fewer if the list runs out (each extra call then returns 0).
        for(int i = 0; i < 4; i++)
        {
            UnlockNextUpgrade();
        }
    }

    /// <summary>
    /// Raises the tier up to 30, and past that adds an excess level instead; in both cases it also
    /// sets a new effort cost, grants XP and a particle, and refreshes the manager.
    /// </summary>
    public void UnlockNextPlant(GameManager GM)
    {
        if (highestUnlockedPlant < 30)
        {
            highestUnlockedPlant++;
            PlantData plantData = PlantData.GetPlantData(highestUnlockedPlant);
            // Grants the upgrade paid for with the new plant's resource type, or the next free
            // upgrade if that one is already owned.
            UnlockUpgradeForThisPlant(plantData.type);
            GM.PopUpBox("New Plant Engineered", "You bioengineered " + plantData.displayName
                + " at the garden and it seems that plant has lured a new troll as well!", 3, Feature.garden, "", CustomFunctions.GetResourceSprite(plantData.type));
            GM.cheevMgr.CheckCheevProgress(11100, 0d);
        }
        else
        {
            excessEngineeringLevels++;
        }
        // The cost grows with the combined level: with tier 2 and no excess levels, 30 * 2^1.85 is
        // about 108.2. Excess levels keep raising the cost after the tier is capped.
        engineeringEffortLeft = 30 * System.Math.Pow(highestUnlockedPlant + excessEngineeringLevels, 1.85);

        // XP scales with the tier only, so after the cap every excess level gives a flat 30 * 400
        // = 12000.
        GM.gardenMgr.gardenFeature.GainXP(highestUnlockedPlant * 400, GM, GM.gardenMgr.gardeningParty);
        // One particle is granted on every call, whether or not a new plant was unlocked.
        GM.player.GainResource(ResourceType.particles, 1, GM, false, false);


        // Refreshes the garden manager so the new tier, upgrades and effort show up.
        GM.gardenMgr.SetupOnStartup();
    }

    public void UnlockNextPlot(GameManager GM)
    {
        // Caps the garden at 10 plots; calls beyond that have no effect.
        if (gardenPlots.Count >= 10)
        {
            return;
        }
        
        // Each plot gets its index from the current count, so plot indices stay 0 through 9 with
        // no gaps.
        gardenPlots.Add(new GardenPlot(gardenPlots.Count));
        GM.gardenMgr.SetupOnStartup();
    }

    /// <summary>
    /// Walks upgrade ids in list order and stops at the first whose plant cost matches plantType.
    /// Later ids with the same plant type are never checked. Returns the id granted, or 0 when no
    /// upgrade data matches.
    /// </summary>
    public int UnlockUpgradeForThisPlant(ResourceType plantType)
    {
        List<int> upgradeIds = GardenUpgradeData.GetUpgradeIdList();

        foreach (int id in upgradeIds)
        {
            GardenUpgrade upgrade = GetGardenUpgrade(id);
            GardenUpgradeData upgradeData = GardenUpgradeData.GetGardenUpgradeData(id);

            if (upgradeData.plantTypeCost == plantType)
            {
                // If not owned yet, this upgrade is created from its data and added.
                if (upgrade == null)
                {
                    upgrade = new GardenUpgrade(upgradeData);
                    gardenUpgrades.Add(upgrade);
                    return id;
                }
                else
                {
                    // The matching upgrade is already owned, so the next free upgrade in list
                    // order is granted instead; its id is returned, or 0 if every upgrade is
                    // owned.
                    return UnlockNextUpgrade();
                }
            }
        }

        return 0;

    }

    /// <summary>
    /// Grants the first upgrade in list order that is not yet owned and returns its id; returns 0
    /// when all are owned and nothing was added.
    /// </summary>
    public int UnlockNextUpgrade()
    {
        List<int> upgradeIds = GardenUpgradeData.GetUpgradeIdList();

        foreach (int id in upgradeIds)
        {
            GardenUpgrade upgrade = GetGardenUpgrade(id);

            if (upgrade == null)
            {

                upgrade = new GardenUpgrade(GardenUpgradeData.GetGardenUpgradeData(id));
                gardenUpgrades.Add(upgrade);
                return id;

            }
        }

        return 0;
    }
}
