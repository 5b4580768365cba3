/*
 * Drives one node in a feature's upgrade tree for artifacts, blacksmith, fortress or relics.
 * LoadUpgrade must run first: it fetches the player's upgrade state and the static upgrade data,
 * which every other method reads. UpgradeConfirmation either routes through the feature manager's
 * confirmation box or calls Upgrade directly, and Upgrade then has that manager recompute unlocks,
 * points and bonuses.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeatureUpgradeNode : MonoBehaviour
{
    /// <summary>
    /// The id used both for the player's upgrade and for the static FeatureUpgradeData of this
    /// node.
    /// </summary>
    public int upgradeID;
    public GameManager GM;

    public FeatureUpgradeData data;
    public FeatureUpgrade upgrade;

    public Image frameImage;
    public Image upgradeImage;
    public Button upgButton;
    public TMPro.TMP_Text levelText;

    public Image lockImage;


    public void LoadUpgrade(Feature feature)
    {
        // Get the player's upgrade
        switch (feature)
        {
            case Feature.artifacts:
                upgrade = GM.player.artifactory.GetFeatureUpgrade(upgradeID);
                break;
            case Feature.blacksmith:
                upgrade = GM.player.blacksmith.GetFeatureUpgrade(upgradeID);
                break;
            case Feature.fortress:
                upgrade = GM.player.fortress.GetFeatureUpgrade(upgradeID);
                break;
            case Feature.relics:
                upgrade = GM.player.reliquary.GetFeatureUpgrade(upgradeID);
                break;
        }

        data = FeatureUpgradeData.GetFeatureUpgradeData(feature, upgradeID);


        if (upgrade.unlocked)
        {
            ShowUnlocked();
        }
        else
        {
            ShowLocked();
        }

        UpdateLevel();

        SetTooltip();
    }

    public void SetTooltip()
    {
        // Builds TextMeshPro rich text; the smallcaps tags are rendered by TMP and keyed into the
        // tooltip dictionary by this object's name.
        string text = "<smallcaps>" + data.name + "</smallcaps>\n\n" +
                        data.desc + "\n\nCurrent value: ";
        // Relic capacity upgrades show the literal text Nope instead of a formatted bonus.
        if (data.feature == Feature.relics && data.upgradeType == UpgradeType.Capacity)
        {
            text += "Nope";
        }
        else
        {
            text += upgrade.GetFormattedBonus(data);
        }

        // A maxLevel of 0 means no cap, so such nodes never show Maxed Level.
        if (upgrade.level >= data.maxLevel && data.maxLevel != 0)
        {
            text += "\n\nMaxed Level";
        }


        if (!upgrade.unlocked)
        {
            text += "\n";
            // add all the required levels with the names of the featureBonus required

            int i = 0;
            // unlockNodeRequired and unlockLevelsRequired are parallel lists read by the same
            // index, so ids [3, 5] with levels [2, 4] add two Requires lines, pairing node 3 with
            // 2 levels and node 5 with 4.
            foreach (int id in data.unlockNodeRequired)
            {
                int unlockLevel = data.unlockLevelsRequired[i];

                FeatureUpgradeData reqUpgData = FeatureUpgradeData.GetFeatureUpgradeData(data.feature, id);

                text += "\nRequires " + unlockLevel + " level" + CustomFunctions.PluralOrNot(unlockLevel) + " in <smallcaps>" + reqUpgData.name + "</smallcaps>";
                ++i;
            }
        }

        GM.tooltipPopup.tooltips[gameObject.name] = text;
    }

    public void ShowLocked()
    {
        upgButton.interactable = false;

        upgradeImage.color = Color.gray;

        lockImage.gameObject.SetActive(true);
    }

    public void ShowUnlocked()
    {
        upgButton.interactable = true;

        upgradeImage.color = Color.white;

        lockImage.gameObject.SetActive(false);
    }

    public void UnlockNode(Feature feature)
    {
        // Marks the player's upgrade unlocked, enables the button, announces it in a pop-up and
        // rebuilds the tooltip so the requirement lines disappear.
        upgrade.Unlock();
        ShowUnlocked();

        GM.PopUpBox("Upgrade Unlocked", "<smallcaps>" + data.name + "</smallcaps>" +
                " has been unlocked!", 2, feature);

        SetTooltip();
    }

    public void UpdateLevel()
    {
        // Locked nodes show no level; uncapped nodes always show the number, and capped ones show
        // Max only when level equals maxLevel exactly.
        if (!upgrade.unlocked)
        {
            levelText.text = "";
        }
        else if (data.maxLevel == 0)
        {
            levelText.text = upgrade.level.ToString();
        }
        else if (upgrade.level == data.maxLevel)
        {
            levelText.text = "Max";
        }
        else
        {
            levelText.text = upgrade.level.ToString();
        }
    }

    public void Upgrade()
    {
        // Each branch spends nothing unless its manager has at least one point, then asks that
        // manager to check which nodes this upgrade unlocks and to recompute points and bonuses.
        switch (data.feature)
        {
            case Feature.artifacts:
                if (GM.artifactMgr.availableUpgPoints >= 1)
                {
                    upgrade.Upgrade(data);
                    GM.artifactMgr.CheckForUnlocks(upgrade.id);
                    GM.artifactMgr.UpdateUpgradePoints();
                    GM.artifactMgr.UpdateBonuses();
                    GM.artifactMgr.UpdateOverlayBonuses();
                    GM.artifactMgr.UpdateOverlayChargerBox();
                }
                break;
            case Feature.blacksmith:
                if (GM.blacksmithMgr.availableUpgPoints >= 1)
                {
                    upgrade.Upgrade(data);
                    GM.blacksmithMgr.CheckForUnlocks(upgrade.id);
                    GM.blacksmithMgr.UpdateBonuses();
                    GM.blacksmithMgr.UpdateBlacksmithUpgradePoints();
                    GM.blacksmithMgr.UpdateOverlayBonuses();
                }
                break;
            case Feature.fortress:
                if (GM.fortressMgr.availableUpgPoints >= 1)
                {
                    upgrade.Upgrade(data);
                    GM.fortressMgr.CheckForUnlocks(upgrade.id);
                    GM.fortressMgr.CalcOverallBuildSpeedMod(false, 0);
                    GM.fortressMgr.CalcGatherSpeedMod();
                    GM.fortressMgr.CalcBuildEffMod();
                    GM.fortressMgr.UpdateUpgradePoints();
                    GM.fortressMgr.UpdateOverlayBonuses();
                }
                break;
            case Feature.relics:
                if (GM.relicMgr.availableUpgPoints >= 1)
                {
                    upgrade.Upgrade(data);
                    GM.relicMgr.CheckForUnlocks(upgrade.id);
                    GM.relicMgr.UpdateRelicUpgradePoints();
                    GM.relicMgr.UpdateBonuses();
                    GM.relicMgr.UpdateOverlayBonuses();
                }
                break;
        }




        // The label and tooltip are refreshed even when no point was available and nothing
        // changed.
        UpdateLevel();
        SetTooltip();
    }

    /// <summary>
    /// Entry point for the button; without a point it does nothing, otherwise the player's
    /// confirmUpgrades flag decides between the manager's confirmation box, which is given this
    /// node, and an immediate Upgrade.
    /// </summary>
    public void UpgradeConfirmation()
    {
        switch (data.feature)
        {
            case Feature.artifacts:
                if (GM.artifactMgr.availableUpgPoints < 1) { return; }
                if (GM.player.artifactory.confirmUpgrades)
                {
                    GM.artifactMgr.ShowUpgradeConfirmationBox(this);
                }
                else
                {
                    Upgrade();
                }
                break;
            case Feature.blacksmith:
                if (GM.blacksmithMgr.availableUpgPoints < 1) { return; }
                if (GM.player.blacksmith.confirmUpgrades)
                {
                    GM.blacksmithMgr.ShowUpgradeConfirmationBox(this);
                }
                else
                {
                    Upgrade();
                }
                break;
            case Feature.fortress:
                if (GM.fortressMgr.availableUpgPoints < 1) { return; }
                if (GM.player.fortress.confirmUpgrades)
                {
                    GM.fortressMgr.ShowUpgradeConfirmationBox(this);
                }
                else
                {
                    Upgrade();
                }
                break;
            case Feature.relics:
                if (GM.relicMgr.availableUpgPoints < 1) { return; }
                if (GM.player.reliquary.confirmUpgrades)
                {
                    GM.relicMgr.ShowUpgradeConfirmationBox(this);
                }
                else
                {
                    Upgrade();
                }
                break;
        }
    }
}
