/*
 * Builds relic definitions on request. GetRelicData gives a new RelicData for ids 0 to 10; for any
 * other id it logs a line and returns null. Id 0, the empty pedestal, is filled in by hand with
 * only its id, blank texts, activation time and first-level charge. Ids 1 to 10 go through Make,
 * which wraps each bonus, production and drawback in a one-entry list and gives every one of them
 * the same level rules. The two list methods return ids for display and for the initially unlocked
 * relics, and every id in them has a case here.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RelicDB
{
    /// <summary>
    /// Nothing is cached, so each call builds the data and loads the icon again.
    /// </summary>
    public static RelicData GetRelicData(int id)
    {
        switch (id)
        {
            // The empty pedestal leaves feature, icon and every list at RelicData's defaults, and
            // no icon is loaded for it.
            case 0: //no relic: an empty pedestal
                return new RelicData { id = 0, name = "", desc = "", activationTimeReqd = 3600, chargeForFirstLevel = 1 };
            case 1:
                // After the description come the feature, then the bonus type and base, the
                // produced resource and amount, the drawback type and value, and finally the
                // charge mode and first-level charge. The comb sets a mullets bonus of 1.05,
                // produces 50 mullets, gives an agility drawback of 0.95, and charges by kills
                // starting at 25.
                return Make(id, "Crusty Mullet Comb", "A comb so old it still has some of the original mullet in it.  Mullets grow back faster around it.", Feature.fortress,
                    GlobalModTypes.mullets, 1.05, ResourceType.mullets, 50, GlobalModTypes.agility, .95, RelicChargeMode.kills, 25);
            case 2:
                return Make(id, "Splintered Club", "Whoever swung this hit things a lot.  Now you can too.", Feature.adventure,
                    GlobalModTypes.damagePhysical, 1.05, ResourceType.wood, 40, GlobalModTypes.intelligence, .95, RelicChargeMode.hits, 100);
            case 3:
                return Make(id, "Glowing Beaker", "It bubbles even when empty.  Research loves it.", Feature.research,
                    GlobalModTypes.researchSpeed, 1.05, ResourceType.ooze, 30, GlobalModTypes.toughness, .95, RelicChargeMode.slurryConsumed, 500);
            case 4:
                return Make(id, "Lucky Horseshoe", "The horse wasn't so lucky.", Feature.adventure,
                    GlobalModTypes.luck, 1.05, ResourceType.ore, 25, GlobalModTypes.strength, .95, RelicChargeMode.critsDealt, 20);
            case 5:
                // Charges are counted in very different units: 3 successful expeditions here
                // against 5000 damage received for the shield.
                return Make(id, "Tattered Map Scrap", "Most of the map is missing, but the part with the treasure is still there.", Feature.expedition,
                    GlobalModTypes.expedRewards, 1.05, ResourceType.mathFragments, 5, GlobalModTypes.perception, .95, RelicChargeMode.expedSuccess, 3);
            case 6:
                return Make(id, "Bottomless Flask", "Empty it and it fills up again.  Mostly with backwash.", Feature.apothecary,
                    GlobalModTypes.apothBrewSpeed, 1.05, ResourceType.gems, 20, GlobalModTypes.spirit, .95, RelicChargeMode.gainUsable, 10);
            case 7:
                return Make(id, "Green Thumb", "Somebody's actual thumb.  It is very green.", Feature.garden,
                    GlobalModTypes.gardenHarvestAmount, 1.05, ResourceType.runestones, 15, GlobalModTypes.mulletude, .95, RelicChargeMode.plantsGrown, 10);
            case 8:
                return Make(id, "Cracked Anvil", "It won't take another hit, but it remembers every one.", Feature.blacksmith,
                    GlobalModTypes.craftingSpeed, 1.05, ResourceType.prints, 10, GlobalModTypes.aptitude, .95, RelicChargeMode.gainEquipment, 10);
            case 9:
                return Make(id, "Dented Shield", "It stopped a lot of hits.  Mostly with its dents.", Feature.adventure,
                    GlobalModTypes.defendAll, 1.05, ResourceType.ore2, 10, GlobalModTypes.damageAll, .95, RelicChargeMode.damageReceived, 5000);
            case 10:
                return Make(id, "Cursed Quill", "It writes by itself.  Mostly insults.", Feature.library,
                    GlobalModTypes.studySpeed, 1.05, ResourceType.wood2, 10, GlobalModTypes.maxHP, .95, RelicChargeMode.activityXP, 500);
            default:
                Debug.Log("No relic data for id " + id);
                return null;
        }
    }

    //one bonus while active, one resource made per trigger, one drawback on the hero that wears it
    private static RelicData Make(int id, string name, string desc, Feature feature, GlobalModTypes bonusType, double baseBonus, ResourceType res, double baseProduction,
        GlobalModTypes drawback, double baseDrawback, RelicChargeMode chargeMode, float chargeForFirstLevel)
    {
        // bonusPerLevel is 0.01 for every relic, with the additive method. productionPerLevel is a
        // tenth of the base, so 50 gives 5 for the comb and 5 gives 0.5 for the map scrap. The
        // drawback has no per-level field, and every relic caps at level 50 with a 1.25
        // multiplicative charge increase. Resources.Load gives null when no sprite exists at the
        // path.
        return new RelicData
        {
            id = id, name = name, desc = desc, feature = feature, icon = Resources.Load<Sprite>("Icons/Relics/" + id),
            bonusType = new List<GlobalModTypes> { bonusType }, baseBonus = new List<double> { baseBonus },
            bonusIncreaseMethod = IncreaseType.additive, bonusPerLevel = new List<double> { .01 },
            productionRes = new List<ResourceType> { res }, baseProduction = new List<double> { baseProduction },
            productionIncreaseMethod = IncreaseType.additive, productionPerLevel = new List<double> { baseProduction / 10 },
            heroDrawback = new List<GlobalModTypes> { drawback }, baseDrawback = new List<double> { baseDrawback },
            maxLevel = 50, activationTimeReqd = 3600, chargeMode = chargeMode,
            chargeForFirstLevel = chargeForFirstLevel, chargeIncreaseMethod = IncreaseType.multiplicative, chargeIncreaseAmount = 1.25f
        };
    }

    /// <summary>
    /// Every id here must have a case in GetRelicData, or its lookup returns null. A new list is
    /// built each call, so callers may change it freely.
    /// </summary>
    public static List<int> GetRelicDisplayList()
    {
        return new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    }

    /// <summary>
    /// A new list on each call; both ids also appear in the display list.
    /// </summary>
    public static List<int> GetInitialUnlockedList()
    {
        return new List<int> { 1, 2 };
    }
}
