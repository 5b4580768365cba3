/*
 * Xunit tests that play the dungeon, trial and dungeon-diving features through the game's own
 * managers and buttons, as a player would. Each test builds a fresh game with NewGame or
 * DivingGame, then moves the game clock with Run, which advances EngineHost in 0.2-second ticks
 * and dismisses plot boxes. Inside a dungeon, PathTo searches breadth-first over room doors on the
 * current floor. Step clicks one arrow at a time, Resolve answers events and waits out their
 * fights, and WalkTo and WalkToEvent repeat these until a goal room or event is reached. Every
 * test ends by asserting that EngineHost logged no errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Dungeons, tunnels and trials, their events, tickets, stairs and leaving; dungeon diving and its upgrades.
public class DungeonsTests
{
    /// <summary>
    /// Door bit values, in the order PathTo tries them. PathTo moves door 1 to y+1, door 2 to x+1,
    /// door 4 to y-1 and door 8 to x-1, and the tests tie door 1 to the north button.
    /// </summary>
    static readonly int[] Doors = { 1, 2, 4, 8 };

    // Runs game time as a player would, closing each plot box that pauses the game.
    static void Run(GameManager GM, float seconds, Func<bool> until = null)
    {
        // The until condition is checked before each tick, so nothing runs if it already holds.
        // Time advances in whole 0.2-second ticks, so a run can overshoot the requested seconds by
        // up to one tick.
        for (float t = 0; t < seconds && (until == null || !until()); t += 0.2f)
        {
            EngineHost.Run(0.2f);
            // This is checked after every tick, so a box that opens partway through a run is
            // closed before the next tick.
            if (GM.plotBoxOpen) EngineHost.Find<PlotPanel>().CloseBox();
        }
    }

    // A new game; trained heroes have gained the XP that battles award and rested back to full health.
    static GameManager NewGame(int xpGrants = 0, double xp = 1e6)
    {
        GameManager GM = Play.NewGame();
        // Closes the plot box that a new game opens, before any time passes.
        EngineHost.Find<PlotPanel>().CloseBox();
        // Each grant gives hero 0 the same amount. NewGame(12) gives twelve grants of 1e6 XP, and
        // NewGame(40, 9e7) gives forty grants of 9e7.
        for (int i = 0; i < xpGrants; i++) GM.player.heroes[0].GainExp(xp, GM);
        // Only a game that received XP waits the 300 seconds of rest. A plain NewGame() returns
        // without advancing time.
        if (xpGrants > 0) Run(GM, 300);
        return GM;
    }

    // World 1's node in the map window, its dungeon, the enter button; exploring the overworld finds the dungeon (UnlockProgress unlocks it).
    static void EnterDungeon(GameManager GM)
    {
        // Unlocks the dungeon map directly, so the node can offer it without any exploring.
        GM.player.maps.GetMap(MapType.dungeon, 1).Unlock();
        GM.ChangeTabs(GM.exploreGroup);
        GM.mapSelectionMgr.DisplayMapNodePage();
        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.overworld);
        GM.mapSelectionMgr.mapNodes[0].SelectMap((int)MapType.dungeon);
        // Asserting here makes a failure point at the map window rather than at a later dungeon
        // step.
        Assert.True(GM.mapSelectionMgr.enterAreaButton.interactable);
        GM.adventureMgr.ExploreMapButtonClick();
        // One second lets the map load, so the dungeon manager has a current dungeon and room when
        // this returns.
        Run(GM, 1);
    }

    /// <summary>
    /// ConfirmFlee opens the confirmation panel, and ExitDungeon answers it. The tests show this
    /// leaves the dungeon incomplete and resets its layout for the next entry.
    /// </summary>
    static void Flee(GameManager GM)
    {
        GM.dungeonMgr.ConfirmFlee();
        GM.dungeonMgr.ExitDungeon();
        Run(GM, 1);
    }

    /// <summary>
    /// Returns null once the party has left the dungeon. WalkTo and Where rely on this to notice
    /// that the party has left.
    /// </summary>
    static NewDungeon Cur(GameManager GM) => GM.dungeonMgr.currentDungeon;

    static void Step(GameManager GM, int door)
    {
        // A click on a wall is ignored: the first test shows the room stays the same.
        GM.dungeonMgr.Move(door);
        // 1.2 seconds lets the move finish and gives the new room its chance to start a battle or
        // an event.
        Run(GM, 1.2f);
    }

    // Answers a pending dungeon event with its first choice, continues, and waits out any fight it starts.
    static void Resolve(GameManager GM)
    {
        // Allows at most ten rounds, because one event can lead to another. Each round picks
        // choice 0 if a choice is pending, confirms if the confirm button shows, then waits up to
        // 900 seconds for combat and any adventure event to end.
        for (int i = 0; i < 10 && GM.dungeonMgr.currentEvent != null; i++)
        {
            if (GM.dungeonMgr.automationStatus == DungeonAutomationStatus.waitingForChoice)
            {
                GM.dungeonEventMgr.MakeDungeonChoice(0);
                Run(GM, 1.5f);
            }
            if (GM.dungeonMgr.confirmButton.gameObject.activeSelf) GM.dungeonEventMgr.ExecuteEventChoice();
            Run(GM, 900, () => !GM.combat.inCombat && GM.adventureMgr.activeEvent == null);
        }
        // Also runs when no dungeon event is pending, so an adventure event that a room rolled on
        // entry is waited out too.
        Run(GM, 60, () => GM.adventureMgr.activeEvent == null);
    }

    // The doors to the nearest room on this floor that meets the goal.
    static List<int> PathTo(GameManager GM, Func<DungeonRoom, bool> goal)
    {
        DungeonRoom start = GM.dungeonMgr.currentRoom;
        // Maps each reached room to the room and door it was reached from. The start room's entry
        // has no meaning beyond marking it as seen.
        var from = new Dictionary<DungeonRoom, (DungeonRoom room, int door)> { [start] = (null, 0) };
        var queue = new Queue<DungeonRoom>(new[] { start });
        while (queue.Count > 0)
        {
            DungeonRoom room = queue.Dequeue();
            // The start room is never a goal, so a caller standing in a goal room gets the path to
            // the next one or null.
            if (room != start && goal(room))
            {
                var path = new List<int>();
                // Walks back through the recorded predecessors, inserting at the front, so the
                // path runs from the start room. For example, reaching (1,1) from (0,0) via (1,0)
                // gives doors [2, 1].
                for (; room != start; room = from[room].room) path.Insert(0, from[room].door);
                return path;
            }
            foreach (int d in Doors.Where(room.HasDoor))
            {
                // Converts the door bit into a neighbour on the same floor. So stairs and passages
                // are never followed, and a room off this floor is never found.
                DungeonRoom next = Cur(GM).GetRoom(room.x + (d == 2 ? 1 : d == 8 ? -1 : 0), room.y + (d == 1 ? 1 : d == 4 ? -1 : 0), room.floor);
                // TryAdd fails for a room that is already recorded, so each room is queued once.
                // The first path found is a shortest one in door steps.
                if (next != null && from.TryAdd(next, (room, d))) queue.Enqueue(next);
            }
        }
        // Null means no room on this floor that can be reached through doors meets the goal.
        return null;
    }

    /// <summary>
    /// A readable position and state summary, used as an assertion message when WalkToEvent cannot
    /// find a path.
    /// </summary>
    static string Where(GameManager GM) => Cur(GM) == null ? "left the dungeon" : $"floor {Cur(GM).cur_floor} room {GM.dungeonMgr.currentRoom.x},{GM.dungeonMgr.currentRoom.y} "
        + $"visited {Cur(GM).cells_visited}/{Cur(GM).total_cells} event {GM.dungeonMgr.currentEvent?.dungeonEventType} map {GM.adventureMgr.curMap?.mapType}";

    // Clicks the arrows towards the goal, answering the events and fights met on the way; stops in the goal room.
    static bool WalkTo(GameManager GM, Func<DungeonRoom, bool> goal)
    {
        // Allows at most 80 steps. The path is recomputed after every step, because an event's
        // teleport can move the party somewhere else.
        for (int i = 0; i < 80 && Cur(GM) != null; i++)
        {
            // This is tested before Resolve, so an event in the goal room stays pending for the
            // caller. Tests use this to read the stairs text and the exit button text.
            if (goal(GM.dungeonMgr.currentRoom)) return true;
            Resolve(GM);
            if (Cur(GM) == null) return false;
            List<int> path = PathTo(GM, goal);
            // Deeper floors are searched only when nothing on the current floor fits the goal.
            if (path == null && Cur(GM).cur_floor > 0) // a teleport took the party deeper: back up the stairs
            {
                // Here stairs of -1 mark the way up. Confirming the stairs event climbs a floor,
                // and the loop then searches again from there.
                if (GM.dungeonMgr.currentRoom.stairs == -1) { GM.dungeonEventMgr.ExecuteEventChoice(); continue; }
                path = PathTo(GM, r => r.stairs == -1);
            }
            // Gives up when no route exists, including on floor 0 when nothing reachable fits the
            // goal.
            if (path == null) return false;
            Step(GM, path[0]);
        }
        return false;
    }

    // Steps on towards unvisited rooms until an event of that type asks for a choice.
    static void WalkToEvent(GameManager GM, DungeonEventType type)
    {
        // Allows at most 200 steps. Any other pending event is resolved first, and then the party
        // heads for the nearest unvisited room, since new rooms are where events roll.
        for (int i = 0; i < 200 && GM.dungeonMgr.currentEvent?.dungeonEventType != type; i++)
        {
            Resolve(GM);
            List<int> path = PathTo(GM, r => r.visited == 0);
            // Fails with the position summary if every reachable room on the floor has already
            // been visited.
            Assert.True(path != null, Where(GM));
            Step(GM, path[0]);
        }
        // Confirms that the loop stopped because the wanted event appeared, not because it ran out
        // of steps.
        Assert.Equal(type, GM.dungeonMgr.currentEvent?.dungeonEventType);
    }

    // The choice that fights whatever its result (not the sneaking away one).
    static int FightChoice(GameManager GM) => GM.dungeonMgr.currentEvent.choices.FindIndex(c =>
        new[] { c.posConsequence, c.neutralConsequence, c.negConsequence }.All(l => l.Contains(Consequences.enemies)));

    /// <summary>
    /// Walls keep the party in place; a step reveals rooms and passes time; moving on eventually
    /// starts an event that locks the arrows.
    /// </summary>
    [Fact]
    public void EnteringFromTheMapWindowAndMovingRevealsRoomsPassesTimeAndStartsEvents()
    {
        GameManager GM = NewGame();
        EnterDungeon(GM);
        Assert.Equal("Dungeon 1: Turdtorial Dungeon", GM.dungeonMgr.mapHeaderText.text);
        Assert.True(GM.adventureMgr.inMap);
        DungeonRoom start = GM.dungeonMgr.currentRoom;
        // The entrance room counts as visited on entry.
        Assert.Equal(1, Cur(GM).cells_visited);

        foreach (int wall in Doors.Where(d => !start.HasDoor(d)))
        {
            // No Run follows the move, because a wall click leaves the room unchanged at once.
            GM.dungeonMgr.Move(wall);
            Assert.Same(start, GM.dungeonMgr.currentRoom);
        }
        int door = Doors.First(start.HasDoor);
        Step(GM, door);
        DungeonRoom next = GM.dungeonMgr.currentRoom;
        Assert.NotSame(start, next);
        Assert.Same(start, GM.dungeonMgr.previousRoom);
        Assert.Equal(2, Cur(GM).cells_visited);
        // A room the party stands in has visibility 2, and each room behind its doors becomes
        // visible with a value above 0.
        Assert.Equal(2, next.visible);
        Assert.All(Doors.Where(next.HasDoor), d => Assert.True(Cur(GM).GetRoom(d).visible > 0));
        // The coordinates text shows floor index 0 as "Floor 1".
        Assert.Equal($"[ {next.x} , {next.y} ] Floor 1", GM.dungeonMgr.coordsText.text);
        Assert.True(GM.dungeonMgr.dungeonDuration.value >= 1);

        // rooms keep rolling for battles and events until one starts and asks for a choice
        for (int i = 0; i < 60 && GM.dungeonMgr.currentEvent == null; i++)
        {
            Run(GM, 30, () => GM.adventureMgr.activeEvent == null);
            // Once every reachable room has been visited, the party keeps stepping through the
            // first door, so rooms can still roll events.
            List<int> path = PathTo(GM, r => r.visited == 0) ?? new List<int> { Doors.First(GM.dungeonMgr.currentRoom.HasDoor) };
            Step(GM, path[0]);
        }
        Assert.NotNull(GM.dungeonMgr.currentEvent);
        Assert.Equal(DungeonAutomationStatus.waitingForChoice, GM.dungeonMgr.automationStatus);
        Assert.True(GM.dungeonMgr.eventChoiceBox.gameObject.activeSelf);
        // All four arrows are disabled while an event waits for a choice.
        Assert.False(GM.dungeonMgr.northButton.interactable || GM.dungeonMgr.eastButton.interactable || GM.dungeonMgr.southButton.interactable || GM.dungeonMgr.westButton.interactable);

        GM.dungeonMgr.ShowBigMapWindow();
        Assert.True(GM.dungeonMgr.bigMapPanel.gameObject.activeSelf);
        Assert.Equal(GM.dungeonMgr.coordsText.text, GM.dungeonMgr.bigMapCoordsText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AnEventChoiceResolvesAndItsWonFightGivesKillsAndXp()
    {
        // Twelve XP grants make the hero strong enough to win the fight.
        GameManager GM = NewGame(12);
        EnterDungeon(GM);
        Hero hero = GM.player.heroes[0];
        WalkToEvent(GM, DungeonEventType.normalEnemies);
        DungeonEvent ev = GM.dungeonMgr.currentEvent;
        int pick = FightChoice(GM);
        DungeonChoice choice = ev.choices[pick];
        // Both counters are read before the choice, so the checks below measure only this event.
        int events = Cur(GM).totalEvents;
        double exp = hero.exp;

        GM.dungeonEventMgr.MakeDungeonChoice(pick);
        Assert.Same(choice, GM.dungeonEventMgr.selectedChoice);
        // The picked button is disabled at once, so the same choice cannot be made twice.
        Assert.False(GM.dungeonMgr.eventChoiceButton[pick].interactable);
        Run(GM, 1);
        Assert.Equal(events + 1, Cur(GM).totalEvents);
        // The consequences follow the rolled result: Success gives the positive list, Failure the
        // negative list, and any other result the neutral list.
        List<Consequences> expected = ev.eventResult switch
        {
            EventResult.Success => choice.posConsequence,
            EventResult.Failure => choice.negConsequence,
            _ => choice.neutralConsequence
        };
        Assert.Same(expected, GM.dungeonEventMgr.selectedConsequences);
        Assert.Contains(GM.dungeonMgr.eventDesc.text, ev.eventResult == EventResult.Success ? choice.successResultDesc : ev.eventResult == EventResult.Failure ? choice.failResultDesc : choice.neutralResultDesc);
        Assert.True(GM.dungeonMgr.confirmButton.gameObject.activeSelf);

        GM.dungeonEventMgr.ExecuteEventChoice();
        Assert.True(GM.combat.inCombat);
        Assert.Equal(EventType.enemies, GM.adventureMgr.activeEvent.eventType);
        Run(GM, 900, () => !GM.combat.inCombat && GM.adventureMgr.activeEvent == null);

        Assert.Null(GM.dungeonMgr.currentEvent);
        Assert.True(GM.dungeonMgr.enemiesKilled > 0);
        Assert.True(hero.exp > exp);
        // With the event over, the north arrow is enabled again exactly when the room has door 1.
        Assert.Equal(GM.dungeonMgr.currentRoom.HasDoor(1), GM.dungeonMgr.northButton.interactable);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EnemiesGiveEveryDungeonTicketTheyAnnounce()
    {
        GameManager GM = NewGame(12);
        EnterDungeon(GM);
        // 400 tickets is enough for 25 ticket-chance purchases even though their cost rises.
        // Another test shows the cost going from 2 to 3 after one purchase.
        GM.dungeonMgr.GainTickets(400); // as ticket rooms and fights award them
        GM.dungeonMgr.ShowTicketBox();
        for (int i = 0; i < 25; i++) GM.dungeonMgr.PurchaseTicketItem(8); // raise the ticket chance past two a fight
        Assert.Equal(25, Cur(GM).ticketChanceIncreases);
        // The assertion checks that the chance after 25 increases, scaled by these factors,
        // exceeds 2, which is needed for the "gained >= 2" check below.
        Assert.True(0.4 / 1.05 * Cur(GM).CalcTicketChanceIncrease() > 2);
        GM.dungeonMgr.CloseTicketBox();
        WalkToEvent(GM, DungeonEventType.normalEnemies);
        GM.dungeonEventMgr.MakeDungeonChoice(FightChoice(GM));
        Run(GM, 1);
        // The snapshot is taken after the choice resolves but before the fight, so the difference
        // counts only tickets dropped by enemies.
        int earned = Cur(GM).ticketsEarned;
        GM.dungeonEventMgr.ExecuteEventChoice();
        Run(GM, 900, () => !GM.combat.inCombat && GM.adventureMgr.activeEvent == null);

        int gained = Cur(GM).ticketsEarned - earned;
        Assert.True(gained >= 2);
        Assert.Contains("an enemy had " + gained + " dungeon tickets!", GM.dungeonMgr.eventDesc.text);
        // The ticket label shows the balance, which is tickets earned minus tickets spent.
        Assert.Equal((Cur(GM).ticketsEarned - Cur(GM).ticketsSpent).ToString(), GM.dungeonMgr.ticketsText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TicketsBuyTheirEffectsAndAreRefusedWhenShort()
    {
        GameManager GM = NewGame();
        EnterDungeon(GM);
        NewDungeon run = Cur(GM);

        GM.dungeonMgr.ShowTicketBox();
        Assert.True(GM.dungeonMgr.spendTicektBox.gameObject.activeSelf);
        // With no tickets, the reveal button is disabled, and buying still changes nothing: the
        // boss stays hidden and nothing is spent.
        Assert.False(GM.dungeonMgr.revealBossButton.interactable);
        GM.dungeonMgr.PurchaseTicketItem(0);
        Assert.False(run.bossRevealed);
        Assert.Equal(0, run.ticketsSpent);

        GM.dungeonMgr.GainTickets(20); // as ticket rooms and fights award them
        GM.dungeonMgr.ShowTicketBox();
        Assert.True(GM.dungeonMgr.revealBossButton.interactable);
        GM.dungeonMgr.PurchaseTicketItem(0); // reveal the boss: 9 + dungeon level
        Assert.True(run.bossRevealed);
        // The reveal costs 10 in dungeon 1, leaving 10 of the 20 tickets.
        Assert.Equal(10, run.ticketsSpent);
        // The boss location is shown with its floor index plus one, the same as the coordinates
        // text.
        Assert.Equal($"[ {run.bossRoom.x} , {run.bossRoom.y} ] Floor {run.bossRoom.floor + 1}", GM.dungeonMgr.bossLocationText.text);
        Assert.False(GM.dungeonMgr.revealBossButton.interactable); // sold out

        string chance = GM.dungeonMgr.randomChanceText.text;
        GM.dungeonMgr.PurchaseTicketItem(2); // fewer battles for 25 steps
        Assert.Equal(25, run.randomBattleChaceReduxMovesLeft);
        // The random battle chance shown halves from 26% to 13% for the next 25 moves. This
        // purchase costs 5, so 5 tickets remain.
        Assert.Equal("13%", GM.dungeonMgr.randomChanceText.text);
        Assert.Equal("26%", chance);
        Assert.Equal(15, run.ticketsSpent);

        // Costs of 15 and 8 are both above the 5 tickets left, so neither purchase changes
        // anything.
        GM.dungeonMgr.PurchaseTicketItem(3); // weaker enemies cost 15: only 5 left
        Assert.Equal(0, run.enemyStrengthReductions);
        Assert.False(GM.dungeonMgr.enemyPowerButton.interactable);
        GM.dungeonMgr.PurchaseTicketItem(4); // event success costs 8
        Assert.Equal(0, run.eventSuccessIncreases);
        GM.dungeonMgr.PurchaseTicketItem(8); // ticket chance costs 2
        Assert.Equal(1, run.ticketChanceIncreases);
        // After one ticket-chance purchase at 2, the next costs 3. The balance is 20 - 17 = 3.
        Assert.Equal(3, GM.dungeonMgr.GetTicketCost(8));
        Assert.Equal("3", GM.dungeonMgr.ticketsText.text);

        GM.dungeonMgr.CloseTicketBox();
        // Closing the box enables the arrows again according to the current room's doors.
        Assert.Equal(GM.dungeonMgr.currentRoom.HasDoor(1), GM.dungeonMgr.northButton.interactable);
        Assert.Empty(EngineHost.Errors);
    }

    // Re-enters (fleeing resets the layout) until the first floor has stairs down and a secret passage.
    static void EnterDungeonWithPassage(GameManager GM)
    {
        EnterDungeon(GM);
        // The room grid can hold null cells, so the null-conditional operator skips them. Stairs
        // value 1 marks a way down.
        bool Ready() => Cur(GM).room.Cast<DungeonRoom>().Any(r => r?.floor == 0 && r.eventType == DungeonEventType.secretPassage)
            && Cur(GM).room.Cast<DungeonRoom>().Any(r => r?.stairs == 1);
        // Gives up after 30 re-entries. If the layout never fits, the test goes on and its later
        // assertions fail instead.
        for (int i = 0; i < 30 && !Ready(); i++)
        {
            Flee(GM);
            EnterDungeon(GM);
        }
    }

    [Fact]
    public void StairsShortcutsRetreatAndAutoExploreMoveTheParty()
    {
        GameManager GM = NewGame(12);
        EnterDungeonWithPassage(GM);

        // The previous room counts as the one the party came from only if it is on the same floor
        // and exactly one door step away. A teleport breaks this.
        bool CameThroughADoor(DungeonRoom from, DungeonRoom to) => from != null && from.floor == to.floor && Math.Abs(from.x - to.x) + Math.Abs(from.y - to.y) == 1;
        // Iteration 0 always steps. Later iterations step again only while the last move was not
        // through a door.
        for (int i = 0; i < 10 && (i == 0 || !CameThroughADoor(GM.dungeonMgr.previousRoom, GM.dungeonMgr.currentRoom)); i++)
        {
            Step(GM, Doors.First(GM.dungeonMgr.currentRoom.HasDoor)); // again if an event's teleport moved the party on
            Resolve(GM);
        }
        DungeonRoom back = GM.dungeonMgr.previousRoom, here = GM.dungeonMgr.currentRoom;
        // Retreating swaps the rooms: the party returns to the previous room, and the room it left
        // becomes the previous room.
        GM.dungeonMgr.RetreatToPreviousRoom();
        Run(GM, 1.2f);
        Assert.Same(back, GM.dungeonMgr.currentRoom);
        Assert.Same(here, GM.dungeonMgr.previousRoom);

        Assert.True(WalkTo(GM, r => r.eventType == DungeonEventType.secretPassage && r.floor == 0));
        Resolve(GM);
        DungeonRoom passage = GM.dungeonMgr.currentRoom;
        Coords dest = passage.passageDest;
        // The shortcut moves the party at once, with no Run. The room and the dungeon's own cur_x
        // and cur_y both change to the passage destination, which is marked as visited.
        GM.dungeonMgr.TakeShortcut();
        Assert.Equal((dest.x, dest.y, dest.floor), (GM.dungeonMgr.currentRoom.x, GM.dungeonMgr.currentRoom.y, GM.dungeonMgr.currentRoom.floor));
        Assert.Equal((dest.x, dest.y), (Cur(GM).cur_x, Cur(GM).cur_y));
        Assert.True(GM.dungeonMgr.currentRoom.visited > 0);

        Assert.True(WalkTo(GM, r => r.stairs == 1));
        // WalkTo stops in the stairs room without resolving it, so the stairs event text is still
        // shown.
        Assert.Equal("These stairs will take you deeper into this lovely place.", GM.dungeonMgr.eventDesc.text);
        GM.dungeonEventMgr.ExecuteEventChoice(); // Take Stairs
        Assert.Equal(1, Cur(GM).cur_floor);
        Assert.Equal(1, GM.dungeonMgr.currentRoom.floor);
        // The arrival room holds the up stairs, marked with -1.
        Assert.Equal(-1, GM.dungeonMgr.currentRoom.stairs);
        GM.dungeonMgr.ChangeFloors(1); // the last floor has nothing below
        Assert.Equal(1, Cur(GM).cur_floor);
        GM.dungeonEventMgr.ExecuteEventChoice(); // back up the stairs
        Assert.Equal(0, Cur(GM).cur_floor);
        // Climbing back up lands in the room with the down stairs, marked with 1.
        Assert.Equal(1, GM.dungeonMgr.currentRoom.stairs);

        GM.dungeonMgr.ToggleAutomation(2); // exit-when-complete needs auto-explore on
        Assert.False(Cur(GM).exitWhenComplete);
        GM.dungeonMgr.ToggleAutomation(1);
        Assert.True(Cur(GM).autoExplore);
        // Summing rooms, events and floor counts any kind of progress. The wait ends once the sum
        // has grown by at least 2.
        int progress = Cur(GM).cells_visited + Cur(GM).totalEvents + Cur(GM).cur_floor;
        Run(GM, 60, () => Cur(GM).cells_visited + Cur(GM).totalEvents + Cur(GM).cur_floor > progress + 1);
        Assert.True(Cur(GM).cells_visited + Cur(GM).totalEvents + Cur(GM).cur_floor > progress + 1);
        GM.dungeonMgr.ToggleAutomation(1);
        Assert.False(Cur(GM).autoExplore);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void FleeingOrTakingTheEntranceStairsLeavesAndResetsTheDungeon()
    {
        GameManager GM = NewGame(12);
        EnterDungeon(GM);
        // The map is kept before fleeing, so its completion state can be checked after the current
        // dungeon is cleared.
        Map map = GM.dungeonMgr.dungeon;
        Step(GM, Doors.First(GM.dungeonMgr.currentRoom.HasDoor));

        GM.dungeonMgr.ConfirmFlee();
        Assert.True(GM.dungeonMgr.confirmationPanel.gameObject.activeSelf);
        GM.dungeonMgr.ExitDungeon();
        Run(GM, 1);
        Assert.Null(GM.dungeonMgr.currentDungeon);
        Assert.Null(GM.adventureMgr.curMap);
        Assert.False(GM.adventureMgr.inMap);
        Assert.False(GM.dungeonMgr.confirmationPanel.gameObject.activeSelf);
        // Fleeing completes nothing: the map stays unfinished, gets no cooldown and records no
        // completion.
        Assert.False(map.mapComplete);
        Assert.Equal(0, map.ConvertToDungeon().cooldown);
        Assert.Equal(0, map.metrics.GetMetricValue(MetricType.completions));

        EnterDungeon(GM);
        // Re-entering starts a fresh run in which only the entrance has been visited.
        Assert.Equal(1, Cur(GM).cells_visited);
        DungeonRoom entrance = GM.dungeonMgr.currentRoom;
        Step(GM, Doors.First(entrance.HasDoor));
        // WalkTo stops on arrival without resolving, so the entrance's exit event is still
        // pending.
        Assert.True(WalkTo(GM, r => r == entrance));
        Assert.Equal("Exit Dungeon", GM.dungeonMgr.confirmButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        GM.dungeonEventMgr.ExecuteEventChoice(); // Exit Dungeon
        Assert.Null(GM.dungeonMgr.currentDungeon);
        Assert.Null(GM.adventureMgr.curMap);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CompletingADungeonClearsItAndStartsItsCooldown()
    {
        GameManager GM = NewGame(12);
        EnterDungeon(GM);
        // The map is kept so its completion, boss and cooldown can be checked on it directly.
        Dungeon map = GM.dungeonMgr.dungeon.ConvertToDungeon();
        double plat = GM.player.GetResource(ResourceType.mullets5).amount;
        GM.dungeonMgr.ToggleAutomation(1);
        // Auto-explore runs the whole dungeon for up to 3000 seconds.
        Run(GM, 3000, () => Cur(GM).complete);

        Assert.True(Cur(GM).complete);
        Assert.True(map.bossDead);
        Assert.True(GM.dungeonMgr.enemiesKilled >= 40);
        Assert.True(map.mapComplete);
        Assert.Equal(1, map.metrics.GetMetricValue(MetricType.completions));
        Assert.True(map.cooldown > 1000);
        Assert.True(GM.player.GetResource(ResourceType.mullets5).amount > plat);
        // Once the dungeon is complete, the exit button replaces the flee button.
        Assert.True(GM.dungeonMgr.exitCompleteDungeonButton.gameObject.activeSelf);
        Assert.False(GM.dungeonMgr.fleeDungeonButton.gameObject.activeSelf);

        // Auto-explore is turned off, and any fight still running is waited out before exiting.
        GM.dungeonMgr.ToggleAutomation(1);
        Run(GM, 900, () => !GM.combat.inCombat);
        GM.dungeonMgr.ExitDungeon(); // the exit-completed-dungeon button
        Run(GM, 1);
        Assert.Null(GM.adventureMgr.curMap);
        GM.mapSelectionMgr.ShowMapDetails(map, false);
        // The enter button stays disabled while the cooldown is running.
        Assert.False(GM.mapSelectionMgr.enterAreaButton.interactable); // still on cooldown
        float cooldown = map.cooldown;
        Run(GM, 30);
        // The cooldown drops by about the 30 seconds run. The 2-second margin covers tick
        // overshoot.
        Assert.InRange(map.cooldown, cooldown - 32, cooldown - 28);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WinningTheTrialEndsItThroughEndTrial()
    {
        // Forty XP grants of 9e7 prepare the hero for the trial boss.
        GameManager GM = NewGame(40, 9e7);
        Hero hero = GM.player.heroes[0];
        GM.player.Unlock(Unlocks.prestige); // what finishing the Prestige Sanctum does
        // Setup runs after the unlock, so the prestige manager sees prestige as available.
        GM.presitgeMgr.SetupOnStartup();
        GM.ChangeTabs(GM.heroesGroup);
        GM.heroMgr.ShowPrestigePanel();
        GM.presitgeMgr.ShowEnterTrialPanel();
        Assert.Equal("ALPHA MULLET power: 1.00x", GM.presitgeMgr.alphaMulletPowerText.text);
        GM.presitgeMgr.EnterTrial();
        Run(GM, 1);
        Assert.Equal(MapType.trial, GM.adventureMgr.curMap.mapType);
        Assert.Equal("ALPHA MULLET Trial 1", GM.dungeonMgr.mapHeaderText.text);
        // Entering the trial counts as one attempt for the hero.
        Assert.Equal(1, hero.metrics.GetMetricValue(MetricType.trialAttempts));

        Assert.True(WalkTo(GM, r => r.eventType == DungeonEventType.finalBoss));
        List<DungeonChoice> choices = GM.dungeonMgr.currentEvent.choices;
        // Picks the choice whose positive result leads to a boss fight.
        GM.dungeonEventMgr.MakeDungeonChoice(choices.FindIndex(c => c.posConsequence.Contains(Consequences.boss)));
        Run(GM, 1);
        GM.dungeonEventMgr.ExecuteEventChoice();
        Assert.Equal(EventType.boss, GM.adventureMgr.activeEvent.eventType);
        Run(GM, 900, () => !GM.combat.inCombat && GM.adventureMgr.activeEvent == null);

        Assert.True(Cur(GM).complete);
        Assert.StartsWith(hero.name + " Completed the ALPHA MULLET'S trial!", GM.dungeonMgr.eventDesc.text);
        Assert.True(GM.dungeonMgr.confirmButton.gameObject.activeSelf);
        // The trial completion metric is recorded only after this confirm, not when the boss dies.
        GM.dungeonEventMgr.ExecuteEventChoice(); // continue: EndTrial
        Assert.Equal(1, hero.metrics.GetMetricValue(MetricType.trialComplete));
        Assert.Null(GM.adventureMgr.curMap);
        Assert.False(GM.adventureMgr.inMap);
        // Ending the trial returns the hero to the adventure activity and shows the prestige
        // panel.
        Assert.Equal(Activities.adventure, hero.activity);
        Assert.True(GM.heroMgr.prestigePanel.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    // The Divers' Den built in the fortress opens diving.
    static GameManager DivingGame()
    {
        GameManager GM = NewGame();
        GM.player.fortress.UnlockFortress(GM);
        Run(GM, 1.5f);
        // Gives enough mullets to pay for the building.
        GM.player.GainResource(ResourceType.mullets, 5000, GM);
        GM.ChangeTabs(GM.fortressGroup);
        GM.fortressMgr.GetBuildingSlot(67).PressManageButton();
        GM.fortressMgr.StartConstruction();
        // 455 seconds lets construction finish, which unlocks the dungeon diving feature.
        Run(GM, 455);
        Assert.True(GM.player.GetFeature(Feature.dungeonDiving).unlocked);

        GM.ChangeTabs(GM.heroesGroup);
        GM.heroMgr.heroPanel.GetComponentsInChildren<HeroManagerSlot>()[0].ShowMyDetails();
        GM.heroMgr.SwitchHeroDetailsPanel("activity");
        // Picks the first active activity box whose activity is dungeon diving.
        GM.heroMgr.activityBoxContainer.GetComponentsInChildren<ActivityBox>().First(b => b.gameObject.activeSelf && b.activity.activity == Activities.dungeonDive).SelectActivity();
        Assert.Equal(Activities.dungeonDive, GM.player.heroes[0].activity);
        // Switches to the diving tab, which the diving tests work through from here.
        GM.ChangeTabs(GM.dungeonDiveGroup);
        return GM;
    }

    /// <summary>
    /// The first diver slot, which the single hero fills.
    /// </summary>
    static DiverSlot Slot(GameManager GM) => GM.dungeonDiverMgr.diverSlotGrid.GetComponentsInChildren<DiverSlot>()[0];

    [Fact]
    public void AHeroDivesACompletedDungeonForXpRewardsAndPoints()
    {
        GameManager GM = DivingGame();
        Hero hero = GM.player.heroes[0];
        // Marks both dungeons complete directly, so both appear in the dive selection.
        foreach (int level in new[] { 1, 2 }) // as clearing them does
        {
            Dungeon map = GM.player.maps.GetMap(MapType.dungeon, level).ConvertToDungeon();
            map.Unlock();
            map.CompleteMap(GM);
        }
        Slot(GM).OpenDungeonPanel();
        Assert.True(GM.dungeonDiverMgr.selectDungeonPanel.gameObject.activeSelf);
        GM.dungeonDiverMgr.DisplaySelectedDungeon(1);
        // The hero is already diving dungeon 1, so selecting it again leaves the dive button
        // disabled.
        Assert.False(GM.dungeonDiverMgr.diveButton.interactable); // already diving there
        GM.dungeonDiverMgr.DisplaySelectedDungeon(2);
        Assert.True(GM.dungeonDiverMgr.diveButton.interactable);
        GM.dungeonDiverMgr.ChangeDiveDungeon();
        // Single also asserts that changing dungeon kept exactly one dive instance instead of
        // adding another.
        DiveInstance dive = GM.player.dungeonDivers.diveInstances.Single();
        Assert.Equal(2, dive.dungeonID);
        Assert.Equal("D2: " + MapDB.GetMapData(MapType.dungeon, 2).mapName, Slot(GM).dungeonNameText.text);
        Assert.False(GM.dungeonDiverMgr.selectDungeonPanel.gameObject.activeSelf);

        Map dungeon2 = GM.player.maps.GetMap(MapType.dungeon, 2);
        MapData data = MapDB.GetMapData(MapType.dungeon, 2);
        // Every reward type the dungeon can give, plus mullets5. Each one is checked to have grown
        // after the dive.
        ResourceType[] rewards = data.standardDiveRewards.Concat(data.uniqueDiveRewards).Select(r => r.type).Append(ResourceType.mullets5).ToArray();
        double[] had = rewards.Select(r => GM.player.GetResource(r).amount).ToArray();
        double xp = hero.GetActivityProgress(Activities.dungeonDive).exp;
        Run(GM, 10);
        // After 10 seconds the dive has made some progress but is not yet halfway.
        Assert.InRange(Slot(GM).progressSlider.value, 0.001f, 0.5f);
        // Stops as soon as the dive completes, or after one full dive duration.
        Run(GM, dive.durationTotal, () => dungeon2.metrics.GetMetricValue(MetricType.diveCompletions) > 0);

        Assert.Equal(1, dungeon2.metrics.GetMetricValue(MetricType.diveCompletions));
        Assert.True(hero.GetActivityProgress(Activities.dungeonDive).exp > xp);
        Assert.All(rewards.Zip(had), r => Assert.True(GM.player.GetResource(r.First).amount > r.Second, r.First.ToString()));
        // Checks the diving feature's XP against 150 to three decimal places.
        Assert.Equal(150, GM.dungeonDiverMgr.diverFeature.XP, 3);
        // Recalculates the points earned, so they can be compared with the dungeon's points per
        // completion.
        GM.player.dungeonDivers.CalculateEarnedUpgradePoints(GM);
        Assert.Equal(MapDB.GetMapData(MapType.dungeon, 2).pointsPerCompletion, GM.dungeonDiverMgr.pointsFromCompletions);
        Assert.Equal(2, dive.dungeonID); // dives the same dungeon again
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DiverPointsBuyUpgradesAndWorkersSpeedDiving()
    {
        GameManager GM = DivingGame();
        DiveInstance dive = GM.player.dungeonDivers.diveInstances.Single();
        Map dungeon1 = GM.player.maps.GetMap(MapType.dungeon, 1);
        // Allows up to two dive durations for the first completion.
        Run(GM, 2 * dive.durationTotal, () => dungeon1.metrics.GetMetricValue(MetricType.diveCompletions) > 0);
        Assert.Equal(1, dungeon1.metrics.GetMetricValue(MetricType.diveCompletions));

        // Opening the diving tab recounts the earned points, so the test leaves the tab and comes
        // back.
        GM.ChangeTabs(GM.overviewGroup); // the diving tab counts the points earned when it opens
        GM.ChangeTabs(GM.dungeonDiveGroup);
        GM.dungeonDiverMgr.ShowDivingUpgradesPanel();
        Assert.Equal(1, GM.dungeonDiverMgr.availableUpgPoints);
        DiverUpgradeNode node = GM.dungeonDiverMgr.upgradeNodeContainer.GetComponentsInChildren<DiverUpgradeNode>().First(n => n.upgradeID == (int)DiverUpgradeTypes.genericDiverUpgrade);
        Assert.True(node.upgButton.interactable);
        node.UpgradeConfirmation();
        Assert.True(GM.dungeonDiverMgr.upgConfirmationPanel.gameObject.activeSelf);
        GM.dungeonDiverMgr.ConfirmUpgrade();
        Assert.Equal(1, node.upgrade.level);
        Assert.Equal(0, GM.dungeonDiverMgr.availableUpgPoints);
        // One level of the generic upgrade sets the dive boost multiplier to 1.0025.
        Assert.Equal(1.0025, GM.GetGlobalModValue(GlobalModTypes.diveBoost, true, ModType.mult), 4);
        Assert.Equal("1 / 100", node.levelText.text);
        // With no points left, the upgrade button is disabled.
        Assert.False(node.upgButton.interactable);

        // Confirming without points leaves the level at 1.
        node.UpgradeConfirmation(); // no points left
        GM.dungeonDiverMgr.ConfirmUpgrade();
        Assert.Equal(1, node.upgrade.level);

        GameFeature diving = GM.dungeonDiverMgr.diverFeature;
        // Before workers are unlocked, adding one assigns nothing.
        GM.dungeonDiverMgr.AdjustWorkers(1); // no workers yet
        Assert.Equal(0, diving.assignedWorkers);
        GM.player.Unlock(Unlocks.workers); // what the third world's second battle brings
        GM.player.fortress.workers = 3;
        // The speed bonus is read before any worker is assigned, as the baseline for both
        // comparisons below.
        float speed = GM.dungeonDiverMgr.diveSpeedBonus;
        GM.dungeonDiverMgr.AdjustWorkers(1);
        Assert.Equal(1, diving.assignedWorkers);
        Assert.Equal("1", GM.dungeonDiverMgr.workerText.text);
        Assert.True(GM.dungeonDiverMgr.diveSpeedBonus > speed);
        GM.dungeonDiverMgr.AdjustWorkers(-1);
        // The second removal, made at 0, keeps the count at 0. The speed bonus returns to its
        // baseline.
        GM.dungeonDiverMgr.AdjustWorkers(-1);
        Assert.Equal(0, diving.assignedWorkers);
        Assert.Equal(speed, GM.dungeonDiverMgr.diveSpeedBonus, 4);
        Assert.Empty(EngineHost.Errors);
    }
}
