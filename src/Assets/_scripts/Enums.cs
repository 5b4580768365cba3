/*
 * Declares the game's shared enumerations and integer id constants, which other scripts use as
 * keys, ids and switch labels. DisplayConversions turns several of them into display text, among
 * them Activities, Element, Rarity, Stats, SkillAlignment and RelicChargeMode. Most enums number
 * their members implicitly from zero in declaration order, so inserting, removing or reordering a
 * member changes the number of every later one. That matters wherever values are cast, compared or
 * kept as integers. Enums that set explicit numbers tie their members to ids named elsewhere.
 */
using UnityEngine;

public class Enums
{
    
}

// each tier run (mullets..mullets6, salvage1..15, ...) is contiguous and ascending
public enum ResourceType
{
    /// <summary>
    /// none is 0 and mullets is 1, and because each tier run follows its base name directly, tier n
    /// sits n - 1 places after it (ore3 is ore + 2). The order differs from ResourceBasicType (ooze
    /// before wood here, after ore there) and from GlobalModTypes, so a cast between these enums
    /// does not keep the meaning.
    /// </summary>
    none, mullets, mullets2, mullets3, mullets4, mullets5, mullets6, ooze, ooze2, ooze3, ooze4, ooze5, ooze6, wood, wood2, wood3, wood4, wood5, wood6,
    ore, ore2, ore3, ore4, ore5, ore6, gems, gems2, gems3, gems4, gems5, gems6, runestones, runestones2, runestones3, runestones4, runestones5,
    runestones6, prints, prints2, prints3, prints4, prints5, prints6, turds, turds2, turds3, turds4, turds5, turds6, mathFragments, marketCredits,
    particles, QuestCrest, airship1, airship2, airship3, airship4, airship5, airship6, salvage1, salvage2, salvage3, salvage4, salvage5, salvage6,
    salvage7, salvage8, salvage9, salvage10, salvage11, salvage12, salvage13, salvage14, salvage15, diving1, diving2, diving3, diving4, diving5,
    diving6, diving7, diving8, diving9, diving10, garden1, garden2, garden3, garden4, garden5, garden6, garden7, garden8, garden9, garden10, garden11,
    garden12, garden13, garden14, garden15, garden16, garden17, garden18, garden19, garden20, garden21, garden22, garden23, garden24, garden25,
    /// <summary>
    /// The three slot members close the enum at its highest values; GlobalModTypes also has
    /// equipmentSlot and materialSlot, but at unrelated numbers.
    /// </summary>
    garden26, garden27, garden28, garden29, garden30, equipmentSlot, materialSlot, usableSlot
}

