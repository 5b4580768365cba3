/*
 * Displays a single cost entry, either an item or a resource. It shows the held amount against the
 * required amount and colours the cost green or red, toggling an optional button to match.
 * AddItemCost and AddResourceCost each select one mode and clear the other. This matters because
 * CanAfford and UpdateValues check costResource before item. Item boxes also register a tooltip
 * keyed by the tooltip image's object name. FetchFromStorage can top up a missing usable from
 * apothecary storage and then refresh the panel named by boxLocation.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class CostBoxSimple : MonoBehaviour
{
    public GameManager GM;
    public Feature boxLocation;

    public Image icon;

    public Resource playerHeldResource;
    public Resource costResource;
    public Item item;
    public int itemOwnedCount;
    public ItemData data;

    public Image glowImage;

    public TextMeshProUGUI quantityHeldText;
    public TextMeshProUGUI quantityCostText;

    public Image tooltipImage;
    public Button button;

    public Sprite crappyGlow;
    public Sprite commonGlow;
    public Sprite uncommonGlow;
    public Sprite rareGlow;
    public Sprite uberGlow;
    public Sprite epicGlow;
    public Sprite legendaryGlow;
    public Sprite mythicGlow;
    public Sprite divineGlow;
    public Sprite awesomeGlow;

    /// <summary>
    /// The tooltip image's object name serves as its key in the shared tooltip dictionary, so it is
    /// set here before any tooltip is stored.
    /// </summary>
    void Awake()
    {
        if (tooltipImage != null)
        {
            tooltipImage.gameObject.name = UnityEngine.Random.Range(0f, 10f).ToString();
        }
    }

    /// <summary>
    /// Returns whether the player can afford the item. Consumables get a usage tooltip built from
    /// the required quantity; all other types get the general item tooltip.
    /// </summary>
    public bool AddItemCost(Item item)
    {
        this.gameObject.SetActive(true);

        this.item = item;
        icon.sprite = item.GetData().image;

        tooltipImage.gameObject.SetActive(true);
        
        if (item.GetData().type == ItemType.consumable)
        {
            GM.tooltipPopup.tooltips[tooltipImage.gameObject.name] = item.GetData().GenerateUsableCostBoxTooltip(GM, item.quantity);
        }
        else
        {
            GM.tooltipPopup.tooltips[tooltipImage.gameObject.name] = item.BuildItemTooltop(GM, false, false, false);
        }

        if (item.GetData().type == ItemType.equipment)
        {
            // Equipment rarity comes from the converted equipment, falling back to crappy when the
            // conversion yields null.
            Equipment equip = item.ConvertToEquipment();
            if (equip == null)
            {
                equip = new Equipment(item.id, Rarity.crappy);
            }

            ShowGlowSprite(equip.rarity);
        }
        else
        {
            ShowGlowSprite(item.GetData().rarity);
        }

        costResource = null;

        tooltipImage.gameObject.SetActive(true);

        UpdateValues();

        return CanAfford();
    }

    /// <summary>
    /// Returns false without showing the box when the cost is null or its type is none. Resource
    /// costs hide the tooltip and make the glow transparent.
    /// </summary>
    public bool AddResourceCost(Resource cost)
    {
        if (cost == null)
        {
            return false;
        }
        if (cost.type == ResourceType.none)
        {
            return false;
        }

        this.gameObject.SetActive(true);

        if (tooltipImage != null)
        {
            tooltipImage.gameObject.SetActive(false);
        }
        glowImage.color = Color.clear;

        costResource = cost;
        icon.sprite = CustomFunctions.GetResourceSprite(cost.type);
        playerHeldResource = GM.player.GetResource(cost.type);

        item = null;

        UpdateValues();

        return CanAfford();
    }

    /// <summary>
    /// A resource cost is checked first. With neither a resource nor an item set, it returns false
    /// and leaves the colours unchanged.
    /// </summary>
    public bool CanAfford()
    {
        if (costResource != null)
        {
            if (!GM.player.CanAffordResource(costResource))
            {
                quantityCostText.color = Color.red;
                if (button != null)
                {
                    button.interactable = false;
                }
                

                return false;
            }
            else
            {
                quantityCostText.color = Color.green;
                if (button != null)
                {
                    button.interactable = true;
                }

                return true;
            }
        }

        if (item != null)
        {
            if(!GM.player.CanAffordItem(item, GM))
            {
                quantityCostText.color = Color.red;
                if (button != null)
                {
                    button.interactable = false;
                }

                return false;
            }
            else
            {
                quantityCostText.color = Color.green;
                if (button != null)
                {
                    button.interactable = true;
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Moves only the shortfall from storage into the inventory, and only if storage can cover all
    /// of it. For example, a need of 10 with 4 owned gives a shortfall of 6; with only 5 stored,
    /// nothing moves. Equipment and materials are never fetched.
    /// </summary>
    public void FetchFromStorage()
    {
        if (item == null)
        {
            return;
        }

        itemOwnedCount = GM.inventoryMgr.GetItemCountFromInventory(item.id, item.GetData().type, false, false);
        
        if (item.GetData().type == ItemType.equipment)
        {
            return; //cannot fetch equipment from storage.
        }

        if(item.GetData().type == ItemType.material)
        {
            return; //cannot fetch materials from storage.
        }

        if(item.quantity <= itemOwnedCount)
        {
            return; //no need to fetch, already in inventory.
        }
        
        if(GM.player.GetPurchase(250).purchased <= 0) //storage purchase is not unlocked
        {
            return;
        }

        int missingQty = item.quantity - itemOwnedCount;

        if (GM.player.apothecary.GetStoredQty(item.id) < missingQty)
        {
            return; //storage does not have enough to fulfill what we actually need. 
        }

        Item storedItem = new Item(item.id, missingQty);

        GM.inventoryMgr.GainItem(storedItem);
        GM.player.apothecary.RemoveItemFromStorage(storedItem.id, storedItem.quantity);

        // The tooltip and the owning panel are rebuilt so the new inventory count shows.
        GM.tooltipPopup.tooltips[tooltipImage.gameObject.name] = item.GetData().GenerateUsableCostBoxTooltip(GM, item.quantity);

        switch(boxLocation)
        {
            case Feature.fortress:
                GM.fortressMgr.UpdateUpgradeCosts(GM.fortressMgr.cureentSelectedUpgrade);
                break;
            case Feature.artifacts:
                GM.artifactMgr.ShowDetailsPanel(GM.artifactMgr.selectedArtifact);
                break;
        }
    }

    /// <summary>
    /// Resets the colour that AddResourceCost cleared. A rarity not listed below leaves the
    /// previous sprite.
    /// </summary>
    public void ShowGlowSprite(Rarity rarity)
    {
        glowImage.color = Color.white;

        switch (rarity)
        {
            case Rarity.crappy:
                glowImage.sprite = crappyGlow;
                return;
            case Rarity.common:
                glowImage.sprite = commonGlow;
                return;
            case Rarity.uncommon:
                glowImage.sprite = uncommonGlow;
                return;
            case Rarity.rare:
                glowImage.sprite = rareGlow;
                return;
            case Rarity.uber:
                glowImage.sprite = uberGlow;
                return;
            case Rarity.epic:
                glowImage.sprite = epicGlow;
                return;
            case Rarity.legendary:
                glowImage.sprite = legendaryGlow;
                return;
            case Rarity.mythic:
                glowImage.sprite = mythicGlow;
                return;
            case Rarity.divine:
                glowImage.sprite = divineGlow;
                return;
            case Rarity.awesome:
                glowImage.sprite = awesomeGlow;
                return;
        }

    }

    public void UpdateValues()
    {
        if(costResource != null)
        {
            quantityCostText.text = DisplayConversions.Display_KMBT(costResource.amount);
            quantityHeldText.text = DisplayConversions.Display_KMBT(playerHeldResource.amount);
        }
        else if(item != null)
        {
            // Equipment is counted by id and rarity together; when conversion fails, the item's
            // own rarity is used here.
            if (item.GetData().type == ItemType.equipment)
            {
                
                Equipment equip = item.ConvertToEquipment();
                if(equip == null)
                {
                    equip = new Equipment(item.id, item.rarity);
                }
                itemOwnedCount = GM.inventoryMgr.GetEquipmentCountFromInventory(equip.id, equip.rarity);
            }
            else
            {
                itemOwnedCount = GM.inventoryMgr.GetItemCountFromInventory(item.id, item.GetData().type, false, false);
            }
            

            quantityCostText.text = DisplayConversions.Display_KMBT(item.quantity);
            quantityHeldText.text = DisplayConversions.Display_KMBT(itemOwnedCount);
        }
    }
}
