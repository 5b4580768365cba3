/*
 * Holds one equipment bonus (a GlobalModTypes kind, a numeric value and an activation chance) and
 * rolls, bounds and upgrades its value. Values come from two range builders: GetPropertyValueRange
 * uses per-bonus base and per-level coefficients, while GetInitialPropertyRange scales an
 * item-defined default by both levels. GetLowestPossibleValue and GetHighestPossibleValue choose a
 * builder by checking whether the item data defines a nonzero value for the same bonus.
 * CanBeUpgraded and BlacksmithEnhanceProperty use those bounds to step value toward its cap. Both
 * range builders take the square root of the rarity modifier, so rarity scales both ends equally.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SpecialProperty {
    public GlobalModTypes bonus;
    public double value;
    /// <summary>
    /// Base chance for ActivateCheck, multiplied there by the caller's bonus; a value of 0 is
    /// replaced with 1 on the next check.
    /// </summary>
    public float activationChance = 1f;

    /// <summary>
    /// Leaves bonus at its default, value at 0 and activationChance at 1; SetInitialPropertyValue
    /// treats that 0 value as a request to roll from the generic range.
    /// </summary>
    public SpecialProperty()
    {

    }
    public SpecialProperty(GlobalModTypes whichBonus, double value, float activationChance = 1)
    {
        bonus = whichBonus;
        this.value = value;
        this.activationChance = activationChance;
    }

    /// <summary>
    /// Rolls whether the property fires by scaling the stored chance by bonusToChance. For example,
    /// 0.5 with a bonus of 1.2 gives 0.6, and the check passes when
    /// CustomFunctions.GetRandomNumber(0, 1) falls below 0.6.
    /// </summary>
    public bool ActivateCheck(float bonusToChance = 1) {
        // A zero chance is overwritten with 1 and passes without a roll, so this instance rolls
        // against 1 times the bonus from then on.
        if(activationChance == 0)
        {
            activationChance = 1f;
            return(true);
        }
        var newChanceToActivate = activationChance * bonusToChance;
        if(CustomFunctions.GetRandomNumber(0, 1) < newChanceToActivate) {
            return (true);
        } else
        {
            return (false);
        }               
    }

    /// <summary>
    /// Turns value into a rolled value. A value of 0 means there is no item-defined default, so the
    /// generic per-bonus range is used. Any other value is taken as the default and replaced by a
    /// roll from its scaled range.
    /// </summary>
    public void SetInitialPropertyValue(Equipment equip)
    {
        if(value == 0)
        {
            var range = GetPropertyValueRange(equip);
            // Both branches draw between the range's min and max with
            // CustomFunctions.WeightedRange at weight 1.4.
            value = CustomFunctions.WeightedRange(range[0], range[1], 1.4);         
            return;
        } else 
        {
            var propRange = GetInitialPropertyRange(value, equip);
            value = CustomFunctions.WeightedRange(propRange[0], propRange[1], 1.4);            
        }
    }

    /// <summary>
    /// Replaces both the bonus and the value. It first picks a random bonus valid for the
    /// equipment's slot, then rolls its value from the generic range; bonus must be set first
    /// because the range lookup switches on it.
    /// </summary>
    public void GenerateRandomProperty(GameManager GM, Equipment equip)
    {
        bonus = CustomFunctions.GetRandomEquipProperty(GM, equip.GetData().slot);
        var range = GetPropertyValueRange(equip);
        value = CustomFunctions.WeightedRange(range[0], range[1], 1.4);
    }

    /// <summary>
    /// Builds a range around an item-defined default. The min is 90% of the default; the max grows
    /// with the tenth root of the item data level, the tenth root of the equipment level and the
    /// square root of the rarity modifier. Example: default 0.1, data level 10, equipment level 1
    /// and rarity modifier 4 give min 0.09 and max 0.1 × 1.259 × 1 × 2 ≈ 0.252.
    /// </summary>
    public List<double> GetInitialPropertyRange(double defaultValue, Equipment equip)
    {
        var list = new List<double>();
        var modifier = Math.Sqrt(CustomFunctions.GetEquipStatPropRarityMod(equip.rarity));
        // The minimum does not depend on level or rarity.
        double minStat = defaultValue * .9;
        // Math.Pow(0, .1) is 0, so a level of 0 on either side makes the max 0, below the min.
        double maxStat = defaultValue * Math.Pow(equip.GetData().level, .1) * Math.Pow(equip.level, .1) * modifier;
        list.Add(minStat);
        list.Add(maxStat);
        return (list);
    }

    /// <summary>
    /// Generic range for the current bonus, returned as [min, max]. Each case adds a base to
    /// per-level terms for the item data level and the equipment level, then multiplies by the
    /// square root of the rarity modifier. Example for the primary stats case with data level 10,
    /// equipment level 4 and rarity modifier 1: min is 0.01 + 0.02 + 0.002 = 0.032 and max is 0.02
    /// + 0.04 + 0.004 = 0.064.
    /// </summary>
    public List<double> GetPropertyValueRange(Equipment equip)
    {
        var list = new List<double>();
        // The square root softens rarity: a modifier of 4 doubles both ends instead of quadrupling
        // them.
        var rarityMod = Math.Sqrt(CustomFunctions.GetEquipStatPropRarityMod(equip.rarity));
        switch (bonus)
        {
            case GlobalModTypes.strength:
            case GlobalModTypes.toughness:
            case GlobalModTypes.intelligence:
            case GlobalModTypes.spirit:
            case GlobalModTypes.agility:
            case GlobalModTypes.luck:
            case GlobalModTypes.aptitude:
            case GlobalModTypes.mulletude:
            case GlobalModTypes.perception:
            case GlobalModTypes.maxHP:                                               
                list.Add((0.01 + (equip.GetData().level * 0.002) + (equip.level * 0.0005)) * rarityMod);
                list.Add((0.02 + (equip.GetData().level * 0.004) + (equip.level * 0.001)) * rarityMod);
                break;
            case GlobalModTypes.xpHero:
            case GlobalModTypes.xpActivity:
            case GlobalModTypes.xpSkill:
            case GlobalModTypes.xpClass:
            case GlobalModTypes.xpFeature:
            case GlobalModTypes.xpAirship:
                list.Add((0.02 + (equip.GetData().level * 0.0025) + (equip.level * 0.001)) * rarityMod);
                list.Add((0.04 + (equip.GetData().level * 0.005) + (equip.level * 0.002)) * rarityMod);
                break;
            // In this group the max base is three times the min base (0.06 against 0.02), giving a
            // wider spread than the groups where it is doubled.
            case GlobalModTypes.inflictStatusChance:
            case GlobalModTypes.inflictBerzerk:
            case GlobalModTypes.inflictBleed:
            case GlobalModTypes.inflictBlind:
            case GlobalModTypes.inflictBurn:            
            case GlobalModTypes.inflictJinxed:
            case GlobalModTypes.inflictPoison:
            case GlobalModTypes.inflictSeal:
            case GlobalModTypes.inflictSleep:
            case GlobalModTypes.inflictSlow:
            case GlobalModTypes.inflictStoned:
                list.Add((0.02 + (equip.GetData().level * 0.0025) + (equip.level * 0.001)) * rarityMod);
                list.Add((0.06 + (equip.GetData().level * 0.005) + (equip.level * 0.002)) * rarityMod);
                break;
            case GlobalModTypes.inflictConfused:
            case GlobalModTypes.inflictDazed:
            case GlobalModTypes.inflictFear:
            case GlobalModTypes.inflictFrozen:
            case GlobalModTypes.inflictStupidified:
                list.Add((0.01 + (equip.GetData().level * 0.0025) + (equip.level * 0.001)) * rarityMod);
                list.Add((0.035 + (equip.GetData().level * 0.005) + (equip.level * 0.002)) * rarityMod);
                break;
            case GlobalModTypes.resistAllStatus:
                list.Add((0.01 + (equip.GetData().level * 0.002) + (equip.level * 0.0005)) * rarityMod);
                list.Add((0.02 + (equip.GetData().level * 0.004) + (equip.level * 0.001)) * rarityMod);
                break;
            case GlobalModTypes.resistConfused:
            case GlobalModTypes.resistDazed:
            case GlobalModTypes.resistFear:
            case GlobalModTypes.resistFrozen:
            case GlobalModTypes.resistStupidified:
                list.Add((0.05 + (equip.GetData().level * 0.003) + (equip.level * 0.002)) * rarityMod);
                list.Add((0.15 + (equip.GetData().level * 0.006) + (equip.level * 0.004)) * rarityMod);
                break;
            case GlobalModTypes.resistBerzerk:
            case GlobalModTypes.resistBleed:
            case GlobalModTypes.resistBlind:
            case GlobalModTypes.resistBurn:
            case GlobalModTypes.resistInept:
            case GlobalModTypes.resistJinxed:
            case GlobalModTypes.resistPoison:
            case GlobalModTypes.resistSeal:
            case GlobalModTypes.resistSleep:
            case GlobalModTypes.resistSlow:
            case GlobalModTypes.resistStoned:
            case GlobalModTypes.resistUnbalanced:
                list.Add((0.1 + (equip.GetData().level * 0.004) + (equip.level * 0.0025)) * rarityMod);
                list.Add((0.25 + (equip.GetData().level * 0.008) + (equip.level * 0.005)) * rarityMod);
                break;
            case GlobalModTypes.chanceCrit:
            case GlobalModTypes.chanceDodge:
            case GlobalModTypes.chanceSplash:
            case GlobalModTypes.chanceDeflect:
            case GlobalModTypes.chanceCritRedux:
            case GlobalModTypes.chanceDeflectRedux:
            case GlobalModTypes.chanceCanxRedux:
                list.Add((0.075 + (equip.GetData().level * 0.003) + (equip.level * 0.002)) * rarityMod);
                list.Add((0.15 + (equip.GetData().level * 0.006) + (equip.level * 0.004)) * rarityMod);
                break;
            case GlobalModTypes.chanceCanx:
            case GlobalModTypes.itemEffectiveness:
                list.Add((0.05 + (equip.GetData().level * 0.0025) + (equip.level * 0.0015)) * rarityMod);
                list.Add((0.10 + (equip.GetData().level * 0.005) + (equip.level * 0.003)) * rarityMod);
                break;
            case GlobalModTypes.damageAll:
            case GlobalModTypes.defendAll:
                list.Add((0.005 + (equip.GetData().level * 0.002) + (equip.level * 0.0004)) * rarityMod);
                list.Add((0.01 + (equip.GetData().level * 0.004) + (equip.level * 0.0008)) * rarityMod);
                break;
            case GlobalModTypes.damagePhysical:
            case GlobalModTypes.damageMagical:
            case GlobalModTypes.damagePsionic:
            case GlobalModTypes.defendPhysical:
            case GlobalModTypes.defendMagical:
            case GlobalModTypes.defendPsionic:
                list.Add((0.015 + (equip.GetData().level * 0.002) + (equip.level * 0.0005)) * rarityMod);
                list.Add((0.03 + (equip.GetData().level * 0.004) + (equip.level * 0.001)) * rarityMod);
                break;
            case GlobalModTypes.damageRegular:
            case GlobalModTypes.damageCrit:
            case GlobalModTypes.damageSplash:
            case GlobalModTypes.damageAOE:
            case GlobalModTypes.damageBoss:
            case GlobalModTypes.defendRegular:
            case GlobalModTypes.defendCrit:
            case GlobalModTypes.defendSplash:
            case GlobalModTypes.defendAOE:
            case GlobalModTypes.defendBoss:
            case GlobalModTypes.damageSkill:
            case GlobalModTypes.defendSkill:
                list.Add((0.02 + (equip.GetData().level * 0.003) + (equip.level * 0.002)) * rarityMod);
                list.Add((0.04 + (equip.GetData().level * 0.006) + (equip.level * 0.004)) * rarityMod);
                break;
            case GlobalModTypes.chanceFullPierce:
            case GlobalModTypes.piercePercent:
                list.Add((0.05 + (equip.GetData().level * 0.0025) + (equip.level * 0.0015)) * rarityMod);
                list.Add((0.10 + (equip.GetData().level * 0.005) + (equip.level * 0.003)) * rarityMod);
                break;
            case GlobalModTypes.speedAttackRecovery:
            case GlobalModTypes.speedSkill:
            case GlobalModTypes.skillCooldown:
            case GlobalModTypes.skillRecovery:
            case GlobalModTypes.heroItemCooldown:
            case GlobalModTypes.itemUseSpeed:
            case GlobalModTypes.itemRecoveryTime:
            case GlobalModTypes.dropChanceAll:
                list.Add((0.05 + (equip.GetData().level * 0.003) + (equip.level * 0.002)) * rarityMod);
                list.Add((0.10 + (equip.GetData().level * 0.006) + (equip.level * 0.004)) * rarityMod);
                break;
            case GlobalModTypes.speedHealing:
            case GlobalModTypes.speedRez:
                list.Add((0.075 + (equip.GetData().level * 0.003) + (equip.level * 0.002)) * rarityMod);
                list.Add((0.15 + (equip.GetData().level * 0.006) + (equip.level * 0.004)) * rarityMod);
                break;
            case GlobalModTypes.chanceBattleBoost:
            case GlobalModTypes.chanceCombatSurprise:
            case GlobalModTypes.chanceCombatAmbush:
            case GlobalModTypes.targetingQuality:
            case GlobalModTypes.dungeonEventSuccess:
            case GlobalModTypes.dungeonEventFailRedux:
                list.Add((0.1 + (equip.GetData().level * 0.003) + (equip.level * 0.002)) * rarityMod);
                list.Add((0.2 + (equip.GetData().level * 0.006) + (equip.level * 0.004)) * rarityMod);
                break;
            case GlobalModTypes.heroAdvSpeedActyBoost:
            case GlobalModTypes.heroTavernActyBoost:
            case GlobalModTypes.heroSmithActyBoost:
            case GlobalModTypes.heroAlchemyActyBoost:
            case GlobalModTypes.heroApothActyBoost:
            case GlobalModTypes.heroOozeCollectActyBoost:
                list.Add((0.08 + (equip.GetData().level * 0.004) + (equip.level * 0.0025)) * rarityMod);
                list.Add((0.15 + (equip.GetData().level * 0.008) + (equip.level * 0.005)) * rarityMod);
                break;
            case GlobalModTypes.heroBuildActyBoost:
            case GlobalModTypes.heroArtifactActyBoost:
            case GlobalModTypes.heroExpedActyBoost:
                list.Add((0.06 + (equip.GetData().level * 0.003) + (equip.level * 0.002)) * rarityMod);
                list.Add((0.12 + (equip.GetData().level * 0.006) + (equip.level * 0.004)) * rarityMod);
                break;
            case GlobalModTypes.heroGatherActyBoost:
            case GlobalModTypes.heroResearchActyBoost:
            case GlobalModTypes.heroBlessingActyBoost:
            case GlobalModTypes.heroGardenActyBoost:
            case GlobalModTypes.heroDojoActyBoost:
            case GlobalModTypes.diveSpeed:
            case GlobalModTypes.studySpeed:
                list.Add((0.05 + (equip.GetData().level * 0.0025) + (equip.level * 0.0015)) * rarityMod);
                list.Add((0.10 + (equip.GetData().level * 0.005) + (equip.level * 0.003)) * rarityMod);
                break;
            case GlobalModTypes.combatMullets:
            case GlobalModTypes.combatOoze:
                list.Add((0.08 + (equip.GetData().level * 0.004) + (equip.level * 0.0025)) * rarityMod);
                list.Add((0.15 + (equip.GetData().level * 0.008) + (equip.level * 0.005)) * rarityMod);
                break;
            // Here the max base (0.09) is less than twice the min base, while the level terms
            // still double.
            case GlobalModTypes.combatRewards:
                list.Add((0.05 + (equip.GetData().level * 0.004) + (equip.level * 0.0025)) * rarityMod);
                list.Add((0.09 + (equip.GetData().level * 0.008) + (equip.level * 0.005)) * rarityMod);
                break;
        }
        // A bonus with no case reaches this point with an empty list. It gets a fixed 0.01–0.02
        // range that ignores level and rarity, plus a debug log naming the bonus, so the result
        // always holds exactly two entries for callers indexing [0] and [1].
        if(list.Count == 0)
        {
            list.Add(.01);
            list.Add(.02);
            UnityEngine.Debug.Log("Missing range for " + bonus.ToString());
        }
        return (list);
    }

    /// <summary>
    /// Tooltip text: the value formatted as a percent, followed by the bonus's description.
    /// </summary>
    public string GenerateTipString()
    {
        var s = DisplayConversions.FormatBonusForDisplay(bonus, value, UpgradeDisplayType.percent) + " " + CustomFunctions.GetGlobalModDescription(bonus);
        return (s);
    }

    /// <summary>
    /// A negative value can never be upgraded. Otherwise the property can be upgraded while its
    /// value is below the cap from GetHighestPossibleValue for the given rarity and level.
    /// </summary>
    public bool CanBeUpgraded(ItemData data, Rarity itemRarity, double itemLevel)
    {
        if(value < 0)
        {
            return (false);
        }
        var highestPossibleValue = GetHighestPossibleValue(data, itemRarity, itemLevel);
        if(value < highestPossibleValue)
        {
            return (true);
        }
        return (false);
    }

    /// <summary>
    /// Performs one enhancement step and returns the amount actually added. The gain is one twelfth
    /// of the span between the lowest and highest possible values, jittered by a random factor
    /// between 0.95 and 1.05, and value is clamped to the cap. Example: lowest 0.06 and highest
    /// 0.30 give about 0.02 per step, roughly twelve steps from floor to cap.
    /// </summary>
    public double BlacksmithEnhanceProperty(ItemData data, Rarity itemRarity, double itemLevel)
    {
        var highestPossibleValue = GetHighestPossibleValue(data, itemRarity, itemLevel);
        var lowest = GetLowestPossibleValue(data, itemRarity);
        var gainPerPlay = (highestPossibleValue - lowest) / 12d;
        gainPerPlay *= CustomFunctions.GetRandomNumber(0.95, 1.05);
        // When the step would reach or pass the cap, value is set to the cap. The return is then
        // the remaining distance: 0 when value was already capped, negative when it was above the
        // cap.
        if(gainPerPlay + value < highestPossibleValue)
        {
            value += gainPerPlay;
            return (gainPerPlay);
        } else 
        {
            gainPerPlay = highestPossibleValue - value;
            value = highestPossibleValue;
            return (gainPerPlay);
        }
    }

    /// <summary>
    /// Floor for this bonus on the given item at level 1. It uses the item data's own property for
    /// the same bonus as the default when that property exists and is nonzero; otherwise it uses
    /// the generic range minimum.
    /// </summary>
    public double GetLowestPossibleValue(ItemData itemData, Rarity itemRarity)
    {
        // This temporary equipment only supplies levels and rarity to the range builders; its
        // level is fixed at 1 for the floor.
        var fakeEquip = new Equipment(itemData.id, itemRarity);
        fakeEquip.level = 1;
        var prop = itemData.HasProperty(bonus);
        if (prop == null)
        {
            return (GetPropertyValueRange(fakeEquip)[0]);
        }
        if (prop.value == 0)
        {
            return (GetPropertyValueRange(fakeEquip)[0]);
        }
        // Only this copy's value is used, and with the initial range the minimum is 90% of the
        // item's default whatever the level.
        var lowestProperty = new SpecialProperty(prop.bonus, prop.value, 1f);
        return (GetInitialPropertyRange(lowestProperty.value, fakeEquip)[0]);
    }

    /// <summary>
    /// Cap for this bonus, mirroring GetLowestPossibleValue but at the given equipment level and
    /// taking the range maximum, so the cap rises with level while the floor stays at level 1.
    /// </summary>
    public double GetHighestPossibleValue(ItemData itemData, Rarity itemRarity, double equipLevel)
    {
        var fakeEquip = new Equipment(itemData.id, itemRarity);
        fakeEquip.level = equipLevel;
        var prop = itemData.HasProperty(bonus);
        if(prop == null)
        {
            return (GetPropertyValueRange(fakeEquip)[1]);
        }
        if(prop.value == 0)
        {
            return (GetPropertyValueRange(fakeEquip)[1]);
        }
        var highestProperty = new SpecialProperty(prop.bonus, prop.value, 1f);
        return(GetInitialPropertyRange(highestProperty.value, fakeEquip)[1]);
    }

    /// <summary>
    /// Maps an inflict bonus to the status it applies. inflictStatusChance maps to randomNegative,
    /// and any bonus without a case yields StatusEffects.none.
    /// </summary>
    public StatusEffects GetInflictedStatusEffect()
    {
        StatusEffects status;
        switch (bonus)
        {
            case GlobalModTypes.inflictBerzerk:
                status = StatusEffects.berzerk;
                break;
            case GlobalModTypes.inflictBleed:
                status = StatusEffects.bleed;
                break;
            case GlobalModTypes.inflictBlind:
                status = StatusEffects.blind;
                break;
            case GlobalModTypes.inflictBurn:
                status = StatusEffects.burn;
                break;
            case GlobalModTypes.inflictConfused:
                status = StatusEffects.confused;
                break;
            case GlobalModTypes.inflictDazed:
                status = StatusEffects.dazed;
                break;
            case GlobalModTypes.inflictFear:
                status = StatusEffects.fear;
                break;
            case GlobalModTypes.inflictFrozen:
                status = StatusEffects.frozen;
                break;
            case GlobalModTypes.inflictInept:
                status = StatusEffects.inept;
                break;
            case GlobalModTypes.inflictJinxed:
                status = StatusEffects.jinxed;
                break;
            case GlobalModTypes.inflictPoison:
                status = StatusEffects.poison;
                break;
            case GlobalModTypes.inflictSeal:
                status = StatusEffects.seal;
                break;
            case GlobalModTypes.inflictSleep:
                status = StatusEffects.sleep;
                break;
            case GlobalModTypes.inflictSlow:
                status = StatusEffects.slow;
                break;
            case GlobalModTypes.inflictStoned:
                status = StatusEffects.stoned;
                break;
            case GlobalModTypes.inflictStupidified:
                status = StatusEffects.stupidified;
                break;
            case GlobalModTypes.inflictStatusChance:
                status = StatusEffects.randomNegative;
                break;
            default:
                status = StatusEffects.none;
                break;
        }
        return (status);
    }
}