// faction modifiers carry their faction's id (GameFeature.LevelUp casts them); procBerzerk..procStupid bound the status-inflicting properties (Combat.cs)
public enum GlobalModTypes
{
    /// <summary>
    /// Nine members after none carry explicit numbers, from fortress = 3 to dojo = 15, leaving 1,
    /// 2, 4, 8, 10 and 13 unnamed. From strength on, numbering continues implicitly from dojo, so
    /// strength is 16 and toughness 17. Inserting any member after dojo therefore moves every later
    /// value, including the procBerzerk..procStupid range.
    /// </summary>
    none, fortress = 3, blackSmith = 5, cowboy = 6, expedition = 7, blessingFac = 9, diver = 11, library = 12, garden = 14, dojo = 15, strength,
    toughness, intelligence, spirit, agility, perception, luck, aptitude, mulletude, maxHP, damage, block, allstats, startingHeroStats, xpHero,
    xpActivity, xpSkill, xpClass, xpFeature, xpFaction, xpAirship, talentPoints, damageAll, damageRegular, damageSkill, damagePhysical, damageMagical,
    damagePsionic, damageCrit, damageSplash, damageAOE, damageBoss, defendAll, defendRegular, defendSkill, defendPhysical, defendMagical,
    defendPsionic, defendCrit, defendSplash, defendAOE, defendBoss, chanceCrit, chanceCritRedux, chanceDodge, chanceDeflect, chanceDeflectRedux,
    chanceCanx, chanceCanxRedux, chanceSplash, chanceFullPierce, piercePercent, chanceBattleBoost, chanceCombatAmbush, chanceCombatSurprise,
    chanceFleeSuccess, chanceRareEnemy, targetingQuality, speedAttackExecution, speedAttackRecovery, speedSkill, speedHealing, speedRez,
    /// <summary>
    /// The inflict and resist runs name the statuses in the same order as StatusEffects
    /// berzerk..stupidified, with resist adding Unbalanced, but at different numbers. A status
    /// therefore converts by offset from the run's first member, e.g. bleed is berzerk + 1 and maps
    /// to inflictBerzerk + 1; a direct cast gives an unrelated value.
    /// </summary>
    skillCooldown, skillRecovery, rezDecrementSpeed, fleeTimerRedux, procBerzerk, inflictBerzerk, inflictBleed, inflictBlind, inflictBurn,
    inflictConfused, inflictDazed, inflictFear, inflictFrozen, inflictInept, inflictJinxed, inflictPoison, inflictSeal, inflictSleep, inflictSlow,
    inflictStoned, inflictStupidified, inflictStatusChance, procStupid, resistAllStatus, resistBerzerk, resistBleed, resistBlind, resistBurn,
    resistConfused, resistDazed, resistFear, resistFrozen, resistInept, resistJinxed, resistPoison, resistSeal, resistSleep, resistSlow, resistStoned,
    /// <summary>
    /// The spawn run skips Inept and Unbalanced and uses spawnStupid, so offsets from StatusEffects
    /// line up only through spawnFrozen.
    /// </summary>
    resistStupidified, resistUnbalanced, spawnBerzerk, spawnBleed, spawnBlind, spawnBurn, spawnConfused, spawnDazed, spawnFear, spawnFrozen,
    spawnJinxed, spawnPoison, spawnSeal, spawnSleep, spawnSlow, spawnStoned, spawnStupid, spawnRandom, spawnRandomNeg, spawnRandomPos,
    itemEffectiveness, itemDuration, itemUseSpeed, itemRecoveryTime, itemItemCooldown, heroItemCooldown, itemConsumeChance, itemDupeChance,
    itemStackSize, dropChanceAll, dropChanceEquip, dropChanceMat, dropChanceUsable, combatRewards, combatMullets, combatOoze, equipmentRarity,
    /// <summary>
    /// The mullets run stops at mullets5, one short of ResourceType's mullets6, while the other
    /// resource runs here reach tier 6. Each run is followed by its all* member.
    /// </summary>
    platMulletChance, roamerBoost, eventBoost, adventureSpeed, discoveryProgress, mullets, mullets2, mullets3, mullets4, mullets5, allMullets, ooze,
    ooze2, ooze3, ooze4, ooze5, ooze6, allOoze, wood, wood2, wood3, wood4, wood5, wood6, allWood, ore, ore2, ore3, ore4, ore5, ore6, allOre, gems,
    gems2, gems3, gems4, gems5, gems6, allGems, runestones, runestones2, runestones3, runestones4, runestones5, runestones6, allRunestones, prints,
    prints2, prints3, prints4, prints5, prints6, allPrints, turds, turds2, turds3, turds4, turds5, turds6, allTurds, mathFragments, resourceCap,
    allFortressProduction, allBlacksmithResources, allDungeonResources, allGardenResources, allAirshipResources, salvageTierBoost, buildSpeed,
    buildEfficiency, buildingSpace, concurrentBuildMult, workerMax, workerGainTime, workerEffectiveness, foremanLearnSpeed, fortressUpgPoints,
    /// <summary>
    /// heroHireCost and hireHeroRefreshRate are among the members that FormatBonusForDisplay treats
    /// as lower-is-better and shows as a reciprocal; adding a new member of that kind needs a case
    /// there too.
    /// </summary>
    heroHireCost, hireHeroRefreshRate, heroRarity, heroAdvSpeedActyBoost, heroGatherActyBoost, heroBuildActyBoost, heroSmithActyBoost,
    heroResearchActyBoost, heroExpedActyBoost, heroArtifactActyBoost, heroBlessingActyBoost, heroAlchemyActyBoost, heroApothActyBoost,
    heroGardenActyBoost, heroDojoActyBoost, heroRelicActyBoost, heroTavernActyBoost, heroLiaiseActyBoost, heroOozeCollectActyBoost,
    blacksmithAllCosts, blacksmithUpgPoints, craftCost, craftRarity, craftingSpeed, enhanceCost, enhanceQuality, fusionCost, fusionQuality,
    fusionSpeed, rerollQuality, freeRerollChance, artifactPower, artifactUpgCost, artUpgradePoints, artChargeAll, artChargeRed, artChargeBlue,
    artChargeGreen, artChargeYellow, artChargePurple, artChargeOrange, artChargeWhite, artChargeBlack, artDischargeEff, artOffColorCharge,
    artOverchangeSpeed, artSlotChargeCapacity, artSlotChargeSpeed, expedCost, expedMaxDistance, expedRarity, expedRewards, expedSpeed, expedSuccess,
    expedUpgPoints, researchSpeed, researchEfficiency, researchPower, researchFundingCap, researchFundingEff, researchPoolCap, researchReservesCap,
    researchTeamUpgPoints, blessingCost, blessingDuration, blessingPower, blessingSlot, offeringSlot, libraryXpBoost, studySpeed, studyEffect,
    gardenBoost, gardenEngineeringSpeed, gardenGrowthCycleTime, gardenHarvestAmount, gardenPrepTime, gardenReplantTime, gardenSoilSturdiness,
    dojoTrainSpeed, dojoRepairSpeed, dojoActivitySpeed, alchAllCost, alchAllSpeed, alchMaxVatCapacity, alchTransmuteCost, alchTransmuteExchange,
    alchTransmuteSpeed, alchTransmogrifyCost, alchTransmogrifyExchange, alchTransmogrifySpeed, apothBrewCost, apothBrewSpeed, apothCreditBonus,
    apothDistillEff, apothDistillSpeed, apothPurchDiscount, apothRestockSpeed, apothStockQty, apothStorageCost, apothStorgeSpace, apothUpgradePoints,
    bazaarDisposal, bazaarExchangeRate, bazaarPurchDiscount, bazaarPurchQuality, bazaarPurchQuantity, bazaarPurchSelection, bazaarRestockSpeed,
    bazaarTradeResetSpeed, bazaarUpgradePoints, diveBoost, diveCombatPower, diveFeatureXP, diveHeroXP, diveNormalRewards, diveSpecialRewards,
    diveSpeed, diveTimeFloor, diveTimeIncreasePerCompetion, diveUpgPoints, numDivers, dungeonCooldown, dungeonEventSuccess, dungeonEventFailRedux,
    dungeonTicketChance, startingDungeonTickets, secretMapDiscoveryChance, secretMapEnemyNerf, secretMapTravelSpeed, infPortalEnemyGrowth,
    infPortalEntryCost, infPortalFewerEnemies, portalSuccessChance, trialDifficulty, airshipDamage, airshipDefense, airshipManueverability,
    airshipRam, airshipRepair, questExtraRewardsChance, questFlushRegenSpeed, questNewGenChance, questRarity, questRequirements, factionBenefits,
    factionBoost, factionDrawbacks, relicActivateCooldown, relicCharge, relicDrawbackReduce, relicEquipCooldown, relicPower, relicProduction,
    relicTriggerTime, relicUpgPoints, intervention, interventionExecutionSpeed, interventionPointRegen, maxInterventionPoints, prestigePoints,
    equipmentSlot, materialSlot, unlock, random
}

