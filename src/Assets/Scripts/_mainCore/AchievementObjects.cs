/*
 * Tracks the player's progress on achievement tiers and defines those tiers. AchievementGroup and
 * Achievement hold the changing per-tier state. AchievementGroupData and AchievementData hold the
 * fixed definitions: requirements, rewards and bonus. A progress entry and its definition are
 * matched by tier number within a group. A group is built with one entry per defined tier, and
 * CheckForAddedCheevs later adds entries for tiers that appear in the data, leaving existing
 * progress alone. Complete stamps the completion time, grants the reward, shows popups, then has
 * the manager recheck progress and redraw the page.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AchievementGroup
{
    public int id;
    public List<Achievement> achievements = new List<Achievement>();

    public AchievementGroup()
    {
    }
    /// <summary>
    /// Creates one progress entry per tier in the data, in data order, each starting at zero
    /// progress and not completed.
    /// </summary>
    public AchievementGroup(AchievementGroupData groupData)
    {
        id = groupData.groupId;
        foreach (AchievementData cheevData in groupData.achievementData)
        {
            achievements.Add(new Achievement(cheevData.tier));
        }
    }

    /// <summary>
    /// Tiers that already have an entry are skipped, so existing progress is kept and repeated
    /// calls add nothing new.
    /// </summary>
    public void CheckForAddedCheevs(AchievementGroupData groupData)
    {
        foreach (AchievementData cheevData in groupData.achievementData)
        {
            if (GetCheevTier(cheevData.tier) == null)
            {
                achievements.Add(new Achievement(cheevData.tier));
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first entry with that tier; null means the tier is not
    /// tracked in this group.
    /// </summary>
    public Achievement GetCheevTier(int tier)
    {
        foreach (Achievement cheev in achievements)
        {
            if (cheev.tier == tier)
            {
                return cheev;
            }
        }
        return null;
    }

    public int GetTiersCount()
    {
        return achievements.Count;
    }

    /// <summary>
    /// Counts entries whose completion timestamp is nonzero.
    /// </summary>
    public int HowManyComplete()
    {
        int i = 0;
        foreach (Achievement cheev in achievements)
        {
            if (cheev.completed > 0)
            {
                i++;
            }
        }
        return i;
    }
}

[System.Serializable]
public class Achievement
{
    public int tier;
    public double completionProgress = 0;
    /// <summary>
    /// Fraction from 0 to 1, set by SetCompletionPercentage and forced to 1 on completion.
    /// </summary>
    public float percentComplete = 0;
    /// <summary>
    /// Zero means not completed; otherwise the Unix time in seconds when it was completed.
    /// </summary>
    public long completed = 0;

    public Achievement()
    {
    }

    public Achievement(int tier)
    {
        this.tier = tier;
    }

    public void AddToCompletionProgress(double amountToAdd)
    {
        completionProgress += amountToAdd;
    }

    /// <summary>
    /// Returns false and grants nothing if this tier was already completed, so rewards are never
    /// given twice.
    /// </summary>
    public bool Complete(GameManager GM, AchievementData data, AchievementManager cheevManager)
    {
        if (this.completed > 0)
        {
            Debug.Log("Tried to complete an already completed cheev" + data.groupId);
            return false;
        }

        completed = System.DateTimeOffset.Now.ToUnixTimeSeconds();

        // A nonzero mullet award takes precedence: only that resource is granted, and the item
        // reward and research-team unlock below are skipped.
        if (data.dragonMulletsAwarded == 0)
        {
            if(data.itemIdAward > 0)
            {
                Item item = new Item(data.itemIdAward, 1);

                GM.inventoryMgr.GainItem(item, false, Feature.achievements);
                GM.PopUpBox("Achievement Reward", "You just received a " + item.GetData().name + " for completing that a cheese mint!", 2, Feature.achievements, "", item.GetData().image);
            }
            if(data.groupId == 8050 && tier == 7)
            {
                GM.player.researchLab.UnlockNextResearchTeam(GM);
                GM.PopUpBox("Achievement Reward", "That a cheese mint just unlocked a new research team!  Swiss and Cheddar!", 3, Feature.achievements, "Icons/UI/exclamation", null);
            }
        }
        else
        {
            Resource resource = new Resource(ResourceType.mullets6, data.dragonMulletsAwarded);
            GM.player.GainResource(resource, GM);
        }

        percentComplete = 1;

        // Uses the group's own icon if set, otherwise loads a sprite named after the group id,
        // e.g. group 8050 loads "icons/UI/cheevs/8050".
        AchievementGroupData groupData = GM.GetAchievementData(data.groupId);
        Sprite icon1;
        if (groupData.icon == null)
        {
            icon1 = Resources.Load<Sprite>("icons/UI/cheevs/" + data.groupId);
        }
        else
        {
            icon1 = groupData.icon;
        }
        GM.PopUpBox("A Cheese Mint Achieved", data.description, 2, Feature.achievements, "", icon1);

        // Runs after the timestamp is set, so if the recheck reaches this same tier again, the
        // guard at the top returns false.
        cheevManager.CheckCheevProgress(999999, 0);
        cheevManager.UpdateCheevePage();
        return true;
    }

    /// <summary>
    /// Not clamped: 250 of 1000 gives 0.25, but 1500 of 1000 gives 1.5.
    /// </summary>
    public void SetCompletionPercentage(double curValue, double neededValue)
    {
        percentComplete = (float)(curValue / neededValue);
    }
}
/// <summary>
/// Definition of one achievement group; hidden and the feature or unlock requirements default to
/// off or none.
/// </summary>
public class AchievementGroupData
{
    public int groupId;
    public string groupName;
    public Sprite icon;
    public bool hidden = false;
    public Feature featureRequired;
    public Unlocks unlockRequired;
    public List<AchievementData> achievementData = new List<AchievementData> { };

    public AchievementGroupData(int groupId, string name, bool hidden, Feature featureReqd = Feature.none, Unlocks unlockReqd = Unlocks.none)
    {
        this.groupId = groupId;
        this.groupName = name;
        this.hidden = hidden;
        featureRequired = featureReqd;
        unlockRequired = unlockReqd;
    }

    public AchievementData GetCheevTierData(int tier)
    {
        foreach (AchievementData cheev in achievementData)
        {
            if (cheev.tier == tier)
            {
                return cheev;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the bonusAmount of the first matching tier, or 1 when no tier matches.
    /// </summary>
    public double GetTierBonus(int tier)
    {
        foreach (AchievementData cheev in achievementData)
        {
            if (cheev.tier == tier)
            {
                return cheev.bonusAmount;
            }
        }
        return 1;
    }
}
/// <summary>
/// Definition of one tier; the optional constructor arguments default to no second requirement, no
/// bonus and no item reward.
/// </summary>
public class AchievementData
{
    public int groupId;
    public int tier;
    public string description;
    public int dragonMulletsAwarded;
    public double valueRequired;
    public double valueRequired2;
    public GlobalModTypes typeOfBonusAwarded;
    public double bonusAmount;
    public string unlockDescription;
    public int itemIdAward;

    public AchievementData(int id, int tier, string desc, int DmAward, double valueReqd, double valReqd2 = 0, GlobalModTypes bonusType = GlobalModTypes.none, double bonusAmt = 0, string unlockDesc = "", int awardID = 0)
    {
        groupId = id;
        this.tier = tier;
        description = desc;
        dragonMulletsAwarded = DmAward;
        valueRequired = valueReqd;
        valueRequired2 = valReqd2;
        typeOfBonusAwarded = bonusType;
        bonusAmount = bonusAmt;
        unlockDescription = unlockDesc;
        itemIdAward = awardID;
    }
}
