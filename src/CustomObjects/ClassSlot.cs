/*
 * Shows one hero class in a slot. LoadClass stores the class and its database entry, then either
 * hides the slot when the class level is 0 or fills in the level text, xp bar, frame and a tooltip
 * listing the passives. The tooltip goes into GM.tooltipPopup.tooltips under the compare button's
 * name, so that button shows it. CompareClass sends the stored class and data to the class
 * manager, so LoadClass must run first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClassSlot : MonoBehaviour
{
    public GameManager GM;
    public int slotID;
    public HeroClass heroClass;
    public ClassData data;
    [SerializeField]
    public Image classImage;
    public Image classFrame;
    public Image lockedImage;
    public Image LevelBg;
    public TextMeshProUGUI levelText;
    public Slider classXpBar;
    public TextMeshProUGUI currentClassLabel;
    public Button compareClassButton;

    public Sprite currentClassFrame, normalClassFrame;

    public void LoadClass(HeroClass heroClass, ClassData data, int maxLevel)
    {
        this.heroClass = heroClass;
        this.data = data;

        // The frame is reset to normal on every load so that a slot reused for another class does
        // not keep the current-class frame.
        classFrame.sprite = normalClassFrame;
        // Level 0 counts as not unlocked. The slot is hidden, but the tooltip still gets the class
        // hint so the locked slot has something to show.
        if (heroClass.level == 0)
        {
            HideSlot();
                        GM.tooltipPopup.tooltips[compareClassButton.name] = $"<size=18>{data.hint}</size>";
            return;
        }
        else
        {
            // Marks the selected hero's current class with its label and frame, and makes the
            // compare button unclickable for that class only.
            if (GM.heroMgr.selectedHero.currentClass.id == data.id)
            {
                currentClassLabel.gameObject.SetActive(true);
                classFrame.sprite = currentClassFrame;
                compareClassButton.interactable = false;
            }
            else
            {
                currentClassLabel.gameObject.SetActive(false);
                compareClassButton.interactable = true;
            }
        }

        levelText.text = heroClass.level.ToString("n0");
        LevelBg.color = Color.white;
        classImage.color = Color.white;

        lockedImage.gameObject.SetActive(false);
        classXpBar.gameObject.SetActive(true);
        CustomFunctions.SetExpBar(classXpBar, heroClass.expLast, heroClass.expNext, heroClass.exp);

        string tooltipString = $"<size=22><smallcaps><b>{data.className}</b></smallcaps></size>\n{data.description}\n\nPassives:";
        
        // Each passive whose levelReq the class level has reached is listed with its name and
        // description. A passive the class has not reached shows only its required level.
        foreach(ClassPassive passive in data.passives)
        {
            if(heroClass.level >= passive.levelReq)
            {
                tooltipString = $"{tooltipString}\n{passive.name}:  {passive.desc}";
            }
            else
            {
                tooltipString = $"{tooltipString}\nLocked:  Unlocked at class level {passive.levelReq}";
            }
        }
        // At or above maxLevel a note about raising the cap is appended after the passives.
        if(heroClass.level >= maxLevel) { tooltipString = $"{tooltipString}\n\nThis class has reached the maximum level.  Upgrade the Training Hall to increase this."; }
        GM.tooltipPopup.tooltips[compareClassButton.name] = tooltipString;
    }

    public void CompareClass()//from button press
    {
        GM.heroMgr.classManager.CompareClass(this.heroClass, this.data);
    }

    /// <summary>
    /// Makes the images and level background transparent rather than deactivating them, and shows
    /// the lock image in their place.
    /// </summary>
    public void HideSlot()
    {
        compareClassButton.interactable = false;
        classImage.color = Color.clear;
        LevelBg.color = Color.clear;
        levelText.text = "";
        currentClassLabel.gameObject.SetActive(false);

        classXpBar.gameObject.SetActive(false);
        lockedImage.gameObject.SetActive(true);
    }
}
