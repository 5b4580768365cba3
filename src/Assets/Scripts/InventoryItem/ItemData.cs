/*
 * Holds the fixed definition of one item kind: display text and image, base values for equipment,
 * and settings for usables and their combat effects. Its methods build tooltip text from these.
 * GenerateEffectText is shared: usable tooltips scale it by the global effect and duration mods,
 * and special tooltips pass 1 for both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class ItemData
{
    public int id;
    public string name = "";
    public string desc = "";
    public Sprite image;
    public ItemType type;
    public Rarity rarity;
    public double level;
    public double baseValue;
    public ResourceType resourceCostType = ResourceType.marketCredits;

    // equipment
    public EquipSlot slot = EquipSlot.none;
    public WeaponType weaponType;
    public DamageType damageType = DamageType.physical;
    public Element element = Element.none;
    public List<Stats> stats = new List<Stats>();
    public List<SpecialProperty> properties = new List<SpecialProperty>();
    public float variance = 0.1f;
    public float attackSpeed = 0.75f;
    public float splashDeflect = 0.02f;
    public int attacks = 1;
    public int targets = 1;
    public int blacksmithLevelReq = 1;
    public float craftTimeRequired;

    // usables and specials
    public List<CombatEffect> combatEffects = new List<CombatEffect>();
    public TargetType targetType = TargetType.ally;
    public ItemUseScope itemUseScope = ItemUseScope.local;
    public float useSpeed = 1f;
    public float useCooldown = 20f;
    public float consumeChance = 1f;
    public float replicateChance;
    public float replicationDelay = 2f;
    public List<int> brewIngredients = new List<int>();
    public int concentratesTo;
    public int dilutesTo;

    public bool HasEffect(CombatEffectType effectType) => combatEffects.Exists(effect => effect.effectType == effectType);

    public bool IsHealing() => HasEffect(CombatEffectType.heal);

    public bool IsCureStatus() => HasEffect(CombatEffectType.cleanseNegStatus);

    public bool IsResurrect() => HasEffect(CombatEffectType.resurrect);

    /// <summary>
    /// Returns the first property with that bonus, or null when there is none.
    /// </summary>
    public SpecialProperty HasProperty(GlobalModTypes bonus) => properties.Find(property => property.bonus == bonus);

    public string GenerateEffectText(double effectMult, double durationMult)
    {
        StringBuilder sb = new StringBuilder();
        foreach (CombatEffect e in combatEffects)
        {
            // Only the adversary target types are worded as enemies. Every other target type is
            // worded as an ally.
            bool foe = e.effectTargetType == TargetType.adversary || e.effectTargetType == TargetType.adversaryStatusCleanse;
            // A targets value of 7 is worded as "all", -1 as "random", and any other value as a
            // single target.
            string who = e.targets == 7 ? "all " : e.targets == -1 ? "random " : "an ";
            string side = e.targets == 7 || e.targets == -1 ? (foe ? "enemies" : "allies") : (foe ? "enemy" : "ally");
            switch (e.effectType)
            {
                case CombatEffectType.heal:
                    // Only the effect amounts are scaled by effectMult. Heal shows a percentage of
                    // max HP together with a flat minimum.
                    sb.AppendLine("Heals " + who + side + " for " + DisplayConversions.Percentage(e.baseEffect * effectMult) + " of max HP (at least " + (e.baseEffect2 * effectMult).ToString("n0") + ")");
                    break;
                case CombatEffectType.damage:
                case CombatEffectType.bomb:
                case CombatEffectType.drain:
                    sb.AppendLine((e.effectType == CombatEffectType.drain ? "Drains " : "Hits ") + who + side + " for " + DisplayConversions.Percentage(e.baseEffect * effectMult) + " of max HP or " + (e.baseEffect2 * effectMult).ToString("n0") + " damage" + (e.delay > 0 ? " after " + e.delay.ToString("n0") + "s" : ""));
                    break;
                case CombatEffectType.delay:
                    sb.AppendLine("Delays " + who + side + " by " + (e.baseEffect * effectMult).ToString("n1") + "s");
                    break;
                case CombatEffectType.cleanseNegStatus:
                case CombatEffectType.cleansePosStatus:
                    sb.AppendLine("Cleanses " + (e.effectType == CombatEffectType.cleanseNegStatus ? "bad" : "good") + " status effects from " + who + side);
                    break;
                case CombatEffectType.resurrect:
                    sb.AppendLine("Revives a fallen ally with " + DisplayConversions.Percentage(e.baseEffect * effectMult) + " HP");
                    break;
                case CombatEffectType.skillCooldown:
                    // This line shows its values unscaled, unlike the other effects.
                    sb.AppendLine("Cools down skills of " + who + side + " by " + DisplayConversions.Percentage(e.baseEffect) + " plus " + e.baseEffect2.ToString("n1") + "s");
                    break;
                case CombatEffectType.syphonCooldown:
                    sb.AppendLine("Pushes back the skills of " + who + side + " by " + (e.baseEffect * effectMult).ToString("n1") + "s");
                    break;
                case CombatEffectType.buff:
                    // Only the part of the buff above 1 is scaled. A 1.2× buff with effectMult 1.5
                    // shows as 1.3×.
                    sb.AppendLine(DisplayConversions.Xmult(1 + (e.buff.modAmount - 1) * effectMult) + " " + CustomFunctions.GetGlobalModDescription(e.buff.buff) + " for " + who + side + " for " + (e.buff.buffDuration * durationMult).ToString("n0") + "s");
                    break;
                case CombatEffectType.inflictStatus:
                    // Status and buff durations are scaled by durationMult, not effectMult.
                    sb.AppendLine("Inflicts " + e.statusEffect.statusEffect + " on " + who + side + " for " + (e.statusEffect.durationLeft * durationMult).ToString("n0") + "s");
                    break;
                case CombatEffectType.exploreBoost:
                    sb.AppendLine("Gives " + DisplayConversions.FormatTime_D_H_M_S((float)e.baseEffect) + " of adventure boost time");
                    break;
                case CombatEffectType.timeWarp:
                    sb.AppendLine("Warps time ahead by " + DisplayConversions.FormatTime_D_H_M_S((float)e.baseEffect));
                    break;
                case CombatEffectType.resourceDump:
                    sb.AppendLine("Dumps " + DisplayConversions.Percentage(e.baseEffect) + " of all the basic resources you ever gained on you");
                    break;
            }
        }
        // TrimEnd removes the newline left by the last AppendLine.
        return sb.ToString().TrimEnd();
    }

    public string GenerateUsableTooltip(GameManager GM)
    {
        return "<b>" + DisplayConversions.FormatRarityString(rarity, name) + "</b> (Lvl " + level.ToString("n0") + ")\n<size=15><i>" + desc + "</i></size>\n\n"
            + GenerateEffectText(GM.GetGlobalModValue(GlobalModTypes.itemEffectiveness, false, ModType.mult), GM.GetGlobalModValue(GlobalModTypes.itemDuration, false, ModType.mult))
            + "\n\nUse delay: " + useSpeed.ToString("n1") + "s   Cooldown: " + useCooldown.ToString("n0") + "s";
    }

    public string GenerateUsableCostBoxTooltip(GameManager GM, int quantity)
    {
        int owned = GM.inventoryMgr.GetItemCountFromInventory(id, type, true);
        return "Requires " + quantity.ToString("n0") + " " + name + " (you have " + owned.ToString("n0") + ")\n\n" + GenerateUsableTooltip(GM);
    }

    public string GenerateMaterialTooltip(GameManager GM)
    {
        return "<b>" + DisplayConversions.FormatRarityString(rarity, name) + "</b> (Lvl " + level.ToString("n0") + " material)\n<size=15><i>" + desc + "</i></size>\n\nYou have "
            + GM.inventoryMgr.GetItemCountFromInventory(id, ItemType.material).ToString("n0");
    }

    public string GenerateSpecialTooltip(GameManager GM)
    {
        // Specials show their effects unscaled, so global item mods do not appear in the numbers.
        return "<b>" + DisplayConversions.FormatRarityString(rarity, name) + "</b>\n<size=15><i>" + desc + "</i></size>\n\n" + GenerateEffectText(1, 1);
    }

    public string GenerateCraftEquipTooltip(GameManager GM)
    {
        StringBuilder sb = new StringBuilder("<b>" + name + "</b> - " + CustomFunctions.GetEquipmentSlotDescription(slot) + " (Lvl " + level.ToString("n0") + ")\n");
        foreach (Stats stat in stats)
        {
            // These are base values at the kind's level, before the rarity multiplier and random
            // spread that the Equipment constructor applies.
            sb.AppendLine(DisplayConversions.StatDisplayText(stat) + ": " + Equipment.GetBaseStatValue(stat, level).ToString("n1"));
        }
        if (slot == EquipSlot.weapon)
        {
            sb.AppendLine("Attack delay: " + attackSpeed.ToString("n2") + "s, " + attacks + " attack(s), " + targets + " target(s), " + damageType + " damage");
        }
        foreach (SpecialProperty property in properties)
        {
            sb.AppendLine(CustomFunctions.GetGlobalModDescription(property.bonus));
        }
        sb.Append("Craft time: " + DisplayConversions.FormatTime_D_H_M_S(craftTimeRequired));
        return sb.ToString();
    }
}
