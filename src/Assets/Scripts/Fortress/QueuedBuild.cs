/// <summary>
/// Pairs a building id with an upgrade id as one entry of the fortress's serialized build queue.
/// </summary>
[System.Serializable]
public class QueuedBuild
{
    public int buildingID;
    public int upgradeID;

    public QueuedBuild()
    {

    }

    public QueuedBuild(int buildingID, int upgradeID)
    {
        this.buildingID = buildingID;
        this.upgradeID = upgradeID;
    }
}
