/*
 * Shows and changes which resource tier a building produces in one numbered production slot.
 * LoadProduction reads two upgrade effects from the building: one caps the tier, the other says
 * how many slots are open. A slot whose number is not below that count shows as locked. The up and
 * down handlers step the building's currentlyProducing entry for this slot. After each step they
 * redraw the icon and refresh the building's slot and the fortress production panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ResProdSlot : MonoBehaviour
{
    public GameManager GM;
    public int slot;
    public Image resIcon;
    public Transform lockIcon;
    public Transform upArrow;
    public Transform downArrow;
    public BuildingData data;

    /// <summary>
    /// Cached by LoadProduction; the tier handlers and UpdateIcon rely on it having run.
    /// </summary>
    private Building building;
    private int maxTier;
    private int currentTier;

    public void LoadProduction(Building building, BuildingData data)
    {
        this.building = building;
        this.data = data;
       // Effect 2 gives the highest tier index; with an amount of 3, tiers 0 to 3 can be chosen.
       maxTier = Convert.ToInt32(building.GetBuildingUpgradeEffectAmount(2, true));

        // Effect 1 counts open slots. With a value of 2, slots 0 and 1 open and slot 2 locks; a
        // locked slot returns before currentTier is read.
        if (Convert.ToInt16(building.GetBuildingUpgradeEffectAmount(1, false)) <= slot)
        {
            ShowLocked();
            return;
        }
        else
        {
            ShowUnlocked();
        }
        currentTier = building.currentlyProducing[slot];
        UpdateIcon();
    }

    public void ShowLocked()
    {
        resIcon.color = Color.clear;
        lockIcon.gameObject.SetActive(true);
        upArrow.gameObject.SetActive(false);
        downArrow.gameObject.SetActive(false);
    }

    public void ShowUnlocked()
    {
        resIcon.color = Color.white;
        lockIcon.gameObject.SetActive(false);
    }

    public void ResTierDown()
    {
        if (currentTier > 0)
        {
            // The building's array holds the real tier; the production values and panel are
            // rebuilt from it.
            building.currentlyProducing[slot] -= 1;
            UpdateIcon();
            GM.fortressMgr.GetBuildingSlot(data.id).UpdateProductionValues();
            GM.fortressMgr.UpdateProductionPanel();
        }
    }

    public void ResTierUp()
    {
        if (currentTier < (maxTier))
        {
            building.currentlyProducing[slot] += 1;
            UpdateIcon();
            GM.fortressMgr.GetBuildingSlot(data.id).UpdateProductionValues();
            GM.fortressMgr.UpdateProductionPanel();
        }
    }

    public void UpdateIcon()
    {
        // The tier indexes resourceProduced directly, so that list needs an entry for every tier
        // up to maxTier.
        ResourceType type = data.resourceProduced[building.currentlyProducing[slot]];
        resIcon.sprite = CustomFunctions.GetResourceSprite(type);
        // The arrows hide at the bounds, tier 0 and maxTier, matching the checks in ResTierDown
        // and ResTierUp.
        if (currentTier == (maxTier))
        {
            upArrow.gameObject.SetActive(false);
        }
        else
        {
            upArrow.gameObject.SetActive(true);
        }
        if (currentTier == 0)
        {
            downArrow.gameObject.SetActive(false);
        }
        else
        {
            downArrow.gameObject.SetActive(true);
        }
    }
}
