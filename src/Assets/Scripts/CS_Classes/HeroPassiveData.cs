/*
 * Describes each hero passive type as a name, a description template and a base value, and turns
 * that base value into the range of values a passive can take at a given hero rarity.
 * GetHeroPassiveData builds a fresh object for a type through small helper factories. The range
 * methods scale baseValue by the rarity's tier from RarityTier, and the percentage methods map a
 * value to and from its 0 to 1 position inside that range. GeneratePossiblePassivesList ties the
 * two together by filtering every passive type on its minimum tier. No state is shared between
 * calls.
 */
using System;
using System.Collections.Generic;

//Contains the data for a hero passive: its text and the values each hero rarity can roll
public class HeroPassiveData
{
    public string name;
    public string desc;
    /// <summary>
    /// Selects the Offset: xMultiplier values are built on top of 1, while percent and flat values
    /// are built on top of 0.
    /// </summary>
    public UpgradeDisplayType upgradeDisplayType = UpgradeDisplayType.percent;
    /// <summary>
    /// Scales both ends of every rarity's range; before Offset is added, the highest roll is always
    /// twice the lowest.
    /// </summary>
    public double baseValue;
    /// <summary>
    /// Compared against RarityTier in GeneratePossiblePassivesList; the default 0 lets a passive
    /// appear for every rarity, including ones that RarityTier maps to 0.
    /// </summary>
    public int minRarityTier;

    /// <summary>
    /// Leaves name, desc and baseValue at their defaults, so until baseValue is set the range
    /// methods return just the Offset.
    /// </summary>
    public HeroPassiveData() { }

    /// <summary>
    /// Every entry in the table below is built through this via P; display and minRarityTier
    /// default to a percent passive that is open to all rarities.
    /// </summary>
    public HeroPassiveData(string name, string desc, double baseValue, UpgradeDisplayType display = UpgradeDisplayType.percent, int minRarityTier = 0)
    {
        this.name = name;
        this.desc = desc;
        this.baseValue = baseValue;
        upgradeDisplayType = display;
        this.minRarityTier = minRarityTier;
    }

    /// <summary>
    /// Ranks rarities from common (1) to awesome (9). Any other value ranks 0, which gives the
    /// smallest range and admits only passives whose minRarityTier is 0.
    /// </summary>
    public static int RarityTier(Rarity rarity)
    {
        switch (rarity)
        {
            case Rarity.common: return 1;
            case Rarity.uncommon: return 2;
            case Rarity.rare: return 3;
            case Rarity.uber: return 4;
            case Rarity.epic: return 5;
            case Rarity.legendary: return 6;
            case Rarity.mythic: return 7;
            case Rarity.divine: return 8;
            case Rarity.awesome: return 9;
            default: return 0;
        }
    }

    //how far a value sits between the lowest and highest roll of a rarity (0 to 1)
    public double CalculatePercentageValue(double value, Rarity rarity)
    {
        // Example for a 0.05 percent passive at rare (tier 3): low is 0.0875 and high is 0.175, so
        // a value of 0.13125 gives 0.5. Values outside the range clamp to 0 or 1.
        double low = GetLowestPossibleValue(rarity), high = GetHighestPossibleValue(rarity);
        return Math.Clamp((value - low) / (high - low), 0, 1);
    }

    /// <summary>
    /// Inverse of CalculatePercentageValue, so a roll's position can be carried over to another
    /// rarity's range. The percentage is not clamped, so inputs outside 0 to 1 land beyond the
    /// range. Example: 0.5 at rare with base 0.05 gives 0.0875 + 0.5 × 0.0875 = 0.13125.
    /// </summary>
    public double GetEquivalentPercentageValue(Rarity rarity, double percentage)
    {
        double low = GetLowestPossibleValue(rarity);
        return low + percentage * (GetHighestPossibleValue(rarity) - low);
    }

    // multiplier passives start from 1 (no effect), all others from 0
    double Offset => upgradeDisplayType == UpgradeDisplayType.xMultiplier ? 1 : 0;

    /// <summary>
    /// Each tier adds a quarter of baseValue. Base 0.05 gives 0.05 at tier 0, 0.0625 at common and
    /// 0.1625 at awesome (tier 9). For a 0.05 xMultiplier passive at common the result is 1.0625.
    /// </summary>
    public double GetLowestPossibleValue(Rarity rarity)
    {
        return Offset + baseValue * (1 + 0.25 * RarityTier(rarity));
    }

