/*
 * Runs the real-time battle loop on the adventure screen, along with the hit, damage and targeting
 * math it depends on. Update gathers frame time into two clocks. Every 0.33 s the enemy clock
 * advances enemy cooldowns, regeneration, statuses and buffs. Every 0.04 s the combat clock either
 * counts down the reward pause or runs interventions, flee attempts, roamer spawns, every
 * combatant's turn state and the helpers, then checks for victory or defeat. AttackCharacter and
 * AttackWithCombatHelper resolve hits through CheckForHitStrengthorMiss, CalculateDamageRoll and
 * CalculateDamageModifier, with splash, thorns, procs and cancels layered on top. StartCombat
 * creates the event unless one was preset and applies opening statuses; EndCombat opens the reward
 * window, whose timer later calls ConcludeBattle, or runs the wipeout or trial-failure path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using CustomUnityStuff;
using static TMPro.TMP_Text;
using System;

using TMPro;
using System.Linq;
using System.Resources;

/// <summary>
/// Scene component holding the battle clocks, UI references and combat rules. Update reads
/// advBoostSetting on every frame while the game runs, so SetupOnStartup has to have filled it
/// first. Most state is shared through GM: the adventure manager's active event and its battle
/// lists, the player's buffs, helpers and settings, and the explore UI slots.
/// </summary>
public class Combat : MonoBehaviour
{
    /// <summary>
    /// Seconds gathered since the last combat tick. When the tick fires, the whole gathered amount
    /// is spent, not the fixed period, so a 0.1 s frame hitch advances every timer by 0.1 s in one
    /// step.
    /// </summary>
    private float combatTickTime = 0;
    /// <summary>
    /// Seconds gathered since the last enemy tick. Held at zero outside combat so the first enemy
    /// tick of a battle does not replay idle time.
    /// </summary>
    private float enemyUpdateTickTime = 0;
    [Header("Time variables")]
    private readonly float combatTickPeriod = 0.04f;
    /// <summary>
    /// Seconds between enemy ticks; the elapsed amount, scaled by advSpeed, becomes each enemy's
    /// tick length.
    /// </summary>
    private readonly float enemyUpdateTickPeriod = 0.33f;
    /// <summary>
    /// Seconds the reward window stays up before ConcludeBattle runs; counted down in Update at
    /// advSpeed.
    /// </summary>
    private readonly float rewardsTimerMax = 4;
    /// <summary>
    /// Any value above zero freezes all combat actions in Update. ShowRewardWindow sets it to
    /// rewardsTimerMax and ConcludeBattle zeroes it.
    /// </summary>
    public float rewardsTimerLeft = 0;
    /// <summary>
    /// Gate for both tick bodies in Update. StartCombat sets it; ConcludeBattle and the defeat
    /// paths clear it; Update clears it whenever the adventure manager has no active event.
    /// </summary>
    public bool inCombat = false;
    /// <summary>
    /// While true, heroes skip their turns, roamers stop spawning and helpers stop attacking.
    /// Meanwhile the flee timer counts down to a single escape roll.
    /// </summary>
    public bool attemptingToFlee = false;
    /// <summary>
    /// Weighted pool filled by SetPossibleCombatRoamers. Duplicate entries set the odds: a mode
    /// listed four times is four times as likely as one listed once.
    /// </summary>
    private readonly List<FadeMode> possibleRoamers = new List<FadeMode>();
    public GameManager GM;
    public ExecuteCombatEffects combatEffects;
    /// <summary>
    /// Runs a combatant's pendingSkill when the casting state comes up in Update.
    /// </summary>
    public ExecuteSkills executeSkills;
    /// <summary>
    /// Applies a hero's queued battle item when the usingItem state comes up in Update.
    /// </summary>
    public UseItem useItem;

    /// <summary>
    /// Adventure party cached by SetupOnStartup; GetHealingTarget and GetItemToUse read its heroes.
    /// </summary>
    public Party adventureParty;

    /// <summary>
    /// Cached setting whose IsEnabled result picks the exploration speed multiplier on every frame.
    /// </summary>
    public Setting advBoostSetting;

    /// <summary>
    /// Prefab spawned by GenerateCombatRoamer, both for clickable roamers and for non-clickable
    /// effect visuals.
    /// </summary>
    public GameObject combatRoamer;
    public GameObject rewardWindow;
    public TextMeshProUGUI rewardsTimerText;

    [Header("Battle Variables")]
    public Enemy currentTargetedEnemy;
    /// <summary>
    /// Made visible by InstantiateDelayedEffect; the enemy tick hides it again once
    /// delayedEffectContainer holds no DelayedEffectBox children.
    /// </summary>
    public Transform delayedEffectBox;
    public Transform delayedEffectContainer;
    public GameObject delayedEffectPrefab;
    /// <summary>
    /// Table searched by id in GetSkillData when a skill is queued.
    /// </summary>
    public List<SkillData> skillData = new List<SkillData>();

    [Header("Battle Backgrounds")]
    public Image combatBattleBackground;

    [Header("Intervention Panel")]
    public Intervention selectedIntervention;
    /// <summary>
    /// Intervention waiting on its countdown; Intervene reads its id and cost when the countdown
    /// reaches zero.
    /// </summary>
    public Intervention queuedIntervention;
    /// <summary>
    /// Seconds left before the queued intervention fires. It counts down by raw combatTickTime, not
    /// scaled by advSpeed, and only on ticks without a reward pause.
    /// </summary>
    public float interventionCountdown = 0;
    /// <summary>
    /// Starting value of the countdown, used as the denominator for the fill of
    /// queuedInterventionImage.
    /// </summary>
    public float interventionCountdownMax = 0;
    public GameObject interventionPanel;
    public GameObject queuedInterventionPanel;
    public Image queuedInterventionImage;
    /// <summary>
    /// interventionImage, InterventionIcon, interventionFrame and interventionButton share one
    /// index: ShowInterventionWindow walks them together, and SelectIntervention indexes frames by
    /// intervention id.
    /// </summary>
    public Image[] interventionImage;
    public Sprite[] InterventionIcon;
    public Image[] interventionFrame;
    public Button[] interventionButton;
    public Button interveneButton;

    public TextMeshProUGUI interventionName;
    public TextMeshProUGUI interventionDescription;
    public TextMeshProUGUI interventionCost;
    public TextMeshProUGUI interventionDelay;
    public TextMeshProUGUI interventionsRemaining;
    public TextMeshProUGUI interventionsMax;
    public TextMeshProUGUI nextInterventionTimeText;

    public Sprite selectedFrame;
    public Sprite unselectedFrame;

    [Header("Battle Rewards Box")]
    public TextMeshProUGUI rewardsHeaderText;
    public TextMeshProUGUI rewardXPDetailsText;
    public TextMeshProUGUI rewardsClickHintText;
    public Transform combatRewardsBoxHolder;

    /// <summary>
    /// Reward slots filled by ShowRewardWindow, which indexes 0 to 15, so the holder needs at least
    /// 16 InventorySlot children.
    /// </summary>
    private InventorySlot[] combatRewardBoxes;

    /// <summary>
    /// Helper cap set by CalculateMaxHelper: 0 before combat helpers unlock, 1 once they unlock,
    /// then the building upgrade's effect amount.
    /// </summary>
    public int maxCombatHelpers;
    /// <summary>
    /// Countdown to the next roamer spawn, reduced only on ticks with no flee attempt. EndCombat
    /// parks it at 999999 so no roamer appears until StartCombat resets it.
    /// </summary>
    private float nextCombatRoamerTime;

    /// <summary>
    /// Most recently spawned roamer. ShowRewardWindow destroys it so it cannot be clicked after a
    /// battle ends.
    /// </summary>
    public Fade currentCombatRoamer;

    [Header("Running away stuff")]
    public GameObject runningAway;
    public Image fleeButtonImage;
    public Image fleeHourglass;

    /// <summary>
    /// Caches the reward slots in hierarchy order, so slot 0 is the first InventorySlot found under
    /// the holder, then hides the delayed-effect panel.
    /// </summary>
    public void Start()
    {

        combatRewardBoxes = combatRewardsBoxHolder.GetComponentsInChildren<InventorySlot>();



        // Hide the delayed effect box until something is queued in it
        delayedEffectBox.gameObject.SetActive(false);
    }

    /// <summary>
    /// Caches the adventure party and the boost setting and sets the helper cap. Update and the
    /// target helpers read these fields, so this needs to run before any battle.
    /// </summary>
    public void SetupOnStartup()
    {
        adventureParty = GM.heroMgr.GetParty(Activities.adventure);
        CalculateMaxHelper();

        advBoostSetting = GM.player.settings.GetSetting(SettingType.advBoostActive);
    }

    /// <summary>
    /// Per-frame driver. The enemy clock fires every 0.33 s in combat. Once in combat, the combat
    /// clock fires every 0.04 s and either counts down the reward window or runs, in order:
    /// interventions, flee, roamers, each living combatant's turn state, helpers, UI refresh,
    /// run-away cleanup and end checks. It returns early whenever the active event vanishes
    /// mid-tick, because EndCombat and ConcludeBattle can set it to null.
    /// </summary>
    public void Update()
    {
        // Nothing advances while the game is not running, so paused time is not gathered into the
        // clocks.
        if (GM.gameIsRunning == false) { return; }

        // To deal with overflow issues, we need this here for stuff like running away activity check into retreating which can wipe active events,
        if (GM.adventureMgr.activeEvent == null)
        {

            // Without this, a battle whose event was cleared elsewhere would keep ticking against
            // a null event.
            inCombat = false;
        }

        // Both clocks gather every frame, in or out of combat. The combat clock is zeroed each
        // time it fires; the enemy clock is zeroed on its own fire or whenever combat is off.
        combatTickTime += Time.deltaTime;
        enemyUpdateTickTime += Time.deltaTime;

        // Multiplier applied to most combat timers this frame. The intervention countdown and the
        // flee timer use raw time instead.
        float advSpeed = GM.player.settings.GetExploreBoostSpeed(advBoostSetting.IsEnabled());

        if (enemyUpdateTickTime >= enemyUpdateTickPeriod && inCombat == true)
        {
            // Refreshes the on-screen battle duration once per enemy tick rather than on every
            // combat tick.
            GM.adventureMgr.combatDurationText.text = DisplayConversions.FormatTime_D_H_M_S(GM.adventureMgr.activeEvent.battle.duration);

            foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
            {
                // Each enemy receives the elapsed enemy-clock time scaled by advSpeed. For
                // example, 0.35 s elapsed at speed 2 gives 0.7 s of cooldown, regeneration, status
                // and buff time.
                float timeTick = enemyUpdateTickTime * advSpeed;

                enemy.CooldownAllSkills(timeTick);
                enemy.HpRegenTick(timeTick, GM);
                enemy.StatusEffectTick(timeTick);
                enemy.BuffDurationDecrement(timeTick, GM);
            }

            if (GM.player.settings.IsEnabled(SettingType.showDPS))
            {
                foreach (BattleSlot battleSlot in GM.exploreUI.heroBattleSlots)
                {
                    // DPS readouts refresh only when the showDPS setting is on.
                    battleSlot.UpdateDps();
                }
            }

            // Zeroed after use so the next enemy tick covers only the time since this one.
            enemyUpdateTickTime = 0;

            // Hides the delayed-effect panel once every queued effect box has left the container.
            if (delayedEffectContainer.GetComponentsInChildren<DelayedEffectBox>().Length == 0)
            {
                delayedEffectBox.gameObject.SetActive(false);
            }
        }
        else if (inCombat == false)
        {
            // Keeps the enemy clock at zero while out of combat.
            enemyUpdateTickTime = 0;
        }

        // Combat Tick
        if (combatTickTime >= combatTickPeriod)
        {
            // Hero panels refresh on every combat tick, even outside combat, because this runs
            // before the inCombat check.
            GM.exploreUI.UpdateAllHeroes();

            // Check if we're not in combat, and if so, then we just exit the update function
            if (inCombat == false)
            {
                // Zeroed before returning so idle time is not stored up for the first tick of the
                // next battle.
                combatTickTime = 0;
                return;
            }

            // Rewards timer check.  This essentially blocks any combat from happening if the rewards timer is still going, which pauses the battle
            if (rewardsTimerLeft > 0)
            {
                // Counts down at advSpeed, so at speed 2 the 4 s window closes in about 2 s of
                // real time.
                rewardsTimerLeft -= combatTickTime * advSpeed;
                // Adding 0.49 before whole-number formatting shows 3.2 s left as 4 and 3.0 s left
                // as 3.
                rewardsTimerText.text = (rewardsTimerLeft + 0.49f).ToString("F0");

                if (rewardsTimerLeft <= 0)
                {
                    // ConcludeBattle clears inCombat and the active event, so later ticks skip
                    // this whole block.
                    ConcludeBattle();
                }
            }
            else
            {
                // Intervention check.  
                if (interventionCountdown > 0)
                {
                    // Uses raw tick time, so the exploration boost does not shorten the
                    // intervention delay.
                    interventionCountdown -= combatTickTime;
                    // The fill grows from 0 to 1; with a max of 5 s and 2 s left, the image is 60%
                    // filled.
                    queuedInterventionImage.fillAmount = 1 - (interventionCountdown / interventionCountdownMax);

                    if (interventionCountdown <= 0)
                    {
                        // Fires once: afterwards the countdown sits at or below zero, and the
                        // block above only runs while it is positive.
                        Intervene();
                    }
                }

                // Fleeing check - this just pauses combat, but still allows showing the combat screen and enemy stats, etc
                if (attemptingToFlee == true)
                {
                    // The flee timer lives on the adventure manager and counts down by raw tick
                    // time. The escape roll happens on the first tick after it reaches zero.
                    if (GM.adventureMgr.currentFleeTimer > 0)
                    {
                        GM.adventureMgr.currentFleeTimer -= combatTickTime;
                        // The hourglass fills as the flee timer runs out.
                        fleeHourglass.fillAmount = 1 - (GM.adventureMgr.currentFleeTimer / GM.adventureMgr.maxFleeTimer);
                    }
                    else
                    {
                        // Calculate the chance of fleeing
                        double fleeRoll = CustomFunctions.GetRandomNumber(0, 1);

                        // The escape succeeds only when the roll exceeds this value. With the flee
                        // modifier at 1 and 10 completions of the current map, the value is 0.5 ×
                        // 0.99^10 ≈ 0.452, so about 55% of rolls escape. A larger flee modifier or
                        // more completions lowers the value.
                        double chanceToFlee = (0.5 / (float)GM.GetGlobalModValue(GlobalModTypes.chanceFleeSuccess)) * Math.Pow(0.99, GM.adventureMgr.curMap.metrics.GetMetricValue(MetricType.completions));
                        // Miniboss and boss fights raise the value by 10% and 25%; from 0.452 a
                        // boss gives 0.565, so about 43% of rolls escape.
                        if (GM.adventureMgr.activeEvent.eventType == EventType.miniboss)
                        {
                            chanceToFlee *= 1.1;
                        }
                        else if (GM.adventureMgr.activeEvent.eventType == EventType.boss)
                        {
                            chanceToFlee *= 1.25;
                        }

                        if (fleeRoll > chanceToFlee)
                        {
                            // On escape, the mullets lost are recorded as a negative reward before
                            // the window opens, because ShowRewardWindow in run-away mode displays
                            // and spends the first reward resource.
                            GM.adventureMgr.activeEvent.AddResourceToRewards(ResourceType.mullets, -1 * GM.player.CalculateMulletsDroppedWhileFleeing(GM));
                            ShowRewardWindow(true); attemptingToFlee = false;
                        }
                        else { GM.adventureMgr.ExploreMessage("You tried to run but... " + RandGen.GetRejection(), fleeButtonImage.sprite); }
                        // Either outcome ends the attempt. After a failed roll the party stays in
                        // the fight, and escaping needs a new flee attempt.
                        attemptingToFlee = false;
                        runningAway.SetActive(false);
                    }
                }
                else
                {
                    // Roamer spawning pauses during a flee attempt because this countdown only
                    // runs in the non-fleeing branch.
                    nextCombatRoamerTime -= combatTickTime;

                    if (nextCombatRoamerTime <= 0)
                    {
                        // Spawns one random clickable roamer, then draws the next wait from
                        // SetNextCombatRoamerTime.
                        GenerateCombatRoamer();
                        SetNextCombatRoamerTime();
                    }
                }

                // setup timer adjust.  This ensures that if we're using our waiting cool down mechanic, we adjust the allotted time a character has to wait to do their action
                float tickAdjust = combatTickTime * advSpeed;

                // Check for ATB, activate the right actions
                foreach (Character chara in GM.adventureMgr.activeEvent.battle.battleCharacters)
                {
                    // Each combatant starts from the shared scaled tick, which its own statuses
                    // can then stretch or shrink.
                    float charTickAdjust = tickAdjust;

                    // Alive check peeps.  If they're dead, who cares about them!
                    if (chara.status != CombatStatus.dead && chara.status != CombatStatus.fled)
                    {
                        // Already fleeing check, if they are, there's no point continuing combat stuff, so keep them from taking allies turns
                        if (chara.type != CombatantType.Hero || attemptingToFlee == false)
                        {
                            //Check if character is stunned, frozen or bleeding, and adjust the atb dependent on status, so they take longer between atb bars
                            charTickAdjust = chara.AdjustBattleTickForStatuses(charTickAdjust);
                            // Advances this combatant's timers. The check below needs both
                            // actionDelay and curBattleTimer at or below zero before any state
                            // runs.
                            chara.DecrementBattleTimer(charTickAdjust);

                            // Now we see if we can actually do something, because, we have enough ticks, and not waiting on any other turns
                            if (chara.actionDelay <= 0 && chara.curBattleTimer <= 0)
                            {
                                // default chance to do damage multiplier is 1.  If we have the daze status chara, this is reduced by 10%
                                double chanceToAttackMultiplier = 1;
                                // Berzerk and confusion both force plain attacks when choosing an
                                // action, and both turn casting or item use into attacking.
                                bool berzerkStatus = false;
                                bool confusedStatus = false;

                                // Check if we're FEARED - if so, there's a chance we just don't do anything this turn
                                if (chara.CheckSpecificStatus(StatusEffects.fear) > 0 && CustomFunctions.GetRandomNumber(0, 1) <= 0.40)
                                {
                                    // A feared combatant loses 40% of its turns outright. The
                                    // timer restarts and the rest of the turn is skipped,
                                    // including the gauge refresh and end checks inside the else
                                    // block.
                                    chara.GetBattleSlot(GM.exploreUI).StatusTrigger(StatusEffects.fear);
                                    chara.ResetBattleTimer();
                                }
                                else
                                {

                                    // Check if we're DAZED - if so, there's a chance we just don't do anything this turn
                                    if (chara.CheckSpecificStatus(StatusEffects.dazed) > 0)
                                    {
                                        // A dazed combatant loses a third of its turns; the
                                        // remaining turns go ahead with a 0.9 damage multiplier.
                                        if (CustomFunctions.GetRandomNumber(0, 1) <= 0.333)
                                        {
                                            chara.GetBattleSlot(GM.exploreUI).StatusTrigger(StatusEffects.dazed);
                                            chara.ResetBattleTimer();
                                            // Moves straight to the next combatant, skipping the
                                            // gauge refresh and end checks for this one.
                                            continue;
                                        }

                                        // chanceToAttackMultiplier ends up as the damage modifier
                                        // passed to AttackCharacter. Dazed and berzerk together
                                        // give 0.9 × 1.25 = 1.125.
                                        chanceToAttackMultiplier *= 0.9;
                                    }

                                    if (chara.GetStatusEffect(StatusEffects.berzerk) != null)
                                    {
                                        berzerkStatus = true;
                                        chanceToAttackMultiplier *= 1.25;
                                    }

                                    // Check for confused status - this just changes the behaviour of pretty much any targetting system later
                                    if (chara.GetStatusEffect(StatusEffects.confused) != null)
                                    {
                                        confusedStatus = true;
                                    }

                                    // Convert to hero only, as enemies dont use the stance and item systems
                                    Hero hero = chara.ConvertToHero();

                                    // We only need stanceData here, because combat helpers don't have a stance (che)
                                    StanceData stanceData;
                                    // Non-hero combatants get the stance with id 1, so stanceData
                                    // is always assigned before the state switch.
                                    if (chara.type == CombatantType.Hero) { stanceData = hero.stanceData; }
                                    else { stanceData = StanceData.GetStanceData(1); }

                                    // Unbalanced check.  This reduces a hero's ability to save time next time by 50% once a turn
                                    StatusEffect unbalancedStatus = chara.GetStatusEffect(StatusEffects.unbalanced);
                                    if (unbalancedStatus != null)
                                    {
                                        // Cleared at the start of this combatant's turn, so the
                                        // hit-chance penalties unbalanced carries in
                                        // CheckForHitStrengthorMiss only apply to hits taken
                                        // between its miss and its next turn.
                                        unbalancedStatus.ClearEffect();
                                    }

                                    // Figure out what the character will do on their ATB, depending on their current status
                                    // * Steps to see what they'll do.  First we check for overridding effects
                                    switch (chara.status)
                                    {
                                        // Chooses the next action. The choice passes through
                                        // forced attacks, permission flags, stance rolls and then
                                        // the skill-versus-item roll. Later assignments overwrite
                                        // earlier ones, so the order of these checks sets which
                                        // rule wins.
                                        case CombatStatus.waitingForTurn:

                                            // We don't have a base status yet, force it to attack for any relevant reason
                                            BattleActions action = BattleActions.none;
                                            if (berzerkStatus || confusedStatus) { action = BattleActions.attack; }

                                            Skill skillToCast = null;
                                            Item itemToUse = null;

                                            bool CanUseItems = true;
                                            bool CanUseSkills = true;

                                            // Enemies never use items. Inept blocks items and seal
                                            // blocks skills for any combatant.
                                            if (chara.CheckSpecificStatus(StatusEffects.inept) > 0 || chara.type == CombatantType.Enemy) { CanUseItems = false; }
                                            if (chara.CheckSpecificStatus(StatusEffects.seal) > 0) { CanUseSkills = false; }

                                            if (chara.type == CombatantType.Hero)
                                            {
                                                // Check for none action map modifiers
                                                if (GM.adventureMgr.curMap.mapType == MapType.secret)
                                                {
                                                    // Secret maps can carry noSkills or noItems
                                                    // modifiers; a result above -1 means the modifier is
                                                    // present.
                                                    if (GM.adventureMgr.curMap.data.CheckForModifier(MapModifier.noSkills) > -1)
                                                    {
                                                        CanUseSkills = false;
                                                    }
                                                    if (GM.adventureMgr.curMap.data.CheckForModifier(MapModifier.noItems) > -1)
                                                    {
                                                        CanUseItems = false;
                                                    }
                                                }
                                                else if (GM.adventureMgr.curMap.mapType == MapType.trial)
                                                {
                                                    // Trial maps block items for heroes.
                                                    CanUseItems = false;
                                                }

                                                // Check for fighting situation and based on that, the player option to use max props.  If set to necessary battles only and NOT in a necessary battle, don't use props
                                                if (GM.player.settings.combatSkillUse == 0)
                                                {
                                                    // Player setting 0 turns hero skills off completely;
                                                    // setting 1 blocks them only in events of type
                                                    // enemies, leaving them on for miniboss and boss
                                                    // fights.
                                                    CanUseSkills = false;
                                                }
                                                else if (GM.player.settings.combatSkillUse == 1 && GM.adventureMgr.activeEvent.eventType == EventType.enemies)
                                                {
                                                    CanUseSkills = false;
                                                }

                                                // Item use follows the same 0 and 1 settings, and an
                                                // item cooldown still running also blocks items.
                                                if (GM.player.settings.combatItemUse == 0)
                                                {
                                                    CanUseItems = false;
                                                }
                                                else if (GM.player.settings.combatItemUse == 1 && GM.adventureMgr.activeEvent.eventType == EventType.enemies)
                                                {
                                                    CanUseItems = false;
                                                }
                                                else if (chara.ConvertToHero().itemCooldownTimer > 0)
                                                {
                                                    CanUseItems = false;
                                                }

                                                // Do the hero decision to actually use a skill or item here based on their skill and item use percentages, but only after we've narrowed out what options they have due to things like status 
                                                if (stanceData.GoingToDefend() == true)
                                                {
                                                    action = BattleActions.defend;
                                                }
                                                else if (stanceData.GoingToWait() == true)
                                                {
                                                    action = BattleActions.wait;
                                                }

                                                // Now, if the character can't do anything else, they're just going to have to attack
                                                if (CanUseSkills == false && CanUseItems == false)
                                                {
                                                    // Checked last, so a hero with both skills and items
                                                    // blocked attacks even if the stance chose defend or
                                                    // wait.
                                                    action = BattleActions.attack;
                                                }

                                            }

                                            // Figure out what the action is, and attack if that's our result
                                            if (action == BattleActions.none)
                                            {
                                                // Enemies don't use items or stances, so they just pick skils
                                                if (chara.type == CombatantType.Enemy)
                                                {
                                                    // Reached only when nothing forced or chose an
                                                    // action; enemies go straight to their own skill
                                                    // picker.
                                                    skillToCast = chara.GetSkillToCast(GM);
                                                }
                                                else if (CustomFunctions.GetRandomNumber(0, 1) < chara.ConvertToHero().skillVsItemSetting)
                                                {
                                                    // Try to find a skill to use
                                                    if (CanUseSkills == true)
                                                    {
                                                        // For heroes, a roll below skillVsItemSetting tries
                                                        // a skill first and falls back to an item; otherwise
                                                        // items come first with skills as the fallback. A
                                                        // setting of 0.7 means 70% of these turns look for a
                                                        // skill first.
                                                        skillToCast = chara.GetSkillToCast(GM);
                                                    }

                                                    // No skill to cast?  Maybe we can use an item
                                                    if (skillToCast == null & CanUseItems == true)
                                                    {
                                                        itemToUse = GetItemToUse();
                                                    }
                                                }
                                                else
                                                {
                                                    // Try to find an item to use
                                                    if (CanUseItems == true)
                                                    {
                                                        itemToUse = GetItemToUse();
                                                    }

                                                    // No item to use?  Maybe we can use a skill
                                                    if (itemToUse == null & CanUseSkills == true)
                                                    {
                                                        skillToCast = chara.GetSkillToCast(GM);
                                                    }
                                                }

                                                // If we've set a skill to cast, then that is our new action
                                                if (skillToCast != null)
                                                {
                                                    // At most one of skillToCast and itemToUse is set
                                                    // here, because each fallback search only runs when
                                                    // the first search found nothing.
                                                    action = BattleActions.skill;
                                                }
                                                else if (itemToUse != null)
                                                {
                                                    action = BattleActions.item;
                                                }

                                                // Queue the skill or item if that is the action that has been decided, otherwise default to attacking
                                                if (action == BattleActions.skill && skillToCast.id > 0)
                                                {
                                                    // Queuing switches the status to casting, and the
                                                    // skill runs on a later tick when the turn check
                                                    // passes again. A skill or item with id 0 or below
                                                    // falls through to a plain attack.
                                                    SkillData thisSkillData = GetSkillData(skillToCast.id);
                                                    QueueSkillForUse(GM, skillToCast, thisSkillData, chara);
                                                }
                                                else if (action == BattleActions.item && itemToUse.id > 0)
                                                {
                                                    // Queuing consumes the item and switches the hero to
                                                    // usingItem; the usingItem state applies it later.
                                                    QueueItemForUse(itemToUse, chara.ConvertToHero());
                                                }
                                                else
                                                {
                                                    action = BattleActions.attack;
                                                }
                                            }

                                            // So if there is no skill, or item, just default to attacking
                                            switch (action)
                                            {
                                                case BattleActions.attack:
                                                    // attacksLeft is reloaded from attacks at the start
                                                    // of each attack sequence; the attacking state then
                                                    // spends one per swing.
                                                    chara.SetAttacking();
                                                    chara.attacksLeft = chara.attacks;
                                                    break;
                                                case BattleActions.defend:
                                                    // Defend and wait last a single turn: on the
                                                    // combatant's next turn their states simply return
                                                    // it to waitingForTurn.
                                                    chara.SetDefending();
                                                    break;
                                                case BattleActions.wait:
                                                    chara.SetWaiting();
                                                    break;
                                            }

                                            break;

                                        // One swing per pass. Target priority is: a saved target
                                        // from an earlier swing, then a random living combatant
                                        // when confused, then a lured enemy or hero. Heroes left
                                        // without a target fall through to tent healing, focus
                                        // targeting or priority targeting.
                                        case CombatStatus.attacking:

                                            // Figure out who the chara is targetting
                                            Character targetted;

                                            // If we have a saved attack target for this character, it should get attacked
                                            if (chara.savedAttackTarget != null)
                                            {
                                                // A saved target keeps a multi-attack sequence on
                                                // one victim; if that victim has since died or fled,
                                                // AttackCharacter returns without effect.
                                                targetted = chara.savedAttackTarget;
                                            }
                                            else // A bit of a priority system here, check for confused, fear, lure, etc
                                            {
                                                if (confusedStatus == true)
                                                {
                                                    // Confused attackers can pick any living combatant,
                                                    // including members of their own side.
                                                    targetted = GetRandomConfusedTarget();
                                                }
                                                else
                                                {
                                                    // Returns null when no combatant on the other side
                                                    // carries lure.
                                                    targetted = CheckForLuredTarget(chara);
                                                }
                                            }


                                            if (chara.type == CombatantType.Enemy)
                                            {

                                                // Just default to attacking a random hero if nothing above has triggered, because this is a regular enemy attack
                                                if (targetted == null)
                                                {
                                                    // Enemies with no saved, confused or lured target
                                                    // pick a living hero, weighted towards the front
                                                    // row.
                                                    targetted = GetHeroTarget();
                                                }

                                                // Hero is the target, do an enemy attack 
                                                AttackCharacter(chara, targetted, true, chanceToAttackMultiplier);
                                            }
                                            else
                                            {
                                                // Only consider doing this stuff if there are no enemies who are lured, confused, or already have something in mind to attack
                                                if (targetted != null)
                                                {
                                                    // Passes first = false, so a saved, confused or
                                                    // lured target never triggers the class id 1
                                                    // extra-swing check in AttackCharacter.
                                                    AttackCharacter(hero, targetted, false, chanceToAttackMultiplier);
                                                }
                                                else
                                                {
                                                    // First of all, lets see if we do a healer thing
                                                    bool usedHealer = false;

                                                    // This is a 50% chance
                                                    if (CustomFunctions.GetRandomNumber(0, 1) < 0.5)
                                                    {
                                                        // Half of untargeted hero turns look for a medical
                                                        // tent whose id matches the hero. If the tent heals
                                                        // someone, the hero does not attack this turn.
                                                        MedicalTent tent = CheckForTent(hero);

                                                        if (tent != null)
                                                        {
                                                            // We have a tent, and they're healer, so see if there's a target and if yes, heal them;
                                                            Hero healTarget = GetHealingTarget(true);

                                                            if (healTarget != null)
                                                            {
                                                                tent.UseTent(healTarget, GM.exploreUI);
                                                                tent.GetBattleHelperSlot(GM.exploreUI).Attack();

                                                                usedHealer = true;
                                                            }
                                                        }
                                                    }

                                                    if (!usedHealer)
                                                    {
                                                        // Tells CalcTargetChance whether a focus enemy
                                                        // exists.
                                                        bool hasTarget = true;

                                                        if (currentTargetedEnemy == null)
                                                        {
                                                            hasTarget = false;
                                                        }

                                                        // Passing this roll gives a directed attack on the
                                                        // focus enemy or the priority pick; failing it gives
                                                        // a random living enemy.
                                                        if (CustomFunctions.GetRandomNumber(0, 1) <= hero.CalcTargetChance(GM, hasTarget))
                                                        {
                                                            // The hero is doing a default attack, so default behaviour is the taunted enemy, followed by weakest enemy
                                                            if (currentTargetedEnemy != null)
                                                            {
                                                                targetted = currentTargetedEnemy;
                                                            }
                                                            else
                                                            {
                                                                // Otherwise choose other way
                                                                if (GM.player.settings.combatPriority == CombatPriority.Standard || GM.player.settings.combatPriority == CombatPriority.LowHP)
                                                                {
                                                                    // Standard and LowHP both hit the living enemy with
                                                                    // the least HP left. AOE and Buffer prefer enemies
                                                                    // flagged aoe or buffer and fall back to the lowest
                                                                    // HP overall. Any other priority targets the enemy
                                                                    // with the highest attack stat.
                                                                    targetted = FindLowestHPEnemy(false);
                                                                }
                                                                else if (GM.player.settings.combatPriority == CombatPriority.AOE)
                                                                {
                                                                    targetted = FindLowestHPEnemy(true);
                                                                }
                                                                else if (GM.player.settings.combatPriority == CombatPriority.Buffer)
                                                                {
                                                                    targetted = FindLowestHPEnemy(false, true);
                                                                }
                                                                else
                                                                {
                                                                    targetted = FindStrongestEnemy(GM);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            targetted = GetRandomEnemyToAttack();
                                                        }

                                                        // Among hero attacks, only this call passes first =
                                                        // true, so only it can grant the extra swing that
                                                        // AttackCharacter checks for class id 1.
                                                        AttackCharacter(hero, targetted, true, chanceToAttackMultiplier);

                                                        // MONSTER CAN DO AN EXTRA ATTACK

                                                        if (hero.currentClass.id == 9 && NumberOfLivingEnemies() > 1 && hero.currentClassData.PassiveProc(0, hero.currentClass))
                                                        {
                                                            // The class id 9 bonus swing needs at least two
                                                            // living enemies. It goes to a different random
                                                            // enemy and uses 80% of this turn's damage
                                                            // multiplier.
                                                            targetted = GetRandomEnemyToAttack(targetted);
                                                            AttackCharacter(hero, targetted, false, 0.8 * chanceToAttackMultiplier);
                                                            hero.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 0);
                                                        }

                                                        // Do the talent attack
                                                        Talent tempTalent = hero.GetTalent(5040);

                                                        // Talent 5040 gives a further bonus swing at another
                                                        // random enemy, again only with two or more living
                                                        // enemies. Both bonus swings can happen in the same
                                                        // turn.
                                                        if (tempTalent.TalentRollSuccess(hero, 0) && NumberOfLivingEnemies() > 1)
                                                        {
                                                            hero.GetBattleSlot(GM.exploreUI).TalentTrigger(5040);
                                                            targetted = GetRandomEnemyToAttack(targetted);
                                                            AttackCharacter(hero, targetted, false, chanceToAttackMultiplier);
                                                        }
                                                    }
                                                }
                                            }

                                            // Adjust # of attacks left
                                            chara.attacksLeft--;

                                            // Example: with attacks = 2, the first pass swings,
                                            // saves the target and calls SetAttacking; a later
                                            // pass swings again and then the timer resets. A
                                            // target that died ends the sequence early.
                                            if (chara.attacksLeft <= 0)
                                            {
                                                chara.ResetBattleTimer();
                                            }
                                            else
                                            {
                                                if (targetted != null)
                                                {
                                                    if (chara.attacksLeft > 0 && targetted.status != CombatStatus.dead)
                                                    {
                                                        chara.savedAttackTarget = targetted;
                                                        chara.SetAttacking();
                                                    }
                                                    else { chara.ResetBattleTimer(); }
                                                }
                                            }

                                            break;

                                        // Uses the pending skill once the turn check passes after
                                        // its windup. Berzerk or confusion switches to attacking
                                        // instead and leaves pendingSkill untouched.
                                        case CombatStatus.casting:


                                            // Activate pending skill and change status to final standard position
                                            // But if we're berzerk or confused, we don't use the skill, we just attack
                                            if (berzerkStatus || confusedStatus)
                                            {
                                                chara.status = CombatStatus.attacking;
                                            }
                                            else if (chara.pendingSkill != null && chara.pendingSkill.id > 0)
                                            {
                                                // UseCombatSkill takes the skill from
                                                // chara.pendingSkill. Quest progress counts double
                                                // for heroes with the quester passive.
                                                executeSkills.UseCombatSkill(chara);

                                                if (chara.type == CombatantType.Hero)
                                                {
                                                    int quests = 1;
                                                    if (chara.ConvertToHero().passiveAbility.CheckTrigger(HeroPassiveType.quester)) { quests = 2; }

                                                    GM.player.quester.ApplyQuestProgress(QuestType.useSkills, quests);
                                                }
                                            }
                                            break;

                                        case CombatStatus.defending:
                                        case CombatStatus.waiting:
                                            // Defend and wait last until this combatant's next
                                            // turn, which only returns it to choosing an action.
                                            chara.status = CombatStatus.waitingForTurn;
                                            break;

                                        case CombatStatus.usingItem:

                                            // Activate pending skill and change status to final standard position
                                            if (berzerkStatus || confusedStatus)
                                            {
                                                chara.status = CombatStatus.attacking;
                                            }
                                            else if (hero.queuedBattleItemID > 0)
                                            {
                                                // Runs only with a queued id above zero. This state
                                                // is reached only through QueueItemForUse, which
                                                // takes a Hero, so hero here is the converted
                                                // combatant.
                                                useItem.UseItemInBattle(hero);

                                                int quests = 1;
                                                if (hero.passiveAbility.CheckTrigger(HeroPassiveType.quester)) { quests = 2; }

                                                GM.player.quester.ApplyQuestProgress(QuestType.useItems, quests);
                                            }
                                            break;

                                        case CombatStatus.fleeing:
                                            // Enemies have a 75% chance to escape
                                            double escapeRoll = CustomFunctions.GetRandomNumber(0, 1);
                                            // Only enemies act on the fleeing state, escaping on a
                                            // 75% roll each turn; a failed roll leaves them
                                            // fleeing to try again next turn.
                                            if (chara.type == CombatantType.Enemy && escapeRoll < 0.75)
                                            {
                                                chara.GetBattleSlot(GM.exploreUI).Flee();
                                            }
                                            break;
                                    }

                                    // Refreshes this combatant's action gauge after whichever
                                    // state ran.
                                    chara.GetBattleSlot(GM.exploreUI).SetGuage();

                                    // Check for wipeout/victory
                                    if (GM.adventureMgr.activeEvent == null) { return; }


                                    // Victory and defeat are checked after every acting combatant
                                    // so a battle can end mid-loop. Once EndCombat opens the
                                    // reward window, the rewardWindowActive flag stops repeat
                                    // checks.
                                    if (GM.adventureMgr.activeEvent.rewardWindowActive == false)
                                    {
                                        CheckForVictory();
                                        CheckForDefeat();
                                    }

                                    // A defeat can clear the active event inside CheckForDefeat,
                                    // so the tick stops before reading it again.
                                    if (GM.adventureMgr.activeEvent == null) { return; }
                                }
                            }
                        }
                    }
                }

                // Holds one turret that ran out of ammo. It is removed after the loop because
                // removing from combatHelpers while enumerating it would throw.
                Character turret = null;

                foreach (Character helper in GM.player.combatHelpers)
                {
                    if (helper != null)
                    {
                        // Helpers do not attack during a flee attempt, though their panels still
                        // refresh below.
                        if (!attemptingToFlee)
                        {
                            if (helper.type == CombatantType.Animal)
                            {
                                // Attack ticking down
                                if (helper.curBattleTimer > 0)
                                {
                                    // Animals count down by the advSpeed-scaled tick and attack a
                                    // random living enemy when the timer runs out. With no enemy
                                    // left, the timer stays at or below zero and the attack is
                                    // retried next tick.
                                    helper.curBattleTimer -= tickAdjust;
                                }

                                if (helper.curBattleTimer <= 0)
                                {
                                    Enemy helperAttackTarget = GetRandomEnemyToAttack();

                                    if (helperAttackTarget != null)
                                    {
                                        AttackWithCombatHelper(helper, helperAttackTarget);
                                    }
                                }
                            }
                            else if (helper.type == CombatantType.Turret)
                            {
                                // Get turret data
                                Turret data = helper.ConvertToTurret();

                                // Turrets count down their own timeUntilNextAction and fire at a
                                // random living enemy when it runs out.
                                data.timeUntilNextAction -= tickAdjust;

                                if (data.timeUntilNextAction <= 0)
                                {
                                    Enemy helperAttackTarget = GetRandomEnemyToAttack();
                                    AttackWithCombatHelper(helper, helperAttackTarget);
                                }

                                // A turret that is out of ammo is remembered here for removal
                                // after the loop.
                                if (data.OutOfAmmo())
                                {
                                    turret = data;
                                }
                            }
                        }

                        CombatHelperSlot helperSlot = helper.GetBattleHelperSlot(GM.exploreUI);
                        if (helperSlot != null)
                        {
                            helperSlot.UpdateDetails();
                        }
                    }
                }

                // If we have a dead turret, despawn it
                if (turret != null)
                {
                    // Plays the death on the turret's helper slot, drops it from the player's
                    // helpers and rebuilds the helper row.
                    GM.exploreUI.combatHelperSlots[turret.battleSlot].Dead();

                    GM.player.combatHelpers.Remove(turret);
                    GM.exploreUI.PopulateCombatHelpers();
                }

                // Guards the battle bookkeeping below against an event cleared during this tick.
                if (GM.adventureMgr.activeEvent == null) { return; }


                // Enemy panels refresh with the layout that matches the event type.
                if (GM.adventureMgr.activeEvent.eventType == EventType.enemies)
                {
                    GM.exploreUI.UpdateAllEnemies();
                }
                else if (GM.adventureMgr.activeEvent.eventType == EventType.miniboss)
                {
                    GM.exploreUI.UpdateMiniBoss();
                }
                else if (GM.adventureMgr.activeEvent.eventType == EventType.boss)
                {
                    GM.exploreUI.UpdateAllBosses();
                }

                // Duration grows by the fixed 0.04 s period scaled by advSpeed on each tick,
                // independent of the real time gathered. Enemy damage in CalculateDamageModifier
                // grows with it.
                GM.adventureMgr.activeEvent.battle.duration += combatTickPeriod * advSpeed;

                // Remove the characters that ran away from the battle lists
                foreach (Character charHolder in GM.adventureMgr.activeEvent.battle.runAwayCharHoldList)
                {
                    // Characters that ran away are collected in runAwayCharHoldList during the
                    // tick and removed here, after the loops over battleCharacters have finished,
                    // since changing a list during its foreach would throw.
                    GM.adventureMgr.activeEvent.battle.battleCharacters.Remove(charHolder);

                    if (charHolder.type == CombatantType.Enemy)
                    {
                        GM.adventureMgr.activeEvent.battle.battleEnemies.Remove(charHolder.ConvertToEnemy());
                    }
                    else if (charHolder.type == CombatantType.Hero)
                    {
                        GM.adventureMgr.activeEvent.battle.battleHeroes.Remove(charHolder.ConvertToHero());
                    }
                }

                // Cleared so the same characters are not removed again next tick.
                GM.adventureMgr.activeEvent.battle.runAwayCharHoldList.Clear();

                // Check for wipeout/victory
                if (GM.adventureMgr.activeEvent.rewardWindowActive == false)
                {
                    // A final end check catches helper kills and run-aways that the per-combatant
                    // checks did not see.
                    CheckForVictory();
                    CheckForDefeat();
                }
            }

            // The early returns above skip this line. The next tick then finds inCombat false and
            // zeroes the clock at the inCombat check.
            combatTickTime = 0;
        }
    }

    /// <summary>
    /// Resolves one swing, in this order: deflect roll, hit-strength roll, damage with thorns and
    /// splash, passives and on-hit or on-kill talents, a cancel check on the defender's action,
    /// attacker property procs, and finally hero recovery scaling. A deflect or a miss deals no
    /// damage. first marks the opening swing of a turn; skipAnimation suppresses the hero attack
    /// visual.
    /// </summary>
    public void AttackCharacter(Character attacker, Character defender, bool first = true, double damageModifer = 1, bool skipAnimation = false)
    {
        // Null, dead and fled defenders are ignored, which also covers saved targets that died
        // between swings.
        if (defender == null) { return; }
        if (defender.status == CombatStatus.dead || defender.status == CombatStatus.fled) { return; }

        // Deflect is rolled against the defender's deflect chance for the attacker's damage type,
        // before any hit roll.
        double deflectChance = defender.CalcCombatChance(GlobalModTypes.chanceDeflect, GM, true, attacker.damageType);

        if (CustomFunctions.GetRandomNumber(0, 1) < deflectChance)
        {
            if (defender.type == CombatantType.Hero)
            {
                Hero hero = defender.ConvertToHero();
                hero.metrics.UpdateMetric(MetricType.heroDeflects, 1);
                GM.player.metrics.UpdateMetric(MetricType.heroDeflects, 1);

                hero.GainRelicCharge(RelicChargeMode.deflectsHero, 1, GM);
                GM.player.quester.ApplyQuestProgress(QuestType.deflect, 1);

            }
            else if (defender.type == CombatantType.Enemy && attacker.type == CombatantType.Hero)
            {
                Hero hero = attacker.ConvertToHero();
                hero.metrics.UpdateMetric(MetricType.enemyDeflects, 1);
                GM.player.metrics.UpdateMetric(MetricType.enemyDeflects, 1);

                hero.GainRelicCharge(RelicChargeMode.deflectsEnemy, 1, GM);
            }
            // A deflect skips the rest of the method, including the hero recovery scaling at the
            // end.
            defender.GetBattleSlot(GM.exploreUI).Deflect();
        }
        else
        {
            if (attacker.type == CombatantType.Hero)
            {
                Hero hero = attacker.ConvertToHero();

                // Class id 1 passive: on a first swing that gets past the deflect roll, it adds
                // one to attacksLeft, so a two-swing sequence becomes three.
                if (hero.currentClass.id == 1 & first == true && hero.currentClassData.PassiveProc(0, hero.currentClass))
                {
                    hero.attacksLeft += 1;
                    hero.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 0);
                }

                if (!skipAnimation) { attacker.GetBattleSlot(GM.exploreUI).GenerateAttackFade(); }
            }

            // It's a hit so we can keep going, and calculate the strength of hit
            int hitStrength = CheckForHitStrengthorMiss(attacker, defender, attacker.damageType);

            // Strength 0 is a miss; 1 graze, 2 standard, 3 crit and 4 total all deal damage.
            // Damage multiplies the block-adjusted roll, the caller's modifier, the full modifier
            // chain and a ±5% spread, so a roll of 50 with modifier 1 and chain 1.3 at 1.02 gives
            // about 66.
            if (hitStrength > 0)
            {
                // Show the damage stuff, add hero tick and damage counter up (if it's a total event, also add events)
                if (hitStrength >= 3)
                {
                    // Crits and totals give quest progress (doubled with the quester passive),
                    // talent 6000 expedition progress, crit metrics and a relic charge, and reset
                    // attacksSinceLastCrit.
                    if (attacker.type == CombatantType.Hero)
                    {
                        Hero hero = attacker.ConvertToHero();
                        int quests = 1;
                        if (hero.passiveAbility.CheckTrigger(HeroPassiveType.quester)) { quests = 2; }

                        GM.player.quester.ApplyQuestProgress(QuestType.crit, quests);

                        // Becoming Instant now! Check if they have the talent for that, then check for other conditions too
                        Talent tempTalent = hero.GetTalent(6000);
                        if (tempTalent.level > 0)
                        {
                            // Talent 6000 advances one random expedition by the talent's
                            // calculated value; nothing happens when GetRandomExpedition returns
                            // null.
                            Expedition thisExped = GM.expeditionMgr.GetRandomExpedition();
                            if (thisExped != null)
                            {
                                ExpeditionTeam team = GM.expeditionMgr.GetTeamThatHasExped(thisExped);

                                thisExped.AdvanceProgress((float)tempTalent.calculatedValue, GM.expeditionMgr.expedSpeedMult, team);
                            }
                        }

                        hero.metrics.UpdateMetric(MetricType.critsLanded, 1);
                        GM.player.metrics.UpdateMetric(MetricType.critsLanded, 1);

                        hero.GainRelicCharge(RelicChargeMode.critsDealt, 1, GM);

                        // Reset attacksSoFar as well
                        hero.attacksSinceLastCrit = 0;
                    }
                }
                else
                {
                    if (attacker.type == CombatantType.Hero)
                    {
                        Hero hero = attacker.ConvertToHero();
                        // Grazes and standard hits add a relic charge and count toward
                        // attacksSinceLastCrit, as misses do below.
                        hero.GainRelicCharge(RelicChargeMode.hits, 1, GM);

                        hero.attacksSinceLastCrit += 1;
                    }
                }

                // The resulting damage is based on the attackers "attack" stat minus defenders "block" stat - we also add 5% minus+plus rng - also multiplies with damage type multiplier
                double results = CalculateDamageRoll(attacker, defender, attacker.damageType) * damageModifer * CalculateDamageModifier(attacker, defender, attacker.damageType, DamageSource.regular, attacker.attackElement, hitStrength) * CustomFunctions.GetRandomNumber(0.95, 1.05);

                // Should we trigger thorns?
                if (defender.type == CombatantType.Hero)
                {
                    // Talent 1044 on a hero defender turns part of the hit back on the attacker.
                    Hero defHero = defender.ConvertToHero();

                    Talent tempTalent = defHero.GetTalent(1044);
                    if (tempTalent.TalentRollSuccess(defHero))
                    {
                        // The ratio is the talent bonus minus 1. A bonus of 1.2 sends 20 of a 100
                        // damage hit to the attacker as a standard-strength hit and leaves 80 for
                        // the defender.
                        double talentDmgRatio = tempTalent.GetTalentBonus(defHero, false) - 1;

                        double damageToCounter = results * talentDmgRatio;
                        results -= damageToCounter;

                        attacker.TakeDamage(damageToCounter, 2, DamageSource.regular, GM, defender);
                        GM.exploreUI.DamageCharacter(attacker, damageToCounter, 2, Element.none);
                        defender.GetBattleSlot(GM.exploreUI).TalentTrigger(tempTalent.id);

                    }
                }

                // Deal the damage
                defender.TakeDamage(results, hitStrength, DamageSource.regular, GM, attacker);
                // The defender takes the damage left after the talent, and splash and the thorns
                // status both scale from this reduced amount.
                GM.exploreUI.DamageCharacter(defender, results, hitStrength, attacker.attackElement);



                //Splash damage team based on 20% damage taken by primary target, going either way, so if the primary target is on column 0-1, then also apply to 2-3.
                CheckForSplashDamage(attacker, defender, results);

                // Add damage inflicted to battle for rewards calc
                GM.adventureMgr.activeEvent.battle.BattleDamageInflicted(defender, results);

                // The thorns status reflects 10% of the damage dealt. The reflected amount counts
                // as battle damage and, for hero defenders, as damage that hero dealt.
                if (defender.CheckSpecificStatus(StatusEffects.thorns) > 0)
                {
                    double thornsDamage = results * 0.1;
                    attacker.TakeDamage(thornsDamage, 2, DamageSource.statusEffect, GM, defender);
                    GM.exploreUI.DamageCharacter(attacker, thornsDamage, 2);
                    GM.exploreUI.Thorns(defender);

                    GM.adventureMgr.activeEvent.battle.BattleDamageInflicted(attacker, thornsDamage);
                    if (defender.type == CombatantType.Hero) { defender.ConvertToHero().DealtDamage(GM, thornsDamage); }
                }

                if (attacker.type == CombatantType.Hero)
                {
                    Hero hero = attacker.ConvertToHero();

                    // add metrics for damage
                    hero.DealtDamage(GM, results);

                    // Check the passive skill attached to the hero, if they have one, and proc something if the chance to do so is true
                    switch (hero.passiveAbility.passiveType)
                    {
                        // Leecher
                        case HeroPassiveType.leecher:
                            // Leecher heals the attacker by damage × passive value; 200 damage at
                            // 0.05 restores 10 HP.
                            double leechAmount = results * hero.passiveAbility.value;

                            attacker.RestoreHP(leechAmount, GM);
                            attacker.GetBattleSlot(GM.exploreUI).Healed(leechAmount);

                            break;

                        // ReduceItemCooldownTimer
                        case HeroPassiveType.reduceItemCooldownOnHit:
                            hero.ReduceItemCooldownTimer(GM, 0f, (float)hero.passiveAbility.value);
                            break;

                        // ReduceSkillCooldownTimer
                        case HeroPassiveType.reduceSkillCooldownOnHit:
                            hero.CooldownSkill(0f, (float)hero.passiveAbility.value);

                            break;
                    }

                    // Check for status effect applications etc - make sure the defender is alive after first attack too
                    if (defender.status != CombatStatus.dead)
                    {
                        // MARTIAL ARTS
                        if (hero.currentClass.id == 0 && hero.currentClassData.PassiveProc(0, hero.currentClass))
                        {
                            // Class id 0 passive applies stupidified with potency 5 plus 0.25 per
                            // class level, so level 20 gives 10, passing the attacker's mulletude.
                            StatusEffect stupidifiedStatus = new StatusEffect(StatusEffects.stupidified, (5 + (hero.currentClass.level * 0.25f)), false);
                            defender.ApplyStatusEffect(stupidifiedStatus, attacker.GetEffectiveStat(Stats.mulletude, GM), GM);
                            attacker.GetBattleSlot(GM.exploreUI).PassiveTrigger(hero.currentClassData, 0);
                        }

                        // CHANCE OF BATTLE STATUS TALENT
                        Talent tempTalent = hero.GetTalent(5034);
                        // Talent 5034's roll includes the bonus from book 540. On success,
                        // RandomStartBattleStatus runs on the defender with an extra potency
                        // between 8 and 8 × (2 + level / 10).
                        if (tempTalent.TalentRollSuccess(hero, 0, GM.player.library.GetBookBonus(540, GM, hero)))
                        {
                            float extraPotency = UnityEngine.Random.Range(1f, (2f + (tempTalent.level / 10))) * 8;
                            defender.RandomStartBattleStatus(false, GM, extraPotency);
                        }

                        // SLOW ACTION TALENT
                        tempTalent = hero.GetTalent(5050);
                        // Talent 5050's chance is 1 − 1/bonus, so a bonus of 1.25 gives 0.2. The
                        // delay length comes from the talent's second bonus, and the UI shows the
                        // amount that DelayAction returns.
                        double delayChance = 1 - (1 / tempTalent.GetTalentBonus(hero, false, 0));

                        if (delayChance > CustomFunctions.GetRandomNumber(0, 1))
                        {
                            float delayInSeconds = (float)tempTalent.GetTalentBonus(hero, false, 1);
                            delayInSeconds = (float)defender.DelayAction(delayInSeconds, attacker.GetEffectiveStat(Stats.mulletude, GM), GM);
                            GM.exploreUI.DelayCharacter(defender, delayInSeconds);
                        }
                    }
                    else
                    {
                        // Kill effects: an overkill metric, talent 2000 construction progress on a
                        // random upgrading building, and a random buff from talent 4010 for the
                        // attacker.
                        if (defender.Overkilled()) { hero.metrics.UpdateMetric(MetricType.overkills, 1); }

                        // Check for construction talent
                        Talent tempTalent = hero.GetTalent(2000);
                        if (tempTalent.level > 0)
                        {
                            Building building = GM.fortressMgr.GetRandomUpgradingBuilding();
                            if (building != null)
                            {
                                building.ConstructionProgress((float)tempTalent.calculatedValue);

                            }
                        }

                        // Check for bounty hunter talent
                        tempTalent = hero.GetTalent(4010);
                        if (tempTalent.level > 0)
                        {
                            Buff tempBuff = new(GlobalModTypes.random, tempTalent.GetTalentBonus(hero, false, 1), (float)tempTalent.calculatedValue, 0, EffectSource.talent);
                            tempBuff.RandomBuff(GM, true, 1, true, true);
                            attacker.AddBuff(tempBuff, GM);
                        }
                    }
                }

                // Cancel actions here if we are still alive or not
                if (defender.status == CombatStatus.casting || defender.status == CombatStatus.usingItem || defender.status == CombatStatus.attacking)
                {
                    // Calculate canx chance
                    double canxChance = attacker.CalcCombatChance(GlobalModTypes.chanceCanx, GM, true, attacker.damageType);

                    // A cancel is only tried when the defender is still casting, using an item or
                    // attacking after the damage, so a defender that died is skipped. For hero
                    // defenders the chance is divided by talent 7030 × the global chanceCanxRedux:
                    // 0.3 / (1.2 × 1.25) = 0.2.
                    if (defender.type == CombatantType.Hero)
                    {
                        // Reduces chance of cancel attacking by X% based off target action
                        canxChance /= ((defender.ConvertToHero().GetTalent(7030).calculatedValue) * GM.GetGlobalModValue(GlobalModTypes.chanceCanxRedux));
                    }

                    // Check to see if canx works first, because that happens before anything else
                    if (defender.CheckCancelAction(canxChance, attacker.GetEffectiveStat(Stats.perception, GM), attacker.GetEffectiveStat(Stats.luck, GM), GM))
                    {
                        // A successful cancel counts toward the attacker's quest; a failed one
                        // against a hero counts toward that hero's concentrate quest.
                        defender.GetBattleSlot(GM.exploreUI).Canx();

                        if (attacker.type == CombatantType.Hero)
                        {
                            int quests = 1;
                            if (attacker.ConvertToHero().passiveAbility.CheckTrigger(HeroPassiveType.quester)) { quests = 2; }

                            GM.player.quester.ApplyQuestProgress(QuestType.cancel, quests);
                        }
                    }
                    else
                    {
                        if (defender.type == CombatantType.Hero)
                        {
                            int quests = 1;
                            if (defender.ConvertToHero().passiveAbility.CheckTrigger(HeroPassiveType.quester)) { quests = 2; }

                            GM.player.quester.ApplyQuestProgress(QuestType.concentrate, quests);
                        }
                    }
                }

                // Do any special attacker proc conditions
                foreach (SpecialProperty specialEffect in attacker.propertyPool)
                {
                    // Check for a status effect potential card first
                    if (specialEffect.bonus >= GlobalModTypes.procBerzerk && specialEffect.bonus <= GlobalModTypes.procStupid)
                    {
                        // Bonuses between procBerzerk and procStupid in enum order are status
                        // procs. Dividing the roll by the attacker's buff power means success when
                        // roll < value × power, so value 0.1 with power 2 procs 20% of the time.
                        double attackerPower = attacker.GetBuffValue(specialEffect.bonus);

                        double roll = CustomFunctions.GetRandomNumber(0, 1);
                        if (roll / attackerPower < specialEffect.value)
                        {
                            // Potential for status card - check it
                            StatusEffects effect = specialEffect.GetInflictedStatusEffect();

                            float procSize;

                            if (attacker.type == CombatantType.Enemy)
                            {
                                // Enemy proc potency is baseStatValue^0.3 times a roll of 1–2; a
                                // base of 1000 gives 1000^0.3 ≈ 7.9, so about 8 to 16.
                                procSize = (float)Math.Pow(attacker.ConvertToEnemy().baseStatValue, 0.3) * (float)CustomFunctions.GetRandomNumber(1, 2);
                            }
                            else
                            {
                                float difficultyMod = 1;
                                if (defender.type == CombatantType.Enemy)
                                {
                                    if (defender.enemyType == EnemyType.boss) { difficultyMod = 0.33f; }
                                    else if (defender.enemyType == EnemyType.miniboss) { difficultyMod = 0.5f; }
                                }

                                // Hero proc potency is √level × a roll of 2–4, cut to a third
                                // against bosses and to half against minibosses. Level 16 gives 8
                                // to 16, or 4 to 8 against a miniboss.
                                procSize = (float)Math.Sqrt(attacker.ConvertToHero().level) * (float)CustomFunctions.GetRandomNumber(2, 4) * difficultyMod;
                            }

                            StatusEffect procStatusEffect = new StatusEffect(effect, procSize, false);
                            defender.ApplyStatusEffect(procStatusEffect, attacker.GetEffectiveStat(Stats.mulletude, GM), GM);
                        }
                    }
                }
            }
            else
            {
                // It's a miss, we should add metrics for hero and final player
                if (attacker.type == CombatantType.Hero)
                {
                    // Misses also count toward the crit streak, so missing never resets
                    // attacksSinceLastCrit.
                    Hero hero = attacker.ConvertToHero();
                    hero.metrics.UpdateMetric(MetricType.misses, 1);
                    GM.player.metrics.UpdateMetric(MetricType.misses, 1);
                    hero.GainRelicCharge(RelicChargeMode.miss, 1, GM);

                    // Add to the attacks so far, so that they can evade more to get more crits till the end
                    hero.attacksSinceLastCrit += 1;
                }
                else if (defender.type == CombatantType.Hero)
                {
                    Hero hero = defender.ConvertToHero();

                    // Check for evasive maneuvers talent
                    Talent tempTalent = defender.ConvertToHero().GetTalent(5041);
                    // Talent 5041 on a hero who dodged delays the attacker by the talent's second
                    // bonus.
                    if (tempTalent.level > 0 && tempTalent.TalentRollSuccess(defender.ConvertToHero()))
                    {
                        float talentDelay = (float)tempTalent.GetTalentBonus(defender.ConvertToHero(), false, 1);

                        GM.exploreUI.DelayCharacter(attacker, talentDelay);
                        attacker.DelayAction(talentDelay, defender.GetEffectiveStat(Stats.mulletude, GM), GM);
                        defender.GetBattleSlot(GM.exploreUI).TalentTrigger(tempTalent.id);
                    }

                    hero.metrics.UpdateMetric(MetricType.dodges, 1);
                    GM.player.metrics.UpdateMetric(MetricType.dodges, 1);
                    hero.GainRelicCharge(RelicChargeMode.dodge, 1, GM);

                    int quests = 1;
                    if (hero.passiveAbility.CheckTrigger(HeroPassiveType.quester)) { quests = 2; }

                    GM.player.quester.ApplyQuestProgress(QuestType.dodge, quests);
                }

                defender.GetBattleSlot(GM.exploreUI).Dodged();

                // Every miss, by any attacker, leaves the attacker unbalanced at potency 10. Until
                // that wears off or is cleared at the start of its next turn, hits against it get
                // double crit chance and face half dodge in CheckForHitStrengthorMiss.
                attacker.ApplyStatusEffect(new(StatusEffects.unbalanced, 10, false), 0, GM);
                attacker.GetBattleSlot(GM.exploreUI).StatusTrigger(StatusEffects.unbalanced);
            }

            // Heros recharge faster
            if (attacker.type == CombatantType.Hero)
            {
                // Runs after hits and misses but not deflects. The hero's battle timer is divided
                // by talent 1051 × speedAttackRecovery and then multiplied by the secret-map
                // recovery nerf; 10 / (1.1 × 1.25) ≈ 7.27 before the nerf.
                attacker.curBattleTimer /= (float)attacker.ConvertToHero().GetTalent(1051).calculatedValue * (float)GM.GetGlobalModValue(GlobalModTypes.speedAttackRecovery);
                attacker.curBattleTimer *= GM.adventureMgr.secretMapRegAttRecoveryNerf;
            }
        }
    }

    /// <summary>
    /// One helper attack. The timer resets first, so a null target still waits a full period.
    /// Animals hit with their owner's stats and their own damage rating; turrets roll their own hit
    /// and crit chance, call Fire and use the owner's physical damage roll. Damage is dealt only
    /// when above zero.
    /// </summary>
    public void AttackWithCombatHelper(Character helper, Character defender)
    {
        helper.curBattleTimer = helper.battleTimer;

        if (defender == null) { return; }

        GM.exploreUI.combatHelperSlots[helper.battleSlot].Attack();

        // Starts as a standard hit. The animal path replaces it with the shared hit roll; the
        // turret path can change it to 0 or 3.
        int hitStrength = 1;
        double results = 0;

        switch (helper.type)
        {
            case CombatantType.Animal:

                // Get animal data
                Animal animalStats = helper.ConvertToAnimal();

                // Damage calc
                hitStrength = CheckForHitStrengthorMiss(animalStats.GetOwner(GM), defender, helper.damageType);

                // Animals use their owner's stats for both the hit roll and the damage roll, so
                // they can miss, graze, crit or total like the owner.
                if (hitStrength != 0)
                {
                    results = CalculateDamageRoll(animalStats.GetOwner(GM), defender, helper.damageType) * CalculateDamageModifier(animalStats.GetOwner(GM), defender, animalStats.damageType, DamageSource.regular, animalStats.attackElement, hitStrength) * animalStats.GetDamageRating() * CustomFunctions.GetRandomNumber(0.95, 1.05);
                }
                break;
            case CombatantType.Turret:

                // Get turret data
                Turret turretStats = helper.ConvertToTurret();
                turretStats.LoadData();

                // Roll to see if it hits or crits
                double hitOrMiss = CustomFunctions.GetRandomNumber(0, 1);

                float enemyDodgeChance = defender.CalcCombatChance(GlobalModTypes.chanceDodge, GM, true, turretStats.damageType);
                // Dodge only acts on the turret's miss share: a hit chance of 0.8 against dodge
                // 0.5 gives 1 − 0.2 × 0.5 = 0.9.
                float newHitChance = 1 - ((1 - turretStats.hitChance) * enemyDodgeChance);

                // Miss is checked first, so a crit needs the roll at or below both the hit chance
                // and the crit chance.
                if (hitOrMiss > newHitChance)
                {
                    hitStrength = 0;
                }
                else if (hitOrMiss < turretStats.critChance)
                {
                    hitStrength = 3;
                }

                // Fire!
                turretStats.Fire();

                // Fire is called on misses as well as hits, before damage is worked out.
                if (hitStrength != 0)
                {
                    results = CalculateDamageRoll(turretStats.GetOwner(GM), defender, DamageType.physical) * CalculateDamageModifier(turretStats.GetOwner(GM), defender, turretStats.damageType, DamageSource.regular, turretStats.attackElement, hitStrength) * turretStats.GetDamageRating() * CustomFunctions.GetRandomNumber(0.95, 1.05);
                }

                break;
        }

        // Apply damage
        if (results > 0)
        {
            // Helper damage is added to the battle's damage tally and shown, but victory is not
            // checked here; Update's final end check catches a helper kill.
            defender.TakeDamage(results, hitStrength, DamageSource.regular, GM, helper);

            GM.adventureMgr.activeEvent.battle.BattleDamageInflicted(defender, results);

            GM.exploreUI.DamageCharacter(defender, results, hitStrength, helper.attackElement);
        }

        helper.curBattleTimer = helper.battleTimer;
    }

    // So generally, this function will create a target list of all possible candidates based on the TargetType by adding all options to a List, and then passing that list and how many targets to a second function which will stripe out those which are not viable and construct the final list.  Every function does the random and shuffle checks here, so that they can be overwritten specifically by doing so or by modifying the relevant StripeOutTargets function if different behaviour is wanted, e.g. untargettable things like bosses.
    public List<Character> BuildTargetList(Character character, TargetType targetType, int targets)
    {
        // Side the candidates come from, used by the empty-list fallback at the end. It stays
        // Enemy unless a case switches it to Hero.
        CombatantType referenceType = CombatantType.Enemy;

        List<Character> targetList = new List<Character>();
        List<Character> tempList;

        switch (targetType)
        {
            // Everyone
            case TargetType.everyone:
                // everyone and everyoneExceptSelf are neither shuffled nor filtered, so dead and
                // fled combatants stay in these lists.
                foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes) { targetList.Add(hero); }
                foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies) { targetList.Add(enemy); }
                break;
            case TargetType.everyoneExceptSelf:
                foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes) { targetList.Add(hero); }
                foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies) { targetList.Add(enemy); }
                targetList.Remove(character);
                break;
            case TargetType.allyPartyExceptSelf:
                if (character.type == CombatantType.Hero)
                {
                    // ToList makes a new list, so removing the caster below leaves the battle's
                    // own hero or enemy list untouched.
                    targetList = GM.adventureMgr.activeEvent.battle.battleHeroes.Cast<Character>().ToList();
                    referenceType = CombatantType.Hero;
                }
                else
                {
                    targetList = GM.adventureMgr.activeEvent.battle.battleEnemies.Cast<Character>().ToList();
                }
                targetList.Remove(character);
                break;
            case TargetType.self:
                if (character.type == CombatantType.Hero) { referenceType = CombatantType.Hero; }
                targetList.Add(character);
                break;

            // FROM HERE, WE GENERALLY USE USE THE FINAL ACTIONTARGETLIST FUNCTION, WHICH ALSO SHUFFLES TARGETS
            case TargetType.adversary:
                // Shuffling before filtering makes the first entries taken by
                // BuildTargetListFromAvailableTargets a random pick.
                tempList = new List<Character>();
                if (character.type == CombatantType.Hero)
                {
                    foreach (Character char2 in GM.adventureMgr.activeEvent.battle.battleEnemies) { tempList.Add(char2); }
                }
                else
                {
                    foreach (Character char2 in GM.adventureMgr.activeEvent.battle.battleHeroes) { tempList.Add(char2); }
                    referenceType = CombatantType.Hero;
                }

                tempList.Shuffle();
                targetList = BuildTargetListFromAvailableTargets(tempList, targets, false);

                break;
            case TargetType.ally:
                tempList = new List<Character>();
                if (character.type == CombatantType.Hero)
                {
                    referenceType = CombatantType.Hero;
                    foreach (Character char2 in GM.adventureMgr.activeEvent.battle.battleHeroes) { tempList.Add(char2); }
                }
                else
                {
                    foreach (Character char2 in GM.adventureMgr.activeEvent.battle.battleEnemies) { tempList.Add(char2); }
                }

                // Ally lists include the caster itself.
                tempList.Shuffle();
                targetList = BuildTargetListFromAvailableTargets(tempList, targets, false);

                break;
            case TargetType.needsHealing:
                tempList = new List<Character>();

                if (character.type == CombatantType.Hero)
                {
                    foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
                    {
                        // Heroes that need healing by the non-tent rule qualify. If none do, one
                        // living hero is added so a heal still has a target.
                        if (hero.NeedsHealed(false)) { tempList.Add(hero); }
                    }

                    if (tempList.Count == 0) { tempList.Add(GM.combat.GetHeroTarget()); }
                    referenceType = CombatantType.Hero;

                }
                else
                {
                    foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
                    {
                        // Enemies below 40% HP qualify; otherwise one random living enemy is
                        // added, which is null when none are left.
                        if (enemy.GetStat(Stats.maxHP).CurrentPercentage() < 0.4f) { tempList.Add(enemy); }
                    }

                    if (tempList.Count == 0)
                    {
                        tempList.Add(GM.combat.GetRandomEnemyToAttack());
                    }
                }

                tempList.Shuffle();
                targetList = BuildTargetListFromAvailableTargets(tempList, targets, false);

                break;
            case TargetType.needsRez:
                tempList = new List<Character>();

                if (character.type == CombatantType.Hero)
                {
                    foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
                    {
                        if (hero.status == CombatStatus.dead) { tempList.Add(hero); }
                    }

                    referenceType = CombatantType.Hero;
                }
                else
                {
                    foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
                    {
                        if (enemy.status == CombatStatus.dead) { tempList.Add(enemy); }
                    }
                }

                tempList.Shuffle();
                // Only rez targeting keeps dead entries.
                targetList = BuildTargetListFromAvailableTargets(tempList, targets, true);

                break;
            case TargetType.allyStatusCleanse:

                tempList = new List<Character>();

                if (character.type == CombatantType.Hero)
                {
                    foreach (Character target in GM.adventureMgr.activeEvent.battle.battleHeroes)
                    {
                        bool hasNegStatus = false;

                        foreach (StatusEffect status in target.statusEffects)
                        {
                            // Ally cleanse needs a negative status with more than 5 s left;
                            // adversary cleanse needs a positive one with more than 4 s left.
                            if (status.positive == false && status.durationLeft > 5) { hasNegStatus = true; }
                        }

                        if (hasNegStatus) { tempList.Add(target); }
                    }

                    referenceType = CombatantType.Hero;
                }
                else
                {
                    foreach (Character target in GM.adventureMgr.activeEvent.battle.battleEnemies)
                    {
                        bool hasNegStatus = false;

                        foreach (StatusEffect status in target.statusEffects)
                        {
                            if (status.positive == false && status.durationLeft > 5) { hasNegStatus = true; }
                        }

                        if (hasNegStatus) { tempList.Add(target); }
                    }
                }

                tempList.Shuffle();
                targetList = BuildTargetListFromAvailableTargets(tempList, targets, false);

                break;
            case TargetType.adversaryStatusCleanse:

                tempList = new List<Character>();

                if (character.type == CombatantType.Hero)
                {
                    foreach (Character target in GM.adventureMgr.activeEvent.battle.battleEnemies)
                    {
                        bool hasPosStatus = false;

                        foreach (StatusEffect status in target.statusEffects)
                        {
                            if (status.positive == true && status.durationLeft > 4) { hasPosStatus = true; }
                        }

                        if (hasPosStatus) { tempList.Add(target); }
                    }
                }
                else
                {
                    foreach (Character target in GM.adventureMgr.activeEvent.battle.battleHeroes)
                    {
                        bool hasPosStatus = false;

                        foreach (StatusEffect status in target.statusEffects)
                        {
                            if (status.positive == true && status.durationLeft > 4) { hasPosStatus = true; }
                        }

                        if (hasPosStatus) { tempList.Add(target); }
                    }

                    referenceType = CombatantType.Hero;
                }

                tempList.Shuffle();
                targetList = BuildTargetListFromAvailableTargets(tempList, targets, false);

                break;




        }

        // Something that would always return a value to ensure the code keeps running no matter what
        if (targetList.Count == 0)
        {
            // Guarantees one entry, though that entry is null when the chosen side has no living
            // member.
            if (referenceType == CombatantType.Hero) { targetList.Add(GM.combat.GetHeroTarget()); }
            else { targetList.Add(GM.combat.GetRandomEnemyToAttack()); }
        }

        return targetList;
    }

    // This is a base build target function used for creating a target list.  It takes everyone on both sides of the combat screen as possible, and then sends them to be stripped out based on living status or whatever
    public List<Character> BuildTargetListFromAvailableTargets(List<Character> availableTargets, int targets, bool allowDeadTargets)
    {
        // Drops dead and fled entries unless rez targeting asked to keep them.
        if (allowDeadTargets == false)
        {
            List<Character> tempList = new List<Character>();

            foreach (Character target in availableTargets)
            {
                if (target.status != CombatStatus.dead && target.status != CombatStatus.fled)
                {
                    tempList.Add(target);
                }
            }

            availableTargets = tempList;
        }

        List<Character> targetList = new List<Character>();
        int targetsNeeded = targets;

        // The count is clamped to the candidates left: asking for 3 of 2 gives 2.
        if (targetsNeeded > availableTargets.Count) { targetsNeeded = availableTargets.Count; }
        // -1 means a random count. Integer Random.Range excludes its upper end, so 5 candidates
        // give 2, 3 or 4 targets. With -1 and at most one candidate the count stays -1, the loop
        // does not run, and the list comes back empty for BuildTargetList's fallback to fill.
        if (targets == -1 && availableTargets.Count > 1) { targetsNeeded = UnityEngine.Random.Range(2, availableTargets.Count); }

        // Add the targets to the final list
        for (int i = 0; i < targetsNeeded; i++)
        {
            // Takes entries from the front, which is why callers shuffle first.
            if (availableTargets.Count > i) { targetList.Add(availableTargets[i]); }
        }

        return targetList;
    }

    // JANK CALC - Trying to make a more controllable damage function by using a slighty different formula.
    public double CalculateCollectiveDamage(double atkValue, float daamgeValue, Character defender, DamageType damageType, Stats defendStat = Stats.none, Element element = Element.none)
    {
        // We add some randomness so that it's not completely static
        double randomFactor = CustomFunctions.GetRandomNumber(0.925, 1.075);

        // Convert the damage type say statstype to defendStat
        switch (damageType)
        {
            // Without an explicit defend stat, physical damage uses toughness, magical uses spirit
            // and psionic uses mulletude.
            case DamageType.physical:
                if (defendStat == Stats.none) { defendStat = Stats.toughness; }
                break;
            case DamageType.magical:
                if (defendStat == Stats.none) { defendStat = Stats.spirit; }
                break;
            case DamageType.psionic:
                if (defendStat == Stats.none) { defendStat = Stats.mulletude; }
                break;
        }

        // Get the relevant comparative stats
        double defValue = defender.GetEffectiveStat(defendStat, GM);

        // So setting up normal damage formula, all things equal a stat is worth 50% damage taken, so 10 vs 10 should be be about average damage, so we make atkstat divided by defencestat based to 0.5
        double statCmp = Math.Pow(atkValue / defValue, 0.45);

        // Now, get the defender's relevant elemental resistance if necessary - by default Element.none relevant damage formula 1, which is super common, but otherwise we go to look up the enemies element
        double eleMulti = defender.GetElementalAffinity(element).GetEffectiveValue();

        // So damageRaw is the raw value of the daamge to do, plus and minus 10%, the blockage roll
        float damageRaw = (float)CustomFunctions.GetRandomNumber(daamgeValue * 0.9, daamgeValue * 1.1) - defender.BlockRoll(damageType);

        // Now we build the damage formula.  First, we set a randomness naturally, and then we calculate the crit strength, and minus block off that, then element modifier and of course all the data set up earlier in the method

        double cr = randomFactor * statCmp * damageRaw / eleMulti;
        // Result = spread 0.925–1.075 × (attack ÷ defence)^0.45 × (damage ±10% − block) ÷
        // elemental affinity. Attack 40 against defence 10 gives 4^0.45 ≈ 1.87; with damage 100,
        // block 20, affinity 1 and spread 1, that is about 150. Interventions call this with
        // combined party stats.
        return cr;
    }

    // The post-crit calculations use a sturdier method holding what the damage should be at that point in the battle for physical, magical and psionic damage as a 100% modifier.  You have to stay in your lane here, because resistance can be broken.  Modifiers are useful for things like status ailments, skills and buffs
    public double CalculateDamageRoll(Character attacker, Character defender, DamageType damageType)
    {
        // Block, possibly pierced, is subtracted from the attacker's raw damage roll.
        float defenderBlock = 0;
        // Hero defenders on a map with the noBlock modifier get no block at all.
        if (defender.type == CombatantType.Hero && GM.adventureMgr.curMap.GetData().CheckForModifier(MapModifier.noBlock) > -1) { defenderBlock = 0; }
        else
        {
            // Block is rolled only when the roll beats the pierce chance, so a 0.25 pierce chance
            // skips block a quarter of the time. The pierce percent then scales whatever block
            // remains.
            if (CustomFunctions.GetRandomNumber(0, 1) > attacker.GetPierceChance(GM))
            {
                defenderBlock = defender.BlockRoll(damageType);
            }
            defenderBlock *= attacker.GetPiercePercent(GM);
        }

        // Get nonBlock damage
        float attackerDamage = attacker.DamageRoll();

        // Block can remove at most 90% of the hit, so every hit keeps at least 10%: damage 100
        // against block 150 leaves 10.
        if (defenderBlock > attackerDamage * 0.9f) { defenderBlock = attackerDamage * 0.9f; }

        return attackerDamage - defenderBlock;
    }

    /// <summary>
    /// Builds a unitless multiplier by chaining factors: statuses, defending, a square-root stat
    /// ratio for the damage type, global and source mods, elemental affinity, the crit band and
    /// crit mods, hero passives, stances, row, talents, books and prestige upgrades. Callers
    /// multiply their damage roll by it. An even matchup with no mods and a standard hit comes out
    /// near 1.
    /// </summary>
    public double CalculateDamageModifier(Character attacker, Character defender, DamageType damageType, DamageSource source, Element element, int crit, SkillType skillType = SkillType.technique)
    {
        // Setup the damage calc - effects are based on whether the character is a hero or enemy
        // We're trying to establish the final calcDamage size, and then multipliers are applied based on conditions, buffs, etc.
        double calcDamage = 1;

        // Check statuses on the attacker and defender that change damage
        if (attacker.CheckSpecificStatus(StatusEffects.stoned) > 0) { calcDamage *= 1.5; }
        // Attacker bleed, daze and freeze stack multiplicatively; all three together give 0.8 ×
        // 0.9 × 0.7 ≈ 0.50.
        if (attacker.CheckSpecificStatus(StatusEffects.bleed) > 0) { calcDamage *= 0.8; }
        if (attacker.CheckSpecificStatus(StatusEffects.dazed) > 0) { calcDamage *= 0.9; }
        if (attacker.CheckSpecificStatus(StatusEffects.frozen) > 0) { calcDamage *= 0.7; }
        // Stoned works on both sides: ×1.5 for a stoned attacker, ×0.5 for a stoned defender.
        if (defender.CheckSpecificStatus(StatusEffects.stoned) > 0) { calcDamage *= 0.5; }

        // Check if the defender is defending
        if (defender.status == CombatStatus.defending) { calcDamage /= 1.4; }

        // Change damageType based on the attackers base damageType if needed
        if (damageType == DamageType.none) { damageType = attacker.damageType; }

        // After the swap above, DamageType.none has become the attacker's own damage type.
        switch (damageType)
        {
            // Physical damage - so in that regard we check if a target is burned or bleeding, and then, we set a base based off strength vs toughness.  From there, additional buffs for just any increase physical damage with regards to skills, techniques, critical hits or stance, etc, and then finally we apply defenses.  Elemental resistence is doen seperately.
            case DamageType.physical:
                if (defender.CheckSpecificStatus(StatusEffects.bleed) > 0) { calcDamage *= 1.1; }

                // Square root of strength over toughness: 36 against 16 gives 1.5, and equal stats
                // give 1.
                calcDamage *= Math.Pow(attacker.GetEffectiveStat(Stats.strength, GM) / defender.GetEffectiveStat(Stats.toughness, GM), 0.5);
                calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damagePhysical, GM);
                calcDamage /= defender.GetCombatModRollup(GlobalModTypes.damagePhysical, GM);


                break;

            // Magical damage - so in that regard we check if a target is burned or bleeding, and then, we set a base based off intelligence/fortitude vs stat wisdom. From there, additional buffs for just any increase physical damage with regards to skills, techniques, critical hits or stance, etc, and then finally we apply defenses.  Elemental resistence is doen seperately.
            case DamageType.magical:
                if (defender.CheckSpecificStatus(StatusEffects.burn) > 0) { calcDamage *= 1.1; }

                // For a hero skill, the second stat depends on the skill type: spells use
                // intelligence × the class 8 passive bonus, techniques use aptitude, and other
                // types average aptitude and intelligence scaled by that bonus. Every other
                // attacker uses intelligence twice.
                double attackerDamage = attacker.GetEffectiveStat(Stats.intelligence, GM);
                double attackerDamageStatEquiv = attackerDamage;

                // Special techniques and spells use hybrid stats, therefore some classes should utilise this
                if (attacker.type == CombatantType.Hero && source == DamageSource.skill)
                {

                    double hybridAdjust = GM.adventureMgr.adventureParty.GetPassiveBonus(ClassDB.GetClass(8));

                    switch (skillType)
                    {
                        case SkillType.spell:
                            attackerDamageStatEquiv = attackerDamage * hybridAdjust;
                            break;
                        case SkillType.technique:
                            attackerDamageStatEquiv = attacker.GetEffectiveStat(Stats.aptitude, GM);
                            break;
                        default:
                            attackerDamageStatEquiv = (attacker.GetEffectiveStat(Stats.aptitude, GM) + attacker.GetEffectiveStat(Stats.intelligence, GM)) * hybridAdjust / 2;
                            break;
                    }
                }


                // Average of the two stats over spirit, square-rooted: intelligence 50 with a
                // spell bonus of 1.2 gives (50 + 60) / 2 = 55, and over spirit 22 that is √2.5 ≈
                // 1.58.
                calcDamage *= Math.Pow((attackerDamage + attackerDamageStatEquiv) / 2 / defender.GetEffectiveStat(Stats.spirit, GM), 0.5);
                calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damageMagical, GM);
                calcDamage /= defender.GetCombatModRollup(GlobalModTypes.damageMagical, GM);


                break;

            // Psionic damage - so there we set a base based off mulletude vs stat mulletude. From there, additional buffs for just any increase physical damage with regards to skills, techniques, critical hits or stance, etc, and then finally we apply defenses.  Elemental resistence is doen seperately.
            case DamageType.psionic:

                // Mulletude against mulletude, square-rooted like the other damage types.
                calcDamage *= Math.Pow(attacker.GetEffectiveStat(Stats.mulletude, GM) / defender.GetEffectiveStat(Stats.mulletude, GM), 0.5);
                calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damagePsionic, GM);
                calcDamage /= defender.GetCombatModRollup(GlobalModTypes.damagePsionic, GM);


                break;
        }

        // Apply global damage multiplier effect here for heroes or enemies - all damage increases hero and enemy side
        calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damageAll, GM);

        // First things first, we need to check the element strengths to get a fractional multiplier for elemental damage or resistance
        if (attacker.type == CombatantType.Hero)
        {
            // Elemental check - 
            calcDamage *= attacker.GetElementalAffinity(element).GetEffectiveValue();
        }

        // Elemental check - 
        calcDamage /= defender.GetElementalAffinity(element).GetEffectiveValue();

        // Now lets apply multipliers based on the damage sorce, we track that separately for multipliers, because critical is just a multi on top.
        switch (source)
        {
            // Source mods: the attacker's damage mod for the source multiplies, and the defender's
            // matching defend mod divides.
            case DamageSource.regular:
                calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damageRegular, GM);
                calcDamage /= defender.GetCombatModRollup(GlobalModTypes.defendRegular, GM);
                break;
            case DamageSource.skill:
                calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damageSkill, GM);
                calcDamage /= defender.GetCombatModRollup(GlobalModTypes.defendSkill, GM);
                break;
            case DamageSource.splash:
                calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damageSplash, GM);
                calcDamage /= defender.GetCombatModRollup(GlobalModTypes.defendSplash, GM);
                break;
        }

        // Critical hit effect
        switch (crit)
        {
            // Graze keeps 50–75%, crit 140–160% and total 180–200% of the damage; a standard hit
            // (2) is left unchanged.
            case 1: // Graze
                calcDamage *= CustomFunctions.GetRandomNumber(0.5, 0.75);
                break;

            case 3: // Crit
                calcDamage *= CustomFunctions.GetRandomNumber(1.4, 1.6);
                break;

            case 4: // Total
                calcDamage *= CustomFunctions.GetRandomNumber(1.8, 2.0);
                break;

        }

        // Only if we have a crit or total, do we care about additional crit mods. 
        if (crit >= 3)
        {
            // Crit mods apply only to strengths 3 and 4.
            calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damageCrit, GM);
            calcDamage /= defender.GetCombatModRollup(GlobalModTypes.defendCrit, GM);

            // Special cards for critical hit damage, primarily hero based
            if (attacker.type == CombatantType.Hero)
            {
                Hero tempHero = attacker.ConvertToHero();
                if (tempHero.passiveAbility.passiveType == HeroPassiveType.moreCritDamage)
                {
                    calcDamage *= tempHero.passiveAbility.value;
                }

                // Book 534, talent 1031 and the crit prestige upgrade all multiply crit damage for
                // hero attackers; a hero defender divides by its own crit-defence upgrade.
                calcDamage *= GM.player.library.GetBookBonus(534, GM, tempHero);

                // Talent for Oversight Hmm
                calcDamage *= tempHero.GetTalent(1031).calculatedValue;

                // Talent for Criminal Activity
                calcDamage *= attacker.ConvertToHero().GetPrestigeUpgrade(PrestigeUpgradeType.damageCrit).GetValue(0);
            }

            // Prestige upgrade for its weaker defending
            if (defender.type == CombatantType.Hero)
            {
                calcDamage /= defender.ConvertToHero().GetPrestigeUpgrade(PrestigeUpgradeType.defendCrit).GetValue(0);
            }
        }


        // Special cards for damage affinity - this applies to enemies only
        if (defender.type == CombatantType.Enemy)
        {
            if (attacker.type == CombatantType.Hero)
            {
                Hero tempHero = attacker.ConvertToHero();

                switch (attacker.ConvertToHero().passiveAbility.passiveType)
                {
                    case HeroPassiveType.attackAir:
                        // Against enemies, an element passive adds its value on top of 1 when the
                        // element matches: value 0.15 gives ×1.15.
                        if (element == Element.air) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackAwesome:
                        if (element == Element.awesome) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackEarth:
                        if (element == Element.earth) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackFire:
                        if (element == Element.fire) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackHoly:
                        if (element == Element.holy) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackLightning:
                        if (element == Element.lightning) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackPizza:
                        if (element == Element.pizza) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackStupid:
                        if (element == Element.stupid) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackVoid:
                        if (element == Element.@void) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                    case HeroPassiveType.attackWater:
                        if (element == Element.water) { calcDamage *= 1 + tempHero.passiveAbility.value; } break;

                }
            }
        }

        // We need to do the elemental regrar things here - there's global resistance and such, so we just use that for number, but the above damage type things happened on a divide basis
        calcDamage *= attacker.GetCombatModRollup(CustomFunctions.ConvertElementToGlobalModDamage(element), GM);
        // Element-specific global mods: the attacker's damage mod for the element multiplies, and
        // the defender's matching reduction divides.
        calcDamage /= defender.GetCombatModRollup(CustomFunctions.ConvertElementToGlobalModDamageRedux(element), GM);

        // Attacker stance check.  This mainly applies a damage multiplier based on what stance their in.
        switch (attacker.type)
        {
            case CombatantType.Hero:
                var attackerHero = attacker.ConvertToHero();

                switch (attackerHero.currentBattleStance)
                {
                    // reckless
                    case 6:
                        // Stance numbers are currentBattleStance values: 6 halves outgoing damage
                        // and 7 adds 20%.
                        calcDamage *= 0.5;
                        break;

                    // offensive
                    case 7:
                        calcDamage *= 1.2;
                        break;

                }

                // Talent multiplier when the defender is already afflicted with a status eek
                if (defender.statusEffects.Count > 0)
                {
                    // Applies when the defender has any status effect at all, positive or
                    // negative.
                    calcDamage *= attackerHero.GetTalent(5043).calculatedValue;
                }

                Equipment equipment = attackerHero.GetEquipped(GM, EquipSlot.weapon);

                // Melee weapons and unarmed heroes deal less damage from the rear row
                if (equipment != null)
                {
                    // Back-row heroes (formationRow 1) lose 15% with a melee weapon or no weapon;
                    // other weapon types keep full damage from the back row.
                    if (equipment.GetData().weaponType == WeaponType.Melee && attackerHero.formationRow == 1)
                    {
                        calcDamage *= 0.85;
                    }
                }
                else
                {
                    if (attackerHero.formationRow == 1)
                    {
                        calcDamage *= 0.85;
                    }
                }

                // Go through damage type and apply multipliers
                switch (damageType)
                {
                    case DamageType.physical:
                        var tempTalent = attackerHero.GetTalent(1020);
                        calcDamage *= tempTalent.calculatedValue * attackerHero.GetPrestigeUpgrade(PrestigeUpgradeType.damagePhysical).GetValue(0) * GM.player.library.GetBookBonus(504, GM, attackerHero);
                        break;
                    case DamageType.magical:
                        calcDamage *= attackerHero.GetPrestigeUpgrade(PrestigeUpgradeType.damageMagical).GetValue(0) * GM.player.library.GetBookBonus(505, GM, attackerHero);
                        break;
                    case DamageType.psionic:
                        calcDamage *= attackerHero.GetPrestigeUpgrade(PrestigeUpgradeType.damagePsionic).GetValue(0);
                        break;
                }

                switch (source)
                {
                    case DamageSource.regular:
                        calcDamage *= GM.player.library.GetBookBonus(502, GM, attackerHero) * attackerHero.GetTalent(1062).calculatedValue;
                        // Class id 5 applies its passive bonus to regular attacks only.
                        if (attackerHero.currentClassID == 5) { calcDamage *= attackerHero.currentClassData.GetPassiveBonus(1, attackerHero.currentClass, attackerHero); }

                        switch (attackerHero.currentBattleStance)
                        {
                            // monkeydice
                            case 0:
                                // Regular attacks by stance: 0 gives ×1.1, 2 gives ×0.9 and 4
                                // gives ×0.7. Stance 2 instead gives ×1.1 to skill damage below.
                                calcDamage *= 1.1;
                                break;

                            // defensive
                            case 2:
                                calcDamage *= 0.9;
                                break;

                            // quitter
                            case 4:
                                calcDamage *= 0.7;
                                break;
                        }

                        if (attackerHero.passiveAbility.passiveType == HeroPassiveType.moreRegDamage)
                        {
                            calcDamage *= (1 + attackerHero.passiveAbility.value);
                        }

                        calcDamage *= attackerHero.GetPrestigeUpgrade(PrestigeUpgradeType.damageRegular).GetValue(0);

                        break;
                    case DamageSource.skill:

                        if (attackerHero.currentBattleStance == 2) { calcDamage *= 1.1; }

                        if (attackerHero.passiveAbility.passiveType == HeroPassiveType.moreSkillDamage)
                        {
                            calcDamage *= (1 + attackerHero.passiveAbility.value);
                        }

                        calcDamage *= attackerHero.GetPrestigeUpgrade(PrestigeUpgradeType.damageSkill).GetValue(0) * GM.player.library.GetBookBonus(503, GM, attackerHero);
                        break;
                }

                if (defender.enemyType == EnemyType.boss || defender.enemyType == EnemyType.miniboss)
                {
                    // Hero damage against bosses and minibosses: the global boss mod, talent 1061
                    // for regular attacks only, and the boss prestige upgrade.
                    calcDamage *= attacker.GetCombatModRollup(GlobalModTypes.damageBoss, GM);

                    if (source == DamageSource.regular) { calcDamage *= attackerHero.GetTalent(1061).calculatedValue; }

                    calcDamage *= attackerHero.GetPrestigeUpgrade(PrestigeUpgradeType.damageBoss).GetValue(0);
                }

                // Check for hero level multi talents
                double levelTalentDamageIncrease = 1;
                // Activity levels add up rather than multiply. Each term is (talent value − 1) ×
                // activity level, so a value of 1.01 with gather level 30 adds 0.30, giving ×1.30
                // on its own.
                levelTalentDamageIncrease += (attackerHero.GetTalent(1041).calculatedValue - 1) * (attackerHero.GetActivityProgress(Activities.gather).level);
                levelTalentDamageIncrease += (attackerHero.GetTalent(3033).calculatedValue - 1) * (attackerHero.GetActivityProgress(Activities.build).level);
                levelTalentDamageIncrease += (attackerHero.GetTalent(5033).calculatedValue - 1) * (attackerHero.GetActivityProgress(Activities.expedition).level);
                levelTalentDamageIncrease += (attackerHero.GetTalent(7044).calculatedValue - 1) * (attackerHero.GetActivityProgress(Activities.research).level);

                calcDamage *= levelTalentDamageIncrease;

                break;

            case CombatantType.Enemy:
                // This adds 1% damage per every 6 seconds of battle duration
                calcDamage *= 1 + (GM.adventureMgr.activeEvent.battle.duration / 600);

                // At 120 s of battle, the duration factor above is 1.2. Boss and miniboss
                // attackers then lose damage to a hero defender's boss defence mod, boss prestige
                // upgrade and talent 3062.
                if (attacker.enemyType == EnemyType.boss || attacker.enemyType == EnemyType.miniboss)
                {
                    if (defender.type == CombatantType.Hero)
                    {
                        Hero heroDefender = defender.ConvertToHero();

                        // Calculate defense bonus for boss type enemies
                        calcDamage /= defender.GetCombatModRollup(GlobalModTypes.defendBoss, GM);
                        calcDamage /= heroDefender.GetPrestigeUpgrade(PrestigeUpgradeType.defendBoss).GetValue(0);
                        calcDamage /= heroDefender.GetTalent(3062).calculatedValue;
                    }
                }
                break;
        }

        // Defender stance check.
        switch (defender.type)
        {
            case CombatantType.Hero:
                var defenderHero = defender.ConvertToHero();

                switch (defenderHero.currentBattleStance)
                {
                    // defensive
                    case 5:
                        // Hero defender stances: 5 halves incoming damage and 7 divides it by 1.2.
                        // A back-row defender divides by a further 1.2 below.
                        calcDamage /= 2;
                        break;

                    // offensive
                    case 7:
                        calcDamage /= 1.2;
                        break;
                }

                if (defenderHero.formationRow == 1)
                {
                    calcDamage /= 1.2;
                }

                switch (source)
                {
                    case DamageSource.regular:
                        // Regular incoming damage is reduced by the reduxRegDamage passive, the
                        // regular prestige upgrade, book 511 and talent 3052; skill damage is
                        // reduced only by its own passive and prestige upgrade.
                        if (defenderHero.passiveAbility.passiveType == HeroPassiveType.reduxRegDamage)
                        {
                            calcDamage /= (1 + defenderHero.passiveAbility.value);
                        }

                        calcDamage /= defenderHero.GetPrestigeUpgrade(PrestigeUpgradeType.damageRegular).GetValue(0);
                        calcDamage /= GM.player.library.GetBookBonus(511, GM, defenderHero);
                        calcDamage /= defenderHero.GetTalent(3052).calculatedValue;

                        break;
                    case DamageSource.skill:

                        if (defenderHero.passiveAbility.passiveType == HeroPassiveType.reduxSkillDamage)
                        {
                            calcDamage /= (1 + defenderHero.passiveAbility.value);
                        }

                        calcDamage /= defenderHero.GetPrestigeUpgrade(PrestigeUpgradeType.damageSkill).GetValue(0);
                        break;
                }

                switch (damageType)
                {
                    case DamageType.physical:
                        // Damage-type prestige upgrades divide incoming damage of that type.
                        calcDamage /= defenderHero.GetPrestigeUpgrade(PrestigeUpgradeType.damagePhysical).GetValue(0);
                        break;
                    case DamageType.magical:
                        calcDamage /= defenderHero.GetPrestigeUpgrade(PrestigeUpgradeType.damageMagical).GetValue(0);
                        break;
                    case DamageType.psionic:
                        calcDamage /= defenderHero.GetPrestigeUpgrade(PrestigeUpgradeType.damagePsionic).GetValue(0);
                        break;
                }

                break;

            case CombatantType.Enemy:

                if (attacker.type == CombatantType.Hero)
                {
                    Hero tempHero = attacker.ConvertToHero();

                    // Condition for the mecha class against enemies which are mech
                    if (tempHero.currentClass.id == 12 && defender.ConvertToEnemy().enemyData.family == EnemyFamily.Mech)
                    {
                        // Class id 12 multiplies damage against enemies of the Mech family by its
                        // passive bonus.
                        calcDamage *= tempHero.currentClassData.GetPassiveBonus(0, tempHero.currentClass, tempHero);
                    }
                }

                break;
        }

        return calcDamage;
    }

    /// <summary>
    /// While upgrade 1 of building 65 is below level 1, the cap is 1 once combat helpers are
    /// unlocked and 0 before that. From level 1 on, the cap is the upgrade's effect amount, which
    /// Convert.ToInt32 rounds to the nearest whole number (2.6 gives 3). The helper row is rebuilt
    /// afterwards.
    /// </summary>
    public void CalculateMaxHelper()
    {
        BuildingUpgrade minibossUpgrade = GM.player.fortress.GetBuilding(65).GetBuildingUpgrade(1);

        if (minibossUpgrade.level < 1)
        {
            if (GM.player.IsUnlocked(Unlocks.combatHelpers))
            {
                maxCombatHelpers = 1;
            }
            else { maxCombatHelpers = 0; }
        }
        else { maxCombatHelpers = Convert.ToInt32(minibossUpgrade.effectAmount); }

        GM.exploreUI.PopulateCombatHelpers();
    }

    /// <summary>
    /// Ends a flee attempt without rolling and hides the running-away panel.
    /// </summary>
    public void CancelFlee()
    {
        attemptingToFlee = false;
        runningAway.SetActive(false);
    }

    /// <summary>
    /// Drops the queued intervention before it fires. No IP is spent, because SpendIP only runs in
    /// Intervene.
    /// </summary>
    public void CancelIntervention()
    {
        queuedIntervention = null;
        interventionCountdown = 0;
        CustomFunctions.HideObject(queuedInterventionPanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        GM.adventureMgr.interveneButton.interactable = true;
    }

    /// <summary>
    /// A loss needs every hero in battleHeroes to be dead. A fled hero counts as still standing,
    /// and an empty list counts as a loss. Returns false when there is no active event.
    /// </summary>
    public bool CheckForDefeat()
    {
        if (GM.adventureMgr.activeEvent == null) { return false; }

        bool defeat = true;

        // Check for defeat - if no heroes are alive, then that's a loss dawg
        foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
        {
            if (hero.status != CombatStatus.dead)
            {
                defeat = false;
            }
        }

        // Fire the end of battle function if we lost
        if (defeat == true)
        {
            // EndCombat(false) runs the wipeout, infinity-summary or trial-failure path.
            EndCombat(false);
        }

        return defeat;
    }

    /// <summary>
    /// Gives 0 to 4 from up to three rolls, each multiplied by a hit-odds factor built from
    /// attacker and defender stats. skill = true skips the two dodge rolls, so skills never miss or
    /// graze here. On the final roll, with crit chance 0.3 and a factor of 1, 2% of rolls are
    /// totals and 28% crits.
    /// </summary>
    public int CheckForHitStrengthorMiss(Character attacker, Character defender, DamageType damageType, bool skill = false)
    {
        // So there's 5 types of strengths - 0 = miss, 1 = graze, 2 = standard, 3 = critical, 4 = total

        // Establish defender protectiveness

        float defenderDodgechance = defender.CalcCombatChance(GlobalModTypes.chanceDodge, GM, true, damageType);
        float attackerCritChance = attacker.CalcCombatChance(GlobalModTypes.chanceCrit, GM, true, damageType);



        if (defender.status == CombatStatus.defending)
        {
            // Defending halves the attacker's crit chance and raises dodge by 10%; waiting divides
            // crit by 1.5 and raises dodge by 25%.
            attackerCritChance /= 2;
            defenderDodgechance *= 1.1f;
        }
        else if (defender.status == CombatStatus.waiting)
        {
            attackerCritChance /= 1.5f;
            defenderDodgechance *= 1.25f;
        }

        // Bonus critical effects from heroes and consumables
        attackerCritChance /= (float)defender.GetCombatModRollup(GlobalModTypes.chanceCritRedux, GM, false);

        // Check for unique rule of hit odds, which are dependent on luck stat comparisons
        double attackerHitChance = 1;
        double defenderHitChance = 1;

        switch (damageType)
        {
            case DamageType.physical:
                // Hit odds by damage type: physical compares aptitude + luck with perception +
                // luck, magical compares spirit + luck with spirit + luck, and psionic compares
                // intelligence + luck with mulletude + luck.
                attackerHitChance = attacker.GetEffectiveStat(Stats.aptitude, GM) + attacker.GetEffectiveStat(Stats.luck, GM);
                defenderHitChance = defender.GetEffectiveStat(Stats.perception, GM) + defender.GetEffectiveStat(Stats.luck, GM);
                break;
            case DamageType.magical:
                attackerHitChance = attacker.GetEffectiveStat(Stats.spirit, GM) + attacker.GetEffectiveStat(Stats.luck, GM);
                defenderHitChance = defender.GetEffectiveStat(Stats.spirit, GM) + defender.GetEffectiveStat(Stats.luck, GM);
                break;
            case DamageType.psionic:
                attackerHitChance = attacker.GetEffectiveStat(Stats.intelligence, GM) + attacker.GetEffectiveStat(Stats.luck, GM);
                defenderHitChance = defender.GetEffectiveStat(Stats.mulletude, GM) + defender.GetEffectiveStat(Stats.luck, GM);
                break;
        }

        // Factor = (attacker sum ÷ defender sum)^0.3, so 80 against 10 gives 8^0.3 ≈ 1.87. Every
        // roll is multiplied by it: a larger factor pushes rolls above the dodge threshold more
        // often and also above the crit threshold, and a factor below 1 does the reverse.
        double hitOddsBonus = Math.Pow(attackerHitChance / defenderHitChance, 0.3);


        // Some buffs or situations and status effects can change the chance in certain ways
        if (attacker.CheckSpecificStatus(StatusEffects.blind) > 0 && damageType == DamageType.physical) { hitOddsBonus *= 0.5; }
        // Sleep multiplies the factor by 2.5 and cuts dodge to a twentieth; blind halves the
        // factor for physical attackers.
        if (defender.CheckSpecificStatus(StatusEffects.sleep) > 0)
        {
            hitOddsBonus *= 2.5;
            defenderDodgechance /= 20;
        }
        if (defender.CheckSpecificStatus(StatusEffects.unbalanced) > 0)
        {
            attackerCritChance *= 2;
            defenderDodgechance /= 2;
        }
        // A dazed attacker faces 25% more dodge.
        if (attacker.CheckSpecificStatus(StatusEffects.dazed) > 0) { defenderDodgechance *= 1.25f; }


        // Canculate the hit & critical hit value based on a final roll
        double returnRoll = (CustomFunctions.GetRandomNumber(0, 1) * hitOddsBonus);

        // This condition is skipped if we have no hit roll, which is the case for skills
        if (skill == false)
        {
            // First we check a basic dodge chance, if that returns 1/true, the "enemy" has avoided damage
            if (returnRoll <= defenderDodgechance) { return 0; }

            // Then we check a "block" and quick check for a critical hit being a barely miss, and only actually lose damage if we get a second succesful roll
            returnRoll = (CustomFunctions.GetRandomNumber(0, 1) * hitOddsBonus);
            // A graze needs the first roll to clear dodge and the second to fail. With dodge 0.1
            // and a factor of 1, 10% of swings miss, 9% graze and 81% go on to the final roll.
            if (returnRoll <= defenderDodgechance) { return 1; }

        }

        // This is the final successful hit check (or skill chance)
        returnRoll = (CustomFunctions.GetRandomNumber(0, 1) * hitOddsBonus);

        // Make a check for a total score in 1/15 situations, that is a success
        if (returnRoll <= attackerCritChance / 15) { return 4; }

        // If there's no total score, check for a normal critical roll
        if (returnRoll <= attackerCritChance) { return 3; }

        // If there's no total score or critical, it's a standard hit
        return 2;
    }

    /// <summary>
    /// Heroes look for lured enemies and enemies for lured heroes. Status is not filtered, so a
    /// dead lured target can come back, and AttackCharacter then ignores it. Other attacker types,
    /// or no lure anywhere, give null.
    /// </summary>
    public Character CheckForLuredTarget(Character attacker)
    {
        List<Character> availableTargets = new List<Character>();

        if (attacker.type == CombatantType.Hero)
        {
            foreach (Character character in GM.adventureMgr.activeEvent.battle.battleEnemies)
            {
                if (character.CheckSpecificStatus(StatusEffects.lure) > 0) { availableTargets.Add(character); }
            }
        }
        else if (attacker.type == CombatantType.Enemy)
        {
            foreach (Character character in GM.adventureMgr.activeEvent.battle.battleHeroes)
            {
                if (character.CheckSpecificStatus(StatusEffects.lure) > 0) { availableTargets.Add(character); }
            }
        }

        if (availableTargets.Count == 0) { return null; }

        return CustomFunctions.GetRandomItemInList(availableTargets);
    }

    /// <summary>
    /// Spreads part of a hit to the defender's neighbours. It needs two or more living members on
    /// the defender's side and a successful splash roll. The amount is primary damage × (0.2 + the
    /// attacker's splash prestige value) × the splash bonus, then reduced per neighbour. Neighbours
    /// come from fixed slot tables.
    /// </summary>
    public void CheckForSplashDamage(Character attacker, Character defender, double primaryDamage)
    {
        // Don't bother if there's only 1 guy left
        if(defender.type == CombatantType.Enemy) {
            if (NumberOfLivingEnemies() < 2)
            {
                return;
            }

        }
        else if(defender.type == CombatantType.Hero)
        {
            if (NumberOfLivingHeroes() < 2)
            {
                return;
            }
        }

        // Splash chance is the attacker's splash chance scaled by the luck modifier between the
        // two luck stats.
        double splashChance = attacker.CalcCombatChance(GlobalModTypes.chanceSplash, GM, true, attacker.damageType) * CustomFunctions.GetLuckModifier(attacker.GetEffectiveStat(Stats.luck, GM), defender.GetEffectiveStat(Stats.luck, GM));



        // Check for splash success
        if (CustomFunctions.GetRandomNumber(0, 1) > splashChance) { return; }

        double splashBonus = attacker.GetCombatModRollup(GlobalModTypes.damageSplash, GM);

        // Setup the damage multiplier for splashing
        double splashMulti = 0.2;

        if (attacker.type == CombatantType.Hero)
        {
            Hero tempHero = attacker.ConvertToHero();

            splashBonus *= GM.player.library.GetBookBonus(510, GM, tempHero);

            // The prestige value is added to the 0.2 base, not multiplied: 0.05 gives 0.25, and
            // with a splash bonus of 1.2 a 100 damage hit splashes 30.
            splashMulti += tempHero.GetPrestigeUpgrade(PrestigeUpgradeType.damageSplash).GetValue(0);
        }


        // Apply the splash damage as a fraction of the base damage
        double splashDamage = primaryDamage * splashMulti * splashBonus;

        // Make a list of who else is a valid target next to the primary target
        List<Character> targets = new List<Character>();

        if (defender.type == CombatantType.Enemy)
        {
            // Normal enemies use the slot table below; any slot that is not 0 to 5 falls to the
            // last branch and uses slots 2 and 4.
            if (defender.ConvertToEnemy().enemyType == EnemyType.normal)
            {
                // Slot 0 - slots 1,2,3,4
                if (defender.battleSlot == 0)
                {
                    Enemy tempEnemy = RetreiveEnemyFromSlot(1, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(2, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(3, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(4, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }

                }
                // Slot 1 - 0,2,3,5
                else if (defender.battleSlot == 1)
                {
                    Enemy tempEnemy = RetreiveEnemyFromSlot(0, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(2, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(3, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(5, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }

                }
                // Slot 2 - 0,1,4,6
                else if (defender.battleSlot == 2)
                {
                    Enemy tempEnemy = RetreiveEnemyFromSlot(0, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(1, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(4, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(6, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                }
                // Slot 3 - 0,1,5
                else if (defender.battleSlot == 3)
                {
                    Enemy tempEnemy = RetreiveEnemyFromSlot(0, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(1, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(5, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                }
                // Slot 4 - 0,2,6
                else if (defender.battleSlot == 4)
                {
                    Enemy tempEnemy = RetreiveEnemyFromSlot(0, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(2, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(6, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                }
                // Slot 5 - 1,3
                else if (defender.battleSlot == 5)
                {
                    Enemy tempEnemy = RetreiveEnemyFromSlot(1, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(3, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                }
                // Slot 6 - 2,4
                else
                {
                    Enemy tempEnemy = RetreiveEnemyFromSlot(2, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                    tempEnemy = RetreiveEnemyFromSlot(4, EnemyType.normal);
                    if (tempEnemy != null) { targets.Add(tempEnemy); }
                }
            }
            else if (defender.ConvertToEnemy().enemyType == EnemyType.boss)
            {
                // Bosses splash to minions in boss slots 1 and 2, and minions splash back to the
                // boss in boss slot 0. Other enemy types get no neighbours.
                Enemy tempEnemy = RetreiveEnemyFromSlot(1, EnemyType.minion);
                if (tempEnemy != null) { targets.Add(tempEnemy); }
                tempEnemy = RetreiveEnemyFromSlot(2, EnemyType.minion);
                if (tempEnemy != null) { targets.Add(tempEnemy); }

            }
            else if (defender.ConvertToEnemy().enemyType == EnemyType.minion)
            {
                Enemy tempEnemy = RetreiveEnemyFromSlot(0, EnemyType.boss);
                if (tempEnemy != null) { targets.Add(tempEnemy); }

            }
        }
        else if (defender.type == CombatantType.Hero)
        {
            // Slot 0 - 1
            if (defender.battleSlot == 0)
            {
                // Heroes sit in a row of five slots, so each splashes only to the slot on either
                // side.
                Hero tempHero = RetreiveHeroFromSlot(1);
                if (tempHero != null) { targets.Add(tempHero); }
            }
            // Slot 4 - 3
            else if (defender.battleSlot == 4)
            {
                Hero tempHero = RetreiveHeroFromSlot(3);
                if (tempHero != null) { targets.Add(tempHero); }
            }
            // Slots 1-3 - 0 and 2, 1 and 3, 2 and 4
            else
            {
                Hero tempHero = RetreiveHeroFromSlot(defender.battleSlot - 1);
                if (tempHero != null) { targets.Add(tempHero); }
                tempHero = RetreiveHeroFromSlot(defender.battleSlot + 1);
                if (tempHero != null) { targets.Add(tempHero); }
            }
        }

        // With no neighbour found, there is no splash and no metric change.
        if (targets.Count < 1) { return; }

        // Apply damage
        double totalDamage = 0;
        int targetCount = 0;

        foreach (Character target in targets)
        {
            double actualSplash = splashDamage;

            // Dead or fled neighbours are skipped, and defending neighbours take a quarter.
            if (target.status != CombatStatus.dead && target.status != CombatStatus.fled)
            {
                targetCount += 1;

                // Status effect check
                if (target.status == CombatStatus.defending) { actualSplash /= 4; }

                // Defense check
                actualSplash /= target.GetCombatModRollup(GlobalModTypes.defendSplash, GM);
                if (target.type == CombatantType.Hero)
                {
                    Hero tempHero = target.ConvertToHero();

                    actualSplash /= tempHero.GetPrestigeUpgrade(PrestigeUpgradeType.defendSplash).GetValue(0);

                    // Hero metrics and relic charges receive the running count of splashed
                    // targets, so the second hero hit in one splash records 2.
                    tempHero.metrics.UpdateMetric(MetricType.splashesReceived, targetCount);
                    tempHero.GainRelicCharge(RelicChargeMode.splashesReceived, targetCount, GM);
                }

                target.TakeDamage(actualSplash, 2, DamageSource.splash, GM, attacker);
                target.GetBattleSlot(GM.exploreUI).SplashDamage(actualSplash);

                if (target.type == CombatantType.Enemy && attacker.type == CombatantType.Hero)
                {
                    int quests = 1;
                    if (attacker.ConvertToHero().passiveAbility.CheckTrigger(HeroPassiveType.quester)) { quests = 2; }

                    GM.player.quester.ApplyQuestProgress(QuestType.splashTimes, quests);
                }

                totalDamage += actualSplash;
                GM.adventureMgr.activeEvent.battle.BattleDamageInflicted(target, actualSplash);
            }
        }

        // Add metrics for splashes dealt and received
        if (attacker.type == CombatantType.Hero)
        {
            Hero attackerHero = attacker.ConvertToHero();

            // Splash totals count only living neighbours, and the attacker's dealt-damage tally
            // receives the summed splash.
            GM.player.metrics.UpdateMetric(MetricType.splashesDealt, targetCount);
            attackerHero.metrics.UpdateMetric(MetricType.splashesDealt, targetCount);

            attackerHero.GainRelicCharge(RelicChargeMode.splashesDealt, targetCount, GM);

            attackerHero.DealtDamage(GM, totalDamage);
        }

        if (defender.type == CombatantType.Hero)
        {
            GM.player.metrics.UpdateMetric(MetricType.splashesReceived, targetCount);
        }
    }

    /// <summary>
    /// Victory when every enemy is dead or fled, which includes an empty enemy list;
    /// EndCombat(true) then opens the reward window. Reads the active event without a null check,
    /// so callers check it first.
    /// </summary>
    public bool CheckForVictory()
    {
        bool victory = true;

        // Check for victory first - if no enemies are alive, then that's a win dawg
        foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            if (enemy.status != CombatStatus.dead && enemy.status != CombatStatus.fled)
            {
                victory = false;
            }
        }

        // Fire the end of battle function if we won
        if (victory == true)
        {
            EndCombat(true);
        }

        return victory;
    }

    /// <summary>
    /// Finds the medical tent helper whose id equals the hero's id. Returns null when none matches,
    /// or as soon as a MedicTent-type helper fails to convert.
    /// </summary>
    public MedicalTent CheckForTent(Hero hero)
    {
        foreach (Character helper in GM.player.combatHelpers)
        {
            if (helper.type == CombatantType.MedicTent)
            {
                MedicalTent tent = helper.ConvertToMedicalTent();

                if (tent == null) { return null; }

                if (tent.id == hero.id)
                {
                    return tent;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// End-of-battle buff upkeep. Every global hero and enemy buff loses one battle, and a buff is
    /// removed only when both battlesRemaining and buffDuration are at or below 0. A buff with 1
    /// battle left and no duration goes after this battle; one with 30 s of duration stays.
    /// Removals run from a separate list because removing during the foreach would throw.
    /// </summary>
    public void ClearCombatBuffs()
    {
        // Clear hero buffs - run down the battles remaining on global modifiers before adjourning combat to both heroes and enemies - those with 0 or less battles remaining are removed
        List<Buff> removeList = new List<Buff>();

        foreach (Buff tempBuff in GM.player.globalHeroBuffs)
        {
            tempBuff.battlesRemaining -= 1;

            if (tempBuff.battlesRemaining <= 0 && tempBuff.buffDuration <= 0) { removeList.Add(tempBuff); }
        }

        foreach (Buff tempBuff in removeList)
        {
            GM.player.globalHeroBuffs.Remove(tempBuff);
        }

        // Clear enemy buffs - run down the battles remaining on global modifiers before adjourning combat to both heroes and enemies - those with 0 or less battles remaining are removed
        removeList = new List<Buff>();

        foreach (Buff tempBuff in GM.player.globalEnemyBuffs)
        {
            tempBuff.battlesRemaining -= 1;

            if (tempBuff.battlesRemaining <= 0 && tempBuff.buffDuration <= 0) { removeList.Add(tempBuff); }
        }

        foreach (Buff tempBuff in removeList)
        {
            GM.player.globalEnemyBuffs.Remove(tempBuff);
        }
    }

    /// <summary>
    /// Applies a clicked roamer's effect by mode, then destroys the roamer, updates metrics,
    /// achievements and quests, and checks for victory because several effects deal damage.
    /// </summary>
    public void ClickCombatRoamer(Fade fade, FadeMode type)
    {
        GM.player.metrics.UpdateMetric(MetricType.roamers, 1);

        switch (type)
        {
            case FadeMode.combatAttack:
                // Swords: a random party hero is the source of a damage effect on adversaries,
                // delivered through a delayed-effect box after 0.8 s, with seven non-clickable
                // visuals.
                Hero heroForAttacks = GM.heroMgr.GetParty(Activities.adventure).RandomPartyHero();

                List<CombatEffect> effects = new List<CombatEffect>();
                CombatEffect effect = new CombatEffect(CombatEffectType.damage, TargetType.adversary, 0.66, 7, 0, true, false);
                effect.effectSource = EffectSource.roamer;
                effects.Add(effect);
                DelayedCombatEffect combatEffect = new DelayedCombatEffect(0.8f, effects, heroForAttacks, Resources.Load<Sprite>("Icons/Roamers/combatAttack"));
                InstantiateDelayedEffect(combatEffect);

                for (int i = 0; i < 7; i++)
                {
                    GenerateCombatRoamer(FadeMode.executeCombatAttack);
                }

                GM.adventureMgr.ExploreMessage("Random swords dropped from the sky and stabbed the enemies!", Resources.Load<Sprite>("Icons/Roamers/combatAttack"));
                break;

            case FadeMode.combatBomb:
                Hero heroForBomb = GM.heroMgr.GetParty(Activities.adventure).RandomPartyHero();

                // Bomb: delay of 9–12 s, 1 to 7 hits (integer Range excludes 8) and power 3–4,
                // with five visuals.
                float tempDelay = (float)CustomFunctions.GetRandomNumber(9, 12);
                int tempHits = UnityEngine.Random.Range(1, 8);
                double tempPower = CustomFunctions.GetRandomNumber(3, 4);

                effects = new List<CombatEffect>();
                effect = new CombatEffect(CombatEffectType.bomb, TargetType.adversary, tempPower, tempHits, tempDelay);
                effect.effectSource = EffectSource.roamer;
                effects.Add(effect);
                combatEffect = new DelayedCombatEffect(tempDelay, effects, heroForBomb, Resources.Load<Sprite>("Icons/Roamers/combatBomb"));
                InstantiateDelayedEffect(combatEffect);

                for (int i = 0; i < 5; i++)
                {
                    GenerateCombatRoamer(FadeMode.executeCombatBomb);
                }

                GM.adventureMgr.ExploreMessage("Bombs were dropped in the midst of the enemies!", Resources.Load<Sprite>("Icons/Roamers/combatBomb"));

                break;

            case FadeMode.combatSkillCooldown:
                foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
                {
                    if (hero.status != CombatStatus.dead && hero.status != CombatStatus.fled)
                    {
                        // Each living hero's skills are cooled down by 5, with the matching slot
                        // animation.
                        hero.GetBattleSlot(GM.exploreUI).CooldownSkill(5);
                        hero.CooldownAllSkills(5); 
                    }
                }
                GM.adventureMgr.ExploreMessage("All your heroes' skills were cooled down a bit!", Resources.Load<Sprite>("Icons/Roamers/combatCooldown"));
                break;

            case FadeMode.combatCanx:
                List<Enemy> potentialTargets = new List<Enemy>();

                foreach (Enemy target in GM.adventureMgr.activeEvent.battle.battleEnemies)
                {
                    // Only enemies with actionDelay above 0 count as mid-action and can be
                    // cancelled.
                    if (target.status != CombatStatus.dead && target.status != CombatStatus.fled && target.actionDelay > 0)
                    {
                        potentialTargets.Add(target);
                    }
                }

                if(potentialTargets.Count > 0)
                {
                    Enemy targetEnemy = CustomFunctions.GetRandomItemInList(potentialTargets);
                    targetEnemy.CancelAction(GM);
                    targetEnemy.GetBattleSlot(GM.exploreUI).Canx();

                    GM.adventureMgr.ExploreMessage(targetEnemy.name + " suddenly forgot what they were doing in the middle of doing it!", Resources.Load<Sprite>("Icons/Battle/canx"));

                }else { GM.adventureMgr.ExploreMessage("No enemies were about to perform an action, CANX unpossible!", Resources.Load<Sprite>("Icons/Battle/canx")); }

                break;

            case FadeMode.combatCrit:
            case FadeMode.combatDodge:

                FadeMode fadeType = FadeMode.executeCombatCrit;
                GlobalModTypes modType = GlobalModTypes.chanceCrit;

                if (type == FadeMode.combatCrit)
                {
                    fadeType = FadeMode.executeCombatCrit;
                    modType = GlobalModTypes.chanceCrit;

                    GM.adventureMgr.ExploreMessage("Your heroes all got a crit chance boost for this battle!", Resources.Load<Sprite>("Icons/Roamers/combatCrit"));
                }
                else
                {
                    fadeType = FadeMode.executeCombatDodge; 
                    modType = GlobalModTypes.chanceDodge;

                    GM.adventureMgr.ExploreMessage("Your heroes all got a dodge chance boost for this battle!", Resources.Load<Sprite>("Icons/Battle/dodge"));
                }

                // Execute a fade for all heroes
                for (int i = 0; i < 5; i++)
                {
                    GenerateCombatRoamer(fadeType);
                }

                // Buff strength between 1.1 and 1.2, weighted towards the middle, added as a
                // player buff of the chosen crit or dodge type.
                double bonusValue = CustomFunctions.RandomWeightedTowardsMedian(1.1, 1.2, 0, 0);

                Buff newBuff = new Buff(modType, bonusValue, 0, 1, EffectSource.combatRoamer);

                GM.player.AddBuff(newBuff, true, GM);
                break;

            case FadeMode.combatDefend:

                // Weighted pick: regular defence 3 in 7, skill defence 2 in 7, physical and
                // magical 1 in 7 each, with a strength of 1.08–1.15.
                var modTypes = new List<GlobalModTypes>
            {
                GlobalModTypes.defendRegular,
                GlobalModTypes.defendRegular,
                GlobalModTypes.defendRegular,
                GlobalModTypes.defendSkill,
                GlobalModTypes.defendSkill,
                GlobalModTypes.defendPhysical,
                GlobalModTypes.defendMagical,
            };

                newBuff = new Buff(CustomFunctions.GetRandomItemInList(modTypes), CustomFunctions.GetRandomNumber(1.08, 1.15), 0, 1, EffectSource.combatRoamer);

                GM.player.AddBuff(newBuff, true, GM);

                GM.adventureMgr.ExploreMessage("Your heroes received a damage shielding aura!", CustomFunctions.GetGlobalModIcon(newBuff.buff));

                foreach (BattleSlot heroSlot in GM.exploreUI.heroBattleSlots)
                {
                    if (heroSlot.character != null && heroSlot.character.status != CombatStatus.dead)
                    {
                        heroSlot.DefendRoamerClicked(newBuff.buff);
                    }
                }
                break;

            case FadeMode.combatDelay:

                foreach (Enemy target in GM.adventureMgr.activeEvent.battle.battleEnemies)
                {
                    if (target.status != CombatStatus.dead && target.status != CombatStatus.fled)
                    {
                        // Each living enemy is delayed by its battle timer ÷ 2.5, so a 10 s timer
                        // gives 4 s.
                        target.GetBattleSlot(GM.exploreUI).Delayed((target.battleTimer / 2.5f));
                        target.DelayAction((target.battleTimer / 2.5f), 0, GM);
                    }
                }

                GM.adventureMgr.ExploreMessage("All enemy actions were delayed a bit!", Resources.Load<Sprite>("Icons/Roamers/combatDelay"));



                break;

            case FadeMode.combatAir:
            case FadeMode.combatEarth:
            case FadeMode.combatFire:
            case FadeMode.combatLightning:
            case FadeMode.combatWater:

                // Elemental roamers hit one random living enemy, using a random hero (front row
                // weighted) as the attacker for the damage roll. Nothing happens when no enemy is
                // alive.
                Hero attackerHero = GetHeroTarget();
                Enemy target2 = GetRandomEnemyToAttack();

                if(target2 != null)
                {
                    Element element = Element.none;
                    if (type == FadeMode.combatAir)
                    {
                        // Air delays instead of damaging: battle timer ÷ 1.5 ÷ air affinity, so a
                        // 6 s timer with affinity 2 delays 2 s.
                        float delay = (float)target2.battleTimer / 1.5f / (float)target2.GetElementalAffinity(Element.air).GetEffectiveValue();

                        if (delay <= 0)
                        {
                            GM.adventureMgr.ExploreMessage("A blast of air had no effect on an enemy!", Resources.Load<Sprite>("Icons/Elements/air"));
                        }
                        else
                        {
                            GM.adventureMgr.ExploreMessage("A blast of air knocked an enemy down and delayed their next action!", Resources.Load<Sprite>("Icons/Elements/air"));
                            target2.GetBattleSlot(GM.exploreUI).Delayed(delay);
                            target2.DelayAction(delay, 0, GM);
                        }

                    }
                    else
                    {
                        double dmg;

                        if (type == FadeMode.combatEarth) { 
                            element = Element.earth;
                            GM.adventureMgr.ExploreMessage("A boulder came rolling by and hit an enemy!", Resources.Load<Sprite>("Icons/Elements/earth")); 
                        }
                        else if (type == FadeMode.combatLightning) { 
                            element = Element.lightning;
                            GM.adventureMgr.ExploreMessage("A freak bolt of lightning struck an enemy!", Resources.Load<Sprite>("Icons/Elements/lightning")); }
                        else if (type == FadeMode.combatWater)
                        {
                            GM.adventureMgr.ExploreMessage("A high powered stream of water sprayed an enemy in the eyeball, blinding it!", Resources.Load<Sprite>("Icons/Elements/water"));

                            // Water blinds with potency 20–30 ÷ water affinity; affinity 2 gives
                            // 10–15.
                            float blindPotency = (float)CustomFunctions.GetRandomNumber(20, 30) / (float)target2.GetElementalAffinity(Element.water).GetEffectiveValue();

                            if(blindPotency <= 0)
                            {
                                GM.adventureMgr.ExploreMessage("A high powered stream of water sprayed an enemy in the eyeball but it had no effect!", Resources.Load<Sprite>("Icons/Elements/water"));
                            }
                            else
                            {
                                StatusEffect blindEffect = new(StatusEffects.blind, blindPotency, false);
                                target2.GetBattleSlot(GM.exploreUI).StatusTrigger(blindEffect.statusEffect);
                                target2.ApplyStatusEffect(blindEffect, 0, GM);
                            }

                            // This break leaves the whole switch, so water skips the damage step
                            // shared by earth, lightning and fire.
                            break;
                        }
                        else if (type == FadeMode.combatFire) { 
                            element = Element.fire; 
                            GM.adventureMgr.ExploreMessage("An enemy spontaneously combusted!", Resources.Load<Sprite>("Icons/Elements/fire"));
                        }

                        // 125% physical damage
                        dmg = CalculateDamageRoll(attackerHero, target2,DamageType.physical) * 1.25;

                        // but elemental resitance
                        dmg /= (float)target2.GetElementalAffinity(element).GetEffectiveValue();

                        // Earth, lightning and fire deal 125% of the hero's block-adjusted damage
                        // roll, divided by the target's affinity for that element. The modifier
                        // chain of CalculateDamageModifier is not applied.
                        target2.TakeDamage(dmg, 2, DamageSource.roamer, GM);
                        target2.GetBattleSlot(GM.exploreUI).Damaged(dmg, element);
                    }
                }

                break;
            case FadeMode.combatHeal:
                foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
                {
                    if (hero.status != CombatStatus.dead && hero.status != CombatStatus.fled)
                    {
                        // Heals each living hero by 9–15% of HP and shows the amount returned.
                        double heal = hero.RestoreHpPercent(CustomFunctions.GetRandomNumber(0.09, 0.15));
                        hero.GetBattleSlot(GM.exploreUI).Healed(heal);
                    }
                }

                GM.adventureMgr.ExploreMessage("A wave of healing energy flowed through all heroes!", Resources.Load<Sprite>("Icons/Roamers/combatHeal"));

                break;

            case FadeMode.combatItemCooldown:
                foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
                {
                    if (hero.status != CombatStatus.dead && hero.status != CombatStatus.fled)
                    {
                        // Calls ReduceItemCooldownTimer with 0.2 for each living hero and plays
                        // the item-cooldown animation.
                        hero.ReduceItemCooldownTimer(GM, 0.2f);
                        hero.GetBattleSlot(GM.exploreUI).CooldownItem();
                    }
                }

                GM.adventureMgr.ExploreMessage("All heroes can now use items again a little sooner!", Resources.Load<Sprite>("Icons/Roamers/potion"));

                break;

            case FadeMode.combatNegStatus:
                foreach (Enemy target in GM.adventureMgr.activeEvent.battle.battleEnemies)
                {
                    if (target.status != CombatStatus.dead && target.status != CombatStatus.fled)
                    {
                        // Each living enemy gets one random negative status with potency 9–16.
                        StatusEffect negEffect = new(StatusEffects.randomNegative, (float)CustomFunctions.GetRandomNumber(9, 16), false);

                        // Apply status and flash a box
                        target.GetBattleSlot(GM.exploreUI).StatusTrigger(negEffect.statusEffect);
                        target.ApplyStatusEffect(negEffect, 0, GM);
                    }
                }

                GM.adventureMgr.ExploreMessage("A noxious cloud passed through the enemy party and infected them with ailments", Resources.Load<Sprite>("Icons/Roamers/combatNegStatus"));

                break;

            case FadeMode.combatPosStatus:
                Hero target3 = GetHeroTarget();

                // One random hero, front row weighted, gets a random positive status with potency
                // 15–30.
                StatusEffect effect2 = new(StatusEffects.randomPositive, (float)CustomFunctions.GetRandomNumber(15, 30), false);
                target3.GetBattleSlot(GM.exploreUI).StatusTrigger(effect2.statusEffect);
                target3.ApplyStatusEffect(effect2, 0, GM);

                GM.adventureMgr.ExploreMessage("A hero suddenly feels extra better good!", Resources.Load<Sprite>("Icons/Status/" + effect2.statusEffect.ToString()));

                break;

        }


        // The clicked roamer is destroyed after its effect, whatever the mode.
        fade.DestroyFadeObject();

        // Achievements
        GM.cheevMgr.CheckCheevProgress(100100, 0);
        GM.cheevMgr.CheckCheevProgress(100090, 0);

        GM.player.quester.ApplyQuestProgress(QuestType.clickRoamers, 1);

        // Roamer damage can kill the last enemy, so victory is checked here.
        CheckForVictory();
    }

    /// <summary>
    /// Closes a battle once the reward pause runs out. It stops combat, hides rewards, ticks down
    /// global buffs, resets hero gauges and reclaims battle items. It then handles plot unlocks,
    /// clears the active event along the map-type path and reloads turret rounds. The plot checks
    /// read the active event and party before the event is cleared, so that order matters.
    /// </summary>
    public void ConcludeBattle()
    {
        // Zeroing these first means the tick that called this cannot run the reward branch again.
        rewardsTimerLeft = 0;
        inCombat = false;
        combatTickTime = 0;

        HideRewardWindow();
        ClearCombatBuffs();
        GM.exploreUI.ResetHeroActionGuages();
        GM.inventoryMgr.ReclaimUnusedBattleItems();

        GM.adventureMgr.combatDuration.gameObject.SetActive(false);

        // If the fortress isn't unlocked yet, beating a miniboss on map level 1 unlocks it
        PlotProgress plot = GM.player.GetPlotProgress(3);
        if (plot.unlocked == false)
        {
            if (GM.adventureMgr.activeEvent.eventType == EventType.miniboss && GM.adventureMgr.curMap.mapLevel == 1)
            {
                GM.player.fortress.UnlockFortress(GM);
            }
        }

        // Reenable the flee button if we retreated from a battle
        GM.adventureMgr.fleeButton.interactable = true;

        // Show the plot box if the lead hero finished the battle hurt
        plot = GM.player.GetPlotProgress(120);
        if (plot.unlocked == false)
        {
            if (GM.heroMgr.GetParty(Activities.adventure).heroes[0].GetStat(Stats.maxHP).amountLeft < GM.heroMgr.GetParty(Activities.adventure).heroes[0].GetStat(Stats.maxHP).calculatedValue)
            {
                GM.GeneratePlotBox(plot.id);
            }
        }

        switch (GM.adventureMgr.curMap.mapType)
        {
            case MapType.dungeon:
            case MapType.tunnel:
            case MapType.trial:
                // Dungeon, tunnel and trial fights hand control back to the dungeon event manager;
                // infinity maps advance a wave; other maps reset the roamer timer and refresh map
                // events. Each path clears the active event.
                GM.dungeonEventMgr.ConcludeDungeonFight(GM.adventureMgr.activeEvent.eventType);
                GM.adventureMgr.activeEvent = null;
                break;
            case MapType.infinity:
                InfinityMap map = GM.adventureMgr.curMap.ConvertToInfinityPortal();
                map.AdvanceWave(GM);
                GM.adventureMgr.activeEvent = null;
                GM.adventureMgr.SetMapHeader();
                break;
            default:
                GM.adventureMgr.activeEvent = null;
                GM.adventureMgr.SetRoamerTime();
                GM.adventureMgr.UpdateMapEvents();
                GM.adventureMgr.SetMapHeader();
                break;
        }

        GM.adventureMgr.SetWindowDisplay();

        // Now all combat helpers should take their full turn
        foreach (Character helper in GM.player.combatHelpers)
        {
            // Turrets get their between-rounds delay back for the next battle; helpers that do not
            // convert to a turret give null and are skipped.
            Turret data = helper.ConvertToTurret();
            if (data != null)
            {
                data.timeUntilNextAction = data.delayBetweenRounds;
            }
        }

        GM.adventureMgr.PlayMusic();
    }

    /// <summary>
    /// Victory completes the event and opens the reward window. Defeat on an infinity map shows its
    /// summary; a trial defeat unwinds the trial; any other defeat sets the wipeout timer, shows
    /// the wipeout panel and resets the map. In each case roamers stop until the next StartCombat.
    /// </summary>
    public void EndCombat(bool victory)
    {
        // Clear any taunted enemy as the battle is ending soon
        currentTargetedEnemy = null;

        // Ask the adventure manager to handle the battle rewards
        if (victory == true)
        {
            // Post battle achievement check - only makes sense if the fight lasted longer than ten seconds
            if (GM.adventureMgr.activeEvent.battle.duration > 10)
            {
                // The damage-per-second achievement only counts battles longer than 10 s, which
                // also keeps the division by duration away from tiny values.
                foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
                {
                    GM.cheevMgr.CheckCheevProgress(640, hero.curCombatDamage / GM.adventureMgr.activeEvent.battle.duration);
                }
            }

            // Add rewards and exp and check for levelup by calling the event rewards function, but only if we won the battle
            GM.adventureMgr.activeEvent.CompleteEvent(GM);

            // ShowRewardWindow sets rewardWindowActive, which stops Update from running victory
            // and defeat checks while the window is up.
            ShowRewardWindow();
            GM.adventureMgr.fleeButtonImage.sprite = GM.adventureMgr.fleeMap;

            GM.tooltipPopup.tooltips["FallbackButton"] = "Retreat to the fortress and select a new place to adventure";
        }
        else if (GM.adventureMgr.curMap.mapType == MapType.infinity)
        {
            GM.adventureMgr.DisplayInfinitySummary(false);
        }
        else
        {

            // Fail out of the trial
            if (GM.adventureMgr.curMap.mapType == MapType.trial)
            {
                // A failed trial drops the map and event, resurrects the lead hero, and restores
                // the pre-trial state through the prestige manager before switching panels.
                GM.combat.inCombat = false;

                GM.adventureMgr.activeEvent = null;

                GM.adventureMgr.curMap = null;
                GM.adventureMgr.activeEvent = null;
                GM.adventureMgr.selectedMap = null;

                GM.adventureMgr.inMap = false;

                GM.combat.ClearCombatBuffs();

                // Restore a rez charge
                GM.adventureMgr.adventureParty.heroes[0].rezCount -= 1;
                GM.adventureMgr.adventureParty.heroes[0].Ressurect(GM);

                GM.PopUpBox("Trail Failed", GM.adventureMgr.adventureParty.heroes[0].name + " failed that trial spectacularly!  Get better and try again, noob!");
                GM.presitgeMgr.RestoreAfterTrail();

                GM.adventureMgr.SetUpOnStartup();
                GM.heroMgr.SwitchToPrestigeHeroesPanel();
            }
            else
            {
                if (GM.currentTab == GM.exploreGroup)
                {
                    BGMcontroller.Instance.SwapMusic(AudioTrack.wipeout, GM.player.settings.audioVolume);
                }

                Metric partyWipeStat = GM.player.metrics.GetMetric(MetricType.partyWipesToday);
                // Wipeout wait is 300 s plus 30 s per earlier wipe today: after two earlier wipes
                // it is 360 s. The count rises only after the timer is set, so the first wipe of
                // the day waits 300 s.
                GM.player.wipeoutTimer = 300 + ((float)partyWipeStat.value * 30);
                GM.adventureMgr.wipeoutTimerMax = GM.player.wipeoutTimer;

                // Set the rez timer for the party
                foreach (Hero hero in GM.heroMgr.GetParty(Activities.adventure).heroes)
                {
                    // Every adventure party hero gets the same rez timer.
                    hero.rezTimer = GM.player.wipeoutTimer;
                }

                partyWipeStat.UpdateAmount(1);
                GM.player.metrics.UpdateMetric(MetricType.partyWipes, 1);
                GM.adventureMgr.curMap.metrics.UpdateMetric(MetricType.partyWipes, 1);

                // Display the wipeout box
                CustomFunctions.ShowObject(GM.adventureMgr.wipeoutPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                inCombat = false;
                GM.adventureMgr.wipedOut = true;

                // Adjust text for returning to overworld in the wipeout panel
                if (GM.player.maps.defaultOverworld == 0)
                {
                    GM.adventureMgr.defaultMapText.text = "No default map set!";
                }
                else
                {
                    GM.adventureMgr.defaultMapText.text = MapDB.GetMapData(MapType.overworld, GM.player.maps.defaultOverworld).mapName;
                }

                GM.adventureMgr.nextWipeoutCost = 1;

                // Dungeon, tunnel and trial defeats move the party to the overworld map of the
                // same level before the map is reset.
                if (GM.adventureMgr.curMap.mapType == MapType.dungeon || GM.adventureMgr.curMap.mapType == MapType.tunnel || GM.adventureMgr.curMap.mapType == MapType.trial)
                {
                    GM.adventureMgr.curMap = GM.player.maps.GetMap(MapType.overworld, GM.adventureMgr.curMap.mapLevel);
                    GM.player.maps.curMapType = MapType.overworld;
                }

                // Clear active event
                GM.adventureMgr.activeEvent = null;

                GM.adventureMgr.curMap.ResetMapToInitialWave();

                ClearCombatBuffs();
            }

            // Every defeat except on an infinity map leaves no current map type set.
            GM.player.maps.curMapType = MapType.none;
        }

        // Parks roamer spawning until StartCombat calls SetNextCombatRoamerTime.
        nextCombatRoamerTime = 999999f;
    }

    /// <summary>
    /// Returns the enemy with the least HP left above zero. With aoe or buffer set, only enemies
    /// carrying that flag qualify, and if none do, the search reruns without filters. Returns null
    /// when every enemy is at 0 HP.
    /// </summary>
    public Enemy FindLowestHPEnemy(bool aoe = false, bool buffer = false)
    {
        Enemy foundEnemy = null;
        // Starts above any real HP value so the first qualifying enemy is taken.
        double lowHPEnemy = 9e300;

        foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            double thisEnemyHP = enemy.GetStat(Stats.maxHP).amountLeft;

            if (thisEnemyHP < lowHPEnemy && thisEnemyHP > 0)
            {
                if (aoe == true && enemy.aoe == true)
                {
                    foundEnemy = enemy;
                    lowHPEnemy = enemy.GetStat(Stats.maxHP).amountLeft;
                }
                else if (buffer == true && enemy.buffer == true)
                {
                    foundEnemy = enemy;
                    lowHPEnemy = enemy.GetStat(Stats.maxHP).amountLeft;
                }
                else if (aoe == false && buffer == false)
                {
                    foundEnemy = enemy;
                    lowHPEnemy = enemy.GetStat(Stats.maxHP).amountLeft;
                }

            }
        }

        if (foundEnemy == null && (aoe || buffer)) { return FindLowestHPEnemy(); }

        return foundEnemy;
    }

    /// <summary>
    /// Picks the living enemy with the highest effective attack stat. Ties keep the earlier enemy,
    /// and null comes back if no enemy's stat is above 0. The GM parameter shadows the field.
    /// </summary>
    public Enemy FindStrongestEnemy(GameManager GM)
    {
        Enemy foundEnemy = null;
        double maxEnemyHP = 0;

        foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            if (enemy.status == CombatStatus.dead || enemy.status == CombatStatus.fled) { continue; }

            double thisEnemyStat = enemy.GetEffectiveStat(enemy.attackStat, GM);

            if (thisEnemyStat > maxEnemyHP)
            {
                foundEnemy = enemy;
                maxEnemyHP = enemy.GetEffectiveStat(enemy.attackStat, GM);
            }
        }

        return foundEnemy;
    }

    /// <summary>
    /// preset FadeMode.attack spawns a random clickable roamer from possibleRoamers that lives
    /// 0.75–2.5 s; any other preset spawns that mode as a non-clickable visual that lives 1–1.5 s.
    /// </summary>
    public void GenerateCombatRoamer(FadeMode preset = FadeMode.attack)
    {
        FadeMode type;
        float minLifespan;
        float maxLifespan;

        if (preset == FadeMode.attack)
        {
            type = CustomFunctions.GetRandomItemInList(possibleRoamers);
            minLifespan = 0.75f;
            maxLifespan = 2.5f;
        }
        else
        {
            type = preset;
            minLifespan = 1f;
            maxLifespan = 1.5f;
        }

        Vector3 target = new(0, 0, 1);

        GameObject newRoamer = Instantiate(combatRoamer, target, Quaternion.identity);
        newRoamer.transform.SetParent(GM.adventureMgr.adventuringPanel.transform, false);

        if (preset != FadeMode.attack)
        {
            // Turning off raycastTarget keeps effect visuals from being clicked.
            newRoamer.GetComponent<Image>().raycastTarget = false;
        }

        Fade fader = newRoamer.GetComponent<Fade>();

        fader.StartFade(GM, false, type, minLifespan, maxLifespan);

        if (preset == FadeMode.attack)
        {
            // Randomize movements - so there's a 45% chance of up, a 45% chance of down, and 10% chance of no movement
            double roll = CustomFunctions.GetRandomNumber(0, 1);

            // Vertical and horizontal drift are rolled separately: 45% up or left, 45% down or
            // right, 10% none, so 1% of roamers stay still.
            if (roll < 0.45)
            {
                fader.floatUp = UnityEngine.Random.Range(80f, 110f);
            }
            else if (roll < 0.9)
            {
                fader.floatDown = UnityEngine.Random.Range(80f, 110f);
            }

            roll = CustomFunctions.GetRandomNumber(0, 1);

            if (roll < 0.45)
            {
                fader.floatLeft = UnityEngine.Random.Range(80f, 110f);
            }
            else if (roll < 0.9)
            {
                fader.floatRight = UnityEngine.Random.Range(80f, 110f);
            }

            fader.movingDelayLeft = 0;
        }

        // Only the last roamer is tracked, so ShowRewardWindow removes only that one.
        currentCombatRoamer = fader;
    }

    /// <summary>
    /// Picks a numbered sprite for the terrain. Integer Random.Range excludes its upper end, so
    /// cave gives 1–9 and lakes 1–4; terrains not listed use 1. The path is Backgrounds/battles/
    /// plus the terrain name and number, such as cave3.
    /// </summary>
    public Sprite GetCombatBackground(MapTerrainType terrainType)
    {
        int pictureChoice = 1;

        // inject baseBackground choice into mapTerrainType sprite
        switch (terrainType)
        {
            case MapTerrainType.building:
                pictureChoice = UnityEngine.Random.Range(1, 8);
                break;

            case MapTerrainType.cave:
                pictureChoice = UnityEngine.Random.Range(1, 10);
                break;

            case MapTerrainType.chess:
                pictureChoice = UnityEngine.Random.Range(1, 8);
                break;

            case MapTerrainType.city:
                pictureChoice = UnityEngine.Random.Range(1, 7);
                break;

            case MapTerrainType.desert:
                pictureChoice = UnityEngine.Random.Range(1, 7);
                break;

            case MapTerrainType.dirt:
                pictureChoice = UnityEngine.Random.Range(1, 6);
                break;

            case MapTerrainType.dungeon:
                pictureChoice = UnityEngine.Random.Range(1, 7);
                break;

            case MapTerrainType.forest:
                pictureChoice = UnityEngine.Random.Range(1, 7);
                break;

            case MapTerrainType.grass:
                pictureChoice = UnityEngine.Random.Range(1, 7);
                break;

            case MapTerrainType.lakes:
                pictureChoice = UnityEngine.Random.Range(1, 5);
                break;

            case MapTerrainType.lava:
                pictureChoice = UnityEngine.Random.Range(1, 5);
                break;

            case MapTerrainType.mountains:
                pictureChoice = UnityEngine.Random.Range(1, 8);
                break;

            case MapTerrainType.slime:
                pictureChoice = UnityEngine.Random.Range(1, 5);
                break;

            case MapTerrainType.snow:
                pictureChoice = UnityEngine.Random.Range(1, 7);
                break;

            case MapTerrainType.swamp:
                pictureChoice = UnityEngine.Random.Range(1, 7);
                break;

            case MapTerrainType.trial:
                pictureChoice = UnityEngine.Random.Range(1, 7);
                break;

        }


        return Resources.Load<Sprite>("Backgrounds/battles/" + terrainType.ToString() + pictureChoice.ToString());
    }

    /// <summary>
    /// Random dead enemy from the current battle.
    /// </summary>
    public Enemy GetDeadEnemy()
    {
        List<Enemy> tempList = new List<Enemy>();

        foreach (Enemy target in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            if (target.status == CombatStatus.dead) { tempList.Add(target); }
        }

        return CustomFunctions.GetRandomItemInList(tempList);
    }

    /// <summary>
    /// Returns the party hero with the lowest HP fraction among those NeedsHealed accepts. Starting
    /// at 1.01 lets a hero at exactly 100% qualify if NeedsHealed allows it. Reads the cached
    /// adventureParty.
    /// </summary>
    public Hero GetHealingTarget(bool tent)
    {
        float mostNeededHeal = 1.01f;
        Hero target = null;

        foreach (Hero hero in adventureParty.heroes)
        {
            if (hero.NeedsHealed(tent))
            {
                float thisPercentage = hero.GetStat(Stats.maxHP).CurrentPercentage();
                if (thisPercentage < mostNeededHeal) { mostNeededHeal = thisPercentage; target = hero; }
            }
        }

        return target;
    }

    // Function for getting heroes that enemies attack.  Heroes in the front row are a little more likely to be picked
    public Hero GetHeroTarget(List<Character> excludeList = null)
    {
        List<Hero> avilableTargets = new List<Hero>();

        // No active event means no target.
        if (GM.adventureMgr.activeEvent == null) { return null; }

        foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
        {
            if (hero.status != CombatStatus.dead && hero.status != CombatStatus.fled)
            {
                // Exclude past targets if asked to
                if (excludeList != null)
                {
                    bool shouldExclude = false;

                    foreach (Character character in excludeList)
                    {
                        // Exclusion compares references.
                        if (hero == character)
                        {
                            shouldExclude = true;
                            break;
                        }
                    }

                    if (shouldExclude == true) { continue; }
                }

                // Each living hero gets four entries, five in the front row. With two front and
                // three back heroes that is 10 + 12 = 22 entries: 5/22 ≈ 23% per front hero and
                // 4/22 ≈ 18% per back hero.
                int timesToAdd = 4;

                if (hero.formationRow == 0) { timesToAdd += 1; }

                for (int i = 0; i < timesToAdd; i++)
                {
                    avilableTargets.Add(hero);
                }
            }
        }

        return CustomFunctions.GetRandomItemInList(avilableTargets);
    }

    // Gets an item ot use during combat
    public Item GetItemToUse()
    {
        Item itemToUse = null;

        // Priority order: a rez item when some hero can still be revived, then a heal, then a
        // cleanse, then any random item. The first non-null result is returned.
        if (GetRezTarget() != null)
        {
            itemToUse = GM.inventoryMgr.GetBagItem(CombatEffectType.resurrect);

            if (itemToUse != null)
            {
                return itemToUse;
            }
        }

        List<Hero> healTarget = adventureParty.WhoNeedsHealed();

        if (healTarget.Count > 0)
        {
            // With two or more heroes to heal, the item request with the extra argument 2 is tried
            // before the plain one; cleanse does the same below.
            if (healTarget.Count > 1)
            {
                itemToUse = GM.inventoryMgr.GetBagItem(CombatEffectType.heal, 2);
            }

            if (itemToUse == null)
            {
                itemToUse = GM.inventoryMgr.GetBagItem(CombatEffectType.heal);
            }


            if (itemToUse != null)
            {
                return itemToUse;
            }
        }

        List<Hero> statusTarget = adventureParty.WhoHasBadStatus();

        if (statusTarget.Count > 0)
        {
            if (statusTarget.Count > 1)
            {
                itemToUse = GM.inventoryMgr.GetBagItem(CombatEffectType.cleanseNegStatus, 2);
            }

            if (itemToUse == null)
            {
                itemToUse = GM.inventoryMgr.GetBagItem(CombatEffectType.cleanseNegStatus);
            }

            if (itemToUse != null)
            {
                return itemToUse;
            }
        }

        // Otherwise fall back to any usable item
        if (itemToUse == null)
        {
            // Reached when no rez, heal or cleanse item was found.
            itemToUse = GM.inventoryMgr.GetBagItem(CombatEffectType.random);
        }


        return itemToUse;
    }

    // Function for checking confused targeting
    public Character GetRandomConfusedTarget()
    {
        List<Character> availableTargets = new List<Character>();

        foreach (Character character in GM.adventureMgr.activeEvent.battle.battleCharacters)
        {
            // Any living combatant on either side can be chosen.
            if (character.status != CombatStatus.dead && character.status != CombatStatus.fled)
            {
                availableTargets.Add(character);
            }
        }

        return CustomFunctions.GetRandomItemInList(availableTargets);
    }

    // Picks a random living enemy, optionally leaving one out
    public Enemy GetRandomEnemyToAttack(Character enemyToExclude = null)
    {
        // Setup an array holder for the enemies which are alive, and count them
        List<Enemy> tempHolder = new List<Enemy>();

        foreach (Enemy character in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            // The excluded enemy is compared by reference.
            if (character != enemyToExclude)
            {
                if (character.status != CombatStatus.dead && character.status != CombatStatus.fled) { tempHolder.Add(character); }
            }
        }


        // Return null if there's no valid targets
        if (tempHolder.Count == 0) { return null; }

        // Return a random enemy
        int rng = UnityEngine.Random.Range(0, tempHolder.Count);
        // Integer Random.Range excludes its upper end, so rng is always a valid index.
        return tempHolder[rng];
    }

    /// <summary>
    /// First dead hero in party order with more than 5 s of rez timer left, or null.
    /// </summary>
    public Hero GetRezTarget()
    {

        Hero target = null;

        // Check if anyone is dead for a rez effect and has more than 5 seconds until they cant be revived
        foreach (Hero hero in GM.adventureMgr.adventureParty.heroes)
        {
            if (hero.status == CombatStatus.dead && hero.rezTimer > 5)
            {
                target = hero;
                return target;
            }
        }

        return target;
    }


    /// <summary>
    /// List.Find returns null when no entry has the id.
    /// </summary>
    public SkillData GetSkillData(int id)
    {
        return skillData.Find(skillData => skillData.id == id);
    }

    /// <summary>
    /// Scales the panel to zero with LeanTween and clears the open flag.
    /// </summary>
    public void HideInterventionPanel()
    {
        GM.adventureMgr.interventionWindowOpen = false;
        LeanTween.scale(interventionPanel, new Vector3(0, 0), 0.25f);

    }

    /// <summary>
    /// Hides the hero XP readouts and fades the reward window out over 0.5 s, passing the leanTween
    /// setting.
    /// </summary>
    public void HideRewardWindow()
    {
        foreach (BattleSlot heroSlot in GM.exploreUI.heroBattleSlots)
        {
            heroSlot.HideXpGain();
        }

        CustomFunctions.HideObject(rewardWindow, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Counts enemies that lack the given status, dead ones included.
    /// </summary>
    public int HowManyDoNotHaveStatusEffect(StatusEffects effect)
    {
        int amount = 0;

        foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            if (enemy.GetStatusEffect(effect) == null)
            {
                amount += 1;
            }
        }

        return amount;
    }

    /// <summary>
    /// Shows the delayed-effect panel and adds a box that loads the effect; Update hides the panel
    /// once no boxes remain.
    /// </summary>
    public void InstantiateDelayedEffect(DelayedCombatEffect delayedEffect)
    {
        delayedEffectBox.gameObject.SetActive(true);

        Vector3 target = new(0, 0, 1);

        GameObject newDelayBox = Instantiate(delayedEffectPrefab, target, Quaternion.identity);
        newDelayBox.transform.SetParent(delayedEffectContainer, false);
        DelayedEffectBox box = newDelayBox.GetComponent<DelayedEffectBox>();

        box.LoadEffect(delayedEffect, GM);
    }

    /// <summary>
    /// Applies the queued intervention by id, then re-enables the intervene button, spends its IP
    /// and records metrics and quests. IP is spent here rather than at queue time, so a cancelled
    /// intervention costs nothing. Most effects scale with the party's total combat levels.
    /// </summary>
    public void Intervene()
    {
        // This shut off the queued intervention visual
        CustomFunctions.HideObject(queuedInterventionPanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));

        // Process the actual effect of the intervention here
        if (queuedIntervention.id == 0)
        {
            // Id 0: every party hero's rez count is halved, rounding down (5 becomes 2). Dead
            // heroes are resurrected and the rest are healed by 9.999999e6.
            foreach (Hero hero in GM.adventureMgr.adventureParty.heroes)
            {
                Hero curHero = hero.ConvertToHero();

                // Rez hero, adjust rez charges
                if (curHero.rezCount > 0) { curHero.rezCount = Convert.ToInt32(Math.Floor((double)curHero.rezCount / 2)); }

                if (curHero.status == CombatStatus.dead)
                {
                    curHero.Ressurect(GM);
                }
                else
                {
                    double healedAmount = curHero.RestoreHP(9.999999e6, GM);
                    GM.exploreUI.HealCharacter(curHero, healedAmount);
                }
            }
        }
        else if (queuedIntervention.id == 1)
        {
            int partyLevels = GM.heroMgr.GetParty(Activities.adventure).TotalCombatLevels();
            // Buff length is the fourth root of total levels rounded up: 100 levels give 3.16, so
            // 4.
            int buffDuration = Convert.ToInt32(Math.Ceiling(Math.Pow(partyLevels, 0.25)));

            // Add toughness boost
            Buff tempBuff = new(GlobalModTypes.toughness, 1.33, 0, buffDuration, EffectSource.intervention);
            GM.player.AddBuff(tempBuff, true, GM);

            // Add spirit boost
            tempBuff = new(GlobalModTypes.spirit, 1.33, 0, buffDuration, EffectSource.intervention);
            GM.player.AddBuff(tempBuff, true, GM);

            // Add barrier
            foreach (Hero hero in GM.adventureMgr.adventureParty.heroes)
            {
                // Barrier potency is 3 per party level, given to every party hero, dead or alive.
                StatusEffect barrierStat = new(StatusEffects.barrier, (float)(partyLevels * 3), false);

                hero.ApplyStatusEffect(barrierStat, 0, GM);
            }

        }
        else if (queuedIntervention.id == 2)
        {
            Party party = GM.heroMgr.GetParty(Activities.adventure);
            int partyLevels = party.TotalCombatLevels();
            // Party strength and damage feed CalculateCollectiveDamage against toughness with the
            // fire element, on top of a burn of 2 potency per party level.
            double avgStat = party.GetCombinedStat(Stats.strength);
            double avgDamage = party.GetCombinedDamage();

            foreach (Character character in GM.adventureMgr.activeEvent.battle.battleEnemies)
            {
                if (character.status != CombatStatus.dead)
                {
                    // Add bonus burn to all enemies
                    StatusEffect burnBonus = new(StatusEffects.burn, (float)(partyLevels * 2), false);
                    character.ApplyStatusEffect(burnBonus, 0, GM);

                    // Add heat damage, which is physical damage vs toughness
                    double results = CalculateCollectiveDamage(avgStat, (float)avgDamage, character, DamageType.physical, Stats.toughness, Element.fire);
                    character.TakeDamage(results, 2, DamageSource.intervention, GM);
                    GM.exploreUI.DamageCharacter(character, results, 2, Element.fire);
                }
            }
        }
        else if (queuedIntervention.id == 3)
        {
            int partyLevels = GM.heroMgr.GetParty(Activities.adventure).TotalCombatLevels();

            // Apply 4 status effects to every enemy
            foreach (Character character in GM.adventureMgr.activeEvent.battle.battleEnemies)
            {
                if (character.status != CombatStatus.dead && character.status != CombatStatus.fled)
                {
                    // Four random negative statuses per living enemy, each with potency of party
                    // levels × 0.95–1.05, passing the enemy's own mulletude.
                    for (int i = 0; i < 4; i++)
                    {
                        // Adjust the effect level by a small percentage for variety
                        float adjust = UnityEngine.Random.Range(0.95f, 1.05f);

                        // Adding a bonus status eek
                        StatusEffect tempstat = new(StatusEffects.randomNegative, (partyLevels * adjust), false);
                        character.ApplyStatusEffect(tempstat, character.GetEffectiveStat(Stats.mulletude, GM), GM);

                    }
                }
            }
        }
        else if (queuedIntervention.id == 4)
        {
            int partyLevels = GM.heroMgr.GetParty(Activities.adventure).TotalCombatLevels();
            int buffDuration = Convert.ToInt32(Math.Ceiling(Math.Pow(partyLevels, 0.25)));

            // Add haste and a damage boost
            foreach (Hero hero in GM.adventureMgr.adventureParty.heroes)
            {
                // Haste potency is party levels × 1.4–1.6, given to every party hero.
                float tempHolder = UnityEngine.Random.Range(1.4f, 1.6f);
                StatusEffect tempstat = new(StatusEffects.haste, (partyLevels * tempHolder), false);
                hero.ApplyStatusEffect(tempstat, 0, GM);
            }

            // Add damage buff
            Buff regularDamage = new(GlobalModTypes.damageRegular, 1.33, 0, buffDuration, EffectSource.intervention);
            GM.player.AddBuff(regularDamage, true, GM);

            regularDamage = new(GlobalModTypes.damageSkill, 1.33, 0, buffDuration, EffectSource.intervention);
            GM.player.AddBuff(regularDamage, true, GM);
        }
        else if (queuedIntervention.id == 5)
        {
            int partyLevels = GM.heroMgr.GetParty(Activities.adventure).TotalCombatLevels();

            // Daze and delay the heroes
            foreach (Character character in GM.adventureMgr.adventureParty.heroes)
            {
                if (character.status != CombatStatus.dead && character.status != CombatStatus.fled)
                {
                    // Add dazed
                    StatusEffect tempstat = new(StatusEffects.dazed, (float)partyLevels, false);
                    // Id 5 acts on the heroes: dazed at party-level potency and a delay of
                    // levels^0.25 s, so 16 levels give 2 s.
                    character.ApplyStatusEffect(tempstat, 0, GM);

                    // Delay action
                    double delay = character.DelayAction(Math.Pow(partyLevels, 0.25), 0, GM);

                    character.GetBattleSlot(GM.exploreUI).Delayed((float)delay);

                }
            }
        }
        else if (queuedIntervention.id == 6)
        {
            int partyLevels = GM.heroMgr.GetParty(Activities.adventure).TotalCombatLevels();

            // Let's just start off by applying a bunch of irrelvent defensive skills and heals
            foreach (Character character in GM.adventureMgr.adventureParty.heroes)
            {
                // Id 6, for every hero not dead: fill HP, add regen and two random positives at
                // party-level potency, then cut every negative status to 0.1 s.
                if (character.status != CombatStatus.dead)
                {
                    // Add heal
                    double healedAmount = character.RestoreHP(9.999999e6, GM);
                    GM.exploreUI.HealCharacter(character, healedAmount);

                    // Add regen
                    StatusEffect regenSkill = new(StatusEffects.regen, (float)partyLevels, false);
                    character.ApplyStatusEffect(regenSkill, 0, GM);

                    // Add 2x random positives
                    regenSkill = new(StatusEffects.randomPositive, (float)partyLevels, false);
                    character.ApplyStatusEffect(regenSkill, 0, GM);
                    regenSkill = new(StatusEffects.randomPositive, (float)partyLevels, false);
                    character.ApplyStatusEffect(regenSkill, 0, GM);

                    // Reduce negative status of all heroes to 0.1s!
                    foreach (StatusEffect effect in character.statusEffects)
                    {
                        if (effect.positive == false)
                        {
                            // Changing a field of each effect leaves the list itself unchanged, so
                            // this foreach does not throw.
                            effect.durationLeft = 0.1f;
                        }
                    }
                }
            }
        }
        else if (queuedIntervention.id == 7)
        {
            Party party = GM.heroMgr.GetParty(Activities.adventure);
            int partyLevels = party.TotalCombatLevels();
            // The attack value is four party stats summed and halved. The damage is computed with
            // the fire element and shown with the void element.
            double avgStat = (party.GetCombinedStat(Stats.strength) + party.GetCombinedStat(Stats.intelligence) + party.GetCombinedStat(Stats.perception) + party.GetCombinedStat(Stats.aptitude)) / 2;
            float avgDamage = party.GetCombinedDamage();

            foreach (Character character in GM.adventureMgr.activeEvent.battle.battleEnemies)
            {
                if (character.status != CombatStatus.dead && character.status != CombatStatus.fled)
                {
                    // Add fear to all enemies
                    StatusEffect burnBonus = new(StatusEffects.fear, (float)(partyLevels), false);
                    character.ApplyStatusEffect(burnBonus, 0, GM);

                    // Add damage, which is physical damage vs toughness
                    double results = CalculateCollectiveDamage(avgStat, avgDamage, character, DamageType.physical, Stats.toughness, Element.fire);
                    character.TakeDamage(results, 2, DamageSource.intervention, GM);
                    GM.exploreUI.DamageCharacter(character, results, 2, Element.@void);
                }
            }
        }

        GM.adventureMgr.interveneButton.interactable = true;
        GM.player.interventions.SpendIP(queuedIntervention.cost);

        GM.player.metrics.UpdateMetric(MetricType.interventions, 1);
        GM.player.quester.ApplyQuestProgress(QuestType.intervene, 1);
    }

    /// <summary>
    /// Counts enemies that are neither dead nor fled.
    /// </summary>
    public int NumberOfLivingEnemies()
    {
        int numberOfHeroes = 0;

        // Count the enemies that are still alive
        foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            if (enemy.status != CombatStatus.dead && enemy.status != CombatStatus.fled) { numberOfHeroes += 1; }
        }

        return numberOfHeroes;
    }

    /// <summary>
    /// Counts heroes that are neither dead nor fled.
    /// </summary>
    public int NumberOfLivingHeroes()
    {
        int numberOfHeroes = 0;

        // Count the heroes that are still alive
        foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
        {
            if (hero.status != CombatStatus.dead && hero.status != CombatStatus.fled) { numberOfHeroes += 1; }
        }

        return numberOfHeroes;
    }

    /// <summary>
    /// Moves the selection into the queue with its base delay as the countdown, swaps panels and
    /// locks the intervene button. Update counts down and calls Intervene. Expects a selection made
    /// by SelectIntervention.
    /// </summary>
    public void QueueIntervention()
    {
        queuedIntervention = selectedIntervention;

        // Then run a timer fill bar and apply its effect at that time, indicating it in a box somewhere of course
        interventionCountdownMax = queuedIntervention.baseDelay;
        interventionCountdown = interventionCountdownMax;

        // Hide the intervention panel, show the queued intervention
        CustomFunctions.HideObject(interventionPanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.ShowObject(queuedInterventionPanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));

        // Make the intervene button uninteractable until the current one is off cooldown
        GM.adventureMgr.interveneButton.interactable = false;
    }

    /// <summary>
    /// Stores the item id, sets the windup and usingItem status, starts the item's cooldown and
    /// removes one from the bag straight away. Update's usingItem state applies it later from
    /// queuedBattleItemID.
    /// </summary>
    public void QueueItemForUse(Item item, Hero hero)
    {
        // set hero's queued item
        hero.queuedBattleItemID = item.id;
        hero.SetItemWindupDelay(item.GetData(), GM);
        hero.status = CombatStatus.usingItem;
        hero.GetBattleSlot(GM.exploreUI).SetGuage();

        // It's gotta go on cooldown
        item.SetCooldown(GM);

        // Destroy it
        GM.inventoryMgr.DestroyConsumable(item.id, 1, Feature.adventure);
    }

    /// <summary>
    /// Stores the skill, switches to casting and sets the windup; Update's casting state later
    /// calls UseCombatSkill. The GM parameter shadows the field.
    /// </summary>
    public void QueueSkillForUse(GameManager GM, Skill skill, SkillData skillData, Character character)
    {
        character.pendingSkill = skill;
        character.status = CombatStatus.casting;
        character.SetSkillWindupDelay(skill, skillData, GM);
        character.GetBattleSlot(GM.exploreUI).SetGuage();
    }

    /// <summary>
    /// Index into heroBattleSlots; splash callers pass 0 to 4. Empty slots return null.
    /// </summary>
    public Hero RetreiveHeroFromSlot(int slot)
    {
        if (GM.exploreUI.heroBattleSlots[slot].character != null)
        {
            // Retreive combat Data
            return GM.exploreUI.heroBattleSlots[slot].character.ConvertToHero();
        }

        return null;
    }

    /// <summary>
    /// Normal enemies live in enemyBattleSlots; any other type, boss or minion, reads
    /// bossBattleSlots.
    /// </summary>
    public Enemy RetreiveEnemyFromSlot(int slot, EnemyType type)
    {
        if (type == EnemyType.normal)
        {
            if (GM.exploreUI.enemyBattleSlots[slot].character != null)
            {
                // Retreive combat data
                return GM.exploreUI.enemyBattleSlots[slot].character.ConvertToEnemy();
            }
        }
        else
        {
            if (GM.exploreUI.bossBattleSlots[slot].character != null)
            {
                // Retreive combat data
                return GM.exploreUI.bossBattleSlots[slot].character.ConvertToEnemy();
            }
        }


        return null;
    }

    /// <summary>
    /// Moves the selected frame, loads the intervention by index and enables the button only when
    /// current IP covers the cost. The shown delay divides base delay by the execution-speed
    /// multiplier, so 10 s at 1.25 shows 8.0s.
    /// </summary>
    public void SelectIntervention(int intervention)
    {
        if (selectedIntervention != null)
        {
            interventionFrame[selectedIntervention.id].sprite = unselectedFrame;
        }
        selectedIntervention = GM.GetIntervention(intervention);

        interventionFrame[selectedIntervention.id].sprite = selectedFrame;

        // Make the intervene button intractable if we have the IP for it
        if (GM.player.interventions.currentIP >= selectedIntervention.cost)
        {
            interveneButton.interactable = true;
        }
        else
        {
            interveneButton.interactable = false;
        }

        interventionName.text = selectedIntervention.name;
        interventionDescription.text = selectedIntervention.desc;
        interventionCost.text = "Cost: " + selectedIntervention.cost.ToString() + " IP";
        interventionDelay.text = "Delay: " + (selectedIntervention.baseDelay / (float)GM.GetGlobalModValue(GlobalModTypes.interventionExecutionSpeed, false, ModType.mult)).ToString("n1") + "s";
    }

    /// <summary>
    /// Rebuilds the weighted pool: seven modes once, four modes twice, three modes three times and
    /// defend four times, 28 entries in all, so defend is about 14%. Map level 3 adds skill
    /// cooldown and level 4 also adds item cooldown, up to 30 entries.
    /// </summary>
    public void SetPossibleCombatRoamers()
    {
        possibleRoamers.Clear();

        possibleRoamers.Add(FadeMode.combatFire);
        possibleRoamers.Add(FadeMode.combatAir);
        possibleRoamers.Add(FadeMode.combatEarth);
        possibleRoamers.Add(FadeMode.combatLightning);
        possibleRoamers.Add(FadeMode.combatWater);
        possibleRoamers.Add(FadeMode.combatBomb);
        possibleRoamers.Add(FadeMode.combatCanx);

        for (int i = 0; i < 2; i++)
        {
            possibleRoamers.Add(FadeMode.combatCrit);
            possibleRoamers.Add(FadeMode.combatNegStatus);
            possibleRoamers.Add(FadeMode.combatDodge);
            possibleRoamers.Add(FadeMode.combatPosStatus);
        }

        for (int i = 0; i < 3; i++)
        {
            possibleRoamers.Add(FadeMode.combatAttack);
            possibleRoamers.Add(FadeMode.combatHeal);
            possibleRoamers.Add(FadeMode.combatDelay);
        }

        for (int i = 0; i < 4; i++)
        {
            possibleRoamers.Add(FadeMode.combatDefend);
        }

        if (GM.adventureMgr.curMap.mapLevel >= 3)
        {
            possibleRoamers.Add(FadeMode.combatSkillCooldown);
        }
        if (GM.adventureMgr.curMap.mapLevel >= 4)
        {
            possibleRoamers.Add(FadeMode.combatItemCooldown);
        }
    }

    /// <summary>
    /// Opens the panel, closes the formation and combat settings windows, refreshes max IP, clears
    /// the selection and shows IP and the time per IP. Interventions below the player's
    /// intervention level get their icon and an active button; the rest show the locked icon.
    /// </summary>
    public void ShowInterventionWindow()
    {
        LeanTween.scale(interventionPanel, new Vector3(1, 1, 1), 0.25f);
        GM.adventureMgr.interventionWindowOpen = true;

        // Hide any other windows if they're open
        if (GM.adventureMgr.formationWindowOpen) { GM.adventureMgr.SwapFormationPanel(); }
        if (GM.adventureMgr.settingsWindowOpen) { GM.adventureMgr.SwapCombatSettingsPanel(); }

        // Display IP count
        double IPTimeBonus = GM.GetGlobalModValue(GlobalModTypes.interventionExecutionSpeed);
        double IPRegenMulti = GM.GetGlobalModValue(GlobalModTypes.interventionPointRegen);

        GM.player.interventions.UpdateMaxIP(GM);

        interveneButton.interactable = false;

        selectedIntervention = null;
        interventionDescription.text = "Select an intervention to see what it does!";
        interventionCost.text = "";
        interventionDelay.text = "";

        interventionsRemaining.text = GM.player.interventions.currentIP.ToString("n1");
        interventionsMax.text = GM.player.interventions.maxIP.ToString("n0");
        nextInterventionTimeText.text = DisplayConversions.FormatTime_D_H_M_S(GM.player.interventions.GetTimePerIP(GM));

        // Indicate which interventions we have access to with icons
        int i = 0;
        foreach (Image tempImage in interventionImage)
        {
            // One index walks interventionImage, InterventionIcon and interventionButton together.
            if (i < GM.player.interventions.level)
            {
                tempImage.sprite = InterventionIcon[i];
                interventionButton[i].interactable = true;
            }
            else
            {
                tempImage.sprite = GM.heroMgr.lockedIcon;
                interventionButton[i].interactable = false;
            }

            i++;
        }
    }

    /// <summary>
    /// Starts the 4 s reward pause and marks the window active, which stops Update's end checks.
    /// Run-away mode shows and spends the mullet loss and pushes wave progress back. Victory mode
    /// resets hero turn state and fills up to 16 slots with resources, then items.
    /// </summary>
    public void ShowRewardWindow(bool ranAway = false)
    {
        if (currentCombatRoamer != null)
        {
            currentCombatRoamer.DestroyFadeObject();
        }

        rewardsTimerLeft = rewardsTimerMax;
        GM.adventureMgr.activeEvent.rewardWindowActive = true;

        // Disable the flee button at this point
        GM.adventureMgr.fleeButton.interactable = false;

        // Make the windows sort of pop and show the next event option
        CustomFunctions.ShowObject(rewardWindow, 0.33f, GM.player.settings.IsEnabled(SettingType.leanTween));

        // The click hint text is cleared only past map level 1.
        if (GM.adventureMgr.curMap.mapLevel > 1)
        {
            rewardsClickHintText.text = "";
        }

        if (ranAway == true)
        {
            rewardsHeaderText.text = RandGen.GetRunAwayPhrase();
            rewardXPDetailsText.text = "Being lame, XP - 100%\nSucking at combat, coolness - 100%\nRunning away, failure + 100%";

            // Show the mullets lost from running away
            combatRewardBoxes[0].gameObject.SetActive(true);
            combatRewardBoxes[0].AddResource(GM.adventureMgr.activeEvent.rewardResources[0]);
            // The resource amount is negative, so multiplying by -1 spends a positive count: −50
            // spends 50.
            GM.player.SpendResource(ResourceType.mullets, GM.adventureMgr.activeEvent.rewardResources[0].amount * -1);

            // Disable the rest of the reward boxes
            for (int i = 1; i < 16; i++)
            {
                combatRewardBoxes[i].gameObject.SetActive(false);
            }

            // Lower the wave progress
            GM.adventureMgr.curMap.waveEffortLeft += (float)(GM.adventureMgr.curMap.data.baseWaveEffort * 0.1);
            // Wave effort left grows by 10% of base, capped at base: base 1000 with 950 left goes
            // to 1050, then back to 1000.
            if (GM.adventureMgr.curMap.waveEffortLeft > GM.adventureMgr.curMap.data.baseWaveEffort) { GM.adventureMgr.curMap.waveEffortLeft = GM.adventureMgr.curMap.data.baseWaveEffort; }
        }
        else
        {
            // trigger any won battle effects for heroes
            foreach (Hero hero in GM.adventureMgr.adventureParty.heroes)
            {
                // Cancel casting/using an item for each hero from a pending skill, and switch to waiting for turn mode
                // so they don't consume items or skills after battle ends, and prep it for their next battle
                hero.pendingSkill = null;
                // Clearing pendingSkill, actionDelay and the timer keeps a pending skill or item
                // from firing after the battle and starts the next battle from a clean turn.
                hero.actionDelay = 0;
                hero.curBattleTimer = 0;

                if (hero.status != CombatStatus.dead) { hero.status = CombatStatus.waitingForTurn; }

                BattleSlot battleSlot = hero.GetBattleSlot(GM.exploreUI);
                battleSlot.ShowXpGain();
                battleSlot.UpdateActionGuage();
                battleSlot.SetGuage();
            }

            // Set header text for victory
            rewardsHeaderText.text = RandGen.GetWinBattle();
            rewardXPDetailsText.text = "";

            // Check for high performances, if the damage took is 0, or the duration is shorter than 4s
            if (GM.adventureMgr.activeEvent.battle.damageTaken == 0) { rewardXPDetailsText.text += "No damage taken, 1.05x XP"; }
            if (GM.adventureMgr.activeEvent.battle.duration <= 4) { rewardXPDetailsText.text += "\nFast battle completion, 1.05x XP"; }

            // Add rewards
            int i = 0;
            foreach (Resource resource in GM.adventureMgr.activeEvent.rewardResources)
            {
                // Adjust the boxes
                if (i >= 16) { break; }
                // Resources fill slots first, and items continue from the same index, stopping at
                // 16.
                combatRewardBoxes[i].gameObject.SetActive(true);

                combatRewardBoxes[i].AddResource(resource);

                i++;
            }

            foreach (ItemReward reward in GM.adventureMgr.activeEvent.itemRewards)
            {
                // Adjust the boxes
                if (i >= 16) { break; }
                combatRewardBoxes[i].gameObject.SetActive(true);

                combatRewardBoxes[i].AddItemCombatReward(reward.item);

                i++;
            }

            // Disable the unused reward boxes
            for (; i < 16; i++)
            {
                // Leftover slots are hidden so nothing from a previous battle stays visible.
                combatRewardBoxes[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Two independent draws, 0–5 and −5–0, centre the wait on 5 s within 0–10 s before the
    /// secret-map nerf: draws of 3 and −1 give 7 s.
    /// </summary>
    public void SetNextCombatRoamerTime()
    {
        float min = UnityEngine.Random.Range(0f, 5f);
        float max = UnityEngine.Random.Range(0f, 5f) * -1f;


        nextCombatRoamerTime = (5f + min + max) * GM.adventureMgr.secretMapRoamerNerf;
    }

    /// <summary>
    /// Starts a battle: music, inCombat, the roamer timer and global mods, then a hero reset with
    /// chance-based opening boosts and the background. The event is created unless presetBattle
    /// says the caller already set activeEvent; then slots are populated and plot boxes shown. Last
    /// come opening statuses for enemies from global enemy buffs and for heroes from map and hero
    /// properties.
    /// </summary>
    public void StartCombat(EventType combatType, Roamer roamer, double enemyBoost = 1, bool presetBattle = false)
    {
        if (GM.currentTab == GM.exploreGroup)
        {
            if (combatType == EventType.boss || combatType == EventType.miniboss)
            {
                // Boss music plays only when the explore tab is open.
                BGMcontroller.Instance.SwapMusic(AudioTrack.boss, GM.player.settings.audioVolume);
            }
        }

        inCombat = true;
        SetNextCombatRoamerTime();

        GM.player.UpdateCombatGlobalModifiers(GM);
        GM.GetGlobalModValue(GlobalModTypes.chanceBattleBoost);

        // Run through party and up reset cooldown timers, remove dead status, and add status effects such as battle haste, odditities etc
        foreach (Hero hero in GM.heroMgr.GetParty(Activities.adventure).heroes)
        {
            // Always reset the action timer for heros
            hero.actionDelay = 0;

            // Dead heroes keep their status and get no boosts; actionDelay is still reset for
            // them.
            if (hero.status != CombatStatus.dead)
            {
                hero.status = CombatStatus.waitingForTurn;

                // Boost chance is 1 − 1/rollup: a rollup of 1.25 gives 20%, and 1 gives none.
                if (CustomFunctions.GetRandomNumber(0, 1) < 1 - (1 / hero.GetCombatModRollup(GlobalModTypes.chanceBattleBoost, GM)))
                {
                    StatusEffect battleeffect = hero.RandomBattleStatusEffect(true, GM);
                    hero.GetBattleSlot(GM.exploreUI).StatusTrigger(battleeffect.statusEffect);
                }

                Talent tempTalent = hero.GetTalent(1030);
                if (tempTalent.TalentRollSuccess(hero))
                {
                    // Talent 1030 strength buff of 1.1–1.2, lasting the talent's second bonus in
                    // seconds.
                    double damageBoost = CustomFunctions.GetRandomNumber(1.1, 1.2);
                    float boostDuration = (float)tempTalent.GetTalentBonus(hero, false, 1);
                    Debug.Log("Strength Boost Happened, effect is: " + damageBoost);

                    Buff buff = new(GlobalModTypes.strength, damageBoost, boostDuration, 0, EffectSource.talent);
                    hero.AddBuff(buff, GM);

                    hero.GetBattleSlot(GM.exploreUI).BuffTrigger(buff.buff);
                }
            }
        }

        GM.exploreUI.ResetAllGuages();

        double eventLevel = GM.adventureMgr.curMap.data.GetEventLevel();

        // Set battle background
        combatBattleBackground.sprite = GetCombatBackground(GM.adventureMgr.curMap.data.terrainType);

        // Populate the combat screen slots with characters, and show plot boxes for first battles
        switch (combatType)
        {
            case EventType.enemies:

                PlotProgress plot = GM.player.GetPlotProgress(110);
                if (plot.unlocked == false)
                {
                    GM.GeneratePlotBox(plot.id);
                }

                if (!presetBattle)
                {
                    // A clicked monster roamer raises enemyBoost by 15% and turns back into a
                    // random roamer, so the boost is used only once.
                    if (roamer.type == RoamerType.monster && roamer.clicked == true)
                    {
                        GM.adventureMgr.activeEvent = new Event(eventLevel, EventType.enemies, GM, 1.15 * enemyBoost);
                        roamer.type = RoamerType.random;
                    }
                    else
                    {
                        GM.adventureMgr.activeEvent = new Event(eventLevel, EventType.enemies, GM, enemyBoost);
                    }
                }

                GM.exploreUI.PopulateEnemies();
                break;

            case EventType.miniboss:

                if (!presetBattle)
                {
                    GM.adventureMgr.activeEvent = new Event(eventLevel, EventType.miniboss, GM, enemyBoost);
                }
                GM.exploreUI.PopulateMiniBoss();

                plot = GM.player.GetPlotProgress(8);
                if (plot.unlocked == false)
                {
                    GM.GeneratePlotBox(8);
                }
                break;

            case EventType.boss:

                if (!presetBattle)
                {
                    // Boss events ignore enemyBoost.
                    GM.adventureMgr.activeEvent = new Event(eventLevel, EventType.boss, GM);
                }
                GM.exploreUI.PopulateBosses();

                plot = GM.player.GetPlotProgress(22);
                if (plot.unlocked == false)
                {
                    GM.GeneratePlotBox(22);
                }
                break;
        }

        GM.adventureMgr.SetWindowDisplay();

        // First, compact the status effects together into a temporary status effects holder


        // Enemies
        List<StatusEffect> spawnStatuses = new List<StatusEffect>();

        // Each global enemy spawn buff becomes one chance entry, with modAmount as the chance.
        foreach (Buff buff in GM.player.globalEnemyBuffs)
        {
            switch (buff.buff)
            {
                case GlobalModTypes.spawnBerzerk:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.berzerk, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnBleed:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.bleed, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnBlind:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.blind, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnBurn:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.burn, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnConfused:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.confused, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnDazed:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.dazed, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnFear:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.fear, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnFrozen:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.frozen, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnJinxed:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.jinxed, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnPoison:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.poison, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnSeal:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.seal, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnSleep:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.sleep, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnSlow:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.slow, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnStoned:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.stoned, (float)buff.modAmount, spawnStatuses);
                    break;
                case GlobalModTypes.spawnStupid:
                    spawnStatuses = AddEffectToSpawnList(StatusEffects.stupidified, (float)buff.modAmount, spawnStatuses);
                    break;
            }
        }

        foreach (StatusEffect status in spawnStatuses)
        {
            foreach (Enemy enemy in GM.adventureMgr.activeEvent.battle.battleEnemies)
            {
                double effectRoll = CustomFunctions.GetRandomNumber(0, 1);

                // Each enemy rolls for each entry. A roll under the chance applies the status for
                // 5 s plus 20 × (chance − roll), so chance 0.3 with roll 0.1 gives 9 s.
                if (effectRoll < status.durationLeft)
                {
                    double effectMultiplier = (status.durationLeft - effectRoll) * 20;
                    float effectDuration = 5 + (float)effectMultiplier;
                    StatusEffect tempEffect = new(status.statusEffect, effectDuration, false);
                    enemy.ApplyStatusEffect(tempEffect, 0, GM);
                }
            }
        }

        // Heroes
        foreach (SpecialProperty property in GM.adventureMgr.curMap.data.defaultHeroProperties)
        {
            foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
            {
                // Map default properties are rolled per hero with ActivateCheck; a hero's own
                // properties below apply without a roll.
                if (property.ActivateCheck())
                {
                    ApplySpawnProperty(property, hero);
                }
            }
        }

        foreach (Hero hero in GM.adventureMgr.activeEvent.battle.battleHeroes)
        {
            foreach (SpecialProperty property in hero.propertyPool)
            {
                ApplySpawnProperty(property, hero);
            }
        }

    }

    // This just adds a new status effect to a status list holder
    public List<StatusEffect> AddEffectToSpawnList(StatusEffects newEffect, float chance, List<StatusEffect> statusList)
    {
        // The chance goes where a duration normally goes, and StartCombat reads it back from
        // durationLeft as the roll threshold. Returns the same list it was given.
        StatusEffect normalHolder = new(newEffect, chance, false);
        statusList.Add(normalHolder);

        return statusList;
    }

    public void ApplySpawnProperty(SpecialProperty property, Hero hero)
    {
        // Potency is the property's value. Each spawn bonus maps to one status, the random ones
        // pick a status of the matching kind, and any other bonus leaves the status as none, so
        // nothing is applied.
        StatusEffect tempStat = new(StatusEffects.none, (float)property.value, false);
        switch (property.bonus)
        {
            case GlobalModTypes.spawnBerzerk:
                tempStat.statusEffect = StatusEffects.berzerk;

                break;
            case GlobalModTypes.spawnBleed:
                tempStat.statusEffect = StatusEffects.bleed;
                break;
            case GlobalModTypes.spawnBlind:
                tempStat.statusEffect = StatusEffects.blind;
                break;
            case GlobalModTypes.spawnBurn:
                tempStat.statusEffect = StatusEffects.burn;
                break;
            case GlobalModTypes.spawnConfused:
                tempStat.statusEffect = StatusEffects.confused;
                break;
            case GlobalModTypes.spawnDazed:
                tempStat.statusEffect = StatusEffects.dazed;
                break;
            case GlobalModTypes.spawnFear:
                tempStat.statusEffect = StatusEffects.fear;
                break;
            case GlobalModTypes.spawnFrozen:
                tempStat.statusEffect = StatusEffects.frozen;
                break;
            case GlobalModTypes.spawnJinxed:
                tempStat.statusEffect = StatusEffects.jinxed;
                break;
            case GlobalModTypes.spawnPoison:
                tempStat.statusEffect = StatusEffects.poison;
                break;
            case GlobalModTypes.spawnSeal:
                tempStat.statusEffect = StatusEffects.seal;
                break;
            case GlobalModTypes.spawnSleep:
                tempStat.statusEffect = StatusEffects.sleep;
                break;
            case GlobalModTypes.spawnSlow:
                tempStat.statusEffect = StatusEffects.slow;
                break;
            case GlobalModTypes.spawnStoned:
                tempStat.statusEffect = StatusEffects.stoned;
                break;
            case GlobalModTypes.spawnStupid:
                tempStat.statusEffect = StatusEffects.stupidified;
                break;
            case GlobalModTypes.spawnRandomNeg:
                tempStat.statusEffect = CustomFunctions.GetRandomStatus(StatusEffects.randomNegative);
                break;
            case GlobalModTypes.spawnRandomPos:
                tempStat.statusEffect = CustomFunctions.GetRandomStatus(StatusEffects.randomPositive);
                break;
            case GlobalModTypes.spawnRandom:
                tempStat.statusEffect = CustomFunctions.GetRandomStatus(StatusEffects.random);
                break;
        }

        if (tempStat.statusEffect != StatusEffects.none)
        {
            hero.ApplyStatusEffect(tempStat, 0, GM);
            hero.GetBattleSlot(GM.exploreUI).StatusTrigger(tempStat.statusEffect);
        }
    }
}
