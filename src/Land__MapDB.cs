/*
 * Serves as a hard-coded map catalogue. GetWorldName turns a world level into a display name, and
 * GetMapData builds the MapData for one map, chosen by level and MapType. Neither method keeps any
 * state. Every GetMapData call constructs a new MapData, and the lists, drop tables, drops and
 * resources written here are created anew on each call. GetMapData selects on level first and type
 * second. It returns null when a level from 1 to 12 has no entry for the type, and an unfilled new
 * MapData() for any other level. Fields an entry leaves out keep MapData's own defaults.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has no fields and only static methods, so nothing carries over between calls. Everything
/// returned is built from the literals below at the moment of the call.
/// </summary>
public class MapDB
{
    /// <summary>
    /// Maps a world level to its display name with a plain switch covering 1 to 12. Any other int,
    /// including 0, negative numbers and 13 or above, yields the empty string, never null.
    /// Concatenating the result therefore needs no null check, but a caller must test for "" to
    /// notice an unknown level. GetMapData reports an unknown level differently, with a new
    /// MapData() instead of an empty value, so code that uses both methods has to check each one in
    /// its own way.
    /// </summary>
    public static string GetWorldName(int level)
    {
        // Matching is on exact values with no range logic. GetWorldName(3) returns "The Five
        // Lands", while GetWorldName(0) and GetWorldName(13) both reach default.
        switch(level)
        {
            // This level 1 text differs from the mapName of the level 1 overworld in GetMapData,
            // which is "Turdtorial Area". The two strings are stored separately and neither is
            // derived from the other.
            case 1: return "Turdtorial World";
            // Likewise, the level 2 overworld mapName is "Slime (West)World", not this text, so
            // the world and its overworld show different labels at this level.
            case 2: return "Slime World";
            // From here through level 12, each string equals the mapName of the same level's
            // overworld entry in GetMapData. Renaming one of these worlds therefore means making
            // the same edit in both methods, or the two labels drift apart.
            case 3: return "The Five Lands";
            case 4: return "The Doongocks";
            case 5: return "The Flameswamp";
            case 6: return "Alwayswinter Wood";
            case 7: return "Mustardfar";
            case 8: return "Middle Girth";
            case 9: return "Turdnia";
            case 10: return "Waturdworld";
            case 11: return "Dorksny World";
            case 12: return "Dagobutt";
            // Default covers every level outside 1 to 12. Returning "" keeps the result non-null:
            // a loop printing names for levels 1 to 13 prints an empty label for 13 instead of
            // failing.
            default: return "";
        }
    }
    /// <summary>
    /// Returns the data for one map by switching on level and then on type. Level defaults to 1, so
    /// GetMapData(MapType.dungeon) gives the "Turdtorial Dungeon" entry. There are three possible
    /// outcomes. A listed level and type pair gives a populated MapData. A level from 1 to 12 with
    /// no case for the type gives null; GetMapData(MapType.infinity, 7) is one such call. Any other
    /// level, such as 0 or 13, gives an unfilled new MapData(). Callers therefore need both a null
    /// check and a way to recognise the empty object.
    /// </summary>
    public static MapData GetMapData(MapType type, int level = 1)
    {
        // Outer switch on level. Every inner case returns, so the break after an inner switch runs
        // only when type has no case at that level, and control then falls to the return null at
        // the end of the method.
        switch (level)
        {
            // Level 1 is the only level with six map types and the only one with a trial. Levels 2
            // to 6 list five types, levels 7 to 11 list four, and level 12 lists three.
            case 1:
                // Inner switch on type. Each case body is a single return of a new MapData, so no
                // case can fall through into the next.
                switch (type) {
                    // Unlock fields split by type across the whole method. Overworld, secret and
                    // infinity entries set baseUnlockChance, dungeons set effortRequiredToUnlock,
                    // and tunnels and the trial set neither. The level 1 infinity entry is the
                    // only infinity entry without baseUnlockChance, so that field keeps MapData's
                    // default there.
                    case MapType.overworld:
                        // The lowest-stat overworld: baseWaveEffort 40 (against 250 at level 2),
                        // baseDamage 1, baseBlock 0.25f and baseEnemyStats 3. It is the only
                        // overworld without a rareEnemies table. Its matDrops holds a single entry
                        // with 1d as the second argument, where level 2 onward lists seven or more
                        // entries. Its equipDrops gives each of its six ids the same second
                        // argument, 0.07.
                        return new MapData
                        {
                            mapLevel = 1,
                            mapType = MapType.overworld,
                            mapName = "Turdtorial Area",
                            mapDesc = "A training area for little babies filled only with wimpy Mr. Barfy enemies.  No one can possibly be defeated here.",
                            terrainType = MapTerrainType.grass,
                            baseUnlockChance = 1,
                            waves = 3,
                            baseWaveEffort = 40,
                            baseDamage = 1,
                            baseBlock = 0.25f,
                            baseEnemyStats = 3,
                            minibossMultFactor = 1.9,
                            enemiesEncountered = new List<int>(){ 100, 101, 102, 103, 104, 105, 106 },
                            miniBossesEncountered = new List<int> { 180 },
                            baseMatDrop = 0.06,
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop> { new Drop(1090, 0.02) }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(100, 0.07), new Drop(101, 0.07), new Drop(102, 0.07), new Drop(103, 0.07), new Drop(104, 0.07), new Drop(105, 0.07)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10100, 1d)
                                }
                            }
                        };
                    // Only this dungeon and level 10's set killsRequired (40 and 350) and
                    // explorePrecentRequired (0.5f and 0.65f). collectionRequired is set only here
                    // (6), at level 10 (69) and at level 12 (100). Every other dungeon leaves
                    // these fields at MapData's defaults, so anything that reads them sees those
                    // defaults.
                    case MapType.dungeon:
                        // Each dungeon sets the same dive fields. From level 1 to 12, the second
                        // argument to CustomFunctions.TimeInSeconds runs 6, 9, 12, 15, 18, 21, 24,
                        // 28, 32, 36, 40, 44: steps of 3, then steps of 4 from level 8.
                        // pointsPerCompletion runs 1, 2, 3, 4, 5, 6, 8, 10, 12, 15, 18, 21.
                        // effortRequiredToUnlock here is 0.01f, the same value used up to level 4
                        // before it jumps to 5 at level 5.
                        return new MapData
                        {
                            mapLevel = 1,
                            mapType = MapType.dungeon,
                            mapName = "Turdtorial Dungeon",
                            mapDesc = "A training dungeon filled with the wimpiest possible enemies.  The biggest danger is stubbing your toe.",
                            terrainType = MapTerrainType.cave,
                            effortRequiredToUnlock = 0.01f,
                            max_x = 7,
                            max_y = 7,
                            floors = 2,
                            killsRequired = 40,
                            explorePrecentRequired = 0.5f,
                            collectionRequired = 6,
                            baseDamage = 2,
                            baseBlock = 0.3f,
                            baseEnemyStats = 4,
                            minibossMultFactor = 1.5,
                            bossMultFactor = 1.7,
                            minionMultFactor = 1.25,
                            enemiesEncountered = new List<int>() { 100, 101, 102, 103, 104, 105, 106 },
                            miniBossesEncountered = new List<int> { 180 },
                            boss = new List<int> { 195 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 6),
                            pointsPerCompletion = 1,
                            standardDiveRewards = new List<Resource>{ new Resource(ResourceType.mullets, 1000), new Resource(ResourceType.ooze, 100)},
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving1, 50), new Resource(ResourceType.diving2, 10) },
                            baseMatDrop = 0.06,
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1070, 0.05), new Drop(1090, 0.075) }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(10100, 1d) }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() { 
                                    new Drop(100, 0.2), new Drop(101, 0.2), new Drop(102, 0.2), 
                                    new Drop(103, 0.2), new Drop(104, 0.2), new Drop(105, 0.2) }
                            }
                        };
                    // Secret entries carry two parallel lists: mapModifier names each modifier,
                    // and modifierValue holds its number at the same index, here strongerEnemies
                    // with 0.4. Every secret entry in this method keeps both lists the same
                    // length, up to five at level 10. A new modifier needs its value placed at the
                    // matching position, otherwise later modifiers get the wrong numbers.
                    case MapType.secret:
                        // Secrets run on waves like overworlds, but they also set bossMultFactor,
                        // minionMultFactor and a boss list. Their baseUnlockChance falls level by
                        // level: 0.6, 0.5, 0.5, 0.45, 0.4, 0.35, 0.3, 0.25, 0.2, 0.17, 0.14, 0.12.
                        // The bossMultFactor of 2.5 and minionMultFactor of 1.5 here are the
                        // highest values of those two fields anywhere in this method.
                        return new MapData
                        {
                            mapLevel = 1,
                            mapType = MapType.secret,
                            mapName = "Secret Turdtorial",
                            mapDesc = "This most basic and simple secret area possible.  This is a bit harder than the dungeon, but not by much.",
                            terrainType = MapTerrainType.dirt,
                            baseUnlockChance = 0.6f,
                            waves = 3,
                            baseWaveEffort = 250,
                            baseDamage = 5,
                            baseBlock = 1.5f,
                            baseEnemyStats = 7.5,
                            minibossMultFactor = 2,
                            bossMultFactor = 2.5,
                            minionMultFactor = 1.5,
                            enemiesEncountered = new List<int>() { 100, 101, 102, 103, 104, 105, 106 },
                            miniBossesEncountered = new List<int> { 180 },
                            boss = new List<int> { 195 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies },
                            modifierValue = new List<double>() { 0.4 },
                            baseMatDrop = 0.06,
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1070, 0.02), new Drop(1090, 0.05) }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(10100, 1d) }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(100, 0.1), new Drop(101, 0.1), new Drop(102, 0.1), new Drop(103, 0.1), new Drop(104, 0.1), new Drop(105, 0.2) }
                            }
                        };
                    // Tunnels are grid maps like dungeons (max_x, max_y, floors), but every tunnel
                    // has one floor and no dive fields. Instead each tunnel sets spaceAwarded
                    // alongside killsRequired and explorePrecentRequired, and none sets an unlock
                    // field. This first tunnel has no rareEnemies table; every tunnel from level 2
                    // on has one.
                    case MapType.tunnel:
                        // Tunnel numbers rise with level from 1 to 11. Grids run 7x8, 9x8, 10x9,
                        // 10x11, 11x12, 13x12, 13x13, 14x13, 14x14, 14x15, 15x15. killsRequired
                        // runs 60, 80, 90, 100, 125, 150, 195, 200, 225, 250, 300, and
                        // explorePrecentRequired climbs from 0.9f to 0.975f. spaceAwarded runs 50,
                        // 60, 70, 75, 80, 85, 90, 100, 125, 100, 100.
                        return new MapData
                        {
                            mapLevel = 1,
                            mapType = MapType.tunnel,
                            mapName = "Barfy Burrow",
                            mapDesc = "The main tunnel leading deeper into the tunnel complex from the initial main cavern, but it has become infested with barfies",
                            terrainType = MapTerrainType.cave,
                            max_x = 7,
                            max_y = 8,
                            floors = 1,
                            killsRequired = 60,
                            explorePrecentRequired = 0.9f,
                            baseDamage = 6,
                            baseBlock = 1,
                            baseEnemyStats = 8,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2.3,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 100, 101, 102, 103, 104, 105, 106 },
                            miniBossesEncountered = new List<int> { 180 },
                            boss = new List<int> { 195 },
                            spaceAwarded = 50,
                            baseMatDrop = 0.06,
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(10100, 1d) }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() { 
                                    new Drop(100, 0.2), new Drop(101, 0.2), new Drop(102, 0.2), 
                                    new Drop(103, 0.2), new Drop(104, 0.2), new Drop(105, 0.2) }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>(){new Drop(1000, 0.01), new Drop(1010, 0.01), new Drop(1030, 0.01), new Drop(1090, 0.01)}
                            }
                        };
                    // Infinity entries set no waves, grid or floor count. Instead they carry a
                    // small baseWaveEffort (10 here, then 12, 8 and 7 at levels 2 to 4) and bonus
                    // resources for new and repeat battles. They also set powerIncreasePerBattle
                    // (1.05, 1.06, 1.065, 1.07 for levels 1 to 4) and a list of wave thresholds
                    // with descriptions.
                    case MapType.infinity:
                        // waveThresholds and thresholdDescription both hold five entries here, so
                        // they line up by index: 10 with "1,000 Ooze", 30 with "Unlock 'Ooze
                        // Collector' activity", and 50 with "New Artifact". A new threshold needs
                        // its text added at the same index. The seven matDrops entries repeat the
                        // ids and second arguments used by the level 2 overworld.
                        return new MapData
                        {
                            mapLevel = 1,
                            mapType = MapType.infinity,
                            mapName = "Infinite Slime",
                            mapDesc = "A portal straight into the source of all things slime.  You're going to have to bathe and scrub for hours after this.",
                            terrainType = MapTerrainType.slime,
                            baseWaveEffort = 10,
                            baseDamage = 10,
                            baseBlock = 1.5f,
                            baseEnemyStats = 20,
                            minibossMultFactor = 1.6,
                            bossMultFactor = 2,
                            minionMultFactor = 1.33,
                            enemiesEncountered = new List<int>() { 200, 201, 202, 204, 206, 208, 1007 },
                            miniBossesEncountered = new List<int> { 280, 281, 282 },
                            boss = new List<int> { 295 },
                            waveThresholds = new List<int>{ 10, 20, 30, 40, 50 },
                            thresholdDescription = new List<string>()
                            {
                                "1,000 Ooze", "250 Amoebic Ooze", "Unlock 'Ooze Collector' activity", "1.05x All Ooze Gain", "New Artifact"
                            }
                            ,
                            perNewBattleBonus = new Resource(ResourceType.mullets5, 5),
                            perRepeatBattleBonus = new Resource(ResourceType.ooze3, 1),
                            powerIncreasePerBattle = 1.05,
                            baseMatDrop = 0.06,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.0075)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(10200, 1d), 
                                    new Drop(10201, 1d), 
                                    new Drop(10202, 1d), 
                                    new Drop(10203, 1d), 
                                    new Drop(10204, 1d), 
                                    new Drop(80200, 0.6), 
                                    new Drop(90200, 0.25)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(1420, 0.01), new Drop(1421, 0.01), new Drop(1422, 0.01), new Drop(1423, 0.01)
                                }
                            }
                        };
                    // The trial case exists only at level 1. GetMapData(MapType.trial, n) returns
                    // null for n from 2 to 12 and the empty default object for any other n.
                    case MapType.trial:
                        // Sets only grid, combat and enemy fields. It has no mapDesc, unlock
                        // field, miniboss list or drop tables, so all of those keep MapData's
                        // defaults. Its stats (baseDamage 25, baseEnemyStats 100) are far above
                        // the rest of level 1, and minibossMultFactor is written as 1d.
                        return new MapData
                        {
                            mapLevel = 10,
                            mapType = MapType.trial,
                            mapName = "ALPHA MULLET Trial",
                            dungeonColor = Color.yellow,
                            terrainType = MapTerrainType.trial,
                            max_x = 8,
                            max_y = 7,
                            floors = 1,
                            baseDamage = 25,
                            baseBlock = 5f,
                            baseEnemyStats = 100,
                            minibossMultFactor = 1d,
                            bossMultFactor = 2,
                            minionMultFactor = 1.33,
                            enemiesEncountered = new List<int>() { 100001, 100002, 100003, 100004, 100005 },
                            boss = new List<int> { 100000 }
                        };
                }
                // Reached only when type is none of the six types above. The break leaves the
                // outer switch and the method returns null.
                break;      
            // Level 2 lists five types. It has no trial case, so GetMapData(MapType.trial, 2) ends
            // at the break below and returns null.
            case 2:
                // Same set of types as every level from 2 to 6: overworld, dungeon, secret, tunnel
                // and infinity.
                switch (type)
                {
                        // Every overworld from here on has a rareEnemies table holding one Drop.
                        // Its second argument for levels 2 to 12 is 0.002, 0.005, 0.005, 0.006,
                        // 0.004, 0.005, 0.0055, 0.006, 0.0055, 0.004, 0.0035.
                        case MapType.overworld:
                        // The matDrops shape here has seven entries: five at 1d, then two lower
                        // ones at 0.6 and 0.25. The level 2 dungeon, secret and tunnel repeat it,
                        // and from level 3 an eighth entry at 0.04 is added. Overworld baseMatDrop
                        // runs 0.06, 0.02, 0.025, 0.025, 0.025, 0.02, 0.018, 0.016, 0.014, 0.012,
                        // 0.011, 0.009 from level 1 to 12.
                        return new MapData
                        {
                            mapLevel = 2,
                            mapType = MapType.overworld,
                            mapName = "Slime (West)World",
                            mapDesc = "The archetypical early RPG area that just has various pathetic slimes.  So generic and derivative.",
                            terrainType = MapTerrainType.desert,
                            baseUnlockChance = 1,
                            waves = 3,
                            baseWaveEffort = 250,
                            baseDamage = 4.5f,
                            baseBlock = 0.5f,
                            baseEnemyStats = 8,
                            minibossMultFactor = 1.6,
                            enemiesEncountered = new List<int>() { 200, 201, 202, 203, 204, 205, 206, 207, 208, 209, },
                            miniBossesEncountered = new List<int> { 280, 281, 282 },
                            baseMatDrop = 0.02,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.002)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1070, 0.01), new Drop(1090, 0.05), new Drop(1000, 0.01), new Drop(1010, 0.01), new Drop(1030, 0.01) }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(10200, 1d),
                                    new Drop(10201, 1d),
                                    new Drop(10202, 1d),
                                    new Drop(10203, 1d),
                                    new Drop(10204, 1d),
                                    new Drop(80200, 0.6),
                                    new Drop(90200, 0.25)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(100, 0.1), new Drop(101, 0.1), new Drop(102, 0.1), new Drop(103, 
                                    0.1), new Drop(104, 0.1), new Drop(105, 0.1), new Drop(2, 0.01)
                                }
                            }
                        };
                        // The first dungeon with a dungeonColor, Color.green. Level 1's dungeon
                        // sets none and keeps MapData's default.
                        case MapType.dungeon:
                        // Unlike level 1, this dungeon sets no killsRequired,
                        // explorePrecentRequired or collectionRequired. Its standard dive rewards
                        // are wood and ore. From level 3 on, each dungeon's first standard reward
                        // type is the previous dungeon's second: ore, gems, runestones, prints,
                        // turds, mullets2, wood2, ore2, gems2, runestones2. A third type is added
                        // from level 8.
                        return new MapData
                        {
                            mapLevel = 2,
                            mapType = MapType.dungeon,
                            mapName = "Slime Chute",
                            mapDesc = "A tunnel into the underground that slimes use like a waterslide.  There is slippery ichor everywhere.  Super gross.",
                            terrainType = MapTerrainType.cave,
                            dungeonColor = Color.green,
                            effortRequiredToUnlock = 0.01f,
                            max_x = 8,
                            max_y = 8,
                            floors = 2,
                            baseDamage = 8,
                            baseBlock = 0.75f,
                            baseEnemyStats = 12,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 1.95,
                            minionMultFactor = 1.3,
                            enemiesEncountered = new List<int>() { 1, 200, 201, 202, 203, 204, 205, 206, 207, 208, 209, },
                            miniBossesEncountered = new List<int> { 280, 281, 282 },
                            boss = new List<int> { 295 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 9),
                            pointsPerCompletion = 2,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.wood, 1000), new Resource(ResourceType.ore, 500) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving2, 45), new Resource(ResourceType.diving3, 10) },
                            baseMatDrop = 0.025,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.003)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop> { new Drop(1070, 0.02), new Drop(1090, 0.03), new Drop(1000, 0.02), new Drop(1010, 0.02), new Drop(1030, 0.02) }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10200, 1d),
                                    new Drop(10201, 1d),
                                    new Drop(10202, 1d),
                                    new Drop(10203, 1d),
                                    new Drop(10204, 1d),
                                    new Drop(80200, 0.6),
                                    new Drop(90200, 0.25)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(120, 0.1), new Drop(121, 0.1),
                                    new Drop(100, 0.25), new Drop(101, 0.25), new Drop(102, 0.25), 
                                    new Drop(103, 0.25), new Drop(104, 0.25), new Drop(105, 0.25), new Drop(2, 0.015)
                                }
                            }
                        };
                        // Two modifiers this time, paired by index: strongerEnemies with 0.3 and
                        // lowerHpRegen with 0.7.
                        case MapType.secret:
                        // Raises baseWaveEffort to 700, against 250 for the level 2 overworld, and
                        // uses city terrain. Its usableDrops has three entries, none of them
                        // shared with the level 2 dungeon's list.
                        return new MapData
                        {
                            mapLevel = 2,
                            mapType = MapType.secret,
                            mapName = "Secrets of the Ooze (Slimes)",
                            mapDesc = "Spoiler alert: slimes hold no secrets, this is a harder area for no reason.  Might as well quit.",
                            terrainType = MapTerrainType.city,
                            baseUnlockChance = 0.5f,
                            waves = 3,
                            baseWaveEffort = 700,
                            baseDamage = 10,
                            baseBlock = 1.5f,
                            baseEnemyStats = 16,
                            minibossMultFactor = 1.75,
                            bossMultFactor = 2,
                            minionMultFactor = 1.4,
                            enemiesEncountered = new List<int>() { 1, 200, 201, 202, 202, 203, 204, 204, 205, 206, 206, 207, 208, 208, 209, },
                            miniBossesEncountered = new List<int> { 280, 281, 282 },
                            boss = new List<int> { 295 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.lowerHpRegen },
                            modifierValue = new List<double>() { 0.3, 0.7 },
                            baseMatDrop = 0.03,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.004)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop> { new Drop(1050, 0.025), new Drop(1400, 0.02), new Drop(1520, 0.01) }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10200, 1d),
                                    new Drop(10201, 1d),
                                    new Drop(10202, 1d),
                                    new Drop(10203, 1d),
                                    new Drop(10204, 1d),
                                    new Drop(80200, 0.6),
                                    new Drop(90200, 0.25)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() { 
                                    new Drop(119, 0.05), 
                                    new Drop(120, 0.1), new Drop(121, 0.1),
                                    new Drop(100, 0.12), new Drop(101, 0.12), new Drop(102, 0.12), 
                                    new Drop(103, 0.12), new Drop(104, 0.12), new Drop(105, 0.12),
                                    new Drop(2, 0.02) 
                                }
                            }
                        };
                        // dungeonColor is set on some tunnels as well as on dungeons. This one
                        // shares Color.green with the level 2 dungeon.
                        case MapType.tunnel:
                        // A 9x8 single floor with killsRequired 80, explorePrecentRequired 0.91f
                        // and spaceAwarded 60. Its baseEnemyStats of 35 is nearly three times the
                        // level 2 dungeon's 12. equipDrops lists twelve entries, ending with id
                        // 119 at 0.025.
                        return new MapData
                        {
                            mapLevel = 2,
                            mapType = MapType.tunnel,
                            mapName = "Slimy Side Shaft",
                            mapDesc = "Another sizeable cavern just off the main tunnel shaft.  LOL, shaft.  This one seems to have been infested with slimes and living farts.",
                            terrainType = MapTerrainType.cave,
                            dungeonColor = Color.green,
                            max_x = 9,
                            max_y = 8,
                            floors = 1,
                            killsRequired = 80,
                            explorePrecentRequired = 0.91f,
                            baseDamage = 14,
                            baseBlock = 2.5f,
                            baseEnemyStats = 35,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2.0,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 200, 201, 202, 204, 206, 208 },
                            miniBossesEncountered = new List<int> { 280, 281, 282 },
                            boss = new List<int> { 295 },
                            spaceAwarded = 60,
                            baseMatDrop = 0.035,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.005)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10200, 1d),
                                    new Drop(10201, 1d),
                                    new Drop(10202, 1d),
                                    new Drop(10203, 1d),
                                    new Drop(10204, 1d),
                                    new Drop(80200, 0.6),
                                    new Drop(90200, 0.25)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1001, 0.01),
                                    new Drop(1011, 0.01), new Drop(1031, 0.01), new Drop(1091, 0.01), new Drop(1110, 0.01) }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(120, 0.15), new Drop(121, 0.15),
                                    new Drop(110, 0.05), new Drop(111, 0.05), new Drop(112, 0.05), 
                                    new Drop(113, 0.05), new Drop(114, 0.05), new Drop(115, 0.05), new Drop(116, 0.05), 
                                    new Drop(117, 0.05), new Drop(118, 0.05), new Drop(119, 0.025) 
                                }
                            }
                        };
                        // The first infinity entry to set baseUnlockChance, at 0.5f. The value
                        // then falls to 0.4f, 0.3f, 0.2f and 0.15f for levels 3 to 6.
                        case MapType.infinity:
                        // Sets no baseMatDrop, matDrops, usableDrops or equipDrops; rareEnemies is
                        // its only drop table. Its enemy list is identical to the level 6
                        // overworld's, and its minibosses and boss match the level 6 dungeon. Five
                        // thresholds, 10 to 50, pair with five descriptions, and
                        // powerIncreasePerBattle is 1.06.
                        return new MapData
                        {
                            mapLevel = 2,
                            mapType = MapType.infinity,
                            mapName = "Ice Age Apocalypse",
                            mapDesc = "A land of infinite snow and ice.  Oh, and snowy monsters wanting to eat you and turn you into a turdcicle.",
                            terrainType = MapTerrainType.snow,
                            baseUnlockChance = 0.5f,
                            baseWaveEffort = 12,
                            baseDamage = 15,
                            baseBlock = 2.5f,
                            baseEnemyStats = 30,
                            minibossMultFactor = 1.6,
                            bossMultFactor = 2,
                            minionMultFactor = 1.33,
                            enemiesEncountered = new List<int>() { 206, 600, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610 },
                            miniBossesEncountered = new List<int> { 680, 681, 682, 683 },
                            boss = new List<int> { 695 },
                            waveThresholds = new List<int> { 10, 20, 30, 40, 50 },
                            thresholdDescription = new List<string>
                            { "250 Frozen Logs", "1.05x All Wood Production", "New Expedition Type", "New Research Project", "Blacksmith Forge" },
                            perNewBattleBonus = new Resource(ResourceType.mullets5, 6),
                            perRepeatBattleBonus = new Resource(ResourceType.wood4, 1),
                            powerIncreasePerBattle = 1.06,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.0075)
                                }
                            }
                        };
                }
                // Reached when type is trial or any other type without a case at level 2; the
                // method then returns null.
                break;
            // Level 3 also lists five types.
            case 3:
                // Inner switch for level 3, with the same five types as level 2.
                switch (type)
                {
                        // The first level whose matDrops lists eight entries: the five at 1d, the
                        // 0.6 and 0.25 entries as before, and a new one at 0.04. This eight-entry
                        // shape holds for the levels 3 to 11 overworlds, dungeons and secrets, and
                        // level 12 adds a sixth 1d entry.
                        case MapType.overworld:
                        // Keeps three waves but raises baseWaveEffort to 400. usableDrops grows to
                        // eight entries and equipDrops to twelve, with id 119 at 0.025 where most
                        // of its neighbours get 0.05.
                        return new MapData
                        {
                            mapLevel = 3,
                            mapType = MapType.overworld,
                            mapName = "The Five Lands",
                            mapDesc = "The sequel to The Four Lands, itself a sequel to The Three Lands.  A generic fantasy landscape filled with common fantasy enemy tropes.",
                            terrainType = MapTerrainType.grass,
                            baseUnlockChance = 1,
                            waves = 3,
                            baseWaveEffort = 400,
                            baseDamage = 11,
                            baseBlock = 1.25f,
                            baseEnemyStats = 24,
                            minibossMultFactor = 1.62,
                            enemiesEncountered = new List<int>() { 300, 301, 302, 303, 304, 305, 306, 307, 308, 309, 310 },
                            miniBossesEncountered = new List<int> { 380, 381, 382 },
                            baseMatDrop = 0.025,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.005)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10300, 1d),
                                    new Drop(10301, 1d),
                                    new Drop(10302, 1d),
                                    new Drop(10303, 1d),
                                    new Drop(10304, 1d),
                                    new Drop(80300, 0.6),
                                    new Drop(90300, 0.25),
                                    new Drop(99030, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1091, 0.03), 
                                    new Drop(1110, 0.015), new Drop(1071, 0.015), 
                                    new Drop(1000, 0.02), new Drop(1010, 0.02), new Drop(1030, 0.02),
                                    new Drop(1050, 0.01), new Drop(1400, 0.01)
                                    
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(110, 0.05), new Drop(111, 0.05), new Drop(112, 0.05),
                                    new Drop(113, 0.05), new Drop(114, 0.05), new Drop(115, 0.05), new Drop(116, 0.05), new Drop(117, 0.05),
                                    new Drop(118, 0.05), new Drop(119, 0.025), new Drop(120, 0.05), new Drop(121, 0.05)
                                }
                            }
                        };
                        // The first dungeon with building terrain; the dungeons at levels 8, 9 and
                        // 11 use it too.
                        case MapType.dungeon:
                        // An 8x9 grid on two floors whose boss list holds 390, the same as the
                        // level 3 secret. equipDrops puts most second arguments at 0.25, against
                        // 0.05 for the level 3 overworld, with 119 at 0.1 and 120 and 121 at 0.2.
                        return new MapData
                        {
                            mapLevel = 3,
                            mapType = MapType.dungeon,
                            mapName = "Paranoidor",
                            mapDesc = "A castle occupied by a single dirty hermit who may or may not be going crazy as the last of his kind... and monsters who want to eat your face.",
                            terrainType = MapTerrainType.building,
                            effortRequiredToUnlock = 0.01f,
                            max_x = 8,
                            max_y = 9,
                            floors = 2,
                            baseDamage = 13,
                            baseBlock = 2,
                            baseEnemyStats = 32,
                            minibossMultFactor = 1.6,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 300, 301, 302, 303, 304, 305, 306, 307, 308, 309, 310 },
                            miniBossesEncountered = new List<int> { 380, 381, 382 },
                            boss = new List<int> { 390 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 12),
                            pointsPerCompletion = 3,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.ore, 1000), new Resource(ResourceType.gems, 500) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving3, 40), new Resource(ResourceType.diving4, 10) },
                            baseMatDrop = 0.03,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.006)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10300, 1d),
                                    new Drop(10301, 1d),
                                    new Drop(10302, 1d),
                                    new Drop(10303, 1d),
                                    new Drop(10304, 1d),
                                    new Drop(80300, 0.6),
                                    new Drop(90300, 0.25),
                                    new Drop(99030, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1091, 0.04),
                                    new Drop(1110, 0.02), new Drop(1071, 0.02),
                                    new Drop(1000, 0.02), new Drop(1010, 0.02), new Drop(1030, 0.02),
                                    new Drop(1050, 0.01), new Drop(1400, 0.01), new Drop(1600, 0.01)

                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(110, 0.25), new Drop(111, 0.25), new Drop(112, 0.25),
                                    new Drop(113, 0.25), new Drop(114, 0.25), new Drop(115, 0.25), new Drop(116, 0.25), new Drop(117, 0.25),
                                    new Drop(118, 0.25), new Drop(119, 0.1), new Drop(120, 0.2), new Drop(121, 0.2)
                                }
                            }
                        };
                        // strongerEnemies 0.25 and fewerRoamers 0.5, paired by index. fewerRoamers
                        // appears only here.
                        case MapType.secret:
                        // baseWaveEffort 850, and a minibossMultFactor of 1.88, the highest
                        // miniboss factor at level 3. Its enemy, miniboss and boss lists are
                        // identical to the level 3 dungeon's.
                        return new MapData
                        {
                            mapLevel = 3,
                            mapType = MapType.secret,
                            mapName = "Skull Mountain",
                            mapDesc = "The rundown former base of some baddy called the Larlock Word",
                            terrainType = MapTerrainType.mountains,
                            baseUnlockChance = 0.5f,
                            waves = 3,
                            baseWaveEffort = 850,
                            baseDamage = 15,
                            baseBlock = 3f,
                            baseEnemyStats = 40,
                            minibossMultFactor = 1.88,
                            bossMultFactor = 2.05,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 300, 301, 302, 303, 304, 305, 306, 307, 308, 309, 310 },
                            miniBossesEncountered = new List<int> { 380, 381, 382 },
                            boss = new List<int> { 390 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.fewerRoamers },
                            modifierValue = new List<double>() { 0.25, 0.5 },
                            baseMatDrop = 0.033,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.007)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10300, 1d),
                                    new Drop(10301, 1d),
                                    new Drop(10302, 1d),
                                    new Drop(10303, 1d),
                                    new Drop(10304, 1d),
                                    new Drop(80300, 0.6),
                                    new Drop(90300, 0.25),
                                    new Drop(99030, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1001, 0.01),
                                    new Drop(1111, 0.01), new Drop(1031, 0.01), new Drop(1050, 0.01), 
                                    new Drop(1420, 0.01), new Drop(1520, 0.01), new Drop(1600, 0.01)

                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(110, 0.1), new Drop(111, 0.1), new Drop(112, 0.1),
                                    new Drop(113, 0.1), new Drop(114, 0.1), new Drop(115, 0.1), new Drop(116, 0.1), new Drop(117, 0.1),
                                    new Drop(118, 0.1), new Drop(119, 0.075), new Drop(120, 0.2), new Drop(121, 0.2)
                                }
                            }
                        };
                        // The only tunnel whose matDrops holds two full groups of eight entries:
                        // first the ids used by level 3's maps, then those used by level 4's. Both
                        // groups use 0.75, 0.33 and 0.06 for their three lower entries, instead of
                        // the 0.6, 0.25 and 0.04 used elsewhere.
                        case MapType.tunnel:
                        // Mixes enemies. Its enemy list draws ids from both the level 3 and level
                        // 4 overworld lists, its minibosses add 380 to level 4's 480 to 482, and
                        // its boss 495 is the level 4 dungeon's boss. The grid is 10x9, with
                        // killsRequired 90 and spaceAwarded 70.
                        return new MapData
                        {
                            mapLevel = 3,
                            mapType = MapType.tunnel,
                            mapName = "Deep Shaft",
                            mapDesc = "A shaft that goes deep into the mountain... real deep.  But somehow a bunch of nature critters has made this their home and they won't let you coexist, so it is time to clear them out.",
                            terrainType = MapTerrainType.cave,
                            max_x = 10,
                            max_y = 9,
                            floors = 1,
                            killsRequired = 90,
                            explorePrecentRequired = 0.92f,
                            baseDamage = 25,
                            baseBlock = 5f,
                            baseEnemyStats = 70,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 302, 306, 307, 308, 309, 400, 401, 402, 403, 404, 405, 406, 407, 408, 409, 410 },
                            miniBossesEncountered = new List<int> { 380, 480, 481, 482 },
                            boss = new List<int> { 495 },
                            spaceAwarded = 70,
                            baseMatDrop = 0.03,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.005)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10300, 1d),
                                    new Drop(10301, 1d),
                                    new Drop(10302, 1d),
                                    new Drop(10303, 1d),
                                    new Drop(10304, 1d),
                                    new Drop(80300, 0.75),
                                    new Drop(90300, 0.33),
                                    new Drop(99030, 0.06),

                                    new Drop(10400, 1d),
                                    new Drop(10401, 1d),
                                    new Drop(10402, 1d),
                                    new Drop(10403, 1d),
                                    new Drop(10404, 1d),
                                    new Drop(80400, 0.75),
                                    new Drop(90400, 0.33),
                                    new Drop(99040, 0.06)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1002, 0.01),
                                    new Drop(1012, 0.01), new Drop(1031, 0.01), new Drop(1050, 0.01), 
                                    new Drop(1071, 0.01), new Drop(1092, 0.01), new Drop(1111, 0.01)

                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(130, 0.05), new Drop(131, 0.05),
                                    new Drop(132, 0.05), new Drop(133, 0.05),
                                    new Drop(139, 0.1), new Drop(140, 0.1)
                                }
                            }
                        };
                        // Six thresholds, 10 to 60, paired with six descriptions, making this the
                        // first infinity entry with more than five.
                        case MapType.infinity:
                        // Its enemies come from several id ranges used elsewhere, and its boss 895
                        // is shared with the level 8 dungeon and secret. baseWaveEffort 8 is lower
                        // than level 2's 12, and powerIncreasePerBattle is 1.065. rareEnemies is
                        // again its only drop table.
                        return new MapData
                        {
                            mapLevel = 3,
                            mapType = MapType.infinity,
                            mapName = "Sorry to Bug You",
                            mapDesc = "Is there anything worse than an infinite amount of bugs?",
                            terrainType = MapTerrainType.swamp,
                            baseUnlockChance = 0.4f,
                            baseWaveEffort = 8,
                            baseDamage = 18,
                            baseBlock = 3,
                            baseEnemyStats = 25,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 308, 405, 407, 408, 504, 505, 506, 507, 510, 808 },
                            miniBossesEncountered = new List<int> { 380, 482, 580, 583 },
                            boss = new List<int> { 895 },
                            waveThresholds = new List<int> { 10, 20, 30, 40, 50, 60 },
                            thresholdDescription = new List<string>
                            { "Distiller Unlock", "1.05x All Ore Production", "+1 Available Expedition", "Alchemy Vat Unlock", "New Artifact", "New Book" },
                            perNewBattleBonus = new Resource(ResourceType.mullets5, 8),
                            perRepeatBattleBonus = new Resource(ResourceType.mullets3, 5),
                            powerIncreasePerBattle = 1.065,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5003, 0.0075)
                                }
                            }
                        };
                }
                // Level 3 has no trial case, so that type ends here and returns null.
                break;
            // Level 4 lists five types. The inner switch below is indented one step less than its
            // neighbours, which has no effect on control flow.
            case 4:
            // Inner switch for level 4, with the same five types as levels 2 and 3.
            switch (type)
            {
                // The first overworld with four waves. Overworlds keep four waves through level 6,
                // have five from level 7 to 11, and six at level 12.
                case MapType.overworld:
                    // baseWaveEffort 700 and baseEnemyStats 42. equipDrops has fourteen entries:
                    // id 4 at 0.05 first, then nine ids at 0.1 and four at 0.025.
                    return new MapData
                    {
                        mapLevel = 4,
                        mapType = MapType.overworld,
                        mapName = "The Doongocks",
                        mapDesc = "A forested area near the coast where a seemingly abandoned town is being reclaimed by foliage - seems like a great place for an adventure.",
                        terrainType = MapTerrainType.forest,
                        baseUnlockChance = 1,
                        waves = 4,
                        baseWaveEffort = 700,
                        baseDamage = 18,
                        baseBlock = 3.5f,
                        baseEnemyStats = 42,
                        minibossMultFactor = 1.75,
                        enemiesEncountered = new List<int>() { 400, 401, 402, 403, 404, 405, 406, 407, 408, 409, 410 },
                        miniBossesEncountered = new List<int> { 480, 481, 482 },
                        baseMatDrop = 0.025,
                        rareEnemies = new DropTable()
                        {
                            drops = new List<Drop>()
                            {
                                new Drop(5000, 0.005)
                            }
                        },
                        matDrops = new DropTable()
                        {
                            drops = new List<Drop>
                            {
                                new Drop(10400, 1d),
                                new Drop(10401, 1d),
                                new Drop(10402, 1d),
                                new Drop(10403, 1d),
                                new Drop(10404, 1d),
                                new Drop(80400, 0.6),
                                new Drop(90400, 0.25),
                                new Drop(99040, 0.04)
                            }
                        },
                        usableDrops = new DropTable()
                        {
                            drops = new List<Drop>() {
                                new Drop(1071, 0.01), new Drop(1091, 0.015), new Drop(1110, 0.01),
                                new Drop(1001, 0.01), new Drop(1011, 0.01), new Drop(1031, 0.01),
                                new Drop(1400, 0.01), new Drop(1420, 0.01), new Drop(1500, 0.01), new Drop(1600, 0.01)
                            }
                        },
                        equipDrops = new DropTable()
                        {
                            drops = new List<Drop>
                            {
                                new Drop(4, 0.05),
                                new Drop(110, 0.1), new Drop(111, 0.1), new Drop(112, 0.1), new Drop(113, 0.1), new Drop(114, 0.1),
                                new Drop(115, 0.1), new Drop(116, 0.1), new Drop(117, 0.1), new Drop(118, 0.1),
                                new Drop(130, 0.025), new Drop(131, 0.025), new Drop(132, 0.025), new Drop(133, 0.025)
                            }
                        }
                    };
                // A 9x10 grid on two floors, and the first dungeon with four miniboss ids, 480 to
                // 483.
                case MapType.dungeon:
                    // equipDrops holds 22 entries written out of numeric order, and the List keeps
                    // them in that written order. Most ids get 0.15, id 4 gets 0.2, and the rest
                    // get 0.02 or 0.03.
                    return new MapData
                    {
                        mapLevel = 4,
                        mapType = MapType.dungeon,
                        mapName = "Under the Wishing Well",
                        mapDesc = "A system of boobytrapped tunnels under the Doongocks that has become infested with 12-year-olds looking for treasure.",
                        terrainType = MapTerrainType.cave,
                        effortRequiredToUnlock = 0.01f,
                        max_x = 9,
                        max_y = 10,
                        floors = 2,
                        baseDamage = 21,
                        baseBlock = 4f,
                        baseEnemyStats = 52,
                        minibossMultFactor = 1.75,
                        bossMultFactor = 2,
                        minionMultFactor = 1.35,
                        enemiesEncountered = new List<int>() { 1, 400, 401, 402, 403, 404, 405, 406, 407, 408, 409, 410 },
                        miniBossesEncountered = new List<int> { 480, 481, 482, 483 },
                        boss = new List<int> { 495 },
                        baseDiveTime = CustomFunctions.TimeInSeconds(0, 15),
                        pointsPerCompletion = 4,
                        standardDiveRewards = new List<Resource> { new Resource(ResourceType.gems, 800), new Resource(ResourceType.runestones, 400) },
                        uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving4, 35), new Resource(ResourceType.diving5, 10) },
                        baseMatDrop = 0.03,
                        rareEnemies = new DropTable()
                        {
                            drops = new List<Drop>()
                            {
                                new Drop(5000, 0.006)
                            }
                        },
                        matDrops = new DropTable()
                        {
                            drops = new List<Drop>
                            {
                                new Drop(10400, 1d),
                                new Drop(10401, 1d),
                                new Drop(10402, 1d),
                                new Drop(10403, 1d),
                                new Drop(10404, 1d),
                                new Drop(80400, 0.6),
                                new Drop(90400, 0.25),
                                new Drop(99040, 0.04)
                            }
                        },
                        usableDrops = new DropTable()
                        {
                            drops = new List<Drop>() {
                                new Drop(1001, 0.01),
                                new Drop(1011, 0.015), new Drop(1031, 0.01), new Drop(1051, 0.01),
                                new Drop(1130, 0.005), new Drop(1170, 0.005),
                                new Drop(1500, 0.01), new Drop(1520, 0.01)
                            }
                        },
                        equipDrops = new DropTable()
                        {
                            drops = new List<Drop>
                            {
                                new Drop(130, 0.03), new Drop(135, 0.03), new Drop(136, 0.03), new Drop(137, 0.03), new Drop(138, 0.03), new Drop(139, 0.02), new Drop(134, 0.03), new Drop(140, 0.02),
                                new Drop(4, 0.2),
                                new Drop(110, 0.15), new Drop(111, 0.15), new Drop(112, 0.15), new Drop(113, 0.15), new Drop(114, 0.15), new Drop(115, 0.15), new Drop(116, 0.15), 
                                new Drop(117, 0.15), new Drop(118, 0.15), new Drop(119, 0.15),
                                new Drop(131, 0.03), new Drop(132, 0.03), new Drop(133, 0.03)
                            }
                        }
                    };
                // strongerEnemies and slowerSkillCooldown, each paired with 0.25.
                case MapType.secret:
                    // Four waves at 1100 effort on lakes terrain, with enemy, miniboss and boss
                    // lists matching the level 4 dungeon's. The equipDrops list ends with a comma
                    // after its last Drop, which a C# collection initializer accepts.
                    return new MapData
                    {
                        mapLevel = 4,
                        mapType = MapType.secret,
                        mapName = "Three-Eyed Willy's Lair",
                        mapDesc = "A secluded and sealed off grotto that probably used to house a pirate ship or something.",
                        terrainType = MapTerrainType.lakes,
                        baseUnlockChance = 0.45f,
                        waves = 4,
                        baseWaveEffort = 1100,
                        baseDamage = 23,
                        baseBlock = 4.5f,
                        baseEnemyStats = 64,
                        minibossMultFactor = 1.75,
                        bossMultFactor = 2.05,
                        minionMultFactor = 1.35,
                        enemiesEncountered = new List<int>() { 1, 400, 401, 402, 403, 404, 405, 406, 407, 408, 409, 410 },
                        miniBossesEncountered = new List<int> { 480, 481, 482, 483 },
                        boss = new List<int> { 495 },
                        mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.slowerSkillCooldown },
                        modifierValue = new List<double>() { 0.25, 0.25 },
                        baseMatDrop = 0.033,
                        rareEnemies = new DropTable()
                        {
                            drops = new List<Drop>()
                            {
                                new Drop(5000, 0.007)
                            }
                        },
                        matDrops = new DropTable()
                        {
                            drops = new List<Drop>
                            {
                                new Drop(10400, 1d),
                                new Drop(10401, 1d),
                                new Drop(10402, 1d),
                                new Drop(10403, 1d),
                                new Drop(10404, 1d),
                                new Drop(80400, 0.6),
                                new Drop(90400, 0.25),
                                new Drop(99040, 0.04)
                            }
                        },
                        usableDrops = new DropTable()
                        {
                            drops = new List<Drop>() {
                                new Drop(1092, 0.01), new Drop(1111, 0.01), 
                                new Drop(1401, 0.01), new Drop(1421, 0.01), new Drop(1500, 0.015), new Drop(1601, 0.005)
                            }
                        },
                        equipDrops = new DropTable()
                        {
                            drops = new List<Drop>
                            {
                                new Drop(4, 0.1),
                                new Drop(130, 0.05), new Drop(131, 0.05), new Drop(132, 0.05), new Drop(133, 0.05), new Drop(134, 0.03), new Drop(135, 0.03), 
                                new Drop(136, 0.03), new Drop(137, 0.03), new Drop(138, 0.03), new Drop(139, 0.02), new Drop(140, 0.02),
                            }
                        }
                    };
                // Coloured Color.cyan. Its enemy, miniboss and boss lists are identical to the
                // level 6 dungeon's, while its matDrops uses the same ids as level 5's maps.
                case MapType.tunnel:
                    // A 10x11 grid with killsRequired 100, explorePrecentRequired 0.93f and
                    // spaceAwarded 75. Its baseDamage of 50 and baseEnemyStats of 100 are more
                    // than double the level 4 dungeon's 21 and 52. equipDrops holds eleven
                    // entries: nine at 0.07 and the last two at 0.02.
                    return new MapData
                    {
                        mapLevel = 4,
                        mapType = MapType.tunnel,
                        mapName = "Frosty Cavern",
                        mapDesc = "Someone left the AC on in here far too long and the entrace to this cavern frosted over, hiding it.  Now that you've found it, time to clear out the enemies, knock down the icicles, and get building.",
                        terrainType = MapTerrainType.cave,
                        dungeonColor = Color.cyan,
                        max_x = 10,
                        max_y = 11,
                        floors = 1,
                        killsRequired = 100,
                        explorePrecentRequired = 0.93f,
                        baseDamage = 50,
                        baseBlock = 10f,
                        baseEnemyStats = 100,
                        minibossMultFactor = 1.7,
                        bossMultFactor = 2,
                        minionMultFactor = 1.35,
                        enemiesEncountered = new List<int>() { 1, 600, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610 },
                        miniBossesEncountered = new List<int> { 680, 681, 682, 683 },
                        boss = new List<int> { 695 },
                        spaceAwarded = 75,
                        baseMatDrop = 0.028,
                        rareEnemies = new DropTable()
                        {
                            drops = new List<Drop>()
                            {
                                new Drop(5000, 0.005)
                            }
                        },
                        matDrops = new DropTable()
                        {
                            drops = new List<Drop>
                            {
                                new Drop(10500, 1d),
                                new Drop(10501, 1d),
                                new Drop(10502, 1d),
                                new Drop(10503, 1d),
                                new Drop(10504, 1d),
                                new Drop(80500, 0.6),
                                new Drop(90500, 0.25),
                                new Drop(99050, 0.04)
                            }
                        },
                        usableDrops = new DropTable()
                        {
                            drops = new List<Drop>() {
                                new Drop(1003, 0.01),
                                new Drop(1050, 0.01), new Drop(1071, 0.01), new Drop(1093, 0.01), new Drop(1112, 0.01)
                            }
                        },
                        equipDrops = new DropTable()
                        {
                            drops = new List<Drop>
                            {
                                new Drop(160, 0.07), new Drop(161, 0.07), new Drop(162, 0.07), new Drop(163, 0.07), new Drop(164, 0.07), new Drop(165, 0.07),
                                new Drop(166, 0.07), new Drop(167, 0.07), new Drop(168, 0.07), new Drop(169, 0.02), new Drop(170, 0.02)
                            }
                        }
                    };
                // baseUnlockChance 0.3f and baseWaveEffort 7, the lowest wave effort among the
                // infinity entries.
                case MapType.infinity:
                    // The first entry whose boss list holds two ids, 6030 and 6031; the level 8
                    // tunnel repeats these exact enemy, miniboss and boss lists. It sets no drop
                    // table of any kind, not even rareEnemies, and no baseMatDrop. Six thresholds
                    // line up with six descriptions, and powerIncreasePerBattle is 1.07.
                    return new MapData
                    {
                        mapLevel = 4,
                        mapType = MapType.infinity,
                        mapName = "Checkmate",
                        mapDesc = "Imagine playing chess, but the board is infinitely long and filled with an infinite number of opposing pieces.  That's what this is... with a little extra physical punishment.",
                        terrainType = MapTerrainType.chess,
                        baseUnlockChance = 0.3f,
                        baseWaveEffort = 7,
                        baseDamage = 24,
                        baseBlock = 6,
                        baseEnemyStats = 40,
                        minibossMultFactor = 1.69,
                        bossMultFactor = 2,
                        minionMultFactor = 1.33,
                        enemiesEncountered = new List<int>() { 6000, 6001, 6002, 6003, 6004, 6005, 6006, 6007 },
                        miniBossesEncountered = new List<int> { 6020, 6021 },
                        boss = new List<int> { 6030, 6031 },
                        waveThresholds = new List<int> { 10, 20, 30, 40, 50, 60 },
                        thresholdDescription = new List<string>
                        { "+1 Blacksmith Queue", "1.05x All Gem Production", "+25 Talent Points for All Heroes", "New Troll", "Garden Plot", "New Doughjough Activity" },
                        perNewBattleBonus = new Resource(ResourceType.mullets5, 10),
                        perRepeatBattleBonus = new Resource(ResourceType.mullets5, 1),
                        powerIncreasePerBattle = 1.07
                    };
            }
                // Only the trial, or a type with no case, reaches this break at level 4.
                break;
            // Level 5 lists five types, including an infinity entry that sets currentlyAvailable
            // to false.
            case 5:
                // Inner switch for level 5, with the same five types as level 4.
                switch(type)
                {
                    // The first overworld with a baseUnlockChance below 1, at 0.9f. The value then
                    // falls by 0.1 per level, down to 0.2f at level 12.
                    case MapType.overworld:
                        // The first use of defaultEnemyProperties: one SpecialProperty for
                        // resistPoison with 0.4. Levels 5 to 7 each use a single resistance per
                        // level across overworld, dungeon and secret: poison at 0.4, 0.45 and 0.5
                        // here, frozen at 0.5 throughout level 6, and burn at 0.5, 0.55 and 0.6 at
                        // level 7. Its enemy list starts with id 1, which the earlier overworlds
                        // do not list.
                        return new MapData
                        {
                            mapLevel = 5,
                            mapType = MapType.overworld,
                            mapName = "The Flameswamp",
                            mapDesc = "A dangerous swamp with flame squirts, thunder sand, and rodents (squirrels?) of fairly usual size.",
                            terrainType = MapTerrainType.swamp,
                            baseUnlockChance = 0.9f,
                            waves = 4,
                            baseWaveEffort = 1000,
                            baseDamage = 28,
                            baseBlock = 5f,
                            baseEnemyStats = 60,
                            minibossMultFactor = 1.75,
                            defaultEnemyProperties = new List<SpecialProperty>{ new SpecialProperty(GlobalModTypes.resistPoison, 0.4) },
                            enemiesEncountered = new List<int>() { 1, 500, 501, 502, 503, 504, 505, 506, 507, 508, 509, 510 },
                            miniBossesEncountered = new List<int> { 580, 581, 582, 583 },
                            baseMatDrop = 0.025,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.006)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() { new Drop(1051, 0.01),
                                new Drop(1092, 0.01),
                                new Drop(1111, 0.008),
                                new Drop(1130, 0.005),
                                new Drop(1170, 0.006),
                                new Drop(1200, 0.01), new Drop(1201, 0.005), new Drop(1202, 0.001)
                            }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10500, 1d),
                                    new Drop(10501, 1d),
                                    new Drop(10502, 1d),
                                    new Drop(10503, 1d),
                                    new Drop(10504, 1d),
                                    new Drop(80500, 0.6),
                                    new Drop(90500, 0.25),
                                    new Drop(99050, 0.04)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(5, 0.05),
                                    new Drop(130, 0.05), new Drop(131, 0.05), new Drop(132, 0.05), new Drop(133, 0.05), new Drop(134, 0.03), new Drop(135, 0.03), new Drop(136, 0.03), new Drop(137, 0.03), 
                                    new Drop(138, 0.03), new Drop(139, 0.02), new Drop(140, 0.02)
                                }
                            }
                        };
                    // effortRequiredToUnlock jumps here from 0.01f to 5, then rises to 10f, 20f,
                    // 30f, 40f, 50f, 70f and 90f by level 12. This is also the first dungeon with
                    // three floors. Levels 5 to 8 and 10 to 12 use three floors, while level 9
                    // goes back to two.
                    case MapType.dungeon:
                        // dungeonColor uses Unity's three-argument Color constructor, so alpha is
                        // 1; the level 12 dungeon reuses the same 0.07, 0.33, 0.07 values.
                        // equipDrops gives eleven ids 0.19 each, four more ids 0.02, and id 5
                        // 0.15.
                        return new MapData
                        {
                            mapLevel = 5,
                            mapType = MapType.dungeon,
                            mapName = "The Gorge of Despair",
                            mapDesc = "A very sad place that can just drain years of your life away, at least if you are strapped to that weird machine over there",
                            terrainType = MapTerrainType.cave,
                            effortRequiredToUnlock = 5,
                            dungeonColor = new Color(0.07f, 0.33f, 0.07f),
                            max_x = 8,
                            max_y = 9,
                            floors = 3,
                            baseDamage = 34,
                            baseBlock = 6f,
                            baseEnemyStats = 72,
                            minibossMultFactor = 1.75,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            defaultEnemyProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.resistPoison, 0.45) },
                            enemiesEncountered = new List<int>() { 1, 500, 501, 502, 503, 504, 505, 506, 507, 508, 509, 510 },
                            miniBossesEncountered = new List<int> { 580, 581, 582, 583 },
                            boss = new List<int> { 595 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 18),
                            pointsPerCompletion = 5,
                            standardDiveRewards = new List<Resource>{ new Resource(ResourceType.runestones, 500), new Resource(ResourceType.prints, 250) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving5, 30), new Resource(ResourceType.diving6, 10) },
                            baseMatDrop = 0.03,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5000, 0.005)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10500, 1d),
                                    new Drop(10501, 1d),
                                    new Drop(10502, 1d),
                                    new Drop(10503, 1d),
                                    new Drop(10504, 1d),
                                    new Drop(80500, 0.6),
                                    new Drop(90500, 0.25),
                                    new Drop(99050, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1051, 0.01),
                                    new Drop(1071, 0.01),
                                    new Drop(1092, 0.015), new Drop(1111, 0.01), new Drop(1150, 0.01), 
                                    new Drop(1170, 0.01), 
                                    new Drop(1200, 0.01), new Drop(1201, 0.01), new Drop(1202, 0.01), new Drop(1203, 0.01)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(130, 0.19), new Drop(131, 0.19), new Drop(132, 0.19), new Drop(133, 0.19), new Drop(134, 0.19), new Drop(135, 0.19),
                                    new Drop(136, 0.19), new Drop(137, 0.19), new Drop(138, 0.19), new Drop(139, 0.19), new Drop(140, 0.19),
                                    new Drop(160, 0.02), new Drop(161, 0.02), new Drop(162, 0.02), new Drop(163, 0.02),
                                    new Drop(5, 0.15)
                                }
                            }
                        };
                    // Three modifiers: strongerEnemies 0.25, lowerHpRegen 0.6 and noItems 0. The 0
                    // still fills its slot, so the two lists stay aligned by index.
                    case MapType.secret:
                        // The first rareEnemies table with two entries: 304 at 0.1, then 5000 at
                        // 0.0055. Its usableDrops list ends with a comma after its last Drop. The
                        // enemy, miniboss and boss lists match the level 5 dungeon's, and
                        // resistPoison rises to 0.5.
                        return new MapData
                        {
                            mapLevel = 5,
                            mapType = MapType.secret,
                            mapName = "Cliffs of Craziness",
                            mapDesc = "A rocky area with super tall and steep cliffs.  Climbing them would be inconceivable.",
                            terrainType = MapTerrainType.mountains,
                            baseUnlockChance = 0.4f,
                            waves = 4,
                            baseWaveEffort = 1400,
                            baseDamage = 39,
                            baseBlock = 7f,
                            baseEnemyStats = 84,
                            minibossMultFactor = 1.75,
                            bossMultFactor = 2.05,
                            minionMultFactor = 1.35,
                            defaultEnemyProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.resistPoison, 0.5) },
                            enemiesEncountered = new List<int>() { 1, 500, 501, 502, 503, 504, 505, 506, 507, 508, 509, 510 },
                            miniBossesEncountered = new List<int> { 580, 581, 582, 583 },
                            boss = new List<int> { 595 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.lowerHpRegen, MapModifier.noItems },
                            modifierValue = new List<double>() { 0.25, 0.6, 0 },
                            baseMatDrop = 0.032,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(304, 0.1),
                                    new Drop(5000, 0.0055)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10500, 1d),
                                    new Drop(10501, 1d),
                                    new Drop(10502, 1d),
                                    new Drop(10503, 1d),
                                    new Drop(10504, 1d),
                                    new Drop(80500, 0.6),
                                    new Drop(90500, 0.25),
                                    new Drop(99050, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1002, 0.005), new Drop(1012, 0.005),
                                    new Drop(1032, 0.005), new Drop(1052, 0.005), new Drop(1072, 0.01),
                                    new Drop(1131, 0.002), new Drop(1150, 0.002),
                                    new Drop(1200, 0.015), new Drop(1201, 0.0075), new Drop(1202, 0.0025), 
                                    new Drop(1203, 0.0012),
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(5, 0.09),
                                    new Drop(160, 0.1), new Drop(161, 0.1), new Drop(162, 0.1), new Drop(163, 0.1), new Drop(164, 0.07), new Drop(165, 0.07),
                                    new Drop(166, 0.07), new Drop(167, 0.07), new Drop(168, 0.07), new Drop(169, 0.02), new Drop(170, 0.02)
                                }
                            }
                        };
                    // Coloured Color.red. Its enemy, miniboss and boss lists are identical to the
                    // level 7 dungeon's, and its matDrops ids are the ones the level 7 maps use.
                    case MapType.tunnel:
                        // An 11x12 grid with killsRequired 125, explorePrecentRequired 0.94f and
                        // spaceAwarded 80. Its rareEnemies id, 5001, differs from the 5000 used by
                        // the other level 5 maps and matches the id used by most maps from level 6
                        // on.
                        return new MapData
                        {
                            mapLevel = 5,
                            mapType = MapType.tunnel,
                            mapName = "Farty Furnace",
                            mapDesc = "These tunnels are not well ventilated - combine that with all the heat from these massive monster farts and you get this lava ridden stench disaster.  I'd hate to be the NPC that has a building here.",
                            terrainType = MapTerrainType.cave,
                            dungeonColor = Color.red,
                            max_x = 11,
                            max_y = 12,
                            floors = 1,
                            killsRequired = 125,
                            explorePrecentRequired = 0.94f,
                            baseDamage = 80,
                            baseBlock = 20f,
                            baseEnemyStats = 140,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 700, 701, 702, 703, 704, 705, 706, 707, 708, 709, 710 },
                            miniBossesEncountered = new List<int> { 780, 781, 782, 783 },
                            boss = new List<int> { 795 },
                            spaceAwarded = 80,
                            baseMatDrop = 0.026,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.005)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10700, 1d),
                                    new Drop(10701, 1d),
                                    new Drop(10702, 1d),
                                    new Drop(10703, 1d),
                                    new Drop(10704, 1d),
                                    new Drop(80700, 0.6),
                                    new Drop(90700, 0.25),
                                    new Drop(99070, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1004, 0.01),
                                    new Drop(1051, 0.01), new Drop(1072, 0.01), new Drop(1094, 0.01), new Drop(1113, 0.01),
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(190, 0.05), new Drop(191, 0.05), new Drop(192, 0.05), new Drop(193, 0.05), 
                                    new Drop(199, 0.02), new Drop(200, 0.02), new Drop(201, 0.02), new Drop(202, 0.02)
                                }
                            }
                        };
                    // One of four entries in this method that set currentlyAvailable to false; the
                    // others are the level 6 infinity and the level 10 and 11 tunnels.
                    case MapType.infinity:
                        // Apart from its names, it sets terrain, baseUnlockChance 0.2f, five
                        // threshold descriptions and perNewBattleBonus. Every field it does not
                        // name, such as the enemy lists and the stat fields, keeps MapData's
                        // default.
                        return new MapData
                        {
                            mapLevel = 5,
                            mapType = MapType.infinity,
                            mapName = "TBD",
                            mapDesc = "TBD",
                            terrainType = MapTerrainType.swamp,
                            baseUnlockChance = 0.2f,
                            thresholdDescription = new List<string>
                            { "???", "1.05x All Runestone Production", "???", "???", "???" },
                            perNewBattleBonus = new Resource(ResourceType.mullets5, 10),
                            currentlyAvailable = false
                        };
                }
                // Trial, or any type without a case, ends here at level 5 and returns null.
                break;
            // Level 6 lists five types.
            case 6:
                // Inner switch for level 6, the last level with an infinity case.
                switch(type)
                {
                    // Uses snow terrain like the level 2 infinity entry, and its enemy list is the
                    // same list that entry uses.
                    case MapType.overworld:
                        // baseUnlockChance 0.8f, four waves at 1300 effort, and resistFrozen 0.5
                        // as its default enemy property. equipDrops gives id 6 0.045, alongside
                        // four ids at 0.1, five at 0.07 and two at 0.02.
                        return new MapData
                        {
                            mapLevel = 6,
                            mapType = MapType.overworld,
                            mapName = "Alwayswinter Wood",
                            mapDesc = "How does any of the foliage stay alive if it is always winter?  Seems implausible.",
                            terrainType = MapTerrainType.snow,
                            baseUnlockChance = 0.8f,
                            baseDamage = 42,
                            baseBlock = 8f,
                            waves = 4,
                            baseWaveEffort = 1300,
                            baseEnemyStats = 90,
                            minibossMultFactor = 1.7,
                            defaultEnemyProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.resistFrozen, 0.5) },
                            enemiesEncountered = new List<int>() { 206, 600, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610 },
                            miniBossesEncountered = new List<int> { 680, 681, 682, 683 },
                            baseMatDrop = 0.02,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.004)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10600, 1d),
                                    new Drop(10601, 1d),
                                    new Drop(10602, 1d),
                                    new Drop(10603, 1d),
                                    new Drop(10604, 1d),
                                    new Drop(80600, 0.6),
                                    new Drop(90600, 0.25),
                                    new Drop(99060, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1002, 0.01),
                                    new Drop(1012, 0.01), new Drop(1032, 0.01), new Drop(1052, 0.01), new Drop(1131, 0.005), 
                                    new Drop(1150, 0.005),
                                    new Drop(1190, 0.01), new Drop(1191, 0.005), new Drop(1192, 0.002),
                                    new Drop(1401, 0.005), new Drop(1421, 0.005), new Drop(1521, 0.004)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(160, 0.1), new Drop(161, 0.1), new Drop(162, 0.1), new Drop(163, 0.1), new Drop(164, 0.07), new Drop(165, 0.07),
                                    new Drop(166, 0.07), new Drop(167, 0.07), new Drop(168, 0.07), new Drop(169, 0.02), new Drop(170, 0.02), new Drop(6, 0.045)
                                }
                            }
                        };
                    // effortRequiredToUnlock 10f, with a dungeonColor built from 0.35, 0.84 and
                    // 0.95 (alpha 1).
                    case MapType.dungeon:
                        // A 9x9 grid on three floors. From this level on, uniqueDiveRewards holds
                        // three or more Resources: here diving1, diving6 and diving7 at 50, 25 and
                        // 10. standardDiveRewards moves on to prints and turds.
                        return new MapData
                        {
                            mapLevel = 6,
                            mapType = MapType.dungeon,
                            mapName = "Gauntletgrim",
                            mapDesc = "This place has really short ceilings, like it was made for kids or, uh, Dwarves.  Can I say Dwarves?  Elf needs food, badly!",
                            terrainType = MapTerrainType.cave,
                            dungeonColor = new Color(0.35f, 0.84f, 0.95f),
                            effortRequiredToUnlock = 10f,
                            max_x = 9,
                            max_y = 9,
                            floors = 3,
                            baseDamage = 50,
                            baseBlock = 10f,
                            baseEnemyStats = 105,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            defaultEnemyProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.resistFrozen, 0.5) },
                            enemiesEncountered = new List<int>() { 1, 600, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610 },
                            miniBossesEncountered = new List<int> { 680, 681, 682, 683 },
                            boss = new List<int> { 695 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 21),
                            pointsPerCompletion = 6,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.prints, 300), new Resource(ResourceType.turds, 50) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving1, 50), new Resource(ResourceType.diving6, 25), new Resource(ResourceType.diving7, 10) },
                            baseMatDrop = 0.025,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.0045)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10600, 1d),
                                    new Drop(10601, 1d),
                                    new Drop(10602, 1d),
                                    new Drop(10603, 1d),
                                    new Drop(10604, 1d),
                                    new Drop(80600, 0.6),
                                    new Drop(90600, 0.25),
                                    new Drop(99060, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1052, 0.01),
                                    new Drop(1072, 0.01), new Drop(1190, 0.012), new Drop(1191, 0.006), new Drop(1192, 0.0025), new Drop(1193, 0.001),
                                    new Drop(1401, 0.007), 
                                    new Drop(1601, 0.009), new Drop(1610, 0.002)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(160, 0.18), new Drop(161, 0.18), new Drop(162, 0.18), new Drop(163, 0.18), new Drop(164, 0.12), new Drop(165, 0.12),
                                    new Drop(166, 0.12), new Drop(167, 0.12), new Drop(168, 0.12), new Drop(169, 0.06), new Drop(170, 0.06), new Drop(6, 0.14)
                                }
                            }
                        };
                    // Three modifiers: strongerEnemies 0.3, moreBosses 1.0 and slowerSkillCooldown
                    // 0.33.
                    case MapType.secret:
                        // Its enemy list omits id 1; otherwise its enemy, miniboss and boss lists
                        // match the level 6 dungeon's. baseUnlockChance is 0.35f with four waves
                        // at 1800 effort, and equipDrops has seven entries.
                        return new MapData
                        {
                            mapLevel = 6,
                            mapType = MapType.secret,
                            mapName = "Icegustbreeze Dale",
                            mapDesc = "As one would expect from the name, this place is pretty chilly.  Better bundle up!",
                            terrainType = MapTerrainType.snow,
                            baseUnlockChance = 0.35f,
                            waves = 4,
                            baseWaveEffort = 1800,
                            baseDamage = 60,
                            baseBlock = 11f,
                            baseEnemyStats = 120,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2.05,
                            minionMultFactor = 1.35,
                            defaultEnemyProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.resistFrozen, 0.5) },
                            enemiesEncountered = new List<int>() { 600, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610 },
                            miniBossesEncountered = new List<int> { 680, 681, 682, 683 },
                            boss = new List<int> { 695 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.moreBosses, MapModifier.slowerSkillCooldown },
                            modifierValue = new List<double>() { 0.3, 1.0, 0.33 },
                            baseMatDrop = 0.025,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.005)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10600, 1d),
                                    new Drop(10601, 1d),
                                    new Drop(10602, 1d),
                                    new Drop(10603, 1d),
                                    new Drop(10604, 1d),
                                    new Drop(80600, 0.6),
                                    new Drop(90600, 0.25),
                                    new Drop(99060, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1093, 0.01), new Drop(1112, 0.01),
                                    new Drop(1170, 0.01),
                                    new Drop(1501, 0.01), new Drop(1610, 0.01)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(190, 0.01), new Drop(191, 0.01), new Drop(192, 0.01), new Drop(193, 0.01), 
                                    new Drop(169, 0.06), new Drop(170, 0.06), new Drop(6, 0.09)
                                }
                            }
                        };
                    // Green like the level 2 tunnel. Its enemy, miniboss and boss lists are
                    // identical to the level 5 dungeon's.
                    case MapType.tunnel:
                        // A 13x12 grid with killsRequired 150, explorePrecentRequired 0.95f and
                        // spaceAwarded 85. It sets no matDrops, unlike the level 1 to 5 tunnels;
                        // the level 7, 8, 10 and 11 tunnels set none either. equipDrops lists
                        // eight entries: four at 0.04 and four at 0.015.
                        return new MapData
                        {
                            mapLevel = 6,
                            mapType = MapType.tunnel,
                            mapName = "Moist Mine",
                            mapDesc = "Imagine a swamp in a cave, except instead of water making it swampy it is urine - that is what this tunnel is like",
                            terrainType = MapTerrainType.cave,
                            dungeonColor = Color.green,
                            max_x = 13,
                            max_y = 12,
                            floors = 1,
                            killsRequired = 150,
                            explorePrecentRequired = 0.95f,
                            baseDamage = 100,
                            baseBlock = 22.5f,
                            baseEnemyStats = 175,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 500, 501, 502, 503, 504, 505, 506, 507, 508, 509, 510 },
                            miniBossesEncountered = new List<int> { 580, 581, 582, 583 },
                            boss = new List<int> { 595 },
                            spaceAwarded = 85,
                            baseMatDrop = 0.025,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.0055)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1004, 0.01),
                                    new Drop(1013, 0.01), new Drop(1032, 0.01), new Drop(1051, 0.01), new Drop(1073, 0.01),
                                    new Drop(1094, 0.01),
                                    new Drop(1113, 0.01)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(210, 0.04), new Drop(211, 0.04), new Drop(212, 0.04), new Drop(213, 0.04),
                                    new Drop(219, 0.015), new Drop(220, 0.015), new Drop(221, 0.015), new Drop(222, 0.015)
                                }
                            }
                        };
                    // currentlyAvailable is false, as at level 5. perNewBattleBonus switches to
                    // mullets6 with 2, and baseUnlockChance is 0.15f, the lowest for an infinity
                    // entry.
                    case MapType.infinity:
                        // Sets five threshold descriptions and no waveThresholds. Every field it
                        // does not name keeps MapData's default.
                        return new MapData
                        {
                            mapLevel = 6,
                            mapType = MapType.infinity,
                            mapName = "TBD",
                            mapDesc = "TBD",
                            terrainType = MapTerrainType.swamp,
                            baseUnlockChance = 0.15f,
                            thresholdDescription = new List<string>
                            { "???", "1.05x All Blueprint Production", "???", "???", "???" },
                            perNewBattleBonus = new Resource(ResourceType.mullets6, 2),
                            currentlyAvailable = false
                        };
                }
                // Trial, or any type without a case, returns null after this break.
                break;
            // From level 7 to 11 only four types exist. With no infinity case,
            // GetMapData(MapType.infinity, 7) reaches the break at the end of this level and
            // returns null.
            case 7:
                // Inner switch for level 7: overworld, dungeon, secret and tunnel.
                switch (type)
                {
                    // The first overworld with five waves, on lava terrain.
                    case MapType.overworld:
                        // baseUnlockChance 0.7f, baseWaveEffort 1500 and resistBurn 0.5. Its enemy
                        // list is 204 followed by the same ids 700 to 710 as the level 7 dungeon.
                        // equipDrops gives all ten of its entries 0.04, and usableDrops ends with
                        // a comma after its last Drop.
                        return new MapData
                        {
                            mapLevel = 7,
                            mapType = MapType.overworld,
                            mapName = "Mustardfar",
                            mapDesc = "In a land far, far away, lava is everywhere, which is good for cooking hot dogs as long as you stay on the high ground.",
                            terrainType = MapTerrainType.lava,
                            baseUnlockChance = 0.7f,
                            waves = 5,
                            baseWaveEffort = 1500,
                            baseDamage = 64,
                            baseBlock = 12,
                            baseEnemyStats = 118,
                            minibossMultFactor = 1.7,
                            defaultEnemyProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.resistBurn, 0.5) },
                            enemiesEncountered = new List<int>() { 204, 700, 701, 702, 703, 704, 705, 706, 707, 708, 709, 710 },
                            miniBossesEncountered = new List<int> { 780, 781, 782, 783 },
                            baseMatDrop = 0.018,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.005)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10700, 1d),
                                    new Drop(10701, 1d),
                                    new Drop(10702, 1d),
                                    new Drop(10703, 1d),
                                    new Drop(10704, 1d),
                                    new Drop(80700, 0.6),
                                    new Drop(90700, 0.25),
                                    new Drop(99070, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1002, 0.015), new Drop(1003, 0.008), new Drop(1012, 0.015), new Drop(1032, 0.015), new Drop(1052, 0.01), new Drop(1093, 0.01),
                                    new Drop(1112, 0.01),
                                    new Drop(1180, 0.01), new Drop(1181, 0.005), new Drop(1182, 0.002),
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(190, 0.04), new Drop(191, 0.04), new Drop(192, 0.04), new Drop(193, 0.04),
                                    new Drop(194, 0.04), new Drop(195, 0.04), new Drop(196, 0.04), new Drop(197, 0.04),
                                    new Drop(198, 0.04), new Drop(7, 0.04)
                                }
                            }
                        };
                    // effortRequiredToUnlock 20f, with a dungeonColor built from 0.69, 0.1 and
                    // 0.1.
                    case MapType.dungeon:
                        // A 10x10 dungeon on three floors. pointsPerCompletion rises by two, from
                        // 6 to 8, where earlier levels rose by one. uniqueDiveRewards is diving2,
                        // diving7 and diving8 at 50, 20 and 10. equipDrops has fourteen entries:
                        // id 7 at 0.13, nine ids at 0.16 and four at 0.05.
                        return new MapData
                        {
                            mapLevel = 7,
                            mapType = MapType.dungeon,
                            mapName = "The Low Ground",
                            mapDesc = "Since the high ground is where you want to be, the low ground (underground in a lava area) is definitely where you DON'T want to be.",
                            terrainType = MapTerrainType.cave,
                            effortRequiredToUnlock = 20f,
                            dungeonColor = new Color(0.69f, 0.1f, 0.1f),
                            max_x = 10,
                            max_y = 10,
                            floors = 3,
                            baseDamage = 75,
                            baseBlock = 14,
                            baseEnemyStats = 132,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            defaultEnemyProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.resistBurn, 0.55) },
                            enemiesEncountered = new List<int>() { 1, 700, 701, 702, 703, 704, 705, 706, 707, 708, 709, 710 },
                            miniBossesEncountered = new List<int> { 780, 781, 782, 783 },
                            boss = new List<int> { 795 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 24),
                            pointsPerCompletion = 8,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.turds, 75), new Resource(ResourceType.mullets2, 250) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving2, 50), new Resource(ResourceType.diving7, 20), new Resource(ResourceType.diving8, 10) },
                            baseMatDrop = 0.022,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.0055)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10700, 1d),
                                    new Drop(10701, 1d),
                                    new Drop(10702, 1d),
                                    new Drop(10703, 1d),
                                    new Drop(10704, 1d),
                                    new Drop(80700, 0.6),
                                    new Drop(90700, 0.25),
                                    new Drop(99070, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1072, 0.01), new Drop(1180, 0.015), new Drop(1181, 0.008),
                                    new Drop(1182, 0.005), new Drop(1183, 0.0025), new Drop(1171, 0.01),
                                    new Drop(1510, 0.01), new Drop(1530, 0.01), new Drop(1601, 0.01), new Drop(1610, 0.005)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(7, 0.13), new Drop(190, 0.16), new Drop(191, 0.16), new Drop(192, 0.16),
                                    new Drop(193, 0.16), new Drop(194, 0.16), new Drop(195, 0.16), new Drop(196, 0.16),
                                    new Drop(197, 0.16), new Drop(198, 0.16), new Drop(199, 0.05), new Drop(200, 0.05),
                                    new Drop(201, 0.05), new Drop(202, 0.05)
                                }
                            }
                        };
                    // strongerEnemies 0.3, only4heroes 1.0 and fewerEvents 0.5.
                    case MapType.secret:
                        // baseUnlockChance 0.3f with five waves at 2000 effort, and resistBurn
                        // reaches 0.6. Its enemy list is the overworld's without 204. usableDrops
                        // has seven entries, five of them at 0.002 or less.
                        return new MapData
                        {
                            mapLevel = 7,
                            mapType = MapType.secret,
                            mapName = "Anakid Landjogger's Hideout",
                            mapDesc = "A place where a whiney kid that hates sand went and built a base after being turned into an emo cyborg",
                            terrainType = MapTerrainType.lava,
                            baseUnlockChance = 0.3f,
                            waves = 5,
                            baseWaveEffort = 2000,
                            baseDamage = 84,
                            baseBlock = 16,
                            baseEnemyStats = 148,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2.05,
                            minionMultFactor = 1.35,
                            defaultEnemyProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.resistBurn, 0.6) },
                            enemiesEncountered = new List<int>() { 700, 701, 702, 703, 704, 705, 706, 707, 708, 709, 710 },
                            miniBossesEncountered = new List<int> { 780, 781, 782, 783 },
                            boss = new List<int> { 795 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.only4heroes, MapModifier.fewerEvents },
                            modifierValue = new List<double>() { 0.3, 1.0, 0.5 },
                            baseMatDrop = 0.024,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.006)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10700, 1d),
                                    new Drop(10701, 1d),
                                    new Drop(10702, 1d),
                                    new Drop(10703, 1d),
                                    new Drop(10704, 1d),
                                    new Drop(80700, 0.6),
                                    new Drop(90700, 0.25),
                                    new Drop(99070, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1013, 0.01), new Drop(1033, 0.007), new Drop(1053, 0.002), new Drop(1073, 0.001),
                                    new Drop(1093, 0.001), new Drop(1112, 0.001),new Drop(1522, 0.001)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(7, 0.08), new Drop(190, 0.06), new Drop(191, 0.06), new Drop(192, 0.06),
                                    new Drop(193, 0.06), new Drop(194, 0.06), new Drop(195, 0.06), new Drop(196, 0.06),
                                    new Drop(197, 0.06), new Drop(198, 0.06), new Drop(199, 0.03), new Drop(200, 0.03),
                                    new Drop(201, 0.03), new Drop(202, 0.03)
                                }
                            }
                        };
                    // Coloured Color.blue. Its enemy, miniboss and boss lists are identical to the
                    // level 10 dungeon's.
                    case MapType.tunnel:
                        // A 13x13 grid with killsRequired 195, explorePrecentRequired 0.96f and
                        // spaceAwarded 90. Its baseDamage of 145 and baseEnemyStats of 240 are
                        // well above the level 7 dungeon's 75 and 132. Its equipDrops repeats the
                        // level 6 tunnel's eight entries with the same second arguments.
                        return new MapData
                        {
                            mapLevel = 7,
                            mapType = MapType.tunnel,
                            mapName = "Soggy Shaft",
                            mapDesc = "This tunnel has flooded and a bunch of sea critter have taken up residence.  Clear them out so you can drain this place and build stuff.",
                            terrainType = MapTerrainType.cave,
                            dungeonColor = Color.blue,
                            max_x = 13,
                            max_y = 13,
                            floors = 1,
                            killsRequired = 195,
                            explorePrecentRequired = 0.96f,
                            baseDamage = 145,
                            baseBlock = 31,
                            baseEnemyStats = 240,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 1000, 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1009, 1010 },
                            miniBossesEncountered = new List<int> { 1080, 1081, 1082, 1083 },
                            boss = new List<int> { 1095 },
                            spaceAwarded = 90,
                            baseMatDrop = 0.024,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.006)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1005, 0.01),
                                    new Drop(1013, 0.01), new Drop(1032, 0.01), new Drop(1052, 0.01), new Drop(1073, 0.01),
                                    new Drop(1095, 0.01),
                                    new Drop(1114, 0.01)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(210, 0.04), new Drop(211, 0.04), new Drop(212, 0.04), new Drop(213, 0.04),
                                    new Drop(219, 0.015), new Drop(220, 0.015), new Drop(221, 0.015), new Drop(222, 0.015)
                                }
                            }
                        };
                }
                // Infinity, trial or any other type without a case ends here at level 7 and
                // returns null.
                break;
            // Level 8 lists the same four types as level 7.
            case 8:
                // Inner switch for level 8: overworld, dungeon, secret and tunnel.
                switch (type)
                {
                    // Neither this overworld nor level 9's sets defaultEnemyProperties. Those
                    // properties come back at level 10 as damageAll and defendAll.
                    case MapType.overworld:
                        // baseUnlockChance 0.6f, five waves at 1800 effort, on mountains terrain.
                        // equipDrops has id 8 at 0.035, nine ids at 0.06 and four at 0.03.
                        return new MapData
                        {
                            mapLevel = 8,
                            mapType = MapType.overworld,
                            mapName = "Middle Girth",
                            mapDesc = "A place of overly described fatness and a short ugly bald stooge yapping about \"his Precious\"",
                            terrainType = MapTerrainType.mountains,
                            baseUnlockChance = 0.6f,
                            waves = 5,
                            baseWaveEffort = 1800,
                            baseDamage = 85,
                            baseBlock = 18,
                            baseEnemyStats = 150,
                            minibossMultFactor = 1.7,
                            enemiesEncountered = new List<int>() { 800, 801, 802, 803, 804, 805, 806, 807, 808, 809, 810 },
                            miniBossesEncountered = new List<int> { 880, 881, 882, 883 },
                            baseMatDrop = 0.016,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.0055)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10800, 1d),
                                    new Drop(10801, 1d),
                                    new Drop(10802, 1d),
                                    new Drop(10803, 1d),
                                    new Drop(10804, 1d),
                                    new Drop(80800, 0.6),
                                    new Drop(90800, 0.25),
                                    new Drop(99080, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1004, 0.01), new Drop(1073, 0.01), new Drop(1132, 0.01), new Drop(1151, 0.01), new Drop(1171, 0.01),
                                    new Drop(1501, 0.008), new Drop(1602, 0.01), new Drop(1610, 0.01), new Drop(1611, 0.004)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(8, 0.035),
                                    new Drop(190, 0.06), new Drop(191, 0.06), new Drop(192, 0.06), new Drop(193, 0.06),
                                    new Drop(194, 0.06), new Drop(195, 0.06), new Drop(196, 0.06), new Drop(197, 0.06),
                                    new Drop(198, 0.06), new Drop(199, 0.03), new Drop(200, 0.03), new Drop(201, 0.03), new Drop(202, 0.03)
                                }
                            }
                        };
                    // effortRequiredToUnlock 30f, with a dungeonColor built from 0.56, 0.36 and
                    // 0.10.
                    case MapType.dungeon:
                        // An 11x11 dungeon on three floors. The TimeInSeconds argument rises by 4,
                        // to 28, instead of by 3. standardDiveRewards gains a third Resource:
                        // mullets2, wood2 and ore2 at 500, 250 and 125, each amount half the one
                        // before.
                        return new MapData
                        {
                            mapLevel = 8,
                            mapType = MapType.dungeon,
                            mapName = "The Tower of Isenturd",
                            mapDesc = "A tower owned by some old grouchy dude that is surrounded by walking trees that are fighting with orcs, for some dumb reason",
                            terrainType = MapTerrainType.building,
                            effortRequiredToUnlock = 30f,
                            dungeonColor = new Color(0.56f, 0.36f, 0.10f),
                            max_x = 11,
                            max_y = 11,
                            floors = 3,
                            baseDamage = 100,
                            baseBlock = 20,
                            baseEnemyStats = 165,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 800, 801, 802, 803, 804, 805, 806, 807, 808, 809, 810 },
                            miniBossesEncountered = new List<int> { 880, 881, 882, 883 },
                            boss = new List<int> { 895 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 28),
                            pointsPerCompletion = 10,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.mullets2, 500), new Resource(ResourceType.wood2, 250), new Resource(ResourceType.ore2, 125) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving3, 50), new Resource(ResourceType.diving8, 15), new Resource(ResourceType.diving9, 10) },
                            baseMatDrop = 0.02,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.006)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10800, 1d),
                                    new Drop(10801, 1d),
                                    new Drop(10802, 1d),
                                    new Drop(10803, 1d),
                                    new Drop(10804, 1d),
                                    new Drop(80800, 0.6),
                                    new Drop(90800, 0.25),
                                    new Drop(99080, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1003, 0.01),new Drop(1013, 0.01), new Drop(1033, 0.01), new Drop(1053, 0.01), new Drop(1094, 0.01),
                                    new Drop(1171, 0.015), 
                                    new Drop(1401, 0.01), new Drop(1421, 0.01), new Drop(1522, 0.005)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(8, 0.12),
                                    new Drop(199, 0.08), new Drop(200, 0.08), new Drop(201, 0.08), new Drop(202, 0.08),
                                    new Drop(210, 0.04), new Drop(211, 0.04), new Drop(212, 0.04), new Drop(213, 0.04)
                                }
                            }
                        };
                    // strongerEnemies drops to 0.15, while noItems and noSkills each carry 1.0.
                    case MapType.secret:
                        // baseUnlockChance 0.25f, with five waves at 2300 effort. Its enemy list
                        // omits id 1 but otherwise matches the level 8 dungeon's. equipDrops has
                        // only five entries.
                        return new MapData
                        {
                            mapLevel = 8,
                            mapType = MapType.secret,
                            mapName = "Mount Douche",
                            mapDesc = "A big ol' mountain that has a cavern inside where there is a pool of hot, bubbly saline solution that will dissolve cursed rings or anything really",
                            terrainType = MapTerrainType.mountains,
                            baseUnlockChance = 0.25f,
                            waves = 5,
                            baseWaveEffort = 2300,
                            baseDamage = 110,
                            baseBlock = 22,
                            baseEnemyStats = 175,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2.05,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 800, 801, 802, 803, 804, 805, 806, 807, 808, 809, 810 },
                            miniBossesEncountered = new List<int> { 880, 881, 882, 883 },
                            boss = new List<int> { 895 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.noItems, MapModifier.noSkills },
                            modifierValue = new List<double>() { 0.15, 1.0, 1.0 },
                            baseMatDrop = 0.022,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.007)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10800, 1d),
                                    new Drop(10801, 1d),
                                    new Drop(10802, 1d),
                                    new Drop(10803, 1d),
                                    new Drop(10804, 1d),
                                    new Drop(80800, 0.6),
                                    new Drop(90800, 0.25),
                                    new Drop(99080, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1003, 0.009), new Drop(1074, 0.009), 
                                    new Drop(1094, 0.009), new Drop(1113, 0.009),
                                    new Drop(1402, 0.009),new Drop(1422, 0.01), 
                                    new Drop(1502, 0.009), new Drop(1521, 0.009), new Drop(1611, 0.007)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(8, 0.075),
                                    new Drop(210, 0.04), new Drop(211, 0.04), new Drop(212, 0.04), new Drop(213, 0.04)
                                }
                            }
                        };
                    // Chess terrain, shared with the level 4 infinity entry, whose enemy, miniboss
                    // and two-id boss lists are repeated here exactly.
                    case MapType.tunnel:
                        // A 14x13 grid with killsRequired 200, explorePrecentRequired 0.965f and
                        // spaceAwarded 100. Its multipliers 1.69, 1.99 and 1.34 sit just below the
                        // 1.7, 2 and 1.35 of most tunnels. It sets no matDrops or equipDrops.
                        return new MapData
                        {
                            mapLevel = 8,
                            mapType = MapType.tunnel,
                            mapName = "Chess Creature Commode",
                            mapDesc = "You'd think that magically animated chess pieces wouldn't have to take dumps, but the smell around here tells you otherwise",
                            terrainType = MapTerrainType.chess,
                            max_x = 14,
                            max_y = 13,
                            floors = 1,
                            killsRequired = 200,
                            explorePrecentRequired = 0.965f,
                            baseDamage = 175,
                            baseBlock = 35,
                            baseEnemyStats = 280,
                            minibossMultFactor = 1.69,
                            bossMultFactor = 1.99,
                            minionMultFactor = 1.34,
                            enemiesEncountered = new List<int>() { 6000, 6001, 6002, 6003, 6004, 6005, 6006, 6007 },
                            miniBossesEncountered = new List<int> { 6020, 6021 },
                            boss = new List<int> { 6030, 6031 },
                            spaceAwarded = 100,
                            baseMatDrop = 0.023,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.007)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1005, 0.01),
                                    new Drop(1013, 0.01), new Drop(1033, 0.01), new Drop(1052, 0.01), new Drop(1073, 0.01),
                                    new Drop(1095, 0.01),
                                    new Drop(1114, 0.01)
                                }
                            }
                        };
                }
                // Infinity, trial or any other type without a case ends here at level 8 and
                // returns null.
                break;
            // Level 9 lists the same four types.
            case 9:
                // Inner switch for level 9: overworld, dungeon, secret and tunnel.
                switch (type)
                {
                    // baseUnlockChance 0.5f and baseMatDrop 0.014, on grass terrain.
                    case MapType.overworld:
                        // Five waves at 2100 effort with minibossMultFactor 1.69, and no
                        // defaultEnemyProperties, as at level 8. equipDrops has id 9 and four more
                        // ids at 0.03, then five ids at 0.02.
                        return new MapData
                        {
                            mapLevel = 9,
                            mapType = MapType.overworld,
                            mapName = "Turdnia",
                            mapDesc = "A magical place that has been chronicled to be full of turds, witches, talking mutant animals, and other nonsense, or at least it used to be, before people stopped believing",
                            terrainType = MapTerrainType.grass,
                            baseUnlockChance = 0.5f,
                            waves = 5,
                            baseWaveEffort = 2100,
                            baseDamage = 105,
                            baseBlock = 23,
                            baseEnemyStats = 190,
                            minibossMultFactor = 1.69,
                            enemiesEncountered = new List<int>() { 900, 901, 902, 903, 904, 905, 906, 907, 908, 909, 910 },
                            miniBossesEncountered = new List<int> { 980, 981, 982, 983 },
                            baseMatDrop = 0.014,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.006)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10900, 1d),
                                    new Drop(10901, 1d),
                                    new Drop(10902, 1d),
                                    new Drop(10903, 1d),
                                    new Drop(10904, 1d),
                                    new Drop(80900, 0.6),
                                    new Drop(90900, 0.25),
                                    new Drop(99090, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1013, 0.008), new Drop(1033, 0.008), new Drop(1053, 0.008),
                                    new Drop(1094, 0.008), new Drop(1113, 0.008),
                                    new Drop(1510, 0.006),new Drop(1522, 0.008), new Drop(1530, 0.008)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(9, 0.03),
                                    new Drop(210, 0.03), new Drop(211, 0.03), new Drop(212, 0.03), new Drop(213, 0.03),
                                    new Drop(214, 0.02), new Drop(215, 0.02), new Drop(216, 0.02), new Drop(217, 0.02), new Drop(218, 0.02)
                                }
                            }
                        };
                    // effortRequiredToUnlock 40f and no dungeonColor. It has two floors rather
                    // than three, on a 14x14 grid, the largest dungeon grid in this method.
                    case MapType.dungeon:
                        // bossMultFactor 1.95 and minionMultFactor 1.34. The TimeInSeconds
                        // argument is 32 and pointsPerCompletion is 12. Unique rewards are diving4
                        // at 50, with diving9 and diving10 at 10 each. equipDrops has fourteen
                        // entries, from 0.11 for id 9 down to 0.02.
                        return new MapData
                        {
                            mapLevel = 9,
                            mapType = MapType.dungeon,
                            mapName = "Cair Parasmell Ruins",
                            mapDesc = "Was a sweet castle a long ago, now it is just a pile of mossy stones with some stinky tunnels underneath because the four rulers suddenly left without telling anyone, like a bunch of jerks",
                            terrainType = MapTerrainType.building,
                            effortRequiredToUnlock = 40f,
                            max_x = 14,
                            max_y = 14,
                            floors = 2,
                            baseDamage = 120,
                            baseBlock = 24,
                            baseEnemyStats = 215,
                            minibossMultFactor = 1.69,
                            bossMultFactor = 1.95,
                            minionMultFactor = 1.34,
                            enemiesEncountered = new List<int>() { 1, 900, 901, 902, 903, 904, 905, 906, 907, 908, 909, 910 },
                            miniBossesEncountered = new List<int> { 980, 981, 982, 983 },
                            boss = new List<int> { 995 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 32),
                            pointsPerCompletion = 12,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.wood2, 500), new Resource(ResourceType.ore2, 250), new Resource(ResourceType.gems2, 125) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving4, 50), new Resource(ResourceType.diving9, 10), new Resource(ResourceType.diving10, 10) },
                            baseMatDrop = 0.018,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.0065)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10900, 1d),
                                    new Drop(10901, 1d),
                                    new Drop(10902, 1d),
                                    new Drop(10903, 1d),
                                    new Drop(10904, 1d),
                                    new Drop(80900, 0.6),
                                    new Drop(90900, 0.25),
                                    new Drop(99090, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1005, 0.009), new Drop(1074, 0.009),
                                    new Drop(1095, 0.009), new Drop(1114, 0.009),
                                    new Drop(1402, 0.009)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(9, 0.11),
                                    new Drop(210, 0.06), new Drop(211, 0.06), new Drop(212, 0.06), new Drop(213, 0.06),
                                    new Drop(214, 0.04), new Drop(215, 0.04), new Drop(216, 0.04), new Drop(217, 0.04), new Drop(218, 0.04),
                                    new Drop(219, 0.02), new Drop(220, 0.02), new Drop(221, 0.02), new Drop(222, 0.02)
                                }
                            }
                        };
                    // Four modifiers: strongerEnemies 0.25, slowerSkillCooldown 0.5, lowerHpRegen
                    // 0.5 and moreBosses 1.0. The list initializer spans two lines but forms a
                    // single list.
                    case MapType.secret:
                        // Uses level 6 enemy ids rather than level 9's. Its enemy list is the
                        // level 6 secret's, and its minibosses add 695, the boss of the level 6
                        // maps, to level 6's four minibosses. Its own boss is 996.
                        // baseUnlockChance is 0.2f, with five waves at 2600 effort.
                        return new MapData
                        {
                            mapLevel = 9,
                            mapType = MapType.secret,
                            mapName = "Pale Witch's Demense",
                            mapDesc = "A permanently cold place ruled by some crazy lady who employs small people, gives treats to kids as a means to enslave them, and turns creatures to stone.  Fun place.",
                            terrainType = MapTerrainType.snow,
                            baseUnlockChance = 0.2f,
                            waves = 5,
                            baseWaveEffort = 2600,
                            baseDamage = 130,
                            baseBlock = 25,
                            baseEnemyStats = 235,
                            minibossMultFactor = 1.69,
                            bossMultFactor = 2,
                            minionMultFactor = 1.34,
                            enemiesEncountered = new List<int>() { 600, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610 },
                            miniBossesEncountered = new List<int> { 680, 681, 682, 683, 695 },
                            boss = new List<int> { 996 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.slowerSkillCooldown,
                                MapModifier.lowerHpRegen, MapModifier.moreBosses },
                            modifierValue = new List<double>() { 0.25, 0.5, 0.5, 1.0 },
                            baseMatDrop = 0.02,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.007)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10900, 1d),
                                    new Drop(10901, 1d),
                                    new Drop(10902, 1d),
                                    new Drop(10903, 1d),
                                    new Drop(10904, 1d),
                                    new Drop(80900, 0.6),
                                    new Drop(90900, 0.25),
                                    new Drop(99090, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1004, 0.01), new Drop(1005, 0.01), new Drop(1014, 0.01),
                                    new Drop(1133, 0.01), new Drop(1172, 0.01),
                                    new Drop(1511, 0.01),new Drop(1531, 0.01), new Drop(1603, 0.01)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(9, 0.07),
                                    new Drop(210, 0.05), new Drop(211, 0.05), new Drop(212, 0.05), new Drop(213, 0.05),
                                    new Drop(214, 0.03), new Drop(215, 0.03), new Drop(216, 0.03), new Drop(217, 0.03), new Drop(218, 0.03),
                                    new Drop(219, 0.01), new Drop(220, 0.01), new Drop(221, 0.01), new Drop(222, 0.01)
                                }
                            }
                        };
                    // No dungeonColor. Its miniboss and boss ids match the level 11 dungeon's, and
                    // its enemy list holds the ids 1100 to 1110 plus 1115 and 1116.
                    case MapType.tunnel:
                        // A 14x14 grid with killsRequired 225, explorePrecentRequired 0.97f and
                        // spaceAwarded 125, the largest spaceAwarded in this method. Its matDrops
                        // uses the same ids as the level 11 maps, and its equipDrops repeats the
                        // level 9 secret's fourteen entries.
                        return new MapData
                        {
                            mapLevel = 9,
                            mapType = MapType.tunnel,
                            mapName = "Mech Mucus Mine",
                            mapDesc = "A tunnel that has been taken over by mechs and tainted with their gross byproducts.  And you thought living things smelled bad.",
                            terrainType = MapTerrainType.cave,
                            max_x = 14,
                            max_y = 14,
                            floors = 1,
                            killsRequired = 225,
                            explorePrecentRequired = 0.97f,
                            baseDamage = 205,
                            baseBlock = 42,
                            baseEnemyStats = 350,
                            minibossMultFactor = 1.69,
                            bossMultFactor = 1.99,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { 1, 1100, 1101, 1102, 1103, 1104, 1105, 1115, 1106, 1116, 1107, 
                                1108, 1109, 1110 },
                            miniBossesEncountered = new List<int> { 1180, 1181, 1182, 1183 },
                            boss = new List<int> { 1195 },
                            spaceAwarded = 125,
                            baseMatDrop = 0.022,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.005)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1006, 0.01),
                                    new Drop(1013, 0.01), new Drop(1033, 0.01), new Drop(1052, 0.01), new Drop(1074, 0.01),
                                    new Drop(1096, 0.01),
                                    new Drop(1115, 0.01)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(11100, 1d),
                                    new Drop(11101, 1d),
                                    new Drop(11102, 1d),
                                    new Drop(11103, 1d),
                                    new Drop(11104, 1d),
                                    new Drop(81100, 0.6),
                                    new Drop(91100, 0.25),
                                    new Drop(99110, 0.04)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(9, 0.07),
                                    new Drop(210, 0.05), new Drop(211, 0.05), new Drop(212, 0.05), new Drop(213, 0.05),
                                    new Drop(214, 0.03), new Drop(215, 0.03), new Drop(216, 0.03), new Drop(217, 0.03), new Drop(218, 0.03),
                                    new Drop(219, 0.01), new Drop(220, 0.01), new Drop(221, 0.01), new Drop(222, 0.01)
                                }
                            }
                        };
                }
                // Infinity, trial or any other type without a case ends here at level 9 and
                // returns null.
                break;
            // Level 10 lists the same four types.
            case 10:
                // Inner switch for level 10: overworld, dungeon, secret and tunnel.
                switch (type)
                {
                    // defaultEnemyProperties returns with two entries, damageAll 0.1 and defendAll
                    // 0.1; level 11 raises both to 0.25 and level 12 to 0.5. The list ends with a
                    // comma after its last entry, which C# accepts.
                    case MapType.overworld:
                        // baseUnlockChance 0.4f, with five waves at 2400 effort on lakes terrain.
                        // usableDrops has five entries, all at 0.007. equipDrops puts id 10 at
                        // 0.02 and ids 219 to 222 at 0.005.
                        return new MapData
                        {
                            mapLevel = 10,
                            mapType = MapType.overworld,
                            mapName = "Waturdworld",
                            mapDesc = "The polar ice caps have melted and the whole world smells like an overflowing toilet.  Walking around here feels like walking in sewage soaked carpet.",
                            terrainType = MapTerrainType.lakes,
                            baseUnlockChance = 0.4f,
                            waves = 5,
                            baseWaveEffort = 2400,
                            baseDamage = 125,
                            baseBlock = 26,
                            baseEnemyStats = 225,
                            minibossMultFactor = 1.68,
                            enemiesEncountered = new List<int>() { 1000, 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1009, 1010 },
                            miniBossesEncountered = new List<int> { 1080, 1081, 1082, 1083 },
                            defaultEnemyProperties = new List<SpecialProperty> { 
                                new SpecialProperty(GlobalModTypes.damageAll, 0.1), 
                                new SpecialProperty(GlobalModTypes.defendAll, 0.1), 
                            },
                            baseMatDrop = 0.012,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.0055)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11000, 1d),
                                    new Drop(11001, 1d),
                                    new Drop(11002, 1d),
                                    new Drop(11003, 1d),
                                    new Drop(11004, 1d),
                                    new Drop(81000, 0.6),
                                    new Drop(91000, 0.25),
                                    new Drop(99100, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1005, 0.007),new Drop(1054, 0.007), new Drop(1074, 0.007),
                                    new Drop(1114, 0.007), new Drop(1402, 0.007)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10, 0.02),
                                    new Drop(210, 0.04), new Drop(211, 0.04), new Drop(212, 0.04),new Drop(213, 0.04),
                                    new Drop(214, 0.02), new Drop(215, 0.02), new Drop(216, 0.02), new Drop(217, 0.02), new Drop(218, 0.02),
                                    new Drop(219, 0.005), new Drop(220, 0.005), new Drop(221, 0.005), new Drop(222, 0.005)
                                }
                            }
                        };
                    // effortRequiredToUnlock 50f, coloured Color.cyan like the level 4 tunnel.
                    case MapType.dungeon:
                        // With level 1's dungeon, the only dungeon that sets all three completion
                        // fields: killsRequired 350, explorePrecentRequired 0.65f and
                        // collectionRequired 69. A 12x12 grid on three floors, with TimeInSeconds
                        // argument 36 and pointsPerCompletion 15.
                        return new MapData
                        {
                            mapLevel = 10,
                            mapType = MapType.dungeon,
                            mapName = "Moist Cave of Moistness",
                            mapDesc = "Everything is moist and smelly down here.  The color reminds of the color toilet water gets when you put those cleaning things in your toilet tank.",
                            terrainType = MapTerrainType.cave,
                            effortRequiredToUnlock = 50f,
                            dungeonColor = Color.cyan,
                            max_x = 12,
                            max_y = 12,
                            floors = 3,
                            killsRequired = 350,
                            explorePrecentRequired = 0.65f,
                            collectionRequired = 69,
                            baseDamage = 140,
                            baseBlock = 27,
                            baseEnemyStats = 250,
                            minibossMultFactor = 1.68,
                            bossMultFactor = 1.95,
                            minionMultFactor = 1.33,
                            enemiesEncountered = new List<int>() { 1, 1000, 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1009, 1010 },
                            miniBossesEncountered = new List<int> { 1080, 1081, 1082, 1083 },
                            boss = new List<int> { 1095 },
                            defaultEnemyProperties = new List<SpecialProperty> {
                                new SpecialProperty(GlobalModTypes.damageAll, 0.1),
                                new SpecialProperty(GlobalModTypes.defendAll, 0.1),
                            },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 36),
                            pointsPerCompletion = 15,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.ore2, 500), new Resource(ResourceType.gems2, 250), new Resource(ResourceType.runestones2, 125) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving5, 50), new Resource(ResourceType.diving6, 50), new Resource(ResourceType.diving10, 15) },
                            baseMatDrop = 0.017,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.006)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11000, 1d),
                                    new Drop(11001, 1d),
                                    new Drop(11002, 1d),
                                    new Drop(11003, 1d),
                                    new Drop(11004, 1d),
                                    new Drop(81000, 0.6),
                                    new Drop(91000, 0.25),
                                    new Drop(99100, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1014, 0.01), new Drop(1133, 0.01), new Drop(1172, 0.005),
                                    new Drop(1422, 0.01), new Drop(1502, 0.01),
                                    new Drop(1531, 0.01), new Drop(1603, 0.005)

                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10, 0.1),
                                    new Drop(210, 0.1), new Drop(211, 0.1), new Drop(212, 0.1),new Drop(213, 0.1),
                                    new Drop(214, 0.06), new Drop(215, 0.06), new Drop(216, 0.06), new Drop(217, 0.06), new Drop(218, 0.06),
                                    new Drop(219, 0.02), new Drop(220, 0.02), new Drop(221, 0.02), new Drop(222, 0.02)
                                }
                            }
                        };
                    // Five modifiers, the most of any entry, each paired with 0.25.
                    case MapType.secret:
                        // baseUnlockChance 0.17f, with five waves at 3000 effort. It carries the
                        // same damageAll and defendAll 0.1 properties as the level 10 overworld
                        // and dungeon, and its enemy list matches the overworld's.
                        return new MapData
                        {
                            mapLevel = 10,
                            mapType = MapType.secret,
                            mapName = "Not So Dry Land",
                            mapDesc = "Everyone is freaking out trying to find this mysterious dry land, but hey, it is still mostly wet and still smells like a toilet",
                            terrainType = MapTerrainType.lakes,
                            baseUnlockChance = 0.17f,
                            waves = 5,
                            baseWaveEffort = 3000,
                            baseDamage = 155,
                            baseBlock = 28,
                            baseEnemyStats = 270,
                            minibossMultFactor = 1.68,
                            bossMultFactor = 2,
                            minionMultFactor = 1.33,
                            enemiesEncountered = new List<int>() { 1000, 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1009, 1010},
                            miniBossesEncountered = new List<int> { 1080, 1081, 1082, 1083 },
                            boss = new List<int> { 1095 },
                            defaultEnemyProperties = new List<SpecialProperty> {
                                new SpecialProperty(GlobalModTypes.damageAll, 0.1),
                                new SpecialProperty(GlobalModTypes.defendAll, 0.1),
                            },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.slowerRegAttackRecovery, MapModifier.slowerSkillCooldown,
                                MapModifier.slowerSkillExecution, MapModifier.slowerSkillRecovery },
                            modifierValue = new List<double>() { 0.25, 0.25, 0.25, 0.25, 0.25 },
                            baseMatDrop = 0.018,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5001, 0.0065)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11000, 1d),
                                    new Drop(11001, 1d),
                                    new Drop(11002, 1d),
                                    new Drop(11003, 1d),
                                    new Drop(11004, 1d),
                                    new Drop(81000, 0.6),
                                    new Drop(91000, 0.25),
                                    new Drop(99100, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1006, 0.01), new Drop(1034, 0.01), new Drop(1054, 0.01),
                                    new Drop(1075, 0.01), new Drop(1095, 0.01), new Drop(1114, 0.01),
                                    new Drop(1152, 0.005), new Drop(1523, 0.005)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(10, 0.065),
                                    new Drop(210, 0.05), new Drop(211, 0.05), new Drop(212, 0.05),new Drop(213, 0.05), new Drop(214, 0.05),
                                    new Drop(215, 0.05), new Drop(216, 0.05), new Drop(217, 0.05), new Drop(218, 0.05),
                                    new Drop(219, 0.025), new Drop(220, 0.025), new Drop(221, 0.025), new Drop(222, 0.025)
                                }
                            }
                        };
                    // currentlyAvailable is false. The fields it leaves out, including baseDamage
                    // and baseBlock, keep MapData's defaults.
                    case MapType.tunnel:
                        // A 14x15 grid with killsRequired 250, explorePrecentRequired 0.975f and
                        // spaceAwarded 100. Its enemy, miniboss and boss lists are created empty
                        // rather than left unset, so code that loops over them sees zero entries.
                        return new MapData
                        {
                            mapLevel = 10,
                            mapType = MapType.tunnel,
                            mapName = "Turd Tunnels of Poopy Doomturds",
                            mapDesc = "The turds in this tunnel are so powerful it could spell your doom, so get some noseplugs or something, sheesh.",
                            terrainType = MapTerrainType.cave,
                            max_x = 14,
                            max_y = 15,
                            floors = 1,
                            killsRequired = 250,
                            explorePrecentRequired = 0.975f,
                            baseEnemyStats = 350,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { },
                            miniBossesEncountered = new List<int> { },
                            boss = new List<int> { },
                            spaceAwarded = 100,
                            baseMatDrop = 0.021,
                            currentlyAvailable = false,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.0055)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1007, 0.01),
                                    new Drop(1013, 0.01), new Drop(1033, 0.01), new Drop(1052, 0.01), new Drop(1075, 0.01),
                                    new Drop(1097, 0.01),
                                    new Drop(1116, 0.01)
                                }
                            }
                        };
                }
                // Infinity, trial or any other type without a case ends here at level 10 and
                // returns null.
                break;
            // Level 11 lists the same four types.
            case 11:
                // Inner switch for level 11: overworld, dungeon, secret and tunnel.
                switch (type)
                {
                    // baseUnlockChance 0.3f. The initializer sets it before terrainType; since
                    // each member assignment is independent, the order makes no difference.
                    case MapType.overworld:
                        // Four default enemy properties: damageAll and defendAll at 0.25,
                        // resistPoison at 50, and resistAllStatus at 0.5. Five waves at 2800
                        // effort. equipDrops grows to eighteen entries, adding ids 230 to 233 at
                        // 0.004.
                        return new MapData
                        {
                            mapLevel = 11,
                            mapType = MapType.overworld,
                            mapName = "Dorksny World",
                            mapDesc = "This used to be a theme park about a rat or something.  Kinda dumb if you think about it.",
                            baseUnlockChance = 0.3f,
                            terrainType = MapTerrainType.city,
                            waves = 5,
                            baseWaveEffort = 2800,
                            baseDamage = 160,
                            baseBlock = 30,
                            baseEnemyStats = 265,
                            minibossMultFactor = 1.67,
                            defaultEnemyProperties = new List<SpecialProperty> {
                                new SpecialProperty(GlobalModTypes.damageAll, 0.25),
                                new SpecialProperty(GlobalModTypes.defendAll, 0.25),
                                new SpecialProperty(GlobalModTypes.resistPoison, 50),
                                new SpecialProperty(GlobalModTypes.resistAllStatus, 0.5)
                            },
                            enemiesEncountered = new List<int>() { 1100, 1101, 1102, 1103, 1104, 1105, 1106, 1107, 1108, 1109, 1110 },
                            miniBossesEncountered = new List<int> { 1180, 1181, 1182, 1183 },
                            baseMatDrop = 0.011,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.004)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11100, 1d),
                                    new Drop(11101, 1d),
                                    new Drop(11102, 1d),
                                    new Drop(11103, 1d),
                                    new Drop(11104, 1d),
                                    new Drop(81100, 0.6),
                                    new Drop(91100, 0.25),
                                    new Drop(99110, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1014, 0.008), new Drop(1095, 0.008), new Drop(1133, 0.004),
                                    new Drop(1152, 0.004), new Drop(1172, 0.008), new Drop(1422, 0.008), new Drop(1603, 0.008)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11, 0.02),
                                    new Drop(210, 0.04), new Drop(211, 0.04), new Drop(212, 0.04), new Drop(213, 0.04),
                                    new Drop(214, 0.02), new Drop(215, 0.02), new Drop(216, 0.02), new Drop(217, 0.02), new Drop(218, 0.02),
                                    new Drop(219, 0.006), new Drop(220, 0.006), new Drop(221, 0.006), new Drop(222, 0.006),
                                    new Drop(230, 0.004), new Drop(231, 0.004), new Drop(232, 0.004), new Drop(233, 0.004)
                                }
                            }
                        };
                    // effortRequiredToUnlock 70f and no dungeonColor.
                    case MapType.dungeon:
                        // A 12x13 grid on three floors, with bossMultFactor 1.93 and
                        // minionMultFactor 1.32. Unique dive rewards grow to four Resources,
                        // diving7 to diving10 at 50, 50, 25 and 25, and the standard rewards are
                        // gems2, runestones2 and prints2. Compared with the overworld, its enemy
                        // list swaps 1105 and 1106 for 1115 and 1116.
                        return new MapData
                        {
                            mapLevel = 11,
                            mapType = MapType.dungeon,
                            mapName = "Spaced Mountain",
                            mapDesc = "A dank building with a twisted rusty metal sculpture inside that smells of stale popcorn, dried vomit, and old farts.",
                            terrainType = MapTerrainType.building,
                            effortRequiredToUnlock = 70f,
                            max_x = 12,
                            max_y = 13,
                            floors = 3,
                            baseDamage = 180,
                            baseBlock = 32,
                            baseEnemyStats = 300,
                            minibossMultFactor = 1.67,
                            bossMultFactor = 1.93,
                            minionMultFactor = 1.32,
                            boss = new List<int> { 1195 },
                            defaultEnemyProperties = new List<SpecialProperty> {
                                new SpecialProperty(GlobalModTypes.damageAll, 0.25),
                                new SpecialProperty(GlobalModTypes.defendAll, 0.25),
                                new SpecialProperty(GlobalModTypes.resistPoison, 50),
                                new SpecialProperty(GlobalModTypes.resistAllStatus, 0.5)
                            },
                            enemiesEncountered = new List<int>() { 1, 1100, 1101, 1102, 1103, 1104, 1115, 1116, 1107, 1108, 1109, 1110 },
                            miniBossesEncountered = new List<int> { 1180, 1181, 1182, 1183 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 40),
                            pointsPerCompletion = 18,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.gems2, 500), new Resource(ResourceType.runestones2, 250), new Resource(ResourceType.prints2, 125) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving7, 50), new Resource(ResourceType.diving8, 50), new Resource(ResourceType.diving9, 25), new Resource(ResourceType.diving10, 25) },
                            baseMatDrop = 0.015,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.0055)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11100, 1d),
                                    new Drop(11101, 1d),
                                    new Drop(11102, 1d),
                                    new Drop(11103, 1d),
                                    new Drop(11104, 1d),
                                    new Drop(81100, 0.6),
                                    new Drop(91100, 0.25),
                                    new Drop(99110, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1006, 0.01), new Drop(1034, 0.01), new Drop(1054, 0.01),
                                    new Drop(1075, 0.01), new Drop(1096, 0.01), new Drop(1115, 0.01),
                                    new Drop(1052, 0.01), new Drop(1511, 0.007), new Drop(1523, 0.01)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11, 0.02),
                                    new Drop(210, 0.05), new Drop(211, 0.05), new Drop(212, 0.05), new Drop(213, 0.05),
                                    new Drop(214, 0.03), new Drop(215, 0.03), new Drop(216, 0.03), new Drop(217, 0.03), new Drop(218, 0.03),
                                    new Drop(219, 0.01), new Drop(220, 0.01), new Drop(221, 0.01), new Drop(222, 0.01),
                                    new Drop(230, 0.006), new Drop(231, 0.006), new Drop(232, 0.006), new Drop(233, 0.006)
                                }
                            }
                        };
                    // strongerEnemies 0.15 and only3heroes 1.0.
                    case MapType.secret:
                        // The first secret with six waves, though its baseWaveEffort of 2600 is
                        // lower than the level 11 overworld's 2800. Its enemy list mixes level 5
                        // ids with level 11's, including 1125 and 1126. Its minibosses add 580 and
                        // 583 to level 11's four. baseUnlockChance is 0.14f.
                        return new MapData
                        {
                            mapLevel = 11,
                            mapType = MapType.secret,
                            mapName = "Floriduh Neverglades",
                            mapDesc = "Surrounding Dorksny World are swaths of swamps that seem to go on forever... just like the lines used to at the park",
                            terrainType = MapTerrainType.swamp,
                            baseUnlockChance = 0.14f,
                            waves = 6,
                            baseWaveEffort = 2600,
                            baseDamage = 190,
                            baseBlock = 34,
                            baseEnemyStats = 320,
                            minibossMultFactor = 1.68,
                            bossMultFactor = 1.98,
                            minionMultFactor = 1.33,
                            boss = new List<int> { 1195 },
                            defaultEnemyProperties = new List<SpecialProperty> {
                                new SpecialProperty(GlobalModTypes.damageAll, 0.25),
                                new SpecialProperty(GlobalModTypes.defendAll, 0.25),
                                new SpecialProperty(GlobalModTypes.resistPoison, 50),
                                new SpecialProperty(GlobalModTypes.resistAllStatus, 0.5)
                            },
                            enemiesEncountered = new List<int>() { 501, 502, 503, 506, 507, 508, 509, 510, 1100, 1101, 1102, 1103, 1104, 1125, 1126, 1107, 1108, 1109, 1110 },
                            miniBossesEncountered = new List<int> { 580, 583, 1180, 1181, 1182, 1183 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.only3heroes },
                            modifierValue = new List<double>() { 0.15, 1.0 },
                            baseMatDrop = 0.016,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.00575)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11100, 1d),
                                    new Drop(11101, 1d),
                                    new Drop(11102, 1d),
                                    new Drop(11103, 1d),
                                    new Drop(11104, 1d),
                                    new Drop(81100, 0.6),
                                    new Drop(91100, 0.25),
                                    new Drop(99110, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1015, 0.01), new Drop(1403, 0.01), new Drop(1532, 0.01),
                                    new Drop(1605, 0.01), new Drop(1612, 0.01)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11, 0.02),
                                    new Drop(210, 0.05), new Drop(211, 0.05), new Drop(212, 0.05), new Drop(213, 0.05),
                                    new Drop(214, 0.03), new Drop(215, 0.03), new Drop(216, 0.03), new Drop(217, 0.03), new Drop(218, 0.03),
                                    new Drop(219, 0.01), new Drop(220, 0.01), new Drop(221, 0.01), new Drop(222, 0.01),
                                    new Drop(230, 0.006), new Drop(231, 0.006), new Drop(232, 0.006), new Drop(233, 0.006)
                                }
                            }
                        };
                    // currentlyAvailable is false, and rareEnemies is its only drop table.
                    case MapType.tunnel:
                        // A 15x15 grid, the largest tunnel grid, with killsRequired 300,
                        // explorePrecentRequired 0.975f and spaceAwarded 100. As in the level 10
                        // tunnel, its enemy, miniboss and boss lists are created empty, and no
                        // baseDamage or baseBlock is set.
                        return new MapData
                        {
                            mapLevel = 11,
                            mapType = MapType.tunnel,
                            mapName = "Poo Stain Passage",
                            mapDesc = "In an incredible surprise, this tunnel is near overflowing with poop.  You know the drill by now, clear out the enemies then shovel out the poo.",
                            terrainType = MapTerrainType.cave,
                            max_x = 15,
                            max_y = 15,
                            floors = 1,
                            killsRequired = 300,
                            explorePrecentRequired = 0.975f,
                            baseEnemyStats = 400,
                            minibossMultFactor = 1.7,
                            bossMultFactor = 2,
                            minionMultFactor = 1.35,
                            enemiesEncountered = new List<int>() { },
                            miniBossesEncountered = new List<int> { },
                            boss = new List<int> { },
                            spaceAwarded = 100,
                            baseMatDrop = 0.02,
                            currentlyAvailable = false,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.006)
                                }
                            }
                        };
                }
                // Infinity, trial or any other type without a case ends here at level 11 and
                // returns null.
                break;
            // Level 12 lists only three types. Tunnel, infinity and trial all reach the break at
            // the end of this level and return null.
            case 12:
                // Inner switch for level 12: overworld, dungeon and secret.
                switch (type)
                {
                    // mapLevel here is assigned from level rather than from a literal. Inside case
                    // 12 that is always 12, so the stored value is the same as writing 12.
                    case MapType.overworld:
                        // The first entry with defaultHeroProperties: one spawnPoison
                        // SpecialProperty built with 30 and 0.75f. The dungeon uses 35 and 0.8f,
                        // and the secret 40 and 0.9f. Enemy properties rise to damageAll and
                        // defendAll at 0.5. matDrops has nine entries, six of them at 1d, one more
                        // 1d entry than levels 3 to 11. Six waves at 3000 effort, with
                        // baseUnlockChance 0.2f.
                        return new MapData
                        {
                            mapLevel = level,
                            mapType = MapType.overworld,
                            mapName = "Dagobutt",
                            mapDesc = "A poisonous slimy mudhole of a swamp filled with the undead that smell like butts, hence the name I guess.  It is said to be ruled by a powerful but tiny green troll who talks funny. ",
                            baseUnlockChance = 0.2f,
                            terrainType = MapTerrainType.swamp,
                            waves = 6,
                            baseWaveEffort = 3000,
                            baseDamage = 200,
                            baseBlock = 40,
                            baseEnemyStats = 350,
                            minibossMultFactor = 1.66,
                            defaultHeroProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.spawnPoison, 30, 0.75f) },
                            defaultEnemyProperties = new List<SpecialProperty> {
                                new SpecialProperty(GlobalModTypes.damageAll, 0.5),
                                new SpecialProperty(GlobalModTypes.defendAll, 0.5),
                                new SpecialProperty(GlobalModTypes.resistPoison, 50),
                                new SpecialProperty(GlobalModTypes.resistAllStatus, 0.6)
                            },
                            enemiesEncountered = new List<int>() { 1, 301, 1200, 1201, 1202, 1203, 1204, 1205, 1206, 1207, 1208, 1209, 1210 },
                            miniBossesEncountered = new List<int> { 1280, 1281, 1282, 1283 },
                            baseMatDrop = 0.009,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.0035)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11200, 1d),
                                    new Drop(11201, 1d),
                                    new Drop(11202, 1d),
                                    new Drop(11203, 1d),
                                    new Drop(11204, 1d),
                                    new Drop(11205, 1d),
                                    new Drop(81200, 0.6),
                                    new Drop(91200, 0.25),
                                    new Drop(99120, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1034, 0.008), new Drop(1054, 0.008), new Drop(1075, 0.008),
                                    new Drop(1095, 0.004), new Drop(1053, 0.004),
                                    new Drop(1502, 0.008), new Drop(1523, 0.008), new Drop(1531, 0.008),
                                    new Drop(1200, 0.004), new Drop(1201, 0.003), new Drop(1202, 0.002), new Drop(1203, 0.001)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(12, 0.015),
                                    new Drop(230, 0.03), new Drop(231, 0.03), new Drop(232, 0.03), new Drop(233, 0.03),
                                    new Drop(234, 0.02), new Drop(235, 0.02), new Drop(236, 0.02), new Drop(237, 0.02), new Drop(238, 0.02),
                                    new Drop(239, 0.004), new Drop(240, 0.004), new Drop(241, 0.004), new Drop(242, 0.004)
                                }
                            }
                        };
                    // effortRequiredToUnlock 90f, the highest dungeon value, with the same
                    // dungeonColor values as the level 5 dungeon.
                    case MapType.dungeon:
                        // A 13x13 grid on three floors. collectionRequired is 100, with no
                        // killsRequired or explorePrecentRequired, and resistAllStatus rises to
                        // 0.65. The TimeInSeconds argument is 44 and pointsPerCompletion is 21.
                        // Unique dive rewards are diving3 and diving4 at 60, and diving9 and
                        // diving10 at 30.
                        return new MapData
                        {
                            mapLevel = level,
                            mapType = MapType.dungeon,
                            mapName = "Yodork's Trial Cave",
                            mapDesc = "The tiny green troll that rules this land often sends dumb hicks to this cave where they hallucinate and murder visions of themselves.  Sounds like a blast.",
                            terrainType = MapTerrainType.cave,
                            dungeonColor = new Color(0.07f, 0.33f, 0.07f),
                            effortRequiredToUnlock = 90f,
                            max_x = 13,
                            max_y = 13,
                            floors = 3,
                            collectionRequired = 100,
                            baseDamage = 220,
                            baseBlock = 42,
                            baseEnemyStats = 400,
                            minibossMultFactor = 1.67,
                            bossMultFactor = 1.93,
                            minionMultFactor = 1.32,
                            defaultHeroProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.spawnPoison, 35, 0.8f) },
                            defaultEnemyProperties = new List<SpecialProperty> {
                                new SpecialProperty(GlobalModTypes.damageAll, 0.5),
                                new SpecialProperty(GlobalModTypes.defendAll, 0.5),
                                new SpecialProperty(GlobalModTypes.resistPoison, 50),
                                new SpecialProperty(GlobalModTypes.resistAllStatus, 0.65)
                            },
                            enemiesEncountered = new List<int>() { 1, 1220, 1221, 1200, 1201, 1202, 1203, 1204, 1205, 1206, 1207, 1208, 1209, 1210 },
                            miniBossesEncountered = new List<int> { 1280, 1281, 1282, 1283 },
                            boss = new List<int> { 1290 },
                            baseDiveTime = CustomFunctions.TimeInSeconds(0, 44),
                            pointsPerCompletion = 21,
                            standardDiveRewards = new List<Resource> { new Resource(ResourceType.runestones2, 500), new Resource(ResourceType.prints2, 250), new Resource(ResourceType.turds2, 125) },
                            uniqueDiveRewards = new List<Resource> { new Resource(ResourceType.diving3, 60), new Resource(ResourceType.diving4, 60), new Resource(ResourceType.diving9, 30), new Resource(ResourceType.diving10, 30) },
                            baseMatDrop = 0.012,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.00375)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11200, 1d),
                                    new Drop(11201, 1d),
                                    new Drop(11202, 1d),
                                    new Drop(11203, 1d),
                                    new Drop(11204, 1d),
                                    new Drop(11205, 1d),
                                    new Drop(81200, 0.6),
                                    new Drop(91200, 0.25),
                                    new Drop(99120, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1015, 0.008), new Drop(1115, 0.008), new Drop(1403, 0.008),
                                    new Drop(1532, 0.004), new Drop(1604, 0.004), new Drop(1612, 0.008),
                                    new Drop(1200, 0.008), new Drop(1201, 0.006), new Drop(1202, 0.004), new Drop(1203, 0.002)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(12, 0.025),
                                    new Drop(230, 0.05), new Drop(231, 0.05), new Drop(232, 0.05), new Drop(233, 0.05),
                                    new Drop(234, 0.04), new Drop(235, 0.04), new Drop(236, 0.04), new Drop(237, 0.04), new Drop(238, 0.04),
                                    new Drop(239, 0.01), new Drop(240, 0.01), new Drop(241, 0.01), new Drop(242, 0.01)
                                }
                            }
                        };
                    // Four modifiers: strongerEnemies 0.2, strongerBosses 1.25, moreBosses 1.0 and
                    // noBlock 1.0. strongerBosses and noBlock appear nowhere else in this method.
                    case MapType.secret:
                        // Holds the method's highest baseDamage (250) and baseEnemyStats (450),
                        // with baseBlock 45 and six waves at 3500 effort. Its baseUnlockChance of
                        // 0.12f is the lowest unlock chance of any entry.
                        return new MapData
                        {
                            mapLevel = level,
                            mapType = MapType.secret,
                            mapName = "Yodork's Training Grounds",
                            mapDesc = "A totally different and unique slimy mudole that Yodork once used to train his apprentices in the arts of Relics... before the dark times, before the undead scourge.",
                            terrainType = MapTerrainType.swamp,
                            baseUnlockChance = 0.12f,
                            waves = 6,
                            baseWaveEffort = 3500,
                            baseDamage = 250,
                            baseBlock = 45,
                            baseEnemyStats = 450,
                            minibossMultFactor = 1.68,
                            bossMultFactor = 1.98,
                            minionMultFactor = 1.33,
                            defaultHeroProperties = new List<SpecialProperty> { new SpecialProperty(GlobalModTypes.spawnPoison, 40, 0.9f) },
                            defaultEnemyProperties = new List<SpecialProperty> {
                                new SpecialProperty(GlobalModTypes.damageAll, 0.5),
                                new SpecialProperty(GlobalModTypes.defendAll, 0.5),
                                new SpecialProperty(GlobalModTypes.resistPoison, 50),
                                new SpecialProperty(GlobalModTypes.resistAllStatus, 0.65)
                            },
                            enemiesEncountered = new List<int>() { 1, 1230, 1231, 1200, 1201, 1202, 1203, 1204, 1205, 1206, 1207, 1208, 1209, 1210 },
                            miniBossesEncountered = new List<int> { 1280, 1281, 1282, 1283 },
                            boss = new List<int> { 1295 },
                            mapModifier = new List<MapModifier>() { MapModifier.strongerEnemies, MapModifier.strongerBosses, MapModifier.moreBosses, MapModifier.noBlock },
                            modifierValue = new List<double>() { 0.2, 1.25, 1.0, 1.0 },
                            baseMatDrop = 0.011,
                            rareEnemies = new DropTable()
                            {
                                drops = new List<Drop>()
                                {
                                    new Drop(5002, 0.0035)
                                }
                            },
                            matDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(11200, 1d),
                                    new Drop(11201, 1d),
                                    new Drop(11202, 1d),
                                    new Drop(11203, 1d),
                                    new Drop(11204, 1d),
                                    new Drop(11205, 1d),
                                    new Drop(81200, 0.6),
                                    new Drop(91200, 0.25),
                                    new Drop(99120, 0.04)
                                }
                            },
                            usableDrops = new DropTable()
                            {
                                drops = new List<Drop>() {
                                    new Drop(1007, 0.008), new Drop(1035, 0.008), new Drop(1076, 0.008),
                                    new Drop(1196, 0.008), new Drop(1134, 0.008), new Drop(1423, 0.008), new Drop(1503, 0.008)
                                }
                            },
                            equipDrops = new DropTable()
                            {
                                drops = new List<Drop>
                                {
                                    new Drop(12, 0.02),
                                    new Drop(230, 0.035), new Drop(231, 0.035), new Drop(232, 0.035), new Drop(233, 0.035),
                                    new Drop(234, 0.025), new Drop(235, 0.025), new Drop(236, 0.025), new Drop(237, 0.025), new Drop(238, 0.025),
                                    new Drop(239, 0.008), new Drop(240, 0.008), new Drop(241, 0.008), new Drop(242, 0.008)
                                }
                            }
                        };
                }
                // Tunnel, infinity, trial or any other type without a case ends here at level 12
                // and returns null.
                break;
            // Default catches every level outside 1 to 12, including 0 and negative values.
            default:
                // Returns a MapData from its parameterless constructor with no fields set here,
                // not null. Code that checks only for null would therefore treat
                // GetMapData(MapType.overworld, 13) as a real map, while GetWorldName(13) returns
                // "" for the same level.
                return new MapData();
        }
        // Reached only through a break after an inner switch, meaning the level is 1 to 12 but has
        // no case for type. GetMapData(MapType.tunnel, 12) is one call that ends here.
        return null;
    }
}