public enum Feature
{
    /// <summary>
    /// none is 0, so a default or unassigned Feature reads as none.
    /// </summary>
    none, adventure, inventory, fortress, tavern, blacksmith, artifacts, expedition, research, blessings, library, alchemy, apothecary, bazaar,
    marketplace, armory, garden, dojo, dungeonDiving, relics, quests, factions, talents, achievements, cartographer, infinityPortals, airships,
    fishing, mulleteria, particles, consumableSlots, exploreBagSlots, materialSlots
}

public enum ModType { flat, mult }

public enum Consequences
{
    none, advance, retreat, rest, shortcut, teleport, revealMap, enemies, ambushed, surprise, miniboss, boss, cursedChestBattle, repelEnemies,
    buffEnemies, weakenEnemies, statusEnemies, buffHeroes, statusHeroes, boost, damage, halveAux, quarterAux, payToll, payCheaperToll, spendResource,
    voidCost, voidItem, voidResource, getItem, getResource, smallTreasure, bigTreasure, randomTreasure
}

public enum SettingType
{
    /// <summary>
    /// Unknown is 0, the value that an unassigned SettingType holds.
    /// </summary>
    Unknown, autoSave, leanTween, hints, lowPopups, medPopups, generalPopup, adventurePopup, inventoryPopup, tavernPopup, factionPopup, fortressPopup,
    questPopup, cheevPopup, armoryPopup, alchemyPopup, apothecaryPopup, bazaarPopup, blacksmithPopup, artifactPopup, expedPopup, researchPopup,
    blessingPopup, divingPopup, libraryPopup, gardenPopup, dojoPopup, relicsPopup, alchemyAlert, apothAlert, artifactAlert, blessingAlert,
    gardenAlert, libraryAlert, researchAlert, advBoostActive, autoClickRoamers, autoRunOverworld, autoRunSecret, cheatsEnabled, mulleteriaConfBox,
    showDPS
}

// MapNode.SelectMap(int) takes these numbers
public enum MapType { none, overworld, dungeon, secret, tunnel, infinity, trial }

public enum Stats
{
    /// <summary>
    /// StatDisplayText labels maxHP..mulletude and sends none and all to its fallback text, while
    /// StatDescriptionText covers every member.
    /// </summary>
    none, maxHP, damage, block, strength, toughness, intelligence, spirit, agility, perception, luck, aptitude, mulletude, all
}

/// <summary>
/// The four families are 0..3 in the same order as the TalentTree family ids, which step by 2000
/// from 1000. Family f therefore has talent id 1000 + 2000 * f, e.g. Rogue (2) gives 5000.
/// </summary>
public enum ClassFamily { Brawler, Engineer, Rogue, Magus }

