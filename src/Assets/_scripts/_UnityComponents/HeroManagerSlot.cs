/*
 * One hero entry in the hero manager list. LoadHero binds a hero and draws its avatar, class and
 * status. UpdateHero redraws for the alive or dead state, and ClearSlot blanks and disables the
 * slot. The buttons open the hero's details or ask the manager to swap it by its slot index.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BreakInfinity;

public class HeroManagerSlot : MonoBehaviour
{
    public Hero hero;
    public Button heroButton;
    public Image heroImage;
    public Image statusImage;
    public Image classImage;
    public TextMeshProUGUI rezTimerText;
    public Button swapButton;

    public GameManager GM;
    public Sprite deadImage;

    public void LoadHero(Hero hero)
    {
        this.hero = hero;

        heroImage.sprite = Resources.Load<Sprite>("Avatars/" + hero.avatar.ToString());
        heroImage.color = Color.white;
        classImage.sprite = Resources.Load<Sprite>("Icons/Classes/" + hero.currentClass.id.ToString());
        classImage.color = Color.white;
        statusImage.color = Color.white;
        swapButton.interactable = true;
        heroButton.interactable = true;

        UpdateHero();
    }

    public void UpdateHero()
    {
        // A hero with an empty name drops the slot's reference and leaves the images as they are.
        if (hero.name == "")
        {
            hero = null;
            return;
        }

        // A dead hero shows its resurrection countdown and the dead image, with the status icon
        // hidden. Otherwise the avatar, activity icon and class icon are reloaded and the timer
        // text is blanked.
        if (hero.status == CombatStatus.dead)
        {
            rezTimerText.text = DisplayConversions.FormatTimeInSeconds(hero.rezTimer);
            statusImage.color = Color.clear;
            heroImage.sprite = deadImage;
        }
        else
        {
            heroImage.sprite = Resources.Load<Sprite>("Avatars/" + hero.avatar.ToString());
            statusImage.color = Color.white;
            statusImage.sprite = Resources.Load<Sprite>("Icons/Activities/" + hero.activity.ToString());
            classImage.sprite = Resources.Load<Sprite>("Icons/Classes/" + hero.currentClassID.ToString());
            rezTimerText.text = " ";
        }
    }

    public void ClearSlot()
    {
        hero = null;
        heroButton.interactable = false;
        heroImage.sprite = null;
        heroImage.color = Color.clear;
        classImage.color = Color.clear;
        statusImage.sprite = null;
        statusImage.color = Color.clear;
        rezTimerText.text = " ";
        DisableSwapButton();
    }

    public void ShowMyDetails()
    {
        GM.heroMgr.selectedHero = hero;
        GM.heroMgr.SwitchHeroDetailsPanel("overview");
    }

    public void SwapMe()
    {
        // The manager is given this hero's slot index, looked up from the hero, rather than the
        // hero itself.
        GM.heroMgr.SwapHeroesInList(GM.heroMgr.FindHeroManagerSlotIndex(hero));
    }

    public void DisableSwapButton()
    {
        swapButton.interactable = false;
    }

}
