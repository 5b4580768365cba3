/*
 * Displays one blacksmith queue entry as either a craft or a fusion, with the matching function
 * icon, item images and tooltip text. Clicks pass the stored entry to the blacksmith manager, so
 * LoadQueueSlot must run before ShowQueueDetails.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class BlacksmithQueueSlot : MonoBehaviour
{
    public GameManager GM;
    public BlacksmithQueue blacksmithQueue;
    public Image functionImage;
    public Image[] craftingImage;
    public Sprite craftIcon;
    public Sprite fuseIcon;

    public void LoadQueueSlot(BlacksmithQueue queue) {
        blacksmithQueue = queue;
        gameObject.SetActive(true);

        // A positive itemId marks a craft, which needs only the first image, so the second is
        // hidden.
        if (queue.itemId > 0) {
            functionImage.sprite = craftIcon;
            craftingImage[1].gameObject.SetActive(false);
            ItemData data = ItemDB.GetItemData(queue.itemId);
            craftingImage[0].sprite = data.image;
            GM.tooltipPopup.tooltips[name] = "Crafting a " + data.name;
        }
        else if (queue.fusionEquipment.Count == 2) {
            functionImage.sprite = fuseIcon;
            craftingImage[1].gameObject.SetActive(true);
            craftingImage[0].sprite = queue.fusionEquipment[0].GetData().image;
            craftingImage[1].sprite = queue.fusionEquipment[1].GetData().image;
            GM.tooltipPopup.tooltips[name] = "Fusing a "
                + DisplayConversions.FormatRarityString(queue.fusionEquipment[0].rarity, "") + " "
                + queue.fusionEquipment[0].GetData().name + " with a "
                + DisplayConversions.FormatRarityString(queue.fusionEquipment[1].rarity, "")  + " "
                + queue.fusionEquipment[1].GetData().name;
        }   
    }

    public void ShowQueueDetails() {
        GM.blacksmithMgr.ShowQueueDetails(blacksmithQueue);
    }
}
