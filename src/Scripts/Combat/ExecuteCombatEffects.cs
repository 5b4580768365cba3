/*
 * Resolves single combat effects from skills, items and roamers. ExececuteCombatEffect is the
 * entry point: it builds or reuses the shared charTargetList, removes targets that dodge a skill,
 * and computes an effectiveness multiplier from the source. It then dispatches on the effect type
 * to buffs, cleanses, damage, delay, healing, statuses, resurrection, cooldowns and summoned
 * helpers. Damage-type effects call CalculateEffectDamage once per target, which rolls hit
 * strength, applies modifiers and talents, and deals the damage. charTargetList persists between
 * calls so that consecutive effects can share targets. CombatEffect holds one effect's settings,
 * and DelayedCombatEffect packages copied effects with a countdown.
 */
using System.Collections.Generic;
using UnityEngine;
using static CustomFunctions;
using System.Linq;

public class ExecuteCombatEffects : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// This list is shared across calls and with ExecuteSkills. Null means the next effect builds a
    /// new list, while a non-null list is reused; that reuse is how carried-over targets work.
    /// </summary>
    public List<Character> charTargetList = new List<Character>();

    #region Actions
    /// <summary>
    /// dmgBonus arrives as the caller's effectiveness multiplier. When calculateOnly is true, skill
    /// damage returns before any side effects. Item and roamer damage ignore the flag and are
    /// always applied.
    /// </summary>
    public double CalculateEffectDamage(Character charSource, Character charTarget, CombatEffect effect, double dmgBonus, ItemData itemData, SkillData skillData, bool calculateOnly = false)
    {
        double damageDone = 0;
        DamageSource damageSource = DamageSource.regular;
        // Only skill effects roll hit strength. Items and roamers keep 2, the same value passed
        // for the self-damage calls in this file.
        int strongOrMiss = 2;

        switch (effect.effectSource)
        {
            case EffectSource.skill:
                damageSource = DamageSource.skill;
                strongOrMiss = GM.combat.CheckForHitStrengthorMiss(charSource, charTarget, skillData.damageType, true);

                if (charSource.type == CombatantType.Hero)
                {
                    Hero hero = charSource.ConvertToHero();
                    // More than 6 targets counts as area damage. Hero casters multiply in talent
                    // 7040, the AOE damage rollup and the AOE prestige upgrade. Enemy casters are
                    // divided by the target's AOE defence rollup.
                    if (effect.targets > 6)
                    {
                        dmgBonus *= hero.GetTalent(7040).calculatedValue * charSource.GetCombatModRollup(GlobalModTypes.damageAOE, GM) * hero.GetPrestigeUpgrade(PrestigeUpgradeType.damageAOE).GetValue(0);
                    }

                    if (charTarget.type == CombatantType.Hero)
                    {
                        Debug.Log("Why is a hero attacking a hero????? Skill name is: " + skillData.skillName);
                    }
                }
                else if (charSource.type == CombatantType.Enemy)
                {
                    if (effect.targets > 6)
                    {
                        dmgBonus = dmgBonus / charTarget.GetCombatModRollup(GlobalModTypes.defendAOE, GM);
                    }
                }

                // Skill damage is bonus × damage roll × damage modifier × a random factor of ±5%.
                // For example, bonus 1.2, roll 100 and modifier 1.5 give 180, which lands between
                // 171 and 189.
                damageDone = dmgBonus * GM.combat.CalculateDamageRoll(charSource, charTarget, skillData.damageType) * GM.combat.CalculateDamageModifier(charSource, charTarget, skillData.damageType, DamageSource.skill, skillData.element, strongOrMiss, SkillType.technique) * GetRandomNumber(0.95, 1.05);

                //Damage to hero from skill
                if (charTarget.type == CombatantType.Hero)
                {                    
                    Hero targetHero = charTarget.ConvertToHero();
                    Talent novelPerfMish = targetHero.GetTalent(7053);
                    
                    // When talent 7053 rolls successfully, the hero takes heroMult less damage.
                    // The attacker's equipped skill and the hero's battle slot both get Cooldown
                    // with the skill cooldown × heroMult, negated. For example, heroMult 0.3 on
                    // 200 damage leaves 140.
                    if (novelPerfMish.TalentRollSuccess(targetHero))
                    {
                        double heroMult = novelPerfMish.GetTalentBonus(targetHero, false);
                        double dbz = damageDone * heroMult;
                        damageDone -= dbz;
                        charSource.GetEquippedSkill(skillData.id).Cooldown((float)(skillData.cooldown * heroMult * -1), targetHero);
                        targetHero.GetBattleSlot(GM.exploreUI).CooldownSkill((float)(skillData.cooldown * heroMult * -1));
                        targetHero.GetBattleSlot(GM.exploreUI).TalentTrigger(novelPerfMish.id);
                    }
                }
                else if (charTarget.type == CombatantType.Enemy)
                {                    
                    Enemy targetEnemy = charTarget.ConvertToEnemy();

                    // Skill 74 divides its damage by baseEffect against non-Undead targets, so
                    // baseEffect 2 halves it.
                    if (skillData.id == 74 && targetEnemy.enemyData.family != EnemyFamily.Undead)
                    {
                        damageDone = damageDone * (1 / effect.baseEffect); //reduced unless undead
                    }

                    // Skill 122 deals four times its damage to Mech enemies.
                    if (skillData.id == 122 && targetEnemy.enemyData.family == EnemyFamily.Mech)
                    {
                        damageDone = damageDone * 4;
                    }
                }

                // Returning here skips the skill 41 self-damage, the UI update and TakeDamage, so
                // a caller can get the number without applying it.
                if (calculateOnly == true)
                {
                    return damageDone;
                }

                // Skill 41 hurts its caster when a draw between 0 and 1 + target luck/1000 is at
                // most 0.25, so higher target luck lowers the chance. For example, luck 250 widens
                // the range to 1.25 and gives a 20% chance. Self-damage is 5% of the damage dealt,
                // capped at a tenth of the caster's max HP, and it also applies burn 10.
                if (skillData.id == 41 && GetRandomNumber(0, 1 + ((double)charTarget.GetEffectiveStat(Stats.luck, GM) / 1000)) <= 0.25) //lithium
                {
                    double selfDamage = damageDone * 0.05;
                    if (selfDamage > charSource.GetStat(Stats.maxHP).calculatedValue / 10)
                    {
                        selfDamage = charSource.GetStat(Stats.maxHP).calculatedValue / 10;
                    }

                    charSource.TakeDamage(selfDamage, 2, DamageSource.skill, GM, charSource);
                    charSource.GetBattleSlot(GM.exploreUI).Damaged(selfDamage, skillData.element);
                    charSource.ApplyStatusEffect(new StatusEffect(StatusEffects.burn, 10), 0, GM);
                }

                // Written onto the effect so the DamageCharacter call below shows the skill's
                // element.
                effect.element = skillData.element;
                break;
            case EffectSource.item:
                damageSource = DamageSource.item;

                // Item damage takes the larger of two amounts, both scaled by one shared ±7.5%
                // roll and by dmgBonus. One is a flat part, baseEffect2 plus aptitude/100; the
                // other is a share of the target's max HP, baseEffect. For example, a 1000 HP boss
                // with baseEffect 0.1 gives 100, which the boss factor cuts to 10. baseEffect2 5
                // with aptitude 200 gives 7, halved to 3.5, so 10 is dealt.
                double randomValue = GetRandomNumber(0.925, 1.075);
                double pctDmgDone = (effect.baseEffect2 + ((double)charSource.GetEffectiveStat(Stats.aptitude, GM) / 100)) * randomValue * dmgBonus;
                double lowChance = effect.baseEffect * charTarget.GetStat(Stats.maxHP).calculatedValue * randomValue * dmgBonus;

                // Minibosses, bosses and minions halve the flat part and keep only 15%, 10% or 20%
                // of the HP share. Any other enemy type is unscaled.
                switch (charTarget.enemyType)
                {
                    case EnemyType.miniboss:
                        pctDmgDone *= 0.5;
                        lowChance *= 0.15;
                        break;
                    case EnemyType.boss:
                        pctDmgDone *= 0.5;
                        lowChance *= 0.1;
                        break;
                    case EnemyType.minion:
                        pctDmgDone *= 0.5;
                        lowChance *= 0.2;
                        break;
                }

                damageDone = lowChance;

                if (pctDmgDone > lowChance)
                {
                    damageDone = pctDmgDone;
                }

                // Item damage is credited to the source as a hero and to the player totals.
                charSource.ConvertToHero().metrics.UpdateMetric(MetricType.itemDamage, damageDone);
                GM.player.metrics.UpdateMetric(MetricType.itemDamage, damageDone);
                break;
            case EffectSource.roamer:
                damageSource = DamageSource.roamer;
                // Roamer damage is a physical damage roll times dmgBonus, with no damage modifier
                // applied.
                damageDone = GM.combat.CalculateDamageRoll(charSource, charTarget, DamageType.physical) * dmgBonus;
                break;
        }

        // Bombs skip the floating damage number and the hero's DealtDamage tracking here.
        // ExececuteCombatEffect shows an explosion for them instead.
        if (effect.effectType != CombatEffectType.bomb)
        {
            GM.exploreUI.DamageCharacter(charTarget, damageDone, 2, effect.element);

            if (charSource.type == CombatantType.Hero)
            {
                charSource.ConvertToHero().DealtDamage(GM, damageDone);
            }
        }

        //actually apply damage
        charTarget.TakeDamage(damageDone, strongOrMiss, damageSource, GM, charSource);

        // A kill is credited when the target is dead after TakeDamage on this hit.
        if (charTarget.status == CombatStatus.dead && charSource.type == CombatantType.Hero)
        {
            charSource.ConvertToHero().metrics.UpdateMetric(MetricType.kills, 1);            
        }

        // Every applied hit, zero included, is reported to the active battle.
        GM.adventureMgr.activeEvent.battle.BattleDamageInflicted(charTarget, damageDone);
        return damageDone;        
    }

    /// <summary>
    /// Returns true when the target avoids a skill; a null character or null data never dodges. The
    /// chance starts from the target's dodge combat chance for the skill's damage type and is then
    /// scaled by stance and statuses. For example, 0.2 while waiting becomes 0.25, and if the
    /// target is also asleep it becomes 0.0125.
    /// </summary>
    public bool CheckSkillDodge(Character character, SkillData data)
    {
        if (character == null)
        {
            return false;
        }

        if (data == null)
        {
            return false;
        }

        float dodgeChance = character.CalcCombatChance(GlobalModTypes.chanceDodge, GM, true, data.damageType);

        if (character.status == CombatStatus.defending)
        {
            dodgeChance *= 1.1f;
        }
        else if (character.status == CombatStatus.waiting)
        {
            dodgeChance *= 1.25f;
        }
        if (character.CheckSpecificStatus(StatusEffects.sleep) > 0)
        {
            dodgeChance /= 20;
        }

        if (character.CheckSpecificStatus(StatusEffects.unbalanced) > 0)
        {
            dodgeChance /= 2;
        }

        // With talent 7043, spells multiply the chance by the talent bonus. Any other skill type
        // replaces the whole chance with the bonus minus 1, which discards the stance and status
        // scaling above.
        if (character.type == CombatantType.Hero)
        {
            Hero hero = character.ConvertToHero();
            Talent showbiz = hero.GetTalent(7043);

            if (showbiz.level > 0)
            {
                if (data.skillType == SkillType.spell)
                {
                    dodgeChance *= (float)showbiz.GetTalentBonus(hero);
                }
                else
                {
                    dodgeChance = (float)showbiz.GetTalentBonus(hero, false, 0) - 1;
                }
            }
        }

        if (GetRandomNumber(0, 1) < dodgeChance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Applies one effect from character to its targets. itemData and skillData may each be null,
    /// depending on the source. A null character is replaced with a placeholder of type None so
    /// that the type checks below still work.
    /// </summary>
    public void ExececuteCombatEffect(Character character, CombatEffect effect, ItemData itemData, SkillData skillData)
    {
        if (character == null)
        {
            character = new Character(CombatantType.None);
        }

        Talent talent;
        Hero hero = null;

        if (character.type == CombatantType.Hero)
        {
            hero = character.ConvertToHero();
        }

        double effectiveMult = 1; //effectiveness of the effect
        double durationMult = 1; //duration of status/buff

        // No effect runs while the post-battle rewards timer is counting down.
        if (GM.combat.rewardsTimerLeft > 0)
        {
            return;
        }

        // Targets are chosen from the effect's target type and count only when nothing was carried
        // over.
        if(charTargetList == null)
        {
            charTargetList = GM.combat.BuildTargetList(character, effect.effectTargetType, effect.targets);
        }

        // An empty list ends skill effects early. Item and roamer effects continue, so a global
        // item buff can still apply with no targets.
        if (charTargetList.Count == 0 && skillData != null)
        {
            return;
        }

        switch (effect.effectSource)
        {
            case EffectSource.skill:
                //check for dodge
                List<Character> characterDodged = new List<Character>();
                // Only targets whose type differs from the caster's can dodge, so allies receiving
                // a skill never do. Dodgers are collected first and removed afterwards, because
                // the list cannot change while it is being enumerated.
                foreach (Character target in charTargetList)
                {
                    if (character == null || target == null || target.type != character.type)
                    {
                        if (CheckSkillDodge(target, skillData) == true)
                        {
                            characterDodged.Add(target);
                        }
                    }
                }

                foreach (Character target in characterDodged)
                {
                    target.GetBattleSlot(GM.exploreUI).Dodged();
                    charTargetList.Remove(target);
                }

                // If every target dodged, the call returns before the carryOverTargets reset at
                // the end.
                if (charTargetList.Count == 0)
                {
                    return;
                }

                //target increaser for Bolt
                if (skillData.id == 123)
                {
                    // Skill 123 makes one draw between 0 and 1 + sqrt(luck)/100. It adds one extra
                    // target from GetHeroTarget below 0.2, a second below 0.08 and a third below
                    // 0.02. For example, luck 400 widens the range to 1.2, giving the first extra
                    // target about a 16.7% chance.
                    float extraChance = UnityEngine.Random.Range(0f, 1 + (float)((System.Math.Sqrt((double)character.GetEffectiveStat(Stats.luck, GM))) / 100));

                    if (extraChance < 0.2f)
                    {
                        charTargetList.Add((Character)GM.combat.GetHeroTarget(charTargetList));
                    }
                    if (extraChance < 0.08f)
                    {
                        charTargetList.Add((Character)GM.combat.GetHeroTarget(charTargetList));
                    }
                    if (extraChance < 0.02f)
                    {
                        charTargetList.Add((Character)GM.combat.GetHeroTarget(charTargetList));
                    }
                }

                // Elemental bonuses are summed as their excess over 1 rather than multiplied. A
                // property of 1.2 and a buff of 1.1 give dmgMult 1.3, not 1.32.
                GlobalModTypes globalmod = ConvertElementToGlobalModDamage(effect.element);
                double dmgMult = 1;

                dmgMult += character.GetPropertyValue(globalmod) - 1;
                dmgMult += character.GetBuffValue(globalmod) - 1;

                // effectiveMult multiplies in the skill damage rollup, hero talents 7034 and 7060,
                // and the pending skill's power. The effectiveSkills passive is then added on top
                // rather than multiplied.
                effectiveMult *= character.GetCombatModRollup(GlobalModTypes.damageSkill, GM);

                if (character.type == CombatantType.Hero)
                {
                    effectiveMult *= hero.GetTalent(7034).calculatedValue * hero.GetTalent(7060).calculatedValue; //tree sixteen and tree sixteen in primordial

                    // ExecuteSkills clears pendingSkill only after all effects of a cast have run.
                    if (character.pendingSkill != null)
                    {
                        effectiveMult *= character.pendingSkill.GetPowerMult();
                    }

                    if (hero.passiveAbility.passiveType == HeroPassiveType.effectiveSkills)
                    {
                        effectiveMult += hero.passiveAbility.value;
                    }

                    dmgMult += GM.player.GetGlobalHeroBuffValue(globalmod) - 1;
                }
                else if(character.type == CombatantType.Enemy)
                {
                    // For boss and miniboss casters, effectiveness is divided by the battle
                    // heroes' combined talent 7062 bonus.
                    if(character.enemyType == EnemyType.boss || character.enemyType == EnemyType.miniboss)
                    {
                        double global7062 = GM.player.TalentBonusRollUp(GM.adventureMgr.activeEvent.battle.battleHeroes, 7062);
                        effectiveMult /= global7062; //resistance talent
                    }
                    dmgMult += GM.player.GetGlobalEnemyBuffValue(globalmod) - 1;
                }

                // For example, effectiveMult 1.5 from the rollups and dmgMult 1.3 give 1.95.
                effectiveMult *= dmgMult;

                break;
            case EffectSource.item:
                // Item effectiveness and duration start from the user's combat rollups. Class 4's
                // passive, talent 3022 across the battle heroes, stance 3 (×1.2) and the
                // moreItemEffect passive (×(1 + value)) then multiply in.
                effectiveMult = character.GetCombatModRollup(GlobalModTypes.itemEffectiveness,GM);
                durationMult = character.GetCombatModRollup(GlobalModTypes.itemDuration,GM);

                if (hero.currentClass.id == 4)
                {
                    effectiveMult *= hero.currentClassData.GetPassiveBonus(0, hero.currentClass, hero);
                }

                effectiveMult *= GM.player.TalentBonusRollUp(GM.adventureMgr.activeEvent.battle.battleHeroes, 3022);

                if (hero.currentBattleStance == 3)
                {
                    effectiveMult *= 1.2;
                }

                if (hero.passiveAbility.passiveType == HeroPassiveType.moreItemEffect)
                {
                    effectiveMult *= 1 + hero.passiveAbility.value;
                }
                break;
            case EffectSource.roamer:
                // Roamer effects use only the global roamer boost, and durationMult stays 1.
                effectiveMult = GM.GetGlobalModValue(GlobalModTypes.roamerBoost);
                break;
        }

        switch (effect.effectType)
        {
            case CombatEffectType.buff:
                if (effect.buff == null) //undefined buff
                {
                    Debug.Log("Buff was null");
                    if (skillData != null)
                    {
                        Debug.Log("Skill data: " + skillData.id);
                    }
                    if (itemData != null)
                    {
                        Debug.Log("Item data " + itemData.id);
                    }
                    break;
                }

                // The buff amount is scaled by effectiveMult in one of three ways. Miasma buffs go
                // through GetLowerChance. Amounts above 1 have their excess over 1 stretched, so
                // 1.2 at effectiveMult 2 becomes 1.4. Amounts at or below 1 go through FlipValue.
                double finalModAmount = effect.buff.modAmount;

                if (IsMiasma(effect.buff.buff))
                {
                    finalModAmount = GetLowerChance(effect.buff.modAmount, effectiveMult);
                }
                else if (finalModAmount > 1)
                {
                    finalModAmount = ((effect.buff.modAmount - 1) * effectiveMult) + 1;
                }
                else
                {
                    finalModAmount = FlipValue(finalModAmount, effectiveMult);
                }

                // Global item buffs go once to the player's buff list instead of to each target.
                // The flag is true when the effect targets allies.
                if (effect.effectSource == EffectSource.item && itemData.itemUseScope == ItemUseScope.Global)
                {
                    Buff temp = effect.buff.DuplicateBuff();
                    temp.BoostDuration((float)durationMult);
                    temp.modAmount = finalModAmount;

                    if (effect.effectTargetType == TargetType.ally)
                    {
                        GM.player.AddBuff(temp, true, GM);
                    }
                    else
                    {
                        GM.player.AddBuff(temp, false, GM);
                    }
                }
                else
                {
                    // Each living, present target gets its own duplicate with the boosted duration
                    // and scaled amount. The count feeds the buffsGiven metric for hero casters.
                    int pooky = 0;
                    foreach (Character person in charTargetList)
                    {
                        if (person != null && person.status != CombatStatus.dead && person.status != CombatStatus.fled)
                        {
                            Buff temp = effect.buff.DuplicateBuff();
                            temp.BoostDuration((float)durationMult);
                            temp.modAmount = finalModAmount;
                            person.AddBuff(temp, GM);
                            pooky++;
                        }
                    }

                    if (character.type == CombatantType.Hero)
                    {
                        character.ConvertToHero().metrics.UpdateMetric(MetricType.buffsGiven, pooky);
                        GM.player.metrics.UpdateMetric(MetricType.buffsGiven, pooky);
                    }
                }

                break;
            case CombatEffectType.cleanseNegStatus:
                // Cleanse strength is baseEffect × effectiveMult. For skills it is also multiplied
                // by log10 of the caster's skill stat, so a stat of 100 doubles it and a stat
                // below 10 shrinks it. The result is multiplied by baseEffect and baseEffect2
                // again when passed to CleanseStatus. For example, baseEffect 2, effectiveMult 1
                // and stat 100 give 4, and 8 is passed as the first amount.
                double cleanseNumNeg = effect.baseEffect * effectiveMult;

                if (effect.effectSource == EffectSource.skill)
                {
                    cleanseNumNeg = cleanseNumNeg * System.Math.Log10(character.GetSkillStatValue(skillData.skillType, GM));
                }

                foreach (Character person in charTargetList)
                {
                    if (person != null && person.status != CombatStatus.dead && person.status != CombatStatus.fled)
                    {
                        person.CleanseStatus(GM, effect.baseEffect * cleanseNumNeg, effect.baseEffect2 * cleanseNumNeg, false);
                    }
                }
                break;
            case CombatEffectType.cleansePosStatus:
                // This uses the same calculation as the cleanse above, but CleanseStatus receives
                // true as its last argument instead of false.
                double cleanseNumPos = effect.baseEffect * effectiveMult;

                if (effect.effectSource == EffectSource.skill)
                {
                    cleanseNumPos = cleanseNumPos * System.Math.Log10(character.GetSkillStatValue(skillData.skillType, GM));
                }

                foreach (Character person in charTargetList)
                {
                    if (person != null && person.status != CombatStatus.dead && person.status != CombatStatus.fled)
                    {
                        person.CleanseStatus(GM, effect.baseEffect * cleanseNumPos, effect.baseEffect2 * cleanseNumPos, true);
                    }
                }
                break;
            case CombatEffectType.bomb:
            case CombatEffectType.damage:
            case CombatEffectType.drain:
            case CombatEffectType.syphonRez:
                // Four effect types share this loop. allDamageDone sums the damage that landed,
                // for the drain and syphonRez follow-ups.
                double allDamageDone = 0;
                // bombBaseMult keeps the multiplier from before the bomb scaling, so baseEffect
                // scales each target from the same base instead of compounding.
                double bombBaseMult = effectiveMult;

                foreach (Character person in charTargetList)
                {
                    if (person != null && person.status != CombatStatus.dead && person.status != CombatStatus.fled)
                    {
                        if (effect.effectType == CombatEffectType.bomb)
                        {
                            effectiveMult = bombBaseMult * effect.baseEffect; //blow, blow, damn blow
                        }

                        // When a non-hero hits a hero whose talent 3064 rolls successfully, the
                        // previewed damage (calculateOnly) is dealt to the attacker instead. The
                        // hero is skipped, takes nothing and adds nothing to allDamageDone.
                        if (character.type != CombatantType.Hero && person.type == CombatantType.Hero)
                        {
                            Talent raceAgainstDamage = person.ConvertToHero().GetTalent(3064);
                            if (raceAgainstDamage.TalentRollSuccess(person.ConvertToHero()))
                            {
                                double oopsIHurtMyself = CalculateEffectDamage(character, person, effect, effectiveMult, itemData, skillData, true);
                                character.TakeDamage(oopsIHurtMyself, 2, DamageSource.skill, GM, character);
                                character.GetBattleSlot(GM.exploreUI).Damaged(oopsIHurtMyself, skillData.element);
                                person.GetBattleSlot(GM.exploreUI).TalentTrigger(raceAgainstDamage.id);
                                continue;
                            }
                        }

                        double damageDone = CalculateEffectDamage(character, person, effect, effectiveMult, itemData, skillData);
                        if (effect.effectType == CombatEffectType.bomb)
                        {
                            person.GetBattleSlot(GM.exploreUI).Explode(damageDone);
                        }

                        allDamageDone += damageDone;
                    }
                }

                // Drain heals the caster a quarter of the total, so 400 dealt across all targets
                // restores 100.
                if(effect.effectType == CombatEffectType.drain && allDamageDone > 0)
                {
                    GM.exploreUI.HealCharacter(character, allDamageDone * 0.25);
                    character.RestoreHP(allDamageDone * 0.25,GM);
                }
                else if(effect.effectType == CombatEffectType.syphonRez && allDamageDone > 0)
                {
                    // syphonRez revives one dead enemy from GetDeadEnemy, passing half the total
                    // damage. If no enemy is returned, nothing happens.
                    Enemy selEnemy = GM.combat.GetDeadEnemy();

                    if(selEnemy != null)
                    {
                        selEnemy.Ressurect(GM, allDamageDone * 0.5f);
                    }
                }

                // Victory and defeat are checked once, after all targets are hit.
                GM.combat.CheckForVictory();
                GM.combat.CheckForDefeat();

                break;
            case CombatEffectType.delay:
                foreach (Character person in charTargetList)
                {
                    if (person != null && person.status != CombatStatus.dead && person.status != CombatStatus.fled)
                    {
                        // A target that is not waiting for its turn may have its action cancelled
                        // instead. CheckCancelAction decides this from a base of 0.05 and the
                        // caster's perception and luck. Otherwise the target is delayed.
                        if (person.status != CombatStatus.waitingForTurn && person.CheckCancelAction(0.05, character.GetEffectiveStat(Stats.perception, GM), character.GetEffectiveStat(Stats.luck, GM), GM))
                        {
                            person.GetBattleSlot(GM.exploreUI).Canx();
                        }
                        else
                        {
                            // The delay is baseEffect divided by the target's affinity to the
                            // effect's element, then scaled by effectiveMult. For example,
                            // baseEffect 4, affinity 2 and effectiveMult 1.5 request 3.
                            // DelayAction returns the delay it applied, and that value is what the
                            // UI shows.
                            double actualDelay = effect.baseEffect;

                            //elemental affinity
                            double aff = person.GetElementalAffinity(effect.element).GetEffectiveValue();
                            actualDelay /= aff;

                            actualDelay = person.DelayAction(actualDelay * effectiveMult, character.GetEffectiveStat(Stats.mulletude, GM), GM);

                            GM.exploreUI.DelayCharacter(person, (float)actualDelay);                            
                        }
                    }
                }
                break;
            case CombatEffectType.flee:
                // Only enemies can flee. For any other caster this effect does nothing.
                if (character.type == CombatantType.Enemy)
                {
                    character.GetBattleSlot(GM.exploreUI).Flee();
                }
                break;
            case CombatEffectType.heal:
                double healAmt;
                // Healing uses the larger of baseEffect × target max HP × effectiveMult and the
                // flat baseEffect2 × effectiveMult. For example, 0.1 of 500 HP gives 50 against a
                // flat 30, so 50 is requested. RestoreHP returns the amount it restored, and only
                // a positive amount is shown.
                double healAmt2 = effect.baseEffect2 * effectiveMult;

                foreach (Character person in charTargetList)
                {
                    if (person.status != CombatStatus.dead && person.status != CombatStatus.fled)
                    {
                        healAmt = effect.baseEffect * person.GetStat(Stats.maxHP).calculatedValue * effectiveMult;
                        
                        if (healAmt > healAmt2)
                        {
                            healAmt = healAmt;
                        }
                        else
                        {
                            healAmt = healAmt2;
                        }

                        healAmt = person.RestoreHP(healAmt, GM);

                        if (healAmt > 0)
                        {
                            GM.exploreUI.HealCharacter(person, healAmt);
                        }
                    }
                }
                break;
            case CombatEffectType.inflictStatus:
                double cum = 0;
                int targetCount = 0;

                if(effect.statusEffect == null)
                {
                    Debug.Log("null statusEffect " + (skillData.id));
                    return;
                }
                // val is the chance to apply the status. Items keep this starting value, while
                // skills replace it with baseEffect.
                double val = 1.01;
                StatusEffect newStatus = new StatusEffect(effect.statusEffect.statusEffect, effect.statusEffect.durationLeft);

                foreach (Character person in charTargetList)
                {
                    if (person != null && person.status != CombatStatus.dead && person.status != CombatStatus.fled)
                    {
                        // A fresh status is made for each target, so duration changes don't carry
                        // from one target to the next.
                        newStatus = new StatusEffect(effect.statusEffect.statusEffect, effect.statusEffect.durationLeft);
                        // Item statuses are counted for every living target before the roll.
                        if(effect.effectSource == EffectSource.item)
                        {
                            newStatus.durationLeft *= (float)durationMult;
                            targetCount++;
                        }
                        else if(effect.effectSource == EffectSource.skill)
                        {
                            val = effect.baseEffect;
                            double aff = 1;

                            // For harmful statuses from a hero, talent 6010 multiplies the chance,
                            // and boss or miniboss targets also multiply in the battle heroes'
                            // 5062 rollup. Any caster's chance is then divided by the target's
                            // affinity to the skill element, and that affinity later scales the
                            // duration too.
                            if (!effect.statusEffect.positive) //bad effect
                            {
                                if(character.type == CombatantType.Hero)
                                {
                                    talent = hero.GetTalent(6010); //good heroes, tree seven 
                                    if (talent.level > 0)
                                    {
                                        val *= talent.calculatedValue;
                                    }

                                    if(person.enemyType == EnemyType.boss || person.enemyType == EnemyType.miniboss)
                                    {
                                        val *= GM.player.TalentBonusRollUp(GM.adventureMgr.activeEvent.battle.battleHeroes, 5062); //resistance talent
                                    }
                                }

                                aff = person.GetElementalAffinity(skillData.element).GetEffectiveValue();
                                val = val / aff;
                            }

                            if (skillData.id == 71)
                            {
                                newStatus.durationLeft = UnityEngine.Random.Range(15f, 60f); //mist override
                            }

                            // Chance and duration both scale with the square root of caster
                            // mulletude over target mulletude. For example, 400 against 100 gives
                            // 2, doubling both. Positive statuses keep aff at 1, so only mulletude
                            // changes their duration.
                            double mulRatio = System.Math.Sqrt(character.GetEffectiveStat(Stats.mulletude, GM) / person.GetEffectiveStat(Stats.mulletude, GM));
                            val = val * mulRatio;
                            newStatus.durationLeft *= (float)mulRatio * (float)aff;
                        }

                        // On success the duration is multiplied by durationMult and effectiveMult;
                        // for skills durationMult is always 1. targetCount rises only for hero
                        // casters.
                        if (GetRandomNumber(0, 1) < val)
                        {
                            newStatus.durationLeft *= (float)durationMult * (float)effectiveMult;
                            person.ApplyStatusEffect(newStatus, cum, GM);

                            if (character.type == CombatantType.Hero)
                            {
                                targetCount++;
                            }
                        }
                    }
                }

                // Status metrics are recorded on the caster as a hero and on the player totals.
                if (targetCount > 0)
                {
                    character.ConvertToHero().metrics.UpdateMetric(MetricType.statusEffectsGiven, targetCount);
                    GM.player.metrics.UpdateMetric(MetricType.statusEffectsGiven, targetCount);
                }

                break;
            case CombatEffectType.resurrect:
                foreach (Character person in charTargetList)
                {
                    // Each target is revived with baseEffect × its max HP × effectiveMult.
                    person.Ressurect(GM, person.GetStat(Stats.maxHP).calculatedValue * effect.baseEffect * effectiveMult);
                    person.GetBattleSlot(GM.exploreUI).Rez();
                }
                break;
            case CombatEffectType.skillCooldown:
                double cooldownFlat = 0;
                // Items pass both a flat amount (baseEffect2) and a percentage (baseEffect) to
                // CooldownFlatOrPercentage. Skills pass only the percentage.
                double cooldownPct = effect.baseEffect;

                if(effect.effectSource == EffectSource.item)
                {
                    cooldownFlat = effect.baseEffect2;
                }
                else if (effect.effectSource == EffectSource.skill)
                {
                    cooldownFlat = 0;
              }
              
                foreach (Character person in charTargetList)
                {
                    // Each target's per-skill results are summed, so the UI gets a single update
                    // per target.
                    float allCooldownDone = 0;

                    if (person != null)
                    {
                        if(person.equippedSkills != null)
                        {
                            foreach (Skill skill in person.equippedSkills)
                            {
                                allCooldownDone += skill.CooldownFlatOrPercentage((float)cooldownFlat, (float)cooldownPct, person);
                            }
                            
                            GM.exploreUI.CooldownCharacterSkills(person, allCooldownDone);
                        }
                    }
                }

                break;
            case CombatEffectType.summonAnimal:
                // An existing owned animal is boosted. Otherwise a new animal, scaled by
                // effectiveMult and talent 5052, is added only while combatHelpers is below
                // maxCombatHelpers. At the cap nothing happens.
                effectiveMult *= hero.GetTalent(5052).calculatedValue;

                Animal boony = character.ConvertToHero().GetOwnedAnimal(GM.player);
                if (boony != null)
                {
                    boony.ConvertToAnimal().BoostAnimal(GM);
                }
                else
                {
                    if (GM.player.combatHelpers.Count() < GM.combat.maxCombatHelpers)
                    {
                        boony = new Animal(GM, character.ConvertToHero(), effectiveMult);
                        GM.player.combatHelpers.Add(boony);
                        GM.exploreUI.PopulateCombatHelpers();
                    }
                }

                break;
            case CombatEffectType.summonBanner:
                // This follows the animal pattern. An owned banner has its duration reset;
                // otherwise a new one is added if there is room.
                Banner banner = character.ConvertToHero().GetOwnedBanner(GM.player);

                if (banner != null)
                {
                    banner.ResetDuration();
                }
                else
                {
                    if (GM.player.combatHelpers.Count() < GM.combat.maxCombatHelpers)
                    {
                        banner = new Banner(character.ConvertToHero(), GM, effectiveMult);
                        GM.player.combatHelpers.Add(banner);
                        GM.exploreUI.PopulateCombatHelpers();
                    }
                }

                break;
            case CombatEffectType.summonMedical:
                // An owned tent is boosted. A new tent gets strength baseEffect × effectiveMult
                // and the level of equipped skill 110 when cast from a skill, or 1 otherwise. It
                // is then raised by talent 3053 summed over all the player's heroes, not just
                // those in battle.
                MedicalTent tent = hero.GetOwnedTent(GM.player);

                if (tent != null)
                {
                    tent.BoostTent(GM);
                }
                else
                {
                    if (GM.player.combatHelpers.Count() < GM.combat.maxCombatHelpers)
                    {
                        int copywriter = 1;

                        if (skillData != null)
                        {
                            copywriter = character.GetEquippedSkill(110).level;
                        } 
                        tent = new MedicalTent(hero, effect.baseEffect * effectiveMult, copywriter);
                        GM.player.combatHelpers.Add(tent);
                        GM.exploreUI.PopulateCombatHelpers();
                        
                        double tentStrength = GM.player.TalentBonusRollUp(GM.player.heroes, 3053);
                        tent.TalentIncrease(tentStrength);
                    }
                }
                break;
            case CombatEffectType.summonTurret:
                // Skill 121 boosts an existing turret's crit instead of its general strength. A
                // new turret gets baseEffect × effectiveMult and the 3055 rollup over all heroes.
                Turret turretted = hero.GetOwnedTurret(GM.player);

                if (turretted != null)
                {
                    if (skillData.id == 121)
                    {
                        turretted.BoostCrit(GM);
                    }
                    else
                    {
                        turretted.BoostTurret(GM);
                    }
                }
                else
                {
                    if (GM.player.combatHelpers.Count() < GM.combat.maxCombatHelpers)
                    {
                        turretted = new Turret(hero, effect.baseEffect * effectiveMult, GM.player.TalentBonusRollUp(GM.player.heroes, 3055));
                        GM.player.combatHelpers.Add(turretted);
                        GM.exploreUI.PopulateCombatHelpers();
                    }
                }
                break;
            case CombatEffectType.syphonCooldown:
                // Each target's skills get Cooldown with a negative amount of baseEffect ×
                // effectiveMult. The caster then gets CooldownSkill with 0.25 × effectiveMult.
                foreach (Character person in charTargetList)
                {
                    foreach (Skill skill in person.equippedSkills)
                    {
                        skill.Cooldown(-1 * (float)effect.baseEffect * (float)effectiveMult, person);
                    }

                    GM.exploreUI.CooldownCharacterSkills(person, -1);
                }

                character.CooldownSkill(0.25f * (float)effectiveMult, 0, true, false);
                GM.exploreUI.CooldownCharacterSkills(character, 1);

                break;
        }
        // Nulling the list makes the next effect build new targets. The early returns above skip
        // this step and leave the list as it was.
        if (effect.carryOverTargets == false)
        {
            charTargetList = null;
        }
    }
    #endregion
}

/// <summary>
/// One configured effect of a skill or item. More than 6 targets counts as area damage in
/// CalculateEffectDamage, and a delay above 0 makes ExecuteSkills queue the effect instead of
/// running it. carryOverTargets keeps the shared target list for the next effect, and
/// replicationExempt skips the effect on repeat casts.
/// </summary>
[System.Serializable]
public class CombatEffect
{
    public int targets;
    public EffectSource effectSource;
    public CombatEffectType effectType;
    public TargetType effectTargetType;
    public Element element;
    /// <summary>
    /// Its meaning depends on effectType: damage or heal share, delay amount, status chance,
    /// cleanse strength, cooldown percentage or summon strength.
    /// </summary>
    public double baseEffect = 0;
    /// <summary>
    /// A second amount, used as flat item damage, a flat heal, a cleanse multiplier or a flat item
    /// cooldown.
    /// </summary>
    public double baseEffect2 = 0;
    public Buff buff;
    public StatusEffect statusEffect;
    public bool replicationExempt = false;
    public float delay = 0;
    public bool carryOverTargets = true;

    public CombatEffect() { }

    /// <summary>
    /// effectSource, element, buff and status are left at their defaults by this constructor.
    /// </summary>
    public CombatEffect(CombatEffectType eff, TargetType tgtType, double effAmt, int tgts = 1, float initialDelay = 0, bool carryOver = true, bool exempt = false)
    {
        effectType = eff;
        effectTargetType = tgtType;
        baseEffect = effAmt;
        targets = tgts;
        delay = initialDelay;
        carryOverTargets = carryOver;
        replicationExempt = exempt;
    }

    public void AddBuff(Buff buff)
    {
        this.buff = buff.DuplicateBuff();
    }

    /// <summary>
    /// Keeps a new StatusEffect with the same type and duration, so later changes to the passed one
    /// are not shared.
    /// </summary>
    public void AddStatus(StatusEffect effect)
    {
        StatusEffect newEffect = new StatusEffect(effect.statusEffect, effect.durationLeft);
        statusEffect = newEffect;
    }
}

/// <summary>
/// A queued batch of effect copies with a countdown. startingTimeLeft keeps the full wait, and
/// timeLeft holds what remains.
/// </summary>
[System.Serializable]
public class DelayedCombatEffect
{
    public Character characterSource;
    public float startingTimeLeft;
    public float timeLeft;
    public Sprite effectSprite;
    public ItemData itemData;
    public SkillData skillData;
    public List<CombatEffect> combatEffectList = new List<CombatEffect>();
    public List<Character> charTargetList = new List<Character>();
    public int replicationsLeft = 0;

    /// <summary>
    /// Copies each of the skill's effects, leaving out replicationExempt ones on a repeat. The
    /// copies do not take delay or replicationExempt, so each has delay 0. A buff takes precedence
    /// over a status when both are set, and the wait is the skill's replicationDelay.
    /// </summary>
    public DelayedCombatEffect(Character source, SkillData skillData, bool replication)
    {
        this.characterSource = source;
        this.startingTimeLeft = skillData.replicationDelay;
        this.timeLeft = skillData.replicationDelay;

        foreach (CombatEffect effect in skillData.skillEffects)
        {
            if (replication == false || effect.replicationExempt == false)
            {
                CombatEffect copy = new CombatEffect
                {
                    effectType = effect.effectType,
                    effectTargetType = effect.effectTargetType,
                    effectSource = effect.effectSource,
                    baseEffect = effect.baseEffect,
                    baseEffect2 = effect.baseEffect2,
                    element = effect.element,
                    targets = effect.targets,
                    carryOverTargets = effect.carryOverTargets
                };
                if (effect.buff != null)
                {
                    copy.AddBuff(effect.buff);
                }
                else if (effect.statusEffect != null)
                {
                    copy.AddStatus(effect.statusEffect);
                }
                combatEffectList.Add(copy);
            }
        }
        this.effectSprite = skillData.icon;
        this.skillData = skillData;
    }

    /// <summary>
    /// The item version of the same copying, timed by the item's replicationDelay.
    /// </summary>
    public DelayedCombatEffect(Character source, ItemData itemData, bool replication)
    {
        this.characterSource = source;
        this.startingTimeLeft = itemData.replicationDelay;
        this.timeLeft = itemData.replicationDelay;

        foreach (CombatEffect effect in itemData.combatEffects)
        {
            if (replication == false || effect.replicationExempt == false)
            {
                CombatEffect copy = new CombatEffect
                {
                    effectType = effect.effectType,
                    effectTargetType = effect.effectTargetType,
                    effectSource = effect.effectSource,
                    baseEffect = effect.baseEffect,
                    baseEffect2 = effect.baseEffect2,
                    element = effect.element,
                    targets = effect.targets,
                    carryOverTargets = effect.carryOverTargets
                };
                if (effect.buff != null)
                {
                    copy.AddBuff(effect.buff);
                }
                else if (effect.statusEffect != null)
                {
                    copy.AddStatus(effect.statusEffect);
                }
                combatEffectList.Add(copy);
            }
        }
        this.effectSprite = itemData.image;
        this.itemData = itemData;
    }

    /// <summary>
    /// Keeps the given list itself rather than copying it.
    /// </summary>
    public DelayedCombatEffect(float delay, List<CombatEffect> effects, Character sourceChar, Sprite effectSprite)
    {
        this.characterSource = sourceChar;
        this.combatEffectList = effects;
        this.effectSprite = effectSprite;
        this.startingTimeLeft = delay;
        this.timeLeft = delay;
    }
}
