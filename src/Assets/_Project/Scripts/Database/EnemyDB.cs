/*
 * Looks up an enemy id and builds a fresh EnemyData for it on every call; ids with no case give
 * null. Each case goes through one of four short wrappers that fixes the enemy type: normal,
 * miniboss, boss or rare. All four hand off to E, which applies the profile letter's multipliers
 * and then the type's multipliers, adds the family's element signs, and parses the element string
 * in AddElements. It then fills the drop table in AddDrops, which works only from the id and the
 * type. Bosses also get a minion list from Minions, which computes ids from number ranges. No
 * state is shared between calls.
 */
using System.Collections.Generic;
using static EnemyFamily;

//Every enemy the maps, dungeons, portals and trials name.  Stats are multipliers on the map's base enemy stats.
//Profiles: n normal, b brute, t tank, q quick, m mage (magical), p psionic, s swarm.
//Elements: a air, A awesome, e earth, f fire, h holy, l lightning, p pizza, s stupid, v void, w water; each + resists more, each - less.
public static class EnemyDB
{
    /// <summary>
    /// Each id gets its own case, with worlds numbered by the hundred (1xx, 2xx and so on), so an
    /// enemy's drops and its boss's minion list both follow from where its id sits. Callers must
    /// handle null for any id not listed, such as 3 or 111.
    /// </summary>
    public static EnemyData GetEnemyData(int id)
    {
        switch (id)
        {
            // Ids below 100 fall outside every world range in AddDrops, so the Sewer Rat gets
            // world 0 and no drops at all.
            case 1: return N(id, "Sewer Rat", Beast, 'q', "", "Found in every dank hole in the land, and it always seems to have friends nearby", 1001);
            // This rare's id is not one of the 5000–5003 special cases, so AddDrops returns at
            // world 0 and it drops nothing. R still gives it the rare ×1.5 HP and the boosted
            // rewards.
            case 2: return R(id, "Shiny Goblin", Humanoid, 'q', "A goblin so loaded with loot that it would rather run than fight", 1016);

            // World 1: Turdtorial
            case 100: return N(id, "Mr. Barfy", Humanoid, 'n', "", "The original wimp.  Barfs on people, mostly himself", 1001);
            // No skill ids are passed, so params gives an empty array and E stores an empty
            // skillId list.
            case 101: return N(id, "Little Barfy", Humanoid, 's', "", "Mr. Barfy's little brother, twice as whiny and half as gross");
            // "s+" parses to a single stupid entry of 1 + 0.25 = 1.25. As a swarm it also gets 0.8
            // on experience and mullets.
            case 102: return N(id, "Barfy Jr.", Humanoid, 's', "s+", "Takes after his dad in every disgusting way", 1001);
            case 103: return N(id, "Sir Barfs-a-Lot", Humanoid, 'b', "", "A knight of the barf table, sworn to upchuck on the unworthy", 1001);
            case 104: return N(id, "Barfy Bunny", Beast, 'q', "", "It hops.  It barfs.  It hops into its barf");
            case 105: return N(id, "Barf Bat", Beast, 'q', "a+", "Hangs upside down, which explains a lot about the barfing");
            case 106: return N(id, "Puddle of Barf", Slime, 's', "w+", "Nobody knows whose it was, but now it's angry");
            // World 1 misses the world-2-and-up tier formulas. This miniboss gets one drop, item
            // 10100 at 0.5, while normal world-1 enemies get it at 0.05.
            case 180: return M(id, "Big Barfy", Humanoid, 'b', "", "The biggest and barfiest of all the Barfys", 1001, 1004);
            // Minions(195) gives first = 100 and count 7, so the list is 100–106, exactly the
            // world-1 regulars above. As a boss it drops 10100 with chance 1. Brute HP 1.2 × boss
            // 3 gives maxHPmult 3.6.
            case 195: return B(id, "Barfzilla", Beast, 'b', "s+", "A towering monster of barf that stomps through the turdtorial", 1001, 1003, 1004);

            // World 2: Slime World
            case 200: return N(id, "Green Slime", Slime, 'n', "e+", "The most generic slime of them all", 1002);
            case 201: return N(id, "Blue Slime", Slime, 'n', "w+f+", "Wet, wobbly and blue", 1002);
            case 202: return N(id, "Red Slime", Slime, 'b', "f+w-", "A hot-tempered slime that burns to the touch", 1002);
            case 203: return N(id, "Yellow Slime", Slime, 'q', "l+", "Buzzing with static and bad intentions", 1012);
            case 204: return N(id, "Purple Slime", Slime, 'm', "v+h-", "A slime that has seen the void and didn't like it", 1002);
            case 205: return N(id, "Mini Slime", Slime, 's', "", "Small, squishy and surprisingly bitey");
            // "w++f-" parses to water 1 + 0.25 + 0.25 = 1.5 and fire 1 − 0.2 = 0.8.
            case 206: return N(id, "Snow Slime", Slime, 't', "w++f-", "A slime that never thaws, no matter how angry it gets", 1002);
            case 207: return N(id, "Sand Slime", Slime, 't', "e++w-", "Gritty in all the wrong places");
            // Because the family is Mech, E appends "l-" to make "e+l-", giving earth 1.25 and
            // lightning 0.8. Its common drop is 10000 + 200 + 208 % 5 = 10203 at 0.05.
            case 208: return N(id, "Metal Slime", Mech, 't', "e+", "Hard as iron and twice as smug", 1014);
            case 209: return N(id, "Slime Mold", Plant, 'n', "e+f-", "Half slime, half mold, all gross", 1008);
            case 280: return M(id, "King Slime", Slime, 't', "e+", "A slime with a crown and a big ego", 1002, 1007);
            case 281: return M(id, "Slime Knight", Slime, 'b', "e+", "A slime in armor, riding a smaller slime", 1003);
            case 282: return M(id, "Gelatinous Cube", Slime, 't', "w+", "It absorbs everything it touches, including adventurers", 1002, 1014);
            // Minions(295) uses count 10 for world 2, giving 200–209. Drops are 90200 at 0.3 and
            // 80200 at 0.5, with no third item because world 2 is below 3. Tank HP 1.4 × 3 = 4.2.
            case 295: return B(id, "Slime Emperor", Slime, 't', "e+w+", "The ruler of all slimes, dripping with authority", 1002, 1007, 1008);
            // By id range this is world 0, but AddDrops lists 5000 before the world check and
            // gives it two fixed drops. Quick HP 0.8 × rare 1.5 = 1.2.
            case 5000: return R(id, "Golden Slime", Slime, 'q', "A slime of pure gold that flees at the first sign of trouble", 1016);

            // World 3: The Five Lands
            case 300: return N(id, "Orc Grunt", Humanoid, 'b', "", "Smells like it fell into a dragon's litter box", 1003);
            case 301: return N(id, "Goblin Archer", Humanoid, 'q', "", "Misses a lot, but it has a lot of arrows");
            case 302: return N(id, "Hill Troll", Humanoid, 't', "e+", "Big, dumb and very hard to knock over", 1003);
            case 303: return N(id, "Warg", Beast, 'q', "", "A wolf that skipped obedience school", 1010);
            // With an empty element string the Undead family alone supplies "h-v+", giving holy
            // 0.8 and void 1.25.
            case 304: return N(id, "Skeleton Warrior", Undead, 'n', "", "All bones and no brains");
            case 305: return N(id, "Bandit", Humanoid, 'q', "", "Your money or your life, and probably both");
            case 306: return N(id, "Cave Bat", Beast, 'q', "a+", "Screeches in the dark until someone swats it");
            case 307: return N(id, "Giant Spider", Insect, 'q', "", "Way too many legs and way too many eyes", 1011);
            case 308: return N(id, "Dire Rat", Beast, 's', "", "A rat that has clearly been eating well");
            case 309: return N(id, "Kobold Miner", Humanoid, 'n', "e+", "Digs holes, then throws rocks from them");
            case 310: return N(id, "Wild Boar", Beast, 'b', "", "Charges first and asks questions never");
            case 380: return M(id, "Orc Warchief", Humanoid, 'b', "", "The orc that yells the loudest", 1004, 1003);
            case 381: return M(id, "Paranoid Wizard", Humanoid, 'm', "l+", "Convinced everyone is out to get him, and now they are", 1012, 1013);
            case 382: return M(id, "Skull Knight", Undead, 't', "", "A knight whose skull outlived the rest of him", 1003);
            // The string becomes "v+h-v+". The first v creates void 1.25, h creates holy 0.8, and
            // the second v passes only its 0.25 offset to AddToValue on the existing void entry.
            // Minions are 300–310. Drops are 90300 at 0.3, 80300 at 0.5 and 99030 at 0.02.
            case 390: return B(id, "Skullmaster", Undead, 'm', "v+", "The bony lord of Skull Mountain, by the power of nothing in particular", 1009, 1015, 1004);

            // World 4: The Doongocks
            case 400: return N(id, "Fratelli Thug", Humanoid, 'b', "", "A goon chasing the same treasure you are", 1003);
            // This Mech has no listed elements or skills, so its only element is lightning 0.8
            // from the Mech family rule.
            case 401: return N(id, "Booby Trap", Mech, 't', "", "Every treasure map has one, and it always goes off");
            case 402: return N(id, "Pirate Skeleton", Undead, 'n', "w+", "Died guarding the treasure and never got the memo");
            case 403: return N(id, "Cave Octopus", Beast, 'n', "w++", "An octopus in a cave, which is weird enough on its own", 1002);
            case 404: return N(id, "Giant Leech", Insect, 's', "w+", "Sucks the life out of the party, literally");
            case 405: return N(id, "Forest Spider", Insect, 'q', "e+", "It drops from the trees right onto your face", 1011);
            // Earth gets two plus signs (1.5) and air one minus (0.8). The Elemental family adds
            // nothing in E.
            case 406: return N(id, "Doom Boulder", Elemental, 't', "e++a-", "It rolls.  It crushes.  It rolls some more", 1003);
            case 407: return N(id, "Killer Bee", Insect, 'q', "a+", "Angry, buzzing and full of venom", 1011);
            case 408: return N(id, "Stag Beetle", Insect, 't', "e+", "Its pincers could cut a sword in half", 1014);
            case 409: return N(id, "Rotting Pirate", Undead, 'b', "w+", "Arr, it smells");
            case 410: return N(id, "Water Snake", Beast, 'q', "w+", "Slithers out of the wishing well", 1002);
            case 480: return M(id, "Mama Fratelli", Humanoid, 'b', "", "The meanest mother in the Doongocks", 1004, 1003);
            case 481: return M(id, "Sloth Monster", Humanoid, 'b', "", "Loves candy bars and hates adventurers", 1003, 1014);
            case 482: return M(id, "Queen Hornet", Insect, 'q', "a+", "The queen of the hive, and she brought the hive", 1011, 1004);
            case 483: return M(id, "Bone Organ Ghost", Undead, 'm', "v+", "Play the wrong note and it plays you", 1009, 1013);
            // The water entry comes from the string, while holy 0.8 and void 1.25 come from the
            // Undead rule. Its boss drops use world 4 (90400, 80400, and 99040 at 0.02).
            case 495: return B(id, "Three-Eyed Willy", Undead, 'b', "w+", "A pirate captain with one eye too many and treasure to protect", 1003, 1004, 1015);

            // World 5: The Flameswamp
            case 500: return N(id, "R.O.U.S.", Beast, 'b', "", "A rodent of unusual size.  They do exist", 1003);
            case 501: return N(id, "Flame Spurt", Elemental, 'm', "f++w-", "The swamp burps fire without warning");
            case 502: return N(id, "Lightning Sand Lurker", Elemental, 'n', "e+l+", "Hides in the lightning sand and pulls you under", 1012);
            case 503: return N(id, "Swamp Gator", Beast, 't', "w+", "All teeth and tail", 1003);
            case 504: return N(id, "Fire Ant", Insect, 's', "f+", "A tiny ant with a burning bite");
            case 505: return N(id, "Bog Mosquito", Insect, 'q', "a+", "It wants your blood, and it will get it", 1011);
            case 506: return N(id, "Will-o-Wisp", Elemental, 'm', "f+h+", "A floating light that leads travelers to their doom", 1013);
            case 507: return N(id, "Swamp Hag", Humanoid, 'm', "w+", "Brews potions out of things you don't want to know about", 1013);
            // Three elements in one string: earth 1.5, water 1.25 and fire 0.8. A letter ends the
            // sign run of the letter before it.
            case 508: return N(id, "Mud Golem", Elemental, 't', "e++w+f-", "A heap of swamp mud with a grudge", 1014);
            case 509: return N(id, "Marsh Troll", Humanoid, 'b', "w+", "Lives under the swamp bridge and charges a toll in blood");
            case 510: return N(id, "Firefly Swarm", Insect, 's', "f+", "Pretty, until they set you on fire");
            case 580: return M(id, "Giant R.O.U.S.", Beast, 'b', "", "A rodent of even more unusual size", 1003, 1010);
            case 581: return M(id, "The Brute", Humanoid, 'b', "", "A giant who insists on fighting in a sportsmanlike manner", 1003, 1004);
            case 582: return M(id, "Six-Fingered Count", Humanoid, 'q', "", "Has an extra finger and an extra sword", 1011, 1004);
            case 583: return M(id, "Albino Torturer", Humanoid, 'm', "", "Runs the machine.  Nobody wants to see the machine", 1013, 1009);
            // Profile 'n' has no case in E's profile switch, so only the boss step changes this
            // template: maxHPmult, experience and mullets are scaled from their starting values.
            case 595: return B(id, "Prince Humperdunk", Humanoid, 'n', "f+", "A cowardly prince with a very brave army", 1004, 1003, 1010);
            case 5001: return R(id, "Treasure Yeti", Beast, 'q', "A yeti with pockets full of loot and cold feet", 1016);

            // World 6: Alwayswinter Wood
            case 600: return N(id, "Frost Wolf", Beast, 'q', "w+f-", "Howls at the winter moon and at you", 1010);
            case 601: return N(id, "Snow Goblin", Humanoid, 'n', "w+f-", "A goblin in a very fluffy coat");
            case 602: return N(id, "Ice Elemental", Elemental, 'm', "w++f--", "A walking icicle with a cold heart", 1006);
            case 603: return N(id, "Yeti", Beast, 'b', "w+f-", "Big, white and abominable", 1003);
            case 604: return N(id, "Frozen Zombie", Undead, 'n', "w+f-", "It was dead before it froze, so it didn't mind");
            case 605: return N(id, "Snow Owl", Beast, 'q', "a+w+", "Swoops silently out of the blizzard");
            case 606: return N(id, "Icicle Bat", Beast, 'q', "w+a+f-", "Drops from the ceiling like an icicle, because it is one");
            case 607: return N(id, "Winter Dryad", Plant, 'm', "w+e+f--", "A tree spirit that never saw spring", 1013);
            case 608: return N(id, "Polar Bear", Beast, 'b', "w+", "Cuddly from a distance, deadly up close", 1003);
            case 609: return N(id, "Frost Giant Youth", Humanoid, 't', "w+f-", "Only a child, but already bigger than a house", 1014);
            case 610: return N(id, "Penguin Soldier", Beast, 'n', "w+", "Marches into battle in a tiny tuxedo");
            case 680: return M(id, "Frost Giant", Humanoid, 'b', "w++f-", "Its breath freezes rivers solid", 1006, 1003);
            case 681: return M(id, "Witch's Dwarf", Humanoid, 'q', "w+", "The witch's loyal and very grumpy servant", 1013, 1011);
            case 682: return M(id, "Ice Wyrm", Beast, 'm', "w++f-", "A dragon that swapped fire for frost", 1006, 1014);
            case 683: return M(id, "Frozen Lich", Undead, 'm', "w+", "A lich that chose eternal winter on purpose", 1006, 1015);
            // Minions(695) gives 600–610, all eleven world-6 regulars. 695 / 100 × 100 = 600, and
            // count is 11 for every world past 2.
            case 695: return B(id, "The Snow Queen", Humanoid, 'm', "w++f-", "Always winter, never Christmas, and she likes it that way", 1006, 1013, 1004);

            // World 7: Mustardfar
            case 700: return N(id, "Lava Droid", Mech, 't', "f++", "A droid built to swim in lava", 1014);
            // Empty elements plus the Mech rule leave a single lightning 0.8 entry.
            case 701: return N(id, "Battle Droid", Mech, 'n', "", "Roger roger", 1012);
            case 702: return N(id, "Magma Slug", Slime, 't', "f++w-", "Leaves a trail of molten rock wherever it goes", 1002);
            case 703: return N(id, "Lava Flea", Insect, 's', "f+", "Hops from lava pool to lava pool, and onto you");
            case 704: return N(id, "Mining Droid", Mech, 'b', "e+", "Mines the mustard mines with a big drill", 1003);
            case 705: return N(id, "Fire Imp", Elemental, 'q', "f++w-", "A prankster made of fire", 1005);
            case 706: return N(id, "Sith-y Apprentice", Humanoid, 'm', "v+", "Still learning the dark side, mostly the yelling part", 1009);
            case 707: return N(id, "Lava Crab", Beast, 't', "f+", "A crab with a red-hot shell", 1014);
            case 708: return N(id, "Mustard Elemental", Elemental, 'm', "f+p+", "Tastes like mustard.  Don't ask how we know", 1005);
            case 709: return N(id, "Scorched Trooper", Humanoid, 'n', "f+", "Wears a lot of armor and can't hit anything", 1012);
            case 710: return N(id, "Ash Vulture", Beast, 'q', "a+f+", "Circles above the lava waiting for someone to fall in");
            case 780: return M(id, "Droideka", Mech, 't', "l+", "Rolls in, unfolds and shields up", 1012, 1014);
            case 781: return M(id, "General Grievance", Mech, 'b', "", "A droid general with four swords and a terrible cough", 1003, 1004);
            case 782: return M(id, "Lava Serpent", Beast, 'm', "f++", "A serpent that swims through molten rock", 1005);
            case 783: return M(id, "Sith Inquisitor", Humanoid, 'p', "v+", "Asks a lot of questions, none of them friendly", 1009, 1010);
            // The psionic profile sets damageType to psionic and raises mulMult, perMult and
            // sptMult. Its HP multiplier is the starting one times the boss's 3.
            case 795: return B(id, "Anakid Landjogger", Humanoid, 'p', "f+v+", "He has the high ground and he hates sand", 1009, 1005, 1004);

            // World 8: Middle Girth
            case 800: return N(id, "Uruk-Hai", Humanoid, 'b', "", "Meat's back on the menu", 1003);
            case 801: return N(id, "Cave Troll", Humanoid, 't', "e+", "They have a cave troll", 1003);
            case 802: return N(id, "Nazgoul", Undead, 'm', "v+", "A ghostly rider that shrieks at the worst moments", 1010);
            case 803: return N(id, "Warg Rider", Humanoid, 'q', "", "An orc on a wolf, doubling the bad breath");
            case 804: return N(id, "Goblin Sapper", Humanoid, 'n', "f+", "Carries a torch into battle.  Into a mine full of powder");
            case 805: return N(id, "Mountain Eagle", Beast, 'q', "a++", "Never gives anyone a ride when they need it");
            case 806: return N(id, "Stone Giant", Elemental, 't', "e++", "Throws boulders for fun", 1003);
            case 807: return N(id, "Crebain", Beast, 's', "a+", "Spies from the west, and they poop on everything");
            case 808: return N(id, "Mirkwood Spider", Insect, 'q', "v+", "Big, hairy and hungry", 1011);
            case 809: return N(id, "Dead Marsh Ghost", Undead, 'm', "w+", "Follow the lights and join them", 1013);
            case 810: return N(id, "Sneakel", Humanoid, 'q', "", "It wants the precious.  It wants your precious too", 1011);
            case 880: return M(id, "Balrug", Elemental, 'b', "f++w-", "A demon of shadow and flame that really ties the room together", 1005, 1004);
            // "v++" makes void 1.5, then the Undead "h-v+" adds holy 0.8 and passes +0.25 to
            // AddToValue on the void entry.
            case 881: return M(id, "Witch-King", Undead, 'm', "v++", "No man can kill him, so send a woman", 1010, 1015);
            case 882: return M(id, "Shelob's Cousin", Insect, 'q', "v+", "Less famous than Shelob and bitter about it", 1011, 1013);
            case 883: return M(id, "Oliphaunt", Beast, 't', "e+", "Grey as a mouse, big as a house", 1003, 1014);
            case 895: return B(id, "Sarumon", Humanoid, 'm', "l+v+", "A wizard who went to the dark side for the better tower", 1012, 1004, 1015);

            // World 9: Turdnia
            case 900: return N(id, "Talking Beaver", Beast, 'n', "w+", "Won't stop talking about dams");
            case 901: return N(id, "Minotaur Guard", Humanoid, 'b', "", "Half bull, half man, all angry", 1003);
            case 902: return N(id, "Faun Spy", Humanoid, 'q', "e+", "Invites you for tea, then reports you to the witch", 1013);
            case 903: return N(id, "Werewolf", Beast, 'b', "v+", "Only a man at the worst possible times", 1010);
            case 904: return N(id, "Hag of the Wood", Humanoid, 'm', "v+", "Older than the trees and twice as bent", 1013);
            case 905: return N(id, "Dwarf Archer", Humanoid, 'q', "e+", "Short, bearded and a dead shot");
            case 906: return N(id, "Giant Rumblebutt", Humanoid, 't', "e+", "A giant whose stomach rumbles louder than his voice", 1003);
            case 907: return N(id, "Boggle", Humanoid, 's', "", "Small, ugly and loyal to whoever is winning");
            case 908: return N(id, "Ghoul", Undead, 'n', "v+", "Eats what the others leave behind");
            case 909: return N(id, "Ettin", Humanoid, 'b', "", "Two heads, zero good ideas", 1003);
            case 910: return N(id, "Stone Statue", Elemental, 't', "e++", "Turned to stone and still angry about it", 1014);
            case 980: return M(id, "Minotaur Captain", Humanoid, 'b', "", "Leads the minotaurs by being the biggest", 1003, 1004);
            case 981: return M(id, "Werewolf Alpha", Beast, 'q', "v+", "The leader of the pack", 1010, 1011);
            case 982: return M(id, "The Wicked Dwarf", Humanoid, 'q', "e+", "The witch's right hand and left dagger", 1011, 1013);
            case 983: return M(id, "Cyclops", Humanoid, 'b', "", "Has one eye and one plan: smash", 1003);
            // This Elemental gets no family elements, so "v++h-" stays void 1.5 and holy 0.8, with
            // no extra void.
            case 995: return B(id, "Tash the Inexorable", Elemental, 'm', "v++h-", "A four-armed vulture god who haunts the ruins", 1015, 1010, 1004);
            // The earlier 996 check in Minions points this boss at 600–610; the generic rule would
            // give 900–910. Its drops still come from 996 / 100 = world 9: 90900, 80900 and 99090.
            case 996: return B(id, "The Pale Witch", Humanoid, 'm', "w++f-", "She turns her enemies into statues and her winters into forever", 1006, 1013, 1015);

            // World 10: Waturdworld
            case 1000: return N(id, "Smoker Raider", Humanoid, 'n', "f+", "Smokes, raids and smells of both");
            case 1001: return N(id, "Jet Ski Pirate", Humanoid, 'q', "w+", "Zips around shooting at everything", 1012);
            case 1002: return N(id, "Mutant Fish", Beast, 'n', "w+", "Has gills, lungs and a bad attitude", 1002);
            case 1003: return N(id, "Sea Serpent", Beast, 'b', "w++", "Rises out of the waves right under your raft", 1003);
            case 1004: return N(id, "Giant Crab", Beast, 't', "w+", "Pinches first, pinches later", 1014);
            case 1005: return N(id, "Jellyfish", Slime, 's', "w+l+", "A sting that lasts all day", 1012);
            case 1006: return N(id, "Drowned Sailor", Undead, 'n', "w++", "Went down with the ship and came back up");
            case 1007: return N(id, "Piranha Swarm", Beast, 's', "w+", "Strips a cow to the bone in seconds, and you aren't a cow");
            case 1008: return N(id, "Water Elemental", Elemental, 'm', "w++l-", "A wave that walks", 1006);
            case 1009: return N(id, "Barnacle Golem", Elemental, 't', "w+e+", "An old ship hull held together by barnacles", 1014);
            case 1010: return N(id, "Smoker Gunner", Humanoid, 'q', "f+", "Shoots from the deck of a rusty tanker");
            case 1080: return M(id, "Deacon's Lieutenant", Humanoid, 'b', "f+", "The Deacon's most loyal and least bright follower", 1003, 1004);
            case 1081: return M(id, "Kraken Tentacle", Beast, 't', "w++", "Just one tentacle.  Pray you never meet the rest", 1003, 1014);
            case 1082: return M(id, "Storm Elemental", Elemental, 'm', "l++a+", "A thunderstorm with a temper", 1012, 1005);
            case 1083: return M(id, "Mutant Shark", Beast, 'b', "w+", "Two fins, three rows of teeth", 1003, 1011);
            // From id 1095, world is 10, so the rare-tier drop is 90000 + 10 × 100 = 91000 and the
            // third drop is 99100. Minions are 1000–1010.
            case 1095: return B(id, "The Deacon", Humanoid, 'b', "f+", "The one-eyed leader of the Smokers, obsessed with finding dry land", 1004, 1003, 1005);

            // World 11: Dorksny World
            case 1100: return N(id, "Costumed Mascot", Humanoid, 'b', "", "The happiest and most violent place on earth", 1003);
            case 1101: return N(id, "Line Cutter", Humanoid, 'q', "", "Skips the line and your turn");
            case 1102: return N(id, "Animatronic Pirate", Mech, 'n', "w+", "Yo ho, yo ho, a malfunction for me", 1012);
            case 1103: return N(id, "Haunted Mansion Ghost", Undead, 'm', "v+", "One of the nine hundred and ninety-nine happy haunts", 1013);
            case 1104: return N(id, "Teacup Spinner", Mech, 'q', "", "Spins so fast it makes you barf");
            case 1105: return N(id, "Churro Vendor", Humanoid, 'n', "p+", "Charges fifteen mullets for a churro and hits you with it");
            case 1106: return N(id, "Singing Doll", Mech, 'p', "", "It's a small world after all, forever", 1009);
            case 1107: return N(id, "Park Security", Humanoid, 't', "", "No running, no fun, no mercy", 1014);
            case 1108: return N(id, "Screaming Toddler", Humanoid, 'p', "s+", "Its scream can shatter glass and resolve", 1010);
            case 1109: return N(id, "Evil Stepsister", Humanoid, 'm', "", "Jealous of everyone, especially you", 1013);
            case 1110: return N(id, "Flying Elephant", Beast, 'n', "a+", "Flies with its ears and drops what you'd expect");
            // Ids 1115, 1116, 1125 and 1126 still count as world 11 for drops. They lie above the
            // 1100–1110 range that Minions gives boss 1195.
            case 1115: return N(id, "Space Robot", Mech, 't', "l+", "Escaped from the spaced mountain ride", 1012);
            case 1116: return N(id, "Alien Animatronic", Mech, 'm', "v+", "The claw chose it, and it chose violence", 1012);
            case 1125: return N(id, "Floriduh Gator", Beast, 't', "w+", "Lives in a golf course pond and hates golfers", 1003);
            case 1126: return N(id, "Floriduh Man", Humanoid, 'b', "s++", "Nobody knows what he'll do next, least of all him", 1001);
            case 1180: return M(id, "Giant Mouse Mascot", Humanoid, 'b', "", "Ha-ha!  Its lawyers are scarier than it is", 1004, 1003);
            case 1181: return M(id, "Evil Queen", Humanoid, 'm', "v+", "Mirror mirror on the wall, who's the most violent of them all", 1013, 1009);
            case 1182: return M(id, "Sea Witch", Humanoid, 'm', "w++", "Will take your voice and your hit points", 1006, 1013);
            case 1183: return M(id, "Robo-Rodent", Mech, 't', "l+", "A mouse mascot with a steel skeleton and no soul", 1012, 1014);
            case 1195: return B(id, "The Imagineer", Humanoid, 'p', "l+", "Dreams up rides, robots and nightmares", 1009, 1012, 1004);
            // A fixed-drop rare, matched by id in AddDrops before any world arithmetic.
            case 5002: return R(id, "Platinum Mullet Beast", Beast, 'q', "A beast with a mullet of pure platinum and no courage at all", 1016);

            // World 12: Dagobutt
            case 1200: return N(id, "Swamp Slug", Slime, 't', "w+", "Slow, slimy and surprisingly strong", 1002);
            case 1201: return N(id, "Dragonsnake", Beast, 'b', "w+", "Swallows droids whole and spits them back", 1003);
            case 1202: return N(id, "Bog-wing", Beast, 'q', "a+", "A bat-bird thing that screeches all night");
            case 1203: return N(id, "Butt Mynock", Beast, 's', "a+", "Chews on power cables and other butts");
            case 1204: return N(id, "Gnarltree", Plant, 't', "e++f-", "A tree with roots in the dark side", 1014);
            case 1205: return N(id, "Dark Side Vision", Undead, 'p', "v+", "What's in there?  Only what you take with you", 1009);
            case 1206: return N(id, "Mud Lurker", Beast, 'n', "w+e+", "Waits in the mud for tasty adventurers");
            case 1207: return N(id, "Swamp Droid", Mech, 'n', "w-", "A droid that crashed into the swamp and rusted mean", 1012);
            case 1208: return N(id, "Knobby White Spider", Insect, 'q', "e+", "Grows from a tree root into a spider.  Don't think about it", 1011);
            // The string becomes "v++h-h-v+". Void starts at 1.5 and gets +0.25. Holy starts at
            // 0.8, and the repeated h- passes −0.2 to AddToValue.
            case 1209: return N(id, "Cave Shadow", Undead, 'm', "v++h-", "A shadow that moves when you don't", 1015);
            case 1210: return N(id, "Sith Spirit", Undead, 'p', "v+", "A dead sith lord who still won't shut up", 1009);
            case 1220: return N(id, "Trial Droid", Mech, 't', "l+", "Built to test young jedorks, and to break them", 1014);
            case 1221: return N(id, "Training Remote", Mech, 'q', "l+", "A floating ball that shoots you while you wear a blindfold", 1012);
            case 1230: return N(id, "Training Dummy", Mech, 't', "", "Hits back, which is not what dummies are supposed to do");
            case 1231: return N(id, "Jedork Initiate", Humanoid, 'q', "", "Only knows one move, but it knows it really well", 1009);
            case 1280: return M(id, "Dagobutt Dragon", Beast, 'b', "f+w+", "A swamp dragon with breath that could peel paint", 1005, 1003);
            case 1281: return M(id, "Swamp Monster", Beast, 't', "w++", "Rises from the bog when someone lands a ship in it", 1002, 1014);
            case 1282: return M(id, "Fallen Jedork", Humanoid, 'p', "v+", "Failed the trial cave, and now he is the trial", 1009, 1010);
            case 1283: return M(id, "Rancid Rancor", Beast, 'b', "", "A rancor that smells even worse than usual", 1003, 1004);
            // Both this boss and 1295 get the same minions, 1200–1210, because Minions only uses
            // id / 100 × 100.
            case 1290: return B(id, "Darth Vapor", Undead, 'p', "v++", "A vision in the cave that breathes very loudly", 1009, 1015, 1010);
            case 1295: return B(id, "Yodork", Humanoid, 'p', "h+v+", "Fight him you will.  Lose you might", 1009, 1013, 1007);

            // Chess creatures
            case 6000: return N(id, "White Pawn", Humanoid, 's', "h+", "The first to march and the first to fall");
            case 6001: return N(id, "Black Pawn", Humanoid, 's', "v+", "The first to march and the first to fall");
            // The id % 5 term picks the common item, so 6002 drops 10802, while 6000 and 6005 both
            // drop 10800.
            case 6002: return N(id, "White Knight", Beast, 'q', "h+", "Jumps over everyone in an L-shape", 1003);
            case 6003: return N(id, "Black Knight", Beast, 'q', "v+", "Jumps over everyone in an L-shape", 1003);
            case 6004: return N(id, "White Bishop", Humanoid, 'm', "h++", "Only ever moves diagonally, and only ever preaches", 1007);
            case 6005: return N(id, "Black Bishop", Humanoid, 'm', "v++", "Only ever moves diagonally, and only ever curses", 1015);
            case 6006: return N(id, "White Rook", Elemental, 't', "e+h+", "A castle that walks in straight lines", 1014);
            case 6007: return N(id, "Black Rook", Elemental, 't', "e+v+", "A castle that walks in straight lines", 1014);
            // This miniboss gets uncommon 80800 at 0.15 and common 10000 + 800 + 6020 % 5 = 10800
            // at 0.25.
            case 6020: return M(id, "White Queen", Humanoid, 'm', "h++", "The most powerful piece on the board and she knows it", 1017, 1007);
            case 6021: return M(id, "Black Queen", Humanoid, 'm', "v++", "The most powerful piece on the board and she knows it", 1017, 1015);
            // Minions(6030) passes the ≥6000 test and returns 6000–6007, all eight pieces of both
            // colours. Drops are 90800, 80800 and 99080, since world 8 ≥ 3.
            case 6030: return B(id, "White King", Humanoid, 't', "h++", "Moves one square at a time and makes everyone else do the work", 1017, 1004);
            case 6031: return B(id, "Black King", Humanoid, 't', "v++", "Moves one square at a time and makes everyone else do the work", 1017, 1004);

            // The position of a case in the switch has no effect; this rare's drops come from its
            // entry in AddDrops' special-case switch.
            case 5003: return R(id, "Jeweled Scarab", Insect, 'q', "A beetle encrusted with gems that scuttles away from any fight", 1016);

            // The ALPHA MULLET trial
            case 10000:
            // The 10000 case falls through, so both ids build the same boss under their own id.
            // Either id passes Minions' ≥10000 test, giving 100001–100005. Neither lies in a world
            // range, so AddDrops gives no drops. "A++" makes awesome 1.5.
            case 100000: return B(id, "The Alpha Mullet", Humanoid, 'p', "A++", "The mullet of mullets.  Business in front, murder in the back", 1009, 1017, 1004);
            // Ids from 100001 up give world 0, so the trial's regulars have no drop table entries
            // either.
            case 100001: return N(id, "Mullet Acolyte", Humanoid, 'n', "A+", "Growing out its first mullet", 1001);
            case 100002: return N(id, "Mullet Guard", Humanoid, 't', "A+", "Guards the mullet with its life", 1014);
            case 100003: return N(id, "Mullet Mage", Humanoid, 'm', "A+", "Channels the power of the mullet into spells", 1012);
            case 100004: return N(id, "Mullet Rogue", Humanoid, 'q', "A+", "Stabs from behind, where the party is", 1011);
            case 100005: return N(id, "Mullet Brute", Humanoid, 'b', "A+", "All party, no business", 1003);

            // Also reached by ids inside a world's range that have no case, such as 211.
            default: return null;
        }
    }

