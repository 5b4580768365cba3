/*
 * Keeps the player's items in separate lists by kind, along with a record for each item ID of what
 * has been done with it. ConfirmItemSlots drops null or used-up entries and writes the size of
 * each inventory part into GM.inventoryMgr. HaveSpace compares list counts against those sizes, so
 * its answers are only current after ConfirmItemSlots has run for that part.
 * CalculateMaxStackSizes sets stack caps on the same Inventory, scaled by a global multiplier.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The items the player holds (shown and handled by Inventory), and what has been done with each kind of item
/// </summary>
[Serializable]
public class PlayerInventory
{
    public List<Equipment> equipment = new List<Equipment>();
    public List<Item> advBag = new List<Item>();
    public List<Item> consumables = new List<Item>();
    public List<Item> materials = new List<Item>();
    public List<Item> special = new List<Item>();
    public bool exploreBagAutoRefill;
    public bool autoExploreBagDeposit;
    public Dictionary<int, ItemMetrics> itemMetrics = new Dictionary<int, ItemMetrics>();

    /// <summary>
    /// The first lookup of an ID creates an empty record and stores it. Callers never get null, and
    /// the dictionary gains one entry for each new ID asked about.
    /// </summary>
    public ItemMetrics GetItemMetrics(int itemID)
    {
        if (!itemMetrics.TryGetValue(itemID, out ItemMetrics metrics))
        {
            metrics = new ItemMetrics();
            itemMetrics[itemID] = metrics;
        }
        return metrics;
    }

    /// <summary>Clears out empty entries and sets the slot counts of the chosen parts (bought slots, bonuses)</summary>
    public void ConfirmItemSlots(GameManager GM, bool equip = true, bool usables = true, bool bag = true, bool mats = true)
    {
        Player player = GM.player;
        Inventory inventory = GM.inventoryMgr;
        if (equip)
        {
            equipment.RemoveAll(item => item == null);
            // Equipment is removed only when null, since it has no quantity check. Example: with
            // purchase 115 bought 3 times and a flat equipment-slot mod of 2, the size is 24 + 6 +
            // 2 = 32.
            inventory.invEquipSize = 24 + 2 * player.GetPurchase(115).purchased + Convert.ToInt32(GM.GetGlobalModValue(GlobalModTypes.equipmentSlot, true, ModType.flat));
        }
        if (usables)
        {
            // Usable stacks with a quantity of zero or less are dropped here, so the counts in
            // HaveSpace count only real stacks.
            consumables.RemoveAll(item => item == null || item.quantity <= 0);
            inventory.invConsumableSize = 24 + 2 * player.GetPurchase(116).purchased;
        }
        if (bag)
        {
            advBag.RemoveAll(item => item == null || item.quantity <= 0);
            inventory.invBagSize = 6 + player.GetPurchase(118).purchased;
        }
        if (mats)
        {
            materials.RemoveAll(item => item == null || item.quantity <= 0);
            // Special items are cleaned along with materials but get no size, which matches
            // HaveSpace always accepting them.
            special.RemoveAll(item => item == null || item.quantity <= 0);
            inventory.invMaterialSize = 24 + 2 * player.GetPurchase(117).purchased + Convert.ToInt32(player.bazaar.GetUpgradeValue(7)
                + GM.GetGlobalModValue(GlobalModTypes.materialSlot, true, ModType.flat));
        }
    }

    public void CalculateMaxStackSizes(GameManager GM)
    {
        double mult = GM.GetGlobalModValue(GlobalModTypes.itemStackSize, true, ModType.mult);
        // Convert.ToInt32 rounds half to even. With a multiplier of 1.25 the caps are 25, 62 (50 ×
        // 1.25 = 62.5 rounds down to the even number) and 125.
        GM.inventoryMgr.maxBagStackSize = Convert.ToInt32(20 * mult);
        GM.inventoryMgr.maxConsumeStackSize = Convert.ToInt32(50 * mult);
        GM.inventoryMgr.maxMatStackSize = Convert.ToInt32(100 * mult);
    }

    /// <returns>whether that many more stacks fit in that part of the inventory</returns>
    public bool HaveSpace(GameManager GM, ItemType type, bool inAdventureBag, int stacks = 1)
    {
        Inventory inventory = GM.inventoryMgr;
        switch (type)
        {
            case ItemType.equipment:
                // Each list entry is one stack. Space means the current stacks plus the new ones
                // stay within the size.
                return equipment.Count + stacks <= inventory.invEquipSize;
            case ItemType.material:
                return materials.Count + stacks <= inventory.invMaterialSize;
            case ItemType.special:
                // Special items are never limited.
                return true;
            default:
                // Every other type goes to the adventure bag or to usables, depending on the flag.
                // Example: 5 bag stacks with a size of 6 and stacks = 2 gives 7 > 6, so there is
                // no space.
                return inAdventureBag ? advBag.Count + stacks <= inventory.invBagSize : consumables.Count + stacks <= inventory.invConsumableSize;
        }
    }
}
