/*
 * Holds one artifact's definition: its bonus, colors, charge curve and per-level upgrade costs.
 * CanAffordUpgrade finds the cost entry for a target level through GetUpgradeCost, divides each
 * amount by the discount and checks it against the player's resources and items. The charge needed
 * for the next level is computed from the chosen increase method.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ArtifactData
{
    public int id;
    public string name;
    public string desc;
    public Sprite icon;
    public GlobalModTypes bonusType;
    public double baseBonus;
    public ModType modType;
    public UpgradeDisplayType upgDisplayType;
    public IncreaseType bonusIncreaseMethod;
    public double perLevelIncrease;
    public double decayRate;
    public List<ArtifactColor> colors = new List<ArtifactColor>();
    public float chargeForFirstLevel;
    public IncreaseType chargeIncreaseMethod;
    public float chargeIncreaseAmount;
    public List<UpgradeCost> upgradeCosts = new List<UpgradeCost>();

    public int maxLevel;

    /// <summary>
    /// Returns false when the target level is above maxLevel or has no cost entry, and stops at the
    /// first resource or item the player cannot afford. Item quantities are rounded up after the
    /// discount, so 3 items at a discount of 2 need 2.
    /// </summary>
    public bool CanAffordUpgrade(GameManager GM, int toWhatLevel, double upgCostDiscount)
    {
        if(toWhatLevel > maxLevel)
        {
            return false;
        }

        UpgradeCost cost =  GetUpgradeCost(toWhatLevel);

        if(cost == null)
        {
            return false;
        }

        foreach (Resource resCost in cost.resourceCost)
        {
            resCost.amount = resCost.amount / upgCostDiscount;
            if(!GM.player.CanAffordResource(resCost))
            {
                return false;
            }  
        }

        foreach (Item itemCost in cost.itemCost)
        {
            itemCost.quantity = Convert.ToInt32(Math.Ceiling(itemCost.quantity / upgCostDiscount));
            if(!GM.player.CanAffordItem(itemCost, GM, 1))
            {
                return false;
            }
        }
        return true;
    }

    public bool DoesColorMatch(ArtifactColor checkColor)
    {
        // The all color matches any artifact, even one whose colors list is empty.
        if(checkColor == ArtifactColor.all)
        return true;

        foreach (ArtifactColor color in colors)
        {
            if(color == checkColor)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Under additive and multiplicative, level 1 needs exactly chargeForFirstLevel. With a
    /// first-level charge of 10 and an increase of 5, additive gives 10 + 5 * 2 = 20 at level 3.
    /// With an increase of 2, multiplicative gives 10 * 2^2 = 40.
    /// </summary>
    public float GetChargeReqForNextLevel(int currentLevel)
    {
        switch (chargeIncreaseMethod)
        {
            case (IncreaseType.additive):
                return chargeForFirstLevel + (chargeIncreaseAmount * (currentLevel - 1));

            case (IncreaseType.multiplicative):
                return chargeForFirstLevel * Mathf.Pow(chargeIncreaseAmount, currentLevel - 1);

            case (IncreaseType.exponential):
                float exp = chargeForFirstLevel;
                for (int i = 1; i < currentLevel; i ++)
                {
                    exp = exp * Mathf.Pow(exp, chargeIncreaseAmount);
                }
                return exp;

        }
        // An increase method not covered by the switch falls back to a requirement of 1.
        return 1;
    }

    public UpgradeCost GetUpgradeCost(int levelToGet)
    {
        // Returns the first cost whose level matches, or null when none does, which
        // CanAffordUpgrade treats as unaffordable.
        return upgradeCosts.Find((cost) => cost.level == levelToGet);
    }
}