    /// <summary>
    /// Normal enemies get the profile multipliers only; the type switch in E has no normal case.
    /// </summary>
    static EnemyData N(int id, string name, EnemyFamily family, char profile, string elements, string desc, params int[] skills)
    {
        return E(id, EnemyType.normal, name, family, profile, elements, desc, skills);
    }

    /// <summary>
    /// Miniboss: E doubles maxHPmult and triples both reward bases after the profile values are
    /// set.
    /// </summary>
    static EnemyData M(int id, string name, EnemyFamily family, char profile, string elements, string desc, params int[] skills)
    {
        return E(id, EnemyType.miniboss, name, family, profile, elements, desc, skills);
    }

    /// <summary>
    /// Boss: in E, HP ×3 and rewards ×6. Here the minion list is added as well.
    /// </summary>
    static EnemyData B(int id, string name, EnemyFamily family, char profile, string elements, string desc, params int[] skills)
    {
        EnemyData data = E(id, EnemyType.boss, name, family, profile, elements, desc, skills);
        // Runs after E returns, because the list depends only on the id. The ids are computed, not
        // looked up through GetEnemyData.
        data.minionID = Minions(id);
        return data;
    }

    /// <summary>
    /// Rares take no element string; "" is passed, so only the family rule in E can add elements.
    /// </summary>
    static EnemyData R(int id, string name, EnemyFamily family, char profile, string desc, params int[] skills)
    {
        return E(id, EnemyType.rare, name, family, profile, "", desc, skills);
    }

