/*
 * Forwards pointer enter and exit on this UI object to a tooltip popup, using the GameObject's
 * name as the tooltip key. With no popup assigned, hovering does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PopupHolder : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public TooltipPopup tooltipPopup;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (tooltipPopup != null)
        {
            tooltipPopup.DisplayInfo(name);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (tooltipPopup != null)
        {
            tooltipPopup.HideInfo();
        }
    }
}
