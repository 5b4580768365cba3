/*
 * Keeps the dojo's list of training items and answers lookups over it. New items come from
 * UnlockNextTrainingItem. It walks the fixed upgrade id list in its given order and adds the first
 * id not yet present. It then shows an unlock pop-up, unless this is the initial unlock, and
 * re-runs the dojo manager's startup setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Dojo
{
    public List<TrainingItem> trainingItems = new List<TrainingItem>();

    public Dojo()
    {
    }

    public void AddTrainingItem(int id)
    {
        this.trainingItems.Add(new TrainingItem(id));
    }

    /// <summary>
    /// Linear scan that returns the first item whose assigned hero id matches, or null. Unassigned
    /// items hold 0, so passing 0 finds the first item without a hero.
    /// </summary>
    public TrainingItem GetHeroTrainingItem(int heroId)
    {
        foreach (TrainingItem trainingItem in this.trainingItems)
        {
            if (trainingItem.assignedHeroId == heroId)
            {
                return trainingItem;
            }
        }
        return null;
    }

    /// <summary>
    /// Starts from 0, so an empty list or a list of level-0 items gives 0.
    /// </summary>
    public int GetHighestTrainingLevel()
    {
        int num = 0;
        foreach (TrainingItem trainingItem in this.trainingItems)
        {
            if (trainingItem.level > num)
            {
                num = trainingItem.level;
            }
        }
        return num;
    }

    public TrainingItem GetRandomTrainingItem()
    {
        return CustomFunctions.GetRandomItemInList<TrainingItem>(this.trainingItems);
    }

    public TrainingItem GetTrainingItem(int id)
    {
        return this.trainingItems.Find((TrainingItem item) => {
            return item.id == id;
        });
    }

    /// <summary>
    /// Orders items by ascending id in place, which also decides which item GetHeroTrainingItem
    /// finds first when several match.
    /// </summary>
    public void UpdateTrainingItems()
    {
        this.trainingItems.Sort((TrainingItem x, TrainingItem y) => {
            return x.id.CompareTo(y.id);
        });
    }

    public TrainingItem UnlockNextTrainingItem(GameManager GM, bool initialUnlock = false)
    {
        foreach (int upgradeId in TrainingItemData.GetUpgradeIdList())
        {
            if (this.GetTrainingItem(upgradeId) == null)
            {
                TrainingItem trainingItem = new TrainingItem(upgradeId);
                this.trainingItems.Add(trainingItem);
                if (!initialUnlock)
                {
                    GM.PopUpBox("Task Unlocked", string.Concat(new string[]
                    {
                        "You unlocked the new task ",
                        trainingItem.data.name,
                        " at the DoughJough!"
                    }), 2, Feature.dojo, "Icons/UI/Dojo/" + upgradeId.ToString(), null);
                }
                GM.dojoMgr.SetupOnStartup();
                return trainingItem;
            }
        }
        // Every id in the upgrade list is already present.
        return null;
    }
}
