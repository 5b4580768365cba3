// One building in the BuildingDB asset, known by its id (its data comes from BuildingDB.GetBuildingData)
[System.Serializable]
public class BuildingDef
{
    public int id;
}
