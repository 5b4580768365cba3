/*
 * Runs a character's chosen combat skill: it looks up the skill data, starts the cast visuals and
 * usage tracking on a real cast, and applies each effect either immediately or through a queued
 * delayed effect. It then handles replications, which are repeat casts of the same skill.
 * Immediate auto-replications recurse into UseCombatSkill with the replication flag set. Delayed
 * or chance-based repeats are queued through GM.combat as DelayedCombatEffect objects. The shared
 * target list on GM.combat.combatEffects is cleared before and after, and at the end the battle
 * timer, cooldown, pending skill and status are reset.
 */
using UnityEngine;

using static CustomFunctions;

public class ExecuteSkills : MonoBehaviour
{
    public GameManager GM;

    /// <summary>
    /// replicatedSkill, when given, overrides character.pendingSkill, so the recursive repeat calls
    /// keep working on the same Skill instance and its replicationsLeft counter.
    /// </summary>
    public void UseCombatSkill(Character character, bool replication = false, Skill replicatedSkill = null)
    {
        Skill usedSkill = character.pendingSkill;

        if (replicatedSkill != null)
        {
            usedSkill = replicatedSkill;
        }

        // A skill id with no data ends the call before anything changes, so pendingSkill and
        // status are left as they were.
        SkillData skillData = GM.combat.GetSkillData(usedSkill.id);

        if (skillData == null)
        {
            return;
        }

        if (replication == false)
        {
            // The counter is reloaded only on the original cast, and the repeats below spend it.
            usedSkill.replicationsLeft = skillData.autoReplications;
            character.GetBattleSlot(GM.exploreUI).CastSkill(skillData);
            // Null tells ExececuteCombatEffect to build a fresh target list for the first effect
            // of this skill.
            GM.combat.combatEffects.charTargetList = null;

            if (character.type == CombatantType.Hero)
            {
                Hero hero = character.ConvertToHero();
                hero.GainRelicCharge(RelicChargeMode.skillUse, 1, GM);
                hero.metrics.UpdateMetric(MetricType.skillUsed, 1);
                GM.player.metrics.UpdateMetric(MetricType.skillUsed, 1);
                GM.adventureMgr.activeEvent.battle.skillsUsed++;
            }
        }

        foreach (CombatEffect effect in skillData.skillEffects)
        {
            // Stops applying effects as soon as there is no active event.
            if (GM.adventureMgr.activeEvent == null)
            {
                break;
            }

            // Effects flagged replicationExempt run only on the original cast, never on a repeat.
            if (!(effect.replicationExempt && replication))
            {
                effect.effectSource = EffectSource.skill;
                if (effect.delay > 0)
                {
                    DelayedCombatEffect delayedEffect = new DelayedCombatEffect(character, skillData, replication);
                    GM.combat.InstantiateDelayedEffect(delayedEffect);
                }
                else
                {
                    // The target list built by this call stays in charTargetList for the next
                    // effect, unless the effect clears it.
                    GM.combat.combatEffects.ExececuteCombatEffect(character, effect, null, skillData);
                }

                if (effect.carryOverTargets == false)
                {
                    GM.combat.combatEffects.charTargetList = null;
                }
            }
        }

        // With no replication delay, all auto-replications run at once as recursive calls, and
        // their replication flag stops them from recursing again. For example, autoReplications 2
        // gives the original cast plus two immediate repeats.
        if (skillData.autoReplications > 0 && skillData.replicationDelay == 0 && replication == false)
        {
            for (int replicationCount = 0; replicationCount < skillData.autoReplications; replicationCount++)
            {
                UseCombatSkill(character, true, usedSkill);
            }
        }

        bool replicateSkill = false;

        // Drawn on every call, repeats included, so a repeat can itself queue another repeat by
        // chance.
        double replicateCheck = GetRandomNumber(0, 1);

        //check for replication
        if (usedSkill.replicationsLeft > 0 && skillData.replicationDelay > 0)
        {
            replicateSkill = true;
        }
        else if (replicateCheck < skillData.replicateChance)
        {
            replicateSkill = true;
        }

        if (replicateSkill)
        {
            // Each queued repeat spends one from the counter that was reloaded on the original
            // cast.
            usedSkill.replicationsLeft--;
            DelayedCombatEffect delayEffect = new DelayedCombatEffect(character, skillData, true);
            GM.combat.InstantiateDelayedEffect(delayEffect);
        }

        if (character.type == CombatantType.Hero)
        {
            if (usedSkill.id == 18) //tone death spends mullets
            {
                Resource mull = GM.player.GetResource(ResourceType.mullets);
                double howMuchToSpend;
                // The cost is tiered. 10 or fewer mullets are all spent, 500 spends 5, 50000
                // spends 50 and 2000000 spends 200.
                if (mull.amount <= 10)
                {
                    howMuchToSpend = mull.amount;
                }
                else if (mull.amount <= 1000) //1% of mulletbux
                {
                    howMuchToSpend = mull.amount * 0.01;
                }
                else if (mull.amount <= 100000) //0.1% of mulletbux
                {
                    howMuchToSpend = mull.amount * 0.001;
                }
                else //0.01% of mulletbux
                {
                    howMuchToSpend = mull.amount * 0.0001;
                }

                GM.player.SpendResource(ResourceType.mullets, howMuchToSpend);
            }

            // Skill experience and research progress are granted once per real cast, not per
            // repeat.
            if (replication == false)
            {            
                if (usedSkill.GainExp(GM, character.ConvertToHero(), 1))
                {
                    GM.PopUpBox("Skill Level Gained", character.name + "'s skill, " + skillData.skillName + ", is now level " + usedSkill.level + ".", 1, Feature.none, "", skillData.icon);
                    character.ConvertToHero().CalcTalentPoints(GM);
                }

                // When talent 8000 is at level 1 or more, one random active research team advances
                // by its calculated value. If no team is found, nothing advances.
                Talent clone = character.ConvertToHero().GetTalent(8000);

                if (clone.level > 0)
                {
                    ResearchTeam teamington = GM.researchMgr.GetRandomCurrentResearchTeam();

                    if (teamington != null)
                    {
                        teamington.AdvanceResearch((float)clone.calculatedValue);
                    }
                }
            }
        }

        GM.combat.combatEffects.charTargetList = null; //reset targets
        // The next turn waits battleTimer scaled by the skill's after-skill delay multiplier.
        // Recursive repeats also run these final lines.
        character.curBattleTimer = character.battleTimer * usedSkill.GetAfterSkillDelay(skillData, GM, character);
        usedSkill.SetCooldown(skillData, GM, character);
        character.pendingSkill = null;
        character.status = CombatStatus.waitingForTurn;
    }
}
