/*
 * Runs a player through an infinity map one wave at a time, building on InfinityPortal's entry
 * cost. EnterPortal resets the map to its first wave and picks the first enemy. AdvanceWave
 * increases the wave, credits one quest battle, then sets effort, enemy and sprite in that order,
 * because the sprite reads the boss or miniboss id chosen just before it. CheckUnlocks pays
 * rewards keyed by map level and threshold index, and GetEnemyPowerBoost grows enemy power with
 * the wave.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//An endless string of battles that grow stronger with each one; rewards come at wave thresholds
[Serializable]
public class InfinityMap : InfinityPortal
{
    public InfinityMap()
    {
    }

    public InfinityMap(int mapLevel)
    {
        this.mapLevel = mapLevel;
        mapType = MapType.infinity;
        unlocked = false;
        mapComplete = false;
        metrics = new Metrics
        {
            metrics = new List<Metric>()
        };
    }

    //Functions

    public void AdvanceWave(GameManager GM)
    {
        currentWave++;
        GM.player.quester.ApplyQuestProgress(QuestType.infintyBattles, 1);
        SetNextWaveEffort();
        SetNextBattleEnemy();
        SetNextEnemySprite(GM);
    }

    //hands out the one-time rewards of every threshold passed for the first time this run
    public void CheckUnlocks(GameManager GM, int prevHighestBattle, int finalBattleAchieved)
    {
        GetData();
        for (int i = 0; i < data.waveThresholds.Count; i++)
        {
            int threshold = data.waveThresholds[i];
            // A threshold pays only if this run crossed it: with a previous best of 40 and a final
            // battle of 75, a threshold of 50 pays, but 40 and 100 do not.
            if (prevHighestBattle >= threshold || finalBattleAchieved < threshold) continue;

            // The key is mapLevel * 10 + index, so 35 means level 3, index 5; an index with no
            // case still shows the popup below.
            switch (mapLevel * 10 + i)
            {
                case 10: GM.player.GainResource(ResourceType.ooze, 1000, GM); break;
                case 11: GM.player.GainResource(ResourceType.ooze2, 250, GM); break;
                case 20: GM.player.GainResource(ResourceType.wood4, 250, GM); break;
                case 14:
                case 34:
                    // The artifact plot is generated only when an artifact was actually unlocked.
                    Artifact artifact = GM.player.artifactory.UnlockNextArtifact(0);
                    if (artifact != null) GM.GenerateArtifactPlot(ArtifactDB.GetArtifactData(artifact.id), "\"Infinity is a long way to go for a trinket, but here we are\" - Portal prober");
                    break;
                case 35: GM.player.library.UnlockNextBook(GM, 0, false); break;
                case 43: GM.player.garden.UnlockNextUpgrade(); break;
            }
            GM.PopUpBox("Infinity Portal Reward", "Reaching battle " + threshold + " in " + data.mapName + " earned: " + data.thresholdDescription[i], 2, Feature.infinityPortals);
        }
    }

    public void EnterPortal(GameManager GM)
    {
        ResetMapToInitialWave();
        SetNextBattleEnemy();
        SetNextEnemySprite(GM);
    }

    //each battle in the portal is stronger than the last
    public double GetEnemyPowerBoost(GameManager GM)
    {
        // Example: base 1.1, wave 3 and a growth modifier of 2 give 1.1^1 = 1.1; wave 1 gives 1
        // for any nonzero modifier.
        return Math.Pow(GetData().powerIncreasePerBattle, (currentWave - 1) / GM.GetGlobalModValue(GlobalModTypes.infPortalEnemyGrowth, true, ModType.mult));
    }

    public bool IsThresholdMet(int index)
    {
        GetData();
        // A missing threshold list or an index past the end counts as unmet instead of throwing.
        return data.waveThresholds != null && index < data.waveThresholds.Count && highestWaveCompleted >= data.waveThresholds[index];
    }

    public void SetNextEnemySprite(GameManager GM)
    {
        // Plain enemy waves pick a random enemy only for the slider image; boss and miniboss waves
        // reuse the id stored by SetNextBattleEnemy.
        int enemyID = GetData().DeterminePortalBattleEnemyType(currentWave) == EventType.enemies ? data.GetRandomEnemyID() : currentWaveBossOrMinibossID;
        GM.adventureMgr.enemySliderImage.sprite = Resources.Load<Sprite>("Enemies/" + enemyID);
    }

    void SetNextBattleEnemy()
    {
        // Plain enemy waves leave the stored boss or miniboss id unchanged.
        switch (GetData().DeterminePortalBattleEnemyType(currentWave))
        {
            case EventType.boss: currentWaveBossOrMinibossID = data.GetRandomBossId(); break;
            case EventType.miniboss: currentWaveBossOrMinibossID = data.GetRandomMinibossID(); break;
        }
    }
}
