/*
 * Tracks one skill's runtime state for a combatant: its level and experience, and the cooldown
 * timer that counts down in combat. Timings come from the matching SkillData, scaled by the
 * character's combat mod rollups and, for heroes, by talents, passive ability, class alignment,
 * battle stance and the secret-map values on the adventure manager. SetCooldown restarts the timer
 * after use, the Cooldown methods wind it down, and GainExp, GainSkillLevel and Prestige move the
 * level curve.
 */
using System;
using UnityEngine;

[Serializable]
public class Skill
{
    public int id;
    public int level = 1;
    public double exp;
    public double expForNextLevel;
    public double expForLastLevel;
    public float coolDown;
    [NonSerialized]
    public int replicationsLeft = 0;

    public Skill(int id, SkillData data)
    {
        this.id = id;
        expForNextLevel = data.firstLevelExpNeeded;
    }

    /// <summary>
    /// Starts the timer at a random point between 0 and the full base cooldown; unlike the
    /// id-and-data constructor it leaves expForNextLevel at 0.
    /// </summary>
    public Skill(SkillData data)
    {
        id = data.id;
        coolDown = UnityEngine.Random.Range(0, data.cooldown);
    }

    public Skill()
    {
    }

    /// <summary>
    /// For heroes, elapsed time is divided by the stance's skillCooldown factor, so with a factor
    /// of 10 one second of combat removes only 0.1 s; the timer is clamped at 0.
    /// </summary>
    public void Cooldown(float duration, Character character)
    {
        if (character.type == CombatantType.Hero)
        {
            duration /= StanceData.GetStanceData(character.ConvertToHero().currentBattleStance).skillCooldown;
        }
        coolDown -= duration;
        if (coolDown < 0)
        {
            coolDown = 0;
        }
    }
    
    /// <summary>
    /// Takes the larger of a percentage of the remaining time or a flat amount (stance-scaled for
    /// heroes and capped at the remaining time) and returns what it took: with 10 s left, 0.2 and a
    /// flat 3, 2 &lt; 3, so 3 is taken and 7 remains.
    /// </summary>
    public float CooldownFlatOrPercentage(float flat, float percentage, Character character)
    {
        float retval = coolDown * percentage;

        float newFlat = flat;
        if (character.type == CombatantType.Hero)
        {
            newFlat /= StanceData.GetStanceData(character.ConvertToHero().currentBattleStance).skillCooldown;
        }

        if(newFlat > coolDown)
        {
            newFlat = coolDown;
        }

        if (retval > newFlat)
        {
            coolDown -= retval;
            return retval;
        }

        coolDown -= newFlat;
        return newFlat;
    }

    public void CooldownPercentage(float percentage)
    {
        if (coolDown <= 0)
        {
            return;
        }
        coolDown *= percentage;
    }

    /// <summary>
    /// Gain per use is the skill-xp rollup times talent 7055's cached value times library book
    /// 527's bonus, raised further by the moreSkillXP passive; relic charge gets the same total.
    /// The loop allows several level-ups from one large gain, and a level needs exp strictly above
    /// the threshold.
    /// </summary>
    public bool GainExp(GameManager GM, Hero hero, double uses = 1)
    {
        double expGain = hero.GetCombatModRollup(GlobalModTypes.xpSkill, GM, false) * (hero.GetTalent(7055).calculatedValue) * GM.player.library.GetBookBonus(527, GM, hero);
        if(hero.passiveAbility.passiveType == HeroPassiveType.moreSkillXP)
        {
            expGain *= 1 + hero.passiveAbility.value;
        }

        hero.GainRelicCharge(RelicChargeMode.skillXP, (float)(expGain * uses), GM);
        exp += expGain * uses;
        bool levelUp = false;
        while (exp > expForNextLevel)
        {
            GainSkillLevel();
            levelUp = true;
        }
        return levelUp;
    }

    public void GainOfflineExp(float duration, SkillData data, GameManager GM, Hero hero)
    {
        // Counts every five cooldown lengths of offline time as one use: 600 s with a 6 s cooldown
        // gives 20 uses. justGetValue keeps the live timer untouched.
        double uses = duration / (SetCooldown(data, GM, hero, true) * 5f);
        GainExp(GM, hero, uses);
    }

    public void GainSkillLevel()
    {
        level++;
        // Each requirement grows by 1.4 times the previous gap: from last 0 and next 100, the gap
        // 140 makes next 240, then a gap of 196 makes it 436.
        double storedDif = Math.Abs(expForNextLevel - expForLastLevel) * 1.4;
        expForLastLevel = expForNextLevel;
        expForNextLevel += storedDif;
    }

