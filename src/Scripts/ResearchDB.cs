/*
 * Builds the catalogue of lab research projects. GetResearchData maps a numeric id to a new
 * ResearchData, using one of two helpers. Bonus makes a project that raises one global modifier
 * each level and builds its bonus text from the step size. Unlock makes a project whose level
 * counts extra slots or features, and reuses its description as the bonus text. Both helpers pass
 * through Make, which fills the defaults they share. The three list methods return id sets: all
 * projects, the ones open at the start, and the ones granted by expeditions; each id they return
 * has a case in the switch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no fields, and each GetResearchData call builds a new ResearchData and reloads its icon,
/// so a caller can change the result without affecting later lookups.
/// </summary>
public static class ResearchDB
{
    public static ResearchData GetResearchData(int id)
    {
        // Ids are sparse, so a missing id such as 14, 15 or 17 falls through to the default
        // branch.
        switch (id)
        {
            //starting projects
            case 1: return Bonus(id, "Speed Reading", "Teach the lab rats to skim.  Everything gets researched faster.", GlobalModTypes.researchSpeed, .05, 20, 2000);
            case 2: return Bonus(id, "Efficient Experiments", "Fewer explosions means more research per drop of slurry.", GlobalModTypes.researchEfficiency, .05, 20, 2500);
            case 3: return Bonus(id, "Mullet Mechanics", "The science of growing better mullets.", GlobalModTypes.mullets, .05, 25, 3000);
            case 4: return Bonus(id, "Lumberjack Logic", "Trees fall faster when you understand them.", GlobalModTypes.wood, .05, 25, 3000);
            case 5: return Bonus(id, "Hero Studies", "Observing heroes teaches them to learn from their mistakes.", GlobalModTypes.xpHero, .03, 20, 4000);
            //skill upgrades (unlocked by 104)
            case 11: return Bonus(id, "Skillful Skills", "Skills hit harder once you study how they work.", GlobalModTypes.damageSkill, .05, 10, 8000);
            case 12: return Bonus(id, "Cooldown Calculus", "Skills come back sooner.", GlobalModTypes.skillCooldown, .03, 10, 8000);
            case 13: return Bonus(id, "Skill Schooling", "Skills level up faster.", GlobalModTypes.xpSkill, .05, 10, 8000);
            //inventory slots
            case 16: return Unlock(id, "Accessory Pockets", "Room for another accessory on each hero.", 2, 15000);
            case 18: return Unlock(id, "Weapon Racks", "Room for another weapon on each hero.", 2, 15000);
            case 19: return Unlock(id, "Armor Stands", "Room for another piece of armor on each hero.", 2, 15000);
            case 20: return Unlock(id, "Junk Drawers", "Room for another misc item on each hero.", 2, 15000);
            case 26: return Unlock(id, "Loadout Lockers", "Save another skill loadout.", 3, 12000);
            case 27: return Unlock(id, "Engineering", "Unlocks the engineering talents for brawlers.", 1, 20000);
            case 28: return Unlock(id, "Expedition Scouting", "One more expedition to choose from.", 5, 10000);
            case 29: return Unlock(id, "Forge Clusters", "One more blacksmith queue.", 3, 15000);
            case 33: return Bonus(id, "Divine Studies", "Blessings grow stronger.", GlobalModTypes.blessingPower, .05, 10, 10000);
            case 38: return Bonus(id, "Forge Hammer Grade 3", "Better hammers craft faster.", GlobalModTypes.craftingSpeed, .05, 10, 12000);
            case 40: return Bonus(id, "Forge Anvil Grade 4", "Better anvils make for better enhancements.", GlobalModTypes.enhanceQuality, .04, 10, 20000);
            case 41: return Bonus(id, "Refiner Grade 2", "Salvage gives more resources.", GlobalModTypes.allBlacksmithResources, .05, 10, 12000);
            case 42: return Bonus(id, "Refiner Grade 3", "Salvage gives even more resources.", GlobalModTypes.allBlacksmithResources, .05, 10, 20000);
            // Passing ModType.flat makes the step an added amount rather than a fraction, so this
            // project shows as +5 per milestone instead of a percentage, for up to 10 levels.
            case 44: return Bonus(id, "Mass Production", "Stack the buildings closer together.", GlobalModTypes.buildingSpace, 5, 10, 15000, ModType.flat);
            case 45: return Bonus(id, "Barracks Expander", "Bunk beds!  More workers fit in the fortress.", GlobalModTypes.workerMax, 1, 10, 15000, ModType.flat);
            case 49: return Bonus(id, "Illusory Insights", "A gift of the Illusory Ring Gang: rare enemies show up more often.", GlobalModTypes.chanceRareEnemy, .05, 10, 25000);
            case 54: return Bonus(id, "Wild Plants", "Weeds are plants too.  Harvests get bigger.", GlobalModTypes.gardenHarvestAmount, .05, 10, 30000);
            case 55: return Bonus(id, "Fertilizer Formulas", "Plants grow faster.", GlobalModTypes.gardenGrowthCycleTime, .04, 10, 8000);
            case 56: return Bonus(id, "Crop Science", "Harvests get bigger.", GlobalModTypes.gardenHarvestAmount, .04, 10, 8000);
            case 57: return Bonus(id, "Soil Studies", "Plots get prepared faster.", GlobalModTypes.gardenPrepTime, .04, 10, 8000);
            case 58: return Bonus(id, "Secret Cartography", "Secret maps are found more often.", GlobalModTypes.secretMapDiscoveryChance, .05, 10, 20000);
            case 59: return Bonus(id, "Study Habits", "Heroes study books faster.", GlobalModTypes.studySpeed, .05, 10, 10000);
            case 60: return Bonus(id, "Dojo Discipline", "Heroes train faster in the doughjough.", GlobalModTypes.dojoTrainSpeed, .05, 10, 10000);
            // Grades 1 to 4 all raise prestigePoints by the same .02 step, while the base effort
            // doubles with each grade: 20000, 40000, 80000, 160000.
            case 61: return Bonus(id, "Ascension Grade 1", "Prestiging earns more points.", GlobalModTypes.prestigePoints, .02, 10, 20000);
            case 62: return Bonus(id, "Ascension Grade 2", "Prestiging earns even more points.", GlobalModTypes.prestigePoints, .02, 10, 40000);
            case 63: return Bonus(id, "Ascension Grade 3", "Prestiging earns still more points.", GlobalModTypes.prestigePoints, .02, 10, 80000);
            case 64: return Bonus(id, "Ascension Grade 4", "Prestiging earns the most points.", GlobalModTypes.prestigePoints, .02, 10, 160000);
            case 65: return Bonus(id, "Relic Resonance", "Relics charge faster.", GlobalModTypes.relicCharge, .05, 10, 15000);
            case 66: return Bonus(id, "Relic Reinforcement", "Relics grow more powerful.", GlobalModTypes.relicPower, .03, 10, 15000);
            case 67: return Bonus(id, "Relic Replication", "Relics produce more.", GlobalModTypes.relicProduction, .05, 10, 15000);
            //expedition finds
            case 70: return Bonus(id, "Ancient Maps", "Expeditions can travel further.", GlobalModTypes.expedMaxDistance, .05, 10, 12000);
            case 71: return Bonus(id, "Lost Treasure Lore", "Expeditions bring back more.", GlobalModTypes.expedRewards, .05, 10, 12000);
            case 72: return Bonus(id, "Comfy Carts", "Expeditions travel faster.", GlobalModTypes.expedSpeed, .05, 10, 12000);
            case 73: return Bonus(id, "Survival Guides", "Expeditions succeed more often.", GlobalModTypes.expedSuccess, .03, 10, 15000);
            case 74: return Bonus(id, "Stupidologist Secrets", "Rare materials drop more often.", GlobalModTypes.dropChanceMat, .05, 10, 15000);
            //feature unlocks
            case 100: return Unlock(id, "The Treasury", "Unlocks the Treasury building.", 1, 20000);
            case 101: return Unlock(id, "Offerings", "Unlocks the study of offerings.", 1, 15000);
            case 102: return Unlock(id, "Offering Housing", "Unlocks housing for offerings.", 1, 20000);
            case 103: return Unlock(id, "Skill Pages", "Heroes can equip another skill.", 2, 20000);
            case 104: return Unlock(id, "Skill Upgrades", "Unlocks the skill upgrade projects.", 1, 15000);
            // Unlike the other unlocks, this one and 106 pass their own modifier type, so their
            // level feeds blessingSlot or offeringSlot rather than the generic unlock type.
            case 105: return Unlock(id, "Blessing Slots", "One more blessing can be active.", 3, 15000, GlobalModTypes.blessingSlot);
            case 106: return Unlock(id, "Offering Slots", "One more offering slot.", 3, 15000, GlobalModTypes.offeringSlot);
            case 107: return Unlock(id, "Research Team Upgrades", "Another research team joins the lab.", 1, 20000);
            case 108: return Unlock(id, "Research Teams", "Another research team joins the lab.", 2, 30000);
            case 109: return Unlock(id, "Expedition Teams", "Another expedition team can head out.", 3, 20000);
            case 112: return Unlock(id, "Forge Clusters", "Another forge for the blacksmith.", 2, 20000);
            case 113: return Unlock(id, "Forge Housing", "Another forge for the blacksmith.", 2, 30000);
            case 114: return Unlock(id, "Artifact Chargers", "Another artifact charger.", 3, 20000);
            case 115: return Unlock(id, "Hero Quarters", "Room for another hero.", 3, 20000);
            case 116: return Unlock(id, "Hero Renown", "Room for another hero.", 3, 30000);
            case 118: return Unlock(id, "Alchemy Vats", "Another alchemy vat.", 3, 20000);
            case 119: return Unlock(id, "Impatient Distilling", "Another apothecary distiller.", 3, 20000);
            case 120: return Unlock(id, "Illusory Ring Gang", "Unlocks the Illusory Ring Gang faction.", 1, 25000);
            case 122: return Unlock(id, "The Harem", "Unlocks the Harem building.", 1, 30000);
            case 123: return Unlock(id, "The Baths", "Unlocks the Baths building.", 1, 30000);
            case 124: return Unlock(id, "Relic Pedestals", "Another relic can be active.", 2, 25000);
            // 2222 sits outside the themed ranges but is still returned by GetResearchIdList.
            case 2222: return Bonus(id, "Prestige Points", "Prestige points earned from reinmulletation go further.", GlobalModTypes.prestigePoints, .05, 10, 50000);
            // An unknown id is logged and returns null, so callers must check the result before
            // using it.
            default:
                Debug.Log("No research data for id " + id);
                return null;
        }
    }

    //a project whose levels multiply (or add to) one global modifier
    private static ResearchData Bonus(int id, string name, string desc, GlobalModTypes type, double perLevel, int maxLevel, double effort, ModType modType = ModType.mult)
    {
        // Make stores the raw step and mod type; the next two lines only decide how that step is
        // shown.
        ResearchData d = Make(id, name, desc, type, modType, perLevel, maxLevel, effort);
        d.displayType = modType == ModType.flat ? UpgradeDisplayType.flat : UpgradeDisplayType.xMultiplier;
        // Example: case 1 is mult with .05, so the text is "+", then Percentage(.05, 0), a space,
        // the researchSpeed description and " per milestone"; case 44 is flat, so it prints the
        // raw 5 instead.
        d.bonus = "+" + (modType == ModType.flat ? perLevel.ToString() : DisplayConversions.Percentage(perLevel, 0)) + " " + CustomFunctions.GetGlobalModDescription(type) + " per milestone";
        return d;
    }

    //a project whose level counts what it unlocks
    private static ResearchData Unlock(int id, string name, string desc, int maxLevel, double effort, GlobalModTypes type = GlobalModTypes.unlock)
    {
        // Each level adds exactly 1 under a flat mod, so maxLevel is the number of extra slots or
        // features; for example, 105 grants up to 3 blessing slots.
        ResearchData d = Make(id, name, desc, type, ModType.flat, 1, maxLevel, effort);
        d.displayType = UpgradeDisplayType.flat;
        // The description doubles as the bonus text, since there is no step size to format.
        d.bonus = desc;
        return d;
    }

    private static ResearchData Make(int id, string name, string desc, GlobalModTypes type, ModType modType, double perLevel, int maxLevel, double effort)
    {
        // Defaults shared by both helpers: additive increase, a 1.75 effort multiplier per level,
        // one completion message, and an icon loaded from Resources at Icons/Research/<id>, which
        // is null when no sprite exists at that path.
        return new ResearchData
        {
            name = name, desc = desc, shortDesc = desc, bonusType = type, modType = modType, perLevelIncrease = perLevel, maxLevel = maxLevel,
            bonusIncreaseMethod = IncreaseType.additive, effortRequired = effort, effortMultPerLevel = 1.75,
            completionMessage = "The lab rats are celebrating with cheese.", icon = Resources.Load<Sprite>("Icons/Research/" + id)
        };
    }

    /// <summary>
    /// Must stay in step with the switch: an id added here without a matching case makes
    /// GetResearchData return null.
    /// </summary>
    public static List<int> GetResearchIdList()
    {
        return new List<int> { 1, 2, 3, 4, 5, 11, 12, 13, 16, 18, 19, 20, 26, 27, 28, 29, 33, 38, 40, 41, 42, 44, 45, 49, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 66, 67,
            70, 71, 72, 73, 74, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 112, 113, 114, 115, 116, 118, 119, 120, 122, 123, 124, 2222 };
    }

    /// <summary>
    /// The five starting projects; the skill upgrades 11 to 13 are not among them. Each call
    /// returns a new list.
    /// </summary>
    public static List<int> GetInitialUnlockedList()
    {
        return new List<int> { 1, 2, 3, 4, 5 };
    }

    /// <summary>
    /// The expedition group, 70 to 74, which is also covered by GetResearchIdList.
    /// </summary>
    public static List<int> GetUnlockedByExpedList()
    {
        return new List<int> { 70, 71, 72, 73, 74 };
    }
}
