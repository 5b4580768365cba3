/*
 * Displays one blacksmith forge. LoadSlot picks a crafting, fusion or idle view from the forge's
 * state and then refreshes the time label; UpdateDurationLeft can also be called on its own for
 * that. A forge with an item id above zero counts as crafting even if it also holds two fusion
 * items. Otherwise, exactly two fusion items means fusion.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BreakInfinity;

public class ForgeSlot : MonoBehaviour
{
    public GameManager GM;
    public BlacksmithForge blacksmithForge;
    public TMP_Text actionLabelText;
    public TMP_Text durationText;
    public Image craftingImage;
    public InventorySlot[] fusionSlots; // always only first 2 slots

    public void LoadSlot(BlacksmithForge forge)
    {

        gameObject.SetActive(true);

        blacksmithForge = forge;

        if (forge.itemId > 0)
        {
            SetToCrafting();
        }
        else if (forge.fusionEquipment.Count == 2)
        {
            SetToFusion();
        }
        else
        {
            SetToIdle();
        }

        UpdateDurationLeft();
    }

    public void SetToFusion()
    {
        actionLabelText.text = "Fusing...";

        craftingImage.gameObject.SetActive(false);

        int iter = 0;
        // Fills the fusion slots in list order. LoadSlot only calls this with exactly two pieces
        // of equipment, matching the two slots used.
        foreach (Equipment c in blacksmithForge.fusionEquipment)
        {
            fusionSlots[iter].gameObject.SetActive(true);
            fusionSlots[iter].AddItem(c, false);
            iter++;
        }

    }

    public void SetToCrafting()
    {
        actionLabelText.text = "Crafting...";

        craftingImage.gameObject.SetActive(true);
        ItemData data = ItemDB.GetItemData(blacksmithForge.itemId);
        craftingImage.sprite = data.image;
        // The crafted item's name becomes the tooltip keyed by the crafting image's name.
        GM.tooltipPopup.tooltips[craftingImage.name] = data.name;

        fusionSlots[0].gameObject.SetActive(false);
        fusionSlots[1].gameObject.SetActive(false);

        foreach (InventorySlot slot in fusionSlots)
        {
            slot.gameObject.SetActive(false);
        }

    }

    public void SetToIdle()
    {
        craftingImage.gameObject.SetActive(false);

        fusionSlots[0].gameObject.SetActive(false);
        fusionSlots[1].gameObject.SetActive(false);

        actionLabelText.text = "Idle";
        durationText.text = "";
    }


    public void UpdateDurationLeft()
    {
        if (blacksmithForge == null) { return; }

        // While time remains, fusion jobs use the blacksmith manager's fusion speed bonus and all
        // other jobs its craft speed bonus to compute the shown time.
        if (blacksmithForge.forgeTimeLeft > 0)
        {

            if (blacksmithForge.fusionEquipment.Count == 2)
            {
                durationText.text = DisplayConversions.FormatTime_D_H_M_S(blacksmithForge.GetEffectiveTimeLeft(GM.blacksmithMgr.fusionSpeedBonus));
            }
            else
            {
                durationText.text = DisplayConversions.FormatTime_D_H_M_S(blacksmithForge.GetEffectiveTimeLeft(GM.blacksmithMgr.craftSpeedBonus));
            }
            
        }
        else if (blacksmithForge.itemId > 0 || blacksmithForge.fusionEquipment.Count == 2)
        {
            if (GM.player.inv.HaveSpace(GM, ItemType.equipment, false))
            {
                durationText.text = "";
            }
            else
            {
                durationText.text = "waiting for space";
            }
            
        }
        else
        {
            durationText.text = "";
        }
        
    }
}
