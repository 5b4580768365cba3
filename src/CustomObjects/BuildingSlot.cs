using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//Building buttons that appear in the Fortress tab.
//Class holds database info pertaining to buildings as well as current status in
//respenct to level, construction, workers, producing, and buffs.
//Table of Contents:
//InitializePrestige() ~ Calcs and sets prestige image on construction.
//AddResourceToGainPerSecond() ~ Adds to the gainPerSecond list contents.
//GoToFeature() ~ Directs player to relevant building menu.
//InitializeGainPerSecondList() ~ Creates specified number of Resource slots in gainPerSecond.
//SetAsNotUnderConstruction() ~ Disables timer image and progress bar.
//SetAsUnderConstruction() ~ Enables timer image and progress bar.
//SetProductionIcons() ~ Confirms correct image for produced resource.
//MakeBuildingConstructionProgress() ~ Primary call to begin or continue building's construction progress.
//UpdateBuilding() ~ Primary call to process building timers:  when under construction, to regen in Fish Pond, and each resource produced.
//UpdatePrestige() ~ Determines and sets star spinner icon to lowest rarity in building's production.
//UpdateProductionDisplayNumbers() ~ Sets resource yield amounts for each resource.
//UpdateProductionValues() ~ Calcs resource yield per second for each resource.
//UnlockBuilding() ~ Initializes building as being usable and notifies player of unlock.
//UpdateWorkers() ~ Refreshed worker quantity.
//PressManageButton() ~ Button call to show management panel.

public class BuildingSlot : MonoBehaviour
{
    [Header("---Main Info---")]
    public GameManager GM;
    public int buildingId;
    public Building building;//link to player's building
    public BuildingData data;//database of buildings
    public Image buildingImage;
    public TextMeshProUGUI buildingNameText;

    [Header("---Prestige---")]
    public Image prestigeLevel;

    [Header("---Production---")]
    public Image[] productionImage;
    public TMP_Text[] productionAmount;

    [Header("---Workers---")]
    public Transform workerImage;
    public TextMeshProUGUI workerAmount;
    public TMP_Text nextWorkerTime;

    [Header("---Construction---")]
    public Transform constructionImage;
    public Slider progressBar;
    public TextMeshProUGUI progressBarText;
    public float buildingSpaceUsed;//fortress space used

    /// <summary>
    /// Resolves the player's building and its database entry, then sets visibility, tint, icons and
    /// construction state from the building's level and current project.
    /// </summary>
    public void InitializeBuilding()
    {
        //My main initialization assignment of the Building data from player sheet to correlated database data.
        //Link to building is needed to get fortress space information from data.
        if (building == null)
        {
            building = GM.player.fortress.GetBuilding(this.buildingId);
        }
        else if (building.id == 0)
        {
            building = GM.player.fortress.GetBuilding(this.buildingId);
        }
        // A buildingId of 0 means the slot is empty. Data is cleared so UpdateBuilding and
        // UpdateProductionDisplayNumbers return early for this slot.
        if (building == null || this.buildingId == 0)//no building assigned
        {
            data = null;
            CustomFunctions.HideObject(this.gameObject);
            return;
        }

        // Ids 1 to 12 are looked up in BuildingDB and ids 13 and up in BuildingDB2.
        if (buildingId < 13) { data = BuildingDB.GetBuildingData(this.buildingId); }//building data is split across two databases
        else { data = BuildingDB2.GetBuildingData(this.buildingId); }

        // This must run before anything below that reads upgrade values, such as production slots
        // and prestige.
        building.ConfirmAllBuildingUpgradeValues(data);//on login, set values correctly

        //Assign correct image and title based on building and level
        buildingImage.sprite = Resources.Load<Sprite>("Icons/Buildings/" + building.id.ToString());
        this.buildingNameText.text = data.buildingName;

        //hide any buildings of -1 levels, These are hidden from the player
        if (building.level <= -1)
        {
            CustomFunctions.HideObject(this.gameObject);
            return;
        }
        else if (building.level == 0)//no construction initiated yet, purely for display
        {
            CustomFunctions.ShowObject(this.gameObject);
            prestigeLevel.gameObject.SetActive(false);
            // Unbuilt buildings are darkened to 15% so they read as not yet constructed.
            buildingImage.color = new Color(0.15f, 0.15f, 0.15f, 1f);
            if (this.workerImage != null)
            {
                workerImage.gameObject.SetActive(false);
            }
            progressBar.gameObject.SetActive(false);
            if (data.buildingType == BuildingType.Producer)
            {
                for (int i = 0; i < productionImage.Length; i++)
                {
                    productionImage[i].gameObject.SetActive(false);
                }
            }
        }
        else//building is in actual use
        {
            CustomFunctions.ShowObject(this.gameObject);
            prestigeLevel.gameObject.SetActive(true);
            // Ids above 12 are drawn at full white and the others are tinted to 80%.
            if (building.id > 12)//futured building
            {
                this.buildingImage.color = Color.white;
            }
            else
            {
                this.buildingImage.color = new Color(0.8f, 0.8f, 0.8f, 1f);
            }

            if (data.buildingType == BuildingType.Producer)
            {
                UpdateProductionValues();//calcs all gainsPerSecond values
            }

            this.UpdatePrestige();//sets image
            this.UpdateWorkers();
            this.SetProductionIcons();//confirms images
        }

        // A currentlyUpgrading of 0 or more means a project is running, and 5 marks a renovation.
        // Any negative value means no project.
        if (building.currentlyUpgrading >= 0)//in a project
        {
            this.SetAsUnderConstruction();
        }
        else
        {
            this.SetAsNotUnderConstruction();
        }        
    }

