/*
 * Holds one player-owned hero: saved progression such as level, experience, classes, activities,
 * skills, talents, books, equipment, relic and stances, plus combat state that is not saved and is
 * rebuilt at runtime. The game constructor rolls rarity from the tavern odds, then the passive,
 * base stats, experience curve, starting class and element affinities. UpdateModifiedStats is the
 * central recalculation. It clears equipment contributions, rebuilds the property pool from gear
 * and relic drawbacks through BuildPropertyPool, then recomputes damage, block, combat chances and
 * every stat from talents, global mods, books, dojo progress and class data. Level-ups, talent
 * purchases, formation changes and prestige all end by calling it. Several getters (GetClass,
 * GetTalent, GetBook, GetDojoProgress, GetSkillLoadout) create and store a missing entry when
 * asked, so a lookup can grow the saved lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using TMPro;

[System.Serializable]
public class Hero : Character {
    // Saved Values
    public int hireDateTime, level, avatar, equippedRelicID, talentPointsUsed, currentClassID, currentBattleStance = 1, attacksSinceLastCrit, rezCount, currentBook;
    public bool locked = false;
    public bool advanceBook;
    public Rarity heroRarity;
    public HeroPassive passiveAbility = new HeroPassive();
    public List<ElementalProperty> baseResistences = new List<ElementalProperty> { };
    public List<Equipment> equipped = new List<Equipment> { };
    public List<Equipment> heldForTrail = new List<Equipment> { };
    public List<DojoProgress> dojoProgress = new List<DojoProgress>();
    public List<HeroClass> classProgress = new List<HeroClass> { };
    public List<Skill> skills = new List<Skill> { };
    public List<SkillLoadout> skillLoadouts = new List<SkillLoadout>();
    public List<Talent> talents = new List<Talent> { };
    public List<Activity> activityProgress = new List<Activity>();
    public List<Book> books = new List<Book>();
    /// <summary>
    /// Passive types stored as ints, filled by GenerateOfferedPassiveList with at most six distinct
    /// entries, never including the hero's current passive.
    /// </summary>
    public List<int> offeredPassives = new List<int>();
    /// <summary>
    /// Has no initializer, so it can be null after construction or loading; GetPrestigeUpgrade
    /// replaces a null with an empty list before searching.
    /// </summary>
    public List<PrestigeUpgrade> prestigeUpgrades;
    /// <summary>
    /// The constructor adds one Stance for each id 0–7; GetStance finds them by id, and each one's
    /// currentDuration drives the stance-change effect.
    /// </summary>
    public List<Stance> battleStances = new List<Stance>();
    public Activities activity;
    /// <summary>
    /// The timers are in seconds and AdjustCountdowns lowers them without clamping, so they can go
    /// negative. healThreshold is the fraction of max HP at or below which NeedsHealed reports
    /// true.
    /// </summary>
    public float heroAge, classResetTimer, talentResetCountdown, rezResetClock = 3600f, itemCooldownTimer, healThreshold = .4f, skillVsItemSetting = 0.5f;
    /// <summary>
    /// exp is cumulative; expLast is the total at which the current level began and expNext the
    /// total that triggers the next level. initialExpReq is rolled once at hire and reused by
    /// ResetExpToInitialState and Prestige.
    /// </summary>
    public double initialExpReq, exp, expLast, expNext;
    public Metrics metrics = new Metrics();

    // Values not saved
    [NonSerialized] public ClassData currentClassData;
    /// <summary>
    /// Filled by SetClass, together with currentClassData and currentClassID; the stat code
    /// dereferences both, so SetClass has to run before UpdateModifiedStats.
    /// </summary>
    [NonSerialized] public HeroClass currentClass;
    [NonSerialized] public Relic equipRelic;
    [NonSerialized] public Vector3 savedClassPos = new Vector3(0, 0, 0), savedTalentPos = new Vector3(0, 0, 0);
    /// <summary>
    /// clone marks copies made by CloneForEquipCompare; Equip and BuildPropertyPool check it so a
    /// compare copy moves no inventory items and does not claim the relic.
    /// </summary>
    [NonSerialized] public bool clone = false, leveledUp = false, classPosSet = false, talentPosSet;
    [NonSerialized] public int formationRow = 0;
    [NonSerialized] public double lastExpAmountGained, curCombatDamage = 0;
    /// <summary>
    /// talentPointsEarned is recomputed by CalcTalentPoints on each level-up. queuedBattleItemID is
    /// the item about to be used in battle, with 0 meaning none.
    /// </summary>
    [NonSerialized] public int talentPointsEarned = 0, queuedBattleItemID = 0;
    [NonSerialized] public StanceData stanceData;
    /// <summary>
    /// Per-element sums of equipment element mods, cleared and refilled by BuildPropertyPool
    /// through AddToElementAdjustPool.
    /// </summary>
    [NonSerialized] public List<ElementalProperty> equipElementMods = new List<ElementalProperty>();

	/// <summary>
	/// Leaves every field at its initializer; the GameManager constructor below does the rolling
	/// and setup.
	/// </summary>
	public Hero() {
	}

	/// <summary>
	/// Builds a copy for trying on gear. Stats and equipped items are copied entry by entry, so
	/// changing the copy's gear and stats leaves the original alone. Talents, metrics, passive,
	/// prestige upgrades, dojo progress and books are the very same list and object references.
	/// classProgress and baseResistences are new lists holding the same entries. Skills and stances
	/// are not copied.
	/// </summary>
	public Hero CloneForEquipCompare(){
		Hero clone = new Hero {
			id = id, currentClass = currentClass, currentClassData = currentClassData, currentClassID = currentClassID,
            level = level, formationRow = formationRow, equipped = new List<Equipment>(), equippedRelicID = equippedRelicID,
			talents = talents, metrics = metrics, passiveAbility = passiveAbility, prestigeUpgrades = prestigeUpgrades,
			heroRarity = heroRarity, stats = new List<Stat>(), dojoProgress = dojoProgress, books = books,
			clone = true
        };

		foreach (Stat stat in stats) {
			clone.stats.Add(new Stat(stat));
		}

		foreach (Equipment equip in equipped) {
			clone.equipped.Add(equip.CloneEquipment());
		}

		// The list is the clone's own, from the field initializer, but each HeroClass object is
		// shared with the original.
		foreach (HeroClass heroClass in classProgress) {
			clone.classProgress.Add(heroClass);
		}

		foreach (ElementalProperty res in baseResistences) {
			clone.baseResistences.Add(res);
		}

		return clone;
	}

	public Hero(GameManager GM, bool initialHero = false){
		if (initialHero)
			id = 0;
		else
        	id = CustomFunctions.GetUniqueHeroID(GM.player);

		type = CombatantType.Hero;
		hireDateTime = Epoch.Current();
		name = CustomFunctions.GenerateRandomHeroName(GM, initialHero);
		// Unity's integer Random.Range excludes the upper bound, so avatars run from 1 to 173.
		avatar = UnityEngine.Random.Range(1, 174);
		level = 1;
		exp = 0;
        // Creates stance ids 0 to 7, the same ids the switch in ChangeBattleStance handles.
        for (int i = 0; i < 8; ++i)
        {
            battleStances.Add(new Stance(i));
        }
        currentBattleStance = 1;
		stanceData = StanceData.GetStanceData(currentBattleStance);
		// Stays 1 for the initial hero, so the global starting-stat mods only affect hired heroes.
		double modifier = 1;

		if (!initialHero) {
			// Rarity roll: the odds list is walked as ascending thresholds, and rarity moves up
			// one step from crappy for each threshold x exceeds. With odds [0.5, 0.8, 0.95] and x
			// = 0.85, the roll passes 0.5 and 0.8 and stops at 0.95, two steps above crappy.
			double x = CustomFunctions.GetRandomNumber(0, 1);
			List<double> odds = GM.tavern.DetermineHeroRarityOdds();
			Rarity rarity = Rarity.crappy;

			foreach (double num in odds) {
				if (x <= num) {
					break;
				}
				else{
					rarity += 1;
                }
			}

			modifier = GM.GetGlobalModValue(GlobalModTypes.startingHeroStats, false, ModType.mult);
            // The building effect is added as its excess over 1 rather than multiplied, so a
            // global 1.1 and a building 1.05 give 1.15.
            modifier += GM.player.fortress.GetBuilding(13).GetBuildingUpgradeEffectAmount(3, false) - 1;
			heroRarity = rarity;

		}
		else
			heroRarity = Rarity.crappy;

        // The passive is rolled before the offered list is built, because that list skips the
        // current passive type.
        passiveAbility.GenerateNewPassive(heroRarity, GM);
        GenerateOfferedPassiveList();

        // base stats
        RollInitialStats(modifier);

        initialExpReq = CustomFunctions.RandomWeightedTowardsMedian(96.5, 103.5);

		// Must follow the rarity assignment, since the first level's requirement adds a
		// rarity-based amount to initialExpReq.
		ResetExpToInitialState();

		classProgress = new List<HeroClass>();
		// SetClass creates the class entry through GetClass, so its level can only be set to 1
		// afterwards.
		SetClass(currentClassID, GM);
		currentClass.level = 1;

		activityProgress = new List<Activity>();
		BuildActivityList();
        talents = new List<Talent>();
        statusEffects = new List<StatusEffect>();

        // metric initializations
		metrics = new Metrics {
			metrics = new List<Metric>()
        };

        status = CombatStatus.waitingForTurn;

		SetInitialElementResistance(GM, initialHero);

	}

	/////
	///// Misc Functions
	/////
	
	public void ResetBaseStats(){
		// Rerolls the base stats with bonus 1, so the global and building starting-stat modifiers
		// used at hire are not applied; rarity still adds its boost inside RollInitialStats.
		double modifier = 1;

		RollInitialStats(modifier);
	}

	/// <summary>
	/// Adds one item to the hero's totals; only BuildPropertyPool calls it, after
	/// UpdateModifiedStats has reset the values being added to. A weapon sets attacks, attack
	/// speed, damage variance, splash chance and targets; a shield sets deflect chance and block
	/// variance. Each attribute goes to the matching Stat as a flat amount when its type is
	/// backpack, or as a multiplier otherwise.
	/// </summary>
	public void AddEquipmentStatsProperties(Equipment equipment, GameManager GM)
    {
        // get weapon attacks
        if (equipment.GetData().slot == EquipSlot.weapon)
            attacks = equipment.attacks;

		// Getting weapon stats
		if (equipment.GetData().slot == EquipSlot.weapon) {
            UpdateAttackSpeed(equipment);
			damageVariance = equipment.GetData().variance;
			splashChance = equipment.splashDeflectChance;
			attackTargets = equipment.GetData().targets;
		} else if (equipment.GetData().slot == EquipSlot.shield) {
			deflectChance = equipment.splashDeflectChance;
			blockVariance = equipment.GetData().variance;
		}

		// Equipment attribute stats
		foreach(EquipMod attribute in equipment.attributes){
			// These two are not stats, so dont need to backpack them into pools
			if (attribute.stat == Stats.damage)
				damage += (float)attribute.amount;
			if (attribute.stat == Stats.block)
				block += (float)attribute.amount;

			// Damage and block are not among the ten stats RollInitialStats creates; this check
			// skips any attribute for which GetStat gives nothing.
			Stat stat = GetStat(attribute.stat);
			if (stat != null) {
				if (attribute.type == DataType.backpack) {
					stat.AddEquipmentStats(attribute.amount);
				} else {
					stat.AddEquipmentMult(attribute.amount);
				}
			}
		}

		// collect special properties
		foreach(SpecialProperty property in equipment.properties)
        {
            AddToPropertyPool(property);
        }

        // collect elemental modifiers
		foreach (ElementalProperty property in equipment.elementMods)
		{
			AddToElementAdjustPool(property);
		}
		
    }

    /// <summary>
    /// Merges an element mod into the pool by element. A new entry is built from the value instead
    /// of storing the item's own object, so later AddToValue calls on the pool do not change the
    /// equipment.
    /// </summary>
    public void AddToElementAdjustPool(ElementalProperty property)
    {
        bool found = false;
        foreach (ElementalProperty pool in equipElementMods)
        {
            if (pool.element == property.element)
            {
                pool.AddToValue(property.GetActualValue());
                found = true;
            }
        }

        if (!found)
        {
            ElementalProperty newProperty = new ElementalProperty(property.element, property.GetActualValue());
            equipElementMods.Add(newProperty);
        }

    }

    /// <summary>
    /// Sums special properties by bonus type; a new SpecialProperty is created for an unseen type,
    /// so the equipment's own property objects are never changed by the addition.
    /// </summary>
    public void AddToPropertyPool(SpecialProperty property)
    {
        bool found = false;
        foreach (SpecialProperty pool in propertyPool)
        {
            if(pool.bonus == property.bonus)
            {
                pool.value += property.value;
                found = true;
            }
        }

        if (!found)
        {
            SpecialProperty newProperty = new SpecialProperty(property.bonus, property.value);
            propertyPool.Add(newProperty);
        }
    }

    /// <summary>
    /// Moves the reset countdowns and the rez clock down by the elapsed seconds and ages the hero
    /// by the same amount.
    /// </summary>
    public void AdjustCountdowns(float duration){

		talentResetCountdown -= duration;
		classResetTimer -= duration;
        rezResetClock -= duration; 
        heroAge += duration;

    }

    /// <summary>
    /// Properties are stored as offsets from 1, so a relic drawback is applied by converting to a
    /// multiplier, scaling it and converting back. An existing 0.1 (×1.1) with drawback 0.8 becomes
    /// 1.1 × 0.8 − 1 = −0.12.
    /// </summary>
    public void ApplyRelicProperty(GlobalModTypes type, double value)
    {
        bool found = false;
        foreach (SpecialProperty _property in propertyPool)
        {
            if(_property.bonus == type)
            {
                _property.value = (_property.value+1) * value - 1;  // take the current property value, convert to similar value based as 1, multiply that by the stat amount, then convert back to original base
                found = true;
            }
        }

        if (!found)
        {
            SpecialProperty property = new SpecialProperty(type, (1-value) * -1);
            // for example: value of .8 => 1 - .8 = .2 => .2 * -1 => -.2
            propertyPool.Add(property);
        }
    }

    /// <summary>
    /// Adds an Activity for each enum value that has none yet, keeping existing progress;
    /// waitingForTrial never gets an entry.
    /// </summary>
    public void BuildActivityList()
    {
        foreach (Activities activity in Enum.GetValues(typeof(Activities)))
        {
            if(activity != Activities.waitingForTrial)
            {
                Activity check = GetActivityProgress(activity);
                if (check == null)
                    activityProgress.Add(new Activity(activity));
            }
        }
    }

    /// <summary>
    /// Rebuilds the pools from scratch. Weapon and shield go first, so their slot-specific fields
    /// are set before the rest, and reference checks keep them from being added twice. Relic
    /// drawbacks come last, so they scale whatever the gear already put in the pool.
    /// </summary>
    public void BuildPropertyPool(GameManager GM)
    {
        // reset, need to check here since not all properties are added in same func
        propertyPool.Clear();
        equipElementMods.Clear();

        // grab the weapon first
        Equipment weapon = GetEquipped(GM, EquipSlot.weapon);
        if (weapon != null)
            AddEquipmentStatsProperties(weapon, GM);

        // grab the shield next
        Equipment shield = GetEquipped(GM, EquipSlot.shield);
        if (shield != null)
            AddEquipmentStatsProperties(shield, GM);

        // grab all the rest
        foreach (Equipment equip in equipped)
        {
            if (equip == weapon)
                continue;
            if (equip == shield)
                continue;
            AddEquipmentStatsProperties(equip, GM);
        }

        // grab relic drawbacks
        if (equippedRelicID > 0)
        {
            Relic relic = GM.player.reliquary.GetRelic(equippedRelicID);
			// A compare copy must not become the relic's assigned hero.
			if (!clone)
				relic.assignedHero = this;

            // heroDrawback and baseDrawback are read as parallel lists, and i pairs each drawback
            // type with its amount.
            int i = 0;
            foreach (GlobalModTypes type in relic.GetData().heroDrawback)
            {
                ApplyRelicProperty(type, relic.GetData().baseDrawback[i]);
                ++i;
            }

        }
    }

	/// <summary>
	/// Adds up points, applies the global flat then multiplier talent mods, then the rarity
	/// multiplier, and floors the result. With no other sources, a level 5 crappy hero gets 2+3+4+5
	/// = 14. A level 3 activity adds 3 × 1.75 = 5.25, and a rare hero's total is then multiplied by
	/// 1.06.
	/// </summary>
	public void CalcTalentPoints(GameManager GM){
		double points = 0;

		if (passiveAbility.passiveType == HeroPassiveType.moreTalentPoints)
			points += passiveAbility.value;

		// prestige
		points += GetPrestigeUpgrade(PrestigeUpgradeType.talentPoints).GetValue();

		// Levels 2 through the current level each add their own number, which comes to level ×
		// (level + 1) / 2 − 1 points.
		for (int i = 2; i <= level; ++i) {
			points += i;
		}

		foreach (Activity activity in activityProgress) {
			// Activities still at level 1 add nothing.
			if (activity.level > 1)
				points += activity.level * 1.75;
		}

		foreach (HeroClass heroClass in classProgress) {
			points += heroClass.level * 2;
		}

		foreach (Skill skill in skills) {
			points += skill.level * 1.5;
		}

        // EquipSkill moves a skill out of skills, so each skill is counted once, from whichever
        // list holds it.
        foreach (Skill skill in equippedSkills)
        {
            points += skill.level * 1.5;
        }

		points += GM.player.library.GetBookBonus(530, GM, this);
		points += GM.GetGlobalModValue(GlobalModTypes.talentPoints, true, ModType.flat);//Talents. Add up all flat first
		points *= GM.GetGlobalModValue(GlobalModTypes.talentPoints, true, ModType.mult);//Talents. Multiply any after.

		// Crappy has no case and keeps its points unscaled.
		switch (heroRarity) {
			case Rarity.common:
				points *= 1.01;
				break;
			case Rarity.uncommon:
				points *= 1.03;
				break;
			case Rarity.rare:
				points *= 1.06;
				break;
			case Rarity.uber:
				points *= 1.09;
				break;
			case Rarity.epic:
				points *= 1.12;
				break;
			case Rarity.legendary:
				points *= 1.15;
				break;
			case Rarity.mythic:
				points *= 1.18;
				break;
			case Rarity.divine:
				points *= 1.21;
				break;
			case Rarity.awesome:
				points *= 1.24;
				break;
		}

		talentPointsEarned = Convert.ToInt32(Math.Floor(points));
	}
	
	/// <summary>
	/// Targeting quality shrinks the miss share: 1 − (1 − base) / tq. With tq = 1 the result is the
	/// base 0.4; with tq = 2 it is 0.7, or about 0.833 for a manual target.
	/// </summary>
	public float CalcTargetChance(GameManager GM, bool manual = false){

        float tq = (float)GetCombatModRollup(GlobalModTypes.targetingQuality, GM, false);

        float baseChance = 0.4f;
        if (manual)
            baseChance = 0.6667f;

        return 1f - (1f - baseChance) / tq;

	}

    public void ChangeAvatar(int whichAvatar, bool random = false)
    {
		if (random) {
			// The random branch ignores whichAvatar and uses the same 1–173 range as the
			// constructor.
			avatar = UnityEngine.Random.Range(1, 174);
			return;
		}
        avatar = whichAvatar;
    }
    
    /// <summary>
    /// Switching stances rewards time spent in the previous stance, then resets that stance's
    /// timer. The quest progress is counted on every switch, even when no effect fires.
    /// </summary>
    public void ChangeBattleStance( int stanceID, GameManager GM )
    {
        Stance previous = GetStance(currentBattleStance);
        currentBattleStance = stanceID;
        stanceData = StanceData.GetStanceData(currentBattleStance);
        double effect = 0;
        // Effect is log base 9 of the seconds spent, minus 1, and only after about 300 seconds.
        // 729 s gives 3 − 1 = 2, and 300 s gives about 1.6.
        if (previous.currentDuration > 299.9f)
        {
            effect = (Math.Log(previous.currentDuration, 9) - 1);
            Debug.Log("Effect base of stance change: " + effect);
        }

        GM.player.quester.ApplyQuestProgress(QuestType.stance, 1);

        if (effect > 0)
        {
            switch (stanceID)
            {
                case 0://acceleration
                    if (GM.combat.inCombat)
                        this.battleTimer -= (float)effect * .15f;
                    break;
                case 1://endurance
                    // Endurance lengthens good status effects by 10 s per effect unit and shrinks
                    // bad ones by a factor of 0.7 per unit. Buffs with modAmount below 1 have
                    // their duration halved; the rest gain 10 s per unit.
                    foreach (StatusEffect status in statusEffects)
                    {
                        if (status.positive)
                            status.durationLeft += (float)effect * 10;
                        else
                            status.durationLeft *= (float)Math.Pow(.7, effect);
                    }
                    foreach (Buff buff in buffs)
                    {
                        if (buff.modAmount < 1)
                            buff.buffDuration /= 2;
                        else
                            buff.buffDuration += (float)effect * 10;
                    }
                    break;
                case 2://quickening
                    // Quickening passes 3 seconds per effect unit to CooldownSkill and to the
                    // battle slot's display. It also grants a skill damage buff of 5% per unit
                    // lasting 10 s per unit.
                    float addCD = 3 * (float)effect;
                    this.CooldownSkill(0, addCD, true);
                    this.AddBuff(new Buff(GlobalModTypes.damageSkill, .05 * effect, 10 * (float)effect, 0, EffectSource.stance, UpgradeDisplayType.xMultiplier), GM);
                    this.GetBattleSlot(GM.exploreUI).CooldownSkill(addCD);
                    break;
                case 3://rapidfire
                    if (GM.combat.inCombat)
                    {
                        // Rapidfire uses floor(effect) items, so 2.4 gives two uses; the loop
                        // stops early once GetItemToUse returns an id of 0 or less.
                        int doUses = (int)Math.Floor(effect);
                        if (doUses > 0)
                        {
                            for(int i = 0; i < doUses; ++i)
                            {
                                queuedBattleItemID = GM.combat.GetItemToUse().id;
                                if (queuedBattleItemID <= 0)
                                    break;
                                GM.combat.useItem.UseItemInBattle(this, false, true);
                            }
                        }
                    }
                    break;
                case 4://reflection
                    // Reflection is added through the player rather than the hero: dodge ×(1 +
                    // 0.15 × effect) for 30 s per effect unit.
                    double addDodge = .15 * effect + 1;
                    float mobility = 30 * (float)effect;
                    Buff dodge = new Buff(GlobalModTypes.chanceDodge, addDodge, mobility, 0, EffectSource.stance, UpgradeDisplayType.xMultiplier);
                    GM.player.AddBuff(dodge, true, GM);
                    break;
                case 5://reformation
                    // Reformation gives the same multiplier, 1 + 0.2 × effect, to toughness and
                    // spirit for 30 s per effect unit.
                    double durenessMod = .2 * effect + 1;
                    float duration = 30 * (float)effect;
                    Buff toughness = new Buff(GlobalModTypes.toughness, durenessMod, duration, 0, EffectSource.stance, UpgradeDisplayType.xMultiplier);
                    this.AddBuff(toughness, GM);
                    Buff spirit = new Buff(GlobalModTypes.spirit, durenessMod, duration, 0, EffectSource.stance, UpgradeDisplayType.xMultiplier);
                    this.AddBuff(spirit, GM);
                    break;
                case 6://attention
                    // Attention dazes every enemy in the active battle for 15 s per effect unit,
                    // varied by ±10% each. A random roll of at least 0.45 also delays that enemy's
                    // action. Both use the hero's mulletude.
                    if (GM.combat.inCombat)
                    {
                        double mullet = GetEffectiveStat(Stats.mulletude, GM);
                        foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
                        {
                            float duration2 = 15f * (float)effect * (float)CustomFunctions.GetRandomNumber(.9, 1.1);
                            StatusEffect dazed = new StatusEffect(StatusEffects.dazed, duration2);
                            double chance = CustomFunctions.GetRandomNumber(0, 1);

                            //Stun? 55% chance
                            if (chance >= .45)
                                enemy.DelayAction(effect, mullet, GM);

                            //Apply debuff
                            enemy.ApplyStatusEffect(dazed, mullet, GM);

                        }
                    }
                    break;
                case 7://devotion
                    // Devotion gives every party hero, this one included, regen and inspired, each
                    // with its own ±10% roll of 20 s per effect unit.
                    foreach (Hero hero in GM.adventureMgr.adventureParty.heroes)
                    {
                        float duration2 = 20f * (float)effect * (float)CustomFunctions.GetRandomNumber(.9, 1.1);
                        StatusEffect regen = new StatusEffect(StatusEffects.regen, duration2);
                        hero.ApplyStatusEffect(regen, 0, GM);//can't use mullet here since its a buff
                        duration2 = 20f * (float)effect * (float)CustomFunctions.GetRandomNumber(.9, 1.1);
                        StatusEffect inspired = new StatusEffect(StatusEffects.inspired, duration2);
                        hero.ApplyStatusEffect(inspired, 0, GM);//can't use mullet here since its a buff
                    }
                    break;
            }
        }
        // Cleared last, since the effect above was computed from this duration.
        previous.currentDuration = 0;
    }
    
    /// <summary>
    /// The library owns the checked-out book; the hero only keeps its id, which is cleared after
    /// check-in.
    /// </summary>
    public void CheckInCurrentBook(GameManager GM)
    {
        if (currentBook == 0)
            return;

		Book book = GM.player.library.GetBook(currentBook);
		book.CheckIn();

        currentBook = 0;
    }

    /// <summary>
    /// Logs damage to the hero's and the player's metrics and charges the relic. curCombatDamage
    /// only grows here and is never reset in this file.
    /// </summary>
    public void DealtDamage(GameManager GM, double damage)
    {
        metrics.UpdateMetric(MetricType.damageDealt, damage);
        curCombatDamage += damage; // only use for combat rating purposes, keeping track of how much damage was done in combat
        GM.player.metrics.UpdateMetric(MetricType.damageDealt, damage);

        GainRelicCharge(RelicChargeMode.damageDealt, (float)damage, GM);
    }

    /// <summary>
    /// Swaps the item into its slot. Any item already there goes back to inventory, and the new one
    /// leaves inventory, unless this is a compare copy. The feature bonuses touched by either item
    /// are then refreshed. Stats are not recomputed here.
    /// </summary>
    public void Equip(GameManager GM, Equipment equip, bool clone = false) {
		List<Feature> featuresToCheck = new List<Feature>();
        Equipment currentEquip = GetEquipped(GM, equip.GetData().slot);
		if (currentEquip != null) {
			if (!clone)
				GM.inventoryMgr.GainItem(currentEquip, true);
			// Both calls receive the running list and their results are merged; a feature in both
			// is updated once per occurrence.
			featuresToCheck = GM.inventoryMgr.CheckForFeatureBonusUpdate(currentEquip, featuresToCheck);
			equipped.Remove(currentEquip);
		}

		if (!clone)
			GM.inventoryMgr.RemoveItem(equip);

		featuresToCheck.AddRange(GM.inventoryMgr.CheckForFeatureBonusUpdate(equip, featuresToCheck));

		equipped.Add(equip);
        // Only a real equip refreshes the weapon sprite on the battle slot.
        if(equip.GetData().slot == EquipSlot.weapon && !clone)
        {
            BattleSlot battleSlot = this.GetBattleSlot(GM.exploreUI);
            if (battleSlot != null)
                battleSlot.UpdateAttackSprite();
        }

		foreach (Feature feature in featuresToCheck) {
			GM.UpdateFeatureBonuses(feature);
		}
	}

    /// <summary>
    /// Fails only when the equipped list is full. An id that is not among the unequipped skills
    /// returns true without changing anything.
    /// </summary>
    public bool EquipSkill(int skillId, int maxSkills)
    {
        if(equippedSkills.Count >= maxSkills)
            return false;

        Skill skillToEquip = GetSkill(skillId, true);
        if (skillToEquip == null)
            return true;

        equippedSkills.Add(skillToEquip);
        skills.Remove(skillToEquip);

        return true;
    }

	/// <summary>
	/// Unlike Equip, there is no clone flag here, so the item always goes back to inventory.
	/// </summary>
	public void Unequip(GameManager GM, EquipSlot slot) {
		Equipment currentEquip = GetEquipped(GM, slot);
		if (currentEquip != null) {
			GM.inventoryMgr.GainItem(currentEquip, true);
			equipped.Remove(currentEquip);
            if (slot == EquipSlot.weapon)
            {
                BattleSlot battleSlot = this.GetBattleSlot(GM.exploreUI);
                if (battleSlot != null)
                    battleSlot.UpdateAttackSprite();
            }
        }
	}

	/// <summary>
	/// Gains of zero or less, or above 100,000,000, return 0 without changing anything. A NaN gain
	/// passes both tests, since every comparison with NaN is false, and is then replaced by 1.
	/// </summary>
	public double GainExp(double expGained, GameManager GM, bool ignoreBonuses = false) {
        if (expGained <= 0)
            return 0;

		if (expGained > 100000000) {
			return 0;
		}

        if (double.IsNaN(expGained))
            expGained = 1;
		if (double.IsNaN(exp))
			exp = expLast;

		if (!ignoreBonuses) {
			// Bonuses multiply together: global, property pool, buffs, player-wide buffs, talent
			// 3042 and book 525, then the moreXP passive as 1 + value.
			expGained *= 
				GM.GetGlobalModValue(GlobalModTypes.xpHero, false, ModType.mult) *
				GetPropertyValue(GlobalModTypes.xpHero) *
				GetBuffValue(GlobalModTypes.xpHero) *
				GM.player.GetGlobalHeroBuffValue(GlobalModTypes.xpHero) *
				GetTalent(3042).calculatedValue *
				GM.player.library.GetBookBonus(525, GM, this);

			if (passiveAbility.passiveType == HeroPassiveType.moreXP)
				expGained *= (1 + passiveAbility.value);
			}

        // The relic charges from the boosted amount, before any level-ups.
        GainRelicCharge(RelicChargeMode.heroXP, (float)expGained, GM);

		exp += expGained;
		lastExpAmountGained = expGained;
		int i = 0;
		// The first two level-ups in one call are free. From the third on, each pass first removes
		// half the exp above expLast and stops if the rest no longer reaches expNext, so one huge
		// gain yields fewer levels than several small ones.
		while (exp >= expNext) {
			if (i > 1) {
				double extraExp = (exp - expLast) / 2;
				exp -= extraExp;
				if (exp < expNext) {
					break;
				}
			}
			LevelUpExp(GM);
			leveledUp = true;
			++i;
		}
		// Outside adventure the flag is cleared right after the popup. During adventure it stays
		// set, so each later call in that state shows the popup again.
		if (leveledUp) {
			GM.PopUpBox("Hero Level Gained", this.name + " is now hero level " + this.level.ToString() + "!", 1, Feature.none, ("Avatars/" + avatar.ToString()));
		}
		if (activity != Activities.adventure) {
			leveledUp = false;
		}

        return expGained;
	}

	/// <summary>
	/// Picks one of the ten base stats; maxHP receives twice the amount.
	/// </summary>
	public Stats GainRandomStat(double amount){
		Stats stat = CustomFunctions.GetRandomItemInList(new List<Stats>() { Stats.maxHP, Stats.agility, Stats.aptitude, Stats.intelligence, Stats.luck, Stats.mulletude, Stats.perception, Stats.spirit, Stats.strength, Stats.toughness });

		if (stat == Stats.maxHP)
			amount *= 2;

		GetStat(stat).GainBaseStats(amount);
        return stat;
	}

    /// <summary>
    /// Does nothing without a relic or with a non-positive amount. The relic is cached in
    /// equipRelic and fetched again when the cached id no longer matches equippedRelicID.
    /// </summary>
    public void GainRelicCharge(RelicChargeMode mode, float amount, GameManager GM)
    {
        if (equippedRelicID <= 0)
            return;
        if (amount <= 0)
            return;

        if (equipRelic == null)
            equipRelic = GM.player.reliquary.GetRelic(equippedRelicID);

        if (equipRelic.id != equippedRelicID)
            equipRelic = GM.player.reliquary.GetRelic(equippedRelicID);

        // This passive multiplies by its value itself, not by 1 + value as the other passives do.
        if (passiveAbility.passiveType == HeroPassiveType.relicCharge)
            amount *= (float)passiveAbility.value;

        equipRelic.GainCharge(mode, amount, GM);
    }

    /// <summary>
    /// Shuffles the passives allowed for the rarity and takes the first distinct ones other than
    /// the current passive, stopping at six. It can return fewer if the list runs out.
    /// </summary>
    public void GenerateOfferedPassiveList()
    {
        offeredPassives.Clear();
        List<HeroPassiveType> possible = HeroPassiveData.GeneratePossiblePassivesList(heroRarity);

        possible.Shuffle();
        foreach(HeroPassiveType type in possible)
        {
            if (type == passiveAbility.passiveType)
                continue;
            if (offeredPassives.Count == 0)
                offeredPassives.Add((int)type);
            else
            {
                bool same = false;
                foreach(int number in offeredPassives)
                {
                    if ((int)type == number)
                        same = true;
                }

                if (!same)
                    offeredPassives.Add((int)type);
            }

            if (offeredPassives.Count >= 6)
                return;
        }
    }

	/// <summary>
	/// When the rolled name matches an existing hero, it rerolls by recursion; the recursive call
	/// always performs the check. startingGame skips the check entirely.
	/// </summary>
	public void GenerateRandomName(GameManager GM, bool startingGame = false){
		string newName = RandGen.GetRandomName();

		if (!startingGame) {

			foreach (Hero _hero in GM.player.heroes) {
				if (newName == _hero.name) {
					GenerateRandomName(GM);
					return;
				}
			}
		}

		name = newName;

	}
	
	/// <summary>
	/// Duration is in seconds and becomes minutes, so 600 s gives a base of 10 before the activity
	/// multipliers. With checkingAmountOnly it returns the estimate before changing anything.
	/// </summary>
	public double GainActivityExp(Activities activity, double duration, GameManager GM, bool checkingAmountOnly = false) {
		if (activity == Activities.waitingForTrial)
			return 0;
		if (duration <= 0)
			return 0;

		double modifier = duration / 60;

		double expGained = modifier;
		expGained *= GetCombatModRollup(GlobalModTypes.xpActivity, GM, false) * GetTalent(3061).calculatedValue * 
			GM.player.library.GetBookBonus(526, GM, this) * GM.player.fortress.GetBuilding(55).GetBuildingUpgradeEffectAmount(3, false);

        if(passiveAbility.passiveType == HeroPassiveType.moreActivityXP)
            expGained *= (1 + passiveAbility.value);

		// Above level 50 each level costs 3%; at level 60 the gain is multiplied by 0.97^10, about
		// 0.74.
		if (level > 50)
			expGained *= Math.Pow(.97, (level - 50));

		if (checkingAmountOnly)
			return expGained;

		Activity _activity = GetActivityProgress(activity);
		_activity.GainExp(expGained, GM, this);

		// Non-adventure activities also grant hero exp of minutes / 15 × activityLevel^1.08, which
		// GainExp then boosts, and class exp of minutes / 60. Ten minutes at activity level 1
		// gives about 0.67 hero exp before bonuses. The dungeon-dive doubling only changes the
		// returned value; the activity has already been credited.
		if (_activity.activity != Activities.adventure) {
            if (_activity.activity == Activities.dungeonDive)
                expGained *= 2;

			GainExp(modifier / 15 * Math.Pow(_activity.level, 1.08), GM);
			currentClass.GainClassExp(modifier / 60, this, GM);
		}
		return expGained;
	}

	/// <summary>
	/// Counts activities at or above the given level, inclusive.
	/// </summary>
	public int GetActivityCountAboveLevel(int level) {
		int count = 0;
		foreach (Activity activity in activityProgress) {
			if (activity.level >= level)
				++count;
		}
		return count;
	}

    public Activity GetActivityProgress(Activities act)
    {
        return activityProgress.Find(_activity => _activity.activity == act);
    }

	/// <summary>
	/// Hero-type books get an entry created on first request; any other type returns null and is
	/// never stored on the hero.
	/// </summary>
	public Book GetBook(int book_id) {
		if (BookDB.GetBookData(book_id).type == BookType.hero) {
			Book book = books.Find(_book => _book.id == book_id);
			if (book == null) {
				book = new Book(book_id);
				books.Add(book);
			}
			return book;
		} else
			return null;
	}

	/// <summary>
	/// Returns the neutral value when there is no bonus: 0 for flat books and 1 for multiplier
	/// books. A missing BookData counts as multiplier. No entry is created.
	/// </summary>
	public double GetBookBonus(GameManager GM, int book_id) {
		BookData data = BookDB.GetBookData(book_id);
		if (data == null)
			return 1;

		if (data.type == BookType.hero) {
			Book book = books.Find(_book => _book.id == book_id);
			if (book == null) {
				if (data.modType == ModType.flat)
					return 0;
				else
					return 1;
			}
			return book.DetermineBonus(GM);
		} else {
			if (data.modType == ModType.flat)
				return 0;
			else
				return 1;
		}
	}

	/// <summary>
	/// Finds the hero's least advanced book that the library still holds, that no hero is currently
	/// reading and that is not maxed. Ties keep the earlier book, and it returns null when none
	/// qualify.
	/// </summary>
	public Book GetBookLowest(GameManager GM) {
		Book lowest = null;
		int lowChapter = 999;
		foreach (Book book in this.books) {

			Book playerBook = GM.player.library.GetBook(book.id);
			if (playerBook == null)
				continue;

			if (playerBook.hero_reader_id > 0)
				continue;

			if (book.IsMaxed())
				continue;

			if (book.chaptersComplete < lowChapter) {
				lowest = book;
				lowChapter = book.chaptersComplete;
			}
		}

		return lowest;
	}

	/// <summary>
	/// Divides the nine non-HP stats by 9; the divisor assumes the ten-stat list RollInitialStats
	/// builds.
	/// </summary>
	public double GetAverageStats()
    {
		double average = 0;
		foreach (Stat stat in this.stats) {
			if (stat.stat != Stats.maxHP)
				average += stat.calculatedValue;
		}

		return average / 9;
	}

	/// <summary>
	/// The element needs an entry in baseResistences, which SetInitialElementResistance gives every
	/// element except none. The prestige upgrade for the element is added, and the matching
	/// affinity passive is added too, except for pizza, where it is subtracted.
	/// </summary>
	public float GetAffinityValueNoEquip(Element element) {
        ElementalProperty check = this.baseResistences.Find(resist => resist.element == element);

        float baseValue = check.value;
        switch(check.element)
        {
            case Element.air:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.air).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityAir)
                    baseValue += (float)passiveAbility.value;
                break;
            case Element.awesome:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.awesome).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityAwesome)
                    baseValue += (float)passiveAbility.value;
                break;
            case Element.earth:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.earth).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityEarth)
                    baseValue += (float)passiveAbility.value;
                break;
            case Element.fire:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.fire).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityFire)
                    baseValue += (float)passiveAbility.value;
                break;
            case Element.holy:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.holy).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityHoly)
                    baseValue += (float)passiveAbility.value;
                break;
            case Element.lightning:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.lightning).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityLightning)
                    baseValue += (float)passiveAbility.value;
                break;
            case Element.pizza:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.pizza).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityPizza)
                    baseValue -= (float)passiveAbility.value;
                break;
            case Element.stupid:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.stupid).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityStupid)
                    baseValue += (float)passiveAbility.value;
                break;
            case Element.@void:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.@void).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityVoid)
                    baseValue += (float)passiveAbility.value;
                break;
            case Element.water:
                baseValue += (float)GetPrestigeUpgrade(PrestigeUpgradeType.water).GetValue();
                if (passiveAbility.passiveType == HeroPassiveType.affinityWater)
                    baseValue += (float)passiveAbility.value;
                break;
        }

        return baseValue;
    }

    public float GetBaseAffinityValue( Element element)
    {
        ElementalProperty check = this.baseResistences.Find(resist => resist.element == element);

        return check.value;
    }

    /// <summary>
    /// Creates, stores and returns a new HeroClass for an id the hero has never had.
    /// </summary>
    public HeroClass GetClass(int id) {
		HeroClass heroClass = classProgress.Find(item => item.id == id);
		if (heroClass == null) {
			heroClass = new HeroClass(id);
			classProgress.Add(heroClass);
		}
		return heroClass;
	}

	/// <summary>
	/// Weights each stat: the class attack stat at 1/2.5, toughness and spirit at 1/15, agility at
	/// 1/10, other stats at 1/25, and max HP not at all. Attack stat 50 and toughness 30 give 20 +
	/// 2 = 22. The attack stat is tested first, so it keeps the top weight even when it is agility.
	/// </summary>
	public double GetCombatRating(GameManager GM, bool forDiving = true) {
		double combatRating = 0;
		foreach (Stat stat in stats) {
				if (stat.stat == attackStat) {
					combatRating += stat.calculatedValue / 2.5;
				} else if (stat.stat == Stats.toughness) {
					combatRating += stat.calculatedValue / 15.0;
				} else if (stat.stat == Stats.spirit) {
					combatRating += stat.calculatedValue / 15.0;
				} else if (stat.stat == Stats.agility) {
					combatRating += stat.calculatedValue / 10.0;
				} else if (stat.stat != Stats.maxHP) {
					combatRating += stat.calculatedValue / 25.0;
				}
		}

		if (forDiving)
			return combatRating * GM.dungeonDiverMgr.diveCombatPowerBoost;
		else
			return combatRating;
	}

	public Book GetCurrentBook(GameManager GM) {
		if (currentBook == 0)
			return null;

		// Hero-type books live in the hero's own list; others come from the player's library.
		if (BookDB.GetBookData(currentBook).type == BookType.hero) {
			return (books.Find(book => book.id == currentBook));
		} else {
			return (GM.player.library.books.Find(book => book.id == currentBook));
		}
	}

	/// <summary>
	/// Id 0 returns null; any other id creates and stores an entry on first use, so the stat code
	/// can always call GetEffect.
	/// </summary>
	public DojoProgress GetDojoProgress(int id) {
		if (id == 0)
			return null;
		DojoProgress progress = dojoProgress.Find(prog => prog.id == id);

		if (progress == null) {
			progress = new DojoProgress(id);
			dojoProgress.Add(progress);
		}

		return progress;
	}

	/// <summary>
	/// Returns the first equipped item whose data slot matches, or null.
	/// </summary>
	public Equipment GetEquipped(GameManager GM, EquipSlot slot) {
		foreach (Equipment equip in equipped) {
            if (equip.GetData().slot == slot)
                return equip;
        }

        return null;
	}

    // Functions to return unique helper combat characters
    public Animal GetOwnedAnimal(Player player)
    {
        // A helper belongs to this hero when its id equals the hero's id; the three getters below
        // use the same rule.
        foreach(Character combatant in player.combatHelpers)
        {
            if(combatant.type == CombatantType.Animal)
            {
                Animal animal = combatant.ConvertToAnimal();
                if (animal != null && animal.id == this.id)
                    return animal;
            }
        }

        return null;
    }

	public Banner GetOwnedBanner(Player player) {
		foreach (Character combatant in player.combatHelpers) {
			if (combatant.type == CombatantType.Banner) {
				Banner banner = combatant.ConvertToBanner();
				if (banner != null && banner.id == this.id)
					return banner;
			}
		}

		return null;
	}

	public MedicalTent GetOwnedTent(Player player) {
		foreach (Character combatant in player.combatHelpers) {
			if (combatant.type == CombatantType.MedicTent) {
				MedicalTent tent = combatant.ConvertToMedicalTent();
				if (tent != null && tent.id == this.id)
					return tent;
			}
		}

		return null;
	}

	public Turret GetOwnedTurret(Player player) {
		foreach (Character combatant in player.combatHelpers) {
			if (combatant.type == CombatantType.Turret) {
				Turret turret = combatant.ConvertToTurret();
				if (turret != null && turret.id == this.id)
					return turret;
			}
		}

		return null;
	}

    /// <summary>
    /// A missing upgrade comes back as a level 0 object that is not added to the list, so changes
    /// to it are lost; LevelUpPrestige is the path that stores upgrades.
    /// </summary>
    public PrestigeUpgrade GetPrestigeUpgrade(PrestigeUpgradeType type)
    {
        if(prestigeUpgrades == null)
            prestigeUpgrades = new List<PrestigeUpgrade>();

        PrestigeUpgrade upgrade = prestigeUpgrades.Find(_upgrade => _upgrade.upgrade == type);

        if (upgrade == null)
            upgrade = new PrestigeUpgrade { upgrade = type, level = 0 };

        return upgrade;
    }

	/// <summary>
	/// Searches unequipped skills first. If not found and onlyUnequipped is false, it searches the
	/// equipped skills, then falls back to a blank Skill that is not stored. With onlyUnequipped
	/// true, a miss returns null.
	/// </summary>
	public Skill GetSkill(int id, bool onlyUnequipped = false){
		Skill skill = skills.Find(item => item.id == id);
		if (skill == null && !onlyUnequipped) {
            foreach (Skill check in equippedSkills)
            {
                if (check.id == id)
                    return check;
            }
			skill = new Skill();
		}
		return skill;
	}

	/// <summary>
	/// Creates and stores a loadout for a slot that has none yet.
	/// </summary>
	public SkillLoadout GetSkillLoadout(int whichLoadoutSlot) {
		SkillLoadout loadout = skillLoadouts.Find(_loadout => _loadout.loadoutSlot == whichLoadoutSlot);
		if (loadout == null) {
			loadout = new SkillLoadout(whichLoadoutSlot);
			skillLoadouts.Add(loadout);
		}
		return loadout;
	}

	public Stance GetStance( int id)
    {
        return battleStances.Find(stance => stance.id == id);
    }

	public float GetDiveSpeedBonus(GameManager GM) {
        // The dive speed bonus is a product of book 580, talent 5071, the dive activity level, the
        // property pool and buffs, and the divingBoost passive adds 1 + value.
        double speed = GM.player.library.GetBookBonus(580, GM, this)
            * GetTalent(5071).calculatedValue
            * GetActivityProgress(Activities.dungeonDive).GetLevelBonusMult()
            * GetPropertyValue(GlobalModTypes.diveSpeed)
            * GetBuffValue(GlobalModTypes.diveSpeed);

        if (passiveAbility.passiveType == HeroPassiveType.divingBoost)
            speed *= (1 + (float)passiveAbility.value);
        return (float)speed;
	}

	public double GetStudySpeedBonus(GameManager GM) {
		double bonus = GM.player.library.GetBookBonus(500, GM, this);

        if (passiveAbility.passiveType == HeroPassiveType.studyBoost)
            bonus *= 1 + passiveAbility.value;

        bonus *= (GetPropertyValue(GlobalModTypes.studySpeed) * GetBuffValue(GlobalModTypes.studySpeed));

        double talentBonus = 1;
        // While studying, talent 7071 is recomputed live; otherwise its cached calculatedValue is
        // used.
        if (activity == Activities.study)
            talentBonus = GetTalent(7071).GetTalentBonus(this, false, 1, false);
        else
            talentBonus = GetTalent(7071).calculatedValue;

        bonus *= talentBonus;

        bonus *= GetActivityProgress(Activities.study).GetLevelBonusMult();

		return bonus;
	}

	/// <summary>
	/// A missing talent is created and stored on lookup. Ids 3 and below are unlocked as soon as
	/// they are created.
	/// </summary>
	public Talent GetTalent(int talentID) {
        if (talents == null)
        {
            talents = new List<Talent>(); // Error fix for prior version saved heroes
        }
		Talent talent = talents.Find(data => data.id == talentID);
		if (talent == null) {
			talent = new Talent(talentID);
			if (talent.id <= 3)
				talent.Unlock();
			talents.Add(talent);
		}
		return talent;
	}

	/// <summary>
	/// Sums the levels above 1. The default exclusion is waitingForTrial, which BuildActivityList
	/// never adds, so by default every activity counts.
	/// </summary>
	public int GetTotalActivityLevels(Activities actyToExclude = Activities.waitingForTrial) {
		int level = 0;
		foreach (Activity activity in activityProgress) {
			if (activity.activity != actyToExclude)
				level += (activity.level - 1);
		}

		return level;
	}

	public int GetTotalClassLevels() {
		int level = 0;
		foreach (HeroClass heroClass in classProgress) {
			level += heroClass.level;
		}
		return level;
	}

	public int GetTotalClassFamilyLevels(ClassFamily fam) {
		int level = 0;
		foreach (HeroClass heroClass in classProgress) {
			// Class id 0 and classes without levels are skipped before the class data is asked for
			// its family.
			if (heroClass.id != 0 && heroClass.level > 0 && heroClass.GetData().HasFamily(fam))
				level += heroClass.level;
		}
		return level;
	}

	public int GetTotalSkillLevels() {
		int level = 0;
		foreach (Skill skill in skills) {
			level += skill.level;
		}
        foreach (Skill skill in equippedSkills)
        {
            level += skill.level;
        }
		return level;
	}

    /// <summary>
    /// Refreshes each talent's computed bonus, which later code reads as calculatedValue.
    /// </summary>
    public void InitializeTalents(GameManager GM)
    {
        foreach(Talent talent in talents)
        {
            talent.GetTalentBonus(this, false, 0, false);
        }
    }

	public bool IsNaked(){
		if (equipped.Count > 0)
			return false;
		else
			return true;
	}

    public bool IsSkillEquipped(int skillID)
    {
        foreach(Skill skill in equippedSkills)
        {
            if (skill.id == skillID)
                return true;
        }

        return false;
    }

	public bool IsTraining(GameManager GM) {
		foreach (TrainingItem item in GM.player.dojo.trainingItems) {
			if (item.assignedHeroId == id) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Relies on GetSkill returning a blank Skill with id 0 when the hero has no such skill in
	/// either list.
	/// </summary>
	public bool LearnSkill(SkillData data) {
		Skill check = GetSkill(data.id);
		if (check.id != 0)
			return false;

		Skill skill = new Skill(data.id, data);
		skills.Add(skill);

		return true;
	}

	/// <summary>
	/// The next requirement grows by the previous gap times a factor that falls with level.
	/// Starting from expLast 0 and expNext 100, level 2 gives gap 100 → expLast 100, expNext 300.
	/// Level 3 gives gap 200 × 1.8 → expNext 660.
	/// </summary>
	public void LevelUpExp(GameManager GM) {
		level += 1;

		double expDiff = (expNext - expLast);

		expLast = expNext;

		if (level == 2)
			expNext += expDiff * 2;
		else if (level == 3)
			expNext += expDiff * 1.8;
		else if (level == 4)
			expNext += expDiff * 1.6;
		else if (level <= 10)
			expNext += expDiff * 1.4;
		else if (level <= 20)
			expNext += expDiff * 1.35;
		else if (level <= 30)
			expNext += expDiff * 1.3;
		else if (level <= 40)
			expNext += expDiff * 1.25;
		else if (level <= 50)
			expNext += expDiff * 1.23;
		else if (level <= 60)
			expNext += expDiff * 1.21;
		else if (level <= 70)
			expNext += expDiff * 1.19;
		else if (level <= 80)
			expNext += expDiff * 1.17;
		else if (level <= 90)
			expNext += expDiff * 1.15;
		else
			expNext += expDiff * 1.13;


        // Each level-up recomputes stats, grants one particle, recomputes earned talent points and
        // checks an achievement.
        UpdateModifiedStats(GM);
        GM.player.GainResource(ResourceType.particles, 1, GM, false, false);
		CalcTalentPoints(GM);
		GM.cheevMgr.CheckCheevProgress(510, 0);
	}

	/// <summary>
	/// Unlike GetPrestigeUpgrade, this stores a new upgrade, starting at the given level count.
	/// </summary>
	public void LevelUpPrestige(PrestigeUpgradeType type, int levels)
    {
        PrestigeUpgrade upgrade = prestigeUpgrades.Find(_upgrade => _upgrade.upgrade == type);

        if (upgrade == null)
        {
            upgrade = new PrestigeUpgrade { upgrade = type, level = levels };
            prestigeUpgrades.Add(upgrade);
            return; 
        }

        upgrade.level += levels;
    }

	/// <summary>
	/// The cost is added to talentPointsUsed without a check against talentPointsEarned; the bonus
	/// is recomputed before stats are rebuilt.
	/// </summary>
	public void LevelUpTalent(Talent talent, int cost, GameManager GM) {
		talentPointsUsed += cost;
		talent.LevelUp();
		talent.GetTalentBonus(this, false, 0, false); 

		UpdateModifiedStats(GM);
	}

	public bool NeedsHealed(bool tent)
    {
        if (status == CombatStatus.dead)
            return false;

        float last = healThreshold;
		// In a tent, the threshold moves halfway toward full health: 0.4 becomes 0.7. A threshold
		// of 0.99 or more is used as is.
		if (tent && healThreshold < .99) {
			last = 1 - ((1 - last) / 2);
		}

		if (GetStat(Stats.maxHP).CurrentPercentage() <= last)
			return true;
		else
			return false;
	}

	public void Prestige(bool resetClasses, bool resetActivities, bool resetSkills, GameManager GM) {

        level = 1;
		exp = 0;
		// Unlike ResetExpToInitialState, the rarity amount is not added; instead the startXp
		// prestige value is subtracted.
		expNext = this.initialExpReq - GetPrestigeUpgrade(PrestigeUpgradeType.startXp).GetValue();
		expLast = 0;

		if (resetClasses) {
			classProgress = new List<HeroClass>();
			SetClass(0, GM);
			currentClass.level = 1;
            // Resetting classes also wipes permanent talents; otherwise permanent talents with
            // levels keep them.
            ResetAllTalents(GM,true);
		} else {
            // reset talents but dont reset prestige ones
            ResetAllTalents(GM);
		}

		if (resetActivities) {
			activityProgress = new List<Activity>();
			BuildActivityList();
		}

		// Skills are dropped only when classes reset too; otherwise each skill, equipped or not,
		// goes through its own Prestige step.
		if (resetSkills) {
			if (resetClasses) {
				skills = new List<Skill>();
                equippedSkills = new List<Skill>();
			} else {
				foreach (Skill skill in skills) {
					skill.Prestige(GM.skillDB.GetSkillData(skill.id));
				}
                foreach(Skill skill in equippedSkills)
                {
                    skill.Prestige(GM.skillDB.GetSkillData(skill.id));
                }
			}
		}

        metrics.SetMetricValue(MetricType.trialComplete, 0);
		metrics.UpdateMetric(MetricType.timesPrestiged, 1);
		GM.cheevMgr.CheckCheevProgress(700, metrics.GetMetricValue(MetricType.timesPrestiged));

        GenerateOfferedPassiveList();
        UpdateModifiedStats(GM);
    }

    /// <summary>
    /// The random effect is applied with the hero's mulletude and also returned to the caller.
    /// </summary>
    public StatusEffect RandomBattleStatusEffect(bool positive, GameManager GM, float duration = 30)
    {
        StatusEffect status;
        if (positive)
        {
            status = new StatusEffect(StatusEffects.randomPositive, duration);
        }
        else
        {
            status = new StatusEffect(StatusEffects.randomNegative, duration);
        }

        this.ApplyStatusEffect(status, GetEffectiveStat(Stats.mulletude, GM), GM);

        return status;
    }

	public void RandomName(){
		name = RandGen.GetRandomName();
	}

    /// <summary>
    /// A queued item that never fired is refunded unless a consume roll hits. The chance is
    /// consumeChance divided by the global mod: 0.5 / 2 = 0.25, so 75% of the time the item returns
    /// to the bag. The queue is always cleared.
    /// </summary>
    public void ReclaimUnusedBattleItem(GameManager GM)
    {
        if(queuedBattleItemID > 0)
        {
            float consumeChance = ((float)ItemDB.GetItemData(queuedBattleItemID).consumeChance / (float)GM.GetGlobalModValue(GlobalModTypes.itemConsumeChance, false, ModType.mult));
            if (CustomFunctions.GetRandomNumber(0, 1) > consumeChance)
            {
                Item reItem = new Item(queuedBattleItemID);
                GM.inventoryMgr.ConsumableDirectToBag(reItem);
            }

            queuedBattleItemID = 0;
        }
    }

    /// <summary>
    /// The percent part is a share of the full cooldown length from ResetItemCooldown. Both parts
    /// stop at zero.
    /// </summary>
    public void ReduceItemCooldownTimer(GameManager GM,float percentAmount, float flatAmount = 0)
    {
        if (percentAmount > 0)
        {
            itemCooldownTimer -= (ResetItemCooldown(GM, true) * percentAmount);
            if (itemCooldownTimer < 0)
                itemCooldownTimer = 0;
        }
        if(flatAmount > 0)
        {
            itemCooldownTimer -= flatAmount;
            if (itemCooldownTimer < 0)
                itemCooldownTimer = 0;
        }
    }

    /// <summary>
    /// Talents whose data no longer exists are removed after the loop, since the list cannot change
    /// while it is being iterated. The rest are set to level −1 and recomputed, except permanent
    /// talents that have a level. Those keep their level and are charged their first-level cost in
    /// the new talentPointsUsed. Initial talents are then unlocked again, and the reset cooldown is
    /// 84000 s unless cheats are on.
    /// </summary>
    public void ResetAllTalents(GameManager GM, bool classPrestige = false)
    {
        int newTalentPts = 0;
        List<Talent> toRemove = new List<Talent>();
        // remove unpermanent talents
        foreach(Talent talent in talents)
        {
            TalentData data = TalentDB.GetTalentData(talent.id);
            if (data == null)
            {
                toRemove.Add(talent);
                continue;
            }
            if (!data.permanent || classPrestige)
            {
                talent.level = -1;
                talent.GetTalentBonus(this);
            }
            else
            {
                if (talent.level > 0) // keep talent level
                    newTalentPts += data.firstLvlCost;
                else
                    talent.level = -1;
            }
        }

        foreach(Talent tal in toRemove)
        {
            talents.Remove(tal);
        }

        GM.heroMgr.talentManager.UnlockInitialTalents(this);
        talentPointsUsed = newTalentPts;

        if (GM.player.settings.IsEnabled(SettingType.cheatsEnabled))
            talentResetCountdown = 0;
        else
            talentResetCountdown = 84000f;
    }

    /// <summary>
    /// The first requirement is initialExpReq plus a rarity amount, from 3 for common up to 40 for
    /// awesome; crappy adds nothing.
    /// </summary>
    public void ResetExpToInitialState()
    {
		double modifier = 0;
		switch (heroRarity) {
			case Rarity.awesome:
            modifier = 40;
				break;
			case Rarity.divine:
            modifier = 33;
				break;
			case Rarity.mythic:
            modifier = 27;
				break;
			case Rarity.legendary:
            modifier = 21;
				break;
			case Rarity.epic:
            modifier = 16;
				break;
			case Rarity.uber:
            modifier = 12;
				break;
			case Rarity.rare:
            modifier = 9;
				break;
			case Rarity.uncommon:
            modifier = 6;
				break;
			case Rarity.common:
            modifier = 3;
				break;
		}

		expNext = initialExpReq + modifier;
		exp = 0;
		expLast = 0;
    }

    /// <summary>
    /// The full cooldown is 90 s divided by the global mod and scaled by the class modifier. With
    /// justGetValue it only returns that length; otherwise it starts the timer and returns 1.
    /// </summary>
    public float ResetItemCooldown(GameManager GM, bool justGetValue = false)
    {
        float chanceToRedo = ((90f / (float)GM.GetGlobalModValue(GlobalModTypes.heroItemCooldown, false, ModType.mult)) * currentClassData.itemCooldownMod);
        if (justGetValue)
            return chanceToRedo;
        
        itemCooldownTimer = chanceToRedo;
        return 1;
    }

    /// <summary>
    /// The rez clock length is 3600 s divided by the global mod; it is returned when only asked
    /// for, otherwise it is stored and 0 is returned.
    /// </summary>
    public float ResetRezClock(GameManager GM, bool justGetValue = false)
    {
        float timer = 3600f / (float)GM.GetGlobalModValue(GlobalModTypes.rezDecrementSpeed, true, ModType.mult);

        if (justGetValue)
            return timer;
        
        rezResetClock = timer;
        return 0;
    }

    /// <summary>
    /// Each stat's range is scaled by bonus, and a rarity value from 0 for crappy to 13 for awesome
    /// is passed as the last argument. Max HP rolls between 45 and 55 times the bonus; agility,
    /// luck and mulletude have their own ranges.
    /// </summary>
    public void RollInitialStats(double bonus){
		float bumpi = 0;

		switch (heroRarity) {
			case Rarity.awesome:
            bumpi += 13;
				break;
			case Rarity.divine:
            bumpi += 11;
				break;
			case Rarity.mythic:
            bumpi += 9;
				break;
			case Rarity.legendary:
            bumpi += 7;
				break;
			case Rarity.epic:
            bumpi += 5;
				break;
			case Rarity.uber:
            bumpi += 4;
				break;
			case Rarity.rare:
            bumpi += 3;
				break;
			case Rarity.uncommon:
            bumpi += 2;
				break;
			case Rarity.common:
            bumpi += 1;
				break;
		}

		double maxHP = CustomFunctions.RandomWeightedTowardsMedian(45 * bonus, 55 * bonus, 0, bumpi);
		double stren = CustomFunctions.RandomWeightedTowardsMedian(7 * bonus, 11 * bonus, 0, bumpi);
		double tough = CustomFunctions.RandomWeightedTowardsMedian(7 * bonus, 11 * bonus, 0, bumpi);
		double spir = CustomFunctions.RandomWeightedTowardsMedian(7 * bonus, 11 * bonus, 0, bumpi);
		double intly = CustomFunctions.RandomWeightedTowardsMedian(7 * bonus, 11 * bonus, 0, bumpi);
		double agi = CustomFunctions.RandomWeightedTowardsMedian(6 * bonus, 10 * bonus, 0, bumpi);
		double per = CustomFunctions.RandomWeightedTowardsMedian(7 * bonus, 11 * bonus, 0, bumpi);
		double luck = CustomFunctions.RandomWeightedTowardsMedian(6 * bonus, 12 * bonus, 0, bumpi);
		double aptit = CustomFunctions.RandomWeightedTowardsMedian(7 * bonus, 11 * bonus, 0, bumpi);
		double mullet = CustomFunctions.RandomWeightedTowardsMedian(6 * bonus, 12 * bonus, 0, bumpi);

		stats.Clear();

		// Replaces the list with exactly ten stats; damage and block are never among them.
		stats = new List<Stat>() {
			new Stat(Stats.maxHP, maxHP),
			new Stat(Stats.strength, stren),
			new Stat(Stats.toughness, tough),
			new Stat(Stats.spirit, spir),
			new Stat(Stats.intelligence, intly),
            new Stat(Stats.agility, agi),
			new Stat(Stats.luck, luck),
			new Stat(Stats.mulletude, mullet),
			new Stat(Stats.aptitude, aptit),
			new Stat(Stats.perception, per),
		};
	}
    
	/// <summary>
	/// Setting a class clears the talent reset countdown and redoes the default skill. Only a hero
	/// with some age becomes the selected hero, so the constructor's call selects nothing.
	/// </summary>
	public void SetClass(int id, GameManager GM) {
        currentClass = GetClass(id);
        currentClassData = ClassDB.GetClass(id);
        currentClassID = id;
        attackStat = currentClassData.damageStat;
        talentResetCountdown = 0;
        SetDefaultSkill(GM);
		if (heroAge > 0) {
			GM.heroMgr.selectedHero = this;
		}
	}
	
	/// <summary>
	/// Slot 0 of equippedSkills is kept for the class default skill. A real skill in that slot goes
	/// back to skills first. Below class level 2 the slot is left blank; from level 2 on it takes
	/// the given or class default skill, which is removed from skills.
	/// </summary>
	public void SetDefaultSkill(GameManager GM, Skill defaultSkill = null) {
        if (equippedSkills.Count == 0)
            equippedSkills.Add(new Skill());

        if (equippedSkills[0].id > 0)
        {
            skills.Add(equippedSkills[0]);
            equippedSkills[0] = new Skill();
        }

        if(currentClass.level >= 2)
        {
			if (defaultSkill == null)
				defaultSkill = currentClass.ReturnDefaultSkill(this, GM);
            equippedSkills[0] = defaultSkill;
            skills.Remove(defaultSkill);

        }
        else
            equippedSkills[0] = new Skill();
    }
	
	/// <summary>
	/// Wind-up is the item's use speed times the battle timer, shortened by stance 3, the global
	/// item speed mod and the fasterItems passive. Use speed 2 with timer 1.5 gives 3, then stance
	/// 3 gives 2.5, then a mod of 1.25 gives 2.0.
	/// </summary>
	public void SetItemWindupDelay(ItemData data, GameManager GM) {
        actionDelayMax = data.useSpeed * battleTimer;
		if (currentBattleStance == 3)
			actionDelayMax /= 1.2f;
		actionDelayMax /= (float)GM.GetGlobalModValue(GlobalModTypes.itemUseSpeed, false, ModType.mult);

        if (passiveAbility.passiveType == HeroPassiveType.fasterItems)
            actionDelayMax /= (1 + (float)passiveAbility.value);

        actionDelay = actionDelayMax;
	}

	public void SetInitialElementResistance( GameManager GM, bool initialHero)
    {
        if(baseResistences == null)
        {
            baseResistences = new List<ElementalProperty>();
        }

        foreach (Element element in Enum.GetValues(typeof(Element))) {
            if (element == Element.none)
                continue;

            // Each affinity is one weighted roll in 1.0–1.14 minus another in 0–0.14, so it falls
            // between 0.86 and 1.14. Values within 0.005 of 1 snap to 1, 1.005–1.01 snaps to 1.01,
            // and the remaining 0.99–0.995 snaps to 0.99. For example, 1.003 → 1, 1.007 → 1.01 and
            // 0.993 → 0.99.
            float value = (float)CustomFunctions.WeightedRange(1.0, 1.14, 4);
            value -= (float)CustomFunctions.WeightedRange(0.0, .14, 4);
            if (value > 1 && value < 1.005)
                value = 1;
            else if (value < 1 && value > .995)
                value = 1;
            else if (value > 1.005 && value < 1.01)
                value = 1.01f;
            else if (value > .99f && value < 1)
                value = .99f;

            ElementalProperty property = new ElementalProperty( element, value);
            baseResistences.Add(property);
		}

		if (!initialHero) {
            // For a hired hero, each battlecries effect point adds 0.01 to a random element, and
            // the same element can be picked more than once.
            BuildingUpgrade battlecries = GM.player.fortress.GetBuilding(13).GetBuildingUpgrade(4);
            if(battlecries.level > 0)
            {
                for (int i = 0; i < battlecries.effectAmount; ++i)
                {
                    CustomFunctions.GetRandomItemInList(baseResistences).AddToValue(.01f);
                }
            }
		}

        CalcResistances(null);
	}

    /// <summary>
    /// Advances one hero by the elapsed seconds: regen, skill and item cooldowns, status effects,
    /// buffs, and the current stance's duration, which ChangeBattleStance later turns into an
    /// effect.
    /// </summary>
    public void TimePasses(GameManager GM, float duration, float regenRate = 1)
    {
        this.HpRegenTick(duration * regenRate * GM.adventureMgr.secretMapHpRegenValue, GM);
        CooldownAllSkills(duration);
        UseItemCooldown(duration);
        StatusEffectTick(duration);
        this.BuffDurationDecrement(duration, GM);
        GetStance(currentBattleStance).AddDuration(duration);
        rezTimer -= duration;
    }

	/// <summary>
	/// Unarmed attack delay is 0.75; in formation row 1 the delay is 10% longer.
	/// </summary>
	public void UpdateAttackSpeed(Equipment weapon)
    {
        if(weapon == null)
            attackDelay  = .75f;
        else
            attackDelay = weapon.attackSpeed;

        if (formationRow == 1)
	        attackDelay *= 1.1f;

	}

    public void UpdateFormationRow(GameManager GM, int newRow)
    {
        // Stats are recomputed only when the row actually changes, since the row affects attack
        // delay.
        if (newRow == formationRow)
            return;

        formationRow = newRow;
        UpdateModifiedStats(GM);
    }

    /// <summary>
    /// The order matters: equipment parts of stats and combat values are reset first, then the pool
    /// is rebuilt from gear and relic, then damage, block and chances are computed, and pool
    /// properties are applied to stats before each stat's final CalcStat.
    /// </summary>
    public void UpdateModifiedStats(GameManager GM) {
        // reset all item stats
        foreach (Stat stat in stats)
        {
            stat.ResetEquipmentStats();
        }

        // reset combat chances
        damage = 0;
        block = 0;
        splashChance = .005f;
        deflectChance = .005f;
        blockVariance = .10f;
        damageVariance = .10f;

        // reset damage type if needed
        SetDamageType(GM);

        // build pool of properties
        BuildPropertyPool(GM);

        // update element resistances
        CalcResistances();

        // Pull weapon element, or set unarmed values
		Equipment weapon = GetEquipped( GM, EquipSlot.weapon);

        if (weapon != null)
        {
            attackElement = weapon.element;
        }
		else {
			damage = 2; // giving heroes without a weapon 2 damage, cuz thats the change to not screw up their battle sprite. cool workaround
			damageVariance = .25f;
			UpdateAttackSpeed(weapon);
			// set number of attacks, based on if a shield is equipped
			if (GetEquipped( GM, EquipSlot.shield) == null)
				attacks = 2;
			else
				attacks = 1;
			attackTargets = 1;
		}

        // calc damage amount (weapon and/or class base)
        float reduction = (currentClassData.perLevelDamageInc * (level - 1));
        if (passiveAbility.passiveType == HeroPassiveType.moreDamageStat)
            reduction *= (1 + (float)passiveAbility.value);

        float upgradeReduction = (currentClassData.perLevelBlockInc * (level - 1));
        if (passiveAbility.passiveType == HeroPassiveType.moreBlockStat)
            upgradeReduction *= (1 + (float)passiveAbility.value);

        reduction += (float)GetPrestigeUpgrade(PrestigeUpgradeType.damage).GetValue();
        upgradeReduction += (float)GetPrestigeUpgrade(PrestigeUpgradeType.block).GetValue();

        damage += reduction;
		block += upgradeReduction;

        damage *= (float)currentClassData.GetModValue(Stats.damage, currentClass.level);
        block *= (float)currentClassData.GetModValue(Stats.block, currentClass.level);

        // calculate chance stats
        splashChance = CalcCombatChance( GlobalModTypes.chanceSplash, GM, false, damageType);
        deflectChance = CalcCombatChance( GlobalModTypes.chanceDeflect, GM, false, DamageType.physical);
        canxChance = CalcCombatChance( GlobalModTypes.chanceCanx, GM, false, damageType);
        dodgeChance = CalcCombatChance( GlobalModTypes.chanceDodge, GM, false, DamageType.physical);
        critChance = CalcCombatChance(GlobalModTypes.chanceCrit, GM, false, damageType);

        // apply stat increase of properties
        foreach(SpecialProperty property in propertyPool)
        {
            // stats
            if (property.bonus == GlobalModTypes.strength)
                GetStat(Stats.strength).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.toughness)
                GetStat(Stats.toughness).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.intelligence)
                GetStat(Stats.intelligence).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.spirit)
                GetStat(Stats.spirit).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.agility)
                GetStat(Stats.agility).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.aptitude)
                GetStat(Stats.aptitude).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.perception)
                GetStat(Stats.perception).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.luck)
                GetStat(Stats.luck).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.mulletude)
                GetStat(Stats.mulletude).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.maxHP)
                GetStat(Stats.maxHP).ApplyProperty(property);
            else if (property.bonus == GlobalModTypes.allstats)
            {
                foreach(Stat stat in this.stats)
                {
                    if (stat.stat == Stats.damage || stat.stat == Stats.block)
                        continue;
                    GetStat(stat.stat).ApplyProperty(property);
                }
            }
        }

		// flat is talent 2010 times the blacksmith feature level, kept at zero or above, and added
		// to every stat along with its book bonus.
		double flat = GetTalent(2010).GetTalentBonus(this) * GM.player.GetFeature(Feature.blacksmith).level; // flat can be negative, everything else needs to be 0-1 or greater
		if (flat < 0)
			flat = 0;
		double multi = GM.GetGlobalModValue(GlobalModTypes.allstats, false, ModType.mult);

		// Each family talent adds its excess over 1 times the hero's levels in that family. Talent
		// 1000 at 1.02 with 10 Brawler levels adds 0.2, making multc 1.2. multc is applied to
		// every stat.
		double tri = (GetTalent(1000).calculatedValue - 1) * GetTotalClassFamilyLevels(ClassFamily.Brawler);
		double multr = (GetTalent(3000).calculatedValue - 1) * GetTotalClassFamilyLevels(ClassFamily.Engineer);
		double multo = (GetTalent(5000).calculatedValue - 1) * GetTotalClassFamilyLevels(ClassFamily.Rogue);
		double multm = (GetTalent(7000).calculatedValue - 1) * GetTotalClassFamilyLevels(ClassFamily.Magus);
		double multc = 1 + tri + multr + multo + multm;

		double tpMod = (GetTalent(8010).calculatedValue - 1);

		// max HP
		double bookBonus = GM.player.library.GetBookBonus(521, GM, this);
		double dojoBonus = GetDojoProgress(10).GetEffect( 0);
		double tal = GetTalent(1022).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.maxHP, false, ModType.mult) * multc * multi;
		GetStat(Stats.maxHP).CalcStat(
			this, tal, currentClassData.GetModValue(Stats.maxHP, currentClass.level),
			1, flat + bookBonus, dojoBonus
		);

		// agility
		bookBonus = GM.player.library.GetBookBonus(516, GM, this);
		dojoBonus = GetDojoProgress(130).GetEffect( 0);
		tal = GM.GetGlobalModValue(GlobalModTypes.agility, false, ModType.mult) * multc * multi;
		GetStat(Stats.agility).CalcStat(
			this, tal, currentClassData.GetModValue(Stats.agility, currentClass.level), 
			1, flat + bookBonus, dojoBonus
		);

		// perception
		bookBonus = GM.player.library.GetBookBonus(520, GM, this);
		dojoBonus = GetDojoProgress(120).GetEffect( 0);
		// tal2 carries over: perception and mulletude share talent 5051, aptitude and luck share
		// 3054, strength and toughness share 1053, and intelligence and spirit share 7050. Max HP
		// and agility use 1.
		double tal2 = GetTalent(5051).calculatedValue;
		tal = GetTalent(5010).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.perception, false, ModType.mult) * multc * multi;
		GetStat(Stats.perception).CalcStat(
			   this, tal, currentClassData.GetModValue(Stats.perception, currentClass.level),
			   tal2, flat + bookBonus, dojoBonus
		   );

		// mulletude
		bookBonus = GM.player.library.GetBookBonus(519, GM, this);
		dojoBonus = GetDojoProgress(200).GetEffect( 0);
		tal = GetTalent(5012).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.mulletude, false, ModType.mult) * multc * multi;
		GetStat(Stats.mulletude).CalcStat(
			this, tal, currentClassData.GetModValue(Stats.mulletude, currentClass.level),
			tal2, flat + bookBonus, dojoBonus
		);

		// aptitude
		bookBonus = GM.player.library.GetBookBonus(518, GM, this);
		dojoBonus = GetDojoProgress(150).GetEffect( 0);
        tal2 = GetTalent(3054).calculatedValue;
		tal = GetTalent(3010).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.aptitude, false, ModType.mult) * multc * multi;
		GetStat(Stats.aptitude).CalcStat(
			this, tal, currentClassData.GetModValue(Stats.aptitude, currentClass.level), 
			tal2, flat + bookBonus, dojoBonus
		);

		// luck
		bookBonus = GM.player.library.GetBookBonus(517, GM, this);
		dojoBonus = GetDojoProgress(170).GetEffect( 0);
		tal = GetTalent(3012).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.luck, false, ModType.mult) * multc * multi;
		GetStat(Stats.luck).CalcStat(
			this, tal, currentClassData.GetModValue(Stats.luck, currentClass.level),
			tal2, flat + bookBonus, dojoBonus
		);

		// strength and intelligence each pass on a share of the other's base value
		bookBonus = GM.player.library.GetBookBonus(512, GM, this);
		dojoBonus = GetDojoProgress(100).GetEffect( 0);
		Stat strength = GetStat(Stats.strength);
		Stat intelligence = GetStat(Stats.intelligence);
        tal2 = GetTalent(1053).calculatedValue;
		tal = GetTalent(1010).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.strength, false, ModType.mult) * multc * multi;
		strength.CalcStat(
			this, tal, currentClassData.GetModValue(Stats.strength, currentClass.level),
			tal2, intelligence.baseValue * tpMod + flat + bookBonus, dojoBonus
		);

		// toughness
		bookBonus = GM.player.library.GetBookBonus(513, GM, this);
		dojoBonus = GetDojoProgress(105).GetEffect( 0);
		tal = GetTalent(1012).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.toughness, false, ModType.mult) * multc * multi;
		GetStat(Stats.toughness).CalcStat(
			this, tal, currentClassData.GetModValue(Stats.toughness, currentClass.level),
			tal2, flat + bookBonus, dojoBonus
		);

		// intelligence
		bookBonus = GM.player.library.GetBookBonus(514, GM, this);
		dojoBonus = GetDojoProgress(110).GetEffect( 0);
		tal2 = GetTalent(7050).calculatedValue;
		tal = GetTalent(7012).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.intelligence, false, ModType.mult) * multc * multi;
		intelligence.CalcStat(
			this, tal, currentClassData.GetModValue(Stats.intelligence, currentClass.level),
			tal2, strength.baseValue * tpMod + flat + bookBonus, dojoBonus
		);

		// spirit
		bookBonus = GM.player.library.GetBookBonus(515, GM, this);
		dojoBonus = GetDojoProgress(111).GetEffect( 0);
		tal = GetTalent(7010).calculatedValue * GM.GetGlobalModValue(GlobalModTypes.spirit, false, ModType.mult) * multc * multi;
		double classBonus = 1;
		if (currentClass.id == 2) //if steersmage
		{
			// Each other hero adds their class passive's excess over 1 to classBonus; two others
			// at 1.05 each make it 1.1.
			foreach (Hero hero in GM.player.heroes)
			{
				if (hero.id == id)
					continue;
				classBonus += hero.currentClassData.GetPassiveBonus(0, hero.currentClass, hero) - 1;
			}
		}
		tal *= classBonus;
		GetStat(Stats.spirit).CalcStat(
			this, tal, currentClassData.GetModValue(Stats.spirit, currentClass.level),
			tal2, flat + bookBonus, dojoBonus
		);
    }
	
    /// <summary>
    /// Unlocking the first summoner class also unlocks combat helpers once, showing the plot box
    /// and refreshing the helper count and UI.
    /// </summary>
    public void UnlockClass(int id, GameManager GM)
    {
		HeroClass heroClass = GetClass(id);

		if (heroClass == null)
			return;

		heroClass.Unlock();

		if (ClassDB.GetClass(id).IsSummoner() && !GM.player.IsUnlocked(Unlocks.combatHelpers)) {
			GM.GeneratePlotBox(300, false, false, true);
			GM.player.Unlock(Unlocks.combatHelpers);
			GM.combat.CalculateMaxHelper();
			GM.exploreUI.PopulateCombatHelpers();
		}
    }

    public void UseItemCooldown(float duration)
    {
        if (itemCooldownTimer > 0)
        {
            // The cooldown runs at elapsed seconds divided by the stance's item cooldown factor,
            // so a factor of 2 halves the speed. The timer can go slightly below zero.
            itemCooldownTimer -= (duration / stanceData.itemCooldown);
        }
    }

	/// <summary>
	/// Returns the negative status effect with the most time left, or null when there is none; ties
	/// keep the earlier effect.
	/// </summary>
	public StatusEffect WorstStatusEffect() {
		StatusEffect check = null;
		float time = 0;
		foreach (StatusEffect status in statusEffects) {
			if (status.durationLeft > time) {
				if (!status.positive) {
					time = status.durationLeft;
					check = status;
				}
			}
		}
		return check;
	}

}
