/*
 * Forwards building lookups by id to BuildingDB.GetBuildingData, adding nothing.
 */
using UnityEngine;

public class BuildingDB2
{
    public static BuildingData GetBuildingData(int id) => BuildingDB.GetBuildingData(id);
}
