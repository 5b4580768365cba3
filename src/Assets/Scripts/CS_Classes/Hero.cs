/*
 * Tracks a hero's experience and level in each class, plus the hero's single passive ability.
 * GainClassExp multiplies raw experience by building, passive, talent, buff, global and book
 * factors, then calls LevelUpClass when the threshold is reached. LevelUpClass raises the level,
 * applies family talent bonuses, grows the next threshold, teaches skills and shows a popup. Both
 * types keep definition data in a NonSerialized field that GetData fills lazily, so after
 * deserialization it stays null until GetData runs.
 */
using MEC;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using Unity.Services.Core;
using Unity.Services.Authentication;
using System.Diagnostics;
using Unity.Services.CloudSave;
using Unity.Services.CloudSave.Models.Data.Player;
using System.Runtime.CompilerServices;
using Unity.Services.CloudSave.Models;

[Serializable]
public class HeroClass
{
    public int id;
    public int level;
    public double exp;
    public double expLast;
    public double expNext;

    [NonSerialized]
    public ClassData data;

    /// <summary>
    /// A new class starts at level 0, and its first threshold comes from class data, so GetData
    /// must run before expNext is set.
    /// </summary>
    public HeroClass(int id)
    {
        this.id = id;
        level = 0;
        exp = 0;
        expLast = 0;
        GetData();
        expNext = data.firstlevelXPneeded;
    }

    /// <summary>
    /// Leaves every field at its default with data unloaded, so callers need GetData rather than
    /// reading data directly.
    /// </summary>
    public HeroClass()
    {

    }

    /// <summary>
    /// Floors the remainder at 1 so callers never get zero or a negative amount; with expNext 100
    /// and exp 100.5 it returns 1.
    /// </summary>
    public double ExpUntilNextLevel()
    {
        double max = expNext - exp;

        if (max < 1)
            return 1;

        return max;
    }

    public void GainClassExp(double _exp, Hero hero, GameManager GM)
    {

        // At or above the cap, experience is ignored entirely.
        int maxLevel = GM.heroMgr.classManager.GetMaxClassLevel();
        if (level >= maxLevel)
            return;

        if (GM.player.GetFeature(Feature.fortress).unlocked)
        {
            // Building 65's upgrade 2 counts only from level 1, and its effectAmount is then used
            // as a multiplier.
            BuildingUpgrade bUG = GM.player.fortress.GetBuilding(65).GetBuildingUpgrade(2);
            if (bUG.level >= 1)
            {
                _exp = _exp * bUG.effectAmount;
            }
        }

        // The passive value is a fraction added to 1, so a value of 0.1 gives 1.1 times the
        // experience.
        if (hero.passiveAbility.passiveType == HeroPassiveType.moreClassXP)
            _exp *= 1 + hero.passiveAbility.value;

        // Every factor multiplies the gain, so any factor of zero cancels it.
        _exp *= hero.GetPropertyValue(GlobalModTypes.xpClass) * hero.GetTalent(1060).calculatedValue * hero.GetBuffValue(GlobalModTypes.xpClass) * GM.player.GetGlobalHeroBuffValue(GlobalModTypes.xpHero) * GM.GetGlobalModValue(GlobalModTypes.xpClass, false, ModType.mult) * GM.player.library.GetBookBonus(528, GM, hero);

        exp += _exp;

        // At most one level is gained per call, even if exp passes several thresholds; the surplus
        // is kept for later gains.
        if (exp >= expNext)
            LevelUpClass(hero, GM);

        // On reaching the cap, exp is set back to the threshold just crossed, which drops any
        // surplus.
        if (level == maxLevel)
        {
            exp = expLast;
        }
            
    }

