/*
 * Holds one hero talent's saved level and computes its bonus from the matching TalentData, which
 * is looked up by id and not saved. Level -1 means locked and 0 means unlocked but unlearned.
 * GetTalentBonus turns the level into a multiplier near 1 or a flat amount and caches bonus 0 in
 * calculatedValue, which code such as Skill reads directly. GetBonusDisplayString fills the
 * description template from GetTalentBonus, and TalentRollSuccess treats the bonus as a
 * probability.
 */
using System;
using UnityEngine;

[Serializable]
public class Talent
{
    public int id;
    public int level = -1;
    [NonSerialized]
    public TalentData data;
    /// <summary>
    /// Starts at 1 and afterwards holds the last current-level bonus-0 result of GetTalentBonus; it
    /// stays at 1 until that method runs.
    /// </summary>
    [NonSerialized]
    public double calculatedValue = 1;

    public Talent(int id)
    {
        this.id = id;
    }

    public Talent()
    {
    }

    public void LevelUp()
    {
        level++;
    }

    public string GetBonusDisplayString(GameManager GM, TalentData data, Hero hero, bool nextLevel = false)
    {
        string returnString = data.talentDesc;
        string subString = "";
        int count = 0;

        // For the next-level view, the description is replaced by just the placeholders [0] | [1]
        // …, one per bonus, so only the numbers are shown.
        if (nextLevel && data.bonusBase != null)
        {
            returnString = "";
            foreach (double d in data.bonusBase)
            {
                if (count > 0)
                {
                    returnString += " | ";
                }
                returnString += "[" + count.ToString() + "]";
                count++;
            }

        }
        count = 0;

        if (data.bonusBase == null)
        {
            return returnString;
        }

        foreach (double d in data.bonusBase)
        {
            if(nextLevel && count > 0)
            {
                subString += " | ";
            }

            string found = "[" + count.ToString() + "]";
            double num = GetTalentBonus(hero, nextLevel, count, true);
            string replaceStr;

            // Flat bonuses print as plain numbers; multipliers print as the percent above 1, so
            // 1.1 with one decimal place becomes 10.0%.
            if (data.bonusModType[count] == ModType.flat)
            {
                replaceStr = num.ToString("n" + data.decimalPlaces[count]);
            }
            else
            {
                double str = (num - 1) * 100;
                replaceStr = str.ToString("n" + data.decimalPlaces[count]) + "%";
            }

            subString = returnString.Replace(found, replaceStr);
            returnString = subString;

            count++;
        }

        // Metric talents replace [*] with the cached value as a percent, read from calculatedValue
        // rather than recomputed.
        if (data.bonusMetric != MetricType.NotUsed)
        {
            double str = (calculatedValue - 1) * 100;
            string replaceStr = str.ToString("n" + data.decimalPlaces[0]) + "%";
            string found = "[*]";
            subString = returnString.Replace(found, replaceStr);
            returnString = subString;
        }

        string whatToReplace = "";
        string found2 = "[*]";

        // A few talent ids fill [*] with a derived total: the blacksmith feature level times the
        // value, or the hero's total levels in a class family times the value's surplus over 1.
        switch (data.id)
        {
            case 68:
                whatToReplace = "+" + (GM.player.GetFeature(Feature.blacksmith).level * calculatedValue).ToString("n1") ;
                break;
            case 1000:
                whatToReplace = "+" + DisplayConversions.Percentage(hero.GetTotalClassFamilyLevels(ClassFamily.Brawler) * (calculatedValue - 1), 1);
                break;
            case 3000:
                whatToReplace = "+" + DisplayConversions.Percentage(hero.GetTotalClassFamilyLevels(ClassFamily.Engineer) * (calculatedValue - 1), 1);
                break;
            case 5000:
                whatToReplace = "+" + DisplayConversions.Percentage(hero.GetTotalClassFamilyLevels(ClassFamily.Rogue) * (calculatedValue - 1), 1);
                break;
            case 7000:
                whatToReplace = "+" + DisplayConversions.Percentage(hero.GetTotalClassFamilyLevels(ClassFamily.Magus) * (calculatedValue - 1), 1);
                break;
        }


        if (whatToReplace != "")
        {
            subString = returnString.Replace(found2, whatToReplace);
            returnString = subString;
        }

        return returnString;
    }

