/*
 * Models a timed healing tent summoned by a hero. It heals a hero by a percentage, counts down its
 * lifetime, and can be strengthened by talents or boosted up to five times.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MedicalTent : Character
{
    public int level;
    public float durationRemaining;
    public float durationMax;
    public double healStrength;
    public int timesBoosted;

    public MedicalTent()
    {

    }

    public MedicalTent(Hero summoner, double healingPower, int level)
    {
        id = summoner.id;
        type = CombatantType.MedicTent;
        this.level = level;
        // Base lifetime grows by 10 per level: level 3 gives 60 + 30 = 90.
        durationMax = (60+((level*10)));
        durationRemaining = durationMax;
        healStrength = healingPower;
        this.name = "Level "+level.ToString("n0")+" Medical Tent";
    }

    public void DecrementTimer(float amount)
    {
        durationRemaining = durationRemaining - amount;
    }

    public void TalentIncrease(double amount)
    {
        // A talent multiplies both strength and lifetime rather than adding to them, and refills
        // the timer to the new maximum.
        healStrength = healStrength * amount;
        durationMax = durationMax * (float)amount;
        durationRemaining = durationMax;
    }

    public void UseTent(Hero target, ExploreUI exploreUI)
    {
        double healValue = target.RestoreHpPercent(healStrength);
        exploreUI.HealCharacter(target, healValue);
    }

    public void BoostTent(GameManager GM)
    {
        if (timesBoosted >= 5)
        {
            return;
        }

        level = level + 1;
        // A boost adds half the maximum back, capped at the maximum: with a max of 90 and 70 left,
        // this gives 115, which is clamped to 90.
        durationRemaining = durationRemaining + (durationMax/2);
        if (durationRemaining > durationMax)
        {
            durationRemaining = durationMax;
        }
        healStrength = healStrength + 0.02;
        timesBoosted = timesBoosted + 1;
        GetBattleHelperSlot(GM.exploreUI).UpdateBoost();
    }

}
