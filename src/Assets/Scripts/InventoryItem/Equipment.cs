/*
 * Makes equipment instances with rolled values. The full constructor rolls a rarity from luck,
 * then scales each base stat by level and rarity with random spread, may add an element or a
 * resistance, copies the kind's fixed properties, fills spare property slots at random, and
 * records the rarity found. The (id, rarity) constructor only fixes rarity, level and slots.
 * CloneEquipment copies the lists so that a copy can be edited apart from the original.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class Equipment : Item
{
    public double level = 1;
    public Element element = Element.none;
    public List<EquipMod> attributes = new List<EquipMod>();
    public List<SpecialProperty> properties = new List<SpecialProperty>();
    public List<ElementalProperty> elementMods = new List<ElementalProperty>();
    public int propertySlots;
    public int attacks = 1;
    public float attackSpeed = 0.75f;
    public float splashDeflectChance;
    public Resource sellOffer;

    // chance to reach each rarity above crappy (common .. awesome) on one roll
    private static readonly double[] rarityOdds = { 0.75, 0.4, 0.2, 0.09, 0.04, 0.015, 0.005, 0.0015, 0.0004 };
    /// <summary>
    /// The table is indexed by rarity as an int and covers rarities 0 to 9.
    /// </summary>
    private static readonly int[] slotsByRarity = { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };

    public Equipment()
    {
    }

    // an equipment of a given kind and rarity, as a cost or a reference for value ranges
    public Equipment(int id, Rarity rarity) : base(id, 1)
    {
        // This overrides the rarity that Item's constructor took from the data.
        this.rarity = rarity;
        level = GetData().level;
        propertySlots = slotsByRarity[(int)rarity];
    }

    public Equipment(int id, GameManager GM, double level = 1, int minRarity = 0, float rarityMult = 1, int rarityRolls = 1, bool crafted = false, float quality = 1) : base(id, 1)
    {
        ItemData data = GetData();
        this.level = Math.Max(1, level);
        double luck = rarityMult * quality * GM.GetGlobalModValue(crafted ? GlobalModTypes.craftRarity : GlobalModTypes.equipmentRarity, false, ModType.mult);
        // minRarity is clamped to 0..9, and the best of all rolls is kept.
        int best = Math.Min(9, Math.Max(0, minRarity));
        for (int roll = 0; roll < Math.Max(1, rarityRolls); roll++)
        {
            // Luck divides the roll, so higher luck makes smaller values. Each threshold the value
            // falls below raises the rarity by one. With luck 1, a roll of 0.3 passes 0.75 and 0.4
            // and gives rarity 2. With luck 2 it becomes 0.15, which also passes 0.2, giving
            // rarity 3.
            double r = CustomFunctions.GetRandomNumber(0, 1) / Math.Max(0.01, luck);
            int i = 0;
            while (i < rarityOdds.Length && r < rarityOdds[i]) { i++; }
            best = Math.Max(best, i);
        }
        rarity = (Rarity)best;
        // Each rarity step adds 12%. For example, rarity 2 at quality 1 gives 1.24.
        double mult = (1 + best * 0.12) * quality;

        foreach (Stats stat in data.stats)
        {
            // The level used is the mean of the kind's level and this item's level. Dividing by
            // √(number of stats) spreads the value over the stats: four stats each get half.
            attributes.Add(new EquipMod(stat, GetBaseStatValue(stat, (data.level + this.level) / 2) * mult * CustomFunctions.GetRandomNumber(0.85, 1.15) / Math.Sqrt(data.stats.Count)));
        }
        attacks = data.attacks;
        attackSpeed = data.attackSpeed * (float)CustomFunctions.GetRandomNumber(0.9, 1.1);
        splashDeflectChance = (float)(data.splashDeflect * (1 + best * 0.1) * CustomFunctions.GetRandomNumber(0.8, 1.2));

        List<Element> elements = new List<Element>((Element[])Enum.GetValues(typeof(Element)));
        elements.Remove(Element.none);
        // For example, rarity 3 gives a 14% element chance.
        double elementChance = 0.05 + best * 0.03;
        // Weapons get an attack element. Other slots get a resistance instead, which is always
        // added when the kind has an element.
        if (data.slot == EquipSlot.weapon)
        {
            element = data.element;
            if (element == Element.none && CustomFunctions.GetRandomNumber(0, 1) < elementChance)
            {
                element = CustomFunctions.GetRandomItemInList(elements);
            }
        }
        else if (data.element != Element.none || CustomFunctions.GetRandomNumber(0, 1) < elementChance)
        {
            Element resist = data.element != Element.none ? data.element : CustomFunctions.GetRandomItemInList(elements);
            elementMods.Add(new ElementalProperty(resist, (float)((0.02 + best * 0.01) * CustomFunctions.GetRandomNumber(0.8, 1.2))));
        }

        foreach (SpecialProperty fixedProperty in data.properties)
        {
            // Each fixed property is copied so that its initial value is set on this item's own
            // object, not on the ItemData's shared list.
            SpecialProperty property = new SpecialProperty(fixedProperty.bonus, fixedProperty.value, fixedProperty.activationChance);
            property.SetInitialPropertyValue(this);
            properties.Add(property);
        }
        // There are always enough slots to hold all of the fixed properties.
        propertySlots = Math.Max(slotsByRarity[best], properties.Count);
        double fillChance = 0.5 * quality * (crafted ? GM.player.blacksmith.craftedPropertySetting * 2 : 1);
        // Filling stops at the first failed roll. At a 0.5 chance, one extra property comes 50% of
        // the time and two come 25% of the time.
        while (properties.Count < propertySlots && CustomFunctions.GetRandomNumber(0, 1) < fillChance)
        {
            SpecialProperty property = new SpecialProperty();
            property.GenerateRandomProperty(GM, this);
            properties.Add(property);
        }

        GM.player.inv.GetItemMetrics(id).FoundRarity(rarity);
    }

    public static double GetBaseStatValue(Stats stat, double level)
    {
        switch (stat)
        {
            // For example, damage at level 4 is 3 × 4^1.7 ≈ 31.7.
            case Stats.damage: return 3 * Math.Pow(level, 1.7);
            case Stats.block: return 0.6 * Math.Pow(level, 1.6);
            case Stats.maxHP: return 8 * Math.Pow(level, 1.5);
            default: return 2 * Math.Pow(level, 1.4);
        }
    }

    public double GetValue()
    {
        // For example, level 4, rarity 2 and one property give base × 2 × 5.196 × 1.25 ≈ 13 ×
        // base.
        return GetData().baseValue * Math.Sqrt(level) * Math.Pow(1 + (int)rarity, 1.5) * (1 + 0.25 * properties.Count);
    }

    public Equipment CloneEquipment()
    {
        // MemberwiseClone shares list references, so the three lists are rebuilt with new
        // elements.
        Equipment clone = (Equipment)MemberwiseClone();
        clone.attributes = attributes.ConvertAll(a => new EquipMod(a.stat, a.amount, a.type));
        clone.properties = properties.ConvertAll(p => new SpecialProperty(p.bonus, p.value, p.activationChance));
        clone.elementMods = elementMods.ConvertAll(e => new ElementalProperty(e.element, e.value));
        return clone;
    }

    public string BuildTooltop()
    {
        ItemData data = GetData();
        StringBuilder sb = new StringBuilder("<b>" + DisplayConversions.FormatRarityString(rarity, data.name) + "</b>\n");
        sb.AppendLine(DisplayConversions.FormatRarityString(rarity) + " " + CustomFunctions.GetEquipmentSlotDescription(data.slot) + " - Level " + level.ToString("n1"));
        sb.AppendLine("<size=15><i>" + data.desc + "</i></size>");
        foreach (EquipMod mod in attributes)
        {
            sb.AppendLine(DisplayConversions.StatDisplayText(mod.stat) + ": +" + mod.amount.ToString("n1"));
        }
        if (data.slot == EquipSlot.weapon)
        {
            sb.AppendLine("Attack delay: " + attackSpeed.ToString("n2") + "s, " + attacks + " attack(s), " + data.targets + " target(s)");
            sb.AppendLine("Splash chance: " + DisplayConversions.Percentage(splashDeflectChance) + ", " + data.damageType + " damage" + (element != Element.none ? ", " + DisplayConversions.FormatElementString(element) : ""));
        }
        else if (data.slot == EquipSlot.shield)
        {
            sb.AppendLine("Deflect chance: " + DisplayConversions.Percentage(splashDeflectChance));
        }
        foreach (ElementalProperty mod in elementMods)
        {
            sb.AppendLine(DisplayConversions.FormatElementString(mod.element) + " affinity +" + DisplayConversions.Percentage(mod.value));
        }
        foreach (SpecialProperty property in properties)
        {
            sb.AppendLine(property.GenerateTipString());
        }
        // Each unfilled property slot is shown as its own line.
        for (int i = properties.Count; i < propertySlots; i++)
        {
            sb.AppendLine("(Empty Slot)");
        }
        return sb.ToString().TrimEnd();
    }

    public override string BuildItemTooltop(GameManager GM, bool showQuantity = false, bool showValue = false, bool brief = false)
    {
        string tip = brief ? DisplayConversions.FormatRarityString(rarity, GetData().name) : BuildTooltop();
        if (showValue) { tip += "\nValue: " + DisplayConversions.Display_KMBT(GetValue()) + " mullets"; }
        if (locked) { tip += "\n<i>(Locked)</i>"; }
        return tip;
    }
}