    public string GenerateTooltip(SkillData data, GameManager GM, Hero hero)
    {
        return data.skillName + " (" + SetCooldown(data, GM, hero, true).ToString("n1") + "s)\n" + ClassDB.GetClass(data.classID).className + " tier " + data.tier + " skill";
    }

    /// <summary>
    /// Inspired scales the recovery rollup by 1.25 before the hero talent's surplus is added, and
    /// the total divides the skill's delay multiplier, so more recovery means a shorter delay.
    /// </summary>
    public float GetAfterSkillDelay(SkillData data, GameManager GM, Character character)
    {
        double afterSkillModRollup = character.GetCombatModRollup(GlobalModTypes.skillRecovery, GM, true);
        float hourGlassNerf = 1; //when in the secret maps

        if (character.CheckSpecificStatus(StatusEffects.inspired) > 0)
        {
            afterSkillModRollup *= 1.25;
        }

        if (character.type == CombatantType.Hero)
        {
            Hero hero = character.ConvertToHero();
            afterSkillModRollup += hero.GetTalent(7032).calculatedValue - 1;
            hourGlassNerf = GM.adventureMgr.secretMapSkillRecoveryNerf;
        }

        return (float)(data.afterSkillDelayMult / afterSkillModRollup * hourGlassNerf);
    }


    /// <summary>
    /// Five percent compounding per level above 1: level 3 gives 1.05² = 1.1025.
    /// </summary>
    public double GetPowerMult()
    {
        return Math.Pow(1.05, level - 1);
    }

    /// <summary>
    /// The speed rollup is divided by talent 7034's bonus, then talent 7020's surplus over 1 is
    /// added; the base windup is divided by the result.
    /// </summary>
    public float GetWindupDelay(SkillData data, GameManager GM, Character character)
    {
        double windupMod = character.GetCombatModRollup(GlobalModTypes.speedSkill, GM, true);

        if (character.type == CombatantType.Hero)
        {
            Hero hero = character.ConvertToHero();
            windupMod /= hero.GetTalent(7034).GetTalentBonus(hero, false, 1);
            windupMod += hero.GetTalent(7020).calculatedValue - 1;
        }

        return data.baseWindUpDelay / (float)windupMod;

    }

    public void Prestige(SkillData data)
    {
        if (data == null)
        {
            return;
        }
        level = 1;
        exp = 0;
        expForNextLevel = data.firstLevelExpNeeded;
        expForLastLevel = 0;
    }

    /// <summary>
    /// Base cooldown divided by the cooldown rollup, times the class alignment factor and a
    /// balancer of 10% per equipped skill beyond the first: 10 s, rollup 2, factor 1 and three
    /// skills give 5 × 1.2 = 6 s.
    /// </summary>
    public float SetCooldown(SkillData data, GameManager GM, Character character, bool justGetValue = false)
    {
        double cooldownMod;

        float hourGlassNerf = 1; //when in the secret maps
        float stanceNerf = 1;
        cooldownMod = character.GetCombatModRollup(GlobalModTypes.skillCooldown, GM, true);


        if (character.type == CombatantType.Hero)
        {
            Hero hero = character.ConvertToHero();
            SkillAlignment alignment = ClassData.GetSkillAlignment(hero.currentClass.id, data.classID);
            stanceNerf = hero.currentClassData.skillCooldownMod[(int)alignment];
            cooldownMod += hero.GetTalent(7022).calculatedValue - 1;

            if (hero.passiveAbility.passiveType == HeroPassiveType.fasterSkillCooldown)
            {
                cooldownMod *= 1 + hero.passiveAbility.value;
            }
            hourGlassNerf = GM.adventureMgr.secretMapSlowerSkillCooldown;
        }

        float healthBalancer = 1 + (character.GetNumberOfEquippedSkills() - 1) * .1f;

        // Preview path: leaves out the secret-map factor, writes nothing to the timer and triggers
        // no heal.
        if (justGetValue)
        {
            return (float)(data.cooldown / cooldownMod * stanceNerf) * healthBalancer;
        }

        coolDown = (float)(data.cooldown / cooldownMod * hourGlassNerf * stanceNerf) * healthBalancer;

        // With talent 7042 learned, each restart heals the hero by the new cooldown times the
        // talent value and reports the heal to the hero's battle slot on the explore UI.
        if (character.type == CombatantType.Hero)
        {
            Talent talent = character.ConvertToHero().GetTalent(7042);
            if (talent.level > 0)
            {
                character.GetStat(Stats.maxHP).RestoreHP(coolDown * talent.calculatedValue);
                character.GetBattleSlot(GM.exploreUI).Healed(coolDown * talent.calculatedValue);
            }
        }


        return coolDown;
    }
}
