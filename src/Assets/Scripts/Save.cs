using System;

/// <summary>
/// What a save file holds
/// </summary>
[Serializable]
public class Save
{
    public Player player;
    public double saveEpochTime;
    public double highestSaveEpochTime;
    public string versionNumber;
    public string backupLabel;
}
