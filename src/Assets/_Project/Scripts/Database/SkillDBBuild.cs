/*
 * Fills combat.skillData with a fresh list built from one row per skill, replacing whatever it
 * held before. Each row passes an id, class, tier, name, description, cooldown, two-letter kind
 * code and element to S, followed by effects made by D (damage), H (heal), B (buff), St (status)
 * or the general X. From those arguments S derives the unlock level, first-level XP, wind-up
 * delay, skill and damage type, attack and defence stats and icon. It then stamps the skill's
 * element and a skill source onto each effect and links neighbouring effects that aim at the same
 * group. The order of effects in a row therefore matters, because it decides which effects share
 * targets.
 */
using System.Collections.Generic;
using UnityEngine;
using static CombatEffectType;
using static TargetType;

//The skill table: five skills for each hero class (ids class*10 + n, the noob's from 1) and the enemies' skills
public partial class SkillDB
{
    /// <summary>
    /// Each call builds new SkillData and CombatEffect objects for every row, so two calls leave no
    /// effect object shared between the old and new lists.
    /// </summary>
    public void BuildSkillDatabase()
    {
        // Row layout is S(id, classID, tier, name, description, cooldown, kind, element,
        // effects...). Rows described as hitting every enemy or the whole party pass 7 as the
        // target count, single-target rows pass 1 and rows hitting a few pass 3. Example: Bottle
        // Smash has D(1) then St(dazed, 8, 0.5, adversary, 1). Both aim at one adversary, so S
        // sets carryOverTargets on the damage and the daze shares its target. Noob Rage follows
        // D(7) on adversaries with a self buff, so nothing carries over there.
        combat.skillData = new List<SkillData>
        {
            S(1, 0, 1, "Flailing Swing", "A wild swing that sometimes even connects", 20, "tp", Element.none, D(1)),
            S(2, 0, 2, "Decent Belch", "A surprisingly decent belch that washes over every enemy and might leave them dazed", 35, "tp", Element.stupid, D(7), St(StatusEffects.dazed, 6, 0.3, adversary, 7)),
            S(3, 0, 3, "Pep Talk", "A clumsy pep talk that still gets the party hitting harder", 45, "tp", Element.none, B(GlobalModTypes.damageRegular, 1.15, 20, ally, 7)),
            S(4, 0, 4, "Lick Wounds", "Gross, but it heals the noob a bit", 40, "tp", Element.none, H(0.2, self, 1)),
            S(5, 0, 5, "Noob Rage", "Furious at still being a noob, the hero flails at every enemy", 60, "tp", Element.none, D(7), B(GlobalModTypes.damageAll, 1.2, 15, self, 1)),

            S(10, 1, 1, "Haymaker", "A big looping punch at one enemy", 18, "tp", Element.none, D(1)),
            S(11, 1, 2, "Bottle Smash", "Breaks a bottle over an enemy's head, often dazing it", 30, "tp", Element.none, D(1), St(StatusEffects.dazed, 8, 0.5, adversary, 1)),
            S(12, 1, 3, "Bar Fight", "Starts a brawl that hits every enemy", 45, "tp", Element.none, D(7)),
            S(13, 1, 4, "Liquid Courage", "A stiff drink that boosts strength for a while", 50, "tp", Element.none, B(GlobalModTypes.strength, 1.25, 25, self, 1)),
            S(18, 1, 5, "Tone Death", "A horribly off-key drinking song that hurts every enemy's mind.  The band costs a few mullets.", 60, "ts", Element.stupid, D(7), St(StatusEffects.confused, 8, 0.3, adversary, 7)),

            S(20, 2, 1, "Arcane Bolt", "A bolt of raw magic at one enemy", 18, "sm", Element.@void, D(1)),
            S(21, 2, 2, "Gale Steer", "Winds that batter a few enemies and push back their actions", 30, "sm", Element.air, D(3), X(delay, adversary, 1.5, 3)),
            S(22, 2, 3, "Spirit Ward", "Wards the party against skills", 45, "sm", Element.none, B(GlobalModTypes.defendSkill, 1.2, 30, ally, 7)),
            S(23, 2, 4, "Tidal Wave", "A wave that crashes over every enemy", 50, "sm", Element.water, D(7)),
            S(24, 2, 5, "Steer Fate", "Nudges fate so the party's skills come back sooner", 60, "sm", Element.none, X(skillCooldown, ally, 0.25, 7)),

            S(30, 3, 1, "Sneak Attack", "A stab from the shadows", 18, "tp", Element.none, D(1)),
            S(31, 3, 2, "Pocket Sand", "Sand in the eyes of a few enemies", 30, "tp", Element.earth, St(StatusEffects.blind, 10, 0.6, adversary, 3)),
            S(32, 3, 3, "Gem Toss", "Throws shiny gems hard at two enemies", 35, "tp", Element.awesome, D(2)),
            S(33, 3, 4, "Smoke Bomb", "Smoke that helps the party dodge", 45, "tp", Element.none, B(GlobalModTypes.chanceDodge, 1.3, 20, ally, 7)),
            S(34, 3, 5, "Jackpot", "Showers every enemy with loot, painfully", 60, "tp", Element.awesome, D(7)),

            S(40, 4, 1, "Wrench Whack", "A solid whack with a wrench", 18, "tp", Element.none, D(1)),
            S(41, 4, 2, "Lithium Battery", "Hurls an unstable battery at a few enemies.  It might burn the tinkerer too.", 35, "tp", Element.fire, D(3)),
            S(42, 4, 3, "Duct Tape Fix", "Patches up the most wounded ally", 40, "tp", Element.none, H(0.15, needsHealing, 1)),
            S(43, 4, 4, "Oil Slick", "Slows every enemy down", 45, "tp", Element.none, St(StatusEffects.slow, 12, 0.5, adversary, 7)),
            S(44, 4, 5, "Overclock", "The party executes skills faster for a while", 60, "tp", Element.lightning, B(GlobalModTypes.speedSkill, 1.2, 30, ally, 7)),

            S(50, 5, 1, "Cleave", "A wide swing through two enemies", 20, "tp", Element.none, D(2)),
            S(51, 5, 2, "War Cry", "A scream that frightens every enemy", 35, "tp", Element.none, St(StatusEffects.fear, 8, 0.4, adversary, 7)),
            S(52, 5, 3, "Rampage", "Tears through every enemy", 45, "tp", Element.none, D(7)),
            S(53, 5, 4, "Blood Frenzy", "Regular attacks hit much harder for a while", 50, "tp", Element.none, B(GlobalModTypes.damageRegular, 1.3, 20, self, 1)),
            S(54, 5, 5, "Skull Splitter", "A brutal blow that leaves an enemy bleeding", 60, "tp", Element.none, D(1), St(StatusEffects.bleed, 15, 0.7, adversary, 1)),

            S(60, 6, 1, "Shield Bash", "Bashes an enemy with a shield, possibly dazing it", 20, "tp", Element.none, D(1), St(StatusEffects.dazed, 6, 0.5, adversary, 1)),
            S(61, 6, 2, "Battle Standard", "Raises a battle standard that inspires the whole party", 60, "tp", Element.none, X(summonBanner, self, 1, 1)),
            S(62, 6, 3, "Hold the Line", "The party takes less damage from regular attacks", 45, "tp", Element.none, B(GlobalModTypes.defendRegular, 1.2, 30, ally, 7)),
            S(63, 6, 4, "Phalanx", "Raises toughness for a while", 40, "tp", Element.none, B(GlobalModTypes.toughness, 1.3, 25, self, 1)),
            S(64, 6, 5, "Spear Wall", "Spears stab every enemy", 55, "tp", Element.none, D(7)),

            S(70, 7, 1, "Healing Light", "Heals the most wounded ally", 25, "sm", Element.holy, H(0.2, needsHealing, 1)),
            S(71, 7, 2, "Holy Mist", "A blinding mist of uncertain duration over every enemy", 40, "sm", Element.holy, St(StatusEffects.blind, 30, 0.5, adversary, 7)),
            S(72, 7, 3, "Purify", "Washes negative status effects off the party", 35, "sm", Element.holy, X(cleanseNegStatus, ally, 0.5, 7, 5)),
            S(73, 7, 4, "Resurrection", "Brings a fallen ally back", 90, "sm", Element.holy, X(resurrect, needsRez, 0.3, 1)),
            S(74, 7, 5, "Smite Undead", "Holy light that sears the undead and barely tickles anything else", 30, "sm", Element.holy, X(bomb, adversary, 3, 1)),

            S(80, 8, 1, "Arcane Arrow", "An arrow wrapped in magic", 18, "sm", Element.@void, D(1)),
            S(81, 8, 2, "Mana Burn", "Burns the mana of a few enemies, setting back their skills and speeding the archon's own", 40, "sm", Element.none, X(syphonCooldown, adversary, 5, 3)),
            S(82, 8, 3, "Prism Blast", "A spray of light over every enemy", 45, "sm", Element.awesome, D(7)),
            S(83, 8, 4, "Arcane Shield", "Shields the party with a barrier that soaks up damage", 50, "sm", Element.none, St(StatusEffects.barrier, 50, 1, ally, 7)),
            S(84, 8, 5, "Meteor", "Drops a burning rock on every enemy", 70, "sm", Element.fire, D(7), St(StatusEffects.burn, 10, 0.4, adversary, 7)),

            S(90, 9, 1, "Aimed Shot", "A careful shot at one enemy", 18, "tp", Element.none, D(1)),
            S(91, 9, 2, "Volley", "Arrows rain on every enemy", 35, "tp", Element.none, D(7)),
            S(92, 9, 3, "Pinning Shot", "Pins an enemy in place, delaying its action", 30, "tp", Element.none, D(1), X(delay, adversary, 2, 1)),
            S(93, 9, 4, "Eagle Eye", "Raises critical hit chance for a while", 45, "tp", Element.none, B(GlobalModTypes.chanceCrit, 1.3, 25, self, 1)),
            S(94, 9, 5, "Boss Killer", "One massive shot", 60, "tp", Element.none, X(bomb, adversary, 2.5, 1)),

            S(100, 10, 1, "Call Critter", "Calls an animal friend to fight beside the party, or riles up the one already here", 60, "tp", Element.earth, X(summonAnimal, self, 1, 1)),
            S(101, 10, 2, "Twin Shot", "Two arrows at two enemies", 25, "tp", Element.none, D(2)),
            S(102, 10, 3, "Snare", "Snares slow a few enemies", 35, "tp", Element.earth, St(StatusEffects.slow, 15, 0.6, adversary, 3)),
            S(103, 10, 4, "Poison Arrow", "An arrow that poisons its target", 40, "tp", Element.none, D(1), St(StatusEffects.poison, 15, 0.6, adversary, 1)),
            S(104, 10, 5, "Rain of Arrows", "Arrows fall on every enemy", 60, "tp", Element.none, D(7)),

            S(110, 11, 1, "Medical Tent", "Sets up a medical tent that heals the party, or restocks the one already up", 60, "tp", Element.none, X(summonMedical, self, 0.05, 1)),
            S(111, 11, 2, "Syringe", "A shot of medicine for the most wounded ally", 25, "tp", Element.none, H(0.25, needsHealing, 1)),
            S(112, 11, 3, "Antidote", "Cures the party of negative status effects", 35, "tp", Element.none, X(cleanseNegStatus, ally, 0.5, 7, 5)),
            S(113, 11, 4, "Adrenaline Shot", "Hastes an ally", 45, "tp", Element.none, St(StatusEffects.haste, 15, 1, ally, 1)),
            S(114, 11, 5, "Defibrillator", "Shocks a fallen ally back to life", 90, "tp", Element.lightning, X(resurrect, needsRez, 0.4, 1)),

            S(120, 12, 1, "Build Turret", "Builds a turret that fires on the enemies, or upgrades the one already built", 60, "tp", Element.none, X(summonTurret, self, 0.5, 1)),
            S(121, 12, 2, "Targeting Scope", "Fits the turret with a scope for more critical hits, or builds one if there is none", 50, "tp", Element.none, X(summonTurret, self, 0.5, 1)),
            S(122, 12, 3, "EMP Blast", "A pulse that fries machinery; mechs take four times the damage", 35, "tp", Element.lightning, D(1)),
            S(124, 12, 4, "Grease Bomb", "Slows every enemy down", 40, "tp", Element.none, St(StatusEffects.slow, 12, 0.5, adversary, 7)),
            S(125, 12, 5, "Rocket Barrage", "Rockets hit every enemy", 60, "tp", Element.fire, D(7)),

            S(130, 13, 1, "Crusader Strike", "A holy strike at one enemy", 18, "tp", Element.holy, D(1)),
            S(131, 13, 2, "Consecrate", "Holy ground burns every enemy", 40, "tp", Element.holy, D(7)),
            S(132, 13, 3, "Lay on Hands", "Heals the most wounded ally", 40, "sm", Element.holy, H(0.25, needsHealing, 1)),
            S(133, 13, 4, "Divine Shield", "A barrier that soaks up damage", 50, "sm", Element.holy, St(StatusEffects.barrier, 60, 1, self, 1)),
            S(134, 13, 5, "Judgement", "A crushing holy blow", 60, "tp", Element.holy, X(bomb, adversary, 2.5, 1)),

            S(140, 14, 1, "Shadow Bolt", "A bolt of shadow at one enemy", 18, "sm", Element.@void, D(1)),
            S(141, 14, 2, "Curse", "Jinxes a few enemies", 35, "sm", Element.@void, St(StatusEffects.jinxed, 15, 0.6, adversary, 3)),
            S(142, 14, 3, "Life Drain", "Drains an enemy's life to heal the mystic", 40, "sm", Element.@void, X(drain, adversary, 1, 1)),
            S(143, 14, 4, "Nightmare", "Puts enemies into a troubled sleep", 45, "sm", Element.@void, St(StatusEffects.sleep, 10, 0.4, adversary, 7)),
            S(144, 14, 5, "Void Rift", "A rift that tears at every enemy", 60, "sm", Element.@void, D(7)),

            S(150, 15, 1, "Quick Draw", "A fast shot at one enemy", 15, "tp", Element.none, D(1)),
            S(151, 15, 2, "Fan the Hammer", "Shots at three enemies", 35, "tp", Element.none, D(3)),
            S(152, 15, 3, "Flash Bang", "Blinds every enemy", 40, "tp", Element.lightning, St(StatusEffects.blind, 10, 0.5, adversary, 7)),
            S(153, 15, 4, "Ricochet", "A bullet that bounces through four enemies", 45, "tp", Element.none, D(4)),
            S(154, 15, 5, "Dynamite", "Blows up every enemy", 60, "tp", Element.fire, D(7)),

            S(160, 16, 1, "Battering Ram", "Rams an enemy, delaying its action", 20, "tp", Element.none, D(1), X(delay, adversary, 1.5, 1)),
            S(161, 16, 2, "Catapult", "Boulders on every enemy", 40, "tp", Element.earth, D(7)),
            S(162, 16, 3, "Iron Plating", "The party takes less damage", 45, "tp", Element.none, B(GlobalModTypes.defendAll, 1.2, 30, ally, 7)),
            S(163, 16, 4, "Earthquake", "Shakes every enemy off balance", 50, "tp", Element.earth, D(7), St(StatusEffects.unbalanced, 8, 0.4, adversary, 7)),
            S(164, 16, 5, "Demolish", "Flattens one enemy", 60, "tp", Element.none, X(bomb, adversary, 3, 1)),

            S(170, 17, 1, "Backstab", "A knife in the back", 15, "tp", Element.none, D(1)),
            S(171, 17, 2, "Poisoned Blade", "A cut that poisons", 30, "tp", Element.none, D(1), St(StatusEffects.poison, 20, 0.8, adversary, 1)),
            S(172, 17, 3, "Vanish", "Much harder to hit for a while", 45, "tp", Element.none, B(GlobalModTypes.chanceDodge, 1.5, 20, self, 1)),
            S(173, 17, 4, "Fan of Knives", "Knives fly at every enemy", 40, "tp", Element.none, D(7)),
            S(174, 17, 5, "Assassinate", "A deadly strike at one enemy", 70, "tp", Element.none, X(bomb, adversary, 4, 1)),

            S(180, 18, 1, "Tesla Coil", "Lightning arcs between two enemies", 20, "tp", Element.lightning, D(2)),
            S(181, 18, 2, "Clockwork Repair", "Little clockwork helpers patch up the party", 40, "tp", Element.none, H(0.2, ally, 7)),
            S(182, 18, 3, "Gravity Well", "Slows the actions of every enemy", 45, "tp", Element.@void, X(delay, adversary, 2, 7)),
            S(183, 18, 4, "Power Core", "The party's skills hit harder for a while", 50, "tp", Element.lightning, B(GlobalModTypes.damageSkill, 1.25, 30, ally, 7)),
            S(184, 18, 5, "Doom Cannon", "A cannon blast on every enemy", 70, "tp", Element.fire, D(7)),

            S(190, 19, 1, "Commanding Strike", "A strike that shows who is in charge", 18, "tp", Element.none, D(1)),
            S(191, 19, 2, "Rally", "The party hits harder for a while", 45, "tp", Element.none, B(GlobalModTypes.damageAll, 1.15, 30, ally, 7)),
            S(192, 19, 3, "Whirlwind", "A spinning attack on every enemy", 40, "tp", Element.air, D(7)),
            S(193, 19, 4, "Intimidate", "Frightens every enemy", 45, "tp", Element.none, St(StatusEffects.fear, 10, 0.5, adversary, 7)),
            S(194, 19, 5, "Execution", "A crushing blow on one enemy", 70, "tp", Element.none, X(bomb, adversary, 3.5, 1)),

            S(200, 20, 1, "Mullet Whip", "A whip of the mullet at two enemies", 15, "tp", Element.awesome, D(2)),
            S(201, 20, 2, "Business in Front", "All business: takes much less damage for a while", 45, "tp", Element.none, B(GlobalModTypes.defendAll, 1.25, 30, self, 1)),
            S(202, 20, 3, "Party in the Back", "The whole party hits harder for a while", 45, "tp", Element.none, B(GlobalModTypes.damageAll, 1.25, 30, ally, 7)),
            S(203, 20, 4, "Hair Flip", "A glorious flip that stupefies every enemy", 40, "tp", Element.awesome, D(7), St(StatusEffects.stupidified, 10, 0.4, adversary, 7)),
            S(204, 20, 5, "Ultimate Mullet", "The mullet in its full glory, at one enemy", 90, "tp", Element.awesome, X(bomb, adversary, 4, 1)),

            S(123, 9999, 0, "Bolt", "A bolt of lightning that may fork to more heroes", 30, "sm", Element.lightning, D(1)),
            S(1001, 9999, 0, "Gross Barf", "Barfs on a hero", 20, "tp", Element.stupid, D(1)),
            S(1002, 9999, 0, "Slime Spit", "Spits poisonous slime at a hero", 25, "tp", Element.water, D(1), St(StatusEffects.poison, 10, 0.5, adversary, 1)),
            S(1003, 9999, 0, "Crushing Blow", "A heavy blow at a hero", 25, "tp", Element.earth, D(1)),
            S(1004, 9999, 0, "Battle Roar", "Rouses its allies to hit harder", 40, "tp", Element.none, B(GlobalModTypes.damageRegular, 1.2, 20, ally, 7)),
            S(1005, 9999, 0, "Fire Breath", "Breathes fire on every hero", 45, "sm", Element.fire, D(7), St(StatusEffects.burn, 8, 0.3, adversary, 7)),
            S(1006, 9999, 0, "Frost Breath", "Breathes frost on every hero", 45, "sm", Element.water, D(7), St(StatusEffects.frozen, 6, 0.3, adversary, 7)),
            S(1007, 9999, 0, "Goo Mend", "Mends its most wounded ally", 35, "sm", Element.none, H(0.2, needsHealing, 1)),
            S(1008, 9999, 0, "Stink Cloud", "A cloud of stink that poisons the heroes", 40, "tp", Element.air, St(StatusEffects.poison, 10, 0.4, adversary, 7)),
            S(1009, 9999, 0, "Mind Blast", "Blasts a hero's mind, confusing it", 35, "ss", Element.@void, D(1), St(StatusEffects.confused, 8, 0.4, adversary, 1)),
            S(1010, 9999, 0, "Terrifying Howl", "A howl that frightens every hero", 40, "tp", Element.none, St(StatusEffects.fear, 8, 0.4, adversary, 7)),
            S(1011, 9999, 0, "Venom Sting", "A sting that leaves a hero bleeding", 25, "tp", Element.none, D(1), St(StatusEffects.bleed, 10, 0.5, adversary, 1)),
            S(1012, 9999, 0, "Zap", "Zaps two heroes", 30, "sm", Element.lightning, D(2)),
            S(1013, 9999, 0, "Sleepy Dust", "Dust that puts heroes to sleep", 40, "sm", Element.none, St(StatusEffects.sleep, 8, 0.35, adversary, 3)),
            S(1014, 9999, 0, "Harden", "Hardens its hide", 35, "tp", Element.earth, B(GlobalModTypes.toughness, 1.3, 20, self, 1)),
            S(1015, 9999, 0, "Void Pulse", "A pulse of nothing that hurts every hero", 50, "sm", Element.@void, D(7)),
            S(1016, 9999, 0, "Run Away", "Makes a break for it", 20, "tp", Element.none, X(flee, self, 1, 1)),
            S(1017, 9999, 0, "Royal Decree", "Orders the whole board to strike", 45, "tp", Element.none, D(7), B(GlobalModTypes.damageAll, 1.15, 20, ally, 7)),
        };
    }

