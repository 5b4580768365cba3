/*
 * Runs the blacksmith screen and its background work. Update gathers time and hands it to every
 * forge about once a second. The player's salvage, enhance, reroll, craft and fusion actions
 * depend on the current mode: each is previewed with its costs in an action panel, then paid for
 * and applied to the player's equipment list. A craft or fusion either loads an idle forge at once
 * or joins a first-in-first-out queue that CheckBlacksmithQueue hands to forges as they go idle,
 * and each queue entry keeps what was paid so cancelling can refund a share. The bonus fields set
 * in UpdateBonuses feed every cost, time, quality and XP formula here, so they must be refreshed
 * when workers or upgrades change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BlacksmithMgr : MonoBehaviour
{
    public GameManager GM;
    public GameFeature blacksmithFeature;
    public Party blacksmithParty;
    /// <summary>
    /// Looks the building up by id 20 on every access; ChangeWorkerAmount refreshes the building
    /// slot with the same id.
    /// </summary>
    public Building blacksmithBuilding => GM.player.fortress.GetBuilding(20);
    /// <summary>
    /// Decides what ShowAction previews and PerformAction applies; ChangeMode sets it only after
    /// IsFunctionUnlocked allows the mode.
    /// </summary>
    public BlacksmithMode blacksmithMode = BlacksmithMode.None;

    /// <summary>
    /// Seconds gathered since the last batch; it only grows while the game is running and is reset
    /// to zero once a batch has been handed to the forges.
    /// </summary>
    private float tickTime;
    /// <summary>
    /// Forge progress and countdown refreshes happen in batches of at least this many seconds
    /// instead of every frame.
    /// </summary>
    private readonly float tickPeriod = 1f;
    /// <summary>
    /// Zero-based page of the equipment list; ChangeEquipPage clamps or wraps it against the page
    /// count of whatever list the mode shows.
    /// </summary>
    private int currentPage;

    [Header("Header Stuff")]
    public Slider blacksmithXpBar;
    public TMP_Text blacksmithXpText;
    public TMP_Text blacksmithLevelText;
    public TMP_Text workersText;
    public TMP_Text modeText;

    [Header("Forges and Queue")]
    public Transform forgeContainer;
    /// <summary>
    /// Filled from forgeContainer in Awake; slot i shows forge i, and slots past the forge count
    /// are hidden.
    /// </summary>
    public ForgeSlot[] forgeSlots;
    public Transform queueContainer;
    /// <summary>
    /// Filled from queueContainer in Awake; slot i shows queue entry i, in queue order.
    /// </summary>
    public BlacksmithQueueSlot[] queueSlots;
    public TMP_Text queueCountText;
    public GameObject queuePanel;
    public TMP_Text queueText;
    /// <summary>
    /// The queue entry whose details panel is open; CancelQueue acts on it and then sets it back to
    /// null.
    /// </summary>
    public BlacksmithQueue selectedQueue;

    [Header("Item List")]
    public Transform equipContainer;
    /// <summary>
    /// The list's page size is the number of these slots.
    /// </summary>
    public InventorySlot[] equipSlots;
    public TMP_Text pageText;

    [Header("Action Panel")]
    public GameObject actionPanel;
    public InventorySlot selectedItemSlot;
    public InventorySlot fuseItemSlot;
    public TMP_Text actionTitleText;
    public TMP_Text actionDescText;
    public Transform costBoxContainer;
    /// <summary>
    /// Resource costs fill these boxes from the first one, a craft material takes the box right
    /// after them, and unused boxes are hidden.
    /// </summary>
    public CostBoxSimple[] costBoxes;
    public Button actionButton;
    /// <summary>
    /// The inventory piece chosen for salvage, enhance or reroll; while it is null, ShowAction
    /// hides the panel in those modes.
    /// </summary>
    public Equipment selectedEquip;
    /// <summary>
    /// Data of the chosen piece, or the recipe chosen in craft or database mode, where no Equipment
    /// instance exists.
    /// </summary>
    public ItemData selectedEquipData;
    /// <summary>
    /// Fusion picks in the order chosen, at most two; the first shows in selectedItemSlot and the
    /// second in fuseItemSlot.
    /// </summary>
    public List<Equipment> fuseEquipment = new List<Equipment>();

    [Header("Settings")]
    public Toggle quickSalvageToggle;
    public Toggle confirmUpgradesToggle;
    public TMP_Text autoSalvageText;

    [Header("Feature Overlay Panel")]
    public GameObject featureOverlayPanel;
    public GameObject upgradePanel;
    public TMP_Text blacksmithBonusesText;
    public TMP_Text currentUpgPointsText;
    /// <summary>
    /// Cached from the blacksmith's point count; ActivateTab shows a fading hint when it is above
    /// zero.
    /// </summary>
    public int availableUpgPoints;
    public Transform upgradeNodeContainer;
    public FeatureUpgradeNode[] featureUpgradeNodes;
    public FeatureUpgradeNode selectedUpgNode;
    public GameObject confirmationPanel;
    public Image confirmationImage;
    public TMP_Text confirmationText;

    /// <summary>
    /// Each bonus is a multiplier that starts at 1, meaning no effect, until UpdateBonuses sets it.
    /// Speed, quality, salvage and XP bonuses multiply their results, while cost bonuses divide the
    /// price, so a cost bonus of 2 halves the cost.
    /// </summary>
    [Header("Bonuses")]
    public double craftSpeedBonus = 1;
    public double fusionSpeedBonus = 1;
    public double craftCostBonus = 1;
    public double fusionCostBonus = 1;
    public double enhanceCostBonus = 1;
    public double enhanceQualityBonus = 1;
    public double fusionQualityBonus = 1;
    public double craftRarityBonus = 1;
    public double salvageBonus = 1;
    /// <summary>
    /// The chance of salvage coming out one tier higher is 1 − 1/this value: 1 gives no chance,
    /// 1.25 gives 0.2 and 2 gives 0.5.
    /// </summary>
    public double salvageTierBonus = 1;
    public double rerollQualityBonus = 1;
    /// <summary>
    /// The chance of a reroll refund follows the same rule, so 1.25 gives a 0.2 chance.
    /// </summary>
    public double freeRerollBonus = 1;
    public double xpBonus = 1;

    //the modes in the order of the mode buttons
    private readonly BlacksmithMode[] modeButtons = { BlacksmithMode.None, BlacksmithMode.Salvage, BlacksmithMode.Upgrade, BlacksmithMode.Reroll, BlacksmithMode.Enhance, BlacksmithMode.Craft, BlacksmithMode.Fusion, BlacksmithMode.Database };

    /// <summary>
    /// Collects the slots and nodes once, before any other method reads the arrays. Forge i, queue
    /// entry i and list position i are matched to the slot at index i of these arrays.
    /// </summary>
    private void Awake()
    {
        forgeSlots = forgeContainer.GetComponentsInChildren<ForgeSlot>();
        queueSlots = queueContainer.GetComponentsInChildren<BlacksmithQueueSlot>();
        equipSlots = equipContainer.GetComponentsInChildren<InventorySlot>();
        costBoxes = costBoxContainer.GetComponentsInChildren<CostBoxSimple>();
        featureUpgradeNodes = upgradeNodeContainer.GetComponentsInChildren<FeatureUpgradeNode>();
        //each forge shows its two fusion items, each queue slot its two item images
        foreach (ForgeSlot forge in forgeSlots)
            if (forge.fusionSlots == null || forge.fusionSlots.Length < 2)
                forge.fusionSlots = forge.GetComponentsInChildren<InventorySlot>();
        // Arrays assigned with two or more entries are kept as they are. Only missing or short
        // ones are replaced by a search of the slot's own children.
        foreach (BlacksmithQueueSlot queue in queueSlots)
            if (queue.craftingImage == null || queue.craftingImage.Length < 2)
                queue.craftingImage = queue.GetComponentsInChildren<Image>();
    }

    /// <summary>
    /// Until this runs, blacksmithFeature is null and Update does nothing.
    /// ConfirmNumberOfForgeSlots runs before LoadForgeSlots so the slot pass sees the settled forge
    /// list.
    /// </summary>
    public void SetUpOnStartup()
    {
        blacksmithFeature = GM.player.GetFeature(Feature.blacksmith);
        blacksmithParty = GM.heroMgr.GetParty(Activities.forge);
        GM.player.blacksmith.ConfirmNumberOfForgeSlots(GM);
        UpdateBonuses();
        LoadUpgradeNodes();
        UpdateBlacksmithUpgradePoints();
        LoadForgeSlots();
        LoadQueueSlots();
        UpdateFeatureXpBar();
        workersText.text = blacksmithFeature.assignedWorkers.ToString("n0");
        // SetIsOnWithoutNotify shows the saved settings on the toggles without firing their
        // value-changed listeners, so loading never counts as a player toggle.
        quickSalvageToggle.SetIsOnWithoutNotify(GM.player.blacksmith.quickSalvage);
        confirmUpgradesToggle.SetIsOnWithoutNotify(GM.player.blacksmith.confirmUpgrades);
        autoSalvageText.text = AutoSalvageString();
    }

    private void Update()
    {
        // Nothing ticks before SetUpOnStartup has cached the feature or while the blacksmith is
        // locked, and no time is gathered during that period.
        if (blacksmithFeature == null || !blacksmithFeature.unlocked)
            return;
        // Time pauses with the game, so a paused game leaves every forge where it was.
        if (GM.gameIsRunning)
            tickTime += Time.deltaTime;
        if (tickTime < tickPeriod)
            return;

        // Each forge gets the whole gathered time. Looping over the copy made by ToArray keeps the
        // loop valid even if the forge list changes during progress.
        foreach (BlacksmithForge forge in GM.player.blacksmith.blacksmithForges.ToArray())
        {
            float time = tickTime;
            // MakeForgeProgress returns the time it did not use, and the loop keeps passing that
            // leftover back while the forge is still busy. For example, with 1.3 s gathered and
            // 0.5 s left on a job, the remaining 0.8 s is offered again if the forge is not idle
            // afterwards.
            while (time > 0 && !forge.IsIdle())
                time = forge.MakeForgeProgress(time, GM);
        }
        // Countdowns are only refreshed while the blacksmith tab is open, and only on visible
        // slots.
        if (GM.currentTab == GM.blacksmithGroup)
            foreach (ForgeSlot slot in forgeSlots)
                if (slot.gameObject.activeSelf)
                    slot.UpdateDurationLeft();
        // The batch is reset rather than reduced by tickPeriod, so all time gathered beyond one
        // second was already spent in this batch.
        tickTime = 0;
    }

    /// <summary>
    /// Refreshes forges, queue, XP and the list when the tab opens, since these can change while it
    /// is closed. A change of 0 keeps the current page unless the list got shorter.
    /// </summary>
    public void ActivateTab()
    {
        LoadForgeSlots();
        LoadQueueSlots();
        UpdateFeatureXpBar();
        ChangeEquipPage(0);
        if (availableUpgPoints > 0)
            GM.GenerateFadingObject(GM.upgPointsFader, modeText.transform, 170, 0, 3, 2);
        BGMcontroller.Instance.SwapMusic(AudioTrack.blacksmith, GM.player.settings.audioVolume);
    }

    /// <summary>
    /// Drops every selection and hides the open panels, so the tab reopens without a stale action
    /// or queue panel.
    /// </summary>
    public void DeactivateTab()
    {
        ClearSelection();
        bool tween = GM.player.settings.IsEnabled(SettingType.leanTween);
        CustomFunctions.HideObject(queuePanel, 0.5f, tween);
        CustomFunctions.HideObject(confirmationPanel, 0.5f, tween);
        CustomFunctions.HideObject(featureOverlayPanel, 0.5f, tween);
    }

    /// <summary>
    /// Reroll, Enhance, Craft and Fusion each need level 1 or more in their own feature upgrade
    /// (ids 200, 400, 600 and 1000). Every other mode is open as soon as the blacksmith itself is
    /// unlocked.
    /// </summary>
    public bool IsFunctionUnlocked(BlacksmithMode mode)
    {
        if (!GM.player.GetFeature(Feature.blacksmith).unlocked)
            return false;
        switch (mode)
        {
            case BlacksmithMode.Reroll: return GM.player.blacksmith.GetFeatureUpgrade(200).level > 0;
            case BlacksmithMode.Enhance: return GM.player.blacksmith.GetFeatureUpgrade(400).level > 0;
            case BlacksmithMode.Craft: return GM.player.blacksmith.GetFeatureUpgrade(600).level > 0;
            case BlacksmithMode.Fusion: return GM.player.blacksmith.GetFeatureUpgrade(1000).level > 0;
            default: return true;
        }
    }

    /// <summary>
    /// button is an index into modeButtons, so button 3 picks Reroll. A locked mode only shows a
    /// message and leaves the current mode and selection untouched; otherwise the selection is
    /// dropped, because a pick made in one mode has no meaning in another.
    /// </summary>
    public void ChangeMode(int button)
    {
        BlacksmithMode mode = modeButtons[button];
        if (!IsFunctionUnlocked(mode))
        {
            GM.PopUpBox("Not Yet Unlocked", "The blacksmith hasn't learned to " + mode.ToString().ToLower() + " yet.  Unlock it in the blacksmith upgrades.", 3, Feature.blacksmith, "Icons/UI/exclamation", null);
            return;
        }
        blacksmithMode = mode;
        modeText.text = mode == BlacksmithMode.None ? "" : mode.ToString();
        ClearSelection();
        // The upgrade panel is visible only in Upgrade mode, and its nodes and points are reloaded
        // each time that mode is entered.
        upgradePanel.SetActive(mode == BlacksmithMode.Upgrade);
        if (mode == BlacksmithMode.Upgrade)
        {
            LoadUpgradeNodes();
            UpdateBlacksmithUpgradePoints();
        }
        ChangeEquipPage(0);
    }

    /// <summary>
    /// Clears every kind of selection (inventory piece, recipe data and fusion picks) and hides the
    /// action panel. Callers use it whenever the selection could point at something that is no
    /// longer listed.
    /// </summary>
    private void ClearSelection()
    {
        selectedEquip = null;
        selectedEquipData = null;
        fuseEquipment.Clear();
        CustomFunctions.HideObject(actionPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    //the equipment the list shows for the current mode
    private List<int> GetListedItemIds()
    {
        // Craft mode lists only recipes whose crafting is unlocked. Database mode lists the ids
        // from ItemDB.GetEquipIdList plus the craft-only ones, each id once. Any other mode gets
        // an empty list, because those modes list the inventory instead.
        List<int> ids = new List<int>();
        if (blacksmithMode == BlacksmithMode.Craft)
        {
            foreach (int id in ItemDB.craftOnlyEquips)
                if (GM.player.inv.GetItemMetrics(id).craftingUnlocked)
                    ids.Add(id);
        }
        else if (blacksmithMode == BlacksmithMode.Database)
        {
            foreach (int id in ItemDB.GetEquipIdList(0, double.MaxValue, true, true, true, true))
                if (!ids.Contains(id))
                    ids.Add(id);
            foreach (int id in ItemDB.craftOnlyEquips)
                if (!ids.Contains(id))
                    ids.Add(id);
        }
        return ids;
    }

    /// <summary>
    /// change is a page step: 0 keeps the page, while +1 and −1 move it with wrap-around.
    /// </summary>
    public void ChangeEquipPage(int change)
    {
        bool dataMode = blacksmithMode == BlacksmithMode.Craft || blacksmithMode == BlacksmithMode.Database;
        List<int> ids = dataMode ? GetListedItemIds() : null;
        // Craft and Database list recipe ids, None lists nothing, and every other mode lists the
        // player's own equipment in inventory order.
        int count = dataMode ? ids.Count : (blacksmithMode == BlacksmithMode.None ? 0 : GM.player.inv.equipment.Count);
        // Ceiling division with at least one page: 45 items on 20 slots give (45 + 19) / 20 = 3
        // pages, and an empty list still gives 1 page.
        int numPages = Math.Max(1, (count + equipSlots.Length - 1) / Math.Max(1, equipSlots.Length));
        // With 3 pages, page 2 and change +1 give (2 + 1 + 3) % 3 = 0, and page 0 with change −1
        // gives 2. Adding numPages keeps the value positive; a change of 0 pulls the page back
        // into range when the list has shrunk.
        currentPage = change == 0 ? Math.Min(currentPage, numPages - 1) : (currentPage + change + numPages) % numPages;
        pageText.text = "Page " + (currentPage + 1) + " of " + numPages;

        for (int i = 0; i < equipSlots.Length; i++)
        {
            int index = currentPage * equipSlots.Length + i;
            InventorySlot slot = equipSlots[i];
            // Each slot is cleared and its data dropped first, so a slot that showed a recipe on
            // one page does not keep it on a page of equipment.
            slot.ClearSlot();
            slot.data = null;
            // Slots past the end of the list are hidden: on the last of 3 pages with 45 items,
            // positions 40 to 44 show and 15 slots hide.
            slot.gameObject.SetActive(index < count);
            if (index >= count)
                continue;
            if (blacksmithMode == BlacksmithMode.Craft)
                slot.AddCraftingEquipment(ItemDB.GetItemData(ids[index]));
            else if (blacksmithMode == BlacksmithMode.Database)
                slot.AddDatabaseEquipment(ItemDB.GetItemData(ids[index]));
            else
                slot.AddItem(GM.player.inv.equipment[index]);
        }
    }

    /// <summary>
    /// Used by the single-piece modes; the data is read from the piece so ShowAction can show its
    /// name.
    /// </summary>
    public void SelectItem(Equipment equip)
    {
        selectedEquip = equip;
        selectedEquipData = equip.GetData();
        ShowAction();
    }

    /// <summary>
    /// Picking a chosen piece again removes it. A third pick is ignored while two are held, so the
    /// player must deselect one first.
    /// </summary>
    public void SelectFuseItem(Equipment equip)
    {
        if (fuseEquipment.Contains(equip))
            fuseEquipment.Remove(equip);
        else if (fuseEquipment.Count < 2)
            fuseEquipment.Add(equip);
        ShowAction();
    }

    /// <summary>
    /// Recipes have no Equipment instance, so only the data is stored and selectedEquip stays as it
    /// was.
    /// </summary>
    public void SelectCraftItem(ItemData data)
    {
        selectedEquipData = data;
        ShowAction();
    }

    /// <summary>
    /// Only fills the preview slot; the text comes separately from ShowItemDatabaseEntry.
    /// </summary>
    public void SelectedDatabaseItem(ItemData data)
    {
        selectedEquipData = data;
        selectedItemSlot.gameObject.SetActive(true);
        selectedItemSlot.AddDatabaseEquipment(data);
    }

    /// <summary>
    /// Database entries are read-only: the fusion slot and the action button are hidden, and the
    /// empty cost list hides every cost box.
    /// </summary>
    public void ShowItemDatabaseEntry(ItemData data)
    {
        CustomFunctions.ShowObject(actionPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        fuseItemSlot.gameObject.SetActive(false);
        actionTitleText.text = data.name;
        actionDescText.text = data.desc + "\n\n" + data.GenerateCraftEquipTooltip(GM) + "\n\nFound: " + GM.player.inv.GetItemMetrics(data.id).TotalAcquired(ItemType.equipment).ToString("n0");
        ShowCosts(new List<Resource>());
        actionButton.gameObject.SetActive(false);
    }

    //the salvage tier (0 to 14) that matches an equipment level
    private int GetTier(double level)
    {
        // Level 37 gives tier 3, level 9.9 gives 0, and level 200 is held at 14.
        return Mathf.Clamp((int)(level / 10), 0, 14);
    }

    /// <summary>
    /// The price grows with level and rarity and is paid in the salvage material of the piece's
    /// tier. For example, mult 10, level 9, rarity value 2 and a cost bonus of 1 give 10 × 10 × 3 =
    /// 300 of tier 0's material; the floor is 1.
    /// </summary>
    private Resource GetActionCost(Equipment equip, double mult, double costBonus)
    {
        return new Resource(CustomFunctions.GetSalvageMatFromTier(GetTier(equip.level)), Math.Max(1, mult * (1 + equip.level) * (1 + (int)equip.rarity) / costBonus));
    }

    //a recipe takes mullets and a material of the item's world
    private Resource GetCraftCost(ItemData data)
    {
        // A baseValue of 40 with a craftCostBonus of 2 gives 5 × 40 / 2 = 100 mullets, and never
        // less than 1.
        return new Resource(ResourceType.mullets, Math.Max(1, 5 * data.baseValue / craftCostBonus));
    }

    /// <summary>
    /// The material id is built from the recipe's level clamped to 1–12 and, above 1, the recipe id
    /// modulo 5: level 7 and id 23 give 10000 + 700 + 3 = 10703. The quantity is 2 × level /
    /// craftCostBonus rounded up, so level 7 at bonus 1 needs 14.
    /// </summary>
    private Item GetCraftMaterial(ItemData data)
    {
        int world = Mathf.Clamp((int)data.level, 1, 12);
        return new Item(10000 + world * 100 + (world == 1 ? 0 : data.id % 5), Math.Max(1, (int)Math.Ceiling(2 * data.level / craftCostBonus)));
    }

    /// <summary>
    /// Needs two fusion picks. The tier follows their average level and the amount follows their
    /// summed level: levels 10 and 30 give tier 2's material and 25 × 40 = 1000 at bonus 1.
    /// </summary>
    private Resource GetFusionCost()
    {
        return new Resource(CustomFunctions.GetSalvageMatFromTier(GetTier((fuseEquipment[0].level + fuseEquipment[1].level) / 2)), Math.Max(1, 25 * (fuseEquipment[0].level + fuseEquipment[1].level) / fusionCostBonus));
    }

    /// <summary>
    /// Returns false when any shown box reports that its cost cannot be covered. With more costs
    /// than boxes, the extra costs are neither shown nor checked.
    /// </summary>
    private bool ShowCosts(List<Resource> costs, Item material = null)
    {
        bool canAfford = true;
        int count = costs.Count + (material == null ? 0 : 1);
        for (int i = 0; i < costBoxes.Length; i++)
        {
            costBoxes[i].gameObject.SetActive(i < count);
            if (i < count && !(i < costs.Count ? costBoxes[i].AddResourceCost(costs[i]) : costBoxes[i].AddItemCost(material)))
                canAfford = false;
        }
        return canAfford;
    }

    /// <summary>
    /// Rebuilds the action panel for the current mode. The button is enabled only when the costs
    /// are affordable and the mode's own condition holds.
    /// </summary>
    public void ShowAction()
    {
        CustomFunctions.ShowObject(actionPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        actionButton.gameObject.SetActive(true);
        fuseItemSlot.gameObject.SetActive(blacksmithMode == BlacksmithMode.Fusion);
        selectedItemSlot.gameObject.SetActive(true);
        List<Resource> costs = new List<Resource>();
        bool ready = true;

        switch (blacksmithMode)
        {
            case BlacksmithMode.Craft:
                selectedItemSlot.AddCraftingEquipment(selectedEquipData, true);
                actionTitleText.text = "Craft " + selectedEquipData.name;
                actionDescText.text = "Takes " + DisplayConversions.FormatTime_D_H_M_S(selectedEquipData.craftTimeRequired / (float)craftSpeedBonus, 2) + " at a forge.";
                costs.Add(GetCraftCost(selectedEquipData));
                // A recipe above the blacksmith's level can be previewed but not crafted;
                // CraftItem checks the same rule.
                ready = selectedEquipData.blacksmithLevelReq <= blacksmithFeature.level;
                break;
            case BlacksmithMode.Fusion:
                selectedItemSlot.ClearSlot();
                fuseItemSlot.ClearSlot();
                if (fuseEquipment.Count > 0)
                    selectedItemSlot.AddItem(fuseEquipment[0]);
                if (fuseEquipment.Count > 1)
                    fuseItemSlot.AddItem(fuseEquipment[1]);
                actionTitleText.text = "Fuse Equipment";
                // Time and cost are only computed once two pieces are picked, because both
                // formulas read fuseEquipment[0] and fuseEquipment[1].
                ready = fuseEquipment.Count == 2;
                actionDescText.text = ready ? "Takes " + DisplayConversions.FormatTime_D_H_M_S(CalculateFusionTime(fuseEquipment[0], fuseEquipment[1]) / (float)fusionSpeedBonus, 2) + " at a forge." : "Pick two pieces of equipment to fuse.";
                if (ready)
                    costs.Add(GetFusionCost());
                break;
            default:
                // The single-piece modes show nothing until a piece is chosen: the panel is hidden
                // and the button state is left as it was.
                if (selectedEquip == null)
                {
                    CustomFunctions.HideObject(actionPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                    return;
                }
                selectedItemSlot.AddItem(selectedEquip);
                actionTitleText.text = blacksmithMode + " " + selectedEquipData.name;
                switch (blacksmithMode)
                {
                    case BlacksmithMode.Salvage:
                        actionDescText.text = "Break it down into " + new Resource(CustomFunctions.GetSalvageMatFromTier(GetTier(selectedEquip.level)), 0).DisplayName() + ".";
                        // Salvage has no cost; a locked piece can be viewed but not salvaged.
                        ready = !selectedEquip.locked;
                        break;
                    case BlacksmithMode.Enhance:
                        actionDescText.text = "Raise its level, with a chance to raise its rarity.";
                        costs.Add(GetActionCost(selectedEquip, 10, enhanceCostBonus));
                        break;
                    case BlacksmithMode.Reroll:
                        actionDescText.text = "Reroll its stats as if it just dropped.";
                        // The reroll price divides by the global blacksmith cost modifier alone,
                        // with half the enhance multiplier.
                        costs.Add(GetActionCost(selectedEquip, 5, GM.GetGlobalModValue(GlobalModTypes.blacksmithAllCosts, true, ModType.mult)));
                        break;
                    // Any other mode shows the piece but keeps the button disabled.
                    default:
                        ready = false;
                        break;
                }
                break;
        }
        // The craft material is passed only in Craft mode, where selectedEquipData is the recipe.
        actionButton.interactable = ShowCosts(costs, blacksmithMode == BlacksmithMode.Craft ? GetCraftMaterial(selectedEquipData) : null) && ready;
    }

    /// <summary>
    /// Modes without a case here (None, Upgrade and Database) do nothing when the button is
    /// pressed.
    /// </summary>
    public void PerformAction()
    {
        switch (blacksmithMode)
        {
            case BlacksmithMode.Salvage: SalvageItem(); break;
            case BlacksmithMode.Enhance: EnhanceItem(); break;
            case BlacksmithMode.Reroll: RerollItem(); break;
            case BlacksmithMode.Craft: CraftItem(); break;
            case BlacksmithMode.Fusion: FuseItems(); break;
        }
    }

    /// <summary>
    /// Both the resource and the material are checked before anything is spent, so a failed check
    /// takes nothing. The message names both amounts.
    /// </summary>
    private bool Pay(Resource cost, Item material = null)
    {
        if (!GM.player.CanAffordResource(cost) || (material != null && !GM.player.CanAffordItem(material, GM)))
        {
            GM.PopUpBox("You Can't Afford That", "You need " + DisplayConversions.Display_KMBT(cost.amount) + " " + cost.DisplayName() + (material == null ? "" : " and " + material.quantity + " " + material.GetData().name) + " for that.", 3, Feature.blacksmith, "Icons/UI/exclamation", null);
            return false;
        }
        GM.player.SpendResource(cost.type, cost.amount);
        if (material != null)
            GM.inventoryMgr.DestroyMaterial(material.id, material.quantity, Feature.blacksmith);
        return true;
    }

    /// <summary>
    /// Keeps the panel open on the same piece while it is still in the inventory, as after an
    /// enhance or reroll, and clears the selection once the piece is gone.
    /// </summary>
    private void RefreshAfterAction()
    {
        GM.inventoryUI.UpdateUI(ItemType.equipment);
        ChangeEquipPage(0);
        if (selectedEquip != null && GM.player.inv.equipment.Contains(selectedEquip))
            ShowAction();
        else
            ClearSelection();
        UpdateFeatureXpBar();
    }

    /// <summary>
    /// selectedEquip is cleared before the refresh, so the panel closes instead of showing the
    /// removed piece.
    /// </summary>
    public void SalvageItem()
    {
        if (selectedEquip == null || selectedEquip.locked)
            return;
        SalvageItem(false, selectedEquip);
        selectedEquip = null;
        RefreshAfterAction();
    }

    //breaks the equipment down into salvage; auto is salvage on pickup, outside the blacksmith screen
    public void SalvageItem(bool auto, Equipment equip)
    {
        // Level 27 gives tier 2. With a salvageTierBonus of 1.25 there is a 0.2 chance of tier 3's
        // material instead, and tier 14 never rises.
        int tier = GetTier(equip.level);
        if (tier < 14 && CustomFunctions.GetRandomNumber(0, 1) < 1 - 1 / salvageTierBonus)
            tier++;
        // Rarity value 1 at level 20 gives (2 + 1) × (1 + 4) = 15, before salvageBonus is applied.
        double amount = (2 + (int)equip.rarity) * (1 + equip.level / 5) * salvageBonus;
        GM.player.GainResource(CustomFunctions.GetSalvageMatFromTier(tier), amount, GM);
        GM.player.inv.equipment.Remove(equip);
        // The feature and party are looked up again here instead of read from the cached fields;
        // XP is 2 × level × xpBonus.
        GM.player.GetFeature(Feature.blacksmith).GainXP(equip.level * 2 * xpBonus, GM, GM.heroMgr.GetParty(Activities.forge));
        if (!auto)
            GM.PopUpMessage("Salvaged " + equip.GetData().name + " for " + DisplayConversions.Display_KMBT(amount) + " " + new Resource(CustomFunctions.GetSalvageMatFromTier(tier), 0).DisplayName());
    }

    /// <summary>
    /// Pays first and returns if payment fails, so nothing changes without payment.
    /// </summary>
    public void EnhanceItem()
    {
        if (selectedEquip == null || !Pay(GetActionCost(selectedEquip, 10, enhanceCostBonus)))
            return;
        //stats grow with the level (and rarity) the way a drop's stats are rolled
        double dataLevel = selectedEquip.GetData().level, oldLevel = selectedEquip.level;
        // The level rises by 5 % times enhanceQualityBonus, rounded, and by at least 1: level 40
        // becomes 42, and level 5 becomes 6 because 0.25 rounds to 0.
        selectedEquip.level += Math.Max(1, Math.Round(selectedEquip.level * 0.05 * enhanceQualityBonus));
        double rarityMult = 1;
        // There is a 10 % chance of the next rarity, but only when the enum defines one, so the
        // top rarity never moves.
        if (CustomFunctions.GetRandomNumber(0, 1) < 0.1 && Enum.IsDefined(typeof(Rarity), selectedEquip.rarity + 1))
        {
            // Going from rarity 2 to 3 gives (1 + 0.36) / (1 + 0.24) ≈ 1.097, so every stat also
            // grows by about 9.7 %.
            rarityMult = (1 + ((int)selectedEquip.rarity + 1) * 0.12) / (1 + (int)selectedEquip.rarity * 0.12);
            selectedEquip.rarity++;
        }
        // Each stat is scaled by the rarity factor times the ratio of base stat values at the new
        // and old midpoints between data level and item level. oldLevel is saved before the raise
        // for this reason.
        foreach (EquipMod mod in selectedEquip.attributes)
            mod.amount *= rarityMult * Equipment.GetBaseStatValue(mod.stat, (dataLevel + selectedEquip.level) / 2) / Equipment.GetBaseStatValue(mod.stat, (dataLevel + oldLevel) / 2);
        blacksmithFeature.GainXP(selectedEquip.level * 5 * xpBonus, GM, blacksmithParty);
        RefreshAfterAction();
    }

    public void RerollItem()
    {
        if (selectedEquip == null)
            return;
        Resource cost = GetActionCost(selectedEquip, 5, GM.GetGlobalModValue(GlobalModTypes.blacksmithAllCosts, true, ModType.mult));
        if (!Pay(cost))
            return;
        // The refund chance is 1 − 1/freeRerollBonus, so at a bonus of 1 there is never a refund.
        // A refund returns the full cost right after it was paid.
        if (CustomFunctions.GetRandomNumber(0, 1) < 1 - 1 / freeRerollBonus)
            GM.player.GainResource(cost.type, cost.amount, GM);
        // A new piece with the same id and level replaces the old one at the same list position
        // and keeps its lock. If the old piece is not in the inventory, nothing is replaced, but
        // XP is still granted.
        Equipment rolled = new Equipment(selectedEquip.id, GM, selectedEquip.level, 0, 1, 1, false, (float)rerollQualityBonus);
        rolled.locked = selectedEquip.locked;
        int index = GM.player.inv.equipment.IndexOf(selectedEquip);
        if (index >= 0)
            GM.player.inv.equipment[index] = rolled;
        blacksmithFeature.GainXP(rolled.level * 5 * xpBonus, GM, blacksmithParty);
        // The selection moves to the new piece, so RefreshAfterAction finds it in the inventory
        // and keeps the panel open.
        selectedEquip = rolled;
        RefreshAfterAction();
    }

    /// <summary>
    /// Returns the first idle forge in list order, or null when every forge is busy.
    /// </summary>
    private BlacksmithForge GetIdleForge()
    {
        return GM.player.blacksmith.blacksmithForges.Find(forge => forge.IsIdle());
    }

    /// <summary>
    /// There is space when a forge is idle or the queue holds fewer entries than
    /// CalculateMaxForgeQueues allows; otherwise it warns and returns false. It is checked before
    /// payment, so a full blacksmith takes nothing.
    /// </summary>
    private bool HasForgeOrQueueSpace()
    {
        if (GetIdleForge() != null || GM.player.blacksmith.blacksmithQueues.Count < GM.player.blacksmith.CalculateMaxForgeQueues(GM))
            return true;
        GM.PopUpBox("The Forges Are Busy", "Every forge is busy and the queue is full.  Wait for a forge to finish.", 3, Feature.blacksmith, "Icons/UI/exclamation", null);
        return false;
    }

    public void CraftItem()
    {
        ItemData data = selectedEquipData;
        if (data == null || data.blacksmithLevelReq > blacksmithFeature.level || !HasForgeOrQueueSpace())
            return;
        Resource cost = GetCraftCost(data);
        Item material = GetCraftMaterial(data);
        if (!Pay(cost, material))
            return;
        // The idle forge is looked up after payment. With no idle forge, the queue entry stores
        // the cost and material paid so that CancelQueue can refund a share.
        BlacksmithForge forge = GetIdleForge();
        if (forge != null)
            forge.LoadItemForCrafting(data);
        else
            GM.player.blacksmith.AddBlacksmithCraftQueue(data.id, new List<Resource> { cost }, new List<Item> { material });
        LoadForgeSlots();
        LoadQueueSlots();
        ShowAction();
    }

    public void FuseItems()
    {
        if (fuseEquipment.Count < 2 || !HasForgeOrQueueSpace())
            return;
        Resource cost = GetFusionCost();
        if (!Pay(cost))
            return;
        // The pieces leave the inventory as soon as the fusion starts or is queued; CancelQueue
        // puts queued ones back.
        foreach (Equipment equip in fuseEquipment)
            GM.player.inv.equipment.Remove(equip);
        // A queue entry gets its own copy of the list, because fuseEquipment is cleared right
        // after. Fusion pays no material, so the entry's item list is empty.
        BlacksmithForge forge = GetIdleForge();
        if (forge != null)
            forge.LoadItemsForFusion(GM, fuseEquipment[0], fuseEquipment[1]);
        else
            GM.player.blacksmith.AddBlacksmithFusionQueue(new List<Equipment>(fuseEquipment), new List<Resource> { cost }, new List<Item>());
        fuseEquipment.Clear();
        LoadForgeSlots();
        LoadQueueSlots();
        RefreshAfterAction();
    }

    /// <summary>
    /// Levels 10 and 20 give 600 + 30 × 60 = 2400, before ShowAction divides by fusionSpeedBonus.
    /// </summary>
    public float CalculateFusionTime(Equipment equip1, Equipment equip2)
    {
        return (float)(600 + (equip1.level + equip2.level) * 60);
    }

    /// <summary>
    /// Builds a piece at the recipe's level, passing the value of upgrade 800 and the forge's
    /// craftingBonus to the Equipment constructor. It counts the piece in the crafted metric and
    /// adds it to the inventory; XP is 20 × level × xpBonus.
    /// </summary>
    public void CompleteCraftingItem(int itemId, float craftingBonus)
    {
        ItemData data = ItemDB.GetItemData(itemId);
        Equipment crafted = new Equipment(itemId, GM, data.level, 0, GM.player.blacksmith.GetFeatureUpgValue(800), 1, true, craftingBonus);
        GM.player.inv.GetItemMetrics(itemId).UpdateMetric(MetricType.crafted, 1);
        GM.inventoryMgr.GainItem(crafted, false, Feature.blacksmith, false);
        GM.player.GetFeature(Feature.blacksmith).GainXP(data.level * 20 * xpBonus, GM, GM.heroMgr.GetParty(Activities.forge));
    }

    //two pieces become one: the higher one, raised by part of the lower one
    public void CompleteFusion(BlacksmithForge forge)
    {
        // Both pieces are read from the forge, so the forge must hold two.
        Equipment a = forge.fusionEquipment[0], b = forge.fusionEquipment[1];
        // Ties go to the first piece, so with equal levels a counts as the higher one.
        Equipment high = a.level >= b.level ? a : b, low = high == a ? b : a;
        // Two pieces with the same id become a random fuse-only item when that list is not empty;
        // otherwise the result keeps the higher piece's id.
        int id = a.id == b.id && ItemDB.fuseOnlyEquips.Count > 0 ? CustomFunctions.GetRandomItemInList(ItemDB.fuseOnlyEquips) : high.id;
        Rarity rarity = a.rarity > b.rarity ? a.rarity : b.rarity;
        // Levels 40 and 20 at a fusionQualityBonus of 1 give 40 + 20 × 0.25 = 45. The better
        // rarity of the two is kept.
        double level = high.level + low.level * 0.25 * fusionQualityBonus;
        Equipment fused = new Equipment(id, GM, level, (int)rarity, 1, 1, true, (float)(forge.craftingBonus * fusionQualityBonus));
        GM.inventoryMgr.GainItem(fused, false, Feature.blacksmith, false);
        GM.player.GetFeature(Feature.blacksmith).GainXP(level * 15 * xpBonus, GM, GM.heroMgr.GetParty(Activities.forge));
    }

    /// <summary>
    /// Hands queue entries out first-in-first-out, one per idle forge in forge order, until the
    /// queue runs empty. An entry with an itemId above 0 is a craft; any other entry is a fusion.
    /// </summary>
    public void CheckBlacksmithQueue()
    {
        List<BlacksmithQueue> queues = GM.player.blacksmith.blacksmithQueues;
        foreach (BlacksmithForge forge in GM.player.blacksmith.blacksmithForges)
        {
            if (queues.Count == 0)
                break;
            if (!forge.IsIdle())
                continue;
            BlacksmithQueue queue = queues[0];
            queues.RemoveAt(0);
            if (queue.itemId > 0)
                forge.LoadItemForCrafting(ItemDB.GetItemData(queue.itemId));
            else
                forge.LoadQueueForFusion(GM, queue);
        }
        LoadQueueSlots();
    }

    /// <summary>
    /// Picks evenly among busy forges, whether crafting or fusing, and returns null when none is
    /// busy.
    /// </summary>
    public BlacksmithForge GetRandomInProgressCraft()
    {
        List<BlacksmithForge> busy = GM.player.blacksmith.blacksmithForges.FindAll(forge => !forge.IsIdle());
        return busy.Count == 0 ? null : CustomFunctions.GetRandomItemInList(busy);
    }

    /// <summary>
    /// With 3 forges and 5 slots, slots 0–2 load forges and slots 3–4 are hidden; forges beyond the
    /// slot count have no slot.
    /// </summary>
    public void LoadForgeSlots()
    {
        List<BlacksmithForge> forges = GM.player.blacksmith.blacksmithForges;
        for (int i = 0; i < forgeSlots.Length; i++)
        {
            if (i < forges.Count)
                forgeSlots[i].LoadSlot(forges[i]);
            else
                forgeSlots[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows entries in queue order, hides the unused slots, and writes the count against the
    /// limit, such as "2 / 4".
    /// </summary>
    public void LoadQueueSlots()
    {
        List<BlacksmithQueue> queues = GM.player.blacksmith.blacksmithQueues;
        for (int i = 0; i < queueSlots.Length; i++)
        {
            if (i < queues.Count)
                queueSlots[i].LoadQueueSlot(queues[i]);
            else
                queueSlots[i].gameObject.SetActive(false);
        }
        queueCountText.text = queues.Count + " / " + GM.player.blacksmith.CalculateMaxForgeQueues(GM);
    }

    /// <summary>
    /// A fusion entry must hold two pieces, since both names are read. The percentage shown comes
    /// from the same GetRefundRate that CancelQueue uses.
    /// </summary>
    public void ShowQueueDetails(BlacksmithQueue queue)
    {
        selectedQueue = queue;
        CustomFunctions.ShowObject(queuePanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        string what = queue.itemId > 0 ? "Crafting a " + ItemDB.GetItemData(queue.itemId).name : "Fusing a " + queue.fusionEquipment[0].GetData().name + " with a " + queue.fusionEquipment[1].GetData().name;
        queueText.text = what + "\n\nCanceling refunds " + DisplayConversions.Percentage(GetRefundRate(), 0) + " of what was paid" + (queue.itemId > 0 ? "." : " and returns the equipment.");
    }

    /// <summary>
    /// 0.5 plus 0.25 per level of upgrade 902, capped at 1: level 0 refunds 50 %, level 1 refunds
    /// 75 %, and level 2 or more refunds everything.
    /// </summary>
    private double GetRefundRate()
    {
        return Math.Min(1, 0.5 + 0.25 * GM.player.blacksmith.GetFeatureUpgrade(902).level);
    }

    public void CancelQueue()
    {
        if (selectedQueue == null)
            return;
        double rate = GetRefundRate();
        foreach (Resource res in selectedQueue.resourcedPaid)
            GM.player.GainResource(res.type, res.amount * rate, GM);
        // Item quantities are cut to whole numbers with at least 1 returned: 3 items at 50 %
        // return 1, and 1 item at 50 % still returns 1.
        foreach (Item item in selectedQueue.itemsPaid)
            GM.inventoryMgr.GainItem(new Item(item.id, Math.Max(1, (int)(item.quantity * rate))), false, Feature.blacksmith, false);
        // Fusion pieces always come back whole, whatever the refund rate.
        foreach (Equipment equip in selectedQueue.fusionEquipment)
            GM.player.inv.equipment.Add(equip);
        GM.player.blacksmith.blacksmithQueues.Remove(selectedQueue);
        selectedQueue = null;
        LoadQueueSlots();
        ChangeEquipPage(0);
        CustomFunctions.HideObject(queuePanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Recomputes every bonus field from global modifiers and blacksmith upgrade values. It must
    /// run after worker or upgrade changes, because the formulas read these fields rather than
    /// their sources.
    /// </summary>
    public void UpdateBonuses()
    {
        blacksmithFeature = GM.player.GetFeature(Feature.blacksmith);
        blacksmithParty = GM.heroMgr.GetParty(Activities.forge);
        Blacksmith bs = GM.player.blacksmith;
        // Only the part of the worker bonus above 1 is scaled by upgrade 500: a worker bonus of
        // 1.1 with an upgrade value of 2 gives 1 + 0.1 × 2 = 1.2.
        double workerMult = (blacksmithFeature.GetWorkerBonus(.01, GM) - 1) * bs.GetFeatureUpgValue(500) + 1;
        // The party effect and the worker multiplier speed up crafting and fusion alike.
        double speedMult = blacksmithParty.CalculatePartyEffect() * workerMult;
        double allCost = GM.GetGlobalModValue(GlobalModTypes.blacksmithAllCosts, true, ModType.mult);
        craftSpeedBonus = GM.GetGlobalModValue(GlobalModTypes.craftingSpeed, true, ModType.mult) * bs.GetFeatureUpgValue(700) * speedMult;
        fusionSpeedBonus = GM.GetGlobalModValue(GlobalModTypes.fusionSpeed, true, ModType.mult) * bs.GetFeatureUpgValue(1100) * speedMult;
        craftCostBonus = GM.GetGlobalModValue(GlobalModTypes.craftCost, true, ModType.mult) * bs.GetFeatureUpgValue(903) * allCost;
        fusionCostBonus = GM.GetGlobalModValue(GlobalModTypes.fusionCost, true, ModType.mult) * bs.GetFeatureUpgValue(1101) * allCost;
        enhanceCostBonus = GM.GetGlobalModValue(GlobalModTypes.enhanceCost, true, ModType.mult) * bs.GetFeatureUpgValue(401) * allCost;
        enhanceQualityBonus = GM.GetGlobalModValue(GlobalModTypes.enhanceQuality, true, ModType.mult) * bs.GetFeatureUpgValue(402);
        fusionQualityBonus = GM.GetGlobalModValue(GlobalModTypes.fusionQuality, true, ModType.mult);
        craftRarityBonus = GM.GetGlobalModValue(GlobalModTypes.craftRarity, true, ModType.mult) * bs.GetFeatureUpgValue(800);
        salvageBonus = GM.GetGlobalModValue(GlobalModTypes.allBlacksmithResources, true, ModType.mult) * bs.GetFeatureUpgValue(101);
        salvageTierBonus = GM.GetGlobalModValue(GlobalModTypes.salvageTierBoost, true, ModType.mult) * bs.GetFeatureUpgValue(102);
        rerollQualityBonus = GM.GetGlobalModValue(GlobalModTypes.rerollQuality, true, ModType.mult) * bs.GetFeatureUpgValue(202);
        freeRerollBonus = GM.GetGlobalModValue(GlobalModTypes.freeRerollChance, true, ModType.mult) * bs.GetFeatureUpgValue(201);
        // XP uses a single upgrade value and no global modifier.
        xpBonus = bs.GetFeatureUpgValue(100);
    }

    public void UpdateBlacksmithUpgradePoints()
    {
        availableUpgPoints = GM.player.blacksmith.GetAvailableUpgPoints(GM, GM.player.GetFeature(Feature.blacksmith));
        currentUpgPointsText.text = availableUpgPoints.ToString("n0");
    }

    /// <summary>
    /// A null cost means the point cannot be bought, so nothing happens. Otherwise the point is
    /// paid for before it is added, and the shown points and bonuses are refreshed.
    /// </summary>
    public void BuyUpgradePoint(int which)
    {
        Resource cost = GM.player.blacksmith.GetUpgradePointCost(which);
        if (cost == null || !Pay(cost))
            return;
        GM.player.blacksmith.BuyUpgradePoint(which);
        UpdateBlacksmithUpgradePoints();
        UpdateOverlayBonuses();
    }

    public void LoadUpgradeNodes()
    {
        foreach (FeatureUpgradeNode node in featureUpgradeNodes)
            node.LoadUpgrade(Feature.blacksmith);
    }

    /// <summary>
    /// Each still-locked node unlocks once every required node has reached its required level;
    /// unlockNodeRequired and unlockLevelsRequired are read as pairs by index. id is the upgrade
    /// just raised and only selects the message.
    /// </summary>
    public void CheckForUnlocks(int id)
    {
        foreach (FeatureUpgradeNode node in featureUpgradeNodes)
        {
            if (node.upgrade.unlocked)
                continue;
            bool unlocked = true;
            for (int i = 0; i < node.data.unlockNodeRequired.Count; i++)
                if (GM.player.blacksmith.GetFeatureUpgrade(node.data.unlockNodeRequired[i]).level < node.data.unlockLevelsRequired[i])
                    unlocked = false;
            if (unlocked)
                node.UnlockNode(Feature.blacksmith);
        }

        switch (id)
        {
            case 200:
            case 400:
            case 1000:
                GM.PopUpBox("Blacksmith Function Unlocked", "The blacksmith learned something new: " + FeatureUpgradeData.GetFeatureUpgradeData(Feature.blacksmith, id).name + "!  Pick it from the blacksmith's functions.", 3, Feature.blacksmith, "Icons/UI/exclamation", null);
                break;
            // Only the first three craft-only recipes in list order, or fewer if the list is
            // shorter, become craftable.
            case 600:
                //the first recipes come with crafting
                foreach (int itemId in ItemDB.craftOnlyEquips.GetRange(0, Math.Min(3, ItemDB.craftOnlyEquips.Count)))
                    GM.player.inv.GetItemMetrics(itemId).UnlockCrafting();
                GM.PopUpBox("Crafting Unlocked", "The blacksmith can now craft equipment from recipes.  A few recipes are ready to go!", 3, Feature.blacksmith, "Icons/UI/exclamation", null);
                break;
            case 301:
                GM.PopUpBox("New Expedition Type Available", "You can now send expeditions to investigate inactive wells!", 3, Feature.blacksmith, "Icons/Expedition/well", null);
                break;
        }
    }

    /// <summary>
    /// The node is remembered so that ConfirmAction knows which one to upgrade.
    /// </summary>
    public void ShowUpgradeConfirmationBox(FeatureUpgradeNode node)
    {
        CustomFunctions.ShowObject(confirmationPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        selectedUpgNode = node;
        confirmationImage.sprite = node.upgradeImage.sprite;
        confirmationText.text = "Confirm upgrading\n\n<smallcaps>" + node.data.name + "</smallcaps>\n(" + node.data.desc + ")?";
    }

    /// <summary>
    /// Upgrades the remembered node, if there is one, then closes the box through CancelAction,
    /// which also forgets the node.
    /// </summary>
    public void ConfirmAction()
    {
        if (selectedUpgNode != null)
            selectedUpgNode.Upgrade();
        CancelAction();
    }

    public void CancelAction()
    {
        selectedUpgNode = null;
        CustomFunctions.HideObject(confirmationPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Works as a toggle: an open overlay is closed, and a closed one opens with fresh points and
    /// bonuses.
    /// </summary>
    public void ShowFeatureOverlay()
    {
        if (featureOverlayPanel.activeSelf)
        {
            CustomFunctions.HideObject(featureOverlayPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
            return;
        }
        CustomFunctions.ShowObject(featureOverlayPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        UpdateBlacksmithUpgradePoints();
        UpdateOverlayBonuses();
    }

    /// <summary>
    /// Cost bonuses are divisors, so they are shown inverted: a craftCostBonus of 2 is passed to
    /// Xmult as 0.5.
    /// </summary>
    public void UpdateOverlayBonuses()
    {
        blacksmithBonusesText.text =
            DisplayConversions.Xmult(craftSpeedBonus) + " crafting speed\n" +
            DisplayConversions.Xmult(fusionSpeedBonus) + " fusion speed\n" +
            DisplayConversions.Xmult(1 / craftCostBonus) + " crafting cost\n" +
            DisplayConversions.Xmult(1 / fusionCostBonus) + " fusion cost\n" +
            DisplayConversions.Xmult(1 / enhanceCostBonus) + " enhance cost\n" +
            DisplayConversions.Xmult(enhanceQualityBonus) + " enhance quality\n" +
            DisplayConversions.Xmult(craftRarityBonus) + " crafted rarity\n" +
            DisplayConversions.Xmult(salvageBonus) + " salvage\n" +
            DisplayConversions.Xmult(rerollQualityBonus) + " reroll quality\n" +
            GM.player.blacksmith.blacksmithForges.Count + " forges, " + GM.player.blacksmith.CalculateMaxForgeQueues(GM) + " queues";
    }

    public void UpdateFeatureXpBar()
    {
        blacksmithXpBar.value = blacksmithFeature.GetXpPercentage();
        blacksmithXpText.text = blacksmithFeature.GetXpString();
        blacksmithLevelText.text = blacksmithFeature.level.ToString("n0");
    }

    /// <summary>
    /// Only +1 and −1 change the worker count; any other value just refreshes. Bonuses are
    /// recomputed because the worker count feeds the speed multiplier, and the building slot with
    /// id 20 is refreshed too.
    /// </summary>
    public void ChangeWorkerAmount(int amount)
    {
        if (amount == 1)
            blacksmithFeature.AddWorker(GM);
        else if (amount == -1)
            blacksmithFeature.RemoveWorker(GM);
        workersText.text = blacksmithFeature.assignedWorkers.ToString("n0");
        UpdateBonuses();
        GM.fortressMgr.GetBuildingSlot(20).UpdateWorkers();
    }

    /// <summary>
    /// Flips the saved flag, then uses SetIsOnWithoutNotify to match the toggle to it without
    /// firing the toggle's listener again.
    /// </summary>
    public void ToggleQuickSalvage()
    {
        GM.player.blacksmith.quickSalvage = !GM.player.blacksmith.quickSalvage;
        quickSalvageToggle.SetIsOnWithoutNotify(GM.player.blacksmith.quickSalvage);
    }

    public void ToggleConfirmUpgrades()
    {
        GM.player.blacksmith.confirmUpgrades = !GM.player.blacksmith.confirmUpgrades;
        confirmUpgradesToggle.SetIsOnWithoutNotify(GM.player.blacksmith.confirmUpgrades);
    }

    //new equipment at or below this rarity is salvaged when it drops (-1: never)
    public void ChangeAutoSalvageRarity(int change)
    {
        // max is the number of Rarity values minus one, so with 5 values the setting runs from −1
        // to 4 and steps past either end stop there.
        int max = Enum.GetValues(typeof(Rarity)).Length - 1;
        GM.player.blacksmith.rarityAutoSalvage = Mathf.Clamp(GM.player.blacksmith.rarityAutoSalvage + change, -1, max);
        autoSalvageText.text = AutoSalvageString();
    }

    /// <summary>
    /// Any negative value reads "Off"; 2 reads as rarity 2's display name followed by "and below".
    /// </summary>
    private string AutoSalvageString()
    {
        int r = GM.player.blacksmith.rarityAutoSalvage;
        return r < 0 ? "Off" : DisplayConversions.FormatRarityString((Rarity)r) + " and below";
    }
}
