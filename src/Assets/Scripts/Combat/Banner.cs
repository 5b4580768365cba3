/*
 * Creates a combat banner that grants the player one random global-mod buff. The pool of possible
 * bonuses widens with the summoner's skill level. The banner rolls the bonus size and its
 * duration, names itself after the bonus, and adds the buff as soon as it is built. DecrementTimer
 * and ResetDuration only move durationRemaining, and the buff receives the duration held at
 * construction.
 */
using UnityEngine;
using System.Collections.Generic;

public class Banner : Character
{
    public int level;
    public GlobalModTypes bonusType;
    public double bonusAmount;
    public float durationMax;
    public float durationRemaining;

    public Banner()
    {

    }

    public Banner(Hero summoner, GameManager GM, double bonus)
    {
        // banner takes the id of the summoner so upgrades are stored
        id = summoner.id;

        type = CombatantType.Banner;
        // Skill 61's level plus one selects the bonus pool, and GenerateBuff then overwrites level
        // with a fixed value for the chosen bonus type.
        level = summoner.GetSkill(61).level + 1;
        GenerateBuff(GM, level, summoner, bonus);
    }

    public void DecrementTimer(float amount)
    {
        // There is no lower bound, so durationRemaining can drop below zero.
        durationRemaining -= amount;
    }

    public void GenerateBuff(GameManager GM, int skill_level, Hero summoner, double bonus)
    {
        // Both defend types appear twice. At skill level 2 they split the pick evenly; at level 10
        // the pool holds twelve entries, so each defend type has 2 in 12 and each extra type has 1
        // in 12.
        List<GlobalModTypes> globalMods = new()
        {
            GlobalModTypes.defendRegular,
            GlobalModTypes.defendRegular,
            GlobalModTypes.defendSkill,
            GlobalModTypes.defendSkill
        };

        if (skill_level >= 3)
        {
            globalMods.Add(GlobalModTypes.damageRegular);
        }

        if (skill_level >= 4)
        {
            globalMods.Add(GlobalModTypes.damageSkill);
        }

        if (skill_level >= 5)
        {
            globalMods.Add(GlobalModTypes.speedHealing);
        }

        if (skill_level >= 6)
        {
            globalMods.Add(GlobalModTypes.skillCooldown);
        }

        if (skill_level >= 7)
        {
            globalMods.Add(GlobalModTypes.combatRewards);
        }

        if (skill_level >= 8)
        {
            globalMods.Add(GlobalModTypes.chanceCrit);
        }

        if (skill_level >= 9)
        {
            globalMods.Add(GlobalModTypes.itemEffectiveness);
        }

        if (skill_level >= 10)
        {
            globalMods.Add(GlobalModTypes.dropChanceAll);
        }

        bonusType = CustomFunctions.GetRandomItemInList(globalMods);

        // This must follow the pick because the name is looked up from bonusType.
        name = GetBannerDesc();

        double talentBonus = summoner.GetTalent(1054).calculatedValue;

        // Each type rolls a percentage between a floor and a ceiling that rises with skill level,
        // then scales it by talent 1054. For defendRegular at skill level 5 the range is 6 to 14 +
        // 5 / 1.1 ≈ 18.5. The level assigned per type does not follow unlock order: combatRewards
        // unlocks at 7 but gets 8.
        switch (bonusType)
        {
            case GlobalModTypes.defendRegular:
                bonusAmount = CustomFunctions.GetRandomNumber(6, 14 + skill_level / 1.1) * talentBonus;
                level = 1;
                break;
            case GlobalModTypes.defendSkill:
                bonusAmount = CustomFunctions.GetRandomNumber(6, 13 + skill_level / 1.2) * talentBonus;
                level = 2;
                break;
            case GlobalModTypes.damageRegular:
                bonusAmount = CustomFunctions.GetRandomNumber(5, 10 + skill_level / 1.42) * talentBonus;
                level = 3;
                break;
            case GlobalModTypes.damageSkill:
                bonusAmount = CustomFunctions.GetRandomNumber(5, 10 + skill_level / 1.33) * talentBonus;
                level = 4;
                break;
            case GlobalModTypes.combatRewards:
                bonusAmount = CustomFunctions.GetRandomNumber(8, 16 + skill_level / 1.25) * talentBonus;
                level = 8;
                break;
            case GlobalModTypes.chanceCrit:
                bonusAmount = CustomFunctions.GetRandomNumber(10, 25 + skill_level / 1.15) * talentBonus;
                level = 10;
                break;
            case GlobalModTypes.speedHealing:
                bonusAmount = CustomFunctions.GetRandomNumber(10, 25 + skill_level / 1.15) * talentBonus;
                level = 5;
                break;
            case GlobalModTypes.itemEffectiveness:
                bonusAmount = CustomFunctions.GetRandomNumber(7, 14 + skill_level / 1.3) * talentBonus;
                level = 7;
                break;
            case GlobalModTypes.skillCooldown:
                bonusAmount = CustomFunctions.GetRandomNumber(5, 11 + skill_level / 1.4) * talentBonus;
                level = 6;
                break;
            case GlobalModTypes.dropChanceAll:
                bonusAmount = CustomFunctions.GetRandomNumber(8, 16 + skill_level / 1.33) * talentBonus;
                level = 9;
                break;
        }

        bonusAmount *= bonus;
        // Converts the percentage into a multiplier. A roll of 10 with talent and bonus at 1
        // becomes 1 + 10 / 100 = 1.10, which suits the xMultiplier display.
        bonusAmount = 1 + (bonusAmount / 100);

        // At skill level 5 the duration is drawn between 75 and 120 + 15 = 135, then scaled by the
        // same talent value.
        durationMax = (float)CustomFunctions.GetRandomNumber(75, 120 + skill_level * 3) * (float)talentBonus;

        // This must run before the buff is built, because the buff takes durationRemaining as its
        // duration.
        ResetDuration();

        Buff newBuff = new(bonusType, bonusAmount, durationRemaining, 0, EffectSource.combatHelper, UpgradeDisplayType.xMultiplier);
        GM.player.AddBuff(newBuff, true, GM);
    }

    public string GetBannerDesc()
    {
        string bannerName;
        switch (bonusType)
        {
            case GlobalModTypes.defendRegular:
                bannerName = "Battle Standard of the Oaken Shield";
                break;
            case GlobalModTypes.defendSkill:
                bannerName = "Battle Standard of the Spirit Lattice";
                break;
            case GlobalModTypes.damageRegular:
                bannerName = "Battle Standard of the Unsheathed Sword";
                break;
            case GlobalModTypes.damageSkill:
                bannerName = "Battle Standard of the Barbed Staff";
                break;
            case GlobalModTypes.combatRewards:
                bannerName = "Battle Standard of the Loot Star";
                break;
            case GlobalModTypes.chanceCrit:
                bannerName = "Battle Standard of the Heavy Axe";
                break;
            case GlobalModTypes.speedHealing:
                bannerName = "Battle Standard of the Verdant Tree";
                break;
            case GlobalModTypes.itemEffectiveness:
                bannerName = "Battle Standard of the Stuffed Pouch";
                break;
            case GlobalModTypes.skillCooldown:
                bannerName = "Battle Standard of the Chilly Octopus";
                break;
            case GlobalModTypes.dropChanceAll:
                bannerName = "Battle Standard of the Bleeting Stag";
                break;
            default:
                bannerName = "";
                break;
        }

        return bannerName;

    }

    public void ResetDuration()
    {
        durationRemaining = durationMax;
    }
}
