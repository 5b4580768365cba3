/*
 * Drives one row of the prestige upgrade screen for a single upgrade type on one hero, previewing
 * levels the player has selected but not yet committed. LoadUpgrade binds the hero and its upgrade
 * record and resets the selection. AddLevel, RemoveLevel and ResetLevels change
 * currentLevelsSelected, refresh the row and then notify GM.presitgeMgr. UpdateValues picks a
 * display format and one of the cost functions for the type. Each cost function fills nextCost
 * (the price of the next level) and currentSpent (the total for the levels selected so far).
 * AddLevel compares that nextCost against the manager's remaining points, so the row must be
 * refreshed before it can be bought from.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PrestigeUpgradeBox : MonoBehaviour
{
    public GameManager GM;

    public PrestigeUpgradeType upgradeType;
    Hero hero;
    PrestigeUpgrade upgrade;
    public Stats stat;
    public Element element;

    public Image upgImage;
    public TMP_Text baseValue;
    public TMP_Text increaseValue;
    public TMP_Text previousLevel;
    public TMP_Text levelsAdded;
    public TMP_Text upgCost;
    public TMP_Text totalCost;

    //----current player inputs.. Will be added to upgrade make active when saved
    public int currentLevelsSelected;
    /// <summary>
    /// Total cost of the selected levels, set as a side effect of whichever cost function
    /// UpdateValues last ran, and shown in totalCost.
    /// </summary>
    public int currentSpent;
    /// <summary>
    /// Cost of the level after the selected ones. AddLevel checks this value against the remaining
    /// points.
    /// </summary>
    public int nextCost;

    private double passivePerLevelIncrease;
    /// <summary>
    /// Only set for passive upgrades, by CalculateMaxPassiveLevels during LoadUpgrade. It caps how
    /// many levels AddLevel will select.
    /// </summary>
    private int maxPassiveUpgradesAllowed;

    public void AddLevel()
    {
        // nextCost comes from the last UpdateValues, so a level is only added when the next one is
        // affordable. A cost equal to the remaining points still passes.
        if (nextCost <= GM.presitgeMgr.remainingPoints)
        {
            //this section is here to stop the player from spending extra points on a passive over the required limit
            if (upgradeType == PrestigeUpgradeType.passive)
            {
                if (currentLevelsSelected >= maxPassiveUpgradesAllowed)
                    return;
            }

            // UpdateValues runs before the manager is notified, so nextCost and currentSpent
            // already reflect the new level at that point.
            currentLevelsSelected++;
            UpdateValues();
            GM.presitgeMgr.IncreaseBoughtPoints();
        }
    }

    /// <summary>
    /// Works out how many levels it takes for the passive to reach its rarity's ceiling, rounding
    /// up so the last level may overshoot. For example, max 0.5, value 0.32 and 0.05 per level give
    /// 0.18 / 0.05 = 3.6, which becomes 4.
    /// </summary>
    public void CalculateMaxPassiveLevels()
    {
        var passive = hero.passiveAbility;

        var max = passive.GetData().GetHighestPossibleValue(hero.heroRarity);
        passivePerLevelIncrease = passive.GetData().GetPerLevelPassiveIncrease(hero.heroRarity);
        maxPassiveUpgradesAllowed = Convert.ToInt32(Math.Ceiling((max - passive.value) / passivePerLevelIncrease));
    }

    /// <summary>
    /// Geometric cost that grows 7.5% per level. oldScore cancels out, so currentSpent is the sum
    /// of 20 × 1.075^(level+i) for i from 0 to selected−1. For example, level 0 with 0 selected
    /// gives nextCost 20 and currentSpent 0.
    /// </summary>
    public int GetPrestigePointCostDamage()
    {
        double oldScore = 20.0 * Math.Pow(1.075, upgrade.level);
        //since we could go up more than 1 cost at a time, we need to factor in the new costs as well
        var tempScore = oldScore;
        for (var i = 0; i < currentLevelsSelected; i++)
            tempScore += 20.0 * Math.Pow(1.075, upgrade.level + i);

        // Convert.ToInt32 rounds halves to even, so 21.5 (level 1) becomes 22.
        nextCost = Convert.ToInt32(20.0 * Math.Pow(1.075, upgrade.level + currentLevelsSelected));
        currentSpent = Convert.ToInt32(tempScore - oldScore);

        return nextCost;
    }

    /// <summary>
    /// Unlike the other cost functions, this sums terms for i = 1..selected, and nextCost uses
    /// selected+1. Each term is scaled by the hero's base affinity minus 0.75 (as a percentage) and
    /// rounded separately. For example, base affinity 1.0 at level 0 gives 25 × 1^1.15 / 2 = 12.5,
    /// which rounds to even as 12.
    /// </summary>
    public int GetPrestigePointCostElemental()
    {
        currentSpent = 0;

        for (int i = 1; i <= currentLevelsSelected; i++)
            currentSpent += Convert.ToInt32((hero.GetBaseAffinityValue(element) * 100f - 75f) * Math.Pow(upgrade.level + i, 1.15) / 2);

        nextCost = Convert.ToInt32((hero.GetBaseAffinityValue(element) * 100f - 75f) * Math.Pow(upgrade.level + currentLevelsSelected + 1, 1.15) / 2);
        return nextCost;
    }

    /// <summary>
    /// As in the other cost functions, oldScore only cancels out. currentSpent is the sum of 5 ×
    /// (level+i)^1.5 over the selected levels, and nextCost is 5 × (level+selected)^1.5.
    /// </summary>
    public int GetPrestigePointCostExp()
    {
        double oldScore = 5.0 + Math.Pow(upgrade.level, 1.5);
        double tempScore = oldScore;

        for (var i = 0; i < currentLevelsSelected; i++)
            tempScore += 5.0 * Math.Pow(upgrade.level + i, 1.5);

        nextCost = Convert.ToInt32(5.0 * Math.Pow(upgrade.level + currentLevelsSelected, 1.5));
        currentSpent = Convert.ToInt32(tempScore - oldScore);

        return nextCost;
    }

    /// <summary>
    /// Here the terms are 5 + (level+i)^1.6 and the next cost is 5 + (level+selected)^1.6.
    /// oldScore, which uses power 1.4, only cancels out of currentSpent.
    /// </summary>
    public int GetPrestigePointCostPassive()
    {
        double oldScore = 5.0 + Math.Pow(upgrade.level, 1.4);
        double tempScore = oldScore;

        for (var i = 0; i < currentLevelsSelected; i++)
            tempScore += 5.0 + Math.Pow(upgrade.level + i, 1.6);

        nextCost = Convert.ToInt32(5.0 + Math.Pow(upgrade.level + currentLevelsSelected, 1.6));
        currentSpent = Convert.ToInt32(tempScore - oldScore);

        return nextCost;
    }

    /// <summary>
    /// Geometric cost that grows 6% per level from a base of 25, summed in the same way as
    /// GetPrestigePointCostDamage.
    /// </summary>
    public int GetPrestigePointCostProp()
    {
        double oldScore = 25.0 * Math.Pow(1.06, upgrade.level);
        var tempScore = oldScore;
        for (var i = 0; i < currentLevelsSelected; i++)
            tempScore += 25.0 * Math.Pow(1.06, upgrade.level + i);

        nextCost = Convert.ToInt32(25.0 * Math.Pow(1.06, upgrade.level + currentLevelsSelected));
        currentSpent = Convert.ToInt32(tempScore - oldScore);

        return nextCost;
    } 

    /// <summary>
    /// Linear cost. For example, level 3 with 2 selected sums 13 + 14 = 27 into currentSpent, and
    /// nextCost becomes 15.
    /// </summary>
    public int GetPrestigePointCostStat()
    {
        int oldScore = 10 + upgrade.level;
        int tempScore = oldScore;

        for (var i = 0; i < currentLevelsSelected; i++)
            tempScore += 10 + upgrade.level + i;

        nextCost = 10 + upgrade.level + currentLevelsSelected;
        currentSpent = Convert.ToInt32(tempScore - oldScore);

        return nextCost;
    }

    /// <summary>
    /// Linear cost doubled. For example, level 0 with 1 selected gives currentSpent 10 and nextCost
    /// 12.
    /// </summary>
    public int GetPrestigePointCostTalent()
    {
        int oldScore = (5 + upgrade.level) * 2;
        int tempScore = oldScore;

        for (var i = 0; i < currentLevelsSelected; i++)
            tempScore += (5 + upgrade.level + i) * 2;

        nextCost = (5 + upgrade.level + currentLevelsSelected) * 2;
        currentSpent = Convert.ToInt32(tempScore - oldScore);

        return nextCost;
    }

    public void LoadUpgrade(Hero hero)
    {
        this.hero = hero;
        // upgrade must be set before UpdateValues, because every branch reads its level or value.
        upgrade = hero.GetPrestigeUpgrade(upgradeType);
        previousLevel.text = upgrade.level.ToString();

        currentLevelsSelected = 0;
        // This runs before CalculateMaxPassiveLevels, which is fine because the passive branch of
        // UpdateValues recomputes its own ceiling locally.
        UpdateValues();

        if (upgradeType == PrestigeUpgradeType.passive)
        {
            CalculateMaxPassiveLevels();

            upgImage.sprite = Resources.Load<Sprite>("Icons/Passives/" + hero.passiveAbility.passiveType.ToString());
            // The tooltip is stored under the icon object's name, so the tooltip popup can look it
            // up by that name.
            GM.tooltipPopup.tooltips[upgImage.name] = hero.passiveAbility.GenerateTooltipDisplayString();
        }
    }

    public void RemoveLevel()
    {
        if (currentLevelsSelected > 0)
        {
            currentLevelsSelected--;
            UpdateValues();
            // The manager is told after the row is refreshed, so the lowered currentSpent is
            // already in place.
            GM.presitgeMgr.DecreaseBoughtPoints();
        }
    }

    public void ResetLevels()
    {
        if (currentLevelsSelected > 0)
        {
            // All selected levels are dropped at once, but the manager is notified with a single
            // DecreaseBoughtPoints call.
            currentLevelsSelected = 0;
            UpdateValues();
            GM.presitgeMgr.DecreaseBoughtPoints();
        }
    }

    /// <summary>
    /// Refreshes the texts for the selected type. Each case also calls exactly one cost function,
    /// which sets nextCost and currentSpent as a side effect; totalCost at the end relies on that.
    /// </summary>
    public void UpdateValues()
    {
        levelsAdded.text = currentLevelsSelected.ToString();

        switch (upgradeType)
        {
            case PrestigeUpgradeType.damage:
            {
                baseValue.text = upgrade.GetValue(0).ToString("n1");
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + (currentLevelsSelected * 0.4).ToString("n1");
                // Damage and block share the linear stat cost, and preview 0.4 and 0.2 per level
                // respectively.
                upgCost.text = GetPrestigePointCostStat().ToString("n0");
                break;
            }
            case PrestigeUpgradeType.block:
            {
                baseValue.text = upgrade.GetValue(0).ToString("n1");
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + (currentLevelsSelected * 0.2).ToString("n2");
                upgCost.text = GetPrestigePointCostStat().ToString("n0");
                break;
            }
            case PrestigeUpgradeType.maxHP:
            case PrestigeUpgradeType.strength:
            case PrestigeUpgradeType.toughness:
            case PrestigeUpgradeType.intelligence:
            case PrestigeUpgradeType.spirit:
            case PrestigeUpgradeType.aptitude:
            case PrestigeUpgradeType.perception:
            case PrestigeUpgradeType.agility:
            case PrestigeUpgradeType.mulletude:
            case PrestigeUpgradeType.luck:
            {
                // The local stat shadows the serialized stat field, which is reached here through
                // this.stat.
                var stat = hero.GetStat(this.stat);

                baseValue.text = stat.GetAfterPrestigeBase(hero, upgradeType).ToString("n1");
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + stat.GetPrestigeValue(currentLevelsSelected).ToString("n2");

                upgCost.text = GetPrestigePointCostStat().ToString("n0"); break;
            }

            case PrestigeUpgradeType.chanceCrit:
            {
                // Shown as a 5% base chance plus the upgrade's bonus, with a preview of 0.5% per
                // selected level.
                baseValue.text = DisplayConversions.Percentage(0.05f + upgrade.GetValue(0), 2);
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "+" + DisplayConversions.Percentage(currentLevelsSelected * 0.005, 2);

                upgCost.text = GetPrestigePointCostProp().ToString("n0"); break;
            }
            case PrestigeUpgradeType.damageCrit:
            {
                // Shown as a 1.5× base multiplier plus the bonus, with 0.05× per selected level,
                // and priced on the 7.5% geometric curve.
                baseValue.text = DisplayConversions.Xmult(1.5f + upgrade.GetValue(0), 2);
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + DisplayConversions.Xmult(currentLevelsSelected * 0.05, 2);

                upgCost.text = GetPrestigePointCostDamage().ToString("n0"); break;
            }
            case PrestigeUpgradeType.chanceDodge:
            {
                baseValue.text = DisplayConversions.Percentage(0.05f + upgrade.GetValue(0), 2);
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + DisplayConversions.Percentage(currentLevelsSelected * 0.005, 2);

                upgCost.text = GetPrestigePointCostProp().ToString("n0"); break;
            }
            case PrestigeUpgradeType.damageSplash:
            {
                baseValue.text = DisplayConversions.Xmult(0.2 + upgrade.GetValue(0), 2);
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + DisplayConversions.Xmult(currentLevelsSelected * 0.02, 2);

                upgCost.text = GetPrestigePointCostDamage().ToString("n0"); break;
            }
            case PrestigeUpgradeType.chanceCanx:
            {
                baseValue.text = DisplayConversions.Percentage(0.1f + upgrade.GetValue(0), 1);
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + DisplayConversions.Percentage(currentLevelsSelected * 0.005, 1);

                upgCost.text = GetPrestigePointCostProp().ToString("n0"); break;
            }
            case PrestigeUpgradeType.speedRez:
            {
                var current = upgrade.GetValue(0);
                var newValue = upgrade.GetValue(currentLevelsSelected);

                // An exact 1 is written as "100%" rather than going through Percentage. The
                // preview shows the resulting value, not the gain.
                if (current == 1f)
                    baseValue.text = "100%";
                else
                    baseValue.text = DisplayConversions.Percentage(current, 1);
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> " + DisplayConversions.Percentage(newValue, 1);

                upgCost.text = GetPrestigePointCostProp().ToString("n0"); break;
            }
            case PrestigeUpgradeType.startXp:
            {
                // current is the experience still required after the existing discount, and
                // newValue becomes the extra reduction. For example, with a requirement of 100,
                // GetValue(0) of 10 and GetValue(2) of 16, the row shows 90.0 and "-> -6.0".
                var current = (hero.initialExpReq - upgrade.GetValue(0));
                var newValue = (hero.initialExpReq - upgrade.GetValue(currentLevelsSelected));
                newValue = current - newValue;

                baseValue.text = current.ToString("n1");

                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> -" + newValue.ToString("n1");

                upgCost.text = GetPrestigePointCostExp().ToString("n0"); break;
            }
            case PrestigeUpgradeType.talentPoints:
            {
                baseValue.text = upgrade.GetValue(0).ToString("n0");
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + (upgrade.GetValue(currentLevelsSelected) - upgrade.GetValue(0)).ToString("n0");

                upgCost.text = GetPrestigePointCostTalent().ToString("n0"); break;
            }
            case PrestigeUpgradeType.air:
            case PrestigeUpgradeType.awesome:
            case PrestigeUpgradeType.earth:
            case PrestigeUpgradeType.fire:
            case PrestigeUpgradeType.holy:
            case PrestigeUpgradeType.lightning:
            case PrestigeUpgradeType.pizza:
            case PrestigeUpgradeType.stupid:
            case PrestigeUpgradeType.@void:
            case PrestigeUpgradeType.water:
            {
                // The base shown is the hero's affinity without equipment, so gear does not
                // distort the preview.
                baseValue.text = DisplayConversions.FormatResistanceValue(hero.GetAffinityValueNoEquip(element));
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> " + DisplayConversions.FormatResistanceValue(((float)upgrade.GetValue(currentLevelsSelected - upgrade.level) + hero.GetAffinityValueNoEquip(element)));


                upgCost.text = GetPrestigePointCostElemental().ToString("n0");
                break;
            }
            case PrestigeUpgradeType.passive:
            {
                var passiveData = HeroPassiveData.GetHeroPassiveData(hero.passiveAbility.passiveType);
                var max = passiveData.GetHighestPossibleValue(hero.heroRarity);
                var passivePerLevelIncrease = passiveData.GetPerLevelPassiveIncrease(hero.heroRarity);


                if (currentLevelsSelected == 0)
                {
                    increaseValue.text = "";
                    upgCost.text = GetPrestigePointCostPassive().ToString("n0");
                }
                else
                {
                    // Once the selection would push the passive past its ceiling, the preview is
                    // capped at max minus the current value. The cost label then shows "--".
                    if (hero.passiveAbility.value + (passivePerLevelIncrease * currentLevelsSelected) > max)
                    {
                        increaseValue.text = "-> +" + DisplayConversions.Percentage(max - hero.passiveAbility.value, 2);
                        // This call exists only for its side effect of setting currentSpent and
                        // nextCost; the returned value is dropped.
                        GetPrestigePointCostPassive();
                        upgCost.text = "--";
                    }
                    else
                    {
                        increaseValue.text = "-> +" + DisplayConversions.Percentage(currentLevelsSelected * passivePerLevelIncrease, 2);
                        upgCost.text = GetPrestigePointCostPassive().ToString("n0");
                    }
                }

                baseValue.text = DisplayConversions.Percentage(hero.passiveAbility.value, 1);
                break;
            }
            case PrestigeUpgradeType.damageRegular:
            case PrestigeUpgradeType.damageSkill:
            case PrestigeUpgradeType.damagePhysical:
            case PrestigeUpgradeType.damageMagical:
            case PrestigeUpgradeType.damagePsionic:
            case PrestigeUpgradeType.damageAOE:
            case PrestigeUpgradeType.damageBoss:

            case PrestigeUpgradeType.defendRegular:
            case PrestigeUpgradeType.defendSkill:
            case PrestigeUpgradeType.defendPhysical:
            case PrestigeUpgradeType.defendMagical:
            case PrestigeUpgradeType.defendPsionic:
            case PrestigeUpgradeType.defendCrit:
            case PrestigeUpgradeType.defendSplash:
            case PrestigeUpgradeType.defendAOE:
            case PrestigeUpgradeType.defendBoss:

            case PrestigeUpgradeType.chanceSplash:
            case PrestigeUpgradeType.chanceDeflect:

            case PrestigeUpgradeType.speedHealing:
            {
                // Every one of these multiplier stats shows 0.05× per selected level and uses the
                // 7.5% geometric cost.
                baseValue.text = DisplayConversions.Xmult(upgrade.GetValue(0), 2);
                if (currentLevelsSelected == 0)
                    increaseValue.text = "";
                else
                    increaseValue.text = "-> +" + DisplayConversions.Xmult(currentLevelsSelected * 0.05, 2);

                upgCost.text = GetPrestigePointCostDamage().ToString("n0"); break;
            }
        }

        // This shows whatever currentSpent the cost function in the chosen case left behind.
        totalCost.text = currentSpent.ToString();
    }
}