// ascending: emblems are items 10000 + rarity, quests roll (Rarity)(9 - i)
public enum Rarity { crappy, common, uncommon, rare, uber, epic, legendary, mythic, divine, awesome }

public enum Activities
{
    /// <summary>
    /// DisplayConversions.ActivityName has a label for every member except waitingForTrial, which
    /// gets its default text; a new member needs a case there.
    /// </summary>
    idle, adventure, gather, build, forge, research, expedition, artifacts, blessing, study, alchemy, apothecary, garden, dojo, dungeonDive, relics,
    tavern, liaise, oozeCollecting, maps, sail, waitingForTrial
}

// stored as Metric ids (Metrics.GetMetric)
public enum MetricType
{
    /// <summary>
    /// NotUsed takes 0, so kills is 1 and a default MetricType is NotUsed. The names
    /// common..awesome repeat Rarity's names without crappy, at values unrelated to Rarity's, so
    /// the two enums map by name and not by cast.
    /// </summary>
    NotUsed, kills, attacks, damageDealt, damageTaken, critsLanded, critsTaken, misses, dodges, heroDeflects, enemyDeflects, overkills, deaths,
    partyWipes, partyWipesToday, enemiesFled, splashesDealt, splashesReceived, skillUsed, itemsUsed, itemDamage, hpRestored, statusEffectsGiven,
    statusEffectsHad, buffsGiven, buffsHad, interventions, completions, incomplete, percentDiscovered, tilesExplored, events, roamers, roamerLast,
    roamerStreak, mapUnlockAttempts, diveCompletions, ticketsEarned, ticketsSpent, unusedTickets, trialAttempts, trialComplete, durationTotal,
    durationCurrent, durationLast, durationBest, durationOffline, equipmentDropped, matsDropped, usablesDropped, autoSalvage, common, uncommon, rare,
    uber, epic, legendary, mythic, divine, awesome, gainCombat, gainExped, gainRoamer, gainOther, exp, spent, count, used, bought, traded, donated,
    disposed, crafted, brewed, concentrated, diluted, totalHarvests, largestHarvest, longestHarvest, bioengineeringTime, buildTime, prestigePoints,
    allTimePrestigePoints, timesPrestiged, storedLevels, storedClassLevels, storedSkillLevels, storedActivityLevels, combinedLevel
}

// indexes HintBox.arrows; none has no arrow
public enum ArrowDirection { up, upRight, right, downRight, down, downLeft, left, upLeft, none }

public enum QuestType
{
    /// <summary>
    /// usable is 0 and is therefore the value of an unassigned QuestType.
    /// </summary>
    usable, material, dungeonEventSuccess, dungeonEventFail, dungeonTickets, dungeonTiles, overworldCompletions, clickRoamers, crit, dodge, deflect,
    resource, delay, useItems, useSkills, splashTimes, statusEnemies, statusSelf, gainEquipment, killAny, kill, infintyBattles, alchemyConvert, brew,
    donate, distill, storage, marketplacePurchase, disposal, trade, reroll, enhance, craft, fuse, salvage, research, blessed, dungeonDives, harvest,
    login, cancel, concentrate, intervene, stance, targetEnemies, equipment
}

public enum StatusEffects
{
    /// <summary>
    /// none is 0. The members berzerk..stupidified set the order that the GlobalModTypes inflict
    /// and resist runs follow, so reordering them here breaks offset conversions into those runs.
    /// </summary>
    none, berzerk, bleed, blind, burn, confused, dazed, fear, frozen, inept, jinxed, poison, seal, sleep, slow, stoned, stupidified, unbalanced, lure,
    barrier, haste, regen, thorns, awesomified, blessed, inspired, sharpsight, random, randomNegative, randomPositive
}

public enum CombatantType { None, Hero, Enemy, Animal, Turret, Banner, Totem, MedicTent }

/// <summary>
/// all is 0, and the colors follow in the same order as the GlobalModTypes artCharge runs and
/// DiverUpgradeTypes artChargeRed..artChargeBlack. In DiverUpgradeTypes the last digit of the id is
/// the color minus one, e.g. green (3) is 10312.
/// </summary>
public enum ArtifactColor { all, red, blue, green, yellow, purple, orange, white, black }

