using System;

/// <summary>
/// An item won, and the feature it came from
/// </summary>
[Serializable]
public class ItemReward
{
    public Item item;
    public Feature fromWhere;

    public ItemReward()
    {
    }

    public ItemReward(Item item, Feature fromWhere)
    {
        this.item = item;
        this.fromWhere = fromWhere;
    }
}
