using System.Collections.Generic;

//Contains the data for one kind of enemy; stats are multipliers on the map's base enemy stats
public class EnemyData
{
    public int id;
    public string name;
    public string desc;
    public EnemyFamily family;
    public EnemyType enemyType = EnemyType.normal;
    public DamageType damageType = DamageType.physical;
    public double maxHPmult = 1, atkMult = 1, defMult = 1, sptMult = 1, intMult = 1, agiMult = 1, aptMult = 1, lukMult = 1, mulMult = 1, perMult = 1;
    public double damage = 1, block = 1;
    public double baseExpReward = 1, baseMulletsReward = 1;
    public List<int> skillId = new List<int>();
    public List<int> minionID = new List<int>();
    public List<ElementalProperty> elementalProperties = new List<ElementalProperty>();
    public List<SpecialProperty> specialProperties = new List<SpecialProperty>();
    public DropTable dropTable = new DropTable();

    public EnemyData() { }

    public EnemyData(int id)
    {
        this.id = id;
    }

    public float GetElementalResistanceValue(Element element)
    {
        ElementalProperty prop = elementalProperties.Find(p => p.element == element);
        return prop == null ? 1f : prop.GetActualValue();
    }

    //0 lets the battle pick a regular enemy of the map instead
    public int GetRandomMinion()
    {
        return CustomFunctions.GetRandomItemInList(minionID);
    }
}
