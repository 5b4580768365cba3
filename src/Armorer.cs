/*
 * Holds the armorer's sale list and the equipment the player has moved into its storage.
 * DecrementStockResetTimer counts the restock timer down, and at zero or below ResetStoreStock
 * rolls a new sale list and pushes the timer back up in 43200-second steps. StoreEquipment and
 * ReturnEquipment move one piece between the inventory and storage, and do nothing unless the
 * receiving side has room and the piece is found.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The armorer's equipment for sale and the equipment stored with it (run by ArmoryMgr)
/// </summary>
[Serializable]
public class Armorer
{
    public List<Equipment> equipmentForSale = new List<Equipment>();
    public List<Equipment> storedEquipment = new List<Equipment>();
    public float stockResetTimer = 43200f;

    public void DecrementStockResetTimer(GameManager GM, float duration)
    {
        stockResetTimer -= duration;
        if (stockResetTimer <= 0) ResetStoreStock(GM);
    }

    public int DetermineStorageSlots(GameManager GM)
    {
        // Armory level 3 gives 10 + 6 = 16 slots.
        return 10 + 2 * GM.player.GetFeature(Feature.armory).level;
    }

    public int GetMaxStockAmount(GameManager GM, double talentBonus)
    {
        // Integer division halves the armory level before scaling, and the result is also written
        // to armoryMgr.maxStockAmount. Example: level 5 gives 6 + 2 = 8, and a talent bonus of
        // 1.25 makes 10.
        GM.armoryMgr.maxStockAmount = Convert.ToInt32(Math.Floor((6 + GM.player.GetFeature(Feature.armory).level / 2) * talentBonus));
        return GM.armoryMgr.maxStockAmount;
    }

    public void ResetStoreStock(GameManager GM)
    {
        equipmentForSale.Clear();
        int stock = GetMaxStockAmount(GM, GM.player.TalentBonusRollUp(GM.player.heroes, 1032, 0, 1f));
        double level = Math.Max(1, GM.player.maps.GetHighestCompletedOverworldLevel());
        for (int i = 0; i < stock; i++)
        {
            ItemData data = GM.inventoryMgr.GetRandomEquipment(level, 2);
            equipmentForSale.Add(new Equipment(data.id, GM, level, 0));
        }
        while (stockResetTimer <= 0) stockResetTimer += 43200f;
        GM.player.GetFeature(Feature.armory).AddAlert(0, "The Armory has new equipment for sale");
    }

    public void StoreEquipment(Equipment equipment, GameManager GM)
    {
        // The capacity check runs first, so a full store leaves the inventory untouched.
        if (storedEquipment.Count >= DetermineStorageSlots(GM) || !GM.player.inv.equipment.Remove(equipment)) return;
        storedEquipment.Add(equipment);
    }

    public void ReturnEquipment(Equipment equipment, GameManager GM)
    {
        if (!GM.player.inv.HaveSpace(GM, ItemType.equipment, false) || !storedEquipment.Remove(equipment)) return;
        GM.player.inv.equipment.Add(equipment);
    }
}
