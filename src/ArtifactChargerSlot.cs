using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ArtifactChargerSlot : MonoBehaviour
{
    public GameManager GM;
    public ArtifactCharger charger;
    [SerializeField] private ArtifactColor color;
    public Image slotImage;
    public Image glowImage;
    public Image fillBar;
    public Image artifactImage;
    public TMP_Text slotLevelText;
    public Image tipImage;
    public Wiggle wiggle;

    //the colour the scene gives this slot; unset, it follows the charger unlock order by the slot's place on the shelf
    public ArtifactColor chargerColor
    {
        get
        {
            // The value all marks an unset colour. The first read fixes the colour, so a later
            // change to the shelf order does not move it.
            if (color == ArtifactColor.all)
            {
                ArtifactColor[] order = { ArtifactColor.red, ArtifactColor.blue, ArtifactColor.green, ArtifactColor.yellow, ArtifactColor.orange, ArtifactColor.purple, ArtifactColor.white, ArtifactColor.black };
                // This needs ArtifactMgr.Awake to have filled chargingShelfSlots first. A slot
                // that is not on the shelf (index -1) becomes red, and the ninth slot (index 8)
                // wraps back to red.
                color = order[System.Math.Max(0, System.Array.IndexOf(GM.artifactMgr.chargingShelfSlots, this)) % order.Length];
            }
            return color;
        }
    }

    public void Awake()
    {
        // SetTooltip stores this slot's text in tooltipPopup.tooltips under this name, so the name
        // must not change once it is set.
        tipImage.name = CustomFunctions.GetRandomNumber(1000, 1000000).ToString();
    }

    public void LoadCharger(ArtifactCharger charger)
    {
        this.charger = charger;
        glowImage.color = CustomFunctions.GetArtifactColor(charger.color);
        fillBar.color = glowImage.color;
        slotLevelText.text = charger.level.ToString();
        SetArtifactImage();
        UpdateCharge();
    }

    public void LoadArtifact()
    {
        Artifact art = GM.artifactMgr.selectedArtifact;
        // An artifact charges in only one charger at a time, so it is taken out of any other
        // charger first.
        ArtifactCharger other = GM.player.artifactory.IsInCharger(art.id);
        if (other != null)
            other.RemoveArtifact();
        charger.RemoveArtifact();
        charger.artifactId = art.id;
        charger.artifact = art;
        charger.data = art.GetData();
        // Loading turns an off charger on through ToggleCharger, which also recomputes the charge
        // multiple.
        if (!charger.enabled)
            ToggleCharger();
        GM.artifactMgr.UpdateAllChargers();
    }

    public void EjectArtifact()
    {
        charger.RemoveArtifact();
        SetArtifactImage();
        UpdateCharge();
        GM.artifactMgr.UpdateArtifactShelf();
    }

    //switch this charger on or off; the active chargers share the charge rate
    public void ToggleCharger()
    {
        charger.enabled = !charger.enabled;
        if (charger.enabled)
            wiggle.StartWiggling(99999f);
        else
            wiggle.StopWiggling();
        GM.artifactMgr.UpdateCurrentChargeMultiple();
        SetTooltip();
    }

    public void SetArtifactImage()
    {
        artifactImage.gameObject.SetActive(charger.artifactId > 0);
        if (charger.artifactId > 0)
            artifactImage.sprite = charger.data.icon;
    }

    public void SetTooltip()
    {
        string tip = "<size=22>" + charger.color + " charger</size> (level " + charger.level + ")\n";
        // Stored charge and maximum storage are kept in seconds and shown in hours, so 7200 reads
        // as 2.00.
        if (!charger.enabled)
            tip += "Switched off";
        else if (charger.artifactId > 0)
            tip += "Charging " + charger.data.name + ": " + charger.artifact.charge.ToString("n2") + " of " + charger.artifact.chargeForLevel.ToString("n2");
        else
            tip += "Storing charge: " + (charger.storedCharge / 3600).ToString("n2") + " of " + (charger.GetMaxStorage(GM) / 3600).ToString("n2");
        GM.tooltipPopup.tooltips[tipImage.name] = tip;
    }

    public void ShowDetails()
    {
        GM.artifactMgr.ShowChargerDetails(this);
    }

    public void UpdateCharge()
    {
        // A maxed artifact always shows a full bar. Otherwise the fill is capped at 1.
        if (charger.artifactId > 0)
            fillBar.fillAmount = charger.artifact.IsMaxed() ? 1 : Mathf.Min(1, charger.artifact.charge / charger.artifact.chargeForLevel);
        else
            fillBar.fillAmount = charger.storedCharge / charger.GetMaxStorage(GM);
        SetTooltip();
    }
}
