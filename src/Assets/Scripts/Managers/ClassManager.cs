/*
 * Drives the class panel for the selected hero. UpdateClassGrid loads every class slot and hides
 * the compare panel. CompareClass stores the picked class in comparedClass and comparedData,
 * writes both classes' text and sets the change button. ChangeClass applies that stored pick,
 * rechecks the same conditions, then sets the hero's reset timer to classChangeCooldown.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//The hero's class panel: the grid of class slots, comparing a class with the current one and switching to it
public class ClassManager : MonoBehaviour
{
    public GameManager GM;
    public Transform scrollingContent;
    public Transform classSlotsBox;
    public ClassSlot[] classSlots;

    [Header("Compare Panel")]
    public GameObject comparePanel;
    public TextMeshProUGUI currentClassText;
    public TextMeshProUGUI comparedClassText;
    public Button changeClassButton;
    public HeroClass comparedClass;
    public ClassData comparedData;

    readonly float classChangeCooldown = 300f;

    void Start()
    {
        classSlots = classSlotsBox.GetComponentsInChildren<ClassSlot>();
        // The panel starts hidden at zero duration, without tweening.
        CustomFunctions.HideObject(comparePanel, 0, false);
    }

    public void ChangeClass()
    {
        Hero hero = GM.heroMgr.selectedHero;
        // Nothing happens with no pick, a class at level 0 or below, or the class the hero already
        // has.
        if (comparedData == null || comparedClass.level <= 0 || hero.currentClass.id == comparedData.id) { return; }
        if (hero.classResetTimer > 0)
        {
            GM.PopUpBox("You Can't Do That", hero.name + " can't change classes again for another " + DisplayConversions.FormatTime_D_H_M_S(hero.classResetTimer, 2) + ".", 3, Feature.none);
            return;
        }
        // SetClass comes before UpdateModifiedStats, so stats are recomputed for the new class
        // before the header and grid redraw.
        hero.SetClass(comparedData.id, GM);
        hero.classResetTimer = classChangeCooldown;
        hero.UpdateModifiedStats(GM);
        GM.heroMgr.UpdateHeroDetailsHeader();
        UpdateClassGrid();
    }

    public void CompareClass(HeroClass heroClass, ClassData data)
    {
        Hero hero = GM.heroMgr.selectedHero;
        comparedClass = heroClass;
        comparedData = data;
        currentClassText.text = DescribeClass(hero, hero.currentClass, hero.currentClassData);
        comparedClassText.text = DescribeClass(hero, heroClass, data);
        // These are ChangeClass's own checks, so the button is off whenever pressing it would do
        // nothing or only show the cooldown popup.
        changeClassButton.interactable = heroClass.level > 0 && hero.currentClass.id != data.id && hero.classResetTimer <= 0;
        CustomFunctions.ShowObject(comparePanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    string DescribeClass(Hero hero, HeroClass heroClass, ClassData data)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<size=22><smallcaps><b>").Append(data.className).Append("</b></smallcaps></size>  Level ").AppendLine(heroClass.level.ToString("n0"));
        sb.AppendLine(data.description).AppendLine();
        sb.Append("Damage ").Append(DisplayConversions.Xmult(data.GetModValue(Stats.damage, heroClass.level), 2));
        sb.Append("  Block ").AppendLine(DisplayConversions.Xmult(data.GetModValue(Stats.block, heroClass.level), 2));
        foreach (Stats stat in new[] { Stats.maxHP, Stats.strength, Stats.toughness, Stats.intelligence, Stats.spirit, Stats.agility, Stats.perception, Stats.luck, Stats.aptitude, Stats.mulletude })
        {
            sb.Append(stat).Append(' ').AppendLine(DisplayConversions.Xmult(data.GetModValue(stat, heroClass.level), 2));
        }
        for (int i = 0; i < data.passives.Count; i++)
        {
            // Each passive gets its index so it can describe itself for this class and hero.
            sb.AppendLine().Append(data.passives[i].GetPassiveDesc(heroClass, hero, i));
        }
        sb.AppendLine().AppendLine().Append(ClassData.FormatSkillCooldownMod(data.skillCooldownMod)).Append(ClassData.FormatItemCooldownMod(GM, data.itemCooldownMod));
        return sb.ToString();
    }

    //the class level cap rises with the Training Hall
    public int GetMaxClassLevel()
    {
        Building trainingHall = GM.player.fortress.GetBuilding(65);
        // No hall, or a hall at level 0, caps classes at 10; each hall level adds 5, e.g. level 3
        // gives 25.
        if (trainingHall == null || trainingHall.level <= 0) { return 10; }
        return 10 + trainingHall.level * 5;
    }

    public void SaveGridPos()
    {
        // This is a world position, which UpdateClassGrid later tweens back to for this hero.
        GM.heroMgr.selectedHero.savedClassPos = scrollingContent.position;
        GM.heroMgr.selectedHero.classPosSet = true;
    }

    public void UpdateClassGrid()
    {
        Hero hero = GM.heroMgr.selectedHero;
        if (hero.classPosSet) { LeanTween.move(scrollingContent.gameObject, hero.savedClassPos, 0.5f); }

        int maxLevel = GetMaxClassLevel();
        foreach (ClassSlot slot in classSlots)
        {
            ClassData data = ClassDB.GetClass(slot.slotID);
            // Slots with no class data are hidden; the others load the hero's progress in that
            // class with the current cap.
            slot.gameObject.SetActive(data != null);
            if (data != null) { slot.LoadClass(hero.GetClass(slot.slotID), data, maxLevel); }
        }
        CustomFunctions.HideObject(comparePanel, 0, false);
    }
}
