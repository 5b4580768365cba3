/*
 * Rolls item drops for kills. A DropTable holds Drop entries, each with a base chance, and the
 * Determine methods walk every entry. They return fresh Drop records whose quantity is the amount
 * won and whose chance is 0, choosing the bonus per entry by item type where type matters. The
 * GetRandom...MatDrop methods instead pick one item id from a band of base chance. Entries flagged
 * as theft items never pass any roll here.
 */
using System.Collections.Generic;

public class DropTable
{
    public List<Drop> drops = new List<Drop>();

    public DropTable()
    {
    }

    public void AddDrop(int itemID, double dropChance, int quantity = 1, bool theftItem = false)
    {
        drops.Add(new Drop(itemID, dropChance, quantity, theftItem));
    }

    /// <summary>
    /// Rolls each entry once per kill, so the work grows with entries × numKills; entries that
    /// never hit are left out of the result.
    /// </summary>
    public List<Drop> DetermineMatDrops(int numKills, double baseChance, double dropChanceBonus)
    {
        List<Drop> result = new List<Drop>();
        foreach (Drop drop in drops)
        {
            int num = 0;
            for (int i = 0; i < numKills; i++)
            {
                if (drop.CheckForMatDrop(baseChance, dropChanceBonus))
                {
                    num++;
                }
            }
            if (num > 0)
            {
                result.Add(new Drop(drop.itemID, 0.0, num, false));
            }
        }
        return result;
    }

    public List<Drop> DeterminePerEnemyDrops(double usableDropBonus, double matDropBonus, double equipDropBonus)
    {
        List<Drop> list = new List<Drop>();
        foreach (Drop drop in drops)
        {
            // Item types other than consumable, material and equipment keep a neutral bonus of
            // 1.0.
            double dropChanceBonus = 1.0;
            switch (ItemDB.GetItemData(drop.itemID).type)
            {
                case ItemType.consumable:
                    dropChanceBonus = usableDropBonus;
                    break;
                case ItemType.material:
                    dropChanceBonus = matDropBonus;
                    break;
                case ItemType.equipment:
                    dropChanceBonus = equipDropBonus;
                    break;
            }
            if (drop.CheckForDrop(dropChanceBonus))
            {
                list.Add(new Drop(drop.itemID, 0.0, 1, false));
            }
        }
        return list;
    }

