/*
 * A toggle for picking an alchemy resource. SetResType shows a resource and its tooltip and may
 * gray it out, and SelectThisRes reports the pick to alchemyMgr as a source or an output,
 * depending on which toggle array holds this toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlchResSelectToggle : MonoBehaviour
{
    public GameManager GM;
    public ResourceType resourceType;
    public Toggle toggle;
    public Image resImage;
    public Image tipImage;

    public void Awake()
    {
        // The random name is the key for this toggle's tooltip entry in SetResType.
        tipImage.name = CustomFunctions.GetRandomNumber(1000, 1000000).ToString();
    }

    //grayOut: a resource the player has none of can't be picked
    public void SetResType(ResourceType type, bool grayOut)
    {
        resourceType = type;
        resImage.sprite = CustomFunctions.GetResourceSprite(type);
        bool usable = !grayOut || GM.player.GetResource(type).amount >= 1;
        toggle.interactable = usable;
        resImage.color = usable ? Color.white : Color.gray;
        toggle.SetIsOnWithoutNotify(false);
        GM.tooltipPopup.tooltips[tipImage.name] = new Resource(type, 0).DisplayName();
    }

    public void SelectThisRes()
    {
        toggle.SetIsOnWithoutNotify(true);
        if (System.Array.IndexOf(GM.alchemyMgr.resLoadToggles, this) >= 0)
            GM.alchemyMgr.SelectSourceRes(resourceType);
        else
            GM.alchemyMgr.SelectOutputRes(resourceType);
    }
}
