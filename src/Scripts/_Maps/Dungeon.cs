/*
 * Tracks one dungeon's run state. Completing the dungeon marks it done, records a completion, pays
 * one particle plus the computed mullet rewards, and starts a restock cooldown: at level 2 with a
 * modifier of 1 that is 1800 + 600 = 2400. UnlockProgress adds search progress until the map
 * data's threshold is reached.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Dungeon : Map
{
    public float cooldown;
    public float discoveryProgress;

    public Dungeon()
    {
    }

    public Dungeon(int mapLevel)
    {
        this.mapLevel = mapLevel;
        mapType = MapType.dungeon;
        unlocked = false;
        mapComplete = false;
        metrics = new Metrics
        {
            metrics = new List<Metric>()
        };
    }

    //Functions

    public void CompleteMap(GameManager GM)
    {
        mapComplete = true;
        UpdateDurationMetrics();
        metrics.UpdateMetric(MetricType.completions, 1);

        GM.cheevMgr.CheckCheevProgress(1060, 0);

        GM.player.GainResource(ResourceType.particles, 1, GM);
        GM.player.GainResource(ResourceType.mullets5, CalculatePlatMulletCompletionReward(), GM);
        GM.player.GainResource(ResourceType.mullets6, CalculateDragonMulletCompletionReward(), GM);

        // the dungeon needs time to restock its monsters before the next dive
        cooldown = (float)((1800 + 300 * mapLevel) / GM.GetGlobalModValue(GlobalModTypes.dungeonCooldown, true, ModType.mult));
    }

    //the overworld's hidden dungeon is found once enough searching has been done
    public bool UnlockProgress(float progress)
    {
        // Once the dungeon is unlocked, further progress is not added and the method returns true.
        if (unlocked) return true;
        discoveryProgress += progress;
        // Progress carries over between calls; with a threshold of 100, calls of 60 and then 50
        // unlock on the second call.
        if (discoveryProgress < GetData().effortRequiredToUnlock) return false;
        Unlock();
        return true;
    }
}
