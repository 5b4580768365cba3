/*
 * Displays one dojo training item in a UI slot: its name, icon, level, maintenance progress,
 * repair animation, and the hero assigned to train on it with per-effect progress.
 * LoadTrainingItem is the entry point. It binds the item and loads its static data, then refreshes
 * progress through UpdateSlotProgress and the hero area through LoadHeroData, and finally builds
 * the tooltip text. RemoveHero, ApplyTrainingTime and UpdateSlotProgress read trainingItem, so
 * LoadTrainingItem must have run first. Tooltip texts go into the shared GM.tooltipPopup.tooltips
 * dictionary, keyed by the image object names set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class DojoSlot : MonoBehaviour
{
    public GameManager GM;
    public TrainingItem trainingItem;
    public TrainingItemData trainingItemData;
    public DojoProgress curHeroProgress;
    public TMP_Text trainingNameText;
    public Image trainingImage;
    public TMP_Text trainingItemLevelText;
    public Slider trainingMaintenanceSlider;
    public TMP_Text timeLeftUntilBreakingText;
    public ImageAnimation underConstAnimation;
    public Transform heroBox;
    public Image heroImage;
    public Transform removeHeroButton;
    public Transform addHeroBox;
    public Transform effectBox;
    public Image[] trainingEffectImage;
    public Slider[] trainingProgressSlider;
    public TMP_Text[] trainingEffectText;
    public Image[] trainingLevelBG;
    public TMP_Text[] trainingLevelText;
    public TMP_Text[] trainingTimeLeftText;
    public GameObject tipImage;

    void Awake()
    {
        // The names are random numbers so they can serve as separate keys into
        // GM.tooltipPopup.tooltips; LoadTrainingItem writes this slot's tooltip entries under
        // them. Only two effect images are renamed, matching the loops below that handle two
        // effect rows.
        tipImage.name = CustomFunctions.GetRandomNumber(17d, 19d).ToString();
        trainingEffectImage[0].name = CustomFunctions.GetRandomNumber(19d, 21d).ToString();
        trainingEffectImage[1].name = CustomFunctions.GetRandomNumber(21d, 23d).ToString();
    }

    /// <summary>
    /// The item applies the time and reports how much it used. The display is refreshed afterwards
    /// so the sliders and timers show the new effort values.
    /// </summary>
    public int ApplyTrainingTime(float duration)
    {
        int spent = trainingItem.ApplyTrainingTime(duration, this, GM);
        UpdateSlotProgress();
        return spent;
    }

    public void HideSlot()
    {
        gameObject.SetActive(false);
    }

    public void LoadHeroData()
    {
        // A hero id of zero or below means no hero is assigned. The slot then shows the add-hero
        // box and clears both effect rows.
        if (trainingItem.assignedHeroId <= 0)
        {
            heroImage.color = Color.clear;
            addHeroBox.gameObject.SetActive(true);

            heroImage.color = Color.clear;
            removeHeroButton.gameObject.SetActive(false);

            for (int i = 0; i < 2; i++)
            {
                trainingEffectText[i].text = "";
                trainingProgressSlider[i].gameObject.SetActive(false);
                trainingLevelBG[i].gameObject.SetActive(false);
            }
            return;
        }
        heroImage.color = Color.white;
        addHeroBox.gameObject.SetActive(false);
        removeHeroButton.gameObject.SetActive(true);

        heroImage.color = Color.white;
        heroImage.sprite = Resources.Load<Sprite>("Avatars/" + trainingItem.assignedHero.avatar.ToString());

        // Cached here for UpdateSlotProgress, which reads the per-effect levels and effort from
        // it.
        curHeroProgress = trainingItem.assignedHero.GetDojoProgress(trainingItem.id);

        for (int i = 0; i < 2; i++)
        {
            // Level badges appear only for the effect images that LoadTrainingItem activated, so
            // an item that trains one mod shows one badge.
            if (trainingEffectImage[i].IsActive() == true)
            {
                trainingLevelBG[i].gameObject.SetActive(true);
            }
        }
        UpdateSlotProgress();
    }

    public void LoadTrainingItem(TrainingItem item)
    {
        gameObject.SetActive(true);
        this.trainingItem = item;
        trainingItemData = TrainingItemData.GetTrainingItemData(item.id);
        trainingNameText.text = trainingItemData.name;

        // A repairing item shows a gray icon and the running construction animation. Any other
        // activity pauses and hides the animation.
        if (trainingItem.currentActivity == DojoActivity.repairing)
        {
            underConstAnimation.gameObject.SetActive(true);
            underConstAnimation.Unpause();
            trainingImage.color = Color.gray;
        }
        else
        {
            trainingImage.color = Color.white;
            underConstAnimation.Pause();
            underConstAnimation.gameObject.SetActive(false);
        }
        UpdateSlotProgress();

        effectBox.gameObject.SetActive(true);

        trainingImage.gameObject.SetActive(true);
        trainingImage.sprite = Resources.Load<Sprite>("Icons/UI/Dojo/" + item.id.ToString());

        // LoadHeroData refreshes curHeroProgress for this item and then calls UpdateSlotProgress
        // again.
        LoadHeroData();

        // The tooltip starts with the description and gets one line per trained mod. The smallcaps
        // tag opened here is closed when the entry is stored below.
        string tipString = trainingItemData.desc + "\n\n<smallcaps>This item trains:";

        int i = 0;
        // trainedMod must hold no more than two entries, since i indexes the effect arrays that
        // the other loops treat as two long.
        foreach (GlobalModTypes modType in trainingItemData.trainedMod)
        {
            trainingEffectImage[i].gameObject.SetActive(true);
            GM.tooltipPopup.tooltips[trainingEffectImage[i].name] = CustomFunctions.GetGlobalModDescription(modType);
            trainingEffectImage[i].sprite = CustomFunctions.GetGlobalModIcon(modType);
            tipString += "\n" + CustomFunctions.GetGlobalModDescription(modType);
            i++;
        }
        // Hides the unused effect images. With one trained mod, i starts at 1 and only the second
        // image is hidden.
        for (; i < 2; i++)
        {
            trainingEffectImage[i].gameObject.SetActive(false);
        }

        GM.tooltipPopup.tooltips[tipImage.name] = tipString + "</smallcaps>";
    }

    public void RemoveHero()
    {
        // The item clears its hero, so LoadHeroData then sees an id of zero or below and shows the
        // empty state.
        trainingItem.RemoveHero();
        LoadHeroData();
    }

    public void ShowSelectHeroPanel()
    {
        GM.dojoMgr.ShowAssignHeroPanel(this);
    }

    public void UpdateSlotProgress()
    {
        trainingItemLevelText.text = trainingItem.level.ToString();
        // The slider fills by the share of effort already done toward the item's next level.
        trainingMaintenanceSlider.value = 1 - trainingItem.effortToNextLevelLeft / trainingItem.effortToNextLevel;

        if (trainingItem.currentActivity == DojoActivity.repairing)
        {
            // While repairing, the time shown is the remaining effort divided by the global repair
            // rate.
            timeLeftUntilBreakingText.text = DisplayConversions.FormatTime_D_H_M_S(trainingItem.effortToNextLevelLeft / GM.dojoMgr.globalRepairRate, 2);
        }
        else
        {
            if (trainingItem.assignedHeroId <= 0)
            {
                timeLeftUntilBreakingText.text = "--";
            }
            else
            {

                // Remaining effort is divided by the global training rate and by the hero's
                // activity multiplier, so a higher multiplier shortens the time shown.
                timeLeftUntilBreakingText.text = DisplayConversions.FormatTime_D_H_M_S(trainingItem.effortToNextLevelLeft / GM.dojoMgr.globalTrainingRate / CustomFunctions.GetDojoActivityMult(trainingItem.assignedHero.activity, GM.dojoMgr.globalActivityBoost), 2);

                // Fetched lazily in case this runs before LoadHeroData has cached the progress.
                if (curHeroProgress == null)
                {
                    curHeroProgress = trainingItem.assignedHero.GetDojoProgress(trainingItem.id);
                }

                // Hero progress speeds up by 1.1 per item level. At level 2 the factor is 1.21, so
                // 121 effort left, with a rate and multiplier of 1, shows as 100.
                float levelScale = Mathf.Pow(1.1f, trainingItem.level);
                // One UI row per level entry in the hero's progress. The count must not exceed the
                // two-element UI arrays.
                for (int i = 0; i < curHeroProgress.level.Count; i++)
                {
                    trainingProgressSlider[i].gameObject.SetActive(true);
                    trainingProgressSlider[i].value = 1 - (curHeroProgress.effortToNextLevelLeft[i] / curHeroProgress.effortToNextLevel[i]);
                    trainingTimeLeftText[i].text = DisplayConversions.FormatTime_D_H_M_S(curHeroProgress.effortToNextLevelLeft[i] / GM.dojoMgr.globalTrainingRate / levelScale / CustomFunctions.GetDojoActivityMult(trainingItem.assignedHero.activity, GM.dojoMgr.globalActivityBoost), 1);
                    trainingLevelText[i].text = curHeroProgress.level[i].ToString();
                    // The effect value comes from the item data, for this row's index and the
                    // hero's level in it.
                    trainingEffectText[i].text = trainingItemData.CalculateEffect(i, curHeroProgress.level[i]).ToString();
                }
            }
        }
    }
}
