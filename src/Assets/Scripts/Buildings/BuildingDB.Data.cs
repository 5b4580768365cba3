/*
 * Defines every building in code. GetBuildingData switches on id: each case starts from Special,
 * or from Producer for resource buildings, and then adds upgrades with Upg. Special gives every
 * building a six-level renovation, upgrade 5, and Upg scales every other upgrade's price from that
 * renovation's first level, so Upg must run after Special or Producer. Producers charge their
 * upgrades in their tier-1 resource and all other buildings charge mullets; unknown ids return
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

// The one source of building data: BuildingDB2 hands its ids here too.
public partial class BuildingDB
{
    /// <summary>
    /// Each of these 29 ids has a case in GetBuildingData.
    /// </summary>
    static readonly int[] buildingIds = { 1, 2, 3, 4, 5, 6, 7, 8, 13, 15, 20, 25, 30, 35, 40, 45, 46, 47, 48, 49, 50, 51, 55, 60, 65, 67, 70, 71, 500 };

    public static List<int> GetBuildingIdList()
    {
        // A copy, so callers can change the list without changing buildingIds.
        return new List<int>(buildingIds);
    }

    public static BuildingData GetBuildingData(int id)
    {
        BuildingData d;
        // Short local aliases keep the Upg calls on one line.
        const IncreaseType add = IncreaseType.additive, mult = IncreaseType.multiplicative;
        const UpgradeDisplayType flat = UpgradeDisplayType.flat, pct = UpgradeDisplayType.percent;
        switch (id)
        {
            case 1:
                // The extra upgrade 4 is added after Producer has set the building type, so it is
                // also paid in ooze.
                d = Producer(id, "Gatherers' Camp", "Gatherers scrape ooze off of everything around the fortress.", ResourceBasicType.ooze, "ooze", 0.3);
                Upg(d, 4, "Slime Salvage", "More ooze is gathered from combat", 1.1, 0.1, add, 10);
                return d;
            case 2:
                return Producer(id, "Lumber Mill", "Turns trees into wood.  The trees are not consulted.", ResourceBasicType.wood, "wood", 0.5);
            case 3:
                d = Producer(id, "Ore Mine", "A hole in the ground that ore comes out of.", ResourceBasicType.ore, "ore", 0.4);
                // Base 0.1 with the percent display type instead of the multiplier default.
                Upg(d, 4, "Foreman's Study", "Foremen train faster", 0.1, 0.1, add, 10, pct);
                return d;
            case 4:
                d = Producer(id, "Gem Quarry", "Shiny rocks, dug up by less shiny workers.", ResourceBasicType.gems, "gems", 0.3);
                Upg(d, 4, "Obelisk of Left Behind Suffering", "Chance to find extra resources after a battle", 0.05, 0.05, add, 10, pct);
                return d;
            case 5:
                return Producer(id, "Rune Carvery", "Scratches mystic doodles into rocks.", ResourceBasicType.runestones, "runestones", 0.25);
            case 6:
                // The Treasury's tier-1 resource is mullets, so its upgrades cost mullets like
                // those of the special buildings.
                return Producer(id, "Treasury", "Counts mullets so hard that more mullets show up.", ResourceBasicType.mullets, "mullets", 0.5);
            case 7:
                d = Producer(id, "Harem", "Don't ask.  It makes turds.", ResourceBasicType.turds, "turds", 0.2);
                Upg(d, 4, "Slimy Romance", "More ooze gained from battles", 1.1, 0.1, add, 10);
                return d;
            case 8:
                // Producer builds the tier names from this string: prints, then prints2 to
                // prints6.
                return Producer(id, "Baths", "Clean workers draw better blueprints.", ResourceBasicType.blueprints, "prints", 0.2);
            case 13:
                // The Tavern's base cost of 50 and time of 30 set renovation level 1, and each
                // upgrade's level 1 costs twice that, 100 mullets.
                d = Special(id, "Tavern", "Heroes come here to drink and wait to be hired.", 50, 30);
                Upg(d, 0, "Fancier Patrons", "Raises the highest rarity of heroes that show up", 2, 1, add, 7, flat);
                Upg(d, 1, "More Stools", "More heroes show up each time", 4, 1, add, 6, flat);
                Upg(d, 2, "Faster Turnover", "New heroes show up faster", 1.1, 0.1, add, 10);
                Upg(d, 3, "Hearty Meals", "New heroes start with better stats", 1.05, 0.05, add, 10);
                Upg(d, 4, "Battlecries", "New heroes get extra resistance rolls", 1, 1, add, 10, flat);
                return d;
            case 15:
                d = Special(id, "Portal Room", "The portal master opens portals to new areas here.", 100, 60);
                // Multiplicative upgrades like this one start at 0.95 and also take 0.95 as their
                // increase.
                Upg(d, 0, "Cheaper Chalk", "Opening portals costs fewer math fragments", 0.95, 0.95, mult, 10);
                Upg(d, 1, "Lucky Compass", "Better odds of opening portals", 1.1, 0.1, add, 10);
                Upg(d, 2, "Shortcut Scrolls", "Travel faster in secret maps", 1.1, 0.1, add, 10);
                // Portal upgrades 0, 3 and 4 use the multiplicative form, while 1 and 2 use the
                // additive one.
                Upg(d, 3, "Infinity Discount", "Infinity portals cost less to enter", 0.95, 0.95, mult, 10);
                Upg(d, 4, "Infinity Dampener", "Infinity portal enemies grow more slowly", 0.95, 0.95, mult, 10);
                return d;
            case 20:
                d = Special(id, "Blacksmithery", "Where equipment gets smashed, fixed and smashed again.", 500, 120);
                Upg(d, 0, "Master Smiths", "More blacksmith upgrade points", 1, 1, add, 10, flat);
                // Only upgrades 0, 3 and 4 are defined here, so upgrade ids need not run in
                // sequence.
                Upg(d, 3, "Cheaper Anvils", "Blacksmith costs are divided", 0.95, 0.95, mult, 10);
                Upg(d, 4, "Lucky Hammers", "Better drop chance for everything", 1.05, 0.05, add, 10);
                return d;
            case 25:
                d = Special(id, "Artifactory", "Artifacts get charged here.", 1000, 180);
                Upg(d, 0, "Charge Coils", "All artifacts charge faster", 1.1, 0.1, add, 10);
                Upg(d, 1, "Discount Polish", "Artifact upgrades cost less", 0.95, 0.95, mult, 10);
                Upg(d, 2, "Extra Chargers", "More artifact chargers", 1, 1, add, 5, flat);
                Upg(d, 4, "Power Crystals", "Artifacts are more powerful", 1.05, 0.05, add, 10);
                return d;
            case 30:
                d = Special(id, "Expedition Hall", "Teams get sent far away from here.", 500, 120);
                Upg(d, 0, "Map Room", "More expeditions to choose from", 1, 1, add, 10, flat);
                Upg(d, 1, "Bunk Beds", "More expedition teams", 1, 1, add, 5, flat);
                return d;
            case 35:
                d = Special(id, "Research Lab", "Nerds do science here.", 750, 150);
                Upg(d, 0, "Better Beakers", "Research is more efficient", 1.1, 0.1, add, 10);
                Upg(d, 1, "Caffeine Drip", "Research is faster", 1.1, 0.1, add, 10);
                Upg(d, 2, "Bigger Pools", "Research pools hold more", 1.1, 0.1, add, 10);
                Upg(d, 4, "Smarter Nerds", "Research is more powerful", 1.05, 0.05, add, 10);
                return d;
            case 40:
                d = Special(id, "Shrine", "Blessings are bestowed here, for a price.", 1500, 240);
                Upg(d, 0, "Long Prayers", "Blessings last longer", 1.1, 0.1, add, 10);
                Upg(d, 1, "Extra Altar", "More blessing slots", 1, 1, add, 5, flat);
                Upg(d, 2, "Offering Bowls", "More offerings at higher levels", 1, 1, add, 10, flat);
                Upg(d, 3, "Holy Relics", "More kinds of blessings", 1, 1, add, 5, flat);
                Upg(d, 4, "Louder Hymns", "Blessings are more powerful", 1.1, 0.1, add, 10);
                return d;
            case 45:
                d = Special(id, "Library", "Heroes study books here, or at least look at the pictures.", 2000, 240);
                Upg(d, 0, "Reading Lamps", "Heroes study faster", 1.1, 0.1, add, 10);
                Upg(d, 2, "Quiet Please", "Workers help studying more", 1.1, 0.1, add, 10);
                // Eureka starts at 0.05 with an increase of 0.01 and the percent display type.
                Upg(d, 3, "Eureka!", "Chance of a study burst", 0.05, 0.01, add, 10, pct);
                Upg(d, 4, "Footnotes", "Studying gives bigger bonuses", 1.05, 0.05, add, 10);
                return d;
            case 46:
                // The fish tank and the pond have no upgrades beyond the renovation.
                return Special(id, "Alchemy Fish Tank", "The alchemist's fish live here.", 5000, 600);
            case 47:
                return Special(id, "Apothecary Fish Pond", "The apothecary's fish live here.", 5000, 600);
            case 48:
                d = Special(id, "Green Garden", "Plants grow here, some of them on purpose.", 2500, 300);
                Upg(d, 1, "Fertilizer", "Garden plants are more powerful", 1.1, 0.1, add, 10);
                Upg(d, 2, "Bigger Baskets", "Harvests are bigger", 1.1, 0.1, add, 10);
                Upg(d, 3, "Grow Lamps", "Garden work is faster", 1.1, 0.1, add, 10);
                Upg(d, 4, "Compost Heap", "Harvests also feed the basic plants", 0.1, 0.05, add, 10, pct);
                return d;
            case 49:
                d = Special(id, "DoughJough", "Heroes train here with training equipment that keeps breaking.", 3000, 300);
                Upg(d, 0, "Sweat Towels", "Heroes train faster", 1.1, 0.1, add, 10);
                Upg(d, 2, "Duct Tape", "Training items are repaired faster", 1.1, 0.1, add, 10);
                Upg(d, 3, "Pep Talks", "Dojo activities go faster", 1.1, 0.1, add, 10);
                return d;
            case 50:
                d = Special(id, "Reliquary", "Relics are kept and activated here.", 10000, 600);
                Upg(d, 0, "Cooldown Crypt", "Relic cooldowns are changed", 1.1, 0.1, add, 10);
                Upg(d, 2, "Trigger Happy", "Relics trigger on a better cycle", 1.1, 0.1, add, 10);
                Upg(d, 3, "Charge Chamber", "Relics charge faster", 1.1, 0.1, add, 10);
                Upg(d, 4, "Relic Polish", "Relics are more powerful and productive", 1.05, 0.05, add, 10);
                return d;
            case 51:
                d = Special(id, "Marketplace", "Where the alchemist, apothecary and bazaar set up shop.", 1000, 180);
                Upg(d, 1, "Quick Stirring", "Alchemy converts faster", 1.1, 0.1, add, 10);
                Upg(d, 2, "Cheap Reagents", "Alchemy conversions cost less", 1.1, 0.1, add, 10);
                Upg(d, 3, "Trade Guild", "More bazaar upgrade points", 1, 1, add, 10, flat);
                Upg(d, 4, "Busy Stalls", "Market activities go faster", 1.05, 0.05, add, 10);
                return d;
            case 55:
                d = Special(id, "Tavern North Wing", "More room for heroes to live in.", 2000, 300);
                // A 20-level cap, as on Better Tools and More Shelves.
                Upg(d, 0, "Bunk Rooms", "Maximum number of heroes", 4, 1, add, 20, flat);
                Upg(d, 1, "Work Shifts", "Maximum heroes per activity", 2, 1, add, 10, flat);
                // The increase is negative: -0.05 per level, starting from 0.9.
                Upg(d, 2, "Recruiting Posters", "Heroes cost less to hire", 0.9, -0.05, add, 10);
                Upg(d, 3, "Protein Shakes", "Heroes have better stats", 1.05, 0.05, add, 10);
                return d;
            case 60:
                d = Special(id, "Warehouse", "Holds all the stuff.", 500, 120);
                // Multiplicative, with a base of 10000 and an increase of 2 over 20 levels.
                Upg(d, 1, "More Shelves", "Maximum amount of each resource", 10000, 2, mult, 20, flat);
                return d;
            case 65:
                d = Special(id, "Training Hall", "Heroes get trained and helpers get hired here.", 2500, 300);
                Upg(d, 1, "Hired Muscle", "Maximum combat helpers", 2, 1, add, 5, flat);
                Upg(d, 2, "Class Drills", "Heroes gain more class XP", 1.1, 0.1, add, 10);
                Upg(d, 3, "Talent Scouts", "More talent points", 1, 1, add, 10, flat);
                Upg(d, 4, "Dungeon Drills", "Better success in dungeon events", 1.05, 0.05, add, 10);
                return d;
            case 67:
                d = Special(id, "Divers' Den", "Dungeon divers rest here between dives.", 5000, 450);
                Upg(d, 0, "Diving Boards", "Maximum number of divers", 1, 1, add, 5, flat);
                Upg(d, 1, "Snorkels", "Divers are better", 1.1, 0.1, add, 10);
                Upg(d, 2, "Flippers", "Divers are faster", 1.1, 0.1, add, 10);
                Upg(d, 3, "Goggles", "Divers find more", 1.1, 0.1, add, 10);
                Upg(d, 4, "Deep End", "More diving upgrade points", 1, 1, add, 10, flat);
                return d;
            case 70:
                d = Special(id, "Running Track", "Everyone runs laps and gets better at their jobs.", 3000, 300);
                // The Running Track has a single upgrade beyond the renovation.
                Upg(d, 4, "Victory Laps", "All features gain more XP", 1.05, 0.05, add, 10);
                return d;
            case 71:
                d = Special(id, "Prestige Sanctum", "Heroes are prestiged here.", 25000, 900);
                // Upgrade ids here come from PrestigeSanctumUpgrades casts instead of literals.
                // Rarity Discount starts at 10 and takes -1 as its increase.
                Upg(d, (int)PrestigeSanctumUpgrades.prestigeHeroRarityCost, "Rarity Discount", "Raising hero rarity costs fewer tokens", 10, -1, add, 5, flat);
                Upg(d, (int)PrestigeSanctumUpgrades.prestigeMule, "Trial Mule", "Trials start with more power", 1, 0.1, add, 10);
                Upg(d, (int)PrestigeSanctumUpgrades.prestigePointUpgrade, "Point Polish", "More prestige points", 1.1, 0.1, add, 10);
                Upg(d, (int)PrestigeSanctumUpgrades.prestigeRaisePassive, "Passive Raiser", "Raise more passive levels at once", 1, 1, add, 5, flat);
                return d;
            case 500:
                // Shares the Portal Room's renovation base of 100 and time of 60. Its four
                // upgrades have the same description, each with its own base and step.
                d = Special(id, "Hatchery", "Workers hatch here.  Nobody knows how.", 100, 60);
                Upg(d, 0, "Nesting Boxes", "More worker housing", 2, 2, add, 10, flat);
                Upg(d, 1, "Heat Lamps", "More worker housing", 2, 2, add, 10, flat);
                Upg(d, 2, "Bunk Nests", "More worker housing", 3, 3, add, 10, flat);
                Upg(d, 3, "Egg Timers", "More worker housing", 5, 5, add, 10, flat);
                return d;
        }
        // Ids without a case, such as 9 or 10, give null.
        return null;
    }

    // Production building: upgrades 0/3 multiply production, 1 is production slots, 2 the highest tier
    static BuildingData Producer(int id, string name, string desc, ResourceBasicType basic, string tier1, double baseGain)
    {
        // All producers share a base cost of 25 and a time of 20. Special runs while the type is
        // still Special, so the renovation is priced in mullets. The type is switched to Producer
        // before the Upg calls below, so those use the tier-1 resource.
        BuildingData d = Special(id, name, desc, 25, 20);
        d.buildingType = BuildingType.Producer;
        d.resBasicType = basic;
        d.baseGainRate = baseGain;
        for (int tier = 0; tier < 6; tier++)
        {
            // Tier names come from the tier-1 name: "ooze" for tier 0, then "ooze2" to "ooze6".
            // Enum.Parse throws if a name has no ResourceType member.
            d.resourceProduced.Add(System.Enum.Parse<ResourceType>(tier > 0 ? tier1 + (tier + 1) : tier1));
        }
        // The standard production upgrades have 20, 9, 5 and 10 levels.
        Upg(d, 0, "Better Tools", "Increase production", 1.1, 0.1, IncreaseType.additive, 20);
        Upg(d, 1, "Division of Labor", "More production slots", 2, 1, IncreaseType.additive, 9, UpgradeDisplayType.flat);
        Upg(d, 2, "Advanced Techniques", "Produce higher tier resources", 1, 1, IncreaseType.additive, 5, UpgradeDisplayType.flat);
        Upg(d, 3, "Overtime", "Increase production", 1.1, 0.1, IncreaseType.additive, 10);
        return d;
    }

    // Every building: upgrade 5 is construction (level 1) and then its renovations
    static BuildingData Special(int id, string name, string desc, double cost, float time)
    {
        // Starts with an empty produced list and the basic type other, which Producer then
        // overwrites.
        BuildingData d = new BuildingData(id)
        {
            buildingName = name,
            buildingDesc = desc,
            buildingType = BuildingType.Special,
            resBasicType = ResourceBasicType.other,
            resourceProduced = new List<ResourceType>()
        };
        // The renovation has six levels, an effect base of 1 and no image.
        BuildingUpgradeData reno = new BuildingUpgradeData { upgradeID = 5, maxLevel = 6, upgradeName = "Renovation", upgradeDesc = "Construct, then renovate the building to a higher prestige", effectAmountBase = 1, increaseType = IncreaseType.additive, upgradeDisplayType = UpgradeDisplayType.flat };
        for (int level = 1; level <= reno.maxLevel; level++)
        {
            // Cost grows tenfold and time threefold per level: with a cost of 25 and a time of 20,
            // level 3 costs 2500 mullets and takes 180.
            reno.AddUpgradeCost(Cost(level, ResourceType.mullets, cost * System.Math.Pow(10, level - 1), time * Mathf.Pow(3, level - 1), 1));
        }
        d.AddBuildingUpgradeData(reno);
        return d;
    }

    static void Upg(BuildingData d, int id, string name, string desc, double baseAmount, double increase, IncreaseType type, int maxLevel, UpgradeDisplayType display = UpgradeDisplayType.xMultiplier)
    {
        // Reads renovation level 1, which Special always adds first, as the reference for this
        // upgrade's price.
        UpgradeCost build = d.GetUpgradeCost(5, 1);
        // For a producer this is the tier-1 resource, because Producer filled resourceProduced
        // before calling Upg.
        ResourceType costType = d.buildingType == BuildingType.Producer ? d.resourceProduced[0] : ResourceType.mullets;
        BuildingUpgradeData u = new BuildingUpgradeData { upgradeID = id, maxLevel = maxLevel, upgradeName = name, upgradeDesc = desc, effectAmountBase = baseAmount, increaseType = type, upgradeDisplayType = display };
        // The image path joins the building id and the upgrade id with an underscore, such as
        // Icons/Buildings/Upgrades/13_0.
        u.upgradeImage = Resources.Load<Sprite>("Icons/Buildings/Upgrades/" + d.id + "_" + id);
        for (int level = 1; level <= maxLevel; level++)
        {
            // The amount starts at twice the renovation's level-1 amount and grows 1.9 times per
            // level, and the time starts at half and grows 1.6 times. For a producer, level 1
            // costs 50 of its tier-1 resource with time 10, and level 3 costs 180.5, rounded up to
            // 181, with time 25.6.
            u.AddUpgradeCost(Cost(level, costType, build.resourceCost[0].amount * 2 * System.Math.Pow(1.9, level - 1), build.timeToComplete * 0.5f * Mathf.Pow(1.6f, level - 1), increase));
        }
        d.AddBuildingUpgradeData(u);
    }

    static UpgradeCost Cost(int level, ResourceType type, double amount, float time, double increase)
    {
        // The increase is stored on each level's cost entry, and amounts are rounded up to whole
        // units.
        UpgradeCost c = new UpgradeCost(level) { timeToComplete = time, increaseAmount = increase };
        c.resourceCost.Add(new Resource(type, System.Math.Ceiling(amount)));
        return c;
    }
}
