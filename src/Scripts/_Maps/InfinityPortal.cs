using System;

//The portal into an infinity map: what it costs to step through
[Serializable]
public class InfinityPortal : Map
{
    public double GetCostToEnter(GameManager GM)
    {
        double attempts = metrics.GetMetricValue(MetricType.completions);
        return Math.Ceiling(50 * Math.Pow(mapLevel, 1.5) * Math.Pow(1.05, attempts) / GM.GetGlobalModValue(GlobalModTypes.infPortalEntryCost, true, ModType.mult));
    }
}
