/*
 * Runs the fortress screen: a one-second tick advances every building slot, starts queued
 * construction when a build crew frees up, and refreshes the header while the tab is shown.
 * Construction runs as StartConstruction → ConstructionBlocker and GetConstructionCost →
 * BeginConstruction or the queue, and later FinishConstruction, which levels the upgrade, unlocks
 * features and refreshes the bonuses that depend on it. The bonus fields (speed, efficiency,
 * gather, crews, space) are recomputed by the Calc and Update methods and read by cost, time and
 * overlay display. The manage panel's state lives in selectedBuilding, selectedSlot, selectedData
 * and cureentSelectedUpgrade, so ShowManageBuildingPanel must run before the cost, worker and
 * supercharge handlers. SetUpOnStartup must run once the fortress feature is unlocked; until then
 * Update and ActivateTab do nothing.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//The Fortress tab: building slots and their tick, construction and its queue, production, workers,
//building space, the fortress upgrade overlay, and the doors to the tavern, cartographer and foremen.
public class FortressMgr : MonoBehaviour
{
    public GameManager GM;

    /// <summary>
    /// Seconds of running game time between ticks; time spent while the game is not running does
    /// not count toward it.
    /// </summary>
    readonly float tickPeriod = 1f;
    /// <summary>
    /// Game time gathered since the last tick; it is passed whole to each slot, so a long frame
    /// gives the slots more than one second.
    /// </summary>
    float tickTime;
    /// <summary>
    /// Last fortress level the header showed; -1 makes the first UpdateHeader refresh upgrade
    /// points for any non-negative level.
    /// </summary>
    int shownLevel = -1;

    //buildings that no map, research or event unlocks: they open with the fortress
    static readonly int[] startingBuildings = { 2, 3, 4, 5, 13, 15, 20, 25, 30, 35, 40, 45, 48, 49, 50, 55, 67, 70 };

    [Header("Buildings")]
    public Transform buildingSlotContainer;
    /// <summary>
    /// Filled from buildingSlotContainer's children in Awake only when nothing was assigned in the
    /// inspector.
    /// </summary>
    public List<BuildingSlot> buildingSlots = new List<BuildingSlot>();
    [NonSerialized] public GameFeature fortressFeature;
    public PortalMaster cartographer;
    public Transform productionBuildingsTab;
    public Transform utilityBuildingsTab;

    [Header("Bonuses")]
    public double globalNewBuildSpeedBonus = 1;
    public double globalRenovateBuildSpeedBonus = 1;
    public double globalUpgradeBuildSpeedBonus = 1;
    /// <summary>
    /// Divisors on construction resource cost, chosen the same way as the speed bonuses; set by
    /// CalcBuildEffMod.
    /// </summary>
    public double newBuildEffMod = 1;
    public double renovateBuildEffMod = 1;
    public double upgradeBuildEffMod = 1;
    public double globalGatherBonus = 1;
    /// <summary>
    /// Reciprocal of the production kept while under construction; the default of 2 equals the
    /// value CalcGatherSpeedMod gives with upgrade 302 at level 0.
    /// </summary>
    public double globalGatherConstructionNerf = 2;
    public int maxWorkers;
    /// <summary>
    /// Count of buildings whose currentlyUpgrading is 0 or more; recounted by UpdateBuildCrews and
    /// CalcOverallBuildSpeedMod.
    /// </summary>
    public int currentBuildEfforts;
    /// <summary>
    /// One crew plus the current foreman's upgrade 3; once currentBuildEfforts reaches it, new
    /// orders go into the queue.
    /// </summary>
    public int totalBuildCrews = 1;
    /// <summary>
    /// Set elsewhere and reported once by the next UpdateBuildingSpace, which then resets it to 0.
    /// </summary>
    public int pendingBuildingSpaceGainAmount;
    public double maxBuildingSpace;

    [Header("Header Stuff")]
    public Slider fortressXpBar;
    public TextMeshProUGUI fortressXpText;
    public TextMeshProUGUI fortressLevelText;
    public TextMeshProUGUI fortressNameText;
    public TextMeshProUGUI buildingSpaceText;
    public TextMeshProUGUI workersText;
    public TextMeshProUGUI buildCrewsText;
    public Image foremanHeaderImage;
    public TextMeshProUGUI foremanHeaderText;
    public Transform foremanPanel;
    public Transform foremanQueuedBuildsBox;
    public TextMeshProUGUI queuedBuildsText;

    [Header("Manage Building Panel")]
    public Transform manageBuildingPanel;
    public Image manageBuildingImage;
    public TextMeshProUGUI manageBuildingName;
    public TextMeshProUGUI manageBuildingDesc;
    public TextMeshProUGUI manageBuildingLevel;
    public Transform upgradeButtonContainer;
    private Button[] upgradeButtons;
    public TextMeshProUGUI upgradeNameText;
    public TextMeshProUGUI upgradeDescText;
    public TextMeshProUGUI upgradeEffectText;
    public TextMeshProUGUI upgradeTimeText;
    public Button constructButton;
    public TextMeshProUGUI constructButtonText;
    public Button superchargeButton;
    public Transform costBoxContainer;
    private CostBoxSimple[] costBoxes;
    public Transform workerBox;
    public TextMeshProUGUI buildingWorkersText;
    public Transform productionPanel;
    public Transform resProdSlotContainer;
    private ResProdSlot[] resProdSlots;
    [NonSerialized] public Building selectedBuilding;
    [NonSerialized] public BuildingSlot selectedSlot;
    [NonSerialized] public BuildingData selectedData;
    /// <summary>
    /// Upgrade id the manage panel shows and StartConstruction builds; id 5 is the one a building's
    /// first construction and its prestige level use.
    /// </summary>
    public int cureentSelectedUpgrade = 5;
    bool manageOpen;

    [Header("Overlay Panel")]
    bool overlayOpen;
    public Transform overlayPanel;
    public TextMeshProUGUI fortressBonusesText;
    public int availableUpgPoints;
    public TextMeshProUGUI currentUpgPointsText;
    public Transform upgradeNodeContainer;
    private FeatureUpgradeNode[] featureUpgradeNodes;
    [NonSerialized] public FeatureUpgradeNode selectedUpgNode;
    public Toggle confirmUpgradesToggle;

    [Header("Confirmation Stuff")]
    public Transform confirmationPanel;
    public Image confirmationImage;
    public TextMeshProUGUI confirmationText;

    void Awake()
    {
        // An inspector-assigned list is kept as is, so its order can differ from the hierarchy.
        if (buildingSlots.Count == 0)
        {
            buildingSlots = new List<BuildingSlot>(buildingSlotContainer.GetComponentsInChildren<BuildingSlot>());
        }
        // The UI arrays are cached once in hierarchy order; their lengths cap how many upgrade
        // buttons, cost boxes, production slots and overlay nodes can be shown.
        upgradeButtons = upgradeButtonContainer.GetComponentsInChildren<Button>();
        costBoxes = costBoxContainer.GetComponentsInChildren<CostBoxSimple>();
        resProdSlots = resProdSlotContainer.GetComponentsInChildren<ResProdSlot>();
        featureUpgradeNodes = upgradeNodeContainer.GetComponentsInChildren<FeatureUpgradeNode>();
    }

    public void SetUpOnStartup()
    {
        // The feature is fetched before the unlock check so Update and ActivateTab can test it
        // even when setup stops here.
        fortressFeature = GM.player.GetFeature(Feature.fortress);
        if (!fortressFeature.unlocked)
        {
            return;
        }

        // Foremen are synced first because crew count, efficiency and speed below all read the
        // current foreman.
        GM.player.fortress.SyncForemen(GM);
        foreach (int id in startingBuildings)
        {
            Building building = GM.player.fortress.GetBuilding(id);
            // A level below 0 marks a locked building; built or unlocked ones are left as they
            // are, so this is harmless on every startup.
            if (building.level < 0)
            {
                building.Unlock();
            }
        }
        // The player's buildings are synced before the slots read them in InitializeBuilding.
        GM.player.fortress.UpdateBuildings(this);
        foreach (BuildingSlot slot in buildingSlots)
        {
            slot.InitializeBuilding();
        }

        cartographer.SetUpOnStartUp();
        foremanQueuedBuildsBox.gameObject.SetActive(GM.player.IsUnlocked(Unlocks.queuedBuilds));
        confirmUpgradesToggle.SetIsOnWithoutNotify(GM.player.fortress.confirmUpgrades);
        foreach (FeatureUpgradeNode node in featureUpgradeNodes)
        {
            node.LoadUpgrade(Feature.fortress);
        }

        // Max workers must be known before UpdateWorkerText; CalcBuildEffMod also recomputes build
        // speed, which counts the running builds.
        GM.player.fortress.CalculateMaxWorkers(GM);
        CalcBuildEffMod();
        CalcGatherSpeedMod();
        UpdateBuildCrews();
        UpdateBuildingSpace();
        UpdateUpgradePoints();
        UpdateForemanHeader();
        UpdateWorkerText();
        UpdateHeader();

        CustomFunctions.HideObject(manageBuildingPanel.gameObject);
        CustomFunctions.HideObject(overlayPanel.gameObject);
        CustomFunctions.HideObject(confirmationPanel.gameObject);
        CustomFunctions.HideObject(foremanPanel.gameObject);
        // The tick starts fresh, so time gathered before setup does not reach the slots.
        tickTime = 0;
    }

    void Update()
    {
        if (GM.gameIsRunning)
        {
            tickTime += Time.deltaTime;
        }

        // The early return also skips the header refresh, so the header changes at most once per
        // period.
        if (tickTime < tickPeriod)
        {
            return;
        }

        // Locked fortress: the gathered time is thrown away rather than kept for later.
        if (fortressFeature == null || !fortressFeature.unlocked)
        {
            tickTime = 0;
            return;
        }

        foreach (BuildingSlot slot in buildingSlots)
        {
            slot.UpdateBuilding(tickTime);
        }
        tickTime = 0;

        // At most one queued build is started per tick even when several crews are free.
        if (GM.player.fortress.queuedBuilds.Count > 0 && currentBuildEfforts < totalBuildCrews)
        {
            StartConstructionFromQueue(false);
        }

        if (GM.currentTab == GM.fortressGroup)
        {
            UpdateHeader();
            // While the selected building is under construction the panel is redrawn each tick so
            // its remaining time counts down.
            if (manageOpen && selectedBuilding.currentlyUpgrading >= 0)
            {
                UpdateUpgradeCosts(cureentSelectedUpgrade);
            }
        }
    }

    public void ActivateTab()
    {
        if (fortressFeature == null || !fortressFeature.unlocked)
        {
            return;
        }
        BGMcontroller.Instance.SwapMusic(AudioTrack.fortress, GM.player.settings.audioVolume);
        foreach (BuildingSlot slot in buildingSlots)
        {
            slot.InitializeBuilding();
        }
        UpdateBuildingSpace();
        UpdateWorkerText();
        UpdateForemanHeader();
        UpdateBuildCrews();
        UpdateHeader();
        fortressFeature.ClearAlert(1);

        Hint hint = GM.player.GetHint(3000);
        if (!hint.completed)
        {
            // Hint 3000 appears only on the first visit; CompleteHint keeps it from repeating.
            GM.GenerateHintBox(ArrowDirection.up, 254, 132, "Welcome to your fortress!  Buildings are constructed and upgraded here.", "Look\nHere", 19);
            hint.CompleteHint();
        }
    }

    public void RandomizeFortressName()
    {
        GM.player.fortress.fortressName = RandGen.GetRandomFortressName();
        fortressNameText.text = GM.player.fortress.fortressName;
    }

    public void ChangeBuildingTab(bool production)
    {
        productionBuildingsTab.gameObject.SetActive(production);
        utilityBuildingsTab.gameObject.SetActive(!production);
    }

    // ---- Buildings ----

    public BuildingData GetBuildingData(int id)
    {
        // Ids below 13 come from BuildingDB and all others from BuildingDB2.
        return id < 13 ? BuildingDB.GetBuildingData(id) : BuildingDB2.GetBuildingData(id);
    }

    public BuildingSlot GetBuildingSlot(int id)
    {
        return buildingSlots.Find(slot => slot.buildingId == id);
    }

    public Building GetRandomUpgradingBuilding()
    {
        // Picks among the buildings that are currently under construction.
        List<Building> upgrading = GM.player.fortress.buildings.FindAll(b => b.currentlyUpgrading >= 0);
        return CustomFunctions.GetRandomItemInList(upgrading);
    }

    public int TotalBuildingBuilt()
    {
        return GM.player.fortress.buildings.FindAll(b => b.level > 0).Count;
    }

    public void UpdateAllProduction()
    {
        foreach (BuildingSlot slot in buildingSlots)
        {
            // Only built Producer slots refresh; unbuilt and utility buildings are skipped.
            if (slot.data != null && slot.building.level > 0 && slot.data.buildingType == BuildingType.Producer)
            {
                slot.UpdateProductionValues();
            }
        }
        if (manageOpen)
        {
            UpdateProductionPanel();
        }
    }

    public void UpdateProductionPanel()
    {
        // The panel shows only for a selected producer that is built; in every other case it is
        // hidden and nothing loads.
        bool producer = selectedData != null && selectedData.buildingType == BuildingType.Producer && selectedBuilding.level > 0;
        productionPanel.gameObject.SetActive(producer);
        if (!producer)
        {
            return;
        }

        for (int i = 0; i < resProdSlots.Length; i++)
        {
            // GM is given to each slot before LoadProduction.
            resProdSlots[i].GM = GM;
            resProdSlots[i].LoadProduction(selectedBuilding, selectedData);
        }
    }

    public void UpdateBuildingHintBoxes()
    {
        Hint hint = GM.player.GetHint(3003);
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "A new production building is ready to build.  Once built, its manage panel lets you choose which tier of resource each of its production slots makes.", "Note!", 0);
            hint.CompleteHint();
        }
    }

    // ---- Construction ----

    int NextLevel(BuildingUpgrade upgrade)
    {
        // Maps an upgrade's current level to the level being bought: -1 (never started) and 0 both
        // give 1, and 3 gives 4.
        return upgrade.level + (upgrade.level == -1 ? 2 : 1);
    }

    public List<Resource> GetConstructionCost(Building building, int upgradeID)
    {
        List<Resource> costs = new List<Resource>();
        BuildingUpgrade upgrade = building.GetBuildingUpgrade(upgradeID);
        // No cost for the next level means the upgrade is maxed, and an empty list is returned.
        UpgradeCost cost = GetBuildingData(building.id).GetUpgradeCost(upgradeID, NextLevel(upgrade));
        if (cost == null)
        {
            return costs;
        }
        // Unbuilt buildings use newBuildEffMod, upgrade 5 uses renovateBuildEffMod, and any other
        // upgrade uses upgradeBuildEffMod.
        double effMod = building.level <= 0 ? newBuildEffMod : upgradeID == 5 ? renovateBuildEffMod : upgradeBuildEffMod;
        foreach (Resource res in cost.resourceCost)
        {
            // Each cost is divided by the modifier and rounded up: 100 wood with effMod 1.5 gives
            // 66.67 and then 67.
            costs.Add(new Resource(res.type, Math.Ceiling(res.amount / effMod)));
        }
        return costs;
    }

    /// <summary>
    /// Returns the first reason the build cannot start, checked in this order, or "" when it can;
    /// the order decides which message the player sees.
    /// </summary>
    string ConstructionBlocker(Building building, int upgradeID)
    {
        BuildingUpgradeData data = GetBuildingData(building.id).GetBuildingUpgradeData(upgradeID);
        if (building.level < 0 || data == null) return "That can't be built yet!";
        // A building waiting in the queue counts as busy, so it cannot be ordered twice.
        if (building.currentlyUpgrading >= 0 || GM.player.fortress.queuedBuilds.Exists(q => q.buildingID == building.id)) return "That building is already being worked on!";
        if (building.level == 0 && upgradeID != 5) return "Construct the building first!";
        if (data.GetUpgradeCost(NextLevel(building.GetBuildingUpgrade(upgradeID))) == null) return "That is already maxed!";
        // Space is checked only for a first construction; the slot's space is added to what is
        // already used.
        if (building.level == 0 && GM.player.fortress.fortressSpaceUsed + GetBuildingSlot(building.id).buildingSpaceUsed > maxBuildingSpace) return "Not enough building space!";
        foreach (Resource res in GetConstructionCost(building, upgradeID))
        {
            if (!GM.player.CanAffordResource(res)) return "Not enough resources!";
        }
        // Busy crews block the order only when queued builds are locked; otherwise
        // StartConstruction queues it.
        if (currentBuildEfforts >= totalBuildCrews && !GM.player.IsUnlocked(Unlocks.queuedBuilds)) return "All build crews are busy!";
        return "";
    }

    public void StartConstruction()
    {
        string blocker = ConstructionBlocker(selectedBuilding, cureentSelectedUpgrade);
        if (blocker != "")
        {
            GM.PopUpMessage(blocker);
            return;
        }

        // Resources are paid now, before the build is queued or started.
        foreach (Resource res in GetConstructionCost(selectedBuilding, cureentSelectedUpgrade))
        {
            GM.player.SpendResource(res.type, res.amount);
        }

        // Crews were already checked by ConstructionBlocker, so this branch runs only when queued
        // builds are unlocked.
        if (currentBuildEfforts >= totalBuildCrews)
        {
            GM.player.fortress.queuedBuilds.Add(new QueuedBuild(selectedBuilding.id, cureentSelectedUpgrade));
            GM.PopUpMessage("Construction queued");
            UpdateBuildCrews();
        }
        else
        {
            BeginConstruction(selectedBuilding, cureentSelectedUpgrade);
        }

        Hint hint = GM.player.GetHint(3001);
        hint.CompleteHint();
        // Redraws the panel so the button and costs show the new state.
        UpdateUpgradeCosts(cureentSelectedUpgrade);
    }

    void BeginConstruction(Building building, int upgradeID)
    {
        BuildingSlot slot = GetBuildingSlot(building.id);
        building.StartConstruction(slot, GetBuildingData(building.id).GetBuildingUpgradeData(upgradeID), building.GetBuildingUpgrade(upgradeID));
        slot.SetAsUnderConstruction();
        // Speed is recomputed after StartConstruction because the number of running builds changed
        // the concurrency factor.
        CalcOverallBuildSpeedMod();
        UpdateBuildCrews();
        UpdateBuildingSpace();
    }

    /// <summary>
    /// Pops the head of the queue and returns the building id that started, or -1 when the queue is
    /// empty or that building is missing or busy; the entry is removed before that check, so it is
    /// discarded in the latter case.
    /// </summary>
    public int StartConstructionFromQueue(bool offline)
    {
        if (GM.player.fortress.queuedBuilds.Count == 0)
        {
            return -1;
        }

        QueuedBuild next = GM.player.fortress.queuedBuilds[0];
        GM.player.fortress.queuedBuilds.RemoveAt(0);
        Building building = GM.player.fortress.GetBuilding(next.buildingID);
        if (building == null || building.currentlyUpgrading >= 0)
        {
            return -1;
        }

        BeginConstruction(building, next.upgradeID);
        if (!offline)
        {
            // The pop-up is skipped when offline is true.
            GM.PopUpBox("Construction Started", "Your build crew started on the next queued project at the " + GetBuildingData(building.id).buildingName + ".", 1, Feature.fortress, "Icons/Buildings/" + building.id);
        }
        return building.id;
    }

    public void FinishConstruction(Building building)
    {
        BuildingData data = GetBuildingData(building.id);
        // The upgrade id and newBuild are read before the upgrade and building are changed so they
        // describe the build that just finished.
        int upgradeID = building.currentlyUpgrading;
        bool newBuild = building.level <= 0;
        BuildingUpgrade upgrade = building.GetBuildingUpgrade(upgradeID);
        // An upgrade never started sits at -1 and is raised to 0 so LevelUp counts from zero.
        if (upgrade.level < 0)
        {
            upgrade.level = 0;
        }
        upgrade.LevelUp(data.GetBuildingUpgradeData(upgradeID));
        building.FinishConstruction();
        if (upgradeID == 5)
        {
            // Upgrade 5 sets the building's level, with at least 1, so a first construction marks
            // the building as built.
            building.level = Math.Max(1, upgrade.level);
        }

        GM.player.fortress.metrics.UpdateMetric(MetricType.completions, 1);
        GM.cheevMgr.CheckCheevProgress(3500, 1);
        // XP grows with the completed upgrade's level: if that level is now 1, NextLevel gives 2,
        // 50 × 2^1.5 ≈ 141.4, times one more than the building's total upgrade levels.
        fortressFeature.GainXP(50 * Math.Pow(NextLevel(upgrade), 1.5) * (building.GetTotalUpgradeLevels() + 1), GM, GM.heroMgr.GetParty(Activities.build));
        string what = newBuild ? "construction of the " + data.buildingName : data.GetBuildingUpgradeData(upgradeID).upgradeName + " at the " + data.buildingName;
        GM.PopUpBox("Construction Complete", "Your workers finished the " + what + "!", 1, Feature.fortress, "Icons/Buildings/" + building.id);
        fortressFeature.AddAlert(1, "Construction finished since you last checked on your fortress", 30);

        // Feature unlocks run only on the first construction, not on later upgrades.
        if (newBuild)
        {
            UnlockBuildingFeature(building.id);
        }
        RefreshBuildingEffects(building.id);

        BuildingSlot slot = GetBuildingSlot(building.id);
        slot.InitializeBuilding();
        CalcOverallBuildSpeedMod();
        UpdateBuildCrews();
        UpdateBuildingSpace();
        UpdateWorkerText();
        GM.menuController.CheckButtonUnlocks();
        // An open panel on this building is rebuilt to show its new level and buttons.
        if (manageOpen && selectedBuilding == building)
        {
            ShowManageBuildingPanel(building, slot);
        }
    }

    /// <summary>
    /// Unlocks and sets up the feature tied to a newly built building id; ids not listed unlock
    /// nothing.
    /// </summary>
    void UnlockBuildingFeature(int id)
    {
        switch (id)
        {
            case 13:
                GM.player.GetFeature(Feature.tavern).Unlock(GM);
                GM.tavern.SetUpOnStartup();
                break;
            case 15:
                GM.player.GetFeature(Feature.cartographer).Unlock(GM);
                cartographer.SetUpOnStartUp();
                break;
            case 20: GM.player.blacksmith.UnlockBlacksmithFeature(GM); break;
            case 25: GM.player.artifactory.UnlockArtifactory(GM); break;
            case 30: GM.player.expeditions.UnlockExpeditionFeature(GM); break;
            case 35: GM.player.researchLab.UnlockResearchLab(GM); break;
            case 40: GM.player.blessings.UnlockBlessings(GM); break;
            case 45:
                GM.player.GetFeature(Feature.library).Unlock(GM);
                GM.libraryMgr.SetupOnStartup();
                break;
            case 48: GM.player.garden.UnlockGarden(GM); break;
            case 49: GM.dojoMgr.InitializeDojo(); break;
            case 50: GM.relicMgr.UnlockReliquary(); break;
            case 51: GM.marketplaceMgr.UnlockMarket(); break;
            case 67:
                GM.player.GetFeature(Feature.dungeonDiving).Unlock(GM);
                GM.dungeonDiverMgr.SetupOnStartup();
                break;
            case 71: GM.player.Unlock(Unlocks.prestige); GM.presitgeMgr.SetupOnStartup(); break;
        }
    }

    //bonuses that read this building's upgrades are refreshed
    void RefreshBuildingEffects(int id)
    {
        switch (id)
        {
            case 13: GM.tavern.UpdateHeroesAvailableForHirePanel(); break;
            case 55: GM.heroMgr.CalculateMaxHeroes(); break;
            case 60: GM.UpdateResourceCap(); break;
            case 65: GM.combat.CalculateMaxHelper(); break;
            case 500: GM.player.fortress.CalculateMaxWorkers(GM); break;
        }

        // Building ids map to the feature whose bonuses read their upgrades; a locked feature is
        // skipped.
        Feature feature = id switch
        {
            20 => Feature.blacksmith, 25 => Feature.artifacts, 30 => Feature.expedition, 35 => Feature.research, 40 => Feature.blessings,
            45 => Feature.library, 48 => Feature.garden, 49 => Feature.dojo, 51 => Feature.alchemy, 67 => Feature.dungeonDiving, _ => Feature.none
        };
        if (feature != Feature.none && GM.player.GetFeature(feature).unlocked)
        {
            GM.UpdateFeatureBonuses(feature);
        }
    }

    public void SuperchargeConstruction()
    {
        // The cost is read first, and nothing is spent unless the building is under construction,
        // not yet supercharged, and the player can pay.
        double cost = selectedBuilding.CalculateSuperchargeCost();
        if (selectedBuilding.currentlyUpgrading < 0 || selectedBuilding.buildSuperCharged || !GM.player.CanAffordResource(new Resource(ResourceType.mullets6, cost)))
        {
            return;
        }
        GM.player.SpendResource(ResourceType.mullets6, cost);
        selectedBuilding.SuperchargeConstruction();
        UpdateUpgradeCosts(cureentSelectedUpgrade);
    }

    public void UpdateBuildCrews()
    {
        Foreman foreman = GM.foremanMgr.currentForeman;
        // Convert.ToInt32 rounds to nearest with ties to even, so a foreman value of 2.5 gives 2
        // extra crews and 3 in total.
        totalBuildCrews = 1 + (foreman == null ? 0 : Convert.ToInt32(foreman.GetUpgradeValue(3)));
        currentBuildEfforts = GM.player.fortress.buildings.FindAll(b => b.currentlyUpgrading >= 0).Count;
        buildCrewsText.text = currentBuildEfforts + " / " + totalBuildCrews;

        // Lists the queue in order, one "building: upgrade" line each, for the foreman panel.
        string queue = "";
        foreach (QueuedBuild q in GM.player.fortress.queuedBuilds)
        {
            BuildingData data = GetBuildingData(q.buildingID);
            queue += data.buildingName + ": " + data.GetBuildingUpgradeData(q.upgradeID).upgradeName + "\n";
        }
        queuedBuildsText.text = queue == "" ? "Nothing queued" : queue;
    }

    // ---- Bonuses ----

    double HeroPartyBonus(Activities activity)
    {
        // Only part of the party's effect above 1 is applied: an effect of 1.4 with upgrade 1001
        // at 0.5 gives 1 + 0.4 × 0.5 = 1.2.
        return 1 + (GM.heroMgr.GetParty(activity).CalculatePartyEffect() - 1) * GM.player.fortress.GetFeatureUpgradeValue(1001);
    }

    // extraBuilds: speeds as if that many more constructions were running
    public void CalcOverallBuildSpeedMod(bool silent = false, int extraBuilds = 0)
    {
        Foreman foreman = GM.foremanMgr.currentForeman;
        // Recounted here so the concurrency factor matches the builds running right now.
        currentBuildEfforts = GM.player.fortress.buildings.FindAll(b => b.currentlyUpgrading >= 0).Count;
        double speed = GM.GetGlobalModValue(GlobalModTypes.buildSpeed, true, ModType.mult) * HeroPartyBonus(Activities.build) * GM.player.fortress.GetFeatureUpgradeValue(205);
        double concurrency = 1;
        if (foreman != null)
        {
            speed *= foreman.GetUpgradeValue(0);
            //each build beyond the first slows all of them, softened by the foreman and upgrade 301
            double penalty = (1 - Math.Min(1, foreman.GetUpgradeValue(4))) / GM.player.fortress.GetFeatureUpgradeValue(301);
            // Only builds after the first are penalized: penalty 0.5 with 3 running builds gives
            // 0.5^2 = 0.25; a foreman value of 1 or more makes the penalty 0 and the factor 1.
            concurrency = Math.Pow(1 - penalty, Math.Max(0, currentBuildEfforts + extraBuilds - 1));
        }
        // The concurrency factor is shared by all three kinds, so a new build also slows builds
        // already running.
        globalNewBuildSpeedBonus = speed * concurrency * GM.player.fortress.GetFeatureUpgradeValue(201);
        globalRenovateBuildSpeedBonus = speed * concurrency * GM.player.fortress.GetFeatureUpgradeValue(203);
        globalUpgradeBuildSpeedBonus = speed * concurrency * GM.player.fortress.GetFeatureUpgradeValue(204);
        if (!silent && overlayOpen)
        {
            UpdateOverlayBonuses();
        }
    }

    public void CalcBuildEffMod()
    {
        Foreman foreman = GM.foremanMgr.currentForeman;
        // The common efficiency multiplies the global mod, fortress upgrade 105 and the foreman's
        // upgrade 1 (1 when there is no foreman); upgrades 101, 103 and 104 then split it by kind.
        double eff = GM.GetGlobalModValue(GlobalModTypes.buildEfficiency, true, ModType.mult) * GM.player.fortress.GetFeatureUpgradeValue(105) * (foreman == null ? 1 : foreman.GetUpgradeValue(1));
        newBuildEffMod = eff * GM.player.fortress.GetFeatureUpgradeValue(101);
        renovateBuildEffMod = eff * GM.player.fortress.GetFeatureUpgradeValue(103);
        upgradeBuildEffMod = eff * GM.player.fortress.GetFeatureUpgradeValue(104);
        // Speed is recomputed too, so callers of CalcBuildEffMod get both updated.
        CalcOverallBuildSpeedMod();
    }

    public void CalcGatherSpeedMod()
    {
        globalGatherBonus = HeroPartyBonus(Activities.gather) * GM.GetGlobalModValue(GlobalModTypes.allFortressProduction, true, ModType.mult);
        //production while under construction is cut by 50%, 4% less per level of upgrade 302
        double penalty = Math.Max(0, 0.5 - 0.04 * GM.player.fortress.GetFeatureUpgrade(302).level);
        // Level 0 gives penalty 0.5 and a divisor of 2; level 5 gives 0.3 and 1/0.7 ≈ 1.43; from
        // level 13 on the penalty is 0 and the divisor 1.
        globalGatherConstructionNerf = 1 / (1 - penalty);
        UpdateAllProduction();
        if (overlayOpen) UpdateOverlayBonuses();
    }

    // ---- Workers & space ----

    public int GetTotalFortressWorkers()
    {
        int total = 0;
        foreach (Building building in GM.player.fortress.buildings)
        {
            total += building.workersAssigned;
        }
        return total;
    }

    public void AdjustWorkers(int amount)
    {
        if (selectedBuilding == null || selectedData.buildingType != BuildingType.Producer || selectedBuilding.level <= 0) return;
        // Adding is capped at the free workers and removing at those assigned: -10 with 4 assigned
        // becomes -4.
        if (amount > 0) amount = Math.Min(amount, GM.player.fortress.GetAvailableWorkers(GM));
        else amount = -Math.Min(-amount, selectedBuilding.workersAssigned);
        selectedBuilding.ModiftWorkerAmount(amount);
        selectedSlot.UpdateProductionValues();
        selectedSlot.UpdateWorkers();
        buildingWorkersText.text = selectedBuilding.workersAssigned.ToString("n0");
        UpdateWorkerText();
    }

    public void UpdateWorkerText()
    {
        // Shown as free workers / fortress workers / maxWorkers.
        workersText.text = GM.player.fortress.GetAvailableWorkers(GM) + " / " + GM.player.fortress.workers + " / " + maxWorkers;
        GM.headerMgr.UpdateWorkerHeaderText();
    }

    public void UpdateBuildingSpace()
    {
        maxBuildingSpace = GM.player.fortress.CalculateMaxBuildingSpace(GM);
        double used = 0;
        foreach (BuildingSlot slot in buildingSlots)
        {
            // A building counts toward used space once built or while its first construction is
            // running.
            if (slot.building != null && slot.data != null && (slot.building.level > 0 || slot.building.currentlyUpgrading >= 0))
            {
                used += slot.buildingSpaceUsed;
            }
        }
        // Stored on the player so ConstructionBlocker can compare it with maxBuildingSpace.
        GM.player.fortress.fortressSpaceUsed = used;
        buildingSpaceText.text = used.ToString("n0") + " / " + maxBuildingSpace.ToString("n0");

        if (pendingBuildingSpaceGainAmount > 0)
        {
            GM.PopUpBox("Building Space Gained", "Clearing that tunnel gave your fortress " + pendingBuildingSpaceGainAmount + " more building space!", 2, Feature.fortress);
            pendingBuildingSpaceGainAmount = 0;
        }
    }

    // ---- Header & panels ----

    void UpdateHeader()
    {
        fortressXpBar.value = fortressFeature.GetXpPercentage();
        fortressXpText.text = fortressFeature.GetXpString();
        fortressLevelText.text = fortressFeature.level.ToString("n0");
        fortressNameText.text = GM.player.fortress.fortressName;
        // Upgrade points are recomputed only when the fortress level changes, not on every tick.
        if (shownLevel != fortressFeature.level)
        {
            shownLevel = fortressFeature.level;
            UpdateUpgradePoints();
        }
    }

    public void UpdateForemanHeader()
    {
        Foreman foreman = GM.foremanMgr.currentForeman;
        // With no foreman the header, crews and efficiency are left as they were.
        if (foreman == null)
        {
            return;
        }
        foremanHeaderImage.sprite = Resources.Load<Sprite>("Icons/Foremen/foreman" + foreman.id);
        foremanHeaderText.text = GM.foremanMgr.GetForemanData(foreman.id).name;
        UpdateBuildCrews();
        // CalcBuildEffMod also recomputes build speed, which reads the foreman's values.
        CalcBuildEffMod();
    }

    public void ShowForemanPanel()
    {
        CustomFunctions.ShowObject(foremanPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        GM.foremanMgr.detailsShowing = true;
        GM.foremanMgr.ShowForemanDetails(GM.player.fortress.currentForemanID);
    }

    public void HideForemanPanel()
    {
        CustomFunctions.HideObject(foremanPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        GM.foremanMgr.detailsShowing = false;
    }

    public void ShowTavernPanel()
    {
        GM.tavern.ShowTavernPanel();
    }

    public void ShowCartographyPanel()
    {
        cartographer.ShowCartographerPanel();
    }

    public void ShowManageBuildingPanel(Building building, BuildingSlot slot)
    {
        // Locked buildings (level below 0) do not open the panel, and the previous selection
        // stays.
        if (building == null || building.level < 0)
        {
            return;
        }
        selectedBuilding = building;
        selectedSlot = slot;
        selectedData = slot.data;
        manageOpen = true;
        CustomFunctions.ShowObject(manageBuildingPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        manageBuildingImage.sprite = slot.buildingImage.sprite;
        manageBuildingName.text = selectedData.buildingName;
        manageBuildingDesc.text = selectedData.buildingDesc;
        // Built buildings show the level of upgrade 5 as their prestige.
        manageBuildingLevel.text = building.level <= 0 ? "Not Built" : "Prestige " + building.GetBuildingUpgrade(5).level;

        for (int i = 0; i < upgradeButtons.Length; i++)
        {
            upgradeButtons[i].gameObject.SetActive(i < selectedData.buildingUpgradeData.Count);
            if (i < selectedData.buildingUpgradeData.Count)
            {
                BuildingUpgradeData data = selectedData.buildingUpgradeData[i];
                // Before a building is built only upgrade 5 can be picked, since that is its
                // construction.
                upgradeButtons[i].interactable = building.level > 0 || data.upgradeID == 5;
                upgradeButtons[i].GetComponentInChildren<TextMeshProUGUI>().text = data.upgradeName + "\n" + Math.Max(0, building.GetBuildingUpgrade(data.upgradeID).level) + " / " + data.maxLevel;
            }
        }

        bool producer = selectedData.buildingType == BuildingType.Producer && building.level > 0;
        workerBox.gameObject.SetActive(producer);
        buildingWorkersText.text = building.workersAssigned.ToString("n0");
        UpdateProductionPanel();
        // Unbuilt buildings, or a building without the last selected upgrade, open on upgrade 5.
        UpdateUpgradeCosts(building.level <= 0 || selectedData.GetBuildingUpgradeData(cureentSelectedUpgrade) == null ? 5 : cureentSelectedUpgrade);

        Hint hint = GM.player.GetHint(3001);
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.down, 243, 272, "This is where buildings get built and upgraded.", "Look\nHere", 24);
            hint.CompleteHint();
        }
    }

    public void HideManageBuildingPanel()
    {
        manageOpen = false;
        CustomFunctions.HideObject(manageBuildingPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void SelectUpgrade(int index)
    {
        // index is a button position; it is turned into that upgrade's id before use.
        UpdateUpgradeCosts(selectedData.buildingUpgradeData[index].upgradeID);
    }

    public void UpdateUpgradeCosts(int upgradeID)
    {
        // Recorded first so StartConstruction and the tick refresh use the upgrade on display.
        cureentSelectedUpgrade = upgradeID;
        BuildingUpgradeData data = selectedData.GetBuildingUpgradeData(upgradeID);
        BuildingUpgrade upgrade = selectedBuilding.GetBuildingUpgrade(upgradeID);
        UpgradeCost cost = data.GetUpgradeCost(NextLevel(upgrade));

        upgradeNameText.text = data.upgradeName;
        upgradeDescText.text = data.upgradeDesc;
        // Prestige shows its level and the next one; other upgrades show the current effect (0, or
        // 1 for x-multipliers, before the first level) and the next level's effect, or "(Max)".
        upgradeEffectText.text = upgradeID == 5 ? "Prestige " + Math.Max(0, upgrade.level) + (cost == null ? "" : " > " + cost.level)
            : DisplayConversions.FormatBonusForDisplay(GlobalModTypes.none, upgrade.level > 0 ? upgrade.effectAmount : data.upgradeDisplayType == UpgradeDisplayType.xMultiplier ? 1 : 0, data.upgradeDisplayType, 2)
              + (cost == null ? " (Max)" : " > " + DisplayConversions.FormatBonusForDisplay(GlobalModTypes.none, upgrade.level > 0 ? upgrade.GetNextLevelEffectAmout(data) : data.effectAmountBase, data.upgradeDisplayType, 2));

        List<Resource> costs = GetConstructionCost(selectedBuilding, upgradeID);
        for (int i = 0; i < costBoxes.Length; i++)
        {
            // Cost boxes are hidden while the building is under construction, since nothing can be
            // paid then.
            if (i < costs.Count && selectedBuilding.currentlyUpgrading < 0) costBoxes[i].AddResourceCost(costs[i]);
            else costBoxes[i].gameObject.SetActive(false);
        }

        double speed = selectedBuilding.level <= 0 ? globalNewBuildSpeedBonus : upgradeID == 5 ? globalRenovateBuildSpeedBonus : globalUpgradeBuildSpeedBonus;
        if (selectedBuilding.currentlyUpgrading >= 0)
        {
            // Remaining time divided by the speed bonus of the kind being built gives real time
            // left.
            upgradeTimeText.text = DisplayConversions.FormatTime_D_H_M_S(selectedBuilding.buildTimeToGo / (float)speed) + " left";
            constructButtonText.text = "Building...";
        }
        else
        {
            upgradeTimeText.text = cost == null ? "" : DisplayConversions.FormatTime_D_H_M_S(cost.timeToComplete / (float)speed);
            // "Queue" takes priority when every crew is busy, telling the player the order will
            // wait.
            constructButtonText.text = currentBuildEfforts >= totalBuildCrews ? "Queue" : selectedBuilding.level <= 0 ? "Construct" : upgradeID == 5 ? "Renovate" : "Upgrade";
        }
        // The button follows the same checks StartConstruction makes.
        constructButton.interactable = ConstructionBlocker(selectedBuilding, upgradeID) == "";
        superchargeButton.interactable = selectedBuilding.currentlyUpgrading >= 0 && !selectedBuilding.buildSuperCharged;
    }

    // ---- Upgrade overlay ----

    public void ToggleOverlay()
    {
        if (overlayOpen)
        {
            CustomFunctions.HideObject(overlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            // Clearing the node on close keeps a stale node from being confirmed later.
            selectedUpgNode = null;
        }
        else
        {
            CustomFunctions.ShowObject(overlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            confirmUpgradesToggle.SetIsOnWithoutNotify(GM.player.fortress.confirmUpgrades);
            UpdateUpgradePoints();
            UpdateOverlayBonuses();
        }
        // The flag flips after the panel is shown or hidden, so the branch above reads the old
        // state.
        overlayOpen = !overlayOpen;
    }

    public void ToggleConfirmUpgrades()
    {
        GM.player.fortress.confirmUpgrades = !GM.player.fortress.confirmUpgrades;
        confirmUpgradesToggle.SetIsOnWithoutNotify(GM.player.fortress.confirmUpgrades);
    }

    public void UpdateUpgradePoints()
    {
        availableUpgPoints = GM.player.fortress.GetAvailableUpgPoints(GM);
        currentUpgPointsText.text = availableUpgPoints.ToString("n0");
    }

    public void UpdateOverlayBonuses()
    {
        fortressBonusesText.text = DisplayConversions.Xmult(globalNewBuildSpeedBonus, 2) + "\n"
            + DisplayConversions.Xmult(globalRenovateBuildSpeedBonus, 2) + "\n"
            + DisplayConversions.Xmult(globalUpgradeBuildSpeedBonus, 2) + "\n"
            + DisplayConversions.Xmult(newBuildEffMod, 2) + "\n"
            + DisplayConversions.Xmult(renovateBuildEffMod, 2) + "\n"
            + DisplayConversions.Xmult(upgradeBuildEffMod, 2) + "\n"
            + DisplayConversions.Xmult(globalGatherBonus, 2) + "\n"
            + totalBuildCrews.ToString("n0") + "\n"
            + maxWorkers.ToString("n0") + "\n"
            + maxBuildingSpace.ToString("n0");
    }

    public void CheckForUnlocks(int id)
    {
        // A locked node unlocks once each required upgrade is at or above the matching level; a
        // node with no requirements unlocks on the first call.
        foreach (FeatureUpgradeNode node in featureUpgradeNodes)
        {
            if (node.upgrade == null || node.upgrade.unlocked) continue;
            bool unlocked = true;
            for (int i = 0; i < node.data.unlockNodeRequired.Count; i++)
            {
                if (GM.player.fortress.GetFeatureUpgrade(node.data.unlockNodeRequired[i]).level < node.data.unlockLevelsRequired[i]) unlocked = false;
            }
            if (unlocked) node.UnlockNode(Feature.fortress);
        }

        // Then values that depend on the upgraded id are recomputed; 400 through 507 affect
        // production.
        switch (id)
        {
            case 200: UpdateBuildingSpace(); break;
            case 202: case 2021: GM.player.fortress.CalculateMaxWorkers(GM); UpdateWorkerText(); break;
            case 300: GM.foremanMgr.UpdateForemanTrainingSpeedBonus(); break;
            case 1021: GM.UpdateResourceCap(); break;
            case >= 400 and <= 507: UpdateAllProduction(); break;
        }
    }

    public void ShowUpgradeConfirmationBox(FeatureUpgradeNode node)
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        selectedUpgNode = node;
        confirmationImage.sprite = node.upgradeImage.sprite;
        confirmationText.text = "Confirm upgrading\n\n<smallcaps>" + node.data.name + "</smallcaps>\n(" + node.data.desc + ")?";
    }

    public void ConfirmUpgrade()
    {
        // selectedUpgNode must have been set by ShowUpgradeConfirmationBox first.
        selectedUpgNode.Upgrade();
        selectedUpgNode = null;
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void CancelUpgrade()
    {
        selectedUpgNode = null;
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }
}
