/*
 * Builds and holds a multi-floor grid dungeon and answers room queries during play.
 * InitializeDungeon places an entrance, then grows each floor through repeated StartSnake steps.
 * These call FindNextCell, AddRoomToDungeon, RelocateMarker and BreakWall, all steering through
 * the shared marker cur_x, cur_y and cur_floor; afterwards it trims dangling doors, places stairs
 * or the boss, and rolls events. InitializeTrial instead lays a single-floor inward spiral. Doors
 * form a bit mask in which 1 leads to y+1, 2 to x+1, 4 to y-1 and 8 to x-1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using URandom = UnityEngine.Random;

[Serializable]
public class NewDungeon
{
    /// <summary>
    /// Indexed [x, y, floor]. An empty cell is null, and GetRoom wraps reads with bounds checks.
    /// </summary>
    public DungeonRoom[,,] room;
    /// <summary>
    /// One entrance per floor. Floor 0's entrance comes from CreateEntranceRoom; each later floor
    /// starts on the previous floor's stair cell.
    /// </summary>
    public DungeonRoom[] startingRoom;
    public DungeonRoom bossRoom;
    public int max_x;
    public int max_y;
    public int floors;
    /// <summary>
    /// AddRoomToDungeon increments this for every room placed; InitializeTrial overwrites it with
    /// max_x * max_y.
    /// </summary>
    public int total_cells;
    public int cells_visited = 0;
    public int cur_x;
    public int cur_y;
    public int cur_floor;
    public bool complete;

    public int ticketsEarned = 0;
    public int ticketsSpent = 0;

    //Rogue like elements, ticket powers
    public bool bossRevealed = false;
	public int enemyStrengthReductions = 0;
    public int eventSuccessIncreases = 0;
    public int eventFailIncreases = 0;
    public int randomBattleChaceReduxMovesLeft = 0;
    public int ticketChanceIncreases = 0;
    public int numberOfRests = 0;
    public int wallExplodes = 0;
    public int numTeleports = 0;
    public int eventSuccesses = 0;
    public int eventFailures = 0;
    public int totalEvents = 0;

    /// <summary>
    /// Rooms added on the floor currently being generated. It is reset per floor and compared with
    /// minCells to decide when growth stops.
    /// </summary>
    int cellsOnThisFloor;

    //Automated exploration
    public bool autoExplore;
    public bool exitWhenComplete;

    public Map dungeon;

    //-------INITIALIZATION METHODS-------

    public void InitializeDungeon(Map dungeon)
    {
        // Runs first so a fresh dungeon starts with the five ticket fields it clears back at their
        // defaults.
        ResetTicketUpgrades();
        this.dungeon = dungeon;
        // GetData is called before any dungeon.data field is read below.
        this.dungeon.GetData();
        dungeon.bossDead = false;
        max_x = dungeon.data.max_x;
        max_y = dungeon.data.max_y;
        floors = dungeon.data.floors;
        room = new DungeonRoom[max_x, max_y, floors];
        startingRoom = new DungeonRoom[floors];
        // Minimum rooms per floor, from the grid padded by one on each axis. A 10 x 10 map at 0.5
        // gives 11 * 11 * 0.5 = 60.5, which Convert.ToInt32 rounds to the even 60.
        int minCells = System.Convert.ToInt32((max_x + 1) * (max_y + 1) * dungeon.data.minPercentageCellsPerFloor);

        //Create first room
        CreateEntranceRoom();
        // Adding the entrance counts it toward cellsOnThisFloor and total_cells and places it in
        // the grid; later door mirroring depends on it being there.
        AddRoomToDungeon(startingRoom[0]);
        cur_x = startingRoom[0].x;
        cur_y = startingRoom[0].y;

        // cur_floor doubles as the loop counter. AddRoomToDungeon, BlockDoors, BreakWall and
        // FindFurthestRoom all act on whichever floor it names.
        while (cur_floor < floors)
        {
            cellsOnThisFloor = 0;

            // The marker was left on the previous floor's stair cell, so the new floor's entrance
            // is created at that same x and y with travel direction 0.
            if (cur_floor > 0)
            {
                //Create second room
                DungeonRoom newRoom = new DungeonRoom(cur_x, cur_y, cur_floor, 0, this);
                AddRoomToDungeon(newRoom);
                startingRoom[cur_floor] = newRoom;
                cur_x = newRoom.x;
                cur_y = newRoom.y;
            }

            // Fifteen snake steps lay down the first run of rooms from the marker.
            for (int i = 0; i < 15; i++)
            {
                StartSnake();
            }

            //Try to relocate to empty room to create new solution path
            bool relocated = true;
            // Keeps jumping the marker to any room with a door onto an empty cell and growing ten
            // more steps from there, until RelocateMarker reports that no such room exists.
            while (relocated)
            {
                relocated = RelocateMarker();

                if (relocated)
                {
                    //Create new solution path
                    for (int i = 0; i < 10; i++)
                    {
                        StartSnake();
                    }
                }
            }

            int numBreaks = 0;
            // While the floor is under minCells, new doors are opened into empty cells and grown
            // from. numBreaks counts attempts since the last success, so after more than 1000
            // failures in a row the smaller floor is accepted.
            while (cellsOnThisFloor < minCells)
            {
                //Try to break a wall to create new loops
                bool loopsCreated = BreakWall();

                if (loopsCreated)
                {
                    numBreaks = 0;
                    for (int i = 0; i < 8; i++)
                    {
                        StartSnake();
                    }
                }

                numBreaks++;

                if (numBreaks > 1000)
                {
                    Debug.Log("Breaking after 1000 times");
                    break;
                }
            }

            // Strips door bits that point off the grid or at empty cells, so each remaining door
            // on this floor leads to a room.
            BlockDoors();

			//Determine stair room or boss room if final floor
			if (cur_floor < floors - 1)
            {
                DungeonRoom stairRoom = FindFurthestRoom(startingRoom[cur_floor].x, startingRoom[cur_floor].y);
                if (stairRoom != null)
                {
                    stairRoom.stairs = 1;
                    cur_x = stairRoom.x;
                    cur_y = stairRoom.y;
                }
                else
                {
                    Debug.Log("No stair room found!");
                }
            }
            else
            {
                // On the last floor, the furthest room from the entrance becomes the final boss
                // instead.
                bossRoom = FindFurthestRoom(startingRoom[cur_floor].x, startingRoom[cur_floor].y);
                if (bossRoom != null)
                {
                    bossRoom.eventType = DungeonEventType.finalBoss;
                    cur_x = bossRoom.x;
                    cur_y = bossRoom.y;
                }
                else
                {
                    Debug.Log("No boss room found!");
                }
            }

            cur_floor++;
        }

        // Generation leaves the marker on the last stair or boss cell, so it is put back on the
        // floor 0 entrance before events are rolled and play begins.
        cur_floor = 0;
        cur_x = startingRoom[cur_floor].x;
        cur_y = startingRoom[cur_floor].y;

        SetDungeonEvents(dungeon.data);
    }

    /// <summary>
    /// Builds a one-floor trial map as a single corridor that spirals inward, clockwise, from an
    /// entrance at (0,0), with the boss in the last cell laid. For a 3 x 3 grid the corridor runs
    /// (0,1), (0,2), (1,2), (2,2), (2,1), (2,0), (1,0), (1,1); the last passes place nothing, and
    /// the boss ends at the centre (1,1).
    /// </summary>
    public void InitializeTrial(Map dungeon, MapData dungeonData, GameManager GM)
    {
        ResetTicketUpgrades();
        this.dungeon = dungeon;
        this.dungeon.GetData();
        dungeon.bossDead = false;
        this.max_x = dungeonData.max_x;
        this.max_y = dungeonData.max_y;
        this.floors = 1;
        this.room = new DungeonRoom[max_x, max_y, floors];
        this.startingRoom = new DungeonRoom[floors];

        // The entrance and every spiral cell are written straight into the grid, bypassing
        // AddRoomToDungeon. No doors are mirrored and neither counter is bumped, so total_cells is
        // set at the end instead.
        DungeonRoom newRoom = new DungeonRoom(0, 0, 1);
        startingRoom[0] = newRoom;
        this.room[0, 0, 0] = newRoom;

        // The marker starts one cell above the entrance, where the first upward leg begins.
        cur_x = 0;
        cur_y = 1;
        cur_floor = 0;

        bool mazeComplete = false;

        // direction uses the same 1/2/4/8 codes as the door mask. bottom, left, right and top
        // bound the unfilled area, and each corner pulls one of them in by one, so every lap runs
        // one cell inside the last.
        int direction = 1;
        int bottom = 0;
        int left = 0;
        int right = this.max_x;
        int top = this.max_y;
        int itterationCount = 0;
        DungeonRoom room = null;

        while (mazeComplete == false)
        {
            switch (direction)
            {
                // A straight cell gets both opposite door bits (1 + 4 here). On reaching the
                // bound, a corner cell is laid, the leg turns clockwise, and the marker steps into
                // the next leg.
                case 1: //Up Block
                    if (cur_y < top - 1)
                    {
                        room = new DungeonRoom(cur_x, cur_y, 5);
                        this.room[cur_x, cur_y, 0] = room;
                        cur_y++;
                    }
                    else if (cur_y == top - 1)
                    {
                        room = new DungeonRoom(cur_x, cur_y, 6);
                        this.room[cur_x, cur_y, 0] = room;
                        direction = 2;
                        top--;
                        cur_x++;
                    }
                    break;

                case 2: //Right Block
                    if (cur_x < right - 1)
                    {
                        room = new DungeonRoom(cur_x, cur_y, 10);
                        this.room[cur_x, cur_y, 0] = room;
                        cur_x++;
                    }
                    else if (cur_x == right - 1)
                    {
                        room = new DungeonRoom(cur_x, cur_y, 12);
                        this.room[cur_x, cur_y, 0] = room;
                        direction = 4;
                        right--;
                        cur_y--;
                    }
                    break;

                case 4: //Down Block
                    if (cur_y > bottom)
                    {
                        room = new DungeonRoom(cur_x, cur_y, 5);
                        this.room[cur_x, cur_y, 0] = room;
                        cur_y--;
                    }
                    else if (cur_y == bottom)
                    {
                        room = new DungeonRoom(cur_x, cur_y, 9);
                        this.room[cur_x, cur_y, 0] = room;
                        direction = 8;
                        bottom++;
                        cur_x--;
                    }
                    break;

                case 8: //Left Block
                    // The left leg stops one short of the left bound because column left was
                    // already filled by the upward leg before it; on the first lap, that column
                    // holds the entrance.
                    if (cur_x > left + 1)
                    {
                        room = new DungeonRoom(cur_x, cur_y, 10);
                        this.room[cur_x, cur_y, 0] = room;
                        cur_x--;
                    }
                    else if (cur_x == left + 1)
                    {
                        room = new DungeonRoom(cur_x, cur_y, 3);
                        this.room[cur_x, cur_y, 0] = room;
                        direction = 1;
                        left++;
                        cur_y++;
                    }
                    break;

                case 3: //Exit Block
                    break;
            }

            // The loop runs exactly max_x * max_y + 1 times. Once the spiral can no longer move,
            // the remaining passes place nothing and room keeps the last cell laid.
            itterationCount++;
            if (itterationCount > (max_x * max_y))
            {
                mazeComplete = true;
            }
        }

        // The last cell laid is a corner with two door bits. Each branch keeps only the bit that
        // leads back to the cell laid before it (6 becomes 4, 3 becomes 2, 9 becomes 1, 12 becomes
        // 8), so the boss room is a dead end.
        if (room.doors == 6)
        {
            room.doors = 4;
        }
        else if (room.doors == 3)
        {
            room.doors = 2;
        }
        else if (room.doors == 9)
        {
            room.doors = 1;
        }
        else if (room.doors == 12)
        {
            room.doors = 8;
        }

        //Set trial boss on last room visited
        room.eventType = DungeonEventType.finalBoss;
        room.eventData = 10000;

        // Every cell counts, the entrance included, and the marker returns to the entrance for
        // play.
        total_cells = max_x * max_y;
        cur_x = 0;
        cur_y = 0;
    }

    //-------GAMEPLAY METHODS-------

    public void AddRoomToDungeon(DungeonRoom roomToAdd)
    {
        // Puts a room in the grid and makes its doors agree with its four neighbours in both
        // directions. A door this room has is added to the neighbour's facing side, and a door a
        // neighbour has toward this cell is added here; for example, a new room at (3,4) with door
        // 1 gives (3,5) door 4. Neighbours are read on cur_floor, so the room must belong to the
        // floor being generated.
        if (roomToAdd == null)
        {
            return;
        }

        DungeonRoom north = GetRoom(roomToAdd.x, roomToAdd.y + 1, cur_floor);
        DungeonRoom south = GetRoom(roomToAdd.x, roomToAdd.y - 1, cur_floor);
        DungeonRoom east = GetRoom(roomToAdd.x + 1, roomToAdd.y, cur_floor);
        DungeonRoom west = GetRoom(roomToAdd.x - 1, roomToAdd.y, cur_floor);

        if (roomToAdd.HasDoor(1) && north != null)
        {
            north.AddDoor(4);
        }

        if (north != null && north.HasDoor(4))
        {
            roomToAdd.AddDoor(1);
        }

        if (roomToAdd.HasDoor(2) && east != null)
        {
            east.AddDoor(8);
        }

        if (east != null && east.HasDoor(8))
        {
            roomToAdd.AddDoor(2);
        }

        if (roomToAdd.HasDoor(4) && south != null)
        {
            south.AddDoor(1);
        }

        if (south != null && south.HasDoor(1))
        {
            roomToAdd.AddDoor(4);
        }

        if (roomToAdd.HasDoor(8) && west != null)
        {
            west.AddDoor(2);
        }

        if (west != null && west.HasDoor(2))
        {
            roomToAdd.AddDoor(8);
        }

        room[roomToAdd.x, roomToAdd.y, roomToAdd.floor] = roomToAdd;
        cur_x = roomToAdd.x;
        cur_y = roomToAdd.y;
        // The marker moves onto the new room, and the per-floor and overall counters each go up by
        // one.
        cellsOnThisFloor = cellsOnThisFloor + 1;
        total_cells = total_cells + 1;
    }

    //Close doors that are null during setup, prevents errors later in FindNextCell()
    public void BlockDoors() // used to block the doors that are null during set up
    {
        // Scans every cell of cur_floor and removes each set door bit whose neighbour is null.
        // GetRoom returns null off the grid, so doors on the outer edge go too. Subtracting clears
        // exactly that bit because HasDoor has just confirmed it is set.
        for (int i = 0; i < max_y; i++)
        {
            for (int j = 0; j < max_x; j++)
            {

                DungeonRoom rm = GetRoom(j, i, cur_floor);
                if (rm != null)
                {
                    if (rm.HasDoor(1))
                    {
                        DungeonRoom north = null;
                        if (i < max_y)
                        {
                            north = GetRoom(j, i + 1, cur_floor);
                        }

                        if (north == null)
                        {
                            rm.doors -= 1;
                        }
                            
                    }

                    if (rm.HasDoor(2))
                    {
                        DungeonRoom east = null;
                        if (j < max_x)
                        {
                            east = GetRoom(j + 1, i, cur_floor);
                        }

                        if (east == null)
                        {
                            rm.doors -= 2;
                        }
                    }

                    if (rm.HasDoor(4))
                    {
                        DungeonRoom south = null;
                        if (i > 0)
                        {
                            south = GetRoom(j, i - 1, cur_floor);
                        }

                        if (south == null)
                        {
                            rm.doors -= 4;
                        }
                    }

                    if (rm.HasDoor(8))
                    {
                        DungeonRoom west = null;
                        if (j > 0)
                        {
                            west = GetRoom(j - 1, i, cur_floor);
                        }

                        if (west == null)
                        {
                            rm.doors -= 8;
                        }
                    }
                }
            }
        }
    }

    //Breaks an existing wall if an empty space is next to a room, returns false if unsuccessful
    public bool BreakWall()
    {
        // Picks a random cell and, if it is a room, adds the first door (in north, east, south,
        // west order) that leads to an in-bounds empty cell other than this floor's entrance. It
        // then moves the marker onto that room so the next StartSnake grows through the new door.
        // A pick on the entrance or on an empty cell returns false at once; a new pick is drawn
        // only when the room has no such side, up to 20 picks.
        for (int i = 0; i < 20; i++)
        {
            int rndCellx = UnityEngine.Random.Range(0, max_x);
            int rndCelly = UnityEngine.Random.Range(0, max_y);

            if (rndCellx == startingRoom[cur_floor].x && rndCelly == startingRoom[cur_floor].y)
            {
                return false;
            }

            DungeonRoom currentCell = GetRoom(rndCellx, rndCelly, cur_floor);
            if (currentCell == null)
            {
                return false;
            }

            if (!currentCell.HasDoor(1) && CheckValidDirection(currentCell.x, currentCell.y, 1) && GetRoom(rndCellx, rndCelly + 1, cur_floor) == null)
            {
                currentCell.doors += 1;
                cur_x = rndCellx;
                cur_y = rndCelly;
                return true;
            }
            else if (!currentCell.HasDoor(2) && CheckValidDirection(currentCell.x, currentCell.y, 2) && GetRoom(rndCellx + 1, rndCelly, cur_floor) == null)
            {
                currentCell.doors += 2;
                cur_x = rndCellx;
                cur_y = rndCelly;
                return true;
            }
            else if (!currentCell.HasDoor(4) && CheckValidDirection(currentCell.x, currentCell.y, 4) && GetRoom(rndCellx, rndCelly - 1, cur_floor) == null)
            {
                currentCell.doors += 4;
                cur_x = rndCellx;
                cur_y = rndCelly;
                return true;
            }
            else if (!currentCell.HasDoor(8) && CheckValidDirection(currentCell.x, currentCell.y, 8) && GetRoom(rndCellx - 1, rndCelly, cur_floor) == null)
            {
                currentCell.doors += 8;
                cur_x = rndCellx;
                cur_y = rndCelly;
                return true;
            }
        }

        return false;
    }

    public double CalcEnemyPower()
    {
        // Multiplier on enemy strength. Each reduction multiplies by the current factor, and the
        // factor is raised to the power 0.95 so it climbs toward 1: zero reductions give 1, one
        // gives 0.95, and two give 0.95 * 0.9524 ≈ 0.905.
        double enemyPower = 1;
        double percentChange = 0.95;//reduce by 5%

        for (int i = 0; i < this.enemyStrengthReductions; i++)
        {
            enemyPower = enemyPower * percentChange;
            percentChange = Math.Pow(percentChange,0.95);//so it quickly becomes diminishing returns
        }

        return enemyPower;
    }

    public double CalcEventFailReduction()
    {
        // Sums 1 plus a shrinking series (0.08, then 0.072, and so on) and returns its inverse:
        // two increases give 1 / 1.152 ≈ 0.868, and zero increases give 1.
        double ret = 1;
        double percentChange = 0.08;
        for (int i = 0; i < this.eventFailIncreases; i++)
        {
            ret += percentChange;
            percentChange = percentChange * 0.9;//so it quickly becomes diminishing returns
        }

        return 1/ret;
    }

    public double CalcEventSuccessIncrease()
    {
        // Same series as CalcEventFailReduction but returned as is, so two increases give 1.152.
        double ret = 1;
        double percentChange = 0.08;
        for (int i = 0; i < this.eventSuccessIncreases; i++)
        {
            ret = ret + percentChange;
            percentChange = percentChange * 0.9;//so it quickly becomes diminishing returns
        }

        return ret;
    }

    public double CalcTicketChanceIncrease()
    {
        // Each of the first five increases adds 0.25, and from the sixth on the step shrinks by 4%
        // each time. Six increases give 1 + 5 * 0.25 + 0.24 = 2.49.
        double ret = 1;
        double percentChange = 0.25;
        for (int i = 0; i < this.ticketChanceIncreases; i++)
        {
            ret = ret + percentChange;
            if (i >= 4)
            {
                percentChange = percentChange * 0.96;
            }
        }

        return ret;
    }

    public bool CheckValidDirection(int current_x, int current_y, int direction, bool duringGameplay = false)
    {
        // Reports whether the neighbour in the given door direction lies on the grid; any other
        // direction value leaves the coordinates unchanged, so only the current cell is tested.
        // Outside gameplay it also refuses this floor's entrance cell, unless that floor has no
        // entrance yet.
        int new_x = current_x;
        int new_y = current_y;

        switch (direction)
        {
            case 1:
                new_y = new_y + 1;
                break;
            case 2:
                new_x = new_x + 1;
                break;
            case 4:
                new_y = new_y - 1;
                break;
            case 8:
                new_x = new_x - 1;
                break;
            case 3:
                break;
        }

        if (new_x < 0 || new_x >= max_x)
        {
            return false;
        }

        if (new_y < 0 || new_y >= max_y)
        {
            return false;
        }

        if (duringGameplay)
        {
            return true;
        }

        if (startingRoom[cur_floor] == null)
        {
            return true;
        }

        if (new_x == startingRoom[cur_floor].x && new_y == startingRoom[cur_floor].y)
        {
            return false;
        }

        return true;
    }

    public void CreateEntranceRoom()
    {
        // Random.Range with int bounds excludes the maximum, so the entrance lands within
        // 1..max_x-2 and 1..max_y-2, never on the outer ring. It is only stored in startingRoom;
        // the caller adds it to the grid.
        cur_x = (int)UnityEngine.Random.Range(1, max_x - 1);
        cur_y = (int)UnityEngine.Random.Range(1, max_y - 1);
        startingRoom[0] = new DungeonRoom(cur_x, cur_y, 0, 0, this);
    }

    public DungeonRoom FindFurthestRoom(int x_coord, int y_coord)
    {
        // Returns the cell whose IsARoom is true with the largest Manhattan distance from the
        // given point; from (2,3), the cell (7,1) scores 5 + 2 = 7. The strict comparison keeps
        // the first of equal candidates in a scan running row by row from y = 0, and the result is
        // null when no candidate lies farther than 0.
        DungeonRoom furthestRoom = null;
        int furthestDistance = 0;

        for (int j = 0; j < this.max_y; j++)
        {
            for (int i = 0; i < this.max_x; i++)
            {
                DungeonRoom currentRoom = GetRoom(i, j, cur_floor);

                if (currentRoom == null)
                {
                    continue;
                }
                if (currentRoom.IsARoom())
                {
                    int distance = Math.Abs(currentRoom.x - x_coord) + Math.Abs(currentRoom.y - y_coord);
                    if (distance > furthestDistance)
                    {
                        furthestDistance = distance;
                        furthestRoom = currentRoom;
                    }

                }
            }
        }
        return furthestRoom;
    }

    //Finds valid next cell by seeing if the door exists, first checks whether it's within the range of the grid
    //and then if it doesn't exist already. Returns and creates a new cell if the test is successful.

    public DungeonRoom FindNextCell()
    {

        //Finds the current cell and returns the directions in order that would be valid (no null, in bounds)

        DungeonRoom currentRoom = this.room[cur_x, cur_y, cur_floor];
        // The marker must be on an existing room, because the cell is read without GetRoom's
        // bounds checks and then dereferenced.
        List<int> validDirections = new List<int>();

        if (currentRoom.HasDoor(8))
        {
            validDirections.Add(8);
        }

        if (currentRoom.HasDoor(4))
        {
            validDirections.Add(4);
        }

        if (currentRoom.HasDoor(2))
        {
            validDirections.Add(2);
        }

        if (currentRoom.HasDoor(1))
        {
            validDirections.Add(1);
        }

        // Only sides with a door are tried. After Shuffle, the first one that leads to an
        // in-bounds empty cell produces the new room.
        validDirections.Shuffle();

        //returns new room at an empty location, or null, if a new cell cannot be found in that direction

        foreach (int dir in validDirections)
        {
            int newX = cur_x;
            int newY = cur_y;
            // travelDirection is the door code pointing from the new cell back to the current one;
            // for example, stepping to y+1 pairs with 4.
            int travelDirection = 0;
            switch (dir)
            {
                case 1://north

                    newY += 1;
                    travelDirection = 4;
                    break;
                case 2://east
                    newX += 1;
                    travelDirection = 8;
                    break;
                case 4://south

                    newY -= 1;
                    travelDirection = 1;
                    break;
                case 8://WEst
                    newX -= 1;
                    travelDirection = 2;
                    break;
                case 3:
                    break;
            }

            if (newX < 0 || newX >= this.max_x || newY < 0 || newY >= this.max_y)
            {
                continue;
            }
            else if (GetRoom(newX, newY, cur_floor) == null)
            {
                return new DungeonRoom(newX, newY, cur_floor, travelDirection, this);
            }
        }

        // Null when every door leads off the grid or into an existing room; StartSnake then
        // relocates the marker.
        return null;
    }

    public DungeonRoom GetCurrentRoom()
    {
        // Reads the marker cell directly, so cur_x, cur_y and cur_floor must stay on the grid.
        return this.room[cur_x, cur_y, cur_floor];
    }

    //Finds an unused room on the same floor to create a new shortcut
    //Shortcut rooms link directly to empty rooms (DungeonRooms.cs)
    public void GetMatchingShortcutRoom(DungeonRoom matchingRoom)
    {
        // Draws random cells on the same floor until one is non-null, has stairs 0 and has IsARoom
        // false, then points each room's passageDest at the other. The loop only ends once such a
        // cell is drawn, so the floor needs at least one.
        DungeonRoom newRoom = null;
        while (newRoom == null)
        {
            DungeonRoom rndRoom = this.GetRandomRoom(matchingRoom.floor);
            if (rndRoom != null && rndRoom.stairs == 0 && !rndRoom.IsARoom())
            {
                newRoom = rndRoom;
            }
        }
        matchingRoom.passageDest = new Coords(newRoom.x, newRoom.y, newRoom.floor);
        newRoom.passageDest = new Coords(matchingRoom.x, matchingRoom.y, matchingRoom.floor);
    }

    public DungeonRoom GetRandomRoom(int floor)
    {
        //Makes sure the random room is on a valid floor - used by get matching shortcut room
        if (floor < 0)
        {
            // A negative floor means any floor, drawn at random; the result is null whenever the
            // drawn cell is empty.
            floor = (int)UnityEngine.Random.Range(0, this.floors);
        }
        int rndCellx = (int)UnityEngine.Random.Range(0, this.max_x);
        int rndCelly = (int)UnityEngine.Random.Range(0, this.max_y);
        return GetRoom(rndCellx, rndCelly, floor);
        
    }

    public DungeonRoom GetRoom(int x, int y, int floor)
    {
        // Null for an off-grid coordinate, an out-of-range floor or an empty cell, so callers can
        // probe neighbours of edge cells without checking first.
        if (floor < 0 || floor >= this.floors)
        {
            return null;
        }
        else if (x < 0 || x >= this.max_x)
        {
            return null;
        }
        else if (y < 0 || y >= this.max_y)
        {
            return null;
        }
        return this.room[x, y, floor];
    }

    public DungeonRoom GetRoom(int direction)
    {
        //Finds the current cell and returns the directions in order that would be valid (no null, in bounds)
        if (CheckValidDirection(cur_x, cur_y, direction, true)==false)
        {
            return null;
        }
        else
        {
            switch (direction)
            {
                case 1:
                    return this.room[cur_x, cur_y + 1, cur_floor];

                case 2:
                    return this.room[cur_x + 1, cur_y, cur_floor];

                case 4:
                    return this.room[cur_x, cur_y - 1, cur_floor];

                case 8:
                    return this.room[cur_x - 1, cur_y, cur_floor];
                default:
                    return null;
            }
        }

        
    }

    //Finds an empty location next to an existing room to place the marker. Returns true if set is successful. Used to continue exploring after dead end.
    public bool RelocateMarker()
    {

        // Scans row by row from (0,0) and stops at the first room with a door (checked west,
        // south, east, north) facing an in-bounds empty cell, then moves the marker onto that
        // room. False means every door on the floor already leads to a room or off the grid, which
        // ends the relocation loop in InitializeDungeon.
        for (int i = 0; i < this.max_y; i++)
        {
            for (int j = 0; j < this.max_x; j++)
            {
                DungeonRoom currentRoom = GetRoom(j, i, cur_floor);
                if (currentRoom != null)
                {
                    if (currentRoom.HasDoor(8) && j > 0)
                    {
                        if (GetRoom(j - 1, i, cur_floor) == null)
                        {
                            cur_x = currentRoom.x;
                            cur_y = currentRoom.y;
                            return true;
                        }
                    }

                    if (currentRoom.HasDoor(4) && i > 0)
                    {
                        if (GetRoom(j, i - 1, cur_floor) == null)
                        {
                            cur_x = currentRoom.x;
                            cur_y = currentRoom.y;
                            return true;
                        }
                    }

                    if (currentRoom.HasDoor(2) && j < this.max_x-1)
                    {
                        if (GetRoom(j + 1, i, cur_floor) == null)
                        {
                            cur_x = currentRoom.x;
                            cur_y = currentRoom.y;
                            return true;
                        }
                    }

                    if (currentRoom.HasDoor(1) && i < this.max_y-1)
                    {
                        if (GetRoom(j, i + 1, cur_floor) == null)
                        {
                            cur_x = currentRoom.x;
                            cur_y = currentRoom.y;
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    //Used to reset the ticket upgrades when a new floor is created
    public void ResetTicketUpgrades()
    {
        // Called at the start of both initializers. Only these five fields are cleared here;
        // eventFailIncreases, numberOfRests, wallExplodes and the other counters are not touched.
        bossRevealed = false;
        enemyStrengthReductions = 0;
        eventSuccessIncreases = 0;
        randomBattleChaceReduxMovesLeft = 0;
        ticketChanceIncreases = 0;
    }
		
    public void RevealMap(int numCells)
	{
		// The marker's room must exist, since its coordinates are read for the neighbour checks
		// below.
		DungeonRoom rm = GetCurrentRoom();
		DungeonRoom checkRoom;

        // A negative count reveals every room on the current floor. Otherwise the eight cells
        // around the marker are revealed; 0 and 1 both stop there, and the marker's own room is
        // never included.
        if (numCells < 0)
        {
            foreach (DungeonRoom dungeonRoom in this.room)
            {
                if (dungeonRoom != null && dungeonRoom.floor == this.cur_floor)
                    dungeonRoom.IncreaseVisibility(this);
            }

            return;
        }

        checkRoom = GetRoom(rm.x-1, rm.y, cur_floor);
        if (checkRoom != null)
        {
            checkRoom.IncreaseVisibility(this);
        }

        checkRoom = GetRoom(rm.x-1, rm.y-1, cur_floor);
        if (checkRoom != null)
        {
            checkRoom.IncreaseVisibility(this);
        }

        checkRoom = GetRoom(rm.x-1, rm.y+1, cur_floor);
        if (checkRoom != null)
        {
            checkRoom.IncreaseVisibility(this);
        }

        checkRoom = GetRoom(rm.x, rm.y-1, cur_floor);
        if (checkRoom != null)
        {
            checkRoom.IncreaseVisibility(this);
        }

        checkRoom = GetRoom(rm.x, rm.y+1, cur_floor);
        if (checkRoom != null)
        {
            checkRoom.IncreaseVisibility(this);
        }

        checkRoom = GetRoom(rm.x+1, rm.y-1, cur_floor);
        if (checkRoom != null)
        {
            checkRoom.IncreaseVisibility(this);
        }

        checkRoom = GetRoom(rm.x+1, rm.y, cur_floor);
        if (checkRoom != null)
        {
            checkRoom.IncreaseVisibility(this);
        }

        checkRoom = GetRoom(rm.x+1, rm.y+1, cur_floor);
        if (checkRoom != null)
        {
            checkRoom.IncreaseVisibility(this);
        }

        // Above 1, the sixteen cells of the next ring are added as well, covering a 5 x 5 block
        // minus its centre. Empty or off-grid cells are skipped through GetRoom.
        if (numCells > 1)
        {
            checkRoom = GetRoom(rm.x-2, rm.y-2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x-2, rm.y-1, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x-2, rm.y, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x-2, rm.y+1, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x-2, rm.y+2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x-1, rm.y+2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x, rm.y+2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x+1, rm.y+2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x+2, rm.y-2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x+2, rm.y-1, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x+2, rm.y, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x+2, rm.y+1, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x+2, rm.y+2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x-1, rm.y-2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x, rm.y-2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }

            checkRoom = GetRoom(rm.x+1, rm.y-2, cur_floor);
            if (checkRoom != null)
            {
                checkRoom.IncreaseVisibility(this);
            }
        }
	}
    //Runs SetRandomDungeonEvent for every room, and PlaceShortcut if it's an secretPassage
    public void SetDungeonEvents(MapData data)
    {
        // foreach over the 3D array visits every cell of every floor. A passage room gets its
        // partner only after its own event has been set.
        foreach (DungeonRoom room in this.room)
        {
            if (room != null)
            {
                room.SetRandomDungeonEvent(data);
                if (room.eventType == DungeonEventType.secretPassage)
                {
                    GetMatchingShortcutRoom(room);
                }
            }
        }
    }

    //Used to generate loops, checks if the new cell exists - if it does not exist, generate a new room in that location
    //Otherwise moves the marker to the new cell.
    public void StartSnake()
    {
        // One growth step: a new room is added at one of the marker's open doors and becomes the
        // marker. When its IsARoom is true, the marker jumps away with RelocateMarker, so the next
        // step only continues from that room if relocation lands there.
        DungeonRoom newRoom = FindNextCell();
        if (newRoom != null)
        {
            AddRoomToDungeon(newRoom);
            if (newRoom.IsARoom())
            {
                RelocateMarker();
            }
        }
        else
        {
            // With no open door at the marker, it moves to another room that has one; only when
            // none is left is a wall broken to create a new opening.
            if (!RelocateMarker())
            {
                BreakWall();
            }
        }
    }
}
