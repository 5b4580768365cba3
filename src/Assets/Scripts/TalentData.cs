/*
 * Static definition of a talent: text, unlock requirements, costs, and per-bonus arrays that
 * Talent.GetTalentBonus indexes in parallel (base, reduction factor, soft cap, post-cap increase,
 * mod type, decimal places).
 */
using System.Collections.Generic;
using UnityEngine;

public class TalentData
{
    public int id;
    public string talentName;
    public string talentDesc;
    public string talentQuote;
    public string unlockNote;
    public List<int> unlockNodeRequired = new List<int>();
    public List<int> unlockLevelsRequired = new List<int>();
    public List<int> unlockNodeOption = new List<int>();
    public List<int> unlockLevelsOption = new List<int>();
    public int firstLvlCost;
    public int perLevelCost;
    public double[] bonusBase;   //level 1 bonus
    public double[] afterSoftCapIncrease;   //increase per level after softcap
    public List<int> decimalPlaces = new List<int>{1,1,1};
    public MetricType bonusMetric;
    public ModType[] bonusModType;
    /// <summary>
    /// These defaults hold a single entry, so a talent with several bonuses needs these arrays
    /// filled for each index.
    /// </summary>
    public double[] bonusReduxFactor = new double[]{1};
    public int[] softcapLevel = new int[]{100};
    public int maxLevel;
    public ClassFamily[] classFamily;
    public bool permanent;
}
