using System;

/// <summary>
/// A stat bonus on a piece of equipment: backpack bonuses add to the stat, others multiply it
/// </summary>
[Serializable]
public class EquipMod
{
    public Stats stat;
    public double amount;
    public DataType type;

    public EquipMod()
    {
    }

    public EquipMod(Stats stat, double amount, DataType type = DataType.backpack)
    {
        this.stat = stat;
        this.amount = amount;
        this.type = type;
    }
}
