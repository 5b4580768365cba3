/*
 * Tracks one hero's repeating dungeon dive as a countdown and pays out each time it runs out. The
 * constructor starts the dive at dungeon 1 and fills the timer through SetDuration.
 * AdvanceProgress scales elapsed time by speed bonuses and calls CompleteDive once for every time
 * the countdown is crossed. CompleteDive grants points, XP, relic charge and resources, bumps the
 * dungeon's completion metric and may move the dive up a dungeon. It then calls SetDuration, which
 * refills durationLeft for the next run. Only the IDs and timers are saved; the hero and map data
 * references are not serialized.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

[System.Serializable]
public class DiveInstance
{
    public int dungeonID;
    /// <summary>
    /// Not serialized, so after loading only dungeonID survives; CompleteDive and SetDuration
    /// dereference this field, so it has to be assigned again before either runs.
    /// </summary>
    [System.NonSerialized] public MapData dungeonData;

    public int heroID;
    /// <summary>
    /// Not serialized; only heroID is saved. AdvanceProgress, CompleteDive and
    /// GetEffectiveDurationLeft all dereference it.
    /// </summary>
    [System.NonSerialized] public Hero hero;

    public float durationTotal;
    /// <summary>
    /// Counts down in the scaled units AdvanceProgress subtracts, not in raw seconds; SetDuration
    /// resets it to durationTotal.
    /// </summary>
    public float durationLeft;

    /// <summary>
    /// When true, CompleteDive tries to move to the next dungeon after each completion instead of
    /// repeating the current one.
    /// </summary>
    public bool continueUpwards;

    public DiveInstance()
    {
        
    }

    public DiveInstance (Hero hero, GameManager GM)
    {
        // Every new dive starts at dungeon 1, whatever the hero has unlocked.
        dungeonID = 1;

        this.hero = hero;
        heroID = hero.id;

        dungeonData = MapDB.GetMapData(MapType.dungeon, 1);

        // Must come after hero and dungeonData are set, because SetDuration reads both.
        SetDuration(GM);
    }

    public int AdvanceProgress(float duration, GameManager GM, bool offline = false)
    {
        // Elapsed time is multiplied by the manager's dive speed bonus and the hero's own bonus,
        // so with both at 2, 10 seconds advance the dive by 40 units.
        duration *= GM.dungeonDiverMgr.diveSpeedBonus * hero.GetDiveSpeedBonus(GM);
        int numLoops = 0;

        // Fast path for the common case where the dive does not finish: time is consumed and 0
        // completions are returned.
        if (duration < durationLeft) { durationLeft -= duration; return numLoops; }

        // Each pass either finishes a dive or consumes the leftover. Example: durationLeft 10,
        // duration 25, each new dive 10 long: 25→15 (1 dive), 15→5 (2 dives), then durationLeft
        // becomes 5 and 2 is returned.
        while (duration > 0)
        {
            //If there is enough time to finish the activity,
            if (duration > durationLeft)
            {
                duration -= durationLeft;
                // CompleteDive ends with SetDuration, which refills durationLeft before the next
                // pass compares against it.
                CompleteDive(GM, offline);
                numLoops++;
            }

            else
            {
                // Also reached when duration equals durationLeft exactly; durationLeft drops to 0
                // but the dive only completes on the next call with any time left.
                durationLeft -= duration;
                duration = 0;
            }
        }

        return numLoops;
    }

    /// <summary>
    /// The offline flag skips the bonus refresh and the pop-up, leaving the rest of the reward
    /// sequence unchanged.
    /// </summary>
    public void CompleteDive(GameManager GM, bool offline = false)
    {
        //Just in case they hit 36k dive speed or something
        if (!offline)
        { GM.dungeonDiverMgr.UpdateBonuses(); }

        //Expedition bonus:
        double expeditionBonus = 1;

        foreach (Hero item in GM.player.heroes)
        {
            // Each hero in class 0 at class level 5 or higher adds its passive bonus on top of 1;
            // the total scales the dive XP computed below.
            if (item.currentClassID == 0 && item.currentClass.level >= 5)
            {
                expeditionBonus += item.currentClassData.GetPassiveBonus(1, item.currentClass, item);
            }
        }

        //Passive DD point
        double passivePointChance = 0;

        foreach (Hero item in GM.player.heroes)
        {
            // Only class 10 heroes that are currently diving add to the chance, and their chances
            // are summed.
            if (item.currentClassID == 10 && item.activity == Activities.dungeonDive)
            {
                passivePointChance += item.currentClassData.GetPassiveChance(1, item.currentClass);
            }
        }

        // One roll per completion, so at most one passive point is awarded per dive however large
        // the summed chance gets.
        if (CustomFunctions.GetRandomNumber(0d, 1d) < passivePointChance)
        { GM.player.dungeonDivers.passivePoints++; Debug.Log("Passive DD point awarded"); }

        //Talent DD point
        if (hero.GetTalent(5070).TalentRollSuccess(hero, 0))
        { GM.player.dungeonDivers.talentPoints++; Debug.Log("Talent DD point awarded"); }

        //Dungeon XP
        double expAmount = hero.GainActivityExp(Activities.dungeonDive, CustomFunctions.GetDungeonDiveExpAmount(GM, dungeonID, expeditionBonus), GM, false);
        hero.lastExpAmountGained += expAmount;

        //Support XP
        GM.dungeonDiverMgr.GainFeatureXP(dungeonID * 75);

        //Map relic charge
        hero.GainRelicCharge(RelicChargeMode.divesCompleted, 1, GM);

        //Completion counter
        Map map = GM.player.maps.GetMap(MapType.dungeon, dungeonID);
        // The metric's returned value is taken as this dungeon's completion count and feeds the
        // platinum reward below.
        int completions = System.Convert.ToInt32(map.metrics.UpdateMetric(MetricType.diveCompletions, 1));

        #region Resources
        //Unique resources
        foreach (Resource item in dungeonData.uniqueDiveRewards)
        {
            Resource newResource = new Resource(item.type, item.amount);
            GM.player.GainResource(newResource.type, newResource.amount, GM, false, false);
        }

        //It's hard to get the max resource unless we update all the resources
        GM.dungeonDiverMgr.UpdateAllResources();

        //Platinum
        double platAmount = map.CalculatePlatMulletDiveReward(GM, completions);
        GM.player.GainResource(ResourceType.mullets5, platAmount, GM, false, false);

        //Normal resources
        foreach (Resource item in dungeonData.standardDiveRewards)
        {
            // A copy is made so the multiplier below changes only this payout and not the amount
            // stored in dungeonData's reward list.
            Resource newResource = new Resource(item.type, item.amount);
            newResource.amount *= GM.dungeonDiverMgr.diveNormalRewardBonus;
            GM.player.GainResource(newResource.type, newResource.amount, GM, false, false);
        }

        //Particles
        GM.player.GainResource(ResourceType.particles, 1, GM, false, false);
        #endregion

        string message;

        //If continuing upwards, check to see which dungeon to move up into.
        if (continueUpwards)
        {
            // Fallback: if the next dungeon does not qualify, the dive restarts at dungeon 1.
            int targetDungeon = 1;

            //Check the next dungeon up - if it exists, we can move to it
            Map nextMap = GM.player.maps.GetMap(MapType.dungeon, dungeonID + 1);
            // The next dungeon qualifies only if it exists, has been completed at least once and
            // is unlocked; its mapLevel becomes the new target.
            if (nextMap != null && nextMap.metrics.GetMetricValue(MetricType.completions) > 0 && nextMap.unlocked)
            { targetDungeon = nextMap.mapLevel; }

            // dungeonData is reloaded here so SetDuration further down times the new dungeon, not
            // the old one.
            dungeonID = targetDungeon;
            dungeonData = MapDB.GetMapData(MapType.dungeon, targetDungeon);

            if (dungeonID == 1)
            { message = hero.name + " completed a dungeon dive - since they were on the highest completed dungeon, they're now returning to five into Dungeon 1!"; }
            else
            { message = hero.name + " completed a dungeon dive - they're now diving into the next higher dungeon, " + dungeonData.mapName + "!"; }
        }

        //Otherwise tell them they stayed on the same dungeon
        else
        {
            message = hero.name + " completed a dungeon dive into Dungeon " + dungeonID + "!  Now they're diving back into that same dungeon again.";
        }

        if (!offline)
        { GM.PopUpBox("Dungeon Dive Completed", message, 1, Feature.dungeonDiving, "Icons/Activities/dungeonDive", null); }

        // Must come after the dungeon switch above, because the duration depends on dungeonData
        // and dungeonID.
        SetDuration(GM);

        GM.cheevMgr.CheckCheevProgress(9550, 0);

        int questDifficulty = 1;
        // Heroes whose quester passive triggers count this dive as difficulty 2 for quest
        // progress.
        if (hero.passiveAbility.CheckTrigger(HeroPassiveType.quester)) { questDifficulty = 2; }
        GM.player.quester.ApplyQuestProgress(QuestType.dungeonDives, questDifficulty);
    }

    public float GetEffectiveDurationLeft(GameManager GM)
    {
        // Converts the remaining units into time by dividing by the manager's speed bonus, book
        // 580's bonus and talent 5071's value; e.g. 100 left with a speed bonus of 2 and the
        // others at 1 gives 50.
        return durationLeft / GM.dungeonDiverMgr.diveSpeedBonus / (float)GM.player.library.GetBookBonus(580, GM, hero) / (float)hero.GetTalent(5071).calculatedValue;
    }

    public void SetDuration(GameManager GM)
    {
        // Duration depends on the hero, the game state and the player's saved map for this
        // dungeon.
        durationTotal = dungeonData.GetDiveDuration(hero, GM, GM.player.maps.GetMap(MapType.dungeon, dungeonID));

        // Each dive starts full, so AdvanceProgress counts down from the whole duration.
        durationLeft = durationTotal;
    }
}
