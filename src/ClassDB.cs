/*
 * Builds hero class definitions on request. GetClass turns an id from 0 to 20 into a new ClassData
 * and gives null for any other id. Each case hands its name, tier, families, texts and passives to
 * one of the C overloads, and all of them end in the nine-argument C. That last C sets the
 * experience curve and per-level growth from the tier, adds stat mods for each family in the
 * array, and adds an element mod when one is given. Chance and Bonus build the passives, and
 * nothing is cached, so every call returns fresh objects.
 */
using System.Collections.Generic;
using static ClassFamily;

//The hero classes: 0 the noob, 1-4 the starting classes, 5-12 the talent classes, 13-16 the hybrids and 17-20 the masters
public class ClassDB
{
    /// <summary>
    /// A new ClassData is built on every call, so changing one result never changes the next. Ids
    /// outside 0-20, negative ones included, fall to the default case.
    /// </summary>
    public static ClassData GetClass(int id)
    {
        switch (id)
        {
            case 0:
                // Tier 0 with no families, so the family loop in the last C adds nothing and the
                // cooldown list is not set. The first level needs 5 experience, with a 1.5
                // multiplier per level and 0.005 mod growth.
                return C(0, "Noob", 0, new ClassFamily[0], "Every hero starts out as a noob.  Level it up to 3 to unlock the real classes.", "",
                    Chance("Martial Arts", 1, "Regular attacks have a [*] chance to stupidify the target"),
                    Bonus("Jack of All Trades", 5, "Every hero gains activity experience and expeditions bring back rewards at [*]"),
                    Bonus("Dungeon Sense", 10, "The party sometimes sees what waits in unexplored dungeon rooms ([*])"));
            case 1:
                // One passive and no element resolves to the params overload, which passes
                // Element.none, so no element mod is added.
                return C(1, "Bar Brawler", 1, new[] { Brawler }, "A fighter who learned everything in taverns.  Hits hard and often.", "Unlocks at Noob class level 3",
                    Chance("One-Two Punch", 1, "[*] chance for the first attack of a turn to grant an extra attack"));
            case 2:
                // Two passives followed by an element pick the two-passive overload; an element
                // cannot follow a params array, which is why that overload exists.
                return C(2, "Steersmage", 1, new[] { Magus }, "A mage who steers the winds of magic and everyone around it.", "Unlocks at Noob class level 3",
                    Bonus("Steady Hand", 1, "Every other hero's spirit is raised to [*]"),
                    Bonus("Portal Navigator", 5, "The cartographer makes new portals at [*] the efficiency"), Element.air, 0.05f);
            case 3:
                return C(3, "Treasure Hunter", 1, new[] { Rogue }, "A rogue with a nose for shiny things and shady deals.", "Unlocks at Noob class level 3",
                    Bonus("Gemulous", 1, "Random events while exploring happen at [*] the rate"));
            case 4:
                return C(4, "Tinkerer", 1, new[] { Engineer }, "An engineer who makes every gadget and potion work a little better.", "Unlocks at Noob class level 3",
                    Bonus("Gadgeteer", 1, "Items used by this hero are [*] as effective"),
                    Bonus("Foreman's Friend", 5, "Foremen train at [*] the speed"));
            case 5:
                return C(5, "Brutal Barbarian", 2, new[] { Brawler }, "A screaming wall of muscle that gets stronger the more it adventures.", "Unlocked by the Unlock Brutal Barbarian Class talent",
                    Chance("Battle Shout", 1, "[*] chance to delay every enemy at the start of a battle"),
                    Bonus("Treacherous Fate", 5, "Regular attacks deal [*] damage, growing with adventure levels to [#]"));
            case 6:
                return C(6, "Stout Soldier", 2, new[] { Brawler }, "A disciplined soldier who raises battle standards and shrugs off blows.", "Unlocked by the Unlock Stout Soldier Class talent",
                    Chance("Ward", 1, "[*] chance to halve incoming damage"));
            case 7:
                // Three passives plus an element resolve to the three-passive overload. Four
                // passives with an element would match no overload, so one would have to be added.
                return C(7, "Omega Priest", 2, new[] { Magus }, "A priest of the last word in healing, and in burying the dead.", "Unlocked by the Unlock Omega Priest Class talent",
                    Chance("Healing Aura", 1, "[*] chance every few seconds to heal the most wounded party member"),
                    Chance("Distant Prayer", 5, "While not adventuring, [*] chance every few seconds to heal the most wounded adventurer"),
                    Bonus("Gravedigger", 10, "The party resurrects at [*] the speed"), Element.holy, 0.1f);
            case 8:
                // The @ lets the keyword void serve as an enum member name.
                return C(8, "Arcane Archon", 2, new[] { Magus }, "A caster who blends spells and techniques into one.", "Unlocked by the Unlock Arcane Archon Class talent",
                    Bonus("Hybrid Casting", 1, "The party's skills draw [*] on the casting stat"),
                    Bonus("Transmuter", 5, "Alchemy is [*] as effective while this hero works there"), Element.@void, 0.1f);
            case 9:
                return C(9, "Boss Bowmaster", 2, new[] { Rogue }, "An archer who never misses a chance for another shot.", "Unlocked by the Unlock Boss Bowmaster Class talent",
                    Chance("Double Nock", 1, "[*] chance to follow an attack with a shot at another enemy"),
                    Chance("Sniper", 5, "While not adventuring, [*] chance to snipe an enemy in the party's battle"));
            case 10:
                return C(10, "Danger Ranger", 2, new[] { Rogue }, "A ranger with animal friends who will take a hit for it.", "Unlocked by the Unlock Danger Ranger Class talent",
                    Chance("Straight Shooter", 1, "[*] chance every few seconds to fire an extra shot"),
                    Chance("Treasure Sense", 5, "While diving dungeons, [*] chance to earn a bonus dive point"), Element.earth, 0.05f);
            case 11:
                return C(11, "Medic", 2, new[] { Engineer }, "An engineer of the body: tents, syringes and cures.", "Unlocked by the Unlock Medic Class talent",
                    Chance("Field Medicine", 1, "[*] chance every few seconds to cure an ally's negative status"),
                    Chance("House Calls", 5, "While not adventuring, [*] chance every few seconds to cure an adventurer's negative status"));
            case 12:
                return C(12, "Mechanic", 2, new[] { Engineer }, "Builds turrets, fixes artifacts and takes machines apart.", "Unlocked by the Unlock Mechanic Class talent",
                    Bonus("Mech Slayer", 1, "Deals [*] damage to mechs"),
                    Bonus("Artifact Tuner", 5, "Artifacts charge at [*] the speed while this hero works on them"), Element.lightning, 0.05f);
            case 13:
                // Hybrids carry no passives and take the element-only overload, which passes an
                // empty passive array. With two families, b is 0.3 / 1.33, about 0.226 per family.
                return C(13, "Holy Crusader", 3, new[] { Brawler, Magus }, "A warrior of the faith, part brawler and part magus.", "A hybrid class that has yet to be discovered", Element.holy, 0.1f);
            case 14:
                return C(14, "Shadow Mystic", 3, new[] { Magus, Rogue }, "A caster who works from the shadows, part magus and part rogue.", "A hybrid class that has yet to be discovered", Element.@void, 0.1f);
            case 15:
                return C(15, "Gadget Gunslinger", 3, new[] { Engineer, Rogue }, "A quick draw with a belt of gadgets, part engineer and part rogue.", "A hybrid class that has yet to be discovered", Element.fire, 0.05f);
            case 16:
                return C(16, "Siege Smasher", 3, new[] { Brawler, Engineer }, "A walking siege engine, part brawler and part engineer.", "A hybrid class that has yet to be discovered", Element.earth, 0.05f);
            case 17:
                // With no passives and no element, the params overload gets an empty array. The
                // class ends with an empty passive list and no element mod.
                return C(17, "Master Assassin", 4, new[] { Rogue }, "The last word in rogues.", "A master class that has yet to be discovered");
            case 18:
                return C(18, "Grand Artificer", 4, new[] { Engineer }, "The last word in engineers.", "A master class that has yet to be discovered", Element.lightning, 0.1f);
            case 19:
                return C(19, "Warlord", 4, new[] { Brawler }, "The last word in brawlers, at the head of an army.", "A master class that has yet to be discovered");
            case 20:
                return C(20, "Mullet Champion", 4, new[] { Brawler }, "Business in front, party in the back, and a brawler all the way through.", "A master class that has yet to be discovered", Element.awesome, 0.1f);
            default:
                // Unknown ids give null rather than throwing, so every caller has to check the
                // result.
                return null;
        }
    }

