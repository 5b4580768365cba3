/*
 * Controls the panel of guide pages: it opens pages with an X-scale animation, hides the whole
 * group, and sets which hall boxes and buttons are visible from the player's unlocks, features and
 * buildings. ShowDerp refreshes that visibility, shows the page group, shrinks the page that was
 * open and grows the new one. HideDerpPanel collapses the open page at once and hides the group.
 * currentPage is the state the two methods share: it holds the page last scaled open, and it is
 * cleared on hide so the next ShowDerp has no old page to shrink.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DerpManager : MonoBehaviour
{

    /// <summary>
    /// Gives access to the player state read by SetButtons and to derpPageGroup, the container that
    /// ShowDerp and HideDerpPanel switch on and off.
    /// </summary>
    public GameManager GM;

    public Transform derpMenu;
    public Transform prevPageButton;
    public Transform nextPageButton;

    /// <summary>
    /// The page scaled open by the last ShowDerp call. It is null before the first show and after
    /// HideDerpPanel.
    /// </summary>
    public GameObject currentPage;

    public List<Transform> currentList;
    public int currentListIndex;

    // The Halls
    public Transform fortressBox;
    public Transform blacksmithBox;
    public Transform marketBox;
    public Transform artifactBox;
    public Transform expeditionBox;
    public Transform researchBox;
    public Transform blessingBox;
    public Transform diversBox;
    public Transform libraryBox;
    public Transform gardenBox;
    public Transform dojoBox;
    public Transform airshipsBox;

    // Things
    public Transform alchemistButton;
    public Transform apothecaryButton;
    public Transform bazaarButton;
    public Transform armoryButton;
    public Transform itemsButton;
    public Transform classesButton;
    public Transform talentsButton;
    public Transform skillsButton;
    public Transform activitiesButton;

    // Derp1
    public Transform miniFeaturesBox;
    public Transform portalRoomButton;
    public Transform factionsButton;
    public Transform remulletationButton;

    // Pages
    public GameObject adventurePage;
    public GameObject combatPage;
    public GameObject mapsPage;
    public GameObject heroBasicsPage;
    public GameObject heroStatsPage;
    public GameObject heroClassPage;
    public GameObject heroActivityPage;
    public GameObject equipmentPage;
    public GameObject skillsPage;
    public GameObject talentsPage;

    /// <summary>
    /// A null page falls back to derpMenu, so callers can pass null to open the menu itself.
    /// Example: moving from adventurePage to combatPage shrinks adventurePage to zero over 0.33 s
    /// while combatPage grows to full width over 0.66 s, so the two tweens overlap.
    /// </summary>
    public void ShowDerp(GameObject page)
    {
        // Visibility is refreshed before the page appears, so boxes for features unlocked since
        // the last visit are already shown when the page opens.
        SetButtons();
        GM.derpPageGroup.gameObject.SetActive(true);

        if (page == null)
        {
            page = derpMenu.gameObject;
        }

        if (currentPage != null)
        {
            LeanTween.scaleX(currentPage, 0, 0.33f).setEase(LeanTweenType.easeInOutSine);
        }
        currentPage = page;
        // The previous page is not deactivated; it only ends at zero X scale.
        LeanTween.scaleX(currentPage, 1, 0.66f).setEase(LeanTweenType.easeInOutSine);
    }

    public void HideDerpPanel()
    {
        if (currentPage != null)
        {
            // A duration of 0 makes the collapse immediate, so the ease setting has no visible
            // effect here.
            LeanTween.scaleX(currentPage, 0, 0).setEase(LeanTweenType.easeInOutSine);
        }

        GM.derpPageGroup.gameObject.SetActive(false);
        // Clearing currentPage means the next ShowDerp starts without a shrink tween.
        currentPage = null;
    }

    /// <summary>
    /// Every control is explicitly set on or off, so calling this again after an unlock or lock
    /// keeps the state correct. Three kinds of gate are mixed: Unlocks flags, the unlocked field of
    /// GameFeatures, and one building level.
    /// </summary>
    public void SetButtons()
    {
        // Things
        if (GM.player.IsUnlocked(Unlocks.inventory))
        {
            itemsButton.gameObject.SetActive(true);
        }
        else
        {
            itemsButton.gameObject.SetActive(false);
        }

        if (GM.player.IsUnlocked(Unlocks.activities))
        {
            activitiesButton.gameObject.SetActive(true);
        }
        else
        {
            activitiesButton.gameObject.SetActive(false);
        }

        if (GM.player.IsUnlocked(Unlocks.skills))
        {
            skillsButton.gameObject.SetActive(true);
        }
        else
        {
            skillsButton.gameObject.SetActive(false);
        }

        if (GM.player.IsUnlocked(Unlocks.classes))
        {
            classesButton.gameObject.SetActive(true);
        }
        else
        {
            classesButton.gameObject.SetActive(false);
        }

        if (GM.player.IsUnlocked(Unlocks.talents))
        {
            talentsButton.gameObject.SetActive(true);
        }
        else
        {
            talentsButton.gameObject.SetActive(false);
        }

        // The remulletation button depends on the greenGarden building having level 1 or higher,
        // not on a feature flag.
        if (GM.player.fortress.GetBuilding(BuildingName.greenGarden).level > 0)
        {
            remulletationButton.gameObject.SetActive(true);
        }
        else
        {
            remulletationButton.gameObject.SetActive(false);
        }

        // The fortress feature gates two objects, so miniFeaturesBox is shown or hidden together
        // with fortressBox.
        if (GM.player.GetFeature(Feature.fortress).unlocked)
        {
            fortressBox.gameObject.SetActive(true);
            miniFeaturesBox.gameObject.SetActive(true);
        }
        else
        {
            fortressBox.gameObject.SetActive(false);
            miniFeaturesBox.gameObject.SetActive(false);
        }

        // The portal room button follows the cartographer feature, not a feature of its own name.
        if (GM.player.GetFeature(Feature.cartographer).unlocked)
        {
            portalRoomButton.gameObject.SetActive(true);
        }
        else
        {
            portalRoomButton.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.blacksmith).unlocked)
        {
            blacksmithBox.gameObject.SetActive(true);
        }
        else
        {
            blacksmithBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.marketplace).unlocked)
        {
            marketBox.gameObject.SetActive(true);
        }
        else
        {
            marketBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.alchemy).unlocked)
        {
            alchemistButton.gameObject.SetActive(true);
        }
        else
        {
            alchemistButton.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.apothecary).unlocked)
        {
            apothecaryButton.gameObject.SetActive(true);
        }
        else
        {
            apothecaryButton.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.bazaar).unlocked)
        {
            bazaarButton.gameObject.SetActive(true);
        }
        else
        {
            bazaarButton.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.armory).unlocked)
        {
            armoryButton.gameObject.SetActive(true);
        }
        else
        {
            armoryButton.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.artifacts).unlocked)
        {
            artifactBox.gameObject.SetActive(true);
        }
        else
        {
            artifactBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.expedition).unlocked)
        {
            expeditionBox.gameObject.SetActive(true);
        }
        else
        {
            expeditionBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.research).unlocked)
        {
            researchBox.gameObject.SetActive(true);
        }
        else
        {
            researchBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.blessings).unlocked)
        {
            blessingBox.gameObject.SetActive(true);
        }
        else
        {
            blessingBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.dungeonDiving).unlocked)
        {
            diversBox.gameObject.SetActive(true);
        }
        else
        {
            diversBox.gameObject.SetActive(false);
        }

        // Factions is gated by an Unlocks flag, unlike the feature checks around it.
        if (GM.player.IsUnlocked(Unlocks.factions))
        {
            factionsButton.gameObject.SetActive(true);
        }
        else
        {
            factionsButton.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.library).unlocked)
        {
            libraryBox.gameObject.SetActive(true);
        }
        else
        {
            libraryBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.garden).unlocked)
        {
            gardenBox.gameObject.SetActive(true);
        }
        else
        {
            gardenBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.dojo).unlocked)
        {
            dojoBox.gameObject.SetActive(true);
        }
        else
        {
            dojoBox.gameObject.SetActive(false);
        }

        if (GM.player.GetFeature(Feature.airships).unlocked)
        {
            airshipsBox.gameObject.SetActive(true);
        }
        else
        {
            airshipsBox.gameObject.SetActive(false);
        }
    }
}
