/*
 * Defines four compass directions as single-bit flags (1, 2, 4, 8); OpposingDir gives a flag's
 * opposite, and 0 for combined or unknown values.
 */
using UnityEngine;

public static class Dir
{
	public const int north = 1;
	public const int east = 1 << 1;
	public const int south = 1 << 2;
	public const int west = 1 << 3;
	public static int OpposingDir(int dir)
	{
		switch (dir)
		{
			case north:
				return south;
			case east:
				return west;
			case south:
				return north;
			case west:
				return east;
			default:
				return 0;
		}
	}
	
}
