/*
 * Runs one apothecary brewer in the UI and advances its production. Brew takes an elapsed time and
 * turns it into a fractional quantity using the item's per-unit brew time. It then advances the
 * brewer and quest progress, and stops with a popup once the target total is reached.
 * SetupeBrewerSlot chooses the brewing, complete or idle layout from the brewing flag and the
 * brewed quantities. It runs again after loading, after the first whole unit, on completion and
 * after collection. StartBrewing resets the brewer's counters for a new batch.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;
using System;
using Unity.Services.Core;

public class BrewerSlot : MonoBehaviour
{
    public GameManager GM;
    public Transform brewerSlot;
    public Brewer brewer;
    public bool brewing;
    public InventorySlot brewingItemSlot;
    public Button selectItemToBrewButton;
    public Button sendBrewItemToInventoryButton;
    public Button sendBrewItemToStorageButton;
    public TextMeshProUGUI mainLabel;
    public TextMeshProUGUI bottomLabel;
    public TextMeshProUGUI durationLeftText;
    public Wiggle wiggle;

    /// <summary>
    /// Returns false when idle or when nothing is set to brew, otherwise true; for example, 30
    /// seconds at 10 seconds per unit adds 3 units to brewedQty.
    /// </summary>
    public bool Brew(float duration) {
        if (!brewing) return false;
        // A target under one unit leaves nothing to brew, so the slot leaves the brewing state.
        if (brewer.totalToBrew < 1) {
            brewing = false;
            return false;
        }
        float brewTimeEach = CustomFunctions.CalculateBrewingTime(brewingItemSlot.data.level, GM.apothecaryMgr.apothecaryBrewSpeedBonus);
        double quantityToBrew = duration / brewTimeEach;
        double preBrewQty = brewer.brewedQty;
        brewer.Brew(quantityToBrew);
        GM.player.quester.ApplyQuestProgress(QuestType.brew, quantityToBrew);
        double brewedToQty = brewer.brewedQty;
        // The layout is rebuilt when brewedQty first crosses 1, which shows the collect buttons
        // partway through a batch.
        if (preBrewQty < 1 && brewedToQty >= 1) SetupeBrewerSlot();
        if (brewer.brewedQty >= brewer.totalToBrew) {
            // Any overshoot from the fractional step is clamped, so the brewer holds exactly its
            // target.
            brewer.brewedQty = brewer.totalToBrew;
            brewing = false;
            SetupeBrewerSlot();
            GM.PopUpBox("Brewing Complete!", "An Apothecary brewer finished brewing usables.  You should go collect them.", 2, Feature.apothecary, "icons/UI/apothecary/brew");
        }
        else UpdateDurationRemaining(brewTimeEach);
        UpdateQuantity();
        return true;
    }

    public void CollectItemFromBrewer(string toWhere) {
        GM.apothecaryMgr.CollectItemFromBrewer(brewer, toWhere);
        SetupeBrewerSlot();
    }

    public void LoadBrewer(Brewer brewer) {
        this.brewer = brewer;
        if (brewer.itemBrewing != 0) {
            brewing = true;
            brewingItemSlot.AddDistillerItem(ItemDB.GetItemData(brewer.itemBrewing));
            UpdateQuantity();
        }
        SetupeBrewerSlot();
    }

    public void SetupeBrewerSlot() {
        if (!brewer.unlocked) {
            brewerSlot.gameObject.SetActive(false);
            return;
        }
        brewerSlot.gameObject.SetActive(true);
        if (brewing) {
            mainLabel.text = "Brewing";
            brewingItemSlot.gameObject.SetActive(true);
            selectItemToBrewButton.gameObject.SetActive(false);
            // Under one whole unit there is nothing to collect, so both send buttons stay hidden.
            if (brewer.brewedQty < 1) {
                sendBrewItemToInventoryButton.gameObject.SetActive(false);
                sendBrewItemToStorageButton.gameObject.SetActive(false);
            }
            else {
                sendBrewItemToInventoryButton.gameObject.SetActive(true);
                sendBrewItemToStorageButton.gameObject.SetActive(true);
            }
            bottomLabel.text = "Complete In:";
            durationLeftText.text = DisplayConversions.FormatTime_D_H_M_S(CustomFunctions.CalculateBrewingTime(brewingItemSlot.data.level,
                GM.apothecaryMgr.apothecaryBrewSpeedBonus) * (float)(brewer.totalToBrew - brewer.brewedQty), 2);
        }
        else if (brewer.brewedQty >= brewer.totalToBrew && brewer.brewedQty > 0) {
            mainLabel.text = "Complete";
            brewingItemSlot.gameObject.SetActive(true);
            selectItemToBrewButton.gameObject.SetActive(false);
            sendBrewItemToInventoryButton.gameObject.SetActive(true);
            sendBrewItemToStorageButton.gameObject.SetActive(true);
            bottomLabel.text = "";
            durationLeftText.text = "";
        }
        else {
            mainLabel.text = "Idle";
            brewingItemSlot.gameObject.SetActive(false);
            selectItemToBrewButton.gameObject.SetActive(true);
            sendBrewItemToInventoryButton.gameObject.SetActive(false);
            sendBrewItemToStorageButton.gameObject.SetActive(false);
            bottomLabel.text = "";
            durationLeftText.text = "";
        }
    }

    public void StartBrewing(ItemData data, int qty) {
        brewing = true;
        brewingItemSlot.AddDistillerItem(data);
        brewer.itemBrewing = data.id;
        brewer.totalToBrew = qty;
        brewer.brewedQty = 0;
        wiggle.StartWiggling(999f);
    }

    public void UpdateDurationRemaining(float brewTimeEach) {
        if (!brewing) durationLeftText.text = "";
        else durationLeftText.text = DisplayConversions.FormatTime_D_H_M_S(brewTimeEach * (float)(brewer.totalToBrew - brewer.brewedQty), 2);
    }

    public void UpdateQuantity() {
        // Only whole units are shown: 2.7 brewed of 5 displays as 2 of 5.
        brewingItemSlot.quantityText.text = Math.Floor(brewer.brewedQty).ToString() + " of " + brewer.totalToBrew.ToString();
    }
}
