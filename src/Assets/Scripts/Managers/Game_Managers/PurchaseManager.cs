/*
 * Runs the in-game store that sells items and upgrades for the player's mullets6 resource, under
 * three tabs: usables, automation and unlocks. SetupOnStartup caches the player's mullets6
 * resource and opens the first tab, and SwitchTab and ChangePage then set the current tab and page
 * before LoadPurchases fills that tab's cached boxes. A purchase either runs at once or goes
 * through the confirmation window, depending on the mulleteriaConfBox setting. When the window is
 * used, the selected* fields carry the choice until ConfirmPurchaseButtonPressed sends it to
 * ProcessDMpurchase or ProcessOneTimePurchase. After a purchase, the boxes are reloaded so they
 * show the new balance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PurchaseManager : MonoBehaviour
{
    public GameManager GM;
    public GameObject dragonMulletStore;

    [Header("Panels")]
    public Transform useablesPanel;
    public Transform automationPanel;
    public Transform unlocksPanel;
    /// <summary>
    /// Index of the shown tab: 0 usables, 1 automation, 2 unlocks. ChangePage and LoadPurchases
    /// branch on it, and other values match no case.
    /// </summary>
    public int currentPanel;

    [Header("Buttons")]
    public Button usablesButton;
    public Button automationButton;
    public Button unlocksButton;

    [Header("Confirmation Box")]
    public GameObject dragonMulletStoreConfirmationWindow;
    public Toggle DMstoreConfToggle;
    public TextMeshProUGUI confirmationPurchaseText;
    public TextMeshProUGUI confirmationCostText;

    [Header("Selected Item Tracking")]
    public int selectedDMupgrade;
    public ItemData selectedItemPurchaseData;
    public PurchaseData selectedPurchaseData;
    public Purchase selectedPurchase;
    public PurchaseBox selectedBox;

    [Header("Purchase Box Containers")]
    public GameObject usablesBoxContainer;
    /// <summary>
    /// Filled once in Awake, and each tab's page slices its id list into chunks the size of its
    /// array, so the box count is the page size.
    /// </summary>
    private PurchaseBox[] usableBoxes;
    /// <summary>
    /// Each tab keeps its own zero-based page, so switching tabs and back returns to the page that
    /// was last shown there.
    /// </summary>
    private int useablesPage;

    public GameObject automationBoxContainer;
    private PurchaseBox[] automationBoxes;
    private int automationPage;

    public GameObject unlocksBoxContainer;
    private PurchaseBox[] unlocksBoxes;
    private int unlocksPage;

    public TMP_Text pageText;
    public Transform prevButton;
    public Transform nextButton;

    /// <summary>
    /// Cached by SetupOnStartup, and all three loaders read its amount, so it must be set before
    /// any tab loads.
    /// </summary>
    public Resource playerDMs;

    private void Awake()
    {
        // The default GetComponentsInChildren overload skips components on inactive objects, so
        // only boxes active at Awake are collected, in hierarchy order.
        usableBoxes = usablesBoxContainer.GetComponentsInChildren<PurchaseBox>();
        automationBoxes = automationBoxContainer.GetComponentsInChildren<PurchaseBox>();
        unlocksBoxes = unlocksBoxContainer.GetComponentsInChildren<PurchaseBox>();
    }

    /// <summary>
    /// Must run after GM and its player are ready. The resource is fetched before SwitchTab(0)
    /// because loading the tab reads playerDMs.amount.
    /// </summary>
    public void SetupOnStartup()
    {
        playerDMs = GM.player.GetResource(ResourceType.mullets6);
        SwitchTab(0);
    }

    /// <summary>
    /// Positive direction goes forward, negative goes back, and zero only recomputes and reloads
    /// the current page. Both ends wrap around. For example, 10 ids and 4 boxes give maxPage =
    /// floor(9 / 4.0) = 2, so pages 0 to 2, and going forward from page 2 returns to page 0.
    /// </summary>
    public void ChangePage(int direction)
    {
        int maxPage = 0;

        switch (currentPanel)
        {
            case 0:
                // Subtracting 1 before dividing keeps an exactly full last page from adding an
                // empty one: 8 ids and 4 boxes give floor(7 / 4.0) = 1, so two pages.
                maxPage = Mathf.FloorToInt(((PurchaseDatabase.purchaseConsumableIdList.Count - 1) / (float)usableBoxes.Length));
                if (direction > 0)
                {
                    if (useablesPage == maxPage)
                        useablesPage = 0;
                    else
                        useablesPage++;
                }
                else if (direction < 0)
                {
                    if (useablesPage == 0)
                        useablesPage = maxPage;
                    else
                        useablesPage--;
                }

                pageText.text = "Page " + (useablesPage + 1).ToString() + " of " + (maxPage + 1).ToString();

                break;
            case 1:
                maxPage = Mathf.FloorToInt(((PurchaseDatabase.purchaseAutomationIdList.Count - 1) / (float)(automationBoxes.Length)));
                // With a single page, the automation and unlocks cases skip the page move and the
                // page text, then fall through to hide the arrows and reload.
                if (maxPage == 0)
                    break;

                if (direction > 0)
                {
                    if (automationPage == maxPage)
                        automationPage = 0;
                    else
                        automationPage++;
                }
                else if (direction < 0)
                {
                    if (automationPage == 0)
                        automationPage = maxPage;
                    else
                        automationPage--;
                }

                pageText.text = "Page " + (automationPage + 1).ToString() + " of " + (maxPage + 1).ToString();

                break;
            case 2:
                maxPage = Mathf.FloorToInt(((PurchaseDatabase.purchaseUnlocksIdList.Count - 1) / (float)unlocksBoxes.Length));
                if (maxPage == 0)
                    break;

                if (direction > 0)
                {
                    if (unlocksPage == maxPage)
                        unlocksPage = 0;
                    else
                        unlocksPage++;
                }
                else if (direction < 0)
                {
                    if (unlocksPage == 0)
                        unlocksPage = maxPage;
                    else
                        unlocksPage--;
                }

                pageText.text = "Page " + (unlocksPage + 1).ToString() + " of " + (maxPage + 1).ToString();
                break;
        }

        // A single page needs no arrows, so both are hidden, and they come back when a tab with
        // more pages is shown.
        if (maxPage == 0)
        {
            nextButton.gameObject.SetActive(false);
            prevButton.gameObject.SetActive(false);
        }
        else
        {
            nextButton.gameObject.SetActive(true);
            prevButton.gameObject.SetActive(true);
        }
        LoadPurchases();
    }

    /// <summary>
    /// Usables set selectedDMupgrade to 0, so they take the item path. One-time purchases store
    /// their data id, so they take the one-time path only when that id is above 40.
    /// </summary>
    public void ConfirmPurchaseButtonPressed()
    {
        if (selectedDMupgrade <= 40) //Single items
            ProcessDMpurchase(selectedItemPurchaseData);
        else
            ProcessOneTimePurchase(selectedPurchase, selectedPurchaseData, selectedBox);
    }

    public void HideDragonMulletStore()
    {
        CustomFunctions.HideObject(dragonMulletStore, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void HideConfirmationBox()
    {
        CustomFunctions.HideObject(dragonMulletStoreConfirmationWindow, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Loads the current tab and disables only that tab's button, so the open tab can't be selected
    /// again while the other two stay clickable.
    /// </summary>
    public void LoadPurchases()
    {
        switch (currentPanel)
        {
            case 0:
                LoadUseablesTab();
                usablesButton.interactable = false;
                automationButton.interactable = true;
                unlocksButton.interactable = true;
                break;

            case 1:
                LoadAutomationTab();
                usablesButton.interactable = true;
                automationButton.interactable = false;
                unlocksButton.interactable = true;
                break;

            case 2:
                LoadUnlocksTab();
                usablesButton.interactable = true;
                automationButton.interactable = true;
                unlocksButton.interactable = false;
                break;
        }
    }

    /// <summary>
    /// Fills boxes from the automation id list, starting at the entry for the current page. Ids
    /// whose purchase data is null are skipped and don't count, so pages hold only valid entries.
    /// For example, page 1 with 4 boxes skips the first 4 valid entries and shows entries 4 to 7.
    /// </summary>
    public void LoadAutomationTab()
    {
        int purchaseCounter = 0;
        int boxCounter = 0;
        int pageStartPurchase = automationPage * automationBoxes.Length;

        foreach (int id in PurchaseDatabase.purchaseAutomationIdList)
        {
            // Once every box is filled, the method returns, which skips the hide loop because no
            // box is left empty.
            if (boxCounter >= automationBoxes.Length)
                return;

            var purchase = GM.player.GetPurchase(id);
            // The player's purchase, not the raw id, gives the key for the data lookup, and null
            // data leaves both counters unchanged.
            var purchaseData = PurchaseDatabase.GetPurchaseData(purchase.id);

            if (purchaseData != null)
            {
                if (purchaseCounter >= pageStartPurchase)
                {
                    automationBoxes[boxCounter].LoadPurchase(purchaseData, purchase, playerDMs.amount);
                    boxCounter++;
                }
                purchaseCounter++;
            }
        }

        // The last page can hold fewer entries than there are boxes. Leftover boxes are hidden so
        // they don't show an earlier page's entries.
        while (boxCounter < automationBoxes.Length)
        {
            automationBoxes[boxCounter].HideBox();
            boxCounter++;
        }
    }

    /// <summary>
    /// Paged the same way as LoadAutomationTab, with entries that have null data skipped and
    /// uncounted, but it uses the unlocks id list, boxes and page.
    /// </summary>
    public void LoadUnlocksTab()
    {
        int purchaseCounter = 0;
        int boxCounter = 0;
        int pageStartPurchase = unlocksPage * unlocksBoxes.Length;

        foreach (int id in PurchaseDatabase.purchaseUnlocksIdList)
        {
            if (boxCounter >= unlocksBoxes.Length)
                return;

            var purchase = GM.player.GetPurchase(id);
            var purchaseData = PurchaseDatabase.GetPurchaseData(purchase.id);

            if (purchaseData != null)
            {
                if (purchaseCounter >= pageStartPurchase)
                {
                    unlocksBoxes[boxCounter].LoadPurchase(purchaseData, purchase, playerDMs.amount);
                    boxCounter++;
                }
                purchaseCounter++;
            }
        }

        while (boxCounter < unlocksBoxes.Length)
        {
            unlocksBoxes[boxCounter].HideBox();
            boxCounter++;
        }
    }

    /// <summary>
    /// Unlike the other loaders, every id is counted and loaded without a null check, and each one
    /// is shown as an item through ItemDB instead of as a purchase record.
    /// </summary>
    public void LoadUseablesTab()
    {
        int purchaseCounter = 0;
        int boxCounter = 0;
        int pageStartPurchase = useablesPage * usableBoxes.Length;

        foreach (int id in PurchaseDatabase.purchaseConsumableIdList)
        {
            if (boxCounter >= usableBoxes.Length)
                return;

            if (purchaseCounter >= pageStartPurchase)
            {
                usableBoxes[boxCounter].LoadItemPurchase(ItemDB.GetItemData(id), playerDMs.amount);
                boxCounter++;
            }
            purchaseCounter++;
        }

        while (boxCounter < usableBoxes.Length)
        {
            usableBoxes[boxCounter].HideBox();
            boxCounter++;
        }
    }

    /// <summary>
    /// Buys exactly one of the item for its baseValue. When the player can't afford it, a popup
    /// appears and nothing is granted or spent.
    /// </summary>
    public void ProcessDMpurchase(ItemData data)
    {
        if(!GM.player.CanAffordResource(new Resource(ResourceType.mullets6, data.baseValue)))
        {
            GM.PopUpBox("Not Enough Dragon Mullets", "You cannot afford that!  " + RandGen.GetInsult(), 3, Feature.none, "Icons/UI/nope");
            return;
        }

        Item itemPurch = new Item(data.id, 1);
        // The item is granted before the resource is spent, and both happen only after the
        // affordability check above has passed.
        GM.inventoryMgr.GainItem(itemPurch, false, Feature.marketplace, false);
        GM.player.SpendResource(ResourceType.mullets6, data.baseValue);
        HideConfirmationBox();
        // Reloading lets every box reflect the lower balance, since each loader passes in
        // playerDMs.amount.
        LoadPurchases();
    }

    /// <summary>
    /// Buys one level of a purchase, then runs the follow-up for purchases that change other
    /// systems. Purchases not in the switch need no follow-up here.
    /// </summary>
    public void ProcessOneTimePurchase(Purchase purchase, PurchaseData data, PurchaseBox box)
    {
        // The cost depends on how many times the purchase has been bought. It is read before
        // BuyThis, so the price charged and shown is the one from before this purchase.
        double cost = data.GetCost(purchase.purchased);
        Resource resource = GM.player.GetResource(ResourceType.mullets6);

        // When the player can't afford the purchase, it returns without a message and leaves the
        // confirmation window as it is.
        if(cost > resource.amount)
            return;

        purchase.BuyThis();

        GM.PopUpBox("Purchase Complete", "You bought " + data.GetFormattedDesc(purchase) + " for " + cost.ToString() + " Dragon Mullets! " + RandGen.GetCongrats(), 1, Feature.none, "Icons/Buildings/dm_shop");
        resource.Spend(cost);

        // Each case refreshes the system that this purchase changes, so the change takes effect
        // without waiting for a reload.
        switch(purchase.id)
        {
            case 53: //Unlock story button
                GM.adventureMgr.UpdateSettingsButtons();
                break;
            case 57: //Add cart
                GM.fortressMgr.CalcOverallBuildSpeedMod(false, 0);
                break;
            case 82: //Purchase more research slots
                GM.researchMgr.reservesBox.gameObject.SetActive(true);
                GM.researchMgr.purchaseReservesBox.gameObject.SetActive(false);
                break;
            case 100: //Unlock advanced team building
                GM.heroMgr.CalculateMaxHeroes();
                GM.heroMgr.RepopulateHeroSlots();
                break;
            case 105: //Unlock personal behaviors
                GM.skillMgr.SetupOnStartup();
                break;
            case 110: //Add loadout slot
                GM.skillMgr.CalculateNumLoadoutSlots();
                break;
            case 115: //Add gear slot
                GM.player.inv.ConfirmItemSlots(GM, true, false, false, false);
                break;
            case 116: //Add artifact slot
                GM.player.inv.ConfirmItemSlots(GM, false, true, false, false);
                break;
            case 117: //Add reliquary slot
                GM.player.inv.ConfirmItemSlots(GM, false, false, false, true);
                break;
            case 118: //Add wayfarer's pocket slot
                GM.player.inv.ConfirmItemSlots(GM, false, false, true, false);
                break;
            case 130: //Unlock Advanced Foremen
                GM.player.fortress.GetForeman(4).UnlockForeman();
                break;
            case 132: //Add fortress space
                GM.player.fortress.CalculateMaxBuildingSpace(GM);
                break;
            case 140: //Unlock Armory
                GM.factionMgr.UnlockFaction(20);
                break;
            case 150: //Unlock Artifactory
                GM.artifactMgr.SetupOnStartup();
                break;
            case 151: //Unlock Artifact Stuff
                GM.artifactMgr.UpdateBonuses();
                break;
            case 153: //Unlock 2 more artifacts
                // Here a popup appears only when an artifact was actually unlocked, that is, when
                // the call returned non-null.
                Artifact artifactUnlocked = GM.player.artifactory.UnlockNextArtifact(0);
                if (artifactUnlocked != null)
                {
                    ArtifactData artifactUnlockedData = ArtifactDB.GetArtifactData(artifactUnlocked.id);
                    GM.PopUpBox("Artifact Discovered", "A new artifact, " + artifactUnlockedData.name + ", has been discovered!", 3, Feature.artifacts, "Icons/Artifacts/" + artifactUnlocked.id.ToString());
                }
                break;
            case 156: //Unlock Alchemy Vat
                GM.player.alchemist.UnlockNextVat(GM);
                GM.alchemyMgr.SetupOnStartup();
                break;
            case 157: //Unlock Distiller
                GM.player.apothecary.UnlockNextDistiller(GM);
                break;
            case 158: //Unlock Brewer
                GM.player.apothecary.UnlockNextBrewer(GM);
                break;
            case 160: //Unlock Blacksmithing
                GM.blacksmithMgr.SetUpOnStartup();
                break;
            case 161: //Recipes
                GM.blacksmithMgr.SetUpOnStartup();
                break;
            case 170: //Unlock Expeditions
                GM.expeditionMgr.DeployNewExpeditionTeam();
                break;
            case 171: //Unlock 2 more expeditions
                GM.player.expeditions.numAvailableExpeditions++;
                break;
            case 180: //Unlock Research Lab
                GM.player.researchLab.UnlockNextResearchTeam(GM);
                break;
            case 190: //Unlock Altar
                GM.blessingMgr.SetUpOnStartUp();
                break;
            case 191: //Unlock Blessings
                GM.blessingMgr.SetUpOnStartUp();
                break;
            case 202: //Unlock Book
                GM.player.library.UnlockNextBook(GM, 0, false);
                break;
            case 210: //Unlock Garden
                GM.player.garden.UnlockNextPlot(GM);
                GM.PopUpBox("Garden Plot Unlocked", "You've unlocked another garden plot!  " + RandGen.GetCongrats(), 3, Feature.garden, "Icons/UI/Garden/dirtplot");
                break;
            case 212: //Unlock Trolls
                // A result above zero is used both as the sign that a troll was unlocked and as
                // the icon name in the popup.
                int trollUnlocked = GM.player.garden.UnlockNextUpgrade();
                if(trollUnlocked > 0)
                    GM.PopUpBox("Troll Discovered", "A new troll has found its way to the garden - go feed it!", 3, Feature.garden, "Icons/Garden/" + trollUnlocked.ToString());
                break;
            case 220: //Unlock Training Field
                GM.player.dojo.UnlockNextTrainingItem(GM, false);
                break;
            case 241: //Relic (Informant)
            case 242: //Relic (Architect)
            case 340: //Relic (Boss)
                GM.relicMgr.UpdateBonuses();
                break;
            default: break;
        }
        
        // The box that was clicked is reloaded with the new state and balance first, and then the
        // whole tab is reloaded.
        HideConfirmationBox();
        box.LoadPurchase(data, purchase, resource.amount);
        LoadPurchases();
    }

    public void SetConfirmationToggle()
    {
        // SetIsOnWithoutNotify updates the check mark to match the setting without raising the
        // toggle's value-changed event.
        DMstoreConfToggle.SetIsOnWithoutNotify(GM.player.settings.IsEnabled(SettingType.mulleteriaConfBox));
    }

    /// <summary>
    /// When confirmations are turned off, the purchase goes through at once. Otherwise, the
    /// selection is saved and the window is filled in. The price shown comes from the same GetCost
    /// call that ProcessOneTimePurchase makes, and "n0" adds thousands separators, for example
    /// 12500 becomes 12,500.
    /// </summary>
    public void ShowOneTimeConfirmationBox(Purchase purchase, PurchaseData data, PurchaseBox box)
    {
        if(!GM.player.settings.IsEnabled(SettingType.mulleteriaConfBox))
        {
            ProcessOneTimePurchase(purchase, data, box);
            return;
        }

        selectedPurchaseData = data;
        selectedPurchase = purchase;
        selectedBox = box;
        selectedDMupgrade = data.id;
        CustomFunctions.ShowObject(dragonMulletStoreConfirmationWindow, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationPurchaseText.text = data.GetFormattedDesc(purchase);
        confirmationCostText.text = data.GetCost(purchase.purchased).ToString("n0") + " Dragon Mullets?";
    }

    /// <summary>
    /// currentPanel is set first because ChangePage and LoadPurchases branch on it. ChangePage(0)
    /// keeps the tab's saved page and only refreshes the page text, the arrows and the boxes.
    /// </summary>
    public void SwitchTab(int tabNumber)
    {
        currentPanel = tabNumber;

        switch(tabNumber)
        {
            case 0:
                useablesPanel.gameObject.SetActive(true);
                automationPanel.gameObject.SetActive(false);
                unlocksPanel.gameObject.SetActive(false);
                break;
            case 1:
                useablesPanel.gameObject.SetActive(false);
                automationPanel.gameObject.SetActive(true);
                unlocksPanel.gameObject.SetActive(false);
                break;
            case 2:
                useablesPanel.gameObject.SetActive(false);
                automationPanel.gameObject.SetActive(false);
                unlocksPanel.gameObject.SetActive(true);
                break;
        }

        ChangePage(0);
    }

    /// <summary>
    /// Mirrors ShowOneTimeConfirmationBox for usables: it buys at once when confirmations are off,
    /// and otherwise it saves the item and shows its baseValue as the price.
    /// </summary>
    public void ShowRepeatableConfirmationBox(ItemData itemData)
    {
        if (!GM.player.settings.IsEnabled(SettingType.mulleteriaConfBox))
        {
            ProcessDMpurchase(itemData);
            return;
        }

        selectedItemPurchaseData = itemData;
        selectedDMupgrade = 0; //a usable, so the confirmation buys it and not the last unlock
        CustomFunctions.ShowObject(dragonMulletStoreConfirmationWindow, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationCostText.text = itemData.baseValue.ToString("n0") + " Dragon Mullets?";
        confirmationPurchaseText.text = itemData.name;
    }

    /// <summary>
    /// The toggle is synced each time the store opens, so it matches the setting even if the
    /// setting changed somewhere else.
    /// </summary>
    public void ShowDragonMulletStore()
    {
        CustomFunctions.ShowObject(dragonMulletStore, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        SetConfirmationToggle();
    }

    /// <summary>
    /// Flips the saved setting and then redraws the toggle from it, so the toggle always shows the
    /// stored value and not its own state.
    /// </summary>
    public void ToggleDMstoreConfirmationWindow()
    {
        GM.player.settings.ToggleSetting(SettingType.mulleteriaConfBox);
        SetConfirmationToggle();
    }
}
