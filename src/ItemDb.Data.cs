/*
 * Builds item definitions from their numeric id on demand and caches each result, whether a real
 * item or the shared placeholder. BuildItemData tries the hand-written cases first. It then hands
 * id ranges to WorldGear and Usable, or composes world materials from name tables, with Equip,
 * Material, Special and NewItem filling the common fields. GetItemIdList builds every id in a
 * fixed set of ranges once and keeps those that are real items. The equipment, material and usable
 * queries filter that list by type and level. Usable also links each consumable tier to its
 * neighbours for diluting and concentrating, and picks brewing ingredients from the generated
 * material ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Item database: 1-12 world trinkets, 100-242 world gear, 8005-9030 crafted/fused gear, 99999 tutorial gear (equipment);
// 1000-1612 usables; 10000-10009 emblems, 10050-10051 nuggets, 10L00-10L05 / 80L00 / 90L00 / 990L0 world L materials; 1000000+ dragon mullet specials
public partial class ItemDB
{
    /// <summary>
    /// Holds misses too, so an unknown id is built only once and afterwards maps to the shared
    /// placeholder.
    /// </summary>
    private static readonly Dictionary<int, ItemData> itemCache = new Dictionary<int, ItemData>();
    /// <summary>
    /// The single instance returned for every unknown id. Its id is not set to any requested id, so
    /// GetItemIdList drops ids that resolve to it.
    /// </summary>
    private static readonly ItemData unknownItem = new ItemData { type = ItemType.material };
    /// <summary>
    /// Filled lazily by GetItemIdList and then reused unchanged.
    /// </summary>
    private static List<int> itemIdList;

    /// <summary>
    /// Indexed by world number minus one, for worlds 1 to 12.
    /// </summary>
    private static readonly string[] worldPrefix = { "Turdtorial", "Slime", "Five-Land", "Doongock", "Flameswamp", "Alwayswinter", "Mustard", "Girthy", "Turdnian", "Waturd", "Dorksny", "Dagobutt" };
    /// <summary>
    /// Indexed by material kind. Index 5 is reachable only for world 12, and world 1 uses only
    /// index 0.
    /// </summary>
    private static readonly string[] matNoun = { "Goo", "Bark", "Pebble", "Feather", "Mushroom", "Scale" };
    /// <summary>
    /// Indexed by usable tier 0 to 7. Index 2 is empty, so a third-tier usable carries no size
    /// word.
    /// </summary>
    private static readonly string[] tierPrefix = { "Tiny ", "Small ", "", "Big ", "Huge ", "Giant ", "Massive ", "Colossal " };
    /// <summary>
    /// Rows line up with slotNoun rows, and both are indexed by a gear offset modulo 7.
    /// </summary>
    private static readonly EquipSlot[] slotOrder = { EquipSlot.weapon, EquipSlot.shield, EquipSlot.head, EquipSlot.chest, EquipSlot.legs, EquipSlot.feet, EquipSlot.accessory };
    /// <summary>
    /// The column is the gear kind: 0 for the first noun, 1 for the second.
    /// </summary>
    private static readonly string[,] slotNoun = { { "Sword", "Staff" }, { "Shield", "Buckler" }, { "Helm", "Hood" }, { "Armor", "Robe" }, { "Greaves", "Trousers" }, { "Boots", "Slippers" }, { "Ring", "Amulet" } };
    /// <summary>
    /// Chosen by material level: levels 1–2 map to the first entry, 3–4 to the second, and so on,
    /// capped at the sixth.
    /// </summary>
    private static readonly ResourceType[] oozeTiers = { ResourceType.ooze, ResourceType.ooze2, ResourceType.ooze3, ResourceType.ooze4, ResourceType.ooze5, ResourceType.ooze6 };
    /// <summary>
    /// Chosen by equipment level minus one, capped at index 14.
    /// </summary>
    private static readonly ResourceType[] salvageTiers = { ResourceType.salvage1, ResourceType.salvage2, ResourceType.salvage3, ResourceType.salvage4, ResourceType.salvage5, ResourceType.salvage6, ResourceType.salvage7,
        ResourceType.salvage8, ResourceType.salvage9, ResourceType.salvage10, ResourceType.salvage11, ResourceType.salvage12, ResourceType.salvage13, ResourceType.salvage14, ResourceType.salvage15 };
    /// <summary>
    /// Indexed by charm id minus 2, covering ids 2 to 12.
    /// </summary>
    private static readonly GlobalModTypes[] trinketBonus = { GlobalModTypes.xpHero, GlobalModTypes.dropChanceAll, GlobalModTypes.combatMullets, GlobalModTypes.chanceCrit, GlobalModTypes.damageAll, GlobalModTypes.defendAll,
        GlobalModTypes.speedSkill, GlobalModTypes.combatRewards, GlobalModTypes.chanceDodge, GlobalModTypes.itemEffectiveness, GlobalModTypes.xpSkill };

    public static ItemData GetItemData(int id)
    {
        if (!itemCache.TryGetValue(id, out ItemData data))
        {
            // A null from BuildItemData becomes the placeholder, so callers never receive null.
            data = BuildItemData(id) ?? unknownItem;
            itemCache[id] = data;
        }
        return data;
    }

    public static List<int> GetItemIdList()
    {
        if (itemIdList == null)
        {
            itemIdList = new List<int>();
            // Pairs of start and exclusive end. For example, the first pair scans 1 to 299 and the
            // seventh scans 99000 to 99999, which includes the tutorial gear 99999. The first call
            // builds and caches every id in these ranges.
            int[] ranges = { 1, 300, 1000, 1700, 8000, 9100, 10000, 11300, 80000, 81300, 90000, 91300, 99000, 100000, 1000000, 1000300 };
            for (int r = 0; r < ranges.Length; r += 2)
            {
                for (int id = ranges[r]; id < ranges[r + 1]; id++)
                {
                    // Only ids whose built data reports that same id are real items; everything
                    // else resolved to the placeholder.
                    if (GetItemData(id).id == id) { itemIdList.Add(id); }
                }
            }
        }
        return itemIdList;
    }

    public static List<int> GetEquipIdList(double levelLow, double levelHigh, bool includeCraftOnly, bool includeDropped, bool includeFuseOnly, bool includeExpedOnly)
    {
        return GetItemIdList().FindAll(id =>
        {
            ItemData data = GetItemData(id);
            if (data.type != ItemType.equipment || !InRange(data.level, levelLow, levelHigh)) { return false; }
            // The sets are checked in this order, so an id in more than one set follows the first
            // match. Equipment in none of them counts as dropped gear.
            if (expedOnlyRecipe.Contains(id)) { return includeExpedOnly; }
            if (craftOnlyEquips.Contains(id)) { return includeCraftOnly; }
            if (fuseOnlyEquips.Contains(id)) { return includeFuseOnly; }
            return includeDropped;
        });
    }

    // material kinds: mineral = emblems and nuggets, nature = common world materials, ore = rare, storm = epic, spirit = mythic
    public static List<int> GetMaterialList(double levelLow, double levelHigh, bool include_mineral, bool include_ore, bool include_storm, bool include_spirit, bool include_nature, bool ignoreLevel = false)
    {
        return GetItemIdList().FindAll(id =>
        {
            ItemData data = GetItemData(id);
            if (data.type != ItemType.material || (!ignoreLevel && !InRange(data.level, levelLow, levelHigh))) { return false; }
            // The id bands decide the kind: below 10100 emblems and nuggets, below 80000 world
            // materials, 80000s gems, 90000 to 98999 relic shards, and 99000 and up star
            // fragments.
            if (id < 10100) { return include_mineral; }
            if (id < 80000) { return include_nature; }
            if (id < 90000) { return include_ore; }
            if (id < 99000) { return include_storm; }
            return include_spirit;
        });
    }

    public static List<int> GetUsableItemList(double levelFloor, double levelCeiling)
    {
        // Only consumable items qualify, so dragon mullet specials, typed special, are never
        // returned.
        return GetItemIdList().FindAll(id => GetItemData(id).type == ItemType.consumable && InRange(GetItemData(id).level, levelFloor, levelCeiling));
    }

    // bounds given either way round
    private static bool InRange(double level, double a, double b) => level >= Math.Min(a, b) && level <= Math.Max(a, b);

    private static ItemData BuildItemData(int id)
    {
        // Hand-written ids come first. Anything not listed falls through to the range rules below,
        // and an id matched by none of them gives null.
        switch (id)
        {
            case 1: return Equip(id, "Pointy Stick", "A stick with a point.  The point is to hit things with it.", 1, EquipSlot.weapon, 0);
            case 2: case 3: case 4: case 5: case 6: case 7: case 8: case 9: case 10: case 11: case 12:
                // A charm's level equals its id. For example, id 5 is a level 5 accessory with
                // trinketBonus[3], chanceCrit. Because it carries a bonus, Equip makes it rare.
                return Equip(id, "Charm of " + MapDB.GetWorldName(id), "A rare keepsake that only turns up in " + MapDB.GetWorldName(id) + ".", id, EquipSlot.accessory, 1, trinketBonus[id - 2]);
            case 99999: return Equip(id, "Turdtorial Boxers", "Better than running around naked.  Barely.", 1, EquipSlot.legs, 1);

            // Every crafted and fused piece passes a bonus, so each one comes out rare.
            case 8005: return Equip(id, "Forgehand's Apron", "Thick leather that smells of soot.  Only a blacksmith knows how to stitch one.", 2, EquipSlot.chest, 0, GlobalModTypes.heroSmithActyBoost);
            case 8100: return Equip(id, "Artisan Hammer", "The favorite tool of the artisans club.", 2, EquipSlot.weapon, 0, GlobalModTypes.heroBuildActyBoost);
            case 8101: return Equip(id, "Artisan Anvil Shield", "An anvil with a handle.  Heavy, but nothing gets through.", 3, EquipSlot.shield, 0, GlobalModTypes.defendPhysical);
            case 8102: return Equip(id, "Artisan Goggles", "Keeps sparks out of your eyes and adds a bit of style.", 4, EquipSlot.head, 0, GlobalModTypes.chanceCrit);
            case 8103: return Equip(id, "Artisan Smock", "Every pocket has a tool in it, and every tool has a pocket.", 5, EquipSlot.chest, 0, GlobalModTypes.heroGatherActyBoost);
            case 8104: return Equip(id, "Artisan Kneepads", "For long hours of kneeling at the workbench.", 6, EquipSlot.legs, 0, GlobalModTypes.defendAll);
            case 8105: return Equip(id, "Buzz Saw", "It's loud, it's dangerous and it's on a stick.", 7, EquipSlot.weapon, 0, GlobalModTypes.chanceSplash);
            case 8106: return Equip(id, "Artisan Clogs", "Wooden shoes that nobody drops a hammer on twice.", 8, EquipSlot.feet, 0, GlobalModTypes.chanceDodge);
            case 8107: return Equip(id, "Artisan Toolbelt", "Holds everything a hero could ever need, and a sandwich.", 9, EquipSlot.accessory, 0, GlobalModTypes.itemEffectiveness);
            case 8200: return Equip(id, "Explorer's Machete", "Cuts through jungle, red tape and the occasional monster.", 3, EquipSlot.weapon, 0, GlobalModTypes.heroExpedActyBoost);
            case 8210: return Equip(id, "Explorer's Pith Helmet", "Keeps the sun, the rain and the falling coconuts off your head.", 5, EquipSlot.head, 0, GlobalModTypes.xpActivity);
            case 8220: return Equip(id, "Explorer's Jacket", "Full of maps, most of them wrong.", 7, EquipSlot.chest, 0, GlobalModTypes.combatRewards);
            case 8230: return Equip(id, "Explorer's Compass", "Always points to the nearest treasure, or lunch.", 9, EquipSlot.accessory, 0, GlobalModTypes.dropChanceAll);
            case 8240: return Equip(id, "Explorer's Boots", "They've been everywhere, and they smell like it.", 11, EquipSlot.feet, 0, GlobalModTypes.heroAdvSpeedActyBoost);
            case 9000: return Equip(id, "Frankenblade", "Two blades fused into one.  It's not pretty, but it cuts twice.", 3, EquipSlot.weapon, 0, GlobalModTypes.damageRegular);
            case 9010: return Equip(id, "Fused Bulwark", "Two shields melted into one very thick shield.", 6, EquipSlot.shield, 0, GlobalModTypes.chanceDeflect);
            case 9011: return Equip(id, "Fused Crown Helm", "A helmet with another helmet on top.", 6, EquipSlot.head, 0, GlobalModTypes.resistAllStatus);
            case 9012: return Equip(id, "Fused Plate", "Armor so thick it has its own weather.", 6, EquipSlot.chest, 0, GlobalModTypes.defendAll);
            case 9013: return Equip(id, "Fused Legplates", "Four legs' worth of armor on two legs.", 6, EquipSlot.legs, 0, GlobalModTypes.maxHP);
            case 9020: return Equip(id, "Fused Greatsword", "A sword forged from the ghosts of a dozen other swords.", 9, EquipSlot.weapon, 1, GlobalModTypes.damageSkill);
            case 9030: return Equip(id, "Fused Infinity Band", "A ring that is also a loop that is also a ring.", 12, EquipSlot.accessory, 1, GlobalModTypes.xpHero);

            // Emblem derives rarity, level and value from the offset from 10000.
            case 10000: return Emblem(id, "Rusty Dagger");
            case 10001: return Emblem(id, "Iron Shortsword");
            case 10002: return Emblem(id, "Steel Longsword");
            case 10003: return Emblem(id, "Flame Katana");
            case 10004: return Emblem(id, "Wind Sabre");
            case 10005: return Emblem(id, "Lightning Edge");
            case 10006: return Emblem(id, "Ghost Blade");
            case 10007: return Emblem(id, "Space Cleaver");
            case 10008: return Emblem(id, "Soul Splitter");
            case 10009: return Emblem(id, "World Destroyer");
            // These ids are below 10100, so Material gives them a market credit cost.
            case 10050: return Material(id, "Turd Nugget", "A suspiciously shiny nugget.  Artifacts love these.", Rarity.uber, 2, 20);
            case 10051: return Material(id, "Golden Turd Nugget", "Solid gold.  Probably.  Don't ask where it came from.", Rarity.legendary, 4, 80);

            // The last argument is stored as the combat effect amount. For boosts and warps it
            // matches the hours in the name counted in seconds, for example 3600 for one hour.
            case 1000000: return Special(id, "Adventure Boost (1h)", Rarity.rare, 5, CombatEffectType.exploreBoost, 3600);
            case 1000001: return Special(id, "Adventure Boost (4h)", Rarity.epic, 15, CombatEffectType.exploreBoost, 14400);
            case 1000002: return Special(id, "Adventure Boost (12h)", Rarity.legendary, 40, CombatEffectType.exploreBoost, 43200);
            case 1000003: return Special(id, "Adventure Boost (24h)", Rarity.mythic, 70, CombatEffectType.exploreBoost, 86400);
            case 1000100: return Special(id, "Time Warp (1h)", Rarity.rare, 10, CombatEffectType.timeWarp, 3600);
            case 1000101: return Special(id, "Time Warp (4h)", Rarity.epic, 30, CombatEffectType.timeWarp, 14400);
            case 1000102: return Special(id, "Time Warp (12h)", Rarity.legendary, 80, CombatEffectType.timeWarp, 43200);
            case 1000103: return Special(id, "Time Warp (24h)", Rarity.mythic, 140, CombatEffectType.timeWarp, 86400);
            case 1000200: return Special(id, "Small Resource Dump", Rarity.rare, 5, CombatEffectType.resourceDump, 0.01);
            case 1000201: return Special(id, "Resource Dump", Rarity.epic, 20, CombatEffectType.resourceDump, 0.05);
            case 1000202: return Special(id, "Big Resource Dump", Rarity.legendary, 35, CombatEffectType.resourceDump, 0.1);
            case 1000203: return Special(id, "Huge Resource Dump", Rarity.mythic, 75, CombatEffectType.resourceDump, 0.25);
        }

        // The upper bound keeps WorldGear from taking ids past 242 in its open-ended last block.
        if (id >= 100 && id <= 242) { return WorldGear(id); }
        if (id >= 1000 && id < 2000) { return Usable(id); }
        int world;
        if (id >= 10100 && id < 11300)
        {
            // For example, id 10503 gives world 5 and kind 3, "Flameswamp Feather", level 5 and
            // value round(2·5^1.5) = 22.
            world = (id - 10000) / 100;
            int kind = id % 100;
            // World 1 has only kind 0. World 12 allows kinds 0 to 5, and all other worlds allow 0
            // to 4.
            if ((world == 1 && kind > 0) || kind > (world == 12 ? 5 : 4)) { return null; }
            return Material(id, worldPrefix[world - 1] + " " + matNoun[kind], "A common material found all over " + MapDB.GetWorldName(world) + ".", Rarity.common, world, 2);
        }
        if ((id >= 80200 && id <= 81200 || id >= 90200 && id <= 91200) && id % 100 == 0)
        {
            // For example, 80500 gives world 5 and a rare gem. 90500 gives the same world as an
            // epic relic shard. These ranges cover worlds 2 to 12.
            world = id % 10000 / 100;
            bool epic = id >= 90000;
            return Material(id, worldPrefix[world - 1] + (epic ? " Relic Shard" : " Gem"), (epic ? "An ancient shard" : "A precious gem") + " from " + MapDB.GetWorldName(world) + ".", epic ? Rarity.epic : Rarity.rare, world, epic ? 50 : 10);
        }
        if (id >= 99030 && id <= 99120 && id % 10 == 0)
        {
            // Ids 99030 to 99120 in steps of ten map to worlds 3 to 12. For example, 99050 is
            // world 5.
            world = (id - 99000) / 10;
            return Material(id, worldPrefix[world - 1] + " Star Fragment", "A mythical fragment of a fallen star over " + MapDB.GetWorldName(world) + ".", Rarity.mythic, world, 200);
        }
        return null;
    }

    // gear of the worlds: each block cycles through the seven slots, the second lap has the second kind of each slot
    private static ItemData WorldGear(int id)
    {
        int start, world;
        // Each block starts a world's lap of seven slots. Ids in the gaps between blocks give
        // null, and world 1 stops at offset 5, so it has no accessory.
        if (id <= 105) { start = 100; world = 1; }
        else if (id >= 110 && id <= 121) { start = 110; world = 2; }
        else if (id >= 130 && id <= 140) { start = 130; world = 3; }
        else if (id >= 160 && id <= 170) { start = 160; world = 4; }
        else if (id >= 190 && id <= 202) { start = 190; world = 5; }
        else if (id >= 210 && id <= 222) { start = 210; world = 6; }
        else if (id >= 230) { start = 230; world = 11; }
        else { return null; }
        // No block has more than 13 ids, so the offset stays below 14 and the kind is 0 or 1.
        // Offset 7 starts the second lap with a kind 1 weapon.
        int offset = id - start, kind = offset / 7;
        double level = world;
        // Offsets 4 to 8 in worlds 3, 5 and 6 get a higher level. For example, 136 is offset 6, a
        // Five-Land Ring at level 4 instead of 3.
        if ((id >= 134 && id <= 138) || (id >= 194 && id <= 198) || (id >= 214 && id <= 218)) { level = world == 3 ? 4 : world == 5 ? 7 : 9; }
        EquipSlot slot = slotOrder[offset % 7];
        return Equip(id, worldPrefix[world - 1] + " " + slotNoun[offset % 7, kind], "Gear made and lost in " + MapDB.GetWorldName(world) + ".", level, slot, kind);
    }

    private static ItemData Equip(int id, string name, string desc, double level, EquipSlot slot, int kind, GlobalModTypes property = GlobalModTypes.none)
    {
        // Value grows with level to the power 1.5. A level 4 item gives round(10·8) = 80, a smith
        // requirement of 7 and a craft time of 480.
        ItemData data = NewItem(id, name, desc, ItemType.equipment, Rarity.common, level, Math.Round(10 * Math.Pow(level, 1.5)));
        data.slot = slot;
        // The level is truncated to an int before indexing, and every level used here is at least
        // 1.
        data.resourceCostType = salvageTiers[Math.Min(14, (int)level - 1)];
        data.blacksmithLevelReq = Math.Max(1, (int)(level * 2) - 1);
        data.craftTimeRequired = (float)(60 * Math.Pow(level, 1.5));
        data.weaponType = WeaponType.Melee;
        // The slot fixes the first stat and the kind picks between alternatives. Accessories fall
        // to the default branch.
        switch (slot)
        {
            case EquipSlot.weapon:
                data.stats.Add(Stats.damage);
                if (kind == 1)
                {
                    data.damageType = DamageType.magical;
                    data.attackSpeed = 0.9f;
                    data.targets = 2;
                    data.variance = 0.2f;
                }
                data.splashDeflect = 0.03f;
                break;
            case EquipSlot.shield:
                data.stats.Add(Stats.block);
                if (kind == 1) { data.stats.Add(Stats.toughness); }
                data.splashDeflect = 0.04f;
                break;
            case EquipSlot.head: data.stats.Add(kind == 0 ? Stats.intelligence : Stats.spirit); data.stats.Add(Stats.perception); break;
            case EquipSlot.chest: data.stats.Add(Stats.maxHP); data.stats.Add(kind == 0 ? Stats.toughness : Stats.spirit); break;
            case EquipSlot.legs: data.stats.Add(kind == 0 ? Stats.toughness : Stats.strength); data.stats.Add(Stats.agility); break;
            case EquipSlot.feet: data.stats.Add(Stats.agility); data.stats.Add(kind == 0 ? Stats.luck : Stats.perception); break;
            default: data.stats.Add(kind == 0 ? Stats.luck : Stats.aptitude); data.stats.Add(kind == 0 ? Stats.mulletude : Stats.strength); break;
        }
        // Any bonus property upgrades the item from common to rare.
        if (property != GlobalModTypes.none)
        {
            data.properties.Add(new SpecialProperty(property, 0));
            data.rarity = Rarity.rare;
        }
        return data;
    }

    private static ItemData Emblem(int id, string name)
    {
        // The tier, 0 to 9, is cast straight to Rarity and raises the level by one per step. For
        // example, 10003 has tier 3, level 4, multiplier 80 and base value round(80·8) = 640.
        int tier = id - 10000;
        return Material(id, name + " Emblem", "A trophy from a slain boss.  The bazaar trades emblems up and down in rarity.", (Rarity)tier, 1 + tier, 10 * Math.Pow(2, tier));
    }

    private static ItemData Material(int id, string name, string desc, Rarity rarity, double level, double valueMult)
    {
        ItemData data = NewItem(id, name, desc, ItemType.material, rarity, level, Math.Round(valueMult * Math.Pow(level, 1.5)));
        // Emblems and nuggets, below 10100, cost market credits. Other materials use ooze by
        // level: for example, level 5 maps to index 2, the third ooze tier.
        data.resourceCostType = id < 10100 ? ResourceType.marketCredits : oozeTiers[Math.Min(5, ((int)level - 1) / 2)];
        return data;
    }

    private static ItemData Special(int id, string name, Rarity rarity, double dragonMullets, CombatEffectType effectType, double amount)
    {
        // Specials are always level 1, and their base value is the dragon mullet price.
        ItemData data = NewItem(id, name, "A treat from the dragon mullet store.  Use it from the special items tab.", ItemType.special, rarity, 1, dragonMullets);
        data.resourceCostType = ResourceType.mullets6;
        data.combatEffects.Add(new CombatEffect(effectType, TargetType.self, amount, 1));
        return data;
    }

    private static ItemData NewItem(int id, string name, string desc, ItemType type, Rarity rarity, double level, double baseValue)
    {
        // The icon is looked up in Resources by the numeric id. Resources.Load gives null when no
        // such sprite exists.
        return new ItemData { id = id, name = name, desc = desc, type = type, rarity = rarity, level = level, baseValue = baseValue, image = Resources.Load<Sprite>("Icons/Items/" + id) };
    }

    // usables: a family every ten ids, its tiers (id % 10) getting stronger; families of variants have no tiers to distill between
    private static ItemData Usable(int id)
    {
        // For example, id 1053 gives family 1050 and tier 3.
        int family = id / 10 * 10, tier = id % 10;
        string name, desc;
        int[] levels;
        bool variants = false;
        CombatEffect effect;
        switch (family)
        {
            case 1000:
                levels = new[] { 1, 2, 3, 4, 5, 7, 9, 10 };
                name = "Health Potion"; desc = "Tastes like cherries and feet.  Heals the most wounded hero.";
                // Strength scales with the tier's own level through Lv. For example, tier 2 has
                // effect 0.28 and second value 10·3^1.5 ≈ 52.
                effect = Effect(CombatEffectType.heal, TargetType.needsHealing, 1, 0.2 + 0.04 * tier, 10 * Math.Pow(Lv(levels, tier), 1.5));
                break;
            case 1010:
                levels = new[] { 1, 2, 3, 6, 9, 11 };
                name = "Healing Mist"; desc = "Spray it around and everyone feels a little better.";
                effect = Effect(CombatEffectType.heal, TargetType.ally, 7, 0.12 + 0.03 * tier, 6 * Math.Pow(Lv(levels, tier), 1.5));
                break;
            case 1030:
                levels = new[] { 1, 2, 5, 7, 10, 11 };
                name = "Throwing Turd"; desc = "Nobody likes getting hit with one of these.";
                effect = Effect(CombatEffectType.damage, TargetType.adversary, 1, 0.06 + 0.01 * tier, 8 * Math.Pow(Lv(levels, tier), 1.6));
                break;
            case 1050:
                levels = new[] { 2, 4, 5, 7, 10, 11, 12 };
                name = "Stink Bomb"; desc = "Hits every enemy with a cloud of pure stank.";
                effect = Effect(CombatEffectType.damage, TargetType.adversary, 7, 0.03 + 0.01 * tier, 4 * Math.Pow(Lv(levels, tier), 1.6));
                break;
            case 1070:
                levels = new[] { 1, 3, 5, 6, 8, 10, 11 };
                name = "Antidote"; desc = "Clears away poisons, curses and bad vibes.";
                effect = Effect(CombatEffectType.cleanseNegStatus, TargetType.allyStatusCleanse, 1, 0.8 + 0.05 * tier, 5 + 3 * tier);
                break;
            case 1090:
                levels = new[] { 1, 2, 3, 4, 5, 7, 9, 10 };
                name = "Pep Pill"; desc = "One hero hits harder for a while.  Side effects include yelling.";
                effect = BuffEffect(GlobalModTypes.strength, TargetType.ally, 1, 1.1 + 0.05 * tier, 30 + 5 * tier);
                break;
            case 1110:
                levels = new[] { 2, 3, 4, 5, 7, 9, 10 };
                name = "Sticky Goo"; desc = "Glues an enemy in place for a moment.";
                effect = Effect(CombatEffectType.delay, TargetType.adversary, 1, 1 + 0.5 * tier, 0);
                break;
            case 1130:
                levels = new[] { 4, 5, 8, 9, 11 };
                name = "Energy Drink"; desc = "Hurries along the skills of a hero.  Probably not healthy.";
                effect = Effect(CombatEffectType.skillCooldown, TargetType.ally, 1, 0.1 + 0.05 * tier, 2 + tier);
                break;
            case 1150:
                levels = new[] { 5, 8, 10, 12 };
                name = "Phoenix Feather"; desc = "Brings a fallen hero back to the fight.";
                effect = Effect(CombatEffectType.resurrect, TargetType.needsRez, 1, 0.25 + 0.15 * tier, 0);
                break;
            case 1170:
                levels = new[] { 4, 7, 9 };
                name = "Poison Dart"; desc = "Poisons an enemy.";
                effect = StatusEffectOn(StatusEffects.poison, TargetType.adversary, 1, 10 + 5 * tier);
                break;
            case 1180:
                levels = new[] { 7, 7, 7, 7 };
                // In variant families the tier picks a different item rather than a stronger one,
                // and each variant shares the listed level.
                variants = true;
                StatusEffects[] flasks = { StatusEffects.burn, StatusEffects.bleed, StatusEffects.blind, StatusEffects.slow };
                if (tier >= flasks.Length) { return null; }
                // Cap only raises the first letter of the status name, for example burn becomes
                // "Burn Flask".
                name = Cap(flasks[tier] + " Flask"); desc = "Shatters over every enemy and afflicts them with " + flasks[tier] + ".";
                effect = StatusEffectOn(flasks[tier], TargetType.adversary, 7, 15);
                break;
            case 1190:
                // The zeros match the none entries, so tiers 4 and 5 are rejected later. Tier 6,
                // stoned, hits 7 targets instead of 1.
                levels = new[] { 6, 6, 6, 6, 0, 0, 11 };
                variants = true;
                StatusEffects[] powders = { StatusEffects.sleep, StatusEffects.confused, StatusEffects.dazed, StatusEffects.fear, StatusEffects.none, StatusEffects.none, StatusEffects.stoned };
                if (tier >= powders.Length || powders[tier] == StatusEffects.none) { return null; }
                name = Cap(powders[tier] + " Powder"); desc = "Blown into an enemy's face, it leaves them " + powders[tier] + ".";
                effect = StatusEffectOn(powders[tier], TargetType.adversary, tier == 6 ? 7 : 1, 12);
                break;
            case 1200:
                levels = new[] { 5, 5, 5, 5 };
                variants = true;
                GlobalModTypes[] tonics = { GlobalModTypes.toughness, GlobalModTypes.agility, GlobalModTypes.intelligence, GlobalModTypes.luck };
                if (tier >= tonics.Length) { return null; }
                name = "Tonic of " + Cap(tonics[tier].ToString()); desc = "Boosts the " + tonics[tier] + " of a hero for a while.";
                effect = BuffEffect(tonics[tier], TargetType.ally, 1, 1.25, 60);
                break;
            case 1300:
                levels = new[] { 3, 6 };
                name = tier == 0 ? "Mullet Bomb" : "Mega Mullet Bomb"; desc = "Lights up, waits a few seconds, then blows up every enemy.";
                effect = Effect(CombatEffectType.bomb, TargetType.adversary, 7, 0.08 + 0.04 * tier, 12 * Math.Pow(Lv(levels, tier), 1.6));
                // The bomb delay is set on the effect after it is built, because Effect has no
                // parameter for it.
                effect.delay = 5;
                break;
            case 1400:
                levels = new[] { 2, 4, 8, 11 };
                name = "Leech Jar"; desc = "Drains an enemy, and some of it comes back to the user.";
                effect = Effect(CombatEffectType.drain, TargetType.adversary, 1, 0.05 + 0.01 * tier, 6 * Math.Pow(Lv(levels, tier), 1.6));
                break;
            case 1420:
                levels = new[] { 1, 1, 1, 1 };
                variants = true;
                // Each tier of this family is a separate hand-made item, and any tier above 3
                // gives null.
                switch (tier)
                {
                    case 0: name = "Party Pooper"; desc = "Ruins every good status on the enemies."; effect = Effect(CombatEffectType.cleansePosStatus, TargetType.adversary, 7, 0.9, 10); break;
                    case 1: name = "Hourglass Sand"; desc = "Pushes back the skills of an enemy."; effect = Effect(CombatEffectType.syphonCooldown, TargetType.adversary, 1, 3, 0); break;
                    case 2: name = "Megaphone"; desc = "A pep talk that makes the whole party hit harder."; effect = BuffEffect(GlobalModTypes.damageAll, TargetType.ally, 7, 1.1, 30); break;
                    case 3: name = "Bandage"; desc = "Patches up the most wounded hero."; effect = Effect(CombatEffectType.heal, TargetType.needsHealing, 1, 0.15, 15); break;
                    default: return null;
                }
                break;
            case 1500:
                levels = new[] { 4, 6, 8, 11 };
                name = "Battle Horn"; desc = "The whole party fights harder while the tune is stuck in their heads.";
                effect = BuffEffect(GlobalModTypes.damageAll, TargetType.ally, 7, 1.1 + 0.05 * tier, 60 + 15 * tier);
                break;
            case 1510:
                levels = new[] { 7, 9 };
                name = "Time Bomb"; desc = "Ticks for a while, then blows up every enemy.  Very hard.";
                effect = Effect(CombatEffectType.bomb, TargetType.adversary, 7, 0.15 + 0.05 * tier, 20 * Math.Pow(Lv(levels, tier), 1.6));
                effect.delay = 8;
                break;
            case 1520:
                levels = new[] { 2, 6, 7, 10 };
                name = "Iron Skin Tonic"; desc = "A hero's skin hardens and takes less damage.";
                effect = BuffEffect(GlobalModTypes.defendAll, TargetType.ally, 1, 1.15 + 0.05 * tier, 45);
                break;
            case 1530:
                levels = new[] { 7, 9, 11 };
                name = "Sleeping Gas"; desc = "Puts the enemies down for a nap.";
                effect = StatusEffectOn(StatusEffects.sleep, TargetType.adversary, 7, 8 + 4 * tier);
                break;
            case 1600:
                levels = new[] { 3, 4, 8, 9, 11, 11 };
                name = "Regen Potion"; desc = "A hero slowly heals for a while.";
                effect = StatusEffectOn(StatusEffects.regen, TargetType.ally, 1, 20 + 8 * tier);
                break;
            case 1610:
                levels = new[] { 6, 8, 11 };
                name = "Hex Candle"; desc = "Pushes back the skills of every enemy.";
                effect = Effect(CombatEffectType.syphonCooldown, TargetType.adversary, 7, 2 + tier, 0);
                break;
            default:
                return null;
        }
        // Tiers past the end of the level list, or marked 0, are not items. This also catches
        // tiers that Lv defaulted to level 1.
        if (tier >= levels.Length || levels[tier] == 0) { return null; }

        double level = levels[tier];
        // For example, Health Potion tier 2 (id 1002) is level 3 and gets no size word, rarity
        // (Rarity)3 and value round(5·3^1.8·1.4) ≈ 51. Bombs in family 1300 keep their explicit
        // names.
        ItemData data = NewItem(id, (variants || family == 1300 ? "" : tierPrefix[tier]) + name, desc, ItemType.consumable, variants ? Rarity.uncommon : (Rarity)Math.Min(9, tier + 1), level, Math.Round(5 * Math.Pow(level, 1.8) * (1 + 0.2 * tier)));
        effect.effectSource = EffectSource.item;
        data.combatEffects.Add(effect);
        // Effects aimed at adversaries, or cleansing adversary statuses, make the item target
        // enemies. Everything else targets allies.
        data.targetType = effect.effectTargetType == TargetType.adversary || effect.effectTargetType == TargetType.adversaryStatusCleanse ? TargetType.adversary : TargetType.ally;
        // Only buffs that reach 7 targets are global, for example Megaphone and Battle Horn.
        data.itemUseScope = effect.effectType == CombatEffectType.buff && effect.targets == 7 ? ItemUseScope.Global : ItemUseScope.local;
        // The bomb check comes first, so bombs use 1.2 even though they target adversaries.
        data.useSpeed = effect.effectType == CombatEffectType.bomb ? 1.2f : effect.effectTargetType == TargetType.adversary ? 1f : 0.8f;
        // Resurrection waits longest, then effects on 7 targets, then single-target ones.
        data.useCooldown = effect.effectType == CombatEffectType.resurrect ? 45 : effect.targets == 7 ? 30 : 20;
        // Higher tiers are more likely to replicate and less likely to be used up. For example,
        // tier 5 gives 0.1 and 0.85, while variants always use 0.95.
        data.replicateChance = 0.02f * tier;
        data.consumeChance = variants ? 0.95f : 1f - 0.03f * tier;
        if (!variants)
        {
            // Diluting steps to the previous tier and concentrating to the next one in the same
            // family. Tier 0 cannot dilute and the top tier cannot concentrate.
            if (tier > 0) { data.dilutesTo = id - 1; }
            if (tier + 1 < levels.Length) { data.concentratesTo = id + 1; }
        }
        if (variants || tier <= 4)
        {
            // The world is the item level clamped to 1–12. World 1 uses kind 0, the only material
            // it has. The kind from family / 10 % 5 stays within 0–4, which every other world has.
            int world = Math.Max(1, Math.Min(12, (int)level));
            int kind = world == 1 ? 0 : family / 10 % 5;
            // The id built here is one of the world materials from BuildItemData. For example,
            // Health Potion tier 3 (level 4) needs 10400 and 10402, plus the gem 80400 because its
            // tier is 3 or more.
            data.brewIngredients.Add(10000 + world * 100 + kind);
            if (world > 1) { data.brewIngredients.Add(10000 + world * 100 + (kind + 2) % 5); }
            if (world > 1 && tier >= 3) { data.brewIngredients.Add(80000 + world * 100); }
        }
        return data;
    }

    private static string Cap(string text) => char.ToUpper(text[0]) + text.Substring(1);

    /// <summary>
    /// A tier outside the list gives 1, and a level below 1 is raised to 1, so the power formulas
    /// never start from zero.
    /// </summary>
    private static double Lv(int[] levels, int tier) => tier < levels.Length ? Math.Max(1, levels[tier]) : 1;

    private static CombatEffect Effect(CombatEffectType type, TargetType target, int targets, double effect, double effect2)
    {
        // The first value goes to the constructor, in a different argument order from this
        // helper's parameters, and the second goes to baseEffect2.
        return new CombatEffect(type, target, effect, targets) { baseEffect2 = effect2, effectSource = EffectSource.item };
    }

    private static CombatEffect BuffEffect(GlobalModTypes mod, TargetType target, int targets, double amount, float duration)
    {
        // A buff effect carries zero base values. Its strength and duration live in the attached
        // Buff.
        CombatEffect effect = Effect(CombatEffectType.buff, target, targets, 0, 0);
        effect.AddBuff(new Buff(mod, amount, duration, 0, EffectSource.item));
        return effect;
    }

    private static CombatEffect StatusEffectOn(StatusEffects status, TargetType target, int targets, float duration)
    {
        // The base value is 1, and the status and its duration travel in the attached
        // StatusEffect.
        CombatEffect effect = Effect(CombatEffectType.inflictStatus, target, targets, 1, 0);
        effect.statusEffect = new StatusEffect(status, duration, true);
        return effect;
    }
}
