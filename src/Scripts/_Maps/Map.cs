/*
 * Map is the saved, per-player state of one map: wave progress, wave effort, the event schedule
 * for the current wave, metrics and accumulated resource totals. Its MapData is not serialized and
 * is loaded lazily by GetData from MapDB using mapType and mapLevel, so code that reads data
 * directly calls GetData first. Subclasses move through waves with SetNextWaveEffort,
 * SetCurrentWaveEvents and SetNextWaveBossOrMiniboss. On completion they use the reward
 * calculators and ResetMapToInitialWave. The Convert methods downcast to a subtype, or return
 * null.
 */
using System.Collections.Generic;
using System;
using static System.Math;
using UnityEngine;
using static UnityEngine.Mathf;
using static GlobalModTypes;
using static ModType;
using static MapTerrainType;
using static MapType;
using static UnityEngine.Random;
using static CustomFunctions;


[Serializable]
public class Map
{
    public int mapLevel;
    public int currentWave = 1;
    public float waveEffort;
    public float waveEffortLeft;
    public bool currentWaveMinibossDead = false;
    public int currentWaveBossOrMinibossID;
    public bool bossDead = false;
    public bool mapComplete = false;
    public MapType mapType;
    public int highestWaveCompleted;  // used for determining highest wave reached
    public bool unlocked;

    /// <summary>
    /// Effort values at which events fire, kept in descending order. The list has the same count as
    /// currentWaveEventTypes.
    /// </summary>
    public List<float> waveEvents = new List<float>();
    public List<EventType> currentWaveEventTypes = new List<EventType>();

    public Metrics metrics = new Metrics();
    public List<Resource> allTimeResourceRewards = new List<Resource>();

    /// <summary>
    /// After deserialization this is null until GetData fills it again.
    /// </summary>
    [NonSerialized] public MapData data;

    public Map()
    {
    }

    //Functions

    public void AddMapRewardStats(List<Resource> resourceRewardList, List<ItemReward> itemRewardList, GameManager GM)
    {
        // Resource rewards other than mullets5 are merged into the all-time totals. Item rewards
        // only update drop metrics. Equipment counts once per reward whatever its quantity,
        // consumables and materials add their quantity, and other item types are ignored.
        if (resourceRewardList != null)
        {
            foreach (Resource res in resourceRewardList)
            {
                if (res.type != ResourceType.mullets5)
                {
                    AddToResourceRewards(res);
                }
            }
        }

        if (itemRewardList != null)
        {
            foreach (ItemReward item in itemRewardList)
            {
                ItemData itemData = ItemDB.GetItemData(item.item.id);

                if (itemData.type == ItemType.equipment)
                {
                    metrics.UpdateMetric(MetricType.equipmentDropped);
                }
                else if (itemData.type == ItemType.consumable)
                {
                    metrics.UpdateMetric(MetricType.usablesDropped, item.item.quantity);
                }
                else if (itemData.type == ItemType.material)
                {
                    metrics.UpdateMetric(MetricType.matsDropped, item.item.quantity);
                }
            }
        }
    }

    /// <summary>
    /// Merges by type into the first matching entry. If there is no match, the passed object itself
    /// is stored, so later merges of that type modify that same instance.
    /// </summary>
    public void AddToResourceRewards(Resource resToAdd)
    {
        var found = false;

        foreach (Resource res in allTimeResourceRewards)
        {
            if (res.type == resToAdd.type)
            {
                found = true;
                res.amount += resToAdd.amount;
                break;
            }
        }

        if (!found)
        {
            allTimeResourceRewards.Add(resToAdd);
        }
    }

    /// <summary>
    /// With checkNextLevel set, this previews the reward for one more completion. Overworld level 4
    /// gives 40 on the first completion, 4 through the 20th, and 4 × 0.985^10 ≈ 3.44 on the 30th. A
    /// secret map at level 2 on its 5th completion gives (2 + 5) × 3 = 21. Types not listed give 0.
    /// </summary>
    public double CalculatePlatMulletCompletionReward(bool checkNextLevel = false)
    {
        var numCompletions = (int)metrics.GetMetricValue(MetricType.completions);
        var dimRet = 0.985;

        if (checkNextLevel) numCompletions++;

        switch (mapType)
        {
            case overworld:
                if (numCompletions == 1)
                {
                    return mapLevel * 10;
                }

                if (numCompletions > 20)
                {
                    return mapLevel * Pow(dimRet, numCompletions - 20);
                }

                return mapLevel;
            case MapType.dungeon:
                if (numCompletions == 1)
                {
                    return mapLevel * 25;
                }

                return mapLevel * 4;
            case secret:
                if (numCompletions == 1)
                {
                    return mapLevel * 25;
                }

                return (mapLevel + numCompletions) * 3;
            case tunnel:
                return mapLevel * 25;
        }

        return 0;
    }

