using System;

/// <summary>
/// Bestiary entry: what the heroes have done to one kind of enemy
/// </summary>
[Serializable]
public class EnemyKillInfo
{
    public int id;
    public EnemyFamily family;
    public Metrics metrics = new Metrics();

    public EnemyKillInfo()
    {
    }

    public EnemyKillInfo(int id, EnemyFamily family)
    {
        this.id = id;
        this.family = family;
    }

    public void UpdateAfterHit(double damage, Character enemy, int crit)
    {
        metrics.UpdateMetric(MetricType.attacks, 1);
        metrics.UpdateMetric(MetricType.damageTaken, damage);
        if (crit >= 3) metrics.UpdateMetric(MetricType.critsLanded, 1); // 3 = critical, 4 = total

        Stat hp = enemy.GetStat(Stats.maxHP);
        if (hp != null && hp.amountLeft <= 0 && hp.amountLeft + damage > 0) // this hit killed it
        {
            metrics.UpdateMetric(MetricType.kills, 1);
            if (enemy.Overkilled()) metrics.UpdateMetric(MetricType.overkills, 1);
        }
    }
}
