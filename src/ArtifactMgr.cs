/*
 * Runs the artifacts screen. At startup it links saved artifacts and chargers to the shelf and
 * charger slots. It then advances charging on timers and keeps the shelf, the details panel, the
 * charger panel and the feature overlay in step with player state. Three timers grow in
 * FixedUpdate only while the game runs and are drained in Update: every 5 seconds chargers are
 * charged and a queued ejection is handled, every second an open charger panel is refreshed, and
 * every 90 seconds shelves, alerts and bonuses are rebuilt. UpdateBonuses fills the multiplier
 * fields that cost scaling and rate displays read. The selection fields link the panels, and the
 * button handlers act on whatever is currently selected.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

public class ArtifactMgr : MonoBehaviour
{
    /// <summary>
    /// Seconds gathered toward each tick. FixedUpdate adds to all three, and Update resets each one
    /// to 0 once it passes its period.
    /// </summary>
    private float fastTickTime;
    private float tickTime;
    private float slowTickTime;
    //fast tick for gui updates only
    private readonly float fastTickPeriod = 1.0f;
    /// <summary>
    /// Update compares with a strict greater-than, so the tick fires on the first frame after 5
    /// seconds have passed, and chargers receive that slightly larger elapsed value.
    /// </summary>
    private readonly float tickPeriod = 5.0f; //5 seconds?
    /// <summary>
    /// Period of the slow rebuild of shelves, alerts and bonuses. UpgradeArtifact sets slowTickTime
    /// just under this value to bring that rebuild forward.
    /// </summary>
    private readonly float slowTickPeriod = 90.0f;

    /// <summary>
    /// Central game reference for player data, settings and the other managers. Nearly every method
    /// dereferences it, so it must be assigned before Start runs.
    /// </summary>
    public GameManager GM;
    /// <summary>
    /// Artifact shown in the details panel. ShowDetailsPanel sets it and CloseDetailsPanel clears
    /// it. Loading, upgrading and the automation toggles all act on it.
    /// </summary>
    public Artifact selectedArtifact;
    /// <summary>
    /// Building, upgrade, party and feature are resolved in SetupOnStartup. Update reads
    /// artifactFeature as soon as a tick fires, so SetupOnStartup has to run before then.
    /// </summary>
    public Building artifactBuilding;
    /// <summary>
    /// When its level is above 0, UpdateBonuses divides upgCostMult by its effectAmount, which
    /// makes upgrades cheaper.
    /// </summary>
    public BuildingUpgrade upgradeCostUpgrade;
    public Party artifactParty;
    public GameFeature artifactFeature;

    /// <summary>
    /// Zero-based page shown on the shelf. numPages holds the last valid page index, not a page
    /// count, and NextPage and PrevPage wrap between 0 and numPages.
    /// </summary>
    private int currentPage;
    private int numPages;

    [Header("Header Stuff")]
    public Transform artifactsIcon;
    public TextMeshProUGUI workersText;
    public Slider artifactXpBar;
    public TMP_Text artifactXpText;
    public TextMeshProUGUI artifactLeveltext;

    [Header("Artifact Shelf")]
    public GameObject artifactShelf;
    /// <summary>
    /// Collected from the children of artifactShelf in Awake. Its length is the page size used by
    /// GetPageCount and UpdateArtifactShelf.
    /// </summary>
    public ArtifactSlot[] artifactShelfSlots;
    public Toggle hideMaxedArtToggle;
    public Toggle hideUndiscoveredArtToggle;

    [Header("Charger Box")]
    public GameObject chargingShelf; //holds all the artifact charging slots
    /// <summary>
    /// Collected from the children of chargingShelf in Awake. SetupOnStartup hides any slot whose
    /// color has no charger and binds the rest.
    /// </summary>
    public ArtifactChargerSlot[] chargingShelfSlots;

    [Header("Main UI")]
    public TextMeshProUGUI currentShelfText;
    public TMP_Text baseChargingRate;

    [Header("Details Panel")]
    public Transform detailPanel;
    public Image detailsIcon;
    public ImageAnimation detailsUpgradeAnimation;
    public TextMeshProUGUI detailsName;
    public TextMeshProUGUI detailsDesc;
    public Slider detailsChargeBar;
    public TextMeshProUGUI detailslevel;
    public Image detailsMaxLevelImage;
    public Image detailsBonusImage;
    public TextMeshProUGUI detailsBonusText;
    /// <summary>
    /// One swatch per charging color. ShowDetailsPanel fills these in order from the artifact's
    /// color list, so that list must not be longer than this array.
    /// </summary>
    public Image[] detailsChargingColors;
    public TextMeshProUGUI detailsReadyOrNotText;
    public Transform detailsUpgradeCostBox;
    public Button detailsUpgradeButton;
    public Transform costBoxContainer;
    /// <summary>
    /// Cost boxes that ShowDetailsPanel fills in order, resources first and then items, with any
    /// unused boxes hidden.
    /// </summary>
    public CostBoxSimple[] detailsCostBoxes;
    public Image autoUpgradeButton;
    public Image autoEjectButton;
    /// <summary>
    /// Sprites for the on and off states of the auto-upgrade and auto-eject buttons.
    /// </summary>
    public Sprite yes;
    public Sprite no;

    [Header("Charger Details Panel")]
    public bool chargerDetailsOpen;
    public Transform chargerDetailsPanel;
    /// <summary>
    /// Charger slot that the charger panel and its buttons act on. It is null once the panel is
    /// closed, and ShowDetailsPanel checks it before refreshing the charger panel.
    /// </summary>
    public ArtifactChargerSlot selectedChargerSlot;
    public Image chargerGlowImage;
    public Image chargerSlotImage;
    public Image chargerArtifactImage;
    public Slider chargerChargeSlider;
    public Image chargerSliderFill;
    public TMP_Text chargerLevelText;
    public TMP_Text chargerChangeAmountText;
    public TMP_Text chargerPerHourText;
    public TMP_Text chargerFullText;
    public Button chargerLoadArtButton;
    public Button chargerDischargeButton;
    public Button chargerLevelUpButton;
    public Button chargerEjectArtifactButton;

    [Header("Artifact Bonuses")]
    public double powerBoostMult = 1;
    /// <summary>
    /// Set by UpdateCurrentChargeMultiple from the artifactory. It is multiplied with
    /// allChargeSpeedMult to give the base rate text.
    /// </summary>
    public float currentChargeMultiple = 1;
    public double allChargeSpeedMult = 1;
    public double chargeRedSpeedMult = 1;
    public double chargeBlueSpeedMult = 1;
    public double chargeGreenSpeedMult = 1;
    public double chargeYellowSpeedMult = 1;
    public double chargeOrangeSpeedMult = 1;
    public double chargePurpleSpeedMult = 1;
    public double chargeWhiteSpeedMult = 1;
    public double chargeBlackSpeedMult = 1;
    public double offColorSpeedMult = 1;
    public double slotChargeSpeed = 1;
    public double slotChargeCapacity = 1;
    public double overchargeSpeed = 1;
    public double dischargeEffBonus = 1;
    /// <summary>
    /// Divisor applied to upgrade costs. With a value of 4, a mullets5 cost of 100 becomes 50
    /// because it is divided by the square root, any other resource cost of 100 becomes 25, and
    /// item counts are divided and then rounded up.
    /// </summary>
    public double upgCostMult = 1;
    public double passiveEffBonus = 1;


    [Header("Feature Overlay Panel")]
    public Transform featureOverlayPanel;
    /// <summary>
    /// Whether the feature overlay is showing. ShowFeatureOverlay flips it, and ChangeWorkerAmount
    /// refreshes the overlay text only while it is true.
    /// </summary>
    bool overlayOpen;
    public TMP_Text activityNumHeroesText;
    public TMP_Text activityHeroesEffectText;
    public TMP_Text artifactBonusesText;
    public Image[] chargerImages;
    public TMP_Text ratePerChargerText;
    public TMP_Text cumeChargerRate;
    /// <summary>
    /// Cached by UpdateUpgradePoints. When it is above 0, ActivateTab shows a fading icon.
    /// </summary>
    public int availableUpgPoints;
    public TMP_Text currentUpgPointsText;

    public Transform upgradeNodeContainer;
    public Toggle confirmUpgradesToggle;
    /// <summary>
    /// Collected from upgradeNodeContainer in Awake. LoadUpgradeNodes binds each node, and
    /// CheckForUnlocks then reads them.
    /// </summary>
    public FeatureUpgradeNode[] featureUpgradeNodes;
    /// <summary>
    /// Node waiting for confirmation. ShowUpgradeConfirmationBox sets it and ConfirmAction upgrades
    /// it.
    /// </summary>
    public FeatureUpgradeNode selectedUpgNode;

    [Header("Confirmation Stuff")]
    public Transform confirmationPanel;
    public Image confirmationImage;
    public TextMeshProUGUI confirmationText;

    [Header("Artifact Holders for Automation")]
    public Artifact artifactToEject;

    private void Awake()
    {
        // The arrays are gathered from child objects, so their order follows the hierarchy and any
        // values set in the inspector are replaced.
        artifactShelfSlots = artifactShelf.GetComponentsInChildren<ArtifactSlot>();
        chargingShelfSlots = chargingShelf.GetComponentsInChildren<ArtifactChargerSlot>();
        detailsCostBoxes = costBoxContainer.GetComponentsInChildren<CostBoxSimple>();
        featureUpgradeNodes = upgradeNodeContainer.GetComponentsInChildren<FeatureUpgradeNode>();
    }

    private void Start()
    {
        currentPage = 0;
        // Hides the details panel at once, with a duration of 0, so the tab starts with nothing
        // shown.
        CustomFunctions.HideObject(detailPanel.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void SetupOnStartup()
    {
        // Refreshes the player's artifact list before anything below reads it.
        GM.player.artifactory.UpdateArtifacts(GM);
        artifactBuilding = GM.player.fortress.GetBuilding(25);
        upgradeCostUpgrade = artifactBuilding.GetBuildingUpgrade(1);

        artifactFeature = GM.player.GetFeature(Feature.artifacts);
        artifactParty = GM.heroMgr.GetParty(Activities.artifacts);
        foreach(Artifact artifact in GM.player.artifactory.artifacts)
        {
            // A level of 0 is raised to 1 so that the charge requirement is looked up for a real
            // level.
            if (artifact.level == 0)
                artifact.level = 1;
            // Recomputes the charge threshold from data, so after a load each chargeForLevel
            // matches the artifact's current level.
            artifact.chargeForLevel = artifact.GetData().GetChargeReqForNextLevel(artifact.level);
        }

        foreach(ArtifactCharger artifactCharger in GM.player.artifactory.chargers)
        {
            // Only chargers that hold an artifact, meaning an id above 0, get their artifact
            // object and data linked again.
            if (artifactCharger.artifactId > 0)
            {
                artifactCharger.artifact = GM.player.artifactory.GetArtifact(artifactCharger.artifactId);
                artifactCharger.data = ArtifactDB.GetArtifactData(artifactCharger.artifactId);
            }
        }

        foreach(ArtifactChargerSlot slot in chargingShelfSlots)
        {
            ArtifactCharger charger = GM.player.artifactory.GetCharger(slot.chargerColor);
            // A slot whose color has no charger is deactivated; otherwise the slot is activated
            // and bound to its charger.
            if (charger == null)
                slot.gameObject.SetActive(false);
            else
            {
                slot.gameObject.SetActive(true);
                slot.LoadCharger(charger);
            }
        }
        GM.player.artifactory.ConfirmAritfactChargeSlots(GM);

        // The page count has to be known before the shelf is built. It is built again by the
        // toggle calls below.
        GetPageCount();
        LoadUpgradeNodes();
        UpdateFeatureXpBar();
        UpdateBonuses();
        UpdateArtifactShelf();
        UpdateWorkerAmount();
        UpgradeableArtifacts();
        UpdateCurrentChargeMultiple();
        
        // Passing true only syncs each toggle with the saved setting and rebuilds the shelf; it
        // does not flip the setting.
        ToggleConfirmation(true);
        ToggleMaxArtifacts(true);
        ToggleUnfoundArtifacts(true);
        UpdateUpgradePoints();
        //for when tickTime is 0
        tickTime = 4;
        //update the shelves TOO!
        slowTickTime = 88f;
    }

    private void FixedUpdate()
    {
        if (GM.gameIsRunning == true)
        {
            // Timers advance only while the game runs, so paused time does not count toward
            // charging.
            fastTickTime += Time.fixedDeltaTime;
            tickTime += Time.fixedDeltaTime;
            slowTickTime += Time.fixedDeltaTime;
        }
    }

    //tick charging artifacts here
    private void Update()
    {
        //once every 5 seconds we update
        if (tickTime > tickPeriod)
        {
            //skip over if not unlocked
            if (artifactFeature.unlocked == false)
            {
                // Moving the timers far below zero stops all three ticks while the feature is
                // locked. They only reach their periods again after about 100,000 seconds, roughly
                // 28 hours of running game time.
                tickTime = -99999;
                slowTickTime = -99999;
                fastTickTime = -99999;
                return;
            }
            //do stuff for artifacts here
            //update xp bar in case some can be auto upgraded (this checks that first, then auto eject)
            UpdateFeatureXpBar();
            //update chargers
            foreach (ArtifactCharger charger in GM.player.artifactory.chargers)
            {
                // Each charger receives the whole elapsed tick, a little over 5 seconds, so
                // charging follows real time rather than the number of ticks.
                charger.Charge(tickTime, GM);
            }
            // Slot visuals are refreshed after charging, and then any queued ejection is
            // processed.
            UpdateAllChargers();
            EjectArtifact();
            tickTime = 0;
        }

        //fast tick for gui updates only
        if (fastTickTime > fastTickPeriod)
        {
            if(chargerDetailsOpen)
            {
                // Refreshes the charger panel once a second while it is open.
                UpdateChargerDetails();
            }
            fastTickTime = 0;
        }

        //really slow tick for updating art shelf
        if(slowTickTime > slowTickPeriod)
        {
            // The slow tick updates alerts, charge displays, the shelf and the multipliers
            // together.
            UpgradeableArtifacts();
            UpdateChargingShelf();
            UpdateArtifactShelf();
            UpdateBonuses();
            slowTickTime = 0;
        }
    }


    /// <summary>
    /// Called when the artifacts tab opens. It starts the wiggle on enabled chargers, rebuilds the
    /// shelves and alerts, shows the intro hint once, flags unspent points and switches the music.
    /// </summary>
    public void ActivateTab()
    {
        //fix up the chargers
        foreach(ArtifactChargerSlot slot in chargingShelfSlots)
        {
            // Only slots with an enabled charger start wiggling; DeactivateTab stops the wiggle on
            // every slot.
            if(slot.charger != null && slot.charger.enabled == true)
                slot.wiggle.StartWiggling(99999f);
        }
        //load the art shelf
        GetPageCount();
        // The page count is recomputed first, because discoveries or upgrades since the last visit
        // can change which artifacts pass the filters.
        UpdateArtifactShelf();
        UpdateChargingShelf();
        UpgradeableArtifacts();
        //load hints
        Hint hint = GM.player.GetHint(50);
        // Hint 50 shows only once, because CompleteHint marks it done for later visits.
        if (hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 35, -50, "Welcome to the Artifacts feature.  Here you will charge artifacts you've discovered until you can upgrade them for increased bonuses.", "Look\nHere", 160);
            hint.CompleteHint();
        }
        //generate an upgpoint icon if we have an upgrade ready
        if(availableUpgPoints > 0)
        {
            // A fading upgrade-point icon appears next to artifactsIcon when points are waiting to
            // be spent.
            GM.GenerateFadingObject(GM.upgPointsFader, artifactsIcon, 170, 0, 3, 2); 
        }
        BGMcontroller.Instance.SwapMusic(AudioTrack.artifacts, GM.player.settings.audioVolume);
    }

    public void CancelAction()
    {
        CustomFunctions.HideObject(confirmationPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Only +1 and -1 change the worker count; any other value just refreshes the displays. Bonuses
    /// are recomputed because the worker bonus feeds allChargeSpeedMult.
    /// </summary>
    public void ChangeWorkerAmount(int amount)
    {
        if (amount == 1)
            artifactFeature.AddWorker(GM);
        else if (amount == -1)
            artifactFeature.RemoveWorker(GM);
        UpdateWorkerAmount();
        UpdateBonuses();
        if (overlayOpen == true)
        {
            UpdateOverlayBonuses();
        }
        // Also refreshes this building's slot in the fortress so that its worker display matches.
        GM.fortressMgr.GetBuildingSlot(artifactBuilding.id).UpdateWorkers();
    }

    /// <summary>
    /// Re-checks every locked upgrade node and then, for a few specific ids, discovers the next
    /// artifact. The required-node list and the required-level list are walked together by counter,
    /// so the two lists must be the same length.
    /// </summary>
    public void CheckForUnlocks(int id)
    {
        //check feature upgrade unlocks
        foreach (FeatureUpgradeNode node in featureUpgradeNodes)
        {
            if (node.upgrade.unlocked == false)
            {
                int counter = 0;
                bool allUnlocked = true;
                // For example, required nodes [10, 20] with levels [2, 1] unlock only when node 10
                // is at level 2 or higher and node 20 is at 1 or higher. A node with no
                // requirements unlocks on the first check.
                foreach (int i in node.data.unlockNodeRequired)
                {
                    if (GM.player.artifactory.GetFeatureUpgrade(i).level < node.data.unlockLevelsRequired[counter])
                    {
                        allUnlocked = false;
                    }
                    counter++;
                }
                if (allUnlocked == true)
                {
                    node.UnlockNode(Feature.artifacts);
                }
            }
        }

        //only do something if we discovered a new artifact
        switch (id)
        {
            // Only these ids lead to a discovery; any other id does nothing more than the node
            // check above.
            case 1100:
            case 1300:
            case 2011:
            case 4011:
                Artifact newArt = GM.player.artifactory.UnlockNextArtifact(0); //pass 0 to ignore the artid being passed
                // A null result means nothing is left to discover, so no popup is shown.
                if (newArt == null)
                    return;
                //show a popup to announce we unlocked something!
                ArtifactData data = ArtifactDB.GetArtifactData(newArt.id);
                GM.PopUpBox("Artifact Discovered", "The artifact, " + data.name + ", has been discovered!", 2, Feature.artifacts, "", data.icon);
                
                break;
        }
    }

    public void CloseAll()
    {
        // Closes both panels; each close also clears its own selection field.
        CloseChargerDetails();
        CloseDetailsPanel();
    }

    public void CloseChargerDetails()
    {
        // Clearing the slot stops ShowDetailsPanel from reopening the charger panel.
        selectedChargerSlot = null;
        CustomFunctions.HideObject(chargerDetailsPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        chargerDetailsOpen = false;
    }

    public void CloseDetailsPanel()
    {
        // Clearing the selection also disables the charger panel's load button the next time that
        // panel is drawn.
        selectedArtifact = null;
        CustomFunctions.HideObject(detailPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Applies the node chosen in ShowUpgradeConfirmationBox, so selectedUpgNode must already be
    /// set.
    /// </summary>
    public void ConfirmAction()
    {
        //do that node upgrade
        selectedUpgNode.Upgrade();
        //close it
        CustomFunctions.HideObject(confirmationPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void DeactivateTab()
    {
        foreach (ArtifactChargerSlot slot in chargingShelfSlots)
        {
            slot.wiggle.StopWiggling();
        }
    }

    /// <summary>
    /// Pushes part of the selected charger's stored charge into its artifact and then empties the
    /// storage. It does nothing if the charger holds no artifact.
    /// </summary>
    public void DischargeCharge()
    {
        //verify this charger has an artifact, then make sure that it doesn't die if it can't
        if (selectedChargerSlot.charger.artifact == null)
            return;
        // The fraction used grows with dischargeEffBonus: at 1 it is half and at 2 it is three
        // quarters. For example, 3600 stored with a bonus of 1 passes 1800 to the artifact.
        float chargeToUse = selectedChargerSlot.charger.storedCharge * (1 - (0.5f / (float)dischargeEffBonus));
        // A return value of 1 adds the ready-to-upgrade sentence to the popup.
        int value = selectedChargerSlot.charger.Charge(chargeToUse, GM);
        string pString = "You discharged " + DisplayConversions.FormatTime_D_H_M_S(selectedChargerSlot.charger.storedCharge, 3) + " of stored charge into the charging artifact!";
        if (value == 1)
            pString += "  It is now ready to be upgraded!";
        //panel refresh
        ShowDetailsPanel(selectedChargerSlot.charger.artifact);

        GM.PopUpBox("Charger Storage Discharged", pString, 1, Feature.artifacts, "Icons/UI/exclamation");
        // Storage is emptied whatever fraction was used, and the charger panel is then redrawn
        // with the new value.
        selectedChargerSlot.charger.storedCharge = 0;
        ShowChargerDetails(selectedChargerSlot);
        selectedChargerSlot.SetTooltip();
    }

    /// <summary>
    /// Handles the artifact in artifactToEject. An id of 0 only clears the queue. Otherwise it
    /// looks for the artifact needing the least charge, refreshes the shelves if one is found and
    /// the tab is showing, clears the queue and runs SetupOnStartup again to relink everything.
    /// </summary>
    public void EjectArtifact()
    {
        if (artifactToEject == null)
            return;
        if (artifactToEject.id == 0)
        {
            artifactToEject = null;
            return;
        }
        Artifact lowestArtifactToCharge = GetLowestChargeNeeded(artifactToEject);
        if(lowestArtifactToCharge != null)
        {
            Debug.Log("Ejecting art #" + artifactToEject.id + " for " + lowestArtifactToCharge.id);
            // Shelf visuals are rebuilt only when the artifacts tab is the current one.
            if(GM.currentTab == GM.artifactsGroup)
            {
                UpdateChargingShelf();
                UpdateArtifactShelf();
            }
        }
        
        artifactToEject = null;

        // SetupOnStartup also resets the timers. The slow tick is set to fire about 2 seconds
        // later, and the caller in Update then sets tickTime to zero.
        SetupOnStartup();
    }

    /// <summary>
    /// Ejects from the selected charger slot, redraws the charger panel and re-checks the alerts,
    /// since the slot may now be empty.
    /// </summary>
    public void EjectSelectedArtifact()
    {
        selectedChargerSlot.EjectArtifact();
        ShowChargerDetails(selectedChargerSlot);
        UpgradeableArtifacts();
    }

    /// <summary>
    /// Returns the artifact below max level with the smallest remaining charge, meaning
    /// chargeForLevel minus charge, skipping artifactToIgnore, or null if none qualify. For
    /// example, with remaining amounts of 30 and then 10 it picks the second one. Ties keep the
    /// earlier artifact because the comparison is strict.
    /// </summary>
    public Artifact GetLowestChargeNeeded(Artifact artifactToIgnore = null)
    {
        Artifact lowestArtifact = null;
        //for each artifact we have:
        foreach (Artifact artifact in GM.player.artifactory.artifacts)
        {
            if (artifact == artifactToIgnore)
                continue;
            //check if we're maxed:
            ArtifactData data = ArtifactDB.GetArtifactData(artifact.id);
            if (artifact.level < data.maxLevel)
            {
                //if it isn't maxed, set it to lowestArtifact if its the first one
                if (lowestArtifact == null)
                    lowestArtifact = artifact;
                //If it isn't the first, we need to compare the amount of charge needed
                else
                {
                    //if the existing one still has more chargeneeded, its still the lowest
                    if (artifact.chargeForLevel - artifact.charge < lowestArtifact.chargeForLevel - lowestArtifact.charge)
                        lowestArtifact = artifact;
                }
            }
        }
        //once all that is done, either we have a value or null
        return lowestArtifact;
    }

    /// <summary>
    /// Counts the artifacts that pass the current filters, using the same rules as
    /// UpdateArtifactShelf, and stores the last zero-based page index in numPages.
    /// </summary>
    public void GetPageCount()
    {
        //get count
        int count = 0;
        //get list of artifact id's from db and cycle through that
        foreach (int artId in ArtifactDB.GetArtifactIdList())
        {
            //then check on the player, and see if we need to add it to the list, based on filters
            Artifact art = GM.player.artifactory.GetArtifact(artId);
            // Undiscovered artifacts are missing from the player's list, so a null lookup means
            // the artifact is undiscovered.
            if (art == null) //found not discovered artifact, do we filter?
            {
                if (GM.player.artifactory.hideUndiscoveredArtifacts == true)
                    continue;
            }
            else //if it is maxed, check if we filter
            {
                if (GM.player.artifactory.hideMaxArtifacts == true && art.IsMaxed() == true)
                    continue;
            }
            count++;
        }

        //count
        numPages = Convert.ToInt32(Math.Floor((float)(count - 1) / (float)artifactShelfSlots.Length)); //expecting an object is of 18 items long, return of 4 means last page starts at 72, last item is 89.  -1 for 0 indexing, and another -1 because the Floor returns they 4th page, but it should be 3
    }

    /// <summary>
    /// Adds up the levels of all owned artifacts.
    /// </summary>
    public int GetTotalArtifactLevels()
    {
        int count = 0;
        foreach (Artifact i in GM.player.artifactory.artifacts)
        {
            count += i.level;
        }
        return count;
    }

    /// <summary>
    /// Counts owned artifacts that are exactly at their data's maxLevel.
    /// </summary>
    public int GetTotalMaxedArtifacts()
    {
        int count = 0;
        foreach (Artifact i in GM.player.artifactory.artifacts)
        {
            ArtifactData data = ArtifactDB.GetArtifactData(i.id);
            if (i.level == data.maxLevel)
                count++;
        }
        return count;
    }

    /// <summary>
    /// Levels up the selected charger, then refreshes its slot level text, its charge display and
    /// the charger panel, which decides again whether the level-up button is enabled.
    /// </summary>
    public void LevelUpCharger()
    {
        selectedChargerSlot.charger.LevelUp(GM);
        selectedChargerSlot.slotLevelText.text = selectedChargerSlot.charger.level.ToString();
        selectedChargerSlot.UpdateCharge();
        ShowChargerDetails(selectedChargerSlot);
    }

    /// <summary>
    /// Puts the selected artifact into the selected charger slot. It is ignored when nothing is
    /// selected or the id is 0, and selectedChargerSlot must not be null.
    /// </summary>
    public void LoadSelectedArtifact()
    {
        if (selectedArtifact == null)
            return;
        if (selectedArtifact.id == 0)
            return;
        selectedChargerSlot.LoadArtifact();
        //this prevents the new artifact from auto-ejecting from the "empty" artifact.
        selectedChargerSlot.charger.Charge(0.05f, GM);
        ShowChargerDetails(selectedChargerSlot);
        ShowDetailsPanel(selectedArtifact);
        UpdateArtifactShelf();
    }

    /// <summary>
    /// Binds each node to its artifacts upgrade, so node.data and node.upgrade can be read by
    /// CheckForUnlocks and the confirmation box.
    /// </summary>
    public void LoadUpgradeNodes()
    {
        foreach (FeatureUpgradeNode node in featureUpgradeNodes)
        {
            node.LoadUpgrade(Feature.artifacts);
        }
    }

    public void NextPage()
    {
        // Wraps from the last page back to the first.
        if (currentPage == numPages)
            currentPage = 0;
        else
            currentPage++;

        UpdateArtifactShelf();
    }

    public void PrevPage()
    {
        // Wraps from the first page around to the last.
        if (currentPage == 0)
            currentPage = numPages;
        else
            currentPage--;

        UpdateArtifactShelf();
    }

    /// <summary>
    /// Walks the database ids in order and leaves out entries hidden by the filters. It skips the
    /// first currentPage times slot-count visible entries, loads the next ones into slots and hides
    /// any slots left over. For example, with 18 slots on page 1, visible entries 0 to 17 only
    /// raise count, entries 18 to 35 fill slots 0 to 17, and then the loop stops.
    /// </summary>
    public void UpdateArtifactShelf()
    {
        List<int> artList = ArtifactDB.GetArtifactIdList();
        // Pulls the page back after a filter change has reduced the number of pages.
        if (currentPage > numPages)
        {
            //reset so we see something
            currentPage = numPages;
        }

        int i = 0;
        int start = currentPage * artifactShelfSlots.Length;
        //we don't need an end point as we are doing updates based on what we have, and any excess spots are cleared by the updatearfactslot function!

        //use count to figure out if we need to skip over object we aren't sampling yet
        int count = 0;

        //display first xx objects
        foreach (int artId in artList)
        {
            // Undiscovered entries are loaded with a null artifact together with their data.
            ArtifactData data = ArtifactDB.GetArtifactData(artId);
            Artifact art = GM.player.artifactory.GetArtifact(artId);
            if (art == null) //found not discovered artifact, do we filter?
            {
                if (GM.player.artifactory.hideUndiscoveredArtifacts == false)
                {
                    // Entries before start only raise count, which is how earlier pages are
                    // skipped.
                    if (count >= start)
                    {
                        artifactShelfSlots[i].LoadArtifact(art, data);
                        i++; //move to next shelf slot
                    }
                    count++; //move to the next item in the list
                }
            }
            else //if it is maxed, check if we filter
            {
                if (art.IsMaxed())
                {
                    if (GM.player.artifactory.hideMaxArtifacts == false)
                    {
                        if (count >= start)
                        {
                            artifactShelfSlots[i].LoadArtifact(art, data);
                            i++; //move to next shelf slot
                        }
                        count++; //move to the next item in the list
                    }
                }
                else //good to go!
                {
                    if (count >= start)
                    {
                        artifactShelfSlots[i].LoadArtifact(art, data);
                        i++; //move to next shelf slot
                    }
                    count++; //move to the next item in the list
                }
            }
            //after everything, break out of the loop if we've filled all our slots
            if (i >= artifactShelfSlots.Length)
                break;
        }
        //and then clear the rest of the spots after the list has ended
        while (i < artifactShelfSlots.Length)
        {
            // Slots beyond the visible entries are deactivated, so a short last page shows only
            // what it holds.
            artifactShelfSlots[i].gameObject.SetActive(false);
            i++;
        }

        //set the shelf text
        currentShelfText.text = "Shelf " + (currentPage + 1) + " of " + (numPages + 1);
    }

    public void UpdateChargingShelf()
    {
        // Refreshes the charge display of bound slots only.
        foreach (ArtifactChargerSlot slot in chargingShelfSlots)
        {
            if (slot.charger != null)
                slot.UpdateCharge();
        }
    }

    /// <summary>
    /// Opens the charger panel for slot, copies the slot's colors, refreshes the figures and shows
    /// either the load button or the discharge and eject buttons, depending on whether the charger
    /// holds an artifact.
    /// </summary>
    public void ShowChargerDetails(ArtifactChargerSlot slot)
    {
        CustomFunctions.ShowObject(chargerDetailsPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        chargerDetailsOpen = true;
        selectedChargerSlot = slot;
        chargerSlotImage.sprite = slot.slotImage.sprite;
        chargerGlowImage.color = slot.glowImage.color;
        chargerSliderFill.color = slot.fillBar.color;
        // UpdateChargerDetails returns the maximum storage. Level-up is allowed only once stored
        // charge has reached it.
        float storage = UpdateChargerDetails();
        if (slot.charger.storedCharge >= storage)
            chargerLevelUpButton.interactable = true;
        else
            chargerLevelUpButton.interactable = false;

        if(slot.charger.artifactId > 0)
        {
            // Shows the loaded artifact's details unless it is already selected. ShowDetailsPanel
            // sets selectedArtifact before calling back here, so this exchange stops after one
            // round.
            if (selectedArtifact != slot.charger.artifact)
                ShowDetailsPanel(slot.charger.artifact);
            chargerArtifactImage.gameObject.SetActive(true);
            chargerArtifactImage.sprite = slot.charger.data.icon;
            chargerDischargeButton.gameObject.SetActive(true);
            chargerLoadArtButton.gameObject.SetActive(false);
            chargerEjectArtifactButton.gameObject.SetActive(true);
        }
        else
        {
            chargerArtifactImage.gameObject.SetActive(false);
            chargerDischargeButton.gameObject.SetActive(false);
            chargerEjectArtifactButton.gameObject.SetActive(false);
            chargerLoadArtButton.gameObject.SetActive(true);
            // Loading needs an artifact already selected from the shelf.
            if (selectedArtifact == null)
                chargerLoadArtButton.interactable = false;
            else
                chargerLoadArtButton.interactable = true;
        }
        
        //hints:
        Hint hint = GM.player.GetHint(5151);
        // Hint 5151 shows only once.
        if (hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.right, -81, -221, "Now click here to load the artifact into the charger!  That's the basics, click the derp button for more details.", "Click\nHere");
            hint.CompleteHint();
        }
    }

    /// <summary>
    /// Selects artifact and fills the details panel with the charge bar, level, bonus and color
    /// swatches. It then shows one of three states: maxed, still charging with a time estimate, or
    /// ready with the scaled cost and whether it is affordable. Each automation button appears only
    /// when its purchase id reports a purchase.
    /// </summary>
    public void ShowDetailsPanel(Artifact artifact)
    {
        selectedArtifact = artifact;
        ArtifactData data = artifact.GetData();

        //refresh selected charger if it is shown
        if(selectedChargerSlot != null && (selectedChargerSlot.charger.artifactId <= 0 || selectedChargerSlot.charger.artifact == artifact))
            ShowChargerDetails(selectedChargerSlot);

        CustomFunctions.ShowObject(detailPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        detailsIcon.sprite = artifact.GetData().icon;
        detailsName.text = data.name;
        detailsDesc.text = data.desc;
        // Charge ratio. Maxed artifacts have it overwritten with 1 below.
        detailsChargeBar.value = artifact.charge / artifact.chargeForLevel;
        if(artifact.level < data.maxLevel)
        {
            //display charge needed for next level
            detailsChargeBar.value = artifact.charge / artifact.chargeForLevel;
            //make sure the level is visible for non-max level artifacts
            CustomFunctions.HideObject(detailsMaxLevelImage.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            // n0 formats the number with group separators and no decimals.
            detailslevel.text = artifact.level.ToString("n0");
        }
        else
        {
            //fill the bar;
            detailsChargeBar.value = 1;
            //blank out the level and show max level message
            CustomFunctions.ShowObject(detailsMaxLevelImage.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
            detailslevel.text = "";
        }
        detailsBonusImage.sprite = CustomFunctions.GetGlobalModIcon(data.bonusType);
        detailsBonusText.text = artifact.GenerateBonusDisplayString(GM) + " " + CustomFunctions.GetGlobalModDescription(data.bonusType);

        // Swatches follow the order of data.colors, and any remaining swatches are hidden.
        int i = 0;
        foreach (ArtifactColor color in data.colors)
        {
            detailsChargingColors[i].gameObject.SetActive(true);
            detailsChargingColors[i].color = CustomFunctions.GetArtifactColor(color);
            i++;
        }
        while(i < detailsChargingColors.Length)
        {
            detailsChargingColors[i].gameObject.SetActive(false);
            i++;
        }
        // Three states: maxed with every upgrade control hidden, still charging with the remaining
        // amount, or ready with the cost shown.
        if (artifact.level >= data.maxLevel)
        {
            detailsReadyOrNotText.text = "Artifact is maxed out!";
            detailsUpgradeButton.gameObject.SetActive(false);
            detailsUpgradeCostBox.gameObject.SetActive(false);
            autoUpgradeButton.gameObject.SetActive(false);
            autoEjectButton.gameObject.SetActive(false);
        }
        else if (artifact.charge < artifact.chargeForLevel)
        {
            detailsUpgradeCostBox.gameObject.SetActive(false);
            float amountNeeded = artifact.chargeForLevel - artifact.charge;
            // With no charger or a rate of 0 the estimate reads Infinity, and
            // HowLongUntilNextLevel is not called.
            if (GM.player.artifactory.IsInCharger(selectedArtifact.id) == null || artifact.chargePerSecond == 0)
            {
                detailsReadyOrNotText.text = "Needs " + amountNeeded.ToString("n2") + " more charge!\n" + "Est. time until upgrade ready: Infinity - not charging!";
            }
            else
            {
                string timeEstimate = DisplayConversions.FormatTime_D_H_M_S(selectedArtifact.HowLongUntilNextLevel(), 2);
                detailsReadyOrNotText.text = "Needs " + amountNeeded.ToString("n2") + " more charge!\n" + "Est. time until upgrade ready: " + timeEstimate;
            }
        }
        else
        {
            detailsUpgradeCostBox.gameObject.SetActive(true);
            //checking the upgrade costs:
            UpgradeCost cost = ArtifactDB.GetArtifactData(artifact.id).GetUpgradeCost(artifact.level + 1);
            int i3 = 0;
            bool canAfford = true;
            foreach (Resource resource in cost.resourceCost)
            {
                // A scaled copy: mullets5 is divided by the square root of upgCostMult and other
                // resources by upgCostMult, and any result under 1 is raised to 1. With a
                // multiplier of 4, a non-mullets5 amount of 2 becomes 0.5 and is shown as 1.
                Resource res = new Resource(resource.type, resource.amount);
                //mulets remove sqrt, other stuff removes 1:1, to balance
                if(res.type == ResourceType.mullets5)
                    res.amount /= Math.Sqrt(upgCostMult);
                else
                    res.amount /= upgCostMult;
                //to be safe
                if (res.amount < 1)
                    res.amount = 1;
                CustomFunctions.ShowObject(detailsCostBoxes[i3].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
                // A false return marks the upgrade as unaffordable, which leaves the button
                // visible but not clickable.
                if (detailsCostBoxes[i3].AddResourceCost(res) == false)
                    canAfford = false;
                i3++;
            }
            foreach (Item item in cost.itemCost)
            {
                //make a copy
                Item effItem = new Item(item.id, System.Convert.ToInt32(Math.Ceiling(item.quantity / upgCostMult)));
                CustomFunctions.ShowObject(detailsCostBoxes[i3].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
                if (detailsCostBoxes[i3].AddItemCost(effItem) == false)
                    canAfford = false;
                i3++;
            }
            // Resources and items share one box index, and boxes past the last cost entry are
            // hidden.
            while (i3 < detailsCostBoxes.Length)
            {
                CustomFunctions.HideObject(detailsCostBoxes[i3].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
                i3++;
            }

            detailsReadyOrNotText.text = "Ready to upgrade!";
            detailsUpgradeButton.gameObject.SetActive(true);
            if (canAfford == true)
                detailsUpgradeButton.interactable = true;
            else
                detailsUpgradeButton.interactable = false;
        }

        // Purchase ids 75 and 76 control whether the auto-upgrade and auto-eject buttons are
        // visible, and each sprite mirrors the artifact's current flag.
        if (GM.player.GetPurchase(75).purchased > 0)
        {
            autoUpgradeButton.gameObject.SetActive(true);
            if (selectedArtifact.autoUpgrade == true)
                autoUpgradeButton.sprite = yes;
            else
                autoUpgradeButton.sprite = no;
        }
        else
        {
            autoUpgradeButton.gameObject.SetActive(false);
        }

        if (GM.player.GetPurchase(76).purchased > 0)
        {
            autoEjectButton.gameObject.SetActive(true);
            if (selectedArtifact.autoEject == true)
                autoEjectButton.sprite = yes;
            else
                autoEjectButton.sprite = no;
        }
        else
        {
            autoEjectButton.gameObject.SetActive(false);
        }

        // Hint 51 shows only once.
        Hint hint = GM.player.GetHint(51);
        if (hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "This is the artifact details panel.  It shows you a bunch of important information about an artifact.", "Look\nHere", 162);
            hint.CompleteHint();
        }
    }

    /// <summary>
    /// Opens or closes the overlay. When opening, it fills in party size and effect, upgrade
    /// points, the charger box and the bonus list.
    /// </summary>
    public void ShowFeatureOverlay()
    {
        if (overlayOpen == true)
        {
            CustomFunctions.HideObject(featureOverlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            overlayOpen = false;
        }
        else
        {
            CustomFunctions.ShowObject(featureOverlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            overlayOpen = true;
            activityNumHeroesText.text = artifactParty.heroes.Count.ToString();
            activityHeroesEffectText.text = DisplayConversions.Xmult(artifactParty.CalculatePartyEffect(), 2);
            UpdateUpgradePoints();
            UpdateOverlayChargerBox();
            UpdateOverlayBonuses();
        }
    }

    /// <summary>
    /// Stores node for ConfirmAction and shows its image, name and description.
    /// </summary>
    public void ShowUpgradeConfirmationBox(FeatureUpgradeNode node)
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        selectedUpgNode = node;
        confirmationImage.sprite = node.upgradeImage.sprite;
        // smallcaps is a TextMeshPro rich-text tag.
        confirmationText.text = "Confirm upgrading\n\n<smallcaps>" + node.data.name + "</smallcaps>\n(" + node.data.desc + ")?";
    }

    /// <summary>
    /// A value of 1 flips autoUpgrade and 2 flips autoEject on the selected artifact, then updates
    /// that button's sprite. Any other value does nothing, and selectedArtifact must not be null.
    /// </summary>
    public void ToggleAutomation(int which)
    {
        switch (which)
        {
            case 1: //auto upgrade
                selectedArtifact.autoUpgrade = !selectedArtifact.autoUpgrade;
                if (selectedArtifact.autoUpgrade == true)
                    autoUpgradeButton.sprite = yes;
                else
                    autoUpgradeButton.sprite = no;
                break;
            case 2: //auto eject
                selectedArtifact.autoEject = !selectedArtifact.autoEject;
                if (selectedArtifact.autoEject == true)
                    autoEjectButton.sprite = yes;
                else
                    autoEjectButton.sprite = no;
                break;
        }
    }

    /// <summary>
    /// Called with false from the UI to flip the saved setting, and with true from SetupOnStartup
    /// only to sync the toggle. SetIsOnWithoutNotify sets the toggle without firing onValueChanged.
    /// </summary>
    public void ToggleConfirmation(bool justVisualUpdate = false)
    {
        if (justVisualUpdate == false)
            GM.player.artifactory.confirmUpgrades = !GM.player.artifactory.confirmUpgrades;

        //update toggle to this new visual stuff
        confirmUpgradesToggle.SetIsOnWithoutNotify(GM.player.artifactory.confirmUpgrades);
    }

    /// <summary>
    /// Flips the hide-maxed filter unless only syncing. It then recounts the pages and clamps
    /// currentPage before rebuilding the shelf.
    /// </summary>
    public void ToggleMaxArtifacts(bool justVisualUpdate = false)
    {
        if (justVisualUpdate == false)
            GM.player.artifactory.hideMaxArtifacts = !GM.player.artifactory.hideMaxArtifacts;

        //update artifacts
        GetPageCount();
        if (currentPage > numPages)
        {
            currentPage = numPages;
        }
        UpdateArtifactShelf();

        //update toggle to this new visual stuff
        hideMaxedArtToggle.SetIsOnWithoutNotify(GM.player.artifactory.hideMaxArtifacts);
    }

    /// <summary>
    /// Same steps as ToggleMaxArtifacts, but for the hide-undiscovered filter.
    /// </summary>
    public void ToggleUnfoundArtifacts(bool justVisualUpdate = false)
    {
        if (justVisualUpdate == false)
            GM.player.artifactory.hideUndiscoveredArtifacts = !GM.player.artifactory.hideUndiscoveredArtifacts;

        //update artifacts
        GetPageCount();
        if (currentPage > numPages)
        {
            currentPage = numPages;
        }
        UpdateArtifactShelf();

        //update toggle to this new visual stuff
        hideUndiscoveredArtToggle.SetIsOnWithoutNotify(GM.player.artifactory.hideUndiscoveredArtifacts);
    }

    //updating stored charges for a visual refresh
    public void UpdateAllChargers()
    {
        // Runs after the tick has charged the chargers, redrawing the artifact image and charge of
        // each bound slot.
        foreach (ArtifactChargerSlot slot in chargingShelfSlots)
        {
            if (slot.charger != null)
            {
                slot.SetArtifactImage();
                slot.UpdateCharge();
            }
        }
    }

    /// <summary>
    /// Refreshes the charger panel figures for selectedChargerSlot and returns its maximum storage
    /// for ShowChargerDetails. The stored amount is shown divided by 3600, so 7200 stored reads
    /// 2.00. A disabled charger shows 0 per hour and no fill time.
    /// </summary>
    public float UpdateChargerDetails()
    {
        float storage = selectedChargerSlot.charger.GetMaxStorage(GM);
        chargerChargeSlider.value = selectedChargerSlot.charger.storedCharge / storage;
        chargerLevelText.text = selectedChargerSlot.charger.level.ToString();
        string percent = DisplayConversions.Percentage(selectedChargerSlot.charger.storedCharge / storage, 1);
        chargerChangeAmountText.text = (selectedChargerSlot.charger.storedCharge / 3600).ToString("n2") + " stored -" + percent + "-";
        if(selectedChargerSlot.charger.enabled == false)
        {
            chargerPerHourText.text = "0 / Hr";
            chargerFullText.text = "";
        }
        else
        {
            chargerPerHourText.text = selectedChargerSlot.charger.GetChargeRate(GM).ToString("n2") + " / Hr";
            // Fill time is shown only for an empty charger, as remaining capacity divided by the
            // rate. For example, storage 3600, stored 1800 and rate 2 give 900 before formatting.
            if(selectedChargerSlot.charger.artifactId > 0)
            {
                chargerFullText.text = "";
            }
            else
            {
                chargerFullText.text = "Full in " + DisplayConversions.FormatTime_D_H_M_S((storage - selectedChargerSlot.charger.storedCharge) / (selectedChargerSlot.charger.GetChargeRate(GM)), 2);
            }
        }

        return storage;
    }

    public void UpdateFeatureXpBar() 
    {
        // Shows the feature's XP progress and level in the header.
        artifactXpBar.value = artifactFeature.GetXpPercentage();
        artifactXpText.text = artifactFeature.GetXpString();
        artifactLeveltext.text = artifactFeature.level.ToString("n0");
    }

    /// <summary>
    /// Recomputes every artifact multiplier from global mods, feature upgrades, talents, assigned
    /// workers and the party. It also updates the base rate text, which uses the
    /// currentChargeMultiple from the last UpdateCurrentChargeMultiple call.
    /// </summary>
    public void UpdateBonuses()
    {
        //fort worker feature boost
        double newWorkerMult = (artifactFeature.GetWorkerBonus(.01, GM) - 1) * GM.player.artifactory.GetFeatureUpgrade(100).value + 1;
        //power boosts
        powerBoostMult = GM.GetGlobalModValue(GlobalModTypes.artifactPower, true, ModType.mult);
        //all spd boost
        double partyMult = artifactParty.CalculatePartyEffect();
        // The party effect is scaled the same way only when it is above 1, so any value at or
        // below 1 passes through unchanged.
        if (partyMult > 1)
            partyMult = (partyMult - 1) * GM.player.artifactory.GetFeatureUpgrade(300).value + 1;
        allChargeSpeedMult = GM.GetGlobalModValue(GlobalModTypes.artChargeAll, true, ModType.mult) *
            GM.player.TalentBonusRollUp(GM.player.heroes, 1052, 0, 1) *
            GM.player.TalentBonusRollUp(artifactParty.heroes, 1052, 1, 1) *
            newWorkerMult * partyMult;
        // Each color rate is the value of its feature upgrade times the matching global mod.
        chargeBlackSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(700).value * GM.GetGlobalModValue(GlobalModTypes.artChargeBlack, true, ModType.mult));
        chargeBlueSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(301).value * GM.GetGlobalModValue(GlobalModTypes.artChargeBlue, true, ModType.mult));
        chargeGreenSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(202).value * GM.GetGlobalModValue(GlobalModTypes.artChargeGreen, true, ModType.mult));
        chargeOrangeSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(600).value * GM.GetGlobalModValue(GlobalModTypes.artChargeOrange, true, ModType.mult));
        chargePurpleSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(800).value * GM.GetGlobalModValue(GlobalModTypes.artChargePurple, true, ModType.mult));
        chargeRedSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(101).value * GM.GetGlobalModValue(GlobalModTypes.artChargeRed, true, ModType.mult));
        chargeWhiteSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(500).value * GM.GetGlobalModValue(GlobalModTypes.artChargeWhite, true, ModType.mult));
        chargeYellowSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(402).value * GM.GetGlobalModValue(GlobalModTypes.artChargeYellow, true, ModType.mult));
        offColorSpeedMult = (GM.player.artifactory.GetFeatureUpgrade(213).value * GM.GetGlobalModValue(GlobalModTypes.artOffColorCharge, true, ModType.mult));
        overchargeSpeed = (GM.player.artifactory.GetFeatureUpgrade(401).value * GM.GetGlobalModValue(GlobalModTypes.artOverchangeSpeed, true, ModType.mult));
        //BOOM THE SQRT SQRT
        slotChargeSpeed = GM.GetGlobalModValue(GlobalModTypes.artSlotChargeSpeed, true, ModType.mult) * Math.Sqrt(allChargeSpeedMult);
        // slotChargeSpeed, set just above, takes only the square root of allChargeSpeedMult, so a
        // 4x all-speed gives slots 2x. Capacity, like the other rates, is an upgrade value times a
        // global mod.
        slotChargeCapacity = (GM.player.artifactory.GetFeatureUpgrade(403).value * GM.GetGlobalModValue(GlobalModTypes.artSlotChargeCapacity, true, ModType.mult));
        dischargeEffBonus = (GM.player.artifactory.GetFeatureUpgrade(201).value * GM.GetGlobalModValue(GlobalModTypes.artDischargeEff, true, ModType.mult));
        // The cost divisor starts from the global mod and is divided again by the building
        // upgrade's effect once that upgrade is bought. The overlay shows 1 / upgCostMult as the
        // cost factor.
        upgCostMult = GM.GetGlobalModValue(GlobalModTypes.artifactUpgCost, true, ModType.mult);
        //if theres an upgrade for reduced upgrade costs
        if(upgradeCostUpgrade.level > 0)
            upgCostMult /= upgradeCostUpgrade.effectAmount;
        //update the charging ui
        baseChargingRate.text = (allChargeSpeedMult * currentChargeMultiple).ToString("n2") + " / Hr";

        // Passive bonus from the party for the class with id 12, read by other code through
        // passiveEffBonus.
        passiveEffBonus = artifactParty.GetPassiveBonus(ClassDB.GetClass(12), 1);
    }
    /// <summary>
    /// Maps a color to its cached multiplier, and colors without a case return 1. The values are
    /// only as current as the last UpdateBonuses call.
    /// </summary>
    public double GetColoredChargeSpeedBoost(ArtifactColor color)
    {
        switch(color)
        {
            case ArtifactColor.black:   return chargeBlackSpeedMult;
            case ArtifactColor.blue:    return chargeBlueSpeedMult;
            case ArtifactColor.green:   return chargeGreenSpeedMult;
            case ArtifactColor.orange:  return chargeOrangeSpeedMult;
            case ArtifactColor.purple:  return chargePurpleSpeedMult;
            case ArtifactColor.red:     return chargeRedSpeedMult;
            case ArtifactColor.white:   return chargeWhiteSpeedMult;
            case ArtifactColor.yellow:  return chargeYellowSpeedMult;
            default:                    return 1;
        }
    }

    public void UpdateOverlayBonuses()
    {
        // Each value sits on its own line in a fixed order, so adding or removing an entry shifts
        // every value below it. Cost and capacity are shown inverted as 1 / value.
        artifactBonusesText.text = 
            //powerboost
            DisplayConversions.Xmult(powerBoostMult, 2) + "\n" +
            //material cost
            DisplayConversions.Xmult(1 / upgCostMult, 2) + "\n" +
            //charge rate
            DisplayConversions.Xmult(allChargeSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(chargeRedSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(chargeBlueSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(chargeGreenSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(chargeYellowSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(chargeOrangeSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(chargePurpleSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(chargeWhiteSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(chargeBlackSpeedMult, 2) + "\n" + 
            DisplayConversions.Xmult(offColorSpeedMult, 2) + "\n" +
            DisplayConversions.Xmult(overchargeSpeed, 2) + "\n" +
            DisplayConversions.Xmult(slotChargeSpeed, 2) + "\n" +
            DisplayConversions.Xmult(1 / slotChargeCapacity, 2) + "\n" +
            //discharge
            DisplayConversions.Xmult(dischargeEffBonus, 2) + "\n" +

            "\n" +
            "\n" +
            GM.player.artifactory.GetUpgPointsFromFeature(artifactFeature).ToString() + "\n" +
            GM.player.artifactory.GetUpgPointsFromChargers().ToString() + "\n" +
            GM.player.artifactory.GetUpgPointsFromBuilding(GM).ToString() + "\n" +
            GM.GetGlobalModValue(GlobalModTypes.artUpgradePoints, true, ModType.flat).ToString() + "\n" +
            "\n" +
            GM.player.artifactory.artifacts.Count + " of " + ArtifactDB.GetArtifactIdList().Count;
    }

    public void UpdateUpgradePoints()
    {
        // Caches the spendable points so ActivateTab and the overlay can read them without asking
        // the artifactory again.
        availableUpgPoints = GM.player.artifactory.GetAvailableUpgPoints(GM, artifactFeature);
        currentUpgPointsText.text = availableUpgPoints.ToString("n0");
    }

    public void UpdateWorkerAmount()
    {
        workersText.text = artifactFeature.assignedWorkers.ToString("n0");
    }

    /// <summary>
    /// Checks the whole scaled cost first and spends nothing unless all of it is affordable. It
    /// then pays resources and items, levels up the artifact, refreshes the UI and grants 1
    /// particle. With viaAutomation set, no popup is shown and the details panel is not refreshed,
    /// and a failed automated attempt returns before the achievement checks and the slow-tick
    /// shortcut.
    /// </summary>
    public void UpgradeArtifact(bool viaAutomation = false)
    {
        UpgradeCost cost = selectedArtifact.GetData().GetUpgradeCost(selectedArtifact.level + 1);
        // A null cost, such as when there is no next level, leaves everything unchanged.
        if (cost == null)
        {
            return;
        }
        bool canAfford = true;
        foreach (Resource resource in cost.resourceCost)
        {
            Resource res = new Resource(resource.type, resource.amount);
            //mulets remove sqrt, other stuff removes 1:1, to balance
            if(res.type == ResourceType.mullets5)
                res.amount /= Math.Sqrt(upgCostMult);
            else
                res.amount /= upgCostMult;
            // Uses the same scaling as the details panel, so the check agrees with the cost shown
            // there.
            if (GM.player.CanAffordResource(res) == false)
            {
                canAfford = false; 
            }
        }
        foreach (Item item in cost.itemCost)
        {
            //make a copy
            Item effItem = new Item(item.id, item.quantity);
            //then remove quantity from it
            effItem.quantity = System.Convert.ToInt32(Math.Ceiling(item.quantity / upgCostMult));
            //then make sure we can pay it
            if (GM.player.CanAffordItem(effItem, GM) == false)
            {
                canAfford = false;
            }
        }

        if (canAfford == true)
        {
            // Payment repeats the scaling from the check, so both use the same amounts.
            foreach (Resource resource in cost.resourceCost)
            {
                double res;
                //mulets remove sqrt, other stuff removes 1:1, to balance
                if (resource.type == ResourceType.mullets5)
                    res = resource.amount / Math.Sqrt(upgCostMult);
                else
                    res = resource.amount / upgCostMult;
                GM.player.SpendResource(resource.type, res);
            }
            foreach (Item item in cost.itemCost)
            {
                int amt = System.Convert.ToInt32(Math.Ceiling(item.quantity / upgCostMult));

                // Equipment is removed as one inventory entry matched by id and rarity, while
                // consumables and materials are destroyed by the scaled amount.
                if (item.GetData().type == ItemType.equipment)
                {
                    Equipment eq = GM.inventoryMgr.GetEquipmentFromInventory(item.id, item.ConvertToEquipment().rarity);
                    GM.player.inv.equipment.Remove(eq);
                }
                else if (item.GetData().type == ItemType.consumable)
                {
                    GM.inventoryMgr.DestroyConsumable(item.id, amt, Feature.artifacts);
                }
                else
                {
                    GM.inventoryMgr.DestroyMaterial(item.id, amt, Feature.artifacts);
                }
            }

            //perform the upgrade
            selectedArtifact.LevelUp(GM);
            // Reaching max level can hide the artifact under the maxed filter, so the page count
            // is recomputed before the shelf is rebuilt below.
            if (selectedArtifact.IsMaxed())
                GetPageCount();
            //update feature xp
            UpdateFeatureXpBar();
            //update the global bonuses
            GM.UpdateFeatureBonuses(CustomFunctions.GetRequiredFeatureUpdate(selectedArtifact.GetData().bonusType));
            //add animation if desired:
            detailsUpgradeAnimation.gameObject.SetActive(true);
            detailsUpgradeAnimation.spritePerFrame = 1;
            detailsUpgradeAnimation.Restart();

            //update the shelves
            UpdateChargingShelf();
            UpdateArtifactShelf();

            // Each successful upgrade, whether manual or automated, grants one particle.
            GM.player.GainResource(ResourceType.particles, 1, GM, false);
        }
        else
        {
            // A manual attempt explains the failure in a popup, while an automated attempt returns
            // quietly.
            if (viaAutomation == false)
                GM.PopUpBox("You Can't Afford That", "You can no longer afford this upgrade!  You must have lost resources while the details box was open!", 3, Feature.artifacts, "Icons/Resources/artifacts");
            else
                return; //we don't refresh because its going to be affected next tick anyway
        }
        if(viaAutomation == false)
        {
            //charge the artifact it was in by a bit more, so it refreshes
            foreach (ArtifactCharger charger in GM.player.artifactory.chargers)
            {
                if (charger.artifactId == selectedArtifact.id)
                {
                    charger.Charge(0.1f, GM);
                }
            }
            ShowDetailsPanel(selectedArtifact);
        }

        //CHEEVOS:
        GM.cheevMgr.CheckCheevProgress(6010, 0);
        // After these checks, slowTickTime is set 0.1 below its period, so the slow rebuild runs
        // after about 0.1 more seconds of game time.
        GM.cheevMgr.CheckCheevProgress(6050, 0);

        //refresh the shelves and alerts on the next frame
        slowTickTime = slowTickPeriod - 0.1f;
    }

    /// <summary>
    /// Shows one image per enabled charger in list order and hides the images for disabled chargers
    /// and any spares, so chargerImages must have at least as many entries as there are chargers.
    /// It then shows the per-charger rate and that rate times the number of enabled chargers, so
    /// 0.25 with 3 enabled gives 0.75.
    /// </summary>
    public void UpdateOverlayChargerBox()
    {
        //update the chargers
        int i = 0;
        int chargerCount = 0;
        foreach (ArtifactCharger charger in GM.player.artifactory.chargers)
        {
            if (charger.enabled == true)
            {
                chargerCount++;
                chargerImages[i].gameObject.SetActive(true);
            }
            else
                chargerImages[i].gameObject.SetActive(false);
            i++;
        }
        while (i < chargerImages.Length)
        {
            chargerImages[i].gameObject.SetActive(false);
            i++;
        }

        float percentPerCharger = GM.player.artifactory.CalcCurrentChargeMultiplier(GM);
        ratePerChargerText.text = "Rate per charger: " + DisplayConversions.Percentage(percentPerCharger, 1);
        cumeChargerRate.text = "Cumulative Charge Rate: " + DisplayConversions.Percentage(percentPerCharger * chargerCount, 0);

        //update upg points
        currentUpgPointsText.text = availableUpgPoints.ToString();
    }

    /// <summary>
    /// Sets or clears three feature alerts: an empty charger, a maxed artifact in a charger, and an
    /// artifact with full charge whose next upgrade is affordable. The menu alert is raised only
    /// when the artifactAlert setting is on and at least one of the three is found; this method
    /// never clears it.
    /// </summary>
    public void UpgradeableArtifacts()
    {
        //check if we have either maxed artifacts in a charging slot, or an upgradeable artifact elsewhere
        bool foundMaxedInSlot = false;
        bool foundEmptyInSlot = false;
        bool foundUpgradeableElsewhere = false;

        foreach (ArtifactChargerSlot slot in chargingShelfSlots)
        {
            if (slot.charger != null)
            {
                // Empty chargers are skipped before IsMaxed is called, because they have no linked
                // artifact.
                if (slot.charger.artifactId == 0)
                {
                    foundEmptyInSlot = true;
                    continue;
                }
                if (slot.charger.artifact.IsMaxed())
                {
                    foundMaxedInSlot = true;
                }
            }
        }
        foreach (Artifact artifact in GM.player.artifactory.artifacts)
        {
            if (artifact.charge >= artifact.chargeForLevel)
            {
                // The affordability check takes upgCostMult, so it applies the same discount as
                // the upgrade itself.
                if (artifact.GetData().CanAffordUpgrade(GM, artifact.level + 1, upgCostMult))
                {
                    foundUpgradeableElsewhere = true;
                }
            }
        }

        if (foundEmptyInSlot == true)
            artifactFeature.AddAlert(0, "You have an empty artifact charging slot (you may want this)!", 30);
        else
            artifactFeature.ClearAlert(0);

        if (foundMaxedInSlot == true)
            artifactFeature.AddAlert(1, "You have a maxed out artifact in a charging slot!", 30);
        else
            artifactFeature.ClearAlert(1);

        if (foundUpgradeableElsewhere == true)
            artifactFeature.AddAlert(2, "You have an artifact that can be upgraded!", 30);
        else
            artifactFeature.ClearAlert(2);

        //display alerts
        if (GM.player.settings.IsEnabled(SettingType.artifactAlert) == false)
            return;
        if (foundUpgradeableElsewhere == true || foundMaxedInSlot == true || foundEmptyInSlot == true)
            GM.menuController.SetAlert(Feature.artifacts, 3);
    }

    /// <summary>
    /// Recomputes currentChargeMultiple and gives every charger a charge of 0.1 so it picks up the
    /// new value. If an artifact is selected, it then refreshes that artifact's panel and the base
    /// rate text.
    /// </summary>
    public void UpdateCurrentChargeMultiple()
    {
        currentChargeMultiple = GM.player.artifactory.CalcCurrentChargeMultiplier(GM);
        foreach (ArtifactCharger charger in GM.player.artifactory.chargers)
        {
            charger.Charge(0.1f, GM);
        }

        if (selectedArtifact == null)
            return;
        if (selectedArtifact.id == 0)
            return;
        ShowDetailsPanel(selectedArtifact);
        baseChargingRate.text = (allChargeSpeedMult * currentChargeMultiple).ToString("n2") + " / Hr";
    }
}
