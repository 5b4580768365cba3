/*
 * Fills one milestone row in one of three states. A reached milestone shows its requirement, icon
 * and description; the next unreached one shows them in grey; later ones show a grey requirement,
 * a question mark icon and a hidden description. ShowEmpty blanks the row and makes the icon
 * transparent, which is why LoadMilestone first sets the icon back to white.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ParticleMilestoneRow : MonoBehaviour
{
    public TextMeshProUGUI particlesRequiredText;
    public Image bonusIcon;
    public TextMeshProUGUI bonusDescription;

    public void LoadMilestone(ParticleMilestone milestone, bool next)
    {
        bonusIcon.color = Color.white;

        if (milestone.reached)
        {
            particlesRequiredText.text = milestone.particlesRequired.ToString("n0");
            bonusIcon.sprite = CustomFunctions.GetGlobalModIcon(milestone.bonusType);
            bonusDescription.text = milestone.bonusDesc;
        }
        else
        {
            if (next)
            {
                // Grey is applied through TextMeshPro rich text tags around the formatted count.
                particlesRequiredText.text = "<color=grey>" + milestone.particlesRequired.ToString("n0") + "</color>";
                bonusIcon.sprite = CustomFunctions.GetGlobalModIcon(milestone.bonusType);
                bonusDescription.text = "<color=grey>" + milestone.bonusDesc + "</color>";
            }
            else
            {
                particlesRequiredText.text = "<color=grey>" + milestone.particlesRequired.ToString("n0") + "</color>";
                bonusIcon.sprite = Resources.Load<Sprite>("Icons/UI/questionMark");
                bonusDescription.text = "<color=grey>??????</color>";
            }
        }
    }

    public void ShowEmpty()
    {
        bonusIcon.color = Color.clear;
        particlesRequiredText.text = "";
        bonusDescription.text = "";
    }
}
