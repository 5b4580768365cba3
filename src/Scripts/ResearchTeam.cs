/*
 * Simulates one research team that turns slurry from its pools plus lab funding into effort on its
 * assigned project, gaining experience and levels as it works. AdvanceResearch is the per-tick
 * step. It checks preconditions, cuts the draw when funding is short, drains each pool equally,
 * and converts the drained slurry into experience and project effort. It then completes the
 * project when due and refills the pools from reserves if enabled. Seven upgrade levels, bought
 * with points from DetermineAvailablePoints, feed GetUpgradeValue, which sets pool size, funding
 * cost, effort gain and drain rate. GM and research are not serialized and must be set before the
 * team runs.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[Serializable]
public class ResearchTeam
{
    [NonSerialized] public GameManager GM;
    [NonSerialized] public Research research;

    public int slot;
    public int level;
    public double exp;
    public double expLast;
    /// <summary>
    /// Experience thresholds are cumulative: expLast is the threshold just passed and expNext the
    /// next one, starting at 12.
    /// </summary>
    public double expNext = 12;
    public int researchID;                                  //what research project this team is working on at the moment
    /// <summary>
    /// Seven entries, indexed 0–6 as in GetUpgradeCost and GetUpgradeValue; value 7 is derived from
    /// entry 6.
    /// </summary>
    public List<int> upgradeLevels = new List<int> { 0, 0, 0, 0, 0, 0, 0 };
    public int assignedWorkers;
    public int numberOfPointResets;
    public int fundingTier;
    /// <summary>
    /// Recomputed on each AdvanceResearch call and set to 0 whenever the team is idle.
    /// </summary>
    [NonSerialized] public float effortPerSec;
    [NonSerialized] public double fundingPerSec;
    public int autoReload;
    /// <summary>
    /// There is one pool at start, and Upgrade adds one per slurry-point level; every pool is
    /// drained at the same rate.
    /// </summary>
    public List<ResourcePool> resourcePools = new List<ResourcePool>();


    public ResearchTeam()
    {

    }


    /// <summary>
    /// Starts with a single empty pool.
    /// </summary>
    public ResearchTeam(int slot)
    {
        this.slot = slot;
        upgradeLevels = new List<int> { 0, 0, 0, 0, 0, 0, 0 };
        resourcePools.Add(new ResourcePool());
    }


    public void AdvanceResearch(float duration, bool offline = false)
    {
        if (research==null)
        {
            effortPerSec = 0;
            return;
        }

        if (research.GetData()==null)
        {
            effortPerSec = 0;
            return;
        }

        if (research.level >= research.data.maxLevel)
        {
            effortPerSec = 0;
            return;
        }

        if (GM.player.researchLab.funding <= 0)
        {
            effortPerSec = 0;
            return;
        }

        if(GetTotalSlurry() <= 0)
        {
            effortPerSec = 0;
            return;
        }


        // Cost for a full tick; everything after this is scaled by how much of it can be paid.
        double fundingNeeded = GetFundingCost(duration);
        float multi = 1;

        // Example: 10 needed with 4 available gives multi 0.4, so the draw is cut to 4 and the
        // slurry drain is cut to 40%.
        if (fundingNeeded > GM.player.researchLab.funding)
        {
            multi = (float)(GM.player.researchLab.funding / fundingNeeded);
            fundingNeeded = GM.player.researchLab.funding;
        }


        float sdrain = duration * GetDrainPerSecond() * multi;
        // Each pool is asked for the same sdrain, so the full draw is sdrain times the pool count.
        float sdrainMax = sdrain * resourcePools.Count;
        float amount = 0;

        foreach (var pool in resourcePools)
        {
            amount += pool.DrainSlurry(sdrain);
        }

        // Funding is charged only for slurry actually drained: a full draw of 2 that yields 1.5
        // pays 75% of the funding.
        if (amount < sdrainMax)         //if we didnt pull as much slurry as we were supposed to
        {
            fundingNeeded *= amount / sdrainMax;
        }

        research.totalFundingConsumed += fundingNeeded;
        GM.player.researchLab.ConsumeFunding(fundingNeeded);
        GM.player.quester.ApplyQuestProgress(QuestType.research, amount);
        GM.researchMgr.TrackSlurryConsumption(amount);

        // Quests and slurry tracking see the raw drain. Experience and effort lose 5% per extra
        // pool: 3 pools give 0.95^2 = 0.9025.
        amount *= Mathf.Pow(.95f, resourcePools.Count - 1);
        GainExp(amount);
        GM.researchMgr.GainResearchXP(amount / 10);

        // Upgrade value 6 adds 4% effort per level on top of the global efficiency bonus.
        amount *=GM.researchMgr.researchEffBonus* (float)GetUpgradeValue(6);
        research.effortRequiredLeft -= amount;
        effortPerSec = amount / duration;

        // Completion is checked after effort is applied, so any overshoot is carried into the next
        // level by CompleteResearch.
        if (research.effortRequiredLeft <= 0)
        {
            research.CompleteResearch(GM, offline);
        }

        // Runs even after completion, so an emptied team can refill in the same tick.
        AutoReloadSlurry();
    }


    /// <summary>
    /// Fires only when total slurry is at most 0.1, purchase 82 is owned and autoReload is above 0.
    /// autoReload is a percentage of free pool space. Example: two empty pools of 10000 with
    /// autoReload 50 take 10000 from reserves (or less if reserves are lower) and end with 5000
    /// each after balancing.
    /// </summary>
    public void AutoReloadSlurry()
    {
        if (GetTotalSlurry() <= 0.1 && GM.player.GetPurchase(82).purchased > 0 && autoReload > 0)
        {
            float slurripoints = DetermineResPoolSpace() * (autoReload / 100f);
            if (slurripoints > GM.player.researchLab.reserves)
                slurripoints = (float)GM.player.researchLab.reserves;
            resourcePools[0].AddResource(slurripoints);
            BalancePools();
            GM.player.researchLab.reserves -= slurripoints;

            GM.PopUpBox("Slurry Reserves Tapped", "Research Team " + GetTeamDisplayName() + " ran out of slurry and tapped into your reserves", 2, Feature.research, "Icons/UI/research/reserves", null);

            // Closing and reopening the overlay redraws it with the new amounts.
            if (GM.researchMgr.overlayOpen)
            {
                GM.researchMgr.overlayOpen = false;
                GM.researchMgr.ShowFeatureOverlayPanel();
            }
        }
    }


    /// <summary>
    /// Spreads the total evenly over all pools without checking the cap.
    /// </summary>
    public void BalancePools()
    {
        float amount = 0;
        foreach (var pool in resourcePools)
        {
            amount += pool.amount;
        }
        float tempAmnt = amount / resourcePools.Count;
        foreach (var pool in resourcePools)
        {
            pool.amount = tempAmnt;
        }
    }


    /// <summary>
    /// The first reset costs 5; after that, cost is 25 per earlier reset: 25, 50, 75...
    /// </summary>
    public int CalcResetCost()
    {
        int temp = 0;

        if (numberOfPointResets == 0)
            temp = 5;
        else
            temp = numberOfPointResets * 25;
        
        return temp;
    }


    /// <summary>
    /// Example: 10 workers with a modifier of 1 give 1 + 10 × 0.015 = 1.15.
    /// </summary>
    public double CalcWorkerBonus()
    {
        return (1 + assignedWorkers * 0.015 * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness));
    }


    /// <summary>
    /// Frees the project's slot before dropping the reference, so the project can be picked up
    /// again.
    /// </summary>
    public void ClearResearch()
    {
        researchID = 0;
        if(research!=null)
            research.slot = -1;
        research = null;
    }


    /// <summary>
    /// Points are the manager modifier, plus the feature level up to 50, plus half of it above 50,
    /// plus the team level, minus points spent. Feature level 60 gives 50 + 30 = 80; level 50 gives
    /// 50 and level 51 gives 75.
    /// </summary>
    public int DetermineAvailablePoints(GameManager GM)
    {
        int points = GM.researchMgr.resTeamPointsMod;  

        if (GM.researchMgr.researchFeature.level <= 50)
            points += GM.researchMgr.researchFeature.level;
        else
        {
            points += 50;
            points += Convert.ToInt32(Math.Floor((double)GM.researchMgr.researchFeature.level / 2));      
        }

        points += level;

        points -= DetermineSpentPoints();

        return points;
    }


    /// <summary>
    /// Pools drain at the same per-pool rate, so the fullest pool sets the time. research must be
    /// non-null here.
    /// </summary>
    public float DetermineEmptyTime()
    {
        if (research.data==null)
            return 0;

        float longest = 0;
        foreach (var pool in resourcePools)
        {
            if (pool.amount <= 0)
                continue;
            float emptytime = pool.amount / GetDrainPerSecond();
            if (emptytime > longest)
                longest = emptytime;
        }

        return longest;
    }


    /// <summary>
    /// Total free space over all pools; a pool above the cap makes its share negative.
    /// </summary>
    public float DetermineResPoolSpace()
    {
        float spaceEmpty = 0;
        float maxPoolsize = GetPoolCap();

        foreach (var pool in resourcePools)
        {
            spaceEmpty += maxPoolsize - pool.amount;
        }

        return spaceEmpty;
    }


    /// <summary>
    /// Sums the cost of every level bought, matching GetUpgradeCost step by step so a reset returns
    /// exactly what was spent. For example, slurry-point costs 2+3+4 give 9 at level 3. The fixed
    /// tables stop at level 7 for index 1, level 6 for index 4 and level 5 for index 5.
    /// </summary>
    public int DetermineSpentPoints()
    {
        int points = 0;
        for (int i = 0; i < upgradeLevels[0]; i++)       //slurry pool
        {
            points += 1;
        }
        switch (upgradeLevels[1])       //slurry points
        {
            case 1:
                points += 2;
                break;
            case 2:
                points += 5;
                break;
            case 3:
                points += 9;
                break;
            case 4:
                points += 14;
                break;
            case 5:
                points += 20;
                break;
            case 6:
                points += 27;
                break;
            case 7:
                points += 35;
                break;
        }
        // i is the level before each purchase, so the thresholds line up with GetUpgradeCost's <=
        // 5, <= 10, <= 15 checks.
        for (int i = 0; i < upgradeLevels[2]; i++)       //combat exp
        {
            if (i <= 5)
                points += 1;
            else if (i <= 10)
                points += 2;
            else if (i <= 15)
                points += 3;
            else
                points += 4;
        }
        for (int i = 0; i < upgradeLevels[3]; i++)       //diet
        {
            points += 1;
        }
        switch (upgradeLevels[4])       //basic type level
        {
            case 1:
                points += 1;
                break;
            case 2:
                points += 3;
                break;
            case 3:
                points += 6;
                break;
            case 4:
                points += 10;
                break;
            case 5:
                points += 15;
                break;
            case 6:
                points += 20;
                break;
        }
        switch (upgradeLevels[5])       //type resonance
        {
            case 1:
                points += 1;
                break;
            case 2:
                points += 3;
                break;
            case 3:
                points += 5;
                break;
            case 4:
                points += 8;
                break;
            case 5:
                points += 11;
                break;
        }
        for (int i = 0; i < upgradeLevels[6]; i++)       //allrounder
        {
            if (i <= 5)
                points += 1;
            else if (i <= 10)
                points += 2;
            else if (i <= 15)
                points += 3;
            else
                points += 4;
        }
        return points;
    }


    public void GainExp(double progressMade)
    {
        // Example: 3000 progress at level 0 gives 1 exp; at level 10 it gives 0.96^10 ≈ 0.665.
        double expgain = progressMade/3000;
        expgain *= Math.Pow(.96, level);         //less exp per progress the higher the level

        exp += expgain;
        // A loop rather than an if, so one large gain can pass several thresholds.
        while (exp >= expNext)
        {
            LevelUp();
        }
    }
    

    public float GetDrainPerSecond()        
    {
        // Per-pool rate, starting at 1/8 per second and scaled by funding tier, workers, party and
        // speed bonus. It is then divided by value 7, so upgrade 6 also slows the drain by 9% per
        // level.
        return 1/8f * GetFundingTierSpeedBoost() * (float)CalcWorkerBonus() * (float)GM.researchMgr.researchParty.partyEffect * GM.researchMgr.researchSpeedBonus / (float)GetUpgradeValue(7);
    }


    public double GetFundingCost(float duration)
    {
        // Example: tier 2, duration 1, all bonuses 1 and diet level 0 give 1.5^2 / 2 = 1.125. Each
        // diet level adds 0.25 to the divisor.
        return (GetFundingCostIncrease() * duration / GM.researchMgr.researchFundingEffBonus / GetUpgradeValue(3)) / 2;
    }


    public double GetFundingCostIncrease()
    {
        // Cost rises 1.5× per tier while GetFundingTierSpeedBoost rises only 1.15× per tier.
        return Math.Pow(1.5, fundingTier);
    }


    public float GetFundingTierSpeedBoost()
    {
        return Mathf.Pow(1.15f, fundingTier);
    }


    public float GetTotalSlurry()
    {
        float temp = 0;
        foreach (var pool in resourcePools)
        {
            temp += pool.amount;
        }
        return temp;
    }


    /// <summary>
    /// Compares against the most expensive next upgrade, so this is true only when every upgrade is
    /// affordable. The floor is 1.
    /// </summary>
    public bool HasEnoughPointsToUpgrade(GameManager GM)
    {
        int maxCost = 1;
        for (int i = 0; i < upgradeLevels.Count; i++)
        {
            int tempID = i;
            int tempCost = GetUpgradeCost(tempID);
            if (tempCost > maxCost)
                maxCost = tempCost;
        }

        if (DetermineAvailablePoints(GM) >= maxCost)
            return true;

        return false;
    }


    public void LevelUp()
    {
        // The step to the next threshold grows 1.2× each level: from expLast 0 and expNext 12, the
        // values become 12 and 26.4. Experience itself is never reduced.
        double previousneed = expNext - expLast;
        expLast = expNext;
        expNext += previousneed * 1.2;
        level++;
    }


    /// <summary>
    /// Sets the project without touching researchID, unlike StartResearch, and primes its
    /// definition cache.
    /// </summary>
    public void LoadResearch(Research res)
    {
        research = res;
        res.GetData();
    }


    public float GetPoolCap()
    {
        // 10000 × 1.2^level × the global cap bonus, per pool.
        return (float)GetUpgradeValue(0) * GM.researchMgr.researchPoolCapBonus;
    }


    public string GetTeamDisplayName()
    {
        switch (slot)
        {
            case 0:
                return "Alphart";
            case 1:
                return "Beyturd";
            case 2:
                return "Chunky";
            case 3:
                return "Dorkta";
            case 4:
                return "Echo Echo Echo";
            case 5:
                return "Farttrot";
        }
        // Slots past the named ones get an empty name.
        return "";
    }


    public int GetTotalNumberOfUpgrades()
    {
        int sum = 0;
        for (int i = 0; i < upgradeLevels.Count; i++)
        {
            sum += upgradeLevels[i];
        }
        return sum;
    }


    /// <summary>
    /// Cost of the next level of one upgrade, read from its current level; any index not listed,
    /// such as 7, costs 0.
    /// </summary>
    public int GetUpgradeCost(int upgrade)
    {
        int points = 0;
        switch (upgrade)
        {
            case 0:         //slurry pool
                points = 1;
                break;
            case 1:         //slurry points
                {
                    if (upgradeLevels[upgrade] == 0)
                        points = 2;
                    else if (upgradeLevels[upgrade] == 1)
                        points = 3;
                    else if (upgradeLevels[upgrade] == 2)
                        points = 4;
                    else if (upgradeLevels[upgrade] == 3)
                        points = 5;
                    else if (upgradeLevels[upgrade] == 4)
                        points = 6;
                    else if (upgradeLevels[upgrade] == 5)
                        points = 7;
                    else
                    {
                        points = 8;
                    }
                    break;
                }
            case 2:         //combat exp
                {
                    if (upgradeLevels[upgrade] <= 5)
                        points = 1;
                    else if (upgradeLevels[upgrade] <= 10)
                        points = 2;
                    else if (upgradeLevels[upgrade] <= 15)
                        points = 3;
                    else
                        points = 4;
                    break;
                }
            case 3:         //diet
                points = 1;
                break;
            case 4:         //basic type
                {
                    if (upgradeLevels[upgrade] == 0)
                        points = 1;
                    else if (upgradeLevels[upgrade] == 1)
                        points = 2;
                    else if (upgradeLevels[upgrade] == 2)
                        points = 3;
                    else if (upgradeLevels[upgrade] == 3)
                        points = 4;
                    else
                        points = 5;
                    break;
                }
            case 5:         //type resonance
                {
                    if (upgradeLevels[upgrade] == 0)
                        points = 1;
                    else if (upgradeLevels[upgrade] == 1)
                        points = 2;
                    else if (upgradeLevels[upgrade] == 2)
                        points = 2;
                    else
                        points = 3;
                    break;
                }
            case 6:         //enrighten
                {
                    if (upgradeLevels[upgrade] <= 5)
                        points = 1;
                    else if (upgradeLevels[upgrade] <= 10)
                        points = 2;
                    else if (upgradeLevels[upgrade] <= 15)
                        points = 3;
                    else
                        points = 4;
                    break;
                }
        }

        return points;
    }


    public double GetUpgradeValue(int upgrade)
    {
        double value;
        switch (upgrade)
        {
            case 0:     //slurry pool
                value = 10000 * Math.Pow(1.2, upgradeLevels[upgrade]);     //exception!  first level is actually level 0, because 10000 extra points instead of 2x10000
                break;
            case 1:     //slurry points
                value = 1 + upgradeLevels[upgrade];
                break;
            case 2:     //combat exp
                value = upgradeLevels[upgrade];
                break;
            case 3:     //diet
                value = 1 + upgradeLevels[upgrade] * .25f;
                break;
            case 4:     //basic type
                value = upgradeLevels[upgrade] + 1;
                break;
            case 5:     //type resonance
                value = upgradeLevels[upgrade] + 1;
                break;
            case 6:     //enrighten
                value = 1 + upgradeLevels[upgrade] * .04;
                break;
            case 7:     //horsepower
                value = 1 + upgradeLevels[6] * .09;
                break;
            default:
                value = 0;
                break;
        }
        return value;
    }


    public bool HasResources()
    {
        foreach (var pool in resourcePools)
        {
            if (pool.amount > 0)
                return true;
        }

        return false;
    }


    /// <summary>
    /// All slurry is kept but merged into one pool, since the pool count follows upgrade 1. The
    /// funding tier is also reset. A paid reset charges the current cost before raising the count,
    /// so the first costs 5 and the next 25; free resets leave the count alone.
    /// </summary>
    public void ResetUpgrades(GameManager GM, bool free)
    {
        float curSlurry = GetTotalSlurry();

        resourcePools = new List<ResourcePool> { new ResourcePool() };
        resourcePools[0].AddResource(curSlurry);

        fundingTier = 0;

        for (int i = 0; i < upgradeLevels.Count; i++)
        {
            upgradeLevels[i] = 0;
        }

        if (!free)
        {
            GM.player.SpendResource(ResourceType.mullets5, CalcResetCost());
            numberOfPointResets++;
        }
    }


    /// <summary>
    /// Sets both the live reference and the saved id.
    /// </summary>
    public void StartResearch(Research resToStart)
    {
        research = resToStart;
        researchID = resToStart.id;
    }


    /// <summary>
    /// Returns silently when points fall short. The details panel is refreshed after every
    /// successful purchase.
    /// </summary>
    public void Upgrade(int which)
    {
        if (DetermineAvailablePoints(GM) < GetUpgradeCost(which))
            return;

        upgradeLevels[which]++;

        if(which == 1)
        {
            // The new pool starts empty, so slurry is rebalanced across all pools, and a
            // 0.1-second advance updates effortPerSec for the new layout.
            resourcePools.Add(new ResourcePool());
            BalancePools();
            AdvanceResearch(.1f);
        }


        if(which == 3)
        {
            // Diet changes the funding cost, so the overall drain total is recomputed.
            GM.researchMgr.UpdateOverallFundingDrain();
        }

        GM.researchMgr.ShowTeamDetailsPanel(this);
    }
}
