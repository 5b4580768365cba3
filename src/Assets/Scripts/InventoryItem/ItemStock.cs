using System;

// A stack of an item held by a store or a storage, with its unit cost
[Serializable]
public class ItemStock
{
    public int itemID;
    public int quantity;
    public double cost;

    public ItemStock()
    {
    }

    public ItemStock(int itemID, int quantity, double cost)
    {
        this.itemID = itemID;
        this.quantity = quantity;
        this.cost = cost;
    }

    public ItemData GetData() => ItemDB.GetItemData(itemID);
}
