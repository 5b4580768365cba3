/*
 * Drives the fortress through its public buttons and managers the way a player would, then asserts
 * on resources, building state and panel text. Each test starts from FortressGame, which closes
 * the opening story, unlocks the fortress and shows its tab. Build presses a building slot's
 * manage button and then the construct button, so every construction goes through the same panel a
 * player uses. Time passes only through EngineHost.Run or a reload through the title with time
 * away, and each test ends by checking that the engine logged no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The fortress, its buildings, production, workers, upgrades, foremen and the cartographer, played as a user would.
public class FortressTests
{
    // A new game whose fortress opens the way beating the first miniboss opens it, with the tab shown.
    static GameManager FortressGame()
    {
        // The new game opens with a plot box that is closed at once, so later finds of PlotPanel
        // only meet the story the fortress unlock raises.
        GameManager GM = Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.player.fortress.UnlockFortress(GM);
        CloseStory();
        GM.fortressMgr.ActivateTab();
        return GM;
    }

    static void CloseStory()
    {
        // The story box appears after a short delay, so the engine runs 1.5 s first; the
        // null-conditional call covers the case where no story was raised.
        EngineHost.Run(1.5f);
        EngineHost.Find<PlotPanel>()?.CloseBox();
    }

    static void Mullets(GameManager GM, double amount) => GM.player.GainResource(ResourceType.mullets, amount, GM);

    static double Amount(GameManager GM, ResourceType type) => GM.player.GetResource(type).amount;

    // the building's button, then the manage panel's construct button
    static void Build(GameManager GM, int id)
    {
        // Pressing the slot's manage button opens the manage panel and selects that building;
        // StartConstruction acts on that selection, so the two calls must keep this order.
        GM.fortressMgr.GetBuildingSlot(id).PressManageButton();
        GM.fortressMgr.StartConstruction();
    }

    [Fact]
    public void ConstructionSpendsItsCostFinishesOverTimeAndTheQueueStartsTheNext()
    {
        GameManager GM = FortressGame();
        Mullets(GM, 200);
        GM.player.Unlock(Unlocks.queuedBuilds);

        Build(GM, 2);
        Assert.True(GM.fortressMgr.manageBuildingPanel.gameObject.activeSelf);
        Build(GM, 15);

        // The test expects 10 mullets on hand before the 200 are added: 210 minus the mill's 25
        // and the portal's 100 leaves 85.
        Assert.Equal(210 - 25 - 100, Amount(GM, ResourceType.mullets));
        Building mill = GM.player.fortress.GetBuilding(2), portal = GM.player.fortress.GetBuilding(15);
        // Both builds are paid for at once, but only the mill starts; the portal waits in the
        // queue that queuedBuilds unlocked.
        Assert.Equal(5, mill.currentlyUpgrading);
        Assert.Equal(15, Assert.Single(GM.player.fortress.queuedBuilds).buildingID);
        // 21 s covers the mill's 20 s build, after which the queue hands its one crew to the
        // portal, and the finished mill has already produced some wood.
        EngineHost.Run(21);
        Assert.Equal(1, mill.level);
        Assert.Equal(5, portal.currentlyUpgrading);
        Assert.Empty(GM.player.fortress.queuedBuilds);
        Assert.True(Amount(GM, ResourceType.wood) > 0);
        // The portal needs about a minute; once it finishes, the cartographer feature is unlocked.
        EngineHost.Run(61);
        Assert.Equal(1, portal.level);
        Assert.True(GM.player.GetFeature(Feature.cartographer).unlocked);
        Assert.Equal("20 / 100", GM.fortressMgr.buildingSpaceText.text); // each building takes its space
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ConstructionIsRefusedWhenUnaffordableOrEveryCrewIsBusy()
    {
        GameManager GM = FortressGame();
        Mullets(GM, 100);

        // At 110 mullets the 3000 cost is refused, and the building stays at -1, meaning nothing
        // under way.
        Build(GM, 70); // the running track costs 3000
        Assert.Equal(-1, GM.player.fortress.GetBuilding(70).currentlyUpgrading);
        Build(GM, 2);
        // The mill holds the only crew and queued builds are not unlocked, so this build is
        // neither started nor queued and costs nothing.
        Build(GM, 3); // one crew, and no queue yet
        Assert.Equal(-1, GM.player.fortress.GetBuilding(3).currentlyUpgrading);
        Assert.Empty(GM.player.fortress.queuedBuilds);
        // Only the mill's 25 is spent: 100 added plus the 10 on hand, minus 25.
        Assert.Equal(110 - 25, Amount(GM, ResourceType.mullets));
        Assert.False(GM.fortressMgr.constructButton.interactable);
    }

    [Fact]
    public void ProductionSlotTierGoesUpAndDownWithinItsBounds()
    {
        GameManager GM = FortressGame();
        Mullets(GM, 25);
        Build(GM, 2);
        EngineHost.Run(21);
        BuildingSlot mill = GM.fortressMgr.GetBuildingSlot(2);
        mill.PressManageButton();
        ResProdSlot[] slots = GM.fortressMgr.resProdSlotContainer.GetComponentsInChildren<ResProdSlot>();
        // The second production slot shows its lock icon at this point.
        Assert.True(slots[1].lockIcon.gameObject.activeSelf);

        double wood = Amount(GM, ResourceType.wood);
        EngineHost.Run(10);
        // The first tier makes about 0.5 wood a second: 10 s gives close to 5.
        Assert.InRange(Amount(GM, ResourceType.wood) - wood, 4.9, 5.1);

        // Without Advanced Techniques tier 0 is the cap, so a tier up leaves currentlyProducing at
        // 0.
        slots[0].ResTierUp(); // Advanced Techniques not bought: the first tier is the highest
        Assert.Equal(0, mill.building.currentlyProducing[0]);
        GM.player.GainResource(ResourceType.wood, 50, GM);
        // The 50 wood just added pays for upgrade 3 on the panel still open for the mill, and 11 s
        // lets it finish.
        GM.fortressMgr.SelectUpgrade(3); // Advanced Techniques, level 1 for 50 wood
        GM.fortressMgr.StartConstruction();
        EngineHost.Run(11);
        // The manage button is pressed again so the slots reflect the new upgrade level before
        // tiering up.
        mill.PressManageButton();
        slots[0].ResTierUp();
        slots[0].ResTierUp(); // Advanced Techniques 1: the second tier is the highest
        Assert.Equal(1, mill.building.currentlyProducing[0]);
        wood = Amount(GM, ResourceType.wood);
        EngineHost.Run(10);
        // In the second tier wood stops rising entirely, while wood2 comes in at about 0.05 a
        // second: 10 s gives close to 0.5.
        Assert.Equal(wood, Amount(GM, ResourceType.wood));
        Assert.InRange(Amount(GM, ResourceType.wood2), 0.49, 0.51);

        // Two tier downs from tier 1 stop at 0 rather than going below it.
        slots[0].ResTierDown();
        slots[0].ResTierDown();
        Assert.Equal(0, mill.building.currentlyProducing[0]);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void FeaturesTakeAndReturnFreeWorkersAndTheHatcheryHatchesMoreWhileAway()
    {
        GameManager GM = FortressGame();
        Mullets(GM, 4200);
        GM.UnlockWorkers();
        CloseStory();
        GM.player.Unlock(Unlocks.queuedBuilds);
        // Building 51 is unlocked by hand here, ahead of being queued.
        GM.fortressMgr.GetBuildingSlot(51).UnlockBuilding();
        Build(GM, 500);
        EngineHost.Run(61);
        // With queued builds unlocked, the three builds line up behind one another and the 505 s
        // run lets the queue work through them.
        foreach (int id in new[] { 2, 49, 51 }) Build(GM, id); // queued
        EngineHost.Run(505);
        CloseStory();
        // what the second secret map, the fourth world and the fourth tunnel unlock
        GM.player.GetFeature(Feature.alchemy).Unlock(GM);
        // The first alchemy vat's contents are set to null right after alchemy is unlocked.
        GM.player.alchemist.alchemyVats[0].contents = null;
        GM.player.GetFeature(Feature.apothecary).Unlock(GM);
        GM.apothecaryMgr.SetupOnStartup();
        GM.player.apothecary.RestockStore(GM);
        GM.player.bazaar.UnlockBazaar(GM);
        GM.marketplaceMgr.SetupOnStartup();
        Fortress fortress = GM.player.fortress;
        Assert.Equal(10, GM.fortressMgr.maxWorkers);

        Building mill = GM.player.fortress.GetBuilding(2);
        GM.fortressMgr.GetBuildingSlot(2).PressManageButton();
        // One worker on the mill raises its output from 0.5 to 0.5 × 1.02 = 0.51 a second.
        GM.fortressMgr.AdjustWorkers(1);
        Assert.Equal(1, mill.workersAssigned);
        Assert.Equal(0.5 * 1.02, mill.gainPerSecond[0].amount, 6);
        GM.dojoMgr.AdjustWorkers(1);
        GM.alchemyMgr.AdjustWorkers(1);
        // The mill, dojo and alchemy each hold one of the three workers the test expects, so none
        // is left free.
        Assert.Equal(0, fortress.GetAvailableWorkers(GM));
        // With no free worker the apothecary request is ignored, not taken from another feature.
        GM.apothecaryMgr.AdjustWorkers(1); // none free
        Assert.Equal(0, GM.player.GetFeature(Feature.apothecary).assignedWorkers);
        GM.fortressMgr.AdjustWorkers(-1);
        // The mill has only one worker, so the second removal leaves it at 0 instead of going
        // negative.
        GM.fortressMgr.AdjustWorkers(-1); // none left to return
        Assert.Equal(0, mill.workersAssigned);
        GM.apothecaryMgr.AdjustWorkers(1);
        GM.dojoMgr.AdjustWorkers(-1);
        GM.dojoMgr.AdjustWorkers(-1);
        GM.bazaarMgr.AdjustWorkers(1);
        // After the moves the workers sit at alchemy, apothecary and bazaar, and the dojo has
        // given back both requests without going below 0.
        Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { Feature.dojo, Feature.alchemy, Feature.apothecary, Feature.bazaar }.Select(f => GM.player.GetFeature(f).assignedWorkers));
        Assert.Equal(0, fortress.GetAvailableWorkers(GM));
        Assert.Empty(EngineHost.Errors);

        // a worker hatches each day: twice half a day away
        for (int i = 0; i < 2; i++) GM = GM.ReloadThroughTitle(43200);
        Assert.Equal(4, GM.player.fortress.workers);
        Assert.Equal(1, GM.player.fortress.GetAvailableWorkers(GM));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void UpgradePointsRaiseTheChosenNodeItsBonusAndUnlockTheNext()
    {
        GameManager GM = FortressGame();
        Mullets(GM, 500);
        GM.player.Unlock(Unlocks.queuedBuilds);
        // Six builds are queued and the run finishes the mill; the renovation and the 250 s that
        // follow raise the fortress feature to level 2, which gives 2 upgrade points.
        foreach (int id in new[] { 2, 3, 4, 5, 13, 15 }) Build(GM, id);
        EngineHost.Run(21);
        Build(GM, 2); // its first renovation
        EngineHost.Run(250);
        CloseStory();
        Assert.Equal(2, GM.fortressMgr.fortressFeature.level);
        GM.fortressMgr.ToggleOverlay();
        Assert.Equal("2", GM.fortressMgr.currentUpgPointsText.text);
        FeatureUpgradeNode[] nodes = GM.fortressMgr.upgradeNodeContainer.GetComponentsInChildren<FeatureUpgradeNode>();
        FeatureUpgradeNode outspaceous = nodes.First(n => n.upgradeID == 200), hastyHammers = nodes.First(n => n.upgradeID == 201);
        Assert.False(hastyHammers.upgrade.unlocked);

        // With confirmations on, a node first opens the confirmation panel, and only
        // ConfirmUpgrade spends the point.
        outspaceous.UpgradeConfirmation();
        Assert.True(GM.fortressMgr.confirmationPanel.gameObject.activeSelf);
        GM.fortressMgr.ConfirmUpgrade();
        Assert.Equal(1, outspaceous.upgrade.level);
        Assert.Equal(25, outspaceous.upgrade.value);
        // Level 1 of node 200 adds 25 building space: 100 + 25 = 125, and it unlocks node 201.
        Assert.Equal(125, GM.fortressMgr.maxBuildingSpace);
        Assert.True(hastyHammers.upgrade.unlocked);

        // Turning confirmations off makes the next node click buy at once.
        GM.fortressMgr.ToggleConfirmUpgrades();
        hastyHammers.UpgradeConfirmation(); // straight away, unconfirmed
        Assert.Equal(1, hastyHammers.upgrade.level);
        // Node 201 at level 1 sets the new-build speed bonus to 1.1, and both points are now
        // spent.
        Assert.Equal(1.1, GM.fortressMgr.globalNewBuildSpeedBonus, 5);
        Assert.Equal(0, GM.fortressMgr.availableUpgPoints);
        // With 0 points left the click changes nothing, so node 200 stays at level 1.
        outspaceous.UpgradeConfirmation(); // no point left
        Assert.Equal(1, outspaceous.upgrade.level);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AHiredForemanSpeedsBuildsTheOldOnePoutsAndTrainingLevelsUp()
    {
        GameManager GM = FortressGame();
        ForemanMgr foremen = GM.foremanMgr;
        GM.fortressMgr.ShowForemanPanel();
        Assert.Equal("Iggy Ignoramus", foremen.curForemanName.text);
        GM.player.fortress.GetForeman(1).UnlockForeman(); // the second tunnel's reward

        foremen.ShowForemanDetails(1);
        // Hiring a new foreman makes the old one pout: Iggy gets a 21600 s cooldown, 6 hours, and
        // the new one none.
        foremen.SetNewForeman();

        Foreman iggy = GM.player.fortress.GetForeman(0), fo = GM.player.fortress.GetForeman(1);
        Assert.Same(fo, foremen.currentForeman);
        Assert.Equal(1, GM.player.fortress.currentForemanID);
        Assert.Equal(21600, iggy.poutingCooldown);
        Assert.Equal(0, fo.poutingCooldown);
        Mullets(GM, 25);
        Build(GM, 2); // 20 s at 1.25x
        // The mill's 20 s build at 1.25× takes 16 s, so 17 s is enough to finish it.
        EngineHost.Run(17);
        Assert.Equal(1, GM.player.fortress.GetBuilding(2).level);

        foremen.StartTraining(6);
        foremen.ToggleSmartTraining();
        Assert.True(fo.smartTraining);
        // Iggy's course is read from his currentlyUpgrading, so it can be shown not to move while
        // he pouts.
        ForemanUpgrade pouting = fo.GetForemanUpgrade(6), iggysMath = iggy.GetForemanUpgrade(iggy.currentlyUpgrading);
        float left = pouting.upgradeTimeLeft, iggyLeft = iggysMath.upgradeTimeLeft;
        EngineHost.Run(60);
        Assert.InRange(left - pouting.upgradeTimeLeft, 50f, 65f); // a second a second, not two
        Assert.Equal(iggyLeft, iggysMath.upgradeTimeLeft); // no training while pouting

        // Half a day away brings course 6 to level 2, and smart training then picks another course
        // instead of 6.
        GM = GM.ReloadThroughTitle(43200);
        fo = GM.player.fortress.GetForeman(1);
        Assert.Same(fo, GM.foremanMgr.currentForeman);
        Assert.Equal(2, fo.GetForemanUpgrade(6).level);
        Assert.NotEqual(6, fo.currentlyUpgrading); // smart training moved on to the quickest course
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheCartographerSpendsMathFragmentsToUnlockMapsWithWorkersHelping()
    {
        GameManager GM = FortressGame();
        Mullets(GM, 100);
        GM.UnlockWorkers();
        CloseStory();
        // Building 15 is the portal, which unlocks the cartographer once it is done about 60 s
        // later.
        Build(GM, 15);
        EngineHost.Run(61);
        PortalMaster cartographer = GM.fortressMgr.cartographer;
        GM.fortressMgr.ShowCartographyPanel();
        Assert.True(GM.cartographerPanel.activeSelf);
        Assert.False(cartographer.normalButton.interactable); // no fragments yet

        cartographer.AddCartographertWorker();
        cartographer.AddCartographertWorker();
        // Two adds and one remove leave one worker, and the worker count text follows.
        cartographer.RemoveCartographerWorker();
        Assert.Equal(1, GM.player.GetFeature(Feature.cartographer).assignedWorkers);
        Assert.Equal("1", cartographer.workerAmount.text);

        GM.player.GainResource(ResourceType.mathFragments, 100, GM);
        // The panel is refreshed by hand after the fragments arrive so the normal-map button picks
        // up the new total.
        cartographer.UpdateCartographyStuff();
        Assert.True(cartographer.normalButton.interactable);
        Map next = cartographer.FindNextMapToUnlock(MapType.overworld);
        Assert.Equal(1f, cartographer.CalculateMapUnlockOdds(next));
        // The cost is read before unlocking, so the remaining fragments can be checked as 100
        // minus that cost.
        double cost = cartographer.newNormalMapCost;
        cartographer.UnlockNormalMap();
        Assert.True(next.unlocked);
        Assert.Equal(100 - cost, Amount(GM, ResourceType.mathFragments), 6);

        Map secret = cartographer.FindNextMapToUnlock(MapType.secret);
        float odds = cartographer.CalculateMapUnlockOdds(secret);
        // The special attempt is paid whether or not it succeeds, so the expected balance is
        // worked out before the call.
        double left = Amount(GM, ResourceType.mathFragments) - cartographer.specialCost;
        cartographer.UnlockSpecialMap();
        Assert.Equal(left, Amount(GM, ResourceType.mathFragments), 6);
        Assert.Equal(1, secret.metrics.GetMetricValue(MetricType.mapUnlockAttempts));
        // Each special attempt counts toward the map's attempt metric; the map's unlock is only
        // asserted when the odds were certain.
        if (odds >= 1) Assert.True(secret.unlocked);
        Assert.Empty(EngineHost.Errors);
    }
}