    /// <summary>
    /// Slots that produce the same type add into one entry. A type with no entry in gainPerSecond
    /// is dropped, which happens when upgrade 2 limits the list.
    /// </summary>
    public void AddResourceToGainPerSecond(ResourceType type, double amount)
    {
        foreach (Resource res in building.gainPerSecond)
        {
            if (res.type == type)
            {
                res.amount = res.amount + amount;
                break;
            }
        }
    }

    public void GoToFeature()
    {
        // Unbuilt buildings have no menu to open. Ids not listed here do nothing.
        if (building.level == 0) { return; }

        switch (buildingId)
        {
            case 13://tavern
                GM.fortressMgr.ShowTavernPanel();
                break;
            case 15://cartographer
                GM.fortressMgr.ShowCartographyPanel();
                break;
            case 20://blacksmith
                GM.ChangeTabs(GM.blacksmithGroup);
                break;
            case 25://artifact
                GM.ChangeTabs(GM.artifactsGroup);
                break;
            case 30://expeditions
                GM.ChangeTabs(GM.expeditionGroup);
                break;
            case 35://research
                GM.ChangeTabs(GM.researchGroup);
                break;
            case 40://blessings
                GM.ChangeTabs(GM.blessingsGroup);
                break;
            case 45://library
                GM.ChangeTabs(GM.libraryGroup);
                break;
            // The fish buildings have no destination of their own. Their workers are counted under
            // building 51.
            case 46://alchemy fish
            case 47://apothecary fish
            case 50://bazaar fish
                break;
            case 48://garden
                GM.ChangeTabs(GM.gardenGroup);
                break;
            case 49://dojo
                GM.ChangeTabs(GM.dojoGroup);
                break;
            case 51://marketplace tab
                GM.ChangeTabs(GM.marketplaceGroup);
                break;
            case 67://dungeon dive
                GM.ChangeTabs(GM.dungeonDiveGroup);
                break;
        }
    }

    /// <summary>
    /// Replaces gainPerSecond with a new list, so amounts from earlier calls are discarded. The
    /// list follows the order of data.resourceProduced.
    /// </summary>
    public void InitializeGainPerSecondList()
    {
        this.building.gainPerSecond = new List<Resource>();
        // The effect amount of upgrade 2 is the production slot limit, rounded by Convert.ToInt32.
        int maxProductionSlots = Convert.ToInt32(building.GetBuildingUpgrade(2).effectAmount);

        //initialize building production holders
        int ct = 0;
        foreach (ResourceType resource in data.resourceProduced)
        {
            if (ct > maxProductionSlots) { break; }//Upgrade 2 ~ Advanced Division of Labor restricts production slots
            this.building.gainPerSecond.Add(new Resource(resource));
            ct++;
        }
    }

