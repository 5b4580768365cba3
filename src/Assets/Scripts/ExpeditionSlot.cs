/*
 * Manages one expedition team's slot, and is also used as an entry in the list of available
 * expeditions. LoadExpeditionTeam binds a team and shows either its running expedition through
 * LoadNewExpedition or an idle slot. UpdateExpedition then refreshes the worker count, distance,
 * time and progress slider each time it is called. CompleteExpedition collects the rewards, shows
 * them through the manager and clears the expedition. Clicks pass this slot or its data to
 * GM.expeditionMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ExpeditionSlot : MonoBehaviour
{
    public ExpeditionTeam expedTeam;
    public Expedition expedition;
    public Slider expedSlider;
    public Image exBGImage;
    public Image typeImage;
    public TextMeshProUGUI distanceLeft;
    public TextMeshProUGUI timeLeft;
    public TextMeshProUGUI levelText;
    public Transform workersImage;
    public TextMeshProUGUI workersText;
    public Image rarity;
    public GameObject claimRewardsButton;
    public GameObject undertakeExpedsButton;
    public GameObject manageTeamButton;
    public Transform cannotAffordIcon;
    public Wiggle wiggle;
    public GameManager GM;
    /// <summary>
    /// True while the idle state is showing, so ShowIdleSlot skips repeat work; LoadNewExpedition
    /// resets it.
    /// </summary>
    private bool clear;

    public bool CheckForUnusedPoints()
    {
        // A red manage button marks a team with points left to spend.
        if (expedTeam.DetermineAvailablePoints(GM) > 0)
        {
            manageTeamButton.GetComponent<Image>().color = Color.red;
            return true;
        }

        manageTeamButton.GetComponent<Image>().color = Color.white;
        return false;
    }

    public void LoadExpeditionTeam(ExpeditionTeam loadedExpedTeam)
    {
        expedTeam = loadedExpedTeam;

        if (expedTeam.expedition != null)
        {
            // An expedition of type none counts as absent and is dropped from the team.
            if (expedTeam.expedition.expedType != ExpedType.none)
            {
                LoadNewExpedition();
            }
            else
            {
                expedTeam.expedition = null;
                ShowIdleSlot();
            }
        }
        else
        {
            ShowIdleSlot();
        }

        manageTeamButton.SetActive(true);
        // Speed is recalculated after loading so time estimates use the team's current values.
        expedTeam.UpdateSpeed(GM);
    }

    public void LoadAvailableExpedition(Expedition exToLoad, GameManager GM, ExpeditionTeam selectedTeam = null)
    {
        expedition = exToLoad;

        exBGImage.sprite = Resources.Load<Sprite>("Icons/Expedition/" + expedition.terrainType.ToString());
        typeImage.sprite = Resources.Load<Sprite>("Icons/Expedition/" + expedition.expedType.ToString());
        rarity.sprite = CustomFunctions.GetRaritySprite(expedition.expedRarity);

        GM.tooltipPopup.tooltips[typeImage.name] = "<size=32>" + expedition.GetTypeDesc() + "</size>";
        GM.tooltipPopup.tooltips[rarity.name] = expedition.expedRarity.ToString();

        levelText.text = expedition.level.ToString();
        // The estimate uses the manager's selectedTeam speed, not the optional parameter, so the
        // manager's selected team must be set even when the parameter is null.
        timeLeft.text = DisplayConversions.FormatTime_D_H_M_S(expedition.CalcTimeRemaining(GM.expeditionMgr.selectedTeam.currentSpeed), 2);

        distanceLeft.text = expedition.distanceRemaining.ToString("n1");
        if (selectedTeam != null)
        {
            // A distance beyond the team's maximum range is shown in red.
            if (expedition.distanceRemaining > selectedTeam.GetMaxDistance(GM))
            {
                distanceLeft.text = "<color=red>" + distanceLeft.text + "</color>";
            }
        }

        bool canAfford = true;
        foreach (Resource res in expedition.costToUndertake)
        {
            // A new Resource is built so the discount does not change the expedition's own cost
            // list.
            Resource adjCost = new Resource(res.type, res.amount);
            if (selectedTeam != null)
            {
                // The discount divides the cost, so 10 with a discount of 2 becomes 5. Any result
                // under 1 is raised to 1, so each listed resource costs at least one.
                adjCost.amount = adjCost.amount / selectedTeam.GetCostDiscount(GM);
            }
            if (adjCost.amount < 1)
            {
                adjCost.amount = 1;
            }
            // One unaffordable resource is enough to show the cannot-afford icon.
            if (GM.player.CanAffordResource(adjCost) == false)
            {
                canAfford = false;
            }
        }
        if (canAfford == false)
        {
            cannotAffordIcon.gameObject.SetActive(true);
        }
        else
        {
            cannotAffordIcon.gameObject.SetActive(false);
        }
    }

    public void LoadNewExpedition()
    {
        clear = false;
        undertakeExpedsButton.SetActive(false);
        // The slider fades in over 0.75, with tweening only if the leanTween setting is enabled.
        CustomFunctions.ShowObject(expedSlider.gameObject, 0.75f, GM.player.settings.IsEnabled(SettingType.leanTween));
        exBGImage.sprite = Resources.Load<Sprite>("Icons/Expedition/" + expedTeam.expedition.terrainType.ToString());
        typeImage.sprite = Resources.Load<Sprite>("Icons/Expedition/" + expedTeam.expedition.expedType.ToString());
        rarity.sprite = Resources.Load<Sprite>("Icons/Rarity/" + expedTeam.expedition.expedRarity.ToString());
        GM.tooltipPopup.tooltips[rarity.name] = expedTeam.expedition.expedRarity.ToString();
        levelText.text = expedTeam.expedition.level.ToString();

        // The claim button appears only once the distance remaining reaches zero.
        if (expedTeam.expedition.distanceRemaining > 0)
        {
            claimRewardsButton.SetActive(false);
        }
        else
        {
            claimRewardsButton.SetActive(true);
        }
        // The wiggle is given a 999 duration; UpdateExpedition stops it when the expedition
        // completes.
        StartWiggling(999f);

        GM.tooltipPopup.tooltips[typeImage.name] = "<size=32>" + expedTeam.expedition.GetTypeDesc() + "</size>";
    }

    public void ShowAvailableExpedition()
    {
        GM.expeditionMgr.ShowAvailableExpeditions(expedTeam);
    }

    public void ShowExpeditionDetails()
    {
        GM.expeditionMgr.ShowExpeditionDetails(expedition);
    }

    public void ShowTeamDetails()
    {
        // selectedSlot tells the manager which slot the team panel belongs to.
        GM.expeditionMgr.selectedSlot = this;
        GM.expeditionMgr.ShowExpeditionTeamDetails(expedTeam);
    }

    public void StartWiggling(float duration)
    {
        wiggle.wiggling = true;
        wiggle.durationLeft = duration;
    }

    public void StopWiggling()
    {
        wiggle.wiggling = false;
    }

    public void UpdateExpedition()
    {
        // The workers badge is hidden when zero or fewer workers are assigned.
        if (expedTeam.assignedWorkers <= 0)
        {
            workersImage.gameObject.SetActive(false);
        }
        else
        {
            workersImage.gameObject.SetActive(true);
            workersText.text = expedTeam.assignedWorkers.ToString("n0");
        }

        if (expedTeam.expedition != null)
        {
            if (expedTeam.expedition.distanceRemaining <= 0)
            {
                claimRewardsButton.SetActive(true);
                timeLeft.text = "COMPLETE!";
                StopWiggling();
            }
            else
            {
                timeLeft.text = expedTeam.expedition.distanceRemaining.ToString("n1") + " km - " + DisplayConversions.FormatTime_D_H_M_S((float)expedTeam.expedition.CalcTimeRemaining(expedTeam.currentSpeed), 2);

                // The slider shows the share of distance covered: 20 total with 5 remaining gives
                // 0.25, so the value is 0.75.
                float sliderAmount = (float)expedTeam.expedition.distanceRemaining / (float)expedTeam.expedition.distance;
                expedSlider.value = 1 - sliderAmount;
            }
        }
    }

    public void RemoveExpedition()
    {
        expedTeam.expedition = null;
        ShowIdleSlot();
    }

    public void ShowIdleSlot()
    {
        if (clear == true)
        {
            return;
        }
        // Hidden at once, with no tween.
        CustomFunctions.HideObject(expedSlider.gameObject, 0, false);

        claimRewardsButton.SetActive(false);
        undertakeExpedsButton.SetActive(true);
        clear = true;
    }

    public void CompleteExpedition()
    {
        if (expedTeam.expedition == null)
        {
            ShowIdleSlot();
            return;
        }
        // The bonus from completion goes to the rewards panel. The panel gets the expedition
        // before RemoveExpedition clears the team's reference to it.
        int bonus = expedTeam.expedition.CompleteExpedition(GM, expedTeam);
        claimRewardsButton.SetActive(false);
        GM.expeditionMgr.ShowExpeditionRewards(expedTeam.expedition, bonus);
        RemoveExpedition();
    }

    public void ConfirmAbandon()
    {
        // The abandon confirmation panel acts on the manager's selectedSlot, so it is set before
        // the panel is shown.
        GM.expeditionMgr.selectedSlot = this;
        CustomFunctions.ShowObject(GM.expeditionMgr.confirmPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }
}