    public void LevelUpClass(Hero hero, GameManager GM)
    {

        // The plot-progress check makes the skills unlock and plot box 25 happen only on the first
        // class level-up the player earns.
        if (!GM.player.GetPlotProgress(25).unlocked)
        {
            GM.GeneratePlotBox(25, true, false, true);
            GM.player.Unlock(Unlocks.skills);
            GM.skillMgr.SetupOnStartup();
        }

        StringBuilder sb = new StringBuilder();

        // The level goes up before the family bonuses, the threshold growth and the skill checks,
        // so they all see the new level.
        level++;

        foreach(ClassFamily family in GetData().family)
        {
            switch (family)
            {
                case ClassFamily.Brawler:
                    hero.GetTalent(TalentTree.familyBrawler).GetTalentBonus(hero);
                    break;
                case ClassFamily.Engineer:
                    hero.GetTalent(TalentTree.familyEngineer).GetTalentBonus(hero);
                    break;
                case ClassFamily.Rogue:
                    hero.GetTalent(TalentTree.familyRogue).GetTalentBonus(hero);
                    break;
                case ClassFamily.Magus:
                    hero.GetTalent(TalentTree.familyMagus).GetTalentBonus(hero);
                    break;
            }
        }

        sb.Append(hero.name).Append(" is now a level ").Append(level).Append(" ").Append(hero.currentClassData.className).AppendLine("!");

        expLast = expNext;
        // The threshold grows geometrically: 100 with perLevelXPMult 1.5 on a rare hero (1.02)
        // becomes 153. The multiplier comes from hero.currentClassData, not from this object's
        // data.
        expNext *= (hero.currentClassData.perLevelXPMult * GetHeroRarityClassExpMult(hero.heroRarity));

        // Class 0 reaching level 3 unlocks classes 1 through 4 for the hero.
        if(id == 0 && level == 3)
        {
            GM.player.Unlock(Unlocks.classes);
            for (int i = 1; i < 5; i++)
            {
                hero.UnlockClass(i, GM);
            }
            if (!GM.player.GetPlotProgress(34).unlocked)
                GM.GeneratePlotBox(34, false, false, true);
        }

        // Collects every skill of this class at or below the new level; only those for which
        // LearnSkill returns true are reported, and tier 1 skills among them become the default.
        List<SkillData> skillsThatUnlock = GM.combat.skillData.Where(x => x.classID == id).Where(y => y.unlockClassLevel <= level).ToArray().ToList();

        foreach (SkillData skillD in skillsThatUnlock)
        {
            if (hero.LearnSkill(skillD))
            {
                sb.Append("The skill <smallcaps>").Append(skillD.skillName).Append("</smallcaps> was unlocked");
                if(skillD.tier == 1)
                {
                    Skill newSkill = hero.GetSkill(skillD.id);
                    hero.SetDefaultSkill(GM, newSkill);
                    sb.Append(" and auto equipped in the default class skill slot");
                }
                sb.Append("!");
            }
        }

        GM.PopUpBox("Class Level Gained", sb.ToString(), 2, Feature.none, "", UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Classes/" + id));

        // Talent points and stats are recalculated after the level and skills change.
        hero.CalcTalentPoints(GM);
        hero.UpdateModifiedStats(GM);
        GM.cheevMgr.CheckCheevProgress(Cheevo.acquire, 0);
    }

    /// <summary>
    /// Fetches from ClassDB once, then returns the cached value.
    /// </summary>
    public ClassData GetData()
    {
        if (data == null)
            data = ClassDB.GetClass(id);
        return data;
    }

    /// <summary>
    /// Rarities not listed fall through to a neutral multiplier of 1.
    /// </summary>
    public double GetHeroRarityClassExpMult(Rarity rarity)
    {

        switch (rarity)
        {
            case Rarity.crappy:
                return 0.99;
            case Rarity.common:
                return 1;
            case Rarity.uncommon:
                return 1.01;
            case Rarity.rare:
                return 1.02;
            case Rarity.uber:
                return 1.04;
            case Rarity.epic:
                return 1.06;
            case Rarity.legendary:
                return 1.08;
            case Rarity.mythic:
                return 1.1;
            case Rarity.divine:
                return 1.12;
            case Rarity.awesome:
                return 1.15;
        }

        return 1;
    }

    /// <summary>
    /// Find returns null if the hero does not have the class's default skill.
    /// </summary>
    public Skill ReturnDefaultSkill(Hero hero, GameManager GM)
    {
        SkillData sData = GM.skillDB.GetDefaultClassSkill(this.id);
        return hero.skills.Find(x => x.id == sData.id);
    }

    /// <summary>
    /// Sets level 1 directly and leaves the experience thresholds unchanged.
    /// </summary>
    public void Unlock()
    {
        level = 1;
    }
}

[Serializable]
public class HeroPassive
{
    public HeroPassiveType passiveType;
    public double value;
    public int timesUpgraded;

