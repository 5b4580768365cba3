/*
 * Runs the blessings feature: paid offerings become timed active blessings that grant global
 * bonuses and blessing XP. Player state lives in GM.player.blessings: active and available lists,
 * reset count and two timers. This class advances that state and drives every panel.
 * SetUpOnStartUp must run before Update, because Update reads blessingFeature. It is also rerun
 * after each purchase to rebuild the view. FixedUpdate accumulates game time, and Update spends it
 * in one-second ticks (ProcessBlessings and panel refresh) and sixty-second ticks (alerts,
 * bonuses, XP bar). Confirm* methods store a pending action in selectedOffering and
 * confirmationType. ConfirmAction dispatches on it, and CancelAction clears it.
 */
using System.Collections.Generic;
using TMPro;
using Unity.Services.CloudSave;
using UnityEngine;
using UnityEngine.UI;

public class BlessingManager : MonoBehaviour
{
    private readonly float baseBlessingTimer = 21600; //6 hours base
    private readonly float baseBlessingExpireTime = 21600; //6 hours base

    /// <summary>
    /// Seconds accumulated in FixedUpdate since the last one-second tick; Update resets it to 0
    /// after processing.
    /// </summary>
    public float tickTime = 0;
    private readonly float tickPeriod = 1;
    /// <summary>
    /// Starts at 53 rather than 0, so the first slow tick fires about 7 seconds after start instead
    /// of 60.
    /// </summary>
    public float slowTickTime = 53;
    private readonly float slowTickPeriod = 60;

    public GameFeature blessingFeature;
    public Party blessingParty;
    public int blessingCurrentSlots = 0;
    public int blessingAvailableSlots = 0;
    public Building shrineBuilding;
    public BuildingUpgrade durationBuildingUpgrade;
    public BuildingUpgrade powerBuildingUpgrade;

    /// <summary>
    /// Party effect of the heroes assigned to blessing. It multiplies duration directly and power
    /// through its square root.
    /// </summary>
    public double heroBlessingBonus = 1;
    public double blessingPowerBonus = 1;
    public float blessingDurationBonus = 1;
    public double blessingCostReduxBonus = 1;

    public Blessing selectedBlessing;
    public GameManager GM;

    [Header("Main Window UI Stuff")]
    public Slider expSlider;
    public TMP_Text blessingXpText;
    public TextMeshProUGUI blessingLevel;
    public TextMeshProUGUI workerText;

    public Transform blessingSlotBox;
    /// <summary>
    /// Filled in Awake from the slot box children; LoadActiveBlessings indexes the first seven of
    /// them.
    /// </summary>
    private BlessingSlot[] blessingSlots;

    [Header("Overlay Panel")]
    private bool overlayOpen = false;
    public Transform overlayPanel;
    public TMP_Text blessingHeroesText;
    public TMP_Text blessingHeroDurationText;
    public TMP_Text blessingHeroPowerText;
    public TMP_Text overlayBonusText;
    public Transform[] whatCanSpawnButton;

    [Header("Blessing Details Panel")]
    public Transform blessingDetailsPanel;
    public Image detailsImage;
    public CostBoxSimple costBox;
    public TextMeshProUGUI detailsNameText;
    public TextMeshProUGUI detailsEffectDescText;
    public TextMeshProUGUI detailsTimeInEffectText;
    public TextMeshProUGUI detailsTimeRemainingText;
    public TextMeshProUGUI detailsEffectText;
    public Button autoRenewButton;
    public TextMeshProUGUI detailsAutoRenewText;
    public Button rejectBlessingButton;

    public Transform automationBox;
    public TMP_InputField renewThresholdText;

    [Header("Offering Panel")]
    public Transform offeringPanel;
    public Transform offeringBox;
    private OfferingSlot[] offeringSlots;
    public TextMeshProUGUI resetsText;
    public TextMeshProUGUI nextResetsTimerText;
    public TextMeshProUGUI timerText;
    public Transform blessingsFullBox;
    private bool offeringPanelOpen = false;

