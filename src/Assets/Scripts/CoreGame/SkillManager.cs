/*
 * Drives the hero skill screen in Unity. It shows the selected hero's skills list in two paged
 * grids: tier above 1 as equippable, tier 1 as default. It also fills a details panel for one
 * chosen skill, mirrors the equipped skills into fixed slots, and saves or applies numbered skill
 * loadouts. All skill state lives on GM.heroMgr.selectedHero, whose skills and equippedSkills
 * lists this class reads or changes before redrawing the views. Start caches the slot components,
 * and SetupOnStartup must run before the equip capacity and loadout slot count mean anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkillManager : MonoBehaviour
{
    public GameManager GM;

    [Header("Skill Panels and Containers")]
    public GameObject selectedSkillPanel;
    public GameObject loadoutPanel;
    public Transform AvailableSkillSlotsBox;
    public Transform UnequippableSkillSlotsBox;
    public Transform EquippedSkillSlotsBox;
    public Skill selectedSkill;
    public SkillData selectedSkillData;
    public SkillSlot[] skillSlots;
    public SkillSlot[] unequippableSkillSlots;
    public EquippedSkillSlot[] equippedSkillSlots;

    [Header("Page Stuff")]
    public Transform    equippablePageBox;
    public TMP_Text     equippablePageText;
    public Transform    unequippablePageBox;
    public TMP_Text     unequippablePageText;
    /// <summary>
    /// Zero-based page index into the equippable grid. Valid values run from 0 to maxEquippablePage
    /// - 1.
    /// </summary>
    int currentEquippablePage;
    /// <summary>
    /// Page count set by DeterminePageCounts. It is 0 when the hero has no skills above tier 1.
    /// </summary>
    int maxEquippablePage;
    int currentUnequippablePage;
    int maxUnequippablePage;

    [Header("Skill Details Panel Stuff")]
    public Image skillDetailsClassIcon;
    public Image skillDetailsSkillIcon;
    public TextMeshProUGUI skillDetailsLevelText;
    public TextMeshProUGUI skillDetailsNameText;
    public TextMeshProUGUI skillDetailsDescText;
    public TextMeshProUGUI skillDetailsTypeText;
    public Image effectStatImage;
    public Image elementalEffectImage;
    public TextMeshProUGUI skillDetailsPowerText;
    public TextMeshProUGUI skillDetailsCooldownText;
    public TextMeshProUGUI skillDetailsDelayText;
    public TextMeshProUGUI skillDetailsRecoveryText;
    public TextMeshProUGUI skillDetailsClassLabel1;
    public TextMeshProUGUI skillDetailsClassLabel2;
    public TextMeshProUGUI skillAlignmentText;
    public Slider skillDetailsExpBar;
    public Button equipSkillButton;
    public TMP_Text equipSkillBtnLabel;
    public Transform defaultSkillNote;
    public Transform equippedSkillNote;

    [Header("Loadout Stuff")]
    public SkillLoudoutMode loadoutMode;
    public int selectedLoadout;
    public TextMeshProUGUI instructionText;
    public Button[] loadoutSlotButtons;
    public Transform skillLoadoutBox;
    public GameObject[] skillLoadoutEntry;
    public Button saveLoadoutButton;
    public Button loadLoadoutButton;
    public SkillLoadout cachedLoadout;
    public Sprite emptySlotImage;

    /// <summary>
    /// Equip capacity from SetupOnStartup. UpdateEquippedSkills indexes equippedSkillSlots up to
    /// this value, so it must not exceed that array's length.
    /// </summary>
    public int maxEquippedSkills;
    public int numLoadoutSlots;
    void Start()
    {
        // GetComponentsInChildren without includeInactive skips inactive children, so only slots
        // active at Start are collected. They are collected in hierarchy order, which decides the
        // display order.
        skillSlots                  = AvailableSkillSlotsBox.GetComponentsInChildren<SkillSlot>();
        unequippableSkillSlots      = UnequippableSkillSlotsBox.GetComponentsInChildren<SkillSlot>();
        equippedSkillSlots          = EquippedSkillSlotsBox.GetComponentsInChildren<EquippedSkillSlot>();
        CloseSkillDetails();
        HideLoadoutPanel();
    }

    public void SetupOnStartup()
    {
        // Capacity starts at 2 and adds the level of quest upgrade 50 and the purchased value of
        // purchase 105. For example, level 1 and purchased 1 give 4; research 103 at level 2 then
        // makes 6, and building 65 at any level above 0 makes 7.
        maxEquippedSkills = 2 + GM.player.quester.GetQuestUpgrade(50).level + GM.player.GetPurchase(105).purchased;
        Research svRes = GM.player.researchLab.GetResearch(103);
        if (svRes != null)
        {
            maxEquippedSkills += svRes.level;
        }
        Building d20 = GM.player.fortress.GetBuilding(65);
        if (d20 != null && d20.level > 0)
        {
            maxEquippedSkills += 1;
        }

        // Loadout slots are recomputed here so both upgrade-driven counts are set together.
        CalculateNumLoadoutSlots();
    }

    public void ActivateTab()
    {
        UpdateEquippedSkills();
    }

    public void CalculateNumLoadoutSlots()
    {
        // Starts at 2, adds research bonus 26 converted by Convert.ToInt32 (fractional values
        // round to nearest), and adds the purchased value of purchase 110.
        numLoadoutSlots = 2 + System.Convert.ToInt32(GM.player.researchLab.GetResearchBonus(26,GM)) + GM.player.GetPurchase(110).purchased;
    }

    /// <summary>
    /// A negative direction steps back; any other value, zero included, steps forward. Both ends
    /// wrap: with 3 pages, going forward from page 2 gives 0 and going back from 0 gives 2. The
    /// grid is then redrawn for the new page.
    /// </summary>
    public void ChangeEquippablePage(int direction)
    {
        if (direction < 0)
        {
            if (currentEquippablePage == 0)
                currentEquippablePage = maxEquippablePage - 1;
            else
                currentEquippablePage--;
        }
        else
        {
            if (currentEquippablePage >= maxEquippablePage - 1)
                currentEquippablePage = 0;
            else
                currentEquippablePage++;
        }

        UpdateSkillsPanel();
    }

    /// <summary>
    /// Same wrapping rule as ChangeEquippablePage, applied to the tier 1 grid.
    /// </summary>
    public void ChangeUnEquippablePage(int direction)
    {
        if (direction < 0)
        {
            if (currentUnequippablePage == 0)
                currentUnequippablePage = maxUnequippablePage - 1;
            else
                currentUnequippablePage--;
        }
        else
        {
            if (currentUnequippablePage >= maxUnequippablePage - 1)
                currentUnequippablePage = 0;
            else
                currentUnequippablePage++;
        }

        UpdateSkillsPanel();
    }

    public void CloseSkillDetails()
    {
        // The 0.5 second transition is animated only when the leanTween setting is enabled.
        // Unequip buttons are shown again on every equipped slot as the panel closes.
        CustomFunctions.HideObject(selectedSkillPanel,0.5f,GM.player.settings.IsEnabled(SettingType.leanTween));
        foreach(EquippedSkillSlot slot in equippedSkillSlots)
        {
            slot.ShowUnequipButton();
        }
    }

    /// <summary>
    /// The hero receives the capacity so it can enforce the limit itself. The equipped slots, both
    /// grids and the panel are then refreshed so the moved skill shows in its new place.
    /// </summary>
    public void EquipSkill()
    {
        GM.heroMgr.selectedHero.EquipSkill(selectedSkill.id,maxEquippedSkills);
        UpdateEquippedSkills();
        UpdateSkillsPanel();
        CloseSkillDetails();
    }

    public void HideLoadoutPanel()
    {
        // Closing the loadout view also hides the save and load buttons and resets every slot
        // button to white, clearing the green or gray selection set by SlotButtonPressed.
        CustomFunctions.HideObject(loadoutPanel,0.5f,GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(skillLoadoutBox.gameObject,0.5f,GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(saveLoadoutButton.gameObject,0.0f,false);
        CustomFunctions.HideObject(loadLoadoutButton.gameObject,0.0f,false);
        foreach(Button loadoutButton in loadoutSlotButtons)
        {
            CustomFunctions.SetButtonColor(loadoutButton, Color.white);
        }
    }

    public void LoadDefaultSkillDetails()
    {
        // Shows equippedSkills[0], the entry ReplaceSkillsWithLoadout never removes. The equipped
        // list must not be empty here.
        LoadSkillDetails(GM.heroMgr.selectedHero.equippedSkills[0]);
    }

    public void LoadSkillDetails(Skill skill)
    {
        selectedSkill = skill;
        CustomFunctions.ShowObject(selectedSkillPanel,0.5f,GM.player.settings.IsEnabled(SettingType.leanTween));
        selectedSkillData = GM.skillDB.GetSkillData(selectedSkill.id);
        skillDetailsSkillIcon.sprite = selectedSkillData.icon;
        // Icons are loaded from Resources folders named after the class ID, effective stat or
        // element. Resources.Load returns null when no asset matches that path.
        skillDetailsClassIcon.sprite = Resources.Load<Sprite>("Icons/Classes/"+selectedSkillData.classID);
        skillDetailsLevelText.text = selectedSkill.level.ToString();
        skillDetailsNameText.text = selectedSkillData.skillName;
        skillDetailsDescText.text = selectedSkillData.description;
        skillDetailsTypeText.text = selectedSkillData.skillType.ToString();
        effectStatImage.sprite = Resources.Load<Sprite>("Icons/Stats/" + selectedSkillData.effectiveStat);
        effectStatImage.name = selectedSkillData.effectiveStat.ToString();
        elementalEffectImage.sprite = Resources.Load<Sprite>("Icons/Elements/"+selectedSkillData.element);
        elementalEffectImage.name = selectedSkillData.element.ToString();
        skillDetailsPowerText.text = DisplayConversions.Xmult(selectedSkill.GetPowerMult(),2);
        // Formatted with one decimal and an "s" suffix, so 12.345 shows as "12.3s".
        skillDetailsCooldownText.text = selectedSkill.SetCooldown(selectedSkillData,GM,GM.heroMgr.selectedHero,true).ToString("n1") + "s";
        skillDetailsDelayText.text = DisplayConversions.Xmult(selectedSkill.GetWindupDelay(selectedSkillData,GM,GM.heroMgr.selectedHero),2);
        skillDetailsRecoveryText.text = DisplayConversions.Xmult(selectedSkill.GetAfterSkillDelay(selectedSkillData,GM,GM.heroMgr.selectedHero),2);
        CustomFunctions.SetExpBar(skillDetailsExpBar,selectedSkill.expForLastLevel,selectedSkill.expForNextLevel,selectedSkill.exp,true,false);

        // Tier 1 skills are treated as default: the equip button is hidden and the default note
        // shown. Higher tiers show "Tier N" and the equipped note only if the hero has the skill
        // equipped.
        if (selectedSkillData.tier == 1)
        {
            CustomFunctions.ShowObject(defaultSkillNote.gameObject,0.0f,false);
            CustomFunctions.HideObject(equippedSkillNote.gameObject,0.0f,false);
            skillDetailsClassLabel1.text = "Default";
            equipSkillButton.gameObject.SetActive(false);
        }
        else
        {
            equipSkillButton.gameObject.SetActive(true);
            skillDetailsClassLabel1.text = "Tier " + selectedSkillData.tier;
            CustomFunctions.HideObject(defaultSkillNote.gameObject,0.0f,false);
            if (GM.heroMgr.selectedHero.IsSkillEquipped(selectedSkill.id))
            {
                CustomFunctions.ShowObject(equippedSkillNote.gameObject,0.0f,false);
            }
            else
            {
                CustomFunctions.HideObject(equippedSkillNote.gameObject,0.0f,false);
            }
        }

        SkillAlignment sa = ClassData.GetSkillAlignment(GM.heroMgr.selectedHero.currentClass.id,selectedSkillData.classID);
        // The alignment enum value indexes the current class's skillCooldownMod array. The array
        // needs an entry for every SkillAlignment value.
        float alignMod = GM.heroMgr.selectedHero.currentClassData.skillCooldownMod[(int)sa];
        string roundingMask = "n2";
        // An exact 1 prints as "1x"; any other modifier keeps two decimals, such as "0.85x".
        if (alignMod == 1) roundingMask = "n0";
        skillAlignmentText.text = "This skill is "+DisplayConversions.FormatSkillAlignment(sa)+" to the hero's current class\n\nCooldown adjustment: \n<size=30>"+alignMod.ToString(roundingMask)+"x</size>";
        skillDetailsClassLabel2.text = ClassDB.GetClass(selectedSkillData.classID).className + "\nSkill";
        // Run last so the equip button's enabled state and label reflect the hero's current
        // equipped count.
        UpdateEquipability();
    }
    
    public void ReplaceSkillsWithLoadout()
    {
        cachedLoadout = GM.heroMgr.selectedHero.GetSkillLoadout(selectedLoadout);
        // Walks backward because UnequipSkill removes from equippedSkills, and lower indices stay
        // valid that way. The loop stops above index 0, so the first equipped skill is always
        // kept. Each call also redraws the views.
        for (int index = GM.heroMgr.selectedHero.equippedSkills.Count - 1; index > 0; index--)
        {
            UnequipSkill(GM.heroMgr.selectedHero.equippedSkills[index]);
        }

        // IDs of 0 or below mark empty loadout entries and are skipped. Equips past capacity are
        // left to the hero's EquipSkill, which receives maxEquippedSkills.
        foreach(int skillID in cachedLoadout.skillID)
        {
            if (skillID > 0)
            {
                GM.heroMgr.selectedHero.EquipSkill(skillID, maxEquippedSkills);
            }
        }
        SlotButtonPressed(selectedLoadout); // adjust the loadout screen to match the cached loadout
        UpdateEquippedSkills();
    }

    public void SaveCurrentSkillsToLoadout()
    {
        // Writes the hero's current skills into the selected loadout, then redraws the loadout
        // preview so it shows the saved contents.
        GM.heroMgr.selectedHero.GetSkillLoadout(selectedLoadout).AddSkillLoadoutToSlot(GM.heroMgr.selectedHero);
        SlotButtonPressed(selectedLoadout);
    }

    public void ShowLoadoutPanel()
    {
        CustomFunctions.ShowObject(loadoutPanel,0.5f,GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.ShowObject(instructionText.gameObject,0.0f,false);
        // Opening the panel clears the mode and any selection. Save and load stay hidden until a
        // slot is picked in SlotButtonPressed.
        loadoutMode = SkillLoudoutMode.none;
        // Buttons are counted from 1, so the first numSlots buttons are shown. With 3 slots and 5
        // buttons, buttons 1 to 3 are visible.
        int button = 1;
        int numSlots = GM.skillMgr.numLoadoutSlots;
        foreach(Button loadoutSlotButton in loadoutSlotButtons)
        {
            if (numSlots >= button)
            {
                CustomFunctions.ShowObject(loadoutSlotButton.gameObject,0.0f,false);
            }
            else
            {
                CustomFunctions.HideObject(loadoutSlotButton.gameObject,0.0f,false);
            }
            button++;
        }
        CustomFunctions.HideObject(saveLoadoutButton.gameObject,0.0f,false);
        CustomFunctions.HideObject(loadLoadoutButton.gameObject,0.0f,false);
    }

    public void SlotButtonPressed(int whichSlot)
    {
        CustomFunctions.ShowObject(skillLoadoutBox.gameObject,0.5f,GM.player.settings.IsEnabled(SettingType.leanTween));
        // whichSlot uses the same 1-based numbering as the button counter and is passed unchanged
        // to GetSkillLoadout.
        selectedLoadout = whichSlot;
        int button = 1;
        foreach(Button loadoutSlotButton in loadoutSlotButtons)
        {
            if (whichSlot == button)
            {
                CustomFunctions.SetButtonColor(loadoutSlotButton,Color.green);
            }
            else
            {
                CustomFunctions.SetButtonColor(loadoutSlotButton,Color.gray);
            }
            button++;
        }
        SkillLoadout loadout = GM.heroMgr.selectedHero.GetSkillLoadout(selectedLoadout);
        
        // The preview always fills exactly five entries, so skillLoadoutEntry needs at least five.
        // Positions beyond the loadout's list, or holding an ID of 0 or below, show the empty
        // sprite.
        for(int i=0;i<5;i++)
        {
            Image skillImage = skillLoadoutEntry[i].GetComponentInChildren<Image>();
            if (i < loadout.skillID.Count && loadout.skillID[i] > 0)
            {
                SkillData sd = GM.skillDB.GetSkillData(loadout.skillID[i]);
                Skill sk = GM.heroMgr.selectedHero.GetSkill(loadout.skillID[i],false);
                skillImage.sprite = sd.icon;
                // Tooltips are keyed by the image's object name, so each preview image needs a
                // distinct name or entries overwrite each other.
                GM.tooltipPopup.tooltips[skillImage.name] = sk.GenerateTooltip(sd,GM,GM.heroMgr.selectedHero);
            }
            else
            {
                skillImage.sprite = emptySlotImage;
                GM.tooltipPopup.tooltips[skillImage.name] = "Empty - No Skill";
            }
        }
        CustomFunctions.HideObject(instructionText.gameObject,0.0f,false);
        CustomFunctions.ShowObject(saveLoadoutButton.gameObject,0.0f,false);
        CustomFunctions.ShowObject(loadLoadoutButton.gameObject,0.0f,false);
    }

    /// <summary>
    /// Moves the skill from the equipped list back to the skills list. It then refreshes the slots,
    /// the grids and the equip button.
    /// </summary>
    public void UnequipSkill(Skill skill)
    {
        GM.heroMgr.selectedHero.skills.Add(skill);
        GM.heroMgr.selectedHero.equippedSkills.Remove(skill);
        UpdateEquippedSkills();
        UpdateSkillsPanel();
        UpdateEquipability();
    }

    public void UpdateEquipability()
    {
        // Equipping is allowed only while the equipped count is strictly below capacity. At 4 of 4
        // the button disables and reads "Can't Equip".
        if (GM.heroMgr.selectedHero.equippedSkills.Count < maxEquippedSkills)
        {
            equipSkillButton.interactable = true;
            equipSkillBtnLabel.text = "Equip\nSkill";
        }
        else
        {
            equipSkillButton.interactable = false;
            equipSkillBtnLabel.text = "Can't\nEquip";
        }
    }

    /// <summary>
    /// Three passes over the slot array: filled slots for each equipped skill, empty slots up to
    /// capacity, then hidden slots. With 2 equipped, capacity 4 and 6 slots, slots 0–1 are filled,
    /// 2–3 empty and 4–5 hidden.
    /// </summary>
    public void UpdateEquippedSkills()
    {
       // set skill slots equal to max equipped skills
        int index=0;
        foreach(Skill eSkill in GM.heroMgr.selectedHero.equippedSkills)
        {
            equippedSkillSlots[index].gameObject.SetActive(true);
            equippedSkillSlots[index].AddSkill(eSkill);
            index++;
        }

        for(;index<maxEquippedSkills;index++)
        {
            equippedSkillSlots[index].gameObject.SetActive(true);
            equippedSkillSlots[index].EmptySlot();
        }
        // set remaining to inactive
        for(;index<equippedSkillSlots.Length;index++)
        {
            equippedSkillSlots[index].gameObject.SetActive(false);
        }
    }

    public void UpdateSkillsPanel()
    {
        // Page counts are refreshed first so the page boxes match the hero's current skill counts.
        DeterminePageCounts();
        if (maxEquippablePage <= 1)
        {
            equippablePageBox.gameObject.SetActive(false);
        }
        else
        {
            equippablePageBox.gameObject.SetActive(true);
            equippablePageText.text = "Page #" + currentEquippablePage;
        }
        if (maxUnequippablePage <= 1)
        {
            unequippablePageBox.gameObject.SetActive(false);
        }
        else
        {
            unequippablePageBox.gameObject.SetActive(true);
            unequippablePageText.text = "Page #" + currentUnequippablePage;
        }
        int skillIndex = 0;
        // Number of tier-above-1 skills to skip before filling. iterate counts only skills of that
        // tier, so with 8 slots on page 1 the first 8 such skills are skipped and up to 8 more
        // fill the grid.
        int baseSkillIndex = currentEquippablePage * skillSlots.Length;
        int iterate = 0;
        foreach(Skill eSkill in GM.heroMgr.selectedHero.skills)
        {
            SkillData sd = GM.skillDB.GetSkillData(eSkill.id);
            if (sd.tier > 1)
            {
                if (iterate >= baseSkillIndex && skillIndex < skillSlots.Length)
                {
                    skillSlots[skillIndex].AddSkill(eSkill,sd);
                    skillIndex++;
                }
                iterate++;
                
            }
        }

        // Clears slots left over from a fuller page so stale skills do not stay visible.
        for (int i = skillIndex; i < skillSlots.Length; i++)
        {
            skillSlots[i].ClearSkill();
        }

        skillIndex = 0;
        // Same paging as the equippable grid, but counting only tier 1 skills.
        baseSkillIndex = currentUnequippablePage * unequippableSkillSlots.Length;
        iterate = 0;
        foreach(Skill eSkill in GM.heroMgr.selectedHero.skills)
        {
            
            SkillData sd = GM.skillDB.GetSkillData(eSkill.id);
            if (sd.tier == 1)
            {
                if (iterate >= baseSkillIndex && skillIndex < unequippableSkillSlots.Length)
                {
                    
                    unequippableSkillSlots[skillIndex].AddSkill(eSkill,sd);
                    skillIndex++;
                }
                
                iterate++;
            }
        }

        for (int i = skillIndex; i < unequippableSkillSlots.Length; i++)
        {
            unequippableSkillSlots[i].ClearSkill();
        }

    }

    public void DeterminePageCounts()
    {
        int numEquippableSkills = 0;
        int numUnequippableSkills = 0;
        foreach(Skill eSkill in GM.heroMgr.selectedHero.skills)
        {
            if (GM.skillDB.GetSkillData(eSkill.id).tier == 1)
            {
                numUnequippableSkills++;
            }
            else
            {
                numEquippableSkills++;
            }
        }

        // Ceiling division: 17 skills over 8 slots gives 2.125, which becomes 3 pages. No skills
        // gives 0 pages, which also hides the page box.
        maxEquippablePage = System.Convert.ToInt32(Math.Ceiling((float)numEquippableSkills / (float)skillSlots.Length));
        maxUnequippablePage = System.Convert.ToInt32(Math.Ceiling((float)numUnequippableSkills / (float)unequippableSkillSlots.Length));
    }
}
