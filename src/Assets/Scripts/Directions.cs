// Door flags of a DungeonRoom: DungeonRoom.doors is the sum of its doors' flags
public static class Directions
{
    public const int north = 1, east = 2, south = 4, west = 8;
}
