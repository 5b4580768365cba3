using System;

/// <summary>
/// An intervention the player can call down in combat, paid in intervention points (IP)
/// </summary>
[Serializable]
public class Intervention
{
    public int id;
    public string name;
    public string desc;
    public int cost;
    public float baseDelay;
}