public enum PrestigeUpgradeType
{
    /// <summary>
    /// air..water follow Element's order from air to water, but at 21..30 instead of 1..10, so an
    /// element maps here as air + (element - Element.air). The stat members also come in a
    /// different order from Stats (damage is 1 here and 2 there), so no cast between the two holds.
    /// </summary>
    passive, damage, block, maxHP, strength, toughness, intelligence, spirit, aptitude, perception, agility, mulletude, luck, chanceCrit, damageCrit,
    chanceDodge, damageSplash, chanceCanx, speedRez, startXp, talentPoints, air, awesome, earth, fire, holy, lightning, pizza, stupid, @void, water,
    damageRegular, damageSkill, damagePhysical, damageMagical, damagePsionic, damageAOE, damageBoss, defendRegular, defendSkill, defendPhysical,
    defendMagical, defendPsionic, defendCrit, defendSplash, defendAOE, defendBoss, chanceSplash, chanceDeflect, speedHealing
}

public enum ExpedType
{
    /// <summary>
    /// none is 0 and any is 1; the specific expedition kinds follow from 2.
    /// </summary>
    none, any, sewer, tomb, artifact, craftRecipe, research, trollTower, mystery, airshipParts, barn, crestQuest, depot, joyride, lair, maps,
    platMullets, ritualSite, ruins, stump, treasure, well
}

public enum EventType
{
    /// <summary>
    /// random is 0, so an unassigned EventType reads as random.
    /// </summary>
    random, enemies, miniboss, boss, activityBoost, airship, skillCooldowner, blacksmith, boost, breakpots, burialGround, consumables, dungeon,
    enemyDebuff, healer, rummage, tavernRefresh, teacher, training, treasure
}

public enum FadeMode
{
    none, popupBox, cheevePopupBox, exploreMessage, hit, attack, helperAttack, crit, dodge, delay, canx, splash, explode, heal, rez, buff, cleanse,
    status, stance, skill, element, thorns, dead, cooldownGood, cooldownBad, cooldownItem, executeCombatAttack, executeCombatBomb, executeCombatDodge,
    executeCombatCrit, combatStartGrower, combatAttack, combatBomb, combatCanx, combatCrit, combatDefend, combatDelay, combatDodge, combatHeal,
    combatSkillCooldown, combatItemCooldown, combatNegStatus, combatPosStatus, combatAir, combatEarth, combatFire, combatLightning, combatWater
}

public enum CombatStatus { waitingForTurn, attacking, casting, defending, usingItem, waiting, fleeing, fled, dead }

// flat is 0: GlobalModifier.BuildValue tests upgDisplayType == 0
public enum UpgradeDisplayType { flat, flatDecimal1, flatDecimal2, percent, percentDecimal1, xMultiplier, reduxPercent, time }

