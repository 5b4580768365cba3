/*
 * Runs a chain of tutorial hint boxes. SetupNextHint gives each box a GameManager and a follow-up
 * hint ID. When ClickOK runs, it looks that ID up in a large switch. For a matching case it hands
 * GM.GenerateHintBox an arrow direction, two numbers, the hint text, an arrow label and yet
 * another ID, and then destroys its own GameObject. PositionBox, SetArrows and SetText adjust the
 * panel's local position, one arrow and its label, and the body text. GM and nextHintID have to be
 * set before ClickOK, because the switch reads both. ID 0 matches no case, so a box holding 0 just
 * closes and the chain stops.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// One hint panel. The serialized fields tie it to its panel Transform, its arrow objects and their
/// labels, its text field, the manager it calls back into, and the ID it will request next. The
/// fields are public as well as serialized, so both the Inspector and other scripts can assign
/// them.
/// </summary>
public class HintBox : MonoBehaviour
{
    /// <summary>
    /// This is the Transform that PositionBox moves. Only its local x and y are replaced; its z and
    /// its rotation stay as they were.
    /// </summary>
    [SerializeField] public Transform hintBox;
    /// <summary>
    /// SetArrows indexes this array by the integer value of ArrowDirection. The element order
    /// therefore has to follow the enum order, and the array has to be long enough for every
    /// direction passed in, or indexing throws IndexOutOfRangeException.
    /// </summary>
    [SerializeField] public Transform[] arrows;
    /// <summary>
    /// This array runs in parallel with arrows. SetArrows uses one index for both arrays, so entry
    /// i here must be the label belonging to arrow i.
    /// </summary>
    [SerializeField] public TextMeshProUGUI[] arrowLabels;
    /// <summary>
    /// The main body text of the hint. SetText replaces it whole.
    /// </summary>
    [SerializeField] public TextMeshProUGUI hintText;
    /// <summary>
    /// ClickOK asks this manager for the follow-up box, and SetupNextHint assigns it. If it is null
    /// when a case matches, the call throws before Destroy is reached, so this box stays on screen.
    /// </summary>
    [SerializeField] public GameManager GM;
    /// <summary>
    /// Chooses which case ClickOK runs. 0, and any other value with no case, falls through to
    /// default, so nothing new is requested.
    /// </summary>
    [SerializeField] public int nextHintID;

    /// <summary>
    /// Closes this hint. It looks up nextHintID, makes at most one GenerateHintBox call, and then
    /// destroys the box's GameObject. The request for the next box is made while this one still
    /// exists. Unity's Destroy takes effect at the end of the frame, not at once.
    /// </summary>
    public void ClickOK()
    {
        // Cases are grouped by feature, not sorted by number, and several chains jump between
        // numbers. Read a sequence by following each case's last argument, not numeric order.
        // Every case has the same shape: arrow direction, two numbers, body text, arrow label,
        // then the ID handed on.
        switch (nextHintID)
        {
            //CORE

            case 10:  //adventure feature - hints about wiki area
                // Heads the adventure chain. Following the last arguments, 10 gives 13, 13 gives
                // 14, 14 gives 11, 11 gives 12, 12 gives 15, and 15 gives 0. The six texts
                // therefore appear in the order 10, 13, 14, 11, 12, 15, even though the numbers
                // are out of order.
                GM.GenerateHintBox(ArrowDirection.right, 148, 224, "Perhaps most importantly, this box shows you the average enemy damage, block, and stats for this map.  Use this as a survival guide.", "Look\nHere!", 13);
                break;
            case 11:  //adventure feature - hints about stats area
                // Reached from 14. It passes 12, which places the map size text between the loot
                // button text and the rewards text.
                GM.GenerateHintBox(ArrowDirection.right, 0, -75, "Basic info like map zones and size can be seen here - larger maps will take more time to explore", "Look\nHere!", 12);
                break;
            case 12:  //adventure feature - hints about completion area
                // Reached from 11. It passes 15, the last step of this chain, and uses a down
                // arrow at (517, -64); case 15 points down from the same x at -161.
                GM.GenerateHintBox(ArrowDirection.down, 517, -64, "Rewards for competing a map are shown here.  The lock icon means something will be unlocked if you complete the map.", "Look\nHere!", 15);
                break;
            case 13:  //adventure feature - hints about time & location area
                // Reached from 13. It passes 14, and shares y = 149 with case 14, which only moves
                // x from 116 to 263.
                GM.GenerateHintBox(ArrowDirection.right, 116, 149, "More in depth map stats can be found here, like how long you've spent on the map, what you've gained, and what enemies are there.", "Look\nHere!", 14);
                break;
            case 14:  //adventure feature - hints about loot button
                // Reached from 14. It passes 11, which sends the chain back to the lower number
                // before it moves on to 12.
                GM.GenerateHintBox(ArrowDirection.right, 263, 149, "This button will show you all the different stuff you've acquired from the map and how many things you have yet to get.", "Look\nHere!", 11);
                break;
            case 15:  //adventure feature - hints about start button
                // Final adventure step. The next ID is 0, so clicking this box ends the chain. The
                // label changes from a Look prompt to a Click prompt, in line with text that asks
                // for a click.
                GM.GenerateHintBox(ArrowDirection.down, 517, -161, "When you're ready, click here to start exploring this overworld.", "Click\nHere!", 0);
                break;

           case 20:  //fortress feature - hints about feature icon - next is XP bar
                // Reached from 19. upLeft with a negative x near -430 and a y near 170 comes back
                // in cases 51, 100, 160, 182 and 772, whose texts all refer to a feature icon.
                GM.GenerateHintBox(ArrowDirection.upLeft, -432, 171, "Click this icon to see a summary of Fortress stuff and buy upgrades - you can do this with all future features as well", "Look\nHere", 21);
                break;
            case 19:  //fortress feature - hints about building room - next is feature bonuses
                // Heads the first fortress chain, even though it appears after case 20. 19 leads
                // to 20, 20 to 21, 21 to 22, 22 to 23, and 23 passes 0, which ends the chain after
                // five boxes.
                GM.GenerateHintBox(ArrowDirection.up, 254, 132, "Here is your available building space - you need space to build stuff.  If you're running out, you need to clear some tunnels using that button to the right.", "Look\nHere", 20);
                break;
            case 21:  //fortress feature - hints about fortress level - next is fortress name
                // Reached from 20. It passes 22. The label string here has no exclamation mark,
                // unlike the adventure group, so labels are written out per case rather than
                // shared.
                GM.GenerateHintBox(ArrowDirection.up, -109, 121, "This is the fortress XP bar.  Gains levels by building and producing stuff.  Levels earn upgrade points.", "Look\nHere", 22);
                break;
            case 22:  //fortress feature - hints about randomize name - next is building tab
                GM.GenerateHintBox(ArrowDirection.up, -539, 133, "This is the fortress name, click it to change it to some other random name", "Look\nHere", 23);
                break;
            case 23:  //fortress feature - hints about building tab
                // Ends the 19–23 chain with next ID 0 and an empty label while still giving a real
                // direction. Given such a pair, SetArrows switches the up arrow on and sets its
                // label text to an empty string.
                GM.GenerateHintBox(ArrowDirection.up, 230, 56, "Now click this button to switch to utility buildings where you can find the Tavern", "", 0);
                break;
            case 24:  //fortress feature - hints about building boxes - next is required resources
                // Heads a second fortress chain: 24, 25, 26, 27, then 0. No case in this switch
                // passes 24, so the entry ID for this chain does not come from another hint here.
                GM.GenerateHintBox(ArrowDirection.down, 243, 272, "These boxes show the resources (and sometimes items) required to build this", "Look\nHere", 25);
                break;
            case 25:  //fortress feature - hints about building size - next is build time
                GM.GenerateHintBox(ArrowDirection.down, 358, 0, "This shows how much space the building requires", "Look\nHere", 26);
                break;
            case 26:  //fortress feature - hints about build time - next is construct button
                // Reached from 25. A small pair (50, -10) with a down arrow, then on to 27.
                GM.GenerateHintBox(ArrowDirection.down, 50, -10, "This shows how much time it will take to build", "Look\nHere", 27);
                break;
            case 27:  //fortress feature - hints about construct button
                // Ends the 24–27 chain with a downRight arrow, an empty label and next ID 0, the
                // same empty-label ending used in case 23.
                GM.GenerateHintBox(ArrowDirection.downRight, 215, -37, "Now click the constuct button to... uh... start construction on that building", "", 0);
                break;

            case 31:  //dungeon feature - hints about dungeon button
                // A stand-alone dungeon step. No case passes 31, and it passes 0 with an empty
                // label, so this is a single box.
                GM.GenerateHintBox(ArrowDirection.down, 346, 149, "You found the dungeon while adventuring in the overworld - click here to select it", "", 0);
                break;
            case 30:  //dungeon feature - hints about dungeon requirements - next is enter dungeon
                // Dungeon selection chain: 30 leads to 32, and 32 passes 0. Case 31 appears
                // between them but is not part of this chain.
                GM.GenerateHintBox(ArrowDirection.right, 11, -108, "This shows the size of the dungeon and what you need to do to clear it - pay attention!", "Look\nHere", 32);
                break;
            case 32:  //dungeon feature - hints about enter button
                // Reached only from 30. It ends with 0 and an empty label, pointing down at (524,
                // -164).
                GM.GenerateHintBox(ArrowDirection.down, 524, -164, "Click here to delve into the dungeon when you're ready - you should be able to solo this one", "", 0);
                break;

            case 33:  //dungeon feature - hints about requirement box - next is ticket box
                // Heads the in-dungeon chain 33, 34, 35, 37, then 0. ID 36 is skipped in this run
                // and stands alone below, so the numbers again do not give the order.
                GM.GenerateHintBox(ArrowDirection.down, -576, -165, "Track your progress on completion goals here - must have all green checks to complete the dungeon", "Look\nHere", 34);
                break;
            case 34:  //dungeon feature - hints about ticket box - next is flee button
                // Reached from 33. It passes 35, and all four steps of this chain use
                // ArrowDirection.down, with only the pair changing.
                GM.GenerateHintBox(ArrowDirection.down, 251, -121, "You will find dungeon tickets in various ways and then you can spend them on ways to make your dungeon run easier", "Look\nHere", 35);
                break;
            case 35:  //dungeon feature - hints about flee button - next is location
                // Reached from 34. It passes 37, not 36, which jumps over the event-box hint.
                GM.GenerateHintBox(ArrowDirection.down, -141, -176, "If you must flee, use this button.  The dungeon will reset to a new random configuration and you will have to start over!", "Look\nHere", 37);
                break;
            case 37:  //dungeon feature - hints about location - next is none
                // Last step of the 33–37 chain. 0 here ends the sequence.
                GM.GenerateHintBox(ArrowDirection.down, -202, -39, "Finally, note that your current location is shown here", "Look\nHere", 0);
                break;

            case 36:  //dungeon feature - hints about event boxes - next is none
                // A single box: no case passes 36, and it passes 0. It is the only dungeon hint
                // here that points right and has a negative x.
                GM.GenerateHintBox(ArrowDirection.right, -344, -159, "For each event, you have choices - success is based on the stat shown and number is how the value of that stat afffects the success chance", "Look\nHere", 0);
                break;

            case 40:  //loot feature - initial hint - next is other materials button
                // Loot chain in straight numeric order: 40, 41, 42, 43, 44, then 0. That makes
                // five boxes, the first three all pointing up with y between 129 and 133.
                GM.GenerateHintBox(ArrowDirection.up, 251, 129, "You can see other types of items by using these buttons", "Look\nHere", 41);
                break;
            case 41:  //loot feature - materials button hints - next is special items button
                // Reached from 40. 41 and 42 share y = 133 and differ only in x (163 and 323).
                GM.GenerateHintBox(ArrowDirection.up, 163, 133, "This button will take you to the materials inventory.  Materials are enemy drops, often referred to as loot.", "Look\nHere", 42);
                break;
            case 42:  //loot feature - special items button hints - next is my adventure bag
                GM.GenerateHintBox(ArrowDirection.up, 323, 133, "This button will take you to the special items inventory.  Those items can used at any time for special benefits.", "Look\nHere", 43);
                break;
            case 43:  //loot feature - my adventure bag hints - next is info
                // Reached from 42. It switches to a right arrow and a Click label before handing
                // on to 44.
                GM.GenerateHintBox(ArrowDirection.right, 5, 133, "Click an item here to move it to the adventure bag.  Only items in the adventure bag will be used during combat.  Click an item in the bag to remove them.", "Click\nHere", 44);
                break;
            case 44:  //loot feature - info hints - next is none
                // Ends the loot chain with ArrowDirection.none at (0, 0) and a 'Note!' label.
                // SetArrows returns at once for none, so when this pair goes through it no arrow
                // is switched on and 'Note!' is not written into any arrow label.
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "IMPORTANT!  You cannot add/remove items to the adventure bag while in a dungeon or infinity portal, make sure you have what you need before entering!", "Note!", 0);
                break;

            case 50:  //blacksmith feature - hints about blacksmith resources - next is feature icon
                // Blacksmith chain: 50 leads to 51, and 51 passes 0, so two boxes in all.
                GM.GenerateHintBox(ArrowDirection.up, 61, 202, "Blacksmith resources that you gain from salvaging will be displayed in this area whenever you visit the Blacksmithery", "Look\nHere", 51);
                break;
            case 51:  //blacksmith feature - hints about upgrade & bonuses button - next is None
                // Reached from 50. This is the feature-icon position again (upLeft, -436, 172),
                // here with a Click label, and it ends the chain.
                GM.GenerateHintBox(ArrowDirection.upLeft, -436, 172, "Click the feature icon to see all your Blacksmithery bonuses and to spend your upgrade points", "Click\nHere", 0);
                break;

            case 60:  //foremen
                // Foremen chain: 60 leads to 61, and 61 passes 0. This box points down with x 0
                // and a positive y of 173.
                GM.GenerateHintBox(ArrowDirection.down, 0, 173, "Training is how to improve those abilities, but a foreman will train more slowly for each thing currently being built", "Look\nHere", 61);
                break;
            case 61:  //foremen
                GM.GenerateHintBox(ArrowDirection.right, 402, 74, "You'll get other foremen, shown here.  you can change your head foremen whenever, but the demoted one will pout for a while", "Look\nHere", 0);
                break;

            case 70:  //portal
                // Portal chain: 70, 71, 72, then 0. 71 and 72 both use y = 0 and differ only in x
                // (-427 and 27).
                GM.GenerateHintBox(ArrowDirection.right, 135, 184, "This box shows you how many portals you've opened to each map type", "Look\nHere", 71);
                break;
            case 71:  //portal
                GM.GenerateHintBox(ArrowDirection.down, -427, 0, "Click here to open a portal to the next overworld.  The odds of success are usually very good.", "Look\nHere", 72);
                break;
            case 72:  //portal
                GM.GenerateHintBox(ArrowDirection.down, 27, 0, "Click here to open a portal to a new secret area.  Odds of success will go up each time you fail.", "Look\nHere", 0);
                break;

            case 90:  //tavern
                // Tavern chain in numeric order: 90, 91, 92, 93, 94, then 0. That is five boxes
                // using down, up, left, upLeft and upRight arrows in turn.
                GM.GenerateHintBox(ArrowDirection.down, -272, -64, "Once you select a hero, click here to hire them - costs go up for each hero and rarer heroes cost more to hire.", "Look\nHere", 91);
                break;
            case 91:  //tavern
                GM.GenerateHintBox(ArrowDirection.up, 265, 123, "When this timer reaches 0, these heroes will leave and new ones will arrive", "Look\nHere", 92);
                break;
            case 92:  //tavern
                GM.GenerateHintBox(ArrowDirection.left, -289, -322, "This box shows you the current odds for hero rarities to show up.  Increase the max rarity by upgrading the tavern.", "Look\nHere", 93);
                break;
            case 93:  //tavern
                // Reached from 92. 93 and 94 share y = -67, with x moving from -290 to -58 and the
                // arrow from upLeft to upRight.
                GM.GenerateHintBox(ArrowDirection.upLeft, -290, -67, "You can tip the barkeep to hear some juicy gossip.  There is some worthwhile information to be gained from him.", "Look\nHere", 94);
                break;
            case 94:  //tavern
                GM.GenerateHintBox(ArrowDirection.upRight, -58, -67, "You can also pay the barkeep to throw these heroes out so new ones can come in - but it'll get more expensive each time you do it!", "Look\nHere", 0);
                break;

            case 100:  //expeditions feature hints
                // Expedition chain: 100 leads to 101, which ends with 0. A separate chain starts
                // at 102, and nothing passes 102.
                GM.GenerateHintBox(ArrowDirection.upLeft, -429, 179, "As with all features, click the feature icon to see bonuses and additional information about expeditions", "Look\nHere", 101);
                break;
            case 101:  //expeditions feature hints
                GM.GenerateHintBox(ArrowDirection.up, -148, -363, "This is your first (and right now only) expedition team - click a button to either manage the team or choose an expedition for it to go on", "Look\nHere", 0);
                break;

            case 102:  //expeditions feature hints
                // Second expedition chain: 102, 103, 104, 105, then 0. It includes two downRight
                // steps at the end.
                GM.GenerateHintBox(ArrowDirection.up, -427, -92, "You can assign workers to a team to help it out, but only when the team is not currently on an expedition", "Look\nHere", 103);
                break;
            case 103:  //expeditions feature hints
                GM.GenerateHintBox(ArrowDirection.down, 0, 218, "Use upgrade points on these 5 upgrades - you probably want mostly distance on your first team to help reach the further expeditions", "Look\nHere", 104);
                break;
            case 104:  //expeditions feature hints
                GM.GenerateHintBox(ArrowDirection.downRight, 231, 121, "Unlike the other upgrades, this one has a drawback.  Hiring muscle to improve your success chance reduces speed and increases costs.", "Look\nHere", 105);
                break;
            case 105:  //expeditions feature hints
                GM.GenerateHintBox(ArrowDirection.downRight, 364, 183, "You can use platinum mullets to reset the upgrades - this will get more expensive each time you do it", "Look\nHere", 0);
                break;

            case 110:  //heroes feature
                // Hero hints 110 and 112 each stand alone with next ID 0. IDs 111 and 113 have no
                // case, so a box holding either one falls to default and simply closes.
                GM.GenerateHintBox(ArrowDirection.up, -283, -28, "Click the hero whose activity you want to change - this one is doing nothing, so let's change that", "Click\nHere", 0);
                break;
            case 112:  //heroes feature
                GM.GenerateHintBox(ArrowDirection.up, 106, -194, "Here are all the currently available activities - you should choose Exploring to give your first hero some help, but it is up to you", "Look\nHere", 0);
                break;
            case 114:  //heroes feature
                // Hero skills chain: 114 leads to 115, 115 to 116, and 116 passes 0. 114 and 115
                // share x = 92, with up then down arrows.
                GM.GenerateHintBox(ArrowDirection.up, 92, -111, "Equippable skills will be shown here and if you click on them, you'll be given the option to equip them.", "Look\nHere", 115);
                break;
            case 115:  //heroes feature
                GM.GenerateHintBox(ArrowDirection.down, 92, -67, "Unequippable skills (default skills of other classes) are shown here for your viewing pleasure.", "Look\nHere", 116);
                break;
            case 116:  //heroes feature
                GM.GenerateHintBox(ArrowDirection.downLeft, -251, -214, "Later, when you have lots of skills, you can set up custom loadouts and save and switch between them with this button.", "Look\nHere", 0);
                break;

            case 120:  //utility feature
                // Heads the utility chain 120, 121, 122, 123, then 0. It uses ArrowDirection.none
                // at (0, 0) but still passes a Look label, which SetArrows would not show for
                // none.
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "You'll earn and spend market credits in a variety of ways in these various shops.", "Look\nHere", 121);
                break;
            case 121:  //utility feature
                GM.GenerateHintBox(ArrowDirection.upRight, 351, -92, "This is the A Cheese Mintery where you can view achievement requirements and rewards", "Look\nHere", 122);
                break;
            case 122:  //utility feature
                GM.GenerateHintBox(ArrowDirection.up, 30, -146, "This is the Mulleteria where you can spend your Dragon Mullets for rad upgrades and bonuses.", "Look\nHere", 123);
                break;
            case 123:  //utility feature
                // Ends the utility chain with 0. The fests chain below starts at 1231, and no case
                // here passes that ID.
                GM.GenerateHintBox(ArrowDirection.upLeft, -257, -85, "For now, let's visit Quester's Fest", "Click\nHere", 0);
                break;

  // fests //

            case 1231:  //fests
                // Fests IDs have four digits and appear between the utility and apothecary cases.
                // A switch picks by value, so where a case appears has no effect. Chain: 1231,
                // 1232, 1233, 1234, then 0.
                GM.GenerateHintBox(ArrowDirection.up, 81, 195, "This is your quest crest amount.  Earn them by completing quests.", "Look\nHere", 1232);
                break;
            case 1232:  //fests
                GM.GenerateHintBox(ArrowDirection.upRight, 388, 31, "These timers show you when quests will reset and when you'll gain flushes - flushes are capped at 10 or your Fest level, whichever is higher", "Look\nHere", 1233);
                break;
            case 1233:  //fests
                GM.GenerateHintBox(ArrowDirection.up, -203, -13, "Click here to enter the crest store and spend your crests", "Click\nHere", 1234);
                break;
            case 1234:  //fests
                // Ends the fests chain with a right arrow, an empty label and 0.
                GM.GenerateHintBox(ArrowDirection.right, -502, 23, "Click on any quest to see more details, claim it, or flush it (reject it for a new one)", "", 0);
                break;

            // back to feature //

            case 124:  //apothecary
                // Apothecary chain: 124, 125, 126, 127, 128, then 0. The first four all pass the
                // same pair (-36, -161), so only the direction, label and text change between
                // them.
                GM.GenerateHintBox(ArrowDirection.upRight, -36, -161, "This is the exchange rate box.  You can do 2 things at the Alchemist: transmute and transmogrify", "Look\nHere", 125);
                break;
            case 125:  //apothecary
                // 125 and 126 use ArrowDirection.none with an empty label. SetArrows returns
                // before touching any arrow for none, so these two carry text only.
                GM.GenerateHintBox(ArrowDirection.none, -36, -161, "Transmuting is converting a type of resource to a higher or lower tier of the same type.", "", 126);
                break;
            case 126:  //apothecary
                GM.GenerateHintBox(ArrowDirection.none, -36, -161, "Transmogrifying is converting a resource of one type into a resource of another type at the same tier.", "", 127);
                break;
            case 127:  //apothecary
                GM.GenerateHintBox(ArrowDirection.upRight, -36, -161, "Transmuting and transmogrifying have their own speeds and costs that you can see in this box", "Look\nHere", 128);
                break;
            case 128:  //apothecary
                // Ends the 124–128 chain with 0. Its pair (-358, -163) is the first one in this
                // chain that differs from the shared (-36, -161).
                GM.GenerateHintBox(ArrowDirection.upLeft, -358, -163, "To get started, click your vat to decide what to load it with and what to convert it to", "Click\nHere", 0);
                break;

            case 129:  //apothecary
                // Reached from 130 and hands on to 131, so the run is 130, 129, 131, then 0, with
                // the first two numbers in reverse.
                GM.GenerateHintBox(ArrowDirection.up, -213, 128, "This is your apothecary level.  Just about anything you do here will give you apothecary XP and each level will give you 2 upgrade points.", "Look\nHere", 131);
                break;
            case 130:  //apothecary
                // Heads the 130, 129, 131 chain. No case passes 130.
                GM.GenerateHintBox(ArrowDirection.up, 189, 120, "These are upgrade points, used to upgrade the apothecary in the upgrade screen", "Look\nHere", 129);
                break;
            case 131:  //apothecary
                GM.GenerateHintBox(ArrowDirection.downRight, -441, 113, "Go ahead and click on any function to see what you can do there.", "Click\nThese", 0);
                break;
            case 132:  //apothecary
                // 132 and 133 each stand alone with next ID 0. Neither is passed by any case.
                GM.GenerateHintBox(ArrowDirection.right, 121, 29, "The items here will refresh when this timer reaches zero.  Speed this process up and get more and better items through upgrades on the upgrade screen.", "Look\nHere", 0);
                break;
            case 133:  //apothecary
                GM.GenerateHintBox(ArrowDirection.left, 139, -33, "Once something is stored, you can retrieve it by clicking on it over here and choosing how many to bring back.  Storing items costs 1 apothecary credit per hour per item.", "Look\nHere", 0);
                break;
            case 134:  //apothecary
                // Short chain: 134 leads to 135, and 135 passes 0.
                GM.GenerateHintBox(ArrowDirection.left, -11, 26, "You'll see the output item of that function (if any) here and below, the expected amount, duration, and cost of the procedure.", "Look\nHere", 135);
                break;
            case 135:  //apothecary
                GM.GenerateHintBox(ArrowDirection.down, -118, 9, "Finally, adjust how many you want to concentrate or distill by entering the quantity in this box or using the buttons and then press 'Load Distiller'", "Look\nHere", 0);
                break;
            case 136:  //apothecary
                // 136 and 137 pass identical arguments, so either ID produces the same box. Both
                // end with 0.
                GM.GenerateHintBox(ArrowDirection.down, 0, 164, "Use your upgrade points to upgrade one of these 9 things.  See more info about each upgrade by hovering over the ? icon.", "Look\nHere", 0);
                break;
            case 137:  //apothecary
                GM.GenerateHintBox(ArrowDirection.down, 0, 164, "Use your upgrade points to upgrade one of these 9 things.  See more info about each upgrade by hovering over the ? icon.", "Look\nHere", 0);
                break;

            case 160:  //artifacts feature
                // Artifact chain: 160 leads to 161, and 161 passes 0. Both use the label
                // 'Click\nOne'.
                GM.GenerateHintBox(ArrowDirection.upLeft, -433, 164, "As with most features, you can click here to see feature bonuses and upgrades", "Click\nOne", 161);
                break;
            case 161:  //artifacts feature
                GM.GenerateHintBox(ArrowDirection.left, 166, -182, "This is your artifact shelf where you can see all your available artifacts.  Click one to see details about it and so we can start charging it.", "Click\nOne", 0);
                break;
            case 162:  //artifacts feature
                // Heads a six-box artifact chain: 162, 163, 164, 165, 166, 167, then 0. The first
                // four point left and the last two point right.
                GM.GenerateHintBox(ArrowDirection.left, -291, 167, "This bar shows how much charge the artifact has compared to how much it needs.  It wil fill over time if the artifact is charging", "Look\nHere", 163);
                break;
            case 163:  //artifacts feature
                GM.GenerateHintBox(ArrowDirection.left, -116, 75, "This is the bonus the artifact provides.  It is always on.  This will increase when you level up the artifact, which you can do after it is fully charged.", "Look\nHere", 164);
                break;
            case 164:  //artifacts feature
                GM.GenerateHintBox(ArrowDirection.left, 35, -27, "These are the color affinities for the artifact.  If you use a charger of a color other than these, the artifact will charge much more slowly.", "Look\nHere", 165);
                break;
            case 165:  //artifacts feature
                GM.GenerateHintBox(ArrowDirection.left, 155, -311, "When an artifact is fully charged, this area will show the cost to upgrade it and give you option to do so.", "Look\nHere", 166);
                break;
            case 166:  //artifacts feature
                GM.GenerateHintBox(ArrowDirection.right, -56, -83, "This is the artifact charging area.  Right now you only have the red charger - eventually you get 7 more", "Look\nHere", 167);
                break;
            case 167:  //artifacts feature
                GM.GenerateHintBox(ArrowDirection.right, 77, 58, "This charger is not enabled.  Click this line to enable it and get charge running from the prism to the charger.", "Click\nHere", 0);
                break;
            case 168:  //artifacts feature
                // A stand-alone artifact step. Nothing passes 168, and it passes 0.
                GM.GenerateHintBox(ArrowDirection.right, 49, 206, "For now, let's load this charger with an artifact and start charging it.  Click the charger to bring up a new panel", "Click\nHere", 0);
                break;

            case 180:  //research feature
                // Research chain: 180, 181, 182, 183, then 0. 180 and 181 share y = 130 and differ
                // only in x (156 and 435).
                GM.GenerateHintBox(ArrowDirection.up, 156, 130, "Reseach needs funding - this is your current funding -you got some for free- You'll need to periodically add funds using mullets to keep research progressing.", "Look\nHere", 181);
                break;
            case 181:  //research feature
                GM.GenerateHintBox(ArrowDirection.up, 435, 130, "This shows how much funding you are using per hour and how long your current funding will last, if you are using any", "Look\nHere", 182);
                break;
            case 182:  //research feature
                GM.GenerateHintBox(ArrowDirection.upLeft, -424, 161, "You can click the funding icon or this feature icon to add funds or see more information about the research feature", "Look\nHere", 183);
                break;
            case 183:  //research feature
                GM.GenerateHintBox(ArrowDirection.upLeft, 157, -383, "Research is conducted by teams and right now you have 1 team unlocked.  Click 'manage team' to see more about the team and start researching a project.", "Click\nHere", 0);
                break;
            case 184:  //research feature
                // Second research chain: 184, 185, 186, then 0.
                GM.GenerateHintBox(ArrowDirection.up, -51, -27, "Workers are assigned per team and help the team consume slurry faster, thus generating research progress faster", "Look\nHere", 185);
                break;
            case 185:  //research feature
                GM.GenerateHintBox(ArrowDirection.up, 34, -321, "These are team upgrades - until you get a few upgrade points, your team will be slow, but be patient and use these points wisely", "Look\nHere", 186);
                break;
            case 186:  //research feature
                GM.GenerateHintBox(ArrowDirection.down, 43, 35, "Before we can research a project, we need slurry.  Click the logs to start choosing what and how much to convert into slurry.", "Click\nHere", 0);
                break;
            case 188:  //research feature
                // A stand-alone step. No case passes 188, and 187 has no case, so a box holding
                // 187 closes without a follow-up.
                GM.GenerateHintBox(ArrowDirection.down, 0, -65, "Now click here to start researching this project - easy!  You can change projects whenever you want.  Be sure to keep slurry loaded!", "Click\nHere", 0);
                break;

            case 200:  //blessings
                // A single blessings box: downLeft, an empty label and next ID 0.
                GM.GenerateHintBox(ArrowDirection.downLeft, -306, -146, "To receive a blessing, you must first give an offering.  Click here to see what offering and blessing options are available." , "", 0);
                break;
            case 201:  //blessings
                // Blessings chain: 201, 202, 203, then 0. 201 and 202 share y = 0, with arrows
                // upLeft at x -354 and upRight at x 327.
                GM.GenerateHintBox(ArrowDirection.upLeft, -354, 0, "These are your manual resets - you may use these to generate a new offering by clicking the cycle icon above the offering", "Look\nHere", 202);
                break;
            case 202:  //blessings
                GM.GenerateHintBox(ArrowDirection.upRight, 327, 0, "When this timer reaches zero a random offering will be replaced with a new one", "Look\nHere", 203);
                break;
            case 203:  //blessings
                // Ends the blessings chain with none, (0, 0) and an empty label, so no arrow state
                // is involved.
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "When you make an offering, a new random offering will be generated to replace it.  That's it, blessings are really simple!", "", 0);
                break;

            case 210:  //study feature
                // Study chain: 210, 211, 212, then 0. 211 and 212 share y = -198, with left and
                // right arrows on either side.
                GM.GenerateHintBox(ArrowDirection.up, 258, -65, "This box shows the study rate and current book of the selected hero.  Use the arrows at the bottom of the box to rotate through heroes", "Look\nHere", 211);
                break;
            case 211:  //study feature
                GM.GenerateHintBox(ArrowDirection.left, 208, -198, "These are account books - they have global effects beyond individual heroes and levels are shared.", "Look\nHere", 212);
                break;
            case 212:  //study feature
                GM.GenerateHintBox(ArrowDirection.right, -127, -198, "These are hero books - they affect individual heroes and each hero has a separate level on them.  Click on any book to see more details and to start studying", "Look\nHere", 0);
                break;

            case 220:  //gardens
                // Garden chain: 220, 221, 222, then 0. Case 223 stands alone, and 224, 225, 226
                // form a separate chain ending in 0.
                GM.GenerateHintBox(ArrowDirection.up, -213, 126, "This is your garden level.  You gain XP by growing and discovering plants.  Levels will increase garden performance and unlock upgrades.", "Look\nHere", 221);
                break;
            case 221:  //gardens
                GM.GenerateHintBox(ArrowDirection.up, -156, 224, "Your unlocked plants and how much you have are shown here - right now you just haver cobbed corn available but soon you will have more", "Look\nHere", 222);
                break;
            case 222:  //gardens
                GM.GenerateHintBox(ArrowDirection.left, -156, -61, "This is a garden plot.  It represents a space where you can grow plants.  Click the green arrow button and then 'Enter Manage Panel'.", "Look\nHere", 0);
                break;
            case 223:  //gardens
                GM.GenerateHintBox(ArrowDirection.left, -13, -152, "Since the plot is idle, you should change what plant you are current growing.",  "Click\nHere", 0);
                break;
            case 224:  //gardens
                // Heads the 224–226 chain. 224 and 225 share x = -169 and point left, with y
                // moving from -270 to -323.
                GM.GenerateHintBox(ArrowDirection.left, -169, -270, "If the plot was not previously growing this plant, this is how long it takes for growth to start", "Look\nHere", 225);
                break;
            case 225:  //gardens
                GM.GenerateHintBox(ArrowDirection.left, -169, -323, "If the plot was growing this plant, it will take this long to start growing instead.", "Look\nHere", 226);
                break;
            case 226:  //gardens
                GM.GenerateHintBox(ArrowDirection.downLeft, -214, -227, "Now click 'Plant This Plant' to plant the plant and return to the previous window.", "Click\nHere", 0);
                break;

            case 501:  //remulleting
                // A stand-alone remulleting box with next ID 0. Nothing passes 501.
                GM.GenerateHintBox(ArrowDirection.upLeft, -115, 26, "Before you can remulletate, you must complete the ALPHA MULLET trial.  Click this button to learn more about what is required to do that.", "Click\nHere", 0);
                break;
            case 502:  //remulleting
                // Heads the longest chain here: 502, 503, 516, 504, 505, 506, 507, 508, 509, 510,
                // 511, 512, 513, then 0. That is thirteen boxes, with 516 placed between 503 and
                // 504.
                GM.GenerateHintBox(ArrowDirection.up, -171, -8, "You must reset your hero's level to remulletate.  The higher their level, the more prestige points you get.", "Look\nHere", 503);
                break;
            case 503:  //remulleting
                // Reached from 502. 502, 503, 516 and 504 all use y = -8 with an up arrow, and x
                // steps through -171, 90, 363 and 604.
                GM.GenerateHintBox(ArrowDirection.up, 90, -8, "Resetting class levels is optional.  Resetting them will get you more points, but keeping them leaves your hero with more initial power.", "Look\nHere", 516);
                break;
            case 516:
                // Reached only from 503. It hands on to 504, which returns the chain to its
                // numeric run.
                GM.GenerateHintBox(ArrowDirection.up, 363, -8, "Resetting activity levels is optional.  Resetting them will get you more points, but keeping them makes your hero more immediately effective.", "Look\nHere", 504);
                break;
            case 504:  //remulleting
                GM.GenerateHintBox(ArrowDirection.up, 604, -8, "Resetting skill levels is optional.  Resetting them will get you more points, but keeping them lets your hero be more effective in combat right away.", "Look\nHere", 505);
                break;
            case 505:  //remulleting
                GM.GenerateHintBox(ArrowDirection.down, 37, 173, "These boxes are each a thing you can upgrade using your prestige points.  The first tab is for stats.", "Look\nHere", 506);
                break;
            case 506:  //remulleting
                GM.GenerateHintBox(ArrowDirection.left, -301, -155, "This is the initial value.  Stat increases on level up are partially based on the initial value, so increasing this will result in stronger heroes as they level up", "Look\nHere", 507);
                break;
            case 507:  //remulleting
                GM.GenerateHintBox(ArrowDirection.left, -390, -132, "This is how many times this stat has been upgraded in previous remulletations.  They will all be 0 right now, of course.", "Look\nHere", 508);
                break;
            case 508:  //remulleting
                GM.GenerateHintBox(ArrowDirection.left, -246, -78, "This is how many points it costs to upgrade this once.  Each level costs more than the last.  Use the arrows to raise/lower how many times to upgrade each thing.", "Look\nHere", 509);
                break;
            case 509:  //remulleting
                GM.GenerateHintBox(ArrowDirection.left, -144, -78, "This is how many total points are invested into this upgrade for this remulletation.", "Look\nHere", 510);
                break;
            case 510:  //remulleting
                GM.GenerateHintBox(ArrowDirection.left, -184, -20, "This area will show how much the selected upgrades will affect this item.", "Look\nHere", 511);
                break;
            case 511:  //remulleting
                GM.GenerateHintBox(ArrowDirection.left, -92, -21, "Use this button to quickly zero out added levels for an upgrade.  Note that you can't remove previously bought upgrades, they are permanent.", "Click\nHere", 512);
                break;
            case 512:  //remulleting
                // Reached from 511. It uses none at (0, 0) but passes a Click label, which
                // SetArrows drops for none.
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "If you want to reset all upgrades quickly, change your hero - that will zero out all selected upgrades ", "Click\nHere", 513);
                break;
            case 513:  //remulleting
                // Ends the long chain. 513, 521, 533 and 540 all point up at y = -169, at x -412,
                // -50, 287 and 621, and each of them ends a chain with 0.
                GM.GenerateHintBox(ArrowDirection.up, -412, -169, "Let's check out the options on the damage and defense tab.", "Click\nHere", 0);
                break;

            case 520:  //remulleting
                // Short chain: 520 leads to 521, and 521 passes 0.
                GM.GenerateHintBox(ArrowDirection.left, -148, -40, "These upgrades are all multiplicative with others of the same type, so they're good!", "Look\nHere", 521);
                break;
            case 521:  //remulleting
                GM.GenerateHintBox(ArrowDirection.up, -50, -169, "Let's check out the options on the base properties tab.", "Click\nHere", 0);
                break;

            case 531:  //remulleting
                // Chain: 531, 532, 533, then 0. 531 and 532 share y = -155, with the arrow
                // flipping from left to right.
                GM.GenerateHintBox(ArrowDirection.left, 134, -155, "This is for talent points.  Upgrades here will increase how many a hero has right from the start.", "Look\nHere", 532);
                break;
            case 532:  //remulleting
                GM.GenerateHintBox(ArrowDirection.right, -358, -155, "This is for initial XP requirement.  XP requirements are based on how much was needed for previous levels, so this will make leveling faster.", "Look\nHere", 533);
                break;
            case 533:  //remulleting
                GM.GenerateHintBox(ArrowDirection.up, 287, -169, "Let's check out the options on the elemental affinity tab.", "Click\nHere", 0);
                break;

            case 540:  //remulleting
                // A single box with next ID 0. Nothing passes 540.
                GM.GenerateHintBox(ArrowDirection.up, 621, -169, "Finally, let's check out the options on the passive & rarity tab.", "Click\nHere", 0);
                break;

            case 550:  //remulleting
                // Last remulleting chain: 550 leads to 551. 551 uses none at (0, 0) with a Look
                // label and passes 0.
                GM.GenerateHintBox(ArrowDirection.down, -492, -15, "You can upgrade the hero's rarity but it will cost emblems in addition to prestige points.", "Look\nHere", 551);
                break;
            case 551:  //remulleting
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "That's it!  Check out the derp page if you still have questions.  Good luck!", "Look\nHere", 0);
                break;

  // PAPER PAG CODES //

            case 702:  //matlab
                // Chain: 702, 703, 704, 705, then 0. The first three point left at x between -352
                // and -328.
                GM.GenerateHintBox(ArrowDirection.left, -328, -160, "When a hero's activity is changed to dungeon diving, they automatically start diving into the first dungeon.  You can see the name here, and duration below", "Look\nHere", 703);
                break;
            case 703:  //matlab
                GM.GenerateHintBox(ArrowDirection.left, -352, 83, "This icon means the hero will rotate through dungeons.  Click it to make the hero repeat the current dungeon instead.", "Look\nHere", 704);
                break;
            case 704:  //matlab
                GM.GenerateHintBox(ArrowDirection.left, -340, 152, "Click the hero image (or dungeon) to change which dungeon that hero is diving into.", "Look\nHere", 705);
                break;
            case 705:  //matlab
                GM.GenerateHintBox(ArrowDirection.up, 30, 13, "Each time you complete a dive you'll gain points you can spend on upgrades here", "Look\nHere", 0);
                break;
            
            case 710:  //matlab
                // Chain: 710, 711, 712, then 0. 710 and 711 pass the same direction and pair
                // (left, 319, -86), so only the text changes between them.
                GM.GenerateHintBox(ArrowDirection.left, 319, -86, "This is an upgrade node.  The bottom shows the current and max level, and the top number is the point cost for the next level.  Hover for more details.", "Look\nHere", 711);
                break;
            case 711:  //matlab
                GM.GenerateHintBox(ArrowDirection.left, 319, -86, "Nodes require some/all levels in a previous node to unlock.  Leveling this node up just once will unlock the 4 around it.", "Look\nHere", 712);
                break;
            case 712:  //matlab
                // The only case whose label is 'Hover\nHere'. It ends the 710 chain.
                GM.GenerateHintBox(ArrowDirection.downRight, 484, -210, "Hover over this icon to see the breakdown of where your upgrade points are coming from", "Hover\nHere", 0);
                break;

            case 740:  //DoughJough
                // Chain: 740, 741, 742, 743, then 0. 740 and 741 use the same directions and pairs
                // as 770 and 771 (up at -212, 136 and upRight at 310, 163).
                GM.GenerateHintBox(ArrowDirection.up, -212, 136, "This is your DoughJough level - earn XP by training heroes and levels will increase training and repair speed", "Look\nHere", 741);
                break;
            case 741:  //DoughJough
                GM.GenerateHintBox(ArrowDirection.upRight, 310, 163, "Workers emplyed here will slightly increase both training and repair speed of all tasks", "Look\nHere", 742);
                break;
            case 742:  //DoughJough
                // Reached from 741. It uses none at (0, 0) with a Look label, then moves on to
                // 743.
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "The Doughjough starts with only a few tasks available, but eventually you will unlock dozens of silly ways to pump up your heroes", "Look\nHere", 743);
                break;
            case 743:  //DoughJough
                GM.GenerateHintBox(ArrowDirection.left, -240, 45, "Let's start by assigning a hero to 'Haul Heavy Flour Bags'", "Click\nHere", 0);
                break;

            case 744:  //DoughJough
                // Chain: 744, 745, 746, then 0. 746 uses none with an empty label.
                GM.GenerateHintBox(ArrowDirection.upLeft, -59, -114, "This number shows how fast a hero will train and is based on their current activity", "Look\nHere", 745);
                break;
            case 745:  //DoughJough
                GM.GenerateHintBox(ArrowDirection.downLeft, -199, -276, "This toggle allows you to show/hide heroes who are already assigned to a training task", "Look\nHere", 746);
                break;
            case 746:  //DoughJough
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Now choose one of your heroes to assign to this task and assign them by clicking the 'assign hero' button", "", 0);
                break;
            case 747:  //DoughJough
                // Heads the chain 747, 748, 749, 750, 751, then 0. 748, 749 and 750 all pass left
                // at (-334, 22), so three boxes in a row show different text at one pair.
                GM.GenerateHintBox(ArrowDirection.left, -135, 67, "This bonus is multiplied by the hero's hero level and then added to their base stats, so a value of .5 at level 20 give +10 to that stat", "Look\nHere", 748);
                break;
            case 748:  //DoughJough
                GM.GenerateHintBox(ArrowDirection.left, -334, 22,  "This is the training item breakdown timer.  When it reaches zero, the item will break and have to be repaired, which will take a while.", "Look\nHere", 749);
                break;
            case 749:  //DoughJough
                GM.GenerateHintBox(ArrowDirection.left, -334, 22,  "After repairs are finished, it will level up and provide 10% more training progress to the assigned hero", "Look\nHere", 750);
                break;
            case 750:  //DoughJough
                GM.GenerateHintBox(ArrowDirection.left, -334, 22,  "A hero can remain assigned to the task while it is being repaired, but they will make no progress again until repairs are finished", "Look\nHere", 751);
                break;
            case 751:  //DoughJough
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "That's it!  Easy!  For more detailed explanations, visit the derp page by clicking the upper right button.", "", 0);
                break;

            case 770:  //Reliquary
                // Reliquary chain: 770, 771, 772, 773, 774, then 0. Nothing passes 775, which
                // starts the next run.
                GM.GenerateHintBox(ArrowDirection.up, -212, 136, "This is your Reliquary level - you earn XP whenever an activated relic triggers and levels will get you upgrade points", "Look\nHere", 771);
                break;
            case 771:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.upRight, 310, 163, "Workers emplyed here will slightly decrease the time needed for relics to trigger and will shorten cooldowns", "Look\nHere", 772);
                break;
            case 772:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.upLeft, -424, 161, "As always, you can click the feature icon to see more about the feature or spend feature upgrade points", "Look\nHere", 773);
                break;
            case 773:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.right, -307, 0, "This is a pedestal and it can hold an activated relic.  Activated relics give their bonuses and will trigger when their timer is up.", "Look\nHere", 774);
                break;
            case 774:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.down, 43, -65, "Your inactive relics are shown here.  Click one to see some details about it.", "Look\nHere", 0);
                break;
            case 775:  //Reliquary
                // Heads the chain 775, 776, 777, 778, 779, 780, 781, 782, 790, then 0. 790 breaks
                // the numeric run, and 783–786 form a separate chain.
                GM.GenerateHintBox(ArrowDirection.right, 333, 108,  "When you unequip a relic, it goes on cooldown and the equip cooldown must reach zero before you can equip it again", "Look\nHere", 776);
                break;
            case 776:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.right, 0, 66,  "This line tells you how the relic can be charged.  It can only be charged when it is equipped to a hero.", "Look\nHere", 777);
                break;
            case 777:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.right, -40, 42,  "This is the level and charge bar.  When a relic has enough charge, it will level up automatically - no costs involved!", "Look\nHere", 778);
                break;
            case 778:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.right, -23, -15, "When a relic is activated, the trigger time will count down, and when a relic triggers you will gain reliquary XP and whatever resources (if any) the relic produces", "Look\nHere", 779);
                break;
            case 779:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.right, -53, -130, "The bonuses shown here only apply when the relic is activated.  They will increase with each level the relic gains.", "Look\nHere", 780);
                break;
            case 780:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.right, -239, -130, "The resources shown here are gained each time the relic triggers, which only happens when activated.  They will increase with each level the relic gains.", "Look\nHere", 781);
                break;
            case 781:  //Reliquary
                // Reached from 780. It is the only down arrow in the 775 chain and passes 782.
                GM.GenerateHintBox(ArrowDirection.down, 509, 0, "These drawbacks are applied to the hero that has the relic equipped.  A relic must be equipped to charge.  These do not change with relic level.", "Look\nHere", 782);
                break;
            case 782:  //Reliquary
                // Hands on to 790, not 783, which is why the 783 chain is reached only from
                // outside this switch.
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Note that you can right click on relics to quickly activate or deactivvate them", "Look\nHere", 790);
                break;
            case 790:  //Reliquary
                // Ends the 775 chain with none, (0, 0), a Look label and 0.
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "You can activate that relic if you wish, but first maybe you should go to the equipment screen to see about equipping relics.", "Look\nHere", 0);
                break;

            case 783:  //Reliquary
                // Chain: 783, 784, 785, 786, then 0. All four pass (-70, -80); the first three
                // point right and 786 uses none.
                GM.GenerateHintBox(ArrowDirection.right, -70, -80, "A fist icon in the bottom right means the relic is already equipped to some other hero and while you can see what it would do to your hero, you cannot equip it", "Look\nHere", 784);
                break;
            case 784:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.right, -70, -80, "A blue bolt icon in the bottom right means the relic is activated and while you can see what it would do to your hero, you cannot equip it", "Look\nHere", 785);
                break;
            case 785:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.right, -70, -80, "You can right click a relic to skip the stat comparison and just equip it straightaway", "Look\nHere", 786);
                break;
            case 786:  //Reliquary
                GM.GenerateHintBox(ArrowDirection.none, -70, -80, "Be careful with equipping relics - when unequipped they go on cooldown and that timer must expire before they can be equipped again!", "Look\nHere", 0);
                break;

            // OTHER PAPER/DERP CODES //

            case 2000:  //2
                // 2000 and 2001 each stand alone with empty labels and 0. 2001 passes a nonzero
                // pair (505, -270) even though its direction is none.
                GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Fleeing a map is instantaneous, but feeling combat takes time, might fail, and you'll get attacked while making the attempt", "", 0);
                break;
            case 2001:  //2
                GM.GenerateHintBox(ArrowDirection.none, 505, -270, "You'll earn 1 hour of explore boost time for each 10 hours you spend offline - later on you can also buy more", "", 0);
                break;
            case 2100:  //2
                // Chain: 2100 leads to 2101, and 2101 passes 0. Both use none with the same pair
                // (-175, 38) and empty labels.
                GM.GenerateHintBox(ArrowDirection.none, -175, 38, "Up to 4 properties is possible, but lower level equipment is usually limited to 1 or 2.  Higher rarities have a higher chance for more properties.", "", 2101);
                break;
            case 2101:  //2
                GM.GenerateHintBox(ArrowDirection.none, -175, 38, "Most equipment has native properties that regularly show up, but it is also possible for random properties to appear either in addition to or instead of native ones", "", 0);
                break;
            case 2200:  //2
                // Chain: 2200 leads to 2201, and 2201 passes 0. Both use (35, -331), first with a
                // right arrow and then with none.
                GM.GenerateHintBox(ArrowDirection.right, 35, -331, "First completion will usually unlock stuff, but unlike other maps, subsequent completions still give good rewards that increase after each completion", "Look\nHere", 2201);
                break;
            case 2201:  //2
                GM.GenerateHintBox(ArrowDirection.none, 35, -331, "If you find yourself a little short of platinum or dragon mullets, secret area completions are a great way to make what you need", "", 0);
                break;
            case 2300:  //2
                // A single box: left arrow, Look label, next ID 0.
                GM.GenerateHintBox(ArrowDirection.left, 71, -201, "You can right click this box to lock this piece of equipment and force the quest to look for a different piece that matches the requirement", "Look\nHere", 0);
                break;
            default:
                // Any ID without a case, including 0, lands here. GM is never touched, so a null
                // GM causes no error for these IDs.
                break;
        }
        // Runs for every ID, matched or not, so each click closes this box.
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Moves hintBox within its parent's space. Vector3 is a struct, so the position is copied, its
    /// x and y replaced, and the copy assigned back; setting localPosition.x directly does not
    /// compile in C#. Example: a local position of (10, 20, 5) after PositionBox(148, 224) is (148,
    /// 224, 5).
    /// </summary>
    public void PositionBox(float x_coord, float y_coord)
    {
        Vector3 newPosition = hintBox.transform.localPosition;
        newPosition.x = x_coord;
        newPosition.y = y_coord;
        hintBox.transform.localPosition = newPosition;
    }
    /// <summary>
    /// Switches on one arrow and writes its label. The enum is cast to int and used as the index
    /// into both arrays. SetArrows never deactivates anything, so two calls with different
    /// directions leave both arrows active. The default label 'Click\nHere' contains a newline, so
    /// it has two lines.
    /// </summary>
    public void SetArrows(ArrowDirection arrowToSet, string arrowMessage = "Click\nHere")
    {
        // For none, no array is indexed and the label argument is ignored, so callers can pass any
        // label with none.
        if (arrowToSet == ArrowDirection.none) { return; }

        // If this value is past the end of either array, the next two statements throw
        // IndexOutOfRangeException. When only arrowLabels is too short, the arrow is already
        // active when the throw happens.
        int tempArrow = (int)arrowToSet;
        arrows[tempArrow].gameObject.SetActive(true);
        arrowLabels[tempArrow].text = arrowMessage;
    }
    /// <summary>
    /// Replaces the whole body text; an empty string leaves it blank.
    /// </summary>
    public void SetText(string textToSet)
    {
        hintText.text = textToSet;
    }
    /// <summary>
    /// Prepares the box for ClickOK by storing the manager and the ID. A second call before ClickOK
    /// overwrites both fields, so only the last ID is used.
    /// </summary>
    public void SetupNextHint(GameManager gameManager, int id)
    {
        GM = gameManager;
        nextHintID = id; 
    }
}
