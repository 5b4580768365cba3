using System;
using System.Collections.Generic;

/// <summary>
/// What it takes to reach one level of an upgrade
/// </summary>
[Serializable]
public class UpgradeCost
{
    public int level;
    public List<Resource> resourceCost = new List<Resource>();
    public List<Item> itemCost = new List<Item>();
    public float timeToComplete;
    public double increaseAmount;

    public UpgradeCost()
    {
    }

    public UpgradeCost(int level)
    {
        this.level = level;
    }
}
