/*
 * Drives the quest screen of the marketplace. It shows the player's daily, weekly and monthly
 * quests in slots and a details panel for the quest that was picked. Claiming a quest pays crests
 * and XP, and flushing a quest replaces it. It also pages through the upgrades that crests buy.
 * Update runs two timers: a one-second tick that moves flush regeneration forward and refreshes
 * the visible timers and progress, and a sixty-second check that raises or clears the claim alert.
 * SetupOnStartup has to run first, because Update, ActivateTab and UpgradeUpgrade read the feature
 * and crest resource it assigns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Unity.Services.CloudSave;

public class QuestMgr : MonoBehaviour
{
    public GameManager GM;
    public GameFeature questFeature;
    /// <summary>
    /// The quest and tier last opened in the details panel. Claim, flush and equipment locking all
    /// act on this pair, so it must be set by ShowQuestDetails before they run.
    /// </summary>
    public Quest selectedQuest;
    public QuestTier selectedTier;
    public Transform questDetailsPanel;

    /// <summary>
    /// Seconds of running game time between flush-regeneration ticks and refreshes of the visible
    /// timers.
    /// </summary>
    readonly float tickPeriod = 1f;
    /// <summary>
    /// Seconds between claim-alert checks. TurnInQuest sets the counter just under this value so
    /// that a check follows almost at once.
    /// </summary>
    readonly float completionCheckTickPeriod = 60f;
    /// <summary>
    /// Header Stuff
    /// </summary>
    /// 

    [Header("Header Stuff")]
    public Slider questXpBar;
    public TMP_Text questXpText;
    public TMP_Text questLevelText;
    public Resource questCrests;

    public TMP_Text questerChat;

    public Transform resetQuestsButton;

    /// <summary>
    /// Reset Text
    /// </summary>
    [Header("Reset Text")]
    public TMP_Text dailyResetText;
    public TMP_Text weeklyResetText;
    public TMP_Text monthlyResetText;
    public TMP_Text flushRegenText;
    public TMP_Text flushAmountText;

    /// <summary>
    /// Slots
    /// </summary>
    /// 
    [Header("Slots")]
    public Transform dailySlotBox;
    public QuestSlot[] dailyQuestSlot;
    public Transform weeklySlotBox;
    public QuestSlot[] weeklyQuestSlot;
    public Transform monthlySlotBox;
    public QuestSlot[] monthlyQuestSlot;

    /// <summary>
    /// Details Panel
    /// </summary>
    /// 
    [Header("Details Panel")]
    public Image detailsImage;
    public Image detailsRarityImage;
    public Image completeImage;
    public TMP_Text detailsRewardsText;
    public TMP_Text detailsDescText;
    public TMP_Text detailsProgressText;
    public Button claimButton;
    public Button flushButton;
    public InventorySlot questItemSlot;

    /// <summary>
    /// Upgrades Panel
    /// </summary>
    /// 
    [Header("Upgrade Panel")]
    public Transform upgradePanel;
    public Transform upgradeSlotBox;
    public QuestUpgradeSlot[] questUpgradeSlots;
    public TMP_Text upgradePageText;
    public int currentUpgradePage;
    public int totalUpgradePages;

    // times
    public float tickTime;
    public float completionChecktickTime;

    /// <summary>
    /// Whole days left in the current week and month, set by UpdateTimeUntilResets and added to the
    /// time left today by UpdateTimers.
    /// </summary>
    private float daysUntilNextWeek;
    private float daysUntilNextMonth;



    private void Awake()
    {
        // Slots are gathered from each box's children in hierarchy order, which overrides any
        // arrays set in the inspector. With Unity's default overload, children that are inactive
        // at this point are not collected.
        dailyQuestSlot = dailySlotBox.GetComponentsInChildren<QuestSlot>();
        weeklyQuestSlot = weeklySlotBox.GetComponentsInChildren<QuestSlot>();
        monthlyQuestSlot = monthlySlotBox.GetComponentsInChildren<QuestSlot>();
        questUpgradeSlots = upgradeSlotBox.GetComponentsInChildren<QuestUpgradeSlot>();
    }
    void Start()
    {
        questerChat.text = "Greetings, I am Quester and this is my Fest.  What is a Fest?  Good question!  Complete my quests to earn quest crests and spend those crests on upgrades and unlocking neat stuff!";
    }

    void Update()
    {
        // Nothing runs until the quest feature is unlocked; questFeature is null until
        // SetupOnStartup has assigned it.
        if (questFeature.unlocked == false)
            return;

        // Time builds up only while the game is running, so pausing freezes flush regeneration and
        // the alert check.
        if (GM.gameIsRunning)
        {
            tickTime += Time.deltaTime;
            completionChecktickTime += Time.deltaTime;
        }

        if (tickTime > tickPeriod)
        {
            // The whole accumulated time, slightly over one second, is passed on, so any overshoot
            // of the period still counts toward the next flush.
            GM.player.quester.TimeTowardsFlush(tickTime, GM);

            // Timers and slot percentages are redrawn only while the quests store is the open
            // marketplace page; the flush timer keeps advancing either way.
            if(GM.currentTab == GM.marketplaceGroup && GM.marketplaceMgr.openStore == Feature.quests)
            {
                UpdateTimers();
                foreach (QuestSlot slot in dailyQuestSlot)
                    slot.UpdateCompletionPercent();
                foreach (QuestSlot slot in weeklyQuestSlot)
                    slot.UpdateCompletionPercent();
                foreach (QuestSlot slot in monthlyQuestSlot)
                    slot.UpdateCompletionPercent();
            }
            tickTime = 0;
        }

        if (completionChecktickTime > completionCheckTickPeriod)
        {
            CheckForNotification();
            completionChecktickTime = 0;
        }
    }

    public void SetupOnStartup()
    {
        // Must run before UpdateTimers is used, or the weekly and monthly countdowns start from
        // zero extra days.
        UpdateTimeUntilResets();

        questFeature = GM.player.GetFeature(Feature.quests);
        questCrests = GM.player.GetResource(ResourceType.QuestCrest);
        // Page count is the floor of the upgrade count divided by 12. With 25 upgrades this gives
        // 2, so pages 0, 1 and 2 are reachable.
        totalUpgradePages = Convert.ToInt32(Math.Floor((double)QuestUpgradeData.GetQuestUpgradeList().Count / 12));
        GM.GetGlobalModValue(GlobalModTypes.questFlushRegenSpeed);
    }
    public void ActivateTab()
    {
        UpdateTimers();
        // Rounds the stored crest amount to the nearest whole number, so 12.6 crests become 13.
        questCrests.amount = Convert.ToInt32(questCrests.amount);
        LoadQuests();
        UpdateXpBar();
        flushAmountText.text = GM.player.quester.flushes.ToString();

        // Opening the tab clears alert 1; alert 0, the claim alert, is handled by
        // CheckForNotification.
        questFeature.ClearAlert(1);
        UpdateTimeUntilResets();

        if(GM.player.settings.IsEnabled(SettingType.cheatsEnabled))
            resetQuestsButton.gameObject.SetActive(true);
        else
            resetQuestsButton.gameObject.SetActive(false);

        GM.GetGlobalModValue(GlobalModTypes.questFlushRegenSpeed);
    }

    /// <summary>
    /// Positive direction moves forward, any other value moves back. Pages wrap between 0 and
    /// totalUpgradePages inclusive, so from the last page forward returns to page 0.
    /// </summary>
    public void ChangeUpgradePage(int direction)
    {
        if (direction > 0)
        {
            if (currentUpgradePage == totalUpgradePages)
                currentUpgradePage = 0;
            else
                currentUpgradePage++;
        }     
        else
        {
            if(currentUpgradePage == 0)
                currentUpgradePage = totalUpgradePages;
            else
                currentUpgradePage--;
        }           

        ShowUpgradePanel();
    }


    /// <summary>
    /// Recomputes completion for every slot in all three tiers. A quest counts if it is at or above
    /// full completion and not yet turned in. A single such quest sets the quest alert and the
    /// marketplace menu alert; with none, only the quest alert is cleared.
    /// </summary>
    public bool CheckForNotification()
    {
        bool notice = false;

        foreach (QuestSlot slot in dailyQuestSlot)
        {
            slot.UpdateCompletionPercent();
            if (slot.completionPercent >= 1 && slot.quest.turnedIn == false)
                notice = true;
        }
            
        foreach (QuestSlot slot in weeklyQuestSlot)
        {
            slot.UpdateCompletionPercent();
            if (slot.completionPercent >= 1 && slot.quest.turnedIn == false)
                notice = true;
        }
            
        foreach (QuestSlot slot in monthlyQuestSlot)
        {
            slot.UpdateCompletionPercent();
            if (slot.completionPercent >= 1 && slot.quest.turnedIn == false)
                notice = true;
        }
        
        if (notice)
        {
            questFeature.AddAlert(0, "You have a quest that can be claimed!", 30f);
            GM.menuController.SetAlert(Feature.marketplace, 8);
        }
        else
            questFeature.ClearAlert(0);

        return notice;
    }
        
    public void FlushQuest()
    { 
        // Needs at least one flush charge; with zero the call does nothing.
        if (GM.player.quester.flushes < 1)
            return;

        GM.player.quester.flushes--;
        // The selected quest is removed from its own tier's list and a fresh quest is generated
        // for that same tier, so the tier keeps its count.
        switch (selectedTier)
        {
            case QuestTier.daily:
                GM.player.quester.dailyQuests.Remove(selectedQuest);
                break;
            case QuestTier.weekly:
                GM.player.quester.weeklyQuests.Remove(selectedQuest);
                break;
            case QuestTier.monthly:
                GM.player.quester.monthlyQuests.Remove(selectedQuest);
                break;
        }
        GM.GetGlobalModValue(GlobalModTypes.questRarity);
        GM.GetGlobalModValue(GlobalModTypes.questRequirements);
        GM.player.quester.GenerateQuest(selectedTier, GM);

        HideQuestDetails();
        ActivateTab();
    }

    public void HideQuestDetails()
    {
        CustomFunctions.HideObject(questDetailsPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        questerChat.text = "Greetings, I am Quester and this is my Fest.  Complete my quests to earn quest crests and spend those crests on upgrades and unlocking neat stuff!";
    }

    public void HideUpgradePanel()
    {
        CustomFunctions.HideObject(upgradePanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        questerChat.text = "Greetings, I am Quester and this is my Fest.  Complete my quests to earn quest crests and spend those crests on upgrades and unlocking neat stuff!";
    }

    public void LoadQuests()
    {
        // The quester fills its lists first, then each quest goes into the next slot in list
        // order. Slots past the end of a list are hidden, so a tier with 2 quests and 3 slots
        // hides the third.
        GM.player.quester.PopulateQuests(GM);
        int i = 0;
        foreach(Quest dQuest in GM.player.quester.dailyQuests)
        {            
            dailyQuestSlot[i].gameObject.SetActive(true);
            dailyQuestSlot[i].LoadQuest(dQuest);
            i++;
        }
        //disables empty quests
        for (; i < dailyQuestSlot.Length; i++)
            dailyQuestSlot[i].gameObject.SetActive(false);

        i = 0;
        foreach (Quest wQuest in GM.player.quester.weeklyQuests)
        {
            weeklyQuestSlot[i].gameObject.SetActive(true);
            weeklyQuestSlot[i].LoadQuest(wQuest);
            i++;
        }
        for (; i < weeklyQuestSlot.Length; i++)
            weeklyQuestSlot[i].gameObject.SetActive(false);
            

            i = 0;
        foreach (Quest mQuest in GM.player.quester.monthlyQuests)
        {
            monthlyQuestSlot[i].gameObject.SetActive(true);
            monthlyQuestSlot[i].LoadQuest(mQuest);
            i++;
        }
        for (; i < monthlyQuestSlot.Length; i++)
            monthlyQuestSlot[i].gameObject.SetActive(false);
    }

    public void LockQuestEquipment()
    {
        // The item found for the equipment quest is marked locked and removed from the slot.
        // Reopening the details then runs the equipment lookup again for the same quest.
        questItemSlot.item.locked = true;
        questItemSlot.ClearSlot();
        ShowQuestDetails(selectedQuest, selectedTier);
    }

    public void ResetAllQuests()
    {
        GM.player.quester.ResetDailyQuests(GM);
        GM.player.quester.ResetMonthlyQuests(GM);
        GM.player.quester.ResetWeeklyQuests(GM);
        LoadQuests();
    }

    /// <summary>
    /// Sets the selection used by TurnInQuest, FlushQuest and LockQuestEquipment, then fills the
    /// panel. The progress line is formatted by quest type, and the claim button is enabled only
    /// when currentProgress has reached progressRequired.
    /// </summary>
    public void ShowQuestDetails(Quest quest, QuestTier tier)
    {
        questerChat.text = "Oooooh, nice quest there, I am quite proud of that one.  You should complete it!";
        CustomFunctions.ShowObject(questDetailsPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        selectedQuest = quest;
        selectedTier = tier;

        detailsImage.sprite = quest.GetQuestSprite();
        detailsRarityImage.sprite = CustomFunctions.GetRaritySprite(selectedQuest.rarity);
        detailsDescText.text = quest.GetQuestDescription(GM);
        detailsRewardsText.text = quest.reward.ToString("n0");
        questItemSlot.gameObject.SetActive(false);
        switch (quest.type)
        {
            case QuestType.usable:
            case QuestType.material:
                string progressRequired = quest.currentProgress.ToString("n0");
                // The requirement is rounded up for display, so 12.3 shows as 13, which is the
                // amount TurnInQuest later consumes.
                detailsProgressText.text = progressRequired + " of " + Math.Ceiling(quest.progressRequired).ToString("n0"); 
                break;
            case QuestType.equipment:
                // Equipment progress is all or nothing: a matching item in the inventory sets
                // progress to 1, which is what lets the claim button turn on below.
                Item item = GM.inventoryMgr.GetEquipmentFromInventory(quest.typeID, quest.rarity);
                if(item != null)
                {
                    quest.currentProgress = 1;
                    detailsProgressText.text = "1 of 1";
                    questItemSlot.gameObject.SetActive(true);
                    questItemSlot.AddItem(item, false);
                    // The hint box shows only while this hint is not completed, and completing it
                    // right away keeps it from appearing again.
                    Hint quest1 = GM.player.GetHint(156782);
                    if(quest1.completed == false)
                    {
                        GM.GenerateHintBox(ArrowDirection.left, 71f, -201f, "This is the equipment that will be turned in for this quest.  By default, quests select the lowest rarity that matches the requirement.", "Look\nHere", 2300);
                        
                        quest1.CompleteHint();
                    }                      
                }
                else
                    detailsProgressText.text = "0 of 1";
                break;
            case QuestType.blessed:
            case QuestType.delay:
            case QuestType.storage:
                // Blessed, delay and storage quests track seconds, so both current and required
                // progress are shown as durations.
                detailsProgressText.text = DisplayConversions.FormatTime_D_H_M_S((float)quest.currentProgress, 3) + " of " + DisplayConversions.FormatTime_D_H_M_S((float)quest.progressRequired, 3);
                break;
            default:
                // Progress is capped at the requirement before display, so it never reads above "X
                // of X".
                if (quest.currentProgress > quest.progressRequired)
                    quest.currentProgress = quest.progressRequired;
                detailsProgressText.text = quest.currentProgress.ToString("n0") + " of " + Math.Ceiling(quest.progressRequired).ToString("n0");
                break;
                
        }
        // A quest that is turned in but still listed shows the complete marker and hides both
        // actions.
        if(quest.turnedIn)
        {
            completeImage.gameObject.SetActive(true);
            claimButton.gameObject.SetActive(false);
            flushButton.gameObject.SetActive(false);
        }
        else
        {
            completeImage.gameObject.SetActive(false);
            claimButton.gameObject.SetActive(true);
            flushButton.gameObject.SetActive(true);         
            if (GM.player.quester.flushes <= 0)
                flushButton.interactable = false;
            else
                flushButton.interactable = true;
            if (quest.currentProgress >= quest.progressRequired)
                claimButton.interactable = true;
            else
                claimButton.interactable = false;
        }
            
    }

    public void ShowUpgradePanel()
    {
        questerChat.text = "Look at all these awesome upgrades!  Don't you wonder how I am able to offer them?  Me too!  You better buy them before we figure out it isn't possible for me to have them!";
        CustomFunctions.ShowObject(upgradePanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        upgradePageText.text = "Page # " + (currentUpgradePage + 1).ToString();
        // Each page shows as many upgrades as there are slots. With 12 slots, page 1 skips the
        // first 12 entries and loads entries 12 to 23; slots left over on the last page are
        // emptied.
        int startingUpgrade = currentUpgradePage * questUpgradeSlots.Length;
        int counter = 0;
        int loadedUpgrades = 0;
        foreach (int upg in QuestUpgradeData.GetQuestUpgradeList())
        {
            if (loadedUpgrades >= questUpgradeSlots.Length)
                break;

            if(counter >= startingUpgrade)
            {
                questUpgradeSlots[loadedUpgrades].LoadSlot(GM.player.quester.GetQuestUpgrade(upg), QuestUpgradeData.GetQuestUpgradeData(upg));
                loadedUpgrades++;
            }
            counter++;
        }

        while(loadedUpgrades < questUpgradeSlots.Length)
        {
            questUpgradeSlots[loadedUpgrades].EmptySlot();
            loadedUpgrades++;
        }
    }

    public void TurnInQuest()
    {
        // Material and usable quests consume the rounded-up required quantity, so 12.3 needed
        // removes 13 items. If the player cannot afford it, the claim button is disabled and
        // nothing is paid.
        if (selectedQuest.type == QuestType.material || selectedQuest.type == QuestType.usable)
        {
            Item itemNeeded = new Item(selectedQuest.typeID, Convert.ToInt32(Math.Ceiling(selectedQuest.progressRequired)));
            if (!GM.player.CanAffordItem(itemNeeded, GM))
            {
                GM.PopUpBox("Insufficient Items", "You don't have enough of those to claim that quest!  " + RandGen.GetRejection(), 3, Feature.quests, "Icons/UI/exclamation");
                claimButton.interactable = false;
                return;
            }
            else
            {
                if (selectedQuest.type == QuestType.usable)
                    GM.inventoryMgr.DestroyConsumable(itemNeeded.id, itemNeeded.quantity, Feature.quests);
                if (selectedQuest.type == QuestType.material)
                    GM.inventoryMgr.DestroyMaterial(itemNeeded.id, itemNeeded.quantity, Feature.quests);
            }
        }
        else if (selectedQuest.type == QuestType.equipment)
        {
            // Equipment quests remove the item found by the same lookup the details panel used.
            // Other quest types skip item checks and go straight to the reward.
            Item equipmentNeeded = GM.inventoryMgr.GetEquipmentFromInventory(selectedQuest.typeID, selectedQuest.rarity);
            if (equipmentNeeded == null)
            {
                GM.PopUpBox("Insufficient Items", "You don't have a piece of equipment that fulfills this quest!  " + RandGen.GetRejection(), 3, Feature.quests, "Icons/UI/exclamation");
                claimButton.interactable = false;
                return;
            }
            else
                GM.inventoryMgr.RemoveItem(equipmentNeeded, false, false);
        }

        double extraReward = 0;
        // A modifier of 1 gives a chance of 0, and 1.25 gives 1 - 0.8 = 0.2, a 20% chance of one
        // bonus crest.
        double extraChance = 1 - 1 / GM.GetGlobalModValue(GlobalModTypes.questExtraRewardsChance);

        if (CustomFunctions.GetRandomNumber(0, 1) < extraChance)
        {
            extraReward = 1;
        }

        //player takes reward
        GM.player.GainResource(ResourceType.QuestCrest, selectedQuest.reward + extraReward, GM, false, false);
        GM.player.quester.metrics.UpdateMetric(MetricType.completions, 1);
        // Feature XP is 100 times the crest reward without the bonus, so a 3-crest quest gives 300
        // XP.
        GM.questMgr.questFeature.GainXP(selectedQuest.reward * 100, GM);
        selectedQuest.turnedIn = true;


        //quest regen step
        double regenChance = 1 - 1 / GM.GetGlobalModValue(GlobalModTypes.questNewGenChance);

        if (regenChance > CustomFunctions.GetRandomNumberNonScum(GM, 0, 1))
        {
            GM.GetGlobalModValue(GlobalModTypes.questRarity);
            GM.GetGlobalModValue(GlobalModTypes.questRequirements);
           
            switch (selectedTier)
            {
                case QuestTier.daily:
                    GM.player.quester.dailyQuests.Remove(selectedQuest);
                    GM.player.quester.GenerateQuest(QuestTier.daily, GM);
                    break;
                case QuestTier.weekly:
                    GM.player.quester.weeklyQuests.Remove(selectedQuest);
                    GM.player.quester.GenerateQuest(QuestTier.weekly, GM);
                    break;
                case QuestTier.monthly:
                    GM.player.quester.monthlyQuests.Remove(selectedQuest);
                    GM.player.quester.GenerateQuest(QuestTier.monthly, GM);
                    break;
            }
            GM.PopUpBox("New Quest Generated", "That completed quest was insto-regenerated into a new quest!  " + RandGen.GetCongrats(), 2, Feature.quests, "Icons/UI/exclamation");
        }
        
        ActivateTab();
        HideQuestDetails();
        // Just under the 60-second period, so the claim alert is checked again within about 0.2
        // seconds of running time.
        completionChecktickTime = 59.8f;
        GM.cheevMgr.CheckCheevProgress(250, 0);
    }

    public void UpdateTimers()
    {
        // Seconds until the next epoch day boundary plus 300, so resets show as five minutes past
        // midnight. At 3,600 seconds into the day this gives 86,400 - 3,600 + 300 = 83,100.
        float timeToNextDay = (float)((GM.currentEpochDay + 1) * 86400 - GM.gameEpochTime + 300);
        dailyResetText.text = DisplayConversions.FormatTime_D_H_M_S(timeToNextDay, 2);
        // Weekly and monthly countdowns add whole days from UpdateTimeUntilResets to the time left
        // today.
        weeklyResetText.text = DisplayConversions.FormatTime_D_H_M_S(timeToNextDay + (float)(daysUntilNextWeek * 86400f), 2);
        monthlyResetText.text = DisplayConversions.FormatTime_D_H_M_S((float)(daysUntilNextMonth * 86400f) + timeToNextDay, 2);
        flushRegenText.text = DisplayConversions.FormatTime_D_H_M_S(GM.player.quester.GetEffectiveFlushTime(GM), 2);
    }

    public void UpdateTimeUntilResets()
    {
        // The game epoch time is read as a UTC date.
        DateTimeOffset date = DateTimeOffset.FromUnixTimeSeconds((long)GM.gameEpochTime);
        // DayOfWeek counts Sunday as 0, so this is 6 on Sunday and 0 on Saturday, making the week
        // end after Saturday.
        daysUntilNextWeek = 6 - ((int)date.DayOfWeek);
        // Days left after today in the calendar month, so the 30th of a 31-day month gives 1.
        daysUntilNextMonth = (int)(DateTime.DaysInMonth(date.Year, date.Month) - date.Day);
    }

    public void UpdateXpBar()
    {
        questXpBar.value = (float)questFeature.GetXpPercentage();
        questXpText.text = questFeature.GetXpString();
        questLevelText.text = questFeature.level.ToString("n0");
    }

    public void UpgradeUpgrade(QuestUpgrade upg, QuestUpgradeData data)
    {
        // Crests are spent and the upgrade levelled only if the balance covers the cost; the panel
        // is redrawn so the new level and cost show. Otherwise a pop-up explains and nothing
        // changes.
        double cost = upg.GetUpgradeCost(data);
        if(questCrests.amount >= cost)
        {
            questCrests.Spend(cost);
            upg.LevelUp(data, GM);
            ShowUpgradePanel();
            return;
        }

        GM.PopUpBox("You Can't Afford That", "You don't have enough crests for that upgrade!  " + RandGen.GetRejection(), 3, Feature.quests, "Icons/UI/exclamation");
    }
}