    //the boss's underlings are the regular enemies of its home
    static List<int> Minions(int bossID)
    {
        // first is the lowest minion id and count is how many consecutive ids follow it.
        int first, count;
        // The tests run from the highest range down. 10000 and above must be caught before the
        // ≥6000 test, and the 996 exception before the generic hundreds rule.
        if (bossID >= 10000) { first = 100001; count = 5; }
        else if (bossID >= 6000) { first = 6000; count = 8; }
        else if (bossID == 996) { first = 600; count = 11; }
        else { first = bossID / 100 * 100; count = first == 100 ? 7 : first == 200 ? 10 : 11; }
        // A new list per call, so bosses never share one minion list instance.
        List<int> list = new List<int>();
        // Example: bossID 1295 gives first 1200 and count 11, so 1200 through 1210 are added.
        for (int i = 0; i < count; i++) list.Add(first + i);
        return list;
    }

    /// <summary>
    /// Builds one template in a fixed order: base fields, profile multipliers, type multipliers,
    /// family elements, element parsing, then drops. The type step scales what the profile step
    /// wrote.
    /// </summary>
    static EnemyData E(int id, EnemyType type, string name, EnemyFamily family, char profile, string elements, string desc, int[] skills)
    {
        // new List copies the params array, so skillId is never null and is empty when no skills
        // were passed.
        EnemyData data = new EnemyData(id) { name = name, desc = desc, family = family, enemyType = type, skillId = new List<int>(skills) };
        // Each profile sets only some fields; the rest keep EnemyData's constructor values. 'n',
        // or any letter without a case, changes nothing here.
        switch (profile)
        {
            // Brute trades agility and intellect for attack, HP and a 1.2 damage factor.
            case 'b': data.atkMult = 1.3; data.maxHPmult = 1.2; data.defMult = 1.1; data.agiMult = 0.8; data.intMult = 0.7; data.damage = 1.2; break;
            // Tank is the only profile that sets block (1.5), and it lowers damage to 0.9.
            case 't': data.defMult = 1.4; data.maxHPmult = 1.4; data.atkMult = 0.9; data.agiMult = 0.7; data.block = 1.5; data.damage = 0.9; break;
            case 'q': data.agiMult = 1.4; data.perMult = 1.2; data.lukMult = 1.2; data.maxHPmult = 0.8; data.defMult = 0.8; break;
            // Mage and psionic are the only profiles that change damageType.
            case 'm': data.intMult = 1.4; data.sptMult = 1.3; data.maxHPmult = 0.85; data.defMult = 0.8; data.damageType = DamageType.magical; break;
            case 'p': data.mulMult = 1.4; data.perMult = 1.2; data.sptMult = 1.1; data.damageType = DamageType.psionic; break;
            // Swarm is the only profile that lowers the reward bases, to 0.8 each.
            case 's': data.atkMult = 0.8; data.defMult = 0.8; data.maxHPmult = 0.7; data.damage = 0.8; data.baseExpReward = 0.8; data.baseMulletsReward = 0.8; break;
        }
        // Multipliers compound with the profile step: for example, a swarm miniboss would go from
        // 0.7 to 1.4 maxHPmult.
        switch (type)
        {
            // Example: a brute miniboss such as Big Barfy goes from 1.2 to 2.4 maxHPmult.
            case EnemyType.miniboss: data.maxHPmult *= 2; data.baseExpReward *= 3; data.baseMulletsReward *= 3; break;
            case EnemyType.boss: data.maxHPmult *= 3; data.baseExpReward *= 6; data.baseMulletsReward *= 6; break;
            // A rare's mullet base rises eight times against five for experience, on top of any
            // profile change.
            case EnemyType.rare: data.maxHPmult *= 1.5; data.baseExpReward *= 5; data.baseMulletsReward *= 8; break;
        }
        // The family signs are appended after the caller's string, so they merge with any listed
        // ones. An Undead "v+" ends at void 1.5 (1.25 + 0.25).
        if (family == Undead) elements += "h-v+";
        else if (family == Mech) elements += "l-";
        // Elements come before drops, but the two steps are independent: AddDrops reads only id
        // and enemyType, both set at construction.
        AddElements(data, elements);
        AddDrops(data);
        return data;
    }

