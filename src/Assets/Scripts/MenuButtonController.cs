/*
 * Applies unlock checks, alerts and the slide-menu state across the menu buttons gathered once in
 * Awake. Alerts are set and cleared by matching each button's required feature, and menuOut
 * records whether the slide menu is shown.
 */
using UnityEngine;

//The menu of tab buttons: unlocks, alerts, and the slide-out menu.
public class MenuButtonController : MonoBehaviour
{
    public GameManager GM;
    public Transform menuButtonContainer;
    public MenuButton[] menuButtons;
    public Transform slideMenu;
    public bool menuOut;

    void Awake()
    {
        menuButtons = menuButtonContainer.GetComponentsInChildren<MenuButton>();
    }

    public void CheckButtonUnlocks()
    {
        foreach (MenuButton button in menuButtons)
        {
            button.CheckUnlock();
        }
    }

    public void SetAlert(Feature feature, float time)
    {
        foreach (MenuButton button in menuButtons)
        {
            // No alert is set on a button whose target tab is already open.
            if (button.requiredFeature == feature && GM.currentTab != button.target)
            {
                button.Alert(time);
            }
        }
    }

    public void ClearAlert(Feature feature)
    {
        foreach (MenuButton button in menuButtons)
        {
            if (button.requiredFeature == feature)
            {
                button.StopAlerting();
            }
        }
    }

    public void SlideOutMenu()
    {
        // Tweening follows the player's leanTween setting.
        CustomFunctions.ShowObject(slideMenu.gameObject, 0.3f, GM.player.settings.IsEnabled(SettingType.leanTween));
        menuOut = true;
    }

    public void SlideInMenu()
    {
        // A menu that is already in is not hidden again.
        if (!menuOut)
        {
            return;
        }
        CustomFunctions.HideObject(slideMenu.gameObject, 0.3f, GM.player.settings.IsEnabled(SettingType.leanTween));
        menuOut = false;
    }

    public void ToggleMenu()
    {
        if (menuOut) SlideInMenu();
        else SlideOutMenu();
    }
}
