/*
 * Keeps the player's progress on each kind of map in per-type lists, along with the party's
 * current map. GetMap searches the matching list by level. AddNewMaps walks MapDB from level 1 and
 * adds a map for any level the save lacks, so an older save gains maps added later; tunnels use a
 * fixed count instead. Several lookups fall back to the first overworld or dungeon, so those lists
 * must not be empty when they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's progress on every map, and where the adventure party is
/// </summary>
[Serializable]
public class Maps
{
    public List<Overworld> overworlds = new List<Overworld>();
    public List<Dungeon> dungeons = new List<Dungeon>();
    public List<SecretMap> secret = new List<SecretMap>();
    public List<Tunnel> tunnels = new List<Tunnel>();
    public List<InfinityMap> infinity = new List<InfinityMap>();

    public MapType curMapType = MapType.none;
    public int curMapLevel;
    public int defaultOverworld;
    public int highestMapAvailable;

    const int tunnelCount = 20; // tunnel completions unlock tunnels up to 20

    public Map GetMap(MapType type, int level)
    {
        IEnumerable<Map> maps = type switch
        {
            MapType.overworld => overworlds,
            MapType.dungeon => dungeons,
            MapType.secret => secret,
            MapType.tunnel => tunnels,
            MapType.infinity => infinity,
            _ => Enumerable.Empty<Map>()
        };
        // Returns null for an unknown type, or for a level that is not in the list.
        return maps.FirstOrDefault(map => map.mapLevel == level);
    }

    /// <returns>the highest overworld completed at least once, else the first one</returns>
    public Map GetHighestCompletedOverworld()
    {
        // Scans from the end, so the result depends on overworlds being in level order, which
        // AddNewMaps restores by sorting.
        return overworlds.LastOrDefault(map => map.metrics.GetMetricValue(MetricType.completions) > 0) ?? overworlds[0];
    }

    /// <returns>0 when no overworld has been completed</returns>
    public int GetHighestCompletedOverworldLevel()
    {
        Map map = GetHighestCompletedOverworld();
        return map.metrics.GetMetricValue(MetricType.completions) > 0 ? map.mapLevel : 0;
    }

    public MapData GetRandomCompletedDungeon()
    {
        List<Dungeon> completed = dungeons.Where(map => map.metrics.GetMetricValue(MetricType.completions) > 0).ToList();
        // When no dungeon has been completed, it falls back to dungeons[0]'s data.
        return (completed.Count > 0 ? CustomFunctions.GetRandomItemInList(completed) : dungeons[0]).GetData();
    }

    public void CooldownDungeons(float duration)
    {
        foreach (Dungeon dungeon in dungeons)
        {
            // Clamps at 0, so repeated ticks never push a cooldown below zero.
            if (dungeon.cooldown > 0) dungeon.cooldown = Math.Max(0, dungeon.cooldown - duration);
        }
    }

    /// <summary>Adds the maps of the map data that this game does not have yet</summary>
    public void AddNewMaps()
    {
        // Each loop stops at the first level with no matching map data, so a gap in MapDB hides
        // all later levels.
        for (int level = 1; Exists(MapType.overworld, level); level++)
            if (GetMap(MapType.overworld, level) == null) overworlds.Add(new Overworld(level));
        for (int level = 1; Exists(MapType.dungeon, level); level++)
            if (GetMap(MapType.dungeon, level) == null) dungeons.Add(new Dungeon(level));
        for (int level = 1; Exists(MapType.secret, level); level++)
            if (GetMap(MapType.secret, level) == null) secret.Add(new SecretMap(level));
        for (int level = 1; Exists(MapType.infinity, level); level++)
            if (GetMap(MapType.infinity, level) == null) infinity.Add(new InfinityMap(level));
        for (int level = 1; level <= tunnelCount; level++)
            if (GetMap(MapType.tunnel, level) == null) tunnels.Add(new Tunnel(level));

        // Only overworlds are sorted, and highestMapAvailable is simply their count.
        overworlds.Sort((a, b) => a.mapLevel.CompareTo(b.mapLevel));
        highestMapAvailable = overworlds.Count;
    }

    static bool Exists(MapType type, int level)
    {
        MapData data = MapDB.GetMapData(type, level);
        // Also checks the returned data's type and level, so a lookup that returns a different map
        // does not count as existing.
        return data != null && data.mapType == type && data.mapLevel == level;
    }
}
