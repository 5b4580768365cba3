/*
 * MapData holds the per-map settings that a Map looks up by type and level: enemy pools, drop
 * tables, scaling factors, dive timing and wave thresholds. Its methods pick random enemies, roll
 * consumable and equipment drops, work out dive durations from a hero's rating and the map's
 * completion count, and classify portal battles against the last wave threshold. mapModifier and
 * modifierValue are read together by index. AddMapModifier keeps them aligned, but it does not
 * create them, so they must be assigned first.
 */
using System.Collections.Generic;
using System;
using static System.Convert;
using static GlobalModTypes;
using static UnityEngine.Mathf;
using static UnityEngine.Random;
using static CustomFunctions;
using static ModType;
using static RatingType;
using static MapTerrainType;
using UnityEngine;
using static Activities;
using static System.Math;
using Random = System.Random;

public class MapData
{
    public List<SpecialProperty> defaultHeroProperties = new List<SpecialProperty>();
    public List<SpecialProperty> defaultEnemyProperties = new List<SpecialProperty>();
    public List<int> enemiesEncountered = new List<int>();
    public List<int> miniBossesEncountered = new List<int>();
    public List<int> boss = new List<int>();
    public DropTable rareEnemies = new DropTable();
    public DropTable matDrops = new DropTable();
    public DropTable usableDrops = new DropTable();
    public DropTable equipDrops = new DropTable();
    public int mapLevel;
    public MapType mapType;
    public string mapName;
    public string mapDesc;
    public MapTerrainType terrainType;
    public float baseDamage;
    public float baseBlock;
    public double baseEnemyStats;
    public double minibossMultFactor;
    public double bossMultFactor;
    public double minionMultFactor;
    public int waves;
    public float baseWaveEffort;
    public double baseMatDrop;
    public float minPercentageCellsPerFloor = .69f;
    public int max_x, max_y;
    public int floors;
    public int killsRequired;
    public float explorePrecentRequired;
    public bool bossKillRequired = true;
    public int collectionRequired;
    public float effortRequiredToUnlock = 1;
    public float baseDiveTime;
    public int pointsPerCompletion = 1;
    public Color dungeonColor = Color.white;
    public List<Resource> uniqueDiveRewards;
    public List<Resource> standardDiveRewards;
    public int spaceAwarded;
    /// <summary>
    /// The value at index i of modifierValue belongs to the modifier at index i here. There is no
    /// initializer, so this is null until assigned, and the lookups below treat null as "no
    /// modifiers".
    /// </summary>
    public List<MapModifier> mapModifier;
    public List<double> modifierValue;
    public float baseUnlockChance;
    public bool currentlyAvailable = true;
    public double powerIncreasePerBattle;
    /// <summary>
    /// Read as ascending: GetMaxThreshold takes the last element, and GetNextThreshold returns the
    /// first element at or above a wave.
    /// </summary>
    public List<int> waveThresholds;
    public List<string> thresholdDescription;
    public Resource perNewBattleBonus;
    public Resource perRepeatBattleBonus;

    //Functions

    public void AddMapModifier(MapModifier mod, double value)
    {
        // Both lists grow together, so their indexes stay paired. If either list is null, this
        // throws.
        mapModifier.Add(mod);
        modifierValue.Add(value);
    }

    /// <summary>
    /// Collects the distinct item IDs from the drop tables of regular enemies only (not minibosses
    /// or bosses) and returns them sorted ascending.
    /// </summary>
    public List<int> BuildMaterialDropList()
    {
        var materialDrops = new List<int>();

        foreach (var enemyID in enemiesEncountered)
        {
            var enemyData = EnemyDB.GetEnemyData(enemyID);
            foreach (var drop in enemyData.dropTable.drops)
            {
                //check if material
                if (drop.itemID < 10000 || drop.itemID > 99999) continue;
                
                // AddToDropList skips IDs already present, so an item dropped by several enemies
                // appears once.
                materialDrops = AddToDropList(materialDrops, drop.itemID);
            }
        }

        materialDrops.Sort();
        return materialDrops;
    }

    /// <summary>
    /// Appends dropID only when no equal entry exists, using a linear scan. It returns the same
    /// list instance it was given, now mutated.
    /// </summary>
    public List<int> AddToDropList(List<int> dropList, int dropID)
    {
        foreach (var _ in dropList)
        {
            if (_ == dropID)
            {
                return dropList;
            }
        }

        dropList.Add(dropID);
        return dropList;
    }

    /// <summary>
    /// Returns the value paired with the first matching modifier, or -1 when the modifier is absent
    /// or the list is null. Callers test the result with &gt; 0 to treat -1 as absent.
    /// </summary>
    public double CheckForModifier(MapModifier mod)
    {
        var count = 0;
        var returnType = -1d;

        if (mapModifier == null) return returnType;
        foreach (var _ in mapModifier)
        {
            if (_ == mod)
            {
                return modifierValue[count];
            }

            count++;
        }

        return returnType;
    }

