/*
 * Shows one dungeon dive in a slot: the hero's avatar, the dungeon name, a progress bar with the
 * time left, the continue-upwards or redo toggle, and the reward icons. LoadInstance binds a
 * DiveInstance and draws everything. AdvanceProgress moves the dive forward and then either
 * redraws the whole slot or only the timer. HideSlot clears the binding, so the other methods need
 * LoadInstance to have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DiverSlot : MonoBehaviour
{
    public GameManager GM;
    public DiveInstance diveInstance;

    public Transform diverSlot;
    public Image heroImage;
    public Image settingImage;

    public Slider progressSlider;
    public TMP_Text dungeonNameText;
    public TMP_Text durationText;

    public Image[] stdRewardImages;
    public Image[] uniqueRewardImages;

    public Sprite continueUpwards;
    public Sprite redoSameLevel;

    /// <summary>
    /// Returns the hero levels gained. A level-up triggers a full reload through LoadInstance,
    /// which already calls UpdateSlot; otherwise only the timer and bar are refreshed.
    /// </summary>
    public int AdvanceProgress(float duration, bool offline = false)
    {
        int heroLevelsGained = diveInstance.AdvanceProgress(duration, GM, offline);
        if (heroLevelsGained > 0)
        {
            LoadInstance(diveInstance);
            return heroLevelsGained;
        }
        UpdateSlot();
        return heroLevelsGained;
    }

    public void HideSlot()
    {
        diverSlot.gameObject.SetActive(false);
        diveInstance = null;
    }

    public void LoadInstance(DiveInstance instance)
    {
        diverSlot.gameObject.SetActive(true);
        diveInstance = instance;
        heroImage.sprite = Resources.Load<Sprite>("Avatars/" + diveInstance.hero.avatar);

        dungeonNameText.text = "D" + diveInstance.dungeonID + ": " + diveInstance.dungeonData.mapName;

        UpdateSlot();
        UpdateSettingImage();
        UpdateResources();
    }

    public void OpenDungeonPanel()
    {
        GM.dungeonDiverMgr.selectedInstance = diveInstance;
        GM.dungeonDiverMgr.ShowDungeonSelectionPanel(diveInstance.hero);
    }

    public void ToggleSetting()
    {
        diveInstance.continueUpwards = !diveInstance.continueUpwards;
        UpdateSettingImage();
    }

    /// <summary>
    /// Shows one image for each reward, in list order, and hides the unused images. The reward
    /// lists must be no longer than the image arrays, or indexing throws.
    /// </summary>
    public void UpdateResources()
    {
        int i = 0;
        foreach (Resource resource in diveInstance.dungeonData.standardDiveRewards)
        {
            stdRewardImages[i].gameObject.SetActive(true);
            stdRewardImages[i].sprite = CustomFunctions.GetResourceSprite(resource.type);
            i++;
        }
        for (; i < stdRewardImages.Length; i++)
        {
            stdRewardImages[i].gameObject.SetActive(false);
        }

        i = 0;
        foreach (Resource resource in diveInstance.dungeonData.uniqueDiveRewards)
        {
            uniqueRewardImages[i].gameObject.SetActive(true);
            uniqueRewardImages[i].sprite = CustomFunctions.GetResourceSprite(resource.type);
            i++;
        }
        for (; i < uniqueRewardImages.Length; i++)
        {
            uniqueRewardImages[i].gameObject.SetActive(false);
        }
    }

    public void UpdateSettingImage()
    {
        if (diveInstance.continueUpwards)
        {
            settingImage.sprite = continueUpwards;
        }
        else
        {
            settingImage.sprite = redoSameLevel;
        }
    }

    /// <summary>
    /// The bar shows the fraction already done. For example, 30 left of 120 total gives 1 - 0.25 =
    /// 0.75.
    /// </summary>
    public void UpdateSlot()
    {
        durationText.text = DisplayConversions.FormatTime_D_H_M_S(diveInstance.GetEffectiveDurationLeft(GM), 2);
        progressSlider.value = 1 - (diveInstance.durationLeft / diveInstance.durationTotal);
    }
}
