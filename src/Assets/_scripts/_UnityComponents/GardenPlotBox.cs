/*
 * Controls one garden plot's box in the garden screen. LoadGardenPlot binds a plot and draws it.
 * UpdateBox is passed a duration, advances the plot through GrowOrEngineer, redraws when that
 * reports a change, and rewrites the harvest and time labels for the current activity. The quick
 * buttons harvest, replant or switch to bioengineering through the garden manager and then redraw.
 * Each box also owns a scaling button panel, and toggling one through SwapOpenClosed closes any
 * others open in the manager's list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BreakInfinity;

public class GardenPlotBox : MonoBehaviour
{
    public GameManager GM;

    public GardenPlot gardenPlot;
    /// <summary>
    /// Refreshed only in the grow case of SetNewPlotActivity, so in other activities it keeps the
    /// last grown plant's data. That is the value QuickHarvest hands to the manager.
    /// </summary>
    public PlantData plantData;

    public Transform buttonPanel;
    public Image activityImage;
    public ImageAnimation gardenAnimation;
    public TextMeshProUGUI activityText;
    public TextMeshProUGUI durationText;
    public TextMeshProUGUI harvestQtyText;
    public TextMeshProUGUI harvestPerHourText;

    public AdvancedButton OpenPanelButton;
    public Sprite openImage;
    public Sprite closeImage;

    /// <summary>
    /// Tracks the panel state so SwapOpenClosed knows whether to hide or show it.
    /// </summary>
    public bool isOpen;

    public void HideButtonPanel()
    {
        // Scaling both axes to 0 over 0.33 seconds hides the panel; ShowButtonPanel tweens them
        // back to 1.
        LeanTween.scaleY(buttonPanel.gameObject, 0, 0.33f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scaleX(buttonPanel.gameObject, 0, 0.33f).setEase(LeanTweenType.easeInOutSine);
        OpenPanelButton.GetComponent<Image>().sprite = openImage;

        isOpen = false;
    }

    public void LoadGardenPlot(GardenPlot plot)
    {
        gardenPlot = plot;
        SetNewPlotActivity();

        gameObject.SetActive(true);
    }

    public void QuickEngineer()
    {
        if (gardenPlot.currentActivity == GardenPlotFunction.none) { return; } // skip this step

        // A growing plot is harvested first, through the manager's selection fields, so its crop
        // is collected before the plot switches to engineering.
        if (gardenPlot.currentActivity == GardenPlotFunction.grow)
        {
            GM.gardenMgr.selectedPlot = gardenPlot;
            GM.gardenMgr.selectedPlantData = plantData;

            GM.gardenMgr.HarvestSelectedPlot();
        }
        gardenPlot.StartEngineering();
        SwapOpenClosed();
        SetNewPlotActivity();

    }

    public void QuickHarvest()
    {

        // The selection fields are set first because HarvestSelectedPlot takes no arguments and
        // acts on the manager's current selection.
        GM.gardenMgr.selectedPlot = gardenPlot;
        GM.gardenMgr.selectedPlantData = plantData;

        GM.gardenMgr.HarvestSelectedPlot();

        SetNewPlotActivity();
    }

    public void QuickReplant()
    {

        // Only a growing plot is replanted. In any other activity the box is just redrawn and its
        // panel toggled.
        if (gardenPlot.currentActivity == GardenPlotFunction.grow)
        {
            gardenPlot.Replant(GM);
        }
        
        SetNewPlotActivity();
        SwapOpenClosed();
    }

    public void SetNewPlotActivity()
    {
        switch (gardenPlot.currentActivity)
        {
            case GardenPlotFunction.engineer:

                // At 30 or above, the general bonuses icon is shown. Below that, the next plant's
                // resource icon is shown in black; for example, highest unlocked plant 12 shows
                // plant 13's icon.
                if (GM.player.garden.highestUnlockedPlant >= 30)
                {
                    activityImage.sprite = Resources.Load<Sprite>("Icons/UI/Garden/gardenBonusesIcon");
                    activityImage.color = Color.white;
                }
                else
                {
                    activityImage.sprite = CustomFunctions.GetResourceSprite(PlantData.GetPlantData(GM.player.garden.highestUnlockedPlant + 1).type);
                    activityImage.color = Color.black;
                }
               
                activityText.text = "Bioengineering";
                GM.gardenMgr.UpdateBonuses();
                break;

            case GardenPlotFunction.grow:
                plantData = PlantData.GetPlantData(gardenPlot.currentlyGrowing);
                activityImage.sprite = CustomFunctions.GetResourceSprite(plantData.type);
                activityImage.color = Color.white;
                activityText.text = "Growing";
                break;

            case GardenPlotFunction.none:
                activityImage.color = Color.clear;
                activityText.text = "Idle";
                break;

            case GardenPlotFunction.replant:
                activityImage.sprite = CustomFunctions.GetResourceSprite(PlantData.GetPlantData(gardenPlot.currentlyGrowing).type);
                activityImage.color = Color.gray;
                activityText.text = "Replanting";
                break;

            case GardenPlotFunction.transition:
                activityImage.sprite = CustomFunctions.GetResourceSprite(PlantData.GetPlantData(gardenPlot.currentlyGrowing).type);
                activityImage.color = Color.gray;
                activityText.text = "Preparing Plot";
                break;

        }

        GM.gardenMgr.SetBioengineeringHeader();

        // The animation is only started while the garden tab is the current tab.
        if (GM.currentTab == GM.gardenGroup)
        {
            StartAnimation();
        }

    }

    public void ShowButtonPanel()
    {
        LeanTween.scaleY(buttonPanel.gameObject, 1, 0.33f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scaleX(buttonPanel.gameObject, 1, 0.33f).setEase(LeanTweenType.easeInOutSine);
        OpenPanelButton.GetComponent<Image>().sprite = closeImage;

        isOpen = true;
    }

    public void ShowManagePlotPanel()
    {
        GM.gardenMgr.ShowManagePlotPanel(gardenPlot);
    }

    public void StartAnimation()
    {
        switch (gardenPlot.currentActivity)
        {
            case GardenPlotFunction.engineer:
                gardenAnimation.ChangeAction("engineer");
                gardenAnimation.spritePerFrame = 1; // lower = faster
                break;

            case GardenPlotFunction.grow:
                gardenAnimation.ChangeAction("grow");
                gardenAnimation.spritePerFrame = 2;
                break;

            // No spritePerFrame is set here, so the idle action keeps the frame rate of the
            // previous action.
            case GardenPlotFunction.none:
                gardenAnimation.ChangeAction("none");
                break;

            case GardenPlotFunction.replant:
                gardenAnimation.ChangeAction("prep");
                gardenAnimation.spritePerFrame = 1;
                break;

            case GardenPlotFunction.transition:
                gardenAnimation.ChangeAction("prep");
                gardenAnimation.spritePerFrame = 1;
                break;

        }

        gardenAnimation.Unpause();
    }

    public void StopAnimation()
    {
        gardenAnimation.Pause();
    }

    public void SwapOpenClosed()
    {
        if (isOpen)
        {
            HideButtonPanel();
        }
        else
        {
            ShowButtonPanel();
        }

        // Closes every other open box in the manager's list, so toggling one box does not leave a
        // second panel open beside it.
        foreach (GardenPlotBox box in GM.gardenMgr.gardenPlotBoxes)
        {
            if (box != this)
            {
                if (box.isOpen)
                {
                    box.HideButtonPanel();
                }
            }

        }
    }

    public void UpdateBox(float duration)
    {

        // A positive return from GrowOrEngineer triggers a redraw of the image and activity text
        // before the labels below are written.
        if (gardenPlot.GrowOrEngineer(duration, GM) > 0)
        {
            SetNewPlotActivity();
        }

        switch (gardenPlot.currentActivity)
        {
            case GardenPlotFunction.grow:

                double currentHarvest = gardenPlot.GetCurrentHarvestAmount(GM);
                // Dividing by 3600 turns the plot duration into hours. A current harvest of 120
                // with a duration of 7200 gives 2 hours and shows "(60.0 / hr)".
                float durationHrs = gardenPlot.duration / 3600f;
                double harvestPerHr = currentHarvest / (double)durationHrs;
                harvestPerHourText.text = "(" + harvestPerHr.ToString("n1") + " / hr)";
                harvestQtyText.text = currentHarvest.ToString("n0");
                durationText.text = DisplayConversions.FormatTime_D_H_M_S(gardenPlot.duration);
                break;

            case GardenPlotFunction.none:
                durationText.text = "for " + DisplayConversions.FormatTime_D_H_M_S(gardenPlot.duration);
                harvestPerHourText.text = "";
                harvestQtyText.text = "";
                break;

            case GardenPlotFunction.engineer:
                durationText.text = "";
                harvestPerHourText.text = "";
                harvestQtyText.text = "";
                break;

            case GardenPlotFunction.replant:
                // Divides by the manager's regrow reduction multiplier, then multiplies by the
                // plot's GetUpgradeValue(3), left to right. Duration 600, multiplier 2 and upgrade
                // value 0.5 show 150.
                durationText.text = DisplayConversions.FormatTime_D_H_M_S(gardenPlot.duration / (float)GM.gardenMgr.regrowRedutionMult * (float)gardenPlot.GetUpgradeValue(3)) + " left";
                harvestPerHourText.text = "";
                harvestQtyText.text = "";
                break;

            case GardenPlotFunction.transition:
                // Same calculation as replant, using the prep reduction multiplier instead.
                durationText.text = DisplayConversions.FormatTime_D_H_M_S(gardenPlot.duration / (float)GM.gardenMgr.prepRedutionMult * (float)gardenPlot.GetUpgradeValue(3)) + " left";
                harvestPerHourText.text = "";
                harvestQtyText.text = "";
                break;
        }

    }

}