    [Header("Bonus Types Panel")]
    public Transform bonusTypesPanel;
    public TextMeshProUGUI typesHeaderText;
    public Transform typesContainer;
    public Image[] typesImage;
    public TextMeshProUGUI[] typesDesc;

    [Header("Confirmation Panel")]
    public Transform confirmationPanel;
    public Image confirmationImage;
    public TextMeshProUGUI confirmationText;
    public string confirmationType;
    public Blessing selectedOffering;
    /// <summary>
    /// typesImage and typesDesc are gathered separately from the same container, and
    /// ShowPossibleTypesWindow pairs them by index.
    /// </summary>
    private void Awake()
    {
        blessingSlots = blessingSlotBox.GetComponentsInChildren<BlessingSlot>();
        offeringSlots = offeringBox.GetComponentsInChildren<OfferingSlot>();

        CloseOfferingPanel();
        CloseDetailsPanel();

        typesImage = typesContainer.GetComponentsInChildren<Image>();
        typesDesc = typesContainer.GetComponentsInChildren<TextMeshProUGUI>();
    }

    /// <summary>
    /// Also called at the end of EnactBlessing, so everything here must be safe to repeat on an
    /// already running game.
    /// </summary>
    public void SetUpOnStartUp()
    {
        blessingFeature = GM.player.GetFeature(Feature.blessings);
        blessingAvailableSlots = GM.player.blessings.CalculateOfferingSlots(GM);
        blessingCurrentSlots = GM.player.blessings.CalculateBlessingSlots(GM);

        shrineBuilding = GM.player.fortress.GetBuilding(40);
        durationBuildingUpgrade = shrineBuilding.GetBuildingUpgrade(0);
        powerBuildingUpgrade = shrineBuilding.GetBuildingUpgrade(4);

        //Update Blessing Names to Centered-style
        foreach (Blessing thisBlessing in GM.player.blessings.activeBlessings)
        {
            thisBlessing.name = RandGen.GenerateBlessingName(thisBlessing.bonusType);
        }
        foreach (Blessing thisBlessing in GM.player.blessings.availableBlessings)
        {
            thisBlessing.name = RandGen.GenerateBlessingName(thisBlessing.bonusType);
        }

        LoadActiveBlessings();

        // More than six stored offerings clears the list entirely; the loop below then regenerates
        // all six.
        if (GM.player.blessings.availableBlessings.Count > 6)
        {
            GM.player.blessings.availableBlessings.Clear();
        }

        // Regenerates any of the six offering slots that is missing or holds a blessing with no
        // bonus type.
        for (int i = 0; i < 6; i++)
        {
            if (GM.player.blessings.GetAvailableBlessing(i) == null)
            {
                GenerateNewAvailableBlessing(i);
            }
            else if(GM.player.blessings.GetAvailableBlessing(i).bonusType == GlobalModTypes.none)
            {
                GenerateNewAvailableBlessing(i);
            }
        }
        blessingParty = GM.heroMgr.GetParty(Activities.blessing);

        UpdateBlessingXpBar();

        CancelAction();
        UpdateBonuses();
        // An amount of 0 changes no workers and only refreshes the worker text and shrine slot.
        AdjustWorkers(0);
        CheckVacantBlessingSlots();
    }

    /// <summary>
    /// Time only accumulates while the game is running, so paused time is never processed.
    /// </summary>
    void FixedUpdate()
    {
        if (GM.gameIsRunning)
        {
            tickTime += Time.fixedDeltaTime;
            slowTickTime += Time.fixedDeltaTime;
        }
    }

