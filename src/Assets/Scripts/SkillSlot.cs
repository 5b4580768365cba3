/*
 * Shows one skill in a slot. AddSkill activates the slot, sets the icon, level text and button,
 * and registers a tooltip built for the hero selected in the hero manager. ClearSkill hides and
 * disables the slot. A click passes the held skill to the skill manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class SkillSlot : MonoBehaviour
{
    public Skill skill;
    public Image skillIcon;
    public TextMeshProUGUI skillLevel;
    public Button skillButton;
    public GameManager GM;
    public ClassDB classDatabase;

    public void AddSkill(Skill skill, SkillData data)
    {
        gameObject.SetActive(true);
        this.skill = skill;
        this.skillIcon.sprite = data.icon;
        this.skillButton.interactable = true;
        skillLevel.text = skill.level.ToString();
        // The tooltip entry is keyed by this GameObject's name, so slots that share a name
        // overwrite each other's tooltip.
        GM.tooltipPopup.tooltips[this.name] = skill.GenerateTooltip(data, GM, GM.heroMgr.selectedHero);
    }
    public void ClearSkill()
    {
        gameObject.SetActive(false);
        this.skill = null;
        skillButton.interactable = false;
    }
    public void ClickSkillButton()
    {
        GM.skillMgr.LoadSkillDetails(skill);
    }
}
