/*
 * Runs the remulletation screen, where one selected hero either enters a trial or, once a trial is
 * complete, resets levels for prestige points and spends them. ShowHeroPrestigeInfo is the central
 * refresh: it gates the panels on the hero's trial and prestige metrics, works out the points each
 * level category would give, and fills the upgrade boxes and the offered passives. Each change the
 * player makes (box levels, passive choice, rarity toggle, reset toggles) recalculates
 * currentlySpent and then runs UpdateAllValues, which refreshes the boxes and recomputes
 * totalGainedPoints and remainingPoints. ReinmulletateHero applies those choices and stores
 * remainingPoints as the hero's new point balance. EnterTrial and RestoreAfterTrail are a pair:
 * the first strips the hero's equipment and benches other adventurers, and the second puts both
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PresitgeMgr : MonoBehaviour
{
    /// <summary>
    /// Central game object; the player data, managers, popups and global modifiers are all reached
    /// through it.
    /// </summary>
    public GameManager GM;
    /// <summary>
    /// Filled by SetupOnStartup; its upgrade effects scale every point calculation, the trial power
    /// and the emblem cost, so those calls need it set first.
    /// </summary>
    public Building sanctumBuilding;
    // enter trial
    public Transform enterTrailPanel;
    // confirmation panel
    public Transform prestigeConfirmPanel;
    // hero box
    public Image heroImage;
    // skip trial button
    public Transform skipTrialButton;
    // levels
    [Header("Levels Container")]
    public Transform levelsContainer;
    /// <summary>
    /// Toggle buttons for the three optional resets; SetResetButtons colours them green when the
    /// matching flag is on and red when it is off.
    /// </summary>
    public Button resetClassButton;
    public Button resetActivityButton;
    public Button resetSkillsButton;
    public TextMeshProUGUI regularLevelsText;
    public TextMeshProUGUI classLevelsText;
    public TextMeshProUGUI activityLevelsText;
    public TextMeshProUGUI skillLevelsText;
    public TextMeshProUGUI regularLevelsPointsText;
    public TextMeshProUGUI classLevelsPointsText;
    public TextMeshProUGUI activityLevelsPointsText;
    public TextMeshProUGUI skillLevelsPointsText;

    // Trial
    [Header("Trial Container")]
    public Button enterTrailButton;
    public TextMeshProUGUI enterTrailButtonText;

    // metrics
    [Header("Metrics Container")]
    public TextMeshProUGUI trialsAttemptedText;
    public TextMeshProUGUI reinmulletationsText;
    public TextMeshProUGUI totalLevelsResetText;
    public TextMeshProUGUI regLevelsResetText;
    public TextMeshProUGUI classLevelsResetText;
    public TextMeshProUGUI actyLevelsResetText;
    public TextMeshProUGUI skillLevelsResetText;
    public TextMeshProUGUI totalEarnedPointsText;

    // upgrades container
    [Header("Upgrades Container")]
    public Transform overallUpgradeContainer;
    public Transform statsTab;
    public Transform statBoxContainer;
    /// <summary>
    /// Rebuilt in Awake from the children of statBoxContainer, so any values assigned in the
    /// inspector are replaced.
    /// </summary>
    public PrestigeUpgradeBox[] statUpgBoxes;

    // damage tab
    public Transform damageTab;
    public Transform damageBoxContainer;
    public PrestigeUpgradeBox[] damageUpgBoxes;

    public Transform propertiesContainer;
    public Transform propBoxContainer;
    public PrestigeUpgradeBox[] propUpgBoxes;

    public Transform elementsContainer;
    public Transform elementBoxContainer;
    public PrestigeUpgradeBox[] elementUpgBoxes;

    public Transform passiveRarityContainer;
    
    public Transform currentPassiveBox;
    /// <summary>
    /// A single box that upgrades the current passive; ToggleNewPassiveSelection resets its levels
    /// whenever a new passive slot is picked, because only one of the two choices is applied.
    /// </summary>
    public PrestigeUpgradeBox passiveUpgBox;
    /// <summary>
    /// The per-slot arrays below are indexed up to six by SetNewPassiveButtons and
    /// ShowHeroPrestigeInfo, so each needs at least six entries.
    /// </summary>
    public Transform[] newPassiveitem;
    public Image[] newPassiveImage;
    public TextMeshProUGUI[] newPassiveValue;

    // points
    [Header("Points Container")]
    public Transform pointsContainer;
    public TextMeshProUGUI prevPointsText;
    public TextMeshProUGUI earnedPointsText;
    public TextMeshProUGUI spentPointsText;
    public TextMeshProUGUI remainingPointsText;

    // rarity
    [Header("Increase Rarity")]
    public bool upgradeRarity;
    public Transform rarityBox;
    public Image currentRarityImage;
    public Image increasedRarityImage;
    public TextMeshProUGUI increaseRarityPointCost;
    public Image increaseRarityEmblemImage;
    public TextMeshProUGUI increaseRarityEmblemCost;
    public Image increaseRarityButtonImage;
    public Button increaseRarityButton;

    // re-mulletate
    public Button reinmulletateButton;
    
    // Confirmation Panel
    [Header("Confirmation Panel")]
    public TextMeshProUGUI trialNumberText;
    public TextMeshProUGUI alphaMulletPowerText;

    // extra variables
    public Hero selectedHero;
    /// <summary>
    /// Index into offeredPassives of the passive chosen to replace the current one; -1 means none
    /// is chosen and the current passive is upgraded instead.
    /// </summary>
    private int selectedNewPassiveSlot = -1;
    /// <summary>
    /// Reset flags flipped by ChangeResetOnOff; each one decides whether its category earns points
    /// in ShowHeroPrestigeInfo and is passed to Prestige.
    /// </summary>
    public bool resetClassLevels;
    public bool resetActivityLevels;
    public bool resetSkillLevels;
    /// <summary>
    /// Sum of all box spending plus the rarity cost, rebuilt by CalculateTotalPointCost; a value of
    /// 0 at remulletation counts toward the zero-point achievement.
    /// </summary>
    public int currentlySpent = 0;

    public HeroPassiveData heroPassiveData;
    public double passivePerLevelIncrease;
    public int maxPassiveUpgradesAllowed;
    /// <summary>
    /// The concrete passives built for the visible offer slots, each valued to match the current
    /// passive's relative strength.
    /// </summary>
    public List<HeroPassive> offeredPassives = new List<HeroPassive>();

    /// <summary>
    /// Per-category point gains, set by ShowHeroPrestigeInfo and summed by UpdatePointsBox;
    /// ChangeHero zeroes them before the next refresh.
    /// </summary>
    public double regularPointsGainedFromPrestige;
    public double classPointsGainedFromPrestige;
    public double activityPointsGainedFromPrestige;
    public double skillSpointsGainedFromPrestige;
    /// <summary>
    /// Both are written by UpdatePointsBox; ReinmulletateHero reads them, so they must come from a
    /// refresh done after the last change in spending.
    /// </summary>
    public double totalGainedPoints;
    public double remainingPoints;

    // yes or no sprites
    public Sprite yesImage;
    public Sprite noImage;
    
    /// <summary>
    /// The box arrays are collected from their containers here so later loops see every box placed
    /// under each container.
    /// </summary>
    private void Awake()
    {
        statUpgBoxes = statBoxContainer.GetComponentsInChildren<PrestigeUpgradeBox>();
        damageUpgBoxes = damageBoxContainer.GetComponentsInChildren<PrestigeUpgradeBox>();
        propUpgBoxes = propBoxContainer.GetComponentsInChildren<PrestigeUpgradeBox>();
        elementUpgBoxes = elementBoxContainer.GetComponentsInChildren<PrestigeUpgradeBox>();
        // A null hero makes ActivateWindow fall back to the first hero in the player's list.
        selectedHero = null;
    }

    public void SetupOnStartup()
    {
        // Only caches the sanctum building and opens the stats tab; it has to run before any
        // method that reads sanctumBuilding.
        sanctumBuilding = GM.player.fortress.GetBuilding((int) Buildings.prestigeSanctum);
        ShowUpgradeTab(1);
    }

    public void ActivateWindow()
    {
        // The three results are thrown away here; the later reads in the point and trial power
        // calculations pass false for the same flag.
        GM.GetGlobalModValue(GlobalModTypes.prestigePoints, true, ModType.mult);
        GM.GetGlobalModValue(GlobalModTypes.prestigePoints, true, ModType.flat);
        GM.GetGlobalModValue(GlobalModTypes.trialDifficulty, true, ModType.mult);
        // Falls back to the first hero when none is selected yet or the selected one has id 0;
        // otherwise the earlier choice is kept across openings.
        if (selectedHero == null)
        {
            selectedHero = GM.player.heroes[0];
        }
        else if (selectedHero.id == 0)
        {
            selectedHero = GM.player.heroes[0];
        }
        ShowHeroPrestigeInfo();
        // The skip trial button only appears when the cheats setting is on.
        if (GM.player.settings.GetSetting(SettingType.cheatsEnabled).value == true)
        {
            skipTrialButton.gameObject.SetActive(true);
        }
        else
        {
            skipTrialButton.gameObject.SetActive(false);
        }

        // The welcome hint is shown only once, as completing hint 500 stops it from coming back.
        if (GM.player.GetHint(500).completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Welcome to the Remulletation.  Here you can reset your hero's levels for various bonuses to make them stronger.", "Look\nHere", 501);
            GM.player.GetHint(500).CompleteHint();
        }
        
    }

    /// <summary>
    /// Adds up the spending of every box in the four groups plus the passive box, and adds the
    /// rarity cost only while upgradeRarity is set; UpdatePointsBox subtracts the result from the
    /// available points.
    /// </summary>
    public void CalculateTotalPointCost()
    {
        int totalCost = 0;
        foreach (PrestigeUpgradeBox box in statUpgBoxes)
        {
            totalCost += box.currentSpent;
        }
        foreach (PrestigeUpgradeBox box in damageUpgBoxes)
        {
            totalCost += box.currentSpent;
        }
        foreach (PrestigeUpgradeBox box in propUpgBoxes)
        {
            totalCost += box.currentSpent;
        }
        foreach (PrestigeUpgradeBox box in elementUpgBoxes)
        {
            totalCost += box.currentSpent;
        }
        totalCost += passiveUpgBox.currentSpent;
        if (upgradeRarity == true)
        {
            totalCost += GetPrestigePointCostRarity();
        }
        currentlySpent = totalCost;
    }

    /// <summary>
    /// Only closes the confirmation panel; the choices made stay as they are.
    /// </summary>
    public void CancelPrestige()
    {
        CustomFunctions.HideObject(prestigeConfirmPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Both buttons run the same recompute, because the boxes change their own currentSpent and
    /// this manager only needs to total it and redraw.
    /// </summary>
    public void DecreaseBoughtPoints()
    {
        CalculateTotalPointCost();
        UpdateAllValues();
    }

    public void IncreaseBoughtPoints()
    {
        CalculateTotalPointCost();
        UpdateAllValues();
    }

    /// <summary>
    /// Steps through the player's heroes with wraparound: with four heroes, index 3 and direction 1
    /// goes to index 0, and index 0 with direction -1 goes to index 3. Any other direction, such as
    /// the 0 from SkipTrial, keeps the hero and only refreshes.
    /// </summary>
    public void ChangeHero(int direction)
    {
        int index = GM.heroMgr.FindHeroManagerSlotIndex(selectedHero);
        if (direction == 1)
        {
            if (index < GM.player.heroes.Count - 1)
            {
                selectedHero = GM.player.heroes[index + 1];
            }
            else
            {
                selectedHero = GM.player.heroes[0];
            }
        }
        else if (direction == -1)
        {
            if (index > 0)
            {
                selectedHero = GM.player.heroes[index - 1];
            }
            else
            {
                selectedHero = GM.player.heroes[GM.player.heroes.Count - 1];
            }
        }

        // The point gains and the passive and rarity choices belong to the previous hero, so they
        // are cleared before the boxes reload and the screen redraws.
        regularPointsGainedFromPrestige = 0;
        classPointsGainedFromPrestige = 0;
        activityPointsGainedFromPrestige = 0;
        skillSpointsGainedFromPrestige = 0;
        LoadUpgrades();

        selectedNewPassiveSlot = -1;
        upgradeRarity = false;

        ShowHeroPrestigeInfo();
    }

    /// <summary>
    /// Unknown keys leave every flag unchanged but still refresh the screen.
    /// </summary>
    public void ChangeResetOnOff(string which)
    {
        switch (which)
        {
            case "class":
                resetClassLevels = !resetClassLevels;
                break;
            case "activity":
                resetActivityLevels = !resetActivityLevels;
                break;
            case "skills":
                resetSkillLevels = !resetSkillLevels;
                break;
            default:
                break;
        }
        ShowHeroPrestigeInfo();
    }

    /// <summary>
    /// Moves the selected hero into adventure for the trial, parks other adventurers, holds back
    /// its equipment and builds a fresh trial map; RestoreAfterTrail reverses the hero and
    /// equipment changes.
    /// </summary>
    public void EnterTrial()
    {
        // setup trial
        foreach (Hero hero in GM.player.heroes)
        {
            // SetHeroActivity acts on heroMgr.selectedHero, so it is pointed at each hero before
            // that hero's activity changes.
            GM.heroMgr.selectedHero = hero;
            if (hero == selectedHero)
            {
                if (hero.activity != Activities.adventure)
                {
                    GM.heroMgr.SetHeroActivity(Activities.adventure, true);
                }
            }
            else if (hero.activity == Activities.adventure)
            {
                // Other heroes who are adventuring are marked waitingForTrial so RestoreAfterTrail
                // can find and send them back.
                GM.heroMgr.SetHeroActivity(Activities.waitingForTrial, true);
            }
        }

        // Cleared first so a second entry does not stack the same equipment twice; the hero then
        // fights the trial with nothing equipped.
        selectedHero.heldForTrail.Clear();
        foreach (Equipment equipment in selectedHero.equipped)
        {
            selectedHero.heldForTrail.Add(equipment);
        }
        selectedHero.equipped.Clear();

        // Any running battle and current map are ended before the trial map replaces curMap.
        if (GM.combat.inCombat == true)
        {
            GM.combat.ConcludeBattle();
        }

        if (GM.adventureMgr.inMap == true)
        {
            GM.adventureMgr.FleeButtonPressed(true);
        }
        
        selectedHero.metrics.UpdateMetric(MetricType.trialAttempts, 1);

        // Status effects, buffs and combat helpers are cleared and the stats recomputed so the
        // trial starts from the hero's bare state.
        selectedHero.statusEffects.Clear();
        selectedHero.buffs.Clear();
        GM.player.combatHelpers.Clear();
        GM.exploreUI.PopulateCombatHelpers();
        selectedHero.UpdateModifiedStats(GM);
        GM.ChangeTabs(GM.exploreGroup);
        HideEnterTrialPanel();
        // initiate trial map
        Map map = new Map();
        map.mapLevel = 1;
        map.mapType = MapType.trial;
        map.currentWaveBossOrMinibossID = 10000;
        GM.adventureMgr.curMap = map;
        // increase size of map by x and y because it starts at 3x2 randomly, so we might as well
        GM.adventureMgr.curMap.GetData().max_x += Convert.ToInt16(Math.Ceiling(selectedHero.metrics.GetMetricValue(MetricType.trialComplete) / 2.0));
        GM.adventureMgr.curMap.data.max_y += Convert.ToInt16(Math.Floor(selectedHero.metrics.GetMetricValue(MetricType.trialComplete) / 2.0));

        GM.adventureMgr.curMap = map;
        // The map type, inMap flag and roamers are set before the dungeon is initialised from this
        // map.
        GM.player.maps.curMapType = MapType.trial;
        GM.adventureMgr.inMap = true;
        GM.combat.SetPossibleCombatRoamers();
        GM.overviewMgr.ClearGeneralAlert((int) OverviewButtonTypes.adventure);
        GM.adventureMgr.SetWindowDisplay();
        GM.dungeonMgr.InitializeNewDungeon(map);
        selectedHero.GetBattleSlot(GM.exploreUI).UpdateAttackSprite();
    }
    
    
    
    /// <summary>
    /// Sums i raised to exponentValue for i from 1 to level, adds the flat prestige bonus,
    /// multiplies by the global multiplier and the sanctum upgrade, and rounds down; e.g. sum 10,
    /// flat 5, multiplier 1.2 and sanctum 1.5 gives floor(15 × 1.8) = 27.
    /// </summary>
    public double CalculatePrestigePointsFromLevel(int level, double exponentValue)
    {
        // A hero with no completed trial earns nothing for regular levels.
        if (selectedHero.metrics.GetMetricValue(MetricType.trialComplete) <= 0)
        {
            return 0;
        }
        double total = SumLevelPoints(level, exponentValue);
        total += GM.GetGlobalModValue(GlobalModTypes.prestigePoints, false, ModType.flat);
        total *= GM.GetGlobalModValue(GlobalModTypes.prestigePoints, false, ModType.mult) * sanctumBuilding.GetBuildingUpgradeEffectAmount((int)PrestigeSanctumUpgrades.prestigePointUpgrade);
        return Math.Floor(total);
    }

    /// <summary>
    /// Per-level curve: with exponent 0.9 and level 2 the total is 1 + 2^0.9 ≈ 2.87; a level of 0
    /// or less gives 0.
    /// </summary>
    private double SumLevelPoints(int level, double exponentValue)
    {
        double total = 0;
        for (int i = 1; i <= level; i++)
        {
            total += Math.Pow(i, exponentValue);
        }
        return total;
    }

    /// <summary>
    /// The emblem item id is offset by the hero's rarity index, so a rarity with index 2 asks for
    /// item 10003; the quantity comes from the sanctum's rarity cost upgrade.
    /// </summary>
    public Item GetEmblemCost()
    {
        int cost = (int)sanctumBuilding.GetBuildingUpgrade((int) PrestigeSanctumUpgrades.prestigeHeroRarityCost).effectAmount;
        return new Item(10001 + (int) selectedHero.heroRarity, cost);
    }

    /// <summary>
    /// Cost grows with rarity as ((index + 1) × 100)^1.049: index 0 gives about 125 points and
    /// index 1 about 259, rounded to the nearest integer.
    /// </summary>
    public int GetPrestigePointCostRarity()
    {
        return Convert.ToInt32(Math.Pow(((int) selectedHero.heroRarity + 1) * 100, 1.049));
    }

    /// <summary>
    /// Each activity adds its own curve with exponent 0.98, and the flat bonus is added once for
    /// the whole category before the multipliers.
    /// </summary>
    public double GetPrestigePointsActivity()
    {
        double total = 0;

        foreach (Activity activity in selectedHero.activityProgress)
        {
            total += SumLevelPoints(activity.level, .98);
        }
        
        total += GM.GetGlobalModValue(GlobalModTypes.prestigePoints, false, ModType.flat);
        total *= GM.GetGlobalModValue(GlobalModTypes.prestigePoints, false, ModType.mult) * sanctumBuilding.GetBuildingUpgradeEffectAmount((int)PrestigeSanctumUpgrades.prestigePointUpgrade);
        return Math.Floor(total);
    }

    /// <summary>
    /// Class levels use the steepest curve, exponent 1.15, so high class levels earn more per level
    /// than the other categories.
    /// </summary>
    public double GetPrestigePointsClass()
    {
        double total = 0;
        
        foreach (HeroClass heroClass in selectedHero.classProgress)
        {
            total += SumLevelPoints(heroClass.level, 1.15);
        }
        
        total += GM.GetGlobalModValue(GlobalModTypes.prestigePoints, false, ModType.flat);
        total *= GM.GetGlobalModValue(GlobalModTypes.prestigePoints, false, ModType.mult) * sanctumBuilding.GetBuildingUpgradeEffectAmount((int)PrestigeSanctumUpgrades.prestigePointUpgrade);
        return Math.Floor(total);
    }

    /// <summary>
    /// Both skill lists are counted with exponent 0.93. This method, like the class and activity
    /// versions, has no trial check of its own; ShowHeroPrestigeInfo only calls them after
    /// confirming a completed trial.
    /// </summary>
    public double GetPrestigePointsSkills()
    {
        double total = 0;
        foreach (Skill skill in selectedHero.skills)
        {
            total += SumLevelPoints(skill.level, .93);
        }

        foreach (Skill skill in selectedHero.equippedSkills)
        {
            total += SumLevelPoints(skill.level, .93);
        }

        total += GM.GetGlobalModValue(GlobalModTypes.prestigePoints, false, ModType.flat);
        total *= GM.GetGlobalModValue(GlobalModTypes.prestigePoints, false, ModType.mult) * sanctumBuilding.GetBuildingUpgradeEffectAmount((int)PrestigeSanctumUpgrades.prestigePointUpgrade);
        return Math.Floor(total);
    }
    
    public void HideEnterTrialPanel()
    {
        CustomFunctions.HideObject(enterTrailPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Every box reloads from the selected hero, which is needed after a hero change and after
    /// Prestige changes that hero's upgrades.
    /// </summary>
    public void LoadUpgrades()
    {
        foreach (PrestigeUpgradeBox box in statUpgBoxes)
        {
            box.LoadUpgrade(selectedHero);
        }
        
        foreach (PrestigeUpgradeBox box in damageUpgBoxes)
        {
            box.LoadUpgrade(selectedHero);
        }

        foreach (PrestigeUpgradeBox box in propUpgBoxes)
        {
            box.LoadUpgrade(selectedHero);
        }

        foreach (PrestigeUpgradeBox box in elementUpgBoxes)
        {
            box.LoadUpgrade(selectedHero);
        }

        passiveUpgBox.LoadUpgrade(selectedHero);
    }

    /// <summary>
    /// Applies the current choices to the selected hero, runs the reset, records the points and
    /// then reopens the window so it reflects the new state.
    /// </summary>
    public void ReinmulletateHero()
    {
        if (upgradeRarity == true)
        {
            Item item = GetEmblemCost();
            // If the emblems are short, the rarity choice is turned off and nothing else is
            // applied, so the player can review the new total before confirming again.
            if (GM.player.CanAffordItem(item, GM, 1f) == false)
            {
                GM.PopUpBox("Too Few Emblems", "You don't have enough emblems to upgrade that hero's rarity!  " + RandGen.GetRejection(), 3, Feature.none, "Icons/UI/exclamation");
                ToggleRarityUpgrade();
                return;
            }
            // raise hero rarity
            selectedHero.heroRarity = selectedHero.heroRarity + 1;
            // remove cost items
            GM.inventoryMgr.DestroyMaterial(item.id, item.quantity, Feature.achievements);
        }
        
        // other changes
        foreach (PrestigeUpgradeBox box in statUpgBoxes)
        {
            // Only boxes with selected levels are applied; the box type decides which prestige
            // upgrade is raised.
            if (box.currentLevelsSelected > 0)
            {
                selectedHero.LevelUpPrestige(box.upgradeType, box.currentLevelsSelected);
            }
        }
        
        foreach (PrestigeUpgradeBox box in damageUpgBoxes)
        {
            if (box.currentLevelsSelected > 0)
            {
                selectedHero.LevelUpPrestige(box.upgradeType, box.currentLevelsSelected);
            }
        }

        foreach (PrestigeUpgradeBox box in propUpgBoxes)
        {
            if (box.currentLevelsSelected > 0)
            {
                selectedHero.LevelUpPrestige(box.upgradeType, box.currentLevelsSelected);
            }
        }

        foreach (PrestigeUpgradeBox box in elementUpgBoxes)
        {
            if (box.currentLevelsSelected > 0)
            {
                selectedHero.LevelUpPrestige(box.upgradeType, box.currentLevelsSelected);
            }
        }

        // Upgrading the current passive and switching to an offered one are mutually exclusive: a
        // chosen slot replaces type and value, otherwise the passive box levels are applied.
        if (selectedNewPassiveSlot == -1)
        {
            if (passiveUpgBox.currentLevelsSelected > 0)
            {
                selectedHero.passiveAbility.UpgradeViaPrestige(passiveUpgBox.currentLevelsSelected, selectedHero.heroRarity);
            }
        }
        else
        {
            selectedHero.passiveAbility.passiveType = offeredPassives[selectedNewPassiveSlot].passiveType;
            selectedHero.passiveAbility.value = offeredPassives[selectedNewPassiveSlot].value;
            selectedHero.passiveAbility.RefreshData();
        }
        
        // prestige action now
        selectedHero.Prestige(resetClassLevels, resetActivityLevels, resetSkillLevels, GM);
        LoadUpgrades();

        selectedNewPassiveSlot = -1;
        upgradeRarity = false;
        
        // update prestige timer and metrics
        selectedHero.metrics.UpdateMetric(MetricType.allTimePrestigePoints, totalGainedPoints);
        selectedHero.metrics.SetMetricValue(MetricType.prestigePoints, remainingPoints);
        GM.cheevMgr.CheckCheevProgress((int) AchievementType.prestigePoints, totalGainedPoints);
        // The research unlocks once, when a single remulletation earns at least 2222 points and
        // the project is not already in the lab.
        if (totalGainedPoints >= 2222 && GM.player.researchLab.projects.Find(research => research.id == (int) ResearchNames.prestigePoints2222) == null)
        {
            Research research = GM.player.researchLab.UnlockResearch((int) ResearchNames.prestigePoints2222, GM);
            GM.PopUpBox("Research Project Unlocked", "That remulletation was so good it inspired a new research project!", 3, Feature.research, "", research.data.icon);
        }

        if (currentlySpent == 0)
        {
            GM.cheevMgr.CheckCheevProgress((int) AchievementType.prestige0Points, 1);
        }
        // Spending and the panel are reset, and ActivateWindow redraws everything for the same
        // hero.
        currentlySpent = 0;
        
        CancelPrestige();
        ActivateWindow();
    }

    /// <summary>
    /// Called after a trial ends; it finds the trial hero, sends waiting heroes back to adventure
    /// and returns the equipment that EnterTrial held back.
    /// </summary>
    public void RestoreAfterTrail()
    {
        Debug.Log("Restoring from trial");
        // The hero currently on adventure is taken as the trial hero.
        if (selectedHero != null)
        {
            foreach (Hero hero in GM.player.heroes)
            {
                if (hero.activity == Activities.adventure)
                {
                    selectedHero = hero;
                    break;
                }
            }
        }
        
        int position = 0;
        foreach (Hero hero in GM.player.heroes)
        {
            if (hero.activity == Activities.waitingForTrial)
            { 
                GM.heroMgr.selectedHero = hero;
                // When the fifth waiting hero is reached (position 4), the trial hero is set idle
                // before that hero is sent to adventure.
                if (position == 4)
                {
                    GM.heroMgr.selectedHero = selectedHero;
                    GM.heroMgr.SetHeroActivity(Activities.idle, true);
                    GM.heroMgr.selectedHero = hero;
                }
                
                GM.heroMgr.SetHeroActivity(Activities.adventure, true);
                position += 1;
            }
            else if (hero.activity == Activities.adventure)
            {
                // A hero already on adventure and not waiting is taken as the trial hero, so
                // selectedHero is set again during this pass.
                selectedHero = hero;
            }
        }
        // Held equipment goes back onto the hero and the hold list is emptied, so a later trial
        // starts from an empty list.
        foreach (Equipment equipment in selectedHero.heldForTrail)
        {
            selectedHero.equipped.Add(equipment);
        }
        
        selectedHero.heldForTrail.Clear();
        selectedHero.UpdateModifiedStats(GM);
        // The attack sprite is only updated if the hero is still on adventure, since the position
        // 4 step may have set it idle.
        if (selectedHero.activity == Activities.adventure)
        {
            selectedHero.GetBattleSlot(GM.exploreUI).UpdateAttackSprite();
        }
    }

    /// <summary>
    /// Marks the chosen slot with the yes sprite and all other six slots with no; with
    /// selectedNewPassiveSlot at -1 every slot shows no.
    /// </summary>
    public void SetNewPassiveButtons()
    {
        for (int x = 0; x < 6; x++)
        {
            if (x == selectedNewPassiveSlot)
            {
                newPassiveitem[x].GetComponent<Image>().sprite = yesImage;
                continue;
            }

            newPassiveitem[x].GetComponent<Image>().sprite = noImage;
        }
    }

    public void SetRarityButtonImage()
    {
        if (upgradeRarity)
        {
            increaseRarityButtonImage.sprite = yesImage;
            return;
        }

        increaseRarityButtonImage.sprite = noImage;
    }

    public void SetResetButtons()
    {
        if (resetClassLevels)
        {
            CustomFunctions.SetButtonColor(resetClassButton, Color.green);
        }
        else
        {
            CustomFunctions.SetButtonColor(resetClassButton, Color.red);
        }

        if (resetActivityLevels)
        {
            CustomFunctions.SetButtonColor(resetActivityButton, Color.green);
        }
        else
        {
            CustomFunctions.SetButtonColor(resetActivityButton, Color.red);
        }

        if (resetSkillLevels)
        {
            CustomFunctions.SetButtonColor(resetSkillsButton, Color.green);
        }
        else
        {
            CustomFunctions.SetButtonColor(resetSkillsButton, Color.red);
        }            
    }

    public void ShowPrestigeConfirmPanel()
    {
        CustomFunctions.ShowObject(prestigeConfirmPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Shows the trial panel and works out the trial power; e.g. a base of 5 after 2 prestiges with
    /// a difficulty multiplier of 1.1 gives 5 × 1.21 / 1.1 = 5.5.
    /// </summary>
    public void ShowEnterTrialPanel()
    {
        CustomFunctions.ShowObject(enterTrailPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        double prestigeNumber = selectedHero.metrics.GetMetricValue(MetricType.timesPrestiged);
        // The displayed trial level is one more than the times this hero has prestiged.
        trialNumberText.text = $"Trial Level: {(prestigeNumber + 1):n0}";
        GM.adventureMgr.trialPower = ((sanctumBuilding.GetBuildingUpgrade((int) PrestigeSanctumUpgrades.prestigeMule).effectAmount * Math.Pow(1.10, prestigeNumber)) / GM.GetGlobalModValue(GlobalModTypes.trialDifficulty, false, ModType.mult));
        alphaMulletPowerText.text = $"ALPHA MULLET power: {GM.adventureMgr.trialPower:n2}x";
        // power is ((Base Power * 1.10^(prestige #))/Difficulty Multiplier)
    }

    /// <summary>
    /// Full redraw for the selected hero: metrics first, then either the trial-only state or the
    /// complete prestige view with point gains, upgrades, passive offers and rarity.
    /// </summary>
    public void ShowHeroPrestigeInfo()
    {
        heroImage.sprite = Resources.Load<Sprite>("Avatars/" + selectedHero.avatar);
        trialsAttemptedText.text = selectedHero.metrics.GetMetricValue(MetricType.trialAttempts).ToString("n0");
        reinmulletationsText.text = selectedHero.metrics.GetMetricValue(MetricType.timesPrestiged).ToString("n0");

        double regularLevels = selectedHero.metrics.GetMetricValue(MetricType.storedLevels);
        double classLevels = selectedHero.metrics.GetMetricValue(MetricType.storedClassLevels);
        double activityLevels = selectedHero.metrics.GetMetricValue(MetricType.storedActivityLevels);
        double skillsLevels = selectedHero.metrics.GetMetricValue(MetricType.storedSkillLevels);
        
        totalLevelsResetText.text = (regularLevels + classLevels + activityLevels + skillsLevels).ToString("N0");
        regLevelsResetText.text = regularLevels.ToString("n0");
        classLevelsResetText.text = classLevels.ToString("n0");
        actyLevelsResetText.text = activityLevels.ToString("n0");
        skillLevelsResetText.text = skillsLevels.ToString("n0");
        totalEarnedPointsText.text = selectedHero.metrics.GetMetricValue(MetricType.allTimePrestigePoints).ToString("n0");

        // hide info if you haven't prestiged them before
        if (selectedHero.metrics.GetMetricValue(MetricType.timesPrestiged) <= 0)
        {
            levelsContainer.gameObject.SetActive(false);
            overallUpgradeContainer.gameObject.SetActive(false);
            pointsContainer.gameObject.SetActive(false);
            reinmulletateButton.gameObject.SetActive(false);
        }
        
        // display trial button and disable other stuff until hero has beaten the trail
        if (selectedHero.metrics.GetMetricValue(MetricType.trialComplete) <= 0)
        {
            levelsContainer.gameObject.SetActive(false);
            enterTrailButton.interactable = true;
            enterTrailButtonText.text = "Enter Trial";
            reinmulletateButton.gameObject.SetActive(false);
            totalGainedPoints = 0;
            UpdatePointsBox();
            return;
        }
        
        levelsContainer.gameObject.SetActive(true);
        overallUpgradeContainer.gameObject.SetActive(true);
        pointsContainer.gameObject.SetActive(true);
        enterTrailButton.interactable = false;
        enterTrailButtonText.text = "Trial Complete";
        reinmulletateButton.gameObject.SetActive(true);
        
        if (GM.player.GetHint(501).completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Now that you have completed the trial, you have lots of options to spend your prestige points on.  Let's look around.", "Look\nHere", 502);
            GM.player.GetHint(501).CompleteHint();
        }

        // Every full redraw returns to the stats tab.
        ShowUpgradeTab(1);
        SetResetButtons();
        // The offered list is regenerated when it has fewer than six entries.
        if (selectedHero.offeredPassives.Count < 6)
        {
            selectedHero.GenerateOfferedPassiveList();
        }

        regularLevelsText.text = selectedHero.level.ToString("n0");
        // Regular levels always count, with exponent 0.9; the other three categories only earn
        // points while their reset flag is on, and otherwise show 0.
        regularPointsGainedFromPrestige = CalculatePrestigePointsFromLevel(selectedHero.level, 0.9);
        regularLevelsPointsText.text = regularPointsGainedFromPrestige.ToString("n0");

        classLevelsText.text = selectedHero.GetTotalClassLevels().ToString("n0");
        if (resetClassLevels)
        {
            classPointsGainedFromPrestige = GetPrestigePointsClass();
        }
        else
        {
            classPointsGainedFromPrestige = 0;
        }
        classLevelsPointsText.text = classPointsGainedFromPrestige.ToString("n0");

        // Activities.waitingForTrial is passed to GetTotalActivityLevels here.
        activityLevelsText.text = selectedHero.GetTotalActivityLevels(Activities.waitingForTrial).ToString("n0");
        if (resetActivityLevels)
        {
            activityPointsGainedFromPrestige = GetPrestigePointsActivity();
        }
        else
        {
            activityPointsGainedFromPrestige = 0;
        }
        activityLevelsPointsText.text = activityPointsGainedFromPrestige.ToString("n0");

        skillLevelsText.text = selectedHero.GetTotalSkillLevels().ToString("n0");
        if (resetSkillLevels)
        {
            skillSpointsGainedFromPrestige = GetPrestigePointsSkills();
        }
        else
        {
            skillSpointsGainedFromPrestige = 0;
        }
        skillLevelsPointsText.text = skillSpointsGainedFromPrestige.ToString("n0");

        LoadUpgrades();
        CustomFunctions.ShowObject(currentPassiveBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // The cached passive data and percentValueMatch describe the hero's current passive; the
        // match value is the relative strength that each offered passive is given below.
        heroPassiveData = HeroPassiveData.GetHeroPassiveData(selectedHero.passiveAbility.passiveType);
        
        double percentValueMatch = selectedHero.passiveAbility.GetData().CalculatePercentageValue(selectedHero.passiveAbility.value, selectedHero.heroRarity);
        
        // The number of visible offer slots comes from the sanctum's passive upgrade and is at
        // least 1; offeredPassives is read by the same slot index, so the hero's list needs that
        // many entries.
        int maxRacketDisplay = Convert.ToInt16(sanctumBuilding.GetBuildingUpgrade((int) PrestigeSanctumUpgrades.prestigeRaisePassive).effectAmount);
        if (maxRacketDisplay <= 0)
        {
            maxRacketDisplay = 1;
        }
        if (selectedHero.offeredPassives.Count == 0)
        {
            selectedHero.GenerateOfferedPassiveList();
        }
        // Rebuilt on each refresh so slot indices line up with the visible buttons used by
        // ToggleNewPassiveSelection and ReinmulletateHero.
        offeredPassives.Clear();
        
        for (int x = 0; x < maxRacketDisplay; x++)
        {
            HeroPassive passive = new HeroPassive();
            passive.passiveType = (HeroPassiveType) selectedHero.offeredPassives[x];
            passive.value = passive.GetData().GetEquivalentPercentageValue(selectedHero.heroRarity, percentValueMatch);
            offeredPassives.Add(passive);
            newPassiveitem[x].gameObject.SetActive(true);
            // load image
            newPassiveImage[x].sprite = Resources.Load<Sprite>("Icons/Passives/" + (HeroPassiveType) selectedHero.offeredPassives[x]);
            // load tooltip
            GM.tooltipPopup.tooltips[newPassiveImage[x].name] = passive.GenerateTooltipDisplayString();
            // load value
            switch (passive.GetData().upgradeDisplayType)
            {
                case UpgradeDisplayType.percent:
                    newPassiveValue[x].text = DisplayConversions.Percentage(passive.value, 1);
                    break;
                case UpgradeDisplayType.flatDecimal1:
                    newPassiveValue[x].text = passive.value.ToString("n1");
                    break;
                case UpgradeDisplayType.flat:
                    newPassiveValue[x].text = passive.value.ToString("n0");
                    break;
                default:
                    break;
            }
            // make it look unselected
            newPassiveitem[x].GetComponent<Image>().sprite = noImage;
        }
        
        // deactivate additional unnecessary items
        for (int x = maxRacketDisplay; x < 6; x++)
        {
            newPassiveitem[x].gameObject.SetActive(false);
        }

        // increase rarity
        if (selectedHero.heroRarity == Rarity.awesome)
        {
            rarityBox.gameObject.SetActive(false);
        }
        else
        {
            rarityBox.gameObject.SetActive(true);
            SetRarityButtonImage();
        }
        
        increaseRarityPointCost.text = GetPrestigePointCostRarity().ToString("n0");
        Item emblemCost = GetEmblemCost();
        increaseRarityEmblemImage.sprite = Resources.Load<Sprite>("Icons/Items/Materials/" + emblemCost.id);
        // An unaffordable emblem cost is shown in red and the toggle is disabled;
        // ReinmulletateHero still checks the cost again.
        if (GM.player.CanAffordItem(emblemCost, GM, 1f) == false)
        {
            increaseRarityEmblemCost.text = $"<color=red>{emblemCost.quantity:n0}</color>";
            increaseRarityButton.interactable = false;
        }
        else
        {
            increaseRarityEmblemCost.text = $"{emblemCost.quantity:n0}";
            increaseRarityButton.interactable = true;
        }
        
        currentRarityImage.sprite = Resources.Load<Sprite>("Icons/Rarity/" + selectedHero.heroRarity);
        increasedRarityImage.sprite = Resources.Load<Sprite>("Icons/Rarity/" + (Rarity) ((int) selectedHero.heroRarity + 1));
        
        // Ends with a full value refresh so the points box reflects the gains worked out above.
        UpdateAllValues();
    }

    /// <summary>
    /// Shows one of five tabs and hides the others; any other number changes nothing. Tabs 2 to 5
    /// show their hint only the first time they are opened.
    /// </summary>
    public void ShowUpgradeTab(int which)
    {
        switch (which)
        {
            case 1:
                statsTab.gameObject.SetActive(true);
                damageTab.gameObject.SetActive(false);
                propertiesContainer.gameObject.SetActive(false);
                elementsContainer.gameObject.SetActive(false);
                passiveRarityContainer.gameObject.SetActive(false);
                break;
            case 2:
                if (GM.player.GetHint(4403).completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.none, 0, 0, "This tab is all about upgrading various sources and types of damage and defense", "Look\nHere", 520);
                    GM.player.GetHint(4403).CompleteHint();
                }
                statsTab.gameObject.SetActive(false);
                damageTab.gameObject.SetActive(true);
                propertiesContainer.gameObject.SetActive(false);
                elementsContainer.gameObject.SetActive(false);
                passiveRarityContainer.gameObject.SetActive(false);
                break;
            case 3:
                if (GM.player.GetHint(4400).completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.left, -148, -40, "The upgrades to chance affect the base chance and other upgrades are based on this chance, so these are powerful upgrades", "Look\nHere", 531);
                    GM.player.GetHint(4400).CompleteHint();
                }
                statsTab.gameObject.SetActive(false);
                damageTab.gameObject.SetActive(false);
                propertiesContainer.gameObject.SetActive(true);
                elementsContainer.gameObject.SetActive(false);
                passiveRarityContainer.gameObject.SetActive(false);
                break;
            case 4:
                if (GM.player.GetHint(4401).completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.none, 0, 0, "On this tab you can spend points to increase your hero's elemental affinities so they take less and deal more damage on attacks of those types", "Look\nHere", 540);
                    GM.player.GetHint(4401).CompleteHint();
                }
                statsTab.gameObject.SetActive(false);
                damageTab.gameObject.SetActive(false);
                propertiesContainer.gameObject.SetActive(false);
                elementsContainer.gameObject.SetActive(true);
                passiveRarityContainer.gameObject.SetActive(false);
                break;
            case 5:
                if (GM.player.GetHint(4402).completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.down, -275, 161, "You have a choice of upgrading your current passive OR switching to a new one.  The new one will have the same relative % based on possible values.", "Look\nHere", 550);
                    GM.player.GetHint(4402).CompleteHint();
                    
                }
                statsTab.gameObject.SetActive(false);
                damageTab.gameObject.SetActive(false);
                propertiesContainer.gameObject.SetActive(false);
                elementsContainer.gameObject.SetActive(false);
                passiveRarityContainer.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Marks one more completed trial, then ChangeHero(0) keeps the hero and redraws with the
    /// prestige view unlocked.
    /// </summary>
    public void SkipTrial()
    {
        GM.PopUpBox("Trial Skipped", "The requirement for the trail was waived, you dirty cheater.  Go ahead and prestige.", 2, Feature.none, "Icons/UI/exclamation");
        selectedHero.metrics.UpdateMetric(MetricType.trialComplete, 1);
        ChangeHero(0);
    }

    /// <summary>
    /// Choosing the slot that is already chosen clears it and shows the current passive box again;
    /// choosing another slot hides that box. Passive box levels are cleared either way, so
    /// currentlySpent has to be recomputed.
    /// </summary>
    public void ToggleNewPassiveSelection(int which)
    {
        if (which == selectedNewPassiveSlot)
        {
            selectedNewPassiveSlot = -1;
            CustomFunctions.ShowObject(currentPassiveBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            selectedNewPassiveSlot = which;
            CustomFunctions.HideObject(currentPassiveBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }

        passiveUpgBox.ResetLevels();
        CalculateTotalPointCost();
        UpdateAllValues();
        SetNewPassiveButtons();
    }

    /// <summary>
    /// The toggle is applied first and the totals recomputed; if remainingPoints drops below zero
    /// it is undone. E.g. with 100 points left and a cost of 125, the result is −25, so it is
    /// reverted.
    /// </summary>
    public void ToggleRarityUpgrade()
    {
        upgradeRarity = !upgradeRarity;
        SetRarityButtonImage();
        CalculateTotalPointCost();
        UpdateAllValues();
        if (remainingPoints < 0)
        {
            GM.PopUpBox("You Can't Afford That", "You can't afford to increase this hero's rarity!  " + RandGen.GetInsult(), 3, Feature.none, "Icons/UI/exclamation");
            upgradeRarity = !upgradeRarity;
            SetRarityButtonImage();
            CalculateTotalPointCost();
            UpdateAllValues();
        }
    }

    /// <summary>
    /// Remaining points are the stored balance plus the gains minus spending: 50 stored, 200 gained
    /// and 125 spent leaves 125.
    /// </summary>
    public void UpdatePointsBox()
    {
        prevPointsText.text = selectedHero.metrics.GetMetricValue(MetricType.prestigePoints).ToString("n0");
        totalGainedPoints = regularPointsGainedFromPrestige + classPointsGainedFromPrestige + activityPointsGainedFromPrestige + skillSpointsGainedFromPrestige;
        earnedPointsText.text = totalGainedPoints.ToString("n0");
        spentPointsText.text = currentlySpent.ToString("n0");
        remainingPoints = selectedHero.metrics.GetMetricValue(MetricType.prestigePoints) + totalGainedPoints - currentlySpent;
        remainingPointsText.text = remainingPoints.ToString("n0");
    }

    /// <summary>
    /// The boxes are refreshed before the points box, which reads the totals they feed into.
    /// </summary>
    public void UpdateAllValues()
    {
        foreach (PrestigeUpgradeBox box in statUpgBoxes)
        {
            box.UpdateValues();
        }
        
        foreach (PrestigeUpgradeBox box in damageUpgBoxes)
        {
            box.UpdateValues();
        }
        
        foreach (PrestigeUpgradeBox box in propUpgBoxes)
        {
            box.UpdateValues();
        }
        
        foreach (PrestigeUpgradeBox box in elementUpgBoxes)
        {
            box.UpdateValues();
        }
        
        passiveUpgBox.UpdateValues();
        UpdatePointsBox();
    }
}
