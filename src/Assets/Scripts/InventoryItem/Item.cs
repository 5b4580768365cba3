/*
 * Base inventory item: an id that looks up its ItemData, a stack quantity, rarity, lock flag and a
 * use cooldown. Use sends the item to an inventory action chosen by its data type, and
 * BuildItemTooltop picks the tooltip builder the same way; Equipment overrides the tooltip.
 */
using System;

[Serializable]
public class Item
{
    public int id;
    public int quantity;
    public Rarity rarity;
    public bool locked;
    public float useCooldown;

    public Item()
    {
    }

    public Item(int id, int quantity = 1)
    {
        this.id = id;
        this.quantity = quantity;
        // Rarity defaults to the data's rarity. Equipment sets its own rarity afterwards.
        rarity = GetData().rarity;
    }

    public ItemData GetData() => ItemDB.GetItemData(id);

    /// <summary>
    /// Returns null for any item that is not an Equipment instance.
    /// </summary>
    public Equipment ConvertToEquipment() => this as Equipment;

    public void Cooldown(float duration)
    {
        // The cooldown counts down by the elapsed duration and stops at 0.
        useCooldown = Math.Max(0, useCooldown - duration);
    }

    // every stack of this item in the adventure bag shares the cooldown
    public void SetCooldown(GameManager GM)
    {
        // The base cooldown is divided by the cooldown mod, so 20 s with a 1.25 mod gives 16 s.
        // This item is set too, in case it is not in the bag.
        float cooldown = (float)(GetData().useCooldown / GM.GetGlobalModValue(GlobalModTypes.itemItemCooldown, false, ModType.mult));
        foreach (Item bagItem in GM.player.inv.advBag)
        {
            if (bagItem.id == id) { bagItem.useCooldown = cooldown; }
        }
        useCooldown = cooldown;
    }

    public void Use(Inventory inventory, GameManager GM)
    {
        // Types not listed here do nothing when used.
        switch (GetData().type)
        {
            case ItemType.equipment:
                inventory.ShowCurrentCompareEquip(ConvertToEquipment());
                break;
            case ItemType.consumable:
                inventory.MoveItemToExploreBag(this);
                break;
            case ItemType.special:
                inventory.SelectSpecialItem(this);
                break;
            case ItemType.material:
                GM.PopUpMessage(GetData().name + " is a material: it's spent at the blacksmith, apothecary, bazaar and on upgrades.");
                break;
        }
    }

    public virtual string BuildItemTooltop(GameManager GM, bool showQuantity = false, bool showValue = false, bool brief = false)
    {
        ItemData data = GetData();
        string tip;
        switch (data.type)
        {
            case ItemType.consumable:
                tip = brief ? data.name : data.GenerateUsableTooltip(GM);
                break;
            case ItemType.special:
                tip = brief ? data.name : data.GenerateSpecialTooltip(GM);
                break;
            default:
                tip = brief ? data.name : data.GenerateMaterialTooltip(GM);
                break;
        }
        if (showQuantity) { tip += "\nQuantity: " + quantity.ToString("n0"); }
        // The value is the base value times the stack size. Equipment's override uses its own
        // GetValue instead.
        if (showValue) { tip += "\nValue: " + DisplayConversions.Display_KMBT(data.baseValue * quantity); }
        return tip;
    }
}
