/*
 * Tracks one owned artifact's level and its charge in hours. A charger calls GainCharge with
 * elapsed seconds. Once charge reaches chargeForLevel, the artifact may upgrade itself through
 * artifactMgr, and at max level it may eject itself and load the next artifact into its charger.
 * LevelUp spends the charge, and GetBonusValue turns the level into a bonus from the ArtifactDB
 * data.
 */
using System;

[Serializable]
public class Artifact
{
    public int id;
    public int level = 1;
    public float charge;            //in hours of charge
    public float chargeForLevel;
    public bool autoUpgrade;
    public bool autoEject;
    /// <summary>
    /// Not saved; HowLongUntilNextLevel treats zero or less as never reaching the next level.
    /// </summary>
    [NonSerialized] public float chargePerSecond;

    public Artifact()
    {
    }

    public Artifact(int id)
    {
        this.id = id;
        chargeForLevel = GetData().GetChargeReqForNextLevel(level);
    }

    //a fresh copy each time: CanAffordUpgrade divides the copy's costs by the discount
    public ArtifactData GetData()
    {
        return ArtifactDB.GetArtifactData(id);
    }

    public bool IsMaxed()
    {
        return level >= GetData().maxLevel;
    }

    //duration is charger seconds; returns true when the artifact is ready for its next level
    public bool GainCharge(float duration, GameManager GM)
    {
        if (IsMaxed())
        {
            if (autoEject)
                EjectForNext(GM);
            return false;
        }

        float gain = duration / 3600f;
        if (charge >= chargeForLevel)
            gain *= 1 - (0.5f / (float)GM.artifactMgr.overchargeSpeed);
        charge += gain;

        if (charge < chargeForLevel)
            return false;

        if (autoUpgrade && ArtifactDB.GetArtifactData(id).CanAffordUpgrade(GM, level + 1, GM.artifactMgr.upgCostMult))
        {
            Artifact prev = GM.artifactMgr.selectedArtifact;
            // UpgradeArtifact works on selectedArtifact, so this artifact is swapped in and the
            // player's selection is restored afterwards.
            GM.artifactMgr.selectedArtifact = this;
            GM.artifactMgr.UpgradeArtifact(true);
            GM.artifactMgr.selectedArtifact = prev;
        }
        // Checked again because an upgrade may have spent the charge.
        return charge >= chargeForLevel && !IsMaxed();
    }

    //swap this maxed artifact out of its charger for the one closest to its next level
    private void EjectForNext(GameManager GM)
    {
        ArtifactCharger charger = GM.player.artifactory.IsInCharger(id);
        if (charger == null)
            return;
        GM.artifactMgr.artifactToEject = this;
        charger.RemoveArtifact();
        Artifact next = GM.artifactMgr.GetLowestChargeNeeded(this);
        // The replacement is loaded only if it is not already sitting in a charger.
        if (next != null && GM.player.artifactory.IsInCharger(next.id) == null)
        {
            charger.artifactId = next.id;
            charger.artifact = next;
            charger.data = next.GetData();
        }
    }

    public void LevelUp(GameManager GM)
    {
        // Surplus charge carries over to the next level, and a maxed artifact keeps none.
        charge = Math.Max(0, charge - chargeForLevel);
        level++;
        chargeForLevel = GetData().GetChargeReqForNextLevel(level);
        if (IsMaxed())
            charge = 0;
        // XP uses the new level, so reaching level 3 gives 75.
        GM.artifactMgr.artifactFeature.GainXP(level * 25, GM, GM.artifactMgr.artifactParty);
    }

    public float HowLongUntilNextLevel()
    {
        if (chargePerSecond <= 0)
            return float.PositiveInfinity;
        // Example: 2 hours short at a chargePerSecond of 1 means 7200 seconds.
        return Math.Max(0, chargeForLevel - charge) * 3600f / chargePerSecond;
    }

    public double GetBonusValue(GameManager GM)
    {
        ArtifactData d = GetData();
        double bonus = d.baseBonus;
        double increase = d.perLevelIncrease;
        // The per-level step is applied once per level and decays after each use. An additive base
        // of 1 with step 0.1 and decay 0.1 gives 1.1 at level 1 and 1.19 at level 2.
        for (int i = 0; i < level; i++)
        {
            switch (d.bonusIncreaseMethod)
            {
                case IncreaseType.multiplicative: bonus *= 1 + increase; break;
                case IncreaseType.exponential: bonus = Math.Pow(bonus, 1 + increase); break;
                default: bonus += increase; break;
            }
            increase *= 1 - d.decayRate;
        }

        if (d.bonusType == GlobalModTypes.unlock)
            return bonus;
        if (d.modType == ModType.flat)
            return bonus * GM.artifactMgr.powerBoostMult;
        // Only the part above 1 is boosted: a bonus of 1.2 with a powerBoostMult of 1.5 gives 1.3.
        return (bonus - 1) * GM.artifactMgr.powerBoostMult + 1;
    }

    public string GenerateBonusDisplayString(GameManager GM)
    {
        double bonus = GetBonusValue(GM);
        switch (GetData().upgDisplayType)
        {
            case UpgradeDisplayType.flat: return bonus.ToString("n0");
            case UpgradeDisplayType.flatDecimal1: return bonus.ToString("n1");
            case UpgradeDisplayType.flatDecimal2: return bonus.ToString("n2");
            case UpgradeDisplayType.percent: return DisplayConversions.Percentage(bonus - 1, 1);
            case UpgradeDisplayType.percentDecimal1: return DisplayConversions.Percentage(bonus, 1);
            // Shows the reduction a divisor gives: a bonus of 1.25 displays as 20%.
            case UpgradeDisplayType.reduxPercent: return DisplayConversions.Percentage(1 - 1 / bonus, 1);
            case UpgradeDisplayType.time: return DisplayConversions.FormatTime_D_H_M_S((float)bonus, 2);
            default: return DisplayConversions.Xmult(bonus, 2);
        }
    }
}
