/*
 * BuildingUpgradeData holds an upgrade's definition and its cost per level, and BuildingUpgrade
 * holds the saved level and current effect. effectAmount starts at effectAmountBase, and each
 * level from 2 upward applies that level's increaseAmount according to increaseType. LevelUp
 * increments the level and recomputes the effect from scratch, while GetNextLevelEffectAmout
 * previews a single further step.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BuildingUpgradeData
{
    public int upgradeID;
    public int maxLevel;
    public string upgradeName;
    public string upgradeDesc;
    public Sprite upgradeImage;
    public Sprite upgradeEffectImage;
    public string upgradeEffectDesc;
    public double effectAmountBase;
    public List<UpgradeCost> upgradeCosts =  new List<UpgradeCost>();
    public IncreaseType increaseType;
    public UpgradeDisplayType upgradeDisplayType;

    public BuildingUpgradeData()
    {

    }



    public void AddUpgradeCost(UpgradeCost cost)
    {
        upgradeCosts.Add(cost);
    }

    public UpgradeCost GetUpgradeCost(int level)
    {
        // Returns null when there is no cost entry for that level.
        return upgradeCosts.Find(cost => cost.level == level);
    }
}

[System.Serializable]
public class BuildingUpgrade
{
    public int upgradeID;
    public int level;
    public double effectAmount; //this can be multiplicative or additive, automatically add the building amount
    public float totalUpgradeTime = 0;
    public float upgradeTimeLeft = 0;

    public BuildingUpgrade(BuildingUpgradeData data)
    {
        upgradeID = data.upgradeID;
        level = -1; //levels are -1 because initial level probably at 0
        effectAmount = data.effectAmountBase; //base, level is 0
        // The cost list needs at least one entry, because entry 0 supplies the starting timers.
        totalUpgradeTime = data.upgradeCosts[0].timeToComplete; // level 0 cost
        upgradeTimeLeft = data.upgradeCosts[0].timeToComplete; // level 0 cost
    }

    public BuildingUpgrade()
    {

    }

    public void ConfirmCorrectUpgradeValue(BuildingUpgradeData data)
    {
        // Upgrade 5's effectAmount is never recomputed.
        if (upgradeID == 5)
        {
            return;
        }
        double calculatedAmount = data.effectAmountBase;
        // Levels up to 1 keep the base value. With an additive base of 1 and increases of 0.5 at
        // levels 2 and 3, level 3 gives 2. With a multiplicative base of 2 and increases of 1.1
        // then 1.2, the result is 2.64.
        for (int currentLevel = 2; currentLevel <= level; currentLevel++)
        {
            double amountAdd = data.GetUpgradeCost(currentLevel).increaseAmount;
            switch (data.increaseType)
            {
                case IncreaseType.additive:
                    calculatedAmount += amountAdd;
                    break;
                case IncreaseType.multiplicative:
                    calculatedAmount *= amountAdd;
                    break;
                case IncreaseType.exponential:
                    calculatedAmount = Math.Pow(calculatedAmount, amountAdd);
                    break;
            }
        }
        effectAmount = calculatedAmount;
    }

    public double GetNextLevelEffectAmout(BuildingUpgradeData data)
    {
        UpgradeCost cost = data.GetUpgradeCost(level+1);
        // With no next-level cost, the current amount is returned unchanged.
        if (cost == null)
        {
            return effectAmount;
        }        
        
        double amount = cost.increaseAmount;
        switch (data.increaseType)
        {
            case IncreaseType.additive:
                return effectAmount + amount;
            case IncreaseType.multiplicative:
                return effectAmount * amount;
            case IncreaseType.exponential:
                return Math.Pow(effectAmount , amount);
            // An unrecognised increase type previews 0.
            default:
                return 0;
        }
    }

    public void LevelUp(BuildingUpgradeData data)
    {
        level++;
        ConfirmCorrectUpgradeValue(data);
    }


}
