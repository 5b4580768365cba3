/*
 * Sets up one button in a plot list. Unlocked plots get an enabled button, their title and the
 * unlocked sprite; locked ones stay disabled with a placeholder label. Clicking asks GM to open
 * the plot box for the stored id.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlotButtonSlot : MonoBehaviour
{
    public GameManager GM;
    public PlotProgress plotProgress;
    public Button showPlotWindowButton;
    public TextMeshProUGUI plotLabel;
    public Image lockedImage;
    public Sprite unlockedImage;

    public void SetUpButton(PlotProgress plot, GameManager GM)
    {
        this.GM = GM;
        plotProgress = plot;
        if (plot.unlocked)
        {
            showPlotWindowButton.interactable = true;
            // A scratch PlotPoint is built here only to read the title for this id.
            PlotPoint tempPlot = new PlotPoint();
            tempPlot.GeneratePlotPointDetails(plot.id);
            plotLabel.text = tempPlot.title;
            lockedImage.sprite = unlockedImage;
        }
        else
        {
            showPlotWindowButton.interactable = false;
            plotLabel.text = "?????????";
        }
    }

    public void ShowPlotBox()
    {
        GM.GeneratePlotBox(plotProgress.id, false, true, true);
    }
}
