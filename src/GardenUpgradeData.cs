/*
 * Builds the catalogue of garden upgrades as plain data records: what each one changes, which
 * garden resource pays for it, its starting cost, its value per level, how that value combines,
 * and its level cap. GetUpgradeIdList gives the ids in the catalogue, and GetGardenUpgradeData
 * turns one id into a record through a switch, allocating a new object on every call. The two
 * methods share no state and are linked only by the id values. An id added to the switch but not
 * to the list is never listed, and an id added only to the list makes the lookup return null. Many
 * descriptions are assembled during the lookup from PlantData display names.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mutable record with public fields and no constructor. Every instance comes from an object
/// initializer in GetGardenUpgradeData, so any field an entry leaves out keeps the default written
/// on its declaration below, which matters for ModType, costIncreaseMultiple and maxLevel.
/// </summary>
public class GardenUpgradeData
{
    /// <summary>
    /// Each initializer sets this from the switch key, so a record's id always equals the argument
    /// it was looked up with. The list and the lookup rely on it as the only identifier, because
    /// some display names share the part before the comma.
    /// </summary>
    public int id;
    /// <summary>
    /// The effect the upgrade feeds into. Three entries (15, 83 and 270) share
    /// GlobalModTypes.unlock and carry nothing else that tells them apart, so code acting on an
    /// unlock has to look at id or plantTypeCost to know which one it has.
    /// </summary>
    public GlobalModTypes upgradeType;
    /// <summary>
    /// Display text only. Full names differ, but several share a leading word, for example
    /// "Trundroarm" for ids 41 and 42 and "Hurglegurgle" for 100 and 120, so names should not be
    /// used to identify entries.
    /// </summary>
    public string name;
    /// <summary>
    /// For many entries this is concatenated with PlantData.GetPlantData(n).displayName while the
    /// record is built. The text therefore reflects whatever PlantData returns at lookup time and
    /// is rebuilt on every call, not stored once.
    /// </summary>
    public string desc;
    /// <summary>
    /// Resource spent on levels. Ids are grouped by their tens digits: up to 280, group N pays
    /// garden(N+1). For example, 143 is in group 14 and pays garden15, and 7 is in group 0 and pays
    /// garden1. Both 280 and 290 pay garden29, and 300 pays garden30.
    /// </summary>
    public ResourceType plantTypeCost;
    /// <summary>
    /// Starting cost in units of plantTypeCost. Ordinary entries range from 30 to 200. The unlock
    /// entries (5000 and 10000) and the flat ticket and intervention-point entries (1000 and 2000)
    /// are far higher.
    /// </summary>
    public double baseUpgradeCost;
    /// <summary>
    /// Its scale depends on ModType. Multiplicative entries use small fractions from 0.01 to 0.05,
    /// while flat and unlock entries use whole amounts such as 1, 2 or 10. A new entry should
    /// follow the convention of its ModType.
    /// </summary>
    public double valuePerLevel;
    /// <summary>
    /// Defaults to mult, so only the four entries that override it are flat: talent points (71),
    /// starting dungeon tickets (111), building space (153) and max intervention points (210).
    /// Entries that set mult explicitly get the same value as the default.
    /// </summary>
    public ModType ModType = ModType.mult;
    /// <summary>
    /// No entry in the switch assigns this, so every record returned by GetGardenUpgradeData
    /// carries 1d.
    /// </summary>
    public double costIncreaseMultiple = 1d;
    /// <summary>
    /// Level cap. Entries that do not set it get 100. Those that do use values from 2 to 50, with
    /// 25 and 50 the most common.
    /// </summary>
    public int maxLevel = 100;

    /// <summary>
    /// Allocates a new list on each call, so a caller can sort or edit the result without affecting
    /// later calls. The order is exactly as written. It is ascending except that 53 comes before
    /// 50, 51 and 52, so code that needs numeric order must sort the list itself.
    /// </summary>
    public static List<int> GetUpgradeIdList()
    {
        // Every id here has a matching case in GetGardenUpgradeData, and every case's id appears
        // here. Passing each element to the lookup therefore never yields null, as long as both
        // sides are edited together.
        List<int> list = new List<int>
        {
            1,2,5,7,10,11,12,15,20,21,22,23,30,31,32,33,40,41,42,43,
            53,50,51,52,60,61,62,
            63,
            70,71,72,73,80,81,82,83,90,91,
            92,93,100,101,102,103,110,111,112,113,120,121,122,123,130,131,
            132,133,140,141,142,143,150,151,
            152,153,160,161,162,170,171,180,181,190,200,201,210,220,230,231,
            240,250,251,260,270,280,290,300
        };
        return list;
    }

    /// <summary>
    /// Maps one id to a new record. An id with no case falls through to null. For example, 3 and 54
    /// sit in gaps between listed ids and both return null. Each call also calls
    /// PlantData.GetPlantData again wherever a description embeds a plant name, so a caller making
    /// repeated lookups pays that cost each time.
    /// </summary>
    public static GardenUpgradeData GetGardenUpgradeData(int id)
    {
        // Cases are arranged by tens group, one garden resource per group. Within a group, entries
        // differ in effect, base cost, step per level and sometimes cap. Switch order has no
        // effect on the result; only the order in GetUpgradeIdList is visible to callers.
        switch (id)
        {
            // First group: ids 1 to 7, all paid in garden1. This entry and the next leave out
            // ModType and maxLevel, so they are multiplicative and capped at 100.
            case 1:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.defendRegular,
                    name = "Chuck, Armored Troll",
                    desc = "It loves corn, and when fed enough it'll fart out a gas that will toughen up heroes who breathe it, reducing the damage they take in combat",
                    plantTypeCost = ResourceType.garden1,
                    baseUpgradeCost = 30d,
                    valuePerLevel = 0.01d
                };
            // Same resource and step as id 1, 0.01 per level, but starts at 40 instead of 30.
            case 2:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.defendSkill,
                    name = "Ulhuggor, Sleepy Troll",
                    desc = "This thing loves corn and after eating a bunch will take a dump that smells like taking less damage from skills... somehow.",
                    plantTypeCost = ResourceType.garden1,
                    baseUpgradeCost = 40d,
                    valuePerLevel = 0.01d
                };
            // Ooze here and turds in id 7 step by 0.05 per level, five times the 0.01 of the two
            // defence entries in this group. They also start higher, at 50 and 60.
            case 5:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ooze,
                    name = "Slurg, Oozing Troll",
                    desc = "When fed corn, this... thing somehow increases the amount of ooze that exists across the entire Universe, so you get more from everything.",
                    plantTypeCost = ResourceType.garden1,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.05d
                };
            case 7:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.turds,
                    name = "Pete, Poopy Troll",
                    desc = "This thing can fully digest corn, and when it does, whoo boy, the amount of turds in the whole world will increase.  Just amazing, really.",
                    plantTypeCost = ResourceType.garden1,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.05d
                };
            // Group 10 to 15, paid in garden2. The three damage entries share a step of 0.01, but
            // their base costs fall as the id rises: 60, 50, then 40.
            case 10:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageRegular,
                    name = "Cole, Swole Troll",
                    desc = "After eating mullet blossoms, this thing secretes an ooze that when applied to heroes will permanently increase their damage.  Gross, but cool.",
                    plantTypeCost = ResourceType.garden2,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.01d
                };
            case 11:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageSkill,
                    name = "Zulrajas, Magician Troll",
                    desc = "After gobbling down some mullet blossoms, this thing will cast a spell over all your heroes, increasing the damage they do in combat with skills.",
                    plantTypeCost = ResourceType.garden2,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.01d
                };
            case 12:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageCrit,
                    name = "Thrud, Precise Troll",
                    desc = "After snorting whole mullet blossoms, this thing will sneaze and that glop will cause your heroes to cause more damage with their ciritical hits.",
                    plantTypeCost = ResourceType.garden2,
                    baseUpgradeCost = 40d,
                    valuePerLevel = 0.01d
                };
            // First unlock entry: value 1 per level, cap 3 and base cost 10000, so its whole track
            // is three levels, compared with the 100 levels of its neighbours.
            case 15:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.unlock,
                    name = "Arkur, Artificial Troll",
                    desc = "After chowing enough mulet blossoms, this thing will crap out a whole new artifact!  Just make sure you thoroughly clean it before putting it in the Artifactory!",
                    plantTypeCost = ResourceType.garden2,
                    baseUpgradeCost = 10000d,
                    valuePerLevel = 1d,
                    maxLevel = 3
                };
            // From this group onward, most descriptions embed
            // PlantData.GetPlantData(n).displayName, and n always equals the number in the entry's
            // gardenN cost; here both are 3. Renaming that plant changes these texts on the next
            // lookup.
            case 20:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.maxHP,
                    name = "Dale, Hale Troll",
                    desc = "Eating " + PlantData.GetPlantData(3).displayName +" makes this dude smell weird, but smelling that wierd smell raises the maximum HP of your heroes!",
                        plantTypeCost = ResourceType.garden3,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.01d
                };
            // Same garden3 cost as id 20. Hero XP starts at 75 with a step of 0.01, while build
            // speed (22) starts at 100 with twice the step, 0.02.
            case 21:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpHero,
                    name = "Zulkis, Wise Troll",
                    desc = "After eating " + PlantData.GetPlantData(3).displayName +" this guy will spray dandruff everywhere and inhaling it will cause your heroes to get more regular XP.",
                    plantTypeCost = ResourceType.garden3,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d
                };
            case 22:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.buildSpeed,
                    name = "Hrork, Hasty Troll",
                    desc = "Snarfing up " + PlantData.GetPlantData(3).displayName +" makes this thing feel like it is flying high... and speeds up your building somehow also.",
                    plantTypeCost = ResourceType.garden3,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d
                };
            case 23:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.wood,
                    name = "Woody, Wooden Troll",
                    desc = "Gargling some " + PlantData.GetPlantData(3).displayName +" really makes this guy grow... and every tree, everywhere also.",
                    plantTypeCost = ResourceType.garden3,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.02d
                };
            // Group 30 to 33, paid in garden4 and named from plant 4. Id 33 alone steps by 0.02,
            // together with the group's highest base cost of 100. The other three step by 0.01.
            case 30:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.skillCooldown,
                    name = "Bow, Rain Troll",
                    desc = "Eating " + PlantData.GetPlantData(4).displayName +" makes this guy emit a multicolored ray of light that permanently shortens the skill cooldowns of everything around.",
                    plantTypeCost = ResourceType.garden4,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.01d
                };
            case 31:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.buildEfficiency,
                    name = "Rosie, Frugal Troll",
                    desc = "Chomping " + PlantData.GetPlantData(4).displayName +" allows this thing to telepathically teach your foremen to construct building with fewer resources... probably violating building codes while they're at it.",
                    plantTypeCost = ResourceType.garden4,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d
                };
            // The space in "GetPlantData(4) .displayName" is ignored by C#, so this member access
            // is the same as in the neighbouring entries.
            case 32:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.spirit,
                    name = "Kitimra, Spiritual Troll",
                    desc = "Snacking on " + PlantData.GetPlantData(4) .displayName +" will cause this thing to radiate a spritual arua, raising the spirit of all your heroes.",
                    plantTypeCost = ResourceType.garden4,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.01d
                };
            case 33:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gardenEngineeringSpeed,
                    name = "Hragmuth, Hipster Troll",
                    desc = "Gobbling up " + PlantData.GetPlantData(4).displayName +" will cause this thing to improve new crop engineering speed by thinking it is better than everyone and disliking everything.",
                    plantTypeCost = ResourceType.garden4,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d
                };
            // Group 40 to 43, paid in garden5. Base costs rise 40, 50, 75, 100 across the four
            // ids, and id 41 has the group's largest step, 0.03 per level.
            case 40:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.craftingSpeed,
                    name = "Gnogduk, Crafty Troll",
                    desc = "Gobbling up " + PlantData.GetPlantData(5).displayName +" gives this guy dry mouth, but also bad BO that wafts over to the blacksmith and makes the forges craft stuff faster!",
                    plantTypeCost = ResourceType.garden5,
                    baseUpgradeCost = 40d,
                    valuePerLevel = 0.02d
                };
            case 41:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.foremanLearnSpeed,
                    name = "Trundroarm, Tutor Troll",
                    desc = "Grazing on " + PlantData.GetPlantData(5).displayName +" gives this dude massive gas, and the resulting titanic farts, when smelled by your foremen, cause them to train faster",
                    plantTypeCost = ResourceType.garden5,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.03d
                };
            // Shares the leading name "Trundroarm" with id 41. Nothing in the shown code depends
            // on names being unique; lookups use only the id.
            case 42:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.speedHealing,
                    name = "Trundroarm, Vigorous Troll",
                    desc = "Chomping on " + PlantData.GetPlantData(5).displayName +" gives this guy dry mouth and the spray of spittle he emits after drinking makes everyone heal a little faster",
                    plantTypeCost = ResourceType.garden5,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            case 43:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.ore,
                    name = "Oreate, Stone(r) Troll",
                    desc = "This thing loves the fluffy softness of " + PlantData.GetPlantData(5).displayName +", and turns them into an aura that multiplies hard gray rock.",
                    plantTypeCost = ResourceType.garden5,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d
                };
            // Group 50 to 53, paid in garden6. Unlike most later groups, these descriptions are
            // literal text rather than PlantData calls, so they do not change if plant 6's display
            // name changes.
            case 50:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artChargeAll,
                    name = "Visa, Charging Troll",
                    desc = "This guy chows down on booty, uh, pepper and then emits inivisible energy rays that help artifacts charge faster... and also cooks dinner.",
                    plantTypeCost = ResourceType.garden6,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.01d
                };
            case 51:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.skillRecovery,
                    name = "Hultrug, Invigorated Troll",
                    desc = "After devouring booty peppers, this guy belches some hellacious fumes that cause decresed skill recovery times for anyone who has ever smelled them.",
                    plantTypeCost = ResourceType.garden6,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.01d
                };
            case 52:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.chanceDodge,
                    name = "Saadargait, Shifty Troll",
                    desc = "After slurping up some booty peppers, this guy starts vibrating like crazy and those vibrations make everyone about to dodge stuff better.",
                    plantTypeCost = ResourceType.garden6,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            // Defined after 52 in the switch but listed before 50 in GetUpgradeIdList. Only the
            // list order is visible to callers. Base cost 40 makes it the cheapest entry of its
            // group.
            case 53:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpSkill,
                    name = "Andragagous, Adroit Troll",
                    desc = "Once this thing slurps up some booty, uh, peppers everyone gains more skill XP when they use skills.",
                    plantTypeCost = ResourceType.garden6,
                    baseUpgradeCost = 40d,
                    valuePerLevel = 0.02d
                };
            // Group 60 to 63, paid in garden7 and named from plant 7. Base costs rise 50, 60, 75,
            // 100 across the ids.
            case 60:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.dropChanceAll,
                    name = "Lodhebrok, Lucky Troll",
                    desc = "After muching on some " + PlantData.GetPlantData(7).displayName +", this thing alters the world to make it more likely that loot drops from enemies.  Weird.",
                    plantTypeCost = ResourceType.garden7,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.01d
                };
            // Faction XP steps by 0.03 per level, the largest step in this group. The other
            // entries step by 0.01 or 0.02.
            case 61:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpFaction,
                    name = "Catrorg, Clique Troll",
                    desc = "After this thing scarfs down a lot of " + PlantData.GetPlantData(7).displayName +", you can collect its foot sweat and send it out to all the factions, then you get more faction XP no matter what faciton you align to!",
                    plantTypeCost = ResourceType.garden7,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.03d
                };
            case 62:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.chanceSplash,
                    name = "Sizzod, Stronk Troll",
                    desc = "After this thing bench presses the " + PlantData.GetPlantData(7).displayName +", it smashes it into a tiny ball and swallows it whole.  Since it splashes into stomach acid, it also improves your heroes' chances of splash damage... of course!",
                    plantTypeCost = ResourceType.garden7,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            // Closes the garden7 group at base cost 100. It stands on its own line in the id list
            // but is otherwise an ordinary member of the group.
            case 63:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gems,
                    name = "Gemma, Gemerous Troll",
                    desc = "After a nice " + PlantData.GetPlantData(7).displayName +" snack, this thing issues a weird pulse from its ear... thing that increases the yield of gems from all sources across the Universe.",
                    plantTypeCost = ResourceType.garden7,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d
                };
            // Group 70 to 73, paid in garden8. Ids 70 to 72 embed plant 8's display name; id 73
            // spells the plant name out literally.
            case 70:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedRewards,
                    name = "Erodjan, Wandering Troll",
                    desc = "After long travels, eating " + PlantData.GetPlantData(8).displayName +" has this thing making your long travels (expeditions) more rewarding!",
                    plantTypeCost = ResourceType.garden8,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.02d
                };
            // The first flat entry. It overrides the mult default, and its valuePerLevel is a
            // whole 2 rather than a fraction, so each level is a whole-number step.
            // global::ModType names the enum from the root namespace. The unqualified ModType.flat
            // used in case 153 reaches the same enum, because C# resolves a member named like its
            // own type either way.
            case 71:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.talentPoints,
                    name = "Grodog, Talented Troll",
                    desc = "It takes talent to pop " + PlantData.GetPlantData(8).displayName +", and after popping some popping fruit, this thing makes your heroes more talented!",
                    ModType = global::ModType.flat,
                    plantTypeCost = ResourceType.garden8,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 2d
                };
            // Sets mult explicitly, the same value the field already defaults to, so removing this
            // line would change nothing.
            case 72:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageBoss,
                    name = "Agrash, Rebellious Troll",
                    desc = "No one is the boss of this thing, and after chowing down on some " + PlantData.GetPlantData(8).displayName +", it'll help you pop that boss right in the mouth with your fist!",
                    ModType = global::ModType.mult,
                    plantTypeCost = ResourceType.garden8,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d
                };
            case 73:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.equipmentRarity,
                    name = "Ezostag, Exotic Troll",
                    desc = "Once this thing pops Popping Fruit, it can't stop pooping Popping Fruit, and that'll make you equipment more likely to be more rare, of course",
                    ModType = global::ModType.mult,
                    plantTypeCost = ResourceType.garden8,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d
                };
            // Group 80 to 83, paid in garden9. Only id 80 reads plant 9's display name; 81 and 82
            // name their plant in literal text.
            case 80:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedSuccess,
                    name = "Szotag, Competent Troll",
                    desc = "This dude knows what it is doing, and if you feed it " + PlantData.GetPlantData(9).displayName +", it'll somehow help your expeditions to know what they're doing better (more successfully), too!",
                    plantTypeCost = ResourceType.garden9,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.02d
                };
            // The cheapest entry of the group, base cost 40, with the same 0.02 step as id 80.
            case 81:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.alchMaxVatCapacity,
                    name = "Vludermorg, Bloated Troll",
                    desc = "After consuming mullet wood this thing bends the rules of the Universe, but only to make the inside of alchemy vats larger.  Weirdly specific, but better than nothing I guess.",
                    plantTypeCost = ResourceType.garden9,
                    baseUpgradeCost = 40d,
                    valuePerLevel = 0.02d
                };
            case 82:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.mulletude,
                    name = "Mulletlord, Mulletacious Troll",
                    desc = "This thing turns mullet wood into pure unadulterated mulletude for everyone and everything nearby.  It is really quite something.",
                    plantTypeCost = ResourceType.garden9,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d
                };
            // Second unlock entry, matching id 15 exactly (value 1, cap 3, base cost 10000) except
            // that it is paid in garden9. Only id and plantTypeCost tell the two apart.
            case 83:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.unlock,
                    name = "Scho'nuff, Scholarly Troll",
                    desc = "Books are made from paper, which is made from wood... but this thing eats wood and craps books!  Are its intestines a printing press?",
                    plantTypeCost = ResourceType.garden9,
                    baseUpgradeCost = 10000d,
                    valuePerLevel = 1d,
                    maxLevel = 3
                };
            // Group 90 to 93, paid in garden10. This initializer is written with tighter spacing
            // but sets the same fields as the others. Only id 92 reads plant 10's name.
            case 90:
                return new GardenUpgradeData
                {
                    id=id, 
                    upgradeType = GlobalModTypes.researchSpeed, 
                    name = "Kill Nye, Science Troll", 
                    desc="The garlick makes this thing's brain waves go nuts, and those brain waves make your research go faster!", 
                    plantTypeCost= ResourceType.garden10,
                    baseUpgradeCost = 50d, 
                    valuePerLevel = 0.01d
                };
            case 91:
                return new GardenUpgradeData
                {
                    id=id, 
                    upgradeType = GlobalModTypes.luck, 
                    name = "Charmhorn, Lucky Troll", 
                    desc="Everyone knows garlick is lucky, and whent his thing eat garlick, EVERYONE gets lucky (and everyone also nearly dies from smelling its breath, but that is something else).", 
                    plantTypeCost= ResourceType.garden10,
                    baseUpgradeCost = 60d, 
                    valuePerLevel = 0.01d
                };
            // The costliest entry of the group, 100, yet it keeps the smallest step, 0.01, like
            // ids 90 and 91.
            case 92:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.dungeonEventSuccess,
                    name = "Callargh, Capricious Troll",
                    desc = "Something about the scent of " + PlantData.GetPlantData(10).displayName + " makes this troll improve the success chance of dungeon event decisions made by everyone around it when they gobble a bunch of it down.",
                    plantTypeCost = ResourceType.garden10,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d
                };
            case 93:
                return new GardenUpgradeData
                {
                    id=id, 
                    upgradeType = GlobalModTypes.combatRewards, 
                    name = "Grogagog, Greedy Troll", 
                    desc="Greedily gulping down massive amounts of garlick makes this thing have horrendous breath... but smelling that breath increase combat rewards for everyone all the time!", 
                    plantTypeCost= ResourceType.garden10,
                    baseUpgradeCost = 75d, 
                    valuePerLevel = 0.02d
                };
            // Group 100 to 103, paid in garden11. All four descriptions are literal text; none
            // call PlantData.
            case 100:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.toughness,
                    name = "Hurglegurgle, Protective Troll",
                    desc = "Upon snarfing down large quanitites of eyeball cabbage, this thing increases the toughness of all heroes around it.  Maybe from watching it eat that gross stuff over and over?",
                    plantTypeCost = ResourceType.garden11,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d
                };
            // Runestones start at 100 with a step of 0.02, the highest cost and joint-largest step
            // in this group.
            case 101:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.runestones,
                    name = "Rargragarth, Runed Troll",
                    desc = "This wise old thing somehow turns a smorgasbord of eyeball cabbages into an increased rate of gaining runestones, but don't ask anyone how.",
                    plantTypeCost = ResourceType.garden11,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d
                };
            case 102:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageSplash,
                    name = "Rawrggg, Raging Troll",
                    desc = "Eyeball Cabbage makes this thing super angry and when this thing is angry, splashed damage is splashier, or perhaps damagier",
                    plantTypeCost = ResourceType.garden11,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.01d
                };
            case 103:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpClass,
                    name = "Clangarango, Classy Troll",
                    desc = "Classy trolls only eat eyeball cabbage, and after eating eyeball cabbage, the lcassiness of this troll oozes out onto everyone else and they get more class XP as a result",
                    plantTypeCost = ResourceType.garden11,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.02d
                };
            // Group 110 to 113, paid in garden12. Blessing cost overrides the default cap with 50,
            // half of 100.
            case 110:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.blessingCost,
                    name = "Sterningioth, Stingy Troll",
                    desc = "When this thing gobbles down the dong, uh, fruit, it lowers the cost of blessings through some sort of, uh, arrangement with the OMEGA MULLET... don't ask.",
                    plantTypeCost = ResourceType.garden12,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d,
                    maxLevel = 50
                };
            // Second flat entry: 1 per level with cap 4 and base cost 1000, so the whole track is
            // four whole-number steps. It sets ModType after valuePerLevel, and initializer order
            // has no effect.
            case 111:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.startingDungeonTickets,
                    name = "Turquoisefro, Ticket Troll",
                    desc = "When this thing slurps up the dong, uh, fruit, it weirdly makes you start dungeons with more tickets!  Neat!",
                    plantTypeCost = ResourceType.garden12,
                    baseUpgradeCost = 1000d,
                    valuePerLevel = 1d,
                    ModType = global::ModType.flat,
                    maxLevel = 4
                };
            // Sets mult explicitly after the other fields, which gives the same result as the
            // default. Base cost 150 with a step of 0.02.
            case 112:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.fusionSpeed,
                    name = "Triceraturd, Fused Troll",
                    desc = "When one of these heads chow down on the " + PlantData.GetPlantData(12).displayName + " your fusion efforts get faster... and they become closer to being one",
                    plantTypeCost = ResourceType.garden12,
                    baseUpgradeCost = 150d,
                    valuePerLevel = 0.02d,
                    ModType = global::ModType.mult
                };
            // Base cost 200 with cap 50. It is the first multiplicative entry to start at 200;
            // only 250 and 290 later match it.
            case 113:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.alchAllCost,
                    name = "Leonerd, Nerdy Troll",
                    desc = "When this due experiments on and then eats " + PlantData.GetPlantData(12).displayName+" your alchemy costs go down because SCIENCE!",
                    plantTypeCost = ResourceType.garden12,
                    baseUpgradeCost = 200d,
                    valuePerLevel = 0.02d,
                    maxLevel = 50,
                    ModType = global::ModType.mult
                };
            // Group 120 to 123, paid in garden13 and named from plant 13. Base costs are 60, 125,
            // 75 and 150 in id order.
            case 120:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.strength,
                    name = "Hurglegurgle, Offensive Troll",
                    desc = "Give this thing a heaping helping of " + PlantData.GetPlantData(13).displayName + ", and everyone gets more stronk (and stronger!) due to the 14th law of thermodynaimcs",
                    plantTypeCost = ResourceType.garden13,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.01d
                };
            // Dive speed starts at 125 but steps by only 0.01, while id 122 starts lower, at 75,
            // with twice the step.
            case 121:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.diveSpeed,
                    name = "Thapangelusk, Thrill Seeking Troll",
                    desc = "Let this thing dive headfirst into some " + PlantData.GetPlantData(13).displayName + ", and everyone gets faster at diving into those dungeons!",
                    plantTypeCost = ResourceType.garden13,
                    baseUpgradeCost = 125d,
                    valuePerLevel = 0.01d
                };
            case 122:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.apothBrewSpeed,
                    name = "Baristar, Plumpkin Splice Troll",
                    desc = "This thing will turn that " + PlantData.GetPlantData(13).displayName + " into powder, make a drink out of it, and then help you brew stuff faster",
                    plantTypeCost = ResourceType.garden13,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            case 123:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allBlacksmithResources,
                    name = "Slaggnogg, Salvaging Troll",
                    desc = "After snarfing lots of " + PlantData.GetPlantData(13).displayName + " this thing will inspire your blacksmith to get more sparkly rocks from pulping your crappy gear!",
                    plantTypeCost = ResourceType.garden13,
                    baseUpgradeCost = 150d,
                    valuePerLevel = 0.02d
                };
            // Group 130 to 133, paid in garden14 and named from plant 14.
            case 130:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.studySpeed,
                    name = "Blagnog, Brainy Troll",
                    desc = "After chowing down on some " + PlantData.GetPlantData(14).displayName + ", this thing's brainwaves make everyone in the area able to study faster!",
                    plantTypeCost = ResourceType.garden14,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d
                };
            case 131:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.xpActivity,
                    name = "Agrilious, Active Troll",
                    desc = "This thing loves health food like " + PlantData.GetPlantData(14).displayName + ", and eating them and working out produces powerful sweat that splashing around and makes heroes better at their activities!",
                    plantTypeCost = ResourceType.garden14,
                    baseUpgradeCost = 60d,
                    valuePerLevel = 0.02d
                };
            case 132:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.apothDistillSpeed,
                    name = "Blakeratus, Hipster Troll",
                    desc = "This thing is all about changing something into something else, and if you give it " + PlantData.GetPlantData(14).displayName +" it will change that into faster distilling speed for you! ",
                    plantTypeCost = ResourceType.garden14,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d
                };
            // Quest requirements: base cost 150, step 0.01, cap 25. It is the only capped entry in
            // its group.
            case 133:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.questRequirements,
                    name = "Skaffigaffguts, Shifty Troll",
                    desc = "This sneaky thing inhales " + PlantData.GetPlantData(14).displayName + " and makes quests require less stuff to complete somehow!",
                    plantTypeCost = ResourceType.garden14,
                    baseUpgradeCost = 150d,
                    valuePerLevel = 0.01d,
                    maxLevel = 25
                };
            // Group 140 to 143, paid in garden15. Trial difficulty is capped at 25 and starts at
            // 75, the same base as id 141, which keeps the default cap.
            case 140:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.trialDifficulty,
                    name = "Architenzo, Ancient Troll",
                    desc = "This thing loves " + PlantData.GetPlantData(15).displayName + ", and after eating a bunch will make ALPHA MULLET trials a little less challenging.",
                    plantTypeCost = ResourceType.garden15,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d,
                    maxLevel = 25
                };
            case 141:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.expedRarity,
                    name = "Ratigastiflast, Rampaging Troll",
                    desc = "This thing will consume copious amounts of " + PlantData.GetPlantData(15).displayName + ", and somehow that results in you getting more rare expeditions to choose from!",
                    plantTypeCost = ResourceType.garden15,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.01d
                };
            case 142:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.dungeonEventFailRedux,
                    name = "Drockthax, Delving Troll",
                    desc = "This thing loves " + PlantData.GetPlantData(15).displayName + " and it will reduce the failure chance of dungeon event decisions made by everyone around it.",
                    plantTypeCost = ResourceType.garden15,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d
                };
            // Artifact slot charge speed starts at 125, the group's highest. All four entries in
            // this group step by 0.01.
            case 143:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.artSlotChargeSpeed,
                    name = "Slurgragurgle, Slotty Troll",
                    desc = "Feed this thing " + PlantData.GetPlantData(15).displayName + " and it will barf up artifact charger speeding up goo - slather that on yoru chargers and they'll charge themselves faster!.",
                    plantTypeCost = ResourceType.garden15,
                    baseUpgradeCost = 125d,
                    valuePerLevel = 0.01d
                };
            // Group 150 to 153, paid in garden16. Harvest amount is capped at 50 and starts at
            // 100.
            case 150:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gardenHarvestAmount,
                    name = "Boalgragoth, Fecund Troll",
                    desc = "After devouring " + PlantData.GetPlantData(16).displayName + ", this thing exudes a power (and smelly) aura of growth, increasing the amount of plants you can harvest from your garden.",
                    plantTypeCost = ResourceType.garden16,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d,
                    maxLevel = 50
                };
            // Dungeon cooldown steps by 0.03, the largest step in this group, and keeps the
            // default cap.
            case 151:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.dungeonCooldown,
                    name = "Churgolgruth, Chilly Troll",
                    desc = "After inhaling " + PlantData.GetPlantData(16).displayName + ", this thing allows dungeon to be explored again sooner after clearing!",
                    plantTypeCost = ResourceType.garden16,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.03d
                };
            // Blessing power: base cost 150, cap 20, step 0.01.
            case 152:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.blessingPower,
                    name = "Hraghul, Holy Troll",
                    desc = "When this thing gobbles down the " + PlantData.GetPlantData(16).displayName + ", it makes everyone more blessed!  I mean, of course it would!",
                    plantTypeCost = ResourceType.garden16,
                    baseUpgradeCost = 150d,
                    valuePerLevel = 0.01d,
                    maxLevel = 20
                };
            // Third flat entry: 10 per level and cap 20, so the whole track is twenty steps of 10.
            // It uses the unqualified ModType.flat, which resolves to the same enum as
            // global::ModType.flat.
            case 153:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.buildingSpace,
                    name = "Bruglarogrol, Bricked Troll",
                    desc = "When this thing forms " + PlantData.GetPlantData(16).displayName + " into bricks and builds little structures with, it teaches the foremen how fit more buildings into the fortress!  Amazing!",
                    plantTypeCost = ResourceType.garden16,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 10d,
                    maxLevel = 20,
                    ModType = ModType.flat
                };
            // Group 160 to 162, paid in garden17. This entry's text is literal, while 161 and 162
            // read plant 17's display name. Prestige points are capped at 25.
            case 160:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.prestigePoints,
                    name = "Gaxwo, Prestigious Troll",
                    desc = "After picking its teeth with gemroot, this magical being declares that prestige points must be more bountiful upon reinmulletations.",
                    plantTypeCost = ResourceType.garden17,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d,
                    maxLevel = 25
                };
            case 161:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gardenPrepTime,
                    name = "Drogripath, Dirty Troll",
                    desc = "After stabbing it into the ground and eating " + PlantData.GetPlantData(17).displayName +" with a side of dirt, this troll helps your garden plots grow different things faster!",
                    plantTypeCost = ResourceType.garden17,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            // Relic trigger time: the group's highest base cost, 125, with a step of 0.01.
            case 162:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.relicTriggerTime,
                    name = "Trigsane, Triggered Troll",
                    desc = "Give this troll a pile of " + PlantData.GetPlantData(17).displayName +" and just looking at it will trigger this troll, and triggering this troll will cause your relics to trigger a bit faster!",
                    plantTypeCost = ResourceType.garden17,
                    baseUpgradeCost = 125d,
                    valuePerLevel = 0.01d
                };
            // Group 170 to 171, paid in garden18. This entry's text is literal, and 171 reads
            // plant 18's display name.
            case 170:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.interventionPointRegen,
                    name = "Prargthar, Paranoid Troll",
                    desc = "After stuffing bernerners down its gullet, this troll will nervously generate more intervention points for you, so you get out of a pickle more often if needed.",
                    plantTypeCost = ResourceType.garden18,
                    baseUpgradeCost = 50d,
                    valuePerLevel = 0.02d
                };
            case 171:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allDungeonResources,
                    name = "Cragthrope, Creepy Troll",
                    desc = "After swallowing lots of " + PlantData.GetPlantData(18).displayName+" this thing will make your divers gain more dungeon diving resources on their dives!",
                    plantTypeCost = ResourceType.garden18,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d
                };
            // Group 180 to 181, paid in garden19 and named from plant 19. Relic charge (181) costs
            // more, 100 against 75, but steps by half as much.
            case 180:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.prints,
                    name = "Dorkotron, Blued Troll",
                    desc = "This thing is super excited about blueprints, and when it eats " + PlantData.GetPlantData(19).displayName +" that excitement translates into more blueprints for everyone!",
                    plantTypeCost = ResourceType.garden19,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            case 181:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.relicCharge,
                    name = "Crownathan, In Charge Troll",
                    desc = "This troll chews up " + PlantData.GetPlantData(19).displayName +", spits it out, and molds it into crowns.  And, somehow, causes relics to charge faster when equipped.  Wack. ",
                    plantTypeCost = ResourceType.garden19,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d
                };
            // garden20 pays for only this one entry. Its name comes from plant 20.
            case 190:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.dojoTrainSpeed,
                    name = "Muffinloaf, Baking Troll",
                    desc = "Eating " + PlantData.GetPlantData(20).displayName +" really gets this thing going in the kitchen, and will get your heroes going with doughjough training tasks as well!",
                    plantTypeCost = ResourceType.garden20,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            // Group 200 to 201, paid in garden21. Sets mult explicitly, the same as the default.
            case 200:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damagePhysical,
                    name = "The Stone, Ripped Troll",
                    desc = "After crashing some " + PlantData.GetPlantData(21).displayName +" between its abs and mixing it into a shake, this troll will share its secrets in a podcast that makes all your heroes able to do more pohysical damage!",
                    plantTypeCost = ResourceType.garden21,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d,
                    ModType = ModType.mult
                };
            // Relic drawback reduction: base cost 125, cap 25, explicit mult.
            case 201:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.relicDrawbackReduce,
                    name = "Sventhe, Cunning Troll",
                    desc = "This sneaky troll can turn a pile of " + PlantData.GetPlantData(21).displayName+" into less bad relic equipping side-effects and no one knows how!",
                    plantTypeCost = ResourceType.garden21,
                    baseUpgradeCost = 125d,
                    valuePerLevel = 0.01d,
                    maxLevel = 25,
                    ModType = ModType.mult
                };
            // garden22's only entry and the fourth flat one: 1 per level, cap 10, base cost 2000.
            // That is the highest base cost of any flat entry; the others cost 60, 100 and 1000.
            case 210:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.maxInterventionPoints,
                    name = "Ircogvolio, Intervening Troll",
                    desc = "After consuming copious amounts of " + PlantData.GetPlantData(22).displayName+", this troll will allow you to save up more intervention points through weird spiritual space time mumbo jumbo.",
                    plantTypeCost = ResourceType.garden22,
                    baseUpgradeCost = 2000d,
                    valuePerLevel = 1d,
                    ModType = global::ModType.flat,
                    maxLevel = 10
                };
            // garden23's only entry, multiplicative with the default cap of 100.
            case 220:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.damageMagical,
                    name = "Lugrathgar, Learned Troll",
                    desc = "After snorting a bunch of " + PlantData.GetPlantData(23).displayName+", this troll will get wasted and cast spells that someone make your heroes do a bit more magical damage",
                    plantTypeCost = ResourceType.garden23,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d,
                    ModType = ModType.mult
                };
            // Group 230 to 231, paid in garden24. Both entries are mult with cap 25 and a step of
            // 0.02. This one starts at 75, and 231 starts at 100.
            case 230:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.questNewGenChance,
                    name = "Quigliofrio, Questy Troll",
                    desc = "After gobbling up a bunch of " + PlantData.GetPlantData(24).displayName+", this troll will emit a gas that makes quests more likely auto regenerate new quests when completed!",
                    plantTypeCost = ResourceType.garden24,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d,
                    ModType = ModType.mult,
                    maxLevel = 25
                };
            case 231:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.relicProduction,
                    name = "Markstrongback, Productive Troll",
                    desc = "After hauling around a bunch of " + PlantData.GetPlantData(24).displayName+", this troll will make relics produce more stuff, maybe by threatening to bury them?",
                    plantTypeCost = ResourceType.garden24,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.02d,
                    ModType = ModType.mult,
                    maxLevel = 25
                };
            // garden25's only entry. Its description is literal text rather than a PlantData
            // lookup.
            case 240:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.itemEffectiveness,
                    name = "Eggruthulo, Effective Troll",
                    desc = "After gorging on lady blossoms, this thing generates insights that increase the effectiveness of items used in combat.  Amazing!",
                    plantTypeCost = ResourceType.garden25,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d
                };
            // Group 250 to 251, paid in garden26. Growth cycle time starts at 200 with cap 25.
            // Dojo repair speed (251) starts at 75 and keeps the default cap of 100.
            case 250:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.gardenGrowthCycleTime,
                    name = "Greulgrathulg, Green Thumb Troll",
                    desc = "Using " + PlantData.GetPlantData(26).displayName+" as bracelets does something magical to make plants grow slightly faster because why not?",
                    plantTypeCost = ResourceType.garden26,
                    baseUpgradeCost = 200d,
                    valuePerLevel = 0.01d,
                    maxLevel = 25
                };
            case 251:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.dojoRepairSpeed,
                    name = "Repardilarisnoll, Repairing Troll",
                    desc = "Slupring a bunch of " + PlantData.GetPlantData(26).displayName +" makes this thing get annoyed at long doughjough repair times and thus they get shorter, of course!",
                    plantTypeCost = ResourceType.garden26,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            // garden27's only entry: base cost 75, step 0.02, default cap.
            case 260:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.roamerBoost,
                    name = "Whereverimay, Roaming Troll",
                    desc = "Snarfing a bunch of " + PlantData.GetPlantData(27).displayName+" makes this thing get all roamy, but since it is getting a bit old for that, it boosts roamers instead!",
                    plantTypeCost = ResourceType.garden27,
                    baseUpgradeCost = 75d,
                    valuePerLevel = 0.02d
                };
            // Third unlock entry: value 1, cap 2, base cost 5000, paid in garden28. The smallest
            // cap and lowest cost of the three unlocks.
            case 270:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.unlock,
                    name = "Loafaloaf, Breaded Troll",
                    desc = "Somehow, this thing will envelop some " + PlantData.GetPlantData(28).displayName+", put itself in the oven for 20 minutes at 350 degrees, and come out with a new DoughJough training task!",
                    plantTypeCost = ResourceType.garden28,
                    baseUpgradeCost = 5000d,
                    valuePerLevel = 1d,
                    maxLevel = 2
                };
            // Paid in garden29 with cap 25 and base cost 150.
            case 280:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.relicPower,
                    name = "Olddudetroll, Wizened Troll",
                    desc = "Thsi troll will make tea out of " + PlantData.GetPlantData(29).displayName+", and by slurping it loudly, the sound reverberations make activated relics stronger!",
                    plantTypeCost = ResourceType.garden29,
                    baseUpgradeCost = 150d,
                    valuePerLevel = 0.01d,
                    maxLevel = 25
                };
            // Also paid in garden29, so two entries share this resource instead of 290 having one
            // of its own. Cap 50, base cost 200, literal description.
            case 290:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.allstats,
                    name = "Ezrath, Epic Troll",
                    desc = "This thing, after gulping down ruby fruit, increases all the stats of all heroes everywhere.  Epic, indeed.",
                    plantTypeCost = ResourceType.garden29,
                    baseUpgradeCost = 200d,
                    valuePerLevel = 0.01d,
                    maxLevel = 50
                };
            // The last entry: paid in garden30, cap 50, base cost 100, literal description.
            case 300:
                return new GardenUpgradeData
                {
                    id = id,
                    upgradeType = GlobalModTypes.resistAllStatus,
                    name = "Lurtzog, Stoic Troll",
                    desc = "After slupring up diamond root, this thing exudes a musk that helps those exposed to it resist negative status effects just a little.",
                    plantTypeCost = ResourceType.garden30,
                    baseUpgradeCost = 100d,
                    valuePerLevel = 0.01d,
                    maxLevel = 50
                };
        }
        // Reached by any id without a case: negative ids, zero, ids above 300 and gaps such as 3
        // or 64. Callers must check for null before reading fields, unless the id came from
        // GetUpgradeIdList.
        return null;
    }
}
