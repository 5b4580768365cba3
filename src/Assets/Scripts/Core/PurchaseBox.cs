/*
 * Fills one shop entry from either a repeatable item (ItemData) or a leveled one-time purchase
 * (PurchaseData with its Purchase record). The entry shows the entry's art, name, cost and rarity
 * frame, and the buy button is enabled when the player's DMs cover the price. A purchase locked
 * behind a feature or unlock shows a placeholder. Its buy buttons pass the entry's data to
 * GM.purchaseMgr for confirmation.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PurchaseBox : MonoBehaviour
{
    public GameManager GM;
    public PurchaseData purchaseData;
    public ItemData itemData;
    public Purchase purchase;

    public Image purchaseImage;
    public TMP_Text purchaseName;
    public TextMeshProUGUI purchaseDesc;
    public Image purchaseInfoTip;
    public Button purchaseBtn;
    public TextMeshProUGUI costText;
    public Image purchasedImage;

    public Image rarityImage;
    public Image frame;

    public void Awake()
    {
        // The tip object gets a random numeric name, which LoadItemPurchase then uses as its key
        // in GM.tooltipPopup.tooltips.
        if(purchaseInfoTip != null)
            purchaseInfoTip.gameObject.name = Random.Range(112f, 114f).ToString();
    }

    public void CheckBoughtAffordable(double playerDMs)
    {
        // Once purchased reaches levels, the buy button is swapped for the purchased marker.
        // Otherwise the button is enabled only if the next level's cost is affordable.
        if (purchase.purchased >= purchaseData.levels)
        {
            purchaseBtn.gameObject.SetActive(false);
            purchasedImage.gameObject.SetActive(true);
        }
        else
        {
            purchaseBtn.gameObject.SetActive(true);
            purchasedImage.gameObject.SetActive(false);
            UpdateButton(playerDMs);
        }
    }

    public void HideBox()
    {
        gameObject.SetActive(false);
    }

    public void LoadItemPurchase(ItemData data, double playerDMs)
    {
        gameObject.SetActive(true);
        itemData = data;

        SetRarityColors(data.rarity);

        purchaseImage.sprite = data.image;
        purchaseName.text = data.name;
        costText.text = data.baseValue.ToString();

        // An amount exactly equal to baseValue counts as affordable.
        if (playerDMs >= data.baseValue)
            purchaseBtn.interactable = true;
        else
            purchaseBtn.interactable = false;

        GM.tooltipPopup.tooltips[purchaseInfoTip.gameObject.name] = data.GenerateSpecialTooltip(GM);
    }

    public void LoadPurchase(PurchaseData data, Purchase purch, double playerDMs)
    {
        gameObject.SetActive(true);

        //see if we're supposed to hide it
        bool show = true;
        // If both requirements are set, the unlock check decides alone, because its assignment
        // replaces the feature result.
        if (data.requiredFeature != Feature.none)
            show = GM.player.GetFeature(data.requiredFeature).unlocked;
        if (data.reqdUnlock != Unlocks.none)
            show = GM.player.IsUnlocked(data.reqdUnlock);

        this.purchaseData = data;
        purchase = purch;

        // The cost is written even when the entry ends up hidden.
        UpdateCost();

        if (show)
        {
            // For this purchase, the count bought so far is cast to a Rarity to pick the icon. For
            // example, purchased 2 loads the sprite named after the Rarity whose value is 2.
            if(data.id == 71)
            {
                Rarity rarity = (Rarity)purch.purchased;
                purchaseImage.sprite = Resources.Load<Sprite>("Icons/Rarity/" + rarity);
                purchaseName.text = purchaseData.GetFormattedDesc(purch);
                purchaseDesc.text = purchaseData.GetFormattedLongDesc(purch);
            }
            else
            {
                purchaseName.text = purchaseData.description;

                purchaseImage.sprite = purchaseData.purchaseImage;

                purchaseDesc.text = purchaseData.descriptionLong;
            }            

            CheckBoughtAffordable(playerDMs);
        }
        else
        {
            purchaseName.text = "??????";

            purchaseImage.sprite = Resources.Load<Sprite>("Icons/UI/questionMark");

            purchaseDesc.text = "Will be availble when the associated feature is unlocked";

            purchasedImage.gameObject.SetActive(false);
            // The button stays visible but cannot be pressed, and the purchased marker is hidden.
            purchaseBtn.interactable = false;
        }
    }

    public void ItemPurchase()
    {
        GM.purchaseMgr.ShowRepeatableConfirmationBox(itemData);
    }

    public void OneTimePurchase()
    {
        GM.purchaseMgr.ShowOneTimeConfirmationBox(purchase, purchaseData, this);
    }

    public void SetRarityColors(Rarity rarity)
    {
        rarityImage.color = Color.white;
        rarityImage.sprite = CustomFunctions.GetGlowImage(rarity);

        // A rarity without a case here leaves the frame colour from the previous load.
        switch (rarity)
        {
            case Rarity.crappy:
                frame.color = MyColors.crappy;
                break;
            case Rarity.common:
                frame.color = MyColors.common;
                break;
            case Rarity.uncommon:
                frame.color = MyColors.uncommon;
                break;
            case Rarity.rare:
                frame.color = MyColors.rare;
                break;
            case Rarity.uber:
                frame.color = MyColors.uber;
                break;
            case Rarity.epic:
                frame.color = MyColors.epic;
                break;
            case Rarity.legendary:
                frame.color = MyColors.legendary;
                break;
            case Rarity.mythic:
                frame.color = MyColors.mythic;
                break;
            case Rarity.divine:
                frame.color = MyColors.divine;
                break;
            case Rarity.awesome:
                frame.color = MyColors.awesome;
                break;
        }
        
    }

    public void UpdateButton(double playerDMs)
    {
        // The price is for the next level, indexed by the count already purchased.
        if (playerDMs < purchaseData.GetCost(purchase.purchased))
            purchaseBtn.interactable = false;
        else
            purchaseBtn.interactable = true;
    }

    public void UpdateCost()
    {
        costText.text = purchaseData.GetCost(purchase.purchased).ToString("n0");
    }
}
