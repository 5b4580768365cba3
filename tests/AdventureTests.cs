/*
 * Drives whole game sessions through the handlers that UI buttons call, then asserts on the
 * player's state, resources, metrics and UI text. Each test starts from global::Play.NewGame and
 * closes the opening plot box. It advances time with the local Play helper, which steps the engine
 * in 0.2-second slices, dismisses any plot box that pauses play, and stops early once a condition
 * holds. NewGameInMap is the shared path into world 1: switch to the explore tab, select the first
 * map node, then press explore, in that order. Each test ends by asserting that EngineHost
 * recorded no errors.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Maps, exploring, battles, interventions, roamers, bestiary, through the handlers a click calls.
public class AdventureTests
{
    // Runs game time as a player would, closing each plot box that pauses the game.
    static void Play(GameManager GM, float seconds, Func<bool> until = null)
    {
        // The condition is checked before each step, so a condition that is already true runs
        // nothing. With no condition the whole duration runs, for example 4000 seconds is up to
        // 20000 steps of 0.2.
        for (float t = 0; t < seconds && (until == null || !until()); t += 0.2f)
        {
            EngineHost.Run(0.2f);
            // Without closing the box the game would stay paused, and the remaining steps would
            // advance nothing.
            if (GM.plotBoxOpen) EngineHost.Find<PlotPanel>().CloseBox();
        }
    }

    // A new game exploring world 1, chosen in the map window.
    static GameManager NewGameInMap()
    {
        // Inside this class the simple name Play binds to the static method above, so global:: is
        // needed to reach the Play type's NewGame.
        GameManager GM = global::Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.ChangeTabs(GM.exploreGroup);
        // Selecting node 0 sets the adventure manager's selected map, which the explore click then
        // enters; the cast passes the enum as the int the node handler takes.
        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
        GM.adventureMgr.ExploreMapButtonClick();
        return GM;
    }

    /// <summary>
    /// Reads one resource's current amount; tests read it before and after an action to assert the
    /// exact difference.
    /// </summary>
    static double Res(GameManager GM, ResourceType type) => GM.player.GetResource(type).amount;

    /// <summary>
    /// Plays until world 1's completion metric turns positive or 4000 seconds pass, whichever comes
    /// first.
    /// </summary>
    static void CompleteWorld1(GameManager GM) =>
        Play(GM, 4000, () => GM.player.maps.GetMap(MapType.overworld, 1).metrics.GetMetricValue(MetricType.completions) > 0);

    /// <summary>
    /// Walks the map window: paging moves only onto a page whose first world is unlocked, selecting
    /// a node fills the details, setting the same default twice clears it to 0, and the tunnel and
    /// infinity tabs change the enter button's label.
    /// </summary>
    [Fact]
    public void MapWindowShowsPagesTunnelsPortalsDetailsAndDefault()
    {
        GameManager GM = global::Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        MapSelectionManager win = GM.mapSelectionMgr;
        GM.ChangeTabs(GM.exploreGroup);
        Assert.True(win.mapSelectionWindowOpen);
        Assert.Equal("World 1", win.mapNodes[0].worldLevelText.text);
        Assert.True(win.mapNodes[0].mapNode.gameObject.activeSelf);
        Assert.False(win.mapNodes[1].mapNode.gameObject.activeSelf); // world 2 still locked

        win.AdvancePage(); // world 4 locked: the page stays
        Assert.Equal(1, win.mapPage);
        foreach (int level in new[] { 2, 3, 4 }) GM.player.maps.GetMap(MapType.overworld, level).Unlock(); // as the portal master does
        // With worlds 2 to 4 unlocked the next page opens and starts at world 4, so each page
        // holds three nodes.
        win.AdvancePage();
        Assert.Equal(2, win.mapPage);
        Assert.Equal("World 4", win.mapNodes[0].worldLevelText.text);
        win.PreviousPage();
        Assert.Equal(1, win.mapPage);

        win.mapNodes[1].SelectMap((int)MapType.overworld);
        Assert.Equal(2, GM.adventureMgr.selectedMap.mapLevel);
        Assert.Equal(MapDB.GetMapData(MapType.overworld, 2).mapName, win.mapNameText.text);
        Assert.Equal("20", win.platMulletRewardsText.text); // first completion: 10 per level
        Assert.True(win.enterAreaButton.interactable);

        win.mapNodes[1].SetAsDefault();
        Assert.Equal(2, GM.player.maps.defaultOverworld);
        Assert.Equal("Default World", win.mapNodes[1].defaultButtonText.text);
        Assert.Equal("Set As Default", win.mapNodes[0].defaultButtonText.text);
        // Pressing the same node again toggles the default off and resets defaultOverworld to 0.
        win.mapNodes[1].SetAsDefault();
        Assert.Equal(0, GM.player.maps.defaultOverworld);

        // Once the fortress is unlocked, the first tunnel node is active in the tunnel tab.
        GM.player.GetFeature(Feature.fortress).Unlock(GM);
        win.SwitchToTunnels();
        Assert.True(win.tunnelNodes[0].mapNode.gameObject.activeSelf);
        win.tunnelNodes[0].SelectTunnel();
        Assert.Equal(MapType.tunnel, GM.adventureMgr.selectedMap.mapType);
        Assert.Equal("Clear Tunnel", win.enterAreaButtonText.text);

        GM.player.Unlock(Unlocks.infinityPortals);
        GM.player.maps.GetMap(MapType.infinity, 1).Unlock();
        win.SwitchToInfinityPortals();
        win.infinityNodes[0].SelectInfinity();
        Assert.Equal("Probe Infinity", win.enterAreaButtonText.text);
        Assert.False(win.enterAreaButton.interactable); // the math fragments to enter are lacking
        win.SwitchToRegularMaps();
        Assert.Equal(MapType.overworld, win.currentMapTypeDisplay);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Plays world 1 to its first completion. The amounts captured just before completion turn the
    /// rewards into exact differences: 10 platinum, 1 dragon mullet, 10 math fragments and 1
    /// particle.
    /// </summary>
    [Fact]
    public void ExploringWorld1ToTheEndGivesItsRewardsAndUnlocks()
    {
        GameManager GM = NewGameInMap();
        Map map = GM.adventureMgr.curMap;
        Assert.True(GM.adventureMgr.inMap);
        Assert.Equal(1, map.mapLevel);
        // Reaching wave 2 shows the map advanced past its first wave and that the fighting
        // registered kills.
        Play(GM, 1500, () => map.currentWave == 2);
        Assert.Equal(2, map.currentWave);
        Assert.True(GM.player.metrics.GetMetricValue(MetricType.kills) > 0);

        double plat = 0, dragon = 0, frags = 0, particles = 0; // as they stand right before the map is done
        // The lambda stores the amounts on each poll that returns false, so they hold the values
        // from one step before completion is seen.
        Play(GM, 4000, () =>
        {
            if (map.metrics.GetMetricValue(MetricType.completions) > 0) return true;
            (plat, dragon, frags, particles) = (Res(GM, ResourceType.mullets5), Res(GM, ResourceType.mullets6), Res(GM, ResourceType.mathFragments), Res(GM, ResourceType.particles));
            return false;
        });

        Assert.Equal(1, map.metrics.GetMetricValue(MetricType.completions));
        Assert.Equal(plat + 10, Res(GM, ResourceType.mullets5));
        Assert.Equal(dragon + 1, Res(GM, ResourceType.mullets6));
        Assert.Equal(frags + 10, Res(GM, ResourceType.mathFragments));
        Assert.Equal(particles + 1, Res(GM, ResourceType.particles));
        Assert.True(GM.player.GetFeature(Feature.fortress).unlocked); // the world-1 miniboss
        Assert.True(GM.player.maps.GetMap(MapType.dungeon, 1).unlocked); // its dungeon event
        Assert.True(GM.player.heroes[0].level > 1);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Puts three Pep Pills in the explore bag, then plays until a battle shows a caster and a
    /// status effect, the hero has a strength buff above its base value, and five kills are
    /// counted.
    /// </summary>
    [Fact]
    public void AutoBattleUsesSkillsItemsAndStatusesAndIsWonForLootAndXp()
    {
        GameManager GM = global::Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.inventoryMgr.GainItem(new Item(1090, 3)); // Pep Pills, as a drop gives them
        // The pills move from consumables into the explore bag, whose total quantity later drops
        // below 3 once one is used.
        GM.inventoryMgr.MoveItemToExploreBag(GM.player.inv.consumables[0]);
        GM.ChangeTabs(GM.exploreGroup);
        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
        GM.adventureMgr.ExploreMapButtonClick();
        Hero hero = GM.player.heroes[0];
        bool cast = false, buffed = false, status = false;
        Play(GM, 900, () =>
        {
            // activeEvent is null between events, hence the null-conditional; the flags are ORed
            // so that a state seen once stays recorded.
            var battle = GM.adventureMgr.activeEvent?.battle;
            if (battle != null)
            {
                cast |= battle.battleCharacters.Any(c => c.status == CombatStatus.casting);
                status |= battle.battleCharacters.Any(c => c.statusEffects.Count > 0);
            }
            buffed |= hero.buffs.Any(b => b.buff == GlobalModTypes.strength) && hero.GetEffectiveStat(Stats.strength, GM) > hero.GetStat(Stats.strength).calculatedValue; // the pill makes it stronger
            return cast && buffed && status && GM.player.metrics.GetMetricValue(MetricType.kills) >= 5;
        });

        Assert.True(cast && status && buffed);
        Assert.True(GM.player.metrics.GetMetricValue(MetricType.itemsUsed) >= 1);
        Assert.True(GM.player.inv.advBag.Sum(i => i.quantity) < 3);
        Assert.True(GM.player.metrics.GetMetricValue(MetricType.kills) >= 5);
        Assert.True(hero.exp > 0 || hero.level > 1);
        Assert.True(Res(GM, ResourceType.mullets) > 10);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Gives the hero a deflect-chance passive, computes modified stats once, then checks that
    /// entering the first battle leaves deflectChance unchanged.
    /// </summary>
    [Fact]
    public void ABattleStartKeepsTheHerosDeflectChance()
    {
        GameManager GM = global::Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        Hero hero = GM.player.heroes[0];
        (hero.passiveAbility.passiveType, hero.passiveAbility.value) = (HeroPassiveType.deflectChance, 0.1); // a hero rolled as a Deflector
        hero.UpdateModifiedStats(GM);
        float deflect = hero.deflectChance;
        GM.ChangeTabs(GM.exploreGroup);
        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
        GM.adventureMgr.ExploreMapButtonClick();
        // Plays until a battle exists, then one more second inside it before comparing.
        Play(GM, 300, () => GM.adventureMgr.activeEvent?.battle != null);
        Play(GM, 1);
        Assert.NotNull(GM.adventureMgr.activeEvent?.battle);
        Assert.Equal(deflect, hero.deflectChance); // its multipliers apply once, not again at each battle
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Covers fleeing outside and inside combat, changing formation with its cooldown, and cycling
    /// the auto settings.
    /// </summary>
    [Fact]
    public void FleeFormationAndAutoSettings()
    {
        GameManager GM = NewGameInMap();
        AdventureMgr adv = GM.adventureMgr;
        Play(GM, 3);
        adv.FleeButtonPressed(); // out of combat: leave at once
        Assert.False(adv.inMap);
        Assert.Equal(MapType.none, GM.player.maps.curMapType);

        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
        adv.ExploreMapButtonClick();
        Play(GM, 300, () => GM.combat.inCombat);
        adv.FleeButtonPressed(); // in combat: a timed attempt
        Assert.True(GM.combat.attemptingToFlee);
        // A flee in combat starts a 6-second timer, compared to three decimal places; cancelling
        // it keeps the party in the map.
        Assert.Equal(6, adv.currentFleeTimer, 3);
        GM.combat.CancelFlee();
        Assert.False(GM.combat.attemptingToFlee);
        Assert.True(adv.inMap);

        adv.SwapFormationPanel();
        adv.ChangeFormation(2);
        Assert.Equal(2, GM.player.currentFormation);
        // The formation button locks right after a change and unlocks within 4 seconds of play.
        Assert.False(adv.formationButton.interactable);
        Play(GM, 4);
        Assert.True(adv.formationButton.interactable);

        int skills = GM.player.settings.combatSkillUse, items = GM.player.settings.combatItemUse;
        adv.ToggleAutoSetting("skills");
        adv.ToggleAutoSetting("items");
        // Each toggle cycles through three values, for example 2 becomes (2+1)%3 = 0.
        Assert.Equal((skills + 1) % 3, GM.player.settings.combatSkillUse);
        Assert.Equal((items + 1) % 3, GM.player.settings.combatItemUse);
        // Two toggles from a new game's setting land on Strong, whose label reads Strongest.
        adv.ToggleAutoSetting("priority");
        adv.ToggleAutoSetting("priority");
        Assert.Equal(CombatPriority.Strong, GM.player.settings.combatPriority);
        Assert.Equal("Attack Priority:\nStrongest", adv.combatPriorityButtonText.text);
        // Turning speed on starts the boost, and its remaining time then counts down during play.
        float boost = GM.player.settings.advBoostTimeLeft;
        adv.ToggleAutoSetting("speed");
        Assert.True(GM.player.settings.GetSetting(SettingType.advBoostActive).IsEnabled());
        Play(GM, 5);
        Assert.True(GM.player.settings.advBoostTimeLeft < boost);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Waits for a combat whose reward timer is done and where the hero is down more than 1 HP. A
    /// queued then cancelled intervention spends nothing. A queued one resolves within 3.5 seconds,
    /// drops the point near zero, counts one intervention and heals the hero to within 1 HP of max.
    /// </summary>
    [Fact]
    public void InterventionSpendsItsPointAndHealsTheParty()
    {
        GameManager GM = NewGameInMap();
        Hero hero = GM.player.heroes[0];
        Stat hp = hero.GetStat(Stats.maxHP);
        Play(GM, 600, () => GM.combat.inCombat && GM.combat.rewardsTimerLeft <= 0 && hp.amountLeft < hp.calculatedValue - 1);
        Assert.Equal(1.0, GM.player.interventions.currentIP);

        GM.combat.ShowInterventionWindow();
        GM.combat.SelectIntervention(0);
        Assert.True(GM.combat.interveneButton.interactable);
        GM.combat.QueueIntervention();
        GM.combat.CancelIntervention();
        Assert.Null(GM.combat.queuedIntervention);
        Play(GM, 4);
        Assert.Equal(1.0, GM.player.interventions.currentIP); // cancelled: nothing spent

        Play(GM, 600, () => GM.combat.inCombat && GM.combat.rewardsTimerLeft <= 0 && hp.amountLeft < hp.calculatedValue - 1);
        GM.combat.ShowInterventionWindow();
        GM.combat.SelectIntervention(0);
        GM.combat.QueueIntervention();
        EngineHost.Run(3.5f);
        Assert.True(GM.player.interventions.currentIP < 0.01);
        Assert.Equal(1.0, GM.player.metrics.GetMetricValue(MetricType.interventions));
        Assert.True(hp.amountLeft >= hp.calculatedValue - 1);

        GM.combat.ShowInterventionWindow();
        GM.combat.SelectIntervention(0);
        Assert.False(GM.combat.interveneButton.interactable); // no point left
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Clicks the map roamer once it is clickable, then a combat roamer; each click adds one to the
    /// roamers metric, and the map roamer's button disables after its click.
    /// </summary>
    [Fact]
    public void RoamerAndCombatRoamerClicksCount()
    {
        GameManager GM = NewGameInMap();
        Roamer roamer = GM.adventureMgr.roamer;
        Button roamerButton = roamer.GetComponent<Button>();
        Play(GM, 300, () => roamerButton.interactable);
        Assert.True(roamerButton.interactable);
        roamer.ClickRoamer();
        Assert.True(roamer.clicked);
        Assert.False(roamerButton.interactable);
        Assert.Equal(1.0, GM.player.metrics.GetMetricValue(MetricType.roamers));

        Play(GM, 600, () => GM.combat.inCombat && GM.combat.currentCombatRoamer != null && GM.combat.currentCombatRoamer.clickable);
        GM.combat.currentCombatRoamer.Click();
        Assert.Equal(2.0, GM.player.metrics.GetMetricValue(MetricType.roamers));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Enters world 8 right after world 1 to provoke a wipe-out, then checks bribes, a subtracting
    /// ghost ninja, and the recovery back to the default world.
    /// </summary>
    [Fact]
    public void WipeOutTimerIsHalvedByBribesWhileAffordableAndGhostNinjasMoveIt()
    {
        GameManager GM = NewGameInMap();
        CompleteWorld1(GM); // 10 platinum mullets
        AdventureMgr adv = GM.adventureMgr;
        // Completion may leave the party in world 1, so it flees first to get back to the map
        // window.
        if (adv.inMap) adv.FleeButtonPressed();
        GM.player.maps.GetMap(MapType.overworld, 8).Unlock();
        // Page 3 starts at world 7 with three worlds a page, so node 1 is world 8.
        GM.mapSelectionMgr.mapPage = 3;
        GM.mapSelectionMgr.DisplayMapNodePage();
        GM.mapSelectionMgr.mapNodes[1].SelectMap((int)MapType.overworld);
        adv.ExploreMapButtonClick();
        Play(GM, 300, () => adv.wipedOut);
        Assert.True(adv.wipedOut);
        Assert.All(adv.adventureParty.heroes, h => Assert.Equal(CombatStatus.dead, h.status));
        Assert.True(GM.player.wipeoutTimer > 250);

        double plat = Res(GM, ResourceType.mullets5);
        float timer = GM.player.wipeoutTimer;
        adv.BribeNinjas();
        // The first bribe costs 1 platinum mullet and halves the timer.
        Assert.Equal(timer / 2, GM.player.wipeoutTimer, 3);
        Assert.Equal(plat - 1, Res(GM, ResourceType.mullets5));

        GhostNinja ninja = null;
        for (int i = 0; i < 300 && ninja == null; i++)
        {
            EngineHost.Run(0.1f);
            // Scans the spawner's children for a ninja in subtract mode; FirstOrDefault leaves
            // ninja null until one appears, and the loop gives up after 300 polls of 0.1 s.
            ninja = adv.ghostNinjaSpawner.transform.Cast<Transform>().Select(t => t.GetComponent<GhostNinja>()).FirstOrDefault(n => n.mode == "subtract");
        }
        timer = GM.player.wipeoutTimer;
        ninja.ClickMe();
        // A subtract ninja takes 20 seconds off the timer.
        Assert.Equal(timer - 20, GM.player.wipeoutTimer, 3);

        timer = GM.player.wipeoutTimer;
        GM.player.SpendResource(ResourceType.mullets5, Res(GM, ResourceType.mullets5) - 9); // exactly what 2, 3 and 4 cost
        // From 9 mullets the bribes cost 2, 3 and 4, leaving 0. The fourth and fifth calls would
        // cost 5, cannot be paid and change nothing, so the timer is halved three times: timer/8.
        for (int i = 0; i < 5; i++) adv.BribeNinjas(); // costs 2, 3, 4: then unaffordable
        Assert.Equal(0, Res(GM, ResourceType.mullets5));
        Assert.Equal(5, adv.nextWipeoutCost);
        Assert.Equal(timer / 8, GM.player.wipeoutTimer, 3);

        // a buff's box is on show, as after a load, and the party goes back to its default world while the heroes tab is shown
        GM.player.AddBuff(new Buff(GlobalModTypes.strength, 1.1, 600, 0, EffectSource.roamer), true, GM);
        // Startup setup runs while a buff's box is showing, and the final error check covers it.
        adv.SetUpOnStartup();
        GM.mapSelectionMgr.mapNodes[1].SetAsDefault();
        GM.ChangeTabs(GM.heroesGroup);
        Play(GM, 60, () => !adv.wipedOut);
        Assert.False(adv.wipedOut);
        Assert.All(adv.adventureParty.heroes, h => Assert.NotEqual(CombatStatus.dead, h.status));
        // After recovery the party enters a map again and reaches combat while the heroes tab is
        // shown.
        Play(GM, 600, () => GM.combat.inCombat);
        Play(GM, 2);
        Assert.True(adv.inMap);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Runs the same infinity-portal entry twice. Without a default world, fleeing before combat
    /// leaves the map entirely; with world 1 set as default, the party lands in the overworld.
    /// </summary>
    [Fact]
    public void FleeingAnInfinityPortalGoesToTheDefaultWorldIfThereIsOne()
    {
        GameManager GM = global::Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        AdventureMgr adv = GM.adventureMgr;
        MapSelectionManager win = GM.mapSelectionMgr;
        GM.player.Unlock(Unlocks.infinityPortals);
        GM.player.maps.GetMap(MapType.infinity, 1).Unlock();
        GM.ChangeTabs(GM.exploreGroup);
        foreach (bool withDefault in new[] { false, true })
        {
            if (withDefault)
            {
                win.SwitchToRegularMaps();
                win.mapNodes[0].SetAsDefault();
            }
            // 1000 math fragments are granted on each pass so the portal's entry cost can be met.
            GM.player.GainResource(ResourceType.mathFragments, 1000, GM);
            win.SwitchToInfinityPortals();
            win.infinityNodes[0].SelectInfinity();
            adv.ExploreMapButtonClick();
            Assert.Equal(MapType.infinity, adv.curMap.mapType);
            adv.FleeButtonPressed(); // not in combat yet
            Assert.Equal(withDefault, adv.inMap);
            Assert.Equal(withDefault ? MapType.overworld : MapType.none, GM.player.maps.curMapType);
        }
        Assert.True(adv.resupplyActive);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Completes a hand-made airship event and checks it lists exactly one reward resource, whose
    /// amount matches the player's stock to six places, so it is credited once.
    /// </summary>
    [Fact]
    public void AnAirshipEventGivesThePartsItFindsOnce()
    {
        GameManager GM = NewGameInMap();
        GM.adventureMgr.activeEvent = new Event(1, EventType.airship, GM); // what a map of level 11 or more may choose
        Event airship = GM.adventureMgr.activeEvent;
        GM.adventureMgr.CompleteEvent();
        Resource found = Assert.Single(airship.rewardResources);
        Assert.True(found.amount > 0);
        Assert.Equal(found.amount, Res(GM, found.type), 6);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Waits for an enemy fight with more than one living enemy. It checks that a stance change is
    /// refused before the current stance has lasted 60 seconds and accepted after, and that
    /// TargetMe toggles targeting.
    /// </summary>
    [Fact]
    public void BattleSlotTargetsAnEnemyAndChangesStanceAfterAMinute()
    {
        GameManager GM = NewGameInMap();
        Play(GM, 300, () => GM.combat.inCombat && GM.adventureMgr.activeEvent.eventType == EventType.enemies
            && GM.combat.NumberOfLivingEnemies() > 1);
        BattleSlot heroSlot = GM.exploreUI.heroBattleSlots[0];
        Hero hero = heroSlot.character.ConvertToHero();
        int stance = hero.currentBattleStance;
        // other is the other one of stances 1 and 2: a current 2 gives 1, anything else gives 2.
        int other = stance == 2 ? 1 : 2;
        Assert.True(hero.GetStance(stance).currentDuration < 60);
        heroSlot.ChangeStance(other); // too soon
        Assert.Equal(stance, hero.currentBattleStance);

        BattleSlot slot = GM.exploreUI.enemyBattleSlots.First(s => s.character != null && s.character.status != CombatStatus.dead);
        slot.TargetMe();
        Assert.Same(slot.character, GM.combat.currentTargetedEnemy);
        Assert.True(slot.targetedImage.gameObject.activeSelf);
        // Clicking the same slot again clears the target.
        slot.TargetMe();
        Assert.Null(GM.combat.currentTargetedEnemy);

        Play(GM, 300, () => hero.GetStance(stance).currentDuration >= 60);
        heroSlot.ChangeStance(other);
        Assert.Equal(other, hero.currentBattleStance);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Plays until three enemy types have kills, then opens the bestiary on world 1. An unmet
    /// enemy's details stay disabled, while a met enemy's details show its name and kill count.
    /// </summary>
    [Fact]
    public void BestiaryShowsTheEnemiesMetWithTheirKills()
    {
        GameManager GM = NewGameInMap();
        Play(GM, 900, () => GM.player.beastiary.Count(b => b.metrics.GetMetricValue(MetricType.kills) > 0) >= 3);
        BestiaryManager bestiary = EngineHost.Find<BestiaryManager>();
        bestiary.LoadBeastiaryPanel();
        Assert.True(bestiary.isOpen);
        bestiary.LoadWorld(1);

        var shown = bestiary.beastiarySlots.Where(s => s.gameObject.activeSelf).ToList();
        Assert.Contains(shown, s => s.enemy.id == 180); // world 1's miniboss, not met yet
        Assert.False(shown.Single(s => s.enemy.id == 180).loadDetailsButton.interactable);
        BeastiarySlot met = shown.First(s => s.loadDetailsButton.interactable);
        EnemyKillInfo info = GM.player.GetBeastiaryEntry(met.enemy.id, GM);
        met.LoadDetails();
        Assert.Equal(met.enemy.name, bestiary.selectEnemyText.text);
        string[] stats = bestiary.killStatsText.text.Split('\n');
        // The second line of the kill stats is the kill count, formatted by n0 with thousands
        // separators.
        Assert.Equal(info.metrics.GetMetricValue(MetricType.kills).ToString("n0"), stats[1]);
        Assert.True(info.metrics.GetMetricValue(MetricType.kills) >= 1);

        // only critical hits count as crits landed
        double attacks = GM.player.beastiary.Sum(b => b.metrics.GetMetricValue(MetricType.attacks));
        double crits = GM.player.beastiary.Sum(b => b.metrics.GetMetricValue(MetricType.critsLanded));
        // Crits below half of all attacks show that crits are not counted on every hit.
        Assert.True(crits < attacks / 2, crits + " crits in " + attacks + " hits");
        Assert.Empty(EngineHost.Errors);
    }
}