    /// <summary>
    /// Twice the lowest value less its Offset, with the Offset added back once; a 0.05 xMultiplier
    /// passive at common spans 1.0625 to 1.125.
    /// </summary>
    public double GetHighestPossibleValue(Rarity rarity)
    {
        return Offset + 2 * baseValue * (1 + 0.25 * RarityTier(rarity));
    }

    /// <summary>
    /// The Offset cancels in the subtraction, so the step depends only on baseValue and tier, and
    /// twenty steps cover the whole range. Base 0.05 at rare gives (0.175 − 0.0875) / 20 =
    /// 0.004375.
    /// </summary>
    public double GetPerLevelPassiveIncrease(Rarity rarity)
    {
        return (GetHighestPossibleValue(rarity) - GetLowestPossibleValue(rarity)) / 20;
    }

    /// <summary>
    /// Builds a new HeroPassiveData for every member of HeroPassiveType and keeps the types whose
    /// minRarityTier is at or below the rarity's tier, in the order Enum.GetValues returns them.
    /// With the table below, common gets every passive except Talented, Skill Savant and Prodigy.
    /// Uncommon adds Talented, rare adds Skill Savant and uber adds Prodigy.
    /// </summary>
    public static List<HeroPassiveType> GeneratePossiblePassivesList(Rarity rarity)
    {
        List<HeroPassiveType> list = new List<HeroPassiveType>();
        foreach (HeroPassiveType type in Enum.GetValues(typeof(HeroPassiveType)))
        {
            if (GetHeroPassiveData(type).minRarityTier <= RarityTier(rarity)) list.Add(type);
        }
        return list;
    }

    /// <summary>
    /// Every table entry goes through this, directly or through the helpers below, so its defaults
    /// (percent display, tier 0) apply wherever an entry leaves them out.
    /// </summary>
    static HeroPassiveData P(string name, string desc, double value, UpgradeDisplayType display = UpgradeDisplayType.percent, int minTier = 0)
    {
        return new HeroPassiveData(name, desc, value, display, minTier);
    }

    static HeroPassiveData Affinity(string element)
    {
        // The element is capitalised in the passive's name and lowercased in its description;
        // every affinity built here uses base 0.02.
        return P(element + " Affinity", "Increases this hero's resistance to " + element.ToLower() + " damage by **", 0.02);
    }

    static HeroPassiveData Attack(string element)
    {
        // Every element striker shares base 0.05 and percent display.
        return P(element + " Striker", "This hero deals ** more damage to enemies with " + element.ToLower() + " attacks", 0.05);
    }

    static HeroPassiveData Growth(string stat)
    {
        // Growth passives use base 0.03, with the stat word lowercased inside the description.
        return P("Gifted " + stat, "Increases this hero's base " + stat.ToLower() + " growth by **", 0.03);
    }

    static HeroPassiveData Work(string name, string work)
    {
        // Both the passive's name and the activity phrase come from the caller, and every work
        // passive shares base 0.05.
        return P(name, "Increases this hero's contribution to " + work + " by **", 0.05);
    }

