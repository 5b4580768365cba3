/*
 * Runs the Reliquary screen of a Unity game and keeps relic timing and relic bonuses in step with
 * the player's data. FixedUpdate adds up fixed-step time. Update then hands the elapsed time to
 * every relic about every 15 seconds, for cooldowns and triggers, and about every 60 seconds
 * recalculates the shared multipliers that the relic display reads. The UI has four parts:
 * pedestal slots for active relics, a compact list of inactive relics, a details panel for the
 * relic in selectedRelic, and an overlay of feature upgrades. One confirmation panel serves both
 * relic actions and upgrades, and selectedUpgNode and confirmationDone decide which path
 * ConfirmAction takes.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class RelicMgr : MonoBehaviour
{
    public GameManager GM;

    /// <summary>
    /// Seconds of accumulated fixed time needed before ProcessRelicTime runs; the check is strictly
    /// greater-than, so it runs only once tickTime passes 15.
    /// </summary>
    readonly float tickPeriod = 15f;
    readonly float bonusTickPeriod = 60f;
    /// <summary>
    /// Both timers keep growing in FixedUpdate even while the feature is locked, so the first
    /// Update after unlocking processes all of that built-up time at once.
    /// </summary>
    float tickTime;
    float bonusTickTime;

    /// <summary>
    /// Holds "Activate" or "Deactivate", set by ActivateRelic just before the confirmation box is
    /// shown; it is used only to build that box's question text.
    /// </summary>
    string confirmMode = "";

    //Bonuses
    public double relicPowerBonus = 1d;
    /// <summary>
    /// All multipliers start at 1, meaning no change, until UpdateBonuses first runs.
    /// </summary>
    public double relicChargeBonus = 1d;
    public double relicProductionBonus = 1d;
    public double relicTriggerCycleBonus = 1d;
    public double relicUnequipCooldownBonus = 1d;
    public double relicActivateCooldownBonus = 1d;
    public double relicFeatureXpGain = 1d;
    public double relicDrawbackReduction = 1d;

    [Header("Header Stuff")]
    public GameFeature relicFeature;
    public Party relicParty;
    public Slider relicXpBar;
    public TMP_Text relicXpText;
    public TMP_Text relicsLevelText;
    public TMP_Text workersText;
    [SerializeField] private Toggle confirmActionToggle;
    public TMP_Text yodorkChat;

    [SerializeField] private Transform activeSlotContainer;
    /// <summary>
    /// Filled in Awake in hierarchy order; DisplayActiveSlots relies on this order to decide which
    /// slots are shown and which relic goes in each.
    /// </summary>
    public RelicSlot[] activeSlots;

    [SerializeField] private Transform inactiveSlotContainer;
    /// <summary>
    /// DisplayInactiveSlots writes one entry per inactive relic, so this needs at least as many
    /// slots as there can be inactive relics.
    /// </summary>
    private RelicSlot[] inactiveSlots;

    /// <summary>
    /// Set by ShowDetailsPanel; ActivateRelic and ShowActionConfirmationBox read it, so a relic
    /// must have been shown before either runs.
    /// </summary>
    public Relic selectedRelic;

    [Header("Details Panel")]
    [SerializeField] private Transform detailsPanel;
    [SerializeField] private TMP_Text relicNameText;
    [SerializeField] private TMP_Text relicDescext;
    [SerializeField] private TMP_Text relicLevelText;
    [SerializeField] private Image relicImage;
    [SerializeField] private Transform maxedRelicImage;
    [SerializeField] private TMP_Text activateCooldownText;
    [SerializeField] private TMP_Text equipCooldownText;
    [SerializeField] private TMP_Text chargeMethosText;
    [SerializeField] private Slider chargeSlider;
    [SerializeField] private TMP_Text chargeProgressText;
    [SerializeField] private TMP_Text activationCycleText;
    /// <summary>
    /// ShowDetailsPanel touches indices 0 to 2 of each of these six arrays, so each needs at least
    /// three entries.
    /// </summary>
    [SerializeField] private Image[] bonusImage;
    [SerializeField] private TMP_Text[] bonusText;
    [SerializeField] private Image[] productionImage;
    [SerializeField] private TMP_Text[] productionText;
    [SerializeField] private Image[] drawbackImage;
    [SerializeField] private TMP_Text[] drawbackText;
    [SerializeField] private Button activateButton;
    [SerializeField] private TMP_Text activateButtonText;
    /// <summary>
    /// Lets AdjustWorkers redraw the open details panel, because worker changes alter the bonuses
    /// it shows.
    /// </summary>
    bool detailsOpen;

    [Header("Overlay Panel")]
    bool overlayOpen;
    [SerializeField] private Transform overlayPanel;
    public TMP_Text relicsHeroesText;
    public TMP_Text relicsHeroesBonusText;
    public TMP_Text relicsBonusesText;
    /// <summary>
    /// Refreshed by UpdateRelicUpgradePoints whenever the overlay opens.
    /// </summary>
    public int availableUpgPoints;
    public TMP_Text currentUpgPointsText;
    public Transform upgradeNodeContainer;
    private FeatureUpgradeNode[] featureUpgradeNodes;
    /// <summary>
    /// When this is non-null, ConfirmAction performs an upgrade instead of a relic action;
    /// CancelAction and closing the overlay clear it.
    /// </summary>
    public FeatureUpgradeNode selectedUpgNode;
    [SerializeField] private Toggle confirmUpgradesToggle;

    [Header("Confirmation Stuff")]
    public Transform confirmationPanel;
    public UnityEngine.UI.Image confirmationImage;
    public TextMeshProUGUI confirmationText;
    /// <summary>
    /// Set by ConfirmAction so that its second call into ActivateRelic skips the prompt;
    /// ActivateRelic clears it again once the action has run.
    /// </summary>
    bool confirmationDone;

    /// <summary>
    /// GetComponentsInChildren without the includeInactive flag skips inactive children, so slot
    /// and node objects must be active when Awake runs to be cached.
    /// </summary>
    void Awake()
    {
        activeSlots = activeSlotContainer.GetComponentsInChildren<RelicSlot>();
        inactiveSlots = inactiveSlotContainer.GetComponentsInChildren<RelicSlot>();
        featureUpgradeNodes = upgradeNodeContainer.GetComponentsInChildren<FeatureUpgradeNode>();
    }

    public void FixedUpdate()
    {
        tickTime += Time.fixedDeltaTime;
        bonusTickTime += Time.fixedDeltaTime;
    }
    private void Update()
    {
        if (!relicFeature.unlocked)
            return;

        if (tickTime > tickPeriod)
        {
            // Passes the real accumulated time, not tickPeriod, so the overshoot past 15 seconds
            // is processed before the counter is zeroed.
            ProcessRelicTime(tickTime);
            tickTime = 0f;
        }

        if (bonusTickTime > bonusTickPeriod)
        {
            // Achievement progress is checked for these two ids once per bonus tick.
            GM.cheevMgr.CheckCheevProgress(13200, 0); //Generic
            GM.cheevMgr.CheckCheevProgress(13210, 0); //All Extra Time

            // UpdateBonuses also runs on every AdjustWorkers call, so worker changes take effect
            // without waiting for this tick.
            UpdateBonuses();

            bonusTickTime = 0f;
        }
    }


    
    /// <summary>
    /// Must run after the player data is loaded. While the feature is locked it returns before
    /// relicParty is cached, and UnlockReliquary calls it again once unlocking is done.
    /// </summary>
    public void SetupOnStartup()
    {
        relicFeature = GM.player.GetFeature(Feature.relics);

        if (!relicFeature.unlocked)
            return;

        relicParty = GM.heroMgr.GetParty(Activities.relics);

        // Runs for i = 1 and 2, syncing the action toggle and the upgrade toggle with the saved
        // flags.
        for (int i = 1; i < 3; i++)
            SetConfirmationToggle(i);

        SetDefaultChat();
        LoadUpgradeNodes();
        HideDetailsPanel();
        DisplayActiveSlots();
        DisplayInactiveSlots();
        // An amount of 0 changes no worker count; it only refreshes the worker text, bonuses and
        // header.
        AdjustWorkers(0);
        UpdateXp();
    }
    /// <summary>
    /// With confirmations on, this runs twice: the first call only records the mode and opens the
    /// box, and ConfirmAction makes the second call, which does the work.
    /// </summary>
    public void ActivateRelic()
    {
        if (!confirmationDone && GM.player.reliquary.confirmActions)
        {
            if (selectedRelic.active)
                confirmMode = "Deactivate";
            else
                confirmMode = "Activate";
            ShowActionConfirmationBox();
            return;
        }

        // Deactivation empties every pedestal that holds this relic (matched by reference).
        // Deactivate is called once for each such slot.
        if (selectedRelic.active)
        {
            foreach (RelicSlot slot in activeSlots)
            {
                if (slot.relic != null && slot.relic == selectedRelic)
                {
                    slot.SetAsEmpty();
                    selectedRelic.Deactivate(GM);
                }
            }
        }
        else
        {
            // Same conditions ShowDetailsPanel uses to disable the button; they are checked again
            // here because the call can arrive through the confirmation box.
            if (selectedRelic.activeCooldown > 0f)
            {
                GM.PopUpMessage("Relic still on activate cooldown!  Cannot Activate!");
                return;
            }
            else if (selectedRelic.assignedHero != null)
            {
                GM.PopUpMessage("Relic is equippped!  Cannot Activate!");
                return;
            }

            // Compares unlocked pedestals with filled ones, e.g. 3 unlocked and 3 filled gives 3
            // >= 3, so activation is refused.
            int availSlots = GM.player.reliquary.ConfirmActiveSlots(GM);
            if (CurrentActive() >= availSlots)  //First check that we have a slot available
            {
                GM.PopUpMessage("Relic Pedestals Are Full!  Cannot Activate!");
                return;
            }

            // Uses the first slot in array order that has no relic.
            foreach (RelicSlot slot in activeSlots)
            {
                if (slot.relic == null)
                {
                    selectedRelic.active = true;
                    slot.LoadRelic(selectedRelic);
                    GM.PopUpMessage("Relic Activated!");
                    break;
                }
            }
        }

        // Cleared so the next action prompts again; the inactive list is redrawn because the relic
        // has just joined it or left it.
        confirmationDone = false;
        DisplayInactiveSlots();
        HideDetailsPanel();  //In case we're coming from confirmation box
    }
    public void ActivateTab()
    {
        DisplayActiveSlots();
        DisplayInactiveSlots();
        UpdateXp();
        Hint hint = GM.player.GetHint(68576);
        if(!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Welcome to the Reliquary!  Here you can see detailed information about your relics and activate/deactivate them.", "Look\nHere", 770);
            hint.CompleteHint();
        }
    }
    /// <summary>
    /// Only +1 and -1 change the count. Adding needs a free fortress worker, and removing stops at
    /// zero.
    /// </summary>
    public void AdjustWorkers(int amount)
    {
        if (amount == 1)
        {
            if (GM.player.fortress.GetAvailableWorkers(GM) > 0)
                relicFeature.assignedWorkers++;
        }
        else if (amount == -1)
        {
            if (relicFeature.assignedWorkers > 0)
                relicFeature.assignedWorkers--;
        }

        workersText.text = relicFeature.assignedWorkers.ToString("n0");
        UpdateBonuses();

        GM.headerMgr.UpdateWorkerHeaderText();
        // Refreshes the workers shown on fortress building slot 50 so it matches the new count.
        GM.fortressMgr.GetBuildingSlot(50).UpdateWorkers();
        if(detailsOpen)
            ShowDetailsPanel(selectedRelic);
    }
    /// <summary>
    /// Clearing selectedUpgNode means a later ConfirmAction falls through to the relic path.
    /// </summary>
    public void CancelAction()
    {
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        selectedUpgNode = null;
    }
    /// <summary>
    /// Rechecks every locked upgrade node, whatever id is passed; the id only decides whether a
    /// relic is also unlocked.
    /// </summary>
    public void CheckForUnlocks(int id)
    {
        //Upgrade Tab Unlocks
        foreach (FeatureUpgradeNode node in featureUpgradeNodes)
        {
            if (node.upgrade.unlocked)
                continue;

            int i = 0;
            bool unlocked = true;
            // unlockNodeRequired and unlockLevelsRequired are walked as parallel lists by index. A
            // node with no prerequisites stays true and unlocks on the first call.
            foreach (int preReqId in node.data.unlockNodeRequired)
            {
                if (GM.player.reliquary.GetFeatureUpgrade(preReqId).level < node.data.unlockLevelsRequired[i])
                    unlocked = false;
                i++;
            }
            if (unlocked)
                node.UnlockNode(Feature.relics);
        }

        //Relic Action Tab Unlocks
        if(id == 111 || id == 203 || id == 212 || id == 303 )
        {
            // A null result ends the method without a popup.
            Relic relic = GM.player.reliquary.UnlockRelic(0);
            if (relic == null)
                return;

            RelicData data = RelicDB.GetRelicData(relic.id);
            GM.PopUpBox("Relic Discovered", "The relic, " + data.name + ", has been discovered!", 2, Feature.relics, "", data.icon);
        }
    }
    /// <summary>
    /// Shared by both uses of the confirmation panel; the pending upgrade takes priority over a
    /// relic action.
    /// </summary>
    public void ConfirmAction()
    {
        if (selectedUpgNode != null)
        {
            ConfirmUpgrade();
            return;
        }

        confirmationDone = true;
        ActivateRelic();
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }
    public void ConfirmUpgrade()
    {
        selectedUpgNode.Upgrade();
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }
    /// <summary>
    /// A slot counts as filled only when its relic is set and its id is not 0.
    /// </summary>
    public int CurrentActive()
    {
        int activeCount = 0;

        foreach (RelicSlot slot in activeSlots)
        {
            if (slot.relic != null && slot.relic.id != 0)
                activeCount++;
        }

        return activeCount;
    }
    /// <summary>
    /// Shows only the first totalSlots slots and fills them in the order given by GetActiveRelics.
    /// For example, 5 slots, 3 unlocked and 2 active relics gives slots 0 and 1 loaded, slot 2
    /// empty, and slots 3 and 4 hidden.
    /// </summary>
    public void DisplayActiveSlots()
    {
        int totalSlots = GM.player.reliquary.ConfirmActiveSlots(GM);
        List<Relic> activeRelics = GM.player.reliquary.GetActiveRelics(GM);
        for(int i = 0; i < activeSlots.Length; i++)
        {
            if(i < totalSlots)
            {
                activeSlots[i].gameObject.SetActive(true);
                if(i < activeRelics.Count())
                    activeSlots[i].LoadRelic(activeRelics[i]);
                else
                    activeSlots[i].SetAsEmpty();
            }
            else
                activeSlots[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Packs inactive relics into the front slots in reliquary order and hides every slot after the
    /// last one used.
    /// </summary>
    public void DisplayInactiveSlots()
    {
        int index = 0;
        foreach(Relic relic in GM.player.reliquary.relics)
        {
            if(!relic.active)
            {
                inactiveSlots[index].gameObject.SetActive(true);
                inactiveSlots[index].LoadRelic(relic);
                index++;
            }
        }

        for(; index < inactiveSlots.Length; index++)
            inactiveSlots[index].gameObject.SetActive(false);
    }
    public void GainRelicFeatureXP(int relicLevel)
    {
        // For example, a level 4 relic with a 1.2 multiplier gives 4 * 15 * 1.2 = 72 XP.
        double exp = relicLevel * 15 * relicFeatureXpGain;  //For each relic level, our heroes gain a certain amount of experience
        relicFeature.GainXP(exp, GM, relicParty);
        UpdateXp();
    }
    public void LoadUpgradeNodes()
    {
        foreach (FeatureUpgradeNode node in featureUpgradeNodes)
            node.LoadUpgrade(Feature.relics);
    }
    public void HideDetailsPanel()
    {
        detailsOpen = false;
        CustomFunctions.HideObject(detailsPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        SetDefaultChat();
    }
    /// <summary>
    /// The caller in Update ignores the returned count.
    /// </summary>
    public int ProcessRelicTime(float duration)  //Returns # of relics triggered
    {
        int relicTriggerCount = 0;

        //Update our inactive relics individually  (So things like Liar Stick whose 3 day cd can still count down)
        foreach (Relic relic in GM.player.reliquary.relics)
            relic.Cooldown(duration, GM);

        //Update our active relics just once (Who all should have cooldowns of 0)
        foreach (RelicSlot slot in activeSlots)
        {
            // Trigger time only advances for relics sitting on a pedestal, and each one adds its
            // own trigger count to the total.
            if(slot.relic != null && slot.relic.id != 0)
                relicTriggerCount+= slot.relic.TriggerTime(duration, GM);
        }

        return relicTriggerCount;
    }
    /// <summary>
    /// SetIsOnWithoutNotify updates the toggle's look without invoking its change listeners, so
    /// syncing cannot flip the saved flag again.
    /// </summary>
    public void SetConfirmationToggle(int whichToggle)
    {
        switch(whichToggle)
        {
            case 1:
                confirmActionToggle.SetIsOnWithoutNotify(GM.player.reliquary.confirmActions);
                break;
            case 2:
                confirmUpgradesToggle.SetIsOnWithoutNotify(GM.player.reliquary.confirmUpgrades);
                break;
        }
    }
    public void SetDefaultChat()
    {
        yodorkChat.text = "To my Reliquary I welcome you!  My swamp it is not, but better than being skewered by skeletons it is.  Out check these awesome relics you must!";
    }
    public void ShowActionConfirmationBox()
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationImage.sprite = selectedRelic.GetData().icon;
        confirmationText.text = "Are you sure you want to " + confirmMode + " " + selectedRelic.GetData().name + "?";
    }
    /// <summary>
    /// Also used to redraw the panel in place, as AdjustWorkers does, so it reads everything fresh
    /// from the relic.
    /// </summary>
    public void ShowDetailsPanel(Relic relic)
    {

        Hint hint = GM.player.GetHint(68577);
        if(!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.right, 112, 108, "When you deactivate a relic, it goes on cooldown and the activate cooldown must reach zero before you can activate it again", "Look\nHere", 775);
            hint.CompleteHint();
        }

        detailsOpen = true;

        selectedRelic = relic;
        CustomFunctions.ShowObject(detailsPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        relicImage.sprite = selectedRelic.GetData().icon;
        relicNameText.text = selectedRelic.GetData().name;
        relicDescext.text = selectedRelic.GetData().desc;

        // The "None" choice tests the raw cooldown fields, but the shown times come from the
        // GM-aware getters.
        if(relic.activeCooldown <= 0)
            activateCooldownText.text = "None";
        else
            activateCooldownText.text = DisplayConversions.FormatTime_D_H_M_S(relic.GetCurrentActivationCooldown(GM), 2);

        if(relic.equipCooldown <= 0)
            equipCooldownText.text = "None";
        else
            equipCooldownText.text = DisplayConversions.FormatTime_D_H_M_S(relic.GetCurrentEquipCooldown(GM), 2);

        if (relic.level >= relic.GetData().maxLevel)
        {
            maxedRelicImage.gameObject.SetActive(true);
            relicLevelText.text = "";
        }
        else
        {
            maxedRelicImage.gameObject.SetActive(false);
            relicLevelText.text = relic.level.ToString();
        }

        //Activation Cycle requirement represents how long until relic can give its benefits. 
        //TriggerTime represents how long until it's triggered or 0 if matching criteria currently
        float displayActivationCycle = selectedRelic.GetData().activationTimeReqd / (float)relicTriggerCycleBonus;
        float displayTriggerTime = selectedRelic.triggerTime / (float)relicTriggerCycleBonus;
        activationCycleText.text = DisplayConversions.FormatTime_D_H_M_S(displayActivationCycle, 3) + " | " + DisplayConversions.FormatTime_D_H_M_S(displayTriggerTime, 3) + " left";

        chargeMethosText.text = DisplayConversions.RelicChargeModeString(selectedRelic.GetData().chargeMode);
        // chargeRequired is computed lazily when it is still 0, before it is used as a divisor.
        if(relic.chargeRequired == 0f)
            relic.SetChargeRequired();
        chargeProgressText.text = DisplayConversions.Display_KMBT(selectedRelic.charge) + " / " + DisplayConversions.Display_KMBT(selectedRelic.chargeRequired);
        // A zero charge sets the slider to 0 directly without dividing.
        if (relic.charge == 0f)
            chargeSlider.value = 0f;
        else
            chargeSlider.value = relic.charge / relic.chargeRequired;

        // Each list fills up to three rows and hides the rest, so relic data is assumed to have at
        // most three entries per list.
        int index = 0;
        foreach (GlobalModTypes type in relic.GetData().bonusType)
        {
            bonusImage[index].gameObject.SetActive(true);
            bonusImage[index].sprite = CustomFunctions.GetGlobalModIcon(type);
            // Tooltips are keyed by the image object's name, so each image needs a distinct name.
            GM.tooltipPopup.tooltips[bonusImage[index].name] = CustomFunctions.GetGlobalModDescription(type);
            bonusText[index].text = DisplayConversions.Xmult(relic.GetBonus(type, GM), 2);
            index++;
        }
        for (; index < 3; index++)
        {
            bonusImage[index].gameObject.SetActive(false);
            bonusText[index].text = "";
        }

        index = 0;
        foreach (ResourceType resType in relic.GetData().productionRes)
        {
            productionImage[index].gameObject.SetActive(true);
            productionImage[index].sprite = CustomFunctions.GetResourceSprite(resType);
            // A one-unit Resource is built only to get the display name for the tooltip.
            Resource resource = new Resource(resType, 1);
            GM.tooltipPopup.tooltips[productionImage[index].name] = resource.DisplayName();
            productionText[index].text = DisplayConversions.Display_KMBT(relic.GetProduction(resType, GM));
            index++;
        }
        for (; index < 3; index++)
        {
            productionImage[index].gameObject.SetActive(false);
            productionText[index].text = "";
        }

        index = 0;
        foreach (GlobalModTypes type in relic.GetData().heroDrawback)
        {
            drawbackImage[index].gameObject.SetActive(true);
            drawbackImage[index].sprite = CustomFunctions.GetGlobalModIcon(type);
            GM.tooltipPopup.tooltips[drawbackImage[index].name] = CustomFunctions.GetGlobalModDescription(type);
            drawbackText[index].text = DisplayConversions.Xmult(relic.GetDrawback(type, GM), 2);
            index++;
        }
        for (; index < 3; index++)
        {
            drawbackImage[index].gameObject.SetActive(false);
            drawbackText[index].text = "";
        }

        //Yodork Text and Controls

        if (selectedRelic.active)
        {
            yodorkChat.text = "Active this relic is.  Deactivate it you can, but know you must that activated again it cannot be until expired its cooldown timer is!";
            activateButtonText.text = "Deactivate";
            activateButton.interactable = true;
            return;
        }

        activateButtonText.text = "Activate";
        if(selectedRelic.activeCooldown > 0)
        {
            yodorkChat.text = "Inactive this relic is, but activate it you cannot until expired its activate cooldown is!";
            activateButton.interactable = false;
            return;
        }

        if (GM.player.reliquary.ConfirmActiveSlots(GM) <= CurrentActive())
        {
            yodorkChat.text = "Inactive this relic is, but activate it you cannot because an available pedestal for it you have not";
            activateButton.interactable = false;
            return;
        }

        if (relic.AssignedToHero())
        {
            yodorkChat.text = "Inactive this relic is, but activate it you cannot because equipped to a hero it is";
            activateButton.interactable = false;
            return;
        }

        yodorkChat.text = "Inactive this relic is, and activate it you can, but care you must take because if not certain you are, once deactivated it is, wait for the cooldown to activate again you must";
        activateButton.interactable = true; 
    }
    /// <summary>
    /// Setting selectedUpgNode here is what routes the following ConfirmAction to ConfirmUpgrade.
    /// </summary>
    public void ShowUpgradeConfirmationBox(FeatureUpgradeNode node)
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        selectedUpgNode = node;
        confirmationImage.sprite = node.upgradeImage.sprite;
        confirmationText.text = "Confirm upgrading\n\n<smallcaps>" + node.data.name + "</smallcaps>\n(" + node.data.desc + ")?";
    }
    /// <summary>
    /// 1 flips the action-confirmation flag and 2 the upgrade one; the toggle is then resynced to
    /// the stored value.
    /// </summary>
    public void ToggleConfirmationBox(int whichBox)
    {
        switch(whichBox)
        {
            case 1:
                GM.player.reliquary.confirmActions = !GM.player.reliquary.confirmActions;
                break;
            case 2:
                GM.player.reliquary.confirmUpgrades = !GM.player.reliquary.confirmUpgrades;
                break;
        }
        SetConfirmationToggle(whichBox);
    }
    /// <summary>
    /// Values are refreshed only when opening, and the pending upgrade selection is dropped when
    /// closing.
    /// </summary>
    public void ToggleOverlay()
    {
        if (overlayOpen)
        {
            CustomFunctions.HideObject(overlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            selectedUpgNode = null;
        }
        else
        {
            CustomFunctions.ShowObject(overlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            relicsHeroesText.text = relicParty.heroes.Count.ToString();
            relicsHeroesBonusText.text = DisplayConversions.Xmult(relicParty.CalculatePartyEffect(), 2);
            SetConfirmationToggle(2);
            UpdateRelicUpgradePoints();
            UpdateOverlayBonuses();
        }
        overlayOpen = !overlayOpen;
    }
    public void UpdateBonuses()
    {
        // Only the part of the party effect above 1 is scaled by upgrade 301; e.g. an effect of
        // 1.5 and an upgrade value of 0.5 gives 1 + 0.5 * 0.5 = 1.25. The worker multiplier below
        // is scaled the same way by upgrade 201.
        double adjPartyMult = 1d + ((relicParty.CalculatePartyEffect() - 1d) * GM.player.reliquary.GetFeatureUpgradeValue(301));

        double adjWorkerMult = 1d + ((relicFeature.GetWorkerBonus(0.01, GM) - 1d) * GM.player.reliquary.GetFeatureUpgradeValue(201));

        // XP gain comes straight from upgrade 100. Only the three timing multipliers below include
        // the party and worker factors; the other four are plain global modifiers.
        relicFeatureXpGain = GM.player.reliquary.GetFeatureUpgradeValue(100);
        relicActivateCooldownBonus = GM.GetGlobalModValue(GlobalModTypes.relicActivateCooldown, true, ModType.mult) * adjPartyMult * adjWorkerMult;
        relicUnequipCooldownBonus = GM.GetGlobalModValue(GlobalModTypes.relicEquipCooldown, true, ModType.mult) * adjPartyMult * adjWorkerMult;  //Various items
        relicTriggerCycleBonus = GM.GetGlobalModValue(GlobalModTypes.relicTriggerTime, true, ModType.mult) * adjPartyMult * adjWorkerMult;  //Node, Smith's Boots, etc
        relicDrawbackReduction = GM.GetGlobalModValue(GlobalModTypes.relicDrawbackReduce, true, ModType.mult);  //Smith's Gauntlets
        relicProductionBonus = GM.GetGlobalModValue(GlobalModTypes.relicProduction, true, ModType.mult); //Castle, Rune Stone
        relicPowerBonus = GM.GetGlobalModValue(GlobalModTypes.relicPower, true, ModType.mult); //Credit Card, Battle Smith, Runes
        relicChargeBonus = GM.GetGlobalModValue(GlobalModTypes.relicCharge, true, ModType.mult); //Battle Smith

        // Keeps an open overlay in step with the new values.
        if (overlayOpen)
            UpdateOverlayBonuses();
    }
    public void UpdateOverlayBonuses()
    {
        // The line order must match the overlay's label layout. The last line shows relics owned
        // out of the display list's total.
        relicsBonusesText.text = DisplayConversions.Xmult(relicPowerBonus, 2) + "\n"
                + DisplayConversions.Xmult(relicChargeBonus, 2) + "\n"
                + DisplayConversions.Xmult(relicProductionBonus, 2) + "\n"
                + DisplayConversions.Xmult(relicTriggerCycleBonus, 2) + "\n"
                + DisplayConversions.Xmult(relicUnequipCooldownBonus, 2) + "\n"
                + DisplayConversions.Xmult(relicActivateCooldownBonus, 2) + "\n"
                + DisplayConversions.Xmult(relicDrawbackReduction, 2) + "\n"
                + DisplayConversions.Xmult(relicFeatureXpGain, 2) + "\n"
                + "\n"
                + GM.player.reliquary.relics.Count().ToString() + " of " + RelicDB.GetRelicDisplayList().Count().ToString();
    }
    public void UpdateRelicUpgradePoints()
    {
        // Stored in a field as well as shown, so other code can read the current point count.
        availableUpgPoints = GM.player.reliquary.GetAvailableUpgPoints(GM, relicFeature);
        currentUpgPointsText.text = availableUpgPoints.ToString("n0");
    }
    public void UpdateXp()
    {
        // Refreshes the feature's XP bar, XP text and level together.
        relicXpBar.value = relicFeature.GetXpPercentage();
        relicXpText.text = relicFeature.GetXpString();
        relicsLevelText.text = relicFeature.level.ToString("n0");
    }
    public void UnlockReliquary()
    {
        GM.player.GetFeature(Feature.relics).Unlock(GM, false);
        // Replaces any existing reliquary with a fresh one, and then unlocks the initial relic ids
        // into it.
        GM.player.reliquary = new Reliquary();
        foreach(int id in RelicDB.GetInitialUnlockedList())
            GM.player.reliquary.UnlockRelic(id);
    
        // The feature is unlocked by now, so setup runs in full and caches the party.
        SetupOnStartup();

        //Unlock Reliquary, Research Programs, Relic test
        GM.player.researchLab.UnlockResearch(65, GM, false);
        GM.player.researchLab.UnlockResearch(66, GM, false);
        GM.player.researchLab.UnlockResearch(67, GM, false);
        GM.player.researchLab.UnlockResearch(124, GM, false);
    }
}
