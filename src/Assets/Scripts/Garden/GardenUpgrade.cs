/*
 * Holds one garden upgrade's saved id and level, and loads its static definition lazily by id.
 * After deserialization only id and level survive, so GetData must run before data is read, which
 * both calculators do first. Bonuses are either flat or multiplicative, and cost rises linearly
 * with level.
 */
using UnityEngine;
using UnityEngine.UI;
using BreakInfinity;

[System.Serializable]
public class GardenUpgrade {

    public int id;
    public int level;
    [System.NonSerialized]
    GardenUpgradeData data;


    public GardenUpgrade() {
    }

    public GardenUpgrade(GardenUpgradeData data) {
        this.data = data;
        this.id = data.id;
    }

    public double GetBonusValue() {
        GetData();
        // Flat bonuses start at 0; multiplicative ones start at 1, for example valuePerLevel 0.1
        // at level 3 gives 1.3.
        if (data.ModType == ModType.flat) {
            return data.valuePerLevel * level;
        }
        if (this.level == 0) {
            return 1d;
        }
        else {
            return 1d + data.valuePerLevel * level;
        }
    }

    public GardenUpgradeData GetData() {
        if (data == null) {
            data = GardenUpgradeData.GetGardenUpgradeData(id);
        }
        return this.data;
    }

    public double GetNextLevelCost() {
        GetData();
        // Example: base 10, multiple 2, level 4 costs 10 × 5 × 2 = 100.
        return (double)data.baseUpgradeCost * (this.level + 1) * data.costIncreaseMultiple;
    }

    public void LevelUp() {
        level++;
    }


}
