/*
 * Picks random flavor text for the game: names, taunts, status lines, tips and dungeon room
 * descriptions. Each method builds its own fixed list of candidate strings during the call and
 * returns one of them, chosen through UnityEngine.Random.Range or
 * CustomFunctions.GetRandomItemInList. The methods share no state, so they can be called in any
 * order. Some splice an argument such as a hero name, dungeon name or ticket count into the
 * candidates before the pick. Three first decide which pool or ending applies: by bonus type, by a
 * room's stairs and door values, or by a roll against a level.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// A static holder with no fields, so every result depends only on the arguments passed and on the
/// random draws made during that one call; nothing carries over between calls.
/// </summary>
public static class RandGen     //Class to store methods for generating a variety of random things
{
    //method to generate a blessing using a random adjective and noun
    public static string GenerateBlessingName(GlobalModTypes bonusType)
    {
        // The name is built in five parts: an opening adjective from the first list, a noun from
        // the third list, the word of, an adjective from the second list, and an ending chosen by
        // bonusType. Example: draws 0, 1 and 0 with bonusType strength give Adamant Blessing of
        // Baffling Attacky Attacky.
        string blessingName = "";
        
        //break down into adjective and noun
        List<string> firstNames = new List<string>() { "Adamant", "Astounding", "Curious", "Exquisite", "Fartlicious", "Fat", "Meticulous", "Moist", "Murderous", "Ostentatious", "Outrageous", "Peculiar", "Pious", "Stronk", "Stupendous", "Swanky", "Swole", "Tempestuous", "Terrifying", "Virtuous", "Whimsical", "Zealous" };
        // This list supplies the adjective that comes after of, not the one that opens the name.
        // With 22 openers, 11 nouns and these 24 words there are 5,808 different prefixes for each
        // bonus type.
        List<string> secondNames = new List<string>() { "Baffling", "Bizarre", "Bonkers", "Chonky", "Corpulent", "Cranky", "Dorky", "Fabulous", "Hairy", "Jocular", "Mullety", "Neato", "Nerdy", "Nifty", "Smelly", "Stanky", "Staid", "Stained", "Stout", "Sweaty", "Titanic", "Turdy", "Verdant", "Wacky" };

        // The nouns that sit between the opening adjective and the word of; 11 entries.
        List<string> thirdNames = new List<string>() { "Benefit", "Blessing", "Boon", "Boost", "Buff", "Benediction", "Consecration", "Invocation", "Bonus","Bettering","Perk" };

        // Unity's integer Range excludes its upper bound, so passing Count yields an index from 0
        // to Count - 1 and can never index past the end of the list.
        int rand = UnityEngine.Random.Range(0, firstNames.Count);
        // Assigning instead of appending replaces the empty starting value, so the name begins
        // directly with the adjective and has no leading space.
        blessingName = firstNames[rand];

        
        // The three draws take values from Unity's shared random sequence in the order opener,
        // noun, second adjective. Reordering them would change which name a given sequence of
        // random values produces, even though the set of possible names stays the same.
        rand = UnityEngine.Random.Range(0, thirdNames.Count);
        // The noun is added together with the separator word and the spaces around it, so after
        // this step the text ends in a space, ready for the second adjective.
        blessingName = blessingName + " " + thirdNames[rand] + " of ";

        rand = UnityEngine.Random.Range(0, secondNames.Count);
        // The trailing space added here separates the second adjective from the ending that the
        // switch appends.
        blessingName = blessingName + secondNames[rand] + " ";

        // Each recognised bonus type appends exactly one fixed phrase. The random parts above
        // never look at bonusType, so two blessings of the same type can differ completely in
        // their first words and share only this ending.
        switch (bonusType)
        {
            // Every case appends its phrase and breaks, and no case falls through into another, so
            // the cases can be reordered freely and a new enum member only needs a case of its own
            // to get its own ending.
            case GlobalModTypes.strength:
                blessingName = blessingName + "Attacky Attacky";
                break;
            case GlobalModTypes.toughness:
                blessingName = blessingName + "Buff Beefyness";
                break;
            case GlobalModTypes.intelligence:
                blessingName = blessingName + "Super Smartyness";
                break;
            case GlobalModTypes.spirit:
                blessingName = blessingName + "Spritualityness";
                break;
            case GlobalModTypes.agility:
                blessingName = blessingName + "Quirky Quickness";
                break;
            case GlobalModTypes.luck:
                blessingName = blessingName + "Lottery Winners";
                break;
            case GlobalModTypes.aptitude:
                blessingName = blessingName + "Handy Handymen";
                break;
            case GlobalModTypes.perception:
                blessingName = blessingName + "Allseeing";
                break;
            case GlobalModTypes.mulletude:
                blessingName = blessingName + "Mulletaciousness";
                break;
            case GlobalModTypes.speedHealing:
                blessingName = blessingName + "Super Healing";
                break;
            case GlobalModTypes.speedRez:
                blessingName = blessingName + "Zombies";
                break;
            case GlobalModTypes.damageRegular:
                blessingName = blessingName + "Punchy Punches";
                break;
            case GlobalModTypes.damageCrit:
                blessingName = blessingName + "Precision Punches";
                break;
            case GlobalModTypes.damageSkill:
                blessingName = blessingName + "Skillz Kapow";
                break;
            case GlobalModTypes.itemEffectiveness:
                blessingName = blessingName + "Item Kaboom";
                break;
            case GlobalModTypes.chanceSplash:
                blessingName = blessingName + "Splish Splash Smash";
                break;
            case GlobalModTypes.defendRegular:
                blessingName = blessingName + "Tanky Tanks";
                break;
            case GlobalModTypes.defendSkill:
                blessingName = blessingName + "Less Ouchie Skills";
                break;
            case GlobalModTypes.chanceCritRedux:
                blessingName = blessingName + "Tenders Protection";
                break;
            case GlobalModTypes.dropChanceAll:
                blessingName = blessingName + "Pocket Holes";
                break;
            case GlobalModTypes.dropChanceEquip:
                blessingName = blessingName + "Liberating Equipment";
                break;
            case GlobalModTypes.dropChanceUsable:
                blessingName = blessingName + "Libatious Looting";
                break;
            case GlobalModTypes.dropChanceMat:
                blessingName = blessingName + "Corpse Looting";
                break;
            case GlobalModTypes.itemDupeChance:
                blessingName = blessingName + "Double Plus Good";
                break;
            case GlobalModTypes.combatMullets:
                blessingName = blessingName + "Scalped Enemies";
                break;
            case GlobalModTypes.combatOoze:
                blessingName = blessingName + "Squished Foes";
                break;
            case GlobalModTypes.chanceBattleBoost:
                blessingName = blessingName + "Battle Cheating";
                break;
            case GlobalModTypes.eventBoost:
                blessingName = blessingName + "Party Time Excellent";
                break;
            case GlobalModTypes.workerEffectiveness:
                blessingName = blessingName + "Working Workers";
                break;
            case GlobalModTypes.foremanLearnSpeed:
                blessingName = blessingName + "Smart Builders";
                break;
            case GlobalModTypes.dungeonEventSuccess:
                blessingName = blessingName + "Better Decisions";
                break;
            case GlobalModTypes.craftingSpeed:
                blessingName = blessingName + "Crappy Crafters";
                break;
            case GlobalModTypes.fusionSpeed:
                blessingName = blessingName + "Fast Fusers";
                break;
            case GlobalModTypes.alchTransmuteSpeed:
                blessingName = blessingName + "Alchemeisters";
                break;
            case GlobalModTypes.alchTransmogrifySpeed:
                blessingName = blessingName + "Alchemiesters";
                break;
            case GlobalModTypes.apothBrewSpeed:
                blessingName = blessingName + "Brewing Buddies";
                break;
            case GlobalModTypes.apothDistillSpeed:
                blessingName = blessingName + "Distilling Dudes";
                break;
            case GlobalModTypes.diveBoost:
                blessingName = blessingName + "Danger Divers";
                break;
            case GlobalModTypes.dojoTrainSpeed:
                blessingName = blessingName + "Breadmakers";
                break;
            case GlobalModTypes.blessingPower:
                blessingName = blessingName + "Self Improvementing";
                break;
            case GlobalModTypes.artChargeAll:
                blessingName = blessingName + "Thingy Charging";
                break;
            case GlobalModTypes.expedSpeed:
                blessingName = blessingName + "Wanderers";
                break;
            case GlobalModTypes.adventureSpeed:
                blessingName = blessingName + "Tourists";
                break;
            case GlobalModTypes.allFortressProduction:
                blessingName = blessingName + "Farmers";
                break;
            case GlobalModTypes.researchEfficiency:
                blessingName = blessingName + "Smarty Efficient Pants";
                break;
            case GlobalModTypes.researchSpeed:
                blessingName = blessingName + "Smarty Fast Pants";
                break;
            case GlobalModTypes.buildSpeed:
                blessingName = blessingName + "Skyscrapers";
                break;
            case GlobalModTypes.studySpeed:
                blessingName = blessingName + "Speed Readers";
                break;
            case GlobalModTypes.xpHero:
                blessingName = blessingName + "Grindy Grinding";
                break;
            case GlobalModTypes.xpActivity:
                blessingName = blessingName + "Doing the Things";
                break;
            case GlobalModTypes.xpAirship:
                blessingName = blessingName + "High Flying";
                break;
            case GlobalModTypes.xpFaction:
                blessingName = blessingName + "Crazy Cults";
                break;
            case GlobalModTypes.xpFeature:
                blessingName = blessingName + "Extra Curriculars";
                break;
            case GlobalModTypes.xpClass:
                blessingName = blessingName + "Job Fairs";
                break;
            case GlobalModTypes.xpSkill:
                blessingName = blessingName + "Specials";
                break;
            case GlobalModTypes.questRarity:
                blessingName = blessingName + "Unusual Tasks";
                break;
            case GlobalModTypes.heroRarity:
                blessingName = blessingName + "Better Employees";
                break;
            case GlobalModTypes.craftRarity:
                blessingName = blessingName + "Slagging Ore";
                break;
            case GlobalModTypes.equipmentRarity:
                blessingName = blessingName + "Nicer Junk";
                break;
            case GlobalModTypes.allPrints:
                blessingName = blessingName + "Periwinkle Papers";
                break;
            case GlobalModTypes.allGems:
                blessingName = blessingName + "Sparkly Stones";
                break;
            case GlobalModTypes.mathFragments:
                blessingName = blessingName + "Math Hardness";
                break;
            case GlobalModTypes.allMullets:
                blessingName = blessingName + "Hairy Hair";
                break;
            case GlobalModTypes.allOoze:
                blessingName = blessingName + "Slimy Slime";
                break;
            case GlobalModTypes.allOre:
                blessingName = blessingName + "Rocky Rocks";
                break;
            case GlobalModTypes.platMulletChance:
                blessingName = blessingName + "Magnificent Manes";
                break;
            case GlobalModTypes.allRunestones:
                blessingName = blessingName + "Spooky Stones";
                break;
            case GlobalModTypes.allWood:
                blessingName = blessingName + "Trashed Trees";
                break;
            case GlobalModTypes.allTurds:
                blessingName = blessingName + "Poopy Plops";
                break;
            case GlobalModTypes.damageBoss:
                blessingName = blessingName + "Beefy Bashers";
                break;
            case GlobalModTypes.allBlacksmithResources:
                blessingName = blessingName + "Smashed Junk Rocks";
                break;
            case GlobalModTypes.allAirshipResources:
                blessingName = blessingName + "Floaty Junk";
                break;
            case GlobalModTypes.allGardenResources:
                blessingName = blessingName + "Dirt Tumors";
                break;
            case GlobalModTypes.allDungeonResources:
                blessingName = blessingName + "Cavern Caches";
                break;
            case GlobalModTypes.chanceCrit:
                blessingName = blessingName + "Critical Condition";
                break;
            case GlobalModTypes.defendCrit:
                blessingName = blessingName + "Crappy Criticals";
                break;
            case GlobalModTypes.chanceDodge:
                blessingName = blessingName + "Whoops Missed";
                break;
            case GlobalModTypes.speedSkill:
                blessingName = blessingName + "Speedy Skillz";
                break;
            case GlobalModTypes.chanceCanx:
                blessingName = blessingName + "Terminate Talents";
                break;
            case GlobalModTypes.chanceDeflect:
                blessingName = blessingName + "Damage Denial";
                break;
            case GlobalModTypes.heroItemCooldown:
                blessingName = blessingName + "More Trinketing";
                break;
            case GlobalModTypes.skillRecovery:
                blessingName = blessingName + "Radical Recoveries";
                break;
            case GlobalModTypes.skillCooldown:
                blessingName = blessingName + "Cool Cooldowns";
                break;
            case GlobalModTypes.speedAttackRecovery:
                blessingName = blessingName + "Rapid Recoveries";
                break;
            case GlobalModTypes.chanceCanxRedux:
                blessingName = blessingName + "Smoking Noggins";
                break;
            case GlobalModTypes.airshipDamage:
                blessingName = blessingName + "Flying Boom Boom";
                break;
            case GlobalModTypes.airshipRam:
                blessingName = blessingName + "Cruising Crash";
                break;
            case GlobalModTypes.airshipDefense:
                blessingName = blessingName + "Flying Tanks";
                break;
            case GlobalModTypes.airshipManueverability:
                blessingName = blessingName + "Swift Swooping";
                break;
            case GlobalModTypes.airshipRepair:
                blessingName = blessingName + "Floating Fixing";
                break;
            // A bonus type that has no case leaves the text unchanged here, so the name stops
            // after the second adjective and keeps that adjective's trailing space.
            default:
                break;
        }

        // A fresh string is built on every call and nothing records earlier results, so two
        // blessings with identical names can be produced.
        return blessingName;
    }
    
    /// <summary>
    /// Takes no input and does not check the result against names already in use, so the same name
    /// can be handed out more than once.
    /// </summary>
    public static string GetRandomName()
    {
        // The list is rebuilt as a literal on every call, so edits to it take effect on the next
        // call and no pick depends on earlier picks.
        List<string> names = new List<string>() { "Abrobadar", "Achilles", "Adolin", "Adriotagia", "Ajax", "Akane", "Akeem", "Akira", "Al Giordont'o", "Alastair", "Albert Turdstein", "Aldur", "Allanon", "Amano Jyaku", "Amon", "Andrade", "Anima", "Anri", "Apollo", "Ares", "Arondir", "Artax", "Arthur", "Asharak", "Ashertmarn", "Atalantia", "Athena", "Atlas", "Atreyu", "Atropos", "Austin Powturds", "Azure", "Balbaroy", "Balthazar", "Barf the Mog", "Barfunkle", "Bastian", "Beaver", "Beavis", "Belgarath", "Bellatrix", "Betelgeuse", "Bilbutt Barfgins", "Bill", "Bill Cipher", "Bink", "Bionic Commode", "Bob-Omb", "Bomb Tomadil", "Bortus", "Brand", "Bruenor", "Zorkmunch", "Buttface", "Butthead", "Camber of Culdi", "Candyman", "Captain Buttbeard", "Captain Beardbutt", "Captain Chunk", "Captain Mal", "Caramon", "Cardenia", "Cassius", "Catti-Brie", "Cecil", "Ce'Nedra", "Chud", "Chayla", "Chris Oak", "Chris Maple", "Chris Elm", "Chris Fir", "Chris Birch", "Chonk", "Chunk", "Cid", "Clotho", "Cloud", "Clu", "Cypher", "Dalinar", "Darken Rahl", "Darnavir", "Darrow", "Darth Turd", "Dazen Guile", "Diane", "Dingus", "Dipper", "Dirk Putz", "Drake Faewylde", "Drizzt Do'Turden", "Drool", "Dumptruck", "Durnik", "Durzo Blint", "Dylan G", "Dyler Turden", "Eastley", "Edgar", "Edna Mode", "Egg Shen", "Ehlana", "Eleven", "Elrond", "Emerald", "Ender Wiggin", "Envy Adams", "Eric Draven", "Eriond", "Eshonai", "Esmerelda", "Eventine", "Falkor", "Faart McStaench", "Fezzik", "Fix-It Ralph", "F'lar", "Flik", "The Flatulator", "Flinx", "Flynn", "Frodork", "Gaea", "Galadriel", "Gannondork", "Garion", "Gavin Guile", "Gemma", "Gestahl", "Ghent", "Gideon Graves", "Gilgamesh", "Glopdorf", "Gmork", "Goblin King", "Goldmoon", "Gong", "Goondalf", "Gort", "Gracie Law", "The Grinch", "Grogu", "Gromph", "Halbrand", "Hand Solo", "Harry Pooper", "Harry Pooter", "Helly R", "Herculess", "Hercutease", "Hero McHeroFace", "Corporal Hicks", "Hoban", "Hopper", "Hudson", "Hugh Janis", "Hugh Mann", "Huma", "Hurgle Gurgle", "Iago", "Ian Cormac", "Icarus", "Inara", "Inigo Montoya", "Irving B", "Isildur", "Jabba", "Jakc Burton", "Jafar", "Jafart", "Jagang", "Jake Peralta", "Jarlaxle", "Jasnah", "Jaxom", "JeanClaudeVanTurd", "Jehosefart", "Jerle", "Jojurt", "John Carter", "John Connor", "Jupiter", "Jupiturd", "Justin Bailey", "Kahlan", "Kain", "Kalimar", "Kal Torak", "Kaladin", "Kaneda", "Karris", "Kazander", "Kefka", "Kelley", "Kelsier", "Khris", "Kim Pine", "King Barfthur", "King Krappa", "Kiva", "Knives Chao", "Kraid", "Kronk", "Kuato", "Kurzgesagt", "Kvothe", "Kylara", "Kyle Reese", "Lachesis", "Lessa", "Lightning", "Puddlewick", "Lo Pan", "Locke", "Loki", "LoneStarr", "Lucas Lee", "Luijerk", "Luke Farttalker", "Lulu", "Lysander", "Maarken", "Madmartigan", "Mae", "Mark S", "Sadmartigan", "Badmartigan", "Radmartigan", "Fadmartigan", "Mabel", "Miao Yin", "Mando", "Mandorallen", "Marioops", "Mars", "Marty McFart", "McDouchen", "McLovin", "Merciless Ming", "Mercury", "Merlin", "Merry", "Methuselah", "Mike Oxsmall", "Minerva", "Mira", "Mishra", "Mnementh", "Moelach", "More Cowbell", "Morgana", "Mork from Dork", "Morpheus", "The Moundturd", "Mr. Barfy", "Mr. Universe", "Ned Ryerson", "Ned the Head", "Needlenose Ned", "Neo", "NeoMaxiZoomDweebie", "Nerf Herder", "Newt", "Neysa", "Nicci", "Nickelwise", "Dimewise", "Quarterwise", "Dollarwise", "Northley", "Nox", "Nyx", "Octavious", "Odin", "Odyssius", "Oliver", "Orion", "Otter", "Ozymandias", "Pelle", "Percival", "Pippin", "Pluto", "Polgara", "Primus", "Prince Candy", "Princess Buttergallon", "Princess Butterpint", "Princess Butterquart", "Princess Cupperbutt", "Q", "Quartus", "Quintus", "R2-Derp2", "Rachela", "Raiden", "Raistlin", "Ramona Flowers", "Ranma", "Raymond Holt", "Regis", "Ridley", "Rigel", "Ringold", "Ripley", "River", "Rohan", "Rosa", "The Rowan", "Roxy Richter", "Rubbish Clop", "Rumi", "Rydia", "Rysn", "Sabin", "Sad Gilmore", "Salmissra", "Samfool Gamgee", "Sarah Connor", "Saturn", "Scott Pilgrim", "Secondus", "Señor Sharts", "Brambleton", "Septimus", "Setzer", "Sevro", "Sextus", "gloomquill", "Shallan", "Shamalamadingdong", "Sharty Shorts", "Shea", "Sheen", "Shepherd Book", "Sigmoid Fraud", "Silent Bill", "Silk", "Simon Belmont", "Simon Belsnot", "Sioned", "Sir Spew", "Slappy", "Slartibartfast", "Slartibartslow", "Slartifartfast", "Sloth", "Solid Stank", "Sos the Rope", "Sour Bill", "Southley", "SmellsLikeTeenFarts", "Sparhawk", "The Special", "Spensa", "Squee", "Stan", "Steven Stills", "Stile", "Strider", "Striturd", "Stud Bagel", "Stud Biscuit", "Stud Crepe", "Stud Croissant", "Stud Donut", "Stud Kolache", "Stud Muffin", "Stud Scone", "Sturm", "Switch", "Sylphrena", "Tanis", "Tasselhoff", "Tatewaki Kuno", "TazerFace", "Ted Lasso", "Roy Kent", "Keely Jones", "Coach Beard", "Jamie Tartt", "Led Tasso", "Teia", "Terra", "Tertius", "Tetsuo", "Thanatos", "Thanus", "The Operative", "Thor", "Thunder", "Tidus", "Trent", "Tristan", "Tron", "Turd for Brains", "Una", "Uncle Buck", "Uranus", "Urza", "Venus", "Vicks", "Victor", "Vin", "Vitruvius", "Vultan", "Wakka", "Wang Chi", "Wang Chung", "Wart", "Wash", "Wedge", "Westley", "Wreck-It Felix", "Wren", "Wulfgar", "Wyatt Burp", "Wyatt Slurp", "WyldStyle", "Yoduh", "Yvainne", "Yzma", "Zakath", "Zarathustra", "Zartax", "Zaxxon", "Zedar", "Zedd", "Zelduh", "Zero", "Zeus", "Zoe", "Zoey", "Zubrette", "Zuse", "Zuul", "Zylo", "3rd Turd", "4th Stooge" };
        
        // The choice is delegated to CustomFunctions.GetRandomItemInList. The list handed over is
        // never empty, so there is always at least one candidate to return.
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns a display name for the player's base, with no input and no memory of earlier picks;
    /// repeated calls can return the same name.
    /// </summary>
    public static string GetRandomFortressName()
    {
        List<string> names = new List<string>() { "The Fart Shack", "Dutch Ovenland", "Slimy Mudhole", "McDowell's", "Wally World", "Cave McCaveFace", "Chateau Stench", "Fort Forty McFort", "Forty McFortFace", "NotABunker", "ThisIsn'tMyHouse", "WhereIkeepMyMullet", "BigHouse on the Mullet", "Just a Sewer", "Super Awesome Cave!", "Your Parents' Basement", "Cave", "The Butt, er, Bat Cave", "Caving Inn", "Concave", "Hotel Califartia", "Hotel Crapifornia", "Butt Bunker", "Camel Tot", "Crapalot", "Snotting Hill", "Diarrhea Depths", "Guano Gulley", "Turd Tunnels", "Constipation Cavern", "Crap Castle", "Dung Digs", "Flatulence Flophouse", "Poopy Pigsty", "Douchecanoe Den", "Colon Cavern", "Rectum Residence", "Arse Apartment", "Fort Fartstain", "Turdstone Manor", "Crapslevania" };
        // Like the other pickers, this builds the whole list on each call and delegates the choice
        // to the shared helper.
        return CustomFunctions.GetRandomItemInList(names);
    }
    

    /// <summary>
    /// Returns one line about the boss. The choice ignores game state, so the same line can appear
    /// at any point in play.
    /// </summary>
    public static string GetBossTaunt()
    {
        List<string> names = new List<string>() { "Boss is very much alive", "Boss thinks you smell", "Boss called your mom fat", "Boss farts in your direction", "Boss says you suck", "Boss is getting a mani/pedi", "Boss is bored waiting for you", "Boss thinks you're dumb", "Boss is having lunch", "Boss is napping", "Boss is FABULOUS!", "Boss is entirely unconcerned", "Boss is considering eternity", "Boss is doing calculus", "Boss is rearranging furniture", "Boss hates waiting", "Boss says hurry up", "Boss doesn't have all day", "Boss is taunting you", "Boss taunts you a 2nd time", "Boss is taking a dump", "Boss is yawning furiously", "Boss is doing crossfit", "Boss is solving world hunger (tell no one)", "Boss is doing jazzercize", "Boss is wrestling with self loathing" };
        // Each call makes an independent pick, so consecutive calls can return the same taunt
        // twice in a row.
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of eight fixed congratulation lines. It takes no input and does not depend on
    /// what was achieved.
    /// </summary>
    public static string GetCongrats()
    {
        List<string> names = new List<string>() { "Great job, nerd!", "Yea, yea, good for you, now beat it, dork.", "Whooptie freaking doo, no one cares!", "Congraturdlations!", "You did good, kiddo.", "Uh, yay, or whatever.", "You suck less now!", "Everyone is surprised at your success." };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Chooses a description from one of eight pools. A room's stairs value takes priority over its
    /// doors. When no stairs rule applies, doors is read as a set of four exit flags (1, 2, 4 and
    /// 8), and the pool depends on how many flags are set and, when there are two, whether they are
    /// neighbours or opposites.
    /// </summary>
    public static string GetRandomDungeonDescription(DungeonRoom room)
    {
        // Exactly one switch branch below fills this list, and the default branch also covers
        // unlisted values, so the list is never empty when it reaches the picker.
        List<string> names = new List<string>();

        // Copied into a local so that stairs rooms can be mapped onto the special values -2, -1
        // and 0 without changing the room object itself.
        int doors = room.doors;
        // The floor test has to come before the plain stairs == -1 branch; otherwise stairs on
        // floor 0 would get the previous-floor text instead of the exit text. Example: stairs -1
        // on floor 0 gives -2, and stairs -1 on floor 3 gives -1.
        if (room.stairs == -1 && room.floor == 0)
        {
            // -2 selects the leave-the-dungeon descriptions, which warn that leaving resets the
            // dungeon.
            doors = -2;
        }
        else if (room.stairs == -1)
        {
            // Reached only when floor is not 0, so stairs -1 here always means stairs back up to
            // the previous floor.
            doors = -1;
        }else if (room.stairs == 1)
        {
            // stairs 1 maps to 0 and so to the deeper-floor text. Any other stairs value leaves
            // the room's own door flags in place for the switch.
            doors = 0;
        }

        // Worked examples: doors 9 is flags 1 and 8, a corner; 5 is flags 1 and 4, a hallway; 13
        // is flags 1, 4 and 8, a three-way junction; 15 has all four flags and reaches default as
        // a crossroads.
        switch (doors)
        {
            // Only the floor-0 exit mapping above produces -2, so these two lines appear for no
            // other room.
            case -2:
                names.Add("The dungeon exit is here.  You can take the stairs and leave, but then the whole dungeon will reset.");
                names.Add("These stairs lead outside - careful, though, if you take them the dungeon will reset as if you've never been in here.");
                break;
            // Produced only by stairs -1 on a floor other than 0.
            case -1:
                names.Add("Stairs to the previous floor dominate the room.  Take them if you want to go backwards (as fast as you can) rather than forwards.");
                names.Add("These staisrs go back to the previous floor.  Use them if you missed something up there I guess.");
                break;
            // Produced by stairs 1, and also by a room whose doors value is 0 when no stairs rule
            // applies.
            case 0:
                names.Add("These stairs lead deeper into the dungeon.  Dare you keep going?");
                names.Add("You've found the stairs to the next floor.  Use them or stay on this crappy floor a while longer?");
                break;
            // Each of these four values has exactly one flag set, so the room has a single exit
            // and gets the empty dead-end descriptions.
            case 1:
            case 2:
            case 4:
            case 8:
                names.Add("Just an empty room filled with monster turds that smells like your mom's basement when you lived there");
                names.Add("This room no longer holds anything of interest to anyone until the end of time... except maybe dung beetles");
                names.Add("This room smells worse than your armpits... barely");
                names.Add("Is that your special sock?  Wait, no, can't be.  This isn't your mom's basement.");
                break;

            //if 2 exits, it is a corner and has variations of its description
            case 3:
            // The corner values pair each flag with its neighbour and wrap 8 back round to 1 as 9.
            // The four flags therefore act as directions in a ring, where 1 and 4, and 2 and 8,
            // are opposite each other.
            case 6:
            case 9:
            case 12:
                names.Add("Oh look, I'm sure around the next bend is that treasure at the end of the rainbow you've been hoping for");
                names.Add("This corner looks and smells like the unwashed armpit of this here dungeon");
                names.Add("Maybe try running and drifting around the corner - the floor being slick with urine should help that endeavor");
                names.Add("Oh boy, another corner, exciting!");
                names.Add("You can't wait to see what is around the next bend... oh wait, yes you can.");
                names.Add("Just around this corner could be riches, horrors, or just more smelly tunnels");
                break;

            //if 2 exits opposite we are in a dumb hallway and it has variations of its description
            case 5:
            // 5 and 10 are the only two-flag values made of opposite flags in that ring, so they
            // get the straight hallway descriptions.
            case 10:
                names.Add("The hallway is long, dark, and hiding lots of scary things... like syphillis");
                names.Add("This tunnel is dank and moldy... like your underwear.");
                names.Add("This corridor seems to stretch forever into the gloom.  At least there is nowhere for anything to hide nearby... except under or inside that corpse over there.");
                names.Add("A tiny river of brackish water flows through here... and look, a rat riding a piece of poop!");
                names.Add("The hallway continues into the murky gloom.  This place sure could use a nightlight.");
                names.Add("Another dumb long hallway, sigh");
                break;

            //if 3 exits we got a 3 way junction and we'd better describe it somehow
            case 7:
            // 7, 11, 13 and 14 are the four possible ways to set exactly three of the four flags.
            case 11:
            case 13:
            case 14:
                names.Add("You have a choice, head towards the smell of poop, head towards the smell of barf, or go back the way you came which smells like poop and barf");
                names.Add("Monster guts are splattered all over, but aside from that, this looks like a pretty normal T junction");
                names.Add("You see footprints going one way... but maybe those are yours from previously?");
                names.Add("Various bugs and creepy crawlies are all over the floor here - hurry up and keep moving, gross");
                names.Add("The proverbial fork in the road beckons... but in this case, both choices are equally bad and smelly");
                break;

            //if 4 exits we got a 4 way junction and we'd better describe it somehow
            default:
                // Catches 15 (all four flags) and any value not listed above, such as numbers
                // above 15, so an unexpected doors value still gets a crossroads description.
                names.Add("You stand at a dank, smelly crossroads, just like with your life.  Which way?");
                names.Add("So many choices on where to go.  Which one will it be?");
                names.Add("A 4-way junction.  Maybe spin in circles and choose randomly?");
                names.Add("This dark and smelly 4-way stop is deserted, just like your brain.  Time to move along.");
                names.Add("You hear the sound of water dropping and the smell of... things that should not be described");
                names.Add("One way, or another, they're going to getcha getcha getcha... just choose a direction already");
                break;
        }
        // Every branch adds at least two strings, so the helper always receives a choice among
        // several lines.
        return CustomFunctions.GetRandomItemInList(names);
    }

    public static string GetRandomDungeonEnemyKilledText()
    {
        // Nine fixed lines shown once a dungeon fight has been won. No input is used, and each
        // call picks again.
        List<string> names = new List<string>() { "The enemies are all dead.  Their corpses might actually improve the smell in here.", "The enemies have been wiped out.  Too bad all these corpses won't stop more from attacking.", "The enemies have been defeated.  A few of them have been defeeted also.  Gross.", "The enemies have been crushed.  That wasn't very nice.", "The enemies have been overcome.  Better lucky than good, I guess.", "You whooped those tools.  Nice job, I guess.", "Another fight, another victory.  Yawn.", "Impressive that you were able to win while sucking that bad.  Way to go.", "The enemies are toast.  Took you long enough, sheesh." };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// dungeonName is inserted into the candidates at different positions, at the start of some
    /// sentences and in the middle of others.
    /// </summary>
    public static string GetRandomDungeonEntranceDesc(string dungeonName)
    {
        // All seven variants are concatenated before one is picked. Under C# rules a null
        // dungeonName concatenates as empty text, leaving a gap where the name would be.
        List<string> names = new List<string>() { "Your heroes have entered "+ dungeonName + ".  It's not that bad.  You're not saying you like to build a summer home here but the slimy walls are actually quite lovely.", "As your heroes enter "+dungeonName+", they can't help but wonder about all the life choices that brought them here.  What were they thinking?", dungeonName + " stretches out in front of your heroes like a giant zit ready to be popped, straining and oozing.", "Your heroes have taken a single step into "+dungeonName+" and they're already second guessing the decision to enter here.", "Your heroes have entered the tragic dump know as "+dungeonName+".  At least the smell is an improvement over the Fortress.", "Yikes.  Just yikes.  "+dungeonName+" is not a very nice place at all.  It could use a plant to liven up the place a bit.", "Your heroes strenuously object to entering "+dungeonName+", but being the jerk that you are, you're making them go in there anyway." };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Always returns one of four lines about defeating a large foe. When tickets is positive, one
    /// of four ticket lines that quote the count is appended after two spaces.
    /// </summary>
    public static string GetRandomDungeonMinobossKilledText(int tickets)
    {
        // The base line is picked first and does not depend on tickets, so a count of zero or
        // below still yields a complete one-sentence message.
        string text = CustomFunctions.GetRandomItemInList(new List<string>() { "After a tough battle, that enemy is toast.", "It took a while to wear that thing down, but you finally won, surprisingly.", "Nice job taking down that monstrous thing.  That's just the tip of the iceberg in this dungeon, though.", "The giant monster falls dead at your feet.  You might celebrate if you weren't so winded." });
        // Only a positive count adds a second sentence; 0 or a negative value returns the base
        // line alone.
        if (tickets > 0)
        {
            // int.ToString without a format string writes the bare digits with no grouping, so
            // 1500 appears as 1500. The count is spliced into all four candidates before one is
            // chosen.
            List<string> growths = new List<string>() { "You better hope there are not many more like that, but you found " + tickets.ToString() + " tickets for your trouble!", "Oh look, " + tickets.ToString() + " tickets.  Don't mind if you do.", "At least you also got " + tickets.ToString() + " tickets out of it.", "The " + tickets.ToString() + " tickets you found help you feel better." };

            // Two spaces join the sentences, matching the double spacing used inside the other
            // literals. Example: tickets 3 might yield The giant monster falls dead at your feet.
            // followed by At least you also got 3 tickets out of it.
            text = text +"  " + CustomFunctions.GetRandomItemInList(growths);
        }

        // Returns either one sentence or two, depending only on whether tickets was positive.
        return text;
    }

    /// <summary>
    /// Returns a line refusing an action. It takes no input and does not say why the action was
    /// refused, so callers must check the condition themselves before calling.
    /// </summary>
    public static string GetRejection()
    {
        // The list is passed straight to the helper without a local, but it is still rebuilt on
        // every call.
        return CustomFunctions.GetRandomItemInList(new List<string>() { "Yo, turd, you can't do that right now.", "You got turds in your ears?  I said you can't do that.", "Hey turd for brains, no means no.", "Look, you can keep pushing, but that turd has sailed.", "A turd walks into a bar, now it's a popsicle.  Also, no.", "No can do, so beat it, nerd.", "Stop being so dumb, that's a big no.", "Nice try, Fartimus Maximus, but no.", "Negative, ya dingus. Now go away before I taunt you for a second time.", "Nope!  Go chow on some farts.", "Get lost and go dutch oven yourself." });
    }

    /// <summary>
    /// Returns one of ten fixed insult lines, with no input and no state.
    /// </summary>
    public static string GetInsult()
    {
        return CustomFunctions.GetRandomItemInList(new List<string>() { "You look like the wet side of a fart.", "You make turbo dorks seem cool.", "You smell like a sack of unwiped buttholes.", "Did you find your brain in a bowling alley lost and found?", "I've heard farts that sound smarter than you.", "Calling you 'turd for brains' is insulting to turds.", "Your mother was a hamster and your father smelt of elderberries.", "You miserable, vomitous mass.", "Beat it, nerd!", "Moron!  Your bus is leaving!" });
    }

    /// <summary>
    /// Returns one of twenty fixed victory lines, chosen without regard to how the battle actually
    /// went.
    /// </summary>
    public static string GetWinBattle()
    {
        List<string> names = new List<string>() { "Surprisingly, you won that battle!", "You won?  How lucky!", "You won... for now", "You won... this time", "Victory!", "Victurdry!", "Winner winner chicken turd!", "Looks like losers win sometimes", "Win now, loser forever", "Win now, loser always", "You won?  How?", "You won?  Is this a dream?", "You won, but they weren't trying", "Blah, blah, blah, winning, whatever", "You remain unflushed!", "You won, but only because you cheated", "You won, but only because you bribed the refs", "The winner is... this gaggle of dorks", "Feels like we all lost, honestly", "Remember kids, losers never win" };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of seven fixed lines for running from a battle.
    /// </summary>
    public static string GetRunAwayPhrase()
    {
        return CustomFunctions.GetRandomItemInList(new List<string>() { "You bravely ran away!", "Better to run than be pantsed", "Yeah, that's right, keep running", "OK, but you can't run from what you are!", "Run, Forrest, run!", "Coward, thy name is you", "Have somewhere better to be?" });
    }

    /// <summary>
    /// Returns one of six fixed lines announcing that the party is repeating a map.
    /// </summary>
    public static string GetRestartMap()
    {
        List<string> names = new List<string>() { "Now your heroes are heading back to do it all over again... because they're bored, or idiots.", "Time to run that map again... because your heroes have nothing better to do.", "Time to re-run that same map... wooo, fun.", "Time to grind that map again because this is an RPG and that is what you do.", "Didn't you just finish that map?  Time to do it again I guess.", "Time to grind that map again, this is how we know we're playing a real old school RPG." };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of four fixed lines for a party that has finished an area and is now idle.
    /// </summary>
    public static string GetChilling()
    {
        List<string> names = new List<string>() { "Your heroes are now chilling out waiting for your instructions, because they lack will and even proper brains.", "Your heroes are done doing the thing and now they're doing nothing because they're brain dead zombies.", "Your heroes finished that area and are now standing around picking their noses.", "Your idiots, I mean heroes, are ready for a new thing to do now." };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of three fixed lines for a defeated party. The lines mention a resurrection
    /// wait, but this method only supplies text; it does not start any timer.
    /// </summary>
    public static string GetWipedOut()
    {
        List<string> names = new List<string>() { "Your heroes have been defeated.  Ghost Ninjas have dragged them back to your fortress where they will resurrect... eventually.", "Your super lame hero party got annihilated.  Great job, stooge.  Now you have to wait for them to resurrect.", "Pathetically, your team got dumptrucked just now.  Better luck next time." };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Six sentence openers. Each ends with a verb or preposition followed by a space, ready for
    /// text to be appended directly after it.
    /// </summary>
    public static string GetFleePhrase()
    {
        List<string> names = new List<string>() { "Like a bunch of wussies, your heroes fled ", "Like stereotypical Frenchmen, your heroes ran away from ", "Like a gaggle of weiners, your heroes fled ", "Like a husband when it is time to do chores, your heroes vanished from ", "Like a turd getting flushed, your heroes disappeared from ", "Like beer at a frat party, your heroes disappeared from " };
        // The phrase is incomplete on its own; without appended text the returned string ends
        // mid-sentence with a trailing space.
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns a short exclamation picked from a long fixed list, with no input.
    /// </summary>
    public static string GetExclamation()
    {
        List<string> names = new List<string>() { "Holy farts!", "By the OMEGA MULLET's holy locks!","What the freak just happened?!", "Wowzers!","Holy boogers!","Cheese and crackers!", "Mega turds!", "Double turds!", "Triple turds!", "Quadruple turds!","Mother of all turds!","Double farts!","Triple farts!","Balls!","Baller!","Redonkulous!","Slap the fat douche!","Totally bonkers!","That was bananas!","Rad!","Gnarly!","Whoop!", "Sick!", "Hooray!", "Stronk!", "Stonks!", "Dude!", "Far out!", "Holy mullets!", "Whoa!", "Righteous!", "Bodacious!", "What?  What!", "That was like one in a dozen!", "Door the shut front!", "Totes Magoats!", "Hutts' Butts!", "That slaps!" };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of eight fixed stories about a failed expedition. The text describes lost loot,
    /// but this method changes no game state.
    /// </summary>
    public static string GetExpeditionFailMessage()
    {
        List<string> names = new List<string>() { "Your expedition team fell asleep on the side of the road and got robbed.  They were unable to finish the expedition and returned to the fortress with nothing except shame.", "Your expedition team putzed around too much and ran out of food, so they had to come back with nothing to show for it.  You really should fire these nerds.", "Stupidologists ambushed your expedition team and they were lucky to escape with their lives.  The loot they had acquired was all stolen.  Curses!", "Turns out that expedition was a scam.  When the team arrived at the destiniation all that was there was a note about wanting to contact us about our car's extended warranty and a phone number.", "Your expedition team managed to get its cart stuck in mud when crossing a puddle they thought wasn't too deep.  The cart lost its wheels and they had to carry the big dumb thing back to the fortress for repairs.", "It turned out that the map your expedition team used to navigate wasn't a map of the place where they were supposed to be going, but rather a map to your father's brother's nephew's cousin's former roommate's hooch stash... and they couldn't even find that, so they returned empty handed.", "The team reached 2 turns past what they thought was Turdnia, but unfortunately, the previous 27 turns included alcohol.  Some jerk said he knew which way was West but it was always to their left.  The whole trip is ruined and the team returned only slightly sober.", "Out of the corners of their yes, the team kept seeing strange stuff.  Like the hills have eyes... and ears, and something that wiggles when it shouldn't.  Your team decided that keeping everything they have connected to whatever it currently is should remain that way and turned around." };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Rolls a tier from 1 to level and returns a tip from the matching pool: tier 1 the basic
    /// tips, tier 2 the later tips, and any higher tier the short closing pool.
    /// </summary>
    public static string GetRumor(int level)
    {
        // Because Range excludes its upper bound, level + 1 makes level itself reachable. Example:
        // level 1 always rolls 1; level 2 rolls 1 or 2; level 4 rolls 1 to 4, and rolls of 3 and 4
        // both reach the final pool.
        int rand = UnityEngine.Random.Range(1, level + 1);
        // Tier 1 is the only pool a level-1 caller ever sees. Raising level spreads the roll
        // evenly, so each pool's share shrinks; at level 5, tier 1 gets one roll in five.
        if (rand == 1)
        {
            // Each branch returns at once, so only one pool is ever used per call, and its list is
            // built only when that branch runs.
            return CustomFunctions.GetRandomItemInList(new List<string>() { "Upgrading some buildings could unlock other buildings, so maybe you should do it even if doesn't seem super useful?", "Word on the street is... you're ugly", "Regular attacks have a 10% base chance to cancel a pending action - the target's intelligence helps prevent it and the attacker's perception helps make it happen", "You can make most pop up boxes go away by clicking them", "You should make manual backup saves once in a while in case your auto-save gets borked somehow - that might save your bacon", "More heroes and higher stats will help you explore maps faster - as in your little dude will move faster on the map", "You don't pay me so these tips are my only income.  Please continue, I HAVE 5 KIDS TO FEED!", "Skills are either magic-based or physical-based.  Magic skills work better with more intelligence and physical skills work better with more aptitude.", "The standard measure of distance here is the kilomullet (km).  That is the length of 1,000 average sized mullets", "Stance change bonuses increase the longer a hero has held their current stance", "Foremen are always training, each additional construction effort will reduce the rate in which they train", "Higher activity levels will increase the bonus the hero provides to that feature and will garner some talent points", "The first secret area will unlock a new building that will help you store more stuff.  It's ok, I guess.", "If you're sick of that douchy foreman, Iggy Ignoramus, consider exploring the second secret area...", "I heard that another construction foreman is lost out there in a hidden area.  Having another of those could be useful.", "The third secret area will unlock a new building that will help out a whole bunch.  I recommend getting that thing ASAP.", "Awesome is measured in Awesome Units (AU).  One AU is 42.7 ampere watt epochs per siemen ohm meter electron.", "If you're having trouble with a boss, just re-run a map for a while.  A couple levels and little bit of equipment should do the trick.", "The 'burn' effect reduces HP by 1%/sec (partially nullified by regeneration) and causes you to take 10% more damage from skills", "The 'frozen' effect makes the action guage fill 33% slower and causes you to do 25% less regular attack damage", "The 'stoned' effect makes the action guage fill 4x slower, but you take half damage from regular attacks and your regular attacks deal 2x damage", "The 'inspired' effect makes your skills execute 25% faster and reduces the delay for your next action after a skill by 25%", "The 'bleed' effect reduces HP by 1%/sec (partially nullified by regeneration), causes a character to take 10% more damage and deal 20% less damage", "The 'awesomified' effect increases all stats by 20%", "The 'stupidified' effect decreases all stats by 20%", "The 'barrier' effect decreases all incoming damage by 50%, but the duration of the effect is reduced by 1 second per damage reduced", "The 'sleep' effect stops the battle guage completely and greatly increases crits received and greatly reduces dodge.  Taking a hit reduces the duration of sleep.", "The 'fear' effect makes the character quake with fear and do nothing on a combat turn 40% of the time", "The 'berzerk' effect increases damage dealt by 25%, but the character will only attack - no skills or items will be used", "The 'dazed' effect makes the character do nothing on a combat turn 25% of the time, decreases damage dealt by 10%, and decreses crit, dodge, splash, and canx chance by 25%", "The 'seal' effect prevents a character from using skills", "The 'inept' effect prevents a character from using items", "The 'sharp sight' effect doubles the chance of landing a critical hit", "The 'lure' effect causes adversaries to target the lured character with attacks almost all the time", "The 'poison' effect causes characters to lose HP instead of gain HP at the regeneration rate", "The 'regen' effect causes characters to regenerate HP at triple their usual rate", "The 'jinxed' effect causes characters to roll the lowest possible damage and block rolls", "The 'blessed' effect causes characters to roll the highest possible damage and block rolls", "Enemies regenerate health just like you do, though 1/4 as fast.  That means you might not be able to kill some enemies even if they can't kill you either!" });
        }
        else if (rand == 2)
        {
            //ones player should only get later on into the game
            return CustomFunctions.GetRandomItemInList(new List<string>() { "Earning expedition and research feature levels will give all the associated teams more upgrade points to use", "Many items have weaker effects on minibosses and even weaker effects on bosses", "Deep penetration into infinity portals can be very rewarding", "Higher rarity heroes have better stats, but also need more XP to level", "Research efficiency is one of the better long term investments", "Rumor has it that the guy you're talking to right now thinks you're an idiot and should leave", "There is a 'mysterious' way to unlock the ability the auto-renew blessings... but that is all I know", "The 2nd Noob skill, Decent Belch, is underrated.  You should level most heroes to Noob level 4 to acquire it for use.", "I hear tell that talent points are gained from levels, class levels, and skill levels, among other things", "Some douche told me that when you unlock a new feature, you often unlock new research projects, expedition types, books, or other stuff", "Increasing research speed by 10% will decrease research efficiency by 1% and vice versa.  It is hard to go fast and go smart, after all.", "Your heroes regenerate health and their skills cooldown during the combat rewards screen, so sometimes you might not want to click to skip it" });
        }

        // Reached for rolls of 3 and above, so it is never used at level 2 or below. As level
        // grows it takes most of the outcomes, for example 8 of 10 at level 10.
        return CustomFunctions.GetRandomItemInList(new List<string>() { "When the Blacksmith levels up equipment it gets better, but it won't be quite as good as equipment that dropped natively at that level", "Powerful artifacts or new books can be found in deeper tunnels and some secret areas", "Super secret stuff coming soon!", "I am one step closer to retiring from my life of crime thanks to your dumb donations", "When adding properties to equipment at the blacksmith, it will usually be a specific one that is native to that item, but there is a small chance it will be some other random one" });
    }
    /// <summary>
    /// Returns a comment on a chosen hero. It takes no hero argument, so the line never reflects
    /// the hero actually selected.
    /// </summary>
    public static string GetSelectedHeroQuip()
    {
        // Seventeen fixed lines, built and passed to the helper on every call.
        return CustomFunctions.GetRandomItemInList(new List<string>() { "No, not that one!  I think something is wrong with their brain... if they even have one.", "Yeah, that's a good choice.  Strong back... even if it is more crooked than a Stupidologist's brain stem.", "That there is the oldest hero I've ever seen in my entire life.  How is it still alive?", "Yes, take that one!  The stench of that one has been killing me for hours!", "That is definitely the shiniest rock in the box... and probably the dumbest", "Are you sure?  Seems like a giant tool to me.", "That one tried to pay for ale with pocket lint.  That should tell you all you need to know.", "I've met dumber people... barely", "Never before have I seen an actual turd look and act so much like a person", "They're all risky, but that one might be the biggest risk of all", "That one has potential... potential to be pain in your butt", "You know what they say, the turd never falls far from the butt... or something like that", "That one could be cannon fodder, at least.  And by that I mean you should stuff them into a cannon and launch them out of here.", "That douche makes crappy heroes look awesome", "Idiot, thy name is that hero", "That one seems surprisingly decentish... at least compared to the usual refuse that lands in here", "Uh, yikes.  I mean, super yikes." });
    }

    /// <summary>
    /// Nine fixed lines. No state of the building or the portals is read, so the talk stays the
    /// same however far the game has progressed.
    /// </summary>
    public static string GetCartographerTalk()
    {
        //for NPC converstaion in Portals
        return CustomFunctions.GetRandomItemInList(new List<string> { "I love math... math is great... especially quantum divergent infinitely recursive non-Euclidian geometry... that is how I open these portals, after all", "Upgrade this building to help me open better portals for you, duh!", "There are some weird forces at work in the world and portals can lead to impossible places.", "I'm busy, what do you need?", "Secret areas will have extra challenges, but reap better rewards.", "Secret areas get harder each time you complete them, but they'll keep giving you better rewards for each completion as well.", "The further along we go, the harder the portals are to open and the more fragments I need to do the required calculations.", "No one is perfect... I hate it, but sometimes I fail in opening a portal.", "Infinity portals are weird.  I don't even understand them.  Unlike the other portals, I need to use fragments every time you enter one." });
    }

    /// <summary>
    /// name is concatenated into every candidate, so the returned line always starts with it. A
    /// null name concatenates as empty text, leaving a line that begins with a space.
    /// </summary>
    public static string GetResupply(string name)
    {
        // All candidates are built before one is chosen, so every call performs one concatenation
        // per entry.
        List<string> names = new List<string>() { name + " is packing the, uh, packs", name + " is getting their head stuck in a sack", name + " is wistfully gazing at the horizon", name + " is looking for snacks", name + " is filling the booze, er, waterskins", name + " is tying their shoes", name + " is finding their lucky stick", name + " is procrastinating", name + " is crop dusting those actually doing something", name + " is peeing on the fire", name + " is burying the privvy", name + " is stuffing food into their pockets", name + " is taking a pre-adventure dump", name + " is making their pants not be on backwards anymore", name + " is kicking rocks", name + " is making a sandwich", name + " is taking a break", name + " is contemplating existentialism", name + " is laughing at their own joke", name + " is getting tangled up in a rope", name + " is being productively productive", name + " is complaining", name + " is scraping poop off their boots", name + " is staring off into space", name + " is sneaking away for a nap", name + " is making armpit fart noises", name + " is actually helping", name + " is wandering aimlessly", name + " is climbing a tree", name + " is putting out the fire", name + " is breaking down the tent", name + " is rolling up the bedrolls", name + " is battling existential dread", name + " is pondering Schrodinger's cat", name + " is eating questionable rations", name + " is sneaking away to avoid work", name + " is singing in the rain", name + " is dancing to the sound of farts", name + " is walking on broken glass", name + " is having sweet dream made of this", name + " is dancing like they just don't care" };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// hero.name is read while the list is built, whether or not a line that names the hero is
    /// picked, so hero must be non-null even when the returned line never mentions it.
    /// </summary>
    public static string GetSurprisePhrase(Hero hero)
    {
        // Three of the eight lines mention the hero; the others are generic, so a caller cannot
        // rely on the name appearing.
        List<string> names = new List<string>() { "Preemptive strike!  The enemies were so startled they pooped their pants a little!", "Preemptive strike!  The party surprised the enemies so much they nearly had a seizure!", "Preemptive strike!  The enemies were so stunned that one dropped a liver it was snacking on!", "Preemptive strike!  You scared the farts right out of these enemies... phew, stench!", "Preemptive strike!  " + hero.name + "'s horrid, but well-timed belch startled the enemies!", "Preemptive strike!  These dumb enemies weren't even paying attention!", "Preemptive strike!  " + hero.name + " threw a rock to distract the enemies!", "Preemptive strike!  " + hero.name + "'s BO is so bad that the enemies were stunned a bit!" };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// As with the surprise phrases, hero.name is read for every call during list construction, so
    /// a null hero fails before any pick is made.
    /// </summary>
    public static string GetAmbushPhrase(Hero hero)
    {
        // Four of the five lines name the hero, either at the start of the sentence or in the
        // middle.
        List<string> names = new List<string>() { "Enemies interrupted the party's fart contest and ambushed them!", hero.name + " was busy taking a dump and the enemies ambushed the party!", "The enemies snuck up on the party while " + hero.name + " was daydreaming... it is an ambush!", hero.name + " was too occupied with their wedgie and didn't notice these enemies!  Ambush!", hero.name + " was scratching their butt instead of watching out for enemies!  Ambush!" };
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of eleven title-cased battle headings, with no input.
    /// </summary>
    public static string GetBattlePhrase()
    {
        List<string> names = new List<string>() { "Monster Attack!!!11oneonesix", "Mash Some Monsters!", "Fight!  Fight!  Fight!", "Do You Ever Even Read This?", "Over There, a Squirrel!", "Fighty Fight Time", "Enter Egregious Enemies", "Monsters or Whatever I Guess", "Fighting and Stuff", "More Grinding, Yay", "Fighting or Whatever" };

        // Each call picks independently, so the same heading can appear for consecutive battles.
        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of eight title-cased headings for breaking pots, with no input.
    /// </summary>
    public static string GetBreakPotsPhrase()
    {
        List<string> names = new List<string>() { "Public Vandalism!", "Breaking Stuff for no Reason", "Smash Things Belonging to Others!", "They Were Ugly Pots Anyway", "RPGs Sure Hate Pots!", "All Pots Must Die!", "Smoking Some Pots!", "Die Pots!  Die!  Die!  Die!" };

        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of eight title-cased headings for meeting a teacher, with no input.
    /// </summary>
    public static string GetStrangeTeacherPhrase()
    {
        List<string> names = new List<string>() { "Strange Teacher!", "Insufferable Instructor!", "Peculiar Professor!", "Curious Coach!", "What's Up With This Weird Dude?", "Astonishing Advisor!", "Mystifying Mentor!", "Terrific (Terrible?) Tutor!" };

        return CustomFunctions.GetRandomItemInList(names);
    }

    /// <summary>
    /// Returns one of seven title-cased headings for a treasure hunt. Like every method here, it
    /// rebuilds its list on each call and keeps nothing between calls.
    /// </summary>
    public static string GetTreasureHuntPhrase()
    {
        List<string> names = new List<string>() { "Treasure Hunt!", "Quest For Booty!", "No One Knows How to Use a Paper Map Anymore!", "X Marks the, uh, Something!", "Woo, Finding Lost Stuff!", "Scavenger Hunt!", "Sidequest is the Bestquest" };
        return CustomFunctions.GetRandomItemInList(names);
    }
}
