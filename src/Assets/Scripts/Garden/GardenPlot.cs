/*
 * Tracks one garden plot as a small state machine driven by elapsed time: GrowOrEngineer is fed
 * time slices and, depending on currentActivity, either accumulates growth or engineering time, or
 * counts down replant or transition prep time, then rolls any leftover into growing. Harvest yield
 * comes from DetermineDurationMult, with diminishing returns after the full-rate cycles, scaled by
 * the five per-plot upgrade levels and a penalty for consecutive replants. Harvest, Replant and
 * the auto-harvest path change the state and duration, so duration means elapsed time while
 * growing or engineering and remaining time while replanting or transitioning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BreakInfinity;

[System.Serializable]
public class GardenPlot {

    public int id;
    public int lastHarvested;
    public int currentlyGrowing;
    public int consecutiveHarvestCount;
    public bool autoHarvest;
    public bool advancePlant;
    public float autoHarvestAmount;
    /// <summary>
    /// Cached lookup for the tier in currentlyGrowing; it is excluded from serialization and
    /// rebuilt by GetPlantData when it is null or stale.
    /// </summary>
    [System.NonSerialized]
    PlantData plantData;

    /// <summary>
    /// Five upgrade levels read by GetUpgradeValue: 0 scales harvest size, 1 adds full-rate cycles,
    /// 2 scales engineering, 3 shortens replant and transition prep, and 4 shrinks the
    /// consecutive-harvest penalty.
    /// </summary>
    public List<int> upgrades = new List<int>() { 0, 0, 0, 0, 0 };
    public GardenPlotFunction currentActivity = GardenPlotFunction.none;
    public float duration = 0.0001f;

    public Metrics metrics = new Metrics();
    public List<Resource> plantsGrown = new List<Resource>();


    public GardenPlot() {

    }

    public GardenPlot(int id) {
        this.id = id;
    }

    /// <summary>
    /// Adds the amount to every entry of the same type, and appends a new entry only when none
    /// matched, so one type normally keeps a single running total.
    /// </summary>
    public void AddHarvestToMetrics(ResourceType type, double amount) {
        bool hasMatch = false;
        
        foreach (Resource r in plantsGrown) {
            if (r.type == type) {
                hasMatch = true;
                r.amount += amount;
            }
        }

        if (!hasMatch) {
            Resource newResource = new Resource(type, amount);
            plantsGrown.Add(newResource);
        }
    }

    /// <summary>
    /// Returns 0 until one full cycle has passed. Cycle 1 counts 1, cycle 2 counts 1.25, and cycles
    /// up to 3 plus the upgrade level count 1.5 each. Later cycles count 1.5 times 0.95 per extra
    /// cycle. A partial cycle earns the last cycle's rate pro rata. For example, a 10-unit cycle, a
    /// duration of 35 and level 0 give 3.5 cycles, so 1 + 1.25 + 1.5 + 0.5 × 1.5 = 4.5.
    /// </summary>
    public double DetermineDurationMult(GameManager GM, int tier, float duration, int growthUpgradeLevel) {

        float oneCycleDuration = PlantData.GetPlantData(tier).minimumGrowthDuration / (float)GM.gardenMgr.gardenGrowthCycleTime;

        if (duration < oneCycleDuration) {
            return 0;
        }

        float numberOfCycles = duration / oneCycleDuration;
        double growth = 0;
        double growthMult = 1d;

        // The int counter is compared with the float cycle count, so only whole cycles run the
        // loop and the fraction is added afterwards.
        for (int c = 1; c <= numberOfCycles; c++) {

            if (c == 1) {
                growth += 1d;
            }
            else if (c == 2) {
                growth += 1.25d;
                growthMult = 1.25d;
            }
            else if (c <= 3 + growthUpgradeLevel) {
                growth += 1.5d;
                growthMult = 1.5d;
            }
            else {
                growthMult = 1.5 * System.Math.Pow(0.95d, c - (3 + growthUpgradeLevel));
                growth += growthMult;
            }
        }

        growth += growthMult * (numberOfCycles - Mathf.Floor(numberOfCycles));
        return growth;
    }

    public double GetCurrentHarvestAmount(GameManager GM) {
        return DetermineDurationMult(GM, currentlyGrowing, duration, upgrades[1]) * GetPlantData().baseGrowthAmount * GetUpgradeValue(0) * GM.gardenMgr.gardenHarvestAmountMult * GetHarvestNerfValue();
    }

    /// <summary>
    /// Each consecutive replant multiplies the yield by one minus upgrade 4's value; at level 0
    /// that is 0.85, so two replants give 0.85² = 0.7225. A transition resets the count to zero.
    /// </summary>
    public double GetHarvestNerfValue() {
        if (consecutiveHarvestCount <= 0)
        {
            return 1d;
        }
        return System.Math.Pow(1d - GetUpgradeValue(4), consecutiveHarvestCount);
    }

    public float GetNumberOfCycles(GameManager GM) {
        if (currentActivity != GardenPlotFunction.grow) {
            return 0;
        }
        float oneCycleDuration = PlantData.GetPlantData(currentlyGrowing).minimumGrowthDuration / (float)GM.gardenMgr.gardenGrowthCycleTime;
        return (duration / oneCycleDuration);
    }

    /// <summary>
    /// Refreshes the cache whenever currentlyGrowing has moved to another tier, for example after
    /// an advance-plant harvest.
    /// </summary>
    public PlantData GetPlantData() {
        if (plantData == null) {
            plantData = PlantData.GetPlantData(currentlyGrowing);
        }
        if (plantData.tier != currentlyGrowing) {
            plantData = PlantData.GetPlantData(currentlyGrowing);
        }
        return plantData;
    }

    public double GetTotalPlantsGrown() {
        double total = 0;

        foreach (Resource r in plantsGrown) {
            total += r.amount;
        }

        return total;
    }

    /// <summary>
    /// Return codes report what happened in this slice: 1000 means the engineering call returned
    /// true, 100 an auto-harvest, 10 a finished replant and 1 a finished transition. Otherwise it
    /// returns 0.
    /// </summary>
    public int GrowOrEngineer(float duration, GameManager GM) {
        double previous;
        switch (currentActivity) {
            case GardenPlotFunction.none:
                this.duration += duration;
                break;
            case GardenPlotFunction.engineer:
                metrics.GetMetric(MetricType.bioengineeringTime).UpdateAmount(duration);
                this.duration += duration;
                if (GM.player.garden.Engineer(duration * GetUpgradeValue(2) * GM.gardenMgr.indivEnginneringEffectMultiple, GM))
                {
                    return 1000;
                }
                break;
            case GardenPlotFunction.grow:

                // Yield is measured before and after adding the time, so only this slice's growth
                // is added to the crops-grown tracker.
                previous = GetCurrentHarvestAmount(GM);
                this.duration += duration;
                GM.gardenMgr.trackingCropsGrown += (GetCurrentHarvestAmount(GM) - previous);

                // Without advancePlant the same tier is replanted, and Replant raises the
                // consecutive-harvest penalty. With advancePlant the plot moves up one tier, or
                // wraps to tier 1 at the highest unlocked plant, and enters a transition lasting
                // twice the new plant's minimum growth time.
                if (autoHarvest && GetNumberOfCycles(GM) > autoHarvestAmount) {
                    if (!advancePlant) {
                        Replant(GM);
                    }
                    else {
                        Harvest(GM);
                        if (GM.player.garden.highestUnlockedPlant > currentlyGrowing)
                        {
                            currentlyGrowing++;
                        }
                        else
                        {
                            currentlyGrowing = 1;
                        }
                        currentActivity = GardenPlotFunction.transition;
                        this.duration = GetPlantData().minimumGrowthDuration / 0.5f;

                        // The open manage panel is rebuilt only when it shows this plot, so it
                        // reflects the new tier and state.
                        if (GM.gardenMgr.managePlotPanelOpen && GM.gardenMgr.selectedPlot == this) {
                            GM.gardenMgr.ShowManagePlotPanel(this);
                        }
                    }

                    return 100;
                }
                break;
            case GardenPlotFunction.replant:

                // Elapsed time is divided by upgrade 3's value, so upgrades speed up the
                // countdown. At level 25 that value is 1/3, so one elapsed unit removes 3 units of
                // prep time.
                float replantMultiplier = (float)(duration / GetUpgradeValue(3) * GM.gardenMgr.regrowRedutionMult);
                if (replantMultiplier < this.duration)
                {
                    this.duration -= replantMultiplier;
                }
                else
                {
                    // Any overshoot is converted back into raw elapsed time and becomes the first
                    // growing duration. For example, 3 units against 2 remaining leave 1, times
                    // 1/3, so about 0.33 units carry into grow.
                    replantMultiplier -= this.duration;
                    replantMultiplier *= ((float)GetUpgradeValue(3) / (float)GM.gardenMgr.regrowRedutionMult);
                    this.duration = replantMultiplier;
                    currentActivity = GardenPlotFunction.grow;
                    return 10;
                }
                break;
            case GardenPlotFunction.transition:
                float transitionMultiplier = (float)(duration / GetUpgradeValue(3) * GM.gardenMgr.prepRedutionMult);
                if (transitionMultiplier < this.duration)
                {
                    this.duration -= transitionMultiplier;
                }
                else
                {
                    // Same carry-over as replanting, except it uses the prep multiplier and clears
                    // the consecutive-harvest penalty.
                    transitionMultiplier -= this.duration;
                    transitionMultiplier *= (float)GetUpgradeValue(3) / (float)GM.gardenMgr.prepRedutionMult;
                    this.duration = transitionMultiplier;
                    currentActivity = GardenPlotFunction.grow;
                    consecutiveHarvestCount = 0;
                    return 1;
                }
                break;
            default:
                break;
        }
        return 0;
    }

    /// <summary>
    /// The base cost is 20 per next level and costs ten times more for upgrade 1. Upgrades 2 to 4
    /// get 12.5% cheaper every 10 levels. For example, upgrade 2 at level 15 costs 20 × 16 × 0.875
    /// = 280. The result is rounded up.
    /// </summary>
    public double GetUpgradeResourceCost(int whichUpgrade) {

        double cost = 20 * (upgrades[whichUpgrade] + 1);

        if (whichUpgrade == 1) {
            cost *= 10;
        }

        if (whichUpgrade > 1) {
            double times = System.Math.Floor((double)upgrades[whichUpgrade] / 10);
            cost *= System.Math.Pow(.875f, times);
        }

        return (double)System.Math.Ceiling(cost);
    }

    /// <summary>
    /// Upgrade 0 always needs the plant one tier above the plot id. Other upgrades need a tier that
    /// rises with the upgrade index, the plot id and the level, per level for upgrade 1 and per 10
    /// levels otherwise. For example, plot 2 with upgrade 3 at level 25 gives 1 + 2 + 2 + 3 = 8.
    /// </summary>
    public ResourceType GetUpgradeResourceRequired(int whichUpgrade) {

        if (whichUpgrade == 0) {
            return PlantData.GetPlantData(id + 1).type;
        }
        else {
            int tier;
            if (whichUpgrade == 1) {
                tier = upgrades[whichUpgrade];
            }
            else {
                tier = System.Convert.ToInt32(System.Math.Floor((double)upgrades[whichUpgrade] / 10));
            }
            return PlantData.GetPlantData(1 + tier + id + whichUpgrade).type;
        }
    }

    /// <summary>
    /// Mirrors the tier arithmetic of GetUpgradeResourceRequired, so both must change together.
    /// </summary>
    public int GetUpgradeResourceTierRequired(int whichUpgrade) {

        if (whichUpgrade == 0) {
            return id + 1;
        }
        else {
            int tier;
            if (whichUpgrade == 1) {
                tier = upgrades[whichUpgrade];
            }
            else {
                tier = System.Convert.ToInt32(System.Math.Floor((double)upgrades[whichUpgrade] / 10));
            }
            return 1 + tier + id + whichUpgrade;
        }
    }

    public string GetUpgradeDisplayValue(int whichUpgrade) {
        double level = GetUpgradeValue(whichUpgrade);
        string display;

        switch (whichUpgrade) {
            case 0:
                display = level.ToString("n1") + "x";
                break;
            case 1:

                // The added 3 matches the 3 + growthUpgradeLevel full-rate cycle limit in
                // DetermineDurationMult.
                display = (level + 3d).ToString("n0") + " cycles";

                break;
            case 2:
                display = level.ToString("n1") + "x";
                break;
            case 3:
                display = DisplayConversions.Percentage(level, 1) + " cycle time req'd";
                break;
            case 4:
                display = DisplayConversions.Percentage(level, 1) + " redux/harvest";
                break;
            default:
                display = "";
                break;
        }
        

        return display;
    }

    // retrieves the raw values of a plot's upgrade level
    public double GetUpgradeValue(int whichUpgrade) {

        double value;

        switch (whichUpgrade) {
            case 0:
                value = 1d + (upgrades[whichUpgrade] * 0.1d);
                break;
            case 1:

                value = upgrades[whichUpgrade];

                break;
            case 2:
                value = 1d + (upgrades[whichUpgrade] * 0.1d);
                break;
            case 3:

                // Gives a fraction at or below 1 that divides elapsed prep time, for example 0.5
                // at level 12.5-equivalent and 1/3 at level 25.
                value = 1d / (1d + ((double)upgrades[whichUpgrade] * 0.08d));
                break;
            case 4:
                value = 0.15d * System.Math.Pow(0.95d, upgrades[whichUpgrade]);
                break;
            default:
                value = 1d + (upgrades[whichUpgrade] * 0.1d);
                break;
        }

        return value;
    }

    // returns if the harvest was a success or not
    public bool Harvest(GameManager GM) {

        // The amount is computed before any state changes. Computing it also refreshes the
        // plantData cache, which the next lines read directly.
        double harvestAmount = GetCurrentHarvestAmount(GM);
        if (harvestAmount <= 0) {
            return false;
        }

        lastHarvested = currentlyGrowing;
        ResourceType mainResource = plantData.type;

        GM.player.GainResource(mainResource, harvestAmount, GM, false, true);
        GM.player.GainResource(ResourceType.particles, 1, GM, false, false);

        // XP grows with the yield to the 0.7 power and the tier to the 0.65 power.
        GM.gardenMgr.gardenFeature.GainXP(System.Math.Pow(harvestAmount, 0.7d) * System.Math.Pow(currentlyGrowing, 0.65d), GM, GM.gardenMgr.gardeningParty);

        // special case for loamster upgrade
        if (GM.gardenMgr.gardenBuilding.GetBuildingUpgrade(4).level > 0 && mainResource != ResourceType.garden1)
        {
            // gain part of the previous plant as well
            double effectiveness = GM.gardenMgr.gardenBuilding.GetBuildingUpgrade(4).effectAmount;
            // This is the tier below the current one, so garden1 is excluded by the check above.
            ResourceType previousResource = PlantData.GetPlantData(currentlyGrowing - 1).type;
            GM.player.GainResource(previousResource, harvestAmount * effectiveness, GM, false, true);
            AddHarvestToMetrics(previousResource, (harvestAmount * effectiveness));
        }
        
        AddHarvestToMetrics(mainResource, harvestAmount);

        

        metrics.GetMetric(MetricType.totalHarvests).UpdateAmount(1);
        GM.player.quester.ApplyQuestProgress(QuestType.harvest, harvestAmount);

        Metric largestHarvest = metrics.GetMetric(MetricType.largestHarvest);
        if (harvestAmount > largestHarvest.value)
        {
            largestHarvest.SetValue(harvestAmount);
        }

        Metric longestHarvest = metrics.GetMetric(MetricType.longestHarvest);
        if (duration > longestHarvest.value)
        {
            longestHarvest.SetValue(duration);
        }

        // Harvest leaves the plot idle. Replant and the advance path then overwrite the state and
        // duration straight after.
        currentActivity = GardenPlotFunction.none;
        duration = 0.00001f;
        GM.cheevMgr.CheckCheevProgress(11050, 0d);
        GM.cheevMgr.CheckCheevProgress(11060, 0d);
        GM.cheevMgr.CheckCheevProgress(11070, 0d);

        return true;
    }

    /// <summary>
    /// Runs only if the harvest yielded something. It then counts down prep time equal to two
    /// thirds of the minimum growth time and adds one step of the yield penalty.
    /// </summary>
    public void Replant(GameManager GM) {

        if (!Harvest(GM)) {
            return;
        }

        currentActivity = GardenPlotFunction.replant;
        duration = PlantData.GetPlantData(currentlyGrowing).minimumGrowthDuration / 1.5f;
        consecutiveHarvestCount++;
    }

    /// <summary>
    /// Calling it while already engineering keeps the accumulated duration instead of restarting
    /// it.
    /// </summary>
    public void StartEngineering(){
        if (currentActivity == GardenPlotFunction.engineer) {
            return;
        }
        currentActivity = GardenPlotFunction.engineer;
        this.duration = 0.0001f;
    }

    public void ToggleAdvancePlant() {
        advancePlant = !advancePlant;
    }

    public void ToggleAutoHarvest() {
        autoHarvest = !autoHarvest;
    }

    public void Upgrade(int which) {
        upgrades[which]++;
    }
}
