/*
 * Covers game-wide features through the same calls the UI makes: tab buttons and alerts, the
 * overview panel, settings toggles, the rotating resource header and music, new-day and
 * long-absence handling, particle milestones, patch notes, help pages and popups, hints and the
 * time-warp item. Start makes a fresh game under a player name that also names the save folder,
 * closes the opening plot box and runs the engine for a second. Several tests reload through the
 * title with GameManager.ReloadThroughTitle and then keep working with the manager it returns,
 * because the old one no longer drives the game. Each test ends by checking that the engine logged
 * no errors.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Tabs, overview, settings, header, music, days, particle milestones, patch notes, help and hints, time warp.
public class GameWideTests
{
    static GameManager Start()
    {
        // The player name given here becomes the folder in the save paths the autosave and
        // patch-note tests check.
        GameManager GM = Play.NewGame("Bob");
        EngineHost.Find<PlotPanel>().CloseBox();
        // One second of engine time lets the opening scene settle before any test acts.
        EngineHost.Run(1);
        return GM;
    }

    // the open plot boxes (only asked while one is open: a blank canvas would make blank children)
    static PlotPanel[] OpenPlots(GameManager GM) =>
        GM.plotBoxOpen ? GM.mainCanvas.GetComponentsInChildren<PlotPanel>().Where(p => p.destroyCountdown < 0).ToArray() : new PlotPanel[0];

    static HintBox[] Hints(GameManager GM) => GM.mainCanvas.GetComponentsInChildren<HintBox>();

    /// <summary>
    /// First throws if no settings box has that type, so each test assumes its setting is on the
    /// page.
    /// </summary>
    static SettingsBox SettingBox(GameManager GM, SettingType type) => GM.settingsMgr.settingsBoxes.First(b => b.settingType == type);

    [Fact]
    public void MenuButtonsChangeTabsKeepLockedOnesShutAndFlashAlerts()
    {
        GameManager GM = Start();
        MenuButton[] buttons = GM.menuController.menuButtons;
        MenuButton fortress = buttons.Single(b => b.target == GM.fortressGroup), overview = buttons.Single(b => b.target == GM.overviewGroup),
            research = buttons.Single(b => b.target == GM.researchGroup);

        // Before the fortress unlocks, its button is made non-interactable and shows the locked
        // caption in place of its name.
        GM.menuController.CheckButtonUnlocks();
        Assert.False(fortress.menuButton.interactable);
        Assert.Equal("Locky Locked", fortress.menuButtonText.text);

        // Clicking a button shows its group at full alpha, hides the others at alpha 0, and runs
        // that tab's ActivateTab.
        overview.Click();
        Assert.Same(GM.overviewGroup, GM.currentTab);
        Assert.Equal(1, GM.overviewGroup.alpha);
        Assert.Equal(0, GM.exploreGroup.alpha);
        Assert.Equal("1 / 69", GM.overviewMgr.DoDText.text); // the overview's ActivateTab ran

        Color locked = research.menuButtonText.color;
        GM.menuController.SetAlert(Feature.research, 5);
        // The overview is the tab on show, so the alert raised for it does not make its button
        // flash.
        GM.menuController.SetAlert(Feature.none, 5);
        Assert.False(overview.alerting); // the tab shown does not flash
        EngineHost.Run(0.1f);
        // Flashing is driven over frames, so the colour only changes after the engine has run.
        Assert.NotEqual(locked, research.menuButtonText.color); // a big button flashes its name
        // Clearing the alert stops the flash and puts the name back to white.
        GM.menuController.ClearAlert(Feature.research);
        EngineHost.Run(0.1f);
        Assert.False(research.alerting);
        Assert.Equal(Color.white, research.menuButtonText.color);

        // Unlocking the feature enables the button and gives it its real caption straight away,
        // without another CheckButtonUnlocks call.
        GM.player.GetFeature(Feature.fortress).Unlock(GM);
        Assert.True(fortress.menuButton.interactable);
        Assert.Equal("Fortress", fortress.menuButtonText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OverviewRefreshesAlertsShowsTextBoxesAndReviewsTheStory()
    {
        GameManager GM = Start();
        OverviewManager ov = GM.overviewMgr;
        GM.ChangeTabs(GM.overviewGroup);
        MapNode node = GM.mapSelectionMgr.mapNodes[0];
        node.SetAsDefault();
        // SetAsDefault toggles, so the second call clears the default map.
        node.SetAsDefault(); // unset again: "no default map" alert 2
        // The overview refreshes its alerts on a timer, so each check waits 6 s; the alert image's
        // tooltip is looked up by that image's name.
        EngineHost.Run(6);
        Assert.True(ov.generalAlertImages[2].gameObject.activeSelf);
        Assert.Equal("You don't have a default map set!", GM.tooltipPopup.tooltips[ov.generalAlertImages[2].name]);
        node.SetAsDefault();
        EngineHost.Run(6);
        Assert.False(ov.generalAlertImages[2].gameObject.activeSelf);

        // The popup is kept in a history that the overview text box can show by passing "popups".
        GM.PopUpBox("Hello", "A popup to remember", 3);
        ov.ShowOverviewTextBox("popups");
        Assert.True(ov.overviewBox.activeSelf);
        Assert.Contains("A popup to remember", ov.overviewTextbox.text);
        ov.HideOverviewTextBox();
        Assert.False(ov.overviewBox.activeSelf);

        GM.adventureMgr.selectedMap = GM.player.maps.GetMap(MapType.overworld, 1);
        GM.adventureMgr.ExploreMapButtonClick();
        // The first overworld map is explored for a second so its plot points are checked; the
        // review list then has one slot per plot entry, with unreached ones greyed out and masked.
        EngineHost.Run(1); // the map looks for its plot points: they stay locked until reached
        ov.ShowPlotBoxPanel();
        PlotButtonSlot[] slots = ov.plotButtonBox.GetComponentsInChildren<PlotButtonSlot>();
        Assert.Equal(GM.player.plotProgress.Count, slots.Length);
        Assert.Equal("The Turdtorial", slots[0].plotLabel.text);
        Assert.True(slots[0].showPlotWindowButton.interactable);
        Assert.Equal("?????????", slots[1].plotLabel.text);
        Assert.False(slots[1].showPlotWindowButton.interactable);

        double particles = GM.player.GetResource(ResourceType.particles).amount;
        slots[0].ShowPlotBox();
        PlotPanel review = Assert.Single(OpenPlots(GM));
        Assert.Equal("The Turdtorial", review.plotTitleText.text);
        // Reopening a reached plot from the review shows its title but neither pauses the game nor
        // grants particles again.
        Assert.True(GM.gameIsRunning); // a review neither pauses nor awards
        Assert.Equal(particles, GM.player.GetResource(ResourceType.particles).amount);
        review.CloseBox();
        Assert.False(GM.plotBoxOpen);
        ov.ClosePlotBoxPanel();
        EngineHost.Run(1);
        Assert.False(ov.plotReviewPanel.activeSelf);
        // Closing the review panel clears its plot slots, and one more second lets the panel
        // itself close.
        Assert.Empty(ov.plotButtonBox.transform.Cast<Transform>());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AutosaveSettingFlipsOnceAndTheGameStopsAndResumesSaving()
    {
        GameManager GM = Start();
        SettingsBox box = SettingBox(GM, SettingType.autoSave);
        Assert.True(box.settingToggle.isOn);

        // With autosave off, 35 s pass without any autosave, so the slot stays 1 and the second
        // save file is never written.
        box.ToggleSetting();
        Assert.False(GM.player.settings.IsEnabled(SettingType.autoSave));
        EngineHost.Run(35);
        Assert.Equal(1, GM.currentSaveSlot);
        Assert.False(ES3.FileExists("Bob/ATI_save_2.sav"));

        // Switching autosave back on saves within a second, moving to slot 2 and writing that
        // file.
        box.ToggleSetting();
        Assert.True(GM.player.settings.IsEnabled(SettingType.autoSave));
        EngineHost.Run(1);
        Assert.Equal(2, GM.currentSaveSlot);
        Assert.True(ES3.FileExists("Bob/ATI_save_2.sav"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HintAndStoreConfirmationSettingsAreFollowed()
    {
        GameManager GM = Start();
        int hints = Hints(GM).Length;
        // With hints turned off, selecting a map adds no hint box.
        SettingBox(GM, SettingType.hints).ToggleSetting();
        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
        Assert.Equal(hints, Hints(GM).Length);

        // The 9 added to the 1 dragon mullet on hand make 10, and the warp leaves 0, which points
        // to a cost of 10.
        GM.player.GainResource(ResourceType.mullets6, 9, GM);
        GM.purchaseMgr.ShowDragonMulletStore();
        PurchaseBox warp = GM.purchaseMgr.usablesBoxContainer.GetComponentsInChildren<PurchaseBox>(true).First(b => b.itemData?.id == 1000100);
        // Turning off the store confirmation setting makes ItemPurchase buy at once and leave the
        // confirmation window shut.
        SettingBox(GM, SettingType.mulleteriaConfBox).ToggleSetting();
        warp.ItemPurchase(); // no confirmation box: bought at once
        Assert.False(GM.purchaseMgr.dragonMulletStoreConfirmationWindow.activeSelf);
        Assert.Equal(0, GM.player.GetResource(ResourceType.mullets6).amount);
        Assert.Contains(GM.player.inv.special, i => i.id == 1000100);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HeaderRotatesItsRowsLocksAndMusicFollowsTabsAndVolume()
    {
        GameManager GM = Start();
        GM.player.Unlock(Unlocks.mullets);
        GM.player.Unlock(Unlocks.resources);
        // Mullets and resources are unlocked after the game started, so SetupOnStartUp is run
        // again to rebuild the header rows.
        GM.SetupOnStartUp();
        ResourceBox first = GM.headerMgr.resourcesContainer.GetComponentsInChildren<ResourceBox>(true)[0];
        EngineHost.Run(15.5f);
        Assert.Equal(ResourceType.mullets, first.resource.type);
        EngineHost.Run(32); // a row every 15 s, after a 0.6 s change
        Assert.Equal(ResourceType.wood, first.resource.type);

        GM.headerMgr.LockOrUnlock();
        // The locked row is stored as its index plus one, so 0 means unlocked.
        Assert.Equal(3, GM.player.settings.lockedHeaderTab); // the row's index + 1: 0 is unlocked
        Assert.Equal(GM.headerMgr.locked, GM.headerMgr.rotationLockImage.sprite);
        BGMcontroller bgm = BGMcontroller.Instance;
        // The locked row comes back after the reload, and the BGMcontroller instance is the same
        // object as before.
        GM = GM.ReloadThroughTitle(); // the locked row shows again, and the one __App lives on
        Assert.Same(bgm, BGMcontroller.Instance);
        GM.CloseOfflineProgress();
        first = GM.headerMgr.resourcesContainer.GetComponentsInChildren<ResourceBox>(true)[0];
        // 31 s covers two rotation periods, yet the header still shows the locked row.
        EngineHost.Run(31);
        Assert.Equal(ResourceType.wood, first.resource.type);
        GM.headerMgr.LockOrUnlock();
        // Unlocking sets the stored value to 0, and rotation moves on to the next row within 16 s.
        Assert.Equal(0, GM.player.settings.lockedHeaderTab);
        EngineHost.Run(16);
        Assert.Equal(ResourceType.ore, first.resource.type);

        // The two private audio sources are read by reflection; isPlayingTrack1 tells which one is
        // playing the current clip.
        AudioSource[] sources = new[] { "audioSource1", "audioSource2" }
            .Select(f => (AudioSource)typeof(BGMcontroller).GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(bgm)).ToArray();
        AudioSource Playing() => sources[bgm.isPlayingTrack1 ? 0 : 1];
        GM.ChangeTabs(GM.overviewGroup);
        EngineHost.Run(2);
        Assert.Same(bgm.overview, Playing().clip);
        GM.ChangeTabs(GM.settingsGroup);
        // After a tab change and 2 s, the playing source has the new tab's clip and the other
        // source has stopped.
        EngineHost.Run(2);
        Assert.Same(bgm.settings, Playing().clip);
        Assert.False(sources.Single(s => s != Playing()).isPlaying);

        GM.settingsMgr.volumeSlider.value = 0.2f;
        // ChangeVolume copies the slider value into the settings and onto the playing source, and
        // the value carries through a reload.
        GM.settingsMgr.ChangeVolume();
        Assert.Equal(0.2f, GM.player.settings.audioVolume);
        Assert.Equal(0.2f, Playing().volume);
        Assert.Equal(0.2f, GM.ReloadThroughTitle().player.settings.audioVolume); // the title keeps the volume last set
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NewDayCountsTheStreakGivesDailyRewardsAndNewDailyQuests()
    {
        GameManager GM = Start();
        GM.player.quester.UnlockQuester(GM);
        var daily = GM.player.quester.dailyQuests.ToList();
        double mullets = GM.player.GetResource(ResourceType.mullets).amount;

        // Moving the game clock forward 86400 s makes the next 30 s of play count as a new day.
        GM.gameEpochTime += 86400; // a day goes by
        EngineHost.Run(30);

        Assert.Equal(GM.player.lastLoginDay, GM.currentEpochDay);
        // A day later the streak and the count of days played both go from 1 to 2, paying 200
        // mullets and 10 mullets2.
        Assert.Equal(2, GM.player.loginStreak);
        Assert.Equal(2, GM.player.uniqueDaysPlayed);
        Assert.Equal(mullets + 200, GM.player.GetResource(ResourceType.mullets).amount);
        Assert.Equal(10, GM.player.GetResource(ResourceType.mullets2).amount);
        Assert.True(GM.dailyPlayBonusPanel.gameObject.activeSelf);
        Assert.Equal("You've played on 2 different days\nYou're on a streak of 2 days in a row", GM.dailyPlayText.text);
        // Only the reward slot for the second day is shown; the slot after it stays hidden.
        Assert.True(GM.dailyRewardSlots[1].gameObject.activeSelf);
        Assert.False(GM.dailyRewardSlots[2].gameObject.activeSelf);
        // None of the daily quests held before the day change is still on the list.
        Assert.DoesNotContain(GM.player.quester.dailyQuests, daily.Contains);
        GM.HideDailyRewardPanel();
        Assert.False(GM.dailyPlayBonusPanel.gameObject.activeSelf);

        // A second 30 s on the same day adds no further day.
        EngineHost.Run(30); // the same day: nothing more
        Assert.Equal(2, GM.player.uniqueDaysPlayed);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AMonthAwayBreaksTheStreakAndRenewsWeeklyAndMonthlyQuests()
    {
        GameManager GM = Start();
        GM.player.quester.UnlockQuester(GM);
        var weekly = GM.player.quester.weeklyQuests.ToList();
        var monthly = GM.player.quester.monthlyQuests.ToList();

        // 32 days away breaks the streak back to 1 but still counts as one more day played, and
        // the weekly and monthly quests are all replaced.
        GM.gameEpochTime += 32 * 86400;
        EngineHost.Run(30);

        Assert.Equal(1, GM.player.loginStreak);
        Assert.Equal(2, GM.player.uniqueDaysPlayed);
        Assert.DoesNotContain(GM.player.quester.weeklyQuests, weekly.Contains);
        Assert.DoesNotContain(GM.player.quester.monthlyQuests, monthly.Contains);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GainingParticlesReachesMilestonesOnceWithPopupsAndBonuses()
    {
        GameManager GM = Start();
        Assert.Equal(1, GM.GetGlobalModValue(GlobalModTypes.heroHireCost));

        // The test expects 1 particle on hand, so adding 199 makes 200 and reaches the first two
        // milestones.
        GM.player.GainResource(ResourceType.particles, 199, GM);

        Assert.True(GM.particleMilestones[0].reached);
        Assert.True(GM.particleMilestones[1].reached);
        Assert.False(GM.particleMilestones[2].reached);
        Assert.Equal(2, GM.popupMessages.Count(m => m.title == "Particle Milestone Reached"));
        Assert.Equal(2, GM.player.interventions.level); // 200: a new intervention
        // The hero hire cost modifier moves from 1 to 1.05 once a milestone is reached.
        Assert.Equal(1.05, GM.GetGlobalModValue(GlobalModTypes.heroHireCost), 6);
        // The particles tooltip lists the milestone at 300 that is not yet reached.
        Assert.Contains("300: +5% construction speed", GM.tooltipPopup.tooltips["particles"]);

        // At 201 particles nothing new is reached, and the two milestones already reached raise no
        // second popup.
        GM.player.GainResource(ResourceType.particles, 1, GM);
        Assert.Equal(2, GM.popupMessages.Count(m => m.title == "Particle Milestone Reached"));

        GM.ShowParticleMilestonePanel();
        Assert.True(GM.particlePanel.gameObject.activeSelf);
        Assert.Equal("-5% hiring hero cost", GM.particleMilestoneRows[0].bonusDescription.text);
        // In the panel, reached milestones read in plain text, the next one in grey, later ones as
        // grey question marks, and the row after the last milestone is blank.
        Assert.Equal("<color=grey>+5% construction speed</color>", GM.particleMilestoneRows[2].bonusDescription.text);
        Assert.Equal("<color=grey>??????</color>", GM.particleMilestoneRows[3].bonusDescription.text);
        Assert.Equal("", GM.particleMilestoneRows[GM.particleMilestones.Count].bonusDescription.text);
        GM.HideParticleMilestonePanel();
        Assert.False(GM.particlePanel.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LoadingAnOlderSaveShowsPatchNotesAndRewardsOnce()
    {
        GameManager GM = Start();
        double plat = GM.player.GetResource(ResourceType.mullets5).amount;
        GM.ReturnToMainMenu();
        Save old = ES3.Load<Save>("auto", "Bob/ATI_save_1.sav");
        // Writing an older version number into the saved slot makes the next load take the
        // older-save path.
        old.versionNumber = "1.10.5"; // as an older version wrote it
        ES3.Save("auto", old, "Bob/ATI_save_1.sav");
        EngineHost.Run(1);
        // The game is loaded from the title menu's first save box, and the new GameManager is
        // found afresh after a second.
        EngineHost.Find<Menu>().saveLoadPage.saveBoxContainer.GetComponentsInChildren<SaveGameBox>(true)[0].LoadSavedGame();
        EngineHost.Run(1);
        GM = EngineHost.Find<GameManager>();

        Assert.True(GM.patchNotesPanel.gameObject.activeSelf);
        Assert.Equal("Version " + Application.version + " released 20 Oct 2025", GM.patchDetailsText.text);
        // Loading the older save shows the patch notes and pays 50 mullets5 once, with a "Patch
        // Reward" popup.
        Assert.Equal(plat + 50, GM.player.GetResource(ResourceType.mullets5).amount);
        Assert.Contains(GM.popupMessages, m => m.title == "Patch Reward");
        GM.HidePatchNotes();
        Assert.False(GM.patchNotesPanel.gameObject.activeSelf);
        GM.CloseOfflineProgress();

        // The reload saves under this version, so the balance stays at plat + 50 and no second
        // reward popup appears.
        GM = GM.ReloadThroughTitle(); // saved by this version now
        Assert.Equal(plat + 50, GM.player.GetResource(ResourceType.mullets5).amount);
        Assert.DoesNotContain(GM.popupMessages, m => m.title == "Patch Reward");
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DerpPagesAndPopupsOpenPageAndDismiss()
    {
        GameManager GM = Start();
        GM.derpMgr.ShowDerp(GM.derpMgr.mapsPage);
        Assert.True(GM.derpPageGroup.gameObject.activeSelf);
        Assert.Same(GM.derpMgr.mapsPage, GM.derpMgr.currentPage);
        GM.derpMgr.HideDerpPanel();
        Assert.False(GM.derpPageGroup.gameObject.activeSelf);
        // Hiding the help panel also clears its current page to null.
        Assert.Null(GM.derpMgr.currentPage);

        GM.popupMessages.Clear();
        GM.PopUpBox("A", "one", 3);
        GM.PopUpBox("B", "two", 3);
        GM.PopUpBox("C", "three", 3);
        // The duplicate message is ignored, leaving three popups, and the dismiss button text
        // shows that count.
        GM.PopUpBox("C", "three", 3); // the same message is not queued twice
        Assert.Equal(3, GM.popupMessages.Count);
        Assert.Equal("Dismiss All (3)", GM.popupBox.dismissBtnText.text);
        // The newest popup is shown first, and NextPopup steps back toward older ones: C, then B,
        // then A.
        Assert.Equal("C", GM.popupBox.popupTitle.text);
        GM.popupBox.NextPopup();
        Assert.Equal("B", GM.popupBox.popupTitle.text);
        GM.popupBox.NextPopup();
        Assert.Equal("A", GM.popupBox.popupTitle.text);
        // With one popup left, the dismiss-all button is hidden.
        Assert.False(GM.popupBox.dismissButton.gameObject.activeSelf);
        GM.PopUpBox("D", "four", 3);
        // DismissAll clears the queue, including the popup added just before, and shrinks the box
        // to scale 0.
        GM.popupBox.DismissAll();
        Assert.Empty(GM.popupMessages);
        Assert.Equal(0, GM.popupBox.transform.localScale.x);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HintOkShowsTheNextHintAndResetHintsShowsThemAgain()
    {
        GameManager GM = Start();
        MapNode node = GM.mapSelectionMgr.mapNodes[0];
        node.SelectMap((int)MapType.overworld);
        HintBox details = Assert.Single(Hints(GM), h => h.nextHintID == 10);

        // After OK the box is destroyed and the hint it points to takes its place; Unity's ==
        // reports a destroyed object as null.
        details.ClickOK();
        EngineHost.Run(0.1f);
        Assert.True(details == null); // destroyed
        HintBox next = Assert.Single(Hints(GM), h => h.nextHintID == 13);
        Assert.StartsWith("Perhaps most importantly", next.hintText.text);

        // Selecting no map and then the overworld again does not bring back a hint already
        // completed.
        node.SelectMap((int)MapType.none);
        node.SelectMap((int)MapType.overworld); // seen once: not again
        Assert.DoesNotContain(Hints(GM), h => h.nextHintID == 10);

        // ResetHints marks hint 40 as not completed but leaves hint 120 completed, so the
        // map-details hint shows again.
        GM.ResetHints();
        Assert.False(GM.player.GetHint(40).completed);
        Assert.True(GM.player.GetHint(120).completed);
        node.SelectMap((int)MapType.none);
        node.SelectMap((int)MapType.overworld);
        Assert.Single(Hints(GM), h => h.nextHintID == 10);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TimeWarpFromTheDragonMulletStoreAppliesAndShowsOfflineProgress()
    {
        GameManager GM = Start();
        GM.purchaseMgr.ShowDragonMulletStore();
        PurchaseBox warp = GM.purchaseMgr.usablesBoxContainer.GetComponentsInChildren<PurchaseBox>(true).First(b => b.itemData?.id == 1000100);
        warp.ItemPurchase();
        // With only 1 dragon mullet, the confirmed purchase is refused with a popup, and nothing
        // is spent or added.
        GM.purchaseMgr.ConfirmPurchaseButtonPressed(); // 1 dragon mullet: refused
        Assert.Equal(1, GM.player.GetResource(ResourceType.mullets6).amount);
        Assert.Empty(GM.player.inv.special);
        Assert.Equal("Not Enough Dragon Mullets", GM.popupMessages[0].title);

        // Adding 9 makes 10, enough for the warp, and the item lands in the special inventory.
        GM.player.GainResource(ResourceType.mullets6, 9, GM);
        warp.ItemPurchase();
        GM.purchaseMgr.ConfirmPurchaseButtonPressed();
        Assert.Equal(0, GM.player.GetResource(ResourceType.mullets6).amount);
        Item item = Assert.Single(GM.player.inv.special);

        Hero hero = GM.player.heroes[0];
        Activity activity = hero.GetActivityProgress(Activities.adventure);
        (int level, double exp) before = (activity.level, activity.exp);
        // Use on the item and then UseSpecialItem on the inventory manager are both called before
        // the warp takes effect.
        item.Use(GM.inventoryMgr, GM);
        GM.inventoryMgr.UseSpecialItem();

        // The warp grants 3600 s, shown as 1h 0m, applies it as offline progress to the first
        // hero's adventure activity, opens the offline progress panel and removes the item.
        Assert.Equal(3600, GM.player.boughtTime);
        Assert.True(activity.level > before.level || activity.exp > before.exp);
        Assert.True(GM.offlineProgressPanel.activeSelf);
        Assert.Equal("You were awarded 1h 0m instant offline progress", GM.offlineTimeText.text);
        Assert.Empty(GM.player.inv.special);
        Assert.Contains(GM.popupMessages, m => m.title == "Time Warp");
        GM.CloseOfflineProgress();
        Assert.False(GM.offlineProgressPanel.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }
}
