/*
 * Runs one dungeon, tunnel or trial from entry to exit: it builds the run, moves the party room by
 * room, scrolls the map, fires room events and random battles, sells ticket perks, and tracks
 * completion goals. InitializeNewDungeon creates the run state in currentDungeon, lays the floor
 * onto the fixed 15×15 cell grid, and sets the first room. After that, Update drives everything
 * each frame: key presses, the automation timer, the scroll animation, tent healing, event
 * countdowns, the auto-continue timer and a once-per-second metrics tick. A move goes Move →
 * StartMapMove → MoveMap on later frames. When the scroll ends, MoveMap runs the arrival logic
 * (time passing, an event or the stairs prompt, and the completion check). ExitDungeon, EndTrial
 * and CheckForDungeonCompletion wind the run down and clear currentDungeon.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class DungeonMgr : MonoBehaviour
{
    #region Time variables
    /// <summary>
    /// Seconds gathered since the last metrics tick; Update passes the whole gathered amount on
    /// once it goes past dungeonTickPeriod and then sets it back to zero.
    /// </summary>
    public float dungeonTickTime;
    [Header("Time variables")]
    readonly float dungeonTickPeriod = 1;
    /// <summary>
    /// Counts down in Update while auto-explore is off. When it crosses zero, the pending event
    /// choice is carried out as if the player had pressed continue.
    /// </summary>
    public float autoContinueTimer;
    #endregion

    /// <summary>
    /// Cached random-battle chance for the current room, set by UpdateEnemyChance and read by
    /// TriggerEvent when a room has no pending event of its own.
    /// </summary>
    double enemyChance;

    /// <summary>
    /// Read in InitializeNewDungeon. When it is owned, the event duration is halved and the map
    /// scroll advances twice as fast per frame.
    /// </summary>
    public Purchase doubleSpeedPurch;

    public GameManager GM;               //Game manager
    public Map dungeon;                //Currently active dungeon
    public NewDungeon currentDungeon;    //Info for the current run 
    public DungeonRoom currentRoom;       //The current room we're in
    public DungeonRoom previousRoom;      //The previous room we were in

    public TextMeshProUGUI mapHeaderText;     //Name of the dungeon, level number
    public Transform confirmationPanel;

    #region Dungeon Map Box
    [Header("Dungeon Map Box")]
    public Button northButton;
    public Button eastButton;
    public Button southButton;
    public Button westButton;
    public ScrollRect mapScrollView;
    public RectTransform mapContent;
    public Transform scrollingMapGridContainer;
    public Image dungeonBackground;
    public Image bigDungeonBackground;
    /// <summary>
    /// Small-map cells indexed [x, y]; Start fills both grids in child order. Every floor layout is
    /// centred inside these fixed 15×15 arrays, so a dungeon wider or taller than 15 cannot fit.
    /// </summary>
    readonly DungeonMapCell[,] mapGrid = new DungeonMapCell[15, 15];
    readonly DungeonMapCell[,] bigMapGrid = new DungeonMapCell[15, 15];
    /// <summary>
    /// Grid cell the hero stands on. Move steps it one cell at a time, and SetNewRoom and the
    /// layout passes overwrite it directly.
    /// </summary>
    [NonSerialized]
    public DungeonMapCell currentCell;
    public DungeonAnimation heroAnimation;
    public Image fadingCover;
    public Fade coverFade;
    public TextMeshProUGUI coordsText;
    public Transform bossLocationBox;
    public TextMeshProUGUI bossLocationText;
    public TextMeshProUGUI randomEncounterText;
    public TMP_Text randomChanceText;
    #endregion

    #region Big Map Window
    [Header("Big Map Window")]
    public Transform bigMapGridContainer;
    public Transform bigMapPanel;
    public TMP_Text bigMapCoordsText;
    public Transform bigMapBossLocationBox;
    public TMP_Text bigMaprandomEncounterText;
    public TMP_Text bigMapRandomChanceText;
    public Transform bigMapDetailsBox;
    public TMP_Text dimensionsDungeonText;
    public TMP_Text floorsDungeonText;
    public TMP_Text tilesDungeonText;
    public TMP_Text explorationDungeonText;
    public TMP_Text killsDungeonText;
    public TMP_Text bossKillDungeonText;
    public Image bigMapExploredCheckImage;
    public TMP_Text bigMapExploredText;
    public Image bigMapKillsCheckImage;
    public TMP_Text bigMapKillsText;
    public Image bigMapBossCheckImage;
    public TMP_Text bigMapBossDeadText;
    public Image bigMapCollectCheckImage;
    public TMP_Text bigMapCollectText;
    /// <summary>
    /// Set by ShowBigMapWindow and cleared by HideBigMapWindow; while it is true, every Move also
    /// refreshes the big map tiles.
    /// </summary>
    bool bigMapOpen;
    #endregion

    #region Event Box
    [Header("Event Box")]
    public DungeonEvent currentEvent;     //The event occuring in the current room - if any
    public Transform heroImageBox;
    public Image heroImage;
    public Image eventImage;
    public TextMeshProUGUI eventSlot1Label;
    public InventorySlot eventItemSlot1;
    public CostBoxSimple eventCostSlot;           //We currenlty don't use this
    public TextMeshProUGUI eventSlot2Label;
    public InventorySlot eventItemSlot2;
    public TextMeshProUGUI eventDesc;        //The event description
    public Image successImage;              //We currenlty don't use this
    public Image failImage;                 //We currenlty don't use this
    public Image[] eventChoiceImage;        //The choices the player has before the event starts
    public Image[] eventChoiceRiskImage;
    public TextMeshProUGUI[] eventChoiceText;
    public TextMeshProUGUI[] choiceStatModText;
    public Transform eventChoiceBox;
    public Button[] eventChoiceButton;
    public Slider eventProgressBar;         //The event bar showing event progress
    public Button confirmButton;
    public TMP_Text autoContinueText;
    public Transform eventMetricsBox;
    public TMP_Text eventMetricsFlatText;
    public TMP_Text eventMetricsPercentText;
    #endregion

    #region Automation Box
    [Header("Automation Box")]
    [SerializeField]
    Transform automationBox;
    [SerializeField]
    Toggle autoExploreToggle;
    public Toggle autoExitToggle;
    [SerializeField]
    Transform automationTimerBox;
    [SerializeField]
    TMP_Text automationTimerText;
    /// <summary>
    /// Seconds left before the next automated action. It is reset to 2.5 after each action and
    /// whenever auto-explore is switched on.
    /// </summary>
    float automationTimeLeft = 2.5f;
    /// <summary>
    /// Tells the automation timer what to do when it fires: pick a door, pick an event choice, or
    /// confirm the result. It starts at waitingToMove for each new run.
    /// </summary>
    public DungeonAutomationStatus automationStatus = DungeonAutomationStatus.waitingToMove;
    /// <summary>
    /// The four door directions, shuffled in place by AdvanceRoom so that its pick of a door is
    /// random. The order of this list changes over the course of the run.
    /// </summary>
    public List<int> randomizedDoors = new List<int>() { 1, 2, 8, 4 };
    #endregion

    #region Ticket Box Stuff
    [Header("Ticket Box Stuff")]
    public Transform spendTicektBox;
    public Button revealBossButton;
    public Button revealFloorButton;
    public Button randomEncountersButton;
    public Button enemyPowerButton;
    public TextMeshProUGUI enemyPowerText;
    public Button eventSuccessButton;
    public TextMeshProUGUI eventSuccessText;
    public Button eventFailButton;
    public TextMeshProUGUI eventFailText;
    public Button restButton;
    public Button explodeWallButton;
    public Button ticketChanceButton;
    public TextMeshProUGUI ticketChanceText;
    public Button teleportButton;
    /// <summary>
    /// True while the ticket shop is showing. The automation timer pauses while this is set, so
    /// auto-explore does not walk away during a purchase.
    /// </summary>
    bool ticketBoxOpen;
    #endregion

    #region Dungeon Info Stuff
    [Header("Dungeon Info Stuff")]
    public TextMeshProUGUI durationText;         //Full rune of the active dungeon, includes steps, ticks, etc
    public Transform ticketBox;
    public Transform spendTicketsButton;
    public TextMeshProUGUI ticketsText;

    public Image exploredCheckImage;
    public TextMeshProUGUI exploredText;        //How much of the dungeon has been explored

    public Image killsCheckImage;
    public TextMeshProUGUI killsText;           //How many enemies have been killed

    public Image bossCheckImage;
    public TextMeshProUGUI bossDeadText;        //Whether or not the boss has been killed

    public Image collectCheckImage;
    public TextMeshProUGUI collectText;

    public Transform fleeDungeonButton;
    public TMP_Text fleeDungeonButtonText;
    public Transform exitCompleteDungeonButton;
    public TMP_Text exitCompleteDungeonButtonText;

    #endregion

    #region Cached Variables
    [Header("Cached Variables")]
    public Setting advBoostSetting;
    public Metric dungeonDuration;       //Total length so far of the current dungeon run
    public Metric dungeonAllTimeDuration;       //Total length of all dungeon runs ever
    /// <summary>
    /// Kills in this run, set to zero by InitializeNewDungeon. It feeds the completion check, the
    /// kill goal display, and the 0.999-per-kill falloff in CalculateEnemyChance.
    /// </summary>
    public int enemiesKilled;           //Number of enemies killed in the dungeon

    public Sprite complete;
    public Sprite incomplete;
    /// <summary>
    /// Set by ShowAfterCombatMessage so that the next Move clears the after-battle text and reward
    /// slots before the new room's text appears.
    /// </summary>
    public bool afterCombatMessageActive;
    #endregion

    [Header("Execution Variables")]
    public const float cellWidth = 0.8f;    //Stores the default width of each cell on the map.  Need for math stuff.
    /// <summary>
    /// StartMapMove sets this to 1. MoveMap lowers it every frame, and the frame that brings it to
    /// zero or below runs the arrival logic for the new room.
    /// </summary>
    public float mapMovingDurationLeft = 0;    //When > 0, this is the time left on scrolling the map.
    public int mapMovingDirection = 0;      //The direction we're scrolling the map

    /// <summary>
    /// Set to 0.7 when a run starts. When it runs out, Update centres the map on the hero and turns
    /// the hero sprite on, giving the layout time to settle before the snap.
    /// </summary>
    float adjustMapTime;                 //A timer that when > 0, we scroll the map to the exact position of the hero
    /// <summary>
    /// Seconds of tent rest left, set to 4.5 by the rest purchase. While it is positive, heroes
    /// recover at 40 times the frame time, and movement comes back when it ends.
    /// </summary>
    float tentTimeLeft;               //Time left on our tet bonus

    #region Cheaty Stuff
    [Header("Cheaty Stuff")]
    public Button teleportToBossButton;
    #endregion

    #region Execution Methods

    /// <summary>
    /// Links every map cell to its grid coordinates once at startup. The map is then centred and
    /// the hero is set to idle, with both boss-location boxes hidden until the boss is revealed.
    /// </summary>
    void Start()
    {
        currentDungeon = null;

        DungeonMapCell[] cellsToSet = scrollingMapGridContainer.GetComponentsInChildren<DungeonMapCell>();
        int xCounter = 0;
        int yCounter = 0;
        // Children are taken in hierarchy order and fill row by row: child i gets x = i % 15 and y
        // = i / 15, so child 17 becomes (2, 1). The container must hold exactly 225 cells in that
        // order, because a 226th would index past the array.
        foreach (DungeonMapCell cell in cellsToSet)
        {
            cell.y = yCounter;
            cell.x = xCounter;
            mapGrid[xCounter, yCounter] = cell;

            xCounter++;
            if (xCounter == 15)
            {
                xCounter = 0;
                yCounter++;
            }

        }


        DungeonMapCell[] cellsToSet2 = bigMapGridContainer.GetComponentsInChildren<DungeonMapCell>();
        xCounter = 0;
        yCounter = 0;
        // The big map container follows the same row-by-row rule, so its cells line up one-to-one
        // with the small map's coordinates.
        foreach (DungeonMapCell cell in cellsToSet2)
        {
            cell.y = yCounter;
            cell.x = xCounter;
            bigMapGrid[xCounter, yCounter] = cell;

            xCounter++;
            if (xCounter == 15)
            {
                xCounter = 0;
                yCounter++;
            }

        }

        CenterMapNormalized();
        heroAnimation.ChangeAction(0);

        bossLocationBox.gameObject.SetActive(false);
        bigMapBossLocationBox.gameObject.SetActive(false);
    }

    [SerializeField]
    InputActionReference moveUp;
    [SerializeField]
    InputActionReference moveRight;
    [SerializeField]
    InputActionReference moveLeft;
    [SerializeField]
    InputActionReference moveDown;
    [SerializeField]
    InputActionReference choose1;
    [SerializeField]
    InputActionReference choose2;
    [SerializeField]
    InputActionReference choose3;
    [SerializeField]
    InputActionReference continueEvent;

    /// <summary>
    /// Frame loop for the active run. It stops at once when there is no map, or when the current
    /// map is a kind this manager does not handle, so the code below can assume currentDungeon is
    /// set.
    /// </summary>
    void Update()
    {
        if (GM.adventureMgr.curMap == null)
        {
            return;
        }

        if (GM.adventureMgr.curMap.mapType == MapType.overworld || GM.adventureMgr.curMap.mapType == MapType.secret || GM.adventureMgr.curMap.mapType == MapType.infinity || GM.adventureMgr.curMap.mapType == MapType.none)
        {
            return;
        }


        #region key presses
        //If we're in the dungeon window, we need to watch for dungeon movement keypresses
        if (GM.currentTab == GM.exploreGroup)
        {
            // IsPressed stays true while a key is held. The move buttons are used as a gate here:
            // Move disables them until the scroll ends, so holding a key gives one step per
            // arrival instead of one per frame.
            if (moveUp.action.IsPressed() && northButton.interactable)
            {
                Move(1);
                // Any manual move or continue made while auto-explore is on calls
                // ToggleAutomation(1), which flips auto-explore off, so player input takes control
                // back from automation.
                if (currentDungeon.autoExplore)
                {
                    ToggleAutomation(1);
                }
            }
            else if (moveRight.action.IsPressed() && eastButton.interactable)
            {
                Move(2);
                if (currentDungeon.autoExplore)
                {
                    ToggleAutomation(1);
                }
            }
            else if (moveDown.action.IsPressed() && southButton.interactable)
            {
                Move(4);
                if (currentDungeon.autoExplore)
                {
                    ToggleAutomation(1);
                }
            }
            else if (moveLeft.action.IsPressed() && westButton.interactable)
            {
                Move(8);
                if (currentDungeon.autoExplore)
                {
                    ToggleAutomation(1);
                }
            }
            else if (choose1.action.IsPressed() && eventChoiceButton[0].interactable && eventChoiceButton[0].IsActive())
            {
                GM.dungeonEventMgr.MakeDungeonChoice(0);
            }
            else if (choose2.action.IsPressed() && eventChoiceButton[1].interactable && eventChoiceButton[1].IsActive())
            {
                GM.dungeonEventMgr.MakeDungeonChoice(1);
            }
            else if (choose3.action.IsPressed() && eventChoiceButton[2].interactable && eventChoiceButton[2].IsActive())
            {
                GM.dungeonEventMgr.MakeDungeonChoice(2);
            }
            else if (continueEvent.action.IsPressed() && confirmButton.interactable && confirmButton.IsActive())
            {
                GM.dungeonEventMgr.ExecuteEventChoice();
                if (currentDungeon.autoExplore)
                {
                    ToggleAutomation(1);
                }
            }
        }
        #endregion

        #region Automation handling
        // Automation waits while a map event is running or the ticket box is open. Each time the
        // 2.5-second countdown reaches zero, it carries out one step based on automationStatus.
        if (currentDungeon.autoExplore && GM.adventureMgr.activeEvent == null && !ticketBoxOpen)
        {
            automationTimeLeft -= Time.deltaTime;
            automationTimerText.text = automationTimeLeft.ToString("n1");

            
            if (automationTimeLeft <= 0)
            {
                switch (automationStatus)
                {
                    case DungeonAutomationStatus.waitingToMove:
                        ChooseAutomationMoveDirection();
                        break;
                    case DungeonAutomationStatus.waitingForChoice:
                        ChooseAutomationEventChoice();
                        break;
                    case DungeonAutomationStatus.waitingForResult:
                        GM.dungeonEventMgr.ExecuteEventChoice();
                        break;
                }

                automationTimeLeft = 2.5f;
            }
        }
        #endregion

        #region Map Move Animation
        // While a scroll is in progress, the double-speed purchase feeds twice the frame time into
        // MoveMap, so a step takes about half a second instead of one. Once the scroll finishes,
        // the map is snapped exactly onto the hero to remove drift.
        if (mapMovingDurationLeft > 0)
        {
            if (doubleSpeedPurch.purchased > 0)
            {
                MoveMap(Time.deltaTime * 2);
            }
            else MoveMap(Time.deltaTime);

            if (mapMovingDurationLeft <= 0)
            {
                CenterMapOnHero();
            }
        }
        #endregion

        #region Tent Management
        if (tentTimeLeft > 0)
        {
            tentTimeLeft = tentTimeLeft - Time.deltaTime;
            foreach (Hero hero in GM.adventureMgr.adventureParty.heroes)
            {
                // Each tent frame advances hero time by 40 times the real frame time. Over the
                // full 4.5-second rest, that adds up to about 180 units of recovery time.
                hero.TimePasses(GM, Time.deltaTime * 40, 1);
            }
            // Once the rest ends, the hero goes back to walking and the door buttons are turned
            // back on from the current room's exits.
            if (tentTimeLeft <= 0)
            {
                heroAnimation.SetWalkMode();
                SetMovementButtons();
            }
            GM.exploreUI.UpdateMiniHeroes();
        }
        #endregion

        #region Event Handling
        // Map events only count down outside combat. The bar shows 1 − remaining/total, so 1
        // second left of a 4-second event shows 0.75.
        if (GM.adventureMgr.activeEvent != null && !GM.combat.inCombat)
        {
            //Once the time has passed for an event we run it and clear it

            GM.adventureMgr.activeEvent.DurationTowardsCompletion(Time.deltaTime);

            GM.adventureMgr.eventProgressBar.value = (float)(1 - GM.adventureMgr.activeEvent.eventDurationRemaining / GM.adventureMgr.activeEvent.totalEventDuration);

            // When the countdown ends, the event's sprite and result text go on the panel and the
            // window layout is refreshed. A black fade of 1.5 seconds covers the change.
            if (GM.adventureMgr.activeEvent.eventDurationRemaining <= 0)
            {

                eventImage.sprite = CustomFunctions.GetMapEventSprite(GM.adventureMgr.activeEvent.eventType);
                eventDesc.text = GM.adventureMgr.CompleteEvent();
                GM.adventureMgr.SetWindowDisplay();
                coverFade.FadingImage.color = Color.black;
                coverFade.StartFade(GM, true, FadeMode.none, 0, 1.5f);
            }
        }
        #endregion

        #region Dungeon Adjustment Stuff
        // Delayed re-centre after a run starts: the hero sprite stays hidden until this countdown
        // passes and the map has been snapped onto the hero's cell.
        if (adjustMapTime > 0)
        {
            adjustMapTime = adjustMapTime - Time.deltaTime;

            if (adjustMapTime <= 0)
            {
                CenterMapOnHero();
                heroAnimation.gameObject.SetActive(true);
            }
        }
        #endregion

        #region Continue Button Management
        // The label shows the seconds left rounded up, so 2.3 left shows "3". When auto-explore is
        // on, the label is blanked and the timer does not run, because the automation timer
        // confirms results instead.
        if (autoContinueTimer > 0 && !currentDungeon.autoExplore)
        {
            autoContinueTimer = autoContinueTimer - Time.deltaTime;

            autoContinueText.text = "Automatic Continue in " + Math.Ceiling(autoContinueTimer).ToString("n0");

            if (autoContinueTimer <= 0)
            {
                GM.dungeonEventMgr.ExecuteEventChoice();
            }

        }
        else
        {
            autoContinueText.text = "";
        }

        #endregion

        #region Dungeon Tick Management
        // Elapsed time builds up across frames and is applied in one lump per tick. That keeps the
        // metric and text updates to about once per second instead of every frame.
        dungeonTickTime = dungeonTickTime + Time.deltaTime;
        if (dungeonTickTime > dungeonTickPeriod)
        {
            if (advBoostSetting.IsEnabled() && GM.combat.inCombat)
            {
                GM.adventureMgr.UseExploreBoostTime(dungeonTickTime); // don't boost just because out of combat should be manual if needed
            }
            UpdateDungeonMetricInfo(dungeonTickTime);

            dungeonTickTime = 0;
        }
        #endregion
    }

    /// <summary>
    /// Recovery path that drops every pending scroll, rest and event timer. It then re-centres the
    /// map, hides any choices, and puts a neutral message in an otherwise empty room so movement
    /// can resume.
    /// </summary>
    public void EscapeBrokenEvent()
    {
        mapMovingDurationLeft = 0;
        tentTimeLeft = 0;
        GM.dungeonEventMgr.eventDurationRemaining = 0;
        CenterMapOnHero();
        heroAnimation.ChangeAction(0);
        GM.dungeonEventMgr.HideChoiceButtons();
        ClearEventObjects("You find yourself in a room with no idea what just happened or how you got here.  <Shrug> oh well.");
        currentEvent = null;
        GM.dungeonMgr.SetMovementButtons();
    }

    /// <summary>
    /// Steps through a random door of the current room, skipping any door that leads back to the
    /// previous room. In a dead end, where the only door leads back, nothing moves.
    /// </summary>
    public void AdvanceRoom()
    {
        randomizedDoors.Shuffle();

        foreach(int door in randomizedDoors)
        {
            if(currentRoom.HasDoor(door)  && currentDungeon.GetRoom(door) != previousRoom)
            {
                Move(door);
                return;
            }
        }
    }

    /// <summary>
    /// Chance of a random battle per step. A base rate depends on the map type: 0.26 for dungeon,
    /// 0.31 for tunnel, 0.33 for trial, and 0.3 for any other type. The rate is halved while the
    /// ticket reduction is active, then multiplied by 0.999 for each kill. Example: a dungeon with
    /// the reduction on and 100 kills gives 0.26 × 0.5 × 0.9048 ≈ 0.118.
    /// </summary>
    public double CalculateEnemyChance()
    {
        //In a tunnel with more kills than required, no battles!
        if (dungeon.mapType == MapType.tunnel && dungeon.data.killsRequired < enemiesKilled)
        {
            // A tunnel returns zero only once kills are strictly above the requirement; having
            // exactly the required number still allows battles.
            return 0;
        }

        double chance = .3;

        switch (dungeon.data.mapType)
        {
            case MapType.dungeon:
                chance = 0.26;
                break;
            case MapType.tunnel:
                chance = 0.31;
                break;
            case MapType.trial:
                chance = 0.33;
                break;
        }

        if (currentDungeon.randomBattleChaceReduxMovesLeft > 0)
        {
            chance *= 0.5;
        }

        chance *= System.Math.Pow(0.999, enemiesKilled);

        return chance;
    }

    /// <summary>
    /// Starts from the centred scroll position, then shifts the content by whole cells so that the
    /// hero's cell sits at the middle of the view. Example: with max_x 9 the centre column is 4, so
    /// for cur_x 1 the content moves 3 × 0.8 = 2.4 units along x.
    /// </summary>
    public void CenterMapOnHero()
    {
        if (currentDungeon == null)
        {
            return;
        }

        CenterMapNormalized();

        int maxCenter = System.Convert.ToInt16(Math.Floor((double)(currentDungeon.max_x / 2)));
        short hMaxCenter = System.Convert.ToInt16(Math.Floor((double)(currentDungeon.max_y / 2)));


        // A positive difference means the hero is left of or below the centre, so the content
        // moves in the positive direction to bring that cell to the middle.
        int diffX = maxCenter - currentDungeon.cur_x;
        int diffY = (short)hMaxCenter - currentDungeon.cur_y;


        float distMove = cellWidth * diffX;

        Vector3 pos = mapContent.position;
        pos.x = pos.x + distMove;

        distMove = cellWidth * diffY;
        pos.y = pos.y + distMove;
        mapContent.position = pos;

    }

    /// <summary>
    /// Takes −1 to go up a floor and 1 to go deeper; a request past the top or bottom floor returns
    /// without any change. After a change, the room at the same x and y on the new floor becomes
    /// current, and the whole grid is laid out again for that floor.
    /// </summary>
    public void ChangeFloors(int direction)
    {
        if (direction == -1 && currentDungeon.cur_floor > 0)
        {
            currentDungeon.cur_floor--;
        }
        else if (direction == 1 && currentDungeon.cur_floor < (currentDungeon.floors - 1))
        {
            currentDungeon.cur_floor++;
        }
        else return;

        // The party lands on the same x and y one floor over, so this lookup depends on the stairs
        // lining up across floors. The room found is marked visited at once.
        currentRoom = currentDungeon.GetRoom(currentDungeon.cur_x, currentDungeon.cur_y, currentDungeon.cur_floor);
        currentRoom.VisitRoom(currentDungeon, dungeon, GM);        //mark as visited

        LayOutDungeonTiles();
        ShowStairsOption();
        SetMovementButtons();
        UpdateCoords();

        GM.dungeonMgr.coverFade.FadingImage.color = Color.black;
        coverFade.StartFade(GM, true, FadeMode.none, 0.25f, 3f);

        // The boss marker has to be drawn again here, because the new layout would otherwise show
        // the boss room without its revealed look.
        if (currentDungeon.bossRevealed && currentDungeon.bossRoom.floor == currentDungeon.cur_floor)
        {
            currentDungeon.bossRoom.dungeonMapCell.SetAsBoss();
        }
    }

    /// <summary>
    /// Runs after each arrival and each event. If the run is already complete, only the auto-exit
    /// option is acted on. Otherwise the run completes when the boss condition, the kill count and
    /// the explored share all pass. The event type decides which completion message is shown.
    /// </summary>
    public void CheckForDungeonCompletion(EventType type)
    {
        if (currentDungeon.complete)
        {
            if (currentDungeon.exitWhenComplete)
            {
                ExitDungeon();
                GM.adventureMgr.EnterDefaultMap();
                if (GM.adventureMgr.curMap != null)
                {
                    GM.adventureMgr.StartResupply(false);
                }
            }
            return;
        }

        //If we haven't killed the boss but need to, just return, nothing to see here.
        if (!dungeon.bossDead && dungeon.GetData().bossKillRequired)
        {
            return;
        }

        // Example: with 90 of 120 cells visited, the ratio is 0.75, which passes a 0.7 exploration
        // requirement as long as kills are also met.
        if (enemiesKilled >= dungeon.GetData().killsRequired && ((float)currentDungeon.cells_visited / (float)currentDungeon.total_cells) >= dungeon.data.explorePrecentRequired) //we have finally complete the dungeon and wiped out all the enemeis and reached the exploration threshold
        {
            // Setting complete here makes every later call take the early branch above, so rewards
            // are granted at most once per run.
            currentDungeon.complete = true; //mark this dungeon complete so we can't repeatedly trigger this stuff when we're in the passage to complete

            //check and award completion rewards, maybe post a notification.  This will also reset completion for if they go back for a repeat
            if (dungeon.mapType == MapType.dungeon)
            {
                dungeon.ConvertToDungeon().CompleteMap(GM);
            }
            else if (dungeon.mapType == MapType.tunnel)
            {
                dungeon.ConvertToTunnel().CompleteMap(GM);
                GM.fortressMgr.pendingBuildingSpaceGainAmount = dungeon.data.spaceAwarded;
            }
            else if (dungeon.mapType == MapType.trial)
            {
                fleeDungeonButton.gameObject.SetActive(false);
                exitCompleteDungeonButton.gameObject.SetActive(false);
            }
            // These two lines apply to every map type. The trial branch below hides the exit
            // button again and shows the continue button in its place.
            exitCompleteDungeonButton.gameObject.SetActive(true);
            fleeDungeonButton.gameObject.SetActive(false);

            //update event panel to let user know they've conquered this place
            eventImage.gameObject.SetActive(true);
            eventImage.sprite = complete;

            string mapTypeText = "dungeon";
            if (dungeon.mapType == MapType.trial)
            {
                exitCompleteDungeonButton.gameObject.SetActive(false);
                confirmButton.gameObject.SetActive(true);

                Hero selected = GM.adventureMgr.adventureParty.heroes[0];

                eventDesc.text = selected.name + " Completed the ALPHA MULLET'S trial!  They can now reinmulletate!  Click the continue button to end the trial and leave this place.";

                if(GM.player.GetPlotProgress(62).unlocked == false)
                {
                    GM.GeneratePlotBox(62, false, false, true);
                }
            }
            else
            {
                if (dungeon.mapType == MapType.tunnel)
                {
                    mapTypeText = "tunnel";
                }

                if (type == EventType.boss)
                {
                    eventDesc.text = "The final boss of this " + mapTypeText + " lays dead at your feet.  The " + mapTypeText + " is now complete.  You can continue to wander around or use the green button at the bottom of this panel to leave the " + mapTypeText + ".";
                }
                else if (type == EventType.enemies || type == EventType.miniboss)
                {
                    eventDesc.text = "You've killed all the enemies in this " + mapTypeText + " and it is now complete.  You can continue to wander around or use the green button at the bottom of this panel to leave the " + mapTypeText + ".";
                }
                else
                {
                    eventDesc.text = "You've reached the exploration threshold of this " + mapTypeText + " and it is now complete.  You can continue to wander around or use the green button at the bottom of this panel to leave the " + mapTypeText + ".";
                }
            }
        }
    }

    /// <summary>
    /// Automation's event pick. An event's required choice wins outright. Otherwise the choice with
    /// the strictly lowest calcFailChance below 1 is taken, and ties keep the earlier choice. If no
    /// choice is below 1, the first one is used, so the event needs at least one choice.
    /// </summary>
    public void ChooseAutomationEventChoice()
    {
        DungeonChoice choice = currentEvent.GetRequiredAutomationChoice();
        if(choice != null)
        {
            GM.dungeonEventMgr.MakeDungeonChoice(choice);
            return;
        }

        //get the choice with the smallest fail chance

        float bestChance = 1;
        DungeonChoice bestChoice = currentEvent.choices[0];
        int pos = 0;
        foreach (DungeonChoice thisChoice in currentEvent.choices)
        {
            if (thisChoice.calcFailChance < bestChance)
            {
                bestChoice = thisChoice;
                bestChance = thisChoice.calcFailChance;
            }

            pos++;
        }

        GM.dungeonEventMgr.MakeDungeonChoice(bestChoice);
    }


    /// <summary>
    /// Automation's move pick. Stairs with the value 1 are taken at once to go deeper. Next comes a
    /// door into an unbeaten boss room. Failing both, it picks at random, preferring unvisited
    /// rooms that IsARoom, then other unvisited cells, then visited cells. Among visited cells it
    /// drops the previous room when there is another option.
    /// </summary>
    public void ChooseAutomationMoveDirection()
    {
        if (currentRoom.stairs == 1)
        {
            ChangeFloors(1);
            return;
        }

        //1 find exits
        List<int> possibles = new List<int>() { DungeonMapCell.NORTH_EXT, DungeonMapCell.EAST_EXT, DungeonMapCell.SOUTH_EXT, DungeonMapCell.WEST_EXT };

        List<DungeonRoom> preferenceRooms = new List<DungeonRoom>(); //these are ones we haven't been in yet that we already know what they are
        List<DungeonRoom> secondRooms = new List<DungeonRoom>(); //we don't know what these rooms are
        List<DungeonRoom> lastRooms = new List<DungeonRoom>(); //these are rooms we've already been in
        List<DungeonRoom> selection;

        foreach (int direction in possibles)
        {
            if (currentRoom.HasDoor(direction))
            {
                DungeonRoom thisRoom = currentDungeon.GetRoom(direction);
                if (thisRoom != null)
                {
                    if (thisRoom == currentDungeon.bossRoom && !dungeon.bossDead)
                    {
                        Move(direction);
                        return;
                    }
                    else if (thisRoom.visited > 0)
                    {
                        lastRooms.Add(thisRoom);
                    }
                    else if (thisRoom.IsARoom())
                    {
                        preferenceRooms.Add(thisRoom);
                    }
                    else
                    {
                        secondRooms.Add(thisRoom);
                    }
                }
            }
        }

        //3 choose a direction
        selection = lastRooms;

        if (preferenceRooms.Count > 0)
        {
            selection = preferenceRooms;
        }
        else if (secondRooms.Count > 0)
        {
            selection = secondRooms;
        }
        else if (selection.Count > 1)
        {
            //remove previousRoom from options so we don't go backwards
            foreach (DungeonRoom room in selection)
            {
                if (room == previousRoom)
                {
                    selection.Remove(room);
                    break;
                }
            }
        }

        // When more than one option is left, one room whose event has already fired is removed,
        // pushing automation toward rooms with something still to do.
        if (selection.Count > 1)
        {
            //remove a room whose event already triggered
            foreach (DungeonRoom room in selection)
            {
                if (room.IsARoom() && room.eventTriggered > 0)
                {
                    selection.Remove(room);
                    break;
                }
            }
        }

        DungeonRoom chosen = CustomFunctions.GetRandomItemInList<DungeonRoom>(selection);


        // Maps the chosen room back to a direction by comparing it with each neighbour. Because
        // the chosen room is one specific object, only its own direction matches.
        foreach (int direction in possibles)
        {
            DungeonRoom thisRoom = currentDungeon.GetRoom(direction);
            if (thisRoom != null && chosen == thisRoom)
            {
                Move(direction);
                return;
            }
        }
    }

    /// <summary>
    /// Resets the event panel to plain text: choices, images, progress bar, confirm button, cost
    /// and reward slots, and the hero portrait are all hidden, and the given message is shown.
    /// </summary>
    public void ClearEventObjects(string message)
    {
        GM.dungeonEventMgr.HideChoiceButtons();
        eventImage.gameObject.SetActive(false);
        eventDesc.text = message;
        eventProgressBar.gameObject.SetActive(false);
        successImage.gameObject.SetActive(false);
        failImage.gameObject.SetActive(false);
        confirmButton.gameObject.SetActive(false);
        eventCostSlot.gameObject.SetActive(false);
        eventItemSlot1.gameObject.SetActive(false);
        eventItemSlot2.gameObject.SetActive(false);
        GM.dungeonMgr.heroImageBox.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hiding the ticket box turns the door buttons back on, because ShowTicketBox disabled them
    /// and the flag that pauses automation is cleared.
    /// </summary>
    public void CloseTicketBox()
    {
        CustomFunctions.HideObject(spendTicektBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        SetMovementButtons();
        ticketBoxOpen = false;
    }

    public void ConfirmFlee()
    {
        CustomFunctions.ShowObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void DisableMoveButtons()
    {
        northButton.interactable = false;
        eastButton.interactable = false;
        southButton.interactable = false;
        westButton.interactable = false;
    }

    /// <summary>
    /// Ends a finished trial. The trial hero is marked complete, the prestige manager restores what
    /// the trial changed, and the map state is cleared so the trial cannot be entered again. The
    /// view then switches to the prestige heroes panel.
    /// </summary>
    public void EndTrial()
    {
        Hero heroCast = GM.adventureMgr.adventureParty.heroes[0];
        GM.presitgeMgr.selectedHero = heroCast;

        heroCast.metrics.SetMetricValue(MetricType.trialComplete, 1);
        GM.presitgeMgr.RestoreAfterTrail();

        //remove this dungeon from the adventure page so they can't go back, listen for the next finishing pages, etc
        GM.adventureMgr.curMap = null;
        GM.adventureMgr.mapWindowOverride = false;
        GM.adventureMgr.inMap = false;
        GM.adventureMgr.SetWindowDisplay();

        GM.heroMgr.SwitchToPrestigeHeroesPanel();
    }

    /// <summary>
    /// Closes the run. It builds a popup from the map type and whether the run was complete; unused
    /// tickets are recorded only for a completed dungeon. It then drops currentDungeon, the active
    /// event and the selected map, and goes back to map selection.
    /// </summary>
    public void ExitDungeon()
    {
        //needs to wipe all the current dungeon run data
        string header = "";
        string desc = "";
        string path = "";

        if (currentDungeon.complete)
        {
            if (dungeon.mapType == MapType.dungeon)
            {
                // The hint about the next overworld shows only for a level 1 dungeon whose
                // completion count is exactly 1, which is the first clear.
                if(dungeon.mapLevel == 1 && Convert.ToInt32(dungeon.metrics.GetMetricValue(MetricType.completions)) == 1)
                {
                    GM.GenerateHintBox(ArrowDirection.upLeft, -244, -37, "You can now access the next overworld by clicking here - but first, go build the Portal Room in the fortress screen!", "Look\nHere");
                }

                header = "Dungeon Complete";
                desc = "Having done all you needed to here, you leave the dungeon behind.  " + RandGen.GetCongrats();
                path = "Maps/Types/dungeon";
                // The tickets left over from this run (earned minus spent) are added to the
                // player's lifetime unused-ticket metric.
                GM.player.metrics.UpdateMetric(MetricType.unusedTickets, currentDungeon.ticketsEarned - currentDungeon.ticketsSpent);
            }
            else if (dungeon.mapType == MapType.tunnel)
            {
                header = "Tunnel Cleared";
                desc = "This tunnel has been fully explored and all enemies cleared out.  It is now safe for building in here.  " + RandGen.GetCongrats();
                path = "Maps/Types/tunnel";
            }
        }
        else
        {
            if (dungeon.mapType == MapType.dungeon)
            {
                header = "Fled Dungeon";
                desc = "You flee the dungeon without finishing it, so it will completely reset.  " + RandGen.GetInsult();
                path = "Maps/Types/dungeon";
            }
            else if (dungeon.mapType == MapType.tunnel)
            {
                header = "Fled Tunnel";
                desc = "You flee the tunnel without wiping out all the enemies, so they'll just come back in full numbers.  " + RandGen.GetInsult();
                path = "Maps/Types/tunnel";
            }
            else if (dungeon.mapType == MapType.trial)
            {
                header = "Fled Trial";
                desc = "You fled the trial.  The ALPHA MULLET is disappointed, but it understands.  Try again later.  " + RandGen.GetInsult();
                path = "Maps/Types/trial";
                // Fleeing a trial still restores the prestige state and switches panels, matching
                // what EndTrial does on success.
                GM.presitgeMgr.RestoreAfterTrail();
                GM.heroMgr.SwitchToPrestigeHeroesPanel();
            }
        }
        GM.PopUpBox(header, RandGen.GetFleePhrase() + dungeon.GetData().mapName + ".  " + desc, 3, Feature.adventure, path);
        // After this, currentDungeon is null. Methods that read it without checking, such as Move
        // or SetMovementButtons, must not run until a new run is started.
        currentDungeon = null;
        GM.adventureMgr.activeEvent = null;
        GM.adventureMgr.selectedMap = null;
        HideConfirmationPanel();
        GM.adventureMgr.ShowMapSelectionWindow();
    }

    /// <summary>
    /// Tickets are tracked as earned and spent totals, and the shown balance is their difference.
    /// Each gain also counts toward the player metric and quest progress.
    /// </summary>
    public void GainTickets(int amount)
    {
        currentDungeon.ticketsEarned += amount;
        GM.player.metrics.UpdateMetric(MetricType.ticketsEarned, amount);
        GM.player.quester.ApplyQuestProgress(QuestType.dungeonTickets, amount);
        ticketsText.text = DisplayConversions.ConvertNumberForDisplay(currentDungeon.ticketsEarned - currentDungeon.ticketsSpent);
    }

    /// <summary>
    /// Prices grow with map level or with how often the perk was bought this run. Examples: at map
    /// level 5, reveal boss costs 14 and reveal map costs 14 + floor(5/2) = 16; after 2 rests, the
    /// next rest costs 30. An unknown index costs 1.
    /// </summary>
    public int GetTicketCost(int whichPurchase)
    {
        //base costs 9,14,5,15,8,8,20,4,2,5
        switch (whichPurchase)
        {
            case 0: //reveal boss
                return 9 + dungeon.mapLevel;
            case 1:  //reveal map
                return 14 + Convert.ToInt32(Math.Floor((double)dungeon.mapLevel / 2));

            //change battles
            case 2:  //change battle to harder/easier
                return 5;
            case 3:  //reduce difficulty
                return 15 + (currentDungeon.enemyStrengthReductions * 2);

            //increase event success
            case 4:  //affects success chance
                return 8 + (currentDungeon.eventSuccessIncreases * 2);
            case 5:  //affects fails chance
                return 8 + (currentDungeon.eventFailIncreases * 2);

            //rest HP 
            case 6:  //use the tent to restore health
                return 20 + (currentDungeon.numberOfRests * 5);
            case 7:  //allow the partyyto blow up a wall
                return 4 + currentDungeon.wallExplodes;
            case 8: //increse ticket chance
                return 2 + currentDungeon.ticketChanceIncreases;
            case 9: //telelport
                return 5 + currentDungeon.numTeleports;
        }
        return 1;
    }

    public void HideBigMapWindow()
    {
        CustomFunctions.HideObject(bigMapPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        bigMapOpen = false;
    }

    public void HideConfirmationPanel()
    {
        CustomFunctions.HideObject(confirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Sets up and runs a new dunegon run
    /// </summary>
    /// <param name="dungeon">Dungeon to run</param>
    public void InitializeNewDungeon(Map dungeon)
    {
        // Sets up a fresh run for the given map and replaces any earlier run state. The order
        // matters: the event manager is reset before the double-speed halving, and the run object
        // and current room must exist before the tiles are laid out and tickets are granted.
        MapData data = dungeon.GetData();

        advBoostSetting = GM.player.settings.GetSetting(SettingType.advBoostActive);

        currentEvent = null;
        automationStatus = DungeonAutomationStatus.waitingToMove;

        GM.dungeonMgr.coverFade.FadingImage.color = Color.black;
        GM.adventureMgr.exploreBoostImage.gameObject.SetActive(false);
        coverFade.StartFade(GM, true, FadeMode.none, 0.25f, 3f);

        dungeonBackground.color = dungeon.data.dungeonColor;
        bigDungeonBackground.color = dungeon.data.dungeonColor;

        //Save the dungeon info here
        this.dungeon = dungeon;
        enemiesKilled = 0;

        //Setup event damage amounts
        GM.dungeonEventMgr.SetupNewRun();
        // The halving is applied right after SetupNewRun, so it acts on the fresh run's event
        // duration.
        doubleSpeedPurch = GM.player.GetPurchase(55);
        if (doubleSpeedPurch.purchased > 0)
        {
            GM.dungeonEventMgr.eventDurationMax = GM.dungeonEventMgr.eventDurationMax / 2;
        }

        dimensionsDungeonText.text = "Max Dimensions:  " + dungeon.GetData().max_x + " x " + dungeon.GetData().max_y;
        floorsDungeonText.text = "Floors:  " + dungeon.GetData().floors;
        // Shows a range of tiles: the low end scales the full grid by the minimum fill share per
        // floor. Example: 10 × 10 with 3 floors and a share of 0.4 shows "120 - 300".
        tilesDungeonText.text = "Total Tiles:  " + ((dungeon.GetData().max_x * dungeon.GetData().max_y * (dungeon.GetData().floors) * dungeon.GetData().minPercentageCellsPerFloor)).ToString("n0") + " - " + ((dungeon.GetData().max_x * dungeon.GetData().max_y * (dungeon.GetData().floors))).ToString("n0");
        explorationDungeonText.text = "Exploration Required:  " + DisplayConversions.Percentage(dungeon.GetData().explorePrecentRequired, 0);
        killsDungeonText.text = "Kills Required:  " + dungeon.GetData().killsRequired.ToString("n0");

        if (dungeon.GetData().bossKillRequired)
        {
            bossKillDungeonText.text = "Boss Kill Required:  Yes";
        }
        else
        {
            bossKillDungeonText.text = "Boss Kill Required:  No";
        }

        switch (dungeon.mapType)
        {
            case MapType.dungeon:
                bigMapDetailsBox.gameObject.SetActive(true);
                mapHeaderText.text = "Dungeon " + dungeon.mapLevel.ToString() + ": " + dungeon.data.mapName;
                fleeDungeonButtonText.text = "Flee\n\nDungeon";
                exitCompleteDungeonButtonText.text = "Exit\nCompleted\nDungeon";
                SetTicketBox(true);
                break;
            case MapType.tunnel:
                SetTicketBox(false);
                bigMapDetailsBox.gameObject.SetActive(true);
                mapHeaderText.text = "Tunnel " + dungeon.mapLevel.ToString() + ": " + dungeon.data.mapName;
                fleeDungeonButtonText.text = "Flee\n\nTunnel";
                exitCompleteDungeonButtonText.text = "Exit\nCompleted\nTunnel";
                break;
            case MapType.trial:
                bigMapDetailsBox.gameObject.SetActive(false);
                SetTicketBox(false);
                mapHeaderText.text = "ALPHA MULLET Trial " + (GM.adventureMgr.adventureParty.heroes[0].metrics.GetMetricValue(MetricType.timesPrestiged) + 1);
                fleeDungeonButtonText.text = "Flee\n\nTrial";
                break;

        }

        // The current-run duration metric is set to zero, while the all-time metric keeps adding
        // across runs. UpdateDungeonMetricInfo adds to both on every tick.
        dungeonDuration = dungeon.metrics.GetMetric(MetricType.durationCurrent);
        dungeonAllTimeDuration = dungeon.metrics.GetMetric(MetricType.durationTotal);
        dungeonDuration.SetValue(0);

        currentDungeon = new NewDungeon();

        if (dungeon.mapType == MapType.dungeon || dungeon.mapType == MapType.tunnel)
        {
            currentDungeon.InitializeDungeon(dungeon);
        }
        else
        {
            currentDungeon.InitializeTrial(dungeon, dungeon.data, GM);
        }

        // Entering counts as a visit to the first floor's starting room, so the first tile counts
        // toward exploration at once.
        currentDungeon.startingRoom[0].VisitRoom(currentDungeon, dungeon, GM);

        currentRoom = currentDungeon.GetCurrentRoom();

        LayOutDungeonTiles();

        bossDeadText.text = RandGen.GetBossTaunt();
        bigMapBossDeadText.text = RandGen.GetBossTaunt();

        SetMovementButtons();
        // The map is snapped onto the hero after 0.7 seconds by Update, which also turns the hero
        // sprite back on.
        adjustMapTime = .7f;

        GM.exploreUI.UpdateMiniHeroes();

        //Handling ticket info
        int extraTickets = Convert.ToInt32(GM.GetGlobalModValue(GlobalModTypes.startingDungeonTickets, true, ModType.flat));
        // Starting tickets come from a global flat modifier and pass through GainTickets, so they
        // also count toward ticket metrics and quests.
        GainTickets(extraTickets); //add default tickets

        ClearEventObjects("");

        UpdateEventMetrics();

        eventDesc.text = RandGen.GetRandomDungeonEntranceDesc(dungeon.data.mapName);
        eventImage.gameObject.SetActive(true);
        eventImage.sprite = Resources.Load<Sprite>("Maps/DungeonTiles/stairsUp");

        exitCompleteDungeonButton.gameObject.SetActive(false);
        fleeDungeonButton.gameObject.SetActive(true);
        bossLocationBox.gameObject.SetActive(false);
        bigMapBossLocationBox.gameObject.SetActive(false);

        UpdateCoords();
        UpdateRandomReductionBox();
        UpdateDungeonMetricInfo(0);
        UpdateEnemyChance();

        revealBossButton.GetComponentInChildren<TextMeshProUGUI>().text = GetTicketCost(0).ToString();

        if (GM.player.settings.IsEnabled(SettingType.cheatsEnabled))
        {
            teleportToBossButton.gameObject.SetActive(true);
        }
        else
        {
            teleportToBossButton.gameObject.SetActive(false);
        }

        SetToggleDisplay();

    }

    /// <summary>
    /// Draws the current floor onto the small map, centred in the 15×15 grid. Example: max_x 9
    /// gives columns 3 to 11 for the dungeon, with columns 0–2 and 12–14 drawn as border. Each room
    /// is linked to its cell, and the hero's cell is stored in currentCell.
    /// </summary>
    public void LayOutDungeonTiles()
    {
        int xMapIndexStart = System.Convert.ToInt16((15 - currentDungeon.max_x) / 2);
        int xMapIndexEnd = xMapIndexStart + currentDungeon.max_x;
        int yMapIndexStart = System.Convert.ToInt16((15 - currentDungeon.max_y) / 2);
        int yMapIndexEnd = yMapIndexStart + currentDungeon.max_y;

        for (int y = 0; y < 15; y++)
        {
            for (int x = 0; x < 15; x++)
            {
                if (y < yMapIndexStart || y >= yMapIndexEnd)
                {
                    //this is off to top or bottom of the dungeon, mark as border
                    mapGrid[x, y].SetAsBorder();
                }
                else
                {
                    if (x < xMapIndexStart || x >= xMapIndexEnd)
                    {
                        mapGrid[x, y].SetAsBorder();
                    }
                    else
                    {
                        // Grid position minus the start offset gives the room's own coordinates,
                        // so grid column 3 reads room x 0 on the current floor.
                        DungeonRoom room = currentDungeon.room[x - xMapIndexStart, y - yMapIndexStart, currentDungeon.cur_floor];
                        if (room == null)
                        {
                            mapGrid[x, y].SetAsVacant();
                        }
                        else
                        {
                            //Check if this cell is the cell we're currently in and save it off so we don't have to
                            //loop through them to figure it out later
                            if (room == currentRoom)
                            {
                                currentCell = mapGrid[x, y];
                            }

                            mapGrid[x, y].AssignRoom(room);
                            // This back-link lets other code reach a room's cell without
                            // searching, such as the boss reveal, wall bombs and SetNewRoom.
                            room.dungeonMapCell = mapGrid[x, y];
                            if (room.stairs != 0)
                            {
                                mapGrid[x, y].SetEntraceSprite();

                            }
                            else if (room.eventType == DungeonEventType.finalBoss)
                            {
                                mapGrid[x, y].SetAsBoss();
                                // A new boss id is drawn for the final boss room every time the
                                // floor is laid out.
                                room.eventData = dungeon.data.GetRandomBossId();
                            }

                            mapGrid[x, y].UpdateDisplay(currentDungeon.bossRevealed);
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Same centring and room lookup as LayOutDungeonTiles, drawn onto the big map grid. Rooms are
    /// not linked back to these cells, so room.dungeonMapCell stays on the small map.
    /// </summary>
    public void LayOutBigMapTiles()
    {
        int xMapIndexStart = System.Convert.ToInt16((15 - currentDungeon.max_x) / 2);
        int xMapIndexEnd = xMapIndexStart + currentDungeon.max_x;
        int yMapIndexStart = System.Convert.ToInt16((15 - currentDungeon.max_y) / 2);
        int yMapIndexEnd = yMapIndexStart + currentDungeon.max_y;

        for (int y = 0; y < 15; y++)
        {
            for (int x = 0; x < 15; x++)
            {
                if (y < yMapIndexStart || y >= yMapIndexEnd)
                {
                    //this is off to top or bottom of the dungeon, mark as border
                    bigMapGrid[x, y].SetAsBorder();
                }
                else
                {
                    if (x < xMapIndexStart || x >= xMapIndexEnd)
                    {
                        bigMapGrid[x, y].SetAsBorder();
                    }
                    else
                    {
                        DungeonRoom room = currentDungeon.room[x - xMapIndexStart, y - yMapIndexStart, currentDungeon.cur_floor];
                        if (room == null)
                        {
                            bigMapGrid[x, y].SetAsVacant();
                        }
                        else
                        {
                            //Check if this cell is the cell we're currently in and save it off so we don't have to
                            //loop through them to figure it out later
                            if (room == currentRoom)
                            {
                                currentCell = bigMapGrid[x, y];
                            }

                            bigMapGrid[x, y].AssignRoom(room);
                            if (room.stairs != 0)
                            {
                                bigMapGrid[x, y].SetEntraceSprite();

                            }
                            else if (room.eventType == DungeonEventType.finalBoss)
                            {
                                bigMapGrid[x, y].SetAsBoss();
                                room.eventData = dungeon.data.GetRandomBossId();
                            }

                            bigMapGrid[x, y].UpdateDisplay(currentDungeon.bossRevealed);
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing unless the current room has a door that way. Otherwise it makes the neighbour
    /// current and marks it visited, moves currentCell one grid step, and starts the one-cell
    /// scroll. The room's event fires later, when MoveMap finishes the scroll.
    /// </summary>
    public void Move(int direction)
    {
        if (currentRoom.HasDoor(direction))
        {
            //custom event doesn't persist, only one time per
            eventDesc.text = "";

            eventImage.gameObject.SetActive(false);
            // The door buttons stay off for the whole scroll and are turned back on in MoveMap's
            // arrival step; this is also what stops held keys from repeating moves.
            DisableMoveButtons();

            previousRoom = currentRoom;
            currentRoom = currentDungeon.GetRoom(direction);
            currentDungeon.cur_x = currentRoom.x;
            currentDungeon.cur_y = currentRoom.y;


            currentRoom.VisitRoom(currentDungeon, dungeon, GM);

            if(afterCombatMessageActive)
            {
                afterCombatMessageActive = false;
                ClearEventObjects("");
            }

            // Grid y grows northward, so north is y + 1 and south is y − 1. The hero animation is
            // given the direction value so that it faces the way of travel.
            switch (direction)
            {
                case DungeonMapCell.NORTH_EXT:
                    currentCell = mapGrid[currentCell.x, currentCell.y + 1];
                    heroAnimation.ChangeAction(1);
                    break;
                case DungeonMapCell.EAST_EXT:
                    currentCell = mapGrid[currentCell.x + 1, currentCell.y];
                    heroAnimation.ChangeAction(2);
                    break;
                case DungeonMapCell.SOUTH_EXT:
                    currentCell = mapGrid[currentCell.x, currentCell.y - 1];
                    heroAnimation.ChangeAction(4);
                    break;
                case DungeonMapCell.WEST_EXT:
                    currentCell = mapGrid[currentCell.x - 1, currentCell.y];
                    heroAnimation.ChangeAction(8);
                    break;
                case DungeonMapCell.NORTHEAST_EXT:
                    break;
            }

            currentCell.UpdateDisplay(currentDungeon.bossRevealed);
            // Neighbours are redrawn too, because arriving can change what adjacent cells show,
            // such as newly seen exits.
            UpdateAdjacentCells();

            StartMapMove(direction);
            UpdateCoords();
            if (bigMapOpen)
            {
                UpdateBigMapTiles();
            }
        }
    }

    /// <summary>
    /// Picks the door back to previousRoom by comparing coordinates: west, then east, then south.
    /// Any other case falls through to north. Move ignores the request if there is no door that
    /// way.
    /// </summary>
    public void RetreatToPreviousRoom()
    {
        if (previousRoom.x == (currentRoom.x - 1)) //room to west
        {
            Move(DungeonMapCell.WEST_EXT);
        }
        else if (previousRoom.x == (currentRoom.x + 1)) //room to east
        {
            Move(DungeonMapCell.EAST_EXT);
        }
        else if (previousRoom.y == (currentRoom.y - 1)) //room to south
        {
            Move(DungeonMapCell.SOUTH_EXT);
        }
        else //room to north
        {
            Move(DungeonMapCell.NORTH_EXT);
        }
    }

    /// <summary>
    /// Scrolls the map by cellWidth times the given time, opposite to the hero's direction, so that
    /// the hero appears to walk. The frame whose step would pass the remaining time is cut short to
    /// that remainder and runs the arrival logic.
    /// </summary>
    public void MoveMap(float duration)
    {
        //If the animation was supposed to go past the boundaries, just move the map back and snap it into place
        if (duration > mapMovingDurationLeft)
        {
            duration = mapMovingDurationLeft;
            heroAnimation.ChangeAction(0);
            // Arrival order: time passes for heroes and helpers, then a room event fires or the
            // stairs prompt shows. Next the encounter-reduction step count goes down by one, the
            // door buttons are restored, and completion is checked.
            TimeElapse();
            if (currentRoom.stairs == 0)
            {
                TriggerEvent();
            }
            else
            {
                ShowStairsOption();
            }
            if (currentDungeon.randomBattleChaceReduxMovesLeft > 0)
            {
                currentDungeon.randomBattleChaceReduxMovesLeft--;
                UpdateRandomReductionBox();
            }
            SetMovementButtons();
            CheckForDungeonCompletion(EventType.random);
        }

        float distMove = cellWidth * duration;

        Vector3 pos = mapContent.position;
        switch (mapMovingDirection)
        {
            case DungeonMapCell.NORTH_EXT:
                pos.y = pos.y - distMove;
                break;
            case DungeonMapCell.EAST_EXT:
                pos.x = pos.x - distMove;
                break;
            case DungeonMapCell.SOUTH_EXT:
                pos.y = pos.y + distMove;
                break;
            case DungeonMapCell.WEST_EXT:
                pos.x = pos.x + distMove;
                break;
            case DungeonMapCell.NORTHEAST_EXT:
                break;
        }
        mapContent.position = pos;


        // Because the last step is clamped to what was left, this lands exactly on zero, and
        // Update then snaps the map with CenterMapOnHero.
        mapMovingDurationLeft -= duration;
    }

    /// <summary>
    /// Carries out a ticket purchase by index. Each case spends tickets first and only applies the
    /// effect if that worked; the wall bomb also needs a wall that can be bombed. Afterward the
    /// shop is shown again so that prices and button states match the new balance.
    /// </summary>
    public void PurchaseTicketItem(int which)
    {
        switch (which)
        {
            case 0: //reveal boss
                if (SpendTickets(GetTicketCost(which)))
                {
                    currentDungeon.bossRevealed = true;
                    if (currentDungeon.bossRoom.floor == currentDungeon.cur_floor)
                    {
                        currentDungeon.bossRoom.dungeonMapCell.SetAsBoss();
                    }
                    UpdateBossCoords();
                }
                break;
            case 1: //reveal map
                if (SpendTickets(GetTicketCost(which)))
                {
                    currentDungeon.RevealMap(-1);
                    coverFade.FadingImage.color = Color.white;
                    coverFade.StartFade(GM, true, FadeMode.none, 0, 1.5f);
                }
                break;

            //changes to battles
            case 2: //reduce frequency of battles
                if (SpendTickets(GetTicketCost(which)))
                {
                    // Each purchase adds 25 reduced-chance steps to whatever is left. MoveMap uses
                    // up one per arrival, and CalculateEnemyChance halves the battle chance while
                    // any remain.
                    currentDungeon.randomBattleChaceReduxMovesLeft += 25;
                    UpdateRandomReductionBox();
                    UpdateEnemyChance();
                }
                break;
            case 3: //weaken battles
                if (SpendTickets(GetTicketCost(which)))
                {
                    currentDungeon.enemyStrengthReductions++;
                    enemyPowerText.text = DisplayConversions.Xmult(currentDungeon.CalcEnemyPower(), 2);
                }
                break;

            case 4: //investigate/loot increase
                if (SpendTickets(GetTicketCost(which)))
                {
                    currentDungeon.eventSuccessIncreases++;
                    eventSuccessText.text =  DisplayConversions.Xmult(currentDungeon.CalcEventSuccessIncrease(), 2);
                }
                break;
            case 5: //trap reduction
                if (SpendTickets(GetTicketCost(which)))
                {
                    currentDungeon.eventFailIncreases++;
                    eventFailText.text = DisplayConversions.Xmult(currentDungeon.CalcEventFailReduction(), 2);
                }
                break;

            case 6: //rest up
                if (SpendTickets(GetTicketCost(which)))
                {
                    heroAnimation.SetTentMode();
                    // A 4.5-second rest: heroes heal through the tent branch in Update, and the
                    // door buttons stay off until it ends.
                    tentTimeLeft = 4.5f;
                    DisableMoveButtons();
                    coverFade.FadingImage.color = Color.black;
                    coverFade.StartFade(GM, true, FadeMode.none, 3, 3);
                    CloseTicketBox();
                    currentDungeon.numberOfRests++;
                }
                break;
            case 7: //boom wall
                List<int> validDirection = currentRoom.CanUseBomb(currentDungeon);
                if (validDirection.Count > 0 && SpendTickets(GetTicketCost(which)))
                {
                    coverFade.FadingImage.color = Color.red;
                    coverFade.StartFade(GM, true, FadeMode.none, 0.5f, 1.5f);

                    // One bombable direction is chosen at random. The current room gains that door
                    // and the neighbour gains the opposite door, so the new passage works from
                    // both sides.
                    validDirection.Shuffle();
                    currentRoom.doors = currentRoom.doors + validDirection[0];
                    DungeonRoom newRoom = currentDungeon.GetRoom(validDirection[0]);
                    if (validDirection[0] == DungeonMapCell.NORTH_EXT)
                    {
                        newRoom.doors = newRoom.doors + DungeonMapCell.SOUTH_EXT;
                    }
                    else if (validDirection[0] == DungeonMapCell.EAST_EXT)
                    {
                        newRoom.doors = newRoom.doors + DungeonMapCell.WEST_EXT;
                    }
                    else if (validDirection[0] == DungeonMapCell.WEST_EXT)
                    {
                        newRoom.doors = newRoom.doors + DungeonMapCell.EAST_EXT;
                    }
                    else
                    {
                        newRoom.doors = newRoom.doors + DungeonMapCell.NORTH_EXT;
                    }
                    newRoom.dungeonMapCell.SetDisplaySprite();
                    currentRoom.dungeonMapCell.SetDisplaySprite();
                    currentDungeon.wallExplodes++;
                }
                break;

            case 8: //increse ticket chance
                if (SpendTickets(GetTicketCost(which)))
                {
                    currentDungeon.ticketChanceIncreases++;
                    ticketChanceText.text = DisplayConversions.Xmult(currentDungeon.CalcTicketChanceIncrease(), 2);
                }
                break;

            case 9: //telelport
                if (SpendTickets(GetTicketCost(which)))
                {
                    currentDungeon.numTeleports++;
                    // The tickets are spent even when Teleport finds no target and leaves the
                    // party where it is; only the message differs.
                    if (Teleport())
                    {
                        eventDesc.text = "You teleported to a new area in the dungeon... but that barf stain looks familiar";
                    }
                    else
                    {
                        eventDesc.text = "You somehow managed to teleport yourself a whole 4 inches away from where you were.  A wonderful use of tickets, that.";
                    }
                }

                break;
        }
        ShowTicketBox();
    }

    /// <summary>
    /// Turns each direction button on or off based on the current room's doors. It returns early
    /// while a real event is active, so that the event keeps the buttons in whatever state it set.
    /// </summary>
    public void SetMovementButtons()
    {
        if(GM.dungeonMgr.currentEvent != null && GM.dungeonMgr.currentEvent.dungeonEventType != DungeonEventType.none)
        {
            return;
        }

        if (currentRoom.HasDoor(DungeonMapCell.NORTH_EXT))
        {
            northButton.interactable = true;
        }
        else
        {
            northButton.interactable = false;
        }

        if (currentRoom.HasDoor(DungeonMapCell.EAST_EXT))
        {
            eastButton.interactable = true;
        }
        else
        {
            eastButton.interactable = false;
        }

        if (currentRoom.HasDoor(DungeonMapCell.SOUTH_EXT))
        {
            southButton.interactable = true;
        }
        else
        {
            southButton.interactable = false;
        }

        if (currentRoom.HasDoor(DungeonMapCell.WEST_EXT))
        {
            westButton.interactable = true;
        }
        else
        {
            westButton.interactable = false;
        }
    }

    /// <summary>
    /// Jumps straight to any room, possibly on another floor, without scrolling. It updates
    /// position and floor, marks the room visited, and re-centres the map. It reads the room's
    /// linked cell, so the room must already be on the laid-out small map.
    /// </summary>
    public void SetNewRoom(DungeonRoom room)
    {
        previousRoom = currentRoom;
        currentRoom = room;
        currentDungeon.cur_x = currentRoom.x;
        currentDungeon.cur_y = currentRoom.y;
        currentDungeon.cur_floor = currentRoom.floor;
        currentCell = currentRoom.dungeonMapCell;

        currentRoom.VisitRoom(currentDungeon, dungeon, GM);

        currentCell.UpdateDisplay(currentDungeon.bossRevealed);
        CenterMapOnHero();
        SetMovementButtons();
        UpdateCoords();
    }

    public void SetTicketBox(bool active)
    {
        ticketBox.gameObject.SetActive(active);
        spendTicketsButton.gameObject.SetActive(active);
    }

    /// <summary>
    /// Syncs both toggles with the run's flags without firing their change callbacks, then shows
    /// the timer box while auto-explore is on. The auto-exit toggle appears only when purchase 254
    /// is owned and auto-explore is on.
    /// </summary>
    public void SetToggleDisplay()
    {
        autoExploreToggle.SetIsOnWithoutNotify(currentDungeon.autoExplore);
        autoExitToggle.SetIsOnWithoutNotify(currentDungeon.exitWhenComplete);

        //Update automation visuals
        if (currentDungeon.autoExplore)
        {
            automationTimerBox.gameObject.SetActive(true);

            if (GM.player.GetPurchase(254).purchased > 0)
            { 
                autoExitToggle.gameObject.SetActive(true);
            }
        }
        else
        {
            automationTimerBox.gameObject.SetActive(false);
            autoExitToggle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the chosen option's post-battle text and any resource or item reward in the two slots.
    /// The flag makes the next Move clear them.
    /// </summary>
    internal void ShowAfterCombatMessage()
    {
        afterCombatMessageActive = true;
        eventDesc.text = GM.dungeonEventMgr.selectedChoice.afterCombatMessageContent;

        if (currentEvent.resAward != null)
        {
            eventItemSlot1.gameObject.SetActive(true);
            eventItemSlot1.AddResource(currentEvent.resAward);
            eventSlot1Label.text = "You Gain";
        }
        else
        {
            eventItemSlot1.gameObject.SetActive(false);
        }

        if (currentEvent.itemAward != null)
        {
            eventItemSlot2.gameObject.SetActive(true);
            eventItemSlot2.AddItem(currentEvent.itemAward);
            eventSlot2Label.text = "You Gain";
        }
        else
        {
            eventItemSlot2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Displays the map window
    /// </summary>
    public void ShowBigMapWindow()
    {
        bigMapOpen = true;
        CustomFunctions.ShowObject(bigMapPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        LayOutBigMapTiles();
    }

    /// <summary>
    /// Shows the message and displays the stairs option for when we're in a room with stairs
    /// </summary>
    /// 
    public void ShowStairsOption()
    {
        confirmButton.gameObject.SetActive(true);
        if (currentRoom.stairs == -1)
        {
            if (currentRoom.floor == 0)
            {
                confirmButton.GetComponentInChildren<TextMeshProUGUI>().text = "Exit Dungeon";
                eventDesc.text = "Hey look, the stairs you used to enter this place.  Take them to escape this place, but note that it will totally reset and you'll have to start over.";
            }
            else
            {
                confirmButton.GetComponentInChildren<TextMeshProUGUI>().text = "Take Stairs";
                eventDesc.text = "These are the stairs you used to get to this floor, take them to go back to the previous floor, durrrrrr.";
            }
        }
        else
        {
            confirmButton.GetComponentInChildren<TextMeshProUGUI>().text = "Take Stairs";
            eventDesc.text = "These stairs will take you deeper into this lovely place.";
        }
    }
    /// <summary>
    /// Shows the ticket box
    /// </summary>
    /// 
    public void ShowTicketBox()
    {
        Hint tickethir = GM.player.GetHint(95);
        if (tickethir.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.right, -204, -17, "These options can help you complete a dungeon, but are only valid for the current run.  Use your tickets wisely.", "Look\nHere");
            tickethir.CompleteHint();
        }
        int availTickets = Convert.ToInt32(currentDungeon.ticketsEarned - currentDungeon.ticketsSpent);

        CustomFunctions.ShowObject(spendTicektBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        ticketBoxOpen = true;
        DisableMoveButtons();

        revealFloorButton.GetComponentInChildren<TextMeshProUGUI>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(0));
        // Revealing the boss can be bought once per run; after that it shows "Sold Out" and stays
        // disabled whatever the balance.
        if (currentDungeon.bossRevealed)
        {
            revealBossButton.interactable = false;
            revealBossButton.GetComponentInChildren<TMP_Text>().text = "Sold Out";
        }
        else if (availTickets < GetTicketCost(0))
        {
            revealBossButton.interactable = false;
        }
        else
        {
            revealBossButton.interactable = true;
        }

        revealFloorButton.GetComponentInChildren<TMP_Text>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(1));
        if (availTickets < GetTicketCost(1))
        {
            revealFloorButton.interactable = false;
        }
        else
        {
            revealFloorButton.interactable = true;
        }

        randomEncountersButton.GetComponentInChildren<TextMeshProUGUI>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(2));
        if (availTickets < GetTicketCost(2))
        {
            randomEncountersButton.interactable = false;
        }
        else
        {
            randomEncountersButton.interactable = true;
        }


        enemyPowerButton.GetComponentInChildren<TMP_Text>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(3));
        if (availTickets < GetTicketCost(3))
        {
            enemyPowerButton.interactable = false;
        }
        else
        {
            enemyPowerButton.interactable = true;
        }
        enemyPowerText.text = "Current:\n" + DisplayConversions.Xmult(currentDungeon.CalcEnemyPower(), 2);


        eventSuccessButton.GetComponentInChildren<TMP_Text>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(4));
        if (availTickets < GetTicketCost(4))
        {
            eventSuccessButton.interactable = false;
        }
        else
        {
            eventSuccessButton.interactable = true;
        }
        eventSuccessText.text = "Current:\n" + DisplayConversions.Xmult(currentDungeon.CalcEventSuccessIncrease(), 2);


        eventFailButton.GetComponentInChildren<TMP_Text>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(5));
        if (availTickets < GetTicketCost(5))
        {
            eventFailButton.interactable = false;
        }
        else
        {
            eventFailButton.interactable = true;
        }
        eventFailText.text = "Current:\n" + DisplayConversions.Xmult(currentDungeon.CalcEventFailReduction(), 2);


        restButton.GetComponentInChildren<TMP_Text>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(6));
        if (availTickets < GetTicketCost(6))
        {
            restButton.interactable = false;
        }
        else
        {
            restButton.interactable = true;
        }


        explodeWallButton.GetComponentInChildren<TMP_Text>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(7));
        // The bomb also needs at least one wall that can be bombed from this room, so it stays
        // disabled in rooms with no such wall even with enough tickets.
        if (availTickets < GetTicketCost(7) || currentRoom.CanUseBomb(currentDungeon).Count == 0)
        {
            explodeWallButton.interactable = false;
        }
        else
        {
            explodeWallButton.interactable = true;
        }

        ticketChanceButton.GetComponentInChildren<TMP_Text>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(8));
        if (availTickets < GetTicketCost(8))
        {
            ticketChanceButton.interactable = false;
        }
        else
        {
            ticketChanceButton.interactable = true;
        }
        ticketChanceText.text = "Current:\n" + DisplayConversions.Xmult(currentDungeon.CalcTicketChanceIncrease(), 2);

        teleportButton.GetComponentInChildren<TMP_Text>().text = DisplayConversions.ConvertNumberForDisplay(GetTicketCost(9));
        if (availTickets < GetTicketCost(9))
        {
            teleportButton.interactable = false;
        }
        else
        {
            teleportButton.interactable = true;
        }
    }

    /// <summary>
    /// Returns whether the purchase may go ahead. A zero cost only refreshes the balance text. A
    /// cost above the balance changes nothing and returns false. Example: with 20 earned and 5
    /// spent, a cost of 16 fails and a cost of 15 succeeds, leaving 0.
    /// </summary>
    public bool SpendTickets(int amount)
    {
        if (amount == 0)
        {
            ticketsText.text = DisplayConversions.ConvertNumberForDisplay(currentDungeon.ticketsEarned - currentDungeon.ticketsSpent);
            return true;
        }

        if (amount > (currentDungeon.ticketsEarned - currentDungeon.ticketsSpent))
        {
            return false;
        }
        else
        {
            currentDungeon.ticketsSpent += amount;
            GM.player.metrics.UpdateMetric(MetricType.ticketsSpent, amount);
            ticketsText.text = DisplayConversions.ConvertNumberForDisplay(currentDungeon.ticketsEarned - currentDungeon.ticketsSpent);
            return true;
        }
    }

    /// <summary>
    /// Instructs the system to scroll the map in the direction specified, for 1 second (marks the timer and info to scroll the dungeon)
    /// </summary>
    /// <param name="direction">From the dungeonMapCell.NORTH_EXT and similar constants</param>
    public void StartMapMove(int direction)
    {
        mapMovingDirection = direction;
        mapMovingDurationLeft = 1;
        confirmButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves through the current room's passage to its destination room. If no room exists there,
    /// the call does nothing.
    /// </summary>
    public void TakeShortcut()
    {
        DungeonRoom room = currentDungeon.GetRoom(currentRoom.passageDest.x
            , currentRoom.passageDest.y
            , currentRoom.passageDest.floor);

        if (room == null)
        {
            return;
        }

        SetNewRoom(room);

        coverFade.StartFade(GM, true, FadeMode.none, 0.25f, 3f);
    }

    /// <summary>
    /// Moves the party to a random stairless cell that does not count as IsARoom, and clears that
    /// cell's event. It gives up after 25 tries and stays put, returning false.
    /// </summary>
    public bool Teleport()
    {
        int f = currentDungeon.cur_floor;
        //switch floors 25% of the time
        bool leaveFloor = true;
        // If the random draw is below 0.25, leaveFloor becomes false, and that is the case where
        // the floor can change.
        if (CustomFunctions.GetRandomNumber(0, 1) < 0.25f)
        {
            leaveFloor = false;
        }


        // Goes up a floor when the draw is below 0.4 and a higher floor exists; otherwise it goes
        // down if possible. On the first floor with a failed draw, it stays on the same floor. A
        // single-floor dungeon never changes floor.
        if (!leaveFloor && currentDungeon.floors > 1)
        {
            if (currentDungeon.cur_floor < currentDungeon.floors - 1 && CustomFunctions.GetRandomNumber(0, 1) < 0.4)
            {
                f = f + 1;
            }
            else
            {
                if (currentDungeon.cur_floor > 0)
                {
                    f = f - 1;
                }
            }
        }

        DungeonRoom target = null;

        int tries = 0;
        while (target == null)
        {
            tries++;
            if (tries > 25)
            {
                target = currentRoom;
                break;
            }

            DungeonRoom candidate = currentDungeon.GetRandomRoom(f);

            if (candidate != null && candidate.stairs == 0 && !(candidate.IsARoom()) && candidate.dungeonMapCell != null)
            {
                target = candidate;
            }
        }

        target.eventType = DungeonEventType.none;
        coverFade.StartFade(GM, true, FadeMode.none, 0.25f, 3f);
        if (target == currentRoom)
        {
            return false;
        }

        SetNewRoom(target);

        // The grid is laid out again only on the branch where the floor may have changed, so the
        // small map shows the target's floor.
        if (!leaveFloor)
        {
            LayOutDungeonTiles();
        }

        return true;
    }

    /// <summary>
    /// Calls the normal random teleport and then grants 10 tickets.
    /// </summary>
    public void TeleportToBoss()
    {
        Teleport();
        GainTickets(10);
    }

    /// <summary>
    /// The fixed time cost of one step. Every hero gets 2 units of regen, cooldowns, status and
    /// buff ticks, stance time and resurrection countdown. Animal, banner and medic-tent helpers
    /// tick their timers by 2, and so do inventory cooldowns.
    /// </summary>
    public void TimeElapse()
    {
        //check for stuff needing a time passage update
        foreach (Hero hero in GM.player.heroes)
        {
            hero.HpRegenTick(2, GM);
            hero.CooldownAllSkills(2);
            hero.UseItemCooldown(2);
            hero.StatusEffectTick(2);
            hero.BuffDurationDecrement(2, GM);
            hero.GetStance(hero.currentBattleStance).AddDuration(2); //one way of balancing is "3 battles to stance swap" before you spam
            hero.rezTimer = hero.rezTimer - 2;//time passes so they resurrect
        }

        foreach (Character c in GM.player.combatHelpers)
        {
            switch (c.type)
            {
                case CombatantType.Animal:
                    c.ConvertToAnimal().TimerTick(2f);
                    break;
                case CombatantType.Banner:
                    c.ConvertToBanner().DecrementTimer(2f);
                    break;
                case CombatantType.MedicTent:
                    c.ConvertToMedicalTent().DecrementTimer(2f);
                    break;
            }
        }

        GM.inventoryMgr.CooldownItems(2f);//item cooldown accumulate

        GM.exploreUI.UpdateMiniHeroes();
    }

    /// <summary>
    /// Passing 1 flips auto-explore; any other value flips auto-exit. Turning auto-explore off also
    /// turns auto-exit off, and turning it on restarts the 2.5-second countdown.
    /// </summary>
    public void ToggleAutomation(int which)
    {
        if (which == 1)
        {
            currentDungeon.autoExplore = !currentDungeon.autoExplore;
        }
        else
        {
            currentDungeon.exitWhenComplete = !currentDungeon.exitWhenComplete;
        }

        if (!currentDungeon.autoExplore)
        {
            currentDungeon.exitWhenComplete = false;
        }
        else
        {
            automationTimeLeft = 2.5f;
        }

        SetToggleDisplay();
    }

    /// <summary>
    /// Runs on arrival in a room without stairs. A pending room event starts at once. Otherwise the
    /// room may start a random battle with the per-step chance times 0.99 for each visit. Example:
    /// 0.26 with 3 visits gives about 0.252. Returns true when an event or battle started.
    /// </summary>
    public bool TriggerEvent()
    {
        if(currentRoom.eventType == DungeonEventType.none || currentRoom.eventTriggered > 0)
        {
            UpdateEnemyChance();
            double chancePlusVisitPenalty = enemyChance * Math.Pow(0.99, currentRoom.visited);//each time you go back to a room it gets a little less chance to battle until you hopefully stop going back

            if (CustomFunctions.GetRandomNumber(0,1) < chancePlusVisitPenalty)
            {
                GM.dungeonEventMgr.StartDungeonEvent(DungeonEventType.normalEnemies);
                return true;
            }
            else
            {
                eventDesc.text = RandGen.GetRandomDungeonDescription(currentRoom);
                GM.dungeonMgr.eventImage.gameObject.SetActive(false);
            }
        }
        else
        {
            GM.dungeonEventMgr.StartDungeonEvent(currentRoom.eventType);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Redraws the four cells next to the hero's cell, skipping any that would fall outside the
    /// 0–14 grid range.
    /// </summary>
    public void UpdateAdjacentCells()
    {
        //update north cell
        if (currentCell.y < 14)
        {
            mapGrid[currentCell.x, currentCell.y + 1].UpdateDisplay(currentDungeon.bossRevealed);
        }
        if (currentCell.x < 14)
        {
            mapGrid[currentCell.x + 1, currentCell.y].UpdateDisplay(currentDungeon.bossRevealed);
        }
        if (currentCell.y > 0)
        {
            mapGrid[currentCell.x, currentCell.y - 1].UpdateDisplay(currentDungeon.bossRevealed);
        }
        if (currentCell.x > 0)
        {
            mapGrid[currentCell.x - 1, currentCell.y].UpdateDisplay(currentDungeon.bossRevealed);
        }
    }

    /// <summary>
    /// Redraws every big map cell and puts a white star on the cell holding the current room. Move
    /// calls this after each step while the big map is open.
    /// </summary>
    public void UpdateBigMapTiles()
    {

        //for loop updating tiles on map grid

        DungeonMapCell[,] array = bigMapGrid;
        int rows = array.GetUpperBound(0);
        int columns = array.GetUpperBound(1);
        for (int i = array.GetLowerBound(0); i <= rows; i++)
        {
            for (int j = array.GetLowerBound(1); j <= columns; j++)
            {
                DungeonMapCell cell = array[i, j];
                cell.UpdateDisplay(currentDungeon.bossRevealed);

                //if this is the room I'm in, put a star on it!
                if (cell.room == currentRoom)
                {
                    cell.overlayImage.color = Color.white;
                    cell.overlayImage.sprite = Resources.Load<Sprite>("Icons/UI/Star");
                }
            }
        }
    }

    /// <summary>
    /// Reveals the location of the dungeon boss
    /// </summary>
    public void UpdateBossCoords()
    {
        if (currentDungeon.bossRevealed)
        {
            bossLocationBox.gameObject.SetActive(true);
            bigMapBossLocationBox.gameObject.SetActive(true);
            bossLocationText.text = "[ " + currentDungeon.bossRoom.x + " , " + currentDungeon.bossRoom.y + " ] Floor " + (currentDungeon.bossRoom.floor + 1);
        }
        else
        {
            bossLocationBox.gameObject.SetActive(false);
            bigMapBossLocationBox.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the current room's x, y and floor to both the small and big map labels, with the
    /// floor counting from 1.
    /// </summary>
    public void UpdateCoords()
    {
        coordsText.text = "[ " + currentRoom.x + " , " + currentRoom.y + " ] Floor " + (currentRoom.floor + 1);
        bigMapCoordsText.text = "[ " + currentRoom.x + " , " + currentRoom.y + " ] Floor " + (currentRoom.floor + 1);
    }

    /// <summary>
    /// Adds the elapsed time to both duration metrics, then refreshes each goal line on both
    /// panels. Every goal turns green once met. Collection applies only to dungeons; other map
    /// types hide it and return early. Exits at once if no run is active.
    /// </summary>
    public void UpdateDungeonMetricInfo(float duration)
    {
        if (currentDungeon == null)
        {
            return;
        }

        dungeonDuration.UpdateAmount(duration);
        dungeonAllTimeDuration.UpdateAmount(duration);

        string durationRuntime = DisplayConversions.FormatTime_D_H_M_S((float)dungeonDuration.value, 2);
        durationText.text = "Duration: " + durationRuntime;
        GM.adventureMgr.mapDurationText.text = durationRuntime;

        //Players must satisfy all these to get the rewards
        //1 - Kill the boss - need a way show when you have killed the boss "Killed" or "Not Killed"
        //2 - Collect X chests and kill X enemeis - need a way to see if we're > required enemy killed and don't show (?) if you don't need too
        //3 - Explore X % of the map - need a way to see the percentage explored and don't show if not required

        float exploreCompleteRatio = (float)currentDungeon.cells_visited / (float)currentDungeon.total_cells;

        // The displayed share is capped at 100%. The completion check in CheckForDungeonCompletion
        // uses the uncapped ratio.
        if (exploreCompleteRatio > 1) //this hsowing greater than 100% sometimes and need to figure out weird mid run generate issue
        {
            exploreCompleteRatio = 1;
        }
        // Cells needed, rounded up. Example: 137 total cells at 0.5 required gives 69.
        int requiredCells = Convert.ToInt32(Mathf.Ceil(currentDungeon.total_cells * dungeon.data.explorePrecentRequired));

        if (dungeon.data.explorePrecentRequired > 0)
        {
            exploredText.text = currentDungeon.cells_visited + " / " + requiredCells + " Tiles Explored | " + DisplayConversions.Percentage(exploreCompleteRatio, 0);
            bigMapExploredText.text = currentDungeon.cells_visited + " / " + requiredCells + " Tiles Explored | " + DisplayConversions.Percentage(exploreCompleteRatio, 0);
        }
        else
        {
            exploredText.text = currentDungeon.cells_visited + " / " + currentDungeon.total_cells + " Tiles Explored";
            bigMapExploredText.text = currentDungeon.cells_visited + " / " + currentDungeon.total_cells + " Tiles Explored";
        }

        if (exploreCompleteRatio >= dungeon.data.explorePrecentRequired)
        {
            exploredText.color = Color.green;
            exploredCheckImage.sprite = complete;

            bigMapExploredText.color = Color.green;
            bigMapExploredCheckImage.sprite = complete;
        }
        else
        {
            exploredText.color = Color.red;
            exploredCheckImage.sprite = incomplete;

            bigMapExploredText.color = Color.red;
            bigMapExploredCheckImage.sprite = incomplete;
        }

        float killPercent = 0;

        // With a kill requirement of zero, the share stays 0 and no percentage is shown, but the
        // goal still counts as met because any kill count is at least zero.
        if (dungeon.data.killsRequired > 0)
        {
            killPercent = (float)enemiesKilled / (float)dungeon.data.killsRequired;
        }

        if (killPercent > 1)
        {
            killPercent = 1;
        }

        killsCheckImage.gameObject.SetActive(true); //no 0 require = 100% default
        killsText.text = enemiesKilled.ToString("n0") + " Enemeis Killed ";
        bigMapKillsText.text = enemiesKilled.ToString("n0") + " Enemeis Killed ";

        if (dungeon.data.killsRequired > 0)
        {
            killsText.text = killsText.text + " | " + DisplayConversions.Percentage(killPercent, 0);
            bigMapKillsText.text = bigMapKillsText.text + " | " + DisplayConversions.Percentage(killPercent, 0);
        }

        if (enemiesKilled >= dungeon.data.killsRequired)
        {
            killsText.color = Color.green;
            killsCheckImage.sprite = complete;

            bigMapKillsText.color = Color.green;
            bigMapKillsCheckImage.sprite = complete;
        }
        else
        {
            killsText.color = Color.red;
            killsCheckImage.sprite = incomplete;

            bigMapKillsText.color = Color.red;
            bigMapKillsCheckImage.sprite = incomplete;
        }

        if (dungeon.bossDead)
        {
            bossDeadText.color = Color.green;
            bossDeadText.text = "Boss Defeated";
            bossCheckImage.sprite = complete;

            bigMapBossDeadText.color = Color.green;
            bigMapBossDeadText.text = "Boss Defeated";
            bigMapBossCheckImage.sprite = complete;
        }
        else
        {
            bossDeadText.color = Color.red;
            bossCheckImage.sprite = incomplete;

            bigMapBossDeadText.color = Color.red;
            bigMapBossCheckImage.sprite = incomplete;
            // While the boss lives, each tick has a 5% chance to swap in a new taunt, which works
            // out to roughly one new taunt every 20 seconds.
            if (CustomFunctions.GetRandomNumber(0, 1) < .05)
            {
                bossDeadText.text = RandGen.GetBossTaunt();
                bigMapBossDeadText.text = RandGen.GetBossTaunt();
            }
        }

        if (dungeon.mapType != MapType.dungeon)
        {
            collectText.text = "";
            collectCheckImage.gameObject.SetActive(false);

            bigMapCollectText.text = "";
            bigMapCollectCheckImage.gameObject.SetActive(false);
            return;
        }

        collectCheckImage.gameObject.SetActive(true);
        bigMapCollectCheckImage.gameObject.SetActive(true);

        if (dungeon.data.collectionRequired > 0)
        {
            // The collection goal is measured by tickets earned, not the balance, so spending
            // tickets does not undo progress. The ratio is capped at 1 for display.
            float collectionRatio = (float)currentDungeon.ticketsEarned / (float)dungeon.data.collectionRequired;

            if (collectionRatio > 1)
            {
                collectionRatio = 1;
            }

            collectText.text = DisplayConversions.ConvertNumberForDisplay(currentDungeon.ticketsEarned) + " Tickets Collected | " + DisplayConversions.Percentage(collectionRatio, 0);
            bigMapCollectText.text = DisplayConversions.ConvertNumberForDisplay(currentDungeon.ticketsEarned) + " Tickets Collected | " + DisplayConversions.Percentage(collectionRatio, 0);
        }
        else
        {
            collectText.text = DisplayConversions.ConvertNumberForDisplay(currentDungeon.ticketsEarned) + " Tickets Collected";
            bigMapCollectText.text = DisplayConversions.ConvertNumberForDisplay(currentDungeon.ticketsEarned) + " Tickets Collected";
        }

        if (currentDungeon.ticketsEarned >= dungeon.data.collectionRequired)
        {
            collectText.color = Color.green;
            collectCheckImage.sprite = complete;

            bigMapCollectText.color = Color.green;
            bigMapCollectCheckImage.sprite = complete;
        }
        else
        {
            collectText.color = Color.red;
            collectCheckImage.sprite = incomplete;

            bigMapCollectText.color = Color.red;
            bigMapCollectCheckImage.sprite = incomplete;
        }
    }

    /// <summary>
    /// Recalculates and caches the random-battle chance that TriggerEvent uses, and shows it as a
    /// whole percentage on both maps.
    /// </summary>
    public void UpdateEnemyChance()
    {
        enemyChance = CalculateEnemyChance();
        randomChanceText.text = DisplayConversions.Percentage(enemyChance, 0);
        bigMapRandomChanceText.text = DisplayConversions.Percentage(CalculateEnemyChance(), 0);
    }

    /// <summary>
    /// Shows success, middle and failure counts plus the total. The middle number is what remains
    /// after successes and failures. Example: 10 events with 6 successes and 1 failure show 6, 3,
    /// 1, 10 and 60%, 30%, 10%. Percentages are blank before the first event.
    /// </summary>
    public void UpdateEventMetrics()
    {
        int failures = currentDungeon.totalEvents - currentDungeon.eventSuccesses - currentDungeon.eventFailures;
        eventMetricsFlatText.text = currentDungeon.eventSuccesses + "\n" + failures + "\n" + currentDungeon.eventFailures + "\n" + currentDungeon.totalEvents;
        if (currentDungeon.totalEvents <= 0)
        {
            eventMetricsPercentText.text = "";
        }
        else
        {
            eventMetricsPercentText.text = DisplayConversions.Percentage((float)currentDungeon.eventSuccesses / (float)currentDungeon.totalEvents, 0) + "\n" + DisplayConversions.Percentage((float)failures / (float)currentDungeon.totalEvents, 0) + "\n" + DisplayConversions.Percentage((float)currentDungeon.eventFailures / (float)currentDungeon.totalEvents, 0);
        }
    }

    /// <summary>
    /// Shows the steps left on the reduced-encounter perk on both maps, or blanks both labels when
    /// none are left.
    /// </summary>
    public void UpdateRandomReductionBox()
    {
        if (currentDungeon.randomBattleChaceReduxMovesLeft > 0)
        {
            randomEncounterText.text = "Fewer Enemy Encounters For " + currentDungeon.randomBattleChaceReduxMovesLeft + " Steps";
            bigMaprandomEncounterText.text = "Fewer Enemy Encounters For " + currentDungeon.randomBattleChaceReduxMovesLeft + " Steps";
        }
        else
        {
            randomEncounterText.text = "";
            bigMaprandomEncounterText.text = "";
        }
    }
    #endregion
    /// <summary>
    /// Puts the scroll view at its centre on both axes. CenterMapOnHero starts from this point
    /// before adding its per-cell offset.
    /// </summary>
    public void CenterMapNormalized()
    {
        mapScrollView.horizontalNormalizedPosition = .5f;
        mapScrollView.verticalNormalizedPosition = .5f;
    }

}
