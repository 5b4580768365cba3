/*
 * BuildingData is a building's static definition, holding its upgrades and their per-level costs.
 * Building is the saved per-instance state created from it, with one BuildingUpgrade per defined
 * upgrade. StartConstruction sets the upgrade id and timers, ConstructionProgress and
 * SuperchargeConstruction count the timer down, and FinishConstruction clears it. The unsaved
 * gainPerSecond list is filled by AddToResGain and paid out by ProcessGains, which also grants
 * fortress XP.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


public class BuildingData
{
    public int id; 
    public string buildingName;
    public string buildingDesc;
    public BuildingType buildingType;
    public ResourceBasicType resBasicType;
    public List<ResourceType> resourceProduced;
    public double baseGainRate; //base num used for complex building calc
    public List<BuildingUpgradeData> buildingUpgradeData = new List<BuildingUpgradeData>();

    public BuildingData(int ID)
    {
        id = ID;
        buildingUpgradeData = new List<BuildingUpgradeData>();
    }

    private BuildingData()
    {

    }

    public void AddBuildingUpgradeData(BuildingUpgradeData data)
    {
        buildingUpgradeData.Add(data);
    }

    public double GetBaseGainAmount(int tier)
    {
        // Each tier yields a tenth of the previous one: a rate of 50 at tier 2 gives 0.5.
        return baseGainRate * (Math.Pow(0.1, tier));
    }

    public BuildingUpgradeData GetBuildingUpgradeData(int id)
    {
        return buildingUpgradeData.Find(data => data.upgradeID == id);
    }

    public UpgradeCost GetUpgradeCost(int id, int level)
    {
        BuildingUpgradeData data= buildingUpgradeData.Find(data => data.upgradeID == id);
        // Returns null for an unknown upgrade id. Otherwise it delegates, and the result can also
        // be null for a level that has no cost entry.
        if (data == null)
        {
            return null;
        }
        return data.GetUpgradeCost(level);
    }
}

[System.Serializable]
public class Building
{
    public int id;
    /// <summary>
    /// The level is -1 until Unlock sets it to 0.
    /// </summary>
    public int level = -1;
    /// <summary>
    /// -1 means no construction is running. Otherwise this holds the id of the upgrade being built.
    /// </summary>
    public int currentlyUpgrading = -1;
    public float buildTimeToGo;
    public float buildTime;
    public bool buildSuperCharged;
    /// <summary>
    /// Not saved; this list is rebuilt at runtime through AddToResGain.
    /// </summary>
    [NonSerialized] public List<Resource> gainPerSecond = new List<Resource>();
    public List<BuildingUpgrade> buildingUpgrades = new List<BuildingUpgrade>(); //Upgrades
    public List<int> currentlyProducing; //All index of resources having stuff made
    public float productionTime;
    public float productionTimeLeft;
    public int workersAssigned = 0;

    public Building(BuildingData data)
    {
        level = -1;
        id = data.id;
        buildingUpgrades = new List<BuildingUpgrade>();
        foreach (BuildingUpgradeData upgradeData in data.buildingUpgradeData)
        {
            BuildingUpgrade upgrade = new BuildingUpgrade(upgradeData);
            buildingUpgrades.Add(upgrade);
        }

        // Upgrade 5's level-1 cost supplies the initial build time. Without that entry, both
        // timers stay 0.
        UpgradeCost buildCost = data.GetUpgradeCost(5, 1);

        if (buildCost != null)
        {
            buildTimeToGo = buildCost.timeToComplete;
            buildTime = buildCost.timeToComplete;
        }

        if (data.buildingType == BuildingType.Producer)
        {
            // A producer starts with one production slot set to resource index 0.
            currentlyProducing = new() { 0}; //production slot 1
        }

        if (data.id == 500) //Hatchery
        {
            // One production cycle is 86400 seconds (24 hours).
            productionTime = 86400;
            productionTimeLeft = 86400;
        }
    }

    public Building()
    {

    }

    //OnUpdateDuration for gain
    public void AddToResGain(ResourceType type, double amount)
    {
        // Amounts are merged per resource type: an existing entry is increased instead of a
        // duplicate being added.
        bool found = false;
        foreach(Resource res in gainPerSecond)
        {
            if (res.type == type)
            {
                res.amount += amount;
                found = true;
            }
        }

        if (!found)
        {
            gainPerSecond.Add(new Resource(type, amount));
        }
    }

    public double CalculateSuperchargeCost()
    {
        // Rounds up per started 5400 s block, so 5401 s costs 2. A remaining time of zero costs 0.
        return Math.Ceiling(buildTimeToGo/5400); //90 min = 1gem
    }

    public void ConfirmAllBuildingUpgradeValues(BuildingData data)
    {
        foreach (BuildingUpgrade b in buildingUpgrades)
        {
            b.ConfirmCorrectUpgradeValue(data.GetBuildingUpgradeData(b.upgradeID));
        }
    }

    public void ConfirmProductionSlots()
    {
        // The slot count is 1 until upgrade 1 has a level above 0, and after that it is upgrade
        // 1's rounded effectAmount. Surplus entries are trimmed from the end and missing ones are
        // padded with index 0, so 3 slots turn [x] into [x,0,0].
        int productionSlotAmt = 1;
        if (GetBuildingUpgrade(1).level > 0)
        {
            productionSlotAmt = Convert.ToInt32(GetBuildingUpgrade(1).effectAmount);
        }

        while (currentlyProducing.Count > productionSlotAmt)
        {
            currentlyProducing.Remove(currentlyProducing[currentlyProducing.Count - 1]);
        }

        while (currentlyProducing.Count < productionSlotAmt)
        {
            currentlyProducing.Add(0);
        }
    }

    //OnUpdateTime Construction Gain
    public void ConstructionProgress(float duration)
    {
        buildTimeToGo -= duration;
    }

    public float DetermineWorkerEffect()
    {
        // Each worker multiplies the time factor by 0.975, or by 0.995 for building 8. For
        // example, 4 workers give 0.975^4 ≈ 0.904.
        if (id == 8)
        {           
            return Mathf.Pow(0.995f, workersAssigned) ; //They're efficient, what can I say?
        } else
        {
            return Mathf.Pow(0.975f, workersAssigned);
        }
    }
    
    public float DetermineWorkerGainTime(GameManager GM, bool upgrade = false)
    {
        // The base is 24 hours. For example, 10 upgrade levels give 86400*0.99^10 ≈ 78139 s, which
        // is then divided by the global workerGainTime multiplier and fortress upgrade 202.
        float totalTime = 24 * 3600;
        int upgradeLevels = GetTotalUpgradeLevels();
        for (int i = 0; i < upgradeLevels; i++)
        {
            totalTime *= 0.99f; // every upgrade lowers time by 1%
        }

        if (upgrade)
        {
            totalTime *= 0.99f; // every time they upgrade, its another 1%
        }
        totalTime /= (float)GM.GetGlobalModValue(GlobalModTypes.workerGainTime, true, ModType.mult);
        totalTime /= GM.player.fortress.GetFeatureUpgradeValue(202);
        return totalTime;
    }

    //OnConstructionFinish
    public void FinishConstruction()
    {
        buildTimeToGo = 0;
        currentlyUpgrading = -1;
        buildSuperCharged = false;
    }

    public BuildingUpgrade GetBuildingUpgrade(int upgradeID)
    {
        return buildingUpgrades.Find(upgrade => upgrade.upgradeID == upgradeID);
    }

    /// <summary>
    /// Neutral fallbacks: a missing upgrade, or one at level 0 or below, yields 0 for flat bonuses
    /// and 1 for multipliers.
    /// </summary>
    public double GetBuildingUpgradeEffectAmount(int upgradeID, bool flatBonus = false)
    {
        BuildingUpgrade upgrade = GetBuildingUpgrade(upgradeID);
        if (upgrade == null && flatBonus)
        {
            return 0;
        }

        if (upgrade == null)
        {
            return 1;
        }
        if (upgrade.level <= 0 && flatBonus)
        {
            return 0;
        }

        if (upgrade.level <= 0)
        {
            return 1;
        }

        return GetBuildingUpgrade(upgradeID).effectAmount;
    }

    public int GetProductionSlots()
    {
        if (GetBuildingUpgrade(1).level <= 0)
        {
            return 1;
        }

        return Convert.ToInt32(GetBuildingUpgradeEffectAmount(1, true));
    }

    public int GetTotalUpgradeLevels()
    {
        int totalLevels = 0;
        foreach (BuildingUpgrade b in buildingUpgrades)
        {
            // Upgrade 5 and levels at or below 0 are left out of the count.
            if (b.level > 0 && b.upgradeID != 5)
            {
                totalLevels += b.level;
            }
        }
        return totalLevels;
    }

    public bool IsMaxed(BuildingData data)
    {
        foreach (BuildingUpgradeData bData in data.buildingUpgradeData)
        {
            // The building counts as not maxed as soon as any defined upgrade is below its
            // maxLevel.
            if (bData.maxLevel > GetBuildingUpgrade(bData.upgradeID).level)
            {
                return false;
            }
        }

        return true;
    }


    public void ModiftWorkerAmount(int amount)
    {
        workersAssigned += amount;
    }

    //OnUpdateDuration for production
    public List<Resource> ProcessGains(float duration, GameManager GM)
    {
        List<Resource> gainList = new List<Resource>();
        double xp = 0;
        foreach (Resource res in gainPerSecond)
        {
            GM.player.GainResource(res.type, res.amount * duration, GM, false, true);
            // XP per resource is amount × the basic-type tier × (resource tier + 1) / 100. For
            // example, 100 units of a tier-0 resource whose basic tier is 2 give 2 XP.
            xp += res.amount * duration * CustomFunctions.GetBasicResourceTypeTier(CustomFunctions.GetResourceBasicType(res.type)) * (CustomFunctions.GetResourceTier(res.type)+1)/100;
            gainList.Add(new Resource(res.type, res.amount * duration));
        }
        GM.fortressMgr.fortressFeature.GainXP(xp, GM);
        return gainList;
    }

    //Construction & Upgrades
    public void StartConstruction(BuildingSlot slot, BuildingUpgradeData upgradeData, BuildingUpgrade buildingUpgrade)
    {
        currentlyUpgrading = upgradeData.upgradeID;
        int levelModifier = 1;
        // Levels -1 and 0 both target level 1: at -1 the modifier of 2 skips level 0.
        if (buildingUpgrade.level == -1)
        {
            levelModifier = 2;
        }
        //next level will be + 1 or +2 if this is lvl 0
        buildTime = upgradeData.GetUpgradeCost(buildingUpgrade.level + levelModifier).timeToComplete;
        buildTimeToGo = buildTime;
        // Production values are only refreshed once the building is above level 0.
        if (level > 0)
        {
            slot.UpdateProductionValues();
        }
    }

    public void SuperchargeConstruction()
    {
        buildSuperCharged = true;
        // If less than half of the build time remains, the timer drops to 15 s. Otherwise half of
        // buildTime is removed and buildTime is halved, so 800 s left of 1000 becomes 300 s left
        // of 500.
        if (buildTimeToGo < buildTime / 2)
        {
            buildTimeToGo = 15;
        }
        else
        {
            buildTimeToGo -= buildTime / 2;
            buildTime = buildTime / 2;
        }
    }

    //Unlock
    public void Unlock()
    {
        level = 0;
    }
}
