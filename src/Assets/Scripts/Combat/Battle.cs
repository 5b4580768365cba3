/*
 * Builds one combat encounter and its opening state. The random constructor copies the party's
 * heroes and chooses an enemy count from event type, map, wave and event level. It then generates
 * the enemies, with two minions for a boss, and applies map-specific boosts. The scripted
 * constructor spawns one fixed enemy instead. Both constructors then call
 * DetermineBattleAgilityMods, which averages the agility pools filled during generation, and
 * SetupCombatParticipants, which uses that average and the initiative mods to give every combatant
 * a starting timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Battle
{
    public GameManager GM;
    public List<Character> battleCharacters = new();

    public List<Hero> battleHeroes = new();
    public List<Enemy> battleEnemies = new();

    /// <summary>
    /// This is the starting timer for a combatant whose agility equals the battle average. More
    /// agile combatants get less.
    /// </summary>
    public float baseBattleTimer = 4f;

    public bool ambushed;
    public bool preemptiveStrike;

    public float duration;
    /// <summary>
    /// Multiplies every hero's starting timer; DetermineBattleAgilityMods can raise it to 1.25 or
    /// 1.3.
    /// </summary>
    private float heroInitiatveMod = 1;
    private float enemyInitiativeMod = 1;

    public double damageTaken;
    public double damageInflicted;
    public int skillsUsed;
    public int itemsUsed;

    public double heroAgilityPool;
    public double enemyAgilityPool;
    public double avgBattleAgility;

    public List<Character> runAwayCharHoldList = new();

    public Battle(EventType type, double eventLevel, Party party, GameManager GM, double difficultyBoostValue = 1)
    {
        // Must be set first because GenerateNewRandomEnemy reads the GM field.
        this.GM = GM;

        foreach (Hero hero in party.heroes)
        {
            hero.pendingSkill = null;
            battleHeroes.Add(hero);
        }

        heroAgilityPool = party.GetCombinedStat(Stats.agility);

        int numberOfMobs = 0;
        EnemyType encounterType = EnemyType.normal;
        int specificEnemyId = 0;

        switch (type)
        {
            case EventType.enemies:
                if (GM.adventureMgr.curMap.mapType == MapType.infinity)
                {
                    if (GM.adventureMgr.curMap.currentWave < 10)
                    {
                        // Random.Range with int arguments excludes the upper bound, so these give
                        // 4–7, 5–7 and 6–7 enemies.
                        numberOfMobs = UnityEngine.Random.Range(4, 8);
                    }
                    else if (GM.adventureMgr.curMap.currentWave < 25)
                    {
                        numberOfMobs = UnityEngine.Random.Range(5, 8);
                    }
                    else
                    {
                        numberOfMobs = UnityEngine.Random.Range(6, 8);
                    }

                    // The part of the global mod above 1, capped at 0.67, is the chance to spawn
                    // one enemy fewer.
                    double fewerEnemyBonus = GM.GetGlobalModValue(GlobalModTypes.infPortalFewerEnemies) - 1;
                    if (fewerEnemyBonus > 0.67)
                    {
                        fewerEnemyBonus = 0.67;
                    }

                    if (CustomFunctions.GetRandomNumber() < fewerEnemyBonus)
                    {
                        numberOfMobs--;
                    }
                }
                else
                {
                    // The roll's upper bound grows with eventLevel, which shifts results toward
                    // larger counts. At level 50 the range is 0 to 1.5, and every roll above 0.97
                    // gives seven.
                    double randomNumber = CustomFunctions.GetRandomNumber(0, 1 + (eventLevel * 0.01));
                    if (randomNumber <= 0.04)
                    {
                        numberOfMobs = 1;
                    }
                    else if (randomNumber <= 0.37)
                    {
                        numberOfMobs = 2;
                    }
                    else if (randomNumber <= 0.64)
                    {
                        numberOfMobs = 3;
                    }
                    else if (randomNumber <= 0.81)
                    {
                        numberOfMobs = 4;
                    }
                    else if (randomNumber <= 0.91)
                    {
                        numberOfMobs = 5;
                    }
                    else if (randomNumber <= 0.97)
                    {
                        numberOfMobs = 6;
                    }
                    else
                    {
                        numberOfMobs = 7;
                    }

                    // Low levels cap the count: below level 2 at most three enemies, below 3 at
                    // most four, and below 4 at most six.
                    if (eventLevel < 2 && numberOfMobs > 3)
                    {
                        numberOfMobs = 3;
                    }
                    else if (eventLevel < 3 && numberOfMobs > 4)
                    {
                        numberOfMobs = 4;
                    }
                    else if (eventLevel < 4 && numberOfMobs > 6)
                    {
                        numberOfMobs = 6;
                    }

                    // Away from the overworld, a lone enemy becomes a pair.
                    if (GM.adventureMgr.curMap.mapType != MapType.overworld)
                    {
                        if (numberOfMobs == 1)
                        {
                            numberOfMobs = 2;
                        }
                    }
                }
                break;
            case EventType.miniboss:
                numberOfMobs = 1;
                encounterType = EnemyType.miniboss;
                specificEnemyId = GM.adventureMgr.curMap.currentWaveBossOrMinibossID;
                break;
            case EventType.boss:
                numberOfMobs = 1;
                encounterType = EnemyType.boss;
                specificEnemyId = GM.adventureMgr.curMap.currentWaveBossOrMinibossID;
                break;
        }

        double rareAdjust = GM.GetGlobalModValue(GlobalModTypes.chanceRareEnemy);

        for (int i = 0; i < numberOfMobs; i++)
        {
            // Each normal slot rolls for a rare enemy on its own. The type is reset at the loop's
            // end, so one rare pick does not carry to the next slot.
            if (encounterType == EnemyType.normal)
            {
                var possibleRareEnemies = GM.adventureMgr.curMap.GetData().rareEnemies.DetermineRandomRareEnemy(rareAdjust);
                if (possibleRareEnemies.Count > 0)
                {
                    encounterType = EnemyType.rare;
                }
            }

            Enemy enemy = GenerateNewRandomEnemy(encounterType, i, GM.adventureMgr.curMap.data, specificEnemyId, difficultyBoostValue);

            battleEnemies.Add(enemy);

            if (type == EventType.boss)
            {
                // generate some minions for the boss fight if it's a boss
                EnemyData data = EnemyDB.GetEnemyData(specificEnemyId);
                // The minion id is picked once and shared, except on trial maps where each minion
                // rerolls. The minions take slots 1 and 2 after the boss in slot 0.
                int minionId = data.GetRandomMinion();
                for (int j = 1; j < 3; j++)
                {
                    if (GM.adventureMgr.curMap.mapType == MapType.trial)
                    {
                        minionId = CustomFunctions.GetRandomItemInList(GM.adventureMgr.curMap.data.enemiesEncountered);
                    }
                    Enemy minion = GenerateNewRandomEnemy(EnemyType.minion, j, GM.adventureMgr.curMap.data, minionId, GM.adventureMgr.curMap.data.minionMultFactor);
                    minion.enemyType = EnemyType.minion;
                    battleEnemies.Add(minion);
                }
            }

            encounterType = EnemyType.normal;
        }

        // These boosts run after enemyAgilityPool was summed. On secret maps, bosses and
        // minibosses get both boosts, while minions, being typed minion, get only the first.
        switch (GM.adventureMgr.curMap.mapType)
        {
            case MapType.secret:
                foreach (Enemy battleEnemy in battleEnemies)
                {
                    Debug.Log("Before boost stat: " + battleEnemy.damage.ToString());
                    battleEnemy.BoostDifficulty(GM.adventureMgr.secretEnemyStatBonus);
                    if (battleEnemy.enemyType == EnemyType.boss || battleEnemy.enemyType == EnemyType.miniboss)
                    {
                        battleEnemy.BoostDifficulty(GM.adventureMgr.secretBossStrengthBonus);
                    }
                    Debug.Log("After boost stat: " + battleEnemy.damage.ToString());

                }
                break;
            case MapType.infinity:
                double powerBoost = GM.adventureMgr.curMap.ConvertToInfinityPortal().GetEnemyPowerBoost(GM);
                foreach (Enemy battleEnemy in battleEnemies)
                {
                    battleEnemy.BoostDifficulty(powerBoost);
                }
                break;
            case MapType.trial:
                foreach (Enemy battleEnemy in battleEnemies)
                {
                    battleEnemy.BoostDifficulty(GM.adventureMgr.trialPower);
                }
                break;
        }

        DetermineBattleAgilityMods(GM.adventureMgr.curMap.mapType);
        SetupCombatParticipants(GM);
    }

    public Battle(int specificCombatScenario, GameManager GM, Party party, MapData curMap)
    {
        this.GM = GM;
        foreach (Hero hero in party.heroes)
        {
            hero.pendingSkill = null;
            battleHeroes.Add(hero);
        }

        heroAgilityPool = party.GetCombinedStat(Stats.agility);
        
        // this is only used for when the game needs to specifically set up a battle
        if (specificCombatScenario == 1)
        {
            // generate a rare enemy specific to this 'battle'
            Enemy rareEnemyTwo = GenerateNewSpecificEnemy(2, 0, curMap);
            if (curMap.mapType == MapType.secret)
            {
                rareEnemyTwo.BoostDifficulty(GM.adventureMgr.secretEnemyStatBonus);
            }

            battleEnemies.Add(rareEnemyTwo);

            // Set before DetermineBattleAgilityMods, which may add flags but never clears this
            // one.
            ambushed = true;

        }
        DetermineBattleAgilityMods(curMap.mapType);
        SetupCombatParticipants(GM);
    }

    public void BuildCharacterList()
    {
        // Heroes go first, then enemies. The list is only appended to, so a second call would
        // duplicate every combatant.
        foreach (Hero hero in battleHeroes)
        {
            battleCharacters.Add(hero);
        }

        foreach (Enemy enemy in battleEnemies)
        {
            battleCharacters.Add(enemy);
        }
    }

    public Enemy GenerateNewRandomEnemy(EnemyType type, int slot, MapData mapData, int specificEnemyID = 0, double difficultyBoostValue = 1)
    {
        int randomId;
        if (specificEnemyID == 0)
        {
            // The type is consulted only when no id is passed; a given id wins.
            randomId = type switch
            {
                EnemyType.normal => mapData.GetRandomEnemyID(),
                EnemyType.miniboss => mapData.GetRandomMinibossID(),
                EnemyType.boss => mapData.GetRandomBossId(),
                EnemyType.rare => mapData.GetRandomRareEnemyID(),
                _ => mapData.GetRandomEnemyID(),
            };
        }
        else
        {
            randomId = specificEnemyID;
        }

        // boost difficulty if it's a miniboss or boss
        if (type == EnemyType.miniboss)
        {
            // These factors come from the current map, not from the mapData argument.
            difficultyBoostValue *= GM.adventureMgr.curMap.data.minibossMultFactor;
        } 
        else if (type == EnemyType.boss)
        {
            difficultyBoostValue *= GM.adventureMgr.curMap.data.bossMultFactor;
        }

        EnemyData enemyData = EnemyDB.GetEnemyData(randomId);
        Enemy enemyToReturn = new(enemyData, mapData, difficultyBoostValue, type, GM)
        {
            battleSlot = slot
        };
        if (mapData.mapType == MapType.trial)
        {
            enemyToReturn.mulletsValue = 1;
            enemyToReturn.expValue = 1;
        }
        // Rare status only steers the id pick and the constructor; afterwards the enemy counts as
        // normal.
        if (enemyToReturn.enemyType == EnemyType.rare)
        {
            enemyToReturn.enemyType = EnemyType.normal;
        }

        // Feeds the pool that DetermineBattleAgilityMods averages, so every enemy must be
        // generated before that call.
        enemyAgilityPool += enemyToReturn.GetStat(Stats.agility).calculatedValue;
        enemyToReturn.type = CombatantType.Enemy;
        enemyToReturn.pendingSkill = null;

        return enemyToReturn;
    }

    public Enemy GenerateNewSpecificEnemy(int enemyID, int slot, MapData mapData, double difficultyBoostValue = 1)
    {
        EnemyData enemyData = EnemyDB.GetEnemyData(enemyID);
        Enemy enemyToReturn = new(enemyData, mapData, difficultyBoostValue, enemyData.enemyType, GM)
        {
            battleSlot = slot
        };
        enemyAgilityPool += enemyToReturn.GetStat(Stats.agility).calculatedValue;
        enemyToReturn.type = CombatantType.Enemy;
        enemyToReturn.pendingSkill = null;

        return enemyToReturn;
    }

    public void DetermineBattleAgilityMods(MapType mapType)
    {
        double heroAvgAgility = heroAgilityPool / battleHeroes.Count;
        double enemyAvgAgility = enemyAgilityPool / battleEnemies.Count;

        // Computed before the early return because SetupCombatParticipants needs it on every map
        // type.
        avgBattleAgility = (heroAgilityPool + enemyAgilityPool) / (battleHeroes.Count + battleEnemies.Count);

        // if we're in a dungeon or similar special area, we don't factor in ambushes or preemptive strikes
        if (mapType == MapType.dungeon || mapType == MapType.tunnel || mapType == MapType.trial)
        {
            return;
        }

        double ambushRando = CustomFunctions.GetRandomNumber();

        // for every time the hero team is faster than the enemy team, they have a 5% chance of gaining a surprise bonus, if they don't, they have a 5% / ratio change to ambush the enemy
        // (this means it is impossible to have an ambush and a surprise attack, which is intended)
        if (heroAvgAgility > enemyAvgAgility)
        {
            // Example: hero average 20, enemy average 10, both mods 1. The ratio is 2, so a roll
            // below 0.10 sets preemptiveStrike and stretches enemy timers by 1.25. A roll from
            // 0.10 to 0.125 sets ambushed and stretches hero timers. Any higher roll changes
            // nothing.
            double agilityRatio = heroAvgAgility / enemyAvgAgility;
            double surpriseRoll = (0.05 * agilityRatio) * (float)GM.GetGlobalModValue(GlobalModTypes.chanceCombatSurprise);
            double ambushRoll = surpriseRoll + ((0.05) / agilityRatio / (float)GM.GetGlobalModValue(GlobalModTypes.chanceCombatAmbush));

            if (ambushRando < surpriseRoll)
            {
                enemyInitiativeMod = 1.25f;
                preemptiveStrike = true;
            }
            else if (ambushRando < ambushRoll)
            {
                heroInitiatveMod = 1.25f;
                ambushed = true;
            }
        }
        else
        {
            // Equal averages also land here, with a ratio of 1. The global mods apply inversely to
            // the other branch, the outcomes swap sides, and the stretch is 1.3.
            double agilityRatio = enemyAvgAgility / heroAvgAgility;
            double surpriseRoll = (0.05f * agilityRatio) / (float)GM.GetGlobalModValue(GlobalModTypes.chanceCombatSurprise);
            double ambushRoll = surpriseRoll + ((0.05f) / agilityRatio * (float)GM.GetGlobalModValue(GlobalModTypes.chanceCombatAmbush));

            if (ambushRando < surpriseRoll)
            {
                heroInitiatveMod = 1.3f;
                ambushed = true;
            }
            else if (ambushRando < ambushRoll)
            {
                enemyInitiativeMod = 1.3f;
                preemptiveStrike = true;
            }
        }
    }

    public void SetupCombatParticipants(GameManager GM)
    {
        double delayBattleRoll = 0;
        float orderTracker = 0;

        List<Hero> tripleCrossboyHeroes = new();

        BuildCharacterList();

        double heroDelayBattleRoll = 1;

        foreach (Hero hero in battleHeroes)
        {
            // Divides 1 by each hero's talent 1034 value, with a floor of 0.1. Two heroes at 1.25
            // give 1 / 1.5625 = 0.64, which shortens every hero's starting timer.
            heroDelayBattleRoll /= hero.GetTalent(1034).calculatedValue;
        }
        if (heroDelayBattleRoll < 0.1)
        {
            heroDelayBattleRoll = 0.1;
        }

        foreach (Hero hero in battleHeroes)
        {
            // handle hero specific talents here
            hero.GetTalent(7060).GetTalentBonus(hero);
            hero.GetTalent(5061).GetTalentBonus(hero);
            hero.GetTalent(3052).GetTalentBonus(hero);
            hero.GetTalent(1062).GetTalentBonus(hero);

            hero.UpdateModifiedStats(GM);

            // Each living hero of class id 5 adds its passive chance to one shared chance, which
            // is rolled once per enemy below.
            if (hero.status != CombatStatus.dead && hero.currentClass.id == 5)
            {
                // cross boy battle start delayer
                delayBattleRoll += hero.currentClassData.GetPassiveChance(0, hero.currentClass);
                tripleCrossboyHeroes.Add(hero);
            }

            // Takes the fourth root of agility relative to the average. At 81 against an average
            // of 16, 5.0625^0.25 = 1.5, so the timer is 4 / 1.5 ≈ 2.67, times 1.05 in formation
            // row 1.
            double agiBonus = System.Math.Pow(hero.GetEffectiveStat(Stats.agility, GM) / avgBattleAgility, 0.25);

            hero.curCombatDamage = 0;
            hero.actionDelay = 0;

            hero.battleTimer = baseBattleTimer / (float)agiBonus;
            if (hero.formationRow == 1)
            {
                hero.battleTimer *= 1.05f;
            }

            // The 0.25 step means the third hero starts 0.5 later than an otherwise identical
            // first hero.
            hero.curBattleTimer = hero.battleTimer * heroInitiatveMod * (float)heroDelayBattleRoll + orderTracker;
            orderTracker += 0.25f;

            // calc initial combat chances
            hero.CalcCombatChance(GlobalModTypes.chanceCrit, GM, false, hero.damageType);
            hero.CalcCombatChance(GlobalModTypes.chanceDodge, GM, false, DamageType.physical); // hacky way of stopping it from reading skill damage type
            hero.CalcCombatChance(GlobalModTypes.chanceSplash, GM, false, hero.damageType);
            hero.CalcCombatChance(GlobalModTypes.chanceCanx, GM, false, hero.damageType);
            hero.CalcCombatChance(GlobalModTypes.chanceDeflect, GM, false, DamageType.physical);
        }

        foreach (Character helper in GM.player.combatHelpers)
        {
            if (helper.type == CombatantType.Animal)
            {
                helper.ConvertToAnimal().SetBattleTimer(GM);
            }
        }

        // reset the order tracker so the battle still processes timers order first to last
        orderTracker = 0;

        int count = 0;
        foreach (Enemy enemy in battleEnemies)
        {
            if (delayBattleRoll > 0)
            {
                if (CustomFunctions.GetRandomNumber() < delayBattleRoll)
                {
                    // trigger the cross boy ability that delays the start of combat
                    enemy.DelayAction(1.5, 0, GM);
                    enemy.GetBattleSlot(GM.exploreUI).Delayed(1.5f);
                    // Counts delayed enemies so the class-5 passive icons retrigger below.
                    count++;
                }
            }
            double agiBonus = System.Math.Pow(enemy.GetEffectiveStat(Stats.agility, GM) / avgBattleAgility, 0.25);

            enemy.battleTimer = baseBattleTimer / (float)agiBonus;
            // Enemy timers skip heroDelayBattleRoll; only the initiative mod and a 0.1 step per
            // enemy apply.
            enemy.curBattleTimer = enemy.battleTimer * enemyInitiativeMod + orderTracker;
            orderTracker += 0.1f; // add a small amount to each enemy action so they should always fire in the same order (last to first)
        }

        // the hero slots are drawn before the enemy slots, so the passive icon needs a second trigger once enemies were delayed
        if (count > 0)
        {
            foreach (Hero hero in tripleCrossboyHeroes)
            {
                hero.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 0);
            }
        }

        if (battleEnemies.Count > battleHeroes.Count)
        {
            // trigger use the odds talent
            double oddChance = 1 / GM.player.TalentBonusRollUp(battleHeroes, 1050, 0);

            // oddChance is the inverse of talent 1050's first roll-up value, so 1.25 gives 0.8 and
            // the buff fires only on rolls above that. The second roll-up value becomes the damage
            // multiplier.
            if (CustomFunctions.GetRandomNumber() > oddChance)
            {
                double bonus = GM.player.TalentBonusRollUp(battleHeroes, 1050, 1);
                Buff theOddsManBuff = new(GlobalModTypes.damageRegular, bonus, 0, 1, EffectSource.talent, UpgradeDisplayType.xMultiplier);
                GM.player.AddBuff(theOddsManBuff, true, GM);

                GM.heroMgr.talentManager.GetHeroWithLeveledTalent(1050, true).GetBattleSlot(GM.exploreUI).TalentTrigger(1050);
            }
        }
    }

    public void BattleDamageInflicted(Character damageTarget, double amount)
    {
        // Any target that is not an enemy, whether hero or helper, counts toward damage taken.
        if (damageTarget.type == CombatantType.Enemy)
        {
            damageInflicted += amount;
        }
        else
        {
            damageTaken += amount;
        }
    }
}
