/*
 * Runs the adventure screen for overworld, secret and infinity maps. Update adds frame time to
 * four tick counters. On each explore tick (about 0.051 s) it removes a computed amount from
 * curMap.waveEffortLeft, then starts roamers, queued and random events, a delayed combat start,
 * resupply countdowns and the end-of-wave handling. Dungeon, tunnel and trial maps skip all tick
 * work here and are driven through dungeonMgr. The methods share curMap, inMap, activeEvent,
 * resupplyActive, wipedOut, exploreZone and the timers. SetWindowDisplay reads that state to pick
 * which panels show, so callers change the state first and call it afterwards. SetUpOnStartup
 * rebuilds everything from the saved player data and must run before the ticks read
 * advBoostSetting or adventureParty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Other managers reach this component as GM.adventureMgr, and some of its own methods also go
/// through that reference.
/// </summary>
public class AdventureMgr : MonoBehaviour
{
    /// <summary>
    /// The explore tick sets the game speed. Progress is applied once per tick, so roughly 19.6
    /// ticks happen per second. SetMapInfoTooltip rounds this to 20 when it turns effort per tick
    /// into seconds per wave.
    /// </summary>
    [Header("Time variables")]
    readonly float exploreTickPeriod = 0.051f;
    readonly float slowTickPeriod = 1f;  //Happening once a second
    /// <summary>
    /// Besides class passives, this tick also refreshes the global buff panels.
    /// </summary>
    readonly float verySlowTickPeriod = 5f; //Healing and other stuff
    /// <summary>
    /// On this period exploreProgressPerTick is recomputed, so changes to stats, party or mods take
    /// up to 15 s to affect exploration speed.
    /// </summary>
    readonly float superSlowTickPeriod = 15f;
    /// <summary>
    /// Each accumulator grows by Time.deltaTime every running frame and is set back to 0 only when
    /// its own period is reached. A long frame therefore fires a period at most once, not several
    /// times.
    /// </summary>
    private float exploreTickTime;
    private float slowTickTime;
    private float timeSinceLastPopUp;
    private float verySlowTickTime;
    private float superSlowTickTime;
    /// <summary>
    /// Counts down by explore time multiplied by the boost. ResetNextEventTime sets it to a fresh
    /// value between 10 and 15 s after each random event or wave change.
    /// </summary>
    public float timeUntilNextEvent = 15f; //Sets starting time for an event
    readonly float eventTimeMin = 10f;  //Sets minimum possible time for event
    readonly float eventTimeMax = 15f;  //Sets maximum possible time for event
    /// <summary>
    /// Seconds of the 1.5x progress boost still left. CheckExploreBoost adds to it, and each
    /// explore tick removes raw time without the speed boost.
    /// </summary>
    private float exploreBoostTime;
    /// <summary>
    /// FleeButtonPressed sets both fields together during combat. maxFleeTimer keeps the starting
    /// value of currentFleeTimer.
    /// </summary>
    public float maxFleeTimer;
    public float currentFleeTimer;
    /// <summary>
    /// Delay between choosing a combat event and actually starting the combat, so the grow
    /// animation can play. While it is above zero, the explore tick does no map work and the
    /// infinity countdown is frozen. When it crosses zero, Update calls StartCombat with the type
    /// and boost stored in the next two fields.
    /// </summary>
    private float waitingForCombatTime;
    EventType waitingForCombatType = EventType.enemies;
    double waitingForEnemyBoost = 1;

    /// <summary>
    /// SetRoamerTime draws this timer. After a roamer spawns it is parked at 999, so no second
    /// roamer appears until an event completes or is skipped and SetRoamerTime runs again.
    /// </summary>
    private float roamingEventTimer;  //Timer until new roamer occurs

    [Header("Panels")]
    public Transform dungeonPanel;  // row 1 of UI
    public Transform mapSelectionPanel;  // row 2 of UI
    public Transform adventuringPanel;  // row 3 of UI - shared between profile and map screens
    public Transform travelingPanel;  //hidden by default, shown when exploring a new map.
    public Transform miniHeroesPanel; // row 4 of UI
    public Transform combatPanel;
    public Transform enemiesCombatPanel;
    public Transform bossCombatPanel;
    public Transform resupplyPanel;
    public Transform eventPanel;
    public Transform infinityPortalPanel;
    public Transform infinitySummaryPanel;
    public Transform wipeoutPanel;

    /// <summary>
    /// curMap is null while the player is on the map selection screen. Update and CheckExploreBoost
    /// test for null, but most of the explore-tick path relies on inMap being true rather than on
    /// that test.
    /// </summary>
    [Header("Map variables")]
    public Map curMap;  // used to map out all of the needed variables in map screen for each map
    /// <summary>
    /// Both metrics are fetched again from curMap whenever a map is entered or restored on load.
    /// After that, every explore tick adds time to them through UpdateAmount.
    /// </summary>
    public Metric currentMapTimeSpent; //How long in any form has gone into current map
    public Metric allTimeMapTimeSpent; //All time in a current map (resets with wipeout)
    public bool inMap; //Set to true once the area is loaded, set to false if area is fled
    public Map selectedMap; //Used for the map attunement buttons and Explore button and other map things
    /// <summary>
    /// Stays null while plain exploring. The explore tick only moves the map forward when this is
    /// null, and only counts event duration when it is set and no combat is running.
    /// </summary>
    public Event activeEvent;  //Current event being executed.  Used to provide event description, checks for combat, etc.
    /// <summary>
    /// While true, SetWindowDisplay returns without changing any panel, so map selection stays on
    /// screen over a map that keeps running in the background.
    /// </summary>
    public bool mapWindowOverride; //To see maps while in map

    private bool autoClickRoamers;
    /// <summary>
    /// Each multiplier below is neutral at 1. SetSecretMapNerfVariables rewrites them from the
    /// current secret map's modifiers, and most of them go back to 1 when the map is not secret.
    /// </summary>
    public double secretEnemyStatBonus = 1;
    public double secretBossStrengthBonus = 1;
    public float secretMapHpRegenValue = 1;
    public double secretMapEventChanceNerf = 1;
    public float secretMapRoamerNerf = 1;
    public float secretMapSlowerSkillCooldown = 1;
    public float secretMapRegAttRecoveryNerf = 1;
    public float secretMapSkillRecoveryNerf = 1;
    public float secretMapSkillWindupNerf = 1;
    public float secretMapApCostNerf = 1;

    [Header("Script Links")]
    public GameManager GM;

    [Header("Map Screen")]
    public Image mapInfoTooltip;
    public TextMeshProUGUI mapDurationText;

    public Transform combatDuration;
    public TextMeshProUGUI combatDurationText;
    public GameObject combatStartGrower;

    //Explore Boost overlay
    public Transform exploreBoostActive;

    [Header("Text Stuff")]
    public TextMeshProUGUI mapHeader;
    public TextMeshProUGUI otherEventText;

    public TextMeshProUGUI rewardsTimerText;
    public TextMeshProUGUI exploreBoostText;

    [Header("Automation")]
    public Transform autoClickRoamerBox;
    public Toggle autoClickRomaerToggle;

    [Header("Images")]
    public Image otherEventBgImage;
    public Image otherEventImage;

    public Image exploreBackground;
    public Image exploreBoostImage;

    [Header("Lower Right Buttons")]
    public bool settingsWindowOpen;  //True when combatSettingsPanel is open to show status
    /// <summary>
    /// Each open flag is flipped by its Swap method. Opening one panel closes the others, so at
    /// most one of the settings and formation panels is open at a time.
    /// </summary>
    public bool formationWindowOpen;  //True when formation panel is open to show status
    public bool interventionWindowOpen;  //True when intervention panel open to show status

    public Button fleeButton;
    public Image fleeButtonImage;
    public Button viewMapsButton;
    public Button viewMapsDungyButton;
    public Button interveneButton;


    public Button combatSettingsButton;
    public Transform combatSettingsOpen;
    public Transform combatSettingsClosed;

    /// <summary>
    /// Cooldown after a formation change, set to 3 s by ChangeFormation. Each slow tick subtracts
    /// the elapsed slowTickTime, so a 1.02 s tick takes off 1.02 s.
    /// </summary>
    public float formationChangeTimeLeft;
    public Button formationButton;
    public Transform formationOpen;
    public Transform formationClosed;
    public Transform formationPanel;
    public Button[] formationButtons;


    public Button combatItemsButton;
    public TMP_Text combatItemsButtonText;
    public Button combatSkillsButton;
    public TMP_Text combatSkillsButtonText;

    public Button combatItemsDungyButton;
    public TMP_Text combatItemsDungyButtonText;
    public Button combatSkillsDungyButton;
    public TMP_Text combatSkillsDungyButtonText;

    public GameObject combatSettingsPanel;
    public Button combatPriorityButton;
    public TextMeshProUGUI combatPriorityButtonText;

    public Button exploreSpeedButton;
    public TextMeshProUGUI exploreSpeedButtonText;
    public TextMeshProUGUI exploreSpeedButtonTimerText;

    /// <summary>
    /// Cached in SetUpOnStartup. Update, CalcExploreProgressPerTick and UpdateSettingsButtons
    /// dereference it, so they need SetUpOnStartup to have run first.
    /// </summary>
    private Setting advBoostSetting;

    [Header("Game Objects")]
    public Slider eventProgressBar;
    public Button skipEventButton;
    public Roamer roamer;
    public GameObject exploreMessagePrefab;

    [Header("Global Mod Boxes")]
    public GameObject heroGlobalBuffPanel;
    public Transform heroGlobalBuffBoxHolder;
    public GameObject enemyGlobalBuffPanel;
    public Transform enemyGlobalBuffBoxHolder;
    public GameObject buffBoxPrefab;

    [Header("Resupply Screen")]
    public Roamer[] resupplyRoamer;
    public Slider resupplySlider;
    /// <summary>
    /// Full length of a resupply in seconds. SetResupplyTime computes it, and the resupply slider
    /// shows the part already spent as a share of it.
    /// </summary>
    public float resupplyTimerMax;
    /// <summary>
    /// While true, the explore tick counts down the map's resupplyTimeLeft instead of moving the
    /// wave forward. SetWindowDisplay then shows the resupply panel.
    /// </summary>
    public bool resupplyActive;

    [Header("New Explore Screen")]
    public Slider[] exploreProgressSlider;
    /// <summary>
    /// exploreProgressSlider holds one walker slider for each of zones 0 to 4 along the path.
    /// exploreZone is the one currently shown: -1 means none has been chosen yet, and 12 (set when
    /// a map is entered) makes SetMapSliderZone hide all five before showing the new zone.
    /// </summary>
    int exploreZone;

    public Image dungeonImage;
    /// <summary>
    /// Six event markers, used in pairs. Slots 0 and 1 belong to the start stretch, 2 and 3 to the
    /// middle and 4 and 5 to the last stretch. UpdateMapEvents fills and hides them.
    /// </summary>
    public Slider[] eventSlider;
    public Image[] eventImage;
    public Image exploreEndMonster;

    [Header("Party Wipe Screen")]
    public bool wipedOut = false;
    /// <summary>
    /// The adventure party is looked up once in SetUpOnStartup. numExplorers is refreshed from it
    /// every slow tick and feeds CalcMultipleExplorerNerf.
    /// </summary>
    public Party adventureParty;
    private int numExplorers;
    public TextMeshProUGUI wipeOutCostText;
    public Slider wipeoutSlider;
    public GameObject ghostNinja;
    public Image deadHero;
    /// <summary>
    /// Cost in mullets5 of the next bribe. Each successful bribe raises it by one and halves the
    /// remaining wipeout timer.
    /// </summary>
    public double nextWipeoutCost = 1;
    public TextMeshProUGUI wipeoutTimerText;
    /// <summary>
    /// Denominator of the wipeout slider. On load it becomes the saved timer, so the slider starts
    /// full; bribes shorten the timer but leave this value alone.
    /// </summary>
    public float wipeoutTimerMax = 600;
    public GameObject ghostNinjaSpawner;
    public TMP_Text defaultMapText;

    [Header("Infinity Map Screen")]
    public Slider enemySlider;
    public Image enemySliderImage;
    public TMP_Text battlesCompletedText;
    public TextMeshProUGUI infinityStrengthText;
    public TMP_Text nextRewardThresholdText;
    public TMP_Text maxRewardThresholdText;
    public Image rewardImage;
    public TMP_Text rewardText;

    [Header("Infinity Summary Screen")]
    public TextMeshProUGUI fledOrDiedText;
    public TextMeshProUGUI attemptNumberText;
    public TextMeshProUGUI prevHighWaveText;
    public TextMeshProUGUI curHighWaveText;
    public TMP_Text resource1stTimeRewardText;
    public Image resource1stTimeRewardImage;
    public TMP_Text resourceRepeatTimeRewardText;
    public Image resourceRepeatTimeRewardImage;
    public TextMeshProUGUI durationSurvivedText;
    public TextMeshProUGUI totalDurationText;
    public Image[] infinityThresholdImage;
    public TextMeshProUGUI[] infinityThresholdText;


    [Header("Random Other Stuff")]
    public double trialPower = 1;
    /// <summary>
    /// Effort removed from waveEffortLeft on each explore tick, before the 1.5x explore boost.
    /// CalcExploreProgressPerTick writes it.
    /// </summary>
    public float exploreProgressPerTick;
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so Random.Range(1,
    /// maxNumberMapOptions + 1) picks background variant 1 or 2.
    /// </summary>
    readonly int maxNumberMapOptions = 2;
    public Sprite complete;
    public Sprite incomplete;
    public Sprite fleeBattle;
    public Sprite fleeMap;

    /// <summary>
    /// Queue of bottom messages. Update shows the head entry at most once every 2.1 s, so messages
    /// that arrive in a burst appear one after another.
    /// </summary>
    [Header("Bottom Messages")]
    public List<ExplorePopUpMessage> popupMessages = new List<ExplorePopUpMessage>();
    #region Setup

    /// <summary>
    /// Hides the infinity summary with zero duration at scene start, so it only appears when
    /// DisplayInfinitySummary shows it.
    /// </summary>
    public void Start()
    {
        CustomFunctions.HideObject(infinitySummaryPanel.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
    }
    /// <summary>
    /// Rebuilds the whole adventure state from the saved player data. It runs at load and again
    /// from WipeoutProcessing when a wipeout ends, so it must work whether or not a map is active.
    /// </summary>
    public void SetUpOnStartup()
    {
        //Finds adventure party
        adventureParty = GM.heroMgr.GetParty(Activities.adventure);
        // The party size is read here once and refreshed every slow tick afterwards.
        numExplorers = adventureParty.GetPartySize();
        advBoostSetting = GM.player.settings.GetSetting(SettingType.advBoostActive);
        GM.exploreUI.PopulateHeroSlots();
        //Wipedout check
        if (GM.player.wipeoutTimer > 0)
        {
            // A positive saved timer means the party was wiped out when the game was saved. The
            // remaining time becomes the slider maximum, so the slider resumes from full.
            wipedOut = true;

            wipeoutTimerMax = GM.player.wipeoutTimer;
            CustomFunctions.ShowObject(wipeoutPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        // Trial, dungeon and tunnel maps, and a saved map level of 0, are not restored. They are
        // turned into MapType.none, which sends the player to map selection below.
        if (GM.player.maps.curMapType == MapType.trial || GM.player.maps.curMapType== MapType.dungeon || GM.player.maps.curMapType == MapType.tunnel || GM.player.maps.curMapLevel == 0)
        {
            GM.player.maps.curMapType = MapType.none;
        }
        if (GM.player.maps.curMapType == MapType.none)
        {
            ShowMapSelectionWindow();
            GM.menuController.SetAlert(Feature.adventure, 10);
            GM.overviewMgr.AddGeneralAlert(1, "You are not exploring a map!", 30);
        }
        else  //in a map go to adventure window
        {
            // GetData loads the map's data before its metrics and waves are read here and by the
            // helpers called below.
            curMap = GM.player.maps.GetMap(GM.player.maps.curMapType, GM.player.maps.curMapLevel);
            curMap.GetData();
            currentMapTimeSpent = curMap.metrics.GetMetric(MetricType.durationCurrent);
            allTimeMapTimeSpent = curMap.metrics.GetMetric(MetricType.durationTotal);
            inMap = true;
            SetMapHeader();
            // An infinity map only needs its next enemy sprite. Its wave countdown and panels are
            // handled by Update and SetMapHeader.
            if (curMap.mapType == MapType.infinity)
            {
                InfinityMap temp = curMap.ConvertToInfinityPortal();
                temp.SetNextEnemySprite(GM);
            }
            else
            {
                // A resupply that was running at save time is resumed with fromLoad true, so the
                // saved resupplyTimeLeft is kept instead of being reset to the full duration.
                switch (curMap.mapType)
                {
                    case MapType.overworld:
                        Overworld overworld = curMap.ConvertToOverworld();
                        if (overworld.resupplyTimeLeft > 0)
                        {
                            StartResupply(true);
                        }
                        break;
                    case MapType.secret:
                        SecretMap secretMap = curMap.ConvertToHiddenMap();
                        if (secretMap.resupplyTimeLeft > 0)
                        {
                            StartResupply(true);
                        }
                        break;
                }
                
                // Path visuals are set up only when no resupply is running. EndResupply rebuilds
                // them when the resupply finishes.
                if (!resupplyActive)
                {
                    if (curMap.mapType == MapType.secret)
                    {
                        SetSecretMapNerfVariables();
                    }
                    ResetNextEventTime();
                    SetExploreBackground();
                    UpdateMapEvents();
                   
                    // All walker sliders are hidden and exploreZone is set to -1. SetMapSliders
                    // then turns on only the zone that matches the restored waveEffortLeft.
                    foreach (Slider slider in exploreProgressSlider)
                    {
                            slider.gameObject.SetActive(false);
                    }
                    exploreZone = -1;
                    SetMapSliders();
                    SetMapEndSprite();
                }
            }
            // Sets which roamers can appear in combat for the restored map.
            GM.combat.SetPossibleCombatRoamers();

            if (GM.player.wipeoutTimer > 0)
                CustomFunctions.ShowObject(wipeoutPanel.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            CalcExploreProgressPerTick();
            SetMapInfoTooltip();

            // Being on map level 2 or above marks hint 120 and hint 1 as done. Level 3 or above
            // also marks hint 121. SetupExploreButtons uses hints 120 and 121 to show the flee and
            // view-maps buttons.
            if (curMap.mapLevel > 1)
            {
                GM.player.GetHint(120).CompleteHint();
                GM.player.GetHint(1).CompleteHint();
            }
            if (curMap.mapLevel > 2)
            {
                GM.player.GetHint(121).CompleteHint();
            }
        }
        // These refreshes come after the map branch because they read curMap, inMap,
        // resupplyActive and the formation settings set above.
        SetupExploreButtons();
        SetWindowDisplay();
        SetFormationPositions();
        UpdateSettingsButtons();
        SetRoamerTime();
        ShowDps(GM.player.settings.IsEnabled(SettingType.showDPS));

        //Sets banner which flashes when exploreBoost is active
        if (advBoostSetting.IsEnabled())
        {
            exploreBoostActive.gameObject.SetActive(true);
        }
        else
        {
            exploreBoostActive.gameObject.SetActive(false);
        }

        //Need to clear out boosthboxes and then regen them from player saved boosts.  needed to ensure references all nice and tidy
        foreach (Transform child in heroGlobalBuffBoxHolder)
        {
            // Boxes without a buff are left untouched. The buff behind each other box is given
            // 0.01 s of duration before new boxes are built from the player's lists.
            BuffBox box = child.GetComponent<BuffBox>();
            if (box.buff != null)
            {
                box.buff.buffDuration = 0.01f;
            }
        }

        foreach (Transform child in enemyGlobalBuffBoxHolder)
        {
            BuffBox box = child.GetComponent<BuffBox>();
            if (box.buff != null)
            {
                box.buff.buffDuration = 0.01f;
            }
        }

        //Whatever is left, we create
        foreach (Buff buff in GM.player.globalHeroBuffs)
        {
            // Buffs whose source is combatHelper never get a global box, for heroes or for
            // enemies.
            if (buff.buffSource != EffectSource.combatHelper)
            {
                GenerateBuffBoxPrefab(CombatantType.Hero, buff);
            }
        }

        foreach (Buff buff in GM.player.globalEnemyBuffs)
        {
            if (buff.buffSource != EffectSource.combatHelper)
            {
                GenerateBuffBoxPrefab(CombatantType.Enemy, buff);
            }
        }
        CheckShowHideBuffBoxes();

    }
    #endregion
    #region Main time loop
    /// <summary>
    /// The order within a frame matters. First the pause check, then the popup timer and infinity
    /// countdown, which also run for dungeons. Then the early return for dungeon-type maps, tick
    /// accumulation, the pending combat start, and the 15 s, 5 s, 1 s and explore-tick blocks in
    /// that order.
    /// </summary>
    public void Update()
    {
        //Make sure the game is not paused
        if (GM.gameIsRunning == false)
        {
            return;
        }

        #region Pop Up timer trigger
        //Just to limit the pop-ups from firing too fast
      
        timeSinceLastPopUp += Time.deltaTime;

        // In an infinity map the time until the next battle drains in real seconds, not through
        // explore progress. It only drains when no combat is running or pending. The explore tick
        // starts the battle once it reaches zero, and the slider shows the remaining fraction.
        if (curMap != null)
        {
            if (curMap.mapType == MapType.infinity)
            {
                if (!GM.combat.inCombat && waitingForCombatTime <= 0) //not in combat
                {
                    curMap.waveEffortLeft -= Time.deltaTime;
                    enemySlider.value = curMap.waveEffortLeft / curMap.waveEffort;
                }
            }
        }

        // Example: three queued messages appear about 2.1 s apart. The timer restarts only when a
        // message is actually shown.
        if (popupMessages.Count > 0 && timeSinceLastPopUp > 2.1f)
        {
            PopUpBoxInitiation();
            timeSinceLastPopUp = 0;
        }
        #endregion

        // Dungeon, tunnel and trial maps stop here, so none of the tick accumulators grow while
        // one is active.
        if (curMap != null)
        {
            if (curMap.mapType == MapType.dungeon || curMap.mapType == MapType.tunnel || curMap.mapType == MapType.trial)
            {
                return;
            }
        }
        // All four accumulators also grow while wiped out or off the map. The blocks below decide
        // what each period does in those states.
        exploreTickTime += Time.deltaTime;
        slowTickTime += Time.deltaTime;
        verySlowTickTime += Time.deltaTime;
        superSlowTickTime += Time.deltaTime;

        // Pending combat from StartEvent. When the delay crosses zero, combat starts with the
        // stored type, roamer and boost. Flee is enabled again, and the current walker switches
        // from idle back to run or walk depending on whether the explore boost is active.
        if(waitingForCombatTime > 0)
        {
            waitingForCombatTime -= Time.deltaTime;
            if(waitingForCombatTime <= 0)
            {
                GM.combat.StartCombat(waitingForCombatType, roamer, waitingForEnemyBoost);               
                fleeButton.interactable = true;
                GM.tooltipPopup.tooltips["FallbackButton"] = "Bravely run away from this battle.  It will take time and not always succeed.";

                if (exploreZone >= 0 && exploreZone < exploreProgressSlider.Length)
                {
                    if(exploreBoostTime > 0)
                    {
                        exploreProgressSlider[exploreZone].GetComponentInChildren<ImageAnimation>().ChangeAction("run");
                    }
                    else
                    {
                        exploreProgressSlider[exploreZone].GetComponentInChildren<ImageAnimation>().ChangeAction("walk");
                    }
                }

                SetMapHeader();
            }
        }

        // This test uses > where the other periods use >=. Out-of-party heroes of class 9 may proc
        // passive 1 during combat, which triggers a regular attack on a random enemy.
        if (superSlowTickTime > superSlowTickPeriod)
        {
            if (inMap)
            {
                CalcExploreProgressPerTick();

            }
            //Combat Class Recalcs
            foreach (Hero hero in GM.player.heroes)
            {
                // Only heroes outside the adventure party qualify, and only while a combat is
                // running.
                if (hero.activity != Activities.adventure && hero.currentClass.id == 9 && GM.combat.inCombat && hero.currentClassData.PassiveProc(1, hero.currentClass))
                {
                    Enemy randEnemy = GM.combat.GetRandomEnemyToAttack(null);
                    if (randEnemy != null)
                    {
                        randEnemy.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 1);
                        GM.combat.AttackCharacter(hero, randEnemy, false, 1, true);

                    }
                }
            }

            superSlowTickTime = 0;
        }
        // Party passives run only when not wiped out, and only for heroes who are alive and not
        // asleep. Party members use passive index 0; heroes outside the party use index 1 in the
        // loop further down.
        if (verySlowTickTime >= verySlowTickPeriod)
        {
            verySlowTickTime = 0;
            if (wipedOut == false)
            {
                foreach (Hero hero in adventureParty.heroes)
                {
                    if( hero.status != CombatStatus.dead && hero.CheckSpecificStatus(StatusEffects.sleep) <= 0)
                    {
                        switch (hero.currentClass.id)
                        {
                            // Heals the lowest-HP party member by 2% through RestoreHpPercent and
                            // shows the healed amount on that hero's battle slot.
                            case 7: //Healer
                                if (hero.currentClassData.PassiveProc(0, hero.currentClass))
                                {
                                    Hero lowestHealthHero = adventureParty.WhoHasLowestHP();
                                    double healed = lowestHealthHero.RestoreHpPercent(0.02);
                                    lowestHealthHero.GetBattleSlot(GM.exploreUI).Healed(healed);
                                    hero.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 0);
                                }
                                break;
                            // Only fires during combat. It attacks a random enemy at a 0.5
                            // multiplier.
                            case 10: //Straight Shooter
                                if (GM.combat.inCombat && hero.currentClassData.PassiveProc(0, hero.currentClass))
                                {
                                    Enemy enemy = GM.combat.GetRandomEnemyToAttack(null);
                                    GM.combat.AttackCharacter(hero, enemy, false, 0.5);
                                    hero.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 0);
                                }
                                break;
                            // Shortens one negative status effect of a random party member to 0.1
                            // s, so it runs out almost at once. The passive icon shows only if
                            // such an effect existed.
                            case 11: //Syringe class
                                if (hero.currentClassData.PassiveProc(0, hero.currentClass))
                                {
                                    Hero randomHero = adventureParty.RandomPartyHero(false, false);
                                    StatusEffect negEffect = randomHero.GetNegativeStatusEffect();
                                    if (negEffect != null)
                                    {
                                        negEffect.durationLeft = 0.1f;
                                        hero.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 0);
                                    }
                                }
                                break;
                        }

                    }

                }
                // Heroes doing other activities still support the adventure party. Here the healer
                // restores 2% of the lowest hero's effective max HP through RestoreHP. For
                // example, a 500 max HP hero gets 10 HP back.
                foreach (Hero hero in GM.player.heroes)
                {
                    if (hero.activity != Activities.adventure)
                    {

                        switch (hero.currentClass.id)
                        {
                            case 7: //Healer
                                if (hero.currentClassData.PassiveProc(1, hero.currentClass))
                                {
                                    Hero lowestHealthHero = adventureParty.WhoHasLowestHP();
                                    double amount = lowestHealthHero.GetEffectiveStat(Stats.maxHP, GM) * 0.02;
                                    lowestHealthHero.RestoreHP(amount, GM);
                                    lowestHealthHero.GetBattleSlot(GM.exploreUI).Healed(amount);
                                    lowestHealthHero.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 1);
                                }
                                break;
                            case 11: //Syringe class
                                if (hero.currentClassData.PassiveProc(1, hero.currentClass))
                                {
                                    Hero randomHero = adventureParty.RandomPartyHero(false, false);
                                    StatusEffect negEffect = randomHero.GetNegativeStatusEffect();
                                    if (negEffect != null)
                                    {
                                        negEffect.durationLeft = 0.1f;
                                        randomHero.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 0);
                                    }
                                }
                                break;
                        }
                    }
                }

            }
            // The buff panels are re-checked every 5 s even while wiped out, so empty panels hide
            // after buffs expire.
            CheckShowHideBuffBoxes();

        }
        // The formation cooldown drops by the real elapsed time. Once it is at or below zero, the
        // button is enabled again on every slow tick.
        if (slowTickTime >= slowTickPeriod) //Things that happen every second
        {
            if (formationChangeTimeLeft > 0)
            {
                formationChangeTimeLeft -= slowTickTime;

                if (formationChangeTimeLeft <= 0)
                {
                    formationButton.interactable = true;

                }
            }
            else
            {
                formationButton.interactable = true;
            }
            //Update number of heroes in the party so XP calc is correct
            numExplorers = adventureParty.GetPartySize();

            if (inMap)
            {
                mapDurationText.text = DisplayConversions.FormatTime_D_H_M_S((float)currentMapTimeSpent.value, 3);
                // Explore boost time is spent only while in a map, using the actual seconds that
                // passed.
                if (advBoostSetting.IsEnabled())
                {
                    UseExploreBoostTime(slowTickTime);
                }
            }
            slowTickTime = 0;
        }
        // Main exploration step. Each return below skips the exploreTickTime reset at the end of
        // this block, so each of those paths either resets it itself or returns before any map
        // work is done.
        if (exploreTickTime >= exploreTickPeriod)  //All that good exploring stuff
        {
            // Off the map and not wiped out: the alert is raised only when the party has heroes,
            // and is cleared otherwise.
            if (inMap == false && wipedOut == false)  //Not in a map, and not wiped out
            {
                if (numExplorers > 0)
                {
                    //If not on a map, warning to let them know not exploring
                    GM.menuController.SetAlert(Feature.adventure, 10);
                    GM.overviewMgr.AddGeneralAlert(1, "You are not exploring a map!", 30);
                }
                else
                {
                    GM.overviewMgr.ClearGeneralAlert(1);
                }


                exploreTickTime = 0;
                return;
            }
            // WipeoutProcessing resets exploreTickTime itself and returns false until the timer
            // ends. On the tick it ends, control falls through with the map state it has just
            // rebuilt.
            if (wipedOut == true)
            {
                bool wipedOutOver = WipeoutProcessing(exploreTickTime);
                if (wipedOutOver == false)
                {
                    return;
                }
            }
            if (inMap == true && wipedOut == false)  //In a map! Do all the boring things, dude.
            {
                // Nothing moves forward, not even the map time metrics, while a combat start is
                // pending.
                if (waitingForCombatTime <= 0)
                {
                    // Infinity maps only start the next battle when the countdown is done and
                    // count unboosted time, then return before any overworld logic runs.
                    if (curMap.mapType == MapType.infinity)
                    {
                        if (GM.combat.inCombat == false && waitingForCombatTime <= 0 && curMap.waveEffortLeft <= 0)
                        {
                            EventType curType = curMap.data.DeterminePortalBattleEnemyType(curMap.currentWave);
                            StartEvent(curType, 1f);
                        }

                        currentMapTimeSpent.UpdateAmount(exploreTickTime);
                        allTimeMapTimeSpent.UpdateAmount(exploreTickTime);

                        exploreTickTime = 0;
                        return;
                    }

                    // The boost multiplier scales the resupply, roamer and event timers, event
                    // durations and the time metrics. exploreProgressPerTick already includes it.
                    float boost = GM.player.settings.GetExploreBoostSpeed(advBoostSetting.IsEnabled());

                    // Counts down the resupply stored on the map. Example: resupplyTimerMax 130
                    // with 65 s left gives a slider value of 0.5. For other map types time stays
                    // 0, so the resupply ends on the first tick.
                    if (resupplyActive)
                    {
                        float time = 0;
                        switch (curMap.mapType)
                        {
                            case MapType.overworld:
                                Overworld overworld = curMap.ConvertToOverworld();
                                overworld.resupplyTimeLeft -= exploreTickTime * boost;
                                time = overworld.resupplyTimeLeft;
                                break;
                            case MapType.secret:
                                SecretMap secretMap = curMap.ConvertToHiddenMap();
                                secretMap.resupplyTimeLeft -= exploreTickTime * boost;
                                time = secretMap.resupplyTimeLeft;
                                break;
                        }
                        resupplySlider.value = (1 - (time / resupplyTimerMax));
                        if (time <= 0)
                        {
                            EndResupply();
                        }
                    }
                    else
                    {
                        if (activeEvent == null)  //Not in an event
                        {
                            //Roamers
                            roamingEventTimer -= exploreTickTime * boost;

                            // Roamers spawn only while the explore tab is showing. The counter
                            // keeps falling off-tab, so a roamer appears as soon as the tab is
                            // opened after it has run out.
                            if (roamingEventTimer <= 0 && GM.currentTab == GM.exploreGroup)
                            {
                                roamingEventTimer = 999;

                                roamer.StartRoamer(RoamerType.random);
                            }

                            //Explore boosts
                            float progPerTick = exploreProgressPerTick;
                            // An active explore boost multiplies this tick's progress by 1.5 and
                            // counts down in raw seconds. When it runs out, CheckExploreBoost(0)
                            // switches the walker back to walk and hides the boost image.
                            if (exploreBoostTime > 0)
                            {
                                progPerTick *= 1.5f;
                                exploreBoostTime -= exploreTickTime;
                                exploreBoostText.text = exploreBoostTime.ToString("n0") + "s";
                                if (exploreBoostTime <= 0)
                                {
                                    CheckExploreBoost(0);
                                }
                            }

                            // waveEffortLeft counts down toward zero. Every event location and
                            // zone cut point below is measured in the same remaining-effort units.
                            curMap.waveEffortLeft -= progPerTick;

                            // Sliders are redrawn only on the explore tab. PlayMusic redraws them
                            // when the tab comes back for overworld and secret maps.
                            if (GM.currentTab == GM.exploreGroup)
                            {
                                SetMapSliders();
                            }

                            // Only the first planned event is tested, so events fire in list order
                            // and the lists of locations and types are removed from in step. The
                            // return skips the time metrics for this tick.
                            if (curMap.waveEvents.Count > 0 && curMap.waveEffortLeft <= curMap.waveEvents[0])
                            {
                                StartEvent(curMap.currentWaveEventTypes[0]);
                                curMap.waveEvents.RemoveAt(0);
                                curMap.currentWaveEventTypes.RemoveAt(0);
                                ResetNextEventTime();
                                return;
                            }

                            timeUntilNextEvent -= exploreTickTime * boost;

                            // Tutorial and plot triggers are checked on every tick of overworld
                            // exploration, against the remaining wave effort.
                            CheckForPlot();

                            // Random events need more than 1% of the wave left, so none start
                            // right at the wave end.
                            if (timeUntilNextEvent <= 0 && curMap.waveEffortLeft / curMap.waveEffort > 0.01f)
                            {
                                if (activeEvent == null)
                                {
                                    // The chance is 5% multiplied by the passive bonus of every
                                    // class-3 hero the player owns, in or out of the party, and by
                                    // the secret-map event nerf. Example: two such heroes at 1.2
                                    // each give 0.05 × 1.44 = 7.2%. A roll above the chance starts
                                    // a normal enemy fight.
                                    double randEvent = CustomFunctions.GetRandomNumber(0, 1);
                                    double gemulousChanceBonus = 1;
                                    foreach (Hero hero in GM.player.heroes)
                                    {
                                        if (hero.currentClass.id == 3)
                                        {
                                            gemulousChanceBonus *= hero.currentClassData.GetPassiveBonus(0, hero.currentClass, hero);
                                        }
                                    }
                                    double randomEventChance = 0.05 * gemulousChanceBonus;
                                    if (curMap.mapType == MapType.secret)
                                    {
                                        randomEventChance *= secretMapEventChanceNerf;
                                    }
                                    if (randEvent <= randomEventChance)  //5% chance
                                    {
                                        StartEvent(EventType.random);
                                    }
                                    else    //95% chance
                                    {
                                        StartEvent(EventType.enemies);
                                    }
                                }
                                ResetNextEventTime();
                            }

                            // Reached once a wave's effort is used up. Each branch either starts a
                            // boss or miniboss fight, moves to the next wave, or finishes the map.
                            if (curMap.waveEffortLeft <= 0)  //At end of a wave
                            {
                                switch (curMap.mapType)
                                {
                                    case MapType.overworld:
                                        if (!curMap.currentWaveMinibossDead)
                                        {
                                            // On world 1 the first two waves move on without a
                                            // miniboss. SetExploreBackground hides the end monster
                                            // for those waves to match.
                                            if (curMap.mapLevel == 1 && curMap.currentWave <3)
                                            {
                                                curMap.ConvertToOverworld().AdvanceWave(GM);

                                                ResetNextEventTime();
                                                SetExploreBackground();
                                                SetMapEndSprite();
                                                SetMapHeader();
                                            }
                                            else
                                            {
                                                StartEvent(EventType.miniboss);
                                            }
                                        }
                                        else
                                        {
                                            // A true result from AdvanceWave is treated as the
                                            // whole overworld being complete. Every party hero
                                            // then gains one overworld-completed relic charge.
                                            bool notFinished = curMap.ConvertToOverworld().AdvanceWave(GM);
                                            if (notFinished)  //overworld finished
                                            {
                                                foreach (Hero hero in adventureParty.heroes)
                                                {
                                                    hero.GainRelicCharge(RelicChargeMode.overworldsCompleted, 1, GM);
                                                }

                                                // With auto-run on, a resupply starts, and
                                                // EndResupply later resets the map to its first
                                                // wave. Without auto-run, the player goes back to
                                                // map selection.
                                                if (GM.player.settings.GetSetting(SettingType.autoRunOverworld).value)
                                                {
                                                    StartResupply();

                                                    GM.PopUpBox("Overworld Complete", "Completed exploring " + curMap.data.mapName + ". " + RandGen.GetRestartMap(), 1, Feature.adventure, "Icons/UI/boots");
                                                }
                                                else
                                                {
                                                    GM.PopUpBox("Overworld Complete", "Completed exploring " + curMap.data.mapName + ". " + RandGen.GetChilling(), 2, Feature.adventure, "Icons/UI/boots");
                                                    mapWindowOverride = false;
                                                    ShowMapSelectionWindow();
                                                }
                                            }
                                            else
                                            {
                                                //Moved on to the next wave
                                                ResetNextEventTime();
                                                SetExploreBackground();
                                                SetMapEndSprite();
                                                SetMapHeader();
                                            }
                                            if (inMap && !resupplyActive)
                                            {
                                                SetMapHeader();
                                            }
                                        }
                                        break;
                                    case MapType.secret:

                                        // Secret maps: the last wave brings the boss until it
                                        // dies. With the moreBosses modifier, any value at or
                                        // above zero from CheckForModifier, a boss also replaces
                                        // each wave's miniboss. Otherwise a miniboss ends each
                                        // wave.
                                        if (curMap.currentWave == curMap.data.waves && !curMap.bossDead)
                                        {
                                            StartEvent(EventType.boss);
                                        }
                                        else if (curMap.data.CheckForModifier(MapModifier.moreBosses) >= 0 && !curMap.currentWaveMinibossDead)
                                        {
                                            StartEvent(EventType.boss);
                                        }
                                        else if (!curMap.currentWaveMinibossDead)
                                        {
                                            StartEvent(EventType.miniboss);
                                        }
                                        else
                                        {
                                            // Once the wave's miniboss is dead, the map moves on.
                                            // A true result means the secret map is done.
                                            bool notFinished = curMap.ConvertToHiddenMap().AdvanceWave(GM);

                                            if (notFinished)  //secret map finished
                                            {
                                                // With auto-run, the resupply starts first and the
                                                // nerf multipliers are recalculated from the map's
                                                // data afterwards.
                                                if (GM.player.settings.GetSetting(SettingType.autoRunSecret).value)
                                                {
                                                    StartResupply(false);
                                                    SetSecretMapNerfVariables();

                                                    GM.PopUpBox("Secret Area Complete", "Completed exploring " + curMap.data.mapName + ".  Your heroes are heading back in on the next difficulty.", 1, Feature.adventure, "Icons/UI/boots");
                                                }
                                                else if (GM.player.maps.defaultOverworld > 0)
                                                {
                                                    // The default overworld is entered before
                                                    // StartResupply, so the resupply time is stored on
                                                    // that overworld rather than on the finished secret
                                                    // map.
                                                    GM.PopUpBox("Secret Area Complete", "Completed exploring " + curMap.data.mapName + ".  Now your heroes are heading towards the default world for more exploring", 2, Feature.adventure, "Icons/UI/boots");
                                                    EnterDefaultMap();
                                                    StartResupply(false);
                                                }
                                                else
                                                {
                                                    GM.PopUpBox("Secret Area Complete", "Completed exploring " + curMap.data.mapName + ". " + RandGen.GetChilling(), 2, Feature.adventure, "Icons/UI/boots");
                                                    mapWindowOverride = false;
                                                    ShowMapSelectionWindow();
                                                }
                                            }
                                            else
                                            {
                                                //Moved on to the next wave
                                                ResetNextEventTime();
                                                SetExploreBackground();
                                                SetMapEndSprite();
                                                SetMapHeader();

                                            }

                                        }
                                       
                                        break;
                                }
                            }
                        }
                        else if (GM.combat.inCombat == false && wipedOut != true)  //In an event but not in combat 
                        {
                            // Event durations count down by boosted time. The bar shows the
                            // finished fraction, for example 0.75 when 5 s of a 20 s event remain.
                            activeEvent.DurationTowardsCompletion(exploreTickTime * boost);
                            float progress = (float)(1 - (activeEvent.eventDurationRemaining / activeEvent.totalEventDuration));

                            eventProgressBar.value = progress;
                            if (activeEvent.eventDurationRemaining <= 0)
                            {
                                otherEventText.text = "";
                                CompleteEvent();
                                SetWindowDisplay();

                            }
                        }

                    }

                    // The time metrics record boosted time. Only the cheevo progress check on map
                    // level 1 gets the raw tick length.
                    if (curMap != null)
                    {
                        currentMapTimeSpent.UpdateAmount(exploreTickTime * boost);
                        allTimeMapTimeSpent.UpdateAmount(exploreTickTime * boost);

                        if (curMap.mapLevel == 1)
                        {
                            GM.cheevMgr.CheckCheevProgress(100050, exploreTickTime);
                        }
                    }
                }
            }
            exploreTickTime = 0;
        }

    }
    /// <summary>
    /// Called when the adventure screen opens. The true argument skips PlayMusic's current-tab
    /// check.
    /// </summary>
    public void ActivateScreen()
    {
        PlayMusic(true);
        // Hint 4 is shown only after hint 3 is done, and only once.
        Hint hint = GM.player.GetHint(4);
        if (hint.completed == false && GM.player.GetHint(3).completed == true)
        {
            GM.GenerateHintBox(ArrowDirection.downLeft, -283, 111, "Once you discover an area's dungeon, the lock icon disappears and you can delve into that dungeon", "Click\nHere", 0);
            hint.CompleteHint();
        }
        // Each toggle is visible only once its unlock is met: a purchase for the dungeon auto-exit
        // and secret auto-run, and completing overworld 1 for overworld auto-run.
        if (GM.player.GetPurchase(254).purchased > 0)
        {
            GM.dungeonMgr.autoExitToggle.gameObject.SetActive(true);
        }
        else
        {
            GM.dungeonMgr.autoExitToggle.gameObject.SetActive(false);
        }
        if (GM.player.maps.GetMap(MapType.overworld, 1).mapComplete)  //complete world 1
        {
            GM.mapSelectionMgr.autoRunOverworldToggle.gameObject.SetActive(true);
        }
        else
        {
            GM.mapSelectionMgr.autoRunOverworldToggle.gameObject.SetActive(false);
        }
        if (GM.player.GetPurchase(251).purchased > 0)
        {
            GM.mapSelectionMgr.autoRunSecretMapsToggle.gameObject.SetActive(true);
        }
        else
        {
            GM.mapSelectionMgr.autoRunSecretMapsToggle.gameObject.SetActive(false);
        }
        SetWindowDisplay();
    }
    #endregion
    #region UI --------UI related stuff
    /// <summary>
    /// Halves the remaining wipeout timer if the player has enough mullets5. Example: 600 s becomes
    /// 300 s for a cost of 1, then 150 s for 2. wipeoutTimerMax is unchanged, so the slider drops
    /// by half.
    /// </summary>
    public void BribeNinjas()
    {
        if(GM.player.GetResource(ResourceType.mullets5).amount >= nextWipeoutCost)
        {
            GM.player.wipeoutTimer /= 2;
            GM.player.SpendResource(ResourceType.mullets5, nextWipeoutCost);
            nextWipeoutCost++;
            wipeOutCostText.text = nextWipeoutCost.ToString("n0");
        }
    }
    /// <summary>
    /// Only for infinity maps. Caps the countdown to the next battle at 1 s, so with Update
    /// draining it in seconds the fight starts about a second later.
    /// </summary>
    public void BringItOn()
    {
        if (curMap.mapType != MapType.infinity)
        {
            return;
        }

        if(curMap.waveEffortLeft > 1)
        {
            curMap.waveEffortLeft = 1;
        }
    }
    /// <summary>
    /// One hero's exploring share: an activity-level multiplier, times (aptitude + perception)^0.2,
    /// times the hero's adventure-speed mod. For example, a sum of 32 contributes 2. An
    /// adventureBoost passive multiplies the result by 1 + value. Dividing by mapLevel makes a
    /// level 4 map four times slower for the same hero.
    /// </summary>
    public float CalcExploreProgress(Hero hero)
    {
        float progress = (float)(hero.GetActivityProgress(Activities.adventure).GetLevelBonusMult(0.025, 0.95) * Math.Pow((hero.GetEffectiveStat(Stats.aptitude, GM) + hero.GetEffectiveStat(Stats.perception, GM)), 0.2) * hero.GetCombatModRollup(GlobalModTypes.heroAdvSpeedActyBoost, GM));
        if (hero.passiveAbility.passiveType == HeroPassiveType.adventureBoost)
        {
            progress *= 1 + (float)hero.passiveAbility.value;
        }
        return progress / curMap.mapLevel;
    }
    /// <summary>
    /// Recomputed on entering a map, on load and every 15 s. The order matters: the soft cap is
    /// applied before the explore-boost speed, so the boost can push progress past the cap.
    /// </summary>
    public void CalcExploreProgressPerTick()
    {
        float progress = 0;
        float deadHeroNerf = 1;
        foreach (Hero hero in adventureParty.heroes)
        {
            // Dead heroes add nothing, and each one also cuts the total by a factor of 0.75. Two
            // dead heroes leave 0.5625 of what the living heroes produce.
            if (hero.status != CombatStatus.dead)
            {
                progress += (CalcExploreProgress(hero));
            }
            else
            {
                deadHeroNerf *= 0.75f;
            }
        }
        progress *= deadHeroNerf;
        progress *= (float)GM.GetGlobalModValue(GlobalModTypes.adventureSpeed, true);
        progress *= CalcMultipleExplorerNerf(numExplorers);
        if (curMap.mapType == MapType.secret)
        {
            progress *= (float)GM.GetGlobalModValue(GlobalModTypes.secretMapTravelSpeed, true);
        }

        //Give bonus to adventure speed
        double adventureTalentMult = GM.player.TalentBonusRollUp(adventureParty.heroes, 5011, 1);

        //Give a smaller bonus from other heroes with the talent
        adventureTalentMult += GM.player.TalentBonusRollUp(GM.player.heroes, 5011, 0) - 1;

        // The talent multiplier is the party's rollup with base 1, plus the rollup over all heroes
        // with base 0, minus 1. Heroes outside the party therefore add only their extra above 1.
        progress *= (float)adventureTalentMult;


        progress = CalcSoftCapExplorerProgress(progress);

        progress *= GM.player.settings.GetExploreBoostSpeed(advBoostSetting.IsEnabled());

        exploreProgressPerTick = progress;
        SetMapInfoTooltip();

    }
    /// <summary>
    /// Splits progress by party size. Two heroes get 0.55 of the summed progress, three 0.4, four
    /// 0.33, and any other count, including one or five, gets 0.28. Example: four equal heroes at 1
    /// each give 1.32, while one alone gives 0.28.
    /// </summary>
    public float CalcMultipleExplorerNerf(int numExplorers)
    {
        if (numExplorers == 2)
        {
            return 0.55f;
        }
        else if (numExplorers == 3)
        {
            return 0.4f;
        }
        else if (numExplorers == 4)
        {
            return 0.33f;
        }
        return 0.28f;
    }
    /// <summary>
    /// The hard cap is waveEffort/2400 per tick, about 122 s per wave at the tick rate. Progress
    /// between waveEffort/4800 and that cap is reduced: an excess below 1 is quartered, and an
    /// excess of 1 or more is square-rooted. Example with waveEffort 48000: 10.8 becomes 10.2, 14
    /// becomes 12, and 30 becomes 20.
    /// </summary>
    public float CalcSoftCapExplorerProgress(float progress)
    {

        if (progress > curMap.waveEffort / 2400)  //current cap is map length is less than two minutes
        {
            return curMap.waveEffort / 2400;
        }
        else if (progress > curMap.waveEffort / 4800)
        {
            float extra = progress - curMap.waveEffort / 4800;
            if (extra < 1)
            {
                extra /= 4;
            }
            else
            {
                extra = Mathf.Pow(extra, 0.5f);
            }
            return curMap.waveEffort / 4800 + extra;
        }
        return progress;
    }
    /// <summary>
    /// EndResupply(false) resets the map to its first wave before ShowMapSelectionWindow clears
    /// curMap, so the map left behind starts over.
    /// </summary>
    public void CancelResupply()
    {
        EndResupply(false);
        ShowMapSelectionWindow();
    }
    /// <summary>
    /// Sets a 3 s cooldown on the formation button. SwapFormationPanel toggles the panel, which
    /// closes it when it is open. Then the heroes move to their new rows.
    /// </summary>
    public void ChangeFormation(int which)
    {
        GM.player.currentFormation = which;
        formationChangeTimeLeft = 3;
        formationButton.interactable = false;
        SwapFormationPanel();
        SetFormationPositions();

    }
    /// <summary>
    /// Each global buff panel is shown while its list has entries and hidden when the list is
    /// empty.
    /// </summary>
    public void CheckShowHideBuffBoxes()
    {
        if (GM.player.globalHeroBuffs.Count == 0)
        {
            CustomFunctions.HideObject(heroGlobalBuffPanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(heroGlobalBuffPanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        if (GM.player.globalEnemyBuffs.Count == 0)
        {
            CustomFunctions.HideObject(enemyGlobalBuffPanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(enemyGlobalBuffPanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
    }

    /// <summary>
    /// Adds duration to the boost; 0 just refreshes the visuals. The walker animation changes only
    /// when exploreZone points at a real slider, and nothing happens at all without a current map.
    /// </summary>
    public void CheckExploreBoost(float duration)
    {
        if (curMap == null)
        {
            return;
        }
        exploreBoostTime += duration;
        bool inZone = exploreZone >= 0 && exploreZone < exploreProgressSlider.Length;
        if (exploreBoostTime > 0)
        {
            exploreBoostImage.gameObject.SetActive(true);
            if (inZone) exploreProgressSlider[exploreZone].GetComponentInChildren<ImageAnimation>().ChangeAction("run");

        }
        else
        {
            if (inZone) exploreProgressSlider[exploreZone].GetComponentInChildren<ImageAnimation>().ChangeAction("walk");
            exploreBoostImage.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Overworld only, and checked every explore tick. Each trigger compares remaining effort with
    /// a threshold, so smaller numbers fire later in the wave. Plot progress, completed hints, an
    /// unlock flag or a building level keep each one from firing twice. Some also need the explore
    /// tab to be visible.
    /// </summary>
    public void CheckForPlot()
    {
		if (curMap.mapType != MapType.overworld)
		{
            return;
		}
        PlotProgress prog;

        switch (curMap.mapLevel)
        {
            case 1:  // World 1

                switch (curMap.currentWave)
                {
                    case 1:  // Battle 1

                        prog = GM.player.GetPlotProgress(17);
                        // On world 1 wave 1, the triggers fire as remaining effort passes 28, then
                        // 16, then 8.
                        if (curMap.waveEffortLeft < 28 && prog.unlocked == false)
                        {
                            GM.player.Unlock(Unlocks.mullets);
                            GM.headerMgr.SetupOnStartup();
                            GM.headerMgr.RotateResources();
                            GM.GenerateHintBox(ArrowDirection.up, 155, 192, "Here are your various assortment of mullets, which is what passes as currency in this world.  You'll acquire more types of them over time.", "Look\nHere", 0);
                            GM.GeneratePlotBox(17, true, false);
                        }
                        prog = GM.player.GetPlotProgress(43);
                        if (curMap.waveEffortLeft < 16 && prog.unlocked == false)
                        {
                            GM.GenerateHintBox(ArrowDirection.up, 155, 192, "This box will now rotate through the 8 types of basic resources every 15s.  Use the buttons to lock it or force a rotation.", "Look\nHere!", 0);
                            GM.player.Unlock(Unlocks.resources);
                            GM.GeneratePlotBox(43);
                            GM.SetupOnStartUp();

                        }
                        if (curMap.waveEffortLeft < 8 && GM.currentTab == GM.exploreGroup)
                        {
                            Hint hint = GM.player.GetHint(90);
                            if (hint.completed == false)
                            {
                                hint.CompleteHint();
                                GM.GenerateHintBox(ArrowDirection.left, -462, -50, "You can click anywhere along this strip to expand the menu.  Buttons will blink sometimes if that screen needs your attention", "Click\nHere!", 0);
                            }
                        }

                        break;
                    case 2:   // Battle 2
                        prog = GM.player.GetPlotProgress(37);
                        if (curMap.waveEffortLeft < 5 && prog.unlocked == false)
                        {
                            GM.GeneratePlotBox(37, true, false);
                        }
                        prog = GM.player.GetPlotProgress(29);

                        // Gives the starter equipment item once, together with the equipment
                        // unlock and its plot box.
                        if (curMap.waveEffortLeft < 35 && prog.unlocked == false)
                        {
                            GM.heroMgr.CloseHeroDetails(true);
                            GM.GenerateHintBox(ArrowDirection.left, -479, 329, "Go to the heroes screen to equip those Turdtorial Boxers", "", 0);
                            Equipment item = new Equipment(99999, GM);
                            GM.inventoryMgr.GainItem(item);
                            GM.player.Unlock(Unlocks.equipment);
                            GM.GeneratePlotBox(29, true, false, false);
                        }
                        Hint skipCert = GM.player.GetHint(120);
                        // Completing hint 120 makes SetupExploreButtons show the flee button
                        // straight away.
                        if (curMap.waveEffortLeft < 20 && skipCert.completed == false && GM.currentTab == GM.exploreGroup)
                        {
                            GM.GenerateHintBox(ArrowDirection.downRight, 503, -47, "Use this button to flee a map or a battle if things get too hairy!", "Look\nHere!", 2000);
                            skipCert.CompleteHint();
                            SetupExploreButtons();
                        }
                        break;
                    case 3:
                        prog = GM.player.GetPlotProgress(35);
                        if (curMap.waveEffortLeft < 34f && prog.unlocked == false)
                        {
                            GM.player.Unlock(Unlocks.inventory);
                            GM.menuController.CheckButtonUnlocks();
                            GM.GenerateHintBox(ArrowDirection.left, -479, 243, "Go see the item you just got by clicking this button to visit the Inventory tab", "", 0);
                            Item gift = new Item(1000, 1);
                            GM.inventoryMgr.GainItem(gift);
                            GM.GeneratePlotBox(35, true, false, false);
                            SetupExploreButtons();
                        }
                        if (curMap.waveEffortLeft < 22 && GM.currentTab == GM.exploreGroup)  //Showing combat settings box
                        {
                            Hint settingsHint = GM.player.GetHint(1);
                            if (settingsHint.completed == false)
                            {
                                settingsHint.CompleteHint();
                                GM.GenerateHintBox(ArrowDirection.downRight, 505, -270, "In combat settings, you can change combat targeting priority, item and skill use, and turn on a limited time 50% BOOST to adventure speed!", "Look\nHere!", 2001);

                                SetupExploreButtons();
                            }
                        }
                        
                        prog = GM.player.GetPlotProgress(36);
                        if (curMap.waveEffortLeft < 12f && prog.unlocked == false)
                        {
                            GM.GeneratePlotBox(36, true, false);
                        }
                        break;
                }
                break;

            case 2:   // World 2

                switch (curMap.currentWave)
                {
                    case 1:  // Battle 1

                        if (curMap.waveEffortLeft < 175 && GM.currentTab == GM.exploreGroup)
                        {
                            Hint selectedHeroHint = GM.player.GetHint(37);
                            if (selectedHeroHint.completed == false)
                            {
                                selectedHeroHint.CompleteHint();
                                GM.GenerateHintBox(ArrowDirection.downLeft, 138, -219, "Hover over this icon to see some information about your hero.  Click it to bring up the combat stance panel.  There is also a button in there to quickly view that hero's detail page.", "Look\nHere!", 0);
                            }

                        }
                        prog = GM.player.GetPlotProgress(42);
                        if (curMap.waveEffortLeft < 100 && prog.unlocked == false)
                        {
                            GM.GenerateHintBox(ArrowDirection.upLeft, -386, 255, "These are your Awesome Particles.  Hover over the icon to see what bonuses they give.", "Look\nHere!", 0);
                            GM.GeneratePlotBox(42, true, false);
                            GM.player.Unlock(Unlocks.particles);
                            GM.SetupOnStartUp();
                        }

                        break;
                    case 2:   // Battle 2
                        if (curMap.waveEffortLeft < 125 && GM.currentTab == GM.exploreGroup)  //Showing intervention box
                        {
                            prog = GM.player.GetPlotProgress(38);
                            if (curMap.waveEffortLeft < 500 && prog.unlocked == false)
                            {
                                GM.GenerateHintBox(ArrowDirection.downRight, 514, -200, "Interventions are now available here.  Don't waste them, you can only use 1 per day to start.", "Look\nHere!", 0);
                                GM.GeneratePlotBox(38, true, false);
                                GM.player.Unlock(Unlocks.interventions);
                                SetupExploreButtons();
                            }
                        }


                        break;
                    case 3:
                        if (curMap.waveEffortLeft < 200 && GM.currentTab == GM.exploreGroup)  //Showing explore formation box
                        {

                            Hint formationsHint = GM.player.GetHint(140);
                            if (formationsHint.completed == false)
                            {
                                formationsHint.CompleteHint();
                                GM.player.Unlock(Unlocks.formations);
                                GM.GenerateHintBox(ArrowDirection.downRight, 442, -272, "You can now change formations by clicking here.  Once the panel is open, hover over the ! icon to see how formations affect combat.", "", 0);

                                SetupExploreButtons();
                            }


                        }
                        if (curMap.waveEffortLeft < 50 && GM.currentTab == GM.exploreGroup)  //Showing view maps box
                        {
                            Hint viewMapsDropsHint = GM.player.GetHint(121);
                            if (viewMapsDropsHint.completed == false)
                            {
                                viewMapsDropsHint.CompleteHint();
                                GM.GenerateHintBox(ArrowDirection.downRight, 525, -121, "Use this button to view details about maps while in a map - but you won't be able to enter a different one until you leave this one", "", 0);

                                SetupExploreButtons();

                            }
                        }



                        break;


                }

                break;

            case 3:  // World 3

                switch (curMap.currentWave)
                {
                    case 1:  // Battle 1

                        prog = GM.player.GetPlotProgress(33);
                        // Unlocking talents also resets the talents of every hero the player owns.
                        if (curMap.waveEffortLeft < 300 && prog.unlocked == false)
                        {
                            GM.player.Unlock(Unlocks.talents);
                            GM.GeneratePlotBox(33, true, false);
                            foreach (Hero hero in GM.player.heroes)
                            {
                                hero.ResetAllTalents(GM, false);
                            }
                        }

                        break;

                    case 2:   // Battle 2

                        Building bldg = GM.player.fortress.GetBuilding(500);
                        // This trigger is gated by building 500 not yet being unlocked (level
                        // below 0) rather than by a plot flag. It sets the worker count to 3.
                        if (curMap.waveEffortLeft < 133 && bldg.level < 0)
                        {
                            GM.GenerateHintBox(ArrowDirection.up, -476, 185, "This shows idle, total, and maximum workers.  Idle will be red if it is not zero - that means you have workers not working!", "Look\nHere!", 0);
                            GM.player.Unlock(Unlocks.workers);
                            GM.player.fortress.workers = 3;
                            GM.GeneratePlotBox(41, true, false);
                            GM.headerMgr.SetupOnStartup();
                            GM.headerMgr.UpdateWorkerHeaderText();
                            GM.fortressMgr.GetBuildingSlot(500).UnlockBuilding();
                            GM.fortressMgr.UpdateWorkerText();
                            GM.SetupOnStartUp();

                        }

                        break;

                }

                break;

            case 4:  // World 4
                switch (curMap.currentWave)
                {
                    case 1:  // Battle 1
                        prog = GM.player.GetPlotProgress(54);
                        // Gated by the infinity-portal unlock itself. It also unlocks the first
                        // infinity map.
                        if (curMap.waveEffortLeft < 266 && GM.player.IsUnlocked(Unlocks.infinityPortals) == false)
                        {

                            GM.player.Unlock(Unlocks.infinityPortals);
                            GM.GeneratePlotBox(54, true, false);
                            GM.player.maps.GetMap(MapType.infinity,1).Unlock();
                        }
                        break;
                }
                    break;
                    
                
        }
    }
    /// <summary>
    /// Clears statuses and buffs of party heroes. Global buffs are not removed from their lists;
    /// their duration and battle counts are set to zero instead.
    /// </summary>
    public void ClearAllStatusAndBuffs()
    {
        foreach (Hero hero in adventureParty.heroes)
        {
            hero.buffs.Clear();
            hero.statusEffects.Clear();
        }
        foreach (Buff buff in GM.player.globalHeroBuffs)
        {
            buff.buffDuration = 0;
            buff.battlesRemaining = 0;
        }
        foreach (Buff buff in GM.player.globalEnemyBuffs)
        {
            buff.buffDuration = 0;
            buff.battlesRemaining = 0;
        }
    }
    /// <summary>
    /// After hiding the summary, SetWindowDisplay picks the panels for the state the summary left
    /// behind.
    /// </summary>
    public void CloseInfinitySummary()
    {
        CustomFunctions.HideObject(infinitySummaryPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        SetWindowDisplay();
    }
    /// <summary>
    /// Returns the event's own log. activeEvent is cleared before the refreshes, so SetMapHeader
    /// shows the map title again. Dungeon-type maps only get their movement buttons back.
    /// </summary>
    public string CompleteEvent()
    {

        string log = activeEvent.CompleteEvent(GM);
        activeEvent = null;
        if (curMap.mapType == MapType.overworld || curMap.mapType == MapType.secret || curMap.mapType == MapType.infinity)
        {
            SetRoamerTime();
            SetMapHeader();
            UpdateMapEvents();

        }
        else
        {
            GM.dungeonMgr.SetMovementButtons();
        }

        SetWindowDisplay();

        return log;

    }
    /// <summary>
    /// Maps party slot 0–4 to formation row 0 or 1. SetFormationPositions raises row 0 to y 35 and
    /// puts every other row at -20. Formation 0 alternates rows as 0,1,0,1,0. Formation 7 puts only
    /// slot 0 in row 0. Slots above 4 get row 1, and an unknown formation puts every slot in row 0.
    /// </summary>
    public int DetermineFormationPosition(int position, int formation)
    {
        switch (formation)
        {
            case 0:

                switch (position)  //default
                {
                    case 0:
                        return 0;
                    case 1:
                        return 1;
                    case 2:
                        return 0;
                    case 3:
                        return 1;
                    case 4:
                        return 0;
                    default:
                        return 1;
                }

            case 1:
                switch (position)  // V formation
                {
                    case 0:  //guy at Bottom
                        return 1;
                    case 1:  //guy at front
                        return 0;
                    case 2:  //guy at center
                        return 1;
                    case 3:  //guy at back
                        return 0;
                    case 4:  //guy at top
                        return 1;
                    default:
                        return 1;
                }

            case 2:
                switch (position)  // Wedge formation
                {
                    case 0:  //guy at left
                        return 1;
                    case 1:  //guy at front left
                        return 0;
                    case 2:  //guy at center
                        return 0;
                    case 3:  //guy at front right
                        return 0;
                    case 4:  //guy at right
                        return 1;
                    default:
                        return 1;
                }

            case 3:
                switch (position)  // horns
                {
                    case 0:  //guy at Bottom
                        return 0;
                    case 1:  //guy at front
                        return 1;
                    case 2:  //guy at center
                        return 1;
                    case 3:  //guy at back
                        return 1;
                    case 4:  //guy at top
                        return 0;
                    default:
                        return 1;
                }

            case 4:
                switch (position)  //Cheetah
                {
                    case 0:  //guy at bottom
                        return 0;
                    case 1:  //guy at front lower
                        return 0;
                    case 2:  //guy at center
                        return 1;
                    case 3:  //guy at back upper
                        return 0;
                    case 4:  //guy at back
                        return 0;
                    default:
                        return 1;
                }
            case 5:
                switch (position)  //sides
                {
                    case 0:
                        return 1;
                    case 1:
                        return 1;
                    case 2:
                        return 0;
                    case 3:
                        return 1;
                    case 4:
                        return 1;
                    default:
                        return 1;
                }
            case 6:
                switch (position)  //parallel
                {
                    case 0:
                        return 0;
                    case 1:
                        return 0;
                    case 2:
                        return 0;
                    case 3:
                        return 0;
                    case 4:
                        return 1;
                    default:
                        return 1;
                }
            case 7:
                switch (position)
                {
                    case 0 :
                        return 0;
                    default:
                        return 1;
                }
            
        }
        return 0;
    }
    /// <summary>
    /// Ends an infinity run, whether the party fled or died, and always awards one particle.
    /// finalBattleAchieved is currentWave − 1 because the current battle was not won.
    /// </summary>
    public void DisplayInfinitySummary(bool flee)
    {
        CustomFunctions.ShowObject(infinitySummaryPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        if (flee == true)
        {
            fledOrDiedText.text = "You bravely ran away from that portal";
        }
        else
        {
            fledOrDiedText.text = "You valiently died in that portal";
        }
        GM.player.GainResource(ResourceType.particles, 1, GM, false, false);

        // Completions are incremented before the reward checks, so a first attempt reads 1 here,
        // provided the metric started at 0.
        Metric completions = curMap.metrics.GetMetric(MetricType.completions);
        completions.UpdateAmount(1);
        curMap.UpdateDurationMetrics();

        int finalBattleAchieved = curMap.currentWave - 1;
        int prevHighestBattle = curMap.highestWaveCompleted;

        curMap.ConvertToInfinityPortal().CheckUnlocks(GM, prevHighestBattle, finalBattleAchieved);

        attemptNumberText.text = "Attempt Number: " + completions.value;
        prevHighWaveText.text = "Previous High Battle:" + prevHighestBattle;
        curHighWaveText.text = "Current Run Battle: " + finalBattleAchieved;

        // New-battle rewards pay only for battles beyond the previous best. Repeat rewards start
        // from the second completion and count the smaller of the final and previous-best battles.
        // Example: best 10, reached 14 → 4 × new bonus and 10 × repeat bonus.
        int bonusWaves = finalBattleAchieved - prevHighestBattle;

        resource1stTimeRewardImage.sprite = CustomFunctions.GetResourceSprite(curMap.data.perNewBattleBonus.type);
        resourceRepeatTimeRewardImage.sprite = CustomFunctions.GetResourceSprite(curMap.data.perRepeatBattleBonus.type);
        if (bonusWaves > 0)
        {
            resource1stTimeRewardText.text = DisplayConversions.Display_KMBT(curMap.data.perNewBattleBonus.amount * bonusWaves);
            GM.player.GainResource(curMap.data.perNewBattleBonus.type, curMap.data.perNewBattleBonus.amount * bonusWaves, GM, false, true);
        }
        else
        {
            resource1stTimeRewardText.text = "0";
        }
        if (completions.value > 1)
        {
            int repeatingWaves;
            if(finalBattleAchieved > prevHighestBattle)
            {
                repeatingWaves = prevHighestBattle;
            }
            else
            {
                repeatingWaves = finalBattleAchieved;
            }

            double repeatRewardValue = curMap.data.perRepeatBattleBonus.amount * repeatingWaves;

            if (repeatingWaves > 0)
            {

                resourceRepeatTimeRewardText.text = DisplayConversions.Display_KMBT(repeatRewardValue);
                GM.player.GainResource(curMap.data.perRepeatBattleBonus.type, repeatRewardValue, GM, false, true);
            }
        }
        else
        {
            resourceRepeatTimeRewardText.text = "0";
        }
        durationSurvivedText.text = "Duration Survived: " + DisplayConversions.FormatTime_D_H_M_S((float)currentMapTimeSpent.value, 3);
        totalDurationText.text = "Total Duration: " + DisplayConversions.FormatTime_D_H_M_S((float)allTimeMapTimeSpent.value, 3);

        if (finalBattleAchieved > prevHighestBattle)
        {
            curMap.highestWaveCompleted = finalBattleAchieved;
        }

        // Threshold rows beyond the map's threshold list are hidden. A row is marked complete if
        // it was reached before or in this run, and only the second case gets the NEW AWARD
        // suffix.
        for (int i = 0; i < infinityThresholdText.Length; i++)
        {
            if (i >= curMap.data.waveThresholds.Count)
            {
                infinityThresholdImage[i].gameObject.SetActive(false);
                infinityThresholdText[i].text = "";
            }
            else
            {
                infinityThresholdImage[i].gameObject.SetActive(true);
                infinityThresholdText[i].text = "Wave " + curMap.data.waveThresholds[i] + ": " + curMap.data.thresholdDescription[i];
                if (prevHighestBattle >= curMap.data.waveThresholds[i])
                {
                    infinityThresholdImage[i].sprite = complete;
                }
                else if (finalBattleAchieved >= curMap.data.waveThresholds[i])
                {
                    infinityThresholdImage[i].sprite = complete;
                    infinityThresholdText[i].text += " -- NEW AWARD!";
                }
                else
                {
                    infinityThresholdImage[i].sprite = incomplete;
                }
            }
        }
        // Dead party heroes are revived. rezCount is reset only when the run ended in death, not
        // when the party fled.
        foreach (Hero hero in GM.heroMgr.GetParty(Activities.adventure).heroes)
        {
            if (hero.status == CombatStatus.dead)
            {
                hero.Ressurect(GM, 9999999999);
            }
            if (flee == false)
            {
                hero.rezCount = 0;
            }
        }

        GM.cheevMgr.CheckCheevProgress(1500);

        GM.combat.inCombat = false;

        // Leaves the map completely. If a default overworld is set, EnterDefaultMap sets curMap
        // again and a resupply starts there; otherwise the player stays off-map.
        GM.adventureMgr.activeEvent = null;
        GM.player.maps.curMapType = MapType.none;
        curMap.ResetMapToInitialWave();
        curMap = null;
        activeEvent = null;
        selectedMap = null;
        roamer.StopRoamer();
        inMap = false;
        GM.combat.ClearCombatBuffs();
        mapWindowOverride = false;
        GM.mapSelectionMgr.returnToAdventuringButton.gameObject.SetActive(false);
        EnterDefaultMap();
        if (curMap != null)
        {
            StartResupply(false);
        }
        
    }
    /// <summary>
    /// Stops the minigame roamers and clears queued bottom messages before adding the completion
    /// message, so that message is next in line. A flee skips the map reset and redraw.
    /// </summary>
    public void EndResupply(bool flee = false)
    {
        resupplyActive = false;
        foreach (Roamer roamer in resupplyRoamer)
        {
            roamer.StopRoamer();
        }
        CustomFunctions.HideObject(resupplyPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        popupMessages.Clear();
        ExploreMessage("Resupply is complete (no thanks to your lame heroes), continuing exploration of " + curMap.data.mapName);
        if (!flee)
        {
            curMap.ResetMapToInitialWave();
            SetMapEndSprite();
            SetExploreBackground();
            ResetNextEventTime();
            SetMapHeader();
            UpdateMapEvents();
            SetMapInfoTooltip();
        }
    }
    /// <summary>
    /// Does nothing without a default overworld, leaving curMap as it was. Callers test curMap or
    /// defaultOverworld afterwards.
    /// </summary>
    public void EnterDefaultMap()
    {
        if (GM.player.maps.defaultOverworld > 0)
        {
            selectedMap = GM.player.maps.GetMap(MapType.overworld, GM.player.maps.defaultOverworld);

            ExploreMapButtonClick();
        }
    }
    /// <summary>
    /// Enters selectedMap. It refuses a null map or a level of 0 or less. The type and level are
    /// written to the player's maps, so a reload can restore them through SetUpOnStartup.
    /// </summary>
    public void ExploreMapButtonClick()
    {
        //There is no map attuned and someone pressed the button
        if (selectedMap == null)
        {
            GM.PopUpBox("You Can't Do That", RandGen.GetRejection() + " You need to pick an area first!", 3, Feature.adventure, "Icons/UI/exclamation");
        }
        else if (selectedMap.mapLevel <= 0)
        {
            GM.PopUpBox("You Can't Do That", RandGen.GetRejection() + " You need to pick an area first!", 3, Feature.adventure, "Icons/UI/exclamation");

        }
        else //Starting exploration in earnest
        {
            curMap = selectedMap;
            curMap.GetData();

            //Update Player current area
            GM.player.maps.curMapLevel = curMap.mapLevel;
            GM.player.maps.curMapType = curMap.mapType;

            //New map, clear timer
            mapDurationText.text = "";
            fleeButton.interactable = true;

            GM.combat.SetPossibleCombatRoamers();
            GM.exploreUI.UpdateAllHeroes();

            GM.overviewMgr.ClearGeneralAlert(1);
            GM.menuController.ClearAlert(Feature.adventure);

            GM.mapSelectionMgr.CloseMapDetails();
            inMap = true;

            switch (curMap.mapType)
            {
                // Dungeons and tunnels hand over to dungeonMgr. Secret maps set their nerf
                // multipliers before choosing the wave's boss or miniboss. Entering an infinity
                // map costs math fragments.
                case MapType.dungeon:
                    PlotProgress prog = GM.player.GetPlotProgress(4);
                    if (prog.unlocked == false)
                    {
                        GM.GenerateHintBox(ArrowDirection.down, -386, -46, "Use these buttons to navigate through the dungeon - you can also use WASD or arrow keys", "Look\nHere", 33);
                        GM.GeneratePlotBox(4, true, false);
                    }
                    GM.dungeonMgr.InitializeNewDungeon(curMap);
                    inMap = true;
                    break;
                case MapType.tunnel:
                    GM.dungeonMgr.InitializeNewDungeon(curMap);
                    inMap = true;
                    break;
                case MapType.secret:
                    SetSecretMapNerfVariables();
                    curMap.ConvertToHiddenMap().SetNextWaveBossOrMiniboss();
                    break;
                case MapType.infinity:
                    InfinityMap temp = curMap.ConvertToInfinityPortal();
                    GM.player.SpendResource(ResourceType.mathFragments, temp.GetCostToEnter(GM));
                    temp.EnterPortal(GM);

                    break;
                case MapType.overworld:

                    curMap.SetNextWaveBossOrMiniboss();
                    break;
            }

            //Map Music
            PlayMusic();

            // Path-based maps: exploreZone 12 makes the next slider update hide all walkers. The
            // map is reset and its wave events are built before the background and progress rate
            // are computed, because both read the reset wave data.
            if (curMap.mapType == MapType.overworld || curMap.mapType == MapType.secret)
            {
				//Traveling animation and progressbar sprite
		        CustomFunctions.ShowObject(travelingPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

                exploreZone = 12;
                SetMapEndSprite();
                ResetNextEventTime();
                curMap.ResetMapToInitialWave();
                curMap.SetCurrentWaveEvents(GM);
                SetExploreBackground();
                CalcExploreProgressPerTick();
            }
            else
            {
                CustomFunctions.HideObject(travelingPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            }
            SetWindowDisplay();
            SetMapInfoTooltip();

            // The metrics are re-fetched for the new map. exploreTickTime is zeroed so time spent
            // before entering is not counted.
            currentMapTimeSpent = curMap.metrics.GetMetric(MetricType.durationCurrent);
            allTimeMapTimeSpent = curMap.metrics.GetMetric(MetricType.durationTotal);
            exploreTickTime = 0;

            SetMapHeader();
        }
    }
    /// <summary>
    /// Outside combat the map is left at once and progress is lost. In combat a flee timer starts:
    /// (5 + mapLevel) divided by the flee-timer mod, for example 4 s on level 3 with a mod of 2.
    /// Infinity maps cannot flee combat, and leaving them out of combat goes through the summary.
    /// </summary>
    public void FleeButtonPressed(bool startTrial = false)
    {
        if (curMap.mapType == MapType.infinity)
        {
            if (GM.combat.inCombat == true)
            {
                GM.PopUpBox("You Can't Do That", "You can't flee combat while in an infinity portal, just die already.  " + RandGen.GetRejection(), 3, Feature.adventure, "Icons/UI/exclamation");
            }
            else
            {
                DisplayInfinitySummary(true);
                if (!inMap)
                {
                    selectedMap = null;
                    GM.player.maps.curMapType = MapType.none;
                }
                PlayMusic();
            }
        }
        else
        {
            if (GM.combat.inCombat == false)  // Not in combat so can leave
            {
                //Cancelling Event
                string fleeString;
                switch (curMap.mapType)
                {
                    case MapType.overworld:
                        fleeString = "You'll have to start over on that area you dork!";
                        break;
                    case MapType.secret:
                        fleeString = "You've lost all progress on the secret area and have to start over.  Hooray for failure!";
                        break;
                    default:
                        fleeString = "";
                        break;
                }

                curMap.ResetMapToInitialWave();
                roamer.StopRoamer();
                if (resupplyActive == true)
                {
                    EndResupply(true);
                }

                // startTrial suppresses the flee message when leaving a map to start a trial.
                if (!startTrial)
                {
                    GM.PopUpBox("You Bravely Ran Away", RandGen.GetFleePhrase() + curMap.data.mapName + ".  " + fleeString, 3, Feature.adventure, "Icons/Battle/flee");
                }
                activeEvent = null;
                selectedMap = null;
                GM.player.maps.curMapType = MapType.none;
                ShowMapSelectionWindow();
            }
            else  //initiate flee, player will run away when timer is finished.
            {
                currentFleeTimer = (float)((5 + curMap.mapLevel) / GM.GetGlobalModValue(GlobalModTypes.fleeTimerRedux, true));
                maxFleeTimer = currentFleeTimer;
                GM.combat.attemptingToFlee = true;
                GM.combat.runningAway.SetActive(true);


            }
        }
        


    }
    /// <summary>
    /// Hero buffs go to the hero holder and any other combatant type goes to the enemy holder.
    /// After adding a box, the panel visibility is checked again.
    /// </summary>
    public void GenerateBuffBoxPrefab(CombatantType combatantType, Buff buff)
    {
        Transform whichparent;
        switch (combatantType)
        {
            case CombatantType.Hero:
                whichparent = heroGlobalBuffBoxHolder.transform;
                break;
            default:
                whichparent = enemyGlobalBuffBoxHolder.transform;
                break;

        }
        var v3 = new Vector3(0, 0, 1);
        GameObject go = Instantiate(buffBoxPrefab, v3, Quaternion.identity);
        go.transform.SetParent(whichparent, false);
        go.GetComponent<BuffBox>().SetUpBox(buff, GM);
        CheckShowHideBuffBoxes();
    }
    /// <summary>
    /// Highest battle completed across all infinity maps, or 0 if there are none.
    /// </summary>
    public int GetFurthestInfinityWave()
    {
        int furthest = 0;
        foreach (Map map in GM.player.maps.infinity)
        {
            if (map.highestWaveCompleted > furthest)
            {
                furthest = map.highestWaveCompleted;
            }
        }
        return furthest;
    }
    /// <summary>
    /// Highest completion count among maps of one type. Infinity and any type without a case return
    /// 0.
    /// </summary>
    public int GetHighestMapCompletions(MapType mapType)
    {
        int highestCompletions = 0;
        switch (mapType)
        {
            case MapType.overworld:
                foreach (Overworld overworld in GM.player.maps.overworlds)
                {
                    int thisCompletion = Convert.ToInt32(overworld.metrics.GetMetricValue(MetricType.completions));
                    if (thisCompletion > highestCompletions)
                    {
                        highestCompletions = thisCompletion;
                    }
                }
                return highestCompletions;
            case MapType.dungeon:
                foreach (Dungeon dungeon in GM.player.maps.dungeons)
                {
                    int thisCompletion = Convert.ToInt32(dungeon.metrics.GetMetricValue(MetricType.completions));
                    if (thisCompletion > highestCompletions)
                    {
                        highestCompletions = thisCompletion;
                    }
                }
                return highestCompletions;
            case MapType.secret:
                foreach (SecretMap secretMap in GM.player.maps.secret)
                {
                    int thisCompletion = Convert.ToInt32(secretMap.metrics.GetMetricValue(MetricType.completions));
                    if (thisCompletion > highestCompletions)
                    {
                        highestCompletions = thisCompletion;
                    }
                }
                return highestCompletions;
            case MapType.infinity:
                return 0;
        }
        return 0;
    }
    /// <summary>
    /// Only adds the message to the queue; Update displays it later, spaced 2.1 s apart.
    /// </summary>
    public void ExploreMessage(string message, Sprite customImage = null, float delayUntilFade = 2)
    {
        var popup = new ExplorePopUpMessage(message, customImage, delayUntilFade);
        popupMessages.Add(popup);

    }
    /// <summary>
    /// Expects a non-empty queue, which Update checks before calling. It shows the oldest message
    /// under the adventuring panel and removes it from the queue.
    /// </summary>
    public void PopUpBoxInitiation()
    {
        ExplorePopUpMessage popUp = popupMessages[0];

        //Creates the visuals
        var v3 = new Vector3(0, 0, 1);
        GameObject go = Instantiate(exploreMessagePrefab, v3, Quaternion.identity);
        go.transform.SetParent(adventuringPanel.transform, false);
        Fade fade = go.GetComponent<Fade>();
        fade.fadingText.text = popUp.message;
        fade.FadingImage.sprite = popUp.customImage;
        //Set up fade time for seconds before fading
        fade.timeToFade = 1;
        fade.StartFade(GM, true, FadeMode.exploreMessage, popUp.delayUntilFade, 1.5f);

        popupMessages.Remove(popUp);



    }
    /// <summary>
    /// Zone from an event's location as a share of waveEffort, measured in remaining effort.
    /// Example: 500 of 1000 gives 0.5 → zone 2. The cut points are 0.32, 0.34, 0.66 and 0.68, close
    /// to but not the same as SetMapSliders' 0.31, 0.345, 0.655 and 0.69.
    /// </summary>
    public int GetExploreZone(double eventLocation, double waveEffort)
    {
        if (eventLocation / waveEffort < 0.32)  //top half
        {

            return 4;
        }
        else if (eventLocation / waveEffort < 0.34)  //above boss
        {

            return 3;
        }
        else if (eventLocation / waveEffort < 0.66)  //below boss
        {

            return 2;
        }
        else if (eventLocation / waveEffort < 0.68)  //above boss
        {

            return 1;
        }

        else
        {


            return 0;

        }
    }
    /// <summary>
    /// Order of choice: wipeout music, then nothing when off the explore tab unless overridden,
    /// then boss or miniboss events, resupply, the track for the map type, and finally map
    /// selection.
    /// </summary>
    public void PlayMusic(bool overrideMusic = false)
    {
        float volume = GM.player.settings.audioVolume;

        if (wipedOut == true)
        {
            BGMcontroller.Instance.SwapMusic(AudioTrack.wipeout, volume);
            return;
        }
        if (GM.currentTab != GM.exploreGroup && !overrideMusic)
        {
            return;
        }

        if (inMap)
        {
            if ((activeEvent != null && (activeEvent.eventType == EventType.boss || activeEvent.eventType == EventType.miniboss)))
            {
                BGMcontroller.Instance.SwapMusic(AudioTrack.boss, volume);
                return;
            }
            if (resupplyActive)
            {
                BGMcontroller.Instance.SwapMusic(AudioTrack.resupply, volume);
                return;
            }
            switch (curMap.mapType)
            {

                case MapType.overworld:
                    BGMcontroller.Instance.SwapMusic(AudioTrack.overworld, volume);
                    // Sliders are not redrawn while the tab is hidden, so they are refreshed here
                    // when the music switches back.
                    SetMapSliders();

                    break;
                case MapType.dungeon:
                    BGMcontroller.Instance.SwapMusic(AudioTrack.dungeon, volume);
                    break;
                case MapType.tunnel:

                    BGMcontroller.Instance.SwapMusic(AudioTrack.tunnel, volume);
                    break;
                case MapType.infinity:
                    BGMcontroller.Instance.SwapMusic(AudioTrack.infinity, volume);
                    break;
                case MapType.secret:
                    BGMcontroller.Instance.SwapMusic(AudioTrack.secret, volume);
                    SetMapSliders();

                    break;
                case MapType.trial:
                    BGMcontroller.Instance.SwapMusic(AudioTrack.trial, volume);

                    break;
            }


        }
        else  //Map selection
        {
            BGMcontroller.Instance.SwapMusic(AudioTrack.mapSelection, volume);
        }
    }
    /// <summary>
    /// Random.Range with float arguments includes both ends, giving 10 to 15 s.
    /// </summary>
    public void ResetNextEventTime()
    {
        timeUntilNextEvent = UnityEngine.Random.Range(eventTimeMin, eventTimeMax);
    }
    /// <summary>
    /// The last wave uses the "_end_" background and earlier waves use "_start_", both followed by
    /// variant 1 or 2. On an overworld's last wave the dungeon icon shows, white if that level's
    /// dungeon is unlocked and black if not. Event markers are redrawn afterwards.
    /// </summary>
    public void SetExploreBackground()
    {
        if (inMap == true)
        {
            bool endOfMap = false;

            if (curMap.currentWave == curMap.data.waves)
            {
                endOfMap = true;
            }
            switch (curMap.mapType)
            {
                case MapType.secret:

                    dungeonImage.gameObject.SetActive(false);
                    exploreBackground.color = Color.gray;
                    exploreEndMonster.gameObject.SetActive(true);
                    int whichSecretMap = UnityEngine.Random.Range(1, (maxNumberMapOptions + 1));

                    if (endOfMap)
                    {

                        exploreBackground.sprite = Resources.Load<Sprite>("Maps/" + curMap.data.terrainType.ToString() + "_end_" + whichSecretMap);
                    }
                    else
                    {
                        exploreBackground.sprite = Resources.Load<Sprite>("Maps/" + curMap.data.terrainType.ToString() + "_start_" + whichSecretMap);
                    }

                    break;
                case MapType.infinity:
                    dungeonImage.gameObject.SetActive(false);
                    exploreEndMonster.gameObject.SetActive(true);
                    int whichFortressMap = UnityEngine.Random.Range(1, (maxNumberMapOptions + 1));
                    exploreBackground.sprite = Resources.Load<Sprite>("Maps/" + curMap.data.terrainType.ToString() + "_start_" + whichFortressMap);

                    break;

                case MapType.overworld:
                    if (curMap.mapLevel == 1 && curMap.currentWave <= 2)
                    {
                        exploreEndMonster.gameObject.SetActive(false);
                    }
                    else
                    {
                        exploreEndMonster.gameObject.SetActive(true);
                    }

                    if (endOfMap)
                    {
                        dungeonImage.gameObject.SetActive(true);
                        if (GM.player.maps.GetMap(MapType.dungeon, curMap.mapLevel).unlocked == true)
                        {
                            dungeonImage.color = Color.white;
                        }
                        else
                        {
                            dungeonImage.color = Color.black;
                        }
                    }
                    else
                    {
                        dungeonImage.gameObject.SetActive(false);
                    }
                    exploreBackground.color = Color.white;
                    int whichNum = UnityEngine.Random.Range(1, (maxNumberMapOptions + 1));

                    if (endOfMap)
                    {

                        exploreBackground.sprite = Resources.Load<Sprite>("Maps/" + curMap.data.terrainType.ToString() + "_end_" + whichNum);
                    }
                    else
                    {
                        exploreBackground.sprite = Resources.Load<Sprite>("Maps/" + curMap.data.terrainType.ToString() + "_start_" + whichNum);
                    }

                    break;

            }
            UpdateMapEvents();
        }
    }
    /// <summary>
    /// Loads the current wave's boss or miniboss sprite from Resources by its ID.
    /// </summary>
    public void SetMapEndSprite()
    {
        exploreEndMonster.sprite = Resources.Load<Sprite>("Enemies/" + curMap.currentWaveBossOrMinibossID.ToString());
    }
    /// <summary>
    /// With no active event the header reads like "Overworld 2-3: name". Trials show only their
    /// title and infinity maps only their name. During an event the event's name is shown.
    /// </summary>
    public void SetMapHeader()
    {
        if (inMap == true && activeEvent == null)
        {
            string mapPrefix = "";
            switch (curMap.mapType)
            {
                case MapType.dungeon:
                    mapPrefix = "Dungeon ";
                    break;
                case MapType.secret:
                    mapPrefix = "Secret Area ";
                    break;
                case MapType.overworld:
                    mapPrefix = "Overworld ";
                    break;
                case MapType.trial:
                    mapPrefix = "ALPHA MULLET Trial";
                    break;
                case MapType.tunnel:
                    mapPrefix = "Tunnel ";
                    break;
            }

            if (curMap.mapType == MapType.trial)
            {

                mapHeader.text = mapPrefix;
            }
            else if(curMap.mapType == MapType.infinity)
            {
                mapHeader.text = curMap.data.mapName;
            }
            else
            {
                mapHeader.text = mapPrefix + curMap.mapLevel + "-" + curMap.currentWave + ": " + curMap.data.mapName;
            }
        }
        else
        {
            mapHeader.text = activeEvent.eventName;
        }

        if (inMap == true)
        {
            if (curMap.mapType == MapType.infinity)
            {
                InfinityMap temp = curMap.ConvertToInfinityPortal();
                battlesCompletedText.text = (curMap.currentWave - 1).ToString();
                // The enemy power multiplier is shown with 0 decimals from 100 up, 1 decimal from
                // 10 up, and 2 below. A next threshold of 0 is shown as N/A.
                double truPow = temp.GetEnemyPowerBoost(GM);
                int precision = 2;
                if (truPow >= 100)
                {
                    precision = 0;
                }
                else if (truPow >= 10)
                {
                    precision = 1;
                }
                infinityStrengthText.text = DisplayConversions.Xmult(truPow, precision);

                int nextThreshold = curMap.data.GetNextThreshold(curMap.currentWave);

                if (nextThreshold == 0)
                {
                    nextRewardThresholdText.text = ("N/A");
                }
                else
                {
                    nextRewardThresholdText.text = nextThreshold.ToString();
                }

                maxRewardThresholdText.text = curMap.data.GetMaxThreshold().ToString();

                rewardImage.sprite = CustomFunctions.GetResourceSprite(curMap.data.perNewBattleBonus.type);
                rewardText.text = DisplayConversions.Display_KMBT(curMap.data.perNewBattleBonus.amount);

            }
        }
    }
    /// <summary>
    /// Builds the map info tooltip. The run number is completions + 1.
    /// </summary>
    public void SetMapInfoTooltip()
    {
        GM.adventureMgr.mapInfoTooltip.gameObject.SetActive(true);
        int totalRuns = Convert.ToInt32(curMap.metrics.GetMetricValue(MetricType.completions)) + 1;

        string header = "This is run number " + totalRuns + "\n\n";

        foreach (SpecialProperty property in curMap.GetData().defaultHeroProperties)
        {
            if (property.bonus == GlobalModTypes.spawnPoison)
            {
                header += "Heroes have a base chance of " + DisplayConversions.Percentage(property.activationChance, 0) + " to be poisoned for " + DisplayConversions.FormatTime_D_H_M_S((float)(property.value), 1)  +  " at the start of each combat\n\n";
            }

        }


        switch (curMap.mapType)
        {
            case MapType.overworld:
                
                // Duration is waveEffort / (progress per tick × 20), with a floor of 120 s.
                // Example: waveEffort 48000 at 12 per tick gives 200 s, which is labelled soft
                // capped; at 120 s or less it is labelled hard capped.
                float duration = curMap.waveEffort / (exploreProgressPerTick * 20);
                if (duration <= 120)
                {
                    duration = 120;
                }
                header += "This wave will take " + DisplayConversions.FormatTime_D_H_M_S(duration, 2) + " of adventuring to complete";
                if (duration <= 120)
                {
                    header += "\nAdventure speed is hard capped";
                }
                else if (duration <= 360)
                {
                    header += "\nAdventure speed is soft capped";
                }


                break;
            case MapType.secret:

                duration = curMap.waveEffort / (exploreProgressPerTick * 20);
                if (duration <= 120)
                {
                    duration = 120;
                }
                header += "This wave will take " + DisplayConversions.FormatTime_D_H_M_S(duration, 2) + " of adventuring to complete";
                if (duration <= 120)
                {
                    header += "\nAdventure speed is hard capped";
                }
                else if (duration <= 360)
                {
                    header += "\nAdventure speed is soft capped";
                }


                header += "\n\n";
                // mapModifier and modifierValue are read in step by index, so the two lists must
                // line up.
                int index = 0;
                foreach (MapModifier mod in curMap.data.mapModifier)
                {
                    if (index > 0)
                    {
                        header += "\n";
                    }

                    header += CustomFunctions.GetMapModDesc(mod, curMap.data.modifierValue[index]);
                    index += 1;
                }

                break;

            case MapType.infinity:

                break;
            default:
                GM.adventureMgr.mapInfoTooltip.gameObject.SetActive(false);
                GM.tooltipPopup.tooltips[mapInfoTooltip.name] = "";
                break;
        }
        GM.tooltipPopup.tooltips[mapInfoTooltip.name] = header;
    }
    /// <summary>
    /// Chooses the zone from the remaining fraction and sets the walker's value within it, which
    /// goes from 0 to 1 as the party moves through. Example: waveEffort 1000 with 500 left → zone
    /// 2, range 345–655, value (655 − 500) / 310 = 0.5.
    /// </summary>
    public void SetMapSliders()
    {
        float percent = curMap.waveEffortLeft / curMap.waveEffort;

        double higher;
        double lower;
        double valueTotal;

        if (percent <= 0.31)  //top
        {
            SetMapSliderZone(4);
            lower = 0;
            higher = curMap.waveEffort * 0.31;

        }
        else if (percent <= 0.345)
        {
            SetMapSliderZone(3);
            lower = curMap.waveEffort * 0.31;
            higher = curMap.waveEffort * 0.345;
        }
        else if (percent <= 0.655)
        {
            SetMapSliderZone(2);
            lower = curMap.waveEffort * 0.345;
            higher = curMap.waveEffort * 0.655;
        }
        else if (percent <= 0.69)
        {
            SetMapSliderZone(1);
            lower = curMap.waveEffort * 0.655;
            higher = curMap.waveEffort * 0.69;
        }
        else
        {
            SetMapSliderZone(0);
            lower = curMap.waveEffort * 0.69;
            higher = curMap.waveEffort;
        }

        valueTotal = higher - lower;  // gets the total for that range
        float value = (float)((higher - this.curMap.waveEffortLeft) / valueTotal);
        exploreProgressSlider[exploreZone].value = value;
    }
    /// <summary>
    /// Swaps which walker slider is visible; asking for the current zone does nothing. Coming from
    /// 12, all five are hidden first, and -1 hides nothing. CheckExploreBoost(0) then sets the new
    /// walker to run or walk.
    /// </summary>
    public void SetMapSliderZone(int newZone)
    {
        if (newZone == exploreZone)
        {
            return;
        }
        if (exploreZone > 4)
        {
            for (int i = 0; i < 5; i++)
            {
                exploreProgressSlider[i].gameObject.SetActive(false);

            }
        }
        exploreProgressSlider[newZone].gameObject.SetActive(true);
        if (exploreZone >= 0 && exploreZone <= 4)
        {

            exploreProgressSlider[exploreZone].gameObject.SetActive(false);
        }

        exploreZone = newZone;
        CheckExploreBoost(0);

    }
    /// <summary>
    /// 1.5 to 6 s until the next roamer, scaled by the secret roamer nerf. Example: a nerf of 1.5
    /// gives 2.25 to 9 s.
    /// </summary>
    public void SetRoamerTime()
    {
        roamingEventTimer = (float)CustomFunctions.GetRandomNumber(1.5, 6) * secretMapRoamerNerf;
    }
    /// <summary>
    /// CheckForModifier values are turned into multipliers. Any result of 1 or -1 becomes 1 after
    /// Math.Abs and stays neutral. strongerBosses above 0 becomes 1 + value, so 0.5 gives 1.5.
    /// lowerHpRegen and fewerEvents become 1 − value, so 0.3 gives 0.7. The slower-action and
    /// fewerRoamers modifiers become 1 + value.
    /// </summary>
    public void SetSecretMapNerfVariables()
    {
        if (curMap.mapType != MapType.secret)
        {
            secretEnemyStatBonus = 1;
            secretMapHpRegenValue = 1;
            secretMapEventChanceNerf = 1;
            secretMapRoamerNerf = 1;
            secretMapSlowerSkillCooldown = 1;
            secretMapRegAttRecoveryNerf = 1;
            secretMapSkillRecoveryNerf = 1;
            secretMapSkillWindupNerf = 1;
        }
        else
        {
            curMap.ConvertToHiddenMap().CalcEnemyStatIncr(GM);

            secretBossStrengthBonus = curMap.data.CheckForModifier(MapModifier.strongerBosses);
            if (secretBossStrengthBonus > 0)  // has the mods applied
            {
                secretBossStrengthBonus += 1;
            }
            else
            {
                secretBossStrengthBonus = 1;
            }

            secretMapHpRegenValue = (float)Math.Abs(curMap.data.CheckForModifier(MapModifier.lowerHpRegen));

            if (secretMapHpRegenValue != 1)
            {
                secretMapHpRegenValue = 1 - secretMapHpRegenValue;
            }

            secretMapEventChanceNerf = Math.Abs(curMap.data.CheckForModifier(MapModifier.fewerEvents));

            if (secretMapEventChanceNerf != 1)
            {
                secretMapEventChanceNerf = 1 - secretMapEventChanceNerf;
            }
            else
            {
                secretMapEventChanceNerf = 1;
            }

            secretMapRoamerNerf = (float)Math.Abs(curMap.data.CheckForModifier(MapModifier.fewerRoamers));

            if (secretMapRoamerNerf != 1)
            {
                secretMapRoamerNerf += 1;
            }
            secretMapSlowerSkillCooldown = (float)Math.Abs(curMap.data.CheckForModifier(MapModifier.slowerSkillCooldown));
            if (secretMapSlowerSkillCooldown != 1)
            {
                secretMapSlowerSkillCooldown += 1;
            }
            secretMapRegAttRecoveryNerf = (float)Math.Abs(curMap.data.CheckForModifier(MapModifier.slowerRegAttackRecovery));
            if (secretMapRegAttRecoveryNerf != 1)
            {
                secretMapRegAttRecoveryNerf += 1;
            }
            secretMapSkillRecoveryNerf = (float)Math.Abs(curMap.data.CheckForModifier(MapModifier.slowerSkillRecovery));
            if (secretMapSkillRecoveryNerf != 1)
            {
                secretMapSkillRecoveryNerf += 1;
            }
            secretMapSkillWindupNerf = (float)Math.Abs(curMap.data.CheckForModifier(MapModifier.slowerSkillExecution));
            if (secretMapSkillWindupNerf != 1)
            {
                secretMapSkillWindupNerf += 1;
            }

        }
    }
    /// <summary>
    /// Each button is hidden or shown immediately (duration 0) from a hint or unlock flag. The
    /// combat settings button follows the inventory unlock.
    /// </summary>
    public void SetupExploreButtons()
    {

        //Show Flee button
        if (GM.player.GetHint(120).completed == false)
        {
            CustomFunctions.HideObject(fleeButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(fleeButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        if (GM.player.GetHint(121).completed == false)
        {
            CustomFunctions.HideObject(viewMapsButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.HideObject(viewMapsDungyButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));

        }
        else
        {
            CustomFunctions.ShowObject(viewMapsButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.ShowObject(viewMapsDungyButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));

        }
        if (GM.player.IsUnlocked(Unlocks.skills) == false)
        {
            CustomFunctions.HideObject(combatSkillsButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.HideObject(combatSkillsDungyButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(combatSkillsButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.ShowObject(combatSkillsDungyButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));

        }
        if (GM.player.IsUnlocked(Unlocks.inventory) == false)
        {
            CustomFunctions.HideObject(combatSettingsButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(combatSettingsButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        if (GM.player.IsUnlocked(Unlocks.interventions) == false)
        {
            CustomFunctions.HideObject(interveneButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(interveneButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        if (GM.player.IsUnlocked(Unlocks.formations) == false)
        {
            CustomFunctions.HideObject(formationButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(formationButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
    }
    /// <summary>
    /// Requires at least as many hero battle slots as party heroes, since slot i is read for hero
    /// i. A slot is only tweened, over 2 s, when its target height differs from its current one.
    /// </summary>
    public void SetFormationPositions()
    {
        for (int i = 0; i < adventureParty.heroes.Count; i++)
        {
            GM.exploreUI.heroBattleSlots[i].character.ConvertToHero().UpdateFormationRow(GM, DetermineFormationPosition(i, GM.player.currentFormation));
            int newPosition = -20;
            if (GM.exploreUI.heroBattleSlots[i].character.ConvertToHero().formationRow == 0)
            {
                newPosition = 35;
            }
            if (newPosition != GM.exploreUI.heroBattleSlots[i].formationContainer.localPosition.y)
            {
                LeanTween.moveLocalY(GM.exploreUI.heroBattleSlots[i].formationContainer.gameObject, newPosition, 2);
            }
        }
    }
    /// <summary>
    /// (120 + 5 × mapLevel) seconds divided by a talent rollup with base 0. Example: level 4 with a
    /// rollup of 1 gives 140 s.
    /// </summary>
    public void SetResupplyTime()
    {
        resupplyTimerMax = (float)((120 + (curMap.mapLevel * 5)) / GM.player.TalentBonusRollUp(adventureParty.heroes, 5042, 0));
    }
    /// <summary>
    /// Picks panels by priority: the override leaves everything as it is, then wipeout, then
    /// resupply, then combat, then an active event, then the map type, and finally map selection.
    /// During combat activeEvent is read for its type, so it must be set whenever inCombat is true.
    /// </summary>
    public void SetWindowDisplay()
    {
        if(mapWindowOverride)
        {
            return;
        }    
        //Are you first of all wiped out
        if (wipedOut == true)
        {
            CustomFunctions.ShowObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.ShowObject(wipeoutPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else //Not wiped
        {
            CustomFunctions.HideObject(wipeoutPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            //Are you resupplying
            if (resupplyActive)
            {
                CustomFunctions.ShowObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                CustomFunctions.ShowObject(resupplyPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            }
            else //no resupply
            {
                CustomFunctions.HideObject(resupplyPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                //Are you in combat?
                if (GM.combat.inCombat == true)  //combat mode active
                {

                    CustomFunctions.ShowObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    CustomFunctions.ShowObject(combatPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    if (activeEvent.eventType == EventType.enemies)
                    {
                        CustomFunctions.ShowObject(enemiesCombatPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                        CustomFunctions.HideObject(bossCombatPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    }
                    else
                    {
                        CustomFunctions.HideObject(enemiesCombatPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                        CustomFunctions.ShowObject(bossCombatPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    }



                    CustomFunctions.HideObject(wipeoutPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    CustomFunctions.HideObject(eventPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                }
                else //you aren't in combat.
                {
                    CustomFunctions.HideObject(combatPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    if (inMap)  //in a map
                    {
                        if (activeEvent != null)  //busy doing something
                        {
                            CustomFunctions.ShowObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                            CustomFunctions.ShowObject(eventPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

                        }
                        else  //not doing random stuff, adventuring probably
                        {
                            CustomFunctions.HideObject(eventPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

                            switch (curMap.mapType)
                            {
                                case MapType.overworld:
                                case MapType.secret:
                                    CustomFunctions.ShowObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                                    CustomFunctions.HideObject(infinityPortalPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                                    break;
                                case MapType.dungeon:
                                case MapType.tunnel:
                                case MapType.trial:
                                    CustomFunctions.HideObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                                    CustomFunctions.HideObject(mapSelectionPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                                    CustomFunctions.ShowObject(miniHeroesPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                                    break;
                                case MapType.infinity:
                                    CustomFunctions.ShowObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                                    CustomFunctions.ShowObject(infinityPortalPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                                    break;
                            }
                        }
                    }
                    else  //not in map, displaying map window
                    {
                        CustomFunctions.ShowObject(mapSelectionPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                        CustomFunctions.ShowObject(miniHeroesPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                        GM.mapSelectionMgr.LoadMapSelectionWindow();
                        CustomFunctions.HideObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    }
                }
            }
        }
    }
    public void ShowDps(bool show)
    {
        foreach (BattleSlot slot in GM.exploreUI.heroBattleSlots)
        {
            slot.ShowDps(show);
        }
    }
    /// <summary>
    /// Leaves the map state and clears the saved map type and level, so a reload lands on
    /// selection. It does not reset wave progress; FleeButtonPressed does that before calling it.
    /// </summary>
    public void ShowMapSelectionWindow()
    {
        curMap = null;
        GM.player.maps.curMapLevel = 0;
        GM.player.maps.curMapType = MapType.none;
        inMap = false;
        ClearAllStatusAndBuffs();
        SetWindowDisplay();
        GM.mapSelectionMgr.returnToAdventuringButton.gameObject.SetActive(false);

        PlayMusic();
    }
    /// <summary>
    /// Shows map selection without leaving the running map. Setting the override keeps
    /// SetWindowDisplay calls from the running map from hiding the selection panel.
    /// </summary>
    public void ShowMapSelectionWindowWhileInMap()
    {
        CustomFunctions.ShowObject(mapSelectionPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(combatPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(adventuringPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        GM.mapSelectionMgr.LoadMapSelectionWindow();
        GM.mapSelectionMgr.mapSelectionWindowOpen = true;
        GM.mapSelectionMgr.returnToAdventuringButton.gameObject.SetActive(true);
        mapWindowOverride = true;

        Hint viewMapsHint = GM.player.GetHint(122);
        if (viewMapsHint.completed == false)
        {
            viewMapsHint.CompleteHint();
            GM.GenerateHintBox(ArrowDirection.down, 36, -157, "When viewing maps while in a map, use this button to return to the adventuring screen", "", 0);
        }
    }
    /// <summary>
    /// The override must be cleared before SetWindowDisplay, or that call would return without
    /// changing any panel.
    /// </summary>
    public void HideMapSelectionWindowWhileInMap()
    {
        mapWindowOverride = false;
        GM.mapSelectionMgr.returnToAdventuringButton.gameObject.SetActive(false);
        GM.mapSelectionMgr.CloseMapDetails();
        GM.mapSelectionMgr.CloseMapDrops();
        SetWindowDisplay();
    }
    /// <summary>
    /// Same cleanup as CompleteEvent, but goes through the event's skip path and returns no log.
    /// </summary>
    public void SkipEvent()
    {
        activeEvent.SkipEvent(GM);
        activeEvent = null;
        if (curMap.mapType == MapType.overworld || curMap.mapType == MapType.secret || curMap.mapType == MapType.infinity)
        {
            SetRoamerTime();
            SetMapHeader();
            UpdateMapEvents();

        }
        else
        {
            GM.dungeonMgr.SetMovementButtons();
        }
        SetWindowDisplay();



    }
    /// <summary>
    /// Combat in dungeon-type maps starts at once and leaves flee disabled. Elsewhere combat waits
    /// 1.15 s, with the grow effect shown only when the screen is visible, and Update re-enables
    /// flee when combat starts. Other event types become activeEvent and queue their description.
    /// </summary>
    public void StartEvent(EventType eventType, double enemyBoost = 1)
    {
        roamer.StopRoamer();

        switch (eventType)
        {
            case EventType.dungeon:
                activeEvent = new Event(curMap.mapLevel, EventType.dungeon, GM);
                if (GM.player.GetPlotProgress(5).unlocked == false)
                {
                    GM.GeneratePlotBox(5, true, false);
                }
                break;
            case EventType.boss:
            case EventType.enemies:
            case EventType.miniboss:
                if (curMap.mapType == MapType.dungeon || curMap.mapType == MapType.tunnel || curMap.mapType == MapType.trial)
                {
                    GM.combat.StartCombat(eventType, roamer, enemyBoost);
                    GM.tooltipPopup.tooltips["FallbackButton"] = "Due to close quarters, cannot flee combat in dungeons, tunnels, or trials.";
                }
                else
                {
                    if(GM.currentTab == GM.exploreGroup && !mapWindowOverride)
                    {
                        combatStartGrower.GetComponent<Fade>().StartFade(GM, false, FadeMode.combatStartGrower, 1.2f, 2.2f);
                    }
                    waitingForCombatTime = 1.15f;
                    waitingForCombatType = eventType;
                    waitingForEnemyBoost = enemyBoost;
                    if (exploreZone >= 0 && exploreZone < exploreProgressSlider.Length)
                    {
                        exploreProgressSlider[exploreZone].GetComponentInChildren<ImageAnimation>().ChangeAction("idle");
                    }
                }
                fleeButton.interactable = false;
                fleeButtonImage.sprite = fleeBattle;
                combatDuration.gameObject.SetActive(true);
                combatDurationText.text = "0s";

                break;
            default:
                activeEvent = new Event(curMap.mapLevel, eventType, GM);
                ExploreMessage(activeEvent.eventDescription, CustomFunctions.GetMapEventSprite(activeEvent.eventType));
                break;
        }
        SetMapHeader();
        SetWindowDisplay();

        // Combat types return here because StartEvent does not set activeEvent for them, and the
        // panel fields below read it.
        if (eventType == EventType.enemies || eventType == EventType.boss || eventType == EventType.miniboss)
        {
            return;
        }
        otherEventText.text = activeEvent.progressBarText;


        otherEventBgImage.sprite = activeEvent.eventBG;
        // Events without an image hide the image slot instead of showing a stale sprite.
        if (activeEvent.eventImage == null)
        {
            otherEventImage.gameObject.SetActive(false);
            return;
        }
        otherEventImage.gameObject.SetActive(true);
        otherEventImage.sprite = activeEvent.eventImage;
    }
    /// <summary>
    /// Stops the map roamer and starts the minigame roamers; the loop variable hides the roamer
    /// field inside the loop. SetResupplyTime runs before the new duration is stored, and a load
    /// keeps the saved remaining time.
    /// </summary>
    public void StartResupply(bool fromLoad = false)
    {
        roamer.StopRoamer();

        CustomFunctions.ShowObject(resupplyPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        foreach (Roamer roamer in resupplyRoamer)
        {
            roamer.StartRoamer(RoamerType.resupplyMinigame);
        }
        resupplyActive = true;
        PlayMusic();
        SetResupplyTime();
        if (!fromLoad)
        {
            if (curMap.mapType == MapType.overworld)
            {
                curMap.ConvertToOverworld().resupplyTimeLeft = resupplyTimerMax;
            }
            else if (curMap.mapType == MapType.secret)
            {
                curMap.ConvertToHiddenMap().resupplyTimeLeft = resupplyTimerMax;
            }
        }
        mapHeader.text = "Resupplying for next run...";
    }

    /// <summary>
    /// Opening the panel closes the intervention and formation panels. Because each Swap closes the
    /// other only when opening, the cross-call lands in the other's closing branch and cannot loop.
    /// </summary>
    public void SwapCombatSettingsPanel()
    {
        if (settingsWindowOpen)  //closing
        {
            LeanTween.scale(combatSettingsPanel, new Vector3(0, 0, 0), 0.5f);
            combatSettingsOpen.gameObject.SetActive(true);
            combatSettingsClosed.gameObject.SetActive(false);

            settingsWindowOpen = false;
        }
        else  //opening
        {
            LeanTween.scale(combatSettingsPanel, new Vector3(1, 1, 1), 0.5f);
            combatSettingsOpen.gameObject.SetActive(false);
            combatSettingsClosed.gameObject.SetActive(true);

            settingsWindowOpen = true;
            if (GM.adventureMgr.interventionWindowOpen == true)
            {
                GM.combat.HideInterventionPanel();
            }
            if (GM.adventureMgr.formationWindowOpen == true)
            {
                GM.adventureMgr.SwapFormationPanel();
            }
        }
    }
    /// <summary>
    /// When opening, the button for the current formation is disabled. The buttons are matched to
    /// formations by array index, so their order must follow the formation numbers.
    /// </summary>
    public void SwapFormationPanel()
    {
        if (formationWindowOpen)  //closing
        {
            LeanTween.scale(formationPanel.gameObject, new Vector3(0, 0, 0), 0.5f);
            formationOpen.gameObject.SetActive(true);
            formationClosed.gameObject.SetActive(false);

            formationWindowOpen = false;
        }
        else  //opening
        {
            LeanTween.scale(formationPanel.gameObject, new Vector3(1, 1, 1), 0.5f);
            formationOpen.gameObject.SetActive(false);
            formationClosed.gameObject.SetActive(true);
            formationWindowOpen = true;
            if (GM.adventureMgr.interventionWindowOpen == true)
            {
                GM.combat.HideInterventionPanel();
            }
            if (GM.adventureMgr.settingsWindowOpen == true)
            {
                GM.adventureMgr.SwapCombatSettingsPanel();
            }
            int index = 0;
            foreach(Button button in formationButtons)
            {
                if(index == GM.player.currentFormation)
                {
                    button.interactable = false;
                }
                else
                {
                    button.interactable = true;
                }
                index++;
            }
        }
    }
    public void SwitchToCartographerScreen()
    {
        GM.fortressMgr.ShowCartographyPanel();
    }
    /// <summary>
    /// Skills and items cycle 0 → 1 → 2 → 0. Priority cycles LowHP → Strong → Buffer → AOE → LowHP,
    /// and any other value goes to LowHP. An unknown string only refreshes the buttons.
    /// </summary>
    public void ToggleAutoSetting(string whichSetting)
    {
        switch (whichSetting)
        {
            case ("skills"):
                if (GM.player.settings.combatSkillUse == 2)
                {
                    GM.player.settings.combatSkillUse = 0;
                }
                else
                {
                    GM.player.settings.combatSkillUse += 1;
                }
                break;
            case ("items"):
                if (GM.player.settings.combatItemUse == 2)
                {
                    GM.player.settings.combatItemUse = 0;
                }
                else
                {
                    GM.player.settings.combatItemUse += 1;
                }
                break;
            case ("priority"):
                if (GM.player.settings.combatPriority == CombatPriority.LowHP)
                {
                    GM.player.settings.combatPriority = CombatPriority.Strong;
                }
                else if (GM.player.settings.combatPriority == CombatPriority.Strong)
                {
                    GM.player.settings.combatPriority = CombatPriority.Buffer;
                }
                else if (GM.player.settings.combatPriority == CombatPriority.Buffer)
                {
                    GM.player.settings.combatPriority = CombatPriority.AOE;
                }
                else
                {
                    GM.player.settings.combatPriority = CombatPriority.LowHP;
                }
                break;
            case ("speed"):
                advBoostSetting.Toggle();

                if (advBoostSetting.IsEnabled())
                {
                    exploreBoostActive.gameObject.SetActive(true);
                }
                else
                {
                    exploreBoostActive.gameObject.SetActive(false);
                }
                break;
            case ("clickRoamers"):
                GM.player.settings.ToggleSetting(SettingType.autoClickRoamers);
                break;
            case ("showDPS"):
                GM.player.settings.ToggleSetting(SettingType.showDPS);
                ShowDps(GM.player.settings.IsEnabled(SettingType.showDPS));
                break;
        }
        UpdateSettingsButtons();
    }
    /// <summary>
    /// Places markers for planned events the party has not reached yet (remaining effort still
    /// above them). Zone 2 uses the middle pair, zone 4 the top pair, and zones 0, 1 and 3 the
    /// bottom pair. A third event in a group overwrites the second slot.
    /// </summary>
    public void UpdateMapEvents()
    {
        if (curMap == null)
        {
            return;
        }
        int index = 0;

        double topCutoff = curMap.waveEffort * 0.31f;
        int bottomEvents = 0;
        int middleEvents = 0;
        int topEvents = 0;

        if (curMap.waveEvents == null)
        {
            return;
        }
        foreach (float location in curMap.waveEvents)
        {
            double thisEvent = (double)location;

            if (curMap.waveEffortLeft > thisEvent)
            {
                int zone = GetExploreZone(thisEvent, curMap.waveEffort);

                if (zone == 2)  // middle
                {
                    double bottomCutoff = curMap.waveEffort * 0.655f;
                    double valueTotal = bottomCutoff - topCutoff;
                    // Both this denominator and the bottom one work out to −0.31 × waveEffort.
                    // Example: waveEffort 1000 and an event at 500 give (500 − 655) / −310 = 0.5.
                    double value = (curMap.waveEvents[index] - bottomCutoff) / (valueTotal - bottomCutoff); ;
                    int which = 0;
                    if (middleEvents == 0)
                    {
                        which = 2;
                    }
                    else
                    {
                        which = 3;
                    }
                    middleEvents += 1;

                    CustomFunctions.ShowObject(eventSlider[which].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
                    eventSlider[which].value = (float)value;
                    eventImage[which].sprite = CustomFunctions.GetMapEventSprite(curMap.currentWaveEventTypes[index]);


                }
                else if (zone == 4)  // top half
                {
                    double top = curMap.waveEffort * 0.31f;
                    double bottom = 0;
                    // Example: waveEffort 1000 and an event at 155 give (155 − 310) / (0 − 310) =
                    // 0.5.
                    double value = ((curMap.waveEvents[index] - top) / (bottom - top)); ;
                    int which = 0;
                    if (topEvents == 0)
                    {
                        which = 4;
                    }
                    else
                    {
                        which = 5;
                    }
                    topEvents += 1;

                    CustomFunctions.ShowObject(eventSlider[which].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
                    eventSlider[which].value = (float)value;
                    eventImage[which].sprite = CustomFunctions.GetMapEventSprite(curMap.currentWaveEventTypes[index]);

                }
                else  // bottom half
                {
                    double bottomCutoff = curMap.waveEffort;
                    double valueTotal = bottomCutoff - topCutoff;
                    double value = ((curMap.waveEvents[index] - bottomCutoff) / (valueTotal - bottomCutoff));
                    int which = 0;
                    if (bottomEvents == 0)
                    {
                        which = 0;
                    }
                    else
                    {
                        which = 1;
                    }
                    bottomEvents += 1;

                    CustomFunctions.ShowObject(eventSlider[which].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
                    eventSlider[which].value = (float)value;
                    eventImage[which].sprite = CustomFunctions.GetMapEventSprite(curMap.currentWaveEventTypes[index]);

                }

            }
            index += 1;

        }
        // Slots not filled this pass are hidden, so markers for events already passed disappear.
        if (bottomEvents == 0)
        {
            CustomFunctions.HideObject(eventSlider[0].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.HideObject(eventSlider[1].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (bottomEvents == 1)
        {
            CustomFunctions.HideObject(eventSlider[1].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        if (middleEvents == 0)
        {
            CustomFunctions.HideObject(eventSlider[2].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.HideObject(eventSlider[3].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (middleEvents == 1)
        {
            CustomFunctions.HideObject(eventSlider[3].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        if (topEvents == 0)
        {
            CustomFunctions.HideObject(eventSlider[4].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.HideObject(eventSlider[5].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (topEvents == 1)
        {
            CustomFunctions.HideObject(eventSlider[5].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }

    }
    /// <summary>
    /// Colours and labels follow the stored settings: 0 red, 1 yellow, 2 green. The boost button is
    /// disabled when the boost is off with no time left. SetIsOnWithoutNotify syncs the toggle
    /// without firing its change callback.
    /// </summary>
    public void UpdateSettingsButtons()
    {
        switch (GM.player.settings.combatSkillUse)
        {
            case 0:
                CustomFunctions.SetButtonColor(combatSkillsButton, Color.red);
                CustomFunctions.SetButtonColor(combatSkillsDungyButton, Color.red);
                combatSkillsButtonText.text = "No";
                combatSkillsDungyButtonText.text = "No";
                break;
            case 1:
                CustomFunctions.SetButtonColor(combatSkillsButton, Color.yellow);
                CustomFunctions.SetButtonColor(combatSkillsDungyButton, Color.yellow);
                combatSkillsButtonText.text = "Bosses";
                combatSkillsDungyButtonText.text = "Bosses";
                break;
            case 2:
                CustomFunctions.SetButtonColor(combatSkillsButton, Color.green);
                CustomFunctions.SetButtonColor(combatSkillsDungyButton, Color.green);
                combatSkillsButtonText.text = "Yes";
                combatSkillsDungyButtonText.text = "Yes";
                break;
        }
        switch (GM.player.settings.combatItemUse)
        {
            case 0:
                CustomFunctions.SetButtonColor(combatItemsButton, Color.red);
                CustomFunctions.SetButtonColor(combatItemsDungyButton, Color.red);
                combatItemsButtonText.text = "No";
                combatItemsDungyButtonText.text = "No";
                break;
            case 1:
                CustomFunctions.SetButtonColor(combatItemsButton, Color.yellow);
                CustomFunctions.SetButtonColor(combatItemsDungyButton, Color.yellow);
                combatItemsButtonText.text = "Boss Only";
                combatItemsDungyButtonText.text = "Boss Only";
                break;
            case 2:
                CustomFunctions.SetButtonColor(combatItemsButton, Color.green);
                CustomFunctions.SetButtonColor(combatItemsDungyButton, Color.green);
                combatItemsButtonText.text = "Yes";
                combatItemsDungyButtonText.text = "Yes";
                break;
        }
        if (GM.player.settings.combatPriority == CombatPriority.LowHP)
        {
            combatPriorityButtonText.text = "Attack Priority:\nLowest HP";
            CustomFunctions.SetButtonColor(combatPriorityButton, Color.red);
        }
        else if (GM.player.settings.combatPriority == CombatPriority.Strong)
        {
            combatPriorityButtonText.text = "Attack Priority:\nStrongest";
            CustomFunctions.SetButtonColor(combatPriorityButton, Color.green);
        }
        else if (GM.player.settings.combatPriority == CombatPriority.Buffer)
        {
            combatPriorityButtonText.text = "Attack Priority:\nBuffer/Debuffer";
            CustomFunctions.SetButtonColor(combatPriorityButton, Color.blue);
        }
        else
        {
            combatPriorityButtonText.text = "Attack Priority:\nAOE";
            CustomFunctions.SetButtonColor(combatPriorityButton, Color.yellow);
        }

        exploreSpeedButtonTimerText.text = DisplayConversions.FormatTime_D_H_M_S(GM.player.settings.advBoostTimeLeft, 2);

        if (advBoostSetting.IsEnabled())
        {
            exploreSpeedButtonText.text = "ACTIVE";
            CustomFunctions.SetButtonColor(exploreSpeedButton, Color.green);
            exploreBoostActive.gameObject.SetActive(true);
        }
        else
        {
            exploreSpeedButtonText.text = "INACTIVE";
            CustomFunctions.SetButtonColor(exploreSpeedButton, Color.red);
            if (GM.player.settings.advBoostTimeLeft <= 0)
            {
                exploreSpeedButton.interactable = false;
            }
            exploreBoostActive.gameObject.SetActive(false);
        }

        if (GM.player.GetPurchase(53).purchased > 0)
        {
            autoClickRoamerBox.gameObject.SetActive(true);
            autoClickRomaerToggle.SetIsOnWithoutNotify(GM.player.settings.IsEnabled(SettingType.autoClickRoamers));
        }
        else
        {
            autoClickRoamerBox.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Called each slow tick with the elapsed seconds. At zero the time is clamped, the boost is
    /// switched off and the buttons are refreshed.
    /// </summary>
    public void UseExploreBoostTime(float duration)
    {
        GM.player.settings.advBoostTimeLeft -= duration;
        exploreSpeedButtonTimerText.text = DisplayConversions.FormatTime_D_H_M_S(GM.player.settings.advBoostTimeLeft, 3);
        if (GM.player.settings.advBoostTimeLeft <= 0)
        {
            GM.player.settings.advBoostTimeLeft = 0;
            advBoostSetting.Disable();

            UpdateSettingsButtons();
        }
    }
    /// <summary>
    /// Opens the help page for the current state: maps when off a map, combat during a fight, and
    /// adventure otherwise.
    /// </summary>
    public void WhichDerp()
    {
        if (inMap == false)
        {
            GM.derpMgr.ShowDerp(GM.derpMgr.mapsPage);
        }
        else
        {
            if (GM.combat.inCombat)
            {
                GM.derpMgr.ShowDerp(GM.derpMgr.combatPage);
            }
            else
            {
                GM.derpMgr.ShowDerp(GM.derpMgr.adventurePage);
            }
        }
    }
    /// <summary>
    /// Runs each explore tick, about 0.051 s, during a wipeout. A 25% chance per call spawns a
    /// ghost ninja, roughly five a second. When the timer ends, the party is revived, the default
    /// map with a resupply or map selection is set up, and SetUpOnStartup rebuilds the state.
    /// </summary>
    public bool WipeoutProcessing(float duration)
    {
        if (CustomFunctions.GetRandomNumber(0, 1) < 0.25)
        {
            var v3 = new Vector3(0, 0, 1);
            GameObject go = Instantiate(ghostNinja, v3, Quaternion.identity);
            go.GetComponent<GhostNinja>().GM = GM;
            go.transform.SetParent(ghostNinjaSpawner.transform, false);
        }
        GM.player.wipeoutTimer -= duration;
        wipeoutSlider.value = GM.player.wipeoutTimer / wipeoutTimerMax;
        if (GM.player.wipeoutTimer <= 0)
        {
            CustomFunctions.HideObject(wipeoutPanel.gameObject, 1f, GM.player.settings.IsEnabled(SettingType.leanTween));
            wipedOut = false;
            foreach (Hero hero in GM.heroMgr.GetParty(Activities.adventure).heroes)
            {
                hero.Ressurect(GM, 9999999999);
            }
            if (GM.player.maps.defaultOverworld > 0)
            {
                EnterDefaultMap();
                StartResupply(false);
            }
            else
            {
                GM.player.maps.curMapType = MapType.none;
                selectedMap = null;
                curMap = null;
                inMap = false;
            }
            SetUpOnStartup();
            
            return true;
        }
         // While the wipeout continues, the tick accumulator is reset here, because Update returns
         // before its own reset.
         wipeoutTimerText.text = DisplayConversions.FormatTime_D_H_M_S(GM.player.wipeoutTimer, 2);
        exploreTickTime = 0;
        return false;
    }
    #endregion
}
