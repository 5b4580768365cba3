/*
 * Defines battle stances in two parts: Stance keeps one hero's saved progress in a stance
 * (unlocked, time spent, times used), and StanceData is a fixed table built by id on demand, with
 * display text, icon and the multipliers that combat reads. Skill divides elapsed cooldown time by
 * a stance's skillCooldown, so values above 1 slow skills and values below 1 speed them up.
 * GoingToDefend and GoingToWait roll the stance's chances afresh on each call.
 */
using System;
using UnityEngine;

[Serializable]
public class Stance
{
    public int id;
    public bool unlocked;
    public float currentDuration;
    public float totalDurationInEffect;
    public int timesUsed;

    public Stance(int id)
    {
        this.id = id;
        // Ids of 3 and below start unlocked; higher ids need Unlock.
        if (id <= 3)
        {
            unlocked = true;
        }
        else
        {
            unlocked = false;
        }
        // Stance 1 starts with one use already counted.
        if (id == 1)
        {
            timesUsed = 1;
        }
    }

    public Stance()
    {
    }

    /// <summary>
    /// Both counters grow by the same amount; nothing in this class resets either.
    /// </summary>
    public void AddDuration(float duration)
    {
        currentDuration += duration;
        totalDurationInEffect += duration;
    }

    public void SwitchToStance()
    {
        timesUsed++;
    }

    public void Unlock()
    {
        unlocked = true;
    }
}

public class StanceData
{
    public int stanceID;
    public BattleStance stanceType;
    public Sprite stanceImage;
    public string displayName;
    public string desc;
    public string changeEffect;
    /// <summary>
    /// Probabilities from 0 to 1 read by GoingToDefend and GoingToWait; left at 0, they never
    /// trigger.
    /// </summary>
    public double defendChance;
    public double waitChance;
    public float actionGuageMult = 1;
    public float skillCooldown = 1;  //when entering that stance, this skill cooldown mult affects it for the duration.
    public float itemCooldown = 1;  


