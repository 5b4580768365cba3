/*
 * SecretMap uses the same AdvanceWave flow as Overworld, but has its own completion rewards and
 * level-keyed unlocks, and gives no math fragments. Its SetNextWaveBossOrMiniboss hides the base
 * method rather than overriding it. Calls made through a SecretMap reference, such as those from
 * AdvanceWave, use this version, while calls through a Map reference use the base rule.
 * CalcEnemyStatIncr writes a bonus shared on adventureMgr that grows with this map's completion
 * count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SecretMap : Map
{
    public float discoveryChance;
    public float resupplyTimeLeft;

    /// <summary>
    /// Always starts locked. discoveryChance and resupplyTimeLeft are left at zero.
    /// </summary>
    public SecretMap(int mapLevel)
    {
        this.mapLevel = mapLevel;
        mapType = MapType.secret;
        waveEffort = GetData().baseWaveEffort;
        waveEffortLeft = waveEffort;
        mapComplete = false;
        highestWaveCompleted = 0;
        unlocked = false;
        metrics = new Metrics
        {
            metrics = new List<Metric>()
        };
    }

    public SecretMap()
    {
    }

    //Functions

    public bool AdvanceWave(GameManager GM)
    {
        GetData();
        // A wave past the last is clamped back first, so the map still completes.
        if (currentWave > data.waves)
        {
            currentWave = data.waves;
        }

        if (highestWaveCompleted < currentWave)
        {
            highestWaveCompleted = currentWave;
        }

        // Effort is set before events because event timings are fractions of waveEffort.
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
        // Counted before the reward calculators run, so the first completion gets their first-run
        // amounts.
        metrics.UpdateMetric(MetricType.completions);

        GM.cheevMgr.CheckCheevProgress(1070);

        var dragMulletRewards = CalculateDragonMulletCompletionReward();
        var platMulletRewards = CalculatePlatMulletCompletionReward();

        GM.player.GainResource(ResourceType.particles, 1, GM);
        GM.player.GainResource(ResourceType.mullets5, platMulletRewards, GM);
        GM.player.GainResource(ResourceType.mullets6, dragMulletRewards, GM);

        // Returns to wave 1 and schedules its events, ready for the next run.
        ResetMapToInitialWave();
        SetCurrentWaveEvents(GM);

        // Each level's unlock is guarded by a state check, so it happens once. Level 4 and 5
        // artifacts depend on this being the first completion.
        if (mapLevel == 1)
        {
            if (GM.player.fortress.GetBuilding(60).level < 0)
            {
                GM.fortressMgr.GetBuildingSlot(60).UnlockBuilding();
                GM.GeneratePlotBox(44); 
            }
        }
        else if (mapLevel == 2)
        {
            if (!GM.player.GetPlotProgress(49).unlocked)
            {
                GM.GeneratePlotBox(49);
                GM.player.GetFeature(Feature.alchemy).Unlock(GM);
                // Empties the first alchemy vat when alchemy is first unlocked.
                GM.player.alchemist.alchemyVats[0].contents = null;
                GM.marketplaceMgr.SetupOnStartup();
            }
        }
        else if (mapLevel == 3)
        {
            if (GM.player.fortress.GetBuilding(65).level < 0)
            {
                GM.fortressMgr.GetBuildingSlot(65).UnlockBuilding();
                GM.GeneratePlotBox(24);
            }
        }
        else if (mapLevel == 4)
        {
            if (metrics.GetMetricValue(MetricType.completions) == 1)
            {
                var artifactData = ArtifactDB.GetArtifactData(GM.player.artifactory.UnlockNextArtifact().id);
                GM.GenerateArtifactPlot(artifactData, "\"Down here it's our time.  It's our time down here.  That's all over the second we ride up Turd's bucket.\" - Mikey");
            }
        }
        else if (mapLevel == 5)
        {
            if (metrics.GetMetricValue(MetricType.completions) == 1)
            {
                var artifactData = ArtifactDB.GetArtifactData(GM.player.artifactory.UnlockNextArtifact().id);
                GM.GenerateArtifactPlot(artifactData, "\"You've been mostly dead all day\" - Fartzik");
            }
        }
        else if (mapLevel == 6)
        {
            if (!GM.player.IsUnlocked(Unlocks.queuedBuilds))
            {
                GM.player.Unlock(Unlocks.queuedBuilds);
                GM.fortressMgr.foremanQueuedBuildsBox.gameObject.SetActive(true);
                GM.fortressMgr.UpdateBuildCrews();
                GM.GeneratePlotBox(57);
            }
        }
        else if (mapLevel == 7)
        {
            if (!GM.player.GetPlotProgress(58).unlocked)
            {
                GM.expeditionMgr.DeployNewExpeditionTeam();
                GM.GeneratePlotBox(58);
            }
        }
        else if (mapLevel == 8)
        {
            if (!GM.player.GetPlotProgress(59).unlocked)
            {
                GM.player.researchLab.UnlockResearch(58, GM);
                GM.GeneratePlotBox(59);
            }
        }
        else if (mapLevel == 9)
        {
            if (!GM.player.GetPlotProgress(60).unlocked)
            {
                GM.expeditionMgr.DeployNewExpeditionTeam();
                GM.GeneratePlotBox(60);
            }
        }
        else if (mapLevel == 10)
        {
            if (GM.player.fortress.GetBuilding(71).level < 0)
            {
                GM.fortressMgr.GetBuildingSlot(71).UnlockBuilding();
                GM.GeneratePlotBox(61);
                GM.fortressMgr.SetUpOnStartup();
            }
        }
    }

    /// <summary>
    /// bonus = 1 + ((1 + mod)^n − 1) / nerf, where n is the number of completions. With mod 0.1, n
    /// = 2 and nerf 1 the bonus is 1.21. Without a strongerEnemies modifier, mod is 1.0, so n = 3
    /// gives 8.
    /// </summary>
    public void CalcEnemyStatIncr(GameManager GM)
    {
        var numCompletions = Convert.ToInt32(metrics.GetMetricValue(MetricType.completions));
        if (numCompletions == 0)
        {
            GM.adventureMgr.secretEnemyStatBonus = 1;
        }
        else
        {
            var mod = GetData().GetMonsterStrengthMod();
            var factor = (Math.Pow(1 + mod, numCompletions) - 1) / GM.GetGlobalModValue(GlobalModTypes.secretMapEnemyNerf);
            GM.adventureMgr.secretEnemyStatBonus = factor + 1;
        }
    }

    public void SetNextWaveBossOrMiniboss()
    {
        GetData();

        // A boss appears on the final wave, or on every wave when moreBosses has a positive value.
        // CheckForModifier returns -1 when the modifier is absent, which fails that test.
        if (currentWave == data.waves || data.CheckForModifier(MapModifier.moreBosses) > 0)
        {
            currentWaveBossOrMinibossID = data.GetRandomBossId();
            return;
        }

        currentWaveBossOrMinibossID = data.GetRandomMinibossID();
    }
}
