/*
 * Holds one class's tuning data: stat multipliers, XP curve numbers, item and skill cooldown
 * multipliers, element modifiers and an ordered list of passives. It turns that data into numbers
 * and display text. GetModValue grows each stat multiplier linearly with class level. Passive
 * queries come in through ClassData with an index into passives, and an index past the end gives a
 * neutral result. Otherwise ClassPassive computes the level-scaled value from its own base and
 * per-level numbers. GetSkillAlignment is a static lookup that maps a pair of class ids to one
 * SkillAlignment category.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

//Contains data for what's needed for a particular class
//has to be serialized
public class ClassData
{
    /// <summary>
    /// Class id; IsSummoner compares it directly against fixed ids, so renumbering a class changes
    /// that answer.
    /// </summary>
    public int id;
    public string className;
    /// <summary>
    /// HasFamily iterates this array without a null check, so it must be assigned before HasFamily
    /// is called.
    /// </summary>
    public ClassFamily[] family;
    public string hint;
    public string description;
    public int tier;
    /// <summary>
    /// Indexed by position, called "which" elsewhere; GetPassiveBonus, GetPassiveChance and
    /// PassiveProc treat any index at or past Count as an absent passive.
    /// </summary>
    public List<ClassPassive> passives = new List<ClassPassive>();
    public double firstlevelXPneeded;
    public double perLevelXPMult;
    /// <summary>
    /// Added once per class level to every stat multiplier in GetModValue. Example: strMod 1.2 and
    /// an increase of 0.05 give 1.2 + 4 × 0.05 = 1.4 at level 4.
    /// </summary>
    public double perLevelModIncrease;
    public Stats damageStat;
    /// <summary>
    /// FormatItemCooldownMod reads this against a 90 second base, so 1.0 means 90 s and 0.5 means
    /// 45 s.
    /// </summary>
    public float itemCooldownMod = 1.0f; //100% of base
    /// <summary>
    /// Must keep at least six entries: FormatSkillCooldownMod reads indices 0 through 5 and would
    /// throw on a shorter list.
    /// </summary>
    public List<float> skillCooldownMod = new List<float>() { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f }; //order for this list is native, 100% aligned, 75% aligned, 50% aligned, adjacent, 50% opposed, opposed, respectively
    public float perLevelDamageInc = 1.0f; //base upgrade multiplier on damage
    public float perLevelBlockInc = 1.0f; //base upgrade multiplier on block

    //stat modifiers for that class

    public float dmgMod = 1.0f;
    public float blkMod = 1.0f;
    public double hpMod = 1;
    public double strMod = 1;
    public double tghMod = 1;
    public double sprtMod = 1;
    public double intelMod = 1;
    public double agiMod = 1;
    public double perMod = 1;
    public double luckMod = 1;
    public double aptMod = 1;
    public double mulMod = 1;
    /// <summary>
    /// Filled through AddElementMod, one ElementalProperty per call; adding the same element twice
    /// keeps both entries.
    /// </summary>
    public List<ElementalProperty> elementMods = new List<ElementalProperty>();

    public ClassData(int id)
    {
        this.id = id;
    }

    /// <summary>
    /// Private parameterless constructor; it leaves id at 0, while the field initializers above
    /// still supply the default multipliers and lists.
    /// </summary>
    ClassData()
    {
        
    }

    public void AddElementMod(Element element, float value)
    {
        elementMods.Add(new ElementalProperty(element, value));
    }

    /// <summary>
    /// Builds two lines of text. The first is the base interval, itemCooldownMod × 90 seconds. The
    /// second is that interval divided by the global heroItemCooldown multiplier from GameManager.
    /// Example: mod 0.8 gives 72.0 s base, and a global multiplier of 1.5 gives 48.0 s.
    /// </summary>
    public static string FormatItemCooldownMod(GameManager GM, float itemCooldownMod)
    {
        string outString = "";

        //set base item cooldown
        float oValue = itemCooldownMod * 90f;
        outString += "This class can use an item every " + oValue.ToString("n1") + " seconds (base)\n";

        //current item cooldown
        oValue = oValue/ (float)GM.GetGlobalModValue(GlobalModTypes.heroItemCooldown, false, ModType.mult);
        outString += "With current bonuses: " + oValue.ToString("n1") + " seconds\n";

        return outString;
    }

    /// <summary>
    /// Emits one line per slot in fixed index order 0 to 5, each shown to two decimals, so the list
    /// order decides which label each value gets.
    /// </summary>
    public static string FormatSkillCooldownMod(List<float> skillCooldownMod)
    {
        string outString = "Skill Cooldown Modifiers:\n";

        //native cooldown
        outString += skillCooldownMod[0].ToString("n2") + "x Native Skill Cooldown\n";

        //aligned cooldown
        outString += skillCooldownMod[1].ToString("n2") + "x Aligned Skill Cooldown\n";

        //half aligned cooldown
        outString += skillCooldownMod[2].ToString("n2") + "x Partailly Aligned Skill Cooldown\n";

        //adjacent cooldown
        outString += skillCooldownMod[3].ToString("n2") + "x Adjacent Skill Cooldown\n";

        //half opposed cooldown
        outString += skillCooldownMod[4].ToString("n2") + "x Partailly Opposed Skill Cooldown\n";

        //opposed cooldown
        outString += skillCooldownMod[5].ToString("n2") + "x Opposed Skill Cooldown\n";

        return outString;
    }

    /// <summary>
    /// Every listed stat follows the same rule: base multiplier + level × perLevelModIncrease.
    /// dmgMod and blkMod are floats and are widened to double here. Example: hpMod 1.0, increase
    /// 0.1, level 3 gives 1.3.
    /// </summary>
    public double GetModValue(Stats stat, int level)
    {
        switch (stat)
        {
            case Stats.damage:
                return dmgMod + (level * perLevelModIncrease);
            case Stats.block:
                return blkMod + (level * perLevelModIncrease);
            case Stats.maxHP:
                return hpMod + (level * perLevelModIncrease);
            case Stats.strength:
                return strMod + (level * perLevelModIncrease);
            case Stats.toughness:
                return tghMod + (level * perLevelModIncrease);
            case Stats.intelligence:
                return intelMod + (level * perLevelModIncrease);
            case Stats.spirit:
                return sprtMod + (level * perLevelModIncrease);
            case Stats.agility:
                return agiMod + (level * perLevelModIncrease);
            case Stats.aptitude:
                return aptMod + (level * perLevelModIncrease);
            case Stats.perception:
                return perMod + (level * perLevelModIncrease);
            case Stats.luck:
                return luckMod + (level * perLevelModIncrease);
            case Stats.mulletude:
                return mulMod + (level * perLevelModIncrease);
        }
        // Any Stats value without a case above, damageStat-style extras included, returns 0 rather
        // than the neutral 1.
        return 0;
    }

    public double GetPassiveBonus(int which, HeroClass heroClass, Hero hero)
    {
        // Count < which + 1 means no passive exists at this index. Example: Count 2 with which 2
        // returns 1.0, the neutral multiplier.
        if (passives.Count < which + 1)
        {
            return 1.0f;
        }

        // Passes its own index through, because ClassPassive.GetBonusValue treats index 1 of class
        // id 5 specially.
        return passives[which].GetBonusValue(heroClass, hero, which);
    }

    public double GetPassiveChance(int which, HeroClass heroClass)
    {
        // A missing passive has chance 0, which PassiveProc then never exceeds.
        if (passives.Count < which + 1)
        {
            return 0f;
        }

        return passives[which].GetChance(heroClass);
    }

    /// <summary>
    /// Get the alignment of skillClassId for curClassId (this)
    /// </summary>
    /// <param name="curClassId"></param>
    /// <param name="skillClassId"></param>
    /// <returns></returns>
    public static SkillAlignment GetSkillAlignment(int curClassId, int skillClassId)
    {
        // Order matters. Equal ids are tested first, so 0 paired with 0 is native. After that,
        // either id being 0 makes the pair aligned.
        if (curClassId == skillClassId)
        {
            return SkillAlignment.native; //native skills
        }

        if (skillClassId == 0 || curClassId == 0)
        {
            return SkillAlignment.aligned;  //unclassed characters, no penalty
        }


        //DMG
        if (curClassId == 1 || curClassId == 5 || curClassId == 6 || curClassId == 19 || curClassId == 20)
        {
            // Ids form groups {1,5,6,19,20}, {2,7,8}, {4,11,12,18} and {3,9,10,17}, plus single
            // ids 13, 14, 15 and 16. Each block below covers every other id from 1 to 20. Ids in
            // the same group are aligned, e.g. cur 7 with skill 8. Checked pair by pair, the table
            // is symmetric: swapping the two ids gives the same category.
            if (skillClassId == 1 || skillClassId == 5 || skillClassId == 6 || skillClassId == 19 || skillClassId == 20)
            {
                return SkillAlignment.aligned;  //aligned class
            }

            if (skillClassId == 13 || skillClassId == 16)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for DMG
            }

            if (skillClassId == 2 || skillClassId == 7 || skillClassId == 8)
            {
                return SkillAlignment.adjacent; //adjacent classes for DMG
            }

            if (skillClassId == 4 || skillClassId == 11 || skillClassId == 12 || skillClassId == 18)
            {
                return SkillAlignment.adjacent; //adjacent classes for DMG
            }

            if (skillClassId == 14 || skillClassId == 15)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for DMG
            }

            if (skillClassId == 3 || skillClassId == 9 || skillClassId == 10 || skillClassId == 17)
            {
                return SkillAlignment.opposed;  //opposed class for DMG
            }
        }

        //STR
        if (curClassId == 2 || curClassId == 7 || curClassId == 8)
        {
            if (skillClassId == 1 || skillClassId == 5 || skillClassId == 6 || skillClassId == 19 || skillClassId == 20)
            {
                return SkillAlignment.adjacent;  //adjacent class
            }

            if (skillClassId == 13 || skillClassId == 14)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for STR
            }

            if (skillClassId == 2 || skillClassId == 7 || skillClassId == 8)
            {
                return SkillAlignment.aligned;  //aligned class
            }

            if (skillClassId == 4 || skillClassId == 11 || skillClassId == 12 || skillClassId == 18)
            {
                return SkillAlignment.opposed; //opposed class for STR
            }

            if (skillClassId == 15 || skillClassId == 16)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for STR
            }

            if (skillClassId == 3 || skillClassId == 9 || skillClassId == 10 || skillClassId == 17)
            {
                return SkillAlignment.adjacent; //adjacent classes for STR
            }
        }

        //AGI
        if (curClassId == 4 || curClassId == 11 || curClassId == 12 || curClassId == 18)
        {
            if (skillClassId == 1 || skillClassId == 5 || skillClassId == 6 || skillClassId == 19 || skillClassId == 20)
            {
                return SkillAlignment.adjacent;  //adjacent class
            }

            if (skillClassId == 13 || skillClassId == 14)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for AGI
            }

            if (skillClassId == 2 || skillClassId == 7 || skillClassId == 8)
            {
                return SkillAlignment.opposed; //opposed classes for AGI
            }

            if (skillClassId == 4 || skillClassId == 11 || skillClassId == 12 || skillClassId == 18)
            {
                return SkillAlignment.aligned;  //aligned class
            }

            if (skillClassId == 15 || skillClassId == 16)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for AGI
            }

            if (skillClassId == 3 || skillClassId == 9 || skillClassId == 10 || skillClassId == 17)
            {
                return SkillAlignment.adjacent; //adjacent classes for AGI
            }
        }

        //INT
        if (curClassId == 3 || curClassId == 9 || curClassId == 10 || curClassId == 17)
        {
            if (skillClassId == 1 || skillClassId == 5 || skillClassId == 6 || skillClassId == 19 || skillClassId == 20)
            {
                return SkillAlignment.opposed;  //opposed class
            }

            if (skillClassId == 13 || skillClassId == 16)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for INT
            }

            if (skillClassId == 2 || skillClassId == 7 || skillClassId == 8)
            {
                return SkillAlignment.adjacent; //adjacent classes for INT
            }

            if (skillClassId == 4 || skillClassId == 11 || skillClassId == 12 || skillClassId == 18)
            {
                return SkillAlignment.adjacent; //adjacent classes for INT
            }

            if (skillClassId == 14 || skillClassId == 15)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for INT
            }

            if (skillClassId == 3 || skillClassId == 9 || skillClassId == 10 || skillClassId == 17)
            {
                return SkillAlignment.aligned;  //aligned class
            }
        }

        //FTH
        if (curClassId == 13)
        {
            // The single-id blocks never list their own id, because an equal pair has already
            // returned native.
            if (skillClassId == 1 || skillClassId == 5 || skillClassId == 6 || skillClassId == 19 || skillClassId == 20)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for FTH
            }

            if (skillClassId == 14 || skillClassId == 16)
            {
                return SkillAlignment.adjacent; //adjacent classes for FTH
            }

            if (skillClassId == 2 || skillClassId == 7 || skillClassId == 8)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for FTH
            }

            if (skillClassId == 4 || skillClassId == 11 || skillClassId == 12 || skillClassId == 18)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for FTH
            }

            if (skillClassId == 15)
            {
                return SkillAlignment.opposed;  //opposed class for FTH
            }

            if (skillClassId == 3 || skillClassId == 9 || skillClassId == 10 || skillClassId == 17)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for FTH
            }
        }

        //RES
        if (curClassId == 14)
        {
            if (skillClassId == 1 || skillClassId == 5 || skillClassId == 6 || skillClassId == 19 || skillClassId == 20)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for RES
            }

            if (skillClassId == 13 || skillClassId == 15)
            {
                return SkillAlignment.adjacent; //adjacent classes for RES
            }

            if (skillClassId == 2 || skillClassId == 7 || skillClassId == 8)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for RES
            }

            if (skillClassId == 4 || skillClassId == 11 || skillClassId == 12 || skillClassId == 18)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for RES
            }

            if (skillClassId == 16)
            {
                return SkillAlignment.opposed;  //opposed class for RES
            }

            if (skillClassId == 3 || skillClassId == 9 || skillClassId == 10 || skillClassId == 17)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for RES
            }
        }

        //RNG
        if (curClassId == 15)
        {
            if (skillClassId == 1 || skillClassId == 5 || skillClassId == 6 || skillClassId == 19 || skillClassId == 20)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for RNG
            }

            if (skillClassId == 14 || skillClassId == 16)
            {
                return SkillAlignment.adjacent; //adjacent classes for RNG
            }

            if (skillClassId == 2 || skillClassId == 7 || skillClassId == 8)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for RNG
            }

            if (skillClassId == 4 || skillClassId == 11 || skillClassId == 12 || skillClassId == 18)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for RNG
            }

            if (skillClassId == 13)
            {
                return SkillAlignment.opposed;  //opposed class for RNG
            }

            if (skillClassId == 3 || skillClassId == 9 || skillClassId == 10 || skillClassId == 17)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for RNG
            }
        }

        //MAH
        if (curClassId == 16)
        {
            if (skillClassId == 1 || skillClassId == 5 || skillClassId == 6 || skillClassId == 19 || skillClassId == 20)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for MAH
            }

            if (skillClassId == 13 || skillClassId == 15)
            {
                return SkillAlignment.adjacent; //adjacent classes for MAH
            }

            if (skillClassId == 2 || skillClassId == 7 || skillClassId == 8)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for MAH
            }

            if (skillClassId == 4 || skillClassId == 11 || skillClassId == 12 || skillClassId == 18)
            {
                return SkillAlignment.halfAligned;  //half-aligned classes for MAH
            }

            if (skillClassId == 14)
            {
                return SkillAlignment.opposed;  //opposed class for MAH
            }

            if (skillClassId == 3 || skillClassId == 9 || skillClassId == 10 || skillClassId == 17)
            {
                return SkillAlignment.halfOpposed;  //half-opposed classes for MAH
            }
        }

        // Reached only when an id lies outside 0 to 20, since every id from 1 to 20 has a block
        // covering all the others. Example: cur 21 with skill 3 returns adjacent.
        return SkillAlignment.adjacent;
    }

    public bool HasFamily(ClassFamily classFam)
    {
        // Linear scan that returns on the first match, so duplicate entries in family do no harm.
        foreach (ClassFamily fam in family)
        {
            if (fam == classFam)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsSummoner()
    {
        // Decided only by these hard-coded ids, not by family or passives.
        if(id == 6 || id == 10 || id == 11 || id == 12)
        {
            return true;
        }
        return false;
    }

    public bool PassiveProc(int which, HeroClass heroClass)
    {
        // Out-of-range indices return false before any random number is drawn.
        if (passives.Count < which + 1)
        {
            return false;
        }

        // Draws one number between 0 and 1 from CustomFunctions and succeeds when it is below the
        // chance. Example: a chance of 0.75 succeeds for draws under 0.75. A chance of 0 or less
        // fails whenever the draw is not negative.
        if (CustomFunctions.GetRandomNumber(0.0d, 1.0d) < GetPassiveChance(which, heroClass))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// One passive whose strength grows linearly with class level above levelReq. The same two numbers
/// are read either as a bonus (GetBonusValue) or as a chance (GetChance).
/// </summary>
public class ClassPassive
{
    public string name;
    public int levelReq;
    public double baseValue;
    public double perLvlEffect;
    public string desc;
    public UpgradeDisplayType displayType;

    public ClassPassive(string name, int levelReq, double baseValue, double perLvl, string desc, UpgradeDisplayType displayType)
    {
        this.name = name;
        this.baseValue = baseValue;
        this.levelReq = levelReq;
        this.perLvlEffect = perLvl;
        this.desc = desc;
        this.displayType = displayType;
    }

    /// <summary>
    /// Returns the passive's current bonus
    /// </summary>
    /// <param name="heroClass"></param>
    /// <param name="hero"></param>
    /// <param name="which">number within passive list</param>
    /// <param name="display"></param>
    /// <returns></returns>
    public double GetBonusValue(HeroClass heroClass, Hero hero, int which, bool display = false)
    {
        //falling below the required level cancels the bad thing
        if (heroClass.level < levelReq)
        {
            //to deal with when the penalty can be an increase
            if (displayType == UpgradeDisplayType.flat)
            {
                // Flat passives add to a value, so their neutral locked result is 0. All other
                // display types act as multipliers and lock at 1.0.
                return 0f;
            }
            return 1.0f;
        }

        // Example: baseValue 1.1, perLvlEffect 0.02, levelReq 5, class level 10 gives 1.1 + 0.02 ×
        // 5 = 1.2. At exactly levelReq only baseValue applies.
        double outValue = baseValue + (perLvlEffect * (heroClass.level - levelReq));
        // Display requests get the unscaled level value. GetPassiveDesc applies the activity
        // scaling itself when it fills the [#] token.
        if (display)
        {
            return outValue;
        }
        else
        {
            //Treacherous Fate to be unique
            //its strength fluctuates with the number of adventures completed
            //it gets stronger the more adventures you run
            if (heroClass.id == 5 && which == 1)
            {
                // Scales only the part above 1 by the total adventure activity levels divided by
                // 10. Example: outValue 1.2 with 30 levels gives aversion 3, so the result is 1 +
                // 0.2 × 3 = 1.6. Zero levels collapse the bonus to exactly 1.0, and fewer than 10
                // levels weaken it.
                double aversion = hero.GetTotalActivityLevels(Activities.adventure) / 10.0;
                outValue = ((outValue - 1.0) * aversion) + 1.0;
            }
            return outValue;
        }
    }
    /// <summary>
    /// Turns the level-scaled value v = baseValue + (level − levelReq) × perLvlEffect into 1 − 1/v.
    /// Example: v 2 gives 0.5 and v 4 gives 0.75, so the chance approaches 1 as v grows. A v
    /// between 0 and 1 gives a negative value.
    /// </summary>
    public double GetChance(HeroClass heroClass)
    {
        if (heroClass.level < levelReq)
        {
            return 0f;
        }

        return 1.0d - (1.0d / (baseValue + ((heroClass.level - levelReq) * perLvlEffect)));
    }


    /// <summary>
    /// Locked passives show only the unlock level. Otherwise each [*] in desc is replaced by the
    /// display-form value, chosen by displayType.
    /// </summary>
    public string GetPassiveDesc(HeroClass heroClass, Hero hero, int which)
    {
        if (heroClass.level < levelReq)
        {
            return "<smallcaps>Locked</smallcaps>\nUnlocks at class level " + levelReq.ToString();
        }
        string outString = desc;
        double value = GetBonusValue(heroClass, hero, which, true);
        string bonus = "";
        switch (displayType)
        {
            case UpgradeDisplayType.flat:
                bonus = DisplayConversions.ConvertNumberForDisplay(value);
                break;
            case UpgradeDisplayType.percent:
                // Percent passives show the proc chance from GetChance, not the raw bonus value.
                bonus = DisplayConversions.Percentage(GetChance(heroClass), 1);
                break;
            case UpgradeDisplayType.time:
                bonus = DisplayConversions.FormatTime_D_H_M_S((float)value, 2);
                break;
            case UpgradeDisplayType.xMultiplier:
                bonus = DisplayConversions.Xmult(value, 2);
                break;
            case UpgradeDisplayType.reduxPercent:
                // Shows the reciprocal of the multiplier as a percentage, so a value of 1.25 reads
                // as 80%.
                bonus = DisplayConversions.Percentage(1d/value, 1);
                break;
        }
        // Display types without a case leave bonus empty, so [*] is replaced with nothing.
        outString = outString.Replace("[*]", bonus);

        //tre
        if (heroClass.id == 5)
        {
            double aversion = hero.GetTotalActivityLevels(Activities.adventure) / 10.0;
            value = ((value - 1.0) * aversion) + 1.0;
            outString = outString.Replace("[#]", DisplayConversions.Xmult(value, 2));
        }

        // The name goes in smallcaps on its own line above the filled description.
        return "<smallcaps>" + name + "</smallcaps>\n" + outString;
    }
}