    /// <summary>
    /// Builds a fresh object on every call, including a Resources.Load of the icon at
    /// Icons/Battle/Stance/&lt;id&gt;. Ids other than 0 to 7 return null, so a hero's
    /// currentBattleStance must be one of those ids when Skill reads skillCooldown from the result.
    /// </summary>
    public static StanceData GetStanceData(int id)
    {
        StanceData stance;
        switch (id)
        {
            // Smash: skill cooldowns tick at a tenth of the normal rate, so a 6 s cooldown takes
            // 60 s of combat.
            case 0:
                stance = new StanceData { stanceID = id,
                    stanceType = BattleStance.smash,
                    stanceImage = Resources.Load<Sprite>("Icons/Battle/Stance/" + id),
                    displayName = "Smash Stance",
                    desc = "10x skill/item cooldown\n+10% regular damage",
                    changeEffect = "If in combat, reduces delay between attacks for the current battle only",
                    actionGuageMult = 1f,
                    skillCooldown = 10f,
                    itemCooldown = 10f
                };
                break;
            // Balanced: every factor is 1, leaving cooldowns unchanged.
            case 1:
                stance = new StanceData
                {
                    stanceID = id,
                    stanceType = BattleStance.balanced,
                    stanceImage = Resources.Load<Sprite>("Icons/Battle/Stance/" + id),
                    displayName = "Balanced Stance",
                    desc = "1x skill/item cooldown\nNo bonus or handicap",
                    changeEffect = "Reduces the duration of negative status effects and buffs and increases the duration of positive ones",
                    actionGuageMult = 1f,
                    skillCooldown = 1f,
                    itemCooldown = 1f
                };
                break;
            // Fire: skill factor 0.75, so a 6 s skill cooldown clears in 4.5 s.
            case 2:
                stance = new StanceData
                {
                    stanceType = BattleStance.fire,
                    stanceImage = Resources.Load<Sprite>("Icons/Battle/Stance/" + id),
                    displayName = "Fire Stance",
                    desc = "0.75x skill, 2x item cooldown\n+10% skill damage | -20% regular damage",
                    changeEffect = "Reduces all skill cooldowns and buffs skill damage for a time",
                    actionGuageMult = 1f,
                    skillCooldown = .75f,
                    itemCooldown = 2f
                };
                break;
            // Utility: skill factor 1.75 stretches a 6 s skill cooldown to 10.5 s.
            case 3:
                stance = new StanceData
                {
                    stanceType = BattleStance.utility,
                    stanceImage = Resources.Load<Sprite>("Icons/Battle/Stance/" + id),
                    displayName = "Utility Stance",
                    desc = "0.5x item, 1.75x skill cooldown\n+20% item effectiveness | +20% item use speed",
                    changeEffect = "If in combat, uses 1+ items in the adventure bag instantly without consuming them or invoking their cooldown",
                    actionGuageMult = 1f,
                    skillCooldown = 1.75f,
                    itemCooldown = .5f
                };
                break;
            // Smoke: one of only three stances, with Stone and Lightning, whose actionGuageMult
            // differs from 1.
            case 4:
                stance = new StanceData
                {
                    stanceType = BattleStance.smoke,
                    stanceImage = Resources.Load<Sprite>("Icons/Battle/Stance/" + id),
                    displayName = "Smoke Stance",
                    desc = "1.25x skill/item cooldown\n5x dodge | -30% regular damage",
                    changeEffect = "Provides a short dodge chance buff for the entire party",
                    actionGuageMult = 1.1f,
                    skillCooldown = 1.25f,
                    itemCooldown = 1.25f
                };
                break;
            // Stone: defendChance 0.3 makes GoingToDefend succeed on about three draws in ten.
            case 5:
                stance = new StanceData
                {
                    stanceType = BattleStance.stone,
                    stanceImage = Resources.Load<Sprite>("Icons/Battle/Stance/" + id),
                    displayName = "Stone Stance",
                    desc = "1.5x attack/skill/item cooldown\n-50% all damage received | 30% defend chance",
                    changeEffect = "Provides a buff to defense and spirit to the hero",
                    actionGuageMult = 1.5f,
                    skillCooldown = 1.5f,
                    itemCooldown = 1.5f,
                    defendChance = .3
                };
                break;
            // Lightning: 0.7 on all three factors, so a 6 s skill cooldown clears in 4.2 s.
            case 6:
                stance = new StanceData
                {
                    stanceType = BattleStance.lightning,
                    stanceImage = Resources.Load<Sprite>("Icons/Battle/Stance/" + id),
                    displayName = "Lightning Stance",
                    desc = "0.7x skill/item cooldown\n-50% all damage dealt",
                    changeEffect = "If in combat, inflicts daze and/or delays all enemies",
                    actionGuageMult = .7f,
                    skillCooldown = .7f,
                    itemCooldown= .7f
                };
                break;
            // Meditative: the only stance with both a defend and a wait chance.
            case 7:
                stance = new StanceData
                {
                    stanceType = BattleStance.meditative,
                    stanceImage = Resources.Load<Sprite>("Icons/Battle/Stance/" + id),
                    displayName = "Meditative Stance",
                    desc = "0.8x skill/item cooldown\n30% wait, 25% defend chance | +30% HP regen | +20% all damage | -20% all damage received",
                    changeEffect = "Gives entire party the regen and inspired status effects",
                    actionGuageMult = 1f,
                    skillCooldown = .8f,
                    itemCooldown = .8f,
                    defendChance = .25,
                    waitChance = .3
                };
                break;
            default:
                stance = null;
                break;
        }
        return stance;
    }

    /// <summary>
    /// A zero chance returns false without drawing; otherwise the call succeeds when a random draw
    /// between 0 and 1 falls below defendChance.
    /// </summary>
    public bool GoingToDefend()
    {
        if(defendChance == 0)
        {
            return false;
        }

        if(CustomFunctions.GetRandomNumber(0d, 1d) < defendChance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule as GoingToDefend, using waitChance; only Meditative sets it, at 0.3.
    /// </summary>
    public bool GoingToWait()
    {
        if (waitChance == 0)
        {
            return false;
        }

        if (CustomFunctions.GetRandomNumber(0d, 1d) < waitChance)
        {
            return true;
        }
        return false;
    }


}
