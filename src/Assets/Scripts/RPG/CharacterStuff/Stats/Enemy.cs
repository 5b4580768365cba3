/*
 * Builds a combat enemy by multiplying the map's base enemy stat by the multipliers in EnemyData.
 * It then adds the enemy's skills and properties, and scales the result by difficulty. Rewards are
 * computed after that scaling, so a harder enemy also pays more.
 */
using System;
using System.Collections.Generic;

public class Enemy : Character
{
    public EnemyData enemyData;
    public double baseStatValue;
    public double expValue;
    public double mulletsValue;
    [NonSerialized] public bool targeted;
    [NonSerialized] public bool aoe;
    [NonSerialized] public bool buffer;

    public Enemy() { }

    public Enemy(EnemyData data, MapData map, double difficulty, EnemyType enemyType, GameManager GM) : base(CombatantType.Enemy)
    {
        enemyData = data;
        id = data.id;
        enemyID = data.id;
        name = data.name;
        this.enemyType = enemyType;
        status = CombatStatus.waitingForTurn;
        damageType = data.damageType;
        // Magical damage attacks with intelligence, psionic damage with mulletude, and anything
        // else with strength.
        attackStat = damageType == DamageType.magical ? Stats.intelligence : damageType == DamageType.psionic ? Stats.mulletude : Stats.strength;
        attackElement = Element.none;

        baseStatValue = map.baseEnemyStats;
        // Example: a base of 10 and a maxHPmult of 1.5 give 10 × 4 × 1.5 = 60 max HP, and an
        // atkMult of 2 gives 20 strength.
        double s = baseStatValue;
        stats = new List<Stat>
        {
            new Stat(Stats.maxHP, s * 4 * data.maxHPmult),
            new Stat(Stats.strength, s * data.atkMult),
            new Stat(Stats.toughness, s * data.defMult),
            new Stat(Stats.spirit, s * data.sptMult),
            new Stat(Stats.intelligence, s * data.intMult),
            new Stat(Stats.agility, s * data.agiMult),
            new Stat(Stats.aptitude, s * data.aptMult),
            new Stat(Stats.luck, s * data.lukMult),
            new Stat(Stats.mulletude, s * data.mulMult),
            new Stat(Stats.perception, s * data.perMult)
        };
        damage = (float)(map.baseDamage * data.damage);
        block = (float)(map.baseBlock * data.block);

        propertyPool = new List<SpecialProperty>(data.specialProperties);
        // The map's default properties are added after the enemy's own. A map with none leaves the
        // pool as copied from the data.
        if (map.defaultEnemyProperties != null) propertyPool.AddRange(map.defaultEnemyProperties);

        foreach (int skillId in data.skillId)
        {
            SkillData skillData = GM.combat.GetSkillData(skillId);
            // Skill IDs with no data are skipped rather than added as empty skills.
            if (skillData == null) continue;
            equippedSkills.Add(new Skill(skillData));
            foreach (CombatEffect effect in skillData.skillEffects)
            {
                // A skill effect hitting more than 6 targets marks the enemy as AoE, and any buff
                // effect marks it as a buffer. One such effect on any skill is enough.
                if (effect.targets > 6) aoe = true;
                if (effect.effectType == CombatEffectType.buff) buffer = true;
            }
        }

        CalcResistances(data);
        // Runs before the reward lines, so the rewards use the boosted baseStatValue. Example: a
        // base of 10 and a difficulty of 2 give a baseStatValue of 20. With reward multipliers of
        // 1, that yields 40 exp and 20 mullets.
        BoostDifficulty(difficulty);
        expValue = baseStatValue * 2 * data.baseExpReward;
        mulletsValue = baseStatValue * data.baseMulletsReward;
    }

    //scales the enemy's stats, hit points, damage and block
    public void BoostDifficulty(double mult)
    {
        baseStatValue *= mult;
        damage *= (float)mult;
        block *= (float)mult;
        foreach (Stat stat in stats)
        {
            // Base, calculated and remaining amounts are all multiplied alike, so the remaining
            // share of each stat stays the same after the boost.
            stat.baseValue *= mult;
            stat.calculatedValue *= mult;
            stat.amountLeft *= mult;
        }
    }
}
