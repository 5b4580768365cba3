/*
 * DungeonRoom holds one serializable grid cell of a dungeon map. Its doors are stored as a single
 * integer sum of direction values, and HasDoor decodes that sum. NewDungeon builds a cell with the
 * random-door constructor, then assigns an event with SetRandomDungeonEvent. During play,
 * VisitRoom marks the cell visited and calls VisitAdjacentRoom on each neighbour reached through a
 * door, so that neighbour is revealed on the map. Visibility changes are pushed to the attached
 * DungeonMapCell, so that reference must be set before the visibility methods run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DungeonRoom
{
    public int x;
    public int y;
    public int floor;
    /// <summary>
    /// Sum of the direction values of every open door; AddDoor's guard stops any value from being
    /// added twice, since a duplicate would carry into another direction's bit.
    /// </summary>
    public int doors;
    /// <summary>
    /// 0 means unseen, 1 means seen from a neighbouring cell, 2 means entered.
    /// </summary>
    public int visible;
    public int visited;
    /// <summary>
    /// 0 means no stairs; any nonzero value keeps the cell out of random events and out of bomb
    /// targets, and the constructor with requiredDoor 0 sets it to -1.
    /// </summary>
    public int stairs;

    public DungeonEventType eventType;
    public int eventData;
    /// <summary>
    /// Set as 0 or nonzero by callers; the class itself only stores it.
    /// </summary>
    public int eventTriggered;

    public DungeonMapCell dungeonMapCell;

    public Coords passageDest;

    public DungeonRoom() {

    }

    public DungeonRoom(int x, int y, int floor, int requiredDoor, NewDungeon dungeon) {
        this.x = x;
        this.y = y;
        this.floor = floor;
        // With no required door, the cell gets exactly one door, picked at random among the
        // directions the dungeon reports as valid.
        if (requiredDoor == 0) {
            List<int> possibleDirections = new List<int>();
            if (dungeon.CheckValidDirection(x, y, Directions.west, false)) {
                possibleDirections.Add(Directions.west);
            }
            if (dungeon.CheckValidDirection(x, y, Directions.south, false)) {
                possibleDirections.Add(Directions.south);
            }
            if (dungeon.CheckValidDirection(x, y, Directions.east, false)) {
                possibleDirections.Add(Directions.east);
            }
            if (dungeon.CheckValidDirection(x, y, Directions.north, false)) {
                possibleDirections.Add(Directions.north);
            }
            // doors is still 0 here, so this assignment leaves exactly that one door.
            doors += possibleDirections[UnityEngine.Random.Range(0, possibleDirections.Count)];
            stairs = -1;
        }
        else {
            doors += requiredDoor;
            // The loop walks the four single-bit values 1, 2, 4 and 8 and skips the required one;
            // each other direction is opened with about a 35% chance, and only if the dungeon
            // allows it.
            for (int i = 0; i < 4; i++) {
                int doorValue = Convert.ToInt16(Math.Pow(2, i));
                if (doorValue != requiredDoor) {
                    if (CustomFunctions.GetRandomNumber(0, 1) >= 0.65) {
                        if (dungeon.CheckValidDirection(x, y, doorValue, false)) {
                            doors += doorValue;
                        }
                    }
                }
            }
        }
    }

    public DungeonRoom(int x, int y, int doorValue) {
        this.x = x;
        this.y = y;
        floor = 0;
        doors = doorValue;
    }

    public void AddDoor(int direction) {
        if (!HasDoor(direction)) {
            doors += direction;
        }
    }

    /// <summary>
    /// Returns the closed directions a bomb could open: the neighbour must exist on the same floor
    /// and be neither the final boss nor a stairs cell. North is y+1, south y-1, east x+1 and west
    /// x-1. The result is empty for a stairs cell, or when doors is 15 and all four doors are
    /// already open.
    /// </summary>
    public List<int> CanUseBomb(NewDungeon newDungeon) {
        List<int> usableDoors = new List<int>();
        if (stairs != 0) {
            return usableDoors;
        }
        if (doors == 15) {
            return usableDoors;
        }
        if (!HasDoor(Directions.north)) {
            if (newDungeon.CheckValidDirection(x, y, Directions.north, false)) {
                DungeonRoom room1 = newDungeon.GetRoom(x, y + 1, floor);
                if (room1 != null) {
                    bool isBossRoom = false;
                    if (room1.eventType == DungeonEventType.finalBoss) {
                        isBossRoom = true;
                    }
                    // Stairs cells count as blocked too, even though the flag's name mentions only
                    // the boss.
                    if (room1.stairs != 0) {
                        isBossRoom = true;
                    }
                    if (!isBossRoom) {
                        usableDoors.Add(Directions.north);
                    }
                }
            }
        }
        if (!HasDoor(Directions.south)) {
            if (newDungeon.CheckValidDirection(x, y, Directions.south, false)) {
                DungeonRoom room2 = newDungeon.GetRoom(x, y - 1, floor);
                if (room2 != null) {
                    bool isBossRoom = false;
                    if (room2.eventType == DungeonEventType.finalBoss) {
                        isBossRoom = true;
                    }
                    if (room2.stairs != 0) {
                        isBossRoom = true;
                    }
                    if (!isBossRoom) {
                        usableDoors.Add(Directions.south);
                    }
                }
            }
        }
        if (!HasDoor(Directions.east)) {
            if (newDungeon.CheckValidDirection(x, y, Directions.east, false)) {
                DungeonRoom room3 = newDungeon.GetRoom(x + 1, y, floor);
                if (room3 != null) {
                    bool isBossRoom = false;
                    if (room3.eventType == DungeonEventType.finalBoss) {
                        isBossRoom = true;
                    }
                    if (room3.stairs != 0) {
                        isBossRoom = true;
                    }
                    if (!isBossRoom) {
                        usableDoors.Add(Directions.east);
                    }
                }
            }
        }
        if (!HasDoor(Directions.west)) {
            if (newDungeon.CheckValidDirection(x, y, Directions.west, false)) {
                DungeonRoom room4 = newDungeon.GetRoom(x - 1, y, floor);
                if (room4 != null) {
                    bool isBossRoom = false;
                    if (room4.eventType == DungeonEventType.finalBoss) {
                        isBossRoom = true;
                    }
                    if (room4.stairs != 0) {
                        isBossRoom = true;
                    }
                    if (!isBossRoom) {
                        usableDoors.Add(Directions.west);
                    }
                }
            }
        }
        return usableDoors;
    }

    /// <summary>
    /// Floor is left out, so cells on different floors can give the same text.
    /// </summary>
    public String Coords() {
        return "("+x+","+y+")";
    }

    /// <summary>
    /// Peels off bits from the highest value down: west, then south, then east, then north. That
    /// order only works if those four are descending powers of two. With 8, 4, 2, 1, asking for
    /// east on doors=6 goes 6&lt;8, then 6&gt;=4 so subtract to get 2, then 2&gt;=2 gives true.
    /// </summary>
    public bool HasDoor(int direction) {
        int testDoor = doors;
        if (direction == Directions.west) {
            if (testDoor >= Directions.west) {
                return true;
            }
            else {
                return false;
            }
        }
        if (testDoor >= Directions.west) {
            testDoor -= Directions.west;
        }
        if (direction == Directions.south) {
            if (testDoor >= Directions.south) {
                return true;
            }
            else {
                return false;
            }
        }
        if (testDoor >= Directions.south) {
            testDoor -= Directions.south;
        }
        if (direction == Directions.east) {
            if (testDoor >= Directions.east) {
                return true;
            }
            else {
                return false;
            }
        }
        if (testDoor >= Directions.east) {
            testDoor -= Directions.east;
        }
        if (testDoor >= Directions.north) {
            return true;
        }
        return false;
    }

    public bool IsAHallway() {
        // The two sums that hold one pair of opposite doors, with bit order as HasDoor assumes.
        if (doors == 5 || doors == 10) {
            return true;
        }
        return false;
    }

    public bool IsARoom() {
        // A single-door dead end counts as a "room" here; corners and junctions are neither rooms
        // nor hallways.
        if (doors == 1 || doors == 2 || doors == 4 || doors == 8) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each call raises visibility by one, and only the step that reaches exactly 2 counts the cell
    /// as visited. dungeonMapCell must be assigned, since it is used without a null check.
    /// </summary>
    public void IncreaseVisibility(NewDungeon newDungeon) {
        this.visible += 1;
        if (this.visible == 2) {
            visited++;
            newDungeon.cells_visited++;
        }
        dungeonMapCell.UpdateDisplay(newDungeon.bossRevealed);
    }

    public int NumberOfDoors() {
        int doorNum = 0;
        if (HasDoor(Directions.north)) {
            doorNum++;
        }
        if (HasDoor(Directions.east)) {
            doorNum++;
        }
        if (HasDoor(Directions.south)) {
            doorNum++;
        }
        if (HasDoor(Directions.west)) {
            doorNum++;
        }
        return doorNum;
    }

    /// <summary>
    /// Stairs cells are cleared. A finalBoss or secretPassage already placed is kept. Single-door
    /// rooms always get an event; other cells get one only with a 20% chance, 10% on tunnel maps
    /// and 5% on trial maps.
    /// </summary>
    public void SetRandomDungeonEvent(MapData data) {
        if (stairs != 0) {
            eventType = DungeonEventType.none;
            return;
        }
        if (eventType == DungeonEventType.finalBoss || eventType == DungeonEventType.secretPassage) {
            return;
        }
        double chanceOfEvent = 0.2;
        if (data.mapType == MapType.tunnel) {
            chanceOfEvent = 0.1;
        }
        else if (data.mapType == MapType.trial) { 
            chanceOfEvent = 0.05;
        }
        if (!IsARoom()) {
            if (CustomFunctions.GetRandomNumber(0, 1) > chanceOfEvent) {
                eventType = DungeonEventType.none;
                return;
            }
        }

        // Duplicate entries act as weights. For a dead-end room on a trial map of level 2 or below
        // the list holds 8 entries, 4 of them miniBoss. In a dungeon, resourceTrader can appear
        // twice.
        List<DungeonEventType> validTypes = new List<DungeonEventType>{ DungeonEventType.statue, DungeonEventType.orb, DungeonEventType.randomMapEvent };
        if (data.mapType == MapType.dungeon) {
            validTypes.Add(DungeonEventType.ticket);
        }
        if (data.mapLevel > 2) {
            validTypes.Add(DungeonEventType.cursedChest);
        }
        if (data.mapType == MapType.dungeon) {
            if (CustomFunctions.GetRandomNumber(0, 1) > 0.5) {
                if (data.mapLevel > 1) {
                    validTypes.Add(DungeonEventType.resourceTrader);
                }
                validTypes.Add(DungeonEventType.equipmentVendor);
                validTypes.Add(DungeonEventType.secretPassage);
                validTypes.Add(DungeonEventType.crystal);
                validTypes.Add(DungeonEventType.mysteryDude);
            }
        }
        if (data.mapType != MapType.trial) {
            if (CustomFunctions.GetRandomNumber(0, 1) > 0.66) {
                validTypes.Add(DungeonEventType.teleport);
            }
        }
        if (IsARoom()) {
            validTypes.Add(DungeonEventType.miniBoss);
            validTypes.Add(DungeonEventType.miniBoss);
            validTypes.Add(DungeonEventType.miniBoss);
            validTypes.Add(DungeonEventType.miniBoss);
            if (data.mapType == MapType.dungeon) {
                validTypes.Add(DungeonEventType.resourceTrader);
                validTypes.Add(DungeonEventType.equipmentVendor);
                if (CustomFunctions.GetRandomNumber(0, 1) > 0.5) {
                    validTypes.Add(DungeonEventType.campsite);
                }
            }
            validTypes.Add(DungeonEventType.sarcophagus);
        }
        else {
            validTypes.Add(DungeonEventType.distractedEnemies);
        }
        if (IsAHallway()) {
            validTypes.Add(DungeonEventType.trap);
        }
        // Covers corners, T-junctions and four-way cells.
        if (!IsARoom() && !IsAHallway()) {
            validTypes.Add(DungeonEventType.investigateNoise);
        }
        if (NumberOfDoors() == 2) {
            if (data.mapType == MapType.dungeon) {
                validTypes.Add(DungeonEventType.bridgeCrossing);
            }
        }

        // eventData is written only for a miniBoss; for other events it keeps its earlier value.
        eventType = CustomFunctions.GetRandomItemInList<DungeonEventType>(validTypes);
        if (eventType == DungeonEventType.miniBoss) {
            eventData = data.GetRandomMinibossID();
        }
    }

    public void VisitAdjacentRoom(NewDungeon currentDungeon) {
        // Only an unseen cell is raised to 1, so a cell already entered keeps its value of 2.
        if (visible == 0) {
            visible = 1;
            if (dungeonMapCell != null) {
                dungeonMapCell.UpdateDisplay(currentDungeon.bossRevealed);
            }
        }
        if (currentDungeon.bossRevealed) {
            if (eventType == DungeonEventType.finalBoss) {
                dungeonMapCell.SetAsBoss();
            }
        }
        // The boss room shows as the boss as soon as it is adjacent, even before bossRevealed is
        // set.
        if (currentDungeon.bossRoom == this) {
            dungeonMapCell.SetAsBoss();
        }
    }

    /// <summary>
    /// Player-wide metrics, the achievement check and quest progress fire only on the first visit
    /// and only on dungeon maps, while map metrics count on every map type.
    /// </summary>
    public void VisitRoom(NewDungeon dungeon, Map map, GameManager GM) {
        //Things that only happen the first time you visit - update visited status, update visit count metrics
        if (visited == 0) {
            dungeon.cells_visited++;
            map.metrics.UpdateMetric(MetricType.tilesExplored, 1);
            if (map.mapType == MapType.dungeon) {
                GM.player.metrics.UpdateMetric(MetricType.tilesExplored, 1);
                GM.cheevMgr.CheckCheevProgress(1061, 0);
                GM.player.quester.ApplyQuestProgress(QuestType.dungeonTiles, 1);
            }
        }
        visited++;
        // Set directly rather than through IncreaseVisibility, so cells_visited is counted once,
        // in the first-visit block above.
        visible = 2;
        //Update adjacent cells visible, visited status
        if (HasDoor(Directions.north)) {
            dungeon.GetRoom(Directions.north).VisitAdjacentRoom(dungeon);
        }
        if (HasDoor(Directions.east)) {
            dungeon.GetRoom(Directions.east).VisitAdjacentRoom(dungeon);
        }
        if (HasDoor(Directions.south)) {
            dungeon.GetRoom(Directions.south).VisitAdjacentRoom(dungeon);
        }
        if (HasDoor(Directions.west)) {
            dungeon.GetRoom(Directions.west).VisitAdjacentRoom(dungeon);
        }
     }
}

[Serializable]
public class Coords {
    /// <summary>
    /// Plain position record with no behaviour, used for DungeonRoom's passageDest.
    /// </summary>
    public int x;
    public int y;
    public int floor;

    public Coords(int x, int y, int floor) {
        this.x = x;
        this.y = y;
        this.floor = floor;
    }

}
