/*
 * Builds one randomized dungeon encounter. It picks flavor text for the event type, draws a
 * choosing hero from the adventure party, and creates three choices for that hero.
 * DetermineChoiceOdds then gives each choice success and fail odds, scaled by map level and the
 * hero's bonuses. For the bridge, vendor and trader types it also prices a toll, an item or a
 * resource trade. Resource trades pick types through the DetermineResource roll thresholds, size
 * the cost from the map level, and convert it into a reward amount through the ReturnRelativeValue
 * ratios in CalcResAwardAmount.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public partial class DungeonEvent
{
    public DungeonEventType dungeonEventType;
    public string eventDescription;
    public Hero choosingHero;
    /// <summary>
    /// Filled with exactly three entries by the event-type constructor; stays empty when the
    /// parameterless constructor is used.
    /// </summary>
    public List<DungeonChoice> choices = new List<DungeonChoice>();
    public EventResult eventResult;
    /// <summary>
    /// Set only by GenerateItemAward, together with itemData; null for every other event type.
    /// </summary>
    public Item itemAward;
    public ItemData itemData;
    /// <summary>
    /// Price the party pays. It is set only when a generator is called with needResCost true, and
    /// is otherwise left null by the constructor.
    /// </summary>
    public Resource resCost;
    /// <summary>
    /// Reward of a resource trade, built by GenerateResourceAward and sized by CalcResAwardAmount.
    /// The bridge crossing clears it again, so only its toll remains.
    /// </summary>
    public Resource resAward;    

    /// <summary>
    /// Leaves every field at its default, with no choosing hero and no choices, so choosingHero and
    /// choices must be filled before DetermineChoiceOdds can be used.
    /// </summary>
    public DungeonEvent() {         }

    // creates the event
    public DungeonEvent(DungeonEventType type, GameManager GM)
    {
        dungeonEventType = type;
        itemAward = null;
        itemData = null;
        resCost = null;
        resAward = null;
        eventDescription = GetEventDescription(type);
        // The hero is drawn before any choice is built, because each choice and all the later odds
        // are computed for this one hero.
        choosingHero = GM.adventureMgr.adventureParty.RandomPartyHero(true, false);
        // Each call gets the list as it grows, so the second and third calls can see the choices
        // added before them.
        choices.Add(GetDungeonChoice(dungeonEventType, choices, GM, choosingHero));
        choices.Add(GetDungeonChoice(dungeonEventType, choices, GM, choosingHero));
        choices.Add(GetDungeonChoice(dungeonEventType, choices, GM, choosingHero));
        // Has to run after choosingHero is set and all three choices exist, since it loops over
        // the choices and reads the hero's talents and mods.
        DetermineChoiceOdds(GM);

        switch (type)
        {
            case DungeonEventType.bridgeCrossing:
                // The toll is generated like a trade, with a multiplier range of 0.667 to 2.0 and
                // a cost type that must differ from the reward type. The reward is then dropped,
                // leaving only resCost.
                GenerateResourceAward(GM.adventureMgr.curMap.mapLevel, 0.667, 2.0, GM, true, true);
                resAward = null;
                break;

            case DungeonEventType.equipmentVendor:
                // Offers one item one level above the effective map level, priced in mullets at
                // the item's base value.
                GenerateItemAward(1, GM, true);
                break;

            case DungeonEventType.resourceTrader:
                // Full trade: the cost and the reward are both kept, and the wider high multiplier
                // of 3.0 allows larger rewards than the bridge range.
                GenerateResourceAward(GM.adventureMgr.curMap.mapLevel, 0.667, 3.0, GM, true, true);
                break;


            // All other event types get no cost, award or item here.
            default:
                break;
        }
    }

    // Once a Hero is calculated, this is done to calculate odds on each choice to determine what to do with auto cycle.
    public void DetermineChoiceOdds(GameManager GM)  {
        // Fail scaling grows with the map level: at level 1 it is 1.02^0 = 1, and at level 11 it
        // is 1.02^10 ≈ 1.219. This reads the player's map level, while the award generators read
        // adventureMgr.curMap.mapLevel.
        double eventFailBasis = System.Math.Pow(1.02, GM.player.maps.curMapLevel - 1);
        // Success scaling shrinks with level: 0.95^10 ≈ 0.599 at level 11, against 1 at level 1.
        double eventSuccessBasis = System.Math.Pow(0.95, GM.player.maps.curMapLevel - 1);
        // Base success is the product of three hero factors: talent 3044's calculated value, book
        // bonus 590, and the hero's dungeonEventSuccess combat mod rollup.
        double baseSuccessChance = (choosingHero.GetTalent(3044).calculatedValue * choosingHero.GetBookBonus(GM, 590)) * choosingHero.GetCombatModRollup(GlobalModTypes.dungeonEventSuccess, GM, false);
        double failChance = choosingHero.GetCombatModRollup(GlobalModTypes.dungeonEventFailRedux, GM, false);
        // The upgrade's effect multiplies success only once it has at least one level; at level 0
        // its effectAmount is ignored.
        if (GM.dungeonEventMgr.eventSuccessUpg.level > 0)
        {
            baseSuccessChance *= GM.dungeonEventMgr.eventSuccessUpg.effectAmount;
        }
        // Only heroes whose passive is dungeonEventBoost scale success by the passive's value.
        if (choosingHero.passiveAbility.passiveType == HeroPassiveType.dungeonEventBoost)
        {
            baseSuccessChance *= choosingHero.passiveAbility.value;
        }
        // Both the success input and the fail input are scaled by the same per-choice stat ratio,
        // so a choice whose stat the hero is strong in moves both values together, while the level
        // bases are passed on unchanged.
        foreach (DungeonChoice choice in choices)
        {
            double statRatio = choice.GetEventStatRatio(GM, choosingHero, choice.statCheck);
            choice.CalculateSuccessChance(baseSuccessChance * statRatio, eventSuccessBasis);
            choice.CalculateFailChance(failChance * statRatio, eventFailBasis);
        }
    }

    // WHICH RESOURCE???
    public ResourceType DetermineResource(double roll)
    {
        // Maps a roll onto ascending thresholds: below 9 gives mullets, 9–16 wood, 16–30 ore,
        // 30–47 ooze, 47–70 gems, 70–90 runestones, 90–120 prints, and 120–135 mullets5. Callers
        // roll up to the level squared, so at level 5 (rolls up to 25) only mullets, wood and ore
        // can come up, and every branch opens only from about level 12 (144).
        if (roll < 9)
        {
            return ResourceType.mullets;
        }
        else if (roll < 16)
        {
            return ResourceType.wood;
        }
        else if (roll < 30)
        {
            return ResourceType.ore;
        }
        else if (roll < 47)
        {
            return ResourceType.ooze;
        }
        else if (roll < 70)
        {
            return ResourceType.gems;
        }
        else if (roll < 90)
        {
            return ResourceType.runestones;
        }
        else if (roll < 120)
        {
            
            return ResourceType.prints;
        }
        else if (roll < 135)
        {
            return ResourceType.mullets5;
        }
        else
        {
            // Rolls of 135 or more wrap back to mullets, so very high levels add cheap mullets
            // results as well as pricey ones.
            return ResourceType.mullets;
        }
    }


    // Calculates the amount of resource gain
    public void CalcResAwardAmount(double low, double high, Resource costBasis, GameManager GM)
    {
        // The ratio converts cost value into reward units. For example, 500 wood (value 10) paid
        // for gems (value 100) gives a factor of 10/100 = 0.1. resAward must already hold its type
        // before this runs.
        double conversionFactor = ReturnRelativeValue(costBasis.type) / ReturnRelativeValue(resAward.type);
        // The square root narrows the spread: a range of 0.667 to 3.0 becomes about 0.817 to
        // 1.732, and 0.667 to 2.0 becomes about 0.817 to 1.414. In the gem example, 500 × 0.1 ×
        // 1.2 gives 60 gems before global mods.
        double rewardRandomMod = System.Math.Sqrt(CustomFunctions.GetRandomNumber(low, high));
        resAward.amount = costBasis.amount * conversionFactor * rewardRandomMod;
        // The player's global multiplier for the reward's resource type is applied after the
        // conversion, so it scales the final amount and not the cost.
        resAward.amount *= GM.GetGlobalModValue(resAward.ConvertToGlobalModType(), false, ModType.mult);
        // Any reward that rounds below one is raised to exactly 1, so a trade never pays out less
        // than a single unit.
        if (resAward.amount < 1d)
            resAward.amount = 1f;
    }

    // Generates an item award
    public void GenerateItemAward(int levelBoost, GameManager GM, bool needResCost)
    {
        // A drop id of 0 is treated as id 1, so an item is always attempted.
        int randomItem = GM.adventureMgr.curMap.data.equipDrops.GetRandomDrop();
        if (randomItem == 0)
        {
            randomItem = 1;
        }
        // If the drop id has no item data, item 1 is used instead, so itemData is not null when
        // the Equipment is built.
        itemData = ItemDB.GetItemData(randomItem);
        if(itemData == null)
        {
            itemData = ItemDB.GetItemData(1);
        }

        // Item level is the current map's effective level plus levelBoost; the vendor passes 1.
        itemAward = new Equipment(itemData.id, GM, GM.adventureMgr.curMap.GetEffectiveMapLevel(false) + levelBoost, 0, 1, 1, false, 1f);
        if(needResCost)
        {
            // The price is the item's baseValue in mullets, regardless of the item's level.
            resCost = new Resource(ResourceType.mullets, itemData.baseValue);
        }
        
    }

    // Generates a resource award
    public void GenerateResourceAward(double dungeonLevel, double multLow, double multHigh, GameManager GM, bool needResCost, bool costsMustBeDifferent)
    {
        // The cost type roll runs from 1 to dungeonLevel², so which resource types can be asked
        // for depends on the DetermineResource thresholds; level 4 rolls up to 16, which allows
        // only mullets and wood.
        double roll = CustomFunctions.GetRandomNumber(1, System.Math.Pow(dungeonLevel, 2.0));
        ResourceType costType = DetermineResource(roll);
        // Cheaper types cost more units: mullets give a multiplier of 50, wood 5, ore 2, gems 0.5
        // and prints 0.05, so costs are roughly equal in value across types.
        double costMult = 50 / ReturnRelativeValue(costType);
        // The cost amount lies between level² and level³ times costMult. For example, at level 4
        // with wood it is 16 × 5 = 80 to 64 × 5 = 320.
        double resCostBasis = CustomFunctions.GetRandomNumber(System.Math.Pow(GM.adventureMgr.curMap.mapLevel, 2) * costMult,  System.Math.Pow(GM.adventureMgr.curMap.mapLevel, 3) * costMult);

        // The reward roll starts at 0 and reaches level^2.2, a little higher than the cost roll.
        // At level 10 that is about 158 against 100, so rewards can come from pricier tiers than
        // costs.
        roll = CustomFunctions.GetRandomNumber(0, System.Math.Pow(GM.adventureMgr.curMap.mapLevel, 2.2f));
        ResourceType rewardType = DetermineResource(roll);
        Resource costRes;
        // Only the cost type is rerolled, with a slightly wider exponent of 2.10, until it differs
        // from the reward type; the reward type stays fixed.
        if (costsMustBeDifferent == true)
        {
            int spareCounter = 0;
            while (costType == rewardType)
            {
                roll = CustomFunctions.GetRandomNumber(1, System.Math.Pow(dungeonLevel, 2.10));
                costType = DetermineResource(roll);
                spareCounter++;
                // After more than ten rerolls, a wood reward forces a mullets cost and a mullets
                // reward forces a wood cost. For any other reward type the loop just keeps
                // rolling.
                if (spareCounter > 10)
                {
                    if (rewardType == ResourceType.wood)
                    {
                        costType = ResourceType.mullets;
                    }
                    else if (rewardType == ResourceType.mullets)
                    {
                        costType = ResourceType.wood;
                    }
                }
            }
        }
        
        // costRes is built in every case, because the reward is sized from it even when no cost is
        // stored on the event.
        costRes = new Resource(costType, resCostBasis);
        if (needResCost)
        {
            // A separate Resource is created for resCost, so later changes to the stored cost do
            // not touch the basis used for the award.
            resCost = new Resource(costType, resCostBasis);
        }
        // The amount of 1 is replaced by CalcResAwardAmount in the next step; only the type
        // matters here.
        resAward = new Resource(rewardType, 1);
        CalcResAwardAmount(multLow, multHigh, costRes, GM);

    }

    /// <summary>
    /// Returns the choice that automated play should take: the event type picks a required stat,
    /// and the first choice whose statCheck matches that stat is returned. Event types outside the
    /// four listed return null, as does an event with no choice using that stat.
    /// </summary>
    public DungeonChoice GetRequiredAutomationChoice()
    {
        Stats automationStat;
        switch (dungeonEventType)
        {
            case DungeonEventType.finalBoss:
                automationStat = Stats.toughness;
                break;

            case DungeonEventType.miniBoss:
                automationStat = Stats.strength;
                break;

            case DungeonEventType.resourceTrader:
                automationStat = Stats.intelligence;
                break;

            case DungeonEventType.equipmentVendor:
                automationStat = Stats.toughness;
                break;
            default:
                return null;
        }
        foreach (DungeonChoice choice in choices)
        {
            if (choice.statCheck == automationStat)
            {
                return choice;
            }
        }
        return null;
    }



    // Used for calculating resource gain amounts
    public double ReturnRelativeValue(ResourceType resource)
    {
        // Values are relative to mullets at 1. Costs divide 50 by these values, and
        // CalcResAwardAmount divides the cost's value by the reward's value.
        if (resource == ResourceType.mullets)
        {
            return 1.0d;
        }
        else if (resource == ResourceType.wood)
        {
            return 10.0d;
        }
        else if (resource == ResourceType.ore)
        {
            return 25.0d;
        }
        else if (resource == ResourceType.gems)
        {
            return 100.0d;
        }
        else if (resource == ResourceType.runestones)
        {
            return 250.0d;
        }
        else if (resource == ResourceType.prints)
        {
            // Prints and mathFragments share the same value, so trading one for the other converts
            // one to one.
            return 1000.0d;
        }
        else if (resource == ResourceType.mathFragments)
        {
            return 1000.0d;
        }
        else if (resource == ResourceType.mullets5)
        {
            // mullets5 is valued at 10000, so a mullets5 cost asks for only 0.005 of the
            // multiplier and, as a reward, its amount is usually raised to the floor of 1.
            return 10000.0d;
        }
        else
        {
            // Every type not listed above, including ooze, which DetermineResource can return, is
            // valued like wood at 10.
            return 10.0d;
        }
    }


    // This is where we get the different texts for the events.
    public static string GetEventDescription(DungeonEventType type)
    {
        // Collects every flavor line for the requested type; one of them is then picked at random.
        List<string> stringList = new List<string>();

        switch (type)
        {
            case DungeonEventType.bridgeCrossing:
                stringList.Add("You come upon a hall with a chasm and a bridge crossing it.  A powerful looking brigand is standing in front of it and demands payment.");
                stringList.Add("A big, ugly, animated turd-looking thing is blocking a bridge and says you must pay to cross.  I dunno, it looks kinda tough (and smelly).");
                stringList.Add("A bridge crosses a pit in the floor and some stooge is standing on it like they own the place.  They want to be paid for the privilege to cross.");
                stringList.Add("The only way through this room is via a bridge... and that brige is being blocked by a large smelly enemy who wants you to pay up beofre crossing.");
                stringList.Add("Hey look, a bridge with a guard who wants payment.  What is a bridge doing in a dungeon anyway?  Oh, bottomless pit?  OK.");
                break;

            case DungeonEventType.campsite:
                stringList.Add("You come across an old campsite that previous adventurers undoubtedly used.  You don't see corpses or bones around, which is a good sign!");

                stringList.Add("You stumble upon a nicely defensible area previously used as a campsite.  Some of your heroes could probably use a rest...");
                break;

            case DungeonEventType.crystal:
                stringList.Add("You find a weird crystal growth in this area.  It isn't natural and if you look closely, it seems to be slowly growing as you watch.");
                stringList.Add("Oooooh, look, a sparkly crystal thing.  Neat.  When you look into it, your reflection looks monstrous, though, which is weird.");
                stringList.Add("You see a strange crystal and when you approach it you feel kinda bad, like you want to get out of here and just go home.");
                stringList.Add("The crystal you just stumbled upon is so shiny... but being in the room with it feels a tad ominous to be honest.");
                break;

            case DungeonEventType.cursedChest:
                stringList.Add("There is a totally innocuous chest here surrounded by the bones of previous adventurers.  Nothing sus about this at all.");
                stringList.Add("A rad chest that looks like it contains swag gear is here and oh hey, are those human bonus scattered around it?");
                stringList.Add("The chest in this room has an evil red glow of power about it.  Oh, and also human looking bones scattered about, which seems like a bad sign, to be honest.");
                stringList.Add("This chest is like your ex-girlfriend... it is scary, radiates evil, and has no teeth (that you can see, anyway).");
                break;

            case DungeonEventType.distractedEnemies:
                stringList.Add("You see a group of strong enemies fighting over the corpse of a hero.  It looks like they are trying to eat it... gross.");
                stringList.Add("Monsters in this dungeon got to some poor schmuck just ahead and now are fighting over the prospective meal.");
                stringList.Add("There is a dead adventurer ahead of you... and they are being munched on by several monsters.  Care to join them?");
                stringList.Add("You see some enemies that are distracted due to the dead hero in front in them.  They are poking it with a stick and laughing like idiots.");
                break;

            case DungeonEventType.equipmentVendor:
                stringList.Add("You run across a dungeon-to-dungeon salesman, who is very happy to see you.  Would you like to take him up on his great limited once in a lifetime offer?");
                stringList.Add("You find a random dude in the dungeon and before you could smash his brains out, he convinces you he is not a Scientomologist and in fact he just wants to help you... but not for free, of course.");
                stringList.Add("Oh look, an equipment vendor, who was just complaining about how slow it was.  Well, buddy, you set up shop in a dungeon, what do you expect?");
                stringList.Add("Some dude with 5 kids to feed is trying to make ends meet by selling equipment... in a dungeon.  Maybe you should helkp this genius out?");
                break;

            case DungeonEventType.finalBoss:
                stringList.Add("It appears the end of the dungeon is ahead and the strongest and most terrifying thing you've seen so far is up there.");
                stringList.Add("The scariest and smelliest thing you've seen since the last time you saw your feet is up ahead.  How to handle this situation?");
                stringList.Add("The boss of the dungeon awaits you in this room and is complaining loudly about how long you took to get here.  Time to shut them up, perhaps?");
                stringList.Add("The boss, flanked by its two cronies, is calling you a sissy from across the room.  Are you going to stand for that?");
                stringList.Add("The boss farted in your general direction and it almost killed you.  You need to kill it or get the heck out of here before it farts again.");
                break;

            case DungeonEventType.investigateNoise:
                stringList.Add("You hear scratching and other animal-type noises around the corner.  Your torch even seems to barely penetrate the gloom in that direction.");
                stringList.Add("You hear some scratching sounds nearby that could be being made by just about anything.  What do you think about checking it out?");
                stringList.Add("You hear some sounds... normally you'd attribute them to your cat, but you didn't bring your cat into this dungeon.");
                stringList.Add("You hear suspicious noises around the bend that could be from something trying to ambush you.");
                break;

            case DungeonEventType.miniBoss:
                stringList.Add("As soon as you enter the room you see a stronger than usual enemy.  It is positioned in a way so that it might be able to cut you off if you run.");
                stringList.Add("Wow, the stench of a hideous enemy overwhelms you as soon as you enter the room.  The monster has seen you and seems uncertain of its next action.");
                stringList.Add("This huge thing is like a boss... but in miniature.  You say so and the miniboss is NOT amused.");
                stringList.Add("You woke up the miniboss in this room and interrupted its ugly sleep.  It takes exception to you existing.");
                break;

            case DungeonEventType.mysteryDude:
                stringList.Add("A strange squid faced dude appears.  It isn't saying anything but your heroes are hearing unintelligible stuff in their brains.");
                stringList.Add("Joy, an Illithid (or squid-face if you'd prefer).  I wonder what it is doing here and what it wants.");
                stringList.Add("A squid person approaches.  It doesn't really appear threatening, but it is really hard to tell.");
                stringList.Add("Squiddy McSquidFace is just chilling in the dungeon ahead of you.  It is kinda squinting at you, maybe winking?");
                break;

            case DungeonEventType.normalEnemies:
                stringList.Add("Enemies dart out of nowhere!");
                stringList.Add("Ugly things have slithered from the grime to attack!");
                stringList.Add("Oh look, more monsters attack suddenly!  How fun.");
                stringList.Add("Enemies approach.  You smelled them before you saw them... or were you just smelling yourselves?");
                stringList.Add("Monster attack!!!!111oneone - Oh noes!");
                stringList.Add("Enemies seem to ooze from the walls and they're eyeing you hungrily");
                stringList.Add("Enemies are hanging out in this room, leaving up against walls and snapping their fingers in unison.");
                stringList.Add("You have disturbed a game of hopscotch and the participants are NOT happy");
                stringList.Add("Monsters... woo... fight... or whatever");
                stringList.Add("Bad guys are here to tango");
                break;

            case DungeonEventType.orb:
                stringList.Add("You stumble across an orb seated on a pillar.  It has a slight glow and when you look into it, it looks like a dungeon inside of it... weird.");
                stringList.Add("A mysterious orb dominates this area.  Strangely, it lacks the dust and grime that everything else around here has copious amounts of.");
                stringList.Add("Oh look, another orb.  Sooooo mysterious.  Oooooooooh.  Ahhhhhhhhhhh.");
                stringList.Add("A magical orb on a piller is right there.  Nothing weird about that?  Where did it come from?  Where will it go?  Where did it come from?  Curly fries, bro?");
                break;

            case DungeonEventType.resourceTrader:
                stringList.Add("You have found a trader hanging out in a room in this dungeon.  He doesn't want help, but he does want to trade.  Are you interested?");
                stringList.Add("You ran across a dude who claims he is stuck and the only way out of his jam is to make a trade for some resources.  Would you like to help him out?");
                stringList.Add("A random trader just hanging out in a dungeon for no reason has a trade offer for you.  Seems legit........ ish?");
                stringList.Add("A resource trader wants to talk to you about your car's extended warranty... or trade some resources.");
                stringList.Add("Oh great, a traveling resource trader.  Weren't just saying you were in the mood to haggle?");
                break;

            case DungeonEventType.sarcophagus:
                stringList.Add("You come across a stone sarcophagus covered in weird runes that has lain here undisturbed for many years.  This may have been someone (or something) important");
                stringList.Add("You thought this was a dungeon and not a cemetary, but here is a stone burial coffin just waiting to be plundered.  Remember, bones don't get offended.");
                stringList.Add("You've heard rumors of people being buried in dungeons on purpose, but this kind of thing is unreal.  Who put this sarcophagus here and why?");
                stringList.Add("This sarcophagus looks older than the dungeon itself.  How did it get here?  What is inside?  So many unanswered questions.");
                stringList.Add("Hey, a big stone coffin!  It is bigger than it needs to be for a person... maybe you've found Anderson the Giant's burial place?");
                break;

            case DungeonEventType.secretPassage:
                stringList.Add("You see a narrow crack in the wall with a faint light in the distance.  It seems like it might be a short cut to another part of the dungeon.  Do you want to take it?");
                stringList.Add("There is a small opening in the wall here.  It looks like it might wind its way to a different part of the dungeon, but it is too dark to tell.");
                stringList.Add("You feel a slight breeze and following it you find a narrow passage in the wall.  It could lead somehwere interesting... or awful.");
                stringList.Add("You find a secret passage that obviously leads to somewhere else in the dungeon, but fighting would be impossible in transit.");
                stringList.Add("There is a narrow passage to somewhere in the wall here.  It is a tight fit, so no swinging swords or giant cods if you head in.");
                break;

            case DungeonEventType.statue:
                stringList.Add("You've come across a small statue of the OMEGA MULLET.  You have no idea how it got here, but it looks like it could be imbued with some sort of power.");
                stringList.Add("There is a statue here, a statue that looks like a tribute to the OMEGA MULLET.  It is faintly glowing with what seems like some sort of enchantment.");
                stringList.Add("Someone with at least an ounce of real power set up an OMEGA MULLET statue here.  It looks old and crumbly, but maybe it has one blessing left.");
                stringList.Add("Someone carved up a reasonable OMEGA MULLET resemblance here, though what purpose it is difficult to say.  It may have some power it in, but maybe you're imagining things.");
                break;

            case DungeonEventType.teleport:
                stringList.Add("You see some sort of strange portal on the wall surrounded by runes and such.  It is swirling with magical red energy.");
                stringList.Add("Right as you enter the area, a swirling red portal opens on the wall.  It seems to beckon you with its friendly blood-red hue.");
                stringList.Add("Oh look, a portal to the land of the damned... or maybe just the land of hte darned... or maybe nice things lay beyond the portal?");
                stringList.Add("There is a glowy thing on the wall... surrounded by squiggly marks.  This might mean... something.");
                break;

            case DungeonEventType.ticket:
                stringList.Add("Mostly covered in mud (you hope it is mud) on the floor is a dungeon ticket!");
                stringList.Add("You notice something sticking out of a nearby corpse - it is a dungeon ticket!");
                stringList.Add("Right under a sign that says 'free tickets' is a dungeon ticket!  How convenient!");
                stringList.Add("Someone dropped a dungeon ticket here.  Have you ever thought about how silly the whole concept of dungeon tickets is?");
                stringList.Add("Some shady guy in a white van is handing out dungeon tickets, so yeah, why not take one?");
                stringList.Add("What you assumed was a note on the ground about someone trying to reach you for an extended warranty on your car was actually a dungeon ticket.  Too bad, those warranties seem like a good deal.");
                break;

            case DungeonEventType.trap:
                stringList.Add("You see evidence of some sort of trap ahead.  It is hard to see in the gloom, but it has to have been here for ages now.  Perhaps it no longer functions?");
                stringList.Add("This area is trapped for sure.  But since nothing works anymore, maybe this trap won't either... unless it is spring loaded.");
                stringList.Add("It appears this room is trapped, but it is really old and dusty.  Trying to disarm the trap might be just as likely to set it off and just going forward.");
                stringList.Add("There is definitely a trap nearby, but the machanism appears old and possibly broken, so it might not work anymore.");
                stringList.Add("A squid alien thing pops out of hte wall and says \"It's a trap!\" then vanishes.  Peeking ahead, it seems he is right, what a helpful squid guy!");
                break;
        }

        // Unity's integer Random.Range excludes its upper bound, so each index from 0 to Count − 1
        // is equally likely.
        return stringList[Random.Range(0, stringList.Count)];
    }
}