    public double GetTalentBonus(Hero hero, bool checkNextLevel = false, int whichBonus = 0, bool noMetrics = false)
    {
        // Refreshes data and clamps level to maxLevel before anything else runs.
        LoadTalentData();
        double retval = 1;
        bool disabled = false;

        // Missing, permanent and id 999 talents all report a neutral 1 and cache it.
        if (data == null)
        {
            calculatedValue = 1;
            return 1;
        }

        if (data.permanent)
        {
            calculatedValue = 1;
            return 1;
        }

        if(level == -1)
        {
            disabled = true;
        }

        //Prestige per level bonus talent.
        if (id == 999)
        {
            calculatedValue = 1;
            return 1;
        }

        // A locked talent, or level 0 unless the next level is being previewed, gives the neutral
        // value: 0 for flat bonuses, 1 for multipliers.
        if (level <= 0 && !checkNextLevel)
        {
            disabled = true;
        }

        if (disabled)
        {
            if (data.bonusModType[whichBonus] == ModType.flat)
            {
                retval = 0;
            }
            else
            {
                retval = 1;
            }
        }
        else
        {
            int useThisLevel = level;
            if (checkNextLevel)
            {
                useThisLevel++;
            }

            // Levels past the soft cap are counted separately, and the main formula uses the cap:
            // with cap 100 and level 110, the formula uses 100 and 10 levels remain.
            int outsideSoftCap;
            if (useThisLevel <= data.softcapLevel[whichBonus])
            {
                outsideSoftCap = 0;
            }
            else
            {
                outsideSoftCap = useThisLevel - data.softcapLevel[whichBonus];
                useThisLevel = data.softcapLevel[whichBonus];
            }

            if (data.bonusModType[whichBonus] == ModType.flat)
            {
                retval = 0;
            }

            // The bonus grows as base × level × redux^(level−1) on top of 1 for multipliers or 0
            // for flat bonuses: base 0.02, redux 1 and level 5 give 1.1; with redux 0.99 at level
            // 3 it adds 0.02 × 3 × 0.9801 ≈ 0.0588.
            retval += data.bonusBase[whichBonus] * useThisLevel * Math.Pow(data.bonusReduxFactor[whichBonus], useThisLevel - 1);

            if (level > data.softcapLevel[whichBonus])
            {
                retval += data.afterSoftCapIncrease[whichBonus] * outsideSoftCap;
            }

            if (retval <= 0)
            {
                if (data.bonusModType[whichBonus] == ModType.flat)
                {
                    retval = 0;
                }
                else
                {
                    retval = 1;
                }
            }

            if (data.bonusMetric != MetricType.NotUsed)  //if stat needed then add shit
            {
                if (noMetrics)
                {
                    return retval;
                }
                // The surplus over 1 is scaled by the base-10 log of the hero's metric: 1.1 with a
                // metric of 1000 becomes 0.1 × 3 + 1 = 1.3, and a metric of 0 or less returns 1.
                // These early returns skip the cache update below.
                double stat = hero.metrics.GetMetricValue(data.bonusMetric);
                if (stat <= 0)
                {
                    return 1;
                }
                retval = (retval - 1) * Math.Log(stat, 10) + 1;
            }
        }

        // Only the current-level value of bonus 0 is cached, so previews and other bonus indexes
        // leave calculatedValue alone.
        if (!checkNextLevel)
        {
            if (whichBonus == 0)
            {
                calculatedValue = retval;
            }
        }

        return retval;
    }

    /// <summary>
    /// Reloads the data when it is missing, carries id 0, or belongs to another id.
    /// </summary>
    public void LoadTalentData()
    {
        if (data == null)
        {
            data = TalentDB.GetTalentData(id);
        }
        else if (data.id == 0)
        {
            data = TalentDB.GetTalentData(id);
        }
        else if (id != data.id)
        {
            data = TalentDB.GetTalentData(id);
        }

        if (data == null)
        {
            return;
        }

        if (level > data.maxLevel)
        {
            level = data.maxLevel;
        }
    }

    //Outputs true if a random number is returned lower than the chance
    public bool TalentRollSuccess(Hero hero, int whichBonus = 0, double extraOutsideChance = 1)
    {

        // With no level and no outside chance, the roll fails at once; with an outside chance, a
        // disabled talent still ends up with chance 0 below.
        if(level <= 0 && extraOutsideChance == 1)
        {
            return false;
        }

        double chance = GetTalentBonus(hero, false, whichBonus);
        // Multipliers count their surplus over 1 as the probability, so 1.15 gives 15%; that
        // figure is multiplied by extraOutsideChance before the draw.
        if (data == null || data.bonusModType[whichBonus] != ModType.flat)
        {
            chance -= 1;
        }

        if (chance * extraOutsideChance > CustomFunctions.GetRandomNumber(0, 1))
        {
            return true;
        };
        return false;
    }

    public void Unlock()
    {
        if(level == -1)
        {
            level = 0;
        }
    }
}
