using System;

// What the player has done with one kind of item: gains, uses, rarities found, crafting unlock
[Serializable]
public class ItemMetrics : Metrics
{
    public bool craftingUnlocked;
    public int raritiesFound;

    private static readonly MetricType[] gainedMetrics = { MetricType.gainCombat, MetricType.crafted, MetricType.gainExped, MetricType.bought, MetricType.gainRoamer, MetricType.gainOther, MetricType.traded, MetricType.concentrated, MetricType.diluted, MetricType.brewed };
    private static readonly MetricType[] consumedMetrics = { MetricType.used, MetricType.spent, MetricType.donated, MetricType.disposed };
    private static readonly MetricType[] rarityMetrics = { MetricType.NotUsed, MetricType.common, MetricType.uncommon, MetricType.rare, MetricType.uber, MetricType.epic, MetricType.legendary, MetricType.mythic, MetricType.divine, MetricType.awesome };

    public int TotalAcquired(ItemType type)
    {
        double total = 0;
        foreach (MetricType metric in gainedMetrics)
        {
            if (type == ItemType.equipment && (metric == MetricType.concentrated || metric == MetricType.diluted || metric == MetricType.brewed)) { continue; }
            total += GetMetricValue(metric);
        }
        return Convert.ToInt32(total);
    }

    public int TotalConsumed(ItemType type)
    {
        double total = 0;
        foreach (MetricType metric in consumedMetrics)
        {
            if (type == ItemType.material && metric == MetricType.used) { continue; }
            total += GetMetricValue(metric);
        }
        return Convert.ToInt32(total);
    }

    public void UnlockCrafting()
    {
        craftingUnlocked = true;
    }

    // counts equipment found per rarity (crappy has no counter) and the share of rarities discovered
    public void FoundRarity(Rarity rarity, int count = 1)
    {
        if (rarity != Rarity.crappy) { UpdateMetric(rarityMetrics[(int)rarity], count); }
        raritiesFound |= 1 << (int)rarity;
        int found = 0;
        for (int i = 0; i < rarityMetrics.Length; i++) { if ((raritiesFound & (1 << i)) != 0) { found++; } }
        SetMetricValue(MetricType.percentDiscovered, 100.0 * found / rarityMetrics.Length);
    }

    // an item rerolled (or traded in) to a new rarity: counts the rolls and the rarity reached
    public void RerolledItem(int rolls, int quantity, Rarity newRarity)
    {
        UpdateMetric(MetricType.count, rolls);
        FoundRarity(newRarity, quantity);
    }
}
