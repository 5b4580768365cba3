/*
 * Models the fortress foremen. Each Foreman owns a list of ForemanUpgrade skills copied from a
 * ForemanData template, trains one of them at a time and carries a pouting cooldown. Game time
 * enters through TrainingTick, which scales the duration and passes it to
 * ForemanUpgrade.UpgradeProgress. That loop calls LevelUp, which grants one particle and
 * recomputes timers through DetermineUpgradeTime. The upgrade with id 5 is the learning ability:
 * it divides every other upgrade's training time, so its value is read whenever timers are set and
 * the other timers are rescaled when it levels. Promotion is recorded both on the foreman manager
 * and in the player's fortress data.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Foreman
{

    public int id;

    public bool unlocked;

    public List<ForemanUpgrade> trainingUpgrades = new List<ForemanUpgrade>();

    /// <summary>
    /// Id of the upgrade being trained; StartTraining clears the old upgrade's flag only when this
    /// is zero or more.
    /// </summary>
    public int currentlyUpgrading;

    /// <summary>
    /// Seconds left before the foreman stops pouting; DemoteForeman sets it and PoutingCooldownTick
    /// lowers it without clamping at zero.
    /// </summary>
    public float poutingCooldown;

    /// <summary>
    /// When true, each tick that completes a level moves training to the upgrade with the least
    /// time left.
    /// </summary>
    public bool smartTraining;

    public Foreman(ForemanData data)
    {
        this.id = data.id;

        // Each starting upgrade is copied into a new instance holding only id and value, so
        // leveling never alters the shared ForemanData template; every copy starts at level 1.
        foreach (ForemanUpgrade upgrade in data.startingUpgrades)
        {
            ForemanUpgrade newUpgrade = new ForemanUpgrade(upgrade.id, upgrade.value);
            trainingUpgrades.Add(newUpgrade);
        }

        // Timers are set only after all upgrades are copied, because the learning ability is read
        // from the id 5 upgrade in this same list.
        float learningAbilityValue = this.GetUpgradeValue(5);
        foreach (ForemanUpgrade upgrade in trainingUpgrades)
        {
            upgrade.DetermineUpgradeTime(learningAbilityValue);
        }
        // Foreman 0 starts unlocked; UnlockFortress promotes it and starts its training.
        if (id == 0)
        {
            unlocked = true;
        }

    }
    public Foreman()
    {
    }

    public void PoutingCooldownTick(float duration)
    {
        this.poutingCooldown -= duration;
    }

    public ForemanUpgrade GetForemanUpgrade(int id)
    {
        // Returns null when no upgrade has this id.
        ForemanUpgrade foremanUpgrade = trainingUpgrades.Find(upgrade => upgrade.id == id);
        return foremanUpgrade;
    }
    public float GetUpgradeValue(int id)
    {
        return GetForemanUpgrade(id).CalculateUpgradeValue();
    }

    public void PromoteForeman(GameManager GM)
    {
        // Both the manager's live reference and the saved id are set, so SyncForemen can promote
        // the same foreman again after loading.
        GM.foremanMgr.currentForeman = this;
        GM.player.fortress.currentForemanID = id;
    }
    public void DemoteForeman()
    {
        // The cooldown is 21600 divided by the pouting upgrade's value, so a value of 1.2 gives
        // 18000.
        this.poutingCooldown = 21600 / this.GetUpgradeValue(6);
    }

    public void StartTraining(int whichTraining)
    {

        if (currentlyUpgrading >= 0)
        {
            GetForemanUpgrade(currentlyUpgrading).currentlyTraining = false;
        }
        currentlyUpgrading = whichTraining;
        // The previous upgrade is unflagged before the new one is flagged, so choosing the same id
        // again leaves it flagged.
        GetForemanUpgrade(whichTraining).currentlyTraining = true;
    }

    public void SwitchToFastestTraining()
    {
        ForemanUpgrade fastestUpgrade = null;
        // Starts from a very large sentinel; the strict less-than keeps the first upgrade in list
        // order when times tie.
        float fastestTime = 1000000000000f;

        foreach (ForemanUpgrade upgrade in trainingUpgrades)
        {
            if (upgrade.upgradeTimeLeft < fastestTime)
            {
                fastestUpgrade = upgrade;
                fastestTime = upgrade.upgradeTimeLeft;
            }
        }

        StartTraining(fastestUpgrade.id);
    }

    /// <summary>
    /// Scales the raw time by the manager's training speed bonus and by 0.9 per current build
    /// effort, then advances the trained upgrade. For example, 100 seconds with a bonus of 1.5 and
    /// two build efforts becomes 100 × 1.5 × 0.81 = 121.5. Returns true only when at least one
    /// level completed, and false when the current id matches no upgrade.
    /// </summary>
    public bool TrainingTick(float duration, GameManager GM)
    {
        // modify duration by various bonus
        duration = duration * (float)GM.foremanMgr.foremanTraingSpeedBonus * Mathf.Pow(0.9f, GM.fortressMgr.currentBuildEfforts);

        ForemanUpgrade training = GetForemanUpgrade(currentlyUpgrading);
        if (training == null)
        {
            return false;
        }

        if (training.UpgradeProgress(duration, this, GM))
        {
            // One alert is raised per tick, however many levels that tick completed.
            GM.fortressMgr.fortressFeature.AddAlert(1,"A foreman completed a level in training since you've checked on them!", 30);
            if (smartTraining) SwitchToFastestTraining();
            return true;
        }

        return false;
    }

    public void UnlockForeman()
    {
        unlocked = true;
    }
}

public class ForemanData
{
    public int id;

    public string name;

    public string desc;

    public List<ForemanUpgrade> startingUpgrades = new List<ForemanUpgrade>();

    public ForemanData()
    { }
}

[System.Serializable]
public class ForemanUpgrade
{
    public int  id;

    public float value;

    /// <summary>
    /// Starts at 1; CalculateUpgradeValue adds growth only for levels above 1, and
    /// DetermineUpgradeTime multiplies the base time by it.
    /// </summary>
    public int level = 1;

    public bool currentlyTraining;
    
    public float upgradeTime;

    /// <summary>
    /// Counts down in UpgradeProgress; DetermineUpgradeTime resets it to the full upgradeTime.
    /// </summary>
    public float upgradeTimeLeft;

    public ForemanUpgrade()
    { }

    public ForemanUpgrade(int id, float value)
    {
        this.id = id;
        this.value = value;
    }

    /// <summary>
    /// Ids 0, 1, 2, 5 and 6 start at value and add value/20 once per level above 1, shrinking that
    /// step by 5% each time, so value 1 at level 3 gives 1 + 0.05 + 0.0475 = 1.0975. Id 3 grows
    /// linearly, id 4 applies a 0.9 power once per level, and any other id yields 1.
    /// </summary>
    public float CalculateUpgradeValue()
    {
        switch (this.id)
        {
            case 0: // Math
                float mathCalc = value;
                float factor = value / 20;
                for (int i = 0; i < level - 1; i++)
                {
                    mathCalc += factor;
                    factor *= 0.95f;
                }
                return mathCalc;
            case 1: // training
                float trainCalc = value;
                float factor2 = value / 20;
                for (int i = 0; i < level - 1; i++)
                {
                    trainCalc += factor2;
                    factor2 *= 0.95f;
                }
                return trainCalc;
            case 2: // endurance
                float trainCalc2 = value;
                float factor3 = value / 20;
                for (int i = 0; i < level - 1; i++)
                {
                    trainCalc2 += factor3;
                   factor3 *= 0.95f;
                }
                return trainCalc2;
            case 3: // business
                // Floors value × level and returns a whole number, so value 2.5 at level 3 gives
                // 7.
                return System.Convert.ToInt32(System.Math.Floor(value * level));
            case 4: // economy
                // After n levels the result is value raised to 0.9^n, which pulls values above 1
                // toward 1; value 2 at level 1 gives about 1.87.
                float a = value;
                for (int i = 0; i < level; i++)
                {
                    a = (float)System.Math.Pow(a, 0.9);
                }
                return a;
            case 5: // education ability
                float eduCalc = value;
                float factor4 = value / 20;
                for (int i = 0; i < level - 1; i++)
                {
                    eduCalc += factor4;
                    factor4 *= 0.95f;
                }
                return eduCalc;
            case 6: // pouting
                float pouCalc = value;
                float factor5 = value / 20;
                for (int i = 0; i < level - 1; i++)
                {
                    pouCalc += factor5;
                    factor5 *= 0.95f;
                }
                return pouCalc;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Spends the duration against upgradeTimeLeft. Each time the remainder reaches or exceeds it,
    /// the upgrade levels and what is left is halved, so overflow carries into the next level at
    /// half weight. With 100 left and 300 supplied, 200 remains after the level, halves to 100, and
    /// is taken from the new timer that LevelUp set. Returns whether any level was gained.
    /// </summary>
    public bool UpgradeProgress(float duration, Foreman foreman, GameManager GM)
    {
        float remaining = duration;
        bool leveled = false;
        while (remaining > 0)
        {
            if (remaining < this.upgradeTimeLeft)
            {
                this.upgradeTimeLeft -= remaining;
                remaining = 0;
            }
            else
            {
                remaining -= upgradeTimeLeft;
                LevelUp(foreman, GM);
                // not sure how much of a difference this change makes
                remaining /= 2f;
                leveled = true;
            }
        }
        return leveled;
    }

    public void LevelUp(Foreman foreman, GameManager GM)
    {
        // For the learning ability (id 5), the value before leveling is kept so the change can be
        // applied as a ratio.
        float oldValue = 1;
        if (this.id == 5)
        {
            oldValue = this.CalculateUpgradeValue();
        }

        this.level++;
        // training rewards
        GM.player.GainResource(ResourceType.particles, 1, GM);

        // handling special modifications
        // educated particles
        if (this.id == 5)
        {
            // if the upgrade is educated particles, update all other boost timers to reflect new boost effectiveness
            float newValue = this.CalculateUpgradeValue();
            // Every other upgrade's full and remaining time is divided by newValue/oldValue; going
            // from 1.05 to 1.0975 shortens each timer by about 4.3%. The upgrade's own timer is
            // then reset with its raw value passed as the learning ability.
            foreach (var upgrade in foreman.trainingUpgrades)
            {
                if (upgrade.id != 5)
                {
                    upgrade.upgradeTime = upgrade.upgradeTime / (newValue / oldValue);
                    upgrade.upgradeTimeLeft = upgrade.upgradeTimeLeft / (newValue / oldValue);
                }
            }
            // update timer for self
            this.DetermineUpgradeTime(this.value);
        }
        // normal updates
        else
        {
            // Any other upgrade restarts with a fresh timer for its new level, using the foreman's
            // current learning ability.
            float learningAbilityValue = foreman.GetUpgradeValue(5);
            this.DetermineUpgradeTime(learningAbilityValue);
        }
    }

    /// <summary>
    /// Sets the full timer to level × base time ÷ learning ability ÷ this upgrade's value and
    /// resets the remaining time to match. Mathematics at level 2 with learning ability 1.05 and
    /// value 1 gives 2 × 21000 / 1.05 = 40000 seconds.
    /// </summary>
    public void DetermineUpgradeTime(float learningAbilityValue)
    {
        float baseUpgradeTime;
        switch (this.id)
        {
            case 0: // mathematics
                baseUpgradeTime = 21000;
                break;
            case 1: // training
                baseUpgradeTime = 26000;
                break;
            case 2: // endurance
                baseUpgradeTime = 23000;
                break;
            case 3: // business
                baseUpgradeTime = 33000;
                break;
            case 4: // economy
                baseUpgradeTime = 29000;
                break;
            case 5: // education ability
                baseUpgradeTime = 32000;
                break;
            // Every id without its own case lands here, not only 6.
            default: // pouting
                baseUpgradeTime = 25000;
                break;
        }
        this.upgradeTime = this.level * baseUpgradeTime / learningAbilityValue / this.value;
        this.upgradeTimeLeft = this.upgradeTime;
    }
}
