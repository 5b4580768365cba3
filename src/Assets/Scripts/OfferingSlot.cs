/*
 * Shows one blessing offering slot. Slots at or past blessingAvailableSlots are hidden behind a
 * lock image; others show the offering's name, bonus icon and tooltip, scaled bonus, duration and
 * cost. LoadOffering takes the player's stored blessing for this slot and generates a new one when
 * there is none or its bonusType is none. The offer button needs both an affordable cost and a
 * free active-blessing slot, and the reset button needs at least one blessingResets.
 * ConfirmOferring and ResetOffering either open a confirmation step or act at once, depending on
 * the player's confirm settings.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OfferingSlot : MonoBehaviour
{
    public GameManager GM;
    public Blessing offering;
    public int slot;
    public Transform entireSlotImage;
    public TextMeshProUGUI nameText;
    public Button resetOffering;
    public CostBoxSimple offeringCostBox;
    public Image offeringEffectIcon;
    public TextMeshProUGUI offeringEffectText, durationText;
    public Image lockImage;

    private void Awake()
    {
        // The random name serves as this slot's tooltip key; LoadOffering writes the bonus
        // description under it.
        offeringEffectIcon.name = CustomFunctions.GetRandomNumber(1947d, 1949d).ToString();
    }

    public void LoadOffering()
    {
        if (slot >= GM.blessingMgr.blessingAvailableSlots)
        {
            entireSlotImage.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(true);
            return;
        }

        entireSlotImage.gameObject.SetActive(true);
        lockImage.gameObject.SetActive(false);

        offering = GM.player.blessings.GetAvailableBlessing(slot);        
        if (offering == null)
        {
            offering = GM.blessingMgr.GenerateNewAvailableBlessing(slot);
        }
        else if (GM.player.blessings.GetAvailableBlessing(slot).bonusType == GlobalModTypes.none)
        {
            offering = GM.blessingMgr.GenerateNewAvailableBlessing(slot);
        }


        nameText.text = offering.name;

        offeringEffectIcon.sprite = CustomFunctions.GetGlobalModIcon(offering.bonusType);
        GM.tooltipPopup.tooltips[offeringEffectIcon.name] = CustomFunctions.GetGlobalModDescription(offering.bonusType);

        // The shown amount is bonusAmount times blessingPowerBonus, e.g. 0.1 with a bonus of 1.5
        // is displayed from 0.15. The blessingPower bonus itself is shown unscaled.
        double multipler = GM.blessingMgr.blessingPowerBonus;
        if (offering.bonusType == GlobalModTypes.blessingPower)
        {
            multipler = 1;
        }
        offeringEffectText.text = DisplayConversions.FormatBonusForDisplay(offering.bonusType, offering.bonusAmount * multipler, UpgradeDisplayType.percent, 1);
        durationText.text = GM.blessingMgr.FormatBlessingTime(offering.totalDuration, false);

        // The cost is computed only when neither cost is set, so a cost already stored is kept
        // across reloads.
        if (offering.itemCost == null && offering.resCost == null)
        {
            offering.DetermineResourceCostAmount();
        }

        bool affordable;
        if (offering.itemCost == null)
        {
            affordable = offeringCostBox.AddResourceCost(offering.resCost);
        }
        else if (offering.itemCost.id == 0)
        {
            affordable = offeringCostBox.AddResourceCost(offering.resCost);
        }
        else
        {
            affordable = offeringCostBox.AddItemCost(offering.itemCost);
        }

        if (!affordable)
        {
            offeringCostBox.button.interactable = false;
        }
        else if (GM.player.blessings.activeBlessings.Count >= GM.blessingMgr.blessingCurrentSlots)
        {
            offeringCostBox.button.interactable = false;
        }
        else
        {
            offeringCostBox.button.interactable = true;
        }

        if (GM.player.blessings.blessingResets > 0)
        {
            resetOffering.interactable = true;
        }
        else
        {
            resetOffering.interactable = false;
        }
    }

    public void ConfirmOferring()
    {
        if (GM.player.blessings.confirmOfferings)
        {
            GM.blessingMgr.ConfirmOferring(offering);
        }
        else
        {
            GM.blessingMgr.EnactBlessing(offering);
        }
    }

    public void ResetOffering()
    {
        if (GM.player.blessings.confirmOfferingReset)
        {
            GM.blessingMgr.ConfirmOferringReset(offering);
        }
        else
        {
            GM.blessingMgr.ResetOffering(offering);
        }
    }

    public void ShowPossibleTypes()
    {
        GM.blessingMgr.ShowPossibleTypesWindow(slot);
    }
}
