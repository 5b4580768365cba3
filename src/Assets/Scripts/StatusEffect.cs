/*
 * Represents one active status effect on a combatant: which effect it is, the time left, an
 * auxiliary value such as damage or a multiplier, and whether CustomFunctions.IsStatusPositive
 * counts it as positive. ClearEffect, ReduceDuration and IncreaseDuration adjust the remaining
 * time, and GetToolTipDisplayText maps the effect to its label.
 */
using System;
using UnityEngine;

[Serializable]
public class StatusEffect
{
    public StatusEffects statusEffect;
    public float durationLeft;
    public float auxValue;  //dmg, mult, etc.
    /// <summary>
    /// Set by the constructors and not recomputed if statusEffect changes later.
    /// </summary>
    public bool positive;

    /// <summary>
    /// Stores the effect exactly as given, with its auxiliary value.
    /// </summary>
    public StatusEffect(StatusEffects effect, float duration, float auxValue)
    {
        durationLeft = duration;
        statusEffect = effect;
        positive = CustomFunctions.IsStatusPositive(statusEffect);
        this.auxValue = auxValue;
    }

    /// <summary>
    /// Unless skillDefinition is true, the requested status is passed through
    /// CustomFunctions.GetRandomStatus and that call's result is stored; auxValue stays 0.
    /// </summary>
    public StatusEffect(StatusEffects status, float duration, bool skillDefinition = false)
    {
        durationLeft = duration;
        if (!skillDefinition)
        {
            status = CustomFunctions.GetRandomStatus(status);
        }
        statusEffect = status;
        positive = CustomFunctions.IsStatusPositive(statusEffect);
    }

    public StatusEffect()
    {
    }

    /// <summary>
    /// Ends the effect by zeroing its time; the object itself remains.
    /// </summary>
    public void ClearEffect()
    {
        durationLeft = 0;
    }

    /// <summary>
    /// No clamp: durationLeft can drop below zero.
    /// </summary>
    public void ReduceDuration(float amountToReduce)
    {
        durationLeft -= amountToReduce;
    }

    /// <summary>
    /// Extensions shrink as the effect gets longer, and the thresholds stack: at 100 s left, a 10 s
    /// increase is cut by 0.75 and 0.65 to 4.875 s; past 720 s all eight factors apply, and only
    /// about 0.008% of the increase is added.
    /// </summary>
    public void IncreaseDuration(float amountToIncrease)
    {
        if (durationLeft > 30)
        {
            amountToIncrease *= .75f;
        }

        if (durationLeft > 60)
        {
            amountToIncrease *= .65f;
        }

        if (durationLeft > 120)
        {
            amountToIncrease *= .55f;
        }

        if (durationLeft > 180)
        {
            amountToIncrease *= .45f;
        }

        if (durationLeft > 240)
        {
            amountToIncrease *= .35f;
        }

        if (durationLeft > 480)
        {
            amountToIncrease *= .25f;
        }

        if (durationLeft > 600)
        {
            amountToIncrease *= .15f;
        }

        if (durationLeft > 720)
        {
            amountToIncrease *= .05f;
        }

        durationLeft += amountToIncrease;
    }

    /// <summary>
    /// haste is shown as Hyper and slow as Sluggish; an effect with no case here gets a Needs
    /// Description text followed by its enum name.
    /// </summary>
    public string GetToolTipDisplayText()
    {
        if (statusEffect == StatusEffects.awesomified)
        {
            return "Awesomified";
        }

        if (statusEffect == StatusEffects.barrier)
        {
            return "Barrier";
        }

        if (statusEffect == StatusEffects.berzerk)
        {
            return "Berzerk";
        }

        if (statusEffect == StatusEffects.bleed)
        {
            return "Bleeding";
        }

        if (statusEffect == StatusEffects.blessed)
        {
            return "Blessed";
        }

        if (statusEffect == StatusEffects.blind)
        {
            return "Blinded";
        }

        if (statusEffect == StatusEffects.burn)
        {
            return "Burning";
        }

        if (statusEffect == StatusEffects.confused)
        {
            return "Confused";
        }

        if (statusEffect == StatusEffects.dazed)
        {
            return "Dazed";
        }

        if (statusEffect == StatusEffects.fear)
        {
            return "Fear";
        }

        if (statusEffect == StatusEffects.frozen)
        {
            return "Frozen";
        }

        if (statusEffect == StatusEffects.haste)
        {
            return "Hyper";
        }

        if (statusEffect == StatusEffects.inept)
        {
            return "Inept";
        }

        if (statusEffect == StatusEffects.inspired)
        {
            return "Inspired";
        }

        if (statusEffect == StatusEffects.jinxed)
        {
            return "Jinxed";
        }

        if (statusEffect == StatusEffects.lure)
        {
            return "Lure";
        }

        if (statusEffect == StatusEffects.poison)
        {
            return "Poisoned";
        }

        if (statusEffect == StatusEffects.regen)
        {
            return "Regeneration";
        }

        if (statusEffect == StatusEffects.seal)
        {
            return "Sealed";
        }

        if (statusEffect == StatusEffects.sharpsight)
        {
            return "Sharp Sight";
        }

        if (statusEffect == StatusEffects.sleep)
        {
            return "Sleeping";
        }

        if (statusEffect == StatusEffects.slow)
        {
            return "Sluggish";
        }

        if (statusEffect == StatusEffects.stoned)
        {
            return "Stoned";
        }

        if (statusEffect == StatusEffects.stupidified)
        {
            return "Stupidified";
        }

        if (statusEffect == StatusEffects.thorns)
        {
            return "Thorns";
        }

        if (statusEffect == StatusEffects.unbalanced)
        {
            return "Unbalanced";
        }

        return "Needs Description : " + statusEffect.ToString();

    }
}
