/*
 * Represents one hero stat: a saved base value, equipment contributions, and a computed value that
 * CalcStat rebuilds from the hero's level, rarity, passive ability and prestige upgrades and from
 * multipliers the caller passes in. For the maxHP stat it also tracks current health in
 * amountLeft, used by RestoreHP, TakeDamage, SetToMax and CurrentPercentage; the first three
 * ignore any other stat. Equipment values added through AddEquipmentStats, AddEquipmentMult and
 * ApplyProperty take effect at the next CalcStat and are cleared by ResetEquipmentStats.
 */
using System;
using UnityEngine;

[Serializable]
public class Stat
{
    public Stats stat;
    public double baseValue;
    /// <summary>
    /// The equipment totals and the computed value are not saved, so after loading they hold
    /// defaults until equipment is reapplied and CalcStat runs; amountLeft is saved, so current
    /// health persists.
    /// </summary>
    [NonSerialized]
    public double fromEquipment;
    [NonSerialized]
    public double calculatedValue;
    public double amountLeft;
    [NonSerialized]
    public double fromEquipmentMult = 1;

    public Stat()
    {
    }

    public Stat(Stats stat, double initialValue)
    {
        this.stat = stat;
        baseValue = initialValue;
        fromEquipment = 0;
        calculatedValue = initialValue;
        // Only the health stat starts full.
        if (stat == Stats.maxHP)
        {
            amountLeft = calculatedValue;
        }
    }

    /// <summary>
    /// Copies the base and equipment values but starts calculatedValue at the base value and leaves
    /// amountLeft at 0, so CalcStat and SetToMax must run before the copy reflects a hero.
    /// </summary>
    public Stat(Stat stat)
    {
        this.stat = stat.stat;
        baseValue = stat.baseValue;
        fromEquipment = stat.fromEquipment;
        fromEquipmentMult = stat.fromEquipmentMult;
        calculatedValue = stat.baseValue;
    }

    public void AddEquipmentMult(double amount)
    {
        fromEquipmentMult += amount;
    }

    public void AddEquipmentStats(double amount)
    {
        fromEquipment += amount;
    }

    public void ApplyProperty(SpecialProperty specProperty)
    {
        fromEquipmentMult += specProperty.value;
    }

