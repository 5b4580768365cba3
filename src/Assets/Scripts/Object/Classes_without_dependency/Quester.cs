/*
 * Keeps the player's daily, weekly and monthly quest lists, quest upgrades, a flush counter and
 * metrics. Progress events are forwarded to every quest in all three lists. GenerateQuest builds a
 * weighted pool of quest types from the tier and from game state reached through GameManager,
 * picks one at random and appends it to the matching list. PopulateQuests calls it until each list
 * reaches the size set by quest upgrades 1, 2 and 3, and the reset methods clear a list and then
 * refill it. TimeTowardsFlush spends scaled elapsed time against a countdown that grants flushes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Quester
{
    /// <summary>
    /// TimeTowardsFlush raises this by one each time the countdown runs out, up to a cap.
    /// </summary>
    public int flushes = 0;
    /// <summary>
    /// Countdown to the next flush, in the same units as TimeTowardsFlush's duration; it starts at
    /// 30 * 3 * 1440 = 129600 and returns to that value after each flush.
    /// </summary>
    public float nextFlushIn = 30 * 3 * 1440f;
    /// <summary>
    /// GetQuestUpgrade fills this lazily, adding an entry the first time an id is requested.
    /// </summary>
    public List<QuestUpgrade> questUpgrades = new List<QuestUpgrade>();
    public List<Quest> dailyQuests = new List<Quest>();
    public List<Quest> weeklyQuests = new List<Quest>();
    public List<Quest> monthlyQuests = new List<Quest>();
    public Metrics metrics = new Metrics();

    // Initializes an instance of the <see cref="Quester"/> class.
    public Quester()
    {
    }

    // Applies any quest progress matching the specified type + amount
    public void ApplyQuestProgress(QuestType type, double amount = 1)
    {
        // No filtering happens here: the type and amount are passed to every quest in all three
        // tiers.
        foreach (Quest quest in dailyQuests)
            quest.ApplySpecificProgress(type, amount);
        foreach (Quest quest in weeklyQuests)
            quest.ApplySpecificProgress(type, amount);
        foreach (Quest quest in monthlyQuests)
            quest.ApplySpecificProgress(type, amount);
    }

    // Applies any quest progress for killing
    public void ApplyKillProgress(int enemyID, int amount = 1)
    {
        // Uses the same fan-out as ApplyQuestProgress, keyed by enemy id instead of a quest type.
        foreach (Quest quest in dailyQuests)
            quest.ApplyKill(enemyID, amount);
        foreach (Quest quest in weeklyQuests)
            quest.ApplyKill(enemyID, amount);
        foreach (Quest quest in monthlyQuests)
            quest.ApplyKill(enemyID, amount);
    }

    // Applies any quest progress gaining secondary resource
    public void ApplyResourceProgress(ResourceType type, double amount)
    {
        foreach (Quest quest in dailyQuests)
            quest.ApplyResource(type, amount);
        foreach (Quest quest in weeklyQuests)
            quest.ApplyResource(type, amount);
        foreach (Quest quest in monthlyQuests)
            quest.ApplyResource(type, amount);
    }

    // Generates and returns a quest
    public Quest GenerateQuest(QuestTier tier, GameManager GM)
    {
        // Types are added repeatedly to weight the random pick: each of the 20 base types appears
        // twice and kill three times, so before any conditional entries are added, kill holds 3 of
        // 43 slots.
        List<QuestType> availableTypes = new List<QuestType>{};
        for (int i = 0; i < 2; i++)
        {
            availableTypes.Add(QuestType.usable);
            availableTypes.Add(QuestType.material);
            availableTypes.Add(QuestType.dungeonEventSuccess);
            availableTypes.Add(QuestType.dungeonEventFail);
            availableTypes.Add(QuestType.dungeonTickets);
            availableTypes.Add(QuestType.dungeonTiles);
            availableTypes.Add(QuestType.overworldCompletions);
            availableTypes.Add(QuestType.clickRoamers);
            availableTypes.Add(QuestType.crit);
            availableTypes.Add(QuestType.dodge);
            availableTypes.Add(QuestType.deflect);
            availableTypes.Add(QuestType.resource);  
            availableTypes.Add(QuestType.delay);
            availableTypes.Add(QuestType.useItems);
            availableTypes.Add(QuestType.useSkills);  
            availableTypes.Add(QuestType.splashTimes);
            availableTypes.Add(QuestType.statusEnemies);
            availableTypes.Add(QuestType.statusSelf); 
            availableTypes.Add(QuestType.gainEquipment);
            availableTypes.Add(QuestType.killAny);
        }
        for (int i = 0; i < 3; i++)
            availableTypes.Add(QuestType.kill);


        // Further types join the pool only once the player has reached the matching unlock,
        // feature or feature level.
        if (GM.player.IsUnlocked(Unlocks.infinityPortals))
        {
            availableTypes.Add(QuestType.infintyBattles);
            availableTypes.Add(QuestType.infintyBattles);
        }
        if (GM.player.GetFeature(Feature.alchemy).unlocked)
            availableTypes.Add(QuestType.alchemyConvert);

        GameFeature checkedFeature = GM.player.GetFeature(Feature.apothecary);
        if (checkedFeature.unlocked)
        {
            if (checkedFeature.level >= 4)
                availableTypes.Add(QuestType.brew);
            availableTypes.Add(QuestType.donate);
            if (checkedFeature.level >= 2)
                availableTypes.Add(QuestType.distill);
            availableTypes.Add(QuestType.storage);
            availableTypes.Add(QuestType.marketplacePurchase);
        }

        if (GM.player.GetFeature(Feature.bazaar).unlocked)
        {
            availableTypes.Add(QuestType.disposal);
            // Trade is offered only to daily quests.
            if (tier == QuestTier.daily)
                availableTypes.Add(QuestType.trade);
        }


        if (GM.player.GetFeature(Feature.blacksmith).unlocked)
        {
            if (GM.blacksmithMgr.IsFunctionUnlocked(BlacksmithMode.Reroll))
                availableTypes.Add(QuestType.reroll);
            if (GM.blacksmithMgr.IsFunctionUnlocked(BlacksmithMode.Enhance))
                availableTypes.Add(QuestType.enhance);
            if (GM.blacksmithMgr.IsFunctionUnlocked(BlacksmithMode.Craft))
                availableTypes.Add(QuestType.craft);
            if (GM.blacksmithMgr.IsFunctionUnlocked(BlacksmithMode.Fusion))
                availableTypes.Add(QuestType.fuse);
            availableTypes.Add(QuestType.salvage);
        }

        if (GM.player.GetFeature(Feature.research).level >= 3)
            availableTypes.Add(QuestType.research);
        if (GM.player.GetFeature(Feature.blessings).level >= 3)
            availableTypes.Add(QuestType.blessed);
        if (GM.player.GetFeature(Feature.dungeonDiving).level >= 3)
            availableTypes.Add(QuestType.dungeonDives);
        if (GM.player.GetFeature(Feature.garden).level >= 3)
            availableTypes.Add(QuestType.harvest);

        // This compares by enum order, so it covers weekly and any tier declared after it.
        if (tier >= QuestTier.weekly)
        {
            for (int i = 0; i < 2; i++)
            {
                availableTypes.Add(QuestType.login);
                availableTypes.Add(QuestType.cancel);
                availableTypes.Add(QuestType.concentrate);
            }
        }

        if (tier == QuestTier.daily)
        {
            for (int i = 0; i < 2; i++)
            {
                availableTypes.Add(QuestType.intervene);
                availableTypes.Add(QuestType.stance);
                availableTypes.Add(QuestType.targetEnemies);
                availableTypes.Add(QuestType.equipment);
            }
        }


        Quest newQuest = new Quest();
        newQuest.type = CustomFunctions.GetRandomItemInList(availableTypes);
        // Convert.ToInt16 rounds upgrade 4's value to the nearest whole number, with ties going to
        // even, so 2.5 becomes 2. Rarity and required amount are both set before the quest is
        // stored.
        newQuest.DetermineRarity((Convert.ToInt16(GetQuestUpgrade(4).value)), GetQuestUpgrade(5).value, GM);
        newQuest.DetermineValueRequired(tier, GM);

        // A tier without a case here is returned without being stored in any list.
        switch (tier)
        {
            case QuestTier.daily:
                dailyQuests.Add(newQuest);
                break;
            case QuestTier.weekly:
                weeklyQuests.Add(newQuest);
                break;
            case QuestTier.monthly:
                monthlyQuests.Add(newQuest);
                break;
        }

        return newQuest;
    }

    // Returns the time needed to refresh a quest
    public float GetEffectiveFlushTime(GameManager GM)
    {
        // Divides the stored countdown by the regen speed modifier, so 129600 at speed 2 shows as
        // 64800.
        return nextFlushIn / (float)((float)GM.GetGlobalModValue(GlobalModTypes.questFlushRegenSpeed));
    }

    //Locates the given quest upgrade within the list
    public QuestUpgrade GetQuestUpgrade(int id)
    {
        // A missing id is created from QuestUpgradeData and added to the list, so later calls
        // return the same entry instead of building a new one.
        QuestUpgrade match = questUpgrades.Find(upg => upg.id == id);
        if (match != null)
        {
            return match;
        }
        else
        {
            match = new QuestUpgrade(QuestUpgradeData.GetQuestUpgradeData(id));
            questUpgrades.Add(match);
            return match;
        }
    }

    // Returns true if the equipment is needed for any quests; used when preventing the deletion of materials
    public bool NeededForQuest(Equipment equip)
    {
        foreach (Quest quest in dailyQuests)
        {
            // Only daily equipment quests that are not yet turned in count, and the item must
            // match the quest's typeID and be at least the quest's rarity.
            if (!quest.turnedIn && quest.type == QuestType.equipment && quest.typeID == equip.id && equip.rarity >= quest.rarity)
                return true;
        }
        return false;
    }

    // Fills any empty quest slots
    public void PopulateQuests(GameManager GM)
    {
        // The target count is the upgrade value rounded by Convert.ToInt16. Lists already at or
        // above their target are left as they are, and nothing is removed.
        int dailyNum = Convert.ToInt16(GetQuestUpgrade(1).value);
        while (dailyQuests.Count < dailyNum)
        {
            GenerateQuest(QuestTier.daily, GM);
        }
        int weeklyNum = Convert.ToInt16(GetQuestUpgrade(2).value);
        while (weeklyQuests.Count < weeklyNum)
        {
            GenerateQuest(QuestTier.weekly, GM);
        }
        int monthlyNum = Convert.ToInt16(GetQuestUpgrade(3).value);
        while (monthlyQuests.Count < monthlyNum)
        {
            GenerateQuest(QuestTier.monthly, GM);
        }
    }

    // Resets daily quests
    public void ResetDailyQuests(GameManager GM)
    {
        // Quests that were not turned in are counted before the list is cleared; the incomplete
        // metric and the CheckCheevProgress(251) call run only when at least one was missed.
        int counter = 0;
        foreach (Quest quest in dailyQuests)
        {
            if (!quest.turnedIn)
                counter++;
        }
        if (counter > 0)
        {
            metrics.UpdateMetric(MetricType.incomplete, counter);
            GM.cheevMgr.CheckCheevProgress(251);
        }
        dailyQuests.Clear();
        // A login quest already at 1 of 1 progress is inserted first, with a reward equal to
        // upgrade 6's value after Math.Round. It takes one of the daily slots, so PopulateQuests
        // generates one fewer quest.
        dailyQuests.Add(new Quest{type = QuestType.login, currentProgress = 1, progressRequired = 1, reward = Math.Round(GM.player.quester.GetQuestUpgrade(6).value)});
        PopulateQuests(GM);
    }

    // Resets monthly quests
    public void ResetMonthlyQuests(GameManager GM)
    {
        int counter = 0;
        foreach (Quest quest in monthlyQuests)
        {
            if (!quest.turnedIn)
                counter++;
        }
        if (counter > 0)
        {
            metrics.UpdateMetric(MetricType.incomplete, counter);
            GM.cheevMgr.CheckCheevProgress(251);
        }
        monthlyQuests.Clear();
        // Unlike the daily reset, no login quest is added here. PopulateQuests tops up all three
        // lists, not only the one just cleared.
        PopulateQuests(GM);
    }

    // Resets weekly quests
    public void ResetWeeklyQuests(GameManager GM)
    {
        int counter = 0;
        foreach (Quest quest in weeklyQuests)
        {
            if (!quest.turnedIn)
                counter++;
        }
        if (counter > 0)
        {
            metrics.UpdateMetric(MetricType.incomplete, counter);
            GM.cheevMgr.CheckCheevProgress(251);
        }
        weeklyQuests.Clear();
        PopulateQuests(GM);
    }

    // Applies any elapased flushes to flush value
    public void TimeTowardsFlush(float duration, GameManager GM)
    {
        // Elapsed time is scaled by the same regen modifier that GetEffectiveFlushTime divides by.
        float adjustedTime = duration * (float)(GM.GetGlobalModValue(GlobalModTypes.questFlushRegenSpeed));
        while (adjustedTime > 0)
        {
            // The comparison is strict, so time exactly equal to the countdown leaves it at 0
            // without a flush. Example at speed 1 with nextFlushIn 100 and duration 250: the first
            // pass grants a flush, resets the countdown to 129600 and leaves 150, and the second
            // pass lowers the countdown to 129450.
            if (adjustedTime > nextFlushIn)
            {
                float hoursNext = 30 * 3 * 1440f;
                adjustedTime -= nextFlushIn;

                // The cap is 10, or the quest feature level once that level exceeds 10. At the cap
                // the countdown still resets and ActivateTab still runs, but no further flush is
                // added.
                int maxFlushes = 10;
                if (GM.questMgr.questFeature.level > 10) maxFlushes = GM.questMgr.questFeature.level;

                if (flushes < maxFlushes) flushes += 1;
                GM.questMgr.ActivateTab();
                nextFlushIn = hoursNext;
            }
            else
            {
                nextFlushIn -= adjustedTime;
                adjustedTime = 0;
            }
        }
    }

    public void UnlockQuester(GameManager GM)
    {
        // The quests feature is unlocked and the quest manager set up before all three resets run.
        // The daily reset adds the login quest, and its PopulateQuests call already fills every
        // list to its upgrade size.
        GM.player.GetFeature(Feature.quests).Unlock(GM, false);
        GM.questMgr.SetupOnStartup();
        GM.player.quester.ResetDailyQuests(GM);
        GM.player.quester.ResetWeeklyQuests(GM);
        GM.player.quester.ResetMonthlyQuests(GM);
    }
}
