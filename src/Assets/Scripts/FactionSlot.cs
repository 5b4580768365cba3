/*
 * Shows one faction icon button. A null faction shows the locked sprite, disables selection and
 * blanks the tooltip; otherwise the slot shows the faction's icon and name. Selecting passes the
 * faction id to GM.factionMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class FactionSlot : MonoBehaviour
{
    public GameManager GM;
    public Faction faction;
    public FactionData data;
    public Image factionImage;
    public Button selectButton;
    public Sprite locked;

    void Awake()
    {
        // The random name serves as this image's key in GM.tooltipPopup.tooltips.
        factionImage.name = CustomFunctions.GetRandomNumber(5d, 10d).ToString();
    }

    public void LoadFaction(Faction faction, FactionData data)
    {
        this.faction = faction;
        this.data = data;
        gameObject.SetActive(true);

        if (faction == null)
        {
            factionImage.sprite = locked;
            selectButton.interactable = false;
            GM.tooltipPopup.tooltips[factionImage.name] = "";
        }
        else
        {
            factionImage.sprite = data.icon;
            selectButton.interactable = true;
            GM.tooltipPopup.tooltips[factionImage.name] = data.factionName;
        }
    }

    public void SelectFaction()
    {
        // Reads faction.id, so it needs a non-null faction; LoadFaction disables the button when
        // faction is null.
        GM.factionMgr.UpdateSelectedFaction(faction.id);
    }
}