    /// <summary>
    /// Each type pays a larger amount on the first completion, then a flat amount: 0 for overworld,
    /// 1 for dungeon and secret. Tunnels always pay 4 × level, and any other type gives 0.
    /// </summary>
    public double CalculateDragonMulletCompletionReward(bool checkNextLevel = false)
    {
        var numCompletions = (int)metrics.GetMetricValue(MetricType.completions);
        if (checkNextLevel) numCompletions++;

        if (mapType == overworld)
        {
            if (numCompletions == 1)
            {
                return mapLevel;
            }
            return 0;
        }

        if (mapType == MapType.dungeon)
        {
            if (numCompletions == 1)
            {
                return mapLevel * 2;
            }
            return 1;
        }

        if (mapType == secret)
        {
            if (numCompletions == 1)
            {
                return mapLevel * 4;
            }
            return 1;
        }

        if (mapType == tunnel)
        {
            return mapLevel * 4;
        }

        return 0;
    }



    public double CalculatePlatMulletDiveReward(GameManager GM, int numRuns)
    {
        // mapLevel / 5 is integer division, so levels 1–4 give 0 and the reward is raised to the
        // minimum of 1. Level 12 gives 2 × √bonus × 0.99^numRuns.
        double reward = (mapLevel / 5) * Sqrt(GM.dungeonDiverMgr.diveNormalRewardBonus) * Pow(0.99, numRuns);
        if (reward < 1f) reward = 1f;
        return reward;
    }

    public InfinityMap ConvertToInfinityPortal()
    {
        // Each Convert method pattern-matches the runtime type and returns null when it differs.
        if (this is InfinityMap result) return result; else return null;
    }

    public Dungeon ConvertToDungeon()
    {
        if (this is Dungeon result) return result; else return null;
    }

    public SecretMap ConvertToHiddenMap()
    {
        if (this is SecretMap result) return result; else return null;
    }

    public Overworld ConvertToOverworld()
    {
        if (this is Overworld result) return result; else return null;
    }

    public Tunnel ConvertToTunnel()
    {
        if (this is Tunnel result) return result; else return null;
    }

    public MapData GetData()
    {
        // Caches on first use. The cached data is not reloaded if mapType or mapLevel change
        // later.
        return data ??= MapDB.GetMapData(mapType, mapLevel);
    }

    /// <summary>
    /// ignoreCompletions only affects infinity and secret maps; other types fall through to the
    /// normal switch. Normally, a level 5 secret map with 2 completions gives 5 × (3 × 0.2 + 1) =
    /// 8. Infinity scales by 1.01 per current wave, which the ignoreCompletions branch also leaves
    /// out.
    /// </summary>
    public double GetEffectiveMapLevel(bool ignoreCompletions = false)
    {
        double effectiveLevel;
        if (ignoreCompletions)
        {
            switch (mapType)
            {
                case infinity: 
                    return (mapLevel + 1) * 1.40;
                case secret:
                    return mapLevel * 1.2;
                default:
                    break;
            }
        }

        switch (mapType)
        {
            case MapType.dungeon:
                effectiveLevel = mapLevel * 1.15;
                break;
            case secret:
                effectiveLevel = mapLevel * ((metrics.GetMetric(MetricType.completions).value + 1) * 0.20 + 1);
                break;
            case tunnel:
                effectiveLevel = mapLevel * 1.3;
                break;
            case infinity:
                effectiveLevel = (mapLevel + 2) * Pow(1.01, currentWave);
                break;
            default:
                effectiveLevel = mapLevel;
                break;
        }

        return effectiveLevel;
    }

    public Resource GetMapResourceReward(ResourceType type)
    {
        // Returns null when no reward of that type has been recorded.
        return allTimeResourceRewards.Find(res => res.type == type);
    }

    public int GetPlatMulletCompletionsCap()
    {
        return mapLevel * 10;
    }

    public void ResetMapToInitialWave() 
    {
        currentWave = 1;
        currentWaveMinibossDead = false;
        bossDead = false;
        // Must come after currentWave is reset, because the effort is scaled by the wave number.
        // highestWaveCompleted, mapComplete and the event list are left unchanged.
        SetNextWaveEffort();
        metrics.GetMetric(MetricType.durationCurrent).SetValue(0);
    }
    
    public void ResetWaveProgress()
    {
        // Keeps the current wave and bossDead, and only refills this wave's effort.
        currentWaveMinibossDead = false;
        SetNextWaveEffort();
    }

