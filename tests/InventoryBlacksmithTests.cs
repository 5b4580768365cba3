/*
 * Exercises inventory, equipment, the adventure bag and the blacksmith by calling the same handler
 * methods the UI buttons call, then checking the player's lists, resources and UI state. NewGame
 * starts a game and closes its opening plot box, and Drop adds equipment as adventure loot.
 * BlacksmithGame builds on that: it unlocks the fortress, builds building slot 20, waits for the
 * blacksmith feature to unlock, grants XP and buys the listed upgrade nodes. RunPlaying advances
 * engine time in half-second steps until a deadline or a condition, so queued crafts, fusions and
 * battles can finish. Every test ends by asserting that the engine logged no errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Inventory, equipment, the adventure bag and the blacksmith, through the handlers a click calls.
public class InventoryBlacksmithTests
{
    /// <summary>
    /// Closes the plot box Play.NewGame leaves open, so the engine time later tests run is not
    /// paused.
    /// </summary>
    static GameManager NewGame()
    {
        GameManager GM = Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        return GM;
    }

    // runs game time, closing each plot box that pauses the game
    static void RunPlaying(GameManager GM, float seconds, Func<bool> until = null)
    {
        // The condition is checked before each step, so one that already holds runs no time, and
        // seconds is only an upper bound: 2 seconds is at most four 0.5 s steps.
        for (float t = 0; t < seconds && (until == null || !until()); t += 0.5f)
        {
            EngineHost.Run(0.5f);
            // A box opened during a step would pause the game, and the remaining steps would
            // advance nothing.
            if (GM.plotBoxOpen) EngineHost.Find<PlotPanel>().CloseBox();
        }
    }

    // an equipment dropped in battle, as the loot rolls it
    static Equipment Drop(GameManager GM, int id, double level = 1)
    {
        Equipment equip = new Equipment(id, GM, level);
        // Goes through GainItem with Feature.adventure like any other drop, so the full-inventory
        // and auto-salvage rules tested below apply to it too.
        GM.inventoryMgr.GainItem(equip, false, Feature.adventure);
        return equip;
    }

    static double Res(GameManager GM, ResourceType type) => GM.player.GetResource(type).amount;

    /// <summary>
    /// Returns each matching stack's quantity in list order, so a split gain can be checked
    /// exactly: 30 + 30 of one item reads { 50, 10 }.
    /// </summary>
    static int[] Stacks(System.Collections.Generic.List<Item> items, int id) => items.Where(i => i.id == id).Select(i => i.quantity).ToArray();

    // the Blacksmithery built in the fortress, the blacksmith levelled, and the upgrade tree bought in tree order
    static GameManager BlacksmithGame(params (int id, int levels)[] nodes)
    {
        GameManager GM = NewGame();
        GM.player.fortress.UnlockFortress(GM);
        // Runs two seconds after the fortress unlocks, closing any plot box it opened before
        // building starts.
        RunPlaying(GM, 2);
        // Pays for the construction that follows.
        GM.player.GainResource(ResourceType.mullets, 500, GM);
        GM.fortressMgr.GetBuildingSlot(20).UnlockBuilding();
        GM.fortressMgr.GetBuildingSlot(20).PressManageButton();
        GM.fortressMgr.StartConstruction();
        // Waits up to 200 seconds for the building to finish; the assertion after it fails if that
        // time ran out first.
        RunPlaying(GM, 200, () => GM.player.GetFeature(Feature.blacksmith).unlocked);
        Assert.True(GM.player.GetFeature(Feature.blacksmith).unlocked);
        // The large XP grant provides the upgrade points that the node purchases below spend.
        GM.player.GetFeature(Feature.blacksmith).GainXP(2000000, GM);
        GM.ChangeTabs(GM.blacksmithGroup);
        BlacksmithMgr bm = GM.blacksmithMgr;
        // Switches to the mode whose featureUpgradeNodes are bought below.
        bm.ChangeMode(2);
        foreach ((int id, int levels) in nodes)
            for (int i = 0; i < levels; i++)
            {
                // Each level is one confirmation request followed by ConfirmAction. First throws
                // if the tree has no node with that id.
                bm.featureUpgradeNodes.First(n => n.upgradeID == id).UpgradeConfirmation();
                bm.ConfirmAction();
            }
        return GM;
    }

    /// <summary>
    /// The node path every blacksmith test buys before its own extra nodes; (300, 2) buys node 300
    /// twice.
    /// </summary>
    static readonly (int, int)[] toCrafting = { (100, 1), (200, 1), (300, 2), (400, 1), (600, 1) };

    [Fact]
    public void EquippingFromTheInventoryChangesTheHerosEquipmentAndStats()
    {
        GameManager GM = NewGame();
        Inventory inv = GM.inventoryMgr;
        Hero hero = GM.player.heroes[0];
        // Both pieces are legs, so equipping the second must displace the first.
        Equipment greaves = Drop(GM, 104), trousers = Drop(GM, 121); // legs: Turdtorial Greaves, Slime Trousers
        inv.ShowInventory(hero);
        double agility = hero.GetStat(Stats.agility).calculatedValue;
        // The greaves were dropped first, so they sit in inventory slot 0.
        InventorySlot slot = GM.inventoryUI.equipSlots[0];
        Assert.Same(greaves, slot.item);

        slot.UseItem(); // the first click compares
        Assert.Same(greaves, inv.currentCompareEquip);
        // The comparison panel shows a positive agility change for the greaves against the empty
        // leg slot.
        Assert.StartsWith("+", inv.newAgi.text);
        Assert.Null(hero.GetEquipped(GM, EquipSlot.legs));
        slot.UseItem(); // the second equips
        Assert.Same(greaves, hero.GetEquipped(GM, EquipSlot.legs));
        // Equipping takes the piece out of the inventory list.
        Assert.DoesNotContain(greaves, GM.player.inv.equipment);
        double withGreaves = hero.GetStat(Stats.agility).calculatedValue;
        Assert.True(withGreaves > agility);

        inv.ShowCurrentCompareEquip(trousers);
        // Two calls match two clicks: the first compares and the second equips.
        inv.ShowCurrentCompareEquip(trousers); // replaces the greaves, which go back to the inventory
        Assert.Same(trousers, hero.GetEquipped(GM, EquipSlot.legs));
        Assert.Contains(greaves, GM.player.inv.equipment);

        inv.UnequipButtonPressed(trousers.GetData());
        Assert.Null(hero.GetEquipped(GM, EquipSlot.legs));
        // After unequipping, both the greaves and the trousers are back in the inventory.
        Assert.Equal(2, GM.player.inv.equipment.Count);
        // Agility returns to the value read before anything was equipped, to six decimal places.
        Assert.Equal(agility, hero.GetStat(Stats.agility).calculatedValue, 6);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GainedItemsStackAndTheSlotsUseLockTrashAndStoreThem()
    {
        GameManager GM = NewGame();
        Inventory inv = GM.inventoryMgr;
        GM.ChangeTabs(GM.inventoryGroup);
        inv.GainItem(new Item(1000, 30), false, Feature.adventure);
        inv.GainItem(new Item(1000, 30), false, Feature.adventure);
        // 30 + 30 = 60 fills a 50 stack and opens a second stack of 10.
        Assert.Equal(new[] { 50, 10 }, Stacks(GM.player.inv.consumables, 1000)); // a stack holds 50
        inv.GainItem(new Item(10100, 150), false, Feature.adventure);
        // 150 becomes 100 + 50, because materials stack to 100.
        Assert.Equal(new[] { 100, 50 }, Stacks(GM.player.inv.materials, 10100)); // materials 100

        // Slot 0 holds the 50 stack. Using it moves 20 into the bag, leaving 30 + 10 = 40 in the
        // inventory.
        GM.inventoryUI.consumableSlots[0].UseItem(); // a usable goes to the adventure bag
        Assert.Equal(new[] { 20 }, Stacks(GM.player.inv.advBag, 1000));
        Assert.Equal(40, inv.GetItemCountFromInventory(1000, ItemType.consumable));

        GM.player.GainResource(ResourceType.mullets6, 10, GM); // dragon mullets, as maps award them, spent in their store
        GM.purchaseMgr.ShowRepeatableConfirmationBox(ItemDB.GetItemData(1000000));
        // The purchase waits for a confirmation only when the confirmation-box setting is on.
        if (GM.player.settings.IsEnabled(SettingType.mulleteriaConfBox)) GM.purchaseMgr.ConfirmPurchaseButtonPressed();
        // The purchase costs 4 of the 10 dragon mullets.
        Assert.Equal(6, Res(GM, ResourceType.mullets6));
        float boost = GM.player.settings.advBoostTimeLeft;
        inv.SwitchToSpecialPanel();
        GM.inventoryUI.specialSlots[0].UseItem();
        // Selecting the special item, then using it, adds 3600 to the adventure boost time and
        // uses up the item.
        inv.UseSpecialItem();
        Assert.Equal(3600, GM.player.settings.advBoostTimeLeft - boost, 1);
        Assert.Empty(GM.player.inv.special);

        Equipment equip = Drop(GM, 101);
        InventorySlot equipSlot = GM.inventoryUI.equipSlots[0];
        equipSlot.LockOrUnlockItem();
        Assert.True(equip.locked);
        Assert.True(equipSlot.lockImage.gameObject.activeSelf);
        // TrashItem removes the piece even though it was just locked.
        equipSlot.TrashItem();
        Assert.Empty(GM.player.inv.equipment);

        // The market is unlocked and credits are granted before storage mode opens.
        GM.marketplaceMgr.UnlockMarket();
        GM.player.GetResource(ResourceType.marketCredits).Gain(100, GM);
        GM.apothecaryMgr.EnterStorageMode();
        InventorySlot storageSlot = GM.apothecaryMgr.inventoryStorageDisplayBoxes[0];
        // Storage slot 0 shows the 30 stack, and all 30 move to storage, leaving the 10 stack in
        // the inventory.
        storageSlot.QuickFunction(); // the whole stack goes to storage
        Assert.Equal(new[] { 10 }, Stacks(GM.player.inv.consumables, 1000));
        Assert.Equal(30, GM.player.apothecary.storage.Where(s => s.itemID == 1000).Sum(s => s.quantity));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AFullInventoryDropsWithAnAlertAndAutoSalvageAndAutoDonateTakeDrops()
    {
        GameManager GM = NewGame();
        Inventory inv = GM.inventoryMgr;
        // Fills every equipment slot, cycling through ids 100 to 105. Filling it raises general
        // alert 4.
        for (int i = 0; i < inv.invEquipSize; i++) Drop(GM, 100 + i % 6);
        Assert.Contains(GM.overviewMgr.generalAlerts, a => a.id == 4);
        // With the inventory full, this drop is lost rather than added.
        Equipment extra = Drop(GM, 101);
        Assert.Equal(inv.invEquipSize, GM.player.inv.equipment.Count);
        Assert.DoesNotContain(extra, GM.player.inv.equipment);
        inv.RemoveItem(GM.player.inv.equipment[0]);
        // Removing one piece frees exactly one slot, which the next drop fills.
        Drop(GM, 101);
        Assert.Equal(inv.invEquipSize, GM.player.inv.equipment.Count);

        // Clears ten pieces straight from the list so that later counts have room to show.
        GM.player.inv.equipment.RemoveRange(0, 10);
        // The threshold is clamped: 100 becomes 9, and -100 below becomes -1.
        GM.blacksmithMgr.ChangeAutoSalvageRarity(100); // every rarity, the bound
        Assert.Equal(9, GM.player.blacksmith.rarityAutoSalvage);
        // With auto-salvage on, this drop turns into salvage instead of a piece, so the count
        // stays at size - 10.
        Drop(GM, 101);
        Assert.Equal(inv.invEquipSize - 10, GM.player.inv.equipment.Count);
        Assert.True(Res(GM, ResourceType.salvage1) > 0);
        GM.blacksmithMgr.ChangeAutoSalvageRarity(-100);
        Assert.Equal(-1, GM.player.blacksmith.rarityAutoSalvage);

        GM.apothecaryMgr.ShowDbEntry(ItemDB.GetItemData(1030), GM.player.inv.GetItemMetrics(1030));
        // Toggles auto-donate for item 1030, the item whose details were just shown.
        GM.apothecaryMgr.ToggleAutoDonate();
        double credits = Res(GM, ResourceType.marketCredits);
        inv.GainItem(new Item(1030, 5), false, Feature.adventure);
        Assert.Empty(Stacks(GM.player.inv.consumables, 1030));
        // All 5 gained 1030 are donated, so none reach the inventory and market credits rise.
        Assert.True(Res(GM, ResourceType.marketCredits) > credits);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void UsablesMoveBetweenBagAndInventoryAndHeroesUseBagItemsInBattle()
    {
        GameManager GM = NewGame();
        Inventory inv = GM.inventoryMgr;
        GM.ChangeTabs(GM.inventoryGroup);
        inv.GainItem(new Item(1030, 40), false, Feature.adventure);
        Item stack = GM.player.inv.consumables[0];
        // A bag stack holds 20, so the 40 stack gives 20 and keeps 20.
        inv.MoveItemToExploreBag(stack); // all of it, up to a bag stack of 20
        Assert.Equal(new[] { 20 }, Stacks(GM.player.inv.advBag, 1030));
        Assert.Equal(20, stack.quantity);
        // Sets the move amount to 10; the test expects consumableMoveAmountButton[1] to be
        // disabled afterwards.
        inv.AdjustConsumeMoveAmount(10);
        Assert.False(inv.consumableMoveAmountButton[1].interactable);
        // 10 go back: the bag keeps 10 and the inventory has 20 + 10 = 30.
        GM.inventoryUI.exploreBagSlots[0].UseItem(); // back to the inventory, 10 at a time
        Assert.Equal(new[] { 10 }, Stacks(GM.player.inv.advBag, 1030));
        Assert.Equal(30, inv.GetItemCountFromInventory(1030, ItemType.consumable));

        GM.ChangeTabs(GM.exploreGroup);
        GM.mapSelectionMgr.mapPage = 1;
        GM.mapSelectionMgr.DisplayMapNodePage();
        // Picks the first overworld map on page 1 and starts exploring, so a hero can use the bag
        // item in battle.
        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
        GM.adventureMgr.ExploreMapButtonClick();
        // Runs up to 300 seconds, stopping as soon as the itemsUsed metric records a use.
        RunPlaying(GM, 300, () => GM.player.metrics.GetMetric(MetricType.itemsUsed).value > 0);
        Assert.True(GM.player.metrics.GetMetric(MetricType.itemsUsed).value > 0);
        // With both extra flags set, the count of item 1030 falls below the 10 left in the bag.
        Assert.True(inv.GetItemCountFromInventory(1030, ItemType.consumable, true, true) < 10);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AFullAdventureBagKeepsTheRestInTheInventory()
    {
        GameManager GM = NewGame();
        Inventory inv = GM.inventoryMgr;
        int[] kinds = { 1000, 1001, 1010, 1030, 1031, 1070, 1090 };
        // Seven kinds of 5 each; each stack is under the bag's stack of 20, so a move takes a
        // whole stack.
        foreach (int id in kinds) inv.GainItem(new Item(id, 5), false, Feature.adventure);
        foreach (int id in kinds) inv.MoveItemToExploreBag(GM.player.inv.consumables.First(i => i.id == id));
        // Only invBagSize kinds fit, and the moves that find the bag full leave their stacks in
        // the inventory.
        Assert.Equal(inv.invBagSize, GM.player.inv.advBag.Count);
        // 1090 is moved last, so its 5 stay put.
        Assert.Equal(new[] { 5 }, Stacks(GM.player.inv.consumables, 1090));
        Assert.Equal(kinds.Length - inv.invBagSize, GM.player.inv.consumables.Count);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BagStacksKeepWhatAFullInventoryCannotTakeAndReclaimedItemsFillThem()
    {
        GameManager GM = NewGame();
        Inventory inv = GM.inventoryMgr;
        GM.ChangeTabs(GM.inventoryGroup);
        inv.GainItem(new Item(1030, 40), false, Feature.adventure);
        inv.MoveItemToExploreBag(GM.player.inv.consumables[0]);
        // Each move takes one 20 stack out of the 40, emptying the inventory of 1030.
        inv.MoveItemToExploreBag(GM.player.inv.consumables[0]);
        Assert.Equal(new[] { 20, 20 }, Stacks(GM.player.inv.advBag, 1030));

        // 50 per slot fills every consumable slot with full stacks of 1000, so no slot is free for
        // 1030.
        inv.GainItem(new Item(1000, 50 * inv.invConsumableSize), false, Feature.adventure); // no room left for another kind
        inv.AdjustConsumeMoveAmount(10);
        GM.inventoryUI.exploreBagSlots[0].UseItem();
        // The return needs a free slot and finds none, so both bag stacks keep all 20.
        Assert.Equal(new[] { 20, 20 }, Stacks(GM.player.inv.advBag, 1030));

        // an item a hero took into battle and did not use comes back: one stack gets it, a full one none
        GM.player.inv.advBag.ForEach(stack => stack.quantity = 15);
        inv.ConsumableDirectToBag(new Item(1030));
        // A single returned item goes to the first stack only: 15 and 15 become 16 and 15.
        Assert.Equal(new[] { 16, 15 }, Stacks(GM.player.inv.advBag, 1030));
        GM.player.inv.advBag.ForEach(stack => stack.quantity = 20);
        inv.ConsumableDirectToBag(new Item(1030));
        Assert.Equal(41, Stacks(GM.player.inv.advBag, 1030).Sum());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SortingFilteringConsolidatingAndPagesOrderTheInventory()
    {
        GameManager GM = NewGame();
        Inventory inv = GM.inventoryMgr;
        GM.ChangeTabs(GM.inventoryGroup);
        // Drops 103 at level 3, 102 at level 2 and 101 at level 1; then 100 at level 2.
        for (int level = 3; level >= 1; level--) Drop(GM, 100 + level, level);
        Drop(GM, 100, 2); // a weapon
        inv.SortEquipment("setL");
        // setL orders by ascending level: 1, 2, 2, 3.
        Assert.Equal(new double[] { 1, 2, 2, 3 }, GM.player.inv.equipment.Select(e => e.level));
        inv.SortEquipment("setH");
        Assert.Equal(3, GM.player.inv.equipment[0].level);
        // Sorting also refreshes the slots, so slot 0 shows the first list entry.
        Assert.Equal(GM.player.inv.equipment[0], GM.inventoryUI.equipSlots[0].item);
        // The weapon filter leaves only piece 100 visible, with slot 1 empty.
        inv.SetFilter("weapon");
        Assert.Equal(100, GM.inventoryUI.equipSlots[0].item.id);
        Assert.Null(GM.inventoryUI.equipSlots[1].item);
        inv.SetFilter("weapon"); // again: off
        Assert.Equal(EquipSlot.none, inv.currentFilter);
        Assert.Equal(4, GM.inventoryUI.equipSlots.Count(s => s.item != null));

        foreach (int id in new[] { 1030, 1001, 1000 }) inv.GainItem(new Item(id, 10), false, Feature.adventure);
        inv.SortConsumableInventory("type");
        // The type sort puts the ids in ascending order: 1000, 1001, 1030.
        Assert.Equal(new[] { 1000, 1001, 1030 }, GM.player.inv.consumables.Select(i => i.id));
        inv.SortConsumableInventory("rarityH");
        Assert.Equal(1001, GM.player.inv.consumables[0].id);
        // Both stacks hold 10, which is under the bag's 20, so each moves whole.
        foreach (int id in new[] { 1030, 1000 }) inv.MoveItemToExploreBag(GM.player.inv.consumables.First(i => i.id == id));
        inv.SortAdventureBag("type");
        Assert.Equal(new[] { 1000, 1030 }, GM.player.inv.advBag.Select(i => i.id));

        // 60 more of 1000 land as 50 + 10, since the earlier 10 left for the bag.
        inv.GainItem(new Item(1000, 60), false, Feature.adventure);
        inv.AdjustConsumeMoveAmount(10);
        // Moves 10 from the 50 stack: inventory 40 and 10, and the bag's 1000 stack reaches 10 +
        // 10 = 20.
        inv.MoveItemToExploreBag(GM.player.inv.consumables.First(i => i.id == 1000 && i.quantity == 50));
        Assert.Equal(new[] { 40, 10 }, Stacks(GM.player.inv.consumables, 1000));
        inv.ConsolidateInvStacks();
        // ConsolidateInvStacks merges 40 + 10 into one full 50 stack.
        Assert.Equal(new[] { 50 }, Stacks(GM.player.inv.consumables, 1000));
        Assert.Equal(new[] { 20 }, Stacks(GM.player.inv.advBag, 1000));

        // With a single page, +1 and -1 both wrap back to page 0.
        inv.ChangeEquipPage(1); // one page: the buttons wrap to it
        inv.ChangeConsumablePage(-1);
        Assert.Equal(0, inv.currentEquipPage);
        Assert.Equal(0, inv.currentConsumePage);
        Assert.Equal("1 / 1", inv.equipPageText.text);
        Assert.False(inv.nextEquipPageButton.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheBlacksmithCraftsARecipeAtTheForgeAndQueuesTheNext()
    {
        // Adds five levels of node 500 and node 701 to the shared crafting path.
        GameManager GM = BlacksmithGame(toCrafting.Concat(new[] { (500, 5), (701, 1) }).ToArray());
        BlacksmithMgr bm = GM.blacksmithMgr;
        Assert.Equal(1, GM.player.blacksmith.GetFeatureUpgrade(701).level);
        int points = bm.availableUpgPoints;
        GM.player.GainResource(ResourceType.salvage1, 100, GM);
        // The test grants 100 salvage, and one bought point leaves the balance at 0.
        bm.BuyUpgradePoint(0);
        Assert.Equal(points + 1, bm.availableUpgPoints);
        Assert.Equal(0, Res(GM, ResourceType.salvage1));

        GM.player.GainResource(ResourceType.mullets, 500, GM);
        GM.inventoryMgr.GainItem(new Item(10200, 20), false, Feature.adventure); // Slime Goo
        double mullets = Res(GM, ResourceType.mullets);
        // Mode 5 is the crafting mode. Selecting recipe slot 0 enables the action button once the
        // goo and mullets are on hand.
        bm.ChangeMode(5);
        bm.equipSlots[0].UseItem(); // Forgehand's Apron
        Assert.True(bm.actionButton.interactable);
        bm.PerformAction();
        Assert.True(Res(GM, ResourceType.mullets) < mullets);
        Assert.True(GM.inventoryMgr.GetItemCountFromInventory(10200, ItemType.material) < 20);
        // The craft takes mullets and goo and starts item 8005 in forge 0.
        Assert.Equal(8005, GM.player.blacksmith.blacksmithForges[0].itemId);
        bm.equipSlots[1].UseItem(); // Artisan Hammer: the forge is busy, so it is queued
        mullets = Res(GM, ResourceType.mullets);
        bm.PerformAction();
        // Forge 0 is busy, so the second recipe becomes the only queue entry.
        BlacksmithQueue queued = Assert.Single(GM.player.blacksmith.blacksmithQueues);
        Assert.Equal(8100, queued.itemId);
        bm.ShowQueueDetails(queued);
        bm.CancelQueue(); // half of what was paid comes back
        Assert.Empty(GM.player.blacksmith.blacksmithQueues);
        // Cancelling refunds half of the first resource paid, to six decimal places.
        Assert.Equal(mullets - queued.resourcedPaid[0].amount / 2, Res(GM, ResourceType.mullets), 6);
        Assert.Equal(20 - 8 + 2, GM.inventoryMgr.GetItemCountFromInventory(10200, ItemType.material));
        // Queues the second recipe again, so both crafts are expected to finish.
        bm.PerformAction();

        // Runs up to 600 seconds until both crafted pieces have reached the inventory and the
        // queue has drained.
        RunPlaying(GM, 600, () => GM.player.inv.equipment.Count == 2);
        Assert.Equal(new[] { 8005, 8100 }, GM.player.inv.equipment.Select(e => e.id).OrderBy(id => id));
        Assert.Empty(GM.player.blacksmith.blacksmithQueues);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheBlacksmithSalvagesEnhancesRerollsAndFusesEquipment()
    {
        GameManager GM = BlacksmithGame(toCrafting.Concat(new[] { (500, 1), (700, 3), (800, 3), (900, 3), (1000, 1) }).ToArray());
        BlacksmithMgr bm = GM.blacksmithMgr;
        // Four level-3 copies of piece 101, so enhancement can be seen as a level above 3.
        for (int i = 0; i < 4; i++) Drop(GM, 101, 3);
        GM.player.GainResource(ResourceType.salvage1, 1000, GM);
        double xp = GM.player.GetFeature(Feature.blacksmith).XP;

        // Mode 1 salvages the selected piece, removing it and paying salvage and blacksmith XP.
        bm.ChangeMode(1);
        Equipment first = GM.player.inv.equipment[0];
        bm.equipSlots[0].UseItem();
        double salvage = Res(GM, ResourceType.salvage1);
        bm.PerformAction();
        Assert.DoesNotContain(first, GM.player.inv.equipment);
        Assert.True(Res(GM, ResourceType.salvage1) > salvage);
        Assert.True(GM.player.GetFeature(Feature.blacksmith).XP > xp);

        // Mode 4 enhances in place: the same object gains level and first-attribute amount, and
        // costs salvage.
        bm.ChangeMode(4);
        Equipment enhanced = GM.player.inv.equipment[0];
        double block = enhanced.attributes[0].amount;
        bm.equipSlots[0].UseItem();
        salvage = Res(GM, ResourceType.salvage1);
        bm.PerformAction();
        Assert.True(enhanced.level > 3);
        Assert.True(enhanced.attributes[0].amount > block);
        Assert.True(Res(GM, ResourceType.salvage1) < salvage);

        // Mode 3 replaces the piece at index 1 with a new object of the same id.
        bm.ChangeMode(3);
        Equipment old = GM.player.inv.equipment[1];
        bm.equipSlots[1].UseItem();
        bm.PerformAction();
        Assert.DoesNotContain(old, GM.player.inv.equipment);
        Assert.Equal(101, GM.player.inv.equipment[1].id);

        // Mode 6 fuses two selected pieces. Both leave the inventory for forge 0's fusion list,
        // leaving 3 - 2 = 1 piece.
        bm.ChangeMode(6);
        bm.equipSlots[1].UseItem();
        bm.equipSlots[2].UseItem();
        Assert.True(bm.actionButton.interactable);
        bm.PerformAction();
        Assert.Single(GM.player.inv.equipment);
        Assert.Equal(2, GM.player.blacksmith.blacksmithForges[0].fusionEquipment.Count);
        // Runs up to 2000 seconds until the fused piece returns as the second item.
        RunPlaying(GM, 2000, () => GM.player.inv.equipment.Count == 2);
        Assert.Equal(2, GM.player.inv.equipment.Count);
        Assert.True(GM.player.inv.equipment[1].level > 3); // the fused piece
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheBlacksmithRefusesLockedFunctionsShortCostsLockedItemsAndBusyForges()
    {
        // Only the shared path is bought, so fusion is not available.
        GameManager GM = BlacksmithGame(toCrafting);
        BlacksmithMgr bm = GM.blacksmithMgr;
        bm.ChangeMode(6); // fusion is not learned yet
        // The refused switch to fusion leaves the blacksmith in Upgrade mode.
        Assert.Equal(BlacksmithMode.Upgrade, bm.blacksmithMode);

        Equipment locked = Drop(GM, 101, 3);
        locked.locked = true;
        bm.ChangeMode(1);
        bm.equipSlots[0].UseItem();
        // A locked piece survives salvaging.
        bm.SalvageItem();
        Assert.Contains(locked, GM.player.inv.equipment);

        GM.player.GainResource(ResourceType.mullets, 500, GM);
        bm.ChangeMode(5);
        bm.equipSlots[0].UseItem(); // no Slime Goo yet
        // Without the recipe's goo, the action button is disabled and a direct CraftItem call
        // charges nothing.
        Assert.False(bm.actionButton.interactable);
        double mullets = Res(GM, ResourceType.mullets);
        bm.CraftItem();
        Assert.Equal(mullets, Res(GM, ResourceType.mullets));
        Assert.True(GM.player.blacksmith.blacksmithForges[0].IsIdle());

        GM.inventoryMgr.GainItem(new Item(10200, 20), false, Feature.adventure);
        // With goo on hand, this craft starts and occupies forge 0.
        bm.CraftItem();
        mullets = Res(GM, ResourceType.mullets);
        // A second craft finds the forge busy with no queue to take it, so neither mullets nor
        // queues change.
        bm.CraftItem(); // the forge is busy and there is no queue yet
        Assert.Equal(mullets, Res(GM, ResourceType.mullets));
        Assert.Empty(GM.player.blacksmith.blacksmithQueues);

        // With no salvage, the point is not bought.
        bm.BuyUpgradePoint(0); // no salvage to pay with
        Assert.Equal(0, GM.player.blacksmith.boughtPoints[0]);
        Assert.Empty(EngineHost.Errors);
    }
}