    /// <summary>
    /// Parses a string of element letters, each followed by any number of '+' or '-'. It adds or
    /// merges one ElementalProperty per letter.
    /// </summary>
    static void AddElements(EnemyData data, string elements)
    {
        // i also advances inside the inner while, so each letter's sign run is consumed before the
        // next loop pass.
        for (int i = 0; i < elements.Length; i++)
        {
            // The default arm covers 'w', so any other unlisted character is also read as water.
            Element element = elements[i] switch
            {
                'a' => Element.air, 'A' => Element.awesome, 'e' => Element.earth, 'f' => Element.fire, 'h' => Element.holy,
                'l' => Element.lightning, 'p' => Element.pizza, 's' => Element.stupid, 'v' => Element.@void, _ => Element.water
            };
            // A letter with no signs gives 1, so "e" alone adds earth at 1.
            float value = 1f;
            while (i + 1 < elements.Length && (elements[i + 1] == '+' || elements[i + 1] == '-'))
            {
                // Each '+' adds 0.25 and each '-' subtracts 0.2: "w++" gives 1.5, "f--" gives 0.6
                // and "+-" gives 1.05.
                value += elements[++i] == '+' ? 0.25f : -0.2f;
            }
            // Repeated letters are matched here, so one element never gets two list entries.
            ElementalProperty prop = data.elementalProperties.Find(p => p.element == element);
            // A new element stores the full value. An existing one receives only the offset from
            // 1, so a second "v+" adds 0.25.
            if (prop == null) data.elementalProperties.Add(new ElementalProperty(element, value));
            else prop.AddToValue(value - 1f);
        }
    }