    public List<Drop> DeterminePerEnemyMassDrops(int numKills, double usableDropBonus, double matDropBonus, double equipDropBonus)
    {
        List<Drop> list = new List<Drop>();
        foreach (Drop drop in drops)
        {
            double dropChanceBonus = 1.0;
            ItemType type = ItemDB.GetItemData(drop.itemID).type;
            switch (type)
            {
                case ItemType.consumable:
                    dropChanceBonus = usableDropBonus;
                    break;
                case ItemType.material:
                    dropChanceBonus = matDropBonus;
                    break;
                case ItemType.equipment:
                    dropChanceBonus = equipDropBonus;
                    break;
            }
            // Unlike DeterminePerEnemyDrops, this draws one count for all kills at once, with a
            // base chance of 1.0.
            int num = drop.CheckForMassDrops(1.0, dropChanceBonus, numKills);
            if (num > 0)
            {
                Drop item = new Drop(drop.itemID, 0.0, num, false);
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// Applies the same bonus to every entry regardless of item type.
    /// </summary>
    public List<Drop> DetermineRandomRareEnemy(double rareEnemyBonus)
    {
        List<Drop> list = new List<Drop>();
        foreach (Drop drop in drops)
        {
            double dropChanceBonus = rareEnemyBonus;
            if (drop.CheckForDrop(dropChanceBonus))
            {
                list.Add(new Drop(drop.itemID, 0.0, 1, false));
            }
        }
        return list;
    }

    public List<Drop> DetermineMassDrops(double baseChance, double dropChanceBonus, int numKills)
    {
        List<Drop> list = new List<Drop>();
        foreach (Drop drop in drops)
        {
            int num = drop.CheckForMassDrops(baseChance, dropChanceBonus, numKills);
            if (num > 0)
            {
                Drop item = new Drop(drop.itemID, 0.0, num, false);
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns item id 1 when the table is empty, where the band pickers return 0.
    /// </summary>
    public int GetRandomDrop()
    {
        if (drops.Count == 0)
        {
            return 1;
        }
        return CustomFunctions.GetRandomItemInList<Drop>(drops).itemID;
    }

    /// <summary>
    /// Base chance bands split the table: common above 0.7, uncommon above 0.4 up to 0.7, rare
    /// above 0.1 up to 0.4, epic at 0.1 or below. Each picker returns 0 when its band is empty.
    /// </summary>
    public int GetRandomCommonMatDrop()
    {
        List<int> list = new List<int>();
        foreach (Drop drop in drops)
        {
            if (drop.dropChance > 0.7)
            {
                list.Add(drop.itemID);
            }
        }
        if (list.Count == 0)
        {
            return 0;
        }
        return CustomFunctions.GetRandomItemInList<int>(list);
    }

    public int GetRandomEpicMatDrop()
    {
        List<int> list = new List<int>();
        foreach (Drop drop in drops)
        {
            if (drop.dropChance <= 0.1)
            {
                list.Add(drop.itemID);
            }
        }
        if (list.Count == 0)
        {
            return 0;
        }
        return CustomFunctions.GetRandomItemInList<int>(list);
    }

    public int GetRandomRareMatDrop()
    {
        List<int> list = new List<int>();
        foreach (Drop drop in drops)
        {
            if (drop.dropChance <= 0.4 && drop.dropChance > 0.1)
            {
                list.Add(drop.itemID);
            }
        }
        if (list.Count == 0)
        {
            return 0;
        }
        return CustomFunctions.GetRandomItemInList<int>(list);
    }

    public int GetRandomUncommonMatDrop()
    {
        List<int> list = new List<int>();
        foreach (Drop drop in drops)
        {
            if (drop.dropChance <= 0.7 && drop.dropChance > 0.4)
            {
                list.Add(drop.itemID);
            }
        }
        if (list.Count == 0)
        {
            return 0;
        }
        return CustomFunctions.GetRandomItemInList<int>(list);
    }

    public bool HasSpecificDrop(int itemID)
    {
        foreach (Drop drop in drops)
        {
            if (drop.itemID == itemID)
            {
                return true;
            }
        }
        return false;
    }
}

public class Drop
{
    public int itemID;
    public double dropChance;
    public int quantity;
    public bool theftItem;

    public Drop(int itemID, double dropChance, int quantity = 1, bool theftItem = false)
    {
        this.itemID = itemID;
        this.dropChance = dropChance;
        this.quantity = quantity;
        this.theftItem = theftItem;
    }

    /// <summary>
    /// Dividing the roll by the bonus scales the chance up: with dropChance 0.2 and bonus 1.5, any
    /// roll below 0.3 passes. A bonus of 0 makes the quotient infinite or NaN, so the drop fails.
    /// </summary>
    public bool CheckForDrop(double dropChanceBonus)
    {
        return !theftItem && CustomFunctions.GetRandomNumber(0.0, 1.0) / dropChanceBonus < dropChance;
    }

    /// <summary>
    /// Same test with the chance first scaled by baseChance; for baseChance 0.5, dropChance 0.4 and
    /// bonus 2, a roll below 0.4 passes.
    /// </summary>
    public bool CheckForMatDrop(double baseChance, double dropChanceBonus)
    {
        return !theftItem && CustomFunctions.GetRandomNumber(0.0, 1.0) / dropChanceBonus < baseChance * dropChance;
    }

    /// <summary>
    /// Awards the whole part of the expected count outright and rolls only for the remainder.
    /// </summary>
    public int CheckForMassDrops(double baseChance, double dropChanceBonus, int numKills)
    {
        int num = 0;
        if (theftItem)
        {
            return num;
        }
        // For example, 0.5 × 0.4 × 1.2 × 10 kills = 2.4: the loop grants 2, and a roll below 0.4
        // grants a third. The loop stops at exactly 1.0, so a value of 3.0 grants 2, plus one more
        // whenever the roll is below 1.0.
        double num2 = baseChance * dropChance * dropChanceBonus * numKills;
        while (num2 > 1.0)
        {
            num++;
            num2 -= 1.0;
        }
        if (CustomFunctions.GetRandomNumber(0.0, 1.0) < num2)
        {
            num++;
        }
        return num;
    }
}
