/*
 * Holds the saved level and unlock state of one dungeon diver upgrade and turns the level into a
 * modifier value. Static data is looked up by id on demand and cached in a field that is not
 * serialized.
 */
using System;
using TMPro;
using UnityEngine;

[System.Serializable]
public class DiverUpgrade
{
    public int id;
    public int level;
    
    public bool unlocked;

    /// <summary>
    /// Derived from level and data; GetValue recomputes it on every call, so it is never stale.
    /// </summary>
    private float value;

    [NonSerialized] public DiverUpgradeData data;

    public DiverUpgrade()
    {

    }

    public DiverUpgrade(int id)
    {
        this.id = id;
        data = GetData();
        unlocked = data.unlockByDefault;

        UpdateValue();
    }

    public int DetermineSpentPoints()
    {
        if (level == 0) { return 0; }
        // The upgrade with id 0 is treated as costing nothing.
        if (id == 0) { return 0; }

        DiverUpgradeData data = DiverUpgradeData.GetDiverUpgradeData(id);
        if (data == null) { return 0; }

        int pointsSpent = 0;
        // Sums the cost at each level from 0 to level-1, i.e. every level bought so far.
        for (int i = 0; i < level; i++)
        {
            pointsSpent += data.CalculateUpgradeCost(i);
        }

        return pointsSpent;
    }

    public DiverUpgradeData GetData()
    {
        if (data != null) { return data; }

        data = DiverUpgradeData.GetDiverUpgradeData(id);
        return data;
    }

    public float GetValue()
    {
        UpdateValue();

        return value;
    }

    public void UpdateValue()
    {
        GetData();

        switch (data.modType)
        {
            case ModType.flat:
                value = level * data.valuePerLevel;
                break;

            case ModType.mult:
                // Multiplier form: level 3 at 0.05 per level gives 1.15, and level 0 gives a
                // neutral 1.
                value = 1 + (level * data.valuePerLevel);
                break;
        }
    }

    public void Unlock()
    {
        unlocked = true;
    }

    public void Upgrade(DiverUpgradeData data)
    {
        // Stops at maxLevel from the passed data, not the cached field.
        if (level >= data.maxLevel) { return; }

        level++;
        UpdateValue();
    }
}
