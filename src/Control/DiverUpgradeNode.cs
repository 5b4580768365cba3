/*
 * Runs one node of the dungeon-diver upgrade tree. It loads the node's saved state and static
 * data, and unlocks the node once every required node reaches its required level. It then shows
 * the level, the cost, and a tooltip with costs and requirements. Upgrade spends upgrade points
 * against the cost cached by UpdateLevelCost, refreshes the diver manager and this node, and
 * triggers side effects tied to particular upgrade IDs. UpgradeConfirmation either asks through
 * the manager's confirmation box or applies several upgrades in one click.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DiverUpgradeNode : MonoBehaviour
{
    public int upgradeID;
    public GameManager GM;

    public DiverUpgradeData data;
    public DiverUpgrade upgrade;

    public Image frameImage;
    public Image upgradeImage;
    public Button upgButton;

    public TMP_Text levelText;

    public Transform costObject;
    public TMP_Text costTest;

    public int cost;

    /// <summary>
    /// Red marks a node that is unlocked but unaffordable; gray marks a locked node.
    /// </summary>
    public void Disable()
    {
        upgButton.interactable = false;
        if (upgrade.unlocked)
        {
            upgradeImage.color = Color.red;
        }
        else
        {
            upgradeImage.color = Color.gray;
        }
        
    }

    public void Enable()
    {
        upgButton.interactable = true;
        upgradeImage.color = Color.white;
    }

    /// <summary>
    /// Required node IDs and required levels are parallel lists matched by index. The node unlocks
    /// only if every requirement is met.
    /// </summary>
    public void LoadUpgrade()
    {
        upgrade = GM.player.dungeonDivers.GetDiverUpgrade(upgradeID);
        data = DiverUpgradeData.GetDiverUpgradeData(upgradeID);

        if (upgrade.unlocked == false)
        {
            int i = 0;
            bool unlock = true;
            foreach (int reqID in data.unlockNodeRequired)
            {
                if(GM.player.dungeonDivers.GetDiverUpgrade(reqID).level < data.unlockLevelsRequired[i])
                {
                    unlock = false;
                }
                i++;
            }
            if (unlock)
            {
                UnlockNode();
            }
        }

        UpdateLevelCost();
        UpdateLevel();
        SetTooltip();
    }

    public void SetMaxed()
    {
        upgButton.interactable = false;
        frameImage.color = Color.green;
        costObject.gameObject.SetActive(false);
    }

    /// <summary>
    /// Flat upgrades show the raw value. Other types show the value minus 1 as a percentage, so
    /// 1.25 is shown from 0.25. Costs for 5 and 10 levels appear only when more than 5 or 10 levels
    /// remain.
    /// </summary>
    public void SetTooltip()
    {
        string stringToSet = "<smallcaps>" + data.name + "</smallcaps>\n\n" + data.desc + "\n\nCurrent value: ";
        if(data.modType == ModType.flat)
        {
            stringToSet = stringToSet + upgrade.GetValue().ToString("n0");
        }
        else
        {
            stringToSet = stringToSet + DisplayConversions.Percentage(upgrade.GetValue() - 1);
        }

        if (upgrade.level >= data.maxLevel)
        {
            stringToSet = stringToSet + "\n\nMaxed Level";
        }
        else
        {
            stringToSet = stringToSet + "\n\nNext Level Cost: " + data.CalculateUpgradeCost(upgrade.level).ToString();
            int toMax = data.CalculateCostToMax(upgrade.level);

            int levelsLeft = data.maxLevel - upgrade.level;
            if(levelsLeft > 5)
            {
                int cost5Levels = data.CalcCostForMultipleLevels(upgrade.level, 5);
                stringToSet = stringToSet + "\nCost For 5 Levels: " + cost5Levels.ToString();
            }
            if(levelsLeft > 10)
            {
                int cost10Levels = data.CalcCostForMultipleLevels(upgrade.level, 10);
                stringToSet = stringToSet + "\nCost For 10 Levels: " + cost10Levels.ToString();
            }
            
            stringToSet = stringToSet + "\nCost To Max: " + toMax.ToString();
        }

        if(upgrade.unlocked == false)
        {
            stringToSet = stringToSet + "\n";
            int i = 0;
            foreach(int reqID in data.unlockNodeRequired)
            {
                int requiredLevel = data.unlockLevelsRequired[i];
                DiverUpgradeData reqData = DiverUpgradeData.GetDiverUpgradeData(reqID);
                stringToSet = stringToSet + "\nRequires " + requiredLevel.ToString() + " level" + CustomFunctions.PluralOrNot(requiredLevel) + " in <smallcaps>" + reqData.name + "</smallcaps>";
                i++;
            }
        }

        // The tooltip is stored under this object's name as its key.
        GM.tooltipPopup.tooltips[gameObject.name] = stringToSet;
    }

    public void UnlockNode()
    {
        upgrade.Unlock();
        GM.PopUpBox("Upgrade Node Unlocked", "<smallcaps>" + data.name + "</smallcaps> has been unlocked!", 2, Feature.dungeonDiving, "Icons/UI/exclamation");
        UpdateLevelCost();
        SetTooltip();
    }

    public void UpdateAffordability()
    {
        if (upgrade.unlocked == false)
        {
            Disable();
            return;
        }

        if (GM.dungeonDiverMgr.availableUpgPoints < cost)
        {
            Disable();
        }
        else
        {
            Enable();
        }
    }

    public void UpdateLevel()
    {
        levelText.text = upgrade.level + " / " + data.maxLevel;
    }

    /// <summary>
    /// Caches the next level's cost in the cost field, which Upgrade and UpdateAffordability
    /// compare against the available points.
    /// </summary>
    public void UpdateLevelCost()
    {
        if(upgrade.unlocked == false)
        {
            Disable();
            costTest.text = "??";
            return;
        }

        if (upgrade.level >= data.maxLevel)
        {
            SetMaxed();
        }
        else
        {
            cost = data.CalculateUpgradeCost(upgrade.level);
            costTest.text = cost.ToString("n0");
            UpdateAffordability();
        }
    }

    /// <summary>
    /// Returns false at max level or when points are short. On success, UpdateLevelCost
    /// recalculates the cached cost, so repeated calls charge each level's own price.
    /// </summary>
    public bool Upgrade()
    {
        if (upgrade.level >= data.maxLevel)
        {
            return false;
        }

        if (GM.dungeonDiverMgr.availableUpgPoints >= cost)
        {
            upgrade.Upgrade(data);

            GM.dungeonDiverMgr.CheckForUnlocks();
            GM.player.dungeonDivers.CalculateSpentUpgradePoints(GM);
            GM.dungeonDiverMgr.UpdatePointsAvailable();
            GM.dungeonDiverMgr.UpdateUpgradeTip();
            GM.dungeonDiverMgr.UpdateBonuses();

            UpdateLevelCost();
            UpdateLevel();
            SetTooltip();
            GM.dungeonDiverMgr.UpdateAffordability();

            // These IDs refresh specific systems after an upgrade; any other ID recalculates the
            // global modifier for the upgrade's type.
            switch (upgrade.id)
            {
                case 2000:
                    GM.fortressMgr.UpdateBuildingSpace();
                    break;
                case 2013:
                    GM.headerMgr.UpdateWorkerHeaderText();
                    break;
                case 2021:
                    GM.UpdateResourceCap();
                    break;
                case 2040: //max divers
                case 5000:
                case 7120:
                    GM.player.dungeonDivers.CalculateMaxDivers(GM);
                    break;
                case 1034:
                case 1035:
                    ArtifactData artifactData = ArtifactDB.GetArtifactData(GM.player.artifactory.UnlockNextArtifact(0).id);
                    GM.PopUpBox("Artifact Discovered", "That Diver Upgrade unlocked a new artifact, " + artifactData.name + "!", 3, Feature.artifacts, "Icons/Artifacts/" + artifactData.id);
                    break;
                case 7130:
                    GM.player.GainResource(ResourceType.QuestCrest, data.valuePerLevel, GM, false, false);
                    break;
                default:
                    GM.GetGlobalModValue(data.upgradeType, true);
                    break;
            }
            GM.UpdateFeatureBonuses(CustomFunctions.GetRequiredFeatureUpdate(data.upgradeType));
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Without confirmation, it applies up to upgradePerClick upgrades and stops at the first one
    /// that fails.
    /// </summary>
    public void UpgradeConfirmation()
    {
        if (upgrade.level >= data.maxLevel)
        {
            return;
        }

        if (GM.player.dungeonDivers.confirmUpgrades)
        {
            GM.dungeonDiverMgr.ShowConfirmationBox(this);
        }
        else
        {
            for(int i = 0; i < GM.dungeonDiverMgr.upgradePerClick; i++)
            {
                if (!Upgrade())
                {
                    break; //no more upgrades can be completed
                }
            }
            
            CustomFunctions.HideObject(GM.dungeonDiverMgr.upgConfirmationPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
    }
}