    //drops are the materials of the enemy's home world: common for regulars, rarer ones for bosses and rares
    static void AddDrops(EnemyData data)
    {
        // Drops depend only on the id and enemyType; the profile and elements play no part.
        int id = data.id;
        // Chess ids 6000–6099 map to world 8, and 100–1299 map to id / 100. For example, 1095
        // gives world 10, and 6031 gives 8. Everything else, including 1–99, 5000+ and 10000+, is
        // world 0.
        int world = id >= 6000 && id < 6100 ? 8 : id >= 100 && id < 1300 ? id / 100 : 0;
        // The four treasure rares get two fixed drops each and return before the world logic.
        switch (id)
        {
            case 5000: AddDrop(data, 90200, 0.5); AddDrop(data, 99030, 0.1); return;
            case 5001: AddDrop(data, 90600, 0.5); AddDrop(data, 99060, 0.1); return;
            case 5002: AddDrop(data, 91100, 0.5); AddDrop(data, 99110, 0.1); return;
            case 5003: AddDrop(data, 90300, 0.5); AddDrop(data, 99030, 0.15); return;
        }
        // World 0 ends here with an empty drop table, which covers ids 1, 2 and the trial ids.
        if (world == 0) return;
        // World 1 uses one item for every type, with only the chance scaling: boss 1, miniboss
        // 0.5, everything else 0.05.
        if (world == 1) { AddDrop(data, 10100, data.enemyType == EnemyType.boss ? 1 : data.enemyType == EnemyType.miniboss ? 0.5 : 0.05); return; }
        // Example for world 9, id 907: common 10000 + 900 + 907 % 5 = 10902, uncommon 80900, rare
        // 90900.
        int common = 10000 + world * 100 + id % 5, uncommon = 80000 + world * 100, rare = 90000 + world * 100;
        switch (data.enemyType)
        {
            // Minibosses get no rare-tier item.
            case EnemyType.miniboss: AddDrop(data, uncommon, 0.15); AddDrop(data, common, 0.25); break;
            // The extra 99000 + world × 10 item needs world 3 or above, so 295 gets two drops and
            // 390 three.
            case EnemyType.boss: AddDrop(data, rare, 0.3); AddDrop(data, uncommon, 0.5); if (world >= 3) AddDrop(data, 99000 + world * 10, 0.02); break;
            // Reached by normal enemies; rares never get here, because those with drops returned
            // at the id switch and the rest at world 0.
            default: AddDrop(data, common, 0.05); break;
        }
    }

    /// <summary>
    /// Appends one entry to dropTable.drops with no check for duplicates. Each call in AddDrops
    /// uses a different id, so entries do not repeat there.
    /// </summary>
    static void AddDrop(EnemyData data, int itemID, double chance)
    {
        data.dropTable.drops.Add(new Drop(itemID, chance));
    }
}
