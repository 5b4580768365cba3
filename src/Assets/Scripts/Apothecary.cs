/*
 * Keeps the apothecary's saved state and the arithmetic built on it. Nine upgrade levels feed
 * GetUpgradeValue, which sets stock size and quality, restock time and storage size. Available
 * points come from feature level, global mods and bought points, minus the cost of every level
 * taken. RestockStore rerolls the store's usables when DecrementRestockTime runs the timer out,
 * and the storage methods split items into stacks whose size and count rise with upgrade 4.
 * Distillers and brewers are unlocked one at a time in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The apothecary's state: its usables store, storage lockers, distillers, brewers and upgrades (run by ApothecaryManager)
/// </summary>
[Serializable]
public class Apothecary
{
    public const int maxDistillers = 5, maxBrewers = 5;

    public float stockResetTimer = 42000f;
    public List<ItemStock> itemStock = new List<ItemStock>();
    public List<ItemStock> storage = new List<ItemStock>();
    public List<Distiller> distillers = new List<Distiller>();
    public List<Brewer> brewers = new List<Brewer>();
    // 0 stock quantity, 1 stock quality, 2 restock speed, 3 credit bonus, 4 storage, 5 storage cost, 6 brew speed, 7 distill efficiency, 8 distill speed
    public List<int> upgradeLevels = new List<int> { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// Seven entries, one for each cost resource listed in GetUpgPointResTypeCost at the same
    /// index.
    /// </summary>
    public List<int> boughtUpgradePoints = new List<int> { 0, 0, 0, 0, 0, 0, 0 };
    public bool confirmPurchases = true;

    // ---- Upgrades ----

    public void BuyUpgradePoint(int which)
    {
        boughtUpgradePoints[which]++;
    }

    public void UpgradeApothecary(int which)
    {
        upgradeLevels[which]++;
    }

    public ResourceType GetUpgPointResTypeCost(int which)
    {
        ResourceType[] costTypes = { ResourceType.marketCredits, ResourceType.mullets, ResourceType.mullets2, ResourceType.mullets3, ResourceType.mullets4, ResourceType.mullets5, ResourceType.mullets6 };
        // Any index outside the seven cost types gives ResourceType.none.
        return which >= 0 && which < costTypes.Length ? costTypes[which] : ResourceType.none;
    }

    public int CalculateAvailableUpgradePoints(GameManager GM, GameFeature apothecaryFeature)
    {
        int points = apothecaryFeature.level * 2 + Convert.ToInt32(GM.GetGlobalModValue(GlobalModTypes.apothUpgradePoints, true, ModType.flat)) + boughtUpgradePoints.Sum();
        foreach (int level in upgradeLevels)
        {
            // Worked example: one upgrade at level 12 costs ten levels at 1 point and two at 2
            // points, so 14 points.
            for (int i = 0; i < level; i++) points -= 1 + i / 10; // each ten levels cost one point more
        }
        return points;
    }

    public double GetUpgradeValue(int upgrade, bool nextLevel = false)
    {
        int level = upgradeLevels[upgrade] + (nextLevel ? 1 : 0);
        switch (upgrade)
        {
            case 4:
                // Example: level 2 gives 14 lockers.
                return 10 + 2 * level; // storage lockers
            case 5:
                // Each level cuts the cost by 5%, so level 3 gives about 0.857.
                return Math.Pow(0.95, level); // storage cost
            default:
                // Each gain is 5% smaller than the last but never below 0.01: level 1 gives 1.1
                // and level 2 gives 1.195.
                double value = 1, increase = 0.1;
                for (int i = 0; i < level; i++)
                {
                    value += increase;
                    increase = Math.Max(0.01, increase * 0.95);
                }
                return value;
        }
    }

    // ---- Store ----

    public int GetPurchaseSlotMax(GameManager GM)
    {
        // Integer division: apothecary level 5 gives 8 slots.
        return 6 + GM.player.GetFeature(Feature.apothecary).level / 2;
    }

    public float CalculateStockResetTime(GameManager GM, bool nextUpgradeLevel = false)
    {
        double restockRate = Math.Max(0.01, GM.apothecaryMgr.apothRestockStoreBonus);
        if (nextUpgradeLevel)
        {
            // For the preview, the current restock-speed value is swapped for the next level's.
            // Example: if the bonus is just the level-1 value 1.1, the next level gives 1.195, so
            // about 35146 instead of about 38182.
            restockRate = restockRate / GetUpgradeValue(2) * GetUpgradeValue(2, true);
        }
        return 42000f / (float)restockRate;
    }

    public void DecrementRestockTime(float duration, GameManager GM)
    {
        stockResetTimer -= duration;
        if (stockResetTimer <= 0) RestockStore(GM);
    }

    public ItemStock GetItemStock(int itemID, int qty)
    {
        // Both id and quantity must match, so two stocks of the same item are told apart by their
        // quantity.
        return itemStock.Find(stock => stock.itemID == itemID && stock.quantity == qty);
    }

    public void RestockStore(GameManager GM)
    {
        itemStock.Clear();
        int level = GM.player.GetFeature(Feature.apothecary).level;
        double quantity = GM.GetGlobalModValue(GlobalModTypes.apothStockQty, true, ModType.mult) * GetUpgradeValue(0);
        double quality = GetUpgradeValue(1);
        // Convert.ToInt32 rounds to the nearest whole number, and the level ceiling is at least 2.
        int levelCeiling = Math.Max(2, Convert.ToInt32((GM.player.maps.GetHighestCompletedOverworldLevel() + 1) * quality));
        int minQty = Convert.ToInt32((2 + level) * quantity);
        // Example: apothecary level 2 with a quantity multiplier of 1 gives minQty 4 and maxQty
        // 13. The integer Random.Range excludes its upper bound, so rolls fall from 4 to 12.
        int maxQty = Convert.ToInt32(minQty + 3 + level * 3 * quantity);

        foreach (int itemID in GM.inventoryMgr.GetRandomConsumablesToSell(GetPurchaseSlotMax(GM), levelCeiling))
        {
            // Prices vary by up to 10% either way around the base value and are rounded up.
            double price = Math.Ceiling(ItemDB.GetItemData(itemID).baseValue * CustomFunctions.GetRandomNumber(0.9, 1.1));
            itemStock.Add(new ItemStock(itemID, UnityEngine.Random.Range(minQty, maxQty), price));
        }

        // The timer is raised by whole reset periods until it is positive, so any time past zero
        // carries into the next period.
        float resetTime = CalculateStockResetTime(GM);
        while (stockResetTimer <= 0) stockResetTimer += resetTime;

        GM.player.GetFeature(Feature.apothecary).AddAlert(3, "The Apothecary has restocked its usables since you last checked it out");
        // An open purchase view is refreshed so that it shows the new stock.
        if (GM.apothecaryMgr.apothecaryMode == ApothecaryMode.purchase) GM.apothecaryMgr.UpdateStoreStock();
    }

    // ---- Storage ----

    public int GetMaxStorageStacks(GameManager GM, bool nextUpgradeLevel)
    {
        return Convert.ToInt32(GetUpgradeValue(4, nextUpgradeLevel) * GM.GetGlobalModValue(GlobalModTypes.apothStorgeSpace, true, ModType.mult));
    }

    public int GetMaxStorageStackSize(GameManager GM, bool nextUpgradeLevel)
    {
        int level = upgradeLevels[4] + (nextUpgradeLevel ? 1 : 0);
        // Each level of upgrade 4 adds 25% to the base of 100, so level 2 gives 150 before the
        // global stack-size multiplier.
        return Convert.ToInt32(100 * (1 + 0.25 * level) * GM.GetGlobalModValue(GlobalModTypes.itemStackSize, true, ModType.mult));
    }

    public int HowManyCanBeStored(int itemID, GameManager GM)
    {
        int stackSize = GetMaxStorageStackSize(GM, false);
        int roomInStacks = GetStoredItemList(itemID).Sum(stack => Math.Max(0, stackSize - stack.quantity));
        // Room left in this item's stacks, plus a whole stack for each free locker. Example: a
        // stack size of 150, one stack of 100 and two free lockers give 50 + 300 = 350.
        return roomInStacks + Math.Max(0, GetMaxStorageStacks(GM, false) - storage.Count) * stackSize;
    }

    public void StoreItem(ItemStock item, GameManager GM)
    {
        int stackSize = GetMaxStorageStackSize(GM, false);
        int toStore = item.quantity;
        // Existing stacks of the item are topped up first. New stacks priced at item.cost are then
        // opened until the quantity is placed or the locker count is reached.
        foreach (ItemStock stack in GetStoredItemList(item.itemID))
        {
            int added = Math.Min(toStore, stackSize - stack.quantity);
            if (added <= 0) continue;
            stack.quantity += added;
            toStore -= added;
        }
        while (toStore > 0 && storage.Count < GetMaxStorageStacks(GM, false))
        {
            int added = Math.Min(toStore, stackSize);
            storage.Add(new ItemStock(item.itemID, added, item.cost));
            toStore -= added;
        }
    }

    public void RemoveItemFromStorage(int itemID, int qty)
    {
        // The smallest stacks are drained first, and any stack that reaches zero is removed from
        // storage.
        foreach (ItemStock stack in GetStoredItemList(itemID).OrderBy(stack => stack.quantity))
        {
            int taken = Math.Min(qty, stack.quantity);
            stack.quantity -= taken;
            qty -= taken;
            if (stack.quantity <= 0) storage.Remove(stack);
            if (qty <= 0) break;
        }
    }

    public List<ItemStock> GetStoredItemList(int itemID)
    {
        return storage.FindAll(stack => stack.itemID == itemID);
    }

    public int GetStoredQty(int itemID)
    {
        return GetStoredItemList(itemID).Sum(stack => stack.quantity);
    }

    public int HowManyInStorage()
    {
        return storage.Sum(stack => stack.quantity);
    }

    public List<int> BuildStorageIdList()
    {
        return storage.Select(stack => stack.itemID).Distinct().ToList();
    }

    // ---- Distillers and brewers ----

    public int HowManyUnlockedDistillers()
    {
        return distillers.Count(distiller => distiller.unlocked);
    }

    public Distiller FindAvailableDistiller()
    {
        // Available means unlocked with neither a source nor a target item, both held at id 0.
        return distillers.Find(distiller => distiller.unlocked && distiller.sourceItemID == 0 && distiller.targetItemID == 0);
    }

    public void UnlockNextDistiller(GameManager GM)
    {
        // Unlocks the first locked entry in list order; nothing happens when all of them are
        // unlocked.
        Distiller next = distillers.Find(distiller => !distiller.unlocked);
        if (next != null) next.unlocked = true;
    }

    public void UnlockNextBrewer(GameManager GM)
    {
        Brewer next = brewers.Find(brewer => !brewer.unlocked);
        if (next != null) next.unlocked = true;
    }
}
