/*
 * Acts as a hard-coded catalog of upgrade-tree nodes for four game features, building one
 * FeatureUpgradeData record per request from a feature and a numeric node id. The public lookup
 * dispatches on the feature to one private builder per feature. Each builder switches on the id
 * and fills an object initializer with the node's modifier kind, display style, text, per-level
 * value, level cap and prerequisite nodes. Every call constructs new objects and new lists, so
 * nothing is shared between callers and no call order is required. Prerequisites are ids within
 * the same feature, each paired by list position with a minimum level. Ids that match no case come
 * back as a defaulted record for artifacts, fortress and relics, but as null for blacksmith and
 * for any other feature.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Plain data record for one node of a feature's upgrade tree. All members are public mutable
/// fields, and the static lookups below are the only code here that creates instances. The field
/// initializers supply the defaults that the many entries which omit a field fall back on.
/// </summary>
public class FeatureUpgradeData
{
    /// <summary>
    /// Node id, unique only within one feature. Artifacts, blacksmith, fortress and relics all
    /// reuse ids such as 100 and 200 for different nodes, so a node is identified by the pair of
    /// feature and id.
    /// </summary>
    public int id;
    /// <summary>
    /// Whether the value is applied as a multiplier or as a flat amount. It defaults to mult, so
    /// every relic entry that leaves it out is a mult node, including the zero-value filler nodes.
    /// Discovery and unlock entries set flat explicitly.
    /// </summary>
    public ModType modType = ModType.mult;
    /// <summary>
    /// Feature the node belongs to. Artifact, fortress and relic entries never set it inside their
    /// initializers, because their builders stamp it after the switch; blacksmith entries set it
    /// inline.
    /// </summary>
    public Feature feature;
    /// <summary>
    /// Which game stat or effect the node modifies. No artifact entry sets it, and several fortress
    /// and blacksmith entries omit it, so those records keep the enum's default member.
    /// </summary>
    public GlobalModTypes upgradeType;
    /// <summary>
    /// How the value is shown to the player; it defaults to xMultiplier. Entries override it with
    /// percent, flat, flatDecimal1 or flatDecimal2, and most of the divide-by entries in fortress
    /// and relics pick a decimal style.
    /// </summary>
    public UpgradeDisplayType displayType = UpgradeDisplayType.xMultiplier;
    /// <summary>
    /// Display title, paired with desc below as the player-facing text. desc often states the
    /// formula in prose, such as divide by 1 + .05 per level, and that prose has to be kept in step
    /// with valuePerLevel by hand when either is edited.
    /// </summary>
    public string name;
    public string desc;
    /// <summary>
    /// Amount gained per level bought. For mult nodes it is a fraction: 0.1 means 10% per level, so
    /// three levels make 0.3, or 1.3 when read as 1 + value. For flat nodes it is a count, such as
    /// 1 discovery, 2 equipment slots or 25 building space.
    /// </summary>
    public float valuePerLevel;
    /// <summary>
    /// Level cap for the node. Stacking entries leave it at 0, while one-shot unlocks and
    /// discoveries use 1. A few use other caps: 20 for equipment space, 10 for the fortress
    /// construction penalty, and 2 or 3 for some relic filler nodes.
    /// </summary>
    public int maxLevel;
    /// <summary>
    /// Ids of prerequisite nodes in the same feature's tree; an empty list marks a tree root. Each
    /// id pairs with the entry at the same index in unlockLevelsRequired, and in every entry here
    /// both lists have the same length.
    /// </summary>
    public List<int> unlockNodeRequired = new List<int>();
    /// <summary>
    /// Minimum level needed in each prerequisite, matched by index. For example, {101, 202} with
    /// {3, 3} means node 101 at level 3 and node 202 at level 3. When an entry is edited, both
    /// lists must stay the same length for that pairing to hold.
    /// </summary>
    public List<int> unlockLevelsRequired = new List<int>();

    /// <summary>
    /// Single entry point that routes to the builder for the given feature and passes the id
    /// through unchanged. Each builder returns a new object with its own lists, so a caller may
    /// change the result without affecting later lookups.
    /// </summary>
    public static FeatureUpgradeData GetFeatureUpgradeData(Feature feature, int id)
    {
        // Each supported feature has its own builder and its own id space; this case label decides
        // which table an id is looked up in.
        switch (feature)
        {
            case Feature.artifacts:
                return GetArtifactFeatureUpgradeData(id);
            case Feature.blacksmith:
                return GetBlacksmithFeatureUpgData(id);
            case Feature.fortress:
                return GetFortressFeatureUpgradeData(id);
            case Feature.relics:
                return GetRelicFeatureUpgradeData(id);
            // Any other Feature value yields null rather than an empty record. This differs from
            // an unknown id within artifacts, fortress or relics, which still returns an object.
            default:
                return null;
        }
    }
    /// <summary>
    /// Builds an artifact-tree node. Trees 1 to 4 are chains rooted at 100, 200, 300 and 400. Ids
    /// with a trailing 1 (2011, 4011) branch off 201 and 401. Ids from 500 upward sit in later rows
    /// that require nodes from two different colour trees at level 3.
    /// </summary>
    private static FeatureUpgradeData GetArtifactFeatureUpgradeData(int id)
    {
        // Fallback when the id matches no case. This default record, with null name and desc, 0
        // value and empty prerequisite lists, is still stamped with feature and id and returned,
        // so an unknown artifact id does not yield null.
        FeatureUpgradeData fud = new FeatureUpgradeData();
        // Switches on the id only. The side nodes 213, 413 and 423 hang off 203 and 403 beside the
        // main chain, rather than continuing it.
        switch (id)
        {
            //Tree 1 (Red)---------------------------------
            case 100:
                // Root of tree 1: empty prerequisite lists make it available without any other
                // node. Like every artifact entry, it relies on the defaults for upgradeType and
                // displayType. At 0.05 per level, four levels add 20% to the worker bonus.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Charging is Hard Workers", desc = "Workers provide a 5% greater bonus to charge speed per level", valuePerLevel = 0.05f, maxLevel = 0, unlockNodeRequired = new List<int>() { }, unlockLevelsRequired = new List<int>() { } };
                break;
            case 101:
                // Requires node 100 at level 1 or more. The colour-charger nodes 101, 202, 301 and
                // 402 are also the gates for the cross-tree nodes 500, 600, 700 and 800, each of
                // which needs two of them at level 3.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Red Rum", desc = "The red charger charges red-aligned artifacts 10% faster per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 100 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            // Tree 2 (Green)---------------------------------
            case 200:
                // Root of tree 2. Five levels at 0.1 give +0.5, which as a multiplier reads as 1.5
                // times the XP from charging.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "XP for Daze", desc = "10% more Artifactory XP gained from charging artifacts and chargers per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { }, unlockLevelsRequired = new List<int>() { } };
                break;
            case 201:
                // Needs 200 at level 1 and is the branch point of tree 2. Discovery node 2011
                // requires it at level 3, and the next colour node 202 requires it at level 1.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Honorable Discharge", desc = "Increases the amount charge transferred to an artifact when discharging charge from a charger by 10% per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 200 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 2011:
                // One-shot discovery: a flat mod with value 1, capped at 1 level. Its id is 201
                // with a trailing 1, marking a side branch off 201, which must reach level 3
                // first.
                fud = new FeatureUpgradeData()
                { modType = ModType.flat, name = "Art is Fat", desc = "Discover a new artifact", valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 201 }, unlockLevelsRequired = new List<int>() { 3 } };
                break;
            case 202:
                // Green colour node. It feeds 203 here and also the cross-tree nodes 500 and 600,
                // which each want it at level 3.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Green Giant", desc = "The green charger charges green-aligned artifacts 10% faster per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 201 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 203:
                // Needs 202 at level 2, one of the few links in this tree above level 1. At 0.05
                // per level, level 6 gives a 30% faster idle-slot charge.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Cheap Slots", desc = "Increase the speed in which a slot without a loaded artifact gains charge by 5% per level", valuePerLevel = 0.05f, maxLevel = 0, unlockNodeRequired = new List<int>() { 202 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 213:
                // Divisor node: per its text, the penalty is divided by 1 + 0.1 × level. At level
                // 5 that divides by 1.5, so a penalty of 30% becomes 20%. It is a side branch off
                // 203, beside 204.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Off Color Jokes", desc = "Divide the penalty for off color charging by 1 + .1 per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 203 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 204:
                // Divisor node whose text carries its own worked example: level 3 gives 1 + 3 ×
                // 0.05 = 1.15. It also gates the final-row nodes 1000 and 1100 at level 3.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "The Cheapening", desc = "Divide the costs to upgrade by 1 + .05 per level (so at level 3 costs would be divided by 1.15)", valuePerLevel = 0.05f, maxLevel = 0, unlockNodeRequired = new List<int>() { 203 }, unlockLevelsRequired = new List<int>() { 3 } };
                break;
            // Tree 3 (Blue)---------------------------------
            case 300:
                // Root of tree 3 (blue). At eight percent per level, level 5 adds 0.4, so heroes
                // give 1.4 times their base charge bonus.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Heroic Artificing", desc = "Heroes provide an 8% greater bonus to charge speed per level", valuePerLevel = 0.08f, maxLevel = 0, unlockNodeRequired = new List<int>() { }, unlockLevelsRequired = new List<int>() { } };
                break;
            case 301:
                // Blue colour node, needing 300 at level 1. It is the only node beyond the root in
                // this short tree, and nodes 600 and 700 each need it at level 3.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Blue Bonnet", desc = "The blue charger charges blue-aligned artifacts 10% faster per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 300 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            // Tree 4 (Yellow)---------------------------------
            case 400:
                // Root of tree 4 (yellow) and the XP counterpart of 200: this one rewards
                // levelling up rather than charging, with the same 0.1 step.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Loads of XP Flavor", desc = "10% more Artifactory XP gained from leveling up artifacts and chargers per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { }, unlockLevelsRequired = new List<int>() { } };
                break;
            case 401:
                // Needs 400 at level 1 and branches the way 201 does, toward discovery node 4011
                // and colour node 402. At 0.1 per level, four levels cut the overcharge penalty by
                // 40%, per the description.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Beware High Interest Rates", desc = "Decreases the penalty for overcharging (continuing to charge while charge is full) an artifact by 10% per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 400 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 4011:
                // Second discovery node, shaped like 2011 (flat, value 1, max 1) but requiring 401
                // at level 3.
                fud = new FeatureUpgradeData()
                { modType = ModType.flat, name = "Art ick Fat", desc = "Discover a new artifact", valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 401 }, unlockLevelsRequired = new List<int>() { 3 } };
                break;
            case 402:
                // Yellow colour node. Besides leading to 403, it gates 700 and 800, each at level
                // 3.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Yellow Snow", desc = "The yellow charger charges yellow-aligned artifacts 10% faster per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 401 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 403:
                // Divisor node that needs 402 at level 2. At level 4 the charge a slot needs to
                // upgrade is divided by 1 + 4 × 0.05 = 1.2, so a 600-charge requirement becomes
                // 500.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Skinny Slots", desc = "The amount of charge that charging slots need to upgrade is divided by 1 + .05 per level", valuePerLevel = 0.05f, maxLevel = 0, unlockNodeRequired = new List<int>() { 402 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 413:
                // One of three siblings hanging off 403, together with 423 and 404. At 0.2 per
                // level it has the largest per-level step in the artifact tree; level 3 adds 60%
                // while a single charger runs.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "There Can Be Only One", desc = "Increase the charge rate when only one charger is enabled by 20% per level", valuePerLevel = 0.2f, maxLevel = 0, unlockNodeRequired = new List<int>() { 403 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 423:
                // Sibling of 413 for the multi-charger case, at only 0.01 per level, so ten levels
                // add 10%.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Doing the Splits", desc = "Increase the per charger charge rate when more than 1 charger is enabled at once by 1% per level", valuePerLevel = 0.01f, maxLevel = 0, unlockNodeRequired = new List<int>() { 403 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 404:
                // Second cost divisor with the same 0.05 step as 204, described as an extra
                // divisor on top of it. It gates 1200 and 1300 at level 3.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "The Cheapening Part II", desc = "Divide the costs to upgrade by an additional 1 + .05 per level", valuePerLevel = 0.05f, maxLevel = 0, unlockNodeRequired = new List<int>() { 403 }, unlockLevelsRequired = new List<int>() { 3 } };
                break;
            //Tree 5 (White)------------------------------
            case 500:
                // First of four cross-tree nodes. Its two prerequisites pair by index with two
                // level requirements, so 101 and 202 must both reach level 3.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "White as Snow", desc = "The white charger charges white-aligned artifacts 10% faster per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 101, 202 }, unlockLevelsRequired = new List<int>() { 3, 3 } };
                break;
            case 600:
                // Needs 202 and 301 at level 3 each; 600 in turn gates discovery node 1100.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Agent Orange", desc = "The orange charger charges orange-aligned artifacts 10% faster per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 202, 301 }, unlockLevelsRequired = new List<int>() { 3, 3 } };
                break;
            case 700:
                // Needs 301 and 402 at level 3 and leads on to 1200.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Back in Black", desc = "The black charger charges black-aligned artifacts 10% faster per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 301, 402 }, unlockLevelsRequired = new List<int>() { 3, 3 } };
                break;
            case 800:
                // Closes the ring of adjacent colour pairs (red and green, green and blue, blue
                // and yellow, red and yellow) by needing 101 and 402. It leads on to 1300.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Purple Rain", desc = "The purple charger charges purple-aligned artifacts 10% faster per level", valuePerLevel = 0.1f, maxLevel = 0, unlockNodeRequired = new List<int>() { 101, 402 }, unlockLevelsRequired = new List<int>() { 3, 3 } };
                break;
            case 1000:
                // Final row: each of 1000 to 1300 combines a cost divisor (204 or 404) with one
                // cross-tree node, all at level 3. At 0.02 per level, level 10 raises every charge
                // rate by 20%.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "Charge it All", desc = "Increase all charging rates by 2% per level", valuePerLevel = 0.02f, maxLevel = 0, unlockNodeRequired = new List<int>() { 204, 500 }, unlockLevelsRequired = new List<int>() { 3, 3 } };
                break;
            case 1100:
                // Third flat discovery node (value 1, max 1), reachable only through 204 and 600.
                fud = new FeatureUpgradeData()
                { modType = ModType.flat, name = "Where Did it Come From?", desc = "Discover a new artifact", valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 204, 600 }, unlockLevelsRequired = new List<int>() { 3, 3 } };
                break;
            case 1200:
                // Smallest step in the artifact tree at 0.005 per level, so 20 levels make +10%
                // artifact power.
                fud = new FeatureUpgradeData()
                { modType = ModType.mult, name = "I Can Has the Power!", desc = "Increase the power of all artifacts by 0.5% per level", valuePerLevel = 0.005f, maxLevel = 0, unlockNodeRequired = new List<int>() { 404, 700 }, unlockLevelsRequired = new List<int>() { 3, 3 } };
                break;
            case 1300:
                // Fourth discovery node, mirroring 1100 but reached through 404 and 800.
                fud = new FeatureUpgradeData()
                { modType = ModType.flat, name = "Where Did it Go?", desc = "Discover a new artifact", valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 404, 800 }, unlockLevelsRequired = new List<int>() { 3, 3 } };
                break;
        }
        // Stamped after the switch rather than in each case, so every artifact result carries the
        // artifacts feature, including the fallback for an unknown id. Without this line the field
        // would keep its enum default.
        fud.feature = Feature.artifacts;
        // The id likewise comes from the argument, which is why no artifact initializer sets it;
        // the caller's id is returned even when no case matched.
        fud.id = id;
        return fud;
    }

    /// <summary>
    /// Builds a blacksmith-tree node. Unlike the other builders, each case returns straight from
    /// the switch with feature and id set inline, and an unknown id falls through to null.
    /// Prerequisite order does not follow id order: 600 needs 400, 500 needs 600, and 700 and 701
    /// need 500.
    /// </summary>
    private static FeatureUpgradeData GetBlacksmithFeatureUpgData(int id)
    {
        // No default record is prepared before this switch, so a case that matched must return its
        // own object.
        switch (id)
        {
            // Tree 1 (Red)---------------------------------
            case 100:
                // Root of the blacksmith tree and prerequisite for 101, 102 and 200. Cases 100
                // through 402 write the id as a literal that has to match the case label; later
                // cases copy the argument instead.
                return new FeatureUpgradeData()
                {
                    id = 100,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.xpFeature,
                    modType = ModType.mult,
                    name = "Experienced Smithing",
                    desc = "10% more XP gain per level for all blacksmithing activities",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { },
                    unlockLevelsRequired = new List<int> { }
                };
            case 101:
                // Needs 100 at level 1. Levels stack at 0.1, so level 5 gives 1.5 times the
                // salvage resources.
                return new FeatureUpgradeData()
                {
                    id = 101,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.allBlacksmithResources,
                    modType = ModType.mult,
                    name = "More Junk, Please",
                    desc = "10% more resources gained when salvaging equipment per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 100 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 102:
                // Sibling of 101 under 100, with the same 0.1 step. Its text describes a better
                // chance of higher-tier mats rather than a fixed multiplier.
                return new FeatureUpgradeData()
                {
                    id = 102,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.salvageTierBoost,
                    modType = ModType.mult,
                    name = "Batter Junk, Please",
                    desc = "Each level provides a better chance that each time a salvage mat is awarded, it will be +1, +2, or +3 tiers higher",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 100 },
                    unlockLevelsRequired = new List<int> { 1 }
                };

            // Tree 2 (Green)---------------------------------
            case 200:
                // Feature unlock: flat, value 1, capped at 1. It leads to 201, 202 and 300, so
                // rerolling is the gateway to the rest of this tree.
                return new FeatureUpgradeData()
                {
                    id = 200,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    name = "I'm Rerolling",
                    desc = "Unlock the ability for the Blacksmith to reroll equipment.  Rerolling changes the stats on an item randomly, as if it was just dropped.",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 100 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 201:
                // Uses percent display. Per its text, the levels divide the fail chance: four
                // levels give 1 + 4 × 0.25 = 2, so a 100% chance of paying becomes 50%. That is a
                // 50% free reroll, not the 100% a plain 25% per level would suggest.
                return new FeatureUpgradeData()
                {
                    id = 201,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.freeRerollChance,
                    modType = ModType.mult,
                    displayType = UpgradeDisplayType.percent,
                    name = "Free Rolling",
                    desc = "Gives a 25% chance per level that a reroll will be free (actually divides the fail chance by an additional .25, which means 4 levels in this results in a 50% chance of a free roll)",
                    valuePerLevel = 0.25f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 200 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 202:
                // Divides the spread between the floor and ceiling of a reroll. Level 5 gives 1 +
                // 0.5 = 1.5, so a spread of 30 shrinks to 20, which raises average results.
                return new FeatureUpgradeData()
                {
                    id = 202,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.rerollQuality,
                    modType = ModType.mult,
                    displayType = UpgradeDisplayType.percent,
                    name = "Rerolling, But Better",
                    desc = "Divides the difference between the floor and ceiling roll on rerolls by 1 +.1 per level, resulting in higher average values on rerolls",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 200 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            // Tree 3 (Blue)---------------------------------
            case 300:
                // Needs 200 at level 1. Its own children (301, 302 and 400) each want it at level
                // 2.
                return new FeatureUpgradeData()
                {
                    id = 300,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.discoveryProgress,
                    modType = ModType.mult,
                    displayType = UpgradeDisplayType.percent,
                    name = "The Discovery Channel",
                    desc = "Increases the discovery progress awarded by 10% for salvaging, rerolling, and enhancing.  Discovery progress is what unlocks being able to craft a thing.",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 200 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 301:
                // Flat one-level unlock with an explicit flat display, needing 300 at level 2.
                return new FeatureUpgradeData()
                {
                    id = 301,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    displayType = UpgradeDisplayType.flat,
                    name = "Timmy Fell Into a Well",
                    desc = "Unlock the expedition type \"Investigate Inactive Well\" that can offer salvage resources as a reward",
                    valuePerLevel = 1f,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 300 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
            case 302:
                // One of the few capped stacking nodes: 2 slots per level up to 20 levels, so at
                // most 40 extra equipment slots.
                return new FeatureUpgradeData()
                {
                    id = 302,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.equipmentSlot,
                    modType = ModType.flat,
                    displayType = UpgradeDisplayType.flat,
                    name = "Need More Space for More Junk",
                    desc = "Increase the maximum amount of equipment you can hold at a time by 2 per level",
                    valuePerLevel = 2f,
                    maxLevel = 20,
                    unlockNodeRequired = new List<int> { 300 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
            // Tree 4 (Yellow)---------------------------------
            case 400:
                // Second feature unlock, reached from 300 at level 2. It is the parent of 401, 402
                // and 600.
                return new FeatureUpgradeData()
                {
                    id = 400,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    name = "Enhance This",
                    desc = "Unlock the ability for the Blacksmith to enhance equipment.  Enhancing can improve level, rarity, and properties, or even add/remove properties.",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 300 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
            case 401:
                // Divisor node: level 4 divides the enhance cost by 1.2, so a cost of 1200 becomes
                // 1000.
                return new FeatureUpgradeData()
                {
                    id = 401,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.enhanceCost,
                    modType = ModType.mult,
                    name = "If You Can't Enhance it Well, Enhance it Cheaply",
                    desc = "Divide the cost for enhancing by 1 + 0.05 per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 400 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 402:
                // Small 0.02 step, so ten levels add 20%. Its text excludes rarity and add/remove
                // property from the gain.
                return new FeatureUpgradeData()
                {
                    id = 402,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.enhanceQuality,
                    modType = ModType.mult,
                    name = "Quality Work Done Dirt Expensive",
                    desc = "Increase enhancing gains 2% per level (does not apply to rarity or add/remove property)",
                    valuePerLevel = 0.02f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 400 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            //Tree 5 (White)------------------------------
            case 500:
                // From this case on, the initializer copies the argument into id. Despite its
                // lower number, this node requires 600, not the reverse.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.workerEffectiveness,
                    modType = ModType.mult,
                    name = "Work It, Work It Real Good",
                    desc = "Increase the effectiveness of workers assigned to the Blacksmithery by 8% per level",
                    valuePerLevel = 0.08f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 600 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 600:
                // Crafting unlock, needing 400 at level 1; its single child is 500.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    name = "Craft Mac & Cheese",
                    desc = "Unlock equipment crafting.  Crafting recipes must be unlocked.  Several will be unlocked right away.",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 400 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 700:
                // Needs 500 at level 1 and is the parent of 800.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.craftingSpeed,
                    modType = ModType.mult,
                    name = "Hot Yoga",
                    desc = "Increase the speed in which equipment is crafted by 5% per level.",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 500 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 701:
                // First of three identical +1 queue unlocks (701, 901, 1001). Each is flat with
                // max 1, so together they add three queues. This one needs 500 at level 5.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    name = "Bar-B-Queue",
                    desc = "Increase the number of available blacksmith queues by 1",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 500 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            case 800:
                // Uses the same upgradeType as 802. It needs 700 at level 3 and is the parent of
                // 802, 900 and 901.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.craftRarity,
                    modType = ModType.mult,
                    name = "Rarely Worth It",
                    desc = "Increase the chances for crafted equipment to be a higher rarity by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 700 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
            case 802:
                // Value 1 with max 1, like the unlock nodes, but typed craftRarity with a mult
                // mod. It needs 800 at level 5.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.craftRarity,
                    modType = ModType.mult,
                    name = "Proper Property Experimentation",
                    desc = "Unlock the \"Property Experiementation\" setting, which allows you adjust whether you get more native or more random properties on crafted equipment",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 800 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            case 803:
                // Sets no upgradeType, so it keeps the enum default. It needs 802 at level 1, and
                // at 0.05 per level, level 4 adds 20% to the property-roll chance.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    modType = ModType.mult,
                    name = "Proper Property Experimentation",
                    desc = "Increase the chance that 1 or more properties will roll on crafted equipment by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 802 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 900:
                // Also leaves upgradeType at its default. At 0.02 per level, level 10 divides
                // every blacksmith cost by 1.2. It gates 903 and 1000 at level 3.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    modType = ModType.mult,
                    name = "Cheap Cheapness",
                    desc = "Divide the cost all blacksmith functions by 1 + .02 per level",
                    valuePerLevel = 0.02f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 800 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
            case 901:
                // Second +1 queue unlock, from 800 at level 5, and the parent of 902.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    name = "Curly Queue",
                    desc = "Increase the number of available blacksmith queues by 1",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 800 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
            case 902:
                // Capped at 2 levels of 0.5, so the two levels together reach 1.0, the full
                // penalty by the description's 50% per level.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.mult,
                    name = "Cancel It, Just a Little Bit",
                    desc = "Decrease the refund penalty for canceling queued blacksmith actions by 50% per level",
                    valuePerLevel = 0.5f,
                    maxLevel = 2,
                    unlockNodeRequired = new List<int> { 901 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 903:
                // Divisor on crafting cost: level 2 gives 1.1 and level 6 gives 1.3.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.craftCost,
                    modType = ModType.mult,
                    name = "Cheaply Crafting Cheap Crap",
                    desc = "Divide the cost of crafting by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 900 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
            case 1000:
                // Fusion unlock (flat, max 1) from 900 at level 3, and the parent of 1001 and
                // 1100.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    name = "Let Two Become One",
                    desc = "Unlock the ability for the Blacksmith to fuse equipment.  Fusion takes two pieces of equipment and combines them into a single new piece.",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 900 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
            case 1001:
                // Third +1 queue unlock, needing only 1000 at level 1.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.flat,
                    name = "Queue Queue",
                    desc = "Increase the number of available blacksmith queues by 1",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 1000 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 1100:
                // Needs 1000 at level 1. Five levels make fusion 1.5 times as fast. It is the
                // parent of 1101 and 1200.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.fusionSpeed,
                    modType = ModType.mult,
                    name = "Faster Smasher",
                    desc = "Increase the speed in which equipment is fused by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 1000 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
            case 1101:
                // Divisor on fusion cost: level 4 divides it by 1.2.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.fusionCost,
                    modType = ModType.mult,
                    name = "Frugal Fusing",
                    desc = "Divide the cost of fusion by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 1100 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
            case 1200:
                // Last blacksmith node, needing 1100 at level 5. Together with 701, 802 and 901 it
                // is one of the four level-5 links in this tree.
                return new FeatureUpgradeData()
                {
                    id = id,
                    feature = Feature.blacksmith,
                    upgradeType = GlobalModTypes.fusionQuality,
                    modType = ModType.mult,
                    name = "Smoother Smasher",
                    desc = "Increase the quality of fusion results by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 1100 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
        }
        // Reached only when no case returned, so an unknown blacksmith id gives null, where the
        // other builders give a defaulted record.
        return null;
    }

    /// <summary>
    /// Builds a fortress-tree node, with the same shape as the artifact builder: a default record,
    /// a switch that replaces it, then feature and id stamped afterwards. Node 100 roots two chains
    /// (1001 to 1003 and 101 to 105), and 200 and 300 are further roots. The chains 400 to 407 and
    /// 500 to 507 both hang off 302 and meet again at 600.
    /// </summary>
    private static FeatureUpgradeData GetFortressFeatureUpgradeData(int id)
    {
        // Fallback for an unknown id, returned with feature and id set but with null name and
        // desc.
        FeatureUpgradeData fud = new FeatureUpgradeData();
        switch (id)
        {
            // Four-digit ids in this switch are branches named after their parent, such as 1001
            // under 100 and 2021 under 202, so case order does not follow tree order.
            case 100:
                // Root with no prerequisites. It gates both 1001 (at level 5) and 101 (at level
                // 1).
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.xpFeature,
                    modType = ModType.mult,
                    name = "Home Sour Home",
                    desc = "10% more Fortress XP gain per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { },
                    unlockLevelsRequired = new List<int> { }
                };
                break;
            case 1001:
                // Start of the 1001 to 1003 chain off 100. This entry sets no upgradeType, so it
                // keeps the enum default. Level 5 adds 40%.
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "Heroic Building & Gathering",
                    desc = "Increase the bonus provided by heroes who are building or gathering by 8% per level",
                    valuePerLevel = 0.08f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 100 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
                break;
            case 1002:
                // Divisor with one-decimal display, matching the 0.1 step. Level 3 shows 1.3,
                // dividing a hire cost of 130 down to 100.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.heroHireCost,
                    displayType = UpgradeDisplayType.flatDecimal1,
                    modType = ModType.mult,
                    name = "Cheaper Usually Means Worse",
                    desc = "Divide the cost to hire new heroes by 1 + .1 per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 1001 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
                break;
            case 1003:
                // End of the branch, needing 1002 at level 3.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.heroRarity,
                    modType = ModType.mult,
                    name = "Rare Heroes Are Rarely Good",
                    desc = "Increase the chances of higher rarity heroes showing up in the tavern by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 1002 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            //Tree 2 (Red)---------------------------------
            case 101:
                // Start of the building-cost chain 101 to 105. These entries share buildEfficiency
                // and a two-decimal display, and differ only by id and by the kind of construction
                // their text names. Level 2 gives 1.10.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildEfficiency,
                    displayType = UpgradeDisplayType.flatDecimal2,
                    modType = ModType.mult,
                    name = "That New Building Smell",
                    desc = "Divide the resources required for new building construction by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 100 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
                break;

            case 102:
                // Needs 101 at level 2. Per its text, the 0.02 step applies to workers everywhere,
                // not only in the fortress. It is the parent of both 1021 and 103.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.workerEffectiveness,
                    modType = ModType.mult,
                    name = "Work Harder Not Smarter",
                    desc = "Increase the effectiveness of workers in all tasks - not just in the fortress - by 2% per level",
                    valuePerLevel = 0.02f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 101 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 1021:
                // Side branch off 102. At 0.2 per level, level 5 doubles each resource cap (1 +
                // 1.0).
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.resourceCap,
                    modType = ModType.mult,
                    name = "Hoard Harder",
                    desc = "Increase the maximum amount of each resource you can hold by 20% per level",
                    valuePerLevel = 0.2f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 102 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
                break;
            case 103:
                // Continues the buildEfficiency chain from 102 at level 1, for renovations.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildEfficiency,
                    displayType = UpgradeDisplayType.flatDecimal2,
                    modType = ModType.mult,
                    name = "Property Ex-Roommates",
                    desc = "Divide the resources required for building renovations by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 102 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
                break;
            case 104:
                // Needs 103 at level 3; this link covers building upgrades.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildEfficiency,
                    displayType = UpgradeDisplayType.flatDecimal2,
                    modType = ModType.mult,
                    name = "Property Step-Cousins",
                    desc = "Divide the resources required for building upgrades by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 103 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            case 105:
                // Top of the chain, needing 104 at level 5. Its text covers all construction
                // rather than one kind.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildEfficiency,
                    displayType = UpgradeDisplayType.flatDecimal2,
                    modType = ModType.mult,
                    name = "Property Pen Pals",
                    desc = "Divide the resources required for all building construction by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 104 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
                break;
            //Tree 3 (Green)---------------------------------
            case 200:
                // Root of tree 3 and one of the few flat stacking nodes: 25 building space per
                // level with no cap set, so level 4 adds 100.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildingSpace,
                    displayType = UpgradeDisplayType.flat,
                    modType = ModType.flat,
                    name = "Outspaceous!",
                    desc = "25 more building space per level",
                    valuePerLevel = 25f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { },
                    unlockLevelsRequired = new List<int> { }
                };
                break;
            case 2001:
                // Start of the branch 2001 to 2003 off 200, which it needs at level 3.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.mathFragments,
                    modType = ModType.mult,
                    name = "Get a Tutor",
                    desc = "Increase the amount of math fragments you find while adventuring by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 200 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            case 2002:
                // Middle of the math-fragment branch, needing 2001 at level 1.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.secretMapDiscoveryChance,
                    modType = ModType.mult,
                    name = "Where's Mapdo?",
                    desc = "Increase the chance of unlocking new secret maps by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 2001 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
                break;
            case 2003:
                // Divisor shown with one decimal. Level 5 gives 1 + 5 × 0.2 = 2.0, halving the
                // fragments needed to breach a portal.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.infPortalEntryCost,
                    displayType = UpgradeDisplayType.flatDecimal1,
                    modType = ModType.mult,
                    name = "Cheapening Infinity",
                    desc = "Divide the amount of math fragments required to breach infinity portals by 1 + .2 per level",
                    valuePerLevel = 0.2f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 2002 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 201:
                // Start of the build-speed chain 201 to 205, from 200 at level 1. Nodes 201, 203,
                // 204 and 205 share buildSpeed and differ only in which construction their text
                // names.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildSpeed,
                    modType = ModType.mult,
                    name = "Hasty Hammers",
                    desc = "Increase the speed of new building construction by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 200 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
                break;
            case 202:
                // Divisor with two-decimal display: level 4 gives 1.20, so a wait of 60 drops to
                // 50.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.workerGainTime,
                    displayType = UpgradeDisplayType.flatDecimal2,
                    modType = ModType.mult,
                    name = "Lure Them In",
                    desc = "Divide the time it takes workers to show up by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 201 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 2021:
                // Flat stacking node adding 5 worker capacity per level, needing 202 at level 5.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.workerMax,
                    displayType = UpgradeDisplayType.flat,
                    modType = ModType.flat,
                    name = "Pack Them In Like Sardines",
                    desc = "Increase the maximum number of workers you can house by 5 per level",
                    valuePerLevel = 5f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 202 },
                    unlockLevelsRequired = new List<int> { 5 }
                };
                break;
            case 203:
                // Continues the speed chain from 202 at level 1.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildSpeed,
                    modType = ModType.mult,
                    name = "Swift Screwdrivers",
                    desc = "Increase the speed of building renovation construction by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 202 },
                    unlockLevelsRequired = new List<int> { 1 }
                };
                break;
            case 204:
                // Needs 203 at level 3.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildSpeed,
                    modType = ModType.mult,
                    name = "Speedy Saws",
                    desc = "Increase the speed of building upgrade construction by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 203 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            case 205:
                // End of the speed chain, needing 204 at level 3.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.buildSpeed,
                    modType = ModType.mult,
                    name = "Chisel Celerity",
                    desc = "Increase the speed of all building construction by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 204 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            //Tree 4 (Blue)---------------------------------
            case 300:
                // Root of tree 4, with no prerequisites.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.foremanLearnSpeed,
                    modType = ModType.mult,
                    name = "Gittin Smurter",
                    desc = "Increase Foreman training speed by 10% per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { },
                    unlockLevelsRequired = new List<int> { }
                };
                break;
            case 301:
                // Divisor on the concurrent-build penalty: level 3 divides it by 1.3.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.concurrentBuildMult,
                    modType = ModType.mult,
                    name = "Doing All the Things",
                    desc = "Divide the construction speed penalty from concurrent build efforts by 1 + .1 per level",
                    valuePerLevel = 0.1f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 300 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 302:
                // Capped at 10 levels of 0.04. Tracing its text, the default 50% penalty minus 10
                // × 4% leaves 10%, so the cap keeps the penalty at or above 10%. It is the parent
                // of both 400 and 500.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.mult,
                    displayType = UpgradeDisplayType.percent,
                    name = "Don't Mind the Construction",
                    desc = "Decrease the construction production penalty for resource producing buildings by 4% per level.  By default, the penalty is 50%, so 10 levels lowers the penalty to 10%.",
                    valuePerLevel = 0.04f,
                    maxLevel = 10,
                    unlockNodeRequired = new List<int> { 301 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            //Tree 5 (White)
            case 400:
                // Start of the chain 400 to 407, reached from 302. Every link needs the previous
                // one at level 2, and each node covers one resource group at 5% per level.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.allMullets,
                    modType = ModType.mult,
                    name = "Mullet Madness",
                    desc = "Increase the production speed of all mullets by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 302 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 401:
                // Same shape as 400, one link further along, needing 400 at level 2.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.allWood,
                    modType = ModType.mult,
                    name = "Wooden World",
                    desc = "Increase the production speed of all wood by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 400 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 402:
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.allOre,
                    modType = ModType.mult,
                    name = "Ore Orator",
                    desc = "Increase the production speed of all ore by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 401 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 403:
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.allGems,
                    modType = ModType.mult,
                    name = "Great Gemsby",
                    desc = "Increase the production speed of all gems by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 402 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 404:
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.allRunestones,
                    modType = ModType.mult,
                    name = "Regal Runestones",
                    desc = "Increase the production speed of all runestones by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 403 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 405:
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.allPrints,
                    modType = ModType.mult,
                    name = "Pristine Prints",
                    desc = "Increase the production speed of all prints by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 404 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 406:
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.allOoze,
                    modType = ModType.mult,
                    name = "Oozin' for a Bruisin'",
                    desc = "Increase the production speed of all ooze by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 405 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 407:
                // Last link of the resource chain. Together with 507, it gates 600 at level 5.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.allTurds,
                    modType = ModType.mult,
                    name = "Turdifornication",
                    desc = "Increase the production speed of all turds by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 406 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            //Tree 6 (Yellow)
            case 500:
                // Start of the production-slot chain 500 to 507, reached from 302 at level 2. None
                // of these entries sets upgradeType, so they keep the enum default, and only the
                // text says which slot each one targets.
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "Production #1",
                    desc = "Increase the production speed of the 1st production slot of all production buildings by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 302 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 501:
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "Brewing a Big #2",
                    desc = "Increase the production speed of the 2nd production slot of all production buildings by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 500 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 502:
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "#3 Hee Hee",
                    desc = "Increase the production speed of the 3rd production slot of all production buildings by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 501 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 503:
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "#4 Gets More",
                    desc = "Increase the production speed of the 4th production slot of all production buildings by 5% per level",
                    valuePerLevel = 0.05f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 502 },
                    unlockLevelsRequired = new List<int> { 2 }
                };
                break;
            case 504:
                // Needs 503 at level 3; from here on, each link requires level 3. Per its text, it
                // applies only when every slot of a building, at least 4, makes the same resource.
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "Auspicious Alignment",
                    desc = "Increase the production speed of all resources produced by a building by 2% per level if all of its production slots (min 4) are set to the same resource",
                    valuePerLevel = 0.02f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 503 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            case 505:
                // From here, the slot nodes cover two slots each at a lower 0.03 step.
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "Johnny 5 is Alive... But 6 Might Be Dead",
                    desc = "Increase the production speed of the 5th and 6th production slots of all production buildings by 3% per level",
                    valuePerLevel = 0.03f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 504 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            case 506:
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "7, 8, Better Stay Up Late",
                    desc = "Increase the production speed of the 7th and 8th production slots of all production buildings by 3% per level",
                    valuePerLevel = 0.03f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 505 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            case 507:
                // End of the slot chain. Together with 407, it gates 600 at level 5.
                fud = new FeatureUpgradeData()
                {
                    modType = ModType.mult,
                    name = "9, 10, Freddy's Killed Again",
                    desc = "Increase the production speed of the 9th and 10th production slots of all production buildings by 3% per level",
                    valuePerLevel = 0.03f,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int> { 506 },
                    unlockLevelsRequired = new List<int> { 3 }
                };
                break;
            //Row 5
            case 600:
                // Joins both chains: 407 and 507 must each reach level 5. It has value 1 with max
                // 1, like other unlocks, though its mod is mult.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.unlock,
                    modType = ModType.mult,
                    name = "TBD Building Unlock",
                    desc = "TBD Building Unlock",
                    valuePerLevel = 1,
                    maxLevel = 1,
                    unlockNodeRequired = new List<int> { 407, 507 },
                    unlockLevelsRequired = new List<int> { 5, 5 }
                };
                break;
        }
        // Stamped after the switch for every fortress result, including the fallback.
        fud.feature = Feature.fortress;
        fud.id = id;
        return fud;
    }

    /// <summary>
    /// Builds a relic-tree node with the same default-then-stamp shape. Most entries omit modType
    /// and maxLevel, so they are mult nodes with maxLevel 0; discovery and pedestal unlocks set
    /// flat and 1. Filler entries typed none with value 0 sit in the chains between other nodes,
    /// and their own text says they only take up space and points.
    /// </summary>
    private static FeatureUpgradeData GetRelicFeatureUpgradeData(int id)
    {
        // Fallback for an unknown relic id, returned stamped rather than null.
        FeatureUpgradeData fud = new FeatureUpgradeData();
        // Tree 1 uses 100 to 121, tree 2 uses 200 to 213 and tree 3 uses 300 to 313. Within each
        // tree, the tens digit separates branches from the same parent: 110 and 120 from 103, 202
        // and 210 from 201, 302 and 310 from 301.
        switch (id)
        {
            //Tree 1 (Red)---------------------------------
            case 100:
                // Root of tree 1. It leaves modType, displayType and maxLevel at their defaults:
                // mult, xMultiplier and 0.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.xpFeature,
                    name = "Relics Gonna Relic",
                    desc = "Increase Relic feature XP gain by 1 + .1x per level",
                    valuePerLevel = 0.1f,
                    unlockNodeRequired = new List<int>() { },
                    unlockLevelsRequired = new List<int>() { }
                };
                break;
            case 101:
                // Divisor with two-decimal display: level 6 divides a 60-second trigger by 1.30,
                // to about 46 seconds.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.relicTriggerTime, name = "Trigger it, Just a Little Bit", desc = "Divide Relic Trigger timers by 1 + .05 per level", valuePerLevel = 0.05f, displayType = UpgradeDisplayType.flatDecimal2, unlockNodeRequired = new List<int>() { 100 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 102:
                // First filler node, with value 0 and type none and no maxLevel set. It needs 101
                // at level 2.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.none, name = "Nope, Nopes, Nopers", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, unlockNodeRequired = new List<int>() { 101 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 103:
                // Unlock node (flat, 1, max 1) needing 102 at level 3, so the filler must be
                // bought to level 3 to reach it. It branches into two filler chains, 110 and 120.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.unlock, name = "Pretty Pedestals", desc = "Unlock another Active Relic Pedestal", modType = ModType.flat, valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 102 }, unlockLevelsRequired = new List<int>() { 3 } };
                break;
            case 110:
                // Filler capped at 3 levels. Node 111 needs it at exactly that cap, so it must be
                // maxed.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.none, name = "Get Up and Nope", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, maxLevel = 3, unlockNodeRequired = new List<int>() { 103 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 111:
                // Discovery unlock at the end of the 110 branch.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.unlock, name = "The Relic Abides", desc = "Discover a new relic", modType = ModType.flat, valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 110 }, unlockLevelsRequired = new List<int>() { 3 } };
                break;
            case 120:
                // Twin of 110 on the other branch from 103, also capped at 3 and required at 3.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.none, name = "Eeny Meenie Miney Nope", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, maxLevel = 3, unlockNodeRequired = new List<int>() { 103 }, unlockLevelsRequired = new List<int>() { 1 } };
                break;
            case 121:
                // Discovery unlock at the end of the 120 branch.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.unlock, name = "Reliciostro", desc = "Discover a new relic", modType = ModType.flat, valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 120 }, unlockLevelsRequired = new List<int>() { 3 } };
                break;
            //Tree 2 (Green)---------------------------------
            case 200:
                // Root of tree 2, with a two-decimal divisor display: level 2 gives 1.10.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.relicActivateCooldown,
                    name = "Activation Nation",
                    desc = "Divide Relic activatation cooldown timers by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    displayType = UpgradeDisplayType.flatDecimal2,
                    unlockNodeRequired = new List<int>() { },
                    unlockLevelsRequired = new List<int>() { }
                };
                break;
            case 201:
                // Needs 200 at level 2 and splits into two branches: 202 toward a discovery, and
                // 210 toward the drawback and production nodes.
                fud = new FeatureUpgradeData()
                { upgradeType = GlobalModTypes.workerEffectiveness, name = "Hardly Working", desc = "Increases the effect workers have in the Reliquary by 1 + .05x per level", valuePerLevel = 0.05f, unlockNodeRequired = new List<int>() { 200 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 202:
                // Filler capped at 2, and 203 needs it at 2, so it must be maxed.
                fud = new FeatureUpgradeData()
                { upgradeType = GlobalModTypes.none, name = "Nah, Nah, Nah, Nah, Nope", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, maxLevel = 2, unlockNodeRequired = new List<int>() { 201 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 203:
                // Discovery unlock ending the 202 branch.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.unlock, name = "Fetch Me That Relic, Son", desc = "Discover a new relic", modType = ModType.flat, valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 202 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 210:
                // Filler with no cap, leading to 211.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.none, name = "Live Nope and Nope Hard", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, unlockNodeRequired = new List<int>() { 201 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 211:
                // Divisor on drawbacks: level 4 gives 1.20, so a 12% drawback becomes 10%.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.relicDrawbackReduce, displayType = UpgradeDisplayType.flatDecimal2, name = "Drawback Drawbacks", desc = "Divide relic drawbacks by 1 + .05 per level", valuePerLevel = 0.05f, maxLevel = 0, unlockNodeRequired = new List<int>() { 210 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 212:
                // Filler between 211 and 213.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.none, name = "Give it Your Best Nope", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, unlockNodeRequired = new List<int>() { 211 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 213:
                // At 0.05 per level, level 10 doubles production when read as 1 + value.
                fud = new FeatureUpgradeData()
                { upgradeType = GlobalModTypes.relicProduction, name = "Boosting Shareholder Value", desc = "Increase relic prodution by 1 + .05x per level", valuePerLevel = 0.05f, maxLevel = 0, unlockNodeRequired = new List<int>() { 212 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            //Tree 3 (Blue)---------------------------------
            case 300:
                // Root of tree 3, with a two-decimal divisor display and an explicit maxLevel of
                // 0.
                fud = new FeatureUpgradeData()
                {
                    upgradeType = GlobalModTypes.relicEquipCooldown,
                    name = "Equip it, Equip it Real Good!",
                    desc = "Divide Relic equip cooldown timers by 1 + .05 per level",
                    valuePerLevel = 0.05f,
                    displayType = UpgradeDisplayType.flatDecimal2,
                    maxLevel = 0,
                    unlockNodeRequired = new List<int>() { },
                    unlockLevelsRequired = new List<int>() { }
                };
                break;
            case 301:
                // Needs 300 at level 2. Like 201, it splits into a discovery branch (302, 303) and
                // a stat branch (310 to 313).
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.heroRelicActyBoost, name = "Righteous Relicking", desc = "Increases the effect heroes have when their activity is relicking by 1 + .05x per level", valuePerLevel = 0.05f, unlockNodeRequired = new List<int>() { 300 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 302:
                // Filler capped at 2; 303 needs it at that cap.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.none, name = "Nope to the Nope Power", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, maxLevel = 2, unlockNodeRequired = new List<int>() { 301 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 303:
                // Discovery unlock ending the 302 branch.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.unlock, name = "Look Mom, A Relic!", desc = "Discover a new relic", modType = ModType.flat, valuePerLevel = 1f, maxLevel = 1, unlockNodeRequired = new List<int>() { 302 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 310:
                // Filler with no cap, leading to 311.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.none, name = "LOL Nope", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, unlockNodeRequired = new List<int>() { 301 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 311:
                // At 0.05 per level, level 3 gives 1.15 times the charge.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.relicCharge, name = "Charge Around the Block", desc = "Increase the charge relics receive by 1 + .05x per level", valuePerLevel = 0.05f, maxLevel = 0, unlockNodeRequired = new List<int>() { 310 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 312:
                // Filler between 311 and 313.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.none, name = "The Sound of Nope", desc = "This does a whole bunch of nope.  Just here to take up space (and upgrade points)", valuePerLevel = 0f, unlockNodeRequired = new List<int>() { 311 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
            case 313:
                // Last relic node and the smallest step in this tree at 0.02: level 5 gives 1.10
                // times the relic bonuses.
                fud = new FeatureUpgradeData() { upgradeType = GlobalModTypes.relicPower, name = "By the Power of Relicskull!", desc = "Increase relic bonuses by 1 + .02x per level", valuePerLevel = 0.02f, maxLevel = 0, unlockNodeRequired = new List<int>() { 312 }, unlockLevelsRequired = new List<int>() { 2 } };
                break;
        }
        // Feature and id are stamped for every relic result, including the fallback.
        fud.feature = Feature.relics;
        fud.id = id;
        return fud;
    }

}
