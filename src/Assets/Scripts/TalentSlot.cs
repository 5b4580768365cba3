/*
 * Displays one talent node in a hero's talent tree. SetUpTalentSlot stores the talent and its data
 * and caches the talent manager. From the level, it sets the lock, colour, level text, frame and
 * tooltip. A negative level means locked. Clicking marks the slot selected, redraws the frame and
 * shows the talent in the manager. QuickLevel also upgrades it. SetFrame picks one of the cached
 * sprites from the locked, permanent, maxed and selected state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class TalentSlot : MonoBehaviour
{
    public int slotID;
    public Talent talent;
    /// <summary>
    /// Set by SetTooltip and SetUpTalentSlot; QuickLevel needs it set first.
    /// </summary>
    GameManager GM;

    public bool selected = false;
    public AdvancedButton talentButton;

    public Image talentImage;
    public Image talentLockImage;
    public Image talentFrame;

    public TextMeshProUGUI talentLevelText;
    public TextMeshProUGUI talentIDtext;

    [Header("Cached Images")]
    public Sprite grayFrame;
    public Sprite greenFrame;
    public Sprite redFrame;
    public Sprite maxFrame;

    public Sprite selectedMaxFrame;

    public Sprite permFrame;
    public Sprite selectedPermFrame;
    public Sprite maxPermFrame;
    public Sprite selectedMaxPermFrame;

    TalentManager talentManager;

    public void SetTooltip(GameManager GM)
    {
        this.GM = GM;
        // Unlocked talents (level 0 or more) get an empty tooltip. Only locked ones list their
        // unlock requirements.
        if (talent.level >= 0)
        {
            GM.tooltipPopup.tooltips[this.gameObject.name] = "";
            return;
        }
        string tooltipText = "";
        // unlockLevelsRequired is read by the same index as unlockNodeRequired, so it needs at
        // least as many entries. For example, nodes A at 3 and B at 1 give "Required to Unlock",
        // "Lv 3 of A", "AND", "Lv 1 of B" on separate lines.
        if (talent.data.unlockNodeRequired.Count > 0)
        {
            tooltipText = "Required to Unlock";
            int i = 0;
            foreach (int nodeID in talent.data.unlockNodeRequired)
            {
                tooltipText += "\nLv " + talent.data.unlockLevelsRequired[i].ToString() + " of <smallcaps>" + TalentDB.GetTalentData(nodeID).talentName + "</smallcaps>";
                i++;
                if (i < talent.data.unlockNodeRequired.Count)
                {
                    tooltipText += "\nAND";
                }
            }
        }

        // The optional nodes are joined with OR instead. A blank line separates this block from
        // the required block when both exist.
        if (talent.data.unlockNodeOption.Count > 0)
        {
            if ( talent.data.unlockNodeRequired.Count > 0 )
            {
                tooltipText += "\n\n";
            }
            tooltipText += "Required to Unlock";
            int i = 0;
            foreach (int nodeID in talent.data.unlockNodeOption)
            {
                tooltipText += "\nLv " + talent.data.unlockLevelsOption[i].ToString() + " of <smallcaps>" + TalentDB.GetTalentData(nodeID).talentName + "</smallcaps>";
                i++;
                if (i < talent.data.unlockNodeOption.Count)
                {
                    tooltipText += "\nOR";
                }
            }
        }

        GM.tooltipPopup.tooltips[this.gameObject.name] = tooltipText;
    }
    public void SetUpTalentSlot(GameManager GM, Talent talent, TalentData data)
    {
        
        this.GM = GM;
        this.talent = talent;
        // Writes the given data onto the talent itself, so later code reads it through
        // talent.data.
        this.talent.data = data;
        talentManager = GM.heroMgr.talentManager;
        talentIDtext.text = "";
        if (talent.level < 0)
        {
            talentLockImage.gameObject.SetActive(true);
            // Locked talents are dimmed, unlabelled and not clickable.
            talentImage.color = new Color(.25f, .25f, .25f);
            talentLevelText.text = "";
            talentButton.interactable = false;
        }
        else
        {
            talentLockImage.gameObject.SetActive(false);
            talentImage.color = Color.white;
            // Permanent talents show no level text.
            if (talent.data.permanent)
            {
                talentLevelText.text = "";
            }
            else
            {
                talentLevelText.text = "Lv " + talent.level.ToString() + "/" + data.maxLevel.ToString();
            }
            talentButton.interactable = true;
        }
        SetFrame();
        SetTooltip(GM);
    }
    /// <summary>
    /// Uses the talent manager cached in SetUpTalentSlot, so setup must run first.
    /// </summary>
    public void ClickTalent()
    {
        selected = true;
        SetFrame();
        talentManager.DisplaySelectedTalent(this);
    }
    public void DeselectTalent() 
    { 
        selected = false;
        SetFrame();
    } 
    /// <summary>
    /// Selects this talent first so that the manager's upgrade acts on it.
    /// </summary>
    public void QuickLevel()
    {
        ClickTalent();
        GM.heroMgr.talentManager.UpgradeSelectedTalent();
    }
    /// <summary>
    /// Checks run in order: locked, permanent (split by maxed, then selected), maxed, selected,
    /// level 0, else green. So an unlocked level-0 talent that is not selected shows gray, like a
    /// locked one. A selected one below max shows red.
    /// </summary>
    public void SetFrame()
    {
        if (talent.level < 0)
        {
            talentFrame.sprite = grayFrame;
        }else
        if (talent.data.permanent)
        {
            if (talent.level >= talent.data.maxLevel)
            {
                if (selected)
                {
                    talentFrame.sprite = selectedMaxPermFrame;
                }
                else
                {
                    talentFrame.sprite = maxPermFrame;
                }
            }
            else if (selected)
            {
                talentFrame.sprite = selectedPermFrame;
            }
            else
            {
                talentFrame.sprite = permFrame;
            }
        }
        else if (talent.level >= talent.data.maxLevel)
        {
            if (selected)
            {
                talentFrame.sprite = selectedMaxFrame;
            }
            else
            {
                talentFrame.sprite = maxFrame;
            }
        }
        else if (selected)
        {
            talentFrame.sprite = redFrame;
        }
        else if (talent.level <= 0)
        {
            talentFrame.sprite = grayFrame;
        }
        else
        {
            talentFrame.sprite = greenFrame;

        }
    }
}
