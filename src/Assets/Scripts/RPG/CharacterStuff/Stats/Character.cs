/*
 * Holds one combatant's battle state (stats, buffs, status effects, equipped skills, timers and
 * rolled chances) and the rules that change it during combat. Heroes, enemies and summons all
 * share this type; the ConvertTo helpers reach subtype data, and many branches switch on the type
 * field rather than the runtime class. A pre-battle call to CalcCombatChance with inCombat false
 * computes and stores each chance field; in-combat calls then scale those stored values. Damage,
 * healing, buffs and statuses route through GameManager to update battle-slot visuals, metrics,
 * quests and relic charges. The action gauge runs on curBattleTimer, with actionDelay as a
 * separate countdown that is drained first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Character
{
    public int id;
    public CombatantType type;
    public string name;
    [System.NonSerialized]
    public float damage;
    [System.NonSerialized]
    public float block;
    [System.NonSerialized]
    public int battleSlot;
    /// <summary>
    /// Looked up by Stats value through GetStat; the maxHP entry holds current HP in amountLeft as
    /// well as its calculated maximum.
    /// </summary>
    public List<Stat> stats = new List<Stat>();
    /// <summary>
    /// The dead and fled values make AddBuff, ApplyStatusEffect, RestoreHP and RestoreHpPercent
    /// return early without effect.
    /// </summary>
    public CombatStatus status;
    [System.NonSerialized]
    public float battleTimer;
    [System.NonSerialized]
    public float curBattleTimer;
    /// <summary>
    /// Checked by linear search; CheckSpecificStatus and GetStatusEffect both return only the first
    /// entry of a given effect.
    /// </summary>
    public List<StatusEffect> statusEffects = new List<StatusEffect>();
    /// <summary>
    /// Modifiers stack additively around 1.0 (a modAmount of 1.2 adds 0.2, 0.8 subtracts 0.2); a
    /// buff is dropped only once both its duration and its battle count reach zero.
    /// </summary>
    public List<Buff> buffs = new List<Buff>();
    [System.NonSerialized]
    public int attacks = 1;
    [System.NonSerialized]
    public int attacksLeft = 1;
    [System.NonSerialized]
    public int attackTargets = 1;
    public List<Skill> equippedSkills = new List<Skill>();
    [System.NonSerialized]
    public Character savedAttackTarget;
    /// <summary>
    /// Countdown drained before curBattleTimer by DecrementBattleTimer; set to the attack, defend,
    /// wait or skill windup length by the Set methods.
    /// </summary>
    [System.NonSerialized]
    public float actionDelay;
    [System.NonSerialized]
    public float actionDelayMax;
    [System.NonSerialized]
    public Skill pendingSkill;
    [System.NonSerialized]
    public DamageType damageType = DamageType.physical;
    [System.NonSerialized]
    public float damageVariance = 0.1f;
    [System.NonSerialized]
    public float blockVariance = 0.1f;
    [System.NonSerialized]
    public float attackDelay = 0.5f;
    [System.NonSerialized]
    public Stats attackStat = Stats.strength;
    [System.NonSerialized]
    public Element attackElement;
    /// <summary>
    /// The five chance fields start at these defaults but are overwritten by the out-of-combat
    /// branch of CalcCombatChance for heroes; the in-combat branch reads them as its base.
    /// </summary>
    [System.NonSerialized]
    public float splashChance = 0.01f;
    [System.NonSerialized]
    public float deflectChance = 0.01f;
    [System.NonSerialized]
    public float dodgeChance = 0.05f;
    [System.NonSerialized]
    public float critChance = 0.05f;
    [System.NonSerialized]
    public float canxChance = 0.1f;
    /// <summary>
    /// Each property adds its value to a base of 1.0 in GetPropertyValue, so an empty pool yields a
    /// neutral 1.0 multiplier.
    /// </summary>
    [System.NonSerialized]
    public List<SpecialProperty> propertyPool = new List<SpecialProperty>();
    /// <summary>
    /// Rebuilt by CalcResistances; ApplyElementalMod only changes elements already present here.
    /// </summary>
    [System.NonSerialized]
    public List<ElementalProperty> calcResistences = new List<ElementalProperty>();
    /// <summary>
    /// Set on death from CalcRezTime and zeroed by Ressurect.
    /// </summary>
    public float rezTimer;
    [System.NonSerialized]
    public int enemyID = 0;
    [System.NonSerialized]
    public EnemyType enemyType = EnemyType.normal;

    public Character() {}
    public Character(CombatantType type) { this.type = type; }

    /// <summary>
    /// Stores a copy of the incoming buff so the caller's template is never mutated by later
    /// stacking or decrement.
    /// </summary>
    public void AddBuff(Buff newBuff, GameManager GM)
    {
        if (status == CombatStatus.dead || status == CombatStatus.fled) { return; }
        // Hero buff counts go to both the hero's and the player's metrics before any stacking
        // check, so a stacked buff still counts.
        if (type == CombatantType.Hero) { ConvertToHero().metrics.UpdateMetric(MetricType.buffsHad, 1); GM.player.metrics.UpdateMetric(MetricType.buffsHad, 1); }
        Buff newBuffCopy = new Buff(newBuff.buff, newBuff.modAmount, newBuff.buffDuration, newBuff.battlesRemaining, newBuff.buffSource, newBuff.displayType);
        BattleSlot bs = GetBattleSlot(GM.exploreUI);
        if (bs != null) { bs.BuffTrigger(newBuffCopy.buff); }

        bool alreadyHasBuff = false;
        foreach (Buff buff in buffs)
        {
            if (buff.buff == newBuffCopy.buff && buff.buffSource == newBuffCopy.buffSource)
            {
                // Stacks only with an existing buff of the same type and source that points the
                // same way: 1.2 onto 1.3 stacks, 0.8 onto 1.2 is added as a separate entry, and a
                // modAmount of exactly 1 never stacks.
                if (buff.modAmount > 1f && newBuffCopy.modAmount > 1f || buff.modAmount < 1 && newBuffCopy.modAmount < 1)
                {
                    buff.StackBuff(newBuffCopy);
                    alreadyHasBuff = true;
                    break;
                }
            }
        }
        if (alreadyHasBuff == false) { buffs.Add(newBuffCopy); }
        if (newBuffCopy.buff == GlobalModTypes.maxHP) { GetEffectiveStat(Stats.maxHP, GM); }//recalc max HP for next use
    }

    /// <summary>
    /// Scales the time a combatant's gauge advances per update. Sleep stops it entirely; other
    /// statuses chain multiplicatively, e.g. a tick of 1.0 while stoned and hasted becomes 1.0 / 5
    /// * 1.25 = 0.25.
    /// </summary>
    public float AdjustBattleTickForStatuses(float tick)
    {
        if (CheckSpecificStatus(StatusEffects.sleep) > 0.0f) { return 0.0f; }
        if (CheckSpecificStatus(StatusEffects.unbalanced) > 0.0f) { tick /= 1.25f; }
        if (CheckSpecificStatus(StatusEffects.stoned) > 0.0f) { tick /= 5.0f; }
        if (CheckSpecificStatus(StatusEffects.frozen) > 0.0f) { tick /= 1.5f; }
        if (CheckSpecificStatus(StatusEffects.haste) > 0.0f) { tick *= 1.25f; }
        if (CheckSpecificStatus(StatusEffects.slow) > 0.0f) { tick *= 0.8f; }
        return tick;
    }

    /// <summary>
    /// Adds the value to the first matching element's resistance; if CalcResistances created no
    /// entry for that element, the modifier is dropped.
    /// </summary>
    public void ApplyElementalMod(ElementalProperty prop)
    {
        foreach (ElementalProperty resist in calcResistences)
        {
            if (resist.element == prop.element) { resist.AddToValue(prop.GetActualValue()); break; }
        }
    }

    /// <summary>
    /// Returns false only when a negative status is resisted; dead or fled targets report true
    /// without receiving anything. The stored status is a fresh copy, so hero passives can change
    /// its duration without touching the caller's object.
    /// </summary>
    public bool ApplyStatusEffect(StatusEffect status, double imposerMulletude, GameManager GM, double skillBous = 1.0)
    {
        StatusEffect newStatus = new StatusEffect(status.statusEffect, status.durationLeft);
        // The copy is made before this check, so the incoming object is never altered even when
        // the call is ignored.
        if (this.status == CombatStatus.dead || this.status == CombatStatus.fled) { return true; }
        if (type == CombatantType.Hero) 
        { 
            ConvertToHero().metrics.UpdateMetric(MetricType.statusEffectsHad, 1); GM.player.metrics.UpdateMetric(MetricType.statusEffectsHad, 1);
            // Hero passives scale only the new copy: a value of 0.5 shortens a bad status of 10 to
            // 6.67 or lengthens a good one to 15.
            if (!newStatus.positive && ConvertToHero().passiveAbility.passiveType == HeroPassiveType.lessBadStatus) { newStatus.durationLeft /= 1f + (float)ConvertToHero().passiveAbility.value; }
            else if (newStatus.positive && ConvertToHero().passiveAbility.passiveType == HeroPassiveType.moreGoodStatus) {  newStatus.durationLeft *= 1f + (float)ConvertToHero().passiveAbility.value; }
        }
        BattleSlot bs = GetBattleSlot(GM.exploreUI);
        if (bs != null) { bs.StatusTrigger(newStatus.statusEffect); }
        if (newStatus.positive == false)
        {
            double resistBonusFromBoss = 1.0;
            if (type == CombatantType.Enemy) 
            { 
                // Bosses and minibosses get an extra resistance divisor from a talent rollup
                // across the battle's heroes, fed to ResistStatus as extraBonus.
                if (enemyType == EnemyType.boss || enemyType == EnemyType.miniboss) { resistBonusFromBoss = GM.player.TalentBonusRollUp(GM.adventureMgr.activeEvent.battle.battleHeroes, 5062) - 1.0; }
            }            
            if (ResistStatus(newStatus.statusEffect, resistBonusFromBoss, GM)) { bs.StatusResist(newStatus.statusEffect); return false; }
        }
        bool alreadyHasStatus = false;
        double newStatusMod = 1.0;
        // Positive statuses use a very flat curve of the imposer's own mulletude: 10000 gives
        // 10000^0.05 - 0.25 ≈ 1.33.
        if (newStatus.positive && imposerMulletude > 0.0) { newStatusMod = System.Math.Pow(imposerMulletude, 0.05) - 0.25; } //causes mulletude to go much higher to counter the much lower scaling on spirit
        else if (imposerMulletude > 0.0) { newStatusMod = System.Math.Sqrt(imposerMulletude / GetEffectiveStat(Stats.mulletude, GM)); }
        // The 2.0 cap means mulletude can at most double the stacked duration.
        if (newStatusMod > 2.0) { newStatusMod = 2.0; }
        foreach (StatusEffect curStatus in statusEffects)
        {
            if (curStatus.statusEffect == newStatus.statusEffect)
            {
                // Only a stacked application uses newStatusMod, skillBous and the 0.67 factor;
                // e.g. 10 seconds at mod 1.33 adds about 8.9. A first application keeps its base
                // duration.
                curStatus.IncreaseDuration(newStatus.durationLeft * (float)newStatusMod * (float)skillBous * .67f); //status effects get stacked on top of the longest existing status one already has
                alreadyHasStatus = true;
            }
        }
        if (alreadyHasStatus == false)
        {
            statusEffects.Add(newStatus);
            // Falling asleep cancels any pending cast or item and resets the gauge, then refreshes
            // the displayed gauge.
            if (newStatus.statusEffect == StatusEffects.sleep) { CancelAction(GM); bs.UpdateActionGuage(); }
            if (type == CombatantType.Hero && newStatus.positive) { GM.player.quester.ApplyQuestProgress(QuestType.statusSelf, 1.0); }
            else if (type == CombatantType.Enemy && !newStatus.positive) { GM.player.quester.ApplyQuestProgress(QuestType.statusEnemies, 1.0); }
        }
        return true;
    }

    /// <summary>
    /// Counts down real-time buff durations; a buff with battles remaining survives even after its
    /// timer expires.
    /// </summary>
    public void BuffDurationDecrement(float duration, GameManager GM)
    {
        // Removals are collected first because removing from a List while iterating it with
        // foreach throws.
        List<Buff> buffsToRemove = new List<Buff>();
        foreach (Buff buff in buffs)
        {
            buff.DecrementTime(duration);
            if (buff.buffDuration <= 0 && buff.battlesRemaining <= 0) { buffsToRemove.Add(buff); }
        }
        foreach (Buff buff in buffsToRemove) 
        { 
            buffs.Remove(buff); 
            if (buff.buff == GlobalModTypes.maxHP) { GetEffectiveStat(Stats.maxHP, GM); }//recalc max HP for next use
        }
    }

    /// <summary>
    /// Returns the amount this defender blocks from one hit. Psionic damage bypasses block; magical
    /// halves it. Blessed alone pins the roll at the top of the variance band and jinxed alone at
    /// the bottom; with both or neither it is random.
    /// </summary>
    public float BlockRoll(DamageType damageType)
    {
        float blockEffectiveMod = 1f;
        if (damageType == DamageType.magical) { blockEffectiveMod = 0.5f; }
        else if (damageType == DamageType.psionic) { return 0.0f; }

        //calculate blessed/jinxed modile here
        float hasBlessed = CheckSpecificStatus(StatusEffects.blessed);
        float hasJinxed = CheckSpecificStatus(StatusEffects.jinxed);
        if (hasBlessed > 0.0f && hasJinxed <= 0.0f) { return block * (1.0f + blockVariance) * blockEffectiveMod; }
        else if (hasBlessed <= 0.0f && hasJinxed > 0.0f) { return block * (1.0f - blockVariance) * blockEffectiveMod; }
        // With block 100 and variance 0.1, a physical hit is blocked by 90 to 110, a magical one
        // by 45 to 55.
        return Random.Range(block * (1.0f - blockVariance), block * (1.0f + blockVariance)) * blockEffectiveMod;
    }

    /// <summary>
    /// With inCombat false it builds each base chance from defaults, equipment, prestige, global
    /// mods, talents and passives, then writes it into the matching field for heroes. With inCombat
    /// true it starts from that stored field and applies the current statuses, buffs and luck,
    /// storing nothing.
    /// </summary>
    public float CalcCombatChance(GlobalModTypes type, GameManager GM, bool inCombat, DamageType damType)
    {
        //you should make sure a turret has this property
        if (this.type == CombatantType.Turret)
        {
            if (ConvertToTurret() == null) { return 0.0f; }
            // A turret's crit chance is returned as stored, skipping every modifier; its other
            // chance types continue below.
            if (type == GlobalModTypes.chanceCrit) { return critChance; }
        }

        Hero characterAsHero = ConvertToHero();
        if (inCombat)
        {
            float chance = 0.0f;
            switch (type)
            {
                case GlobalModTypes.chanceDodge:
                    chance = dodgeChance;
                    // Magical hits return a tiny fixed dodge chance before any status, buff or
                    // luck scaling.
                    if (damType == DamageType.magical) { return 1E-08f; } //can't be dodged
                    else if (damType == DamageType.psionic) { chance *= 1.25f; } //easier to dodge
                    if (CheckSpecificStatus(StatusEffects.slow) > 0.0f) { chance *= 0.5f; }
                    if (CheckSpecificStatus(StatusEffects.inept) > 0.0f) { chance *= 0.5f; }
                    if (this.type == CombatantType.Hero)
                    {
                        // Battle stance 4 multiplies dodge by five; a casting hero's dodge is
                        // further scaled by a talent's calculated value.
                        if (characterAsHero.currentBattleStance == 4) { chance *= 5; }
                        if (status == CombatStatus.casting) { chance *= (float)characterAsHero.GetTalent(7033).calculatedValue; }
                    }
                    break;
                case GlobalModTypes.chanceCrit:
                    chance = critChance;
                    if (CheckSpecificStatus(StatusEffects.inept) > 0.0f) { chance *= 0.5f; }//confused
                    if (CheckSpecificStatus(StatusEffects.sharpsight) > 0.0f) { chance *= 2.0f; }
                    break;
                case GlobalModTypes.chanceDeflect:
                    chance = deflectChance;
                    if (CheckSpecificStatus(StatusEffects.inept) > 0.0f) { chance *= 0.5f; }//confused
                    if (damType == DamageType.magical) { return 1E-09f; } //can't be Deflectd
                    break;
                case GlobalModTypes.chanceSplash:
                    // At seven or more targets splash returns 0 outright.
                    if (attackTargets >= 7) { return 0.0f; }//you can't splash more if you're already attacking everyone
                    chance = splashChance;
                    break;
                case GlobalModTypes.chanceCanx:
                    chance = canxChance;
                    if (CheckSpecificStatus(StatusEffects.sharpsight) > 0.0f) { chance *= 2.0f; }
                    break;
            }
            // Dazed applies to every chance type, and so does the buff multiplier on the next
            // line.
            if (CheckSpecificStatus(StatusEffects.dazed) > 0.0f) { chance *= 0.75f; }//dazed

            chance *= (float)GetBuffValue(type); //buffs that improve the character itself

            switch (this.type)
            {
                case CombatantType.Hero:
                    // The hero factor applies to every chance type, not just crit: with 3 attacks
                    // since the last crit and a talent value of 1.1, the chance is multiplied by 3
                    // * 0.1 + 1 = 1.3 on top of the global hero buff.
                    chance *= (float)GM.player.GetGlobalHeroBuffValue(type) * ((ConvertToHero().attacksSinceLastCrit * ((float)ConvertToHero().GetTalent(5030).calculatedValue - 1.0f)) + 1.0f);
                    break;
                case CombatantType.Enemy:
                    // Enemy chances also take the enemy's own property bonus and the current map's
                    // chance boost.
                    chance *= (float)GM.player.GetGlobalEnemyBuffValue(type) * (float)GetPropertyValue(type) * GM.adventureMgr.curMap.data.GetEnemyChanceBoost();
                    break;
            }
            float luckStat = (float)GetEffectiveStat(Stats.luck, GM);
            // Luck of 10 or less gives no bonus; 1000 gives (log10(1000) - 1) * 0.05 = 0.1, a 10%
            // increase, and 10000 gives 15%.
            if (luckStat <= 10) { luckStat = 0.0f; }
            else { luckStat = (Mathf.Log10(luckStat) - 1.0f) * 0.05f; }
            chance *= 1.0f + luckStat; //small bonus for high luck
            return chance;
        }
        // Out-of-combat branch: builds the base chance that the in-combat branch later scales.
        float chanceNotInCombat = 0.0f;
        switch (type)
        {
            case GlobalModTypes.chanceDodge:
                chanceNotInCombat = 0.05f;
                // Prestige upgrades add to dodge, crit and canx bases but multiply the deflect and
                // splash bases.
                if(this.type == CombatantType.Hero) { chanceNotInCombat += (float)ConvertToHero().GetPrestigeUpgrade(PrestigeUpgradeType.chanceDodge).GetValue(0); }
                break;
            case GlobalModTypes.chanceCrit:
                chanceNotInCombat = 0.05f;
                if (this.type == CombatantType.Hero) { chanceNotInCombat += (float)ConvertToHero().GetPrestigeUpgrade(PrestigeUpgradeType.chanceCrit).GetValue(0); }
                // This reads the damageType field set by SetDamageType, not the damType parameter.
                if (damageType == DamageType.magical) { chanceNotInCombat /= 5.0f; }
                else if (damageType == DamageType.psionic) {  chanceNotInCombat *= 2.0f; }
                break;
            case GlobalModTypes.chanceDeflect:
                chanceNotInCombat = this.type == CombatantType.Hero ? (characterAsHero.GetEquipped(GM, EquipSlot.shield)?.splashDeflectChance ?? .005f) : deflectChance; // the equipment's base, not the last result
                if (this.type == CombatantType.Hero) { chanceNotInCombat *= (float)ConvertToHero().GetPrestigeUpgrade(PrestigeUpgradeType.chanceDeflect).GetValue(0); }
                break;
            case GlobalModTypes.chanceSplash:
                chanceNotInCombat = this.type == CombatantType.Hero ? (characterAsHero.GetEquipped(GM, EquipSlot.weapon)?.splashDeflectChance ?? .005f) : splashChance; // the equipment's base, not the last result
                if (this.type == CombatantType.Hero) { chanceNotInCombat *= (float)ConvertToHero().GetPrestigeUpgrade(PrestigeUpgradeType.chanceSplash).GetValue(0); }
                break;
            case GlobalModTypes.chanceCanx:
                chanceNotInCombat = 0.1f;
                if (damageType == DamageType.magical) { chanceNotInCombat /= 5.0f; }
                else if (damageType == DamageType.psionic) { chanceNotInCombat *= 2.0f; }
                if (this.type == CombatantType.Hero) { chanceNotInCombat += (float)ConvertToHero().GetPrestigeUpgrade(PrestigeUpgradeType.chanceCanx).GetValue(0); }
                break;
        }
        chanceNotInCombat *= (float)GetPropertyValue(type);
        // Enemies stop here with only their base and property bonus, and the field is not written.
        if (this.type == CombatantType.Enemy) { return chanceNotInCombat; }

        // From here on the path is hero-only, so characterAsHero is non-null for the talent and
        // passive lookups below.
        chanceNotInCombat *= (float)GM.GetGlobalModValue(type, false, ModType.mult);

        switch (type)
        {
            case GlobalModTypes.chanceCrit:
                chanceNotInCombat *= (float)characterAsHero.GetTalent(5020).calculatedValue;
                if (characterAsHero.passiveAbility.passiveType == HeroPassiveType.moreCrits) { chanceNotInCombat *= 1.0f + (float)characterAsHero.passiveAbility.value; }
                chanceNotInCombat *= (float)GM.player.library.GetBookBonus(535, GM, characterAsHero);
                break;
            case GlobalModTypes.chanceDodge:
                chanceNotInCombat *= (float)characterAsHero.GetTalent(5061).calculatedValue;
                if (characterAsHero.passiveAbility.passiveType == HeroPassiveType.moreDodge) { chanceNotInCombat *= 1.0f + (float)characterAsHero.passiveAbility.value; }
                chanceNotInCombat *= (float)GM.player.library.GetBookBonus(536, GM, characterAsHero);
                break;
            case GlobalModTypes.chanceDeflect:
                if (characterAsHero.passiveAbility.passiveType == HeroPassiveType.deflectChance) { chanceNotInCombat *= 1.0f + (float)characterAsHero.passiveAbility.value; }
                chanceNotInCombat *= (float)characterAsHero.GetTalent(1043).calculatedValue;
                break;
            case GlobalModTypes.chanceSplash:
                if (characterAsHero.passiveAbility.passiveType == HeroPassiveType.splashChance) { chanceNotInCombat *= 1.0f + (float)characterAsHero.passiveAbility.value; }
                chanceNotInCombat *= (float)characterAsHero.GetTalent(1040).calculatedValue;
                break;
            case GlobalModTypes.chanceCanx:
                if (characterAsHero.passiveAbility.passiveType == HeroPassiveType.canxChance) { chanceNotInCombat *= 1.0f + (float)characterAsHero.passiveAbility.value; }
                chanceNotInCombat *= (float)characterAsHero.GetTalent(5022).calculatedValue;
                break;
        }

        // Stores the result so in-combat calls for the same chance type start from it.
        switch (type)
        {
            case GlobalModTypes.chanceDodge:
                dodgeChance = chanceNotInCombat;
                break;
            case GlobalModTypes.chanceCrit:
                critChance = chanceNotInCombat;
                break;
            case GlobalModTypes.chanceDeflect:
                deflectChance = chanceNotInCombat;
                break;
            case GlobalModTypes.chanceSplash:
                splashChance = chanceNotInCombat;
                break;
            case GlobalModTypes.chanceCanx:
                canxChance = chanceNotInCombat;
                break;
        }

        return chanceNotInCombat;
    }

    /// <summary>
    /// Rebuilds calcResistences from scratch. With enemy data each resistance gets a random offset
    /// of up to ±0.02; without it the character is treated as a hero and base resistances are
    /// adjusted per element before equipment and class modifiers are added.
    /// </summary>
    public void CalcResistances(EnemyData data = null)
    {
        calcResistences = new List<ElementalProperty>();
        if (data != null)
        {
            foreach (ElementalProperty resist in data.elementalProperties)
            {
                calcResistences.Add(new ElementalProperty(resist.element, resist.GetActualValue() + (float)CustomFunctions.GetRandomNumber(-0.02, 0.02)));
            }
        }
        else
        {
            // Passing no data for a non-hero gives a null hero here.
            Hero hero = ConvertToHero();
            foreach (ElementalProperty baseResist in hero.baseResistences)
            {
                float value = baseResist.GetActualValue();
                switch (baseResist.element)
                {
                    case Element.air:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.air).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityAir) { value += (float)hero.passiveAbility.value; }
                        break;
                    case Element.awesome:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.awesome).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityAwesome) { value += (float)hero.passiveAbility.value; }
                        break;
                    case Element.earth:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.earth).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityEarth) { value += (float)hero.passiveAbility.value; }
                        break;
                    case Element.fire:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.fire).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityFire) { value += (float)hero.passiveAbility.value; }
                        break;
                    case Element.holy:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.holy).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityHoly) { value += (float)hero.passiveAbility.value; }
                        break;
                    case Element.lightning:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.lightning).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityLightning) { value += (float)hero.passiveAbility.value; }
                        break;
                    case Element.pizza:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.pizza).GetValue(0);
                        // Unlike the other affinity passives, the pizza passive lowers the value.
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityPizza) { value -= (float)hero.passiveAbility.value; }
                        break;
                    case Element.stupid:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.stupid).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityStupid) { value += (float)hero.passiveAbility.value; }
                        break;
                    case Element.@void:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.@void).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityVoid) { value += (float)hero.passiveAbility.value; }
                        break;
                    case Element.water:
                        value += (float)hero.GetPrestigeUpgrade(PrestigeUpgradeType.water).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.affinityWater) { value += (float)hero.passiveAbility.value; }
                        break;
                }
                calcResistences.Add(new ElementalProperty(baseResist.element, value));
            }
            // Equipment and class modifiers run after the base list is built, since
            // ApplyElementalMod only touches elements already present.
            foreach (ElementalProperty eleProp in hero.equipElementMods) { ApplyElementalMod(eleProp); }
            if (hero.currentClassData != null)
            {
                foreach (ElementalProperty eleProp in hero.currentClassData.elementMods) { ApplyElementalMod(eleProp); }
            }
        }
    }

    /// <summary>
    /// Returns seconds until resurrection. In combat the base of 30 scales with the hero's death
    /// count and a party passive divisor; outside combat it is a flat 30 over the speed modifier.
    /// The prestige upgrade divides the modifier, so its value lengthens the time as it grows.
    /// </summary>
    public float CalcRezTime(GameManager GM, Hero hero, bool combat = false)
    {
        double speedModifier = GM.GetGlobalModValue(GlobalModTypes.speedRez, true, ModType.mult) * 
            GetPropertyValue(GlobalModTypes.speedRez) * GM.player.library.GetBookBonus(542, GM, hero) / ConvertToHero().GetPrestigeUpgrade(PrestigeUpgradeType.speedRez).GetValue(0);
        if (hero.passiveAbility.passiveType == HeroPassiveType.fasterRes) { speedModifier *= 1 + hero.passiveAbility.value; }
        if (combat)
        {
            speedModifier *= GetBuffValue(GlobalModTypes.speedRez) * GM.player.GetGlobalHeroBuffValue(GlobalModTypes.speedRez);
            // Die increments rezCount before calling this, so with a neutral modifier and passive
            // bonus the first death waits 30 seconds and the second 60.
            return hero.rezCount * 30.0f / (float)speedModifier / (float)GM.adventureMgr.adventureParty.GetPassiveBonus(ClassDB.GetClass(7), 2); //bonus for gravedigger
        }
        else { return 30.0f / (float)speedModifier; }
    }

    /// <summary>
    /// Converts multiplicative resistance rollups into a probability: a rollup of 1.5 with neutral
    /// modifier and bonus gives 1 - 1/1.5 ≈ 0.33, and neutral values of 1.0 give 0.
    /// </summary>
    public double CalcStatusResistance(StatusEffects effect, double extraBonus, GameManager GM) 
    {
        GlobalModTypes resistType = CustomFunctions.GetResistanceFromStatusEffect(effect);
        double resistanceValue = GetCombatModRollup(resistType, GM);
        double resistModifier = GetCombatModRollup(GlobalModTypes.resistAllStatus, GM);
        return 1.0 - (1.0 / resistanceValue / resistModifier / extraBonus);
    }

    /// <summary>
    /// Interrupts the current action. A cast puts the pending skill on cooldown as though used, an
    /// item in use is returned and its cooldown reset, and the gauge always restarts from a full
    /// timer.
    /// </summary>
    public void CancelAction(GameManager GM)
    {
        if (status == CombatStatus.casting)
        {
            SkillData pendingData = GM.combat.GetSkillData(pendingSkill.id);
            pendingSkill.SetCooldown(pendingData, GM, this, false);
            pendingSkill = null;
        }
        else if (status == CombatStatus.usingItem)
        {
            Hero hero = ConvertToHero();
            hero.ReclaimUnusedBattleItem(GM);
            hero.ResetItemCooldown(GM, false);
        }
        ResetBattleTimer();
    }

    /// <summary>
    /// The Convert helpers return null on a type mismatch, except ConvertToAnimal.
    /// </summary>
    public Hero ConvertToHero()
    {
        if (this is Hero) { return (Hero)this; }
        return null;
    }

    public Enemy ConvertToEnemy()
    {
        if (this is Enemy) { return (Enemy)this; }
        return null;
    }

    public Animal ConvertToAnimal()
    {
        if (this is Animal) { return (Animal)this; }
        // A non-animal yields a throwaway level-1 Animal with a 4-second timer rather than null.
        return new Animal() { name = this.name, level = 1, battleTimer = 4.0f, curBattleTimer = 4.0f }; //failsafe
    }

    public Banner ConvertToBanner()
    {
        if (this is Banner) { return (Banner)this; }
        return null;
    }

    public MedicalTent ConvertToMedicalTent()
    {
        if (this is MedicalTent) { return (MedicalTent)this; }
        return null;
    }

    public Turret ConvertToTurret()
    {
        if (this is Turret) { return (Turret)this; }
        return null;
    }

    /// <summary>
    /// Rolls an interruption of this character's action. The chance scales with the square root of
    /// the attacker's perception plus luck over this character's luck plus spirit: 200 against 50
    /// doubles a base chance of 0.1 to 0.2. A success calls CancelAction.
    /// </summary>
    public bool CheckCancelAction(double baseChance, double attackerPer, double attackerLuck, GameManager GM)
    {
        double mod = System.Math.Sqrt((attackerPer + attackerLuck) / (GetEffectiveStat(Stats.luck, GM) + GetEffectiveStat(Stats.spirit, GM)));
        baseChance *= mod;
        if (CustomFunctions.GetRandomNumber(0.0, 1.0) < baseChance) { CancelAction(GM); return true; }
        return false;
    }

    /// <summary>
    /// Returns the remaining duration of the first matching status, or 0 when absent, so callers
    /// test it with greater than 0.
    /// </summary>
    public float CheckSpecificStatus(StatusEffects effect)
    {
        foreach (StatusEffect status in statusEffects)
        {
            if (status.statusEffect == effect) { return status.durationLeft; }
        }
        return 0.0f;
    }

    /// <summary>
    /// Shortens every status of the chosen polarity. A power above 1 leaves 0.01 so the next tick
    /// removes it. Otherwise, with power 0.5 and flat 2, a 10-second status keeps half (10 * 0.5 =
    /// 5 &gt; 2) and a 3-second one loses the flat 2 (1.5 is not above 2).
    /// </summary>
    public void CleanseStatus(GameManager GM, double cleansePower, double flatAmount, bool positive = false)
    {
        foreach (StatusEffect status in statusEffects)
        {
            if (status.positive == positive)
            {
                if (cleansePower > 1.0) { status.durationLeft = 0.01f; }
                else if (status.durationLeft * (1.0 - cleansePower) > flatAmount) { status.durationLeft *= (float)cleansePower; }
                else { status.durationLeft -= (float)flatAmount; }
                GetBattleSlot(GM.exploreUI).CleanseStatus(); //refreshes status display
            }
        }
    }

    /// <summary>
    /// Run once per battle: a buff that still has time on its timer is kept even after its battle
    /// count is used up.
    /// </summary>
    public void ClearCombatBuffs()
    {
        List<Buff> buffsToRemove = new List<Buff>();
        foreach (Buff buff in buffs)
        {
            buff.battlesRemaining--;
            if (buff.battlesRemaining <= 0 && buff.buffDuration <= 0) { buffsToRemove.Add(buff); }
        }
        foreach (Buff buff in buffsToRemove) { buffs.Remove(buff); }
    }

    /// <summary>
    /// Advances every real skill's cooldown, unless the character is sealed. Empty slots with id 0
    /// are skipped, and a cooldown above 10000 is first brought down to 120.
    /// </summary>
    public void CooldownAllSkills(float duration) 
    {
        if (CheckSpecificStatus(StatusEffects.seal) > 0.0f) { return; } //sealed
        foreach (Skill skill in equippedSkills)
        {
            if (skill.id == 0) { continue; }
            if (skill.coolDown > 10000) { skill.coolDown = 120; }
            skill.Cooldown(duration, this);
        }
    }

    /// <summary>
    /// Reduces cooldowns by a percentage when percent is positive, otherwise by the flat amount, on
    /// all skills that are cooling, on one random cooling skill, or on the skill with the longest
    /// cooldown.
    /// </summary>
    public void CooldownSkill(float percent, float flat = 0, bool allSkills = true, bool randomSkill = false)
    {
        if (allSkills)
        {
            foreach (Skill skill in equippedSkills) //cooldown all skills by this amount (bond item)
            {
                if (skill.coolDown <= 0) { continue; }
                if (percent > 0.0f) { skill.CooldownPercentage(percent); }
                else { skill.Cooldown(flat, this); }
            }
        }
        else if (randomSkill)
        {
            List<Skill> skillsToCoolDown = new List<Skill>();
            foreach (Skill skill in equippedSkills)
            {
                if (skill.coolDown > 0) { skillsToCoolDown.Add(skill); }
            }
            if (skillsToCoolDown.Count == 0) { return; }
            if (percent > 0.0f) { CustomFunctions.GetRandomItemInList(skillsToCoolDown).CooldownPercentage(percent); }
            else { CustomFunctions.GetRandomItemInList(skillsToCoolDown).Cooldown(flat, this); }
        }
        else
        {
            // A new Skill serves as the starting maximum; if no equipped cooldown exceeds it, the
            // reduction lands on that placeholder and no equipped skill changes.
            Skill longestCoolSkill = new Skill();
            foreach (Skill skill in equippedSkills)
            {
                if (skill.coolDown > longestCoolSkill.coolDown) { longestCoolSkill = skill; }
            }
            if (percent > 0.0f) { longestCoolSkill.CooldownPercentage(percent); }
            else { longestCoolSkill.Cooldown(flat, this); }
        }
    }

    /// <summary>
    /// Rolls outgoing damage with the same blessed and jinxed rules as BlockRoll: damage 50 and
    /// variance 0.1 give a random 45 to 55, blessed alone a fixed 55 and jinxed alone 45.
    /// </summary>
    public float DamageRoll()
    {
        //calculate blessed/jinxed modile here
        float hasBlessed = CheckSpecificStatus(StatusEffects.blessed);
        float hasJinxed = CheckSpecificStatus(StatusEffects.jinxed);
        if (hasBlessed > 0.0f && hasJinxed <= 0.0f) { return damage * (1.0f + damageVariance); }
        else if (hasBlessed <= 0.0f && hasJinxed > 0.0f) { return damage * (1.0f - damageVariance); }

        return Random.Range(damage * (1.0f - damageVariance), damage * (1.0f + damageVariance));
    }

    /// <summary>
    /// Pushes back this character's next action and returns the scaled delay. Attacker mulletude
    /// 400 against own 100 doubles 2 seconds to 4; during an action delay only half of that, 2, is
    /// added to actionDelay, but 4 is still returned and counted toward quest progress.
    /// </summary>
    public double DelayAction(double amountToDelay, double attackerMulletude, GameManager GM)
    {
        if (attackerMulletude > 0.0) { amountToDelay *= System.Math.Sqrt(attackerMulletude / GetEffectiveStat(Stats.mulletude, GM)); } 
        if (actionDelay > 0)
        {
            //delay action instead
            actionDelay += (float)amountToDelay * 0.5f;
        }
        else
        {
            curBattleTimer += (float)amountToDelay;
        }
        if (type == CombatantType.Enemy) { GM.player.quester.ApplyQuestProgress(QuestType.delay, amountToDelay); }
        return amountToDelay;
    }

    /// <summary>
    /// Status effects and buffs are cleared at death, so a revived character starts with neither.
    /// </summary>
    public void Die(GameManager GM, Character slayer)
    {
        status = CombatStatus.dead;
        statusEffects.Clear();
        buffs.Clear();
        if (type == CombatantType.Hero)
        {
            Hero hero = ConvertToHero();
            // The first hero death unlocks plot entry 28 if it is still locked.
            if (GM.player.GetPlotProgress(28).unlocked == false) { GM.GeneratePlotBox(28, false, false, true); }
            if (hero.activity == Activities.adventure)
            {
                GetBattleSlot(GM.exploreUI).Dead();
            }
            // Incremented before CalcRezTime so this death already counts toward the longer
            // revival time.
            hero.rezCount++;
            rezTimer = CalcRezTime(GM, hero, true);
            hero.metrics.UpdateMetric(MetricType.deaths, 1); GM.adventureMgr.curMap.metrics.UpdateMetric(MetricType.deaths, 1); GM.player.metrics.UpdateMetric(MetricType.deaths, 1);
        }
        else if (type == CombatantType.Enemy)
        {
            GetBattleSlot(GM.exploreUI).Dead();
            GM.player.quester.ApplyKillProgress(enemyID, 1);
            GM.player.quester.ApplyQuestProgress(QuestType.killAny, 1.0);
            if (slayer != null && slayer.type == CombatantType.Hero) 
            {
                slayer.ConvertToHero().GainRelicCharge(RelicChargeMode.kills, 1, GM);
                slayer.ConvertToHero().metrics.UpdateMetric(MetricType.kills, 1);
            }
        }
        else //Animal or something else
        {
            CombatHelperSlot combatHelpSlot = GetBattleHelperSlot(GM.exploreUI);
            if (combatHelpSlot != null) { combatHelpSlot.Dead(); }
        }
    }

    /// <summary>
    /// Picks this character's UI slot by its battleSlot index. Heroes not on an adventure and any
    /// type other than hero or enemy fall back to the first hero slot; enemies use the boss slots
    /// unless normal.
    /// </summary>
    public BattleSlot GetBattleSlot(ExploreUI exploreUI)
    {
        if (type == CombatantType.Hero)
        {
            if (ConvertToHero().activity != Activities.adventure) { return exploreUI.heroBattleSlots[0]; }
            return exploreUI.heroBattleSlots[battleSlot];
        }
        else if (type == CombatantType.Enemy)
        {
            if (enemyType == EnemyType.normal) { return exploreUI.enemyBattleSlots[battleSlot]; }
            return exploreUI.bossBattleSlots[battleSlot];
        }
        return exploreUI.heroBattleSlots[0]; //assume no slot
    }

    /// <summary>
    /// Matches helper slots by reference to this instance; returns null when none hold it.
    /// </summary>
    public CombatHelperSlot GetBattleHelperSlot(ExploreUI exploreUI)
    {
        foreach (CombatHelperSlot slot in exploreUI.combatHelperSlots)
        {
            if (slot.GetCharacter() == this) { return slot; }
        }
        return null;
    }

    /// <summary>
    /// Sums buffs of one type additively: buffs of 1.2 and 1.3 give 1.5, and 1.2 with 0.8 gives
    /// back 1.0.
    /// </summary>
    public double GetBuffValue(GlobalModTypes mod)
    {
        double buffModifier = 1.0;
        foreach (Buff buff in buffs)
        {
            if (buff.buff == mod) { buffModifier += (buff.modAmount - 1.0); }
        }
        return buffModifier;
    }

    /// <summary>
    /// Combines the character's property and buff values with global and player-wide buffs for its
    /// side. Multiplicative mode multiplies them (1.2 and 1.1 give 1.32); additive mode adds their
    /// excess over 1 (1.2 and 1.1 give 1.3). Types other than hero or enemy get only their own
    /// values.
    /// </summary>
    public double GetCombatModRollup(GlobalModTypes modifier, GameManager GM, bool additive = false) //includes global mods as well
    {
        double modifierMulti = 1.0;
        if (additive)
        {
            modifierMulti += GetPropertyValue(modifier) + GetBuffValue(modifier) - 2.0;
        }
        else
        {
            modifierMulti *= GetPropertyValue(modifier) * GetBuffValue(modifier);
        }
        switch (type)
        {
            case CombatantType.Hero:
                if (additive)
                {
                    modifierMulti += GM.GetGlobalModValue(modifier, false, ModType.mult) + GM.player.GetGlobalHeroBuffValue(modifier) - 2.0;
                }
                else
                {
                    modifierMulti *= GM.GetGlobalModValue(modifier, false, ModType.mult) * GM.player.GetGlobalHeroBuffValue(modifier);
                }
                break;
            case CombatantType.Enemy:
                if (additive)
                {
                    modifierMulti += GM.player.GetGlobalEnemyBuffValue(modifier) - 1.0;
                }
                else
                {
                    modifierMulti *= GM.player.GetGlobalEnemyBuffValue(modifier);
                }
                break;
        }
        return modifierMulti;
    }

    /// <summary>
    /// Base stat times one additive buff sum and a status multiplier. Buffs for this stat and
    /// allstats buffs, from both the character and its side's global list, share the sum: 100 with
    /// a 1.2 personal buff and a 1.1 global allstats buff is 130, and stupidified lowers that to
    /// 104.
    /// </summary>
    public double GetEffectiveStat(Stats stat, GameManager GM)
    {
        double buffModifier = 1.0;
        double statusModifier = 1.0;
        GlobalModTypes modTypeForStat = CustomFunctions.ConvertStatToGlobalMod(stat);
        foreach (Buff buff in buffs)
        {
            if (buff.buff == modTypeForStat || buff.buff == GlobalModTypes.allstats) { buffModifier += (buff.modAmount - 1.0); }
        }
        List<Buff> globalBuffs = new List<Buff>();
        if (type == CombatantType.Hero) { globalBuffs = GM.player.globalHeroBuffs; }
        else if (type == CombatantType.Enemy) { globalBuffs = GM.player.globalEnemyBuffs; }
        foreach (Buff buff in globalBuffs)
        {
            if (buff.buff == modTypeForStat || buff.buff == GlobalModTypes.allstats) { buffModifier += (buff.modAmount - 1.0); }
        }
        // Max HP ignores stupidified and awesomified; every other stat gets 0.8 or 1.2 and both
        // together give 0.96.
        if (stat != Stats.maxHP)
        {
            if (CheckSpecificStatus(StatusEffects.stupidified) > 0.0f) { statusModifier *= 0.8; } //stupidified
            if (CheckSpecificStatus(StatusEffects.awesomified) > 0.0f) { statusModifier *= 1.2; } //awesomified
        }
        // Stats.none returns a neutral 1.0 before GetStat is reached.
        if (stat == Stats.none) { Debug.Log("Why none stats?"); return 1.0; }
        return GetStat(stat).calculatedValue * buffModifier * statusModifier;
    }

    /// <summary>
    /// Element none gets a fresh neutral 1.0 entry each time; any other missing element gets a
    /// neutral entry that is added to the list, so later calls return that same object.
    /// </summary>
    public ElementalProperty GetElementalAffinity(Element element)
    {
        if (element == Element.none) { return new ElementalProperty(element, 1.0f); }
        ElementalProperty aff = calcResistences.Find(resist => resist.element == element);
        if (aff == null)
        {
            aff = new ElementalProperty(element, 1.0f);
            calcResistences.Add(aff);
        }
        return aff;
    }

    /// <summary>
    /// Returns only the bonus above 1.0: buffs and the hero passive scale the property's excess
    /// rather than the whole value, so a property of 1.2 with a 1.5 buff gives a chance of 0.3.
    /// </summary>
    public double GetPierceChance(GameManager GM)
    {
        double basePierce = GetPropertyValue(GlobalModTypes.chanceFullPierce);
        basePierce = (basePierce - 1.0) * GetBuffValue(GlobalModTypes.chanceFullPierce) + 1.0;
        if (type == CombatantType.Hero && ConvertToHero().passiveAbility.passiveType == HeroPassiveType.pierceChance)
        {
            basePierce = (basePierce - 1.0) * (ConvertToHero().passiveAbility.value + 1.0) + 1.0;
        }
        return basePierce - 1.0;
    }

    /// <summary>
    /// Returns the share of damage that still applies after pierce: a property of 1.3 with neutral
    /// buffs gives 0.7, and a 0.5 pierce passive makes the pierce 0.45 and the result 0.55. The
    /// pierce is clamped to 0..1 first, so the result stays in that range.
    /// </summary>
    public float GetPiercePercent(GameManager GM)
    {
        double basePierce = GetPropertyValue(GlobalModTypes.piercePercent);
        basePierce = (basePierce - 1.0) * GetBuffValue(GlobalModTypes.piercePercent) + 1.0;
        if (type == CombatantType.Hero && ConvertToHero().passiveAbility.passiveType == HeroPassiveType.piercePercent)
        {
            basePierce = (basePierce - 1.0) * (ConvertToHero().passiveAbility.value + 1.0) + 1.0;
        }
        basePierce -= 1.0;
        if (basePierce > 1.0) { basePierce = 1.0; }
        if (basePierce < 0.0) { basePierce = 0.0; }
        return (float)(1.0 - basePierce); //makes it easier for enemies to get 0 damage from elemental weakness -10% pierce for mage vulnerability
    }

    /// <summary>
    /// Sums the values of every pooled property of this type onto 1.0, so an empty pool gives a
    /// neutral 1.0.
    /// </summary>
    public double GetPropertyValue(GlobalModTypes whatPropertyType)
    {
        double fullAmount = 1.0;
        foreach (SpecialProperty property in propertyPool)
        {
            if (property.bonus == whatPropertyType) { fullAmount += property.value; }
        }
        return fullAmount;
    }

    public Skill GetEquippedSkill(int skillId)//get player's equipped version of a particular skill (including its cooldown)
    {
        foreach (Skill skill in equippedSkills)
        {
            if (skill.id == skillId) { return skill; }
        }
        return null;
    }

    /// <summary>
    /// Techniques scale with aptitude and spells with intelligence; any other skill type takes the
    /// average of the two.
    /// </summary>
    public double GetSkillStatValue(SkillType type, GameManager GM)//get the right stat value to determine damage output for skills and techniques
    { 
        if (type == SkillType.technique) { return GetEffectiveStat(Stats.aptitude, GM); }
        else if (type == SkillType.spell) { return GetEffectiveStat(Stats.intelligence, GM); }
        return GetEffectiveStat(Stats.aptitude, GM) * 0.5 + GetEffectiveStat(Stats.intelligence, GM) * 0.5;
    }

    /// <summary>
    /// Returns null when the stat is missing, and most callers dereference the result directly.
    /// </summary>
    public Stat GetStat(Stats stat)
    {
        return stats.Find(stats => stats.stat == stat);
    }

    /// <summary>
    /// Returns the first negative status in list order, not the longest.
    /// </summary>
    public StatusEffect GetNegativeStatusEffect() //Returns the negative status effect for this combatant if it has one
    {
        foreach (StatusEffect status in statusEffects)
        {
            if (status.positive == false) { return status; }
        }
        return null;
    }

    public StatusEffect GetStatusEffect(StatusEffects effect)
    {
        return statusEffects.Find(status => status.statusEffect == effect);
    }

    public float GetLongestBadStatusEffect()
    {
        float badDuration = 0.0f;
        foreach (StatusEffect status in statusEffects)
        {
            if (status.positive == false && status.durationLeft > badDuration) { badDuration = status.durationLeft; }
        }
        return badDuration;
    }

    /// <summary>
    /// Counts only filled slots; id 0 marks an empty slot.
    /// </summary>
    public int GetNumberOfEquippedSkills()
    {
        int num = 0;
        foreach (Skill skill in equippedSkills) { if (skill.id != 0) { num++; } }
        return num;
    }

    /// <summary>
    /// dumb, but for now this thing is here so if a skill can be cast, it will be so it costs essentially no MP to skip turns
    /// </summary>
    public Skill GetSkillToCast(GameManager GM)
    {
        // Returns the first ready skill in equip order. Only the first listed effect of each skill
        // is checked, and a summon skill is skipped when SummonPossible rejects it.
        foreach (Skill skill in equippedSkills)
        {
            if (skill.id != 0 && skill.coolDown <= 0)
            {
                switch (GM.skillDB.GetSkillData(skill.id).skillEffects[0].effectType)
                {
                    case CombatEffectType.summonAnimal:
                        if (SummonPossible(GM, CombatantType.Animal) == false) { continue; }
                        break;
                    case CombatEffectType.summonBanner:
                        if (SummonPossible(GM, CombatantType.Banner) == false) { continue; }
                        break;
                    case CombatEffectType.summonMedical:
                        if (SummonPossible(GM, CombatantType.MedicTent) == false) { continue; }
                        break;
                    case CombatEffectType.summonTotem:
                        if (SummonPossible(GM, CombatantType.Totem) == false) { continue; }
                        break;
                    case CombatEffectType.summonTurret:
                        if (SummonPossible(GM, CombatantType.Turret) == false) { continue; }
                        break;
                }
                return skill;
            }
        }
        return null;
    }

    /// <summary>
    /// Per-tick regeneration and status damage. Base regen grows with (maxHP + 2.5 *
    /// toughness)^0.62 and is linear in the tick length: maxHP 1000 and toughness 100 give about
    /// 83.2 / 4500 ≈ 0.0185 HP for a 0.05 s tick. Poison blocks all regen; poison, burn and bleed
    /// each add to the damage count.
    /// </summary>
    public void HpRegenTick(float duration, GameManager GM)
    {
        if (status != CombatStatus.dead)
        {
            double regenerated = System.Math.Pow(GetStat(Stats.maxHP).calculatedValue + (GetStat(Stats.toughness).calculatedValue * 2.5), 0.62)  / 4500.0 * duration / 0.05;
            double damaged = 0.0;
            int numBads = 0;
            if (CheckSpecificStatus(StatusEffects.poison) > 0.0f) { numBads++; regenerated = 0.0; } //poisoned kills healing
            else
            {
                regenerated *= GetCombatModRollup(GlobalModTypes.speedHealing, GM);
                if (CheckSpecificStatus(StatusEffects.regen) > 0.0f) { regenerated *= 3.0; } //triple hp regen on-site
                switch (type)
                {
                    case CombatantType.Hero:
                        Hero hero = ConvertToHero();
                        if (hero.currentBattleStance == 7) { regenerated *= 1.3; } //healing stance bonus
                        regenerated *= hero.GetTalent(1033).calculatedValue;
                        regenerated *= hero.GetPrestigeUpgrade(PrestigeUpgradeType.speedHealing).GetValue(0);
                        if (hero.passiveAbility.passiveType == HeroPassiveType.fasterHealing) { regenerated *= 1 + hero.passiveAbility.value; }
                        // Relic charge is gained from the computed regen, which may exceed what
                        // RestoreHP actually restores.
                        hero.GainRelicCharge(RelicChargeMode.hpRegenerated, (float)regenerated, GM);
                        break;
                    case CombatantType.Enemy:
                        regenerated /= 3.0; //enemies also regen, but slower
                        break;
                }
            }
            if (CheckSpecificStatus(StatusEffects.burn) > 0.0f) { numBads++; }
            if (CheckSpecificStatus(StatusEffects.bleed) > 0.0f) { numBads++; }
            if (numBads > 0)
            {
                if (type == CombatantType.Enemy) //take extra damage from this
                {
                    switch (enemyType)
                    {
                        case EnemyType.boss:
                            // Bosses take a tenth of the normal enemy rate: a normal enemy with
                            // 1000 max HP and two bad statuses loses 1000 * 0.0025 * 0.05 * 2 =
                            // 0.25 per 0.05 s tick.
                            damaged = GetStat(Stats.maxHP).calculatedValue * (0.00025 * duration * numBads);
                            break;
                        case EnemyType.miniboss:
                            damaged = GetStat(Stats.maxHP).calculatedValue * (0.0005 * duration * numBads);
                            break;
                        case EnemyType.minion:
                            damaged = GetStat(Stats.maxHP).calculatedValue * (0.001 * duration * numBads);
                            break;
                        default:
                            damaged = GetStat(Stats.maxHP).calculatedValue * (0.0025 * duration * numBads);
                            break;
                    }
                }
                else { damaged = GetStat(Stats.maxHP).calculatedValue * (0.0025 * duration * numBads); }
            }
            if (regenerated > 0.0f) { RestoreHP(regenerated, GM); }
            // Damage of source statusEffect bypasses barrier and does not wake a sleeper.
            if (damaged > 0.0f) { TakeDamage(damaged, 2, DamageSource.statusEffect, GM, null); }
        }
    }

    /// <summary>
    /// True when any equipped skill has more than 6 seconds of cooldown left.
    /// </summary>
    public bool NeedsSkillCooldown()
    {
        foreach (Skill skill in equippedSkills)
        {
            if (skill.coolDown > 6.0f) { return true; }
        }
        return false;
    }

    /// <summary>
    /// Tests whether HP went far enough below zero to count as overkill, with a tighter threshold
    /// for higher max HP. Checks run top to bottom: max HP 30 with -25 left fails the first two and
    /// passes the third, as -25 is below -24; max HP 100 requires less than -60.
    /// </summary>
    public bool Overkilled()
    {
        Stat stat = GetStat(Stats.maxHP);
        if (stat.calculatedValue < 10.0 && stat.amountLeft < stat.calculatedValue * -1.0) { return true; }
        if (stat.calculatedValue < 20.0 && stat.amountLeft < stat.calculatedValue * -0.9) { return true; }
        if (stat.calculatedValue < 40.0 && stat.amountLeft < stat.calculatedValue * -0.8) { return true; }
        //20%-350% scaling chance in the hundreds of damage
        if (stat.calculatedValue < 80.0 && stat.amountLeft < stat.calculatedValue * -0.7) { return true; }
        if (stat.calculatedValue < 160.0 && stat.amountLeft < stat.calculatedValue * -0.6) { return true; }
        if (stat.calculatedValue < 320.0 && stat.amountLeft < stat.calculatedValue * -0.5) { return true; }
        if (stat.calculatedValue < 640.0 && stat.amountLeft < stat.calculatedValue * -0.35) { return true; }
        //high percentages matter less as damage is in the thousands vs your measly HP
        if (stat.calculatedValue > 640.0 && stat.amountLeft < stat.calculatedValue * -0.25) { return true; }
        return false;
    }

    /// <summary>
    /// Uses this character's own mulletude as the imposer, so a negative status gets a ratio of 1
    /// and modifier 1. The returned object is the template, not the copy that ApplyStatusEffect
    /// stores.
    /// </summary>
    public StatusEffect RandomStartBattleStatus(bool positive, GameManager GM, float duration)
    {
        StatusEffect status;
        if (positive) { status = new StatusEffect(StatusEffects.randomPositive, duration); }
        else { status = new StatusEffect(StatusEffects.randomNegative, duration); }
        ApplyStatusEffect(status, GetEffectiveStat(Stats.mulletude, GM), GM);
        return status;
    }

    /// <summary>
    /// Remaining action delay is drained before the main gauge; overshoot below zero is not carried
    /// into curBattleTimer.
    /// </summary>
    public void DecrementBattleTimer(float duration)
    {
        if (actionDelay > 0) { actionDelay -= duration; }
        else { curBattleTimer -= duration; }
    }

    /// <summary>
    /// Starts a fresh turn. Status becomes waitingForTurn, pending skill and target are cleared and
    /// attacks are refilled; a hero's gauge is scaled by its stance multiplier and its queued item
    /// cleared.
    /// </summary>
    public void ResetBattleTimer()
    {
        status = CombatStatus.waitingForTurn;
        pendingSkill = null;
        curBattleTimer = battleTimer;
        savedAttackTarget = null;
        attacksLeft = attacks;
        if (type == CombatantType.Hero) 
        { 
            curBattleTimer *= ConvertToHero().stanceData.actionGuageMult;
            ConvertToHero().queuedBattleItemID = 0;
        }
    }

    /// <summary>
    /// A single roll against CalcStatusResistance: resist probability 0.33 succeeds when the random
    /// number falls below it.
    /// </summary>
    public bool ResistStatus(StatusEffects effect, double extraBonus, GameManager GM)
    {
        double resistPer = CalcStatusResistance(effect, extraBonus, GM);
        if (CustomFunctions.GetRandomNumber(0.0, 1.0) < resistPer) { return true; }
        return false;
    }

    /// <summary>
    /// The default amount is large enough to fully heal. The gauge restarts at 1.5 times the battle
    /// timer, so the revived character acts later than a fresh turn would.
    /// </summary>
    public void Ressurect(GameManager GM, double amountToRez = 9999999999)
    {
        GetStat(Stats.maxHP).RestoreHP(amountToRez);
        curBattleTimer = battleTimer * 1.5f;
        status = CombatStatus.waitingForTurn;
        if (type == CombatantType.Hero)
        {
            if (ConvertToHero().activity == Activities.adventure)
            {
                GetBattleSlot(GM.exploreUI).Rez();
            }
            rezTimer = 0.0f;
            // A revived hero's modified stats are recomputed.
            ConvertToHero().UpdateModifiedStats(GM);
        }
        else if (type == CombatantType.Enemy)
        {
            GetBattleSlot(GM.exploreUI).Rez();
        }
    }

    /// <summary>
    /// Returns the HP actually restored; relic charge uses the requested amount, while metrics use
    /// the restored amount.
    /// </summary>
    public double RestoreHP(double amount, GameManager GM)
    {
        if (status == CombatStatus.dead || status == CombatStatus.fled) { return 0.0; }
        double amtRestored = GetStat(Stats.maxHP).RestoreHP(amount);
        if (type == CombatantType.Hero && amtRestored > 0.0) 
        { 
            Hero hero = ConvertToHero();
            hero.GainRelicCharge(RelicChargeMode.hpHealed, (float)amount, GM);
            hero.metrics.UpdateMetric(MetricType.hpRestored, amtRestored); 
        }
        return amtRestored;
    }

    /// <summary>
    /// Capped at missing HP: 50% of a 200 max with 150 left would be 100 and is limited to 50.
    /// </summary>
    public double RestoreHpPercent(double percentage)
    {
        if (status == CombatStatus.dead || status == CombatStatus.fled) { return 0.0; }
        Stat stat = GetStat(Stats.maxHP);
        double amount = stat.calculatedValue * percentage;
        if (amount > stat.calculatedValue - stat.amountLeft) { amount = stat.calculatedValue - stat.amountLeft; }
        stat.RestoreHP(amount);

        if (type == CombatantType.Hero && amount > 0.0) { ConvertToHero().metrics.UpdateMetric(MetricType.hpRestored, amount); }
        return amount;
    }

    /// <summary>
    /// Puts every equipped skill back to its full cooldown and then scales it; a factor of 2
    /// doubles it.
    /// </summary>
    public void ResetAllCooldowns(GameManager GM, float multFactor = 1.0f)
    {
        foreach (Skill skill in equippedSkills)
        {
            skill.SetCooldown(GM.skillDB.GetSkillData(skill.id), GM, this, false);
            skill.coolDown *= multFactor;
        }
    }

    /// <summary>
    /// The attack resolves after attackDelay; actionDelayMax keeps the full length for gauge
    /// display.
    /// </summary>
    public void SetAttacking()
    {
        status = CombatStatus.attacking;
        actionDelayMax = attackDelay;
        actionDelay = attackDelay;
    }

    /// <summary>
    /// Sets the damageType field read by CalcCombatChance; heroes with no weapon and every
    /// non-hero, non-enemy type deal physical damage.
    /// </summary>
    public void SetDamageType(GameManager GM)
    {
        switch (type)
        {
            case CombatantType.Hero:
                Equipment weapon = ConvertToHero().GetEquipped(GM, EquipSlot.weapon);
                if (weapon != null) { damageType = weapon.GetData().damageType; }
                else { damageType = DamageType.physical; }
                break;
            case CombatantType.Enemy:
                damageType = ConvertToEnemy().enemyData.damageType;
                break;
            case CombatantType.Animal:
                damageType = DamageType.physical;
                break;
            case CombatantType.Turret: //turbo physical damage
                damageType = DamageType.physical;
                break;
            default:
                damageType = DamageType.physical; //failsafe
                break;
        }
    }

    /// <summary>
    /// ResetBattleTimer runs first because it sets status to waitingForTurn, which would otherwise
    /// overwrite defending.
    /// </summary>
    public void SetDefending()
    {
        ResetBattleTimer();
        status = CombatStatus.defending;
        actionDelay = battleTimer;
        actionDelayMax = battleTimer;
    }

    /// <summary>
    /// Waiting costs half a battle timer of delay: a 4-second timer gives a 2-second wait.
    /// </summary>
    public void SetWaiting()
    {
        ResetBattleTimer();
        status = CombatStatus.waiting;
        actionDelay = battleTimer / 2.0f;
        actionDelayMax = actionDelay;
    }

    /// <summary>
    /// Windup scales with the battle timer: 4 seconds at a 0.5 windup is 2, inspired makes it 1.5,
    /// and a 0.5 faster-execution passive makes it 1.0 before the map multiplier.
    /// </summary>
    public void SetSkillWindupDelay(Skill skill, SkillData data, GameManager GM)
    {
        actionDelayMax = battleTimer * skill.GetWindupDelay(data, GM, this);
        if (CheckSpecificStatus(StatusEffects.inspired) > 0.0f) { actionDelayMax *= 0.75f; }
        if (type == CombatantType.Hero) 
        { 
            actionDelayMax *= GM.adventureMgr.secretMapSkillWindupNerf;
            if (ConvertToHero().passiveAbility.passiveType == HeroPassiveType.fasterSkillExecution) { actionDelayMax /= 1 + (float)ConvertToHero().passiveAbility.value; }
        }
        actionDelay = actionDelayMax;
    }

    /// <summary>
    /// Every status is shortened, but at most one expired status is taken out per call.
    /// </summary>
    public void StatusEffectTick(float tick)
    {
        StatusEffect statusToRemove = null;
        foreach (StatusEffect status in statusEffects)
        {
            status.ReduceDuration(tick);
            if (status.durationLeft <= 0) { statusToRemove = status; }
        }
        if (statusToRemove != null) { statusEffects.Remove(statusToRemove); }
    }

    /// <summary>
    /// If the hero already owns the requested summon, the answer depends only on that summon's
    /// boost count: animals and turrets allow up to 10 boosts, tents 5. Otherwise, and for banners
    /// and totems that are not already owned, a new summon is allowed only while the helper list is
    /// below the combat maximum.
    /// </summary>
    public bool SummonPossible(GameManager GM, CombatantType summonType)
    {
        switch (summonType)
        {
            case CombatantType.Animal:
                Animal animal = ConvertToHero().GetOwnedAnimal(GM.player);
                if (animal != null) { if (animal.timesBoosted < 10) { return true; } else { return false; } }
                break;
            case CombatantType.Banner:
                if (ConvertToHero().GetOwnedBanner(GM.player) != null) { return true; }
                break;
            case CombatantType.MedicTent:
                MedicalTent tent = ConvertToHero().GetOwnedTent(GM.player);
                if (tent != null) { if (tent.timesBoosted < 5) { return true; } else { return false; } }
                break;
            case CombatantType.Turret:
                Turret turret = ConvertToHero().GetOwnedTurret(GM.player);
                if (turret != null) { if (turret.timesBoosted < 10) { return true; } else { return false; } }
                break;
        }
        if (GM.player.combatHelpers.Count() < GM.combat.maxCombatHelpers) { return true; }
        return false;
    }

    /// <summary>
    /// Ordered pipeline: sleep wake-up, barrier, hero-only reactions that can cancel the damage,
    /// then HP loss and death, then enemy bookkeeping. A non-positive amount returns before any of
    /// it.
    /// </summary>
    public void TakeDamage(double damage, int crit, DamageSource damageSource, GameManager GM, Character damager = null)
    {
        if (damage <= 0.0) { return; }

        if (damageSource == DamageSource.regular)
        {
            StatusEffect sleepStatus = GetStatusEffect(StatusEffects.sleep);
            // Only regular hits halve the remaining sleep.
            if (sleepStatus != null) { sleepStatus.durationLeft *= 0.5f; } //wake up early if getting attacked
        }

        if (damageSource != DamageSource.statusEffect)
        {
            StatusEffect status = GetStatusEffect(StatusEffects.barrier);
            if (status != null)
            {
                float barrierDur = CheckSpecificStatus(StatusEffects.barrier);
                if (status.durationLeft > 0.0f)
                {
                    // Barrier halves damage and its remaining duration absorbs the halved amount:
                    // a 40 hit becomes 20 and takes a 30 barrier to 10; a 15 barrier drops to 0.01
                    // and expires on the next tick.
                    damage *= 0.5;
                    if (barrierDur > damage)
                    {
                        status.durationLeft -= (float)damage;
                    }
                    else { status.durationLeft = 0.01f; }
                }
            }
        }
        Stat damageStat = GetStat(Stats.maxHP);
        if (type == CombatantType.Hero)
        {
            Hero hitHero = ConvertToHero();
            // Crit levels of 3 and above count as crits received.
            if (crit >= 3)
            {
                hitHero.GainRelicCharge(RelicChargeMode.critsReceived, 1, GM);
                hitHero.metrics.UpdateMetric(MetricType.critsTaken, 1); GM.player.metrics.UpdateMetric(MetricType.critsTaken, 1);
            }
            if (hitHero.currentClass.id == 6 && damageSource != DamageSource.statusEffect && hitHero.currentClassData.PassiveProc(0, hitHero.currentClass))//Cosmic Singer Ward
            {
                damage *= 0.5;
                GetBattleSlot(GM.exploreUI).PassiveTrigger(hitHero.currentClassData, 0);
            }
            // A lethal hit can be negated by a talent roll; the hit is then ignored completely and
            // all skill cooldowns reset at double length.
            if (damage > damageStat.amountLeft && hitHero.GetTalent(7052).TalentRollSuccess(ConvertToHero(), 0))
            {
                GetBattleSlot(GM.exploreUI).TalentTrigger(114);
                ResetAllCooldowns(GM, 2);
                return;
            }
            // Metrics and relic charge record the damage before the companion-animal check, so a
            // hit absorbed by the animal is still counted.
            hitHero.metrics.UpdateMetric(MetricType.damageTaken, damage);
            hitHero.GainRelicCharge(RelicChargeMode.damageReceived, (float)damage, GM);
            GM.player.metrics.UpdateMetric(MetricType.damageTaken, damage); GM.adventureMgr.curMap?.metrics.UpdateMetric(MetricType.damageTaken, damage);
            if (damage > damageStat.amountLeft && hitHero.currentClass.id == 10)//Helper's Oath Take damage instead
            {
                Animal animal = hitHero.GetOwnedAnimal(GM.player);
                if(animal != null)
                {
                    // The animal's remaining duration soaks the hit: if smaller than the damage
                    // the animal dies, otherwise the damage is subtracted, and the hero takes no
                    // HP loss either way.
                    if (animal.durationRemaining < damage)
                    {
                        animal.durationRemaining = 0.0f;
                        animal.Die(GM, null);
                        GM.adventureMgr.ExploreMessage(animal.name + " stepped in front of the last attack meant for " + this.name + " and died!", null, 2);
                    }
                    else
                    {
                        animal.durationRemaining -= (float)damage;
                        GM.adventureMgr.ExploreMessage(animal.name + " stepped in front of the last attack meant for " + this.name + " and took the damage instead!", null, 2);
                    }
                    return;
                }
            }
        }
        damageStat.TakeDamage(damage);
        // Die runs as soon as HP reaches zero, before the enemy bookkeeping below.
        if (damageStat.amountLeft <= 0.0) { Die(GM, damager); }

        if (type == CombatantType.Enemy)
        {
            if (damager != null && damager.type == CombatantType.Hero) { damager.ConvertToHero().GainRelicCharge(RelicChargeMode.damageDealt, (float)damage, GM); }
            Enemy thisEnemy = ConvertToEnemy();
            // A missing bestiary entry is created before the final lookup updates it with this
            // hit's damage and crit level.
            EnemyKillInfo data = GM.player.GetBeastiaryEntry(thisEnemy.enemyData.id, GM);
            if (data == null)
            {        
                data = new EnemyKillInfo(enemyID, thisEnemy.enemyData.family);
                GM.player.beastiary.Add(data);
            }
            GM.player.GetBeastiaryEntry(enemyID, GM).UpdateAfterHit(damage, this, crit);
        }
    }
}
