/*
 * Shows the messages queued in GM.popupMessages one at a time, and the message at index 0 is
 * always the one on screen. ShowBox scales the box in and draws the head of the queue. NextPopup
 * removes the head and then either draws the new head or closes the box once the queue is empty.
 * DismissAll empties the shared queue and scales the box to zero over 0.25 seconds. NextPopup
 * turns the Dismiss All button on only while more than one message remains.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PopupBox : MonoBehaviour
{
    public GameManager GM;

    public Image border;
    public TMP_Text popupTitle;
    public Image popupImage;
    public TMP_Text popupText;

    public Transform dismissButton;
    public TMP_Text dismissBtnText;

    private void Awake()
    {
        //this goofy thing here fixes a rendering bug
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void DismissAll()
    {
        // The queue is emptied at once, before the shrink tween starts, so a later ShowBox needs
        // new messages to read from index 0.
        GM.popupMessages.Clear();
        LeanTween.scaleY(gameObject, 0, 0.25f).setEase(LeanTweenType.linear);
        LeanTween.scaleX(gameObject, 0, 0.25f).setEase(LeanTweenType.linear);
    }

    public void DisplayNextPopup(PopUpMessage message)
    {
        // An assigned sprite takes priority; otherwise the sprite is loaded from Resources by the
        // customImage path.
        if (message.customSprite != null)
        {
            popupImage.sprite = message.customSprite;
        }
        else
        {
            popupImage.sprite = Resources.Load<Sprite>(message.customImage);
        }

        popupTitle.text = message.title;
        popupText.text = message.message;

        // Importance 3 or more gives a red border, 2 gives yellow, and anything lower gives a
        // fixed custom colour.
        if (message.importance >= 3) { border.color = Color.red; }
        else if (message.importance >= 2) { border.color = Color.yellow; }
        else { border.color = new Color(0.2117f, 0.2431f, 0.4352f); }
    }

    public void NextPopup()
    {
        // Without this guard, an empty queue would make the index 0 read below throw, so the box
        // just closes.
        if (GM.popupMessages.Count == 0) { DismissAll(); return; }

        GM.popupMessages.Remove(GM.popupMessages[0]);

        if (GM.popupMessages.Count > 0)
        {
            DisplayNextPopup(GM.popupMessages[0]);

            // With two or more left, the button count includes the message now showing. For
            // example, 3 left shows "Dismiss All (3)".
            if (GM.popupMessages.Count > 1)
            {
                UpdateDismissButton();
            }
            else
            {
                dismissButton.gameObject.SetActive(false);
            }
        }
        else
        {
            DismissAll();
        }
    }

    public void ShowBox()
    {
        LeanTween.scaleY(gameObject, 1, 0.25f).setEase(LeanTweenType.linear);
        LeanTween.scaleX(gameObject, 1, 0.25f).setEase(LeanTweenType.linear);
        // The dismiss button starts hidden and comes back only through NextPopup and
        // UpdateDismissButton.
        dismissButton.gameObject.SetActive(false);

        // At least one message must be queued, or this index throws.
        DisplayNextPopup(GM.popupMessages[0]);
    }

    public void UpdateDismissButton()
    {
        dismissButton.gameObject.SetActive(true);
        dismissBtnText.text = "Dismiss All (" + GM.popupMessages.Count.ToString() + ")";
    }
}