    /// <summary>
    /// Worked example with a last threshold of 50. Battle 50 is a boss. Above 50, battles 60 and 70
    /// are bosses, 55 is a miniboss and 53 is regular enemies. Below 50, 30 is a miniboss and 35 is
    /// regular enemies.
    /// </summary>
    public EventType DeterminePortalBattleEnemyType(int currentBattle)
    {
        var maxThreshold = GetMaxThreshold();

        if (currentBattle == maxThreshold)
        {
            return EventType.boss;
        }

        if (currentBattle > maxThreshold)
        {
            if (currentBattle % 10 == 0) return EventType.boss;

            return currentBattle % 5 == 0 ? EventType.miniboss : EventType.enemies;
        }

        return currentBattle % 10 == 0 ? EventType.miniboss : EventType.enemies;
    }

    /// <summary>
    /// The base time grows with completions and shrinks with the hero's dive level multiplier. It
    /// is then divided by a power factor from heroRating / baseEnemyStats and clamped from below at
    /// floorTime.
    /// </summary>
    public float GetDiveDuration(Hero hero, GameManager GM, Map dungeon)
    {
        var dungeonCompletions = ToInt32(dungeon.metrics.GetMetricValue(MetricType.diveCompletions));
        var heroIncrement = (float)hero.GetActivityProgress(dungeonDive).GetLevelBonusMult(0.05, 0.95);
        var compCap = 0.06f / GM.dungeonDiverMgr.divePerCompIncBonus /*hardcoded*/;
        // Example: baseDiveTime 100, 10 completions and divePerCompIncBonus 1 give compCap 0.06
        // and 100 × 1.6 = 160, before dividing by heroIncrement.
        var getTime = baseDiveTime * (1 + (dungeonCompletions * compCap)) / heroIncrement;

        // The floor is taken from the time before the power factor is applied, so a strong hero
        // can only cut the dive down to diveFloorBonus times that time. GetDiveFloor computes its
        // own value with a 0.05 factor, so it can differ from this floor once there are
        // completions.
        var floorTime = getTime * GM.dungeonDiverMgr.diveFloorBonus;
        float powerMult;
        var heroRating = hero.GetCombatRating(GM, true);
        // A stronger hero gets a fourth root, so the speedup is damped. A weaker or equal hero
        // gets a square root. Ratio 16 gives 2 (time halved), and ratio 0.25 gives 0.5 (time
        // doubled).
        if (heroRating > baseEnemyStats)
        {
            powerMult = (float)Pow(heroRating / baseEnemyStats, 0.25);
        }
        else
        {
            powerMult = (float)Pow(heroRating / baseEnemyStats, 0.5);
        }

        getTime /= powerMult;
        if (getTime < floorTime) getTime = floorTime;

        return getTime;
    }

    /// <summary>
    /// Follows the same steps as GetDiveDuration, but with a 0.05 completion factor and without the
    /// power factor or clamp.
    /// </summary>
    public float GetDiveFloor(Hero hero, GameManager GM, Map dungeon)
    {
        var dungeonCompletions = ToInt32(dungeon.metrics.GetMetricValue(MetricType.diveCompletions));
        var heroIncrement = (float)hero.GetActivityProgress(dungeonDive).GetLevelBonusMult(0.05, 0.95);
        var compCap = 0.05f / GM.dungeonDiverMgr.divePerCompIncBonus /*hardcoded*/;
        var getTime = baseDiveTime * (1 + (dungeonCompletions * compCap)) / heroIncrement;
        var scavengerIncrement = GM.dungeonDiverMgr.diveFloorBonus;
        return getTime * scavengerIncrement;
    }

    /// <summary>
    /// Compounds 5% per level above 5. Level 7 gives 1.05² = 1.1025, and any level of 5 or lower
    /// gives 1.
    /// </summary>
    public float GetEnemyChanceBoost()
    {
        if (mapLevel <= 5) return 1;
        return Pow(1.05f, mapLevel - 5);
    }

    /// <summary>
    /// Scales mapLevel by map type. For example, a level 8 dungeon gives 10. Types not listed here
    /// yield 0.
    /// </summary>
    public double GetEventLevel()
    {
        double eventLevel;
        switch (mapType)
        {
            case MapType.overworld:
                eventLevel = mapLevel;
                break;
            case MapType.dungeon:
                eventLevel = mapLevel * 1.25;
                break;
            case MapType.secret:
                eventLevel = mapLevel * 1.4;
                break;
            case MapType.tunnel:
                eventLevel = mapLevel * 1.75;
                break;
            case MapType.infinity:
                eventLevel = mapLevel * 2.5;
                break;
            default:
                eventLevel = 0;
                break;
        }

        return eventLevel;
    }

