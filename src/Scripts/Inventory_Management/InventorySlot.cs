/*
 * Drives one slot in the game's item grids. Each Add or Load method fills the same UI images and
 * texts from a different source: owned items, item definitions, enemies, resources, artifacts,
 * books, research or garden upgrades. ClearSlot and LockSlot reset the slot. Tooltip text is not
 * kept on the slot; it is written into the shared GM.tooltipPopup.tooltips dictionary under the
 * tooltip image's object name, which Awake randomizes. ShowGlowSprite turns a rarity into a glow
 * sprite and frame colour, while SetPropertySlots, HideAllPropertySlots and UpdateLockImage keep
 * the property pips and lock icon in step with the current item. Clicks come back through UseItem
 * and QuickFunction, which use slotLocation and the current manager mode to decide which GM
 * manager receives the slot, its item or its data.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Public fields are serialized by Unity, so they can be assigned in the inspector. Optional parts
/// such as removeButton, lockImage, elementImage, requiredLevelBG and selectButton are null-checked
/// in most methods, so one prefab layout can leave them out. Most fill methods use icon, glowImage,
/// frame, quantityText and tooltipImage without checks.
/// </summary>
public class InventorySlot : MonoBehaviour
{
    /// <summary>
    /// Central reference for the player, the managers and the tooltip dictionary. Every method that
    /// writes a tooltip or reads player state goes through it, so it must be assigned before any of
    /// them runs.
    /// </summary>
    public GameManager GM;
    /// <summary>
    /// Selects behaviour in UseItem, QuickFunction, CopySlot, UpdateCooldown and ClearSlot. In
    /// AddItem it also decides whether an active blacksmith mode re-enables the select button.
    /// </summary>
    public Feature slotLocation;
    public Image icon;
    /// <summary>
    /// Owned item instance, set by AddItem, AddItemCombatReward, AddDonateItem and
    /// LoadEquippedEquipment and reset to null by ClearSlot. Lock toggling, property pips,
    /// cooldowns and most click actions read it.
    /// </summary>
    public Item item;
    /// <summary>
    /// Item definition used by the database, crafting, brewing, distiller and found-in-map slots.
    /// ClearSlot does not reset it, so it keeps the last definition until another method replaces
    /// it. ShowGlowSprite and SelectItem also read it.
    /// </summary>
    public ItemData data;
    /// <summary>
    /// Player metrics for data, filled by AddDatabaseConsumable and AddDatabaseMaterial and handed
    /// to the ShowDbEntry calls in UseItem.
    /// </summary>
    public ItemMetrics playerItemData;
    /// <summary>
    /// glowImage shows the rarity sprite and is hidden by setting its colour to clear rather than
    /// by deactivation; frame carries the rarity colour.
    /// </summary>
    public Image glowImage, frame;
    public Button removeButton;
    /// <summary>
    /// Toggled only through EnableButton and DisableButton, which both tolerate a null reference.
    /// </summary>
    public AdvancedButton selectButton;
    public TextMeshProUGUI quantityText;
    public Image tooltipImage;
    /// <summary>
    /// Property pips. SetPropertySlots addresses indexes 0 to 3 and so expects at least four
    /// entries, while HideAllPropertySlots accepts any length.
    /// </summary>
    public Image[] specialPropertySlot;
    public Image lockImage, elementImage;
    /// <summary>
    /// Shown by UpdateCooldown only for explore bag slots whose item still has a positive cooldown.
    /// </summary>
    public Transform cooldownMask;
    public TextMeshProUGUI cooldownText;
    public Image requiredLevelBG;
    public TextMeshProUGUI requiredLevelText;
    /// <summary>
    /// Icon drawn by LockSlot in place of an item.
    /// </summary>
    public Sprite lockedImage;
    public TextMeshProUGUI costText;
    public Image costImage;
    /// <summary>
    /// Donation price and currency, kept by AddDonateItem so that CopySlot can pass them on to
    /// another slot.
    /// </summary>
    public double cost;
    public ResourceType resType;
    //glows
    public Sprite crappyGlow;
    /// <summary>
    /// One sprite per rarity, picked by ShowGlowSprite. commonGlow is also assigned directly by
    /// AddCraftingEquipment and for unfound database equipment.
    /// </summary>
    public Sprite commonGlow;
    public Sprite uncommonGlow;
    public Sprite rareGlow;
    public Sprite uberGlow;
    public Sprite epicGlow;
    public Sprite legendaryGlow;
    public Sprite mythicGlow;
    public Sprite divineGlow;
    public Sprite awesomeGlow;
    //slot icons
    public Sprite fullSlot;
    /// <summary>
    /// Pip sprites used by SetPropertySlots: fullSlot for an existing property and emptySlot for an
    /// open one.
    /// </summary>
    public Sprite emptySlot;

    /// <summary>
    /// Renames the tooltip image object to a random number string. That name is the key under which
    /// every fill method stores text in GM.tooltipPopup.tooltips, so slots need distinct names to
    /// keep separate tooltips.
    /// </summary>
    public void Awake()
    {
        //ensure every slot has a random name to generate a tooltip
        if (tooltipImage != null)
        {
            tooltipImage.gameObject.name = CustomFunctions.GetRandomNumber(0, 100).ToString();
        }
    }

    /// <summary>
    /// Shows an enemy entry. The glow follows the enemy type, and the real portrait and tooltip
    /// appear only once the player's beastiary entry records at least one kill.
    /// </summary>
    public void AddEnemy(EnemyData data)
    {
        if (data == null)
        {
            return;
        }
        gameObject.SetActive(true);
        HideAllPropertySlots();
        // Colours are set back to white first, because ClearSlot and the database methods can
        // leave icon and glow fully transparent.
        icon.color = Color.white;
        glowImage.color = Color.white;

        // Enemy types map to rarities for colour only: normal to common, minion to uncommon,
        // miniboss to rare, boss to epic, and rare to awesome. Any other type leaves the previous
        // glow sprite and frame in place.
        switch (data.enemyType)
        {
            case EnemyType.normal:
                ShowGlowSprite(Rarity.common);
                break;
            case EnemyType.miniboss:
                ShowGlowSprite(Rarity.rare);
                break;
            case EnemyType.minion:
                ShowGlowSprite(Rarity.uncommon);
                break;
            case EnemyType.boss:
                ShowGlowSprite(Rarity.epic);
                break;
            case EnemyType.rare:
                ShowGlowSprite(Rarity.awesome);
                break;
        }

        // Example: with 0 kills the slot shows the question-mark icon and hides the tooltip. With
        // 1 or more kills it loads the sprite from the Enemies resources folder by enemy id and
        // writes the name plus an italic description.
        if (GM.player.GetBeastiaryEntry(data.id, GM).metrics.GetMetricValue(MetricType.kills) > 0)
        {
            icon.sprite = Resources.Load<Sprite>("Enemies/" + data.id);
            tooltipImage.gameObject.SetActive(true);
            GM.tooltipPopup.tooltips[tooltipImage.name] =
                "<size=20>" + data.name + "</size>\n<i>" + data.desc + "</i>";
        }
        else
        {
            icon.sprite = Resources.Load<Sprite>("Icons/UI/questionMark");
            tooltipImage.gameObject.SetActive(false);
        }

        if (lockImage != null)
        {
            lockImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the slot with an owned item. Each item-type branch sets the tooltip, glow, quantity
    /// text, remove button, element icon and property pips. Types without a case keep only the
    /// common setup above the switch, and costBox changes only the consumable tooltip.
    /// </summary>
    public void AddItem(Item newItem, bool costBox = false)
    {
        if (newItem == null)
        {
            return;
        }
        gameObject.SetActive(true);
        item = newItem;
        // Icon and tooltip image are made visible before the switch so every branch starts from a
        // shown state. data is not assigned here, so any earlier definition stays in it.
        icon.sprite = item.GetData().image;
        icon.color = Color.white;
        glowImage.color = Color.white;
        tooltipImage.gameObject.SetActive(true);
        switch (item.GetData().type)
        {  ////if equipment show the below
            case ItemType.equipment:
                Equipment iTem = newItem.ConvertToEquipment();
                if (removeButton != null)
                {  //it can't be removed from the blacksmith
                    // The remove button is hidden once the blacksmith feature is unlocked and
                    // shown before that.
                    if (GM.player.GetFeature(Feature.blacksmith).unlocked)
                        removeButton.gameObject.SetActive(false);
                    else
                        removeButton.gameObject.SetActive(true);
                }
                GM.tooltipPopup.tooltips[tooltipImage.name] = iTem.BuildItemTooltop(GM, false, false, false);

                ShowGlowSprite(iTem.rarity);
                // Equipment never shows a count; the quantity text is cleared and the property
                // pips are drawn instead.
                quantityText.text = "";
                SetPropertySlots();
                // Only weapons can show an element icon, and only when the element is not none.
                // The sprite is loaded from Icons/Elements using the element's enum name.
                // Non-weapons always hide the icon.
                if (iTem.GetData().slot == EquipSlot.weapon && elementImage != null)
                {
                    if (iTem.element == Element.none)
                    {
                        elementImage.gameObject.SetActive(false);
                    }
                    else
                    {
                        elementImage.gameObject.SetActive(true);
                        elementImage.sprite = Resources.Load<Sprite>("Icons/Elements/" + iTem.element);
                    }
                }
                else if (elementImage != null)
                {
                    elementImage.gameObject.SetActive(false);
                }

                // In a blacksmith slot with an active mode, the required-level badge is hidden and
                // the select button re-enabled, so the item can be picked for that mode.
                if (slotLocation == Feature.blacksmith && GM.blacksmithMgr.blacksmithMode != BlacksmithMode.None)
                {
                    if (requiredLevelBG != null)
                        requiredLevelBG.gameObject.SetActive(false);
                    selectButton.interactable = true;
                }
                break;


            case ItemType.consumable:
                // costBox builds the tooltip from the item definition plus the stack quantity
                // instead of from the item itself.
                if (costBox)
                {
                    GM.tooltipPopup.tooltips[tooltipImage.name] =
                        item.GetData().GenerateUsableCostBoxTooltip(GM, item.quantity);
                }
                else
                {
                    GM.tooltipPopup.tooltips[tooltipImage.name] = newItem.BuildItemTooltop(GM, false, false, false);
                }
                ShowGlowSprite(item.GetData().rarity);
                quantityText.text = item.quantity.ToString();
                //it can't be removed if in the exploration slots
                if (removeButton != null)
                    removeButton.gameObject.SetActive(false);

                if (elementImage != null)
                    elementImage.gameObject.SetActive(false);

                HideAllPropertySlots();
                break;


            // Materials and special items share one branch: rarity glow, item tooltip and count,
            // with no remove button, element icon or pips.
            case ItemType.material:
            case ItemType.special:
                ShowGlowSprite(item.GetData().rarity);
                GM.tooltipPopup.tooltips[tooltipImage.name] = newItem.BuildItemTooltop(GM, false, false, false);
                quantityText.text = item.quantity.ToString();
                //it can't be removed if in the exploration slots
                if (removeButton != null)
                    removeButton.gameObject.SetActive(false);
                if (elementImage != null)
                    elementImage.gameObject.SetActive(false);
                HideAllPropertySlots();
                break;
        }
        // Runs for every type. UpdateLockImage shows the lock only for locked equipment and hides
        // it otherwise.
        UpdateLockImage();
    }

    /// <summary>
    /// Lighter fill for reward displays. It does not activate the game object, set a tooltip, or
    /// touch the remove button or element icon. It hides lockImage without a null check, so the
    /// reward slot layout needs one.
    /// </summary>
    public void AddItemCombatReward(Item newItem)
    {
        if (newItem == null)
        {
            return;
        }
        item = newItem;
        icon.sprite = item.GetData().image;
        icon.color = Color.white;
        glowImage.color = Color.white;
        lockImage.gameObject.SetActive(false);

        //if equipment show the below
        if (item.GetData().type == ItemType.equipment)
        {
            var equip = newItem.ConvertToEquipment();
            //if equipment, use the rarity sprite
            ShowGlowSprite(equip.rarity);
            quantityText.text = "";
            SetPropertySlots();
            return;
        }
        //if we get here, the item is an artifact OR consumable OR material With AN AMOUNT OF 1
        ShowGlowSprite(item.GetData().rarity);
        quantityText.text = item.quantity.ToString();

        HideAllPropertySlots();
    }

    /// <summary>
    /// Shows an ingredient the player already knows, with its real icon and material tooltip. The
    /// button is disabled before the null check, so a null definition still leaves an unclickable
    /// slot. qty shows only when showQty is true, formatted with group separators, e.g. 12500 as
    /// 12,500 under an English culture.
    /// </summary>
    public void AddKnownBrewIngedient(ItemData data, bool showQty = false, int qty = 0)
    {
        DisableButton();
        if (data == null)
        {
            return;
        }
        //reset
        icon.color = Color.white;
        if (showQty)
        {
            quantityText.text = qty.ToString("n0");
        }
        else
        {
            quantityText.text = "";
        }

        //we are a database ingredient now, turn off some features
        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        tooltipImage.gameObject.SetActive(true);
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        // The definition goes into data rather than item; SelectItem and ShowGlowSprite read data.
        this.data = data;
        icon.sprite = data.image;

        var tooltip = data.GenerateMaterialTooltip(GM);
        GM.tooltipPopup.tooltips[tooltipImage.name] = tooltip;

        ShowGlowSprite(data.rarity);
        HideAllPropertySlots();
    }

    /// <summary>
    /// Same reset as the known version, but the icon is the question mark and the tooltip image is
    /// hidden. The glow still reveals the ingredient's rarity.
    /// </summary>
    public void AddUnknownBrewIngedient(ItemData data)
    {
        DisableButton();
        if (data == null)
        {
            return;
        }
        //reset
        icon.color = Color.white;
        quantityText.text = "";

        //we are a database ingredient now, turn off some features
        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        tooltipImage.gameObject.SetActive(false);
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        this.data = data;
        icon.sprite = Resources.Load<Sprite>("Icons/UI/questionMark");
        ShowGlowSprite(data.rarity);
        HideAllPropertySlots();
    }

    /// <summary>
    /// Shows a craftable equipment definition with a tooltip from GenerateCraftEquipTooltip and a
    /// required blacksmith level badge. The select button is enabled only when the player's
    /// blacksmith level meets the requirement.
    /// </summary>
    public void AddCraftingEquipment(ItemData data, bool selectedItem = false)
    {
        if (data == null)
        {
            return;
        }
        this.data = data;
        icon.sprite = data.image;
        icon.color = Color.white;
        glowImage.color = Color.white;
        frame.color = MyColors.empty;
        tooltipImage.gameObject.SetActive(true);
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        //it can't be removed from the blacksmith
        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        var tooltip = data.GenerateCraftEquipTooltip(GM);
        // selectedItem appends a note that the shown stats are those of a common roll.
        if (selectedItem)
        {
            tooltip = tooltip + "\n\n<b>*Stats shown are for a common item, crafted stats could be higher or lower*</b>";
        }
        // Example: blacksmithLevelReq 5 with a blacksmith level of 3 appends the red requirement
        // line and disables the button. At level 5 or above the button is enabled. The same
        // comparison colours the badge text further down.
        if (data.blacksmithLevelReq > GM.player.GetFeature(Feature.blacksmith).level)
        {
            tooltip = tooltip + "\n\n<color=red><b>Blacksmith level " +
                data.blacksmithLevelReq.ToString() + " Required!<b></color>";
            DisableButton();
        }
        else
        {
            EnableButton();
        }
        GM.tooltipPopup.tooltips[tooltipImage.name] = tooltip;
        quantityText.text = "";
        if (elementImage != null)
            elementImage.gameObject.SetActive(false);

        //required level
        if (requiredLevelBG != null)
            requiredLevelBG.gameObject.SetActive(true);
        if (requiredLevelText != null)
        {
            requiredLevelText.text = data.blacksmithLevelReq.ToString();
            if (data.blacksmithLevelReq > GM.player.GetFeature(Feature.blacksmith).level)
            {
                requiredLevelText.color = Color.red;
            }
            else
            {
                requiredLevelText.color = Color.white;
            }
        }

        // The glow sprite is set directly instead of through ShowGlowSprite, so the frame keeps
        // the empty colour set above while the glow stays white from earlier.
        glowImage.sprite = commonGlow;
        HideAllPropertySlots();
    }

    /// <summary>
    /// Database entry for a consumable definition. The tooltip image is hidden in both branches;
    /// details are shown through UseItem's ShowDbEntry call, which receives the metrics stored
    /// here.
    /// </summary>
    public void AddDatabaseConsumable(ItemData data)
    {
        if (data == null)
        {
            return;
        }
        icon.color = Color.white;
        quantityText.text = "";

        //we are a database item now, turn off some features
        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        tooltipImage.gameObject.SetActive(false);
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        this.data = data;
        playerItemData = GM.player.inv.GetItemMetrics(data.id);
        // A TotalAcquired of zero or less means never obtained, which gives the question-mark icon
        // and no glow. Once acquired, the real icon shows and the glow follows the definition's
        // rarity, except for equipment, whose glow stays clear.
        if (playerItemData.TotalAcquired(data.type) <= 0)
        {
            icon.sprite = Resources.Load<Sprite>("Icons/UI/questionMark");
            glowImage.color = Color.clear;
        }
        else
        {
            icon.sprite = data.image;
            if (data.type == ItemType.equipment)
            {
                glowImage.color = Color.clear;
            }
            else
            {
                ShowGlowSprite(data.rarity);
                glowImage.color = Color.white;
            }
        }
        HideAllPropertySlots();
    }

    /// <summary>
    /// Database entry for an equipment definition. Unfound entries show a question mark, a ?????
    /// tooltip and a disabled button. Found entries show a tooltip with slot, description and
    /// discovery percentage, plus a glow for the best recorded rarity.
    /// </summary>
    public void AddDatabaseEquipment(ItemData data)
    {
        if (data == null)
        {
            return;
        }
        icon.color = Color.white;
        glowImage.color = Color.white;
        quantityText.text = "";
        if (elementImage != null)
            elementImage.gameObject.SetActive(false);
        //required level no longer used
        if (requiredLevelBG != null)
            requiredLevelBG.gameObject.SetActive(false);

        if (lockImage != null)
            lockImage.gameObject.SetActive(false);
        //we are a database item now, turn off some features
        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        this.data = data;
        var im = GM.player.inv.GetItemMetrics(data.id);
        // Shown in the tooltip with one decimal, e.g. 40 appears as 40.0.
        double discovered = im.GetMetricValue(MetricType.percentDiscovered);
        // Only the found branch activates the tooltip image; the unfound branch leaves its active
        // state as it was.
        if (im.TotalAcquired(ItemType.equipment) <= 0)
        {
            icon.sprite=Resources.Load<Sprite>("Icons/UI/questionMark");
            GM.tooltipPopup.tooltips[tooltipImage.name] = "?????";
            frame.color = MyColors.empty;
            glowImage.sprite=commonGlow;
            DisableButton();
        } else {
            icon.sprite=data.image;
            tooltipImage.gameObject.SetActive(true);
            GM.tooltipPopup.tooltips[tooltipImage.name] =
                "<smallcaps><b>" + data.name + "</b> - " + CustomFunctions.GetEquipmentSlotDescription(data.slot) +
                "</smallcaps>\n<size=15><i>" + data.desc + "</i></size>\n\n (" + discovered.ToString("n1")
                + "% Discovered)\n\nClick for details";
            // Rarity counters are checked from awesome down to common, and the first one with at
            // least one count sets the glow. Example: all counters above rare at 0 and rare at 2
            // gives rare. With nothing counted, crappy is used.
            if(im.GetMetricValue(MetricType.awesome)>=1)
            {
                ShowGlowSprite(Rarity.awesome);
            } 
            else if(im.GetMetricValue(MetricType.divine)>=1)
            {
                ShowGlowSprite(Rarity.divine);
            } 
            else if(im.GetMetricValue(MetricType.mythic)>=1)
            {
                ShowGlowSprite(Rarity.mythic);
            } 
            else if(im.GetMetricValue(MetricType.legendary)>=1)
            {
                ShowGlowSprite(Rarity.legendary);
            } 
            else if(im.GetMetricValue(MetricType.epic)>=1)
            {
                ShowGlowSprite(Rarity.epic);
            } 
            else if(im.GetMetricValue(MetricType.uber)>=1)
            {
                ShowGlowSprite(Rarity.uber);
            } 
            else if(im.GetMetricValue(MetricType.rare)>=1)
            {
                ShowGlowSprite(Rarity.rare);
            } 
            else if(im.GetMetricValue(MetricType.uncommon)>=1)
            {
                ShowGlowSprite(Rarity.uncommon);
            } 
            else if(im.GetMetricValue(MetricType.common)>=1)
            {
                ShowGlowSprite(Rarity.common);
            } 
            else
            {
                ShowGlowSprite(Rarity.crappy);
            }
            EnableButton();
        }
        HideAllPropertySlots();
    }

    /// <summary>
    /// Same pattern as AddDatabaseConsumable without the equipment exception: never acquired gives
    /// a question mark and a clear glow, otherwise the real icon and rarity glow.
    /// </summary>
    public void AddDatabaseMaterial(ItemData data)
    {
        if (data == null)
        {
            return;
        }
        icon.color = Color.white;
        quantityText.text = "";

        //we are a database item now, turn off some features
        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        tooltipImage.gameObject.SetActive(false);
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        this.data = data;
        playerItemData = GM.player.inv.GetItemMetrics(data.id);
        if (playerItemData.TotalAcquired(data.type) <= 0)
        {
            icon.sprite = Resources.Load<Sprite>("Icons/UI/questionMark");
            glowImage.color = Color.clear;
        }
        else
        {
            icon.sprite = data.image;
            ShowGlowSprite(data.rarity);
            glowImage.color = Color.white;
        }
        HideAllPropertySlots();
    }

    /// <summary>
    /// Shows a definition in the distiller list with its usable tooltip. DisableButton runs before
    /// the null check, and nothing in this method re-enables the button.
    /// </summary>
    public void AddDistillerItem(ItemData data)
    {
        DisableButton();
        if (data == null)
        {
            return;
        }
        this.data = data;
        icon.color = Color.white;
        icon.sprite = data.image;
        ShowGlowSprite(data.rarity);
        //it can't be removed
        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        tooltipImage.gameObject.SetActive(true);
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        string tooltip = data.GenerateUsableTooltip(GM);

        GM.tooltipPopup.tooltips[tooltipImage.name] = tooltip;
        HideAllPropertySlots();
    }

    /// <summary>
    /// Fills a donation slot. It stores item, price and currency, shows the stack count, and
    /// formats the price with Display_KMBT next to the currency sprite. It does not change game
    /// object activation, the lock icon or the pips.
    /// </summary>
    public void AddDonateItem(Item item, double cost, ResourceType resourceType)
    {
        if (item == null)
        {
            return;
        }
        this.item = item;
        this.cost = cost;
        this.resType = resourceType;
        icon.sprite = item.GetData().image;
        icon.color = Color.white;
        glowImage.color = Color.white;

        GM.tooltipPopup.tooltips[tooltipImage.name] =
            item.BuildItemTooltop(GM, false, false, false);

        ShowGlowSprite(item.GetData().rarity);
        quantityText.text = item.quantity.ToString();
        costText.text = DisplayConversions.Display_KMBT(cost);
        costImage.sprite = CustomFunctions.GetResourceSprite(resType);
    }

    /// <summary>
    /// Shows a material definition with its icon and rarity glow, but with no tooltip and a
    /// disabled button.
    /// </summary>
    public void AddFoundInMapMaterial(ItemData data)
    {
        DisableButton();
        if (data == null)
        {
            return;
        }
        icon.color = Color.white;
        quantityText.text = "";

        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        tooltipImage.gameObject.SetActive(false);
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        this.data = data;
        icon.sprite = data.image;
        ShowGlowSprite(data.rarity);
        HideAllPropertySlots();
    }

    /// <summary>
    /// Shows a resource stack. The glow is hidden before the null check, so a null resource still
    /// clears it. The quantity text shows res.amount, while the tooltip's "You have" line reads the
    /// player's own stock of that type, so the two numbers can differ.
    /// </summary>
    public void AddResource(Resource res)
    {
        HideGlowSprite();
        if (res == null)
        {
            return;
        }
        icon.sprite = res.DisplaySprite();
        frame.color = MyColors.empty;

        quantityText.text = DisplayConversions.Display_KMBT(res.amount);

        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        if (removeButton != null)
            removeButton.gameObject.SetActive(false);

        if (tooltipImage != null)
        {
            // Each super type colours the name with a fixed rarity: plant uber, premium awesome,
            // rare rare, dungeonDiver legendary, salvage uncommon, airship divine, and particle
            // mythic. Basic resources get no tooltip, and unlisted types leave the tooltip image
            // as it was.
            switch (res.GetSuperType())
            {
                case ResourceSuperType.basic:
                    tooltipImage.gameObject.SetActive(false);
                    break;
                case ResourceSuperType.plant:
                    GM.tooltipPopup.tooltips[tooltipImage.name] =
                        DisplayConversions.FormatRarityString(Rarity.uber, res.DisplayName()) + "\n\nYou have " +
                        DisplayConversions.Display_KMBT(GM.player.GetResource(res.type).amount);
                    tooltipImage.gameObject.SetActive(true);
                    break;
                case ResourceSuperType.premium:
                    GM.tooltipPopup.tooltips[tooltipImage.name] =
                        DisplayConversions.FormatRarityString(Rarity.awesome, res.DisplayName()) + "\n\nYou have " +
                        DisplayConversions.Display_KMBT(GM.player.GetResource(res.type).amount);
                    tooltipImage.gameObject.SetActive(true);
                    break;
                case ResourceSuperType.rare:
                    GM.tooltipPopup.tooltips[tooltipImage.name] =
                        DisplayConversions.FormatRarityString(Rarity.rare, res.DisplayName()) + "\n\nYou have " +
                        DisplayConversions.Display_KMBT(GM.player.GetResource(res.type).amount);
                    tooltipImage.gameObject.SetActive(true);
                    break;
                case ResourceSuperType.dungeonDiver:
                    GM.tooltipPopup.tooltips[tooltipImage.name] =
                        DisplayConversions.FormatRarityString(Rarity.legendary, res.DisplayName()) + "\n\nYou have " +
                        DisplayConversions.Display_KMBT(GM.player.GetResource(res.type).amount);
                    tooltipImage.gameObject.SetActive(true);
                    break;
                case ResourceSuperType.salvage:
                    GM.tooltipPopup.tooltips[tooltipImage.name] =
                        DisplayConversions.FormatRarityString(Rarity.uncommon, res.DisplayName()) + "\n\nYou have " +
                        DisplayConversions.Display_KMBT(GM.player.GetResource(res.type).amount);
                    tooltipImage.gameObject.SetActive(true);
                    break;
                case ResourceSuperType.airship:
                    GM.tooltipPopup.tooltips[tooltipImage.name] =
                        DisplayConversions.FormatRarityString(Rarity.divine, res.DisplayName()) + "\n\nYou have " +
                        DisplayConversions.Display_KMBT(GM.player.GetResource(res.type).amount);
                    tooltipImage.gameObject.SetActive(true);
                    break;
                case ResourceSuperType.particle:
                    GM.tooltipPopup.tooltips[tooltipImage.name] =
                        DisplayConversions.FormatRarityString(Rarity.mythic, res.DisplayName()) + "\n\nYou have " +
                        DisplayConversions.Display_KMBT(GM.player.GetResource(res.type).amount) +
                        "\n\nParticles are never consumed, only checked as an amount requirement";
                    tooltipImage.gameObject.SetActive(true);
                    break;
            }
        }
        HideAllPropertySlots();
    }

    /// <summary>
    /// Colours the quantity red. Equipment definitions have no count, so their quantity is set to 1
    /// first. Example: equipment becomes &lt;color=red&gt;1&lt;/color&gt;, and a stack showing 3
    /// becomes &lt;color=red&gt;3&lt;/color&gt;. It wraps whatever text is present, so each call
    /// adds another pair of tags.
    /// </summary>
    public void CannotAfford()
    {
        if (data != null)
        {
            if (data.type == ItemType.equipment)
            {
                quantityText.text = "1";
            }
        }
        quantityText.text = "<color=red>" + quantityText.text + "</color>";
    }

    /// <summary>
    /// Empties the slot visually and drops item. It leaves data, playerItemData, cost and the game
    /// object's active state as they were. The cooldown text is cleared, but the cooldown mask's
    /// visibility is not changed.
    /// </summary>
    public void ClearSlot()
    {
        item = null;
        icon.sprite = null;
        icon.color = Color.clear;
        glowImage.color = Color.clear;
        frame.color = MyColors.empty;
        if (elementImage != null)
            elementImage.gameObject.SetActive(false);
        //can't be removed
        if (removeButton != null)
            removeButton.gameObject.SetActive(false);
        //no tooltips needed
        if (tooltipImage != null)
            tooltipImage.gameObject.SetActive(false);
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);

        quantityText.text = "";

        //cooldown stuff
        if (cooldownText != null)
            cooldownText.text = "";

        //required level stuff
        if (slotLocation == Feature.blacksmith)
            if (requiredLevelBG != null)
                requiredLevelBG.gameObject.SetActive(false);

        HideAllPropertySlots();
    }

    /// <summary>
    /// Blanks this slot's entry in the shared tooltip dictionary without hiding the tooltip image.
    /// </summary>
    public void ClearTip()
    {
        GM.tooltipPopup.tooltips[tooltipImage.name] = "";
    }

    /// <summary>
    /// Mirrors another slot's item into this one, for apothecary slots only. Distill and storage
    /// re-run AddItem, and donate re-runs AddDonateItem with the source's price and currency. None
    /// and purchase copy nothing, and other slot locations ignore the call.
    /// </summary>
    public void CopySlot(InventorySlot slot)
    {
        if (slotLocation == Feature.apothecary)
        {
            switch (GM.apothecaryMgr.apothecaryMode)
            {
                case ApothecaryMode.none:
                    break;
                case ApothecaryMode.purchase:
                    break;
                case ApothecaryMode.distill:
                    AddItem(slot.item);
                    break;
                case ApothecaryMode.donate:
                    AddDonateItem(slot.item, slot.cost, slot.resType);
                    break;
                case ApothecaryMode.storage:
                    AddItem(slot.item);
                    break;
            }
        }
    }

    /// <summary>
    /// Reverses SelectItem by making the button clickable again.
    /// </summary>
    public void DeselectItem()
    {
        EnableButton();
    }

    public void EnableButton()
    {
        if (selectButton == null) return;
        selectButton.interactable = true;
    }

    public void DisableButton()
    {
        if (selectButton == null) return;
        selectButton.interactable = false;
    }

    /// <summary>
    /// Tolerates a missing or empty array; each entry is then deactivated.
    /// </summary>
    public void HideAllPropertySlots()
    {
        if (specialPropertySlot == null) return;
        if (specialPropertySlot.Length == 0) return;
        foreach (var image in specialPropertySlot)
            image.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the glow by colour only and leaves the sprite set; ShowGlowSprite makes it white
    /// again.
    /// </summary>
    public void HideGlowSprite( )
    {
        glowImage.color = Color.clear;
    }

    /// <summary>
    /// Shows an artifact, taking the awesome glow sprite from CustomFunctions.GetGlowImage instead
    /// of this slot's own glow fields. Frame colour, glow colour and tooltip image activation are
    /// not touched, so the earlier state remains.
    /// </summary>
    public void LoadArtifact(ArtifactData data)
    {
        quantityText.text = "";
        glowImage.sprite = CustomFunctions.GetGlowImage(Rarity.awesome);
        icon.sprite = data.icon;

        GM.tooltipPopup.tooltips[tooltipImage.name] = data.name;

        HideAllPropertySlots();
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as LoadArtifact, but for a book and its bookImage.
    /// </summary>
    public void LoadBook(BookData data)
    {
        quantityText.text = "";
        glowImage.sprite = CustomFunctions.GetGlowImage(Rarity.awesome);
        icon.sprite = data.bookImage;

        GM.tooltipPopup.tooltips[tooltipImage.name] = data.name;

        HideAllPropertySlots();
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows an equipped item. The remove button is always activated, and the tooltip comes from
    /// BuildTooltop rather than BuildItemTooltop. Glow, pips and lock icon are refreshed for the
    /// item.
    /// </summary>
    public void LoadEquippedEquipment(Equipment item)
    {
        if (removeButton != null)
            removeButton.gameObject.SetActive(true);

        if (item.GetData().slot == EquipSlot.weapon && elementImage != null)
        {
            if (item.element == Element.none)
            {
                elementImage.gameObject.SetActive(false);
            }
            else
            {
                elementImage.gameObject.SetActive(true);
                elementImage.sprite = Resources.Load<Sprite>("Icons/Elements/" + item.element);
            }
        }
        else if (elementImage != null)
            elementImage.gameObject.SetActive(false);
        this.item = item;
        icon.color = Color.white;
        icon.sprite = item.GetData().image;

        tooltipImage.gameObject.SetActive(true);
        GM.tooltipPopup.tooltips[tooltipImage.name] = item.BuildTooltop();
        glowImage.color = Color.white;
        ShowGlowSprite(item.rarity);
        SetPropertySlots();
        UpdateLockImage();
    }

    /// <summary>
    /// Unlike LoadArtifact and LoadBook, this goes through ShowGlowSprite, so frame colour and glow
    /// visibility are set too, and it activates the tooltip image.
    /// </summary>
    public void LoadResearch(ResearchData data)
    {
        quantityText.text = "";
        ShowGlowSprite(Rarity.awesome);
        icon.sprite = data.icon;

        tooltipImage.gameObject.SetActive(true);
        GM.tooltipPopup.tooltips[tooltipImage.name] = data.name;

        HideAllPropertySlots();
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Looks up the garden upgrade by id for its name and loads the icon from Icons/Garden by the
    /// same numeric id, e.g. id 3 loads Icons/Garden/3.
    /// </summary>
    public void LoadTroll(int trollID)
    {
        GardenUpgradeData data = GardenUpgradeData.GetGardenUpgradeData(trollID);
        tooltipImage.gameObject.SetActive(true);
        GM.tooltipPopup.tooltips[tooltipImage.name] = data.name;

        quantityText.text = "";
        ShowGlowSprite(Rarity.awesome);
        icon.sprite = Resources.Load<Sprite>("Icons/Garden/" + trollID);

        HideAllPropertySlots();
        if (lockImage != null)
            lockImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggles the lock flag on the item itself, so the state follows the item rather than the
    /// slot. Salvage mode in UseItem refuses locked items.
    /// </summary>
    public void LockOrUnlockItem()
    {
        if (item == null)
        {
            return;
        }
        item.locked = !item.locked;
        UpdateLockImage();
    }

    /// <summary>
    /// Marks the slot as locked with the lock sprite, no glow, no tooltip and a disabled button. It
    /// does not clear item or data.
    /// </summary>
    public void LockSlot()
    {
        //this is a locked slot
        glowImage.color=Color.clear;
        icon.sprite=lockedImage;
        tooltipImage.gameObject.SetActive(false);
        //can't use locked slots
        DisableButton();
    }

    /// <summary>
    /// One-click shortcut. Each branch first registers this slot with a manager, then calls an
    /// action method with no slot argument, so the selection has to come first. The apothecary and
    /// adventure paths pass 99 to ChangeQuantityButton between those two steps.
    /// </summary>
    public void QuickFunction()
    {
        switch (slotLocation)
        {
            case Feature.tavern:
                if(item == null)
                {
                    return;
                }
                GM.armoryMgr.SelectItemToSell(this);
                GM.armoryMgr.SellItem();
                break;
            case Feature.apothecary:
                switch (GM.apothecaryMgr.apothecaryMode)
                {
                    case ApothecaryMode.donate:
                        if (item == null)
                        {
                            return;
                        }
                        GM.apothecaryMgr.SelectItemToDonate(this);
                        GM.apothecaryMgr.ChangeQuantityButton(99);
                        GM.apothecaryMgr.DonateItem();
                        break;
                    case ApothecaryMode.storage:
                        GM.apothecaryMgr.SelectItemToRetrieveFromStorage(this);
                        GM.apothecaryMgr.ChangeQuantityButton(99);
                        GM.apothecaryMgr.TransferItemToOrFromStorage();
                        break;
                }

                break;
            case Feature.adventure:
                if(item == null)
                {
                    return;
                }
                GM.apothecaryMgr.SelectItemToSendToStorage(this);
                GM.apothecaryMgr.ChangeQuantityButton(99);
                GM.apothecaryMgr.TransferItemToOrFromStorage();
                break;
        }
    }

    /// <summary>
    /// Disables the button only when data is set; AddItem and the other item-based fills do not
    /// assign data.
    /// </summary>
    public void SelectItem()
    {
        if (data == null)
        {
            return;
        }
        //selected item, cant push the button
        DisableButton();
    }

    /// <summary>
    /// Draws up to four pips for equipment: filled ones for existing properties, empty ones up to
    /// propertySlots, and hidden ones for the rest. Example: 2 properties and 3 slots give full,
    /// full, empty, hidden. If the item does not convert to equipment, all four are hidden. item
    /// must be set.
    /// </summary>
    public void SetPropertySlots()
    {
        int i = 0;
        var equipment = item.ConvertToEquipment();
        if (equipment != null)
        {
            // i carries over between the loops, so empty pips start after the last filled one. If
            // propertySlots is not above the property count, the second loop adds nothing.
            for (; i < equipment.properties.Count; i++)
            {
                specialPropertySlot[i].gameObject.SetActive(true);
                specialPropertySlot[i].sprite = fullSlot;
            }

            for (; i < equipment.propertySlots; i++)
            {
                specialPropertySlot[i].gameObject.SetActive(true);
                specialPropertySlot[i].sprite = emptySlot;
            }
        }

        while (i < 4)
        {
            specialPropertySlot[i].gameObject.SetActive(false);
            i++;
        }
    }

    /// <summary>
    /// Sets the glow sprite and frame colour for a rarity and makes the glow visible. A rarity
    /// without a case leaves sprite and frame as they were.
    /// </summary>
    public void ShowGlowSprite(Rarity rarity)
    {
        glowImage.color = Color.white;
        switch (rarity)
        {
            case Rarity.crappy:
                glowImage.sprite = crappyGlow;
                frame.color = MyColors.crappy;
                break;
            // The common frame colour is used only when both item and data are set and data is
            // equipment. Every other combination uses the uncommon colour, so common consumables
            // and materials get the uncommon frame.
            case Rarity.common:
                glowImage.sprite = commonGlow;
                if (item != null)
                {
                    if (data != null)
                    {
                        if (data.type == ItemType.equipment)
                        {
                            frame.color = MyColors.common;
                        }
                        else
                        {
                            frame.color = MyColors.uncommon;
                        }
                    }
                    else
                    {
                        frame.color = MyColors.uncommon;
                    }
                }
                else
                {
                    frame.color = MyColors.uncommon;
                }
                break;
            case Rarity.uncommon:
                glowImage.sprite = uncommonGlow;
                frame.color = MyColors.uncommon;
                break;
            case Rarity.rare:
                glowImage.sprite = rareGlow;
                frame.color = MyColors.rare;
                break;
            case Rarity.uber:
                glowImage.sprite = uberGlow;
                frame.color = MyColors.uber;
                break;
            case Rarity.epic:
                glowImage.sprite = epicGlow;
                frame.color = MyColors.epic;
                break;
            case Rarity.legendary:
                glowImage.sprite = legendaryGlow;
                frame.color = MyColors.legendary;
                break;
            case Rarity.mythic:
                glowImage.sprite = mythicGlow;
                frame.color = MyColors.mythic;
                break;
            case Rarity.divine:
                glowImage.sprite = divineGlow;
                frame.color = MyColors.divine;
                break;
            case Rarity.awesome:
                glowImage.sprite = awesomeGlow;
                frame.color = MyColors.awesome;
                break;
        }
    }

    /// <summary>
    /// Passes the item's definition, not the instance, to the inventory manager; item must be set.
    /// </summary>
    public void UnequipThis()
    {
        GM.inventoryMgr.UnequipButtonPressed(item.GetData());
    }

    /// <summary>
    /// Applies only to explore bag slots that hold an item. A cooldown of zero or less hides the
    /// mask; otherwise the mask shows the remaining value, e.g. 3 shows "3".
    /// </summary>
    public void UpdateCooldown()
    {
        if (item == null)
        {
            return;
        }
        if (slotLocation != Feature.exploreBagSlots)
        {
            return;
        }
        if (item.useCooldown <= 0)
        {
            cooldownMask.gameObject.SetActive(false);
            return;
        }
        cooldownMask.gameObject.SetActive(true);
        cooldownText.text = item.useCooldown.ToString("n0");
    }

    /// <summary>
    /// When lockImage exists, this reads item without a null check, so it needs an item. Only
    /// locked equipment shows the lock.
    /// </summary>
    public void UpdateLockImage()
    {
        if(lockImage == null)
        {
            return;
        }
        if (item.GetData().type != ItemType.equipment)
        {
            lockImage.gameObject.SetActive(false);
        }
        else if (item.locked)
        {
            lockImage.gameObject.SetActive(true);
        }
        else
        {
            lockImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the count text with the Display_KMBT form, which drops any red colouring added by
    /// CannotAfford.
    /// </summary>
    public void UpdateQuantity(int qty)
    {
        quantityText.text = DisplayConversions.Display_KMBT(qty);
    }

    /// <summary>
    /// Main click handler. slotLocation decides the action, and apothecary and blacksmith slots
    /// also branch on their manager's current mode. Item-based paths mostly return early on a null
    /// item, while the database and craft paths check data instead.
    /// </summary>
    public void UseItem()
    {
        switch (slotLocation)
        {
            case Feature.inventory:
                if(item != null)
                {
                    item.Use(GM.inventoryMgr, GM);
                }
                break;
            case Feature.exploreBagSlots:
                // Only the cooldown text depends on item; the mask is hidden and the move to the
                // inventory is requested in every case.
                if (item != null)
                    cooldownText.text = "";
                cooldownMask.gameObject.SetActive(false);
                GM.inventoryMgr.MoveItemFromBagToInventory(item);
                break;
            case Feature.consumableSlots:
                // Database slots pass along the metrics stored by AddDatabaseConsumable or
                // AddDatabaseMaterial.
                if (data != null)
                    GM.apothecaryMgr.ShowDbEntry(data, playerItemData);
                break;
            case Feature.materialSlots:
                if (data != null)
                    GM.bazaarMgr.ShowDbEntry(data, playerItemData);
                break;
            case Feature.apothecary:
                switch (GM.apothecaryMgr.apothecaryMode)
                {
                    case ApothecaryMode.brew:
                        GM.apothecaryMgr.ShowBrewItemInfoPanel(this);
                        break;
                    case ApothecaryMode.distill:
                        GM.apothecaryMgr.SelectItemToDistill(this);
                        // After the slot is handed to the manager, SelectItem disables the button
                        // if the slot has data.
                        SelectItem();
                        break;
                    case ApothecaryMode.donate:
                        GM.apothecaryMgr.SelectItemToDonate(this);
                        SelectItem();
                        break;
                    case ApothecaryMode.storage:
                        GM.apothecaryMgr.SelectItemToRetrieveFromStorage(this);
                        SelectItem();
                        break;
                    default:
                        SelectItem();
                        break;
                }
                break;
            case Feature.adventure:
                GM.apothecaryMgr.SelectItemToSendToStorage(this);
                SelectItem();
                break;
            case Feature.armory:
                if(item == null)
                {
                    return;
                }
                // Armory slots store equipment and cartographer slots return it. Both reset the
                // equipment and storage pages to 0 and refresh the equipment inventory view.
                GM.player.armorer.StoreEquipment(item.ConvertToEquipment(), GM);
                GM.armoryMgr.ChangeEquipmentPage(0);
                GM.armoryMgr.ChangeStoragePage(0);
                GM.inventoryUI.UpdateUI(ItemType.equipment);
                break;
            case Feature.cartographer:
                if(item == null)
                {
                    return;
                }
                GM.player.armorer.ReturnEquipment(item.ConvertToEquipment(), GM);
                GM.armoryMgr.ChangeEquipmentPage(0);
                GM.armoryMgr.ChangeStoragePage(0);
                GM.inventoryUI.UpdateUI(ItemType.equipment);
                break;
            case Feature.tavern:
                if(item == null)
                {
                    return;
                }
                GM.armoryMgr.SelectItemToSell(this);
                break;
            case Feature.blacksmith:
                switch (GM.blacksmithMgr.blacksmithMode)
                {
                    case BlacksmithMode.None:
                        break;
                    case BlacksmithMode.Enhance:
                        if(item == null)
                        {
                            return;
                        }
                        GM.blacksmithMgr.SelectItem(item.ConvertToEquipment());
                        break;
                    case BlacksmithMode.Reroll:
                        if(item == null)
                        {
                            return;
                        }
                        GM.blacksmithMgr.SelectItem(item.ConvertToEquipment());
                        break;
                    case BlacksmithMode.Fusion:
                        if(item == null)
                        {
                            return;
                        }
                        GM.blacksmithMgr.SelectFuseItem(item.ConvertToEquipment());
                        break;
                    case BlacksmithMode.Salvage:
                        if(item == null)
                        {
                            return;
                        }
                        // Locked items are refused with a popup before selection, so neither
                        // selection nor quick salvage runs for them.
                        if (item.locked)
                        {
                            GM.PopUpMessage("You can't salvage locked equipment!  " + RandGen.GetInsult());
                            return;
                        }
                        GM.blacksmithMgr.SelectItem(item.ConvertToEquipment());
                        // With quickSalvage on, the item is salvaged right after being selected.
                        if (GM.player.blacksmith.quickSalvage)
                        {
                            GM.blacksmithMgr.SalvageItem();
                        }
                        break;
                    case BlacksmithMode.Craft:
                        if(data == null)
                        {
                            return;
                        }
                        // Craft and Database modes work from the definition in data rather than
                        // from item.
                        GM.blacksmithMgr.SelectCraftItem(data);
                        break;
                    case BlacksmithMode.Database:
                        if(data == null)
                        {
                            return;
                        }
                        GM.blacksmithMgr.SelectedDatabaseItem(data);
                        GM.blacksmithMgr.ShowItemDatabaseEntry(data);
                        break;
                }
                break;
            // These locations have no click action.
            case Feature.fortress:
                break;
            case Feature.bazaar:
                break;
            case Feature.quests:
                break;
            case Feature.achievements:
                break;
        }
    }

    /// <summary>
    /// Removes the item through the inventory manager, then clears one of the overview's general
    /// alerts.
    /// </summary>
    public void TrashItem()
    {
        GM.inventoryMgr.RemoveItem(item);
        GM.overviewMgr.ClearGeneralAlert(4);
    }
}
