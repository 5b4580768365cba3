/*
 * Drives one apothecary distiller slot. It turns a source usable into a target usable over time
 * and shows its state: empty and ready to load, distilling, or complete and ready to collect.
 * UpdateDistillerSlot works out which state applies from the distiller's item IDs and quantities.
 * That sets the distilling and concentrating flags, which Distill and UpdateDurationRemaining then
 * read. Distill is called with elapsed time, moves source quantity into target quantity, and adds
 * quest progress. When the source runs out, it switches the slot to the collect state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class DistillerSlot : MonoBehaviour
{
    public GameManager GM;
    public Transform distillerSlot;
    public Distiller distiller;

    public bool distilling;
    public bool concentrating;

    public InventorySlot distillingSourceSlot;
    public InventorySlot distillingTargetSlot;

    public Button sentToInventoryButton;
    public Button sendToStorageButton;

    public TextMeshProUGUI distillingFunctionLabel;
    public TextMeshProUGUI durationLeftText;

    public Transform collectButtonPanel;

    public Wiggle wiggle;


    /// <summary>
    /// The level passed on comes from the item in the source slot, so that slot must already hold
    /// an item.
    /// </summary>
    public void CollectItemFromDistiller(string toWhere)
    {
        distilling = false;
        GM.apothecaryMgr.CollectItemFromDistiller(distiller, distillingSourceSlot.item.GetData().level, toWhere);
        UpdateDistillerSlot();
    }

    /// <summary>
    /// Returns false when the slot is not distilling. The source amount processed is the elapsed
    /// time divided by the seconds per unit, capped at what remains. For example, 10 s at 4 s per
    /// unit gives 2.5, cut to 1 if only 1 unit is left. The converted target amount then applies
    /// the efficiency bonus, and that amount also counts toward the distill quest.
    /// </summary>
    public bool Distill(float duration)
    {
        if (distilling == false)
        {
            return false;
        }

        float secPerUnit = CustomFunctions.CalculateDistillingTime(distiller.sourceItemData.level, concentrating, GM.apothecaryMgr.apothecaryDistillSpeedBonus);
        double qtyDistilledPerSec = duration / secPerUnit;
        if(qtyDistilledPerSec > distiller.sourceItemQty)
        {
            qtyDistilledPerSec = distiller.sourceItemQty;
        }

        double qtyConverted = CustomFunctions.CalculateDistillingConversionAmount(qtyDistilledPerSec, concentrating, GM.apothecaryMgr.apothecaryDistillEffBonus);

        distiller.Distill(qtyDistilledPerSec, qtyConverted);
        GM.player.quester.ApplyQuestProgress(QuestType.distill, qtyConverted);
        // Reaching exactly zero moves the slot to the collect state through UpdateDistillerSlot
        // and shows a popup.
        if (distiller.sourceItemQty == 0)
        {
            UpdateDistillerSlot();
            GM.PopUpBox("Distilling Complete!", "One of your distillers and completed distilling what it was distilling!  Go collect your usables!", 2, Feature.apothecary, "icons/UI/apothecary/distiller");
        }
        else
        {
            UpdateDurationRemaining(GM.apothecaryMgr.apothecaryDistillSpeedBonus);
            UpdateQuantities();
        }

        return true;
    }

    public void LoadDistiller(Distiller distiller)
    {
        this.distiller = distiller;
        UpdateDistillerSlot();
    }
    
    /// <summary>
    /// A source ID higher than the target ID means diluting, otherwise concentrating. The
    /// concentrating flag is only set while distilling is in progress, and it changes both the
    /// speed and the conversion in Distill.
    /// </summary>
    public void SetConcrentrateDiluteLabel()
    {
        if (distiller.sourceItemQty == 0 && distiller.targetItemID == 0)
        {
            distillingFunctionLabel.text = "";
            durationLeftText.text = "";
            return;
        }

        if (distiller.sourceItemQty == 0 && distiller.targetItemQty > 0)
        {
            if (distiller.sourceItemID > distiller.targetItemID)
            {
                distillingFunctionLabel.text = "Diluting";
            }
            else
            {
                distillingFunctionLabel.text = "Concentrating";
            }
            
            durationLeftText.text = "Complete!";
            return;
        }

        if(distiller.sourceItemQty > 0 && distiller.targetItemID > 0)
        {
            if (distiller.sourceItemID > distiller.targetItemID)
            {
                distillingFunctionLabel.text = "Diluting";
                concentrating = false;
            }
            else
            {
                distillingFunctionLabel.text = "Concentrating";
                concentrating = true;
            }
        }
    }

    public void SetupReadyToCollect()
    {
        collectButtonPanel.gameObject.SetActive(true);
    }

    public void SetupReadyToLoad()
    {
        distillingSourceSlot.gameObject.SetActive(false);
        distillingTargetSlot.gameObject.SetActive(false);
        collectButtonPanel.gameObject.SetActive(false);
        
        distillingFunctionLabel.text = "";
        durationLeftText.text = "";
    }

    /// <summary>
    /// A locked distiller hides the whole slot. Both IDs at zero means ready to load. No source
    /// left but some target means ready to collect. Source remaining with a target set means
    /// distilling.
    /// </summary>
    public void UpdateDistillerSlot()
    {
        if (distiller.unlocked == false)
        {
            distillerSlot.gameObject.SetActive(false);
            return;
        }
        else
        {
            distillerSlot.gameObject.SetActive(true);
        }

        if (distiller.sourceItemID > 0)
        {
            distillingSourceSlot.gameObject.SetActive(true);

            distillingSourceSlot.AddDistillerItem(distiller.sourceItemData);
            distillingSourceSlot.UpdateQuantity(Convert.ToInt32(distiller.sourceItemQty));
        }
        if (distiller.targetItemID > 0)
        {
            distillingTargetSlot.gameObject.SetActive(true);

            distillingTargetSlot.AddDistillerItem(distiller.targetItemData);
            distillingSourceSlot.UpdateQuantity(Convert.ToInt32(distiller.targetItemQty));
        }

        if(distiller.sourceItemID == 0 && distiller.targetItemID == 0)
        {
            SetupReadyToLoad();
            distilling = false;
        }
        else if (distiller.sourceItemQty == 0 && distiller.targetItemQty > 0)
        {
            SetupReadyToCollect();
            distilling = false;
        }
        else if (distiller.sourceItemQty > 0 && distiller.targetItemID > 0)
        {
            collectButtonPanel.gameObject.SetActive(false);
            distilling = true;
        }

        SetConcrentrateDiluteLabel();
        UpdateQuantities();
    }

    /// <summary>
    /// The time left is the seconds per unit multiplied by the remaining source quantity.
    /// </summary>
    public void UpdateDurationRemaining(double distillSpeedUpgradeBonus)
    {
        if (distilling)
        {
            durationLeftText.text = DisplayConversions.FormatTime_D_H_M_S(CustomFunctions.CalculateDistillingTime(distiller.sourceItemData.level, concentrating, distillSpeedUpgradeBonus) * (float)distiller.sourceItemQty, 2);
        }
        else
        {
            durationLeftText.text = "";
        }
    }

    /// <summary>
    /// The source count is rounded up and the target count rounded down. For example, 2.3 source
    /// shows 3 and 1.7 target shows 1, so a partial unit is not shown as finished.
    /// </summary>
    public void UpdateQuantities()
    {
        distillingSourceSlot.UpdateQuantity(Convert.ToInt32(Math.Ceiling(distiller.sourceItemQty)));
        distillingTargetSlot.UpdateQuantity(Convert.ToInt32(Math.Floor(distiller.targetItemQty)));
    }
}
