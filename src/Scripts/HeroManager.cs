/*
 * Drives the heroes screen and the timed upkeep of the player's hired heroes. SetUpOnStartup sets
 * each hero's class, id, stance, party membership, talents and activity list, then rebuilds stats
 * and the hero slot list. After that, Update runs three timers that count only while the game is
 * running: a short tick that advances hero time when no dungeon, tunnel or trial is being
 * explored, a one-second tick for countdowns, resurrections, alerts and expiring combat helpers,
 * and a one-minute tick that grants activity experience. The parties list holds one Party per
 * activity, and SetHeroActivity moves the selected hero between parties and tells the managers
 * whose bonuses depend on that activity. The detail-panel methods share selectedHero and
 * currentPanel, which CloseHeroDetails clears to null.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// GM must be assigned before any method here runs, because nearly every method reaches player
/// data, other managers and UI helpers through it.
/// </summary>
public class HeroManager : MonoBehaviour
{
    // This is a timer until the next time the hero manager updates.
    public float tickTime;
    /// <summary>
    /// Counts seconds toward longTickPeriod. The whole accumulated value, including any overshoot,
    /// is passed on as elapsed time before it is reset to zero.
    /// </summary>
    public float longTickTime;
    /// <summary>
    /// Counts toward superLongTickPeriod. The accumulated seconds, not the fixed period, are used
    /// as the amount of activity experience time, so a frame that overshoots 60 s gives slightly
    /// more than 60.
    /// </summary>
    public float superLongTickTime; // For once per minute events

    /// <summary>
    /// The timers are compared with &gt;= and then reset to zero, so each short tick passes the
    /// full accumulated time. At 60 fps, eleven frames give about 0.183 s, which is below the
    /// period. Twelve frames give about 0.2 s, and that whole 0.2 is handed to TimePasses.
    /// </summary>
    private readonly float tickPeriod = 0.19f;
    /// <summary>
    /// The one-second period shared by the dungeon cooldowns, hero countdowns, resurrection checks
    /// and combat helper timers.
    /// </summary>
    private readonly float longTickPeriod = 1f;
    private readonly float superLongTickPeriod = 60f; // one minute in seconds

    /// <summary>
    /// One Party per activity, created on first request by GetParty. Awake replaces any serialized
    /// contents with an empty list, so membership is rebuilt from the heroes' activities in
    /// SetUpOnStartup and RebuildExploreHeroOrder.
    /// </summary>
    public List<Party> parties;

    /// <summary>
    /// Cached in SetUpOnStartup and read on every short and long tick to pick the explore boost
    /// speed, so SetUpOnStartup has to have run before those ticks fire.
    /// </summary>
    private Setting advBoostSetting;

    /// <summary>
    /// Computed by CalculateMaxHeroes. RepopulateHeroSlots shows empty, clearable slots up to this
    /// count and hides any slots beyond it.
    /// </summary>
    [System.NonSerialized] public int maxHeroes;

    /// <summary>
    /// The hero whose details are open, or null once CloseHeroDetails runs. Most detail methods
    /// dereference it directly, so they should only be called while details are open.
    /// </summary>
    public Hero selectedHero;
    public Transform heroPanel;
    /// <summary>
    /// Collected once in Awake in hierarchy order. After RepopulateHeroSlots, slot index n shows
    /// GM.player.heroes[n], which is what ChangeHeroDetails and FindHeroManagerSlotIndex rely on.
    /// </summary>
    private HeroManagerSlot[] heroSlots;
    public Transform NPCPanel;
    /// <summary>
    /// Positional: DisplayNPCs ties each child index to one fixed unlock condition. Reordering the
    /// children under NPCPanel changes which condition controls which button.
    /// </summary>
    private Button[] NPCslots;
    public Image GoToTavernButton;
    public Image goToPrestigeButton;

    [Header("External Scripts")]
    public GameManager GM;
    public TalentManager talentManager;
    public ClassManager classManager;
    public Slider classProgressBar;


    [Header("Hero Details Panels")]
    public GameObject currentPanel;
    public GameObject heroDetails;
    public GameObject overviewPanel;
    public GameObject activityPanel;
    public GameObject equipmentPanel;
    public Button activityButton;
    public Button equipmentButton;
    public GameObject classPanel;
    public Button classButton;
    public GameObject skillsPanel;
    public Button skillsButton;
    public GameObject talentsPanel;
    public Button talentsButton;
    public GameObject customizePanel;
    public Transform heroDebugPanel;

    [Header("Game Objects")]
    public Image heroMenuButton;
    public Button fireButton;
    public TextMeshProUGUI heroNameText;
    public Image heroRarity;
    public Image heroImage;
    public Image heroActivity;
    public Image heroClass;
    public Image heroClassFrame;
    public Image detailsDeadImage;
    public TextMeshProUGUI classLevelText;
    public TextMeshProUGUI heroLevelText;
    public TextMeshProUGUI hiredText;
    public Slider heroExpBar;
    public TextMeshProUGUI heroExpBarText;
    public Slider heroHPBar;
    public TextMeshProUGUI hpBarText;
    public Slider classXPBar;

    [Header("Hero Stats")]
    public Image[] heroStatImages;
    public TextMeshProUGUI heroBaseAttText;
    public TextMeshProUGUI heroAttText;
    public TextMeshProUGUI heroBaseDefText;
    public TextMeshProUGUI heroDefText;
    public TextMeshProUGUI heroBaseMdefText;
    public TextMeshProUGUI heroMdefText;
    public TextMeshProUGUI heroBaseIntelText;
    public TextMeshProUGUI heroIntelText;
    public TextMeshProUGUI heroBaseAgiText;
    public TextMeshProUGUI heroAgiText;
    public TextMeshProUGUI heroBasePerText;
    public TextMeshProUGUI heroPerText;
    public TextMeshProUGUI heroBaseLuckText;
    public TextMeshProUGUI heroLuckText;
    public TextMeshProUGUI heroBaseAptText;
    public TextMeshProUGUI heroAptText;
    public TextMeshProUGUI heroBaseMulText;
    public TextMeshProUGUI heroMulText;
    public TMP_Text[] elementValues;
    public Image newAvatar;

    [Header("Hero Details Panel")]
    public Text heroNameTextInput;
    public TextMeshProUGUI heroDetailsStatsText;
    public Image lockedImage;
    public Image classHeaderImage;
    public Image activityHeaderImage;
    public Slider activityXPBar;
    public TextMeshProUGUI activityLevelText;
    public Image[] curClassPassive;
    public Image curHeroPassive;
    public TMP_Text rezCountText;
    public TMP_Text rezTimeText;

    [Header("Activity Hero Details Tab")]
    public ActivityBox[] activityBoxes;
    public Transform activityBoxContainer;
    public TMP_Text heroesPerActivityText;

    [Header("Prestige Panel")]
    public Transform prestigePanel;

    [Header("Cached Sprites")]
    public Sprite lockedIcon;
    public Sprite unlockedIcon;
    public Sprite questionMark;

    [Header("Threshold Sliders")]
    public Slider HPThresholdSlider;
    public TextMeshProUGUI HPThresholdText;
    public Slider skillVsItemSlider;
    public TextMeshProUGUI skillItemText;
    public TextMeshProUGUI heroIdText;

    /// <summary>
    /// Caches child components once and starts with an empty party list. It also hides the prestige
    /// panel, which reads GM.player settings, so GM and its player have to exist by then.
    /// </summary>
    public void Awake()
    {
        heroSlots = heroPanel.GetComponentsInChildren<HeroManagerSlot>();
        activityBoxes = activityBoxContainer.GetComponentsInChildren<ActivityBox>();
        NPCslots = NPCPanel.GetComponentsInChildren<Button>();
        parties = new List<Party>();
        HidePrestigePanel();
    }

    public void SetUpOnStartup()
    {
        // Computed first because RepopulateHeroSlots, at the end of this method, uses maxHeroes to
        // decide how many empty slots to show.
        CalculateMaxHeroes();

        advBoostSetting = GM.player.settings.GetSetting(SettingType.advBoostActive);

        ///// These need to come first - most other things depend on these, especially adventuring.

        foreach (Hero hero in GM.player.heroes)
        {
            // Every hero's class is set in its own pass before any stance, party or talent work,
            // as the comment above this loop requires.
            hero.SetClass(hero.currentClassID, GM);
        }
        // Now with all the class passives set and all the stances info updated:
        foreach (Hero hero in GM.player.heroes)
        {
            // This if is to fix an issue where old saves may not have loaded the hero's ID
            if (hero.id < 1)
            {
                // Each hero with an id below 1 takes the player's next id, and the counter then
                // advances. For example, if the counter is 12 and two heroes need ids, they get 12
                // and 13 and the counter ends at 14.
                hero.id = GM.player.nextHeroID;
                GM.player.nextHeroID++;
            }
            // The stance data is rebuilt from the stored stance value rather than kept from a
            // save.
            hero.stanceData = StanceData.GetStanceData(hero.currentBattleStance);
            // AddHeroToParty does nothing when the party is already at its limit. Such a hero
            // keeps its activity value but is not a member of that party.
            AddHeroToParty(hero);
            hero.InitializeTalents(GM);
            hero.BuildActivityList();
        }
        // This is the second foreach loop because it depends on all the prior loop code being done first
        UpdateAllHeroStats();
        // Heroes waiting in the hire pool only get their class and stats. They join no party and
        // get no talents.
        foreach (Hero hero in GM.player.availableHeroes)
        {
            hero.SetClass(hero.currentClassID, GM);
            hero.UpdateModifiedStats(GM);
        }
        // We toss this in here for old saves
        if (GM.player.heldHero != null)
        {
            // A held hero whose id is 0 is dropped rather than initialized. Otherwise it gets the
            // same class and stat setup as a pool hero.
            if (GM.player.heldHero.id == 0)
                GM.player.heldHero = null;
            else
            {
                GM.player.heldHero.SetClass(GM.player.heldHero.currentClassID, GM);
                GM.player.heldHero.UpdateModifiedStats(GM);
            }
        }
        // Slots are rebuilt from the final hero list, then the details view is closed at once
        // without animation, which also clears selectedHero and currentPanel.
        RepopulateHeroSlots();

        CloseHeroDetails(true);
    }

    /// <summary>
    /// The timers only grow while GM.gameIsRunning is true, but the threshold checks run every
    /// frame. A pause holds each timer where it is, and it resumes from there.
    /// </summary>
    public void Update()
    {
        if (GM.gameIsRunning)
        {
            tickTime += Time.deltaTime;
            longTickTime += Time.deltaTime;
            superLongTickTime += Time.deltaTime;
        }

        // Short tick: time passes for heroes unless the party is exploring a dungeon, tunnel or
        // trial map outside combat.
        if (tickTime >= tickPeriod)
        {
            bool exploring = false;
            // exploring is set to true only when a map is open, no combat is running, and the
            // current map is a dungeon, tunnel or trial. An overworld map, or any map during
            // combat, leaves it false.
            if (GM.adventureMgr.inMap && !GM.combat.inCombat)
            {
                if (GM.adventureMgr.curMap == null)
                    exploring = false;
                else if (GM.adventureMgr.curMap.mapType == MapType.dungeon || GM.adventureMgr.curMap.mapType == MapType.tunnel ||
                        GM.adventureMgr.curMap.mapType == MapType.trial)
                    exploring = true;
            }
            // While exploring, no hero receives time on this tick, and the accumulated tickTime is
            // still reset below.
            if (!exploring)
            {
                foreach (Hero hero in GM.player.heroes)
                {
                    // The multiplier is 10 when no map is open and 1 when one is, such as the
                    // overworld or a dungeon during combat.
                    float timerMultiplier = 1f;
                    if (!GM.adventureMgr.inMap)
                        timerMultiplier = 10f;

                    // The elapsed seconds are scaled by the explore boost speed for the cached
                    // setting's enabled state before they are passed to each hero.
                    hero.TimePasses(GM, tickTime * GM.player.settings.GetExploreBoostSpeed(advBoostSetting.IsEnabled()), timerMultiplier);
                }
            }

            // Reset to zero, not reduced by tickPeriod, so nothing is carried over into the next
            // tick.
            tickTime = 0;
        }

        // Long tick, about once per second.
        if (longTickTime >= longTickPeriod)
        {
            // Dungeon cooldowns run down by the real accumulated seconds, without the explore
            // boost.
            GM.player.maps.CooldownDungeons(longTickTime);
            // The details and hero list are only redrawn while the heroes tab is the current tab.
            if (GM.currentTab == GM.heroesGroup && selectedHero != null)
                RefreshCurrentPanel();
            if (GM.currentTab == GM.heroesGroup)
                UpdateYourHeroesPanel();


            // Both counters are rebuilt from scratch each second, so the alerts below always show
            // current totals.
            int deadHeroCount = 0;
            int idleHeroCount = 0;
            foreach (Hero hero in GM.player.heroes)
            {
                // Countdowns are adjusted first, so the rez clock and rez timer checks below see
                // this second's values.
                hero.AdjustCountdowns(longTickTime);
                if (hero.activity == Activities.idle)
                    idleHeroCount++;
                // Each time the reset clock runs out, one resurrection count is removed and the
                // clock restarts, until rezCount reaches 0.
                if (hero.rezCount > 0 && hero.rezResetClock <= 0)
                {
                    hero.rezCount--;
                    hero.ResetRezClock(GM);
                }
                // A dead hero is counted before its rez timer is checked, so a hero revived on
                // this tick is still included in this tick's dead alert.
                if (hero.status == CombatStatus.dead)
                {
                    deadHeroCount++;
                    if (hero.rezTimer <= 0)
                    {
                        hero.Ressurect(GM);
                    }
                }
            }
            // General alert 7 is set while any hero is idle and cleared when none is. Its text is
            // rebuilt from the current count each second.
            if (idleHeroCount > 0)     
                GM.overviewMgr.AddGeneralAlert(7,
                                                idleHeroCount.ToString() + "  hero" + CustomFunctions.PluralOrNot(idleHeroCount, true)
                                                + " " + CustomFunctions.IsOrAre(idleHeroCount) + " sitting around doing nothing!");
            else
                GM.overviewMgr.ClearGeneralAlert(7);

            // General alert 0 follows the dead count in the same way.
            if (deadHeroCount > 0)     
                GM.overviewMgr.AddGeneralAlert(0,
                                                deadHeroCount.ToString() + " hero" + CustomFunctions.PluralOrNot(deadHeroCount, true)
                                                + " " + CustomFunctions.IsOrAre(deadHeroCount) + " dead");
            else
                GM.overviewMgr.ClearGeneralAlert(0);


            // Holds at most one helper to remove per long tick. Removal happens after the loop
            // because a List cannot be changed while foreach is enumerating it.
            Character toRemove = null;
            foreach (Character helper in GM.player.combatHelpers)
            {
                // For this we just want to call update, not LoadDetails (which new combat helpers call)
                // because the constant decrementing of hp and associated display churn is not so good
                GM.exploreUI.combatHelperSlots[helper.battleSlot].UpdateDetails();
                switch (helper.type)
                {
                    case CombatantType.Animal:
                        // If the conversion returns null, the helper is marked for removal instead
                        // of ticked.
                        Animal animal = helper.ConvertToAnimal();
                        if (animal == null)
                        {
                            toRemove = helper;
                            break;
                        }
                        // The animal's timer runs down by the boosted elapsed time. Once its
                        // duration is zero or less, its slot is shown as dead and it is marked for
                        // removal.
                        animal.TimerTick(longTickTime * GM.player.settings.GetExploreBoostSpeed(advBoostSetting.IsEnabled()));
                        if (animal.durationRemaining <= 0)
                        {
                            GM.exploreUI.combatHelperSlots[animal.battleSlot].Dead();
                            toRemove = animal;
                        }
                        break;
                    case CombatantType.Banner:
                        // Same pattern as the animal case: a null conversion or an expired
                        // duration marks the banner for removal.
                        Banner banner = helper.ConvertToBanner();
                        if (banner == null)
                        {
                            toRemove = helper;
                            break;
                        }
                        banner.DecrementTimer(longTickTime * GM.player.settings.GetExploreBoostSpeed(advBoostSetting.IsEnabled()));
                        if (banner.durationRemaining <= 0)
                        {
                            GM.exploreUI.combatHelperSlots[banner.battleSlot].Dead();
                            toRemove = banner;
                        }
                        break;
                    case CombatantType.MedicTent:
                        // Same pattern again for the medical tent.
                        MedicalTent tent = helper.ConvertToMedicalTent();
                        if (tent == null)
                        {
                            toRemove = helper;
                            break;
                        }
                        tent.DecrementTimer(longTickTime * GM.player.settings.GetExploreBoostSpeed(advBoostSetting.IsEnabled()));
                        if (tent.durationRemaining <= 0)
                        {
                            GM.exploreUI.combatHelperSlots[tent.battleSlot].Dead();
                            toRemove = tent;
                        }
                        break;
                }
            }
            // After a removal, the helper slots are rebuilt so they match the shortened list.
            if (toRemove != null)
            {
                GM.player.combatHelpers.Remove(toRemove);
                GM.exploreUI.PopulateCombatHelpers();
            }

            // We do this last so that most anything expiring is deleted on this cycle
            // and heroes no longer give their passive effects
            longTickTime = 0;
        }


        // Once-per-minute tick: activity experience and ooze collecting.
        if (superLongTickTime >= superLongTickPeriod)
        {
            GM.GetGlobalModValue(GlobalModTypes.xpActivity); 
            // The multiplier starts at 1, and each hero whose class id is 0 adds its second class
            // passive's bonus minus one. Two such heroes with a bonus of 1.1 each give 1 + 0.1 +
            // 0.1 = 1.2. Over a 60 s tick, each eligible hero then gains about 72 units of
            // activity experience time.
            double extraClassMod = 1;
            foreach (Hero hero in GM.player.heroes)
            {
                // passives[1] is read directly, so the class with id 0 has to define at least two
                // passives.
                if (hero.currentClassID == 0)
                    extraClassMod += hero.currentClassData.passives[1].GetBonusValue(hero.currentClass, hero, 1) - 1;
            }

            foreach (Hero hero in GM.player.heroes)
            {
                // This isn't compatible with dungeon diving's reward collection
                if (hero.activity != Activities.dungeonDive && hero.activity != Activities.waitingForTrial)
                    hero.GainActivityExp(hero.activity, superLongTickTime * extraClassMod, GM);
                // Ooze collectors get an extra progress step with the raw elapsed seconds,
                // separate from and not scaled by the experience multiplier.
                if (hero.activity == Activities.oozeCollecting)
                    hero.GetActivityProgress(Activities.oozeCollecting).OozeCollecting(GM, hero, superLongTickTime);

            }

            // Reset after every hero has been processed with the same elapsed value.
            superLongTickTime = 0;
        }
    }

    /// <summary>
    /// Runs when the heroes screen opens. It shows at most one of two tutorial hints, sets the
    /// tavern and prestige buttons for the current progress, refreshes the NPC buttons and swaps
    /// the music.
    /// </summary>
    public void ActivateScreen()
    {
        bool fired = false;

        // Hint 5 is only offered once equipment is unlocked. The details view is closed first, and
        // fired then suppresses the second hint for this activation.
        Hint hint = GM.player.GetHint(5);
        if (!hint.completed && GM.player.IsUnlocked(Unlocks.equipment))
        {
            CloseHeroDetails(true);
            GM.GenerateHintBox(ArrowDirection.upLeft, -427, 59, "Click your hero's picture to see their details panel");
            hint.CompleteHint();
            fired = true;
        }

        if (!fired)  // Don't want to make it too much for new players
        {
            // Hint 110 is only considered when hint 5 did not fire and plot progress 18 is
            // unlocked. It passes 111 as an extra hint argument to GenerateHintBox.
            PlotProgress turnin13 = GM.player.GetPlotProgress(18);
            if (turnin13.unlocked)
            {
                Hint hint2 = GM.player.GetHint(110);
                if (!hint2.completed)
                {
                    CloseHeroDetails(true);
                    GM.GenerateHintBox(ArrowDirection.upLeft, -283, 32, "Click the hero whose activity you want to change - the one you just hired is doing nothing, so let's change that", "Click\nHere", 111);
                    hint2.CompleteHint();
                }
            }
        }

        // The tavern shortcut is visible only while fortress building 13 has a level above 0.
        if (GM.player.fortress.GetBuilding(13).level > 0)
            GoToTavernButton.gameObject.SetActive(true);
        else
            GoToTavernButton.gameObject.SetActive(false);

        // The prestige shortcut follows the prestige unlock.
        if (GM.player.IsUnlocked(Unlocks.prestige))
            goToPrestigeButton.gameObject.SetActive(true);
        else
            goToPrestigeButton.gameObject.SetActive(false);

        DisplayNPCs();

        BGMcontroller.Instance.SwapMusic(AudioTrack.heroes, GM.player.settings.audioVolume);
    }

    /// <summary>
    /// Adds the hero to the party for its current activity. If the party is full it returns
    /// silently and the hero's activity is left unchanged.
    /// </summary>
    public void AddHeroToParty(Hero hero)
    {
        Party party = GetParty(hero.activity);
        if (party.GetPartySize() >= GetMaxHeroesPerActivity(hero.activity))
            return;

        party.AddPartyMember(hero);
    }

    // The player can set all heroes to a threshold, or individually set them
    public void AdjustAllThreshold(string which)
    {
        // Any value other than "HP" is treated as the skill-versus-item slider. The chosen value
        // overwrites the matching setting on every hired hero, replacing any individual values.
        float tempFloat;
        if (which == "HP")
        {
            tempFloat = HPThresholdSlider.value * 100;
            HPThresholdText.text = tempFloat.ToString("n0") + "%";

            foreach (Hero hero in GM.player.heroes)
                hero.healThreshold = HPThresholdSlider.value;
        }
        else
        {
            tempFloat = skillVsItemSlider.value * 100;
            skillItemText.text = tempFloat.ToString("n0") + "%";

            foreach (Hero hero in GM.player.heroes)
                hero.skillVsItemSetting = skillVsItemSlider.value;
        }

    }

    /// <summary>
    /// Same "HP" rule as AdjustAllThreshold, but it writes only to selectedHero, which must not be
    /// null.
    /// </summary>
    public void AdjustThreshold(string which)
    {
        if (which == "HP")
        {
            selectedHero.healThreshold = HPThresholdSlider.value;
            HPThresholdText.text = (HPThresholdSlider.value * 100).ToString("n0") + "%";
        }
        else
        {
            selectedHero.skillVsItemSetting = skillVsItemSlider.value;
            skillItemText.text = (skillVsItemSlider.value * 100).ToString("n0") + "%";
        }
    }

    /// <summary>
    /// Starts from 3 when building 55 has level below 1, otherwise from upgrade 0's effect amount.
    /// It then adds quest upgrade 60's level, research bonuses 115 and 116, and the count bought
    /// for purchase 100. Non-integer amounts are converted with Convert.ToInt32, which rounds
    /// instead of truncating. For example, a base of 5, quest level 2, research bonuses 1 and 0,
    /// and one purchase give 9.
    /// </summary>
    public void CalculateMaxHeroes()
    {
        Building tavernNorth = GM.player.fortress.GetBuilding(55);
        BuildingUpgrade tavernNorth0 = tavernNorth.GetBuildingUpgrade(0);
        if (tavernNorth.level < 1)
            maxHeroes = 3;
        else maxHeroes = System.Convert.ToInt32(tavernNorth0.effectAmount);

        maxHeroes += GM.player.quester.GetQuestUpgrade(60).level + System.Convert.ToInt32(GM.player.researchLab.GetResearchBonus(115, GM))
                        + System.Convert.ToInt32(GM.player.researchLab.GetResearchBonus(116, GM)) + GM.player.GetPurchase(100).purchased;
    }

    /// <summary>
    /// The chosen avatar is read from the sprite name on the "ChangeAvatarImage" object. int.Parse
    /// throws if that name is not a plain number, so avatar sprites under Resources/Avatars must be
    /// named by their number.
    /// </summary>
    public void ChangeAvatar()
    {
        Image newAvatar = GameObject.Find("ChangeAvatarImage").GetComponent<Image>();
        int tempAv = int.Parse(newAvatar.sprite.name);
        selectedHero.ChangeAvatar(tempAv, false);

        // The details image is reloaded from Resources with the hero's stored avatar number, the
        // same path GenerateRandomNewAvatar uses.
        GameObject.Find("Hero Detail Image").GetComponent<Image>().sprite
        = Resources.Load<Sprite>("Avatars/" + selectedHero.avatar.ToString());

        UpdateYourHeroesPanel();

        // An adventuring hero is also shown on the explore screen, so its battle slot picture and
        // the mini avatars are updated too.
        if (selectedHero.activity == Activities.adventure)
        {
            selectedHero.GetBattleSlot(GM.exploreUI).SetCharImage(); // update it on the adventure page too
            GM.exploreUI.UpdateMiniHeroAvatars();
        }
    }

    /// <summary>
    /// Moves the details view to the next hero when direction is 1, and to the previous hero for
    /// any other value, wrapping around at both ends. With four heroes, next from index 3 goes to
    /// 0, and previous from index 0 goes to 3.
    /// </summary>
    public void ChangeHeroDetails(int direction)
    {
        // The class or talent grid position is saved before selectedHero changes, so it is stored
        // for the view being left.
        if (currentPanel == classPanel)
            classManager.SaveGridPos();
        else if (currentPanel == talentsPanel)
            talentManager.SaveGridPos();

        // FindHeroManagerSlotIndex returns 0 when the hero is not in any slot, so stepping then
        // starts from the first slot.
        int currentHeroPanelIndex = FindHeroManagerSlotIndex(selectedHero);
        if (direction == 1) // swap to next
        {
            if (currentHeroPanelIndex < GM.player.heroes.Count - 1)
                selectedHero = heroSlots[currentHeroPanelIndex + 1].hero;
            else selectedHero = heroSlots[0].hero; // Cycle to front
        }
        else // swap to previous
        {
            if (currentHeroPanelIndex > 0)
                selectedHero = heroSlots[currentHeroPanelIndex - 1].hero;
            else selectedHero = heroSlots[GM.player.heroes.Count - 1].hero; // Cycle to end
        }

        // freshLoad is true so the tab's full reload runs for the newly selected hero.
        RefreshCurrentPanel(true);
    }

    public void ChangeHeroName()
    {
        // An empty name is rejected with a popup, and the hero keeps its old name.
        if (heroNameTextInput.text == "")
        {
            GM.PopUpBox("Blank Name Entered", RandGen.GetRejection() + " You have to enter something, dingus!");
            return;
        }

        // Names are compared with exact, case-sensitive equality against every hired hero,
        // including selectedHero, so re-entering the current name is also rejected.
        bool duplicate = false;
        foreach (Hero hero in GM.player.heroes)
        {
            if (hero.name == heroNameTextInput.text)
                duplicate = true;
        }
        if (duplicate)
        {
            GM.PopUpBox("Duplicate Name Entered", RandGen.GetRejection() + " You already have a hero with that name!");
            return;
        }

        // The header text is found by object name and updated right away. The rest of the panel is
        // not refreshed here.
        selectedHero.name = heroNameTextInput.text;
        // Update the hero detail panel
        GameObject.Find("Hero Name").GetComponent<TextMeshProUGUI>().text = selectedHero.name;
    }

    /// <summary>
    /// instant sets each panel's x scale to 0 at once. Otherwise each panel shrinks over 0.5 s. In
    /// both cases, selectedHero and currentPanel are cleared immediately, so code that runs during
    /// the animation already sees the closed state.
    /// </summary>
    public void CloseHeroDetails(bool instant = false)
    {
        if (instant)
        {
            Vector3 newScale = new Vector3(0f, 1f, 1f);
            heroDetails.transform.localScale = newScale;
            overviewPanel.transform.localScale = newScale;
            activityPanel.transform.localScale = newScale;
            equipmentPanel.transform.localScale = newScale;
            classPanel.transform.localScale = newScale;
            skillsPanel.transform.localScale = newScale;
            talentsPanel.transform.localScale = newScale;
            customizePanel.transform.localScale = newScale;
        }
        else
        {
            LeanTween.scaleX(heroDetails, 0, .5f).setEase(LeanTweenType.linear);
            LeanTween.scaleX(overviewPanel, 0, .5f).setEase(LeanTweenType.linear);
            LeanTween.scaleX(activityPanel, 0, .5f).setEase(LeanTweenType.linear);
            LeanTween.scaleX(equipmentPanel, 0, .5f).setEase(LeanTweenType.linear);
            LeanTween.scaleX(classPanel, 0, .5f).setEase(LeanTweenType.linear);
            LeanTween.scaleX(skillsPanel, 0, .5f).setEase(LeanTweenType.linear);
            LeanTween.scaleX(talentsPanel, 0, .5f).setEase(LeanTweenType.linear);
            LeanTween.scaleX(customizePanel, 0, .5f).setEase(LeanTweenType.linear);
        }

        selectedHero = null;
        currentPanel = null;
    }

    /// <summary>
    /// Opens the help page for the current tab. The skills tab shares the stats page, and the
    /// customize tab or closed details fall through to the basics page.
    /// </summary>
    public void DirectDerp()
    {
        if (currentPanel == overviewPanel)
        {
            GM.derpMgr.ShowDerp(GM.derpMgr.heroStatsPage);
        }
        else if (currentPanel == activityPanel)
        {
            GM.derpMgr.ShowDerp(GM.derpMgr.heroActivityPage);
        }
        else if (currentPanel == classPanel)
        {
            GM.derpMgr.ShowDerp(GM.derpMgr.heroClassPage);
        }
        else if (currentPanel == skillsPanel)
        {
            GM.derpMgr.ShowDerp(GM.derpMgr.heroStatsPage);
        }
        else if (currentPanel == talentsPanel)
        {
            GM.derpMgr.ShowDerp(GM.derpMgr.talentsPage);
        }
        else if (currentPanel == equipmentPanel)
        {
            GM.derpMgr.ShowDerp(GM.derpMgr.equipmentPage);
        }
        else GM.derpMgr.ShowDerp(GM.derpMgr.heroBasicsPage);
    }

    /// <summary>
    /// Each NPC button index is bound to one unlock check in a fixed order, from index 0 to index
    /// 25, so NPCPanel needs at least 26 Button children. Each visible button adds one to
    /// GM.overviewMgr.NPCsUnlocked.
    /// </summary>
    public void DisplayNPCs()
    {
        // Set everyone inactive first 
        // test people might have e-fortress and be working on relics 
        // they shouldn't see slots for forgemaster/librarian or apothecary/marketplace
        if (!GM.player.GetFeature(Feature.fortress).unlocked)
        {
            // With the fortress feature locked, every button is hidden and the method returns
            // before the count is reset, so NPCsUnlocked keeps its earlier value.
            for (int i = 0; i < NPCslots.Length; i++)
            {
                NPCslots[i].gameObject.SetActive(false);
            }
            return;
        }

        // The count is reset here and rebuilt from every check below.
        GM.overviewMgr.NPCsUnlocked = 0;

        // Statusman
        int index = 0;
        // Index 0, shown once plot progress 7 is unlocked.
        if (GM.player.GetPlotProgress(7).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Mysterious Benefactor
        index += 1;
        if (GM.player.GetPlotProgress(27).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Butler
        index += 1;
        if (GM.player.GetPlotProgress(10).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Ogre
        index += 1;
        // Unlike its neighbours, this slot depends on a fortress building's level instead of plot
        // progress or a feature.
        if (GM.player.fortress.GetBuilding(51).level > 0)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Loremaster
        index += 1;
        if (GM.player.GetPlotProgress(39).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Tank Commander
        index += 1;
        if (GM.player.GetPlotProgress(49).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Valkyrie
        index += 1;
        if (GM.player.GetPlotProgress(66).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Investor
        index += 1;
        if (GM.player.GetPlotProgress(40).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Apothecary
        index += 1;
        // From this slot on, several buttons follow feature unlocks rather than plot progress.
        if (GM.player.GetFeature(Feature.apothecary).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Marketplace
        index += 1;
        if (GM.player.GetFeature(Feature.bazaar).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Guild Assassin
        index += 1;
        if (GM.player.GetPlotProgress(9).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Alchemist
        index += 1;
        if (GM.player.GetPlotProgress(11).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Queen
        index += 1;
        if (GM.player.GetPlotProgress(12).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);



        // Famous Adventurer
        index += 1;
        if (GM.player.GetPlotProgress(31).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Night King
        index += 1;
        if (GM.player.GetPlotProgress(24).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Dungeon Master
        index += 1;
        if (GM.player.GetFeature(Feature.dungeonDiving).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Librarian
        index += 1;
        if (GM.player.GetFeature(Feature.library).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Gardener
        index += 1;
        if (GM.player.GetFeature(Feature.garden).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Dojo
        index += 1;
        if (GM.player.GetFeature(Feature.dojo).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Smith
        index += 1;
        if (GM.player.GetFeature(Feature.relics).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Foremen
        index += 1;
        // Foreman 1
        if (GM.player.GetFeature(Feature.fortress).unlocked)
        {
            // This repeats the fortress check from the top of the method, which has already passed
            // to get here, so the first foreman button is shown and counted on every call that
            // reaches this point.
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);

        // Foreman 2
        index += 1;
        // GetForeman is zero-based, one lower than the foreman labels: GetForeman(1) controls
        // Foreman 2, and so on up to GetForeman(5) for Foreman 6.
        if (GM.player.fortress.GetForeman(1).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);


        // Foreman 3
        index += 1;
        if (GM.player.fortress.GetForeman(2).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);












        // Foreman 4
        index += 1;
        if (GM.player.fortress.GetForeman(3).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);




        // Foreman 5
        index += 1;
        if (GM.player.fortress.GetForeman(4).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);




        // Foreman 6
        index += 1;
        if (GM.player.fortress.GetForeman(5).unlocked)
        {
            NPCslots[index].gameObject.SetActive(true);
            GM.overviewMgr.NPCsUnlocked += 1;
        }
        else NPCslots[index].gameObject.SetActive(false);



        // easier to add/remove foremen once at the end of the list
        index += 1;
        // Achievement 500 is checked after NPCsUnlocked has been fully recounted.
        GM.cheevMgr.CheckCheevProgress(500);
    }

    /// <summary>
    /// Matches by reference. It returns 0 both for the first slot and when the hero is in no slot,
    /// so callers cannot tell those cases apart.
    /// </summary>
    public int FindHeroManagerSlotIndex(Hero hero)
    {
        int index = 0;
        foreach (HeroManagerSlot heroSlot in heroSlots)
        {
            if (heroSlot.hero == hero)
                return index;
            index++;
        }

        return 0;
    }

    /// <summary>
    /// The hero goes back into the hire pool and leaves the hired list. The hire panel and the
    /// slots are then rebuilt before the details view closes with animation. UpdateHeroDetails only
    /// enables the fire button for an idle, unlocked hero when more than one hero is hired.
    /// </summary>
    public void FireHero()
    {
        GM.player.availableHeroes.Add(selectedHero);
        GM.player.heroes.Remove(selectedHero);
        GM.PopUpBox("Hero Fired", "You fired " + selectedHero.name + "!  They've gone back into the available pool for hiring if you change your mind.");
        GM.tavern.UpdateHeroesAvailableForHirePanel();
        RepopulateHeroSlots();
        CloseHeroDetails();
    }

    public void GenerateNewHeroID()
    {
        // The new id comes from CustomFunctions.GetUniqueHeroID, based on the player's data.
        selectedHero.id = CustomFunctions.GetUniqueHeroID(GM.player);
    }

    public void GenerateRandomNewAvatar()
    {
        // Random.Range with integer bounds excludes the upper bound, so the avatar number is 1
        // through 173. ChangeAvatar later parses that number back from the sprite name.
        GameObject.Find("ChangeAvatarImage").GetComponent<Image>().sprite
            = Resources.Load<Sprite>("Avatars/" + Random.Range(1, 174).ToString());
    }

    /// <summary>
    /// Limits per activity: idle allows 999, adventure and waiting for a trial allow 5, and dungeon
    /// diving recalculates the diver limit on every call. Every other activity uses upgrade 1 of
    /// building 55, and falls back to 1 when the building is missing or that upgrade has level 0.
    /// </summary>
    public int GetMaxHeroesPerActivity(Activities activity)
    {
        switch (activity)
        {
            case Activities.idle:
                return 999;
            case Activities.adventure:
            case Activities.waitingForTrial:
                return 5;
            case Activities.dungeonDive:
                GM.player.dungeonDivers.CalculateMaxDivers(GM);
                return GM.dungeonDiverMgr.maxDivers;
            default:
                Building building = GM.player.fortress.GetBuilding(55);
                // Fall back to the no upgrades yet currently maximum
                if (building == null)
                    return 1;
                BuildingUpgrade buildingUpgrade = building.GetBuildingUpgrade(1);
                if (buildingUpgrade.level > 0)
                    return System.Convert.ToInt32(buildingUpgrade.effectAmount);
                else
                    return 1;
        }
    }

    /// <summary>
    /// Looks up the party for an activity and creates and stores an empty one on first use, so even
    /// a plain lookup can add an entry to parties.
    /// </summary>
    public Party GetParty(Activities activity)
    {
        Party party = parties.Find(p => p.activity == activity);
        if (party == null)
        {
            party = new Party(activity);
            parties.Add(party);
        }

        return party;
    }

    public void HidePrestigePanel()
    {
        // The hide can animate over 0.5 s, depending on the player's tween setting.
        CustomFunctions.HideObject(prestigePanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void LockUnlockHero()
    {
        // Toggles the lock and refreshes the details, which also updates the lock icon and the
        // fire button.
        selectedHero.locked = !selectedHero.locked;
        UpdateHeroDetails();
    }

    public void RandomHeroName()
    {
        // Assigns a random name, then refreshes the details.
        selectedHero.GenerateRandomName(GM, false);
        UpdateHeroDetails();
    }

    /// <summary>
    /// Clears the adventure party and refills it in the order of GM.player.heroes, adding members
    /// directly without the activity limit check. It then redraws the explore slots and formation,
    /// so adventure order always follows the hero list.
    /// </summary>
    public void RebuildExploreHeroOrder()
    {
        Party adventurers = GetParty(Activities.adventure);
        adventurers.heroes.Clear();

        foreach (Hero hero in GM.player.heroes) {
            if (hero.activity == Activities.adventure) {
                adventurers.AddPartyMember(hero);
            }
        }

        GM.exploreUI.PopulateHeroSlots();
        GM.adventureMgr.SetFormationPositions();
    }

    /// <summary>
    /// The header is always refreshed. The class and talent tabs only redraw when freshLoad is
    /// true, and the equipment tab only rebuilds the hero's inventory on a fresh load. The periodic
    /// refresh from Update passes false, which keeps those heavier tabs from redrawing every
    /// second.
    /// </summary>
    public void RefreshCurrentPanel(bool freshLoad = false)
    {
        UpdateHeroDetailsHeader();

        if (currentPanel == null)
            UpdateYourHeroesPanel();
        else if (currentPanel == overviewPanel)
            UpdateHeroDetails();
        else if (currentPanel == activityPanel)
            UpdateActivityPanel();
        else if (currentPanel == equipmentPanel)
        {
            GM.inventoryUI.UpdateUI(ItemType.equipment);
            if (freshLoad)
                GM.inventoryMgr.ShowInventory(selectedHero);
        }
        else if (currentPanel == classPanel && freshLoad)
            classManager.UpdateClassGrid();
        else if (currentPanel == skillsPanel)
        {
            GM.skillMgr.ActivateTab();
            if (freshLoad)
            {
                GM.skillMgr.CloseSkillDetails();
                GM.skillMgr.UpdateSkillsPanel();
            }
        }
        else if (currentPanel == talentsPanel && freshLoad)
        {
            // Talent points are recalculated before the grid is drawn, so the grid shows current
            // totals.
            selectedHero.CalcTalentPoints(GM);
            talentManager.DisplayTalentGrid(freshLoad);
            talentManager.UnselectTalent();
        }
        else if (currentPanel == customizePanel)
            UpdateThresholdDisplay();
    }

    /// <summary>
    /// Fills slots in three passes. Hired heroes go first, then cleared empty slots up to
    /// maxHeroes, then every remaining slot is hidden. With 3 heroes, maxHeroes 5 and 8 slots,
    /// slots 0 to 2 show heroes, slots 3 and 4 are empty, and slots 5 to 7 are hidden. heroSlots
    /// needs at least as many entries as there are hired heroes.
    /// </summary>
    public void RepopulateHeroSlots()
    {
        int index = 0;
        foreach (Hero hero in GM.player.heroes)
        {
            heroSlots[index].gameObject.SetActive(true); // don't want lingering deactivated slots imo, but could be changed
            heroSlots[index].LoadHero(hero);

            // The last hero's swap button is disabled because a swap exchanges a hero with the
            // next one in the list, as in SwapHeroesInList.
            if (index == GM.player.heroes.Count - 1)
                heroSlots[index].DisableSwapButton();

            index++;
        }

        for (; index < maxHeroes; index++)
        {
            heroSlots[index].gameObject.SetActive(true);
            heroSlots[index].ClearSlot();
        }


        for (; index < heroSlots.Length; index++)
        {
            heroSlots[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves selectedHero to another activity and returns false if the move is refused. Checks run
    /// in this order: a tutorial hint, the map restriction, then the party limit. After that come
    /// the move itself and updates to every manager whose bonuses depend on either the old or the
    /// new activity. overrideLimit skips both the map and limit checks.
    /// </summary>
    public bool SetHeroActivity(Activities activity, bool overrideLimit = false)
    {
        // Hint 98 is shown and completed on the first call, whether or not the change then
        // succeeds.
        Hint hint31 = GM.player.GetHint(98);
        if (!hint31.completed)
        {
            GM.GenerateHintBox(ArrowDirection.upLeft, -532, 108, "Now click this button to go adventuring in overworld 2");
            hint31.CompleteHint();
        }

        // On any map other than the overworld, the adventure party is frozen: no hero may join or
        // leave it unless overrideLimit is set.
        if (GM.adventureMgr.inMap && GM.adventureMgr.curMap.mapType != MapType.overworld && !overrideLimit)
        {
            if (selectedHero.activity == Activities.adventure || activity == Activities.adventure)
            {
                GM.PopUpBox("Cannot Change Activity",
                "Heroes cannot join or leave the adventure party when the party is in a dungeon, tunnel, secret area, trial, or infinity portal!");
                return false;
            }
        }
        
        // The old party and activity are captured before the hero's activity changes, since both
        // are needed below to decide which managers to update.
        Party oldParty = GetParty(selectedHero.activity);
        Activities oldActivity = selectedHero.activity;
        Party newParty = GetParty(activity);
        if (!overrideLimit)
        {
            if (newParty.GetPartySize() >= GetMaxHeroesPerActivity(activity))
            {
                GM.PopUpBox("Activity Full",
                "That activity has the maximum number of allowed heroes already, choose another activity for this hero!");
                return false;
            }
        }
        // The hero is removed from the old party and added to the new one, then the activity field
        // is changed, so the party and the field agree.
        oldParty.RemovePartyMember(selectedHero);
        newParty.AddPartyMember(selectedHero);
        selectedHero.activity = activity;

        // Populate if adding to adventure, or to sort it when they change
        if (activity == Activities.adventure || oldActivity == Activities.adventure)
        {
            // The explore slots and formation are rebuilt whenever the adventure party gains or
            // loses a hero.
            GM.exploreUI.PopulateHeroSlots();
            GM.adventureMgr.SetFormationPositions();
        }

        if (activity == Activities.apothecary || oldActivity == Activities.apothecary)
        {
            // When apothecary membership changes, hero worker pay is processed again, with 3600f
            // and true as arguments.
            GM.apothecaryMgr.ProcessHeroWorkerCreditPay(3600f, true);
        }

        if (activity == Activities.blessing || oldActivity == Activities.blessing)
        {
            // Each of these bonus updates runs when the hero enters or leaves the matching
            // activity, so the totals reflect the new membership at once.
            GM.blessingMgr.UpdateBonuses();
        }

        if (activity == Activities.artifacts || oldActivity == Activities.artifacts)
        {
            GM.artifactMgr.UpdateBonuses();
        }

        if (activity == Activities.expedition || oldActivity == Activities.expedition)
        {
            GM.expeditionMgr.UpdateBonuses();
        }

        if (activity == Activities.research || oldActivity == Activities.research)
        {
            GM.researchMgr.UpdateBonuses();
        }

        if (activity == Activities.build || oldActivity == Activities.build)
        {
            GM.fortressMgr.CalcOverallBuildSpeedMod();
        }

        if (activity == Activities.gather || oldActivity == Activities.gather)
        {
            GM.fortressMgr.CalcGatherSpeedMod();
        }

        if (activity == Activities.forge || oldActivity == Activities.forge)
        {
            GM.blacksmithMgr.UpdateBonuses();
        }

        if (activity == Activities.garden || oldActivity == Activities.garden)
        {
            GM.gardenMgr.UpdateBonuses();
        }

        if (activity == Activities.liaise || oldActivity == Activities.liaise)
        {
            // A change into or out of liaising grants 0.1 faction experience.
            GM.factionMgr.GainFactionExp(0.1f); // Give a free bump so player sees bar move
        }

        if (activity == Activities.dungeonDive)
        {
            // Joining dungeon diving creates a dive instance for the hero and redraws the diver
            // view.
            DiveInstance divingInstance = new DiveInstance(selectedHero, GM);
            GM.player.dungeonDivers.diveInstances.Add(divingInstance);

            GM.dungeonDiverMgr.PopulateInstance();
        }

        if (oldActivity == Activities.dungeonDive)
        {
            // Leaving dungeon diving removes the hero's dive instance and redraws the diver view.
            DiveInstance divingInstance = GM.player.dungeonDivers.GetHeroDiveInstance(selectedHero);
            GM.player.dungeonDivers.diveInstances.Remove(divingInstance);

            GM.dungeonDiverMgr.PopulateInstance();
        }


        // The details, the hero list and the activity tab are all redrawn with the new activity.
        UpdateHeroDetails();
        UpdateYourHeroesPanel();
        UpdateActivityPanel();
        return true;
    }

    public void ShowPrestigePanel()
    {
        // The panel may animate in depending on the tween setting, and the prestige manager's
        // window is then activated.
        CustomFunctions.ShowObject(prestigePanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        GM.presitgeMgr.ActivateWindow();
    }

    /// <summary>
    /// Swaps the heroes at lowHero and lowHero + 1, so lowHero + 1 has to be a valid index. The
    /// slots and the adventure party order are then rebuilt to follow the new list order.
    /// </summary>
    public void SwapHeroesInList(int lowHero)
    {
        Hero tempHero1 = GM.player.heroes[lowHero];
        Hero tempHero2 = GM.player.heroes[lowHero + 1];

        GM.player.heroes[lowHero] = tempHero2;
        GM.player.heroes[lowHero + 1] = tempHero1;

        RepopulateHeroSlots();

        RebuildExploreHeroOrder();
    }

    /// <summary>
    /// Switches to the named tab, shows that tab's tutorial hints, and slides the tabs in a
    /// direction set by their order: overview 0, activity 1, equipment 2, class 3, skills 4,
    /// talents 5, customize 6. An unrecognized name leaves currentPanel unchanged.
    /// </summary>
    public void SwitchHeroDetailsPanel(string whichPanel)
    {
        GameObject oldPanel = currentPanel;
        bool showingNewHint = false;

        int currentIndex = 0;
        int nextIndex = 0;

        // When opening from the closed state, the index is -1, so any tab counts as moving
        // forward, and the details container is scaled back open.
        if (currentPanel == null)
        {
            currentIndex = -1;
            LeanTween.scaleX(heroDetails, 1f, 0.4f).setEase(LeanTweenType.easeInOutSine);
        }
        else if (currentPanel == overviewPanel)
            currentIndex = 0;
        else if (currentPanel == activityPanel)
            currentIndex = 1;
        else if (currentPanel == equipmentPanel)
            currentIndex = 2;
        else if (currentPanel == classPanel) {
            currentIndex = 3;
            // The class and talent grids save their scroll positions before being replaced.
            classManager.SaveGridPos();
        }
        else if (currentPanel == skillsPanel)
            currentIndex = 4;
        else if (currentPanel == talentsPanel) {
            currentIndex = 5;
            talentManager.SaveGridPos();
        }
        else if (currentPanel == customizePanel)
            currentIndex = 6;

        switch (whichPanel)
        {
            case "overview":
                // Hint 6 only appears after hint 5 is done. Once hint 6 is complete, hint 91,
                // about the customize tab, is offered instead.
                currentPanel = overviewPanel;
                nextIndex = 0;
                Hint hint31 = GM.player.GetHint(6);
                if (!hint31.completed)
                {
                    if (GM.player.GetHint(5).completed)
                    {
                        GM.GenerateHintBox(ArrowDirection.up, -153, 139, "Here you can see tons of info about your hero - for now click the Equipment tab");
                        hint31.CompleteHint();
                        showingNewHint = true;
                    }
                }
                else
                {
                    Hint hint79 = GM.player.GetHint(91);
                    if (!hint79.completed)
                    {
                        GM.GenerateHintBox(ArrowDirection.upRight, 248, 173,
                            "The customize tab is where you can change your hero's name and avatar, among other things");
                        hint79.CompleteHint();
                    }
                }
                UpdateHeroDetails();
                break;
            case "activity":
                currentPanel = activityPanel;
                nextIndex = 1;
                // Hint 113 requires hint 112 to be completed first.
                Hint hint = GM.player.GetHint(113);
                if (!hint.completed && GM.player.GetHint(112).completed)
                {
                    GM.GenerateHintBox(ArrowDirection.up, -373, -80, "Here are currently available activities - click this icon to have this hero join your other one in adventuring");
                    hint.CompleteHint();
                    showingNewHint = true;
                }


                break;
            case "equipment":
                currentPanel = equipmentPanel;
                nextIndex = 2;

                Hint hint2 = GM.player.GetHint(7);
                if (!hint2.completed && GM.player.GetHint(6).completed)
                {
                    GM.GenerateHintBox(ArrowDirection.right, -55, 76, "Now click the Boxers once to compare them to what you are currently wearing, and a second time to equip them");
                    hint2.CompleteHint();
                    showingNewHint = true;
                }
                // The relic slot hint is only offered after relics are unlocked.
                if (GM.player.GetFeature(Feature.relics).unlocked)
                {
                    Hint newItemTypeHint = GM.player.GetHint(68578);
                    if (!newItemTypeHint.completed)
                    {
                        GM.GenerateHintBox(ArrowDirection.downLeft, 0, -92, "Now that relics are unlocked, you have a new slot for a relic.  Click it to bring up a list of relics to equip.", "Click\nHere");
                        newItemTypeHint.CompleteHint();
                    }
                }
                break;
            case "class":
                currentPanel = classPanel;
                nextIndex = 3;

                break;
            case "skills":
                currentPanel = skillsPanel;
                nextIndex = 4;

                Hint hint3 = GM.player.GetHint(39);
                // The skill manager is set up every time the skills tab is chosen, before its
                // hint.
                GM.skillMgr.SetupOnStartup();
                if (!hint3.completed)
                {
                    GM.GenerateHintBox(ArrowDirection.upLeft, -371, -14, "This is the default skill.  Each class has its own default skill that is automatically equipped at class level 2.  You can click on any skill to see more details about it.", "Look\nHere", 114);
                    hint3.CompleteHint();
                    showingNewHint = true;
                }


                break;
            case "talents":
                currentPanel = talentsPanel;
                nextIndex = 5;

                Hint hint4 = GM.player.GetHint(223);
                if (!hint4.completed)
                {
                    GM.GenerateHintBox(ArrowDirection.none, 0, 0, "This is the talent panel.  You get talent points from hero, class, and skill levels.  Spend them here to improve your heroes.  Click a talent to see what it costs and upgrade it.", "Look\nHere");
                    hint4.CompleteHint();
                    showingNewHint = true;
                }

                break;
            case "customize":
                currentPanel = customizePanel;
                nextIndex = 6;
                // The debug panel on the customize tab is only visible while cheats are enabled.
                if (GM.player.settings.IsEnabled(SettingType.cheatsEnabled))
                    heroDebugPanel.gameObject.SetActive(true);
                else heroDebugPanel.gameObject.SetActive(false);
                break;
        }

        // The activity-button hint and the skills hint are only considered when this call has not
        // already shown a tab hint. Of the two, at most one fires, with hint 112 taking priority.
        if (!showingNewHint)
        {
            Hint hint7 = GM.player.GetHint(112);
            if (!hint7.completed)
            {
                if (GM.player.GetHint(110).completed)
                {
                    GM.GenerateHintBox(ArrowDirection.up, -316, 140,
                        "Click the activity button - you could also click the hero's activity icon to the right of their avatar", "Click\nHere");
                    hint7.CompleteHint();
                    
                }
            }
            else if (GM.player.IsUnlocked(Unlocks.skills))
            {
                Hint hint = GM.player.GetHint(38);
                if (!hint.completed)
                {
                    GM.GenerateHintBox(ArrowDirection.up, 170, 141, "Now that you have access to skills, click the 'Skills' button to see your hero's skills", "Click\nHere");
                    hint.CompleteHint();
                }
            }
        }

        // Returns without animating when no tab was open before and the name was not recognized.
        if (currentPanel == null)
            return;
        // Moving to a later tab pivots the new panel on its right edge and the old panel on its
        // left edge, and moving back does the opposite. For example, going from overview (0) to
        // equipment (2) gives the new panel pivot x 1 and the old one pivot x 0.
        if (nextIndex > currentIndex)
        {
            currentPanel.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
            if (oldPanel != null)
                oldPanel.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
        }
        else
        {
            currentPanel.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
            if (oldPanel != null)
                oldPanel.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
        }
        LeanTween.scaleX(currentPanel, 1, 0.5f).setEase(LeanTweenType.easeInOutSine);
        // Choosing the tab that is already open only scales it back to full, without shrinking it.
        if (oldPanel != null && oldPanel != currentPanel)
            LeanTween.scaleX(oldPanel, 0, 0.5f).setEase(LeanTweenType.easeInOutSine);

        // A fresh load is requested so the chosen tab runs its full reload.
        RefreshCurrentPanel(true);
    }

    public void SwitchToHireHeroesPanel()
    {
        // Switches to the fortress tab group and opens the tavern's hire panel.
        GM.ChangeTabs(GM.fortressGroup);
        GM.tavern.ShowTavernPanel();
    }

    public void SwitchToPrestigeHeroesPanel()
    {
        ShowPrestigePanel();
    }

    public void UpdateActivityPanel()
    {
        // Unlocked activities fill boxes in the order of the hero's activity list. Any boxes left
        // over are hidden, so the hero cannot have more unlocked activities than there are boxes.
        int index = 0;
        foreach (Activity curActivity in GM.heroMgr.selectedHero.activityProgress)
        {
            if (curActivity.IsActivityUnlocked(GM) == true)
            {
                activityBoxes[index].gameObject.SetActive(true);
                activityBoxes[index].LoadActivity(curActivity, GM);
                index += 1;
            }
        }

        for (; index < activityBoxes.Length; index++)
        {
            activityBoxes[index].gameObject.SetActive(false);
        }

        foreach (ActivityBox activityBox in activityBoxes)
        {
            if (activityBox.activity == null)
                return;
            // The box whose activity matches the hero's current activity is highlighted, and every
            // other box is shown as not current.
            if (activityBox.activity.activity == GM.heroMgr.selectedHero.activity)
                activityBox.ShowAsCurrentActivity();
            else
                activityBox.SetAsNotCurrentActivity();
        }

        // The dungeon diving limit is only added to the tooltip once that feature is unlocked.
        if (GM.player.GetFeature(Feature.dungeonDiving).unlocked)
            GM.tooltipPopup.tooltips["MaxHeroesPerActivityTip"] =
            "With a few exceptions noted below, this is the maximum number of heroes that can be assigned to each activity.\n\n"
            + "Adventuring is always limited to 5 heroes\n" + "Idling has no limit"
            + "\nDungeon Diving is currently limited to " + GM.dungeonDiverMgr.maxDivers;
        else GM.tooltipPopup.tooltips["MaxHeroesPerActivityTip"] =
            "With a few exceptions noted below, this is the maximum number of heroes that can be assigned to each activity.\n\n"
            + "Adventuring is always limited to 5 heroes\n" + "Idling has no limit";
        // Expedition goes through the default branch of GetMaxHeroesPerActivity, so this shows the
        // general limit that applies to most activities.
        heroesPerActivityText.text = GetMaxHeroesPerActivity(Activities.expedition).ToString();
    }

    public void UpdateAllHeroStats()
    {
        // The player-wide modifiers are recalculated before any hero's stats, since those stats
        // are computed after them.
        GM.player.UpdateStatModifiers(GM);
        foreach (Hero hero in GM.player.heroes)
            hero.UpdateModifiedStats(GM);
    }

    public void UpdateHeroDetails()
    {
        // Returns with nothing drawn when no hero is selected or the selected hero is level 0.
        if (selectedHero == null || selectedHero.level == 0)
            return;

        if (GM.player.heroes.Count == 0)
            return;

        // Firing is blocked for the only hired hero, for any hero that is not idle, and for locked
        // heroes.
        if (GM.player.heroes.Count == 1 || selectedHero.activity != Activities.idle || selectedHero.locked)
            fireButton.interactable = false;
        else fireButton.interactable = true;

        if (selectedHero.locked)
            lockedImage.sprite = lockedIcon;
        else lockedImage.sprite = unlockedIcon;

        // Sprites are loaded by enum name, for example "Icons/Activities/idle", so resource file
        // names must match the enum values.
        Sprite activitySprite = Resources.Load<Sprite>("Icons/Activities/" + selectedHero.activity.ToString());
        string activityTooltip;
        // A hero waiting for a trial gets a fixed tooltip instead of its activity progress
        // tooltip.
        if (selectedHero.activity == Activities.waitingForTrial)
            activityTooltip = "Waiting for Trail Completion";
        else activityTooltip = selectedHero.GetActivityProgress(selectedHero.activity).ShowTooltip();
        heroActivity.sprite = activitySprite;
        GM.tooltipPopup.tooltips[heroActivity.name] = activityTooltip;

        curHeroPassive.sprite = Resources.Load<Sprite>("Icons/Passives/" + selectedHero.passiveAbility.passiveType);
        GM.tooltipPopup.tooltips[curHeroPassive.name] = selectedHero.passiveAbility.GenerateTooltipDisplayString();

        heroClass.sprite = Resources.Load<Sprite>("Icons/Classes/" + selectedHero.currentClass.id);

        string classTooltip = "The hero's current class - Click to change\n\n";
        // The tooltip shows experience to the next class level, or a cap message once the class is
        // at the level GetMaxClassLevel allows.
        if (selectedHero.currentClass.level < classManager.GetMaxClassLevel())
            classTooltip += "Class XP to next level: " + selectedHero.currentClass.ExpUntilNextLevel().ToString("n0");
        else classTooltip += "This class has reached the class level cap.  Upgrade the Training Hall to increase the cap";

        GM.tooltipPopup.tooltips[heroClass.name] = DisplayConversions.FormatStandardTooltip(selectedHero.currentClassData.className, classTooltip);

        // The index matches the position of the passive in the class data, so curClassPassive
        // needs an image for every passive the class defines. Icons load from
        // "Icons/Classes/Passives/<class id>_<index>", for example "3_1" for the second passive of
        // class 3.
        int passiveIndex = 0;
        // Grey out any passive not currently unlocked
        foreach (ClassPassive passive in selectedHero.currentClassData.passives)
        {
            if (selectedHero.currentClass.level >= passive.levelReq) {
                // An unlocked passive named "TBD" shows the question mark sprite instead of
                // loading an icon.
                if (passive.name == "TBD")
                    curClassPassive[passiveIndex].sprite = questionMark;
                else curClassPassive[passiveIndex].sprite = Resources.Load<Sprite>("Icons/Classes/Passives/" + selectedHero.currentClassData.id.ToString() + "_" + passiveIndex);
                GM.tooltipPopup.tooltips[curClassPassive[passiveIndex].name] = passive.GetPassiveDesc(selectedHero.currentClass, selectedHero, 1);
            }
            else
            {
                // A passive above the hero's class level shows the locked icon and the level
                // needed to unlock it.
                curClassPassive[passiveIndex].sprite = lockedIcon;
                GM.tooltipPopup.tooltips[curClassPassive[passiveIndex].name] =
                    "<smallcaps>Locked</smallcaps>\nUnlocks at class level " + passive.levelReq;
            }

            passiveIndex++;
        }

        CustomFunctions.SetExpBar(classProgressBar, selectedHero.currentClass.expLast, selectedHero.currentClass.expNext, selectedHero.currentClass.exp);
        classLevelText.text = selectedHero.currentClass.level.ToString("n0");

        // A dead hero cannot have its activity or class changed from the details view, because
        // both buttons are disabled.
        if (selectedHero.status == CombatStatus.dead)
        {
            detailsDeadImage.enabled = true;
            heroActivity.GetComponent<Button>().interactable = false;
            heroClassFrame.GetComponent<Button>().interactable = false;
        }
        else {
            detailsDeadImage.enabled = false;
            heroActivity.GetComponent<Button>().interactable = true;
            heroClassFrame.GetComponent<Button>().interactable = true;
        }

        rezCountText.text = selectedHero.rezCount.ToString();
        // The value returned by ResetRezClock(GM, true) is displayed as the interval at which
        // rezCount drops.
        rezTimeText.text = "Decrements Every " + DisplayConversions.FormatTime_D_H_M_S(selectedHero.ResetRezClock(GM, true), 2);

        // Time Hired
        string firstHiredAgo = DisplayConversions.FormatTime_D_H_M_S(selectedHero.heroAge, 2);
        // heroAge is shown with the same time formatter, limited to 2 as its second argument.
        hiredText.text = "Hired " + firstHiredAgo + " ago";

        Stat heroHealth = selectedHero.GetStat(Stats.maxHP);
        heroHPBar.value = heroHealth.CurrentPercentage();
        // Shows remaining HP over the calculated maximum. The bar uses the stat's current
        // percentage.
        hpBarText.text = heroHealth.amountLeft.ToString("n0") + " / " + heroHealth.calculatedValue.ToString("n0");

        //Class XP
        float percentage = CustomFunctions.PercentToNextLevel(selectedHero.currentClass.expLast, selectedHero.currentClass.expNext,
                                                 selectedHero.currentClass.exp);
        classXPBar.value = percentage;

        // Activity XP
        Activity currentActivity = selectedHero.GetActivityProgress(selectedHero.activity);
        // With no progress record for the current activity, the bar and level text show zero.
        if (currentActivity == null) {
            activityXPBar.value = 0;
            activityLevelText.text = "0";
        }
        else
        {
            activityXPBar.value = CustomFunctions.PercentToNextLevel(currentActivity.expLast, currentActivity.expNext, 
                                                                currentActivity.exp);
            activityLevelText.text = currentActivity.level.ToString("n0");
        }


        // Main stats
        Stat tempStat = selectedHero.GetStat(Stats.strength);
        // Each stat row shows two values: the base after prestige upgrades with one decimal place,
        // and the final calculated value with none.
        heroBaseAttText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.strength).ToString("n1");
        heroAttText.text = tempStat.calculatedValue.ToString("n0");

        tempStat = selectedHero.GetStat(Stats.toughness);
        heroBaseDefText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.toughness).ToString("n1");
        heroDefText.text = tempStat.calculatedValue.ToString("n0");

        tempStat = selectedHero.GetStat(Stats.spirit);
        heroBaseMdefText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.spirit).ToString("n1");
        heroMdefText.text = tempStat.calculatedValue.ToString("n0");

        tempStat = selectedHero.GetStat(Stats.intelligence);
        heroBaseIntelText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.intelligence).ToString("n1");
        heroIntelText.text = tempStat.calculatedValue.ToString("n0");

        tempStat = selectedHero.GetStat(Stats.agility);
        heroBaseAgiText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.agility).ToString("n1");
        heroAgiText.text = tempStat.calculatedValue.ToString("n0");

        tempStat = selectedHero.GetStat(Stats.perception);
        heroBasePerText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.perception).ToString("n1");
        heroPerText.text = tempStat.calculatedValue.ToString("n0");

        tempStat = selectedHero.GetStat(Stats.luck);
        heroBaseLuckText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.luck).ToString("n1");
        heroLuckText.text = tempStat.calculatedValue.ToString("n0");

        tempStat = selectedHero.GetStat(Stats.aptitude);
        heroBaseAptText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.aptitude).ToString("n1");
        heroAptText.text = tempStat.calculatedValue.ToString("n0");

        tempStat = selectedHero.GetStat(Stats.mulletude);
        heroBaseMulText.text = tempStat.GetAfterPrestigeBase(selectedHero, PrestigeUpgradeType.mulletude).ToString("n1");
        heroMulText.text = tempStat.calculatedValue.ToString("n0");

        // Elemental affinities
        elementValues[0].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.air).GetEffectiveValue(), false);
        // Each elementValues entry is tied to one element by position, from air at index 0 to
        // water at index 9, so the UI texts must stay in that order.
        elementValues[1].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.awesome).GetEffectiveValue(), false);
        elementValues[2].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.earth).GetEffectiveValue(), false);
        elementValues[3].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.fire).GetEffectiveValue(), false);
        elementValues[4].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.holy).GetEffectiveValue(), false);
        elementValues[5].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.lightning).GetEffectiveValue(), false);
        elementValues[6].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.pizza).GetEffectiveValue(), false);
        elementValues[7].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.stupid).GetEffectiveValue(), false);
        elementValues[8].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.@void).GetEffectiveValue(), false);
        elementValues[9].text = DisplayConversions.FormatResistanceValue(selectedHero.GetElementalAffinity(Element.water).GetEffectiveValue(), false);

        // The metrics text is rebuilt every time the details are refreshed.
        UpdateHeroMetrics();
    }

    public void UpdateHeroDetailsHeader()
    {
        // Each tab button is shown or hidden at once, with zero duration, based on its unlock.
        if (selectedHero == null)
            return;

        if (GM.player.IsUnlocked(Unlocks.activities))
            CustomFunctions.ShowObject(activityButton.gameObject, 0);
        else CustomFunctions.HideObject(activityButton.gameObject, 0);

        if (GM.player.IsUnlocked(Unlocks.equipment))
            CustomFunctions.ShowObject(equipmentButton.gameObject, 0);
        else CustomFunctions.HideObject(equipmentButton.gameObject, 0);

        if (GM.player.IsUnlocked(Unlocks.classes))
            CustomFunctions.ShowObject(classButton.gameObject, 0);
        else CustomFunctions.HideObject(classButton.gameObject, 0);

        if (GM.player.IsUnlocked(Unlocks.skills))
            CustomFunctions.ShowObject(skillsButton.gameObject, 0);
        else CustomFunctions.HideObject(skillsButton.gameObject, 0);

        if (!GM.player.IsUnlocked(Unlocks.talents))
            CustomFunctions.HideObject(talentsButton.gameObject, 0);
        else CustomFunctions.ShowObject(talentsButton.gameObject, 0);

        heroNameText.text = selectedHero.name;

        heroRarity.sprite = Resources.Load<Sprite>("Icons/Rarity/" + selectedHero.heroRarity.ToString());
        GM.tooltipPopup.tooltips[heroRarity.name] = "This hero is " + selectedHero.heroRarity.ToString()
            + ".  Higher rarity heroes gain more stats per level, but also level more slowly.  Maybe someday you'll be able to prestige heroes to better rarities";
        // The header avatar uses the same "Avatars/<number>" path as ChangeAvatar.
        heroImage.sprite = Resources.Load<Sprite>("Avatars/" + selectedHero.avatar.ToString());
        string activityTooltip;
        if (selectedHero.activity == Activities.waitingForTrial)
            activityTooltip = "Waiting for trial";
        else activityTooltip = selectedHero.GetActivityProgress(selectedHero.activity).ShowTooltip();
        GM.tooltipPopup.tooltips[activityHeaderImage.name] = activityTooltip;
        activityHeaderImage.sprite = Resources.Load<Sprite>("Icons/Activities/" + selectedHero.activity.ToString());


        classHeaderImage.sprite = Resources.Load<Sprite>("Icons/Classes/" + selectedHero.currentClass.id);
        GM.tooltipPopup.tooltips[classHeaderImage.name] = "<b><smallcaps>" + selectedHero.currentClassData.className + "</smallcaps></b>\n(The hero's current class.)\nClick to change";

        heroLevelText.text = "Level " + selectedHero.level;
        // The bar text shows progress within the current level, not total experience. With expLast
        // 100, expNext 250 and exp 160, it reads 60 over 150 before formatting.
        double expNextLess = selectedHero.expNext - selectedHero.expLast;
        double expCurLess = selectedHero.exp - selectedHero.expLast;
        float percentage = CustomFunctions.PercentToNextLevel(selectedHero.expLast, selectedHero.expNext, selectedHero.exp);
        heroExpBar.value = percentage;
        heroExpBarText.text = DisplayConversions.Display_KMBT(expCurLess) + " / " + DisplayConversions.Display_KMBT(expNextLess);
    }

    public void UpdateHeroMetrics()
    {
        // Builds one line per metric in a fixed order and replaces the whole stats text at once.
        StringBuilder sb = new StringBuilder();
        sb.Append(selectedHero.GetTotalClassLevels().ToString("n0")).AppendLine(" total class levels");
        // waitingForTrial is the activity argument passed to GetTotalActivityLevels.
        sb.Append(selectedHero.GetTotalActivityLevels(Activities.waitingForTrial).ToString("n0")).AppendLine(" gained activity levels");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.kills).ToString("n0")).AppendLine(" enemies killed");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.damageDealt).ToString("n0")).AppendLine(" damage dealt");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.critsLanded).ToString("n0")).AppendLine(" critical hits landed");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.critsTaken).ToString("n0")).AppendLine(" critical hits received");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.skillUsed).ToString("n0")).AppendLine(" skills used");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.deaths).ToString("n0")).AppendLine(" deaths");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.damageTaken).ToString("n0")).AppendLine(" damage received");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.misses).ToString("n0")).AppendLine(" attacks missed");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.dodges).ToString("n0")).AppendLine(" attacks dodged");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.itemsUsed).ToString("n0")).AppendLine(" items used");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.statusEffectsGiven).ToString("n0")).AppendLine(" status effects given to others");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.statusEffectsHad).ToString("n0")).AppendLine(" status effects had");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.buffsGiven).ToString("n0")).AppendLine(" buffs given to others");
        sb.Append(selectedHero.metrics.GetMetricValue(MetricType.buffsHad).ToString("n0")).AppendLine(" buffs had");
        heroDetailsStatsText.text = sb.ToString();
    }

    public void UpdateThresholdDisplay()
    {
        // SetValueWithoutNotify changes the slider without firing onValueChanged, so just showing
        // a hero's stored values does not trigger any listener that would write them back.
        HPThresholdSlider.SetValueWithoutNotify(selectedHero.healThreshold);
        HPThresholdText.text = (HPThresholdSlider.value * 100).ToString("n0") + "%";

        skillVsItemSlider.SetValueWithoutNotify(selectedHero.skillVsItemSetting);
        skillItemText.text = (skillVsItemSlider.value * 100).ToString("n0") + "%";

        // The id is shown on the customize tab next to the threshold controls.
        heroIdText.text = "Hero ID: " + selectedHero.id.ToString();
    }

    public void UpdateYourHeroesPanel()
    {
        int tempMax = 1;
        // Slots that hold a hero are refreshed in place, and slots without one are cleared. Unlike
        // RepopulateHeroSlots, this does not show or hide slots or change which hero is in each.
        foreach (HeroManagerSlot hero in heroSlots)
        {
            if (hero.hero != null)
            {
                hero.UpdateHero();
            }
            else if (tempMax <= maxHeroes)
            {
                hero.ClearSlot();
            }
        }
    }

    /*
     *  Debug helpers
     */

    public void GainLevel()
    {
        // Setting exp to expNext before gaining 1 more pushes the hero just past the threshold, so
        // exactly one level-up is processed.
        selectedHero.exp = selectedHero.expNext;
        selectedHero.GainExp(1, GM, true);
    }

    public void GainClassLevel()
    {
        // Same trick for the current class: fill to the threshold, then add 1.
        selectedHero.currentClass.exp = selectedHero.currentClass.expNext;
        selectedHero.currentClass.GainClassExp(1, selectedHero, GM);
    }

    public void GainActivityLevel()
    {
        // Same trick for the hero's current activity. There is no null check, so the hero needs a
        // progress record for that activity.
        Activity curActivity = selectedHero.GetActivityProgress(selectedHero.activity);
        curActivity.exp = curActivity.expNext;
        curActivity.GainExp(1, GM, selectedHero);
    }
}
