/*
 * Runs the dungeon-diving tab. Each frame, elapsed time builds up in tickTime. Once it passes
 * tickPeriod, the whole amount counts down the upgrade-reset timer and advances every occupied
 * diver slot. SetupOnStartup resolves the feature, building and party, rebinds saved dive
 * instances, computes bonuses and upgrade points, and fills the UI from the child-component arrays
 * that Awake collects. The multiplier fields are recomputed by UpdateBonuses and read by the
 * duration, reward and overlay displays. Available upgrade points are always earned minus used,
 * and are shown in the upgrades panel, the overlay and a tooltip.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;

public class DungeonDiverMgr : MonoBehaviour
{
	/// <summary>
	/// Builds up frame time between ticks and is zeroed after each tick, so the full elapsed span,
	/// not just tickPeriod, is applied to the dives and the reset timer.
	/// </summary>
	private float tickTime;
	/// <summary>
	/// A tick fires only once the built-up time is strictly greater than this, so at 60 frames per
	/// second each tick covers a little over one second.
	/// </summary>
	public readonly float tickPeriod = 1f;

	public GameManager GM;
	public GameFeature diverFeature;
	/// <summary>
	/// Cached lazily by GetDiverBuilding and read by AdjustWorkers to find the fortress slot to
	/// refresh.
	/// </summary>
	private Building diverBuilding;
	public Party divingParty;
	public bool isOpen;
	public DiveInstance selectedInstance;
	/// <summary>
	/// Cycles through 1, 5, 10 and 100 in ToggleUpgradePerClick; 100 is shown as "Max" and takes
	/// the max-affordable branch in ShowConfirmationBox.
	/// </summary>
	public int upgradePerClick = 1;

	public Slider diverXpBar;
	public TMP_Text diverXpText;
	public TextMeshProUGUI diverLevelText;
	public TMP_Text workerText;
	public TMP_Text numDiversText;

	public Transform diverSlotGrid;
	/// <summary>
	/// Slot i shows dive instance i, matching the order of the player's diveInstances list in
	/// PopulateInstance.
	/// </summary>
	DiverSlot[] diverSlots;
	public Transform resourceBoxContainer;
	ResourceBox[] resourceBoxes;

	public Hero selectedDiver;

	[Header("Select Dungeon Panel")]
	public Transform selectDungeonPanel;
	public MapData selectedDungeonData;
	public Image heroImage;
	public TMP_Text activityLevelText;
	public TMP_Text combatRatingText;
	public TMP_Text xpPerDiveText;
	public TMP_Text divesToNextLevelText;
	public Image selectedDungeonImage;
	public TMP_Text dungeonDurationText;
	public TMP_Text dungeonCompletionsText;
	public TMP_Text dungeonEnemyStrengthText;
	public TMP_Text pointsPerCompletionText;

	public Transform standardRewardsBox;
	private InventorySlot[] standardRewardsBoxes;
	public Transform uniqueRewardsBox;
	private InventorySlot[] uniqueRewardsBoxes;
	public Button diveButton;
	public Transform dungeonContainer;
	/// <summary>
	/// Button i stands for dungeon map i + 1 in DisplayAvailableDungeons.
	/// </summary>
	Image[] dungeonButtons;

	[Header("Diving Upgrades Panel")]
	public Transform divingUpgradesPanel;
	public Transform scrollingContent;
	public Transform upgradeNodeContainer;
	DiverUpgradeNode[] diverUpgradeNodes;
	public TMP_Text upgradePointAvailableText;
	public TMP_Text upgradePerClickText;
	public Transform upgradeTipImage;
	public Toggle confirmUpgradesToggle;

	[Header("Upgrade Confirmation Panel")]
	public Transform upgConfirmationPanel;
	public DiverUpgradeNode selectedUpgNode;
	public Image confirmationImage;
	public TMP_Text confirmationText;

	[Header("Feature Overlay Panel")]
	public bool overlayOpen;
	public Transform featureOverlay;
	public TMP_Text divingHeroes;
	public TMP_Text divingBonuses;
	public TMP_Text overlayPointsText;
	public TMP_Text overlayPointsEarned;
	public TMP_Text overlayPointsSpent;
	public TMP_Text overlayPointsLeft;
	public TMP_Text overlayResetTimeText;
	public Button overlayResetPointsButton;
	public Transform dungyMetricBox;
	/// <summary>
	/// Image i shows the metrics of the i-th unlocked dungeon when the overlay opens.
	/// </summary>
	private Image[] dungyMetricImages;

	[Header("Calculated Numbers")]
	public int maxDivers;
	public float diveSpeedBonus = 1f;
	public double diveNormalRewardBonus = 1d;
	public double diveSpecialRewardBonus = 1d;
	public double diveCombatPowerBoost = 1d;
	/// <summary>
	/// Holds 0.6 divided by the diveTimeFloor modifier, so a modifier of 1.2 gives 0.5; the overlay
	/// shows it as a percentage.
	/// </summary>
	public float diveFloorBonus = 1f;
	/// <summary>
	/// The overlay shows 0.075 divided by this value; for example, 1.5 gives 0.05.
	/// </summary>
	public float divePerCompIncBonus = 1f;
	public double diveHeroXpBonus = 1d;
	public double diveFeatureXpBonus = 1d;

	public int pointsFromFeature;
	public int pointsFromHeroes;
	public int pointsFromCompletions;
	public int pointsFromBuilding;
	public int pointsFromGlobalMod;
	public int earnedUpgPoints;
	public int usedUpgPoints;
	/// <summary>
	/// Recomputed as earnedUpgPoints minus usedUpgPoints wherever it is refreshed.
	/// </summary>
	public int availableUpgPoints;

	/// <summary>
	/// Fills every component array once. Almost every other method indexes these arrays, so they
	/// must exist before setup or display code runs.
	/// </summary>
	void Awake(){
		// Populate component arrays
		dungyMetricImages = dungyMetricBox.GetComponentsInChildren<Image>();
		resourceBoxes = resourceBoxContainer.GetComponentsInChildren<ResourceBox>();
		standardRewardsBoxes = standardRewardsBox.GetComponentsInChildren<InventorySlot>();
		uniqueRewardsBoxes = uniqueRewardsBox.GetComponentsInChildren<InventorySlot>();
		dungeonButtons = dungeonContainer.GetComponentsInChildren<Image>();
		diverSlots = diverSlotGrid.GetComponentsInChildren<DiverSlot>();
		diverUpgradeNodes = upgradeNodeContainer.GetComponentsInChildren<DiverUpgradeNode>();
	}

	// Update is called once per frame
	void Update(){
		// While the game is paused or the feature is locked, tickTime does not grow, so no backlog
		// of time is applied on resuming.
		if (GM.gameIsRunning) {
			if (diverFeature.unlocked) {
				tickTime += Time.deltaTime;
				if (tickTime > tickPeriod) {
					// The timer may go below zero. UpdateOverlayTimer treats any value at or below
					// zero as ready.
					GM.player.dungeonDivers.resetUpgradesTimer -= tickTime;
					AdvanceAllInstances(tickTime);
					if (overlayOpen) {
						UpdateOverlayTimer();
					}
					tickTime = 0f;
				}
			}
		}
	}

	/// <summary>
	/// The order matters here. The feature and building are resolved first because AdjustWorkers
	/// reads both. Instances are rebound to their hero and dungeon data before PopulateInstance
	/// loads them into slots. The earned and spent point calculations run before the available
	/// total is derived.
	/// </summary>
	public void SetupOnStartup() {
		diverFeature = GM.player.GetFeature(Feature.dungeonDiving);
		GetDiverBuilding();

		// Find the party
		divingParty = GM.heroMgr.GetParty(Activities.dungeonDive);

		// Restores each saved instance's hero and map data from its stored IDs, so the slots can
		// show them.
		PopulateInstancesOnStartup();
		UpdateSettings();
		// Runs ahead of PopulateInstance, which prints maxDivers in the diver count text.
		GM.player.dungeonDivers.CalculateMaxDivers(GM);
		PopulateInstance();
		UpdateFeatureXP();
		UpdateBonuses();

		// Upgrade node setup
		GM.player.dungeonDivers.CalculateEarnedUpgradePoints(GM);
		GM.player.dungeonDivers.CalculateSpentUpgradePoints(GM);
		// For example, 40 earned and 25 used leaves 15 available to spend.
		availableUpgPoints = earnedUpgPoints - usedUpgPoints;
		upgradePointAvailableText.text = availableUpgPoints.ToString("n0");
		LoadNodes();
		UpdateUpgradeTip();

		// Set controls panel back to 0
		AdjustWorkers(0);

		// Set resource boxes to not update for now
		foreach (ResourceBox box in resourceBoxes) {
			// Binds each box to the player's resource of the same type. The updateFrequency of
			// 1500 keeps these boxes out of CheckForNewDiveResources, which only shows boxes whose
			// frequency is zero or less.
			box.AssignResource(GM.player.GetResource(box.resource.type), 0.5f, false);
			box.updateFrequency = 1500f;
		}

		// Reset position of upgrades panel
		Vector3 pos = scrollingContent.position;
		// Sets the world-space x and y of the scroll content, not its local position; z is left
		// unchanged.
		pos.x = 0;
		pos.y = 0;
		scrollingContent.position = pos;
	}

	/// <summary>
	/// Runs each time the tab opens. It swaps the music, recomputes earned points and the diver
	/// cap, and refreshes resources and bonuses. It then shows one of two one-time welcome hints,
	/// depending on whether the diving party has heroes.
	/// </summary>
	public void ActivateTab() {
		BGMcontroller.Instance.SwapMusic(AudioTrack.dungeonDiving, GM.player.settings.audioVolume);
		GM.headerMgr.InitiateSpecialRotation(10);

		GM.player.dungeonDivers.CalculateEarnedUpgradePoints(GM);
		GM.player.dungeonDivers.CalculateMaxDivers(GM);

		UpdateAllResources();
		UpdateBonuses();
		CheckForNewDiveResources();
		isOpen = true;

		// Check whether there are any heroes at all
		if (GM.heroMgr.GetParty(Activities.dungeonDive).heroes.Count == 0) {
			Hint hint = GM.player.GetHint(700);
			if (!hint.completed) {
				GM.GenerateHintBox(ArrowDirection.none, 0f, 0f, "Welcome to the Dungeon Divers feature.  You have no diving heroes.  Go set a hero to the diving activity and then come back.", "", 0);
				hint.CompleteHint();
			}
		}
		else {
			// Welcome to the diving feature
			Hint hint = GM.player.GetHint(701);
			if (!hint.completed) {
				GM.GenerateHintBox(ArrowDirection.none, 0f, 0f, "Welcome to the Dungeon Divers feature.  Here heroes sneak through dungeons you've previously completed for rewards and upgrade points.", "", 702);
				hint.CompleteHint();
			}
		}
	}

	/// <summary>
	/// Advances every occupied slot by the same duration and returns the total completions. For
	/// example, slots completing 0, 2 and 1 dives return 3. The XP bar is refreshed only when at
	/// least one dive completes. The offline flag is passed through to each slot.
	/// </summary>
	public int AdvanceAllInstances(float duration, bool offline = false) {
		bool progress = false;
		int diveCompletions = 0;
		foreach (DiverSlot slot in diverSlots) {
			if (slot.diveInstance != null) {
				// The return value is the number of dives this slot finished within the duration.
				int complete = slot.AdvanceProgress(duration, offline);
				// For detecting whether any progress occurs - if it does it'll need to update stuff
				if (complete > 0) {
					progress = true;
				}
				diveCompletions += complete;
			}
		}
		if (progress) {
			UpdateFeatureXP();
		}
		return diveCompletions;
	}

	/// <summary>
	/// An amount of -1 removes a worker but never goes below zero. An amount of +1 adds one only if
	/// the fortress has a free worker. An amount of 0 only refreshes the text and the building
	/// slot. Any other value leaves the count unchanged, but since it is nonzero it still
	/// recomputes bonuses and the header.
	/// </summary>
	public void AdjustWorkers(int amount) {
		if (amount == -1) {
			if (diverFeature.assignedWorkers > 0) {
				diverFeature.assignedWorkers--;
			}
		}
		else if (amount == 1) {
			if (GM.player.fortress.GetAvailableWorkers(GM) > 0) {
				diverFeature.assignedWorkers++;
			}
		}
		workerText.text = diverFeature.assignedWorkers.ToString("n0");
		// Workers feed the worker bonus in UpdateBonuses, so any change must recompute the speed
		// bonus and the overlay.
		if (amount != 0) {
			// Send it to other areas that need updating
			UpdateBonuses();
			GM.headerMgr.UpdateWorkerHeaderText();
			if (overlayOpen) {
				UpdateOverlayBonuses();
			}
		}
		// Update fort building display
		GM.fortressMgr.GetBuildingSlot(diverBuilding.id).UpdateWorkers();
	}

	public void CancelUpgrade() {
		CustomFunctions.HideObject(upgConfirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	/// <summary>
	/// Needs selectedDungeonData to be set; the dive button is only enabled once
	/// DisplaySelectedDungeon sets it. The instance is changed only when the dungeon differs, and
	/// the new data and ID are assigned before SetDuration recomputes its time.
	/// </summary>
	public void ChangeDiveDungeon() {
		if (selectedInstance.dungeonID != selectedDungeonData.mapLevel) {
			selectedInstance.dungeonData = selectedDungeonData;
			selectedInstance.dungeonID = selectedDungeonData.mapLevel;
			selectedInstance.SetDuration(GM);
		}
		HideDungeonSelectionPanel();
		PopulateInstance();
	}

	public void CheckForNewDiveResources() {
		foreach (ResourceBox box in resourceBoxes) {
			// Shows only boxes that hold a positive amount and whose updateFrequency is zero or
			// less.
			if (box.resource.amount > 0 && box.updateFrequency <= 0f) {
				box.ShowThis(1f);
			}
		}
	}

	/// <summary>
	/// A locked node unlocks only when every required node has reached its paired level.
	/// unlockNodeRequired and unlockLevelsRequired are matched by index. For example, requiring
	/// nodes [3, 7] at levels [2, 1], with node 7 still at level 0, keeps the node locked. A node
	/// with no requirements unlocks at once.
	/// </summary>
	public void CheckForUnlocks() {
		foreach (DiverUpgradeNode node in diverUpgradeNodes) {
			if (!node.upgrade.unlocked) {
				int index = 0;
				bool unlock = true;
				foreach (int reqNode in node.data.unlockNodeRequired) {
					// Get the upgrade level of the required node
					if (GM.player.dungeonDivers.GetDiverUpgrade(reqNode).level < node.data.unlockLevelsRequired[index]) {
						unlock = false;
					}
					index++;
				}
				if (unlock) {
					node.UnlockNode();
				}
			}
		}
	}

	/// <summary>
	/// Tries up to upgradePerClick levels and stops at the first Upgrade call that returns false.
	/// In Max mode that means at most 100 attempts.
	/// </summary>
	public void ConfirmUpgrade() {
		for (int i = 0; i < upgradePerClick; i++) {
			if (!selectedUpgNode.Upgrade()) {
				break;
			}
		}
		CustomFunctions.HideObject(upgConfirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	public void DeactivateTab() {
		GM.headerMgr.EndSpecialRotation();
	}

	/// <summary>
	/// Walks dungeon numbers 1 to highestMapAvailable and puts each in button i, then hides every
	/// remaining button. A dungeon that is unlocked but not yet completed is shown but cannot be
	/// clicked. The dungeon the selected instance is currently diving is labelled as such.
	/// </summary>
	public void DisplayAvailableDungeons() {
		int i = 0;
		for (; i <= GM.player.maps.highestMapAvailable - 1; i++){
			Map map = GM.player.maps.GetMap(MapType.dungeon, i + 1);
			if (map.unlocked) {
				// Called before map.data is read for the tooltip text below.
				map.GetData();
				// Tell where the diving hero is
				if (map.mapLevel == selectedInstance.dungeonID) {
					dungeonButtons[i].GetComponentInChildren<TMP_Text>().text = "Currently\nDiving";
				}
				else {
					dungeonButtons[i].GetComponentInChildren<TMP_Text>().text = "";
				}
				dungeonButtons[i].gameObject.SetActive(true);
				if (map.mapComplete) {
					dungeonButtons[i].GetComponent<Button>().interactable = true;
					GM.tooltipPopup.tooltips[dungeonButtons[i].name] = "Dungeon " + map.mapLevel.ToString() + " - " + map.data.mapName + "\n\nDungeon has been completed and is available for diving";
				}
				else {
					dungeonButtons[i].GetComponent<Button>().interactable = false;
					GM.tooltipPopup.tooltips[dungeonButtons[i].name] = "Dungeon " + map.mapLevel.ToString() + " - " + map.data.mapName + "\n\nDungeon has not been completed - diving is unavailable";
				}
			}
			else {
				dungeonButtons[i].gameObject.SetActive(false);
			}
		}
		for (; i < dungeonButtons.Length; i++) {
			dungeonButtons[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns early when the same dungeon is already displayed, which is why
	/// ShowDungeonSelectionPanel clears selectedDungeonData. The dive button is disabled when the
	/// chosen dungeon is the one the instance is already diving.
	/// </summary>
	public void DisplaySelectedDungeon(int dungeonID) {
		if (selectedDungeonData != null) {
			if (selectedDungeonData.mapLevel == dungeonID) {
				return;
			}
		}

		selectedDungeonImage.gameObject.SetActive(true);
		// The sprite is loaded by dungeon number, so every dungeon needs a matching node image in
		// Resources.
		selectedDungeonImage.sprite = Resources.Load<Sprite>("Maps/Nodes/dungeon" + dungeonID.ToString());
		diveButton.interactable = true;

		// Get the dungeon you're interested in
		Map dungeonMap = GM.player.maps.GetMap(MapType.dungeon, dungeonID);
		selectedDungeonData = dungeonMap.GetData();

		// The base dive duration is divided by the speed bonus and then by the book bonus. For
		// example, 600 seconds with a speed of 1.5 and a book bonus of 2 shows 200 seconds.
		dungeonDurationText.text = DisplayConversions.FormatTime_D_H_M_S(selectedDungeonData.GetDiveDuration(selectedInstance.hero, GM, dungeonMap) / GM.dungeonDiverMgr.diveSpeedBonus
			/ (float)GM.player.library.GetBookBonus(Book.militaOSTClear, GM, selectedInstance.hero), 2);

		dungeonEnemyStrengthText.text = selectedDungeonData.baseEnemyStats.ToString("n0");
		dungeonCompletionsText.text = dungeonMap.metrics.GetMetricValue(MetricType.diveCompletions).ToString("n0");
		pointsPerCompletionText.text = selectedDungeonData.pointsPerCompletion.ToString("n0");
		if (selectedInstance.dungeonID == dungeonID) {
			diveButton.interactable = false;
		}
		else {
			diveButton.interactable = true;
		}

		// Xp per dive and levels to next level
		double xpPerDive = selectedInstance.hero.GainActivityExp(Activities.dungeonDive,
			 CustomFunctions.GetDungeonDiveExpAmount(GM, dungeonID, 1f), GM, true);
		// Rounds up, so 1000 XP needed at 300 per dive shows 4 dives. The XP value comes from the
		// GainActivityExp call above, which is passed true.
		int divesToLevel = Mathf.CeilToInt((float)selectedInstance.hero.GetActivityProgress(Activities.dungeonDive).GetExpForNextLevel() / (float)xpPerDive);
		xpPerDiveText.text = DisplayConversions.Display_KMBT(xpPerDive);
		divesToNextLevelText.text = DisplayConversions.ConvertNumberForDisplay(divesToLevel);

		int boxIndex = 0;
		foreach (Resource res in selectedDungeonData.uniqueDiveRewards) {
			// The reward is copied before the bonus is applied, so the map's own reward list is
			// not scaled. Each reward needs its own slot, and slots left over are hidden below.
			Resource dupeRes = new Resource(res.type, res.amount);
			dupeRes.amount *= diveSpecialRewardBonus;
			uniqueRewardsBoxes[boxIndex].gameObject.SetActive(true);
			uniqueRewardsBoxes[boxIndex].AddResource(dupeRes);
			boxIndex++;
		}
		for (; boxIndex < uniqueRewardsBoxes.Length; boxIndex++) {
			uniqueRewardsBoxes[boxIndex].gameObject.SetActive(false);
		}

		boxIndex = 0;
		foreach (Resource res in selectedDungeonData.standardDiveRewards) {
			Resource dupeRes = new Resource(res.type, res.amount);
			dupeRes.amount *= diveNormalRewardBonus;
			standardRewardsBoxes[boxIndex].gameObject.SetActive(true);
			standardRewardsBoxes[boxIndex].AddResource(dupeRes);
			boxIndex++;
		}
		for (; boxIndex < standardRewardsBoxes.Length; boxIndex++) {
			standardRewardsBoxes[boxIndex].gameObject.SetActive(false);
		}

		Hint hint = GM.player.GetHint(704);
		if (!hint.completed) {
			GM.GenerateHintBox(ArrowDirection.left, -111f, -118f, "Here is diving information for that dungeon.  Dungeons take 5% longer each time they are completed.", "Look\nHere", 0);
			hint.CompleteHint();
		}
	}

	/// <summary>
	/// The diving XP bonus is applied first. Above level 5, the XP is then scaled by 0.97 raised to
	/// the feature level. For example, 100 XP at level 10 becomes about 73.7. Levels 5 and below
	/// are not scaled, so the multiplier drops from 1 to about 0.83 at level 6.
	/// </summary>
	public void GainFeatureXP(double amount) {
		// Boost first - then scale down at higher levels
		amount *= diveFeatureXpBonus;
		if (diverFeature.level > 5) {
			amount *= System.Math.Pow(0.97, diverFeature.level);
		}
		diverFeature.GainXP(amount, GM);
		UpdateFeatureXP();
	}

	public Building GetDiverBuilding() {
		// Fetches building 67 the first time, and again whenever the cached building has an id of
		// 0.
		if (diverBuilding == null) {
			diverBuilding = GM.player.fortress.GetBuilding(67);
		}
		else if (diverBuilding.id == 0) {
			diverBuilding = GM.player.fortress.GetBuilding(67);
		}
		return diverBuilding;
	}

	public int GetTotalNumberOfDives() {
		int totalDives = 0;
		foreach (Map dungeon in GM.player.maps.dungeons) {
			// Each dungeon's completion metric is converted to int before summing, so the total is
			// the int sum over every dungeon.
			totalDives += Convert.ToInt32(dungeon.metrics.GetMetricValue(MetricType.diveCompletions));
		}
		return totalDives;
	}

	public void HideDungeonSelectionPanel() {
		CustomFunctions.HideObject(selectDungeonPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	public void HideUpgradePanel() {
		CustomFunctions.HideObject(divingUpgradesPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	public void LoadNodes(){
		foreach (DiverUpgradeNode node in diverUpgradeNodes) {
			node.LoadUpgrade();
		}
	}

	/// <summary>
	/// Loads instance i into slot i and hides the slots beyond the instance count. The count text
	/// reads as, for example, "2 / 3".
	/// </summary>
	public void PopulateInstance() {
		int index = 0;
		foreach (DiveInstance instance in GM.player.dungeonDivers.diveInstances) {
			diverSlots[index].LoadInstance(instance);
			index++;
		}
		for (; index < diverSlots.Length; index++) {
			diverSlots[index].HideSlot();
		}

		numDiversText.text = GM.player.dungeonDivers.diveInstances.Count.ToString() + " / " + maxDivers.ToString();
	}

	public void PopulateInstancesOnStartup() {
		foreach (DiveInstance instance in GM.player.dungeonDivers.diveInstances) {
			// Instances with a dungeonID of 0 are not rebound, so their hero and map data are left
			// untouched.
			if (instance.dungeonID != 0) {
				instance.hero = GM.player.GetHero(instance.heroID);
				instance.dungeonData = MapDB.GetMapData(MapType.dungeon, instance.dungeonID);
			}
		}
	}

	/// <summary>
	/// Works out how many levels and how many points the next confirm would use. 1x uses the node's
	/// single cost. Max (100) asks the node data for the most levels the available points can buy.
	/// 5x and 10x are capped at the levels left to the maximum; for example, 10x with 3 levels
	/// remaining shows 3 levels and their combined cost.
	/// </summary>
	public void ShowConfirmationBox(DiverUpgradeNode node) {
		CustomFunctions.ShowObject(upgConfirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		selectedUpgNode = node;
		confirmationImage.sprite = node.upgradeImage.sprite;

		// Check for single upgrade or multiple about to be performed
		int cost;
		int levels = 1;

		switch (upgradePerClick) {
			// 1x selected
			case 1: {
				cost = node.cost;
				break;
			}
			// Max selected
			case 100: {
				// Both values are based on availableUpgPoints, so it should be current before this
				// panel opens.
				cost = node.data.CalculateCostForMaxAffordable(node.upgrade.level, availableUpgPoints);
				levels = node.data.CalculateMaxAffordableLevels(node.upgrade.level, availableUpgPoints);
				break;
			}
			// 5x or 10x selected
			default: {
				if (node.data.CalculateLevelsToMax(node.upgrade.level) < upgradePerClick) {
					levels = node.data.CalculateLevelsToMax(node.upgrade.level);
				}
				else {
					levels = upgradePerClick;
				}
				cost = node.data.CalcCostForMultipleLevels(node.upgrade.level, levels);
				break;
			}
		}
		confirmationText.text = "Confirm upgrading\n\n<smallcaps>" + node.data.name + "</smallcaps>\n"
			+ node.data.desc + "\n\n" + levels.ToString() + " times for " + cost.ToString() + " upgrade points?";
	}

	/// <summary>
	/// Refreshes the available points and the tooltip, then updates every node's affordability so
	/// that it matches those points.
	/// </summary>
	public void ShowDivingUpgradesPanel() {
		CustomFunctions.ShowObject(divingUpgradesPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		UpdatePointsAvailable();
		UpdateUpgradeTip();
		// Goes through and updates affordability
		foreach (DiverUpgradeNode node in diverUpgradeNodes) {
			node.UpdateAffordability();
		}

		Hint hint = GM.player.GetHint(702);
		if (!hint.completed) {
			GM.GenerateHintBox(ArrowDirection.none, 0f, 0f, "This is the upgrade panel where you can spend your dungeon diving upgrade points.", "", 710);
			hint.CompleteHint();
		}
	}

	/// <summary>
	/// Shows the chosen hero's details and clears any earlier dungeon selection. The duration and
	/// XP figures shown later come from selectedInstance.hero, not from this parameter.
	/// </summary>
	public void ShowDungeonSelectionPanel(Hero hero) {
		CustomFunctions.ShowObject(selectDungeonPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		UpdateBonuses();
		heroImage.sprite = Resources.Load<Sprite>("Avatars/" + hero.avatar.ToString());
		activityLevelText.text = hero.GetActivityProgress(Activities.dungeonDive).level.ToString("n0");
		combatRatingText.text = hero.GetCombatRating(GM, true).ToString("n0");

		// Clear data
		selectedDungeonImage.gameObject.SetActive(false);
		dungeonDurationText.text = "--";
		xpPerDiveText.text = "";
		pointsPerCompletionText.text = "";
		dungeonCompletionsText.text = "--";
		divesToNextLevelText.text = "";
		dungeonEnemyStrengthText.text = "--";
		diveButton.interactable = false;
		// Clearing this lets the next click on any dungeon, including the one picked before, pass
		// the early return in DisplaySelectedDungeon.
		selectedDungeonData = null;
		foreach (InventorySlot slot in standardRewardsBoxes) {
			slot.gameObject.SetActive(false);
		}
		foreach (InventorySlot slot in uniqueRewardsBoxes) {
			slot.gameObject.SetActive(false);
		}

		DisplayAvailableDungeons();

		// Hint
		Hint hint = GM.player.GetHint(703);
		if (!hint.completed) {
			GM.GenerateHintBox(ArrowDirection.none, 0f, 0f, "This is the dungeon selection panel.  Choose a dungeon to see more about it", "", 0);
			hint.CompleteHint();
		}
	}

	public void ToggleConfirmUpgrades() {
		// The setting lives in the player's diver data. UpdateSettings then mirrors it onto the
		// toggle without firing the toggle's callback again.
		GM.player.dungeonDivers.confirmUpgrades = !GM.player.dungeonDivers.confirmUpgrades;
		UpdateSettings();
	}

	/// <summary>
	/// On opening, it recomputes bonuses and points before filling the overlay text, the reset
	/// timer and the per-dungeon metrics. overlayOpen is flipped at the end, so Update refreshes
	/// the timer only while the overlay is shown.
	/// </summary>
	public void ToggleOverlay() {
		if (overlayOpen) {
			CustomFunctions.HideObject(featureOverlay.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		}
		else {
			CustomFunctions.ShowObject(featureOverlay.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
			// Update text
			UpdateBonuses();
			GM.player.dungeonDivers.CalculateEarnedUpgradePoints(GM);
			GM.player.dungeonDivers.CalculateSpentUpgradePoints(GM);

			divingHeroes.text = divingParty.heroes.Count.ToString();
			overlayPointsText.text = "\n" + pointsFromFeature.ToString("n0") + "\n" + pointsFromHeroes.ToString("n0")
				+ "\n" + pointsFromCompletions.ToString("n0") + "\n" + pointsFromBuilding.ToString("n0") + "\n" + pointsFromGlobalMod.ToString("n0");
			overlayPointsEarned.text = earnedUpgPoints.ToString("n0");
			overlayPointsSpent.text = usedUpgPoints.ToString("n0");
			overlayPointsLeft.text = availableUpgPoints.ToString("n0");
			UpdateOverlayTimer();

			UpdateOverlayBonuses();

			// Populate dungeon metrics
			int dungeonID = 1;
			// dungeonID only advances past unlocked maps. Once a missing or locked map is reached,
			// every later image checks the same ID and stays hidden.
			for (int i = 0; i < dungyMetricImages.Length; i++) {
				Map map = GM.player.maps.GetMap(MapType.dungeon, dungeonID);
				if (map == null) {
					dungyMetricImages[i].gameObject.SetActive(false);
				}
				else {
					if (!map.unlocked) {
						dungyMetricImages[i].gameObject.SetActive(false);
					}
					else {
						dungyMetricImages[i].gameObject.SetActive(true);
						MapData data = MapDB.GetMapData(MapType.dungeon, dungeonID);
						dungyMetricImages[i].sprite = Resources.Load<Sprite>("Maps/Nodes/dungeon" + data.mapLevel.ToString());
						GM.tooltipPopup.tooltips[dungyMetricImages[i].name] = "Dungeon " + dungeonID.ToString() + "\n" + data.mapName;
						int metrics = Convert.ToInt32(map.metrics.GetMetricValue(MetricType.diveCompletions));
						// Points from a dungeon are its completions times its pointsPerCompletion;
						// for example, 12 completions at 5 points each give 60.
						int points = metrics * data.pointsPerCompletion;
						dungyMetricImages[i].GetComponentsInChildren<TMP_Text>()[0].text = metrics.ToString() + "\n" + points.ToString();
						dungeonID++;
					}
				}
			}
		}
		overlayOpen = !overlayOpen;
	}

	/// <summary>
	/// Moves 1 to 5 to 10 to 100 and back to 1. The label shows "Max" for 100 and, for example,
	/// "5x" otherwise.
	/// </summary>
	public void ToggleUpgradePerClick() {
		switch (upgradePerClick) {
			case 1: {
				upgradePerClick = 5;
				break;
			}
			case 5: {
				upgradePerClick = 10;
				break;
			}
			case 10: {
				upgradePerClick = 100;
				break;
			}
			case 100: {
				upgradePerClick = 1;
				break;
			}
		}
		if (upgradePerClick == 100) {
			upgradePerClickText.text = "Max";
		}
		else {
			upgradePerClickText.text = upgradePerClick.ToString() + "x";
		}
	}

	public void UpdateAffordability() {
		foreach (DiverUpgradeNode node in diverUpgradeNodes) {
			node.UpdateAffordability();
		}
	}

	public void UpdateAllResources() {
		foreach (ResourceBox resBox in resourceBoxes) {
			resBox.UpdateAmountDisplayed();
		}
	}

	public void UpdateBonuses() {
		// The worker bonus only scales dive speed; the other multipliers come straight from the
		// global modifiers.
		float workerBonus = (float)diverFeature.GetWorkerBonus(0.01, GM);

		GM.GetGlobalModValue(GlobalModTypes.diveBoost, true, ModType.mult);

		diveSpeedBonus = (float)GM.GetGlobalModValue(GlobalModTypes.diveSpeed, true, ModType.mult) * workerBonus;
		diveNormalRewardBonus = GM.GetGlobalModValue(GlobalModTypes.diveNormalRewards, true, ModType.mult);
		diveSpecialRewardBonus = GM.GetGlobalModValue(GlobalModTypes.diveSpecialRewards, true, ModType.mult);
		diveCombatPowerBoost = GM.GetGlobalModValue(GlobalModTypes.diveCombatPower, true, ModType.mult);
		// A larger diveTimeFloor modifier lowers the stored floor fraction.
		diveFloorBonus = 0.6f / (float)GM.GetGlobalModValue(GlobalModTypes.diveTimeFloor, true, ModType.mult);
		divePerCompIncBonus = (float)GM.GetGlobalModValue(GlobalModTypes.diveTimeIncreasePerCompetion, true, ModType.mult);

		diveHeroXpBonus = GM.GetGlobalModValue(GlobalModTypes.diveHeroXP, true, ModType.mult);
		diveFeatureXpBonus = GM.GetGlobalModValue(GlobalModTypes.diveFeatureXP, true, ModType.mult);
	}

	public void UpdateFeatureXP() {
		diverLevelText.text = diverFeature.level.ToString("n0");
		diverXpBar.value = diverFeature.GetXpPercentage();
		diverXpText.text = diverFeature.GetXpString();
	}

	public void UpdateOverlayBonuses() {
		// Each value sits on its own line in a fixed order, so the overlay's lines line up only if
		// that order is kept.
		divingBonuses.text = maxDivers.ToString() + "\n" + DisplayConversions.Xmult(diveSpeedBonus, 2) + "\n" + DisplayConversions.Xmult(diveSpecialRewardBonus, 2)
			+ "\n" + DisplayConversions.Xmult(diveNormalRewardBonus, 2) + "\n" + DisplayConversions.Xmult(diveCombatPowerBoost, 2)
			+ "\n" + DisplayConversions.Percentage(diveFloorBonus, 1) + "\n" + DisplayConversions.Display_KMBT(pointsFromGlobalMod) + "\n" + DisplayConversions.Percentage(0.075f / divePerCompIncBonus, 2) + "\n"
			+ DisplayConversions.Xmult(diveHeroXpBonus, 2) + "\n" + DisplayConversions.Xmult(diveFeatureXpBonus, 2) + "\n";
	}

	public void UpdateOverlayTimer() {
		// If time is past due on reset, change button to now
		if (GM.player.dungeonDivers.resetUpgradesTimer <= 0f) {
			overlayResetPointsButton.interactable = true;
			overlayResetTimeText.text = "Now!";
		}
		else {
			overlayResetPointsButton.interactable = false;
			overlayResetTimeText.text = DisplayConversions.FormatTime_D_H_M_S(GM.player.dungeonDivers.resetUpgradesTimer, 2);
		}
	}

	public void UpdatePointsAvailable() {
		// Recomputed from the current earned and used totals, so those must be refreshed first if
		// points have changed.
		availableUpgPoints = earnedUpgPoints - usedUpgPoints;
		upgradePointAvailableText.text = GM.dungeonDiverMgr.availableUpgPoints.ToString("n0");
	}

	public void UpdateSettings() {
		confirmUpgradesToggle.SetIsOnWithoutNotify(GM.player.dungeonDivers.confirmUpgrades);
	}

	public void UpdateUpgradeTip() {
		// The tooltip is keyed by the tip image's name and lists each source of points, plus the
		// total spent.
		GM.tooltipPopup.tooltips[upgradeTipImage.name] = "Points earned from:\nFeature Levels: " + pointsFromFeature.ToString() + "\nHero Activity Levels: "
			+ pointsFromHeroes.ToString() + "\nDive Completions: " + pointsFromCompletions.ToString() + "\nDiver's Den Building: " + pointsFromBuilding.ToString()
			+ "\nBonus Points: " + pointsFromGlobalMod.ToString() + "\n\nPoints Spent: " + usedUpgPoints.ToString();
	}
}
