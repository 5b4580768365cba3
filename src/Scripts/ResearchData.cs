/*
 * A plain holder for one research project's text, icon, modifier target, and level and effort
 * settings, filled in by the ResearchDB helpers.
 */
using UnityEngine;

public class ResearchData
{
    public string name;
    public string desc;
    public string shortDesc;
    public string bonus;
    public string completionMessage;
    public Sprite icon;
    public GlobalModTypes bonusType;
    public ModType modType;
    public UpgradeDisplayType displayType;
    public IncreaseType bonusIncreaseMethod;
    public double perLevelIncrease;
    public int maxLevel;
    public double effortRequired;
    public double effortMultPerLevel;
}
