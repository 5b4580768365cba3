/*
 * Shows one hero in the dojo hero list: avatar, current activity and its multiplier, and current
 * training. Each has a tooltip keyed by its image's object name. Selecting the slot moves the hero
 * onto the training item selected in the dojo manager, then closes the assign panel and rebuilds
 * the dojo view.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DojoHeroSlot : MonoBehaviour
{
    public GameManager GM;
    public Hero hero;

    public Image heroImage;
    public Image activityImage;
    public TMP_Text activityMultText;
    public Image currentTrainingImage;

    /// <summary>
    /// These object names become the tooltip keys used in LoadHero.
    /// </summary>
    private void Awake()
    {
        heroImage.name = CustomFunctions.GetRandomNumber(434, 435).ToString();
        activityImage.name = CustomFunctions.GetRandomNumber(435, 436).ToString();
        currentTrainingImage.name = CustomFunctions.GetRandomNumber(436, 437).ToString();
    }

    public void HideSlot()
    {
        gameObject.SetActive(false);
        hero = null;
    }

    public void LoadHero(Hero loadedHero)
    {
        gameObject.SetActive(true);
        hero = loadedHero;
        
        heroImage.sprite = Resources.Load<Sprite>("Avatars/" + hero.avatar);
        activityImage.sprite = Resources.Load<Sprite>("Icons/Activities/" + hero.activity);
        GM.tooltipPopup.tooltips[activityImage.gameObject.name] = DisplayConversions.ActivityName(hero.activity);
        activityMultText.text = DisplayConversions.Percentage(CustomFunctions.GetDojoActivityMult(hero.activity, GM.dojoMgr.globalActivityBoost));

        GM.tooltipPopup.tooltips[heroImage.gameObject.name] = hero.name + "\n" + hero.currentClassData.className;

        TrainingItem heroCurrentTraining = GM.player.dojo.GetHeroTrainingItem(hero.id);
        // A hero with no training shows a not-found icon and a matching tooltip.
        if (heroCurrentTraining == null)
        {
            currentTrainingImage.sprite = Resources.Load<Sprite>("Icons/UI/NotFound");

            GM.tooltipPopup.tooltips[currentTrainingImage.gameObject.name] = "Not currently training";
        }
        else
        {
            currentTrainingImage.sprite = Resources.Load<Sprite>("Icons/UI/Dojo/" + heroCurrentTraining.id);

            TrainingItemData trainingItemData = TrainingItemData.GetTrainingItemData(heroCurrentTraining.id);
            GM.tooltipPopup.tooltips[currentTrainingImage.gameObject.name] = trainingItemData.name;
        }

        
    }

    /// <summary>
    /// Ignores an empty slot or a hero with ID 0. The hero is first detached from the training item
    /// it currently holds, then loaded into the selected one.
    /// </summary>
    public void SelectThisHero()
    {
        if (hero == null)
        {
            return;
        }
        if (hero.id == 0)
        {
            return;
        }


        TrainingItem previousTraining = GM.player.dojo.GetHeroTrainingItem(hero.id);
        if (previousTraining != null)
        {
            previousTraining.RemoveHero();
        }

        GM.dojoMgr.selectedTrainingItem.LoadHero(hero);

        GM.dojoMgr.CloseAssignHeroPanel();
        GM.dojoMgr.SetupOnStartup();
    }
}
