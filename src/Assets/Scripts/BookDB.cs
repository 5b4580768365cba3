/*
 * Builds book definitions by id. GetBookData maps each known id to one bonus, made of a global mod
 * type, its mod type and a per-level amount, and Make fills in the fields that every book shares.
 * GetBookList gives the ids of account books, hero books or both. Every id in those lists has a
 * case in GetBookData, and any other id logs a message and yields null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BookDB
{
    /// <summary>
    /// A new BookData is built on each call, so callers can change the result without affecting
    /// later lookups. Account books use ids in the 200s and hero books ids in the 500s.
    /// </summary>
    public static BookData GetBookData(int id)
    {
        switch (id)
        {
            //account books: one bonus for everyone
            case 200: return Make(id, "The Joy of Mullets", "A coffee table book full of glorious mullets.", BookType.account, GlobalModTypes.mullets, ModType.mult, .01);
            // Study speed appears twice: as an account book here and as hero book 500, at double
            // the per-level amount.
            case 201: return Make(id, "Reading for Dummies", "Learn to read by reading this book.  Wait...", BookType.account, GlobalModTypes.studySpeed, ModType.mult, .01);
            case 202: return Make(id, "Big Book of Big Logs", "Mostly pictures of logs.", BookType.account, GlobalModTypes.wood, ModType.mult, .01);
            case 203: return Make(id, "Rocks and You", "A heartfelt memoir by a rock.", BookType.account, GlobalModTypes.ore, ModType.mult, .01);
            case 204: return Make(id, "Library Science Fiction", "Librarians in space!", BookType.account, GlobalModTypes.libraryXpBoost, ModType.mult, .01);
            case 205: return Make(id, "Adventuring on a Budget", "How to loot more and pay less.", BookType.account, GlobalModTypes.combatRewards, ModType.mult, .01);
            //hero books: a bonus for the hero that read it
            case 500: return Make(id, "Speed Studying", "Read faster by skipping the boring parts.", BookType.hero, GlobalModTypes.studySpeed, ModType.mult, .02);
            // The damage, defence, chance and XP hero books use ModType.mult with 0.01 per level.
            case 502: return Make(id, "Punching Regularly", "Regular attacks for regular people.", BookType.hero, GlobalModTypes.damageRegular, ModType.mult, .01);
            case 503: return Make(id, "Skill Issues", "Make your skills hurt more.", BookType.hero, GlobalModTypes.damageSkill, ModType.mult, .01);
            case 504: return Make(id, "Hitting Things Hard", "A very short book.", BookType.hero, GlobalModTypes.damagePhysical, ModType.mult, .01);
            case 505: return Make(id, "Magic for Muggles", "Spells made easy.", BookType.hero, GlobalModTypes.damageMagical, ModType.mult, .01);
            case 510: return Make(id, "Making a Splash", "Hit everything near the thing you hit.", BookType.hero, GlobalModTypes.damageSplash, ModType.mult, .01);
            case 511: return Make(id, "Ducking 101", "Take less damage by being elsewhere.", BookType.hero, GlobalModTypes.defendAll, ModType.mult, .01);
            // Stat books use flat mods of 2 per level, so Make gives them the flat display type.
            case 512: return Make(id, "Pumping Iron", "Strength training for heroes.", BookType.hero, GlobalModTypes.strength, ModType.flat, 2);
            case 513: return Make(id, "Thick Skin", "Toughness training for heroes.", BookType.hero, GlobalModTypes.toughness, ModType.flat, 2);
            case 514: return Make(id, "Big Brain Time", "Intelligence training for heroes.", BookType.hero, GlobalModTypes.intelligence, ModType.flat, 2);
            case 515: return Make(id, "Spirit Fingers", "Spirit training for heroes.", BookType.hero, GlobalModTypes.spirit, ModType.flat, 2);
            case 516: return Make(id, "Nimble Ninjas", "Agility training for heroes.", BookType.hero, GlobalModTypes.agility, ModType.flat, 2);
            case 517: return Make(id, "Lucky Charms", "Luck training for heroes.", BookType.hero, GlobalModTypes.luck, ModType.flat, 2);
            case 518: return Make(id, "Apt to Learn", "Aptitude training for heroes.", BookType.hero, GlobalModTypes.aptitude, ModType.flat, 2);
            case 519: return Make(id, "Business in the Front", "Mulletude training for heroes.", BookType.hero, GlobalModTypes.mulletude, ModType.flat, 2);
            case 520: return Make(id, "Eagle Eyes", "Perception training for heroes.", BookType.hero, GlobalModTypes.perception, ModType.flat, 2);
            // Max HP has the largest flat amount, 10 per level.
            case 521: return Make(id, "Eat Your Veggies", "More health for heroes.", BookType.hero, GlobalModTypes.maxHP, ModType.flat, 10);
            case 525: return Make(id, "Learning from Failure", "Heroes gain more experience.", BookType.hero, GlobalModTypes.xpHero, ModType.mult, .01);
            case 526: return Make(id, "Busy Work", "Heroes learn more from their activities.", BookType.hero, GlobalModTypes.xpActivity, ModType.mult, .01);
            case 527: return Make(id, "Practice Makes Perfect", "Skills gain more experience.", BookType.hero, GlobalModTypes.xpSkill, ModType.mult, .01);
            case 528: return Make(id, "Class Clown", "Classes gain more experience.", BookType.hero, GlobalModTypes.xpClass, ModType.mult, .01);
            // Talent points use a fractional flat amount of 0.25, which still gets the flat
            // display type.
            case 530: return Make(id, "Talented and Gifted", "Earn more talent points.", BookType.hero, GlobalModTypes.talentPoints, ModType.flat, .25);
            case 534: return Make(id, "Critical Thinking", "Critical hits hit harder.", BookType.hero, GlobalModTypes.damageCrit, ModType.mult, .01);
            case 535: return Make(id, "Weak Spots", "Critical hits land more often.", BookType.hero, GlobalModTypes.chanceCrit, ModType.mult, .01);
            case 536: return Make(id, "Dodgeball", "Dodge more often.", BookType.hero, GlobalModTypes.chanceDodge, ModType.mult, .01);
            case 540: return Make(id, "Talent Show", "Talents trigger more often.", BookType.hero, GlobalModTypes.random, ModType.mult, .01);
            case 542: return Make(id, "Back from the Dead", "Come back to life sooner.", BookType.hero, GlobalModTypes.speedRez, ModType.mult, .01);
            case 580: return Make(id, "Militia OST Clear", "Dive through dungeons faster.", BookType.hero, GlobalModTypes.diveSpeed, ModType.mult, .01);
            case 590: return Make(id, "Choose Your Own Adventure", "Make the right call in dungeon events.", BookType.hero, GlobalModTypes.dungeonEventSuccess, ModType.mult, .01);
            default:
                // Unknown ids are logged and return null, so callers must check the result.
                Debug.Log("No book data for id " + id);
                return null;
        }
    }

    private static BookData Make(int id, string name, string flavor, BookType type, GlobalModTypes bonusType, ModType modType, double bonusPerLevel)
    {
        // Every book has 10 chapters and a base time per chapter of 3600, and its image is loaded
        // from Icons/Books/ plus its id. Flat mods get the flat display type; all others get the
        // x-multiplier type.
        return new BookData
        {
            id = id, name = name, flavorText = flavor, type = type, bookImage = Resources.Load<Sprite>("Icons/Books/" + id),
            numChapters = 10, baseTimePerChapter = 3600, bonusType = bonusType, modType = modType, bonusPerLevel = bonusPerLevel,
            upgradeDisplayType = modType == ModType.flat ? UpgradeDisplayType.flat : UpgradeDisplayType.xMultiplier
        };
    }

    public static List<int> GetBookList(BookType type)
    {
        // Both lists are rebuilt on each call, so adding the hero ids to the account list for
        // BookType.all has no effect on later calls.
        List<int> account = new List<int> { 200, 201, 202, 203, 204, 205 };
        List<int> hero = new List<int> { 500, 502, 503, 504, 505, 510, 511, 512, 513, 514, 515, 516, 517, 518, 519, 520, 521, 525, 526, 527, 528, 530, 534, 535, 536, 540, 542, 580, 590 };
        // Hero returns the 29 hero ids, and all returns the 6 account ids followed by them, 35 in
        // total. Any other type returns only the account ids.
        if (type == BookType.hero)
            return hero;
        if (type == BookType.all)
            account.AddRange(hero);
        return account;
    }
}
