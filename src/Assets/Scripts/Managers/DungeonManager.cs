/*
 * Builds the set of possible responses to a dungeon event and returns one of them.
 * GetDungeonChoice fills a local list with new DungeonChoice objects for the requested
 * DungeonEventType. Each one carries flavor text for the offer and its three outcomes, the
 * success, neutral and fail consequence lists, tuning values and the stat it tests. The list is
 * then shuffled, and the method returns the first candidate whose stat differs from the stats of
 * the previous choices passed in. A caller that hands back its earlier picks therefore gets
 * options that test other stats. Hero names, party lists and GetRandomNumber values are captured
 * while the list is built, so they reflect the party at the moment of the call.
 */
using System;

using System.Collections.Generic;
using Unity.Services.CloudSave;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;



public partial class DungeonEvent
{
    /// <summary>
    /// Returns one candidate response for the given event type. type selects which switch case
    /// fills the pool. prevChoices is read only for its count and for the statCheck of its first
    /// two entries. GM is read through GM.adventureMgr.adventureParty wherever a case needs the
    /// party list or a random party hero. choosingHero is named in text in many cases, and some
    /// cases also make it the affected hero. The result is a fresh DungeonChoice built during this
    /// call; nothing is cached between calls.
    /// </summary>
    public DungeonChoice GetDungeonChoice(DungeonEventType type, List<DungeonChoice> prevChoices, GameManager GM, Hero choosingHero)
    {
        // Pool rebuilt from scratch on each call. Every candidate of the matched case is
        // constructed in full, including its text and every GetRandomNumber draw, even though only
        // one is returned. The order after Shuffle decides which eligible candidate wins.
        List<DungeonChoice> temp = new List<DungeonChoice>();
        // Returned by both filtered branches when no candidate passes the stat filter. Nothing
        // later in the method assigns it, so that fallback reaches the caller as null.
        DungeonChoice replacementChoice = null;
        // Declared without a value. C# definite-assignment rules mean it can only be read inside
        // the cases that assign it first, which are distractedEnemies and sarcophagus.
        Hero luckyHero;
        // Each case appends its candidates to temp and then breaks. There is no default branch, so
        // an event type with no case reaches the selection step with temp still empty.
        switch (type)
        {
            // Seven candidates that test five distinct stats: strength, toughness, spirit, and
            // mulletude and aptitude twice each. Even after two previous stats are excluded, at
            // least three candidates remain. For example, excluding mulletude and aptitude leaves
            // the strength, toughness and spirit options. Every candidate in this case puts
            // voidCost in all three outcome lists, except the toll-paying one, which uses
            // payCheaperToll and payToll instead.
            case DungeonEventType.bridgeCrossing:
                {
                    // Strength check with no affectedHeroes set. Each outcome list opens with
                    // voidCost. Neutral adds a miniboss, and fail adds a miniboss plus
                    // buffEnemies. buffEnemies pairs with the single enemyBuffs entry, a
                    // damageRegular Buff built with 1.25 and the xMultiplier display type.
                    // enemyStrength climbs 1, 1.1, 1.25 across its three slots, the same count as
                    // the outcome lists. Each description list holds two variants.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Powerful, schmowerful, no one tells us we can't cross a bridge.  Tell that douche to get lost or they'll be sorry!",
                            "You don't care how strong this wanker looks, you're not going to pay to cross a bridge.  Where would be next?  Mullet taxes?  Time to smash."},
                        successResultDesc = new List<string> { "Looks like that douche was all talk and ran away.  Time to cross a bridge.",
                            "Seems like that stooge thought you'd just pay up.  Once it looked like you were going to fight them, they took off"},
                        neutralResultDesc = new List<string> { "The living turd thinks hard about your words, but refuses to budge.  I guess a fight is inevitable.",
                            "You tell them to take a hike, but you're not sure if they understood or even heard you.  Fight time, I guess?"},
                        failResultDesc = new List<string> { "The brigand sneers angrily and approaches... and gets even scarier up close.  Maybe you made a mistake itching for a fight?",
                            "Apparently, this thing is not used to being denied and is now super pissed off and coming to smash your teeth in!"},
                        posConsequence = new List<Consequences>() { Consequences.voidCost },
                        neutralConsequence = new List<Consequences>() { Consequences.voidCost, Consequences.miniboss },
                        negConsequence = new List<Consequences>() { Consequences.voidCost, Consequences.miniboss, Consequences.buffEnemies },
                        enemyBuffs = new List<Buff> { new Buff(GlobalModTypes.damageRegular, 1.25, 0, 1, EffectSource.Event, UpgradeDisplayType.xMultiplier) },
                        enemyStrength = new List<double> {1, 1.1, 1.25 },
                        successChance = 0.2f,
                        failChance = 0.25f,
                        statCheck = Stats.strength
                    });
                    // Toughness check where choosingHero is the only affected hero and is named in
                    // the neutral and fail text. Its name is therefore read as soon as this case
                    // runs. The fail list is the heaviest in the case: miniboss, statusHeroes,
                    // damage and voidCost together. It draws on a dazed StatusEffect whose float
                    // argument comes from GetRandomNumber(20, 30), and on a damageValue from
                    // GetRandomNumber(0.6, 0.9). Both draws happen on every call to this case,
                    // whether or not this candidate is picked.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "That bridge is clearly not OSHA certified and lacks handrails.  Charge up there and try to bulldoze that dingus into the pit.",
                            "You notice that the bridge is not the most well made thing, and perhaps with a serious nudge (OK, a shove) your current problem might just fall away"},
                        successResultDesc = new List<string> { "That worked better than you could have hoped.  You can still hear the screams, though they are fading.  Still hasn't hit the bottom after 10 seconds.",
                            "One thing that hasn't changed in the world is gravity.  That thing feel for a bit, then you heard a loud crunch, and now silence."},
                        neutralResultDesc = new List<string> { choosingHero.name + " bounced off the guard and they both just stumbled a bit.  Well, I guess it is fighty fight time.",
                            "Before " + choosingHero.name + " could get close the guard readied their weapon and took up a balanced stance.  Well, time to crack skills."},
                        failResultDesc = new List<string> { choosingHero.name + " charges the brigand and... gets flattened on their butt, dazed and damaged.  I guess you're going to have to fight.",
                            choosingHero.name + " did their best, but not being a bridge guard by trade, they failed and got a dazing wallop for their troubles.  Now you get to fight."},
                        posConsequence = new List<Consequences>() { Consequences.voidCost },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.voidCost },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusHeroes, Consequences.damage, Consequences.voidCost },
                        heroStatusEffects = new List<StatusEffect> {new StatusEffect(StatusEffects.dazed, (float)CustomFunctions.GetRandomNumber(20,30)) },
                        damageValue = CustomFunctions.GetRandomNumber(0.6, 0.9),
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        successChance = 0.12f,
                        failChance = 0.2f,
                        statCheck = Stats.toughness
                    });
                    // Mulletude check with one variant in each description list. choosingHero is
                    // the affected hero and is named in the fail text. The fail list holds
                    // miniboss, statusHeroes and voidCost with a dazed effect from
                    // GetRandomNumber(20, 30), but unlike the toughness option it has no damage
                    // entry. successChance is 0.05, the lowest in the case, against a failChance
                    // of 0.15.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "You're not terribly interested in paying to cross to bridge.  See if the turd guarding it wants to pay for you not to cave in their head with your fists." },
                        successResultDesc = new List<string> { "The guard was visibly shakan and taken aback, so much so that it decided it had better places to be right now.  Cool." },
                        neutralResultDesc = new List<string> { "Surprisingly, the turd is uninterested in paying you, but it is down to fight.  So fight time I guess." },
                        failResultDesc = new List<string> { "Turns out the turd is really good at throwing rocks, which you discover as one bounces off " + choosingHero.name + "'s head.  Time to be concussed and also fight." },
                        posConsequence = new List<Consequences>() { Consequences.voidCost },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.voidCost },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusHeroes, Consequences.voidCost },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed, (float)CustomFunctions.GetRandomNumber(20, 30)) },
                        enemyStrength = new List<double> { 1, 1, 1.1 },
                        successChance = 0.05f,
                        failChance = 0.15f,
                        statCheck = Stats.mulletude
                    });
                    // Pays the toll. auxValue 0.5 sits alongside payCheaperToll on success, and
                    // the success text speaks of half being returned. Neutral pays the plain toll,
                    // and fail pays it and also adds enemies at the third enemyStrength slot of
                    // 1.2. This is the second mulletude option here, so a previous mulletude
                    // choice removes both this one and the intimidation option in a single filter
                    // pass.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "A fight with a strong dude like that might not be smart right now, pay up, I guess" },
                        successResultDesc = new List<string> { "The guard takes your resources, but then feels bad about how pathetic you look, so they give back half, explaining the friends and family discount and that they are your stepdad" },
                        neutralResultDesc = new List<string> { "You paid up and were allowed to cross without being asked about your name, favorite color, or quest... how disappointing." },
                        failResultDesc = new List<string> { "The brigand takes your money, and then sends some cronies after you once you cross the bridge anyway.  What a douche." },
                        posConsequence = new List<Consequences>() { Consequences.payCheaperToll },
                        neutralConsequence = new List<Consequences>() { Consequences.payToll },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.payToll },
                        successChance = 0.1f,
                        failChance = 0.2f,
                        auxValue = 0.5,
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        statCheck = Stats.mulletude
                    });
                    // The only spirit option in the case, so a previous spirit choice removes it
                    // alone. preserveEvent sets only its middle slot, matching the neutral list,
                    // which holds retreat with voidCost. Success voids the cost outright and fail
                    // leads to a miniboss. The enemyStrength slots start at 1.1 instead of the 1
                    // used by most siblings, ending at 1.2. successChance is 0.04.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Maybe you don't need to cross that bridge right now.  I am sure there is another way around.  Retreat." },
                        successResultDesc = new List<string> { "The brigand looks sad that you didn't want to pay or fight, so they take their ball and go home.  Hey cool, now you can cross freely." },
                        neutralResultDesc = new List<string> { "The brigand leers at you and tosses some insults your way.  You escape with your life, but not your pride." },
                        failResultDesc = new List<string> { "Once you start backing away the brigand runs forward and attacks!  No chance to get away, now you have to fight." },
                        posConsequence = new List<Consequences>() { Consequences.voidCost },
                        neutralConsequence = new List<Consequences>() { Consequences.retreat, Consequences.voidCost },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.voidCost },
                        preserveEvent = new List<bool>() { false, true, false },
                        enemyStrength = new List<double> { 1.1, 1.1, 1.2 },
                        successChance = 0.04f,
                        failChance = 0.2f,
                        statCheck = Stats.spirit
                    });
                    // First aptitude option. Success still leads to a fight, because the success
                    // list combines miniboss, surprise, statusEnemies and voidCost, with a dazed
                    // enemy effect from GetRandomNumber(15, 30). Fail swaps the surprise for
                    // ambushed. surpriseTime 1.5 and ambushTime 1.4 are fixed literals here rather
                    // than GetRandomNumber draws.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "You notice a spot where you could hit the bridge and it would at least temporarily destablilize, so you whack that spot already and hope for something good to happen" },
                        successResultDesc = new List<string> { "The bridge shakes and the guard stumbles and falls on their face.  They didn't fall into the abyss, but at least you have the advantage for the fight." },
                        neutralResultDesc = new List<string> { "The bridge wobbles a bit, but otherwise that maneuver did both jack and squat.  The brigand smirks and approaches.  Time to rumble." },
                        failResultDesc = new List<string> { "The douche has better balance than you thought and ambushed the party before they could recover from that maneuver" },
                        posConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.surprise, Consequences.statusEnemies, Consequences.voidCost },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.voidCost },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.ambushed, Consequences.voidCost },
                        enemyStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed, (float)CustomFunctions.GetRandomNumber(15,30)) },
                        surpriseTime = 1.5f,
                        ambushTime = 1.4f,
                        enemyStrength = new List<double> { 1, 1, 1.15 },
                        successChance = 0.1f,
                        failChance = 0.15f,
                        statCheck = Stats.aptitude
                    });
                    // Second aptitude option with near-identical offer wording, so the filter
                    // drops it together with the first one. Its success list is voidCost alone,
                    // with no fight. The enemy status entry is berzerk, from GetRandomNumber(15,
                    // 30), and statusEnemies appears only on the fail side. The first
                    // enemyStrength slot is 1.05 while the middle one is 1.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "You notice a spot where you could hit the bridge and it would temporarily destablilize, so you whack that spot already" },
                        successResultDesc = new List<string> { "AHHHHHHHHHHHHHHHHhhhhhhhhhh (fading away)!  Lol, dude should be more careful on a bridge." },
                        neutralResultDesc = new List<string> { "The bridge wobbles a bit, but otherwise that maneuver did both jack and squat.  The brigand smirks and approaches.  Time to rumble." },
                        failResultDesc = new List<string> { "The only effect seems to be that the turd is now REALLY mad and coming to fight.  Uh oh." },
                        posConsequence = new List<Consequences>() {Consequences.voidCost },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.voidCost },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusEnemies, Consequences.voidCost },
                        enemyStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.berzerk, (float)CustomFunctions.GetRandomNumber(15,30)) },
                        enemyStrength = new List<double> { 1.05, 1, 1.15 },
                        successChance = 0.075f,
                        failChance = 0.1f,
                        statCheck = Stats.aptitude
                    });
                    break;
                }
            // Seven candidates, each with a different stat: strength, toughness, spirit,
            // perception, intelligence, aptitude and luck. Whichever two stats were used before,
            // five options stay eligible. Most neutral lists hold only none. Three options pair
            // repelEnemies on success with auxValue 15.
            case DungeonEventType.crystal:
                {
                    // Strength check whose affectedHeroes is
                    // GM.adventureMgr.adventureParty.heroes, so GM, its adventure manager and the
                    // party must already be set. Success repels enemies, neutral does nothing, and
                    // fail applies a randomNegative status from GetRandomNumber(30, 60) to the
                    // heroes. No outcome spawns enemies here, and no enemyStrength is given.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "That crystal is a blight, a cancer, and it must be stopped by smashing it to bits" },
                        successResultDesc = new List<string> { "The crystal explodes... and covers the party with a dust that enemies don't seem to want to get near.  Nice!" },
                        neutralResultDesc = new List<string> { "The crystal is too tough to destroy totally, but you cracked it up pretty good and nothing has happened, so good, I guess?" },
                        failResultDesc = new List<string> { "The crystal crumbles to dust... and that dust gets stirred up into the air and everyone breathes it and gets randomly messed up for the next little while." },
                        posConsequence = new List<Consequences>() {Consequences.repelEnemies },
                        neutralConsequence = new List<Consequences>() {Consequences.none },
                        negConsequence = new List<Consequences>() {Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.randomNegative,(float)CustomFunctions.GetRandomNumber(30,60))},
                        successChance = 0.2f,
                        failChance = 0.2f,
                        statCheck = Stats.strength
                    });
                    // Toughness check without affectedHeroes. Success lists weakenEnemies. Fail
                    // lists enemies and ambushed with a fixed ambushTime of 1.5, and the third
                    // enemyStrength slot is 1.2. failChance is 0.5, the highest fail value among
                    // the crystal options.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Ram into the crystal in hopes you can break its connection with the ground and then stash it in a closet or something." },
                        successResultDesc = new List<string> { "Once the crystal loses connection with the ground, it stops glowing and stops being so ominous.  It seems like it might have been making enemies stronger and now it is not!" },
                        neutralResultDesc = new List<string> { "The crystal falls over and proceeds to continue to do exactly nothing.  Totally worth it.  Carry on." },
                        failResultDesc = new List<string> { "Immediately after the crystal snaps off, enemies swarm you.  Maybe it was keeping them away?" },
                        posConsequence = new List<Consequences>() {Consequences.weakenEnemies },
                        neutralConsequence = new List<Consequences>() {Consequences.none },
                        negConsequence = new List<Consequences>() {Consequences.enemies, Consequences.ambushed },
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        successChance = 0.3f,
                        failChance = 0.5f,
                        ambushTime = 1.5f,
                        statCheck = Stats.toughness
                    });
                    // Spirit check with choosingHero as the sole affected hero, named in both the
                    // offer and the success text. Success lists buffHeroes, backed by one Buff of
                    // GlobalModTypes.random built with 1.15 and xMultiplier. Fail summons a
                    // miniboss at enemyStrength 1.2.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "Have " + choosingHero.name + " place their hand on the crystal and channel their spirit into it to try and understand what it does or what it wants." },
                        successResultDesc = new List<string> { "It just wants to be left alone to grow, tumor-like, forever.  So " + choosingHero.name + " does just that and it gives them a little boost for your next battle in return." },
                        neutralResultDesc = new List<string> { "Dude, it is a crystal.  It doesn't do or want anything.  And just touching it made it crumble.  Nice job." },
                        failResultDesc = new List<string> { "Welp, it wants you all dead and it has called a big baddy to try and make that so." },
                        posConsequence = new List<Consequences>() {Consequences.buffHeroes },
                        neutralConsequence = new List<Consequences>() {Consequences.none },
                        negConsequence = new List<Consequences>() {Consequences.miniboss },
                        heroBuffs = new List<Buff> { new Buff(GlobalModTypes.random, 1.15, 0, 1, EffectSource.Event, UpgradeDisplayType.xMultiplier) },
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        successChance = 0.3f,
                        failChance = 0.3f,
                        statCheck = Stats.spirit
                    });
                    // Perception check on choosingHero, whose name appears in every description
                    // list. Success lists repelEnemies with auxValue 15. Fail lists damage with a
                    // damageValue from GetRandomNumber(1.2, 1.5). No status effect list is set,
                    // because no outcome lists a status consequence.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "Have " + choosingHero.name + " put their face right up on the thing and see if you can see anything interesting inside or figure out what exactly this thing is doing" },
                        successResultDesc = new List<string> { "It crystal shines brightly, imbuing " + choosingHero.name + " with what seems to be an anti-monster aura, then it goes dark and dead.  Good deal." },
                        neutralResultDesc = new List<string> { choosingHero.name + " claims it showed them what they most wanted in the whole world, but they're not telling what that is.  The crystal seems dead and dormant now, so time to move on I guess." },
                        failResultDesc = new List<string> { "Weirdly, the crystal quickly grew over " + choosingHero.name + "'s head and you had to smash the crystal to release them, hurting them some in the process." },
                        posConsequence = new List<Consequences>() {Consequences.repelEnemies },
                        neutralConsequence = new List<Consequences>() {Consequences.none },
                        negConsequence = new List<Consequences>() {Consequences.damage},
                        successChance = 0.4f,
                        failChance = 0.4f,
                        damageValue = CustomFunctions.GetRandomNumber(1.2, 1.5),
                        auxValue = 15,
                        statCheck = Stats.perception
                    });
                    // Intelligence check on choosingHero. Success repels enemies with auxValue 15.
                    // Fail applies a randomNegative hero status from GetRandomNumber(40, 60), a
                    // narrower and higher range than the 30 to 60 used by the strength option.
                    // successChance is 0.35 and failChance is 0.4.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "Have " + choosingHero.name + " send a burst of magic into the crystal and see what it does... experiements and science, yay!" },
                        successResultDesc = new List<string> { "It crystal lights up, then infuses the party with a weird glow that makes the rats and bugs in the room scurry away.  Maybe that'll work on monsters, too!" },
                        neutralResultDesc = new List<string> { "The magic caused the crystal to melt like a candle... wait a minute!  The crystal was made of wax!  Was this some sort of prank?" },
                        failResultDesc = new List<string> { "The crystal absorbs the energy at first, but then spits it back out, but more dark and twisted, giving " + choosingHero.name + " a nasty surprise" },
                        posConsequence = new List<Consequences>() {Consequences.repelEnemies },
                        neutralConsequence = new List<Consequences>() {Consequences.none },
                        negConsequence = new List<Consequences>() {Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.randomNegative,(float)CustomFunctions.GetRandomNumber(40,60))},
                        successChance = 0.35f,
                        failChance = 0.4f,
                        auxValue = 15,
                        statCheck = Stats.intelligence
                    });
                    // Aptitude check. The offer text names choosingHero as the one acting, while
                    // affectedHeroes holds the full party list. Success repels enemies with
                    // auxValue 15. Neutral spawns enemies at a flat enemyStrength of 1, 1, 1. Fail
                    // deals damage from GetRandomNumber(1.2, 1.5). Success and fail chances are
                    // both 0.33.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Have " + choosingHero.name + " gently bang on this thing, trying to get it to vibrate and see what might happen with the right resonance" },
                        successResultDesc = new List<string> { "A melodic resonance is reached and the crystal seems to maintain it.  Looks like enemies hate it and they'll be more likely to leave you alone for a while." },
                        neutralResultDesc = new List<string> { "The banging drew a curious band of dungeon dwellers.  They aren't super hostile, but they are blocking the way out, so I guess it is smash time." },
                        failResultDesc = new List<string> { "The crystal starts vibrating... and then more and more and more until it shatters, skewering the whole party with shards and doing damage." },
                        posConsequence = new List<Consequences>() {Consequences.repelEnemies },
                        neutralConsequence = new List<Consequences>() {Consequences.enemies },
                        negConsequence = new List<Consequences>() {Consequences.damage },
                        successChance = 0.33f,
                        failChance = 0.33f,
                        enemyStrength = new List<double> { 1, 1, 1 },
                        damageValue = CustomFunctions.GetRandomNumber(1.2, 1.5),
                        auxValue = 15,
                        statCheck = Stats.aptitude
                    });
                    // Luck check that walks away. preserveEvent sets only the middle slot, whose
                    // neutral list is none. Success lists buffHeroes with the same random 1.15
                    // Buff as the spirit option. Fail deals damage from GetRandomNumber(1.1, 1.4)
                    // to the whole party. The chances are low at 0.05 and 0.1.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "This thing could help you or hurt you, so just leave it alone and maybe come back later" },
                        successResultDesc = new List<string> { "Before you could leave, the crystal bathes the party with a buffing glow... I guess it appreciated being left alone?" },
                        neutralResultDesc = new List<string> { "If a crystal could be sad, this crystal would be sad.  But it sits there and does nothing." },
                        failResultDesc = new List<string> { "The crystal seems to sense your intentions to leave it alone and to ensure at least a bit of it goes with you, it blows up and and some of its shards embed themselves into your tender bits." },
                        posConsequence = new List<Consequences>() {Consequences.buffHeroes },
                        neutralConsequence = new List<Consequences>() {Consequences.none },
                        negConsequence = new List<Consequences>() {Consequences.damage },
                        heroBuffs = new List<Buff> { new Buff(GlobalModTypes.random, 1.15, 0, 1, EffectSource.Event, UpgradeDisplayType.xMultiplier) },
                        preserveEvent = new List<bool>() { false, true, false },
                        successChance = 0.05f,
                        failChance = 0.1f,
                        damageValue = CustomFunctions.GetRandomNumber(1.1, 1.4),
                        statCheck = Stats.luck
                    });
                    break;
                }
            // Four candidates with four distinct stats: strength, toughness, aptitude and luck.
            // The first three list rest on both success and neutral, and on neutral they also list
            // halveAux. The last option never rests and instead keeps the event on success.
            case DungeonEventType.campsite:
                {
                    // Strength check with no lookout, affecting the whole party. The second
                    // success variant names choosingHero. Fail lists miniboss and statusHeroes
                    // with two effects: dazed from GetRandomNumber(20, 40) and sleep from
                    // GetRandomNumber(0, 40). The sleep draw's lower bound is 0. auxValue is 120,
                    // and neutral lists halveAux with rest.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Let everyone have a rest, if any enemies come around, the party doesn't need notice, they're strong enough to handle whatever",
                            "Let everyone rest, no guard are necessary.  The party is obviously strong and enemies will stay away for their own safety." },
                        successResultDesc = new List<string> { "No enemies come around and the whole party is able to get some nice rest.  Wow.",
                            "If any enemies came creeping around, you didn't notice.  Though " + choosingHero.name + " seems to have some monster drool in their hair.  Gross."},
                        neutralResultDesc = new List<string> { "Rest happened, but everyone was nervous about not having a lookout that it wasn't exactly high quality rest",
                            "Everyone got a bit of rest, but before long you heard rumblings of nearby monsters so you decided to get a move on" },
                        failResultDesc = new List<string> { "As soon as everyone fell asleep a miniboss charged in and started swinging.  The campsite is destroyed and the party is sleepy and dazed and now has to fight.",
                            "Unfortunately, some fungus grows here that makes people sleepy and dazed.  And to top it off, here comes a giant monster to ruin the campsite and smash your face."},
                        posConsequence = new List<Consequences>() { Consequences.rest },
                        neutralConsequence = new List<Consequences>() { Consequences.halveAux, Consequences.rest },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed,(float)CustomFunctions.GetRandomNumber(20,40)), new StatusEffect(StatusEffects.sleep,(float)CustomFunctions.GetRandomNumber(0,40))},
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        successChance = 0.2f,
                        failChance = 0.3f,
                        auxValue = 120,
                        statCheck = Stats.strength
                    });
                    // Toughness check whose affectedHeroes comes from RandomPartyHeroes with the
                    // party size minus two. A party of 4 passes 2, a party of 3 passes 1, and a
                    // party of 1 passes -1, all read when the case runs. Its fail list is
                    // quarterAux, rest and statusHeroes, the only campsite fail that still rests,
                    // with dazed from 15 to 30 and sleep from 10 to 30. auxValue is 60 against 120
                    // in the other resting options, and successChance is 0.7.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.RandomPartyHeroes(GM.adventureMgr.adventureParty.heroes.Count - 2),
                        choiceDesc = new List<string> { "Assign two (one if party size is 3 or less) lookouts to be extra safe in case of monster incursions.  If you have only 1 party member, this choice is pointless BTW" },
                        successResultDesc = new List<string> { "The few enemies that poked around were scared off by the guards and the ones resting were undesturbed",
                        "The resting heroes got some rest and the others got a raw deal, but that's the job"},
                        neutralResultDesc = new List<string> { "Between the echoing monster farts and noise the lookouts made, the resting heroes barely got any sleep, but it was better than nothing",
                            "The biggest barrier to resting around here is the smell, and with how bad it is, the resting heroes only got a bit of sleep.  At least it's something." },
                        failResultDesc = new List<string> { "The whining and complaining of the guards kept the others up for most of the time and no one really got much of a rest and now everyone is sleepy.",
                            "The guards spent the whole night having a fart contest and kept the others mostly awake.  Now everyone is dazed, sleepy, and cranky."},
                        posConsequence = new List<Consequences>() { Consequences.rest },
                        neutralConsequence = new List<Consequences>() { Consequences.halveAux, Consequences.rest },
                        negConsequence = new List<Consequences>() { Consequences.quarterAux, Consequences.rest, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed,(float)CustomFunctions.GetRandomNumber(15,30)), new StatusEffect(StatusEffects.sleep,(float)CustomFunctions.GetRandomNumber(10,30))},
                        successChance  = 0.7f,
                        failChance = 0.15f,
                        auxValue = 60,
                        statCheck = Stats.toughness
                    });
                    // Aptitude check affecting the whole party. Success and neutral match the
                    // strength option. Fail lists ambushed, statusHeroes and enemies, with
                    // confused from GetRandomNumber(10, 25), sleep from GetRandomNumber(0, 30) and
                    // an ambushTime from GetRandomNumber(1.2, 1.5) cast to float. The third
                    // enemyStrength slot is 1.15 and auxValue is 120.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Rig up some traps and deterrents to keep enemies away while you sleep.  If any bold ones come around, at least you'll have some notice before you have to fight." },
                        successResultDesc = new List<string> { "Your rigs worked and kept any nasty surprises away while you rested.  Talk about bright eyed and bushy tailed!" },
                        neutralResultDesc = new List<string> { "Traps kept going off and having to be reset, so sleep really sucked, but it was better than nothing" },
                        failResultDesc = new List<string> { "Turns out the enemies around here are craftier than you gave them credit for and they snuck up on you despite the traps.  The heroes are sleepy and confused."},
                        posConsequence = new List<Consequences>() { Consequences.rest },
                        neutralConsequence = new List<Consequences>() { Consequences.halveAux, Consequences.rest },
                        negConsequence = new List<Consequences>() { Consequences.ambushed, Consequences.statusHeroes, Consequences.enemies },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.confused,(float)CustomFunctions.GetRandomNumber(10,25)), new StatusEffect(StatusEffects.sleep,(float)CustomFunctions.GetRandomNumber(0,30))},
                        enemyStrength = new List<double> {1, 1, 1.15 },
                        successChance = 0.5f,
                        failChance = 0.2f,
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.2, 1.5),
                        auxValue = 120,
                        statCheck = Stats.aptitude
                    });
                    // Luck check that passes on resting. preserveEvent sets only the first slot,
                    // whose success list is none. Neutral is also none but that slot is false.
                    // Fail summons a miniboss at enemyStrength 1.2. successChance is 0.7 and
                    // failChance is 0.4.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Now is not the time to rest - maybe you can come back here later, though." },
                        successResultDesc = new List<string> { "You leave the campsite intact and undisturbed.  It'll be here the next time you come around." },
                        neutralResultDesc = new List<string> { "Just before you turn away, a giant slug-like creature that was chilling on the ceiling spewed gross slime all over the room.  I guess there is no camping here... ever." },
                        failResultDesc = new List<string> { "While you were standing around thinking about it, a giant monster came around to pick a fight.  I doubt this will be a good place to rest afterwards." },
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.miniboss },
                        preserveEvent = new List<bool>() { true, false, false },
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        successChance = 0.7f,
                        failChance = 0.4f,
                        statCheck = Stats.luck
                    });
                    break;
                }
            // Four candidates testing agility, aptitude, luck and strength. Three of them fail
            // into cursedChestBattle and set afterCombatMessage with the same message string. The
            // luck option fails into plain enemies and carries no after-combat text.
            case DungeonEventType.cursedChest:
                {
                    // Agility check that opens the chest outright. Success lists bigTreasure with
                    // an auxValue from GetRandomNumber(18, 22), compared with 8 to 12 for the
                    // careful option's smallTreasure. failChance is 0.6 and successChance is 0.4.
                    // afterCombatMessage is true, with content that mentions loot after the
                    // cursedChestBattle fight.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "It is just a chest, nothing to be afraid of.  Open that thing already!",
                            "What do you do with chests?  You open them!  I don't know why this is even a debate." },
                        successResultDesc = new List<string> { "Oh look, loot!  You were right, nothing to be afraid of at all, except maybe free riches!",
                            "Would you look at that, treasure!  Take that, fraidy cats!" },
                        neutralResultDesc = new List<string> { "Maybe someone got to the contents before you?  Whatever, dumb empty chest is dumb and empty.",
                            "Empty chest, empty chest, why fore art thou so empty?  Because you're stupid, that's why." },
                        failResultDesc = new List<string> { "Once you touched the chest it was swallowed up by a giant ground beast you now have to fight.  Who could have forseen this?",
                            "Before you could even touch the chest, a beast rises from the ground, swallowing it and attacking the party!" },
                        posConsequence = new List<Consequences>() { Consequences.bigTreasure },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.cursedChestBattle },
                        enemyStrength = new List<double> { 1, 1, 1.1 },
                        successChance = 0.4f,
                        failChance = 0.6f,
                        afterCombatMessage = true,
                        auxValue = CustomFunctions.GetRandomNumber(18,22),
                        afterCombatMessageContent = "You managed to slay that hellish thing, whatever it was, and hey look, some loot for your trouble!",
                        statCheck = Stats.agility
                    });
                    // Aptitude check that opens the chest carefully. Success lists smallTreasure
                    // with an auxValue from GetRandomNumber(8, 12). Fail goes to cursedChestBattle
                    // at a third enemyStrength slot of 1.2. successChance is 0.6 against a
                    // failChance of 0.5. It uses the same after-combat message as the other two
                    // chest fights.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Investigate the chest thoroughly.  Nothing seems amiss about it.  Go ahead and open it slowly and carefully",
                            "Carefully examine the chest.  Aside from its demonic appearance, it appears to be a regular chest.  Open it carefully." },
                        successResultDesc = new List<string> { "Being slow and careful allowed you see the trap that would release something nasty if it was opened all the way.  You're still able to sneak some treasure out throught the crack.",
                            "Nice job being careful - the chest had a nasty surprise for anyone opening all willy nilly.  You were able to squeeze some loot out wihtout triggering the trap."},
                        neutralResultDesc = new List<string> { "No matter how slow you go it isn't going to make this empty worthless chest and less empty and worthless.  What a waste of time.",
                            "Better safe than sorry, I guess, but in this case you're both safe and left with a sorry empty chest"},
                        failResultDesc = new List<string> { "You know what is dumb?  Trying to be careful with a CURSE.  The chest sank into the bowels of the underworld and released a monster you now have to fight.",
                            "People in horror movies are often careful... ok, well, they're usually dumb, too.  Just like you messing with that chest and now having to fight this horrid monster!"},
                        posConsequence = new List<Consequences>() { Consequences.smallTreasure },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.cursedChestBattle },
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        successChance = 0.6f,
                        failChance = 0.5f,
                        afterCombatMessage = true,
                        auxValue = CustomFunctions.GetRandomNumber(8,12),
                        afterCombatMessageContent = "You managed to slay that hellish thing, whatever it was, and hey look, some loot for your trouble!",
                        statCheck = Stats.aptitude
                    });
                    // Luck check that avoids the chest. Success lists advance, voidItem and
                    // voidResource, and preserveEvent sets only that first slot. Neutral voids the
                    // item and resource without advancing. Fail spawns enemies at enemyStrength
                    // 1.25. successChance is 0.75, the highest in the case.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Chest?  More like portal to the underworld.  No thanks, let's walk far around this thing.",
                            "I'd rather hang out naked inside a gelatinous cube that open that thing.  Hard pass." },
                        successResultDesc = new List<string> { "You stayed as far away from this thing as you could... and nothing happened as you left it behind.  Whew!",
                            "As you creeped around the chest, keeping your distance, a whole bunhc of nothing happened and the chest remained there... all chesty and still"},
                        neutralResultDesc = new List<string> { "As you carefully worked your way around the chest you noticed that it was actually made of cardboard.  What a lame prank.",
                            "Originally, the chest looked pretty manacing, but from the side you can tell it is a fake chest, inflated to a large size by silcone and botox"},
                        failResultDesc = new List<string> { "In your haste to avoid the chest, you came upon a group of enemies that look pretty tough!",
                            "You were so concerned about avoiding that chest that you failed the notice the group of enemies ready to eat your face!"},
                        posConsequence = new List<Consequences>() { Consequences.advance, Consequences.voidItem, Consequences.voidResource },
                        neutralConsequence = new List<Consequences>() { Consequences.voidItem, Consequences.voidResource },
                        negConsequence = new List<Consequences>() { Consequences.enemies },
                        preserveEvent = new List<bool>() { true, false, false },
                        enemyStrength = new List<double> { 1, 1, 1.25 },
                        successChance = 0.75f,
                        failChance = 0.3f,
                        statCheck = Stats.luck
                    });
                    // Strength check that smashes the chest. Success lists smallTreasure, while
                    // the neutral list is none. Fail enters cursedChestBattle at enemyStrength
                    // 1.25 and shows the shared after-combat message. Unlike the other treasure
                    // options in this case, no auxValue is assigned.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Show the chest who is boss and preemptively clobber that cursed thing with your weapon",
                            "Why open a chest when you can destroy a chest?  If there is anything worstwhile inside, it'll survive a little smashing" },
                        successResultDesc = new List<string> { "The relatively ordinary chest was smashed into bits along with the super rare awesome legendary extreme mega rad equipment that was in it, but some resources survived the ordeal.",
                            "The maybe cursed maybe ordinary chest was totally destroyed, but a little bit of the resources it contained survived.  At least that's something."},
                        neutralResultDesc = new List<string> { "What did the chest ever do to you?  Whatever was in it is now smashed to bits along with the chest.  Nothing to see here, time to move on.",
                            "That poor chest now rests in peace in the squalor of this gross place.  So does whatever it contained, mangled though it may be.  Nothing useful, certainly."},
                        failResultDesc = new List<string> { "The giant monster using that chest as a trap didn't appreciate the love tap you just gave it and emerged from the group ready to party!",
                        "That chest was covering a monster hole that was using it as bait and you fell for it!  Yikes, this thing is gnarly!"},
                        posConsequence = new List<Consequences>() { Consequences.smallTreasure },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.cursedChestBattle },
                        afterCombatMessage = true,
                        enemyStrength = new List<double> { 1, 1, 1.25 },
                        successChance = 0.4f,
                        failChance = 0.5f,
                        afterCombatMessageContent = "You managed to slay that hellish thing, whatever it was, and hey look, some loot for your trouble!",
                        statCheck = Stats.strength
                    });
                    break;
                }
            // Four candidates testing intelligence, perception, agility and strength. luckyHero is
            // drawn partway through and read by the perception and agility options. All outcomes
            // include enemies except the agility option's success, which advances past the group.
            case DungeonEventType.distractedEnemies:
                {
                    // Intelligence check that leaves affectedHeroes unset. Success lists enemies
                    // and surprise with a surpriseTime from GetRandomNumber(1.25, 1.45). Fail
                    // lists enemies and ambushed with an ambushTime from GetRandomNumber(1.45,
                    // 1.75). enemyStrength runs 1, 1.02, 1.1.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Charge while yelling curses and epithets with lots of syllables and hope to confuse the enemies and take them by surprise",
                            "Use your authoritative voice to start ordering the enemies to do a bunch on contradictory stuff so you can get the jump on them"},
                        successResultDesc = new List<string> { "Your tactic worked, the enemies were surprised and panicked and tripped over each other trying to prepare for your attack.",
                            "That worked better than you could hoped.  The enemies are totally frazzled and ready to be destroyed."},
                        neutralResultDesc = new List<string> { "You startled the enemies a tad, but they recovered fast enough to not give you any sort of advantage.  Fair fight, booooo!",
                            "You got a few quizzical looks, but other than that, no reaction.  I guess you have to fight fair this time.  Bummer."},
                        failResultDesc = new List<string> { "Well, turns out the enemies knew you were there the whole time and this was a trap.  Now they have the drop on you.  Nice job.",
                            "You gave the enemies too much credit.  They're uber dumb, and they just immediately ambushed you once you made a noise with no thought whatsoever"},
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.surprise },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        surpriseTime = (float)CustomFunctions.GetRandomNumber(1.25, 1.45),
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.45, 1.75),
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.5f,
                        failChance = 0.4f,
                        statCheck = Stats.intelligence
                    });
                    // Drawn once here and reused by the next two candidates. The perception option
                    // affects this hero, and the agility option's second fail variant names the
                    // same hero, so both texts refer to one party member.
                    luckyHero = GM.adventureMgr.adventureParty.RandomPartyHero();
                    // Perception check with luckyHero as the only affected hero, named in both
                    // fail variants. Success lists boost and enemies with an auxValue from
                    // GetRandomNumber(20, 30). Fail adds statusHeroes with dazed from
                    // GetRandomNumber(15, 30). successChance is 0.6 and failChance is 0.4.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { luckyHero },
                        choiceDesc = new List<string> { "While keeping your head on a swivel looking for traps and ambushes, head in there to crack some skulls",
                            "Stay alert for the possibility that this is a trap and advance to meet and terminate these douche canoes" },
                        successResultDesc = new List<string> { "You spotted a partially hidden enemy that would have jumped you - your awareness kept you from being surprised and gave the party a little boost",
                            "Your cautious approach caused the planned ambush to be mistimed and fail, which gave the party a little morale boost to boot"},
                        neutralResultDesc = new List<string> { "There was no trap or ambush, just enemies ready for you to crack their skulls",
                            "The enemies immediately notice you and move to guard their snack from you.  You may have no interest in the snack, but you can't let them live." },
                        failResultDesc = new List<string> { "With all that looking around " + luckyHero.name + " missed the rock heading right for their skull, they'll be dazed for a bit during this battle",
                            "Because they paying more attention to their surroundings than where they were going, " + luckyHero.name + " jogged face first into wall and will be dazed to start this battle"},
                        posConsequence = new List<Consequences>() { Consequences.boost, Consequences.enemies },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed,(float)CustomFunctions.GetRandomNumber(15,30))},
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.6f,
                        failChance = 0.4f,
                        auxValue = CustomFunctions.GetRandomNumber(20,30),
                        statCheck = Stats.perception
                    });
                    // Agility check that sneaks past. Success is advance alone, and preserveEvent
                    // sets only that first slot. Neutral and fail both fight at a flat
                    // enemyStrength of 1.1, and fail adds an ambush from GetRandomNumber(1.3,
                    // 1.6). The second fail variant reads luckyHero.name, which was assigned just
                    // above.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Attempt to sneak around them and hope that they will not notice your party while they are distracted by their quarrel and their... meal",
                            "Stealthily stick to the walls and shadows to get around this quabbling gaggle and avoid the fight" },
                        successResultDesc = new List<string> { "You manage to stay quiet despite the stench of rotting meat and sneak around the enemies and continue on your way",
                            "You avoided dectection despite getting sprayed with various monster fluids during that very messy disagreement.  Keep on moving."},
                        neutralResultDesc = new List<string> { "The enemies noticed you right away... probably because you only sorta smell like poop instead of totally like poop.  Time to make them pay (and maybe a shower).",
                            "Your attempt at stealth failed, but luckily the enemies took a few seconds to decide what to do, giving you time to preapre for combat"},
                        failResultDesc = new List<string> { "You snuck right into a perfect area for an ambush and now you have to fight at a disadvantage while still smelling that corpse.  Gross.",
                            luckyHero.name + " gagged as they got closer to the corpse and the enemies immediately pounced, ambushing the party.  Good job!"},
                        posConsequence = new List<Consequences>() { Consequences.advance },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        preserveEvent = new List<bool>() { true, false, false },
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.3, 1.6),
                        enemyStrength = new List<double> { 1.1, 1.1, 1.1 },
                        successChance = 0.4f,
                        failChance = 0.5f,
                        statCheck = Stats.agility
                    });
                    // Strength check with choosingHero as the affected hero. Success lists enemies
                    // and statusEnemies with confused from GetRandomNumber(11, 17). Fail lists
                    // enemies and ambushed with an ambushTime from GetRandomNumber(1.2, 1.4).
                    // enemyStrength is a flat 1.1, and success and fail chances are both 0.5.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero>
                        { choosingHero},
                        choiceDesc = new List<string> { "Barrel on in there and bonk the closest enemy on its nugget in hopes of causing confusion and disarray, then attack",
                            "With an intimidating shout, run in there and punch the closest enemy right in the face and use that distraction to attack" },
                        successResultDesc = new List<string> { "The dumb enemies started bonking each other on the head and are now all confused and ready to be annihilated",
                            "That enemy got turned around and thought one of their own dudes did that and punched it, then all the enemies started punching each other and now they're all confused!  Killing time!"},
                        neutralResultDesc = new List<string> { "That strike did basically nothing, but the enemies were slightly startled enough to give everyone time to prepare for combat",
                        "That thing's head is not a vulnerability, thus that was a waste of time.  Time for a brawl."},
                        failResultDesc = new List<string> { "Turns out that enemy has a skull as hard as rock and was entirely unbothered, but now these enemies intend to bother you... a lot",
                            "Turns out these enemies are part of the Clan of the Bonk Head and you just fired them up and they instantly and ferociously attack, ambushing the party"},
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.statusEnemies },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        enemyStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.confused,(float)CustomFunctions.GetRandomNumber(11,17))},
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.2, 1.4),
                        enemyStrength = new List<double> { 1.1, 1.1, 1.1 },
                        successChance = 0.5f,
                        failChance = 0.5f,
                        statCheck = Stats.strength
                    });
                    break;
                }
            // Three candidates testing spirit, mulletude and toughness. When two of them were used
            // before, the filter leaves exactly one. For example, previous spirit and mulletude
            // choices always return the toughness option, whatever order Shuffle produces.
            case DungeonEventType.equipmentVendor:
                {
                    // Drawn once per call from GetRandomNumber(0.1, 0.4) and shared by the
                    // haggling option. The same value feeds both the success text and that
                    // option's auxValue, so the number shown and the number applied always match.
                    double discount = CustomFunctions.GetRandomNumber(0.1, 0.4);
                    // Spirit check that buys at the asking price. auxValue 0.9 sits with
                    // payCheaperToll and getItem on success, and the success text speaks of 10%
                    // off. Neutral lists payToll. Fail lists payToll, voidItem and enemies at a
                    // third enemyStrength slot of 1.2. successChance is 0.7.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "What a great deal, go for it!  I'm sure it won't end up collecting dust on a shelf somewhere.",
                        "Wow, neat, actual garbage.  But it!  Buy it now!" },
                        successResultDesc = new List<string> { "Because you were so forthcoming with the cash money resources, the dude gave you 10% off.  Schwing!",
                        "The guy says he likes you, and because he likes you, he is giving you 10% off the purchase.  What a nice guy.  Hope he doesn't get eaten!" },
                        neutralResultDesc = new List<string> { "You paid up and got your thing as advertised with no shenanigans.  How unexpected!",
                        "You paid the agreed upon price and for the agreed upon thing.  How's that for super weird in this place and time." },
                        failResultDesc = new List<string> { "You pay up and the merchant turns to get your item... then looks back and smirks at you.  He runs away and before you can give chase, enemies suddenly attack.  Great, there is no way you are going to catch that guy.",
                        "You pay and the merchant eats the resources and then turns into a bunch of monsters!  What is the deal?!?!" },
                        posConsequence = new List<Consequences>() { Consequences.payCheaperToll, Consequences.getItem },
                        neutralConsequence = new List<Consequences>() { Consequences.payToll },
                        negConsequence = new List<Consequences>() { Consequences.payToll, Consequences.voidItem, Consequences.enemies },
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        successChance = 0.7f,
                        failChance = 0.3f,
                        auxValue = 0.9,
                        statCheck = Stats.spirit
                    });
                    // Mulletude check that haggles. auxValue is 1.0 minus discount: a discount of
                    // 0.25 gives 0.75, and the success text shows
                    // DisplayConversions.Percentage(0.25, 0). Neutral lists payToll and getItem.
                    // Fail lists miniboss, voidItem and voidCost at enemyStrength 1.2.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Try to haggle with this dude and get that item for cheaper, but if not, buy it anyway",
                        "That price seems a tad high, try to get him to lower it a bit" },
                        successResultDesc = new List<string> { "Your negotiation skills are up to snuff and you talk him down " + DisplayConversions.Percentage(discount, 0) + ".  Good job.",
                        "In order to get you to shut up and buy the thing, the dude lowered the price " + DisplayConversions.Percentage(discount, 0) + ".  Being annying works!." },
                        neutralResultDesc = new List<string> { "The trader wouldn't budge, so you buy it for the original price.  It was worth a shot.",
                        "The trader says the price is firm, just like... uh, nevermind.  You buy it for full price and move along." },
                        failResultDesc = new List<string> { "The trader is offended you would try such a thing when he is already offering such a good deal.  He storms off in a huff and is eaten by a miniboss nearby which you now get to fight.  Awesome.",
                        "The trader is annoying by your pestering.  He calls his bodyguard to intimidate you, but instead it eats him, the equipment, and now is coming for you!" },
                        posConsequence = new List<Consequences>() { Consequences.payCheaperToll, Consequences.getItem },
                        neutralConsequence = new List<Consequences>() { Consequences.payToll, Consequences.getItem },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.voidItem, Consequences.voidCost },
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        failChance = 0.4f,
                        successChance = 0.55f,
                        auxValue = 1.0 - discount,
                        statCheck = Stats.mulletude
                    });
                    // Toughness check that walks out. Success lists voidCost and getItem, and
                    // preserveEvent sets only that first slot. Neutral voids the item and cost and
                    // retreats. Fail voids both and spawns enemies at enemyStrength 1.1, followed
                    // by the after-combat message about the vendor.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "This guy seems susper sus, tell him you're going to get your wallet and then get the heck out of there before he knocks you out and tries to harvest your liver",
                        "This makes no sense, why is this dude here?  There are no customers down here.  How does he stay in business?  Best to get out of here." },
                        successResultDesc = new List<string> { "The dude senses your reluctance and tells you that you can just have the thing and bolts out the door.  That was... odd.",
                        "The merchant sees you about to leave and declares he is giving up and closing shop.  He takes everything but the equipment and leaves.  Hey, free stuff." },
                        neutralResultDesc = new List<string> { "You go to \"get your wallet\" and run away.  He was surprised at this manuever and so you got away without incident.  Lucky!",
                        "You tell him you heard your mom calling your name, and considering you're in a basement, that tracks, so he does nothing as you dart back out the door" },
                        failResultDesc = new List<string> { "The salesman sees right through your ploy and doesn't take rejection nicely.  He calls his enforcers out to encourage you pay up... or die",
                        "The salesman had no intention of doing anything other than distracting you while his goons come out to beat you up and rob you.  Time to teach a lesson." },
                        posConsequence = new List<Consequences>() { Consequences.voidCost, Consequences.getItem },
                        neutralConsequence = new List<Consequences>() { Consequences.voidItem, Consequences.voidCost, Consequences.retreat },
                        negConsequence = new List<Consequences>() { Consequences.voidItem, Consequences.voidCost, Consequences.enemies },
                        preserveEvent = new List<bool>() { true, false, false },
                        enemyStrength = new List<double> { 1, 1, 1.1 },
                        successChance = 0.5f,
                        failChance = 0.5f,
                        afterCombatMessage = true,
                        afterCombatMessageContent = "After defeating those goons the vendor is nowhere to be seen.  Too bad, you'd love to rearrange his face.",
                        statCheck = Stats.toughness
                    });
                    break;
                }
            // Three candidates testing strength, toughness and luck. Every outcome of the first
            // two options includes boss, and the luck option can avoid the fight only on success.
            // With two of these stats used before, the remaining one is returned.
            case DungeonEventType.finalBoss:
                {
                    // Strength check affecting the whole party. Success lists boss and boost with
                    // an auxValue from GetRandomNumber(20, 30). Fail lists boss and statusHeroes
                    // with dazed from GetRandomNumber(10, 20). enemyStrength runs 1, 1.02, 1.1.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "This monstrosity is just bonkers, time to spaz out and wail on this thing and hope for the best!",
                        "This beefy beast is beefy!  Best course of action is to smash hard and smash long!" },
                        successResultDesc = new List<string> { "The thing was taken aback a bit by your intensity and that reaction has given your whole party a boost!",
                        "Morale is a real thing, and wding into battle with confidence and mojo has given the party a boost!" },
                        neutralResultDesc = new List<string> { "The bonkers beefy boss is nonplussed by your aggression.  But you are nonplussed by its nonplussedness, so let's fight!",
                        "With a sigh, the boss calls over its minions and seems resigned to the fight - not at all intimidated" },
                        failResultDesc = new List<string> { "The monster lashed out and tripped your whole party, dazing everyone.  Whoops!",
                        "The monster roared as you approach and the sound, but probably more the smell, dazed the whole party ahead of the fight!"},
                        posConsequence = new List<Consequences>() { Consequences.boss, Consequences.boost },
                        neutralConsequence = new List<Consequences>() { Consequences.boss },
                        negConsequence = new List<Consequences>() { Consequences.boss, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed,(float) CustomFunctions.GetRandomNumber(10,20))},
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.5f,
                        failChance = 0.4f,
                        auxValue = CustomFunctions.GetRandomNumber(20,30),
                        statCheck = Stats.strength
                    });
                    // Toughness check affecting the whole party. Success lists boss and boost but
                    // assigns no auxValue. Fail applies a fear status from GetRandomNumber(15,
                    // 25). successChance is 0.6 and failChance is 0.5.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Gird your loins for a fight and get in there, this is going to be hairy!",
                        "This dude looks mean and tough - better gird those loins!" },
                        successResultDesc = new List<string> { "You girded those loins like a boss.  Those gigantic great gatsby girded loins now give the party a nice boost for this battle!",
                        "Good girding those loins!  Because you have girdiest of loins, the party gets a slight boost for the battle!" },
                        neutralResultDesc = new List<string> { "Because your loins were sufficiently girded, you entered combat with this monstrosity with a clear head.  Go smash some face!",
                        "You did an adequate job girding those loins, so no one seems to have an unfair advantage in this fight" },
                        failResultDesc = new List<string> { "You did not gird your loins enough as you peed yourself a little when you got close to this thing and saw how terrifying it was.  Good luck not dying!",
                        "Your not girded enough loins saw this monstrosity and shriveled right up to nothing.  Everyone is super afraid, but you have no choice but to fight!"},
                        posConsequence = new List<Consequences>() { Consequences.boss, Consequences.boost },
                        neutralConsequence = new List<Consequences>() { Consequences.boss },
                        negConsequence = new List<Consequences>() { Consequences.boss, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.fear,(float)CustomFunctions.GetRandomNumber(15,25))},
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.6f,
                        failChance = 0.5f,
                        statCheck = Stats.toughness
                    });
                    // Luck check that flees. Success lists retreat and preserveEvent sets that
                    // first slot, the only boss outcome here that keeps the event. Neutral is boss
                    // alone. Fail lists boss and ambushed with an ambushTime from
                    // GetRandomNumber(1.4, 1.6). successChance is 0.7.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Flee this powerful creature like a coward and live to fight another day",
                        "Nope, nuh uh, no way.  Get out of dodge, stat!" },
                        successResultDesc = new List<string> { "You were able to back out of there without being chased... probably because that thing is too large to fit through the door.  Lucky.",
                        "The beast is too huge to bother moving and it knows you either are not a threat or you'll be back later - no need to chase" },
                        neutralResultDesc = new List<string> { "The boss advanced quickly, leaving you no choice but to fight.  At least you didn't trip on your own shoelaces while backing out of there.",
                        "The door to the room shut before you could leave and would take to long to pry open, so now you have to fight.  Great." },
                        failResultDesc = new List<string> { "You tried to flee but tripped on your own feet in your terror.  This gave the boss a chance to pounce.  Prepare to maybe die!",
                        "You didn't notice, but little critters tied your showlaces together, so the whole party tripped when trying to leave.  The boss ambushes the party!"},
                        posConsequence = new List<Consequences>() { Consequences.retreat },
                        neutralConsequence = new List<Consequences>() { Consequences.boss },
                        negConsequence = new List<Consequences>() { Consequences.boss, Consequences.ambushed },
                        preserveEvent = new List<bool>() { true, false, false },
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.7f,
                        failChance = 0.5f,
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.4, 1.6),
                        statCheck = Stats.luck
                    });
                    break;
                }
            // Four candidates testing agility, aptitude, perception and strength. Success lists
            // are none in three options and retreat in the perception option. Neutral lists are
            // enemies throughout.
            case DungeonEventType.investigateNoise:
                {
                    // Agility check without affectedHeroes. Success is none, neutral spawns
                    // enemies, and fail spawns a miniboss. enemyStrength runs 1, 1.05, 1.1, with a
                    // middle slot of 1.05 rather than the 1.02 used in other cases.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Run over there and try to scare whatever might be making the noises.  Probably just some rats anyway.",
                        "Sneak over there and jump out from cover with a nice \"boo!\" to starle whatever it is and then attack!" },
                        successResultDesc = new List<string> { "In an incredible stroke of luck, the noises were being made by... absolutely nothing.  There is nothing down this way.  Time to carry on.",
                        "Apparently, the noises were being made by a fart elemental doing unspeakable things, and when you startled it, it just evaporated leaving only its stench!" },
                        neutralResultDesc = new List<string> { "The noises were indeed being made by a group of enemies waiting to ambush you.  They weren't startled, and you weren't ambushed.  Don't talk about the club that is about to happen.",
                        "It was a gaggle of enemies being dorks.  After a short staring contest, everyone gets ready to fight." },
                        failResultDesc = new List<string> { "Bad news - the noise was being made by a big strong thing that just happens to be itching for a fight",
                        "Oh look, the noise was from a giant monster that was minding its business, but after that jump scare wants to murder your face" },
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.miniboss },
                        enemyStrength = new List<double> { 1, 1.05, 1.1 },
                        successChance = 0.6f,
                        failChance = 0.5f,
                        statCheck = Stats.agility
                    });
                    // Aptitude check affecting the whole party. Success is none and neutral spawns
                    // enemies. Fail applies poison from GetRandomNumber(15, 30) through
                    // statusHeroes. successChance is 0.4 and failChance is 0.5.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Carefully creep forward to check it out, being ready for anything",
                        "Round the corner as quietly as you can so as to not alert whatever it is to your presence" },
                        successResultDesc = new List<string> { "Someone had made a poo scupture and apparently it just collapsed.  The noise you heard was the sticks, stones, and debris mixed in the poo scraping against the wall as it fell over.",
                        "There is nothing there except for the disappointment of bad decisions and the stench from an eternal bog" },
                        neutralResultDesc = new List<string> { "Those noises were being made by enemies, but luckily for you they are just run of the mill guys and not super monsters or anything",
                        "Hey look, just some random monsters, no biggie, let's do this fight thing we keep on doing over and over shall we?" },
                        failResultDesc = new List<string> { "The noises were being made by small poisonous gas rats who fart in your general direction and then scurry away",
                        "Oh look, rats that fart poisonous fumes in your general direction.  That was pleasant."},
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.poison,(float)CustomFunctions.GetRandomNumber(15,30))},
                        successChance = 0.4f,
                        failChance = 0.5f,
                        statCheck = Stats.aptitude
                    });
                    // Perception check that goes around. Success lists retreat, and preserveEvent
                    // sets that first slot. Neutral spawns enemies. Fail spawns a miniboss with
                    // ambushed and an ambushTime from GetRandomNumber(1.3, 1.5). Both chances are
                    // 0.5.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Nope.  No way.  Whatever is over there is going to eat our faces.  Let's go a different way.",
                        "Sounds like trouble.  Super not interested.  Let's go around." },
                        successResultDesc = new List<string> { "You head the other direction without event.  Maybe it was nothing back there after all...",
                        "As you heard the other direction the noises stop.  Was it nothing, or did whatever that was hear you leaving?" },
                        neutralResultDesc = new List<string> { "Before you could head the other way, enemies appeared and forced a confrontation - no time to deescalate!",
                        "Just as you were about to turn around, enemies come out to play!  Time to let them know that playtime is over." },
                        failResultDesc = new List<string> { "A gross monster was using that noise as a distraction while hunting for prey and you were... distracted and now maybe lunch",
                        "A huge beast was hiding in a dark nook waiting for heroes to be distracted by the noise... like your heroes are right this second" },
                        posConsequence = new List<Consequences>() { Consequences.retreat },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.ambushed },
                        preserveEvent = new List<bool>() { true, false, false },
                        successChance = 0.5f,
                        failChance = 0.5f,
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.3, 1.5),
                        statCheck = Stats.perception
                    });
                    // Strength check with choosingHero as the affected hero, named in both fail
                    // variants. Fail lists enemies, ambushed and statusHeroes together, with blind
                    // from GetRandomNumber(15, 30) and an ambushTime from GetRandomNumber(1.2,
                    // 1.4). enemyStrength runs 1, 1.02, 1.1.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "Jump around the corner with a threatening roar and flexed muscles to scare away or intimidate whatever is making that noise",
                        "Jump around the corner with tough talk about how many reps you did on the bench press (3 @45 lbs you beast) to attampt to intimidate whatever is there" },
                        successResultDesc = new List<string> { "A few weenie enemies were having a scuffle there and you made them wet themselves and run away.  Lol.",
                        "It was just some baby fart elementals fighting over a turd.  They ran away laughing at you and saying that you stink.  Rude.  Wait, was that a compliment?" },
                        neutralResultDesc = new List<string> { "It was just a group of enemies doing group of enemy things.  Now you get to fight that group of enemies.  Fun.",
                        "In an amazing twist that absolutely no one saw coming, there are random enemies there and now a random fight will ensue.  How random." },
                        failResultDesc = new List<string> { "You interrupted a couple of gross monsters getting busy.  The sight was so traumatizing " + choosingHero.name + " has gone temporarily blind and now you have to fight some angry enemies.",
                        choosingHero.name + " saw something so traumatizing it blinded them temporarity.  They'll never speak of it, but in the meantime, you have to fight some dudes." },
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed, Consequences.statusHeroes },
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.blind,(float)CustomFunctions.GetRandomNumber(15,30))},
                        successChance = 0.45f,
                        failChance = 0.5f,
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.2, 1.4),
                        statCheck = Stats.strength
                    });
                    break;
                }
            // Five candidates testing four distinct stats: agility twice, plus strength,
            // perception and toughness. Each outcome except the toughness option's success
            // includes miniboss.
            case DungeonEventType.miniBoss:
                {
                    // Agility check that charges in. Success lists miniboss and surprise with a
                    // surpriseTime from GetRandomNumber(1.25, 1.5). Fail lists damage, miniboss
                    // and ambushed, drawing a damageValue from GetRandomNumber(0.6, 0.9) and an
                    // ambushTime from GetRandomNumber(1.35, 1.75). The third enemyStrength slot is
                    // 1.2.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Charge in like crazy people hoping to startle the thing and get an advantage",
                        "Run into the room quickly, zigging and zagging, hoping to confuse the beast and get an advnatage" },
                        successResultDesc = new List<string> { "Your gamble paid off - the enemy was taken aback by your insanity and you got the jump on it!",
                        "Your crazy motion has celarly caused the monster to lose focus, time to pounce" },
                        neutralResultDesc = new List<string> { "The monster cares nothing for your pranks and is ready to fight you",
                        "The monster eyes the whole party carefully, ready for anything.  Oh well, let's do this." },
                        failResultDesc = new List<string> { "It appears the enemy was waiting for exactly this tactic and ended up ambushing you instead!",
                        "The enemy is extremely nonplussed and interrupts your shenaniganery with an attack!"},
                        posConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.surprise },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss },
                        negConsequence = new List<Consequences>() { Consequences.damage, Consequences.miniboss, Consequences.ambushed },
                        successChance = 0.4f,
                        failChance = 0.4f,
                        enemyStrength = new List<double> { 1, 1.02, 1.2 },
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.35, 1.75),
                        surpriseTime = (float)CustomFunctions.GetRandomNumber(1.25, 1.5),
                        damageValue = CustomFunctions.GetRandomNumber(0.6, 0.9),
                        statCheck = Stats.agility
                    });
                    // Strength check with one offer variant and two result variants per outcome.
                    // Success applies fear to enemies from GetRandomNumber(15, 30). Fail lists
                    // buffEnemies with a damageRegular Buff of 1.25 and xMultiplier. No
                    // enemyStrength is given.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Flex your swole muscles at the enemy in hopes to intimidate it" },
                        successResultDesc = new List<string> { "Your gigundous muscles has made the enemy super afraid!  Time to strike!",
                        "The enemy gapes at you - you're not sure if it is fear or attraction, but you take advantage of it!" },
                        neutralResultDesc = new List<string> { "The enemy shrugs with a look that seems to say, \"Are we going to fight now?\" I guess you better oblige.",
                        "The enemy yawns, bored with your display.  Rude.  Let's go wake this thing up with our fists!" },
                        failResultDesc = new List<string> { "Your silly gambit has enraged the enemy and now it is super motivated to smash your face!",
                        "The enemy, and the rest of the world, was unimpressed with that silly display.  Turds out, this dude is jacked!"},
                        posConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusEnemies },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.buffEnemies },
                        enemyStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.fear,(float)CustomFunctions.GetRandomNumber(15,30))},
                        enemyBuffs = new List<Buff> { new Buff(GlobalModTypes.damageRegular, 1.25, 0, 1, EffectSource.Event, UpgradeDisplayType.xMultiplier) },
                        successChance = 0.4f,
                        failChance = 0.3f,
                        statCheck = Stats.strength
                    });
                    // Second agility option, so it is filtered out together with the charge.
                    // choosingHero is affected and named in both fail variants. Success confuses
                    // enemies for a value from GetRandomNumber(15, 30). Fail lists damage from
                    // GetRandomNumber(1.2, 1.4) and ambushed from GetRandomNumber(1.4, 1.6). Both
                    // chances are 0.3.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "Jump up, jump up, and get down, jump jump jump jump in hopes of distracting and/or confusing the enemy while you get close to strike",
                        "Try to distract this turd blossom with a dance while the others sneak up for a surprise attack" },
                        successResultDesc = new List<string> { "Your jumping around did indeed flummox the brute - time to take advantage!",
                        "I'm not sure if the beast was intrigued or horrified by your moves, but either way, surprise attack!" },
                        neutralResultDesc = new List<string> { "The miniboss appreciates your moves, but still wants to smush you flat.  Fight time it is, I guess.",
                        "The miniboss rejected your dance off and remains undistracted.  Too bad, that was kinda fun." },
                        failResultDesc = new List<string> { "While you were busy jumping around like an idiot, the enemy approached and knocked " + choosingHero.name + " on their butt.  Whoops!",
                        "The miniboss obviously foresaw this, as " + choosingHero.name + " slipped on a strategically placed bernerner peel on the floor adn cocked their head on the ground"},
                        posConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusEnemies },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.damage, Consequences.ambushed },
                        enemyStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.confused,(float)CustomFunctions.GetRandomNumber(15,30))},
                        damageValue = CustomFunctions.GetRandomNumber(1.2, 1.4),
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.4, 1.6),
                        successChance = 0.3f,
                        failChance = 0.3f,
                        statCheck = Stats.agility
                    });
                    // Perception check affecting the whole party. Success lists boost and miniboss
                    // without an auxValue. Fail applies two hero effects, dazed from
                    // GetRandomNumber(15, 25) and slow from GetRandomNumber(7, 15). successChance
                    // is 0.2.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Approach the enemy carefully, wary of traps, hidden enemies, and sudden attacks" },
                        successResultDesc = new List<string> { "You noticed and avoided a trap and that make the monster sad.  You now have a slight advantage in the fight.",
                        "Your careful approach allowed you to avoid the concealed pit in front you.  The enemy wasn't expecting to have to fight, so you have the advantage!" },
                        neutralResultDesc = new List<string> { "A careful approach offers less risk and less reward.  Both you and the enemy come into the battle without an apparent advantage.",
                        "The party and the enemy eyeball each other cautiously.  You both slowly approach each other... now it is time to tango!" },
                        failResultDesc = new List<string> { "Your careful approach gave the enemy a chance to spring a trap on you which tangled you up a bit, giving it an advantage.",
                        "Your careful approach is exactly what the douche needed to spring its trap and drop rocks on your heads.  Now you're all dazed!"},
                        posConsequence = new List<Consequences>() { Consequences.boost, Consequences.miniboss },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed,(float)CustomFunctions.GetRandomNumber(15,25)),
                        new StatusEffect(StatusEffects.slow,(float)CustomFunctions.GetRandomNumber(7,15))},
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.2f,
                        failChance = 0.3f,
                        statCheck = Stats.perception
                    });
                    // Toughness check that backs away. Success lists retreat, and preserveEvent
                    // sets only that first slot. Fail lists miniboss and statusHeroes with slow
                    // from GetRandomNumber(10, 20), and its description list has a single variant.
                    // successChance is 0.65.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "That thing is bit stronger than you'd like to try to tackle right now, try to slip back out of the room and hope it doesn't follow.",
                        "Perhaps fighting this thing can be left for later... or perhaps never.  Slowly back out of the room so you can continue onward." },
                        successResultDesc = new List<string> { "It tried to stop you but you slipped out of its reach and it doesn't seem to want to leave its room so you are safe out here for the moment",
                        "It doesn't seem like it particularly cares about fighting you so it let you go.  Cool." },
                        neutralResultDesc = new List<string> { "The giant turd advanced quickly so you're forced to fight, but since you were backing away, you saw it coming so you're ready to fight",
                        "The doofus shouts and runs at the party, eager to fight.  I guess there is no getting away.  Time to fight like you mean it." },
                        failResultDesc = new List<string> { "The enemy had rigged a trap above your head, dropping sludge on the party, slowing everyone.  Here it comes to finish off your dumb selves."},
                        posConsequence = new List<Consequences>() { Consequences.retreat },
                        neutralConsequence = new List<Consequences>() { Consequences.miniboss },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.slow,(float)CustomFunctions.GetRandomNumber(10,20))},
                        preserveEvent = new List<bool>() { true, false, false },
                        successChance = 0.65f,
                        failChance = 0.2f,
                        statCheck = Stats.toughness
                    });
                    break;
                }
            // Four candidates testing strength, spirit, intelligence and mulletude. Neutral lists
            // are none throughout, and the fail sides hold the only enemies.
            case DungeonEventType.mysteryDude:
                {
                    // Strength check affecting the whole party. Success lists smallTreasure
                    // without an auxValue. Fail lists miniboss and statusHeroes with dazed from
                    // GetRandomNumber(15, 25). enemyStrength is a flat 1.3 in every slot.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "The only good squid man thing is a dead squid man thing.  ATTACK!",
                        "You trust this squid man thing about as far as you could throw this squid man thing.  Attack the squid man thing!" },
                        successResultDesc = new List<string> { "Your aggression seems to have scared the squid man thing and it just disappeared, leaving a little bit of resources to distract you from chasing it, I guess",
                            "Squid man thing went poof and disappeared.  But also left behind a few resources.  Maybe as a distraction to keep from giving chase."},
                        neutralResultDesc = new List<string> { "Squid man thing does what squid man things do and vanished, leaving behind nothing except a whiff of salt water brine and broken hearts",
                        "Squid man thing become no longer there or anywhere thing.  Too bad, mighting a squid man thing seemed like it would be a good time.  Anyone in the mood for seafood?" },
                        failResultDesc = new List<string> { "The squid man thing shrieked inside of your head and summoned a huge enemy to defend it!",
                        "The squid man thing let you know, not nicely via brain yelling, that it is an Illithid, and it has a friend that wants to play soccer with your head!"},
                        posConsequence = new List<Consequences>() { Consequences.smallTreasure },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed,(float)CustomFunctions.GetRandomNumber(15,25))},
                        successChance = 0.4f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1.3, 1.3, 1.3 },
                        statCheck = Stats.strength
                    });
                    // Spirit check affecting the whole party. Success lists boost with an auxValue
                    // from GetRandomNumber(30, 45). Fail spawns enemies at a third enemyStrength
                    // slot of 1.37. successChance is 0.6.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Don't make the first move and wait it out.  It might not be hostile and might even be friendly.",
                        "Stand still - maybe it can't see you if you don't move.  That isn't squids?  Well, hold still anyway and see what happens." },
                        successResultDesc = new List<string> { "The squid face dude seemed to appreciate your discretion and gives your heroes a random boost before disappearing",
                        "The squid face dude is used to getting attacked immediately.  In thanks for not doing that, squid face dude gives the party a little boost before bouncing.." },
                        neutralResultDesc = new List<string> { "After an extended staredown, squid face dude says \"Later, nerds!\" directly into your brain and disappears.  Jerk.",
                        "Squid face dude apparently has no time to keep staring at non-squid faced dudes and departs into the ether like a boss" },
                        failResultDesc = new List<string> { "The squid face dude appears to laugh, waves a tentacle, and disappears as a crowd of really strong enemies appear",
                        "Squid face dude emits a bubbling shriek and departs, repalcing itself with a hoard of foes!"},
                        posConsequence = new List<Consequences>() { Consequences.boost },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies },
                        successChance = 0.6f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1, 1, 1.37 },
                        auxValue = CustomFunctions.GetRandomNumber(30,45),
                        statCheck = Stats.spirit
                    });
                    // Intelligence check with choosingHero affected and named in both fail
                    // variants. Success is boost with no auxValue. Fail lists enemies and
                    // statusHeroes with confused from GetRandomNumber(10, 20), at a third
                    // enemyStrength slot of 1.37.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "You've heard that squid guys communicate via the mind, so you concentrate real hard and say you mean no harm and would like some help",
                        "You think this is an idiotothid, or whatever, and then do mind reading stuff, so think hard that you want to be friends and not of giant marshmallow men" },
                        successResultDesc = new List<string> { "The Illithid appreciates your efforts as it is also fighting the Stupidologists and it uses its mind power to boost your heroes",
                        "The Illithid look sat you like you might look at a child just learning to speak.  But it does give you a little boost before teleporting elsewhere."},
                        neutralResultDesc = new List<string> { "The Illithid squeals in what must be a laugh and departs.  I'm not sure how you should think about that.",
                        "The Illithid speaks to you... but it sounds like underwater farts.  Since you don't speak underwater fartese, you do nothing and the Illithid departs, shaking its head." },
                        failResultDesc = new List<string> { "It appears the Illithid is under the employ of the Stupidologists and has called in some muscle to try to end you... while also seriously confusing " + choosingHero.name,
                        "The Illithid, unfortunately, is a bad illithid, and it calls forth some strong enemies to get you while sending a confusing pulse into " + choosingHero.name + "'s head"},
                        posConsequence = new List<Consequences>() { Consequences.boost },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.confused,(float)CustomFunctions.GetRandomNumber(10,20))},
                        successChance = 0.6f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1, 1, 1.37 },
                        statCheck = Stats.intelligence
                    });
                    // Mulletude check affecting the whole party. Success lists revealMap with
                    // auxValue 3. Fail applies confused from GetRandomNumber(20, 35) through
                    // statusHeroes. successChance is 0.6 and failChance is 0.5.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Realizing that squid dude is just another dude trying to find his (its?) way in the world, you try to schmooze up to it, and make friends or whatever",
                        "Try to make friends with it by doing your best gurgle noise impressions and fish face lips stuff" },
                        successResultDesc = new List<string> { "Squid dude did you a solid by injecting the knowledge of the surrounding rooms right into your brain.  It itches!",
                        "Squid dude does an imitation of people speaking that sounds like the dumbest thing ever and then you suddenly have knowledge of the area beamed right into your brains.  Neato!" },
                        neutralResultDesc = new List<string> { "Squid face dude has no patience for your shenanigans and teleports away to get on with its squid face dude list.  Bye squid face dude!",
                        "Squid face dude seems to have no patience for your tomfoolery, but also seems like it is in rush to be somewhere, so I guess you got lucky... this time" },
                        failResultDesc= new List<string> { "Squid dude is not your friend and just totally jacked up your mind!  I don't even know what the what even is anymore!",
                        "Squid dude seems offended and scrambled your brains in repsonse before bouncing.  Good thing your brain is already mush, getting over that shouldn't take long."},
                        posConsequence = new List<Consequences>() { Consequences.revealMap },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.confused,(float)CustomFunctions.GetRandomNumber(20,35))},
                        successChance = 0.6f,
                        failChance = 0.5f,
                        auxValue = 3,
                        statCheck = Stats.mulletude
                    });
                    break;
                }
            // Nine candidates testing eight distinct stats, with agility appearing twice.
            // Excluding agility and strength still leaves six candidates. Most use enemyStrength
            // 1, 1.02, 1.1 and include enemies in every outcome except the running-away success.
            case DungeonEventType.normalEnemies:
                {
                    // Agility check that rushes in. Success lists enemies and surprise with a
                    // surpriseTime from GetRandomNumber(1.25, 1.5). Fail lists enemies and
                    // ambushed with an ambushTime from GetRandomNumber(1.5, 2d). The 2d literal
                    // keeps both bounds double. Chances are 0.1 and 0.2.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Time to chop up these nerds.  Rush in there and get hacking.", "Speed kills.  In this case, hopefully them.  Rush them and go for a quick kill." },
                        successResultDesc = new List<string> { "Your aggression took the enemies by surprise!  You have the jump, take advantage of it!", "The nemies were expecting a more measured approach and so you took them unawares!" },
                        neutralResultDesc = new List<string> { "The enemies are ready for a fight - let's get this party started!", "Nice try, but the enemies are ready for you.  Let's dance." },
                        failResultDesc = new List<string> { "The enemies were expecting this behavior and were able to ambush you instead!", "The enemies you saw were just decoys!  The real enemies are ambushing you from behind!" },
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.surprise },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.1f,
                        failChance = 0.2f,
                        surpriseTime = (float)CustomFunctions.GetRandomNumber(1.25, 1.5),
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.5, 2d),
                        statCheck = Stats.agility
                    });
                    // Strength check with the same outcome layout as the rush. surpriseTime comes
                    // from GetRandomNumber(1.3, 1.6) and ambushTime from GetRandomNumber(1.5, 2d).
                    // Chances are 0.08 and 0.18, the lowest pair in the case.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Let's introduce their faces to our weapons, pronto", "Time to make them regret their choices for the rest of their lives, all 2 seconds of them" },
                        successResultDesc = new List<string> { "The enemies are rather surprised by your gusto!", "The enemies were not ready for your level of verve and are slow to engage" },
                        neutralResultDesc = new List<string> { "The enemies are ready for you, though they seem fairly unenthusiastic about it", "The enemies have no regrets and want you to meet their weapons as well!" },
                        failResultDesc = new List<string> { "While you were blustering about how strong you are, the enemies got the drop on you!", "Hey, these dudes are quick!  Before you were ready they are already upon you, ready to attack!" },
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.surprise },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.08f,
                        failChance = 0.18f,
                        surpriseTime = (float)CustomFunctions.GetRandomNumber(1.3, 1.6),
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.5, 2d),
                        statCheck = Stats.strength
                    });
                    // Intelligence check whose text refers to choosingHero in several variants, so
                    // the hero is read while the case runs. affectedHeroes is not set.
                    // surpriseTime comes from GetRandomNumber(1.25, 1.65) and ambushTime from
                    // GetRandomNumber(1.45, 1.85). Chances are 0.11 and 0.21.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Use " + choosingHero.name + "'s brain to calculate how to best attack these douches based on their positions and relative velocities",
                        "Use " + choosingHero.name + "'s smarts to quickly analyze strengths and weaknesses to align the party optimally for combat" },
                        successResultDesc = new List<string> { choosingHero.name + " arranged the party perfectly to attack sooner than normal",
                        choosingHero.name + " used their brainpower to allow the party to surprise these enemies.  How weird." },
                        neutralResultDesc = new List<string> { "Even the best calculations couldn't give you an advantage, but they don't have one either at least",
                        "Maybe " + choosingHero + " isn't smart enough, but their strategy didn't hurt you either.  Let's fight!" },
                        failResultDesc = new List<string> { "Trying to do math in your head in the heat of battle is dumb smartness.  Smart dumbness?  Whatever, you've been ambushed!",
                        "While everyone wanted to start fighting, " + choosingHero.name + " kept telling everyone to wait while they drew diagrams with poop on the floor.  Now you're ambushed."           },
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.surprise },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.11f,
                        failChance = 0.21f,
                        surpriseTime = (float)CustomFunctions.GetRandomNumber(1.25, 1.65),
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.45, 1.85),
                        statCheck = Stats.intelligence
                    });
                    // Perception check without hero-specific text. surpriseTime comes from
                    // GetRandomNumber(1.25, 1.55) and ambushTime from GetRandomNumber(1.5, 1.95).
                    // successChance is 0.13 and failChance is 0.23.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Quickly observe how the enemies are arranged and have your party match up optimally", "Study the approaching enemies for weaknesses and divise an attack strategy" },
                        successResultDesc = new List<string> { "You placed your heroes' strong sides on the enemies' weak sides and will be able to attack sooner!","Amazingly, the strategy was good!  You get to attack much sooner than these goons." },
                        neutralResultDesc = new List<string> { "All that moving around did basically nothing... other than getting you some extra steps - fitness!", "The enemies were amused by your dance routine, but now it is fighty mcfightface time" },
                        failResultDesc = new List<string> { "Your observations were bad and you should feel bad... all you did is slow down your heroes' first attacks", "Trying shuffle around your heroes' positions in this small area was a bad idea, you all tripped each other up!" },
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.surprise },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        successChance = 0.13f,
                        failChance = 0.23f,
                        surpriseTime = (float)CustomFunctions.GetRandomNumber(1.25, 1.55),
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.5, 1.95),
                        statCheck = Stats.perception
                    });
                    // Aptitude check whose affectedHeroes comes from its own RandomPartyHero call.
                    // luckyHero is never assigned in this case, and the text names choosingHero.
                    // It sets both status lists: confused on enemies from GetRandomNumber(15, 22)
                    // for success, and dazed on heroes from GetRandomNumber(30, 45) for fail.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { GM.adventureMgr.adventureParty.RandomPartyHero() },
                        choiceDesc = new List<string> { "Scour the area for something to use to give you an advantage in the upcoming fight" },
                        successResultDesc = new List<string> { choosingHero.name + " found a hardened turd nearby and chucked it at the lead enemy.  Direct hit - the enemies are thrown into a confused tizzy",
                        choosingHero.name + " found a femur and heaved it at the enemies.  In their attempt to avoid it, they all bonked heads and concussed themselves." },
                        neutralResultDesc = new List<string> { choosingHero.name + " didn't find anything useful nearby.  No cheating this time I guess.  Fair fight!",
                        choosingHero.name + " found a cool pebble and pocketed it, but that won't help in this fight." },
                        failResultDesc = new List<string> { choosingHero.name + " found a hardened turd and chucked it at the lead enemy.  Oooh, bad throw, it hit one of your own heroes instead!",
                        choosingHero.name + " found a brick and heaved it at the enemies.  But " + choosingHero.ToString() + " never played sports and clubbed a hero with that brick on accident!"               },
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.statusEnemies },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.statusHeroes },
                        enemyStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.confused,(float)CustomFunctions.GetRandomNumber(15,22))},
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed,(float)CustomFunctions.GetRandomNumber(30,45))},
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        failChance = 0.15f,
                        successChance = 0.25f,
                        statCheck = Stats.aptitude
                    });
                    // Spirit check affecting the whole party. Success lists enemies and boost with
                    // an auxValue from GetRandomNumber(10, 20). Fail lists an ambush whose time
                    // comes from GetRandomNumber(2, 3), the largest ambush range in the case.
                    // Chances are 0.09 and 0.19.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Prepare for the impending fight by meditating briefly", "Use the 2 seconds you have until the enemies reach you to close your eyes and find some zen" },
                        successResultDesc = new List<string> { "The meditation gave the whole party a small boost for the fight ahead",
                        "Somehow, some way, some zen has been found and the party is aglow with some renewed vigor" },
                        neutralResultDesc = new List<string> { "That extremely brief meditation session didn't really do squat, but at least you opened your eyes in time to not get preemptively clobbered!",
                        "Meditation is worthless hippie jibber jabber that did the jackest of all squats.  Time to fight." },
                        failResultDesc = new List<string> { "You know, meditating right when enemies are about to club you in the face is a really bad idea...",
                        "That 2 seconds you thought you had was really a half a second, so yeah, that was dumb" },
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.boost },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        successChance = 0.09f,
                        failChance = 0.19f,
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        ambushTime = (float)CustomFunctions.GetRandomNumber(2, 3),
                        auxValue = CustomFunctions.GetRandomNumber(10,20),
                        statCheck = Stats.spirit
                    });
                    // Second agility option, so it is filtered out together with the rush. Success
                    // is retreat, but no preserveEvent is set. Fail ambushes with a time from
                    // GetRandomNumber(1.05, 1.15), the narrowest range here. failChance is 0.3 and
                    // successChance is 0.22.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Bravely run away and hope that you're faster than them so you can live to fight another day",
                        "Fighting is overrated.  Turn around (bright eyes) and head the other way, quickly." },
                        successResultDesc = new List<string> { "Your trust in your speed has paid off, you left those fart huffers in the dust",
                        "Those enemies probably weren't that interested in you, as they barely even pursued" },
                        neutralResultDesc = new List<string> { "You didn't get away and are forced to fight, but at least you turned around and prepped for the fight in time" },
                        failResultDesc = new List<string> { "Unfortunately, they were faster and caught up and attacked you from behind",
                        "Those speedy buggers ran you down and are about to chop your face up!" },
                        posConsequence = new List<Consequences>() { Consequences.retreat },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        enemyStrength = new List<double> { 1, 1.02, 1.1 },
                        failChance = 0.3f,
                        successChance = 0.22f,
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.05, 1.15),
                        statCheck = Stats.agility
                    });
                    // Toughness check affecting the whole party. Success lists boost with an
                    // auxValue from GetRandomNumber(20, 30). Fail lists buffEnemies, backed by a
                    // damageAll Buff of 1.1 with xMultiplier. The first enemyStrength slot is
                    // 0.95, below 1.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Running away seems unlikely, so try arranging in a defensive formation to help weather this storm a bit",
                        "Adopt a defensive posture, highlighting how difficult it would be for this group of enemies to defeat you" },
                        successResultDesc = new List<string> { "The party got a boost from your tactics and the enemies look a tad weaker than the average fare round here.  Nice!",
                        "The enemies seem unsure about attacking the party and that has given the party a nice boost.  Time to smash." },
                        neutralResultDesc = new List<string> { "The enemies aren't in a hurry to smush you, so your tactic didn't yield any particular advantage",
                        "The enemies might be idiots, but they're not mega idiots, so this fight looks kinda fair" },
                        failResultDesc = new List<string> { "Your defensive stance enboldened this strong group of enemies, they approach ready to crush your skulls",
                        "The enemies took your tactics as cowering and they are super amped to smash you dead" },
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.boost },
                        neutralConsequence = new List<Consequences>() { Consequences.enemies },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.buffEnemies },
                        enemyBuffs = new List<Buff> { new Buff(GlobalModTypes.damageAll, 1.1, 0, 1, EffectSource.Event, UpgradeDisplayType.xMultiplier) },
                        enemyStrength = new List<double> { 0.95, 1.02, 1.1 },
                        successChance = 0.3f,
                        failChance = 0.2f,
                        auxValue = CustomFunctions.GetRandomNumber(20,30),
                        statCheck = Stats.toughness
                    });
                    // Mulletude check whose first offer variant names choosingHero. Success
                    // applies two enemy effects, slow from GetRandomNumber(10, 20) and dazed from
                    // GetRandomNumber(10, 17). Fail ambushes with a time from GetRandomNumber(1.2,
                    // 1.35). enemyStrength starts at 0.95.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Use every bit of suave charm " + choosingHero.name + "'s mulletude can muster to convince the enemies you're no threat.  Worst case maybe you can get the jump on them.",
                        "Act like you're a group of Stupidologist agents and start making demands until you can get close enough to clobber these fools" },
                        successResultDesc = new List<string> { "The enemies totally believed you wanted to get down and party, so when you whipped out your weapons they were taken a bit aback",
                        "The enemies bought your little act hook, line, and sinker.  They were not pleased and definitely startled to learn the truth." },
                        neutralResultDesc = new List<string> { "The enemies didn't buy it for a second, but you could tell, so now that we're all done pretending let's do that fighting thing",
                        "The enemies acted like they were anti-Stupidologist heroes so you both realized playacting was dumb and that you should fight already" },
                        failResultDesc = new List<string> { "The enemies weren't buying it for a second, but they let you blather on a while until they were ready to pounce",
                        "The enemies know it was just an act, but hid it well and waiting until you were close before springing into action."},
                        posConsequence = new List<Consequences>() { Consequences.enemies, Consequences.statusEnemies},
                        neutralConsequence = new List<Consequences>() { Consequences.enemies},
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        enemyStrength = new List<double> { 0.95, 1.02, 1.1 },
                        enemyStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.slow,(float)CustomFunctions.GetRandomNumber(10,20)),
                        new StatusEffect(StatusEffects.dazed,(float)CustomFunctions.GetRandomNumber(10,17))},
                        failChance = 0.4f,
                        successChance = 0.35f,
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.2, 1.35),
                        statCheck = Stats.mulletude
                    });
                    break;
                }
            // Five candidates, each with a different stat: strength, intelligence, perception,
            // toughness and aptitude. Four of them succeed with revealMap, using auxValue 2,
            // except the perception option, which uses 1.
            case DungeonEventType.orb:
                {
                    // Strength check affecting the whole party. Its neutral list holds three
                    // variants while the others hold two. Fail applies two separate randomNegative
                    // effects, each with its own draw from GetRandomNumber(20, 40). Success lists
                    // boost with an auxValue from the same bounds.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Who cares what the orb does?  As with all things, smash.  When in doubt, smash.  Something good is sure to happen", "This orb is probably like an egg - filled with yummy goodness and good for you.  Let's crack it open!" },
                        successResultDesc = new List<string> { "As the orb cracked open, a swirling mist enveloped the party and provided a nice little boost.  Hooray!",
                        "Nothing inside other than a gaseous fog... but that fog gave the party a boost.  Rad!" },
                        neutralResultDesc = new List<string> { "Dumb orb is dumb and orbinary... see what I did there?  Huh?  Huh?  I'm hilarious!",
                        "Maybe it used to do something, but now it is just a husk and it crumbled to dust at teh slightest touch",
                        "The orb crumbled to dust and then... nothing.  Absolutely nothing.  I hope you're happy." },
                        failResultDesc = new List<string> { "At soon as the blow landed, the orb pulsed outward with a power that messed up your heroes.  Don't touch that thing again!",
                        "The orb exploded far more fiercely than it should have and the shock wave gave your heroes some ailments.  Nice job!" },
                        posConsequence = new List<Consequences>() { Consequences.boost },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.randomNegative,(float)CustomFunctions.GetRandomNumber(20,40)), 
                            new StatusEffect(StatusEffects.randomNegative,(float)CustomFunctions.GetRandomNumber(20,40))},
                        successChance = 0.6f,
                        failChance = 0.4f,
                        auxValue = CustomFunctions.GetRandomNumber(20,40),
                        statCheck = Stats.strength
                    });
                    // Intelligence check affecting the whole party. Success lists revealMap with
                    // auxValue 2. Fail deals damage from GetRandomNumber(0.8, 1.5). successChance
                    // is 0.45 and failChance is 0.5.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Send the biggest burst of magic you can manage into the orb and see how it responds", "The orb seems magical in nature, so blast it with some magic and see how it responds"},
                        successResultDesc = new List<string> { "The orb glows brighter and then flashes and disappears.  That flash imprinted knowledge of the surrounding rooms into the party's brains, though!",
                        "The orb absorbs the magic, glows brightly, beams energy into the heads of the party's heroes, then goes dead.  That knowledge was about the surrounding rooms, though!  Score!"},
                        neutralResultDesc = new List<string> { "The orb absORBed (lol) the enegy and then proceeded to do a whole bunch of squat... aside from turning to dust",
                        "After the best you could muster the orb continued to do that which it has been doing since forever... nothing.  Worthless." },
                        failResultDesc = new List<string> { "The orb exploded and damaged the whole party.  Smart.",
                        "Turns out the orb is some sort of anti-magical punishment device and it just punished with the jagged shards of its former self"              },
                        posConsequence = new List<Consequences>() { Consequences.revealMap },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.damage },
                        successChance = 0.45f,
                        failChance = 0.5f,
                        damageValue = CustomFunctions.GetRandomNumber(0.8, 1.5),
                        auxValue = 2,
                        statCheck = Stats.intelligence
                    });
                    // Perception check without affectedHeroes. Success lists revealMap with
                    // auxValue 1. Fail lists enemies and ambushed with an ambushTime from
                    // GetRandomNumber(1.35, 1.75). No enemyStrength is given.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Peer intently into the orb to see what it will reveal to you", "Look deep into the swirling mists of the orb, hoping that it will reveal to you the secrets of the Universe... or how to make the perfect BLT" },
                        successResultDesc = new List<string> { "The orb shows your location in the dungeon and provides some details about the surrounding rooms.  Useful!",
                        "The depths of the orb reveals the surrounding rooms and what's in them.  Neat!" },
                        neutralResultDesc = new List<string> { "You see a message forming in the depths of the orb... it says... \"You stink\" - great, orb's got jokes.  Then it disintegrated.",
                        "You see an image forming in the depths of the orb... It is a... butt.  It's a butt.  And now it's farting... and breaking the orb.  Good riddance, dumb orb."},
                        failResultDesc = new List<string> { "You can stare all you want, but nothing is happening... other than enemies sneaking up and attacking!",
                        "It is kinda mesmerizing... which allows a group of enemies to sneak up and ambush you!"               },
                        posConsequence = new List<Consequences>() { Consequences.revealMap },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.35, 1.75),
                        auxValue = 1,
                        successChance = 0.45f,
                        failChance = 0.5f,
                        statCheck = Stats.perception
                    });
                    // Toughness check that waits. Success lists revealMap with auxValue 2.
                    // preserveEvent sets only the middle slot, whose list is none. Fail spawns
                    // enemies at a third enemyStrength slot of 1.1. An ambushTime is drawn from
                    // GetRandomNumber(1.3, 1.7).
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Observe the orb cautiously from a distance, keeping aware of your surroundings", "The orb seems to be doing <i>something</i>, so just hang out a minute a see what happens" },
                        successResultDesc = new List<string> { "After a while, the orb lit up a nearby wall with some details from the surrounding dungeon.  Cool!", "That was the right choice - the orb thinks you're worth, I guess, and showed you the surrounding rooms!"},
                        neutralResultDesc = new List<string> { "After a while, the orb continued to sit doing nothing.  Maybe it needs new batteries?", "Yawn, boring orb is boring.  Time to move on from this snoozefest." },
                        failResultDesc = new List<string> { "What you failed to observe is a pile enemies right on your butt.  Ambushed!", "While keeping an eye on the orb, you failed to keep an eye on your 6, and now enemies have ambushed you!" },
                        posConsequence = new List<Consequences>() { Consequences.revealMap },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies },
                        auxValue = 2,
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.3, 1.7),
                        preserveEvent = new List<bool>() { false, true, false },
                        enemyStrength = new List<double> { 1, 1, 1.1 },
                        successChance = 0.5f,
                        failChance = 0.5f,
                        statCheck = Stats.toughness
                    });
                    // Aptitude check affecting the whole party. choosingHero appears in the
                    // success and first fail variants. Success lists revealMap with auxValue 2.
                    // Fail deals damage with a fixed damageValue of 1.25 instead of a
                    // GetRandomNumber draw. enemyStrength is a flat 1.1.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Examine the orb closely and try to figure out how it works", "The orb is probably just some sort of machine - take a peek and try to figure out how it works" },
                        successResultDesc = new List<string> { "Turns out the orb is a contraption and " + choosingHero.name + " figured out the proper lever for it to activate and show you nearby room details.",
                        "It's a machine!  And " + choosingHero.name + " figured out how it works!  It is a projector that shows the surrounding rooms!" },
                        neutralResultDesc = new List<string> { "Yeah, dude, this thing is basically just a hunk of rock shaped sphere-ishly... kinda like your brain.",
                        "There is a grand total of zero buttons, levers, panels, switches, notches, toggles, divots, or ports.  Worthless." },
                        failResultDesc = new List<string> { "Apparently " + choosingHero.ToString() + " didn't know not to press the little red button and the orb blew up in all of your faces, damaging everyone.",
                        "The good news is it's a bomb.  The bad news is that it is going to blow up in your faces right now."},
                        posConsequence = new List<Consequences>() { Consequences.revealMap },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.damage },
                        auxValue = 2,
                        damageValue = 1.25,
                        enemyStrength = new List<double> { 1.1, 1.1, 1.1 },
                        successChance = 0.6f,
                        failChance = 0.5f,
                        statCheck = Stats.aptitude
                    });
                    break;
                }
            // Three candidates testing mulletude, intelligence and spirit. None sets
            // affectedHeroes. Two prior stats from this set leave exactly one option.
            case DungeonEventType.resourceTrader:
                {
                    // Mulletude check that accepts the trade. Success lists payToll and
                    // getResource. Neutral lists voidResource and none. Fail lists payToll and
                    // voidResource, so the toll is paid without a resource in return. No enemies
                    // appear. Chances are 0.65 and 0.36.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Take him up on his generous but suspicious trade offer", "Random dude in a place where no humans can survive for long, trading junk... seems legit, let's make a trade" },
                        successResultDesc = new List<string> { "The trader takes your stuff, gives you his stuff, doffs his hat, and disappears down a corridor, probably to get eaten by a monster.  Seemed like a nice guy, too.",
                        "You exchange and get your stuff and the trader winks at you and for a brief moment you can see he isn't human... but then he disappears" },
                        neutralResultDesc = new List<string> { "Right as you were about to exchange the stuff, the dude sees your weapons and freaks out, running away with his stuff.  At least you still have your stuff.",
                        "The dude seems surprised that you agreed to the trade and gets all nervous and stammers that he needs to leave and then runs away.  That was weird." },
                        failResultDesc = new List<string> { "The trader takes your stuff and as you are reaching to grab his, he points behind you and says \"What in the world could that be?!\" You turn, but nothing is there, and when you turn back, he is gone. He stole your stuff!  What a jerk!",
                        "You exchange stuff and the traders leaves... but then you examine the stuff and it is fake!  You were conned!  The dude is nowhere to be seen, either!" },
                        posConsequence = new List<Consequences>() { Consequences.payToll, Consequences.getResource },
                        neutralConsequence = new List<Consequences>() { Consequences.voidResource, Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.payToll, Consequences.voidResource },
                        successChance = 0.65f,
                        failChance = 0.36f,
                        statCheck = Stats.mulletude
                    });
                    // Intelligence check that declines politely. Success lists getResource and
                    // voidCost. Neutral voids the resource and cost, and preserveEvent sets only
                    // that middle slot. Fail spawns enemies at a third enemyStrength slot of 1.05.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "You appreciate the offer, but just aren't interested right now, so you kindly offer your regrets and move on",
                        "Kindly express your regret that you are not interested in this offer, but that you wish this dude the best in his future endeavors" },
                        successResultDesc = new List<string> { "The trader says it's cool, and gives you the stuff anyway - turns out he was just trying unload some hot resources he stole from the Stupidologists",
                        "Even though you said no, the trader insisted on giving you stuff and then took off.  Is this some sort of trick?  Is this stuff rigged or something?  Shurg."},
                        neutralResultDesc = new List<string> { "The trader nods affably, says he'll be here if you change your mind and starts whistling a merry tune.  What a weirdo.",
                        "The trader is cool with that.  He says you know where to find him, he'll be here all week." },
                        failResultDesc = new List<string> { "The trader starts spouting some colorful expressions denegrating your lineage and eating habits while packing up and then runs off.  So sensitive!  But that did attract some enemies.  Sigh.",
                        "The trader packs up and leaves in a huff, explaining how you are taking mullets form the mouth of his children.  His tirade drew the attention of some monsters who now want to fight you." },
                        posConsequence = new List < Consequences >()
                        { Consequences.getResource, Consequences.voidCost},
                        neutralConsequence = new List < Consequences > ()
                        { Consequences.voidResource, Consequences.voidCost},
                        negConsequence = new List < Consequences >()
                        { Consequences.enemies},
                        enemyStrength = new List<double> { 1, 1, 1.05 },
                        preserveEvent = new List<bool>() { false, true, false },
                        successChance = 0.65f,
                        failChance = 0.5f,
                        statCheck = Stats.intelligence
                    });
                    // Spirit check that refuses rudely, with voidCost in success, neutral and fail
                    // alike. Success adds smallTreasure. Fail adds enemies and voidResource at
                    // enemyStrength 1.1, 1.1, 1.15.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Pass on this terrible offer, like a selfish jerk, as this weirdo is up to something being in a dungeon of all places and not just trying to feed their family.",
                        "Tell this stooge that he is an idiot, that his offer is bad, and that he should feel bad and scram like the lowlife scammer he is" },
                        successResultDesc = new List<string> { "The trader was super offended and left in such a rush that he left behind a bit of something of value.  Finders keepers!",
                        "The aghast trader huffs and packs up his stuff and leaves... but he left behind a bit of something!  Score!" },
                        neutralResultDesc = new List<string> { "The trader cackles \"I'll get you, my pretties!\" and runs off.  Everyone is speechless after that little show.",
                        "The trader sputters unintelligibly, red-faced and huffy, and stomps out here muttering under his breath about how he hopes you get eaten by monsters" },
                        failResultDesc = new List<string> { "The trader does not take your refusal well and calls out to his enforcers to teach you lesson in manners.",
                        "The trader IS a scammer!  This was all a ruse to delay you while enemies creep up to ambush you!"               },
                        posConsequence = new List<Consequences>() { Consequences.smallTreasure, Consequences.voidCost },
                        neutralConsequence = new List<Consequences>() { Consequences.voidResource, Consequences.voidCost },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.voidResource, Consequences.voidCost },
                        enemyStrength = new List<double> { 1.1, 1.1, 1.15},
                        successChance = 0.4f,
                        failChance = 0.5f,
                        statCheck = Stats.spirit
                    });
                    break;
                }
            // Three candidates testing strength, perception and spirit. The first two succeed with
            // shortcut, and the spirit option succeeds with none while preserving the event.
            case DungeonEventType.secretPassage:
                {
                    // Strength check that takes the passage. Success lists shortcut, neutral is
                    // none, and fail spawns a miniboss at a flat enemyStrength of 1.1. Both
                    // chances are 0.5.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Give the shortcut a try, worst case is you get trapped in a narrow tunnel with flesh eating rats, right?",
                        "The shortcut seems fairly safe and should lead somewhere good, go ahead and give it a try" },
                        successResultDesc = new List<string> { "Well would you look at that, it really was a shortcut!  You can tell you are further along the dungeon thanks to that little detour.",
                        "That shortcut certainly lead somewhere, but you disturbed some rocks on the way through so you can't really go back.  I hope you can still get out from here!"},
                        neutralResultDesc = new List<string> { "After just a short distance, the tunnel becomes impassible.  You head back the way you came, no damage done.",
                        "Yep, that 8th helping of gruel (and the 12th tankard of ale) were a little too much.  Your heroes can't fit through here, they're too fat." },
                        failResultDesc = new List<string> { "A little ways in, the path is mostly blocked with rubble making it impassible.  When you return to the tunnel a strong monster is waiting for its lunch... you.",
                        "The shortcut ended up just a small crevasse in the wall.  Nothing going on here.  Sigh." },
                        posConsequence = new List<Consequences>() { Consequences.shortcut },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.miniboss },
                        successChance = 0.5f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1.1, 1.1, 1.1 },
                        statCheck = Stats.strength
                    });
                    // Perception check affecting the whole party. Success lists shortcut. Fail
                    // lists enemies and ambushed with an ambushTime from GetRandomNumber(1.3, 1.6)
                    // at a third enemyStrength slot of 1.1. successChance is 0.6.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Send someone ahead to scout the tunnel while the rest of the party hangs back and keeps watch",
                        "Send the chunkiest dude through the tunnel to make sure everyone can fit before sending the whole team through" },
                        successResultDesc = new List<string> { "The party sits around a while making lame jokes until the scout comes back and says all is well, time to take the shortcut",
                        "That hero comes back and lets everyone know the shortcut is passable and leads somewhere smelling slightly bad.  Boo ya!"},
                        neutralResultDesc = new List<string> { "The tunnel is just a loop right back here.  Oh well.",
                        "The hero was gone a suspiciously long time and returns with flushed cheeks, but assures everyone that there is nothing, and for sure no one, back there" },
                        failResultDesc = new List<string> { "You hear a shout from the dude in the tunnel so all head in there... and get jumped by a pack of enemies",
                        "The hero you sent runs out shouting and barreling into the party, knocking them all down... so you could get ambushed by enemies coming out of the tunnel"               },
                        posConsequence = new List<Consequences>() { Consequences.shortcut },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        successChance = 0.6f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1, 1, 1.1 },
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.3, 1.6),
                        statCheck = Stats.perception
                    });
                    // Spirit check that avoids the passage. Success and neutral are none, and
                    // preserveEvent sets only the first slot, so only the success result keeps the
                    // event. Fail spawns enemies at a flat enemyStrength of 1.2.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Take no chances, and avoid this narrow death trap like the plague",
                        "This seems risky - leave it alone and maybe you can come back later if you really need to" },
                        successResultDesc = new List<string> { "Better normal and boring than trapped in a narrow tunnel and eaten by ROUSs, right?",
                        "You leave the tunnel as is in case you want to return later"},
                        neutralResultDesc = new List<string> { "As you move to leave the area, some rocks shift and block the entrance to the tunnel.  Good thing you weren't in there when it happen, you might be trapped!",
                        "You hear a rumble and a huge chunk of ceiling falls in front of the crevasse, blocking the way.  Whew, lucky." },
                        failResultDesc = new List<string> { "Maybe you should have taken the shortcut - as soon as you turn the next corner a horde of strong enemies heard you coming and have been waiting for you.",
                        "While you were considering entering the crack of death, a group of enemies snuck on you and ambushed the party!"               },
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies },
                        preserveEvent = new List<bool>() { true, false, false },
                        enemyStrength = new List<double> { 1.2, 1.2, 1.2 },
                        successChance = 0.55f,
                        failChance = 0.5f,
                        statCheck = Stats.spirit
                    });
                    break;
                }
            // Three candidates testing strength, aptitude and mulletude. luckyHero is drawn first
            // and is read only in the mulletude option's second neutral variant.
            case DungeonEventType.sarcophagus:
                {
                    // Drawn before any candidate is built, so the name embedded in the mulletude
                    // option's neutral text is fixed once per call.
                    luckyHero = GM.adventureMgr.adventureParty.RandomPartyHero();
                    // Strength check affecting the whole party. Success lists bigTreasure with an
                    // auxValue from GetRandomNumber(17, 23). Fail lists miniboss and statusHeroes
                    // with fear from GetRandomNumber(10, 20), at a flat enemyStrength of 1.2.
                    // failChance is 0.7 and successChance is 0.45.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Respecting the dead is an attitiude that died with the world.  Stuff we can use might be in that sarcrapagus so smash it open already!",
                        "You don't have time to be gentle and you migth need what is in that sarcophagus, so crack that thing open already!" },
                        successResultDesc = new List<string> { "Aside from the rotting bones, it looks like there was some stuff of value in there after all!",
                        "The stench was horrifying, as that says something considering the collective BO of hte party, but there was some treasure in with the bonus and sludge!"},
                        neutralResultDesc = new List<string> { "It was empty.  Maybe some other roving band of smelly heroes found it first, gently opened it, removed the contents, and replaced in nicely just to give you hope it had something it in.  Jerks.",
                        "Whatever was inside it, it has been dead a looooong time.  And with it was what looked like a sweet sword that is now a rusty broken worthless thing.  Shame." },
                        failResultDesc = new List<string> { "A scary monster was just using the sarcophagus as a quiet place to nap and you woke it up.  Now it's really angry!",
                        "Oh boy, that coffin was sorta like a monstrous jack in the box, and now you get to fight a beast after wetting yourselves in fear.  Fun."},
                        posConsequence = new List<Consequences>() { Consequences.bigTreasure },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.fear,(float)CustomFunctions.GetRandomNumber(10,20)) },
                        successChance = 0.45f,
                        failChance = 0.7f,
                        enemyStrength = new List<double> { 1.2, 1.2, 1.2 },
                        auxValue = CustomFunctions.GetRandomNumber(17,23),
                        statCheck = Stats.strength
                    });
                    // Aptitude check that opens the sarcophagus carefully. Success lists
                    // smallTreasure with no auxValue. Fail lists miniboss and damage, with
                    // damageValue from GetRandomNumber(1, 1.2) and a third enemyStrength slot of
                    // 1.1.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Go ahead and open the sarcophagus, but carefully in hopes of not disturbing the bones of the one that rests within.  We're not animals.",
                        "Open the sarcophagus, but slowly and carefully, with reverence to the departed whose final resting place this is, and hope they were entombed with something useful"},
                        successResultDesc = new List<string> { "Hey, no bones and some resources that you can use.  What skillful plundering!",
                        "I guess this was more of a treasure box than a holding dead people box!  You found some resources!" },
                        neutralResultDesc = new List<string> { "No matter how slowly of skillfully you open it, that won't make the nothing be something.  What a waste of time.",
                        "Empty box is empty.  All that build up for exactly zero payoff.  Lame." },
                        failResultDesc = new List<string> { "Moments after you gently lift the lid of this thing, the whole thing explodes, pelting you with rocks and bones, and the monster within wants to tango.",
                        "As soon as you touch the box, it explodes!  The debris, including sharp box fragments, spear the party and there stands a big angry monster ready to fight."},
                        posConsequence = new List<Consequences>() { Consequences.smallTreasure },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.damage },
                        successChance = 0.5f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1, 1, 1.1 },
                        damageValue = CustomFunctions.GetRandomNumber(1,1.2),
                        statCheck = Stats.aptitude
                    });
                    // Mulletude check that pays respect. Success lists boost, voidResource and
                    // spendResource with an auxValue from GetRandomNumber(16, 32). preserveEvent
                    // sets both the first and middle slots, true, true, false. Fail spawns enemies
                    // at a flat enemyStrength of 1.1, followed by the after-combat message.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Decide to honor who or whatever is in the sarcophagus by placing some mullets on it and saying a few words",
                        "This is probably the tomb of a fallen warrior fighting the Stupidologists.  Places a few mullets on it and have a moment of silence to honor the sacrifice."},
                        successResultDesc = new List<string> { "Doing the honorable thing actually makes the whole party feel a little good about themselves and peps them up for the next fight",
                        "No matter what was in the box, that was a nice moment that gave the party a morale boost for the next battle.  Smiles all around." },
                        neutralResultDesc = new List<string> { "Sooooo, anyone hungry?  I could do lunch.  Let's finish this place up and meet back at Tavern of hte Last Turd for some hooch.",
                        "After a few moments " + luckyHero.name + " ripped a stinky fart and the moment was lost, like tears in the rain.  Time to move on." },
                        failResultDesc = new List<string> { "Some enemies show up and they seem angry at you for touching their holy grave.  Here they come to beat you up.",
                        "Apparently this box is some sort of holy relic to the locals.  How can I tell?  Maybe it is the angry mob of enemies behind who don't like you touching their holy relics."},
                        posConsequence = new List<Consequences>() { Consequences.boost, Consequences.voidResource, Consequences.spendResource },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies },
                        preserveEvent = new List<bool>() { true, true, false },
                        enemyStrength = new List<double> { 1.1, 1.1, 1.1 },
                        auxValue = CustomFunctions.GetRandomNumber(16,32),
                        successChance = 0.5f,
                        failChance = 0.5f,
                        afterCombatMessage = true,
                        afterCombatMessageContent = "During that scuffle, the sarcophagus got knocked over and hey, look, there was just some trash inside.",
                        statCheck = Stats.mulletude
                    });
                    break;
                }
            // Three candidates testing strength, spirit and luck. The luck option is the only one
            // that preserves the event, and it does so on neutral.
            case DungeonEventType.statue:
                {
                    // Strength check that smashes the statue. Success lists smallTreasure with an
                    // auxValue from GetRandomNumber(10, 15). Fail spawns a miniboss at a third
                    // enemyStrength slot of 1.15. successChance is 0.42.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Smash this dumb statue, who would build such a thing in a place like this anyway?  Maybe there is something of value inside it!",
                        "The OMEGA MULLET is probably not a fan of this statue - they its bangs all wrong.  Smash this heathen thing!" },
                        successResultDesc = new List<string> { "Wow, the statue was stuffed full of some resources - I guess someone must have hidden there at some point.  Lucky!",
                        "You smash the statue and out pours a pile of resources.  Ha, whoever hid it there probably thought it was a safe place.  Wrong!" },
                        neutralResultDesc = new List<string> { "You smashed the statue and the result is that you have a smashed statue where a unsmashed statue used to be.  That's it",
                        "It was fun to smash the statue... I mean who doesn't love a good smashing, but only 2 things came of it: jack and squat." },
                        failResultDesc = new List<string> { "The smashing noises drew the attention of a strong enemy, and based on how mad it is, I'm guessing that was its personal shrine",
                        "Your enthusiatic smashing brought a giant monster to the area, and it seems unhappy about your actions.  I guess you know who's statue that was!"},
                        posConsequence = new List<Consequences>() { Consequences.smallTreasure },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.miniboss },
                        successChance = 0.42f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1, 1, 1.15 },
                        auxValue = CustomFunctions.GetRandomNumber(10,15),
                        statCheck = Stats.strength
                    });
                    // Spirit check affecting the whole party. Success lists buffHeroes with the
                    // random 1.15 xMultiplier Buff. Fail lists enemies and ambushed with an
                    // ambushTime from GetRandomNumber(1.25, 1.5). Chances are 0.67 and 0.6.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Offer your respects to the likeness of the OMEGA MULLET in hopes that His Flowing Majesty might hear and bless you",
                        "Bow your heads and praise the existence on conditioner before the statue of the OMEGA MULLET in hopes that His Hairy Majesty might hear and bless you" },
                        successResultDesc = new List<string> { "With the last of the power in the statue, it buffs your whole party.  Everyone feels stronger, somehow, but now the statue crumbled to dust.",
                        "The statue pulses faintly and a power reaches out and envelops the party.  It buffs each member in a random and unique way, almost as if the OMAGE MULLET sees each hero's inner most being.  Sigh."},
                        neutralResultDesc = new List<string> { "As you stand there, you notice a bit of hair falling off the statue.  This is a fake!  No true OMEGA MULLET statue would dare shed a single hair!  You kick over the statue and leave.",
                        "Nothing happens.  I guess either this wasn't a true shrine or the power has been lost over the eons.  Bummer."},
                        failResultDesc = new List<string> { "Looks like some crafty enemies set up that statue in hopes of distracting and ambushing dumb adventurers... like you right now.",
                        "You notice some strange details about the statue... like maybe it is forgery... set up by enemies that are ambushing you right this moment!"},
                        posConsequence = new List<Consequences>() { Consequences.buffHeroes },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        successChance = 0.67f,
                        failChance = 0.6f,
                        enemyStrength = new List<double> { 1, 1, 1.1 },
                        heroBuffs = new List<Buff> { new Buff(GlobalModTypes.random, 1.15, 0, 1, EffectSource.Event, UpgradeDisplayType.xMultiplier)},
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.25, 1.5),
                        statCheck = Stats.spirit
                    });
                    // Luck check that leaves the statue alone. Success lists repelEnemies with an
                    // auxValue from GetRandomNumber(6, 12). Its two success variants are identical
                    // strings, so whichever one is picked the text is the same. preserveEvent sets
                    // only the middle slot. Fail spawns enemies and is followed by the
                    // after-combat message.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Leave the statue alone for now.  Maybe you'll come back later.",
                        "As much as you would like to chill with a neat statue, you don't have time right now.  Leave it and maybe come back later."},
                        successResultDesc = new List<string> { "The statue had a weird aura, one that seems to be keeping enemies away.  When you turn back to look at the statue, it is gone.  Weird.",
                        "The statue had a weird aura, one that seems to be keeping enemies away.  When you turn back to look at the statue, it is gone.  Weird."},
                        neutralResultDesc = new List<string> { "You leave the faintly glowing statue alone for now.  As you step away you swear you saw the head turn towards you a little bit... or not?",
                        "You leave the statue alone for now.  Maybe it'll help you out in some way later?"},
                        failResultDesc = new List<string> { "The statue screams even though it has no mouth as you turn away and enemies come pouring in.  I guess we should have at least said hi to the thing?",
                        "The statue starts making a sound like a fire alarm and while you are looking for the emergy exit a bunch of enemies appear!"},
                        posConsequence = new List<Consequences>() { Consequences.repelEnemies },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies },
                        auxValue = CustomFunctions.GetRandomNumber(6,12),
                        preserveEvent = new List<bool>() { false, true, false },
                        successChance = 0.4f,
                        failChance = 0.6f,
                        afterCombatMessage = true,
                        afterCombatMessageContent = "That tussle smashed the statue.  Good riddance.",
                        statCheck = Stats.luck
                    });
                    break;
                }
            // Four candidates testing strength, toughness, agility and luck. Three succeed with
            // teleport, and the luck option's fail list also teleports.
            case DungeonEventType.teleport:
                {
                    // Strength check that jumps in. Success lists teleport. Fail lists miniboss
                    // and ambushed with an ambushTime from GetRandomNumber(1.5, 2) at a third
                    // enemyStrength slot of 1.1. successChance is 0.55.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "You're not getting any younger so jump into that portal already and see what happens!", "You figure it can't take you to a worse place, so go ahead and take the leap" },
                        successResultDesc = new List<string> { "Hey look at that, you're now in a different place and the portal closed up behind you.  Maybe you've even further along now.",
                        "You exit the portal into a different room.  You feel a tad weird, but otherwise fine.  Hopefully you are further along this smelly trek." },
                        neutralResultDesc = new List<string> { "The portal teleported you alright... about a foot to the left.  How exciting, and now you might just be copies of the original heroes who are actually dead.",
                        "The portal was to a different dimension, not a different location.  Too bad the only difference in this dimension is that farts smell even worse, which you didn't think was possible." },
                        failResultDesc = new List<string> { "As soon as you leap towards the portal, a (mini) giant enemy starts growing out, knocking you on your butt.  It is hangry and coming at you fast!",
                        "You should have looked into the portal before jumping into it - a huge beast is coming through from the other side and blasted the party backwards into a pile of tangled limbs" },
                        posConsequence = new List<Consequences>() { Consequences.teleport },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.miniboss, Consequences.ambushed },
                        successChance = 0.55f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1, 1, 1.1 },
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.5, 2),
                        statCheck = Stats.strength
                    });
                    // Toughness check that waits. Here statusHeroes sits on the success side,
                    // backed by a randomPositive effect from GetRandomNumber(20, 40). Fail spawns
                    // enemies at a third enemyStrength slot of 1.2. successChance is 0.33.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "You don't trust the portal, so your adventurers hunker down behind their shields and waits to see what happens", "Stand back and observe the portal for a minute - it seems like it is doing something, let's make sure that something isn't a bad something" },
                        successResultDesc = new List<string> { "A fairy zips out of the portal, sees your dorks just crouched nearby like idiots, blesses them, and flies off.  Wack.",
                        "A fart elemental wafts out of the portal and proceeds to do what it does... but somehow the stench gave each hero a little boost.  How bizarre." },
                        neutralResultDesc = new List<string> { "After a short while the portal collapsed on itself and nothing happened.  How anticlimaxing... anticlimating?  antirelaxing?  Whatever..",
                "Nothing happens for a bit so you send a hero to check it out... turns out the portal is just a hologram like thing - nothing to see here!" },
                        failResultDesc = new List<string> { "The head of a gross monster pokes out of the portal and before you have a chance to react the area is filled with enemies!",
                        "In the blink of an eye a gaggle of enemies pile out of the portal like some sort of werid clown car and now you have a fight on your hands" },
                        posConsequence = new List<Consequences>() { Consequences.statusHeroes },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.randomPositive,(float)CustomFunctions.GetRandomNumber(20,40))},
                        successChance = 0.33f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1, 1, 1.2 },
                        statCheck = Stats.toughness
                    });
                    // Agility check with choosingHero affected and named in both fail variants.
                    // Success lists teleport. Fail lists damage from GetRandomNumber(1, 1.3) and
                    // statusHeroes with dazed from GetRandomNumber(20, 40).
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = new List<Hero> { choosingHero },
                        choiceDesc = new List<string> { "The portal looks like it is closing so you run towards it and dive in!",
                        "The portal is starting to close - you decide you want to use it so you start spriting and dive towards it" },
                        successResultDesc = new List<string> { "You dove through right as it closed, luckily it did not chop off your legs like what happens in that one movie.  Now you're somewhere else!",
                        "You barely managed to dive through the portal.  Fortunately your landing was padded by some monster's giant dump.  At least you are somewhere else and no one saw that." },
                        neutralResultDesc = new List<string> { "The portal closed before you got it to.  Bummer, even though it looked like it went to place exactly like here, it had to be better than here, right?",
                        "You came out of the portal in the exact way you went in, even somehow kicking yourself in the face as you passed yourself.  Now the portal is gone.  Whatever." },
                        failResultDesc = new List<string> { "The portal closed right before you could dive in and " + choosingHero.name + " bonked their head on the wall.  Probable concussion!",
                        choosingHero.name + " was too slow and cocked their head on the wall instead of going through the now closed portal.  Head trauma is fun!"},
                        posConsequence = new List<Consequences>() { Consequences.teleport },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.damage, Consequences.statusHeroes },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.dazed,(float)CustomFunctions.GetRandomNumber(20,40))},
                        successChance = 0.6f,
                        failChance = 0.5f,
                        damageValue = CustomFunctions.GetRandomNumber(1, 1.3),
                        statCheck = Stats.agility
                    });
                    // Luck check. Teleport appears on both success and fail, and the fail list
                    // also adds enemies and ambushed with an ambushTime from GetRandomNumber(1.5,
                    // 2). The third enemyStrength slot is 1.25.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Don't think, just act - CANNONBALL!",
                        "Ooooh, sparkly portal looks kinda like a pool - CANNONBALL!" },
                        successResultDesc = new List<string> { "You cannonball through that portal and other than landing hard on your collective butts, you're fine and nothing is around.  Woo!",
                        "The heroes land in a big dogpile somewhere else, but everyone is fine and you're in a new place.  Nice."},
                        neutralResultDesc = new List<string> { "Uh, that portal is a hologram or something.  You went right through it and nothing happened.  Lame.",
                        "The portal rippled into nothingness as soon as you touched it and you remain in the same place post cannonball.  How disappointing." },
                        failResultDesc = new List<string> { "You cannonball right into a process improvement meeting held by things that want you dead.  They spring into action to improve your deadness before you can act.",
                        "You cannonball right into a bad-anon meeting, right when they were saying they're bad and that's good.  Now they want to be good at making you hurt bad." },
                        posConsequence = new List<Consequences>() { Consequences.teleport },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.teleport, Consequences.enemies, Consequences.ambushed },
                        enemyStrength = new List<double> { 1, 1, 1.25 },
                        ambushTime = (float)CustomFunctions.GetRandomNumber(1.5, 2),
                        successChance = 0.6f,
                        failChance = 0.5f,
                        statCheck = Stats.luck
                    });
                    break;
                }
            // Four candidates testing strength, agility, aptitude and toughness. Each sets
            // preserveEvent only in its middle slot, so a neutral result keeps the trap event in
            // place for all four.
            case DungeonEventType.trap:
                {
                    // Strength check affecting the whole party. Success and neutral are none. Fail
                    // deals damage from GetRandomNumber(1.2, 1.8), the widest damage range in the
                    // case. Chances are 0.5 and 0.6.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Stomp right on through the 'possible' trap.  Chances are it doesn't work, and if it does, judge dodge it or shrug it off.",
                        "Who cares if there is a trap?  How bad could it be?  It was laid by either dumb monsters or stupidologists!  It is not going to actually work!" },
                        successResultDesc = new List<string> { "You stomp through the trapped area and it sounds like the trap tried to activate but failed, probably due to being peed on by random creatures for years.",
                        "You stomp on through to the other side and guess what?  Nothing happened besides some crazy gear noises.  Of course not, duh!  Lame trap was lame and dumb." },
                        neutralResultDesc = new List<string> { "Nothing happened.  At all.  Maybe there was a tripwire you missed or something?  Chalk it up to luck I guess.",
                        "Nothing happened as you stomped through the area.  No smashing, no crashing, no enemies, nada.  Alright, carry on."},
                        failResultDesc = new List<string> { "In a shocking twist, the trapped area was a trap and trippered a trap that did damage to the whole party.  Congrats on that shocking outcome!",
                        "You are not going to believe this, but that trap... was a trap.  And that trap unleashed a flurry of wooden spears into the party that did some real damage.  Brilliant job." },
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.damage },
                        damageValue = CustomFunctions.GetRandomNumber(1.2, 1.8),
                        preserveEvent = new List<bool>() { false, true, false },
                        successChance = 0.5f,
                        failChance = 0.6f,
                        statCheck = Stats.strength
                    });
                    // Agility check affecting the whole party. Fail lists damage from
                    // GetRandomNumber(1.15, 1.3) together with statusHeroes, applying poison from
                    // GetRandomNumber(20, 40). successChance is 0.475.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Run as fast as you can through the trapped area hoping that speed will get you past any trappy shenanigans",
                        "Be like The Flush, you know, that guy who runs really fast, and run really fast to speed through the trap faster than it can trap" },
                        successResultDesc = new List<string> { "As you run through the trap, arrows, spears, colanders, spatulas, and the like fling out and the hit walls behind you but you made it through unscalloped!",
                        "As you run through the trap, vile poisonous goo drops from the ceiling, but you are able to run faster than it can drop!  The goo burns the floor clean and dissapates rapidly.  That was close!"},
                        neutralResultDesc = new List<string> { "You stop at the end of the trapped area, huffing and puffing and looking back at the lots of nothing happening behind you.  Strange.  Moving on.",
                        "After sprinting like Jabba the Hutt after a trip through the buffet line, your heroes finally stop to catch their breath and notice that nothing happened.  Was it is a trap?  Is it still there?  Shrug." },
                        failResultDesc = new List<string> { "As you run through the trap, your adventurers are skewered by needles and syringes and the like, definitely not sanitary.  They do damage and poison you to boot.",
                        "Turns out this trap can't be outrun as the party is pelted with poisonous darts and gassed with poisonous farts.  Everyone is poisoned and damaged (not just physically, either)" },
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.damage, Consequences.statusHeroes },
                        damageValue = CustomFunctions.GetRandomNumber(1.15, 1.3),
                        preserveEvent = new List<bool>() { false, true, false },
                        heroStatusEffects = new List<StatusEffect> { new StatusEffect(StatusEffects.poison,(float)CustomFunctions.GetRandomNumber(20,40))},
                        successChance = 0.475f,
                        failChance = 0.5f,
                        statCheck = Stats.agility
                    });
                    // Aptitude check without affectedHeroes. Its neutral list has a single
                    // variant. Fail lists enemies and ambushed at a third enemyStrength slot of
                    // 1.05. Both chances are 0.5.
                    temp.Add(new DungeonChoice()
                    {
                        choiceDesc = new List<string> { "Take some extra time to go over everything with a fine toothed comb to make sure the trap is either disarmed or non-functional",
                        "The trap can't be that complicated - take some time to try to disarm it or find a safe way through" },
                        successResultDesc = new List<string> { "Under the layers of dust-barf cement you were able to find the kill switch.  Now you can pass safely.",
                        "Under a giant solidified turd there was a switch labeled \"Off\" and you flip it.  Totally safe now, but where to wash your hands?" },
                        neutralResultDesc = new List<string> { "You can't find any clue on how it works or how to shut it off, so you go through it anyway... and nothing happens.  Maybe it has perfomrance anxiety?"},
                        failResultDesc = new List<string> { "Just as you discovered the trap is non-functional, a group of enemies jumped the party.... kinda like it was a trap.",
                        "So the trap wasn't the trappy-like trap like what you were expecting, it was instead a decoy trap for the ambush trap that enemies set for you, ya big dummy!"},
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.none },
                        negConsequence = new List<Consequences>() { Consequences.enemies, Consequences.ambushed },
                        preserveEvent = new List<bool>() { false, true, false },
                        successChance = 0.5f,
                        failChance = 0.5f,
                        enemyStrength = new List<double> { 1, 1, 1.05 },
                        statCheck = Stats.aptitude
                    });
                    // Toughness check affecting the whole party. Neutral lists retreat, and its
                    // success text has one variant. Fail lists damage from GetRandomNumber(0.8, 1)
                    // plus enemies. The third enemyStrength slot is drawn from
                    // GetRandomNumber(1.2, 1.3) inside the list initializer. auxValue is 1.
                    temp.Add(new DungeonChoice()
                    {
                        affectedHeroes = GM.adventureMgr.adventureParty.heroes,
                        choiceDesc = new List<string> { "Decide to not be a hero (despite being a \"hero\") and go the other way.  There should be another route that isn't trapped, right?",
                        "This probably is not the only way to get past this point.  Avoid this trap by going around and finding another way like the brave souls you are." },
                        successResultDesc = new List<string> { "Before you could turn around, the trap sprang and a bunch of knives, forks, and spoons came flying out of the walls, some embedding themselves in the opposite wall.  I guess it is safe now."},
                        neutralResultDesc = new List<string> { "You back out of the trapped area with no issues.  Time to find another way.",
                        "You bravely retreated and looked for a different way around the possible trap, like a true hero"},
                        failResultDesc = new List<string> { "Some fairly strong enemies pop out and aggressively back you into the trap which does some damage... and now you have to fight.",
                        "When you turn around a group of enemies is standing there are they all shout \"Boo!\" - the heroes are startled and step back into the trap, which damages them with flying spears and now you get fight.  Awesome." },
                        posConsequence = new List<Consequences>() { Consequences.none },
                        neutralConsequence = new List<Consequences>() { Consequences.retreat },
                        negConsequence = new List<Consequences>() { Consequences.damage, Consequences.enemies },
                        preserveEvent = new List<bool>() { false, true, false },
                        auxValue = 1,
                        enemyStrength = new List<double> { 1, 1, CustomFunctions.GetRandomNumber(1.2,1.3) },
                        damageValue = CustomFunctions.GetRandomNumber(0.8, 1),
                        successChance = 0.6f,
                        failChance = 0.6f,
                        statCheck = Stats.toughness
                    });
                    break;
                }
        }
        // Every branch below returns the first eligible entry in list order, so the choice among
        // eligible candidates depends only on the order Shuffle leaves.
        temp.Shuffle();
        // With no previous choices, no stat filter applies and the first shuffled candidate is
        // returned.
        if (prevChoices.Count == 0)
        {
            return temp[0];
        }
        else if (prevChoices.Count == 1)
        {
            // With one previous choice, candidates are scanned in shuffled order for a stat
            // different from that choice. For example, if the previous bridge choice tested
            // mulletude, both mulletude options are skipped and the first of the other five wins.
            foreach (DungeonChoice chosen in temp)
            {
                if(chosen.statCheck != prevChoices[0].statCheck)
                {
                    return chosen;
                }
            }
            // Reached only when every candidate shares the excluded stat. Each case above lists at
            // least three distinct stats, so a matched case always returns a candidate before this
            // point. A case added with a single stat would fall through here.
            return replacementChoice;
        }
        else
        {
            // Two or more previous choices: only the first two entries are compared, and any later
            // ones are ignored.
            foreach (DungeonChoice chosen in temp)
            {
                // Both comparisons must hold. For example, previous spirit and mulletude choices
                // at the equipment vendor leave only its toughness option.
                if(chosen.statCheck != prevChoices[0].statCheck && chosen.statCheck != prevChoices[1].statCheck)
                {
                    return chosen;
                }
            }
            // Reached when the two excluded stats cover every candidate. Each case above has at
            // least three distinct stats, so at least one candidate passes for a matched case.
            return replacementChoice;
        }
    }
}