    void Update()
    {
        // The timers still accumulate in FixedUpdate while locked, so the first tick after
        // unlocking processes all of that time at once.
        if (blessingFeature.unlocked == false)
        {
            return;
        }

        if (slowTickTime >= slowTickPeriod)
        {
            CheckVacantBlessingSlots();
            UpdateBonuses();
            UpdateBlessingXpBar();
            slowTickTime = 0;
        }

        if (tickTime >= tickPeriod)
        {
            // Passes the real accumulated time, which can slightly exceed one second, e.g. 1.02.
            ProcessBlessings(tickTime, false);

            // Active blessings fill the leading slots in order, so the first empty or zero-bonus
            // slot ends the refresh.
            foreach (BlessingSlot slot in blessingSlots)
            {
                if (slot.blessing == null)
                {
                    break;
                }
                if (slot.blessing.bonusAmount == 0)
                {
                    break;
                }
                slot.UpdateBlessing();
            }
            if (selectedBlessing != null)
            {
                UpdateBlessingDetailsPanel();
            }
            if (offeringPanelOpen && GM.currentTab == GM.blessingsGroup)
            {
                UpdateOfferingPanel();
            }
            // Timers are stored in bonus-scaled seconds, so passing true divides by the duration
            // bonus to show real time.
            timerText.text = FormatBlessingTime(GM.player.blessings.blessingExpireTimer, true);


            tickTime = 0;
        }
    }