    public void SetCurrentWaveEvents(GameManager GM)
    {
        var eventGen = new Event();
        waveEvents ??= new List<float>();

        currentWaveEventTypes ??= new List<EventType>();

        waveEvents.Clear();
        currentWaveEventTypes.Clear();
        
        // numEvents must not exceed six, the number of timing windows below.
        var numEvents = Convert.ToInt16(GetRandomNumber(3, 6) * GM.adventureMgr.secretMapEventChanceNerf);
        // Secret maps generate events one level higher and infinity maps two levels higher.
        var level = mapLevel;
        switch (mapType)
        {
            case secret:
                level++;
                break;
            case infinity:
                level += 2;
                break;
        }

        for (var i = 0; i < numEvents; i++)
        {
            currentWaveEventTypes.Add(eventGen.GenerateRandomEvent(level));
        }

        // There are six windows, each a fraction of waveEffort. Shuffling and then taking the
        // first numEvents picks a random subset, so no two events share a window.
        var timing = new List<float>
        {
            (float)GetRandomNumber(waveEffort * 0.05, waveEffort * 0.15),
            (float)GetRandomNumber(waveEffort * 0.17, waveEffort * 0.29),
            (float)GetRandomNumber(waveEffort * 0.36, waveEffort * 0.48),
            (float)GetRandomNumber(waveEffort * 0.50, waveEffort * 0.64),
            (float)GetRandomNumber(waveEffort * 0.71, waveEffort * 0.81),
            (float)GetRandomNumber(waveEffort * 0.83, waveEffort * 0.95)
        };
        timing.Shuffle();
        for (var i = 0; i < numEvents; i++)
        {
            waveEvents.Add(timing[i]);
        }
        // Sorting and then reversing leaves the largest effort value first.
        waveEvents.Sort();
        waveEvents.Reverse();

        // overworld precautionary logic
        GetData();
        // On the final overworld wave, if the dungeon of the same level is still locked, the last
        // event type is forced to dungeon.
        if (mapType == overworld && currentWave == data.waves)
        {
            if (!GM.player.maps.GetMap(MapType.dungeon, mapLevel).unlocked)
            {
                var index = currentWaveEventTypes.Count - 1;
                currentWaveEventTypes[index] = EventType.dungeon;
            }
        }
    }

    /// <summary>
    /// Effort grows 10% per wave after the first: base 100 at wave 3 gives 120. Secret maps
    /// multiply that by 1.05 per completion, so with 2 completions 120 becomes 132.3.
    /// waveEffortLeft is refilled to the full amount.
    /// </summary>
    public void SetNextWaveEffort()
    {
        waveEffort = GetData().baseWaveEffort * (1 + ((currentWave - 1) * 0.1f));

        if (mapType == secret)
        {
            var numCompletions = (float)metrics.GetMetricValue(MetricType.completions);
            waveEffort *= Pow(1.05f, numCompletions);
        }

        waveEffortLeft = waveEffort;
    }

    public void SetNextWaveBossOrMiniboss()
    {
        GetData();

        // Overworld maps get a miniboss on every wave. Other types get a miniboss before the final
        // wave and a boss on it.
        if (currentWave < data.waves || data.mapType == overworld)
        {
            currentWaveBossOrMinibossID = data.GetRandomMinibossID();
            return;
        }

        currentWaveBossOrMinibossID = data.GetRandomBossId();
    }

    /// <summary>
    /// Keeps a running average of the party's total combat level across completions, and expects
    /// completions to already include the current run. With an average of 30 and the 3rd completion
    /// at 36, the result is (2 × 30 + 36) / 3 = 32. A stored 0 is treated as unset and replaced
    /// outright.
    /// </summary>
    public void UpdateCombinedCompletionLevelMetrics(GameManager GM)
    {
        var combinedLevelMetric = metrics.GetMetric(MetricType.combinedLevel);
        if (combinedLevelMetric.value == 0)
        {
            combinedLevelMetric.SetValue(GM.adventureMgr.adventureParty.TotalCombatLevels());
        }
        else
        {
            var completionsMetric = metrics.GetMetric(MetricType.completions);
            var completions = completionsMetric.value;
            combinedLevelMetric.value = ((completions - 1) * combinedLevelMetric.value + GM.adventureMgr.adventureParty.TotalCombatLevels()) / completions;
        }
    }

    public void UpdateDurationMetrics()
    {
        // Trial maps keep no duration records.
        if (mapType == MapType.trial) return;

        var durationBesttMetric = metrics.GetMetric(MetricType.durationBest);
        var durationCurrentMetric = metrics.GetMetric(MetricType.durationCurrent);

        // Update the duration curent and dureation best (but not below 1 second) metrics
        metrics.GetMetric(MetricType.durationLast).SetValue(durationCurrentMetric.value);
        // A best value of 1 or less is treated as unset and overwritten by the current duration.
        if (durationBesttMetric.value <= 1 || durationCurrentMetric.value < durationBesttMetric.value)
            durationBesttMetric.SetValue(durationCurrentMetric.value);
        durationCurrentMetric.UpdateAmount(0);
    }

    public void Unlock()
    {
        unlocked = true;
    }
}