// node ids: DungeonDivers.cs, DiverUpgradeNode.cs and the unlockNodeRequired lists name them by number
public enum DiverUpgradeTypes
{
    /// <summary>
    /// Every member has an explicit id, grouped by thousands (1000s, 2000s, 3000s, 5000s and
    /// 7000s), and no two share a value, so an id converts back to exactly one name. A new member
    /// needs its own unused number: left without one it takes the previous value plus one, so one
    /// placed after artChargeAll would get 1031, already artifactUpgradeCost. The value 0 is no
    /// member, and a default DiverUpgradeTypes matches no name.
    /// </summary>
    genericDiverUpgrade = 1, dungeonResourceIncrease = 1000, dungeonResourceIncrease2 = 1010, dungeonBlacksmithResourceIncrease = 1020,
    dungeonBlacksmithResourceIncrease2 = 1021, dungeonBlacksmithtierIncrease = 1022, dungeonBlacksmithCraftSpeed = 1023,
    /// <summary>
    /// artChargeRed..artChargeBlack sit at 10310..10317, outside the four-digit groups, while
    /// artifactUpgradeCost keeps 1031.
    /// </summary>
    dungeonBlacksmithRarity = 1024, dungeonBlacksmithUpgradePoints = 1025, blacksmithFusionQuality = 1026, artChargeAll = 1030, artChargeRed = 10310,
    artChargeBlue = 10311, artChargeGreen = 10312, artChargeYellow = 10313, artChargePurple = 10314, artChargeOrange = 10315, artChargeWhite = 10316,
    artChargeBlack = 10317, artifactUpgradeCost = 1031, artifactSlotChargeSpeed = 1032, artifactPower = 1033, artifactSlot1 = 1034,
    artifactSlot2 = 1035, expeditionSpeed = 1040, expeditionCost = 1041, expeditionMaxDistance = 1042, expeditionRewards = 1043,
    expeditionSuccess = 1044, expeditionUpgradePoints = 1045, apothSpace = 2000, apothBuildSpeed = 2010, apothWorkerGainTime = 2011,
    apothWorkerEfficiency = 2012, apothWorkerMax = 2013, apothBuildEfficiency = 2020, apothResourceCap = 2021, apothForemanLearnSpeed = 2022,
    apothMaxInterventionPoints = 2030, apothInterventionExecutionSpeed = 2031, apothInterventionPointRegen = 2032, moreDivers1 = 2040,
    diveDuration = 3000, diveIncrease = 3010, diveFloor = 3020, diveDuration2 = 3021, diveDuration3 = 3022, diveAdventuringSpeed = 3030,
    diveSecretMapTravelSpeed = 3040, diveSecretMapDiscoveryChance = 3041, diveSecretMapStats = 3042, diveEventSuccess = 3050,
    diveEventTicketChance = 3051, diveStartingTickets = 3052, diveProbeEnemies = 3060, diveEntryCost = 3061, diveEnemyGrowthRate = 3062,
    moreDiversCompTab = 5000, talentPoints = 5010, xpGainsAll = 5020, xpGains7 = 5021, xpGains7_1 = 5022, xpGains7_2 = 5023, xpGainsAll_3 = 5024,
    xpGainsAll_4 = 5025, combatBonus1 = 5030, combatBonus2 = 5031, combatBonus9 = 5032, combatBonus6 = 5033, combatBonus3 = 5034, combatBonus4 = 5035,
    combatBonus5 = 5036, combatBonusDef1 = 5040, combatBonusDef2 = 5041, combatBonusDef1_7 = 5042, combatBonusDef1_8 = 5043, combatBonusDef3 = 5044,
    combatBonusDef4 = 5045, combatBonusDef5 = 5046, dungeonStandardResourceIncrease = 7000, dungeonStandardResourceIncrease2 = 7010,
    dungeonBoonMath = 7011, dungeonBoonApothCredits = 7012, oozeFocus = 7020, oozeFocus2 = 7021, oozeFocus3 = 7022, oozeFocus4 = 7023,
    oozeFocus5 = 7024, oozeFocus6 = 7025, oozeFocusAll = 7026, woodFocus = 7030, woodFocus2 = 7031, woodFocus3 = 7032, woodFocus4 = 7033,
    woodFocus5 = 7034, woodFocus6 = 7035, woodFocusAll = 7036, mulletsFocus = 7040, mulletsFocus2 = 7041, mulletsFocus3 = 7042, mulletsFocus4 = 7043,
    mulletsFocusAll = 7044, oreFocus = 7050, oreFocus2 = 7051, oreFocus3 = 7052, oreFocus4 = 7053, oreFocus5 = 7054, oreFocus6 = 7055,
    oreFocusAll = 7056, gemsFocus = 7060, gemsFocus2 = 7061, gemsFocus3 = 7062, gemsFocus4 = 7063, gemsFocus5 = 7064, gemsFocus6 = 7065,
    gemsFocusAll = 7066, runestonesFocus = 7070, runestonesFocus2 = 7071, runestonesFocus3 = 7072, runestonesFocus4 = 7073, runestonesFocus5 = 7074,
    runestonesFocus6 = 7075, runestonesFocusAll = 7076, printsFocus = 7080, printsFocus2 = 7081, printsFocus3 = 7082, printsFocus4 = 7083,
    printsFocus5 = 7084, printsFocus6 = 7085, printsFocusAll = 7086, expeditionHireBoost = 7100, moreDivers2 = 7120, questCreststAdded = 7130
}

public enum IncreaseType { additive, multiplicative, exponential }

public enum Element { none, air, awesome, earth, fire, holy, lightning, pizza, stupid, @void, water }

public enum DungeonEventType
{
    none, normalEnemies, miniBoss, finalBoss, randomMapEvent, ticket, secretPassage, teleport, statue, orb, crystal, cursedChest, sarcophagus,
    resourceTrader, equipmentVendor, mysteryDude, campsite, distractedEnemies, trap, investigateNoise, bridgeCrossing
}

public enum ItemType { equipment, consumable, material, special }

public enum HeroPassiveType
{
    /// <summary>
    /// adventureBoost is 0, so an unassigned HeroPassiveType reads as adventureBoost rather than an
    /// empty value. The affinity and attack runs list the elements in Element's order without none.
    /// </summary>
    adventureBoost, affinityAir, affinityAwesome, affinityEarth, affinityFire, affinityHoly, affinityLightning, affinityPizza, affinityStupid,
    affinityVoid, affinityWater, alchemyBoost, apothecaryBoost, artifactBoost, attackAir, attackAwesome, attackEarth, attackFire, attackHoly,
    attackLightning, attackPizza, attackStupid, attackVoid, attackWater, blessingBoost, buildBoost, canxChance, craftBoost, deflectChance,
    divingBoost, dojoBoost, dungeonEventBoost, effectiveSkills, expedBoost, factionBoost, fasterHealing, fasterItems, fasterRes, fasterSkillCooldown,
    fasterSkillExecution, gardenBoost, gatherBoost, growthAgi, growthAllStats, growthApt, growthAtt, growthDef, growthHP, growthInt, growthLuck,
    growthMul, growthPer, growthSpt, hairy, leecher, lessBadStatus, moreActivityXP, moreBlockStat, moreClassXP, moreCritDamage, moreCrits,
    moreDamageStat, moreDodge, moreGoodStatus, moreItemEffect, moreRegDamage, moreSkillDamage, moreSkillXP, moreTalentPoints, moreXP,
    oozeCollectBoost, pierceChance, piercePercent, quester, reduceItemCooldownOnHit, reduceSkillCooldownOnHit, reduxRegDamage, reduxSkillDamage,
    relicBoost, relicCharge, researchBoost, slimy, splashChance, studyBoost, tavernBoost
}

