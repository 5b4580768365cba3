/*
 * Holds the player's research state: unlocked projects, research teams, funding and slurry
 * reserves with their caps, and a tally of resources spent. Projects enter only through
 * UnlockResearch, which skips ids already present. UnlockResearchLab creates the initial projects
 * and the first team, and UpdateResearch reapplies current definitions to existing projects. The
 * caps are non-serialized, so they hold their defaults until CalculateFundingCap or
 * CalculateReservesCap runs. Teams draw funding through ConsumeFunding and read project bonuses
 * through GetResearchBonus.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class ResearchLab
{
    public List<Research> projects = new List<Research>();

    public List<ResearchTeam> researchTeams;
    public List<Resource> spentOnResearch;

    public double funding = 42700d;
    [NonSerialized] public double fundingCap = 100000d;

    public double reserves;
    [NonSerialized] public double reservesCap = 100000d;
    public double allTimeReserves;

    public bool confirmSlurry = true;
    public bool confirmFunding = true;
    public bool confirmReserves = true;


    public ResearchLab()
    {

    }


    /// <summary>
    /// Keeps one entry per resource type, adding to it on repeats; the list is created on first
    /// use.
    /// </summary>
    public void AddResourceToSpent(ResourceType type, double resAmount)
    {
        if (spentOnResearch == null)
            spentOnResearch = new List<Resource>();

        Resource temp = spentOnResearch.Find(x => x.type == type);
        if (temp == null)
            spentOnResearch.Add(new Resource(type, resAmount));
        else
            temp.amount += resAmount;
    }


    public void CalculateFundingCap(GameManager GM)
    {
        fundingCap = 100000d * GM.researchMgr.researchFundingCapBonus;
    }


    /// <summary>
    /// The cap grows with lifetime deposits. At or below 100000 the multiplier is 0 and the cap is
    /// 100000 × bonus. At 400000, multi = 1 + log2(4) = 3, so the cap is 100000 × 1.175^3 ≈ 162222
    /// × bonus.
    /// </summary>
    public void CalculateReservesCap(GameManager GM)
    {
        double multi = 0;
        if(allTimeReserves>100000d)
            multi = 1 + Math.Log(allTimeReserves / 100000d, 2);

        reservesCap = 100000d * Math.Pow(1.175, multi) * GM.researchMgr.researchReservesCapBonus;
    }


    /// <summary>
    /// Adds teams until the count matches the sum of project 107 and 108 bonuses, purchase 180,
    /// quest upgrade 600 and one achievement tier, plus the base team. It never removes teams.
    /// </summary>
    public void ConFirmNumberOfResearchTeams(GameManager GM)
    {
        int numDesired = 1 + Convert.ToInt32(GM.player.researchLab.GetResearchBonus(107, GM)) + Convert.ToInt32(GM.player.researchLab.GetResearchBonus(108, GM))+ GM.player.GetPurchase(180).purchased + GM.player.quester.GetQuestUpgrade(600).level;
        if (GM.player.IsAchievementComplete(GM.GetAchievementData(8050), 7))         //team unlock epic
            numDesired++;

        while (researchTeams.Count < numDesired)
        {
            UnlockNextResearchTeam(GM);
        }
        GM.researchMgr.pendingTeamUnlock = false;
    }


    public void ConsumeFunding(double amount)
    {
        funding -= amount;
    }


    /// <summary>
    /// Minimum of upgrade value 4 across teams; the value is level + 1, and an empty team list
    /// returns the starting 9.
    /// </summary>
    public int GetLowestBasicType()
    {
        int lowestBasicType = 9;

        foreach (var team in researchTeams)
        {
            int level = Convert.ToInt32(team.GetUpgradeValue(4));

            if (level < lowestBasicType)
                lowestBasicType = level;
        }
        return lowestBasicType;
    }


    public int GetLowestType()
    {
        int lowestType = 9;

        foreach (var team in researchTeams)
        {
            int level = Convert.ToInt32(team.GetUpgradeValue(5));

            if (level < lowestType)
                lowestType = level;
        }
        return lowestType;
    }


    /// <summary>
    /// Counts expedition-unlocked projects not yet in projects; any other unlockType returns 0.
    /// </summary>
    public int GetNumResearchToUnlock(UnlockType unlockType)
    {
        int count = 0;

        if (unlockType == UnlockType.expedition)
        {
            foreach (int num in ResearchDB.GetUnlockedByExpedList())
            {
                if (GetResearch(num) == null)
                    count++;
            }
        }

        return count;
    }


    /// <summary>
    /// Counterpart of GetNumResearchToUnlock, counting the ones already unlocked.
    /// </summary>
    public int GetNumbResUnlocked(UnlockType unlockType)
    {
        int count = 0;

        if (unlockType == UnlockType.expedition)
        {
            foreach (int num in ResearchDB.GetUnlockedByExpedList())
            {
                if (GetResearch(num) != null)
                    count++;
            }
        }

        return count;
    }


    public Research GetResearch(int id)
    {
        return projects.Find(x => x.id == id);
    }


    /// <summary>
    /// Returns a neutral value when there is nothing to apply. A missing definition gives 1. A
    /// project not yet unlocked gives 0 for unlock, slot and flat types and 1 otherwise. For unlock
    /// and slot types the raw level is returned instead of GetBonus.
    /// </summary>
    public double GetResearchBonus(int id, GameManager GM)
    {
        Research res = projects.Find(x => x.id == id);
        ResearchData data = ResearchDB.GetResearchData(id);

        if (data == null)
            return 1;

        if (res == null)
        {
            if (data.bonusType == GlobalModTypes.unlock || data.bonusType == GlobalModTypes.offeringSlot || data.bonusType == GlobalModTypes.blessingSlot)
                return 0;
            else if (data.modType == ModType.flat)
                return 0;
            else
                return 1;
        }
        
        if (data.bonusType == GlobalModTypes.unlock || data.bonusType == GlobalModTypes.offeringSlot || data.bonusType == GlobalModTypes.blessingSlot)
            return res.level;
        else
            return res.GetBonus(GM);
    }


    /// <summary>
    /// Funding is clamped to the cap here only; ConsumeFunding subtracts with no floor, and
    /// AdvanceResearch never asks for more than is available.
    /// </summary>
    public void LoadFunding(double amount)
    {
        funding += amount;
        if (funding > fundingCap)
            funding = fundingCap;
    }


    /// <summary>
    /// allTimeReserves counts the full amount even when the clamp discards some. The cap is
    /// recomputed before the clamp, so a deposit can raise its own ceiling.
    /// </summary>
    public void LoadReserves(GameManager GM, double amount)
    {
        reserves += amount;
        allTimeReserves += amount;

        CalculateReservesCap(GM);

        if (reserves > reservesCap)
            reserves = reservesCap;
    }


    public void UnlockNextResearchTeam(GameManager GM)
    {
        // The new team's slot is the current count, so slots run 0, 1, 2... in unlock order. GM is
        // set by hand because it is not serialized.
        ResearchTeam newTeam = new ResearchTeam(researchTeams.Count);
        newTeam.GM = GM;
        researchTeams.Add(newTeam);
        GM.researchMgr.SetupOnStartup();
    }


    /// <summary>
    /// Returns the existing project when the id is already present, with no popup. The popup is
    /// also forced off while the research feature is still locked.
    /// </summary>
    public Research UnlockResearch(int id, GameManager GM, bool suppressPopUp = false)
    {
        if (!GM.player.GetFeature(Feature.research).unlocked)
            suppressPopUp = true;

        Research temp = projects.Find(x => x.id == id);

        if(temp == null)
        {
            temp = new Research(id);
            projects.Add(temp);
            if (!suppressPopUp)
                GM.PopUpBox("Research Project Unlocked", "You unlocked the " + temp.data.name + " research project!  " + RandGen.GetCongrats(), 3, Feature.research, "", temp.data.icon);
        }
        
        return temp;
    }


    /// <summary>
    /// Unlocks the feature, adds the initial projects, then replaces any team list with a single
    /// slot-0 team and an empty spending tally.
    /// </summary>
    public void UnlockResearchLab(GameManager GM)
    {
        GM.player.GetFeature(Feature.research).Unlock(GM);
        UpdateResearch(GM);

        spentOnResearch = new List<Resource>();
        researchTeams = new List<ResearchTeam>();

        ResearchTeam Alphart = new ResearchTeam(0);
        Alphart.GM = GM;
        researchTeams.Add(Alphart);
        GM.researchMgr.SetupOnStartup();

        GM.menuController.CheckButtonUnlocks();
    }


    /// <summary>
    /// Unlocking the initial list silently comes first, then every known definition is pushed into
    /// matching projects so cost changes apply to saved progress.
    /// </summary>
    public void UpdateResearch(GameManager GM)
    {
        List<int> ids = ResearchDB.GetInitialUnlockedList();
        foreach (int id in ids)
        {
            UnlockResearch(id, GM, true);
        }

        ids = ResearchDB.GetResearchIdList();
        foreach (int id in ids)
        {
            ResearchData data = ResearchDB.GetResearchData(id);
            if (data != null)
            {
                Research knowResearch = GetResearch(id);
                if (knowResearch != null)
                {
                    knowResearch.UpdateEffort(data);
                }
            }
        }
    }
}
