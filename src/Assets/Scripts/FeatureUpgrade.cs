/// <summary>
/// Holds one feature upgrade's saved progress (id, level, unlocked flag and current value), while
/// the fixed settings come from a FeatureUpgradeData passed into each method. The data-taking
/// constructor sets the starting unlock state and value, Upgrade raises the level and calls
/// UpdateValue to recompute value, and GetFormattedBonus turns value into display text.
/// </summary>
[System.Serializable]
public class FeatureUpgrade
{
    public int id;
    public int level;
    public bool unlocked;
    public float value = 1f;

    public FeatureUpgrade()
    { }

    public FeatureUpgrade(FeatureUpgradeData data)
    {
        id = data.id;
        // Starts unlocked only when unlockNodeRequired is empty.
        if (data.unlockNodeRequired.Count == 0)
        {
            unlocked = true;
        }
        else
        {
            unlocked = false;
        }
        // 1 for mult and 0 otherwise, matching what UpdateValue gives at level 0 for flat and mult
        // types.
        if (data.modType == ModType.mult)
        {
            value = 1f;
        }
        else
        {
            value = 0f;
        }
    }

    public string GetFormattedBonus(FeatureUpgradeData data)
    {

        //First handle the special cases
        if (data.maxLevel == 1)
        {
            if (level == 0)
            {
                return "Not Unlocked";
            }
            else
            {
                return "Unlocked";
            }
        }
        string result;
        switch (data.displayType)
        {
            case UpgradeDisplayType.flat:
                result = value.ToString("n0");
                break;
            case UpgradeDisplayType.flatDecimal1:
                result = value.ToString("n1");
                break;
            case UpgradeDisplayType.flatDecimal2:
                result = value.ToString("n2");
                break;
            case UpgradeDisplayType.percent:
                // Percent types show the gain over 1, so a value of 1.15 is passed as 0.15.
                result = DisplayConversions.Percentage(value - 1, 0);
                break;
            case UpgradeDisplayType.percentDecimal1:
                result = DisplayConversions.Percentage(value - 1, 1);
                break;
            case UpgradeDisplayType.xMultiplier:
                result = DisplayConversions.Xmult(value, 2);
                break;
            case UpgradeDisplayType.time:
                result = DisplayConversions.FormatTime_D_H_M_S(value, 2);
                break;
            case UpgradeDisplayType.reduxPercent:
                // For a value of 1.25, 1 - 1/1.25 = 0.2, shown with a minus in front.
                result = "-" + DisplayConversions.Percentage(1 - (1 / value), 1);
                break;
            default:
                result = value.ToString();
                break;
        }
        return result;
    }



    public float UpdateValue(FeatureUpgradeData data)
    {
        // With 0.5 per level at level 3, flat gives 1.5; any other type gives 1 + 1.5 = 2.5.
        if (data.modType == ModType.flat)
        {
            value = level * data.valuePerLevel;
            
        }
        else
        {
            value = 1 + (level * data.valuePerLevel);
        }
        return value;
    }

    public void Unlock()
    {
        unlocked = true;
    }

    public void Upgrade(FeatureUpgradeData data)
    {
        // A maxLevel of 0 means no cap; otherwise the level stops at maxLevel.
        if (level < data.maxLevel || data.maxLevel == 0)
        {
            level = level + 1;
            UpdateValue(data);
        }
    }
}
