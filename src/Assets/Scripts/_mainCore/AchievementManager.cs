/*
 * BuildCheeveDB fills GM.achievementData with groups of tiers whose requirements grow by a fixed
 * factor per tier, and some tiers carry a global bonus. SetupOnStartup matches the player's saved
 * groups to that data, so it must run after the build. CheckCheevProgress keeps one progress value
 * per group, copies it to every tier, and completes each tier that reaches its requirement. Some
 * group IDs also feed a combined group. The page methods show the visible groups a fixed number at
 * a time and summarize completion across all saved groups.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//"A cheese mints": builds the achievement database, counts progress toward each tier and shows them in pages.
public class AchievementManager : MonoBehaviour
{
    public GameManager GM;

    //groups whose value is a best-so-far, not a running total
    static readonly int[] bestValueGroups = { 640, 700 };

    [Header("Achievement Pages")]
    public Transform cheevBoxContainer;
    /// <summary>
    /// The number of text boxes found in Awake sets how many groups fit on one page.
    /// </summary>
    private TextMeshProUGUI[] cheevTexts;
    public Transform cheevIconContainer;
    /// <summary>
    /// There may be fewer icons than texts. The page code checks each icon index before using it.
    /// </summary>
    private Image[] cheevIcons;
    public TextMeshProUGUI pageText;
    public TextMeshProUGUI summaryText;
    public int currentPage;

    void Awake()
    {
        cheevTexts = cheevBoxContainer.GetComponentsInChildren<TextMeshProUGUI>();
        cheevIcons = cheevIconContainer.GetComponentsInChildren<Image>();
    }

    public void BuildCheeveDB()
    {
        // The list is cleared first, so building again replaces the groups instead of adding them
        // twice.
        GM.achievementData.Clear();
        const Feature none = Feature.none;
        // Arguments are the ID, name, description format, first requirement, growth factor, tier
        // count, required feature, and optional (tier, mod, amount) bonuses. Here the requirements
        // are 12, 24, 48 and so on up to 1,536 at the eighth tier.
        Group(1, "Idle Hands", "Keep the game running for {0} five minute stretches", 12, 2, 8, none);
        Group(50, "Battle Hardened", "Win {0} battles", 10, 3, 8, none);
        Group(250, "Quest Fest", "Complete {0} quests", 5, 2.5, 8, Feature.quests, (3, GlobalModTypes.questNewGenChance, 1.1), (5, GlobalModTypes.questRarity, 1.1), (7, GlobalModTypes.questRequirements, 1.1));
        Group(251, "Quest Procrastinator", "Let a quest board reset with quests unfinished {0} times", 3, 2.5, 6, Feature.quests);
        Group(450, "Friends in Low Places", "Gain {0} faction levels", 3, 2.5, 8, Feature.factions, (3, GlobalModTypes.xpFaction, 1.1), (7, GlobalModTypes.xpFaction, 1.1));
        Group(500, "Roll Call", "Look over your heroes and helpers {0} times", 3, 2, 8, none);
        // This group starts at tier 0, so its seven tiers run from 0 to 6, and every one of them
        // carries a hire-cost bonus.
        Group(505, "Union Busting", "Hire {0} heroes from the tavern", 1, 2, 7, Feature.tavern, (0, GlobalModTypes.heroHireCost, 0.95), (1, GlobalModTypes.heroHireCost, 0.95), (2, GlobalModTypes.heroHireCost, 0.95), (3, GlobalModTypes.heroHireCost, 0.95), (4, GlobalModTypes.heroHireCost, 0.95), (5, GlobalModTypes.heroHireCost, 0.95), (6, GlobalModTypes.heroHireCost, 0.95));
        Group(510, "Level Headed", "Gain {0} hero levels", 10, 3, 8, none);
        Group(530, "Class Act", "Gain {0} class levels", 5, 3, 8, none, (2, GlobalModTypes.xpClass, 1.1), (5, GlobalModTypes.xpClass, 1.1));
        Group(600, "Busy Bees", "Gain {0} activity levels", 10, 2.5, 10, none, (2, GlobalModTypes.xpActivity, 1.05), (4, GlobalModTypes.xpActivity, 1.05), (6, GlobalModTypes.xpActivity, 1.05), (8, GlobalModTypes.xpActivity, 1.05), (10, GlobalModTypes.xpActivity, 1.05));
        Group(640, "Damage Dealer", "Have one hero deal {0} damage per second in a battle", 100, 5, 8, none);
        Group(700, "Prestigious", "Prestige one hero {0} times", 1, 2, 10, none, (4, GlobalModTypes.prestigePoints, 1.1), (6, GlobalModTypes.trialDifficulty, 1.1), (8, GlobalModTypes.trialDifficulty, 1.1), (10, GlobalModTypes.trialDifficulty, 1.1));
        Group(710, "Point Hoarder", "Gain {0} prestige points", 100, 4, 10, none, (6, GlobalModTypes.prestigePoints, 1.1), (8, GlobalModTypes.prestigePoints, 1.1), (10, GlobalModTypes.prestigePoints, 1.1));
        Group(720, "Something From Nothing", "Prestige a hero {0} times without spending points", 1, 3, 5, none);
        Group(1050, "Overworld Wanderer", "Complete overworld maps {0} times", 5, 3, 8, none);
        Group(1060, "Dungeon Crawler", "Explore dungeon tiles, win or lose dungeon events and complete dungeons {0} times", 50, 3, 8, none, (2, GlobalModTypes.dungeonCooldown, 1.1), (4, GlobalModTypes.dungeonCooldown, 1.1), (7, GlobalModTypes.dungeonCooldown, 1.1));
        Group(1061, "Tile Counter", "Explore {0} dungeon tiles", 50, 3, 8, none);
        Group(1062, "Event Planner", "Succeed at {0} dungeon events", 10, 3, 8, none);
        Group(1063, "Event Horizon", "Fail {0} dungeon events", 10, 3, 6, none);
        Group(1070, "Secret Keeper", "Complete secret maps {0} times", 3, 3, 8, none, (2, GlobalModTypes.secretMapDiscoveryChance, 1.1), (4, GlobalModTypes.secretMapTravelSpeed, 1.1), (7, GlobalModTypes.secretMapEnemyNerf, 1.1));
        Group(1500, "Infinity and Beyond", "Finish {0} infinity portal runs", 10, 3, 8, Feature.infinityPortals, (2, GlobalModTypes.infPortalEntryCost, 1.1), (4, GlobalModTypes.infPortalFewerEnemies, 1.1), (7, GlobalModTypes.infPortalEnemyGrowth, 1.1));
        Group(1510, "Crowd Control", "Defeat {0} enemies in infinity portals", 100, 4, 8, none);
        Group(2100, "Item Junkie", "Use {0} items", 25, 3, 8, Feature.inventory, (3, GlobalModTypes.itemEffectiveness, 1.1));
        Group(2200, "Potion Hoarder", "Gain health potions {0} times", 10, 3, 8, Feature.inventory, (4, GlobalModTypes.itemDupeChance, 1.1));
        Group(2300, "Pack Rat", "Gain materials {0} times", 25, 3, 8, Feature.inventory);
        Group(3500, "Construction Crew", "Finish {0} constructions", 3, 2.5, 8, Feature.fortress, (2, GlobalModTypes.buildEfficiency, 1.1));
        Group(4050, "Alchemist Apprentice", "Run alchemy vats for {0} conversion ticks", 5, 3, 8, Feature.alchemy, (2, GlobalModTypes.alchMaxVatCapacity, 1.1), (4, GlobalModTypes.alchTransmuteSpeed, 1.1), (5, GlobalModTypes.alchTransmuteCost, 1.1), (6, GlobalModTypes.alchTransmogrifySpeed, 1.1), (7, GlobalModTypes.alchTransmogrifyCost, 1.1));
        Group(5100, "Smashy Smashy", "Do {0} blacksmith jobs", 10, 3, 8, Feature.blacksmith, (2, GlobalModTypes.blacksmithAllCosts, 1.1), (4, GlobalModTypes.freeRerollChance, 1.1), (6, GlobalModTypes.rerollQuality, 1.1));
        Group(5140, "Credit Where Due", "Earn apothecary credits from purchases, donations or paydays {0} times", 10, 3, 8, Feature.apothecary, (2, GlobalModTypes.apothCreditBonus, 1.1), (5, GlobalModTypes.apothDistillSpeed, 1.1));
        Group(5150, "Brew Crew", "Gain brewed usables {0} times", 10, 3, 8, Feature.apothecary, (2, GlobalModTypes.apothStockQty, 1.1), (5, GlobalModTypes.apothBrewSpeed, 1.1));
        Group(5160, "Shop Till You Drop", "Buy apothecary usables {0} times", 10, 3, 8, Feature.apothecary, (3, GlobalModTypes.apothPurchDiscount, 1.1), (6, GlobalModTypes.apothDistillEff, 1.1));
        Group(5190, "Storage Wars", "Use the apothecary storage {0} times", 10, 3, 8, Feature.apothecary, (3, GlobalModTypes.apothStorgeSpace, 1.1));
        // An amount of 1 still counts as a bonus, since only amounts above zero do.
        Group(5210, "Storage Fees", "Keep the apothecary storage for {0} five minute upkeep periods", 10, 3, 8, Feature.apothecary, (3, GlobalModTypes.apothBrewCost, 1.1), (6, GlobalModTypes.apothUpgradePoints, 1));
        Group(5220, "Market Maker", "Buy or trade at the bazaar {0} times", 10, 3, 8, Feature.bazaar);
        Group(5230, "Concentrate!", "Gain concentrated usables {0} times", 5, 3, 8, Feature.apothecary, (3, GlobalModTypes.apothBrewSpeed, 1.1), (6, GlobalModTypes.apothBrewSpeed, 1.1));
        Group(5240, "Trade Winds", "Make {0} bazaar trades", 5, 3, 8, Feature.bazaar, (3, GlobalModTypes.bazaarPurchQuality, 1.1), (5, GlobalModTypes.bazaarPurchQuantity, 1.1), (7, GlobalModTypes.bazaarTradeResetSpeed, 1.1));
        Group(5300, "Fusion Cuisine", "Fuse equipment {0} times", 5, 3, 8, Feature.blacksmith, (2, GlobalModTypes.fusionSpeed, 1.1), (4, GlobalModTypes.fusionCost, 1.1), (6, GlobalModTypes.fusionQuality, 1.1));
        Group(5400, "Crafty", "Craft equipment {0} times", 5, 3, 8, Feature.blacksmith, (2, GlobalModTypes.craftingSpeed, 1.1), (4, GlobalModTypes.craftRarity, 1.1), (6, GlobalModTypes.blacksmithAllCosts, 1.1));
        Group(6010, "Charged Up", "Level up artifacts {0} times", 5, 3, 8, Feature.artifacts);
        Group(6050, "Artifact Hunter", "Improve artifacts {0} times", 5, 2.5, 10, Feature.artifacts, (1, GlobalModTypes.artChargeAll, 1.1), (2, GlobalModTypes.artifactUpgCost, 1.1), (10, GlobalModTypes.artifactPower, 1.1));
        Group(7020, "Mission Accomplished", "Complete {0} expeditions", 5, 3, 8, Feature.expedition);
        Group(7050, "Far Far Away", "Finish {0} expeditions, won or lost", 5, 3, 8, Feature.expedition, (4, GlobalModTypes.expedMaxDistance, 1.1), (7, GlobalModTypes.expedSpeed, 1.1));
        Group(7100, "Failure Is an Option", "Fail {0} expeditions", 3, 2.5, 11, Feature.expedition, (5, GlobalModTypes.expedSuccess, 1.1), (11, GlobalModTypes.expedSuccess, 1.1));
        Group(8050, "Mad Science", "Run the research lab for {0} research ticks", 50, 3, 8, Feature.research, (5, GlobalModTypes.researchSpeed, 1.1), (6, GlobalModTypes.researchEfficiency, 1.1));
        Group(9050, "Blessed Be", "Receive {0} blessings", 5, 2.5, 11, Feature.blessings, (2, GlobalModTypes.blessingCost, 1.1), (6, GlobalModTypes.blessingPower, 1.1), (11, GlobalModTypes.blessingDuration, 1.1));
        Group(9550, "Deep Diver", "Complete {0} dungeon dives", 3, 2.5, 8, Feature.dungeonDiving, (4, GlobalModTypes.diveSpeed, 1.1), (8, GlobalModTypes.diveUpgPoints, 1.1));
        Group(10050, "Bookworm", "Finish {0} account book chapters", 3, 2.5, 8, Feature.library);
        Group(11050, "Green Thumb", "Harvest {0} garden plots", 5, 3, 8, Feature.garden, (4, GlobalModTypes.gardenHarvestAmount, 1.1), (6, GlobalModTypes.gardenSoilSturdiness, 1.1));
        Group(11060, "Harvest Moon", "Bring in {0} harvests", 5, 3, 8, Feature.garden, (2, GlobalModTypes.gardenHarvestAmount, 1.1), (4, GlobalModTypes.gardenPrepTime, 1.1));
        Group(11070, "Crop Rotation", "Reap {0} garden harvests", 5, 3, 8, Feature.garden, (2, GlobalModTypes.gardenPrepTime, 1.1), (6, GlobalModTypes.gardenHarvestAmount, 1.1));
        Group(11100, "Plant Collector", "Discover {0} plants", 2, 2, 8, Feature.garden, (4, GlobalModTypes.gardenEngineeringSpeed, 1.1), (6, GlobalModTypes.gardenReplantTime, 1.1));
        Group(12100, "Broken Dummies", "Break {0} training items", 3, 2.5, 8, Feature.dojo);
        Group(13100, "Relic Raiser", "Trigger relics {0} times", 3, 2.5, 8, Feature.relics, (4, GlobalModTypes.relicActivateCooldown, 1.1), (8, GlobalModTypes.relicTriggerTime, 1.1));
        Group(13110, "Relic Harvester", "Collect relic production {0} times", 3, 2.5, 8, Feature.relics, (4, GlobalModTypes.relicEquipCooldown, 1.1), (8, GlobalModTypes.relicCharge, 1.1));
        Group(13200, "Relic Keeper", "Keep the reliquary running for {0} minutes", 60, 3, 8, Feature.relics, (4, GlobalModTypes.relicDrawbackReduce, 1.1), (8, GlobalModTypes.relicPower, 1.1));
        Group(13210, "Overtime Relics", "Keep the reliquary open for {0} minutes", 60, 2.5, 9, Feature.relics, (1, GlobalModTypes.relicUpgPoints, 1), (3, GlobalModTypes.relicUpgPoints, 1), (5, GlobalModTypes.relicUpgPoints, 1), (7, GlobalModTypes.relicUpgPoints, 1), (9, GlobalModTypes.relicProduction, 1.1));
        Group(100050, "Explorer", "Spend {0} seconds exploring level 1 maps", 600, 4, 8, none);
        Group(100090, "Roamer Wrangler", "Catch {0} roamers", 5, 3, 8, none);
        Group(100100, "Roamer Rampage", "Catch roamers {0} times", 10, 3, 8, none);
        // Tiers 1 to 10 each have a bonus here, so no tier of this group gets the non-bonus value
        // that the other tiers get.
        Group(999999, "A Cheese Mint Collector", "Earn {0} a cheese mints", 5, 2, 10, none, (1, GlobalModTypes.allMullets, 1.05), (2, GlobalModTypes.allWood, 1.05), (3, GlobalModTypes.allOre, 1.05), (4, GlobalModTypes.allGems, 1.05), (5, GlobalModTypes.allOoze, 1.05),
            (6, GlobalModTypes.allRunestones, 1.05), (7, GlobalModTypes.allPrints, 1.05), (8, GlobalModTypes.allTurds, 1.05), (9, GlobalModTypes.platMulletChance, 1.05), (10, GlobalModTypes.mathFragments, 1.05));
    }

    void Group(int id, string name, string desc, double baseValue, double growth, int tiers, Feature feature, params (int tier, GlobalModTypes type, double amount)[] bonuses)
    {
        AchievementGroupData group = new AchievementGroupData(id, name, false, feature);
        group.icon = Resources.Load<Sprite>("Icons/UI/cheevs/" + id);
        // Group 505 numbers its tiers from 0, and every other group from 1. Either way the count
        // of tiers is the same.
        int first = id == 505 ? 0 : 1; // hire cost bonuses are read from tier 0 up
        for (int tier = first; tier < first + tiers; tier++)
        {
            // Each tier's requirement is the base times the growth factor raised to the tier's
            // distance from the first tier. Math.Round rounds half to even. Example (group 250:
            // base 5, growth 2.5): tier 1 is 5, tier 2 is 12.5 rounded to 12, and tier 3 is 31.25
            // rounded to 31.
            double required = Math.Round(baseValue * Math.Pow(growth, tier - first));
            (int tier, GlobalModTypes type, double amount) bonus = Array.Find(bonuses, b => b.tier == tier);
            // Array.Find returns a default tuple with an amount of 0 when no tier matches. The
            // amount test is therefore what tells a tier without a bonus.
            bool hasBonus = bonuses.Length > 0 && bonus.amount > 0;
            // The requirement is put into the description with thousand separators. A tier with a
            // bonus gets 0 in the fifth argument, and one without gets 1 + tier / 3 in integer
            // division: 1 for tiers 1 and 2, 2 for tiers 3 to 5, and 3 for tiers 6 to 8.
            group.achievementData.Add(new AchievementData(id, tier, string.Format(desc, required.ToString("n0")), hasBonus ? 0 : 1 + tier / 3, required, 0,
                hasBonus ? bonus.type : GlobalModTypes.none, hasBonus ? bonus.amount : 1, hasBonus ? DisplayConversions.Xmult(bonus.amount, 2) + " " + bonus.type : ""));
        }
        GM.achievementData.Add(group);
    }

    public void SetupOnStartup()
    {
        // Each group in the data is matched to a saved group by ID. Missing groups are created,
        // and existing ones are passed the current data through CheckForAddedCheevs.
        foreach (AchievementGroupData data in GM.achievementData)
        {
            AchievementGroup group = GM.player.achievements.Find(g => g.id == data.groupId);
            if (group == null) GM.player.achievements.Add(new AchievementGroup(data));
            else group.CheckForAddedCheevs(data);
        }
        // Startup always opens on the first page.
        currentPage = 0;
        UpdateCheevePage();
    }

    // value adds to the group's running total (an event with no value counts once), or is its new best
    public void CheckCheevProgress(int id, double value = 0)
    {
        AchievementGroupData data = GM.GetAchievementData(id);
        // An ID with no data, or no player yet, is ignored without recording anything.
        if (data == null || GM.player == null)
        {
            return;
        }
        AchievementGroup group = GM.player.achievements.Find(g => g.id == id);
        // Groups that first appear during play are created here, so progress is never lost for
        // want of a saved entry.
        if (group == null)
        {
            group = new AchievementGroup(data);
            GM.player.achievements.Add(group);
        }

        // Every tier holds the same progress, because the loop below writes it to all of them, so
        // the first tier stands for the whole group.
        double progress = group.achievements.Count == 0 ? 0 : group.achievements[0].completionProgress;
        // Groups 640 and 700 keep their best value, and the rest add to a running total. Example:
        // a total of 7 becomes 8 with a value of 0, or 10 with a value of 3. For group 640, a best
        // of 150 with a new value of 120 stays 150.
        progress = Array.IndexOf(bestValueGroups, id) >= 0 ? Math.Max(progress, value) : progress + (value > 0 ? value : 1);
        foreach (AchievementData tierData in data.achievementData)
        {
            Achievement cheev = group.GetCheevTier(tierData.tier);
            // Progress is written before the completed check, so completed tiers keep the same
            // running value as the others.
            cheev.completionProgress = progress;
            if (cheev.completed > 0) continue;
            // The shown progress is capped at the requirement, so the percentage never passes
            // full. Example: 10 toward 5 counts as 5 of 5.
            cheev.SetCompletionPercentage(Math.Min(progress, tierData.valueRequired), tierData.valueRequired);
            if (progress >= tierData.valueRequired)
            {
                cheev.Complete(GM, tierData, this);
                // Global bonuses are recalculated after each completed tier, so a tier's bonus
                // applies at once.
                GM.player.UpdateFrequentlyAccessedGlobalBonuses(GM);
            }
        }

        // Groups 1061 to 1069 also feed group 1060 with the same value. For example, exploring a
        // tile counts for both 1061 and 1060. The recursion ends because 1060 itself is outside
        // that range.
        if (id > 1060 && id < 1070) CheckCheevProgress(1060, value);
        // Completing or failing an expedition counts once toward 7050, since a value of 0 counts
        // as 1 there.
        if (id == 7020 || id == 7100) CheckCheevProgress(7050, 0);
    }

    List<AchievementGroupData> VisibleGroups()
    {
        // A group is visible when it is not hidden, and its required feature and unlock are each
        // either absent or unlocked.
        return GM.achievementData.FindAll(g => !g.hidden && (g.featureRequired == Feature.none || GM.player.GetFeature(g.featureRequired).unlocked)
            && (g.unlockRequired == Unlocks.none || GM.player.IsUnlocked(g.unlockRequired)));
    }

    public void ChangePage(int direction)
    {
        // Pages is the visible count divided by the page size, rounded up, and at least 1.
        // Example: 23 groups at 10 per page give (23 + 9) / 10 = 3. A direction of 0 only redraws
        // the page. Otherwise the page wraps: from page 0, -1 goes to (0 - 1 + 3) % 3 = 2.
        int pages = Math.Max(1, (VisibleGroups().Count + cheevTexts.Length - 1) / Math.Max(1, cheevTexts.Length));
        currentPage = direction == 0 ? currentPage : (currentPage + direction + pages) % pages;
        UpdateCheevePage();
    }

    public void UpdateCheevePage()
    {
        List<AchievementGroupData> groups = VisibleGroups();
        int pages = Math.Max(1, (groups.Count + cheevTexts.Length - 1) / Math.Max(1, cheevTexts.Length));
        // The page is pulled back if fewer groups are visible now than when it was chosen.
        currentPage = Math.Min(currentPage, pages - 1);
        int completed = 0, total = 0;
        // The summary counts every saved group, including ones that are hidden or locked from
        // view.
        foreach (AchievementGroup g in GM.player.achievements)
        {
            completed += g.HowManyComplete();
            total += g.GetTiersCount();
        }

        for (int i = 0; i < cheevTexts.Length; i++)
        {
            // Example: page 2 with 10 texts per page puts slot 3 at group index 23.
            int index = currentPage * cheevTexts.Length + i;
            bool shown = index < groups.Count;
            cheevTexts[i].gameObject.SetActive(shown);
            if (i < cheevIcons.Length) cheevIcons[i].gameObject.SetActive(shown);
            if (!shown) continue;

            AchievementGroupData data = groups[index];
            AchievementGroup group = GM.player.achievements.Find(g => g.id == data.groupId);
            // The number of completed tiers doubles as the index of the next tier to show.
            // Example: with 3 done, the page shows the fourth tier, data.achievementData[3]. When
            // all tiers are done, next is null and the text reads "All done!".
            int done = group == null ? 0 : group.HowManyComplete();
            AchievementData next = done < data.achievementData.Count ? data.achievementData[done] : null;
            cheevTexts[i].text = "<b>" + data.groupName + "</b> " + done + "/" + data.achievementData.Count + "\n"
                + (next == null ? "All done!" : next.description + " (" + DisplayConversions.Percentage(group.GetCheevTier(next.tier).percentComplete, 0) + ")");
            if (i < cheevIcons.Length) cheevIcons[i].sprite = data.icon;
        }

        // The page number is shown counting from 1, while currentPage counts from 0.
        pageText.text = (currentPage + 1) + " / " + pages;
        summaryText.text = completed + " of " + total + " a cheese mints";
    }
}
