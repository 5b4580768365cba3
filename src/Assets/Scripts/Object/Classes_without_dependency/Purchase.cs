/*
 * Serializable counter of how many times the item with this id has been bought.
 */
using System;

[Serializable]
public class Purchase
{
    public int id;
    public int purchased;

    public Purchase()
    {
    }

    public Purchase(int id)
    {
        this.id = id;
    }

    public void BuyThis()
    {
        purchased++;
    }
}
