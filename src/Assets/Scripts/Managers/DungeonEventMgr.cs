/*
 * Runs the choice-based events met in dungeon rooms, from showing the options through rolling the
 * outcome to applying rewards, penalties and battles. StartDungeonEvent builds a DungeonEvent on
 * GM.dungeonMgr.currentEvent and fills the three choice slots. MakeDungeonChoice stores
 * selectedChoice and starts a short timer, and Update calls ShowChoiceResults when that timer runs
 * out. ShowChoiceResults rolls success, failure or neutral, picks the matching consequence list,
 * applies the consequences that change loot, and pays out. ExecuteEventChoice relies on the
 * eventResult and selectedConsequences that ShowChoiceResults recorded; it applies the remaining
 * consequences and may start a battle, which ConcludeDungeonFight later wraps up using the same
 * currentEvent and selectedChoice.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DungeonEventMgr : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Length in seconds of the pause between picking a choice and seeing its result; Update uses
    /// it to scale the progress bar.
    /// </summary>
    public float eventDurationMax = 0.75f;
    /// <summary>
    /// Looked up from the fortress on every SetupNewRun call, so it reflects the building's state
    /// at the start of each run.
    /// </summary>
    public BuildingUpgrade eventSuccessUpg;

    /// <summary>
    /// The choice being resolved. MakeDungeonChoice sets it, and ShowChoiceResults,
    /// ExecuteEventChoice and ConcludeDungeonFight read and sometimes change it (auxValue,
    /// afterCombatMessage).
    /// </summary>
    public DungeonChoice selectedChoice;
    /// <summary>
    /// Strength of the battle an event will start; zero means no battle. StartDungeonEvent resets
    /// it, ExecuteEventChoice or an unpaid toll sets it, and ExecuteEventChoice starts a fight only
    /// when it is above zero.
    /// </summary>
    public double monsterAttackValue;
    /// <summary>
    /// The consequence list ShowChoiceResults picks from selectedChoice for the rolled outcome;
    /// ExecuteEventChoice walks it in order.
    /// </summary>
    public List<Consequences> selectedConsequences;
    /// <summary>
    /// These four lists collect effects and buffs while ExecuteEventChoice walks the consequences,
    /// and are applied only after that loop ends. StartDungeonEvent replaces them with empty lists
    /// for each new event, because they are only ever appended to.
    /// </summary>
    public List<StatusEffect> heroStartEffects;
    public List<StatusEffect> enemyStartEffects;
    public List<Buff> heroStartBuffs;
    public List<Buff> enemyStartBuffs;
    /// <summary>
    /// A value above zero means the result timer is running; StartEventTimer sets it and Update
    /// counts it down.
    /// </summary>
    public float eventDurationRemaining;
    /// <summary>
    /// Pool of encounter types for random map events. Duplicate entries act as weights: with the
    /// ten base entries treasure is 3 of 10 (30%), and at map level 5 and above it is 3 of 15
    /// (20%).
    /// </summary>
    public List<EventType> possibleEventTypes = new List<EventType>();
    /// <summary>
    /// Risk icons shown next to each choice, chosen from the choice's trueFailChance in
    /// StartDungeonEvent.
    /// </summary>
    [SerializeField]
    private Sprite lowRisk;
    [SerializeField]
    private Sprite medRisk;
    [SerializeField]
    private Sprite highRisk;

    public void Update()
    {
        // The bar fills as time passes. With eventDurationMax 0.75 and 0.45 seconds left, the
        // value is 1 - 0.45/0.75 = 0.4. Once the remaining time reaches zero or below, the results
        // are shown a single time, because the outer check then fails on later frames.
        if (eventDurationRemaining > 0)
        {
            eventDurationRemaining -= Time.deltaTime;
            GM.dungeonMgr.eventProgressBar.value = 1f - eventDurationRemaining / eventDurationMax;
            if (eventDurationRemaining <= 0)
            {
                ShowChoiceResults();
            }
        }
    }
    /// <summary>
    /// Rebuilds the random-event pool from scratch each run, so entries from an earlier run or a
    /// higher map level never carry over. Deeper maps only add types, they never remove any.
    /// </summary>
    public void SetupNewRun()
    {
        eventSuccessUpg = GM.player.fortress.GetBuilding(65).GetBuildingUpgrade(4);
        possibleEventTypes.Clear();
        possibleEventTypes.Add(EventType.boost);
        possibleEventTypes.Add(EventType.breakpots);
        possibleEventTypes.Add(EventType.enemyDebuff);
        possibleEventTypes.Add(EventType.enemyDebuff);
        possibleEventTypes.Add(EventType.healer);

        possibleEventTypes.Add(EventType.teacher);
        possibleEventTypes.Add(EventType.teacher);

        possibleEventTypes.Add(EventType.treasure);
        possibleEventTypes.Add(EventType.treasure);
        possibleEventTypes.Add(EventType.treasure);

        // The level gates are cumulative. A level 4 map gets the three level-3 types plus
        // burialGround, for fourteen entries in total.
        if (GM.adventureMgr.curMap.mapLevel >= 3)
        {
            possibleEventTypes.Add(EventType.consumables);
            possibleEventTypes.Add(EventType.skillCooldowner);
            possibleEventTypes.Add(EventType.blacksmith);
        }

        if (GM.adventureMgr.curMap.mapLevel >= 4)
        {
            possibleEventTypes.Add(EventType.burialGround);
        }

        if (GM.adventureMgr.curMap.mapLevel >= 5)
        {
            possibleEventTypes.Add(EventType.training);
        }
    }
    /// <summary>
    /// Finishes a battle that a dungeon event started. It builds the closing text, grants tickets
    /// for miniboss and regular fights in real dungeons, gives deferred cursed-chest loot, then
    /// clears currentEvent and updates completion, movement and hero UI. It must run while
    /// currentEvent is still set, because the cursed-chest check and GainEventLoot both read it.
    /// </summary>
    public void ConcludeDungeonFight(EventType type)
    {
        string pathMessage = "";
        switch (type)
        {
            case EventType.boss:
                GM.dungeonMgr.dungeon.bossDead = true;
                if(GM.adventureMgr.curMap.mapType == MapType.trial)
                {
                    pathMessage = "I don't think this gets seen";
                }
                else
                {
                    pathMessage = "After an epic battle, the boss and its minions lie dead at your feet.  Whew!";
                }
                break;
            case EventType.miniboss:
                if(GM.dungeonMgr.dungeon.mapType != MapType.dungeon)
                {
                    pathMessage = RandGen.GetRandomDungeonMinobossKilledText(0);
                }
                else
                {
                    // Random.Range with int arguments excludes the upper bound, so a miniboss in a
                    // dungeon gives 2 to 5 tickets.
                    int ticketBonus = UnityEngine.Random.Range(2, 6);
                    GM.dungeonMgr.GainTickets(ticketBonus);
                    pathMessage = RandGen.GetRandomDungeonMinobossKilledText(ticketBonus);
                }
                break;
            case EventType.enemies:
                pathMessage = RandGen.GetRandomDungeonEnemyKilledText();
                if(GM.dungeonMgr.dungeon.mapType == MapType.dungeon)
                {
                    // The base chance falls with map level and is scaled by the dungeon's and the
                    // global multipliers. The whole part of the result becomes guaranteed tickets
                    // and the rest is one roll. For example, level 10 gives 0.4/1.5 ≈ 0.267, and
                    // with a combined multiplier of 9 that is 2.4: two tickets for sure and a 40%
                    // chance of a third.
                    double ticketChance = 0.4 / (1 + GM.dungeonMgr.dungeon.mapLevel * 0.05) * GM.dungeonMgr.currentDungeon.CalcTicketChanceIncrease() * GM.GetGlobalModValue(GlobalModTypes.dungeonTicketChance, true, ModType.mult);
                    int extraTickets = 0;
                    while (ticketChance > 1)
                    {
                        ticketChance--;
                        extraTickets++;
                    }
                    if (CustomFunctions.GetRandomNumber(0, 1) < ticketChance)
                    {
                        extraTickets++;
                    }
                    if (extraTickets > 0)
                    {
                        GM.dungeonMgr.GainTickets(extraTickets);
                        pathMessage = pathMessage + "  Oh hey, an enemy had " + extraTickets.ToString() + " dungeon ticket" + CustomFunctions.PluralOrNot(extraTickets, false) + "!";
                    }
                }
                break;
        }
        //generate item/resource awards
        if (GM.dungeonMgr.currentEvent.dungeonEventType == DungeonEventType.cursedChest)
        {
            GM.dungeonMgr.currentEvent.GenerateItemAward(2, GM, false);
            GM.dungeonMgr.currentEvent.GenerateResourceAward(GM.adventureMgr.curMap.mapLevel + 1, .50, 2.5, GM, false, false);
        }

        // When a message follows combat, the loot is shown and granted now, with the choice
        // buttons swapped for the metrics box. Otherwise the event objects are cleared and the
        // path message is shown.
        if (selectedChoice.afterCombatMessage)
        {
            HideChoiceButtons();
            GainEventLoot();
            GM.dungeonMgr.ShowAfterCombatMessage();
        }
        else
        {
            
            GM.dungeonMgr.ClearEventObjects(pathMessage);
        }
        
        // The event ends here. Completion checks and movement buttons run after it is cleared so
        // they see a room with no active event.
        GM.dungeonMgr.currentEvent = null;
        GM.dungeonMgr.CheckForDungeonCompletion(type);
        GM.dungeonMgr.SetMovementButtons();
        GM.exploreUI.UpdateMiniHeroes();
    }
    /// <summary>
    /// Applies the consequences of the rolled outcome and, if any set an enemy strength, starts the
    /// battle. It first handles trial completion and stairs rooms, which leave or change floors
    /// instead of resolving an event.
    /// </summary>
    public void ExecuteEventChoice()
    {
        // Automation goes back to waiting for movement, with the auto-continue countdown
        // restarted, before any branch returns.
        GM.dungeonMgr.automationStatus = DungeonAutomationStatus.waitingToMove;
        GM.dungeonMgr.autoContinueTimer = 0f;
        if (GM.adventureMgr.curMap.mapType == MapType.trial && GM.dungeonMgr.currentDungeon.complete)
        {
            GM.dungeonMgr.EndTrial();
            return;
        }
        if (GM.dungeonMgr.currentRoom.stairs != 0)
        {
            // Stairs value -1 on floor 0 leaves the dungeon. Any other nonzero value is passed to
            // ChangeFloors.
            if (GM.dungeonMgr.currentRoom.stairs == -1 && GM.dungeonMgr.currentRoom.floor == 0)
            {
                GM.dungeonMgr.ExitDungeon();
                return;
            }
            GM.dungeonMgr.ChangeFloors(GM.dungeonMgr.currentRoom.stairs);
            return;
        }
        GM.dungeonMgr.confirmButton.gameObject.SetActive(false);
        GM.dungeonMgr.successImage.gameObject.SetActive(false);
        GM.dungeonMgr.failImage.gameObject.SetActive(false);
        GM.dungeonMgr.currentCell.UpdateDisplay(GM.dungeonMgr.currentDungeon.bossRevealed);
        float surpriseNum = 0;
        float ambushNum = 0;
        bool miniboss = false;
        bool boss = false;
        int enemyFloor = 0;
        // Maps the recorded outcome to an index into selectedChoice.enemyStrength: Failure 0,
        // Neutral 1, Success or anything else 2. Every enemy-spawning consequence uses it, so
        // enemyStrength needs at least three entries.
        int difficultyLevel;
        switch (GM.dungeonMgr.currentEvent.eventResult)
        {
            case EventResult.Failure:
                difficultyLevel = 0;
                break;
            case EventResult.Neutral:
                difficultyLevel = 1;
                break;
            default:
                difficultyLevel = 2;
                break;
        }
        // Consequences run in list order, and some change selectedChoice.auxValue in place. For
        // example, with auxValue 8, a quarterAux placed before rest makes the heroes rest for 2.
        // The change stays on the choice object afterwards.
        foreach (Consequences consequence in selectedConsequences)
        {
            switch (consequence)
            {
                case Consequences.advance:
                    GM.dungeonMgr.AdvanceRoom();
                    break;
                case Consequences.ambushed:
                    ambushNum = selectedChoice.ambushTime;
                    break;
                case Consequences.boost:
                    // A coin flip decides between a positive status effect using auxValue as its
                    // duration and a random buff. Either one is only queued here and handed to
                    // heroes after the loop.
                    if (CustomFunctions.GetRandomNumber(0,1) < 0.5)
                    {
                        StatusEffect boostEffect = new StatusEffect(StatusEffects.randomPositive, (float)selectedChoice.auxValue);  //randomPositive returns a specific, normal status effect like haste
                        heroStartEffects.Add(boostEffect);
                    }
                    else
                    {
                        Buff boostBuff = new Buff(GlobalModTypes.random, 0, 0, 1, EffectSource.Event, UpgradeDisplayType.xMultiplier);
                        boostBuff.RandomBuff(GM, true, 1, true, true);  // 1 duration is a placeholder, gets replaced in enemy or hero once it is around the proper amount
                        heroStartBuffs.Add(boostBuff);
                    }
                    break;
                case Consequences.boss:
                    monsterAttackValue = selectedChoice.enemyStrength[difficultyLevel];
                    // Boss fights draw a random boss from the current map's data. Unlike the
                    // miniboss case, the room's eventData is ignored.
                    GM.adventureMgr.curMap.currentWaveBossOrMinibossID = GM.adventureMgr.curMap.data.GetRandomBossId();
                    boss = true;
                    break;
                case Consequences.buffHeroes:
                    // Each template buff is duplicated so the choice's own list is never changed.
                    // A random buff with modAmount above 1 gets true for RandomBuff's second
                    // argument, and any other random buff gets false.
                    foreach (Buff buff in selectedChoice.heroBuffs)
                    {
                        Buff validBuff = buff.DuplicateBuff();
                        if (validBuff.buff == GlobalModTypes.random)
                        {
                            if(validBuff.modAmount > 1)
                            {
                                validBuff.RandomBuff(GM, true, 1d);
                            }
                            else
                            {
                                validBuff.RandomBuff(GM, false, 1d);
                            }
                            
                        }
                        GM.player.AddBuff(validBuff, true, GM);
                    }
                    break;
                case Consequences.buffEnemies:
                    foreach (Buff buff in selectedChoice.enemyBuffs)
                    {
                        Buff validBuff = buff.DuplicateBuff();
                        if (validBuff.buff == GlobalModTypes.random)
                        {
                            if(validBuff.modAmount > 1)
                            {
                                validBuff.RandomBuff(GM, true, 1d);
                            }
                            else
                            {
                                validBuff.RandomBuff(GM, false, 1d);
                            }
                        }
                        GM.player.AddBuff(validBuff, false, GM);
                    }
                    break;
                case Consequences.cursedChestBattle:
                    // The only consequence that sets enemyFloor, which sends the fight down the
                    // immediate StartCombat path below instead of StartEvent.
                    monsterAttackValue = selectedChoice.enemyStrength[difficultyLevel];
                    miniboss = true;
                    enemyFloor = 1;
                    break;
                case Consequences.damage:
                    foreach (Hero hero in selectedChoice.affectedHeroes)
                    {
                        // Damage scales with the dungeon's base enemy stats, so a damageValue of
                        // 0.5 deals half of that base to each affected hero.
                        hero.TakeDamage(GM.dungeonMgr.dungeon.GetData().baseEnemyStats * selectedChoice.damageValue, 2, DamageSource.mapEvent, GM);
                    }
                    break;
                case Consequences.enemies:
                    monsterAttackValue = selectedChoice.enemyStrength[difficultyLevel];
                    break;
                case Consequences.halveAux:
                    selectedChoice.auxValue = selectedChoice.auxValue / 2;
                    break;
                case Consequences.miniboss:
                    monsterAttackValue = selectedChoice.enemyStrength[difficultyLevel];
                    // A positive eventData on the room fixes which miniboss appears; zero or less
                    // picks a random one from the dungeon data.
                    if (GM.dungeonMgr.currentRoom.eventData > 0)
                    {
                        GM.adventureMgr.curMap.currentWaveBossOrMinibossID = GM.dungeonMgr.currentRoom.eventData;
                    }
                    else
                    {
                        GM.adventureMgr.curMap.currentWaveBossOrMinibossID = GM.dungeonMgr.dungeon.GetData().GetRandomMinibossID();
                    }
                    miniboss = true;
                    break;
                case Consequences.quarterAux:
                    selectedChoice.auxValue = selectedChoice.auxValue / 4;
                    break;
                case Consequences.repelEnemies:
                    // Adds auxValue more moves of reduced random-battle chance, then refreshes the
                    // box and the enemy chance that display it.
                    GM.dungeonMgr.currentDungeon.randomBattleChaceReduxMovesLeft += Convert.ToInt16(selectedChoice.auxValue);
                    GM.dungeonMgr.UpdateRandomReductionBox();
                    GM.dungeonMgr.UpdateEnemyChance();
                    break;
                case Consequences.rest:
                    foreach (Hero hero in selectedChoice.affectedHeroes)
                    {
                        hero.TimePasses(GM, (float)selectedChoice.auxValue, 1);
                    }
                    break;
                case Consequences.retreat:
                    // A retreat moves the party back, so the later code must not wait for an
                    // after-combat message.
                    selectedChoice.afterCombatMessage = false;
                    GM.dungeonMgr.RetreatToPreviousRoom();
                    break;
                case Consequences.revealMap:
                    // The cast drops any fractional part of auxValue. The cover image is set to
                    // white and faded in each time the map is revealed.
                    GM.dungeonMgr.currentDungeon.RevealMap((int)selectedChoice.auxValue);
                    GM.dungeonMgr.coverFade.FadingImage.color = Color.white;
                    GM.dungeonMgr.coverFade.StartFade(GM, true);
                    break;
                case Consequences.shortcut:
                    GM.dungeonMgr.TakeShortcut();
                    break;
                case Consequences.spendResource:
                    // Sarcophagus events set no after-combat message, so the event objects are
                    // cleared right away further down.
                    if(GM.dungeonMgr.currentEvent.dungeonEventType == DungeonEventType.sarcophagus)
                    {
                        selectedChoice.afterCombatMessage = false;
                    }
                    break;
                case Consequences.statusHeroes:
                    foreach (StatusEffect status in selectedChoice.heroStatusEffects)
                    {
                        heroStartEffects.Add(status);
                    }
                    break;
                case Consequences.statusEnemies:
                    foreach (StatusEffect status in selectedChoice.enemyStatusEffects)
                    {
                        enemyStartEffects.Add(status);
                    }
                    break;
                case Consequences.surprise:
                    surpriseNum = selectedChoice.surpriseTime;
                    break;
                case Consequences.teleport:
                    // Teleport reports failure by returning false, in which case the party stays
                    // put and the event text explains it.
                    if(GM.dungeonMgr.Teleport() == false)
                    {
                        GM.dungeonMgr.eventDesc.text = "That's weird... you're still in the same room.  Oh well.";
                    }
                    break;
                case Consequences.weakenEnemies:
                    GM.dungeonMgr.currentDungeon.enemyStrengthReductions++;
                    break;
            }
        }
        // Each affected hero gets a fresh StatusEffect built from the queued one's type and
        // remaining duration, so no two heroes share the same instance.
        foreach (StatusEffect status in heroStartEffects)
        {
            foreach (Hero hero in selectedChoice.affectedHeroes)
            {
                StatusEffect copy = new StatusEffect(status.statusEffect, status.durationLeft);
                hero.ApplyStatusEffect(copy, 0, GM, 1);
            }
        }
        // Buffs are duplicated for each hero for the same reason, so one hero's buff ticking down
        // never touches another's.
        foreach (Buff buff in heroStartBuffs)
        {
            foreach (Hero hero in selectedChoice.affectedHeroes)
            {
                hero.AddBuff(buff.DuplicateBuff(), GM);
            }
        }
        //no prebattle needed for cursed chest because it only happens at the end
        if (enemyFloor > 0)
        {
            // enemyFloor is only set by cursedChestBattle, which also sets miniboss, so in
            // practice this branch starts a miniboss fight. monsterAttackValue is passed to
            // StartCombat as is, without CalcEnemyPower scaling, and fleeing is blocked.
            EventType encounterType = EventType.enemies;
            if (miniboss)
            {
                encounterType = EventType.miniboss;
            }
            else if (boss)
            {
                encounterType = EventType.boss;
            }
            GM.adventureMgr.activeEvent = new Event(enemyFloor, GM, GM.adventureMgr.curMap.data, encounterType);
            GM.combat.StartCombat(encounterType, GM.adventureMgr.roamer, monsterAttackValue, true);
            GM.adventureMgr.fleeButton.interactable = false;
            GM.adventureMgr.SetMapHeader();
        }
        else if (monsterAttackValue > 0)  //starts a battle with the monsters
        {
            if (miniboss)
            {
                GM.adventureMgr.StartEvent(EventType.miniboss, monsterAttackValue * GM.dungeonMgr.currentDungeon.CalcEnemyPower());
            }
            else if (boss)
            {
                GM.adventureMgr.StartEvent(EventType.boss, monsterAttackValue);
            }
            else
            {
                GM.adventureMgr.StartEvent(EventType.enemies, monsterAttackValue * GM.dungeonMgr.currentDungeon.CalcEnemyPower());
            }
            // Surprise and ambush only apply once StartEvent has created the battle lists.
            // Surprise scales each enemy's battle timer and ambush scales each hero's, and the
            // matching slot is delayed by the same factor.
            if (surpriseNum > 0)
            {
                foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
                {
                    enemy.curBattleTimer = enemy.curBattleTimer * surpriseNum;  //moving timer before display delay for speed calc
                    enemy.GetBattleSlot(GM.exploreUI).Delayed(surpriseNum);
                }
            }
            if (ambushNum > 0)
            {
                foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
                {
                    hero.curBattleTimer = hero.curBattleTimer * ambushNum;  //moving timer before display delay for speed calc
                    hero.GetBattleSlot(GM.exploreUI).Delayed(ambushNum);
                }
            }
            //apply effects
            foreach (StatusEffect status in enemyStartEffects)
            {
                foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
                {
                    StatusEffect copy = new StatusEffect(status.statusEffect, status.durationLeft);
                    enemy.ApplyStatusEffect(copy, 0, GM, 1);
                }
            }
            foreach (Buff buff in enemyStartBuffs)
            {
                foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
                {
                    enemy.AddBuff(buff.DuplicateBuff(), GM);
                }
            }
        }
        // With no after-combat message planned, the event UI is cleared now. Otherwise it stays up
        // until ConcludeDungeonFight.
        if (!selectedChoice.afterCombatMessage)
        {
            GM.dungeonMgr.ClearEventObjects("");
        }
        GM.exploreUI.UpdateMiniHeroes();

        // currentEvent is kept while a battle is pending, because ConcludeDungeonFight and
        // GainEventLoot read it once the fight ends.
        if (monsterAttackValue == 0)
        {
            GM.dungeonMgr.currentEvent = null;
        }
        GM.dungeonMgr.currentCell.UpdateDisplay(GM.dungeonMgr.currentDungeon.bossRevealed); 
        GM.dungeonMgr.SetMovementButtons();
    }
    /// <summary>
    /// Shows and then applies the current event's rewards and cost. Slot 2 shows an item only when
    /// its id is above zero. Slot 1 shows a resource award, or a cost only when there is no award.
    /// Afterwards the item and resource awards are set to null so they cannot be granted twice, and
    /// the after-combat message is flagged as active.
    /// </summary>
    public void GainEventLoot()
    {
        if (GM.dungeonMgr.currentEvent.itemAward != null)
        {
            if (GM.dungeonMgr.currentEvent.itemAward.id > 0)
            {
                GM.dungeonMgr.eventItemSlot2.gameObject.SetActive(true);
                GM.dungeonMgr.eventSlot2Label.text = "You Gain";
                GM.dungeonMgr.eventItemSlot2.AddItem(GM.dungeonMgr.currentEvent.itemAward);
            }
            else
            {
               GM.dungeonMgr.eventItemSlot2.gameObject.SetActive(false);
            }
        }
        else
        {
            GM.dungeonMgr.eventItemSlot2.gameObject.SetActive(false);
        }

        // A resource award takes the slot 1 display ahead of a cost, so an event with both shows
        // only the award. The cost is still spent below.
        if (GM.dungeonMgr.currentEvent.resAward != null)
        {
            if (GM.dungeonMgr.currentEvent.resAward.amount > 0)
            {
                GM.dungeonMgr.eventCostSlot.gameObject.SetActive(false);  // so it doesn't show that you give the resource as a cost
                GM.dungeonMgr.eventItemSlot1.gameObject.SetActive(true);
                GM.dungeonMgr.eventSlot1Label.text = "You Gain";
                GM.dungeonMgr.eventItemSlot1.AddResource(GM.dungeonMgr.currentEvent.resAward);
            }
            else
            {
                GM.dungeonMgr.eventItemSlot1.gameObject.SetActive(false);
                GM.dungeonMgr.eventCostSlot.gameObject.SetActive(false);
            }
        }
        else if(GM.dungeonMgr.currentEvent.resCost != null)
        {
            if (GM.dungeonMgr.currentEvent.resCost.amount > 0)
            {
                GM.dungeonMgr.eventItemSlot1.gameObject.SetActive(false);
                GM.dungeonMgr.eventCostSlot.gameObject.SetActive(true);
                GM.dungeonMgr.eventSlot1Label.text = "You Give";
                GM.dungeonMgr.eventCostSlot.AddResourceCost(GM.dungeonMgr.currentEvent.resCost);
            }
            else
            {
                GM.dungeonMgr.eventCostSlot.gameObject.SetActive(false);
                GM.dungeonMgr.eventItemSlot1.gameObject.SetActive(false);
            }
        }
        else
        {
            GM.dungeonMgr.eventItemSlot1.gameObject.SetActive(false);
            GM.dungeonMgr.eventCostSlot.gameObject.SetActive(false);
        }
        // Granting happens after the display is set up. The item is granted only with a positive
        // id, while the resource award and cost are applied whenever they are not null, whatever
        // their amount.
        if (GM.dungeonMgr.currentEvent.itemAward != null)
        {
            if (GM.dungeonMgr.currentEvent.itemAward.id > 0)
            {
                GM.inventoryMgr.GainItem(GM.dungeonMgr.currentEvent.itemAward, false, Feature.adventure);
            }
        }
        
        if (GM.dungeonMgr.currentEvent.resAward != null)
        {
            GM.player.GainResource(GM.dungeonMgr.currentEvent.resAward.type, GM.dungeonMgr.currentEvent.resAward.amount, GM, false, true);
        }

        if (GM.dungeonMgr.currentEvent.resCost != null)
        {
            GM.player.SpendResource(GM.dungeonMgr.currentEvent.resCost.type, GM.dungeonMgr.currentEvent.resCost.amount);
        }

        GM.dungeonMgr.currentEvent.itemAward = null;
        GM.dungeonMgr.currentEvent.resAward = null;
        GM.dungeonMgr.afterCombatMessageActive = true;


    }
    /// <summary>
    /// Turns the choosing hero's stat into a difficulty ratio, sqrt(stat / target), where target is
    /// the dungeon's base enemy stats times a random 1.8 to 2.1. For example, base 100 and roll 2.0
    /// give a target of 200, so a stat of 800 gives 2.0 and a stat of 50 gives 0.5. The target is
    /// rolled again on every call, so repeated calls can differ.
    /// </summary>
    public double GetEventStatRatio(Stats stat)
    {
        double targetNum = GM.dungeonMgr.dungeon.GetData().baseEnemyStats * CustomFunctions.GetRandomNumber(1.8, 2.1);

        if (stat == Stats.luck || stat == Stats.mulletude)
        {
            targetNum = targetNum * 0.75; //reduces luck  for success or failure since the chance of running into a e-vent in a dungeon is too low comapred to percent chance
        }
        else if (stat == Stats.toughness)
        {
            targetNum = targetNum * 1.1; //makes toughness slightly harder to gain than normal stats.  Most of the events involving it are healer type events which trigger 33% of the time, but only 1 of 3 giving choices give it.   ((the other two neither help nor hurt))
        }
        return Math.Sqrt(GM.dungeonMgr.currentEvent.choosingHero.GetEffectiveStat(stat, GM) / targetNum); //formula to produce stat ratio
    }
    /// <summary>
    /// Swaps the choice buttons for the metrics panel and refreshes it.
    /// </summary>
    public void HideChoiceButtons()
    {
        GM.dungeonMgr.eventChoiceBox.gameObject.SetActive(false);
        GM.dungeonMgr.eventMetricsBox.gameObject.SetActive(true);
        GM.dungeonMgr.UpdateEventMetrics();
    }
    /// <summary>
    /// Called with a button index. If auto-explore is on, ToggleAutomation(1) is called first. The
    /// index has to be a valid position in currentEvent.choices.
    /// </summary>
    public void MakeDungeonChoice(int choice)
    {
        if (GM.dungeonMgr.currentDungeon.autoExplore)
        {
            GM.dungeonMgr.ToggleAutomation(1);
        }
        selectedChoice = GM.dungeonMgr.currentEvent.choices[choice];
        SetChoiceColors(choice);
        StartEventTimer();
        GM.dungeonMgr.automationStatus = DungeonAutomationStatus.waitingForResult;
    }
    /// <summary>
    /// Takes the choice object directly and leaves automation alone, unlike the index overload.
    /// Both mark automation as waiting for a result and start the timer.
    /// </summary>
    public void MakeDungeonChoice(DungeonChoice choice)
    {
        selectedChoice = choice;
        SetChoiceColors(choice);
        StartEventTimer();
        GM.dungeonMgr.automationStatus = DungeonAutomationStatus.waitingForResult;
    }
    /// <summary>
    /// A negative index resets all three buttons to clickable and white. Any other index locks all
    /// three and greys out every one except the picked one. The UI arrays need at least three
    /// entries.
    /// </summary>
    public void SetChoiceColors(int choice)
    {
        if (choice < 0)  //sets all the colors to alive status
        {
            for (int i = 0; i < 3; i++)
            {
                GM.dungeonMgr.eventChoiceButton[i].interactable = true;
                GM.dungeonMgr.eventChoiceImage[i].color = Color.white;
                GM.dungeonMgr.eventChoiceText[i].color = Color.white;
            }
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            GM.dungeonMgr.eventChoiceButton[i].interactable = false;
            if (i == choice)
            {
                GM.dungeonMgr.eventChoiceImage[i].color = Color.white;
                GM.dungeonMgr.eventChoiceText[i].color = Color.white;
            }
            else
            {
                GM.dungeonMgr.eventChoiceImage[i].color = Color.gray;
                GM.dungeonMgr.eventChoiceText[i].color = Color.gray;
            }
        }
    }
    /// <summary>
    /// Finds the picked slot by comparing each of the first three choices with the one passed in.
    /// If none matches, all three are greyed and locked.
    /// </summary>
    public void SetChoiceColors(DungeonChoice choice)
    {
        for (int i = 0; i < 3; i++)
        {
            GM.dungeonMgr.eventChoiceButton[i].interactable = false;
            if (GM.dungeonMgr.currentEvent.choices[i] == choice)
            {
                GM.dungeonMgr.eventChoiceImage[i].color = Color.white;
                GM.dungeonMgr.eventChoiceText[i].color = Color.white;
            }
            else
            {
                GM.dungeonMgr.eventChoiceImage[i].color = Color.gray;
                GM.dungeonMgr.eventChoiceText[i].color = Color.gray;
            }
        }
    }
    /// <summary>
    /// Rolls the outcome once the timer ends, records stats, relic charges, achievements and
    /// quests, picks the consequence list and result text, applies the consequences that affect
    /// loot, grants loot unless a cursed-chest battle defers it, and shows the Continue button.
    /// </summary>
    public void ShowChoiceResults()
    {

        GM.dungeonMgr.eventProgressBar.gameObject.SetActive(false);
        GM.dungeonMgr.currentDungeon.totalEvents ++;

        // Success and failure use two separate rolls, so failure only happens when success misses.
        // With calcSuccessChance 0.5 and calcFailChance 0.4, the odds are 50% success, 0.5 × 0.4 =
        // 20% failure and 30% neutral. Because each test uses <=, a chance of 1 always passes.
        if (CustomFunctions.GetRandomNumber(0,1) <= selectedChoice.calcSuccessChance)  //for success %
        {
            GM.dungeonMgr.successImage.gameObject.SetActive(true);
            GM.dungeonMgr.currentDungeon.eventSuccesses ++;
            GM.dungeonMgr.currentEvent.choosingHero.GainRelicCharge(RelicChargeMode.dungeonEventSuccess, 1, GM);
            GM.cheevMgr.CheckCheevProgress(1062, 1);
            GM.dungeonMgr.currentEvent.eventResult = EventResult.Success;
            selectedConsequences = selectedChoice.posConsequence;
            GM.dungeonMgr.eventDesc.text = CustomFunctions.GetRandomItemInList<string>(selectedChoice.successResultDesc);
            if (GM.dungeonMgr.dungeon.mapType == MapType.dungeon)
            {
                GM.player.quester.ApplyQuestProgress(QuestType.dungeonEventSuccess, 1);
            }
            // A successful cursed-chest choice sets no after-combat message.
            if(GM.dungeonMgr.currentEvent.dungeonEventType == DungeonEventType.cursedChest)
            {
                selectedChoice.afterCombatMessage = false;
            }
            // preserveEvent is indexed by outcome: 0 success, 1 neutral, 2 failure. A false entry
            // marks the room's event as triggered.
            if (selectedChoice.preserveEvent[0] == false)
                GM.dungeonMgr.currentRoom.eventTriggered = 1;
        }
        else if (CustomFunctions.GetRandomNumber(0,1) <= selectedChoice.calcFailChance)  //for failure, also failure gets priority over neutral, so an event that had a neurally gets missed if fail chance is high and neutral is low
        {
            GM.dungeonMgr.failImage.gameObject.SetActive(true);
            GM.dungeonMgr.currentDungeon.eventFailures ++;
            GM.dungeonMgr.currentEvent.choosingHero.GainRelicCharge(RelicChargeMode.dungeonEventFail, 1, GM);
            GM.cheevMgr.CheckCheevProgress(1063, 1);
            if (GM.dungeonMgr.dungeon.mapType == MapType.dungeon)
            {
                GM.player.quester.ApplyQuestProgress(QuestType.dungeonEventFail, 1);
            }
            GM.dungeonMgr.currentEvent.eventResult= EventResult.Failure;
            selectedConsequences = selectedChoice.negConsequence;
            GM.dungeonMgr.eventDesc.text = CustomFunctions.GetRandomItemInList<string>(selectedChoice.failResultDesc);  
            if (selectedChoice.preserveEvent[2] == false)
                GM.dungeonMgr.currentRoom.eventTriggered = 1;
        }
        else
        {
            GM.dungeonMgr.currentEvent.eventResult = EventResult.Neutral;
            GM.dungeonMgr.currentEvent.choosingHero.GainRelicCharge(RelicChargeMode.dungeonEventNeutral, 1, GM);
            selectedConsequences = selectedChoice.neutralConsequence;
            GM.dungeonMgr.eventDesc.text = CustomFunctions.GetRandomItemInList<string>(selectedChoice.neutralResultDesc);
            if (selectedChoice.preserveEvent[1] == false)
                GM.dungeonMgr.currentRoom.eventTriggered = 1;
        }

        //these consequences can change the resources generated so they have to be executed before the awards are made.
        bool lootNowOrLater = true;
        foreach (Consequences consequence in selectedConsequences)
        {
            switch (consequence)
            {
                case Consequences.enemies:
                    GM.dungeonMgr.autoContinueTimer = 5f;  //autoContinue is set to 5 seconds after combat in Region.cs, but needs to be longer because the results for some events are very important, and it cuts off some of it
                    break;
                case Consequences.bigTreasure:
                    // Big treasure passes mapLevel × 1.25 and a range from auxValue/1.5 to
                    // auxValue × 1.25 to the resource generator, and also rolls an item at
                    // mapLevel + 1. Small treasure passes mapLevel and the range auxValue/2 to
                    // auxValue, with no item.
                    GM.dungeonMgr.currentEvent.GenerateResourceAward(GM.dungeonMgr.dungeon.mapLevel * 1.25, (double)selectedChoice.auxValue / 1.5, (double)selectedChoice.auxValue * 1.25, GM, false, false);
                    GM.dungeonMgr.currentEvent.GenerateItemAward(GM.dungeonMgr.dungeon.mapLevel + 1, GM, false);
                    break;
                case Consequences.smallTreasure:
                    GM.dungeonMgr.currentEvent.GenerateResourceAward(GM.dungeonMgr.dungeon.mapLevel, (double)selectedChoice.auxValue / 2, (double)selectedChoice.auxValue, GM, false, false);
                    break;
                case Consequences.cursedChestBattle:
                    lootNowOrLater = false;
                    break;
                // The void consequences remove a cost or award that was generated earlier, before
                // GainEventLoot can pay or grant it.
                case Consequences.voidCost:
                    GM.dungeonMgr.currentEvent.resCost = null;
                    break;
                case Consequences.voidItem:
                    GM.dungeonMgr.currentEvent.itemAward = null;
                    break;
                case Consequences.voidResource:
                    GM.dungeonMgr.currentEvent.resAward = null;
                    break;
                case Consequences.payCheaperToll:
                case Consequences.payToll:
                    // The cheaper toll scales the cost by auxValue before the affordability check.
                    // For example, a 200 cost with auxValue 0.5 becomes 100.
                    if(consequence == Consequences.payCheaperToll)
                    {
                        GM.dungeonMgr.currentEvent.resCost.amount *= selectedChoice.auxValue;  // reduces the toll cost by the rate dictated in auxValue
                    }
                    // If the player can pay, the toll is spent here. If not, a resource trader
                    // only leaves, while any other vendor sets monsterAttackValue to 1.2 to 1.5 so
                    // that ExecuteEventChoice starts a fight. In every case resCost is cleared
                    // afterwards so GainEventLoot does not charge it again.
                    if (GM.player.CanAffordResource(new Resource(GM.dungeonMgr.currentEvent.resCost.type, GM.dungeonMgr.currentEvent.resCost.amount)) )
                    {
                        GM.player.SpendResource(GM.dungeonMgr.currentEvent.resCost.type, GM.dungeonMgr.currentEvent.resCost.amount);
                    }
                    else if(GM.dungeonMgr.currentEvent.dungeonEventType == DungeonEventType.resourceTrader)
                    {
                        GM.dungeonMgr.eventDesc.text = "You don't even have enough to make the trade.  The vendor stomps away in a huff and you hear him muttering under his breath that he hopes you get eaten by a slime";
                    }
                    else if(consequence == Consequences.payCheaperToll)
                    {
                        GM.dungeonMgr.eventDesc.text = "The vendor shrieks \"You talk me down and agree on a price you can't even pay?  The insolence!  The unmitigated gall!  Prepare to meet your doom!\"";
                        monsterAttackValue = CustomFunctions.GetRandomNumber(1.2, 1.5);
                    }
                    else
                    {
                        GM.dungeonMgr.eventDesc.text = "The vendor shrieks \"You can't even afford this!  Are you trying to pull a fast one?  You will pay with your lives!  Guards!\"";
                        monsterAttackValue = CustomFunctions.GetRandomNumber(1.2, 1.5);
                    }
                    GM.dungeonMgr.currentEvent.resCost = null;
                    break;
                case Consequences.spendResource:
                    if (GM.dungeonMgr.currentEvent.dungeonEventType == DungeonEventType.sarcophagus)
                    {
                        // A sarcophagus rolls a mullet cost between 5 and 100 × mapLevel, capped
                        // at the player's current mullets. It is stored as resCost, so
                        // GainEventLoot shows and spends it.
                        Resource cost = new Resource(ResourceType.mullets, CustomFunctions.GetRandomNumber(5, 100 * GM.dungeonMgr.dungeon.mapLevel));
                        if (cost.amount > GM.player.GetResource(ResourceType.mullets).amount)
                        {
                            cost.amount = GM.player.GetResource(ResourceType.mullets).amount;  //caps the cost so the player can't go into debt, all that's in the chest is what you can afford
                        }
                        GM.dungeonMgr.currentEvent.resCost = cost;
                    }
                    break;
                case Consequences.randomTreasure:
                    break;
            }
        }
        // Loot is granted here unless a cursed-chest battle deferred it.
        if(lootNowOrLater)
        {
            GainEventLoot();
        }
        GM.dungeonMgr.confirmButton.gameObject.SetActive(true);
        GM.dungeonMgr.confirmButton.GetComponentInChildren<TextMeshProUGUI>().text = "Continue";

    }

    /// <summary>
    /// A random map event hands off to the adventure manager and marks the room as triggered. A
    /// ticket event grants one ticket and clears the room's event type. Every other type resets the
    /// per-event state, builds a new DungeonEvent, and fills in the picture, text, the three
    /// choices, risk icons and the reward and cost slots.
    /// </summary>
    public void StartDungeonEvent(DungeonEventType dungeonEventType)  //loads event image and desc
    {
        if(dungeonEventType == DungeonEventType.randomMapEvent)
        {
            EventType type = CustomFunctions.GetRandomItemInList<EventType>(possibleEventTypes);
            GM.adventureMgr.StartEvent(type, 1);
            GM.adventureMgr.SetWindowDisplay();
            GM.dungeonMgr.currentRoom.eventTriggered = 1;
            return;
        }
        GM.dungeonMgr.eventImage.gameObject.SetActive(true);
        if (dungeonEventType == DungeonEventType.ticket)
        {
            GM.dungeonMgr.eventImage.sprite = Resources.Load<Sprite>("Icons/Resources/ticket");
            GM.dungeonMgr.eventDesc.text = DungeonEvent.GetEventDescription(dungeonEventType);
            GM.dungeonMgr.currentRoom.eventType = DungeonEventType.none;
            GM.dungeonMgr.GainTickets(1);
        }
        else
        {
            // Fresh lists and a zero attack value keep effects, buffs or battle strength from the
            // previous event from leaking in, since ExecuteEventChoice only appends to these lists
            // and checks whether monsterAttackValue is above zero.
            selectedConsequences = new List<Consequences>();
            heroStartEffects = new List<StatusEffect>();
            enemyStartEffects = new List<StatusEffect>();
            heroStartBuffs = new List<Buff>();
            enemyStartBuffs = new List<Buff>();
            monsterAttackValue = 0;
            GM.dungeonMgr.currentEvent = new DungeonEvent(dungeonEventType, GM);
            GM.dungeonMgr.automationStatus = DungeonAutomationStatus.waitingForChoice;
            GM.dungeonMgr.heroImageBox.gameObject.SetActive(true);
            GM.dungeonMgr.heroImage.sprite = Resources.Load<Sprite>("Avatars/" + GM.dungeonMgr.currentEvent.choosingHero.avatar.ToString());
            if (dungeonEventType == DungeonEventType.miniBoss || dungeonEventType == DungeonEventType.finalBoss)
            {
                GM.dungeonMgr.eventImage.sprite = Resources.Load<Sprite>("Icons/Roamers/skull");
            }
            else
            {
                GM.dungeonMgr.eventImage.sprite = Resources.Load<Sprite>("Icons/MapEvents/" + dungeonEventType.ToString());
            }
            GM.dungeonMgr.eventDesc.text = GM.dungeonMgr.currentEvent.eventDescription;
            // Fills exactly three slots, so the event needs at least three choices. Each slot gets
            // a random description, the icon of the stat it checks, and the stat bonus or penalty.
            for (int i = 0; i < 3; i++)
            {
                GM.dungeonMgr.eventChoiceText[i].text = CustomFunctions.GetRandomItemInList<string>(GM.dungeonMgr.currentEvent.choices[i].choiceDesc);
                GM.dungeonMgr.eventChoiceImage[i].sprite = Resources.Load<Sprite>("Icons/Stats/" + GM.dungeonMgr.currentEvent.choices[i].statCheck.ToString()); //sets the stat icon for each choice
                DisplayStatMod(i, GM.dungeonMgr.currentEvent.choices[i].statCheck);
            }
            GM.dungeonMgr.eventChoiceBox.gameObject.SetActive(true);
            GM.dungeonMgr.eventMetricsBox.gameObject.SetActive(false);
            SetChoiceColors(-1);
            int forIndex = 0;
            // Risk icons come from trueFailChance: below 0.25 is low, below 0.75 is medium, and
            // anything else is high. For example, 0.5 shows the medium icon.
            foreach (DungeonChoice choice in GM.dungeonMgr.currentEvent.choices)
            {
                if (choice.trueFailChance < 0.25f)
                {
                    GM.dungeonMgr.eventChoiceRiskImage[forIndex].sprite = lowRisk;
                }
                else if (choice.trueFailChance < 0.75f)
                {
                    GM.dungeonMgr.eventChoiceRiskImage[forIndex].sprite = medRisk;
                }
                else
                {
                    GM.dungeonMgr.eventChoiceRiskImage[forIndex].sprite = highRisk;
                }
                forIndex++;
            }
            switch (dungeonEventType)  //loads rewards, if any are generated before hand
            {
                case DungeonEventType.equipmentVendor:
                    GM.dungeonMgr.eventItemSlot2.gameObject.SetActive(true);
                    GM.dungeonMgr.eventItemSlot2.AddItem(GM.dungeonMgr.currentEvent.itemAward);
                    break;
                case DungeonEventType.resourceTrader:
                    GM.dungeonMgr.eventItemSlot2.gameObject.SetActive(true);
                    GM.dungeonMgr.eventItemSlot2.AddResource(GM.dungeonMgr.currentEvent.resAward);
                    break;
                // The resource award generated for a bridge crossing is thrown away at once, so
                // only the other changes the call makes to the event remain. The cost slot below
                // then shows the event's resCost.
                case DungeonEventType.bridgeCrossing:
                    GM.dungeonMgr.currentEvent.GenerateResourceAward(GM.adventureMgr.curMap.mapLevel, 1, 2, GM, true, false);
                    GM.dungeonMgr.currentEvent.resAward = null;
                    break;
                default:
                    GM.dungeonMgr.eventCostSlot.gameObject.SetActive(false);
                    GM.dungeonMgr.eventItemSlot1.gameObject.SetActive(false);
                    GM.dungeonMgr.eventItemSlot2.gameObject.SetActive(false);
                    break;
            }
            // For these three types, the cost replaces slot 1 under a "You Give" label.
            switch (dungeonEventType) //loads the resource cost (if any)
            {
                case DungeonEventType.bridgeCrossing:
                case DungeonEventType.equipmentVendor:
                case DungeonEventType.resourceTrader:
                    GM.dungeonMgr.eventItemSlot1.gameObject.SetActive(false);
                    GM.dungeonMgr.eventSlot1Label.text = "You Give";
                    GM.dungeonMgr.eventCostSlot.gameObject.SetActive(true);
                    GM.dungeonMgr.eventCostSlot.AddResourceCost(GM.dungeonMgr.currentEvent.resCost);
                    break;
            }
            GM.dungeonMgr.DisableMoveButtons();
            // The tutorial hint is shown on the first event only and then marked complete, so it
            // does not appear again.
            Hint tutorialHint = GM.player.GetHint(1000);
            if (tutorialHint.completed == false)
            {
                GM.GenerateHintBox(ArrowDirection.right, -342, 234, "When an event is triggered, a hero is selected to decide what to do about it.  Their stats help determine the success or failure of your choice.", "Look\nHere", 36);
                tutorialHint.CompleteHint();
            }
        }
    }
    /// <summary>
    /// Shows how far the ratio is from 1 as a percentage. For example, 0.8 shows "-20%" in red
    /// aligned right, and 1.35 shows "+35%" in green aligned left. A ratio of exactly 1 shows
    /// "+0%". The "n0" format rounds to whole numbers with group separators.
    /// </summary>
    public void DisplayStatMod(int choice, Stats stat)
    {
        double ratio = GM.dungeonEventMgr.GetEventStatRatio(stat);
        string message;
        if (ratio < 1)
        {
            message = "-" + ((1 - ratio) * 100).ToString("n0") +"%";
            GM.dungeonMgr.choiceStatModText[choice].alignment = TextAlignmentOptions.Right;
            GM.dungeonMgr.choiceStatModText[choice].color = Color.red;
        }
        else
        {
            message = "+" + ((ratio - 1) * 100).ToString("n0") + "%";
            GM.dungeonMgr.choiceStatModText[choice].alignment = TextAlignmentOptions.Left;
            GM.dungeonMgr.choiceStatModText[choice].color = Color.green;
        }
        GM.dungeonMgr.choiceStatModText[choice].text = message;
    }
    /// <summary>
    /// Sets the cooldown of every dungeon the player has to zero and confirms it with a popup.
    /// </summary>
    public void ClearDungeonCooldownTimers()
    {
        foreach (Dungeon dungeon in GM.player.maps.dungeons)
        {
            dungeon.cooldown = 0;
        }
        GM.PopUpBox("Dungeon Timers Reset", "All dungeon timers have been reset to zero!", 1, Feature.adventure, "Icons/UI/exclamation");
    }
    /// <summary>
    /// The bar is set full here, and Update overwrites it from the remaining time on the following
    /// frames.
    /// </summary>
    public void StartEventTimer()
    {
        GM.dungeonMgr.eventProgressBar.gameObject.SetActive(true);
        GM.dungeonMgr.eventProgressBar.value = 1;
        eventDurationRemaining = eventDurationMax;
    }
}
