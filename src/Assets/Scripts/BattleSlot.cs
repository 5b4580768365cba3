/*
 * Displays one combatant in the battle formation: portrait, HP bar, action gauge, status and buff
 * icons, info tooltip, hero stance panel and short-lived floating effects. AddCharacter binds a
 * Character to the slot and resets the visuals. UpdateSlot is polled to refresh bars, icons, the
 * revive timer and the tooltip. Update redraws the action gauge every frame while combat runs on
 * the explore tab. The event methods each spawn an effect prefab under this slot or the formation
 * container and start its Fade in a given mode, and most of them return early when another tab is
 * showing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Text;

public class BattleSlot : MonoBehaviour
{
    /// <summary>
    /// The combatant shown here, set to null by ClearBattleSlot. SetStatus, UpdateBuff,
    /// SetCharImage and the effect methods use it without a null check, so they must only run while
    /// a character is bound.
    /// </summary>
    public Character character;
    /// <summary>
    /// Parent for hero skill and attack effects, so those prefabs are placed under the formation
    /// container instead of under this slot.
    /// </summary>
    public Transform formationContainer;
    public Image charImage;
    public Slider hpBar;
    public Image classImage;
    /// <summary>
    /// SetStatus writes indexes 0 to 2 directly, so this array needs at least three entries.
    /// </summary>
    public Image[] statusImage;//0 top, 1 right, 2 left
    public TextMeshProUGUI extraStatusText;
    public TextMeshProUGUI timerText;
    /// <summary>
    /// Hidden by Dead and Flee for enemies, and shown again by AddCharacter.
    /// </summary>
    public GameObject actionGuageBackground;
    public Image actionGuage;
    public Image targetedImage;

    public GameObject effectPrefab;
    public GameObject damagePrefab;

    /// <summary>
    /// UpdateBuff writes indexes 0 to 2 of this array and of both arrow arrays, so each needs at
    /// least three entries.
    /// </summary>
    public Image[] buffImage;//0 top, 1 right, 2 left
    public Image[] buffUpArrows;//0 top, 1 right, 2 left
    public Image[] buffDownArrows;//0 top, 1 right, 2 left
    public TextMeshProUGUI extraBuffText;

    /// <summary>
    /// Counts drawn on the last rebuild. UpdateBuff and SetStatus redraw their icons only when the
    /// live count differs from these values.
    /// </summary>
    int numberOfBuffs;
    int numberOfStatusEffects;

    /// <summary>
    /// Its GameObject name is the key under which BuildTooltip stores this slot's tooltip, and the
    /// stance panel methods switch its sprite between open and close.
    /// </summary>
    public Image infoButton;


    [Header("DPS Stuff")]
    public Transform dpsContainer;
    public TMP_Text dpsText;

    [Header("XP Display Stuff")]
    public Transform xpBox;
    public TMP_Text xpText;
    public Slider xpSlider;
    public Transform levelUpBox;

    public GameManager GM;

    //combat actions
    private Sprite weaponImage;

    [Header("Cached Images")]
    public Sprite waitingForTurn;
    public Sprite casting;
    public Sprite attacking;
    public Sprite defending;
    public Sprite usingItem;
    public Sprite waiting;
    public Sprite fleeing;
    public Sprite open;
    public Sprite close;
    public Sprite locked;
    /// <summary>
    /// Dead picks one entry at random, so the array must not be empty.
    /// </summary>
    public Sprite[] deadImage;
    public Sprite fledImage;

    [Header("Stance Panel")]
    public GameObject stancePanel;
    public Image currentStanceImage;
    public TextMeshProUGUI currentStaceTime;
    public Image[] availableStanceImages;
    /// <summary>
    /// While true, UpdateSlot refreshes the stance timer and cooldowns and GenerateAttackFade is
    /// skipped. ToggleStancePanel also reads this flag on the other hero slots.
    /// </summary>
    bool stancePanelOpen;
    public Transform itemCooldownOverlay;
    public TextMeshProUGUI itemCooldownText;
    public Image[] skillImages;
    /// <summary>
    /// Indexed in step with skillImages and skillCooldownText by UpdateSkills, counting only
    /// equipped skills with a positive id.
    /// </summary>
    public Transform[] cooldownOverlay;
    public TextMeshProUGUI[] skillCooldownText;

    [Header("Monster Info Box")]
    public Transform enemyInfoBox;
    public TextMeshProUGUI enemyNameText;
    public TextMeshProUGUI enemyAttText;
    public TextMeshProUGUI enemyDefText;

    [Header("Tracking rotation of attack sprite")]
    bool rotate;

    public void Update()
    {
        // Outside combat or on another tab the gauge is emptied, so a stale fill is not left
        // behind.
        if(GM.combat.inCombat && GM.currentTab == GM.exploreGroup)
        {
            UpdateActionGuage();
        }
        else
        {
            actionGuage.fillAmount = 0;
        }
    }

    public void AddCharacter(Character character)
    {
        // Makes the slot visible again, since ClearBattleSlot hides it when a character leaves.
        CustomFunctions.ShowObject(this.gameObject, 0, false);
        this.character = character;
        SetCharImage();
        SetBars();
        actionGuage.fillAmount = 0;
        actionGuageBackground.SetActive(true);
        // 99 differs from any small count, so the first UpdateBuff and SetStatus after binding
        // always rebuild their icons.
        numberOfBuffs = 99;
        numberOfStatusEffects = 99;

        // The slot can be reused, so the tint and the parts hidden by an earlier dead or fled
        // occupant are restored here.
        charImage.color = Color.white;
        hpBar.gameObject.SetActive(true);
        actionGuageBackground.SetActive(true);
        infoButton.gameObject.SetActive(true);

        // These run after SetCharImage, so the dead or fled sprite replaces the normal portrait.
        if(character.status == CombatStatus.dead)
        {
            Dead();
        }

        if(character.status == CombatStatus.fled)
        {
            Flee();
        }

        if(character.type == CombatantType.Enemy)
        {
            enemyInfoBox.gameObject.SetActive(true);
            enemyNameText.text = character.name;
            // Attack and defence are shown as averages formatted from the damage and block values.
            enemyAttText.text = DisplayConversions.FormatDamageAverage(character.damage);
            enemyDefText.text = DisplayConversions.FormatDamageAverage(character.block);
        }
        // Picks the gauge sprite for the current status and draws its fill.
        SetGuage();
    }

    public void UpdateSlot()
    {
        if (GM.currentTab != GM.exploreGroup) return;

        if(character == null)
        {
            ClearBattleSlot();
            return;
        }

        // A character with id 0 is treated the same as no character, and the slot is cleared.
        if(character.id == 0)
        {
            ClearBattleSlot();
            return;
        }

        if (character.status == CombatStatus.fled)
        {
            // A fled combatant is not refreshed, so the fled sprite and the parts that Flee hid
            // stay as they are.
            return;
        }
        
        SetBars();
        SetStatus();
        UpdateRezTimer();
        UpdateBuff();
        BuildTooltip();

        // The live stance values are only needed while this hero's stance panel is showing.
        if(stancePanelOpen && character.type == CombatantType.Hero)
        {
            Hero h = character.ConvertToHero();
            currentStaceTime.text = DisplayConversions.FormatTimeWithColons(h.GetStance(h.currentBattleStance).currentDuration);

            if(h.itemCooldownTimer <= 0)
            {
                itemCooldownOverlay.gameObject.SetActive(false);
            }
            else
            {
                itemCooldownOverlay.gameObject.SetActive(true);
                // The raw timer is scaled by the stance's item cooldown factor. For example, a
                // timer of 10 with a factor of 0.5 shows "5", and "n0" rounds to whole numbers.
                itemCooldownText.text = (h.itemCooldownTimer * h.stanceData.itemCooldown).ToString("n0");
            }

            UpdateSkills();
        }
    }

    public void BuffTrigger(GlobalModTypes effect)
    {
        if (GM.currentTab != GM.exploreGroup) return;

        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.StartFade(GM, true, FadeMode.buff);

        prefab.GetComponent<Image>().sprite = CustomFunctions.GetGlobalModIcon(effect);
        UpdateBuff();
    }

    /// <summary>
    /// Appends one line describing a buff to the given builder and returns that same builder. A
    /// modAmount below 1 is a penalty and is wrapped in red, so 0.8 appears red while 1.2 does not.
    /// </summary>
    public StringBuilder BuildBuffTooltip(Buff buff, StringBuilder builder)
    {
        builder.Append(CustomFunctions.GetGlobalModDescription(buff.buff)).Append(": ");

        if (buff.modAmount < 1)
        {
            builder.Append("<color=red>");
        }
        builder.Append(DisplayConversions.FormatBonusForDisplay(buff.buff, buff.modAmount, UpgradeDisplayType.xMultiplier, 2));
        if (buff.modAmount < 1)
        {
            builder.Append("</color>");
        }

        // A buff counted in battles shows the number of battles left with a plural suffix.
        // Otherwise it shows the seconds left with no decimals, so 12.6 becomes "13s".
        if (buff.battlesRemaining > 0)
        {
            builder.Append(" for ").Append(buff.battlesRemaining).Append(" more battle")
                .AppendLine(CustomFunctions.PluralOrNot(buff.battlesRemaining));
        }
        else
        {
            //leftover time
            builder.Append(" for ").Append(buff.buffDuration.ToString("F0")).AppendLine("s");
        }
        return builder;
    }

    /// <summary>
    /// Rebuilds the whole tooltip each time UpdateSlot runs and overwrites the entry stored under
    /// the info button's name.
    /// </summary>
    public void BuildTooltip()
    {
        if (character == null) return;

        StringBuilder builder = new StringBuilder();

        //name
        builder.Append("<u><smallcaps><size=24>").Append(character.name);
        if(character.type == CombatantType.Hero) builder.Append(" - Level " + character.ConvertToHero().level);
        builder.AppendLine("</size></smallcaps></u>");


        //hp
        if(character.status == CombatStatus.dead && character.type == CombatantType.Hero)
        {
            builder.AppendLine ("<size=26>Mostly Dead</size>");
        }
        else if(character.status == CombatStatus.dead)
        {
            builder.AppendLine("<size=26>Dead</size>");
        }
        else if (character.status == CombatStatus.fled)
        {
            builder.AppendLine("<size=26>Ran Away</size>");
        }
        else
        {
            Stat maxHp = character.GetStat(Stats.maxHP);
            builder.Append("HP: ").Append(maxHp.amountLeft.ToString("n0"))
            .Append(" / ").AppendLine (maxHp.calculatedValue.ToString("n0"));

            //castbar
            if(GM.combat.inCombat)
            {
                // battleTimer is the full interval between actions, with two decimals, and it is
                // listed only during combat.
                builder.Append("Acts Every ").Append(character.battleTimer.ToString("F2")).AppendLine("s");
            }

            //status
            foreach(StatusEffect e in character.statusEffects)
            {
                builder.Append(e.GetToolTipDisplayText()).Append(" for ");
                builder.AppendLine(e.durationLeft.ToString("n0") + "s");
            }

            //buffs
            foreach(Buff b in character.buffs)
            {
                builder = BuildBuffTooltip(b, builder);
            }
        }
        GM.tooltipPopup.tooltips[infoButton.name] = builder.ToString();
    }

    public void Canx()
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "CANX";
        f.StartFade(GM, true, FadeMode.canx, 0.2f);
        // The action was cancelled, so the gauge sprite is set again to match the character's
        // current status.
        SetGuage();
    }

    public void CastSkill(SkillData data)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        Fade f;
        // Hero skill effects appear over the formation container and enemy skill effects over this
        // slot. Both branches assign f, which the boss check below needs.
        if (character.type == CombatantType.Hero)
        {
            GameObject prefab = GenerateEffectPrefab(formationContainer);
            f = prefab.GetComponent<Fade>();
            f.fadingText.text = data.skillName;
            f.StartFade(GM, true, FadeMode.skill);

            prefab.GetComponent<Image>().sprite = data.icon;
        }
        else
        {
            GameObject prefab = GenerateEffectPrefab(this.transform);
            f = prefab.GetComponent<Fade>();
            f.fadingText.text = data.skillName;
            f.StartFade(GM, true, FadeMode.skill);

            prefab.GetComponent<Image>().sprite = data.icon;
        }

        //story line bosses get bigger effects
        if (character.enemyType == EnemyType.boss || character.enemyType == EnemyType.miniboss)
        {
            f.grow = true;
            f.growShrinkRate = 0.4f;
            f.fadingDelayLeft = 0.4f;
        }
        SetGuage();
    }

    public void ChangeStance(int stanceID)
    {
        Hero h = character.ConvertToHero();
        // Non-heroes have no stances. A null result here ends the call.
        if(h == null)
        {
            return;
        }

        // The current stance must have run for at least 60 on its duration counter, which the
        // message treats as a minute, before it can change.
        if(h.GetStance(h.currentBattleStance).currentDuration < 60)
        {
            GM.PopUpMessage("You have to be in a stance for at least a minute to change");
            return;
        }

        character.ConvertToHero().ChangeBattleStance(stanceID, GM);
        HideStancePanel();
        
        GameObject prefab = GenerateEffectPrefab();
        // The icon is loaded after ChangeBattleStance, so it shows the new stance by its enum
        // name.
        prefab.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Battle/Stance/"+character.ConvertToHero().currentBattleStance);
        Fade f = prefab.GetComponent<Fade>();
        f.StartFade(GM, true, FadeMode.stance, 0);
        f.growShrinkRate = 0.8f;
    }
    public void CleanseStatus()
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "Cleansed";
        f.StartFade(GM, false, FadeMode.cleanse);
    }

    public void ClearBattleSlot()
    {
        // Methods that guard against a null character, such as Untargeted, SetGuage and
        // BuildTooltip, become no-ops afterwards.
        character = null;
        CustomFunctions.HideObject(this.gameObject, 0, false);
    }

    public void CooldownItem()
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.StartFade(GM, true, FadeMode.cooldownItem, 0.2f);
    }
    public void CooldownSkill(double amount)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        // A positive amount uses the good cooldown mode. Zero or a negative amount uses the bad
        // one.
        if (amount > 0)
        {
            f.StartFade(GM, true, FadeMode.cooldownGood, 0.2f);
        }
        else
        {
            f.StartFade(GM, true, FadeMode.cooldownBad, 0.2f);
        }
    }

    public void Crit(double damage)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        // Damage below 1 shows as "<1" instead of rounding down to 0, so a hit never looks like it
        // did nothing.
        if (damage < 1)
        {
            f.fadingText.text = "<1";
        }
        else
        {
            f.fadingText.text = DisplayConversions.ConvertNumberForDisplay(damage);
        }

        f.StartFade(GM, false, FadeMode.crit);
        f.FadingImage.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    public void Damaged(double damage, Element element)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        // Damage numbers use the separate bubble prefab and not the general effect prefab.
        GameObject prefab = GenerateDamageBubblePrefab();
        Fade f = prefab.GetComponent<Fade>();

        if (damage < 1)
        {
            f.fadingText.text = "<1";
        }
        else
        {
            f.fadingText.text = DisplayConversions.ConvertNumberForDisplay(damage);
        }
        f.StartFade(GM, false, FadeMode.hit);

        // The element icon lives in extraFadingImages[0]. It is hidden for elementless hits and
        // otherwise loaded by the element's name.
        if(element == Element.none)
        {
            f.extraFadingImages[0].gameObject.SetActive(false);
        }
        else
        {
            f.extraFadingImages[0].sprite = Resources.Load<Sprite>("Icons/Elements/"+element);
        }        
        f.FadingImage.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

        


    }
    public GameObject GenerateDamageBubblePrefab()
    {
        // Instantiated with no parent, the world position equals the local position. SetParent
        // with worldPositionStays false keeps it, so the bubble sits at (0, 0, 1) relative to this
        // slot.
        Vector3 offset = new Vector3(0, 0, 1);
        GameObject prefab = Instantiate(damagePrefab, offset, Quaternion.identity);
        prefab.transform.SetParent(this.transform, false);
        return prefab;
    }
    public void Dead()
    {
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.fadingText.text = "";
        f.StartFade(GM, true, FadeMode.dead);

        // This clears the status list on the character itself, not only the icons, and SetStatus
        // then hides the icons.
        character.statusEffects.Clear();
        SetStatus();
        actionGuage.fillAmount = 0;
        int r = deadImage.Length;
        int o = Random.Range(0, r);
        charImage.sprite = deadImage[o];

        // The overkill label replaces the empty text already passed to StartFade. A dead enemy
        // also loses its info box and gauge and is untargeted, so it cannot remain the combat
        // target.
        if (character.type == CombatantType.Enemy)
        {
            if (character.Overkilled())
            {
                f.fadingText.text = "<color=red><b>OVERKILL</b></color>";
            }
            enemyInfoBox.gameObject.SetActive(false);
            actionGuageBackground.SetActive(false);
            Untargeted();
        }
    }

    public void DefendRoamerClicked(GlobalModTypes type)
    {
        GameObject prefab = GenerateEffectPrefab();
        prefab.GetComponent<Image>().sprite = CustomFunctions.GetGlobalModIcon(type);
        Fade f = prefab.GetComponent<Fade>();
        f.StartFade(GM, true, FadeMode.stance, 0);
        f.growShrinkRate = 0.8f;
        f.fadingText.text = "";
    }

    public void Delayed(float amount)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = amount.ToString("F1")+"s";
        f.StartFade(GM, true, FadeMode.delay);
    }
    public void Deflect()
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.StartFade(GM, false, FadeMode.status, 0.2f);
        f.FadingImage.sprite = Resources.Load<Sprite>("Icons/Bonuses/chanceDeflect");
    }


    public void Explode(double damage)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();

        f.fadingText.text = damage.ToString("F0");
        f.StartFade(GM, true, FadeMode.explode, 0.2f);
    }

    public void Flee()
    {
        // Sets the status on the character itself, which makes UpdateSlot stop refreshing this
        // slot.
        character.status = CombatStatus.fled;
        charImage.sprite = fledImage;

        if (character.type == CombatantType.Enemy)
        {
            enemyInfoBox.gameObject.SetActive(false);
            actionGuageBackground.SetActive(false);
            Untargeted();
            // A fled enemy is also added to the active battle's run-away hold list.
            GM.adventureMgr.activeEvent.battle.runAwayCharHoldList.Add(character);
        }
    }

    public void GenerateAttackFade()
    {
        if (GM.currentTab != GM.exploreGroup) return;
        // Attacks draw no effect while the stance panel covers the slot.
        if (stancePanelOpen) return;
        
        GameObject prefab = GenerateEffectPrefab(formationContainer);
        //swinging weapons
        if (rotate)
        {
            prefab.transform.Rotate(0f, 180f, 0f);
        }
        rotate = !rotate;

        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        //set pop up image based on weapon

        f.StartFade(GM, true, FadeMode.attack, 0);
        prefab.GetComponent<Image>().sprite = weaponImage;

        //turret zooming across screen
        if(character.type == CombatantType.Turret)
        {
            // Turret attacks float to the left across the screen.
            f.floatLeft = 1;
        }
    }

    public GameObject GenerateEffectPrefab(Transform tform = null)
    {
        if (tform == null)
        {
            // By default effects are parented to this slot. GenerateDamageBubblePrefab describes
            // the local (0, 0, 1) placement.
            tform = this.transform;
        }
        Vector3 offset = new Vector3(0, 0, 1);
        GameObject prefab = Instantiate(effectPrefab, offset, Quaternion.identity);
        prefab.transform.SetParent(tform, false);
        return prefab;
    }

    public void Healed(double amount)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = amount.ToString("F0");
        f.StartFade(GM, true, FadeMode.heal);
    }

    public void HideStancePanel()
    {
        // The third argument comes from the player's leanTween setting, which the show and hide
        // calls here all pass in.
        CustomFunctions.HideObject(stancePanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        infoButton.sprite = open;
        stancePanelOpen = false;
    }

    public void HideXpGain()
    {        
        CustomFunctions.HideObject(xpBox.gameObject, 0.33f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // The level-up box is hidden at once and not tweened.
        levelUpBox.gameObject.SetActive(false);
    }

    public void Dodged()
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.StartFade(GM, false, FadeMode.dodge, 0.2f);
    }

    public void PassiveTrigger(ClassData data, int which)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = data.passives[which].name;
        f.StartFade(GM, true, FadeMode.skill);

        // Passive icons are found by the class id and the passive's index, joined by an
        // underscore.
        prefab.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Classes/Passives/" + data.id+"_"+which);
    }

    public void ResetActionGuage()
    {
        actionGuage.fillAmount = 0;
    }

    public void Rez()
    {
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.StartFade(GM, true, FadeMode.rez);
        // Puts the normal portrait back in place of the dead sprite.
        SetCharImage();
    }

    public void SetCharImage()
    {
        // Only heroes and enemies get images. Other types, such as turrets, keep whatever sprite
        // the slot already had.
        if(character.type == CombatantType.Hero)
        {
            Hero h = character.ConvertToHero();
            charImage.sprite = Resources.Load<Sprite>("Avatars/" + h.avatar);
            classImage.sprite = Resources.Load<Sprite>("Icons/Classes/" + h.currentClass.id);
        }
        else if(character.type == CombatantType.Enemy)
        {
            charImage.sprite = Resources.Load<Sprite>("Enemies/" + character.enemyID);
        }
    }
    public void SetStatus()
    {
        // Icons are rebuilt only when the number of effects has changed. A change of effect type
        // with the same count is not redrawn here, although StatusTrigger calls this as well.
        if (numberOfStatusEffects != character.statusEffects.Count)
        {
            //fancy symbols
            int i = 0;
            foreach (StatusEffect se in character.statusEffects)
            {
                // At most three icons are shown. The loop keeps counting past three so that i ends
                // at the full count.
                if (i < 3)
                {
                    CustomFunctions.ShowObject(statusImage[i].gameObject, 0, false);
                    statusImage[i].sprite = Resources.Load<Sprite>("Icons/Status/"+character.statusEffects[i].statusEffect);
                }
                i++;
            }
            // Icon positions from the count up to index 2 are hidden. With zero effects, all three
            // are hidden.
            for (int p = i; p <= 2; p++)
            {
                CustomFunctions.HideObject(statusImage[p].gameObject, 0, false);
            }

            int amount = character.statusEffects.Count;
            // Effects beyond three become a counter. For example, 5 effects show three icons and
            // "+2".
            if (amount > 3)
            {
                extraStatusText.text = "+" + (amount - 3).ToString("n0");
            }
            else
            {
                extraStatusText.text = "";
            }
        }
        numberOfStatusEffects = character.statusEffects.Count;
    }
    public void SetBars()
    {
        //update hp bar
        hpBar.value = (float)(character.GetStat(Stats.maxHP).CurrentPercentage());
    }

    public void SetGuage()
    {
        if (character == null) return;
        // Dead and fled have no case here, so the sprite stays unchanged for them, and
        // UpdateActionGuage empties the fill.
        switch (character.status)
        {
            case CombatStatus.waitingForTurn: //build up action bar
                actionGuage.sprite = waitingForTurn;
                break;
            case CombatStatus.attacking:
                actionGuage.sprite = attacking;
                break;
            case CombatStatus.casting:
                actionGuage.sprite = casting;
                break;
            case CombatStatus.fleeing:
                actionGuage.sprite = fleeing;
                break;
            case CombatStatus.usingItem:
                actionGuage.sprite = usingItem;
                break;
            case CombatStatus.waiting: //behind enemies
                actionGuage.sprite = waiting;
                break;
        }
        UpdateActionGuage();
    }
    public void SetWeaponImage(Sprite image)
    {
        weaponImage = image;
    }

    public void ShowDps(bool show)
    {
        if (show)
        {
            dpsContainer.gameObject.SetActive(true);
        }
        else
        {
            dpsContainer.gameObject.SetActive(false);
        }
    }

    public void ShowStancePanel()
    {
        // The info tooltip is hidden first so that it does not stay open over the panel.
        GM.tooltipPopup.HideInfo();
        CustomFunctions.ShowObject(stancePanel, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
        infoButton.sprite = close;
        stancePanelOpen = true;

        StanceData sd = StanceData.GetStanceData(character.ConvertToHero().currentBattleStance);
        int currentStanceID = sd.stanceID;
        currentStanceImage.sprite = sd.stanceImage;
        GM.tooltipPopup.tooltips[currentStanceImage.name] = "<size=22>" + sd.displayName + " </size>\n" + sd.desc;

        Hero h = character.ConvertToHero();
        // Stance buttons are indexed by stance id, so every id in battleStances must be a valid
        // index into availableStanceImages.
        foreach (Stance s in h.battleStances)
        {
            if (s.unlocked)
            {
                sd = StanceData.GetStanceData(s.id);
                availableStanceImages[s.id].sprite = sd.stanceImage;
                GM.tooltipPopup.tooltips[availableStanceImages[s.id].name] = "<size=22>" + sd.displayName + "</size>\n" 
                    + sd.desc + "\n\n<b>Change Bonus</b>: " + sd.changeEffect;
                // The stance already in use cannot be clicked. Locked stances show the locked
                // sprite, have an empty tooltip and cannot be clicked either.
                if (s.id != currentStanceID)
                {
                    availableStanceImages[s.id].GetComponent<Button>().interactable = true;
                }
                else
                {
                    availableStanceImages[s.id].GetComponent<Button>().interactable = false;
                }
            }
            else
            {
                availableStanceImages[s.id].sprite = locked;
                GM.tooltipPopup.tooltips[availableStanceImages[s.id].name] = "";
                availableStanceImages[s.id].GetComponent<Button>().interactable = false;
            }
        }

        //skill buttons
        
        int index = 0;
        // Equipped skills with a positive id are packed into consecutive images. A skill with no
        // data is hidden but still uses up its index, so UpdateSkills stays aligned.
        foreach(Skill s in h.equippedSkills)
        {
            if(s.id > 0)
            {
                SkillData data = GM.skillDB.GetSkillData(s.id);
                if (data != null)
                {
                    skillImages[index].gameObject.SetActive(true);
                    skillImages[index].sprite = data.icon;
                }
                else
                {
                    skillImages[index].gameObject.SetActive(false);
                }
                index++;
            }
        }

        // The rest of the six skill images are hidden, so skillImages needs six entries.
        for(int i = index; i < 6; i++)
        {
            skillImages[i].gameObject.SetActive(false);
        }
    }

    public void ShowXpGain()
    {
        Hero h = character.ConvertToHero();
        CustomFunctions.ShowObject(xpBox.gameObject, 0.33f, GM.player.settings.IsEnabled(SettingType.leanTween));
        xpText.text = DisplayConversions.Display_KMBT(h.lastExpAmountGained);
        CustomFunctions.SetExpBar(xpSlider, h.expLast, h.expNext, h.exp, false, false);
        // The flag is cleared once the box has been shown, so a single level-up shows the box only
        // once.
        if (h.leveledUp)
        {
            levelUpBox.gameObject.SetActive(true);
            h.leveledUp = false;
        }
    }

    public void SplashDamage(double damage)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = damage.ToString("F0");
        f.StartFade(GM, false, FadeMode.splash);
    }

    public void StatusTrigger(StatusEffects effect)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.StartFade(GM, true, FadeMode.status);

        prefab.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Status/" + effect);
        // The icon row is refreshed in case the new effect changed the count.
        SetStatus();
    }

    public void StatusResist(StatusEffects effect)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "RESISTED!";
        f.StartFade(GM, true, FadeMode.dead);

        prefab.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Status/" + effect);
    }

    public void SwitchToHeroDetails()
    {
        HideStancePanel();
        GM.ChangeTabs(GM.heroesGroup);
        // The hero is selected after the tab change and before the details panel switches to
        // "overview".
        GM.heroMgr.selectedHero = character.ConvertToHero();
        GM.heroMgr.SwitchHeroDetailsPanel("overview");
    }

    public void TalentTrigger(int talentID)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.StartFade(GM, true, FadeMode.skill);

        prefab.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Talents/" + talentID);
    }

    public void Targeted()
    {
        targetedImage.gameObject.SetActive(true);
        // Only an enemy can be targeted. The flag on the enemy and the combat manager's current
        // target are set together.
        character.ConvertToEnemy().targeted = true;
        GM.combat.currentTargetedEnemy = character.ConvertToEnemy();
    }

    public void TargetMe()
    {
        if(character.type == CombatantType.Enemy && character.status != CombatStatus.dead && character.status != CombatStatus.fled)
        {
            // Clicking an enemy that is already targeted removes the target instead.
            if (character.ConvertToEnemy().targeted)
            {
                Untargeted();
                return;
            }

            //untarget other enemies
            if(GM.adventureMgr.activeEvent.eventType == EventType.enemies)
            {
                foreach(BattleSlot slot in GM.exploreUI.enemyBattleSlots)
                {
                    slot.Untargeted();
                }
            }
            else if(GM.adventureMgr.activeEvent.eventType == EventType.boss)
            {
                foreach(BattleSlot slot in GM.exploreUI.bossBattleSlots)
                {
                    slot.Untargeted();
                }
            }
            // Quest progress counts each new target, not untargeting clicks.
            GM.player.quester.ApplyQuestProgress(QuestType.targetEnemies, 1);
            Targeted();
        }        
    }

    public void Thorns()
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = "";
        f.StartFade(GM, true, FadeMode.thorns);
    }

    public void ToggleStancePanel()
    {
        if (!stancePanelOpen)
        {
            //close other panels
            foreach (BattleSlot slot in GM.exploreUI.heroBattleSlots)
            {
                if (slot.stancePanelOpen)
                {
                    slot.HideStancePanel();
                }
            }

            ShowStancePanel();
        }
        else
        {
            HideStancePanel();
        }
    }

    public void Untargeted()
    {
        if(character == null)
        {
            return;
        }
        targetedImage.gameObject.SetActive(false);
        character.ConvertToEnemy().targeted = false;
        // The combat target is cleared only when it points at this enemy, so untargeting other
        // slots leaves a different target in place.
        if (GM.combat.currentTargetedEnemy == character.ConvertToEnemy())
        {
            GM.combat.currentTargetedEnemy = null;
        }
    }

    public void UpdateActionGuage()
    {
        if (character == null) return;
        if(character.status == CombatStatus.dead || character.status == CombatStatus.fled)
        {
            actionGuage.fillAmount = 0;
            return;
        }

        // While waiting, the fill is 1 minus curBattleTimer divided by battleTimer. With a timer
        // of 2 and a current value of 0.5, the fill is 0.75 and white.
        if (character.status == CombatStatus.waitingForTurn)
        {
            if (character.curBattleTimer <= character.battleTimer)
            {
                actionGuage.color = Color.white;
                actionGuage.fillAmount = 1 - character.curBattleTimer / character.battleTimer;
            }
            else
            {
                actionGuage.color = Color.red;
                actionGuage.fillAmount = 2 - character.curBattleTimer / character.battleTimer;
            }           
        }
        else
        {
            // Any other status measures actionDelay against actionDelayMax in the same way,
            // including the red overrun.
            if (character.actionDelay <= character.actionDelayMax)
            {
                actionGuage.color = Color.white;
                actionGuage.fillAmount = 1 - character.actionDelay / character.actionDelayMax;
            }
            else
            {
                actionGuage.color = Color.red;
                actionGuage.fillAmount = 2 - character.actionDelay / character.actionDelayMax;
            }
        }

    }

    public void UpdateAttackSprite()
    {
        Hero h = character.ConvertToHero();        
        Equipment equipment = h.GetEquipped(GM, EquipSlot.weapon);
        // No weapon, or a weapon with an id of 0 or less, falls back to the fist sprite.
        if(equipment == null)
        {
            weaponImage = GM.exploreUI.noWeaponFist;
            return;
        }

        if (equipment.id > 0)
        {
            weaponImage = equipment.GetData().image;
        }
        else       
        {
            weaponImage = GM.exploreUI.noWeaponFist;
        }
    }

    public void UpdateBuff()
    {
        // Buff icons are rebuilt only when the buff count changes, on the same rules as SetStatus.
        if (numberOfBuffs != character.buffs.Count)
        {
            int i = 0;
            foreach(Buff b in character.buffs)
            {
                if (i <= 2)
                {
                    CustomFunctions.ShowObject(buffImage[i].gameObject, 0, false);
                    buffImage[i].sprite = CustomFunctions.GetGlobalModIcon(character.buffs[i].buff);
                    // An up arrow means modAmount is above 1. Exactly 1 or anything lower shows
                    // the down arrow.
                    if (b.modAmount > 1)
                    {
                        CustomFunctions.ShowObject(buffUpArrows[i].gameObject, 0, false);
                        CustomFunctions.HideObject(buffDownArrows[i].gameObject, 0, false);
                    }
                    else
                    {
                        CustomFunctions.HideObject(buffUpArrows[i].gameObject, 0, false);
                        CustomFunctions.ShowObject(buffDownArrows[i].gameObject, 0, false);
                    }
                }
                i++;
            }
            for (int p = i; p <= 2; p++)
            {
                CustomFunctions.HideObject(buffImage[p].gameObject, 0, false);
            }

            int amount = character.buffs.Count;
            // Buffs beyond three become a counter. For example, 4 buffs show three icons and "+1".
            if (amount > 3)
            {
                extraBuffText.text = "+" + (amount - 3).ToString("n0");
            }
            else
            {
                extraBuffText.text = "";
            }
        }
        numberOfBuffs = character.buffs.Count;

    }

    public void UpdateDps()
    {
        if (character == null) return;
        if (character.type == CombatantType.Hero)
        {
            // DPS is the hero's combat damage divided by the active battle's duration. Zero damage
            // shows "0" without dividing.
            if (character.ConvertToHero().curCombatDamage > 0)
            {
                dpsText.text = DisplayConversions.Display_KMBT(character.ConvertToHero().curCombatDamage / GM.adventureMgr.activeEvent.battle.duration);
            }
            else
            {
                dpsText.text = "0";
            }
        }
    }

    public void UpdateRezTimer()
    {
        if (character.type == CombatantType.Hero)
        {
            // The revive countdown shows only while rezTimer is positive and is blank otherwise.
            if (character.rezTimer > 0)
            {
                timerText.text = DisplayConversions.FormatTimeInSeconds(character.rezTimer);
            }
            else
            {
                timerText.text = "";
            }
        }        
    }

    public void UpdateSkills()
    {
        Hero h = character.ConvertToHero();
        int index = 0;

        // Uses the same packing as ShowStancePanel, where only skills with a positive id take an
        // index, so overlays match their icons.
        foreach(Skill s in h.equippedSkills)
        {
            if(s.id > 0)
            {
                if(s.coolDown > 0)
                {
                    cooldownOverlay[index].gameObject.SetActive(true);
                    // The cooldown is scaled by the stance's skill cooldown factor, as with the
                    // item cooldown in UpdateSlot.
                    skillCooldownText[index].text = (s.coolDown * h.stanceData.skillCooldown).ToString("n0");
                }
                else
                {
                    cooldownOverlay[index].gameObject.SetActive(false);
                }
                index++;
            }
        }        
    }

    public void UseItem(ItemData data)
    {
        if (GM.currentTab != GM.exploreGroup) return;
        GameObject prefab = GenerateEffectPrefab();
        Fade f = prefab.GetComponent<Fade>();
        f.fadingText.text = data.name;
        f.StartFade(GM, true, FadeMode.skill);

        prefab.GetComponent<Image>().sprite = data.image;
        // Using an item can change the status, so the gauge sprite is set again.
        SetGuage();
    }

}
