/*
 * Static definition of a skill, read by Skill for exp requirements, cooldown, windup and recovery
 * timing, plus unlock thresholds, damage typing, icon, replication values and the combat effects
 * it applies.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillData
{
    public int id;
    public int classID = 9999;
    public string skillName;
    public string description;
    public double firstLevelExpNeeded;
    /// <summary>
    /// Base cooldown in seconds, before Skill.SetCooldown scales it.
    /// </summary>
    public float cooldown;
    public float baseWindUpDelay;
    public float afterSkillDelayMult;
    public int tier;
    public int unlockClassLevel = 0;
    public int unlockOverallLevel = -1;
    public Activities unlockOtherType;
    public int unlockOtherLevel = -1;
    public DamageType damageType = DamageType.physical;
    public Element element;
    public Stats effectiveStat = Stats.aptitude;
    public Stats defenseStat;
    public SkillType skillType = SkillType.technique;
    public Sprite icon;
    public float replicationDelay;
    public float replicateChance;
    public int autoReplications;

    public List<CombatEffect> skillEffects = new List<CombatEffect>();


    public SkillData(int id)
    {
        this.id = id;
    }

    public SkillData()
    {
    }
}