    /// <summary>
    /// Indexed by tier, so a row's tier must lie between 0 and 5 or S throws. For example, tier 3
    /// unlocks at class level 6 and tier 0 rows unlock at 0.
    /// </summary>
    static readonly int[] tierUnlockLevels = { 0, 2, 4, 6, 8, 10 };

    // kind: t(echnique)/s(pell), then p(hysical)/m(agical)/s (psionic)
    static SkillData S(int id, int classID, int tier, string name, string desc, float cooldown, string kind, Element element, params CombatEffect[] effects)
    {
        // For tier 3 this gives unlockClassLevel 6, firstLevelExpNeeded 40 and baseWindUpDelay
        // 0.8, while tier 0 gives 0, 10 and 0.5. kind needs at least two characters. The first
        // makes a spell on 's' and a technique otherwise. The second makes magical on 'm', psionic
        // on 's' and physical otherwise. So Tone Death's "ts" is a psionic technique and Mind
        // Blast's "ss" is a psionic spell. The icon is looked up in Resources at Icons/Skills/<id>
        // and is null when no sprite sits there.
        SkillData data = new SkillData(id)
        {
            classID = classID, skillName = name, description = desc, tier = tier, cooldown = cooldown,
            unlockClassLevel = tierUnlockLevels[tier], firstLevelExpNeeded = 10 + 10 * tier,
            baseWindUpDelay = 0.5f + 0.1f * tier, afterSkillDelayMult = 1f, element = element,
            skillType = kind[0] == 's' ? SkillType.spell : SkillType.technique,
            damageType = kind[1] == 'm' ? DamageType.magical : kind[1] == 's' ? DamageType.psionic : DamageType.physical,
            icon = Resources.Load<Sprite>("Icons/Skills/" + id)
        };
        // Spells attack with intelligence and techniques with aptitude, whatever their damage
        // type.
        data.effectiveStat = data.skillType == SkillType.spell ? Stats.intelligence : Stats.aptitude;
        // Only physical damage is met by toughness; magical and psionic both meet spirit. A
        // psionic technique such as Tone Death therefore pits aptitude against spirit.
        data.defenseStat = data.damageType == DamageType.physical ? Stats.toughness : Stats.spirit;
        // The effects were built by the helper calls in this same row, so changing them here
        // touches no other skill.
        for (int i = 0; i < effects.Length; i++)
        {
            // The skill's element overwrites whatever the helper left, so every effect of a skill
            // carries the same element, buffs and heals included.
            effects[i].element = element;
            // The effect is tagged as skill-sourced here. B also tags the Buff it attaches with
            // EffectSource.skill on its own.
            effects[i].effectSource = EffectSource.skill;
            // an effect shares its targets with the next one only when both aim at the same group
            effects[i].carryOverTargets = i + 1 < effects.Length && effects[i + 1].effectTargetType == effects[i].effectTargetType && effects[i + 1].targets == effects[i].targets;
        }
        // Effects are kept in row order, the same order the carryOverTargets links were worked out
        // in.
        data.skillEffects.AddRange(effects);
        return data;
    }

