/*
 * Holds the saved blacksmith state: upgrade entries, bought upgrade points, forge slots and a
 * queue of pending jobs. Each forge runs either a craft (a nonzero itemId) or a fusion of two
 * equipment pieces. MakeForgeProgress spends time on that job, hands completion to the blacksmith
 * manager and then asks the manager to pull from the queue. Queue entries keep their own copies of
 * the resources and items paid. Available upgrade points are the earned total minus the summed
 * levels of all upgrade entries, which GetFeatureUpgrade creates when first asked for.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using System;

[System.Serializable]
public class Blacksmith
{
    /// <summary>
    /// Grows when GetFeatureUpgrade meets an unknown id, so reading an upgrade can add an entry.
    /// </summary>
    public List<FeatureUpgrade> bsmithUpgrades = new List<FeatureUpgrade>();
    /// <summary>
    /// Fifteen counters, matching the salvage cases 0 to 14 in GetUpgradePointCost.
    /// </summary>
    public List<int> boughtPoints = new List<int>();
    public List<BlacksmithForge> blacksmithForges = new List<BlacksmithForge>();
    public List<BlacksmithQueue> blacksmithQueues = new List<BlacksmithQueue>();
    public bool quickSalvage = false;
    public bool ignoreAutoSalvageForCraftingToggle = false;
    public bool confirmActions = true;
    public bool confirmUpgrades = true;
    public int rarityAutoSalvage = -1;
    public float craftedPropertySetting = 0.5f;

    public bool saveQuest = false;

    /// <summary>
    /// Starts with one forge and fifteen zero counters; ConfirmNumberOfForgeSlots adds more forges
    /// later.
    /// </summary>
    public Blacksmith()
    {
        blacksmithForges.Add(new BlacksmithForge());

        for (int i = 0; i < 15; i++)
        {
            boughtPoints.Add(0);
        }
    }

    /// <summary>
    /// Appends to the end, so jobs are queued in the order they are added.
    /// </summary>
    public void AddBlacksmithCraftQueue(int itemId, List<Resource> resPaid, List<Item> itemPaid)
    {
        blacksmithQueues.Add(new BlacksmithQueue(itemId, resPaid, itemPaid));
    }

    public void AddBlacksmithFusionQueue(List<Equipment> equipment, List<Resource> resPaid, List<Item> itemPaid)
    {
        blacksmithQueues.Add(new BlacksmithQueue(equipment, resPaid, itemPaid));
    }

    public void BuyUpgradePoint(int which)
    {
        boughtPoints[which]++;
    }

    /// <summary>
    /// Sums purchases, research, artifact, quest and three feature upgrades, plus one once wave 10
    /// of infinity map 4 is done. Its GetFeatureUpgrade calls may add missing upgrade entries.
    /// </summary>
    public int CalculateMaxForgeQueues(GameManager GM)
    {
        int maxQueues = GM.player.GetPurchase(161).purchased +
            Convert.ToInt32(GM.player.researchLab.GetResearchBonus(29, GM)) +
            Convert.ToInt32(GM.player.artifactory.GetArtifactBonus(136, GM)) +
            GM.player.quester.GetQuestUpgrade(300).level +
            Convert.ToInt32(GetFeatureUpgrade(701).value) +
            Convert.ToInt32(GetFeatureUpgrade(901).value) +
            Convert.ToInt32(GetFeatureUpgrade(1001).value);

        if(GM.player.maps.GetMap(MapType.infinity, 4).highestWaveCompleted >= 10)
        {
            maxQueues++;
        }

        return maxQueues;
    }

    /// <summary>
    /// Computes one base slot plus purchases, research, an artifact and an infinity portal
    /// threshold, capped at 6. It only ever adds forges and never removes extras.
    /// </summary>
    public void ConfirmNumberOfForgeSlots(GameManager GM)
    {
        int numOfSlots = 1 +
           GM.player.GetPurchase(160).purchased +
           Convert.ToInt32(GM.player.researchLab.GetResearchBonus(112, GM)) +
           Convert.ToInt32(GM.player.researchLab.GetResearchBonus(113, GM));

        if (GM.player.artifactory.GetArtifactBonus(135, GM) >= 1)
        {
            numOfSlots++;
        }

        if(GM.player.maps.GetMap(MapType.infinity,2).ConvertToInfinityPortal().IsThresholdMet(4))
        {
            numOfSlots++;
        }

        //Max is 6
        if (numOfSlots > 6)
        {
            numOfSlots = 6;
        }

        while (numOfSlots > blacksmithForges.Count)
        {
            blacksmithForges.Add(new BlacksmithForge());
        }
    }

    /// <summary>
    /// Each upgrade level uses exactly one point.
    /// </summary>
    public int GetAvailableUpgPoints(GameManager GM, GameFeature blacksmithFeature)
    {
        int totalPoints = GetTotalUpgPoints(GM, blacksmithFeature);
        int spent = 0;
        foreach (FeatureUpgrade upg in bsmithUpgrades)
        {
            spent += upg.level;
        }
        return totalPoints - spent;
    }

    /// <summary>
    /// Stores a newly created entry, so later calls for the same id return that same instance.
    /// </summary>
    public FeatureUpgrade GetFeatureUpgrade(int id)
    {
        FeatureUpgrade foundUpg = bsmithUpgrades.Find(upg => upg.id == id);
        if (foundUpg == null)
        {
            foundUpg = new FeatureUpgrade(FeatureUpgradeData.GetFeatureUpgradeData(Feature.blacksmith, id));
            bsmithUpgrades.Add(foundUpg);
        }

        return foundUpg;
    }

    /// <summary>
    /// Recomputes the value from freshly fetched data on every call.
    /// </summary>
    public float GetFeatureUpgValue(int id)
    {
        FeatureUpgrade featUpgrade = GetFeatureUpgrade(id);
        FeatureUpgradeData data = FeatureUpgradeData.GetFeatureUpgradeData(Feature.blacksmith, id);
        return featUpgrade.UpdateValue(data);
    }

    /// <summary>
    /// Gives one point per level plus one per five levels, so level 12 gives 12 + 2 = 14 before
    /// modifiers and bought points.
    /// </summary>
    public int GetTotalUpgPoints(GameManager GM, GameFeature blacksmtihFeature)
    {
        int totalPoints = 0;
        totalPoints += blacksmtihFeature.level;
        totalPoints += Convert.ToInt16(Math.Floor((double)blacksmtihFeature.level / 5));
        totalPoints += Convert.ToInt16(GM.GetGlobalModValue(GlobalModTypes.blacksmithUpgPoints, true, ModType.flat));
        totalPoints += Convert.ToInt32(GM.blacksmithMgr.blacksmithBuilding.GetBuildingUpgradeEffectAmount(0, true));

        foreach (int boughtPoint in boughtPoints)
        {
            totalPoints += boughtPoint;
        }

        return totalPoints;
    }

    /// <summary>
    /// Cost doubles with each point bought in a slot: 100, 200, 400 and so on. Slots 0 to 14 map to
    /// the salvage resources in order, and any other index returns null.
    /// </summary>
    public Resource GetUpgradePointCost(int which)
    {
        double cost = 100 * Math.Pow(2, boughtPoints[which]);

        Resource resource;
        switch (which)
        {
            case (0):
                resource = new Resource(ResourceType.salvage1, cost);
                break;
            case (1):
                resource = new Resource(ResourceType.salvage2, cost);
                break;
            case (2):
                resource = new Resource(ResourceType.salvage3, cost);
                break;
            case (3):
                resource = new Resource(ResourceType.salvage4, cost);
                break;
            case (4):
                resource = new Resource(ResourceType.salvage5, cost);
                break;
            case (5):
                resource = new Resource(ResourceType.salvage6, cost);
                break;
            case (6):
                resource = new Resource(ResourceType.salvage7, cost);
                break;
            case (7):
                resource = new Resource(ResourceType.salvage8, cost);
                break;
            case (8):
                resource = new Resource(ResourceType.salvage9, cost);
                break;
            case (9):
                resource = new Resource(ResourceType.salvage10, cost);
                break;
            case (10):
                resource = new Resource(ResourceType.salvage11, cost);
                break;
            case (11):
                resource = new Resource(ResourceType.salvage12, cost);
                break;
            case (12):
                resource = new Resource(ResourceType.salvage13, cost);
                break;
            case (13):
                resource = new Resource(ResourceType.salvage14, cost);
                break;
            case (14):
                resource = new Resource(ResourceType.salvage15, cost);
                break;
            default:
                resource = null;
                break;
        }
        return resource;
    }

    public void UnlockBlacksmithFeature(GameManager GM)
    {
        GM.player.GetFeature(Feature.blacksmith).Unlock(GM);
        GM.menuController.CheckButtonUnlocks();
        GM.blacksmithMgr.SetUpOnStartup();
    }

    /// <summary>
    /// Adds a forge without applying the six-slot cap.
    /// </summary>
    public void UnlockNewForge(GameManager GM)
    {
        blacksmithForges.Add(new BlacksmithForge());
        GM.blacksmithMgr.LoadForgeSlots();
    }
}

/// <summary>
/// Holds one forge slot's job and its timing. forgeTimeLeft counts down in time already scaled by
/// speed bonuses.
/// </summary>
[System.Serializable]
public class BlacksmithForge
{
    public int itemId;
    public float totalForgeTime;
    public float forgeTimeLeft;
    public List<Equipment> fusionEquipment = new List<Equipment>();
    public float craftingBonus = 1f;

    public BlacksmithForge()
    {
    }

    public void AddCraftingBonus(float amount)
    {
        craftingBonus += amount;
    }

    public void CompleteCrafting()
    {
        itemId = 0;
        craftingBonus = 1f;
    }

    public void CompleteFusion()
    {
        fusionEquipment = new List<Equipment>();
        craftingBonus = 1;
    }

    /// <summary>
    /// Dividing by the speed modifier mirrors MakeForgeProgress, which multiplies the elapsed
    /// duration instead.
    /// </summary>
    public float GetEffectiveTimeLeft(double forgeSpeedMod)
    {
        return forgeTimeLeft / (float)forgeSpeedMod;
    }

    public float GetEffectiveTimeToCraft(double forgeSpeedMod)
    {
        return totalForgeTime / (float)forgeSpeedMod;
    }

    /// <summary>
    /// Busy while crafting an item or while holding exactly two fusion pieces.
    /// </summary>
    public bool IsIdle()
    {
        if (itemId > 0)
        {
            return false;
        }

        if (fusionEquipment.Count == 2)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns leftover time. An empty forge returns the whole duration. Otherwise the duration is
    /// scaled by the fusion or craft speed bonus. If time runs out while the equipment inventory
    /// has room, the job completes and the overshoot is returned. If the inventory is full, the
    /// timer keeps going negative, 0 is returned, and completion is retried on the next call.
    /// </summary>
    public float MakeForgeProgress(float duration, GameManager GM)
    {
        if (itemId == 0 && fusionEquipment.Count == 0)
        {
            return duration;
        }

        if (itemId == 0)
        {
            duration *= (float)GM.blacksmithMgr.fusionSpeedBonus;
        } 
        else 
        {
            duration *= (float)GM.blacksmithMgr.craftSpeedBonus;
        }

        forgeTimeLeft -= duration;

        if (forgeTimeLeft <= 0 && (GM.player.inv.equipment.Count < GM.inventoryMgr.invEquipSize))
        {
            if (itemId > 0)
            {
                GM.blacksmithMgr.CompleteCraftingItem(itemId, craftingBonus);
                CompleteCrafting();
            }
            else if (fusionEquipment.Count == 2)
            {
                GM.blacksmithMgr.CompleteFusion(this);
                CompleteFusion();
            }

            // The overshoot is read before the queue check, which can load a new job and overwrite
            // forgeTimeLeft. With 5 left, a duration of 4 and a bonus of 2, the timer reaches -3
            // and 3 is returned.
            float tempTime = forgeTimeLeft * -1;
            GM.blacksmithMgr.CheckBlacksmithQueue();
            GM.blacksmithMgr.LoadForgeSlots();

            return tempTime;
        }

        return 0;
    }

    /// <summary>
    /// Sets the total and remaining time to the item's full craft time and resets the bonus.
    /// </summary>
    public void LoadItemForCrafting(ItemData data)
    {
        itemId = data.id;
        totalForgeTime = data.craftTimeRequired;

        forgeTimeLeft = data.craftTimeRequired;
        craftingBonus = 1;
    }

    public void LoadItemsForFusion(GameManager GM, Equipment equip1, Equipment equip2)
    {
        fusionEquipment.Clear();
        fusionEquipment.Add(equip1);
        fusionEquipment.Add(equip2);
        totalForgeTime = GM.blacksmithMgr.CalculateFusionTime(equip1, equip2);
        forgeTimeLeft = totalForgeTime;
        craftingBonus = 1;
    }

    /// <summary>
    /// Reads the first two queued pieces, so a queue with fewer than two pieces throws.
    /// </summary>
    public void LoadQueueForFusion(GameManager GM, BlacksmithQueue queue)
    {
        fusionEquipment.Clear();
        fusionEquipment.Add(queue.fusionEquipment[0]);
        fusionEquipment.Add(queue.fusionEquipment[1]);
        totalForgeTime = GM.blacksmithMgr.CalculateFusionTime(queue.fusionEquipment[0], queue.fusionEquipment[1]);
        forgeTimeLeft = totalForgeTime;
        craftingBonus = 1;
    }
}

/// <summary>
/// A queued job is a craft when itemId is set, or a fusion when itemId is 0 and equipment is
/// listed.
/// </summary>
[System.Serializable]
public class BlacksmithQueue
{
    public int itemId;
    public List<Equipment> fusionEquipment = new List<Equipment>();
    public List<Resource> resourcedPaid = new List<Resource>();
    public List<Item> itemsPaid = new List<Item>();

    public BlacksmithQueue()
    {

    }

    public BlacksmithQueue(int itemId, List<Resource> resPaid, List<Item> itemPaid)
    {
        this.itemId = itemId;
        AddResourcesPaid(resPaid);
        AddItemsPaid(itemPaid);
    }

    public BlacksmithQueue(List<Equipment> equipment, List<Resource> resPaid, List<Item> itemPaid)
    {
        itemId = 0;

        foreach (Equipment equip in equipment)
        {
            fusionEquipment.Add(equip);
        }

        AddResourcesPaid(resPaid);
        AddItemsPaid(itemPaid);
    }

    /// <summary>
    /// Copies each item into a new Item, so later quantity changes on the caller's items do not
    /// alter the record.
    /// </summary>
    public void AddItemsPaid(List<Item> itemList)
    {
        foreach (Item i in itemList)
        {
            itemsPaid.Add(new Item(i.id, i.quantity));
        }
    }

    /// <summary>
    /// Copies each resource by type and amount for the same reason.
    /// </summary>
    public void AddResourcesPaid(List<Resource> resList)
    {
        foreach (Resource res in resList)
        {
            resourcedPaid.Add(new Resource(res.type, res.amount));
        }
    }
}
