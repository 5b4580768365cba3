/*
 * Shows one library upgrade with its level, its current value, a buy button and a tooltip; the
 * upgrade index picks the entry in the player's library upgradeLevels, the value format and the
 * tooltip text. LoadUpgrade refreshes the labels, sets the button from the available upgrade
 * points, and stores the tooltip text under the tip image's name. Upgrade spends a point by
 * raising the stored level, then asks libraryMgr to update bonuses and upgrade slots and rewrites
 * the overlay's point count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class LibraryUpgradeSlot : MonoBehaviour
{
    public GameManager GM;
    public TMP_Text upgradeLevel, upgradeValue;
    public Button upgradeButton;
    public Transform tipImage;
    /// <summary>
    /// Index into library.upgradeLevels. Values 0 to 9 have tooltip text below; any other value
    /// falls to default and leaves no tooltip for this slot.
    /// </summary>
    public int upgrade;

    private void Awake()
    {
        // Gives the tip image a name from a random number so it can act as this slot's key in
        // GM.tooltipPopup.tooltips. LoadUpgrade writes under whatever name the image has at that
        // moment.
        tipImage.name = CustomFunctions.GetRandomNumber(197d, 198d).ToString();
    }

    public void LoadUpgrade()
    {
        UpdateLevelValue();
        CheckEnable();

        switch (upgrade)
        {
            default:
                break;
            case 0:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade increases study speed in all circumstances by 2% per level";
                break;
            case 1:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade increases study speed when the book has no mastery stars by 10% per level";
                break;
            case 2:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade increases study speed when the book has one mastery star by 12% per level";
                break;
            case 3:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade increases study speed when the book has two mastery stars by 14% per level";
                break;
            case 4:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade increases study speed when the book has three mastery stars by 16% per level";
                break;
            case 5:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade increases study speed when the book has four mastery stars by 18% per level";
                break;
            case 6:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade reduces the effect divider for each mastery level by .01 per level";
                break;
            case 7:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade reduces the time required multiplier for each mastery level by .01 per level";
                break;
            case 8:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade increases the activity study speed multiplier for all activities by .01 per level";
                break;
            case 9:
                GM.tooltipPopup.tooltips[tipImage.name] = "This upgrade increases the library XP multiplier by .1 per level";
                break;
        }
    }

    public void CheckEnable()
    {
        // The button is enabled whenever at least one point remains, whatever this upgrade's
        // current level is.
        if (GM.player.library.GetAvailableUpgradePoints(GM) > 0)
        {
            upgradeButton.interactable = true;
        }
        else
        {
            upgradeButton.interactable = false;
        }
    }

    public void UpdateLevelValue()
    {
        int level = GM.player.library.upgradeLevels[upgrade];
        upgradeLevel.text = "Lv " + level.ToString();
        // Upgrade 6 is shown as a plain number with two decimals; every other upgrade goes through
        // Xmult with two decimals.
        if (upgrade == 6)
        {
            upgradeValue.text = GM.player.library.GetUpgradeValue(upgrade).ToString("n2");
        }
        else
        {
            upgradeValue.text = DisplayConversions.Xmult(GM.player.library.GetUpgradeValue(upgrade), 2);
        }
    }

    public void Upgrade()
    {
        // Without this guard, a click that lands after the points have run out would still raise
        // the level.
        if (GM.player.library.GetAvailableUpgradePoints(GM) > 0)
        {
            GM.player.library.upgradeLevels[upgrade]++;
        }
        // These refreshes run even when no point was spent, so the display is brought back in line
        // either way.
        UpdateLevelValue();
        GM.libraryMgr.UpdateBonuses();
        GM.libraryMgr.UpdateUpgradeSlots();
        // Read after the increment, so the overlay shows the points left after this purchase.
        GM.libraryMgr.overlayUpgPointsText.text = GM.player.library.GetAvailableUpgradePoints(GM).ToString();
    }
}
