using System;
using System.Collections.Generic;

//Contains the data for a hero passive: its text and the values each hero rarity can roll
public class HeroPassiveData
{
    public HeroPassiveType passiveType;
    public string name;
    public string desc;
    public UpgradeDisplayType upgradeDisplayType = UpgradeDisplayType.percent;
    public double baseValue;
    public int minRarityTier;

    public HeroPassiveData() { }

    public HeroPassiveData(HeroPassiveType type, string name, string desc, double baseValue, UpgradeDisplayType display = UpgradeDisplayType.percent, int minRarityTier = 0)
    {
        passiveType = type;
        this.name = name;
        this.desc = desc;
        this.baseValue = baseValue;
        upgradeDisplayType = display;
        this.minRarityTier = minRarityTier;
    }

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
        double low = GetLowestPossibleValue(rarity), high = GetHighestPossibleValue(rarity);
        return Math.Clamp((value - low) / (high - low), 0, 1);
    }

    public double GetEquivalentPercentageValue(Rarity rarity, double percentage)
    {
        double low = GetLowestPossibleValue(rarity);
        return low + percentage * (GetHighestPossibleValue(rarity) - low);
    }

    // multiplier passives start from 1 (no effect), all others from 0
    double Offset => upgradeDisplayType == UpgradeDisplayType.xMultiplier ? 1 : 0;

    public double GetLowestPossibleValue(Rarity rarity)
    {
        return Offset + baseValue * (1 + 0.25 * RarityTier(rarity));
    }

    public double GetHighestPossibleValue(Rarity rarity)
    {
        return Offset + 2 * baseValue * (1 + 0.25 * RarityTier(rarity));
    }

    public double GetPerLevelPassiveIncrease(Rarity rarity)
    {
        return (GetHighestPossibleValue(rarity) - GetLowestPossibleValue(rarity)) / 20;
    }

    public static List<HeroPassiveType> GeneratePossiblePassivesList(Rarity rarity)
    {
        List<HeroPassiveType> list = new List<HeroPassiveType>();
        foreach (HeroPassiveType type in Enum.GetValues(typeof(HeroPassiveType)))
        {
            if (GetHeroPassiveData(type).minRarityTier <= RarityTier(rarity)) list.Add(type);
        }
        return list;
    }

    static HeroPassiveData P(HeroPassiveType t, string name, string desc, double value, UpgradeDisplayType display = UpgradeDisplayType.percent, int minTier = 0)
    {
        return new HeroPassiveData(t, name, desc, value, display, minTier);
    }

    static HeroPassiveData Affinity(HeroPassiveType t, string element)
    {
        return P(t, element + " Affinity", "Increases this hero's resistance to " + element.ToLower() + " damage by **", 0.02);
    }

    static HeroPassiveData Attack(HeroPassiveType t, string element)
    {
        return P(t, element + " Striker", "This hero deals ** more damage to enemies with " + element.ToLower() + " attacks", 0.05);
    }

    static HeroPassiveData Growth(HeroPassiveType t, string stat)
    {
        return P(t, "Gifted " + stat, "Increases this hero's base " + stat.ToLower() + " growth by **", 0.03);
    }

    static HeroPassiveData Work(HeroPassiveType t, string name, string work)
    {
        return P(t, name, "Increases this hero's contribution to " + work + " by **", 0.05);
    }

    public static HeroPassiveData GetHeroPassiveData(HeroPassiveType type)
    {
        switch (type)
        {
            case HeroPassiveType.adventureBoost: return Work(type, "Trailblazer", "exploring maps");
            case HeroPassiveType.affinityAir: return Affinity(type, "Air");
            case HeroPassiveType.affinityAwesome: return Affinity(type, "Awesome");
            case HeroPassiveType.affinityEarth: return Affinity(type, "Earth");
            case HeroPassiveType.affinityFire: return Affinity(type, "Fire");
            case HeroPassiveType.affinityHoly: return Affinity(type, "Holy");
            case HeroPassiveType.affinityLightning: return Affinity(type, "Lightning");
            case HeroPassiveType.affinityPizza: return P(type, "Pizza Lover", "This hero loves pizza so much that pizza attacks lower its pizza resistance by **", 0.02);
            case HeroPassiveType.affinityStupid: return Affinity(type, "Stupid");
            case HeroPassiveType.affinityVoid: return Affinity(type, "Void");
            case HeroPassiveType.affinityWater: return Affinity(type, "Water");
            case HeroPassiveType.alchemyBoost: return Work(type, "Alchemist's Apprentice", "alchemy");
            case HeroPassiveType.apothecaryBoost: return Work(type, "Pill Pusher", "the apothecary");
            case HeroPassiveType.artifactBoost: return Work(type, "Artifact Whisperer", "charging artifacts");
            case HeroPassiveType.attackAir: return Attack(type, "Air");
            case HeroPassiveType.attackAwesome: return Attack(type, "Awesome");
            case HeroPassiveType.attackEarth: return Attack(type, "Earth");
            case HeroPassiveType.attackFire: return Attack(type, "Fire");
            case HeroPassiveType.attackHoly: return Attack(type, "Holy");
            case HeroPassiveType.attackLightning: return Attack(type, "Lightning");
            case HeroPassiveType.attackPizza: return Attack(type, "Pizza");
            case HeroPassiveType.attackStupid: return Attack(type, "Stupid");
            case HeroPassiveType.attackVoid: return Attack(type, "Void");
            case HeroPassiveType.attackWater: return Attack(type, "Water");
            case HeroPassiveType.blessingBoost: return Work(type, "Pious", "blessings");
            case HeroPassiveType.buildBoost: return Work(type, "Handy", "building the fortress");
            case HeroPassiveType.canxChance: return P(type, "Interrupter", "Increases this hero's chance to cancel enemy actions by **", 0.1);
            case HeroPassiveType.craftBoost: return Work(type, "Tinkerer", "crafting at the blacksmith");
            case HeroPassiveType.deflectChance: return P(type, "Deflector", "Increases this hero's chance to deflect attacks by **", 0.1);
            case HeroPassiveType.divingBoost: return Work(type, "Deep Diver", "dungeon diving");
            case HeroPassiveType.dojoBoost: return Work(type, "Dojo Devotee", "training at the doughjough");
            case HeroPassiveType.dungeonEventBoost: return P(type, "Dungeon Savvy", "Multiplies this hero's chance to succeed at dungeon events by **", 0.05, UpgradeDisplayType.xMultiplier);
            case HeroPassiveType.effectiveSkills: return P(type, "Skill Savant", "Increases the effectiveness of this hero's skills by **", 0.05, UpgradeDisplayType.percent, 3);
            case HeroPassiveType.expedBoost: return Work(type, "Expeditioner", "expeditions");
            case HeroPassiveType.factionBoost: return Work(type, "Diplomat", "liaising with factions");
            case HeroPassiveType.fasterHealing: return P(type, "Quick Healer", "This hero regenerates health ** faster", 0.05);
            case HeroPassiveType.fasterItems: return P(type, "Quick Hands", "This hero uses items ** faster", 0.05);
            case HeroPassiveType.fasterRes: return P(type, "Stubborn", "This hero resurrects ** faster", 0.05);
            case HeroPassiveType.fasterSkillCooldown: return P(type, "Cool Head", "This hero's skills cool down ** faster", 0.04);
            case HeroPassiveType.fasterSkillExecution: return P(type, "Quick Caster", "This hero executes skills ** faster", 0.04);
            case HeroPassiveType.gardenBoost: return Work(type, "Green Thumb", "gardening");
            case HeroPassiveType.gatherBoost: return Work(type, "Gatherer", "gathering resources");
            case HeroPassiveType.growthAgi: return Growth(type, "Agility");
            case HeroPassiveType.growthAllStats: return P(type, "Prodigy", "Increases all of this hero's base stat growth by **", 0.02, UpgradeDisplayType.percent, 4);
            case HeroPassiveType.growthApt: return Growth(type, "Aptitude");
            case HeroPassiveType.growthAtt: return Growth(type, "Strength");
            case HeroPassiveType.growthDef: return Growth(type, "Toughness");
            case HeroPassiveType.growthHP: return Growth(type, "Health");
            case HeroPassiveType.growthInt: return Growth(type, "Intelligence");
            case HeroPassiveType.growthLuck: return Growth(type, "Luck");
            case HeroPassiveType.growthMul: return Growth(type, "Mulletude");
            case HeroPassiveType.growthPer: return Growth(type, "Perception");
            case HeroPassiveType.growthSpt: return Growth(type, "Spirit");
            case HeroPassiveType.hairy: return P(type, "Hairy", "Increases the mullets earned from battles with this hero by **", 0.05);
            case HeroPassiveType.leecher: return P(type, "Leecher", "This hero heals for ** of the damage it deals with regular attacks", 0.02);
            case HeroPassiveType.lessBadStatus: return P(type, "Resilient", "Negative status effects on this hero last ** shorter", 0.05);
            case HeroPassiveType.moreActivityXP: return P(type, "Quick Study", "This hero gains ** more activity experience", 0.05);
            case HeroPassiveType.moreBlockStat: return P(type, "Stalwart", "Increases the block this hero gains per level by **", 0.05);
            case HeroPassiveType.moreClassXP: return P(type, "Class Act", "This hero gains ** more class experience", 0.05);
            case HeroPassiveType.moreCritDamage: return P(type, "Brutal", "This hero's critical hits deal ** damage", 0.05, UpgradeDisplayType.xMultiplier);
            case HeroPassiveType.moreCrits: return P(type, "Keen Eye", "Increases this hero's critical hit chance by **", 0.05);
            case HeroPassiveType.moreDamageStat: return P(type, "Mighty", "Increases the damage this hero gains per level by **", 0.05);
            case HeroPassiveType.moreDodge: return P(type, "Slippery", "Increases this hero's dodge chance by **", 0.05);
            case HeroPassiveType.moreGoodStatus: return P(type, "Optimist", "Positive status effects on this hero last ** longer", 0.05);
            case HeroPassiveType.moreItemEffect: return P(type, "Item Expert", "Items used by this hero are ** more effective", 0.05);
            case HeroPassiveType.moreRegDamage: return P(type, "Bruiser", "This hero's regular attacks deal ** more damage", 0.03);
            case HeroPassiveType.moreSkillDamage: return P(type, "Skillful", "This hero's skills deal ** more damage", 0.03);
            case HeroPassiveType.moreSkillXP: return P(type, "Practiced", "This hero's skills gain ** more experience", 0.05);
            case HeroPassiveType.moreTalentPoints: return P(type, "Talented", "This hero gains ** extra talent points", 1, UpgradeDisplayType.flat, 2);
            case HeroPassiveType.moreXP: return P(type, "Fast Learner", "This hero gains ** more experience", 0.03);
            case HeroPassiveType.oozeCollectBoost: return Work(type, "Ooze Magnet", "collecting ooze");
            case HeroPassiveType.pierceChance: return P(type, "Piercer", "Increases this hero's chance to fully pierce block by **", 0.05);
            case HeroPassiveType.piercePercent: return P(type, "Armor Breaker", "Increases how much block this hero's attacks pierce by **", 0.05);
            case HeroPassiveType.quester: return P(type, "Quester", "This hero has a ** chance to count quest progress twice", 0.05);
            case HeroPassiveType.reduceItemCooldownOnHit: return P(type, "Item Juggler", "Each hit by this hero cuts ** seconds off its item cooldown", 1, UpgradeDisplayType.flat);
            case HeroPassiveType.reduceSkillCooldownOnHit: return P(type, "Skill Juggler", "Each hit by this hero cuts ** seconds off a skill's cooldown", 1, UpgradeDisplayType.flat);
            case HeroPassiveType.reduxRegDamage: return P(type, "Thick Skinned", "This hero takes ** less damage from regular attacks", 0.03);
            case HeroPassiveType.reduxSkillDamage: return P(type, "Spell Ward", "This hero takes ** less damage from skills", 0.03);
            case HeroPassiveType.relicBoost: return Work(type, "Relic Keeper", "relic work");
            case HeroPassiveType.relicCharge: return P(type, "Charger", "This hero's relic charges ** faster", 0.05);
            case HeroPassiveType.researchBoost: return Work(type, "Scholar", "research");
            case HeroPassiveType.slimy: return P(type, "Slimy", "Increases the ooze earned from battles with this hero by **", 0.05);
            case HeroPassiveType.splashChance: return P(type, "Splasher", "Increases this hero's splash chance by **", 0.1);
            case HeroPassiveType.studyBoost: return Work(type, "Bookworm", "studying at the library");
            case HeroPassiveType.tavernBoost: return Work(type, "Barfly", "the tavern");
            default: return P(type, type.ToString(), "**", 0.05);
        }
    }
}
