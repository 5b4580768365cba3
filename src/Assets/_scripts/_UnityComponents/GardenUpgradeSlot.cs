/*
 * Shows one garden upgrade with its level, bonus, cost and buy button. LoadUpgrade stores the
 * upgrade and its static data and draws either a locked view, when the upgrade is null, or the
 * named view with tooltips. UpdateCostAndLevel then sets the level, bonus text, cost and whether
 * the button can be pressed. PurchaseUpgrade may first route through the garden manager's troll
 * confirmation. It then spends the plant resource, levels up, refreshes the upgrade panel, runs
 * any unlock tied to the upgrade id and updates feature bonuses.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BreakInfinity;

public class GardenUpgradeSlot : MonoBehaviour
{
    public GameManager GM;
    public GardenUpgrade gardenUpgrade;
    public GardenUpgradeData data;
    public Image upgradeImage;
    public TextMeshProUGUI upgradeName;
    public TextMeshProUGUI upgradeLevel;
    public Image upgradeModImage;
    public TextMeshProUGUI upgradeValueText;
    public Image resourceCostImage;
    public TextMeshProUGUI resourceCostText;
    public Image tipImage;
    public Button upgradeButton;

    public void Start()
    {
        // These generated names are the keys this slot uses in the tooltip dictionary for its
        // description and bonus tooltips.
        tipImage.name = CustomFunctions.GetRandomNumber(44, 45).ToString();
        upgradeModImage.name = CustomFunctions.GetRandomNumber(45, 46).ToString();
    }

    public void LoadUpgrade(GardenUpgrade upgrade, GardenUpgradeData data)
    {

        gardenUpgrade = upgrade;
        this.data = data;

        upgradeImage.sprite = Resources.Load<Sprite>("Icons/Garden/" + data.id.ToString());
        
        // A null upgrade is drawn as locked: a black icon, a masked name and bonus tooltip, and no
        // description tip.
        if (upgrade == null)
        {
            upgradeImage.color = Color.black;
            GM.tooltipPopup.tooltips[upgradeModImage.name] = "????";
            upgradeName.text = "????????";
            tipImage.gameObject.SetActive(false);
        }
        else
        {
            upgradeImage.color = Color.white;
            upgradeName.text = data.name;
            tipImage.gameObject.SetActive(true);
            GM.tooltipPopup.tooltips[tipImage.name] = data.desc;
            GM.tooltipPopup.tooltips[upgradeModImage.name] = CustomFunctions.GetGlobalModDescription(GardenUpgradeData.GetGardenUpgradeData(gardenUpgrade.id).upgradeType);
        }

        UpdateCostAndLevel();
        
    }

    public void PurchaseUpgrade()
    {
        // Rounded up the same way as in UpdateCostAndLevel, so the charged amount matches the
        // shown one; a next level cost of 12.3 becomes 13.
        double cost = System.Math.Ceiling(gardenUpgrade.GetNextLevelCost());
        Resource newCost = new Resource(data.plantTypeCost, cost);

        // When the confirmation setting is on and none has been received, the manager is shown a
        // dialog with this slot and the cost, and nothing is spent. A later call with confirmRecd
        // set gets past this check.
        if (GM.player.garden.confirmTrollFeeding && !GM.gardenMgr.confirmRecd)
        {
            GM.gardenMgr.ShowTrollConfirmation(this, newCost);
            return;
        }
        
        if (GM.player.CanAffordResource(newCost))
        {
            GM.player.SpendResource(newCost.type, newCost.amount);
            gardenUpgrade.LevelUp();
            GM.gardenMgr.ShowUpgradePanel();

            // Some upgrade ids trigger extra effects after the level up: an artifact, book or
            // training item unlock with a popup, or a recalculation of all hero stats.
            switch (data.id)
            {
                case 15:
                    ArtifactData artifact = ArtifactDB.GetArtifactData(GM.player.artifactory.UnlockNextArtifact(0).id);
                    GM.PopUpBox("Artifact Discovered", "That troll just crapped out a new artifact, " + 
                        artifact.name + "!  Go check it out at the Artifactory!", 3, Feature.artifacts,
                        "Icons/Artifacts/" + artifact.id.ToString());
                    break;
                case 20:
                case 32:
                case 91:
                case 100:
                case 120:
                case 290:
                    GM.heroMgr.UpdateAllHeroStats();
                    break;
                case 83:
                    Book book = GM.player.library.UnlockNextBook(GM, 0, true);
                    GM.PopUpBox("Book Discovered", "That troll just crapped out a new book, " +
                        book.GetData().name + "!  Go check it out at the Library!", 3, Feature.library,
                        "Icons/Library/" + book.GetData().id.ToString());
                    break;
                case 270:
                    TrainingItem trainingItem = GM.player.dojo.UnlockNextTrainingItem(GM, true);
                    GM.PopUpBox("Training Item Discovered", "That troll just baked up a new training item, " +
                        trainingItem.GetData().name + "!  Go check it out at the DoughJough!", 3, Feature.dojo,
                        "Icons/UI/Dojo/" + trainingItem.GetData().id.ToString());
                    break;
            }

            GM.UpdateFeatureBonuses(CustomFunctions.GetRequiredFeatureUpdate(data.upgradeType));
        }

        // Cleared on every call that passes the confirmation check, affordable or not, so each
        // confirmation covers a single purchase attempt.
        GM.gardenMgr.confirmRecd = false;
    }

    public void UpdateCostAndLevel()
    {
        if (gardenUpgrade == null)
        {
            upgradeLevel.text = "";
            upgradeButton.gameObject.SetActive(false);
            upgradeModImage.gameObject.SetActive(false);
            resourceCostImage.gameObject.SetActive(false);
            return;
        }

        upgradeModImage.gameObject.SetActive(true);
        resourceCostImage.gameObject.SetActive(true);
        upgradeButton.gameObject.SetActive(true);

        upgradeLevel.text = gardenUpgrade.level.ToString("n0");

        upgradeModImage.sprite = CustomFunctions.GetGlobalModIcon(data.upgradeType);

        // Flat bonuses show as "+N", unlock-type upgrades show no value, and all others are
        // formatted as a multiplier.
        if (data.ModType == ModType.flat)
        {
            upgradeValueText.text = "+" + gardenUpgrade.GetBonusValue().ToString("n0");
        }
        else if (data.upgradeType != GlobalModTypes.unlock)
        {
            upgradeValueText.text = DisplayConversions.FormatBonusForDisplay(data.upgradeType, gardenUpgrade.GetBonusValue(), UpgradeDisplayType.xMultiplier);
        }
        else
        {
            upgradeValueText.text = "";
        }

        resourceCostImage.sprite = CustomFunctions.GetResourceSprite(data.plantTypeCost);
        double cost = System.Math.Ceiling(gardenUpgrade.GetNextLevelCost());

        // At or above the maximum level, the cost reads FULL and the button is disabled, skipping
        // the affordability check.
        if (gardenUpgrade.level >= data.maxLevel)
        {
            resourceCostText.text = "FULL";
            upgradeButton.interactable = false;
            return;
        }
        else
        {
            resourceCostText.text = cost.ToString("n0");
            Resource thisCost = new Resource(data.plantTypeCost, cost);

            // An unaffordable cost is wrapped in red rich-text tags, and the button is disabled.
            if (!GM.player.CanAffordResource(thisCost))
            {
                resourceCostText.text = "<color=red>" + resourceCostText.text + "</color>";
                upgradeButton.interactable = false;
            }
            else
            {
                upgradeButton.interactable = true;
            }
        }

    }

}
