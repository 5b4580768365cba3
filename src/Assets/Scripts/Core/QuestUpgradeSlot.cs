/*
 * Shows one quest upgrade with its icon, level, value, quest crest cost and an upgrade button.
 * LoadSlot decides whether the upgrade is hidden behind a feature or unlock, maxed out or buyable,
 * and enables the button only when the player's QuestCrest amount covers the cost. Upgrade hands
 * the stored upgrade and its data to GM.questMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuestUpgradeSlot : MonoBehaviour
{
    public GameManager GM;
    public QuestUpgrade questUpgrade;
    public QuestUpgradeData questUpgradeData;

    public Image upgradeImage;
    public TMP_Text upgradeNameText;
    public Transform levelLabel;
    public TMP_Text upgradeLevelText;
    public Transform costImage;
    public TMP_Text upgradeCost;
    public TMP_Text upgradeValue;
    public Button upgradeButton;
    public Transform maxedImage;

    /// <summary>
    /// Clearing both references stops Upgrade from acting on the previous entry while the slot is
    /// hidden.
    /// </summary>
    public void EmptySlot()
    {
        questUpgrade = null;
        questUpgradeData = null;
        gameObject.SetActive(false);
    }

    public void LoadSlot(QuestUpgrade upg, QuestUpgradeData data)
    {
        gameObject.SetActive(true);
        questUpgrade = upg;
        questUpgradeData = data;

        //see if we're supposed to hide it
        bool show = true;
        // When both requirements are set, the unlock check alone decides, because it overwrites
        // show.
        if (data.featureReq != Feature.none)
            show = GM.player.GetFeature(data.featureReq).unlocked;
        if (data.unlockReq != Unlocks.none)
            show = GM.player.IsUnlocked(data.unlockReq);


        // A hidden upgrade shows a lock and placeholders, and returns before any cost is computed.
        if (show == false)
        {
            upgradeButton.gameObject.SetActive(false);
            upgradeNameText.text = "???????";
            upgradeCost.text = "??";
            upgradeImage.sprite = Resources.Load<Sprite>("Icons/UI/lock");
            maxedImage.gameObject.SetActive(false);
            levelLabel.gameObject.SetActive(false);
            upgradeLevelText.text = "";
            upgradeValue.text = "";
            return;
        }


        // The cost is computed once and reused for both the cost label and the affordability check
        // at the end.
        double cost = questUpgrade.GetUpgradeCost(data);

        //this is a special case because special cases are always work because nobody ever plans for them
        if (questUpgrade.id == 4)
        {
            // For this upgrade, the stored value is cast to a Rarity to choose the icon.
            upgradeImage.sprite = Resources.Load<Sprite>("Icons/Rarity/" + (Rarity)upg.value);
        }
        else
            upgradeImage.sprite = Resources.Load<Sprite>(data.icon);

        upgradeNameText.text = data.desc;

        // At or past maxLevel, the upgrade button and the cost are hidden and the maxed marker is
        // shown.
        if(questUpgrade.level >= questUpgradeData.maxLevel)
        {
            maxedImage.gameObject.SetActive(true);
            upgradeButton.gameObject.SetActive(false);
            costImage.gameObject.SetActive(false);
        }
        else
        {
            maxedImage.gameObject.SetActive(false);
            upgradeButton.gameObject.SetActive(true);
            costImage.gameObject.SetActive(true);
            upgradeCost.text = cost.ToString();
        }

        // One-time unlock upgrades have no level or value to show.
        if (questUpgradeData.unlock == true)
        {
            levelLabel.gameObject.SetActive(false);
            upgradeLevelText.text = "";
            upgradeValue.text = "";
        }
        else
        {
            if(upg.id == 4)
                upgradeValue.text = "";

            levelLabel.gameObject.SetActive(true);
            upgradeLevelText.text = questUpgrade.level.ToString();

            switch (data.displayType)
            {
                case UpgradeDisplayType.flat:
                    upgradeValue.text = questUpgrade.value.ToString();
                    break;
                case UpgradeDisplayType.xMultiplier:
                    upgradeValue.text = DisplayConversions.Xmult(questUpgrade.value);
                    break;
            }
        }



        // A cost equal to the crest amount is affordable. This also runs for maxed upgrades, but
        // their button is already hidden.
        if (cost > GM.player.GetResource(ResourceType.QuestCrest).amount)
            upgradeButton.interactable = false;
        else
            upgradeButton.interactable = true;
    }

    public void Upgrade()
    {
        GM.questMgr.UpgradeUpgrade(questUpgrade, questUpgradeData);
    }
}
