/*
 * Builds the fixed definition of one talent-tree node from an integer ID. GetTalentData switches
 * over hard-coded IDs, fills a new TalentData with an object initializer, writes the requested ID
 * onto it and returns it; an ID with no case returns null. IDs are grouped in thousand-blocks, and
 * each block's classFamily arrays tie its entries to one or two class families. Nodes refer to
 * each other only by ID, through the unlock lists, so renumbering a case means updating every list
 * that names it. The class keeps no state, and each successful call allocates a fresh object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class has no fields, and its only member is static, so nothing needs to be created or
/// initialized before calling GetTalentData.
/// </summary>
public class TalentDB
{
    /// <summary>
    /// Accepts any int. An ID that matches a case yields a populated TalentData whose id equals
    /// talentID; anything else yields null, so callers must null-check before reading fields. For
    /// example, GetTalentData(1020) falls into case 1020, gets the entry requiring 1010 at level 2,
    /// has id set to 1020 and is returned. GetTalentData(1001) matches no case, reaches default and
    /// returns null.
    /// </summary>
    public static TalentData GetTalentData(int talentID)
	{
		// Starts as null so that an ID reaching the default branch leaves it unset. The check
		// after the switch turns that into a null return instead of a half-built object.
		TalentData talentData = null;

        // Case labels must be unique constants, so a duplicate ID fails to compile. By their
        // classFamily arrays, the thousands digit picks the block: 1 Brawler, 2 Brawler plus
        // Engineer, 3 Engineer, 4 Rogue plus Engineer, 5 Rogue, 6 Rogue plus Magus, 7 Magus, 8
        // Brawler plus Magus. The tens digit mostly follows the TIER headings. Nothing here checks
        // that IDs named in the unlock lists have cases of their own.
        switch (talentID)
        {            
            //TIER 1
            case 1000: //Class scaling
                // Root of the Brawler-only block. It sets neither unlockNodeRequired nor
                // unlockNodeOption, so no other node gates it. Like 3000, 5000 and 7000, it sets
                // no bonusReduxFactor, softcapLevel or afterSoftCapIncrease; it caps at maxLevel 5
                // with costs 2 and 10, and its text carries a [*] marker next to [0]. Entries
                // 1010, 1011 and 1012 all require this node at level 1.
                talentData = new TalentData
                {
                    talentName = "Problems Are Faces",
                    talentDesc = "Increase all stats [0] for each brawler-based class level earned by this hero -> current bonus: [*]",
                    talentQuote = "\"When you accomplish things by fighting every problem starts to look like a face\" - Justifying Fighting Guy",
                    firstLvlCost = 2,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.002 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 5,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1010: //Base Strength
                // Gated on 1000 at level 1. unlockNodeRequired and unlockLevelsRequired are
                // parallel lists read by index, so element 0 of each pairs node 1000 with level 1;
                // editing one list without the other breaks that pairing. The per-bonus arrays
                // each hold one element, index 0, matching the single [0] placeholder. Tier-one
                // base-stat entries such as this one allow maxLevel 80 with a perLevelCost of 1.
                talentData = new TalentData
                {
                    talentName = "Stronky Stronkness",
                    talentDesc = "Increase base strength [0]",
                    talentQuote = "\"Everyone has a plan until they are punched in the face\" - Mike Tython",
                    unlockNodeRequired = new List<int> { 1000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 1,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 80,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1011: //Gather Resources
                // Two-bonus entry. The text has [0] and [1], and bonusBase, bonusReduxFactor,
                // softcapLevel, afterSoftCapIncrease and bonusModType each hold two elements.
                // Index 0 is the general bonus and index 1 is the extra the text ties to the
                // gathering activity. Its siblings 1010 and 1012 also depend only on 1000 at level
                // 1, but this one uses perLevelCost 2 and maxLevel 50. 1021 continues this branch.
                talentData = new TalentData
                {
                    talentName = "Not Hunting, but Gathering",
                    talentDesc = "Increase resource production [0], and by an additional [1] if this hero's activity is set to gathering",
                    talentQuote = "\"Farming requires a strong back but no real brains to speak of\" - Never Farmed Dude",
                    unlockNodeRequired = new List<int> { 1000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.002, 0.005 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.0005, 0.002 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1012: //Base Toughness
                // Same shape as 1010, except bonusReduxFactor is 0.98 instead of 0.97 and
                // softcapLevel is 30 instead of 20. This ID is also listed in unlockNodeOption of
                // the Brawler plus Engineer entry 2010, so renumbering it means updating that list
                // as well as 1022's requirement.
                talentData = new TalentData
                {
                    talentName = "Defenzor",
                    talentDesc = "Increase base toughness [0]",
                    talentQuote = "\"The best defense is the best defense\" - Confustench, Wise Oracle",
                    unlockNodeRequired = new List<int> { 1000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 1,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 80,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            //TIER 2
            case 1020: //Base Damage for Physical damage skills
                // First tier-two entry. It requires 1010 at level 2, so reaching it from the root
                // takes 1000 at level 1 and then 1010 at level 2. Tier-two entries in this block
                // start at firstLvlCost 4, against 2 in tier one. 1030 depends on this node at
                // level 3.
                talentData = new TalentData
                {
                    talentName = "Vigorous Face Punching",
                    talentDesc = "Increase physical damage [0]",
                    talentQuote = "\"Either face punch with vigor or don't face punch at all\" - Vigorous face puncher",
                    unlockNodeRequired = new List<int> { 1010 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel =  new int[] { 30 },
                    afterSoftCapIncrease =  new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1021: //gather per activity
                // Requires 1011 at level 2 and mirrors its two-bonus layout: index 0 scales per
                // non-gathering activity level in the text, and index 1 is the gathering-activity
                // extra. perLevelCost 6 is three times 1011's 2. Both indexes soft-cap at level
                // 30, with post-cap increases of 0.0005 and 0.001. 1032 continues from here.
                talentData = new TalentData
                {
                    talentName = "Gathering Strength",
                    talentDesc = "Increase resource production [0] per non-gathering activity level of this hero, and by an additional [1] if this hero's activity is set to gathering",
                    talentQuote = "\"Weird that by getting better at other things you also get better at this thing\" - Oblivious Guy",
                    unlockNodeRequired = new List<int> { 1011 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.001, 0.002 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.0005, 0.001 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1022: //Base HP
                // Continues the toughness line: 1000 leads to 1012, which this entry requires at
                // level 2. Its numbers match 1020 apart from bonusBase 0.02 instead of 0.01. 1033
                // requires this node at level 3.
                talentData = new TalentData
                {
                    talentName = "Vitalogy",
                    talentDesc = "Increase base HP [0]",
                    talentQuote = "\"Can't find a better upgrade name\" - Teddie Vedder, Pearl Jelly",
                    unlockNodeRequired = new List<int> { 1012 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            //TIER 3
            case 1030: //Strength buff start of battle
                // Mixes modifier types. bonusModType index 0 is mult and index 1 is flat, so
                // bonusBase element 0 (0.01) pairs with the [0] chance and element 1 (5) with the
                // [1] seconds. The two indexes also scale differently past level 30, with
                // afterSoftCapIncrease 0.005 for the chance and 0.3 for the seconds. 1031 requires
                // this node at level 3 and 1040 at level 4.
                talentData = new TalentData
                {
                    talentName = "Gratuitious Loin Girding",
                    talentDesc = "Gives a [0] chance for a 10-20% strength buff to start each battle for [1] seconds",
                    talentQuote = "\"Always gird your loins for battle and your loins will never be ungirded for battle\" - Jack Handy",
                    unlockNodeRequired = new List<int> { 1020 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.01, 5 },
                    bonusReduxFactor = new double[] { 0.98, 0.97 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.005, 0.3 },
                    bonusModType = new ModType[] { ModType.mult, ModType.flat },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1031: //crit damage
                // Requires 1030 at level 3 and caps at maxLevel 30, with softcapLevel 24 below
                // that. afterSoftCapIncrease equals bonusBase here (both 0.06), and
                // bonusReduxFactor 0.99 is at the high end of the factors used. 1041 depends on
                // this node at level 4.
                talentData = new TalentData
                {
                    talentName = "This Damage is a Critical",
                    talentDesc = "Increase damage dealt by critical hits [0]",
                    talentQuote = "\"Sippin' on straight crits, let the damage slide over me\" - 42.7 Pilots ",
                    unlockNodeRequired = new List<int> { 1030 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.06 },
                    bonusReduxFactor = new double[] { 0.99 },
                    softcapLevel = new int[] { 24 },
                    afterSoftCapIncrease = new double[] { 0.06 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1032: //Armory
                // Branches off the gathering line, requiring 1021 at level 3. Three later entries
                // require it: 1052 and 1055 at level 4, and 1060 at level 5. perLevelCost equals
                // firstLvlCost at 6.
                talentData = new TalentData
                {
                    talentName = "Shop Smart, Shop S-Armory-Mart",
                    talentDesc = "Increases Armory equipment quantity, property chance, and rarity by [0] on store stock refresh",
                    talentQuote = "\"Watch out for off brand swords - those things will snap in half the first time you try to stab a bone giant in the junk\" - Sword Connoisseur",
                    unlockNodeRequired = new List<int> { 1021 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.025 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1033: //HP Regen
                // Third step of the toughness line: 1012, then 1022, then this entry at level 3.
                // Both 1034 and 1043 list it as their only requirement, so it splits into two
                // later branches; a change to its ID must be made in both.
                talentData = new TalentData
                {
                    talentName = "Regeneration Nation",
                    talentDesc = "Increase HP regeneration speed for this hero by [0]",
                    talentQuote = "\"Maybe you could try eating some food?  Or sleeping at an inn?\" - RPG Tropes",
                    unlockNodeRequired = new List<int> { 1022 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1034: //Extra action deck startup
                // Requires 1033 at level 3 and is itself required by 1044 at level 4. Its one
                // bonus, 0.05 at bonusBase index 0, is described as affecting every hero while
                // this hero is in the party. bonusReduxFactor 0.97 and softcapLevel 20 give it the
                // same curve shape as 1010, with maxLevel 30.
                talentData = new TalentData
                {
                    talentName = "Tactical Superiority",
                    talentDesc = "If this hero is in the adventure party, all heroes start combat with their action guage [0] more full than usual",
                    talentQuote = "\"Tactics are the currency with which victories on the battlefield are bought\" - Combat metaphor guy",
                    unlockNodeRequired = new List<int> { 1033 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.05 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            //TIER 4
            case 1040: // Attack Every Target (Splash Damage)
                // Requires 1030 at level 4, one level higher than 1031 asks of the same node. 1050
                // requires this entry at level 5. softcapLevel and maxLevel are both 20, and
                // afterSoftCapIncrease is 0.001.
                talentData = new TalentData
                {
                    talentName = "Takin' a Bath",
                    talentDesc = "Increase the chance for splash damage on nearby enemies on regular attacks by [0]",
                    talentQuote = "\"One might ask, 'How can sword damage splash?'  But that would be foolishly trying to make sense of nonsense.\" - Philosopherder",
                    unlockNodeRequired = new List<int> { 1030 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.025 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1041: // Gathering level scaling to all damage
                // Reached through 1030, then 1031, then this entry, which requires 1031 at level
                // 4. Three later entries name it: 1042 and the Brawler plus Magus stance 8030 list
                // it as an option, and 1051 lists it as one of two hard requirements at level 3.
                // It shares its numbers with 3033, 5033 and 7044.
                talentData = new TalentData
                {
                    talentName = "Strength Through Hoarding",
                    talentDesc = "Increase all damage dealt by this hero [0] for each gathering level they have",
                    talentQuote = "\"The more stuff you have, the better you are - everyone knows this\" - Wall Street Bro",
                    unlockNodeRequired = new List<int> { 1031 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1042: //Unlock Brutal Barbarian Class
                // Class unlock. It has no unlockNodeRequired; instead unlockNodeOption lists 1041
                // and 1050, each paired by index with level 1 in unlockLevelsOption. bonusModType
                // = new ModType[1] is a one-element array holding the enum's default value, and
                // there is no bonusBase, so no numeric bonus is defined. Every entry in this
                // switch with permanent = true also has maxLevel 1, no bonusBase and this
                // one-element ModType array.
                talentData = new TalentData
                {
                    talentName = "Unlock Brutal Barbarian Class",
                    talentDesc = "Unlocks the Brutal Barbarian class for this hero only. This unlock is PERMANENT you will not recover these talent points via a talent reset).",
                    talentQuote = "\"Barbarians are among the least dependable warriors in battle, their discipline is nonexistant\" - General Hugh Janis",
                    unlockNodeOption = new List<int> { 1041, 1050 },
                    unlockLevelsOption = new List<int> { 1, 1 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler },
                    permanent = true
                };
                break;

            case 1043: //Increase deflect chance
                // Second branch out of 1033, requiring it at level 4. 1053 depends on this node at
                // level 5. bonusReduxFactor 0.975 sits between the 0.97 and 0.98 used by most
                // entries; 3064 uses the same value.
                talentData = new TalentData
                {
                    talentName = "Deflectors to Full Power",
                    talentDesc = "Increases chance to deflect a physical attack by [0] -deflected attacks deal no damage-",
                    talentQuote = "\"I'm giving her all she's got, Captain!\" - Snotty",
                    unlockNodeRequired = new List<int> { 1033 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.975 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1044: //Shield bash
                // Requires 1034 at level 4. Both bonuses are mult: element 0 (0.03) is the [0]
                // chance and element 1 (0.05) is the [1] share of damage, and both soft-cap at
                // level 25. Two permanent unlocks list this ID as an option: 1045 in this block
                // and the Brawler plus Engineer stance 2030.
                talentData = new TalentData
                {
                    talentName = "Shield Bash",
                    talentDesc = "Provides a [0] chance to block [1] of incoming damage from a regular attack and reflect it onto the attacker",
                    talentQuote = "\"Not much is more satifying than bashing a dude on the head with the thing you ostensibly use for defense.\" - Brawler Bro",
                    unlockNodeRequired = new List<int> { 1034 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.03, 0.05 },
                    bonusReduxFactor = new double[] { 0.97, 0.97 },
                    softcapLevel = new int[] { 25, 25 },
                    afterSoftCapIncrease = new double[] { 0.004, 0.005 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1045: //Unlock Stout Soldier Class
                // Counterpart of 1042. It is gated only by options, 1044 or 1053 at level 1 each,
                // with no bonusBase, a single default ModType and permanent = true. 1054 lists
                // this unlock as its requirement at level 1.
                talentData = new TalentData
                {
                    talentName = "Unlock Stout Soldier Class",
                    talentDesc = "Unlocks the Stout Solider class for this hero only.  This unlock is PERMANENT (you will not recover these talent points via a talent reset).",
                    talentQuote = "\"Soldiers are among the most dependable warriors in battle, their discipline is second to none\" - General Hugh Janis",
                    unlockNodeOption = new List<int> { 1044, 1053 },
                    unlockLevelsOption = new List<int> { 1, 1 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler },
                    permanent = true
                };
                break;
            //TIER 5
            case 1050: // Help Me Helpless
                // Requires 1040 at level 5. Both indexes are mult: element 0 (0.05) is the chance
                // and element 1 (0.025) is the buff size in the text, and both soft-cap at 20.
                // This ID is an option for 1042, a hard requirement of 1051 at level 3 and a
                // requirement of 1061 at level 5.
                talentData = new TalentData
                {
                    talentName = "Outnumbered Outshmumbered",
                    talentDesc = "When this hero enters a battle where enemies outnumber heroes, gives a [0] chance to generate a [1] global damage buff for that battle",
                    talentQuote = "\"You often strike hardest when the odds are most bleak\" - Combat Philosopher",
                    unlockNodeRequired = new List<int> { 1040 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.05, 0.025 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 20, 20 },
                    afterSoftCapIncrease = new double[] { 0.02, 0.01 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 25,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1051: //Battle Speed, Reduce attack speed
                // The only Brawler-only entry with two hard requirements. unlockNodeRequired holds
                // 1041 and 1050, and unlockLevelsRequired holds 3 and 3 in matching order. Both
                // lists must gain or lose elements together to stay aligned.
                talentData = new TalentData
                {
                    talentName = "Wings Like Eagles",
                    talentDesc = "Reduce the time required for the next action after a regular attack by [0]",
                    talentQuote = "\"When Swords Fly\" - Famous Prince Song",
                    unlockNodeRequired = new List<int> { 1041, 1050 },
                    unlockLevelsRequired = new List<int> { 3, 3 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.015 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1052: //Artifact, Charge
                // Shares its requirement with 1055 (1032 at level 4), and both cost 10 from the
                // first level on. Index 1 (0.025), the extra the text ties to the artifacts
                // activity, is five times index 0 (0.005); the post-cap increases 0.001 and 0.005
                // keep the same ratio.
                talentData = new TalentData
                {
                    talentName = "As a Matter of Artifact",
                    talentDesc = "Increases artifact charge speed [0], and by an additional [1] if this hero's activity is set to artifacts",
                    talentQuote = "\"Honestly, I am more interested in Artifiction\" - Dad Jokester",
                    unlockNodeRequired = new List<int> { 1032 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 10,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.005, 0.025 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.005 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1053: // Equipment Strength
                // Requires 1043 at level 5 and is one of the two options for the 1045 unlock. It
                // defines a single mult bonus of 0.03 with soft cap 30 and maxLevel 30, the same
                // figures as 5051 and 7050.
                talentData = new TalentData
                {
                    talentName = "Strength Through Fashion",
                    talentDesc = "Increase the amount of strength and defense that equipment provides this hero by [0]",
                    talentQuote = "\"It isn't just what you wear, it is how you wear it.\" - Fashionista",
                    unlockNodeRequired = new List<int> { 1043 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily =new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1054: //Enhance Battle Standard
                // Requires the 1045 class unlock at level 1, so it sits behind a permanent entry
                // rather than a regular stat node. 3053, 3055, 5052 and 7055 follow the same
                // pattern with their own blocks' unlocks.
                talentData = new TalentData
                {
                    talentName = "Bearer of Bad News",
                    talentDesc = "Increase the effectiveness and duration of battle standards by [0]",
                    talentQuote = "\"Why do flags make a big bang in combat?  Who cares, flags are awesome!\" - Dr. Celdon Shooper",
                    unlockNodeRequired = new List<int> { 1045 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1055: //Artifact, Upgrade
                // Same gating and costs as 1052: 1032 at level 4, with firstLvlCost and
                // perLevelCost both 10. afterSoftCapIncrease 0.008 is higher than the 0.005 used
                // by most single-bonus entries here.
                talentData = new TalentData
                {
                    talentName = "Combating Artiflation",
                    talentDesc = "Decreases artifact upgrade costs by [0]",
                    talentQuote = "\"Back in my day we could upgrade 10 artifacts for a single golden mullet!\" - Old Timer",
                    unlockNodeRequired = new List<int> { 1032 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 10,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.008 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            //TIER 6
            case 1060: // Class XP
                // Requires 1032 at level 5, the highest level any of that node's three dependents
                // asks for. 1070 depends on this entry at level 5. The numbers (0.05 base, 0.97
                // reduction, soft cap 20, post-cap 0.01, maxLevel 25) recur in 3061 and 7055.
                talentData = new TalentData
                {
                    talentName = "Classy Move",
                    talentDesc = "Increase class XP gain for this hero by [0]",
                    talentQuote = "\"Weird to think that by doing your job you get better at your job\" - Ensign Obvious",
                    unlockNodeRequired = new List<int> { 1032 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.05 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 25,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1061: //boss damage
                // Requires 1050 at level 5 and is required by 1062 at level 5. softcapLevel 15 is
                // lower than in the rest of the block, and bonusReduxFactor 0.96 is the lowest
                // factor here. 3062 copies this curve on the Engineer side.
                talentData = new TalentData
                {
                    talentName = "You're Not the Boss of Me",
                    talentDesc = "Increase this hero's regular damage dealt to bosses and minibosses by [0]",
                    talentQuote = "\"I do what I want!\" - Petulant idiot",
                    unlockNodeRequired = new List<int> { 1050 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.04 },
                    bonusReduxFactor = new double[] { 0.96 },
                    softcapLevel = new int[] { 15 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;


            case 1062: //Damage scaling to kills
                // Kill-scaled entry: bonusMetric is MetricType.kills, and the text carries [*]
                // like the other kill-metric entries 3052, 5061 and 7060. decimalPlaces is {2, 2};
                // the other entries that set decimalPlaces (2010, 3070, 7062 and 8000) each use
                // {2}.
                talentData = new TalentData
                {
                    talentName = "All You Desire is Kill",
                    talentDesc = "Increases regular attack damage by [0] per every Log(10) kills by this hero -> current bonus: [*]",
                    talentQuote = "\"Everything gets better with practice... including killing these monstrous freaks\" - Grim Opiner",
                    unlockNodeRequired = new List<int> { 1061 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.0075 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    decimalPlaces = new List<int> { 2,2 },
                    bonusModType = new ModType[] { ModType.mult },
                    bonusMetric = MetricType.kills,
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            case 1070: // DoughJough
                // Requires 1060 at level 5 and is the last Brawler-only entry. The text words [1]
                // as an alternative to [0] when the hero is training, rather than as an addition.
                // Both indexes are mult, with bases 0.02 and 0.04 and post-cap increases 0.004 and
                // 0.01.
                talentData = new TalentData
                {
                    talentName = "DoughJough Want to Know?",
                    talentDesc = "Increase training progress for this hero at the DoughJough by [0] or by [1] if the hero is set to training",
                    talentQuote = "\"If you want your muscles to rise like baking bread, you knead to wok them hard\" - Dumb Pun Guy",
                    unlockNodeRequired = new List<int> { 1060 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 14,
                    perLevelCost = 7,
                    bonusBase = new double[]{ 0.02, 0.04 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.004, 0.01 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler }
                };
                break;

            //-----------------------------

            //Brawler + Engineer Tree
            //-----------------------

            //START

            case 2000: //Build time reduction
                // Root of the Brawler plus Engineer block: classFamily lists both families, and
                // there are no unlock lists. bonusBase 0.5 is worded as seconds in the text, and
                // bonusModType is new ModType[1], one element at the enum default rather than an
                // explicit flat or mult. The trailing comma after classFamily is legal in a C#
                // object initializer.
                talentData = new TalentData
                {
                    talentName = "Inspired Constructication",
                    talentDesc = "Each time this hero lands a killing blow, one construction effort is advanced [0] seconds",
                    talentQuote = "\"Sometimes watching others achieve glory can inspire greatness in oneself\" - Unknown Philosopher",
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.5 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[1],
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler, ClassFamily.Engineer },
                }; 
                break;

            //--------

            case 2010: // blacksmith enhance
                // Uses both gating lists. unlockNodeRequired asks for 2000 at level 5, and
                // unlockNodeOption offers 1012 from the Brawler block or 3010 from the Engineer
                // block, each at level 3. The same layout (block root at 5, plus one node from
                // each family's own tree at 3) appears in 4010, 6010 and 8010. decimalPlaces is
                // {2}.
                talentData = new TalentData
                {
                    talentName = "Brown (nose) Smithing",
                    talentDesc = "Increase all stats of this hero [0] for each level of the blacksmith -> current bonus: [*]",
                    talentQuote = "\"It takes strength and skill to be a good blacksmith and just a mouth to criticize one\" - Philosopher",
                    unlockNodeRequired = new List<int> { 2000 },
                    unlockLevelsRequired = new List<int> { 5 },
                    unlockNodeOption = new List<int> { 1012, 3010 },
                    unlockLevelsOption = new List<int> { 3, 3 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.5 },
                    bonusReduxFactor = new double[] { 0.98 },  
                    softcapLevel = new int[] { 20 }, 
                    afterSoftCapIncrease = new double[] { 0.1 },
                    decimalPlaces = new List<int> { 2 },
                    bonusModType = new ModType[1],
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler, ClassFamily.Engineer }
                };
                break;

            case 2030: //Stone
                // Permanent stance unlock that requires 2010 at level 5, with options 1044 or 3044
                // at level 3, so it needs progress in the shared block and in one single-family
                // tree. As with every permanent entry, it has no bonusBase and maxLevel 1.
                talentData = new TalentData
                {
                    talentName = "Let's Get Stoned (Stance)",
                    talentDesc = "Unlock the Stone Stance for this hero.  This unlock is PERMANENT (you will not recover these talent points via a talent reset).",
                    talentQuote = "\"Let's reclaim the term 'Stoner' for good!\" - Some Stoner",
                    unlockNodeRequired = new List<int> { 2010 },
                    unlockLevelsRequired = new List<int> { 5 },
                    unlockNodeOption = new List<int> { 1044, 3044 },
                    unlockLevelsOption = new List<int> { 3, 3 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler, ClassFamily.Engineer },
                    permanent = true
                };
                break;

            case 2070: //Unlock Master Monk
                // Requires ID 999 at level 5. Case 999 builds an entry holding only a name and an
                // id. Both costs are 9999. 4070 and 8070 share this requirement and price; 6070
                // shares the price but requires 6030 instead.
                talentData = new TalentData
                {
                    talentName = "Unlock Master Monk Class",
                    talentDesc = "Unlock the Master Monk class for this hero only.  This unlock is PERMANENT (you will not recover these talent points via a talent reset).",
                    talentQuote = "\"It's such a sweet sensation to punch dudes really hard\" - Monky Mark (of the Munky Bunch)",
                    unlockNodeRequired = new List<int> { 999 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 9999,
                    perLevelCost = 9999,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler, ClassFamily.Engineer },
                    permanent = true
                };
                break;

            //-----------------------------

            //Engineer Tree
            //-------------

            //TIER 1
            case 3000: // Class scaling
                // Engineer root, built like 1000 apart from text and classFamily: no unlock lists,
                // bonusBase 0.002, costs 2 and 10, maxLevel 5 and no soft-cap arrays. All four
                // Engineer tier-one entries, 3010 to 3013, require it at level 1.
                talentData = new TalentData
                {
                    talentName = "Engineer a Better Engineer",
                    talentDesc = "Increase all stats [0] for each engineer-based class level earned by this hero -> current bonus: [*]",
                    talentQuote = "\"The one thing an engineer can most benefit from engineering is their own body\" - Eugenics Engineer",
                    firstLvlCost = 2,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.002 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 5,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3010: //Base Aptitude
                // First Engineer stat entry, gated on 3000 at level 1 with the same curve as 1010.
                // Besides its own child 3023, it appears in the option list of the Brawler plus
                // Engineer entry 2010.
                talentData = new TalentData
                {
                    talentName = "Coordination",
                    talentDesc = "Increase base aptitude [0]",
                    talentQuote = "\"Clumsy people make poor blacksmiths.\" - Unknown",
                    unlockNodeRequired = new List<int> { 3000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 1,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 80,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3011: //Build speed
                // Two-bonus entry under 3000. Index 1 (0.02), the building-activity extra in the
                // text, is four times index 0 (0.005), and the post-cap increases keep that ratio
                // (0.001 and 0.004). 3031 continues from this node at level 2.
                talentData = new TalentData
                {
                    talentName = "Home Deprovement",
                    talentDesc = "Increases build speed [0], and by an additional [1] if this hero's activity is set to building",
                    talentQuote = "\"You can build faster or build better but not both\" - Constructo-philosopher",
                    unlockNodeRequired = new List<int> { 3000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.005, 0.02 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.004 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3012: //Base Luck
                // Same numbers as 3010: 0.02 base, 0.97 reduction, soft cap 20, maxLevel 80. Its
                // dependents are 3022 in this block and the option list of the Rogue plus Engineer
                // entry 4010.
                talentData = new TalentData
                {
                    talentName = "Lucky Strike",
                    talentDesc = "Increase base Luck [0]",
                    talentQuote = "\"Luck is merely the manifestation of preparation.  Also, this talent is worthless, and that is an affront to our whole profession.\" - Engineers",
                    unlockNodeRequired = new List<int> { 3000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 1,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 80,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;
            case 3013: //Mullet Bonus
                // Fourth child of 3000, so the Engineer root has four tier-one children where the
                // Brawler root has three. bonusReduxFactor 0.99 is the highest factor among them,
                // with perLevelCost 2 and maxLevel 50. 3030 continues from this node.
                talentData = new TalentData
                {
                    talentName = "Mulletation Master",
                    talentDesc = "Increase tier 1-4 mullet gain by [0] from all sources",
                    talentQuote = "\"More mullets is never a bad thing\" - Every 80s hair metal band",
                    unlockNodeRequired = new List<int> { 3000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.99 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            //TIER 2

            case 3022: //Consumable Effect Improvement
                // Requires 3012 at level 2 and leads to 3032. The single mult bonus is described
                // as applying to consumables used by any hero while this hero is in the party.
                talentData = new TalentData
                {
                    talentName = "Effective Medicines and What Not",
                    talentDesc = "Increased consumable effects [0] when used by any hero when this hero is in the adventuring party",
                    talentQuote = "\"My brother's roommate's friend's cousin's step uncle drank a health potion once and immediately died\" - Anti-potioner",
                    unlockNodeRequired = new List<int> { 3012 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3023: //Higher Stack Sizes
                // Requires 3010 at level 2 and is the prerequisite of 3033 at level 3. Its numbers
                // mirror 3022: 0.02 base, 0.98 reduction, soft cap 30, post-cap 0.005, maxLevel
                // 50.
                talentData = new TalentData
                {
                    talentName = "Stacked!",
                    talentDesc = "Increase stack size for explore bag, consumables, and materials by [0]",
                    talentQuote = "\"You can always use room for more stuff\" - Hoarders",
                    unlockNodeRequired = new List<int> { 3010 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;
            case 3030: //Woodcutter Activity
                // Requires 3013 at level 2. perLevelCost equals firstLvlCost at 4. 3040 continues
                // from this node at level 3.
                talentData = new TalentData
                {
                    talentName = "Cutting Wood, Not Cheese",
                    talentDesc = "Increase all wood gains from all sources [0]",
                    talentQuote = "\"Give a man a stick, and he'll have a stick.  Give him an axe, and he'll kill himself trying to catch it while juggling.\" - Unknown Philosopher",
                    unlockNodeRequired = new List<int> { 3013 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.99 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer } 
                };
                break;

            case 3031: //Blacksmith Craft speed
                // Continues 3011 at level 2 and uses the same pair of values as 1052 (0.005 and
                // 0.025, post-cap 0.001 and 0.005). 3041 depends on this node at level 3.
                talentData = new TalentData
                {
                    talentName = "Forging Ahead",
                    talentDesc = "Increases crafting speed and rarity [0], and by an additional [1] if this hero's activity is set to crafting",
                    talentQuote = "\"Crapping, I mean, crafting rare stuff is hard, you have to strain and push a lot\" - Constipated Crafter",
                    unlockNodeRequired = new List<int> { 3011 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.005, 0.025 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.005 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            //TIER 3
            case 3032: //Consumable production (when you are adventuring)
                // Requires 3022 at level 3 and is required by 3042 at level 4. Entries that leave
                // out permanent keep whatever default TalentData gives it, so writing false here
                // and in 3062, 5070, 5071, 6000 and 6010 only makes that value explicit.
                talentData = new TalentData
                {
                    talentName = "Potions o' Plenty",
                    talentDesc = "Increase the odds of receiving consumables from battle [0] -only- if this hero is in the adventuring party",
                    talentQuote = "\"Generally speaking, you want nothing to do with liquids that came from something that recently (or not so recently) died\" - Dr. Richard Johnson",
                    unlockNodeRequired = new List<int> { 3022 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.1 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult }, 
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }, 
                    permanent = false //not permanent, so its bonus will reset for talent resets
                };
                break;

            case 3033: //Building level scaling to all damage
                // Requires 3023 at level 3 and leads to 3044. Like 1041, 5033 and 7044, its text
                // scales damage by a level count, using the same 0.01 base, soft cap 20 and
                // maxLevel 20.
                talentData = new TalentData
                {
                    talentName = "Building Strength",
                    talentDesc = "Increase all damage dealt by this hero [0] for each level they have in the building activity",
                    talentQuote = "\"Building stuff gives you better insight into how to knock things (and people) down\" - Combat Philosopher",
                    unlockNodeRequired = new List<int> { 3023 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,               
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3040: //Miner Activity
                // Requires 3030 at level 3, with 5 for both costs. Two later entries depend on it:
                // 3050 as a hard requirement at level 4, and the 3043 unlock as an option at level
                // 3.
                talentData = new TalentData
                {
                    talentName = "Mining Rocks, Not Kicking Them",
                    talentDesc = "Increase ore gains from all sources by [0]",
                    talentQuote = "\"Have you ever tried hitting a rock with a pickaxe?  It sucks... a lot.\" - Couch Surfer",
                    unlockNodeRequired = new List<int> { 3030 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 5,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3041: //potioneering speed, income (active status changes the buff)
                // Continues 3031 at level 3 with a two-bonus curve. Like 3040, it is named by a
                // class unlock (3045, option at level 3) and by a tier-five entry (3051 at level
                // 4).
                talentData = new TalentData
                {
                    talentName = "Brewing Up a Storm",
                    talentDesc = "Increases marketplace credit gain, and distilling and brewing speed [0], and by an additional [1] if this hero's activity is set to potioneering",
                    talentQuote = "\"When I heard 'brewing' I was seriously thinking of something else, something better\" - IPA Snob",
                    unlockNodeRequired = new List<int> { 3031 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 5,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.005, 0.025 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.005 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3042: //base XP
                // Requires 3032 at level 4 and is required by 3052 at level 5. It is also one of
                // the options for the Rogue plus Engineer stance 4030. afterSoftCapIncrease is
                // only 0.001 against a 0.05 base.
                talentData = new TalentData
                {
                    talentName = "Eugeneics",
                    talentDesc = "Increase base XP gain [0]",
                    talentQuote = "\"I am the leading expert in XP studies.\" - Dr. Eugene Eugene",
                    unlockNodeRequired = new List<int> { 3032 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.05 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3043: //Medic Tree
                // Option-only class unlock whose two levels differ: unlockLevelsOption {2, 3}
                // pairs 3052 with level 2 and 3040 with level 3 by index. Reordering one list
                // without the other would swap which node needs which level. 3053 requires this
                // unlock at level 1.
                talentData = new TalentData
                {
                    talentName = "Unlock Medic Class",
                    talentDesc = "Unlocks the Medic class for this hero only.  This unlock is PERMANENT (you will not recover these talent points via a talent reset).",
                    talentQuote = "\"Healing the pains of others is among the highest calling known to man\" - Unknown",
                    unlockNodeOption = new List<int> { 3052, 3040 },
                    unlockLevelsOption = new List<int> { 2, 3 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer },
                    permanent = true
                };
                break;

            case 3044: //Enhance Events
                // Requires 3033 at level 4. It is required by 3054 at level 5 and offered as an
                // option for the Brawler plus Engineer stance 2030 at level 3.
                talentData = new TalentData
                {
                    talentName = "Choosing Wisely",
                    talentDesc = "This hero has a [0] improved chance for their dungeon event choices to turn out positively",
                    talentQuote = "\"That last fool choose poorly, here's hoping you're not such a dunce\" - The Guardian of the Grail",
                    unlockNodeRequired = new List<int> { 3033 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 25,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3045: //Mechanic Tree
                // Mirrors 3043 for a second class: options 3054 at level 2 and 3041 at level 3,
                // paired by index. 3055 requires this unlock at level 1.
                talentData = new TalentData
                {
                    talentName = "Unlock Mechanic Class",
                    talentDesc = "Unlocks the Mechanic class for this hero only.  This unlock is PERMANENT (you will not recover these talent points via a talent reset).",
                    talentQuote = "\"Things don't work like they did, but that doesn't mean they don't work\" - Unknown",
                    unlockNodeOption = new List<int> { 3054, 3041 },
                    unlockLevelsOption = new List<int> { 2, 3 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer },
                    permanent = true
                };
                break;

            case 3050: //Gem Bonus
                // Requires 3040 at level 4 and leads to 3060 at level 5. Both costs are 6, and the
                // curve is the common 0.02 base, 0.98 reduction, soft cap 30 and post-cap 0.005.
                talentData = new TalentData
                {
                    talentName = "A Gem in the Rough",
                    talentDesc = "Increase all gem gains from all sources [0]",
                    talentQuote = "\"Hunting for gems in the dark where they don't sparkle is sad and hard\" - Mopey Miner",
                    unlockNodeRequired = new List<int> { 3040 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 6,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3051: //Bazaar
                // Requires 3041 at level 4 and leads to 3061. It pairs bonusReduxFactor 0.97 with
                // afterSoftCapIncrease 0.008, the same post-cap figure as 1055.
                talentData = new TalentData
                {
                    talentName = "You're Acting Bazaar",
                    talentDesc = "Improve the Bazaar's purchase selection and quantity, trade rate, and disposal reward by [0]",
                    talentQuote = "\"It always comes down to capitalism - that is the key to every victory\" - Finance Douche Bro",
                    unlockNodeRequired = new List<int> { 3041 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 6,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.008 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3052: // Kill metric damage reduction

                // Kill-metric entry like 1062, with bonusMetric kills and [*] in the text, but
                // without decimalPlaces. It requires 3042 at level 5, is required by 3062, and is
                // the option at level 2 for the 3043 unlock.
                talentData = new TalentData
                {
                    talentName = "All You Know is Kill",
                    talentDesc = "Decrease regular damage received [0] per every Log(10) kills by this hero -> current bonus: [*]",
                    talentQuote = "\"The effort an enemy can put into an attack is noticably less after it climbs over the corpses of its fellows\" - Grim Opiner",
                    unlockNodeRequired = new List<int> { 3042 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult },
                    bonusMetric = MetricType.kills,
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3053: //Med Tents
                // Sits behind the 3043 class unlock at level 1, the same pattern as 1054 behind
                // 1045. Its single bonus uses the common 0.02 curve, capped at maxLevel 25.
                talentData = new TalentData
                {
                    talentName = "Pitching Tents",
                    talentDesc = "Increase the healing power and duration of any pitched medical tent [0]",
                    talentQuote = "\"The firmer and longer the central pole of the tent is, the more effective it will be\" - Dr. Richard Johnson",
                    unlockNodeRequired = new List<int> { 3043 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 25,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            // Requires 3044 at level 5. This ID appears twice elsewhere: as the level-2 option for
            // the 3045 unlock and as the hard requirement of 3064 at level 5. The inline comment
            // sits between the case label and the initializer; only the assignment after it
            // matters to the switch.
            case 3054:
                //mult aptitude and luck
                talentData = new TalentData
                {
                    talentName = "Aptitude Reflects Leadership",
                    talentDesc = "Increase the amount of aptitude and luck that equipment provides this hero by [0]",
                    talentQuote = "\"That's the worst aptitude I ever heard\" - Gerry Burptier",
                    unlockNodeRequired = new List<int> { 3044 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3055: //Turret Ammo
                // Behind the 3045 unlock at level 1. bonusBase is 0.1 with afterSoftCapIncrease
                // 0.025 and soft cap 30; the text describes the bonus as applying to turrets
                // created by any character.
                talentData = new TalentData
                {
                    talentName = "Ammo For Days",
                    talentDesc = "Increase the ammo that a turret will have by [0] when created by any character",
                    talentQuote = "\"Shooting more stuff is more better than shooting less stuff, am I right?\" - Some Hick",
                    unlockNodeRequired = new List<int> { 3045 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.1 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.025 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            //TIER 6

            case 3060: //Rune stone bonus
                // Requires 3050 at level 5 and is required by 3070 at level 5. Both costs are 7,
                // between the 6 of 3050 and the 8 of 3070.
                talentData = new TalentData
                {
                    talentName = "Follow the Trail",
                    talentDesc = "Increase all runestone gains from all sources [0]",
                    talentQuote = "\"Hey look, a trail of glowing stones, let's follow it!\" - Genius Gatherer",
                    unlockNodeRequired = new List<int> { 3050 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 7,
                    perLevelCost = 7,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3061: //Activity XP
                // Requires 3051 at level 5, and 3071 continues from it. Its bonus settings match
                // 1060: 0.05 base, 0.97 reduction, soft cap 20, post-cap 0.01, maxLevel 25, though
                // the costs here are 10 and 5.
                talentData = new TalentData
                {
                    talentName = "Touching Grass",
                    talentDesc = "Increase activity XP gain for this hero's activities [0]",
                    talentQuote = "\"Sometimes you just have to get out there and actually do stuff\" - Anti-Tech Hippie",
                    unlockNodeRequired = new List<int> { 3051 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.05 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 25,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3062: //Boss Influence Reduction/Vuln (defenses)
                // Requires 3052 at level 5 and sets permanent = false explicitly. It uses the same
                // curve as 1061: 0.04 base, 0.96 reduction, soft cap 15, post-cap 0.01, maxLevel
                // 30.
                talentData = new TalentData
                {
                    talentName = "Nobody is my Boss",
                    talentDesc = "Decrease regular attack damage dealt by bosses, minibosses, and minions to this hero [0]",
                    talentQuote = "\"When my boss yells at me I just tune out and think about literally anything else\" - Apathy Andy",
                    unlockNodeRequired = new List<int> { 3052 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.04 },
                    bonusReduxFactor = new double[] { 0.96 },
                    softcapLevel = new int[] { 15 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult},
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer },
                    permanent = false
                };
                break;

            case 3064: //Skill reflec
                // Requires 3054 at level 5. It has a 0.02 base with a 0.975 reduction factor, the
                // same pair as 1043, and a post-cap increase of 0.001.
                talentData = new TalentData
                {
                    talentName = "Reflectation",
                    talentDesc = "Provides a [0] chance when receiving damage from a skill to reflect that damage onto the casting enemy instead",
                    talentQuote = "\"I'm rubber and you're glue, skills you cast bounce off me and stick to you!\" - Bad comeback kid",
                    unlockNodeRequired = new List<int> { 3054 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.975 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3070: //Print generation 
                // Requires 3060 at level 5. softcapLevel 28 and decimalPlaces {2} are shared with
                // 7062, and both costs are 8.
                talentData = new TalentData
                {
                    talentName = "Printing Press",
                    talentDesc = "Increase all print gains from all sources by [0]",
                    talentQuote = "\"What is so special about these dumb blue papers anyway?\" - Idiot",
                    unlockNodeRequired = new List<int> { 3060 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 8,
                    perLevelCost = 8,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 28 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    decimalPlaces = new List<int> { 2 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            case 3071: 
                // Last Engineer-only entry, continuing 3061 at level 5. Its two mult bonuses again
                // put index 1 (0.02, the gardening extra) at four times index 0 (0.005), as in
                // 3011.
                talentData = new TalentData
                {
                    talentName = "Growing Apart",
                    talentDesc = "Increases all garden functions speed [0], and by an additional [1] if this hero's activity is set to gardening",
                    talentQuote = "\"A weed sprouts in a pinhead of dirt outside.  Bring the weed inside with tender care and it dies in minutes.\" - Planter Fasty Itus",
                    unlockNodeRequired = new List<int> { 3061 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 8,
                    perLevelCost = 8,
                    bonusBase = new double[] { 0.005, 0.02 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.004 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Engineer }
                };
                break;

            //-----------------------------

            //Rogue Tree
            //----------
            case 4000: //artifact accelerate
                // Root of the block whose classFamily lists Rogue and Engineer. Its shape matches
                // 2000: no unlock lists, a 0.5 base, soft cap 20, maxLevel 20 and a single default
                // ModType element.
                talentData = new TalentData
                {
                    talentName = "Charge It Like It's Hot!",
                    talentDesc = "Each time this hero uses an item, ALL charging artifacts receive [0] seconds of charge",
                    talentQuote = "\"How artifacts receive charge at all is an enduring mystery.  Kinda like how leftover pizza is so good.\" - Philosopher",
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.5 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[1],
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue, ClassFamily.Engineer }
                };
                break;

            case 4010: //killbuffer transfer buff
                // Gating mirrors 2010: 4000 at level 5, plus one of 3012 or 5012 at level 3. The
                // bonus types run flat then mult, the reverse of 1030: element 0 is 6, matching
                // the seconds in the text, and element 1 is 0.04. new List<int>() with parentheses
                // builds the same list as the other initializers.
                talentData = new TalentData
                {
                    talentName = "Killbuffer",
                    talentDesc = "Whenever this hero kills an enemy, a random hero will get a random buff for [0] seconds and [1] effect",
                    talentQuote = "\"I want your weapons, your secrets, it’s all mine now.\" - Erik Killbuffer",
                    unlockNodeRequired = new List<int> { 4000 },
                    unlockLevelsRequired = new List<int> { 5 },
                    unlockNodeOption = new List<int>() { 3012, 5012 },
                    unlockLevelsOption = new List<int> { 3, 3 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 6, 0.04 },
                    bonusReduxFactor = new double[] { 0.97, 0.98 },
                    softcapLevel = new int[] { 20, 20 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.001 },
                    bonusModType = new ModType[] { ModType.flat, ModType.mult},
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue, ClassFamily.Engineer }
                };
                break;

            case 4030: //Smoke stance
                // Stance unlock after 4010 at level 5, with options 3042 or 5043 at level 3, one
                // from each family's own tree; the same layout as 2030, 6030 and 8030.
                talentData = new TalentData
                {
                    talentName = "Smokin' in the Boys Room",
                    talentDesc = "Unlock the Smoke Stance for this hero.  This unlock is PERMANENT (you will not recover these talent points via a talent reset).",
                    talentQuote = "\"Smooooooooooookin'!\" - The Mask",
                    unlockNodeRequired = new List<int> { 4010 },
                    unlockLevelsRequired = new List<int> { 5 },
                    unlockNodeOption = new List<int> { 3042, 5043 },
                    unlockLevelsOption = new List<int> { 3, 3 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue, ClassFamily.Engineer },
                    permanent = true
                };
                break;

            case 4070: //Unlock Assassassin
                // Same 999 requirement at level 5 and 9999 cost as 2070 and 8070. Like every
                // permanent entry, it has maxLevel 1 and no bonusBase.
                talentData = new TalentData
                {
                    talentName = "Unlock Assassassin Class",
                    talentDesc = "Unlock the Assassassin class for this hero only.  This unlock is PERMANENT (you will not recover these talent points via a talent reset).",
                    talentQuote = "\"Assassassin's are like fine dining while other fighters are like cheap buffets\" - Combat Philosopher",
                    unlockNodeRequired = new List<int> { 999 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 9999,
                    perLevelCost = 9999,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue, ClassFamily.Engineer },
                    permanent = true
                };
                break;
            //-----------------------------

            //5000 class bonus node
            //---------------------
            //TIER 1
            case 5000: //Class scaling
                // Rogue root, built like 1000, 3000 and 7000: no unlock lists, 0.002 base, costs 2
                // and 10, maxLevel 5 and no soft-cap arrays. 5010, 5011 and 5012 require it at
                // level 1.
                talentData = new TalentData
                {
                    talentName = "Rogue Gallery",
                    talentDesc = "Increase all stats by [0] for each rogue-based class level earned by this hero -> current bonus: [*]",
                    talentQuote = "\"Not that kind of gallery, you idiot!  The boat thing!\" - Really Dumb Guy",
                    firstLvlCost = 2,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.002 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 5,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5010: //perception
                // Requires 5000 at level 1, with the tier-one stat curve (0.97, soft cap 20,
                // maxLevel 80). Besides 5020 in this block, it is an option for the Rogue plus
                // Magus entry 6010.
                talentData = new TalentData
                {
                    talentName = "Seeing Things",
                    talentDesc = "Increase base perception [0]",
                    talentQuote = "\"Can't tell if paranoid or actually seeing things others don't\" - Your Brain",
                    unlockNodeRequired = new List<int> { 5000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 1,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 80,
                    classFamily =new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5011: //Adventuring speed
                // Two-bonus entry under 5000 at level 1, with a smaller gap between its indexes
                // than its peers: 0.02 and 0.03, post-cap 0.005 and 0.006. 5021 continues from it
                // at level 2.
                talentData = new TalentData
                {
                    talentName = "Magellan's Sneakers",
                    talentDesc = "Increases adventuring speed [0], and by an additional [1] if this hero's activity is set to adventuring",
                    talentQuote = "\"Adventuring is the key to enlightenment... and getting out of chores around the house\" - Magellan",
                    unlockNodeRequired = new List<int> { 5000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.02, 0.03 },
                    bonusReduxFactor = new double[] { 0.98 , 0.98 },
                    softcapLevel = new int[] { 30,30 },
                    afterSoftCapIncrease = new double[] { 0.005, 0.006 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5012: //Base Mulletude
                // Requires 5000 at level 1. It feeds 5022 at level 2 and is the Rogue-side option
                // for 4010 at level 3.
                talentData = new TalentData
                {
                    talentName = "Mulletudify",
                    talentDesc = "Increase base Mulletude [0]",
                    talentQuote = "\"Well, just like whatever, man\" - The Mulledude",
                    unlockNodeRequired = new List<int> { 5000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 1,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.97},
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 80,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            //TIER 2
            case 5020: //crit chance
                // Requires 5010 at level 2, and 5030 continues from it at level 3. The numbers are
                // the common 0.02 base, 0.98 reduction, soft cap 30 and maxLevel 50.
                talentData = new TalentData
                {
                    talentName = "Critical Thinking",
                    talentDesc = "Increase critical hit chance [0]",
                    talentQuote = "\"When you really think it through, you can hit people where it hurts most\" - Dr. Fartchi, College Professor",
                    unlockNodeRequired = new List<int> { 5010 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5021: //tavern XP
                // Requires 5011 at level 2 and leads to 5031. It uses the same pair of values as
                // 3031 (0.005 and 0.025), with costs of 4 and 4.
                talentData = new TalentData
                {
                    talentName = "Good Help is Hard to Find",
                    talentDesc = "Increase the tavern XP provided by tavernkeeping heroes and workers [0], and by an additional [1] if this hero's activity is set to tavernkeeping",
                    talentQuote = "\"I know the key to defeating R. Lon Blubbard is out there somewhere, somewhere\" - The Bluedy Moos",
                    unlockNodeRequired = new List<int> { 5011 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.005, 0.025 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.005 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5022: //Cancel Skill chance
                // Requires 5012 at level 2, and 5032 continues from it. It pairs bonusReduxFactor
                // 0.97 with afterSoftCapIncrease 0.01 on a 0.03 base.
                talentData = new TalentData
                {
                    talentName = "Cancel Culture",
                    talentDesc = "Increase the chances of this hero canceling an enemy's skill with a regular attack [0]",
                    talentQuote = "\"Better to tell people what they can't do rather than what they can\" - Unknown",
                    unlockNodeRequired = new List<int> { 5012 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            //TIER 3
            case 5030: //Crit is back end scaling
                // Requires 5020 at level 3. Two entries build on it: 5033 at level 3 and 5040 at
                // level 4.
                talentData = new TalentData
                {
                    talentName = "Stay on Target",
                    talentDesc = "Each non-crit by this hero will increase the chance of a crit [0].  A crit will reset this bonus.",
                    talentQuote = "\"If at first you don't succeed, keep failing, I guess.\" - Some Pathetic Guy",
                    unlockNodeRequired = new List<int> { 5020 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5031: //Quest crests
                // Requires 5021 at level 3. Index 0 is 0.02 and index 1 is 0.01, both mult,
                // soft-capped at 25 with maxLevel 25. Three later entries depend on it: 5053 and
                // 5054 at level 3, and 5060 at level 2.
                talentData = new TalentData
                {
                    talentName = "I Like it Extra Questy",
                    talentDesc = "Quests have a [0] chance to give +1 quest crest when redeemed.  If this hero is adventuring, that chance is [1] instead",
                    talentQuote = "\"I like big quests and I cannot lie\" - Overused Joke Guy",
                    unlockNodeRequired = new List<int> { 5021 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.02, 0.01 },
                    bonusReduxFactor = new double[] { 0.97, 0.97 },
                    softcapLevel = new int[] { 25, 25 },
                    afterSoftCapIncrease = new double[] { 0.01, 0.005 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 25,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5032: //Increase adventure Drop Quality
                // Requires 5022 at level 3; 5034 and 5042 both depend on it. bonusReduxFactor is
                // 0.99 on a 0.01 base, with maxLevel 20.
                talentData = new TalentData
                {
                    talentName = "Rare Finds",
                    talentDesc = "If this hero's activity is set to adventuring, increase the chances of finding rarer equipment from battles [0]",
                    talentQuote = "\"One man's trash is usually another man's trash, to be honest.\" - One man",
                    unlockNodeRequired = new List<int> { 5022 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.99 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5033: //Expedition scaling
                // Requires 5030 at level 3 and leads to 5041 at level 4. Its numbers match 1041,
                // 3033 and 7044.
                talentData = new TalentData
                {
                    talentName = "Exploratory Power",
                    talentDesc = "Increase all damage dealt by this hero [0] for each expeditioning level they have",
                    talentQuote = "\"The more you've traveled the more you know, and the more you know the more you can whoop on people\" - Combat Philosopher",
                    unlockNodeRequired = new List<int> { 5030 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.01},
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5034: //negative status effect
                // Requires 5032 at level 3, and 5043 continues from it. Its two indexes have
                // different soft caps (30 for the mult chance, 22 for the flat seconds) and
                // different reduction factors (0.98 and 0.9), so per-index arrays must not be
                // assumed to share values.
                talentData = new TalentData
                {
                    talentName = "Status Report",
                    talentDesc = "Gives a [0] chance of inflicting a random negative status effect for [1] seconds when this hero lands a regular attack",
                    talentQuote = "\"If someone is stupidified, are they even smart enough at that point to know?\" - Philosoturd",
                    unlockNodeRequired = new List<int> { 5032 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.02, 5 },
                    bonusReduxFactor = new double[] { 0.98, 0.9 },
                    softcapLevel = new int[] { 30, 22 },
                    afterSoftCapIncrease = new double[] { 0.005,  0.5 },
                    bonusModType = new ModType[] { ModType.mult, ModType.flat },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            //TIER 4
            case 5040: // Multi attack
                // Requires 5030 at level 4 and is one of the two options for the 5044 class
                // unlock. It defines one mult bonus of 0.03 with maxLevel 30.
                talentData = new TalentData
                {
                    talentName = "Doing the Splits",
                    talentDesc = "Regular attacks have a [0] chance to be duplicated onto another enemy in combat -does not work with weapons that attack all targets by default-",
                    talentQuote = "\"Not that kind of split you idiot!\" - Bowling Coach",
                    unlockNodeRequired = new List<int> { 5030 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },     
                    bonusModType = new ModType[] { ModType.mult },       
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5041: // Stun chance
                // Requires 5033 at level 4. Index 0 is mult (0.025, soft cap 25); index 1 is flat
                // with base 1, soft cap 15 and post-cap 0.1, matching the [1] seconds in the text.
                // 5050 requires it, and the stance 6030 lists it as an option.
                talentData = new TalentData
                {
                    talentName = "Straight Trippin'",
                    talentDesc = "Provides a [0] chance to delay an enemy's next action by [1] seconds whenever this hero dodges a regular attack",
                    talentQuote = "\"Ole!\" - Audience watching some fool get hogtied",
                    unlockNodeRequired = new List<int> { 5033 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.025, 1 },
                    bonusReduxFactor = new double[] { 0.97, 0.96 },
                    softcapLevel = new int[] { 25, 15 },
                    afterSoftCapIncrease = new double[] { 0.005, 0.1 },
                    bonusModType = new ModType[] { ModType.mult, ModType.flat },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5042: //SPEED UP MAP EVENTS AND TIMERS WHERE HERO IS ADVENTURING
                // Requires 5032 at level 4 and leads to 5051 at level 5. afterSoftCapIncrease 0.04
                // is large relative to the 0.1 base.
                talentData = new TalentData
                {
                    talentName = "Just Get On With It Already",
                    talentDesc = "When this hero is in the adventure party, speed up event completion and map resupply [0]",
                    talentQuote = "\"I Hate Waiting\" - Spanish Swordsman",
                    unlockNodeRequired = new List<int> { 5032 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.1 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.04 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5043: //Bonus vs status ailment
                // Requires 5034 at level 4. The 5045 unlock and the Rogue plus Engineer stance
                // 4030 both list it as an option.
                talentData = new TalentData
                {
                    talentName = "Punish Weirdos",
                    talentDesc = "Increase all damage dealt by this hero to enemies with a status effect [0]",
                    talentQuote = "\"Kick 'em when they're down... or up... just kick 'em whenever, I guess\" - Combat Philosopher",
                    unlockNodeRequired = new List<int> { 5034 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.1 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;
            
            case 5044: //Unlock BoWly McBowface
                // Option-only unlock on 5040 or 5050 at level 1 each, the same values as 1042.
                // unlockLevelsOption is written {1,1} without a space, which has no effect.
                talentData = new TalentData
                {
                    talentName = "Unlock Boss Bowmaster Class",
                    talentDesc = "Unlocks the Boss Bowmaster class for this hero only.  This unlock is PERMANENT (you will not recover these talent points from a talent reset).",
                    talentQuote = "\"I can shoot the nosehair off that fat guy over there.\" - Bowmaster Bob",
                    unlockNodeOption = new List<int> { 5040, 5050 },
                    unlockLevelsOption = new List<int> { 1,1 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue },
                    permanent = true
                };
                break;

            case 5045: //Unlock Danger Ranger
                // Option-only unlock on 5043 or 5051 at level 1 each. 5052 requires this unlock at
                // level 1.
                talentData = new TalentData
                {
                    talentName = "Unlock Danger Ranger Class",
                    talentDesc = "Unlocks the Danger Ranger class for this hero only.  This unlock is PERMANENT (you will not recover these talent points from a talent reset).",
                    talentQuote = "\"I like nature more than people... like any sane person would.\" - Ranger Rob",
                    unlockNodeOption = new List<int> { 5043, 5051 },
                    unlockLevelsOption = new List<int> { 1,1 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue },
                    permanent = true
                };
                break;

            //TIER 5

            case 5050: //Increase stun chance
                // Requires 5041 at level 5. Index 0 is mult with soft cap 20; index 1 is flat with
                // base 0.2 and soft cap 25. It is an option for 5044 and the requirement of 5061.
                talentData = new TalentData
                {
                    talentName = "All Tied Up",
                    talentDesc = "Provides a [0] chance that an enemy will be delayed by [1] seconds after a regular attack by this hero",
                    talentQuote = "\"How familiar are you with advanced knots?\" - Derek Blaine",
                    unlockNodeRequired = new List<int> { 5041 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.015, 0.2 },
                    bonusReduxFactor = new double[] { 0.98, 0.96 },
                    softcapLevel = new int[] { 20, 25 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.01 },
                    bonusModType = new ModType[] { ModType.mult, ModType.flat},
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5051: //GearStats gear stats
                // Requires 5042 at level 5. It is an option for 5045 and the prerequisite of 5062,
                // and uses the same figures as 1053 and 7050.
                talentData = new TalentData
                {
                    talentName = "Dress for Success",
                    talentDesc = "Increase the amount of perception and mulletude that equipment provides this hero [0]",
                    talentQuote = "\"I am the Senate.\" - Chancellor Ovaltine",
                    unlockNodeRequired = new List<int> { 5042 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily =new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5052: //Animal summons
                // Behind the 5045 unlock at level 1, following the class-unlock pattern of 1054,
                // 3053 and 3055, with a 0.04 base.
                talentData = new TalentData
                {
                    talentName = "Animal Magnetism",
                    talentDesc = "Animals called forth to help you in battle are [0] stronger",
                    talentQuote = "\"Crikey!  Depending on wild animals is risky - be sure to not get eaten.\" - Steve Irwin",
                    unlockNodeRequired = new List<int> { 5045 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.04 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5053: //Expedition speed
                // Requires 5031 at level 3, as 5054 does, and 5071 continues from it. The pair
                // 0.005 and 0.02 matches 3011 and 7021.
                talentData = new TalentData
                {
                    talentName = "Going Where No One Has Gone... Lately",
                    talentDesc = "Increase expedition speed [0], and by an additional [1] if this hero's activity is set to expeditioning",
                    talentQuote = "\"I know the key to defeating R. Lon Blubbard is out there somewhere, somewhere\" - The Bluedy Moos",
                    unlockNodeRequired = new List<int> { 5031 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 8,
                    perLevelCost = 8,
                    bonusBase = new double[] { 0.005, 0.02 },
                    bonusReduxFactor = new double[] { 0.98, 0.98},
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.004 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5054: //Expedition success chance
                // Shares 5053's requirement and costs (8 and 8). Index 0 is 0.01 and index 1 is
                // 0.02, with post-cap 0.002 and 0.004. 5070 depends on it at level 2.
                talentData = new TalentData
                {
                    talentName = "Living on the Road",
                    talentDesc = "Increases expedition success chance [0], and by an additional [1] if this hero's activity is set to expeditioning",
                    talentQuote = "\"The longer you spend out on the road, the more like home it becomes and the less like home home becomes\" - Wandering Philosopher",
                    unlockNodeRequired = new List<int> { 5031 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 8,
                    perLevelCost = 8,
                    bonusBase = new double[] { 0.01, 0.02 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.002 , 0.004 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            //TIER 6
            case 5060: //xp for features
                // Requires 5031 at level 2, a lower level than 5053 and 5054 ask of the same node.
                // Soft caps differ by index (15 and 20), as do the reduction factors (0.98 and
                // 0.97).
                talentData = new TalentData
                {
                    talentName = "Double Feature",
                    talentDesc = "Increases XP gain for all features [0], but the feature (if any) that this hero's activity is aligned with also gets [1] more",
                    talentQuote = "\"Let's feature a preacher creature teacher or maybe Mack Reacher?\" - Idiot",
                    unlockNodeRequired = new List<int> { 5031 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 8,
                    perLevelCost = 8,
                    bonusBase = new double[] { 0.02, 0.05 },
                    bonusReduxFactor = new double[] { 0.98, 0.97 },
                    softcapLevel = new int[] { 15, 20 },
                    afterSoftCapIncrease = new double[] { 0.01, 0.01},
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 25,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5061: 
                // Kill-metric entry requiring 5050 at level 5. Its bonusBase of 0.05 is the
                // largest of the four kill-metric entries, whose bases are 0.0075, 0.02, 0.05 and
                // 0.01.
                talentData = new TalentData
                {
                    talentName = "All You Want is Kill",
                    talentDesc = "Increases dodge chance by [0] per every Log(10) kills by this hero -> current bonus: [*]",
                    talentQuote = "\"It is hard for enemies to land a hit when you are surrounded by a wall of corpses\" - Grim Opiner",
                    unlockNodeRequired = new List<int> { 5050 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.05 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult },
                    bonusMetric = MetricType.kills,
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5062:
                // Requires 5051 at level 5. It has softcapLevel 23 and maxLevel 35 with a 0.06
                // base.
                talentData = new TalentData
                {
                    talentName = "Subvert the Status Quo",
                    talentDesc = "When this hero is in the adventuring party, reduce the chance that an ailment will be resisted by a boss or miniboss [0]",
                    talentQuote = "\"What's our vector, Victor?\" - Captain Oveur",
                    unlockNodeRequired = new List<int> { 5051 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.06 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 23 },
                    afterSoftCapIncrease = new double[] { 0.01},
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 35,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue }
                };
                break;

            case 5070: //Extra dungeon upgrade point chance
                // Requires 5054 at level 2 and sets permanent = false. It has softcapLevel 16 and
                // bonusReduxFactor 0.96, with maxLevel 20.
                talentData = new TalentData
                {
                    talentName = "Hole for One, One for Hole",
                    talentDesc = "When this hero completes a dungeon dive, [0] chance to earn an extra upgrade point",
                    talentQuote = "\"Diving into dark holes sounds great... like really fun\" - Sarcasmo",
                    unlockNodeRequired = new List<int> { 5054 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 10,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.05 },
                    bonusReduxFactor = new double[] { 0.96 },
                    softcapLevel = new int[] { 16 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue },
                    permanent = false
                };
                break;

            case 5071: //Dungeon diving speed
                // Requires 5053 at level 2 and sets permanent = false. Soft cap 24 sits under
                // maxLevel 30, with both costs at 10.
                talentData = new TalentData
                {
                    talentName = "High Diving",
                    talentDesc = "Speeds up this hero's dungeon diving by [0]",
                    talentQuote = "\"You ever been so high you feel like you could skydive off the world?\" - Stoner Slacker",
                    unlockNodeRequired = new List<int> { 5053 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 10,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.04 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 24 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue },
                    permanent = false
                };
                break;

            //-----------------------------

            //Rogue + Magus Tree
            //------------------
            //TIER 1
            case 6000: //Expedition progress on crit
                // Root of the Rogue plus Magus block. It has no unlock lists and bonusBase 1 under
                // a single default ModType, and sets permanent = false explicitly.
                talentData = new TalentData
                {
                    talentName = "Feet Wings",
                    talentDesc = "Each time this hero lands a critical hit, a random expedition will get [0] seconds of progress",
                    talentQuote = "\"Hermes' Sandals seem really impractical - how could those tiny wings allow smoeone to fly?\" - Hack Jandy",
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 1 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[1],
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue, ClassFamily.Magus },
                    permanent = false
                };
                break;

            //TIER 2
            case 6010: //Poison chance 
                // Gated like 2010: 6000 at level 5, plus 5010 or 7012 at level 3. Both indexes are
                // 0.1 mult with soft cap 20 and post-cap 0.001.
                talentData = new TalentData
                {
                    talentName = "Weaponized Syphillis",
                    talentDesc = "Skills have a [0] greater chance of causing negative status effects and those effects last [1] longer",
                    talentQuote = "\"Some civilizations were known to lauch rotting carcasses into their enemies' midst for fun and profit\" - Historian",
                    unlockNodeRequired = new List<int> { 6000 },
                    unlockLevelsRequired = new List<int> { 5 },
                    unlockNodeOption = new List<int> { 5010, 7012 },
                    unlockLevelsOption = new List<int> { 3, 3 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.1, 0.1 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 20, 20 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.001 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue, ClassFamily.Magus },
                    permanent = false
                };
                break;

            case 6030: //Unlock Lightning Stance
                // Stance unlock after 6010 at level 5, with options 5041 or 7044 at level 3.
                talentData = new TalentData
                {
                    talentName = "Lightning Crashes",
                    talentDesc = "Unlock the Lightning Stance for this hero.  This unlock is PERMANENT (you will not recover these talent points from a talent reset).",
                    talentQuote = "\"We're going to just be throwing copper all up in here!\" - Live",
                    unlockNodeRequired = new List<int> { 6010 },
                    unlockLevelsRequired = new List<int> { 5 },
                    unlockNodeOption = new List<int> { 5041, 7044 },
                    unlockLevelsOption = new List<int> { 3, 3 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue, ClassFamily.Magus },
                    permanent = true
                };
                break;

            case 6070: //Unlock Cursed Necromancer
                // Class unlock that requires 6030 at level 5 instead of 999, at the 9999 price the
                // other late class unlocks use.
                talentData = new TalentData
                {
                    talentName = "Unlock Cursed Necromancer Class",
                    talentDesc = "Unlock the Cursed Necromancer class for this hero only.  This unlock is PERMANENT (you will not recover these talent points from a talent reset).",
                    talentQuote = "\"\" - Combat Philosopher",
                    unlockNodeRequired = new List<int> { 6030 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 9999,
                    perLevelCost = 9999,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Rogue, ClassFamily.Magus },
                    permanent = true
                };
                break;
            //-----------------------------

            //Magus Tree
            //------
            //TIER 1
            case 7000: //class scaling
                // Magus root, identical in structure to 1000, 3000 and 5000. 7010, 7011 and 7012
                // require it at level 1.
                talentData = new TalentData
                {
                    talentName = "Magic Show",
                    talentDesc = "Increase all stats by [0] for each magus-based class level earned by this hero -> current bonus: [*]",
                    talentQuote = "\"Magic is just like the coolest thing ever.  Can you pull a rabbit out a hat?  Maybe pull a mullet out of my ear?\" - Magic Fanboy",
                    firstLvlCost = 2,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.002 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 5,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7010: //base spirit
                // Requires 7000 at level 1. It leads to 7022 and is the Magus-side option for
                // 8010.
                talentData = new TalentData
                {
                    talentName = "Smells Like Teen Spirit",
                    talentDesc = "Increase base Spirit [0]",
                    talentQuote = "\"Is 'Teen Spirit' a euphemism for BO or what?\" - Karen, Concerned Parent",
                    unlockNodeRequired = new List<int> { 7000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 1,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 80,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7011: //mapmaking
                // Two-bonus entry under 7000, with values 0.02 and 0.03 and post-cap 0.004 and
                // 0.006. 7021 continues from it at level 2.
                talentData = new TalentData
                {
                    talentName = "Math is Hard",
                    talentDesc = "Increase the success chance of opening new portals [0], and by an extra [1] per hour if this hero's activity is mapmaking",
                    talentQuote = "\"There are two types of people in this world: those who hate math and physchopaths\" - Most People",
                    unlockNodeRequired = new List<int> { 7000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.02, 0.03 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.004, 0.006 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7012: //base Intelligence
                // Requires 7000 at level 1. It leads to 7020 and is an option for 6010.
                talentData = new TalentData
                {
                    talentName = "Big Burning Brain",
                    talentDesc = "Increase base intelligence [0]",
                    talentQuote = "\"I'm so smart it physically hurts!\" - Some Idiot",
                    unlockNodeRequired = new List<int> { 7000 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 2,
                    perLevelCost = 1,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 80,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;
            //TIER 2

            case 7020: //cast speed
                // Requires 7012 at level 2, and 7030 continues from it. It uses bonusReduxFactor
                // 0.99 on a 0.01 base.
                talentData = new TalentData
                {
                    talentName = "Faster Caster",
                    talentDesc = "Decrease the time it takes to execute skills [0]",
                    talentQuote = "\"If you can't do things right, at least do them fast\" - Unknown",
                    unlockNodeRequired = new List<int> { 7012 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.99 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7021: //Alchemy speed
                // Continues 7011 at level 2 and leads to 7031 at level 3. Its values match 3011
                // and 5053.
                talentData = new TalentData
                {
                    talentName = "Al Kemmy",
                    talentDesc = "Improve the alchemist transmogrify and transmute speeds [0], and by an additional [1] if this hero's activity is set to alchemizing",
                    talentQuote = "\"Rearranging atoms?  Not that hard.\" - Arrogant Alchemist",
                    unlockNodeRequired = new List<int> { 7011 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.005, 0.02 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.004 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7022: //skill cooldown
                // Continues 7010 at level 2 with afterSoftCapIncrease 0.0025. 7032 depends on it
                // at level 3.
                talentData = new TalentData
                {
                    talentName = "Stay Cool, Bro",
                    talentDesc = "Decrease cooldown time of this hero's skills [0]",
                    talentQuote = "\"If you want to do more skillin' you need to do more chillin'\" - Snoop Turd",
                    unlockNodeRequired = new List<int> { 7010 },
                    unlockLevelsRequired = new List<int> { 2 },
                    firstLvlCost = 4,
                    perLevelCost = 2,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.0025 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            //TIER 3
            case 7030: //action cancel resistance
                // Requires 7020 at level 3. Two entries branch from it: 7034 at level 3 and 7040
                // at level 4.
                talentData = new TalentData
                {
                    talentName = "Concentration",
                    talentDesc = "Reduce the chance this hero's queued action will be canceled by an enemy attack [0]",
                    talentQuote = "\"The goal is to keep doing what you were doing even while being punched in the gonads\" - Sensei Smushnuts",
                    unlockNodeRequired = new List<int> { 7020 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.025 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7031: //research cost refund
                // Requires 7021 at level 3. Like 7054 and the four class-scaling roots, it sets no
                // bonusReduxFactor, softcapLevel or afterSoftCapIncrease, with maxLevel 5 at 10
                // per level. 7051 and 7054 both require it at level 3.
                talentData = new TalentData
                {
                    talentName = "Researching For a Cure... to Being Poor",
                    talentDesc = "Research funding is [0] more efficient",
                    talentQuote = "\"Want to solve a problem?  Throw more money at it.  Want to solve it faster?  Throw even more money.\" - Hedge Fund Douche",
                    unlockNodeRequired = new List<int> { 7021 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 10,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.02 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 5,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7032: //lower recovery time
                // Requires 7022 at level 3 and has maxLevel 10. 7033 depends on it at level 3 and
                // 7042 at level 4.
                talentData = new TalentData
                {
                    talentName = "Drink Gaturdaide",
                    talentDesc = "Decrease skill recovery time for this hero [0]",
                    talentQuote = "\"Recovery drinks are a scam - it is all just placebo effect stuff going on\" - Skepticist",
                    unlockNodeRequired = new List<int> { 7022 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 10,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7033: //dodge
                // Requires 7032 at level 3 and leads to 7043 at level 4. It has a 0.04 base with
                // soft cap 20 and maxLevel 20.
                talentData = new TalentData
                {
                    talentName = "Illusion Weaving",
                    talentDesc = "Increase the hero's dodge chance [0] while executing skills",
                    talentQuote = "\"Maybe there is a point to all that hand waving mumbo jumbo?\" - Combat Philosopher",
                    unlockNodeRequired = new List<int> { 7032 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.04 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7034: //skill power reduce time
                // Requires 7030 at level 3 and leads to 7044. Both indexes are mult. The text
                // presents [0] (0.025) as a power gain and [1] (0.035) as added execution time,
                // and the two use reduction factors 0.98 and 0.97.
                talentData = new TalentData
                {
                    talentName = "Inefficient Power",
                    talentDesc = "Skills are [0] more powerful, but take [1] more time to execute",
                    talentQuote = "\"One way to describe it is: more top speed but worse acceleration\" - Car Metaphor Guy",
                    unlockNodeRequired = new List<int> { 7030 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 6,
                    perLevelCost = 3,
                    bonusBase = new double[] { 0.025, 0.035 },
                    bonusReduxFactor = new double[] { 0.98, 0.97 },
                    softcapLevel = new int[] { 20, 20 },
                    afterSoftCapIncrease = new double[] { 0.01, 0.01 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 30,
                    classFamily =new ClassFamily[] { ClassFamily.Magus }
                };
                break;


            //TIER 4
            case 7040: //Row Row Line
                // Requires 7030 at level 4, and 7050 builds on it at level 5. It uses
                // bonusReduxFactor 0.99 on a 0.01 base.
                talentData = new TalentData
                {
                    talentName = "Ey Oh Weeeee",
                    talentDesc = "Increase the damage of this hero's skills that target all enemies [0]",
                    talentQuote = "\"Collateral damage?  Never heard of it.\" - War Criminal",
                    unlockNodeRequired = new List<int> { 7030 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.99 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7041: //Unlock Arcane Archon
                // Option-only unlock on 7050 or 7044 at level 1. 7055 requires it at level 1.
                talentData = new TalentData
                {
                    talentName = "Unlock Arcane Archon Class",
                    talentDesc = "Unlock the Arcane Archon class for this hero only.  This unlock is PERMANENT (you will not recover these talent points from a talent reset).",
                    talentQuote = "\"If at first you don't succeed, nuke the site from orbit... it is the only way to be sure\" - Ripley",
                    unlockNodeOption = new List<int> { 7050, 7044 },
                    unlockLevelsOption = new List<int> { 1, 1 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Magus },
                    permanent = true
                };
                break;

            case 7042: //absorb hp from cooldown time
                // Requires 7032 at level 4 and leads to 7052. It uses new ModType[1] with a 0.1
                // base, soft cap 21 and post-cap 0.02.
                talentData = new TalentData
                {
                    talentName = "HP Transference",
                    talentDesc = "When this hero uses a skill, gain [0] HP for each second of that skill's cooldown",
                    talentQuote = "\"Mystical energies can be channeled in a variety of ways, the most basic is healing\" - Mystical Expert",
                    unlockNodeRequired = new List<int> { 7032 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.1 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 21 },
                    afterSoftCapIncrease = new double[] { 0.02 },
                    bonusModType = new ModType[1],
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7043: //skill dodge
                // Requires 7033 at level 4. It is named by 7045 as an option, by 7053 as a
                // requirement, and by the Brawler plus Magus stance 8030 as an option.
                talentData = new TalentData
                {
                    talentName = "Side Steppin' Skills",
                    talentDesc = "Provides a [0] increased chance to dodge an incoming hostile skill.  If the skill is a spell, the increased chance is [1] instead.",
                    talentQuote = "\"When skills are your business, you can recognize when the business of others is headed your way... and get out of the way\" - Smart Skiller",
                    unlockNodeRequired = new List<int> { 7033 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.05, 0.1 },
                    bonusReduxFactor = new double[] { 0.96, 0.96 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.015, 0.03 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7044: //research level scaling
                // Requires 7034 at level 4. It is named as an option by 7041 and by the Rogue plus
                // Magus stance 6030.
                talentData = new TalentData
                {
                    talentName = "Discover More Smash More",
                    talentDesc = "Increase all damage dealt by this hero [0] for each research level they've gained",
                    talentQuote = "\"Back in my day television was called books\" - Grandpa",
                    unlockNodeRequired = new List<int> { 7034 },
                    unlockLevelsRequired = new List<int> { 4 },
                    firstLvlCost = 8,
                    perLevelCost = 4,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7045: //Unlock priest
                // Option-only unlock on 7052 or 7043 at level 1. It carries no bonus data, like
                // the other permanent entries.
                talentData = new TalentData
                {
                    talentName = "Unlock Omega Priest Class",
                    talentDesc = "Unlock the Omega Priest class for this hero only.  This unlock is PERMANENT (you will not recover these talent points from a talent reset).",
                    talentQuote = "\"Come and touch the flowing locks of the OMEGA mullet and be soothed!\" - Priest Pete",
                    unlockNodeOption = new List<int> { 7052, 7043 },
                    unlockLevelsOption = new List<int> { 1, 1 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Magus },
                    permanent = true
                };
                break;

            //TIER 5
            case 7050: //Gear stats magus
                // Requires 7040 at level 5. It is an option for 7041 and the requirement of 7060.
                talentData = new TalentData
                {
                    talentName = "Smart Clothing",
                    talentDesc = "Increase the amount of intelligence and spirit that equipment provides this hero [0]",
                    talentQuote = "\"The ability of things you wear making you smarter is really an incredible technology\" - Melon Husk",
                    unlockNodeRequired = new List<int> { 7040 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.03 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7051: //Research speedup
                // Requires 7031 at level 3 and is one of the two options, at level 4, for 7061.
                talentData = new TalentData
                {
                    talentName = "The Researchinator",
                    talentDesc = "Increases research speed [0], and by an additional [1] if this hero's activity is set to research",
                    talentQuote = "\"You know what helps quality research?  Being in a hurry.\" - Frantic Researcher",
                    unlockNodeRequired = new List<int> { 7031 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 10,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.005, 0.025 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.005 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 30,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7052: //auto revive
                // Requires 7042 at level 5. It is an option for 7045 and the requirement of 7062.
                talentData = new TalentData
                {
                    talentName = "Cryogenics",
                    talentDesc = "When receiving what would be fatal damage, have a [0] chance to shake it off by resetting the cooldowns on all skills to 2x normal",
                    talentQuote = "\"Why stall when you've still got plenty of gas in the tank?\" - Car Metaphor Guy",
                    unlockNodeRequired = new List<int> { 7042 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.015 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 22 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7053:
                // Requires 7043 at level 5. The text uses [1] twice, so both the damage share and
                // the cooldown increase point at bonusBase element 1 (0.05).
                talentData = new TalentData
                {
                    talentName = "Skill Feedback",
                    talentDesc = "Provides a [0] chance to nullify [1] of incoming damage from a skill and increase that skill's cooldown by [1]",
                    talentQuote = "\"The ultimate insult for a skillcaster is to have your skill end up fueling your target's skills\" - Sad Skiller",
                    unlockNodeRequired = new List<int> { 7043 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.03, 0.05 },
                    bonusReduxFactor = new double[] { 0.97, 0.97 },
                    softcapLevel = new int[] { 25, 25 },
                    afterSoftCapIncrease = new double[] { 0.004, 0.005 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7054:  //Slurry efficiency
                // Requires 7031 at level 3, as 7051 does. Like 7031, it has no soft-cap arrays and
                // a maxLevel of 5. It is one of the options for 7061.
                talentData = new TalentData
                {
                    talentName = "Experiemntal Slurry",
                    talentDesc = "Increases the efficiency of slurry consumption by [0]",
                    talentQuote = "\"TBD\" - TBD",
                    unlockNodeRequired = new List<int> { 7031 },
                    unlockLevelsRequired = new List<int> { 3 },
                    firstLvlCost = 10,
                    perLevelCost = 10,
                    bonusBase = new double[] { 0.02 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 5,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7055:  //Skill XP gain
                // Behind the 7041 unlock at level 1, using the same curve as 1060 and 3061.
                talentData = new TalentData
                {
                    talentName = "Experienced Skills",
                    talentDesc = "Increase skill XP gain for this hero's skills [0]",
                    talentQuote = "\"Is getting better faster better or faster than getting faster better?\" - Mobius Logic",
                    unlockNodeRequired = new List<int> { 7041 },
                    unlockLevelsRequired = new List<int> { 1 },
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.05 },
                    bonusReduxFactor = new double[] { 0.97 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.01 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 25,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            //TIER 6
            case 7060: //scaling by kills
                // Kill-metric entry that requires 7050 at level 5, with a 0.01 base and no
                // decimalPlaces.
                talentData = new TalentData
                {
                    talentName = "All You Require is Kill",
                    talentDesc = "Increase skill effectiveness [0] per every Log(10) kills by this hero -> current bonus: [*]",
                    talentQuote = "\"What better way to inform yourself on how enemies best die than by killing them a lot?\" - Grim Opiner",
                    unlockNodeRequired = new List<int> { 7050 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.01 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 30 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult },
                    bonusMetric = MetricType.kills,
                    maxLevel = 50,
                    classFamily =new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7061: //Blessing Bonus
                // Option-only entry that is not an unlock: 7051 or 7054 at level 4, with costs 12
                // and 12 and a two-bonus curve. 7071 requires it at level 5.
                talentData = new TalentData
                {
                    talentName = "Don't Mess With the Blessed",
                    talentDesc = "Increase the power of all blessings [0], and by an additional [1] if this hero's activity is set to blessing",
                    talentQuote = "\"Ironically, it is a blessing to be blessed\" - Misuses 'Irony' Guy",
                    unlockNodeOption = new List<int> { 7051, 7054 },
                    unlockLevelsOption = new List<int> { 4, 4 },
                    firstLvlCost = 12,
                    perLevelCost = 12,
                    bonusBase = new double[] { 0.004, 0.016 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.004 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7062: //Boss skill Influence (defenses)
                // Requires 7052 at level 5. It shares softcapLevel 28 and decimalPlaces {2} with
                // 3070.
                talentData = new TalentData
                {
                    talentName = "Bosses Be Dumb",
                    talentDesc = "When this hero is in the adventuring party, decrease the effectivess of boss and miniboss skills [0]",
                    talentQuote = "\"Why work for someone else when you can not work for yourself?\" - Unwashed hobo",
                    unlockNodeRequired = new List<int> { 7052 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.02 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 28 },
                    afterSoftCapIncrease = new double[] { 0.005 },
                    decimalPlaces = new List<int> { 2 },
                    bonusModType = new ModType[] { ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            case 7071: 
                // Requires 7061 at level 5. Its firstLvlCost of 14 ties with 1070 as the highest
                // among entries that are not unlocks, and its perLevelCost is also 14.
                talentData = new TalentData
                {
                    talentName = "Book It!",
                    talentDesc = "Increases this hero's study speed [0], or instead by [1] if this hero's activity is set to studying",
                    talentQuote = "\"I'm only claiming I read all these books for the free pizza you know\" - Dishonest kid",
                    unlockNodeRequired = new List<int> { 7061 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 14,
                    perLevelCost = 14,
                    bonusBase = new double[] { 0.004, 0.02 },
                    bonusReduxFactor = new double[] { 0.98, 0.98 },
                    softcapLevel = new int[] { 30, 30 },
                    afterSoftCapIncrease = new double[] { 0.001, 0.004 },
                    bonusModType = new ModType[] { ModType.mult, ModType.mult },
                    maxLevel = 50,
                    classFamily = new ClassFamily[] { ClassFamily.Magus }
                };
                break;

            //-----------------------------

            //Brawler + Magus Trees
            //---------------------
            //START
            case 8000: //Research Speedup
                // Brawler plus Magus root with no unlock lists. It sets decimalPlaces {2} and
                // afterSoftCapIncrease 0.05 on a 0.5 base.
                talentData = new TalentData
                {
                    talentName = "The Mind's Eye",
                    talentDesc = "Every time this hero uses a skill, one research effort is advanced by [0] seconds",
                    talentQuote = "\"The brain is quite powerful and sometimes can have a mind of its own\" - Dr. Sigmold Fraud",
                    firstLvlCost = 10,
                    perLevelCost = 5,
                    bonusBase = new double[] { 0.5 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.05 },
                    decimalPlaces = new List<int> { 2 },
                    bonusModType = new ModType[1],
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler, ClassFamily.Magus }
                };
                break;

            case 8010: //str-int insuper
                // Gated like 2010: 8000 at level 5, plus 1010 or 7010 at level 3.
                talentData = new TalentData
                {
                    talentName = "Strong Mind Stong Body",
                    talentDesc = "Increase Strength and Intelligence by [0] of the base of each other",
                    talentQuote = "\"A strong body begets a strong mind and verse vice-a\" - Dr. Richard Johnson",
                    unlockNodeRequired = new List<int> { 8000 },
                    unlockLevelsRequired = new List<int> { 5 },
                    unlockNodeOption = new List<int> { 1010, 7010 },
                    unlockLevelsOption = new List<int> { 3, 3 },
                    firstLvlCost = 12,
                    perLevelCost = 6,
                    bonusBase = new double[] { 0.015 },
                    bonusReduxFactor = new double[] { 0.98 },
                    softcapLevel = new int[] { 20 },
                    afterSoftCapIncrease = new double[] { 0.001 },
                    bonusModType = new ModType[] { ModType.mult},
                    maxLevel = 20,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler, ClassFamily.Magus }
                };
                break;

            case 8030: //Meditative Stance
                // Stance unlock after 8010 at level 5, with options 1041 or 7043 at level 3.
                talentData = new TalentData
                {
                    talentName = "Meditative State",
                    talentDesc = "Unlock the Meditative Stance for this hero.  This unlock is PERMANENT (you will not recover these talent points from a talent reset).",
                    talentQuote = "\"The key to long life is meditation and Yoga!\" - Health Nut",
                    unlockNodeRequired = new List<int> { 8010 },
                    unlockLevelsRequired = new List<int> { 5 },
                    unlockNodeOption = new List<int> { 1041, 7043 },
                    unlockLevelsOption = new List<int> { 3, 3 },
                    firstLvlCost = 50,
                    perLevelCost = 50,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler, ClassFamily.Magus },
                    permanent = true
                };
                break;

            case 8070:
                // Class unlock gated on 999 and priced at 9999, like 2070 and 4070.
                talentData = new TalentData
                {
                    talentName = "Unlock Holy Paladin Class",
                    talentDesc = "Unlock the Holy Paladin class for this hero only.  This unlock is PERMANENT (you will not recover these talent points from a talent reset).",
                    talentQuote = "\"It should be 'Holey Paladin' because we lance things full of holes\" - Punny Paladin",
                    unlockNodeRequired = new List<int> { 999 },
                    unlockLevelsRequired = new List<int> { 5 },
                    firstLvlCost = 9999,
                    perLevelCost = 9999,
                    bonusModType = new ModType[1],
                    maxLevel = 1,
                    classFamily = new ClassFamily[] { ClassFamily.Brawler, ClassFamily.Magus },
                    permanent = true
                };
                break;

            //-----------------------------

            case 999: 
                    // The only initializer that sets id itself. Apart from talentName it sets
                    // nothing else, so classFamily, costs and maxLevel keep TalentData's defaults.
                    // Three unlocks, 2070, 4070 and 8070, list this ID in unlockNodeRequired at
                    // level 5.
                    talentData = new TalentData
                    {
                        talentName = "TBD - Coming soon (or later)",
                        id = 999
                    };
                break;

            // Any ID with no case, such as 0, a negative number or 1001, leaves talentData null.
            default:
                break;
        }

        // Only the default branch arrives here with null; each case assigns a new object before
        // its break.
        if (talentData == null)
        {
            return null;
        }

        // Writes the ID onto the object so callers can read it back. No case except 999 sets id in
        // its initializer, so without this line those entries would keep TalentData's default id.
        talentData.id = talentID;
        // Returns the new instance. Nothing is cached, so two calls with the same ID give two
        // separate objects.
        return talentData;
    }
}
