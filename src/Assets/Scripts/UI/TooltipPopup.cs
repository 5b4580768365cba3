/*
 * Looks up tooltip text by key and shows it in a popup next to the mouse pointer. If the key has
 * no text, the popup is hidden instead.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

//Tooltips by the name of the object the pointer is over; PopupHolders ask for them.
public class TooltipPopup : MonoBehaviour
{
    public Dictionary<string, string> tooltips = new Dictionary<string, string>();
    public GameObject popupCanvasObject;
    public TextMeshProUGUI infoText;
    public Vector3 offset = new Vector3(15, -15, 0);

    void Awake()
    {
        popupCanvasObject.SetActive(false);
    }

    public void DisplayInfo(string key)
    {
        // A missing key and an empty string are treated alike. Both hide any popup that is already
        // showing.
        if (!tooltips.TryGetValue(key, out string text) || string.IsNullOrEmpty(text))
        {
            HideInfo();
            return;
        }
        infoText.text = text;
        // The popup is placed in screen coordinates at the pointer plus the offset. The default
        // (15, -15) puts it to the right of the pointer and below it.
        popupCanvasObject.transform.position = Input.mousePosition + offset;
        popupCanvasObject.SetActive(true);
    }

    public void HideInfo()
    {
        popupCanvasObject.SetActive(false);
    }
}