    public void CalcStat(Hero hero, double multBonus, double classMult, double equipBoostTalent, double addBonus, double dojoBonus)
    {

        //apply passive ability base stat boost if it exists
        double passiveBoost = 1;

        // An all-stats passive takes precedence; otherwise only the growth type that matches this
        // stat adds its value.
        if (hero.passiveAbility.passiveType == HeroPassiveType.growthAllStats)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.agility && hero.passiveAbility.passiveType == HeroPassiveType.growthAgi)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.aptitude && hero.passiveAbility.passiveType == HeroPassiveType.growthApt)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.strength && hero.passiveAbility.passiveType == HeroPassiveType.growthAtt)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.toughness && hero.passiveAbility.passiveType == HeroPassiveType.growthDef)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.intelligence && hero.passiveAbility.passiveType == HeroPassiveType.growthInt)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.luck && hero.passiveAbility.passiveType == HeroPassiveType.growthLuck)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.maxHP && hero.passiveAbility.passiveType == HeroPassiveType.growthHP)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.mulletude && hero.passiveAbility.passiveType == HeroPassiveType.growthMul)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.perception && hero.passiveAbility.passiveType == HeroPassiveType.growthPer)
        {
            passiveBoost += hero.passiveAbility.value;
        }
        else if (stat == Stats.spirit && hero.passiveAbility.passiveType == HeroPassiveType.growthSpt)
        {
            passiveBoost += hero.passiveAbility.value;
        }

        double prestigeBonus = 0;

        // Prestige upgrade for this stat, read at upgrade index 0; stats not listed keep 0.
        switch (stat)
        {
            case Stats.maxHP:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.maxHP).GetValue(0);
                break;
            case Stats.agility:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.agility).GetValue(0);
                break;
            case Stats.aptitude:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.aptitude).GetValue(0);
                break;
            case Stats.intelligence:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.intelligence).GetValue(0);
                break;
            case Stats.luck:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.luck).GetValue(0);
                break;
            case Stats.mulletude:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.mulletude).GetValue(0);
                break;
            case Stats.perception:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.perception).GetValue(0);
                break;
            case Stats.spirit:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.spirit).GetValue(0);
                break;
            case Stats.strength:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.strength).GetValue(0);
                break;
            case Stats.toughness:
                prestigeBonus = hero.GetPrestigeUpgrade(PrestigeUpgradeType.toughness).GetValue(0);
                break;
        }

        // Non-HP stats lose 2 per level and grow by base/50 per level; HP loses 5 + level per
        // level (capped at 20 from level 15) and grows by base/200.
        double perLevelMod = 2;
        double divideFactor = 50;
        double heroRarityValue = CustomFunctions.GetHeroRarityStatAdjust(hero.heroRarity);
        if (stat == Stats.maxHP)
        {
            perLevelMod = 5 + hero.level;
            if (perLevelMod > 20)
            {
                perLevelMod = 20;
            }
            divideFactor = 200;
        }

        // At level 1 no per-level penalty applies, and a common class-0 hero also has its rarity
        // exponent set to 1.
        if(hero.level == 1)
        {
            if(hero.currentClassID == 0 && hero.heroRarity == Rarity.common)
            {
                heroRarityValue = 1;  //compensate for the harsh impact of level 1 
            }
            perLevelMod = 0;
        }

        double nextLevelSlot = (fromEquipment * equipBoostTalent);
        double totalBase = baseValue + dojoBonus + prestigeBonus;
        double levelAdjustBase = (baseValue / divideFactor * passiveBoost);

        // Example at level 1 with base 10, no bonuses and a common class-0 hero: growth 10/50 =
        // 0.2, (10 + 0.2) × 1 raised to 1 is 10.2, times class and mult bonuses of 1, minus 0,
        // times equipment mult 1, plus equipment 0 and add bonus 0 gives 10.2. With an exponent
        // above 1, the product grows faster than linearly with level.
        calculatedValue = (Math.Pow((totalBase + (levelAdjustBase * hero.level)) * hero.level, heroRarityValue) * classMult * multBonus - (hero.level * perLevelMod)) * fromEquipmentMult + nextLevelSlot + addBonus;
    }

    /// <summary>
    /// Fraction of health left; a zero calculatedValue gives infinity or NaN, not an exception,
    /// because the division is done in doubles.
    /// </summary>
    public float CurrentPercentage()
    {
        return (float)(amountLeft / calculatedValue);
    }

    public void GainBaseStats(double amount)
    {
        baseValue += amount;
    }

    /// <summary>
    /// Base value plus the given prestige upgrade at index 0, without dojo or level scaling.
    /// </summary>
    public double GetAfterPrestigeBase(Hero hero, PrestigeUpgradeType type)
    {
        return baseValue + hero.GetPrestigeUpgrade(type).GetValue(0);
    }

    /// <summary>
    /// Half a point per level for HP and a quarter for other stats: level 8 gives 4 HP, or 2 of
    /// another stat.
    /// </summary>
    public double GetPrestigeValue(int level)
    {
        if (stat == Stats.maxHP)
        {
            return 0.5 * level;
        }
        return 0.25 * level;
    }

    /// <summary>
    /// Maps rarity to an exponent from 1.01 for common up to 1.15 for awesome; unlisted rarities
    /// get 1.
    /// </summary>
    public double HeroRarityStatAdjust(Rarity heroRarity)
    {
        double valueToReturn;
        switch (heroRarity)
        {
            case Rarity.common:
                valueToReturn = 1.01;
                break;
            case Rarity.uncommon:
                valueToReturn = 1.02;
                break;
            case Rarity.rare:
                valueToReturn = 1.03;
                break;
            case Rarity.uber:
                valueToReturn = 1.06;
                break;
            case Rarity.epic:
                valueToReturn = 1.08;
                break;
            case Rarity.legendary:
                valueToReturn = 1.10;
                break;
            case Rarity.awesome:
                valueToReturn = 1.15;
                break;
            default:
                valueToReturn = 1;
                break;
        }
        return valueToReturn;
    }

    public void ResetEquipmentStats()
    {
        fromEquipment = 0;
        fromEquipmentMult = 1;
    }

    /// <summary>
    /// Returns how much health was actually restored: at 80 of 100, an incoming 30 fills to 100 and
    /// returns 20.
    /// </summary>
    public double RestoreHP(double amount)
    {
        if (stat != Stats.maxHP)
        {
            return 0;
        }
        if (amountLeft + amount < calculatedValue)
        {
            amountLeft += amount;
            return amount;
        }
        else
        {
            double amountBack = calculatedValue - amountLeft;
            amountLeft = calculatedValue;
            return amountBack;
        }
    }

    public void SetToMax()
    {
        if (stat == Stats.maxHP)
        {
            amountLeft = calculatedValue;
        }
    }

    /// <summary>
    /// No lower clamp, so amountLeft can go below zero; returns false only for non-HP stats.
    /// </summary>
    public bool TakeDamage(double amount)
    {
        if (stat == Stats.maxHP)
        {
            amountLeft -= amount;
            return true;
        }
        return false;
    }
}