    [NonSerialized]
    public HeroPassiveData data;

    /// <summary>
    /// Value is used as a chance: 0.25 triggers when the roll is below 0.25.
    /// </summary>
    public bool CheckTrigger(HeroPassiveType type)
    {
        if (type != passiveType)
            return false;

        if (CustomFunctions.GetRandomNumber(0, 1) < value)
            return true;

        return false;
    }

    public void GenerateNewPassive(Rarity rarity, GameManager GM)
    {
        List<HeroPassiveType> possible = HeroPassiveData.GeneratePossiblePassivesList(rarity);

        // Random.Range with ints excludes the upper bound, so the index stays within the list.
        int rand = UnityEngine.Random.Range(0, possible.Count);

        passiveType = possible[rand];
        GetData();
        double smallest = data.GetLowestPossibleValue(rarity);
        double largest = data.GetHighestPossibleValue(rarity);

        // The rolled value lies in the rarity's range between its lowest and highest possible
        // values.
        value = CustomFunctions.GetRandomNumberNonScum(GM, smallest, largest);
    }

    public string GenerateTooltipDisplayString()
    {
        GetData();

        // The description's ** placeholder receives the formatted value; for example, percent
        // 0.125 shows as 12.5%.
        string returnValue = "<smallcaps><size=18><b>" + data.name + "</smallcaps></size></b>\n" + data.desc;

        string valueDisplay;
        switch (data.upgradeDisplayType)
        {
            case UpgradeDisplayType.flat:
                valueDisplay = value.ToString("n0");
                break;
            case UpgradeDisplayType.percent:
                valueDisplay = (value * 100).ToString("n1") + "%";
                break;
            case UpgradeDisplayType.xMultiplier:
                valueDisplay = value.ToString("n2") + "x";
                break;
            default:
                valueDisplay = "Turds!";
                break;
        }

        return returnValue.Replace("**", valueDisplay);
    }

    public HeroPassiveData GetData()
    {
        if (data != null)
            return data;

        data = HeroPassiveData.GetHeroPassiveData(passiveType);

        return data;
    }

    /// <summary>
    /// Unlike GetData, this reloads the data even when it is cached, so it reflects the current
    /// passiveType.
    /// </summary>
    public HeroPassiveData RefreshData()
    {
        data = HeroPassiveData.GetHeroPassiveData(passiveType);

        return data;
    }

    /// <summary>
    /// Increases are linear and capped: 0.1 plus 3 × 0.01 gives 0.13 unless the rarity's maximum is
    /// lower. timesUpgraded still counts upgrades lost to the cap.
    /// </summary>
    public void UpgradeViaPrestige(int numTimes, Rarity rarity)
    {
        GetData();

        timesUpgraded += numTimes;

        double valueIncreasePerLevel = data.GetPerLevelPassiveIncrease(rarity);

        UnityEngine.Debug.Log("We're going to upgrade the passive " + numTimes + " times with a " + valueIncreasePerLevel + " per level increase - it starts at value: " + value);

        value += valueIncreasePerLevel * numTimes;

        if (value > data.GetHighestPossibleValue(rarity))
            value = data.GetHighestPossibleValue(rarity);

        UnityEngine.Debug.Log("And ends at value: " + value);
    }
}
