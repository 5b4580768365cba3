/*
 * Builds the fixed definition of a faction from its integer id: name, description, icon,
 * level-experience settings, join cost, and lists of global modifiers with their base amounts. The
 * single static method switches on the id, fills a fresh FactionData with an object initializer,
 * then stamps the id onto it, returning null for any id that has no definition. Nothing is cached
 * or shared between calls, so every call allocates a new object and asks Resources for the icon
 * again. Callers must test for null before using the result.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Stateless holder of the faction table; all access goes through GetFactionData.
/// </summary>
public class FactionDB
{
    /// <summary>
    /// Defined ids are 1 to 12, 14, 15 and 20; 13 has a case that sets nothing, and 0, negatives,
    /// 16 to 19 and anything above 20 fall to default, so all of those return null. In every
    /// definition the benefits list and its amounts list both have five entries, and the drawbacks
    /// list and its amounts list both have three, giving one base amount per listed modifier.
    /// </summary>
    public static FactionData GetFactionData(int id)
    {
        // Starts null so that any id that assigns nothing leaves null to be returned.
        FactionData data = null;

        switch (id)
        {
            // Icon paths follow Icons/Factions/<id> under a Resources folder; Resources.Load
            // returns null rather than throwing when no sprite is at that path, so a missing file
            // gives a faction with a null icon.
            case 1:
                // expForFirstLevel here works out to 1.5 * 1.6 * 100 = 240, and the join cost to
                // 50 * 200 = 10000 mullets.
                data = new FactionData
                {
                    factionName = "Comb Conglomerate",
                    description = "This faction is all about the luxurious mullets.  Golden, ginger, ghost, anime, platinum, and dragon mullets, they love them all and will pursue them at all costs.",
                    icon = Resources.Load<Sprite>("Icons/Factions/1"),
                    expForFirstLevel = 1.5 * 1.6 * 100,
                    expMultPerLevel = 1.25,
                    joinCost = new Resource(ResourceType.mullets, 50 * 200),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.mullets, GlobalModTypes.mullets2, GlobalModTypes.mullets3, GlobalModTypes.mullets4, GlobalModTypes.platMulletChance },
                    basebenefitAmounts = new List<double> { 0.04, 0.03, 0.02, 0.01, 0.02 },
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.xpActivity, GlobalModTypes.heroRarity, GlobalModTypes.ore },
                    basedrawbackAmounts = new List<double> { 0.85, 0.85, 0.9 }
                };
                break;
            case 2:
                // Same first-level experience of 240 as faction 1; join cost is 25 * 200 = 5000
                // wood, and every benefit uses the same 0.025 base amount.
                data = new FactionData
                {
                    factionName = "Smash Syndicate",
                    description = "This faction wants to punch everyone in the face all the time.  Like, really bad.",
                    icon = Resources.Load<Sprite>("Icons/Factions/2"),
                    expForFirstLevel = 1.5 * 1.6 * 100,
                    expMultPerLevel = 1.25,
                    joinCost = new Resource(ResourceType.wood, 25 * 200),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.damageRegular, GlobalModTypes.chanceCanx, GlobalModTypes.speedAttackRecovery, GlobalModTypes.chanceCrit, GlobalModTypes.damageCrit },
                    basebenefitAmounts = new List<double> { 0.025, 0.025, 0.025, 0.025, 0.025 },
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.dropChanceAll, GlobalModTypes.xpSkill, GlobalModTypes.mullets },
                    basedrawbackAmounts = new List<double> { 0.85, 0.8, 0.9 }
                };
                break;
            case 3:
                // expForFirstLevel is a plain 250 here, with a larger expMultPerLevel (1.3) than
                // the 1.25 of factions 1 and 2; join cost is a flat 5000 ore.
                data = new FactionData
                {
                    factionName = "Laygo League",
                    description = "This faction really likes to build stuff, ideally using tiny modular plastic bricks and big instruction books.",
                    icon = Resources.Load<Sprite>("Icons/Factions/3"),
                    expForFirstLevel = 250,
                    expMultPerLevel = 1.3,
                    joinCost = new Resource(ResourceType.ore, 5000),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.buildSpeed, GlobalModTypes.buildEfficiency, GlobalModTypes.allWood, GlobalModTypes.allPrints, GlobalModTypes.concurrentBuildMult },
                    basebenefitAmounts = new List<double> { 0.025, 0.02, 0.025, 0.02, 0.02 },
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.workerGainTime, GlobalModTypes.xpHero, GlobalModTypes.foremanLearnSpeed },
                    basedrawbackAmounts = new List<double> { 0.8, 0.85, 0.8 }
                };
                break;
            case 4:
                // dropChanceAll appears here as a benefit while faction 2 lists it as a drawback;
                // modifier types are shared across factions, so the same GlobalModTypes value can
                // be a gain for one faction and a cost for another.
                data = new FactionData
                {
                    factionName = "Hoarder Federation",
                    description = "This faction is all about getting more stuff.  They park their cars in the driveway because their garage is full of ooze and 8-track tapes.",
                    icon = Resources.Load<Sprite>("Icons/Factions/4"),
                    expForFirstLevel = 250,
                    expMultPerLevel = 1.3,
                    joinCost = new Resource(ResourceType.turds, 50),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.itemStackSize, GlobalModTypes.apothStockQty, GlobalModTypes.apothStorgeSpace, GlobalModTypes.itemEffectiveness, GlobalModTypes.dropChanceAll },
                    basebenefitAmounts = new List<double> { 0.025, 0.025, 0.025, 0.01, 0.02 },
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.adventureSpeed, GlobalModTypes.xpActivity, GlobalModTypes.chanceDodge },
                    basedrawbackAmounts = new List<double> { 0.75, 0.85, 0.8 }
                };
                break;
            case 5:
                // Faction 5 is the first with GlobalModTypes.unlock among its benefits, and every
                // faction that lists unlock also sets unlockTooltip with text describing the gift,
                // while the others never assign it. Join cost is 5 * 100 = 500 salvage1.
                data = new FactionData
                {
                    factionName = "Crafting Collective",
                    description = "This faction believes that the only path to success against the Stupidologists is through crafting superior equipment.  Maybe they are right, but no matter what they can help you make studly gear.",
                    icon = Resources.Load<Sprite>("Icons/Factions/5"),
                    expForFirstLevel = 260,
                    expMultPerLevel = 1.35,
                    joinCost = new Resource(ResourceType.salvage1, 5 * 100),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.rerollQuality, GlobalModTypes.enhanceQuality, GlobalModTypes.blacksmithAllCosts, GlobalModTypes.craftRarity, GlobalModTypes.unlock },
                    basebenefitAmounts = new List<double> { 0.025, 0.02, 0.025, 0.025, 1 },
                    unlockTooltip = "The Crafting Collective gifted you with a new crafting recipe!",
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.buildEfficiency, GlobalModTypes.xpClass, GlobalModTypes.buildSpeed },
                    basedrawbackAmounts = new List<double> { 0.85, 0.8, 0.8 }
                };
                break;
            case 6:
                // Join cost is 50 * 100 = 5000 gems; ore appears here as a benefit and in faction
                // 1 as a drawback.
                data = new FactionData
                {
                    factionName = "Artifact Alliance",
                    description = "This faction believes that the best way to take the fight to the Stupidologists is to collect and power up as many mighty artifacts as possible even if it means they have to stay home and not wander more often.",
                    icon = Resources.Load<Sprite>("Icons/Factions/6"),
                    expForFirstLevel = 270,
                    expMultPerLevel = 1.35,
                    joinCost = new Resource(ResourceType.gems, 50 * 100),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.artChargeAll, GlobalModTypes.artifactUpgCost, GlobalModTypes.ore, GlobalModTypes.artifactPower, GlobalModTypes.unlock },
                    basebenefitAmounts = new List<double> { 0.025, 0.025, 0.025, 0.01, 1 },
                    unlockTooltip = "The Artifact Alliance gifted you with a new artifact!",
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.blacksmithAllCosts, GlobalModTypes.craftRarity, GlobalModTypes.allBlacksmithResources },
                    basedrawbackAmounts = new List<double> { 0.85, 0.8, 0.8 }
                };
                break;
            case 7:
                // Join cost is 5 * 100 = 500 mathFragments; the drawbacks are the three artifact
                // modifiers that faction 6 lists among its benefits.
                data = new FactionData
                {
                    factionName = "Expedition Establishment",
                    description = "Wherever they may roam, there they are.  This faction is all about wandering the countryside to find treasure and powers that can be used in the fight against the Stupidologists.",
                    icon = Resources.Load<Sprite>("Icons/Factions/7"),
                    expForFirstLevel = 280,
                    expMultPerLevel = 1.4,
                    joinCost = new Resource(ResourceType.mathFragments, 5 * 100),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.expedSpeed, GlobalModTypes.expedMaxDistance, GlobalModTypes.expedRewards, GlobalModTypes.expedSuccess, GlobalModTypes.unlock },
                    basebenefitAmounts = new List<double> { 0.025, 0.025, 0.025, 0.02, 1 },
                    unlockTooltip = "The Expedition Establishment gifted you with the knowledge of a new expedition type!",
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.artChargeAll, GlobalModTypes.artifactUpgCost, GlobalModTypes.artifactPower },
                    basedrawbackAmounts = new List<double> { 0.8, 0.85, 0.9 }
                };
                break;
            case 8:
                // The drawbacks are the first three benefits of faction 7, in the same order; join
                // cost is 50 * 100 = 5000 runestones.
                data = new FactionData
                {
                    factionName = "Genius Gang",
                    description = "This faction cares only about the pursuit of scientific discoveries.  Eliminating the Stupidologists is a sidequest for them, and only becasue it would help them in their primary pursuit.",
                    icon = Resources.Load<Sprite>("Icons/Factions/8"),
                    expForFirstLevel = 290,
                    expMultPerLevel = 1.4,
                    joinCost = new Resource(ResourceType.runestones, 50 * 100),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.researchSpeed, GlobalModTypes.researchEfficiency, GlobalModTypes.workerEffectiveness, GlobalModTypes.gems, GlobalModTypes.unlock },
                    basebenefitAmounts = new List<double> { 0.025, 0.02, 0.025, 0.02, 1 },
                    unlockTooltip = "The Genius Gang gifted you with a new research project!",
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.expedSpeed, GlobalModTypes.expedMaxDistance, GlobalModTypes.expedRewards },
                    basedrawbackAmounts = new List<double> { 0.8, 0.8, 0.85 }
                };
                break;
            case 9:
                // No unlock entry, so all five benefits carry fractional amounts and no tooltip is
                // set. Join cost is 1 * 100 = 100 wood6, and two of the research drawbacks are
                // ones faction 8 lists as benefits.
                data = new FactionData
                {
                    factionName = "Band of Blessers",
                    description = "This faction worships the OMEGA MULLET and believes that its blessings are the key to winning the war against the Stupidologists.  Everything else is secondary.",
                    icon = Resources.Load<Sprite>("Icons/Factions/9"),
                    expForFirstLevel = 300,
                    expMultPerLevel = 1.4,
                    joinCost = new Resource(ResourceType.wood6, 1 * 100),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.blessingDuration, GlobalModTypes.blessingCost, GlobalModTypes.xpFeature, GlobalModTypes.runestones, GlobalModTypes.blessingPower },
                    basebenefitAmounts = new List<double> { 0.02, 0.02, 0.02, 0.02, 0.01 },
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.researchSpeed, GlobalModTypes.researchEfficiency, GlobalModTypes.researchPower },
                    basedrawbackAmounts = new List<double> { 0.8, 0.85, 0.9 }
                };
                break;
            case 10:
                // A literal 240, the lowest literal first-level value in the table and equal to
                // the 1.5 * 1.6 * 100 of factions 1 and 2; all three drawback amounts are 0.85.
                data = new FactionData
                {
                    factionName = "Shelter Society",
                    description = "This faction strongly believes that the best defense is the best defense.  Survival is the most important thing to overcome the Stupidologists, so they say.",
                    icon = Resources.Load<Sprite>("Icons/Factions/10"),
                    expForFirstLevel = 240,
                    expMultPerLevel = 1.3,
                    joinCost = new Resource(ResourceType.mullets5, 5),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.toughness, GlobalModTypes.spirit, GlobalModTypes.defendRegular, GlobalModTypes.defendSkill, GlobalModTypes.chanceDeflect },
                    basebenefitAmounts = new List<double> { 0.025, 0.025, 0.02, 0.02, 0.01 },
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.damageRegular, GlobalModTypes.damageSkill, GlobalModTypes.itemEffectiveness },
                    basedrawbackAmounts = new List<double> { 0.85, 0.85, 0.85 }
                };
                break;
            case 11:
                // expForFirstLevel is 50 * 6.1 = 305 and join cost is 5 * 100 = 500 diving5; the
                // drawbacks are the three blessing modifiers that faction 9 gains.
                data = new FactionData
                {
                    factionName = "Diving Dominion",
                    description = "This faction believes that the key to victory lies in dungeons and the only way to find that key to dive for it, over and over.  If you want to dive into a faction, I guess this is the best choice.",
                    icon = Resources.Load<Sprite>("Icons/Factions/11"),
                    expForFirstLevel = 50 * 6.1,
                    expMultPerLevel = 1.35,
                    joinCost = new Resource(ResourceType.diving5, 5 * 100),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.diveSpeed, GlobalModTypes.diveNormalRewards, GlobalModTypes.diveSpecialRewards, GlobalModTypes.diveCombatPower, GlobalModTypes.diveTimeIncreasePerCompetion },
                    basebenefitAmounts = new List<double> { 0.01, 0.02, 0.02, 0.02, 0.01 },
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.blessingDuration, GlobalModTypes.blessingCost, GlobalModTypes.blessingPower },
                    basedrawbackAmounts = new List<double> { 0.8, 0.85, 0.9 }
                };
                break;
            case 12:
                // expForFirstLevel is 50 * 6.2 = 310. Here unlock sits fourth in the benefits
                // rather than last, with its amount of 1 at the same position in
                // basebenefitAmounts.
                data = new FactionData
                {
                    factionName = "Information Insurgency",
                    description = "This faction is all about knowing stuff.  Knowing more stuff than anyone else.  Through knowing, they think they can win.  After all, knowing is half the battle, right?",
                    icon = Resources.Load<Sprite>("Icons/Factions/12"),
                    expForFirstLevel = 50 * 6.2,
                    expMultPerLevel = 1.4,
                    joinCost = new Resource(ResourceType.prints, 50 * 100),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.studySpeed, GlobalModTypes.foremanLearnSpeed, GlobalModTypes.libraryXpBoost, GlobalModTypes.unlock, GlobalModTypes.studyEffect },
                    basebenefitAmounts = new List<double> { 0.025, 0.025, 0.025, 1, 0.01 },
                    unlockTooltip = "The Information Insurgency gifted you with a new book!",
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.diveSpeed, GlobalModTypes.diveHeroXP, GlobalModTypes.diveSpecialRewards },
                    basedrawbackAmounts = new List<double> { 0.8, 0.8, 0.8 }
                };
                break;
            // Id 13 matches a case but assigns nothing, so data stays null and the caller gets
            // null just as for an unknown id.
            case 13:
                break;
            case 14:
                // Join cost is 250 garden1; the drawbacks are the study and library modifiers that
                // faction 12 lists as benefits.
                data = new FactionData
                {
                    factionName = "Plant Partnership",
                    description = "This faction is all about growing stuff.  Plants, mostly.  Through growing plants they think they can conquer the world... with the help of some trolls, I guess.",
                    icon = Resources.Load<Sprite>("Icons/Factions/14"),
                    expForFirstLevel = 320,
                    expMultPerLevel = 1.4,
                    joinCost = new Resource(ResourceType.garden1, 250),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.gardenHarvestAmount, GlobalModTypes.gardenReplantTime, GlobalModTypes.gardenSoilSturdiness, GlobalModTypes.gardenHarvestAmount, GlobalModTypes.unlock },

                    basebenefitAmounts = new List<double> { 0.025, 0.025, 0.025, 0.02, 0.01 },
                    unlockTooltip = "The Plant Partnership lured 2 trolls to your garden on your behalf!",
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.studySpeed, GlobalModTypes.libraryXpBoost, GlobalModTypes.studyEffect },
                    basedrawbackAmounts = new List<double> { 0.8, 0.8, 0.9 }
                };
                break;
            case 15:
                // Highest first-level experience (340) and highest expMultPerLevel (1.45) of all
                // defined factions; join cost is 500 garden7.
                data = new FactionData
                {
                    factionName = "Bread Bastion",
                    description = "This faction is all about carbs... well, about how carbs can help them be better at everything.  They talk about the bread of life, but what they mean is sourdough.",
                    icon = Resources.Load<Sprite>("Icons/Factions/15"),
                    expForFirstLevel = 340,
                    expMultPerLevel = 1.45,
                    joinCost = new Resource(ResourceType.garden7, 500),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.dojoTrainSpeed, GlobalModTypes.dojoRepairSpeed, GlobalModTypes.dojoActivitySpeed, GlobalModTypes.dojoTrainSpeed, GlobalModTypes.unlock },
                    basebenefitAmounts = new List<double> { 0.02, 0.02, 0.02, 0.02, 0.01 },
                    unlockTooltip = "The Bread Bastion gifted you with a new training task!",
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.gardenHarvestAmount, GlobalModTypes.gardenPrepTime, GlobalModTypes.gardenSoilSturdiness },
                    basedrawbackAmounts = new List<double> { 0.85, 0.85, 0.85 }
                };
                break;
            case 20:
                // Ids 16 to 19 have no case and return null; this faction's join cost is 5
                // QuestCrest.
                data = new FactionData
                {
                    factionName = "Questing Cartel",
                    description = "This faction has an obsession about quests... completing them and... well, just completing them mostly.  They think that completing heroic quests is the key to victory.",
                    icon = Resources.Load<Sprite>("Icons/Factions/20"),
                    expForFirstLevel = 265,
                    expMultPerLevel = 1.36,
                    joinCost = new Resource(ResourceType.QuestCrest, 5),
                    benefits = new List<GlobalModTypes> { GlobalModTypes.questRequirements, GlobalModTypes.questFlushRegenSpeed, GlobalModTypes.questRarity, GlobalModTypes.questExtraRewardsChance, GlobalModTypes.questNewGenChance },
                    basebenefitAmounts = new List<double> { 0.02, 0.025, 0.02, 0.02, 0.01 },
                    drawbacks = new List<GlobalModTypes> { GlobalModTypes.chanceCanxRedux, GlobalModTypes.workerEffectiveness, GlobalModTypes.chanceCrit },
                    basedrawbackAmounts = new List<double> { 0.75, 0.75, 0.8 }
                };
                break;

            // Any id not matched above, including 0 and negatives, leaves data null.
            default:
                break;

        }


        // The id is set once here instead of inside each initializer, so it always equals the
        // requested id; the null check skips this for undefined ids.
        if (data != null)
        {
            data.id = id;
        }
        // Null for 13, 16 to 19 and every other unmatched id; otherwise a new instance per call,
        // so changing one returned object does not affect later calls.
        return data;
    }
}