    /// <summary>
    /// Takes any number of passives, none included, but never an element.
    /// </summary>
    static ClassData C(int id, string name, int tier, ClassFamily[] family, string desc, string hint, params ClassPassive[] passives)
    {
        return C(id, name, tier, family, desc, hint, passives, Element.none, 0);
    }

    /// <summary>
    /// Wraps exactly two passives so that an element and its mod can follow them.
    /// </summary>
    static ClassData C(int id, string name, int tier, ClassFamily[] family, string desc, string hint, ClassPassive p0, ClassPassive p1, Element element, float elementMod)
    {
        return C(id, name, tier, family, desc, hint, new[] { p0, p1 }, element, elementMod);
    }

    /// <summary>
    /// The three-passive counterpart of the overload above.
    /// </summary>
    static ClassData C(int id, string name, int tier, ClassFamily[] family, string desc, string hint, ClassPassive p0, ClassPassive p1, ClassPassive p2, Element element, float elementMod)
    {
        return C(id, name, tier, family, desc, hint, new[] { p0, p1, p2 }, element, elementMod);
    }

    /// <summary>
    /// For classes with an element and no passives.
    /// </summary>
    static ClassData C(int id, string name, int tier, ClassFamily[] family, string desc, string hint, Element element, float elementMod)
    {
        return C(id, name, tier, family, desc, hint, new ClassPassive[0], element, elementMod);
    }

