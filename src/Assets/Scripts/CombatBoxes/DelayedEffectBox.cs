/*
 * Counts down one delayed combat effect and fires it when the timer reaches zero. The countdown is
 * sped up by the player's explore-boost setting. When the effect fires it can replicate, which
 * schedules a new delayed effect through the combat system, and then the box fades out. LoadEffect
 * must run first, because it sets GM and the boost setting that Update reads. Destroy and
 * ExecuteEffect both clear the effect, which stops further countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DelayedEffectBox : MonoBehaviour
{
    public GameManager GM;
    public Fade fade;
    public DelayedCombatEffect effect;

    public Setting advBoost;

    public Image effectImage;
    public TextMeshProUGUI timerText;

    
    
    /// <summary>
    /// When the event ends or its reward window opens, Destroy nulls the effect, so the countdown
    /// below is skipped this frame.
    /// </summary>
    public void Update()
    {
        if(GM.adventureMgr.activeEvent == null)
        {
            Destroy();
        }
        else if (GM.adventureMgr.activeEvent.rewardWindowActive == true)
        {
            Destroy();
        }

        if(effect != null)
        {
            // Scaled by the boost speed, so a speed of 2 takes 0.2 off the timer over 0.1 s.
            effect.timeLeft -= Time.deltaTime * GM.player.settings.GetExploreBoostSpeed(advBoost.value);
            timerText.text = effect.timeLeft.ToString("n1") + "s";
            if (effect.timeLeft <= 0)
            {
                ExecuteEffect();
            }
        }

    }

    /// <summary>
    /// The early returns keep the effect, and timeLeft stays at or below zero. Update therefore
    /// retries every frame until combat allows it to fire.
    /// </summary>
    public void ExecuteEffect()
    {
        if (GM.combat.inCombat == false)
        {
            return;
        }
        if (GM.combat.rewardsTimerLeft > 0)
        {
            return;
        }

        if(effect.combatEffectList == null)
        {
            return;
        }

        foreach (CombatEffect combatEffect in effect.combatEffectList)
        {
            GM.combat.combatEffects.ExececuteCombatEffect(effect.characterSource, combatEffect, effect.itemData, effect.skillData);
        }
        GM.combat.combatEffects.charTargetList = null;

        bool replicate = false;
        float replicationChance;

        // Skill data takes priority over item data; with neither, the effect replicates only
        // through replicationsLeft.
        if (effect.skillData == null && effect.itemData == null)
        {
            replicationChance = 0;
        }
        else if(effect.skillData == null)
        {
            replicationChance = effect.itemData.replicateChance;
        }
        else
        {
            replicationChance = effect.skillData.replicateChance;
        }

        if(effect.replicationsLeft > 0)
        {
            replicate = true;
        }
        else if (CustomFunctions.GetRandomNumber(0, 1) < replicationChance)
        {
            replicate = true;
        }

        // The same effect object is reused with its timer reset and its replication count reduced
        // by one.
        if (replicate)
        {
            effect.replicationsLeft -= 1;
            effect.timeLeft = effect.startingTimeLeft;
            GM.combat.InstantiateDelayedEffect(effect);
        }

        timerText.text = "";
        effect = null;

        //make box fade out over a short time.
        fade.fading = true;
        fade.fadingDelayLeft = 0;
        fade.timeToFade = 0.5f;
    }

    public void LoadEffect(DelayedCombatEffect effectToLoad, GameManager GM)
    {
        effectImage.sprite = effectToLoad.effectSprite;
        effect = effectToLoad;
        timerText.text = effect.timeLeft.ToString("n1") + "s";

        this.GM = GM;
        advBoost = GM.player.settings.GetSetting(SettingType.advBoostActive);
    }

    /// <summary>
    /// Same cleanup as a fired effect, but with a near-instant fade.
    /// </summary>
    public void Destroy()
    {
        timerText.text = "";
        effect = null;

        fade.fading = true;
        fade.fadingDelayLeft = 0;
        fade.timeToFade = 0.001f;
    }
}
