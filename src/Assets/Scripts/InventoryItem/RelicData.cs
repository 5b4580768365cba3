using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain data for one relic type. Every list field starts as an empty list, never null, so code can
/// add to or loop over it without a null check. Fields with no initializer start at zero, null or
/// the enum's first value.
/// </summary>
public class RelicData
{
    public int id;
    public string name;
    public string desc;
    public Sprite icon;
    public Feature feature;

    public List<GlobalModTypes> bonusType = new List<GlobalModTypes>();    //bonus that the relic grants: research speed/efficiency, material yield, resource yield, alchemy output, brewer output, distiller output
    public List<double> baseBonus = new List<double>();
    public IncreaseType productionIncreaseMethod;
    public List<ResourceType> productionRes = new List<ResourceType>();    //consume or produce with cost
    public List<int> productionItemID = new List<int>();    //for consume or produce
    public List<double> baseProduction = new List<double>();    //the base cost or production
    public List<double> productionPerLevel = new List<double>();    //x for multipliers, fixed increase/decrease amount for linear, exponential growth rate for exponential %
    public UpgradeDisplayType upgDisplayType = UpgradeDisplayType.xMultiplier;  //how to display output upgrades -- multiplicative, linear, or exponential format (if tracking separately from cost)
    public IncreaseType bonusIncreaseMethod;
    public List<double> bonusPerLevel = new List<double>(); //how to increase bonus on upgrade - x for multipliers, fixed increase/decrease amount for linear, exponential growth rate for exponential %
    public List<GlobalModTypes> heroDrawback = new List<GlobalModTypes>();    //drawback that the relic grants to heroes while equipped: health, attack, magic, spell
    public List<double> baseDrawback = new List<double>();

    /// <summary>
    /// A cap of 50 levels unless a relic entry sets its own.
    /// </summary>
    public int maxLevel = 50;
    public float activationTimeReqd;
    public RelicChargeMode chargeMode;  //relic charge mode - increase on level, after finite hours, after specific milestone
    public float chargeForFirstLevel;   //charge needed for first level up
    public IncreaseType chargeIncreaseMethod;    //method of increasing charge on level for repeatable option - multiplier, linear, flat, quadratic
    public float chargeIncreaseAmount;  //amount to increase per level
}
