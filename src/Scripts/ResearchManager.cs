/*
 * Runs the research tab. A one-second tick advances each assigned project and refreshes the
 * funding text, and a slower tick of about 25 seconds recomputes funding drain, alerts, bonuses,
 * feature XP and the relic charge from consumed slurry. Button handlers store choices in the
 * selection fields (selected team, research, resource type and entered amounts) and apply them to
 * the player's research lab model. Most of them then rebuild the affected panel by calling its
 * Show method again. SetupOnStartup must run after the research feature unlocks, because it
 * resolves the party, building and building upgrades that Update and UpdateBonuses read.
 * Converting resources into funding, reserves or team slurry can pass through a confirmation step
 * keyed by confirmMode.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds inspector-assigned references to the research tab's UI, plus the selection state that the
/// button handlers share between calls.
/// </summary>
public class ResearchManager : MonoBehaviour
{
    public GameManager GM;

    /// <summary>
    /// Length of the fast tick in seconds. Update passes this fixed value to UpdateCurrentResearch
    /// rather than the real elapsed time, so projects advance by exactly one second per tick.
    /// </summary>
    private readonly float researchTickPeriod = 1f;
    private float researchTickTime;

    private readonly float slowResearchTickPeriod = 24.9f;
    /// <summary>
    /// Starts partway through the slow period, so the first slow tick arrives after about 20.6
    /// seconds (24.9 minus 4.3) instead of a full 24.9.
    /// </summary>
    private float slowResearchTickTime = 4.3f;

    /// <summary>
    /// Slurry drain per second of the selected team. ShowTeamDetailsPanel caches it here, and
    /// UpdateTeamDetailsSlurryPools reuses it on each fast tick to estimate how long pool 0 lasts.
    /// </summary>
    private float drainPerSec = 0.10f;

    public Party researchParty;
    private Research selectedResearch;
    public ResearchTeam selectedTeam;

    [Header ("Preloaded Building Stuff")]
    public Building researchBuilding;
    /// <summary>
    /// Resolved from the research building in SetupOnStartup and unassigned before that, so
    /// UpdateBonuses needs that setup to have run first.
    /// </summary>
    private BuildingUpgrade speedUpgrade, efficiencyUpgrade, poolCapUpgrade, powerUpgrade;
    /// <summary>
    /// Multipliers recomputed by UpdateBonuses on each slow tick and shown by
    /// UpdateOverlayBonusText. A value of 1 means no bonus.
    /// </summary>
    public float researchSpeedBonus = 1f, researchEffBonus = 1f;
    public double researchPowerBonus = 1f;
    public float researchPoolCapBonus = 1f;
    public double researchFundingCapBonus = 1, researchFundingEffBonus = 1;
    public float researchReservesCapBonus = 1;

    [Header("Header")]
    public GameFeature researchFeature;
    public Slider researchXpBar;

    public TMP_Text researchXpText;
    public TextMeshProUGUI researchLevelText;
    public Image ResearchLevelImage;

    public TMP_Text fundingAmountText;
    public TMP_Text fundingPerTimeText;
    public TMP_Text fundingLastText;

    [Header("Feature Overlay Panel")]
    public Transform featureOverlayPanel;
    public bool overlayOpen = false;
    public TMP_Text assignedHeroesText;
    public TMP_Text heroesEffectText;
    public TMP_Text overlayBonusesText;

    [Header("Overlay Funding Box")]
    public TMP_Text fundingCapText;
    /// <summary>
    /// Mullet tier being converted into funding, set by SelectFundingMullet.
    /// </summary>
    public ResourceType selectedFundingMullet = ResourceType.mullets;
    /// <summary>
    /// Count of mullets entered, not funds. LoadFunding multiplies it by the per-mullet value.
    /// </summary>
    private double enteredFundingAmount = 0;
    public TMP_Text mulletValueEach;
    public TMP_Text mulletValueTotal;
    public TMP_InputField loadMulletAmountInput;
    public TMP_Text solventText;
    public Toggle mulletToggle, slurryToggle, fundingToggle, reservesToggle;

    [Header("Overlay Reserves Box")]
    public Transform purchaseReservesBox;
    public Transform reservesBox;
    public TMP_Text reservesText;
    public ResourceBasicType selectedReservesBasicType = ResourceBasicType.mullets;
    public ResourceType selectedReservesResType = ResourceType.mullets;
    public TMP_Text resValueEachReservesText;
    public TMP_Text resValueTotalReservesText;
    public Transform chooseResReservesBox;
    public Transform[] chooseResTypeReservesImages;
    public Image[] chooseResReservesImages;
    public Transform inputAmountReservesBox;
    public TMP_Text amountOwnedLabel;
    public TMP_InputField loadResourceAmountReservesInput;
    private double resAmountToLoadReservesEntered = 0;

    [Header("Research Details Panel")]
    public bool showDetailsOpen;
    public GameObject detailsPanel;
    public TextMeshProUGUI detailsName;
    public TextMeshProUGUI detailsDesc;
    public Image detailsResearchImage;
    public TextMeshProUGUI detailsEffectDesc;
    public TextMeshProUGUI detailsLevelText;
    public GameObject detailsSlotBox; public TextMeshProUGUI detailsSlotText;
    public GameObject detailsBonusBox; public TextMeshProUGUI detailsBonusText;
    public GameObject addOrMultBox;
    public Image addOrMultImage;
    public TextMeshProUGUI addOrMultText;
    public Button startStopButton;
    public TextMeshProUGUI detailsButtonText;
    public Slider detailsProgressBar;
    public TextMeshProUGUI detailsProgressBarText;
    public Sprite addSprite, multSprite;
    public Transform teamReservesBox;
    public TMP_Text teamReservesText;

    [Header("Team Details General")]
    public GameObject teamPanel;
    public TextMeshProUGUI teamNameText;
    public TextMeshProUGUI teamLevelText;
    public TextMeshProUGUI teamExpBarText;
    public Slider teamExpSlider;
    public TextMeshProUGUI teamWorkersText;
    private bool teamDetailsOpen = false;

    public TMP_Text fundingLevelText;
    public TMP_Text teamFundingDrainText;

    [Header("Team Details Panel Upgrades")]
    public Image teamUpgrade4Image, teamUpgrade5Image;
    public List<TextMeshProUGUI> teamUpgLvlText, teamUpgValueText;
    public List<Button> teamUpgButton;
    public List<TextMeshProUGUI> teamUpgCost;
    public Image teamUpgResTypeImage, teamUpgResTierImage;
    public TextMeshProUGUI availablePointsText;
    public Button resetUpgradesBtn;
    public TextMeshProUGUI resetUpgBtnText;

    [Header("Team Details Resource Pool")]
    public Transform[] slurryItem;
    public Slider[] resPoolSlider;
    public TMP_Text[] resPoolAmountText;
    public TMP_Text resPoolPerTimeText;
    public TMP_Text resPoolDurationText;

    [Header("Team Details Resource Load Panel")]
    public ResourceBasicType selectedBasicType = ResourceBasicType.mullets;
    public ResourceType selectedResType = ResourceType.mullets;
    public TMP_Text resValueEachText;
    public TMP_Text resValueTotalText;
    public TMP_Text teamAmountOwnedLabel;
    public Transform chooseResBox;
    public Transform[] chooseResTypeImages;
    public Image[] chooseResImages;
    public Transform inputAmountBox;
    public TMP_InputField loadResourceAmountInput;
    /// <summary>
    /// Count of resource units entered for the selected team. It is converted to slurry at the pool
    /// rate when loaded.
    /// </summary>
    private double resAmountToLoadEntered = 0;

    [Header("Automation Items")]
    public Transform autoReloadBox;
    public List<Button> reloadToggles;

    [Header("Team Details Panel Current Research")]
    public Image teamCurrentResearchImage;
    public TextMeshProUGUI teamCurrentResearchNameText;
    public TextMeshProUGUI changeResearchBtnText;
    public TextMeshProUGUI durationRemainingText;

    [Header("Available Research Panel")]
    public GameObject availableResearchPanel;
    public Transform availableResearchBox;
    public TMP_Text availableResPageText;
    public Transform availResNextButton, availResPrevButton;
    /// <summary>
    /// Zero-based page index of the available list. It wraps in both directions in
    /// ChangeAvailableResPage.
    /// </summary>
    private int curPageAvailResearch;
    public int numAvailableResearches;

    [Header("Maxed Research Panel")]
    public GameObject maxedResearchPanel;
    public Transform maxedResearchBox;
    public TMP_Text maxedResPageText;
    public Transform maxedResNextButton, maxedResPrevButton;
    public Transform noMaxedProjects;
    private int curPageMaxResearch;
    public int numMaxResearches;

    [Header("Confirmation Stuff")]
    public Transform confirmationPanel;
    public Image confirmationImage;
    public TextMeshProUGUI confirmationText;
    /// <summary>
    /// Names the conversion the confirmation panel is for: "funding", "reserves" or "slurry".
    /// ConfirmAction dispatches on it.
    /// </summary>
    private string confirmMode;
    /// <summary>
    /// True only while ConfirmAction runs, which lets the Load methods skip their confirmation
    /// branch on that second call.
    /// </summary>
    private bool confirmed;

    /// <summary>
    /// Slot i shows research team i. AdvanceTeam, StartThisResearch and the worker methods index
    /// this array by the team's slot number.
    /// </summary>
    public ResearchSlot[] currentResearchSlots;
    private ResearchSlot[] availableResearchSlots;
    private ResearchSlot[] maxResearchSlots;

    /// <summary>
    /// Flat count of extra team upgrade points from global modifiers, rounded to an int in
    /// UpdateBonuses.
    /// </summary>
    public int resTeamPointsMod;

    /// <summary>
    /// Slurry consumed since the last slow tick. TrackSlurryConsumption adds to it, and the slow
    /// tick turns it into relic charge and resets it.
    /// </summary>
    public float trackedSlurryAmount;

    /// <summary>
    /// While set, each fast tick asks the lab to recheck how many research teams exist.
    /// </summary>
    public bool pendingTeamUnlock;

    /// <summary>
    /// Caches the list slot components before any panel is used and starts with all four popups
    /// hidden. GM must already be assigned, because the hide calls read its settings.
    /// </summary>
    public void Awake()
    {
        availableResearchSlots = availableResearchBox.GetComponentsInChildren<ResearchSlot>();
        maxResearchSlots = maxedResearchBox.GetComponentsInChildren<ResearchSlot>();

        CloseDetailsPanel();
        CloseTeamDetailsPanel();
        CloseAvailableResearchPanel();
        CloseMaxResearchPanel();
    }

    /// <summary>
    /// Wires the tab to the player's lab: it loads teams into slots, computes bonuses and feature
    /// XP, primes the funding box, checks alerts and counts available projects. StartThisResearch
    /// calls it again so the slots and the count follow a new assignment.
    /// </summary>
    public void SetupOnStartup()
    {
        researchFeature = GM.player.GetFeature(Feature.research);

        // With the feature locked, nothing below is initialised. Update also returns early in that
        // state.
        if (researchFeature.unlocked == false) { return; }

        researchParty = GM.heroMgr.GetParty(Activities.research);
        researchBuilding = GM.player.fortress.GetBuilding(35);
        // Building upgrades are taken by index: 0 efficiency, 1 speed, 2 pool cap and 4 power.
        // Index 3 is not read here.
        efficiencyUpgrade = researchBuilding.GetBuildingUpgrade(0);
        speedUpgrade = researchBuilding.GetBuildingUpgrade(1);
        poolCapUpgrade = researchBuilding.GetBuildingUpgrade(2);
        powerUpgrade = researchBuilding.GetBuildingUpgrade(4);

        GM.player.researchLab.UpdateResearch(GM);
        GM.player.researchLab.CalculateFundingCap(GM);

        int index = 0;
        foreach (ResearchTeam t in GM.player.researchLab.researchTeams)
        {
            // A team with six upgrade levels gets a seventh entry of 0. ShowTeamDetailsPanel reads
            // upgradeLevels indices 0 to 6, so a six-entry list would go out of range there.
            if (t.upgradeLevels.Count == 6)
            {
                t.upgradeLevels.Add(0);
            }
            // Teams fill slots in list order, so each slot index equals the team's position. This
            // requires no more teams than there are slots.
            currentResearchSlots[index].LoadResearchTeam(t);
            index += 1;
        }
        // Hides the slots beyond the team count, continuing from where the loop above stopped.
        for (; index < currentResearchSlots.Length; index++) { currentResearchSlots[index].gameObject.SetActive(false); }

        foreach (ResearchSlot r in currentResearchSlots) { r.SetUpOnStart(); }

        UpdateBonuses();
        UpdateFeatureXP();
        // Selecting mullet tier 0 also clamps the entered funding amount and fills the per-mullet
        // value texts.
        SelectFundingMullet(0);
        CheckForResearchAlerts();
        UpdateOverallFundingDrain();

        //Count the number of projects that arent at max.
        numAvailableResearches = 0;
        // A project counts only if no team holds it (slot -1) and it is below its max level.
        // Projects with no ResearchDB entry are skipped. ChangeAvailableResPage uses this count
        // for its page total.
        foreach (Research r in GM.player.researchLab.projects)
        {
            ResearchData d = ResearchDB.GetResearchData(r.id);
            if (d != null)
            {
                if (r.slot == -1 && r.level < d.maxLevel)
                {
                    numAvailableResearches += 1;
                }
            }
        }
    }

    public void Update()
    {
        // Nothing advances while the game is not running or the feature is locked.
        if (GM.gameIsRunning == false) { return; }

        if (researchFeature.unlocked == false) { return; }

        researchTickTime += Time.deltaTime;
        slowResearchTickTime += Time.deltaTime;

        // Fast tick, once per second: advance the projects, refresh the funding total, and redraw
        // the pools if the team panel is open.
        if (researchTickTime >= researchTickPeriod)
        {
            UpdateCurrentResearch(researchTickPeriod);
            if (pendingTeamUnlock) { GM.player.researchLab.ConFirmNumberOfResearchTeams(GM); }

            fundingAmountText.text = DisplayConversions.Display_KMBT(GM.player.researchLab.funding);

            if (teamDetailsOpen == true)
            {
                UpdateTeamDetailsSlurryPools();
            }

            // Resets to zero rather than subtracting the period, so any overshoot in the frame
            // that crossed the threshold is dropped.
            researchTickTime = 0f;
        }

        // Slow tick: recompute drain, alerts, bonuses and feature XP. It then checks achievement
        // 8050 and credits the research party with relic charge for the slurry consumed since the
        // last slow tick.
        if (slowResearchTickTime >= slowResearchTickPeriod)
        {
            UpdateOverallFundingDrain();
            CheckForResearchAlerts();
            UpdateBonuses();
            UpdateFeatureXP();

            slowResearchTickTime = 0f;

            GM.cheevMgr.CheckCheevProgress(8050, 0);

            researchParty.GainRelicCharge(RelicChargeMode.slurryConsumed, trackedSlurryAmount, GM);
            // Cleared after crediting, so each amount of consumed slurry is counted once.
            trackedSlurryAmount = 0;
        }
    }

    /// <summary>
    /// Called when the tab opens. It swaps the music and shows the welcome hint once. Each slot
    /// wiggles only if its team has a research object and positive effort per second; all other
    /// slots stop.
    /// </summary>
    public void ActivateTab()
    {
        BGMcontroller.Instance.SwapMusic(AudioTrack.research, GM.player.settings.audioVolume);
        Hint h = GM.player.GetHint(511);
        if (h.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Welcome to the Research feature.  Here you will consume resources to pursue research projects and gain redonkulous upgrades.", "Look\nHere", 180);
            h.CompleteHint();
        }

        foreach (ResearchSlot s in currentResearchSlots)
        {
            if (s.GetTeam() != null)
            {
                if (s.GetTeam().research != null)
                {
                    if (s.GetTeam().effortPerSec > 0)
                    {
                        // The very long duration keeps the slot wiggling until DeactivateTab or a
                        // later ActivateTab stops it.
                        s.wiggle.StartWiggling(100000000f);
                    }
                    else
                    {
                        s.wiggle.StopWiggling();
                    }
                }
                else
                {
                    s.wiggle.StopWiggling();
                }
            }
            else
            {
                s.wiggle.StopWiggling();
            }
        }

        // DeactivateTab ends the header rotation, so it is restarted here if the overlay was left
        // open.
        if (overlayOpen == true)
        {
            GM.headerMgr.InitiateSpecialRotation(0);
        }
    }

    /// <summary>
    /// Moves the team panel to the next team (direction 1) or the previous one (any other value),
    /// wrapping around. With three teams, slot 2 going down gives 0 and slot 0 going up gives 2.
    /// With one team or none it does nothing.
    /// </summary>
    public void AdvanceTeam(int direction)
    {
        if (GM.player.researchLab.researchTeams.Count <= 1) { return; }

        int posCheck = selectedTeam.slot;

        int newSlot = 0;

        if (direction == 1) //Down
        {
            if (posCheck == GM.player.researchLab.researchTeams.Count - 1)
            {
                newSlot = 0;
            }
            else
            {
                newSlot = posCheck + 1;
            }
        }
        else //Up
        {
            if (posCheck == 0)
            {
                newSlot = GM.player.researchLab.researchTeams.Count - 1;
            }
            else
            {
                newSlot = posCheck - 1;
            }
        }
        // The slot index doubles as a team index because SetupOnStartup loads teams into slots in
        // order.
        ShowTeamDetailsPanel(currentResearchSlots[newSlot].GetTeam());
    }

    public void CancelConfirmationBox()
    {
        // Hides the panel without running the pending conversion. The next Load call that needs
        // confirmation sets confirmMode again.
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled (SettingType.leanTween));
    }

    public void CancelReservesLoading()
    {
        // Setting the flag false first makes ShowFeatureOverlayPanel take its opening branch,
        // which rebuilds the overlay and resets the reserves input.
        overlayOpen = false;
        ShowFeatureOverlayPanel();
    }

    public void CancelResourceLoading()
    {
        // Re-showing the team panel hides the resource chooser and amount boxes and resets the
        // amount to 1.
        ShowTeamDetailsPanel(selectedTeam);
    }

    /// <summary>
    /// Button codes: 1 adds one, 10 multiplies by ten and 99 sets the maximum. Any other value,
    /// such as 0 from the selectors, only re-clamps the typed amount and refreshes the texts.
    /// </summary>
    public void ChangeAmountToLoadButton(int button)
    {
        // An empty box counts as zero. double.Parse accepts the thousands separators that the n0
        // format writes back below.
        if (loadResourceAmountInput.text == "")
        {
            resAmountToLoadEntered = 0;
        }
        else
        {
            resAmountToLoadEntered = double.Parse(loadResourceAmountInput.text);
        }
        double playerResAmount = GM.player.GetResource(selectedResType).amount;
        // The limit is the team's free pool space divided by the slurry per unit of the chosen
        // resource. Example: 500 free at 2 per unit allows 250 units.
        float maxPossibleAmount = selectedTeam.DetermineResPoolSpace() / CustomFunctions.DeterminePerResourcePoolValue(selectedResType, false);

        if (button == 1) { resAmountToLoadEntered += 1; }
        else if (button == 10) { resAmountToLoadEntered *= 10; }
        else if (button == 99) { resAmountToLoadEntered = maxPossibleAmount; }
        // Clamps to pool space first, then to what the player owns. With 250 allowed, an entry of
        // 30 times ten becomes 250, and owning only 100 lowers it to 100.
        if (resAmountToLoadEntered > maxPossibleAmount) { resAmountToLoadEntered = maxPossibleAmount; }
        if (resAmountToLoadEntered > playerResAmount) { resAmountToLoadEntered = playerResAmount; }
        resValueTotalText.text = DisplayConversions.Display_KMBT(resAmountToLoadEntered * CustomFunctions.DeterminePerResourcePoolValue(selectedResType, false));
        // Written back without notify so the input's change handler does not fire again. The n0
        // format rounds for display, while the stored value can keep a fraction.
        loadResourceAmountInput.SetTextWithoutNotify(resAmountToLoadEntered.ToString("n0"));
    }

    /// <summary>
    /// Same button codes and clamping as ChangeAmountToLoadButton. Here the room is the lab's
    /// reserves cap minus its current reserves, priced with the reserves rate (the true flag).
    /// </summary>
    public void ChangeAmountToLoadReservesButton(int button)
    {
        if (loadResourceAmountReservesInput.text == "")
        {
            resAmountToLoadReservesEntered = 0;
        }
        else
        {
            resAmountToLoadReservesEntered = double.Parse(loadResourceAmountReservesInput.text);
        }

        var res = GM.player.GetResource(selectedReservesResType);
        double playerResAmount = res.amount;
        // Refreshed here because the selected resource may have changed since the box was last
        // shown.
        amountOwnedLabel.text = "You have " + DisplayConversions.Display_KMBT(playerResAmount) + " " + res.DisplayName();
        double maxPossibleAmount = (GM.player.researchLab.reservesCap - GM.player.researchLab.reserves) / CustomFunctions.DeterminePerResourcePoolValue(selectedReservesResType, true);
        if (button == 1) { resAmountToLoadReservesEntered += 1; }
        else if (button == 10) { resAmountToLoadReservesEntered *= 10; }
        else if (button == 99) { resAmountToLoadReservesEntered = maxPossibleAmount; }
        if (resAmountToLoadReservesEntered > maxPossibleAmount) { resAmountToLoadReservesEntered = maxPossibleAmount; }
        if (resAmountToLoadReservesEntered > playerResAmount) { resAmountToLoadReservesEntered = playerResAmount; }
        resValueTotalReservesText.text = DisplayConversions.Display_KMBT(resAmountToLoadReservesEntered * CustomFunctions.DeterminePerResourcePoolValue(selectedReservesResType, true));
        loadResourceAmountReservesInput.SetTextWithoutNotify(resAmountToLoadReservesEntered.ToString("n0"));
    }

    /// <summary>
    /// Same button codes for the funding box. Entries are counts of the selected mullet tier,
    /// limited by the room left under the funding cap and by the mullets owned.
    /// </summary>
    public void ChangeMulletAmountToLoadButton(int button)
    {
        if (loadMulletAmountInput.text == "")
        {
            enteredFundingAmount = 0;
        }
        else
        {
            enteredFundingAmount = double.Parse(loadMulletAmountInput.text);
        }

        double playerResAmount = GM.player.GetResource(selectedFundingMullet).amount;
        double perMulletValue = CustomFunctions.DeterminePerMulletFundingValue(selectedFundingMullet);
        // Example: cap 10,000, funding 4,000 and 3 funds per mullet allow at most 2,000 mullets.
        double maxPossibleAmount = (GM.player.researchLab.fundingCap - GM.player.researchLab.funding) / perMulletValue;
        if (button == 1) { enteredFundingAmount += 1; }
        else if (button == 10) { enteredFundingAmount *= 10; }
        else if(button == 99) { enteredFundingAmount = maxPossibleAmount; }
        if (enteredFundingAmount > maxPossibleAmount) { enteredFundingAmount = maxPossibleAmount; }
        if (enteredFundingAmount > playerResAmount) { enteredFundingAmount = playerResAmount; }
        mulletValueTotal.text = DisplayConversions.Display_KMBT(enteredFundingAmount * CustomFunctions.DeterminePerMulletFundingValue(selectedFundingMullet));
        loadMulletAmountInput.SetTextWithoutNotify(enteredFundingAmount.ToString("n0"));
    }

    public void ChangeAvailableResPage(int direction)
    {
        // The last page index is floor((count - 1) / slots per page). With 25 slots, 60 available
        // projects give 2, shown as "Page n of 3". Exactly 25 projects give 0, which hides both
        // arrows.
        int maxPageVal = System.Convert.ToInt32(System.Math.Floor((float)(numAvailableResearches - 1) / (float)availableResearchSlots.Length));

        if (maxPageVal == 0)
        {
            availResNextButton.gameObject.SetActive(false);
            availResPrevButton.gameObject.SetActive(false);
        }
        else
        {
            availResNextButton.gameObject.SetActive(true);
            availResPrevButton.gameObject.SetActive(true);
        }

        // A positive direction steps forward and a negative one steps back, wrapping between the
        // first and last page. Direction 0 only redraws the current page.
        if (direction > 0)
        {
            if (curPageAvailResearch == maxPageVal)
            {
                curPageAvailResearch = 0;
            }
            else
            {
                curPageAvailResearch += 1;
            }
        }
        else if (direction < 0)
        {
            if (curPageAvailResearch == 0)
            {
                curPageAvailResearch = maxPageVal;
            }
            else
            {
                curPageAvailResearch -= 1;
            }
        }

        availableResPageText.text = "Page " + (curPageAvailResearch + 1).ToString() + " of " + (maxPageVal + 1).ToString();

        UpdateAvailableResearches();
    }

    public void ChangeFundingTier(int direction)
    {
        // The highest tier comes from the value of team upgrade 2. The tier stays between 0 and
        // that value and is shown one-based, so tier 0 with a maximum of 2 reads "1 / 3".
        int maxTier = System.Convert.ToInt32(selectedTeam.GetUpgradeValue(2));

        if (direction > 0)
        {
            if (selectedTeam.fundingTier < maxTier)
            {
                selectedTeam.fundingTier += 1;
            }
        }
        else if (direction < 0)
        {
            if (selectedTeam.fundingTier > 0)
            {
                selectedTeam.fundingTier -= 1;
            }
        }

        // Hourly drain, taken as the funding cost over 3600 seconds.
        teamFundingDrainText.text = DisplayConversions.Display_KMBT(selectedTeam.GetFundingCost(3600f)) + " / Hr";
        fundingLevelText.text = (selectedTeam.fundingTier + 1).ToString() + " / " + (maxTier + 1).ToString();
        UpdateOverallFundingDrain();
        // Only real changes rebuild the team panel. ShowTeamDetailsPanel calls this method with 0,
        // and rebuilding the panel then would recurse without end.
        if (direction != 0)
        {
            ShowTeamDetailsPanel(selectedTeam);
        }
    }

    public void ChangeMaxResPage(int direction)
    {
        int maxPageVal;
        // Maxed projects are recounted on every call, so the page count includes projects that
        // reached max level since the last view.
        numMaxResearches = 0;
        foreach(Research r in GM.player.researchLab.projects)
        {
            ResearchData d = ResearchDB.GetResearchData(r.id);
            if (d != null)
            {
                if (r.level >= d.maxLevel)
                {
                    numMaxResearches += 1;
                }
            }
        }

        // Same last-page formula as the available list.
        maxPageVal = System.Convert.ToInt32(System.Math.Floor((float)(numMaxResearches-1) / (float)availableResearchSlots.Length));

        if (maxPageVal <= 0)
        {
            maxedResNextButton.gameObject.SetActive(false);
            maxedResPrevButton.gameObject.SetActive(false);
        }
        else
        {
            maxedResNextButton.gameObject.SetActive(true);
            maxedResPrevButton.gameObject.SetActive(true);
        }

        // With no maxed projects, the page text is blanked, a placeholder is shown and the slots
        // are left as they were.
        if (numMaxResearches == 0)
        {
            maxedResPageText.text = "";
            noMaxedProjects.gameObject.SetActive(true);
        }
        else
        {
            noMaxedProjects.gameObject.SetActive(false);

            if (direction > 0)
            {
                if (curPageMaxResearch == maxPageVal)
                {
                    curPageMaxResearch = 0;
                }
                else
                {
                    curPageMaxResearch += 1;
                }
            }
            else if (direction < 0)
            {
                if (curPageMaxResearch == 0)
                {
                    curPageMaxResearch = maxPageVal;
                }
                else
                {
                    curPageMaxResearch -= 1;
                }
            }
            maxedResPageText.text = "Page " + (curPageMaxResearch + 1).ToString() + " of " + (maxPageVal + 1).ToString();
            UpdateMaxedResearches();
        }
    }

    public void ChangeTeamAutomationSetting(int setting)
    {
        // The values match the cases in UpdateAutomation: 0, 25, 50 or 100.
        selectedTeam.autoReload = setting;
        UpdateAutomation();
    }

    public void CheckForResearchAlerts()
    {
        // Counts teams that can afford an upgrade, teams out of pool resources, and teams with no
        // project (null research or an id of 0 or below). It also checks whether lab funding is
        // zero or less.
        int numOfTeamsWithNoResearch = 0;
        int numOfTeamsWithEnoughPoints = 0;
        int numOfTeamsWithNoResources = 0;

        bool hasNoFunding = false;

        if(GM.player.researchLab.funding <= 0) { hasNoFunding = true; }

        foreach (ResearchSlot r in currentResearchSlots)
        {
            if (r.GetTeam() != null)
            {
                if (r.GetTeam().HasEnoughPointsToUpgrade(GM) == true)
                {
                    r.AlertUpgradeAvailable();
                    numOfTeamsWithEnoughPoints += 1;
                }
                else
                {
                    r.AlertCancel();
                }

                if (r.GetTeam().HasResources() == false)
                {
                    numOfTeamsWithNoResources += 1;
                }

                if (r.GetTeam().research == null)
                {
                    numOfTeamsWithNoResearch += 1;
                }
                else if (r.GetTeam().research.id <= 0)
                {
                    numOfTeamsWithNoResearch += 1;
                }
            }
        }
        // Each of the four feature alerts (ids 0 to 3) is either set or cleared on every call, so
        // an alert disappears once its cause is gone.
        if (numOfTeamsWithNoResources > 0)
        {
            researchFeature.AddAlert(0, "You have " + numOfTeamsWithNoResources.ToString() + " research team" + CustomFunctions.PluralOrNot(numOfTeamsWithNoResources, false) + " that " + CustomFunctions.HasOrHave(numOfTeamsWithNoResources) + " run out of resources!", 30);
        }
        else
        {
            researchFeature.ClearAlert(0);
        }
        if (numOfTeamsWithNoResearch > 0)
        {
            researchFeature.AddAlert(1, "You have " + numOfTeamsWithNoResearch.ToString() + " research team" + CustomFunctions.PluralOrNot(numOfTeamsWithNoResearch, false) + " with no project assigned!", 30);
        }
        else
        {
            researchFeature.ClearAlert(1);
        }
        if (numOfTeamsWithEnoughPoints > 0)
        {
            researchFeature.AddAlert(2, "You have " + numOfTeamsWithEnoughPoints.ToString() + " research team" + CustomFunctions.PluralOrNot(numOfTeamsWithEnoughPoints, false) + " that " + CustomFunctions.HasOrHave(numOfTeamsWithEnoughPoints) + " enough points to purchase any upgrade!", 30);
        }
        else
        {
            researchFeature.ClearAlert(2);
        }
        if (hasNoFunding == true)
        {
            researchFeature.AddAlert(3, "The Research feature has run out of funding!  No progress is being made on any projects!", 30);
        }
        else
        {
            researchFeature.ClearAlert(3);
        }
        // The setting gates only the menu badge; the feature alerts above are updated either way.
        if (GM.player.settings.IsEnabled(SettingType.researchAlert) == false) { return; }

        if (numOfTeamsWithNoResources > 0 || numOfTeamsWithNoResearch > 0 || numOfTeamsWithEnoughPoints > 0 || hasNoFunding == true)
        {
            GM.menuController.SetAlert(Feature.research, 5);
        }
    }

    /// <summary>
    /// After the project is cleared, the team's slot is reset and both panels close so no stale
    /// project stays on screen. The alert check then counts this team as having no project.
    /// </summary>
    public void ClearResearchOnCurrentTeam()
    {
        selectedTeam.ClearResearch();
        currentResearchSlots[selectedTeam.slot].SetUpOnStart();
        CloseAvailableResearchPanel();
        CloseTeamDetailsPanel();
        CheckForResearchAlerts();
    }

    public void CloseAvailableResearchPanel()
    {
        CustomFunctions.HideObject(availableResearchPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void CloseMaxResearchPanel()
    {
        CustomFunctions.HideObject(maxedResearchPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void CloseDetailsPanel()
    {
        CustomFunctions.HideObject(detailsPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        showDetailsOpen = false;
    }

    public void CloseTeamDetailsPanel()
    {
        CustomFunctions.HideObject(teamPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        teamDetailsOpen = false;
    }

    public void ConfirmAction()
    {
        // Must be set before dispatch so the chosen Load method skips its confirmation branch and
        // converts, and cleared afterwards so the next load asks again. An unknown mode does
        // nothing but still closes the panel.
        confirmed = true;
        switch (confirmMode)
        {
            case "funding":
                LoadFunding();
                break;

            case "reserves":
                LoadIntoReserves();
                break;

            case "slurry":
                LoadIntoResourcePools();
                break;
        }
        confirmed = false;
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Stops all wiggles and the header rotation that ActivateTab or the overlay started.
    /// </summary>
    public void DeactivateTab()
    {
        foreach (ResearchSlot s in currentResearchSlots)
        {
            s.wiggle.StopWiggling();
        }

        GM.headerMgr.EndSpecialRotation();
    }

    /// <summary>
    /// Seconds to finish the current level: remaining effort over effort per second. For example,
    /// 900 left at 3 per second gives 300. With no effort it returns float.MaxValue.
    /// </summary>
    public float DetermineEstimatedLevelCompleteTime(Research research, ResearchTeam team)
    {
        if (team.effortPerSec <= 0)
        {
            return float.MaxValue;
        }
        else
        {
            return (float)(research.effortRequiredLeft / team.effortPerSec);
        }
    }

    /// <summary>
    /// Above level 5, XP is scaled by 0.97 to the power of the level. That is about 0.833 at level
    /// 6 and 0.737 at level 10, so the scaling starts with a step down from full XP at level 5.
    /// </summary>
    public void GainResearchXP(double progressAmount)
    {
        if (researchFeature.level > 5)
        {
            progressAmount *= System.Math.Pow(0.97, researchFeature.level);
        }

        researchFeature.GainXP(progressAmount, GM, researchParty);
    }

    /// <summary>
    /// Largest totalFundingConsumed among all projects, or 0 when the list is empty or no value is
    /// positive.
    /// </summary>
    public double GetMostAmountOfConsumedResources()
    {
        double maxAmount = 0;

        foreach (Research r in GM.player.researchLab.projects)
        {
            double checkAmount = r.totalFundingConsumed;
            if (checkAmount > maxAmount)
            {
                maxAmount = checkAmount;
            }
        }

        return maxAmount;
    }

    /// <summary>
    /// The only condition is a non-null research reference, so a team whose research object has id
    /// 0 can still be picked.
    /// </summary>
    public ResearchTeam GetRandomCurrentResearchTeam()
    {
        var teams = new List<ResearchTeam>();
        foreach(ResearchTeam t in GM.player.researchLab.researchTeams)
        {
            if(t.research != null) { teams.Add(t); }
        }
        return CustomFunctions.GetRandomItemInList(teams);
    }

    /// <summary>
    /// Total workers across all teams, or 0 when the team list is null or empty.
    /// </summary>
    public int GetTotalResearchWorkers()
    {
        int total = 0;
        if (GM.player.researchLab.researchTeams == null) { return 0; }

        foreach (ResearchTeam t in GM.player.researchLab.researchTeams)
        {
            total += t.assignedWorkers;
        }
        return total;
    }

    /// <summary>
    /// Halves the effort still needed on each team's current project. The required total is
    /// unchanged, so progress jumps toward full.
    /// </summary>
    public void HalveResearchTimeLeft()
    {
        foreach (ResearchTeam t in GM.player.researchLab.researchTeams)
        {
            if (t.research != null)
            {
                t.research.effortRequiredLeft /= 2;
            }
        }
    }

    /// <summary>
    /// Handler for the funding button. With confirmation on, the first call only opens the panel,
    /// and ConfirmAction calls it again with confirmed set.
    /// </summary>
    public void LoadFunding()
    {
        if (GM.player.researchLab.confirmFunding == true && confirmed == false)
        {
            confirmMode = "funding";
            ShowConfirmationPanel();
        }
        else
        {
            // Funds gained are the mullet count times the per-mullet value. For example, 200
            // mullets at 3 each load 600 funds.
            double amountToLoad = enteredFundingAmount * CustomFunctions.DeterminePerMulletFundingValue(selectedFundingMullet);
            // Affordability is checked again because holdings may have changed since the amount
            // was entered and clamped.
            if (!GM.player.CanAffordResource(new Resource(selectedFundingMullet, enteredFundingAmount)))
            {
                GM.PopUpBox("You Cannot Afford That", "You must have spent some mullets since you entered the amount in the box because you cannot afford that!  " + RandGen.GetRejection(), 3, Feature.research, "Icons/UI/exclamation");
                return;
            }

            // Funding is about to become positive, so the out-of-funding labels on all slots are
            // hidden now.
            foreach (ResearchSlot r in currentResearchSlots) { r.noFundingLabel.gameObject.SetActive(false); }
            // The lab is credited and the spend recorded before the mullets leave the player.
            GM.player.researchLab.LoadFunding(amountToLoad);
            GM.player.researchLab.AddResourceToSpent(selectedFundingMullet, enteredFundingAmount);
            GM.player.SpendResource(selectedFundingMullet, enteredFundingAmount);
            GM.PopUpMessage("You loaded " + DisplayConversions.Display_KMBT(amountToLoad) + " funds into research!");
            UpdateOverallFundingDrain();
            UpdateSolventText();
            // Clearing the box and selecting the mullet toggle ready the funding box for the next
            // load.
            loadMulletAmountInput.text = "";
            mulletToggle.Select();
        }
    }

    /// <summary>
    /// Same confirmation flow as LoadFunding. It converts the entered amount at the reserves rate
    /// into lab reserves.
    /// </summary>
    public void LoadIntoReserves()
    {
        if (GM.player.researchLab.confirmReserves == true && confirmed == false)
        {
            confirmMode = "reserves";
            ShowConfirmationPanel();
        }
        else
        {
            float amountToLoad = (float)resAmountToLoadReservesEntered * CustomFunctions.DeterminePerResourcePoolValue(selectedReservesResType, true);

            if (!GM.player.CanAffordResource(new Resource(selectedReservesResType, resAmountToLoadReservesEntered)))
            {
                GM.PopUpBox("You Cannot Afford That", "You must have spent some resources since you entered the amount in the box because you cannot afford that!  " + RandGen.GetRejection(), 3, Feature.research, "Icons/UI/exclamation");
                return;
            }

            GM.player.researchLab.LoadReserves(GM, amountToLoad);
            GM.PopUpMessage("You loaded " + DisplayConversions.Display_KMBT(amountToLoad) + " funds into your slurry reserves!");
            GM.player.researchLab.AddResourceToSpent(selectedReservesResType, resAmountToLoadReservesEntered);
            GM.player.SpendResource(selectedReservesResType, resAmountToLoadReservesEntered);

            // Marks the overlay closed and toggles it. That takes the opening branch, which
            // rebuilds the overlay with the new reserves figure.
            overlayOpen = false;
            ShowFeatureOverlayPanel();

            // With reserves topped up, each team gets a chance to refill its slurry pools
            // automatically.
            foreach(ResearchTeam team in GM.player.researchLab.researchTeams)
            {
                team.AutoReloadSlurry();
            }
        }
    }

    /// <summary>
    /// Same confirmation flow, loading the converted slurry into the selected team's pools.
    /// </summary>
    public void LoadIntoResourcePools()
    {
        if (GM.player.researchLab.confirmSlurry == true && confirmed == false)
        {
            confirmMode = "slurry";
            ShowConfirmationPanel();
        }
        else
        {
            float amountToLoad = (float)resAmountToLoadEntered * CustomFunctions.DeterminePerResourcePoolValue(selectedResType, false);

            if (!GM.player.CanAffordResource(new Resource(selectedResType, resAmountToLoadEntered)))
            {
                GM.PopUpBox("You Cannot Afford That", "You must have spent some resources since you entered the amount in the box because you cannot afford that!  " + RandGen.GetRejection(), 3, Feature.research, "Icons/UI/exclamation");
                return;
            }

            // All slurry goes into pool 0, and BalancePools then spreads it across the team's
            // pools.
            selectedTeam.resourcePools[0].AddResource(amountToLoad);
            selectedTeam.BalancePools();

            GM.PopUpMessage("You loaded " + DisplayConversions.Display_KMBT(amountToLoad) + " funds into this team's slurry pools!");
            ShowTeamDetailsPanel(selectedTeam);
            // ActivateTab reruns the wiggle check, since a team that was idle without slurry may
            // now make progress.
            ActivateTab();
            GM.player.researchLab.AddResourceToSpent(selectedResType, resAmountToLoadEntered);
            GM.player.SpendResource(selectedResType, resAmountToLoadEntered);
        }
    }

    public void ResetTeamUpgrades()
    {
        // Runs only when the player holds at least the reset cost in mullets5. The panel is then
        // redrawn with the reset levels.
        if (GM.player.GetResource(ResourceType.mullets5).amount >= selectedTeam.CalcResetCost())
        {
            selectedTeam.ResetUpgrades(GM, false);
            ShowTeamDetailsPanel(selectedTeam);
        }
    }

    public void SelectFundingMullet(int type)
    {
        // Codes 0 to 3 pick mullet tiers one to four; any other code keeps the current tier.
        switch (type)
        {
            case 0: selectedFundingMullet = ResourceType.mullets; break;
            case 1: selectedFundingMullet = ResourceType.mullets2; break;
            case 2: selectedFundingMullet = ResourceType.mullets3; break;
            case 3: selectedFundingMullet = ResourceType.mullets4; break;
        }
        // Re-clamps the entered amount for the new tier's value and for how many of that tier the
        // player owns.
        ChangeMulletAmountToLoadButton(0);
        double perMulletValue = CustomFunctions.DeterminePerMulletFundingValue(selectedFundingMullet);
        mulletValueEach.text = perMulletValue.ToString();
        mulletValueTotal.text = DisplayConversions.Display_KMBT(enteredFundingAmount * perMulletValue);
    }

    public void SelectReserveSourceRes(int type)
    {
        // type is the tier index within the chosen basic type. The value text shows slurry per
        // unit to one decimal place.
        selectedReservesResType = CustomFunctions.GetResourceTypeTier(selectedReservesBasicType, type);

        ChangeAmountToLoadReservesButton(0);

        resValueEachReservesText.text = CustomFunctions.DeterminePerResourcePoolValue(selectedReservesResType, true).ToString("n1");
        inputAmountReservesBox.gameObject.SetActive(true);
    }

    public void SelectSourceRes(int type)
    {
        Hint h = GM.player.GetHint(514);
        if (h.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.down, 43, -130, "Now you can see how many of that resource you have and what they are worth - enter an amount and convert it to slurry to power research!", "Look\nHere", 0);
            h.CompleteHint();
        }

        // Picks the tier within the chosen basic type, re-clamps the entered amount, and shows the
        // per-unit value and owned count before the amount box is revealed.
        selectedResType = CustomFunctions.GetResourceTypeTier(selectedBasicType, type);

        ChangeAmountToLoadButton(0);

        resValueEachText.text = DisplayConversions.Display_KMBT(CustomFunctions.DeterminePerResourcePoolValue(selectedResType, false));

        var res = GM.player.GetResource(selectedResType);
        teamAmountOwnedLabel.text = "You have " + DisplayConversions.Display_KMBT(res.amount) + " " + res.DisplayName();
        inputAmountBox.gameObject.SetActive(true);
    }

    public void SelectSourceReserveResType(int type)
    {
        selectedReservesBasicType = ResourceBasicType.mullets;

        // Codes 0 to 6 map to wood, ooze, ore, gems, runestones, blueprints and turds. Other codes
        // leave mullets.
        switch (type)
        {
            case 0: selectedReservesBasicType = ResourceBasicType.wood; break;
            case 1: selectedReservesBasicType = ResourceBasicType.ooze; break;
            case 2: selectedReservesBasicType = ResourceBasicType.ore; break;
            case 3: selectedReservesBasicType = ResourceBasicType.gems; break;
            case 4: selectedReservesBasicType = ResourceBasicType.runestones; break;
            case 5: selectedReservesBasicType = ResourceBasicType.blueprints; break;
            case 6: selectedReservesBasicType = ResourceBasicType.turds; break;
        }

        amountOwnedLabel.text = "";
        chooseResReservesBox.gameObject.SetActive(true);

        List<ResourceType> l = CustomFunctions.GetResourceTypeList(selectedReservesBasicType);

        int index = 0;
        // Tier images are shown up to the lab's lowest type value so that only those tiers can be
        // picked; the rest are hidden.
        for (; index < GM.player.researchLab.GetLowestType(); index++)
        {
            chooseResReservesImages[index].gameObject.SetActive(true);
            chooseResReservesImages[index].sprite = CustomFunctions.GetResourceSprite(l[index]);
        }
        for (; index < chooseResReservesImages.Length; index++) { chooseResReservesImages[index].gameObject.SetActive(false); }
    }

    public void SelectSourceResType(int type)
    {
        Hint h = GM.player.GetHint(513);
        if (h.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.down, 43, -57, "The first choice was the resource type, now we choose the actual resource, oak logs.  Level up the last 2 upgrades to use different resources.", "Click\nHere", 0);
            h.CompleteHint();
        }

        // Like SelectSourceReserveResType, but for team slurry, with the number of selectable
        // tiers taken from the value of team upgrade 5.
        int maxTier = System.Convert.ToInt32(selectedTeam.GetUpgradeValue(5));

        selectedBasicType = ResourceBasicType.mullets;

        switch (type)
        {
            case 0: selectedBasicType = ResourceBasicType.wood; break;
            case 1: selectedBasicType = ResourceBasicType.ooze; break;
            case 2: selectedBasicType = ResourceBasicType.ore; break;
            case 3: selectedBasicType = ResourceBasicType.gems; break;
            case 4: selectedBasicType = ResourceBasicType.runestones; break;
            case 5: selectedBasicType = ResourceBasicType.blueprints; break;
            case 6: selectedBasicType = ResourceBasicType.turds; break;
        }

        teamAmountOwnedLabel.text = "";
        chooseResBox.gameObject.SetActive(true);

        List<ResourceType> l = CustomFunctions.GetResourceTypeList(selectedBasicType);

        int index = 0;
        for (; index < maxTier; index++)
        {
            chooseResImages[index].gameObject.SetActive(true);
            chooseResImages[index].sprite = CustomFunctions.GetResourceSprite(l[index]);
        }
        for (; index < chooseResImages.Count(); index++) { chooseResImages[index].gameObject.SetActive(false); }
    }

    public void SetConfirmationToggles()
    {
        // Set without notify so that showing the state does not call ToggleConfirmation and flip
        // it.
        slurryToggle.SetIsOnWithoutNotify(GM.player.researchLab.confirmSlurry);
        fundingToggle.SetIsOnWithoutNotify(GM.player.researchLab.confirmFunding);
        reservesToggle.SetIsOnWithoutNotify(GM.player.researchLab.confirmReserves);
    }

    public Sprite SetUpgrade4Icon(int upgradeLevel)
    {
        Sprite s;

        // Levels 0 to 5 map to wood, ore, gems, ooze, runestones and prints; level 6 and above
        // show turds.
        switch (upgradeLevel)
        {
            case 0: s = CustomFunctions.GetResourceSprite(ResourceType.wood); break;
            case 1: s = CustomFunctions.GetResourceSprite(ResourceType.ore); break;
            case 2: s = CustomFunctions.GetResourceSprite(ResourceType.gems); break;
            case 3: s = CustomFunctions.GetResourceSprite(ResourceType.ooze); break;
            case 4: s = CustomFunctions.GetResourceSprite(ResourceType.runestones); break;
            case 5: s = CustomFunctions.GetResourceSprite(ResourceType.prints); break;
            default: s = CustomFunctions.GetResourceSprite(ResourceType.turds); break;
        }

        return s;
    }

    public Sprite SetUpgrade5Icon(int upgradeLevel4, int upgradeLevel5)
    {
        Sprite s;
        ResourceType rT;

        // The upgrade 4 level picks the basic type, in the same order as SetUpgrade4Icon, and the
        // upgrade 5 level picks the tier within it.
        switch (upgradeLevel4)
        {
            case 0: rT = CustomFunctions.GetResourceTypeTier(ResourceBasicType.wood, upgradeLevel5); break;
            case 1: rT = CustomFunctions.GetResourceTypeTier(ResourceBasicType.ore, upgradeLevel5); break;
            case 2: rT = CustomFunctions.GetResourceTypeTier(ResourceBasicType.gems, upgradeLevel5); break;
            case 3: rT = CustomFunctions.GetResourceTypeTier(ResourceBasicType.ooze, upgradeLevel5); break;
            case 4: rT = CustomFunctions.GetResourceTypeTier(ResourceBasicType.runestones, upgradeLevel5); break;
            case 5: rT = CustomFunctions.GetResourceTypeTier(ResourceBasicType.blueprints, upgradeLevel5); break;
            default: rT = CustomFunctions.GetResourceTypeTier(ResourceBasicType.turds, upgradeLevel5); break;
        }
        s = CustomFunctions.GetResourceSprite(rT);
        return s;
    }

    public void ShowAvailableResearchPanel()
    {
        CustomFunctions.ShowObject(availableResearchPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // Direction 0 keeps the current page while recomputing the page text and filling the
        // slots.
        ChangeAvailableResPage(0);

        Hint h = GM.player.GetHint(48);
        if (h.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 80, -70, "Hover over the clock icon to see how long a project will take based on the team's research speed.  Choose a project and click 'Select'.", "Look\nHere", 0);
            h.CompleteHint();
        }
    }

    public void ShowConfirmationPanel()
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        // Fills the image and question for the pending confirmMode. The amounts shown are entered
        // unit counts, not converted values.
        switch (confirmMode)
        {
            case "funding":
                confirmationImage.sprite = Resources.Load<Sprite>("Icons/Bonuses/researchFundingCap");
                Resource r1 = new Resource(selectedFundingMullet, 0);
                confirmationText.text = "Are you certain you wish to convert " + DisplayConversions.Display_KMBT(enteredFundingAmount) + " " + r1.DisplayName() + " into reseach funding?";
                break;

            case "reserves":
                confirmationImage.sprite = Resources.Load<Sprite>("Icons/UI/research/reserves");
                Resource r2 = new Resource(selectedReservesResType, 0);
                confirmationText.text = "Are you certain you wish to convert " + DisplayConversions.Display_KMBT(resAmountToLoadReservesEntered) + " " + r2.DisplayName() + " into slurry reserves?";
                break;

            case "slurry":
                confirmationImage.sprite = Resources.Load<Sprite>("Icons/UI/research/slurry");
                Resource r = new Resource(selectedResType, 0);
                confirmationText.text = "Are you certain you wish to convert " + DisplayConversions.Display_KMBT(resAmountToLoadEntered) + " " + r.DisplayName() + " into slurry?";
                break;
        }
    }

    public void ShowFeatureOverlayPanel()
    {
        // Toggles the overlay. Opening recalculates the reserves and funding caps before showing
        // them, lists the research party's size and effect, and shows the reserves controls only
        // once purchase 82 is owned.
        if (overlayOpen == true) //Turn off
        {
            CustomFunctions.HideObject(featureOverlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            overlayOpen = false;
            GM.headerMgr.EndSpecialRotation();
        }
        else //Turn On
        {
            CustomFunctions.ShowObject(featureOverlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            overlayOpen = true;
            UpdateOverlayBonusText();
            SetConfirmationToggles();
            UpdateSolventText();
            GM.player.researchLab.CalculateReservesCap(GM);
            assignedHeroesText.text = researchParty.GetPartySize().ToString();
            heroesEffectText.text = DisplayConversions.Xmult(researchParty.CalculatePartyEffect(), 1);
            GM.player.researchLab.CalculateFundingCap(GM);
            fundingCapText.text = DisplayConversions.Display_KMBT(GM.player.researchLab.fundingCap);

            if (GM.player.GetPurchase(82).purchased > 0)
            {
                reservesBox.gameObject.SetActive(true);
                purchaseReservesBox.gameObject.SetActive(false);

                reservesText.text = DisplayConversions.Production(GM.player.researchLab.reserves, TimePerSettings.none) + " / " + DisplayConversions.Production(GM.player.researchLab.reservesCap, TimePerSettings.none);

                // Basic-type buttons are shown up to the lab's lowest basic type value; the rest
                // are hidden.
                int maxTier = GM.player.researchLab.GetLowestBasicType();

                int index = 0;
                for (index = 0; index < maxTier; index++)
                {
                    chooseResTypeReservesImages[index].gameObject.SetActive(true);
                }
                for (; index < chooseResTypeImages.Count(); index++) { chooseResTypeReservesImages[index].gameObject.SetActive(false); }

                chooseResReservesBox.gameObject.SetActive(false);

                // The reserves input resets to 1 and stays hidden until a tier is chosen.
                loadResourceAmountReservesInput.SetTextWithoutNotify("1");
                inputAmountReservesBox.gameObject.SetActive(false);
            }
            else
            {
                reservesBox.gameObject.SetActive(false);
                purchaseReservesBox.gameObject.SetActive(true);
            }

            GM.headerMgr.InitiateSpecialRotation(0);
            // Both amount boxes are prefilled with the largest amount the caps and holdings allow.
            ChangeAmountToLoadReservesButton(99);
            ChangeMulletAmountToLoadButton(99);
        }
    }

    public void ShowMaxedResearchPanel()
    {
        CustomFunctions.ShowObject(maxedResearchPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        ChangeMaxResPage(0);
    }

    public void ShowResearchDetailsPanel(Research research)
    {
        CustomFunctions.ShowObject(detailsPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        showDetailsOpen = true;
        selectedResearch = research;

        ResearchData d = ResearchDB.GetResearchData(selectedResearch.id);

        // Start is offered only for projects below max level that no team holds. A held project
        // shows its one-based team slot instead, and a maxed one shows neither.
        if (selectedResearch.level >= d.maxLevel)
        {
            startStopButton.gameObject.SetActive(false);
            detailsSlotBox.SetActive(false);
        }
        else if (selectedResearch.slot >= 0)
        {
            startStopButton.gameObject.SetActive(false);
            detailsSlotBox.SetActive(true);
            detailsSlotText.text = (selectedResearch.slot + 1).ToString("n0");
        }
        else
        {
            startStopButton.gameObject.SetActive(true);
            detailsSlotBox.SetActive(false);
        }
        // Unlock-type projects grant no numeric bonus, so the bonus box and the
        // additive/multiplicative box are hidden.
        if (d.bonusType == GlobalModTypes.unlock)
        {
            addOrMultBox.SetActive(false);
            detailsBonusBox.SetActive(false);
        }
        else
        {
            addOrMultBox.SetActive(true);
            detailsBonusBox.SetActive(true);
        }

        detailsResearchImage.sprite = d.icon;
        detailsName.text = d.name;
        detailsDesc.text = d.desc;
        detailsLevelText.text = selectedResearch.level.ToString() + "/" + d.maxLevel.ToString();
        detailsEffectDesc.text = d.bonus;

        if (d.modType == ModType.flat)
        {
            addOrMultImage.sprite = addSprite;
            addOrMultText.text = "Additive";
        }
        else
        {
            addOrMultImage.sprite = multSprite;
            addOrMultText.text = "Multiplicative";
        }

        detailsBonusText.text = selectedResearch.GenerateBonusDisplayString(GM);

        if (selectedResearch.level >= d.maxLevel)
        {
            detailsProgressBar.gameObject.SetActive(false);
        }
        else
        {
            detailsProgressBar.gameObject.SetActive(true);
            // Progress is effort done, which is required minus left. With 1,000 required and 250
            // left, the bar sits at 750 of 1,000.
            CustomFunctions.SetExpBar(detailsProgressBar, 0, selectedResearch.effortRequired, selectedResearch.effortRequired - selectedResearch.effortRequiredLeft);
        }

        Hint h = GM.player.GetHint(49);
        if (h.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 80, -70, "Everything you could want to know about a project is shown on this project details screen.", "Look\nHere", 188);
            h.CompleteHint();
        }
    }

    public void ShowTeamDetailsPanel(ResearchTeam team)
    {
        // The given team becomes selectedTeam for every other handler. Most team actions call this
        // method again to refresh the whole panel.
        selectedTeam = team;
        teamDetailsOpen = true;
        CustomFunctions.ShowObject(teamPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        teamNameText.text = "Team " + selectedTeam.GetTeamDisplayName();
        teamLevelText.text = selectedTeam.level.ToString("n0");
        teamExpBarText.text = selectedTeam.exp.ToString() + "/" + selectedTeam.expNext.ToString();
        CustomFunctions.SetExpBar(teamExpSlider, selectedTeam.expLast, selectedTeam.expNext, selectedTeam.exp);
        teamWorkersText.text = selectedTeam.assignedWorkers.ToString("n0");

        // Direction 0 refreshes the funding tier texts and the overall drain without rebuilding
        // this panel.
        ChangeFundingTier(0);
        // Upgrades 0 to 6 show their level. Values are formatted by kind: 0 is the pool cap, 1 a
        // count, 2 the max funding tier shown one-based, 3 and 6 multipliers, and 5 a tier. Index
        // 4 is filled after the loop.
        for (int i = 0; i < 7; i++)
        {
            teamUpgLvlText[i].text = selectedTeam.upgradeLevels[i].ToString("n0");
            switch (i)
            {
                case 0:
                    teamUpgValueText[i].text = DisplayConversions.Display_KMBT(selectedTeam.GetPoolCap());
                    break;

                case 1:
                    teamUpgValueText[i].text = (selectedTeam.GetUpgradeValue(i)).ToString("n0");
                    break;

                case 2:
                    teamUpgValueText[i].text = (selectedTeam.GetUpgradeValue(i) + 1).ToString("n0");
                    break;

                case 3:
                case 6:
                    teamUpgValueText[i].text = DisplayConversions.Xmult(selectedTeam.GetUpgradeValue(i), 2);
                    break;

                case 5:
                    teamUpgValueText[i].text = "Tier " + (selectedTeam.GetUpgradeValue(i)).ToString("n0");
                    break;
            }
        }
        // Upgrade 7's value is shown as its reciprocal multiplier, so a value of 0.8 is displayed
        // as 1.25 times.
        teamUpgValueText[7].text = DisplayConversions.Xmult(1 / selectedTeam.GetUpgradeValue(7), 2);

        int maxType = System.Convert.ToInt32(selectedTeam.GetUpgradeValue(4));

        // Upgrade 4's value counts the unlocked basic types, from 1 for logs to 7 for turds, and
        // the highest one is named.
        switch (maxType)
        {
            case 1: teamUpgValueText[4].text = "Logs"; break;
            case 2: teamUpgValueText[4].text = "Ore"; break;
            case 3: teamUpgValueText[4].text = "Gems"; break;
            case 4: teamUpgValueText[4].text = "Ooze"; break;
            case 5: teamUpgValueText[4].text = "Runestones"; break;
            case 6: teamUpgValueText[4].text = "Prints"; break;
            case 7: teamUpgValueText[4].text = "Turds"; break;
        }

        int currentPoints = selectedTeam.DetermineAvailablePoints(GM);
        availablePointsText.text = currentPoints.ToString("n0");

        // Each upgrade button is enabled only when the available points cover its cost.
        for (int j = 0; j < teamUpgCost.Count(); j++)
        {
            teamUpgCost[j].text = selectedTeam.GetUpgradeCost(j).ToString("n0");
            if (currentPoints >= selectedTeam.GetUpgradeCost(j))
            {
                teamUpgButton[j].interactable = true;
            }
            else
            {
                teamUpgButton[j].interactable = false;
            }
        }

        // Upgrades 1, 4 and 5 cap at values 8, 7 and 6. At the cap, the button is hidden and its
        // cost blanked.
        if (selectedTeam.GetUpgradeValue(1) >= 8)
        {
            teamUpgButton[1].gameObject.SetActive(false);
            teamUpgCost[1].text = "";
        }
        else
        {
            teamUpgButton[1].gameObject.SetActive(true);
        }

        if (selectedTeam.GetUpgradeValue(4) >= 7)
        {
            teamUpgButton[4].gameObject.SetActive(false);
            teamUpgCost[4].text = "";
        }
        else
        {
            teamUpgButton[4].gameObject.SetActive(true);
        }

        teamUpgrade4Image.sprite = SetUpgrade4Icon(selectedTeam.upgradeLevels[4]);

        if (selectedTeam.GetUpgradeValue(5) >= 6)
        {
            teamUpgButton[5].gameObject.SetActive(false);
            teamUpgCost[5].text = "";
        }
        else
        {
            teamUpgButton[5].gameObject.SetActive(true);
        }

        teamUpgrade5Image.sprite = SetUpgrade5Icon(selectedTeam.upgradeLevels[4], selectedTeam.upgradeLevels[5]);

        // Reset is allowed only when the player holds the mullets5 cost and the team has bought at
        // least one upgrade.
        double resetCost = selectedTeam.CalcResetCost();
        resetUpgBtnText.text = resetCost.ToString("n0");

        if (resetCost > GM.player.GetResource(ResourceType.mullets5).amount)
        {
            resetUpgradesBtn.interactable = false;
        }
        else if (selectedTeam.GetTotalNumberOfUpgrades() <= 0)
        {
            resetUpgradesBtn.interactable = false;
        }
        else
        {
            resetUpgradesBtn.interactable = true;
        }

        // researchID 0 means no project. The panel shows a cleared icon and a Choose Project
        // button.
        if (selectedTeam.researchID == 0)
        {
            teamCurrentResearchImage.color = Color.clear;
            teamCurrentResearchNameText.text = "No Current Project";
            changeResearchBtnText.text = "Choose Project";
            durationRemainingText.text = "N/A";
        }
        else
        {
            teamCurrentResearchImage.color = Color.white;
            teamCurrentResearchImage.sprite = selectedTeam.research.data.icon;
            teamCurrentResearchNameText.text = selectedTeam.research.data.name;
            changeResearchBtnText.text = "Change Project";
            //Get the remaining time
            selectedTeam.AdvanceResearch(0.1f, false);
            // Remaining time is effort left over effort per second. Zero effort shows Infinity
            // instead of dividing.
            if (selectedTeam.effortPerSec > 0)
            {
                durationRemainingText.text = "~" + DisplayConversions.FormatTime_D_H_M_S((float)selectedTeam.research.effortRequiredLeft / (float)selectedTeam.effortPerSec);
            }
            else
            {
                durationRemainingText.text = "Infinity";
            }
        }

        // Cached in the field for the per-second pool refresh. For example, 0.1 per second is
        // shown as 360 / Hr.
        drainPerSec = selectedTeam.GetDrainPerSecond();
        float drainPerHour = drainPerSec * 3600;

        // An empty pool 0 is shown as zero drain.
        if (selectedTeam.resourcePools[0].amount <= 0)
        {
            resPoolPerTimeText.text = "0 / Hr";
        }
        else
        {
            resPoolPerTimeText.text = DisplayConversions.Display_KMBT(drainPerHour) + " / Hr";
        }
        UpdateTeamDetailsSlurryPools();

        chooseResBox.gameObject.SetActive(false);
        inputAmountBox.gameObject.SetActive(false);
        loadResourceAmountInput.SetTextWithoutNotify("1");

        UpdateAutomation();

        // The same basic-type count decides how many resource type buttons are offered for
        // loading.
        maxType = System.Convert.ToInt32(selectedTeam.GetUpgradeValue(4));
        int index = 0;
        for (index = 0; index < maxType; index++)
        {
            chooseResTypeImages[index].gameObject.SetActive(true);
        }
        for (; index < chooseResTypeImages.Count(); index++) { chooseResTypeImages[index].gameObject.SetActive(false); }
        Hint h = GM.player.GetHint(512);
        if (h.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.upLeft, -263, 12, "This is the team name, level, and exp.  Teams gain upgrade points when they level up and they gain exp by conducting research.", "Look\nHere", 184);
            h.CompleteHint();
        }
    }

    public void StartThisResearch()
    {
        // A previous project is released to slot -1 so it returns to the available list; the new
        // project then takes the team's slot.
        if (selectedTeam.research != null)
        {
            if (selectedTeam.research.id != 0)
            {
                selectedTeam.research.slot = -1;
            }
        }
        selectedTeam.StartResearch(selectedResearch);
        selectedResearch.slot = selectedTeam.slot;
        currentResearchSlots[selectedTeam.slot].LoadResearch(selectedResearch);
        // Reloads all slots and recounts available projects, so the count drops by the project now
        // assigned.
        SetupOnStartup();
        CloseDetailsPanel();
        CloseAvailableResearchPanel();
        ShowTeamDetailsPanel(selectedTeam);
        // The short advance runs before ActivateTab, which reads the team's effort per second to
        // decide whether the slot wiggles.
        selectedTeam.AdvanceResearch(0.1f, false);
        ActivateTab();
    }

    public void ToggleConfirmation(int which)
    {
        // Codes 0, 1 and 2 flip the slurry, funding and reserves confirmation flags.
        switch (which)
        {
            case 0: GM.player.researchLab.confirmSlurry = !GM.player.researchLab.confirmSlurry; break;
            case 1: GM.player.researchLab.confirmFunding = !GM.player.researchLab.confirmFunding; break;
            case 2: GM.player.researchLab.confirmReserves = !GM.player.researchLab.confirmReserves; break;
        }
        SetConfirmationToggles();
    }

    public void TrackSlurryConsumption(float amount)
    {
        // The running total becomes relic charge and is cleared on the next slow tick.
        trackedSlurryAmount += amount;
    }

    public void UpdateAutomation()
    {
        // Auto-reload and the team reserves readout need purchase 82. The button for the team's
        // current setting is disabled to mark it as chosen.
        if (GM.player.GetPurchase(82).purchased > 0)
        {
            autoReloadBox.gameObject.SetActive(true);
            teamReservesBox.gameObject.SetActive(true);
            teamReservesText.text = DisplayConversions.Production(GM.player.researchLab.reserves, TimePerSettings.none) + " / " + DisplayConversions.Production(GM.player.researchLab.reservesCap, TimePerSettings.none);
            foreach (Button b in reloadToggles) { b.interactable = true; }

            switch (selectedTeam.autoReload)
            {
                case 0: reloadToggles[0].interactable = false; break;
                case 25: reloadToggles[1].interactable = false; break;
                case 50: reloadToggles[2].interactable = false; break;
                case 100: reloadToggles[3].interactable = false; break;
            }
        }
        else
        {
            autoReloadBox.gameObject.SetActive(false);
            teamReservesBox.gameObject.SetActive(false);
        }
    }

    public void UpdateAvailableResearches()
    {
        // Sorts the lab's shared project list in place by effort required, which also sets the
        // order UpdateMaxedResearches walks. Slots are then filled with the current page's
        // available projects.
        GM.player.researchLab.projects = GM.player.researchLab.projects.OrderBy(res => res.effortRequired).ToList();
        int slotIndex = 0, resIndex = 0;

        foreach (Research r in GM.player.researchLab.projects)
        {
            if (r.slot == -1)
            {
                r.GetData();
                if (r.data != null)
                {
                    if (r.level < r.data.maxLevel)
                    {
                        resIndex += 1;
                        // resIndex numbers qualifying projects from 1, and those up to page times
                        // slots belong to earlier pages. With 25 slots on page index 1, projects
                        // 26 to 50 are loaded.
                        if (resIndex > (curPageAvailResearch * availableResearchSlots.Length))
                        {
                            //Load it into the slot
                            CustomFunctions.ShowObject(availableResearchSlots[slotIndex].gameObject, 0f, false);
                            availableResearchSlots[slotIndex].LoadResearch(r);
                            slotIndex += 1;
                            // Loading stops after 25 slots.
                            if (slotIndex >= 25) { break; }
                        }
                    }
                }
            }
        }

        //Clear all unused slots
        while (slotIndex < availableResearchSlots.Length)
        {
            // Leftover slots are cleared and hidden so a short last page shows no old entries.
            availableResearchSlots[slotIndex].ClearResearch();
            CustomFunctions.HideObject(availableResearchSlots[slotIndex].gameObject, 0f, false);
            slotIndex += 1;
        }
    }

    public void UpdateCurrentResearch(float duration)
    {
        // For each team slot, the pools are refreshed first. The slot is then cleared if there is
        // no research or its id is 0 or below; otherwise the project advances by duration and the
        // team display is redrawn.
        foreach (ResearchSlot s in currentResearchSlots)
        {
            if (s.GetTeam() != null)
            {
                s.UpdateResourcePools();
                if (s.GetTeam().research == null)
                {
                    s.ClearResearch();
                }
                else if (s.GetTeam().research.id <= 0)
                {
                    s.ClearResearch();
                }
                else
                {
                    s.GetTeam().AdvanceResearch(duration, false);
                    s.UpdateTeamDisplay();
                }
            }
        }
    }

    public void UpdateFeatureXP()
    {
        researchXpBar.value = researchFeature.GetXpPercentage();
        researchXpText.text = researchFeature.GetXpString();
        researchLevelText.text = researchFeature.level.ToString("n0");
    }

    public void UpdateMaxedResearches()
    {
        // Same paging as UpdateAvailableResearches, over projects at or above max level whatever
        // their slot. They follow the order from the last sort.
        int slotIndex = 0, resIndex = 0;

        foreach (Research r in GM.player.researchLab.projects)
        {
            r.GetData();
            if (r.data != null)
            {
                if (r.level >= r.data.maxLevel)
                {
                    resIndex += 1;
                    if (resIndex > (curPageMaxResearch * maxResearchSlots.Length))
                    {
                        //Load it into the slot
                        CustomFunctions.ShowObject(maxResearchSlots[slotIndex].gameObject, 0f, false);
                        maxResearchSlots[slotIndex].LoadResearch(r);
                        slotIndex += 1;
                        if (slotIndex >= maxResearchSlots.Length) { break; }
                    }
                }
            }
        }

        //Clear all unused slots
        while (slotIndex < maxResearchSlots.Length)
        {
            maxResearchSlots[slotIndex].ClearResearch();
            CustomFunctions.HideObject(maxResearchSlots[slotIndex].gameObject, 0f, false);
            slotIndex += 1;
        }
    }

    public void UpdateBonuses()
    {
        // Builds the multipliers. Speed combines the global speed mod, the speed building upgrade,
        // party effect and talent 7051. Efficiency combines its mod, its building upgrade, party
        // effect and talent 7054. A building upgrade at level 0 counts as 1.
        researchParty.CalculatePartyEffect();

        // Talent 7051 from the research party and from all heroes is added together, with 1 taken
        // off so the base is not counted twice.
        float partyBonus = (float)GM.player.TalentBonusRollUp(researchParty.heroes, 7051, 0);
        partyBonus += (float)GM.player.TalentBonusRollUp(GM.player.heroes, 7051, 1) - 1f;
        float efficiencyUpgradeBonus = 1;
        float speedUpgradeBonus = 1;
        float poolCapUpgradeBonus = 1;
        if (efficiencyUpgrade.level > 0) { efficiencyUpgradeBonus = (float)efficiencyUpgrade.effectAmount; }
        if (speedUpgrade.level > 0) { speedUpgradeBonus = (float)speedUpgrade.effectAmount; }
        if (poolCapUpgrade.level > 0) { poolCapUpgradeBonus = (float)poolCapUpgrade.effectAmount; }
        researchSpeedBonus = (float)GM.GetGlobalModValue(GlobalModTypes.researchSpeed, true, ModType.mult) * speedUpgradeBonus * (float)researchParty.partyEffect * partyBonus;
        float partyEffBonus = (float)GM.player.TalentBonusRollUp(GM.player.heroes, 7054, 0);
        researchEffBonus = (float)GM.GetGlobalModValue(GlobalModTypes.researchEfficiency, true, ModType.mult) * efficiencyUpgradeBonus * (float)researchParty.partyEffect * partyEffBonus;

        researchPoolCapBonus = (float)GM.GetGlobalModValue(GlobalModTypes.researchPoolCap, true, ModType.mult) * poolCapUpgradeBonus;

        researchPowerBonus = GM.GetGlobalModValue(GlobalModTypes.researchPower, true, ModType.mult);
        if (powerUpgrade.level > 0)
        {
            researchPowerBonus *= powerUpgrade.effectAmount;
        }
        // Speed and efficiency are each cut by a tenth of the other's excess over 1, with
        // efficiency using the already reduced speed. Example: speed 2 and efficiency 1.5 become
        // 1.95 and 1.405.
        researchSpeedBonus -= (researchEffBonus - 1) * 0.1f;
        researchEffBonus -= (researchSpeedBonus - 1) * 0.1f;
        // The funding cap grows 6% per feature level on top of its global mod, so level 10 gives
        // about 1.79 times.
        researchFundingCapBonus = (double)GM.GetGlobalModValue(GlobalModTypes.researchFundingCap, true, ModType.mult) * System.Math.Pow(1.06, researchFeature.level);
        float partyFundingEffBonus = (float)GM.player.TalentBonusRollUp(GM.player.heroes, 7031, 0);
        researchFundingEffBonus = GM.GetGlobalModValue(GlobalModTypes.researchFundingEff, true, ModType.mult) * partyFundingEffBonus;

        // A flat mod, read with ModType.flat and converted to a whole number of points.
        resTeamPointsMod = System.Convert.ToInt32(GM.GetGlobalModValue(GlobalModTypes.researchTeamUpgPoints, true, ModType.flat));
        researchReservesCapBonus = (float)GM.GetGlobalModValue(GlobalModTypes.researchReservesCap, true, ModType.mult);
    }

    /// <summary>
    /// Sums the per-second funding cost of teams with a project, shows it per hour, and returns how
    /// many seconds current funding lasts. With no drain it returns -1 and blanks the text.
    /// Example: 7,200 funds at 2 per second shows 7,200 / Hr and lasts 3,600 seconds.
    /// </summary>
    public double UpdateOverallFundingDrain()
    {
        double totalFundingDrainPerSec = 0;
        foreach (ResearchTeam t in GM.player.researchLab.researchTeams)
        {
            if (t.researchID > 0)
            {
                totalFundingDrainPerSec += t.GetFundingCost(1);
            }
        }
        fundingPerTimeText.text = DisplayConversions.Display_KMBT(totalFundingDrainPerSec * 3600) + " / Hr";
        if (totalFundingDrainPerSec <= 0)
        {
            fundingLastText.text = "";
            return -1;
        }
        else
        {
            double secsLast = GM.player.researchLab.funding / totalFundingDrainPerSec;
            fundingLastText.text = DisplayConversions.FormatTime_D_H_M_S((float)secsLast, 2);
            return secsLast;
        }
    }

    public void UpdateOverlayBonusText()
    {
        // Eight lines in fixed order: speed, efficiency, power, funding cap, funding efficiency,
        // pool cap, team points and reserves cap.
        overlayBonusesText.text = DisplayConversions.Xmult(researchSpeedBonus, 2) + "\n" +
            DisplayConversions.Xmult(researchEffBonus, 2) + "\n" +
            DisplayConversions.Xmult(researchPowerBonus, 2) + "\n" +
            DisplayConversions.Xmult(researchFundingCapBonus, 2) + "\n" +
            DisplayConversions.Xmult(researchFundingEffBonus, 2) + "\n" +
            DisplayConversions.Xmult(researchPoolCapBonus, 2) + "\n" +
            resTeamPointsMod.ToString() + "\n" +
            DisplayConversions.Xmult(researchReservesCapBonus, 2) + "\n";
    }

    public void UpdateSolventText()
    {
        // Shows the funding needed to keep current teams running for 12, 24 and 48 hours. For
        // example, 0.5 per second gives 21,600, 43,200 and 86,400.
        double totalFundingDrainPerSec = 0;
        foreach (ResearchTeam t in GM.player.researchLab.researchTeams)
        {
            if (t.researchID > 0)
            {
                totalFundingDrainPerSec += t.GetFundingCost(1);
            }
        }

        if (totalFundingDrainPerSec <= 0)
        {
            solventText.text = "None!\nNone!\nNone!";
        }
        else
        {
            solventText.text = DisplayConversions.Display_KMBT(totalFundingDrainPerSec * (12 * 60 * 60)) + "\n";
            solventText.text += DisplayConversions.Display_KMBT(totalFundingDrainPerSec * (24 * 60 * 60)) + "\n";
            solventText.text += DisplayConversions.Display_KMBT(totalFundingDrainPerSec * (48 * 60 * 60)) + "\n";
        }
    }

    public void UpdateTeamDetailsSlurryPools()
    {
        // One slider and label per pool, as a fraction of the shared pool cap, with unused rows
        // hidden. The last line estimates how long pool 0 lasts at the cached drainPerSec.
        int index = 0;
        float maxSpace = selectedTeam.GetPoolCap();
        foreach (ResourcePool p in selectedTeam.resourcePools)
        {
            slurryItem[index].gameObject.SetActive(true);
            resPoolSlider[index].value = p.amount / maxSpace;
            resPoolAmountText[index].text = DisplayConversions.Display_KMBT(p.amount) + "/" + DisplayConversions.Display_KMBT(maxSpace);
            index += 1;
        }
        for(; index < slurryItem.Count(); index++)
        {
            slurryItem[index].gameObject.SetActive(false);
        }
        resPoolDurationText.text = DisplayConversions.FormatTime_D_H_M_S(selectedTeam.resourcePools[0].amount / drainPerSec, 2);
    }

    public void UpgradeTeam(int whichUpgrade)
    {
        // Applies the upgrade and refreshes the icons if the resource type or tier upgrade
        // changed. It then updates each team slot's upgrade display and rechecks alerts, since
        // points were spent.
        selectedTeam.Upgrade(whichUpgrade);

        if (whichUpgrade == 4)
        {
            teamUpgrade4Image.sprite = SetUpgrade4Icon(selectedTeam.upgradeLevels[4]);
        }
        else if (whichUpgrade == 5)
        {
            teamUpgrade5Image.sprite = SetUpgrade5Icon(selectedTeam.upgradeLevels[4], selectedTeam.upgradeLevels[5]);
        }

        foreach (ResearchSlot r in currentResearchSlots)
        {
            if (r.GetTeam() != null)
            {
                r.UpdateUpgradeLevels();
            }
        }
        CheckForResearchAlerts();
    }

    public void WorkerAddToTeam()
    {
        // A worker is added only when the fortress has one free. Either way, the counts in the
        // panel, slot, header and building slot are refreshed and the panel is rebuilt.
        if (GM.player.fortress.GetAvailableWorkers(GM) > 0)
        {
            selectedTeam.assignedWorkers += 1;
        }
        teamWorkersText.text = selectedTeam.assignedWorkers.ToString("n0");
        currentResearchSlots[selectedTeam.slot].UpdateWorkerAmount();
        GM.headerMgr.UpdateWorkerHeaderText();
        GM.fortressMgr.GetBuildingSlot(researchBuilding.id).UpdateWorkers();
        ShowTeamDetailsPanel(selectedTeam);
    }

    public void WorkerRemoveFromTeam()
    {
        // The count never drops below zero, and the same displays as WorkerAddToTeam are
        // refreshed.
        if (selectedTeam.assignedWorkers > 0)
        {
            selectedTeam.assignedWorkers -= 1;
        }
        teamWorkersText.text = selectedTeam.assignedWorkers.ToString("n0");
        currentResearchSlots[selectedTeam.slot].UpdateWorkerAmount();
        GM.headerMgr.UpdateWorkerHeaderText();
        GM.fortressMgr.GetBuildingSlot(researchBuilding.id).UpdateWorkers();
        ShowTeamDetailsPanel(selectedTeam);
    }
}
