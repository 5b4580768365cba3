using UnityEngine;

public class PurchaseData
{
    public int id;
    public PurchaseType purchaseType;
    public int levels = 1;
    public Sprite purchaseImage;
    public string description;
    public string descriptionLong;
    public double cost;
    public int costIncreasePerLevel;
    public Feature requiredFeature;
    public Unlocks reqdUnlock;

    // Returns the cost of buying this item, factoring in how many have already been purchased
    public double GetCost(int howManyAlreadyPurchased)
    {
        // Linear: cost 100, increase 25 and 3 already bought give 175. The product is int * int,
        // so it can overflow before widening to double.
        double addedCost = costIncreasePerLevel * howManyAlreadyPurchased;
        return cost + addedCost;
    }

    // Runs any needed checks to make sure the given purchase type can have its text properly updated
    public string GetFormattedDesc(Purchase purch = null)
    {
        // For id 71, purchased is cast to Rarity and its name replaces "[0]". purch must be
        // non-null for this id. Other ids ignore it.
        if (id == 71)
        {
            Rarity selectedRarity = (Rarity)purch.purchased;
            return description.Replace("[0]", selectedRarity.ToString());
        }
        return description;
    }

    // Runs any needed checks to make sure the given purchase type can have its text properly updated
    public string GetFormattedLongDesc(Purchase purch = null)
    {
        // Same rule as GetFormattedDesc: id 71 needs a non-null purch.
        if (id == 71)
        {
            Rarity selectedRarity = (Rarity)purch.purchased;
            return descriptionLong.Replace("[0]", selectedRarity.ToString());
        }
        return descriptionLong;
    }
}
