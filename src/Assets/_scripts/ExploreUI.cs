/*
 * Connects combat logic to the exploration screen. It fills fixed arrays of hero, enemy, boss and
 * combat-helper slot widgets from the GameManager's active party and battle. It also forwards
 * per-character events such as damage, healing, delay, cancel, skill cooldown and thorns to the
 * slot that shows that character. The Populate methods write each character's battleSlot index as
 * they fill slots, and Thorns later indexes the arrays with that value, so a Populate call must
 * run first for the current battle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ExploreUI : MonoBehaviour
{
    public Transform exploreHeroesBox;
    public Transform monsterEventPanel;
    public GameManager GM;
    public TooltipPopup toolTipPopup;
    public Inventory inventoryScript;
    /// <summary>
    /// Populate loops index these in party or battle order, and their clearing loops run to fixed
    /// ends, so hero slots need at least five entries and enemy slots at least seven.
    /// </summary>
    public BattleSlot[] heroBattleSlots, enemyBattleSlots, bossBattleSlots;
    [Header("Mini Hero Slots")]
    public MiniHeroSlot[] miniHeroSlots;
    public TextMeshProUGUI noExplorersText;
    public CombatHelperSlot[] combatHelperSlots;
    public Transform combatHelpersPanel;
    public Sprite noWeaponFist;

    public void CanxCharacter(Character character)
    {
        character.GetBattleSlot(this).Canx();
    }

    public void DamageCharacter(Character character, double damage, int crit, Element element = Element.none)
    {
        // A crit level of 3 or more uses the critical-hit display instead of the normal one. For
        // example, crit 2 goes to Damaged with its element, while crit 3 goes to Crit and the
        // element is not passed on.
        if (crit >= 3)
        {
            character.GetBattleSlot(this).Crit(damage);
        }
        else
        {
            character.GetBattleSlot(this).Damaged(damage, element);
        }
    }

    public void DelayCharacter(Character character, float duration)
    {
        character.GetBattleSlot(this).Delayed(duration);
    }

    public void HealCharacter(Character character, double amount)
    {
        character.GetBattleSlot(this).Healed(amount);
    }

    public void PopulateEnemies()
    {
        int i = 0;
        foreach (Enemy e in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            // Stores the slot index on the enemy so that Thorns can reach this slot directly
            // later.
            e.battleSlot = i;
            enemyBattleSlots[i].AddCharacter(e);
            i++;
        }
        // Enemy slots after the last enemy, up to index 6, are emptied and their info-button
        // tooltip blanked; with three enemies, slots 3 to 6 are cleared.
        for (; i < 7; i++)
        {
            enemyBattleSlots[i].ClearBattleSlot();
            toolTipPopup.tooltips[enemyBattleSlots[i].infoButton.name] = "";
        }
    }

    public void PopulateCombatHelpers()
    {
        if (!GM.player.IsUnlocked(Unlocks.combatHelpers))
        {
            combatHelpersPanel.gameObject.SetActive(false);
            return;
        }
        combatHelpersPanel.gameObject.SetActive(true);
        // Only the last entry is dropped per call, so a list two over the limit is still one over
        // until the next call.
        if (GM.player.combatHelpers.Count > GM.combat.maxCombatHelpers)
            GM.player.combatHelpers.Remove(GM.player.combatHelpers[GM.player.combatHelpers.Count - 1]);

        //go through each combat helper and remove any improperly assigned
        List<Character> combatHelpersToRemove = new List<Character>();
        foreach (Character ch in GM.player.combatHelpers)
        {
            // Helpers of any type other than these four are kept without a check.
            if(ch.type == CombatantType.Animal)
            {
                if (ch.ConvertToAnimal() == null)
                    combatHelpersToRemove.Add(ch);
            }
            else if (ch.type == CombatantType.MedicTent)
            {
                if (ch.ConvertToMedicalTent() == null)
                    combatHelpersToRemove.Add(ch);
            }
            else if (ch.type == CombatantType.Turret)
            {
                if (ch.ConvertToTurret() == null)
                    combatHelpersToRemove.Add(ch);
            }
            else if(ch.type == CombatantType.Banner)
            {
                if (ch.ConvertToBanner() == null)
                    combatHelpersToRemove.Add(ch);
            }
        }
        // Removal waits until the scan is done because changing a List inside its own foreach
        // throws InvalidOperationException.
        foreach (Character ch in combatHelpersToRemove)
            GM.player.combatHelpers.Remove(ch);

        int i = 0;

        foreach (Character ch in GM.player.combatHelpers)
        {
            // Helpers with id 0 get no slot and do not advance i, so later helpers fill the gap.
            // They are queued on the same list and removed after this loop.
            if (ch.id == 0)
            {
                combatHelpersToRemove.Add(ch);
                continue;
            }
            combatHelperSlots[i].ClearSlot();
            combatHelperSlots[i].gameObject.SetActive(true);
            combatHelperSlots[i].LoadSlot(ch);
            i++;
        }
        foreach (Character ch in combatHelpersToRemove)
            GM.player.combatHelpers.Remove(ch);

        
        // Slots after the last helper, up to the helper limit and capped by the slot count, are
        // shown empty. With a limit of 3, five slots and one helper, slot 0 is loaded, slots 1 and
        // 2 show empty, and the next loop hides slots 3 and 4.
        for (; i < GM.combat.maxCombatHelpers; i++)
        {
            if (i >= combatHelperSlots.Length)
                break;
            combatHelperSlots[i].gameObject.SetActive(true);
            combatHelperSlots[i].ClearSlot();
        }
        

        for (; i < combatHelperSlots.Length; i++)
        {
            combatHelperSlots[i].gameObject.SetActive(false);
        }
    }

    public void PopulateHeroSlots()
    {
        int i = 0;
        foreach(Hero h in GM.adventureMgr.adventureParty.heroes)
        {
            h.battleSlot = i;
            heroBattleSlots[i].gameObject.SetActive(true);
            miniHeroSlots[i].LoadHero(h);
            heroBattleSlots[i].AddCharacter(h);
            heroBattleSlots[i].UpdateAttackSprite();
            i++;
        }
        // Up to five hero slots exist. Unused ones are cleared, hidden and have their tooltip
        // blanked; that tooltip is keyed by the slot's own name rather than an info button.
        for (; i < 5; i++)
        {
            miniHeroSlots[i].ClearHero();
            heroBattleSlots[i].ClearBattleSlot();
            toolTipPopup.tooltips[heroBattleSlots[i].name] = "";
            heroBattleSlots[i].gameObject.SetActive(false);
        }
        if (GM.adventureMgr.adventureParty.heroes.Count == 0)
            noExplorersText.gameObject.SetActive(true);
        else
            noExplorersText.gameObject.SetActive(false);

        // Helper slots are rebuilt whenever the hero slots are, so the helper panel follows the
        // party view.
        PopulateCombatHelpers();
    }

    public void ResetAllGuages()
    {
        foreach(BattleSlot hbs in heroBattleSlots)
        {
            hbs.SetGuage();
        }
    }

    public void CooldownCharacterSkills(Character character, double amount)
    {
        character.GetBattleSlot(this).CooldownSkill(amount);
    }

    public void PopulateMiniBoss()
    {
        int i = 0;
        foreach (Enemy e in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            e.battleSlot = i;
            bossBattleSlots[i].gameObject.SetActive(true);
            bossBattleSlots[i].AddCharacter(e);
            i++;
        }
        // Slots 1 and 2 are emptied after the loop, leaving slot 0 as the mini-boss slot that
        // UpdateMiniBoss refreshes on its own.
        bossBattleSlots[1].ClearBattleSlot();
        bossBattleSlots[2].ClearBattleSlot();
    }

    /// <summary>
    /// No slots are cleared here, so boss slots beyond the enemy count keep their earlier contents
    /// and visibility.
    /// </summary>
    public void PopulateBosses()
    {
        int i = 0;
        foreach (Enemy e in GM.adventureMgr.activeEvent.battle.battleEnemies)
        {
            e.battleSlot = i;
            bossBattleSlots[i].gameObject.SetActive(true);
            bossBattleSlots[i].AddCharacter(e);
            i++;
        }
    }

    public void ResetHeroActionGuages()
    {
        foreach (BattleSlot hbs in heroBattleSlots)
        {
            hbs.ResetActionGuage();
        }
    }

    public void Thorns(Character character)
    {
        // Heroes map to hero slots. Other characters go to enemy slots when their enemyType is
        // normal and to boss slots otherwise, using the battleSlot index set during population.
        if (character.type == CombatantType.Hero)
            heroBattleSlots[character.battleSlot].Thorns();
        else if (character.enemyType == EnemyType.normal)
            enemyBattleSlots[character.battleSlot].Thorns();
        else
            bossBattleSlots[character.battleSlot].Thorns();
    }

    public void UpdateAllEnemies()
    {
        foreach (BattleSlot hbs in enemyBattleSlots)
        {
            hbs.UpdateSlot();
        }
    }

    public void UpdateAllBosses()
    {
        foreach (BattleSlot hbs in bossBattleSlots)
        {
            hbs.UpdateSlot();
        }
    }

    public void UpdateAllHeroes()
    {
        foreach (BattleSlot hbs in heroBattleSlots)
        {
            // Empty hero slots are skipped here, while the enemy and boss refresh loops update
            // every slot.
            if (hbs.character != null)
                hbs.UpdateSlot();
        }
    }

    public void UpdateMiniHeroAvatars()
    {
        // Only slots that currently hold a hero get their avatar refreshed.
        foreach (MiniHeroSlot slot in miniHeroSlots)
            if (slot.hero != null)
                slot.SetAvatar();
    }

    public void UpdateMiniHeroes()
    {
        foreach (MiniHeroSlot slot in miniHeroSlots)
            slot.UpdateSlot();
    }

    public void UpdateMiniBoss()
    {
        bossBattleSlots[0].UpdateSlot();
    }
}
