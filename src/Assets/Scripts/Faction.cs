/*
 * Holds the saved state and the formulas for expedition teams and factions. Expeditions owns the
 * team list, the available-expedition count, a rejection counter and per-type success and fail
 * tallies, and ConfirmExpeditionValues asks the expedition manager to deploy teams until the team
 * cap it computes is reached. Each ExpeditionTeam moves its assigned expedition forward each tick,
 * turns the time used into experience, and derives distance, speed, cost, reward and success
 * multipliers from its five upgrade slots and its assigned workers. Faction tracks a level and
 * experience, and FactionData turns that level into benefit and drawback multipliers. Fields
 * marked NonSerialized are left out of serialization and must be rebuilt at runtime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Expeditions
{
    public List<ExpeditionTeam> expeditionTeams;
    public List<Expedition> availableExpeditions;
    [NonSerialized]
    public int maxArtifactsUnlocked = 10;
    [NonSerialized]
    public int maxTrollsFound = 10;
    [NonSerialized]
    public int maxBooksUnlocked = 10;
    public int expedRejections;
    /// <summary>
    /// Starts at the same 84000 that GetRejectionTime divides, so the first rejection period
    /// matches a manager rejection time of 1.
    /// </summary>
    public float expedRejectionTimer = 84000f;
    public int artifactsUnlocked;
    public int trollsFound;
    public int booksUnlocked;
    public int numAvailableExpeditions = 5;
    public List<ExpedMetrics> expedMetrics = new List<ExpedMetrics>();

    public Expeditions()
    {
    }

    /// <summary>
    /// Recomputes the expedition limits from buildings, purchases, research, quests and map
    /// progress. It should run after any of those change, because it only ever adds teams.
    /// </summary>
    public void ConfirmExpeditionValues(GameManager GM)
    {
        GM.player.GetFeature(Feature.expedition).SetXPforNextLevel();

        Building expedBuilding = GM.player.fortress.GetBuilding(30);

        // The building upgrade adds one per level above 1. For example, upgrade level 3 with no
        // purchase, research or quest bonus gives 5 + 2 = 7, and completing wave 30 on that
        // infinity map makes it 8.
        numAvailableExpeditions = 5 + (expedBuilding.GetBuildingUpgrade(0).level - 1) + GM.player.GetPurchase(171).purchased + Convert.ToInt32(GM.player.researchLab.GetResearchBonus(28, GM)) + GM.player.quester.GetQuestUpgrade(510).level;
        Map map = GM.player.maps.GetMap(MapType.infinity, 3);
        if (map != null)
        {
            if (map.highestWaveCompleted >= 30)
                numAvailableExpeditions++;
        }

        int maxTeams = expedBuilding.GetBuildingUpgrade(1).level;
        // A team cap of zero or less from the building is raised to 1 before the other bonuses are
        // added, so at least one team is always allowed.
        if (maxTeams <= 0)
            maxTeams = 1;
        maxTeams += GM.player.GetPurchase(170).purchased + Convert.ToInt32(GM.player.researchLab.GetResearchBonus(109, GM));

        Map secret9 = GM.player.maps.GetMap(MapType.secret, 9);
        if (secret9.metrics.GetMetricValue(MetricType.completions) > 0)
            maxTeams++;

        if (GM.expeditionMgr.expedFeature.level >= 3)
            maxTeams++;

        // The loop ends only when DeployNewExpeditionTeam grows expeditionTeams. Teams above a
        // lowered cap are not removed here.
        while (expeditionTeams.Count < maxTeams)
        {
            GM.expeditionMgr.DeployNewExpeditionTeam();
        }
    }

    /// <summary>
    /// Records one finished expedition for its type. A type with no entry yet starts with a count
    /// of 1 in the matching column.
    /// </summary>
    public void CompleteExped(ExpedType type, bool success)
    {
        ExpedMetrics metricToFind = expedMetrics.Find(find => find.type == type);
        if (metricToFind == null)
            expedMetrics.Add(new ExpedMetrics(type, success));
        else
            metricToFind.UpdateMetric(success);
    }

    /// <summary>
    /// The while loop lets one long duration, such as time spent offline, add several rejections.
    /// For example, with a period of 42000, a timer of 1000 and a duration of 90000, the timer goes
    /// to -89000, then -47000, then -5000, then 37000, adding three rejections. The counter stops
    /// growing at 10.
    /// </summary>
    public void DecrementRejectionTimer(float duration, GameManager GM)
    {
        expedRejectionTimer -= duration;
        while (expedRejectionTimer < 0)
        {
            expedRejectionTimer += GetRejectionTime(GM);

            if (expedRejections < 10)
                expedRejections++;

            GM.expeditionMgr.rejectionsText.text = GM.player.expeditions.expedRejections.ToString("n0");
        }
    }

    /// <summary>
    /// Unlike CompleteExped, this creates an empty zero-count entry for an unseen type, so callers
    /// always get a non-null result.
    /// </summary>
    public ExpedMetrics GetExpedMetrics(ExpedType type)
    {
        ExpedMetrics metricToFind = expedMetrics.Find(find => find.type == type);
        if (metricToFind == null)
        {
            metricToFind = new ExpedMetrics(type);
            expedMetrics.Add(metricToFind);
        }
        return metricToFind;
    }

    public ExpeditionTeam GetRandomTeam()
    {
        return CustomFunctions.GetRandomItemInList<ExpeditionTeam>(expeditionTeams);
    }

    /// <summary>
    /// The period gets shorter as the manager's expedRejectTime grows. For example, a value of 2
    /// gives 42000.
    /// </summary>
    public float GetRejectionTime(GameManager GM)
    {
        return 84000f / GM.expeditionMgr.expedRejectTime;
    }

    /// <summary>
    /// The three lists are replaced with empty ones before the manager deploys a team and generates
    /// an expedition, so anything held before is discarded.
    /// </summary>
    public void UnlockExpeditionFeature(GameManager GM)
    {
        GM.player.GetFeature(Feature.expedition).Unlock(GM);
        GM.GeneratePlotBox(15);
        GM.menuController.CheckButtonUnlocks();
        numAvailableExpeditions = 5;
        expeditionTeams = new List<ExpeditionTeam>();
        availableExpeditions = new List<Expedition>();
        expedMetrics = new List<ExpedMetrics>();
        GM.expeditionMgr.DeployNewExpeditionTeam();
        GM.expeditionMgr.GenerateNewAvailableExpedition();
        GM.expeditionMgr.SetupOnStartup();
    }
}

[System.Serializable]
public class ExpedMetrics
{
    public ExpedType type;
    public int success;
    public int fail;

    public ExpedMetrics()
    {

    }

    public ExpedMetrics(ExpedType type)
    {
        this.type = type;
    }

    /// <summary>
    /// Used for a type's first recorded result, so exactly one of success or fail starts at 1.
    /// </summary>
    public ExpedMetrics(ExpedType type, bool success)
    {
        this.type = type;
        if (success)
            this.success = 1;
        else
            fail = 1;
    }

    public void UpdateMetric(bool success)
    {
        if (success)
            this.success++;
        else
            fail++;
    }
}

[System.Serializable]
public class ExpeditionTeam
{
    public int slot;
    public int level = 1;
    public double exp = 0;
    public double expLast = 0;
    public double expNext = 10;
    /// <summary>
    /// The five slots are read by the methods below as distance (0), speed (1), cost (2), rewards
    /// (3) and success (4). Each level spent here uses up one point in DetermineAvailablePoints.
    /// </summary>
    public List<int> upgradeLevels = new List<int>() { 0, 0, 0, 0, 0 };
    [NonSerialized]
    public double currentSpeed = 1;
    public Expedition expedition;
    public int assignedWorkers = 0;
    public int numberOfPointResets;
    public bool autoClaimDepart = false;
    public bool preferCheapest = true;
    public ExpedType preferredType;
    public int completedExpeds;
    public int failedExpeds;
    public float timeUnderway;
    public float timeIdle;
    public double distanceTraveled;

    public ExpeditionTeam()
    {

    }

    public ExpeditionTeam(int slot)
    {
        this.slot = slot;
        expedition = null;
    }

    /// <summary>
    /// Returns true when the team has no expedition, or one at level 0, so callers can treat the
    /// team as idle. A non-positive duration returns false without doing anything.
    /// </summary>
    public bool AdvanceExpedition(float duration, GameManager GM)
    {
        if (duration <= 0)
            return false;

        if (expedition == null)
            return true;

        if (expedition.level == 0)
            return true;

        // track distance
        double prevDist = CurrentDistanceToGo();
        // The expedition may use less than the full duration. The leftover time is counted as idle
        // below, and the drop in remaining distance is added to the manager's trackedDistance.
        float timeUsed = expedition.AdvanceProgress(duration, currentSpeed, this);
        GM.expeditionMgr.trackedDistance += (prevDist - CurrentDistanceToGo());

        GainExp(timeUsed);
        timeUnderway += timeUsed;
        timeIdle += (duration - timeUsed);

        return false;
    }

    /// <summary>
    /// The first reset costs 5, and later ones cost 25 times the reset count: 25, 50, 75 and so on.
    /// </summary>
    public int CalcResetCost()
    {
        if (numberOfPointResets == 0)
            return 5;
        return numberOfPointResets * 25;
    }

    public double CurrentDistanceToGo()
    {
        if (expedition == null)
            return 0;

        if (expedition.distanceRemaining <= 0)
            return 0;

        return expedition.distanceRemaining;
    }

    /// <summary>
    /// Points come from the manager's pool plus level bonuses, minus every upgrade level bought.
    /// For example, level 10 gives 9 + 2 + 1 = 12 points on top of the pool. The result can go
    /// negative.
    /// </summary>
    public int DetermineAvailablePoints(GameManager GM)
    {
        // modifiers
        int availPoints = GM.expeditionMgr.expedTeamUpgPoints;

        availPoints += (level - 1); // 1 pt per level
        // level is an int, so level / 5 already rounds down before FloorToInt.
        availPoints += Mathf.FloorToInt(level / 5); // +1 pt per 5 levels
        availPoints += Mathf.FloorToInt(level / 10); // +1 pt per 10 levels

        // check upgrades already bought and spend a point for each
        foreach (int upgLevel in upgradeLevels)
        {
            availPoints -= upgLevel;
        }

        return availPoints;
    }

    /// <summary>
    /// Each distance upgrade adds a step that grows by 2 percent each time. For example, two levels
    /// give 25 + 5 + 5.1 = 35.1 before workers and the manager multiplier.
    /// </summary>
    public double GetMaxDistance(GameManager GM)
    {
        double maxDistance = 25; // base
        double increment = 5;

        // upg lvls
        for (int i = 0; i < upgradeLevels[0]; i++)
        {
            maxDistance += increment;
            increment = increment * 1.02d;
        }

        // workers
        increment = 1.25 * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult);
        for (int i = 0; i < assignedWorkers; i++)
        {
            maxDistance += increment;
            increment = increment * 1.01d;
        }

        return maxDistance * GM.expeditionMgr.expedDistanceMult;
    }

    /// <summary>
    /// The multiplier compounds above 1, with each step 2.5 percent smaller than the last. For
    /// example, one cost level gives 1.03.
    /// </summary>
    public double GetCostDiscount(GameManager GM)
    {
        double costReduc = 1;
        double increment = 0.03;

        // upg lvls
        for (int i = 0; i < upgradeLevels[2]; i++)
        {
            costReduc *= (increment + 1);
            increment = increment * 0.975d;
        }

        // workers
        increment = 0.0075 * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult);
        for (int i = 0; i < assignedWorkers; i++)
        {
            costReduc *= (increment + 1);
            increment = increment * 0.95f;
        }

        // Dividing by 1.025 to the power of the success level lowers this value as success
        // upgrades are bought.
        return costReduc * GM.expeditionMgr.expedCostMult / GetCostNerfFromSuccessUpgrade();
    }

    /// <summary>
    /// The bonus adds steps that shrink by 5 percent each. For example, two reward levels give 1 +
    /// 0.05 + 0.0475 = 1.0975.
    /// </summary>
    public double GetRewardsBonus(GameManager GM)
    {
        double bonus = 1;
        double increment = 0.05;

        // upg lvls
        for (int i = 0; i < upgradeLevels[3]; i++)
        {
            bonus += increment;
            increment = increment * 0.95d;
        }

        // workers
        increment = 0.015 * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult);
        for (int i = 0; i < assignedWorkers; i++)
        {
            bonus += increment;
            increment = increment * 0.95d;
        }

        return bonus * GM.expeditionMgr.expedRewardMult;
    }

    /// <summary>
    /// Unlike the other bonuses, this one is not scaled by a manager multiplier.
    /// </summary>
    public double GetSuccessChanceUpgradeBonus(GameManager GM)
    {
        double bonus = 1;
        double increment = 0.05;

        // upg lvls
        for (int i = 0; i < upgradeLevels[4]; i++)
        {
            bonus += increment;
            increment = increment * 0.975d;
        }

        // workers
        increment = 0.015 * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult);
        for (int i = 0; i < assignedWorkers; i++)
        {
            bonus += increment;
            increment = increment * 0.975d;
        }

        return bonus;
    }

    /// <summary>
    /// The success upgrade's drawbacks: this value divides the cost result, and its reciprocal
    /// scales speed.
    /// </summary>
    public double GetCostNerfFromSuccessUpgrade()
    {
        return Math.Pow(1.025, upgradeLevels[4]);
    }

    public double GetSpeedNerfFromSuccessUpgrade()
    {
        return 1 / Math.Pow(1.025, upgradeLevels[4]);
    }

    /// <summary>
    /// Base speed 3, with each speed level adding a step 5 percent smaller than the last. For
    /// example, one level gives 4 and two give 4.95, before workers, the manager multiplier and the
    /// success drawback.
    /// </summary>
    public void UpdateSpeed(GameManager GM)
    {
        double speed = 3; // base
        double increment = 1;

        // upg lvls
        for (int i = 0; i < upgradeLevels[1]; i++)
        {
            speed += increment;
            increment = increment * 0.95d;
        }

        // workers
        increment = 0.3 * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult);
        for (int i = 0; i < assignedWorkers; i++)
        {
            speed += increment;
            increment = increment * 0.90d;
        }

        currentSpeed = speed * GM.expeditionMgr.expedSpeedMult * GetSpeedNerfFromSuccessUpgrade();
    }

    /// <summary>
    /// Gives one experience per 2200 time units, doubled on joyride expeditions. It reads
    /// expedition, so it needs one assigned, as AdvanceExpedition ensures. The while loop allows
    /// several level-ups from a single gain.
    /// </summary>
    public void GainExp(float duration)
    {
        double expGained = duration / 2200f;
        if (expedition.expedType == ExpedType.joyride)
            expGained *= 2;
        exp += expGained;
        while (exp >= expNext)
        {
            LevelUp();
        }
    }

    /// <summary>
    /// expNext is a running total that is never reset. For example, going from level 1 to 2 moves
    /// it from 10 to about 10 + 2^1.15 × 10 ≈ 32.19.
    /// </summary>
    public void LevelUp()
    {
        expLast = expNext;
        level++;
        expNext += Math.Pow(level, 1.15) * 10;
    }

    /// <summary>
    /// The cost is taken before the counter goes up, so the first reset charges 5 and the second
    /// charges 25.
    /// </summary>
    public void ResetUpgrades(GameManager GM)
    {
        for (int i = 0; i < upgradeLevels.Count; i++)
        {
            upgradeLevels[i] = 0;
        }

        GM.player.SpendResource(ResourceType.mullets5, CalcResetCost());
        numberOfPointResets++;
    }

    /// <summary>
    /// Only slots 0 to 9 have names; any other slot gets the fallback text.
    /// </summary>
    public string ReturnTeamName()
    {
        if (slot == 0)
            return "Team 1 - The Barfsnatchers";
        if (slot == 1)
            return "Team 2 - The Barfsty Boys";
        if (slot == 2)
            return "Team 3 - The Barfstreet Boys";
        if (slot == 3)
            return "Team 4 - The Barf Batch";
        if (slot == 4)
            return "Team 5 - The Barf News Bears";
        if (slot == 5)
            return "Team 6 - BarfraMega's Bros";
        if (slot == 6)
            return "Team 7 - Barflejuice's Buddies";
        if (slot == 7)
            return "Team 8 - The Butt Barfers";
        if (slot == 8)
            return "Team 9 - Barfthooven's Ninth";
        if (slot == 9)
            return "Team 10 - Live Ill or Barf Hard";

        return "Something is messed up with the name";
    }

    public void Upgrade(int which, GameManager GM)
    {
        // One point is spent by raising the slot level by one. The spent point is counted again
        // through upgradeLevels in DetermineAvailablePoints.
        if (DetermineAvailablePoints(GM) <= 0)
            return;

        upgradeLevels[which]++;
        GM.expeditionMgr.ShowExpeditionTeamDetails(this);
        GM.expeditionMgr.slowTickTime = 100;
    }
}

[System.Serializable]
public class Faction
{
    public int id;
    [NonSerialized]
    public FactionData data;
    public int level;
    public double exp;
    public double expLast;
    public double expNext;
    public int timesJoined;

    public Faction()
    {

    }

    public Faction(int id)
    {
        data = FactionDB.GetFactionData(id);
        this.id = data.id;
        level = 1;
        exp = 0;
        expLast = 0;
        expNext = data.expForFirstLevel;
    }

    /// <summary>
    /// The benefit grows with level to the power of 0.85. For example, a base of 0.1 with both
    /// modifiers at 1 gives 1.1 at level 1 and about 1.18 at level 2.
    /// </summary>
    public double CalculateBenefitValue(double baseValue, GameManager GM)
    {
        return 1 + (baseValue * Math.Pow(level, 0.85d) * GM.GetGlobalModValue(GlobalModTypes.factionBenefits, true, ModType.mult) * GM.GetGlobalModValue(GlobalModTypes.factionBoost, true, ModType.mult));
    }

    /// <summary>
    /// Each level above 1 raises the base to the 0.925 power, which moves a base between 0 and 1
    /// closer to 1. The distance from 1 is then divided by the boost and drawback modifiers. For
    /// example, a base of 0.8 is 0.8 at level 1, about 0.8135 at level 2, and 0.9 at level 1 if the
    /// modifiers multiply to 2.
    /// </summary>
    public double CalculateDrawbackValue(double baseValue, GameManager GM)
    {
        for (int i = 1; i < level; i++)
        {
            baseValue = Math.Pow(baseValue, 0.925);
        }

        baseValue = 1 - baseValue;
        baseValue = baseValue / (GM.GetGlobalModValue(GlobalModTypes.factionBoost, true, ModType.mult) * GM.GetGlobalModValue(GlobalModTypes.factionDrawbacks, true, ModType.mult));
        baseValue = 1 - baseValue;
        return baseValue;
    }

    /// <summary>
    /// exp is cumulative and is compared strictly against expNext. One call can raise the level by
    /// at most one, even if the gain passes several thresholds.
    /// </summary>
    public void GainExp(double exp, FactionData data, GameManager GM)
    {
        this.exp += exp;
        if (this.exp > expNext)
            LevelUp(GM, data);
    }

    public FactionData GetData()
    {
        if (data == null)
            data = FactionDB.GetFactionData(id);
        return data;
    }

    /// <summary>
    /// Recomputes the thresholds from the new level, then checks for a one-off reward tied to a
    /// specific faction id and level. Faction 1 instead gains the resource at every level from 5
    /// on.
    /// </summary>
    public void LevelUp(GameManager GM, FactionData data)
    {
        level++;
        data.SetExpNextAndLastAmounts(this);
        bool factionBonusAwarded = false;

        if (id == 1 && level >= 5)
        {
            GM.player.GainResource(ResourceType.mullets6, 2, GM, false);
        }
        else if (id == 5 && level == 10)
        {

        }
        else if (id == 8 && level == 10)
        {
            Research reward = GM.player.researchLab.UnlockResearch(49, GM);
            GM.PopUpBox("Project Discovered", "You have pleased the " + data.factionName + " so much they have gifted you with a research project!  Go to the research lab and check it out!", 3, Feature.factions, "", reward.data.icon);
        }
        else if (id == 6 && level == 10)
        {
            Artifact reward = GM.player.artifactory.UnlockNextArtifact(300);
            if (reward != null)
            {
                GM.PopUpBox("Artifact Discovered", "You have pleased the " + data.factionName + " so much they have gifted you with a new artifact!  Go to the artifactory and check it out!", 3, Feature.factions, "Icons/Artifacts/" + reward.id, null);
                factionBonusAwarded = true;
            }
        }
        else if (id == 12 && level == 7)
        {
            Book reward = GM.player.library.UnlockNextBook(GM, 200);
            GM.PopUpBox("Book Discovered", "You have pleased the " + data.factionName + " so much they have gifted you with a new book!  Go to the library and check it out!", 3, Feature.factions, "", reward.GetData().bookImage);
            factionBonusAwarded = true;
        }
        else if (id == 14 && level == 10)
        {
            // Two upgrades are unlocked, but only the first one's id is checked and used for the
            // popup icon.
            int unlockedUpg = GM.player.garden.UnlockNextUpgrade();
            GM.player.garden.UnlockNextUpgrade();

            if (unlockedUpg > 0)
            {
                GM.PopUpBox("New Trolls Arrived", "You have pleased the " + data.factionName + " so much they have brought 2 trolls to your garden!  Go to the garden and check them out!", 3, Feature.factions, "Icons/Garden/" + unlockedUpg, null);
                factionBonusAwarded = true;
            }
        }
        else if (id == 15 && level == 10)
        {
            TrainingItem reward = GM.player.dojo.UnlockNextTrainingItem(GM);
            if (reward != null)
            {
                GM.PopUpBox("Training Item Unlocked", "You have pleased the " + data.factionName + " so much they have gifted you a new training item!  Go to the doughjough and check them out!", 3, Feature.factions, "Icons/UI/Dojo/" + reward.id, null);
                factionBonusAwarded = true;
            }
        }

        // The generic level-up popup shows whenever no special reward popup set the flag,
        // including after the faction 8 research popup.
        if (!factionBonusAwarded)
            GM.PopUpBox("Faction Level Gained", "The " + data.factionName + " faction is very pleased with you and increased the benefit you receive from your alliance with them.", 1, Feature.factions, "Icons/Factions/" + data.id, null);

        GM.cheevMgr.CheckCheevProgress(450);
    }
}

public class FactionData
{
    public int id;
    public string factionName;
    public Sprite icon;
    public string description;
    public double expForFirstLevel;
    public double expMultPerLevel;
    public List<GlobalModTypes> benefits;
    public List<double> basebenefitAmounts;
    public List<GlobalModTypes> drawbacks;
    public List<double> basedrawbackAmounts;
    public Resource joinCost;
    public string unlockTooltip;

    public FactionData()
    {

    }

    /// <summary>
    /// Benefits unlock by list position: the first is always active, the second from level 3, the
    /// third from 5, the fourth from 7, and the rest from 10. Drawbacks are always active. Benefits
    /// are searched first, and 1 is returned when the type matches nothing active.
    /// </summary>
    public double GetModifierValue(Faction currentFaction, GlobalModTypes bonusType, GameManager GM)
    {
        int iter = 0;
        foreach (GlobalModTypes type in benefits)
        {
            if (iter > 0 && currentFaction.level < 3)
                break;

            if (iter > 1 && currentFaction.level < 5)
                break;

            if (iter > 2 && currentFaction.level < 7)
                break;

            if (iter > 3 && currentFaction.level < 10)
                break;

            if (type == bonusType)
            {
                return currentFaction.CalculateBenefitValue(basebenefitAmounts[iter], GM);
            }
            iter++;
        }

        iter = 0;
        foreach (GlobalModTypes type in drawbacks)
        {
            if (type == bonusType)
            {
                return currentFaction.CalculateDrawbackValue(basedrawbackAmounts[iter], GM);
            }
            iter++;
        }

        return 1;
    }

    /// <summary>
    /// Rebuilds both thresholds from scratch, with each level's gap equal to the previous gap times
    /// expMultPerLevel. For example, a first level of 100, a multiplier of 2 and level 3 give
    /// expLast 300 and expNext 700.
    /// </summary>
    public void SetExpNextAndLastAmounts(Faction faction)
    {
        faction.expLast = 0;
        faction.expNext = expForFirstLevel;
        for (int i = 1; i < faction.level; i++)
        {
            double expToAdd = faction.expNext - faction.expLast;
            expToAdd *= expMultPerLevel;
            faction.expLast = faction.expNext;
            faction.expNext += expToAdd;
        }
    }
}