    /// <summary>
    /// General effect builder used by the other helpers and by rows with special effect types.
    /// amount2 goes to baseEffect2 and stays 0 unless it is passed, which only the Purify and
    /// Antidote rows do, both with 5.
    /// </summary>
    static CombatEffect X(CombatEffectType type, TargetType target, double amount, int targets, double amount2 = 0)
    {
        // The object initializer runs after the constructor, so baseEffect2 is the only field set
        // here beyond the four constructor arguments.
        return new CombatEffect(type, target, amount, targets) { baseEffect2 = amount2 };
    }

    static CombatEffect D(int targets)
    {
        // Damage effects always carry amount 1 against adversaries; only the target count differs
        // between rows, and S sets the element afterwards.
        return X(damage, adversary, 1, targets);
    }

    static CombatEffect H(double percent, TargetType target, int targets)
    {
        // The heal amount is the fraction exactly as the row gives it. Healing Light passes 0.2
        // with needsHealing and 1 target, while Clockwork Repair passes 0.2 with ally and 7.
        return X(heal, target, percent, targets);
    }

    static CombatEffect B(GlobalModTypes mod, double amount, float duration, TargetType target, int targets)
    {
        // The effect itself carries amount 1; the multiplier and duration live in the attached
        // Buff. Example: Pep Talk attaches damageRegular at 1.15 for a duration of 20 to 7 allies,
        // shown as a multiplier through xMultiplier.
        CombatEffect effect = X(buff, target, 1, targets);
        effect.AddBuff(new Buff(mod, amount, duration, 0, EffectSource.skill, UpgradeDisplayType.xMultiplier));
        return effect;
    }

    static CombatEffect St(StatusEffects status, float duration, double chance, TargetType target, int targets)
    {
        // The chance goes in the effect's amount and the duration goes in the attached
        // StatusEffect. Example: Bottle Smash's St(dazed, 8, 0.5, adversary, 1) yields amount 0.5
        // with a daze of duration 8.
        CombatEffect effect = X(inflictStatus, target, chance, targets);
        effect.AddStatus(new StatusEffect(status, duration, true));
        return effect;
    }
}
