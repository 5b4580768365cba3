/*
 * Holds the saved fortress state (buildings, foremen, workers, feature upgrades and purchased
 * upgrade points) together with the calculations that read it. Most methods take the GameManager
 * to reach other managers and the player, read global modifiers for building space, worker caps
 * and upgrade points, and write results back, such as maxWorkers. Lookups for buildings and
 * feature upgrades create and store missing entries on first access, so reading can add to the
 * save. UnlockFortress fills the foreman list before promoting foreman 0 and starting its
 * training, and SyncForemen repeats the fill-and-promote step for loaded data.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Fortress
{
    public string fortressName = "Turd Fortress";

    public TimePerSettings timerPerSetting = TimePerSettings.perHour;

    public double fortressSpaceUsed;

    public List<Building> buildings = new List<Building>();

    public List<QueuedBuild> queuedBuilds = new List<QueuedBuild>();

    public bool confirmUpgrades = true;

    /// <summary>
    /// UnlockFortress replaces the foreman list with a new empty list and fills it through
    /// UpdateFormen; GetForeman and UpdateFormen read it directly.
    /// </summary>
    [Header("Foreman Stuff")]
    public List<Foreman> foremen;
    /// <summary>
    /// Saved id of the promoted foreman, which SyncForemen promotes again.
    /// </summary>
    public int currentForemanID;

    /// <summary>
    /// Workers owned; GainNewWorker keeps this at or below maxWorkers, and GetAvailableWorkers
    /// subtracts the ones assigned elsewhere.
    /// </summary>
    public int workers;

    public Metrics metrics;

    public List<FeatureUpgrade> fortressUpgrades = new List<FeatureUpgrade>();

    /// <summary>
    /// Upgrade points bought per resource slot, indexed like the cases of GetUpgradePointCost.
    /// </summary>
    public List<int> boughtPoints = new List<int>();

    public Fortress()
    {
        // Creates 49 slots; GetUpgradePointCost prices slots 0 to 47 and returns null for slot 48.
        for (int i = 0; i < 49; i++)
        {
            boughtPoints.Add(0);
        }
    }

    public void BuyUpgradePoint(int which)
    {
        // Raising a slot's count adds one point in GetTotalUpgPoints and multiplies that slot's
        // next price by ten.
        boughtPoints[which]++;
    }

    /// <summary>
    /// Starts at 100, adds each completed tunnel's awarded space from MapDB, applies the global
    /// multiplier and flat bonus, then floors. Two tunnels of 25 each, ×1.5 and +10, give floor(150
    /// × 1.5 + 10) = 235.
    /// </summary>
    public double CalculateMaxBuildingSpace(GameManager GM)
    {
        // base
        double maxSpace = 100;

        foreach (Tunnel tunnel in GM.player.maps.tunnels)
        {
            if (tunnel.metrics.GetMetricValue(MetricType.completions) > 0)
            {
                maxSpace += MapDB.GetMapData(MapType.tunnel, tunnel.mapLevel).spaceAwarded;
            }
        }

        return System.Math.Floor(maxSpace * GM.GetGlobalModValue(GlobalModTypes.buildingSpace, true, ModType.mult) + GM.GetGlobalModValue(GlobalModTypes.buildingSpace, true, ModType.flat));
    }

    /// <summary>
    /// The worker cap is 10, plus the effect of each upgrade of building 500 with a level above 0
    /// except upgrade 5, plus the global flat bonus. The result is stored on the fortress manager
    /// and the header text is refreshed.
    /// </summary>
    public void CalculateMaxWorkers(GameManager GM)
    {
        Building training = GetBuilding(500);

        int baseWorkers = 10;

        foreach (BuildingUpgrade up in training.buildingUpgrades)
        {
            if (up.upgradeID != 5)
            {
                if (up.level > 0) baseWorkers += System.Convert.ToInt32(up.effectAmount);
            }
        }
        baseWorkers += System.Convert.ToInt32(GM.GetGlobalModValue(GlobalModTypes.workerMax, true, ModType.flat));

        GM.fortressMgr.maxWorkers = baseWorkers;

        GM.headerMgr.UpdateWorkerHeaderText();
    }

    public int GainNewWorker(GameManager GM,int howMany = 1)
    {
        // The cap is recomputed first, so a recent upgrade counts before clamping.
        this.CalculateMaxWorkers(GM);

        if (this.workers < GM.fortressMgr.maxWorkers)
        {
            // Requests beyond the cap are trimmed; with a cap of 20, 18 workers and 5 requested,
            // only 2 are added and 2 is returned.
            if (howMany + workers > GM.fortressMgr.maxWorkers) howMany = GM.fortressMgr.maxWorkers - workers;
            
            this.workers += howMany;
            GM.headerMgr.UpdateWorkerHeaderText();
            return howMany;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Each fortress feature upgrade level costs one point, so the levels of all of them are
    /// subtracted from the total.
    /// </summary>
    public int GetAvailableUpgPoints(GameManager GM)
    {
        int totalPoints = GetTotalUpgPoints(GM);

        int spentPoints = 0;

        foreach (FeatureUpgrade upg in fortressUpgrades)
        {
            spentPoints += upg.level;
        }

        return totalPoints - spentPoints;
    }

    public int GetAvailableWorkers(GameManager GM)
    {
        return workers - GetWorkersInUse(GM);
    }

    /// <summary>
    /// Returns the saved building. When it is absent, one is built from BuildingDB for ids up to 12
    /// or from BuildingDB2 above that, added to buildings and returned. Returns null only when the
    /// chosen database has no data for the id.
    /// </summary>
    public Building GetBuilding(int id)
    {
        Building tempBuilding = buildings.Find(building => building.id == id);
        if (tempBuilding == null)
        {
            BuildingData buildingData;
            if (id <= 12)
            {
                buildingData = BuildingDB.GetBuildingData(id);
            }
            else
            {
                buildingData = BuildingDB2.GetBuildingData(id);
            }
            if (buildingData == null)
            {
                return null;
            }
            tempBuilding = new Building(buildingData);
            buildings.Add(tempBuilding);
        }
        return tempBuilding;
    }

    /// <summary>
    /// Uses the same lazy pattern for fortress feature upgrades, creating one from
    /// FeatureUpgradeData when the id is new.
    /// </summary>
    public FeatureUpgrade GetFeatureUpgrade(int id)
    {
        FeatureUpgrade returnUpgrade = fortressUpgrades.Find(upg => upg.id == id);
        if (returnUpgrade == null)
        {
            returnUpgrade = new FeatureUpgrade(FeatureUpgradeData.GetFeatureUpgradeData(Feature.fortress, id));
            fortressUpgrades.Add(returnUpgrade);
        }
        return returnUpgrade;
    }

    /// <summary>
    /// Ensures the upgrade exists, then returns the value UpdateValue computes from the static
    /// data, which is fetched once for both uses.
    /// </summary>
    public float GetFeatureUpgradeValue(int id)
    {
        FeatureUpgrade returnUpgrade = fortressUpgrades.Find(upg => upg.id == id);
        FeatureUpgradeData featureData = FeatureUpgradeData.GetFeatureUpgradeData(Feature.fortress, id);

        if (returnUpgrade == null)
        {
            returnUpgrade = new FeatureUpgrade(featureData);
            fortressUpgrades.Add(returnUpgrade);
        }
        return returnUpgrade.UpdateValue(featureData);
    }

    public Foreman GetForeman(int id)
    {
        // Returns null when no foreman has this id.
        return foremen.Find(foremen => foremen.id == id);
    }



    /// <summary>
    /// Adds the fortress feature level, one bonus point per five levels, the global flat bonus and
    /// every bought point; level 12 with no bonus and three bought points gives 12 + 2 + 0 + 3 =
    /// 17.
    /// </summary>
    public int GetTotalUpgPoints(GameManager GM)
    {
        int totalPoints = 0;

        totalPoints += GM.fortressMgr.fortressFeature.level;

        totalPoints += System.Convert.ToInt16(System.Math.Floor((double)GM.fortressMgr.fortressFeature.level / 5));

        totalPoints += System.Convert.ToInt16(GM.GetGlobalModValue(GlobalModTypes.fortressUpgPoints, true, ModType.flat));

        foreach (int x in boughtPoints)
        {
            totalPoints += x;
        }

        return totalPoints;
    }

    /// <summary>
    /// Returns null for an index past the list. Each tier's price is its base times 10 raised to
    /// the number already bought, so slot 2 after one purchase costs 50000 × 10 = 500000. Slots 4
    /// and 5 divide baseCost by 1000 and 10000 instead of using cost5 and cost6.
    /// </summary>
    public Resource GetUpgradePointCost(int which)
    {
        if (boughtPoints.Count < which + 1) return null;

        double baseCost = 100000 * System.Math.Pow(10, boughtPoints[which]);
        double cost2 = 75000 * System.Math.Pow(10, boughtPoints[which]);
        double cost3 = 50000 * System.Math.Pow(10, boughtPoints[which]);
        double cost4 = 25000 * System.Math.Pow(10, boughtPoints[which]);
        double cost5 = 10000 * System.Math.Pow(10, boughtPoints[which]);
        double cost6 = 5000 * System.Math.Pow(10, boughtPoints[which]);

        // totally arbitrary numbers that I chose to make it feel good
        switch (which)
        {
            case 0:
                return new Resource(ResourceType.mullets, baseCost);
            case 1:
                return new Resource(ResourceType.mullets2, cost2);
            case 2:
                return new Resource(ResourceType.mullets3, cost3);
            case 3:
                return new Resource(ResourceType.mullets4, cost4);
            case 4:
                return new Resource(ResourceType.mullets5, baseCost / 1000);
            case 5:
                return new Resource(ResourceType.mullets6, baseCost / 10000);
            case 6:
                return new Resource(ResourceType.ooze, baseCost);
            case 7:
                return new Resource(ResourceType.ooze2, cost2);
            case 8:
                return new Resource(ResourceType.ooze3, cost3);
            case 9:
                return new Resource(ResourceType.ooze4, cost4);
            case 10:
                return new Resource(ResourceType.ooze5, cost5);
            case 11:
                return new Resource(ResourceType.ooze6, cost6);
            case 12:
                return new Resource(ResourceType.wood, baseCost);
            case 13:
                return new Resource(ResourceType.wood2, cost2);
            case 14:
                return new Resource(ResourceType.wood3, cost3);
            case 15:
                return new Resource(ResourceType.wood4, cost4);
            case 16:
                return new Resource(ResourceType.wood5, cost5);
            case 17:
                return new Resource(ResourceType.wood6, cost6);
            case 18:
                return new Resource(ResourceType.ore, baseCost);
            case 19:
                return new Resource(ResourceType.ore2, cost2);
            case 20:
                return new Resource(ResourceType.ore3, cost3);
            case 21:
                return new Resource(ResourceType.ore4, cost4);
            case 22:
                return new Resource(ResourceType.ore5, cost5);
            case 23:
                return new Resource(ResourceType.ore6, cost6);
            case 24:
                return new Resource(ResourceType.gems, baseCost);
            case 25:
                return new Resource(ResourceType.gems2, cost2);
            case 26:
                return new Resource(ResourceType.gems3, cost3);
            case 27:
                return new Resource(ResourceType.gems4, cost4);
            case 28:
                return new Resource(ResourceType.gems5, cost5);
            case 29:
                return new Resource(ResourceType.gems6, cost6);
            case 30:
                return new Resource(ResourceType.runestones, baseCost);
            case 31:
                return new Resource(ResourceType.runestones2, cost2);
            case 32:
                return new Resource(ResourceType.runestones3, cost3);
            case 33:
                return new Resource(ResourceType.runestones4, cost4);
            case 34:
                return new Resource(ResourceType.runestones5, cost5);
            case 35:
                return new Resource(ResourceType.runestones6, cost6);
            case 36:
                return new Resource(ResourceType.prints, baseCost);
            case 37:
                return new Resource(ResourceType.prints2, cost2);
            case 38:
                return new Resource(ResourceType.prints3, cost3);
            case 39:
                return new Resource(ResourceType.prints4, cost4);
            case 40:
                return new Resource(ResourceType.prints5, cost5);
            case 41:
                return new Resource(ResourceType.prints6, cost6);
            case 42:
                return new Resource(ResourceType.turds, baseCost);
            case 43:
                return new Resource(ResourceType.turds2, cost2);
            case 44:
                return new Resource(ResourceType.turds3, cost3);
            case 45:
                return new Resource(ResourceType.turds4, cost4);
            case 46:
                return new Resource(ResourceType.turds5, cost5);
            case 47:
                return new Resource(ResourceType.turds6, cost6);


            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Sums the workers assigned to fortress buildings, to each listed feature, to expeditions and
    /// to research.
    /// </summary>
    public int GetWorkersInUse(GameManager GM)
    {
        int workersInUse = 0;

        workersInUse += GM.fortressMgr.GetTotalFortressWorkers();

        workersInUse += GM.player.GetFeature(Feature.tavern).assignedWorkers;

        workersInUse += GM.player.GetFeature(Feature.cartographer).assignedWorkers;

        workersInUse += GM.player.GetFeature(Feature.alchemy).assignedWorkers;

        workersInUse += GM.player.GetFeature(Feature.apothecary).assignedWorkers;

        workersInUse += GM.player.GetFeature(Feature.bazaar).assignedWorkers;

        workersInUse += GM.player.GetFeature(Feature.blacksmith).assignedWorkers;

        workersInUse += GM.player.GetFeature(Feature.artifacts).assignedWorkers;

        workersInUse += GM.expeditionMgr.GetTotalExpedWorkers();
        workersInUse += GM.researchMgr.GetTotalResearchWorkers();
        workersInUse += GM.player.GetFeature(Feature.blessings).assignedWorkers;
        workersInUse += GM.player.GetFeature(Feature.dungeonDiving).assignedWorkers;
        workersInUse += GM.player.GetFeature(Feature.library).assignedWorkers;
        workersInUse += GM.player.GetFeature(Feature.garden).assignedWorkers;
        workersInUse += GM.player.GetFeature(Feature.dojo).assignedWorkers;
        workersInUse += GM.player.GetFeature(Feature.relics).assignedWorkers;

        return workersInUse;
    }

    public void SetTimePerSetting(TimePerSettings setting)
    {
        timerPerSetting = setting;
    }

    /// <summary>
    /// Missing foremen are added first, so the saved current id is looked up in a filled list
    /// before promotion.
    /// </summary>
    public void SyncForemen(GameManager GM)
    {
        this.UpdateFormen(GM);
        // promote current foreman
        this.GetForeman(GM.player.fortress.currentForemanID).PromoteForeman(GM);
    }

    // used to update player file with new data on startup.
    public void UpdateBuildings(FortressMgr fortress)
    {
        // Touches only buildings whose saved upgrade list is shorter than the slot's data, and
        // appends only upgrade ids not yet present, so existing levels are kept.
        foreach (BuildingSlot slot in fortress.buildingSlots)
        {
            Building building = this.GetBuilding(slot.buildingId);
            if (building != null && slot.data.buildingUpgradeData.Count > building.buildingUpgrades.Count)
            {
                foreach (BuildingUpgradeData data in slot.data.buildingUpgradeData)
                {
                    if (building.GetBuildingUpgrade(data.upgradeID) == null)
                    {
                        BuildingUpgrade newUpgrade = new BuildingUpgrade(data);
                        building.buildingUpgrades.Add(newUpgrade);
                    }
                }
            }
        }
    }

    public void UnlockFortress(GameManager GM)
    {
        // The hint box and plot box are shown before the fortress state is built.
        GM.GenerateHintBox(ArrowDirection.left, -479, 204, "Check out your freshly unlocked Fortress by clicking this button.");
        GM.GeneratePlotBox(3, true, false, true);

        metrics = new Metrics();
        GM.player.GetFeature(Feature.fortress).Unlock(GM, false);
        // Order matters: the list is created and filled before foreman 0 is looked up, and
        // promotion sets currentForeman before its training starts on upgrade 0.
        foremen = new List<Foreman>();
        this.UpdateFormen(GM);
        this.GetForeman(0).PromoteForeman(GM);
        GM.foremanMgr.currentForeman.StartTraining(0);

        // The managers are set up only after the foreman and feature state exist.
        GM.foremanMgr.SetupOnStartup();
        GM.fortressMgr.SetUpOnStartup();
        GM.tavern.SetUpOnStartup();
    }

    /// <summary>
    /// Adds a Foreman for each ForemanData id not yet saved, leaving existing foremen and their
    /// progress untouched, so it can run on every load.
    /// </summary>
    public void UpdateFormen(GameManager GM)
    {
        // update foremen
        foreach (ForemanData foremanData in GM.foremanMgr.foremanData)
        {
            Foreman check = GetForeman(foremanData.id);
            if (check == null)
            {
                check = new Foreman(foremanData);
                foremen.Add(check);
            }
        }
    }
}
