/*
 * Shows one game feature's level, XP progress and alert icons. LoadFeature stores the feature and
 * refreshes both the bar and the alerts; the alert images are gathered once in Start and matched
 * to the feature's alerts by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeatureAlertBox : MonoBehaviour
{
    public GameManager GM;

    public GameFeature feature;

    public Slider xpBar;
    public TMPro.TMP_Text levelText;

    public Transform alertBox;
    public Image[] alertImage;

    private void Start()
    {
        // GetComponentsInChildren also returns an Image on alertBox itself, which would then take
        // alert index 0.
        alertImage = alertBox.GetComponentsInChildren<Image>();
    }

    public void LoadFeature(GameFeature gameFeature)
    {
        feature = gameFeature;

        UpdateXpBar();
        UpdateAlerts();
    }

    public void UpdateAlerts()
    {
        int i = 0;
        // The i-th image shows alert i; a null alert hides that image, and a shown one puts its
        // text in the tooltip dictionary under the image's name.
        foreach(Image newAlert in alertImage)
        {
            Alert alert = feature.GetAlert(i);
            if(alert == null)
            {
                newAlert.gameObject.SetActive(false);
            }
            else
            {
                newAlert.gameObject.SetActive(true);
                GM.tooltipPopup.tooltips[newAlert.name] = alert.alertText;
            }
            ++i;
        }
    }

    public void UpdateXpBar()
    {
        // A locked feature hides the whole box, but its level text and bar are still written.
        if (!feature.unlocked)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }

        levelText.text = feature.level.ToString("n0");
        xpBar.value = feature.GetXpPercentage();
    }

    
}
