using System;
using System.Linq;

/// <summary>
/// The player's intervention points: one regained per day to start, and how many interventions are available
/// </summary>
[Serializable]
public class Interventions
{
    public double currentIP = 1;
    public int maxIP = 1;
    public int level = 1;

    public void GainIP(float duration, GameManager GM)
    {
        if (currentIP < maxIP)
        {
            currentIP = Math.Min(maxIP, currentIP + duration / GetTimePerIP(GM));
        }
    }

    public float GetTimePerIP(GameManager GM)
    {
        return 86400f / (float)GM.GetGlobalModValue(GlobalModTypes.interventionPointRegen, true, ModType.mult);
    }

    public void MaxOutInterventions()
    {
        currentIP = maxIP;
    }

    public void SpendIP(int cost)
    {
        currentIP = Math.Max(0, currentIP - cost);
    }

    /// <summary>Particle milestones give new interventions, bonuses give more points</summary>
    public void UpdateMaxIP(GameManager GM)
    {
        level = 1 + GM.particleMilestones.Count(m => m.reached && m.bonusType == GlobalModTypes.intervention);
        maxIP = 1 + Convert.ToInt32(GM.GetGlobalModValue(GlobalModTypes.maxInterventionPoints, true, ModType.flat));
    }
}