    public void SetAsNotUnderConstruction()
    {
        constructionImage.gameObject.SetActive(false);
        progressBar.gameObject.SetActive(false);
    }

    public void SetAsUnderConstruction()
    {
        constructionImage.gameObject.SetActive(true);
        progressBar.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows one icon per produced resource under the same slot limit as
    /// InitializeGainPerSecondList, so icons line up with gainPerSecond.
    /// </summary>
    public void SetProductionIcons()
    {
        if (data.buildingType != BuildingType.Producer)
        {
            return;
        }
        int imgCt = 0;
        int maxProductionSlots = Convert.ToInt32(building.GetBuildingUpgrade(2).effectAmount);

        foreach (ResourceType resource in data.resourceProduced)
        {
            if (imgCt > maxProductionSlots)
            {
                break;
            }

            this.productionImage[imgCt].gameObject.SetActive(true);
            this.productionImage[imgCt].sprite = CustomFunctions.GetResourceSprite(resource);
            imgCt++;
        }

        //disable unused images
        while (imgCt < 6)
        {
            this.productionImage[imgCt].gameObject.SetActive(false);
            imgCt++;
        }
    }

    public void MakeBuildingConstructionProgress(float duration)
    {
        double hastenerModifier;
        //grab appropriate hastener value
        if (building.level <= 0)//new construction
        {
            hastenerModifier = GM.fortressMgr.globalNewBuildSpeedBonus;
        }
        else if (building.currentlyUpgrading == 5)//renovation
        {
            hastenerModifier = GM.fortressMgr.globalRenovateBuildSpeedBonus;
        }
        else//leveling up (existing building)
        {
            hastenerModifier = GM.fortressMgr.globalUpgradeBuildSpeedBonus;
        }

        building.ConstructionProgress(duration * (float)hastenerModifier);

        //check if done with construction, after recording final progress
        if (building.buildTimeToGo <= 0)
        {
            SetAsNotUnderConstruction();

            // The project type is captured before FinishConstruction so the renovation check below
            // uses the type of the project that just finished.
            int projectType = building.currentlyUpgrading;
            if (building.currentlyUpgrading >= 0)
            {
                GM.fortressMgr.FinishConstruction(building);//cancelations check for this, so divert before it goes off
            }

            if (projectType == 5)//was a renovation, refresh prestige and building stars
            {
                UpdatePrestige();
            }
        }
    }

    /// <summary>
    /// Called each tick with elapsed seconds. It advances construction, the worker timer on
    /// building 500, and resource gains, in that order.
    /// </summary>
    public void UpdateBuilding(float duration)
    {
        if (data == null) { return; }//sanity

        if (duration <= 0) { return; }

        //sanity check
        if (building.level < 0) { return; }

        if (building.currentlyUpgrading >= 0)//if in a project of some sort
        {
            this.MakeBuildingConstructionProgress(duration);
            GM.player.metrics.UpdateMetric(MetricType.buildTime, duration);

            // This must match the modifier used in MakeBuildingConstructionProgress so the readout
            // shows real seconds. For example, 100 units to go with a modifier of 2 shows 50 s.
            double hastenerModifier;//because UI needs this also for readout
            if (building.level <= 0)//new construction
            {
                hastenerModifier = GM.fortressMgr.globalNewBuildSpeedBonus;
            }
            else if (building.currentlyUpgrading == 5)//renovation
            {
                hastenerModifier = GM.fortressMgr.globalRenovateBuildSpeedBonus;
            }
            else//leveling up (existing building)
            {
                hastenerModifier = GM.fortressMgr.globalUpgradeBuildSpeedBonus;
            }

            //Update timer text and progress bar
            this.progressBarText.text = DisplayConversions.FormatTime_D_H_M_S(building.buildTimeToGo / (float)hastenerModifier);
            // Fraction done. For example, buildTime 200 with 50 to go gives 0.75.
            progressBar.value = ((building.buildTime - building.buildTimeToGo) / building.buildTime);
        }

        // Construction still advances for unbuilt buildings above, but they produce nothing.
        if (building.level <= 0) { return; }//no gainz value for unbuilt places

        if (building.id == 500 && building.level > 0)
        {
            // At most one worker is gained per tick, even when duration spans several periods.
            building.productionTimeLeft -= duration;
            if (building.productionTimeLeft <= 0)
            {
                //gain a peasant
                GM.player.fortress.GainNewWorker(GM, howMany: 1);
                // Overshoot carries into the next period. For example, -3 left and a new period of
                // 60 gives 57.
                float remainder = -1f * building.productionTimeLeft;
                building.productionTime = building.DetermineWorkerGainTime(GM);
                building.productionTimeLeft = building.productionTime;
                building.productionTimeLeft -= remainder;
            }
            nextWorkerTime.text = DisplayConversions.FormatTime_D_H_M_S(building.productionTimeLeft);
        }

        if (data.buildingType == BuildingType.Producer)//generate new resources for the player
        {
            building.ProcessGains(duration, GM);
        }      
    }

    public void UpdatePrestige()
    {
        // A maxed building shows a trophy. Otherwise the sprite name comes from upgrade 5's level,
        // so level 2 loads "Icons/Upgrades/prestige2".
        if (building.IsMaxed(data))
        {
            prestigeLevel.sprite = Resources.Load<Sprite>("Icons/UI/trophy");
        }
        else
        {
            int rarity = building.GetBuildingUpgrade(5).level;
            prestigeLevel.sprite = Resources.Load<Sprite>("Icons/Upgrades/prestige" + rarity.ToString());
        }
    }

    /// <summary>
    /// productionAmount needs at least as many entries as gainPerSecond has.
    /// </summary>
    public void UpdateProductionDisplayNumbers()
    {
        if (data == null) { return; }
        if (data.buildingType != BuildingType.Producer)
        {
            return;
        }

        for (int i = 0; i < building.gainPerSecond.Count; i++)
        {
            productionAmount[i].text = DisplayConversions.Production(building.gainPerSecond[i].amount, GM.player.fortress.timerPerSetting);
        }
    }

    /// <summary>
    /// Rebuilds per-second yields from scratch. Slots are confirmed first, then the list is
    /// rebuilt, then resource modifiers are refreshed before they are read.
    /// </summary>
    public void UpdateProductionValues()
    {
        if (data.buildingType != BuildingType.Producer)
        {
            return;
        }

        building.ConfirmProductionSlots();//make sure upgrades are properly implemented
        this.InitializeGainPerSecondList();

        GM.player.UpdateResourceModifiers(data.resBasicType, GM);
        
        // Each worker adds 2%, scaled by worker effectiveness. For example, 10 workers at a
        // multiplier of 1.0 give 1.2.
        double workerBonus = 1.0 + (0.02 * building.workersAssigned * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult));
        // Slot 0 defines the primary type for the stacking bonus.
        ResourceType primaryType = data.resourceProduced[building.currentlyProducing[0]];

        int primeStackCt = 0;
        for (int i = 0; i < building.GetProductionSlots(); i++)
        {
            ResourceType type = data.resourceProduced[building.currentlyProducing[i]];
            double baseRate = data.GetBaseGainAmount(building.currentlyProducing[i]);
            if (type == ResourceType.mullets5)
            {
                // For example, a base of 50 becomes 2.
                baseRate /= 25;
            }
            double modifiers = 
                baseRate* 
                workerBonus *
                building.GetBuildingUpgradeEffectAmount(0) *
                building.GetBuildingUpgradeEffectAmount(3) *
                GM.fortressMgr.globalGatherBonus;

            foreach (GlobalModTypes globalModType in CustomFunctions.GetResourceGlobalMods(type))
            {
                modifiers *= GM.GetGlobalModValue(globalModType, false, ModType.mult);
            }

            // Slots 0 to 3 each have their own feature upgrade, 500 to 503. Pairs 4–5, 6–7 and 8–9
            // share 505, 506 and 507. Slots from 10 up get none, and 504 is kept for the stack
            // bonus.
            switch (i)
            {
                case 0:
                    modifiers *= GM.player.fortress.GetFeatureUpgradeValue(500);
                    break;
                case 1:
                    modifiers *= GM.player.fortress.GetFeatureUpgradeValue(501);
                    break;
                case 2:
                    modifiers *= GM.player.fortress.GetFeatureUpgradeValue(502);
                    break;
                case 3:
                    modifiers *= GM.player.fortress.GetFeatureUpgradeValue(503);
                    break;
                case 4:
                case 5:
                    modifiers *= GM.player.fortress.GetFeatureUpgradeValue(505);//filler 1
                    break;
                case 6:
                case 7:
                    modifiers *= GM.player.fortress.GetFeatureUpgradeValue(506);//filler 2
                    break;
                case 8:
                case 9:
                    modifiers *= GM.player.fortress.GetFeatureUpgradeValue(507);//filler 3
                    break;
            }

            if (type == primaryType) { primeStackCt++; }
            else { primeStackCt = -99; }//don't get primeChain boost

            if (building.currentlyUpgrading >= 0)
            {
                // Production is reduced while any project is running on this building.
                modifiers /= GM.fortressMgr.globalGatherConstructionNerf;
            }

            this.AddResourceToGainPerSecond(type, modifiers);
        }

        if (primeStackCt >= 4)
        {
            double mod = GM.player.fortress.GetFeatureUpgradeValue(504);//fantastic four
            foreach (Resource res in building.gainPerSecond)
            {
                res.amount = res.amount * mod;
            }
        }

        this.UpdateProductionDisplayNumbers();
    }

