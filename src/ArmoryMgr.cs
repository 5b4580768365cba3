/*
 * Runs the armory screen: buying from the armorer's rotating stock, selling inventory equipment
 * for a random resource offer, and moving equipment between inventory and storage, each on its own
 * panel with paged grids of slot components. Awake collects the slot components and hides all
 * three panels. SetupOnStartup fetches the armory feature and the stock size, and ActivateTab
 * redraws every grid when the tab opens. Buying or selling moves items between the armorer's lists
 * and the player's inventory, changes resources, awards feature XP and redraws the current page.
 * The page indices and selected-slot fields are shared between the paging, display and selection
 * methods. Update adds up frame time and hands it to the armorer's stock-refresh countdown once
 * per period.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

public class ArmoryMgr : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Replaced in SetupOnStartup with the player's armory feature; Update does nothing until it is
    /// unlocked, and its XP and level feed the bar at the top.
    /// </summary>
    public GameFeature armoryFeature;
    public Transform DEBUGbutton; // DEBUG
    public ArmoryMode armoryMode;
    public Slider armoryFeatureSlider;
    public TMP_Text armoryXpText;
    public TMP_Text armoryLevelText;
    public TMP_Text armoryChat;
    public TMP_Text stockRefreshText;
    public Transform purchasePanel;
    public Transform storagePanel;
    public Transform sellPanel;

    // Purchase screen stuff:
    [Header("Purchase Screen")]
    public Transform sellSlotBox;
    /// <summary>
    /// Filled in Awake from the children of sellSlotBox, so the number of slots in the scene sets
    /// how many stock items fit on one purchase page.
    /// </summary>
    public StoreSellSlot[] armorySlots;
    [NonSerialized]
    public int curSellPage;
    /// <summary>
    /// Zero-based index of the last purchase page, recomputed in ActivateTab from maxStockAmount
    /// and the slot count.
    /// </summary>
    public int maxSellPage;
    public StoreSellSlot selectedSlot;
    public Button purchaseButton;
    public TMP_Text inventoryText;
    public CostBoxSimple purchaseCostBox;
    /// <summary>
    /// Total stock places spread across the purchase pages; places with no item for sale are drawn
    /// as empty slots by LoadEquipment.
    /// </summary>
    public int maxStockAmount;
    public Transform nextPageButton;
    public Transform prevPageButton;
    public TMP_Text pageText;

    // Storage screen stuff:
    [Header("Storage Screen")]
    public Transform storageBoxContainer;
    /// <summary>
    /// Filled in Awake from storageBoxContainer's children and used as the storage page size when
    /// counting pages.
    /// </summary>
    public InventorySlot[] storageDisplayBoxes;
    public Transform storageInfoTipImage;
    public Transform equipmentDisplayContainer;
    public InventorySlot[] equipmentDisplayBoxes;
    [NonSerialized]
    public int curStoragePage;
    public Transform InventoryInfoTipImage;
    public TMP_Text storagePageText;
    public TMP_Text inventoryPageText;
    public Transform storagePagePrev;
    public Transform storagePageNext;
    public Transform inventoryPagePrev;
    public Transform inventoryPageNext;
    [NonSerialized]
    public int curInvPage;

    // Sell Screen Stuff:
    [Header("Sell Screen")]
    public Transform equipmentSellContainer;
    public InventorySlot[] equipmentSellBoxes;
    [NonSerialized]
    public int curEquipSellPage;
    public Transform sellPagePrev;
    public Transform sellPageNext;
    public TMP_Text sellPageText;
    /// <summary>
    /// Last inventory slot picked for selling; deselected when another is picked or the offer is
    /// cancelled, and read by SellItem.
    /// </summary>
    public InventorySlot selectedSellBox;
    public Transform offerBox;
    /// <summary>
    /// Shows a copy of the selected item inside the offer box.
    /// </summary>
    public InventorySlot offerShownSellBox;
    public Image sellResourceImage;
    public TMP_Text sellResourceText;
    public Fade sellFader;
    [SerializeField] Button sellAllButton;
    [SerializeField] Transform confirmPanel;

    /// <summary>
    /// Seconds gathered since the stock timer was last decremented; Update resets it to zero after
    /// each push.
    /// </summary>
    public float tickTime = 0f;
    public float tickPeriod = 1f;
    
    // TEMP
    public void DEBUGrefreshStock()
    {
        // Asks the armorer to reset the stock now; the button that calls this is shown only when
        // cheats are enabled.
        GM.player.armorer.ResetStoreStock(GM);
    }

    void Awake()
    {
        // The slot arrays come from the scene hierarchy, so every page size and page count below
        // follows how many slot objects each container holds.
        armorySlots = sellSlotBox.GetComponentsInChildren<StoreSellSlot>();
        storageDisplayBoxes = storageBoxContainer.GetComponentsInChildren<InventorySlot>();
        equipmentDisplayBoxes = equipmentDisplayContainer.GetComponentsInChildren<InventorySlot>();
        equipmentSellBoxes = equipmentSellContainer.GetComponentsInChildren<InventorySlot>();

        // Zero-duration hides make sure no panel is visible until one of the Enter...Mode methods
        // shows it.
        CustomFunctions.HideObject(purchasePanel.gameObject, 0f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(sellPanel.gameObject, 0f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(storagePanel.gameObject, 0f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    void Update()
    {
        // A locked armory neither counts time nor advances the stock refresh.
        if (!armoryFeature.unlocked)
            return;

        // Time only builds up while the game runs, but the whole gathered amount is passed on, so
        // with a period of 1 a tick of 1.02 seconds removes 1.02 from the timer rather than 1.
        if (GM.gameIsRunning)
            tickTime += Time.deltaTime;
        if (tickTime > tickPeriod)
        {
            GM.player.armorer.DecrementStockResetTimer(GM, tickTime);
            // The refresh label is rewritten only while the marketplace tab is open; ActivateTab
            // updates it on entry.
            if (GM.currentTab == GM.marketplaceGroup)
                UpdateStockTime();
            tickTime = 0f;
        }
    }

    public void SetupOnStartup()
    {
        // Later calls read this feature's unlocked flag, XP and alerts.
        armoryFeature = GM.player.GetFeature(Feature.armory);
        purchaseButton.interactable = false;
        armoryChat.text = "Welcome to my shop.  I know it isn't much, but the more you buy from me, the more I'll be able acquire better equipment for you.";
        UpdateFeatureXpBar();
        // The hero talent bonus is handed to the armorer, which works out the maximum stock from
        // it.
        double talentBonus = GM.player.TalentBonusRollUp(GM.player.heroes, 1032, 0, 1f);  // Armory - Stock increase
        GM.player.armorer.GetMaxStockAmount(GM, talentBonus);
    }

    public void ActivateSoldFader()
    {
        // Alpha is set back to 1 on both the image and the text before fading starts, so each sale
        // restarts the sold message at full opacity even if the last fade was still running.
        Color tempColorImage = sellFader.FadingImage.color;
        tempColorImage.a = 1f;
        sellFader.FadingImage.color = tempColorImage;
        Color tempColorText = sellFader.fadingText.color;
        tempColorText.a = 1f;
        sellFader.fadingText.color = tempColorText;
        sellFader.fading = true;
    }

    public void ActivateTab()
    {
        // The minus one stops an exact multiple from adding a blank page: with 8 slots, a stock of
        // 16 gives floor(15/8) = 1 (two pages), while 17 gives floor(16/8) = 2 (three pages).
        maxSellPage = Convert.ToInt32(Math.Floor((float)(maxStockAmount - 1) / (float)armorySlots.Length));
        if (maxSellPage == 0)
        {
            prevPageButton.gameObject.SetActive(false);
            nextPageButton.gameObject.SetActive(false);
        }
        else
        {
            prevPageButton.gameObject.SetActive(true);
            nextPageButton.gameObject.SetActive(true);
        }

        // The sell-all button appears only once purchase 256 has been bought at least once.
        if (GM.player.GetPurchase(256).purchased > 0)
            sellAllButton.gameObject.SetActive(true);
        else
            sellAllButton.gameObject.SetActive(false);

        armoryFeature.ClearAlert(0);
        // Direction 0 keeps the current page and only redraws it; the equipment page is handled
        // the same way on the next line.
        ChangePage(0);
        ChangeEquipmentPage(0);
        UpdateStockTime();
        UpdateFeatureXpBar();
        // Hides any open sell offer left from an earlier visit to the tab.
        CancelItemToSell();
        // DEBUG
        if (GM.player.settings.IsEnabled(SettingType.cheatsEnabled))
            DEBUGbutton.gameObject.SetActive(true);
        else
            DEBUGbutton.gameObject.SetActive(false);
        // DEBUG - END
    }

    /// <summary>
    /// Hides the offer box and clears the highlight; selectedSellBox keeps its reference, and
    /// SellItem checks that slot's item for null.
    /// </summary>
    public void CancelItemToSell()
    {
        offerBox.gameObject.SetActive(false);
        if (selectedSellBox != null)
            selectedSellBox.DeselectItem();
    }

    public void CancelSellAll()
    {
        CustomFunctions.HideObject(confirmPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Pages wrap at both ends: with 10 display boxes and an inventory size of 25, maxPage is
    /// floor(24/10) = 2, so next from page 2 goes to 0 and previous from 0 goes to 2.
    /// </summary>
    public void ChangeEquipmentPage(int direction)
    {
        // Max page
        int maxPage = Convert.ToInt32(Math.Floor((double)(GM.inventoryMgr.invEquipSize - 1) / (double)equipmentDisplayBoxes.Length));
        // With a single page the arrows are hidden and the page index is left unchanged.
        if (maxPage == 0)
        {
            inventoryPageNext.gameObject.SetActive(false);
            inventoryPagePrev.gameObject.SetActive(false);
            inventoryPageText.text = "Page 1 of 1";
        }
        else
        {
            inventoryPageNext.gameObject.SetActive(true);
            inventoryPagePrev.gameObject.SetActive(true);
            if (direction > 0)
            {
                if (curInvPage == maxPage)
                {
                    curInvPage = 0;
                }
                else
                {
                    curInvPage += 1;
                }
            }
            else if (direction < 0)
            {
                if (curInvPage == 0)
                {
                    curInvPage = maxPage;
                }
                else
                {
                    curInvPage -= 1;
                }
            }
            inventoryPageText.text = "Page " + (curInvPage + 1) + " of " + (maxPage + 1);
        }
        // Redraws even when only one page exists, so direction 0 works as a refresh.
        DisplayEquipmentForStorage();
    }

    /// <summary>
    /// Same wrapping paging as ChangeEquipmentPage, but for the sell grid and its own page index.
    /// </summary>
    public void ChangeEquipmentSellPage(int direction)
    {
        // Max page
        int maxPage = Convert.ToInt32(Math.Floor((double)(GM.inventoryMgr.invEquipSize - 1) / (double)equipmentSellBoxes.Length));
        if (maxPage == 0)
        {
            sellPageNext.gameObject.SetActive(false);
            sellPagePrev.gameObject.SetActive(false);
            sellPageText.text = "Page 1 of 1";
        }
        else
        {
            sellPageNext.gameObject.SetActive(true);
            sellPagePrev.gameObject.SetActive(true);
            if (direction > 0)
            {
                if (curEquipSellPage == maxPage)
                {
                    curEquipSellPage = 0;
                }
                else
                {
                    curEquipSellPage += 1;
                }
            }
            else if (direction < 0)
            {
                if (curEquipSellPage == 0)
                {
                    curEquipSellPage = maxPage;
                }
                else
                {
                    curEquipSellPage -= 1;
                }
            }
            sellPageText.text = "Page " + (curEquipSellPage + 1) + " of " + (maxPage + 1);
        }
        DisplayEquipmentForSelling();
        // The selected slot may now show a different item, so any open offer is withdrawn.
        CancelItemToSell();
    }

    /// <summary>
    /// Unlike the other pagers there is no single-page branch; when maxSellPage is 0, both
    /// directions land back on page 0.
    /// </summary>
    public void ChangePage(int direction)
    {
        if (direction > 0)
        {
            if (curSellPage == maxSellPage)
            {
                curSellPage = 0;
            }
            else
            {
                curSellPage += 1;
            }
        }
        else if (direction < 0)
        {
            if (curSellPage == 0)
            {
                curSellPage = maxSellPage;
            }
            else
            {
                curSellPage -= 1;
            }
        }
        pageText.text = "Page " + (curSellPage + 1) + " of " + (maxSellPage + 1);
        LoadEquipment();
        DeselectSlot();
        // Buying stays disabled until SelectItem runs for a slot on the newly drawn page.
        purchaseButton.interactable = false;
        // Free room is capacity minus equipment held; PurchaseItem and SelectItem check the same
        // difference.
        var invNum = GM.inventoryMgr.invEquipSize - GM.player.inv.equipment.Count;
        inventoryText.text = "Your inventory has " + invNum + " empy slot" + CustomFunctions.PluralOrNot(invNum, false);
    }

    public void ChangeStoragePage(int direction)
    {
        // Max page
        int maxPage = Convert.ToInt32(Math.Floor((float)GM.player.armorer.DetermineStorageSlots(GM) / (float)storageDisplayBoxes.Length));
        if (maxPage == 0)
        {
            storagePageNext.gameObject.SetActive(false);
            storagePagePrev.gameObject.SetActive(false);
            storagePageText.text = "Page 1 of 1";
        }
        else
        {
            storagePageNext.gameObject.SetActive(true);
            storagePagePrev.gameObject.SetActive(true);
            if (direction > 0)
            {
                if (curStoragePage == maxPage)
                {
                    curStoragePage = 0;
                }
                else
                {
                    curStoragePage += 1;
                }
            }
            else if (direction < 0)
            {
                if (curStoragePage == 0)
                {
                    curStoragePage = maxPage;
                }
                else
                {
                    curStoragePage -= 1;
                }
            }
            storagePageText.text = "Page " + (curStoragePage + 1) + " of " + (maxPage + 1);
        }
        DisplayStorageForRetrieval();
    }

    /// <summary>
    /// Hides the panel of the mode now active unless it is the one about to be shown, so entering
    /// the current mode again doesn't hide and re-show its panel.
    /// </summary>
    public void CloseCurrentPanel(ArmoryMode ignore)
    {
        switch(armoryMode)
        {
            case ArmoryMode.purchase:
                if (ignore != ArmoryMode.purchase)
                    CustomFunctions.HideObject(purchasePanel.gameObject, 0.4f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
            case ArmoryMode.sell:
                if (ignore != ArmoryMode.sell)
                    CustomFunctions.HideObject(sellPanel.gameObject, 0.4f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
            case ArmoryMode.storage:
                if (ignore != ArmoryMode.storage)
                    CustomFunctions.HideObject(storagePanel.gameObject, 0.4f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
            default:
                break;
        }        
    }

    /// <summary>
    /// Clears the purchase selection and hides the cost box; called before every purchase page
    /// redraw.
    /// </summary>
    public void DeselectSlot()
    {
        purchaseCostBox.gameObject.SetActive(false);
        if (selectedSlot != null)
            selectedSlot.DeselectItem();
        selectedSlot = null;
    }

    public void DisplayEquipmentForSelling()
    {
        // itemCount is the absolute inventory index for box g: with 10 boxes, page 1 covers
        // indices 10 to 19.
        int itemCount = curEquipSellPage * equipmentSellBoxes.Length;
        for (int g = 0; g < equipmentSellBoxes.Length; g++)
        {
            equipmentSellBoxes[g].gameObject.SetActive(true);
            // A box shows an item while the index is inside the equipment list, stays empty from
            // there up to inventory capacity, and is hidden past capacity.
            if (g < GM.player.inv.equipment.Count && itemCount < GM.player.inv.equipment.Count)
            {
                equipmentSellBoxes[g].AddItem(GM.player.inv.equipment[itemCount], false);
            }
            else
            {
                equipmentSellBoxes[g].ClearSlot();
            }
            if (itemCount >= GM.inventoryMgr.invEquipSize)
            {
                equipmentSellBoxes[g].gameObject.SetActive(false);
            }
            itemCount += 1;
        }
    }

    public void DisplayEquipmentForStorage()
    {
        // Same layout as the sell grid, applied to the inventory side of the storage screen with
        // curInvPage.
        int itemCount = curInvPage * equipmentDisplayBoxes.Length;
        for (int g = 0; g < equipmentDisplayBoxes.Length; g++)
        {
            equipmentDisplayBoxes[g].gameObject.SetActive(true);
            if (g < GM.player.inv.equipment.Count && itemCount < GM.player.inv.equipment.Count)
            {
                equipmentDisplayBoxes[g].AddItem(GM.player.inv.equipment[itemCount], false);
            }
            else
            {
                equipmentDisplayBoxes[g].ClearSlot();
            }
            if (itemCount >= GM.inventoryMgr.invEquipSize)
            {
                equipmentDisplayBoxes[g].gameObject.SetActive(false);
            }
            itemCount += 1;
        }
    }

    public void DisplayStorageForRetrieval()
    {
        int maxSlots = GM.player.armorer.DetermineStorageSlots(GM);
        // Storage pages here are 20 boxes each; boxes whose index reaches the armorer's storage
        // capacity are hidden, and boxes past the stored items are cleared.
        int itemCount = curStoragePage * 20;
        int storageCount = GM.player.armorer.storedEquipment.Count;
        for (int g = 0; g < 20; g++)
        {
            storageDisplayBoxes[g].gameObject.SetActive(true);
            if (g < storageCount && itemCount < storageCount)
            {
                storageDisplayBoxes[g].AddItem(GM.player.armorer.storedEquipment[itemCount], false);
            }
            else
            {
                storageDisplayBoxes[g].ClearSlot();
            }
            if (itemCount >= maxSlots)
            {
                storageDisplayBoxes[g].gameObject.SetActive(false);
            }
            itemCount += 1;
        }
    }

    public void EnterPurchaseMode()
    {
        // Close the old panel, then record the new mode so a later CloseCurrentPanel hides the
        // right one; the sell and storage modes below follow the same order.
        CloseCurrentPanel(ArmoryMode.purchase);
        armoryMode = ArmoryMode.purchase;
        CustomFunctions.ShowObject(purchasePanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        armoryChat.text = "Check out my current wares.  My suppliers are really sketchy, so what I get is pretty random.  However, the more you buy from me, the more I'll be able acquire better equipment for you.";
    }

    public void EnterSellMode()
    {
        CloseCurrentPanel(ArmoryMode.sell);
        armoryMode = ArmoryMode.sell;
        CustomFunctions.ShowObject(sellPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // Draws the inventory sell grid on the current page as the panel opens.
        ChangeEquipmentSellPage(0);
        armoryChat.text = "I can take some of your excess equipment off your hands, sure.  Show me what you're looking to offload and I'll make you an offer you definitely can refuse.";
    }

    public void EnterStorageMode()
    {
        CloseCurrentPanel(ArmoryMode.storage);
        armoryMode = ArmoryMode.storage;
        CustomFunctions.ShowObject(storagePanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // Both grids are redrawn on their current pages: storage on the left and inventory on the
        // right.
        ChangeStoragePage(0);
        ChangeEquipmentPage(0);
        armoryChat.text = "I can store some of your equipment - keep it safe and unsalvaged for you.  No charge, too, unlike some other douches around here.  Greedy jerkbags.";
    }

    public void GainFeatureXP(Equipment equipment, bool buyFromArmoryMode)
    {
        // XP grows with the square root of item value: a value of 900 gives 30 XP when bought in
        // armory mode and 10 otherwise; every call in this file passes true.
        double xpGain = Math.Sqrt(equipment.GetValue());
        if (!buyFromArmoryMode)
            xpGain = xpGain / 3d;
        armoryFeature.GainXP(xpGain, GM, null);
        UpdateFeatureXpBar();
    }

    public void LoadEquipment()
    {
        // Three passes: for-sale items from this page's start index fill boxes in order, empty
        // placeholders then fill up to the stock places left for this page, and the remaining
        // boxes are hidden.
        var pageIndex = curSellPage * armorySlots.Length;
        var boxCounter = 0;
        DeselectSlot();
        var sthCounter = 0;
        foreach (Item item in GM.player.armorer.equipmentForSale)
        {
            if (sthCounter >= pageIndex && boxCounter < armorySlots.Length)
            {
                armorySlots[boxCounter].LoadEquipment(item);
                armorySlots[boxCounter].selectItemButton.interactable = true;
                boxCounter++;
            }
            sthCounter++;
        }
        // Example with 8 slots, a stock of 12 and 10 items on page 1: items 8 and 9 fill boxes 0
        // and 1, boxes 2 and 3 (below 12 - 8 = 4) show empty, and boxes 4 to 7 are hidden.
        for (; boxCounter < maxStockAmount - (curSellPage * armorySlots.Length); boxCounter++)
        {
            if (boxCounter >= armorySlots.Length)
                break;
            armorySlots[boxCounter].ShowEmpty();
        }
        for (; boxCounter < armorySlots.Length; boxCounter++)
        {
            armorySlots[boxCounter].gameObject.SetActive(false);
        }
    }

    public void PurchaseItem()
    {
        // The item's value is its price in mullets.
        Resource resource = new Resource(ResourceType.mullets, selectedSlot.item.ConvertToEquipment().GetValue());
        bool canAfford = GM.player.CanAffordResource(resource);
        int roomLeft = (GM.inventoryMgr.invEquipSize - GM.player.inv.equipment.Count);
        // A purchase needs at least one free inventory slot and enough mullets; otherwise nothing
        // changes except the page redraw below.
        if (roomLeft > 0 & canAfford)
        {
            // On success: show a popup, add the item to the inventory, remove it from the stock
            // list, charge the price, grant 20 market credits, add feature XP and count quest
            // progress.
            GM.GenerateEphPopup(purchaseButton.transform, "Purchased!", 0, 0, 0, 2f, selectedSlot.data.image);
            GM.inventoryMgr.GainItem(selectedSlot.item, false, Feature.armory, false);
            GM.player.armorer.equipmentForSale.Remove(selectedSlot.item.ConvertToEquipment());
            GM.player.SpendResource(ResourceType.mullets, selectedSlot.item.ConvertToEquipment().GetValue());
            GM.player.GainResource(ResourceType.marketCredits, 20, GM, false, false);
            GainFeatureXP(selectedSlot.item.ConvertToEquipment(), true);
            GM.player.quester.ApplyQuestProgress(QuestType.marketplacePurchase, 1);
        }
        // Always redraws the page, which also clears the selection and disables the purchase
        // button.
        ChangePage(0);
    }

    /// <summary>
    /// Keeps one highlighted stock slot; picking the slot that is already selected keeps it and
    /// just recomputes cost and room.
    /// </summary>
    public void SelectItem(StoreSellSlot slot)
    {
        // Deselect an existing slot that isn't this one
        if (selectedSlot != null)
        {
            if (selectedSlot != slot)
            {
                selectedSlot.DeselectItem();
                selectedSlot = slot;
            }
        }
        else
            selectedSlot = slot;
        // Only reached with a null selection when a null slot is passed and nothing was selected
        // before.
        if (selectedSlot == null)
            return;

        // Move contents over to purchase resources
        Resource cost = new Resource(ResourceType.mullets, selectedSlot.item.ConvertToEquipment().GetValue());
        purchaseCostBox.gameObject.SetActive(true);
        // AddResourceCost shows the price and reports whether the player can pay it; the purchase
        // button needs both that and free room.
        bool canAfford = purchaseCostBox.AddResourceCost(cost);
        int roomLeft = GM.inventoryMgr.invEquipSize - GM.player.inv.equipment.Count;
        inventoryText.text = "Your inventory has " + roomLeft + " empy slot" + CustomFunctions.PluralOrNot(roomLeft, false);
        if (roomLeft > 0 && canAfford)
            purchaseButton.interactable = true;
        else
            purchaseButton.interactable = false;
    }

    /// <summary>
    /// Opens the offer box for the picked inventory slot, moves the highlight to it and shows the
    /// resource and amount the armorer offers.
    /// </summary>
    public void SelectItemToSell(InventorySlot slot)
    {
        offerBox.gameObject.SetActive(true);
        if (selectedSellBox != null)
            selectedSellBox.DeselectItem();
        slot.SelectItem();
        selectedSellBox = slot;
        offerShownSellBox.AddItem(slot.item, false);
        Equipment slotEquipment = slot.item.ConvertToEquipment();
        // The offer is stored on the equipment, so picking the same item again shows the same
        // offer instead of rolling a new one.
        MakeSellOffer(slotEquipment);
        sellResourceImage.sprite = CustomFunctions.GetResourceSprite(slotEquipment.sellOffer.type);
        sellResourceText.text = DisplayConversions.ConvertNumberForDisplay(slotEquipment.sellOffer.amount);
        // Puts the equipment holding the offer back into the slot's item, which SellItem then
        // reads for the payout.
        slot.item = slotEquipment;
    }

    // the armorer's offer for one equipment, made once (on selecting it, or on selling all)
    void MakeSellOffer(Equipment slotEquipment)
    {
        // An offer already present is kept; otherwise one roll is compared with cumulative
        // thresholds, and each rarer resource divides value times that resource's global
        // multiplier by a larger divisor.
        if (slotEquipment.sellOffer == null)
        {
            // Example: a value of 1000 with a multiplier of 1 and a roll of 0.6 falls in the wood
            // band, giving 1000 / 20 = 50 wood.
            double offer = CustomFunctions.GetRandomNumber(0, 1);
            // Mullets general - 50%; no comp on a 10% return
            if (offer < 0.5f)
                slotEquipment.sellOffer = new Resource(ResourceType.mullets, (slotEquipment.GetValue() * GM.GetGlobalModValue(GlobalModTypes.mullets, false, ModType.mult)) / 10d);
            // Wood - 15%; half comp
            else if (offer < 0.65f)
                slotEquipment.sellOffer = new Resource(ResourceType.wood, (slotEquipment.GetValue() * GM.GetGlobalModValue(GlobalModTypes.wood, false, ModType.mult)) / 20d);
            // Ore - 10%; quarter comp
            else if (offer < 0.75f)
                slotEquipment.sellOffer = new Resource(ResourceType.ore, (slotEquipment.GetValue() * GM.GetGlobalModValue(GlobalModTypes.ore, false, ModType.mult)) / 40d);
            // Gems - 8%; eighth comp
            else if (offer < 0.83f)
                slotEquipment.sellOffer = new Resource(ResourceType.gems, (slotEquipment.GetValue() * GM.GetGlobalModValue(GlobalModTypes.gems, false, ModType.mult)) / 80d);
            // Runestones - 7%; sixteenth comp
            else if (offer < 0.9f)
                slotEquipment.sellOffer = new Resource(ResourceType.runestones, (slotEquipment.GetValue() * GM.GetGlobalModValue(GlobalModTypes.runestones, false, ModType.mult)) / 160d);
            // Printing Papers - 6%; 320th comp
            else if (offer < 0.96f)
                slotEquipment.sellOffer = new Resource(ResourceType.prints, (slotEquipment.GetValue() * GM.GetGlobalModValue(GlobalModTypes.prints, false, ModType.mult)) / 320d);
            // Turds - 4%; 640th comp
            else
                slotEquipment.sellOffer = new Resource(ResourceType.turds, (slotEquipment.GetValue() * GM.GetGlobalModValue(GlobalModTypes.turds, false, ModType.mult)) / 640d);

            // Cheap items still get at least 1 of the offered resource; a value of 100 rolled into
            // turds gives 100/640 ≈ 0.16, raised to 1.
            if (slotEquipment.sellOffer.amount < 1d)
                slotEquipment.sellOffer.amount = 1d;
        }
    }

    /// <summary>
    /// Sells every unlocked inventory item at its stored or newly made offer, plus 10 market
    /// credits and feature XP each; locked items are skipped.
    /// </summary>
    public void SellAll()
    {
        int voidCount = 0;
        // Loops over an array copy because items are removed from the equipment list inside the
        // loop.
        foreach (Equipment equipment in GM.player.inv.equipment.ToArray())
        {
            if (!equipment.locked)
            {
                GainFeatureXP(equipment, true);
                MakeSellOffer(equipment);
                GM.player.GainResource(ResourceType.marketCredits, 10, GM, false, false);
                GM.player.GainResource(equipment.sellOffer.type, equipment.sellOffer.amount, GM, false, true);
                GM.player.inv.equipment.Remove(equipment);
                voidCount++;
            }
        }
        // Reports the count, redraws the sell grid and the inventory UI, then hides the
        // confirmation panel.
        GM.PopUpBox("Sold " + voidCount.ToString() + " equipment", "You sold " + voidCount.ToString() + " pieces of equipment to the armorer", 2, Feature.armory, "Icons/UI/loot");
        ChangeEquipmentSellPage(0);
        GM.inventoryUI.UpdateUI(ItemType.equipment, false);
        CancelSellAll();
    }

    /// <summary>
    /// Sells the selected item for the offer made in SelectItemToSell; an empty slot only closes
    /// the offer box.
    /// </summary>
    public void SellItem()
    {
        if (selectedSellBox.item == null)
        {
            CancelItemToSell();
            return;
        }
        Equipment item = selectedSellBox.item.ConvertToEquipment();
        // Locked equipment is refused with a popup, and the offer box stays open.
        if (item.locked)
        {
            GM.GenerateEphPopup(GM.marketplaceMgr.armoryScreen, "Cannot sell locked equipment!", 0, 0, 0);
            return;
        }
        GainFeatureXP(item, true);
        GM.player.GainResource(ResourceType.marketCredits, 10, GM, false, false);
        GM.player.GainResource(item.sellOffer.type, item.sellOffer.amount, GM, false, true);
        // After removal the sell page is redrawn, which also closes the offer box, and then the
        // sold fade runs.
        GM.player.inv.equipment.Remove(item);
        ChangeEquipmentSellPage(0);
        GM.inventoryUI.UpdateUI(ItemType.equipment, false);
        ActivateSoldFader();
    }

    /// <summary>
    /// Shows the confirmation panel; its confirm path is SellAll and its cancel path is
    /// CancelSellAll.
    /// </summary>
    public void ShowConfirmSellAll()
    {
        CustomFunctions.ShowObject(confirmPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void UpdateFeatureXpBar()    // Taken from quest, should be +/- the same
    {
        // The "n0" format prints the level with group separators and no decimals.
        armoryFeatureSlider.value = armoryFeature.GetXpPercentage();
        armoryXpText.text = armoryFeature.GetXpString();
        armoryLevelText.text = armoryFeature.level.ToString("n0");
    }

    public void UpdateStockTime()
    {
        // Shows the armorer's remaining countdown in the day-hour-minute-second format with an
        // argument of 2; Update and ActivateTab call this.
        stockRefreshText.text = "Store stock refreshes in " + DisplayConversions.FormatTime_D_H_M_S(GM.player.armorer.stockResetTimer, 2);
    }
}
