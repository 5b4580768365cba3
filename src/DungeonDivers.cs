/*
 * Holds the saved state of the dungeon diving feature: bonus point counters, upgrade levels,
 * active dives and a reset timer. CalculateAddBonus and CalculateMultBonus map each global
 * modifier type to a fixed upgrade id and return that upgrade's value, floored for additive types.
 * The other Calculate methods write their totals onto GM.dungeonDiverMgr rather than returning
 * them: earned and spent upgrade points and the maximum number of divers. GetDiverUpgrade creates
 * any upgrade it cannot find and appends it, so lookups also grow the saved list. ResetAllUpgrades
 * removes entries with no data, zeroes non-permanent levels and recalculates spent points.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class DungeonDivers
{
    /// <summary>
    /// Incremented by DiveInstance.CompleteDive on a successful passive roll and added straight
    /// into the earned upgrade points.
    /// </summary>
    public int passivePoints;
    /// <summary>
    /// Incremented by DiveInstance.CompleteDive when talent 5070 rolls successfully; it is counted
    /// in earned points like passivePoints.
    /// </summary>
    public int talentPoints;

    /// <summary>
    /// Filled lazily by GetDiverUpgrade, so an upgrade that has never been looked up has no entry.
    /// </summary>
    public List<DiverUpgrade> diverUpgrades = new List<DiverUpgrade>();
    /// <summary>
    /// GetHeroDiveInstance searches this list by Hero reference; GetRandomDive picks from it.
    /// </summary>
    public List<DiveInstance> diveInstances = new List<DiveInstance>();

    public bool confirmUpgrades = true;

    /// <summary>
    /// ResetAllUpgrades sets this back to the same 86400 starting value.
    /// </summary>
    public float resetUpgradesTimer = 86400f;

    /// <summary>
    /// Additive bonuses are whole numbers: an upgrade value of 2.7 yields 2. Types not listed
    /// return 0, which adds nothing.
    /// </summary>
    public double CalculateAddBonus(GlobalModTypes type)
    {
        switch (type)
        {
            case GlobalModTypes.blacksmithUpgPoints:
                // A flat upgrade's value is level times valuePerLevel, so these totals grow
                // linearly with level before flooring.
                return Math.Floor(GetDiverUpgrade(1025).GetValue());
            case GlobalModTypes.buildingSpace:
                return Math.Floor(GetDiverUpgrade(2000).GetValue());
            case GlobalModTypes.expedUpgPoints:
                return Math.Floor(GetDiverUpgrade(1045).GetValue());
            case GlobalModTypes.maxInterventionPoints:
                return Math.Floor(GetDiverUpgrade(2030).GetValue());
            case GlobalModTypes.startingDungeonTickets:
                return Math.Floor(GetDiverUpgrade(3052).GetValue());
            case GlobalModTypes.talentPoints:
                return Math.Floor(GetDiverUpgrade(5010).GetValue());
            case GlobalModTypes.workerMax:
                return Math.Floor(GetDiverUpgrade(2013).GetValue());
            default:
                return 0;
        }
    }

    /// <summary>
    /// Most cases ignore the shared bonus and return one upgrade's value directly. Types not listed
    /// return 1, which leaves a product unchanged.
    /// </summary>
    public double CalculateMultBonus(GlobalModTypes type, GameManager GM)
    {
        //Get the other diveBoost bonus
        double bonus = 1;
        // For diveBoost itself the base stays 1; every other type starts from the global diveBoost
        // modifier.
        if (type != GlobalModTypes.diveBoost) { bonus = GM.GetGlobalModValue(GlobalModTypes.diveBoost, false, ModType.mult); }

        //Add bonus from dungeon diver upgrades
        bonus += GetDiverUpgrade(1).GetValue() - 1;

        //Add bonus from dungeon diver feature (1% per level)
        bonus += GM.dungeonDiverMgr.diverFeature.level * 0.01;

        switch (type)
        {
            case GlobalModTypes.adventureSpeed:
                return GetDiverUpgrade(3030).GetValue();
            case GlobalModTypes.allBlacksmithResources:
                return GetDiverUpgrade(1021).GetValue();
            case GlobalModTypes.apothCreditBonus:
                return GetDiverUpgrade(7012).GetValue();
            case GlobalModTypes.artChargeAll:
                return GetDiverUpgrade(1030).GetValue();
            case GlobalModTypes.artChargeRed:
                return GetDiverUpgrade(10310).GetValue();
            case GlobalModTypes.artChargeBlue:
                return GetDiverUpgrade(10311).GetValue();
            case GlobalModTypes.artChargeGreen:
                return GetDiverUpgrade(10312).GetValue();
            case GlobalModTypes.artChargeYellow:
                return GetDiverUpgrade(10313).GetValue();
            case GlobalModTypes.artChargePurple:
                return GetDiverUpgrade(10314).GetValue();
            case GlobalModTypes.artChargeOrange:
                return GetDiverUpgrade(10315).GetValue();
            case GlobalModTypes.artChargeWhite:
                return GetDiverUpgrade(10316).GetValue();
            case GlobalModTypes.artChargeBlack:
                return GetDiverUpgrade(10317).GetValue();
            case GlobalModTypes.artifactPower:
                return GetDiverUpgrade(1033).GetValue();
            case GlobalModTypes.artifactUpgCost:
                return GetDiverUpgrade(1031).GetValue();
            case GlobalModTypes.artSlotChargeSpeed:
                return GetDiverUpgrade(1032).GetValue();
            case GlobalModTypes.blacksmithAllCosts:
                return GetDiverUpgrade(1020).GetValue();
            case GlobalModTypes.buildEfficiency:
                return GetDiverUpgrade(2020).GetValue();
            case GlobalModTypes.buildSpeed:
                return GetDiverUpgrade(2010).GetValue();
            case GlobalModTypes.craftingSpeed:
                return GetDiverUpgrade(1023).GetValue();
            case GlobalModTypes.craftRarity:
                return GetDiverUpgrade(1024).GetValue();
            case GlobalModTypes.damageBoss:
                return GetDiverUpgrade(5033).GetValue();
            case GlobalModTypes.damageCrit:
                return GetDiverUpgrade(5031).GetValue();
            case GlobalModTypes.damageMagical:
                return GetDiverUpgrade(5035).GetValue();
            case GlobalModTypes.damagePhysical:
                return GetDiverUpgrade(5034).GetValue();
            case GlobalModTypes.damagePsionic:
                return GetDiverUpgrade(5036).GetValue();
            case GlobalModTypes.damageRegular:
                return GetDiverUpgrade(5030).GetValue();
            case GlobalModTypes.damageSplash:
                return GetDiverUpgrade(5032).GetValue();
            case GlobalModTypes.defendCrit:
                return GetDiverUpgrade(5041).GetValue();
            case GlobalModTypes.defendMagical:
                return GetDiverUpgrade(5045).GetValue();
            case GlobalModTypes.defendPhysical:
                return GetDiverUpgrade(5044).GetValue();
            case GlobalModTypes.defendPsionic:
                return GetDiverUpgrade(5046).GetValue();
            case GlobalModTypes.defendRegular:
                return GetDiverUpgrade(5040).GetValue();
            case GlobalModTypes.defendSkill:
                return GetDiverUpgrade(5043).GetValue();
            case GlobalModTypes.chanceDeflect:
                return GetDiverUpgrade(5042).GetValue();
            // diveBoost returns the combined bonus itself, 1.8 in the example above.
            case GlobalModTypes.diveBoost:
                return bonus;
            case GlobalModTypes.diveCombatPower:
                // These types get only the square root of the bonus: 1.8 becomes about 1.342, a
                // weaker effect than the full boost.
                return Math.Sqrt(bonus);
            case GlobalModTypes.diveFeatureXP:
                return Math.Sqrt(bonus);
            case GlobalModTypes.diveHeroXP:
                return Math.Sqrt(bonus);
            case GlobalModTypes.diveNormalRewards:
                // Combines the bonus with two reward upgrades; e.g. 1.8 × 1.2 × 1.1 = 2.376 before
                // any building effect.
                double value = bonus * GetDiverUpgrade(7000).GetValue() * GetDiverUpgrade(7010).GetValue();
                // Building upgrade 2 multiplies the result only once its level is above 0, so a
                // level-0 building cannot change the reward.
                if (GM.dungeonDiverMgr.GetDiverBuilding().GetBuildingUpgrade(2).level > 0)
                { value *= GM.dungeonDiverMgr.GetDiverBuilding().GetBuildingUpgrade(2).effectAmount; }

                return value;
            case GlobalModTypes.diveSpecialRewards:
                // Same pattern as normal rewards, using upgrades 1000 and 1010 and building
                // upgrade 1.
                double value2 = bonus * GetDiverUpgrade(1000).GetValue() * GetDiverUpgrade(1010).GetValue();
                if (GM.dungeonDiverMgr.GetDiverBuilding().GetBuildingUpgrade(1).level > 0)
                { value2 *= GM.dungeonDiverMgr.GetDiverBuilding().GetBuildingUpgrade(1).effectAmount; }

                return value2;
            case GlobalModTypes.diveSpeed:
                // Dive speed multiplies three upgrades with the bonus, plus building upgrade 3
                // once it has a level.
                double value3 = bonus * GetDiverUpgrade(3000).GetValue() * GetDiverUpgrade(3021).GetValue() * GetDiverUpgrade(3022).GetValue();
                if (GM.dungeonDiverMgr.GetDiverBuilding().GetBuildingUpgrade(3).level > 0)
                { value3 *= GM.dungeonDiverMgr.GetDiverBuilding().GetBuildingUpgrade(3).effectAmount; }

                return value3;
            case GlobalModTypes.diveTimeFloor:
                // Dive time modifiers use the square-rooted bonus times one upgrade; with bonus
                // 1.8 and an upgrade value of 1.1, about 1.476.
                return Math.Sqrt(bonus) * GetDiverUpgrade(3020).GetValue();
            case GlobalModTypes.diveTimeIncreasePerCompetion:
                return Math.Sqrt(bonus) * GetDiverUpgrade(3010).GetValue();
            case GlobalModTypes.dungeonEventSuccess:
                return GetDiverUpgrade(3050).GetValue();
            case GlobalModTypes.dungeonTicketChance:
                return GetDiverUpgrade(3051).GetValue();
            case GlobalModTypes.expedCost:
                return GetDiverUpgrade(1041).GetValue();
            case GlobalModTypes.expedMaxDistance:
                return GetDiverUpgrade(1042).GetValue();
            case GlobalModTypes.expedRewards:
                return GetDiverUpgrade(1043).GetValue();
            case GlobalModTypes.expedSpeed:
                return GetDiverUpgrade(1040).GetValue();
            case GlobalModTypes.expedSuccess:
                return GetDiverUpgrade(1044).GetValue();
            case GlobalModTypes.foremanLearnSpeed:
                return GetDiverUpgrade(2022).GetValue();
            case GlobalModTypes.fusionQuality:
                return GetDiverUpgrade(1026).GetValue();
            case GlobalModTypes.gems:
                return GetDiverUpgrade(7060).GetValue();
            case GlobalModTypes.gems2:
                return GetDiverUpgrade(7061).GetValue();
            case GlobalModTypes.gems3:
                return GetDiverUpgrade(7062).GetValue();
            case GlobalModTypes.gems4:
                return GetDiverUpgrade(7063).GetValue();
            case GlobalModTypes.gems5:
                return GetDiverUpgrade(7064).GetValue();
            case GlobalModTypes.gems6:
                return GetDiverUpgrade(7065).GetValue();
            case GlobalModTypes.allGems:
                return GetDiverUpgrade(7066).GetValue();
            case GlobalModTypes.heroHireCost:
                return GetDiverUpgrade(7100).GetValue();
            case GlobalModTypes.infPortalEnemyGrowth:
                return GetDiverUpgrade(3062).GetValue();
            case GlobalModTypes.infPortalEntryCost:
                return GetDiverUpgrade(3061).GetValue();
            case GlobalModTypes.infPortalFewerEnemies:
                return GetDiverUpgrade(3060).GetValue();
            case GlobalModTypes.interventionExecutionSpeed:
                return GetDiverUpgrade(2031).GetValue();
            case GlobalModTypes.interventionPointRegen:
                return GetDiverUpgrade(2032).GetValue();
            case GlobalModTypes.mathFragments:
                return GetDiverUpgrade(7011).GetValue();
            case GlobalModTypes.mullets:
                return GetDiverUpgrade(7040).GetValue();
            case GlobalModTypes.mullets2:
                return GetDiverUpgrade(7041).GetValue();
            case GlobalModTypes.mullets3:
                return GetDiverUpgrade(7042).GetValue();
            case GlobalModTypes.mullets4:
                return GetDiverUpgrade(7043).GetValue();
            case GlobalModTypes.allMullets:
                return GetDiverUpgrade(7044).GetValue();
            case GlobalModTypes.ooze:
                return GetDiverUpgrade(7020).GetValue();
            case GlobalModTypes.ooze2:
                return GetDiverUpgrade(7021).GetValue();
            case GlobalModTypes.ooze3:
                return GetDiverUpgrade(7022).GetValue();
            case GlobalModTypes.ooze4:
                return GetDiverUpgrade(7023).GetValue();
            case GlobalModTypes.ooze5:
                return GetDiverUpgrade(7024).GetValue();
            case GlobalModTypes.ooze6:
                return GetDiverUpgrade(7025).GetValue();
            case GlobalModTypes.allOoze:
                return GetDiverUpgrade(7026).GetValue();
            case GlobalModTypes.ore:
                return GetDiverUpgrade(7050).GetValue();
            case GlobalModTypes.ore2:
                return GetDiverUpgrade(7051).GetValue();
            case GlobalModTypes.ore3:
                return GetDiverUpgrade(7052).GetValue();
            case GlobalModTypes.ore4:
                return GetDiverUpgrade(7053).GetValue();
            case GlobalModTypes.ore5:
                return GetDiverUpgrade(7054).GetValue();
            case GlobalModTypes.ore6:
                return GetDiverUpgrade(7055).GetValue();
            case GlobalModTypes.allOre:
                return GetDiverUpgrade(7056).GetValue();
            case GlobalModTypes.prints:
                return GetDiverUpgrade(7080).GetValue();
            case GlobalModTypes.prints2:
                return GetDiverUpgrade(7081).GetValue();
            case GlobalModTypes.prints3:
                return GetDiverUpgrade(7082).GetValue();
            case GlobalModTypes.prints4:
                return GetDiverUpgrade(7083).GetValue();
            case GlobalModTypes.prints5:
                return GetDiverUpgrade(7084).GetValue();
            case GlobalModTypes.prints6:
                return GetDiverUpgrade(7085).GetValue();
            case GlobalModTypes.allPrints:
                return GetDiverUpgrade(7086).GetValue();
            case GlobalModTypes.resourceCap:
                return GetDiverUpgrade(2021).GetValue();
            case GlobalModTypes.runestones:
                return GetDiverUpgrade(7070).GetValue();
            case GlobalModTypes.runestones2:
                return GetDiverUpgrade(7071).GetValue();
            case GlobalModTypes.runestones3:
                return GetDiverUpgrade(7072).GetValue();
            case GlobalModTypes.runestones4:
                return GetDiverUpgrade(7073).GetValue();
            case GlobalModTypes.runestones5:
                return GetDiverUpgrade(7074).GetValue();
            case GlobalModTypes.runestones6:
                return GetDiverUpgrade(7075).GetValue();
            case GlobalModTypes.allRunestones:
                return GetDiverUpgrade(7076).GetValue();
            case GlobalModTypes.salvageTierBoost:
                return GetDiverUpgrade(1022).GetValue();
            case GlobalModTypes.secretMapDiscoveryChance:
                return GetDiverUpgrade(3041).GetValue();
            case GlobalModTypes.secretMapEnemyNerf:
                return GetDiverUpgrade(3042).GetValue();
            case GlobalModTypes.secretMapTravelSpeed:
                return GetDiverUpgrade(3040).GetValue();
            case GlobalModTypes.wood:
                return GetDiverUpgrade(7030).GetValue();
            case GlobalModTypes.wood2:
                return GetDiverUpgrade(7031).GetValue();
            case GlobalModTypes.wood3:
                return GetDiverUpgrade(7032).GetValue();
            case GlobalModTypes.wood4:
                return GetDiverUpgrade(7033).GetValue();
            case GlobalModTypes.wood5:
                return GetDiverUpgrade(7034).GetValue();
            case GlobalModTypes.wood6:
                return GetDiverUpgrade(7035).GetValue();
            case GlobalModTypes.allWood:
                return GetDiverUpgrade(7036).GetValue();
            case GlobalModTypes.workerEffectiveness:
                return GetDiverUpgrade(2012).GetValue();
            case GlobalModTypes.workerGainTime:
                return GetDiverUpgrade(2011).GetValue();
            case GlobalModTypes.xpActivity:
                return GetDiverUpgrade(5023).GetValue();
            case GlobalModTypes.xpClass:
                return GetDiverUpgrade(5022).GetValue();
            case GlobalModTypes.xpFeature:
                return GetDiverUpgrade(5024).GetValue();
            case GlobalModTypes.xpHero:
                return GetDiverUpgrade(5020).GetValue();
            case GlobalModTypes.xpSkill:
                return GetDiverUpgrade(5021).GetValue();
            default:
                // Neutral multiplier for any type this feature does not modify.
                return 1;
        }
    }

    /// <summary>
    /// Rebuilds every point total from scratch, so it can be called repeatedly without double
    /// counting.
    /// </summary>
    public void CalculateEarnedUpgradePoints(GameManager GM)
    {
        // All totals are zeroed first because the loops below add onto them with +=.
        GM.dungeonDiverMgr.pointsFromCompletions = 0;
        GM.dungeonDiverMgr.pointsFromFeature = 0;
        GM.dungeonDiverMgr.pointsFromHeroes = 0;
        GM.dungeonDiverMgr.pointsFromBuilding = 0;
        GM.dungeonDiverMgr.earnedUpgPoints = 0;
        GM.dungeonDiverMgr.pointsFromGlobalMod = 0;

        // Feature level L contributes 10 × (0 + 1 + … + L); level 4 gives 100.
        GM.dungeonDiverMgr.pointsFromFeature = GetFeaturePointValue(GM.dungeonDiverMgr.diverFeature.level);

        foreach (Hero item in GM.player.heroes)
        {
            // Each hero's dive activity level adds points independently, so more heroes means more
            // points.
            GM.dungeonDiverMgr.pointsFromHeroes += GetHeroPointValue(item.GetActivityProgress(Activities.dungeonDive).level);
        }

        foreach (Map map in GM.player.maps.dungeons)
        {
            MapData data = MapDB.GetMapData(MapType.dungeon, map.mapLevel);
            // Dungeons with no MapData are skipped; each other dungeon adds its per-completion
            // value times its dive completion count, e.g. 3 × 12 = 36.
            if (data != null) { GM.dungeonDiverMgr.pointsFromCompletions += data.pointsPerCompletion * System.Convert.ToInt32(map.metrics.GetMetricValue(MetricType.diveCompletions)); }
        }

        // Stored on the manager on its own; the sum on the next line does not include it.
        GM.dungeonDiverMgr.pointsFromBuilding = System.Convert.ToInt32(GM.dungeonDiverMgr.GetDiverBuilding().GetBuildingUpgradeEffectAmount(4, true));

        int prebonusPoints = GM.dungeonDiverMgr.pointsFromCompletions + GM.dungeonDiverMgr.pointsFromFeature + GM.dungeonDiverMgr.pointsFromHeroes + passivePoints + talentPoints;
        // Only the global flat bonus is multiplied, not the base points: with a base of 100, flat
        // 20 and mult 1.5 the total is 100 + 30 = 130. Convert.ToInt32 rounds a double to the
        // nearest integer, with halves going to the even number.
        int totalEarned = System.Convert.ToInt32((prebonusPoints) + GM.GetGlobalModValue(GlobalModTypes.diveUpgPoints, true, ModType.flat) * GM.GetGlobalModValue(GlobalModTypes.diveUpgPoints, true, ModType.mult));

        // Reported as the non-base share: the global modifier's extra points plus passive and
        // talent points. In the example with 2 passive and 1 talent point, 30 + 2 + 1 = 33.
        GM.dungeonDiverMgr.pointsFromGlobalMod = (totalEarned - prebonusPoints) + passivePoints + talentPoints;

        GM.dungeonDiverMgr.earnedUpgPoints = totalEarned;
    }

    public void CalculateMaxDivers(GameManager GM)
    {
        // Base diver capacity comes from building upgrade 0's effect amount.
        GM.dungeonDiverMgr.maxDivers = System.Convert.ToInt32(GM.dungeonDiverMgr.GetDiverBuilding().GetBuildingUpgrade(0).effectAmount);

        // Each of these three upgrades gives exactly one extra diver once owned at level 1 or
        // higher; further levels add nothing more here.
        if (GetDiverUpgrade(5000).level >= 1)
        { GM.dungeonDiverMgr.maxDivers += 1; }

        if (GetDiverUpgrade(2040).level >= 1)
        { GM.dungeonDiverMgr.maxDivers += 1; }

        if (GetDiverUpgrade(7120).level >= 1)
        { GM.dungeonDiverMgr.maxDivers += 1; }

        // Each purchase of item 195 adds one more slot.
        GM.dungeonDiverMgr.maxDivers += GM.player.GetPurchase(195).purchased;

        // Updates the on-screen count, so with 2 active dives and a maximum of 5 it reads "2 / 5".
        GM.dungeonDiverMgr.numDiversText.text = GM.player.dungeonDivers.diveInstances.Count.ToString() + " / " + GM.dungeonDiverMgr.maxDivers;
    }

    /// <summary>
    /// Recomputes the spent total from each upgrade's current level instead of tracking spending as
    /// it happens.
    /// </summary>
    public void CalculateSpentUpgradePoints(GameManager GM)
    {
        GM.dungeonDiverMgr.usedUpgPoints = 0;
        foreach (DiverUpgrade item in diverUpgrades)
        {
            GM.dungeonDiverMgr.usedUpgPoints += item.DetermineSpentPoints();
        }
    }

    /// <summary>
    /// Returns null only for id 0. Any other id, even one with no data, gets a new upgrade added to
    /// the saved list, so callers here can call GetValue without a null check.
    /// </summary>
    public DiverUpgrade GetDiverUpgrade(int id)
    {
        if (id == 0) { return null; }

        DiverUpgrade upg = diverUpgrades.Find(upgrade => upgrade.id == id);
        if (upg != null) { return upg; }

        // The constructor loads the upgrade's data and its default unlock state before it is
        // stored.
        upg = new DiverUpgrade(id);
        diverUpgrades.Add(upg);
        return upg;
    }

    /// <summary>
    /// Matches by object reference on the non-serialized hero field, so it finds a dive only after
    /// that field has been assigned.
    /// </summary>
    public DiveInstance GetHeroDiveInstance(Hero hero)
    {
        foreach (DiveInstance item in diveInstances)
        {
            if (item.hero == hero) { return item; }
        }

        return null;
    }

    /// <summary>
    /// Sum of i × 10 for i from 0 to level, which is 5 × level × (level + 1); level 0 gives 0.
    /// </summary>
    public int GetFeaturePointValue(int level)
    {
        int points = 0;
        for (int i = 0; i <= level; i++)
        {
            points += i * 10;
        }

        return points;
    }

    /// <summary>
    /// Adds level − 1 once per level, giving level × (level − 1): level 4 gives 12, and levels 0
    /// and 1 give 0.
    /// </summary>
    public int GetHeroPointValue(int level)
    {
        int points = 0;
        for (int i = 0; i < level; i++)
        {
            points += (level - 1);
        }

        return points;
    }

    public DiveInstance GetRandomDive()
    {
        // An empty list returns null instead of asking the helper to pick from nothing.
        if (diveInstances.Count == 0) { return null; }

        return CustomFunctions.GetRandomItemInList(diveInstances);
    }

    public void ResetAllUpgrades(GameManager GM)
    {
        //This is in case there are any upgrades in the list that don't exist in the actual list
        List<DiverUpgrade> removeList = new List<DiverUpgrade>();

        // Removing entries inside this foreach would throw InvalidOperationException, so they are
        // collected in removeList and removed afterwards.
        foreach (DiverUpgrade item in diverUpgrades)
        {
            DiverUpgradeData data = DiverUpgradeData.GetDiverUpgradeData(item.id);
            if (data == null)
            {
                // Entries whose id has no data are dropped, so CalculateSpentUpgradePoints and
                // later lookups never see them.
                removeList.Add(item);
            }
            else
            {
                //Don't reset the permanent upgrades
                if (!data.permanent && item.level > 0)
                {
                    // Only non-permanent upgrades with a level are zeroed; permanent upgrades keep
                    // their level and still count as spent.
                    item.level = 0;

                    //Reset global mods to defaults
                    GM.GetGlobalModValue(data.upgradeType, true, data.modType);
                }
            }
        }

        foreach (DiverUpgrade delItem in removeList)
        {
            diverUpgrades.Remove(delItem);
        }

        // Runs after the levels are cleared so the spent total reflects only permanent upgrades.
        CalculateSpentUpgradePoints(GM);
        resetUpgradesTimer = 86400f;
    }
}
