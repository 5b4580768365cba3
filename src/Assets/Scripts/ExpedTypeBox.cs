/*
 * Shows one expedition type with its success and fail counts and a tooltip, blacked out while the
 * type is locked. LoadMetrics fetches the player's metrics for the type and then calls
 * UpdateMetric.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ExpedTypeBox : MonoBehaviour
{
    public GameManager GM;
    public ExpedType type;
    public ExpedMetrics expedMetrics;
    public Image expedImage;
    public TMP_Text successTimeText;
    public TMP_Text failTimesText;

    public void Awake()
    {
        // The random name serves as this image's key in GM.tooltipPopup.tooltips.
        expedImage.name = CustomFunctions.GetRandomNumber(147d, 148d).ToString();
    }

    public void LoadMetrics()
    {
        expedMetrics = GM.player.expeditions.GetExpedMetrics(type);
        UpdateMetric();
    }

    public void UpdateMetric()
    {
        if (GM.expeditionMgr.IsTypeUnlocked(type) == true)
        {
            expedImage.color = Color.white;
            // Each call adds this type's counts again, so the manager's totals keep growing unless
            // they are reset between refreshes.
            GM.expeditionMgr.successCount += expedMetrics.success;
            GM.expeditionMgr.failCount += expedMetrics.fail;
            successTimeText.text = expedMetrics.success.ToString();
            failTimesText.text = expedMetrics.fail.ToString();

            // A throwaway Expedition, used only to get the description and reward text for this
            // type.
            Expedition expTemp = new Expedition()
            {
                expedType = type
            };

            string tip = expTemp.GetTypeDesc() + "\n\nReward: "+ expTemp.GetRewardsDesc();

            // Three types add a discovered-of-maximum line. The others show only the description
            // and reward.
            switch (type)
            {
                case ExpedType.artifact:
                    tip += "\n\n" + GM.player.expeditions.artifactsUnlocked + " of " + GM.player.expeditions.maxArtifactsUnlocked + " artifacts discovered";
                    break;
                case ExpedType.tomb:
                    tip += "\n\n" + GM.player.expeditions.booksUnlocked + " of " + GM.player.expeditions.maxBooksUnlocked + " books discovered";
                    break;
                case ExpedType.trollTower:
                    tip += "\n\n" + GM.player.expeditions.trollsFound + " of " + GM.player.expeditions.maxTrollsFound + " trolls discovered";
                    break;
            }

            GM.tooltipPopup.tooltips[expedImage.name] = tip;
        }
        else
        {
            expedImage.color = Color.black;
            GM.tooltipPopup.tooltips[expedImage.name] = "Currently unavailable";
            successTimeText.text = "";
            failTimesText.text = "";
        }
    }
}
