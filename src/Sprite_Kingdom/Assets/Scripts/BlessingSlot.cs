/*
 * Shows one blessing slot in one of three states: filled, empty or locked. While the blessings tab
 * is open and the blessing has a positive bonus, the slot's glow pulses. LoadBlessing stores the
 * blessing and calls UpdateBlessing, which refreshes the duration, effect text and auto-renew
 * icon, and switches to the empty state once time runs out. A click hands the blessing to the
 * blessing manager's details view.
 */
using GameAnalyticsSDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BlessingSlot : MonoBehaviour
{
    public GameManager GM;
    public Blessing blessing;
    public Image blessingImage;
    public Image autoRenewImage;
    public Image lockImage;
    public Button button;
    public TextMeshProUGUI effectText;
    public TextMeshProUGUI durationText;
    public Image glow;
    public bool fading = true;
    /// <summary>
    /// Each slot draws its own alpha step between .04 and .09 when it is created, so the pulses of
    /// different slots run at different speeds.
    /// </summary>
    public float changeRate = (float)CustomFunctions.GetRandomNumber(.04, .09);

    // Update is called once per frame
    public void Update()
    {
        if (GM.currentTab == GM.blessingsGroup && blessing != null && blessing.bonusAmount > 0) {
            ColorPulse();
        }
    }

    /// <summary>
    /// Called once per frame from Update, it moves the glow's alpha by changeRate between .1 and 1,
    /// clamping and reversing at each end. Example: fading at alpha .15 with a rate of .07 would
    /// reach .08, which is below .1, so alpha snaps to .1 and begins to rise.
    /// </summary>
    public void ColorPulse() {
        Color c = glow.color;
        if (fading) {
            if (c.a - changeRate < .10f) {
                c.a = .1f;
                fading = false;
            }
            else c.a -= changeRate;
        }
        else {
            if (c.a + changeRate > 1) {
                c.a = 1f;
                fading = true;
            }
            else c.a += changeRate;
        }
        glow.color = c;
    }

    public void LoadBlessing(Blessing blessing) {
        this.blessing = blessing;
        blessingImage.color = Color.white;
        blessingImage.sprite = CustomFunctions.GetGlobalModIcon(blessing.bonusType);
        UpdateBlessing();
        lockImage.gameObject.SetActive(false);
        button.interactable = true;
        GM.tooltipPopup.tooltips[blessingImage.name] = blessing.name + "\n\nClick to see blessing details";
    }

    public void ShowBlessingDetails() {
        GM.blessingMgr.selectedBlessing = blessing;
        GM.blessingMgr.LoadBlessingDetails();
    }

    public void ShowEmptySlot() {
        blessing = null;
        blessingImage.color = Color.clear;
        lockImage.gameObject.SetActive(false);
        effectText.text = "EMPTY";
        GM.tooltipPopup.tooltips[blessingImage.name] = "No blessing... consider putting one here, maybe?";
        button.interactable = false;
        durationText.text = "";
        autoRenewImage.gameObject.SetActive(false);
        Color c = glow.color;
        c.a = 0f;
        glow.color = c;
    }

    public void ShowLockedSlot() {
        blessingImage.color = Color.clear;
        lockImage.gameObject.SetActive(true);
        GM.tooltipPopup.tooltips[blessingImage.name] = "";
        effectText.text = "";
        durationText.text = "";
        button.interactable = false;
        autoRenewImage.gameObject.SetActive(false);

        Color c = glow.color;
        c.a = 0f;
        glow.color = c;
    }

    public void UpdateBlessing() {
        durationText.text = GM.blessingMgr.FormatBlessingTime(blessing.durationRemaining);
        double blessingMultiplier = GM.blessingMgr.blessingPowerBonus;
        // A blessing that itself raises blessing power is not scaled by that bonus; every other
        // type is multiplied by the manager's blessingPowerBonus.
        if (blessing.bonusType == GlobalModTypes.blessingPower) blessingMultiplier = 1;
        effectText.text = DisplayConversions.FormatBonusForDisplay(blessing.bonusType, blessing.bonusAmount * blessingMultiplier, UpgradeDisplayType.percent, 1);
        if (blessing.autoRenew) autoRenewImage.gameObject.SetActive(true);
        else autoRenewImage.gameObject.SetActive(false);
        // This check comes last, so an expired blessing ends in the empty state even though its
        // text was just written.
        if (blessing.durationRemaining <= 0) ShowEmptySlot();
    }
}
