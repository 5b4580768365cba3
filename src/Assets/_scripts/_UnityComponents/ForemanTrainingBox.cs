/*
 * Shows one foreman training upgrade in a UI box. AddTraining stores the upgrade and learning
 * speed, loads its icon, fills the trainer name, title and tooltip text by upgrade id, and sets
 * the start button and level label. UpdateTimeLeft then turns the stored remaining time into a
 * progress bar value and a formatted time label. It can be called repeatedly, and does nothing
 * until AddTraining has stored an upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BreakInfinity;

public class ForemanTrainingBox : MonoBehaviour
{
    public GameManager GM;
    public Image trainingImage;
    public Slider trainingProgressSlider;
    public TextMeshProUGUI trainingNameLabel;
    public TextMeshProUGUI trainerLabel;
    public TextMeshProUGUI trainingProgressLabel;
    public TextMeshProUGUI upgradeLevelText;
    public Button startTrainingButton;
    public Image tooltipImage;

    /// <summary>
    /// Set by AddTraining and null until then, which is what UpdateTimeLeft checks before doing any
    /// work.
    /// </summary>
    private ForemanUpgrade upgrade;
    /// <summary>
    /// Divisor applied to both the total and the remaining training time in UpdateTimeLeft.
    /// </summary>
    private float learnSpeed;

    public void AddTraining(ForemanUpgrade upgrade, float learnSpeed)
    {
        this.upgrade = upgrade;
        this.learnSpeed = learnSpeed;

        // The name is set before FillTrainingData runs, because FillTrainingData uses it as the
        // key for this box's entry in the tooltip dictionary.
        tooltipImage.name = CustomFunctions.GetRandomNumber(111, 112).ToString();

        trainingImage.sprite = Resources.Load<Sprite>("Icons/Foremen/" + upgrade.id.ToString());

        FillTrainingData(upgrade.id);

        // The start button is hidden while this upgrade is already training and shown otherwise.
        if (upgrade.currentlyTraining)
        {
            startTrainingButton.gameObject.SetActive(false);
        }
        else
        {
            startTrainingButton.gameObject.SetActive(true);
        }

        upgradeLevelText.text = upgrade.level.ToString("n0");

        UpdateTimeLeft();

    }

    public void UpdateTimeLeft()
    {
        if (upgrade == null) { return; }

        // Both times are divided by learnSpeed, so the slider ratio equals upgradeTimeLeft /
        // upgradeTime. For example, upgradeTime 100, time left 25 and learnSpeed 2 give 50 and
        // 12.5, a slider value of 0.75, and a label built from 12.5.
        float maxTimeTraining = upgrade.upgradeTime / learnSpeed;
        float timeTrainingLeft = (float)upgrade.upgradeTimeLeft / learnSpeed;

        float sliderVal = 1 - (timeTrainingLeft / maxTimeTraining);

        trainingProgressSlider.value = sliderVal;

        trainingProgressLabel.text = DisplayConversions.FormatTime_D_H_M_S(timeTrainingLeft);
    }

    /// <summary>
    /// Ids 0 to 6 each set a trainer label, a training title and a tooltip. Any other id falls to
    /// the default case and leaves all three as they were.
    /// </summary>
    public void FillTrainingData(int trainingID)
    {
        switch (trainingID)
        {
            default:
                break;
            case 0:
                trainerLabel.text = "Trainer: MC Wrench";
                trainingNameLabel.text = "Hammering Time";
                GM.tooltipPopup.tooltips[tooltipImage.name] = "Practice hammering stuff really fast so you can construct and upgrade stuff fasterer";
                break;
            case 1:
                trainerLabel.text = "Trainer: Large Fowl";
                trainingNameLabel.text = "Building Drawings";
                GM.tooltipPopup.tooltips[tooltipImage.name] = "Draw what you want to build first so you can build smart not dumb and decrease the resources needed to construct and upgrade buildings";
                break;
            case 2:
                trainerLabel.text = "Trainer: Naught A. Idiot";
                trainingNameLabel.text = "Influencing Idiots";
                GM.tooltipPopup.tooltips[tooltipImage.name] = "Shout at workers right in their earholes to encourage them to work harder";
                break;
            case 3:
                trainerLabel.text = "Trainer: Curly Cue";
                trainingNameLabel.text = "Take a Number";
                GM.tooltipPopup.tooltips[tooltipImage.name] = "Figure out how to keep track of future efforts, increasing the number of projects that can be queued for future construction";
                break;
            case 4:
                trainerLabel.text = "Trainer: Professor Xtra";
                trainingNameLabel.text = "Grow More Arms";
                GM.tooltipPopup.tooltips[tooltipImage.name] = "Use the extra arms to better multitask and decrease the time penalty for building multiple things at once";
                break;
            case 5:
                trainerLabel.text = "Trainer: Biggus Brainus";
                trainingNameLabel.text = "Learn More Gooder";
                GM.tooltipPopup.tooltips[tooltipImage.name] = "Gooder learning results in less time required for future foreman training";
                break;
            case 6:
                trainerLabel.text = "Trainer: Everyone";
                trainingNameLabel.text = "Stop Whining!";
                GM.tooltipPopup.tooltips[tooltipImage.name] = "Decreases the time a foreman spends pouting after being demoted (a foreman cannot be promoted or train while pouting)";
                break;

        }
    }

    
}