    public void ActivateTab()
    {
        BGMcontroller.Instance.SwapMusic(AudioTrack.blessings, GM.player.settings.audioVolume);
        UpdateBlessingXpBar();
        Hint hint = GM.player.GetHint(31);
        if (hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.up, -200, 131, "Welcome to the Blessings feature.  " +
                "This is your blessing level.  Active blessings will give you blessing XP.  Higher levels will allow for stronger and longer blessings.", "Look\nHere", 200);
            hint.CompleteHint();
        }
    }
    /// <summary>
    /// Only +1 and -1 change workers: +1 only if the fortress has a free worker, -1 only if one is
    /// assigned; other amounts just refresh the display.
    /// </summary>
    public void AdjustWorkers(int amount)
    {
        if (amount == 1)
        {
            if (GM.player.fortress.GetAvailableWorkers(GM) > 0)
            {
                blessingFeature.assignedWorkers += 1;
            }
        }
        else if (amount == -1)
        {
            if (blessingFeature.assignedWorkers > 0)
            {
                blessingFeature.assignedWorkers -= 1;
            }
        }
        workerText.text = blessingFeature.assignedWorkers.ToString("n0");
        GM.headerMgr.UpdateWorkerHeaderText();
        if (amount != 0)
        {
            UpdateBonuses();
        }
        if (overlayOpen)
        {
            // Flips the flag so ToggleOverlay takes its open branch and refills the overlay with
            // new values.
            overlayOpen = !overlayOpen; //Reopen the overlay so its values refresh
            ToggleOverlay();
        }
        GM.fortressMgr.GetBuildingSlot(shrineBuilding.id).UpdateWorkers();
    }

    /// <summary>
    /// Shrinks 1% per level above 1: level 1 gives 21600 s, level 11 gives 0.99^10 × 21600 ≈ 19535
    /// s.
    /// </summary>
    public float CalculateBlessingResetTimer() //Blessings seconds left until 1 blessing reset
    {
        return Mathf.Pow(.99f, (blessingFeature.level - 1)) * baseBlessingTimer;
    }

    public void CancelAction()
    {
        CustomFunctions.HideObject(confirmationPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        selectedOffering = null;
        confirmationType = "";
    }

    /// <summary>
    /// Raises alert 0 for vacant slots and alert 1 for auto-renewing blessings with under 3600 s
    /// left, clearing each when its condition is gone. The menu alert is only set, never cleared
    /// here.
    /// </summary>
    public void CheckVacantBlessingSlots() //also checks for blessings about to get the auto-renew off
    {
        int renewAttentionCount = 0;
        foreach (Blessing thisBlessing in GM.player.blessings.activeBlessings)
        {
            if (thisBlessing.autoRenew && thisBlessing.durationRemaining < 3600)
            {
                renewAttentionCount++;
            }
        }

        int vacantSlots = blessingCurrentSlots - GM.player.blessings.activeBlessings.Count;
        if (vacantSlots > 0)
        {
            blessingFeature.AddAlert(0, "You have a vacant blessing slot!  Go make an offering an get blessed!", 30);
        }
        else
        {
            blessingFeature.ClearAlert(0);
        }
        if (renewAttentionCount > 0)
        {
            blessingFeature.AddAlert(1, "You have a blessing set to auto renew that will renew within an hour - maybe check to make sure you want to keep it?", 30);
        }
        else
        {
            blessingFeature.ClearAlert(1);
        }
        if (GM.player.settings.IsEnabled(SettingType.blessingAlert))
        {
            if (vacantSlots > 0)
            {
                GM.menuController.SetAlert(Feature.blessings, 3);
            }
        }
    }

    public void CloseDetailsPanel()
    {
        selectedBlessing = null;
        CustomFunctions.HideObject(blessingDetailsPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void CloseOfferingPanel()
    {
        CustomFunctions.HideObject(offeringPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        offeringPanelOpen = false;
    }

    /// <summary>
    /// Dispatches on the string stored by the Confirm* methods; an unknown or empty type does
    /// nothing but close the panel.
    /// </summary>
    public void ConfirmAction()
    {
        if (confirmationType == "resetOffering")
        {
            ResetOffering(selectedOffering);
        }
        else if(confirmationType == "offering")
        {
            EnactBlessing(selectedOffering);
        }
        else if (confirmationType == "rejectBlessing")
        {
            // Leaves removal to ProcessBlessings, which removes blessings whose time reaches 0 and
            // that fail AttemptAutoRenew; auto-renew is turned off so the renew does not trigger.
            selectedBlessing.autoRenew = false;
            selectedBlessing.durationRemaining = 1;
            CloseDetailsPanel();
        }
        CancelAction();
    }

    public void ConfirmOferring(Blessing offering)
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationText.text = "Are you sure you want to pay the cost for " + offering.name + "?  There are no refunds or exchanges!";
        selectedOffering = offering;
        confirmationType = "offering";
    }

    public void ConfirmOferringReset(Blessing offering)
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationText.text = "Are you sure you want to reset " + offering.name + "?  It will be gone FOREVAAA!";
        selectedOffering = offering;
        confirmationType = "resetOffering";
    }

    /// <summary>
    /// Acts on selectedBlessing, the blessing open in the details panel, not on selectedOffering.
    /// </summary>
    public void ConfirmRejectBlessing()
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationText.text = "Are you sure you want to reject " + selectedBlessing.name + "? You'll get nothing back and this will enrage the Omage Mullet!";
        confirmationType = "rejectBlessing";
    }

    /// <summary>
    /// Charges with the cost reduction applied and activates the offering, then updates heroes,
    /// metrics and achievements. It replaces the offering in the same slot and rebuilds the whole
    /// view through SetUpOnStartUp.
    /// </summary>
    public void EnactBlessing(Blessing blessing)
    {
        blessing.ChargeForThisBlessing(GM, blessingCostReduxBonus);
        GM.player.blessings.activeBlessings.Add(blessing);

        GM.heroMgr.UpdateAllHeroStats();
        GM.player.GainResource(ResourceType.particles, 1, GM);

        blessingFeature.metrics.UpdateMetric(MetricType.count, 1);
        GM.cheevMgr.CheckCheevProgress(9050, 0);

        GenerateNewAvailableBlessing(blessing.slot);
        SetUpOnStartUp();
    }

    /// <summary>
    /// With bonus 2, true turns a stored 3600 into 1800 displayed seconds, while false turns it
    /// into 7200.
    /// </summary>
    public string FormatBlessingTime(float timeToDisplay, bool bonusDecrease = false)
    {
        if (bonusDecrease)
        {
            timeToDisplay = timeToDisplay /= blessingDurationBonus;
        }
        else
        {
            timeToDisplay = timeToDisplay *= blessingDurationBonus;
        }
        return DisplayConversions.FormatTime_D_H_M_S(timeToDisplay);
    }

    /// <summary>
    /// Adds a reset without the cap of 20 that GainBlessingReset applies.
    /// </summary>
    public void FreeReset()
    {
        GM.player.blessings.blessingResets +=1;
        UpdateOfferingPanel();
    }
    /// <summary>
    /// Caps stored resets at 20 and restarts the reset timer at the full period for the current
    /// level.
    /// </summary>
    public void GainBlessingReset()
    {
        GM.player.blessings.blessingResets += 1;
        if (GM.player.blessings.blessingResets > 20)
        {
            GM.player.blessings.blessingResets = 20;
        }
        GM.player.blessings.blessingResetTimer = CalculateBlessingResetTimer();
    }

    /// <summary>
    /// Slot -1 picks a random index in [0, blessingAvailableSlots), since the int overload of
    /// Random.Range excludes the maximum. Any offering already in that slot is discarded and
    /// replaced.
    /// </summary>
    public Blessing GenerateNewAvailableBlessing(int slot)
    {
        if (slot == -1)
        {
            slot = Random.Range(0, blessingAvailableSlots);
        }
        Blessing currentBlessing = GM.player.blessings.GetAvailableBlessing(slot);
        if (currentBlessing != null)
        {
            GM.player.blessings.availableBlessings.Remove(currentBlessing);
        }

        Blessing blessing = new Blessing();
        blessing.GenerateRandomBlessingValues(blessingFeature.level, slot, GM);
        GM.player.blessings.availableBlessings.Add(blessing);
        UpdateOfferingPanel();
        return blessing;
    }

    /// <summary>
    /// Adds each matching active bonus onto 1 and scales only the excess by the power bonus.
    /// Bonuses of 0.2 and 0.3 with power 2 give 1 + 0.5 × 2 = 2.0; no match gives 1.
    /// </summary>
    public double GetSpecificBlessingValue(GlobalModTypes bonusType) //Specific function for things outside of Blessing Manager (to keep interface clean)
    {
        double bonusAmt = 1;
        foreach (Blessing thisBlessing in GM.player.blessings.activeBlessings)
        {
            if (thisBlessing.bonusType == bonusType)
            {
                bonusAmt += thisBlessing.bonusAmount;
            }
        }
        if (bonusAmt > 1)
        {
            bonusAmt = ((bonusAmt - 1) * blessingPowerBonus) + 1;
        }

        return bonusAmt;
    }

    public void HidePossibleTypesWindow()
    {
        CustomFunctions.HideObject(bonusTypesPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Active blessings take the first slots in list order. The remaining slots up to index 6 are
    /// shown as empty if below blessingCurrentSlots, otherwise as locked.
    /// </summary>
    public void LoadActiveBlessings()
    {
        int slot = 0;
        foreach (Blessing thisBlessing in GM.player.blessings.activeBlessings)
        {
            blessingSlots[slot].LoadBlessing(thisBlessing);
            slot++;
        }
        for (; slot < 7; slot++)
        {
            if (slot < blessingCurrentSlots)
            {
                blessingSlots[slot].ShowEmptySlot();
            }
            else
            {
                blessingSlots[slot].ShowLockedSlot();
            }
        }
    }

    public void LoadBlessingDetails()
    {
        CustomFunctions.ShowObject(blessingDetailsPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        detailsNameText.text = selectedBlessing.name;
        detailsEffectDescText.text = CustomFunctions.GetGlobalModDescription(selectedBlessing.bonusType);
        // Shows the item cost when there is no resource cost or its amount is not positive; when
        // both exist, a positive resource cost wins.
        if (selectedBlessing.resCost == null) { costBox.AddItemCost(selectedBlessing.itemCost); }
        else if (selectedBlessing.itemCost == null) { costBox.AddResourceCost(selectedBlessing.resCost); }
        else if (selectedBlessing.resCost.amount <= 0) { costBox.AddItemCost(selectedBlessing.itemCost); }
        else { costBox.AddResourceCost(selectedBlessing.resCost); }
        detailsEffectText.text = DisplayConversions.FormatBonusForDisplay(selectedBlessing.bonusType, selectedBlessing.bonusAmount * blessingPowerBonus, UpgradeDisplayType.percent, 1);
        detailsImage.sprite = CustomFunctions.GetGlobalModIcon(selectedBlessing.bonusType);
        if (GM.player.IsUnlocked(Unlocks.autoBlessingRenew))
        {
            autoRenewButton.gameObject.SetActive(true);
        }
        else
        {
            autoRenewButton.gameObject.SetActive(false);
        }
        SetAutoRenewButtonColorText();
        Hint hint33 = GM.player.GetHint(33);
        // Hint 34 can only appear on a later opening, after hint 33 has been shown and auto-renew
        // is unlocked.
        if (!hint33.completed)
        {
            GM.GenerateHintBox(ArrowDirection.downRight, 148, -27, "Note that you can reject a blessing before it expires, but it will make the OMEGA MULLET angry and you'll lose a little blessing XP.", "Look\nHere");
            hint33.CompleteHint();
        }
        else if (GM.player.IsUnlocked(Unlocks.autoBlessingRenew))
        {
            Hint hint34 = GM.player.GetHint(34);
            if (!hint34.completed)
            {
                GM.GenerateHintBox(ArrowDirection.left, 17, -191, "Now you can auto renew blessings.  Be careful, though, the cost will go up 20% each time it renews - don't go broke!", "Look\nHere");
                hint34.CompleteHint();
            }
        }

        if (GM.player.GetPurchase(85).purchased > 0)
        {
            automationBox.gameObject.SetActive(true);
            renewThresholdText.SetTextWithoutNotify(selectedBlessing.renewThreshold.ToString("n0"));
        }
        else
        {
            automationBox.gameObject.SetActive(false);
        }
    }

    public void OpenOfferingPanel()
    {
        CustomFunctions.ShowObject(offeringPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        UpdateOfferingPanel();
        offeringPanelOpen = true;
        Hint hint32 = GM.player.GetHint(32);
        if (!hint32.completed)
        {
            GM.GenerateHintBox(ArrowDirection.down, 20, 0, "These are your Offering options.  If you give the resource/item shown to the OMEGA MULLET, it will bless you with the bonus shown for the duration listed", "Look\nHere", 201);
            hint32.CompleteHint();
        }
    }

    /// <summary>
    /// Offering timers are reduced by duration times the duration bonus, and several resets or
    /// expirations can fire in one call. Example: timer 100, scaled time 250 → 100 consumed, a
    /// reset is gained and the timer restarts at 21600, then 150 more leaves 21450. Returns expired
    /// count then auto-renewed count.
    /// </summary>
    public List<int> ProcessBlessings(float duration, bool offline)
    {
        float processedDuration = duration * blessingDurationBonus;
        int blessingResetsProcessed = 0;
        while (processedDuration > 0) //Handle blessing resets
        {
            if (GM.player.blessings.blessingResetTimer > processedDuration)
            {
                GM.player.blessings.blessingResetTimer -= processedDuration;
                processedDuration = 0;
            }
            else
            {
                processedDuration -= GM.player.blessings.blessingResetTimer;
                GainBlessingReset();
            }
        }

        processedDuration = duration * blessingDurationBonus;
        while (processedDuration > 0) //Handle Offering Expirations
        {
            if (GM.player.blessings.blessingExpireTimer > processedDuration)
            {
                GM.player.blessings.blessingExpireTimer -= processedDuration;
                processedDuration = 0;
            }
            else
            {
                processedDuration -= GM.player.blessings.blessingExpireTimer;
                // Each expiration replaces a random offering slot and restarts the timer with the
                // same level-based period as resets.
                GenerateNewAvailableBlessing(-1);
                GM.player.blessings.blessingExpireTimer = Mathf.Pow(.99f, (blessingFeature.level - 1)) * baseBlessingExpireTime;
            }
        }

        if (offline)
        {
            duration = duration / 3; //Assume offline duration bonus will be the same as durationBuilding's bonus
        }
        int autoRenewed = 0;
        int expiredBlessing = 0;
        float durationTotal = 0;
        List<Blessing> blessingsToRemove = new List<Blessing>();
        // Expired blessings are collected and removed after the loop, because removing from a List
        // during foreach throws InvalidOperationException.
        foreach (Blessing thisBlessing in GM.player.blessings.activeBlessings)
        {
            durationTotal += thisBlessing.ExpirationTimerTick(duration, GM) * blessingDurationBonus;
            if (thisBlessing.durationRemaining <= 0)
            {
                if (thisBlessing.AttemptAutoRenew(GM))
                {
                    autoRenewed +=1;
                }
                else
                {
                    expiredBlessing +=1;
                    blessingsToRemove.Add(thisBlessing);
                }
            }
        }

        GM.player.quester.ApplyQuestProgress(QuestType.blessed, durationTotal);
        blessingFeature.metrics.UpdateMetric(MetricType.durationTotal, durationTotal);
        // XP is duration / 20 per active blessing, e.g. 1 s with 3 blessings gives 0.15. Blessings
        // expiring this tick still count, since removal happens after.
        blessingFeature.GainXP(duration/20*GM.player.blessings.activeBlessings.Count, GM, blessingParty);

        if (blessingsToRemove.Count > 0)
        {
            foreach (Blessing thisBlessing in blessingsToRemove)
            {
                GM.player.blessings.activeBlessings.Remove(thisBlessing);
            }
            GM.heroMgr.UpdateAllHeroStats();
            LoadActiveBlessings();
        }

        return new List<int> {expiredBlessing, autoRenewed };
    }
    /// <summary>
    /// Spends one stored reset to replace that offering's slot with a new random one.
    /// </summary>
    public void ResetOffering(Blessing offering)
    {
        GenerateNewAvailableBlessing(offering.slot);
        GM.player.blessings.blessingResets -= 1;
        UpdateOfferingPanel();
    }

    public void SetAutoRenewButtonColorText()
    {
        if (selectedBlessing.autoRenew)
        {
            CustomFunctions.SetButtonColor(autoRenewButton, Color.green);
            detailsAutoRenewText.text = "ON";
        }
        else
        {
            CustomFunctions.SetButtonColor(autoRenewButton, Color.red);
            detailsAutoRenewText.text = "OFF";
        }
    }

    public void SetAutoRenewThreshold()
    {
        double threshold;
        if (renewThresholdText.text == "")
        {
            threshold = 0;
        }
        else
        {
            // double.Parse accepts thousands separators by default, so the grouped text written
            // back by ToString("n0") parses again. Other non-numeric text makes it throw
            // FormatException.
            threshold = double.Parse(renewThresholdText.text);
        }
        selectedBlessing.renewThreshold = threshold;
        renewThresholdText.SetTextWithoutNotify(threshold.ToString("n0"));
    }

    public void ShowPossibleTypesWindow(int slot)
    {
        CustomFunctions.ShowObject(bonusTypesPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // Slot is 0-based internally and shown 1-based in the header.
        typesHeaderText.text = "Possible Blessings For Slot " + (slot + 1);
        int shrineLevel = shrineBuilding.GetBuildingUpgrade(3).level;
        List<GlobalModTypes> modTypes = CustomFunctions.GetPossibleBlessingTypes(slot, shrineLevel, GM);
        int slotCount = 0;
        // Fills image and description pairs in order, then hides the unused images after the last
        // type.
        foreach (GlobalModTypes thisType in modTypes)
        {
            typesImage[slotCount].gameObject.SetActive(true);
            typesImage[slotCount].sprite = CustomFunctions.GetGlobalModIcon(thisType);
            typesDesc[slotCount].text = CustomFunctions.GetGlobalModDescription(thisType);
            slotCount++;
        }
        for(; slotCount < typesImage.Length; slotCount++) //deactivate unneeded slots at the end
        {
            typesImage[slotCount].gameObject.SetActive(false);
        }
    }

    public void ToggleAutoRenew()
    {
        selectedBlessing.autoRenew = !selectedBlessing.autoRenew;
        SetAutoRenewButtonColorText();
    }

    public void ToggleOverlay()
    {
        if (overlayOpen)
        {
            CustomFunctions.HideObject(overlayPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(overlayPanel.gameObject, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            blessingHeroesText.text = blessingParty.heroes.Count.ToString();
            blessingHeroDurationText.text = DisplayConversions.Xmult(heroBlessingBonus);
            // Shows the square root of the hero bonus as its power effect, e.g. a hero bonus of 4
            // shows ×4 duration and ×2 power.
            blessingHeroPowerText.text = DisplayConversions.Xmult(System.Math.Sqrt(heroBlessingBonus));
            int x = 0;
            for (; x < blessingAvailableSlots; x++)
            {
                whatCanSpawnButton[x].gameObject.SetActive(true);
            }
            for (; x < whatCanSpawnButton.Length; x++)
            {
                whatCanSpawnButton[x].gameObject.SetActive(false);
            }
            UpdateBonuses();

            overlayBonusText.text = DisplayConversions.Xmult(blessingPowerBonus) + "\n" + DisplayConversions.Xmult(blessingDurationBonus) + "\n" + DisplayConversions.Xmult(blessingCostReduxBonus);
        }
        overlayOpen = !overlayOpen;
    }

    /// <summary>
    /// Power adds the excess of each source over 1. Global 1.2, hero 4 (√4 − 1 = 1), worker 1.1 and
    /// talent 0 give 1.2 + 1 + 1.1 − 1 = 2.3, then the power upgrade multiplies it only once its
    /// level is above 0. Duration multiplies every source, including the duration upgrade at any
    /// level.
    /// </summary>
    public void UpdateBonuses()
    {
        double talentBonus = GM.player.TalentBonusRollUp(blessingParty.heroes, 7061, 1, 1) - 1;
        talentBonus += GM.player.TalentBonusRollUp(GM.player.heroes, 7061, 0, 1) - 1;

        double workerBonus = blessingFeature.GetWorkerBonus(.004, GM);

        heroBlessingBonus = blessingParty.CalculatePartyEffect();
        blessingPowerBonus = GM.GetGlobalModValue(GlobalModTypes.blessingPower, true, ModType.mult) + (System.Math.Sqrt(heroBlessingBonus)-1) + workerBonus - 1 + talentBonus;
        if (powerBuildingUpgrade.level > 0)
        {
            blessingPowerBonus *= powerBuildingUpgrade.effectAmount;
        }

        blessingDurationBonus = (float)(GM.GetGlobalModValue(GlobalModTypes.blessingDuration, true, ModType.mult) * heroBlessingBonus * workerBonus * durationBuildingUpgrade.effectAmount);

        blessingCostReduxBonus = GM.GetGlobalModValue(GlobalModTypes.blessingCost, true, ModType.mult);
    }

    public void UpdateBlessingDetailsPanel()
    {
        // Elapsed time is total minus remaining, both scaled by the duration bonus for display.
        detailsTimeInEffectText.text = "Time In Effect: " + FormatBlessingTime(selectedBlessing.totalDuration - selectedBlessing.durationRemaining, false);
        detailsTimeRemainingText.text = "Time Remaining: " + FormatBlessingTime(selectedBlessing.durationRemaining, false);
    }

    public void UpdateBlessingXpBar()
    {
        expSlider.value = blessingFeature.GetXpPercentage();
        blessingXpText.text = blessingFeature.GetXpString();
        blessingLevel.text = blessingFeature.level.ToString("n0");
    }

    public void UpdateOfferingPanel()
    {
        // Recomputes the slot count here instead of using blessingCurrentSlots, so the full notice
        // matches the current game state.
        if (GM.player.blessings.activeBlessings.Count >= GM.player.blessings.CalculateBlessingSlots(GM))
        {
            blessingsFullBox.gameObject.SetActive(true);
        }
        else
        {
            blessingsFullBox.gameObject.SetActive(false);
        }
        resetsText.text = GM.player.blessings.blessingResets.ToString("n0");
        foreach (OfferingSlot thisSlot in offeringSlots)
        {
            thisSlot.LoadOffering();
        }
        timerText.text = FormatBlessingTime(GM.player.blessings.blessingExpireTimer, true);
        nextResetsTimerText.text = FormatBlessingTime(GM.player.blessings.blessingResetTimer, true);
    }
}
