/*
 * Keeps the player's equipment, usable consumables, adventure bag, materials and special items,
 * and drives the inventory screen that shows them. Items enter through GainItem, which routes by
 * item type into stacks capped by the max stack fields, salvages or discards overflow, and records
 * metrics. They leave through the Destroy methods and RemoveItem, and move between the usable list
 * and the adventure bag through the two Move methods, which size each move with
 * GetMoveAmountDesired. Update advances bag item cooldowns in half-second ticks. The equipment and
 * relic compare views clone the selected hero, equip the candidate on the clone and print the stat
 * differences, and a second click on the same candidate equips it for real.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    /// <summary>
    /// Seconds gathered since the last cooldown tick. It grows only while GM.gameIsRunning and goes
    /// back to zero each time it reaches tickPeriod, whether or not the time was applied.
    /// </summary>
    public float tickTime;
    /// <summary>
    /// Tick interval in seconds. Cooldowns advance in steps of about half a second instead of every
    /// frame, which also limits how often the bag slots redraw.
    /// </summary>
    private readonly float tickPeriod = .5f;
    public GameManager GM;
    /// <summary>
    /// Party for Activities.adventure, fetched once in SetUpOnStartup. GetBagItem asks it how many
    /// members lack a given status effect.
    /// </summary>
    public Party exploreParty;

    public GameObject consumablePanel;
    public GameObject materialsPanel;
    public GameObject specialPanel;
    /// <summary>
    /// Holds whichever of the three item panels is showing. ActivateTab and the SwitchTo methods
    /// compare it by reference, so it must point at one of those three objects.
    /// </summary>
    public GameObject currentPanel;

    /// <summary>
    /// Hero whose equipment and stats the screen shows. ShowInventory sets it, and the compare,
    /// equip, unequip and relic methods act on it.
    /// </summary>
    public Hero selectedHero;

    /// <summary>
    /// Equipment last clicked for comparison. A second click on the same instance equips it, and
    /// null means no comparison is pending.
    /// </summary>
    public Equipment currentCompareEquip;
    /// <summary>
    /// Relic last clicked for comparison. It is kept while the confirmation box is open so that
    /// ConfirmRelicEquip can finish the equip, and CancelRelicEquip clears it.
    /// </summary>
    public Relic currentCompareRelic;
    public Image equipHeroDamageStat;
    public TMP_Text damageTypeLabel;
    public Image equipHeroDamageType;
    public Image equipHeroElement;

    public Button autoExploreBagRefillButton;
    public TextMeshProUGUI autoExploreBagButtonRefillText;
    public Button autoExploreBagButton;
    public TextMeshProUGUI autoExploreBagButtonText;

    [Header("Consumable Move Amount Buttons")]
    public Button[] consumableMoveAmountButton;
    /// <summary>
    /// Selected move step, one of 1, 10, 25, 50 or 100. GetMoveAmountDesired turns it into a unit
    /// count for each move between the bag and the usable list.
    /// </summary>
    public int consumeMoveValue;

    // currently wielded equipment stuff
    [Header("Equipment Slots")]
    public InventorySlot headEquipSlot;
    public InventorySlot weaponEquipSlot;
    public InventorySlot shieldEquipSlot;
    public InventorySlot chestEquipSlot;
    public InventorySlot legsEquipSlot;
    public InventorySlot feetEquipSlot;
    public InventorySlot accessoryEquipSlot;

    [Header("Relic Stuff")]
    [SerializeField] private RelicSlot equippedRelicSlot = default;
    [SerializeField] private Transform relicOverlay = default;
    [SerializeField] private Transform relicSlotContainer = default;

    /// <summary>
    /// Filled from relicSlotContainer's children in Awake. Its length is the number of relics on
    /// one relic page.
    /// </summary>
    private RelicSlot[] relicSlots = default;
    /// <summary>
    /// Zero-based index of the relic page shown. ChangeRelicPage changes it and UpdateRelics reads
    /// it.
    /// </summary>
    private int relicPage = default;
    [SerializeField] private Transform relicPageBox = default;
    [SerializeField] private TMP_Text relicPageText = default;

    [Header("Loadout Box")]
    [SerializeField] private Transform loadoutBox = default;
    [SerializeField] private Button[] loadoutButtons = default;

    // filter buttons
    [Header("Filter Buttons")]
    public Image filterWeapon;
    public Image filterShield;
    public Image filterChest;
    public Image filterHead;
    public Image filterLegs;
    public Image filterFeet;
    public Image filterAcc;

    public Transform nextEquipPageButton;
    public Transform prevEquipPageButton;
    public TMP_Text equipPageText;

    public Transform nextBagPageButton;
    public Transform prevBagPageButton;
    public TMP_Text bagPageText;

    public Transform nextConsumePageButton;
    public Transform prevConsumePageButton;
    public TMP_Text consumePageText;

    public Transform nextMatPageButton;
    public Transform prevMatPageButton;
    public TMP_Text matPageText;

    public Transform nextSpecialPageButton;
    public Transform prevSpecialPageButton;
    public TMP_Text specialPageText;

    public InventorySlot currentCompareEquipSlot;
    public TextMeshProUGUI currentCompareEquipPropertiesText;
    public InventorySlot checkCompareEquipSlot;
    public TextMeshProUGUI checkCompareEquipPropertiesText;

    [Header("Other Stats Boxes")]
    public TMP_Text curSplash;
    public TMP_Text newSplash;
    public TMP_Text curCanx;
    public TMP_Text newCanx;
    public TMP_Text curDeflect;
    public TMP_Text newDeflect;
    public TMP_Text curDodge;
    public TMP_Text newDodge;
    public TMP_Text curCrit;
    public TMP_Text newCrit;
    public TMP_Text curRez;
    public TMP_Text newRez;
    public TMP_Text curTarget;
    public TMP_Text newTarget;

    [Header("Stat Boxes")]
    public TMP_Text attackSpeedText;
    public TMP_Text attacksText;
    public TMP_Text targetsText;
    public TMP_Text curDamage;
    public TMP_Text curBlock;
    public TMP_Text curHP;
    public TMP_Text curAtk;
    public TMP_Text curDef;
    public TMP_Text curInt;
    public TMP_Text curSpt;
    public TMP_Text curAgi;
    public TMP_Text curPer;
    public TMP_Text curApt;
    public TMP_Text curLuck;
    public TMP_Text curMul;
    public Transform propertyTipImage;

    public TMP_Text newDamage;
    public TMP_Text newBlock;
    public TMP_Text newHP;
    public TMP_Text newAtk;
    public TMP_Text newDef;
    public TMP_Text newInt;
    public TMP_Text newSpt;
    public TMP_Text newAgi;
    public TMP_Text newPer;
    public TMP_Text newApt;
    public TMP_Text newLuck;
    public TMP_Text newMul;

    [Header("Element Boxes")]
    public TMP_Text attackElementLabel;
    public TMP_Text airValue;
    public TMP_Text airAdjust;
    public TMP_Text awesomeValue;
    public TMP_Text awesomeAdjust;
    public TMP_Text earthValue;
    public TMP_Text earthAdjust;
    public TMP_Text fireValue;
    public TMP_Text fireAdjust;
    public TMP_Text holyValue;
    public TMP_Text holyAdjust;
    public TMP_Text lightningValue;
    public TMP_Text lightningAdjust;
    public TMP_Text pizzaValue;
    public TMP_Text pizzaAdjust;
    public TMP_Text stupidValue;
    public TMP_Text stupidAdjust;
    public TMP_Text voidValue;
    public TMP_Text voidAdjust;
    public TMP_Text waterValue;
    public TMP_Text waterAdjust;

    /// <summary>
    /// Equipment slot used to filter the equipment list. EquipSlot.none shows everything, and
    /// SetFilter toggles between none and one slot.
    /// </summary>
    public EquipSlot currentFilter;

    /// <summary>
    /// Zero-based page indexes for each list. They are not serialized, so they start at 0 each
    /// session. The Change*Page methods wrap them between 0 and the highest page index.
    /// </summary>
    [System.NonSerialized] public int currentEquipPage = 0;
    [System.NonSerialized] public int currentBagPage = 0;
    [System.NonSerialized] public int currentConsumePage = 0;
    [System.NonSerialized] public int currentMaterialPage = 0;
    [System.NonSerialized] public int currentSpecialPage = 0;

    [Header("Special Item Tab")]
    public InventorySlot selectedSpecialSlot;
    public TMP_Text selectedSpecialDesc;
    public Button useSpecialItem;

    [Header("Confirmation Stuff")]
    [SerializeField] private Transform confirmationPanel = default;
    [SerializeField] private Image confirmationImage = default;
    [SerializeField] private TextMeshProUGUI confirmationText = default;
    /// <summary>
    /// Set to true by ConfirmRelicEquip just before it re-enters ShowCurrentCompareRelic, so that
    /// pass skips the confirmation box. CancelRelicEquip sets it back to false.
    /// </summary>
    public bool confirmationDone;
    /// <summary>
    /// One of "equip", "replace" or "unequip". ShowEquipRelicConfirmationBox sets it and
    /// ConfirmRelicEquip switches on it.
    /// </summary>
    public string confirmationMode;

    // size of inventories by category
    public int invEquipSize;
    /// <summary>
    /// Slot counts per category. The paging math, GainItem's stack-opening loop and the tooltips
    /// read these counts through GM.inventoryMgr.
    /// </summary>
    public int invBagSize;   // adventurebag
    public int invMaterialSize;
    public int invConsumableSize;

    // max stacksize
    public int maxBagStackSize;
    /// <summary>
    /// Stack caps used by every merge in this class. A stack at its cap is never added to, and new
    /// stacks are created at most this large. SetUpOnStartup calls CalculateMaxStackSizes before
    /// any moves take place.
    /// </summary>
    public int maxConsumeStackSize;
    public int maxMatStackSize;

    /// <summary>
    /// Collects the relic slot components under relicSlotContainer once. Their count fixes the
    /// relic page size, so the container must be populated before Awake runs. The relic overlay
    /// starts hidden.
    /// </summary>
    public void Awake()
    {
        relicSlots = relicSlotContainer.GetComponentsInChildren<RelicSlot>();
        CustomFunctions.HideObject(relicOverlay.gameObject);
    }

    public void Update()
    {
        // Time gathers only while the game runs, so a pause freezes bag cooldowns.
        if (GM.gameIsRunning) { tickTime += Time.deltaTime; }

        // The check runs every frame, but cooldowns only apply once at least tickPeriod has
        // gathered.
        if (tickTime >= tickPeriod)
        {
            // quick start for when an adventure has begun, resets tickTime to trigger faster cooldowns
            // based on who is fastest
            if (GM.adventureMgr.curMap != null && !GM.combat.inCombat && 
                (GM.adventureMgr.curMap.mapType == MapType.tunnel || GM.adventureMgr.curMap.mapType == MapType.dungeon || GM.adventureMgr.curMap.mapType == MapType.trial))
            {
                // On a tunnel, dungeon or trial map while out of combat, the gathered time is
                // thrown away instead of applied. Bag cooldowns therefore do not advance between
                // fights there, and the return skips the slot refresh as well.
                tickTime = 0f;
                return;
            }

            // Applies all of the gathered time, which can be a little over tickPeriod after a long
            // frame, for example 0.53 s, so no time is lost to rounding.
            CooldownItems(tickTime);
            // The bag slot cooldown displays refresh only while the inventory tab is the current
            // tab. Elsewhere only the item data advances.
            if (GM.currentTab == GM.inventoryGroup)
            {
                foreach (InventorySlot slot in GM.inventoryUI.exploreBagSlots)
                {
                    slot.UpdateCooldown();
                }
            }
            tickTime = 0f;
        }

    }

    /// <summary>
    /// Startup wiring, and the order matters. The party and selected hero must be set before
    /// ShowInventory reads them, the page calls only redraw, and the panel state is set before
    /// ActivateTab later compares against it.
    /// </summary>
    public void SetUpOnStartup()
    {
        exploreParty = GM.heroMgr.GetParty(Activities.adventure);
        // Assumes the player owns at least one hero, because heroes[0] is read directly.
        selectedHero = GM.player.heroes[0];

        // show the inventory of the selected hero - the first hero on startup //
        ShowInventory(selectedHero);

        // A direction of 0 leaves each page index unchanged and only triggers that list's redraw,
        // which fills the UI for the first time.
        ChangeConsumablePage(0);
        ChangeEquipPage(0);
        ChangeExploreBagPage(0);
        ChangeMaterialsPage(0);
        ChangeSpecialPage(0);

        FormatToggleAutoButton();

        currentPanel = consumablePanel;
        CustomFunctions.HideObject(materialsPanel);
        CustomFunctions.HideObject(specialPanel);
        CustomFunctions.ShowObject(consumablePanel);

        // No special item is selected yet, so the use button stays disabled until
        // SelectSpecialItem enables it.
        useSpecialItem.interactable = false;

        // sanity check - make sure inventory is all set and no null objects are sitting around
        GM.player.inv.ConfirmItemSlots(GM);
        GM.player.inv.CalculateMaxStackSizes(GM);

        // Starts with the largest step. In GetMoveAmountDesired that step falls to the default
        // case and moves the whole stack, capped at maxBagStackSize.
        AdjustConsumeMoveAmount(100);
    }

    public void ActivateTab()
    {
        // Re-checks the item slots every time the tab opens, not only at startup.
        GM.player.inv.ConfirmItemSlots(GM);
        BGMcontroller.Instance.SwapMusic(AudioTrack.inventory, GM.player.settings.audioVolume);
        Hint hint = GM.player.GetHint(19);
        // The hint shows once, and only after plot progress 35 is unlocked. Completing it stops
        // later repeats.
        if (!hint.completed && GM.player.GetPlotProgress(35).unlocked)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0f, 0f, "This is your usable inventory page.  These are items used by heroes in combat.", "", 40);
            hint.CompleteHint();
        }
        // Only the visible panel redraws. The consumable panel needs both lists: true redraws the
        // adventure bag and false redraws the usable list.
        if (currentPanel == consumablePanel)
        {
            GM.inventoryUI.UpdateUI(ItemType.consumable, true);
            GM.inventoryUI.UpdateUI(ItemType.consumable, false);
        }
        else if (currentPanel == materialsPanel)
        {
            ChangeMaterialsPage(currentMaterialPage);
        }
        else if (currentPanel == specialPanel)
        {
            ChangeSpecialPage(currentSpecialPage);
        }
        // Each auto toggle button appears only once its purchase is owned, so the auto features
        // have no visible control until then.
        if (GM.player.GetPurchase(50).purchased > 0)
        {
            autoExploreBagButton.gameObject.SetActive(true);
        }
        else
        {
            autoExploreBagButton.gameObject.SetActive(false);
        }
        if (GM.player.GetPurchase(51).purchased > 0)
        {
            autoExploreBagRefillButton.gameObject.SetActive(true);
        }
        else
        {
            autoExploreBagRefillButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the step and disables the button that matches it, so the active choice looks pressed.
    /// The array must hold the buttons in the order 1, 10, 25, 50, 100. Any other value leaves all
    /// five enabled.
    /// </summary>
    public void AdjustConsumeMoveAmount(int newAmount)
    {
        consumeMoveValue = newAmount;

        if (consumeMoveValue == 1) { consumableMoveAmountButton[0].interactable = false; } else { consumableMoveAmountButton[0].interactable = true; }

        if (consumeMoveValue == 10) { consumableMoveAmountButton[1].interactable = false; } else { consumableMoveAmountButton[1].interactable = true; }

        if (consumeMoveValue == 25) { consumableMoveAmountButton[2].interactable = false; } else { consumableMoveAmountButton[2].interactable = true; }

        if (consumeMoveValue == 50) { consumableMoveAmountButton[3].interactable = false; } else { consumableMoveAmountButton[3].interactable = true; }

        if (consumeMoveValue == 100) { consumableMoveAmountButton[4].interactable = false; } else { consumableMoveAmountButton[4].interactable = true; }
    }

    // panel management //////////////////
    public void ChangeConsumablePage(int direction)
    {
        // pageCount is the highest page index, not the number of pages. This version divides the
        // full size: 40 slots at 20 per page gives floor(40/20)=2, so indexes 0, 1 and 2 can be
        // reached.
        int pageCount = Convert.ToInt32(Math.Floor((double)GM.inventoryMgr.invConsumableSize / GM.inventoryUI.consumableSlots.Length));
        // A positive direction steps forward and wraps from the last index to 0. A negative one
        // steps back and wraps from 0 to the last. Zero only redraws.
        if (direction > 0)
        {
            if (currentConsumePage == pageCount)
            {
                currentConsumePage = 0;
            }
            else
            {
                currentConsumePage++;
            }
        }
        else if (direction < 0)
        {
            if (currentConsumePage == 0)
            {
                currentConsumePage = pageCount;
            }
            else
            {
                currentConsumePage--;
            }
        }

        GM.inventoryUI.UpdateUI(ItemType.consumable, false);
    }

    public void ChangeEquipPage(int direction)
    {
        // Subtracting one before dividing stops an exact multiple from adding a page. 40 slots at
        // 20 per page gives floor(39/20)=1, so only indexes 0 and 1 exist, and 41 slots gives 2.
        int pageCount = Convert.ToInt32(Math.Floor((double)(GM.inventoryMgr.invEquipSize - 1) / GM.inventoryUI.equipSlots.Length));
        if (direction > 0)
        {
            if (currentEquipPage == pageCount)
            {
                currentEquipPage = 0;
            }
            else
            {
                currentEquipPage++;
            }
        }
        else if (direction < 0)
        {
            if (currentEquipPage == 0)
            {
                currentEquipPage = pageCount;
            }
            else
            {
                currentEquipPage--;
            }
        }

        // The equipment redraw reads currentEquipPage together with currentFilter, which is why
        // SetFilter resets the page before redrawing.
        GM.inventoryUI.UpdateUI(ItemType.equipment, false);
    }

    public void ChangeExploreBagPage(int direction)
    {
        // Same minus-one page rule, using the bag size and the number of bag slots shown. The
        // redraw below passes true to select the adventure bag.
        int pageCount = Convert.ToInt32(Math.Floor((double)(GM.inventoryMgr.invBagSize - 1) / GM.inventoryUI.exploreBagSlots.Length));
        if (direction > 0)
        {
            if (currentBagPage == pageCount)
            {
                currentBagPage = 0;
            }
            else
            {
                currentBagPage++;
            }
        }
        else if (direction < 0)
        {
            if (currentBagPage == 0)
            {
                currentBagPage = pageCount;
            }
            else
            {
                currentBagPage--;
            }
        }

        GM.inventoryUI.UpdateUI(ItemType.consumable, true);
    }

    public void ChangeMaterialsPage(int direction)
    {
        // Same minus-one page rule for materials. For example, 100 slots at 25 per page gives
        // floor(99/25)=3, so indexes 0 to 3 exist.
        int pageCount = Convert.ToInt32(Math.Floor((double)(GM.inventoryMgr.invMaterialSize - 1) / GM.inventoryUI.materialsSlots.Length));
        if (direction > 0)
        {
            if (currentMaterialPage == pageCount)
            {
                currentMaterialPage = 0;
            }
            else
            {
                currentMaterialPage++;
            }
        }
        else if (direction < 0)
        {
            if (currentMaterialPage == 0)
            {
                currentMaterialPage = pageCount;
            }
            else
            {
                currentMaterialPage--;
            }
        }

        GM.inventoryUI.UpdateUI(ItemType.material, false);
    }

    public void ChangeRelicPage(int direction)
    {
        // Divides the full relic count by the slots per page. When the result is 0 the pager box
        // is hidden and relicPage is left unchanged, so every relic must fit on page 0.
        int pageCount = Convert.ToInt32(Math.Floor((double)GM.player.reliquary.relics.Count() / relicSlots.Length));
        if (pageCount == 0)
        {
            relicPageBox.gameObject.SetActive(false);
        }
        else
        {
            if (direction > 0)
            {
                if (relicPage == pageCount)
                {
                    relicPage = 0;
                }
                else
                {
                    relicPage++;
                }
            }
            else if (direction < 0)
            {
                if (relicPage == 0)
                {
                    relicPage = pageCount;
                }
                else
                {
                    relicPage--;
                }
            }

            relicPageBox.gameObject.SetActive(true);
            // The pager label shows the page count (highest index plus one), not the current page.
            relicPageText.text = (pageCount + 1).ToString();
        }

        // Runs on every call, including direction 0 from ShowRelicPanel, so the slots always match
        // relicPage.
        UpdateRelics();
    }

    public void ChangeSpecialPage(int direction)
    {
        int pageCount = 0;
        // Paging stays off up to a fixed 24 specials and pageCount stays 0. Above that the
        // minus-one rule applies: with 24 slots per page, 30 items gives floor(29/24)=1.
        if (GM.player.inv.special.Count > 24)
        {
            pageCount = Convert.ToInt32(Math.Floor((double)(GM.player.inv.special.Count - 1) / GM.inventoryUI.specialSlots.Length));
        }

        if (pageCount > 0)
        {
            if (direction > 0)
            {
                if (currentSpecialPage == pageCount)
                {
                    currentSpecialPage = 0;
                }
                else
                {
                    currentSpecialPage++;
                }
            }
            else if (direction < 0)
            {
                if (currentSpecialPage == 0)
                {
                    currentSpecialPage = pageCount;
                }
                else
                {
                    currentSpecialPage--;
                }
            }
        }

        GM.inventoryUI.UpdateUI(ItemType.special, false);
    }

    /// <summary>
    /// Appends to the caller's list the Feature whose activity each of the equipment's properties
    /// boosts, and returns that same list object. Build and gather boosts both map to fortress.
    /// Properties with other bonus types add nothing, and a feature is appended once for each
    /// property that names it, so the list can hold duplicates.
    /// </summary>
    public List<Feature> CheckForFeatureBonusUpdate(Equipment equip, List<Feature> features)
    {
        foreach (SpecialProperty bonus in equip.properties)
        {
            switch (bonus.bonus)
            {
                case GlobalModTypes.heroAlchemyActyBoost:
                    features.Add(Feature.alchemy);
                    break;
                case GlobalModTypes.heroApothActyBoost:
                    features.Add(Feature.apothecary);
                    break;
                case GlobalModTypes.heroArtifactActyBoost:
                    features.Add(Feature.artifacts);
                    break;
                case GlobalModTypes.heroBlessingActyBoost:
                    features.Add(Feature.blessings);
                    break;
                case GlobalModTypes.heroBuildActyBoost:
                case GlobalModTypes.heroGatherActyBoost:
                    features.Add(Feature.fortress);
                    break;
                case GlobalModTypes.heroExpedActyBoost:
                    features.Add(Feature.expedition);
                    break;
                case GlobalModTypes.heroGardenActyBoost:
                    features.Add(Feature.garden);
                    break;
                case GlobalModTypes.heroResearchActyBoost:
                    features.Add(Feature.research);
                    break;
                case GlobalModTypes.heroSmithActyBoost:
                    features.Add(Feature.blacksmith);
                    break;
                case GlobalModTypes.heroRelicActyBoost:
                    features.Add(Feature.relics);
                    break;
            }
        }
        return features;
    }

    /// <summary>
    /// Empties both compare slots and then restores the stat panel to the selected hero's own
    /// values.
    /// </summary>
    public void ClearCurrentCompareEquip()
    {
        checkCompareEquipSlot.ClearSlot();
        currentCompareEquipSlot.ClearSlot();
        ResetCompareStats();
    }

    /// <summary>
    /// Resets the special item detail view and disables the use button, so UseSpecialItem is not
    /// offered with nothing selected.
    /// </summary>
    public void ClearSelectedSpecialItem()
    {
        selectedSpecialSlot.ClearSlot();
        selectedSpecialDesc.text = "";
        useSpecialItem.interactable = false;
    }

    /// <summary>
    /// Closes the relic confirmation box and drops the pending relic state, then redraws the hero
    /// screen. ConfirmRelicEquip calls it after acting, so it runs on confirm as well as on cancel.
    /// It redraws the hero held by GM.inventoryMgr.selectedHero.
    /// </summary>
    public void CancelRelicEquip()
    {
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationMode = string.Empty;
        currentCompareRelic = null;
        confirmationDone = false;
        ShowInventory(GM.inventoryMgr.selectedHero);
    }

    /// <summary>
    /// confirmationDone is set before the switch so that ShowCurrentCompareRelic, entered again
    /// with the same relic, takes its equip branch and skips the box. CancelRelicEquip then clears
    /// the pending state, and stats are recomputed last so they reflect the change.
    /// </summary>
    public void ConfirmRelicEquip()
    {
        confirmationDone = true;
        switch (confirmationMode)
        {
            case "unequip":
                GM.player.reliquary.UnequipRelic(selectedHero.equippedRelicID, GM);
                // Zero is the "no relic" value that ShowInventory and ShowCurrentCompareRelic test
                // for.
                selectedHero.equippedRelicID = 0;
                break;
            case "equip":
            case "replace":
                ShowCurrentCompareRelic(currentCompareRelic);
                break;
        }
        CancelRelicEquip();
        selectedHero.UpdateModifiedStats(GM);
    }

    // clears out empty slots
    public void ConsolidateInvStacks()
    {
        // need adventure bag first
        foreach (Item item in GM.player.inv.advBag)
        {
            // For each bag item, every same-id stack below the cap is summed and refilled in
            // order. With a cap of 99, stacks of 30, 40 and 50 sum to 120 and become 99, 21 and 0.
            // Emptied stacks stay in the list until the cleanup below, because this loop is still
            // walking advBag.
            List<Item> itemList = GetConsumableNotMaxedStackFromInventory(item.id, true);
            if (itemList.Count > 1)
            {
                int tempQty = 0;
                foreach (Item partial in itemList)
                {
                    tempQty += partial.quantity;
                }

                foreach (Item partial in itemList)
                {
                    // Each partial stack takes a full cap while more than a cap remains. The first
                    // stack that takes the remainder leaves 0 for every stack after it.
                    if (tempQty > maxBagStackSize)
                    {
                        partial.quantity = maxBagStackSize;
                        tempQty -= maxBagStackSize;
                    }
                    else
                    {
                        partial.quantity = tempQty;
                        tempQty = 0;
                    }
                }
            }

        }

        // remove empty stacks
        List<Item> cleanupList = new List<Item>();
        // Empty stacks are collected first and removed afterwards, because removing from advBag
        // while enumerating it would throw.
        foreach (Item item in  GM.player.inv.advBag)
        {
            if (item.quantity == 0)
            {
                cleanupList.Add(item);
            }
        }

        foreach (Item item in cleanupList)
        {
            // Passing consumed as false keeps RemoveItem from starting an auto-refill while the
            // bag is being tidied.
            RemoveItem(item, true);
        }

        // need usable inventory second
        foreach (Item item in GM.player.inv.consumables)
        {
            // Same merge for the usable list, capped at maxConsumeStackSize. Stacks already at the
            // cap are left out of the sum and keep their quantity.
            List<Item> itemList = GetConsumableNotMaxedStackFromInventory(item.id, false);
            if (itemList.Count > 1)
            {
                int tempQty = 0;
                foreach (Item partial in itemList)
                {
                    tempQty += partial.quantity;
                }

                foreach (Item partial in itemList)
                {
                    if (tempQty > maxConsumeStackSize)
                    {
                        partial.quantity = maxConsumeStackSize;
                        tempQty -= maxConsumeStackSize;
                    }
                    else
                    {
                        partial.quantity = tempQty;
                        tempQty = 0;
                    }
                }
            }

        }

        // remove empty stacks
        cleanupList = new List<Item>();
        foreach (Item item in GM.player.inv.consumables)
        {
            if (item.quantity == 0)
            {
                cleanupList.Add(item);
            }
        }

        foreach (Item item in cleanupList)
        {
            RemoveItem(item, false);
        }

        // Both consumable lists changed, so both redraw: false for the usable list and true for
        // the bag.
        GM.inventoryUI.UpdateUI(ItemType.consumable, false);
        GM.inventoryUI.UpdateUI(ItemType.consumable, true);

        GM.PopUpMessage("Usables and Adventure Bag inventory have been consolidated");
    }

    // clears out empty slots
    public void ConsolidateMatStacks()
    {
        // need usable inventory
        foreach (Item item in GM.player.inv.materials)
        {
            // Same merge for materials at maxMatStackSize. For example, with a cap of 500, stacks
            // of 300 and 400 become 500 and 200.
            List<Item> itemList = GetMaterialNotMaxedStack(item.id);
            if (itemList.Count > 1)
            {
                int tempQty = 0;
                foreach (Item partial in itemList)
                {
                    tempQty += partial.quantity;
                }

                foreach (Item partial in itemList)
                {
                    if (tempQty > maxMatStackSize)
                    {
                        partial.quantity = maxMatStackSize;
                        tempQty -= maxMatStackSize;
                    }
                    else
                    {
                        partial.quantity = tempQty;
                        tempQty = 0;
                    }
                }
            }
        }

        // clean up empty stacks
        List<Item> itemToRemove = new List<Item>();
        foreach (Item item in GM.player.inv.materials)
        {
            // Materials use <= 0 here, so a negative quantity is cleared as well.
            if (item.quantity <= 0)
            {
                itemToRemove.Add(item);
            }
        }

        foreach (Item item in itemToRemove)
        {
            RemoveItem(item, false);
        }

        GM.inventoryUI.UpdateUI(ItemType.material, false);
    }

    /// <summary>
    /// Merges the item into same-id bag stacks below maxBagStackSize and lowers item.quantity by
    /// what each one takes. If anything is left, the passed object itself joins the bag, trimmed to
    /// one cap. With a cap of 99, stacks of 90 and 95 and an item of 20, 9 and then 4 are absorbed
    /// and a new stack of 7 is added. The bag slot count is not checked here.
    /// </summary>
    public void ConsumableDirectToBag(Item item)
    {
        bool addToStack = false;
        foreach (Item adventureItem in GM.player.inv.advBag)
        {
            if (adventureItem.id == item.id && adventureItem.quantity < maxBagStackSize)
            {
                // Takes the smaller of what is left and the room in this stack, so the stack never
                // goes over the cap.
                int added = Math.Min(item.quantity, maxBagStackSize - adventureItem.quantity);
                adventureItem.quantity = adventureItem.quantity + added;
                item.quantity = item.quantity - added;
                if (item.quantity <= 0)
                {
                    addToStack = true;
                    break;
                }
            }
        }

        if (!addToStack)
        {
            if (item.quantity > maxBagStackSize)
            {
                item.quantity = maxBagStackSize;
            }
            GM.player.inv.advBag.Add(item);
        }
    }

    /// <summary>
    /// Passes the elapsed seconds to every adventure bag item. Usable-list items are not cooled
    /// here.
    /// </summary>
    public void CooldownItems(float duration)
    {
        foreach (Item item in GM.player.inv.advBag)
        {
            item.Cooldown(duration);
        }
    }

    /// <summary>
    /// Takes qtyToDestroy units of an item from the adventure bag when the source is adventure,
    /// otherwise from the usable list, after recording the metric for that source. Use in an
    /// adventure can spare some units at random. Emptied stacks are collected and removed at the
    /// end.
    /// </summary>
    public void DestroyConsumable(int itemID, int qtyToDestroy, Feature fromWhatFeature = Feature.none)
    {
        ItemMetrics stats = GM.player.inv.GetItemMetrics(itemID);
        switch (fromWhatFeature)
        {
            case Feature.adventure:
                stats.UpdateMetric(MetricType.used, qtyToDestroy);
                break;
            case Feature.fortress:
            case Feature.blacksmith:
            case Feature.artifacts:
            case Feature.blessings:
            case Feature.quests:
                stats.UpdateMetric(MetricType.spent, qtyToDestroy);
                break;
            // Tavern, cartographer and marketplace, and any source not listed, record no metric
            // here.
            case Feature.tavern:
                break;
            case Feature.cartographer:
                break;
            case Feature.marketplace:
                break;
        }

        // variance in poorly stored materials
        int actualDestroyed = qtyToDestroy;
        if (fromWhatFeature == Feature.adventure)
        {
            // consumeVariance is the item's consume chance divided by the global consume-chance
            // multiplier, and a unit is spared whenever its roll in 0..1 is above it. A chance of
            // 0.8 with a multiplier of 1 spares each unit about one time in five.
            float consumeVariance = ItemDB.GetItemData(itemID).consumeChance / (float)GM.GetGlobalModValue(GlobalModTypes.itemConsumeChance, false, ModType.mult);
            for (int i = 0; i < qtyToDestroy; i++)
            {
                if (CustomFunctions.GetRandomNumber(0d, 1d) > consumeVariance) { actualDestroyed--; }
            }
        }
        // A request of zero or less returns after the metric step without touching any stack.
        if (qtyToDestroy <= 0) { return; }

        List<Item> itemsToRemove = new List<Item>();

        List<Item> matchingItems;
        if (fromWhatFeature == Feature.adventure)
        {
            matchingItems = GetConsumableFromInventory(itemID, true);
        }
        else
        {
            matchingItems = GetConsumableFromInventory(itemID, false);
        }

        // The first pass looks for a stack whose quantity equals the amount, so a whole stack is
        // removed and no partial one is left. The list comes sorted smallest first from
        // GetConsumableFromInventory.
        foreach (Item item in matchingItems)
        {
            if (item.quantity == actualDestroyed)
            {
                item.quantity = 0;
                actualDestroyed = 0;
                itemsToRemove.Add(item);
            }
        }

        // The second pass drains stacks smallest first until the amount is met. With stacks of 3
        // and 10 and 5 to destroy, the 3 is emptied and marked for removal and the 10 drops to 8.
        foreach (Item item in matchingItems)
        {
            if (actualDestroyed > 0)
            {
                if (item.quantity > actualDestroyed)
                {
                    item.quantity -= actualDestroyed;
                    actualDestroyed = 0;
                }
                else
                {
                    actualDestroyed -= item.quantity;
                    item.quantity = 0;
                    itemsToRemove.Add(item);
                }
            }
            else
            {
                break;
            }
        }

        // Removal waits until both loops finish. Bag removals pass consumed as true, so with
        // auto-refill on, a replacement can be pulled in from the usable list.
        foreach (Item item in itemsToRemove)
        {
            if (fromWhatFeature == Feature.adventure)
            {
                RemoveItem(item, true, true);
            }
            else
            {
                RemoveItem(item, false);
            }
        }
    }

    /// <summary>
    /// Records qty as spent for every source, then removes that many units across the material's
    /// stacks, largest first, because GetMaterialFromInventory reverses its ascending sort. If the
    /// player has none it returns before recording anything.
    /// </summary>
    public void DestroyMaterial(int itemID, int qty, Feature fromWhatFeature)
    {
        ItemMetrics stats = GM.player.inv.GetItemMetrics(itemID);
        List<Item> matchingItems = GetMaterialFromInventory(itemID);

        if (matchingItems.Count == 0) { return; }

        switch (fromWhatFeature)
        {
            case Feature.fortress:
            case Feature.artifacts:
                stats.UpdateMetric(MetricType.spent, qty);
                break;
            case Feature.blacksmith:
                stats.UpdateMetric(MetricType.spent, qty);
                break;
            case Feature.blessings:
            case Feature.quests:
                stats.UpdateMetric(MetricType.spent, qty);
                break;
            default:
                stats.UpdateMetric(MetricType.spent, qty);
                break;
        }

        // An exact-match stack is removed whole first. RemoveItem edits the inventory list, not
        // the matchingItems copy being walked, so this loop can remove items while it runs.
        foreach (Item item in matchingItems)
        {
            if (item.quantity == qty)
            {
                RemoveItem(item, false);
                qty = 0;
            }
        }

        if (qty > 0)
        {
            // Drains largest first. With stacks of 50 and 20 and 60 requested, the 50 is removed
            // leaving 10, and the 20 drops to 10, which ends the loop.
            foreach (Item item in matchingItems)
            {
                if (item.quantity > qty)
                {
                    item.quantity -= qty;
                    break;
                }
                else
                {
                    qty -= item.quantity;
                    RemoveItem(item, false);
                    if (qty == 0) { break; }
                }
            }
        }

        GM.inventoryUI.UpdateUI(ItemType.material, false);
    }

    /// <summary>
    /// Lowers the first special entry with this id by qty, or removes it when qty reaches its
    /// quantity, then redraws the special list through ChangeSpecialPage(0). The item must exist,
    /// because GetSpecificItemFromInventory returns null when there is no match.
    /// </summary>
    public void DestroySpecial(int itemID, int qty)
    {
        Item item = GetSpecificItemFromInventory(itemID, ItemType.special);
        if (item.quantity > qty) { item.quantity -= qty; } else { RemoveItem(item, false); }
        ChangeSpecialPage(0);
    }

    /// <summary>
    /// Green with "ON" or red with "OFF" for each of the two flags. ToggleAutoToBag and
    /// SwitchToConsumablePanel call it so the buttons match the stored settings.
    /// </summary>
    public void FormatToggleAutoButton()
    {
        if (GM.player.inv.autoExploreBagDeposit)
        {
            CustomFunctions.SetButtonColor(autoExploreBagButton, Color.green);
            autoExploreBagButtonText.text = "ON";
        }
        else
        {
            CustomFunctions.SetButtonColor(autoExploreBagButton, Color.red);
            autoExploreBagButtonText.text = "OFF";
        }

        if (GM.player.inv.exploreBagAutoRefill)
        {
            CustomFunctions.SetButtonColor(autoExploreBagRefillButton, Color.green);
            autoExploreBagButtonRefillText.text = "ON";
        }
        else
        {
            CustomFunctions.SetButtonColor(autoExploreBagRefillButton, Color.red);
            autoExploreBagButtonRefillText.text = "OFF";
        }
    }

    /// <summary>
    /// Adds a gained item to the collection for its type and records where it came from.
    /// Consumables, materials and specials are copied into new Item objects, so the caller's object
    /// is not stored. Equipment is stored as its converted Equipment. unequip skips the drop
    /// counters, salvage checks and gain metrics, and offlineGains silences the popups and the
    /// equipment redraw.
    /// </summary>
    public void GainItem(Item itemToGain, bool unequip = false, Feature fromWhatFeature = Feature.none, bool offlineGains = false)
    {
        // A zero quantity is logged and rejected before any metric or list is touched.
        if (itemToGain.quantity == 0)
        {
            Debug.Log("Quantity was zero!");
            return;
        }

        int effectiveQty = 0;
        // The per-item metrics record is fetched once and used both for the auto-salvage flag and
        // for the gain metrics at the end.
        ItemMetrics itemMetrics = GM.player.inv.GetItemMetrics(itemToGain.GetData().id);

        // Set only when materials overflow with no disposal purchase. It is shown once in the
        // adventure log after the switch.
        string noRoomMessage = null;

        switch (itemToGain.GetData().type)
        {
            case ItemType.equipment:
                ////////////////
                // equipment  //
                ////////////////
                bool autoSalvaged = false;
                Equipment tempEquip = itemToGain.ConvertToEquipment();
                if (!unequip)
                {
                    // effectiveQty stays 0 for an unequip, which also skips the gain metrics at
                    // the end.
                    effectiveQty = 1;
                    Metric metric = GM.player.metrics.GetMetric(MetricType.equipmentDropped);
                    metric.UpdateAmount(1);
                    GM.player.quester.ApplyQuestProgress(QuestType.gainEquipment, 1);
                    // Once the dropped-equipment counter reaches 250, every later drop calls
                    // UnlockResearch(16) again.
                    if (metric.value >= 250)
                    {
                        GM.player.researchLab.UnlockResearch(16, GM);
                    }
                    bool isNeededForQuest = false;
                    // A quest item is kept from salvage only when there is room for it. Without
                    // room it falls through to the checks below like any other item.
                    if (GM.player.GetFeature(Feature.quests).unlocked && GM.player.quester.NeededForQuest(tempEquip) && GM.player.inv.HaveSpace(GM, ItemType.equipment, false, 1))
                    {
                        isNeededForQuest = true;
                    }

                    // The checks run in order and the first match wins: the blacksmith rarity
                    // threshold, then the per-item auto-salvage metric, then the no-room case, and
                    // only then the rare-find popup for rarity value 6 and above.
                    if (GM.player.blacksmith.rarityAutoSalvage >= (int)tempEquip.rarity && !isNeededForQuest)
                    {
                        // A crafted item skips the rarity threshold only while the blacksmith's
                        // ignore toggle is on, and then it is simply kept.
                        if (fromWhatFeature != Feature.blacksmith
                            || (fromWhatFeature == Feature.blacksmith && !GM.player.blacksmith.ignoreAutoSalvageForCraftingToggle))
                        {
                            GM.blacksmithMgr.SalvageItem(true, tempEquip);
                            autoSalvaged = true;
                            if (!offlineGains)
                            {
                                GM.GenerateEphPopup(GM.mainCanvas.transform, itemToGain.GetData().name + " was automatically salvaged because it was " + tempEquip.rarity.ToString(), 0f, 0f, 1.5f, 2f, itemToGain.GetData().image);
                            }
                        }
                    }
                    else if (itemMetrics.GetMetricValue(MetricType.autoSalvage) > 0f && !isNeededForQuest)
                    {
                        GM.blacksmithMgr.SalvageItem(true, tempEquip);
                        autoSalvaged = true;
                        if (!offlineGains)
                        {
                            GM.GenerateEphPopup(GM.mainCanvas.transform, itemToGain.GetData().name + " was automatically salvaged per your setting!", 0f, 0f, 1.5f, 2f, itemToGain.GetData().image);
                        }
                    }
                    else if (!GM.player.inv.HaveSpace(GM, ItemType.equipment, false, 1))
                    {
                        // With no room, owning purchase 60 salvages the item. Otherwise it is lost
                        // with a popup.
                        if (GM.player.GetPurchase(60).purchased > 0)
                        {
                            GM.blacksmithMgr.selectedEquipData = itemToGain.GetData();
                            GM.blacksmithMgr.SalvageItem(true, tempEquip);
                            if (!offlineGains)
                            {
                                GM.GenerateEphPopup(GM.mainCanvas.transform, "You had no room for " + itemToGain.GetData().name + " so it was automatically salvaged", 0f, 0f, 1.5f, 2f, itemToGain.GetData().image);
                            }
                        }
                        else
                        {
                            if (!offlineGains)
                            {
                                GM.PopUpBox("Equipment Inventory Full", "You had no room for " + itemToGain.GetData().name + " so you just dropped it!  You better make some space!", 2, Feature.inventory, "", itemToGain.GetData().image);
                            }
                        }
                        // Both no-room paths set the flag, so nothing is added to a full
                        // inventory.
                        autoSalvaged = true;
                    }
                    else if ((int)tempEquip.rarity >= 6)
                    {
                        GM.PopUpBox(DisplayConversions.FormatRarityString(tempEquip.rarity) + " Equipment Found", "You just found a " + DisplayConversions.FormatRarityString(tempEquip.rarity) + " " + itemToGain.GetData().name + "! " + RandGen.GetCongrats(), 1, Feature.inventory, "", itemToGain.GetData().image);
                    }
                }

                // Unequipped items always reach this point, because the salvage checks above are
                // skipped for them.
                if (!autoSalvaged)
                {
                    GM.player.inv.equipment.Add(tempEquip);
                    if (!offlineGains) { GM.inventoryUI.UpdateUI(ItemType.equipment, false); }

                    // These blacksmith modes list inventory equipment, so their page is redrawn to
                    // show the new item.
                    if (GM.blacksmithMgr.blacksmithMode == BlacksmithMode.Salvage || GM.blacksmithMgr.blacksmithMode == BlacksmithMode.Upgrade || GM.blacksmithMgr.blacksmithMode == BlacksmithMode.Reroll)
                    {
                        GM.blacksmithMgr.ChangeEquipPage(0);
                    }
                }

                // The full-inventory alert is set or cleared after every equipment gain, including
                // an unequip.
                if (!GM.player.inv.HaveSpace(GM, ItemType.equipment, false, 1))
                {
                    GM.overviewMgr.AddGeneralAlert(4, "Your equipment inventory is full!");
                }
                else
                {
                    GM.overviewMgr.ClearGeneralAlert(4);
                }
                break;
            case ItemType.consumable:
                ////////////////
                // consumable //
                ////////////////
                Item tempItem = new Item(itemToGain.id, itemToGain.quantity);
                // tempItem is a working copy whose quantity goes down as stacks absorb it.
                // Whatever is left at the end has no room.
                effectiveQty = itemToGain.quantity;

                if (fromWhatFeature == Feature.adventure)
                {
                    GM.player.metrics.UpdateMetric(MetricType.usablesDropped, tempItem.quantity);
                }

                // Items flagged for auto-salvage become market credits and apothecary XP instead,
                // unless they come from the apothecary or the inventory. Credits are half the
                // donate credit per unit times the bonus, so 4 units at 10 with a bonus of 1 give
                // 20. XP is a quarter of the item level per unit.
                if (itemMetrics.GetMetricValue(MetricType.autoSalvage) > 0f && fromWhatFeature != Feature.apothecary && fromWhatFeature != Feature.inventory)
                {
                    GM.player.GetResource(ResourceType.marketCredits).Gain((tempItem.quantity * (GM.apothecaryMgr.DetermineDonateCredit(itemToGain.GetData()) * .5f)) * GM.apothecaryMgr.apothecaryCreditBonus, GM);
                    if (GM.apothecaryMgr.apothecaryFeature.GainXP(tempItem.quantity * itemToGain.GetData().level * .25f, GM))
                    {
                        GM.apothecaryMgr.UpdateUpgradePoints();
                    }
                }
                else
                {
                    // With auto-deposit on, adventure drops top up existing bag stacks first,
                    // smallest first. No new bag stack is opened here, so any remainder goes to
                    // the usable list.
                    if (GM.player.inv.autoExploreBagDeposit && fromWhatFeature == Feature.adventure)
                    {
                        foreach (Item consumable in GetConsumableFromInventory(tempItem.id, true))
                        {
                            int spaceInStack = maxBagStackSize - consumable.quantity;
                            // With a cap of 99, a stack of 95 and a gain of 10, the 4 spaces are
                            // filled and 6 carry on to the next stack.
                            if (spaceInStack >= tempItem.quantity)
                            {
                                consumable.quantity = consumable.quantity + tempItem.quantity;
                                tempItem.quantity = 0;
                                break;
                            }
                            else
                            {
                                tempItem.quantity = tempItem.quantity - spaceInStack;
                                consumable.quantity = consumable.quantity + spaceInStack;
                            }
                        }
                    }
                    if (tempItem.quantity > 0)
                    {
                        // Existing usable stacks are topped up smallest first before any new stack
                        // is opened.
                        foreach (Item consumable in GetConsumableFromInventory(tempItem.id, false))
                        {
                            int spaceInStack = maxConsumeStackSize - consumable.quantity;
                            if (spaceInStack >= tempItem.quantity)
                            {
                                consumable.quantity = consumable.quantity + tempItem.quantity;
                                tempItem.quantity = 0;
                                break;
                            }
                            else
                            {
                                tempItem.quantity = tempItem.quantity - spaceInStack;
                                consumable.quantity = consumable.quantity + spaceInStack;
                            }
                        }
                        // New stacks open while free usable slots remain, each holding at most one
                        // cap. With a cap of 99 and three free slots, 250 units becomes stacks of
                        // 99, 99 and 52.
                        while (tempItem.quantity > 0 && GM.inventoryMgr.invConsumableSize - GM.player.inv.consumables.Count > 0)
                        {
                            if (tempItem.quantity <= maxConsumeStackSize)
                            {
                                Item gainCopy = new Item(tempItem.id, tempItem.quantity);
                                GM.player.inv.consumables.Add(gainCopy);
                                tempItem.quantity = 0;
                            }
                            else
                            {
                                Item gainCopy = new Item(tempItem.id, maxConsumeStackSize);
                                GM.player.inv.consumables.Add(gainCopy);
                                tempItem.quantity = tempItem.quantity - maxConsumeStackSize;
                            }
                        }

                        if (tempItem.quantity > 0)
                        {
                            // Units that still do not fit become credits and XP if purchase 73 is
                            // owned, using the same halved donate credit as auto-salvage but
                            // without the apothecary bonus. Otherwise they are discarded with a
                            // popup, which offlineGains does not silence.
                            if (GM.player.GetPurchase(73).purchased > 0)
                            {
                                double credits = tempItem.quantity * (GM.apothecaryMgr.DetermineDonateCredit(itemToGain.GetData()) * .5f);
                                GM.apothecaryMgr.AwardCredits(credits);
                                if (GM.apothecaryMgr.apothecaryFeature.GainXP(tempItem.quantity * itemToGain.GetData().level * .25f, GM))
                                {
                                    GM.apothecaryMgr.UpdateUpgradePoints();
                                }
                            }
                            else
                            {
                                GM.PopUpBox("Useable Inventory Full", "You have no space for " + itemToGain.GetData().name + " so you just yeeted it like an doofus.  Make some space!", 1, Feature.inventory, "", itemToGain.GetData().image);
                            }
                        }
                        // This item id range triggers achievement check 2200 whenever it is gained
                        // outside the auto-salvage path.
                        if (tempItem.id >= 1000 && tempItem.id <= 1007)
                        {
                            GM.cheevMgr.CheckCheevProgress(2200, 0);
                        }
                    }
                    // The consumables-full alert tracks free slots after every gain that was not
                    // auto-salvaged.
                    if (!GM.player.inv.HaveSpace(GM, ItemType.consumable, false, 1))
                    {
                        GM.overviewMgr.AddGeneralAlert(6, "Your consumables inventory is full!");
                    }
                    else
                    {
                        GM.overviewMgr.ClearGeneralAlert(6);
                    }
                    if (GM.currentTab == GM.inventoryGroup)
                    {
                        GM.inventoryUI.UpdateUI(ItemType.consumable, false);
                    }
                }
                break;

            case ItemType.material:

                ////////////////
                // material   //
                ////////////////

                Item tempMat = new Item(itemToGain.id, itemToGain.quantity);
                effectiveQty = itemToGain.quantity;
                if (fromWhatFeature == Feature.adventure)
                {
                    GM.player.metrics.UpdateMetric(MetricType.matsDropped, tempMat.quantity);
                }

                // Merges into existing stacks in inventory order, not sorted. When the gain
                // exactly equals the space, the else branch fills the stack and leaves 0. Stacks
                // visited after tempMat is empty receive 0.
                foreach (Item material in GM.player.inv.materials)
                {
                    if (material.id == tempMat.id && material.quantity < maxMatStackSize)
                    {
                        int spaceInStack = maxMatStackSize - material.quantity;
                        if (spaceInStack > tempMat.quantity)
                        {
                            material.quantity = material.quantity + tempMat.quantity;
                            tempMat.quantity = 0;
                        }
                        else
                        {
                            material.quantity = material.quantity + spaceInStack;
                            tempMat.quantity = tempMat.quantity - spaceInStack;
                        }
                    }
                }

                // Each pass opens one stack if a slot is free, at most one cap. When full, the
                // whole remainder is turned into the bazaar's selected ooze type (with purchase
                // 253) or dropped with a message. Both paths set the quantity to 0, so the loop
                // always ends.
                while (tempMat.quantity > 0)
                {
                    if (GM.player.inv.HaveSpace(GM, ItemType.material, false, 1))
                    {
                        // A free slot clears the materials-full alert.
                        GM.overviewMgr.ClearGeneralAlert(5);
                        if (tempMat.quantity <= maxMatStackSize)
                        {
                            Item gainCopy = new Item(tempMat.id, tempMat.quantity);
                            GM.player.inv.materials.Add(gainCopy);
                            tempMat.quantity = 0;
                        }
                        else
                        {
                            Item gainCopy = new Item(tempMat.id, maxMatStackSize);
                            GM.player.inv.materials.Add(gainCopy);
                            tempMat.quantity = tempMat.quantity - maxMatStackSize;
                        }
                    }
                    else
                    {
                        GM.overviewMgr.AddGeneralAlert(5, "Your materials inventory is full!");
                        if (GM.player.GetPurchase(253).purchased > 0)
                        {
                            // The ooze amount is half of DetermineOozeDisposalAmount for this
                            // material.
                            double credits = GM.bazaarMgr.DetermineOozeDisposalAmount(tempMat.GetData()) * .5f;
                            GM.player.GainResource(GM.player.bazaar.selectedOozeType, credits, GM, false, true);
                            tempMat.quantity = 0;
                        }
                        else
                        {
                            noRoomMessage = "You had no room for " + tempMat.quantity.ToString() + " of " + itemToGain.GetData().name + " so you just dropped it on the ground.  Make some space!";
                            tempMat.quantity = 0;
                        }
                    }
                }

                // The achievement check runs on every material gain, even one that was fully
                // dropped.
                GM.cheevMgr.CheckCheevProgress(2300, 0);
                if (GM.currentTab == GM.inventoryGroup)
                {
                    GM.inventoryUI.UpdateUI(ItemType.material, false);
                }
                break;
            case ItemType.special:
                ////////////////
                // special    //
                ////////////////

                Item tempSpecial = new Item(itemToGain.id, itemToGain.quantity);
                // Specials have no stack cap, and the whole gained amount counts toward the
                // metrics.
                effectiveQty = tempSpecial.quantity;

                bool specialStackable = false;
                // The gained amount goes onto the entry with this id. A new entry is added only
                // when none exists.
                foreach (Item specialItem in GM.player.inv.special)
                {
                    if (specialItem.id == tempSpecial.id)
                    {
                        specialItem.quantity = specialItem.quantity + tempSpecial.quantity;
                        specialStackable = true;
                    }
                }

                if (!specialStackable)
                {
                    GM.player.inv.special.Add(tempSpecial);
                }
                if (GM.currentTab == GM.inventoryGroup)
                {
                    GM.inventoryUI.UpdateUI(ItemType.special, false);
                }
                break;
        }

        // Gain metrics by source: apothecary and bazaar gains record nothing, and any other
        // unlisted source counts as gainOther. The step is skipped for an unequip and when
        // effectiveQty is 0.
        if (effectiveQty > 0 && !unequip)
        {
            if (fromWhatFeature == Feature.adventure)
            {
                itemMetrics.UpdateMetric(MetricType.gainCombat, effectiveQty);
            }
            else if (fromWhatFeature == Feature.blacksmith)
            {
                itemMetrics.UpdateMetric(MetricType.crafted, effectiveQty);
            }
            else if (fromWhatFeature == Feature.expedition)
            {
                itemMetrics.UpdateMetric(MetricType.gainExped, effectiveQty);
            }
            else if (fromWhatFeature == Feature.armory)
            {
                itemMetrics.UpdateMetric(MetricType.bought, effectiveQty);
            }
            else if (fromWhatFeature == Feature.library)
            {
                itemMetrics.UpdateMetric(MetricType.gainRoamer, effectiveQty);
            }
            else if (fromWhatFeature != Feature.apothecary && fromWhatFeature != Feature.bazaar)
            {
                itemMetrics.UpdateMetric(MetricType.gainOther, effectiveQty);
            }
        }
        if (noRoomMessage != null)
        {
            // The overflow message goes to the adventure log with the "nope" icon for 2 seconds.
            GM.adventureMgr.ExploreMessage(noRoomMessage, Resources.Load<Sprite>("Icons/UI/nope"), 2f);
        }
    }

    /// <summary>
    /// Picks an adventure bag item for automatic use. A specific effect type returns a random ready
    /// item with that effect, or null if there is none. random builds a ready list, optionally
    /// without healing, cure and resurrect items, and returns the first shuffled candidate judged
    /// useful now. Items with useCooldown above 0 never qualify.
    /// </summary>
    public Item GetBagItem(CombatEffectType itemType, int targetsRequired = 0, bool ignoreHealingItemsOnRandom = true)
    {
        List<Item> candidates = new List<Item>();
        if (itemType == CombatEffectType.random)
        {
            foreach (Item item in GM.player.inv.advBag)
            {
                // Only items whose cooldown has run out can be picked.
                if (!(item.useCooldown > 0))
                {
                    // allow no healing if that setting is on
                    if (!ignoreHealingItemsOnRandom)
                    {
                        candidates.Add(item);
                    }

                    // otherwise only allow "non-healing"
                    else
                    {
                        if (!item.GetData().IsHealing() && !item.GetData().IsCureStatus() && !item.GetData().IsResurrect())
                        {
                            candidates.Add(item);
                        }
                    }
                }
            }
        }
        else
        {
            foreach (Item item in GM.player.inv.advBag)
            {
                // Only the first combat effect's target count is compared. For example,
                // targetsRequired 3 excludes an item whose first effect hits 2.
                if (!(item.useCooldown > 0) && item.GetData().HasEffect(itemType) && item.GetData().combatEffects[0].targets >= targetsRequired)
                {
                    candidates.Add(item);
                }
            }

            if (candidates.Count > 0)
            {
                return CustomFunctions.GetRandomItemInList<Item>(candidates);
            }
        }

        // Shuffling means that equally useful items are picked at random instead of in bag order.
        candidates.Shuffle();

        foreach (Item item in candidates)
        {
            // skill cooldown only allowed on parties
            if (item.GetData().HasEffect(CombatEffectType.skillCooldown))
            {
                // A skill cooldown item qualifies only if some hero in the adventure party who is
                // neither dead nor fled needs a skill cooldown.
                foreach (Hero hero in GM.adventureMgr.adventureParty.heroes)
                {
                    if (hero.status != CombatStatus.dead && hero.status != CombatStatus.fled && hero.NeedsSkillCooldown())
                    {
                        return item;
                    }
                }
            }

            // pick any damage items
            if (item.GetData().HasEffect(CombatEffectType.damage))
            {
                // Damage, delay and bomb items always qualify once they are candidates.
                return item;
            }

            // pick any items with cooldown delay
            if (item.GetData().HasEffect(CombatEffectType.delay))
            {
                return item;
            }

            // delayed bombs would work here
            if (item.GetData().HasEffect(CombatEffectType.bomb))
            {
                return item;
            }

            if (item.GetData().HasEffect(CombatEffectType.buff))
            {
                // A local-scope buff always qualifies. Otherwise each effect checks whether its
                // buff is already present on allies or enemies, passing the item source and 5f,
                // and qualifies if it is missing.
                if (item.GetData().itemUseScope == ItemUseScope.local)
                {
                    return item;
                }
                foreach (CombatEffect effect in item.GetData().combatEffects)
                {
                    if (effect.effectTargetType == TargetType.ally)
                    {
                        if (!GM.player.CheckCurrentBuffExists(effect.buff.buff, true, EffectSource.item, 5f))
                        {
                            return item;
                        }
                    }
                    else
                    {
                        if (!GM.player.CheckCurrentBuffExists(effect.buff.buff, false, EffectSource.item, 5f))
                        {
                            return item;
                        }
                    }
                }
            }

            // pick any items with status effects against you, not others
            if (item.GetData().HasEffect(CombatEffectType.inflictStatus))
            {
                foreach (CombatEffect effect in item.GetData().combatEffects)
                {
                    if (effect.effectTargetType == TargetType.ally)
                    {
                        // An ally-targeted status item qualifies when any explore party member, or
                        // else anyone combat reports, lacks that status. Status effects aimed
                        // elsewhere never make an item qualify.
                        if (exploreParty.HowManyDoNotHaveStatusEffect(effect.statusEffect.statusEffect) > 0)
                        {
                            return item;
                        }
                        if (GM.combat.HowManyDoNotHaveStatusEffect(effect.statusEffect.statusEffect) > 0)
                        {
                            return item;
                        }
                    }
                }
            }
        }

        // Null when nothing qualifies, including a specific type with no ready match.
        return null;
    }

    /// <summary>
    /// Returns a new list of the same-id stacks from the bag or the usable list, smallest quantity
    /// first. The list is new, but its items are the live stacks, so callers change the inventory
    /// by editing their quantities.
    /// </summary>
    public List<Item> GetConsumableFromInventory(int itemID, bool adventureBag = false)
    {
        List<Item> matchingItems = new List<Item>();
        if (adventureBag)
        {
            matchingItems = GM.player.inv.advBag.Where(x => x.id == itemID).ToList<Item>();
        }
        else
        {
            matchingItems = GM.player.inv.consumables.Where(x => x.id == itemID).ToList<Item>();
        }

        if (matchingItems.Count > 1)
        {
            matchingItems.Sort(delegate (Item x, Item y) { return x.quantity.CompareTo(y.quantity); });
        }

        return matchingItems;
    }

    /// <summary>
    /// Same-id stacks still below the cap for their list, in inventory order. The consolidate
    /// methods sum and refill these.
    /// </summary>
    public List<Item> GetConsumableNotMaxedStackFromInventory(int itemID, bool adventureBag)
    {
        List<Item> notMaxItems = new List<Item>();
        if (adventureBag)
        {
            notMaxItems = GM.player.inv.advBag.Where(x => x.id == itemID).Where(x => x.quantity < maxBagStackSize).ToList<Item>();
        }
        else
        {
            notMaxItems = GM.player.inv.consumables.Where(x => x.id == itemID).Where(x => x.quantity < maxConsumeStackSize).ToList<Item>();
        }

        return notMaxItems;
    }

    /// <summary>
    /// Returns the unlocked match of the lowest rarity at or above minRarity, or null. The search
    /// starts at Rarity.awesome and uses &lt;=, so among equal rarities the last one in inventory
    /// order wins.
    /// </summary>
    public Equipment GetEquipmentFromInventory(int itemID, Rarity minRarity)
    {

        Equipment[] matchingItems = GM.player.inv.equipment.Where(x => x.id == itemID).Where(y => y.rarity >= minRarity).ToArray<Equipment>();  // this one can pull equipped items
        Rarity lowestRarity = Rarity.awesome;
        Equipment equipment = null;

        foreach (Equipment matchingItem in matchingItems)
        {
            // current problem is it can return locked items.  this shuts that down
            if (matchingItem.locked == false)
            {
                if (matchingItem.rarity <= lowestRarity)
                {
                    equipment = matchingItem;
                    lowestRarity = matchingItem.rarity;
                }
            }
        }
        return equipment;
    }

    /// <summary>
    /// Counts matching pieces at or above minRarity, including locked ones, unlike
    /// GetEquipmentFromInventory.
    /// </summary>
    public int GetEquipmentCountFromInventory(int id, Rarity minRarity)
    {
        Item[] matchingItems = GM.player.inv.equipment.Where(x => x.id == id).Where(y => y.rarity >= minRarity).ToArray<Equipment>();
        return matchingItems.Length;
    }

    /// <summary>
    /// Sums the quantities of every matching stack. For consumables, includeBag adds the bag stacks
    /// and onlyBag skips the usable list, so onlyBag counts only when includeBag is also true.
    /// Materials ignore both flags, and other types return 0.
    /// </summary>
    public int GetItemCountFromInventory(int id, ItemType type, bool includeBag = false, bool onlyBag = false)
    {
        int quantity = 0;
        switch (type)
        {
            case ItemType.consumable:
                if (!onlyBag)
                {
                    foreach (Item item in GM.player.inv.consumables)
                    {
                        if (item.id == id)
                        {
                            quantity += item.quantity;
                        }
                    }
                }
                if (includeBag)
                {
                    foreach (Item item in GM.player.inv.advBag)
                    {
                        if (item.id == id)
                        {
                            quantity += item.quantity;
                        }
                    }
                }
                break;
            case ItemType.material:
                foreach (Item item in GM.player.inv.materials)
                {
                    if (item.id == id)
                    {
                        quantity += item.quantity;
                    }
                }
                break;
        }
        return quantity;
    }

    /// <summary>
    /// Only typeID 1 is handled. It sums ids 1000 to 1007 across the bag, the usable list and
    /// apothecary storage, and any other typeID returns 0.
    /// </summary>
    public int GetItemTypeCount(int typeID)
    {
        int total = 0;
        if (typeID == 1)
        {
            foreach (Item item in GM.player.inv.advBag)
            {
                if (item.id >= 1000 && item.id <= 1007)
                {
                    total += item.quantity;
                }
            }
            foreach (Item item in GM.player.inv.consumables)
            {
                if (item.id >= 1000 && item.id <= 1007)
                {
                    total += item.quantity;
                }
            }
            foreach (ItemStock item in GM.player.apothecary.storage)
            {
                if (item.itemID >= 1000 && item.itemID <= 1007)
                {
                    total += item.quantity;
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Sorted ascending and then reversed, so the largest stack comes first. With a single stack
    /// both steps change nothing.
    /// </summary>
    public List<Item> GetMaterialFromInventory(int itemID)
    {
        List<Item> matchingItems = new List<Item>();
        matchingItems = GM.player.inv.materials.Where(x => x.id == itemID).ToList<Item>();
        if (matchingItems.Count > 1)
        {
            matchingItems.Sort(delegate (Item x, Item y) { return x.quantity.CompareTo(y.quantity); });
        }
        matchingItems.Reverse();

        return matchingItems;
    }

    /// <summary>
    /// Material stacks with this id that are below maxMatStackSize, in inventory order, for
    /// ConsolidateMatStacks.
    /// </summary>
    public List<Item> GetMaterialNotMaxedStack(int itemID)
    {
        List<Item> notMaxItems = new List<Item>();
        notMaxItems = GM.player.inv.materials.Where(x => x.id == itemID).Where(x => x.quantity < maxMatStackSize).ToList<Item>();
        return notMaxItems;
    }

    /// <summary>
    /// Turns consumeMoveValue into a unit count for a stack. For 30 units: step 1 gives 1, 10 gives
    /// 10, 25 gives ceil(30/4)=8, 50 gives ceil(30/2)=15, and 100 falls to the default and gives
    /// 30. Step 1 returns 1 even for an empty stack, so callers cap the result by the real
    /// quantity.
    /// </summary>
    public int GetMoveAmountDesired(int itemQuantity)
    {
        // Capping first means that a move from the usable list, whose stacks can be larger, never
        // exceeds one bag stack.
        if (itemQuantity > maxBagStackSize)
        {
            itemQuantity = maxBagStackSize;
        }

        switch (consumeMoveValue)
        {
            case 1:
                return 1;
            case 10:
                if (itemQuantity >= 10)
                {
                    return 10;
                }
                else
                {
                    return itemQuantity;
                }
            case 25:
                return Mathf.CeilToInt(itemQuantity / 4f);
            case 50:
                return Mathf.CeilToInt(itemQuantity / 2f);
            default:
                return itemQuantity;
        }
    }

    /// <summary>
    /// Random pick from ItemDB.craftOnlyEquips, so each id is equally likely.
    /// </summary>
    public ItemData GetRandomCraftOnlyItemData()
    {
        int itemID = CustomFunctions.GetRandomItemInList<int>(ItemDB.craftOnlyEquips);
        return ItemDB.GetItemData(itemID);
    }

    /// <summary>
    /// The ceiling is raised to at least 1.1. If no usable item falls in range, each retry raises
    /// the ceiling by one and halves the floor. After the eleventh failed retry, item 1000 is
    /// returned.
    /// </summary>
    public ItemData GetRandomConsumable(double levelCeiling, double levelFloor = .001)
    {
        if (levelCeiling < 1.1)
        {
            levelCeiling = 1.1;
        }
        List<int> itemList = ItemDB.GetUsableItemList(levelFloor, levelCeiling);
        int count = 0;

        while (itemList.Count == 0)
        {
            levelCeiling += 1;
            levelFloor /= 2;
            itemList = ItemDB.GetUsableItemList(levelFloor, levelCeiling);
            count++;
            if (count > 10) { return ItemDB.GetItemData(1000); }
        }

        return ItemDB.GetItemData(CustomFunctions.GetRandomItemInList<int>(itemList));
    }

    /// <summary>
    /// Each pick is independent, so the returned ids can repeat.
    /// </summary>
    public List<int> GetRandomConsumablesToSell(int howMany, int levelCeiling, int levelFloor = 1)
    {
        List<int> itemList = new List<int>();
        for (int i=0; i < howMany; i++)
        {
            itemList.Add(GetRandomConsumable(levelCeiling, levelFloor).id);
        }
        return itemList;
    }

    /// <summary>
    /// The level is shifted by a random amount in -0.66..0.34, and half of range is used on each
    /// side. Level 10 with range 2 searches about 9 to 11, with the low end at least 1. Retries
    /// widen both ends by 0.2 each pass until some id is found.
    /// </summary>
    public ItemData GetRandomEquipment(double level, double range = 2)
    {
        //+/- a little randomness in the level
        level += CustomFunctions.GetRandomNumber(-.66, .34);
        //adjust range to 1/2 since we are doubling it below
        range /= 2;
        double levelRangeLow = level - range;
        if (levelRangeLow < 1) { levelRangeLow = 1; }
        bool inRange = false;
        List<int> equipmentIDs = ItemDB.GetEquipIdList(levelRangeLow, level + range, false, true, false, false);

        if (equipmentIDs.Count == 0) { inRange = false; } else { inRange = true; }

        while (!inRange)
        {
            range += .2;
            equipmentIDs = ItemDB.GetEquipIdList(levelRangeLow - range, level + range, false, true, false, false);
            if (equipmentIDs.Count == 0) { inRange = false; } else { inRange = true; }
        }

        return ItemDB.GetItemData(CustomFunctions.GetRandomItemInList<int>(equipmentIDs));
    }

    public ItemData GetRandomMaterial(double levelLow, double levelHigh, double qualBonus)
    {
        // determine quality first, the higher, the more chance to pull a "rare"
        bool mythical = false;
        bool epic = false;
        bool rare = false;
        // Three independent rolls scaled by qualBonus set the flags. With qualBonus 1 the chances
        // are 1%, 10% and 50%, and with 2 they double. More than one flag can be set at once.
        if (CustomFunctions.GetRandomNumber(0d, 1d) < (.01 * qualBonus))
        {
            mythical = true;
        }
        if (CustomFunctions.GetRandomNumber(0d, 1d) < (.1 * qualBonus))
        {
            epic = true;
        }
        if (CustomFunctions.GetRandomNumber(0d, 1d) < (.5 * qualBonus))
        {
            rare = true;
        }

        // this filters by rarity now with the bools
        List<int> itemList = ItemDB.GetMaterialList(levelLow, levelHigh, false, rare, epic, mythical, true, false);

        // Widens the level range by one on each side until the rarity-filtered list has an entry.
        // The flags are kept as rolled.
        while (itemList.Count == 0)
        {
            levelHigh += 1;
            levelLow -= 1;
            itemList = ItemDB.GetMaterialList(levelLow, levelHigh, false, rare, epic, mythical, true, false);
        }


        ItemData randomLoot = ItemDB.GetItemData(CustomFunctions.GetRandomItemInList<int>(itemList));

        // just ot be sure we don't get back lookilloo's revenge, which should be non-droppable
        for (int i = 0; i < 20; i++)
        {
            // Redraws up to 20 times while the drawn id is not positive. After that the last draw
            // is returned as it is.
            if (randomLoot.id > 0)
            {
                break;
            }

            randomLoot = ItemDB.GetItemData(CustomFunctions.GetRandomItemInList<int>(itemList));
        }


        return randomLoot;
    }

    public List<int> GetRandomMaterialsToSell(int howMany, int levelCeiling, int levelFloor, double qualBonus)
    {
        List<int> itemList = new List<int>();
        for (int i = 0; i < howMany; i++)
        {
            // levelFloor and levelCeiling go in as GetRandomMaterial's low and high. Picks are
            // independent, so ids can repeat.
            itemList.Add(GetRandomMaterial(levelFloor, levelCeiling, qualBonus).id);
        }
        return itemList;
    }

    public Item GetSpecificItemFromBag(int itemID)
    {
        // First bag stack with this id, or null.
        return GM.player.inv.advBag.Find(item => item.id == itemID);
    }

    /// <summary>
    /// First stack with this id in the list for the given type, or null for a missing id or any
    /// other type.
    /// </summary>
    public Item GetSpecificItemFromInventory(int itemID, ItemType itemType)
    {
        switch (itemType)
        {
            case ItemType.equipment:
                return GM.player.inv.equipment.Find(item => item.id == itemID);
            case ItemType.consumable:
                return GM.player.inv.consumables.Find(item => item.id == itemID);
            case ItemType.material:
                return GM.player.inv.materials.Find(item => item.id == itemID);
            case ItemType.special:
                return GM.player.inv.special.Find(item => item.id == itemID);
        }
        return null;
    }

    public void HideRelicPanel()
    {
        CustomFunctions.HideObject(relicOverlay.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        ResetCompareStats();
    }

    /// <summary>
    /// Moves up to the selected step's amount from a bag stack into the usable list. It fills
    /// same-id usable stacks smallest first, opens at most one new stack if a slot is free, and
    /// reports what is left. The bag stack is edited in place, and VerifyItemRemoval drops it if it
    /// reached zero.
    /// </summary>
    public void MoveItemFromBagToInventory(Item itemToMoveToInventory)
    {
        if (itemToMoveToInventory == null) { return; }
        // An id of 0 marks an empty slot, so there is nothing to move.
        if (itemToMoveToInventory.id == 0) { return; }

        // Moves are blocked on dungeon, infinity or tunnel maps only while inMap is also true.
        // Trial maps are not blocked.
        if (GM.adventureMgr.curMap != null && GM.adventureMgr.inMap == true)
        {
            if (GM.adventureMgr.curMap.mapType == MapType.dungeon || GM.adventureMgr.curMap.mapType == MapType.infinity || (GM.adventureMgr.curMap.mapType == MapType.tunnel)) 
            { 
                GM.PopUpBox("Cannot Move Item", "You cannot move items to or from the adventure bag while in a dungeon, tunnel, or infinity portal!  " + RandGen.GetRejection(), 3, Feature.inventory, "Icons/UI/exclamation"); 
                return; 
            }
        }

        int move = GetMoveAmountDesired(itemToMoveToInventory.quantity);
        if (itemToMoveToInventory.quantity < move)
        {
            move = itemToMoveToInventory.quantity;
        }

        foreach (Item consumable in GetConsumableFromInventory(itemToMoveToInventory.id, false))
        {
            int spaceInStack = maxConsumeStackSize - consumable.quantity;
            // With a cap of 99, a usable stack of 95 and a move of 10, 4 go in and 6 carry on to
            // the next stack.
            if (spaceInStack >= move)
            {
                consumable.quantity = consumable.quantity + move;
                itemToMoveToInventory.quantity = itemToMoveToInventory.quantity - move;
                move = 0;
                break;
            }
            else
            {
                move = move - spaceInStack;
                consumable.quantity = consumable.quantity + spaceInStack;
                itemToMoveToInventory.quantity = itemToMoveToInventory.quantity - spaceInStack;
            }

            // replace cooldown with the newest item being moved - might be something else but for now...
            if (consumable.useCooldown > itemToMoveToInventory.useCooldown)
            {
                // The receiving stack keeps whichever of the two cooldowns is lower.
                consumable.useCooldown = itemToMoveToInventory.useCooldown;
            }
        }

        if (move > 0)
        {
            // Only one new stack is opened per call. Anything that still remains stays in the bag.
            if (GM.player.inv.HaveSpace(GM, ItemType.consumable, false, 1))
            {
                Item moveCopy = new Item(itemToMoveToInventory.id, move);
                GM.player.inv.consumables.Add(moveCopy);
                moveCopy.useCooldown = itemToMoveToInventory.useCooldown;
                itemToMoveToInventory.quantity = itemToMoveToInventory.quantity - move;
                move = 0;
            }
        }

        if (move > 0)
        {
            // Reports the whole quantity still in the bag stack, not only the unmoved part of this
            // step.
            move = itemToMoveToInventory.quantity;
            GM.PopUpBox("Useable Inventory Full", "You did not have enough room in your inventory to hold all of those " + itemToMoveToInventory.GetData().name + " - " + move + " are still in the explore bag!", 3, Feature.inventory, "Icons/UI/exclamation");
        }

        VerifyItemRemoval();
        GM.inventoryUI.UpdateUI(ItemType.consumable, true);
        GM.inventoryUI.UpdateUI(ItemType.consumable, false);
    }

    // moves tons from the real inventory to the bag if there is room and availability
    public void MoveItemToExploreBag(Item itemToMoveToBag)
    {
        // Moves up to the step amount from a usable stack into the adventure bag, filling same-id
        // bag stacks smallest first. The restricted map types block this whenever curMap is set,
        // unlike the reverse move, which also needs inMap.
        if (GM.adventureMgr.curMap != null)
        {
            if (GM.adventureMgr.curMap.mapType == MapType.dungeon || GM.adventureMgr.curMap.mapType == MapType.tunnel || GM.adventureMgr.curMap.mapType == MapType.infinity)
            {
                GM.PopUpBox("Cannot Move Item", "You cannot move items to or from the adventure bag while in a dungeon, tunnel, or an infinity portal!  " + RandGen.GetRejection(), 3, Feature.inventory, "Icons/UI/exclamation");
                return;
            }
        }

        // reduce if there is not enough inventory
        int move = GetMoveAmountDesired(itemToMoveToBag.quantity);
        if (itemToMoveToBag.quantity < move)
        {
            move = itemToMoveToBag.quantity;
        }

        List<Item> adventureItems = GetConsumableFromInventory(itemToMoveToBag.id, true);
        // addSpace records whether any existing bag stack took units. Once it is true no new bag
        // stack opens, so a move that only partly fits leaves the rest in the usable stack.
        bool addSpace = false;
        if (adventureItems.Count > 0)
        {
            foreach (Item adventureItem in adventureItems)
            {
                int spaceInStack = maxBagStackSize - adventureItem.quantity;
                if (spaceInStack >= move)
                {
                    addSpace = true;
                    adventureItem.quantity = adventureItem.quantity + move;
                    itemToMoveToBag.quantity = itemToMoveToBag.quantity - move;
                    move = 0;
                    break;
                }
                else
                {
                    if (spaceInStack > 0)
                    {
                        addSpace = true;
                    }
                    move = move - spaceInStack;
                    adventureItem.quantity = adventureItem.quantity + spaceInStack;
                    itemToMoveToBag.quantity = itemToMoveToBag.quantity - spaceInStack;
                }
            }
        }

        if (!addSpace && GM.player.inv.HaveSpace(GM, ItemType.consumable, true, 1))
        {
            // The new bag stack copies the source cooldown and holds at most one cap.
            if (move <= maxBagStackSize)
            {
                Item moveCopy = new Item(itemToMoveToBag.id, move);
                GM.player.inv.advBag.Add(moveCopy);
                moveCopy.useCooldown = itemToMoveToBag.useCooldown;
                itemToMoveToBag.quantity = itemToMoveToBag.quantity - move;
                move = 0;
            }
            else
            {
                Item moveCopy = new Item(itemToMoveToBag.id, maxBagStackSize);
                GM.player.inv.advBag.Add(moveCopy);
                moveCopy.useCooldown = itemToMoveToBag.useCooldown;
                move = move - maxBagStackSize;
                itemToMoveToBag.quantity = itemToMoveToBag.quantity - maxBagStackSize;
            }
        }

        // Warns only when the bag has no free slot and units remain unmoved.
        if (!GM.player.inv.HaveSpace(GM, ItemType.consumable, true, 1) && move > 0)
        {
            GM.PopUpBox("Adventure Bag Full", move + " of those would not fit into the bag and will remain in your inventory.  " + RandGen.GetRejection(), 1, Feature.inventory, "Icons/UI/exclamation");
        }

        VerifyItemRemoval();

        // Moving units out may have emptied a usable slot, so the full alert is cleared when there
        // is room.
        if (GM.player.inv.HaveSpace(GM, ItemType.consumable, false, 1))
        {
            GM.overviewMgr.ClearGeneralAlert(6);
        }

        GM.inventoryUI.UpdateUI(ItemType.consumable, true);
        GM.inventoryUI.UpdateUI(ItemType.consumable, false);
    }

    public void ReclaimUnusedBattleItems()
    {
        // Each hero in the adventure party returns its own unused battle item.
        Party party = GM.heroMgr.GetParty(Activities.adventure);
        foreach (Hero hero in party.heroes)
        {
            hero.ReclaimUnusedBattleItem(GM);
        }
    }

    /// <summary>
    /// Removes the given object from its type's list and redraws that list. Equipment is removed by
    /// its converted Equipment value. When a used-up bag stack is removed with auto-refill on, the
    /// first same-id usable stack is sent through MoveItemToExploreBag, which applies the move step
    /// and the map restrictions.
    /// </summary>
    public void RemoveItem(Item item, bool exploreBag = false, bool consumed = false)
    {
        switch (item.GetData().type)
        {
            case ItemType.equipment:
                GM.player.inv.equipment.Remove(item.ConvertToEquipment());
                GM.inventoryUI.UpdateUI(ItemType.equipment, false);
                break;
            case ItemType.consumable:
                if (exploreBag)
                {
                    GM.player.inv.advBag.Remove(item);
                    if (GM.player.inv.exploreBagAutoRefill)
                    {
                        if (consumed)
                        {
                            Item itemReplacement = GetSpecificItemFromInventory(item.id, ItemType.consumable);
                            if (itemReplacement != null)
                            {
                                MoveItemToExploreBag(itemReplacement);
                            }
                        }
                    }
                }
                else
                {
                    GM.player.inv.consumables.Remove(item);
                }
                GM.inventoryUI.UpdateUI(ItemType.consumable, false);
                GM.inventoryUI.UpdateUI(ItemType.consumable, true);
                break;
            case ItemType.material:
                GM.player.inv.materials.Remove(item);
                GM.inventoryUI.UpdateUI(ItemType.material, false);
                break;
            case ItemType.special:
                GM.player.inv.special.Remove(item);
                GM.inventoryUI.UpdateUI(ItemType.special, false);
                break;
        }
    }

    // blank out slots to show current equip stats
    public void ResetCompareStats()
    {
        // Restores the stat panel to the selected hero's current values. It empties both compare
        // slots, fills every current field, blanks every new and adjust field and resets their
        // colours, and rebuilds the property tooltip. ShowCompareStats overwrites these fields, so
        // this must run before a new comparison and after one ends.
        currentCompareEquipSlot.ClearSlot();
        checkCompareEquipSlot.ClearSlot();
        currentCompareEquip = null;
        checkCompareEquipPropertiesText.text = "";
        currentCompareEquipPropertiesText.text = "";

        // Icons load from Resources by the stat and element names, so the sprite file names must
        // match those values.
        equipHeroDamageStat.sprite = Resources.Load<Sprite>("Icons/Stats/" + selectedHero.currentClassData.damageStat);
        equipHeroElement.sprite = Resources.Load<Sprite>("Icons/Elements/" + selectedHero.attackElement.ToString());
        equipHeroDamageType.sprite = CustomFunctions.GetDamageTypeIcon(selectedHero.damageType);
        equipHeroDamageType.name = selectedHero.damageType + "Damage";
        equipHeroElement.name = selectedHero.attackElement.ToString();

        curDamage.text = DisplayConversions.FormatDamage(selectedHero.damage, selectedHero.damageVariance);
        curBlock.text = DisplayConversions.FormatDamage(selectedHero.block, selectedHero.blockVariance);
        curHP.text = selectedHero.GetStat(Stats.maxHP).calculatedValue.ToString("n0");
        curAtk.text = selectedHero.GetStat(Stats.strength).calculatedValue.ToString("n0");
        curDef.text = selectedHero.GetStat(Stats.toughness).calculatedValue.ToString("n0");
        curInt.text = selectedHero.GetStat(Stats.intelligence).calculatedValue.ToString("n0");
        curSpt.text = selectedHero.GetStat(Stats.spirit).calculatedValue.ToString("n0");
        curAgi.text = selectedHero.GetStat(Stats.agility).calculatedValue.ToString("n0");
        curApt.text = selectedHero.GetStat(Stats.aptitude).calculatedValue.ToString("n0");
        curPer.text = selectedHero.GetStat(Stats.perception).calculatedValue.ToString("n0");
        curLuck.text = selectedHero.GetStat(Stats.luck).calculatedValue.ToString("n0");
        curMul.text = selectedHero.GetStat(Stats.mulletude).calculatedValue.ToString("n0");

        attackSpeedText.text = selectedHero.attackDelay.ToString("n2") + "s";
        if (selectedHero.currentBattleStance == 4)
        {
            // Battle stance 4 shows dodge multiplied by 5. ShowCompareStats uses the same factor,
            // so the two columns agree.
            curDodge.text = DisplayConversions.Percentage(selectedHero.dodgeChance * 5f, 1);
        }
        else
        {
            curDodge.text = DisplayConversions.Percentage(selectedHero.dodgeChance, 1);
        }
        curCrit.text = DisplayConversions.Percentage(selectedHero.critChance, 1);
        curCanx.text = DisplayConversions.Percentage(selectedHero.canxChance, 1);
        curSplash.text = DisplayConversions.Percentage(selectedHero.splashChance, 1);
        curRez.text = selectedHero.CalcRezTime(GM, selectedHero).ToString("n1") + "s";
        curDeflect.text = DisplayConversions.Percentage(selectedHero.deflectChance, 1);

        attacksText.text = selectedHero.attacks.ToString();

        // A target count of 7 or more shows as "All".
        if (selectedHero.attackTargets >= 7) { targetsText.text = "All"; } else { targetsText.text = selectedHero.attackTargets.ToString(); }

        newDamage.text = "";
        newSplash.text = "";
        newBlock.text = "";
        newDeflect.text = "";
        newCanx.text = "";
        newCrit.text = "";
        newDodge.text = "";
        newRez.text = "";
        newTarget.text = "";
        newHP.text = "";
        newAtk.text = "";
        newDef.text = "";
        newInt.text = "";
        newSpt.text = "";
        newAgi.text = "";
        newPer.text = "";
        newApt.text = "";
        newLuck.text = "";
        newMul.text = "";
        // Two target chances are shown, the second from CalcTargetChance with the true flag.
        curTarget.text = DisplayConversions.Percentage(selectedHero.CalcTargetChance(GM), 0) + " | " + DisplayConversions.Percentage(selectedHero.CalcTargetChance(GM, true), 0);

        float resistance = selectedHero.GetElementalAffinity(Element.air).GetEffectiveValue();
        airValue.text = DisplayConversions.FormatResistanceValue(resistance);
        airAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.awesome).GetEffectiveValue();
        awesomeValue.text = DisplayConversions.FormatResistanceValue(resistance);
        awesomeAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.earth).GetEffectiveValue();
        earthValue.text = DisplayConversions.FormatResistanceValue(resistance);
        earthAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.fire).GetEffectiveValue();
        fireValue.text = DisplayConversions.FormatResistanceValue(resistance);
        fireAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.holy).GetEffectiveValue();
        holyValue.text = DisplayConversions.FormatResistanceValue(resistance);
        holyAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.lightning).GetEffectiveValue();
        lightningValue.text = DisplayConversions.FormatResistanceValue(resistance);
        lightningAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.pizza).GetEffectiveValue();
        pizzaValue.text = DisplayConversions.FormatResistanceValue(resistance);
        pizzaAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.stupid).GetEffectiveValue();
        stupidValue.text = DisplayConversions.FormatResistanceValue(resistance);
        stupidAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.@void).GetEffectiveValue();
        voidValue.text = DisplayConversions.FormatResistanceValue(resistance);
        voidAdjust.text = "";

        resistance = selectedHero.GetElementalAffinity(Element.water).GetEffectiveValue();
        waterValue.text = DisplayConversions.FormatResistanceValue(resistance);
        waterAdjust.text = "";

        // Colours go back to white because the compare methods leave green or red behind.
        attackElementLabel.color = Color.white;
        airAdjust.color = Color.white;
        awesomeAdjust.color = Color.white;
        earthAdjust.color = Color.white;
        fireAdjust.color = Color.white;
        holyAdjust.color = Color.white;
        lightningAdjust.color = Color.white;
        pizzaAdjust.color = Color.white;
        stupidAdjust.color = Color.white;
        voidAdjust.color = Color.white;
        waterAdjust.color = Color.white;
        newDamage.color = Color.white;
        newBlock.color = Color.white;
        newHP.color = Color.white;
        newAtk.color = Color.white;
        newDef.color = Color.white;
        newInt.color = Color.white;
        newSpt.color = Color.white;
        newAgi.color = Color.white;
        newPer.color = Color.white;
        newApt.color = Color.white;
        newLuck.color = Color.white;
        newMul.color = Color.white;

        string tips = "";
        foreach (SpecialProperty property in selectedHero.propertyPool)
        {
            tips += property.GenerateTipString() + "\n";
        }
        // An empty string means the hero has no properties, so the tooltip says "No properties".
        if (tips == "")
        {
            GM.tooltipPopup.tooltips[$"{propertyTipImage.name}"] = "No properties";
        }
        else
        {
            GM.tooltipPopup.tooltips[$"{propertyTipImage.name}"] = tips;
        }
    }

    /// <summary>
    /// Chooses the number format by size. For example, -250 gives "-250", -3.456 gives "-3.5",
    /// 0.0456 gives "+0.05", 4.2 gives "+4.2", 1500 gives "+1,500" and 2,500,000 uses Exponent.
    /// Zero clears the text and leaves its colour. A positive value is green with a plus sign and a
    /// negative one is red.
    /// </summary>
    public void SetCompareText(double diff, TMP_Text text)
    {
        string stat;
        if (diff < -100000)
        {
            stat = DisplayConversions.Exponent(diff);
        }
        else if (diff < -10d)
        {
            stat = diff.ToString("n0");
        }
        else if (diff < -.1d)
        {
            stat = diff.ToString("n1");
        }
        else if (diff < .1d)
        {
            stat = diff.ToString("n2");
        }
        else if (diff < 10d)
        {
            stat = diff.ToString("n1");
        }
        else if (diff < 1000000)
        {
            stat = diff.ToString("n0");
        }
        else
        {
            stat = DisplayConversions.Exponent(diff);
        }

        if (diff == 0)
        {
            text.text = "";
        }
        else if (diff > 0)
        {
            text.color = Color.green;
            text.text = "+" + stat;
        }
        else
        {
            text.color = Color.red;
            text.text = stat;
        }
    }

    /// <summary>
    /// Clicking the active filter clears it to none, and any other click selects that slot. The
    /// page goes back to 0 because the filtered list can be shorter. An unknown string leaves the
    /// filter unchanged but still resets the page and redraws.
    /// </summary>
    public void SetFilter(string slot)
    {
        switch (slot)
        {
            case "weapon":
                if (currentFilter == EquipSlot.weapon)
                {
                    currentFilter = EquipSlot.none;
                }
                else
                {
                    currentFilter = EquipSlot.weapon;
                }
                SetFilterButtonColors(filterWeapon);
                break;
            case "shield":
                if (currentFilter == EquipSlot.shield)
                {
                    currentFilter = EquipSlot.none;
                }
                else
                {
                    currentFilter = EquipSlot.shield;
                }
                SetFilterButtonColors(filterShield);
                break;
            case "head":
                if (currentFilter == EquipSlot.head)
                {
                    currentFilter = EquipSlot.none;
                }
                else
                {
                    currentFilter = EquipSlot.head;
                }
                SetFilterButtonColors(filterHead);
                break;
            case "chest":
                if (currentFilter == EquipSlot.chest)
                {
                    currentFilter = EquipSlot.none;
                }
                else
                {
                    currentFilter = EquipSlot.chest;
                }
                SetFilterButtonColors(filterChest);
                break;
            case "legs":
                if (currentFilter == EquipSlot.legs)
                {
                    currentFilter = EquipSlot.none;
                }
                else
                {
                    currentFilter = EquipSlot.legs;
                }
                SetFilterButtonColors(filterLegs);
                break;
            case "feet":
                if (currentFilter == EquipSlot.feet)
                {
                    currentFilter = EquipSlot.none;
                }
                else
                {
                    currentFilter = EquipSlot.feet;
                }
                SetFilterButtonColors(filterFeet);
                break;
            case "accessory":
                if (currentFilter == EquipSlot.accessory)
                {
                    currentFilter = EquipSlot.none;
                }
                else
                {
                    currentFilter = EquipSlot.accessory;
                }
                SetFilterButtonColors(filterAcc);
                break;
        }
        currentEquipPage = 0;
        GM.inventoryUI.UpdateUI(ItemType.equipment, false);
    }

    /// <summary>
    /// Uses the image's colour as the toggle state. A green button turns white. Otherwise all seven
    /// turn white and the clicked one turns green. This matches SetFilter only while the colours
    /// and currentFilter start in step.
    /// </summary>
    public void SetFilterButtonColors(Image filterImage)
    {
        if (filterImage.color == Color.green)
        {
            filterImage.color = Color.white;
        }
        else
        {
            filterAcc.color = Color.white;
            filterChest.color = Color.white;
            filterFeet.color = Color.white;
            filterHead.color = Color.white;
            filterLegs.color = Color.white;
            filterShield.color = Color.white;
            filterWeapon.color = Color.white;
            filterImage.color = Color.green;
        }
    }

    /// <summary>
    /// Fills the new and change fields from a clone that already has the candidate on, compared
    /// with selectedHero. The clone's modified stats and resistances are recomputed first so they
    /// include the candidate. Shorter attack delay and rez time show green, as do higher chances,
    /// attacks, targets and stat values.
    /// </summary>
    public void ShowCompareStats(Hero clonedHero)
    {
        clonedHero.UpdateModifiedStats(GM);
        clonedHero.CalcResistances();

        if (clonedHero.attackDelay < selectedHero.attackDelay) { attackSpeedText.text = selectedHero.attackDelay.ToString("n2") + "s -> <color=green>" + clonedHero.attackDelay.ToString("n2") + "s</color>"; }
        else if (clonedHero.attackDelay > selectedHero.attackDelay) { attackSpeedText.text = selectedHero.attackDelay.ToString("n2") + "s -> <color=red>" + clonedHero.attackDelay.ToString("n2") + "s</color>"; }
        else { attackSpeedText.text = selectedHero.attackDelay.ToString("n2") + "s"; }

        FormatCombatValue(newSplash, selectedHero.splashChance, clonedHero.splashChance);
        FormatCombatValue(newDeflect, selectedHero.deflectChance, clonedHero.deflectChance);
        if (selectedHero.currentBattleStance == 4)
        {
            FormatCombatValue(newDodge, selectedHero.dodgeChance * 5f, clonedHero.dodgeChance * 5f);
        }
        else
        {
            FormatCombatValue(newDodge, selectedHero.dodgeChance, clonedHero.dodgeChance);
        }
        FormatCombatValue(newCanx, selectedHero.canxChance, clonedHero.canxChance);
        FormatCombatValue(newCrit, selectedHero.critChance, clonedHero.critChance);

        float diff = selectedHero.CalcRezTime(GM, selectedHero);
        float clonedDiff = clonedHero.CalcRezTime(GM, clonedHero);
        // A shorter rez time is better, so a lower clone value shows green.
        if (clonedDiff < diff)
        {
            newRez.text = "<color=green>" + clonedDiff.ToString("n1") + "s</color>";
        }
        else if (clonedDiff > diff)
        {
            newRez.text = "<color=red>" + clonedDiff.ToString("n1") + "s</color>";
        }
        else
        {
            newRez.text = "";
        }

        float target = selectedHero.CalcTargetChance(GM);
        float clonedTarget = clonedHero.CalcTargetChance(GM);
        if (clonedTarget == target)
        {
            newTarget.text = "";
        }
        else
        {
            string sign = "";
            if (clonedTarget > target) { sign = "<color=green>"; } else { sign = "<color=red>"; }
            // Green when the clone's base target chance is higher. Both clone chances are shown,
            // the second using the true flag.
            newTarget.text = sign + DisplayConversions.Percentage(clonedTarget, 0) + " | " + DisplayConversions.Percentage(clonedHero.CalcTargetChance(GM, true), 0) + "</color>";
        }

        if (clonedHero.attacks > selectedHero.attacks) { attacksText.text = selectedHero.attacks.ToString() + " -> <color=green>" + clonedHero.attacks.ToString() + "</color>"; }
        else if (clonedHero.attacks < selectedHero.attacks) { attacksText.text = selectedHero.attacks.ToString() + " -> <color=red>" + clonedHero.attacks.ToString() + "</color>"; }
        else { attacksText.text = selectedHero.attacks.ToString(); }

        string origTargets;
        string newTargets;
        if (selectedHero.attackTargets >= 7) { origTargets = "All"; } else { origTargets = selectedHero.attackTargets.ToString(); }
        if (clonedHero.attackTargets >= 7) { newTargets = "All"; } else { newTargets = clonedHero.attackTargets.ToString(); }

        if (clonedHero.attackTargets > selectedHero.attackTargets) { targetsText.text = origTargets + " -> <color=green>" + newTargets + "</color>"; }
        else if (clonedHero.attackTargets < selectedHero.attackTargets) { targetsText.text = origTargets + " -> <color=red>" + newTargets + "</color>"; }
        else { targetsText.text = origTargets; }

        // Damage is compared at both ends of its range. Damage 100 with variance 0.1 gives a low
        // end of 90 and a high end of 110.
        string diffLow = DisplayConversions.FormatCompareDamage(selectedHero.damage * (1 - selectedHero.damageVariance), clonedHero.damage * (1 - clonedHero.damageVariance));
        string diffHi = DisplayConversions.FormatCompareDamage(selectedHero.damage * (1 + selectedHero.damageVariance), clonedHero.damage * (1 + clonedHero.damageVariance));
        // The field is blank only when neither end changed.
        if (diffLow == "" && diffHi == "") { newDamage.text = ""; } else { newDamage.text = diffLow + " - " + diffHi; }
        diffLow = DisplayConversions.FormatCompareDamage(selectedHero.block * (1 - selectedHero.blockVariance), clonedHero.block * (1 - clonedHero.blockVariance));
        diffHi = DisplayConversions.FormatCompareDamage(selectedHero.block * (1 + selectedHero.blockVariance), clonedHero.block * (1 + clonedHero.blockVariance));
        // careful with blank values here too
        if (diffLow == "" && diffHi == "") { newBlock.text = ""; } else { newBlock.text = diffLow + " - " + diffHi; }

        double diffDouble = clonedHero.GetStat(Stats.maxHP).calculatedValue - selectedHero.GetStat(Stats.maxHP).calculatedValue;
        SetCompareText(diffDouble, newHP);

        diffDouble = clonedHero.GetStat(Stats.strength).calculatedValue - selectedHero.GetStat(Stats.strength).calculatedValue;
        SetCompareText(diffDouble, newAtk);
        diffDouble = clonedHero.GetStat(Stats.toughness).calculatedValue - selectedHero.GetStat(Stats.toughness).calculatedValue;
        SetCompareText(diffDouble, newDef);
        diffDouble = clonedHero.GetStat(Stats.intelligence).calculatedValue - selectedHero.GetStat(Stats.intelligence).calculatedValue;
        SetCompareText(diffDouble, newInt);
        diffDouble = clonedHero.GetStat(Stats.spirit).calculatedValue - selectedHero.GetStat(Stats.spirit).calculatedValue;
        SetCompareText(diffDouble, newSpt);
        diffDouble = clonedHero.GetStat(Stats.agility).calculatedValue - selectedHero.GetStat(Stats.agility).calculatedValue;
        SetCompareText(diffDouble, newAgi);
        diffDouble = clonedHero.GetStat(Stats.perception).calculatedValue - selectedHero.GetStat(Stats.perception).calculatedValue;
        SetCompareText(diffDouble, newPer);
        diffDouble = clonedHero.GetStat(Stats.aptitude).calculatedValue - selectedHero.GetStat(Stats.aptitude).calculatedValue;
        SetCompareText(diffDouble, newApt);
        diffDouble = clonedHero.GetStat(Stats.luck).calculatedValue - selectedHero.GetStat(Stats.luck).calculatedValue;
        SetCompareText(diffDouble, newLuck);
        diffDouble = clonedHero.GetStat(Stats.mulletude).calculatedValue - selectedHero.GetStat(Stats.mulletude).calculatedValue;
        SetCompareText(diffDouble, newMul);

        // The element icon switches to the clone's element, and the label turns green when the
        // element changes.
        if (selectedHero.attackElement == clonedHero.attackElement)
        {
            equipHeroElement.sprite = Resources.Load<Sprite>("Icons/Elements/" + selectedHero.attackElement.ToString());
            attackElementLabel.color = Color.white;
        }
        else
        {
            equipHeroElement.sprite = Resources.Load<Sprite>("Icons/Elements/" + clonedHero.attackElement.ToString());
            attackElementLabel.color = Color.green;
        }

        if (selectedHero.damageType == clonedHero.damageType)
        {
            damageTypeLabel.color = Color.white;
        }
        else
        {
            damageTypeLabel.color = Color.green;
            equipHeroDamageType.sprite = CustomFunctions.GetDamageTypeIcon(clonedHero.damageType);
        }

        equipHeroElement.name = clonedHero.attackElement.ToString();
        equipHeroDamageType.name = clonedHero.damageType + "Damage";

        float res = selectedHero.GetElementalAffinity(Element.air).GetEffectiveValue();
        float resClone = clonedHero.GetElementalAffinity(Element.air).GetEffectiveValue();
        diffDouble = resClone - res;
        // The air value keeps the text written by ResetCompareStats. Only its adjust field changes
        // here.
        airAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.awesome).GetEffectiveValue();
        awesomeValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.awesome).GetEffectiveValue();
        diffDouble = resClone - res;
        awesomeAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.earth).GetEffectiveValue();
        earthValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.earth).GetEffectiveValue();
        diffDouble = resClone - res;
        earthAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.fire).GetEffectiveValue();
        fireValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.fire).GetEffectiveValue();
        diffDouble = resClone - res;
        fireAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.holy).GetEffectiveValue();
        holyValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.holy).GetEffectiveValue();
        diffDouble = resClone - res;
        holyAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.lightning).GetEffectiveValue();
        lightningValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.lightning).GetEffectiveValue();
        diffDouble = resClone - res;
        lightningAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.pizza).GetEffectiveValue();
        pizzaValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.pizza).GetEffectiveValue();
        diffDouble = resClone - res;
        pizzaAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.stupid).GetEffectiveValue();
        stupidValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.stupid).GetEffectiveValue();
        diffDouble = resClone - res;
        stupidAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.@void).GetEffectiveValue();
        voidValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.@void).GetEffectiveValue();
        diffDouble = resClone - res;
        voidAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);

        res = selectedHero.GetElementalAffinity(Element.water).GetEffectiveValue();
        waterValue.text = DisplayConversions.FormatResistanceValue(res);
        resClone = clonedHero.GetElementalAffinity(Element.water).GetEffectiveValue();
        diffDouble = resClone - res;
        waterAdjust.text = DisplayConversions.FormatResistanceValue((float)diffDouble, true, true);
    }

    /// <summary>
    /// Two-click equip. The first click on a piece makes it currentCompareEquip and shows the
    /// comparison. A second click on the same instance equips it to selectedHero. The check is by
    /// reference, so another piece with the same id counts as a new first click.
    /// </summary>
    public void ShowCurrentCompareEquip(Equipment compareEquip)
    {
        if (currentCompareEquip == compareEquip)
        {
            if (compareEquip.id == 99999)
            {
                Hint hint = GM.player.GetHint(173);
                if (!hint.completed)
                {
                    GM.GenerateHintBox(ArrowDirection.left, -479f, 285f, "Now that you're not naked, click here to go back to the adventure screen", "", 0);
                    hint.CompleteHint();
                }
            }
            // Equip, recompute stats and redraw, in that order. ShowInventory then clears the
            // compare state.
            selectedHero.Equip(GM, compareEquip);
            selectedHero.UpdateModifiedStats(GM);
            ShowInventory(selectedHero);
            ClearCurrentCompareEquip();
            currentCompareEquip = null;
        }
        else
        {
            currentCompareEquip = compareEquip;

            // The clone takes the candidate so that the real hero stays unchanged until the second
            // click.
            Hero clonedHero = selectedHero.CloneForEquipCompare();
            ItemData data = ItemDB.GetItemData(currentCompareEquip.id);
            checkCompareEquipSlot.LoadEquippedEquipment(currentCompareEquip);
            clonedHero.Equip(GM, currentCompareEquip, true);

            StringBuilder sb = new StringBuilder();
            int checker = 0;

            // The piece already in the candidate's slot, looked up from the item data, fills the
            // left side for comparison.
            Equipment equippedEquip = selectedHero.GetEquipped(GM, data.slot);
            if (equippedEquip == null)
            {
                currentCompareEquipPropertiesText.text = "";
                currentCompareEquipSlot.ClearSlot();
            }
            else
            {
                currentCompareEquipSlot.LoadEquippedEquipment(equippedEquip);
                foreach (SpecialProperty bonus in equippedEquip.properties)
                {
                    sb.AppendLine(bonus.GenerateTipString());
                    checker++;
                }
                // Pads with "(Empty Slot)" lines up to propertySlots. One property on a three-slot
                // piece gives one property line and two empty ones.
                while (checker < equippedEquip.propertySlots)
                {
                    sb.AppendLine("(Empty Slot)");
                    checker++;
                }
                currentCompareEquipPropertiesText.text = sb.ToString();
            }

            checker = 0;
            sb = new StringBuilder();
            foreach (SpecialProperty bonus in currentCompareEquip.properties)
            {
                sb.AppendLine(bonus.GenerateTipString());
                checker++;
            }
            // The property hint shows the first time a candidate with properties is compared.
            if (checker > 0)
            {
                Hint hint = GM.player.GetHint(1432);
                if (!hint.completed)
                {
                    GM.GenerateHintBox(ArrowDirection.upRight, -175f, 38f, "Notice this bubble - it means the equipment has a special property.  Hover over the ? to see what this one does.", "Look Here", 2100);
                    hint.CompleteHint();
                }
            }
            while (checker < currentCompareEquip.propertySlots)
            {
                sb.AppendLine("(Empty Slot)");
                checker++;
            }
            checkCompareEquipPropertiesText.text = sb.ToString();

            ShowCompareStats(clonedHero);
        }
    }

    /// <summary>
    /// Two-click relic equip. A relic held by any hero, or one that is active, is refused. With
    /// confirmActions on, the second click opens the confirmation box instead, and
    /// ConfirmRelicEquip comes back here with confirmationDone set.
    /// </summary>
    public void ShowCurrentCompareRelic(Relic relic)
    {
        if (currentCompareRelic == relic)
        {
            if (relic.assignedHero != null)
            {
                GM.PopUpMessage("Can't equip a relic that another hero has equipped!");
                return;
            }
            if (relic.active)
            {
                GM.PopUpMessage("Can't equip a currently activated relic!");
                return;
            }

            if (selectedHero.equippedRelicID > 0)
            {
                if (GM.player.reliquary.confirmActions && !confirmationDone)
                {
                    ShowEquipRelicConfirmationBox("replace");
                    return;
                }
                else
                {
                    // The old relic is unequipped before the new one is assigned, so a hero never
                    // holds two.
                    GM.player.reliquary.UnequipRelic(selectedHero.equippedRelicID, GM);
                }
            }
            else
            {
                if (GM.player.reliquary.confirmActions && !confirmationDone)
                {
                    ShowEquipRelicConfirmationBox("equip");
                    return;
                }
            }

            currentCompareRelic = null;
            // The link is set on both sides: the hero stores the relic id and the relic stores the
            // hero.
            selectedHero.equippedRelicID = relic.id;
            relic.assignedHero = selectedHero;
            selectedHero.UpdateModifiedStats(GM);
            ClearCurrentCompareEquip();
            HideRelicPanel();
            ShowInventory(selectedHero);
        }
        else
        {
            currentCompareRelic = relic;

            Hero clonedHero = selectedHero.CloneForEquipCompare();
            // The clone gets only the relic id. ShowCompareStats then recomputes its stats from
            // it.
            clonedHero.equippedRelicID = relic.id;

            if (selectedHero.equippedRelicID == 0)
            {
                currentCompareEquipPropertiesText.text = "";
                currentCompareEquipSlot.ClearSlot();
            }
            else
            {
                Relic equippedRelic = GM.player.reliquary.GetRelic(selectedHero.equippedRelicID);
                // Relic slots show only the icon, and the text shows the relic's drawback instead
                // of property lines.
                currentCompareEquipSlot.icon.color = Color.white;
                currentCompareEquipSlot.icon.sprite = equippedRelic.GetData().icon;
                currentCompareEquipSlot.HideAllPropertySlots();
                currentCompareEquipPropertiesText.text = equippedRelic.DrawbackTipString();
            }

            checkCompareEquipSlot.icon.color = Color.white;
            checkCompareEquipSlot.icon.sprite = relic.GetData().icon;
            checkCompareEquipSlot.HideAllPropertySlots();
            checkCompareEquipPropertiesText.text = relic.DrawbackTipString();

            ShowCompareStats(clonedHero);
        }
    }

    /// <summary>
    /// Opens the relic confirmation box for the given mode and records it for ConfirmRelicEquip.
    /// equipRelic is refreshed from the hero's current relic id first. Each message names the
    /// re-equip cooldown from GetEquipCooldown.
    /// </summary>
    public void ShowEquipRelicConfirmationBox(string mode)
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        confirmationMode = mode;
        selectedHero.equipRelic = GM.player.reliquary.GetRelic(selectedHero.equippedRelicID);
        switch (mode)
        {
            case "equip":
                confirmationImage.sprite = currentCompareRelic.GetData().icon;
                confirmationText.text = "Are you sure you want to equip " + currentCompareRelic.GetData().name + "?  When you unequip it you won't be able to reequip it for " + DisplayConversions.FormatTime_D_H_M_S(currentCompareRelic.GetEquipCooldown(GM)) + "!";
                break;
            case "unequip":
                confirmationImage.sprite = selectedHero.equipRelic.GetData().icon;
                confirmationText.text = "Are you sure you want to unequip " + selectedHero.equipRelic.GetData().name + "?  You won't be able to reequip it for " + DisplayConversions.FormatTime_D_H_M_S(selectedHero.equipRelic.GetEquipCooldown(GM)) + "!";
                break;
            case "replace":
                confirmationImage.sprite = currentCompareRelic.GetData().icon;
                confirmationText.text = "Are you sure you want to replace " + selectedHero.equipRelic.GetData().name + " with " + currentCompareRelic.GetData().name + "?  You won't be able to reequip " + currentCompareRelic.GetData().name + " for " + DisplayConversions.FormatTime_D_H_M_S(currentCompareRelic.GetEquipCooldown(GM)) + "!";
                break;
        }
    }

    /// <summary>
    /// Shows the new value, not the difference, as a one-decimal percentage: green if higher, red
    /// if lower, blank if equal.
    /// </summary>
    public void FormatCombatValue(TMP_Text textField, double old_value, double new_value)
    {
        if (new_value > old_value)
        {
            textField.text = "<color=green>" + DisplayConversions.Percentage(new_value, 1) + "</color>";
        }
        else if (new_value < old_value)
        {
            textField.text = "<color=red>" + DisplayConversions.Percentage(new_value, 1) + "</color>";
        }
        else
        {
            textField.text = "";
        }

    }

    /// <summary>
    /// Makes hero the selected hero and redraws its equipment slots, relic slot and stat panel.
    /// selectedHero must be set before ResetCompareStats runs, because that method reads it. The
    /// loadout box is hidden on every redraw.
    /// </summary>
    public void ShowInventory(Hero hero)
    {
        currentCompareEquip = null;
        //reset value of inventory to the clicked hero //
        selectedHero = hero;
        // The equipment tooltip shows the bag size and a stack of 1.
        GM.tooltipPopup.tooltips[$"EquipmentInfoImage"] = "<size=20>Bag Size: " + GM.inventoryMgr.invEquipSize + "\nMax Stack: 1 (duh, ya douche)</size>";

        //  Equipment values for the selected hero:  //
        Equipment headEquip = hero.GetEquipped(GM, EquipSlot.head);
        if (headEquip == null) { headEquipSlot.ClearSlot(); } else { headEquipSlot.LoadEquippedEquipment(headEquip); }

        Equipment weaponEquip = hero.GetEquipped(GM, EquipSlot.weapon);
        if (weaponEquip == null) { weaponEquipSlot.ClearSlot(); } else { weaponEquipSlot.LoadEquippedEquipment(weaponEquip); }

        Equipment shieldEquip = hero.GetEquipped(GM, EquipSlot.shield);
        if (shieldEquip == null) { shieldEquipSlot.ClearSlot(); } else { shieldEquipSlot.LoadEquippedEquipment(shieldEquip); }

        Equipment chestEquip = hero.GetEquipped(GM, EquipSlot.chest);
        if (chestEquip == null) { chestEquipSlot.ClearSlot(); } else { chestEquipSlot.LoadEquippedEquipment(chestEquip); }

        Equipment legsEquip = hero.GetEquipped(GM, EquipSlot.legs);
        if (legsEquip == null) { legsEquipSlot.ClearSlot(); } else { legsEquipSlot.LoadEquippedEquipment(legsEquip); }

        Equipment feetEquip = hero.GetEquipped(GM, EquipSlot.feet);
        if (feetEquip == null) { feetEquipSlot.ClearSlot(); } else { feetEquipSlot.LoadEquippedEquipment(feetEquip); }

        Equipment accessoryEquip = hero.GetEquipped(GM, EquipSlot.accessory);
        if (accessoryEquip == null) { accessoryEquipSlot.ClearSlot(); } else { accessoryEquipSlot.LoadEquippedEquipment(accessoryEquip); }
        if (hero.equippedRelicID == 0)
        {
            equippedRelicSlot.SetAsEmpty();
        }
        else
        {
            equippedRelicSlot.LoadRelic(GM.player.reliquary.GetRelic(hero.equippedRelicID));
        }

        currentCompareEquipSlot.ClearSlot();
        currentCompareEquipPropertiesText.text = "";
        checkCompareEquipSlot.ClearSlot();
        checkCompareEquipPropertiesText.text = "";

        ResetCompareStats();

        loadoutBox.gameObject.SetActive(false);
        // The relic slot is visible only once the relics feature is unlocked.
        if (GM.player.GetFeature(Feature.relics).unlocked == true)
        {
            equippedRelicSlot.gameObject.SetActive(true);
        }
        else
        {
            equippedRelicSlot.gameObject.SetActive(false);
        }
    }

    public void ShowRelicPanel()
    {
        CustomFunctions.ShowObject(relicOverlay.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // Direction 0 keeps the current relic page and reloads its slots.
        ChangeRelicPage(0);

        Hint hint = GM.player.GetHint(68579);
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.right, -70f, 80f, $"Your relics are shown here.  Just like equipment, click once to see the effect it will have and click again to equip it", "Look\nHere", 783);
            hint.CompleteHint();
        }
    }

    // organizes the adventure bag //
    public void SortAdventureBag(string sortType)
    {
        // Replaces advBag with a new sorted list instead of sorting in place. OrderBy is stable,
        // so items with equal keys keep their order. An unknown sort string changes nothing and
        // does not redraw.
        switch (sortType)
        {
            case "type":
                GM.player.inv.advBag = GM.player.inv.advBag.OrderBy(item => item.id).ToList();
                GM.inventoryUI.UpdateUI(ItemType.consumable, true);
                break;
            case "rarityL":
                GM.player.inv.advBag = GM.player.inv.advBag.OrderBy(item => item.GetData().rarity).ToList();
                GM.inventoryUI.UpdateUI(ItemType.consumable, true);
                break;
            case "rarityH":
                GM.player.inv.advBag = GM.player.inv.advBag.OrderByDescending(item => item.GetData().rarity).ToList();
                GM.inventoryUI.UpdateUI(ItemType.consumable, true);
                break;
        }
    }

    // organizes the consumable 
    public void SortConsumableInventory(string sortType)
    {
        // Sorts the usable list the same way and always redraws it. On the marketplace tab the
        // apothecary storage page is also redrawn, because it lists these items.
        switch (sortType)
        {
            case "type":
                GM.player.inv.consumables = GM.player.inv.consumables.OrderBy(item => item.id).ToList();
                break;
            case "rarityL":
                GM.player.inv.consumables = GM.player.inv.consumables.OrderBy(item => item.GetData().rarity).ToList();
                break;
            case "rarityH":
                GM.player.inv.consumables = GM.player.inv.consumables.OrderByDescending(item => item.GetData().rarity).ToList();
                break;
        }

        GM.inventoryUI.UpdateUI(ItemType.consumable, false);

        if (GM.currentTab == GM.marketplaceGroup)
        {
            GM.apothecaryMgr.ChangeStorageInventoryPage(0);
        }
    }

    // organizes the equipment inventory //
    public void SortEquipment(string sortType)
    {
        // "setL" and "setH" sort by item level, and the rarity options sort by rarity. Unknown
        // strings only redraw.
        switch (sortType)
        {
            case "setL":
                GM.player.inv.equipment = GM.player.inv.equipment.OrderBy(item => item.level).ToList();
                break;
            case "setH":
                GM.player.inv.equipment = GM.player.inv.equipment.OrderByDescending(item => item.level).ToList();
                break;
            case "rarityL":
                GM.player.inv.equipment = GM.player.inv.equipment.OrderBy(item => item.rarity).ToList();
                break;
            case "rarityH":
                GM.player.inv.equipment = GM.player.inv.equipment.OrderByDescending(item => item.rarity).ToList();
                break;
        }

        GM.inventoryUI.UpdateUI(ItemType.equipment, false);
    }

    public void SwitchToConsumablePanel()
    {
        // Shows the target panel and hides only the one that was current. Calling this for the
        // panel already showing hides nothing.
        CustomFunctions.ShowObject(consumablePanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        if (currentPanel == materialsPanel)
        {
            CustomFunctions.HideObject(materialsPanel, .25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (currentPanel == specialPanel)
        {
            CustomFunctions.HideObject(specialPanel, .25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        currentPanel = consumablePanel;
        FormatToggleAutoButton();
        GM.inventoryUI.UpdateUI(ItemType.consumable, false);
        GM.inventoryUI.UpdateUI(ItemType.consumable, true);
    }

    public void SwitchToMaterialsPanel()
    {
        // The materials panel needs only the material redraw. The consumable lists are left as
        // they were.
        CustomFunctions.ShowObject(materialsPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        if (currentPanel == consumablePanel)
        {
            CustomFunctions.HideObject(consumablePanel, .25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (currentPanel == specialPanel)
        {
            CustomFunctions.HideObject(specialPanel, .25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        currentPanel = materialsPanel;
        GM.inventoryUI.UpdateUI(ItemType.material, false);
    }

    public void SwitchToSpecialPanel()
    {
        CustomFunctions.ShowObject(specialPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        if (currentPanel == materialsPanel)
        {
            CustomFunctions.HideObject(materialsPanel, .25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (currentPanel == consumablePanel)
        {
            CustomFunctions.HideObject(consumablePanel, .25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        currentPanel = specialPanel;
        // Any selection from before is cleared, so the use button starts disabled.
        ClearSelectedSpecialItem();
        GM.inventoryUI.UpdateUI(ItemType.special, false);
    }

    public void ToggleAutoToBag(int which)
    {
        // 1 flips auto-refill and any other value flips auto-deposit.
        if (which == 1)
        {
            GM.player.inv.exploreBagAutoRefill = !GM.player.inv.exploreBagAutoRefill;
        }
        else
        {
            GM.player.inv.autoExploreBagDeposit = !GM.player.inv.autoExploreBagDeposit;
        }
        FormatToggleAutoButton();
    }

    public void Unequip(EquipSlot slot)
    {
        // Clears the compare state and recomputes stats before ShowInventory redraws the panel.
        selectedHero.Unequip(GM, slot);
        currentCompareEquip = null;
        selectedHero.UpdateModifiedStats(GM);
        ShowInventory(selectedHero);
    }

    public void UnequipButtonPressed(ItemData data)
    {
        Unequip(data.slot);
    }

    public void UpdateRelics()
    {
        // Loads page relicPage by skipping page × slot-count relics, filling slots with the next
        // ones and blanking the rest. With 8 slots, page 1 and 11 relics, relics 8 to 10 fill
        // slots 0 to 2 and slots 3 to 7 are empty.
        int firstPerPage = relicPage * relicSlots.Count();
        int count = 0;
        int set = 0;
        foreach (Relic relic in GM.player.reliquary.relics)
        {
            if (count >= firstPerPage)
            {
                if (set >= relicSlots.Count()) { break; }
                relicSlots[set].LoadRelic(relic);
                set++;
            }

            count++;
        }

        for (; set < relicSlots.Count(); set++)
        {
            relicSlots[set].SetAsEmpty();
        }
    }

    // updates the tooltips on the slots with the max stack - they will change upon some purchases
    public void UpdateStackTooltips()
    {
        // overview
        GM.tooltipPopup.tooltips[$"ExploreBagInfoImage"] = "<size=20>Bag Size: " + GM.inventoryMgr.invBagSize + "\nMax Stack: " + maxBagStackSize + "</size>";
        // The tooltips are keyed by the info image names, so they must be rebuilt after any bag
        // size or stack cap changes.
        GM.tooltipPopup.tooltips[$"ConsumablesInfoImage"] = "<size=20>Bag Size: " + GM.inventoryMgr.invConsumableSize + "\nMax Stack: " + maxConsumeStackSize + "</size>";
        GM.tooltipPopup.tooltips[$"MaterialsInfoImage"] = "<size=20>Bag Size: " + GM.inventoryMgr.invMaterialSize + "\nMax Stack: " + maxMatStackSize + "</size>";
    }

    public void SelectSpecialItem(Item item)
    {
        // The selected item is shown in the slot and its description, and the use button is
        // enabled.
        selectedSpecialSlot.AddItem(item);
        selectedSpecialDesc.text = item.GetData().desc;
        useSpecialItem.interactable = true;
    }

    /// <summary>
    /// Applies each combat effect of the selected special item and then uses up one unit.
    /// baseEffect is in seconds for explore boost and time warp, and it is passed to GainPercentage
    /// for a resource dump. Effects of other types do nothing, but the unit is still consumed.
    /// </summary>
    public void UseSpecialItem()
    {
        if (selectedSpecialSlot.item == null)
        {
            return;
        }

        // A non-special item returns without consuming anything or clearing the selection.
        if (selectedSpecialSlot.item.GetData().type != ItemType.special)
        {
            return;
        }
        else
        {
            foreach (CombatEffect effect in selectedSpecialSlot.item.GetData().combatEffects)
            {
                // special items 
                switch (effect.effectType)
                {
                    case CombatEffectType.exploreBoost:
                        GM.player.settings.GainExploreBoostTime((float)effect.baseEffect);
                        GM.PopUpBox("Adventure Boost Time Gained", $"You gained " + DisplayConversions.FormatTime_D_H_M_S((float)effect.baseEffect) + " of adventure boost time!", 3, Feature.inventory, "Icons/UI/exclamation");
                        break;
                    case CombatEffectType.resourceDump:
                        // Each of the seven resources gains through GainPercentage with the same
                        // baseEffect and shows its own popup.
                        double amount = GM.player.GetResource(ResourceType.mullets).GainPercentage(effect.baseEffect);
                        GM.PopUpBox("Resources Gained", $"You gained " + DisplayConversions.Display_KMBT(amount) + " mullets from that dump!", 2, Feature.inventory, "Icons/UI/exclamation");
                        amount = GM.player.GetResource(ResourceType.ooze).GainPercentage(effect.baseEffect);
                        GM.PopUpBox("Resources Gained", $"You gained " + DisplayConversions.Display_KMBT(amount) + " ooze from that dump!", 2, Feature.inventory, "Icons/UI/exclamation");
                        amount = GM.player.GetResource(ResourceType.wood).GainPercentage(effect.baseEffect);
                        GM.PopUpBox("Resources Gained", $"You gained " + DisplayConversions.Display_KMBT(amount) + " wood from that dump!", 2, Feature.inventory, "Icons/UI/exclamation");
                        amount = GM.player.GetResource(ResourceType.ore).GainPercentage(effect.baseEffect);
                        GM.PopUpBox("Resources Gained", $"You gained " + DisplayConversions.Display_KMBT(amount) + " ore from that dump!", 2, Feature.inventory, "Icons/UI/exclamation");
                        amount = GM.player.GetResource(ResourceType.gems).GainPercentage(effect.baseEffect);
                        GM.PopUpBox("Resources Gained", $"You gained " + DisplayConversions.Display_KMBT(amount) + " gems from that dump!", 2, Feature.inventory, "Icons/UI/exclamation");
                        amount = GM.player.GetResource(ResourceType.runestones).GainPercentage(effect.baseEffect);
                        GM.PopUpBox("Resources Gained", $"You gained " + DisplayConversions.Display_KMBT(amount) + " runestones from that dump!", 2, Feature.inventory, "Icons/UI/exclamation");
                        amount = GM.player.GetResource(ResourceType.prints).GainPercentage(effect.baseEffect);
                        GM.PopUpBox("Resources Gained", $"You gained " + DisplayConversions.Display_KMBT(amount) + " blueprints from that dump!", 2, Feature.inventory, "Icons/UI/exclamation");
                        GM.PopUpBox("Resources Gained", $"You gained a total of least 12 buttloads of resources from that dump... maybe ever 13!", 3, Feature.inventory, "Icons/UI/exclamation");
                        break;
                    case CombatEffectType.timeWarp:
                        Debug.Log("Amount: " + effect.baseEffect);
                        GM.InstantOfflineProgress((float)effect.baseEffect);
                        GM.PopUpBox("Time Warp", "You warped ahead " + DisplayConversions.FormatTime_D_H_M_S((float)effect.baseEffect) + "!", 3, Feature.inventory, "Icons/UI/exclamation");
                        break;
                }
            }
            // DestroySpecial redraws the special list. The selection is cleared afterwards,
            // because the entry may no longer exist.
            DestroySpecial(selectedSpecialSlot.item.id, 1);
        }
        ClearSelectedSpecialItem();
        GM.inventoryUI.UpdateUI(ItemType.special, false);
    }

    /// <summary>
    /// Drops stacks at zero or below from the usable list and the bag. The Move methods leave
    /// emptied source stacks in place and rely on this step. Removal is direct, so there is no
    /// redraw and no auto-refill.
    /// </summary>
    public void VerifyItemRemoval()
    {
        List<Item> toRemove = new List<Item>();
        foreach (Item item in GM.player.inv.consumables)
        {
            if (item.quantity <= 0)
            {
                toRemove.Add(item);
            }
        }
        foreach (Item item in toRemove)
        {
            GM.player.inv.consumables.Remove(item);
        }

        // adv bag
        toRemove = new List<Item>();
        foreach (Item item in GM.player.inv.advBag)
        {
            if (item.quantity <= 0)
            {
                toRemove.Add(item);
            }
        }
        foreach (Item item in toRemove)
        {
            GM.player.inv.advBag.Remove(item);
        }
    }
}