    // stat mods follow the class families: each family favors its own stats and neglects its opposite's
    static ClassData C(int id, string name, int tier, ClassFamily[] family, string desc, string hint, ClassPassive[] passives, Element element, float elementMod)
    {
        // First-level experience doubles with each tier after the first: tier 1 needs 10, tier 2
        // needs 20, tier 3 needs 40 and tier 4 needs 80, against 5 for the noob. Strength stays
        // the damage stat unless a family below changes it.
        ClassData data = new ClassData(id)
        {
            className = name, tier = tier, family = family, description = desc, hint = hint,
            passives = new List<ClassPassive>(passives),
            firstlevelXPneeded = tier == 0 ? 5 : 10 * System.Math.Pow(2, tier - 1),
            perLevelXPMult = tier == 0 ? 1.5 : 1.45,
            perLevelModIncrease = tier == 0 ? 0.005 : 0.01,
            damageStat = Stats.strength
        };
        // Only tiered classes get this six-entry list; the noob keeps whatever ClassData holds by
        // default.
        if (tier > 0) { data.skillCooldownMod = new List<float> { 1f, 1f, 1.1f, 1.25f, 1.5f, 2f }; }
        // The family bonus scales with tier and is divided by 1.33 for hybrids. Tier 2 gives 0.2
        // and tier 4 gives 0.4, while a tier 3 hybrid gets about 0.226 per family instead of 0.3.
        // The noob's tier 0 gives 0.
        double b = 0.1 * tier / (family.Length > 1 ? 1.33 : 1);
        // Mods add up across families, but the per-level increases, item cooldown mod and damage
        // stat are overwritten, so the later family in the array wins them. Holy Crusader
        // (Brawler, Magus) ends with the Magus 0.8 damage increase but keeps the Brawler 1.1 item
        // cooldown mod, since Magus sets none. Its strength mod nets about +0.113, because Magus
        // takes back half the Brawler gain.
        foreach (ClassFamily f in family)
        {
            switch (f)
            {
                // Brawler is the only family that raises the damage mod, and it sets the highest
                // per-level damage increase, 1.25.
                case Brawler:
                    data.strMod += b; data.tghMod += b; data.hpMod += b; data.dmgMod += (float)b; data.intelMod -= b / 2; data.sprtMod -= b / 2;
                    data.perLevelDamageInc = 1.25f; data.perLevelBlockInc = 1.2f; data.itemCooldownMod = 1.1f;
                    break;
                // Magus sets intelligence even in a hybrid, so Holy Crusader and Shadow Mystic
                // both use intelligence as their damage stat.
                case Magus:
                    data.intelMod += b; data.sprtMod += b; data.mulMod += b; data.strMod -= b / 2; data.tghMod -= b / 2;
                    data.perLevelDamageInc = 0.8f; data.perLevelBlockInc = 0.9f; data.damageStat = Stats.intelligence;
                    break;
                case Rogue:
                    data.agiMod += b; data.perMod += b; data.luckMod += b; data.tghMod -= b / 2; data.hpMod -= b / 2;
                    data.perLevelDamageInc = 1.1f; data.perLevelBlockInc = 0.9f; data.itemCooldownMod = 0.95f;
                    // Agility is set only for a pure rogue. Shadow Mystic keeps the Magus choice,
                    // and in Gadget Gunslinger neither family sets it, so it stays strength.
                    if (family.Length == 1) { data.damageStat = Stats.agility; }
                    break;
                case Engineer:
                    data.aptMod += b; data.mulMod += b; data.perMod += b / 2; data.blkMod += (float)b; data.agiMod -= b / 2; data.luckMod -= b / 2;
                    data.perLevelBlockInc = 1.1f; data.itemCooldownMod = 0.85f;
                    // Aptitude is set only for a single-family engineer, so Siege Smasher keeps
                    // strength.
                    if (family.Length == 1) { data.damageStat = Stats.aptitude; }
                    break;
            }
        }
        // Classes built through the params overload always skip this, since it passes
        // Element.none.
        if (element != Element.none) { data.AddElementMod(element, elementMod); }
        return data;
    }

    // a proc passive: 5% at its unlock level, +0.5 per class level after
    static ClassPassive Chance(string name, int levelReq, string desc)
    {
        // Both passive kinds pass their arguments straight to ClassPassive. Chance differs from
        // Bonus in its starting value, a growth step half as large, and a percent display.
        return new ClassPassive(name, levelReq, 1.0526, 0.005, desc, UpgradeDisplayType.percent);
    }

    // a multiplier passive: 1.05x at its unlock level, +0.01 per class level after
    static ClassPassive Bonus(string name, int levelReq, string desc)
    {
        // Every multiplier passive in the table shares these numbers, so changing them here
        // changes all of those passives at once.
        return new ClassPassive(name, levelReq, 1.05, 0.01, desc, UpgradeDisplayType.xMultiplier);
    }
}
