using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ArtifactSlot : MonoBehaviour
{
    public GameManager GM;
    public Artifact artifact;
    public Image artifactImage;
    public TMP_Text levelText;
    public Slider chargeBar;
    public Image tipImage;

    public void Awake()
    {
        tipImage.name = CustomFunctions.GetRandomNumber(1000, 1000000).ToString();
    }

    public void LoadArtifact(Artifact artifact, ArtifactData data)
    {
        gameObject.SetActive(true);
        this.artifact = artifact;
        artifactImage.sprite = data.icon;
        if (artifact == null)
        {
            //not discovered yet: a dark silhouette
            artifactImage.color = Color.black;
            levelText.text = "?";
            chargeBar.value = 0;
            GM.tooltipPopup.tooltips[tipImage.name] = "An undiscovered artifact";
            return;
        }

        artifactImage.color = Color.white;
        levelText.text = artifact.IsMaxed() ? "MAX" : artifact.level.ToString("n0");
        chargeBar.value = artifact.IsMaxed() ? 1 : artifact.charge / artifact.chargeForLevel;
        GM.tooltipPopup.tooltips[tipImage.name] = "<size=22>" + data.name + "</size>\n" + artifact.GenerateBonusDisplayString(GM) + " " + CustomFunctions.GetGlobalModDescription(data.bonusType);
    }

    public void ShowDetails()
    {
        if (artifact != null)
            GM.artifactMgr.ShowDetailsPanel(artifact);
    }
}
