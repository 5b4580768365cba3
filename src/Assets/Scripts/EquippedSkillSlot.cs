/*
 * Shows one equipped skill slot: icon, level, cooldown mask and tooltip, or an empty placeholder.
 * AddSkill treats a null skill or an id of 0 as empty and calls EmptySlot. EmptySlot stores a new
 * Skill instead of null, so later clicks and ShowUnequipButton still have an object to read. The
 * click handlers pass the stored skill to GM.skillMgr.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquippedSkillSlot : MonoBehaviour
{
    public GameManager GM;
    public int slot;
    public Skill skill;
    public SkillData data;
    public Image skillIcon;
    public Image skillLevelBackground;
    public TextMeshProUGUI skillLevel;
    public Transform cooldownMask;
    public TextMeshProUGUI cooldownText;
    public Button skillDetailsButton;
    public Button unequipSkillButton;
    public Sprite emptySlotImage;

    public void AddSkill(Skill skill)
    {
        if (skill == null)
        {
            EmptySlot();
            return;
        }

        if (skill.id == 0)
        {
            EmptySlot();
            return;
        }

        SetSkillData(skill);

        skillLevel.text = skill.level.ToString();

        // The mask shows only for a positive cooldown; "n0" formats it as a whole number with
        // group separators.
        if (skill.coolDown > 0)
        {
            cooldownMask.gameObject.SetActive(true);
            cooldownText.text = skill.coolDown.ToString("n0");
        }
        else
        {
            cooldownMask.gameObject.SetActive(false);
        }

        skillDetailsButton.interactable = true;
        // The tooltip is generated for the hero currently selected in the hero manager.
        GM.tooltipPopup.tooltips[skillIcon.name] = skill.GenerateTooltip(data, GM, GM.heroMgr.selectedHero);

        skillLevelBackground.gameObject.SetActive(true);
        ShowUnequipButton();
    }


    public void ClickSkillButton()
    {
        GM.skillMgr.LoadSkillDetails(skill);
    }

    public void EmptySlot()
    {
        skill = new Skill();
        skillIcon.sprite = emptySlotImage;
        skillDetailsButton.interactable = false;
        // Slot 0 gets its own message about being filled by class levels, unlike the other slots.
        if (slot == 0)
        {
            GM.tooltipPopup.tooltips[skillIcon.name] = "This slot will be filled when the current class reaches levels up";
        }
        else
        {
            GM.tooltipPopup.tooltips[skillIcon.name] = "This slot is empty";
        }
        skillLevelBackground.gameObject.SetActive(false);
        cooldownMask.gameObject.SetActive(false);
        HideUnequipButton();
    }

    public void HideUnequipButton()
    {
        // The unequip button is optional, so slots without one can still use this component.
        if (unequipSkillButton != null)
        {
            unequipSkillButton.gameObject.SetActive(false);
        }
    }

    public void SetSkillData(Skill skill)
    {
        this.skill = skill;
        data = GM.skillDB.GetSkillData(skill.id);
        skillIcon.sprite = data.icon;
    }

    public void ShowUnequipButton()
    {
        if (skill == null)
        {
            return;
        }
        if (skill.id == 0)
        {
            return;
        }

        if (unequipSkillButton != null)
        {
            unequipSkillButton.gameObject.SetActive(true);
        }
    }

    public void UnequipSkill()
    {
        GM.skillMgr.UnequipSkill(skill);
    }
}
