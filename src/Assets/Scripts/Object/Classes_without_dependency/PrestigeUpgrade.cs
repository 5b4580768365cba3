/*
 * Stores one prestige upgrade's type and level and turns them into a numeric bonus. GetValue adds
 * addlLevels to the stored level, so callers can preview a higher level without changing the
 * upgrade, and then scales the sum by a rate chosen per type. Some types yield a plain amount that
 * starts at zero, others a multiplier that starts at 1, and speedRez a reciprocal that shrinks as
 * levels grow.
 */
using System;

[Serializable]
public class PrestigeUpgrade
{
    public PrestigeUpgradeType upgrade;
    public int level;

    // Initializes an instance of the <see cref="PrestigeUpgrade"/> class.
    public PrestigeUpgrade()
    {
    }

    // Returns the value of this stat
    public double GetValue(int addlLevels = 0)
    {
        // Every branch uses level + addlLevels, so passing 1 gives the next level's value; for
        // example, damage at level 4 with addlLevels 1 returns 5 * 0.40 = 2.0.
        switch (upgrade)
        {
            // % value only stats
            case PrestigeUpgradeType.damage:
            case PrestigeUpgradeType.maxHP:
            {
                return (level + addlLevels) * .40;
            }
            case PrestigeUpgradeType.block:
            case PrestigeUpgradeType.strength:
            case PrestigeUpgradeType.toughness:
            case PrestigeUpgradeType.intelligence:
            case PrestigeUpgradeType.spirit:
            case PrestigeUpgradeType.aptitude:
            case PrestigeUpgradeType.perception:
            case PrestigeUpgradeType.agility:
            case PrestigeUpgradeType.mulletude:
            case PrestigeUpgradeType.luck:
            {
                return (level + addlLevels) * .20;
            }
            case PrestigeUpgradeType.damageRegular:
            case PrestigeUpgradeType.damageSkill:
            case PrestigeUpgradeType.damagePhysical:
            case PrestigeUpgradeType.damageMagical:
            case PrestigeUpgradeType.damagePsionic:
            case PrestigeUpgradeType.damageAOE:
            case PrestigeUpgradeType.damageBoss:
            {
                // Multipliers start at exactly 1 with no levels: level 6 gives 1 + 6 * 0.05 = 1.3.
                return 1f + (level + addlLevels) * .05;
            }
            case PrestigeUpgradeType.defendRegular:
            case PrestigeUpgradeType.defendSkill:
            case PrestigeUpgradeType.defendPhysical:
            case PrestigeUpgradeType.defendMagical:
            case PrestigeUpgradeType.defendPsionic:
            case PrestigeUpgradeType.defendCrit:
            case PrestigeUpgradeType.defendSplash:
            case PrestigeUpgradeType.defendAOE:
            case PrestigeUpgradeType.defendBoss:
            {
                return 1f + (level + addlLevels) * .05;
            }
            case PrestigeUpgradeType.chanceCrit:
            case PrestigeUpgradeType.chanceDodge:
            case PrestigeUpgradeType.chanceCanx:
            {
                // These chances grow slowly: level 10 gives 10 * 0.005 = 0.05.
                return (level + addlLevels) * .005;
            }
            case PrestigeUpgradeType.damageSplash:
            {
                return (level + addlLevels) * .02;
            }
            case PrestigeUpgradeType.damageCrit:
            {
                return (level + addlLevels) * .05;
            }
            case PrestigeUpgradeType.chanceSplash:
            case PrestigeUpgradeType.chanceDeflect:
            case PrestigeUpgradeType.speedHealing:
            {
                return (1f + (level + addlLevels) * .05);
            }
            case PrestigeUpgradeType.speedRez:
            {
                // Unlike the other multipliers, this value falls as levels rise and never reaches
                // zero: level 20 gives 1 / (1 + 0.3) ≈ 0.769, and level 0 gives exactly 1.
                return 1f / (1f + (level + addlLevels) * .015);
            }
            case PrestigeUpgradeType.talentPoints:
            {
                // The integer product is widened to double, so level 3 returns 30.
                return (level + addlLevels) * 10;
            }
            case PrestigeUpgradeType.startXp:
            {
                return (level + addlLevels) * .5;
            }
            case PrestigeUpgradeType.air: 
            case PrestigeUpgradeType.awesome:
            case PrestigeUpgradeType.earth:
            case PrestigeUpgradeType.fire:
            case PrestigeUpgradeType.holy:
            case PrestigeUpgradeType.lightning:
            case PrestigeUpgradeType.pizza:
            case PrestigeUpgradeType.stupid:
            case PrestigeUpgradeType.@void:
            case PrestigeUpgradeType.water:
            {
                return (level + addlLevels) * .01;
            }
            // Any type without a case above yields 0, whatever its level.
            default: return 0;
        }
    }
}
