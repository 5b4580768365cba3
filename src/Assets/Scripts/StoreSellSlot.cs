/*
 * Drives one item slot in the armory, apothecary or bazaar store. LoadEquipment, LoadItem and
 * CopySlot fill the slot's images, cost and tooltip. ShowEmpty blanks the slot and sets data to
 * null, which later clicks check for. SelectItem and QuickBuy pass the slot to the manager chosen
 * by feature. QuickBuy then buys or disposes of the item at once. Tooltips live in the shared
 * tooltip popup, keyed by the name of tipInfoImage.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class StoreSellSlot : MonoBehaviour
{
    public GameManager GM;
    public Feature feature;
    public Item item;

    /// <summary>
    /// A null data marks an empty slot. QuickBuy, SelectItem and DeselectItem return early when it
    /// is null.
    /// </summary>
    public ItemData data = null;
    public int itemQty;
    public double cost;
    public ResourceType resourceCostType = ResourceType.mullets;
    public AdvancedButton selectItemButton;

    public Image image;
    public Image frame;
    public Image glowImage;
    public Image costImage;

    public TextMeshProUGUI qtyText;
    public TextMeshProUGUI costText;

    public Image tipInfoImage;

    /// <summary>
    /// SetPropertySlots indexes up to 4 here, so this array needs at least four entries.
    /// </summary>
    public Image [] specialPropertySlot;
    public Sprite fullSlot;
    public Sprite emptySlot;

    public Image elementImage;

    public void Awake()
    {
        if (tipInfoImage != null)
        {
            // Gives each tip image a random name, such as "13.57", so that the tooltip entries
            // keyed by that name differ between slots.
            tipInfoImage.gameObject.name = Random.Range(10f, 20f).ToString();
        }
    }
    public void HidePropertySlots()
    {
        // clear
        foreach (Image slot in specialPropertySlot)
        {
            slot.gameObject.SetActive(false);
        }
    }
    public void LoadEquipment(Item item)
    {
        Equipment equipment = item.ConvertToEquipment();
        data = equipment.GetData();
        gameObject.SetActive(true);
        this.item = equipment;

        // The element icon appears only for weapons with an element. Every other item hides it, if
        // the icon exists.
        if (equipment.GetData().slot == EquipSlot.weapon && elementImage != null)
        {
            if ( equipment.element == Element.none )
            {
                elementImage.gameObject.SetActive(false);
            }
            else
            {
                elementImage.gameObject.SetActive(true);
                // The sprite is loaded from Resources under Icons/Elements/ plus the element's
                // enum name.
                elementImage.sprite = Resources.Load<Sprite>("Icons/Elements/" + equipment.element.ToString() );
            }
        }else if( elementImage != null)
        {
            elementImage.gameObject.SetActive(false);
        }

        // Equipment is always priced in mullets at its GetValue amount, shown in short form.
        costImage.sprite = CustomFunctions.GetResourceSprite(ResourceType.mullets);
        costText.text = DisplayConversions.Display_KMBT(equipment.GetValue());

        // Restores visibility and colours that ShowEmpty or SelectItem may have cleared or tinted.
        tipInfoImage.gameObject.SetActive(true);
        image.color = Color.white;
        glowImage.color = Color.white;
        costImage.color = Color.white;
        image.sprite = item.GetData().image;
        // Equipment slots show no quantity.
        qtyText.text = "";
        glowImage.sprite = CustomFunctions.GetGlowImage(equipment.rarity);
        SetFrame(equipment.rarity);
        GM.tooltipPopup.tooltips[tipInfoImage.name] = item.BuildItemTooltop( GM, false, false, false);
        SetPropertySlots();        
    }
    public void LoadItem(ItemData data, int qty, double cost, ResourceType resourceType)
    {
        gameObject.SetActive(true);
        tipInfoImage.gameObject.SetActive(true);
        image.color = Color.white;
        glowImage.color = Color.white;
        costImage.color = Color.white;
        
        // The resource type picks both the cost icon and the number format used below.
        resourceCostType = resourceType;
        costImage.sprite = CustomFunctions.GetResourceSprite(resourceCostType);
        if (elementImage != null)
        {
            elementImage.gameObject.SetActive(false);
        }
        selectItemButton.interactable = true;
        this.data = data;
        this.cost = cost;
        image.sprite = data.image;
        qtyText.text = qty.ToString();
        this.itemQty = qty;
        glowImage.sprite = CustomFunctions.GetGlowImage(this.data.rarity); 
        SetFrame(this.data.rarity);
        // Ooze costs get more decimal places as the ooze tier rises: ooze shows 1, ooze2 and ooze3
        // show 2, ooze4 shows 3, and so on. For example, 0.125 in ooze4 shows as 0.125. Every
        // other resource uses the short form from Display_KMBT.
        switch (resourceCostType)
        {
            case ResourceType.ooze:
                costText.text = costText.text = cost.ToString("n1");
                break;
            case ResourceType.ooze2:
            case ResourceType.ooze3:
                costText.text = cost.ToString("n2");
                break;
            case ResourceType.ooze4:
                costText.text = cost.ToString("n3");
                break;
            case ResourceType.ooze5:
                costText.text = cost.ToString("n4");
                break;
            case ResourceType.ooze6:
                costText.text = cost.ToString("n5");
                break;
            default:
                costText.text = DisplayConversions.Display_KMBT(cost);
                break;
        }
        // The tooltip is built from a temporary Item holding one unit of this data's id.
        Item item = new Item(data.id, 1);
        GM.tooltipPopup.tooltips[tipInfoImage.name] = item.BuildItemTooltop( GM, false, false, false);
    }
    /// <summary>
    /// Copies another slot's display state and prices, but not its item or feature. The tooltip
    /// text is copied from the source slot's entry to this slot's key.
    /// </summary>
    public void CopySlot(StoreSellSlot slot)
    {
        this.data = slot.data;
        this.image.sprite = slot.image.sprite;
        this.costImage.sprite = slot.costImage.sprite;
        this.itemQty = slot.itemQty;
        // Here the quantity uses n0 formatting, with group separators. LoadItem writes it
        // unformatted.
        this.qtyText.text = itemQty.ToString("n0");
        this.cost = slot.cost;
        this.resourceCostType = slot.resourceCostType;

        switch (resourceCostType)
        {
            case ResourceType.ooze:
                costText.text = costText.text = cost.ToString("n1");
                break;
            case ResourceType.ooze2:
            case ResourceType.ooze3:
                costText.text = cost.ToString("n2");
                break;
            case ResourceType.ooze4:
                costText.text = cost.ToString("n3");
                break;
            case ResourceType.ooze5:
                costText.text = cost.ToString("n4");
                break;
            case ResourceType.ooze6:
                costText.text = cost.ToString("n5");
                break;
            default:
                costText.text = DisplayConversions.Display_KMBT(cost);
                break;
        }
        this.glowImage.sprite = CustomFunctions.GetGlowImage(this.data.rarity);
        SetFrame(this.data.rarity);
        GM.tooltipPopup.tooltips[tipInfoImage.name] = GM.tooltipPopup.tooltips[slot.tipInfoImage.name];
    }
    /// <summary>
    /// Selects this slot in its feature's manager and acts at once. The apothecary and bazaar first
    /// pass 99 to ChangeQuantityButton. In the bazaar, the current mode chooses dispose or
    /// purchase; any other mode does nothing.
    /// </summary>
    public void QuickBuy()
    {
        if (data == null)
            return;
        switch (feature)
        {
            case Feature.armory:
                GM.armoryMgr.SelectItem(this);
                GM.armoryMgr.PurchaseItem();
                break;
            case Feature.apothecary:
                GM.apothecaryMgr.SelectItem(this);
                GM.apothecaryMgr.ChangeQuantityButton(99);
                GM.apothecaryMgr.PurchaseItem();
                break;
            case Feature.bazaar:
                GM.bazaarMgr.SelectItem(this, false);
                GM.bazaarMgr.ChangeQuantityButton(99);
                switch (GM.bazaarMgr.bazaarMode)
                {
                    case BazaarMode.dispose:
                        GM.bazaarMgr.DisposeItem();
                        break;
                    case BazaarMode.purchase:
                        GM.bazaarMgr.PurchaseItem();
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Tints the icon green, hides the glow and disables the button until DeselectItem. It then
    /// registers the slot with its feature's manager. keepQty is passed on only to the bazaar.
    /// </summary>
    public void SelectItem( bool keepQty = false )
    {
        if (data == null)
            return;
        image.color = Color.green;
        glowImage.color = Color.clear;
        selectItemButton.interactable = false;
        switch (feature)
        {
            case Feature.apothecary:
                GM.apothecaryMgr.SelectItem(this);
                break;
            case Feature.armory:
                GM.armoryMgr.SelectItem(this);
                break;
            case Feature.bazaar:
                GM.bazaarMgr.SelectItem(this, keepQty);
                break;
        }
    }
    /// <summary>
    /// Needs item to be set, because it calls ConvertToEquipment on it. For example, 2 properties
    /// with 3 property slots gives indices 0 and 1 full, 2 empty and 3 hidden. If the conversion
    /// gives null, all four slots are hidden.
    /// </summary>
    public void SetPropertySlots()
    {
        int i = 0;
        Equipment equipment = item.ConvertToEquipment();
        if (equipment != null)
        {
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
    /// Clearing data and item here makes the click handlers ignore the slot and lets
    /// SetPropertySlots' callers know nothing is loaded.
    /// </summary>
    public void ShowEmpty()
    {
        gameObject.SetActive(true);
        selectItemButton.interactable = false;
        image.color = Color.clear;
        glowImage.color = Color.clear;
        tipInfoImage.gameObject.SetActive(false);
        qtyText.text = "";
        costText.text = "";
        costImage.color = Color.clear;
        if (elementImage != null)
        {
            elementImage.gameObject.SetActive(false);
        }
        data = null;
        item = null;
        frame.color = MyColors.empty;
        HidePropertySlots();
    }
    /// <summary>
    /// Also resets the glow to white. Callers that need a cleared glow must set it after this.
    /// </summary>
    public void SetFrame(Rarity rarity)
    {
        glowImage.color = Color.white;
        switch (rarity)
        {
            case Rarity.crappy:
                frame.color = MyColors.crappy;
                break;
            case Rarity.common:
                // Common rarity gets the common colour only when item is set and data is
                // equipment. Otherwise it gets the uncommon colour. A rarity not listed leaves the
                // frame colour unchanged.
                if (item == null)
                {
                    frame.color = MyColors.uncommon;
                    break;
                }else if (data == null)
                {
                    frame.color = MyColors.uncommon;
                    break;
                }         
                else if (data.type != ItemType.equipment)
                {
                    frame.color = MyColors.uncommon;
                    break;
                }
                frame.color = MyColors.common;
                break;
            case Rarity.uncommon:
                frame.color = MyColors.uncommon;
                break;
            case Rarity.rare:
                frame.color = MyColors.rare;
                break;
            case Rarity.uber:
                frame.color = MyColors.uber;
                break;
            case Rarity.epic:
                frame.color = MyColors.epic;
                break;
            case Rarity.legendary:
                frame.color = MyColors.legendary;
                break;
            case Rarity.mythic:
                frame.color = MyColors.mythic;
                break;
            case Rarity.divine:
                frame.color = MyColors.divine;
                break;
            case Rarity.awesome:
                frame.color = MyColors.awesome;
                break;
        }
    }
    /// <summary>
    /// Undoes SelectItem's tint and re-enables the button. Empty slots are skipped.
    /// </summary>
    public void DeselectItem()
    {
        if (data == null)
            return;
        image.color = Color.white;
        glowImage.color = Color.white;
        selectItemButton.interactable = true;
    }

}