/// <summary>
/// This order (wood, ore, ooze) and the name blueprints differ from ResourceType's ooze, wood, ore
/// and prints, so the two map by name.
/// </summary>
public enum ResourceBasicType { mullets, wood, ore, ooze, gems, runestones, blueprints, turds, other }

// ascending: Quester compares tier >= weekly
public enum QuestTier { daily, weekly, monthly }

public enum RoamerType
{
    random, resupplyMinigame, HP, treasure, mullets, exploreSpeed, buff, combatRewards, monster, mapFragment, damage, blackmithMats, cooldown,
    artifactCharge, newEvent, exped, material, research, medicalTent, diver, statusEffect, garden, consumable, turret, equipment, banner, particle,
    animal, totem
}

public enum RelicChargeMode
{
    /// <summary>
    /// RelicChargeModeString labels every member except hits and overworldsCompleted, which get its
    /// "Derp!" fallback.
    /// </summary>
    activityXP, artifactCharge, critsDealt, critsReceived, damageDealt, damageReceived, deflectsEnemy, deflectsHero, divesCompleted, dodge,
    dungeonEventFail, dungeonEventNeutral, dungeonEventSuccess, expedDistance, expedFailure, expedSuccess, featureXP, gainEquipment, gainMaterial,
    gainUsable, heroXP, hits, hpHealed, hpRegenerated, kills, miss, overworldsCompleted, plantsGrown, skillUse, skillXP, slurryConsumed,
    splashesDealt, splashesReceived
}

public enum EnemyType { normal, rare, minion, miniboss, boss }

public enum MapTerrainType
{
    grass, forest, dirt, desert, lakes, swamp, mountains, snow, cave, lava, slime, city, building, chess, dungeon, trial
}

public enum MapModifier
{
    strongerEnemies, strongerBosses, moreBosses, fewerEvents, fewerRoamers, lowerHpRegen, noBlock, noItems, noSkills, only1hero, only2heroes,
    only3heroes, only4heroes, slowerRegAttackRecovery, slowerSkillCooldown, slowerSkillExecution, slowerSkillRecovery
}

public enum Unlocks
{
    none, mullets, resources, equipment, inventory, activities, classes, skills, talents, formations, workers, queuedBuilds, factions, combatHelpers,
    interventions, particles, prestige, infinityPortals, autoBlessingRenew
}

public enum GardenPlotFunction { none, grow, transition, replant, engineer }

public enum PurchaseType { dragonMullet }

public enum ApothecaryMode { none, purchase, brew, distill, donate, storage, upgrades, database }

// native..opposed index ClassData.skillCooldownMod (Skill.cs, SkillManager.cs)
public enum SkillAlignment { native, aligned, halfAligned, adjacent, halfOpposed, opposed, none }

public enum AudioTrack
{
    /// <summary>
    /// overworld..trial keep MapType's order from overworld to trial but sit 16 higher, e.g.
    /// MapType.dungeon (2) and AudioTrack.dungeon (18).
    /// </summary>
    mainMenu, overview, settings, heroes, inventory, fortress, marketplace, blacksmith, artifacts, expedition, research, blessings, dungeonDiving,
    library, garden, dojo, mapSelection, overworld, dungeon, secret, tunnel, infinity, trial, tavern, portals, faction, beastiary, resupply, boss,
    wipeout
}

public enum BlessingBonusType
{
    stat, resource, damage, damageReduction, healing, xp, advCombat, misc, dropRate, rarity, feature, airshipStuff
}

public enum CombatEffectType
{
    damage, heal, drain, bomb, buff, delay, flee, inflictStatus, cleanseNegStatus, cleansePosStatus, resurrect, syphonRez, skillCooldown,
    syphonCooldown, timeWarp, exploreBoost, resourceDump, summonAnimal, summonBanner, summonMedical, summonTotem, summonTurret, random
}

/// <summary>
/// Event, unlike event, is not a keyword, so it needs no @ prefix.
/// </summary>
public enum EffectSource { skill, item, talent, stance, roamer, combatRoamer, combatHelper, intervention, Event }

public enum DamageType { none, physical, magical, psionic }

public enum BazaarMode { none, purchase, trade, dispose, upgrades, database, emblem }

