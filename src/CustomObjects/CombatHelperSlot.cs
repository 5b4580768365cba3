/*
 * Displays one combat helper (an animal, banner, medic tent or turret) in a battle or hero panel
 * slot. LoadSlot stores the Character, picks the avatar and attack sprites by type, copies the
 * slot's battleSlot onto the character, then fills in the details and the boost badge.
 * UpdateDetails is then called again to refresh the hp bar, action gauge and tooltip. When a
 * helper's type conversion returns null, UpdateDetails removes it from GM.player.combatHelpers and
 * clears the slot. Attack, Damaged and Dead each spawn an effectPrefab child and start its Fade;
 * Dead also empties the slot.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//Animals, medic tents, and banners.  Slots are in both hero panel and battle panel.
//Table of Contents:
//Attack() ~ Instigates attack and fade effects.  Called when animal finishes its action guage.
//ClearSlot() ~ Display is disabled and loaded info is set to null.
//Damaged() ~ Indicates the damage this helper sustained as visual output.
//Dead() ~ Plays the death effect and clears out display information.
//GenerateEffectPrefab() ~ Generates a visual effect object.  Fade related.
//GetCharacter() ~ Returns this.combatHelper for other classes.
//LoadSlot() ~ Initializes the slot to run as it should.
//UpdateBoost() ~ Determines whether boosted and displays that it is so if it is.
//UpdateDetails() ~ Actual implementation of current hp, progress to next action, and tooltip information.

public class CombatHelperSlot : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Null while the slot is empty. ClearSlot sets it to null, and other classes read it through
    /// GetCharacter.
    /// </summary>
    private Character combatHelper;
    public Image helperAvatar;
    public Slider hpBar;
    public Image actionGuage;
    /// <summary>
    /// Index of this slot in battle. LoadSlot writes it onto the loaded character.
    /// </summary>
    public int battleSlot;
    public Transform boostBg;
    public TMP_Text boostedText;

    //effect
    public GameObject effectPrefab;
    /// <summary>
    /// Sprite shown by the attack effect. LoadSlot sets it for animals, tents and turrets.
    /// </summary>
    public Sprite attackImage;

    public void Attack()
    {
        // An empty slot spawns no effect.
        if (combatHelper == null) { return; }

        GameObject obj = GenerateEffectPrefab();
        Fade myFade = obj.GetComponent<Fade>();
        // Blank text, so the effect shows only the attack sprite.
        myFade.fadingText.text = "";
        myFade.StartFade(GM, true, FadeMode.helperAttack, 0);
        
        Image myImg = obj.GetComponent<Image>();
        myImg.sprite = this.attackImage;

        // Turret shots get float offsets of 20 and are moved to x -60 and y 25, plus a random
        // jitter of up to 5 in x and 3 in y. For example, a jitter of 2.5 and -1 places the shot
        // at (-57.5, 24).
        if (this.combatHelper.type == CombatantType.Turret)//have fortress tower turrets overshoot their landing zone
        {
            myFade.floatLeft = 20f;
            myFade.floatUp = 20f;
            float xOffset = UnityEngine.Random.Range(-5f, 5f);
            float yOffset = UnityEngine.Random.Range(-3f, 3f);
            myFade.ModifyObjectPosition(myFade.FadingImage.gameObject, -60f + xOffset, 25f + yOffset);
        }
    }

    public void ClearSlot()
    {
        combatHelper = null;
        // Resets every display part the slot uses: hp bar hidden, avatar transparent, gauge empty,
        // tooltip blank and boost badge hidden.
        hpBar.gameObject.SetActive(false);
        helperAvatar.color = Color.clear;
        actionGuage.fillAmount = 0;
        GM.tooltipPopup.tooltips[this.name] = "";
        boostBg.gameObject.SetActive(false);
    }

    public void Damaged(double damage)
    {
        GameObject obj = GenerateEffectPrefab();
        Fade myFade = obj.GetComponent<Fade>();
        // The damage is rounded to a whole number for the popup, so 12.6 shows as "13".
        myFade.fadingText.text = damage.ToString("F0");
        myFade.StartFade(GM, false, FadeMode.hit, 0.1f);
    }

    public void Dead()
    {
        GameObject obj = GenerateEffectPrefab();
        Fade myFade = obj.GetComponent<Fade>();
        myFade.fadingText.text = "";
        myFade.StartFade(GM, true, FadeMode.dead, 0.1f);
        // The death effect is spawned before clearing. It is a child of the slot object, so
        // clearing the character does not remove it.
        ClearSlot();
    }

    public GameObject GenerateEffectPrefab()
    {
        // Because SetParent is called with worldPositionStays false, this position is taken as
        // local to the slot.
        Vector3 thisPos = new Vector3(0, 0, 1);
        GameObject loadThis = Instantiate(effectPrefab, thisPos, Quaternion.identity) as GameObject;
        loadThis.transform.SetParent(this.transform, false);
        return loadThis;
    }

    public Character GetCharacter()
    {
        return combatHelper;
    }

    public void LoadSlot(Character loadedChar)
    {
        // Expects a non-null character, because its type is read right away.
        combatHelper = loadedChar;
        hpBar.gameObject.SetActive(true);
        helperAvatar.color = Color.white;

        switch (combatHelper.type)
        {
            case CombatantType.Animal:
                Animal myAnimal = combatHelper.ConvertToAnimal();
                // If the conversion fails, the slot is cleared and the method returns before
                // battleSlot is set or the details are drawn.
                if (myAnimal == null)
                {
                    ClearSlot();
                    return;
                }
                // The sprite path comes from the animal's level; for example, level 3 loads
                // "Icons/Summons/Animal/3".
                helperAvatar.sprite = Resources.Load<Sprite>("Icons/Summons/Animal/" + myAnimal.level);
                this.attackImage = myAnimal.GetAttackSprite();
                break;
            case CombatantType.Banner:
                Banner banner = combatHelper.ConvertToBanner();
                if (banner == null)
                {
                    ClearSlot();
                    return;
                }
                helperAvatar.sprite = Resources.Load<Sprite>("Icons/Summons/Banner/" + banner.level);
                break;

            case CombatantType.MedicTent:
                MedicalTent tent = combatHelper.ConvertToMedicalTent();
                if (tent == null)
                {
                    ClearSlot();
                    return;
                }
                helperAvatar.sprite = Resources.Load<Sprite>("Icons/Summons/tent");
                this.attackImage = Resources.Load<Sprite>("Icons/Roamers/combatHeal");
                break;
            case CombatantType.Turret:
                Turret turret = combatHelper.ConvertToTurret();
                if (turret == null)
                {
                    ClearSlot();
                    return;
                }
                // LoadData runs before turret.level is read for the sprite path.
                turret.LoadData();
                helperAvatar.sprite = Resources.Load<Sprite>("Icons/Summons/Turret/" + turret.level);
                this.attackImage = Resources.Load<Sprite>("Icons/Summons/Turret/bullet");
                break;
        }
        // A type not covered by the switch still gets battleSlot and the details, but the avatar
        // sprite is left unchanged.
        loadedChar.battleSlot = battleSlot;
        UpdateDetails();
        this.UpdateBoost();
    }

    public void UpdateBoost()
    {
        int timesBoosted;
        // Animals, tents and turrets show a "+n" badge when timesBoosted is above 0; banners and
        // any other type hide the badge. This needs combatHelper to be set, which LoadSlot
        // ensures.
        switch (combatHelper.type)
        {
            case CombatantType.Animal:
                Animal myAnimal = combatHelper.ConvertToAnimal();
                timesBoosted = myAnimal.timesBoosted;
                if (timesBoosted > 0)
                {
                    boostBg.gameObject.SetActive(true);
                    boostedText.text = "+" + timesBoosted.ToString();
                }
                else
                {
                    boostBg.gameObject.SetActive(false);
                }
                break;
            case CombatantType.MedicTent:
                MedicalTent tent = combatHelper.ConvertToMedicalTent();
                timesBoosted = tent.timesBoosted;
                if (timesBoosted > 0)
                {
                    boostBg.gameObject.SetActive(true);
                    boostedText.text = "+" + timesBoosted.ToString();
                }
                else
                {
                    boostBg.gameObject.SetActive(false);
                }
                break;
            case CombatantType.Turret:
                Turret turret = combatHelper.ConvertToTurret();
                timesBoosted = turret.timesBoosted;
                if (timesBoosted > 0)
                {
                    boostBg.gameObject.SetActive(true);
                    boostedText.text = "+" + timesBoosted.ToString();
                }
                else
                {
                    boostBg.gameObject.SetActive(false);
                }
                break;
            default:
                boostBg.gameObject.SetActive(false);
                break;
        }
    }

    public void UpdateDetails()
    {
        // Nothing is refreshed for an empty slot or for a helper whose id is 0.
        if (combatHelper == null) { return; }
        if (combatHelper.id == 0) { return; }

        switch (combatHelper.type)
        {
            case CombatantType.Animal:
                Animal myAnimal = combatHelper.ConvertToAnimal();
                if (myAnimal == null)
                {
                    // A helper that no longer converts to its type is dropped from the player's
                    // helper list as well as from the slot.
                    GM.player.combatHelpers.Remove(combatHelper);
                    ClearSlot();
                    return;
                }

                // The hp bar shows the share of loyalty left; for example, 30 of 120 seconds gives
                // 0.25.
                hpBar.value = myAnimal.durationRemaining / myAnimal.durationMax;
                // The gauge fills as curBattleTimer counts down; for example, a battleTimer of 4
                // with 1 left gives 0.75.
                this.actionGuage.fillAmount = 1 - (combatHelper.curBattleTimer / combatHelper.battleTimer);
                GM.tooltipPopup.tooltips[this.name] = combatHelper.name + "\n"
                    + "Loyalty Remaining: " + myAnimal.durationRemaining.ToString("n0")+  " seconds\n"
                    + "Combat Power: " + DisplayConversions.Percentage(myAnimal.GetDamageRating(), 0) + "\n"
                    + "Called by " + myAnimal.GetOwner(GM).name;

                break;
            case CombatantType.Banner:
                Banner myBanner = combatHelper.ConvertToBanner();
                if (myBanner == null)
                {
                    GM.player.combatHelpers.Remove(combatHelper);
                    ClearSlot();
                    return;
                }
                // Banners take no actions, so only the hp bar and tooltip are updated and the
                // gauge is left unchanged.
                hpBar.value = myBanner.durationRemaining / myBanner.durationMax;
                // The banner owner is looked up with the helper's own id through GetHero.
                GM.tooltipPopup.tooltips[this.name] = myBanner.name + "\n\n" + DisplayConversions.FormatBonusForDisplay(myBanner.bonusType, myBanner.bonusAmount, UpgradeDisplayType.xMultiplier, 2) + " " + CustomFunctions.GetGlobalModDescription(myBanner.bonusType) + "\n\n"
                    + myBanner.durationRemaining.ToString("n0")+  " seconds remaining\n"
                    + "Raised by " + GM.player.GetHero(this.combatHelper.id).name;
                break;
            case CombatantType.MedicTent:
                MedicalTent myTent = combatHelper.ConvertToMedicalTent();
                if (myTent == null)
                {
                    GM.player.combatHelpers.Remove(combatHelper);
                    ClearSlot();
                    return;
                }
                // The tent's gauge is not updated here; only its remaining duration and healing
                // power are shown.
                hpBar.value = myTent.durationRemaining / myTent.durationMax;
                GM.tooltipPopup.tooltips[this.name] = myTent.name + "\n\nHealing Power: " + DisplayConversions.Percentage(myTent.healStrength, 0) + "\n"
                    + myTent.durationRemaining.ToString("n0")+  " seconds remaining\n"
                    + "Erected by " + GM.player.GetHero(this.combatHelper.id).name;
                break;
            case CombatantType.Turret:
                Turret myTurret = combatHelper.ConvertToTurret();
                if (myTurret == null)
                {
                    GM.player.combatHelpers.Remove(combatHelper);
                    ClearSlot();
                    return;
                }
                // The hp bar shows the rounds left in the current salvo. The float casts prevent
                // integer division; for example, 3 of 5 rounds gives 0.6 instead of 0.
                hpBar.value = (float)myTurret.roundsLeft / (float)myTurret.roundsPerSalvo;
                GM.tooltipPopup.tooltips[this.name] = myTurret.name + "\n"
                    + "Salvos Remaining: " + myTurret.salvosLeft + "\n"
                    + "Rounds per Salvo: " + myTurret.roundsPerSalvo + "\n"
                    + "Constructed by " + myTurret.GetOwner(GM).name;
                float delay;
                // A full salvo means the turret is waiting between salvos, so that longer delay
                // scales the gauge; otherwise the delay between rounds does. For example, a delay
                // of 10 with 4 left gives 0.6.
                if (myTurret.roundsLeft == myTurret.roundsPerSalvo)
                {
                    delay = myTurret.delayBetweenSalvos;
                }
                else
                {
                    delay = myTurret.delayBetweenRounds;
                }
                this.actionGuage.fillAmount = 1 - (myTurret.timeUntilNextAction/ delay);
                break;
        }
    }
}
