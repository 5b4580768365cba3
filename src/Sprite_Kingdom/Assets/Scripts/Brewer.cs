/*
 * Tracks one brewing slot: Brew adds progress capped at totalToBrew, and collection clears the
 * item, the batch size and the progress.
 */
using System;

[Serializable]
public class Brewer
{
    public bool unlocked;
    public int itemBrewing;
    public int totalToBrew;
    public double brewedQty;

    public Brewer()
    {
    }

    public void Brew(double quantity)
    {
        brewedQty = Math.Min(totalToBrew, brewedQty + quantity);
    }

    public void ResetAfterColleciton()
    {
        itemBrewing = 0;
        totalToBrew = 0;
        brewedQty = 0;
    }
}
