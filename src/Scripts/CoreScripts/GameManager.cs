/*
 * Runs the game's startup, main timing loop and screen switching. Awake and Start prepare UI and
 * data, then either restore the save held in DataStorage (SetUpLoadedGame) or build a fresh player
 * (StartNewGame); both paths call each feature manager's setup in a fixed order. FixedUpdate adds
 * elapsed time to several timers, and Update spends them on buff decay, autosaves that alternate
 * between two slots, slow player refreshes, day rollovers with login rewards and quest resets,
 * server-time resyncs and cloud-save availability. ChangeTabs decides which CanvasGroup is visible
 * and tells the affected managers to activate or deactivate. The player object and gameEpochTime
 * are shared by almost every method here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// Central scene component. Many calls below pass this instance along so other code can reach the
/// player, the settings and the manager references held in the fields.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Slot for the next save. Autosave flips it between 1 and 2 before writing, so after an
    /// autosave one file holds the newest save and the other holds the one before it. Quit and
    /// ReturnToMainMenu write to the current slot without flipping.
    /// </summary>
    public int currentSaveSlot = 1;

    public GlobalModifier selectedGlobalMod;
    /// <summary>
    /// Set to true at the end of both SetUpLoadedGame and StartNewGame.
    /// </summary>
    public bool gameHasBeenLoaded;

    [Header("Time Variables")]
    readonly float savePeriod = 30;
    /// <summary>
    /// Buff decay runs about three times a second. Update passes the whole accumulated time, not
    /// this period, to GlobalBuffDecrement.
    /// </summary>
    readonly float tickPeriod = 0.33f;
    /// <summary>
    /// Once a second, Update refreshes the cloud-save text, but only while the settings tab is the
    /// current tab.
    /// </summary>
    readonly float popUpTickPeriod = 1f;
    /// <summary>
    /// Accumulator for popUpTickPeriod. Because it starts at 0.11, the first refresh comes after
    /// about 0.89 s of running time.
    /// </summary>
    public float popUpTickTime = 0.11f;
    readonly float slowTickPeriod = 28.5f; // Slow tick updates player modifiers, checks for day changes
    /// <summary>
    /// Server time resync, resource cap refresh and intervention and faction gains run every 300 s.
    /// This timer advances even while the game is paused.
    /// </summary>
    readonly float checkServerTimeTickPeriod = 300f;

    readonly float cloudSaveTickPeriod = 1500f; // 300f is 5 minutes
    /// <summary>
    /// Starts 16 s short of the 1500 s period, so the first cloud-save check comes after about 16 s
    /// of running time. After that, checks come every 1500 s, which is 25 minutes.
    /// </summary>
    float cloudSaveTickTime = 1484f;

    /// <summary>
    /// Current time in Unix seconds. Start seeds it from DataStorage.TimeStamp, GetServerTime
    /// overwrites it with the server reply or the local UTC clock, and FixedUpdate advances it by
    /// fixedDeltaTime between resyncs.
    /// </summary>
    public double gameEpochTime;
    /// <summary>
    /// Day index as whole days since the Unix epoch. UpdateEpochDay compares it with a fresh value
    /// to detect a rollover.
    /// </summary>
    public int currentEpochDay;

    /// <summary>
    /// Cap used before the fortress is unlocked. Once the fortress is unlocked, UpdateResourceCap
    /// replaces it with a building value times a global multiplier.
    /// </summary>
    public double resourceCap = 10000;

    public TextMeshProUGUI versionText;

    public Player player;

    /// <summary>
    /// Kept in ascending order of particlesRequired. The tooltip and the milestone panel stop at
    /// the first unmet entry, so the order decides which reward is shown as the next one.
    /// </summary>
    public List<ParticleMilestone> particleMilestones = new();
    public List<AchievementGroupData> achievementData = new();

    /// <summary>
    /// Gates the gameplay timers in FixedUpdate. It is false while the offline-progress panel or a
    /// pausing plot box is up, which freezes buff decay, autosave, slow ticks and cloud checks.
    /// </summary>
    public bool gameIsRunning = false;
    /// <summary>
    /// Set by the plot generators and cleared by ClosePlotBox.
    /// </summary>
    public bool plotBoxOpen = false;
    float saveTime = 0;
    /// <summary>
    /// Age of the last autosave, shown in the settings tab. It keeps counting while paused and is
    /// reset only when an autosave is written.
    /// </summary>
    float timeSinceLastAutosave = 0f;
    float tickTime = 0;
    float slowTickTime = 0;
    float checkServerTimeTickTime = 0;

    //This is all the UI groups for script swapping;
    [Header("Canvas Groups")]
    public CanvasGroup currentTab;
    public CanvasGroup overviewGroup;
    public CanvasGroup heroesGroup;
    public CanvasGroup inventoryGroup;
    public CanvasGroup fortressGroup;
    public CanvasGroup exploreGroup;
    public CanvasGroup expeditionGroup;
    public CanvasGroup blessingsGroup;
    public CanvasGroup researchGroup;
    public Transform derpPageGroup; // This has to be a transform because THERE ARE MULTIPLE PAGES AAAAAAAAAAAAAAAArgh
    public CanvasGroup settingsGroup;
    public CanvasGroup blacksmithGroup;
    public CanvasGroup artifactsGroup;
    public CanvasGroup libraryGroup;
    public CanvasGroup gardenGroup;
    public CanvasGroup dojoGroup;
    public CanvasGroup relicGroup;
    public CanvasGroup marketplaceGroup;
    public CanvasGroup factionGroup;
    public CanvasGroup dungeonDiveGroup;

    //Save/Load Info Panel
    //-------------------------------------------------------------------
    public GameObject saveLoadInformationPanel;
    public TextMeshProUGUI saveLocationText;

    //Debug panel
    public GameObject debugPanel;

    // Misc. panels
    public GameObject tavernPanel;
    public GameObject cartographerPanel;
    // ---------------------------------
    // These Are Scripts Managers
    // ---------------------------------
    [Header("Script Links")]
    public HeaderMgr headerMgr;
    public OverviewManager overviewMgr;
    public BestiaryManager bestiaryMgr;
    public HeroManager heroMgr;
    public SkillManager skillMgr;
    public AdventureMgr adventureMgr;
    public MapSelectionManager mapSelectionMgr;
    public ExploreUI exploreUI;
    public Combat combat;
    public FortressMgr fortressMgr;
    public ForemanMgr foremanMgr;
    public ExpeditionManager expeditionMgr;
    public ResearchManager researchMgr;
    public BlessingManager blessingMgr;
    public BlacksmithMgr blacksmithMgr;
    public TooltipPopup tooltipPopup;
    public Tavern tavern;
    public OfflineProgress offlineProgress;
    public FactionManager factionMgr;
    public ArtifactMgr artifactMgr;
    public LibraryMgr libraryMgr;
    public PurchaseManager purchaseMgr;
    public DerpManager derpMgr;
    public SettingsMagr settingsMgr;
    public AlchemyManager alchemyMgr;
    public MarketplaceMgr marketplaceMgr;
    public AchievementManager cheevMgr;
    public ApothecaryManager apothecaryMgr;
    public BazaarMgr bazaarMgr;
    public QuestMgr questMgr;
    public ArmoryMgr armoryMgr;
    public GardenMgr gardenMgr;
    public PresitgeMgr presitgeMgr;
    public DungeonMgr dungeonMgr;
    public DungeonEventMgr dungeonEventMgr;
    public DungeonDiverMgr dungeonDiverMgr;
    public DojoMgr dojoMgr;
    public RelicMgr relicMgr;
    public CloudSave cloudSave;

    [Header("Plot Panel")]
    public GameObject plotPanelPrefab;

    [Header("Popup Stuff")]
    public PopupBox popupBox;
    public GameObject hintBoxPrefab;
    public GameObject ephPopupPrefab;
    public GameObject mainCanvas;


    public MenuButtonController menuController;

    [Header("Databases")]
    public SkillDB skillDB;
    public ItemDB itemDB;

    public Inventory inventoryMgr;
    public InventoryUI inventoryUI;

    [Header("Pre-Built Lists")]
    public List<Intervention> interventions = new();

    [Header("Global Mods")] public List<GlobalModifier> globalMods = new();

    [Header("Offline Progess Panel")]
    public GameObject offlineProgressPanel;
    public TextMeshProUGUI offlineTimeText;
    public TextMeshProUGUI boostTimeText;
    public TextMeshProUGUI borkIndexText;
    public UnityEngine.UI.Button confirmProgressButton;

    [Header("FPS")]
    public TextMeshProUGUI fpsText;

    /// <summary>
    /// Queue of pending popup boxes. Index 0 is the one on display; high-importance messages are
    /// inserted at the front, and the rest are appended.
    /// </summary>
    public List<PopUpMessage> popupMessages = new List<PopUpMessage>();

    [Header("Save/Load Panel")] public bool saveLoadPanelOpen = false;
    public TMP_Text cloudSaveInfoText;
    public UnityEngine.UI.Button cloudSaveButton;
    public UnityEngine.UI.Button downloadSaveButton;
    public TextMeshProUGUI timeSinceSavedText;
    public TextMeshProUGUI backupSaveInputLabel;

    public Fade savedMessage;
    /// <summary>
    /// Set only by Quit. OnApplicationQuit saves only when it is true, so closing the app any other
    /// way skips that save.
    /// </summary>
    private bool onPurposeQuit = false;

    [Header("ParticlePanel")]
    public Transform particlePanel;
    public Transform milestoneBox;
    /// <summary>
    /// Filled in Start from milestoneBox's children. ShowParticleMilestonePanel writes one row per
    /// milestone, so there must be at least as many rows as milestones.
    /// </summary>
    public ParticleMilestoneRow[] particleMilestoneRows;

    [Header("Daily Bonus Panel")]
    public Transform dailyPlayBonusPanel;
    public TMP_Text dailyPlayText;
    public Transform dailyRewardBox;
    /// <summary>
    /// Filled in Awake from dailyRewardBox's children. AdvanceEpochDay fills these slots in order,
    /// one per reward, and hides the rest.
    /// </summary>
    public InventorySlot[] dailyRewardSlots;

    [Header("Patch Notes Panel")]
    public Transform patchNotesPanel;
    public TMP_Text patchTitleText;
    public TMP_Text patchDetailsText;
    public TMP_Text patchNotesText;


    [Header("Cached Stuff")]
    public GameObject upgPointsFader;


    /// <summary>
    /// The player's particles Resource, cached in SetupOnStartUp. ParticleCheck,
    /// UpdateParticleTooltip and the milestone panel read its amount, so they can run only after
    /// that setup.
    /// </summary>
    Resource particles;
    public Sprite empty;

    public void Awake()
    {
        // Checks for the preload scene's object.
        if (GameObject.Find("__App") == null) // the __App game object is used by all webGL builds.  If we don't find it,
                                                   // we need to load the preloader scene.
        {
            SceneManager.LoadScene("_preload");
        }
        
        // Starts the server-time request right away. The reply arrives over later frames, so the
        // load and new-game code in Start works from DataStorage.TimeStamp until GetServerTime
        // replaces it.
        StartCoroutine(GetServerTime());

        // Caps rendering at 40 frames per second. Timers still run on fixedDeltaTime in
        // FixedUpdate.
        Application.targetFrameRate = 40;

        dailyRewardSlots = dailyRewardBox.GetComponentsInChildren<InventorySlot>();

        // Builds the skill database before any manager setup in Start can read it.
        skillDB.BuildSkillDatabase(); 

        //This activates all the canvases so that they can run their OnStart functions
        expeditionGroup.gameObject.SetActive(true);
        heroesGroup.gameObject.SetActive(true);
        inventoryGroup.gameObject.SetActive(true);
        fortressGroup.gameObject.SetActive(true);
        exploreGroup.gameObject.SetActive(true);
        researchGroup.gameObject.SetActive(true);
        overviewGroup.gameObject.SetActive(true);
        settingsGroup.gameObject.SetActive(true);
        blacksmithGroup.gameObject.SetActive(true);
        blessingsGroup.gameObject.SetActive(true);
        dungeonDiveGroup.gameObject.SetActive(true);
        artifactsGroup.gameObject.SetActive(true);
        libraryGroup.gameObject.SetActive(true);
        marketplaceGroup.gameObject.SetActive(true);
        factionGroup.gameObject.SetActive(true);
        gardenGroup.gameObject.SetActive(true);
        dojoGroup.gameObject.SetActive(true);
        relicGroup.gameObject.SetActive(true);

        //Then turn them all off again so no visuals appear until a game has been loaded
        CanvasGroupSwitcher(expeditionGroup, false);
        // Hiding by alpha rather than SetActive keeps the objects active, so their scripts keep
        // running. The overview group is the one activated group not hidden here; ChangeTabs hides
        // it later once it is currentTab and another tab opens.
        CanvasGroupSwitcher(artifactsGroup, false);
        CanvasGroupSwitcher(researchGroup, false);
        CanvasGroupSwitcher(blessingsGroup, false);
        CanvasGroupSwitcher(dungeonDiveGroup, false);
        CanvasGroupSwitcher(blacksmithGroup, false);
        CanvasGroupSwitcher(exploreGroup, false);
        CanvasGroupSwitcher(fortressGroup, false);
        CanvasGroupSwitcher(inventoryGroup, false);
        CanvasGroupSwitcher(heroesGroup, false);
        CanvasGroupSwitcher(settingsGroup, false);
        CanvasGroupSwitcher(libraryGroup, false);
        CanvasGroupSwitcher(marketplaceGroup, false);
        CanvasGroupSwitcher(factionGroup, false);
        CanvasGroupSwitcher(gardenGroup, false);
        CanvasGroupSwitcher(dojoGroup, false);
        CanvasGroupSwitcher(relicGroup, false);
    }

    public void Start()
    {
        // Cloud file listing is only requested for authenticated players. ChangeTabs later checks
        // cloudSaveList.Count when the settings tab opens.
        if (DataStorage.Authenticated)
        {
            cloudSave.GetPlayerFileList();
        }
        versionText.text = "v" + Application.version;
        // Appends the eight fixed intervention entries. It runs once, here, since calling it again
        // would add duplicates to the list.
        BuildInterventionData();
        particleMilestoneRows = milestoneBox.GetComponentsInChildren<ParticleMilestoneRow>();

        // Provisional clock for the load or new-game path below. GetServerTime overwrites it once
        // its web request completes on a later frame.
        gameEpochTime = DataStorage.TimeStamp;

        // A save placed in DataStorage selects the load path; otherwise a new game is built.
        if (DataStorage.Save != null)
        {
            SetUpLoadedGame();
        }
        else
        {
            StartNewGame();
        }
    }

    public void SetupOnStartUp() // This is all the actions the Game Manager needs to run before any other objects need it to set up
    {
        // Needs the player already assigned, so both load paths call this only after setting
        // player.
        UpdateResourceCap();
        headerMgr.SetupOnStartup();
        player.UpdateFrequentlyAccessedGlobalBonuses(this);

        // Caches particles before the milestone list is built, because BuildParticleMilestoneList
        // reads its amount.
        particles = player.GetResource(ResourceType.particles);
        BuildParticleMilestoneList();
    }

    public void FixedUpdate()
    {
        // The clock, play timer, server-check timer and autosave age advance every physics step.
        // The remaining timers below advance only while gameIsRunning.
        gameEpochTime += Time.fixedDeltaTime;
        player.gameTimer += Time.fixedDeltaTime;
        checkServerTimeTickTime += Time.fixedDeltaTime;
        timeSinceLastAutosave += Time.fixedDeltaTime;

        if (gameIsRunning)
        {
            saveTime += Time.fixedDeltaTime;
            tickTime += Time.fixedDeltaTime;
            slowTickTime += Time.fixedDeltaTime;
            popUpTickTime += Time.fixedDeltaTime;
            cloudSaveTickTime += Time.fixedDeltaTime;
        }
    }

    public void Update()
    {
        //Tick
        if (tickTime >= tickPeriod)
        {
            // Passes the whole accumulated time, which can exceed 0.33 s after a long frame, so no
            // decay time is dropped before the timer resets.
            GlobalBuffDecrement(tickTime);
            tickTime = 0;
        }

        if (popUpTickTime >= popUpTickPeriod)
        {
            if (currentTab == settingsGroup)
            {
                // Keeps the last-save and cloud-save countdown text live while the player looks at
                // the settings tab.
                UpdateCloudData();
            }
            popUpTickTime = 0;
        }

        if (saveTime >= savePeriod)
        {
            if (adventureMgr.activeEvent == null) // don't save during combat
            {
                // saveTime is reset only inside this branch. While combat or a disabled autoSave
                // setting blocks the save, saveTime stays above 30, and the save fires on the
                // first frame both conditions allow.
                if (player.settings.IsEnabled(SettingType.autoSave))
                {
                    PopUpMessage("Game Saved");
                    saveTime = 0;

                    // Flips the slot before writing. With slot 1 current, this save goes to slot
                    // 2, leaving slot 1 as the previous autosave.
                    if (currentSaveSlot == 1)
                    {
                        currentSaveSlot = 2;
                    }
                    else
                    {
                        currentSaveSlot = 1;
                    }
                    SaveGame(currentSaveSlot);
                    timeSinceLastAutosave = 0;
                }
            }
        }

        if (slowTickTime >= slowTickPeriod)
        {
            // Runs about every 28.5 s of running time. It refreshes the cached global bonuses
            // first, then the stat modifiers.
            player.UpdateFrequentlyAccessedGlobalBonuses(this);
            player.UpdateStatModifiers(this);

            // Hands over the elapsed slow-tick time, which can be slightly over 28.5 s.
            player.WipeoutTimeTime(slowTickTime);
            // Day rollovers are only detected here and during load, so a new day can show up to
            // one slow tick late.
            UpdateEpochDay();
            slowTickTime = 0;
        }

        if (checkServerTimeTickTime >= checkServerTimeTickPeriod)
        {
            UpdateResourceCap();
            // Passes the real elapsed time, at least 300 s, so intervention points and faction
            // experience scale with the time actually passed.
            player.interventions.GainIP(checkServerTimeTickTime, this);
            factionMgr.GainFactionExp(checkServerTimeTickTime);
            // Resyncs gameEpochTime with the server to correct drift built up from summing
            // fixedDeltaTime.
            StartCoroutine(GetServerTime());

            checkServerTimeTickTime = 0;

            cheevMgr.CheckCheevProgress(1, 0);
        }

        // Uses strict greater-than, unlike the other timers.
        if(cloudSaveTickTime > cloudSaveTickPeriod)
        {
            if (DataStorage.Authenticated)
            {
                cloudSave.GetPlayerFileMetadata(player.username);
                // A non-positive epochModified is treated as no cloud save on record. The timer
                // resets, and the return ends this Update call; this is the last block, so nothing
                // else is skipped.
                if (cloudSave.epochModified <= 0)
                {
                    cloudSaveTickTime = 0;
                    return;
                }
                // Cloud saves open 86400 s, one day, after the last one. For example, a save made
                // 90000 s ago gives 86400 - 90000 = -3600, so the popup below shows.
                double cloudTimeElapsed = gameEpochTime - cloudSave.epochModified;
                double nextCloudSaveTime = 86400 - cloudTimeElapsed;

                if (nextCloudSaveTime < 0)
                {
                    PopUpBox("Cloud Save Ready", "You can now save to the cloud.  Click the settings button in the lower left to do so.  I'll give you 5 platiinum mullets and 1 dragon mullet if you do!", 2, Feature.none);
                    // The button is re-enabled only when no upload is running, so an in-flight
                    // save cannot be started twice from here.
                    if (!cloudSave.saveInProgress)
                    {
                        cloudSave.cloudSaveButton.interactable = true;
                    }
                }
            }
            

            cloudSaveTickTime = 0;
        }

    }

    public void AddInterventions()
    {
        player.interventions.MaxOutInterventions();
    }

    public void AdvanceEpochDay(int newDay)
    {
        // Diagnostic log of the old day, the new day and the last login day.
        print("Current Day: " + currentEpochDay + " New Day: " + newDay + " player last login day: " + player.lastLoginDay);

        //Epoch day is when 0 epoch time starts.  The player's last login day is which day (in epoch days) they last played in
        //That can be used to determine how many days have passed since they played last
        int oldDay = currentEpochDay;

        // Consecutive days extend the streak. With lastLoginDay 100, a new day of 101 raises it,
        // while 103 resets it to 1.
        if (player.lastLoginDay == newDay - 1) //The Login streak is how many consecutive days the player has played in
        {
            player.loginStreak++;
        }
        else
        {
            player.loginStreak = 1;
        }

        // The caller only passes a newDay greater than currentEpochDay, so each new day is counted
        // once.
        player.uniqueDaysPlayed++;
        currentEpochDay = newDay;

        //reset player daily stats here
        player.lastLoginDay = newDay;
        player.metrics.SetMetricValue(MetricType.partyWipesToday, 0);

        if (player.GetFeature(Feature.quests).unlocked) 
            // The Quest List is only generated when the player views the bazaar, so this will prevent the player from missing a day because therre's no quests to do
            // However, it looks like if a player leaves the tab open at the end of the day, there will be no quests in the player's quest list until they access the bazaar
        {

            // oldDay is the previous currentEpochDay. After a load that equals
            // player.lastLoginDay, so the gap includes offline days. For example, oldDay 100 and
            // newDay 104 give 4.
            int daysPassed = currentEpochDay - oldDay;
            
            // get quest modifiers
            GetGlobalModValue(GlobalModTypes.questRarity,true,ModType.mult);
            GetGlobalModValue(GlobalModTypes.questRequirements, true, ModType.mult);

            // Reset daily quests
            player.quester.ResetDailyQuests(this);
            
            // calulates day of the week and day of the month
            DateTimeOffset currentSystemTime = System.DateTimeOffset.FromUnixTimeSeconds((long) gameEpochTime);
            
            // The weekday comes from gameEpochTime read as UTC, with Sunday = 0 through Saturday =
            // 6.
            System.DayOfWeek weekday = currentSystemTime.DayOfWeek;
            int weekdayInt = (int)weekday;

            // checks if it is a new week, week starts sunday.
            if (weekday == System.DayOfWeek.Sunday)
            {
                // Reaching Sunday resets weekly quests directly.
                player.quester.ResetWeeklyQuests(this);
            }
            else if (daysPassed > weekdayInt)
            {
               // A gap longer than the days since Sunday means a Sunday fell inside it. On a
               // Wednesday (3), 4 days passed crosses Sunday and resets; 3 days do not.
               player.quester.ResetWeeklyQuests(this);
            }

            // checks if it is a new month
            if (currentSystemTime.Day == 1)
            {
                // The first of the month resets monthly quests directly.
                player.quester.ResetMonthlyQuests(this);
            }
            else if (daysPassed >= currentSystemTime.Day)
            {
                // A gap at least as long as the day of the month means the 1st fell inside it. On
                // the 3rd, 3 days passed covers the 1st.
                player.quester.ResetMonthlyQuests(this);
            }
            

            // Each rollover counts as one login for quest progress.
            player.quester.ApplyQuestProgress(QuestType.login, 1);
            
            // ChangeTabs clears alert 1 on the quest feature when the marketplace opens with the
            // quests store.
            questMgr.questFeature.AddAlert(1,
                "New quests have been generated since you visited Quester's Fest", 30);
            questMgr.ActivateTab();
        }

        // The panel is shown before its slots and text are filled, all within this call.
        CustomFunctions.ShowObject(dailyPlayBonusPanel.gameObject, 0.5f, player.settings.IsEnabled(SettingType.leanTween));

        // The reward list depends on both the total number of days played and the current streak.
        List<Resource> rewards = CustomFunctions.CalculateDailyRewards(player.uniqueDaysPlayed, player.loginStreak);
        int i = 0; // index for dailyRewardSlots[]
        foreach (Resource res in rewards)
        {
            // Replaces the listed amount with the value GainResource returns, so each slot shows
            // what was actually granted.
            res.amount = player.GainResource(res, this, true);

            dailyRewardSlots[i].gameObject.SetActive(true);
            dailyRewardSlots[i].AddResource(res);

            i++;
        }

        // Continues from the first unused index and hides the leftover slots from any earlier,
        // longer reward list.
        for (; i < dailyRewardSlots.Length; i++)
        {
            dailyRewardSlots[i].gameObject.SetActive(false);
        }

        dailyPlayText.text = "You've played on " + player.uniqueDaysPlayed + " different days\nYou're on a streak of " + player.loginStreak + " day" + CustomFunctions.PluralOrNot(player.loginStreak) + " in a row";
    }

    /// <summary>
    /// Grants fixed large amounts of many resources in one call, including the elite variants, and
    /// announces it with a high-importance general popup.
    /// </summary>
    public void BigMullets()
    {
        player.GainResource(ResourceType.mullets, 100000, this, false, false);
        player.GainResource(ResourceType.mullets5, 1000, this, false, false);
        player.GainResource(ResourceType.mullets6, 100, this, false, false);
        player.GainResource(ResourceType.wood, 10000, this, false, false);
        player.GainResource(ResourceType.ore, 10000, this, false, false);
        player.GainResource(ResourceType.gems, 10000, this, false, false);
        player.GainResource(ResourceType.runestones, 10000, this, false, false);
        player.GainResource(ResourceType.prints, 10000, this, false, false);
        player.GainResource(ResourceType.ooze, 5000, this, false, false);
        player.GainResource(ResourceType.mathFragments, 1000, this, false, false);
        player.GainResource(ResourceType.particles, 100, this, false, false);

        //Add Elite Derps
        player.GainResource(ResourceType.ooze6, 100, this, false, false);
        player.GainResource(ResourceType.wood6, 100, this, false, false);
        player.GainResource(ResourceType.ore6, 100, this, false, false);
        player.GainResource(ResourceType.gems6, 100, this, false, false);
        player.GainResource(ResourceType.runestones6, 100, this, false, false);
        player.GainResource(ResourceType.prints6, 100, this, false, false);

        PopUpBox("You Won the Lotturdry", "BIG MULLETS!  BIG PRIZES!  I LOVE IT!", 3, Feature.none);
    }

    /// <summary>
    /// Only the achievement database is built here. Both load paths call this before any manager's
    /// setup.
    /// </summary>
    public void BuildDatabasesOnStartUp()
    {
        cheevMgr.BuildCheeveDB();
    }

    void BuildInterventionData()
    {
        // A new object is created for each entry. Reusing one object would leave eight list
        // references all pointing at the last values set. Ids 0 to 7 follow list order, and
        // GetIntervention looks entries up by id.
        Intervention data = new Intervention();

        data.id = 0;
        data.name = "No FOMO";
        data.desc = "Resurrect and fully heal all heroes";
        data.cost = 1;
        data.baseDelay = 3;
        interventions.Add(data);

        data = new Intervention();
        data.id = 1;
        data.name = "Definite Defenzor";
        data.desc = "Massively buff all heroes' defense and spirit and apply a barrier to the party";
        data.cost = 1;
        data.baseDelay = 3;
        interventions.Add(data);

        data = new Intervention();
        data.id = 2;
        data.name = "Rain of Death";
        data.desc = "Rain fire onto all enemies, doing massive fire damage and inflicting burn";
        data.cost = 2;
        data.baseDelay = 4;
        interventions.Add(data);

        data = new Intervention();
        data.id = 3;
        data.name = "Evilest Eye";
        data.desc = "Inflict all sorts of negative status effects on all enemies";
        data.cost = 2;
        data.baseDelay = 5;
        interventions.Add(data);

        data = new Intervention();
        data.id = 4;
        data.name = "Instant Pre-Workout";
        data.desc = "Massively buff all heroes' damage and apply haste";
        data.cost = 3;
        data.baseDelay = 6;
        interventions.Add(data);

        data = new Intervention();
        data.id = 5;
        data.name = "Shockwave";
        data.desc = "Stun all enemies, inflicting daze and delaying thier next action by several seconds";
        data.cost = 3;
        data.baseDelay = 7;
        interventions.Add(data);

        data = new Intervention();
        data.id = 6;
        data.name = "Purificationization";
        data.desc = "Heal heroes, apply regen and other positive status effects, and purge all negative status effects";
        data.cost = 4;
        data.baseDelay = 7;
        interventions.Add(data);

        data = new Intervention();
        data.id = 7;
        data.name = "Avatar of Obliteration";
        data.desc = "Totally obliterate all enemies with void damage - any that happen to live will be really messed up";
        data.cost = 5;
        data.baseDelay = 10;
        interventions.Add(data);
    }

    void BuildParticleMilestoneList()
    {
        // Clearing first lets this run on each load without piling up duplicate milestones.
        particleMilestones.Clear();
        // Converts the current particle count to an int by rounding. Each milestone receives that
        // count alongside its threshold.
        int i = Convert.ToInt32(particles.amount);

        // 28 thresholds in ascending order: steps of 100 up to 1000, steps of 250 up to 4000,
        // steps of 500 up to 6500, then 12000.
        particleMilestones.Add(new ParticleMilestone(100, i));
        particleMilestones.Add(new ParticleMilestone(200, i));
        particleMilestones.Add(new ParticleMilestone(300, i));
        particleMilestones.Add(new ParticleMilestone(400, i));
        particleMilestones.Add(new ParticleMilestone(500, i));
        particleMilestones.Add(new ParticleMilestone(600, i));
        particleMilestones.Add(new ParticleMilestone(700, i));
        particleMilestones.Add(new ParticleMilestone(800, i));
        particleMilestones.Add(new ParticleMilestone(900, i));
        particleMilestones.Add(new ParticleMilestone(1000, i));
        particleMilestones.Add(new ParticleMilestone(1250, i));
        particleMilestones.Add(new ParticleMilestone(1500, i));
        particleMilestones.Add(new ParticleMilestone(1750, i));
        particleMilestones.Add(new ParticleMilestone(2000, i));
        particleMilestones.Add(new ParticleMilestone(2250, i));
        particleMilestones.Add(new ParticleMilestone(2500, i));
        particleMilestones.Add(new ParticleMilestone(2750, i));
        particleMilestones.Add(new ParticleMilestone(3000, i));
        particleMilestones.Add(new ParticleMilestone(3250, i));
        particleMilestones.Add(new ParticleMilestone(3500, i));
        particleMilestones.Add(new ParticleMilestone(3750, i));
        particleMilestones.Add(new ParticleMilestone(4000, i));
        particleMilestones.Add(new ParticleMilestone(4500, i));
        particleMilestones.Add(new ParticleMilestone(5000, i));
        particleMilestones.Add(new ParticleMilestone(5500, i));
        particleMilestones.Add(new ParticleMilestone(6000, i));
        particleMilestones.Add(new ParticleMilestone(6500, i));
        particleMilestones.Add(new ParticleMilestone(12000, i));
        // Refreshes the tooltip now that the list is rebuilt, so it names the next unmet
        // milestone.
        UpdateParticleTooltip();
    }

    /// <summary>
    /// Shows or hides a group through alpha, interactable and blocksRaycasts only. The GameObject
    /// stays active either way.
    /// </summary>
    public void CanvasGroupSwitcher(CanvasGroup canvas, bool TurnOn)
    {
        if (TurnOn)
        {
            canvas.alpha = 1;
            canvas.interactable = true;
            canvas.blocksRaycasts = true;
        }
        else
        {
            canvas.alpha = 0;
            canvas.interactable = false;
            canvas.blocksRaycasts = false;
        }
    }

    public void ChangeTabs(CanvasGroup newTab) // Turns off one canvas group and turns on new one.
    {

        // currentTab still holds the tab being left until the last line, so every currentTab test
        // below compares against the previous tab. It can be null before the first tab change.
        if (currentTab != null)
        {
            CanvasGroupSwitcher(currentTab, false);
        }
        CanvasGroupSwitcher(newTab, true);

        // Hide stuff that displays on top of window
        if (derpMgr.currentPage != null) derpMgr.HideDerpPanel(); // if a derpMgr page is open, close that panel
        // Runs on every tab change, including reselecting the current tab.
        menuController.SlideInMenu();

        //Turn Off old tab
        if(newTab != marketplaceGroup && currentTab == marketplaceGroup)
        {
            // A tab's manager is deactivated only when leaving that tab for a different one;
            // reselecting the same tab skips this. The chain stops at the first match, which is
            // enough because only one tab is being left.
            marketplaceMgr.DeactivateTab();
        }
        else if(newTab != blacksmithGroup && currentTab == blacksmithGroup)
        {
            blacksmithMgr.DeactivateTab();
        }
        else if(newTab != artifactsGroup && currentTab == artifactsGroup)
        {
            artifactMgr.DeactivateTab();
        }
        else if(newTab != expeditionGroup && currentTab == expeditionGroup)
        {
            expeditionMgr.DeactivateTab();
        }
        else if (newTab != researchGroup && currentTab == researchGroup)
        {
            researchMgr.DeactivateTab();
        }
        else if (newTab != dungeonDiveGroup && currentTab == dungeonDiveGroup)
        {
            dungeonDiverMgr.DeactivateTab();
        }
        else if (newTab != gardenGroup && currentTab == gardenGroup)
        {
            gardenMgr.DeactivateTab();
        }
        else if (newTab != dojoGroup && currentTab == dojoGroup)
        {
            dojoMgr.DeactivateTab();
        }

        // Opening explore outside a map marks the map selection window open. Any other tab marks
        // it closed; reselecting explore inside a map leaves the flag as it is.
        if (newTab == exploreGroup && !adventureMgr.inMap)
        {
            mapSelectionMgr.mapSelectionWindowOpen = true;
        }
        else if (newTab != exploreGroup)
        {
            mapSelectionMgr.mapSelectionWindowOpen = false;
        }

        // Closes overlay panels that draw above the tab content.
        if (bestiaryMgr.isOpen)
        {
            bestiaryMgr.HideBeastiaryPanel();
        }

        if (fortressMgr.cartographer.isOpen)
        {
            fortressMgr.cartographer.CloseCartographerWindow(false);
        }

        if (tavern.isOpen)
        {
            tavern.CloseTavernPanel(false);
        }

        if (newTab == fortressGroup)
        {
            // Switching to the fortress activates it. Reselecting it instead hides the foreman
            // panel and closes the tavern.
            if (currentTab != fortressGroup)
            {
                fortressMgr.ActivateTab();
            }
            else
            {
                fortressMgr.HideForemanPanel();
                if (tavern.isOpen)
                {
                    tavern.CloseTavernPanel(false);
                }
            }
        }
        else if (newTab == marketplaceGroup)
        {
            // Reselecting the marketplace closes any open store before alerts are cleared and the
            // window reactivates.
            if(currentTab == marketplaceGroup)
            {
                marketplaceMgr.CloseAllStores();
            }

            // Clears the alert matching the store left open: quests clears 1, bazaar clears 1 in
            // trade mode or 2 in purchase mode, and apothecary clears 4, plus 3 in purchase mode.
            if(marketplaceMgr.openStore == Feature.quests)
            {
                questMgr.questFeature.ClearAlert(1);
            }
            else if(marketplaceMgr.openStore == Feature.bazaar)
            {
                if(bazaarMgr.bazaarMode == BazaarMode.trade)
                {
                    bazaarMgr.bazaarFeature.ClearAlert(1);
                }
                else if(bazaarMgr.bazaarMode == BazaarMode.purchase)
                {
                    bazaarMgr.bazaarFeature.ClearAlert(2);
                }
            }
            else if(marketplaceMgr.openStore == Feature.apothecary)
            {
                apothecaryMgr.apothecaryFeature.ClearAlert(4);
                if(apothecaryMgr.apothecaryMode == ApothecaryMode.purchase)
                {
                    apothecaryMgr.apothecaryFeature.ClearAlert(3);
                }
            }

            marketplaceMgr.ActivateWindow();
        }        
        else if(newTab == factionGroup)
        {
            factionMgr.ShowFactionPanel();
        }
        else if (newTab == blacksmithGroup)
        {
            blacksmithMgr.ActivateTab();
        }
        else if (newTab == heroesGroup)
        {
            if (currentTab == heroesGroup)
            {
                heroMgr.CloseHeroDetails(true);
            }

            heroMgr.ActivateScreen();
        }
        else if (newTab == overviewGroup)
        {
            overviewMgr.ActivateTab();
        }
        else if (newTab == exploreGroup && currentTab != exploreGroup)
        {
            // Reselecting explore runs no activation, because no later branch matches it.
            adventureMgr.ActivateScreen();
        }
        else if (newTab == inventoryGroup)
        {
            inventoryMgr.ActivateTab();
        }
        else if(newTab == artifactsGroup)
        {
            artifactMgr.ActivateTab();
        }
        else if (newTab == expeditionGroup)
        {
            expeditionMgr.ActivateTab();
        }
        else if (newTab == researchGroup)
        {
            researchMgr.ActivateTab();
        }
        else if (newTab == dungeonDiveGroup)
        {
            dungeonDiverMgr.ActivateTab();
        }
        else if (newTab == gardenGroup)
        {
            gardenMgr.ActivateTab();
        }
        else if (newTab == libraryGroup)
        {
            libraryMgr.ActivateTab();
        }
        else if (newTab == dojoGroup)
        {
            dojoMgr.ActivateTab();
        }
        else if (newTab == blessingsGroup)
        {
            blessingMgr.ActivateTab();
        }
        else if (newTab == relicGroup)
        {
            relicMgr.ActivateTab();
        }
        else if (newTab == settingsGroup)
        {
            if (DataStorage.Authenticated)
            {
                // Authenticated players with cloud files get the button disabled when metadata
                // comes back. UpdateCloudData enables it again once a day has passed since the
                // last cloud save.
                if (cloudSave.cloudSaveList.Count > 0)
                {

                    if (cloudSave.GetPlayerFileMetadata(player.username) != null)
                    {
                        cloudSaveButton.interactable = false;
                    }
                }
                else
                {
                    cloudSaveButton.GetComponentInChildren<TMP_Text>().text = "Save to cloud";
                    cloudSaveButton.interactable = true;
                }
            }
            else
            {
                // Unauthenticated players always get a disabled button and a login hint.
                cloudSaveButton.interactable = false;
                cloudSaveButton.GetComponentInChildren<TMP_Text>().text = "Save to cloud";
                cloudSaveInfoText.text = "You must be logged in to cloud save.  If you wish to log in, return to the main menu to do so.";
            }

            // The settings tab switches to its own music track at the player's volume.
            BGMcontroller.Instance.SwapMusic(AudioTrack.settings, player.settings.audioVolume);
        }
        // Recorded last so the branches above could test the previous tab.
        currentTab = newTab;
    }

    public void CloseOfflineProgress()
    {
        CustomFunctions.HideObject(offlineProgressPanel, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
        // Resumes the timers that SetUpLoadedGame leaves paused at the end of loading.
        gameIsRunning = true;
        PopUpMessage("Game loaded successfully!");
    }

    public void ClosePlotBox(PlotPanel plotBox)
    {
        CustomFunctions.HideObject(plotBox.gameObject, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
        // The panel is hidden first, then its own destroy countdown removes it.
        plotBox.StartDestroyCountDown();
        // Resumes the game whether or not the plot box paused it.
        gameIsRunning = true;
        plotBoxOpen = false;
    }

    public Save CreateSaveGame()
    {
        Save save = new Save();

        save.player = player;

        // Convert.ToInt32 rounds to the nearest whole second, so 1700000000.6 becomes 1700000001.
        save.saveEpochTime = Convert.ToInt32(gameEpochTime);

        save.versionNumber = Application.version;

        // Raises highestSaveEpochTime when the new save time is larger. SetUpLoadedGame compares
        // the clock against it to catch clocks set backwards.
        if (save.saveEpochTime > save.highestSaveEpochTime)
        {
            save.highestSaveEpochTime = save.saveEpochTime;
        }

        return save;
    }

    public void DebugTeleportToEndOfWave()
    {
        // Sets the remaining wave effort to 5 and empties the wave's event list.
        adventureMgr.curMap.waveEffortLeft = 5; // Ends a map wave
        adventureMgr.curMap.waveEvents.Clear();
    }

    public void GainRandomEquipment()
    {
        Item newEquip = null;
        // The item level is a random number from 1 to the map level of the highest completed
        // overworld.
        newEquip = new Equipment(inventoryMgr.GetRandomEquipment(50, 50).id, this, CustomFunctions.GetRandomNumber(1, player.maps.GetHighestCompletedOverworld().mapLevel), 0);
        inventoryMgr.GainItem(newEquip, false, Feature.apothecary);
    }

    /// <summary>
    /// Generates EPH popup.
    /// </summary>
    /// <param name="parent">The transform of the popup's parent. Typical is mainCanvas.transform</param>
    /// <param name="message">The message to display in the ephemeral popup.<seealso cref="Fade.fadingText"/></param>
    /// <param name="offsetX">Optional: The x offset of the popup message.<seealso cref="Vector3.x"/></param>
    /// <param name="offsetY">Optional: The y offset of the popup message.<seealso cref="Vector3.y"/></param>
    /// <param name="delay">Optional: Delay before popup message starts fading.<seealso cref="Fade.StartFade(GameManager, bool, FadeMode, float, float)"/></param>
    /// <param name="fadeTime">Optional: Time taken to fade the popup message.<seealso cref="Fade.StartFade(GameManager, bool, FadeMode, float, float)"/></param>
    /// <param name="image">Optional: Image of resource when awarding resources.<seealso cref="Fade.extraFadingImages"/></param>
    public void GenerateEphPopup(Transform parent, string message, float offsetX = 0, float offsetY = 0, float delay = 0,
        float fadeTime = 2, Sprite image = null)
    {
        // Spawned at the origin, then reparented and repositioned in local space below.
        Vector3 spawnSpot = new Vector3(0, 0, 1);
        GameObject popGO = Instantiate(ephPopupPrefab, spawnSpot, Quaternion.identity);

        // Passing false keeps local values, so the coordinates set below are relative to the
        // parent.
        popGO.transform.SetParent(parent, false);

        // set delay and fade time
        Fade popFade = popGO.GetComponent<Fade>();
        // Starts the fade and float-up with the given delay and fade time.
        popFade.StartFade(this, true, FadeMode.none, delay, fadeTime);

        popFade.fadingText.text = message;
        popFade.floatUp = 5;
        // Index 1 of extraFadingImages holds the resource icon; it is only replaced when an image
        // is given.
        if (image != null) popFade.extraFadingImages[1].sprite = image;

        spawnSpot = popGO.transform.localPosition;
        // Positions the popup relative to a fixed base of (150, 30). For example, offsetX -50 and
        // offsetY 20 place it at (100, 50).
        spawnSpot.x = 150 + offsetX;
        spawnSpot.y = 30 + offsetY;
        popGO.transform.localPosition = spawnSpot;
    }

    public GameObject GenerateFadingObject(GameObject prefab, Transform parent, float x_coord, float y_coord,
        float delay = 3, float time = 2)
    {
        Vector3 spawnSpot = new Vector3(0, 0, 1);
        GameObject popGO = Instantiate(prefab, spawnSpot, Quaternion.identity);

        popGO.transform.SetParent(parent, false);

        // set delay and fade time
        Fade popFade = popGO.GetComponent<Fade>();
        // Defaults to 3 s before fading and 2 s of fading. The object is returned so the caller
        // can fill in its contents.
        popFade.StartFade(this, true, FadeMode.none, delay, time);

        spawnSpot = popGO.transform.localPosition;
        spawnSpot.x = x_coord;
        spawnSpot.y = y_coord;
        popGO.transform.localPosition = spawnSpot;

        return popGO;
    }

    public void GenerateHintBox(ArrowDirection dir, float x_coord, float y_coord, string message,
        string arrowMessage = "", int nextHint = 0)
    {
        // No hint box is created at all when the hints setting is off, so chained hints stop too.
        if (!player.settings.GetSetting(SettingType.hints).value) return;

        Vector3 spawnSpot = new Vector3(0, 0, 1);
        GameObject popGO = Instantiate(hintBoxPrefab, spawnSpot, Quaternion.identity);

        popGO.transform.SetParent(mainCanvas.transform, false);

        HintBox hintBox = popGO.GetComponent<HintBox>();

        // An empty arrowMessage falls back to the default arrow text.
        if (arrowMessage == "") hintBox.SetArrows(dir, "Click\nHere");
        else hintBox.SetArrows(dir, arrowMessage);

        hintBox.PositionBox(x_coord, y_coord);
        hintBox.SetText(message);
        // A positive nextHint wires up the follow-up hint; 0 means none.
        if (nextHint > 0) hintBox.SetupNextHint(this, nextHint);
    }

    public void GenerateArtifactPlot(ArtifactData artData, string quote)
    {
        // Marks a plot box as open and stops the roamer. Unlike GeneratePlotBox, this never clears
        // gameIsRunning; ClosePlotBox sets it true afterwards anyway.
        plotBoxOpen = true;
        adventureMgr.roamer.StopRoamer();
        Vector3 spawnSpot = new Vector3(0, 0, 1);
        GameObject popGO = Instantiate(plotPanelPrefab, spawnSpot, Quaternion.identity);

        popGO.transform.SetParent(mainCanvas.transform, false);
        PlotPanel plotPoint = popGO.GetComponent<PlotPanel>();

        plotPoint.DusplayArtifactPlot(this, artData, quote);
        CustomFunctions.ShowObject(plotPoint.gameObject, 0.4f, player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// generates plot box
    /// </summary>
    /// <param name="plot"></param>
    /// <param name="pause"></param>
    /// <param name="review"></param>
    /// <param name="awardParticle"></param>
    public void GeneratePlotBox(int plot, bool pause = true, bool review = false, bool awardParticle = true)
    {
        plotBoxOpen = true;
        adventureMgr.roamer.StopRoamer();

        // Review mode only redisplays the plot. It does not complete the plot point, pause the
        // game or award a particle.
        if (!review)
        {
            player.GetPlotProgress(plot).CompletePlotPoint();

            if (pause)
            {
                gameIsRunning = false;
            }

            if (awardParticle)
            {
                // Awards one particle, which counts toward the particle milestones.
                player.GainResource(ResourceType.particles, 1, this, false, false);
            }
        }

        PlotPoint newPlot = new();
        newPlot.GeneratePlotPointDetails(plot);

        Vector3 spawnSpot = new Vector3(0, 0, 1);
        GameObject popGO = Instantiate(plotPanelPrefab, spawnSpot, Quaternion.identity);

        popGO.transform.SetParent(mainCanvas.transform, false);
        PlotPanel plotPoint = popGO.GetComponent<PlotPanel>();

        plotPoint.DisplayPlot(newPlot, this);
        
        float animationDuration = 0.4f;
        // Plot 0 is the one StartNewGame opens with. It is shown with no animation delay.
        if (plot == 0)
        {
            animationDuration = 0; // in the rare case that you keep animations on, but skip the plot there's no reason to wait.
        }
        
        CustomFunctions.ShowObject(plotPoint.gameObject, animationDuration, player.settings.IsEnabled(SettingType.leanTween));
    }

    public AchievementGroupData GetAchievementData(int id)
    {
        // List.Find returns null when no group has that id.
        return achievementData.Find(data => data.groupId == id);
    }

    public Intervention GetIntervention(int interventionID)
    {
        // Returns null for an unknown id. Ids 0 to 7 exist once BuildInterventionData has run.
        return interventions.Find(interv => interv.id == interventionID);
    }

    IEnumerator GetServerTime()
    {
        string getString = "https://www.idlegame.example/play/epochTime.php";

        UnityWebRequest webReq = UnityWebRequest.Get(getString);
        // Gives up after 8 s. A failed or timed-out request leaves text that does not parse, which
        // falls through to local UTC.
        webReq.timeout = 8;
        yield return webReq.SendWebRequest();




        // Parses with the invariant culture so the decimal point is read the same under any system
        // locale. Leading whitespace is allowed.
        if (double.TryParse(webReq.downloadHandler.text, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double time))
        {
            gameEpochTime = time;
        }
        else
        {
            gameEpochTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        // Readings under 30 are rejected as invalid and replaced with the local UTC clock.
        if (gameEpochTime < 30)
        {
            gameEpochTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Debug.Log("Try Parse returned 0 or some such, using local time: " + gameEpochTime);
        }
    }

    public double GetGlobalModValue(GlobalModTypes mod, bool update = true, ModType modType = ModType.mult)
    {
        // A missing modifier is created and added on first request, so every later lookup of the
        // same type finds it.
        GlobalModifier globalMod = globalMods.Find(mods => mods.modifier == mod);

        if (globalMod == null)
        {
            globalMod = new GlobalModifier(mod);
            globalMods.Add(globalMod);
        }

        // ModType.mult returns the multiplier value; any other ModType returns the additive value.
        if (modType == ModType.mult)
        {
            return globalMod.GetMultValue(update, this);
        }
        else
        {
            return globalMod.GetAddValue(update, this);
        }
    }

    /// <summary>
    /// Makes the global buffs not decrease during the map run
    /// </summary>
    /// <param name="duration"></param>
    public void GlobalBuffDecrement(float duration)
    {
        // Outside combat, on dungeon, tunnel and trial maps, buffs decay 60 times slower. For
        // example, a 0.33 s tick counts as 0.0055 s.
        if(!combat.inCombat)
        {
            //preventing abused buffs
            if(adventureMgr.curMap != null)
            {
                if(adventureMgr.curMap.mapType == MapType.dungeon || adventureMgr.curMap.mapType == MapType.tunnel || adventureMgr.curMap.mapType == MapType.trial)
                {
                    duration = duration / 60;
                }
            }
        }

        Buff buffToSpend = null;
        foreach (Buff b in player.globalHeroBuffs)
        {
            b.DecrementTime(duration);
            // A buff counts as spent only when both its time and its remaining battles are at or
            // below zero.
            if (b.buffDuration <= 0 && b.battlesRemaining <= 0) buffToSpend = b;
        }
        // Removal happens after the loop, since changing the list during foreach would throw. Only
        // the last spent buff found is removed per call; any others go on later ticks.
        if (buffToSpend != null) player.globalHeroBuffs.Remove(buffToSpend);
        buffToSpend = null;

        foreach (Buff b in player.globalEnemyBuffs)
        {
            b.DecrementTime(duration);
            if (b.buffDuration <= 0 &&  b.battlesRemaining <= 0) buffToSpend = b;
        }
        if (buffToSpend != null) player.globalEnemyBuffs.Remove(buffToSpend);
    }

    /// <summary>
    /// Cuts all construction times left in half on all buildings
    /// </summary>
    public void HalveConstructionTimeLeft()
    {
        foreach (Building build in player.fortress.buildings)
        {
            // Only buildings with currentlyUpgrading of zero or more are affected. For example,
            // 600 s left becomes 300.
            if (build.currentlyUpgrading >= 0)
            {
                build.buildTimeToGo /= 2;
            }
        }
    }

    public void HideDailyRewardPanel()
    {
        CustomFunctions.HideObject(dailyPlayBonusPanel.gameObject, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
    }

    public void HideDebugPanel()
    {
        CustomFunctions.HideObject(debugPanel, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
    }

    public void HideParticleMilestonePanel()
    {
        CustomFunctions.HideObject(particlePanel.gameObject, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
    }

    public void HidePatchNotes()
    {
        CustomFunctions.HideObject(patchNotesPanel.gameObject, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
    }

    public void HideSaveLoadInfoPanel()
    {
        // Hides at once with no tween, then deactivates the panel that ShowSaveLoadInfoPanel
        // activated.
        CustomFunctions.HideObject(saveLoadInformationPanel, 0,false);
        saveLoadInformationPanel.SetActive(false);
        saveLoadPanelOpen = false;
    }

    /// <summary>
    /// Gives X mins of offline progress
    /// </summary>
    /// <param name="duration">number of seconds of offline progress to simulate</param>
    public void InstantOfflineProgress(float duration)
    {
        // Opens the offline-progress panel, then runs the offline calculation for the given number
        // of seconds.
        CustomFunctions.ShowObject(offlineProgressPanel, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
        offlineProgress.CalculateOfflineProgress(duration, true);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }

    public void ParticleCheck()
    {
        foreach (ParticleMilestone milestone in particleMilestones)
        {
            // Fires once per milestone: the reached flag stops a repeat on later checks. Several
            // thresholds crossed at once each queue their own popup.
            if (milestone.particlesRequired <= particles.amount && !milestone.reached)
            {
                PopUpBox("Particle Milestone Reached", "You reached " + milestone.particlesRequired + " particles!  " + milestone.awardMsg, 3, Feature.none, "Icons/Resources/particles");
                milestone.reached = true;
                // Intervention milestones raise the intervention point maximum immediately.
                if (milestone.bonusType == GlobalModTypes.intervention)
                {
                    player.interventions.UpdateMaxIP(this);
                }
            }
        }
        UpdateParticleTooltip();
    }

    /// <summary>
    /// Displays a popup message.
    /// </summary>
    /// <param name="title">title of popup that shows on popup panel</param>
    /// <param name="message">message of popup panel that shows on popup panel.</param>
    /// <param name="importance">1 - low, 2 - medium, 3 - high [use default if unsure]</param>
    /// <param name="source">title bar message to show on the notification panel</param>
    /// <param name="customImage">accepts icon path and file name, if customSprite is null</param>
    /// <param name="customSprite">if this sprite is defined, then use this/// </param>
    public void PopUpBox(string title, string message, int importance = 3, Feature source = Feature.none,
        string customImage = "Icons/UI/exclamation", Sprite customSprite = null)
    {
        //are low popups on?
        if (importance <= 1 && !player.settings.IsEnabled(SettingType.lowPopups)) return;
        // Importance 1 or less needs lowPopups and 2 needs medPopups. Importance 3 and above
        // passes this step.
        if (importance == 2 && !player.settings.IsEnabled(SettingType.medPopups)) return;

        // is this category's popups enabled?
        switch (source)
        {
            // Each source feature has its own popup toggle. Features without a case here are not
            // filtered.
            case Feature.none:
                if (!player.settings.IsEnabled(SettingType.generalPopup)) return;
                break;
            case Feature.adventure:
                if (!player.settings.IsEnabled(SettingType.adventurePopup)) return;
                break;
            case Feature.inventory:
                if (!player.settings.IsEnabled(SettingType.inventoryPopup)) return;
                break;
            case Feature.tavern:
                if (!player.settings.IsEnabled(SettingType.tavernPopup)) return;
                break;
            case Feature.factions:
                if (!player.settings.IsEnabled(SettingType.factionPopup)) return;
                break;
            case Feature.fortress:
                if (!player.settings.IsEnabled(SettingType.fortressPopup)) return;
                break;
            case Feature.quests:
                if (!player.settings.IsEnabled(SettingType.questPopup)) return;
                break;
            case Feature.achievements:
                if (!player.settings.IsEnabled(SettingType.cheevPopup)) return;
                break;
            case Feature.armory:
                if (!player.settings.IsEnabled(SettingType.armoryPopup)) return;
                break;
            case Feature.alchemy:
                if (!player.settings.IsEnabled(SettingType.alchemyPopup)) return;
                break;
            case Feature.apothecary:
                if (!player.settings.IsEnabled(SettingType.apothecaryPopup)) return;
                break;
            case Feature.bazaar:
                if (!player.settings.IsEnabled(SettingType.bazaarPopup)) return;
                break;
            case Feature.blacksmith:
                if (!player.settings.IsEnabled(SettingType.blacksmithPopup)) return;
                break;
            case Feature.artifacts:
                if (!player.settings.IsEnabled(SettingType.artifactPopup)) return;
                break;
            case Feature.expedition:
                if (!player.settings.IsEnabled(SettingType.expedPopup)) return;
                break;
            case Feature.research:
                if (!player.settings.IsEnabled(SettingType.researchPopup)) return;
                break;
            case Feature.blessings:
                if (!player.settings.IsEnabled(SettingType.blessingPopup)) return;
                break;
            case Feature.dungeonDiving:
                if (!player.settings.IsEnabled(SettingType.divingPopup)) return;
                break;
            case Feature.library:
                if (!player.settings.IsEnabled(SettingType.libraryPopup)) return;
                break;
            case Feature.garden:
                if (!player.settings.IsEnabled(SettingType.gardenPopup)) return;
                break;
            case Feature.dojo:
                if (!player.settings.IsEnabled(SettingType.dojoPopup)) return;
                break;
            case Feature.relics:
                if (!player.settings.IsEnabled(SettingType.relicsPopup)) return;
                break;
        }

        // A message with the same text as one already queued is dropped, even if its title
        // differs.
        foreach (PopUpMessage m in popupMessages)
        {
            if (message == m.message)
            {
                return;
            }
        }

        PopUpMessage newMessage = new PopUpMessage(title, message, importance, customImage, customSprite);

        if (importance >= 3)
        {
            // High-importance messages jump to the front of the queue and are displayed at once.
            popupMessages.Insert(0, newMessage);
            popupBox.DisplayNextPopup(popupMessages[0]);
        }
        else
        {
            popupMessages.Add(newMessage);
        }

        //add to the save list at bottom of the Notification panel
        overviewMgr.savedPopUpList.Add(newMessage.message);
        if (overviewMgr.savedPopUpList.Count > 20)   // 20 is the save list limit
        {
            // Keeps the notification history at 20 entries by dropping the oldest.
            overviewMgr.savedPopUpList.Remove(overviewMgr.savedPopUpList[0]);
        }

        // A single queued message means the box was empty, so it opens. Otherwise the open box
        // only updates its dismiss button.
        if (popupMessages.Count == 1)
        {
            popupBox.ShowBox();
        }
        else
        {
            popupBox.UpdateDismissButton();
        }
    }

    public void PopUpMessage(string message)
    {
        // Reuses the one savedMessage fader, so a new message replaces any text still fading.
        savedMessage.fadingText.text = message;
        Color newColor = savedMessage.fadingText.color;
        // Restores full opacity before fading starts again.
        newColor.a = 1;
        savedMessage.fadingText.color = newColor;
        savedMessage.fading = true;
    }

    public void Quit()
    {
        onPurposeQuit = true;
        Application.Quit();
    }

    private void OnApplicationQuit()
    {
        // Only a quit through Quit saves here.
        if (!onPurposeQuit)
        {
            return;
        }

        if (adventureMgr.curMap != null && adventureMgr.activeEvent != null)
        {
            // Quitting during a map event adds 10 to the current wave's remaining effort before
            // the save is written.
            adventureMgr.curMap.waveEffortLeft += 10;
        }

        SaveGame(currentSaveSlot);
    }

    public void ResetHints()
    {
        foreach (Hint hint in player.hints)
        {
            hint.completed = false;
        }

        player.GetHint(120).CompleteHint(); // restore 'dismiss settings hints - off'
    }

    public void ReturnToMainMenu()
    {
        SaveGame(currentSaveSlot);
        // Clears the stored save so a later Start here takes the new-game branch unless
        // DataStorage.Save is set again.
        DataStorage.Save = null;
        // Loads the scene at build index 1 right after saving.
        SceneManager.LoadScene(1);
    }

    public void SaveBackup()
    {
        string backupLabel = backupSaveInputLabel.text;

        // An empty label falls back to the current epoch time, so each unlabeled backup gets its
        // own file name.
        if (backupLabel == "")
        {
            backupLabel = gameEpochTime.ToString();
        }

        Save save = CreateSaveGame();

        // Writes under the key "auto" to the player's backup folder, named after the label.
        ES3.Save("auto", save, player.username + "/backup/" + backupLabel + ".sav");
        GenerateEphPopup(mainCanvas.transform, "Backup save created!");
    }

    public void SaveGame(int slot)
    {
        Save save = CreateSaveGame();

        // Writes under the key "auto" to a per-username file numbered by slot, so slots 1 and 2
        // are separate files.
        ES3.Save("auto", save, player.username + "/ATI_save_" + slot + ".sav");
    }

    public void SaveGameWebGL()
    {
        Save save = CreateSaveGame();

        // Always writes slot 1 under persistentDataPath, then syncs the files.
        ES3.Save("auto", save, Application.persistentDataPath + "/ATI/ATI_save_1.sav");

        SaveLoadController.SyncFiles();
    }

    public void SetUpLoadedGame()
    {

        Save loadedSave = DataStorage.Save;

        // Set before the null check. The end of this method sets it false again so the offline
        // panel can pause the game.
        gameIsRunning = true;

        if(loadedSave == null) // this error came up the dev of a test build, looks like the temp sabe they were using overrode thier current save.
        {
            SaveLoadController.PlatformSafeMessage("Something is wrong with that save!");
            return;
        }

        player = null;
        // From here on, player is the loaded object that every later setup step reads.
        player = loadedSave.player;


        double gameGap;

        // A save time of zero or less falls back to a gap of 1 s.
        if (loadedSave.saveEpochTime > 0)
        {
            if (gameEpochTime < loadedSave.highestSaveEpochTime)
            { 
                //Lame!  Player turned the clock back! - need to cut off any offline progress
                gameGap = 0;
            }
            else
            {
                // Normal case: for a save at 1000000 and a clock of 1003600, the gap is 3600 s.
                gameGap = gameEpochTime - loadedSave.saveEpochTime;
            }
        }
        else
        {
            gameGap = 1;
        }

        // Gaps under 1 s become 1. Gaps over 100000000 s are treated as bogus and become 5.
        if (gameGap < 1) //just in case on a reload
        {
            gameGap = 1;
        }
        else if (gameGap > 100000000)
        {
            gameGap = 5;
        }

        // Play time includes the offline gap.
        player.gameTimer += (float) gameGap; // update the play time timer

        //Stores current time gap for later recall
        float fullDuration = 0;
        float newDuration = 0;

        string displayRealTime;
        string displayEffectiveTime;

        // When skipping is requested, no offline duration or boost is computed and both stay 0.
        if (!DataStorage.SkipOfflineTime)
        {
            // Converts the real gap into effective offline time based on the highest completed
            // overworld level.
            fullDuration = CustomFunctions.GetEffectiveDuration((float) gameGap, player.maps.GetHighestCompletedOverworldLevel());
            displayRealTime = DisplayConversions.FormatTime_D_H_M_S((float) gameGap, 2);
            displayEffectiveTime = DisplayConversions.FormatTime_D_H_M_S(fullDuration, 2);
            // Adventure boost time is a tenth of the effective duration. For example, 3600 s of
            // effective time gives 360 s of boost.
            newDuration = fullDuration / 10;
            string newDurationText = DisplayConversions.FormatTime_D_H_M_S(newDuration, 2);
            offlineTimeText.text = "You were offline for " + displayRealTime + " -- awarded " + displayEffectiveTime + " offline progress";
            boostTimeText.text = "+" + newDurationText + " adventure boost time"; 
        }
        else
        {
            offlineTimeText.text = "Offline time was skipped - no progress was made";
            boostTimeText.text = "";
        }

        // The panel opens here, and CloseOfflineProgress resumes the game when it is dismissed.
        offlineProgressPanel.SetActive(true);

        // Starts from the last login day, so UpdateEpochDay at the end of this method grants any
        // day rollovers missed while offline.
        currentEpochDay = player.lastLoginDay;

        // Each step writes a marker to this text, so a load that stops partway shows the last step
        // reached.
        borkIndexText.text = "1";

        // Splits the saved version at dots. VersionUpdateFixes reads the second and third parts.
        string[] version = loadedSave.versionNumber.Split(".");
        // Repairs to the loaded player run before any manager setup reads its data.
        VersionUpdateFixes(version);

        borkIndexText.text = "2";

        player.settings.GainExploreBoostTime(newDuration);

        borkIndexText.text = "3";

        BuildDatabasesOnStartUp();

        borkIndexText.text = "4";

        factionMgr.LoadFactionOnStartup();

        borkIndexText.text = "4a";

        player.CheckForNewThingsOnLoad(this);

        borkIndexText.text = "5";
        SetupOnStartUp(); //player stuff

        borkIndexText.text = "6";
        // Building slots are initialized before the menu unlocks and manager setups that follow.
        foreach (BuildingSlot val in fortressMgr.buildingSlots)
        {
            val.InitializeBuilding();
        }

        menuController.CheckButtonUnlocks();

        borkIndexText.text = "27a";
        settingsMgr.SetupOnStartup();
        overviewMgr.SetupOnStartup();

        borkIndexText.text = "6a";
        // Skill setup only runs when skills are unlocked.
        if (player.IsUnlocked(Unlocks.skills))
        {
            skillMgr.SetupOnStartup();
        }

        borkIndexText.text = "6b";
        heroMgr.SetUpOnStartup();

        borkIndexText.text = "7";

        // A save made during a trial restores the pre-trial state before the adventure setup runs.
        if (player.maps.curMapType == MapType.trial)
        {
            presitgeMgr.RestoreAfterTrail();
        }

        borkIndexText.text = "7a";
        adventureMgr.SetUpOnStartup();

        borkIndexText.text = "8";
        combat.SetupOnStartup();

        borkIndexText.text = "9"; 

        // From here, each feature manager's setup runs only if its feature is unlocked. Locked
        // features stay unset up.
        if (player.GetFeature(Feature.fortress).unlocked) // if you have fortress unlocked
        {
            fortressMgr.SetUpOnStartup();
            borkIndexText.text = "10";
            foremanMgr.SetupOnStartup();
            borkIndexText.text = "12";
            tavern.SetUpOnStartup(false);

            borkIndexText.text = "13";
        }

        mapSelectionMgr.SetupOnStartup();
        borkIndexText.text = "11";
        purchaseMgr.SetupOnStartup();
        
        borkIndexText.text = "13a";

        borkIndexText.text = "14";
        if (player.GetFeature(Feature.dungeonDiving).unlocked)
        {
            dungeonDiverMgr.SetupOnStartup();
        }

        borkIndexText.text = "14.5";

        if (player.GetFeature(Feature.achievements).unlocked)
        {
            cheevMgr.SetupOnStartup();
        }

        borkIndexText.text = "15";
        if (player.GetFeature(Feature.blacksmith).unlocked)
        {
            blacksmithMgr.SetUpOnStartup();
        }

        borkIndexText.text = "16";
        if (player.GetFeature(Feature.marketplace).unlocked)
        {
            marketplaceMgr.SetupOnStartup();
        }

        borkIndexText.text = "17";
        if (player.GetFeature(Feature.alchemy).unlocked)
        {
            alchemyMgr.SetupOnStartup();
        }

        borkIndexText.text = "18";
        if (player.GetFeature(Feature.armory).unlocked)
        {
            armoryMgr.SetupOnStartup();
        }

        borkIndexText.text = "18a";
        if (player.GetFeature(Feature.apothecary).unlocked)
        {
            apothecaryMgr.SetupOnStartup();
        }

        borkIndexText.text = "19";
        if (player.GetFeature(Feature.bazaar).unlocked)
        {
            bazaarMgr.SetupOnStartup();
        }
        borkIndexText.text = "19a";
        if (player.GetFeature(Feature.quests).unlocked)
        {
            questMgr.SetupOnStartup();
        }

        borkIndexText.text = "20";
        if (player.GetFeature(Feature.artifacts).unlocked)
        {
            artifactMgr.SetupOnStartup();
        }

        borkIndexText.text = "21";
        if (player.GetFeature(Feature.expedition).unlocked)
        {
            expeditionMgr.SetupOnStartup();
        }

        borkIndexText.text = "22";
        if (player.GetFeature(Feature.research).unlocked)
        {
            researchMgr.SetupOnStartup();
        }

        borkIndexText.text = "23";
        if (player.GetFeature(Feature.blessings).unlocked)
        {
            blessingMgr.SetUpOnStartUp();
        }

        borkIndexText.text = "24";
        if (player.GetFeature(Feature.library).unlocked)
        {
            libraryMgr.SetupOnStartup();
        }

        borkIndexText.text = "25";
        if (player.GetFeature(Feature.garden).unlocked)
        {
            gardenMgr.SetupOnStartup();
        }

        borkIndexText.text = "26";
        if (player.GetFeature(Feature.dojo).unlocked)
        {
            dojoMgr.SetupOnStartup();
        }
        borkIndexText.text = "27";
        if (player.IsUnlocked(Unlocks.prestige))
        {
            presitgeMgr.SetupOnStartup();
        }

        borkIndexText.text = "28";
        if (player.GetFeature(Feature.relics).unlocked)
        {
            relicMgr.SetupOnStartup();
        }

        borkIndexText.text = "29";

        inventoryMgr.SetUpOnStartup(); // uses all other manager setups

        foreach (Hero heress in player.heroes)
        {
            // Hero stats are recomputed after every manager has applied its bonuses.
            heress.UpdateModifiedStats(this);
        }

        player.fortress.CalculateMaxWorkers(this);

        player.settings.UpdateVolume(DataStorage.Volume);

        // Offline progress is simulated only after every system is set up. Skipped offline time
        // passes 0.
        offlineProgress.CalculateOfflineProgress(fullDuration, false);
        // saveTime only advances while gameIsRunning, which is set false below. The forced save
        // therefore comes 0.2 s of running time after the game resumes, and Update flips the slot
        // first.
        saveTime = 29.8f; // force a save 0.2 seconds afetr the game is loaded
        // Opens on the overview tab.
        ChangeTabs(overviewGroup);
        // Grants any day rollovers since the last login, with rewards and quest resets.
        UpdateEpochDay();
        if(loadedSave.versionNumber != Application.version)
        {
            // A save from a different app version shows the patch notes and awards the update
            // bonus.
            ShowPatchNotes(true);
        }

        PopUpMessage("Game loaded successfully!");
        gameIsRunning = false; // pause game while the plot points are playing and introducing thier features
        gameHasBeenLoaded = true;
        // Picks the workerMax modifier if it exists in the list, and null otherwise.
        selectedGlobalMod = globalMods.Find(mod => mod.modifier == GlobalModTypes.workerMax);
    }

    public void ShowDebugPanel()
    {
        CustomFunctions.ShowObject(debugPanel, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
    }

    public void ShowPatchNotes(bool award = false)
    {
        CustomFunctions.ShowObject(patchNotesPanel.gameObject, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
        patchDetailsText.text = "Version " + Application.version + " released 20 Oct 2025";
        patchTitleText.text = "Cleaning up a few bugs";
        patchNotesText.text = "Just clearing up some bugs and issues from the last patch.  No biggie.\n\nFixed a bunch of bugs - see the Discord for the full patch notes";
        // With award set, the player gets 50 of that resource, shown with its sprite in a
        // high-importance popup.
        if (award)
        {
            Resource res = new Resource(ResourceType.mullets5, 50);
            player.GainResource(res, this, true);
            PopUpBox("Patch Reward", "You get " + res.amount + " " + res.DisplayName() + " for updating to the new patch!", 3, Feature.none, "", CustomFunctions.GetResourceSprite(res.type));
        }
    }

    public void ShowParticleMilestonePanel()
    {
        CustomFunctions.ShowObject(particlePanel.gameObject, 0.5f, player.settings.IsEnabled(SettingType.leanTween));

        // Only the first unmet milestone gets writeFlag true. With 450 particles, rows 100 to 400
        // get false, 500 gets true, and every later row gets false.
        bool nextFlag = false;
        bool writeFlag;
        int i = 0;
        foreach (ParticleMilestone milestone in particleMilestones)
        {
            if (particles.amount < milestone.particlesRequired && !nextFlag)
            {
                nextFlag = !nextFlag;
                writeFlag = true;
            }
            else
            {
                writeFlag = false;
            }

            particleMilestoneRows[i].LoadMilestone(milestone, writeFlag);
            i++;
        }

        // Rows beyond the milestone count are shown empty.
        for (; i < particleMilestoneRows.Length; i++)
        {
            particleMilestoneRows[i].ShowEmpty();
        }
    }

    public void ShowSaveLoadInfoPanel()
    {
        // Activated before the show tween starts, and deactivated again by HideSaveLoadInfoPanel.
        saveLoadInformationPanel.SetActive(true);
        saveLoadPanelOpen = true;
        CustomFunctions.ShowObject(saveLoadInformationPanel, 0.5f, player.settings.IsEnabled(SettingType.leanTween));
        saveLocationText.text = SaveLoadController.GetSaveDataLocation(player.username);
        // The download button is always hidden when this panel opens.
        downloadSaveButton.gameObject.SetActive(false);
    }

    public void StartNewGame()
    {
        // The starter hero is built before this scene and passed through DataStorage.
        Hero starterHero = DataStorage.StarterHero;

        BuildDatabasesOnStartUp();

        offlineProgressPanel.SetActive(false);

        // Whole days since the Unix epoch, without the 300 s offset UpdateEpochDay uses. For
        // example, 1700000000 / 86400 = 19675.9 gives day 19675.
        currentEpochDay = Convert.ToInt32(Math.Floor(gameEpochTime / 86400));

        player = new Player(DataStorage.Username, this);
        gameIsRunning = true;

        // Day one of play: streak 1 and one unique day, so the first rollover can extend the
        // streak.
        player.lastLoginDay = currentEpochDay;
        player.loginStreak = 1;
        player.uniqueDaysPlayed = 1;

        player.CheckForNewThingsOnLoad(this);

        // Starting resources: one each of two rarer kinds and 10 of the base kind.
        player.GainResource(ResourceType.mullets6, 1, this, false, true);
        player.GainResource(ResourceType.mullets5, 1, this, false, true);
        player.GainResource(ResourceType.mullets, 10, this, false, true);

        starterHero.hireDateTime = Epoch.Current();
        // The starter hero takes id 1, so the next hired hero gets id 2.
        starterHero.id = 1;
        starterHero.activity = Activities.adventure;
        player.heroes.Add(starterHero);
        player.nextHeroID = 2;
        heroMgr.AddHeroToParty(starterHero);

        foreach (BuildingSlot slot in fortressMgr.buildingSlots)
        {
            slot.InitializeBuilding();
        }

        foreach (Hero hero in player.heroes)
        {
            hero.UpdateModifiedStats(this);
        }

        adventureMgr.inMap = false;
        // Same ordering rule as the load path: player-level setup before the manager setups, and
        // inventory after most of them.
        SetupOnStartUp(); //player stuff
        settingsMgr.SetupOnStartup();
        overviewMgr.SetupOnStartup();
        heroMgr.SetUpOnStartup();
        adventureMgr.SetUpOnStartup();
        combat.SetupOnStartup();
        mapSelectionMgr.SetupOnStartup();
        inventoryMgr.SetUpOnStartup();
        menuController.CheckButtonUnlocks();
        purchaseMgr.SetupOnStartup();

        // Marking overview as current lets the ChangeTabs call below hide the overview group,
        // which Awake left visible.
        currentTab = overviewGroup;

        ChangeTabs(exploreGroup);

        GenerateHintBox(ArrowDirection.downLeft, -208f, 29f, "This is the area selection window.  Right now you can only access the first overworld.  Click here to select the map and see details about it.", "Click\nHere");
        // Plot 0 pauses the game until ClosePlotBox resumes it.
        GeneratePlotBox(0, true);
        gameHasBeenLoaded = true;
    }

    public void UpdateCloudData()
    {
        // Shows autosave age whether or not the player is logged in.
        timeSinceSavedText.text = "Last save: " + DisplayConversions.FormatTime_D_H_M_S(timeSinceLastAutosave, 2) + " ago";

        if (DataStorage.Authenticated)
        {
            if (cloudSave.saveInProgress)
            {
                cloudSaveButton.interactable = false;
                cloudSaveInfoText.text = "Saving to cloud...";
                cloudSaveButton.GetComponentInChildren<TMP_Text>().text = "Cloud Saving";
            }
            else
            {
                // A non-positive epochModified means no cloud save on record, so saving is offered
                // now.
                if (cloudSave.epochModified <= 0)
                {
                    cloudSaveInfoText.text = "Last Cloud Save: Never" + "\nYou can cloud save right now";
                    cloudSaveButton.GetComponentInChildren<TMP_Text>().text = "Save to cloud";
                }
                else
                {
                    double cloudTimeElapsed = gameEpochTime - cloudSave.epochModified;
                    double nextCloudSaveTime = 86400 - cloudTimeElapsed;

                    cloudSaveInfoText.text = "Last Cloud Save: " + DisplayConversions.FormatTime_D_H_M_S((float) cloudTimeElapsed, 2) + " ago";

                    // Under a day since the last cloud save shows a countdown. For example, 80000
                    // s elapsed leaves 6400 s to wait. Otherwise the button is enabled.
                    if (gameEpochTime - cloudSave.epochModified < 86400)
                    {
                        cloudSaveInfoText.text += "\nYou can cloud save again in " + DisplayConversions.FormatTime_D_H_M_S((float)nextCloudSaveTime, 2);
                    }
                    else
                    {
                        cloudSaveInfoText.text += "\nYou can cloud save again right now";
                        cloudSaveButton.interactable = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks to see if the saved daily time stamp matches the game's epoch timestamp.
    /// </summary>
    public void UpdateEpochDay()
    {
        // The day boundary is shifted 300 s, so a rollover registers five minutes after UTC
        // midnight. For example, 200 s past midnight of day 20000 still floors to 19999.
        int newDay = Convert.ToInt32(Math.Floor((gameEpochTime - 300) / 86400));

        // Only forward moves count, so an earlier or equal day, such as after a clock change,
        // grants nothing.
        if (newDay > currentEpochDay)
        {
            AdvanceEpochDay(newDay);
        }
    }

    public void UpdateFeatureBonuses(Feature feature)
    {
        // Features without a case here are ignored. Fortress recomputes build efficiency, gather
        // speed and building space.
        switch (feature)
        {
            case Feature.alchemy:
                alchemyMgr.UpdateBonuses();
                break;
            case Feature.apothecary:
                apothecaryMgr.UpdateBonuses();
                break;
            case Feature.artifacts:
                artifactMgr.UpdateBonuses();
                break;
            case Feature.bazaar:
                bazaarMgr.UpdateBonuses();
                break;
            case Feature.blacksmith:
                blacksmithMgr.UpdateBonuses();
                break;
            case Feature.blessings:
                blessingMgr.UpdateBonuses();
                break;
            case Feature.dojo:
                dojoMgr.UpdateBonuses();
                break;
            case Feature.dungeonDiving:
                dungeonDiverMgr.UpdateBonuses();
                break;
            case Feature.expedition:
                expeditionMgr.UpdateBonuses();
                break;
            case Feature.fortress:
                fortressMgr.CalcBuildEffMod();
                fortressMgr.CalcGatherSpeedMod();
                fortressMgr.UpdateBuildingSpace();
                break;
            case Feature.garden:
                gardenMgr.UpdateBonuses();
                break;
            case Feature.library:
                libraryMgr.UpdateBonuses();
                break;
            case Feature.research:
                researchMgr.UpdateBonuses();
                break;
        }
    }

    public void UpdateParticleTooltip()
    {
        StringBuilder pToolTip = new StringBuilder();
        pToolTip.Append("<size=20><b>Awesome Particles</b></size>" +
                        "\nTiny bits of awesome that you earn from doing awesome things.  Amassing them gives rewards.\n");
        pToolTip.Append("\nThe next reward you are working towards is:\n\n");

        // Stops at the first unmet milestone. When every milestone is met, no next reward line is
        // added.
        foreach (ParticleMilestone milestone in particleMilestones)
        {
            if (Convert.ToInt32(particles.amount) < milestone.particlesRequired)
            {
                pToolTip.Append("<b>" + milestone.particlesRequired + ": " + milestone.bonusDesc).AppendLine("</b>");
                break;
            }
        }
        pToolTip.Append("\nClick the particle icon to see all the bonuses you have earned.");
        // Overwrites the "particles" tooltip entry each time.
        tooltipPopup.tooltips["particles"] = pToolTip.ToString();
    }

    public void UpdateResourceCap()
    {
        // Without the fortress, the cap stays at 10000 and no global modifier applies.
        if (!player.GetFeature(Feature.fortress).unlocked)
        {
            resourceCap = 10000;
            return;
        }

        // Building 60's first upgrade sets the base cap, scaled by the resourceCap multiplier.
        resourceCap = player.fortress.GetBuilding(60).GetBuildingUpgrade(1).effectAmount *
                      GetGlobalModValue(GlobalModTypes.resourceCap, true, ModType.mult);
    }
    public void VersionUpdateFixes(string[] version)
    {
        // A missing faction gives null here, which compares as false and skips the book.
        if (player.GetFaction(12)?.level >= 7)
        {
            // Adds book 200 only when the player does not have it yet, so repeated loads do not
            // duplicate it.
            Book book = player.library.GetBook(200);
            if (book == null)
            {
                book = new Book(200);
                player.library.books.Add(book);
            }
        }

        if (player.fortress.GetBuilding(40).GetBuildingUpgrade(2).level >= 7) // unlock research for artisans club with buzz saw reseach
        {
            player.inv.GetItemMetrics(8105).UnlockCrafting();
        }
        // Version checks read the second and third parts only. A save from x.10.7 passes the 10.8
        // and 10.7 checks but not the 10.6 one.
        if (IsVersionAtOrBelow(version, 10, 8)) // fix for losing some research by a change in the tempered
        {
            // Grants the research unlocks matching the research feature's level: level 2 adds 61,
            // level 3 adds 62, level 4 adds 63.
            if (player.GetFeature(Feature.dungeonDiving).level >= 20)
            {
                factionMgr.UnlockFaction(11);
            }

            GameFeature res = player.GetFeature(Feature.research);
            if (res.level >= 2)
            {
                player.researchLab.UnlockResearch(61, this, false);
            }

            if (res.level >= 3)
            {
                player.researchLab.UnlockResearch(62, this, false);
            }

            if (res.level >= 4)
            {
                player.researchLab.UnlockResearch(63, this, false);
            }
        }

        if (IsVersionAtOrBelow(version, 10, 7)) // fix for ungoldable/unachievable feature levels
        {

            //Adjust features to be closer to actual max level 50
            if (player.GetFeature(Feature.bazaar).level >= 50)
            {
                // Caps the level at 50 and sets XP to that level's threshold. The bazaar also
                // resets all eight upgrade levels to 0.
                GameFeature bazaar = player.GetFeature(Feature.bazaar);
                bazaar.level = 50;
                bazaar.SetXPforLastLevel();
                bazaar.SetXPforNextLevel();
                bazaar.XP = bazaar.XPforLastLevel;
                player.bazaar.upgradeLevels = new List<int>() {0, 0, 0, 0, 0, 0, 0, 0};
            }

            if (player.GetFeature(Feature.research).level >= 50)
            {
                GameFeature research = player.GetFeature(Feature.research);
                research.level = 50;
                research.SetXPforLastLevel();
                research.SetXPforNextLevel();
                research.XP = research.XPforLastLevel;
                // Research teams reset their upgrades after the level cap.
                foreach (ResearchTeam team in player.researchLab.researchTeams)
                {
                    team.ResetUpgrades(this, true);
                }
            }

            if (player.GetFeature(Feature.dungeonDiving).level >= 50)
            {
                GameFeature dungeonDiving = player.GetFeature(Feature.dungeonDiving);
                dungeonDiving.level = 50;
                dungeonDiving.SetXPforLastLevel();
                dungeonDiving.SetXPforNextLevel();
                dungeonDiving.XP = dungeonDiving.XPforLastLevel;
            }
        }

        if (IsVersionAtOrBelow(version, 10, 6)) // fixing starter backups no gainst, no automatic gaining of backup books above level 10
        {
            // One book is unlocked per library level threshold reached, at 4, 6, 8, 12 and 15. For
            // example, level 12 gets four unlocks.
            int level = player.GetFeature(Feature.library).level;
            if (level >= 4)
            {
                player.library.UnlockNextBook(this, 0, false);
            }

            if (level >= 6)
            {
                player.library.UnlockNextBook(this, 0, false);
            }

            if (level >= 8)
            {
                player.library.UnlockNextBook(this, 0, false);
            }

            if (level >= 12)
            {
                player.library.UnlockNextBook(this, 0, false);
            }

            if (level >= 15)
            {
                player.library.UnlockNextBook(this, 0, false);
            }
        }

        // Like the checks at the top, this runs on every load regardless of version.
        if (player.GetFeature(Feature.dojo).unlocked)
        {
            player.researchLab.UnlockResearch(60, this, false);
        }
    }

    private static bool IsVersionAtOrBelow(string[] version, int minor, int patch)
    {
        // Returns false when the minor part is missing or not a number. A missing patch counts as
        // 0, so "1.9" compared with (10, 8) returns true.
        if (version.Length < 2 || !int.TryParse(version[1], out int saveMinor)) return false;
        int savePatch = 0;
        if (version.Length > 2 && !int.TryParse(version[2], out savePatch)) return false;
        // Compares minor first, then patch; the first part is ignored. For example, 1.10.8 is at
        // or below (10, 8), but 1.10.9 is not.
        return saveMinor < minor || (saveMinor == minor && savePatch <= patch);
    }
}
