/*
 * Drives the marketplace hub, the armory and the bazaar on a game from Play.NewGame, then checks
 * resources, inventory, stock and XP. NewMarket starts the game and unlocks the market. NewArmory
 * and NewBazaar build on it, repeating the unlock and setup calls that game progress makes before
 * SetupOnStartup builds the screens. Timed behaviour is tested by setting a timer to 2 seconds and
 * letting EngineHost.Run advance 3. Every test except ArmoryRefuses ends by requiring
 * EngineHost.Errors to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The marketplace hub, the armory and the bazaar, run through their click handlers.
public class MarketplaceTests
{
    // A new game whose market building is done (FortressMgr calls UnlockMarket for building 51).
    static GameManager NewMarket()
    {
        // The plot panel that a new game opens with is closed before the market is unlocked.
        GameManager GM = Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.marketplaceMgr.UnlockMarket();
        return GM;
    }

    // What clearing overworld map 3 does (Overworld.cs).
    static GameManager NewArmory(double mullets = 5000)
    {
        GameManager GM = NewMarket();
        // The feature is unlocked and the armorer's stock is reset before either manager's
        // SetupOnStartup, so the screens are built with the armory open and equipmentForSale
        // already filled. ArmoryRestocks relies on that list starting at maxStockAmount.
        GM.player.GetFeature(Feature.armory).Unlock(GM);
        GM.player.armorer.ResetStoreStock(GM);
        GM.armoryMgr.SetupOnStartup();
        GM.marketplaceMgr.SetupOnStartup();
        // The mullets are added to what the new game already holds. Passing 0 leaves only the
        // starting amount, which ArmoryRefuses then spends.
        GM.player.GainResource(ResourceType.mullets, mullets, GM);
        // Ends with the armory screen open, so callers can switch its modes directly.
        GM.marketplaceMgr.DirectToArmory();
        return GM;
    }

    // What clearing tunnel level 3 does (Tunnel.cs).
    static GameManager NewBazaar()
    {
        GameManager GM = NewMarket();
        // Only the bazaar is unlocked here. Tests open its screen themselves with DirectToBazaar
        // and the mode they need.
        GM.player.bazaar.UnlockBazaar(GM);
        GM.marketplaceMgr.SetupOnStartup();
        return GM;
    }

    static Equipment BuyFirstEquipment(GameManager GM)
    {
        // Purchase mode fills armorySlots from the armorer's stock, and slot 0 holds the first
        // item for sale.
        GM.armoryMgr.EnterPurchaseMode();
        StoreSellSlot slot = GM.armoryMgr.armorySlots[0];
        // The Equipment is taken from the slot before buying, because the purchase removes it from
        // stock. ArmoryPurchase shows that this same object is what lands in the inventory.
        Equipment equipment = slot.item.ConvertToEquipment();
        slot.SelectItem();
        GM.armoryMgr.PurchaseItem();
        return equipment;
    }

    /// <summary>
    /// Sell-mode boxes follow inventory order, so the first piece bought sits in box 0.
    /// </summary>
    static InventorySlot SellBox(GameManager GM, int i) => GM.armoryMgr.equipmentSellBoxes[i];

    /// <summary>
    /// Counts only material items of the given id. The trade, disposal and emblem tests read every
    /// quantity through it.
    /// </summary>
    static int Count(GameManager GM, int id) => GM.inventoryMgr.GetItemCountFromInventory(id, ItemType.material, false);

    static void NoMarketErrors() => Assert.Empty(EngineHost.Errors);

    [Fact]
    public void HubOpensEachStallAndItsTickFlagsAnIdleAlchemizer()
    {
        // One game walks through every stall in turn. Only the first Direct call also checks that
        // the main tab switched to the marketplace group.
        GameManager GM = NewBazaar();
        MarketplaceMgr market = GM.marketplaceMgr;

        market.DirectToArmory();
        Assert.Equal(GM.marketplaceGroup, GM.currentTab);
        Assert.Equal(Feature.armory, market.openStore);
        Assert.True(market.armoryScreen.gameObject.activeSelf);
        // The argument picks the bazaar's mode: "trade" shows as BazaarMode.trade. Opening the
        // bazaar hides the armory screen.
        market.DirectToBazaar("trade");
        Assert.Equal(Feature.bazaar, market.openStore);
        Assert.Equal(BazaarMode.trade, GM.bazaarMgr.bazaarMode);
        Assert.False(market.armoryScreen.gameObject.activeSelf);
        market.DirectToApothecary("");
        Assert.Equal(Feature.apothecary, market.openStore);
        market.DirectToAlchemist();
        Assert.Equal(Feature.alchemy, market.openStore);
        market.DirectToQuestery();
        Assert.True(market.questScreen.gameObject.activeSelf);
        // Closing a stall sets openStore to Feature.adventure, not to the stall opened before it.
        market.CloseStore("quests");
        Assert.Equal(Feature.adventure, market.openStore);
        Assert.False(market.questScreen.gameObject.activeSelf);
        market.OpenStore("bazaar");
        market.CloseAllStores();
        Assert.False(market.bazaarScreen.gameObject.activeSelf);

        // what clearing secret map 2 does (SecretMap.cs): an empty alchemizer
        GM.player.GetFeature(Feature.alchemy).Unlock(GM);
        // With the first vat's contents cleared, setup plus two seconds of ticks must raise both
        // the hub's empty-vat notification and an alert on the alchemy feature.
        GM.player.alchemist.alchemyVats[0].contents = null;
        market.SetupOnStartup();
        EngineHost.Run(2);
        Assert.True(market.emptyVatNotification.gameObject.activeSelf);
        Assert.NotNull(GM.alchemyMgr.alchemyFeature.GetAlert(0));
        NoMarketErrors();
    }

    [Fact]
    public void ArmoryPurchaseSpendsMulletsForTheEquipment()
    {
        GameManager GM = NewArmory();
        int stock = GM.player.armorer.equipmentForSale.Count;
        // Read after NewArmory, so it includes the starting mullets plus the 5000 granted.
        double mullets = GM.player.GetResource(ResourceType.mullets).amount;

        Equipment bought = BuyFirstEquipment(GM);

        Assert.Same(bought, Assert.Single(GM.player.inv.equipment));
        // Mullets are doubles, so the price is compared to six decimal places.
        Assert.Equal(mullets - bought.GetValue(), GM.player.GetResource(ResourceType.mullets).amount, 6);
        // One purchase leaves the balance at 20 market credits. The sell tests instead read
        // credits first and compare relative to that.
        Assert.Equal(20, GM.player.GetResource(ResourceType.marketCredits).amount);
        Assert.True(GM.armoryMgr.armoryFeature.XP > 0);
        Assert.Equal(stock - 1, GM.player.armorer.equipmentForSale.Count);
        NoMarketErrors();
    }

    [Fact]
    public void ArmoryRefusesAPurchaseItCannotAffordOrFit()
    {
        // NewArmory(0) grants nothing extra, and spending 10 then leaves exactly 0 mullets.
        GameManager GM = NewArmory(0);
        GM.player.SpendResource(ResourceType.mullets, 10); // the starting mullets, spent
        GM.armoryMgr.EnterPurchaseMode();
        StoreSellSlot slot = GM.armoryMgr.armorySlots[0];
        slot.SelectItem();
        // The button is disabled. PurchaseItem is still called to show that the manager refuses on
        // its own, not only through the UI.
        Assert.False(GM.armoryMgr.purchaseButton.interactable);
        GM.armoryMgr.PurchaseItem();
        Assert.Empty(GM.player.inv.equipment);
        Assert.Equal(0, GM.player.GetResource(ResourceType.mullets).amount);

        GM.player.GainResource(ResourceType.mullets, 5000, GM);
        // Fills the equipment inventory up to invEquipSize, so the second refusal comes from a
        // full inventory while 5000 mullets are in hand.
        while (GM.player.inv.equipment.Count < GM.inventoryMgr.invEquipSize)
            GM.player.inv.equipment.Add(new Equipment(100, GM));
        double mullets = GM.player.GetResource(ResourceType.mullets).amount;
        slot = GM.armoryMgr.armorySlots[0];
        slot.SelectItem();
        Assert.False(GM.armoryMgr.purchaseButton.interactable);
        GM.armoryMgr.PurchaseItem();
        Assert.Equal(GM.inventoryMgr.invEquipSize, GM.player.inv.equipment.Count);
        Assert.Equal(mullets, GM.player.GetResource(ResourceType.mullets).amount);
    }

    [Fact]
    public void ArmorySellsOneEquipmentForItsOfferButNotALockedOne()
    {
        GameManager GM = NewArmory();
        Equipment kept = BuyFirstEquipment(GM);
        // A second buy from slot 0 gets a different piece, because the first left stock. kept ends
        // up in sell box 0 and sold in box 1.
        Equipment sold = BuyFirstEquipment(GM);
        kept.locked = true;
        GM.armoryMgr.EnterSellMode();

        SellBox(GM, 0).UseItem();
        // The locked piece can't be sold, so both pieces remain.
        GM.armoryMgr.SellItem();
        Assert.Equal(2, GM.player.inv.equipment.Count);

        SellBox(GM, 1).UseItem();
        // The offer and the balance of its resource type are read before the sale, so the gain can
        // be checked whatever type the offer pays in.
        Resource offer = sold.sellOffer;
        double before = GM.player.GetResource(offer.type).amount;
        double credits = GM.player.GetResource(ResourceType.marketCredits).amount;
        GM.armoryMgr.SellItem();

        Assert.Same(kept, Assert.Single(GM.player.inv.equipment));
        Assert.Equal(before + offer.amount, GM.player.GetResource(offer.type).amount, 6);
        // Each armory sale pays 10 market credits.
        Assert.Equal(credits + 10, GM.player.GetResource(ResourceType.marketCredits).amount);
        NoMarketErrors();
    }

    [Fact]
    public void ArmorySellsAllUnlockedEquipmentOnceTheUpgradeIsBought()
    {
        GameManager GM = NewArmory();
        Equipment kept = BuyFirstEquipment(GM);
        BuyFirstEquipment(GM);
        BuyFirstEquipment(GM);
        kept.locked = true;
        GM.armoryMgr.ActivateTab();
        // Purchase 256 starts unbought. Sell-all is only tried after the test buys it as a player
        // would.
        Assert.Equal(0, GM.player.GetPurchase(256).purchased);

        // bought in the dragon-mullet store, as a player does
        GM.player.GainResource(ResourceType.mullets6, 5000, GM);
        GM.marketplaceMgr.OpenStore("mulleteria");
        // Tab 1's automation container holds the box whose purchaseData id is 256, bought through
        // the confirmation step.
        GM.purchaseMgr.SwitchTab(1);
        GM.purchaseMgr.automationBoxContainer.GetComponentsInChildren<PurchaseBox>()
            .First(b => b.purchaseData != null && b.purchaseData.id == 256).OneTimePurchase();
        GM.purchaseMgr.ConfirmPurchaseButtonPressed();
        Assert.Equal(1, GM.player.GetPurchase(256).purchased);

        // Opening the mulleteria moved the hub to another stall, so the armory is reopened before
        // sell mode.
        GM.marketplaceMgr.DirectToArmory();
        GM.armoryMgr.EnterSellMode();
        double credits = GM.player.GetResource(ResourceType.marketCredits).amount;
        GM.armoryMgr.ShowConfirmSellAll();
        // Sell-all takes the two unlocked pieces and keeps the locked one: 2 × 10 = 20 credits.
        GM.armoryMgr.SellAll();

        Assert.Same(kept, Assert.Single(GM.player.inv.equipment));
        Assert.Equal(credits + 20, GM.player.GetResource(ResourceType.marketCredits).amount);
        NoMarketErrors();
    }

    [Fact]
    public void ArmoryStoresEquipmentAndReturnsIt()
    {
        GameManager GM = NewArmory();
        Equipment equipment = BuyFirstEquipment(GM);
        GM.armoryMgr.EnterStorageMode();

        InventorySlot invBox = GM.armoryMgr.equipmentDisplayBoxes[0];
        // In storage mode, using an inventory box moves the piece into storedEquipment, and using
        // a storage box moves it back. The same object travels both ways.
        invBox.UseItem();
        Assert.Empty(GM.player.inv.equipment);
        Assert.Same(equipment, Assert.Single(GM.player.armorer.storedEquipment));

        InventorySlot storeBox = GM.armoryMgr.storageDisplayBoxes[0];
        storeBox.UseItem();
        Assert.Empty(GM.player.armorer.storedEquipment);
        Assert.Same(equipment, Assert.Single(GM.player.inv.equipment));
        NoMarketErrors();
    }

    [Fact]
    public void ArmoryRestocksWhenItsTimerRunsOut()
    {
        GameManager GM = NewArmory();
        BuyFirstEquipment(GM);
        Assert.Equal(GM.armoryMgr.maxStockAmount - 1, GM.player.armorer.equipmentForSale.Count);

        // The timer expires 2 seconds into the 3-second run, so exactly one restock happens.
        GM.player.armorer.stockResetTimer = 2; // as a save half a day on holds
        EngineHost.Run(3);

        Assert.Equal(GM.armoryMgr.maxStockAmount, GM.player.armorer.equipmentForSale.Count);
        // After the restock the timer restarts at half a day, 43200 seconds, and the last second
        // of the run has already ticked off, giving about 43199.
        Assert.InRange(GM.player.armorer.stockResetTimer, 43000, 43200);
        NoMarketErrors();
    }

    [Fact]
    public void BazaarSellsMaterialsForTheirCost()
    {
        GameManager GM = NewBazaar();
        GM.marketplaceMgr.DirectToBazaar("");
        GM.bazaarMgr.NavButtonPress("purchase");
        StoreSellSlot slot = GM.bazaarMgr.storeSellSlots[0];
        ItemStock stock = GM.player.bazaar.itemStock[0];
        ResourceType costType = ItemDB.GetItemData(stock.itemID).resourceCostType;
        // The cost type is looked up in ItemDB for the stocked item, so the test funds the
        // resource this purchase actually charges.
        GM.player.GainResource(costType, 5000, GM);
        double have = GM.player.GetResource(costType).amount;

        slot.SelectItem();
        // A request for 99 is cut to what the stock holds. The quantity and total cost are read
        // back from the manager rather than computed.
        GM.bazaarMgr.ChangeQuantityButton(99);
        int qty = GM.bazaarMgr.quantitySelectedForPurchase;
        double cost = GM.bazaarMgr.selectedItemTotalPurchaseCost;
        GM.bazaarMgr.PurchaseItem();

        Assert.Equal(stock.quantity, qty);
        Assert.Equal(qty, Count(GM, stock.itemID));
        Assert.Equal(have - cost, GM.player.GetResource(costType).amount, 6);
        // Credits equal quantity times item level: for example, 3 items of level 2 pay 6.
        Assert.Equal(qty * ItemDB.GetItemData(stock.itemID).level, GM.player.GetResource(ResourceType.marketCredits).amount);
        // A stock entry that is bought out is removed from itemStock.
        Assert.DoesNotContain(stock, GM.player.bazaar.itemStock);
        NoMarketErrors();
    }

    [Fact]
    public void BazaarDisposesMaterialsForTheChosenOoze()
    {
        GameManager GM = NewBazaar();
        int id = GM.player.bazaar.itemStock[0].itemID;
        // Five of the bazaar's first stocked material give the disposal list something to show.
        GM.inventoryMgr.GainItem(new Item(id, 5), false, Feature.adventure, false);
        GM.marketplaceMgr.DirectToBazaar("");
        GM.bazaarMgr.NavButtonPress("disposal");
        // Output 1 is the one paid in ooze2, as the assert below reads.
        GM.bazaarMgr.ChangeOozeDisposalOutput(1);
        StoreSellSlot slot = GM.bazaarMgr.donateSlotContainer.GetComponentsInChildren<StoreSellSlot>()[0];

        slot.SelectItem();
        GM.bazaarMgr.ChangeQuantityButton(99);
        // All five are disposed, yielding 5 times DetermineOozeDisposalAmount for that item.
        GM.bazaarMgr.DisposeItem();

        Assert.Equal(0, Count(GM, id));
        Assert.Equal(5 * GM.bazaarMgr.DetermineOozeDisposalAmount(ItemDB.GetItemData(id)), GM.player.GetResource(ResourceType.ooze2).amount, 6);
        Assert.True(GM.bazaarMgr.bazaarFeature.XP > 0);
        NoMarketErrors();
    }

    [Fact]
    public void BazaarTradesMaterialsAndResetsATradeOnceItEarnsAReset()
    {
        GameManager GM = NewBazaar();
        GM.marketplaceMgr.DirectToBazaar("trade");
        TradeOption trade = GM.player.bazaar.tradeOptions[0];
        // Without the given item in the inventory, MakeTrade does nothing.
        GM.bazaarMgr.MakeTrade(0);
        Assert.Equal(0, Count(GM, trade.itemReceived.id));

        GM.inventoryMgr.GainItem(new Item(trade.itemGiven.id, trade.itemGiven.quantity), false, Feature.adventure, false);
        int excess = GM.player.bazaar.excessAvailableTrades;
        // A completed trade takes the given items and pays the received ones. It also replaces
        // tradeOptions[0] with a new option and uses one excessAvailableTrades.
        GM.bazaarMgr.MakeTrade(0);
        Assert.Equal(0, Count(GM, trade.itemGiven.id));
        Assert.Equal(trade.itemReceived.quantity, Count(GM, trade.itemReceived.id));
        Assert.NotSame(trade, GM.player.bazaar.tradeOptions[0]);
        Assert.Equal(excess - 1, GM.player.bazaar.excessAvailableTrades);

        TradeOption second = GM.player.bazaar.tradeOptions[1];
        // With no trade resets earned, ResetTrade leaves option 1 unchanged.
        GM.bazaarMgr.ResetTrade(1);
        Assert.Same(second, GM.player.bazaar.tradeOptions[1]);
        GM.player.bazaar.tradeResetTimer = 2; // as a save half a day on holds
        EngineHost.Run(3);
        // The expiring reset timer earns one reset, and the next ResetTrade spends it.
        Assert.Equal(1, GM.player.bazaar.tradeResets);
        GM.bazaarMgr.ResetTrade(1);
        Assert.NotSame(second, GM.player.bazaar.tradeOptions[1]);
        Assert.Equal(0, GM.player.bazaar.tradeResets);
        NoMarketErrors();
    }

    [Fact]
    public void BazaarExchangesEmblemsForCredits()
    {
        GameManager GM = NewBazaar();
        GM.marketplaceMgr.DirectToBazaar("");
        GM.bazaarMgr.NavButtonPress("emblems");
        // rate is how many of item 10000 make one of item 10001, and cost is the credits charged.
        // Granting exactly both lets conversion 0 use up all of each.
        int rate = GM.player.bazaar.GetEmblemExchangeRate(Rarity.common, true);
        double cost = GM.bazaarMgr.GetEmblemExchangeCost(Rarity.common, true);
        GM.inventoryMgr.GainItem(new Item(10000, rate), false, Feature.adventure, false);
        GM.player.GainResource(ResourceType.marketCredits, cost, GM);

        GM.bazaarMgr.ConvertEmblem(0);
        Assert.Equal(0, Count(GM, 10000));
        Assert.Equal(1, Count(GM, 10001));
        Assert.Equal(0, GM.player.GetResource(ResourceType.marketCredits).amount);

        // Conversion 9 is refused with credits at 0, so both counts stay where they were.
        GM.bazaarMgr.ConvertEmblem(9); // back down: no credits for it
        Assert.Equal(1, Count(GM, 10001));
        Assert.Equal(0, Count(GM, 10000));
        NoMarketErrors();
    }

    [Fact]
    public void BazaarBuysUpgradePointsAndSpendsThemOnUpgrades()
    {
        GameManager GM = NewBazaar();
        BazaarMgr bazaar = GM.bazaarMgr;
        // 1990 on top of the 10 starting mullets makes 2000. The first point costs 1000 and leaves
        // 1000, which is short of the second point's price.
        GM.player.GainResource(ResourceType.mullets, 1990, GM);
        GM.marketplaceMgr.DirectToBazaar("upgrade");

        // Point and upgrade buys only go through on ConfirmPurchase.
        bazaar.BuyUpgradePoint(1);
        Assert.True(bazaar.confirmationPanel.gameObject.activeSelf);
        bazaar.ConfirmPurchase();
        Assert.Equal(1, GM.player.bazaar.boughtUpgradePoints[1]);
        Assert.Equal(1000, GM.player.GetResource(ResourceType.mullets).amount);
        Assert.Equal(1, bazaar.upgradePoints);

        bazaar.BuyUpgrade(0);
        bazaar.ConfirmPurchase();
        Assert.Equal(1, GM.player.bazaar.upgradeLevels[0]);
        Assert.Equal(0, bazaar.upgradePoints);
        // Level 1 of upgrade 0 lifts bazaarQuantity from its base to 1.25.
        Assert.Equal(1.25, bazaar.bazaarQuantity, 6);

        bazaar.BuyUpgrade(0); // no points left
        bazaar.ConfirmPurchase();
        bazaar.BuyUpgradePoint(1); // the next point costs 2000
        bazaar.ConfirmPurchase();
        // Neither refused attempt changes levels, points bought or mullets.
        Assert.Equal(1, GM.player.bazaar.upgradeLevels[0]);
        Assert.Equal(1, GM.player.bazaar.boughtUpgradePoints[1]);
        Assert.Equal(1000, GM.player.GetResource(ResourceType.mullets).amount);
        NoMarketErrors();
    }

    [Fact]
    public void BazaarRestocksAndRefreshesTradesWhenTheirTimersRunOut()
    {
        GameManager GM = NewBazaar();
        GM.marketplaceMgr.DirectToBazaar("store");
        ItemStock oldStock = GM.player.bazaar.itemStock[0];
        TradeOption oldTrade = GM.player.bazaar.tradeOptions[0];
        // Both timers are shortened so the item stock and the trade board refresh in the same run.
        GM.player.bazaar.stockResetTimer = 2; // as a save half a day on holds
        GM.player.bazaar.tradeResetAllTimer = 2;

        EngineHost.Run(3);

        Assert.DoesNotContain(oldStock, GM.player.bazaar.itemStock);
        Assert.NotEmpty(GM.player.bazaar.itemStock);
        Assert.True(GM.player.bazaar.stockResetTimer > 40000);
        Assert.NotSame(oldTrade, GM.player.bazaar.tradeOptions[0]);
        // A refresh fills the board with six new trade options, and both timers restart above
        // 40000 seconds.
        Assert.Equal(6, GM.player.bazaar.tradeOptions.Count);
        Assert.True(GM.player.bazaar.tradeResetAllTimer > 40000);
        NoMarketErrors();
    }
}
