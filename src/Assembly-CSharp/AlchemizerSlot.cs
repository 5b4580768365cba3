/*
 * Shows one alchemy vat in a slot and relays clicks on it. LoadVat binds a vat and draws it,
 * UpdateVat advances a converting vat by elapsed time and redraws images, amounts, time left and
 * the claim button, and ColorPulse animates the glow once per call. Claiming and selecting act on
 * the bound vat, so LoadVat must come before either of them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AlchemizerSlot : MonoBehaviour
{
    public GameManager GM;
    public AlchemyVat alchemyVat;
    public Image glowImage;
    public Image contentsImage;
    public Image targetImage;
    public TMP_Text contentsText;
    public TMP_Text targetText;
    public TMP_Text timeLeftText;
    public Button claimButton;
    private float pulse;

    public void LoadVat(AlchemyVat vat)
    {
        alchemyVat = vat;
        // A converting vat without conversion data gets it generated here, before Convert or the
        // time estimate use it.
        if (vat.converting && vat.conversionData == null)
            vat.GenerateConversionData(GM);
        UpdateVat(0);
    }

    //advances the vat by duration and refreshes the display; true when the vat is idle
    public bool UpdateVat(float duration)
    {
        // A duration of 0 only redraws, which is how LoadVat and ClaimResources refresh the slot.
        if (alchemyVat.converting && duration > 0)
            alchemyVat.Convert(duration, GM);

        contentsImage.gameObject.SetActive(alchemyVat.contents != null);
        if (alchemyVat.contents != null)
            contentsImage.sprite = alchemyVat.contents.DisplaySprite();
        targetImage.gameObject.SetActive(alchemyVat.targetResource != null);
        if (alchemyVat.targetResource != null)
            targetImage.sprite = alchemyVat.targetResource.DisplaySprite();
        contentsText.text = alchemyVat.GetResourceAmountString(false);
        targetText.text = alchemyVat.GetResourceAmountString(true);
        timeLeftText.text = alchemyVat.converting ? DisplayConversions.FormatTime_D_H_M_S(alchemyVat.GetExpectedTimeToComplete(GM), 2) : "";
        claimButton.gameObject.SetActive(alchemyVat.targetResource != null && alchemyVat.targetResource.amount >= 1);
        return !alchemyVat.converting;
    }

    //a converting vat glows on and off
    public void ColorPulse()
    {
        if (alchemyVat == null || !alchemyVat.converting)
        {
            glowImage.color = Color.clear;
            return;
        }
        // Each call moves the phase by 0.1, so the alpha runs from 0 to 1 and back over about 63
        // calls.
        pulse += 0.1f;
        glowImage.color = new Color(1, 1, 1, 0.5f + 0.5f * Mathf.Sin(pulse));
    }

    public void ClaimResources()
    {
        if (alchemyVat.targetResource == null)
            return;
        alchemyVat.ClaimResources(GM, alchemyVat.converting);
        UpdateVat(0);
    }

    //clicking an idle vat opens the resource selection for it
    public void SelectVat()
    {
        if (alchemyVat.converting)
            return;
        // A vat still holding output is claimed before it is offered for a new selection.
        if (alchemyVat.targetResource != null)
            ClaimResources();
        GM.alchemyMgr.selectedVat = alchemyVat;
        GM.alchemyMgr.ResetResSelectionBox();
        GM.alchemyMgr.ShowSelectResourcesPanel();
    }
}
