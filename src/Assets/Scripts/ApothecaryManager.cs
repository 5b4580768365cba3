/*
 * Drives the apothecary feature. A MonoBehaviour Update runs three timers: every second it
 * advances store restock, distillers and brewers; every 30.7 seconds it recomputes cached
 * multipliers and upgrade points; every 300.2 seconds it pays hero and worker income and charges
 * storage fees. Long-lived data sits on GM.player.apothecary (store stock, storage stacks,
 * distillers, brewers, upgrade levels). This class keeps UI references, the current selection and
 * amount for each subscreen, and the multipliers cached by UpdateBonuses. SetupOnStartup must run
 * once player data exists, because it fills apothecaryFeature, apothecaryParty and
 * marketplaceCredits, which nearly every method reads. Each screen follows the same path: select a
 * slot, adjust the amount through ChangeQuantityButton, then commit, after which grids and cost
 * labels are redrawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//Handles all things related to the data tracking and UI for the apothecary feature
public class ApothecaryManager : MonoBehaviour
{
	/// <summary>
	/// Game-wide manager through which player data, inventory, heroes, achievements, tooltips and
	/// popups are reached; it is assigned in the inspector and dereferenced by Update and most
	/// handlers without a null check.
	/// </summary>
	public GameManager GM;

	/// <summary>
	/// The subscreen currently open. Within this class only SetupOnStartup and SetScreen assign it.
	/// CancelButton, ChangeQuantityButton, SelectItem, AwardCredits, ActivateTab and
	/// ValidateAmountEntered branch on it, and Update refreshes the restock countdown only while it
	/// is purchase.
	/// </summary>
	public ApothecaryMode apothecaryMode = ApothecaryMode.none;

	/// <summary>
	/// Seconds between main ticks. DistillStuff and BrewStuff are handed this fixed value, not the
	/// time actually accumulated.
	/// </summary>
	private readonly float apothecaryTickPeriod = 1f;
	/// <summary>
	/// Starts at 0.172 rather than 0. With bonusTickTime starting at 3.6 and payTickTime at 0, the
	/// three timers do not come due on the same frame.
	/// </summary>
	private float apothecaryTickTime = 0.172f;

	/// <summary>
	/// Bonus ticks reset their counter to zero, so any time past 30.7 seconds on the firing frame
	/// is dropped rather than carried over.
	/// </summary>
	private readonly float bonusTickPeriod = 30.7f; //how often auto gain events are processed  ** Don't set to a value that will cause processing to overlap and skip stuff  ie 300, set things to ???.?f instead
	private float bonusTickTime = 3.6f; //Will progress time to help stagger auto gains

	/// <summary>
	/// Length of a pay cycle in seconds. The same figure is passed as the duration to
	/// ProcessHeroWorkerCreditPay and CalculateStorageCharge, so income and fees cover exactly one
	/// period each time.
	/// </summary>
	private readonly float payTickPeriod = 300.2f;
	/// <summary>
	/// Unlike the other timers, this one is reduced by the period instead of zeroed, so overshoot
	/// carries into the next cycle; e.g. 300.5 seconds leaves 0.3.
	/// </summary>
	private float payTickTime;

	/// <summary>
	/// apothecaryFeature and apothecaryParty are overwritten in SetupOnStartup from the player and
	/// the hero manager, so inspector values only matter before that call.
	/// </summary>
	[Header("Apothecary XP Bar / Feature")]
	public GameFeature apothecaryFeature;
	public Party apothecaryParty;
	public Slider apothecaryXpBar;
	public TMP_Text apothecaryXpText;
	public TextMeshProUGUI apothecaryLevelText;
	public TextMeshProUGUI workerText;

	/// <summary>
	/// Cached count of spendable upgrade points. SetupOnStartup, UpdateUpgradePoints and the bonus
	/// tick refresh it, but the labels only pick it up on the next one-second tick or after an
	/// upgrade is bought.
	/// </summary>
	private int upgradePoints;

	/// <summary>
	/// The player's market credit resource, fetched in SetupOnStartup. LoadDistiller and
	/// StartBrewing compare its amount against costs, and the storage transfer button is disabled
	/// while it is zero or less.
	/// </summary>
	public Resource marketplaceCredits;
	/// <summary>
	/// Shows CalculateStorageCharge for 3600 seconds. UpdateStoragePerHourCost refreshes it after
	/// anything that changes stored quantities or the storage cost multiplier.
	/// </summary>
	public TextMeshProUGUI storageCostPerHourText;
	/// <summary>
	/// Written only by ProcessHeroWorkerCreditPay in its check mode, which SetupOnStartup and
	/// AdjustWorkers call with a 3600 second span.
	/// </summary>
	public TextMeshProUGUI incomeCostPerHourText;

	#region Menu Stuffs
	/// <summary>
	/// All seven subscreens are hidden instantly in Start, and SetScreen then shows them one at a
	/// time.
	/// </summary>
	[Header("Subscreens")]
	public Transform purchaseSubscreen;
	public Transform donateSubscreen;
	public Transform storageSubscreen;
	public Transform brewSubscreen;
	public Transform distillSubscreen;
	public Transform databaseSubscreen;
	public Transform upgradesSubscreen;

	/// <summary>
	/// SetScreen tints the active mode's button green and the previous mode's button white.
	/// CheckButtons also locks the distill pair below feature level 1 and the brew pair below level
	/// 3.
	/// </summary>
	[Header("Buttons")]
	public Transform largeButtonPanel;
	public Transform smallButtonPanel;
	public Button purchaseButton;
	public Button storageButton;
	public Button donateButton;
	public Button brewButton;
	public Button brewButtonBig;
	public Button distillButton;
	public Button distillButtonBig;
	public Button databaseButton;
	public Button upgradesButton;

	[Header("Global Text")]
	public TextMeshProUGUI apothecaryChatText;
	public TextMeshProUGUI upgradePointsText;
	#endregion

	#region Purchase Screen Stuffs
	/// <summary>
	/// UpdateStoreStock moves purchase pages forward 18 stock entries at a time, while
	/// ChangePurchasePage sizes its page count from storeSellSlots.Length.
	/// </summary>
	[Header("Purchase Screen")]
	public Transform storeSellSlotContainer; //for automatically assigning the below
	/// <summary>
	/// Filled in Awake from storeSellSlotContainer's children in hierarchy order, which is the
	/// order stock entries are laid into.
	/// </summary>
	private StoreSellSlot[] storeSellSlots;
	public StoreSellSlot selectedPurchaseGridSlot;
	public StoreSellSlot selectedPurchaseItemSlot;
	public TMP_InputField purchaseItemAmountInput;
	public TextMeshProUGUI inventorySpaceLeftText;
	public TextMeshProUGUI storeRestockText;
	public Button purchaseItemButton;
	public CostBoxSimple purchCostBox;
	public CostBoxSimple afterDiscountCostBox;
	public Transform totalCostContainer;
	public Transform discountCostContainer;
	public Transform purchPrevPage;
	public Transform purchNextPage;
	public TMP_Text purchPageText;
	/// <summary>
	/// Zero-based purchase page; ChangePurchasePage wraps it between 0 and its computed maximum.
	/// </summary>
	private int purchasePage;
	/// <summary>
	/// These three fields are outputs of CalculateInventorySpaceAvailable, not independent state.
	/// They describe whichever item id was checked last, so purchase, retrieval and collection code
	/// recalculates them before reading.
	/// </summary>
	public int currentlyHeldAmount;
	public int currentEmptyInvSlots;
	public int howMuchRoomForNewItems;
	/// <summary>
	/// Total for the current purchase selection after any discount. UpdateTotalPurchaseCost builds
	/// it, and it is set back to null once a purchase completes.
	/// </summary>
	private Resource selectedItemTotalPurchaseCost;
	/// <summary>
	/// Amount the purchase input currently holds, already clamped to store stock and inventory room
	/// by ChangeQuantityButton.
	/// </summary>
	public int quantitySelectedForPurchase;
	#endregion

	#region Storage Screen Stuffs
	/// <summary>
	/// The storage grid shows storage stacks; the inventory grid beside it shows consumables in
	/// pages of 20.
	/// </summary>
	[Header("Storage Screen")]
	public Transform storageBoxContainer; //for auto assigning the below
	public InventorySlot[] storageDisplayBoxes;
	public GameObject storageInfoTipImage;
	public Transform inventoryStorageDisplayContainer; //for auto assigning the below
	public InventorySlot[] inventoryStorageDisplayBoxes;
	/// <summary>
	/// selectedStorageItemSlot is a copy of the clicked grid slot. It serves as the preview and as
	/// the source of the item id and quantity for a transfer.
	/// </summary>
	public InventorySlot selectedStorageItemSlot;
	public TextMeshProUGUI storageInvRoomText;
	/// <summary>
	/// Last slot clicked in either the inventory grid or the storage grid. Both selection methods
	/// write it, and storeRetreiveButtonText ("Store" or "Retrieve") records which grid it came
	/// from.
	/// </summary>
	private InventorySlot selectedStorageGridSlot;
	public TMP_InputField transferItemAmountInput;
	public Button storeRetrieveButton; //to move stuff from/to storage
	public TextMeshProUGUI storeRetreiveButtonText;
	public Item selectedItemToSendToStorage;
	public Button storeBulkButton; //for sending everything in storage
	public Transform storagePrevPage;
	public Transform storageNextPage;
	public TMP_Text storagePageText;
	public Transform storageInvPrevPage;
	public Transform storageInvNextPage;
	public TMP_Text storageInvPageText;
	private int storageInvPage;
	private int storagePage;
	/// <summary>
	/// Clamped amount for the pending transfer, read as a store or a retrieve depending on the
	/// button label.
	/// </summary>
	public int quantitySelectedForStorageOrRetrieval;
	/// <summary>
	/// Room for the selected item in storage, as reported by HowManyCanBeStored. BulkStorage and
	/// the collect methods also overwrite it, and ChangeQuantityButton caps store amounts to it.
	/// </summary>
	public int howManyCanBeStored;
	#endregion

	#region Donation Screen Stuffs
	/// <summary>
	/// DisplayInventoryForDonation pages the donation inventory 18 slots at a time.
	/// </summary>
	[Header("Donate Screen")]
	public Transform donateSlotContainer; //for auto assigning the below
	public InventorySlot[] donateInventorySlots;
	public InventorySlot selectedDonateGridSlot;
	public InventorySlot selectedDonateItemSlot;
	public TMP_InputField donateItemAmountInput;
	public TextMeshProUGUI donateTotalCreditText;
	public Button donateItemButton;
	public Transform totalCreditContainer;
	public int quantitySelectedForDonation;
	/// <summary>
	/// Slot credit per item times quantitySelectedForDonation. UpdateDonationCreditTotalAmount
	/// computes it, and DonateItem passes it to AwardCredits.
	/// </summary>
	public double selectedItemTotalDonateCredit;
	public double selectedItemDonateCreditEach; //for tool tip
	public Transform donatePrevPage;
	public Transform donateNextPage;
	public TMP_Text donatePageText;
	private int donationPage;
	public Item selectedItemToDonate;
	#endregion

	#region Distiller Stuffs
	/// <summary>
	/// SetupOnStartup indexes distillerSlots in step with GM.player.apothecary.distillers, so this
	/// array needs at least as many entries as that list.
	/// </summary>
	[Header("Distiller Screen")]
	public DistillerSlot[] distillerSlots;
	public Button openDistillerPanelButton;
	public Transform distillerInventoryContainer;
	public InventorySlot[] inventoryDistillerDisplayBoxes;
	public InventorySlot selectedDistillerItemSlot;
	private InventorySlot selectedDistillerGridSlot;
	public Transform loadDistillerPanel;
	public Transform dilutesToBox;
	public TextMeshProUGUI distillsToLabelText;
	public InventorySlot distillsToSlot;
	public Transform totalCostBox;
	public TextMeshProUGUI quantityAvailableForDistillingText;
	public TMP_InputField distillerItemAmountInput;
	public CostBoxSimple distillCreditCostBox;
	public TextMeshProUGUI distillingQuantityExpectedText;
	public TextMeshProUGUI distillingDurationExpectedText;
	public TextMeshProUGUI distillingAlertText;
	public TextMeshProUGUI distillingAlertText2;
	public TextMeshProUGUI distillingExchangeRateText;   //overlay above the << controls
	public Button concentrateButton;
	public Button diluteButton;
	/// <summary>
	/// Amount to load into a distiller; ChangeQuantityButton clamps it to the selected stack's
	/// quantity.
	/// </summary>
	public int quantitySelectedForDistilling = 1;
	public Button loadDistillerButton;
	public Button cancelDistillerLoadButton;
	public Transform distillerPrevPage;
	public Transform distillerNextPage;
	public TMP_Text distillerPageText;
	[NonSerialized]
	public int distillerPage;
	/// <summary>
	/// True loads toward the item's concentratesTo id and false toward its dilutesTo id.
	/// SetConcentrateOrDilute flips it, and cost, duration, output and LoadDistiller all read it.
	/// </summary>
	public bool concentrating;
	/// <summary>
	/// Credit cost of the current distill selection, rebuilt by UpdateTotalDistillingCost.
	/// LoadDistiller compares it against marketplaceCredits, so a selection must have been made
	/// first.
	/// </summary>
	private Resource selectedItemTotalDistillCost;
	#endregion

	#region Brewing Screen Stuffs
	/// <summary>
	/// SetupOnStartup pairs brewingSlots by index with GM.player.apothecary.brewers.
	/// </summary>
	[Header("Brewing Screen")]
	public BrewerSlot[] brewingSlots;
	public Transform brewingItemSelectionContainer;//for auto assigning the following
	public InventorySlot[] brewingItemSelectionDisplayBoxes;
	public Transform selectBrewItemPanel;
	public Transform selectBrewItemInfoPanel;
	public TMP_InputField brewItemAmountInput;
	public CostBoxSimple brewingCreditCostBox;
	public ItemData selectedBrewItemData;
	/// <summary>
	/// Brewer chosen in ShowBrewSelectItemPanel; StartBrewing starts the selected item on this
	/// slot.
	/// </summary>
	private BrewerSlot selectedBrewerSlot;
	public TMP_Text brewPageText;
	[NonSerialized]
	public int brewPage;
	public int quantitySelectedForBrewing = 1;
	/// <summary>
	/// Upper bound for the brew amount. ShowBrewItemInfoPanel resets it to 999999, then
	/// UpdateBrewIngredientAmounts lowers it to the smallest on-hand stack among the ingredients,
	/// or to 0 when one is absent; e.g. ingredients held at 40 and 15 give 15.
	/// </summary>
	public int maxBrewable = 999999;
	public Image brewInfoItemImage;
	public TextMeshProUGUI brewInfoItemNameText;
	public TextMeshProUGUI brewInfoItemDescText;
	public TextMeshProUGUI brewInfoAmountInInventoryText;
	public TextMeshProUGUI brewInfoAmountInAdventureBagText;
	public TextMeshProUGUI brewInfoAmountInStorageText;
	public TextMeshProUGUI prevBrewedText;
	public TextMeshProUGUI brewInfoEffectText;
	public TextMeshProUGUI brewInfoTargetTypeText;
	public TextMeshProUGUI brewInfoTargetsText;
	public TextMeshProUGUI brewInfoUseDelayText;
	public TextMeshProUGUI brewInfoConsumeChanceText;
	public CostBoxSimple[] requiredBrewIngredients;
	public TextMeshProUGUI timeRequiredToBrew;
	public Button startBrewingButton;
	#endregion

	#region Database Screen Stuffs
	[Header("Database Screen")]
	public Transform databaseItemContainer; //for auto assigning the below
	/// <summary>
	/// DisplayConsumableDatabase indexes 50 boxes per page, so the container needs at least 50
	/// InventorySlot children.
	/// </summary>
	private InventorySlot[] databaseDisplayBoxes;
	public TMP_Text databasePageText;
	[NonSerialized]
	public int databasePage;
	/// <summary>
	/// Metrics for the entry opened by ShowDbEntry; the auto-donate toggle reads and writes its
	/// autoSalvage value.
	/// </summary>
	private ItemMetrics selectedItemMetrics;
	public Toggle autoDonateToggle;

	public Transform itemEntryContainer;
	public Image itemImage;
	public TextMeshProUGUI itemNameText;
	public TextMeshProUGUI itemDescText;
	public TextMeshProUGUI amountInInventoryText;
	public TextMeshProUGUI amountInAdventureBagText;
	public TextMeshProUGUI amountInStorageText;
	public Transform autoDonateBox;
	public TextMeshProUGUI effectText;
	public TextMeshProUGUI targetTypeText;
	public TextMeshProUGUI targetsText;
	public TextMeshProUGUI useDelayText;
	public TextMeshProUGUI cooldownText;
	public TextMeshProUGUI consumeChanceText;
	public TextMeshProUGUI combatGainedtext;
	public TextMeshProUGUI purchaseGainedtext;
	public TextMeshProUGUI concentrateGainedtext;
	public TextMeshProUGUI diluteGainedtext;
	public TextMeshProUGUI brewGainedtext;
	public TextMeshProUGUI otherGainedtext;
	public TMP_Text usedInCombatText;
	public TMP_Text consumedUpgradesText;
	public TMP_Text donatedConsumedText;
	public Transform brewContainer;
	private InventorySlot[] brewIngredientBoxes;
	public TextMeshProUGUI brewTimeText;
	public Image foundInOverworld;
	public Image foundInDungeon;
	public Image foundInSecret;
	public Image foundInTunnel;
	public Image foundInInfinity;
	public Transform concentrateBox;
	public InventorySlot concentrateToSlot;
	public TextMeshProUGUI concentrateTimeText;
	public Transform diluteBox;
	public InventorySlot diluteToSlot;
	public TextMeshProUGUI diluteTimeText;
	#endregion

	#region Upgrades Screen Stuffs
	/// <summary>
	/// Arrays under this header are indexed by upgrade number. UpdateUpgradesBox uses nine
	/// upgrades, and there is one point purchase box per entry in upgPointCostBoxes.
	/// </summary>
	[Header("Upgrade Screen")]
	public CostBoxSimple[] upgPointCostBoxes;
	public Button[] upgradePointButton;
	public TextMeshProUGUI upgradePointsLabel;
	public TextMeshProUGUI[] upgradeBonusText;
	public TextMeshProUGUI[] upgradeCostText;
	public Button[] upgradeButtons;
	public Toggle confirmToggle;
	public TMP_Text bonusBoxText;
	#region Cached Upgrades
	/// <summary>
	/// UpdateBonuses recomputes these cached multipliers; 1 means no effect. They start at 1, so
	/// code that runs before the first recompute behaves as if no bonuses exist.
	/// </summary>
	[Header("Cached Upgrades")]
	private double apothStockQuantity = 1;
	private double apothStockQuality = 1;
	/// <summary>
	/// Multiplies non-donation credit awards in AwardCredits, hero and worker pay, and the per-item
	/// donation value from DetermineDonateCredit.
	/// </summary>
	public double apothecaryCreditBonus = 1;
	[NonSerialized] public double apothecaryDistillSpeedBonus = 1;
	[NonSerialized] public double apothecaryDistillEffBonus = 1;
	[NonSerialized] public double apothecaryBrewSpeedBonus = 1;
	/// <summary>
	/// Divides the per-unit brew cost in CalculateBrewCost; e.g. a value of 2 halves it.
	/// </summary>
	[NonSerialized] public double apothecaryBrewCostBonus = 1;
	/// <summary>
	/// Multiplies the per-day storage price in CalculateStorageCharge.
	/// </summary>
	private double apothecaryStorageCostBonus = 1;
	/// <summary>
	/// Divides displayed store prices and purchase totals; e.g. 1.25 turns a price of 100 into 80.
	/// UpdateTotalPurchaseCost shows the discounted box only when this exceeds 1.
	/// </summary>
	public double apothecaryPurchaseDiscount = 1;
	[NonSerialized] public float apothRestockStoreBonus = 1;
	#endregion
	#endregion

	#region BuyUpgradePoints points and Upgrade Screen Stuffs
	/// <summary>
	/// Purchase held by the confirmation panel: "point" means buying an upgrade point and "upg" an
	/// upgrade level, with selectedUpgrade as the index. ConfirmPurchase reads both.
	/// </summary>
	private string selectedUpgType;
	private int selectedUpgrade;
	#endregion

	#region Confirmation Stuffs
	[Header("Confirmation Stuff")]
	public Transform confirmationPanel;
	public TextMeshProUGUI confirmationText;
	#endregion

	/// <summary>
	/// DistillStuff and BrewStuff reset and recompute these four flags on every one-second tick;
	/// vacantDistilling gates the open-distiller button.
	/// </summary>
	public bool completeDistilling;
	public bool vacantDistilling;
	public bool completeBrewing;
	public bool vacantBrewing;
	/// <summary>
	/// Image shown in database entries for items the player has never acquired.
	/// </summary>
	public Sprite questionMark;

	//Internals
	private double heroApothBonus = 1;
	/// <summary>
	/// heroApothBonus (above) and this field are refreshed in UpdateBonuses from the apothecary
	/// party and the assigned workers. Both feed the speed multipliers, and the hero bonus also
	/// feeds storage cost.
	/// </summary>
	private double workerApothBonus = 1;

	#region Core Stuffs
	/// <summary>
	/// Runs before Start. It hides the selection widgets and caches slot components from each
	/// container; the display and paging methods use every array gathered here by index.
	/// </summary>
	private void Awake()
	{
		//starting things off hidden
		selectedPurchaseItemSlot.gameObject.SetActive(false);
		purchaseItemAmountInput.gameObject.SetActive(false);
		totalCostContainer.gameObject.SetActive(false);
		discountCostContainer.gameObject.SetActive(false);
		inventorySpaceLeftText.text = "";
		selectedDonateItemSlot.gameObject.SetActive(false);
		donateItemAmountInput.gameObject.SetActive(false);
		totalCreditContainer.gameObject.SetActive(false);
		selectedStorageItemSlot.gameObject.SetActive(false);
		transferItemAmountInput.gameObject.SetActive(false);
		storageInvRoomText.text = "";

		//grabbing slots and assigning them to arrays
		storeSellSlots = storeSellSlotContainer.GetComponentsInChildren<StoreSellSlot>();
		// GetComponentsInChildren returns components in hierarchy order, which becomes the display
		// order of each grid.
		donateInventorySlots = donateSlotContainer.GetComponentsInChildren<InventorySlot>();
		storageDisplayBoxes = storageBoxContainer.GetComponentsInChildren<InventorySlot>();
		inventoryStorageDisplayBoxes = inventoryStorageDisplayContainer.GetComponentsInChildren<InventorySlot>();
		inventoryDistillerDisplayBoxes = distillerInventoryContainer.GetComponentsInChildren<InventorySlot>();
		brewingItemSelectionDisplayBoxes = brewingItemSelectionContainer.GetComponentsInChildren<InventorySlot>();
		databaseDisplayBoxes = databaseItemContainer.GetComponentsInChildren<InventorySlot>();
		brewIngredientBoxes = brewContainer.GetComponentsInChildren<InventorySlot>();
	}

	/// <summary>
	/// Puts the screen in its landing layout: all subscreens and the small button panel hidden with
	/// no tween, and the large panel shown. SetScreen calls it again when leaving or entering mode
	/// none.
	/// </summary>
	private void Start()
	{
		//hiding all subscreens and showing the default buttom panel
		CustomFunctions.HideObject(purchaseSubscreen.gameObject, 0, false);
		CustomFunctions.HideObject(donateSubscreen.gameObject, 0, false);
		CustomFunctions.HideObject(storageSubscreen.gameObject, 0, false);
		CustomFunctions.HideObject(brewSubscreen.gameObject, 0, false);
		CustomFunctions.HideObject(distillSubscreen.gameObject, 0, false);
		CustomFunctions.HideObject(databaseSubscreen.gameObject, 0, false);
		CustomFunctions.HideObject(upgradesSubscreen.gameObject, 0, false);
		CustomFunctions.HideObject(smallButtonPanel.gameObject, 0, false);
		CustomFunctions.ShowObject(largeButtonPanel.gameObject, 0, false);
	}

	/// <summary>
	/// Forces an immediate restock and redraw. An open purchase selection is cleared, because it
	/// may refer to stock that has just been replaced.
	/// </summary>
	public void DebugRestockStore()
	{
		GM.player.apothecary.RestockStore(GM);
		UpdateStoreStock();
		if (apothecaryMode == ApothecaryMode.purchase)
		{
			CancelButton();
		}
	}

	private void Update()
	{
		// Nothing advances while the game is stopped or the feature is locked, so all three timers
		// pause rather than build up.
		if (!GM.gameIsRunning || !apothecaryFeature.unlocked)
		{
			return;
		}

		apothecaryTickTime += Time.deltaTime;
		bonusTickTime += Time.deltaTime;
		payTickTime += Time.deltaTime;

		if (apothecaryTickTime >= apothecaryTickPeriod)
		{
			// The restock countdown receives the accumulated time, which can exceed one second
			// after a slow frame.
			GM.player.apothecary.DecrementRestockTime(apothecaryTickTime, GM);
			upgradePointsText.text = DisplayConversions.ConvertNumberForDisplay(upgradePoints);
			upgradePointsLabel.text = upgradePointsText.text;

			if (apothecaryMode == ApothecaryMode.purchase)
			{
				storeRestockText.text = "Stock refreshes in " + DisplayConversions.FormatTime_D_H_M_S(GM.player.apothecary.stockResetTimer);
			}

			UpdateFeatureXpBar();
			// Distillers and brewers advance by the fixed period.
			DistillStuff(apothecaryTickPeriod);
			BrewStuff(apothecaryTickPeriod);
			// The distiller load button follows vacantDistilling as just computed. It is enabled
			// only while at least one unlocked distiller is empty.
			if(vacantDistilling)
			{
				openDistillerPanelButton.interactable = true;
			} else
			{
				openDistillerPanelButton.interactable = false;
			}
			apothecaryTickTime = 0;
		}

		// Cached multipliers and upgrade points refresh here, so changes from talents, global mods
		// or feature levels show up within about 30 seconds.
		if (bonusTickTime >= bonusTickPeriod)
		{
			UpdateBonuses();
			UpdateUpgradePoints();
			bonusTickTime = 0;
		}

		if(payTickTime >= payTickPeriod)
		{
			ProcessHeroWorkerCreditPay(payTickPeriod);
			// The fee for one pay period is taken from market credits. Passing checkingOnly as
			// false also adds storage quest progress for the same span.
			GM.player.GetResource(ResourceType.marketCredits).Spend(CalculateStorageCharge(payTickPeriod, false));
			GM.cheevMgr.CheckCheevProgress(AchievementType.apothStorageSpend, 0);
			payTickTime -= payTickPeriod;
		}
	}

	/// <summary>
	/// One-time setup after player data exists. The first four lookups must come before
	/// UpdateBonuses, CheckButtons and the pay estimate, which all read them.
	/// </summary>
	public void SetupOnStartup()
	{
		marketplaceCredits = GM.player.GetResource(ResourceType.marketCredits);
		apothecaryMode = ApothecaryMode.none;
		apothecaryFeature = GM.player.GetFeature(Feature.apothecary);
		apothecaryParty = GM.heroMgr.GetParty(Activities.apothecary);
		upgradePoints = GM.player.apothecary.CalculateAvailableUpgradePoints(GM, apothecaryFeature);
		UpdateWorkerText();
		UpdateFeatureXpBar();
		UpdateBonuses();
		CheckButtons();
		UpdateConfirmationToggle();

		// When no distiller is unlocked, the next one is unlocked so a fresh save has a distiller
		// to load.
		if(GM.player.apothecary.HowManyUnlockedDistillers() == 0)
		{
			GM.player.apothecary.UnlockNextDistiller(GM);
		}

		// Each saved distiller restores its state with LoadData and is bound to the slot at the
		// same index; brewers follow the same pattern below without a LoadData call.
		int d = 0;
		foreach(Distiller distiller in GM.player.apothecary.distillers)
		{
			distiller.LoadData();
			distillerSlots[d].LoadDistiller(distiller);
			d++;
		}

		d = 0;
		foreach (Brewer brewer in GM.player.apothecary.brewers)
		{
			brewingSlots[d].LoadBrewer(brewer);
			d++;
		}

		// Check mode only updates the hourly income label; the returned value and the string made
		// from it are discarded.
		ProcessHeroWorkerCreditPay(3600, true).ToString("n0");
		UpdateStoragePerHourCost();
	}
	#endregion

	#region Apothecary MenuMode Stuffs
	/// <summary>
	/// Redraws the grid of the open mode by calling its page changer with direction 0, which keeps
	/// the current page, then clears feature alert 4.
	/// </summary>
	public void ActivateTab()
	{
		switch (apothecaryMode)
		{
			case ApothecaryMode.brew:
				ChangeBrewPage(0);
				break;
			case ApothecaryMode.distill:
				ChangeDistillerPage(0);
				break;
			case ApothecaryMode.donate:
				ChangeDonatePage(0);
				break;
			case ApothecaryMode.storage:
				ChangeStorageInventoryPage(0);
				break;
		}
		apothecaryFeature.ClearAlert(4);
	}

	/// <summary>
	/// Only +1 and -1 change anything. +1 needs a free fortress worker and -1 stops at zero; any
	/// other value just refreshes the labels.
	/// </summary>
	public void AdjustWorkers(int amount)
	{
		if (amount == 1)
		{
			if (GM.player.fortress.GetAvailableWorkers(GM) > 0)
			{
				apothecaryFeature.assignedWorkers += 1;
			}
		}
		else if (amount == -1)
		{
			if (apothecaryFeature.assignedWorkers > 0)
			{
				apothecaryFeature.assignedWorkers -= 1;
			}
		}

		workerText.text = apothecaryFeature.assignedWorkers.ToString("n0");
		// Worker count feeds workerApothBonus and the hourly pay, so bonuses and the income
		// estimate are recomputed now instead of at the next bonus tick.
		UpdateBonuses();
		GM.headerMgr.UpdateWorkerHeaderText();
		ProcessHeroWorkerCreditPay(3600, true).ToString("n0");
	}

	#region Toolbar Functions
	/// <summary>
	/// Adds market credits for an action on the current screen, then checks the credit-gain
	/// achievement.
	/// </summary>
	public void AwardCredits(double amount)
	{
		if (apothecaryMode == ApothecaryMode.donate)
		{
			GM.player.GainResource(new Resource(ResourceType.marketCredits, amount), GM, false); //No bonus on donations!
		}
		else
		{
			// e.g. PurchaseItem awarding 30 credits with a credit bonus of 1.5 grants 45.
			GM.player.GainResource(new Resource(ResourceType.marketCredits, amount * apothecaryCreditBonus), GM, false);
		}
		GM.cheevMgr.CheckCheevProgress(AchievementType.apothCreditGain, 0);
	}

	/// <summary>
	/// Advances every unlocked slot that is brewing by duration, and raises vacantBrewing or
	/// completeBrewing from those slots. Slots that are not brewing contribute to neither flag.
	/// </summary>
	public void BrewStuff(float duration)
	{
		completeBrewing = false;
		vacantBrewing = false;

		foreach (BrewerSlot slot in brewingSlots)
		{
			if (slot.brewer.unlocked && slot.brewing)
			{
				slot.Brew(duration);

				// itemBrewing 0 means the brewer holds no recipe. Otherwise it counts as complete
				// once brewedQty equals a positive totalToBrew, e.g. 10 of 10.
				if (slot.brewer.itemBrewing == 0)
				{
					vacantBrewing = true;
				}
				else if (slot.brewer.totalToBrew > 0 && slot.brewer.brewedQty == slot.brewer.totalToBrew)
				{
					completeBrewing = true;
				}
			}
		}
	}

	/// <summary>
	/// Sends every inventory consumable whose id is in BuildStorageIdList to storage, stack by
	/// stack, stopping for an id when its storage capacity runs out. Afterwards it redraws both
	/// grids and reports how many items moved.
	/// </summary>
	public void BulkStorage()
	{
		int howManyAreSentToStorage = 0;

		var storageList = GM.player.apothecary.BuildStorageIdList(); //this is used because when we start pulling items out in the loop, it errors for trying to access non existing indexes
		foreach(var id in storageList)
		{
			// An id with no inventory stacks is skipped.
			List<Item> itemsToStore = GM.inventoryMgr.GetConsumableFromInventory(id);

			if(itemsToStore.Count == 0)
			{
				continue;
			}

			foreach(Item item in itemsToStore)
			{
				if(item.quantity == 0)
				{
					continue;
				}

				//check amount of space in storage
				howManyCanBeStored = GM.player.apothecary.HowManyCanBeStored(id, GM);

				// Capacity is queried again for each stack, because each StoreItem call lowers it.
				// No room ends this id and moves on to the next.
				if (howManyCanBeStored <= 0)
				{
					break;
				}
				else if (howManyCanBeStored > item.quantity) //what's being sent to storage won't hit the max, put it all there (possibly winding up with multiple stacks of the same item)
				{
					// The whole stack fits with room to spare, so it moves and the loop goes on to
					// the next stack of the same id.
					howManyAreSentToStorage += item.quantity;
					ItemStock store = new ItemStock(id, item.quantity, 1);
					GM.player.apothecary.StoreItem(store, GM);
					GM.inventoryMgr.DestroyConsumable(id, item.quantity);
				}
				else //we have partial stacking ahead of us, lets fill those up first then add new stacks once we pass the max stack amount
				{
					// Capacity is at most the stack size, so that much moves and this id is
					// finished. E.g. capacity 30 with a stack of 50 moves 30 and leaves 20 in
					// inventory; with capacity exactly 50 the whole stack moves here.
					ItemStock store = new ItemStock(id, howManyCanBeStored, 1);
					GM.player.apothecary.StoreItem(store, GM);
					GM.inventoryMgr.DestroyConsumable(id, howManyCanBeStored);
					Debug.Log(howManyCanBeStored);
					howManyAreSentToStorage += howManyCanBeStored;
					break;
				}
			}
		}
		GM.cheevMgr.CheckCheevProgress(AchievementType.apothStorage, 0);
		DisplayInventoryForStorage();
		DisplayStorageForRetrieval();
		UpdateStoragePerHourCost();

		// A zero count covers both cases: no matching inventory items, or no storage room.
		if (howManyAreSentToStorage <= 0)
		{
			GM.PopUpBox("Bulk Storage Pointless", "There were no matching items in your inventory or no space to store them!", 2, Feature.apothecary, "Icons/UI/apothecary/locker");
		}
		else
		{
			GM.PopUpBox("Bulk Storage Successful", howManyAreSentToStorage + " items were sent to storage!", 2, Feature.apothecary, "Icons/UI/apothecary/locker");
		}
	}

	/// <summary>
	/// With confirmations on, the cost is shown and the choice is held in selectedUpgrade and
	/// selectedUpgType until ConfirmPurchase; otherwise the upgrade is bought at once.
	/// </summary>
	public void BuyUpgrade(int which)
	{
		if (GM.player.apothecary.confirmPurchases)
		{
			int cost = CalculateUpgradesUpgradePointCost(GM.player.apothecary.upgradeLevels[which]);

			selectedUpgrade = which;
			selectedUpgType = "upg";
			ShowConfirmation("Are you sure you want to spend " + cost + " upgrade point" + CustomFunctions.PluralOrNot(cost) + " on that upgrade?");
		}
		else
		{
			BuyUpgradeConfirmed(which);
		}
	}

	public void BuyUpgradeConfirmed(int which)
	{
		// Points are recalculated from player data rather than read from the cached upgradePoints.
		// Nothing happens when they fall short.
		int cost = CalculateUpgradesUpgradePointCost(GM.player.apothecary.upgradeLevels[which]);

		if (GM.player.apothecary.CalculateAvailableUpgradePoints(GM, apothecaryFeature) >= cost)
		{
			// After the level rises, every display that depends on upgrade values is refreshed.
			// That includes the storage cost, since upgrade 5 feeds the storage multiplier.
			GM.player.apothecary.UpgradeApothecary(which);

			UpdateUpgradePoints();
			UpdateUpgradesBox();
			UpdateBonuses();
			UpdateStoragePerHourCost();
			upgradePointsText.text = DisplayConversions.ConvertNumberForDisplay(upgradePoints);
			upgradePointsLabel.text = upgradePointsText.text;
		}
	}

	/// <summary>
	/// Same confirm-or-buy split as BuyUpgrade; GetUpgPointResTypeCost supplies the resource type
	/// for this slot.
	/// </summary>
	public void BuyUpgradePoint(int which)
	{
		if (GM.player.apothecary.confirmPurchases)
		{
			double cost = CalculateUpgradePointCost(which);
			Resource oldCost = new Resource(GM.player.apothecary.GetUpgPointResTypeCost(which), cost);
			selectedUpgrade = which;
			selectedUpgType = "point";
			ShowConfirmation("Are you sure you want to spend " + DisplayConversions.Production(cost) + " " + oldCost.DisplayName() + " to gain 1 upgrade point?");
		}
		else
		{
			BuyUpgradePointConfirmed(which);
		}
	}

	public void BuyUpgradePointConfirmed(int which)
	{
		//check cost, see if player can afford it
		double cost = CalculateUpgradePointCost(which);
		ResourceType type = GM.player.apothecary.GetUpgPointResTypeCost(which);
		Resource oldCost = new Resource(type, cost);
		// The resource is spent only when the player can afford it. Otherwise a message is shown
		// and no point is granted.
		if (GM.player.CanAffordResource(new Resource(type, cost)))
		{
			GM.player.SpendResource(type, cost);
			GM.PopUpMessage("You bought an upgrade point for " + DisplayConversions.Production(cost) + " " + oldCost.DisplayName() + "!");
		}
		else
		{
			GM.PopUpMessage("You Can't Afford That!");
			return;
		}

		// The point is recorded only after spending succeeds.
		GM.player.apothecary.BuyUpgradePoint(which);
		UpdateUpgradePointPurchaseBox();
		UpdateUpgradePoints();
		// After these refreshes, the one-second tick timer is set just below its period. The next
		// frame then runs the tick, so the point labels update without waiting.
		UpdateUpgradesBox();
		//force features to update live with tick time boost
		apothecaryTickTime = apothecaryTickPeriod - 0.001f;
	}

	/// <summary>
	/// Per-unit credit cost to brew: baseValue raised to 0.83, divided by 12 and by
	/// apothecaryBrewCostBonus. E.g. baseValue 1000 gives about 309 / 12, roughly 25.8 credits each
	/// at bonus 1. Callers multiply by quantity.
	/// </summary>
	public double CalculateBrewCost(ItemData data)
	{
		return Math.Pow(data.baseValue, 0.83) / 12 / apothecaryBrewCostBonus;
	}

	/// <summary>
	/// Per-unit credit cost to distill: baseValue raised to 0.82, divided by 12, times 1.42 when
	/// concentrating. E.g. baseValue 1000 gives about 24.0 to dilute and 34.1 to concentrate. No
	/// bonus multiplier applies here.
	/// </summary>
	public double CalculateDistillCost(ItemData data, bool concentrate)
	{
		double cost = Math.Pow((double)data.baseValue, 0.82) / 12;
		if (concentrate)
		{
			cost *= 1.42;
		}
		return cost;
	}

	/// <summary>
	/// Works out how many of itemID the consumable inventory can still take. It stores the results
	/// in currentEmptyInvSlots, currentlyHeldAmount and howMuchRoomForNewItems rather than
	/// returning them.
	/// </summary>
	public void CalculateInventorySpaceAvailable(int itemID)
	{
		List<Item> matchingItems = GM.inventoryMgr.GetConsumableFromInventory(itemID); //so we can tell how many stacks we have a spot for for the item selected
		// Free slots are the capacity minus the number of consumable stacks held; each free slot
		// could start a new stack.
		currentEmptyInvSlots = GM.inventoryMgr.invConsumableSize - GM.player.inv.consumables.Count; //start with how many actually open spaces we have, we'll use this mostly for new stacks

		if (matchingItems.Count == 0 && currentEmptyInvSlots == 0) //we don't have any of them in inventory to put more on, and no spaces to make more stacks
		{
            howMuchRoomForNewItems = 0;
			currentlyHeldAmount = 0;
		}
		else if (matchingItems.Count == 0 && currentEmptyInvSlots > 0) //we have spaces to make new stacks, but none of the items currently
		{
            // e.g. 3 free slots with a maximum stack of 99 gives room for 297.
            howMuchRoomForNewItems = currentEmptyInvSlots * GM.inventoryMgr.maxConsumeStackSize;
			currentlyHeldAmount = 0;
		}
		else //we currently have some of the selected item, see how much room we have in current stacks
		{
			// Room is the headroom left in existing stacks plus a full stack for each free slot.
			// E.g. max 99, stacks of 50 and 99, and 3 free slots give 49 + 0 + 297 = 346 room,
			// with 149 held.
			int spaceInExisting = 0;
			int heldAmount = 0;
			foreach (Item stack in matchingItems)
			{
				spaceInExisting += GM.inventoryMgr.maxConsumeStackSize - stack.quantity;
				heldAmount += stack.quantity;
			}

            howMuchRoomForNewItems = spaceInExisting + (currentEmptyInvSlots * GM.inventoryMgr.maxConsumeStackSize);
			currentlyHeldAmount = heldAmount;
		}
	}

	/// <summary>
	/// Storage fee for duration seconds, at a base of 1 credit per stored item per day scaled by
	/// apothecaryStorageCostBonus. E.g. 10 items at bonus 1 cost 10 * 3600 / 86400 ≈ 0.42 per hour,
	/// or about 0.035 per 300.2 second pay cycle.
	/// </summary>
	public double CalculateStorageCharge(float duration, bool checkingOnly)
	{
		int itemsStored = GM.player.apothecary.HowManyInStorage();

		double pricePerDay = 1 * apothecaryStorageCostBonus; //basic rate that we'll scale things to
		float oneDay = 60 * 60 * 24;
		double cost = duration / oneDay;

		// Only a real charge records quest progress, measured as seconds times items stored, so
		// label estimates are not counted.
		if(!checkingOnly)
		{
			GM.player.quester.ApplyQuestProgress(QuestType.storage, duration * itemsStored);
		}

		return pricePerDay * cost * itemsStored;
	}

	/// <summary>
	/// Price of the next upgrade point for slot which, based on how many were already bought there.
	/// Slot 0 grows linearly, e.g. after 3 bought: 2000 + 3 * 2000 = 8000. Slots 1 to 6 double with
	/// each purchase from their base, e.g. slot 2 after 3 bought: 500 * 8 = 4000. The bought count
	/// is read before the switch, so which must be a valid index of boughtUpgradePoints.
	/// </summary>
	public double CalculateUpgradePointCost(int which)
	{
		int qty = GM.player.apothecary.boughtUpgradePoints[which];

		double multiplier; //usually to double, this is just for testing though since the cap apears to be like 2 quintillion and doubles do that quickly

		switch (which)
		{
			case 0:
				multiplier = 2000 + (qty * 2000); //2,000, 4,000, 6,000, 8,000
				return multiplier;
			case 1:
				multiplier = 1000 * Math.Pow(2, qty); //1,000 x 2^qty   |2^qty| Implies the cost starts doubling with each purchase: 2, 4, 8,   |1,000 x| implies that the minimum purchase is 1,000 mullets
				return multiplier;
			case 2:
				multiplier = 500 * Math.Pow(2, qty); //500, 1000, 2,000 ...
				return multiplier;
			case 3:
				multiplier = 250 * Math.Pow(2, qty); //250, 500, 1,000 ...
				return multiplier;
			case 4:
				multiplier = 125 * Math.Pow(2, qty); //125, 250, 500, 1,000 ...
				return multiplier;
			case 5:
				multiplier = 50 * Math.Pow(2, qty); //50, 100, 200, 400 ...
				return multiplier;
			case 6:
				multiplier = 5 * Math.Pow(2, qty);  //5, 10, 20, 40 ...
				return multiplier;
			default:
				return 0;
		}

	}

	/// <summary>
	/// An upgrade level costs 1 point plus 1 for each full 10 levels: levels 0 to 9 cost 1, 10 to
	/// 19 cost 2, and level 25 costs 3.
	/// </summary>
	public int CalculateUpgradesUpgradePointCost(int currentLevel)
	{
		return 1 + Convert.ToInt32(Math.Floor((double)currentLevel / 10));
	}

	/// <summary>
	/// Clears the pending selection of the open mode; distill, brew and database have nothing to
	/// clear here. In upgrades mode it closes the confirmation panel, which is why ConfirmPurchase
	/// calls it.
	/// </summary>
	public void CancelButton()
	{
		switch (apothecaryMode)
		{
			case ApothecaryMode.none:
				break;
			case ApothecaryMode.purchase:
				selectedPurchaseItemSlot.gameObject.SetActive(false);
				purchaseItemAmountInput.gameObject.SetActive(false);
				inventorySpaceLeftText.text = "";
				totalCostContainer.gameObject.SetActive(false);
				if (selectedPurchaseGridSlot != null)
				{
					selectedPurchaseGridSlot.DeselectItem();
				}
				break;
			case ApothecaryMode.donate:
				if (selectedDonateGridSlot != null)
				{
					selectedDonateGridSlot.DeselectItem();
				}
				selectedDonateItemSlot.gameObject.SetActive(false);
				donateItemAmountInput.gameObject.SetActive(false);
				totalCreditContainer.gameObject.SetActive(false);
				break;
			case ApothecaryMode.storage:
				selectedStorageItemSlot.gameObject.SetActive(false);
				transferItemAmountInput.gameObject.SetActive(false);
				if (selectedStorageGridSlot != null)
				{
					selectedStorageGridSlot.DeselectItem();
				}
				storageInvRoomText.text = "";
				break;
			case ApothecaryMode.upgrades:
				CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
		}
	}

	/// <summary>
	/// The page count comes from every usable item, though DisplayItemsForBrewing shows only
	/// brewable ones. E.g. 120 usable items over 50 boxes gives floor(119 / 50) = 2, shown as "Page
	/// 3 of 3". Positive and negative directions wrap around; 0 just redraws.
	/// </summary>
	public void ChangeBrewPage(int direction)
	{
		int maxPage = Convert.ToInt32(Math.Floor((double)((ItemDB.GetUsableItemList(0, 999).Count - 1) / (float)brewingItemSelectionDisplayBoxes.Length)));
		if (direction > 0)
		{
			if (brewPage == maxPage)
			{
				brewPage = 0;
			}
			else
			{
				brewPage += 1;
			}
		}
		else if (direction < 0)
		{
			if (brewPage == 0)
			{
				brewPage = maxPage;
			}
			else
			{
				brewPage -= 1;
			}
		}
		brewPageText.text = "Page " + (brewPage + 1) + " of " + (maxPage + 1);

		DisplayItemsForBrewing();
	}

	/// <summary>
	/// Same paging as the brew list over all usable items; e.g. 50 items over 50 boxes gives
	/// maxPage 0, a single page.
	/// </summary>
	public void ChangeDatabasePage(int direction)
	{
		int maxPage = Convert.ToInt32(Math.Floor((double)((ItemDB.GetUsableItemList(0, 999).Count - 1) / (float)databaseDisplayBoxes.Length)));
		if (direction > 0)
		{
			if (databasePage == maxPage)
			{
				databasePage = 0;
			}
			else
			{
				databasePage += 1;
			}
		}
		else if (direction < 0)
		{
			if (databasePage == 0)
			{
				databasePage = maxPage;
			}
			else
			{
				databasePage -= 1;
			}
		}
		databasePageText.text = "Page " + (databasePage + 1) + " of " + (maxPage + 1);

		DisplayConsumableDatabase();
	}

	/// <summary>
	/// Pages are sized by inventory capacity, not by items held, so empty slots up to capacity get
	/// pages too. E.g. capacity 40 over 20 boxes gives floor(39 / 20) = 1, two pages. With one page
	/// the arrows hide and distillerPage is left as it is.
	/// </summary>
	public void ChangeDistillerPage(int direction)
	{
		int maxPage = Convert.ToInt32(Math.Floor((double)((GM.inventoryMgr.invConsumableSize - 1) / (float)inventoryDistillerDisplayBoxes.Length)));
		if (maxPage == 0)
		{
			distillerNextPage.gameObject.SetActive(false);
			distillerPrevPage.gameObject.SetActive(false);
			distillerPageText.text = "Page 1 of 1";
		}
		else
		{
			distillerNextPage.gameObject.SetActive(true);
			distillerPrevPage.gameObject.SetActive(true);

			if (direction > 0)
			{
				if (distillerPage == maxPage)
				{
					distillerPage = 0;
				}
				else
				{
					distillerPage += 1;
				}
			}
			else if (direction < 0)
			{
				if (distillerPage == 0)
				{
					distillerPage = maxPage;
				}
				else
				{
					distillerPage -= 1;
				}
			}
			distillerPageText.text = "Page " + (distillerPage + 1) + " of " + (maxPage + 1);
		}
		DisplayInventoryForDistillerLoad();
	}

	/// <summary>
	/// Capacity is divided here without subtracting one; e.g. 40 slots over 18 boxes gives
	/// floor(2.22) = 2, three pages. With one page the arrows hide.
	/// </summary>
	public void ChangeDonatePage(int direction)
	{
		int maxPage = Convert.ToInt32(Math.Floor((double)((GM.inventoryMgr.invConsumableSize) / (float)donateInventorySlots.Length)));

		if (maxPage == 0)
		{
			donateNextPage.gameObject.SetActive(false);
			donatePrevPage.gameObject.SetActive(false);
			donatePageText.text = "Page 1 of 1";
		}
		else
		{
			donateNextPage.gameObject.SetActive(true);
			donatePrevPage.gameObject.SetActive(true);

			if (direction > 0)
			{
				if (donationPage == maxPage)
				{
					donationPage = 0;
				}
				else
				{
					donationPage += 1;
				}
			}
			else if (direction < 0)
			{
				if (donationPage == 0)
				{
					donationPage = maxPage;
				}
				else
				{
					donationPage -= 1;
				}
			}
			donatePageText.text = "Page " + (donationPage + 1) + " of " + (maxPage + 1);
		}
		DisplayInventoryForDonation();
	}

	/// <summary>
	/// The page count comes from the store's purchase slot maximum divided by the number of sell
	/// slots.
	/// </summary>
	public void ChangePurchasePage(int direction)
	{
		int maxPage = Convert.ToInt32(Math.Floor((double)(GM.player.apothecary.GetPurchaseSlotMax(GM) / (float)storeSellSlots.Length)));

		if (maxPage == 0)
		{
			purchNextPage.gameObject.SetActive(false);
			purchPrevPage.gameObject.SetActive(false);
			purchPageText.text = "Page 1 of 1";
		}
		else
		{
			purchNextPage.gameObject.SetActive(true);
			purchPrevPage.gameObject.SetActive(true);

			if (direction > 0)
			{
				if (purchasePage == maxPage)
				{
					purchasePage = 0;
				}
				else
				{
					purchasePage += 1;
				}
			}
			else if (direction < 0)
			{
				if (purchasePage == 0)
				{
					purchasePage = maxPage;
				}
				else
				{
					purchasePage -= 1;
				}
			}
			purchPageText.text = "Page " + (purchasePage + 1) + " of " + (maxPage + 1);
		}
		UpdateStoreStock();
	}

	/// <summary>
	/// Shared handler for the amount buttons. 1 adds one, 10 multiplies by ten (or sets 10 from
	/// zero), 99 jumps to the mode's maximum, and any other value, such as the 0 sent by
	/// ValidateAmountEntered, only re-clamps the typed amount. Each branch writes the result back
	/// without firing the input's change event, then refreshes that mode's totals.
	/// </summary>
	public void ChangeQuantityButton(int button)
	{
		switch (apothecaryMode)
		{
			case ApothecaryMode.none:
				break;
			case ApothecaryMode.purchase:
				double purchAmount;
				if (purchaseItemAmountInput.text == "")
				{
					purchAmount = 0;
				}
				else
				{
					// Typed text is parsed as a double and then rounded by Convert.ToInt32, which
					// rounds halves to even: 2.6 becomes 3 and 2.5 becomes 2.
					purchAmount = double.Parse(purchaseItemAmountInput.text);
				}

				int intPurchAmount = Convert.ToInt32(purchAmount);
				if (button == 1) //one higher
				{
					intPurchAmount += 1;
				}
				else if (button == 10) //ten higher
				{
					// e.g. 7 becomes 70, and 0 becomes 10.
					if (intPurchAmount == 0)
					{
						intPurchAmount = 10;
					}
					else
					{
						intPurchAmount *= 10;
					}
				}
				else if (button == 99) //maximum we can have available OR purchase OR have room for
				{
					// The maximum is the smaller of what the store holds and what the inventory
					// can take.
					if (selectedPurchaseItemSlot.itemQty < howMuchRoomForNewItems)
					{
						intPurchAmount = selectedPurchaseItemSlot.itemQty;
					}
					else
					{
						intPurchAmount = howMuchRoomForNewItems;
					}
				}
				//check to make sure we've not selected more than we can have room for or are actually available
				if (intPurchAmount > howMuchRoomForNewItems)
				{
					intPurchAmount = howMuchRoomForNewItems;
				}

				// Room is applied first, then store stock; e.g. stock 25, room 12 and a typed 40
				// ends at 12.
				if (intPurchAmount > selectedPurchaseItemSlot.itemQty)
				{
					intPurchAmount = selectedPurchaseItemSlot.itemQty;
				}

				purchaseItemAmountInput.SetTextWithoutNotify(DisplayConversions.ConvertNumberForDisplay(intPurchAmount));
				quantitySelectedForPurchase = intPurchAmount;
				// UpdateTotalPurchaseCost also enables or disables the purchase button based on
				// the clamped amount.
				UpdateTotalPurchaseCost();
				break;
			case ApothecaryMode.donate:

				double donationAmount;
				if (donateItemAmountInput.text == "")
				{
					donationAmount = 0;
				}
				else
				{
					donationAmount = double.Parse(donateItemAmountInput.text);
				}

				int intDonationAmount = Convert.ToInt32(donationAmount);
				if (button == 1) //one higher
				{
					intDonationAmount += 1;
				}
				else if (button == 10) //ten higher
				{
					if (intDonationAmount == 0)
					{
						intDonationAmount = 10;
					}
					else
					{
						intDonationAmount *= 10;
					}
				}
				else if (button == 99) //maximum we can have available OR donate OR have room for
				{
					// The donation maximum is the quantity in the selected stack.
					intDonationAmount = selectedDonateItemSlot.item.quantity;
				}

				if (intDonationAmount > selectedDonateItemSlot.item.quantity)
				{
					intDonationAmount = selectedDonateItemSlot.item.quantity;
				}

				donateItemAmountInput.SetTextWithoutNotify(DisplayConversions.ConvertNumberForDisplay(intDonationAmount));
				quantitySelectedForDonation = intDonationAmount;
				UpdateDonationCreditTotalAmount();
				break;
			case ApothecaryMode.storage:
				double transferAmount;
				if (transferItemAmountInput.text == "")
				{
					transferAmount = 0;
				}
				else
				{
					transferAmount = double.Parse(transferItemAmountInput.text);
				}

				int intTransferAmount = Convert.ToInt32(transferAmount);
				if (button == 1) //one higher
				{
					intTransferAmount += 1;
				}
				else if (button == 10) //ten higher
				{
					if (intTransferAmount == 0)
					{
						intTransferAmount = 10;
					}
					else
					{
						intTransferAmount *= 10;
					}
				}
				else if (button == 99) 
				{
					// The label text set by the two storage selection methods decides whether the
					// limit is storage capacity or inventory room.
					if (storeRetreiveButtonText.text == "Store")
					{
						intTransferAmount = howManyCanBeStored;
					}
					else
					{
						intTransferAmount = howMuchRoomForNewItems;
					}
				}
				//check to make sure we've not selected more than we can have room for or are actually available
				if (storeRetreiveButtonText.text == "Store")
				{
					if (intTransferAmount > howManyCanBeStored)
					{
						intTransferAmount = howManyCanBeStored;
					}
				}
				else if (intTransferAmount > howMuchRoomForNewItems)
				{
					intTransferAmount = howMuchRoomForNewItems;
				}
				
				if(intTransferAmount > selectedStorageItemSlot.item.quantity) //should only be hit if we're trying to retrieve, because inventory expands to open spots
				{
					intTransferAmount = selectedStorageItemSlot.item.quantity;
				}

				transferItemAmountInput.SetTextWithoutNotify(DisplayConversions.ConvertNumberForDisplay(intTransferAmount));
				quantitySelectedForStorageOrRetrieval = intTransferAmount;
				break;
			case ApothecaryMode.distill:
				double destroyAmount;
				if (distillerItemAmountInput.text == "")
				{
					destroyAmount = 0;
				}
				else
				{
					destroyAmount = double.Parse(distillerItemAmountInput.text);
				}

				int intDestroyAmount = Convert.ToInt32(destroyAmount);
				if (button == 1) //one higher
				{
					intDestroyAmount += 1;
				}
				else if (button == 10) //ten higher
				{
					if (intDestroyAmount == 0)
					{
						intDestroyAmount = 10;
					}
					else
					{
						intDestroyAmount *= 10;
					}
				}
				else if (button == 99) //maximum we can have available OR donate OR have room for
				{
					// The distill maximum is the selected stack's quantity.
					intDestroyAmount = selectedDistillerItemSlot.item.quantity;
				}

				if (intDestroyAmount > selectedDistillerItemSlot.item.quantity)
				{
					intDestroyAmount = selectedDistillerItemSlot.item.quantity;
				}

				distillerItemAmountInput.SetTextWithoutNotify(DisplayConversions.ConvertNumberForDisplay(intDestroyAmount));
				quantitySelectedForDistilling = intDestroyAmount;
				// SetDilutesToBox runs first, because its result decides whether the cost box
				// shows and whether the load button is enabled.
				bool possible = SetDilutesToBox();
				UpdateTotalDistillingCost(possible);
				UpdateExpectedDistillDuration();
				UpdateExpectedDistillOutput();
				break;
			case ApothecaryMode.brew:
				double brewAmount;
				if (brewItemAmountInput.text == "")
				{
					brewAmount = 0;
				}
				else
				{
					brewAmount = double.Parse(brewItemAmountInput.text);
				}

				int intBrewAmount = Convert.ToInt32(brewAmount);
				if (button == 1) //one higher
				{
					intBrewAmount += 1;
				}
				else if (button == 10) //ten higher
				{
					if (intBrewAmount == 0)
					{
						intBrewAmount = 10;
					}
					else
					{
						intBrewAmount *= 10;
					}
				}
				else if (button == 99) //maximum we can brew...we shouldn't be able to hit this button if we have none of it (start button disabled)
				{
					// The maximum is maxBrewable, the smallest ingredient stack found by the last
					// ingredient pass.
					intBrewAmount = maxBrewable;
				}

				if (intBrewAmount > maxBrewable)
				{
					intBrewAmount = maxBrewable;
				}
				brewItemAmountInput.SetTextWithoutNotify(DisplayConversions.ConvertNumberForDisplay(intBrewAmount));
				quantitySelectedForBrewing = intBrewAmount;
				// Ingredient boxes are refreshed before the cost. The ingredient pass can lower
				// maxBrewable, which UpdateBrewCost then checks.
				UpdateBrewIngredientAmounts();
				UpdateBrewCost();

				// An amount of zero disables the start button even if UpdateBrewCost has just
				// enabled it.
				if (intBrewAmount == 0)
				{
					startBrewingButton.interactable = false;
				}

				break;
			case ApothecaryMode.database:
				break;
		}
	}

	public void ChangeStorageInventoryPage(int direction)
	{
		// Same capacity-based paging as donation, over pages the size of the storage inventory
		// grid.
		int maxPage = Convert.ToInt32(Math.Floor((double)((GM.inventoryMgr.invConsumableSize) / (float)inventoryStorageDisplayBoxes.Length)));

		if (maxPage == 0)
		{
			storageInvNextPage.gameObject.SetActive(false);
			storageInvPrevPage.gameObject.SetActive(false);
			storageInvPageText.text = "Page 1 of 1";
		}
		else
		{
			storageInvNextPage.gameObject.SetActive(true);
			storageInvPrevPage.gameObject.SetActive(true);

			if (direction > 0)
			{
				if (storageInvPage == maxPage)
				{
					storageInvPage = 0;
				}
				else
				{
					storageInvPage += 1;
				}
			}
			else if (direction < 0)
			{
				if (storageInvPage == 0)
				{
					storageInvPage = maxPage;
				}
				else
				{
					storageInvPage -= 1;
				}
			}
			storageInvPageText.text = "Page " + (storageInvPage + 1) + " of " + (maxPage + 1);
		}

		// Any selection is cleared, because its slot may now show a different item.
		CancelButton();
		DisplayInventoryForStorage();
	}

	public void ChangeStoragePage(int direction)
	{
		// Storage pages come from GetUpgradeValue(4) divided by the number of storage boxes.
		int maxPage = Convert.ToInt32(Math.Floor((double)(Convert.ToInt32(GM.player.apothecary.GetUpgradeValue(4, false)) / (float)storageDisplayBoxes.Length)));

		if (maxPage == 0)
		{
			storageNextPage.gameObject.SetActive(false);
			storagePrevPage.gameObject.SetActive(false);
			storagePageText.text = "Page 1 of 1";
		}
		else
		{
			storageNextPage.gameObject.SetActive(true);
			storagePrevPage.gameObject.SetActive(true);

			if (direction > 0)
			{
				if (storagePage == maxPage)
				{
					storagePage = 0;
				}
				else
				{
					storagePage += 1;
				}
			}
			else if (direction < 0)
			{
				if (storagePage == 0)
				{
					storagePage = maxPage;
				}
				else
				{
					storagePage -= 1;
				}
			}
			storagePageText.text = "Page " + (storagePage + 1) + " of " + (maxPage + 1);
		}
		DisplayStorageForRetrieval();
	}

	/// <summary>
	/// Distilling unlocks at feature level 1 and brewing at level 3. Below those levels the buttons
	/// are disabled and labelled with question marks.
	/// </summary>
	public void CheckButtons()
	{
		if (apothecaryFeature.level < 1)
		{
			distillButton.interactable = false;
			distillButton.GetComponentInChildren<TMP_Text>().text = "?????";
			distillButtonBig.interactable = false;
			distillButtonBig.GetComponentInChildren<TMP_Text>().text = "?????";
		}
		else
		{
			distillButton.interactable = true;
			distillButton.GetComponentInChildren<TMP_Text>().text = "Distill";
			distillButtonBig.interactable = true;
			distillButtonBig.GetComponentInChildren<TMP_Text>().text = "Distill";
		}

		if (apothecaryFeature.level < 3)
		{
			brewButton.interactable = false;
			brewButton.GetComponentInChildren<TMP_Text>().text = "?????";
			brewButtonBig.interactable = false;
			brewButtonBig.GetComponentInChildren<TMP_Text>().text = "?????";
		}
		else
		{
			brewButton.interactable = true;
			brewButton.GetComponentInChildren<TMP_Text>().text = "Brew";
			brewButtonBig.interactable = true;
			brewButtonBig.GetComponentInChildren<TMP_Text>().text = "Brew";
		}
	}
	/// <summary>
	/// Moves a distiller's finished items to inventory, or to storage for any other toWhere, then
	/// records metrics and grants XP. Only whole units move, because targetItemQty is floored; e.g.
	/// 12.7 gives 12.
	/// </summary>
	public void CollectItemFromDistiller(Distiller distiller, double targetItemLevel, string toWhere)
	{
		int giveAmount = Convert.ToInt32(Math.Floor(distiller.targetItemQty));
		Item itemToGive = new Item(distiller.targetItemID, giveAmount);
		bool unclaimedRemainders = false;

		if (toWhere == "inventory")
		{
			CalculateInventorySpaceAvailable(distiller.targetItemID);

			// With no room the method returns before metrics, reset or XP, so the distiller keeps
			// everything.
			if (howMuchRoomForNewItems <= 0)
			{
				GM.PopUpMessage("It doesn't fit - inventory is full!");
				return;
			}
			else if (howMuchRoomForNewItems < giveAmount)
			{
				GM.PopUpMessage("You don't have room for all of those in your inventory, so only " + howMuchRoomForNewItems + " were moved!");
				itemToGive.quantity = howMuchRoomForNewItems;
				giveAmount = howMuchRoomForNewItems;
				Debug.Log("Sending this many to inventory: " + itemToGive.quantity);
				GM.inventoryMgr.GainItem(itemToGive, false, Feature.apothecary, false);
				// Partial move: only what fits leaves, targetItemQty drops by that amount, and the
				// distiller is not reset, so the rest can be collected later.
				distiller.targetItemQty -= howMuchRoomForNewItems;
				unclaimedRemainders = true;
			}
			else
			{
				GM.inventoryMgr.GainItem(itemToGive, false, Feature.apothecary, false);
			}
		}
		else //send to storage
		{
			howManyCanBeStored = GM.player.apothecary.HowManyCanBeStored(distiller.targetItemID, GM);

			if (howManyCanBeStored <= 0)
			{
				GM.PopUpMessage("It doesn't fit - storage is full!");
				return;
			}
			else if (howManyCanBeStored < giveAmount)
			{
				GM.PopUpMessage("That stuff won't all fit in storage, so only " + howManyCanBeStored + " were moved!");
				ItemStock itemToStore = new ItemStock(distiller.targetItemID, howManyCanBeStored, 1);
				GM.player.apothecary.StoreItem(itemToStore, GM);
				giveAmount = howManyCanBeStored;
				distiller.targetItemQty -= howManyCanBeStored;
				unclaimedRemainders = true;
			}
			else
			{
				ItemStock itemToStore = new ItemStock(distiller.targetItemID, giveAmount, 1);
				GM.player.apothecary.StoreItem(itemToStore, GM);
			}
		}

		if (distiller.targetItemID > distiller.sourceItemID) //only update concentrate metrics, not dilute
		{
			// A higher target id is read as a concentrate, so the concentrated metric and its
			// achievement are updated; any other result counts as diluted.
			GM.player.inv.GetItemMetrics(itemToGive.id).UpdateMetric(MetricType.concentrated, giveAmount);
			GM.cheevMgr.CheckCheevProgress(AchievementType.apothGainConcentrated, 0);
		}
		else
		{
			GM.player.inv.GetItemMetrics(itemToGive.id).UpdateMetric(MetricType.diluted, giveAmount);
		}
		//just going to clear out the distiller if there are no remaining targeted item
		if (!unclaimedRemainders)
		{
			// The reset happens only when everything was handed over. The fractional part of
			// targetItemQty left by flooring, e.g. the 0.7 of 12.7, is cleared with it.
			distiller.ResetAfterColleciton();
		}

		// XP is items moved times target level times 2; e.g. 12 items at level 5 give 120.
		apothecaryFeature.GainXP(giveAmount * targetItemLevel * 2, GM, apothecaryParty);
		GM.marketplaceMgr.CheckNotifications();
	}

	/// <summary>
	/// Moves a brewer's finished items to inventory, or to storage for any other toWhere. brewedQty
	/// and totalToBrew both drop by the amount moved, so the remaining order shrinks as output is
	/// collected.
	/// </summary>
	public void CollectItemFromBrewer(Brewer brewer, string toWhere)
	{
		int giveAmount = Convert.ToInt32(Math.Floor(brewer.brewedQty));
		Item itemToGive = new Item(brewer.itemBrewing, giveAmount);

		bool unclaimedRemainders = false;
		// e.g. 3 brewed of 10 ordered leaves work outstanding, so the brewer will not be reset.
		if (giveAmount < brewer.totalToBrew) //we can still brew more
		{
			unclaimedRemainders = true;
		}

		if (toWhere == "inventory")
		{
			CalculateInventorySpaceAvailable(brewer.itemBrewing);

			if (howMuchRoomForNewItems <= 0)
			{
				GM.PopUpMessage("It doesn't fit - inventory is full!");
				return;
			}
			else if (howMuchRoomForNewItems < giveAmount)
			{
				GM.PopUpMessage("You don't have room for all of those in your inventory, so only " + howMuchRoomForNewItems + " were moved!");
				itemToGive.quantity = howMuchRoomForNewItems;
				giveAmount = howMuchRoomForNewItems;
				Debug.Log("Sending this many to inventory: " + itemToGive.quantity);
				GM.inventoryMgr.GainItem(itemToGive, false, Feature.apothecary, false);
				brewer.brewedQty -= howMuchRoomForNewItems;
				brewer.totalToBrew -= howMuchRoomForNewItems;
				unclaimedRemainders = true;
			}
			else
			{
				GM.inventoryMgr.GainItem(itemToGive, false, Feature.apothecary, false);
				brewer.brewedQty -= itemToGive.quantity;
				brewer.totalToBrew -= itemToGive.quantity;
			}
		}
		else //send to storage
		{
			howManyCanBeStored = GM.player.apothecary.HowManyCanBeStored(brewer.itemBrewing, GM);

			if (howManyCanBeStored <= 0)
			{
				GM.PopUpMessage("It doesn't fit - storage is full!");
				return;
			}
			else if (howManyCanBeStored < giveAmount)
			{
				GM.PopUpMessage("That stuff won't all fit in storage, so only " + howManyCanBeStored + " were moved!");
				ItemStock itemToStore = new ItemStock(brewer.itemBrewing, howManyCanBeStored, 1);
				GM.player.apothecary.StoreItem(itemToStore, GM);
				giveAmount = howManyCanBeStored;
				brewer.brewedQty -= howManyCanBeStored;
				brewer.totalToBrew -= howManyCanBeStored;
				unclaimedRemainders = true;
			}
			else
			{
				ItemStock itemToStore = new ItemStock(brewer.itemBrewing, giveAmount, 1);
				GM.player.apothecary.StoreItem(itemToStore, GM);
				brewer.brewedQty -= itemToStore.quantity;
				brewer.totalToBrew -= itemToStore.quantity;
				
			}
		}

		// The brewed metric counts only the amount actually moved, which may be less than what was
		// brewed.
		GM.player.inv.GetItemMetrics(itemToGive.GetData().id).UpdateMetric(MetricType.brewed, giveAmount);

		//just going to clear out the brewer if there are not remaining item for brewing to be done
		if (!unclaimedRemainders)
		{
			brewer.ResetAfterColleciton();
		}
		else
		{
			// With work remaining, the brewer is advanced by zero time instead of being reset.
			brewer.Brew(0);
		}
		GM.cheevMgr.CheckCheevProgress(AchievementType.apothBrewGain, 0);

		// XP is items moved times item level times 10; e.g. 5 items at level 4 give 200.
		apothecaryFeature.GainXP(giveAmount * itemToGive.GetData().level * 10, GM, apothecaryParty);
		GM.marketplaceMgr.CheckNotifications();
		GM.tooltipPopup.HideInfo();
	}

	/// <summary>
	/// Replays the purchase held by BuyUpgrade or BuyUpgradePoint; any value other than "point" is
	/// treated as an upgrade level.
	/// </summary>
	public void ConfirmPurchase()
	{
		if (selectedUpgType == "point")
		{
			BuyUpgradePointConfirmed(selectedUpgrade);
		}
		else
		{
			BuyUpgradeConfirmed(selectedUpgrade);
		}
		CancelButton();
	}

	/// <summary>
	/// Merges stacks of the same item id up to the maximum storage stack size, then removes stacks
	/// left empty. E.g. max 100 with stacks of 70, 60 and 40: the total of 170 is refilled as 100,
	/// 70 and 0, and the empty stack is removed.
	/// </summary>
	public void ConsolidateStorage()
	{
		int maxStackSize = GM.player.apothecary.GetMaxStorageStackSize(GM, false);

		foreach(var item in GM.player.apothecary.storage)
		{
			List<ItemStock> matchingStacks = GM.player.apothecary.GetStoredItemList(item.itemID);
			// Each stack of a repeated id runs the same merge again. Running it on stacks that are
			// already merged leaves them unchanged.
			if (matchingStacks.Count > 1)
			{
				//merge them to max stack size
				int totalAmount = 0;
				foreach (var stack in matchingStacks)
				{
					totalAmount+= stack.quantity;
				}

				foreach (var stack in matchingStacks)
				{
					if (totalAmount > maxStackSize)
					{
						stack.quantity = maxStackSize;
						totalAmount -= maxStackSize;
					}
					else
					{
						stack.quantity = totalAmount;
						totalAmount = 0;
					}
				}
			}
		}

		// Empty stacks are gathered first and removed afterwards, because removing from a List
		// inside its own foreach throws InvalidOperationException.
		List<ItemStock> cleanupList = new List<ItemStock>();
		foreach (var item in GM.player.apothecary.storage)
		{
			if (item.quantity <= 0)
			{
				cleanupList.Add(item);
			}
		}
		foreach(var item in cleanupList)
		{
			GM.player.apothecary.storage.Remove(item);
		}
		
	}

	/// <summary>
	/// Donation credit per item grows with the square root of item level: level 16 gives 4 * 10 =
	/// 40 and level 100 gives 100, each times apothecaryCreditBonus.
	/// </summary>
	public double DetermineDonateCredit(ItemData data)
	{
		return Math.Sqrt(data.level) * 10 * apothecaryCreditBonus; //creates a curve to slow donation credits at higher item level and multiplies it for apoth credits bonus
	}

	public void DisplayConsumableDatabase()
	{
		List<int> usableList = ItemDB.GetUsableItemList(0, 999);
		// Pages hold a fixed 50 entries. Boxes past the end of the list are hidden, and the rest
		// show database entries.
		int itemID = databasePage * 50;

		for (int d = 0; d < 50; d++)
		{
			databaseDisplayBoxes[d].gameObject.SetActive(true);

			if (d < usableList.Count && itemID < usableList.Count)
			{
				ItemData data = ItemDB.GetItemData(usableList[itemID]);
				databaseDisplayBoxes[d].AddDatabaseConsumable(data);
			}
			else
			{
				databaseDisplayBoxes[d].ClearSlot();
			}

			if (itemID >= usableList.Count)
			{
				databaseDisplayBoxes[d].gameObject.SetActive(false);
			}
			itemID++;
		}
	}

	public void DisplayInventoryForDistillerLoad()
	{
		// Starts at page times box count and walks consumables by index. Boxes inside capacity but
		// past the held stacks are cleared; boxes past capacity are hidden.
		int invIndex = distillerPage * inventoryDistillerDisplayBoxes.Count();
		int invCount = GM.player.inv.consumables.Count;

		for (int b = 0; b < inventoryDistillerDisplayBoxes.Count(); b++)
		{
			inventoryDistillerDisplayBoxes[b].gameObject.SetActive(true);

			if (b < invCount && invIndex < invCount)
			{
				inventoryDistillerDisplayBoxes[b].AddItem(GM.player.inv.consumables[invIndex], false);
			}
			else
			{
				inventoryDistillerDisplayBoxes[b].ClearSlot();
			}

			if (invIndex >= GM.inventoryMgr.invConsumableSize)
			{
				inventoryDistillerDisplayBoxes[b].gameObject.SetActive(false);
			}

			invIndex++;
		}
	}

	public void DisplayInventoryForDonation()
	{
		// Pages of 18. Unlike the other inventory grids, empty slots here are hidden rather than
		// cleared.
		int invIndex = donationPage * 18;
		int invCount = GM.player.inv.consumables.Count;

		for (int b = 0; b < 18; b++)
		{
			donateInventorySlots[b].gameObject.SetActive(true);

			if (b < invCount && invIndex < invCount)
			{
				Item consumable = GM.player.inv.consumables[invIndex];
				// Each slot is given the per-item credit from DetermineDonateCredit.
				double donateCredit = DetermineDonateCredit(consumable.GetData());
				donateInventorySlots[b].AddDonateItem(consumable, donateCredit, ResourceType.marketCredits);
			}
			else
			{
				donateInventorySlots[b].gameObject.SetActive(false);
			}

			if (invIndex >= GM.inventoryMgr.invConsumableSize)
			{
				donateInventorySlots[b].gameObject.SetActive(false);
			}
			invIndex++;
		}
	}

	public void DisplayInventoryForStorage()
	{
		// Pages of 20, with the same clear-or-hide rule as the distiller grid.
		int invIndex = storageInvPage * 20;
		int invCount = GM.player.inv.consumables.Count;

		for (int b = 0; b < 20; b++)
		{
			inventoryStorageDisplayBoxes[b].gameObject.SetActive(true);

			if (b < invCount && invIndex < invCount)
			{
				inventoryStorageDisplayBoxes[b].AddItem(GM.player.inv.consumables[invIndex], false);
			}
			else
			{
				inventoryStorageDisplayBoxes[b].ClearSlot();
			}

			if (invIndex >= GM.inventoryMgr.invConsumableSize)
			{
				inventoryStorageDisplayBoxes[b].gameObject.SetActive(false);
			}
			invIndex++;
		}
	}

	/// <summary>
	/// Lists brewable usable items for the current page. The page offset counts all usable ids,
	/// brewable or not, so page 1 skips the first 50 usable ids and then shows brewable items until
	/// the boxes are full.
	/// </summary>
	public void DisplayItemsForBrewing()
	{
		List<int> usableIDList = ItemDB.GetUsableItemList(0, 999);
		int usableIndex = brewPage * 50;
		int shownItems = 0;
		int displayIndex = 0;

		foreach (int itemID in usableIDList)
		{
			if (shownItems >= usableIndex)
			{
				ItemData data = ItemDB.GetItemData(itemID);
				//only let brewables display in this list - otherwise we get a blank item below...
				if (data.brewIngredients.Count > 0)
				{
					brewingItemSelectionDisplayBoxes[displayIndex].gameObject.SetActive(true);
					brewingItemSelectionDisplayBoxes[displayIndex].AddDatabaseConsumable(data);
					displayIndex++;
					if (displayIndex >= brewingItemSelectionDisplayBoxes.Length)
					{
						break;
					}
				}
			}
			shownItems++;
		}

		// Boxes not filled on this page are hidden.
		for (; displayIndex < brewingItemSelectionDisplayBoxes.Length; displayIndex++)
		{
			brewingItemSelectionDisplayBoxes[displayIndex].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Redraws the storage grid for storagePage. Slots up to the maximum stack count stay visible
	/// and are cleared when empty; slots beyond that are hidden.
	/// </summary>
	public void DisplayStorageForRetrieval()
	{
		int maxStacks = GM.player.apothecary.GetMaxStorageStacks(GM, false);
		int shownStorageIndex = storagePage * storageDisplayBoxes.Length; //which storage index we will start filling with
		int shownStorageCount;

		//clean up any stacks that somehow wind up with a bad itemID (likely due to updates removing/changing items)
		foreach (var thing in GM.player.apothecary.storage)
		{
			if (thing.itemID <= 0)
			{
				// The break ends the loop right after a removal, because continuing a foreach over
				// a changed List throws, so at most one bad stack is removed per call.
				GM.player.apothecary.storage.Remove(thing);
				break;
			}
		}

		// The count is taken after the cleanup, so a removed stack is not drawn.
		shownStorageCount = GM.player.apothecary.storage.Count;

		for (int i = 0; i < storageDisplayBoxes.Length; i++)
		{
			storageDisplayBoxes[i].gameObject.SetActive(true);

			if (i < shownStorageCount && shownStorageIndex < shownStorageCount)
			{
				Item displayItem = new Item(GM.player.apothecary.storage[shownStorageIndex].itemID, GM.player.apothecary.storage[shownStorageIndex].quantity);
				storageDisplayBoxes[i].AddItem(displayItem, false);
			}
			else
			{
				storageDisplayBoxes[i].ClearSlot();
			}

			if (shownStorageIndex >= maxStacks)
			{
				storageDisplayBoxes[i].gameObject.SetActive(false);
			}

			shownStorageIndex++;
		}
	}

	/// <summary>
	/// Advances every unlocked distiller by duration. It raises vacantDistilling when a distiller
	/// holds neither source nor target, and completeDistilling when one has used up its source but
	/// still holds output.
	/// </summary>
	public void DistillStuff(float duration)
	{
		completeDistilling = false;
		vacantDistilling = false;

		foreach (DistillerSlot slot in distillerSlots)
		{
			if (slot.distiller.unlocked)
			{
				slot.Distill(duration);

				if (slot.distiller.sourceItemID == 0 && slot.distiller.targetItemID == 0)
				{
					vacantDistilling = true;
				}
				if(slot.distiller.sourceItemQty == 0 && slot.distiller.targetItemQty > 0)
				{
					completeDistilling = true;
				}
			}
		}
	}

	public void DonateItem()
	{
		Item donation = selectedDonateItemSlot.item;

		// A selection with no item resets the donate screen and stops.
		if (donation == null)
		{
			quantitySelectedForDonation = 0;
			DisplayInventoryForDonation();
			selectedDonateGridSlot.DeselectItem();
			GM.PopUpMessage("You don't have any of those to donate!");
			return;
		}

		// Quantity is capped to what the stack holds before credits are computed.
		if (donation.quantity < quantitySelectedForDonation)
		{
			quantitySelectedForDonation = donation.quantity;
		}

		//tally items up from selection and cost and update with the remaining qty in slot
		UpdateDonationCreditTotalAmount();
		// Credits are awarded before the items are destroyed, using the total just recalculated.
		AwardCredits(selectedItemTotalDonateCredit);
		GM.inventoryMgr.DestroyConsumable(donation.id, quantitySelectedForDonation, Feature.apothecary);

		// XP is quantity times item level. When GainXP returns true, the cached upgrade points are
		// refreshed.
		if (apothecaryFeature.GainXP(quantitySelectedForDonation * selectedDonateItemSlot.item.GetData().level, GM, apothecaryParty))
		{
			UpdateUpgradePoints();
		}
		UpdateFeatureXpBar();
		CancelButton();
		DisplayInventoryForDonation();
		selectedDonateGridSlot.DeselectItem();
		// The message reads quantity and total from fields that CancelButton does not reset, so
		// they still describe this donation.
		GM.PopUpMessage("You donated " + quantitySelectedForDonation + " " + selectedDonateItemSlot.item.GetData().name + " for " + DisplayConversions.ConvertNumberForDisplay(selectedItemTotalDonateCredit) + " market credits!");

		// Metrics and quest progress use the possibly capped quantity.
		GM.player.inv.GetItemMetrics(donation.id).UpdateMetric(MetricType.donated, quantitySelectedForDonation);
		GM.player.quester.ApplyQuestProgress(QuestType.donate, quantitySelectedForDonation);
	}

	//Attempt to enter Purchase mode, called by button
	public void EnterPurchaseMode()
	{
		// Opens the purchase subscreen and redraws the page without moving it. It then clears any
		// leftover selection and shows hint 23 once.
		SetScreen(ApothecaryMode.purchase);
		storeRestockText.text = "Stock refreshes in " + DisplayConversions.FormatTime_D_H_M_S(GM.player.apothecary.stockResetTimer);
		apothecaryChatText.text = "Buy some stuff, would you?  I'll give you some credits each time you do.  I get new stock regularly, so check back often.";
		ChangePurchasePage(0);
		CancelButton();

		Hint hint = GM.player.GetHint(23);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.right, -196, -49, "On the purchase screen you'll see usables for sale here.  Click one to select it and choose how many to buy.", "Look\nHere", 132);
			hint.CompleteHint();
		}

		apothecaryFeature.ClearAlert(3);
	}

	//Attempt to enter Storage mode, called by button
	public void EnterStorageMode()
	{
		SetScreen(ApothecaryMode.storage);
		apothecaryChatText.text = "I can store some things for you and keep them safe, but it'll cost you credits per item each day.";
		ChangeStorageInventoryPage(0);
		ChangeStoragePage(0);
		CancelButton();
		// Tooltip text, keyed by the info image's name, lists the current storage slot count and
		// maximum stack size.
		GM.tooltipPopup.tooltips[storageInfoTipImage.name] = "<size=20>Storage Slots: " + GM.player.apothecary.GetMaxStorageStacks(GM, false).ToString() + "\nMax Storage Stack: " + GM.player.apothecary.GetMaxStorageStackSize(GM, false).ToString() + "</size>";
		discountCostContainer.gameObject.SetActive(false);

		// The bulk store button appears only after purchase 74 has been bought.
		if (GM.player.GetPurchase(74).purchased > 0)
		{
			storeBulkButton.gameObject.SetActive(true);
		}
		else
		{
			storeBulkButton.gameObject.SetActive(false);
		}

		Hint hint = GM.player.GetHint(24);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.right, -65, 24, "On the storage screen you can select items from your inventory to store to keep them safe.  Click an item to select and choose how many to send to storage.", "Click\nHere", 133);
			hint.CompleteHint();
		}
	}

	//Attempt to enter Donation mode, called by button
	public void EnterDonateMode()
	{
		// Opens the donate subscreen, redraws the donation page in place and clears any leftover
		// selection.
		SetScreen(ApothecaryMode.donate);
		apothecaryChatText.text = "Donate your unneeded consumables for the needy and for me to use in R&D.  I'll give you credits for each thing you donate.";
		ChangeDonatePage(0);
		CancelButton();
		discountCostContainer.gameObject.SetActive(false);

        Hint hint = GM.player.GetHint(25);
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.right, -183, -44, "On the donate screen you can select items from your inventory to donate for apothecary credits.  Click an item to select and choose how many to donate.", "Look\nHere");
            hint.CompleteHint();
        }
    }

	//Attempt to enter Brew mode, called by button
	public void EnterBrewMode()
	{
		SetScreen(ApothecaryMode.brew);
		apothecaryChatText.text = "I can brew items for you, just tell me what you want.  It'll just cost you a few credits.";
		UpdateBrewers();
		discountCostContainer.gameObject.SetActive(false);

		// Slots that are already brewing start wiggling when the screen opens.
		foreach (BrewerSlot slot in brewingSlots)
		{
			if (slot.brewing)
			{
				slot.wiggle.StartWiggling(9999);
			}
		}

		Hint hint = GM.player.GetHint(130);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.down, 41, 75, "On the brew screen you can load materials into a brewer to create consumables.  Click the button to load this one up", "Click\nHere");
			hint.CompleteHint();
		}
	}

	//Attempt to enter Distill mode, called by button
	public void EnterDistillMode()
	{
		// Opens the distill subscreen. Distillers that are already running wiggle, and hint 26 is
		// shown once.
		SetScreen(ApothecaryMode.distill);
		apothecaryChatText.text = "I can concentrate weaker items into stronger ones, or dilute stronger ones into weaker ones if you like for just a handful of credits.";

		Hint hint = GM.player.GetHint(26);
		discountCostContainer.gameObject.SetActive(false);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.left, -310, 82, "On the distill screen you can load consumables into a distiller to concentrate them into stronger ones or dilute them into weaker ones.  Click this button to load a distiller", "Click\nHere", 0);
			hint.CompleteHint();
		}

		foreach (DistillerSlot slot in distillerSlots)
		{
			if (slot.distilling)
			{
				slot.wiggle.StartWiggling(9999);
			}
		}
	}

	//Attempt to enter Database mode, called by button
	public void EnterDatabaseMode()
	{
		// Opens the database subscreen and redraws its current page.
		SetScreen(ApothecaryMode.database);
		apothecaryChatText.text = "I keep track of lots data about consumables for you.  Click one to see a ton of information about it.";
		ChangeDatabasePage(0);
		discountCostContainer.gameObject.SetActive(false);

		Hint hint = GM.player.GetHint(29);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.right, -460, -127, "On the database screen, every consumable in the game has an entry, but you can only see info on items you've found.  Click one to see more details.", "Pick\nOne", 0);
			hint.CompleteHint();
		}
	}

	//Attempt to enter Upgrades mode, called by button
	public void EnterUpgradeMode()
	{
		// Refreshes point prices, upgrade costs and the bonus overlay, since these can change
		// between visits.
		SetScreen(ApothecaryMode.upgrades);
		apothecaryChatText.text = "Spend upgrade points here to improve the capabilities of my establishment.";
		UpdateUpgradePointPurchaseBox();
		UpdateUpgradesBox();
		UpdateBonusOverlayText();
		discountCostContainer.gameObject.SetActive(false);

		Hint hint = GM.player.GetHint(30);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.up, 0, -171, "On the upgrade screen, you can buy additional upgrade points in this box.  Each upgrade point gets more expensive than the last, so don't click too fast!", "Look\nHere", 136);
			hint.CompleteHint();
		}
	}

	public void HideBrewItemInfoPanel()
	{
		CustomFunctions.HideObject(selectBrewItemInfoPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	public void HideBrewItemPanel()
	{
		CustomFunctions.HideObject(selectBrewItemPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	public void HideDbEntry()
	{
		CustomFunctions.HideObject(itemEntryContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	public void HideDistillerPanel()
	{
		// Clearing the grid selection means the next ShowDistillerPanel starts without one.
		if(selectedDistillerGridSlot != null)
		{
			selectedDistillerGridSlot.DeselectItem();
			selectedDistillerGridSlot = null;
		}
		CustomFunctions.HideObject(loadDistillerPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.ShowObject(openDistillerPanelButton.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	public void LoadDistiller()
	{

		// The minimum load for concentrating is the inverse of what one item yields, rounded up;
		// e.g. a yield of 0.25 per item requires at least 4.
		int minCheck = Convert.ToInt16(Math.Ceiling(1 / CustomFunctions.CalculateDistillingConversionAmount(1, true, apothecaryDistillEffBonus)));
		if (quantitySelectedForDistilling < minCheck && concentrating)
		{
			GM.PopUpMessage("You have to load at least " + minCheck + " items to concentrate!");
			return;
		}

		// Credits are compared against the cost last computed by UpdateTotalDistillingCost.
		if (marketplaceCredits.amount < selectedItemTotalDistillCost.amount)
		{
			GM.PopUpMessage("You don't have enough market credits for that!");
			return;
		}

		Distiller openDistiller = GM.player.apothecary.FindAvailableDistiller();

		// With no free distiller the method returns silently, after the checks and before any
		// credits are spent.
		if (openDistiller == null)
		{
			return;
		}

		// Credits are spent first; then the distiller is loaded and the source items are removed
		// from inventory.
		marketplaceCredits.Spend(selectedItemTotalDistillCost.amount);

		int targetItemID;
		if (concentrating)
		{
			targetItemID = selectedDistillerGridSlot.item.GetData().concentratesTo;
		}
		else
		{
			targetItemID = selectedDistillerGridSlot.item.GetData().dilutesTo;
		}

		openDistiller.LoadDistiller(selectedDistillerGridSlot.item.id, quantitySelectedForDistilling, targetItemID);
		GM.inventoryMgr.DestroyConsumable(selectedDistillerGridSlot.item.id, quantitySelectedForDistilling, Feature.apothecary);

		HideDistillerPanel();
		UpdateDistillers();

		foreach (DistillerSlot slot in distillerSlots)
		{
			if (slot.distilling)
			{
				slot.wiggle.StartWiggling(999);
			}
		}
	}

	/// <summary>
	/// Pays hourly income for duration seconds. Each assigned worker earns 3 credits times worker
	/// effectiveness, and each party hero earns 200 + 10 × apothecary level; the total is scaled by
	/// duration / 3600 and apothecaryCreditBonus. E.g. 2 workers at effectiveness 1 and one level 5
	/// hero earn 256 an hour, about 21.3 per 300.2 seconds at bonus 1.
	/// </summary>
	public double ProcessHeroWorkerCreditPay(float duration, bool justCheckDontGain = false)
	{
		float payCycle = duration / 3600;
		double apothWorkerBaseHourlyPay = 3 * apothecaryFeature.assignedWorkers * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult);
		double heroWorkerBaseHourlyPay = 0;
		foreach (var hero in apothecaryParty.heroes)
		{
			double heroBase = 200 + (hero.GetActivityProgress(Activities.apothecary).level * 10);
			heroWorkerBaseHourlyPay += heroBase;

		}
		double creditsAwarded = (apothWorkerBaseHourlyPay + heroWorkerBaseHourlyPay) * payCycle * apothecaryCreditBonus;

		if (justCheckDontGain)
		{
			// Check mode only writes the hourly label and grants nothing.
			incomeCostPerHourText.text = creditsAwarded.ToString("n0");
			return creditsAwarded * apothecaryCreditBonus;
		}
		else
		{
			// A real payment also grants XP equal to the credits paid, and the method returns 0.
			apothecaryFeature.GainXP(creditsAwarded, GM, apothecaryParty);
			GM.player.GetResource(ResourceType.marketCredits).Gain(creditsAwarded, GM);
			GM.cheevMgr.CheckCheevProgress(AchievementType.apothCreditGain, 0);
		}
		return 0;
	}

	public void PurchaseItem()
	{
		//tally sum items up from selection and cost and update with the remaining qty in slot
		if (UpdateTotalPurchaseCost())
		{
			// UpdateTotalPurchaseCost has just recomputed the discounted total. It returns false
			// without room, at amount 0, or when the player cannot afford it, and in those cases
			// nothing is bought.
			Item purchase = new Item(selectedPurchaseItemSlot.data.id, quantitySelectedForPurchase); //found using selected item id
			GM.inventoryMgr.GainItem(purchase, false, Feature.apothecary, false); //dump item in inventory
			GM.player.SpendResource(selectedItemTotalPurchaseCost.type, selectedItemTotalPurchaseCost.amount); //spend mullets on item
			// Credits awarded are quantity times item level, before the credit bonus that
			// AwardCredits applies.
			AwardCredits(quantitySelectedForPurchase * selectedPurchaseItemSlot.data.level); //gain credits based on item level
			if (apothecaryFeature.GainXP(quantitySelectedForPurchase * selectedPurchaseItemSlot.data.level, GM, apothecaryParty))
			{
				UpdateUpgradePoints();
			}
			UpdateFeatureXpBar();

			//remove the items from the store stock after purchase
			ItemStock stock = GM.player.apothecary.GetItemStock(purchase.id, selectedPurchaseItemSlot.itemQty);
			// A stock entry bought out completely is removed from the store; otherwise its
			// quantity is reduced.
			if (stock.quantity == quantitySelectedForPurchase) //removed all
			{
				GM.player.apothecary.itemStock.Remove(stock);
			}
			else //removed some, adjust amount
			{
				stock.quantity -= quantitySelectedForPurchase;
			}

			CancelButton();
			UpdateStoreStock();

			selectedPurchaseGridSlot.DeselectItem();
			GM.PopUpMessage("You bought " + quantitySelectedForPurchase + " " + selectedPurchaseItemSlot.data.name + " for " + DisplayConversions.ConvertNumberForDisplay(selectedItemTotalPurchaseCost.amount) + " mullets!");
			GM.player.inv.GetItemMetrics(purchase.id).UpdateMetric(MetricType.bought, purchase.quantity);
			GM.cheevMgr.CheckCheevProgress(AchievementType.apothGainBought, 0);
			GM.player.quester.ApplyQuestProgress(QuestType.marketplacePurchase, quantitySelectedForPurchase);

			//clean up a pseudo-value to prevent false cost comparisons
			selectedItemTotalPurchaseCost = null;
			discountCostContainer.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only purchase mode responds. Selecting sets the amount to 1 when the inventory has room, and
	/// to 0 with the button disabled otherwise.
	/// </summary>
	public void SelectItem(StoreSellSlot slot)
	{
		switch (apothecaryMode)
		{
			case ApothecaryMode.purchase:
				if (selectedPurchaseGridSlot != null)
				{
					if (selectedPurchaseGridSlot != slot)
					{
						selectedPurchaseGridSlot.DeselectItem();
						selectedPurchaseGridSlot = slot;
					}
				}
				else
				{
					selectedPurchaseGridSlot = slot;
				}
				selectedPurchaseItemSlot.gameObject.SetActive(true);
				purchaseItemAmountInput.gameObject.SetActive(true);
				totalCostContainer.gameObject.SetActive(true);
				selectedPurchaseItemSlot.CopySlot(slot);

				// Room figures are computed before the summary text that displays them.
				CalculateInventorySpaceAvailable(selectedPurchaseItemSlot.data.id);

				inventorySpaceLeftText.text = "Your inventory has:\n" + currentEmptyInvSlots + " empty slots\n" + currentlyHeldAmount + " of these\nSpace for " + howMuchRoomForNewItems + " more";

				if (howMuchRoomForNewItems > 0)
				{
					purchaseItemButton.interactable = true;
					quantitySelectedForPurchase = 1;
					purchaseItemAmountInput.SetTextWithoutNotify("1");
				}
				else
				{
					purchaseItemAmountInput.SetTextWithoutNotify("0");
					quantitySelectedForPurchase = 0;
					purchaseItemButton.interactable = false;
				}
				UpdateTotalPurchaseCost();
				break;
		}
	}

	/// <summary>
	/// Shows the chosen stack in the preview and moves the highlight to the new grid slot. It
	/// finishes with ChangeQuantityButton(0), which clamps the current amount and recomputes
	/// target, cost, duration and output.
	/// </summary>
	public void SelectItemToDistill(InventorySlot selectedSlot)
	{
		CustomFunctions.ShowObject(selectedDistillerItemSlot.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		selectedDistillerItemSlot.AddItem(selectedSlot.item, false);
		if (selectedDistillerGridSlot != null)
		{
			selectedDistillerGridSlot.DeselectItem();
		}
		selectedDistillerGridSlot = selectedSlot;
		selectedDistillerGridSlot.SelectItem();

		quantityAvailableForDistillingText.text = selectedDistillerItemSlot.item.quantity.ToString("n0");
		UpdateDistillingConversionRates();
		CustomFunctions.ShowObject(dilutesToBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.ShowObject(concentrateButton.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.ShowObject(diluteButton.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		// The button for the active direction is disabled, so only the other one can be pressed.
		if (concentrating)
		{
			concentrateButton.interactable = false;
			diluteButton.interactable = true;
		}
		else
		{
			concentrateButton.interactable = true;
			diluteButton.interactable = false;
		}
		CustomFunctions.ShowObject(distillerItemAmountInput.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

		Hint hint = GM.player.GetHint(28);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.upRight, -194, -235, "Next, Make sure you select which function you want, concentrate to stronger items or dilute to weaker items", "Pick\nOne", 134);
			hint.CompleteHint();
		}

		ChangeQuantityButton(0);
	}

	public void SelectItemToDonate(InventorySlot slot)
	{
		if (selectedDonateGridSlot != null)
		{
			if (selectedDonateGridSlot != slot)
			{
				selectedDonateGridSlot.DeselectItem();
				selectedDonateGridSlot = slot;
			}
		}
		else
		{
			selectedDonateGridSlot = slot;
		}
		selectedDonateItemSlot.gameObject.SetActive(true);
		donateItemAmountInput.gameObject.SetActive(true);
		totalCreditContainer.gameObject.SetActive(true);
		// The preview copies the slot, and the amount starts at 1.
		selectedDonateItemSlot.CopySlot(slot);
		donateItemButton.interactable = true;
		quantitySelectedForDonation = 1;
		donateItemAmountInput.SetTextWithoutNotify("1");
		UpdateDonationCreditTotalAmount();
	}

	/// <summary>
	/// Selects a storage stack for retrieval. The button stays disabled when the inventory has no
	/// room for it or credits are zero or less.
	/// </summary>
	public void SelectItemToRetrieveFromStorage(InventorySlot slot)
	{
		if (selectedStorageGridSlot != null)
		{
			selectedStorageGridSlot.DeselectItem();
		}
		selectedStorageGridSlot = slot;
		selectedStorageItemSlot.gameObject.SetActive(true);
		transferItemAmountInput.gameObject.SetActive(true);
		selectedStorageItemSlot.CopySlot(slot);
		selectedItemToSendToStorage = slot.item;
		quantitySelectedForStorageOrRetrieval = 1;
		transferItemAmountInput.SetTextWithoutNotify("1");
		ValidateAmountEntered();

		CalculateInventorySpaceAvailable(slot.item.id);
		storageInvRoomText.text = "Inventory has room\nfor " + howMuchRoomForNewItems + " of these";
		if (howMuchRoomForNewItems <= 0)
		{
			storeRetrieveButton.interactable = false;
		}
		else if (marketplaceCredits.amount <= 0)
		{
			storeRetrieveButton.interactable = false;
		}
		else
		{
			storeRetrieveButton.interactable = true;
		}
		storeRetreiveButtonText.text = "Retrieve";
	}

	//Items get selected to put into the storage window, some auto setting of things. 
	public void SelectItemToSendToStorage(InventorySlot slot)
	{
		// Clicking an empty inventory slot does nothing.
		if (slot.item == null)
		{
			return;
		}

		if (selectedStorageGridSlot != null)
		{
			selectedStorageGridSlot.DeselectItem();
		}
		selectedStorageGridSlot = slot;
		selectedStorageItemSlot.gameObject.SetActive(true);
		transferItemAmountInput.gameObject.SetActive(true);
		selectedStorageItemSlot.CopySlot(slot);

		selectedItemToSendToStorage = slot.item;

		quantitySelectedForStorageOrRetrieval = 1;
		transferItemAmountInput.SetTextWithoutNotify("1");
		ValidateAmountEntered();

		storeRetreiveButtonText.text = "Store";
		// Storage capacity for this item drives both the room text and the button state.
		howManyCanBeStored = GM.player.apothecary.HowManyCanBeStored(slot.item.id, GM);
		storageInvRoomText.text = "Storage has room\nfor " + howManyCanBeStored + " of these";
		if (howManyCanBeStored <= 0)
		{
			storeRetrieveButton.interactable = false;
		}
		else if (marketplaceCredits.amount <= 0)
		{
			storeRetrieveButton.interactable = false;
		}
		else
		{
			storeRetrieveButton.interactable = true;
		}
		GM.cheevMgr.CheckCheevProgress(AchievementType.apothStorage, 0);
	}

	public void SetConcentrateOrDilute()
	{
		// Flips the direction, styles the active button white and the other gray, then reruns the
		// distill pipeline so target, cost, duration and output match.
		concentrating = !concentrating;
		if (concentrating)
		{
			concentrateButton.interactable = false;
			concentrateButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.white;
			diluteButton.interactable = true;
			diluteButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.gray;
		}
		else
		{
			concentrateButton.interactable = true;
			concentrateButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.gray;
			diluteButton.interactable = false;
			diluteButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.white;
		}
		UpdateTotalDistillingCost(true);
		bool possible = SetDilutesToBox();
		UpdateTotalDistillingCost(possible);
		UpdateExpectedDistillDuration();
		UpdateExpectedDistillOutput();
	}

	/// <summary>
	/// Shows the distill target for the current direction and returns whether a load is possible.
	/// Concentrating needs a concentratesTo id, a target acquired before, and a stack of at least 4
	/// / GetUpgradeValue(7), e.g. 2 items when that value is 2. Diluting only needs a dilutesTo id;
	/// targets never seen are shown as unknown.
	/// </summary>
	public bool SetDilutesToBox()
	{
		bool possible = true;
		distillingAlertText.gameObject.SetActive(false);
		distillingAlertText2.gameObject.SetActive(false);
		if (concentrating)
		{
			ItemData concentrateToItemData = ItemDB.GetItemData(selectedDistillerItemSlot.item.GetData().concentratesTo);
			ItemMetrics concentrateToItemMetrics = GM.player.inv.GetItemMetrics(selectedDistillerItemSlot.item.GetData().concentratesTo);
			if (selectedDistillerItemSlot.item.GetData().concentratesTo == 0)
			{
				distillsToLabelText.text = "Usable cannot be concentrated";
				CustomFunctions.HideObject(totalCostBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				possible = false;
			}
			else if (concentrateToItemMetrics.TotalAcquired(ItemType.consumable) <= 0)
			{
				distillsToLabelText.text = "Unknown Item";
				CustomFunctions.HideObject(totalCostBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				distillsToSlot.AddUnknownBrewIngedient(concentrateToItemData);
				distillingAlertText2.gameObject.SetActive(true);
				possible = false;
			}
			else if (selectedDistillerItemSlot.item.quantity < (4 / GM.player.apothecary.GetUpgradeValue(7, false)))
			{
				distillsToLabelText.text = "";
				distillingAlertText.gameObject.SetActive(true);
				distillerItemAmountInput.SetTextWithoutNotify(selectedDistillerItemSlot.item.quantity.ToString());
				CustomFunctions.HideObject(totalCostBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				possible = false;
			}
			else
			{
				distillsToLabelText.text = "Concentrates To:";
				distillsToSlot.AddDistillerItem(concentrateToItemData);
			}
		}
		else
		{
			// An empty amount in dilute mode goes through ChangeQuantityButton(0), which writes
			// "0" and calls back into this method. The text is then no longer empty, so this
			// recursion happens only once.
			if (distillerItemAmountInput.text == "")
			{
				ChangeQuantityButton(0);
			}
			if (selectedDistillerItemSlot.item.GetData().dilutesTo == 0)
			{
				distillsToLabelText.text = "Usable cannot be diluted";
				CustomFunctions.HideObject(totalCostBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				possible = false;
			}
			else
			{
				ItemData dilutesToItemData = ItemDB.GetItemData(selectedDistillerItemSlot.item.GetData().dilutesTo);
				ItemMetrics dilutesToItemMetrics = GM.player.inv.GetItemMetrics(selectedDistillerItemSlot.item.GetData().dilutesTo);

				distillsToLabelText.text = "Dilutes To:";
				if (dilutesToItemMetrics.TotalAcquired(ItemType.consumable) <= 0)
				{
					distillsToSlot.AddUnknownBrewIngedient(dilutesToItemData);
				}
				else
				{
					distillsToSlot.AddDistillerItem(dilutesToItemData);
				}
			}
		}

		distillsToSlot.gameObject.SetActive(possible);
		return possible;
	}

	/// <summary>
	/// Hides the old mode's subscreen and whitens its button, then shows the new subscreen with a
	/// green button; mode none re-runs Start instead. The small button panel replaces the large one
	/// only for a real mode.
	/// </summary>
	public void SetScreen(ApothecaryMode newMode) //changes what window is displayed, and what the button colors are
	{
		switch (apothecaryMode)
		{
			case ApothecaryMode.none:
				Start();
				break;
			case ApothecaryMode.brew:
				brewButton.image.color = Color.white;
				CustomFunctions.HideObject(brewSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.database:
				databaseButton.image.color = Color.white;
				CustomFunctions.HideObject(databaseSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.distill:
				distillButton.image.color = Color.white;
				CustomFunctions.HideObject(distillSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.donate:
				donateButton.image.color = Color.white;
				CustomFunctions.HideObject(donateSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.purchase:
				purchaseButton.image.color = Color.white;
				CustomFunctions.HideObject(purchaseSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.storage:
				storageButton.image.color = Color.white;
				CustomFunctions.HideObject(storageSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.upgrades:
				upgradesButton.image.color = Color.white;
				CustomFunctions.HideObject(upgradesSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
		}

		switch (newMode)
		{
			case ApothecaryMode.none:
				Start();
				break;
			case ApothecaryMode.brew:
				brewButton.image.color = Color.green;
				CustomFunctions.ShowObject(brewSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.database:
				databaseButton.image.color = Color.green;
				CustomFunctions.ShowObject(databaseSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.distill:
				distillButton.image.color = Color.green;
				CustomFunctions.ShowObject(distillSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.donate:
				donateButton.image.color = Color.green;
				CustomFunctions.ShowObject(donateSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.purchase:
				purchaseButton.image.color = Color.green;
				CustomFunctions.ShowObject(purchaseSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.storage:
				storageButton.image.color = Color.green;
				CustomFunctions.ShowObject(storageSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
			case ApothecaryMode.upgrades:
				upgradesButton.image.color = Color.green;
				CustomFunctions.ShowObject(upgradesSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
				break;
		}
		// The mode is assigned after both switches, so the first switch still sees the old mode.
		apothecaryMode = newMode;

		if (apothecaryMode != ApothecaryMode.none)
		{
			CustomFunctions.ShowObject(smallButtonPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
			CustomFunctions.HideObject(largeButtonPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		}
	}

	public void ShowConfirmation(string confText)
	{
		CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		confirmationText.text = confText;
	}

	/// <summary>
	/// Fills the database entry. Items never acquired show placeholder text and images, and their
	/// amounts read 0. The brew section shows from feature level 3 and the concentrate/dilute
	/// section from level 1; below level 1 the method returns early.
	/// </summary>
	public void ShowDbEntry(ItemData data, ItemMetrics itemMetrics)
	{
		selectedItemMetrics = itemMetrics;
		int itemPrevAcquired = itemMetrics.TotalAcquired(ItemType.consumable);

		CustomFunctions.ShowObject(itemEntryContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

		if (itemPrevAcquired > 0)
		{
			itemNameText.text = data.name;
		}
		else
		{
			itemNameText.text = "??????";
		}

		if (itemPrevAcquired > 0)
		{
			itemImage.sprite = data.image;
		}
		else
		{
			itemImage.sprite = questionMark;
		}

		if (itemPrevAcquired > 0)
		{
			itemDescText.text = data.desc;
		}
		else
		{
			itemDescText.text = "??????";
		}

		if (itemPrevAcquired > 0)
		{
			Item inInventory = GM.inventoryMgr.GetSpecificItemFromInventory(data.id, data.type);
			if (inInventory == null)
			{
				amountInInventoryText.text = "0";
			}
			else
			{
				amountInInventoryText.text = inInventory.quantity.ToString("n0");
			}

			Item inBag = GM.inventoryMgr.GetSpecificItemFromBag(data.id);
			if (inBag == null)
			{
				amountInAdventureBagText.text = "0";
			}
			else
			{
				amountInAdventureBagText.text = inBag.quantity.ToString("n0");
			}

			amountInStorageText.text = GM.player.apothecary.GetStoredQty(data.id).ToString("n0");

			// The auto-donate box appears only after purchase 252 has been bought.
			if (GM.player.GetPurchase(252).purchased > 0)
			{
				autoDonateBox.gameObject.SetActive(true);
				UpdateAutoDonateToggle();
			}
			else
			{
				autoDonateBox.gameObject.SetActive(false);
			}
		}
		else
		{
			autoDonateBox.gameObject.SetActive(false);
			amountInAdventureBagText.text = "0";
			amountInInventoryText.text = "0";
			amountInStorageText.text = "0";
		}

		if (itemPrevAcquired > 0)
		{
			effectText.text = data.GenerateEffectText(GM.GetGlobalModValue(GlobalModTypes.itemEffectiveness, false, ModType.mult), GM.GetGlobalModValue(GlobalModTypes.itemDuration, false, ModType.mult));
		}
		else
		{
			effectText.text = "??????";
		}

		if (itemPrevAcquired > 0)
		{
			switch (data.targetType)
			{
				case TargetType.adversary:
					targetTypeText.text = "Enemies";
					break;
				case TargetType.ally:
					targetTypeText.text = "Allies";
					break;
			}
		}
		else
		{
			targetTypeText.text = "Your mom";
		}

		if (itemPrevAcquired > 0)
		{
			// Reads the first combat effect, so the item needs at least one. Target values other
			// than -1, 1 and 7 leave the previous text in place.
			switch (data.combatEffects[0].targets)
			{
				case -1:
					targetsText.text = "Random";
					break;
				case 1:
					targetsText.text = "One";
					break;
				case 7:
					targetsText.text = "All";
					break;
			};
		}
		else
		{
			targetsText.text = "> -69";
		}

		if (itemPrevAcquired > 0)
		{
			// Use delay and cooldown are divided by global mods, so a mod of 2 halves the seconds
			// shown.
			useDelayText.text = (data.useSpeed / GM.GetGlobalModValue(GlobalModTypes.itemUseSpeed, true, ModType.mult)).ToString("n1") + " seconds";
		}
		else
		{
			useDelayText.text = "Infinity";
		}

		if (itemPrevAcquired > 0)
		{
			cooldownText.text = (data.useCooldown / GM.GetGlobalModValue(GlobalModTypes.itemItemCooldown, true, ModType.mult)).ToString("n1") + " seconds";
		}
		else
		{
			cooldownText.text = "Infinity+1";
		}

		if (itemPrevAcquired > 0)
		{
			consumeChanceText.text = DisplayConversions.Percentage(data.consumeChance / GM.GetGlobalModValue(GlobalModTypes.itemConsumeChance, true, ModType.mult), 0);
		}
		else
		{
			consumeChanceText.text = "42,069%";
		}

		//brewing ingredients and brew time if appropriate
		if (apothecaryFeature.level < 3)
		{
			brewContainer.gameObject.SetActive(false);
		}
		else
		{
			brewContainer.gameObject.SetActive(true);
			int i = 0;
			// Ingredient boxes fill in recipe order; boxes not needed are hidden below.
			foreach (int brewIngredient in data.brewIngredients)
			{
				brewIngredientBoxes[i].gameObject.SetActive(true);
				brewIngredientBoxes[i].AddKnownBrewIngedient(ItemDB.GetItemData(brewIngredient), false);
				i++;
			}

			for (; i < brewIngredientBoxes.Length; i++) //hide the rest
			{
				brewIngredientBoxes[i].gameObject.SetActive(false);
			}

			if (data.brewIngredients.Count > 0)
			{
				brewTimeText.text = DisplayConversions.FormatTime_D_H_M_S(CustomFunctions.CalculateBrewingTime(data.level, apothecaryBrewSpeedBonus));
			}
			else
			{
				brewTimeText.text = "Not brewable";
			}
		}

		combatGainedtext.text = itemMetrics.GetMetricValue(MetricType.gainCombat).ToString("n0");
		purchaseGainedtext.text = itemMetrics.GetMetricValue(MetricType.bought).ToString("n0");
		concentrateGainedtext.text = itemMetrics.GetMetricValue(MetricType.concentrated).ToString("n0");
		diluteGainedtext.text = itemMetrics.GetMetricValue(MetricType.diluted).ToString("n0");
		brewGainedtext.text = itemMetrics.GetMetricValue(MetricType.brewed).ToString("n0");
		otherGainedtext.text = itemMetrics.GetMetricValue(MetricType.gainOther).ToString("n0");
		usedInCombatText.text = itemMetrics.GetMetricValue(MetricType.used).ToString("n0");
		consumedUpgradesText.text = itemMetrics.GetMetricValue(MetricType.spent).ToString("n0");
		donatedConsumedText.text = itemMetrics.GetMetricValue(MetricType.donated).ToString("n0");
		//Tooltips of the overworlds, secrets and dungeons this item can be found in
		string information;

		// Each tooltip starts with a header and adds "mapLevel - mapName" for every unlocked map
		// whose usable drops include the item. Comparing against the bare header shows whether
		// anything was added; if not, a "Not found" line replaces it.
		information = "Found in these unlocked overworlds:\n";
		foreach (Map map in GM.player.maps.overworlds)
		{
			if (map.unlocked)
			{
				// GetData is called before map.data is read; maps whose data stays null are
				// skipped.
				map.GetData();
				if (map.data != null)
				{
					if (map.data.usableDrops.HasSpecificDrop(data.id))
					{
						if (information != "Found in these unlocked overworlds:\n")
						{
							information += "\n";
						}
						information += map.mapLevel.ToString() + " - " + map.data.mapName;
					}
				}
			}
		}
		if (information == "Found in these unlocked overworlds:\n")
		{
			information = "Not found in any overworlds";
		}
		GM.tooltipPopup.tooltips[foundInOverworld.name] = information;

		information = "Found in these unlocked dungeons:\n";
		foreach (Map map in GM.player.maps.dungeons)
		{
			if (map.unlocked)
			{
				map.GetData();
				if (map.data != null)
				{
					if (map.data.usableDrops.HasSpecificDrop(data.id))
					{
						if (information != "Found in these unlocked dungeons:\n")
						{
							information += "\n";
						}
						information += map.mapLevel.ToString() + " - " + map.data.mapName;
					}
				}
			}
		}
		if (information == "Found in these unlocked dungeons:\n")
		{
			information = "Not found in any dungeons";
		}
		GM.tooltipPopup.tooltips[foundInDungeon.name] = information;

		information = "Found in these unlocked secret areas:\n";
		foreach (Map map in GM.player.maps.secret)
		{
			if (map.unlocked)
			{
				map.GetData();
				if (map.data != null)
				{
					if (map.data.usableDrops.HasSpecificDrop(data.id))
					{
						if (information != "Found in these unlocked secret areas:\n")
						{
							information += "\n";
						}
						information += map.mapLevel.ToString() + " - " + map.data.mapName;
					}
				}
			}
		}
		if (information == "Found in these unlocked secret areas:\n")
		{
			information = "Not found in any secret areas";
		}
		GM.tooltipPopup.tooltips[foundInSecret.name] = information;

		information = "Found in these tunnels:\n";
		foreach (Map map in GM.player.maps.tunnels)
		{
			if (map.unlocked)
			{
				map.GetData();
				if (map.data != null)
				{
					if (map.data.usableDrops.HasSpecificDrop(data.id))
					{
						if (information != "Found in these tunnels:\n")
						{
							information += "\n";
						}
						information += map.mapLevel.ToString() + " - " + map.data.mapName;
					}
				}
			}
		}
		if (information == "Found in these tunnels:\n")
		{
			information = "Not found in any tunnels";
		}
		GM.tooltipPopup.tooltips[foundInTunnel.name] = information;

		information = "Found in these unlocked infinity portals:\n";
		foreach (Map map in GM.player.maps.infinity)
		{
			if (map.unlocked)
			{
				map.GetData();
				if (map.data != null)
				{
					if (map.data.usableDrops.HasSpecificDrop(data.id))
					{
						if (information != "Found in these unlocked infinity portals:\n")
						{
							information += "\n";
						}
						information += map.mapLevel.ToString() + " - " + map.data.mapName;
					}
				}
			}
		}
		if (information == "Found in these unlocked infinity portals:\n")
		{
			information = "Not found in any infinity portals";
		}
		GM.tooltipPopup.tooltips[foundInInfinity.name] = information;

		//concentrate and dilute information
		if (apothecaryFeature.level < 1)
		{
			concentrateBox.gameObject.SetActive(false);
			diluteBox.gameObject.SetActive(false);
			return;
		}
		else
		{
			concentrateBox.gameObject.SetActive(true);
			diluteBox.gameObject.SetActive(true);
		}

		ItemData concentrateToItemData = null;
		// The concentrate target has four outcomes: source never acquired (hidden), no target id
		// ("Nothing"), target already acquired (shown with time), and target never acquired (shown
		// as unknown). Dilution below follows the same pattern.
		ItemMetrics concentrateToItemMetrics = GM.player.inv.GetItemMetrics(data.concentratesTo);
		if (data.concentratesTo != 0)
		{
			concentrateToItemData = ItemDB.GetItemData(data.concentratesTo);
		}

		if (itemPrevAcquired <= 0)
		{
			concentrateTimeText.text = "??????";
			concentrateToSlot.gameObject.SetActive(false);
		}
		else if (data.concentratesTo == 0)
		{
			concentrateTimeText.text = "Nothing";
			concentrateToSlot.gameObject.SetActive(false);
		}
		else if (concentrateToItemMetrics.TotalAcquired(ItemType.consumable) > 0)
		{
			// The time shown is for one item at the current distill speed bonus.
			concentrateTimeText.text = "in " + DisplayConversions.FormatTime_D_H_M_S(CustomFunctions.CalculateDistillingTime(data.level, true, apothecaryDistillSpeedBonus));
			concentrateToSlot.gameObject.SetActive(true);
			concentrateToSlot.AddKnownBrewIngedient(concentrateToItemData, false);
		}
		else
		{
			concentrateTimeText.text = "??????";
			concentrateToSlot.gameObject.SetActive(true);
			concentrateToSlot.AddUnknownBrewIngedient(concentrateToItemData);
		}

		ItemData dilutesToItemData = null;
		ItemMetrics dilutesToItemMetrics = GM.player.inv.GetItemMetrics(data.dilutesTo);
		if (data.dilutesTo != 0)
		{
			dilutesToItemData = ItemDB.GetItemData(data.dilutesTo);
		}

		if (itemPrevAcquired <= 0)
		{
			diluteTimeText.text = "??????";
			diluteToSlot.gameObject.SetActive(false);
		}
		else if (data.dilutesTo == 0)
		{
			diluteTimeText.text = "Nothing";
			diluteToSlot.gameObject.SetActive(false);
		}
		else if (dilutesToItemMetrics.TotalAcquired(ItemType.consumable) > 0)
		{
			diluteTimeText.text = "in " + DisplayConversions.FormatTime_D_H_M_S(CustomFunctions.CalculateDistillingTime(data.level, false, apothecaryDistillSpeedBonus));
			diluteToSlot.gameObject.SetActive(true);
			diluteToSlot.AddKnownBrewIngedient(dilutesToItemData, false);
		}
		else
		{
			diluteTimeText.text = "??????";
			diluteToSlot.gameObject.SetActive(true);
			diluteToSlot.AddUnknownBrewIngedient(dilutesToItemData);
		}
	}

	//handles opening the left panel up when you click to start brewing from apothecary
	public void ShowBrewItemInfoPanel(InventorySlot slot)
	{
		// Fills the brew info for the clicked item and resets maxBrewable to 999999 and the amount
		// to "0". ChangeQuantityButton(0) then computes the ingredients, lowers maxBrewable and
		// sets the cost.
		selectedBrewItemData = slot.data;
		CustomFunctions.ShowObject(selectBrewItemInfoPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

		Hint hint = GM.player.GetHint(132);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.down, 215, -6, "Enter how many you want to brew here - make sure you're cool with the costs and click brew to get brewing!", "Look\nHere");
			hint.CompleteHint();
		}

		double consumeEffectMult = GM.GetGlobalModValue(GlobalModTypes.itemEffectiveness, false, ModType.mult);
		double itemDuatationMult = GM.GetGlobalModValue(GlobalModTypes.itemDuration, false, ModType.mult);
		double itemConsumeChanceMult = GM.GetGlobalModValue(GlobalModTypes.itemConsumeChance, false, ModType.mult);


		brewInfoItemNameText.text = selectedBrewItemData.name;
		brewInfoItemImage.sprite = selectedBrewItemData.image;
		brewInfoItemDescText.text = selectedBrewItemData.desc;
		Item inInventory = GM.inventoryMgr.GetSpecificItemFromInventory(selectedBrewItemData.id, selectedBrewItemData.type);
		if (inInventory == null)
		{
			brewInfoAmountInInventoryText.text = "0";
		}
		else
		{
			brewInfoAmountInInventoryText.text = inInventory.quantity.ToString("n0");
		}
		Item inBag = GM.inventoryMgr.GetSpecificItemFromBag(selectedBrewItemData.id);
		if (inBag == null)
		{
			brewInfoAmountInAdventureBagText.text = "0";
		}
		else
		{
			brewInfoAmountInAdventureBagText.text = inBag.quantity.ToString("n0");
		}
		brewInfoAmountInStorageText.text = GM.player.apothecary.GetStoredQty(selectedBrewItemData.id).ToString("n0");
		brewInfoEffectText.text = selectedBrewItemData.GenerateEffectText(consumeEffectMult, itemDuatationMult);
		switch (selectedBrewItemData.targetType)
		{
			case TargetType.adversary:
				brewInfoTargetTypeText.text = "Enemies";
				break;
			case TargetType.ally:
				brewInfoTargetTypeText.text = "Allies";
				break;
		}
		switch (selectedBrewItemData.combatEffects[0].targets)
		{
			case -1:
				brewInfoTargetsText.text = "Random";
				break;
			case 1:
				brewInfoTargetsText.text = "One";
				break;
			case 7:
				brewInfoTargetsText.text = "All";
				break;
		};
		brewInfoUseDelayText.text = selectedBrewItemData.useSpeed + " seconds";
		// Consume chance is stored as a fraction; e.g. 0.5 with a mod of 1 displays as 50%.
		brewInfoConsumeChanceText.text = ((selectedBrewItemData.consumeChance * 100) / itemConsumeChanceMult).ToString("n0") + "%";
		prevBrewedText.text = GM.player.inv.GetItemMetrics(selectedBrewItemData.id).GetMetricValue(MetricType.brewed).ToString("n0");
		maxBrewable = 999999;
		if (selectedBrewItemData.brewIngredients.Count > 0)
		{
			timeRequiredToBrew.text = DisplayConversions.FormatTime_D_H_M_S(CustomFunctions.CalculateBrewingTime(selectedBrewItemData.level, apothecaryBrewSpeedBonus));
		}
		else
		{
			timeRequiredToBrew.text = "Not brewable";
		}
		brewItemAmountInput.text = "0";
		ChangeQuantityButton(0);
	}

	//Brewing window slots are click and this loads the item into the selection panel to choose which item to brew
	public void ShowBrewSelectItemPanel(int whichBrewer)
	{
		CustomFunctions.ShowObject(selectBrewItemPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		// whichBrewer is an index into brewingSlots, so it must be within that array.
		selectedBrewerSlot = brewingSlots[whichBrewer];
		DisplayItemsForBrewing();

		Hint hint = GM.player.GetHint(131);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.right, -459, -92, "You can only brew items you've previously found.  Click one to see what materials it requires.", "Choose\nOne");
			hint.CompleteHint();
		}
	}

	/// <summary>
	/// Opens the load panel with the selection widgets hidden instantly; they reappear when
	/// SelectItemToDistill runs.
	/// </summary>
	public void ShowDistillerPanel()
	{
		CustomFunctions.ShowObject(loadDistillerPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.HideObject(openDistillerPanelButton.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		ChangeDistillerPage(0);
		CustomFunctions.HideObject(concentrateButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.HideObject(diluteButton.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.HideObject(distillerItemAmountInput.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.HideObject(dilutesToBox.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.HideObject(selectedDistillerItemSlot.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
		CustomFunctions.HideObject(totalCostBox.gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
		distillingAlertText.gameObject.SetActive(false);
		distillingAlertText2.gameObject.SetActive(false);

		UpdateDistillingConversionRates();

		Hint hint = GM.player.GetHint(27);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.right, -28, -7, "First, choose an item you'd either like to concentrate into something stronger or dilute into something weaker.", "Pick\nOne");
			hint.CompleteHint();
		}
	}

	/// <summary>
	/// Replaces storage with a sorted copy. OrderBy is stable, so equal keys keep their relative
	/// order. An unknown sortType keeps the order but still redraws.
	/// </summary>
	public void SortStorage(string sortType)
	{
		switch (sortType)
		{
			case "type":
				GM.player.apothecary.storage = GM.player.apothecary.storage.OrderBy(item => item.itemID).ToList();
				break;
			case "rarityL":
				GM.player.apothecary.storage = GM.player.apothecary.storage.OrderBy(item => item.GetData().rarity).ToList();
				break;
			case "rarityH":
				GM.player.apothecary.storage = GM.player.apothecary.storage.OrderByDescending(item => item.GetData().rarity).ToList();
				break;
		}
		ChangeStoragePage(0);
	}

	/// <summary>
	/// Checks every ingredient, each needed once per unit brewed, plus the credit cost. Brewing
	/// starts only when all checks pass; otherwise nothing is spent.
	/// </summary>
	public void StartBrewing()
	{
		bool canBrew = true;
		List<Item> itemsToBrewWith = new List<Item>();

		foreach (int id in selectedBrewItemData.brewIngredients)
		{
			Item ingredient = new Item(id, quantitySelectedForBrewing);
			if (!GM.player.CanAffordItem(ingredient, GM))
			{
				canBrew = false;
			}
			else
			{
				itemsToBrewWith.Add(ingredient);
			}
		}

		// The credit cost is the per-unit cost times the amount; e.g. 25.8 × 4 ≈ 103.
		double brewCost = CalculateBrewCost(selectedBrewItemData) * quantitySelectedForBrewing;
		if (brewCost > marketplaceCredits.amount) //cost to heat vials
		{
			canBrew = false;
		}

		if (canBrew) //check resources to brew
		{
			GM.player.SpendResource(marketplaceCredits.type, brewCost);
			foreach (Item ingredient in itemsToBrewWith)
			{
				GM.inventoryMgr.DestroyMaterial(ingredient.id, ingredient.quantity, Feature.apothecary);
			}
			// Credits and materials are taken before the slot starts brewing.
			selectedBrewerSlot.StartBrewing(selectedBrewItemData, quantitySelectedForBrewing);
			GM.PopUpMessage("You started brewing " + quantitySelectedForBrewing + " " + selectedBrewItemData.name + "!");
			HideBrewItemInfoPanel();
			HideBrewItemPanel();
		}
		else //can't afford
		{
			GM.PopUpMessage("You Can't Afford That!");
		}

		UpdateBrewers();
	}

	public void ToggleAutoDonate()
	{
		// autoSalvage serves as an on/off flag: any value of 1 or more counts as on and is
		// switched to 0.
		if (selectedItemMetrics.GetMetricValue(MetricType.autoSalvage) >= 1)
		{
			selectedItemMetrics.SetMetricValue(MetricType.autoSalvage, 0);
		}
		else
		{
			selectedItemMetrics.SetMetricValue(MetricType.autoSalvage, 1);
		}
		UpdateAutoDonateToggle();
	}

	public void ToggleConfirmation()
	{
		GM.player.apothecary.confirmPurchases = !GM.player.apothecary.confirmPurchases;
		UpdateConfirmationToggle();
	}

	/// <summary>
	/// Moves the selected amount between inventory and storage, with the direction chosen by the
	/// button label. Afterwards it merges storage stacks and redraws both grids.
	/// </summary>
	public void TransferItemToOrFromStorage()
	{
		if (selectedStorageItemSlot.item == null)
		{
			return;
		}

		if (selectedStorageItemSlot.item.id == 0)
		{
			return;
		}

		if (storeRetreiveButtonText.text == "Store")
		{
			howManyCanBeStored = GM.player.apothecary.HowManyCanBeStored(selectedStorageItemSlot.item.id, GM);

			// The amount is clamped to storage capacity, and nothing happens when capacity is
			// zero.
			if (howManyCanBeStored < quantitySelectedForStorageOrRetrieval)
			{
				quantitySelectedForStorageOrRetrieval = howManyCanBeStored;
			}

			if (howManyCanBeStored == 0)
			{
				return;
			}

			ItemStock transiteItem = new ItemStock(selectedStorageGridSlot.item.id, quantitySelectedForStorageOrRetrieval, 1);
			GM.player.apothecary.StoreItem(transiteItem, GM);
			GM.inventoryMgr.DestroyConsumable(selectedStorageItemSlot.item.id, quantitySelectedForStorageOrRetrieval);
		}
		else
		{
			CalculateInventorySpaceAvailable(selectedStorageGridSlot.item.id);

			if (howMuchRoomForNewItems <= 0)
			{
				GM.PopUpMessage("It Doesn't Fit - inventory is full!");
				return;
			}
			else if (howMuchRoomForNewItems < quantitySelectedForStorageOrRetrieval)
			{
				// The amount is clamped to the inventory room just computed.
				quantitySelectedForStorageOrRetrieval = howMuchRoomForNewItems;
			}

			Item transiteItem = new Item(selectedStorageGridSlot.item.GetData().id, quantitySelectedForStorageOrRetrieval);
			GM.inventoryMgr.GainItem(transiteItem, false, Feature.inventory, false);
			GM.player.apothecary.RemoveItemFromStorage(transiteItem.id, transiteItem.quantity);
		}

		GM.cheevMgr.CheckCheevProgress(AchievementType.apothStorage, 0);
		// Consolidation after every transfer merges the partial stacks that StoreItem may create.
		ConsolidateStorage();
		DisplayInventoryForStorage();
		DisplayStorageForRetrieval();
		UpdateStoragePerHourCost();
		CancelButton();
	}
	#endregion
	#endregion

	#region Overall Display Stuffs
	public void UpdateAutoDonateToggle()
	{
		if (selectedItemMetrics.GetMetricValue(MetricType.autoSalvage) >= 1)
		{
			// SetIsOnWithoutNotify sets the toggle without firing its onValueChanged listeners.
			autoDonateToggle.SetIsOnWithoutNotify(true);
		}
		else
		{
			autoDonateToggle.SetIsOnWithoutNotify(false);
		}
	}

	public void UpdateBonuses()
	{
		// Refreshes hero and worker multipliers first, because several cached bonuses below
		// multiply by them.
		heroApothBonus = apothecaryParty.CalculatePartyEffect();
		workerApothBonus = apothecaryFeature.GetWorkerBonus(0.02, GM);

		double prevBonus = GM.player.TalentBonusRollUp(apothecaryParty.heroes, 3041, 1, 1);
		// Talent 3041 is rolled up once over party heroes and once over all heroes. Subtracting 1
		// from the second combines them additively; e.g. 1.2 and 1.1 give 1.3.
		prevBonus += GM.player.TalentBonusRollUp(GM.player.heroes, 3041, 0, 1) - 1;
		double locationUpgradeBonus = GM.marketplaceMgr.marketBuilding.GetBuildingUpgradeEffectAmount(4, false);

		#region Cached Upgrades
		apothecaryCreditBonus = GM.GetGlobalModValue(GlobalModTypes.apothCreditBonus, true, ModType.mult) * prevBonus * GM.player.apothecary.GetUpgradeValue(3, false);
		// Distill speed multiplies location, talent, hero, worker, upgrade 8 and the global mod;
		// brew speed below does the same with upgrade 6.
		apothecaryDistillSpeedBonus = locationUpgradeBonus * prevBonus * heroApothBonus * workerApothBonus * GM.player.apothecary.GetUpgradeValue(8, false) * GM.GetGlobalModValue(GlobalModTypes.apothDistillSpeed, true, ModType.mult);
		apothecaryDistillEffBonus = GM.player.apothecary.GetUpgradeValue(7, false) * GM.GetGlobalModValue(GlobalModTypes.apothDistillEff, true, ModType.mult);
		apothecaryBrewSpeedBonus = locationUpgradeBonus * heroApothBonus * prevBonus * workerApothBonus * GM.player.apothecary.GetUpgradeValue(6, false) * GM.GetGlobalModValue(GlobalModTypes.apothBrewSpeed, true, ModType.mult);
		apothecaryBrewCostBonus = GM.GetGlobalModValue(GlobalModTypes.apothBrewCost, true, ModType.mult);
		// Storage cost is divided by the hero bonus and the global mod; e.g. an upgrade value of
		// 0.8, hero bonus 1.25 and mod 1 give 0.64.
		apothecaryStorageCostBonus = GM.player.apothecary.GetUpgradeValue(5, false) / heroApothBonus / GM.GetGlobalModValue(GlobalModTypes.apothStorageCost, true, ModType.mult);
		apothecaryPurchaseDiscount = GM.GetGlobalModValue(GlobalModTypes.apothPurchDiscount, true, ModType.mult);
		apothRestockStoreBonus = (float)locationUpgradeBonus * (float)GM.GetGlobalModValue(GlobalModTypes.apothRestockSpeed, true, ModType.mult) * (float)GM.player.apothecary.GetUpgradeValue(2, false);
		apothStockQuality = GM.GetGlobalModValue(GlobalModTypes.apothStockQty, true, ModType.mult) * GM.player.apothecary.GetUpgradeValue(1, false);
		apothStockQuantity = GM.GetGlobalModValue(GlobalModTypes.apothStockQty, false, ModType.mult) * GM.player.apothecary.GetUpgradeValue(0, false);
		#endregion

		UpdateBonusOverlayText();
	}

	public void UpdateBonusOverlayText()
	{

		// Fourteen values, one per line, in a fixed order. The purchase discount is shown
		// inverted, as 1 / 1.25 = 0.8 for a discount of 1.25.
		bonusBoxText.text = DisplayConversions.Xmult(heroApothBonus) + "\n" + DisplayConversions.Xmult(workerApothBonus) + "\n" + DisplayConversions.Xmult(apothStockQuantity) + "\n" + DisplayConversions.Xmult(apothStockQuality)
			+ "\n" + DisplayConversions.Xmult(1 / apothecaryPurchaseDiscount) + "\n" + DisplayConversions.FormatTime_D_H_M_S(GM.player.apothecary.CalculateStockResetTime(GM, false)) + "\n" + GM.player.apothecary.GetMaxStorageStacks(GM, false).ToString() + "\n" + GM.player.apothecary.GetMaxStorageStackSize(GM, false).ToString()
			+ "\n" + DisplayConversions.Xmult(apothecaryStorageCostBonus) + "\n" + DisplayConversions.Xmult(apothecaryCreditBonus) + "\n" + DisplayConversions.Xmult(apothecaryDistillSpeedBonus) + "\n" + DisplayConversions.Xmult(apothecaryDistillEffBonus)
			+ "\n" + DisplayConversions.Xmult(apothecaryBrewSpeedBonus) + "\n" + DisplayConversions.Xmult(apothecaryBrewCostBonus);
	}

	//update the labels, progress etc on the brew screen
	public void UpdateBrewers()
	{
		foreach (BrewerSlot slot in brewingSlots)
		{
			slot.SetupeBrewerSlot();
		}
	}
	public void UpdateConfirmationToggle()
	{
		confirmToggle.SetIsOnWithoutNotify(GM.player.apothecary.confirmPurchases);
	}

	//Update the distiller infor per distiller on the distill screen
	public void UpdateDistillers()
	{
		foreach (DistillerSlot slot in distillerSlots)
		{
			slot.UpdateDistillerSlot();
		}
	}

	public void UpdateDonationCreditTotalAmount()
	{
		// Slot credit per item times the amount; e.g. 40 × 5 = 200.
		selectedItemTotalDonateCredit = selectedDonateItemSlot.cost * quantitySelectedForDonation;
		donateTotalCreditText.text = selectedItemTotalDonateCredit.ToString("n0");
	}

	public void UpdateExpectedDistillDuration()
	{
		// Expected duration is the per-item time times the amount loaded.
		float duration = CustomFunctions.CalculateDistillingTime(selectedDistillerItemSlot.item.GetData().level, concentrating, apothecaryDistillSpeedBonus) * quantitySelectedForDistilling;
		distillingDurationExpectedText.text = DisplayConversions.FormatTime_D_H_M_S(duration);
	}

	public void UpdateExpectedDistillOutput()
	{
		// Output is floored, matching the whole units that collection hands out.
		distillingQuantityExpectedText.text = Math.Floor(CustomFunctions.CalculateDistillingConversionAmount(quantitySelectedForDistilling, concentrating, apothecaryDistillEffBonus)).ToString("n0");
	}

	public void UpdateFeatureXpBar()
	{
		apothecaryXpBar.value = apothecaryFeature.GetXpPercentage();
		apothecaryXpText.text = apothecaryFeature.GetXpString();
		apothecaryLevelText.text = apothecaryFeature.level.ToString("n0");
	}

	public void UpdateStoragePerHourCost()
	{
		// Hourly estimate; checkingOnly keeps it from recording quest progress.
		storageCostPerHourText.text = CalculateStorageCharge(3600, true).ToString("n0");
	}

	//Gets the slots refreshed with proper qty of 0s and item id
	public void UpdateStoreStock()
	{
		//potential slots available?
		var stockResetMax = GM.player.apothecary.GetPurchaseSlotMax(GM);

		// Stock entries before page × 18 are skipped, and the next ones fill slots in order at
		// prices divided by apothecaryPurchaseDiscount. Leftover slots show as empty while within
		// the purchase slot maximum and are hidden beyond it.
		int purchaseIndex = purchasePage * 18;
		int matchingSlot = 0;
		int itemIndex = 0;
		foreach (var item in GM.player.apothecary.itemStock)
		{
			if (matchingSlot >= storeSellSlots.Length)
			{
				break;
			}
			else if (itemIndex >= purchaseIndex)
			{
				ItemData idata = ItemDB.GetItemData(item.itemID);
				storeSellSlots[matchingSlot].LoadItem(idata, item.quantity, item.cost / apothecaryPurchaseDiscount, ResourceType.mullets);
				matchingSlot++;
			}
			itemIndex++;
		}

		while (matchingSlot < storeSellSlots.Length)
		{
			if (stockResetMax >= purchaseIndex + matchingSlot) //could have been luck of the draw and we could have had 8 or less empty slots (ie won't hit 1-6 or 1-15 limit)
			{
				storeSellSlots[matchingSlot].ShowEmpty();
			}
			else
			{
				storeSellSlots[matchingSlot].gameObject.SetActive(false);
			}
			matchingSlot++;
		}
	}

	public void UpdateBrewCost()
	{
		//Cost too heat the vials
		double cost = CalculateBrewCost(selectedBrewItemData);
		Resource brewCost = new Resource(ResourceType.marketCredits, cost * quantitySelectedForBrewing);
		// The bool that AddResourceCost returns decides the button state. The button is also
		// disabled when maxBrewable is 0 or less.
		bool canbrew = brewingCreditCostBox.AddResourceCost(brewCost);

		if (maxBrewable <= 0)
		{
			canbrew = false;
		}

		if (canbrew)
		{
			startBrewingButton.interactable = true;
		}
		else
		{
			startBrewingButton.interactable = false;
		}
	}

	//these are the string of items selected to prep the vial set to decant into the brewer
	public void UpdateBrewIngredientAmounts()
	{
		//all possible actual brewable items
		int matchingSlot = 0;

		foreach (int ingID in selectedBrewItemData.brewIngredients)
		{
			requiredBrewIngredients[matchingSlot].gameObject.SetActive(true);
			// Each ingredient requires the brew amount; e.g. brewing 5 asks for 5 of each.
			Item ing = new Item(ingID, quantitySelectedForBrewing);
			requiredBrewIngredients[matchingSlot].AddItemCost(ing);

			Item onHand = GM.inventoryMgr.GetSpecificItemFromInventory(ingID, ItemType.material);
			// A material missing from inventory sets maxBrewable to 0, which disables brewing.
			if (onHand == null)
			{
				maxBrewable = 0;
			}
			else if (onHand.quantity < maxBrewable)
			{
				maxBrewable = onHand.quantity;
			}
			matchingSlot++;
		}
		for (; matchingSlot < requiredBrewIngredients.Length; matchingSlot++) //hide the unused boxes
		{
			requiredBrewIngredients[matchingSlot].gameObject.SetActive(false);
		}

		// Total time is the per-item brew time times the amount.
		timeRequiredToBrew.text = DisplayConversions.FormatTime_D_H_M_S(CustomFunctions.CalculateBrewingTime(selectedBrewItemData.level, apothecaryBrewSpeedBonus) * quantitySelectedForBrewing);
	}

	public void UpdateDistillingConversionRates()
	{
		// Exchange rate text; e.g. a concentrate yield of 0.25 and a dilute yield of 3 give "4.00
		// -> 1" and "1 -> 3.00".
		distillingExchangeRateText.text = (1 / CustomFunctions.CalculateDistillingConversionAmount(1, true, apothecaryDistillEffBonus)).ToString("n2") + " -> 1\n1 -> " + CustomFunctions.CalculateDistillingConversionAmount(1, false, apothecaryDistillEffBonus).ToString("n2");
	}

	public void UpdateTotalDistillingCost(bool possible)
	{
		// Rebuilds selectedItemTotalDistillCost for the current amount and updates the cost box.
		// When a load is not possible, the box hides with no tween and loading is disabled;
		// LoadDistiller checks credits again itself.
		double cost = CalculateDistillCost(selectedDistillerItemSlot.item.GetData(), concentrating);

		selectedItemTotalDistillCost = new Resource(ResourceType.marketCredits, cost * quantitySelectedForDistilling);
		bool canAfford = distillCreditCostBox.AddResourceCost(selectedItemTotalDistillCost);

		if (possible)
		{
			CustomFunctions.ShowObject(totalCostBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
			if (canAfford)
			{
				loadDistillerButton.interactable = true;
			}
			else
			{
				loadDistillerButton.interactable = true;
			}
		}
		else
		{
			CustomFunctions.HideObject(totalCostBox.gameObject, 0, false);
			loadDistillerButton.interactable = false;
		}
	}
	//Update the TOTAL COST display at the bottom right
	public bool UpdateTotalPurchaseCost()
	{
		// e.g. slot cost 50 × 4 = 200. With a discount of 1.25, the first box shows 200 and the
		// second shows 160, which becomes the total charged.
		selectedItemTotalPurchaseCost = new Resource(ResourceType.mullets, selectedPurchaseItemSlot.cost * quantitySelectedForPurchase);
		bool canAfford;

		if (apothecaryPurchaseDiscount > 1)
		{
			discountCostContainer.gameObject.SetActive(true);
			purchCostBox.AddResourceCost(new Resource(selectedItemTotalPurchaseCost.type, selectedItemTotalPurchaseCost.amount));
			selectedItemTotalPurchaseCost.amount = selectedItemTotalPurchaseCost.amount / apothecaryPurchaseDiscount;
			canAfford = afterDiscountCostBox.AddResourceCost(selectedItemTotalPurchaseCost);
		}
		else
		{
			discountCostContainer.gameObject.SetActive(false);
			canAfford = purchCostBox.AddResourceCost(selectedItemTotalPurchaseCost);
		}

		// Beyond affordability, a purchase needs inventory room and a nonzero typed amount.
		if (howMuchRoomForNewItems == 0)
		{
			//no room
			canAfford = false;
		}
		else if (double.Parse(purchaseItemAmountInput.text) == 0)
		{
			//don't have enough of the item, or amount selected is already 0
			canAfford = false;
		}

		if (canAfford)
		{
			purchaseItemButton.interactable = true;
		}
		else
		{
			purchaseItemButton.interactable = false;
		}

		return canAfford;
	}
	//UpdateUpgradePoints or updating the amount of points available
	public void UpdateUpgradePoints()
	{
		// Clears feature alert 0 once no points remain to spend.
		upgradePoints = GM.player.apothecary.CalculateAvailableUpgradePoints(GM, apothecaryFeature);
		if (upgradePoints <= 0)
		{
			apothecaryFeature.ClearAlert(0);
		}
	}

	public void UpdateUpgradePointPurchaseBox()
	{
		for (int i = 0; i < upgPointCostBoxes.Length; i++)
		{
			double cost = CalculateUpgradePointCost(i);
			ResourceType type = GM.player.apothecary.GetUpgPointResTypeCost(i);
			// Each point slot's button follows whether its next price is affordable.
			if (upgPointCostBoxes[i].AddResourceCost(new Resource(type, cost)))
			{
				upgradePointButton[i].interactable = true;
			}
			else
			{
				upgradePointButton[i].interactable = false;
			}
		}
	}

	public void UpdateUpgradesBox()
	{
		// Points are computed fresh so button states match player data.
		int upgPoints = GM.player.apothecary.CalculateAvailableUpgradePoints(GM, apothecaryFeature);

		for (int i = 0; i < 9; i++) //this length corresponds to the available upgrades list
		{
			int cost = CalculateUpgradesUpgradePointCost(GM.player.apothecary.upgradeLevels[i]);
			upgradeCostText[i].text = cost.ToString("n0");
			if (cost > upgPoints)
			{
				upgradeButtons[i].interactable = false;
			}
			else
			{
				upgradeButtons[i].interactable = true;
			}
		}

		upgradeBonusText[0].text = DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(0, false)) + " -> " + DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(0, true));
		upgradeBonusText[1].text = DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(1, false)) + " -> " + DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(1, true));
		// Upgrade 2 is shown as the stock reset time rather than a multiplier.
		upgradeBonusText[2].text = DisplayConversions.FormatTime_D_H_M_S(GM.player.apothecary.CalculateStockResetTime(GM, false)) + " -> " + DisplayConversions.FormatTime_D_H_M_S(GM.player.apothecary.CalculateStockResetTime(GM, true));
		upgradeBonusText[3].text = DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(3, false)) + " -> " + DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(3, true));
		double currentStackAmount = GM.player.apothecary.GetMaxStorageStacks(GM, false);
		double nextStackAmount = GM.player.apothecary.GetMaxStorageStacks(GM, true);
		int currentStackSize = GM.player.apothecary.GetMaxStorageStackSize(GM, false);
		int nextStackSize = GM.player.apothecary.GetMaxStorageStackSize(GM, true);
		// Upgrade 4 shows storage stack count and stack size, current and next.
		upgradeBonusText[4].text = currentStackAmount + " | " + currentStackSize + " -> " + nextStackAmount + " | " + nextStackSize;
		upgradeBonusText[5].text = DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(5, false)) + " -> " + DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(5, true));
		upgradeBonusText[6].text = DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(6, false)) + " -> " + DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(6, true));

		upgradeBonusText[7].text = DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(7, false)) + " -> " + DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(7, true));
		upgradeBonusText[8].text = DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(8, false)) + " -> " + DisplayConversions.Xmult(GM.player.apothecary.GetUpgradeValue(8, true));

		UpdateStoragePerHourCost();
	}

	public void UpdateWorkerText()
	{
		workerText.text = apothecaryFeature.assignedWorkers.ToString("n0");
	}

	/// <summary>
	/// Re-clamps the typed amount by sending 0 for screens that have an amount input; other modes
	/// ignore the call.
	/// </summary>
	public void ValidateAmountEntered()
	{
		switch (apothecaryMode)
		{
			case ApothecaryMode.brew:
			case ApothecaryMode.distill:
			case ApothecaryMode.donate:
			case ApothecaryMode.purchase:
			case ApothecaryMode.storage:
				ChangeQuantityButton(0);
				break;
		}
	}
	#endregion
}