    /// <summary>
    /// Uses the expected count instead of rolling: floor(chance × bonus × kills) stacks, each of
    /// drop.quantity. With chance 0.03 and 100 kills that is 3 stacks. With 30 kills it is 0.9,
    /// which floors to nothing.
    /// </summary>
    public List<Drop> GetMassBattlesConsumableDrops(int numKills, double consumeableDropBonus = 1d)
    {
        var returnList = new List<Drop>();

        foreach (var drop in usableDrops.drops)
        {
            var quantity = (int)Floor(drop.dropChance * consumeableDropBonus * numKills);
            if (quantity > 0)
            {
                returnList.Add(new Drop(drop.itemID, 0, quantity * drop.quantity));
            }
        }

        return returnList;
    }

    /// <summary>
    /// Uses the same lookup as CheckForModifier for strongerEnemies, but falls back to 1.0 instead
    /// of -1.
    /// </summary>
    public double GetMonsterStrengthMod()
    {
        var count = 0;
        if (mapModifier == null) return 1.00;
        foreach (var _ in mapModifier)
        {
            if (_ == MapModifier.strongerEnemies)
            {
                return modifierValue[count];
            }

            count++;
        }

        return 1.00;
    }

    /// <summary>
    /// An empty list gives index -1, which throws.
    /// </summary>
    public int GetMaxThreshold()
    {
        var lastIndex = waveThresholds.Count - 1;

        return waveThresholds[lastIndex];
    }

    /// <summary>
    /// Example with thresholds [10, 25, 50]. Wave 11 returns 25, wave 25 returns 25, and wave 51
    /// matches nothing and returns 0.
    /// </summary>
    public int GetNextThreshold(int currentWave)
    {
        foreach (var level in waveThresholds)
        {
            if (level >= currentWave)
            {
                return level;
            }
        }

        return 0;
    }

    public int GetRandomBossId()
    {
        return GetRandomItemInList(boss);
    }

    public int GetRandomEnemyID()
    {
        return GetRandomItemInList(enemiesEncountered);
    }

    public int GetRandomRareEnemyID()
    {
        // Falls back to the regular enemy pool when no rare enemies are configured.
        return rareEnemies.drops.Count > 0 ? rareEnemies.GetRandomDrop() : GetRandomEnemyID();
    }

    public int GetRandomMinibossID()
    {
        var size = miniBossesEncountered.Count;
        // The integer Range excludes its upper bound, so the index lies in [0, size). On an empty
        // list it returns 0 and the indexing throws.
        var getRand = Range(0, size);
        return miniBossesEncountered[getRand];
    }

    /// <summary>
    /// Each kill rolls every consumable entry independently. Repeated hits on the same item stay as
    /// separate Drop entries and are not merged.
    /// </summary>
    public List<Drop> GetSingleBattleConsumableDrops(int numKills, double consumeableDropBonus = 1d)
    {
        var returnList = new List<Drop>();

        for (var i = 0; i < numKills; i++)
        {
            foreach (var drop in usableDrops.drops)
            {
                if (!(GetRandomNumber(0d, 1d) < drop.dropChance * consumeableDropBonus)) continue;
                returnList.Add(new Drop(drop.itemID, 0, drop.quantity));
            }
        }

        return returnList;
    }

    /// <summary>
    /// Shuffles the shared equipDrops table in place. Because the loop stops at two drops, the
    /// shuffle varies which entries are reached before the cap.
    /// </summary>
    public List<Drop> GetSingleBattleEquipmentDrops(bool boss = true, double equipmentDropBonus = 1d)
    {
        equipDrops.drops.Shuffle();
        var returnList = new List<Drop>();

        foreach (var drop in equipDrops.drops)
        {
            var dropChance = drop.dropChance;
            // This boss parameter hides the boss field. A boss battle doubles each chance, for
            // example 0.1 to 0.2, before the bonus is applied.
            if (boss)
            {
                dropChance *= 2;
            }

            if (GetRandomNumber(0d, 1d) < dropChance * equipmentDropBonus)
            {
                returnList.Add(new Drop(drop.itemID, 0d, drop.quantity));
            }

            if (returnList.Count >= 2)
            {
                return returnList;
            }
        }

        return returnList;
    }

    /// <summary>
    /// Checks regular enemies, minibosses and bosses, and also each boss's minion IDs from EnemyDB.
    /// </summary>
    public bool HasEnemy(int enemyID)
    {
        foreach (var _ in enemiesEncountered)
        {
            if (_ == enemyID)
            {
                return true;
            }
        }

        foreach (var _ in miniBossesEncountered)
        {
            if (_ == enemyID)
            {
                return true;
            }
        }

        foreach (var _ in boss)
        {
            if (_ == enemyID) return true;
            foreach (var minionID in EnemyDB.GetEnemyData(_).minionID)
            {
                if (enemyID == minionID) return true;
            }
        }

        return false;
    }
}
