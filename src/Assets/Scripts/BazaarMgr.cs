/*
 * Runs the bazaar screen. It shows one of six subscreens or a start screen, and it reads and
 * changes the state at GM.player.bazaar. Update adds frame time to two timers: about once a second
 * it advances the bazaar timers scaled by workerEffect and refreshes the labels, and about once a
 * minute it recomputes the cached bonus multipliers and pays worker XP. ChangeMode hides the old
 * subscreen and calls an Enter method, which sets bazaarMode and draws the new one. Purchase and
 * disposal run SelectItem, then ChangeQuantityButton, then a cost method, then PurchaseItem or
 * DisposeItem, all sharing the selection and quantity fields. SetupOnStartup fills bazaarFeature
 * and marketplaceCredits, which Update and most handlers read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BazaarMgr : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Tracks which subscreen is showing; none means the start subscreen. CancelButton,
    /// ChangeQuantityButton, SelectItem, AwardCredits and the per-second branch in Update all
    /// branch on it, so it must match the panel that is actually visible.
    /// </summary>
    public BazaarMode bazaarMode = BazaarMode.none;

    /// <summary>
    /// Seconds between fast ticks. bazaarTickTime accumulates frame time toward this period.
    /// BuyUpgradePointConfirmed sets bazaarTickTime to 0.999, so the tick fires on the next frame
    /// or so and the point labels update almost at once.
    /// </summary>
    public readonly float bazaarTickPeriod = 1f;
    public float bazaarTickTime = 0.172f;
    /// <summary>
    /// Seconds between bonus ticks. At each bonus tick Update recomputes the cached multipliers and
    /// awards worker XP for the whole accumulated time, which is at least this long.
    /// </summary>
    public readonly float bonusTickPeriod = 60.7f;
    public float bonusTickTime = 3.6f;

    [Header("Bazaar XP Bar / Feature")]
    public GameFeature bazaarFeature;
    public Slider bazaarXpBar;
    public TMP_Text bazaarXpText;
    public TextMeshProUGUI bazaarLevelText;
    public Image bazaarLevelImage;

    /// <summary>
    /// Cached result of CalculateAvailableUpgradePoints. SetupOnStartup and UpdateUpgradePoints
    /// refresh it, and each fast tick writes it to both point labels.
    /// </summary>
    public int upgradePoints;
    public TextMeshProUGUI workerText;

    /// <summary>
    /// Resource object fetched once in SetupOnStartup. AwardCredits adds to it and
    /// DisplayEmblemExchanges compares its amount against each exchange's credit cost.
    /// </summary>
    public Resource marketplaceCredits;

    [Header("Subscreens")]
    public Transform startSubscreen;
    public Transform purchaseSubscreen;
    public Transform tradeSubscreen;
    public Transform databaseSubscreen;
    public Transform upgradesSubscreen;
    public Transform emblemSubscreen;
    public Transform disposalSubscreen;

    [Header("Buttons")]
    public Button purchaseButton;
    public Button tradeButton;
    public Button emblemButton;
    public Button databaseButton;
    public Button upgradesButton;
    public Button disposalButton;
    [Header("Global Text")]
    public TextMeshProUGUI bazaarChatText;
    public TextMeshProUGUI upgradePointsText;
    public TextMeshProUGUI workerExpText;

    #region Bazaar already owned items (Cache)
    #region Cached Upgrades
    [Header("Cached Upgrades")]
    public double bazaarQuantity = 1.0;
    public double bazaarQuality = 1.0;
    public double bazaarSelection = 1.0;
    public double bazaarStoreRefresh = 1.0;
    public double bazaarTradeReset = 1.0;
    public double bazaarExchangeRate = 1.0;
    public double bazaarDisposal = 1.0;
    public double bazaarPurchaseDiscount = 1.0;
    #endregion
    /// <summary>
    /// Speed factor from assigned workers, computed in AdjustWorkers. It is 1 with no workers. It
    /// is passed into the bazaar timer decrement, and the displayed remaining times are divided by
    /// it.
    /// </summary>
    public float workerEffect = 1.0f;
    #endregion
    #region Bazaar Purchase Screen
    [Header("Purchase Screen")]
    public Transform storeSellSlotContainer;
    /// <summary>
    /// Grid cells filled in Awake from the container's children in hierarchy order.
    /// UpdateStoreStock reads the first 18, so the grid needs at least that many.
    /// </summary>
    public StoreSellSlot[] storeSellSlots;
    /// <summary>
    /// The grid cell the player clicked; it stays null until the first selection. SelectItem
    /// deselects it when another cell is clicked.
    /// </summary>
    public StoreSellSlot selectedPurchaseGridSlot;
    /// <summary>
    /// Detail-panel copy of the selected cell. UpdateTotalPurchaseCost, ChangeQuantityButton and
    /// PurchaseItem read its data, cost and itemQty.
    /// </summary>
    public StoreSellSlot selectedPurchaseItemSlot;
    public TMP_InputField purchaseItemAmountInput;
    public TextMeshProUGUI inventorySpaceLeftText;
    public TextMeshProUGUI storeRestockText;
    public Button purchaseItemButton;
    public Transform totalCostContainer;
    public Transform discountCostContainer;
    public CostBoxSimple totalCostResourceBox;
    public CostBoxSimple afterDiscCostResourceBox;
    public Transform nextPurchPageButton;
    public Transform prevPurchPageButton;
    public TMP_Text purchPageText;
    /// <summary>
    /// Zero-based page index. It is kept out of serialization, so it resets to the first page on
    /// each load rather than being saved with the scene.
    /// </summary>
    [NonSerialized]
    public int purchasePage = 0;
    #region Purchasing Variables
    /// <summary>
    /// Written by CalculateInventorySpaceAvailable. howMuchRoomForNewItems caps the purchase
    /// quantity, and a value of 0 disables the buy button in UpdateTotalPurchaseCost.
    /// </summary>
    public int currentlyHeldAmount;
    public int currentEmptyInvSlots;
    public int howMuchRoomForNewItems;
    public double selectedItemTotalPurchaseCost = 0;
    public int quantitySelectedForPurchase;
    #endregion    
    #endregion
    #region Bazaar Trade Screen
    [Header("Trade Screen")]
    public GameObject[] tradeSlot;
    public InventorySlot[] tradeGiveSlot;
    public InventorySlot[] tradeReceiveSlot;
    public Button[] makeTradeButton;
    public Button[] resetTradeButton;
    public Transform[] tradeSlotLockImage;
    public Transform[] exhaustedStockLabel;
    public TextMeshProUGUI availableTradeResetsText;
    public TextMeshProUGUI nextTradeResetTimeText;
    public TextMeshProUGUI allTradeResetTimeLeftText;
    #endregion
    #region Bazaar Emblem Screen
    [Header("Emblem Screen")]
    public Transform[] exchangeBoxUp;
    public Transform[] exchangeBoxDown;
    public InventorySlot[] convertUpFromEmblem;
    public InventorySlot[] convertUpToEmblem;
    public TextMeshProUGUI[] convertUpCostText;
    public Button[] convertUpButton;
    public InventorySlot[] convertDownFromEmblem;
    public InventorySlot[] convertDownToEmblem;
    public TextMeshProUGUI[] convertDownCostText;
    public Button[] convertDownButton;
    #endregion
    #region Bazaar Disposal Screen
    [Header("Disposal Screen")]
    public Transform donateSlotContainer;
    /// <summary>
    /// Filled in Awake like the store grid. DisplayInventoryForDisposal reads the first 18, and
    /// ChangeDisposalPage divides capacity by its length.
    /// </summary>
    StoreSellSlot[] disposalInventorySlots;
    public StoreSellSlot selectedDisposalGridSlot;
    public StoreSellSlot selectedDisposalItemSlot;
    public TMP_InputField disposalItemAmountInput;
    public Image disposalValueEachImage;
    public Image disposalTotalCreditImage;
    public TextMeshProUGUI disposalTotalCreditText;
    public Button disposeItemButton;
    public Transform totalAwardedContainer;
    /// <summary>
    /// Quantity chosen in the disposal panel. DisposeItem clamps it again to what is actually owned
    /// before paying out.
    /// </summary>
    public int quantitySelectedForDisposal = 0;
    #region Upgrades
    public Transform oozeSelectionContainer;
    /// <summary>
    /// Toggle rows in the order ooze, ooze2 to ooze6. SetupOnStartup and ShowAvailableOozes use the
    /// same indices as ChangeOozeDisposalOutput.
    /// </summary>
    public List<Transform> oozeSelectionOptions;
    #endregion
    /// <summary>
    /// Per-item value times quantity, set in UpdateDisposalValueTotalAmount. DisposeItem pays
    /// exactly this amount in the selected ooze type.
    /// </summary>
    public double selectedItemTotalDisposalOoze = 0;
    public Transform nextDisplosalPageButton;
    public Transform prevDisposalPageButton;
    public TMP_Text disposalPageText;
    [NonSerialized]
    public int disposalPage = 0;
    public int numberOfDisposalInventoryPages = 0;
    #endregion
    #region Bazaar Upgrades Screen
    [Header("Upgrade Screen")]
    public CostBoxSimple[] upgPointCostBoxes;
    public Button[] upgradePointButton;

    public TMP_Text bonusesText;
    public TextMeshProUGUI upgradePointsLabel;
    public TextMeshProUGUI[] upgradeBonusText;
    public TextMeshProUGUI[] upgradeCostText;
    public Button[] upgradeButtons;

    public Toggle confirmToggle;

    /// <summary>
    /// Set by BuyUpgrade ("upg") or BuyUpgradePoint ("point") with the upgrade index when a
    /// confirmation is shown. ConfirmPurchase reads both to finish the right purchase.
    /// </summary>
    string selectedUpgType;
    int selectedUpgrade;
    #endregion
    [Header("Confirmation Stuff")]
    public Transform confirmationPanel;
    public TextMeshProUGUI confirmationText;
    #region Bazaar Database Screen
    [Header("Database Screen")]
    public Transform databaseItemContainer;
    /// <summary>
    /// Filled in Awake from the database container. DisplayMaterialsDatabase indexes the first 50
    /// of them for each page.
    /// </summary>
    public InventorySlot[] databaseDisplayBoxes;
    public TMP_Text databasePageText;
    [NonSerialized]
    public int databasePage = 0;
    #endregion
    #region Bazaar Database Entry Screen
    [Header("Database Entry Screen")]
    public Transform itemEntryContainer;
    public Image itemImage;
    public TextMeshProUGUI itemNameText;
    public TextMeshProUGUI itemDescText;
    public TextMeshProUGUI amountInInventoryText;
    /// <summary>
    /// gainedFromText holds five labels and consumedByText holds three, filled by ShowDbEntry. The
    /// names of the five foundInMapImage objects are used as tooltip keys.
    /// </summary>
    public TextMeshProUGUI[] gainedFromText;
    public TextMeshProUGUI[] consumedByText;
    public Transform[] foundInMapImage;
    /// <summary>
    /// Shown in place of the item image in ShowDbEntry while the player has never acquired the
    /// item.
    /// </summary>
    public Sprite questionMark;
    #endregion
   
    //Setup
    void Awake()
    {
        // The discount row stays hidden until UpdateTotalPurchaseCost finds a discount above 1.
        // Every subscreen except the start screen is hidden at once, with zero time and the tween
        // flag off, so the bazaar opens on the start screen with mode none.
        discountCostContainer.gameObject.SetActive(false);
        CustomFunctions.HideObject(purchaseSubscreen.gameObject, 0f, false);
        CustomFunctions.HideObject(tradeSubscreen.gameObject, 0f, false);
        CustomFunctions.HideObject(emblemSubscreen.gameObject, 0f, false);
        CustomFunctions.HideObject(databaseSubscreen.gameObject, 0f, false);
        CustomFunctions.HideObject(upgradesSubscreen.gameObject, 0f, false);
        CustomFunctions.HideObject(disposalSubscreen.gameObject, 0f, false);
        CustomFunctions.ShowObject(startSubscreen.gameObject, 0f, false);
        // GetComponentsInChildren without includeInactive only returns components on active
        // objects, so slots inactive at Awake would be left out of these arrays.
        storeSellSlots = storeSellSlotContainer.GetComponentsInChildren<StoreSellSlot>();
        disposalInventorySlots = donateSlotContainer.GetComponentsInChildren<StoreSellSlot>();
        databaseDisplayBoxes = databaseItemContainer.GetComponentsInChildren<InventorySlot>();
    }

    /// <summary>
    /// Calls GenerateNewTrade on slot index 1 with the flags shown.
    /// </summary>
    public void DEBUGresetAllTrades()
    {
        GM.player.bazaar.GenerateNewTrade(GM, 1, true, false);
    }

    private void Update()
    {
        // Both early returns come before the timers grow, so time spent while the game is stopped
        // or the feature is locked never counts toward either tick.
        if (!GM.gameIsRunning) { return; }
        if (!bazaarFeature.unlocked) { return; }
  
        //TIMERS
        bazaarTickTime += Time.deltaTime;
        bonusTickTime += Time.deltaTime;
        // The whole accumulated time goes into DecrementTimers, not the fixed period. For example,
        // frames of 0.3 s added to the starting 0.172 reach 1.072 after three frames, so 1.072 s
        // is decremented and the counter then restarts at zero.
        if (bazaarTickTime >= bazaarTickPeriod)
        {
            GM.player.bazaar.DecrementTimers(bazaarTickTime, GM, workerEffect);
            if (bazaarMode == BazaarMode.purchase)
            {
                // Shows remaining stock time scaled by workers. For example, 600 s left with
                // workerEffect 1.45 displays about 414 s. Only the panel for the active mode is
                // refreshed.
                storeRestockText.text = "Stock refreshes in " + DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.stockResetTimer / workerEffect);
            }
            else if (bazaarMode == BazaarMode.trade)
            {
                UpdateTradeTimers();
            }
            UpdateFeatureXpBar();
            upgradePointsText.text = DisplayConversions.ConvertNumberForDisplay(upgradePoints);
            upgradePointsLabel.text = upgradePointsText.text;
            bazaarTickTime = 0;
        }
        //Bonus tick
        if (bonusTickTime >= bonusTickPeriod)
        {
            // Bonus tick: multipliers are recomputed first, then worker XP is paid for the real
            // elapsed time, and the counter restarts.
            UpdateBonuses();
            AwardWorkerExp(bonusTickTime);
            bonusTickTime = 0;
        }
    }

    public void SetupOnStartup()
    {
        // These two lookups must come first, because UpdateBonuses, AdjustWorkers and Update read
        // bazaarFeature and marketplaceCredits.
        bazaarFeature = GM.player.GetFeature(Feature.bazaar);
        marketplaceCredits = GM.player.GetResource(ResourceType.marketCredits);

        upgradePoints = GM.player.bazaar.CalculateAvailableUpgradePoints(GM, bazaarFeature);

        UpdateBonuses();
        // A zero change keeps the worker count and only recomputes workerEffect and refreshes the
        // worker labels.
        AdjustWorkers(0);

        // Restores the saved ooze choice: it sets the sprites and grid via
        // ChangeOozeDisposalOutput and turns on the matching toggle. Any other saved type leaves
        // the toggles as they are in the scene.
        switch (GM.player.bazaar.selectedOozeType)
        {
            case ResourceType.ooze:
                ChangeOozeDisposalOutput(0);
                oozeSelectionOptions[0].GetComponentInChildren<Toggle>().isOn = true;
                break;
            case ResourceType.ooze2:
                oozeSelectionOptions[1].GetComponentInChildren<Toggle>().isOn = true;
                ChangeOozeDisposalOutput(1);
                break;
            case ResourceType.ooze3:
                ChangeOozeDisposalOutput(2);
                oozeSelectionOptions[2].GetComponentInChildren<Toggle>().isOn = true;
                break;
            case ResourceType.ooze4:
                ChangeOozeDisposalOutput(3);
                oozeSelectionOptions[3].GetComponentInChildren<Toggle>().isOn = true;
                break;
            case ResourceType.ooze5:
                ChangeOozeDisposalOutput(4);
                oozeSelectionOptions[4].GetComponentInChildren<Toggle>().isOn = true;
                break;
            case ResourceType.ooze6:
                ChangeOozeDisposalOutput(5);
                oozeSelectionOptions[5].GetComponentInChildren<Toggle>().isOn = true;
                break;
        }
    }

    /// <summary>
    /// Refreshes the XP bar, bonus multipliers and point count when the bazaar page is opened.
    /// </summary>
    public void ActivatePage()
    {
        UpdateFeatureXpBar();
        UpdateBonuses();
        UpdateUpgradePoints();
    }

    /// <summary>
    /// Adds data only if no map in the list has the same mapLevel. Two maps sharing a level
    /// therefore appear once, under the first one added. The same list instance is changed and
    /// returned.
    /// </summary>
    public List<MapData> AddMapToList(MapData data, List<MapData> mapList)
    {
        foreach (MapData map in mapList)
        {
            if (map.mapLevel == data.mapLevel)
            {
                return mapList;
            }
        }
        mapList.Add(data);
        return mapList;
    }

    /// <summary>
    /// Only +1 and -1 change the count. +1 needs a free worker from the fortress and -1 needs at
    /// least one assigned; any other value only recomputes.
    /// </summary>
    public void AdjustWorkers(int amount)
    {
        if (amount == 1)
        {
            if (GM.player.fortress.GetAvailableWorkers(GM) > 0)
            {
                bazaarFeature.assignedWorkers++;
            }
        }
        else if (amount == -1)
        {
            if (bazaarFeature.assignedWorkers > 0)
            {
                bazaarFeature.assignedWorkers--;
            }
        }

        workerText.text = bazaarFeature.assignedWorkers.ToString("n0");

        if (bazaarFeature.assignedWorkers > 0)
        {
            // Each worker adds 10% scaled by the global worker modifier. For example, 3 workers
            // with a modifier of 1.5 give 1 + 3 × 0.1 × 1.5 = 1.45.
            workerEffect = 1 + (bazaarFeature.assignedWorkers * 0.1f * (float)GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult));
        }
        else
        {
            workerEffect = 1f;
        }
        // A zero duration only refreshes the hourly worker XP label without granting XP. Then the
        // header and building slot 51 redraw their worker counts.
        AwardWorkerExp(0);
        GM.headerMgr.UpdateWorkerHeaderText();
        GM.fortressMgr.GetBuildingSlot(51).UpdateWorkers();
    }

    public void AwardCredits(double amount)
    {
        // Credits are added only while the purchase subscreen is active. The achievement progress
        // check runs whatever the mode.
        if (bazaarMode == BazaarMode.purchase)
        {
            marketplaceCredits.Gain(amount, GM);
        }
        GM.cheevMgr.CheckCheevProgress(Achievements.Type.Marketcredits, 0);
    }

    public void AwardWorkerExp(float duration)
    {
        // Workers earn 6 XP per hour each. The label shows that hourly rate, and the award scales
        // it by seconds. For example, 2 workers over 60.7 s give 12 × 60.7 / 3600 ≈ 0.20 XP before
        // GainBazaarXP's level reduction.
        double awardedExp = 6 * bazaarFeature.assignedWorkers; //Calculate exp per hour, then calc exp per seconds
        workerExpText.text = awardedExp.ToString("n1");
        if (duration <= 0) { return; }
        double actualExpAwarded = awardedExp * duration / 3600;
        bool levelup = GainBazaarXP(actualExpAwarded);
        if (levelup)
        {
            UpdateUpgradePoints();
        }
    }

    public void BuyUpgrade(int which)
    {
        // With confirmation on, the index and type are stored and a dialog is shown;
        // ConfirmPurchase finishes the purchase later. Otherwise the purchase goes straight
        // through.
        if (GM.player.bazaar.confirmPurchases)
        {
            int cost = CalculateUpgradesUpgradePointCost(GM.player.bazaar.upgradeLevels[which]);
            selectedUpgrade = which;
            selectedUpgType = "upg";
            ShowConfirmation("Are you sure you want to spend " + cost.ToString() + " upgrade point" + CustomFunctions.PluralOrNot(cost) + "on that upgrade?");
        }
        else
        {
            BuyUpgradeConfirmed(which);
        }
    }

    public void BuyUpgradeConfirmed(int which)
    {
        // Points are recomputed from saved state rather than read from the cached upgradePoints.
        // If they are short, nothing happens and no message is shown.
        int cost = CalculateUpgradesUpgradePointCost(GM.player.bazaar.upgradeLevels[which]);
        if (GM.player.bazaar.CalculateAvailableUpgradePoints(GM, bazaarFeature) >= cost)
        {
            GM.player.bazaar.UpgradeBazaar(which);
            // Upgrade 7 is the one whose value UpdateUpgradesBox shows as "+N" capped at 20. After
            // it rises, the inventory item slots are re-confirmed.
            if (which == 7) { GM.player.inv.ConfirmItemSlots(GM, false, false, false, true); }

            UpdateUpgradePoints();
            UpdateBonuses();
            UpdateUpgradesBox();
            UpdateBonusOverlayText();
            upgradePointsText.text = DisplayConversions.ConvertNumberForDisplay(upgradePoints);
            upgradePointsLabel.text = upgradePointsText.text;
        }
    }

    public void BuyUpgradePoint(int which)
    {
        // Same confirmation pattern as BuyUpgrade, but it stores the type "point" so
        // ConfirmPurchase routes to BuyUpgradePointConfirmed.
        if (GM.player.bazaar.confirmPurchases)
        {
            double cost = CalculateUpgradePointCost(which);
            Resource newRes = new Resource(GM.player.bazaar.GetUpgPointResTypeCost(which), cost);
            selectedUpgrade = which;
            selectedUpgType = "point";
            ShowConfirmation("Are you sure you want to spend " + DisplayConversions.Production(cost, TimePerSettings.none) + " " + newRes.DisplayName() + " to gain 1 upgrade point?");
        }
        else
        {
            BuyUpgradePointConfirmed(which);
        }
    }

    public void BuyUpgradePointConfirmed(int which)
    {
        double cost = CalculateUpgradePointCost(which);
        ResourceType type = GM.player.bazaar.GetUpgPointResTypeCost(which);
        Resource newRes = new Resource(type, cost);

        // Affordability is checked before spending. On failure it shows a rejection popup and
        // returns before the bought count changes, so the price stays the same.
        if (GM.player.CanAffordResource(new Resource(type, cost)))
        {
            GM.player.SpendResource(type, cost);
            GM.GenerateEphPopup(GM.mainCanvas.transform, "You bought an upgrade point for " + cost.ToString("n0") + " " + newRes.DisplayName() + "!", 0, 0, 0, 2, Resources.Load<Sprite>("Icons/UI/apothecary/upgradePointsIcon"));
        }
        else
        {
            GM.PopUpBox("You Can't Afford That", RandGen.GetRejection(), 3, Feature.bazaar, "Icons/UI/exclamation");
            return;
        }
        // Recording the purchase raises the bought count, so the next CalculateUpgradePointCost
        // for this index is higher; the boxes are redrawn to show it.
        GM.player.bazaar.BuyUpgradePoint(which);
        UpdateUpgradePointPurchaseBox();
        UpdateUpgradePoints();
        UpdateUpgradesBox();
        bazaarTickTime = 0.999f;
    }

    /// <summary>
    /// Computes how many more units of itemID fit: free space left on existing stacks plus empty
    /// slots times the max stack size. For example, with max stack 100, stacks of 40 and 100,
    /// capacity 20 and 17 used slots, the result is 60 + 0 + 3 × 100 = 360 and currentlyHeldAmount
    /// is 140.
    /// </summary>
    public void CalculateInventorySpaceAvailable(int itemID)
    {
        //Determine if I already have that item in stock, if less then MAX STACK it will overflow into new slot
        List<Item> itemsOwned = GM.inventoryMgr.GetMaterialFromInventory(itemID);
        currentEmptyInvSlots = GM.inventoryMgr.invMaterialSize - GM.player.inv.materials.Count;

        // Not owned and no empty slot means nothing fits. Not owned with free slots fits whole
        // stacks only.
        if (itemsOwned.Count == 0 && currentEmptyInvSlots == 0)
        {
            howMuchRoomForNewItems = 0;
            currentlyHeldAmount = 0;
            return;
        }
        if (itemsOwned.Count == 0 && currentEmptyInvSlots > 0)
        {
            howMuchRoomForNewItems = currentEmptyInvSlots * GM.inventoryMgr.maxMatStackSize;
            currentlyHeldAmount = 0;
            return;
        }

        int roomLeftOnStacksToMax = 0;
        int countOfCurrentlyOwned = 0;
        foreach (Item item in itemsOwned)
        {
            roomLeftOnStacksToMax += (GM.inventoryMgr.maxMatStackSize - item.quantity);
            countOfCurrentlyOwned += item.quantity;
        }
        howMuchRoomForNewItems = roomLeftOnStacksToMax + (currentEmptyInvSlots * GM.inventoryMgr.maxMatStackSize);
        currentlyHeldAmount = countOfCurrentlyOwned;
    }

    public double CalculateUpgradePointCost(int which)
    {
        // Pads the saved list to seven entries so older saves with fewer counters can be indexed.
        while (GM.player.bazaar.boughtUpgradePoints.Count < 7)
        {
            GM.player.bazaar.boughtUpgradePoints.Add(0);
        }

        double multiplier = GM.player.bazaar.boughtUpgradePoints[which];

        double baseCost;
        // Index 0 grows linearly and the others double with each purchase. For example, index 0
        // after 3 buys costs 1000 + 3000 = 4000, index 3 after 3 buys costs 250 × 8 = 2000, and an
        // index outside 0 to 6 gives 0.
        switch (which)
        {
            case 0:
                baseCost = 1000 + (multiplier * 1000);
                break;
            case 1:
                baseCost = 1000 * Math.Pow(2, multiplier);
                break;
            case 2:
                baseCost = 500 * Math.Pow(2, multiplier);
                break;
            case 3:
                baseCost = 250 * Math.Pow(2, multiplier);
                break;
            case 4:
                baseCost = 125 * Math.Pow(2, multiplier);
                break;
            case 5:
                baseCost = 50 * Math.Pow(2, multiplier);
                break;
            case 6:
                baseCost = 5 * Math.Pow(2, multiplier);
                break;
            default:
                baseCost = 0;
                break;
        }
        return baseCost;
    }

    public int CalculateUpgradesUpgradePointCost(int currentLevel)
    {
        // One extra point per ten levels: levels 0 to 9 cost 1, 10 to 19 cost 2, and level 25
        // costs 3.
        return 1 + Convert.ToInt32(Math.Floor((double)currentLevel / 10));
    }

    public void CancelButton()
    {
        // Purchase and dispose close their detail panels and deselect the grid cell. Upgrades
        // closes the confirmation panel, which is why ConfirmPurchase calls this. Other modes do
        // nothing.
        switch (bazaarMode)
        {
            case (BazaarMode.purchase):
                selectedPurchaseItemSlot.gameObject.SetActive(false);
                purchaseItemAmountInput.gameObject.SetActive(false);
                inventorySpaceLeftText.text = "";
                totalCostContainer.gameObject.SetActive(false);
                if (selectedPurchaseGridSlot != null) { selectedPurchaseGridSlot.DeselectItem(); }
                break;
            case (BazaarMode.dispose):
                selectedDisposalItemSlot.gameObject.SetActive(false);
                disposalItemAmountInput.gameObject.SetActive(false);
                totalAwardedContainer.gameObject.SetActive(false);
                if (selectedDisposalGridSlot != null) { selectedDisposalGridSlot.DeselectItem(); }
                break;
            case (BazaarMode.upgrades):
                CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
        }
    }

    public void ChangeMode(BazaarMode newMode)
    {
        // The old subscreen is hidden only when the mode actually changes. The new one is shown
        // either way, so picking the current mode again re-runs its Enter method and redraws it.
        if (newMode != bazaarMode)
        {
            switch (bazaarMode)
            {
                case (BazaarMode.database):
                    CustomFunctions.HideObject(databaseSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    databaseButton.image.color = Color.white;
                    break;
                case (BazaarMode.emblem):
                    CustomFunctions.HideObject(emblemSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    emblemButton.image.color = Color.white;
                    break;
                case (BazaarMode.purchase):
                    CustomFunctions.HideObject(purchaseSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    purchaseButton.image.color = Color.white;
                    break;
                case (BazaarMode.trade):
                    CustomFunctions.HideObject(tradeSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    tradeButton.image.color = Color.white;
                    break;
                case (BazaarMode.upgrades):
                    CustomFunctions.HideObject(upgradesSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    upgradesButton.image.color = Color.white;
                    break;
                case (BazaarMode.dispose):
                    CustomFunctions.HideObject(disposalSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    disposalButton.image.color= Color.white;
                    break;
                // Leaving none hides the start subscreen. No branch below shows it again.
                case (BazaarMode.none):
                    CustomFunctions.HideObject(startSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    break;
            }
        }
        switch (newMode)
        {
            case (BazaarMode.database):
                CustomFunctions.ShowObject(databaseSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                databaseButton.image.color = Color.green;
                bazaarChatText.text = "I keep track of all the materials you've ever found and where you could find them again.  This is really good information here, trust me!";
                EnterDatabaseMode();
                break;
            case (BazaarMode.emblem):
                CustomFunctions.ShowObject(emblemSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                bazaarChatText.text = "I can exchange emblems for either more or less rare varieties.  Use the upgrade tab to get access to more emblems and better rates.  You'll need these to upgrade the rarity of heroes and equipment!";
                EnterEmblemMode();
                emblemButton.image.color = Color.green;
                break;
            case (BazaarMode.purchase):
                CustomFunctions.ShowObject(purchaseSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                bazaarChatText.text = "I often have a wide variety of nice materials to sell, peruse my wares and buy some stuff, would ya?";
                // EnterPurchaseMode sets bazaarMode itself before this method's final assignment,
                // so its CancelButton call takes the purchase branch.
                EnterPurchaseMode();
                purchaseButton.image.color = Color.green;
                // Opening purchase clears feature alert 2 and opening trade clears alert 1.
                bazaarFeature.ClearAlert(2);
                break;
            case (BazaarMode.trade):
                CustomFunctions.ShowObject(tradeSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                bazaarChatText.text = "If buying isn't your thing, then let's make a trade!  I have some materials I need myself and I am willing to offer some cool things for them.";
                EnterTradeMode();
                tradeButton.image.color = Color.green;
                bazaarFeature.ClearAlert(1);
                break;
            case (BazaarMode.upgrades):
                CustomFunctions.ShowObject(upgradesSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                bazaarChatText.text = "Help me get better by purchasing some upgrades!  It would be a great investment, I promise!";
                EnterUpgradeMode();
                upgradesButton.image.color = Color.green;
                break;
            case (BazaarMode.dispose):
                CustomFunctions.ShowObject(disposalSubscreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                bazaarChatText.text = "Got too many things clogging up your inventory?  No problem, I can smush your unwanted materials into some vile ooze.";
                disposalButton.image.color = Color.green;
                EnterDisposalMode();
                break;
        }
        bazaarMode = newMode;
    }

    public void ChangeDatabasePage(int direction)
    {
        // pgs is the last zero-based page index. For example, 120 materials over 50 boxes gives
        // floor(119 / 50) = 2, so pages 0 to 2 show as "Page 1 of 3". Moving forward from the last
        // page wraps to 0, and a direction of 0 just redraws.
        int pgs = Convert.ToInt32(Math.Floor((float)(ItemDB.GetMaterialList(0, 99, true, true, true, true, true).Count - 1) / databaseDisplayBoxes.Length));
        if (direction > 0)
        {
            if (databasePage == pgs)
            {
                databasePage = 0;
            }
            else
            {
                databasePage++;
            }
        }
        else if (direction < 0)
        {
            if (databasePage == 0)
            {
                databasePage = pgs;
            }
            else
            {
                databasePage--;
            }
        }
        databasePageText.text = "Page " + (databasePage + 1).ToString() + " of " + (pgs + 1).ToString();
        DisplayMaterialsDatabase();
    }

    public void ChangeDisposalPage(int direction)
    {
        // Here pages come from inventory capacity, not from item count. For example, capacity 40
        // over 18 slots gives floor(40 / 18) = 2, so three pages. When capacity is below the slot
        // count, pgs is 0 and both arrows are hidden.
        int pgs = Convert.ToInt32(Math.Floor((float)GM.inventoryMgr.invMaterialSize / disposalInventorySlots.Length));

        if (pgs == 0)
        {
            prevDisposalPageButton.gameObject.SetActive(false);
            nextDisplosalPageButton.gameObject.SetActive(false);
            disposalPageText.text = "Page 1 of 1";
        }
        else
        {
            nextDisplosalPageButton.gameObject.SetActive(true);
            prevDisposalPageButton.gameObject.SetActive(true);
            if (direction > 0)
            {
                if (disposalPage == pgs)
                {
                    disposalPage = 0;
                }
                else
                {
                    disposalPage++;
                }
            }
            else if (direction < 0)
            {
                if (disposalPage == 0)
                {
                    disposalPage = pgs;
                }
                else
                {
                    disposalPage--;
                }
            }
            disposalPageText.text = "Page " + (disposalPage + 1).ToString() + " of " + (pgs + 1).ToString();
        }
        // Redraws for every direction, including 0 and the single-page case.
        DisplayInventoryForDisposal();
    }

    public void ChangeOozeDisposalOutput(int which)
    {
        // Indices 0 to 5 pick ooze to ooze6. Any other value keeps the current type but still
        // refreshes the sprites and grid.
        switch (which)
        {
            case 0:
                GM.player.bazaar.selectedOozeType = ResourceType.ooze;
                break;
            case 1:
                GM.player.bazaar.selectedOozeType = ResourceType.ooze2;
                break;
            case 2:
                GM.player.bazaar.selectedOozeType = ResourceType.ooze3;
                break;
            case 3:
                GM.player.bazaar.selectedOozeType = ResourceType.ooze4;
                break;
            case 4:
                GM.player.bazaar.selectedOozeType = ResourceType.ooze5;
                break;
            case 5:
                GM.player.bazaar.selectedOozeType = ResourceType.ooze6;
                break;
        }

        disposalValueEachImage.sprite = CustomFunctions.GetResourceSprite(GM.player.bazaar.selectedOozeType);
        disposalTotalCreditImage.sprite = CustomFunctions.GetResourceSprite(GM.player.bazaar.selectedOozeType);
        // The grid reloads each cell's per-item value for the new type, then the highlighted cell
        // is selected again so the detail panel follows.
        DisplayInventoryForDisposal();
        if (selectedDisposalGridSlot != null) { selectedDisposalGridSlot.SelectItem(true); }
    }

    public void ChangePurchasePage(int direction)
    {
        // Last page index from the store's item cap. For example, a cap of 40 over 18 slots gives
        // floor(39 / 18) = 2, so "Page 1 of 3".
        int pgs = Convert.ToInt32(Math.Floor((float)(GM.player.bazaar.DetermineStoreSellItemCap(GM, bazaarFeature.level)-1) / storeSellSlots.Length));
        if(direction > 0)
        {
            if (purchasePage == pgs)
            {
                purchasePage = 0;
            }
            else
            {
                purchasePage++;
            }
        }
        else if (direction < 0)
        {
            if (purchasePage == 0)
            {
                purchasePage = pgs;
            }
            else
            {
                purchasePage--;
            }
        }
        purchPageText.text = "Page " + (purchasePage + 1).ToString() + " of " + (pgs + 1).ToString();
        UpdateStoreStock();
    }

    /// <summary>
    /// Button 0 comes from ValidateAmountEntered and only re-parses and clamps. 1 adds one, 10
    /// multiplies the current amount by ten (3 becomes 30, 0 stays 0), and 99 takes the maximum.
    /// </summary>
    public void ChangeQuantityButton(int button)
    {
        double amountRaw;
        int amount;
        switch (bazaarMode)
        {
            case BazaarMode.dispose:
                {
                    if (disposalItemAmountInput.text == "")
                    {
                        amountRaw = 0;
                    }
                    else
                    {
                        // double.Parse(string) accepts thousands separators by default in the
                        // current culture, so text written with "n0", such as "1,234", parses
                        // back. Convert.ToInt32 rounds halves to even.
                        amountRaw = double.Parse(disposalItemAmountInput.text);
                    }
                    amount = Convert.ToInt32(amountRaw);

                    if (button == 1) //Button +1
                    {
                        amount++;
                    }
                    else if (button == 10) //Button +10
                    {
                        amount *= 10;
                    }
                    else if (button == 99) //Button All
                    {
                        amount = selectedDisposalItemSlot.itemQty;
                    }
                    // Disposal is capped only at the cell's quantity. DisposeItem checks the real
                    // inventory count again before acting.
                    if (amount > selectedDisposalItemSlot.itemQty) { amount = selectedDisposalItemSlot.itemQty; }
                    // Writing without notify keeps the input field's change event from firing
                    // again for this programmatic update.
                    disposalItemAmountInput.SetTextWithoutNotify(amount.ToString("n0"));
                    quantitySelectedForDisposal = amount;
                    UpdateDisposalValueTotalAmount();
                    break;
                }
            case BazaarMode.purchase:
                {
                    if (purchaseItemAmountInput.text == "")
                    {
                        amountRaw = 0;
                    }
                    else
                    {
                        amountRaw = double.Parse(purchaseItemAmountInput.text);
                    }
                    amount = Convert.ToInt32(amountRaw);

                    if (button == 1) //Button +1
                    {
                        amount++;
                    }
                    else if (button == 10) //Button +10
                    {
                        amount *= 10;
                    }
                    else if (button == 99) //Button All
                    {
                        // "All" takes the smaller of store stock and inventory room. For example,
                        // stock 50 with room 30 gives 30. The clamps below then apply the same
                        // limits to any typed amount and floor it at 0.
                        if (selectedPurchaseItemSlot.itemQty < howMuchRoomForNewItems)
                        {
                            amount = selectedPurchaseItemSlot.itemQty;
                        }
                        else
                        {
                            amount = howMuchRoomForNewItems;
                        }
                    }
                    if (amount > howMuchRoomForNewItems) { amount = howMuchRoomForNewItems; }
                    if (amount > selectedPurchaseItemSlot.itemQty) { amount = selectedPurchaseItemSlot.itemQty; }
                    if (amount < 0) { amount = 0; }
                    purchaseItemAmountInput.SetTextWithoutNotify(amount.ToString("n0"));
                    quantitySelectedForPurchase = amount;
                    UpdateTotalPurchaseCost();
                    break;
                }
        }
    }

    public void ConfirmPurchase()
    {
        // Any type other than "point", including the unset null, finishes an upgrade. CancelButton
        // then closes the confirmation panel while in upgrades mode.
        if(selectedUpgType == "point") { BuyUpgradePointConfirmed(selectedUpgrade); }
        else { BuyUpgradeConfirmed(selectedUpgrade); }
        CancelButton();
    }

    public void ConvertEmblem(int whichButton)
    {
        //CONVERT DOWN
        Item emblemCost, emblemGained;
        // Buttons 0 to 8 convert up and buttons 9 and above convert down. Emblem ids are 10000
        // plus the tier. Up button b spends the exchange-rate amount of emblem 10000+b for one of
        // 10000+b+1. Down button 9+b spends one of 10000+b+1 for the rate amount of 10000+b.
        double creditCost;
        Resource initCost;
        if (whichButton >= 9)
        {
            int amountCost = GM.player.bazaar.GetEmblemExchangeRate((Rarity)whichButton - 9, false);
            emblemCost = new Item(10000 + whichButton - 8, 1);
            emblemGained = new Item(10000 + whichButton - 9, amountCost);
            creditCost = GetEmblemExchangeCost((Rarity)whichButton - 9, false);
            initCost = new Resource(ResourceType.marketCredits, creditCost);
        }
        else //CONVERT UP
        {
            int amountCost = GM.player.bazaar.GetEmblemExchangeRate((Rarity)whichButton + 1, true);
            emblemCost = new Item(10000 + whichButton, amountCost);
            emblemGained = new Item(10000 + whichButton + 1, 1);
            creditCost = GetEmblemExchangeCost((Rarity)whichButton + 1, true);
            initCost = new Resource(ResourceType.marketCredits, creditCost);
        }

        // Both the emblem count and the credit cost must be covered before anything changes.
        if (GM.player.CanAffordItem(emblemCost, GM, 1) && GM.player.CanAffordResource(initCost))
        {
            CalculateInventorySpaceAvailable(emblemGained.id);
            // A full inventory returns here before the final redraw. Every other outcome,
            // including the can't-afford popup, ends with DisplayEmblemExchanges.
            if (howMuchRoomForNewItems <= 0)
            {
                GM.PopUpBox("It Don't Fit", "You don't have room in your inventory for that!", 3, Feature.bazaar, "Icons/UI/exclamation");
                return;
            }
            else
            {
                // XP is the gained emblem's rarity value squared times ten. For example, a rarity
                // value of 3 gives 90 XP before level scaling. It is granted before the credits
                // and emblems change hands.
                bool levelup = GainBazaarXP(Math.Pow((int)emblemGained.GetData().rarity, 2) * 10);
                if (levelup)
                {
                    UpdateUpgradePoints();
                }
                UpdateFeatureXpBar();
                GM.player.SpendResource(ResourceType.marketCredits, creditCost);
                GM.inventoryMgr.DestroyMaterial(emblemCost.id, emblemCost.quantity, Feature.bazaar);
                GM.inventoryMgr.GainItem(emblemGained, false, Feature.bazaar, false);
                GM.player.inv.GetItemMetrics(emblemGained.id).UpdateMetric(MetricType.traded, 1);
                GM.player.inv.GetItemMetrics(emblemCost.id).UpdateMetric(MetricType.spent, emblemCost.quantity);
            }
        }
        else
        {
            GM.PopUpBox("You Can't Afford That!", RandGen.GetRejection(), 2, Feature.bazaar, "Icons/UI/exclamation");
        }
        DisplayEmblemExchanges();
    }

    public double DetermineOozeDisposalAmount(ItemData data)
    {      
        // The base is 1.5 for ooze and for any type not listed, and each higher ooze tier uses a
        // much smaller base.
        double baseOozeMult = 1.5;
        switch (GM.player.bazaar.selectedOozeType)
        {
            case ResourceType.ooze2:
                baseOozeMult = 0.2d;
                break;
            case ResourceType.ooze3:
                baseOozeMult = 0.03d;
                break;
            case ResourceType.ooze4:
                baseOozeMult = 0.005d;
                break;
            case ResourceType.ooze5:
                baseOozeMult = 0.0008d;
                break;
            case ResourceType.ooze6:
                baseOozeMult = 0.0001d;
                break;
        }

        // Ids 10000 to 10009 are the emblems ConvertEmblem builds. They return the flat base,
        // ignoring rarity, level and bazaarDisposal.
        if (data.id >= 10000 && data.id < 10010) //Is it an emblem
        {
            return 1 * baseOozeMult;
        }
        else
        {
            switch (data.rarity)
            {
                case Rarity.crappy: baseOozeMult *= 0.75; break;
                case Rarity.uncommon: baseOozeMult *= 1.1; break;
                case Rarity.rare: baseOozeMult *= 1.25; break;
                case Rarity.uber: baseOozeMult *= 1.5; break;
                case Rarity.epic: baseOozeMult *= 2; break;
                case Rarity.legendary: baseOozeMult *= 2.5; break;
                case Rarity.mythic: baseOozeMult *= 3; break;
                case Rarity.divine: baseOozeMult *= 3.5; break;
                case Rarity.awesome: baseOozeMult *= 4; break;
            }

            // For example, a level 16 rare item as ooze with bazaarDisposal 1.2 gives 1.5 × 1.25 =
            // 1.875, and √16 × 1.2 × 1.875 = 9. As ooze2 it gives 0.25 × 4 × 1.2 = 1.2. Rarities
            // not listed keep the base unchanged.
            return Math.Sqrt(data.level) * bazaarDisposal * baseOozeMult;
        }
    }

    public void DisplayEmblemExchanges()
    {
        // Upgrade 5 sets how many tiers are open: up uses ceil(L/2)+1 and down uses floor(L/2)+1.
        // For example, L = 3 gives 3 up rows and 2 down rows. The loops below show only that many
        // boxes.
        int convertUpIndex = Convert.ToInt16(Math.Ceiling((double)GM.player.bazaar.upgradeLevels[5] / 2)) + 1;
        int convertDownIndex = Convert.ToInt16(Math.Floor((double)GM.player.bazaar.upgradeLevels[5] / 2)) + 1;

        for (int h = 0; h < 9; h++)
        {
            if (h < convertUpIndex)
            {
                exchangeBoxUp[h].gameObject.SetActive(true);
            }
            else
            {
                exchangeBoxUp[h].gameObject.SetActive(false);
            }
        }
        for (int h = 0; h < 9; h++)
        {
            if (h < convertDownIndex)
            {
                exchangeBoxDown[h].gameObject.SetActive(true);
            }
            else
            {
                exchangeBoxDown[h].gameObject.SetActive(false);
            }
        }

        //Emblem A for Up and Down
        int amountA = GM.player.bazaar.GetEmblemExchangeRate(Rarity.common, true);
        // Tier 0 is always filled. emblemBReward, a single emblem 10001, is both the up reward and
        // the down cost. The down rate uses Rarity.crappy and the up rate uses Rarity.common.
        Item emblemACost = new Item(10000, amountA);
        convertUpFromEmblem[0].AddItem(emblemACost, false);
        Item emblemBReward = new Item(10001, 1);
        convertUpToEmblem[0].AddItem(emblemBReward, false);
        double creditCost = GetEmblemExchangeCost(Rarity.common, true);
        convertUpCostText[0].text = creditCost.ToString("n0");
        EnableEmblemButton(emblemACost, convertUpFromEmblem[0], creditCost, marketplaceCredits.amount, convertUpButton[0]);

        amountA = GM.player.bazaar.GetEmblemExchangeRate(Rarity.crappy, false);
        emblemACost = new Item(10000, amountA);
        convertDownToEmblem[0].AddItem(emblemACost, false);
        convertDownFromEmblem[0].AddItem(emblemBReward, false);
        creditCost = GetEmblemExchangeCost(Rarity.crappy, false);
        convertDownCostText[0].text = creditCost.ToString("n0");
        EnableEmblemButton(emblemBReward, convertDownFromEmblem[0], creditCost, marketplaceCredits.amount, convertDownButton[0]);

        //Emblem C
        Item emblemCReward = new Item(10002, 1);
        // From here each tier fills its up row and then its down row, returning as soon as a row's
        // index is not reached. With L = 3 it fills tier 1 both ways and tier 2 up, then returns
        // at tier 2 down. The rest stay hidden by the loops above.
        if (convertUpIndex > 1)
        {
            int amountB = GM.player.bazaar.GetEmblemExchangeRate(Rarity.uncommon, true);
            emblemBReward = new Item(10001, amountB);
            convertUpFromEmblem[1].AddItem(emblemBReward, false);
            convertUpToEmblem[1].AddItem(emblemCReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.uncommon, true);
            convertUpCostText[1].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemBReward, convertUpFromEmblem[1], creditCost, marketplaceCredits.amount, convertUpButton[1]);
        }
        else
        {
            return;
        }
        if (convertDownIndex > 1)
        {
            int amountB = GM.player.bazaar.GetEmblemExchangeRate(Rarity.common, false);            
            emblemBReward = new Item(10001, amountB);
            convertDownToEmblem[1].AddItem(emblemBReward, false);
            convertDownFromEmblem[1].AddItem(emblemCReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.common, false);
            convertDownCostText[1].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemCReward, convertDownFromEmblem[1], creditCost, marketplaceCredits.amount, convertDownButton[1]);
        }
        else
        {
            return;
        }

        //Emblem D
        Item emblemDReward = new Item(10003, 1);
        if (convertUpIndex > 2)
        {
            int amountC = GM.player.bazaar.GetEmblemExchangeRate(Rarity.rare, true);
            emblemCReward = new Item(10002, amountC);
            convertUpFromEmblem[2].AddItem(emblemCReward, false);
            convertUpToEmblem[2].AddItem(emblemDReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.rare, true);
            convertUpCostText[2].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemCReward, convertUpFromEmblem[2], creditCost, marketplaceCredits.amount, convertUpButton[2]);
        }
        else
        {
            return;
        }
        if (convertDownIndex > 2)
        {
            int amountC = GM.player.bazaar.GetEmblemExchangeRate(Rarity.uncommon, false);
            emblemCReward = new Item(10002, amountC);
            convertDownToEmblem[2].AddItem(emblemCReward, false);
            convertDownFromEmblem[2].AddItem(emblemDReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.uncommon, false);
            convertDownCostText[2].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemDReward, convertDownFromEmblem[2], creditCost, marketplaceCredits.amount, convertDownButton[2]);
        }
        else
        {
            return;
        }

        //Emblem E
        Item emblemEReward = new Item(10004, 1);
        if (convertUpIndex > 3)
        {
            int amountD = GM.player.bazaar.GetEmblemExchangeRate(Rarity.uber, true);
            emblemDReward = new Item(10003, amountD);
            convertUpFromEmblem[3].AddItem(emblemDReward, false);
            convertUpToEmblem[3].AddItem(emblemEReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.uber, true);
            convertUpCostText[3].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemDReward, convertUpFromEmblem[3], creditCost, marketplaceCredits.amount, convertUpButton[3]);
        }
        else
        {
            return;
        }
        if (convertDownIndex > 3)
        {
            int amountD = GM.player.bazaar.GetEmblemExchangeRate(Rarity.rare, false);
            emblemDReward = new Item(10003, amountD);
            convertDownToEmblem[3].AddItem(emblemDReward, false);
            convertDownFromEmblem[3].AddItem(emblemEReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.rare, false);
            convertDownCostText[3].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemEReward, convertDownFromEmblem[3], creditCost, marketplaceCredits.amount, convertDownButton[3]);
        }
        else
        {
            return;
        }

        //Emblem F
        Item emblemFReward = new Item(10005, 1);
        if (convertUpIndex > 4)
        {
            int amountE = GM.player.bazaar.GetEmblemExchangeRate(Rarity.epic, true);
            emblemEReward = new Item(10004, amountE);
            convertUpFromEmblem[4].AddItem(emblemEReward, false);
            convertUpToEmblem[4].AddItem(emblemFReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.epic, true);
            convertUpCostText[4].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemEReward, convertUpFromEmblem[4], creditCost, marketplaceCredits.amount, convertUpButton[4]);
        }
        else
        {
            return;
        }
        if (convertDownIndex > 4)
        {
            int amountE = GM.player.bazaar.GetEmblemExchangeRate(Rarity.uber, false);
            emblemEReward = new Item(10004, amountE);
            convertDownToEmblem[4].AddItem(emblemEReward, false);
            convertDownFromEmblem[4].AddItem(emblemFReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.uber, false);
            convertDownCostText[4].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemFReward, convertDownFromEmblem[4], creditCost, marketplaceCredits.amount, convertDownButton[4]);
        }
        else
        {
            return;
        }

        //Emblem G
        Item emblemGReward = new Item(10006, 1);
        if (convertUpIndex > 5)
        {
            int amountF = GM.player.bazaar.GetEmblemExchangeRate(Rarity.legendary, true);
            emblemFReward = new Item(10005, amountF);
            convertUpFromEmblem[5].AddItem(emblemFReward, false);
            convertUpToEmblem[5].AddItem(emblemGReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.legendary, true);
            convertUpCostText[5].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemFReward, convertUpFromEmblem[5], creditCost, marketplaceCredits.amount, convertUpButton[5]);
        }
        else 
        { 
            return; 
        }
        if (convertDownIndex > 5)
        {
            int amountF = GM.player.bazaar.GetEmblemExchangeRate(Rarity.epic, false);
            emblemFReward = new Item(10005, amountF);
            convertDownToEmblem[5].AddItem(emblemFReward, false);
            convertDownFromEmblem[5].AddItem(emblemGReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.epic, false);
            convertDownCostText[5].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemGReward, convertDownFromEmblem[5], creditCost, marketplaceCredits.amount, convertDownButton[5]);
        }
        else
        {
            return;
        }

        //Emblem H
        Item emblemHReward = new Item(10007, 1);
        if (convertUpIndex > 6)
        {
            int amountG = GM.player.bazaar.GetEmblemExchangeRate(Rarity.mythic, true);
            emblemGReward = new Item(10006, amountG);
            convertUpFromEmblem[6].AddItem(emblemGReward, false);
            convertUpToEmblem[6].AddItem(emblemHReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.mythic, true);
            convertUpCostText[6].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemGReward, convertUpFromEmblem[6], creditCost, marketplaceCredits.amount, convertUpButton[6]);
        }
        else
        { 
            return; 
        }
        if (convertDownIndex > 6)
        {
            int amountG = GM.player.bazaar.GetEmblemExchangeRate(Rarity.legendary, false);
            emblemGReward = new Item(10006, amountG);
            convertDownToEmblem[6].AddItem(emblemGReward, false);
            convertDownFromEmblem[6].AddItem(emblemHReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.legendary, false);
            convertDownCostText[6].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemHReward, convertDownFromEmblem[6], creditCost, marketplaceCredits.amount, convertDownButton[6]);
        }

        //Emblem I
        Item emblemIReward = new Item(10008, 1);
        if (convertUpIndex > 7)
        {
            int amountH = GM.player.bazaar.GetEmblemExchangeRate(Rarity.divine, true);
            emblemHReward = new Item(10007, amountH);
            convertUpFromEmblem[7].AddItem(emblemHReward, false);
            convertUpToEmblem[7].AddItem(emblemIReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.divine, true);
            convertUpCostText[7].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemHReward, convertUpFromEmblem[7], creditCost, marketplaceCredits.amount, convertUpButton[7]);
        }
        else 
        { 
            return; 
        }
        if (convertDownIndex > 7)
        {
            int amountH = GM.player.bazaar.GetEmblemExchangeRate(Rarity.mythic, false);
            emblemHReward = new Item(10007, amountH);
            convertDownToEmblem[7].AddItem(emblemHReward, false);
            convertDownFromEmblem[7].AddItem(emblemIReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.mythic, false);
            convertDownCostText[7].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemIReward, convertDownFromEmblem[7], creditCost, marketplaceCredits.amount, convertDownButton[7]);
        }

        //Emblem J
        Item emblemJReward = new Item(10009, 1);
        if (convertUpIndex > 8)
        {
            int amountI = GM.player.bazaar.GetEmblemExchangeRate(Rarity.awesome, true);
            emblemIReward = new Item(10008, amountI);
            convertUpFromEmblem[8].AddItem(emblemIReward, false);
            convertUpToEmblem[8].AddItem(emblemJReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.awesome, true);
            convertUpCostText[8].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemIReward, convertUpFromEmblem[8], creditCost, marketplaceCredits.amount, convertUpButton[8]);
        }
        else 
        {
            return;
        }
        if (convertDownIndex > 8)
        {
            int amountI = GM.player.bazaar.GetEmblemExchangeRate(Rarity.divine, false);
            emblemIReward = new Item(10008, amountI);
            convertDownToEmblem[8].AddItem(emblemIReward, false);
            convertDownFromEmblem[8].AddItem(emblemJReward, false);
            creditCost = GetEmblemExchangeCost(Rarity.divine, false);
            convertDownCostText[8].text = creditCost.ToString("n0");
            EnableEmblemButton(emblemJReward, convertDownFromEmblem[8], creditCost, marketplaceCredits.amount, convertDownButton[8]);
        }
    }

    public void DisplayMaterialsDatabase()
    {
        List<int> materials = ItemDB.GetMaterialList(0, 99, true, true, true, true, true);
        int materialCount = materials.Count;
        // Fifty boxes per page. Box i shows material databasePage × 50 + i. For example, page 2 of
        // 120 materials shows materials 100 to 119 in boxes 0 to 19 and clears and hides boxes 20
        // to 49.
        int pageIndex = databasePage * 50;
        for (int i = 0; i < 50; i++)
        {
            databaseDisplayBoxes[i].gameObject.SetActive(true);
            if (i < materialCount && pageIndex < materialCount)
            {
                databaseDisplayBoxes[i].AddDatabaseMaterial(ItemDB.GetItemData(materials[pageIndex]));
            }
            else
            {
                databaseDisplayBoxes[i].ClearSlot();
            }

            if (pageIndex >= materialCount)
            {
                databaseDisplayBoxes[i].gameObject.SetActive(false);
            }
            pageIndex++;
        }
    }

    public void EnableEmblemButton(Item emblemCost, InventorySlot emblemSlot, double cost, double credits, Button button)
    {
        // A missing emblem disables the button and marks the slot as unaffordable. A credit
        // shortfall only disables the button.
        if (!GM.player.CanAffordItem(emblemCost, GM, 1))
        {
            button.interactable = false;
            emblemSlot.CannotAfford();
            return;
        }
        if (cost > credits)
        {
            button.interactable = false;
            return;
        }
        button.interactable = true;
    }

    public void DisplayInventoryForDisposal()
    {
        // Eighteen slots per page in inventory order: slot i shows material disposalPage × 18 + i
        // with its ooze value for the selected type. Slots past the owned materials or past
        // capacity are hidden.
        int pageIndex = disposalPage * 18;
        int itemCount = GM.player.inv.materials.Count;
        for (int i = 0; i < 18; i++)
        {
            disposalInventorySlots[i].gameObject.SetActive(true);
            if (i < itemCount && pageIndex < itemCount)
            {
                ItemData data = ItemDB.GetItemData(GM.player.inv.materials[pageIndex].id);
                double disposalAmount = DetermineOozeDisposalAmount(data);
                disposalInventorySlots[i].LoadItem(data, GM.player.inv.materials[pageIndex].quantity, disposalAmount, GM.player.bazaar.selectedOozeType);
            }
            else
            {
                disposalInventorySlots[i].gameObject.SetActive(false);
            }

            if (pageIndex >= GM.inventoryMgr.invMaterialSize)
            {
                disposalInventorySlots[i].gameObject.SetActive(false);
            }
            pageIndex++;
        }
    }

    /// <summary>
    /// Three loops share i. The first draws real trades up to the smallest of the option count, the
    /// available-trade count and six. The second marks the remaining available slots as exhausted.
    /// The third locks the rest. For example, 4 options with 5 available gives trades in 0 to 3,
    /// exhausted 4 and locked 5.
    /// </summary>
    public void DisplayTrades()
    {
        int i = 0;
        for (; i < GM.player.bazaar.tradeOptions.Count; i++)
        {
            if (i >= 6 || i >= GM.player.bazaar.CalcAvailableTrades(bazaarFeature)) { break; }

            tradeSlot[i].SetActive(true);
            CustomFunctions.HideObject(tradeSlotLockImage[i].gameObject, 0f, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.HideObject(exhaustedStockLabel[i].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));

            tradeGiveSlot[i].AddItem(GM.player.bazaar.tradeOptions[i].itemGiven, true);
            tradeReceiveSlot[i].AddItem(GM.player.bazaar.tradeOptions[i].itemReceived, false);
            bool valid = GM.player.CanAffordItem(GM.player.bazaar.tradeOptions[i].itemGiven, GM, 1);

            int currentOwned = GM.inventoryMgr.GetItemCountFromInventory(GM.player.bazaar.tradeOptions[i].itemReceived.id, ItemType.material, false);
            // A full inventory blocks a trade only when none of the received item is already held.
            // Owning some lets it try to stack.
            if (GM.inventoryMgr.invMaterialSize <= GM.player.inv.materials.Count && currentOwned == 0)
            {
                valid = false;
            }

            if (!valid)
            {
                makeTradeButton[i].interactable = false;
                tradeGiveSlot[i].CannotAfford();
            }
            else
            {
                makeTradeButton[i].interactable = true;
            }

            // Reset buttons depend only on the shared tradeResets count, the same for every slot.
            if (GM.player.bazaar.tradeResets > 0)
            {
                resetTradeButton[i].interactable = true;
            }
            else
            {
                resetTradeButton[i].interactable = false;
            }
        }

        for (; i < GM.player.bazaar.CalcAvailableTrades(bazaarFeature) && i < 6; i++)
        {
            tradeSlot[i].SetActive(false);
            CustomFunctions.HideObject(tradeSlotLockImage[i].gameObject, 0f, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.ShowObject(exhaustedStockLabel[i].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }

        for (; i < 6; i++)
        {
            tradeSlot[i].SetActive(false);
            CustomFunctions.ShowObject(tradeSlotLockImage[i].gameObject, 0f, GM.player.settings.IsEnabled(SettingType.leanTween));
            CustomFunctions.HideObject(exhaustedStockLabel[i].gameObject, 0, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
    }

    public void DisposeItem()
    {
        // Re-reads the real inventory count. Owning none aborts with a message and redraws the
        // grid; owning fewer than requested lowers the quantity to what is held.
        int amountInInventory = GM.inventoryMgr.GetItemCountFromInventory(selectedDisposalItemSlot.data.id, ItemType.material, false);
        if (amountInInventory == 0)
        {
            quantitySelectedForDisposal = 0;
            GM.PopUpMessage("You don't own any of that item to dispose!");
            DisplayInventoryForDisposal();
            return; //Here to defend against collision from unclicked slots items being disposed off
        }
        else if (amountInInventory < quantitySelectedForDisposal)
        {
            quantitySelectedForDisposal = amountInInventory;
        }

        // The payout is recomputed after the clamp so the amount paid matches the final quantity.
        UpdateDisposalValueTotalAmount(); //Once again in case whe something goes wrong and prevents d-click invOverlay from returning an input error

        Resource res = new Resource(GM.player.bazaar.selectedOozeType, selectedItemTotalDisposalOoze);
        GM.player.GainResource(GM.player.bazaar.selectedOozeType, selectedItemTotalDisposalOoze, GM, false, true);
        GM.inventoryMgr.DestroyMaterial(selectedDisposalItemSlot.data.id, quantitySelectedForDisposal, Feature.bazaar);
        GM.player.inv.GetItemMetrics(selectedDisposalItemSlot.data.id).UpdateMetric(MetricType.disposed, quantitySelectedForDisposal);
        // XP is quantity × level × 2. For example, 5 items at level 10 give 100 XP before level
        // scaling.
        bool levelup = GainBazaarXP(quantitySelectedForDisposal * selectedDisposalItemSlot.data.level * 2);
        if (levelup)
        {
            UpdateUpgradePoints();
        }
        UpdateFeatureXpBar();
        // CancelButton only hides the panel; the selected slot's data stays set, so the popup and
        // metrics below can still read the item's id and name.
        CancelButton();
        DisplayInventoryForDisposal();
        selectedDisposalGridSlot.DeselectItem();
        GM.GenerateEphPopup(GM.mainCanvas.transform, "You disposed of " + quantitySelectedForDisposal.ToString() + " " + selectedDisposalItemSlot.data.name + " for " + DisplayConversions.Production(selectedItemTotalDisposalOoze, TimePerSettings.none) + " " + res.DisplayName() + "!", 0, 0, 0, 3, CustomFunctions.GetResourceSprite(res.type));
        GM.player.inv.GetItemMetrics(selectedDisposalItemSlot.data.id).RerolledItem(1, quantitySelectedForDisposal, Rarity.crappy);
        GM.player.quester.ApplyQuestProgress(QuestType.disposal, quantitySelectedForDisposal);
        ShowAvailableOozes();
    }

    public void EnterDatabaseMode()
    {
        bazaarMode = BazaarMode.database;
        // A direction of 0 keeps the current page and just redraws it.
        ChangeDatabasePage(0);
        Hint hint = GM.player.GetHint(46);
        // Hint 46 shows once; it is marked complete right after being shown.
        if (!hint.completed)
        {
            GM.GenerateHintBox(dir: ArrowDirection.none, 0, 0, message: "On the database screen, every material in the game has an entry, but you can only see info on items you've found.  Click one to see more details.", arrowMessage: "Choose\nOne"); hint.CompleteHint();
        }
    }

    public void EnterDisposalMode()
    {
        bazaarMode = BazaarMode.dispose;
        DisplayInventoryForDisposal();
        // The grid is drawn first, then any previous selection panel is closed and the unlocked
        // ooze options are shown.
        CancelButton();
        ShowAvailableOozes();
    }

    public void EnterEmblemMode()
    {
        bazaarMode = BazaarMode.emblem;
        DisplayEmblemExchanges();
    }

    public void EnterPurchaseMode()
    {
        bazaarMode = BazaarMode.purchase;
        UpdateStoreStock();
        CancelButton();
        // This label shows the raw stock timer, while the per-second refresh in Update divides it
        // by workerEffect.
        storeRestockText.text = "Stock refreshes in " + DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.stockResetTimer);
    }

    public void EnterTradeMode()
    {
        bazaarMode = BazaarMode.trade;
        DisplayTrades();
        UpdateTradeTimers();
    }

    public void EnterUpgradeMode()
    {
        bazaarMode = BazaarMode.upgrades;
        // Draws upgrade costs, point purchase boxes and the bonus summary for the upgrades
        // subscreen.
        UpdateUpgradesBox();
        UpdateUpgradePointPurchaseBox();
        UpdateBonusOverlayText();
    }


    /// <summary>
    /// Above level 15, XP is scaled by 0.95 to the power of the whole level. For example, at level
    /// 16 the factor is about 0.44, so 100 XP becomes about 44; at level 15 XP is unscaled. Returns
    /// GainXP's result, which callers use as the level-up flag.
    /// </summary>
    public bool GainBazaarXP(double amount)
    {
        //Reduce XP by 5% per level already gained if the bazaar level is > 15
        if (bazaarFeature.level > 15) { amount *= Math.Pow(0.95, bazaarFeature.level); }

        return bazaarFeature.GainXP(amount, GM);
    }

    public double GetEmblemExchangeCost(Rarity targetRarity, bool tradeUpwards)
    {
        //Base rate is 500 marketcredits for ascending, every rarity after Common will cost 1.5x the previous in marketcredits.  Descending will cost 2x the same rarity upwards
        double value = Math.Pow(1.5, Convert.ToInt16(targetRarity));
        if (!tradeUpwards) { value *= 2.0f; }
        return Math.Ceiling(500.0d / GM.player.bazaar.GetUpgradeValue(3, false) * value); //Regular rate of exchange divided by upgrade value
    }

    /// <summary>
    /// Closes the item detail panel opened by ShowDbEntry.
    /// </summary>
    public void HideDbEntry()
    {
        CustomFunctions.HideObject(itemEntryContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void MakeTrade(int whichTrade)
    {
        TradeOption tradeOption = GM.player.bazaar.tradeOptions[whichTrade];
        // Only the given item is checked here. The inventory-room rule is applied earlier, by
        // DisplayTrades disabling the button.
        if (GM.player.CanAffordItem(tradeOption.itemGiven, GM, 1))
        {
            GM.cheevMgr.CheckCheevProgress(Achievements.Type.Trade, 1);
            GM.player.quester.ApplyQuestProgress(QuestType.trade, 1);
            // The given item is destroyed before the received one is added. The slot then gets a
            // fresh trade from GenerateNewTrade, and the 50 XP grant ignores the level-up result.
            GM.inventoryMgr.DestroyMaterial(tradeOption.itemGiven.id, tradeOption.itemGiven.quantity, Feature.bazaar);
            GM.inventoryMgr.GainItem(tradeOption.itemReceived, false, Feature.bazaar, false);
            GM.player.inv.GetItemMetrics(tradeOption.itemReceived.id).UpdateMetric(MetricType.traded, tradeOption.itemReceived.quantity);
            GainBazaarXP(50);
            UpdateFeatureXpBar();
            AwardCredits(tradeOption.itemGiven.quantity);
            GM.player.bazaar.GenerateNewTrade(GM, whichTrade, false, true);
            GM.GenerateEphPopup(GM.mainCanvas.transform, "Trade completed!", 0, 0, 0.5f, 2, null);
        }
        else
        {
            GM.PopUpBox("You cannot afford that trade!", "Try a different one, failsauce!", 1, Feature.bazaar, "Icons/UI/exclamation");
        }
    }

    public void NavButtonPress(string whichButton)
    {
        // Maps button name strings to modes. Unknown strings are ignored, and none cannot be
        // chosen from here.
        switch (whichButton)
        {
            case ("purchase"):
                ChangeMode(BazaarMode.purchase);
                break;
            case ("disposal"):
                ChangeMode(BazaarMode.dispose);
                break;
            case ("trade"):
                ChangeMode(BazaarMode.trade);
                break;
            case ("emblems"):
                ChangeMode(BazaarMode.emblem);
                break;
            case ("database"):
                ChangeMode(BazaarMode.database);
                break;
            case ("upgrades"):
                ChangeMode(BazaarMode.upgrades);
                break;
        }
    }

    public void PurchaseItem()
    {
        // Cost and validity are recomputed right before buying, so a stale quantity or a now-full
        // inventory cannot go through. selectedItemTotalPurchaseCost from that call is what gets
        // spent.
        if (UpdateTotalPurchaseCost())
        {
            Item buyItem = new Item(selectedPurchaseItemSlot.data.id, quantitySelectedForPurchase);
            GM.inventoryMgr.GainItem(buyItem, false, Feature.bazaar, false);
            // The bought metric rises by one per purchase, not by quantity. Credits are quantity ×
            // level and XP is twice that.
            GM.player.inv.GetItemMetrics(buyItem.id).UpdateMetric(MetricType.bought, 1);
            GM.player.SpendResource(selectedPurchaseItemSlot.data.resourceCostType, selectedItemTotalPurchaseCost);
            AwardCredits(quantitySelectedForPurchase * selectedPurchaseItemSlot.data.level);
            bool levelup = GainBazaarXP(quantitySelectedForPurchase * selectedPurchaseItemSlot.data.level * 2);
            if (levelup)
            {
                UpdateUpgradePoints();
            }
            UpdateFeatureXpBar();

            // Buying the whole stock removes its entry and buying part lowers it. For example,
            // stock 20 bought fully is removed, and buying 5 leaves 15.
            ItemStock stock = GM.player.bazaar.GetItemStock(buyItem.id, selectedPurchaseItemSlot.itemQty);
            if (stock.quantity == quantitySelectedForPurchase) //if amount buying == stock amount then delete stock
            {
                GM.player.bazaar.itemStock.Remove(stock);
            }
            else
            {
                stock.quantity -= quantitySelectedForPurchase;
            }
            CancelButton(); //Clear data about selected item if purchase has been made
            UpdateStoreStock();
            selectedPurchaseGridSlot.DeselectItem();
            GM.GenerateEphPopup(GM.mainCanvas.transform, "You bought " + quantitySelectedForPurchase.ToString() + " " + selectedPurchaseItemSlot.data.name + "!", 0, 0, 0, 2, selectedPurchaseItemSlot.data.image);
            GM.player.quester.ApplyQuestProgress(QuestType.marketplacePurchase, quantitySelectedForPurchase);
        }
    }

    public void ResetTrade(int which)
    {
        // Each reset regenerates one slot and uses up one shared reset charge. With no charges it
        // does nothing.
        if (GM.player.bazaar.tradeResets > 0)
        {
            GM.player.bazaar.GenerateNewTrade(GM, which, false, false);
            GM.player.bazaar.tradeResets--;
            GM.GenerateEphPopup(GM.mainCanvas.transform, "Trade Reset!", 0, 0, 0.5f, 2, null);
        }
    }

    public void SelectItem(StoreSellSlot slot, bool keepQty = false)
    {
        switch (bazaarMode)
        {
            case BazaarMode.purchase:
                // A different cell deselects the previous one. Clicking the same cell keeps it and
                // just refreshes the panel.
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

                // Room is recomputed for this item and shown. The quantity starts at 1 when
                // anything fits, otherwise at 0 with the buy button disabled.
                CalculateInventorySpaceAvailable(selectedPurchaseItemSlot.data.id);
                inventorySpaceLeftText.text = "Your inventory has:\n"+currentEmptyInvSlots.ToString()+" empty slots\n"+currentlyHeldAmount.ToString()+" of these\nSpace for "+DisplayConversions.Display_KMBT(howMuchRoomForNewItems)+" more";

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
            case BazaarMode.dispose:
                if (selectedDisposalGridSlot != null)
                {
                    if (selectedDisposalGridSlot != slot)
                    {
                        selectedDisposalGridSlot.DeselectItem();
                        selectedDisposalGridSlot = slot;
                    }
                }
                else
                {
                    selectedDisposalGridSlot = slot;
                }

                selectedDisposalItemSlot.gameObject.SetActive(true);
                disposalItemAmountInput.gameObject.SetActive(true);
                totalAwardedContainer.gameObject.SetActive(true);
                selectedDisposalItemSlot.CopySlot(slot);

                disposeItemButton.interactable = true;

                // When keepQty is true the typed amount stays and only the total is recomputed,
                // which keeps the quantity after an ooze type change.
                if (!keepQty)
                {
                    quantitySelectedForDisposal = 1;
                    disposalItemAmountInput.SetTextWithoutNotify("1");
                }
                UpdateDisposalValueTotalAmount();
                break;
        }
    }

    public void ShowAvailableOozes()
    {
        // Below level 3 the whole picker is hidden. Options 1 to 5 appear at levels 3, 5, 7, 10
        // and 14. Option 0 is never toggled here, and options are only ever turned on.
        if (bazaarFeature.level < 3)
        {
            oozeSelectionContainer.gameObject.SetActive(false);
        }
        else
        {
            oozeSelectionContainer.gameObject.SetActive(true);

            if (bazaarFeature.level >= 3)
            {
                oozeSelectionOptions[1].gameObject.SetActive(true);
            }
            if (bazaarFeature.level >= 5)
            {
                oozeSelectionOptions[2].gameObject.SetActive(true);
            }
            if (bazaarFeature.level >= 7)
            {
                oozeSelectionOptions[3].gameObject.SetActive(true);
            }
            if (bazaarFeature.level >= 10)
            {
                oozeSelectionOptions[4].gameObject.SetActive(true);
            }
            if (bazaarFeature.level >= 14)
            {
                oozeSelectionOptions[5].gameObject.SetActive(true);
            }
        }
    }

    public void ShowConfirmation(string confText)
    {
        // Shows the confirmation panel with the given text; ConfirmPurchase or CancelButton closes
        // it.
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationText.text = confText;
    }

    public void ShowDbEntry(ItemData data, ItemMetrics itemMetrics)
    {
        // Name, image and description are revealed only once the item has been acquired at least
        // once; otherwise placeholders are shown. The metric counts are shown either way.
        int knownAmount = itemMetrics.TotalAcquired(ItemType.material);
        CustomFunctions.ShowObject(itemEntryContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        if (knownAmount > 0)
        {
            itemNameText.text = data.name;
        }
        else
        {
            itemNameText.text = "??????";
        }

        if (knownAmount > 0)
        {
            itemImage.sprite = data.image;
        }
        else
        {
            itemImage.sprite = questionMark;
        }

        if (knownAmount > 0)
        {
            itemDescText.text = data.desc;
        }
        else
        {
            itemDescText.text = "??????";
        }

        gainedFromText[0].text = knownAmount.ToString("n0");
        gainedFromText[1].text = itemMetrics.GetMetricValue(MetricType.gainCombat).ToString("n0");
        gainedFromText[2].text = itemMetrics.GetMetricValue(MetricType.bought).ToString("n0");
        gainedFromText[3].text = itemMetrics.GetMetricValue(MetricType.traded).ToString("n0");
        gainedFromText[4].text = itemMetrics.GetMetricValue(MetricType.gainOther).ToString("n0");

        int consumedAmount = itemMetrics.TotalConsumed(ItemType.material);
        consumedByText[0].text = consumedAmount.ToString("n0");
        consumedByText[1].text = itemMetrics.GetMetricValue(MetricType.spent).ToString("n0");
        consumedByText[2].text = itemMetrics.GetMetricValue(MetricType.disposed).ToString("n0");

        if (knownAmount > 0)
        {
            // A null lookup means none is held, shown as 0.
            Item item = GM.inventoryMgr.GetSpecificItemFromInventory(data.id, data.type);
            if (item == null)
            {
                amountInInventoryText.text = "0";
            }
            else
            {
                amountInInventoryText.text = item.quantity.ToString("n0");
            }
        }
        else
        {
            amountInInventoryText.text = "0";
        }

        //Create 5 lists for overworlds, dungeons, secret areas, tunnels and infinity portals
        List<MapData> matOW = new List<MapData>();
        List<MapData> matDung = new List<MapData>();
        List<MapData> matSecret = new List<MapData>();
        List<MapData> matTunnel = new List<MapData>();
        List<MapData> matInfinity = new List<MapData>();

        // For each unlocked map with loaded data, the item counts as found there if the map drops
        // it directly, any encountered enemy's drop table has it, or any rare enemy, looked up by
        // the drop's itemID, has it. Each map is added at most once per level. The same scan
        // repeats for dungeons, secret areas, tunnels and infinity portals.
        foreach (Map map in GM.player.maps.overworlds)
        {
            if (map.unlocked)
            {
                map.GetData(); //We need to read the files
                if (map.data != null) //possibles its null if the map hasn't been cached yet
                {
                    foreach (Drop matDrop in map.data.matDrops.drops)
                    {
                        if (matDrop.itemID == data.id)
                        {
                            matOW = AddMapToList(map.data, matOW);
                        }
                    }
                    foreach (int enemyID in map.data.enemiesEncountered)
                    {
                        if (EnemyDB.GetEnemyData(enemyID).dropTable.HasSpecificDrop(data.id))
                        {
                            matOW = AddMapToList(map.data, matOW);
                        }
                    }
                    foreach (Drop enemy in map.data.rareEnemies.drops)
                    {
                        if (EnemyDB.GetEnemyData(enemy.itemID).dropTable.HasSpecificDrop(data.id))
                        {
                            matOW = AddMapToList(map.data, matOW);
                        }
                    }
                }
            }
        }
        //And do the same thing for each type
        foreach (Map map in GM.player.maps.dungeons)
        {
            if (map.unlocked)
            {
                map.GetData(); //We need to read the files
                if (map.data != null) //possibles its null if the map hasn't been cached yet
                {
                    foreach (Drop matDrop in map.data.matDrops.drops)
                    {
                        if (matDrop.itemID == data.id)
                        {
                            matDung = AddMapToList(map.data, matDung);
                        }
                    }
                    foreach (int enemyID in map.data.enemiesEncountered)
                    {
                        if (EnemyDB.GetEnemyData(enemyID).dropTable.HasSpecificDrop(data.id))
                        {
                            matDung = AddMapToList(map.data, matDung);
                        }
                    }
                    foreach (Drop enemy in map.data.rareEnemies.drops)
                    {
                        if (EnemyDB.GetEnemyData(enemy.itemID).dropTable.HasSpecificDrop(data.id))
                        {
                            matDung = AddMapToList(map.data, matDung);
                        }
                    }
                }
            }
        }
        foreach (Map map in GM.player.maps.secret)
        {
            if (map.unlocked)
            {
                map.GetData(); //We need to read the files
                if (map.data != null) //possibles its null if the map hasn't been cached yet
                {
                    foreach (Drop matDrop in map.data.matDrops.drops)
                    {
                        if (matDrop.itemID == data.id)
                        {
                            matSecret = AddMapToList(map.data, matSecret);
                        }
                    }
                    foreach (int enemyID in map.data.enemiesEncountered)
                    {
                        if (EnemyDB.GetEnemyData(enemyID).dropTable.HasSpecificDrop(data.id))
                        {
                            matSecret = AddMapToList(map.data, matSecret);
                        }
                    }
                    foreach (Drop enemy in map.data.rareEnemies.drops)
                    {
                        if (EnemyDB.GetEnemyData(enemy.itemID).dropTable.HasSpecificDrop(data.id))
                        {
                            matSecret = AddMapToList(map.data, matSecret);
                        }
                    }
                }
            }
        }
        foreach (Map map in GM.player.maps.tunnels)
        {
            if (map.unlocked)
            {
                map.GetData(); //We need to read the files
                if (map.data != null) //possibles its null if the map hasn't been cached yet
                { 
                    foreach (Drop matDrop in map.data.matDrops.drops)
                    {
                        if (matDrop.itemID == data.id)
                        {
                            matTunnel = AddMapToList(map.data, matTunnel);
                        }
                    }
                    foreach (int enemyID in map.data.enemiesEncountered)
                    {
                        if (EnemyDB.GetEnemyData(enemyID).dropTable.HasSpecificDrop(data.id))
                        {
                            matTunnel = AddMapToList(map.data, matTunnel);
                        }
                    }
                    foreach (Drop enemy in map.data.rareEnemies.drops)
                    {
                        if (EnemyDB.GetEnemyData(enemy.itemID).dropTable.HasSpecificDrop(data.id))
                        {
                            matTunnel = AddMapToList(map.data, matTunnel);
                        }
                    }
                }
            }
        }
        foreach (Map map in GM.player.maps.infinity)
        {
            if (map.unlocked)
            {
                map.GetData(); //We need to read the files
                if (map.data != null) //possibles its null if the map hasn't been cached yet
                {
                    foreach (Drop matDrop in map.data.matDrops.drops)
                    {
                        if (matDrop.itemID == data.id)
                        {
                            matInfinity = AddMapToList(map.data, matInfinity);
                        }
                    }
                    foreach (int enemyID in map.data.enemiesEncountered)
                    {
                        if (EnemyDB.GetEnemyData(enemyID).dropTable.HasSpecificDrop(data.id))
                        {
                            matInfinity = AddMapToList(map.data, matInfinity);
                        }
                    }
                    foreach (Drop enemy in map.data.rareEnemies.drops)
                    {
                        if (EnemyDB.GetEnemyData(enemy.itemID).dropTable.HasSpecificDrop(data.id))
                        {
                            matInfinity = AddMapToList(map.data, matInfinity);
                        }
                    }
                }
            }
        }

        //We now have 5 lists with data known from player
        //OW
        string mapCacheString = "Found in these unlocked overworlds:\n";
        // Comparing against the header tells the first entry apart, so a newline goes only between
        // entries. For example, levels 3 and 7 give the header, then "3 - name", then "7 - name".
        // An unchanged header becomes the "Not found" text.
        foreach(MapData map in matOW)
        {
            if (mapCacheString != "Found in these unlocked overworlds:\n") { mapCacheString += "\n"; }
            mapCacheString += map.mapLevel.ToString() + " - " + map.mapName;
        }
        if (mapCacheString == "Found in these unlocked overworlds:\n") { mapCacheString = "Not found in any unlocked overworlds"; }
        // The tooltip is keyed by the image object's name, so renaming the object in the scene
        // disconnects its tooltip.
        GM.tooltipPopup.tooltips[foundInMapImage[0].name] = mapCacheString;

        //Dungeons
        mapCacheString = "Found in these unlocked dungeons:\n";
        foreach (MapData dung in matDung)
        {
            if (mapCacheString != "Found in these unlocked dungeons:\n") { mapCacheString += "\n"; }
            mapCacheString += dung.mapLevel.ToString() + " - " + dung.mapName;
        }
        if (mapCacheString == "Found in these unlocked dungeons:\n") { mapCacheString = "Not found in any unlocked dungeons"; }
        GM.tooltipPopup.tooltips[foundInMapImage[1].name] = mapCacheString;

        //Secret
        mapCacheString = "Found in these unlocked secret areas:\n";
        foreach (MapData secret in matSecret)
        {
            if (mapCacheString != "Found in these unlocked secret areas:\n") { mapCacheString += "\n"; }
            mapCacheString += secret.mapLevel.ToString() + " - " + secret.mapName;
        }
        if (mapCacheString == "Found in these unlocked secret areas:\n") { mapCacheString = "Not found in any unlocked secret areas"; }
        GM.tooltipPopup.tooltips[foundInMapImage[2].name] = mapCacheString;

        //Tunnels
        mapCacheString = "Found in these unlocked tunnels:\n";
        foreach (MapData tunnel in matTunnel)
        {
            if (mapCacheString != "Found in these unlocked tunnels:\n") { mapCacheString += "\n"; }
            mapCacheString += tunnel.mapLevel.ToString() + " - " + tunnel.mapName;
        }
        if (mapCacheString == "Found in these unlocked tunnels:\n") { mapCacheString = "Not found in any unlocked tunnels";  }
        GM.tooltipPopup.tooltips[foundInMapImage[3].name] = mapCacheString;

        //Infinity
        mapCacheString = "Found in these unlocked infinity portals:\n";
        foreach (MapData infinity in matInfinity)
        {
            if (mapCacheString != "Found in these unlocked infinity portals:\n") { mapCacheString += "\n"; }
            mapCacheString += infinity.mapLevel.ToString() + " - " + infinity.mapName;
        }
        if (mapCacheString == "Found in these unlocked infinity portals:\n") { mapCacheString = "Not found in any unlocked infinity portals"; }
        GM.tooltipPopup.tooltips[foundInMapImage[4].name] = mapCacheString;
    }

    public void ToggleConfirmation()
    {
        // Flips the saved setting, then syncs the toggle with SetIsOnWithoutNotify, which does not
        // raise its onValueChanged event.
        GM.player.bazaar.confirmPurchases = !GM.player.bazaar.confirmPurchases;
        UpdateConfirmationToggle();
    }

    public void UpdateBonuses()
    {
        // Each multiplier multiplies a global modifier by one upgrade value: index 0 quantity, 1
        // quality, 2 restock, 3 exchange, 4 trade reset, 6 disposal. For example, 1.2 × 1.5 × 1.1
        // = 1.98. The restock and trade-reset multipliers take building effect 4 in place of
        // talent 3051, and the discount uses only its global modifier.
        double rajBoost = GM.player.TalentBonusRollUp(GM.player.heroes, 3051, 0);
        bazaarQuantity = GM.GetGlobalModValue(GlobalModTypes.bazaarPurchQuantity, true, ModType.mult) * GM.player.bazaar.GetUpgradeValue(0, false) * rajBoost;
        bazaarQuality = GM.GetGlobalModValue(GlobalModTypes.bazaarPurchQuality, true, ModType.mult) * GM.player.bazaar.GetUpgradeValue(1, false) * rajBoost;
        bazaarStoreRefresh = GM.GetGlobalModValue(GlobalModTypes.bazaarRestockSpeed, true, ModType.mult) * GM.player.bazaar.GetUpgradeValue(2, false) 
            *(float) GM.marketplaceMgr.marketBuilding.GetBuildingUpgradeEffectAmount(4);
        bazaarExchangeRate = GM.GetGlobalModValue(GlobalModTypes.bazaarExchangeRate, true, ModType.mult) * GM.player.bazaar.GetUpgradeValue(3, false) * rajBoost;
        bazaarTradeReset = GM.GetGlobalModValue(GlobalModTypes.bazaarTradeResetSpeed, true, ModType.mult) * GM.player.bazaar.GetUpgradeValue(4, false) *  (float)GM.marketplaceMgr.marketBuilding.GetBuildingUpgradeEffectAmount(4);
        bazaarDisposal = GM.GetGlobalModValue(GlobalModTypes.bazaarDisposal, true, ModType.mult) * GM.player.bazaar.GetUpgradeValue(6, false) * rajBoost;
        bazaarPurchaseDiscount = GM.GetGlobalModValue(GlobalModTypes.bazaarPurchDiscount, true, ModType.mult);
    }

    public void UpdateBonusOverlayText()
    {
        // Ten lines in fixed order. The emblem line casts ceil(L/2) to Rarity and adds one, so L =
        // 3 shows the name of Rarity value 3, matching the highest up-exchange tier.
        bonusesText.text = DisplayConversions.Xmult(bazaarQuantity, 2) + "\n" +
            DisplayConversions.Xmult(bazaarQuality, 2) + "\n" +
            GM.player.bazaar.DetermineStoreSellItemCap(GM, bazaarFeature.level).ToString("n0") + "\n" +
            DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.CalculateStockResetTime(GM, false)) + "\n" +
            DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.ResetAllTradeTimer(GM, true)) + "\n" +
            DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.ResetSingleTradeTimer(GM, true)) + "\n" +
            DisplayConversions.Xmult(bazaarExchangeRate, 2) + "\n" +
            ((Rarity)Convert.ToInt16(Math.Ceiling((double)GM.player.bazaar.upgradeLevels[5] / 2)) + 1).ToString() + "\n" + 
            DisplayConversions.Xmult(bazaarDisposal, 2) + "\n" +
            GM.inventoryMgr.invMaterialSize.ToString();
    }

    public void UpdateConfirmationToggle()
    {
        confirmToggle.SetIsOnWithoutNotify(GM.player.bazaar.confirmPurchases);
    }

    public void UpdateDisposalValueTotalAmount()
    {
        // The total is the per-item value times quantity. Display precision rises with ooze tier:
        // ooze uses K/M/B/T notation, ooze2 and ooze3 two decimals, ooze4 and ooze5 three, and the
        // rest four.
        selectedItemTotalDisposalOoze = selectedDisposalItemSlot.cost * quantitySelectedForDisposal;

        switch (GM.player.bazaar.selectedOozeType)
        {
            case ResourceType.ooze:
                disposalTotalCreditText.text = DisplayConversions.Display_KMBT(selectedItemTotalDisposalOoze);
                break;
            case ResourceType.ooze2:
            case ResourceType.ooze3:
                disposalTotalCreditText.text = selectedItemTotalDisposalOoze.ToString("n2");
                break;
            case ResourceType.ooze4:
            case ResourceType.ooze5:
                disposalTotalCreditText.text = selectedItemTotalDisposalOoze.ToString("n3");
                break;
            default:
                disposalTotalCreditText.text = selectedItemTotalDisposalOoze.ToString("n4");
                break;
        }
    }

    public void UpdateFeatureXpBar()
    {
        // Refreshes the XP bar, XP text and level number from bazaarFeature.
        bazaarXpBar.value = bazaarFeature.GetXpPercentage();
        bazaarXpText.text = bazaarFeature.GetXpString();
        bazaarLevelText.text = bazaarFeature.level.ToString("n0");
    }

    public void UpdateStoreStock()
    {
        // Eighteen slots per page; slot i shows stock entry purchasePage × 18 + i with its price
        // divided by the purchase discount. For example, a cap of 25 on page 1 covers entries 18
        // to 35, so slots 7 to 17 are hidden.
        int rolledAmount = GM.player.bazaar.DetermineStoreSellItemCap(GM, bazaarFeature.level);
        int pageIndex = purchasePage * 18;

        for (int i = 0; i < 18; i++)
        {
            if (i < GM.player.bazaar.itemStock.Count && pageIndex < GM.player.bazaar.itemStock.Count)
            {
                ItemStock item = GM.player.bazaar.itemStock[pageIndex];
                ItemData data = ItemDB.GetItemData(item.itemID);
                storeSellSlots[i].LoadItem(data, item.quantity, (item.cost / bazaarPurchaseDiscount), data.resourceCostType);
            }
            else {
                storeSellSlots[i].ShowEmpty();
            }

            if (pageIndex >= rolledAmount)
            {
                storeSellSlots[i].gameObject.SetActive(false); //Covers empty slots if the roll doesn't equal the max val
            }
            pageIndex++;
        }
    }

    public bool UpdateTotalPurchaseCost()
    {
        //Disable / Enable Buy Button, if the buying amount is greater than what the store has
         selectedItemTotalPurchaseCost = selectedPurchaseItemSlot.cost * quantitySelectedForPurchase;
        Resource res = new Resource(selectedPurchaseItemSlot.data.resourceCostType, selectedItemTotalPurchaseCost);
        // The validity comes from the box's result. When the discount is above 1, the total is
        // divided, shown in the second box, and that box's result replaces the first.
        bool valid = totalCostResourceBox.AddResourceCost(res);
        if (bazaarPurchaseDiscount > 1)
        {
            discountCostContainer.gameObject.SetActive(true);
            selectedItemTotalPurchaseCost /= bazaarPurchaseDiscount;
            Resource res2 = new Resource(selectedPurchaseItemSlot.data.resourceCostType, selectedItemTotalPurchaseCost);
            valid = afterDiscCostResourceBox.AddResourceCost(res2);
        }
        else
        {
            discountCostContainer.gameObject.SetActive(false);
        }


        // No room, or a typed quantity of zero, makes the purchase invalid whatever the boxes
        // returned. The returned flag also drives the buy button.
        if (howMuchRoomForNewItems == 0) //ONLY if the player has no room for new items, it overrules any other conditions
        {
            valid = false;
        }
        else if (double.Parse(purchaseItemAmountInput.text) == 0)
        {
            valid = false;
        }
        if (valid == true)
        {
            purchaseItemButton.interactable = true;
        }
        else
        {
            purchaseItemButton.interactable = false;
        }
        return valid;
    }

    public void UpdateTradeTimers()
    {
        // Shows the reset count and both reset timers divided by workerEffect, like the stock
        // timer in Update.
        availableTradeResetsText.text = GM.player.bazaar.tradeResets.ToString("n0");
        nextTradeResetTimeText.text = DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.tradeResetTimer / workerEffect);
        allTradeResetTimeLeftText.text = DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.tradeResetAllTimer / workerEffect);
    }

    public void UpdateUpgradesBox()
    {
        int availablePoints = GM.player.bazaar.CalculateAvailableUpgradePoints(GM, bazaarFeature);

        // Pads the saved upgrade levels to eight entries before indexing them.
        while (GM.player.bazaar.upgradeLevels.Count < 8)
        {
            GM.player.bazaar.upgradeLevels.Add(0);
        }

        // Each button is enabled when its next level's point cost fits the available points. The
        // cap checks below run afterwards and can still disable upgrades 5 and 7.
        for (int i = 0; i < 8; i++)
        {
            int cost = CalculateUpgradesUpgradePointCost(GM.player.bazaar.upgradeLevels[i]);
            upgradeCostText[i].text = cost.ToString("n0");
            if (cost > availablePoints)
            {
                upgradeButtons[i].interactable = false;
            }
            else
            {
                upgradeButtons[i].interactable = true;
            }
        }

        upgradeBonusText[0].text = DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(0, false), 2) + " -> " + DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(0, true), 2);
        upgradeBonusText[1].text = DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(1, false), 2) + " -> " + DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(1, true), 2);
        upgradeBonusText[2].text = DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.CalculateStockResetTime(GM, false)) + " -> " + DisplayConversions.FormatTime_D_H_M_S(GM.player.bazaar.CalculateStockResetTime(GM, true));
        upgradeBonusText[3].text = DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(3, false), 2) + " -> " + DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(3, true), 2);
        upgradeBonusText[4].text = DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(4, false), 2) + " -> " + DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(4, true), 2);
        double tempValueA = GM.player.bazaar.GetUpgradeValue(5, false);
        double tempValueB = GM.player.bazaar.GetUpgradeValue(5, true);
        // Upgrade 5 stops at 18 and upgrade 7 at 20. At the cap the label shows MAX, the button is
        // disabled and the cost shows "-".
        if (tempValueA >= 18)
        {
            upgradeBonusText[5].text = "18 (MAX)";
            upgradeButtons[5].interactable = false;
            upgradeCostText[5].text = "-";
        }
        else
        {
            upgradeBonusText[5].text = tempValueA.ToString() + " -> " + tempValueB.ToString();
        }

        upgradeBonusText[6].text = DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(6, false), 2) + " -> " + DisplayConversions.Xmult(GM.player.bazaar.GetUpgradeValue(6, true), 2);

        if (GM.player.bazaar.GetUpgradeValue(7, false) >= 20.0d)
        {
            upgradeBonusText[7].text = "20 (MAX)";
            upgradeButtons[7].interactable = false;
            upgradeCostText[7].text = "-";
        }
        else
        {
            upgradeBonusText[7].text = "+" + GM.player.bazaar.GetUpgradeValue(7, false).ToString() + " -> +" + GM.player.bazaar.GetUpgradeValue(7, true).ToString();
        }
    }

    public void UpdateUpgradePointPurchaseBox()
    {
        // One box per upgrade-point source; each button follows the boolean returned by its cost
        // box.
        for (int i = 0; i < upgPointCostBoxes.Length; i++)
        {
            double cost = CalculateUpgradePointCost(i);
            ResourceType type = GM.player.bazaar.GetUpgPointResTypeCost(i);
            if (upgPointCostBoxes[i].AddResourceCost(new Resource(type, cost)) == true)
            {
                upgradePointButton[i].interactable = true;
            }
            else
            {
                upgradePointButton[i].interactable = false;
            }
        }
    }

    public void UpdateUpgradePoints()
    {
        upgradePoints = GM.player.bazaar.CalculateAvailableUpgradePoints(GM, bazaarFeature);
        // Clears feature alert 0 once no points remain.
        if (upgradePoints <= 0) { bazaarFeature.ClearAlert(0); }
    }

    public void ValidateAmountEntered()
    {
        // Runs when typed input is checked; button 0 re-parses and clamps without changing the
        // amount. Other modes are ignored.
        switch (bazaarMode)
        {
            case (BazaarMode.dispose):
            case (BazaarMode.purchase):
                ChangeQuantityButton(0);
                break;
        }
    }
}
