/*
 * Holds the saved state of the bazaar feature: a material store stock list, a list of trade
 * options, upgrade levels, bought upgrade points and three countdown timers. DecrementTimers
 * drives the cycle. When stockResetTimer runs out, RestockStore rebuilds the stock and refills the
 * timer. When tradeResetAllTimer runs out, GenerateNewTrade replaces every trade and refills that
 * timer. When tradeResetTimer runs out, tradeResets grows by one, up to 10. GetUpgradeValue turns
 * upgrade levels into multipliers used by restock timing and emblem exchange rates. TradeOption
 * balances the two quantities of a trade by item level and rarity, and UnlockBazaar seeds the
 * store and trades.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using System;

[System.Serializable]
public class Bazaar
{
    /// <summary>
    /// Counts elapsed single-trade periods and is capped at 10 by ResetSingleTradeTimer; nothing in
    /// this class lowers it.
    /// </summary>
    public int tradeResets;
    /// <summary>
    /// The timers use the units of the duration passed to DecrementTimers, and each period is 42000
    /// divided by a refresh rate from the bazaar manager.
    /// </summary>
    public float stockResetTimer = 42000f;
    public List<ItemStock> itemStock = new List<ItemStock>();
    /// <summary>
    /// Eight slots, indexed 0 to 7 as in the GetUpgradeValue switch; the seven bought-point slots
    /// match the cases 0 to 6 of GetUpgPointResTypeCost.
    /// </summary>
    public List<int> upgradeLevels = new List<int> { 0, 0, 0, 0, 0, 0, 0, 0 };
    public List<int> boughtUpgradePoints = new List<int> {0, 0, 0, 0, 0, 0, 0};
    public List<TradeOption> tradeOptions = new List<TradeOption>();
    public float tradeResetAllTimer = 42000f;
    public float tradeResetTimer = 42000f;
    /// <summary>
    /// Number of trades that may still be replaced after a trade is made; a full refresh resets it
    /// to 5 plus one per five bazaar levels.
    /// </summary>
    public int excessAvailableTrades = 5;
    public ResourceType selectedOozeType = ResourceType.ooze;
    public bool confirmPurchases = true;

    /// <summary>
    /// Charges nothing here, and an index outside the list throws.
    /// </summary>
    public void BuyUpgradePoint(int which)
    {
        boughtUpgradePoints[which]++;
    }

    public int CalcAvailableTrades(GameFeature bazaarFeature)
    {
        // Gives one extra trade per three levels, for example level 7 gives 3 + 2 = 5.
        int availableTrades = 3 + Convert.ToInt16(Math.Floor((double)bazaarFeature.level / 3));
        return availableTrades;
    }

    /// <summary>
    /// Each upgrade level costs 1 + floor(i / 10) points, so levels 1 to 10 cost 1 each and levels
    /// 11 to 20 cost 2. An upgrade at level 12 uses 10 × 1 + 2 × 2 = 14 points. The result goes
    /// negative if earned points fall below what was spent.
    /// </summary>
    public int CalculateAvailableUpgradePoints(GameManager GM, GameFeature bazaarFeature)
    {
        int availablePoints = CalculateEarnedUpgradePoints(GM, bazaarFeature);

        foreach (int upg in upgradeLevels)
        {
            for (int i = 0; i < upg; i++)
            {
                availablePoints -= (1 + Convert.ToInt32(Math.Floor((double)i / 10)));
            }
        }

        return availablePoints;
    }

    public int CalculateEarnedUpgradePoints(GameManager GM, GameFeature bazaarFeature)
    {
        // Two points per bazaar level, plus a flat global modifier, the effect of building 51's
        // upgrade 3, and every bought point.
        int totalPoints = bazaarFeature.level * 2;
        totalPoints += Convert.ToInt32(GM.GetGlobalModValue(GlobalModTypes.bazaarUpgradePoints, true, ModType.flat));
        totalPoints += Convert.ToInt32(GM.player.fortress.GetBuilding(51).GetBuildingUpgradeEffectAmount(3, true));

        foreach (int bought in boughtUpgradePoints)
        {
            totalPoints += bought;
        }

        return totalPoints;
    }

    /// <summary>
    /// With nextUpgradeLevel set, the current upgrade-2 multiplier is divided out and the next
    /// level's multiplier applied, so callers can preview the period after an upgrade without
    /// changing state.
    /// </summary>
    public float CalculateStockResetTime(GameManager GM, bool nextUpgradeLevel = false)
    {
        double storeRefreshRate = GM.bazaarMgr.bazaarStoreRefresh;

        if (nextUpgradeLevel)
        {
            storeRefreshRate /= GetUpgradeValue(2);
            storeRefreshRate *= GetUpgradeValue(2, true);
        }

        // A refresh rate of zero yields an infinite period.
        float stockResetTime = 42000f / (float)storeRefreshRate;
        return stockResetTime;
    }

    /// <summary>
    /// Scales all three timers by workerEffect. Each reset helper adds whole periods until its
    /// timer is positive, so one call fires each handler at most once, even for a large duration.
    /// </summary>
    public void DecrementTimers(float duration, GameManager GM, float workerEffect)
    {
        stockResetTimer -= duration * workerEffect;
        if (stockResetTimer <= 0)
        {
            RestockStore(GM);
        }

        tradeResetAllTimer -= duration * workerEffect;
        if (tradeResetAllTimer <= 0)
        {
            // A full refresh also refills tradeResetAllTimer through ResetAllTradeTimer.
            GenerateNewTrade(GM, 0, true);
        }

        tradeResetTimer -= duration * workerEffect;
        if (tradeResetTimer <= 0)
        {
            ResetSingleTradeTimer(GM);
        }
    }

    /// <summary>
    /// Splits one draw into bands: 0.9 and up adds 4 to the level, 0.7 up to 0.9 adds 3, 0.55 up to
    /// 0.7 adds 2, 0.4 up to 0.55 adds 1, 0.2 up to 0.4 keeps the level, and anything lower gives
    /// level minus one.
    /// </summary>
    public int DetermineMaxItemLevel(GameFeature bazaarFeature)
    {
        double rng = CustomFunctions.GetRandomNumber(0, 1);
        if (rng >= 0.9d)
        {
            return bazaarFeature.level + 4;
        }
        if (rng >= 0.7d)
        {
            return bazaarFeature.level + 3;
        }
        if (rng >= 0.55d)
        {
            return bazaarFeature.level + 2;
        }
        if (rng >= 0.4d)
        {
            return bazaarFeature.level + 1;
        }
        if (rng >= 0.2d)
        {
            return bazaarFeature.level;
        }
        return bazaarFeature.level - 1;
    }

    public int DetermineStoreSellItemCap(GameManager GM, int bazaarLvl)
    {
        // Computes (8 + level + flat modifier) × multiplier, for example level 4 with flat 2 and
        // multiplier 1.5 gives 14 × 1.5 = 21 items.
        return Convert.ToInt32((8 + bazaarLvl + GM.GetGlobalModValue(GlobalModTypes.bazaarPurchSelection, true, ModType.flat)) * GM.GetGlobalModValue(GlobalModTypes.bazaarPurchSelection, true, ModType.mult));
    }

    /// <summary>
    /// Draws below 0.1 pick from storm and nature materials at 0.15 times the quantity. Draws up to
    /// 0.25 pick ore and nature at 0.5 times. All other draws pick ore and nature at full quantity.
    /// The first two bands raise a maximum level of 1 to 2.
    /// </summary>
    public Item DetermineTradeItem(GameFeature bazaarFeature)
    {
        List<int> itemIDList;
        double additionalBonus = 1;
        double rng = CustomFunctions.GetRandomNumber(0, 1);
        int maxItemLevel = DetermineMaxItemLevel(bazaarFeature);
        if (rng < 0.1d)
        {
            if (maxItemLevel == 1) { maxItemLevel = 2; }
            itemIDList = ItemDB.GetMaterialList(1, maxItemLevel, include_mineral: false, include_ore: false, include_storm: true, include_spirit: false, include_nature: true, false);
            additionalBonus = 0.15d;
        }
        else if (rng < 0.25d)
        {
            if (maxItemLevel == 1) { maxItemLevel = 2; }
            itemIDList = ItemDB.GetMaterialList(1, maxItemLevel, include_mineral: false, include_ore: true, include_storm: false, include_spirit: false, include_nature: true, false);
            additionalBonus = 0.5d;
        }
        else
        {
            itemIDList = ItemDB.GetMaterialList(1, maxItemLevel, include_mineral: false, include_ore: true, include_storm: false, include_spirit: false, include_nature: true, false);
        }
        int selectedItemID = CustomFunctions.GetRandomItemInList(itemIDList);

        // Re-picks while the item data has id 0, at most 20 times, then keeps whatever was picked
        // last.
        for (int i = 0; i < 20; i++)
        {
            if (ItemDB.GetItemData(selectedItemID).id != 0)
            {
                break;
            }
            selectedItemID = CustomFunctions.GetRandomItemInList(itemIDList);
        }


        // With a random factor of 6, level 10 and the 0.5 bonus: 6 × 1.3 × 0.5 = 3.9, which rounds
        // to 4. Small storm-band values can round to 0, hence the floor of 1.
        int qty = Convert.ToInt32(
            CustomFunctions.GetRandomNumber(2, 10) *
            (bazaarFeature.level * 0.03d + 1) * additionalBonus);
        if (qty <= 0) { qty = 1; }

        return new Item(selectedItemID, qty);
    }

    /// <summary>
    /// Takes one of three paths. With all set, it rebuilds six trades and returns true. Otherwise
    /// it replaces the trade at whichToReplace, using up an excess trade only when fromMakingATrade
    /// is set. If no excess trades are left after a trade, it removes that entry and returns false.
    /// </summary>
    public bool GenerateNewTrade(GameManager GM, int whichToReplace, bool all = false, bool fromMakingATrade = false)
    {
        GameFeature bazaarFeature = GM.player.GetFeature(Feature.bazaar);
        if (all == true)
        {
            tradeOptions.Clear();
            for (int i = 0; i < 6; i++)
            {
                Item itemToGive = DetermineTradeItem(bazaarFeature);
                Item itemToReceive = DetermineTradeItem(bazaarFeature);
                // Draws new receive items until the two ids differ, so a trade never swaps an item
                // for itself.
                while (itemToGive.id == itemToReceive.id)
                {
                    itemToReceive = DetermineTradeItem(bazaarFeature);
                }
                // Arguments are passed as (itemToReceive, itemToGive), so the local itemToReceive
                // becomes the option's itemGiven.
                TradeOption newTrade = new TradeOption(itemToReceive, itemToGive);
                newTrade.AdjustTradeAmounts(GM);
                tradeOptions.Add(newTrade);
            }
            ResetAllTradeTimer(GM);
            GM.PopUpBox("Bazaar Trades Refreshed", "All trades in the Bazaar have been replaced with new ones!", 2, Feature.bazaar, "Icons/Buildings/Bazaar");
            GM.bazaarMgr.bazaarFeature.AddAlert(1, "New Bazaar trades have been added since you last checked them out");
            // Level 12, for example, gives 5 + 2 = 7 excess trades.
            excessAvailableTrades = 5 + Convert.ToInt16(Math.Floor((double)bazaarFeature.level / 5));
            GM.bazaarMgr.DisplayTrades();
            return true;
        }
        else if (excessAvailableTrades > 0 || fromMakingATrade == false)
        {
            Item itemToGive = DetermineTradeItem(bazaarFeature);
            Item itemToReceive = DetermineTradeItem(bazaarFeature);
            while (itemToGive.id == itemToReceive.id)
            {
                itemToReceive = DetermineTradeItem(bazaarFeature);
            }
            TradeOption newTrade = new TradeOption(itemToReceive, itemToGive);
            newTrade.AdjustTradeAmounts(GM);
            tradeOptions[whichToReplace] = newTrade;
            if (fromMakingATrade == true)
            {
                excessAvailableTrades--;
            }
            GM.bazaarMgr.DisplayTrades();
            return true;
        }
        else
        {
            // Removes the entry, which shrinks the list, so the indexes of later trades move down
            // by one.
            tradeOptions.Remove(tradeOptions[whichToReplace]);
            GM.bazaarMgr.DisplayTrades();
            return false;
        }
    }

    /// <summary>
    /// Works from the rarity's enum value minus one (n). Upward gives ceil((20 - n) / upgrade-3
    /// value), at least 2. Downward uses n + 1 and floor((5 - (n + 1)) × upgrade-3 value), capped
    /// at the upward figure and at least 2. For a rarity of enum value 2 at upgrade value 1.0:
    /// upward ceil(19) = 19, downward floor(3) = 3.
    /// </summary>
    public int GetEmblemExchangeRate(Rarity toWhatRarity, bool upwardsExchange)
    {
        int basicConversion;
        int expandedConversion;

        int toWhatRarityNum = Convert.ToInt16(toWhatRarity) - 1;
        expandedConversion = Convert.ToInt16(Math.Ceiling((20 - toWhatRarityNum) / GetUpgradeValue(3)));

        if (upwardsExchange == true)
        {
            if (expandedConversion < 2)
            {
                expandedConversion = 2;
            }
            return expandedConversion;
        }
        else
        {
            toWhatRarityNum++;
            basicConversion = Convert.ToInt16(Math.Floor((5 - toWhatRarityNum) * GetUpgradeValue(3)));
            if (basicConversion > expandedConversion)
            {
                return expandedConversion;
            }
            else
            {
                if (basicConversion < 2)
                {
                    basicConversion = 2;
                }
                return basicConversion;
            }
        }
    }

    /// <summary>
    /// Matches on both item id and quantity and returns the first hit, or null when none match.
    /// </summary>
    public ItemStock GetItemStock(int itemID, int qty)
    {
        foreach (ItemStock stock in itemStock)
        {
            if (stock.itemID == itemID && stock.quantity == qty)
            {
                return stock;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds a shrinking increment per level: 0.25 for upgrade 0, 0.1 otherwise, times 0.95 each
    /// step, never below 0.02 or 0.01. Upgrade 0 at level 2 gives 1 + 0.25 + 0.2375 = 1.4875.
    /// Upgrades 5 and 7 return plain counts instead. nextLevel adds one level for previews.
    /// </summary>
    public double GetUpgradeValue(int upgrade, bool nextLevel = false)
    {
        int nextMod = 0;
        if (nextLevel)
        {
            nextMod = 1;
        }

        double val = 1.0;
        double inc = 0.1d;
        double multiplier = 0.95d;
        double minimum = 0.01d;

        switch (upgrade)
        {
            case 0:
                inc = 0.25d;
                minimum = 0.02d;
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 6:
                inc = 0.1d;
                break;
            case 5:
                return 2 + nextMod + upgradeLevels[upgrade];
            case 7:
                return nextMod + upgradeLevels[upgrade];
        }

        for (int i = 0; i < (upgradeLevels[upgrade] + nextMod); i++)
        {
            val += inc;
            inc *= multiplier;
            if (inc < minimum)
            {
                inc = minimum;
            }
        }
        return val;
    }

    /// <summary>
    /// Gives the currency that each bought-point slot costs; any index outside 0 to 6 gives none.
    /// </summary>
    public ResourceType GetUpgPointResTypeCost(int which)
    {
        switch(which)
        {
            case 0:
                return ResourceType.marketCredits;
            case 1:
                return ResourceType.mullets;
            case 2:
                return ResourceType.mullets2;
            case 3:
                return ResourceType.mullets3;
            case 4:
                return ResourceType.mullets4;
            case 5:
                return ResourceType.mullets5;
            case 6:
                return ResourceType.mullets6;
            default:
                return ResourceType.none;
        }
    }

    /// <summary>
    /// Price is rarity factor × level × 100, divided by two modifiers that grow with the tier of
    /// the cost resource, so dearer currencies give lower numbers. A rare level-3 item costed in a
    /// salvage resource of tier 2: 5 × 3 × 100 / (12 × 1.5²) = 1500 / 27 ≈ 55.6. Super types
    /// outside the switch keep both modifiers at 1.
    /// </summary>
    public double CalculateStoreCost(ItemData data)
    {
        double rar = 1;
        if (data.rarity == Rarity.rare)
        {
            rar = 5;
        }
        else if (data.rarity == Rarity.epic)
        {
            rar = 50;
        }
        // Built with amount 1 only to look up the super type of the cost resource.
        Resource costType = new Resource(data.resourceCostType, 1);
        ResourceSuperType superType = costType.GetSuperType();
        float priceMod1 = 1;
        float priceMod2 = 1;

        switch (superType)
        {
            case ResourceSuperType.basic:
                {
                    int resTier = CustomFunctions.GetResourceTier(data.resourceCostType);
                    ResourceBasicType resBasic = CustomFunctions.GetResourceBasicType(data.resourceCostType);
                    int resBasicTier = 1 + CustomFunctions.GetBasicResourceTypeTier(resBasic);
                    priceMod1 = Mathf.Pow(2, resBasicTier - 2);
                    priceMod2 = Mathf.Pow(10, resTier);
                    break;
                }
            case ResourceSuperType.salvage:
                {
                    int resTier = CustomFunctions.GetSalvageTier(data.resourceCostType);
                    priceMod2 = 12 * Mathf.Pow(1.5f, resTier);
                    break;
                }
            case ResourceSuperType.airship:
                {
                    int resTier = CustomFunctions.GetAirshipResTier(data.resourceCostType);
                    priceMod2 = 100 * Mathf.Pow(3, resTier);
                    break;
                }
            case ResourceSuperType.dungeonDiver:
                {
                    int resTier = CustomFunctions.GetDiverResTier(data.resourceCostType);
                    priceMod2 = Mathf.Pow(2, resTier);
                    break;
                }
            case ResourceSuperType.plant:
                {
                    int resTier = CustomFunctions.GetPlantResTier(data.resourceCostType);
                    priceMod2 = Mathf.Pow(1.3f, resTier);
                    break;
                }
        }

        return (rar * data.level * 100 / priceMod1 / priceMod2);
    }

    /// <summary>
    /// With justGetValue, it returns one full period and leaves the timer alone. Otherwise it adds
    /// periods until the timer is positive and returns 0. A timer that is already positive is
    /// unchanged.
    /// </summary>
    public float ResetAllTradeTimer(GameManager GM, bool justGetValue = false)
    {
        if (justGetValue == true)
        {
            return 42000f / (float)GM.bazaarMgr.bazaarStoreRefresh;
        }
        else
        {
            while (tradeResetAllTimer <= 0)
            {
                tradeResetAllTimer += 42000f / (float)GM.bazaarMgr.bazaarStoreRefresh;
            }
        }

        return 0;
    }

    /// <summary>
    /// Works like ResetAllTradeTimer, but counts each added period into tradeResets, stopping at
    /// 10.
    /// </summary>
    public float ResetSingleTradeTimer(GameManager GM, bool justGetValue = false)
    {
        if (justGetValue == true)
        {
            return 42000f / (float)GM.bazaarMgr.bazaarTradeReset;
        }
        else
        {
            while (tradeResetTimer <= 0)
            {
                if (tradeResets < 10)
                {
                    tradeResets++;
                }
                tradeResetTimer += 42000f / (float)GM.bazaarMgr.bazaarTradeReset;
            }
        }

        return 0;
    }

    /// <summary>
    /// Clears and refills the stock, then pushes the restock timer forward. It refreshes the store
    /// view only when the manager is in purchase mode, and always raises an alert.
    /// </summary>
    public void RestockStore(GameManager GM)
    {
        itemStock.Clear();
        int bazaarLvl = GM.player.GetFeature(Feature.bazaar).level;

        int maxItemsToSell = DetermineStoreSellItemCap(GM, bazaarLvl);

        // Upgrade 1 at level 3 and bazaar level 5 give 2 + 4 = 6.
        int minQuality = 2 + Convert.ToInt32(((double)upgradeLevels[1] + (double)bazaarLvl) / 2);
        // At level 4 with a quantity factor of 1, the minimum is 6 and the maximum is 6 + 3 + 12 =
        // 21.
        int minQuantity = Convert.ToInt32((2 + bazaarLvl) * GM.bazaarMgr.bazaarQuantity);
        int maxQuantity = Convert.ToInt32(minQuantity + 3 + ((double)bazaarLvl * 3 * GM.bazaarMgr.bazaarQuantity));
        var itemIDs = GM.inventoryMgr.GetRandomMaterialsToSell(maxItemsToSell, minQuality, 0, GM.bazaarMgr.bazaarQuality);
        foreach (int itemID in itemIDs)
        {
            // The integer overload of Random.Range excludes the upper bound, so the quantity never
            // equals maxQuantity.
            int qty = UnityEngine.Random.Range(minQuantity, maxQuantity);
            ItemData data = ItemDB.GetItemData(itemID);
            // Jitters the computed cost by ±10% and rounds up to a whole price.
            double price = Math.Ceiling(CalculateStoreCost(data) * CustomFunctions.GetRandomNumber(0.9d, 1.1d));
            itemStock.Add(new ItemStock(itemID, qty, price));
        }

        // Only moves the timer when it has run out, so after UnlockBazaar sets it to 42000 it
        // stays there.
        SetNextRestockTime(GM);

        if (GM.bazaarMgr.bazaarMode == BazaarMode.purchase)
        {
            GM.bazaarMgr.CancelButton();
            GM.bazaarMgr.UpdateStoreStock();
        }

        GM.bazaarMgr.bazaarFeature.AddAlert(2, "The Bazaar material store has refreshed its stock since you last checked it out");
    }

    public void SetNextRestockTime(GameManager GM)
    {
        float resetTime = CalculateStockResetTime(GM);
        while (stockResetTimer <= 0)
        {
            stockResetTimer += resetTime;
        }
    }

    /// <summary>
    /// Unlocks the feature, resets store and trade state, then fills the store and all trades
    /// before setting up the manager. Both fill steps read the unlocked feature's level, and
    /// tradeResetTimer is not reset here.
    /// </summary>
    public void UnlockBazaar(GameManager GM)
    {
        GM.player.GetFeature(Feature.bazaar).Unlock(GM);
        stockResetTimer = 42000f;
        itemStock = new List<ItemStock>();
        tradeOptions = new List<TradeOption>();
        tradeResets = 0;
        tradeResetAllTimer = 43200f;
        RestockStore(GM);
        GenerateNewTrade(GM, 0, true);
        GM.bazaarMgr.SetupOnStartup();
    }

    /// <summary>
    /// Performs no point check; callers must confirm that points are available.
    /// </summary>
    public void UpgradeBazaar(int whichUpgrade)
    {
        upgradeLevels[whichUpgrade]++;
    }
}

/// <summary>
/// Pairs a given item with a received item, and AdjustTradeAmounts scales one side's quantity to
/// balance their worth.
/// </summary>
[System.Serializable]
public class TradeOption
{
    public Item itemGiven;
    public Item itemReceived;

    public TradeOption()
    {
    }

    public TradeOption(Item itemToGive, Item itemToReceive)
    {
        itemGiven = itemToGive;
        itemReceived = itemToReceive;
    }

    /// <summary>
    /// Weights each item's level by rarity: uncommon 1.25, rare 2, epic 4. If the given side weighs
    /// more, received quantity is multiplied by ratio^1.25 × exchange rate. Otherwise given
    /// quantity is multiplied by (1/ratio)^1.5 and divided by the rate. A rare level 4 item against
    /// a common level 4 item gives a ratio of 2, so 5 received become 5 × 2.378 ≈ 12. Either way
    /// the result stays at least 1.
    /// </summary>
    public void AdjustTradeAmounts(GameManager GM)
    {
        double itemGivenLevel = itemGiven.GetData().level;
        double itemReceivedLevel = itemReceived.GetData().level;
        switch (itemGiven.GetData().rarity)
        {
            case (Rarity.uncommon):
                itemGivenLevel *= 1.25d;
                break;
            case (Rarity.rare):
                itemGivenLevel *= 2;
                break;
            case (Rarity.epic):
                itemGivenLevel *= 4;
                break;
            default:
                break;
        }
        switch (itemReceived.GetData().rarity)
        {
            case (Rarity.uncommon):
                itemReceivedLevel *= 1.25d;
                break;
            case (Rarity.rare):
                itemReceivedLevel *= 2;
                break;
            case (Rarity.epic):
                itemReceivedLevel *= 4;
                break;
            default:
                break;
        }

        double ratio = itemGivenLevel / itemReceivedLevel;
        if (ratio > 1)
        {
            itemReceived.quantity = Convert.ToInt32(itemReceived.quantity * Math.Pow(ratio, 1.25d) * GM.bazaarMgr.bazaarExchangeRate);
            if (itemReceived.quantity < 1)
            {
                itemReceived.quantity = 1;
            }
        }
        else
        {
            itemGiven.quantity = Convert.ToInt32(itemGiven.quantity * Math.Pow(1d / ratio, 1.5d) / GM.bazaarMgr.bazaarExchangeRate);
            if (itemGiven.quantity < 1)
            {
                itemGiven.quantity = 1;
            }
        }
    }
}
