/*
 * Runs the marketplace tab. SetupOnStartup caches the marketplace feature, the credits resource
 * and a fortress building, hides all seven store screens, and sets each stall button's label and
 * clickability from whether its feature is unlocked. Update re-runs CheckNotifications every 120
 * seconds of running game time once the marketplace is unlocked, which refreshes the store badges,
 * the per-feature alerts and the header alert. openStore records which store is showing: OpenStore
 * sets it, CloseStore resets it, and ActivateWindow reads it to refresh that store. The DirectTo
 * methods switch to the marketplace tab, swap stores only when a different one is open, and can
 * then pick a sub-mode.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MarketplaceMgr : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Update dereferences this every frame, so it must be assigned before the first Update;
    /// SetupOnStartup assigns it.
    /// </summary>
    public GameFeature marketplaceFeature;

    [Header("Store Screens")]
    public Transform alchemyScreen;
    public Transform achievementsScreen;
    public Transform apothecaryScreen;
    public Transform bazaarScreen;
    public Transform questScreen;
    public Transform armoryScreen;
    public Transform mulleteriaScreen;

    [Header("Store Buttons")]
    public Button alchemistButton;
    public Transform emptyVatNotification;
    public Button armoryButton;
    public Button apothecaryButton;
    public Transform distillerCompleteNotification;
    public Transform distillerVacantNotification;
    public Transform brewCompleteNotification;
    public Transform brewIdleNotification;
    public Transform apothUpgNotification;
    public Button bazaarButton;
    public Transform bazUpgNotification;
    public Button questsButton;
    public Transform questNotification;
    public Button acheivementsButton;

    [Header("Marketplace Credits")]
    public Resource credits;
    public Building marketBuilding;

    /// <summary>
    /// Starts one second short of the period so the first check fires about a second after the game
    /// starts running, not after a full 120 seconds. For example, 119 plus frames totalling 1.1
    /// seconds gives 120.1, which passes the strict greater-than test.
    /// </summary>
    float tickTime = 119f;
    readonly float tickPeriod = 120f;

    /// <summary>
    /// Feature.adventure stands for no store open. CloseStore writes it back, and ActivateWindow's
    /// switch treats it as nothing to refresh.
    /// </summary>
    public Feature openStore = Feature.adventure;

    /// <summary>
    /// Must run before Update, which reads marketplaceFeature. UnlockMarket calls it again after
    /// unlocking, so the buttons and badges pick up the new state.
    /// </summary>
    public void SetupOnStartup()
    {
        marketplaceFeature = GM.player.GetFeature(Feature.marketplace);
        credits = GM.player.GetResource(ResourceType.marketCredits);
        marketBuilding = GM.player.fortress.GetBuilding(51);

        // While the marketplace tab is current, each of the seven CloseStore calls inside this
        // also calls ActivateWindow. Setup on that tab therefore re-runs the hint and notification
        // logic several times.
        CloseAllStores();

        // Each stall follows the same rule: a locked feature gives a non-clickable button labelled
        // "Empty Stall", and an unlocked one restores the store's own label. The mulleteria has no
        // button here.
        if (GM.player.GetFeature(Feature.alchemy).unlocked == false)
        {
            alchemistButton.interactable = false;
            alchemistButton.GetComponentInChildren<TextMeshProUGUI>().text = "Empty Stall";
        }
        else
        {
            alchemistButton.interactable = true;
            alchemistButton.GetComponentInChildren<TextMeshProUGUI>().text = "Alchemistry";
        }

        if (GM.player.GetFeature(Feature.apothecary).unlocked == false)
        {
            apothecaryButton.interactable = false;
            apothecaryButton.GetComponentInChildren<TextMeshProUGUI>().text = "Empty Stall";
        }
        else
        {
            apothecaryButton.interactable = true;
            apothecaryButton.GetComponentInChildren<TextMeshProUGUI>().text = "Apothecary";
        }

        if (GM.player.GetFeature(Feature.bazaar).unlocked == false)
        {
            bazaarButton.interactable = false;
            bazaarButton.GetComponentInChildren<TextMeshProUGUI>().text = "Empty Stall";
        }
        else
        {
            bazaarButton.interactable = true;
            bazaarButton.GetComponentInChildren<TextMeshProUGUI>().text = "Bazaar";
        }
        if (GM.player.GetFeature(Feature.armory).unlocked == false)
        {
            armoryButton.interactable = false;
            armoryButton.GetComponentInChildren<TextMeshProUGUI>().text = "Empty Stall";
        }
        else
        {
            armoryButton.interactable = true;
            armoryButton.GetComponentInChildren<TextMeshProUGUI>().text = "Armory";
        }

        if (GM.player.GetFeature(Feature.quests).unlocked == false)
        {
            questsButton.interactable = false;
            questsButton.GetComponentInChildren<TextMeshProUGUI>().text = "Empty Stall";
        }
        else
        {
            questsButton.interactable = true;
            questsButton.GetComponentInChildren<TextMeshProUGUI>().text = "Quester's Fest";
        }
        if (GM.player.GetFeature(Feature.achievements).unlocked == false)
        {
            acheivementsButton.interactable = false;
            acheivementsButton.GetComponentInChildren<TextMeshProUGUI>().text = "Empty Stall";
        }
        else
        {
            acheivementsButton.interactable = true;
            acheivementsButton.GetComponentInChildren<TextMeshProUGUI>().text = "A Cheese Mintery";
        }

        GM.purchaseMgr.HideDragonMulletStore();

        // Run once now so the badges are correct immediately rather than after the next 120-second
        // tick.
        CheckNotifications();
    }

    private void Update()
    {
        if (marketplaceFeature.unlocked == true)
        {
            // Time only builds up while the game runs, so a paused game freezes the countdown. The
            // threshold test below still runs every frame.
            if (GM.gameIsRunning == true)
            {
                tickTime += Time.deltaTime;
            }

            if (tickTime > tickPeriod)
            {
                CheckNotifications();
                // Resets to zero instead of subtracting the period, so any overshoot is dropped.
                // For example, 120.3 becomes 0, and the next check comes after another full
                // period.
                tickTime = 0;
            }
        }
    }

    /// <summary>
    /// Called when the marketplace is shown, and also from CloseStore whenever the marketplace tab
    /// is current. Leaving a store therefore reapplies the market-level header rotation, hint and
    /// notifications.
    /// </summary>
    public void ActivateWindow()
    {
        GM.headerMgr.InitiateSpecialRotation(8);

        BGMcontroller.Instance.SwapMusic(AudioTrack.marketplace, GM.player.settings.audioVolume);

        //End of Marketplace Tutorial stuff
        Hint hint = GM.player.GetHint(20);
        // Hint 20 shows only once, because CompleteHint marks it so later calls skip the box.
        if (hint.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.up, -114, 219, "This is the market where NPCs will set up shops.  First thing to notice is that there is a new resource, market credits.", "Look\nHere", 120);
            hint.CompleteHint();
        }

        CheckNotifications();

        // Re-runs the open store's activation so its page is refreshed on return. Adventure and
        // unmatched values do nothing. The alchemy case only stops the header rotation that was
        // started above and does not rebuild the alchemy page.
        switch (openStore)
        {
            case Feature.adventure:
            default:
                break;
            case Feature.alchemy:
                GM.headerMgr.EndSpecialRotation();
                break;
            case Feature.achievements:
                GM.cheevMgr.ChangePage(0);
                break;
            case Feature.apothecary:
                GM.apothecaryMgr.ActivateTab();
                break;
            case Feature.armory:
                GM.armoryMgr.ActivateTab();
                break;
            case Feature.bazaar:
                GM.bazaarMgr.ActivatePage();
                break;
            case Feature.quests:
                GM.questMgr.ActivateTab();
                break;
            case Feature.mulleteria:
                GM.purchaseMgr.ChangePage(0);
                break;
        }
    }

    /// <summary>
    /// Each check both toggles a badge object on the market screen and sets or clears a numbered
    /// alert slot on its feature. Only quests, alchemy idleness and finished apothecary production
    /// can raise the header alert. The header alert is set here but never cleared here.
    /// </summary>
    public void CheckNotifications()
    {
        //Handles header button notification
        bool newNotification = false;
        bool storeItemNotification = false;
        bool productionNotification = false;

        //Check Quest Notifications & Put on Notification Panel
        if(GM.questMgr.CheckForNotification() == true) 
        {
            questNotification.gameObject.SetActive(true);
            newNotification = true;
        }
        else
        {
            questNotification.gameObject.SetActive(false);
        }

        // The idle count goes into the alert text. For example, 2 idle vats gives "You have 2 idle
        // alchemizers!  Go convert some resources!" in alchemy alert slot 0.
        if (GM.alchemyMgr.idleVats > 0)
        {
            GM.alchemyMgr.alchemyFeature.AddAlert(0, "You have " + GM.alchemyMgr.idleVats.ToString() + " idle alchemizers!  Go convert some resources!");
            emptyVatNotification.gameObject.SetActive(true);
            storeItemNotification = true;
        }
        else
        {
            GM.alchemyMgr.alchemyFeature.ClearAlert(0);
            emptyVatNotification.gameObject.SetActive(false);
        }

        // The vacant-distiller and completed-distiller checks share apothecary alert slot 3. This
        // flag lets the completion check avoid clearing the vacancy alert that was just added.
        bool distillerIdleInStoreMode = false;

        //apothecary checks
        if (GM.apothecaryMgr.vacantDistilling == true && GM.apothecaryMgr.apothecaryFeature.level >= 1)
        {
            GM.apothecaryMgr.apothecaryFeature.AddAlert(3, "You have an idle distiller!");
            distillerVacantNotification.gameObject.SetActive(true);
            distillerIdleInStoreMode = true;
        }
        else
        {
            GM.apothecaryMgr.apothecaryFeature.ClearAlert(3);
            distillerVacantNotification.gameObject.SetActive(false);
        }

        // A completed distill overwrites the slot 3 text with the completion message. Trace: if
        // the distiller is vacant at level 1 or more and not complete, slot 3 keeps the idle
        // message and this branch is skipped. If neither holds, slot 3 is cleared by both
        // branches.
        if(GM.apothecaryMgr.completeDistilling == true)
        {
            GM.apothecaryMgr.apothecaryFeature.AddAlert(3, "You have a distiller that has completed distilling!");
            distillerCompleteNotification.gameObject.SetActive(true);
            productionNotification = true;
        }
        else if(distillerIdleInStoreMode == false)
        {
            GM.apothecaryMgr.apothecaryFeature.ClearAlert(3);
            distillerCompleteNotification.gameObject.SetActive(false);
        }

        // The upgrade-point count drives the badge and apothecary alert slot 0 but does not feed
        // the header alert.
        int availableApothUpgPoints = GM.player.apothecary.CalculateAvailableUpgradePoints(GM, GM.apothecaryMgr.apothecaryFeature);
        
        if (availableApothUpgPoints > 0)
        {
            GM.apothecaryMgr.apothecaryFeature.AddAlert(0, "You have " + availableApothUpgPoints.ToString() + " apothecary upgrade points to spend");
            apothUpgNotification.gameObject.SetActive(true);
        }
        else
        {
            GM.apothecaryMgr.apothecaryFeature.ClearAlert(0);
            apothUpgNotification.gameObject.SetActive(false);
        }

        // Idle-brewer alerts need apothecary level 3 or more, so at levels 1 and 2 only the
        // distiller can report idleness.
        if (GM.apothecaryMgr.vacantBrewing == true && GM.apothecaryMgr.apothecaryFeature.level >= 3)
        {
            GM.apothecaryMgr.apothecaryFeature.AddAlert(1, "You have an idle brewer!");
            brewIdleNotification.gameObject.SetActive(true);
        }
        else
        {
            GM.apothecaryMgr.apothecaryFeature.ClearAlert(1);
            brewIdleNotification.gameObject.SetActive(false);
        }

        if (GM.apothecaryMgr.completeBrewing == true)
        {
            GM.apothecaryMgr.apothecaryFeature.AddAlert(2, "You have a brewer that has completed brewing!");
            brewCompleteNotification.gameObject.SetActive(true);
            productionNotification = true;
        }
        else
        {
            GM.apothecaryMgr.apothecaryFeature.ClearAlert(2);
            brewCompleteNotification.gameObject.SetActive(false);
        }

        //bazaar checks
        int availableBazUpgPoints = GM.player.bazaar.CalculateAvailableUpgradePoints(GM, GM.bazaarMgr.bazaarFeature);
        
        if (availableBazUpgPoints > 0)
        {
            GM.bazaarMgr.bazaarFeature.AddAlert(0, "You have " + availableBazUpgPoints.ToString() + " bazaar upgrade points to spend!");
            bazUpgNotification.gameObject.SetActive(true);
        }
        else
        {
            GM.bazaarMgr.bazaarFeature.ClearAlert(0); ;
            bazUpgNotification.gameObject.SetActive(false);
        }

        //Check Production Notifications
        if (GM.player.settings.IsEnabled(SettingType.alchemyAlert) && storeItemNotification == true)
        {
            newNotification = true;
        }

        if (GM.player.settings.IsEnabled(SettingType.apothAlert) && productionNotification == true)
        {
            newNotification = true;
        }

        //Final set for header button notification
        if (newNotification == true)
        {
            GM.menuController.SetAlert(Feature.marketplace, 5);
        }
    }

    /// <summary>
    /// Hides all seven screens, then sets the header rotation from whether the marketplace is the
    /// current tab. Rotation 8 is used while on the market and stopped elsewhere.
    /// </summary>
    public void CloseAllStores()
    {
        CloseStore("alchemist");
        CloseStore("achievements");
        CloseStore("apothecary");
        CloseStore("bazaar");
        CloseStore("quests");
        CloseStore("armory");
        CloseStore("mulleteria");
        if(GM.currentTab == GM.marketplaceGroup)
        {
            GM.headerMgr.InitiateSpecialRotation(8);
        }
        else
        {
            GM.headerMgr.EndSpecialRotation();
        }
    }

    /// <summary>
    /// The keys are exact strings shared with OpenStore. An unknown key hides nothing but still
    /// resets openStore and may trigger ActivateWindow.
    /// </summary>
    public void CloseStore(string which)
    {
        switch (which)
        {
            case "alchemist":
                CustomFunctions.HideObject(alchemyScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
            case "achievements":
                CustomFunctions.HideObject(achievementsScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
            case "apothecary":
                CustomFunctions.HideObject(apothecaryScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
            case "armory":
                CustomFunctions.HideObject(armoryScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
            case "bazaar":          
                CustomFunctions.HideObject(bazaarScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
            case "quests":
                CustomFunctions.HideObject(questScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                // Closing the quest screen also hides its upgrade panel and quest details, so they
                // are not left open on the next visit.
                GM.questMgr.HideUpgradePanel();
                GM.questMgr.HideQuestDetails();
                break;
            case "mulleteria":
                CustomFunctions.HideObject(mulleteriaScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                break;
        }
        // Reset even when the named store was not the open one.
        openStore = Feature.adventure;

        //If the window is currently shown and we do an operation like deleting alchemizers, we want the tutorial screen to appear when we leave the store
        if (GM.currentTab == GM.marketplaceGroup)
        {
            ActivateWindow();
        }
    }

    /// <summary>
    /// Runs when leaving the tab. It stops the header rotation and the wiggle animation on every
    /// brewing and distiller slot the apothecary manager lists.
    /// </summary>
    public void DeactivateTab()
    {
        GM.headerMgr.EndSpecialRotation();

        foreach(BrewerSlot slot in GM.apothecaryMgr.brewingSlots)
        {
            slot.wiggle.StopWiggling();
        }
        foreach(DistillerSlot slot in GM.apothecaryMgr.distillerSlots)
        {
            slot.wiggle.StopWiggling();
        }
    }

    /// <summary>
    /// ChangeTabs comes first, so the marketplace is the current tab when CloseAllStores runs. That
    /// makes CloseStore call ActivateWindow before OpenStore shows the alchemist. If the alchemist
    /// is already open, nothing is closed or reopened.
    /// </summary>
    public void DirectToAlchemist()
    {
        GM.ChangeTabs(GM.marketplaceGroup);
        if (openStore != Feature.alchemy)
        {
            CloseAllStores();
            OpenStore("alchemist");
        }
    }

    /// <summary>
    /// The store is opened only when needed, but the sub-mode switch always runs. A tab string
    /// outside the four listed cases leaves the apothecary in its current mode.
    /// </summary>
    public void DirectToApothecary(string tab)
    {
        GM.ChangeTabs(GM.marketplaceGroup);
        if (openStore != Feature.apothecary)
        {
            CloseAllStores();
            OpenStore("apothecary");
        }

        switch (tab)
        {
            case "upgrade":
                GM.apothecaryMgr.EnterUpgradeMode();
                break;
            case "brew":
                GM.apothecaryMgr.EnterBrewMode();
                break;
            case "distill":
                GM.apothecaryMgr.EnterDistillMode();
                break;
            case "store":
                GM.apothecaryMgr.EnterPurchaseMode();
                break;
        }
    }

    public void DirectToArmory()
    {
        GM.ChangeTabs(GM.marketplaceGroup);
        if (openStore != Feature.armory)
        {
            CloseAllStores();
            OpenStore("armory");
        }
    }

    /// <summary>
    /// Same flow as DirectToApothecary, using bazaar modes. An unmatched tab string changes no
    /// mode.
    /// </summary>
    public void DirectToBazaar(string tab)
    {
        GM.ChangeTabs(GM.marketplaceGroup);
        if (openStore != Feature.bazaar)
        {
            CloseAllStores();
            OpenStore("bazaar");
        }

        switch (tab)
        {
            case "upgrade":
                GM.bazaarMgr.ChangeMode(BazaarMode.upgrades);
                break;
            case "store":
                GM.bazaarMgr.ChangeMode(BazaarMode.purchase);
                break;
            case "trade":
                GM.bazaarMgr.ChangeMode(BazaarMode.trade);
                break;
        }
    }

    public void DirectToQuestery()
    {
        GM.ChangeTabs(GM.marketplaceGroup);
        if (openStore != Feature.quests)
        {
            CloseAllStores();
            OpenStore("quests");
        }
    }

    /// <summary>
    /// Each case shows its screen with a 0.5 duration and the tween setting, runs that store's
    /// setup, and records it in openStore. An unknown key does nothing and leaves openStore
    /// unchanged. It does not close other stores, so callers use CloseAllStores first.
    /// </summary>
    public void OpenStore(string which)
    {
        switch (which)
        {
            case "alchemist":
                CustomFunctions.ShowObject(alchemyScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                GM.alchemyMgr.SetupOnStartup();
                // The alchemist stops the header rotation, while the achievements case below
                // starts rotation 0 instead.
                GM.headerMgr.EndSpecialRotation();
                
                //Tutorial Hint
                Hint hint1 = GM.player.GetHint(21);
                // Each store's tutorial hint appears on the first visit only, because CompleteHint
                // marks it done.
                if (hint1.completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.none, 0, 0, "This is the Alchemist shop.  The Alchemist can convert resources to other resources for a mullet fee.", "Look\nHere", 124);
                    hint1.CompleteHint();
                }

                openStore = Feature.alchemy;
                break;
            case "achievements":
                CustomFunctions.ShowObject(achievementsScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                GM.headerMgr.InitiateSpecialRotation(0);
                GM.cheevMgr.UpdateCheevePage();
                //Tutorial Hint
                Hint hint = GM.player.GetHint(45);
                if (hint.completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.none, 0,0, "This is the A Cheese Mintery, where you can see information about A Cheese Mints (achievements)", "Look\nHere", 0);
                    hint.CompleteHint();
                }

                openStore = Feature.achievements;
                break;
            case "apothecary":
                CustomFunctions.ShowObject(apothecaryScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

                //Tutorial Hint
                Hint hint2 = GM.player.GetHint(22);
                if (hint2.completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.none, 0, 0, "This is the Apothecary!  The Apothecary is all about potions and other usables.", "Look\nHere", 130);
                    hint2.CompleteHint();
                }

                // Slot 3 is the shared distiller alert. It is cleared on entry only when the
                // apothecary is already in purchase mode.
                if (GM.apothecaryMgr.apothecaryMode == ApothecaryMode.purchase)
                {
                    GM.apothecaryMgr.apothecaryFeature.ClearAlert(3);
                }

                openStore = Feature.apothecary;
                GM.apothecaryMgr.ActivateTab();
                break;
            case "armory":
                CustomFunctions.ShowObject(armoryScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                GM.armoryMgr.ActivateTab();
                openStore = Feature.armory;
                break;
            case "bazaar":
                CustomFunctions.ShowObject(bazaarScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                GM.bazaarMgr.ActivatePage();

                //Tutorial Hint
                Hint hint3 = GM.player.GetHint(44);
                if (hint3.completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.none, 0, 0, "This is the Bizarre Bazaar!  The Bazaar is all about materials (monster drops).", "Look\nHere", 0);
                    hint3.CompleteHint();
                }

                //Clear Alert if we're at purchase mode
                if (GM.bazaarMgr.bazaarMode == BazaarMode.purchase)
                {
                    // Only alert slot 2 is cleared here; the upgrade alert in slot 0 is left to
                    // CheckNotifications.
                    GM.bazaarMgr.bazaarFeature.ClearAlert(2);
                }

                openStore = Feature.bazaar;
                break;
            case "quests":
                CustomFunctions.ShowObject(questScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                GM.questMgr.ActivateTab();
                // Quest alert slot 1 is cleared on every visit, whatever mode the quest screen is
                // in.
                GM.questMgr.questFeature.ClearAlert(1);
                openStore = Feature.quests;

                Hint hint4 = GM.player.GetHint(101);
                if (hint4.completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.none, 0, 0, "This is Quester's Fest!  Here you can view quests to complete and earn quest crests.", "Look\nHere", 1231);
                    hint4.CompleteHint();
                }

                break;
            case "mulleteria":
                CustomFunctions.ShowObject(mulleteriaScreen.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                // The mulleteria runs no tab activation and shows no hint; it only refreshes the
                // confirmation toggle.
                GM.purchaseMgr.SetConfirmationToggle();
                openStore = Feature.mulleteria;
                break;
        }
    }

    /// <summary>
    /// The features are unlocked before CheckButtonUnlocks so the menu sees them. SetupOnStartup
    /// runs last, so its stall labels and CheckNotifications reflect the alchemy and achievement
    /// setup just done.
    /// </summary>
    public void UnlockMarket()
    {
        GM.player.GetFeature(Feature.marketplace).Unlock(GM);
        GM.player.quester.UnlockQuester(GM);
        GM.player.GetFeature(Feature.achievements).Unlock(GM);

        GM.menuController.CheckButtonUnlocks();

        GM.alchemyMgr.SetupOnStartup();
        GM.cheevMgr.SetupOnStartup();
        SetupOnStartup();
    }


}