    public static HeroPassiveData GetHeroPassiveData(HeroPassiveType type)
    {
        // Returns a new object on every call, so changing one result does not affect later
        // lookups. The ** in each description is left in place; nothing in this class fills it.
        switch (type)
        {
            case HeroPassiveType.adventureBoost: return Work("Trailblazer", "exploring maps");
            case HeroPassiveType.affinityAir: return Affinity("Air");
            case HeroPassiveType.affinityAwesome: return Affinity("Awesome");
            case HeroPassiveType.affinityEarth: return Affinity("Earth");
            case HeroPassiveType.affinityFire: return Affinity("Fire");
            case HeroPassiveType.affinityHoly: return Affinity("Holy");
            case HeroPassiveType.affinityLightning: return Affinity("Lightning");
            // Unlike the other affinities, this entry has its own name and wording, but it keeps
            // the same 0.02 base.
            case HeroPassiveType.affinityPizza: return P("Pizza Lover", "This hero loves pizza so much that pizza attacks lower its pizza resistance by **", 0.02);
            case HeroPassiveType.affinityStupid: return Affinity("Stupid");
            case HeroPassiveType.affinityVoid: return Affinity("Void");
            case HeroPassiveType.affinityWater: return Affinity("Water");
            case HeroPassiveType.alchemyBoost: return Work("Alchemist's Apprentice", "alchemy");
            case HeroPassiveType.apothecaryBoost: return Work("Pill Pusher", "the apothecary");
            case HeroPassiveType.artifactBoost: return Work("Artifact Whisperer", "charging artifacts");
            case HeroPassiveType.attackAir: return Attack("Air");
            case HeroPassiveType.attackAwesome: return Attack("Awesome");
            case HeroPassiveType.attackEarth: return Attack("Earth");
            case HeroPassiveType.attackFire: return Attack("Fire");
            case HeroPassiveType.attackHoly: return Attack("Holy");
            case HeroPassiveType.attackLightning: return Attack("Lightning");
            case HeroPassiveType.attackPizza: return Attack("Pizza");
            case HeroPassiveType.attackStupid: return Attack("Stupid");
            case HeroPassiveType.attackVoid: return Attack("Void");
            case HeroPassiveType.attackWater: return Attack("Water");
            case HeroPassiveType.blessingBoost: return Work("Pious", "blessings");
            case HeroPassiveType.buildBoost: return Work("Handy", "building the fortress");
            case HeroPassiveType.canxChance: return P("Interrupter", "Increases this hero's chance to cancel enemy actions by **", 0.1);
            case HeroPassiveType.craftBoost: return Work("Tinkerer", "crafting at the blacksmith");
            case HeroPassiveType.deflectChance: return P("Deflector", "Increases this hero's chance to deflect attacks by **", 0.1);
            case HeroPassiveType.divingBoost: return Work("Deep Diver", "dungeon diving");
            case HeroPassiveType.dojoBoost: return Work("Dojo Devotee", "training at the doughjough");
            // A multiplier passive: at common it rolls between 1.0625 and 1.125.
            case HeroPassiveType.dungeonEventBoost: return P("Dungeon Savvy", "Multiplies this hero's chance to succeed at dungeon events by **", 0.05, UpgradeDisplayType.xMultiplier);
            // Tier 3, so it is offered only to rare and higher rarities.
            case HeroPassiveType.effectiveSkills: return P("Skill Savant", "Increases the effectiveness of this hero's skills by **", 0.05, UpgradeDisplayType.percent, 3);
            case HeroPassiveType.expedBoost: return Work("Expeditioner", "expeditions");
            case HeroPassiveType.factionBoost: return Work("Diplomat", "liaising with factions");
            case HeroPassiveType.fasterHealing: return P("Quick Healer", "This hero regenerates health ** faster", 0.05);
            case HeroPassiveType.fasterItems: return P("Quick Hands", "This hero uses items ** faster", 0.05);
            case HeroPassiveType.fasterRes: return P("Stubborn", "This hero resurrects ** faster", 0.05);
            case HeroPassiveType.fasterSkillCooldown: return P("Cool Head", "This hero's skills cool down ** faster", 0.04);
            case HeroPassiveType.fasterSkillExecution: return P("Quick Caster", "This hero executes skills ** faster", 0.04);
            case HeroPassiveType.gardenBoost: return Work("Green Thumb", "gardening");
            case HeroPassiveType.gatherBoost: return Work("Gatherer", "gathering resources");
            case HeroPassiveType.growthAgi: return Growth("Agility");
            // Tier 4 limits this to uber and above, and it uses a smaller base of 0.02.
            case HeroPassiveType.growthAllStats: return P("Prodigy", "Increases all of this hero's base stat growth by **", 0.02, UpgradeDisplayType.percent, 4);
            case HeroPassiveType.growthApt: return Growth("Aptitude");
            case HeroPassiveType.growthAtt: return Growth("Strength");
            case HeroPassiveType.growthDef: return Growth("Toughness");
            case HeroPassiveType.growthHP: return Growth("Health");
            case HeroPassiveType.growthInt: return Growth("Intelligence");
            case HeroPassiveType.growthLuck: return Growth("Luck");
            case HeroPassiveType.growthMul: return Growth("Mulletude");
            case HeroPassiveType.growthPer: return Growth("Perception");
            case HeroPassiveType.growthSpt: return Growth("Spirit");
            case HeroPassiveType.hairy: return P("Hairy", "Increases the mullets earned from battles with this hero by **", 0.05);
            case HeroPassiveType.leecher: return P("Leecher", "This hero heals for ** of the damage it deals with regular attacks", 0.02);
            case HeroPassiveType.lessBadStatus: return P("Resilient", "Negative status effects on this hero last ** shorter", 0.05);
            case HeroPassiveType.moreActivityXP: return P("Quick Study", "This hero gains ** more activity experience", 0.05);
            case HeroPassiveType.moreBlockStat: return P("Stalwart", "Increases the block this hero gains per level by **", 0.05);
            case HeroPassiveType.moreClassXP: return P("Class Act", "This hero gains ** more class experience", 0.05);
            // A multiplier like Dungeon Savvy, so its range sits just above 1.
            case HeroPassiveType.moreCritDamage: return P("Brutal", "This hero's critical hits deal ** damage", 0.05, UpgradeDisplayType.xMultiplier);
            case HeroPassiveType.moreCrits: return P("Keen Eye", "Increases this hero's critical hit chance by **", 0.05);
            case HeroPassiveType.moreDamageStat: return P("Mighty", "Increases the damage this hero gains per level by **", 0.05);
            case HeroPassiveType.moreDodge: return P("Slippery", "Increases this hero's dodge chance by **", 0.05);
            case HeroPassiveType.moreGoodStatus: return P("Optimist", "Positive status effects on this hero last ** longer", 0.05);
            case HeroPassiveType.moreItemEffect: return P("Item Expert", "Items used by this hero are ** more effective", 0.05);
            case HeroPassiveType.moreRegDamage: return P("Bruiser", "This hero's regular attacks deal ** more damage", 0.03);
            case HeroPassiveType.moreSkillDamage: return P("Skillful", "This hero's skills deal ** more damage", 0.03);
            case HeroPassiveType.moreSkillXP: return P("Practiced", "This hero's skills gain ** more experience", 0.05);
            // Flat with base 1. At uncommon (tier 2, the lowest rarity that gets it) the range is
            // 1.5 to 3.
            case HeroPassiveType.moreTalentPoints: return P("Talented", "This hero gains ** extra talent points", 1, UpgradeDisplayType.flat, 2);
            case HeroPassiveType.moreXP: return P("Fast Learner", "This hero gains ** more experience", 0.03);
            case HeroPassiveType.oozeCollectBoost: return Work("Ooze Magnet", "collecting ooze");
            case HeroPassiveType.pierceChance: return P("Piercer", "Increases this hero's chance to fully pierce block by **", 0.05);
            case HeroPassiveType.piercePercent: return P("Armor Breaker", "Increases how much block this hero's attacks pierce by **", 0.05);
            case HeroPassiveType.quester: return P("Quester", "This hero has a ** chance to count quest progress twice", 0.05);
            // Flat seconds rather than a fraction; at common the range is 1.25 to 2.5.
            case HeroPassiveType.reduceItemCooldownOnHit: return P("Item Juggler", "Each hit by this hero cuts ** seconds off its item cooldown", 1, UpgradeDisplayType.flat);
            case HeroPassiveType.reduceSkillCooldownOnHit: return P("Skill Juggler", "Each hit by this hero cuts ** seconds off a skill's cooldown", 1, UpgradeDisplayType.flat);
            case HeroPassiveType.reduxRegDamage: return P("Thick Skinned", "This hero takes ** less damage from regular attacks", 0.03);
            case HeroPassiveType.reduxSkillDamage: return P("Spell Ward", "This hero takes ** less damage from skills", 0.03);
            case HeroPassiveType.relicBoost: return Work("Relic Keeper", "relic work");
            case HeroPassiveType.relicCharge: return P("Charger", "This hero's relic charges ** faster", 0.05);
            case HeroPassiveType.researchBoost: return Work("Scholar", "research");
            case HeroPassiveType.slimy: return P("Slimy", "Increases the ooze earned from battles with this hero by **", 0.05);
            case HeroPassiveType.splashChance: return P("Splasher", "Increases this hero's splash chance by **", 0.1);
            case HeroPassiveType.studyBoost: return Work("Bookworm", "studying at the library");
            case HeroPassiveType.tavernBoost: return Work("Barfly", "the tavern");
            // Any HeroPassiveType without its own case falls back to its enum name, a bare **
            // description and base 0.05, and is open to every rarity.
            default: return P(type.ToString(), "**", 0.05);
        }
    }
}
