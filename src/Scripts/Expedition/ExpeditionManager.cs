/*
 * Runs the expedition feature. A one-second tick advances every team's expedition, ages and
 * replaces the offered expeditions, counts down the rejection timer and slowly raises the offered
 * success chances. A thirty-second tick refreshes the cached bonus multipliers and redraws the
 * team slots. Player state lives in GM.player.expeditions, while this class holds UI references,
 * the current selections and the cached multipliers. The UI handlers chain through those
 * selections: ShowAvailableExpeditions sets selectedTeam, ShowExpeditionDetails reads it and sets
 * selectedExpedition, and UndertakeExpedition or RejectExpedition use both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ExpeditionManager : MonoBehaviour
{
    public GameManager GM;
    public GameFeature expedFeature;
    public Party expedParty;

    /// <summary>
    /// Game time builds up here only while GM.gameIsRunning. Once it reaches tickPeriod, the whole
    /// amount (for example 1.02 s, not exactly 1) is passed to the teams and timers, then reset to
    /// zero.
    /// </summary>
    private float tickTime;
    /// <summary>
    /// SetupOnStartup zeroes this, so the first slow refresh comes a full slowTickPeriod after
    /// startup.
    /// </summary>
    public float slowTickTime;
    private readonly float tickPeriod = 1f;
    private readonly float slowTickPeriod = 30f;

    [Header("Header Stuff")]
    public Slider expedXpBar;
    public TMP_Text expedXpText;
    public TMP_Text expedLevelText;
    public TMP_Text rejectionsText;

    [Header("Teams")]
    public Transform teamContainer;
    public ExpeditionSlot[] teamSlots;
    public ExpeditionSlot selectedSlot;
    /// <summary>
    /// ShowAvailableExpeditions and ShowExpeditionTeamDetails set selectedTeam. The detail,
    /// undertake, reject, upgrade, reset and worker handlers all act on whichever team was picked
    /// last.
    /// </summary>
    public ExpeditionTeam selectedTeam;
    public GameObject confirmPanel;

    [Header("Available Expeditions")]
    public GameObject availablePanel;
    public Transform availableContainer;
    public ExpeditionSlot[] availableSlots;

    [Header("Expedition Details")]
    public GameObject detailsPanel;
    public Expedition selectedExpedition;
    public Image detailsTypeImage;
    public TMP_Text detailsNameText;
    public TMP_Text detailsDescText;
    public TMP_Text detailsInfoText;
    public Transform costBoxContainer;
    public CostBoxSimple[] detailsCostBoxes;
    public Button undertakeButton;

    [Header("Team Details")]
    public GameObject teamPanel;
    public TMP_Text teamNameText;
    public TMP_Text teamLevelText;
    public TMP_Text teamPointsText;
    public TMP_Text teamStatsText;
    public TMP_Text teamWorkersText;

    [Header("Rewards")]
    public GameObject rewardsPanel;
    public TMP_Text rewardsText;
    public Image resultsTipImage;
    public Transform rewardContainer;
    public InventorySlot[] rewardSlots;

    [Header("Metrics")]
    public Transform typeBoxContainer;
    public ExpedTypeBox[] typeBoxes;
    public TMP_Text metricsText;
    /// <summary>
    /// LoadMetrics zeroes both counts on every call, while trackedDistance is never reset here.
    /// </summary>
    public int successCount;
    public int failCount;
    public double trackedDistance;

    [Header("Bonuses")]
    public double expedCostMult = 1;
    public double expedSpeedMult = 1;
    public double expedSuccessMult = 1;
    public double expedDistanceMult = 1;
    public double expedRarityMult = 1;
    public double expedRewardMult = 1;
    public float expedRejectTime = 1;
    public int expedTeamUpgPoints;

    private void Awake()
    {
        // GetComponentsInChildren with no argument skips inactive objects, so these children must
        // be active when Awake runs. The arrays follow hierarchy order, which lets slot i pair
        // with team or offer i.
        teamSlots = teamContainer.GetComponentsInChildren<ExpeditionSlot>();
        availableSlots = availableContainer.GetComponentsInChildren<ExpeditionSlot>();
        detailsCostBoxes = costBoxContainer.GetComponentsInChildren<CostBoxSimple>();
        rewardSlots = rewardContainer.GetComponentsInChildren<InventorySlot>();
        typeBoxes = typeBoxContainer.GetComponentsInChildren<ExpedTypeBox>();
        // The image gets a random numeric name so that the name can serve as its key in
        // GM.tooltipPopup.tooltips, which UpdateResultsTooltip writes.
        resultsTipImage.name = CustomFunctions.GetRandomNumber(1000, 1000000).ToString();
    }

    public void SetupOnStartup()
    {
        // UpdateBonuses must come first because it assigns expedFeature and expedParty, which
        // UpdateFeatureXP reads and which Update checks before ticking.
        UpdateBonuses();
        GM.player.expeditions.ConfirmExpeditionValues(GM);
        FillAvailableExpeditions();
        LoadTeamSlots();
        LoadMetrics();
        UpdateFeatureXP();
        rejectionsText.text = GM.player.expeditions.expedRejections.ToString("n0");
        slowTickTime = 0;
    }

    private void Update()
    {
        // Until the feature is unlocked nothing advances, timers included.
        if (expedFeature == null || !expedFeature.unlocked)
            return;

        // Time accumulates only while the game runs, so a pause freezes expeditions, expirations
        // and the rejection timer together.
        if (GM.gameIsRunning)
        {
            tickTime += Time.deltaTime;
            slowTickTime += Time.deltaTime;
        }

        if (tickTime >= tickPeriod)
        {
            foreach (ExpeditionTeam team in GM.player.expeditions.expeditionTeams)
            {
                // Speed is refreshed before each advance, so the step uses the team's current
                // speed rather than the one from the last tick.
                team.UpdateSpeed(GM);
                team.AdvanceExpedition(tickTime, GM);
            }
            foreach (Expedition ex in GM.player.expeditions.availableExpeditions)
                ex.timeUntilExpiration -= tickTime;
            // For example, an offer with 0.5 s left and tickTime 1.02 drops to -0.52 and is
            // removed. The list is then refilled, and the open panel is redrawn so a removed offer
            // never stays on screen.
            if (GM.player.expeditions.availableExpeditions.RemoveAll(ex => ex.timeUntilExpiration <= 0) > 0)
            {
                FillAvailableExpeditions();
                if (availablePanel.activeSelf)
                    ShowAvailableExpeditions(selectedTeam);
            }
            GM.player.expeditions.DecrementRejectionTimer(tickTime, GM);
            UpdatePassiveSuccessChance(tickTime);
            // Slot redraws happen only while the expedition tab is showing; ActivateTab reloads
            // the slots on return.
            if (GM.currentTab == GM.expeditionGroup)
            {
                foreach (ExpeditionSlot slot in teamSlots)
                    if (slot.expedTeam != null && slot.gameObject.activeSelf)
                        slot.UpdateExpedition();
            }
            tickTime = 0;
        }

        if (slowTickTime >= slowTickPeriod)
        {
            // Every thirty seconds the multipliers are recomputed and the offers topped up. Slot
            // and team-panel redraws again happen only on the expedition tab.
            UpdateBonuses();
            FillAvailableExpeditions();
            if (GM.currentTab == GM.expeditionGroup)
            {
                LoadTeamSlots();
                if (teamPanel.activeSelf && selectedTeam != null)
                    ShowExpeditionTeamDetails(selectedTeam);
            }
            slowTickTime = 0;
        }
    }

    public void ActivateTab()
    {
        // The tab is rebuilt in full because the tick skips slot redraws while it is hidden.
        LoadTeamSlots();
        LoadMetrics();
        UpdateFeatureXP();
        rejectionsText.text = GM.player.expeditions.expedRejections.ToString("n0");
        // Only slots whose team has an expedition start wiggling; DeactivateTab stops every slot.
        foreach (ExpeditionSlot slot in teamSlots)
            if (slot.expedTeam != null && slot.expedTeam.expedition != null)
                slot.StartWiggling(999f);
        BGMcontroller.Instance.SwapMusic(AudioTrack.expedition, GM.player.settings.audioVolume);
    }

    public void DeactivateTab()
    {
        foreach (ExpeditionSlot slot in teamSlots)
            slot.StopWiggling();
        // CloseAll runs after the slots stop, so leaving the tab also hides every panel.
        CloseAll();
    }

    public void CloseAll()
    {
        bool tween = GM.player.settings.IsEnabled(SettingType.leanTween);
        CustomFunctions.HideObject(availablePanel, 0.5f, tween);
        CustomFunctions.HideObject(detailsPanel, 0.5f, tween);
        CustomFunctions.HideObject(teamPanel, 0.5f, tween);
        CustomFunctions.HideObject(rewardsPanel, 0.5f, tween);
        CustomFunctions.HideObject(confirmPanel, 0.5f, tween);
        // selectedTeam is kept, so reopening the list or the team panel uses the last team.
        selectedExpedition = null;
    }

    public void UpdateBonuses()
    {
        expedFeature = GM.player.GetFeature(Feature.expedition);
        expedParty = GM.heroMgr.GetParty(Activities.expedition);
        // The party effect scales speed only; every other multiplier comes straight from the
        // global mods.
        double partyMult = expedParty.CalculatePartyEffect();
        expedCostMult = GM.GetGlobalModValue(GlobalModTypes.expedCost, true, ModType.mult);
        expedSpeedMult = GM.GetGlobalModValue(GlobalModTypes.expedSpeed, true, ModType.mult) * partyMult;
        expedSuccessMult = GM.GetGlobalModValue(GlobalModTypes.expedSuccess, true, ModType.mult);
        expedDistanceMult = GM.GetGlobalModValue(GlobalModTypes.expedMaxDistance, true, ModType.mult);
        expedRarityMult = GM.GetGlobalModValue(GlobalModTypes.expedRarity, true, ModType.mult);
        expedRewardMult = GM.GetGlobalModValue(GlobalModTypes.expedRewards, true, ModType.mult);
        // expedRejectTime grows 0.02 per level, so level 10 gives 1.2. Upgrade points: level 5
        // with a flat bonus of 3 gives 4 + 3 = 7, and level 0 gives just the flat bonus.
        // Convert.ToInt32 rounds the double to nearest, with halves going to even.
        expedRejectTime = 1f + expedFeature.level * 0.02f;
        //a point per feature level beyond the first, plus the flat bonuses
        expedTeamUpgPoints = Math.Max(0, expedFeature.level - 1) + Convert.ToInt32(GM.GetGlobalModValue(GlobalModTypes.expedUpgPoints, true, ModType.flat));
    }

    public bool IsTypeUnlocked(ExpedType type)
    {
        // At level 6, lair, treasure and ruins are open, but craftRecipe (10) and airshipParts
        // (15) are not. The remaining types depend on other features, factions or upgrades.
        // ritualSite checks for a null faction before reading its level. Any type not listed,
        // including any, always counts as unlocked.
        int expedLevel = GM.player.GetFeature(Feature.expedition).level;
        switch (type)
        {
            case ExpedType.lair: return expedLevel >= 2;
            case ExpedType.ruins: return expedLevel >= 6;
            case ExpedType.treasure: return expedLevel >= 4;
            case ExpedType.craftRecipe: return expedLevel >= 10;
            case ExpedType.airshipParts: return expedLevel >= 15;
            case ExpedType.ritualSite: return GM.player.GetFaction(7) != null && GM.player.GetFaction(7).level >= 10;
            case ExpedType.well: return GM.player.blacksmith.GetFeatureUpgrade(301).level > 0;
            case ExpedType.crestQuest: return GM.player.quester.GetQuestUpgrade(520).level > 0;
            case ExpedType.barn: return GM.player.GetFeature(Feature.garden).level >= 4;
            case ExpedType.trollTower: return GM.player.GetFeature(Feature.garden).unlocked;
            case ExpedType.tomb: return GM.player.GetFeature(Feature.library).level >= 5;
            case ExpedType.artifact: return GM.player.GetFeature(Feature.artifacts).unlocked;
            case ExpedType.research: return GM.player.GetFeature(Feature.research).unlocked;
            default: return true;
        }
    }

    public void DeployNewExpeditionTeam()
    {
        List<ExpeditionTeam> teams = GM.player.expeditions.expeditionTeams;
        // A null team list is left alone.
        if (teams == null)
            return;
        // The new team's index is the current count, so indices run 0, 1, 2 in order. A team
        // beyond the last team slot stays in the list, but LoadTeamSlots never shows it.
        teams.Add(new ExpeditionTeam(teams.Count));
        LoadTeamSlots();
    }

    public void GenerateNewAvailableExpedition()
    {
        // Every generated offer uses type any and the current feature level.
        GM.player.expeditions.availableExpeditions.Add(new Expedition(ExpedType.any, GM.player.GetFeature(Feature.expedition).level, GM));
    }

    public void FillAvailableExpeditions()
    {
        // The list is topped up to numAvailableExpeditions; if it is already at or above that
        // number, nothing is added or removed.
        while (GM.player.expeditions.availableExpeditions.Count < GM.player.expeditions.numAvailableExpeditions)
            GenerateNewAvailableExpedition();
    }

    public int GetExpedOnlyCraftReceipe()
    {
        // Returns the first id, in ItemDB.expedOnlyRecipe order, whose crafting is still locked.
        // It returns 0 when all are unlocked or the list is empty.
        foreach (int id in ItemDB.expedOnlyRecipe)
            if (!GM.player.inv.GetItemMetrics(id).craftingUnlocked)
                return id;
        return 0;
    }

    public Expedition GetRandomExpedition()
    {
        List<Expedition> underway = new List<Expedition>();
        // Only expeditions with distance still remaining count, so one that has arrived is never
        // picked; null comes back when none qualify.
        if (GM.player.expeditions.expeditionTeams != null)
            foreach (ExpeditionTeam team in GM.player.expeditions.expeditionTeams)
                if (team.expedition != null && team.expedition.distanceRemaining > 0)
                    underway.Add(team.expedition);
        return underway.Count == 0 ? null : CustomFunctions.GetRandomItemInList(underway);
    }

    public ExpeditionTeam GetTeamThatHasExped(Expedition expedition)
    {
        // List.Find returns null when no team matches. A null argument matches the first team that
        // has no expedition.
        return GM.player.expeditions.expeditionTeams.Find(team => team.expedition == expedition);
    }

    public int GetTotalExpedWorkers()
    {
        int workers = 0;
        // A null team list yields 0.
        if (GM.player.expeditions.expeditionTeams != null)
            foreach (ExpeditionTeam team in GM.player.expeditions.expeditionTeams)
                workers += team.assignedWorkers;
        return workers;
    }

    public void LoadTeamSlots()
    {
        List<ExpeditionTeam> teams = GM.player.expeditions.expeditionTeams;
        for (int i = 0; i < teamSlots.Length; i++)
        {
            // Slot i shows team i, and slots past the team count are hidden.
            bool used = teams != null && i < teams.Count;
            teamSlots[i].gameObject.SetActive(used);
            if (used)
            {
                teamSlots[i].LoadExpeditionTeam(teams[i]);
                teamSlots[i].UpdateExpedition();
                teamSlots[i].CheckForUnusedPoints();
            }
        }
    }

    public void LoadMetrics()
    {
        // The counts are zeroed before the type boxes load, so anything added to them during this
        // pass starts from zero.
        successCount = 0;
        failCount = 0;
        foreach (ExpedTypeBox box in typeBoxes)
            box.LoadMetrics();
        metricsText.text = successCount.ToString("n0") + " successful, " + failCount.ToString("n0") + " failed, " + trackedDistance.ToString("n1") + " km travelled";
    }

    public void UpdateFeatureXP()
    {
        // Needs expedFeature, which UpdateBonuses assigns.
        expedXpBar.value = expedFeature.GetXpPercentage();
        expedXpText.text = expedFeature.GetXpString();
        expedLevelText.text = expedFeature.level.ToString("n0");
    }

    //heroes in the expedition party scout the waiting expeditions, slowly raising their odds
    public void UpdatePassiveSuccessChance(float duration)
    {
        if (GM.player.expeditions.availableExpeditions == null)
            return;
        // With a party effect of 2, the rate is duration/86400, so a day of one-second ticks
        // shrinks the gap to 1 to about e^-1. A 0.5 chance therefore rises to about 0.82, and the
        // 0.99 cap always holds. An effect of 1 or less gives a rate of 0 or below, and the method
        // returns.
        double rate = (GM.heroMgr.GetParty(Activities.expedition).CalculatePartyEffect() - 1) * duration / 86400d;
        if (rate <= 0)
            return;
        foreach (Expedition ex in GM.player.expeditions.availableExpeditions)
            ex.baseSuccessChance = (float)Math.Min(0.99, ex.baseSuccessChance + (1 - ex.baseSuccessChance) * rate);
    }

    public void ShowAvailableExpeditions(ExpeditionTeam team)
    {
        // A null team is ignored, and the previous selection is kept.
        if (team == null)
            return;
        selectedTeam = team;
        CustomFunctions.ShowObject(availablePanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        List<Expedition> available = GM.player.expeditions.availableExpeditions;
        for (int i = 0; i < availableSlots.Length; i++)
        {
            // Slots past the offer count are hidden, and offers past the last slot are not shown.
            availableSlots[i].gameObject.SetActive(i < available.Count);
            if (i < available.Count)
                availableSlots[i].LoadAvailableExpedition(available[i], GM, team);
        }
    }

    private List<Resource> GetTeamCost(Expedition ex, ExpeditionTeam team)
    {
        List<Resource> costs = new List<Resource>();
        foreach (Resource res in ex.costToUndertake)
            costs.Add(new Resource(res.type, Math.Max(1, res.amount / team.GetCostDiscount(GM))));
        return costs;
    }

    public void ShowExpeditionDetails(Expedition expedition)
    {
        selectedExpedition = expedition;
        // Depends on selectedTeam having been set first, normally by ShowAvailableExpeditions;
        // with a null team the first member access throws.
        ExpeditionTeam team = selectedTeam;
        CustomFunctions.ShowObject(detailsPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        detailsTypeImage.sprite = Resources.Load<Sprite>("Icons/Expedition/" + expedition.expedType.ToString());
        detailsNameText.text = expedition.GetTypeDesc();
        detailsDescText.text = expedition.GetTypeLongDesc() + "\n\nReward: " + expedition.GetRewardsDesc();
        detailsInfoText.text = "Level " + expedition.level + " (" + expedition.expedRarity + ")\n" +
            "Distance: " + expedition.distanceRemaining.ToString("n1") + " of " + team.GetMaxDistance(GM).ToString("n1") + " km\n" +
            "Time: " + DisplayConversions.FormatTime_D_H_M_S(expedition.CalcTimeRemaining(team.currentSpeed), 2) + "\n" +
            "Success chance: " + DisplayConversions.Percentage(expedition.CalcSuccessChance(GM, team.GetSuccessChanceUpgradeBonus(GM)), 1) + "\n" +
            "Expires in: " + DisplayConversions.FormatTime_D_H_M_S(expedition.timeUntilExpiration, 2);

        bool canAfford = true;
        int i = 0;
        // Cost boxes fill in order and leftover boxes are hidden. canAfford turns false as soon as
        // any AddResourceCost returns false.
        foreach (Resource cost in GetTeamCost(expedition, team))
        {
            if (i >= detailsCostBoxes.Length)
                break;
            detailsCostBoxes[i].gameObject.SetActive(true);
            if (!detailsCostBoxes[i].AddResourceCost(cost))
                canAfford = false;
            i++;
        }
        for (; i < detailsCostBoxes.Length; i++)
            detailsCostBoxes[i].gameObject.SetActive(false);
        // The button is enabled only when the team can pay, is idle and has enough range.
        // UndertakeExpedition repeats the range and cost checks over every cost.
        undertakeButton.interactable = canAfford && team.expedition == null && expedition.distanceRemaining <= team.GetMaxDistance(GM);
    }

    public void UndertakeExpedition()
    {
        Expedition ex = selectedExpedition;
        ExpeditionTeam team = selectedTeam;
        // Nothing happens without both selections, or if the team is already out.
        if (ex == null || team == null || team.expedition != null)
            return;
        if (ex.distanceRemaining > team.GetMaxDistance(GM))
        {
            GM.PopUpBox("Too Far Away", "That expedition is further than this team can travel.  Upgrade its range or pick a closer one.", 3, Feature.expedition, "Icons/UI/exclamation", null);
            return;
        }
        List<Resource> costs = GetTeamCost(ex, team);
        // Every cost is checked before any is spent, so a shortfall in one resource leaves the
        // others untouched.
        foreach (Resource cost in costs)
        {
            if (!GM.player.CanAffordResource(cost))
            {
                GM.PopUpBox("You Can't Afford That", "You don't have enough resources to fund that expedition!", 3, Feature.expedition, "Icons/UI/exclamation", null);
                return;
            }
        }
        foreach (Resource cost in costs)
            GM.player.SpendResource(cost.type, cost.amount);

        // Removing the offer before the refill makes FillAvailableExpeditions generate a
        // replacement. Refreshing speed gives the team's first tick a current value.
        GM.player.expeditions.availableExpeditions.Remove(ex);
        team.expedition = ex;
        team.UpdateSpeed(GM);
        FillAvailableExpeditions();
        selectedExpedition = null;
        bool tween = GM.player.settings.IsEnabled(SettingType.leanTween);
        CustomFunctions.HideObject(detailsPanel, 0.5f, tween);
        CustomFunctions.HideObject(availablePanel, 0.5f, tween);
        LoadTeamSlots();
    }

    //spend one of the stored rejections to swap the selected expedition for a new one
    public void RejectExpedition()
    {
        // A rejection is spent only when an expedition is selected and at least one rejection is
        // stored. The list is refilled, then reopened for selectedTeam.
        if (selectedExpedition == null || GM.player.expeditions.expedRejections <= 0)
            return;
        GM.player.expeditions.expedRejections--;
        GM.player.expeditions.availableExpeditions.Remove(selectedExpedition);
        selectedExpedition = null;
        FillAvailableExpeditions();
        rejectionsText.text = GM.player.expeditions.expedRejections.ToString("n0");
        CustomFunctions.HideObject(detailsPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        ShowAvailableExpeditions(selectedTeam);
    }

    public void AbandonExpedition()
    {
        // The confirm panel closes whether or not a slot was selected.
        if (selectedSlot != null)
            selectedSlot.RemoveExpedition();
        CancelAbandon();
    }

    public void CancelAbandon()
    {
        // Abandoning and cancelling both end by hiding the confirm panel.
        CustomFunctions.HideObject(confirmPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void ShowExpeditionTeamDetails(ExpeditionTeam team)
    {
        selectedTeam = team;
        CustomFunctions.ShowObject(teamPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // Speed is recomputed first so the displayed km/h is current.
        team.UpdateSpeed(GM);
        teamNameText.text = team.ReturnTeamName();
        teamLevelText.text = "Level " + team.level + " (" + DisplayConversions.Percentage(CustomFunctions.PercentToNextLevel(team.expLast, team.expNext, team.exp), 0) + ")";
        teamPointsText.text = team.DetermineAvailablePoints(GM).ToString("n0") + " points";
        teamWorkersText.text = team.assignedWorkers.ToString("n0");
        // Cost shows the inverse of the discount: a discount of 2 shows as x0.5. The bracketed
        // numbers are upgradeLevels 0 to 4 for range, speed, cost, rewards and success.
        teamStatsText.text = "Range: " + team.GetMaxDistance(GM).ToString("n1") + " km (" + team.upgradeLevels[0] + ")\n" +
            "Speed: " + team.currentSpeed.ToString("n2") + " km/h (" + team.upgradeLevels[1] + ")\n" +
            "Cost: " + DisplayConversions.Xmult(1 / team.GetCostDiscount(GM), 2) + " (" + team.upgradeLevels[2] + ")\n" +
            "Rewards: " + DisplayConversions.Xmult(team.GetRewardsBonus(GM), 2) + " (" + team.upgradeLevels[3] + ")\n" +
            "Success: " + DisplayConversions.Xmult(team.GetSuccessChanceUpgradeBonus(GM), 2) + " (" + team.upgradeLevels[4] + ")\n" +
            team.completedExpeds + " completed, " + team.failedExpeds + " failed, " + team.distanceTraveled.ToString("n1") + " km travelled";
        // The selected slot rechecks its unused points after any change shown here.
        if (selectedSlot != null)
            selectedSlot.CheckForUnusedPoints();
    }

    public void UpgradeSelectedTeam(int which)
    {
        // The upgrade index is passed straight to ExpeditionTeam.Upgrade.
        if (selectedTeam != null)
            selectedTeam.Upgrade(which, GM);
    }

    public void ResetSelectedTeam()
    {
        if (selectedTeam == null)
            return;
        // Affordability is checked first, and ResetUpgrades is called only when the check passes;
        // the panel is then redrawn.
        if (!GM.player.CanAffordResource(new Resource(ResourceType.mullets5, selectedTeam.CalcResetCost())))
        {
            GM.PopUpBox("You Can't Afford That", "Resetting this team's upgrades costs " + selectedTeam.CalcResetCost() + " platinum mullets.", 3, Feature.expedition, "Icons/UI/exclamation", null);
            return;
        }
        selectedTeam.ResetUpgrades(GM);
        ShowExpeditionTeamDetails(selectedTeam);
    }

    public void ChangeTeamWorkers(int amount)
    {
        if (selectedTeam == null)
            return;
        // Only the sign of amount matters, so each call moves one worker: an amount of 5 still
        // adds 1. Adding needs a free fortress worker, and removing needs one assigned.
        if (amount > 0 && GM.player.fortress.GetAvailableWorkers(GM) > 0)
            selectedTeam.assignedWorkers++;
        else if (amount < 0 && selectedTeam.assignedWorkers > 0)
            selectedTeam.assignedWorkers--;
        // The team panel, the worker header and fortress building slot 30 are all redrawn, so each
        // shows the new count.
        ShowExpeditionTeamDetails(selectedTeam);
        GM.headerMgr.UpdateWorkerHeaderText();
        GM.fortressMgr.GetBuildingSlot(30).UpdateWorkers();
    }

    public void ShowExpeditionRewards(Expedition expedition, int bonus)
    {
        CustomFunctions.ShowObject(rewardsPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        string gained = "";
        if (expedition.expeditionResourceRewards != null)
            foreach (Resource res in expedition.expeditionResourceRewards)
                gained += "\n" + DisplayConversions.Display_KMBT(res.amount) + " " + res.DisplayName();
        // Resource lines are appended to the existing rewardsText rather than replacing it, so
        // UpdateResultsTooltip should set the text first.
        if (gained != "")
            rewardsText.text += "\n" + gained;

        int i = 0;
        if (expedition.expeditionItemRewards != null)
            foreach (Item item in expedition.expeditionItemRewards)
            {
                // Items beyond the last reward slot are not shown, and unused slots are hidden.
                if (i >= rewardSlots.Length)
                    break;
                rewardSlots[i].gameObject.SetActive(true);
                rewardSlots[i].AddItem(item);
                i++;
            }
        for (; i < rewardSlots.Length; i++)
            rewardSlots[i].gameObject.SetActive(false);
        // Metrics are reloaded so the totals include this result.
        LoadMetrics();
    }

    public void CloseRewards()
    {
        CustomFunctions.HideObject(rewardsPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void UpdateResultsTooltip(string desc)
    {
        rewardsText.text = desc;
        // The same text is stored under the image's randomized name, making it that image's
        // tooltip.
        GM.tooltipPopup.tooltips[resultsTipImage.name] = desc;
    }
}