public enum ResourceSuperType { basic, rare, premium, particle, salvage, plant, dungeonDiver, airship }

/// <summary>
/// none is 0, so an unassigned EquipSlot holds no slot.
/// </summary>
public enum EquipSlot { none, weapon, shield, head, chest, legs, feet, accessory }

public enum DamageSource { regular, skill, item, splash, statusEffect, roamer, intervention, mapEvent }

public enum BlessingCostType { basicResource, material, consumable, blacksmithResource, rareMaterial, plant, equipment }

public enum TargetType
{
    self, ally, adversary, everyone, everyoneExceptSelf, allyPartyExceptSelf, needsHealing, needsRez, allyStatusCleanse, adversaryStatusCleanse
}

/// <summary>
/// Production multiplies a per-second value by 60, 3600 or 86400 for these settings and adds no
/// suffix for none.
/// </summary>
public enum TimePerSettings { none, perMinute, perHour, perDay }

public enum BookType { account, hero, all }

public enum BlacksmithMode { None, Craft, Salvage, Upgrade, Reroll, Enhance, Fusion, Database }

public enum BattleActions { none, attack, defend, wait, skill, item }

public enum ArmoryMode { purchase, sell, storage }

public enum CombatPriority { Standard, LowHP, Strong, Buffer, AOE }

public enum DojoActivity { vacant, inUse, repairing }

// achievement group ids (CheckCheevProgress(int))
public static class AchievementType
{
    public const int prestigePoints = 710, prestige0Points = 720, apothCreditGain = 5140, apothBrewGain = 5150, apothGainBought = 5160, apothStorage = 5190,
        apothStorageSpend = 5210, apothGainConcentrated = 5230;
}

// achievement group ids (CheckCheevProgress(int))
public static class Achievements
{
    /// <summary>
    /// Type is nested inside Achievements, so callers write Achievements.Type.Trade.
    /// </summary>
    public static class Type { public const int Marketcredits = 5220, Trade = 5240; }
}

// achievement group id of class levels (CheckCheevProgress(int))
public static class Cheevo { public const int acquire = 530; }

// talent ids of the class-family talents (Hero.GetTalent(int))
public static class TalentTree { public const int familyBrawler = 1000, familyEngineer = 3000, familyRogue = 5000, familyMagus = 7000; }

// building ids (Fortress.GetBuilding(int))
public static class BuildingName { public const int greenGarden = 48, dojo = 49; }

// hint ids (Player.GetHint(int))
public static class HintName { public const int dojoWelcome = 740, dojoAssignHero = 744, dojoTrainingProgress = 747; }

// class ids (ClassDB.GetClass(int)): class 0, the noob, has the third passive that reveals dungeon rooms
public static class ClassName { public const int Explorer = 0; }

// the upgrade type of the relic capacity upgrade (relic feature upgrade 103, "Pretty Pedestals")
public static class UpgradeType { public const GlobalModTypes Capacity = GlobalModTypes.unlock; }

public enum SkillType { technique, spell }

public enum BuildingType { Producer, Special }

public enum DungeonAutomationStatus { waitingToMove, waitingForChoice, waitingForResult }

// research ids (ResearchLab.UnlockResearch)
public enum UnlockableResearch
{
    /// <summary>
    /// Every member has an explicit id and none is 0, so an unassigned UnlockableResearch matches
    /// no name.
    /// </summary>
    forgeHammerGrade3 = 38, forgeAnvilGrade4 = 40, refinerGrade2 = 41, refinerGrade3 = 42, barracksExpander = 45, wildPlants = 54,
    ascensionGrade1 = 61, ascensionGrade2 = 62, ascensionGrade3 = 63, ascensionGrade4 = 64
}

public enum BattleStance { balanced, smash, fire, lightning, stone, smoke, utility, meditative }

// upgrade ids of the sanctum building
public enum PrestigeSanctumUpgrades { prestigePointUpgrade, prestigeHeroRarityCost, prestigeMule, prestigeRaisePassive }

public enum AlchemyMode { none, transmute, transmogrify }

public enum EventResult { Neutral, Success, Failure }

public enum ResearchSlotType { available, active }

public enum UnlockType { expedition }

// Mech and Undead are tested in combat; the others are EnemyDB's kinds
public enum EnemyFamily { Humanoid, Beast, Slime, Insect, Plant, Elemental, Undead, Mech }

public enum SkillLoudoutMode { none }

public enum ItemUseScope { local, Global }

// research ids
public enum ResearchNames { prestigePoints2222 = 2222 }

// building ids (Fortress.GetBuilding)
public enum Buildings { track = 70, prestigeSanctum = 71 }

public enum WeaponType { Melee }

public enum DataType { backpack }

// general alert ids (OverviewManager.ClearGeneralAlert)
public enum OverviewButtonTypes { adventure = 1 }
