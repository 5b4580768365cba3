/*
 * Drives the garden screen. Update adds frame time to a one-second tick, which advances every plot
 * box, and to a slower tick, which turns counted crops into relic charge, refreshes XP, recomputes
 * bonuses and raises alerts. UpdateBonuses derives the cached multipliers that the display methods
 * use to divide or scale plot values: engineering output, prep and regrow speed, harvest amount
 * and growth cycle time. Plot actions use a two-step confirmation. The action first shows a panel
 * and records confirmMode, then ConfirmAction sets confirmRecd and calls the action again, which
 * performs it and clears the flag. The manage, select-plant, troll upgrade, confirmation and
 * overlay panels share selectedPlot, selectedPlant and the filtered upgrade id list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

/// <summary>
/// Update dereferences gardenFeature on every frame, so SetupOnStartup has to run before the first
/// Update. SetupOnStartup assigns gardenFeature, gardenBuilding and gardeningParty, and it relies
/// on the child arrays that Awake fills.
/// </summary>
public class GardenMgr : MonoBehaviour
{
    /// <summary>
    /// Every method reaches player save data and the other managers through this reference, so it
    /// must be assigned before SetupOnStartup runs.
    /// </summary>
    public GameManager GM;

    /// <summary>
    /// Seconds accumulated toward the next fast tick. It is reset to zero after each tick, so any
    /// overshoot past one second is passed to the boxes once and then dropped.
    /// </summary>
    public float gardenTickTime;
    public readonly float gardenTickPeriod = 1f;
    public readonly float slowGardenTickPeriod = 34.9f;
    /// <summary>
    /// Starts at 27.3 of the 34.9-second period, so the first slow tick fires about 7.6 seconds of
    /// running, unlocked time after start instead of a full period later.
    /// </summary>
    public float slowGardenTickTime = 27.3f;
    /// <summary>
    /// Zero-based index of the last troll upgrade page, not a page count. BuildFilteredUpgIdList
    /// sets it, and ChangeUpgradePage wraps between 0 and this value and displays it plus one.
    /// </summary>
    public int totalUpgradePages = 1;

    public Building gardenBuilding;
    public Party gardeningParty;
    /// <summary>
    /// Plot shown in the manage panel. ShowManagePlotPanel sets it and HideManagePlotPanel clears
    /// it to null, so methods that read it are only valid while that panel is open.
    /// </summary>
    public GardenPlot selectedPlot;
    /// <summary>
    /// Plant id chosen in the select-plant panel, with 0 meaning none. HideSelectPlantPanel resets
    /// it to 0 after PlantThisPlant has used it.
    /// </summary>
    public int selectedPlant;
    public PlantData selectedPlantData;
    [Header("Header plus main screen stuff")]
    public GameFeature gardenFeature;
    /// <summary>
    /// Troll upgrade ids that pass the hide-unfound and hide-maxed filters, kept in the order
    /// GardenUpgradeData returns them. ShowUpgradePanel pages through this list.
    /// </summary>
    private List<int> filteredIdList = new List<int>();

    public Slider gardenXpBar;
    public TMP_Text gardenXpText;
    public TextMeshProUGUI gardenLevelText;
    public Image gardenLevelImage;
    public TextMeshProUGUI gardenerChatText;
    public TextMeshProUGUI workersText;
    public Image quickPlantImage;
    public PlantData quickPlantData;

    [Header("Feature Overlay Panel")]
    private bool overlayOpen = false;
    public Transform featureOverlayPanel;
    public TMP_Text gardenHeroesText;
    public TMP_Text gardenHeroesBonusText;
    public TMP_Text gardenBonusesText;
    public TMP_Text gardenMetricsText;
    public List<Toggle> confirmActionToggle;
    public List<Toggle> confirmTrollToggle;
    public List<Toggle> hideUnfoundTrollToggle;
    public List<Toggle> hideMaxedTrollToggle;

    [Header("Next plant box")]
    public Image nextPlantIcon;
    public TextMeshProUGUI engineeringLabel;
    public TextMeshProUGUI nextPlantDuration;
    public Transform nextPlantTip;

    [Header("Resource Boxes")]
    public Transform plantBoxContainer;
    public ResourceBox[] plantBoxes;

    [Header("Garden Plot Boxes")]
    public Transform gardenPlotContainer;
    public GardenPlotBox[] gardenPlotBoxes;

    [Header("Manage Plot Panel")]
    public bool managePlotPanelOpen;
    public Transform managePlotPanel;
    public TextMeshProUGUI plotNumberText;
    public Transform prevPlotButton;
    public Transform nextPlotButton;
    public Image currentActivityImage;
    public Button harvestButton;
    public Button replantButton;
    public Button changePlantButton;
    public Button bioEngineerButton;
    public TextMeshProUGUI currentHarvestQtyText;
    public TextMeshProUGUI currentHarvestPerHourText;
    public TextMeshProUGUI currentActivityText;
    public TextMeshProUGUI currentActivityDurationText;
    public TextMeshProUGUI growthCyclesText;
    public TextMeshProUGUI[] upgradeLevelText;
    public TextMeshProUGUI[] upgradeCostText;
    public Image[] upgradeImage;
    public TextMeshProUGUI[] upgradeValueText;
    public Button[] upgradeButton;
    public TextMeshProUGUI statsText;
    public ImageAnimation manageAnimation;
    public Transform automationBox;
    public Toggle autoHarvestToggle;
    public Toggle advancePlantToggle;
    public TMP_InputField autoHarvestInput;
    public Transform soilQualityBox;
    public TMP_Text soilQualityText;

    [Header("Select Plant Panel")]
    public Transform selectPlantPanel;
    public Image selectedPlantImage;
    public Transform selectPlantsButtonContainer;
    public Button[] selectPlantsButtons;
    public TextMeshProUGUI selectedPlantNameText;
    public TextMeshProUGUI selectedPlantGrowthDurationText;
    public TextMeshProUGUI selectedPlantPrepText;
    public TextMeshProUGUI selectedPlantReplantText;
    public TextMeshProUGUI selectedPlantGrowthQtyText;
    public Button plantThisPlantButton;

    [Header("Upgrades Panel")]
    public Transform upgradesPanel;
    public Transform upgradeBoxContainer;
    public GardenUpgradeSlot[] gardenUpgradeSlots;
    public TextMeshProUGUI upgradePageText;
    public Button prevUpgradePageButton;
    public Button nextUpgradePageButton;
    /// <summary>
    /// Zero-based page of the filtered troll list currently displayed.
    /// </summary>
    public int currentUpgradePage = 0;
    /// <summary>
    /// Tracks whether the troll panel is shown, so paging redraws in place without replaying the
    /// show animation.
    /// </summary>
    private bool upgradesOpen;

    [Header("Confirmation Panel")]
    public Transform confirmationPanel;
    public TMP_Text confirmationText;
    public Image confirmationImage;
    /// <summary>
    /// Slot waiting for a confirmed troll purchase. It is only read when confirmMode is troll.
    /// </summary>
    private GardenUpgradeSlot selectedUpgradeSlot;

    /// <summary>
    /// ConfirmAction sets this just before it calls the confirmed action again, so that call gets
    /// past its confirmation guard. Each action resets it to false when it completes.
    /// </summary>
    public bool confirmRecd = false;
    /// <summary>
    /// Selects which action ConfirmAction dispatches to. Each Show...Confirmation method sets it.
    /// </summary>
    private string confirmMode;

    [Header("Saved Values")]
    public double indivEnginneringEffectMultiple = 1;
    public double engineeringEffectMult = 1;
    public double regrowRedutionMult = 1;
    public double prepRedutionMult = 1;
    public double gardenHarvestAmountMult = 1;
    public double gardenGrowthCycleTime = 1;
    /// <summary>
    /// Crops counted since the last slow tick. The slow tick turns them into relic charge and then
    /// resets this to zero.
    /// </summary>
    public double trackingCropsGrown = 0;


    private void Awake()
    {
        // Collects child components in hierarchy order, and that order fixes the index mapping
        // used later: plot box i shows plot i, plant box i shows plant i+1, and select button n is
        // enabled for plant n. Only objects that are active at Awake are collected.
        plantBoxes = plantBoxContainer.GetComponentsInChildren<ResourceBox>();
        gardenPlotBoxes = gardenPlotContainer.GetComponentsInChildren<GardenPlotBox>();
        selectPlantsButtons = selectPlantsButtonContainer.GetComponentsInChildren<Button>();
        gardenUpgradeSlots = upgradeBoxContainer.GetComponentsInChildren<GardenUpgradeSlot>();
    }

    public void SetupOnStartup()
    {
        // Caches the garden feature, building and party. Update, UpdateBonuses and AdjustWorkers
        // dereference all three.
        gardenFeature = GM.player.GetFeature(Feature.garden);
        gardenBuilding = GM.player.fortress.GetBuilding(48);
        gardeningParty = GM.heroMgr.GetParty(Activities.garden);

        // Binds plot boxes to saved plots in list order, which needs at least as many boxes as
        // plots. Boxes left over are deactivated.
        int i = 0;
        foreach(GardenPlot plot in GM.player.garden.gardenPlots)
        {
            gardenPlotBoxes[i].LoadGardenPlot(plot);
            i++;
        }
        for(; i < gardenPlotBoxes.Length; i++)
        {
            gardenPlotBoxes[i].gameObject.SetActive(false);
        }

        // Plants are numbered 1 to 30, and box i-1 shows plant i. Each box image is renamed after
        // its resource type so that its tooltip key is distinct. Plants above highestUnlockedPlant
        // stay hidden; with 4 unlocked, boxes 4 to 29 are hidden.
        for(i = 1; i <= 30; i++)
        {
            PlantData data = PlantData.GetPlantData(i);
            plantBoxes[i - 1].AssignResource(GM.player.GetResource(data.type), 0.50f, false);
            plantBoxes[i - 1].GetComponentInChildren<Image>().name = data.type.ToString() + "ResBoxImage";
            GM.tooltipPopup.tooltips[plantBoxes[i - 1].GetComponentInChildren<Image>().name] = "<size=20>" + data.displayName + "</size>";

            if(i > GM.player.garden.highestUnlockedPlant)
            {
                plantBoxes[i - 1].HideThis();
            }
            else
            {
                plantBoxes[i - 1].ShowThis(1f);
            }
        }

        // The calls with 0 only redraw. ChangeQuickPlant(0) loads quickPlantData, which
        // ShowQuickPlantAllConfirmation reads later, and AdjustWorkers(0) refreshes the worker
        // text and the bonuses.
        BuildFilteredUpgIdList();
        ChangeQuickPlant(0);
        AdjustWorkers(0);
        UpdateGardenXpBar();
        UpdateBonuses();

        SetNextPlantImage();

        // Syncs toggle groups 1 to 4 with their saved flags.
        for(i = 1; i < 5; i++)
        {
            SetConfirmationToggle(i);
        }

        UpdateGardenChat("none");
    }

    private void Update()
    {
        // Nothing advances while the feature is locked, so both timers keep their values until it
        // unlocks.
        if(gardenFeature.unlocked == false)
        {
            return;
        }

        // The timers only advance while the game is running. The checks below still run, but they
        // cannot newly trigger.
        if(GM.gameIsRunning == true)
        {
            gardenTickTime += Time.deltaTime;
            slowGardenTickTime += Time.deltaTime;
        }

        // Boxes receive the actual elapsed time, for example 1.016 when a frame overshoots. The
        // reset below then drops the remainder.
        if(gardenTickTime >= gardenTickPeriod)
        {
            foreach(GardenPlotBox box in gardenPlotBoxes)
            {
                box.UpdateBox(gardenTickTime);
            }

            // The manage panel is refreshed only when it is open and the garden tab is current,
            // since selectedPlot is null otherwise.
            if(managePlotPanelOpen == true && GM.currentTab == GM.gardenGroup)
            {
                UpdateManagePlotPanel();
            }

            SetBioengineeringHeader();

            gardenTickTime = 0;
        }

        // On the slow tick, crops tallied since the previous slow tick become relic charge. The
        // counter is then cleared so that no crop is counted twice.
        if(slowGardenTickTime >= slowGardenTickPeriod)
        {
            gardeningParty.GainRelicCharge(RelicChargeMode.plantsGrown, (float)trackingCropsGrown, GM);

            trackingCropsGrown = 0;
            UpdateGardenXpBar();
            UpdateBonuses();
            CheckForAlerts();
            slowGardenTickTime = 0;
        }
    }

    /// <summary>
    /// Switches the music and the header rotation, shows the welcome hint once, and restarts the
    /// box animations that DeactivateTab stops.
    /// </summary>
    public void ActivateTab()
    {
        BGMcontroller.Instance.SwapMusic(AudioTrack.garden, GM.player.settings.audioVolume);
        GM.headerMgr.InitiateSpecialRotation(11);

        // Each hint is shown once. CompleteHint marks it, so later calls skip the box.
        Hint hint = GM.player.GetHint(70);
        if(hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Welcome to the Garden feature.  Here you will grow plants in pursuit of upgrades for the garden and your account.", "Look\nHere", 220);
            hint.CompleteHint();
        }

        foreach(GardenPlotBox box in gardenPlotBoxes)
        {
            box.StartAnimation();
        }
    }

    /// <summary>
    /// Only +1 and -1 change the assignment: +1 needs a free fortress worker and -1 needs at least
    /// one assigned worker. Any other value, such as 0 at startup, only refreshes the display.
    /// </summary>
    public void AdjustWorkers(int amount)
    {
        if(amount == 1 && GM.player.fortress.GetAvailableWorkers(GM) > 0)
        {
            gardenFeature.AddWorker(GM);
        }
        else if(amount == -1 && gardenFeature.assignedWorkers > 0)
        {
            gardenFeature.RemoveWorker(GM);
        }

        // When the overlay is open, clearing the flag makes ToggleFeatureOverlay take its show
        // branch. That branch redraws the overlay, runs UpdateBonuses and sets the flag back to
        // true. When the overlay is closed, UpdateBonuses is called directly.
        if(overlayOpen == true)
        {
            overlayOpen = !overlayOpen;
            ToggleFeatureOverlay();
        }
        else
        {
            UpdateBonuses();
        }

        workersText.text = gardenFeature.assignedWorkers.ToString("n0");
        // Keeps the fortress screen's slot for the garden building in step with the new worker
        // count.
        GM.fortressMgr.GetBuildingSlot(gardenBuilding.id).UpdateWorkers();
    }

    /// <summary>
    /// Rebuilds filteredIdList and the page count. It must run again whenever a hide flag changes
    /// or a troll is found or levelled, before the pages are redrawn.
    /// </summary>
    public void BuildFilteredUpgIdList()
    {
        filteredIdList.Clear();

        foreach(int id in GardenUpgradeData.GetUpgradeIdList())
        {
            GardenUpgrade up = GM.player.garden.GetGardenUpgrade(id);

            // An upgrade missing from the player's list, meaning not yet found, passes only when
            // hideUnfoundTrolls is off.
            if(up != null | GM.player.garden.hideUnfoundTrolls == false)
            {
                GardenUpgradeData upData = GardenUpgradeData.GetGardenUpgradeData(id);

                // Because | binds tighter than ||, this reads: unfound, or (below max level or
                // maxed trolls not hidden). An unfound troll that passed the first check is
                // therefore always kept, and a found maxed one is kept only while hideMaxedTrolls
                // is off.
                if(up == null || up.level < upData.maxLevel | GM.player.garden.hideMaxedTrolls == false)
                {
                    filteredIdList.Add(id);
                }
            }
        }

        // Computes the index of the last page. For example, 25 ids over 12 slots gives
        // floor(24/12) = 2, so pages 0 to 2; exactly 24 ids gives floor(23/12) = 1. An empty list
        // gives -1.
        totalUpgradePages = Convert.ToInt16(Math.Floor((float)(filteredIdList.Count - 1)/(float)gardenUpgradeSlots.Length));
    }

    /// <summary>
    /// Hides the confirmation panel. ConfirmAction also ends here, so the panel closes whether or
    /// not the action ran.
    /// </summary>
    public void CancelAction()
    {
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Cycles quickPlant through 1..highestUnlockedPlant and wraps at both ends. With 5 unlocked,
    /// +1 from 5 gives 1 and -1 from 1 gives 5. Direction 0 only reloads quickPlantData and the
    /// icon.
    /// </summary>
    public void ChangeQuickPlant(int direction)
    {
        if(direction > 0)
        {
            if(GM.player.garden.quickPlant < GM.player.garden.highestUnlockedPlant)
            {
                GM.player.garden.quickPlant++;
            }
            else
            {
                GM.player.garden.quickPlant = 1;
            }
        }
        else if(direction < 0)
        {
            if(GM.player.garden.quickPlant <= 1)
            {
                GM.player.garden.quickPlant = GM.player.garden.highestUnlockedPlant;
            }
            else
            {
                GM.player.garden.quickPlant--;
            }
        }

        quickPlantData = PlantData.GetPlantData(GM.player.garden.quickPlant);
        quickPlantImage.sprite = CustomFunctions.GetResourceSprite(quickPlantData.type);
    }

    /// <summary>
    /// Reveals boxes for resources the player now holds; it is called after a harvest so newly
    /// gained plants appear. The updateFrequency test limits this to boxes whose updateFrequency is
    /// zero or below.
    /// </summary>
    public void CheckForNewGardenResources()
    {
        foreach(ResourceBox box in plantBoxes)
        {
            if(box.resource.amount > 0 && box.updateFrequency <= 0)
            {
                box.ShowThis(1f);
            }
        }
    }

    /// <summary>
    /// Wraps within 0..totalUpgradePages. With a total of 2, +1 from page 2 goes to 0 and -1 from 0
    /// goes to 2. Direction 0 redraws the current page, which ToggleConfirmationBox uses after
    /// refiltering.
    /// </summary>
    public void ChangeUpgradePage(int direction)
    {
        if(direction > 0)
        {
            if(currentUpgradePage < totalUpgradePages)
            {
                currentUpgradePage++;
            }
            else
            {
                currentUpgradePage = 0;
            }
        }
        else if(direction < 0)
        {
            if(currentUpgradePage > 0)
            {
                currentUpgradePage--;
            }
            else
            {
                currentUpgradePage = totalUpgradePages;
            }
        }
        // The page is shown one-based, so index 0 with a last index of 2 reads Page 1 of 3.
        upgradePageText.text = "Page " + (currentUpgradePage + 1) + " of " + (totalUpgradePages + 1);
        ShowUpgradePanel();
    }

    /// <summary>
    /// Counts idle plots and plots whose growth cycles exceed their upgrade-1 value plus 3; a value
    /// of 2 flags plots past 5 cycles. Feature alerts 0 and 1 are set or cleared on every call.
    /// </summary>
    public void CheckForAlerts()
    {
        int emptyPlots = 0;
        int maxedPlots = 0;

        foreach(GardenPlot plot in GM.player.garden.gardenPlots)
        {
            if(plot.currentActivity == GardenPlotFunction.none)
            {
                emptyPlots++;
            }

            if(plot.GetNumberOfCycles(GM) > plot.GetUpgradeValue(1) + 3)
            {
                maxedPlots++;
            }
        }

        if(emptyPlots == 0)
        {
            gardenFeature.ClearAlert(0);
        }
        else
        {
            gardenFeature.AddAlert(0, emptyPlots + " garden plot" + CustomFunctions.PluralOrNot(emptyPlots, false) + " " + CustomFunctions.IsOrAre(emptyPlots) + " laying fallow!", 30f);
        }

        if(maxedPlots == 0)
        {
            gardenFeature.ClearAlert(1);
        }
        else
        {
            gardenFeature.AddAlert(1, maxedPlots + " garden plot" + CustomFunctions.PluralOrNot(maxedPlots, false) + " " + CustomFunctions.IsOrAre(maxedPlots) + " exceeded the peak growing cycle limit", 30f);
        }

        // The feature alerts above are always kept current. Only the menu highlight depends on the
        // gardenAlert setting.
        if(GM.player.settings.IsEnabled(SettingType.gardenAlert) == false)
        {
            return;
        }

        if(emptyPlots > 0 || maxedPlots > 0)
        {
            GM.menuController.SetAlert(Feature.garden, 5f);
        }
    }

    /// <summary>
    /// Second half of the confirmation flow. It sets confirmRecd so the action it calls again skips
    /// its own prompt, dispatches on confirmMode, then hides the panel. In the troll case it calls
    /// the slot's purchase instead, and this method does not reset confirmRecd for that case.
    /// </summary>
    public void ConfirmAction()
    {
        confirmRecd = true;
        switch(confirmMode)
        {
            case "troll":
                selectedUpgradeSlot.PurchaseUpgrade();
                break;
            case "quickEngineer":
                QuickEngineerAll();
                break;
            case "quickHarvest":
                QuickHarvestAll();
                break;
            case "quickPlant":
                QuickPlantAll();
                break;
            case "harvest":
                HarvestSelectedPlot();
                break;
            case "engineer":
                StartEngineering();
                break;
            case "replant":
                Replant();
                break;
            case "plantThisPlant":
                PlantThisPlant();
                break;
        }
        CancelAction();
    }

    /// <summary>
    /// Reverses ActivateTab's header rotation and stops the box animations.
    /// </summary>
    public void DeactivateTab()
    {
        GM.headerMgr.EndSpecialRotation();

        foreach(GardenPlotBox box in gardenPlotBoxes)
        {
            box.StopAnimation();
        }
    }

    /// <summary>
    /// Writes eight newline-separated values in a fixed order. The last two are seconds formatted
    /// as time.
    /// </summary>
    public void DisplayPlotStats()
    {
        PlantData data;
        string lastHarvestRes = "None";


        // If no plant data is found for lastHarvested, None is shown instead of a resource name.
        data = PlantData.GetPlantData(selectedPlot.lastHarvested);
        if(data != null)
        {
            Resource res = new Resource(data.type, 1);
            lastHarvestRes = res.DisplayName();
        }

        int consecutiveHarvestCount = selectedPlot.consecutiveHarvestCount;

        int totalHarvests = Convert.ToInt32(selectedPlot.metrics.GetMetricValue(MetricType.totalHarvests));
        double plantsHarvested = selectedPlot.GetTotalPlantsGrown();
        int plantsDiscovered = selectedPlot.plantsGrown.Count;
        double largestHarvest = selectedPlot.metrics.GetMetricValue(MetricType.largestHarvest);
        double longestHarvest = selectedPlot.metrics.GetMetricValue(MetricType.longestHarvest);
        double bioengineeringTime = selectedPlot.metrics.GetMetricValue(MetricType.bioengineeringTime);

        statsText.text =
            lastHarvestRes + 
        "\n" + consecutiveHarvestCount.ToString("n0") + 
        "\n" + totalHarvests.ToString("n0") +
        "\n" + plantsHarvested.ToString("n0") +
        "\n" + plantsDiscovered.ToString("n0") +
        "\n" + largestHarvest.ToString("n0") +
        "\n" + DisplayConversions.FormatTime_D_H_M_S((float)longestHarvest, 2) +
        "\n" + DisplayConversions.FormatTime_D_H_M_S((float)bioengineeringTime, 2);
    }

    /// <summary>
    /// These checks run before the confirmation prompt. A plot that is not growing, or has nothing
    /// to harvest, returns silently without asking.
    /// </summary>
    public void HarvestSelectedPlot()
    {
        if(selectedPlot.currentActivity != GardenPlotFunction.grow)
        {
            return;
        }

        if(selectedPlot.GetCurrentHarvestAmount(GM) <= 0)
        {
            return;
        }

        // Refreshes the cached multipliers so they reflect the current state before the harvest
        // runs.
        UpdateBonuses();

        // The guard reads confirmRecd through GM.gardenMgr, while the reset below writes this
        // instance. Both must be the same object for the two-step confirmation to finish.
        if(GM.player.garden.confirmGardenActions == true && GM.gardenMgr.confirmRecd == false)
        {
            ShowActionConfirmation("harvest");
            return;
        }

        // After the harvest, the panel, every box, the XP bar and the resource boxes are redrawn.
        selectedPlot.Harvest(GM);

        ShowManagePlotPanel(selectedPlot);
        UpdateAllPlotActivities();
        UpdateGardenXpBar();
        CheckForNewGardenResources();

        // Cleared once the action has run, so the next action asks for confirmation again.
        confirmRecd = false;
    }

    /// <summary>
    /// Clears selectedPlot and managePlotPanelOpen together, so Update never refreshes a panel that
    /// has no plot. Any plot box with its button panel open is closed as well.
    /// </summary>
    public void HideManagePlotPanel()
    {
        CustomFunctions.HideObject(managePlotPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        managePlotPanelOpen = false;
        selectedPlot = null;

        Hint hint = GM.player.GetHint(65);
        if(hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.up, 192, -30, "Now you want to see about upgrades?  Let's learn about trolls!", "Click\nHere", 0);
            hint.CompleteHint();
        }

        UpdateGardenChat("none");

        manageAnimation.Pause();
        foreach(GardenPlotBox box in GM.gardenMgr.gardenPlotBoxes)
        {
            if(box.isOpen)
            {
                box.HideButtonPanel();
            }
        }
    }

    /// <summary>
    /// Resets selectedPlant to 0, meaning none, and returns the gardener chat to the manage text.
    /// </summary>
    public void HideSelectPlantPanel()
    {
        CustomFunctions.HideObject(selectPlantPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        selectedPlant = 0;
        UpdateGardenChat("manage");
    }

    /// <summary>
    /// Clearing upgradesOpen makes the next ShowUpgradePanel play its show animation again. It also
    /// stops ToggleConfirmationBox from redrawing pages.
    /// </summary>
    public void HideUpgradesPanel()
    {
        CustomFunctions.HideObject(upgradesPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        UpdateGardenChat("none");
        upgradesOpen = false;
    }

    /// <summary>
    /// Finds the box whose plot id is one above the current one, matching by id rather than by
    /// array index. When nothing matches, as on the last plot, it wraps to the first box.
    /// </summary>
    public void NextPlot()
    {
        foreach(GardenPlotBox plot in gardenPlotBoxes)
        {
            if(plot.gardenPlot.id == selectedPlot.id + 1)
            {
                ShowManagePlotPanel(plot.gardenPlot);
                return;
            }
        }

        ShowManagePlotPanel(gardenPlotBoxes[0].gardenPlot);
        return;
    }

    /// <summary>
    /// If the same plant is already growing, this is a replant. Otherwise any growing crop is
    /// harvested first, then the plot enters transition with the new plant.
    /// </summary>
    public void PlantThisPlant()
    {
        if(GM.player.garden.confirmGardenActions == true && GM.gardenMgr.confirmRecd == false)
        {
            ShowActionConfirmation("plantThisPlant");
            return;
        }

        if(selectedPlot.currentlyGrowing == selectedPlant && selectedPlot.currentActivity == GardenPlotFunction.grow)
        {
            selectedPlot.Replant(GM);
        }     
        else
        {
            if(selectedPlot.currentActivity == GardenPlotFunction.grow)
            {
                selectedPlot.Harvest(GM);
            }

            selectedPlot.currentlyGrowing = selectedPlant;
            selectedPlot.currentActivity = GardenPlotFunction.transition;
            // Transition starts at twice the plant's minimum growth duration, so 600 becomes 1200.
            // UpdateManagePlotPanel shows this value divided by prepRedutionMult and scaled by the
            // plot's upgrade 3.
            selectedPlot.duration = PlantData.GetPlantData(selectedPlant).minimumGrowthDuration / 0.5f;
        }

        // Hiding the select panel resets selectedPlant, so it has to come after selectedPlant has
        // been read above.
        HideSelectPlantPanel();
        ShowManagePlotPanel(selectedPlot);
        UpdateAllPlotActivities();

        Hint hint = GM.player.GetHint(64);
        if(hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.upRight, 513, -98, "Feel free to look around this panel a bit then click here to close this panel", "Click\nHere", 0);
            hint.CompleteHint();
        }

        confirmRecd = false;
    }

    /// <summary>
    /// Uses the plot id directly as the box index, which relies on SetupOnStartup binding plot i to
    /// box i. From plot 0 it wraps to the last saved plot, for example index 3 of 4 plots.
    /// </summary>
    public void PreviousPlot()
    {
        if(selectedPlot.id > 0)
        {
            ShowManagePlotPanel(gardenPlotBoxes[selectedPlot.id - 1].gardenPlot);
        }
        else
        {
            ShowManagePlotPanel(gardenPlotBoxes[GM.player.garden.gardenPlots.Count - 1].gardenPlot);
        }
    }

    /// <summary>
    /// Every box is switched to bioengineering and redrawn, with growing plots harvested first.
    /// engineeringEffectMult is not recomputed here, so the header countdown uses the previous rate
    /// until the next UpdateBonuses call, such as the slow tick.
    /// </summary>
    public void QuickEngineerAll()
    {
        if(GM.player.garden.confirmGardenActions == true && GM.gardenMgr.confirmRecd == false)
        {
            GM.gardenMgr.ShowQuickEngineerConfirmation();
            return;
        }

        foreach(GardenPlotBox box in gardenPlotBoxes)
        {          
            if(box.gardenPlot.currentActivity == GardenPlotFunction.grow)
            {
                box.gardenPlot.Harvest(GM);
            }

            box.gardenPlot.StartEngineering();
            box.SetNewPlotActivity();
        }
        confirmRecd = false;
    }

    /// <summary>
    /// Only growing plots are harvested. Those where Harvest returns true are set idle, and the
    /// rest keep growing.
    /// </summary>
    public void QuickHarvestAll()
    {
        if(GM.player.garden.confirmGardenActions == true && GM.gardenMgr.confirmRecd == false)
        {
            GM.gardenMgr.ShowQuickHarvestConfirmation();
            return;
        }

        foreach(GardenPlotBox box in gardenPlotBoxes)
        {          
            if(box.gardenPlot.currentActivity == GardenPlotFunction.grow)
            {
                if(box.gardenPlot.Harvest(GM) == true)
                {
                    box.gardenPlot.currentActivity = GardenPlotFunction.none;
                }
            }
        }
        UpdateAllPlotActivities();
        UpdateGardenXpBar();
        confirmRecd = false;
    }

    /// <summary>
    /// Plots already growing the quick plant are replanted and skipped. Every other plot, whether
    /// growing, idle, bioengineering or transitioning, is moved to transition with the quick plant.
    /// Growing plots of a different plant are harvested through their box first.
    /// </summary>
    public void QuickPlantAll()
    {
        if(GM.player.garden.confirmGardenActions == true && GM.gardenMgr.confirmRecd == false)
        {
            GM.gardenMgr.ShowQuickPlantAllConfirmation();
            return;
        }

        foreach(GardenPlotBox box in gardenPlotBoxes)
        {
            if(box.gardenPlot.currentActivity == GardenPlotFunction.grow)
            {
                if(box.gardenPlot.currentlyGrowing == GM.player.garden.quickPlant)
                {
                    box.gardenPlot.Replant(GM);
                    continue;
                }
                else
                {
                    box.QuickHarvest();
                }        
            }

            box.gardenPlot.currentlyGrowing = GM.player.garden.quickPlant;
            box.gardenPlot.currentActivity = GardenPlotFunction.transition;
            // Uses the same doubled minimum duration as PlantThisPlant, so 300 becomes 600.
            box.gardenPlot.duration = PlantData.GetPlantData(GM.player.garden.quickPlant).minimumGrowthDuration / 0.5f;
        }
        UpdateAllPlotActivities();
        confirmRecd = false;
    }

    /// <summary>
    /// Adds only the confirmation step and does no activity check. ShowManagePlotPanel enables the
    /// replant button only when something is harvestable, or when an idle plot has grown a plant
    /// before.
    /// </summary>
    public void Replant()
    {
        if(GM.player.garden.confirmGardenActions == true && GM.gardenMgr.confirmRecd == false)
        {
            ShowActionConfirmation("replant");
            return;
        }

        selectedPlot.Replant(GM);
        ShowManagePlotPanel(selectedPlot);
        UpdateAllPlotActivities();

        confirmRecd = false;
    }

    /// <summary>
    /// Previews the plant for selectedPlot, which must be set. Growth time divides the base minimum
    /// by gardenGrowthCycleTime: 3600 / 1.2 = 3000 seconds. Quantity is the base amount times
    /// gardenHarvestAmountMult times the plot's upgrade 0: 10 x 1.5 x 2 = 30.
    /// </summary>
    public void SelectThisPlantToGrow(int plantID)
    {
        selectedPlant = plantID;
        PlantData data = PlantData.GetPlantData(plantID);
        selectedPlantImage.sprite = Resources.Load<Sprite>("Icons/Resources/" + data.type.ToString());
        selectedPlantImage.color = Color.white;
        selectedPlantNameText.text = data.displayName;

        selectedPlantGrowthDurationText.text = DisplayConversions.FormatTime_D_H_M_S(data.minimumGrowthDuration / (float)gardenGrowthCycleTime, 2);
        // Replant and prep times come from PlantData, using the cached reduction multipliers and
        // the plot's upgrade 3.
        selectedPlantReplantText.text = DisplayConversions.FormatTime_D_H_M_S(PlantData.GetEffectiveReplantTime(plantID, regrowRedutionMult, selectedPlot.GetUpgradeValue(3)), 2);
        selectedPlantPrepText.text = DisplayConversions.FormatTime_D_H_M_S(PlantData.GetEffectivePrepTime(plantID, prepRedutionMult, selectedPlot.GetUpgradeValue(3)), 2);
        selectedPlantGrowthQtyText.text = (data.baseGrowthAmount * gardenHarvestAmountMult * selectedPlot.GetUpgradeValue(0)).ToString("n0");
        plantThisPlantButton.interactable = true;

        Hint hint = GM.player.GetHint(63);
        if(hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.left, -172, -224, "This shows you the minimum amount of time needed to harvest this plant.  After this time, the amount you can harvest will gradually increase.", "Look\nHere", 224);
            hint.CompleteHint();
        }
    }

    /// <summary>
    /// Once all 30 plants are unlocked, the countdown is for bonus levels. The tooltip then lists
    /// each bonus minus 1 as a percentage, so 1.25 shows +25%.
    /// </summary>
    public void SetBioengineeringHeader()
    {
        if(GM.player.garden.highestUnlockedPlant >= 30)
        {
            engineeringLabel.text = "Next Bonus Engineered in:";
            GM.tooltipPopup.tooltips[nextPlantTip.name] =
                "<u><smallcaps>Current Bioengineering Bonuses:</smallcaps></u>" +
            "\n\n+" + DisplayConversions.Percentage(GM.player.garden.CalculateExcessEngLevelBonus(GM, GardenPlotFunction.grow) - 1, 1) + " Harvest Amount Bonus" +
            "\n\n" + DisplayConversions.Percentage(GM.player.garden.CalculateExcessEngLevelBonus(GM, GardenPlotFunction.transition) - 1, 1) + " New Crop Transition Speed" +
            "\n\n" + DisplayConversions.Percentage(GM.player.garden.CalculateExcessEngLevelBonus(GM, GardenPlotFunction.replant) - 1, 1) + " Regrow Prep Speed";
        }
        else
        {
            engineeringLabel.text = "Next Plant Bioengineered in:";
            GM.tooltipPopup.tooltips[nextPlantTip.name] = "This time is based on the collective efforts of all plots that are currently bioengineering";
        }


        // engineeringEffectMult is 0 when no plot is bioengineering, so Never is shown. Otherwise
        // effort left is converted at 3600 per unit: 2 effort at a multiplier of 4 gives 2 x 3600
        // / 4 = 1800 seconds.
        if(GM.gardenMgr.engineeringEffectMult <= 0)
        {
            nextPlantDuration.text = "Never";
        }
        else
        {
            nextPlantDuration.text = DisplayConversions.FormatTime_D_H_M_S((float)GM.player.garden.engineeringEffortLeft * 3600f / (float)GM.gardenMgr.engineeringEffectMult, 2);
        }
    }

    /// <summary>
    /// Rebuilds the whole manage panel for plot and makes that plot the selection. It runs after
    /// each plot action and whenever a countdown ends, and finishes with UpdateManagePlotPanel for
    /// the live numbers.
    /// </summary>
    public void ShowManagePlotPanel(GardenPlot plot)
    {
        CustomFunctions.ShowObject(managePlotPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        managePlotPanelOpen = true;
        selectedPlot = plot;

        // Plot navigation buttons are hidden when only one plot exists.
        if(GM.player.garden.gardenPlots.Count == 1)
        {
            prevPlotButton.gameObject.SetActive(false);
            nextPlotButton.gameObject.SetActive(false);
        }
        else
        {
            prevPlotButton.gameObject.SetActive(true);
            nextPlotButton.gameObject.SetActive(true);
        }

        plotNumberText.text = "Plot # " + (plot.id+1).ToString();

        switch(selectedPlot.currentActivity)
        {
            case GardenPlotFunction.engineer:
                
                // While some plants are still locked, the next plant's icon is drawn in black as a
                // silhouette. After all 30 are unlocked, the bonuses icon is shown instead.
                if(GM.player.garden.highestUnlockedPlant < 30)
                {
                    currentActivityImage.sprite = Resources.Load<Sprite>("Icons/Resources/" + PlantData.GetPlantData(GM.player.garden.highestUnlockedPlant + 1).type.ToString());
                    currentActivityImage.color = Color.black;
                }
                else
                {
                    currentActivityImage.sprite = Resources.Load<Sprite>("Icons/UI/Garden/gardenBonusesIcon");
                    currentActivityImage.color = Color.white;
                }              
                currentActivityText.text = "Bioengineering";
                manageAnimation.ChangeAction("engineer");
                manageAnimation.spritePerFrame = 1;

                growthCyclesText.text = "";

                harvestButton.interactable = false;
                replantButton.interactable = false;
                bioEngineerButton.interactable = false;
                soilQualityBox.gameObject.SetActive(false);
                break;
            case GardenPlotFunction.grow:

                selectedPlantData = PlantData.GetPlantData(selectedPlot.currentlyGrowing);
                currentActivityImage.sprite = CustomFunctions.GetResourceSprite(PlantData.GetPlantData(selectedPlot.currentlyGrowing).type);
                currentActivityImage.color = Color.white;
                currentActivityText.text = "Growing";
                growthCyclesText.text = selectedPlot.GetNumberOfCycles(GM).ToString("n2") + " growth cycles";
                manageAnimation.ChangeAction("grow");
                manageAnimation.spritePerFrame = 2;

                // Harvest and replant are enabled only when something can be harvested right now.
                if(selectedPlot.GetCurrentHarvestAmount(GM) <= 0)
                {
                    harvestButton.interactable = false;
                    replantButton.interactable = false;
                }
                else
                {
                    harvestButton.interactable = true;
                    replantButton.interactable = true;
                }

                SetSoilQualityMetrics();           

                break;
            case GardenPlotFunction.none:

                currentActivityImage.color = Color.clear;
                currentActivityText.text = "Idle";
                growthCyclesText.text = "";

                harvestButton.interactable = false;
                // An idle plot can be replanted only if it has grown a plant before, that is,
                // currentlyGrowing is above 0.
                if(selectedPlot.currentlyGrowing > 0)
                {
                    replantButton.interactable = true;
                }
                else
                {
                    replantButton.interactable = false;
                }
                bioEngineerButton.interactable = true;
                manageAnimation.ChangeAction("none");
                soilQualityBox.gameObject.SetActive(false);
                break;
            case GardenPlotFunction.replant:
                
                currentActivityImage.sprite = CustomFunctions.GetResourceSprite(PlantData.GetPlantData(selectedPlot.currentlyGrowing).type);
                currentActivityImage.color = Color.gray;
                currentActivityText.text = "Replanting";
                manageAnimation.ChangeAction("prep");
                manageAnimation.spritePerFrame = 1;

                growthCyclesText.text = "";

                harvestButton.interactable = false;
                replantButton.interactable = false;
                bioEngineerButton.interactable = true;

                SetSoilQualityMetrics();
                break;
            case GardenPlotFunction.transition:

                currentActivityImage.sprite = CustomFunctions.GetResourceSprite(PlantData.GetPlantData(selectedPlot.currentlyGrowing).type);
                currentActivityImage.color = Color.gray;
                currentActivityText.text = "Preparing Plot";
                growthCyclesText.text = "";
                manageAnimation.ChangeAction("prep");
                manageAnimation.spritePerFrame = 1;

                harvestButton.interactable = false;
                replantButton.interactable = false;
                bioEngineerButton.interactable = true;         
                soilQualityBox.gameObject.SetActive(false);
                break;
        }
        manageAnimation.Unpause();

        // Draws the five per-plot upgrades. An upgrade whose resource tier is above
        // highestUnlockedPlant gets a black icon. The affordability check after it decides the
        // button's final interactable state.
        for(int i = 0; i < 5; i++)
        {
            upgradeLevelText[i].text = "LV " + selectedPlot.upgrades[i].ToString("n0");
            upgradeValueText[i].text = selectedPlot.GetUpgradeDisplayValue(i);
            if(selectedPlot.GetUpgradeResourceTierRequired(i) > GM.player.garden.highestUnlockedPlant)
            {
                upgradeImage[i].color = Color.black;
                upgradeButton[i].interactable = false;
            }
            else
            {
                upgradeImage[i].color = Color.white;
            }

            // Cost is based on the plot's current upgrade level. UpgradeGardenPlot repeats this
            // check at click time.
            double cost = selectedPlot.GetUpgradeResourceCost(i);
            Resource res = new Resource(selectedPlot.GetUpgradeResourceRequired(i), cost);
            if(GM.player.CanAffordResource(res) == true)
            {
                upgradeButton[i].interactable = true;
            }
            else
            {
                upgradeButton[i].interactable = false;
            }
            upgradeImage[i].sprite = Resources.Load<Sprite>("Icons/Resources/" + res.type.ToString());
            upgradeCostText[i].text = res.amount.ToString("n0");
        }

        DisplayPlotStats();
        UpdateManagePlotPanel();

        Hint hint = GM.player.GetHint(61);
        if(hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.down, 23, -32, "This is the manage plot panel.  These are upgrades that each plot has.  Use plants you've harvested to upgrade plots.", "Look\nHere", 223);
            hint.CompleteHint();
        }

        UpdateAutomationSettings();
        UpdateGardenChat("manage");
    }

    /// <summary>
    /// Records the mode for ConfirmAction and shows the matching prompt. A mode that is not listed
    /// is still recorded, but no panel is shown.
    /// </summary>
    public void ShowActionConfirmation(string whichAction)
    {
        confirmMode = whichAction;

        switch(whichAction)
        {
            case "harvest":
                CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                confirmationImage.sprite = Resources.Load<Sprite>("Icons/UI/Garden/harvestIcon");
                confirmationText.text = "Are you sure you want to harvest the plants on this plot?";
                break;
            case "replant":
                CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                confirmationImage.sprite = Resources.Load<Sprite>("Icons/UI/Garden/plant");
                confirmationText.text = "Are you sure you want to harvest the plants on this plot and replant the same one?";
                break;
            case "engineer":
                CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                confirmationImage.sprite = Resources.Load<Sprite>("Icons/UI/Garden/engineering");
                confirmationText.text = "Are you sure you want to harvest the plants (if any) on this plot and switch to bioengineering?";
                break;
            case "plantThisPlant":
                CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                // Reads selectedPlant, which must still be set when the prompt is confirmed.
                PlantData data = PlantData.GetPlantData(selectedPlant);
                confirmationImage.sprite = Resources.Load<Sprite>("Icons/Resources/" + data.type.ToString());
                confirmationText.text = "Are you sure you want to harvest the plants (if any) on this plot and switch to " + data.displayName + "?";
                break;
        }


    }

    public void ShowQuickEngineerConfirmation()
    {
        confirmMode = "quickEngineer";
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationImage.sprite = Resources.Load<Sprite>("Icons/UI/Garden/engineering");
        confirmationText.text = "Are you sure you want to change all plots to bioengineering?  This will also trigger a harvest on any plot with >0 harvestable plants";
    }

    public void ShowQuickHarvestConfirmation()
    {
        confirmMode = "quickHarvest";
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationImage.sprite = Resources.Load<Sprite>("Icons/UI/Garden/harvest");
        confirmationText.text = "Are you sure you want to trigger a harvest on all plots with >0 harvestable plants?";
    }

    public void ShowQuickPlantAllConfirmation()
    {
        confirmMode = "quickPlant";
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationImage.sprite = CustomFunctions.GetResourceSprite(quickPlantData.type);
        confirmationText.text = "Are you sure you want to plant " + quickPlantData.displayName + " on all plots?  This will also trigger a harvest on all plots with >0 harvestable plants?";
    }

    /// <summary>
    /// Remembers the slot for ConfirmAction. res supplies the amount and the resource named in the
    /// prompt.
    /// </summary>
    public void ShowTrollConfirmation(GardenUpgradeSlot slot, Resource res)
    {
        selectedUpgradeSlot = slot;
        confirmMode = "troll";
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationImage.sprite = Resources.Load<Sprite>("Icons/Garden/" + slot.gardenUpgrade.id.ToString());
        confirmationText.text = "Confirm feeding\n\n<smallcaps>" + slot.data.name + "</smallcaps>\n\n" + DisplayConversions.Display_KMBT(res.amount) + " " + res.DisplayName() + "?";
    }

    /// <summary>
    /// Copies a saved flag onto every toggle in the numbered group: 1 for actions, 2 for troll
    /// feeding, 3 for hide unfound, 4 for hide maxed. SetIsOnWithoutNotify fires no onValueChanged
    /// listeners, so syncing the toggles does not flip anything.
    /// </summary>
    public void SetConfirmationToggle(int whichToggle)
    {
        switch(whichToggle)
        {
            case 1:
                foreach(Toggle toggle in confirmActionToggle)
                {
                    toggle.SetIsOnWithoutNotify(GM.player.garden.confirmGardenActions);
                }
                break;
            case 2:
                foreach(Toggle toggle in confirmTrollToggle)
                {
                    toggle.SetIsOnWithoutNotify(GM.player.garden.confirmTrollFeeding);
                }
                break;
            case 3:
                foreach(Toggle toggle in hideUnfoundTrollToggle)
                {
                    toggle.SetIsOnWithoutNotify(GM.player.garden.hideUnfoundTrolls);
                }
                break;
            case 4:
                foreach(Toggle toggle in hideMaxedTrollToggle)
                {
                    toggle.SetIsOnWithoutNotify(GM.player.garden.hideMaxedTrolls);
                }
                break;
        }
    }

    /// <summary>
    /// Shows the next plant to be bioengineered as a black silhouette, or the bonuses icon once all
    /// 30 plants are unlocked.
    /// </summary>
    public void SetNextPlantImage()
    {
        if(GM.player.garden.highestUnlockedPlant >= 30)
        {
            nextPlantIcon.sprite = Resources.Load<Sprite>("Icons/UI/Garden/gardenBonusesIcon");
            nextPlantIcon.color = Color.white;
        }
        else
        {
            nextPlantIcon.color = Color.black;
            PlantData data = PlantData.GetPlantData(GM.player.garden.highestUnlockedPlant + 1);
            nextPlantIcon.sprite = Resources.Load<Sprite>("Icons/Resources/" + data.type.ToString());
        }
    }

    /// <summary>
    /// Shows the box with 100% before any consecutive harvest. After that it shows the plot's
    /// harvest nerf value as a percentage.
    /// </summary>
    public void SetSoilQualityMetrics()
    {
        soilQualityBox.gameObject.SetActive(true);
        if(selectedPlot.consecutiveHarvestCount < 1)
        {
            soilQualityText.text = "100%";
        }
        else
        {
            soilQualityText.text = DisplayConversions.Percentage(selectedPlot.GetHarvestNerfValue(), 1);
        }
    }

    /// <summary>
    /// Button n, counted from 1 in hierarchy order, is enabled only if plant n is unlocked, so with
    /// 3 unlocked only buttons 1 to 3 work. The preview is cleared and planting stays disabled
    /// until SelectThisPlantToGrow runs.
    /// </summary>
    public void ShowSelectPlantPlanel()
    {
        CustomFunctions.ShowObject(selectPlantPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        int count = 1;
        foreach(Button button in selectPlantsButtons)
        {
            if(count > GM.player.garden.highestUnlockedPlant)
            {
                button.interactable = false;
            }
            else
            {
                button.interactable = true;
            }

            count++;
        }

        selectedPlantImage.color = Color.clear;
        selectedPlantNameText.text = "<no plant selected>";
        selectedPlantPrepText.text = "";
        selectedPlantGrowthDurationText.text = "";
        selectedPlantReplantText.text = "";
        selectedPlantGrowthQtyText.text = "";
        plantThisPlantButton.interactable = false;

        Hint hint = GM.player.GetHint(62);
        if(hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.left, 12, -7, "Your only choice to grow right now is cobbed corn.  You'll gain access to more crops through bioengineering.", "Click\nHere", 0);
            hint.CompleteHint();
        }

        UpdateGardenChat("select");
    }

    /// <summary>
    /// Plays the show animation only when the panel was closed, so paging redraws in place.
    /// </summary>
    public void ShowUpgradePanel()
    {
        if(upgradesOpen == false)
        {
            CustomFunctions.ShowObject(upgradesPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        upgradesOpen = true;

        int boxCount = 0;
        // Skips the first page x 12 filtered ids and fills up to 12 slots, so page 1 shows list
        // entries 12 to 23. Unused slots are hidden, and at least 12 slots must exist.
        int compareCount = currentUpgradePage * 12;
        int listCount = 0;
        foreach(int id in filteredIdList)
        {
            GardenUpgradeData data = GardenUpgradeData.GetGardenUpgradeData(id);
            GardenUpgrade up = GM.player.garden.GetGardenUpgrade(id);

            if(listCount >= compareCount)
            {
                gardenUpgradeSlots[boxCount].gameObject.SetActive(true);
                gardenUpgradeSlots[boxCount].LoadUpgrade(up, data);

                boxCount++;
                if(boxCount == 12)
                {
                    break;
                }
            }
            
            listCount++;
        }
        while(boxCount < 12)
        {
            gardenUpgradeSlots[boxCount].gameObject.SetActive(false);
            boxCount++;
        }

        Hint hint = GM.player.GetHint(66);
        if(hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "The plants in your garden attract trolls.  Feed trolls the appropriate plant to increase the upgrade they provide you.  Simple!", "Click\nHere", 0);
            hint.CompleteHint();
        }

        UpdateGardenChat("trolls");
    }

    /// <summary>
    /// Harvests a growing plot first so its crop is collected before the switch. All boxes and the
    /// panel are then redrawn.
    /// </summary>
    public void StartEngineering()
    {
        if(GM.player.garden.confirmGardenActions == true && GM.gardenMgr.confirmRecd == false)
        {
            ShowActionConfirmation("engineer");
            return;
        }

        if(selectedPlot.currentActivity == GardenPlotFunction.grow)
        {
            selectedPlot.Harvest(GM);
        }
        selectedPlot.StartEngineering();
        UpdateAllPlotActivities();
        ShowManagePlotPanel(selectedPlot);

        confirmRecd = false;
    }

    /// <summary>
    /// Flips the plot's setting, then reloads the automation widgets from the plot.
    /// </summary>
    public void ToggleAdvancePlant()
    {
        selectedPlot.ToggleAdvancePlant();
        UpdateAutomationSettings();
    }

    public void ToggleAutoHarvest()
    {
        selectedPlot.ToggleAutoHarvest();
        UpdateAutomationSettings();
    }

    /// <summary>
    /// Flips the saved flag for group 1 to 4. The two troll filters also rebuild the filtered list
    /// and redraw the open page. The toggles are resynced at the end.
    /// </summary>
    public void ToggleConfirmationBox(int whichBox)
    {
        switch(whichBox)
        {
            case 1:
                GM.player.garden.confirmGardenActions = !GM.player.garden.confirmGardenActions;
                break;
            case 2:
                GM.player.garden.confirmTrollFeeding = !GM.player.garden.confirmTrollFeeding;
                break;
            case 3:
                GM.player.garden.hideUnfoundTrolls = !GM.player.garden.hideUnfoundTrolls;
                BuildFilteredUpgIdList();
                if(upgradesOpen == true)
                {
                    ChangeUpgradePage(0);
                }
                break;
            case 4:
                GM.player.garden.hideMaxedTrolls = !GM.player.garden.hideMaxedTrolls;
                BuildFilteredUpgIdList();
                if(upgradesOpen == true)
                {
                    ChangeUpgradePage(0);
                }
                break;
        }
        SetConfirmationToggle(whichBox);
    }

    /// <summary>
    /// Opening fills the overlay with party, bonus and lifetime metrics, after an UpdateBonuses
    /// call so the multipliers are current. Closing only hides it. The flag flips in both cases.
    /// </summary>
    public void ToggleFeatureOverlay()
    {
        if(overlayOpen == true)
        {
            CustomFunctions.HideObject(featureOverlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(featureOverlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            gardenHeroesText.text = gardeningParty.heroes.Count.ToString();
            gardenHeroesBonusText.text = DisplayConversions.Xmult(gardeningParty.CalculatePartyEffect(), 2);

            UpdateBonuses();

            gardenBonusesText.text =
                DisplayConversions.Xmult(gardenHarvestAmountMult, 2) +
                "\n" + DisplayConversions.Xmult(prepRedutionMult, 2) +
                "\n" + DisplayConversions.Xmult(regrowRedutionMult, 2) +
                "\n" + DisplayConversions.Xmult(indivEnginneringEffectMultiple, 2) +
                "\n" + DisplayConversions.Xmult(gardenGrowthCycleTime, 2);

            // Average harvest divides lifetime quantity by the harvest count, so 5000 over 40
            // harvests shows 125.
            int totalHarvests = GM.player.garden.GetTotalHarvests();
            double totalHarvestQty = GM.player.garden.GetTotalHarvestQuantity();
            gardenMetricsText.text = 
                GM.player.garden.highestUnlockedPlant.ToString() + " of " + 30.ToString() +
                "\n" + GM.player.garden.gardenUpgrades.Count.ToString() + " of " + GardenUpgradeData.GetUpgradeIdList().Count.ToString() +
                "\n" + totalHarvests.ToString() +
                "\n" + DisplayConversions.Display_KMBT(totalHarvestQty) +
                "\n" + DisplayConversions.Display_KMBT(totalHarvestQty / totalHarvests) +
                "\n" + DisplayConversions.Display_KMBT(GM.player.garden.GetBiggestHarvest()) +
                "\n" + DisplayConversions.FormatTime_D_H_M_S((float)GM.player.garden.GetLongestHarvest(), 2) +
                "\n" + GM.player.garden.excessEngineeringLevels.ToString();
        }
        overlayOpen = !overlayOpen;
    }

    /// <summary>
    /// Redraws every box after plot states change. The actions above call it after they alter
    /// plots.
    /// </summary>
    public void UpdateAllPlotActivities()
    {
        foreach(GardenPlotBox box in gardenPlotBoxes)
        {
            box.SetNewPlotActivity();
        }
    }

    /// <summary>
    /// An empty field means 0. The plot keeps the full parsed value while the field is rewritten to
    /// one decimal, so 2.46 is stored but shown as 2.5.
    /// </summary>
    public void UpdateAutoHavestValue()
    {
        float input;
        if(autoHarvestInput.text == "")
        {
            input = 0.0f;
        }
        else
        {
            input = float.Parse(autoHarvestInput.text);
        }

        selectedPlot.autoHarvestAmount = input;
        autoHarvestInput.SetTextWithoutNotify(input.ToString("n1"));
    }

    /// <summary>
    /// The automation box appears only when purchase 91 is owned. Its widgets are set without
    /// notify, so loading them fires no listeners.
    /// </summary>
    public void UpdateAutomationSettings()
    {
        if(GM.player.GetPurchase(91).purchased > 0)
        {
            automationBox.gameObject.SetActive(true);
            autoHarvestToggle.SetIsOnWithoutNotify(selectedPlot.autoHarvest);
            advancePlantToggle.SetIsOnWithoutNotify(selectedPlot.advancePlant);
            autoHarvestInput.SetTextWithoutNotify(selectedPlot.autoHarvestAmount.ToString("n1"));
        }
        else
        {
            automationBox.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Recomputes every cached multiplier from feature level, workers, party, talents, global mods,
    /// building upgrades and plot states. It runs on the slow tick and before actions that read
    /// these values.
    /// </summary>
    public void UpdateBonuses()
    {
        // Each feature level adds 1%, so level 20 gives 1.2.
        double workerBonus = 1 + gardenFeature.level * 0.01;

        double workerPowerBonus = gardenFeature.GetWorkerBonus(0.015, GM);

        // Worker power is added into the party effect: a party effect of 1.5 and a worker bonus of
        // 1.3 give 1.8.
        double effect = gardeningParty.CalculatePartyEffect();
        effect += workerPowerBonus - 1d;

        // Adds talent 3071 from the garden party to the whole roster's contribution above 1.
        double partySpeedBonus = GM.player.TalentBonusRollUp(gardeningParty.heroes, 3071, 1, 1d);
        partySpeedBonus += GM.player.TalentBonusRollUp(GM.player.heroes, 3071, 0, 1d) - 1d;

        // Sums upgrade 2 over plots that are bioengineering. With none, the sum stays 0, and so
        // does the final multiplier.
        engineeringEffectMult = 0;
        int engineerCount = 0;
        foreach(GardenPlot plot in GM.player.garden.gardenPlots)
        {
            if(plot.currentActivity == GardenPlotFunction.engineer)
            {
                engineeringEffectMult += 1 * plot.GetUpgradeValue(2);
                engineerCount++;
            }
        }

        double globalEngSpeed = GM.GetGlobalModValue(GlobalModTypes.gardenEngineeringSpeed, true, ModType.mult);

        double gardenPowerMult = gardenBuilding.GetBuildingUpgradeEffectAmount(1, false);

        // Each extra bioengineering plot costs 5%. Two plots with upgrade values 1.0 and 1.5 give
        // 2.5 x 0.95 = 2.375 before the shared factors.
        engineeringEffectMult *= gardenPowerMult * effect * workerBonus * globalEngSpeed * partySpeedBonus * Math.Pow(0.95d, engineerCount - 1);

        // Per-plot multiple, computed without the plot sum. With no plots bioengineering, the
        // exponent is -1, which gives about 1.053 times the shared factors.
        indivEnginneringEffectMultiple = gardenPowerMult * globalEngSpeed * workerBonus * effect * partySpeedBonus * Math.Pow(0.95d, engineerCount - 1);

        double gardenSpeedMult = gardenBuilding.GetBuildingUpgradeEffectAmount(3, false);

        // Higher regrow and prep multipliers shorten the remaining times shown in
        // UpdateManagePlotPanel, which divides duration by them.
        regrowRedutionMult =
            GM.GetGlobalModValue(GlobalModTypes.gardenReplantTime, true, ModType.mult) *
            gardenSpeedMult *
            workerBonus * effect * partySpeedBonus *
            GM.player.garden.CalculateExcessEngLevelBonus(GM, GardenPlotFunction.replant);

        prepRedutionMult =
            GM.GetGlobalModValue(GlobalModTypes.gardenPrepTime, true, ModType.mult) *
            gardenSpeedMult *
            workerBonus * effect * partySpeedBonus *
            GM.player.garden.CalculateExcessEngLevelBonus(GM, GardenPlotFunction.transition);

        // Harvest amount leaves out the party effect and uses building upgrade 2 rather than 3.
        gardenHarvestAmountMult = 
            GM.GetGlobalModValue(GlobalModTypes.gardenHarvestAmount, true, ModType.mult) *
            workerBonus * partySpeedBonus *
            GM.player.garden.CalculateExcessEngLevelBonus(GM, GardenPlotFunction.grow) *
            gardenBuilding.GetBuildingUpgradeEffectAmount(2, false);

        // The party effect enters growth cycle time only through its square root, so an effect of
        // 4 gives a factor of 2.
        gardenGrowthCycleTime = GM.GetGlobalModValue(GlobalModTypes.gardenGrowthCycleTime, true, ModType.mult) * Math.Sqrt(effect);
    }

    /// <summary>
    /// Sets the gardener text for none, manage, trolls or select. Any other mode leaves the text
    /// unchanged.
    /// </summary>
    public void UpdateGardenChat(string whichMode)
    {
        switch(whichMode)
        {
            case "none":
                gardenerChatText.text = "Welcome to my garden!  Grow plants you've already unlocked here or bioengineer new ones to grow."
                    + "\n\nPlants can be used to upgrade the garden plots below or to feed the trolls that have come to the garden to acquire boosts.\n\nGaining garden levels (among other things)\nwill cause new trolls to appear";
                break;
            case "manage":
                gardenerChatText.text = "Each plot can either grow plants or bioengineer new plants.  You can harvest plants once they have been growing for 1 growth cycle."
                    + "\n\nReplanting the same plant takes much less time, but will yield fewer plants after each replant"
                    + "\n\nMultiple plots can combine their efforts to\nbioengineer plants";
                break;
            case "trolls":
                gardenerChatText.text = "Feeding a troll will increase the amount of the bonus that the troll gives you.  Trolls that haven't been fed yet provide no bonus."
                    + "\n\nNew trolls will show up almost every time the garden gains a level up to a point.  There are several"
                    + "\nother ways trolls may find their way here, try"
                    + "\nto catch them all!";
                break;
            case "select":
                gardenerChatText.text = "Select a plant to see how long the growth cycle, initial preparation, and replant times are, as well as the base amount grown in 1 cycle."
                    + "\n\nThese values are based on the curent selected plot, so they could be different for another plot with different upgrades.";
                break;
        }
    }

    public void UpdateGardenXpBar()
    {
        gardenXpBar.value = gardenFeature.GetXpPercentage();
        gardenXpText.text = gardenFeature.GetXpString();
        gardenLevelText.text = gardenFeature.level.ToString("n0");
    }

    /// <summary>
    /// Per-second refresh of the live numbers for selectedPlot, which must be set.
    /// ShowManagePlotPanel handles the static parts of the panel.
    /// </summary>
    public void UpdateManagePlotPanel()
    {
        double qty;
        double perHr;

        switch(selectedPlot.currentActivity)
        {
            case GardenPlotFunction.engineer:
                currentHarvestQtyText.text = "";
                currentHarvestPerHourText.text = "";
                currentActivityDurationText.text = "";
                break;
            case GardenPlotFunction.grow:
                qty = selectedPlot.GetCurrentHarvestAmount(GM);
                // Rate is measured over the time grown so far, so 300 plants after 7200 seconds
                // shows 150 / hr. The harvest button is only turned on here, never off.
                perHr = qty / (selectedPlot.duration/3600f);
                currentHarvestQtyText.text = qty.ToString("n0");
                currentHarvestPerHourText.text = "(" + perHr.ToString("n1") + " / hr)";
                if(qty > 0)
                {
                    harvestButton.interactable = true;
                }
                currentActivityDurationText.text = DisplayConversions.FormatTime_D_H_M_S(selectedPlot.duration, 2);
                break;
            case GardenPlotFunction.none:
                
                currentActivityDurationText.text = "for " + DisplayConversions.FormatTime_D_H_M_S(selectedPlot.duration, 2);
                currentHarvestQtyText.text = "";
                currentHarvestPerHourText.text = "";
                break;
            case GardenPlotFunction.replant:               
                // Remaining time is duration divided by regrowRedutionMult, times upgrade 3: 600
                // seconds with multiplier 2 and upgrade 0.8 gives 240. Once duration goes
                // negative, the full panel is rebuilt to show the new activity.
                currentActivityDurationText.text = DisplayConversions.FormatTime_D_H_M_S(selectedPlot.duration / (float)GM.gardenMgr.regrowRedutionMult * (float)selectedPlot.GetUpgradeValue(3), 2) + " left";
                currentHarvestQtyText.text = "";
                currentHarvestPerHourText.text = "";

                if(selectedPlot.duration < 0)
                {
                    ShowManagePlotPanel(selectedPlot);
                    return;
                }
                break;
            case GardenPlotFunction.transition:
                // Uses the same formula with prepRedutionMult, for a plot preparing a new crop.
                currentActivityDurationText.text = DisplayConversions.FormatTime_D_H_M_S(selectedPlot.duration / (float)GM.gardenMgr.prepRedutionMult * (float)selectedPlot.GetUpgradeValue(3), 2) + " left";
                currentHarvestQtyText.text = "";
                currentHarvestPerHourText.text = "";
                if(selectedPlot.duration < 0)
                {
                    ShowManagePlotPanel(selectedPlot);
                    return;
                }                
                break;
        }
    }

    /// <summary>
    /// Rechecks affordability at click time, then spends, upgrades and redraws. Upgrade 2 feeds
    /// engineeringEffectMult, so only that upgrade triggers UpdateBonuses.
    /// </summary>
    public void UpgradeGardenPlot(int whichUpgrade)
    {
        double cost = selectedPlot.GetUpgradeResourceCost(whichUpgrade);
        Resource res = new Resource(selectedPlot.GetUpgradeResourceRequired(whichUpgrade), cost);
        if(GM.player.CanAffordResource(res) == true)
        {
            GM.player.SpendResource(res.type, res.amount);
            selectedPlot.Upgrade(whichUpgrade);
            ShowManagePlotPanel(selectedPlot);
            if(whichUpgrade == 2)
            {
                UpdateBonuses();
            }
        }
    }
}
