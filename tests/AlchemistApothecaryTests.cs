/*
 * Exercises the marketplace's alchemist and apothecary through the methods their buttons call, on
 * a fresh game set up by helpers. NewAlchemist and NewApothecary unlock the market and the
 * feature, re-run the managers' startup setup so the panels reflect that, and open the panel.
 * PickWood walks the alchemist's selection steps in order to load wood. Tests then advance time
 * with EngineHost.Run for vats, distillers, brewers, storage fees, pay and restocks. They compare
 * resources, inventory counts and metrics with values from the managers' own cost, credit and time
 * functions. Each test ends with NoErrors, which fails on any logged error.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The marketplace's alchemist and apothecary, run through their click handlers.
public class AlchemistApothecaryTests
{
    static double Res(GameManager GM, ResourceType type) => GM.player.GetResource(type).amount;
    static int Usables(GameManager GM, int id) => GM.inventoryMgr.GetItemCountFromInventory(id, ItemType.consumable, false);
    static int Materials(GameManager GM, int id) => GM.inventoryMgr.GetItemCountFromInventory(id, ItemType.material, false);
    /// <summary>
    /// Adds the item with Feature.adventure as its source.
    /// </summary>
    static void Drop(GameManager GM, int id, int qty) => GM.inventoryMgr.GainItem(new Item(id, qty), false, Feature.adventure, false);
    static void NoErrors() => Assert.Empty(EngineHost.Errors);

    // a new game whose market is built (building 51) and whose alchemist is open, as clearing secret map 2 does
    static GameManager NewAlchemist(double wood, double mullets)
    {
        GameManager GM = Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.marketplaceMgr.UnlockMarket();
        GM.player.GetFeature(Feature.alchemy).Unlock(GM);
        // Empties the first vat so that it starts idle.
        GM.player.alchemist.alchemyVats[0].contents = null;
        // Setup runs after the unlocks so the market shows the alchemist.
        GM.marketplaceMgr.SetupOnStartup();
        // Sets each resource to an exact amount by spending everything held and then gaining the
        // target. For example, NewAlchemist(2000, 5000) leaves 2000 wood and 5000 mullets.
        foreach (var (type, amount) in new[] { (ResourceType.wood, wood), (ResourceType.mullets, mullets) })
        {
            GM.player.SpendResource(type, Res(GM, type));
            GM.player.GainResource(type, amount, GM);
        }
        GM.marketplaceMgr.DirectToAlchemist();
        return GM;
    }

    // click the vat, transmute, wood, the first wood, type the amount
    static AlchemyManager PickWood(GameManager GM, string amount)
    {
        AlchemyManager A = GM.alchemyMgr;
        // The order matters, since each step depends on the one before it. Mode 0 is transmute and
        // source type 0 with toggle 0 is wood. The button step with 0 adds nothing and only
        // applies the typed amount, so "100" gives an entered value of 100.
        A.alchemizerSlot[0].SelectVat();
        A.SelectAlchemyMode(0);
        A.SelectSourceResType(0);
        A.resLoadToggles[0].SelectThisRes();
        A.resLoadInputText.text = amount;
        A.ChangeAmountToLoadButton(0);
        return A;
    }

    // a new game whose apothecary is open, as clearing overworld map 4 does
    static ApothecaryManager NewApothecary(out GameManager GM)
    {
        GM = Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.marketplaceMgr.UnlockMarket();
        GM.player.GetFeature(Feature.apothecary).Unlock(GM);
        GM.apothecaryMgr.SetupOnStartup();
        // Restocking fills the store so purchase tests have stock.
        GM.player.apothecary.RestockStore(GM);
        GM.marketplaceMgr.SetupOnStartup();
        GM.marketplaceMgr.DirectToApothecary("");
        return GM.apothecaryMgr;
    }

    /// <summary>
    /// Returns the i-th store slot under the store container.
    /// </summary>
    static StoreSellSlot StoreSlot(ApothecaryManager P, int i) => P.storeSellSlotContainer.GetComponentsInChildren<StoreSellSlot>()[i];

    // distilling opens at apothecary level 1, brewing at 3: the XP that buying and donating earn
    static void ReachLevel(GameManager GM, int level)
    {
        ApothecaryManager P = GM.apothecaryMgr;
        // Grants 500 XP per pass until the level is reached, so a level needing more XP simply
        // takes more passes.
        while (P.apothecaryFeature.level < level)
            P.apothecaryFeature.GainXP(500, GM, P.apothecaryParty);
    }

    [Fact]
    public void AlchemistTransmutesWoodOverTimeAndTheVatIsClaimed()
    {
        GameManager GM = NewAlchemist(2000, 5000);
        AlchemizerSlot slot = GM.alchemyMgr.alchemizerSlot[0];
        AlchemyManager A = PickWood(GM, "100");
        Assert.True(A.selectResUiBox.gameObject.activeSelf);
        Assert.Equal(100, A.enteredValue);
        // The first target toggle is wood2, one tier up.
        A.resConvertToToggles[0].SelectThisRes();
        Assert.Equal(ResourceType.wood2, A.selectedResOut);
        ConversionData cd = A.currentConversionData;
        // Going a tier up divides by the up rate, so 100 wood yields 100 /
        // currentTransmuteExchangeUp wood2.
        Assert.Equal(100 / A.currentTransmuteExchangeUp, cd.amountOut, 6); // a tier up: the up rate
        Assert.Equal(ResourceType.mullets, cd.totalCost.type);
        Assert.True(A.startConversionButton.interactable);

        A.StartConversion();
        // All 100 wood and the mullet fee are taken when the conversion starts, not as it runs.
        Assert.Equal(1900, Res(GM, ResourceType.wood));
        Assert.Equal(5000 - cd.totalCost.amount, Res(GM, ResourceType.mullets), 6);
        Assert.True(slot.alchemyVat.converting);
        Assert.False(A.selectResUiBox.gameObject.activeSelf);

        // Halfway through, the vat is still converting and has partly filled, holding between 1
        // and amountOut.
        EngineHost.Run(cd.totalTime / 2);
        Assert.True(slot.alchemyVat.converting);
        Assert.InRange(slot.alchemyVat.targetResource.amount, 1, cd.amountOut);
        // The remaining half plus 6 seconds of slack finishes the run and shows the claim button.
        EngineHost.Run(cd.totalTime / 2 + 6);
        Assert.False(slot.alchemyVat.converting);
        Assert.True(slot.claimButton.gameObject.activeSelf);

        // Claiming moves the output to the player, clears the vat's target and gives alchemy XP.
        slot.ClaimResources();
        Assert.Equal(cd.amountOut, Res(GM, ResourceType.wood2), 6);
        Assert.Null(slot.alchemyVat.targetResource);
        Assert.True(A.alchemyFeature.XP > 0);
        A.ShowResourcesBox();
        Assert.Equal("Total Resources Consumed: 100", A.totalResConsumed.text);
        NoErrors();
    }

    [Fact]
    public void AlchemistRedoesTheLastConversionOnlyOnceBought()
    {
        GameManager GM = NewAlchemist(2000, 5000);
        AlchemyManager A = PickWood(GM, "100");
        A.resConvertToToggles[0].SelectThisRes();
        A.StartConversion();
        EngineHost.Run(A.currentConversionData.totalTime + 6);
        A.alchemizerSlot[0].SelectVat(); // claims, then opens the selection
        // Redo stays hidden until purchase 162 is owned.
        Assert.False(A.redoLastButton.gameObject.activeSelf);

        // Gives 50 mullets6 to pay for purchase 162, bought from the mulleteria's tab 1 with a
        // confirmation step.
        GM.player.GainResource(ResourceType.mullets6, 50, GM);
        GM.marketplaceMgr.OpenStore("mulleteria");
        GM.purchaseMgr.SwitchTab(1);
        GM.purchaseMgr.automationBoxContainer.GetComponentsInChildren<PurchaseBox>()
            .First(b => b.purchaseData != null && b.purchaseData.id == 162).OneTimePurchase();
        GM.purchaseMgr.ConfirmPurchaseButtonPressed();
        Assert.Equal(1, GM.player.GetPurchase(162).purchased);

        GM.marketplaceMgr.DirectToAlchemist();
        A.alchemizerSlot[0].SelectVat();
        Assert.True(A.redoLastButton.gameObject.activeSelf);
        Assert.True(A.redoLastButton.interactable);
        A.RedoLastConversion();
        // Redo restores mode, source, amount and target together, compared as one tuple.
        Assert.Equal((AlchemyMode.transmute, ResourceType.wood, 100d, ResourceType.wood2), (A.alchemyMode, A.selectedResToLoad, A.enteredValue, A.selectedResOut));
        A.StartConversion();
        // The second run takes another 100 wood: 2000 − 200 = 1800.
        Assert.Equal(1800, Res(GM, ResourceType.wood));
        Assert.True(A.alchemizerSlot[0].alchemyVat.converting);
        NoErrors();
    }

    [Fact]
    public void AlchemistLoadsNoMoreThanHeldOrTheVatHoldsAndRefusesAnUnaffordableConversion()
    {
        GameManager GM = NewAlchemist(8000, 0);
        AlchemyManager A = PickWood(GM, "0");
        // The button adds its step to the entered value: 0 + 10 = 10, then + 1 = 11. A step of 99
        // jumps to the maximum.
        A.ChangeAmountToLoadButton(10);
        Assert.Equal(10, A.enteredValue);
        A.ChangeAmountToLoadButton(1);
        Assert.Equal(11, A.enteredValue);
        A.ChangeAmountToLoadButton(99);
        Assert.Equal(A.currentMaxVatSize, A.enteredValue); // 5000 at level 0, below the 8000 held
        // Leaves 30 wood held.
        GM.player.SpendResource(ResourceType.wood, 7970);
        A.resLoadInputText.text = "100";
        // The typed 100 plus 10 would be 110, but the value is capped at the 30 held.
        A.ChangeAmountToLoadButton(10);
        Assert.Equal(30, A.enteredValue);
        A.resLoadInputText.text = "6000"; // more than the vat holds, and more than held
        // The oversized typed amount is rejected, and the entered value stays at 30.
        A.ChangeAmountToLoadButton(0);
        Assert.Equal(30, A.enteredValue);

        A.resConvertToToggles[0].SelectThisRes();
        A.StartConversion(); // no mullets for the fee
        Assert.Equal(30, Res(GM, ResourceType.wood));
        Assert.False(A.alchemizerSlot[0].alchemyVat.converting);

        GM.player.GainResource(ResourceType.mullets, 5000, GM);
        // The entered value is still 30 but only 20 wood is held, and starting loads just the 20.
        GM.player.SpendResource(ResourceType.wood, 10); // spent elsewhere: only the 20 left are loaded
        A.StartConversion();
        Assert.Equal(0, Res(GM, ResourceType.wood));
        // The output follows the amount actually loaded: 20 / currentTransmuteExchangeUp.
        Assert.Equal(20 / A.currentTransmuteExchangeUp, A.alchemizerSlot[0].alchemyVat.conversionData.amountOut, 6);
        NoErrors();
    }

    [Fact]
    public void ApothecarySellsUsablesForMulletsWithCreditsAndXp()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        GM.player.GainResource(ResourceType.mullets, 5000, GM);
        double mullets = Res(GM, ResourceType.mullets);
        // In purchase mode, selecting a slot starts at quantity 1, and a step of 99 takes the
        // whole stock.
        P.EnterPurchaseMode();
        StoreSellSlot slot = StoreSlot(P, 0);
        ItemStock stock = GM.player.apothecary.itemStock[0];
        int qty = stock.quantity;

        slot.SelectItem();
        Assert.Equal(1, P.quantitySelectedForPurchase);
        P.ChangeQuantityButton(99);
        Assert.Equal(qty, P.quantitySelectedForPurchase);
        P.PurchaseItem();

        ItemData data = ItemDB.GetItemData(stock.itemID);
        Assert.Equal(qty, Usables(GM, stock.itemID));
        // Mullets drop by quantity × unit cost.
        Assert.Equal(mullets - qty * stock.cost, Res(GM, ResourceType.mullets), 6);
        // Credits are quantity × item level × apothecaryCreditBonus. For example, 3 of a level-2
        // item with a bonus of 1 give 6.
        Assert.Equal(qty * data.level * P.apothecaryCreditBonus, Res(GM, ResourceType.marketCredits), 6);
        Assert.True(P.apothecaryFeature.XP > 0);
        // A stock entry that is bought out is removed from the list.
        Assert.DoesNotContain(stock, GM.player.apothecary.itemStock);
        NoErrors();
    }

    [Fact]
    public void ApothecaryRefusesAPurchaseItCannotAfford()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        GM.player.SpendResource(ResourceType.mullets, Res(GM, ResourceType.mullets));
        P.EnterPurchaseMode();
        ItemStock stock = GM.player.apothecary.itemStock[0];
        int qty = stock.quantity;
        StoreSlot(P, 0).SelectItem();
        // The button is disabled, and calling PurchaseItem directly also changes nothing.
        Assert.False(P.purchaseItemButton.interactable);
        P.PurchaseItem();
        Assert.Equal(0, Usables(GM, stock.itemID));
        Assert.Equal(qty, stock.quantity);
        Assert.Equal(0, Res(GM, ResourceType.marketCredits));
        NoErrors();
    }

    [Fact]
    public void DonatedUsablesEarnCredits()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        Drop(GM, 1400, 3);
        P.EnterDonateMode();
        InventorySlot box = P.donateInventorySlots[0];
        // Using a donate slot selects its item, and 99 selects all 3 held.
        box.UseItem();
        P.ChangeQuantityButton(99);
        Assert.Equal(3, P.quantitySelectedForDonation);
        // The credit for each donated item is computed before donating, and the total is 3 × each.
        double each = P.DetermineDonateCredit(ItemDB.GetItemData(1400));
        P.DonateItem();

        Assert.Equal(0, Usables(GM, 1400));
        Assert.Equal(3, GM.player.inv.GetItemMetrics(1400).GetMetricValue(MetricType.donated));
        Assert.Equal(3 * each, Res(GM, ResourceType.marketCredits), 6);
        Assert.True(P.apothecaryFeature.XP > 0);
        NoErrors();
    }

    [Fact]
    public void StorageKeepsUsablesAndChargesCreditsForThem()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        Drop(GM, 1400, 30);
        Drop(GM, 1520, 5);
        GM.player.GainResource(ResourceType.marketCredits, 10, GM);
        P.EnterStorageMode();

        // Each pass stores the stack in box 0. Once the first stack is stored, the other one moves
        // into box 0, so two passes store all 35.
        P.inventoryStorageDisplayBoxes[0].UseItem();
        P.ChangeQuantityButton(99);
        Assert.True(P.storeRetrieveButton.interactable);
        P.TransferItemToOrFromStorage();
        P.inventoryStorageDisplayBoxes[0].UseItem();
        P.ChangeQuantityButton(99);
        P.TransferItemToOrFromStorage();
        Assert.Empty(GM.player.inv.consumables);
        Assert.Equal(35, GM.player.apothecary.HowManyInStorage());

        // Sorting by type puts 1400 before 1520.
        P.SortStorage("type");
        Assert.Equal(new[] { 1400, 1520 }, GM.player.apothecary.storage.Select(s => s.itemID));
        // Selecting a stored item turns the button into Retrieve.
        P.storageDisplayBoxes[0].UseItem();
        Assert.Equal("Retrieve", P.storeRetreiveButtonText.text);
        P.transferItemAmountInput.text = "12";
        // The typed 12 is validated before the transfer, which leaves 30 − 12 = 18 stored.
        P.ValidateAmountEntered();
        P.TransferItemToOrFromStorage();
        Assert.Equal(12, Usables(GM, 1400));
        Assert.Equal(18, GM.player.apothecary.GetStoredQty(1400));

        // Computes the charge for 300.2 seconds. The test expects exactly that much to be taken
        // during a 301-second run.
        double upkeep = P.CalculateStorageCharge(300.2f, true);
        Assert.True(upkeep > 0);
        EngineHost.Run(301);
        Assert.Equal(10 - upkeep, Res(GM, ResourceType.marketCredits), 6);
        NoErrors();
    }

    [Fact]
    public void DistillerConcentratesUsablesIntoTheNextOne()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        ReachLevel(GM, 1);
        Assert.True(P.distillButton.interactable);
        Drop(GM, 1401, 1); // the stronger one was found once
        Drop(GM, 1400, 12);
        GM.player.GainResource(ResourceType.marketCredits, 100, GM);
        P.EnterDistillMode();
        P.ShowDistillerPanel();
        // Box 1 holds the 1400 stack, which the load asserts confirm.
        P.inventoryDistillerDisplayBoxes[1].UseItem();
        // The first toggle sets concentrating.
        P.SetConcentrateOrDilute();
        Assert.True(P.concentrating);
        P.ChangeQuantityButton(99);
        Assert.Equal(12, P.quantitySelectedForDistilling);
        Assert.True(P.loadDistillerButton.interactable);
        // The cost is 12 × the per-item concentrating cost, paid in credits when loading.
        double cost = 12 * P.CalculateDistillCost(ItemDB.GetItemData(1400), true);
        P.LoadDistiller();

        Distiller distiller = GM.player.apothecary.distillers[0];
        DistillerSlot slot = P.distillerSlots[0];
        Assert.Equal(0, Usables(GM, 1400));
        Assert.Equal(100 - cost, Res(GM, ResourceType.marketCredits), 6);
        // The distiller records the source, its quantity and the next item as the target.
        Assert.Equal((1400, 12d, 1401), (distiller.sourceItemID, distiller.sourceItemQty, distiller.targetItemID));
        Assert.True(slot.distilling);

        // Runs twelve items' distilling time plus 2 seconds of slack.
        EngineHost.Run(12 * CustomFunctions.CalculateDistillingTime(2, true, P.apothecaryDistillSpeedBonus) + 2);
        Assert.False(slot.distilling);
        Assert.True(slot.collectButtonPanel.gameObject.activeSelf);
        slot.CollectItemFromDistiller("inventory");
        Assert.Equal(1 + 4, Usables(GM, 1401)); // twelve make four, the ticks' thirds summed whole
        Assert.Equal(0, distiller.sourceItemID);
        NoErrors();
    }

    [Fact]
    public void DistillerRefusesTooFewToConcentrateAndDilutesEachIntoTwo()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        ReachLevel(GM, 1);
        Drop(GM, 1401, 2);
        Drop(GM, 1402, 1);
        GM.player.GainResource(ResourceType.marketCredits, 100, GM);
        P.EnterDistillMode();
        P.ShowDistillerPanel();
        // Box 0 is the 1401 pair.
        P.inventoryDistillerDisplayBoxes[0].UseItem();
        P.SetConcentrateOrDilute();
        P.ChangeQuantityButton(99);
        Assert.False(P.loadDistillerButton.interactable); // two are too few to concentrate
        // With the button disabled, calling LoadDistiller directly neither loads nor spends.
        P.LoadDistiller();
        Assert.Equal(2, Usables(GM, 1401));
        Assert.Equal(100, Res(GM, ResourceType.marketCredits));

        // Toggling again switches to diluting, which loads both 1401.
        P.SetConcentrateOrDilute();
        Assert.False(P.concentrating);
        P.ChangeQuantityButton(99);
        P.LoadDistiller();
        Assert.Equal(0, Usables(GM, 1401));
        double credits = Res(GM, ResourceType.marketCredits);
        P.ShowDistillerPanel(); // the only distiller is busy: nothing is loaded, nothing spent
        P.inventoryDistillerDisplayBoxes[0].UseItem();
        P.ChangeQuantityButton(99);
        P.LoadDistiller();
        Assert.Equal((1, credits), (Usables(GM, 1402), Res(GM, ResourceType.marketCredits)));
        // Runs two items' diluting time plus slack. Each 1401 dilutes into two 1400, which gives
        // 4.
        EngineHost.Run(2 * CustomFunctions.CalculateDistillingTime(4, false, P.apothecaryDistillSpeedBonus) + 2);
        P.distillerSlots[0].CollectItemFromDistiller("inventory");
        Assert.Equal(4, Usables(GM, 1400));
        NoErrors();
    }

    [Fact]
    public void BrewerBrewsAUsableFromMaterials()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        ReachLevel(GM, 3);
        Assert.True(P.brewButton.interactable);
        GM.player.GainResource(ResourceType.marketCredits, 100, GM);
        P.EnterBrewMode();
        P.ShowBrewSelectItemPanel(0);
        // Picks the first visible recipe that lists a single ingredient.
        InventorySlot box = P.brewingItemSelectionDisplayBoxes.First(b => b.gameObject.activeSelf && b.data != null && b.data.brewIngredients.Count == 1);
        ItemData data = box.data;
        int ingredient = data.brewIngredients[0];
        Drop(GM, ingredient, 4);
        box.UseItem();
        Assert.Same(data, P.selectedBrewItemData);
        P.ChangeQuantityButton(99);
        // Holding 4 of the ingredient allows 4 brews here.
        Assert.Equal(4, P.quantitySelectedForBrewing);
        Assert.True(P.startBrewingButton.interactable);
        P.StartBrewing();

        Brewer brewer = GM.player.apothecary.brewers[0];
        BrewerSlot slot = P.brewingSlots[0];
        Assert.Equal(0, Materials(GM, ingredient));
        // Credits drop by 4 × the brew cost of each item.
        Assert.Equal(100 - 4 * P.CalculateBrewCost(data), Res(GM, ResourceType.marketCredits), 6);
        Assert.Equal((data.id, 4), (brewer.itemBrewing, brewer.totalToBrew));
        // After 4 items' brewing time plus 2 seconds, the slot reads Complete. Collecting puts the
        // 4 into inventory and clears the brewer.
        EngineHost.Run(4 * CustomFunctions.CalculateBrewingTime(data.level, P.apothecaryBrewSpeedBonus) + 2);
        Assert.Equal("Complete", slot.mainLabel.text);
        slot.CollectItemFromBrewer("inventory");
        Assert.Equal(4, Usables(GM, data.id));
        Assert.Equal(0, brewer.itemBrewing);
        NoErrors();
    }

    [Fact]
    public void BrewerCannotStartWithoutTheMaterialsOrTheCredits()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        ReachLevel(GM, 3);
        P.EnterBrewMode();
        P.ShowBrewSelectItemPanel(0);
        InventorySlot box = P.brewingItemSelectionDisplayBoxes.First(b => b.gameObject.activeSelf && b.data != null && b.data.brewIngredients.Count == 1);
        box.UseItem();
        P.ChangeQuantityButton(99);
        // With no ingredient held, the quantity is 0 and brewing cannot start.
        Assert.Equal(0, P.quantitySelectedForBrewing);
        Assert.False(P.startBrewingButton.interactable);

        int ingredient = box.data.brewIngredients[0];
        Drop(GM, ingredient, 4);
        box.UseItem();
        P.ChangeQuantityButton(99);
        Assert.Equal(4, P.quantitySelectedForBrewing);
        Assert.False(P.startBrewingButton.interactable); // no credits to heat the vials
        // Even when called directly, StartBrewing leaves the brewer idle and the materials
        // untouched.
        P.StartBrewing();
        Assert.Equal(0, GM.player.apothecary.brewers[0].itemBrewing);
        Assert.Equal(4, Materials(GM, ingredient));
        NoErrors();
    }

    [Fact]
    public void UpgradePointsAreBoughtAndSpentOnUpgrades()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        // The new game's 10 mullets plus 1990 give 2000. The first point costs 1000, leaving 1000.
        GM.player.GainResource(ResourceType.mullets, 1990, GM);
        P.EnterUpgradeMode();

        // Buying opens a confirmation panel, and only ConfirmPurchase completes the buy.
        P.BuyUpgradePoint(1);
        Assert.True(P.confirmationPanel.gameObject.activeSelf);
        P.ConfirmPurchase();
        Assert.Equal(1, GM.player.apothecary.boughtUpgradePoints[1]);
        Assert.Equal(1000, Res(GM, ResourceType.mullets));
        Assert.Equal(1, GM.player.apothecary.CalculateAvailableUpgradePoints(GM, P.apothecaryFeature));

        double speed = P.apothecaryBrewSpeedBonus;
        P.BuyUpgrade(6);
        P.ConfirmPurchase();
        Assert.Equal(1, GM.player.apothecary.upgradeLevels[6]);
        // One level of upgrade 6 multiplies the brew speed bonus by 1.1.
        Assert.Equal(1.1 * speed, P.apothecaryBrewSpeedBonus, 6);

        // Both attempts are refused: no upgrade point is left, and the 1000 held cannot pay 2000.
        // Levels, points and mullets stay unchanged.
        P.BuyUpgrade(6); // no points left
        P.ConfirmPurchase();
        P.BuyUpgradePoint(1); // the next one costs 2000
        P.ConfirmPurchase();
        Assert.Equal(1, GM.player.apothecary.upgradeLevels[6]);
        Assert.Equal(1, GM.player.apothecary.boughtUpgradePoints[1]);
        Assert.Equal(1000, Res(GM, ResourceType.mullets));
        NoErrors();
    }

    [Fact]
    public void TheStoreRestocksAndApothecaryHeroesArePaidOverTime()
    {
        ApothecaryManager P = NewApothecary(out GameManager GM);
        // Opening the first hero's details selects that hero, and SetHeroActivity then acts on
        // them.
        GM.heroMgr.heroPanel.GetComponentsInChildren<HeroManagerSlot>()[0].ShowMyDetails();
        Assert.True(GM.heroMgr.SetHeroActivity(Activities.apothecary));
        ItemStock old = GM.player.apothecary.itemStock[0];
        GM.player.apothecary.stockResetTimer = 2; // as a save half a day on holds
        // Hourly pay is computed for 3600 seconds and then divided by the credit bonus.
        double hourly = P.ProcessHeroWorkerCreditPay(3600, true) / P.apothecaryCreditBonus;

        EngineHost.Run(301);
        Assert.DoesNotContain(old, GM.player.apothecary.itemStock);
        Assert.NotEmpty(GM.player.apothecary.itemStock);
        // After running out, the restock timer is reset to between 41000 and 42000 seconds.
        Assert.InRange(GM.player.apothecary.stockResetTimer, 41000, 42000);
        // The expected credits are the hourly figure scaled to 300.2 seconds, compared to 3
        // decimal places.
        Assert.Equal(hourly * 300.2 / 3600, Res(GM, ResourceType.marketCredits), 3);
        Assert.True(P.apothecaryFeature.XP > 0);
        NoErrors();
    }
}
