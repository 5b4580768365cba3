/*
 * Describes one timed or battle-limited modifier of a GlobalModTypes value. Its lifetime is
 * counted in seconds, in battles, or both. The helpers copy, extend, stack and randomise a buff.
 * DecrementTime only counts down seconds.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Buff
{
    public GlobalModTypes buff;
    public double modAmount;
    public float buffDuration = 0;
    public int battlesRemaining = 0;
    public EffectSource buffSource;
    public UpgradeDisplayType displayType = UpgradeDisplayType.xMultiplier;

    public Buff()
    {

    }

    public Buff(GlobalModTypes type, double amount, float duration, int battles, EffectSource source, UpgradeDisplayType display = UpgradeDisplayType.xMultiplier)
    {
        buff = type;
        modAmount = amount;
        buffDuration = duration;
        buffSource = source;
        battlesRemaining = battles;
        displayType = display;
    }

    /// <summary>
    /// Only lifetimes above zero are extended, and the flat boost is added before multiplying. For
    /// example, 100 s with flat 20 and mult 1.5 gives 180 s. The battle count is rounded back to an
    /// int after each step.
    /// </summary>
    public void BoostDuration(float multBoost, float flatBoost = 0)
    {
        if (buffDuration > 0)
        {
            buffDuration += flatBoost;
            buffDuration *= multBoost;
        }
        if (battlesRemaining > 0)
        {
            battlesRemaining += Convert.ToInt32(flatBoost);
            battlesRemaining = Convert.ToInt32(battlesRemaining * multBoost);
        }
    }

    public void DecrementTime(float duration)
    {
        // No clamp is applied, so the duration can go below zero.
        buffDuration -= duration;
    }

    public Buff DuplicateBuff()
    {
        return new Buff(buff, modAmount, buffDuration, battlesRemaining, buffSource, displayType);
    }

    public void RandomBonus(GameManager GM, bool combat = true, bool stats = true)
    {
        buff = CustomFunctions.GetRandomModifier(GM.player, combat, stats);
    }

    public void RandomBuff(GameManager GM, bool positive, double boost, bool combat = true, bool stats = true)
    {
        buff = CustomFunctions.GetRandomModifier(GM.player, combat, stats);
        // The amount is only rolled when it is 0, so a preset amount is kept and only the type is
        // rerolled.
        if (modAmount == 0)
        {
            if (positive)
            {
                // The second bound grows with boost^0.3. For example, boost 8 gives about
                // 1.18*1.866 ≈ 2.20.
                modAmount = CustomFunctions.GetRandomNumber(1.08, 1.18 * Math.Pow(boost, 0.3));
            } else
            {
                modAmount = CustomFunctions.GetRandomNumber(0.88, 0.94);
            }
        }
    }

    public void StackBuff(Buff stackedBuff)
    {
        // Amounts are averaged, not added: 1.2 stacked with 1.1 gives 1.15. Battle-limited buffs
        // add the other buff's battles, while timed ones gain 70% of the other buff's duration.
        modAmount = (modAmount + stackedBuff.modAmount)/2;
        if (battlesRemaining > 0)
        {
            battlesRemaining += stackedBuff.battlesRemaining;
        }
        else
        {
            buffDuration += stackedBuff.buffDuration * 0.7f;
        }
    }
}
