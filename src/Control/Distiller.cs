/*
 * Tracks one conversion of a stock of a source item into a target item. LoadDistiller starts a run
 * and ResetAfterColleciton empties it. Distill moves quantity across as time passes. The ItemData
 * fields are not serialized, so LoadData must run again after loading a saved Distiller to restore
 * them.
 */
using System;

[Serializable]
public class Distiller
{
    public bool unlocked;
    public int sourceItemID;
    public double sourceItemQty;
    public int targetItemID;
    public double targetItemQty;
    [NonSerialized] public ItemData sourceItemData;
    [NonSerialized] public ItemData targetItemData;

    public Distiller()
    {
    }

    //sourceUsed of the source item becomes converted of the target item
    public void Distill(double sourceUsed, double converted)
    {
        // Clamped at zero so that a final step larger than the remaining stock cannot leave a
        // negative quantity.
        sourceItemQty = Math.Max(0, sourceItemQty - sourceUsed);
        targetItemQty += converted;
        if (sourceItemQty == 0) targetItemQty = Math.Round(targetItemQty, 6); // the ticks' fractions (1/3 each) add up a hair short of a whole
    }

    public void LoadData()
    {
        // An id of 0 or below marks an empty slot and gives null, not the placeholder that
        // GetItemData returns for unknown ids.
        sourceItemData = sourceItemID > 0 ? ItemDB.GetItemData(sourceItemID) : null;
        targetItemData = targetItemID > 0 ? ItemDB.GetItemData(targetItemID) : null;
    }

    public void LoadDistiller(int sourceID, int quantity, int targetID)
    {
        sourceItemID = sourceID;
        sourceItemQty = quantity;
        targetItemID = targetID;
        targetItemQty = 0;
        LoadData();
    }

    public void ResetAfterColleciton()
    {
        sourceItemID = 0;
        sourceItemQty = 0;
        targetItemID = 0;
        targetItemQty = 0;
        LoadData();
    }
}
