/*
 * Shows one active buff and refreshes its label and tooltip every half second from the Buff it
 * holds. When the buff is null, or both its time and its battle count are used up, the box removes
 * its tooltip, asks the adventure manager to recheck the buff boxes and destroys itself. SetUpBox
 * must run first to supply the manager, the buff and the tooltip key.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class BuffBox : MonoBehaviour
{
    public GameObject buffBox;
    public Image buffImage;
    public TextMeshProUGUI buffText;
    public GameManager GM;
    public Buff buff;

    private readonly float tickPeriod = .5f;
    private float tickTime = 0;

    private void Update() {
        tickTime += Time.deltaTime;
        if (tickTime >= tickPeriod) {
            if (buff == null) DestroyBuffBox();
            else if (buff.buffDuration <= 0 && buff.battlesRemaining <= 0) DestroyBuffBox();
            else {
                string str = DisplayConversions.FormatBonusForDisplay(buff.buff, buff.modAmount, buff.displayType, 2);
                
                buffText.text = str;
                str += " " + CustomFunctions.GetGlobalModDescription(buff.buff) + "\n\n";
                // The battle count takes precedence in the text; the seconds left are shown only
                // when no battles remain.
                if (buff.battlesRemaining == 1) str += "Expires at end of combat";
                else if (buff.battlesRemaining > 1) str += "Expires after " + buff.battlesRemaining.ToString() + " battles";
                else str += buff.buffDuration.ToString("n0") + " seconds left";
                GM.tooltipPopup.tooltips[buffImage.name] = str;
                tickTime = 0f;
            }
        }
    }

    public void SetUpBox(Buff buff, GameManager GM) {
        this.GM = GM;
        this.buff = buff;
        buffImage.GetComponent<PopupHolder>().tooltipPopup = GM.tooltipPopup;
        buffImage.sprite = CustomFunctions.GetGlobalModIcon(buff.buff);
        buffImage.name = Random.Range(0f, 1f).ToString();
    }

    public void DestroyBuffBox() {
        GM.tooltipPopup.tooltips.Remove(buffImage.name);
        GM.adventureMgr.CheckShowHideBuffBoxes();
        Destroy(buffBox);
    }
}
