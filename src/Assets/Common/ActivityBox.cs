/*
 * LoadActivity fills the box from an Activity and also stores the GameManager that the other
 * methods use, so it must be called first. The frame turns green or white as heroMgr marks the
 * current activity, and a click asks heroMgr to switch activity, refreshing the panel only when
 * the switch is accepted.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//One of the hero details tab's activity boxes: an activity's level and progress; clicking it sets the hero's activity.
public class ActivityBox : MonoBehaviour
{
    public GameManager GM;
    [System.NonSerialized] public Activity activity;
    public Image activityIcon;
    public Image frame;
    public TextMeshProUGUI activityName;
    public TextMeshProUGUI levelText;
    public Slider xpBar;
    public Image tooltipImage;

    public void LoadActivity(Activity activity, GameManager GM)
    {
        this.activity = activity;
        this.GM = GM;
        // The icon path is built from the activity enum's name.
        activityIcon.sprite = Resources.Load<Sprite>("Icons/Activities/" + activity.activity);
        activityName.text = DisplayConversions.ActivityName(activity.activity);
        levelText.text = activity.level.ToString("n0");
        xpBar.value = CustomFunctions.PercentToNextLevel(activity.expLast, activity.expNext, activity.exp);
        GM.tooltipPopup.tooltips[tooltipImage.name] = activity.ShowTooltip(true);
    }

    public void ShowAsCurrentActivity()
    {
        frame.color = Color.green;
    }

    public void SetAsNotCurrentActivity()
    {
        frame.color = Color.white;
    }

    public void SelectActivity()
    {
        if (GM.heroMgr.SetHeroActivity(activity.activity))
        {
            GM.heroMgr.UpdateActivityPanel();
        }
    }
}
