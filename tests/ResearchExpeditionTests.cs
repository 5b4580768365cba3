/*
 * Tests that drive the research lab and the expedition hall through the same handler methods the
 * UI buttons call. The helpers carry each flow: GameWithBuilding builds the chosen building in a
 * new game, Wait advances engine time, and StartProject, LoadWood, BuyReserves and Undertake
 * repeat the click sequences of their panels. Most handlers act on whatever an earlier handler
 * selected, such as a team, project, source resource or expedition, so the order of calls inside
 * each helper matters. The five tests cover the working paths, the refusals and a reload through
 * the title screen, and every test except the rarity one ends by requiring an empty
 * EngineHost.Errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Research, research teams and expeditions, through the handlers a click calls.
public class ResearchExpeditionTests
{
    // Runs game time in steps, closing each plot box that pauses the game.
    static void Wait(GameManager GM, float seconds)
    {
        // Time advances in chunks of at most 10 seconds, so 25 seconds runs as 10, 10 and 5, and
        // zero seconds runs nothing.
        for (float t = 0; t < seconds; t += 10)
        {
            EngineHost.Run(Math.Min(10, seconds - t));
            // The check runs after every chunk, not once at the end, so a box that opens partway
            // through does not leave the later chunks paused.
            if (GM.plotBoxOpen) EngineHost.Find<PlotPanel>().CloseBox();
        }
    }

    // A new game whose fortress has opened and which built the research lab (35) or the expedition hall (30).
    // World 1 explored to its end opens the fortress at its miniboss; else the fortress opens as that miniboss opens it.
    static GameManager GameWithBuilding(int buildingId, bool exploreWorld1 = false)
    {
        GameManager GM = Play.NewGame();
        // The new game's first plot box is closed before any tab or map handler is called.
        EngineHost.Find<PlotPanel>().CloseBox();
        if (exploreWorld1)
        {
            GM.ChangeTabs(GM.exploreGroup);
            GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
            GM.adventureMgr.ExploreMapButtonClick();
            // Up to 400 waits of 10 seconds, 4000 seconds of game time in all, stopping as soon as
            // overworld map 1 records a completion; the assert that follows checks that this
            // completion unlocked the fortress.
            for (int t = 0; t < 400 && GM.player.maps.GetMap(MapType.overworld, 1).metrics.GetMetricValue(MetricType.completions) == 0; t++) Wait(GM, 10);
            Assert.True(GM.player.GetFeature(Feature.fortress).unlocked);
        }
        else
        {
            // Without the exploration, the fortress is unlocked directly.
            GM.player.fortress.UnlockFortress(GM);
        }
        Wait(GM, 2);
        // The 1000 mullets are granted just before construction starts.
        GM.player.GainResource(ResourceType.mullets, 1000, GM);
        // The manage button selects the slot, and StartConstruction builds whatever slot is
        // selected, so these two calls cannot be swapped.
        GM.fortressMgr.GetBuildingSlot(buildingId).PressManageButton();
        GM.fortressMgr.StartConstruction();
        // Two hundred seconds are given for construction to finish, run through Wait so plot boxes
        // are closed along the way.
        Wait(GM, 200);
        return GM;
    }

    static double Res(GameManager GM, ResourceType type) => GM.player.GetResource(type).amount;

    // the feature's level as its own work raises it
    static void ReachLevel(GameManager GM, GameFeature feature, int level)
    {
        while (feature.level < level) feature.GainXP(feature.XPforNextLevel - feature.XP, GM);
    }

    // The team's project is chosen from the available projects panel and its details panel.
    static void StartProject(GameManager GM, int teamSlot, int projectId)
    {
        ResearchManager rm = GM.researchMgr;
        // The team panel has to be opened first, because StartThisResearch assigns the shown
        // project to the team that panel selected.
        rm.currentResearchSlots[teamSlot].ShowTeamDetailsPanel();
        rm.ShowAvailableResearchPanel();
        rm.ShowResearchDetailsPanel(GM.player.researchLab.GetResearch(projectId));
        rm.StartThisResearch();
    }

    // Oak logs into the selected team's slurry pools, through the confirmation box.
    static void LoadWood(GameManager GM, double wood)
    {
        ResearchManager rm = GM.researchMgr;
        GM.player.GainResource(ResourceType.wood, wood, GM);
        rm.SelectSourceResType(0);
        rm.SelectSourceRes(0);
        // The callers expect every log to end up in the pools, so the amount button 99 loads the
        // full stock.
        rm.ChangeAmountToLoadButton(99);
        rm.LoadIntoResourcePools();
        // Nothing is moved until the confirmation box is accepted.
        rm.ConfirmAction();
    }

    /// <summary>
    /// Grants 150 of mullets6, then buys purchase 82 from the automation tab of the dragon mullet
    /// store and confirms it; the second test relies on this purchase to reach the reserve
    /// handlers.
    /// </summary>
    static void BuyReserves(GameManager GM)
    {
        GM.player.GainResource(ResourceType.mullets6, 150, GM);
        GM.purchaseMgr.ShowDragonMulletStore();
        GM.purchaseMgr.SwitchTab(1);
        // Inactive children are searched as well, so the box is found even while it is hidden, and
        // First throws if no box has id 82.
        GM.purchaseMgr.automationBoxContainer.GetComponentsInChildren<PurchaseBox>(true).First(b => b.purchaseData?.id == 82).OneTimePurchase();
        GM.purchaseMgr.ConfirmPurchaseButtonPressed();
        GM.purchaseMgr.HideDragonMulletStore();
    }

    [Fact]
    public void ResearchIsFundedFedWithSlurryProgressesAndItsMilestoneAppliesItsBonus()
    {
        GameManager GM = GameWithBuilding(35);
        ResearchManager rm = GM.researchMgr;
        ResearchLab lab = GM.player.researchLab;
        GM.ChangeTabs(GM.researchGroup);
        Assert.True(rm.researchFeature.unlocked);
        ResearchTeam team = Assert.Single(lab.researchTeams);
        Assert.Equal(5, lab.projects.Count);

        // every golden mullet owned becomes a fund, well below the cap
        rm.ShowFeatureOverlayPanel();
        // Both values are read before loading, so the asserts can require that funding grew by
        // exactly the mullets owned.
        double mullets = Res(GM, ResourceType.mullets), funding = lab.funding;
        rm.SelectFundingMullet(0);
        rm.ChangeMulletAmountToLoadButton(99);
        rm.LoadFunding();
        Assert.True(rm.confirmationPanel.gameObject.activeSelf);
        // The confirmation panel must be open at this point, and funding changes only once it is
        // confirmed.
        rm.ConfirmAction();
        Assert.Equal(funding + mullets, lab.funding);
        Assert.Equal(0, Res(GM, ResourceType.mullets));
        rm.ShowFeatureOverlayPanel();

        // a faster team: more pools and a higher funding tier, from the points of a level 30 lab
        ReachLevel(GM, rm.researchFeature, 30);
        rm.currentResearchSlots[0].ShowTeamDetailsPanel();
        // Four upgrades of type 1 raise the team from one pool to five, as asserted below; type 2
        // is raised eight times and the funding tier eight steps.
        for (int i = 0; i < 4; i++) rm.UpgradeTeam(1);
        for (int i = 0; i < 8; i++) rm.UpgradeTeam(2);
        for (int i = 0; i < 8; i++) rm.ChangeFundingTier(1);
        Assert.Equal(5, team.resourcePools.Count);
        Assert.Equal(8, team.fundingTier);

        Research project = lab.GetResearch(1);
        StartProject(GM, 0, 1);
        Assert.Equal(1, team.researchID);
        Assert.Equal(0, project.slot);
        Assert.False(rm.detailsPanel.activeSelf);
        LoadWood(GM, 10000);
        Assert.Equal(0, Res(GM, ResourceType.wood));
        // Pools take one slurry point per log (10000 logs give 10000 slurry), while the reserves
        // in the next test take half a point per log.
        Assert.Equal(10000, team.GetTotalSlurry(), 0);

        Wait(GM, 100);
        // Project 1 starts at 2000 effort, as the refusal test shows, so any value under 2000
        // proves progress.
        Assert.True(project.effortRequiredLeft < 2000);
        Assert.True(lab.funding < funding + mullets);
        Assert.True(team.GetTotalSlurry() < 10000);

        // reloaded, the team goes on with its project
        GM = GM.ReloadThroughTitle();
        GM.CloseOfflineProgress();
        lab = GM.player.researchLab;
        team = lab.researchTeams[0];
        project = lab.GetResearch(1);
        Assert.Equal(1, team.researchID);
        Assert.Equal(0, project.slot);

        // The speed is read before the milestone, so the effect of the milestone can be measured
        // on its own.
        double speed = GM.GetGlobalModValue(GlobalModTypes.researchSpeed);
        // At most 30 waits of 100 seconds, ending at the first level.
        for (int i = 0; i < 30 && project.level == 0; i++) Wait(GM, 100);
        Assert.Equal(1, project.level);
        // After the milestone the next level needs 2000 × 1.75 = 3500 effort.
        Assert.Equal(2000 * 1.75, project.effortRequired);
        // The milestone multiplies global research speed by 1.05, compared to six decimal places.
        Assert.Equal(speed * 1.05, GM.GetGlobalModValue(GlobalModTypes.researchSpeed), 6);
        Assert.Contains(GM.popupMessages, m => m.title == "Project Milestone Reached");
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TeamsTakeWorkersUpgradeResetAutomateFromReservesAndDropTheirProject()
    {
        GameManager GM = GameWithBuilding(35);
        ResearchManager rm = GM.researchMgr;
        ResearchLab lab = GM.player.researchLab;
        ResearchTeam team = lab.researchTeams[0];
        GM.ChangeTabs(GM.researchGroup);
        GM.player.Unlock(Unlocks.workers); // what the third world's second battle does
        GM.player.fortress.workers = 3;

        rm.currentResearchSlots[0].ShowTeamDetailsPanel();
        Assert.True(rm.teamPanel.activeSelf);
        Assert.Equal("Team Alphart", rm.teamNameText.text);
        // Add, add, remove: one worker stays on the team, and two of the fortress's three are
        // free.
        rm.WorkerAddToTeam();
        rm.WorkerAddToTeam();
        rm.WorkerRemoveFromTeam();
        Assert.Equal(1, team.assignedWorkers);
        Assert.Equal(2, GM.player.fortress.GetAvailableWorkers(GM));
        Assert.Equal("1", rm.currentResearchSlots[0].workerAmount.text);

        // reserves bought in the dragon mullet store refill an empty team at its automation setting
        BuyReserves(GM);
        StartProject(GM, 0, 2);
        // A setting of 25 sets autoReload to 25, and the reload toggle at index 1 becomes
        // non-interactable.
        rm.ChangeTeamAutomationSetting(25);
        Assert.Equal(25, team.autoReload);
        Assert.False(rm.reloadToggles[1].interactable);
        rm.ShowFeatureOverlayPanel();
        GM.player.GainResource(ResourceType.wood, 10000, GM);
        rm.SelectSourceReserveResType(0);
        rm.SelectReserveSourceRes(0);
        rm.ChangeAmountToLoadReservesButton(99);
        // 10000 logs become 5000 reserve points; the empty team is then refilled to 25% of its
        // 10000 pool (2500), which leaves 2500 in reserve.
        rm.LoadIntoReserves();
        rm.ConfirmAction();
        Assert.Equal(0, Res(GM, ResourceType.wood));
        Assert.Equal(10000 * 0.25, team.GetTotalSlurry(), 2); // a quarter of its pool
        Assert.Equal(10000 * 0.5 - 2500, lab.reserves, 2); // half a slurry point per oak log
        Assert.Contains(GM.popupMessages, m => m.title == "Slurry Reserves Tapped");

        // Level 3 gives 3 points, and the two upgrades below use all of them.
        ReachLevel(GM, rm.researchFeature, 3);
        rm.ShowTeamDetailsPanel(team);
        Assert.Equal("3", rm.availablePointsText.text);
        rm.UpgradeTeam(0);
        rm.UpgradeTeam(1);
        Assert.Equal(new[] { 1, 1 }, team.upgradeLevels.Take(2));
        Assert.Equal(2, team.resourcePools.Count);
        // The 2500 slurry is split evenly over the two pools, 1250 each.
        Assert.All(team.resourcePools, p => Assert.Equal(1250, p.amount, 0)); // the slurry is shared between the pools
        Assert.Equal("0", rm.availablePointsText.text);
        Assert.Equal(12000, team.GetPoolCap(), 3);

        // The game already owns one platinum mullet, as the refusal test shows, so four more make
        // exactly 5 and the reset leaves none.
        GM.player.GainResource(ResourceType.mullets5, 4, GM); // 5 platinum mullets: the first reset's price
        rm.ResetTeamUpgrades();
        Assert.All(team.upgradeLevels, l => Assert.Equal(0, l));
        // The reset merges the slurry back into a single pool that still holds 2500.
        Assert.Equal(2500, Assert.Single(team.resourcePools).amount, 0);
        Assert.Equal(0, Res(GM, ResourceType.mullets5));
        // After the first reset, the next one costs 25.
        Assert.Equal(25, team.CalcResetCost());
        Assert.Equal("3", rm.availablePointsText.text);
        // Level 10 gives 10 points, which is exactly 1 + 2 + 3 + 4 for four levels of upgrade 4.
        ReachLevel(GM, rm.researchFeature, 10);
        rm.ShowTeamDetailsPanel(team);
        for (int i = 0; i < 4; i++) rm.UpgradeTeam(4); // 1, 2, 3 and 4 points
        Assert.Equal(4, team.upgradeLevels[4]);
        Assert.Equal("0", rm.availablePointsText.text);

        rm.ShowTeamDetailsPanel(team);
        // Clearing the project frees it: the team's researchID returns to 0, the project's slot to
        // -1, and the team panel closes.
        rm.ClearResearchOnCurrentTeam();
        Assert.Equal(0, team.researchID);
        Assert.Equal(-1, lab.GetResearch(2).slot);
        Assert.False(rm.teamPanel.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Each resource an expedition can cost must appear here, because the payment check looks up
    /// the amount held before the expedition by its index in this array.
    /// </summary>
    static readonly ResourceType[] expedCosts = { ResourceType.mullets, ResourceType.mullets2, ResourceType.wood, ResourceType.wood2,
        ResourceType.ore, ResourceType.ore2, ResourceType.ooze, ResourceType.ooze2, ResourceType.gems, ResourceType.gems2 };

    static void GainExpeditionFunds(GameManager GM)
    {
        // 5000 of each of the ten types.
        foreach (ResourceType type in expedCosts) GM.player.GainResource(type, 5000, GM);
    }

    // The team's slot opens the available expeditions; the nearest one's details panel undertakes it.
    static Expedition Undertake(GameManager GM, ExpeditionSlot teamSlot)
    {
        ExpeditionManager em = GM.expeditionMgr;
        teamSlot.ShowAvailableExpedition();
        // Only slots currently shown are considered, and the one with the least distance left is
        // chosen; First throws if none is shown.
        ExpeditionSlot choice = em.availableSlots.Where(s => s.gameObject.activeSelf).OrderBy(s => s.expedition.distanceRemaining).First();
        choice.ShowExpeditionDetails();
        em.UndertakeExpedition();
        // The chosen expedition is returned even when undertaking is refused, so callers can check
        // that it stayed on offer.
        return choice.expedition;
    }

    [Fact]
    public void AHighLevelExpeditionHallOffersDivineExpeditionsAboveMythicOnes()
    {
        GameManager GM = Play.NewGame();
        GM.player.GetFeature(Feature.expedition).level = 20;
        // At these rates, 20000 draws would be expected to give about 20 divine and 80 mythic, so
        // a run with neither is very unlikely.
        for (int i = 0; i < 20000; i++) GM.expeditionMgr.GenerateNewAvailableExpedition(); // 0.1% divine, 0.4% mythic
        var offered = GM.player.expeditions.availableExpeditions;
        Assert.Contains(offered, e => e.expedRarity == Rarity.divine);
        Assert.Contains(offered, e => e.expedRarity == Rarity.mythic);
    }

    [Fact]
    public void AnExpeditionIsPaidForTravelsGivesItsRewardsAndAnotherIsAbandoned()
    {
        GameManager GM = GameWithBuilding(30, true);
        ExpeditionManager em = GM.expeditionMgr;
        Expeditions expeds = GM.player.expeditions;
        GM.ChangeTabs(GM.expeditionGroup);
        Assert.True(em.expedFeature.unlocked);
        ExpeditionTeam team = Assert.Single(expeds.expeditionTeams);
        ExpeditionSlot slot = em.teamSlots[0];
        Assert.Equal(expeds.numAvailableExpeditions, expeds.availableExpeditions.Count);

        // a faster team, from the points of a level 11 expedition hall
        ReachLevel(GM, em.expedFeature, 11);
        Wait(GM, 30);
        slot.ShowTeamDetails();
        // Level 11 gives 10 points.
        int points = em.expedFeature.level - 1; // a point per level past the first
        Assert.Equal(points + " points", em.teamPointsText.text);
        double speed = team.currentSpeed;
        // The loop makes points + 1 calls; the last one finds no point left and must leave the
        // level unchanged, as the asserts that follow require.
        for (int i = 0; i <= points; i++) em.UpgradeSelectedTeam(1);
        Assert.Equal(points, team.upgradeLevels[1]);
        Assert.Equal(0, team.DetermineAvailablePoints(GM));
        // Ten levels of upgrade 1 must more than triple the team's speed.
        Assert.True(team.currentSpeed > speed * 3);

        GainExpeditionFunds(GM);
        double[] before = expedCosts.Select(t => Res(GM, t)).ToArray();
        Expedition exped = Undertake(GM, slot);
        Assert.Same(exped, team.expedition);
        Assert.DoesNotContain(exped, expeds.availableExpeditions);
        Assert.Equal(expeds.numAvailableExpeditions, expeds.availableExpeditions.Count);
        foreach (Resource cost in exped.costToUndertake)
            Assert.Equal(before[Array.IndexOf(expedCosts, cost.type)] - Math.Max(1, cost.amount / team.GetCostDiscount(GM)), Res(GM, cost.type), 6);

        Wait(GM, 60);
        Assert.True(exped.distanceRemaining < exped.distance);
        // The wait lasts for the computed time left plus a two-second margin.
        Wait(GM, exped.CalcTimeRemaining(team.currentSpeed) + 2);
        Assert.Equal(0, exped.distanceRemaining);
        Assert.True(slot.claimRewardsButton.activeSelf);

        double xp = em.expedFeature.XP;
        ExpedType type = exped.expedType;
        // Every resource is recorded before the claim, so each reward can be compared with it.
        var owned = Enum.GetValues<ResourceType>().ToDictionary(t => t, t => Res(GM, t));
        slot.CompleteExpedition();
        Assert.Null(team.expedition);
        // A claim counts exactly one result, either a success or a failure.
        Assert.Equal(1, team.completedExpeds + team.failedExpeds);
        Assert.True(em.expedFeature.XP > xp);
        Assert.Equal(team.completedExpeds, expeds.GetExpedMetrics(type).success);
        foreach (Resource reward in exped.expeditionResourceRewards) // what a success brought back
            Assert.True(Res(GM, reward.type) > owned[reward.type]);
        Assert.True(em.rewardsPanel.activeSelf);
        // The rewards panel shows the running totals of successes and failures at the start of its
        // metrics text.
        Assert.StartsWith(team.completedExpeds + " successful, " + team.failedExpeds + " failed", em.metricsText.text);

        // the next one is abandoned on the way, its cost spent
        GainExpeditionFunds(GM);
        Expedition second = Undertake(GM, slot);
        // The amount is read after payment, so an unchanged value after abandoning means nothing
        // was refunded.
        double mullets = Res(GM, second.costToUndertake[0].type);
        // ConfirmAbandon only opens the confirmation panel; AbandonExpedition ends the expedition
        // and closes that panel.
        slot.ConfirmAbandon();
        Assert.True(em.confirmPanel.activeSelf);
        em.AbandonExpedition();
        Assert.Null(team.expedition);
        Assert.False(em.confirmPanel.activeSelf);
        Assert.Equal(mullets, Res(GM, second.costToUndertake[0].type));
        Assert.True(slot.undertakeExpedsButton.activeSelf);

        // the upgrades are reset for 5 platinum mullets
        double plat = Res(GM, ResourceType.mullets5); // world 1's first completion gave 10
        slot.ShowTeamDetails();
        em.ResetSelectedTeam();
        Assert.All(team.upgradeLevels, l => Assert.Equal(0, l));
        // The reset takes exactly 5 platinum mullets.
        Assert.Equal(plat - 5, Res(GM, ResourceType.mullets5));
        Assert.Equal(team.DetermineAvailablePoints(GM) + " points", em.teamPointsText.text);

        // ruins give each find they name: a crafted item, then the map drops that remain
        for (int i = 0; i < 500; i++)
        {
            // Level 40 ruins are created directly, without going through the available list, and
            // completed 500 times by the same team.
            Expedition ruins = new Expedition(ExpedType.ruins, 40, GM);
            int won = team.completedExpeds;
            ruins.CompleteExpedition(GM, team);
            // A failed run adds no success and is skipped, since only successes are checked
            // against the rewards text.
            if (team.completedExpeds == won) continue;
            // The finds are named before " just laying around" and joined by " and ", so "X and Y"
            // must match exactly two item rewards.
            string found = em.rewardsText.text.Split(" just laying around")[0];
            Assert.Equal(found.Split(" and ").Length, ruins.expeditionItemRewards.Count);
        }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ResearchRefusesWhatIsUnaffordableLockedOrOverTheCap()
    {
        GameManager GM = GameWithBuilding(35);
        ResearchManager rm = GM.researchMgr;
        ResearchLab lab = GM.player.researchLab;
        ResearchTeam team = lab.researchTeams[0];
        GM.ChangeTabs(GM.researchGroup);

        // no points, no upgrade; a funding tier above the team's is refused; no free worker, none added
        rm.currentResearchSlots[0].ShowTeamDetailsPanel();
        // With no points the upgrade button is off, and the handler called anyway changes nothing.
        Assert.False(rm.teamUpgButton[0].interactable);
        rm.UpgradeTeam(0);
        rm.ChangeFundingTier(1);
        rm.WorkerAddToTeam();
        Assert.All(team.upgradeLevels, l => Assert.Equal(0, l));
        Assert.Equal(0, team.fundingTier);
        Assert.Equal(0, team.assignedWorkers);

        // a reset costs 5 platinum mullets: with 1 it is refused
        ReachLevel(GM, rm.researchFeature, 1);
        rm.UpgradeTeam(0);
        Assert.False(rm.resetUpgradesBtn.interactable);
        rm.ResetTeamUpgrades();
        Assert.Equal(1, team.upgradeLevels[0]);
        Assert.Equal(1, Res(GM, ResourceType.mullets5));

        // wood spent after the amount was entered: nothing is loaded
        StartProject(GM, 0, 1);
        GM.player.GainResource(ResourceType.wood, 1000, GM);
        rm.SelectSourceResType(0);
        rm.SelectSourceRes(0);
        rm.ChangeAmountToLoadButton(99);
        // The wood is spent between choosing the amount and loading, so the load finds fewer logs
        // than were asked for and is refused as a whole.
        GM.player.SpendResource(ResourceType.wood, 500); // spent elsewhere meanwhile
        rm.LoadIntoResourcePools();
        rm.ConfirmAction();
        Assert.Equal("You Cannot Afford That", GM.popupMessages[0].title);
        Assert.Equal(0, team.GetTotalSlurry());
        Assert.Equal(500, Res(GM, ResourceType.wood));
        Wait(GM, 5); // no slurry, no progress
        // With no slurry, project 1 keeps all 2000 of its effort, and effortPerSec stays 0.
        Assert.Equal(2000, lab.GetResearch(1).effortRequiredLeft);
        Assert.Equal(0, team.effortPerSec);

        // funding stops at its cap: only what fills it is taken, 36 funds per third-tier mullet
        rm.ShowFeatureOverlayPanel();
        GM.player.GainResource(ResourceType.mullets3, 10000, GM);
        rm.SelectFundingMullet(2);
        rm.ChangeMulletAmountToLoadButton(99);
        // The room left under the cap is read before loading, and at 36 funds per mullet it fixes
        // the price: 3600 of room would take 100 mullets and leave 9900.
        double room = lab.fundingCap - lab.funding;
        rm.LoadFunding();
        rm.ConfirmAction();
        Assert.Equal(lab.fundingCap, lab.funding, 6);
        Assert.Equal(10000 - room / 36, Res(GM, ResourceType.mullets3), 6);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ExpeditionsRefuseWhatIsUnaffordableABusyTeamAndUpgradesWithoutPoints()
    {
        GameManager GM = GameWithBuilding(30);
        ExpeditionManager em = GM.expeditionMgr;
        Expeditions expeds = GM.player.expeditions;
        ExpeditionTeam team = expeds.expeditionTeams[0];
        ExpeditionSlot slot = em.teamSlots[0];
        // Single throws unless exactly one box exists for each of these types.
        ExpedTypeBox depot = em.typeBoxes.Single(b => b.type == ExpedType.depot), ruins = em.typeBoxes.Single(b => b.type == ExpedType.ruins);
        GM.ChangeTabs(GM.expeditionGroup);
        Assert.Equal(Color.white, depot.expedImage.color);
        Assert.Equal(Color.black, ruins.expedImage.color); // ruins open at level 6
        // The ruins image is locked: shown in black, with a tooltip keyed by the image's name.
        Assert.Equal("Currently unavailable", GM.tooltipPopup.tooltips[ruins.expedImage.name]);

        // no points, no upgrade; a reset without 5 platinum mullets is refused
        slot.ShowTeamDetails();
        em.UpgradeSelectedTeam(1);
        em.ResetSelectedTeam();
        Assert.All(team.upgradeLevels, l => Assert.Equal(0, l));
        // The refused reset does not count toward numberOfPointResets.
        Assert.Equal(0, team.numberOfPointResets);
        Assert.Equal("You Can't Afford That", GM.popupMessages[0].title);
        Assert.EndsWith("costs 5 platinum mullets.", GM.popupMessages[0].message);

        // too poor for any expedition: the details panel won't undertake it, nothing is spent
        double mullets = Res(GM, ResourceType.mullets);
        // With no funds the details panel opens, but its undertake button stays off and the
        // expedition stays on offer.
        Expedition poor = Undertake(GM, slot);
        Assert.False(em.undertakeButton.interactable);
        Assert.Null(team.expedition);
        Assert.Contains(poor, expeds.availableExpeditions);
        Assert.Equal(mullets, Res(GM, ResourceType.mullets));

        // a team already under way takes no second one
        GainExpeditionFunds(GM);
        Expedition first = Undertake(GM, slot);
        Assert.Same(first, team.expedition);
        // The amounts are read after the first expedition was paid for, so the refused second one
        // must leave all ten unchanged.
        double[] funds = expedCosts.Select(t => Res(GM, t)).ToArray();
        Expedition second = Undertake(GM, slot);
        Assert.False(em.undertakeButton.interactable);
        Assert.Same(first, team.expedition);
        Assert.Contains(second, expeds.availableExpeditions);
        Assert.Equal(funds, expedCosts.Select(t => Res(GM, t)));
        Assert.Empty(EngineHost.Errors);
    }
}
