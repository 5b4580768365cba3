/*
 * Applies a span of offline time to the player's game state and fills a summary panel with the
 * results. CalculateOfflineProgress is the one entry point. It first works out the adventure
 * party's map completions, kills, hero experience, resources and item drops. It then runs the same
 * duration through each unlocked feature in a fixed order, from fortress and tavern through
 * research, garden and relics, and shows a results box for those that report changes. Resource
 * gains are pooled in resourcesGained and credited to the player only after the fortress step,
 * then cleared. The other methods are helpers for merging gains, scaling by map and combat level,
 * class experience overflow and the build queue.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static UserDataContainers;

public class OfflineProgress : MonoBehaviour
{
    public GameManager GM;
    public TextMeshProUGUI mapCompsAndKillsText;

    /// <summary>
    /// Index into the per-hero UI arrays. It is reset and advanced by the hero loop, then reused by
    /// the dungeon dive section, so both walk GM.player.heroes in the same order and fill the same
    /// slots.
    /// </summary>
    public int currentHero = 0;
    [Header("Hero box")]
    public TextMeshProUGUI additionalHeroText;
    public Image[] heroImage;
    public Image[] heroActivityImage;
    public Image[] heroXpImage;
    public TextMeshProUGUI[] heroXpText;
    public Transform[] levelupImage;
    public TMP_Text[] levelupText;
    public Sprite regXpIcon;
    public Sprite activtyXpIcon;

    [Header("Equipment box")]
    public TextMeshProUGUI additionalitemsText;
    public Transform equipmentBox;
    public Image[] equipmentImage;
     
    [Header("Resources Box")]
    public TextMeshProUGUI additionalResourcesText;
    public Transform resGainedGrid;
    public PopupHolder[] resGainedBoxes;
    /// <summary>
    /// Applied on top of the time ratio for resources, events and kills. With 0.75, a map that paid
    /// 1000 of a resource over its recorded online time pays 750 for the same length of offline
    /// time.
    /// </summary>
    public double offlineProgressMult = 0.75; //75% of what would be earned online gets earned offline

    [Header("Feature Objects")]
    public Transform workerFeature;
    public Transform fortressFeature;
    public Transform tavernFeature;
    public Transform alchemistFeature;
    public Transform blacksmithFeature;
    public Transform artifactFeature;
    public Transform expeditionFeature;
    public Transform researchFeature;
    public Transform blessingsFeature;
    public Transform diveFeature;
    public Transform libraryFeature;
    public Transform gardenFeature;
    public Transform dojoFeature;
    public Transform relicFeature;

    [Header("Feature Text")]
    public TextMeshProUGUI workerResults;
    public TextMeshProUGUI fortressResults;
    public TextMeshProUGUI tavernResults;
    public TextMeshProUGUI alchemistResults;
    public TextMeshProUGUI blacksmithResults;
    public TextMeshProUGUI artifactResults;
    public TextMeshProUGUI expeditionResults;
    public TextMeshProUGUI researchResults;
    public TextMeshProUGUI blessingResults;
    public TextMeshProUGUI diveResults;
    public TextMeshProUGUI libraryResults;
    public TextMeshProUGUI gardenResults;
    public TextMeshProUGUI dojoResults;
    public TMP_Text relicResults;

    [Header("Saved Numbers")]  //these should not be saved
    private int buildingsCompleted;
    /// <summary>
    /// Accumulator merged by resource type through AddResourceToGains during one
    /// CalculateOfflineProgress call. It is emptied at the end of that call after every entry has
    /// been credited and displayed.
    /// </summary>
    public List<Resource> resourcesGained = new List<Resource>();

    public void Awake()
    {
        // Caches the slot components once. Images come from equipmentBox and its children and
        // PopupHolders from resGainedGrid, so the number of display slots is whatever the prefab
        // holds.
        equipmentImage = equipmentBox.GetComponentsInChildren<Image>();
        resGainedBoxes = resGainedGrid.GetComponentsInChildren<PopupHolder>();

        // Seeds two zero-amount entries so these types are already in the list before any gain.
        // The Clear at the end of CalculateOfflineProgress removes them, so later calls start from
        // an empty list.
        resourcesGained.Add(new Resource(ResourceType.mullets));
        resourcesGained.Add(new Resource(ResourceType.mullets5));
    }

    /// <summary>
    /// effectiveDuration is in seconds. boughtTime marks an instant-progress purchase rather than
    /// real time away: it adds to the player's bought time, replaces the offline and boost texts,
    /// and skips hero countdowns. Every step below uses the same duration unless it says otherwise.
    /// </summary>
    public void CalculateOfflineProgress(float effectiveDuration, bool boughtTime = false)
    {
        //initial variables
        if (effectiveDuration <= 1f)
        {
            // Durations of one second or less, including zero or negative values, are raised to 1
            // so the later divisions and per-feature timers always get a positive span.
            effectiveDuration = 1f;
        }

        if (boughtTime)
        {
            GM.player.boughtTime += effectiveDuration;
            GM.offlineTimeText.text = "You were awarded " + DisplayConversions.FormatTime_D_H_M_S(effectiveDuration, 2) + " instant offline progress";
            GM.boostTimeText.text = "No adventure boost time increase";
        }

        // The adventure party sets the party size used to split kills. A size of zero skips the
        // whole map section and leaves mapToUse and mapDataToUse null, which the item drop steps
        // check for.
        Party partyToUse = GM.heroMgr.GetParty(Activities.adventure);
        int partySize = partyToUse.GetPartySize();
        buildingsCompleted = 0;
        float numberOfCompletions = 0;
        double eventGains = 0;
        double killsTotal = 0;
        Map mapToUse = null;
        MapData mapDataToUse = null;
        // Relic levels are sampled here, before any hero gains relic charge below. The relic
        // section at the end can then report levels gained as the difference.
        int relicLevelStart = 0;

        if (GM.player.GetFeature(Feature.relics).unlocked)
        {
            relicLevelStart = GM.player.reliquary.GetTotalRelicLevels();
        }

        float effectiveDurationForAdventureActivity = effectiveDuration;

        if (GM.player.wipeoutTimer > 0) //counts down swoon timer first, then uses remainders for exp, etc.
        {
            // The swoon timer is paid out of the adventure time first. Example: duration 600 with
            // 200 left gives 400 seconds of adventuring, and the timer goes to -400, clamped to 0.
            // Duration 100 with 300 left gives 0 seconds and leaves 200 on the timer.
            // Non-adventure features still use the full duration.
            effectiveDurationForAdventureActivity = Mathf.Max(0f, effectiveDurationForAdventureActivity - GM.player.wipeoutTimer);
            GM.player.wipeoutTimer -= effectiveDuration;

            if (GM.player.wipeoutTimer < 0)
            {
                GM.player.wipeoutTimer = 0;
            }
        }

        //adventure portion
        if (partySize > 0)
        {
            //feat
            mapToUse = FindMapUsedForGains(GM.adventureMgr.curMap);
            // Map data is looked up by the chosen map's level. The combat nerf is computed before
            // the completion count because both completions and the resource time ratio are scaled
            // by it.
            mapDataToUse = MapDB.GetMapData(MapType.overworld, mapToUse.mapLevel);
            mapToUse.metrics.UpdateMetric(MetricType.durationOffline, effectiveDurationForAdventureActivity);
            double combatLevelNerf = DeterminePartyCombatLevelNerf(mapToUse);
            int mapNumberOfCompletions = (int)mapToUse.metrics.GetMetricValue(MetricType.completions);

            if (mapNumberOfCompletions == 0)
            {
                numberOfCompletions = 0; //i don't know why this neds to be here but it's causing infinity errors
            }
            else
            {
                // Offline completions equal the adventure time divided by the estimated seconds
                // per run, times the nerf. Example: 3600 s, an estimate of 100 s and a nerf of 1
                // give 36 completions. The fractional part is kept here and floored later for
                // display and counters.
                numberOfCompletions = effectiveDurationForAdventureActivity / (float)DetermineMapCompletionDurationValue(mapToUse) * (float)combatLevelNerf;
            }

            //resources gained

            double timeMult = effectiveDurationForAdventureActivity / mapToUse.metrics.GetMetricValue(MetricType.durationTotal) * combatLevelNerf;

            foreach (Resource res in mapToUse.allTimeResourceRewards)
            {
                // Each resource ever earned on the map is scaled by timeMult and
                // offlineProgressMult. Amounts under 1 are dropped rather than pooled, so small
                // fractional gains disappear.
                double resAmount = timeMult * mapToUse.GetMapResourceReward(res.type).amount * offlineProgressMult;

                if (resAmount < 1.0)
                {
                    continue;
                }

                Resource newRes = new Resource(res.type, resAmount);
                AddResourceToGains(newRes);
            }

            //feat
            eventGains = timeMult * mapToUse.metrics.GetMetricValue(MetricType.events) * offlineProgressMult * combatLevelNerf;

            killsTotal = timeMult * mapToUse.metrics.GetMetricValue(MetricType.kills) * offlineProgressMult * combatLevelNerf;

            if (Double.IsNaN(killsTotal))
            {
                // NaN can come from 0/0 in timeMult, for example zero adventure time on a map with
                // zero recorded duration. The kill total is replaced by a small positive value
                // instead, which floors to zero kills in every integer use below.
                killsTotal = 0.01;
            }

            int wholeNumOfCompletions = Mathf.FloorToInt(numberOfCompletions);
            mapCompsAndKillsText.text = "You completed " + mapDataToUse.mapName + " " + wholeNumOfCompletions.ToString() + " times and killed " + killsTotal.ToString("n0") + " enemies";

            int plantulonCompletionsCap = mapToUse.GetPlatMulletCompletionsCap();
            double plantulons = 0;

            // Completion bonuses are paid only up to the map's completion cap. Example with cap 10
            // and a reward r: 4 prior plus 5 new stays within the cap and pays 5r. 7 prior plus 5
            // new passes the cap and pays only the 3 remaining, 3r. 10 or more prior pays nothing.
            if (mapNumberOfCompletions + wholeNumOfCompletions <= plantulonCompletionsCap)
            {
                plantulons = wholeNumOfCompletions * mapToUse.CalculatePlatMulletCompletionReward(true);
            }
            else if (mapNumberOfCompletions < plantulonCompletionsCap)
            {
                plantulons = (plantulonCompletionsCap - mapNumberOfCompletions) * mapToUse.CalculatePlatMulletCompletionReward(true);
            }

            if (plantulons >= 1)
            {
                Resource mulletRes = new Resource(ResourceType.mullets5, plantulons);
                AddResourceToGains(mulletRes);
            }

            // Completion metrics are raised only after the plantulon calculation, which needs the
            // pre-offline count.
            mapToUse.metrics.UpdateMetric(MetricType.completions, wholeNumOfCompletions);

            //feat
            GM.cheevMgr.CheckCheevProgress(1050, 0); //track number of offline completions
            GM.player.quester.ApplyQuestProgress(QuestType.overworldCompletions, wholeNumOfCompletions);
        }
        else
        {
            mapCompsAndKillsText.text = "You had no explorers so no maps were completed nor enemies killed";
        }

        //Hero gains

        GM.borkIndexText.text = "27";
        // Adventure heroes share kill experience evenly by party size, weighted by average level
        // over their own level. Example: 1000 kills across 4 heroes gives 250 each. An average
        // level of 20 and a hero at level 10 gives 500 experience, so lower-level heroes get more.
        double baseHeroActivityGains = partyToUse.AverageRegularExpLevel();
        double hkilldivided = (killsTotal / partySize);
        currentHero = 0;

        foreach (Hero hero in GM.player.heroes)
        {
            // Heroes beyond the number of display slots are skipped entirely, including their
            // experience and countdowns. The count left out is shown in additionalHeroText below.
            if (currentHero >= heroImage.Length)
            {
                break;
            }

            //paginate the entity through all the needed durations
            if (!boughtTime)
            {
                // Countdowns only advance for real elapsed time, not for purchased instant
                // progress.
                hero.AdjustCountdowns(effectiveDuration);
            }

            int shownLevels = 0;

            heroImage[currentHero].gameObject.SetActive(true); //we know there are heroes so enable the display
            heroImage[currentHero].sprite = Resources.Load<Sprite>("Avatars/" + hero.avatar);
            heroActivityImage[currentHero].sprite = Resources.Load<Sprite>("Icons/Activities/" + hero.activity);
            Activity activityToGainIn = hero.GetActivityProgress(hero.activity);
            double heroExpState = 0;

            // Dungeon divers and heroes waiting for a trial earn no activity experience here; dive
            // experience is handled by the dungeon diving step later. Level gains in the current
            // activity are captured for the level-up badge.
            if (hero.activity != Activities.dungeonDive && hero.activity != Activities.waitingForTrial)
            {
                int originalLevel = activityToGainIn.level;
                heroExpState = hero.GainActivityExp(hero.activity, effectiveDuration, GM, false);

                if (activityToGainIn.level > originalLevel)
                {
                    shownLevels = activityToGainIn.level - originalLevel;
                }
            }

            if (hero.activity == Activities.oozeCollecting)
            {
                hero.GetActivityProgress(Activities.oozeCollecting).OozeCollecting(GM, hero, effectiveDuration);
            }

            //feat
            if (hero.activity == Activities.adventure)
            {
                int originalLevel = hero.level;
                heroXpImage[currentHero].sprite = regXpIcon;
                // Uses the per-hero kill share and level weighting described above. leveledUp is
                // cleared afterwards so the offline gain does not set off the normal level-up
                // handling. The displayed value is what GainExp recorded, not the requested
                // amount.
                double thisHerosExp = hkilldivided * (baseHeroActivityGains / hero.level);
                hero.GainExp(thisHerosExp, GM, false);
                hero.leveledUp = false;
                heroXpText[currentHero].text = DisplayConversions.Display_KMBT(hero.lastExpAmountGained);

                if (hero.level > originalLevel)
                {
                    // For adventure heroes the badge shows base hero levels and replaces any
                    // activity level count set above.
                    shownLevels = hero.level - originalLevel;
                }

                double classExpAmount = eventGains;
                // Pays class experience in steps. Each ApplyClassXpToHero call fills the class to
                // its next threshold and returns half of the excess, so the remainder shrinks
                // until it fits inside one level and 0 is returned.
                while (classExpAmount > 0)
                {
                    classExpAmount = ApplyClassXpToHero(hero, classExpAmount);
                }

                foreach (Skill tempSkill in hero.equippedSkills)
                {
                    // Skill id 0 is treated as an empty slot and earns nothing.
                    if (tempSkill.id != 0)
                    {
                        SkillData tempSkillData = GM.skillDB.GetSkillData(tempSkill.id);
                        tempSkill.GainOfflineExp(effectiveDurationForAdventureActivity, tempSkillData, GM, hero);
                    }
                }

                if (GM.player.GetFeature(Feature.relics).unlocked)
                {
                    // Relic charge for each combat event is estimated from the kill share times
                    // the hero's chance for that event, with fixed divisors. Damage figures use
                    // the map's base enemy stats instead of a chance.
                    double critsDealt = hkilldivided * hero.CalcCombatChance(GlobalModTypes.chanceCrit, GM, false, hero.damageType) / 2;
                    hero.GainRelicCharge(RelicChargeMode.critsDealt, (float)critsDealt, GM);
                    hero.GainRelicCharge(RelicChargeMode.kills, (float)hkilldivided, GM);
                    hero.GainRelicCharge(RelicChargeMode.hits, (float)hkilldivided, GM);
                    hero.GainRelicCharge(RelicChargeMode.critsReceived, (float)critsDealt / 10, GM);
                    hero.GainRelicCharge(RelicChargeMode.damageDealt, (float)(hkilldivided * mapDataToUse.baseEnemyStats / 2), GM);
                    hero.GainRelicCharge(RelicChargeMode.damageReceived, (float)(hkilldivided * mapDataToUse.baseEnemyStats / 25), GM);

                    double deflectsDealt = hkilldivided * hero.CalcCombatChance(GlobalModTypes.chanceDeflect, GM, false, hero.damageType) / 20;
                    hero.GainRelicCharge(RelicChargeMode.deflectsHero, (float)deflectsDealt, GM);
                    hero.GainRelicCharge(RelicChargeMode.deflectsEnemy, (float)deflectsDealt * 1.05f, GM);

                    double dodges = hkilldivided * hero.CalcCombatChance(GlobalModTypes.chanceDodge, GM, false, hero.damageType) / 20;
                    hero.GainRelicCharge(RelicChargeMode.dodge, (float)dodges, GM);
                    hero.GainRelicCharge(RelicChargeMode.miss, (float)dodges / 4, GM);

                    double splashes = hkilldivided * hero.CalcCombatChance(GlobalModTypes.chanceSplash, GM, false, hero.damageType) / 2;
                    hero.GainRelicCharge(RelicChargeMode.splashesDealt, (float)splashes, GM);
                    hero.GainRelicCharge(RelicChargeMode.splashesReceived, (float)splashes / 20, GM);

                    // 0.0001 of max HP per second equals 1% per 100 s. A hero with 1000 max HP
                    // gets 360 charge for both regenerated and healed HP over one hour. This uses
                    // the full offline duration, not the adventure time.
                    double hpGains = hero.GetStat(Stats.maxHP).calculatedValue * 0.0001 * effectiveDuration; //regens 1% hp every 100s
                    hero.GainRelicCharge(RelicChargeMode.hpRegenerated, (float)hpGains, GM);
                    hero.GainRelicCharge(RelicChargeMode.hpHealed, (float)hpGains, GM);
                }
            } 
            else
            {
                // Non-adventure heroes show the activity experience returned by GainActivityExp;
                // heroes that skipped it show 0.
                heroXpImage[currentHero].sprite = activtyXpIcon;
                heroXpText[currentHero].text = DisplayConversions.Display_KMBT(heroExpState);
            }

            if (shownLevels > 0)
            {
                levelupImage[currentHero].gameObject.SetActive(true);
                levelupText[currentHero].text = "+" + shownLevels.ToString();
            }
            else
            {
                levelupImage[currentHero].gameObject.SetActive(false);
            }

            currentHero++;
        }

        GM.borkIndexText.text = "28a";
        //turn off any displays we didn't use
        for (int i = currentHero; i < heroImage.Length; i++)
        {
            // Hides slots left over when there are fewer heroes than display slots.
            heroImage[i].gameObject.SetActive(false);
        }

        if (GM.player.heroes.Count > heroImage.Length)
        {
            additionalHeroText.text = (GM.player.heroes.Count - heroImage.Length).ToString() + " heroes not shown";
        }
        else
        {
            additionalHeroText.text = "";
        }

        //now for the items found:

        double itemMult = GM.GetGlobalModValue(GlobalModTypes.dropChanceAll);

        List<Item> materialItems = new List<Item>();
        List<Item> usableItems = new List<Item>();
        List<Item> equipItems = new List<Item>();
        List<Drop> tempDropsListing = new List<Drop>();

        //enemy drops, if the hero party had any contact with enemies
        if (mapDataToUse != null)
        {
            int numberOfUniqueEnemies = mapDataToUse.enemiesEncountered.Count;
            // Kills are spread evenly over the map's distinct enemies and floored. Example: 1000
            // kills over 3 enemies credits 333 to each bestiary entry and quest. If the share
            // floors to 0, no per-enemy credit is given, though the killAny quest still receives
            // the full total.
            int eachContribution = Convert.ToInt32(Math.Floor(killsTotal / numberOfUniqueEnemies)); //even spread between enemies
            GM.player.quester.ApplyQuestProgress(QuestType.killAny, killsTotal);

            if (eachContribution > 0)
            {
                foreach (int enemyID in mapDataToUse.enemiesEncountered)
                {
                    GM.player.GetBeastiaryEntry(enemyID, GM).metrics.UpdateMetric(MetricType.kills, eachContribution);

                    //feat
                    GM.player.quester.ApplyKillProgress(enemyID, eachContribution);
                }
            }

            //rares
            foreach (Drop tempRare in mapDataToUse.rareEnemies.drops)
            {
                // Rare encounters equal kills times each rare's chance, floored. Example: 1000
                // kills at 0.002 gives 2 encounters. Each one updates the bestiary and quests and
                // rolls that enemy's own drop table once per encounter.
                int thisRareEnemyEncountered = Convert.ToInt32(Math.Floor(killsTotal * tempRare.dropChance));

                if (thisRareEnemyEncountered > 0)
                {
                    GM.player.GetBeastiaryEntry(tempRare.itemID, GM).metrics.UpdateMetric(MetricType.kills, thisRareEnemyEncountered);
                    GM.player.quester.ApplyKillProgress(tempRare.itemID, thisRareEnemyEncountered);

                    EnemyData tempRareData = EnemyDB.GetEnemyData(tempRare.itemID);
                    List<Drop> thisRaresDrops = tempRareData.dropTable.DetermineMassDrops(1, itemMult, thisRareEnemyEncountered);

                    foreach (Drop itemToAdd in thisRaresDrops)
                    {
                        tempDropsListing.Add(itemToAdd);
                    }
                }
            }

            GM.borkIndexText.text = "28b";

            //enemy mats
            List<Drop> enemyItemDrops = mapDataToUse.matDrops.DetermineMassDrops(mapDataToUse.baseMatDrop, itemMult, Convert.ToInt32(Math.Floor(killsTotal)));

            foreach (Drop tempDrop in enemyItemDrops)
            {
                tempDropsListing.Add(tempDrop);
            }
        }

        List<Drop> massBattleConsumeDrops = new List<Drop>();

        if (mapDataToUse != null)
        {
            massBattleConsumeDrops = mapDataToUse.GetMassBattlesConsumableDrops(Convert.ToInt32(Math.Floor(killsTotal)), itemMult);
        }

        foreach (Drop tempDrop in massBattleConsumeDrops)
        {
            // Consumable drops are copied with their item id and quantity and a chance of 0. The
            // original Drop objects are not put in the combined list.
            tempDropsListing.Add(new Drop(tempDrop.itemID, 0.0, tempDrop.quantity, false));
        }

        //equipment
        int numberOfMapCompletions = 0;

        if (mapDataToUse != null)
        {
            // One equipment roll is made per wave of every whole completed run. Example: 36.4
            // completions on a 5-wave map gives 182 rolls. The total is capped at 250 rolls below,
            // however long the player was away.
            numberOfMapCompletions = Mathf.FloorToInt(numberOfCompletions * mapDataToUse.waves);
        }

        if (numberOfMapCompletions > 250)
        {
            numberOfMapCompletions = 250;
        }

        for (int i = 0; i < numberOfMapCompletions; i++)
        {
            List<Drop> equipLoot = mapDataToUse.equipDrops.DetermineRandomRareEnemy(itemMult);

            foreach (Drop tempDrop in equipLoot)
            {
                tempDropsListing.Add(tempDrop);
            }
        }

        GM.GetGlobalModValue(GlobalModTypes.equipmentRarity);

        //cycle the drops and figure out what they are into these lists
        foreach (Drop tempDrop in tempDropsListing)
        {
            // Drops with zero or negative quantity are skipped before any item lookup.
            if (tempDrop.quantity <= 0)
            {
                continue;
            }

            ItemData thisItemData = ItemDB.GetItemData(tempDrop.itemID);

            if (thisItemData == null)
            {
                Debug.Log(tempDrop.itemID);
            }

            // Consumables and materials are merged by id into their bags and go to the inventory
            // later. Anything else is built as Equipment at the map's effective level and added to
            // the inventory right away. The default branch uses mapToUse, which is set whenever
            // any drops exist.
            switch (thisItemData.type)
            {
                case ItemType.consumable:
                    usableItems = AddItemToRewardsBag(usableItems, new Item(tempDrop.itemID, tempDrop.quantity));
                    break;
                case ItemType.material:
                    materialItems = AddItemToRewardsBag(materialItems, new Item(tempDrop.itemID, tempDrop.quantity));
                    break;
                default:
                    Equipment tempEquip = new Equipment(tempDrop.itemID, GM, mapToUse.GetEffectiveMapLevel(false), 0, 1, 1, false);
                    GM.inventoryMgr.GainItem(tempEquip, false, Feature.adventure, true);
                    equipItems.Add(tempEquip);
                    break;
            }
        }

        //feature - display actual gain amounts here not the desired amount
        int totalEquipFind = equipItems.Count; //- MUST HAPPEN BEFORE CONDENSE BELOW!!
        int totalUsableFind = 0;
        int totalMaterialFind = 0;
        equipItems = CondenseEquipmentList(equipItems);
        // Counts distinct display entries, not item quantities, for the overflow note further
        // down.
        int totalItems = equipItems.Count + usableItems.Count + materialItems.Count;

        int equipDisplayed = 0;

        // Equipment, consumables and materials fill the same row of image slots in that order.
        // Once the slots run out, later entries are still added to the inventory but are not
        // shown.
        foreach (Item item in equipItems)
        {
            if (equipDisplayed < equipmentImage.Length)
            {
                equipmentImage[equipDisplayed].gameObject.SetActive(true);
                equipmentImage[equipDisplayed].sprite = item.GetData().image;
                equipmentImage[equipDisplayed].GetComponentInChildren<TextMeshProUGUI>().text = item.quantity.ToString("n0");
                equipDisplayed++;
            }
        }

        equipItems.Clear(); //no longer needed; remaining items go to inventory

        foreach (Item item in usableItems)
        {
            if (equipDisplayed < equipmentImage.Length)
            {
                equipmentImage[equipDisplayed].gameObject.SetActive(true);
                equipmentImage[equipDisplayed].sprite = item.GetData().image;
                equipmentImage[equipDisplayed].GetComponentInChildren<TextMeshProUGUI>().text = item.quantity.ToString("n0");
                equipDisplayed++;
            }

            totalUsableFind += item.quantity;
            // Consumables are added to the inventory here whether or not they had a display slot,
            // and their quantities are summed for relic charge.
            GM.inventoryMgr.GainItem(item, false, Feature.adventure, false);
        }

        usableItems.Clear();

        foreach (Item item in materialItems)
        {
            if (equipDisplayed < equipmentImage.Length)
            {
                equipmentImage[equipDisplayed].gameObject.SetActive(true);
                equipmentImage[equipDisplayed].sprite = item.GetData().image;
                equipmentImage[equipDisplayed].GetComponentInChildren<TextMeshProUGUI>().text = item.quantity.ToString("n0");
                equipDisplayed++;
            }

            totalMaterialFind += item.quantity;
            GM.inventoryMgr.GainItem(item, false, Feature.adventure, false);
        }

        materialItems.Clear();

        //clear unused items
        for (; equipDisplayed < equipmentImage.Length; equipDisplayed++)
        {
            equipmentImage[equipDisplayed].gameObject.SetActive(false);
        }

        // The overflow note compares the entry count with a fixed 52 rather than with the number
        // of image slots.
        if (totalItems > 52)
        {
            additionalitemsText.text = "+" + (totalItems - 52).ToString() + " items not shown";
        }
        else
        {
            additionalitemsText.text = "";
        }

        // Item relic charge goes to the members of the adventure party and uses the totals counted
        // above.
        foreach (Hero gainer in GM.adventureMgr.adventureParty.heroes)
        {
            gainer.GainRelicCharge(RelicChargeMode.gainEquipment, totalEquipFind, GM);
            gainer.GainRelicCharge(RelicChargeMode.gainMaterial, totalMaterialFind, GM);
            gainer.GainRelicCharge(RelicChargeMode.gainUsable, totalUsableFind, GM);
        }

        //planned construction
        GM.borkIndexText.text = "29";
        if (GM.player.GetFeature(Feature.fortress).unlocked)
        {
            foreach (Building build in GM.player.fortress.buildings)
            {
                // Buildings below level 0 are skipped. Level 0 entries are included so unbuilt
                // buildings that are under construction can progress.
                if (build.level >= 0)
                {
                    float effectiveBuildDuration = effectiveDuration;
                    BuildingData tBuildingData = GM.fortressMgr.GetBuildingData(build.id);
                    double tBuildSpeedMult;

                    // Selects the speed bonus. Level 0 or below counts as a new build, an upgrade
                    // state of 5 as a renovation, and any other state as an upgrade. Example: 1000
                    // s with a 1.5 bonus gives 1500 s of build time.
                    if (build.level <= 0)
                    {
                        tBuildSpeedMult = GM.fortressMgr.globalNewBuildSpeedBonus;//new builds
                    }
                    else if (build.currentlyUpgrading == 5)
                    {
                        tBuildSpeedMult = GM.fortressMgr.globalRenovateBuildSpeedBonus;//renovate
                    }
                    else
                    {
                        tBuildSpeedMult = GM.fortressMgr.globalUpgradeBuildSpeedBonus;//upgrade or huge upgrade
                    }

                    effectiveBuildDuration *= (float)tBuildSpeedMult;

                    if (build.currentlyUpgrading >= 0)
                    {
                        // If the scaled time does not cover the remaining build time, it is
                        // applied as partial progress. Otherwise the building finishes and the
                        // leftover goes to the build queue. Example: 1500 s against 400 s to go
                        // finishes the build and passes 1100 s on.
                        if (effectiveBuildDuration < build.buildTimeToGo)
                        {
                            build.ConstructionProgress(effectiveBuildDuration);
                            effectiveBuildDuration = 0;
                        }
                        else
                        {
                            effectiveBuildDuration -= build.buildTimeToGo;
                            build.buildTimeToGo = 0;
                            buildingsCompleted++;
                            GM.fortressMgr.FinishConstruction(build);
                            DetermineBuildQueueConstruction(build, effectiveBuildDuration);
                        }
                    }

                    //gold mine production
                    if (tBuildingData.buildingType == BuildingType.Producer)
                    {
                        if (build.level > 0)
                        {
                            // Producers generate resources from the unscaled duration, and only
                            // once built. Their output is pooled with the map resources for the
                            // resource grid.
                            foreach (Resource newGain in build.ProcessGains(effectiveDuration, GM))
                            {
                                AddResourceToGains(newGain);
                            }
                        }
                    }
                    else if (build.id == 500 && build.level > 0) //worker hut
                    {
                        float effectiveWorkerDuration = effectiveDuration;
                        int workerGains = 0;

                        // Worker hut timer. Example: 100 s until the next worker, 1000 s offline
                        // and 300 s per worker. The first worker uses 100 s and leaves 900, the
                        // loop adds two more and leaves 300, and the timer is set to 300 - 300 =
                        // 0. Three workers are requested, and the number actually granted is what
                        // is reported.
                        if (build.productionTimeLeft > effectiveWorkerDuration)
                        {
                            build.productionTimeLeft -= effectiveWorkerDuration;
                        }
                        else
                        {
                            float workerGainTime = build.DetermineWorkerGainTime(GM, false);
                            int newWorkers = 1;
                            effectiveWorkerDuration -= build.productionTimeLeft;

                            while (effectiveWorkerDuration > workerGainTime)
                            {
                                newWorkers++;
                                effectiveWorkerDuration -= workerGainTime;
                            }

                            workerGains = GM.player.fortress.GainNewWorker(GM, newWorkers);
                            build.productionTimeLeft = workerGainTime - effectiveWorkerDuration;
                        }

                        if (workerGains > 0)
                        {
                            workerFeature.gameObject.SetActive(true);
                            workerResults.text = workerGains.ToString() + " new worker" + CustomFunctions.PluralOrNot(workerGains) + " showed up";
                        }
                        else
                        {
                            workerFeature.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // Foreman training always gets the full duration once the fortress is unlocked,
            // whether or not anything was built.
            GM.foremanMgr.TrainForemen(effectiveDuration);

            if (buildingsCompleted > 0)
            {
                fortressFeature.gameObject.SetActive(true);
                fortressResults.text = buildingsCompleted.ToString() + " construction effort" + CustomFunctions.PluralOrNot(buildingsCompleted) + " completed";
            }
        }

        GM.borkIndexText.text = "30";

        //res GRID MUST occur after building calcs
        int succesfulResourceImageLoads = 0;

        // Runs after the fortress step so producer output is included. Entries under 0.5 are
        // skipped. Every other entry is credited to the player, even when there is no free box to
        // show it.
        foreach (Resource res in resourcesGained)
        {
            if (res.amount < 0.5)
            {
                continue;
            }

            GM.player.GainResource(res, GM, true); //this counts the offline gains towards gain metrics, and requires saving for storage cap to count properly

            if (succesfulResourceImageLoads < resGainedBoxes.Length)
            {
                resGainedBoxes[succesfulResourceImageLoads].gameObject.SetActive(true);
                // Index 1 is used because the child at index 0 is the text background, as the
                // existing note says. The PopupHolder prefab layout has to keep that order.
                resGainedBoxes[succesfulResourceImageLoads].GetComponentsInChildren<Image>()[1].sprite = CustomFunctions.GetResourceSprite(res.type); //first child is the text bkgrnd
                resGainedBoxes[succesfulResourceImageLoads].GetComponentInChildren<TMP_Text>().text = DisplayConversions.Display_KMBT(res.amount);
            }

            // Counts every credited resource, not just the ones shown, so the overflow note can
            // report how many did not fit.
            succesfulResourceImageLoads++;
        }

        for (int i = succesfulResourceImageLoads; i < resGainedBoxes.Length; i++)
        {
            resGainedBoxes[i].gameObject.SetActive(false);
        }

        if (succesfulResourceImageLoads > resGainedBoxes.Length)
        {
            additionalResourcesText.text = "+" + (succesfulResourceImageLoads - resGainedBoxes.Length).ToString() + " resources not shown";
        }
        else
        {
            additionalResourcesText.text = "";
        }

        resourcesGained.Clear();

        //new heroes from the tavern
        GM.borkIndexText.text = "31";

        // Building 13 must be built, and the tavern timer must return a positive value after being
        // decremented, for the arrivals box to appear. The number shown is the full available hero
        // list.
        if (GM.player.fortress.GetBuilding(13).level > 0 && GM.tavern.DecrementTavernTime(effectiveDuration) > 0)
        {
            tavernFeature.gameObject.SetActive(true);
            tavernResults.text = GM.player.availableHeroes.Count.ToString() + " new heroes arrived";
        }

        //questing has to happen here as it needs to come after activities that advance it
        GM.borkIndexText.text = "32";

        if (GM.player.GetFeature(Feature.quests).unlocked)
        {
            // Quest time is applied after adventure kills and completions have been credited, so
            // progress earned offline counts toward this flush.
            GM.player.quester.TimeTowardsFlush(effectiveDuration, GM);
        }

        //alchemy
        GM.borkIndexText.text = "32a";

        if (GM.player.GetFeature(Feature.alchemy).unlocked)
        {
            //count number of vats that are converting
            int beginningAlchemistVats = 0;

            foreach (AlchemyVat vatToCount in GM.player.alchemist.alchemyVats)
            {
                if (vatToCount.converting)
                {
                    beginningAlchemistVats++;
                }
            }

            //update vats
            GM.alchemyMgr.UpdateVats(effectiveDuration);

            //recount number of vats being converted
            int afterVatUpdateConverting = 0;
            int afterVatEmpty = 0;

            foreach (AlchemyVat vatToCount in GM.player.alchemist.alchemyVats)
            {
                if (vatToCount.converting)
                {
                    afterVatUpdateConverting++;
                }
                else
                {
                    afterVatEmpty++;
                }
            }

            // Completed conversions are vats that were converting before the update and are not
            // afterwards. A vat that finishes and starts again inside the update is not counted.
            int completedConversions = beginningAlchemistVats - afterVatUpdateConverting;

            if (completedConversions > 0)
            {
                alchemistFeature.gameObject.SetActive(true);
                alchemistResults.text = completedConversions.ToString() + " alchemy vat" + CustomFunctions.PluralOrNot(completedConversions) + " completed conversion";
            }
        }

        //apothecary
        GM.borkIndexText.text = "33";

        if (GM.player.GetFeature(Feature.apothecary).unlocked)
        {
            GM.player.apothecary.DecrementRestockTime(effectiveDuration, GM);
            GM.apothecaryMgr.DistillStuff(effectiveDuration);
            GM.apothecaryMgr.BrewStuff(effectiveDuration);
            // Worker pay and the storage charge are both worked out for the whole duration. The
            // charge is then spent from market credits.
            GM.apothecaryMgr.ProcessHeroWorkerCreditPay(effectiveDuration, false);
            GM.player.GetResource(ResourceType.marketCredits).Spend(GM.apothecaryMgr.CalculateStorageCharge(effectiveDuration, false));
        }

        GM.borkIndexText.text = "34";

        //bazaar
        if (GM.player.GetFeature(Feature.bazaar).unlocked)
        {
            GM.player.bazaar.DecrementTimers(effectiveDuration, GM, GM.bazaarMgr.workerEffect);
            GM.bazaarMgr.AwardWorkerExp(effectiveDuration);
        }

        //armory
        GM.borkIndexText.text = "35";

        if (GM.player.GetFeature(Feature.armory).unlocked)
        {
            GM.player.armorer.DecrementStockResetTimer(GM, effectiveDuration);
        }

        //blacksmith
        GM.borkIndexText.text = "35a";

        if (GM.blacksmithMgr.IsFunctionUnlocked(BlacksmithMode.Craft))
        {
            int forgesCompleted = 0;

            foreach (BlacksmithForge forge in GM.player.blacksmith.blacksmithForges)
            {
                // A forge is active if it has an item id or holds exactly two fusion pieces.
                if (forge.itemId != 0 || forge.fusionEquipment.Count == 2) //if set to make something
                {
                    float effectiveForgeTime = effectiveDuration;

                    // MakeForgeProgress returns the time left after its work. A positive remainder
                    // means an item finished and the forge may start the next queued one. The loop
                    // ends when time runs out, or when the queue is empty and the forge is no
                    // longer set to make anything.
                    while (effectiveForgeTime > 0)
                    {
                        effectiveForgeTime = forge.MakeForgeProgress(effectiveForgeTime, GM);

                        if (effectiveForgeTime > 0)
                        {
                            forgesCompleted++;
                        }

                        if (GM.player.blacksmith.blacksmithQueues.Count == 0 &&
                            forge.itemId == 0 && forge.fusionEquipment.Count != 2) //no more items to make
                        {
                            effectiveForgeTime = 0;
                        }
                    }
                }
            }

            int finalForgeQueueCount = GM.player.blacksmith.blacksmithQueues.Count;

            if (forgesCompleted > 0 || finalForgeQueueCount > 0)
            {
                blacksmithResults.text = forgesCompleted.ToString() + " items crafted\n" + finalForgeQueueCount.ToString() + " in queue";
                blacksmithFeature.gameObject.SetActive(true);
            }
        }

        //artifacts
        GM.borkIndexText.text = "36";
        if (GM.player.GetFeature(Feature.artifacts).unlocked)
        {
            int chargesCompleted = 0;
            int beginningChargesAtMax = 0;

            foreach (ArtifactCharger tCharger in GM.player.artifactory.chargers)
            {
                // A Charge return value of 2 is counted as a charger that reached its upgrade
                // point.
                if (tCharger.Charge(effectiveDuration, GM) == 2)
                {
                    chargesCompleted++;
                }
            }

            artifactResults.text = "";

            if (chargesCompleted > 0 || beginningChargesAtMax > 0)
            {
                artifactFeature.gameObject.SetActive(true);

                if (chargesCompleted > 0)
                {
                    artifactResults.text = chargesCompleted.ToString() + " artifact" + CustomFunctions.PluralOrNot(chargesCompleted) + " ready for upgrade\n";
                }
            }
        }

        //recruiting board
        GM.borkIndexText.text = "37";

        if (GM.player.GetFeature(Feature.expedition).unlocked)
        {
            GM.player.expeditions.DecrementRejectionTimer(effectiveDuration, GM);
            GM.expeditionMgr.UpdatePassiveSuccessChance(effectiveDuration);
            int expeditionsCompleted = 0;

            foreach (var team in GM.player.expeditions.expeditionTeams)
            {
                // Teams with no expedition, or one at level 0, are skipped. Speed is recomputed
                // before advancing so current modifiers apply to the whole span.
                if (team.expedition != null && team.expedition.level > 0)
                {
                    team.UpdateSpeed(GM);
                    team.AdvanceExpedition(effectiveDuration, GM);

                    if (team.expedition.distanceRemaining <= 0)
                    {
                        expeditionsCompleted++;
                    }
                }
            }

            foreach (var expedition in GM.player.expeditions.availableExpeditions)
            {
                // Expiry timers of offered expeditions are reduced here and can go negative.
                expedition.timeUntilExpiration -= effectiveDuration;
            }

            if (expeditionsCompleted > 0)
            {
                expeditionFeature.gameObject.SetActive(true);
                expeditionResults.text = expeditionsCompleted.ToString() + " expedition" + CustomFunctions.PluralOrNot(expeditionsCompleted) + " completed";
            }
        }

        //research lab
        GM.borkIndexText.text = "38";

        if (GM.player.GetFeature(Feature.research).unlocked)
        {
            float perCycleProgress = 300f;
            // Research advances in 300 s steps, and any remainder is dropped. Example: 1000 s
            // gives 3 steps of 300. 200 s gives 0 steps, so it becomes one step of 200 instead.
            int progressCycles = Convert.ToInt32(Math.Floor(effectiveDuration / perCycleProgress));

            if (progressCycles == 0) //ensure we get at least 1 cycle even if the duration is low
            {
                perCycleProgress = effectiveDuration;
                progressCycles = 1;
            }

            int researchImpacted = 0;
            int emptyTeams = 0;

            foreach (ResearchTeam team in GM.player.researchLab.researchTeams)
            {
                if (team != null)
                {
                    // A team counts as idle if it has no project, the project id is 0, or it lacks
                    // the resources to continue. Only the remaining teams count as underway.
                    if (team.research == null)
                    {
                        emptyTeams++;
                    }
                    else if (team.research.id == 0)
                    {
                        emptyTeams++;
                    }
                    else if (!team.HasResources())
                    {
                        emptyTeams++;
                    }
                    else
                    {
                        researchImpacted++;
                        ResearchData tResearchData = ResearchDB.GetResearchData(team.research.id);

                        for (int k = 0; k < progressCycles; k++)
                        {
                            if (team.research != null)
                            {
                                // Setting k to progressCycles ends the step loop early, when the
                                // project reaches max level or its resources run out partway
                                // through.
                                if (team.research.level == tResearchData.maxLevel)
                                {
                                    k = progressCycles;
                                }
                                else
                                {
                                    team.AdvanceResearch(perCycleProgress, true);

                                    if (!team.HasResources()) //resources ran out
                                    {
                                        k = progressCycles;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (GM.researchMgr.pendingTeamUnlock)
            {
                GM.player.researchLab.ConFirmNumberOfResearchTeams(GM); //if we've got an order queued for a new team, finalize the necessary assets
            }

            // The funding drain is recalculated after progress. More than one second of funding
            // shows the status summary; otherwise the halted message is shown.
            float fundingTime = (float)GM.researchMgr.UpdateOverallFundingDrain();

            if (fundingTime > 1)
            {
                researchResults.text = "Funds solvent for " + DisplayConversions.FormatTime_D_H_M_S(fundingTime, 1) + "\n" + researchImpacted.ToString() + " project" + CustomFunctions.PluralOrNot(researchImpacted) + " underway\n" + emptyTeams.ToString() + " team" + CustomFunctions.PluralOrNot(emptyTeams) + " idle";
            }
            else
            {
                researchResults.text = "No funds!  Research halted!";
            }

            researchFeature.gameObject.SetActive(true);
        }

        //blessing of the pillars
        GM.borkIndexText.text = "39";

        if (GM.player.GetFeature(Feature.blessings).unlocked)
        {
            List<int> blessingsChanged = GM.blessingMgr.ProcessBlessings(effectiveDuration, true);

            // ProcessBlessings returns the expired count at index 0 and the renewed count at index
            // 1. Each line is added only when it is non-zero, with a line break only when both
            // appear.
            if (blessingsChanged[0] > 0 || blessingsChanged[1] > 0)
            {
                blessingsFeature.gameObject.SetActive(true);
                string outputString = "";

                if (blessingsChanged[0] > 0)
                {
                    outputString = outputString + blessingsChanged[0].ToString() + " blessing" + CustomFunctions.PluralOrNot(blessingsChanged[0]) + " expired";
                }

                if (blessingsChanged[1] > 0)
                {
                    if (blessingsChanged[0] > 0)
                    {
                        outputString += "\n";
                    }

                    outputString = outputString + blessingsChanged[1].ToString() + " blessing" + CustomFunctions.PluralOrNot(blessingsChanged[1]) + " renewed";
                }

                blessingResults.text = outputString;
            }
        }

        //dungeon diving
        GM.borkIndexText.text = "40";

        if (GM.player.GetFeature(Feature.dungeonDiving).unlocked)
        {
            int diveCompletions = GM.dungeonDiverMgr.AdvanceAllInstances(effectiveDuration, true);

            if (diveCompletions > 0)
            {
                diveFeature.gameObject.SetActive(true);
                diveResults.text = diveCompletions.ToString() + " dungeon dive" + CustomFunctions.PluralOrNot(diveCompletions) + " completed";

                // Overwrites the experience text of dungeon diver slots with their latest gain.
                // The hero loop left those slots at 0 activity experience.
                currentHero = 0;

                foreach (Hero hero in GM.player.heroes)
                {
                    if (currentHero >= heroImage.Length)
                    {
                        break;
                    }

                    if (hero.activity == Activities.dungeonDive)
                    {
                        heroXpText[currentHero].text = DisplayConversions.Display_KMBT(hero.lastExpAmountGained);
                    }

                    currentHero++;
                }
            }

            // The upgrade reset timer is reduced by the full duration and is not clamped here.
            GM.player.dungeonDivers.resetUpgradesTimer -= effectiveDuration;
        }

        GM.borkIndexText.text = "40a";

        //library
        //feat
        if (GM.player.GetFeature(Feature.library).unlocked)
        {
            int chaptersCompleted = GM.libraryMgr.AdvanceLibraryProgress(effectiveDuration);

            if (chaptersCompleted > 0)
            {
                libraryResults.text = chaptersCompleted.ToString() + " chapter" + CustomFunctions.PluralOrNot(chaptersCompleted) + " complete";
                libraryFeature.gameObject.SetActive(true);
            }
        }

        //garden
        GM.borkIndexText.text = "41";

        if (GM.player.GetFeature(Feature.garden).unlocked)
        {
            gardenResults.text = "";
            int plotsIdled = 0;
            int plotsCompleted = 0;

            foreach (GardenPlot plotToIterate in GM.player.garden.gardenPlots)
            {
                // Each plot grows or engineers for the full duration. A positive return refreshes
                // that plot's UI box through its id in the garden manager's box array.
                int engineGains = plotToIterate.GrowOrEngineer(effectiveDuration, GM);
                if (engineGains > 0)
                {
                    GM.gardenMgr.gardenPlotBoxes[plotToIterate.id].SetNewPlotActivity();
                }

                switch (plotToIterate.currentActivity)
                {
                    case GardenPlotFunction.engineer:
                        // An engineering plot counts as completed only when the returned value is
                        // 1000 or more. Plots with no activity count as idle.
                        if (engineGains >= 1000)
                        {
                            plotsCompleted++;
                        }

                        break;
                    case GardenPlotFunction.none:
                        plotsIdled++;
                        break;
                }
            }

            if (plotsCompleted > 0)
            {
                gardenResults.text = plotsCompleted.ToString() + " new plant" + CustomFunctions.PluralOrNot(plotsCompleted) + " engineered\n";
            }

            if (plotsIdled > 0)
            {
                gardenResults.text += plotsIdled.ToString() + " plot" + CustomFunctions.PluralOrNot(plotsIdled) + " idle";
            }

            if (plotsCompleted > 0 || plotsIdled > 0)
            {
                gardenFeature.gameObject.SetActive(true);
            }
        }

        //dojo
        GM.borkIndexText.text = "42";
        if (GM.player.GetFeature(Feature.dojo).unlocked)
        {
            int trainerLevelsChanged = GM.dojoMgr.UpdateTrainers(effectiveDuration);

            if (trainerLevelsChanged > 0)
            {
                dojoFeature.gameObject.SetActive(true);
                dojoResults.text = trainerLevelsChanged.ToString() + " training level" + CustomFunctions.PluralOrNot(trainerLevelsChanged) + " " + CustomFunctions.WasOrWere(trainerLevelsChanged) + " gained";
            }
        }

        GM.borkIndexText.text = "43";

        if (GM.player.GetFeature(Feature.relics).unlocked)
        {
            // Cycles come from the relic manager. Levels gained are measured against the total
            // sampled before the adventure relic charges, so charge earned offline that raised
            // levels is included.
            int relicCycleChanged = GM.relicMgr.ProcessRelicTime(effectiveDuration);
            int relicLevelsGained = GM.player.reliquary.GetTotalRelicLevels() - relicLevelStart;
            relicResults.text = "";

            if (relicCycleChanged > 0 || relicLevelsGained > 0)
            {
                relicFeature.gameObject.SetActive(true);

                if (relicCycleChanged > 0)
                {
                    relicResults.text = relicCycleChanged.ToString() + " relic cycle" + CustomFunctions.PluralOrNot(relicCycleChanged) + "\n";
                }

                if (relicLevelsGained > 0)
                {
                    relicResults.text += relicLevelsGained.ToString() + " relic level" + CustomFunctions.PluralOrNot(relicLevelsGained) + " gained";
                }
            }
        }

        //cooldown dungeon
        GM.borkIndexText.text = "44";

        // These last steps run on every call, with no feature unlock check here.
        GM.player.maps.CooldownDungeons(effectiveDuration);

        //faction passive exp gain
        GM.factionMgr.GainFactionExp(effectiveDuration);

        //intervention point gain
        GM.player.interventions.GainIP(effectiveDuration, GM);

        GM.borkIndexText.text = "";
    }

    /// <summary>
    /// Merges a gain into resourcesGained by type. Every entry with a matching type receives the
    /// amount. If none match, the passed Resource object itself is stored, so later gains of that
    /// type add to it.
    /// </summary>
    public void AddResourceToGains(Resource gainedRes)
    {
        bool foundRes = false;

        foreach (Resource res in resourcesGained)
        {
            if (res.type == gainedRes.type)
            {
                res.amount += gainedRes.amount;
                foundRes = true;
            }
        }

        if (!foundRes)
        {
            resourcesGained.Add(gainedRes);
        }
    }

    /// <summary>
    /// Gives class experience up to the next threshold and returns the overflow at half value for
    /// the caller to apply again. Example: 100 given with 30 needed grants 30 and returns 35. 20
    /// given with 30 needed grants 20 and returns 0.
    /// </summary>
    public double ApplyClassXpToHero(Hero hero, double amount)
    {
        //what remains after the hero is at max level
        double amountToMax = hero.currentClass.expNext - hero.currentClass.exp;
        double amountReturned = 0;

        if (amount > amountToMax)
        {
            hero.currentClass.GainClassExp(amountToMax, hero, GM);
            amountReturned = (amount - amountToMax) * 0.5; //at half efficiency
        }
        else
        {
            hero.currentClass.GainClassExp(amount, hero, GM);
        }

        return amountReturned;
    }

    /// <summary>
    /// Starts queued builds after one finishes and spends the leftover time on them. Only an id
    /// above 0 and below the finished building's id receives time. The method returns the remaining
    /// time, or 0 if the queued build is still unfinished or nothing qualified.
    /// </summary>
    public float DetermineBuildQueueConstruction(Building building, float effectiveBuildDuration) //determines how much time is left, according to order in queue, if any
    {
        //can only be called on completion of another build
        while (GM.player.fortress.queuedBuilds.Count > 0)
        {
            int nextBuildID = GM.fortressMgr.StartConstructionFromQueue(true);

            if (nextBuildID > 0 && nextBuildID < building.id)
            {
                Building tempBuild = GM.player.fortress.GetBuilding(nextBuildID);

                if (effectiveBuildDuration < tempBuild.buildTimeToGo)
                {
                    // Partial progress is subtracted directly from the remaining time, with no
                    // speed bonus applied.
                    tempBuild.buildTimeToGo -= effectiveBuildDuration;
                    return 0;
                }
                else
                {
                    effectiveBuildDuration -= tempBuild.buildTimeToGo;
                    tempBuild.buildTimeToGo = 0;
                    buildingsCompleted++;
                    return effectiveBuildDuration;
                }
            }
        }

        return 0;
    }

    public double DetermineMapCompletionDurationValue(Map mapToUse)
    {
        // Estimates seconds per run. With one completion it triples the best time; otherwise it
        // divides best plus last by 1.5. Example: best 60 and last 90 gives 150 / 1.5 = 100 s.
        if (mapToUse.metrics.GetMetricValue(MetricType.completions) == 1)
        {
            return mapToUse.metrics.GetMetricValue(MetricType.durationBest) * 3f;
        }
        else
        {
            return((mapToUse.metrics.GetMetricValue(MetricType.durationBest) + mapToUse.metrics.GetMetricValue(MetricType.durationLast)) / 1.5f);
        }
    }

    /// <summary>
    /// Compares the current party's total combat level with the combined level recorded on the map.
    /// At or above the record, and when nothing is recorded, the factor is 1. Below it the ratio is
    /// squared: 50 against 100 gives 0.25.
    /// </summary>
    public double DeterminePartyCombatLevelNerf(Map mapToUse)
    {
        Metric baseCombatLevel = mapToUse.metrics.GetMetric(MetricType.combinedLevel);

        if (baseCombatLevel.value == 0)
        {
            return 1;
        }

        double finalCombatLevelNerf = GM.adventureMgr.adventureParty.TotalCombatLevels() / baseCombatLevel.value;

        if (finalCombatLevelNerf >= 1)
        {
            return 1;
        }

        return Math.Pow(finalCombatLevelNerf, 2);
    }

    /// <summary>
    /// Chooses the map offline gains are based on: the current map if it is an overworld map with
    /// at least one completion, then the player's default overworld if one is set, then the highest
    /// completed overworld.
    /// </summary>
    public Map FindMapUsedForGains(Map currentMap)
    {
        if (currentMap != null && currentMap.mapType == MapType.overworld && currentMap.metrics.GetMetricValue(MetricType.completions) > 0)
        {
            return currentMap;
        }

        if (GM.player.maps.defaultOverworld > 0)
        {
            return GM.player.maps.GetMap(MapType.overworld, GM.player.maps.defaultOverworld);
        }

        return GM.player.maps.GetHighestCompletedOverworld();
    }

    /// <summary>
    /// Adds the item's quantity to every entry in the bag with the same id, or appends the item
    /// itself if none match. The same list instance is returned.
    /// </summary>
    public List<Item> AddItemToRewardsBag(List<Item> itemBag, Item item)
    {
        bool foundItem = false;

        foreach(Item thisItem in itemBag)
        {
            if (thisItem.id == item.id)
            {
                thisItem.quantity += item.quantity;
                foundItem = true;
            }
        }

        if (!foundItem)
        {
            itemBag.Add(item);
        }

        return itemBag;
    }

    /// <summary>
    /// Builds a list with one entry per equipment id, whose quantity is the number of pieces with
    /// that id. Each input item's quantity is set to 1 first, so the first item of each id is
    /// stored and then counted up.
    /// </summary>
    public List<Item> CondenseEquipmentList(List<Item> equipList)
    {
        List<Item> returnList = new List<Item>();

        foreach (Item item in equipList)
        {
            item.quantity = 1; //zero out all items for display purposes
            bool foundItem = false;

            foreach (Item returnItem in returnList)
            {
                if (returnItem.id == item.id)
                {
                    returnItem.quantity++;
                    foundItem = true;
                    break; //no need to check extras
                }
            }

            if (!foundItem)
            {
                returnList.Add(item);
            }
        }

        return returnList;
    }
}
