/*
 * Plays the library and garden through their manager handlers, starting from a new game with the
 * fortress unlocked, workers optionally added, mullets granted and the chosen building
 * constructed. WithBuilding then switches to that building's tab: 48 opens the garden, any other
 * id the library. Long waits use ReloadThroughTitle, which returns a new GameManager after the
 * given seconds. Tests therefore re-read managers, plots and books from the returned instance
 * instead of keeping the old ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The library (studying books, upgrades, workers) and the garden (plots, all-plot actions, trolls), played as a user would.
public class LibraryGardenTests
{
    /// <summary>
    /// Seconds in an hour, used to size the reload waits.
    /// </summary>
    const float Hour = 3600;

    static double Res(GameManager GM, ResourceType type) => GM.player.GetResource(type).amount;

    /// <summary>
    /// Lets 1.5 seconds pass so a story box can appear, then closes it if a PlotPanel is found.
    /// </summary>
    static void CloseStory()
    {
        EngineHost.Run(1.5f);
        EngineHost.Find<PlotPanel>()?.CloseBox();
    }

    // A new game with the fortress open (as the first miniboss opens it), workers if asked (as world 3 brings them),
    // and the building built from its manage panel with the mullets it costs.
    static GameManager WithBuilding(int id, bool workers = false)
    {
        GameManager GM = Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.player.fortress.UnlockFortress(GM);
        CloseStory();
        if (workers)
        {
            GM.UnlockWorkers();
            CloseStory();
        }
        GM.player.GainResource(ResourceType.mullets, 5000, GM);
        GM.fortressMgr.GetBuildingSlot(id).PressManageButton();
        GM.fortressMgr.StartConstruction();
        // Waits 301 seconds for the garden (48) and 241 seconds for any other building, so
        // construction completes before the tab opens.
        EngineHost.Run(id == 48 ? 301 : 241);
        CloseStory();
        GM.ChangeTabs(id == 48 ? GM.gardenGroup : GM.libraryGroup);
        return GM;
    }

    // the plot box's manage button, the select-plant button, the corn button and "plant this", confirmed
    static void PlantCorn(GameManager GM)
    {
        GM.gardenMgr.gardenPlotBoxes[0].ShowManagePlotPanel();
        GM.gardenMgr.ShowSelectPlantPlanel();
        GM.gardenMgr.SelectThisPlantToGrow(1);
        GM.gardenMgr.PlantThisPlant();
        GM.gardenMgr.ConfirmAction();
    }

    /// <summary>
    /// Checks out book 200 for the only hero and lets two library ticks run. It then reloads for
    /// one finished chapter, which gives a 1.01 bonus and multiplies the mullets mod by it.
    /// Returning the book clears both the hero's book and the reader id.
    /// </summary>
    [Fact]
    public void AHeroStudiesACheckedOutBookForChaptersLibraryXpAndItsBonus()
    {
        GameManager GM = WithBuilding(45);
        Assert.True(GM.player.GetFeature(Feature.library).unlocked);
        Book book = GM.player.library.UnlockNextBook(GM); // what a tunnel or expedition find calls
        GM.ChangeTabs(GM.libraryGroup);
        LibraryMgr L = GM.libraryMgr;
        Hero hero = GM.player.heroes[0];

        BookSlot slot = L.accountBookSlots[0];
        Assert.Equal(200, slot.data.id);
        slot.ShowBookDetails();
        Assert.Equal("Check Out", L.checkOutButtonText.text);
        L.ChangeSelectedHero(1); // the only hero: it stays selected
        Assert.Same(hero, L.selectedHero);
        L.CheckOutOrReturnBook();
        // Checkout links both ways: the hero holds the book id and the book holds the hero's id.
        Assert.Equal((200, hero.id), (hero.currentBook, book.hero_reader_id));

        double mullets = GM.GetGlobalModValue(GlobalModTypes.mullets);
        EngineHost.Run(61); // two library ticks
        Assert.InRange(book.currentChapterProgress, 1, 3600);
        Assert.True(L.libraryFeature.XP > 0);

        GM = GM.ReloadThroughTitle(20000); // enough for one chapter at an adventurer's study rate
        L = GM.libraryMgr;
        book = GM.player.library.GetBook(200);
        Assert.Equal(1, book.chaptersComplete);
        Assert.Equal(1.01, book.DetermineBonus(GM), 6);
        // The mullets mod read before the chapter, times 1.01, equals the value afterwards, so the
        // bonus is applied once.
        Assert.Equal(mullets * 1.01, GM.GetGlobalModValue(GlobalModTypes.mullets), 6);

        GM.ChangeTabs(GM.libraryGroup);
        L.accountBookSlots[0].ShowBookDetails();
        Assert.Equal(("1", "Return"), (L.detailsChaptersComplete.text, L.checkOutButtonText.text));
        L.CheckOutOrReturnBook();
        Assert.Equal((0, 0), (GM.player.heroes[0].currentBook, book.hero_reader_id));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Checks that workers stop at the three free ones and raise the library bonus, and that 1000
    /// XP buys two levels of upgrade 0 for a 1.04 study rate. It also checks that the advance-book
    /// toggle appears after buying item 88 in the dragon-mullet store.
    /// </summary>
    [Fact]
    public void LibraryUpgradePointsWorkersAndTheBoughtAdvanceToggle()
    {
        GameManager GM = WithBuilding(45, workers: true);
        LibraryMgr L = GM.libraryMgr;
        GameFeature library = GM.player.GetFeature(Feature.library);

        L.ChangeWorkerAmount(-1); // none to take back
        Assert.Equal(0, library.assignedWorkers);
        double bonus = L.DetermineLibraryBonus();
        for (int i = 0; i < 4; i++) L.ChangeWorkerAmount(1); // the fourth finds no free worker
        Assert.Equal((3, "3"), (library.assignedWorkers, L.workerText.text));
        Assert.True(L.DetermineLibraryBonus() > bonus);
        L.ChangeWorkerAmount(-1);
        Assert.Equal(2, library.assignedWorkers);

        LibraryUpgradeSlot slot = L.overlayUpgradesBox.GetComponentsInChildren<LibraryUpgradeSlot>()[0]; // upgrade 0, study speed
        slot.Upgrade(); // level 0: no point yet
        Assert.Equal(0, GM.player.library.upgradeLevels[0]);
        library.GainXP(1000, GM); // what studying pays out: levels 1 and 2 both start at 1000 XP
        L.ToggleOverlay();
        Assert.Equal(2, GM.player.library.GetAvailableUpgradePoints(GM));
        double rate = L.CalculateTotalStudyBonus(GM.player.heroes[0]);
        for (int i = 0; i < 3; i++) slot.Upgrade(); // the third finds no point left
        Assert.Equal((2, "0", "Lv 2"), (GM.player.library.upgradeLevels[0], L.overlayUpgPointsText.text, slot.upgradeLevel.text));
        // The two levels together multiply the study rate by 1.04, checked to six places.
        Assert.Equal(rate * 1.04, L.CalculateTotalStudyBonus(GM.player.heroes[0]), 6);

        // the auto study switcher shows only once bought in the dragon-mullet store
        Assert.False(L.advanceBookToggle.gameObject.activeSelf);
        // 25 dragon mullets pay for the automation purchase with id 88 on store tab 1, which is
        // confirmed before returning to the library.
        GM.player.GainResource(ResourceType.mullets6, 25, GM);
        GM.purchaseMgr.ShowDragonMulletStore();
        GM.purchaseMgr.SwitchTab(1);
        GM.purchaseMgr.automationBoxContainer.GetComponentsInChildren<PurchaseBox>().First(b => b.purchaseData?.id == 88).OneTimePurchase();
        GM.purchaseMgr.ConfirmPurchaseButtonPressed();
        GM.ChangeTabs(GM.libraryGroup);
        Assert.True(L.advanceBookToggle.gameObject.activeSelf);
        L.advanceBookToggle.isOn = true;
        // isOn is set before the handler runs, and the hero's advanceBook then reads true.
        L.ToggleAdvanceBook(false);
        Assert.True(GM.player.heroes[0].advanceBook);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Follows one plot: a confirmed planting goes into transition, and a 12 h reload moves it into
    /// growing. Replant and QuickReplant each harvest and count consecutive harvests, QuickHarvest
    /// empties the plot, and two 12 h reloads of bioengineering unlock plant 2 and its troll.
    /// </summary>
    [Fact]
    public void APlotPreparesGrowsIsHarvestedReplantedAndBioengineersTheNextPlant()
    {
        GameManager GM = WithBuilding(48); // the garden's unlock set up its first plot
        GardenMgr G = GM.gardenMgr;
        GardenPlot plot = GM.player.garden.gardenPlots[0];
        G.gardenPlotBoxes[0].ShowManagePlotPanel();
        G.ShowSelectPlantPlanel();
        // No plant is selected yet, so the plant button is disabled.
        Assert.False(G.plantThisPlantButton.interactable);
        G.SelectThisPlantToGrow(1);
        G.PlantThisPlant(); // asks first
        Assert.Equal(GardenPlotFunction.none, plot.currentActivity);
        G.ConfirmAction();
        Assert.Equal((GardenPlotFunction.transition, 1), (plot.currentActivity, plot.currentlyGrowing));
        float prep = plot.duration;
        EngineHost.Run(30);
        // 30 s of play lowers the remaining duration by about 30, allowing one second either way
        // for step timing.
        Assert.InRange(plot.duration, prep - 31, prep - 29);

        GM = GM.ReloadThroughTitle(12 * Hour); // 2 h preparing, then growing
        G = GM.gardenMgr;
        plot = GM.player.garden.gardenPlots[0];
        Assert.Equal(GardenPlotFunction.grow, plot.currentActivity);
        double harvest = plot.GetCurrentHarvestAmount(GM), corn = Res(GM, ResourceType.garden1), xp = G.gardenFeature.XP;
        Assert.True(harvest > 100);
        // cycle is corn's minimum growth duration divided by the garden's cycle time. 2.5 cycles
        // give 1 + 1.25 + 0.625 = 2.875.
        float cycle = PlantData.GetPlantData(1).minimumGrowthDuration / (float)G.gardenGrowthCycleTime;
        Assert.Equal(1 + 1.25 + 1.25 / 2, plot.DetermineDurationMult(GM, 1, 2.5f * cycle, 0), 4); // half a cycle counts half
        G.gardenPlotBoxes[0].ShowManagePlotPanel();
        G.Replant();
        G.ConfirmAction();
        Assert.Equal(corn + harvest, Res(GM, ResourceType.garden1), 6);
        Assert.True(G.gardenFeature.XP > xp);
        Assert.Equal((GardenPlotFunction.replant, 1), (plot.currentActivity, plot.consecutiveHarvestCount));

        GM = GM.ReloadThroughTitle(2 * Hour);
        plot = GM.player.garden.gardenPlots[0];
        GardenPlotBox box = GM.gardenMgr.gardenPlotBoxes[0];
        corn = Res(GM, ResourceType.garden1);
        harvest = plot.GetCurrentHarvestAmount(GM);
        box.QuickReplant();
        Assert.Equal((GardenPlotFunction.replant, 2), (plot.currentActivity, plot.consecutiveHarvestCount));
        Assert.Equal(corn + harvest, Res(GM, ResourceType.garden1), 6);

        GM = GM.ReloadThroughTitle(2 * Hour);
        G = GM.gardenMgr;
        plot = GM.player.garden.gardenPlots[0];
        corn = Res(GM, ResourceType.garden1);
        G.gardenPlotBoxes[0].QuickHarvest();
        G.ConfirmAction();
        Assert.Equal(GardenPlotFunction.none, plot.currentActivity);
        Assert.True(Res(GM, ResourceType.garden1) > corn);

        G.gardenPlotBoxes[0].ShowManagePlotPanel();
        // Engineering is started on the idle plot and confirmed; then corn is planted and
        // engineering started again. Both attempts leave the plot engineering.
        G.StartEngineering(); // an idle plot starts bioengineering
        G.ConfirmAction();
        Assert.Equal(GardenPlotFunction.engineer, plot.currentActivity);
        PlantCorn(GM);
        G.StartEngineering();
        G.ConfirmAction();
        Assert.Equal(GardenPlotFunction.engineer, plot.currentActivity);
        GM = GM.ReloadThroughTitle(12 * Hour);
        GM = GM.ReloadThroughTitle(12 * Hour); // 20 h of one plot's effort
        Assert.Equal(2, GM.player.garden.highestUnlockedPlant);
        // Finds the troll whose cost is paid in the second plant resource.
        int troll = GardenUpgradeData.GetUpgradeIdList().First(id => GardenUpgradeData.GetGardenUpgradeData(id).plantTypeCost == ResourceType.garden2);
        Assert.NotNull(GM.player.garden.GetGardenUpgrade(troll)); // the new plant lured its troll
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Uses the all-plot buttons to plant, harvest and engineer, then buys a plot upgrade: the one
    /// costing 200 corn is refused and the one costing 20 is bought.
    /// </summary>
    [Fact]
    public void AllPlotsArePlantedHarvestedAndEngineeredAtOnceAndAPlotUpgradeIsPaidInPlants()
    {
        GameManager GM = WithBuilding(48);
        GardenMgr G = GM.gardenMgr;
        G.ChangeQuickPlant(1); // only corn so far: it wraps round to corn
        Assert.Equal(1, GM.player.garden.quickPlant);
        G.QuickPlantAll();
        G.ConfirmAction();
        Assert.Equal(GardenPlotFunction.transition, GM.player.garden.gardenPlots[0].currentActivity);

        GM = GM.ReloadThroughTitle(12 * Hour);
        G = GM.gardenMgr;
        GardenPlot plot = GM.player.garden.gardenPlots[0];
        G.ToggleConfirmationBox(1); // no more questions
        Assert.False(GM.player.garden.confirmGardenActions);
        double harvest = plot.GetCurrentHarvestAmount(GM);
        G.QuickHarvestAll();
        // The whole harvest lands in garden1 and matches plot 0's amount to six places.
        Assert.Equal(harvest, Res(GM, ResourceType.garden1), 6);
        Assert.Equal(GardenPlotFunction.none, plot.currentActivity);
        G.gardenPlotBoxes[0].QuickEngineer(); // an idle plot is skipped
        Assert.Equal(GardenPlotFunction.none, plot.currentActivity);
        G.QuickPlantAll();
        // The plot is planted again first, so engineering takes hold this time, unlike on the idle
        // plot above.
        G.QuickEngineerAll();
        Assert.Equal(GardenPlotFunction.engineer, plot.currentActivity);

        G.gardenPlotBoxes[0].ShowManagePlotPanel();
        G.UpgradeGardenPlot(1); // 200 corn: too dear
        G.UpgradeGardenPlot(0); // 20 corn
        // Upgrade 0 reached level 1, while upgrade 1 stayed at 0.
        Assert.Equal(new[] { 1, 0 }, plot.upgrades.Take(2));
        Assert.Equal(harvest - 20, Res(GM, ResourceType.garden1), 6);
        Assert.Equal("LV 1", G.upgradeLevelText[0].text);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Checks that garden workers go up to one and back and that troll pages wrap both ways. Buying
    /// troll 1 spends 30 corn and multiplies defendRegular by 1.01, and troll 171's bonus goes to
    /// all dungeon resources while intervention regen stays at 1.
    /// </summary>
    [Fact]
    public void FedTrollsRaiseTheirBonusAndTheGardenTakesWorkers()
    {
        GameManager GM = WithBuilding(48, workers: true);
        GardenMgr G = GM.gardenMgr;
        G.AdjustWorkers(-1); // none to take back
        G.AdjustWorkers(1);
        Assert.Equal((1, "1"), (G.gardenFeature.assignedWorkers, G.workersText.text));
        G.AdjustWorkers(-1);
        Assert.Equal(0, G.gardenFeature.assignedWorkers);

        GM.player.GainResource(ResourceType.garden1, 50, GM); // a harvest's corn
        G.ShowUpgradePanel();
        G.ChangeUpgradePage(-1);
        // Going back from page 1 wraps to the last page; seven full pages of 12 hold 84, so page 8
        // shows 2.
        Assert.Equal("Page 8 of 8", G.upgradePageText.text); // 86 trolls, 12 a page, unfound ones shown
        Assert.Equal(86 - 84, G.gardenUpgradeSlots.Count(s => s.gameObject.activeSelf));
        G.ChangeUpgradePage(1);
        Assert.Equal("Page 1 of 8", G.upgradePageText.text);
        GardenUpgradeSlot chuck = G.gardenUpgradeSlots[0];
        Assert.Equal(1, chuck.data.id);
        double defend = GM.GetGlobalModValue(GlobalModTypes.defendRegular);
        chuck.PurchaseUpgrade();
        Assert.Contains("30 Cobbed Corn", G.confirmationText.text);
        G.ConfirmAction();
        // 50 corn less 30 leaves 20.
        Assert.Equal((1, 20d), (GM.player.garden.GetGardenUpgrade(1).level, Res(GM, ResourceType.garden1)));
        Assert.Equal(defend * 1.01, GM.GetGlobalModValue(GlobalModTypes.defendRegular), 6);
        G.gardenUpgradeSlots[0].PurchaseUpgrade(); // 60 corn: too dear
        G.ConfirmAction();
        Assert.Equal((1, 20d), (GM.player.garden.GetGardenUpgrade(1).level, Res(GM, ResourceType.garden1)));

        // the two trolls that eat bernerners: each bonus is read from its own troll
        while (GM.player.garden.GetGardenUpgrade(171) == null) GM.player.garden.UnlockNextUpgrade(); // as garden levels bring them
        GM.player.GainResource(ResourceType.garden18, 100, GM);
        // Rebuilding the filtered list takes in the trolls unlocked just above.
        G.BuildFilteredUpgIdList();
        GardenUpgradeSlot cragthrope = null;
        // Pages forward until troll 171 is on show, at most 8 times.
        for (int page = 0; page < 8 && cragthrope == null; page++)
        {
            G.ChangeUpgradePage(1);
            cragthrope = G.gardenUpgradeSlots.FirstOrDefault(s => s.gameObject.activeSelf && s.data?.id == 171);
        }
        cragthrope.PurchaseUpgrade();
        G.ConfirmAction();
        // One level of troll 171 gives 1.02 on dungeon resources while intervention regen stays at
        // 1, so the other bernerner troll's bonus is not taken from this one.
        Assert.Equal(1.02, GM.GetGlobalModValue(GlobalModTypes.allDungeonResources), 6);
        Assert.Equal(1, GM.GetGlobalModValue(GlobalModTypes.interventionPointRegen), 6);
        Assert.Empty(EngineHost.Errors);
    }
}
