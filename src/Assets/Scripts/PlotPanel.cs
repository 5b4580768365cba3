/*
 * Displays a plot box: either a plot point's title, text, quote and image looked up by id, or an
 * artifact find with its icon and name. CloseBox hands the panel to GM.ClosePlotBox.
 * StartDestroyCountDown sets a one-second timer, after which Update destroys the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlotPanel : MonoBehaviour
{
    public GameManager GM;
    public TextMeshProUGUI plotTitleText;
    public TextMeshProUGUI plotContentText;
    public TextMeshProUGUI plotQuoteText;
    public Image plotImage;
    public Image subPlotImage;

    /// <summary>
    /// A negative value means no countdown is running; Update only counts down while the value is
    /// above zero.
    /// </summary>
    public float destroyCountdown = -1;

    public void Update()
    {
        if (destroyCountdown > 0)
        {
            destroyCountdown -= Time.deltaTime;
            if (destroyCountdown <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    public void CloseBox()
    {
        GM.ClosePlotBox(this);
    }

    public void DusplayArtifactPlot(GameManager GM, ArtifactData artData, string quote)
    {
        this.GM = GM;
        plotTitleText.text = "You found an Artifact!";
        plotImage.sprite = Resources.Load<Sprite>("Plot/artifact");
        plotQuoteText.text = quote;

        subPlotImage.gameObject.SetActive(true);
        subPlotImage.sprite = artData.icon;
        plotContentText.text = "At the end of this map you found an artifact -" + artData.name + "- just laying around.  " +
            "How lucky!  Go visit the Artifactory to see what it does and charge that sucker!";
    }

    public void DisplayPlot(PlotPoint plotPoint, GameManager GM)
    {
        this.GM = GM;
        plotTitleText.text = plotPoint.title;
        plotContentText.text = plotPoint.description;
        plotQuoteText.text = plotPoint.plotQuote;
        // The image is loaded from Plot/ plus the id, e.g. Plot/4 for id 4.
        plotImage.sprite = Resources.Load<Sprite>("Plot/" + plotPoint.id.ToString());
    }

    public void StartDestroyCountDown()
    {
        destroyCountdown = 1f;
    }
}
