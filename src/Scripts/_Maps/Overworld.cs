/*
 * Overworld adds a resupply timer, a constructor that unlocks only level 1, and the wave
 * progression for overworld maps. AdvanceWave is called after a wave ends. It returns true only
 * when the final wave is done, in which case CompleteMap grants rewards, resets the map to wave 1
 * for the next run, and triggers one-time story and feature unlocks chosen by mapLevel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static ArrowDirection;

[Serializable]
public class Overworld : Map
{
    public float resupplyTimeLeft;

    public Overworld()
    {
    }

    /// <summary>
    /// Only level 1 starts unlocked. metrics is replaced with a fresh, empty list.
    /// </summary>
    public Overworld(int mapLevel)
    {
        this.mapLevel = mapLevel;
        mapType = MapType.overworld;
        if (mapLevel == 1)
        {
            unlocked = true;
        }
        else
        {
            unlocked = false;
        }

        // GetData loads data here, so the next line can read the field directly.
        waveEffort = GetData().baseWaveEffort;
        waveEffortLeft = data.baseWaveEffort;
        currentWave = 1;
        mapComplete = false;
        highestWaveCompleted = 0;
        metrics = new Metrics
        {
            metrics = new List<Metric>()
        };
    }

    //Functions

    public bool AdvanceWave(GameManager GM)
    {
        GetData();
        // A wave past the last is clamped back first, so the map still completes instead of
        // stalling.
        if (currentWave > data.waves)
        {
            currentWave = data.waves;
        }

        if (highestWaveCompleted < currentWave)
        {
            highestWaveCompleted = currentWave;
        }

        // The order matters. Effort is set before events because event timings are fractions of
        // waveEffort, and events follow the increment because they check for the final wave.
        if (currentWave < data.waves)
        {
            currentWave++;
            SetNextWaveEffort();
            currentWaveMinibossDead = false;
            SetCurrentWaveEvents(GM);
            SetNextWaveBossOrMiniboss();
            GM.adventureMgr.CheckExploreBoost(0f);
            return false;
        }

        CompleteMap(GM);
        return true;
    }

    public void CompleteMap(GameManager GM)
    {
        mapComplete = true;
        UpdateDurationMetrics();
        // Completions are updated before the combined-level average and the reward calculators,
        // which read this metric, so the first completion earns their first-run amounts.
        var numCompletions = Convert.ToInt32(metrics.UpdateMetric(MetricType.completions));
        UpdateCombinedCompletionLevelMetrics(GM);

        GM.cheevMgr.CheckCheevProgress(1050);

        var platMulletRewards = CalculatePlatMulletCompletionReward();
        var dragMulletRewards = CalculateDragonMulletCompletionReward();

        // Math fragments are paid only on the first completion: 10 per map level.
        if (numCompletions == 1) GM.player.GainResource(ResourceType.mathFragments, mapLevel * 10, GM);
        GM.player.GainResource(ResourceType.particles, 1, GM);
        GM.player.GainResource(ResourceType.mullets5, platMulletRewards, GM);
        GM.player.GainResource(ResourceType.mullets6, dragMulletRewards, GM);

        //Quests
        GM.player.quester.ApplyQuestProgress(QuestType.overworldCompletions, 1);

        // The reset restores wave 1 and its effort, which the new event schedule needs.
        ResetMapToInitialWave();
        SetCurrentWaveEvents(GM);

        // Each level's unlock is guarded by a state check (building level below 0, plot still
        // locked, feature or flag not yet set, or first completion), so repeat completions skip
        // it.
        if (mapLevel == 2)
        {
            if (GM.player.fortress.GetBuilding(51).level < 0)
            {
                GM.fortressMgr.GetBuildingSlot(51).UnlockBuilding();
                GM.GeneratePlotBox(65);
            }
        }
        else if (mapLevel == 3)
        {
            if (!GM.player.GetPlotProgress(66).unlocked)
            {
                GM.GeneratePlotBox(66);
                GM.player.GetFeature(Feature.armory).Unlock(GM);
                GM.player.armorer.ResetStoreStock(GM);
                GM.armoryMgr.SetupOnStartup();
                GM.marketplaceMgr.SetupOnStartup();
            }
        }
        else if (mapLevel == 4)
        {
            if (!GM.player.GetPlotProgress(52).unlocked)
            {
                GM.GeneratePlotBox(52);
                GM.player.GetFeature(Feature.apothecary).Unlock(GM);
                GM.apothecaryMgr.SetupOnStartup();
                GM.player.apothecary.RestockStore(GM);
                GM.marketplaceMgr.SetupOnStartup();
            }
        }
        else if (mapLevel == 5)
        {
            if (metrics.GetMetricValue(MetricType.completions) == 1)
            {
                var artifactData = ArtifactDB.GetArtifactData(GM.player.artifactory.UnlockNextArtifact().id);
                GM.GenerateArtifactPlot(artifactData, "\"Have fun storming the castle!\" - Miracle Mark");
            }
        }
        else if (mapLevel == 6)
        {
            if (!GM.player.IsUnlocked(Unlocks.factions))
            {
                GM.GenerateHintBox(upLeft, -488f, 246f, "The faction screen can be accessed by clicking here.  Go ahead and choose one now... or don't.  Whatever.", "Click\nHere");
                GM.player.Unlock(Unlocks.factions);
                GM.factionMgr.UnlockFaction(1);
                GM.factionMgr.UnlockFaction(2);
                GM.headerMgr.ShowFactionOnHeader();
                GM.GeneratePlotBox(23, true, false, true);
            }
        }
        else if (mapLevel == 7)
        {
            if (numCompletions == 1)
            {
                var artifactData = ArtifactDB.GetArtifactData(GM.player.artifactory.UnlockNextArtifact().id);
                GM.GenerateArtifactPlot(artifactData, "\"The dark side of drink flavorings is a pathway to many abilities some consider to be unnatural\" - Chancellor Ovaltine");
            }
        }
        else if (mapLevel == 8)
        {
            //Unlock Foreman
            var foreman = GM.player.fortress.GetForeman(2);
            if (!foreman.unlocked)
            {
                foreman.UnlockForeman();
                GM.PopUpBox("Foreman Unlocked", "You found a new foreman!  Woo!", 3, Feature.adventure, "Icons/Foremen/foreman3");
            }
        }
    }
}
