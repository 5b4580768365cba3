/*
 * Builds and resolves one step of an adventure map: a battle or a non-combat encounter, its
 * duration, its display text and the rewards it pays out. The first constructor works out a
 * duration from the event level and the party's aptitude. It may roll a concrete type through
 * GenerateRandomEvent, builds a Battle for combat types, and then lets SetEventDescription fill in
 * the names, images and per-type duration multipliers before the duration is clamped. While the
 * event runs, DurationTowardsCompletion counts the remaining time down. CompleteEvent then applies
 * the outcome for the event's type. Battle drops and most encounter rewards gather in
 * rewardResources and itemRewards through the two Add…ToRewards helpers, and the tail of
 * CompleteEvent grants everything and records map metrics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

//This is an Event, one step on the map as the Heroes move along

public class Event
{

    public string eventName;

    /// <summary>
    /// When the constructor is given EventType.random, this field is replaced by a rolled concrete
    /// type. CompleteEvent and SetEventDescription both switch on the stored value.
    /// </summary>
    public EventType eventType;
    public string eventDescription; //shown to player after event succeeds
    public string progressBarText;  //shown while event is in progress
    /// <summary>
    /// Set in the first constructor from the level and party aptitude. SetEventDescription scales
    /// it for a few types, and it is clamped afterwards.
    /// </summary>
    public float totalEventDuration; //seconds to complete event
    /// <summary>
    /// Copied from totalEventDuration at the end of the first constructor, then reduced by
    /// DurationTowardsCompletion.
    /// </summary>
    public float eventDurationRemaining;
    /// <summary>
    /// Scales most reward amounts. It also sets how many ooze and mullet tiers can be reached, the
    /// boss drop odds, and which types GenerateRandomEvent may pick.
    /// </summary>
    public double eventLevel = 0; //level, but there are no levels
    public Sprite eventBG;
    public Sprite eventImage;

    /// <summary>
    /// Entries are merged by type through AddResourceToRewards. CompleteEvent pays them out at its
    /// end and overwrites each amount with the value GainResource returns.
    /// </summary>
    public List<Resource> rewardResources = new List<Resource>();
    /// <summary>
    /// Stackable items are merged by id, while each piece of equipment keeps its own entry.
    /// CompleteEvent grants every entry to the inventory at its end.
    /// </summary>
    public List<ItemReward> itemRewards = new List<ItemReward>();
    public bool rewardWindowActive = false;
    public float rewardWindowCountdown = 3.0f;

    /// <summary>
    /// Set only for enemies, miniboss and boss events. CompleteEvent and SetEventDescription read
    /// battle enemies and flags for those types, so those types rely on it being assigned.
    /// </summary>
    public Battle battle;

    /// <summary>
    /// Works in this order: raw duration, optional type roll or battle build, description and
    /// per-type multiplier, clamp to 10–90, talent division, and a floor of 3. Reordering these
    /// steps changes which limits the per-type multipliers are subject to.
    /// </summary>
    public Event(double eventLevel, EventType eventType, GameManager GM, double battleDifficultyBoost = 1)
    {
        this.eventLevel = eventLevel;
        // The duration statement that follows is 10·level^0.82 / (0.2·√aptitude), times ±5%. For
        // example, level 10 with a combined aptitude of 100 gives 10·6.61/2 ≈ 33 before clamping.
        // With zero aptitude the float division yields infinity, and the clamp below turns that
        // into 90.
        this.eventType = eventType;

        //Event duration is determined by party's combined aptitude
        totalEventDuration = 10f * (float)Math.Pow(eventLevel, 0.82) / (float)(Math.Sqrt(GM.adventureMgr.adventureParty.GetCombinedStat(Stats.aptitude, false)) * 0.2f) * (float)CustomFunctions.GetRandomNumber(0.95, 1.05);



        // The roll uses GenerateRandomEvent's default flags, whose list holds no battle types. So
        // a rolled event never gets a Battle built here.
        if (eventType == EventType.random)
        {
            this.eventType = GenerateRandomEvent(eventLevel);
        }
        else if (this.eventType == EventType.enemies || this.eventType == EventType.miniboss || this.eventType == EventType.boss)
        {
            // The battle is built from the eventType argument, which matches the stored field on
            // this branch. The party passed in is the adventure party.
            battle = new Battle(eventType, eventLevel, GM.heroMgr.GetParty(Activities.adventure), GM, battleDifficultyBoost);

            // Preemptive strike is checked first. A battle flagged both ways therefore shows only
            // the surprise phrase.
            if (battle.preemptiveStrike)
            {
                GM.adventureMgr.ExploreMessage(RandGen.GetSurprisePhrase(GM.heroMgr.GetParty(Activities.adventure).RandomPartyHero()));
            }
            else if (battle.ambushed)
            {
                GM.adventureMgr.ExploreMessage(RandGen.GetAmbushPhrase(GM.heroMgr.GetParty(Activities.adventure).RandomPartyHero()));
            }
        }

        // Called before the clamps. The 2.5x, 3x and 1.5x multipliers for activityBoost,
        // tavernRefresh and rummage are therefore still capped at 90. For example, a 40-second
        // rogue-AI event becomes 100 and is cut back to 90.
        SetEventDescription(GM);

        if (totalEventDuration > 90)
        {
            totalEventDuration = 90;
        }
        else if (totalEventDuration < 10)
        {
            totalEventDuration = 10;
        }

        // Divides by the party's talent roll-up for this id. A value above 1 shortens the event,
        // so 1.5 turns 90 into 60. The floor just below keeps at least 3.
        totalEventDuration /= (float)GM.player.TalentBonusRollUp(GM.adventureMgr.adventureParty.heroes, 5042);

        if(totalEventDuration < 3)
        {
            totalEventDuration = 3;
        }


        // The countdown starts from the final, clamped and talent-adjusted duration.
        eventDurationRemaining = totalEventDuration;
    }

    /// <summary>
    /// Builds a battle chosen by number together with map data, then sets the text. No duration is
    /// computed here, so both duration fields keep their default of zero.
    /// </summary>
    public Event(int whichSpecificBattle, GameManager GM, MapData mapData, EventType eventType)
    {
        this.eventType = eventType;
        battle = new Battle(whichSpecificBattle, GM, GM.heroMgr.GetParty(Activities.adventure), mapData);
        SetEventDescription(GM);
    }

    /// <summary>
    /// Leaves every field at its initializer. There is no battle, and eventType holds the enum's
    /// default value.
    /// </summary>
    public Event()
    {
    }

    /// <summary>
    /// Equipment is never stacked, so each piece stays a separate reward. Other items are merged by
    /// id, with the incoming quantity added to the existing entry. In that case itemToAdd itself is
    /// not stored.
    /// </summary>
    public void AddItemToRewards(Item itemToAdd, Feature fromWhatFeature, bool equipment = false)
    {
        if (equipment)
        {
            itemRewards.Add(new ItemReward(itemToAdd, fromWhatFeature));
        }
        else
        {
            bool added = false;

            // Linear scan, which is fine for the handful of entries one event collects. For
            // example, adding 3 of an id already held as 2 leaves a single entry with 5.
            foreach (ItemReward ir in itemRewards) //add to stack if rewards already contains item
            {
                if (ir.item.id == itemToAdd.id)
                {
                    added = true;
                    ir.item.quantity += itemToAdd.quantity;
                }
            }

            // Only when no entry matched is the passed item stored. From then on, further adds of
            // that id increase this same object's quantity.
            if (!added) //add the item if it's brand new
            {
                itemRewards.Add(new ItemReward(itemToAdd, fromWhatFeature));
            }
        }
    }

    /// <summary>
    /// Keeps one Resource per type. For example, adding 5 then 7 of the same type leaves a single
    /// entry of 12. The break stops at the first match, and that match is the only one, because new
    /// entries are created only when none exists.
    /// </summary>
    public void AddResourceToRewards(ResourceType resType, double amount)
    {
        bool resourceFound = false;

        foreach (Resource r in rewardResources)
        {
            if (r.type == resType)
            {
                resourceFound = true;
                r.amount += amount;
                break;
            }
        }

        if (!resourceFound)
        {
            Resource temp = new Resource(resType, amount);
            rewardResources.Add(temp);
        }
    }

    /// <summary>
    /// Applies the outcome of the stored eventType, and returns the text to show the player (empty
    /// for battles and some encounters). Every type then shares the same tail: log message, one
    /// class exp per hero, item and resource payout, and map metrics. Rewards already in the lists
    /// before this call are paid out as well.
    /// </summary>
    public string CompleteEvent(GameManager GM)
    {
        double x;
        double a;

        Party party = GM.heroMgr.GetParty(Activities.adventure);
        int partySize = party.GetPartySize();
        // Luck works through its square root. For example, a combined luck of 10000 gives 100, so
        // luckFactor is drawn from 0 to 0.1.
        double exploreLuck = Math.Sqrt(party.GetCombinedStat(Stats.luck));

        double luckFactor = CustomFunctions.GetRandomNumber(0, exploreLuck / 1000);
        // Caps the luck bonus, so thresholds shifted by luck move by at most 0.5.
        if (luckFactor > 0.5)
            luckFactor = 0.5;

        // The global drop-chance multiplier is folded into each category boost below. Usable items
        // also get the party's talent roll-up for this id.
        double dropChanceBoost = GM.GetGlobalModValue(GlobalModTypes.dropChanceAll, true, ModType.mult);

        double equipmentChanceBoost = dropChanceBoost * GM.GetGlobalModValue(GlobalModTypes.dropChanceEquip, true, ModType.mult);
        double usableChanceBoost = dropChanceBoost * GM.player.TalentBonusRollUp(GM.heroMgr.GetParty(Activities.adventure).heroes, 3032) * GM.GetGlobalModValue(GlobalModTypes.dropChanceUsable, true, ModType.mult);
        double materialChanceBoost = dropChanceBoost * GM.GetGlobalModValue(GlobalModTypes.dropChanceMat, true, ModType.mult);
        double alphaBoost = GM.GetGlobalModValue(GlobalModTypes.eventBoost, true, ModType.mult);


        // Branches that set nothing leave the description empty and the sprite at the exclamation
        // icon. An empty logMessage suppresses the explore message at the end.
        string returnDescription = "";
        string logMessage = "";
        string spriteString = "Icons/UI/exclamation";

        // Passed to GainResource during the final payout, so resources from battles can be treated
        // differently there.
        bool enemyEventDone = false;

        switch (eventType)
        {
            case EventType.boss:
            case EventType.enemies:
            case EventType.miniboss:

                // Marks this as a combat payout for the GainResource calls at the end.
                enemyEventDone = true;
                double totalExp = 0;
                double powerBoost = 1;

                // A battle with no enemies skips every combat reward, exp and metric below. Only
                // the shared tail runs.
                int battleEnemyCount = battle.battleEnemies.Count;
                if (battleEnemyCount > 0)
                {
                    // In dungeon-like maps, a miniboss counts as 3 kills and a boss as 7, whatever
                    // the enemy count. Normal fights count each enemy.
                    switch (GM.adventureMgr.curMap.mapType)
                    {
                        case MapType.dungeon:
                        case MapType.trial:
                        case MapType.tunnel:
                            if (eventType == EventType.miniboss)
                            {
                                GM.dungeonMgr.enemiesKilled += 3;
                            }
                            else if (eventType == EventType.boss)
                            {
                                GM.dungeonMgr.enemiesKilled += 7;
                            }
                            else
                            {
                                GM.dungeonMgr.enemiesKilled += battleEnemyCount;
                            }

                            break;
                        case MapType.infinity:
                            GM.cheevMgr.CheckCheevProgress(1510, battleEnemyCount);
                            // powerBoost stays 1 outside infinity maps. Here it scales mullets,
                            // ooze and battle exp below.
                            powerBoost = GM.adventureMgr.curMap.ConvertToInfinityPortal().GetEnemyPowerBoost(GM);
                            break;
                    }

                    // Uses the count taken before fled enemies are removed. The map kill metric
                    // and the per-battle drops further down use the reduced count.
                    GM.player.metrics.UpdateMetric(MetricType.kills, battleEnemyCount);
                    GM.cheevMgr.CheckCheevProgress(50, 0);

                    double slimyBonus = 1;
                    double hairyBonus = 1;

                    // Passive values add onto a base of 1. For example, two slimy heroes with 0.1
                    // each give a slimyBonus of 1.2.
                    foreach (Hero h in battle.battleHeroes)
                    {
                        switch (h.passiveAbility.passiveType)
                        {
                            case HeroPassiveType.slimy:
                                slimyBonus += h.passiveAbility.value;
                                break;
                            case HeroPassiveType.hairy:
                                hairyBonus += h.passiveAbility.value;
                                break;
                        }
                    }

                    // The two global multipliers are combined additively. 1.1 and 1.1 give 1.1 +
                    // 1.1 − 1 = 1.2, not 1.21. The result is then scaled by the hairy bonus and
                    // the power boost.
                    double combatMullets = (GM.GetGlobalModValue(GlobalModTypes.combatMullets, true, ModType.mult) + GM.GetGlobalModValue(GlobalModTypes.combatRewards, true, ModType.mult) - 1) * hairyBonus * powerBoost;
                    double oozeBldgBonus = GM.player.fortress.GetBuilding(7).GetBuildingUpgradeEffectAmount(4, false); //ooze gain increased by building upgrade
                    // Built like the mullet bonus, with an extra building-upgrade factor and the
                    // slimy bonus.
                    double combatOoze = (GM.GetGlobalModValue(GlobalModTypes.combatOoze, true, ModType.mult) + GM.GetGlobalModValue(GlobalModTypes.combatRewards, false, ModType.mult) - 1) * GM.player.fortress.GetBuilding(1).GetBuildingUpgradeEffectAmount(4, false) * slimyBonus * powerBoost;


                    // Holds drops from all sources for this battle, which are resolved into
                    // rewards together after the enemy loop. The duplicate chance computed next is
                    // 1 − 1/multiplier, so a multiplier of 1 gives 0% and 1.25 gives 20%.
                    List<Drop> drops = new List<Drop>();

                    //ITEM DROPS
                    double duplicateItemChance = 1 - 1 / GM.GetGlobalModValue(GlobalModTypes.itemDupeChance, true, ModType.mult);
                    int battleOverkills = 0;
                    int battleFledEnemies = 0;
                    // Grows by 10% per overkill and compounds, so two overkills give 1.21x. It
                    // feeds only the per-battle material roll after the loop.
                    double mats = materialChanceBoost;

                    foreach (Enemy e in battle.battleEnemies)
                    {

                        // Fled enemies give no exp or drops. Taking them out of battleEnemyCount
                        // also lowers the material roll, the map kill metric and the consumable
                        // roll later on.
                        if (e.status == CombatStatus.fled)
                        {
                            battleEnemyCount -= 1;
                            battleFledEnemies++;
                            continue;
                        }

                        // Each enemy's exp varies by ±7.5% before the battle-wide bonuses below.
                        totalExp += e.expValue * CustomFunctions.GetRandomNumber(0.925, 1.075);

                        // Every enemy that did not flee rolls its own mullet and ooze drop, and
                        // these merge into rewardResources by type.
                        DetermineBattleMulletDrop(e.mulletsValue, combatMullets);
                        DetermineBattleOozeDrop(e.baseStatValue, oozeBldgBonus, combatOoze);

                        if (e.Overkilled())
                        {
                            mats = mats * 1.1;
                            battleOverkills++;
                        }

                        List<Drop> eqdrops = new List<Drop>();

                        // Only miniboss and boss enemy types roll equipment from the map. Other
                        // types keep the empty list.
                        switch (e.enemyType)
                        {
                            case EnemyType.miniboss:
                                eqdrops = GM.adventureMgr.curMap.data.GetSingleBattleEquipmentDrops(false, equipmentChanceBoost);

                                break;
                            case EnemyType.boss:
                                eqdrops = GM.adventureMgr.curMap.data.GetSingleBattleEquipmentDrops(true, equipmentChanceBoost);

                                break;
                        }

                        //equipment
                        foreach (Drop drop in eqdrops)
                        {
                            drops.Add(drop);
                        }

                        //per-Enemy item drops (inventory)
                        foreach (Drop drop in e.enemyData.dropTable.DeterminePerEnemyDrops(usableChanceBoost, materialChanceBoost, equipmentChanceBoost))
                        {
                            // The per-enemy table receives materialChanceBoost as it stands. The
                            // overkill growth in mats is applied only to the per-battle material
                            // roll.
                            drops.Add(drop);
                        }
                    }

                    //per-battle material drops
                    foreach (Drop drop in GM.adventureMgr.curMap.data.matDrops.DetermineMatDrops(battleEnemyCount, GM.adventureMgr.curMap.data.baseMatDrop, mats))
                    {
                        // Per-battle materials scale with the surviving enemy count and the
                        // overkill-boosted chance.
                        drops.Add(drop);
                    }


                    if (battleOverkills > 0)
                    {
                        GM.player.metrics.UpdateMetric(MetricType.overkills, battleOverkills);
                    }

                    if (battleFledEnemies > 0)
                    {
                        GM.player.metrics.UpdateMetric(MetricType.enemiesFled, battleFledEnemies);
                    }

                    GM.adventureMgr.curMap.metrics.UpdateMetric(MetricType.kills, battleEnemyCount);


                    //per-battle consumables drops, like the ones that used to go directly into the Mixery
                    foreach (Drop drop in GM.adventureMgr.curMap.data.GetSingleBattleConsumableDrops(battleEnemyCount, usableChanceBoost))
                    {
                        drops.Add(drop);
                    }

                    // These counts feed the relic charges each battle hero gains after exp.
                    int equipmentFound = 0;
                    int litemFound = 0;
                    int matsFound = 0;
                    foreach (Drop drop in drops)
                    {
                        ItemData yo = ItemDB.GetItemData(drop.itemID);

                        // Equipment is generated at the map's effective level and added unstacked.
                        // The continue skips the duplicate roll and the counters below.
                        if (yo.type == ItemType.equipment)
                        {
                            Equipment gear = new Equipment(yo.id, GM, GM.adventureMgr.curMap.GetEffectiveMapLevel(false), 0, 1, 1, false, 1);
                            AddItemToRewards(gear, Feature.adventure, true);
                            equipmentFound++;
                            continue; //skip the reward duplication check
                        }
                        else
                        {
                            Item yoyo = new Item(yo.id, drop.quantity);

                            // A successful duplicate roll adds exactly one extra item, however
                            // large the drop's quantity.
                            if (duplicateItemChance >= CustomFunctions.GetRandomNumber(0, 1)) //extra item check
                            {
                                yoyo.quantity++;
                            }

                            AddItemToRewards(yoyo, Feature.adventure);

                            // Anything that is not a consumable counts toward the material relic
                            // charge.
                            if(yoyo.GetData().type == ItemType.consumable)
                            {
                                litemFound += yoyo.quantity;
                            }
                            else
                            {
                                matsFound += yoyo.quantity;
                            }

                        }
                    }

                    // A boss always adds one boss item. A miniboss on overworld level 1 adds a
                    // fixed piece of equipment, and any miniboss has a 5% chance at a boss item.
                    switch (eventType)
                    {
                        case EventType.boss:
                            AddItemToRewards(new Item(DetermineBossDrop(), 1), Feature.adventure); //boss item

                            break;
                        case EventType.miniboss:
                            if (GM.adventureMgr.curMap.mapType == MapType.overworld && GM.adventureMgr.curMap.mapLevel == 1)
                            {
                                Equipment e = new Equipment(100, GM, 1, 3, 1, 1, false, 1);
                                AddItemToRewards(e, Feature.adventure, true);
                            }

                            if (CustomFunctions.GetRandomNumber(0, 1) < 0.05) //5% extra boss item chance
                            {
                                AddItemToRewards(new Item(DetermineBossDrop(), 1), Feature.adventure); // 1 boss item
                            }
                            break;
                    }

                    //Exp gain bonus - No hits taken
                    if (battle.damageTaken == 0)
                    {
                        // The no-damage bonus and the quick-battle bonus (duration 4 or less) each
                        // add 5%, stacking to 1.1025x.
                        totalExp *= 1.05;
                    }

                    if(battle.duration <= 4)
                    {
                        totalExp *= 1.05;
                    }

                    //Enemy Stats - this is used to measure avg hero effectiveness for equal EXP distribution
                    double averageBaseEnemyStat = GM.adventureMgr.curMap.data.baseEnemyStats;
                    // Applied to total exp after the two bonuses, so infinity maps scale every
                    // hero's share.
                    totalExp *= powerBoost;

                    //secret maps - more exp, more challenge
                    if (GM.adventureMgr.curMap.mapType == MapType.secret)
                    {
                        // Secret maps scale exp by the square root of the stat bonus, and the
                        // reference enemy stat by the full bonus. For example, a bonus of 4
                        // doubles exp. Through the 0.25 power in the split it also raises each
                        // share by a further 4^0.25 ≈ 1.41.
                        totalExp *= Math.Sqrt(GM.adventureMgr.secretEnemyStatBonus);
                        averageBaseEnemyStat *= GM.adventureMgr.secretEnemyStatBonus;
                    }

                    // Used in the split below, so heroes above the party's average level get
                    // proportionally more.
                    double averageLevel = party.AverageRegularExpLevel();
                    double totalActualExp = 0;
                    foreach (Hero h in battle.battleHeroes) //who fought?
                    {
                        // Worked example: total 1000 with a party of 4 gives 250 before
                        // adjustment. A hero at level 40 against an average of 10 gets √4 = 2, so
                        // 500. A hero whose average stats are half the enemy stat gets a further
                        // 2^0.25 ≈ 1.19.
                        double exp = totalExp / partySize * Math.Sqrt(h.level / averageLevel) * Math.Pow(averageBaseEnemyStat / h.GetAverageStats(), 0.25);

                        // Dead heroes keep 20% of their share and stay dead. Living ones are reset
                        // to wait for a turn in the next fight.
                        if (h.status == CombatStatus.dead)
                        {
                            exp *= 0.2;
                        }
                        else
                        {
                            h.status = CombatStatus.waitingForTurn;
                        }

                        h.actionDelay = 0;

                        // The amount GainExp returns replaces the computed share, so the map exp
                        // metric records what was actually gained.
                        exp = h.GainExp(exp, GM);
                        totalActualExp += exp;

                        h.ClearCombatBuffs();
                        h.GainRelicCharge(RelicChargeMode.gainEquipment, equipmentFound, GM);
                        h.GainRelicCharge(RelicChargeMode.gainUsable, litemFound, GM);
                        h.GainRelicCharge(RelicChargeMode.gainMaterial, matsFound, GM);
                    }


                    GM.adventureMgr.curMap.metrics.UpdateMetric(MetricType.exp, totalActualExp);


                    //Mathfragments and new maps
                    double mathBonus = 0;

                    // The chance of the base fragment is 0.075/(1 − luckFactor). That is 7.5% with
                    // no luck and 15% with the 0.5 cap.
                    a = CustomFunctions.GetRandomNumber(0, 1 - luckFactor);
                    if (a < 0.075f)
                    {
                        mathBonus++;
                    }

                    switch (eventType)
                    {
                        case EventType.miniboss:

                            // A miniboss marks the current wave's miniboss as dead. So does a
                            // boss, below.
                            GM.adventureMgr.curMap.currentWaveMinibossDead = true;

                            // The extra fragment needs a draw above 0.95 from a range of 0 to
                            // 1+luck. That is 5% with no luck and about 30% at luck 0.5 (0.55/1.5
                            // ≈ 0.37 minus rounding to 0.95 → (1.5−0.95)/1.5 ≈ 0.37).
                            a = CustomFunctions.GetRandomNumber(0, 1 + luckFactor);
                            if (a > 0.95f)
                            {

                                mathBonus++;

                            }


                            break;
                        case EventType.boss:
                            GM.adventureMgr.curMap.currentWaveMinibossDead = true;

                            // Only a boss on the map's final wave sets bossDead and gives the
                            // guaranteed fragment.
                            if (GM.adventureMgr.curMap.data.waves == GM.adventureMgr.curMap.currentWave)
                            {

                                GM.adventureMgr.curMap.bossDead = true;
                                mathBonus++;
                            }
                            break;
                    }

                    // The fragment count is multiplied by a fortress feature value. Results under
                    // 1, including zero fragments, are dropped by the check below.
                    mathBonus *= GM.player.fortress.GetFeatureUpgradeValue(2001);

                    if (mathBonus >= 1)
                    {
                        AddResourceToRewards(ResourceType.mathFragments, mathBonus);
                    }

                    BuildingUpgrade leftBehind = GM.player.fortress.GetBuilding(4).GetBuildingUpgrade(4);

                    if (leftBehind.level > 0) //Obelisk of Left Behind Suffering
                    {
                        // The upgrade's effect amount is used directly as the probability of
                        // triggering.
                        a = UnityEngine.Random.Range(0f, 1f);
                        if (a < leftBehind.effectAmount)
                        {
                            // The amount is drawn from the surviving enemy count up to eventLevel
                            // times that count. For example, 4 enemies at level 10 give between 4
                            // and 40 of a random basic resource.
                            x = CustomFunctions.GetRandomNumber(battleEnemyCount, eventLevel * battleEnemyCount);
                            ResourceType rType = CustomFunctions.GetRandomBasicResourceType();

                            AddResourceToRewards(rType, x);
                        }
                    }

                }

                break;

            case EventType.activityBoost:
                // Fortress is always a candidate. Each unlocked feature adds one entry, so the
                // choice below is uniform over what is available.
                List<Feature> candidates = new List<Feature>() { Feature.fortress };

                if (GM.player.GetFeature(Feature.blacksmith).unlocked)
                {
                    candidates.Add(Feature.blacksmith);
                }

                if (GM.player.GetFeature(Feature.artifacts).unlocked)
                {
                    candidates.Add(Feature.artifacts);
                }

                if (GM.player.GetFeature(Feature.expedition).unlocked)
                {
                    candidates.Add(Feature.expedition);
                }

                if (GM.player.GetFeature(Feature.research).unlocked)
                {
                    candidates.Add(Feature.research);
                }

                if(GM.player.GetFeature(Feature.blessings).unlocked)
                {
                    candidates.Add(Feature.blessings);
                }

                if(GM.player.GetFeature(Feature.dungeonDiving).unlocked)
                {
                    candidates.Add(Feature.dungeonDiving);
                }

                if(GM.player.GetFeature(Feature.library).unlocked)
                {
                    candidates.Add(Feature.library);
                }

                if(GM.player.GetFeature(Feature.garden).unlocked)
                {
                    candidates.Add(Feature.garden);
                }

                if(GM.player.GetFeature(Feature.dojo).unlocked)
                {
                    candidates.Add(Feature.dojo);
                }

                Feature featureBoost = CustomFunctions.GetRandomItemInList(candidates);

                switch(featureBoost)
                {
                    case Feature.fortress:
                        Building bonusBuilding = GM.fortressMgr.GetRandomUpgradingBuilding();

                        if(bonusBuilding != null)
                        {
                            // Removes 10% of the building's total build time, scaled by
                            // alphaBoost^0.4. If less time remains than that, the remaining time
                            // is set to 10 rather than finishing the build outright.
                            float effectiveHours = bonusBuilding.buildTime * 0.1f * Mathf.Pow((float)alphaBoost, 0.4f);

                            if (bonusBuilding.buildTimeToGo < effectiveHours)
                            {
                                bonusBuilding.buildTimeToGo = 10;
                            }
                            else
                            {
                                bonusBuilding.buildTimeToGo -= effectiveHours;
                            }

                            spriteString = "Icons/Activities/build";
                            returnDescription = "The rogue AI made instant progress on one of your building projects.  Maybe hire it as a foreman?";
                        }
                        else
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The rogue AI was going to help you with construction, but you are not building/upgrading a building right now. Why so lazy?";
                        }

                        break;
                    case Feature.blacksmith:
                        BlacksmithForge targetforge = GM.blacksmithMgr.GetRandomInProgressCraft();

                        if (targetforge != null)
                        {
                            // Removes 20% of the forge's remaining time, not its total. So the cut
                            // shrinks as the craft nears completion, and the fallback leaves 1.
                            float effectiveHours = targetforge.forgeTimeLeft * 0.2f * Mathf.Pow((float)alphaBoost, 0.5f);
                            string timeString = DisplayConversions.FormatTime_D_H_M_S(effectiveHours);

                            if (targetforge.forgeTimeLeft < effectiveHours)
                            {
                                targetforge.forgeTimeLeft = 1;
                            }
                            else
                            {
                                targetforge.forgeTimeLeft -= effectiveHours;
                            }

                            spriteString = "Icons/Buildings/Forge";
                            returnDescription = "The rogue AI instantly made 1 item " + timeString + "  closer to being finished!  How bout dah?";
                        }
                        else
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The rogue AI was going to advance progress on crafting an item, but you have none crafting currently.  Huge nopes over here!";
                        }

                        break;
                    case Feature.artifacts:
                        ArtifactCharger ac = GM.player.artifactory.GetRandomChargingArtifact();

                        if (ac != null)
                        {
                            // A fixed 1800 (3600 × 0.5) scaled by alphaBoost^0.4. It does not
                            // depend on the artifact's own charge time.
                            float effectiveHours = (3600 * 0.5f) * Mathf.Pow((float)alphaBoost, 0.4f);
                            string timeString = DisplayConversions.FormatTime_D_H_M_S(effectiveHours);

                            ac.Charge(effectiveHours, GM, false);
                            spriteString = "Icons/Resources/artifact";
                            returnDescription = "The rogue AI instantly gave 1 artifact " + timeString + "  worth of charge!  How bout dah?";
                        }
                        else
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The rogue AI was going to help you charge an artifact, but you have none charging currently.  Big whoops for you!";
                        }

                        break;
                    case Feature.expedition:

                        Expedition ex = GM.expeditionMgr.GetRandomExpedition();

                        if (ex != null)
                        {
                            // Removes 10% of the full distance, scaled by alphaBoost^0.4. If less
                            // than that remains, 0.05 is left instead of zero.
                            double effectiveDistance = ex.distance * 0.1 * Math.Pow(alphaBoost, 0.4f);

                            if (ex.distanceRemaining < effectiveDistance)
                            {
                                ex.distanceRemaining = 0.05;
                            }
                            else
                            {
                                ex.distanceRemaining -= effectiveDistance;
                            }

                            spriteString = "Icons/Expedition/cart";
                            returnDescription = "The rogue AI teleported an expedition team closer to their destination!  Boo Freakin' Yeah!";
                        }
                        else
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The rogue AI was going to help you with an expedition, but you have none going currently.  Big whoops for you!";
                        }

                        break;
                    case Feature.research:
                        ResearchTeam targetTeam = GM.researchMgr.GetRandomCurrentResearchTeam();

                        if (targetTeam != null)
                        {
                            // Removes 5% of total effort times alphaBoost, with no power curve. If
                            // less than that is left, 50 remains.
                            double effectiveEffort = targetTeam.research.effortRequired * 0.05 * alphaBoost;

                            if (targetTeam.research.effortRequiredLeft < effectiveEffort)
                            {
                                targetTeam.research.effortRequiredLeft = 50f;
                            }
                            else
                            {
                                targetTeam.research.effortRequiredLeft -= effectiveEffort;
                            }

                            spriteString = "Icons/Resources/Research";
                            returnDescription = "The rogue AI radically advanced one of your researches for free!  Baller!";
                        }
                        else
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The rogue AI was going to advance your research, but you are not doing any research.  What are you thinking?!";
                        }
                        break;

                    case Feature.blessings:
                        int blessingCount = GM.player.blessings.activeBlessings.Count;

                        if (blessingCount > 0)
                        {
                            // Unity's integer Range excludes its upper bound, so the index is
                            // always within the list.
                            int skipTarget = UnityEngine.Random.Range(0, blessingCount); //random target blessing
                            Blessing b = GM.player.blessings.activeBlessings[skipTarget];

                            // Adds 10% of the blessing's total duration times alphaBoost to its
                            // remaining time. Unlike the other boosts, it extends rather than
                            // shortens.
                            float duration = b.totalDuration * 0.1f * (float)alphaBoost;
                            b.durationRemaining += duration;

                            spriteString = "Icons/Activities/blessings";
                            returnDescription = "The rogue AI somehow extended the duration of one of your blessings!  Amazificationary!";

                        }
                        else
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The rogue AI was going to extend a blessing, but you are not currently blessed.  What a lame-o!";
                        }

                        break;

                    case Feature.dungeonDiving:

                        DiveInstance dive = GM.player.dungeonDivers.GetRandomDive();

                        if (dive == null)
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The Rogue AI was going to speed along a dungeon dive, but you have no heroes currently diving!  " + RandGen.GetInsult();
                        }
                        else
                        {
                            // Dive progress is advanced by 1800 scaled by alphaBoost^0.4. This
                            // branch leaves the sprite at the default exclamation icon.
                            dive.AdvanceProgress(1800 * Mathf.Pow((float)alphaBoost, 0.4f), GM);
                            returnDescription = "The Rogue AI sped " + dive.hero.name + "'s dive along a little bit!  Divelicious!";
                        }

                        break;

                    case Feature.library:

                        // The hero is picked before checking for a book. A non-studying hero
                        // produces the "nope" text rather than a new pick.
                        Hero randoHero = party.RandomPartyHero();
                        Book book = randoHero.GetCurrentBook(GM);
                        float studyTimeBoost = 1800 * Mathf.Pow((float)alphaBoost, 0.4f);
                        string ssss = DisplayConversions.FormatTime_D_H_M_S(studyTimeBoost);

                        if (book != null)
                        {
                            book.MakeStudyProgress(studyTimeBoost, randoHero, GM);

                            spriteString = "Icons/UI/library/StudyBurstIcon";
                            returnDescription = "The rogue AI somehow caused " + randoHero.name + " to learn " + ssss + "  worth of studying instantly!  So smart!";

                        }
                        else
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The rogue AI was going to give " + randoHero.name + " a study burst, but they are not currently studying.  Why be dumb on purpose?";
                        }

                        break;

                    case Feature.garden:


                        //get list of busy plots

                        List<GardenPlot> shortList = new List<GardenPlot>();

                        // Only plots with an activity are candidates, so the boost never lands on
                        // an idle plot.
                        foreach (GardenPlot p in GM.player.garden.gardenPlots)
                        {
                            if (p.currentActivity != GardenPlotFunction.none)
                            {
                                shortList.Add(p);
                            }
                        }

                        if (shortList.Count > 0)
                        {
                            int whichPlot = UnityEngine.Random.Range(0, shortList.Count);

                            float growBoost = 1800 * Mathf.Pow((float)alphaBoost, 0.4f);
                            // The success path sets no sprite or text, so it returns an empty
                            // description with the default icon.
                            shortList[whichPlot].GrowOrEngineer(growBoost, GM);

                        }
                        else
                        {
                            spriteString = "Icons/UI/nope";
                            returnDescription = "The rogue AI was going to help your garden, but no garden plots are doing anything right now!  Why are you so bad?";
                        }

                        break;

                    case Feature.dojo:
                        // The training item comes from the dojo and the hero from the party,
                        // independently. Progress is 1800 scaled by alphaBoost^0.4.
                        TrainingItem it = GM.player.dojo.GetRandomTrainingItem();
                        Hero targetHero = party.RandomPartyHero();

                        targetHero.GetDojoProgress(it.id).ApplyTrainingTime(1800 * Mathf.Pow((float)alphaBoost, 0.4f));
                        spriteString = "Icons/UI/Dojo/" + it.id.ToString();
                        returnDescription = "The rogue AI gave " + targetHero.name + " a bit of training progress on the Dojo task " + it.GetData().name;

                        break;
                    default:
                        spriteString = "Icons/UI/nope";
                        returnDescription = "The rogue AI changed its mind and decided to do nothing.  How rogue!";
                        break;
                }


                break;

            case EventType.airship:
                // x starts as √alphaBoost, and the band chosen by a sets the type and multiplier.
                // The odds are 25%, 21%, 17%, 16%, 13% and 8%. For example, a = 0.5 picks airship3
                // with an amount drawn from 4 up to level·1.75·√alpha.
                x = Math.Pow(alphaBoost, 0.5);
                a = CustomFunctions.GetRandomNumber(0, 1);
                ResourceType rt = ResourceType.airship1;

                if (a < 0.25f)
                {
                    x = CustomFunctions.GetRandomNumber(6, eventLevel * 2.25 * x);
                }
                else if (a < 0.46f)
                {
                    rt = ResourceType.airship2;
                    x = CustomFunctions.GetRandomNumber(5, eventLevel * 2.00 * x);
                }
                else if (a < 0.63)
                {
                    rt = ResourceType.airship3;
                    x = CustomFunctions.GetRandomNumber(4, eventLevel * 1.75 * x);
                }
                else if (a < 0.79)
                {
                    rt = ResourceType.airship4;
                    x = CustomFunctions.GetRandomNumber(3, eventLevel * 1.50 * x);
                }
                else if (a < 0.92)
                {
                    rt = ResourceType.airship6;
                    x = CustomFunctions.GetRandomNumber(2, eventLevel * 1.25 * x);
                }
                else
                {
                    rt = ResourceType.airship5;
                    x = CustomFunctions.GetRandomNumber(1, eventLevel * x);
                }

                Resource airship = new Resource(rt, x);
                // The local Resource is used only for the log text. The reward itself goes into
                // rewardResources, merged by type.
                AddResourceToRewards(rt, x);


                logMessage = party.RandomHeroName() + " went to find a napping nook and found " + DisplayConversions.Display_KMBT(airship.amount) + " " + airship.DisplayName() + " in a corner!  Lucky!";
                spriteString = "Icons/Resources/" + rt.ToString();

                break;

            case EventType.skillCooldowner:
                // The upper bound is level·0.04·alphaBoost. For example, level 5 gives a cooldown
                // fraction drawn from 0.03 to 0.2 for each living hero.
                x = eventLevel * 0.04 * alphaBoost;
                x = CustomFunctions.GetRandomNumber(0.03, x);

                foreach (Hero h in party.heroes)
                {
                    if (h.status != CombatStatus.dead)
                    {
                        h.CooldownSkill((float)x);
                    }
                }

                spriteString = "Icons/UI/skills";
                logMessage = "The strange device cooled down all heroes' skills by " + (x * 100).ToString("n0") + "%.  Too bad your heroes can't find something to cool down those nether itches, too.";
                returnDescription = logMessage;
                break;

            case EventType.blacksmith:

                // The cap on a is 1 + luck + level/10, limited to 3.65, and a is then drawn below
                // it. For example, level 10 with no luck caps a at 2, reaching at most salvage8.
                // Salvage14 needs a ≥ 3.5, so level 25 without luck.
                a = 1 + luckFactor + (eventLevel / 10);
                if (a > 3.65)
                {
                    a = 3.65;
                }

                a = CustomFunctions.GetRandomNumber(0, a);
                // The amount does not depend on the tier: 2 up to 6 + luck + level/3, scaled by
                // alphaBoost^0.33.
                double whatWasFound = CustomFunctions.GetRandomNumber(2, 6 + luckFactor + (eventLevel / 3)) * Math.Pow(alphaBoost, 0.33);
                Resource searchLoot = new Resource(ResourceType.salvage2);
                searchLoot.amount = whatWasFound;

                if (a < 0.3f)
                {
                    searchLoot.type = ResourceType.salvage1;
                }
                else if (a < 0.6f)
                {
                    searchLoot.type = ResourceType.salvage2;
                }
                else if (a < 0.9f)
                {
                    searchLoot.type = ResourceType.salvage3;
                }
                else if (a < 1.2f)
                {
                    searchLoot.type = ResourceType.salvage4;
                }
                else if (a < 1.5)
                {
                    searchLoot.type = ResourceType.salvage5;
                }
                else if (a < 1.7f)
                {
                    searchLoot.type = ResourceType.salvage6;
                }
                else if (a < 1.9f)
                {
                    searchLoot.type = ResourceType.salvage7;
                }
                else if (a < 2.1f)
                {
                    searchLoot.type = ResourceType.salvage8;
                }
                else if (a < 2.3f)
                {
                    searchLoot.type = ResourceType.salvage9;
                }
                else if (a < 2.5)
                {
                    searchLoot.type = ResourceType.salvage10;
                }
                else if (a < 2.7f)
                {
                    searchLoot.type = ResourceType.salvage11;
                }
                else if (a < 2.9f)
                {
                    searchLoot.type = ResourceType.salvage12;
                }
                else if (a < 3.5)
                {
                    searchLoot.type = ResourceType.salvage13;
                }
                else
                {
                    searchLoot.type = ResourceType.salvage14;
                }

                spriteString = "Icons/Resources/" + searchLoot.type.ToString();
                logMessage = "No useful equipment was found, but you did scavenge " + searchLoot.amount.ToString("n0") + " " + searchLoot.DisplayName() + ".";
                returnDescription = logMessage;
                // The salvage is handed to the map's resource rewards instead of rewardResources.
                // So it is not paid out or counted by the payout at the end of this method.
                GM.adventureMgr.curMap.AddToResourceRewards(searchLoot);

                break;

            case EventType.boost:
                // The number of battles is the ceiling of a draw up to 2.25·alpha^0.25. At alpha 1
                // that is usually 1, 2 or 3 battles.
                int durationOf = Convert.ToInt32(Math.Ceiling(CustomFunctions.GetRandomNumber(0, 2.25 * Math.Pow(alphaBoost, 0.25))));
                Buff boost = new Buff(GlobalModTypes.random, 0, 0, durationOf, EffectSource.Event);
                // RandomBuff picks the modifier and amount on the buff it is given. The log text
                // reads modAmount and battlesRemaining only after this call.
                boost.RandomBuff(GM, true, alphaBoost, true);
                GM.player.AddBuff(boost, true, GM);
                logMessage = "All Heroes: +" + boost.modAmount.ToString("n2") + "x " + CustomFunctions.GetGlobalModDescription(boost.buff) + " for " + boost.battlesRemaining.ToString("F0") + " battle" + CustomFunctions.PluralOrNot(boost.battlesRemaining);
                spriteString = "Icons/UI/buff";
                returnDescription = logMessage;
                break;

            case EventType.breakpots:
                // The fragment count is drawn from 1 up to level·alpha + luck. Like salvage, it
                // goes to the map's rewards rather than rewardResources.
                x = CustomFunctions.GetRandomNumber(1, eventLevel * alphaBoost + luckFactor);

                Resource vandalism = new Resource(ResourceType.mathFragments, x);
                GM.adventureMgr.curMap.AddToResourceRewards(vandalism);
                spriteString =  "Icons/Resources/mathFragments";
                logMessage = "+" + (x).ToString("n0") + " - You found something in one of the pots... Looks like vandalism pays!";
                returnDescription = "You found " + x.ToString("n0") + " math fragments in those pots... Looks like vandalism pays!";
                break;
            case EventType.burialGround:

                // Unity's integer Range excludes its maximum. So the quantity runs from 1 to
                // floor(eventLevel) − 1, and at level 9 that is 1 to 8.
                Item gross = new Item(GM.inventoryMgr.GetRandomMaterial(eventLevel - 2, eventLevel, alphaBoost).id, UnityEngine.Random.Range(1, (int)Math.Floor(eventLevel)));
                AddItemToRewards(gross, Feature.adventure);
                spriteString ="Icons/Items/Materials/" + gross.id.ToString();
                logMessage = "You dug up " + gross.quantity.ToString("n0") + " " + gross.GetData().name + ".  It is gross work, but someone has to do it... or not.";
                returnDescription = logMessage;
                break;
            case EventType.consumables:
                // Quantity is the floor of a draw from 1 up to level/2·alpha^0.33 + luck. The
                // check below guarantees at least one.
                Item consumable = new Item(GM.inventoryMgr.GetRandomConsumable(eventLevel / 2, eventLevel / 5).id, (int)Math.Floor(CustomFunctions.GetRandomNumber(1, eventLevel / 2 * Math.Pow(alphaBoost, 0.33) + luckFactor)));

                if (consumable.quantity < 1)
                {
                    consumable.quantity = 1;
                }

                AddItemToRewards(consumable, Feature.adventure);
                spriteString ="Icons/Items/Consumables/" + consumable.id.ToString();
                logMessage = "A thorough search turned up " + consumable.quantity.ToString("n0") + " " + consumable.GetData().name + ".  Someone else must have cleaned out the best stuff earlier.";
                returnDescription = logMessage;
                break;

            case EventType.dungeon:

                // The dungeon matching the current map's level gets 50 ticks' worth of explore
                // progress. The image is whitened only when UnlockProgress returns true.
                Map dungeon = GM.player.maps.GetMap(MapType.dungeon, GM.adventureMgr.curMap.mapLevel);
                if (dungeon.ConvertToDungeon().UnlockProgress(GM.adventureMgr.exploreProgressPerTick * 50))
                {
                    logMessage = "The entrance to the dungeon, " + dungeon.GetData().mapName + " has been found!";
                    GM.adventureMgr.dungeonImage.color = Color.white;
                }
                else
                {
                    logMessage =  "Your heroes were unable to find the hidden dungeon in these parts, but they're getting closer!";
                }
                spriteString = "Icons/MapEvents/dungeon";

                break;
            case EventType.enemyDebuff:


                // The flags passed here restrict which modifier can be rolled, as noted in the
                // trailing comment.
                GlobalModTypes debuffStat = CustomFunctions.GetRandomModifier(GM.player, false, true, false, false, false); //Exclude attributes - AGL is weird

                durationOf = Convert.ToInt32(Math.Ceiling(CustomFunctions.GetRandomNumber(0, 2.25 * Math.Pow(alphaBoost, 0.25))));

                // The multiplier shrinks as level and alphaBoost grow. For example, level 10 at
                // alpha 1 gives 0.92 · 0.996^10 ≈ 0.884, ±4%.
                double val = CustomFunctions.GetRandomNumber(0.96, 1.04) * 0.92 * Math.Pow(0.996, eventLevel) / Math.Pow(alphaBoost, 0.25);


                Buff debuffOfStats = new Buff(debuffStat, val, 0, durationOf, EffectSource.Event);

                GM.player.AddBuff(debuffOfStats, false, GM);
                spriteString ="Icons/Stats/" + debuffStat.ToString();
                logMessage = val.ToString("n2") + "x - The wizardess enchanted you with an enemy " + debuffStat.ToString() + " weakening aura for " + durationOf.ToString() + " battle" + CustomFunctions.PluralOrNot(durationOf);
                returnDescription = "The wizardess enchanted you with an aura that weakens enemies' " + debuffStat.ToString() + " for " + durationOf.ToString() + " battle" + CustomFunctions.PluralOrNot(durationOf);
                break;
            case EventType.healer:

                
                // Records whether any hero actually gained health, which chooses between the two
                // messages.
                bool barfed = false;
                
                foreach (Hero h in party.heroes)
                {
                    if (h.status != CombatStatus.dead)
                    {
                        // Each living hero restores 5%·alphaBoost of HP. The returned amount
                        // drives the heal display and the flag.
                        double healthGained = h.RestoreHpPercent(0.05 * alphaBoost);
                        
                        if(healthGained > 0)
                        {
                            GM.exploreUI.HealCharacter(h, healthGained);
                            barfed = true;
                        }
                    }
                }

                if(!barfed)
                {
                    spriteString = "Icons/UI/nope";
                    logMessage = "No one needed healing so the nice lady stomped off muttering about ungrateful louts.";
                }
                else
                {
                    spriteString = "Icons/UI/heart";
                    logMessage = "The nice lady healed some of your heroes! She couldn't heal the stench, though.";
                }

                returnDescription = logMessage;
                break;
            case EventType.rummage:
                // The platinum mullet is granted immediately rather than through rewardResources.
                // No description is set, so this returns an empty string.
                GM.player.GainResource(ResourceType.mullets5, 1, GM);
                spriteString ="Icons/Resources/PlatinumMullets";
                logMessage = party.RandomHeroName() + " rummaged through a house and found (stole) a platinum mullet!  Are you sure you're the good guys?";
                break;
            case EventType.tavernRefresh:
                GM.tavern.RefreshHeroesToHire(true);
                spriteString ="Icons/Resources/Hero";
                logMessage = "King Barfy scared away the heroes at the tavern, but that made room for more to show up!";
                break;
            case EventType.teacher:
                // The band depends on x + luck. With no luck the odds are 26% nothing, 29% ×0.005,
                // 25% ×0.0075, 16% ×0.01 and 4% ×0.015 of the level. For example, level 20 in the
                // top band gives +0.3 times bq and alpha.
                Hero bh = party.RandomPartyHero();
                double bq = CustomFunctions.GetRandomNumber(0.9f, 1.1f);
 
                x = CustomFunctions.GetRandomNumber(0, 1);

                Stats bi = Stats.none;

                if (x + luckFactor < 0.26)
                {
                    logMessage = bh.name + " was too distracted to learn the stuff!  What a waste!";
                }
                else if (x + luckFactor < 0.55)
                {
                    double statBoost = eventLevel * 0.005 * bq * alphaBoost;
                    bi = bh.GainRandomStat(statBoost);
                    logMessage = bh.name + "'s " + bi.ToString() + " +" + statBoost.ToString("F2") + "!  Weaksauce.  How lame.";
                }
                else if (x + luckFactor < 0.8)
                {
                    double statBoost = eventLevel * 0.0075 * bq * alphaBoost;
                    bi = bh.GainRandomStat(statBoost);
                    logMessage = bh.name + "'s " + bi.ToString() + " +" + statBoost.ToString("F2") + "!  Congrats, I guess?";
                }
                else if (x + luckFactor < 0.96)
                {
                    double statBoost = eventLevel * 0.01 * bq * alphaBoost;
                    bi = bh.GainRandomStat(statBoost);
                    logMessage = bh.name + "'s " + bi.ToString() + " +" + statBoost.ToString("F2") + "!  They are now 1% less pathetic!";
                }
                else
                {
                    double statBoost = eventLevel * 0.015 * bq * alphaBoost;
                    bi = bh.GainRandomStat(statBoost);
                    logMessage = bh.name + "'s " + bi.ToString() + " +" + statBoost.ToString("F2") + "!  You should be proud-ish!";
                }

                // Runs on every branch, including the no-gain one. There bi stays Stats.none and
                // the icon path uses that name.
                bh.UpdateModifiedStats(GM);
                spriteString ="Icons/Stats/" + bi.ToString();
                returnDescription = logMessage;
                break;
            case EventType.training:

                // The map's exp per unit of total duration, times 500. For example, 10000 exp over
                // a duration of 1000 gives 5000 to one random hero.
                double xpFound = 500 / GM.adventureMgr.curMap.metrics.GetMetricValue(MetricType.durationTotal) * GM.adventureMgr.curMap.metrics.GetMetricValue(MetricType.exp);

                Hero h3 = party.RandomPartyHero();
                h3.GainExp(xpFound, GM);

                logMessage = h3.name + " gained " + xpFound.ToString("n0") + " XP from the Spirit Yak!  WTF?";
                spriteString = "Icons/UI/xp";
                returnDescription = logMessage;
                break;
            case EventType.treasure:

                x = CustomFunctions.GetRandomNumber(0, 1);
                // A random bonus of up to √aptitude/1000 is added to luck when choosing the band.
                // An aptitude of 10000 adds up to 0.1.
                double aptitudeGain = Math.Sqrt(party.GetCombinedStat(Stats.aptitude)) / 1000;

                aptitudeGain = CustomFunctions.GetRandomNumber(0, aptitudeGain);
                ResourceType resType = ResourceType.mullets;

                // The band is picked by x + luck + aptitude bonus: under 0.3 turds, under 0.6
                // mullets, up to 0.9 a moderate random resource, otherwise a larger one.
                if (x + luckFactor + aptitudeGain < 0.3)
                {
                    logMessage = party.RandomHeroName() + " found a treasure chest, but it's just filled with the largest turd you've ever seen.  Quite impressive, actually.";
                    resType = ResourceType.turds;

                    AddResourceToRewards(resType, eventLevel);
                }
                else if (x + luckFactor + aptitudeGain < 0.6)
                {
                    // Worked example: level 5 with no luck gives 25·4 = 100, so mullets are drawn
                    // from 2 to 100 before alphaBoost.
                    double mamm = eventLevel * eventLevel * (4 + luckFactor + aptitudeGain) * alphaBoost;
                    double foundMoulins = CustomFunctions.GetRandomNumber(2, mamm);

                    AddResourceToRewards(ResourceType.mullets, foundMoulins);
                    logMessage = party.RandomHeroName() + " tripped and bonked their head on a mostly buried chest.  It had " + foundMoulins.ToString("n0") + " mullets in it!  Happy day!";
                }
                else if (x + luckFactor + aptitudeGain <= 0.9)
                {
                    // The Resource returned by GainRandomResource supplies the type and amount for
                    // the message. It is not added to rewardResources here.
                    Resource grabbed = GM.player.GainRandomResource(GM, eventLevel * 4, alphaBoost, luckFactor + aptitudeGain);

                    resType = grabbed.type;
                    logMessage = party.RandomHeroName() + " went to take a dump and found " + grabbed.amount.ToString("n0") + " " + grabbed.DisplayName() + " just in pile behind a tree!  Swag!";
                }
                else
                {
                    Resource grabbed = GM.player.GainRandomResource(GM, eventLevel * 7, alphaBoost, luckFactor + aptitudeGain);

                    resType = grabbed.type;
                    logMessage = "A house-sized red dog buried " + grabbed.amount.ToString("n0") + " " + grabbed.DisplayName() + " and " + party.RandomHeroName() + " stole it!  You jerk!";
                }

                spriteString = "Icons/Resources/" + resType.ToString();
                returnDescription = logMessage;
                break;
        }

        // Only non-empty messages reach the explore log, so battles and the garden success path
        // post nothing here.
        if (logMessage != "")
        {
            GM.adventureMgr.ExploreMessage(logMessage, Resources.Load<Sprite>(spriteString));
        }

        //---

        foreach (Hero h in party.heroes)
        {
            // Every party hero gains one class exp per completed event, including heroes who sat
            // out a battle.
            h.currentClass.GainClassExp(1, h, GM);
        }

        foreach (ItemReward ir in itemRewards)
        {
            // Items are granted in the order they were added. Equipment keeps one entry per piece.
            GM.inventoryMgr.GainItem(ir.item, false, ir.fromWhere);
        }

        foreach (Resource r in rewardResources)
        {
            // Each amount is overwritten with what GainResource returns, so the map reward stats
            // just below see granted values rather than rolled ones.
            r.amount = GM.player.GainResource(r, GM, enemyEventDone);
        }

        // Both metric updates run after the payout, so the map records this event's actual reward
        // amounts.
        GM.adventureMgr.curMap.metrics.UpdateMetric(MetricType.events, 1); //how many events has this map done?
        GM.adventureMgr.curMap.AddMapRewardStats(rewardResources, itemRewards, GM); //track this to allow better rewards

        return returnDescription;
    }

    /// <summary>
    /// Rolls ooze for one enemy and may upgrade it to higher tiers. Each upgrade divides the amount
    /// by 1.25. The result is added to rewardResources under the tier's resource type.
    /// </summary>
    public void DetermineBattleOozeDrop(double statValue, double oozeBldgBonus, double combatOozeBonus)
    {
        // The draw can start at −0.4, so weak enemies often give nothing. For example, a stat of
        // 100 gives 100^0.275 ≈ 3.55 as the top, times the combat bonus.
        double oozeGained = CustomFunctions.GetRandomNumber(-0.4, Math.Pow(statValue, 0.275)) * combatOozeBonus;

        //stupid hack to allow maps to be equal value to older maps - this shouldn't exist, bad fix
        int oozeTiers;

        // The number of tiers reachable grows with the level: none up to 3, then 1, 2, 3 and 4,
        // and 5 above 17.
        if (eventLevel <= 3)
        {
            oozeTiers = 0;
        }
        else if (eventLevel <= 6)
        {
            oozeTiers = 1;
        }
        else if (eventLevel <= 9)
        {
            oozeTiers = 2;
        }
        else if (eventLevel <= 13)
        {
            oozeTiers = 3;
        }
        else if (eventLevel <= 17)
        {
            oozeTiers = 4;
        }
        else
        {
            oozeTiers = 5;
        }


        // Each upgrade succeeds with probability 0.175 times the building bonus. At a bonus of 1,
        // two upgrades happen about 3% of the time.
        double oozeBldgCheck = 0.175 * oozeBldgBonus;
        int tierFound = 0;
        bool oozeFound = false;

        // Stops at the first failed roll or when the tier cap is reached, so tierFound never
        // exceeds oozeTiers.
        while (!oozeFound)
        {
            if (tierFound >= oozeTiers)
            {
                break;
            }

            if (CustomFunctions.GetRandomNumber(0, 1) < oozeBldgCheck)
            {
                tierFound++;
                oozeGained /= 1.25;
            }
            else
            {
                oozeFound = true;
            }
        }

        // Amounts below 0.33, including negative draws, give nothing. Amounts from 0.33 up to 1
        // are raised to 1.
        if (oozeGained < 0.33) //approx 10min equivelance
        {
            return;
        }
        else if (oozeGained < 1)
        {
            oozeGained = 1;
        }

        ResourceType oozeType = CustomFunctions.GetResourceTypeTier(ResourceBasicType.ooze, tierFound);
        AddResourceToRewards(oozeType, oozeGained);
    }

    /// <summary>
    /// Works like the ooze roll, with different tier bands, a flat 20% upgrade chance and division
    /// by 4 per tier. The amount is raised to at least 1, so every call adds some mullets.
    /// </summary>
    public void DetermineBattleMulletDrop(double mulletValue, double combatMulletBonus)
    {
        // Each enemy's base mullet value is scaled by the combined bonus and varied by ±7.5%.
        mulletValue *= combatMulletBonus * CustomFunctions.GetRandomNumber(0.925, 1.075);

        int mulletTiers;

        // Up to 5 no upgrade, then 1 tier to 12, 2 to 20 and 3 above. For example, level 15 with
        // two upgrades turns 100 into 25 and then 6.25.
        if (eventLevel <= 5)
        {
            mulletTiers = 0;
        }
        else if (eventLevel <= 12)
        {
            mulletTiers = 1;
        }
        else if (eventLevel <= 20)
        {
            mulletTiers = 2;
        }
        else
        {
            mulletTiers = 3;
        }

        int tierFound = 0;
        bool moulinsFound = false;

        while (!moulinsFound)
        {
            if (tierFound >= mulletTiers)
            {
                break;
            }

            if (CustomFunctions.GetRandomNumber(0, 1) < 0.2)
            {
                tierFound++;
                mulletValue /= 4;
            }
            else
            {
                moulinsFound = true;
            }
        }

        // Unlike ooze, there is no cutoff: a tiny value still pays 1 of the reached tier.
        if (mulletValue < 1)
        {
            mulletValue = 1;
        }

        ResourceType mulletType = CustomFunctions.GetResourceTypeTier(ResourceBasicType.mullets, tierFound);
        AddResourceToRewards(mulletType, mulletValue);
    }

    /// <summary>
    /// A single draw is compared against rising cumulative thresholds, each raised by a share of b.
    /// Higher levels therefore shift odds toward the rarer ids.
    /// </summary>
    public int DetermineBossDrop()
    {
        double a = CustomFunctions.GetRandomNumber(0, 1);
        // Worked example: level 10 gives b = 0.01. The last threshold becomes 0.535, so the lowest
        // id comes up about 46.5% of the time. At level 243 or above that threshold passes 1 and
        // the final else is never reached.
        double b = 0.001 * eventLevel;

        if (a < 0.0001 + b / 5)
        {
            return 10009;  //World Destroyer
        }
        else if (a < 0.0005 + b / 4)
        {
            return 10008; //Soul Splitter
        }
        else if (a < 0.0015 + b / 3)
        {
            return 10007; //Space Cleaver
        }
        else if (a < 0.015 + b / 3)
        {
            return 10006; //Ghost Blade
        }
        else if (a < 0.035 + b / 2)
        {
            return 10005; //Lightning Edge
        }
        else if (a < 0.075 + b / 1.5)
        {
            return 10004; //Wind Sabre
        }
        else if (a < 0.155 + b)
        {
            return 10003; //Flame Katana
        }
        else if (a < 0.275 + b * 1.5)
        {
            return 10002; //Steel Longsword
        }
        else if (a < 0.515 + b * 2)
        {
            return 10001; //Iron Shortsword
        }
        else
            return 10000; //Rusty Dagger
    }

    /// <summary>
    /// Called per tick with the elapsed time. The remaining time can go below zero, and no
    /// completion is triggered here.
    /// </summary>
    public void DurationTowardsCompletion(float duration)
    {
        eventDurationRemaining -= duration;
    }

    /// <summary>
    /// Picks uniformly from a list in which repeated entries act as weights. The same draw x serves
    /// the monsters and random checks. With both flags set, x ≤ 0.1 gives enemies and x ≥ 0.9
    /// returns random itself.
    /// </summary>
    public EventType GenerateRandomEvent(double eventLevel, bool random = false, bool monsters = false) //pass bool random = true if you want a 0-90% chance to generate an enemies event
    {
        double x;
        x = CustomFunctions.GetRandomNumber(0, 1);

        if (monsters && x <= 0.1)
        {
            return EventType.enemies;
        }

        if (random)
        {
            if(x >= 0.9)
            {
                return EventType.random;
            }
        }

        // Weights grow with level. At level 0 the list has 10 entries, so healer is 40%. At level
        // 11 it has 40 or 41 entries depending on the tavern roll, so healer drops to about 10%.
        List<EventType> eventsToDo = new List<EventType>();

        //always available at eventLevel 0
        for (int i = 0; i < 4; i++)
        {
            eventsToDo.Add(EventType.healer);
            eventsToDo.Add(EventType.treasure);
        }

        for (int i = 0; i < 2; i++)
        {
            eventsToDo.Add(EventType.teacher);
        }
        

        if (eventLevel >= 2)
        {
            for (int i = 0; i < 4; i++)
            {
                eventsToDo.Add(EventType.breakpots);
            }
        }

        if (eventLevel >= 3)
        {
            eventsToDo.Add(EventType.boost);
        }

        if (eventLevel >= 4)
        {
            eventsToDo.Add(EventType.skillCooldowner);
            eventsToDo.Add(EventType.blacksmith);
            for (int i = 0; i < 3; i++)
            {
                eventsToDo.Add(EventType.boost);
            }

        }

        if (eventLevel >= 5)
        {
            eventsToDo.Add(EventType.enemyDebuff);
            eventsToDo.Add(EventType.blacksmith);

            for (int i = 0; i < 3; i++)
            {
                eventsToDo.Add(EventType.skillCooldowner);
            }


        }

        if (eventLevel >= 6)
        {
            eventsToDo.Add(EventType.blacksmith);

            for (int i = 0; i < 3; i++)
            {
                eventsToDo.Add(EventType.enemyDebuff);
            }
        }
        if (eventLevel >= 7)
        {
            for (int i = 0; i < 2; i++)
            {
                eventsToDo.Add(EventType.training);
            }

            eventsToDo.Add(EventType.consumables);
        }

        if (eventLevel >= 8)
        {
            eventsToDo.Add(EventType.consumables);
            eventsToDo.Add(EventType.activityBoost);
        }

        if (eventLevel >= 9)
        {
            eventsToDo.Add(EventType.rummage);

            for (int i = 0; i < 2; i++)
            {
                eventsToDo.Add(EventType.burialGround);
            }
        }

        if (eventLevel >= 10)
        {
            // Even at level 10 and above, the tavern refresh joins the list only 40% of the time,
            // with a single entry.
            if (CustomFunctions.GetRandomNumber(0, 1) < 0.4)
            {
                eventsToDo.Add(EventType.tavernRefresh);
            }
        }

        if (eventLevel >= 11)
        {
            for (int i = 0; i < 3; i++) //common at high levels
            {
                eventsToDo.Add(EventType.airship);
            }
        }

        // The upper bound is exclusive, so b is always a valid index. The list is never empty,
        // because the level-0 entries are added unconditionally.
        int b = UnityEngine.Random.Range(0, eventsToDo.Count); //select a random event from the list

        return eventsToDo[b];


        
    }

    /// <summary>
    /// Sets the display name, texts and images for the stored type. A few types also scale
    /// totalEventDuration, so this must run before the constructor's clamps to stay bounded. Battle
    /// types read the first enemy or the enemy count from battle.
    /// </summary>
    public void SetEventDescription(GameManager GM)
    {
        switch (eventType)
        {
            case EventType.activityBoost:
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventImage = Resources.Load<Sprite>("Events/activityBoost");
                eventName = "Rogue AI Encounter!";
                progressBarText = "A rogue AI is altering reality...";
                eventDescription = "A digital entity is going to give one of your activities a little boost.";
                // The multiplier is applied before the constructor clamps to 10–90, so it can only
                // lengthen the event up to the cap.
                totalEventDuration *= 2.5f;
                break;
            case EventType.airship:
                eventImage = Resources.Load<Sprite>("Events/airship");
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventName = "Run Aground Airship";
                progressBarText = "Salvaging airship parts...";
                eventDescription = "You come across a downed airship that is no longer airworthy, but maybe you can find some parts!";

                break;
            case EventType.skillCooldowner:
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventImage = Resources.Load<Sprite>("Events/skillCooldowner");
                eventName = "Bizarre Machine!";
                progressBarText ="A strange device is cooling down your skills...";
                eventDescription = "You come across a strange device and its funky aura is cooling down your skills... awesome!";

                break;

            case EventType.blacksmith:
                eventBG = Resources.Load<Sprite>("Events/blacksmith");
                // Types that use a full background clear eventImage explicitly. Battle types set
                // neither image here.
                eventImage = null;
                eventName = "Vacant Blacksmithery";
                progressBarText = "Searching for something useful...";
                eventDescription = "You found an old blacksmithery.  Maybe something inside will be of use.";

                break;
            case EventType.boost:
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventImage = Resources.Load<Sprite>("Events/boost");
                eventName = "Snobbit Blessing Time!";
                progressBarText = "Receiving a buff...";
                eventDescription = "A short, mysterious lady offers you a demonic ring.  You decline, so she'll buff you instead.";

                break;
            case EventType.boss:
                eventName = "Bossy Boss Fight Time!";

                // Uses the first enemy's name. The ambushed flag is checked before
                // preemptiveStrike, the reverse of the constructor's message order.
                if (battle.ambushed)
                {
                    eventDescription = "You are ambushed by a particularly gnarly looking " + battle.battleEnemies[0].name + "!  This despite knowing that the boss would be in exactly this spot.  Idiot.";
                }
                else if (battle.preemptiveStrike)
                {
                    eventDescription = "You have taken a beefy looking " + battle.battleEnemies[0].name + " by surprise!";
                }
                else
                {
                    eventDescription = "A particularly burly looking " + battle.battleEnemies[0].name + " draws close!";
                }
                break;
            case EventType.breakpots:
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventImage = Resources.Load<Sprite>("Events/breakpots");
                eventName = RandGen.GetBreakPotsPhrase();
                progressBarText = "Busting up random pottery...";
                eventDescription = "You see some pots sitting around so you decide to smash them because pots";

                break;
            case EventType.burialGround:
                eventBG = Resources.Load<Sprite>("Events/burialGround");
                eventImage = null;
                eventName = "Monster Burial Ground";
                progressBarText = "Digging up monster parts...";
                eventDescription = "You find a sacred monster burial ground.  Time to start digging for some materials!";

                break;
            case EventType.consumables:
                eventBG = Resources.Load<Sprite>("Events/consumables");
                eventImage = null;
                eventName = "Absent Apothecary";
                progressBarText = "Looking for drugs...";
                eventDescription = "You found an abandoned apothecary.  Maybe they will be some drugs, er, potions inside!";

                break;
            case EventType.dungeon:
                eventBG = Resources.Load<Sprite>("Events/Dungeon");
                eventImage = null;
                eventName = "Dungeon Entrance Search!";
                progressBarText = "Searching for dungeon entrance...";
                eventDescription = "You sense the entrance to a dungeon nearby so everyone spreads out to search the area.";
                break;
            case EventType.enemies:
                eventName = RandGen.GetBattlePhrase();

                if (battle.ambushed)
                {
                    eventDescription = "You are ambushed by " + battle.battleEnemies.Count.ToString() + " enemies!";
                }
                else if (battle.preemptiveStrike)
                {
                    eventDescription = "You have taken " + battle.battleEnemies.Count.ToString() + " enemies by surprise!";
                }
                else
                {
                    eventDescription = battle.battleEnemies.Count.ToString() + " enemies attack the party!";
                }
                break;
            case EventType.enemyDebuff:
                eventImage = Resources.Load<Sprite>("Events/enemyDebuff");
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventName = "Weird Wizardess!";
                progressBarText = "Receiving an aura to weaken enemies...";
                eventDescription = "A wizard lady offers to give you an aura that will weaken the enemies around you for a while!";

                break;
            case EventType.healer:
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventImage = Resources.Load<Sprite>("Events/Healer");
                eventName = "What's a Healer Doing Here?";
                progressBarText = "A stranger is healing you...";
                eventDescription = "You find a weird green lady who offers to heal you.  I hope you don't wake up broke and naked!";
                
                break;
            case EventType.miniboss:
                eventName = "Miniboss Attack! Oh Noes!";

                if (battle.ambushed)
                {
                    eventDescription = "You are ambushed by a particularly nasty " + battle.battleEnemies[0].name + "!";
                }
                else if (battle.preemptiveStrike)
                {
                    eventDescription = "You have taken a nasty looking " + battle.battleEnemies[0].name + " by surprise!";
                }
                else
                {
                    eventDescription = "A particularly nasty looking " + battle.battleEnemies[0].name + " draws close!";
                }
                break;

            case EventType.rummage:
                eventBG = Resources.Load<Sprite>("Events/rummage");
                eventImage = null;
                eventName = "Stealing Stuff!";
                progressBarText = "Rummaging through a stranger's house...";
                eventDescription = "You come across a house so you decide to go in and look through all the cupboards and drawers.";
                totalEventDuration *= 1.5f;
                break;
            case EventType.tavernRefresh:
                eventBG = Resources.Load<Sprite>("Events/tavernrefresh");
                eventImage = null;
                eventName = "Barfy Barging In";
                progressBarText = "Unexpected visitor at the Tavern...";
                eventDescription = "King Barfy showed up and started to make a ruckus in the tavern";
                totalEventDuration *= 3;
                break;
            case EventType.teacher:
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventImage = Resources.Load<Sprite>("Events/teacher");
                eventName = RandGen.GetStrangeTeacherPhrase();
                progressBarText = "Learning the things...";
                eventDescription = "A strange teacher has appeared out of a portal and offered to teach stuff";

                break;
            case EventType.training:
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventImage = Resources.Load<Sprite>("Events/training");
                eventName = "Yakkedy Yak, Spirit Yak!";
                progressBarText = "Training with a spirit yak...";
                eventDescription = "You have run across the rare spirit yak who offers to train you.  Um, sure?";

                break;
            case EventType.treasure:
                eventBG = GM.combat.GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);
                eventImage = Resources.Load<Sprite>("Events/treasure");
                eventName = RandGen.GetTreasureHuntPhrase();
                progressBarText = "Searching for hidden treasure...";
                eventDescription = "You see evidence of hidden treasure and try to find it.";

                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Only posts a message with the "nope" icon. No rewards, metrics or hero state are touched,
    /// and eventDurationRemaining is left as is.
    /// </summary>
    public void SkipEvent(GameManager GM)
    {
        GM.adventureMgr.ExploreMessage("You skipped that event!  " + RandGen.GetExclamation(), Resources.Load<Sprite>("Icons/UI/nope"), 2);
    }


}
