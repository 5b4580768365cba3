/*
 * Tests Quester's Fest, the dragon-mullet store and achievements by calling the handlers behind
 * their buttons and slots. Quests of a wanted type come from the game's own GenerateQuest, rolled
 * again and again with other types discarded. LoadQuests then puts the result on the board so its
 * QuestSlot can be clicked. Time passes through EngineHost.Run or through ReloadThroughTitle,
 * which saves, waits on the title screen and loads a new GameManager. Tests therefore keep the
 * returned GM and re-read anything they held from the old one. Achievement checks read tier
 * progress from player.achievements by group id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Quester's Fest (quest board, claims, flushes, upgrades), the dragon-mullet store, achievements.
public class QuestsStoreAchievementsTests
{
    // The marketplace as its finished building opens it (quests and achievements with it), Quester's Fest on screen.
    static GameManager QuestsOpen(string name)
    {
        GameManager GM = Play.NewGame(name);
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.marketplaceMgr.UnlockMarket();
        // Opens the quests stall right after the unlock, so its board and slots are built.
        GM.marketplaceMgr.OpenStore("quests");
        return GM;
    }

    // A daily quest of the wanted type, rolled by the game's own generator, and the board slot that shows it.
    static QuestSlot DailySlotWith(GameManager GM, QuestType type)
    {
        Quest quest = null;
        // Up to 2000 rolls. Each roll of another type is taken back out of dailyQuests, so only
        // the wanted quest joins the board. If that type never comes up, Assert.NotNull fails the
        // test.
        for (int i = 0; i < 2000 && quest == null; i++)
        {
            Quest rolled = GM.player.quester.GenerateQuest(QuestTier.daily, GM);
            if (rolled.type == type) quest = rolled;
            else GM.player.quester.dailyQuests.Remove(rolled);
        }
        Assert.NotNull(quest);
        // The slots are rebuilt from the quest lists, so one of them now shows the new quest.
        GM.questMgr.LoadQuests();
        return GM.questMgr.dailyQuestSlot.First(s => s.quest == quest);
    }

    // A generated daily on the board, other than a kill quest: before any overworld is completed, those may name map 0's enemy.
    static QuestSlot GeneratedDaily(GameManager GM) =>
        GM.questMgr.dailyQuestSlot.Skip(1).FirstOrDefault(s => s.gameObject.activeSelf && s.quest.type != QuestType.kill) ?? DailySlotWith(GM, QuestType.crit);

    /// <summary>
    /// Each rolled quest is removed at once, leaving the board as it was. Only the types are kept,
    /// to check which types can come up.
    /// </summary>
    static List<QuestType> Roll(GameManager GM, int count)
    {
        List<QuestType> types = new List<QuestType>();
        for (int i = 0; i < count; i++)
        {
            Quest q = GM.player.quester.GenerateQuest(QuestTier.daily, GM);
            GM.player.quester.dailyQuests.Remove(q);
            types.Add(q.type);
        }
        return types;
    }

    [Fact]
    public void QuestBoardIsGeneratedForUnlockedFeaturesAndProgressesFromPlay()
    {
        GameManager GM = QuestsOpen("Quester");
        Quester Q = GM.player.quester;

        // A fresh board holds three dailies with login first, two weeklies and one monthly. Slot 3
        // is hidden because there is no fourth daily.
        Assert.Equal(3, Q.dailyQuests.Count);
        Assert.Equal(QuestType.login, Q.dailyQuests[0].type);
        Assert.Equal(2, Q.weeklyQuests.Count);
        Assert.Single(Q.monthlyQuests);
        Assert.Same(Q.dailyQuests[1], GM.questMgr.dailyQuestSlot[1].quest);
        Assert.False(GM.questMgr.dailyQuestSlot[3].gameObject.activeSelf);

        QuestType[] blacksmithing = { QuestType.salvage, QuestType.craft, QuestType.enhance, QuestType.reroll, QuestType.fuse };
        // Until blacksmithing is unlocked, 600 rolls bring none of its types, nor donate or
        // disposal. Once it is unlocked, salvage turns up within 600.
        Assert.DoesNotContain(Roll(GM, 600), t => blacksmithing.Contains(t) || t == QuestType.donate || t == QuestType.disposal);
        GM.player.blacksmith.UnlockBlacksmithFeature(GM);
        Assert.Contains(QuestType.salvage, Roll(GM, 600));

        Quest res = DailySlotWith(GM, QuestType.resource).quest;
        // A resource quest's typeID is the ResourceType it counts. Its progress equals the amount
        // GainResource reports, which only needs to be positive.
        double gained = GM.player.GainResource((ResourceType)res.typeID, 5, GM);
        Assert.True(gained > 0);
        Assert.Equal(gained, res.currentProgress);

        Quest any = DailySlotWith(GM, QuestType.killAny).quest;
        Quest kill = null;
        while (kill == null || kill.typeID == 0) kill = DailySlotWith(GM, QuestType.kill).quest;
        GM.ChangeTabs(GM.exploreGroup);
        GM.mapSelectionMgr.mapPage = 1;
        GM.mapSelectionMgr.DisplayMapNodePage();
        // Selects node 0 on map page 1 as an overworld map and starts exploring it.
        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
        GM.adventureMgr.ExploreMapButtonClick();
        // Runs 0.2-second steps until the kill quest reaches 1, closing any plot box that opens
        // along the way.
        for (int t = 0; t < 15000 && kill.currentProgress < 1; t++) // up to 50 minutes of battles, plot boxes closed
        {
            EngineHost.Run(0.2f);
            if (GM.plotBoxOpen) EngineHost.Find<PlotPanel>().CloseBox();
        }
        Assert.Equal(1, kill.currentProgress);
        // The killAny quest must have counted at least one kill by then.
        Assert.True(any.currentProgress >= 1);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ANewDayReplacesTheDailyQuests()
    {
        GameManager GM = QuestsOpen("Daily");
        // The login quest is turned in first, so the reload shows that a turned-in daily is
        // replaced too.
        GM.questMgr.dailyQuestSlot[0].ShowQuestDetails();
        GM.questMgr.TurnInQuest();
        Assert.True(GM.player.quester.dailyQuests[0].turnedIn);
        int day = GM.currentEpochDay;

        // 86400 seconds on the title screen is one day, so the loaded game sits on the next epoch
        // day.
        GameManager loaded = GM.ReloadThroughTitle(86400);

        Quester Q = loaded.player.quester;
        Assert.Equal(day + 1, loaded.currentEpochDay);
        Assert.Equal(3, Q.dailyQuests.Count);
        Assert.Equal(QuestType.login, Q.dailyQuests[0].type);
        Assert.False(Q.dailyQuests[0].turnedIn);
        Assert.True(Q.metrics.GetMetricValue(MetricType.incomplete) >= 2); // the two dailies left undone
        Assert.Equal(2, Q.weeklyQuests.Count);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TurningInQuestsConsumesTheirItemsAndPaysCrestsAndXp()
    {
        GameManager GM = QuestsOpen("Claimer");
        Resource crests = GM.player.GetResource(ResourceType.QuestCrest);
        GameFeature quests = GM.player.GetFeature(Feature.quests);

        GM.questMgr.dailyQuestSlot[0].ShowQuestDetails();
        Assert.True(GM.questMgr.claimButton.interactable);
        GM.questMgr.TurnInQuest();
        Assert.True(GM.player.quester.dailyQuests[0].turnedIn);
        // The login quest pays 1 or 2 crests. Its XP may level the feature, so either level or XP
        // is accepted.
        Assert.InRange(crests.amount, 1, 2);
        Assert.True(quests.level > 0 || quests.XP > 0);
        Assert.Equal(1, GM.player.quester.metrics.GetMetricValue(MetricType.completions));
        // Achievement group 250 also counts this completion.
        Assert.Equal(1, GM.player.achievements.Find(a => a.id == 250).achievements[0].completionProgress);

        QuestSlot slot = DailySlotWith(GM, QuestType.material);
        Quest mat = slot.quest;
        // progressRequired is how many of the material the quest takes.
        int needed = (int)mat.progressRequired;
        slot.ShowQuestDetails();
        Assert.False(GM.questMgr.claimButton.interactable);
        double crestsBefore = crests.amount;
        GM.questMgr.TurnInQuest(); // refused: none of those materials yet
        Assert.False(mat.turnedIn);
        Assert.Equal(crestsBefore, crests.amount);

        // Two more than needed are given, so the remainder shows only the required count is
        // consumed: for example, 5 needed and 7 given leaves 2.
        GM.inventoryMgr.GainItem(new Item(mat.typeID, needed + 2));
        slot.ShowQuestDetails();
        Assert.True(GM.questMgr.claimButton.interactable);
        GM.questMgr.TurnInQuest();
        Assert.True(mat.turnedIn);
        Assert.Equal(2, GM.inventoryMgr.GetItemCountFromInventory(mat.typeID, ItemType.material));
        Assert.True(crests.amount >= crestsBefore + mat.reward);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LockedEquipmentIsKeptWhenAnEquipmentQuestIsTurnedIn()
    {
        GameManager GM = QuestsOpen("Locker");
        QuestSlot slot = DailySlotWith(GM, QuestType.equipment);
        int id = slot.quest.typeID;
        GM.inventoryMgr.GainItem(new Equipment(id, GM, 1));
        // Two pieces with the quest's equipment id, so one can be locked and the other handed in.
        GM.inventoryMgr.GainItem(new Equipment(id, GM, 1));

        slot.ShowQuestDetails();
        Item offered = GM.questMgr.questItemSlot.item;
        Assert.True(GM.questMgr.claimButton.interactable);
        // Locking the offered piece makes the slot switch to the other piece.
        GM.questMgr.LockQuestEquipment();
        Assert.True(offered.locked);
        Assert.NotSame(offered, GM.questMgr.questItemSlot.item);

        GM.questMgr.TurnInQuest();
        Assert.True(slot.quest.turnedIn);
        // Only the locked piece of that id is left, so the other one was handed in.
        Assert.Same(offered, Assert.Single(GM.player.inv.equipment, e => e.id == id));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void FlushesEarnedOverTimeRerollAQuestAndCrestsBuyUpgrades()
    {
        GameManager GM = QuestsOpen("Flusher");
        Quester Q = GM.player.quester;
        // A board daily other than login or kill, so a flush can replace it.
        QuestSlot slot = GeneratedDaily(GM);
        slot.ShowQuestDetails();
        // With no flushes the button is disabled, and FlushQuest leaves the quest on the board.
        Assert.False(GM.questMgr.flushButton.interactable);
        Quest kept = slot.quest;
        GM.questMgr.FlushQuest(); // refused: no flush yet
        Assert.Contains(kept, Q.dailyQuests);

        for (int i = 0; i < 3; i++) // a flush takes a day and a half; each return awards up to 12h
        {
            // Each reload returns a new GameManager, so GM is replaced every time.
            // CloseOfflineProgress dismisses the offline-progress screen that the return shows.
            GM = GM.ReloadThroughTitle(43200);
            GM.CloseOfflineProgress();
        }
        EngineHost.Run(2);
        // Q is re-read from the reloaded player after two seconds of ticks.
        Q = GM.player.quester;
        Assert.Equal(1, Q.flushes);

        // The loaded game reopens the quests stall, and a slot is picked again because the board
        // came back with new objects.
        GM.marketplaceMgr.OpenStore("quests");
        slot = GeneratedDaily(GM);
        Quest flushed = slot.quest;
        int count = Q.dailyQuests.Count;
        slot.ShowQuestDetails();
        Assert.True(GM.questMgr.flushButton.interactable);
        GM.questMgr.FlushQuest();
        Assert.DoesNotContain(flushed, Q.dailyQuests);
        // A flush swaps the quest for another, keeps the board's size and uses up the one flush.
        Assert.Equal(count, Q.dailyQuests.Count);
        Assert.Equal(0, Q.flushes);

        GM.questMgr.dailyQuestSlot[0].ShowQuestDetails();
        // Turning in the login quest supplies crests to spend on upgrades.
        GM.questMgr.TurnInQuest();
        Resource crests = GM.player.GetResource(ResourceType.QuestCrest);
        double before = crests.amount;
        GM.questMgr.ShowUpgradePanel();
        QuestUpgradeSlot speed = GM.questMgr.questUpgradeSlots.First(s => s.questUpgradeData?.id == 20);
        // Upgrade 20 costs 1 crest and rises to level 1.
        speed.Upgrade();
        Assert.Equal(1, Q.GetQuestUpgrade(20).level);
        Assert.Equal(before - 1, crests.amount);

        QuestUpgradeSlot daily = GM.questMgr.questUpgradeSlots.First(s => s.questUpgradeData?.id == 1);
        daily.Upgrade(); // refused: costs 5 crests
        Assert.Equal(0, Q.GetQuestUpgrade(1).level);
        Assert.Equal(before - 1, crests.amount);
        Assert.Empty(EngineHost.Errors);
    }

    static GameManager StoreOpen(string name)
    {
        GameManager GM = Play.NewGame(name);
        EngineHost.Find<PlotPanel>().CloseBox();
        // The fortress is unlocked before the store is shown. A game set up this way holds 1
        // dragon mullet, as StoreRefuses checks.
        GM.player.fortress.UnlockFortress(GM);
        GM.purchaseMgr.ShowDragonMulletStore();
        return GM;
    }

    /// <summary>
    /// Takes the first active PurchaseBox in the container that matches, skipping hidden boxes.
    /// </summary>
    static PurchaseBox Box(GameObject container, System.Func<PurchaseBox, bool> which) =>
        container.GetComponentsInChildren<PurchaseBox>().First(b => b.gameObject.activeSelf && which(b));

    /// <summary>
    /// Sums the quantity of every special-inventory stack with that id.
    /// </summary>
    static int Specials(GameManager GM, int id) => GM.player.inv.special.Where(i => i.id == id).Sum(i => i.quantity);

    [Fact]
    public void DragonMulletStoreSellsAnUnlockThenAUsable()
    {
        GameManager GM = StoreOpen("Buyer");
        PurchaseManager P = GM.purchaseMgr;
        Resource dms = GM.player.GetResource(ResourceType.mullets6);
        // 1 + 20 = 21 dragon mullets. Purchase 115 costs 5, leaving 16, and the adventure boost
        // costs 5 more, leaving 11.
        GM.player.GainResource(ResourceType.mullets6, 20, GM);
        Assert.True(P.dragonMulletStore.activeSelf);

        P.SwitchTab(2);
        Assert.True(P.unlocksPanel.gameObject.activeSelf);
        Box(P.unlocksBoxContainer, b => b.purchaseData.id == 115).OneTimePurchase(); // equipment slots, 5
        Assert.True(P.dragonMulletStoreConfirmationWindow.activeSelf);
        P.ConfirmPurchaseButtonPressed();
        Assert.Equal(1, GM.player.GetPurchase(115).purchased);
        Assert.Equal(26, GM.inventoryMgr.invEquipSize);
        Assert.Equal(16, dms.amount);

        P.SwitchTab(0);
        // After ChangePage(1) the usables remain on their single page.
        P.ChangePage(1);
        Assert.Equal("Page 1 of 1", P.pageText.text);
        Box(P.usablesBoxContainer, b => b.itemData.id == 1000000).ItemPurchase(); // adventure boost, 5
        Assert.Equal("Adventure Boost (1h)", P.confirmationPurchaseText.text);
        P.ConfirmPurchaseButtonPressed();
        Assert.Equal(1, Specials(GM, 1000000));
        // Buying the usable leaves the earlier unlock as it was.
        Assert.Equal(1, GM.player.GetPurchase(115).purchased);
        Assert.Equal(11, dms.amount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void StoreRefusesWithoutDragonMulletsAndBuysAtOnceWithoutConfirmation()
    {
        GameManager GM = StoreOpen("Broke");
        PurchaseManager P = GM.purchaseMgr;
        Resource dms = GM.player.GetResource(ResourceType.mullets6);
        Assert.Equal(1, dms.amount);

        // With 1 dragon mullet, neither the 5-cost usable nor unlock 115 goes through, even when
        // confirmed, and the balance stays at 1.
        Box(P.usablesBoxContainer, b => b.itemData.id == 1000000).ItemPurchase();
        P.ConfirmPurchaseButtonPressed();
        Assert.Equal(0, Specials(GM, 1000000));
        P.SwitchTab(2);
        Box(P.unlocksBoxContainer, b => b.purchaseData.id == 115).OneTimePurchase();
        P.ConfirmPurchaseButtonPressed();
        Assert.Equal(0, GM.player.GetPurchase(115).purchased);
        Assert.Equal(1, dms.amount);

        // Turning the confirmation toggle off makes the next ItemPurchase buy at once with no
        // window. With 4 added, that purchase spends all 5.
        P.ToggleDMstoreConfirmationWindow();
        Assert.False(P.DMstoreConfToggle.isOn);
        P.HideConfirmationBox();
        GM.player.GainResource(ResourceType.mullets6, 4, GM);
        P.SwitchTab(0);
        Box(P.usablesBoxContainer, b => b.itemData.id == 1000000).ItemPurchase();
        Assert.False(P.dragonMulletStoreConfirmationWindow.activeSelf);
        Assert.Equal(1, Specials(GM, 1000000));
        Assert.Equal(0, dms.amount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PlayTimeCompletesAnAchievementTierWithItsReward()
    {
        GameManager GM = Play.NewGame("Idler");
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.marketplaceMgr.UnlockMarket();
        Resource dms = GM.player.GetResource(ResourceType.mullets6);
        Assert.Equal("1 / 3", GM.cheevMgr.pageText.text);
        Assert.StartsWith("0 of ", GM.cheevMgr.summaryText.text);

        // 3650 seconds covers the twelve five-minute stretches, 3600 seconds, with 50 to spare.
        EngineHost.Run(3650); // "Idle Hands": twelve five-minute stretches

        AchievementGroup idle = GM.player.achievements.Find(a => a.id == 1);
        Assert.True(idle.GetCheevTier(1).completed > 0);
        Assert.Equal(1, idle.HowManyComplete());
        // The tier's reward brings dragon mullets to 2.
        Assert.Equal(2, dms.amount);
        // Group 999999 advances to 1 alongside the first completed tier.
        Assert.Equal(1, GM.player.achievements.Find(a => a.id == 999999).achievements[0].completionProgress);
        Assert.StartsWith("1 of ", GM.cheevMgr.summaryText.text);
        // The summary moves from 0 to 1 completed, and paging moves the page text from 1 / 3 to 2
        // / 3.
        GM.cheevMgr.ChangePage(1);
        Assert.Equal("2 / 3", GM.cheevMgr.pageText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BestValueAchievementKeepsItsBestAndPaysATierOnce()
    {
        GameManager GM = Play.NewGame("Hitter");
        EngineHost.Find<PlotPanel>().CloseBox();
        Resource dms = GM.player.GetResource(ResourceType.mullets6);

        // A first report of 150 completes a tier and pays one dragon mullet. Later, lower reports
        // of 40 and 120 leave tier 2 at the best value, 150, and pay nothing more.
        GM.cheevMgr.CheckCheevProgress(640, 150); // a hero's damage per second in a battle, as combat reports it
        AchievementGroup dps = GM.player.achievements.Find(a => a.id == 640);
        Assert.Equal(1, dps.HowManyComplete());
        Assert.Equal(2, dms.amount);

        GM.cheevMgr.CheckCheevProgress(640, 40);
        GM.cheevMgr.CheckCheevProgress(640, 120);
        Assert.Equal(150, dps.GetCheevTier(2).completionProgress);
        Assert.Equal(1, dps.HowManyComplete());
        Assert.Equal(2, dms.amount);
    }

    [Fact]
    public void ApothecaryStorageUpkeepCountsTowardTheUpkeepGroupOnly()
    {
        GameManager GM = Play.NewGame("Keeper");
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.marketplaceMgr.UnlockMarket();
        GM.player.GetFeature(Feature.apothecary).Unlock(GM);
        GM.apothecaryMgr.SetupOnStartup();

        EngineHost.Run(301); // one storage upkeep and payday (ApothecaryManager.Update), nothing stored
        // Groups 5210 and 5140 each advance by 1 from that one upkeep, while 5190 stays at 0.
        // 5210's description is checked to mention upkeep.
        Assert.Equal(1, GM.player.achievements.Find(a => a.id == 5210).GetCheevTier(1).completionProgress);
        Assert.Contains("upkeep", GM.GetAchievementData(5210).achievementData[0].description);
        Assert.Equal(0, GM.player.achievements.Find(a => a.id == 5190).GetCheevTier(1).completionProgress);
        Assert.Equal(1, GM.player.achievements.Find(a => a.id == 5140).GetCheevTier(1).completionProgress);
    }
}
