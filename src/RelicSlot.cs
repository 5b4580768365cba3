/*
 * Binds one relic, or none, to a UI slot and sends the slot's clicks to the relic and inventory
 * managers on GM. LoadRelic and SetAsEmpty switch the icon, level text and optional images on or
 * off. Both end with SetStatusImage, and LoadRelic also rebuilds the tooltip. The tooltip text is
 * stored in GM.tooltipPopup.tooltips under tipImage's object name, which Awake assigns. Equip and
 * unequip requests go through a confirmation box while the reliquary's confirmActions is set and
 * the inventory manager's confirmationDone is false; otherwise they act at once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RelicSlot : MonoBehaviour
{
    public GameManager GM;
    public Relic relic;
    public Image relicImage;
    public TMP_Text levelText;
    public AdvancedButton button;
    public Image tipImage;
    public Image statusImage;
    public Image unequipImage;
    public Sprite equipped;
    public Sprite activated;
    
    /// <summary>
    /// tipImage's name is the key BuildTipString writes under, so renaming it here decides which
    /// tooltip entry this slot owns.
    /// </summary>
    public void Awake()
    {
        if (tipImage != null)
        {
            tipImage.name = CustomFunctions.GetRandomNumber(56, 59).ToString();
        }
    } 

    /// <summary>
    /// The relic manager's ActivateRelic takes no argument, so the relic is placed in selectedRelic
    /// first; an empty slot does nothing.
    /// </summary>
    public void ActivateRelic()
    {
        if (relic == null)
        {
            return;
        }

        GM.relicMgr.selectedRelic = relic;
        GM.relicMgr.ActivateRelic();
    }

    /// <summary>
    /// Needs a loaded relic, since it reads relic data with no null check; LoadRelic calls it only
    /// after assigning the relic. The text stacks name, description, bonus text, drawback text and
    /// charge mode.
    /// </summary>
    public void BuildTipString()
    {
        if (tipImage == null)
        {
            return;
        }
        string tipString = "<Size=18><smallcaps>" + relic.GetData().name + "</smallcaps></size>\n" + relic.GetData().desc + "\n\n" +
        relic.BonusTipString(GM) + "<smallcaps>Hero Effects</smallcaps>\n" + relic.DrawbackTipString() + "\nCharge Method: " + DisplayConversions.RelicChargeModeString(relic.GetData().chargeMode);
        GM.tooltipPopup.tooltips[tipImage.name] = tipString;
    }

    public void CompareEquipRelic()
    {
        GM.inventoryMgr.ShowCurrentCompareRelic(relic);
    }

    /// <summary>
    /// Same selectedRelic handoff as ActivateRelic, ending in the same manager call.
    /// </summary>
    public void FastDeactivate()
    {
        if (relic == null)
        {
            return;
        }

        GM.relicMgr.selectedRelic = relic;
        GM.relicMgr.ActivateRelic();
    }

    /// <summary>
    /// currentCompareRelic is set before branching so that either the confirmation box or the
    /// compare view works on this slot's relic.
    /// </summary>
    public void FastEquip()
    {
        GM.inventoryMgr.currentCompareRelic = relic;
        if (GM.player.reliquary.confirmActions && !GM.inventoryMgr.confirmationDone)
        {
            GM.inventoryMgr.ShowEquipRelicConfirmationBox("equip");
        }
        else
        {
            GM.inventoryMgr.ShowCurrentCompareRelic(relic);
        }
    }

    public void LoadRelic(Relic relic)
    {
        this.relic = relic;
        relicImage.gameObject.SetActive(true);
        relicImage.sprite = relic.GetData().icon;
        levelText.text = relic.level.ToString();
        if (unequipImage != null)
        {
            unequipImage.gameObject.SetActive(true);
        }
        if (tipImage != null)
        {
            tipImage.gameObject.SetActive(true);
        }
        SetStatusImage();
        BuildTipString();
    }

    /// <summary>
    /// The relic is cleared before SetStatusImage so that the status icon goes hidden.
    /// </summary>
    public void SetAsEmpty()
    {
        relic = null;
        relicImage.gameObject.SetActive(false);
        if (unequipImage != null)
        {
            unequipImage.gameObject.SetActive(false);
        }
        if (tipImage != null)
        {
            tipImage.gameObject.SetActive(false);
        }
        SetStatusImage();
    }

    /// <summary>
    /// Active wins over equipped: an active relic with an assigned hero shows the activated sprite,
    /// an inactive one with a hero shows equipped, and one with neither hides the icon.
    /// </summary>
    public void SetStatusImage()
    {
        if (statusImage == null)
        {
            return;
        }
        if (relic == null)
        {
            statusImage.gameObject.SetActive(false);
            return;
        }
        else
        {
            if (relic.active)
            {
                statusImage.gameObject.SetActive(true);
                statusImage.sprite = activated;
            }
            else
            {
                if (relic.assignedHero != null)
                {
                    statusImage.gameObject.SetActive(true);
                    statusImage.sprite = equipped;
                }
                else
                {
                    statusImage.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ShowDetails()
    {
        GM.relicMgr.ShowDetailsPanel(relic);
    }

    /// <summary>
    /// On the direct path the mode string "unequip" is put in confirmationMode before
    /// ConfirmRelicEquip, matching the string the confirmation box gets on the other path.
    /// </summary>
    public void UnequipRelic()
    {
        if (GM.player.reliquary.confirmActions && !GM.inventoryMgr.confirmationDone)
        {
            GM.inventoryMgr.ShowEquipRelicConfirmationBox("unequip");
        }
        else
        {
            GM.inventoryMgr.confirmationMode = "unequip";
            GM.inventoryMgr.ConfirmRelicEquip();
        }
    }
}
