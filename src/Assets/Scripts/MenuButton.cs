/*
 * Runs one main menu button. CheckUnlock enables or disables it from a Feature's unlocked state
 * and sets its label or icon colour, Click switches GM to the target tab, and Alert starts a timed
 * flash. Update does the flashing: while alerting, it toggles the label text (big buttons) or the
 * background image (small buttons) between white and red every .33 s until alertTimeLeft runs out,
 * then sets it back to white. Opening the target tab, through Click or because GM.currentTab
 * already matches, shortens the alert to a single last frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MenuButton : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Feature.none makes the button always clickable. Feature.inventory is checked through the
    /// player's Unlocks instead of GetFeature.
    /// </summary>
    public Feature requiredFeature;
    public CanvasGroup target;
    public Button menuButton;
    public Image menuIcon, buttonImage;
    public TMP_Text menuButtonText;
    /// <summary>
    /// Big buttons show a text label and flash the text; small ones show an icon and flash
    /// buttonImage.
    /// </summary>
    public bool bigButton;
    public bool alerting;
    /// <summary>
    /// alertTimeLeft counts down the whole alert, and swapTimeLeft counts down to the next colour
    /// swap.
    /// </summary>
    public float alertTimeLeft, swapTimeLeft;

    void Update()
    {
        if (alerting)
        {
            if (alertTimeLeft > 0)
            {
                // Using 0.001 instead of 0 lets the countdown below reach zero this frame and pass
                // through the reset branch, which puts the colour back to white.
                if (GM.currentTab == target)
                {
                    alertTimeLeft = 0.001f;
                }

                alertTimeLeft -= Time.deltaTime;
                // Ending here returns before the swap step, so the button finishes on white even
                // if it was red at that moment.
                if (alertTimeLeft <= 0)
                {
                    alerting = false;
                    if (bigButton)
                    {
                        menuButtonText.color = Color.white;
                    }
                    else
                    {
                        buttonImage.color = Color.white;
                    }
                    return;
                }

                // With the default Alert(8), there are about 8 / .33 ≈ 24 swaps, so the colour
                // turns red roughly 12 times.
                swapTimeLeft -= Time.deltaTime;
                if (swapTimeLeft <= 0)
                {
                    if (bigButton)
                    {
                        // Any colour that isn't white, including the gray set for a locked big
                        // button, turns white on this swap.
                        if (menuButtonText.color == Color.white)
                        {
                            menuButtonText.color = Color.red;
                        }
                        else
                        {
                            menuButtonText.color = Color.white;
                        }

                        swapTimeLeft = .33f;
                    }
                    else
                    {
                        if (buttonImage.color == Color.white)
                        {
                            buttonImage.color = Color.red;
                        }
                        else
                        {
                            buttonImage.color = Color.white;
                        }

                        swapTimeLeft = .33f;
                    }
                }


            }
        }

    }

    /// <summary>
    /// Fortress alerts are dropped until TotalBuildingBuilt reaches 3. Any other alert starts, or
    /// restarts, with a fresh time that defaults to 8 s. swapTimeLeft is not reset here.
    /// </summary>
    public void Alert(float time = 8f)
    {
        if (requiredFeature == Feature.fortress && GM.fortressMgr.TotalBuildingBuilt() < 3)
        {
            return;
        }

        alerting = true;
        alertTimeLeft = time;
    }

    /// <summary>
    /// Unlocked big buttons get white text and the feature's name, and locked ones get gray text
    /// and a joke label. Small buttons only tint menuIcon white or black.
    /// </summary>
    public void CheckUnlock()
    {
        if (requiredFeature == Feature.none)
        {
            menuButton.interactable = true;
        }
        else
        {
            bool unlocked;
            if (requiredFeature == Feature.inventory)
            {
                unlocked = GM.player.IsUnlocked(Unlocks.inventory);
            }
            else
            {
                unlocked = GM.player.GetFeature(requiredFeature).unlocked;
            }
            
            if (unlocked)
            {
                menuButton.interactable = true;
                if (bigButton)
                {
                    menuButtonText.color = Color.white;

                    switch (requiredFeature)
                    {
                        case Feature.airships:
                            menuButtonText.text = "Airships";
                            break;
                        case Feature.artifacts:
                            menuButtonText.text = "Artifacts";
                            break;
                        case Feature.blacksmith:
                            menuButtonText.text = "Blacksmith";
                            break;
                        case Feature.blessings:
                            menuButtonText.text = "Blessings";
                            break;
                        case Feature.dojo:
                            menuButtonText.text = "DoughJough";
                            break;
                        case Feature.dungeonDiving:
                            menuButtonText.text = "Divers Den";
                            break;
                        case Feature.expedition:
                            menuButtonText.text = "Expeditions";
                            break;
                        case Feature.fishing:
                            menuButtonText.text = "Fishing";
                            break;
                        case Feature.fortress:
                            menuButtonText.text = "Fortress";
                            break;
                        case Feature.garden:
                            menuButtonText.text = "Garden";
                            break;
                        case Feature.inventory:
                            menuButtonText.text = "Inventory";
                            break;
                        case Feature.library:
                            menuButtonText.text = "Library";
                            break;
                        case Feature.marketplace:
                            menuButtonText.text = "Market";
                            break;
                        case Feature.research:
                            menuButtonText.text = "Research";
                            break;
                        case Feature.tavern:
                        // These features have no label set in either branch, so their text stays
                        // as it was set in the scene or by an earlier call.
                        case Feature.cartographer:
                        case Feature.relics:
                        case Feature.alchemy:
                        case Feature.apothecary:
                        case Feature.bazaar:
                        case Feature.armory:
                        case Feature.quests:
                        case Feature.achievements:
                            break;

                    }
                }
                else
                {
                    menuIcon.color = Color.white;
                }
            }
            else
            {
                menuButton.interactable = false;
                if (bigButton)
                {
                    menuButtonText.color = Color.gray;

                    switch (requiredFeature)
                    {
                        case Feature.airships:
                            menuButtonText.text = "No Means No";
                            break;
                        case Feature.artifacts:
                            menuButtonText.text = "Farts";
                            break;
                        case Feature.blacksmith:
                            menuButtonText.text = "Sculpted Poo";
                            break;
                        case Feature.blessings:
                            menuButtonText.text = "Nothing";
                            break;
                        case Feature.dojo:
                            menuButtonText.text = "Don't Go";
                            break;
                        case Feature.dungeonDiving:
                            menuButtonText.text = "Faceplant";
                            break;
                        case Feature.expedition:
                            menuButtonText.text = "Get Lost!";
                            break;
                        case Feature.fishing:
                            menuButtonText.text = "Catch Turds";
                            break;
                        case Feature.fortress:
                            menuButtonText.text = "Locky Locked";
                            break;
                        case Feature.garden:
                            menuButtonText.text = "Not a Tumor";
                            break;
                        case Feature.inventory:
                            menuButtonText.text = "Zero Things";
                            break;
                        case Feature.library:
                            menuButtonText.text = "Emptiness";
                            break;
                        case Feature.marketplace:
                            menuButtonText.text = "Too Poor";
                            break;
                        case Feature.research:
                            menuButtonText.text = "Dumb Stuff";
                            break;
                        case Feature.tavern:
                        case Feature.cartographer:
                        case Feature.relics:
                        case Feature.alchemy:
                        case Feature.apothecary:
                        case Feature.bazaar:
                        case Feature.armory:
                        case Feature.quests:
                        case Feature.achievements:
                            break;

                    }
                }
                else
                {
                    menuIcon.color = Color.black;
                }
            }
        }
    }

    /// <summary>
    /// StopAlerting only shortens the timer. Update still performs the white reset on its next
    /// frame while alerting is true.
    /// </summary>
    public void Click()
    {
        GM.ChangeTabs(target);
        StopAlerting();
    }

    /// <summary>
    /// 0.001 is used rather than 0 because Update only acts while alertTimeLeft &gt; 0. A zero
    /// would skip the reset and could leave a red colour showing.
    /// </summary>
    public void StopAlerting()
    {
        alertTimeLeft = 0.001f;
    }
}