    public void UnlockBuilding()
    {
        building.Unlock();
        // Re-initializing reloads data and the display for the new level. It must run before the
        // popup, which reads data.buildingName.
        this.InitializeBuilding();//redo initialization
        GM.PopUpBox("Building Unlocked", $"The {data.buildingName} building has been unlocked!  Go construct it right meow!",
            importance: 3, source: Feature.fortress, customImage: "Icons/UI/exclamation");
        if (data.buildingType == BuildingType.Producer)
        {
            GM.fortressMgr.UpdateBuildingHintBoxes();
        }        
    }

    public void UpdateWorkers()
    {
        // Special buildings always show the worker icon, and the count text is not updated.
        if (data.buildingType == BuildingType.Special)//these workers don't physically work on these
        {
            workerImage.gameObject.SetActive(true);
            return;
        }

        int workerCt;
        switch (building.id)
        {
            case 13:
                workerCt = GM.player.GetFeature(Feature.tavern).assignedWorkers;
                break;
            case 15:
                workerCt = GM.player.GetFeature(Feature.cartographer).assignedWorkers;
                break;
            case 20:
                workerCt = GM.player.GetFeature(Feature.blacksmith).assignedWorkers;
                break;
            case 25:
                workerCt = GM.player.GetFeature(Feature.artifacts).assignedWorkers;
                break;
            case 30:
                workerCt = GM.expeditionMgr.GetTotalExpedWorkers();
                break;
            case 35:
                workerCt = GM.researchMgr.GetTotalResearchWorkers();
                break;
            case 40:
                workerCt = GM.player.GetFeature(Feature.blessings).assignedWorkers;
                break;
            case 45:
                workerCt = GM.player.GetFeature(Feature.library).assignedWorkers;
                break;
            case 48:
                workerCt = GM.player.GetFeature(Feature.garden).assignedWorkers;
                break;
            case 49:
                workerCt = GM.player.GetFeature(Feature.dojo).assignedWorkers;
                break;
            // The marketplace shows the combined workers of alchemy, apothecary and bazaar.
            case 51:
                workerCt = GM.player.GetFeature(Feature.alchemy).assignedWorkers + GM.player.GetFeature(Feature.apothecary).assignedWorkers + GM.player.GetFeature(Feature.bazaar).assignedWorkers;
                break;
            case 67:
                workerCt = GM.player.GetFeature(Feature.dungeonDiving).assignedWorkers;
                break;
            default:
                workerCt = building.workersAssigned;
                break;
        }

        if (workerCt > 0)
        {
            workerImage.gameObject.SetActive(true);
            workerAmount.text = workerCt.ToString("n0");
        }
        else
        {
            workerImage.gameObject.SetActive(false);
        }
    }

    //
    //BUTTON CALLS
    //
    public void PressManageButton()
    {
        GM.fortressMgr.ShowManageBuildingPanel(this.building, this);
    }
}
