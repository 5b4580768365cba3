// One building in the BuildingDB asset (building data comes from BuildingDB.GetBuildingData)
[System.Serializable]
public class BuildingDef
{
}
