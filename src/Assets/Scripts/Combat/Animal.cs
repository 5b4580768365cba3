/*
 * Models a summoned animal that fights for a limited time. The constructor sets level, lifetime
 * and attack interval from the summoner's skill 100. Boosts raise level and power and restore part
 * of the lifetime, and TimerTick drains that lifetime. The summoner's id is reused so GetOwner can
 * find the hero.
 */
using System;
using UnityEngine;

//A critter called by a hero's skill; fights beside the party until its loyalty runs out
[Serializable]
public class Animal : Character
{
    public int level;
    public int timesBoosted;
    public double power = 1;
    public float durationRemaining;
    public float durationMax;

    public Animal()
    {
        type = CombatantType.Animal;
    }

    public Animal(GameManager GM, Hero summoner, double power)
    {
        id = summoner.id;
        type = CombatantType.Animal;
        // The level is at least 1, which GetAnimalName needs to pick a name; level 1 gives
        // durationMax 105.
        level = Math.Max(1, summoner.GetSkill(100).level);
        this.power = power;
        durationMax = 90 + level * 15;
        durationRemaining = durationMax;
        damageType = DamageType.physical;
        attackElement = Element.earth;
        name = GetAnimalName() + " (level " + level + ")";
        status = CombatStatus.waitingForTurn;
        SetBattleTimer(GM);
    }

    public void BoostAnimal(GameManager GM)
    {
        // At most ten boosts. durationMax keeps its constructor value, so each boost restores half
        // of it, capped at the full amount.
        if (timesBoosted >= 10) { return; }
        timesBoosted++;
        level++;
        power *= 1.1;
        durationRemaining = Math.Min(durationMax, durationRemaining + durationMax / 2);
        SetBattleTimer(GM);
        GetBattleHelperSlot(GM.exploreUI)?.UpdateBoost();
    }

    public Sprite GetAttackSprite()
    {
        return Resources.Load<Sprite>("Icons/Summons/Animal/attack");
    }

    public string GetAnimalName()
    {
        string[] names = { "Feral Ferret", "Angry Badger", "Rabid Raccoon", "Grumpy Boar", "Dire Wolf", "Cave Bear", "Sabre Kitty", "Battle Moose", "Thunder Yak", "Mega Mullet Beast" };
        // Level 1 is the ferret; level 10 and above all use the last name.
        return names[Math.Min(level, names.Length) - 1];
    }

    //fraction of the owner's attack that each of the animal's bites deals
    public double GetDamageRating()
    {
        return power * (0.5 + level * 0.05);
    }

    public Character GetOwner(GameManager GM)
    {
        return GM.player.GetHero(id);
    }

    public void SetBattleTimer(GameManager GM)
    {
        // Level 1 gives about 3.81 and level 10 about 2.83; a pending wait longer than the new
        // interval is cut down to it.
        battleTimer = 4f / Mathf.Sqrt(1f + level * 0.1f);
        if (curBattleTimer <= 0 || curBattleTimer > battleTimer) { curBattleTimer = battleTimer; }
    }

    //loyalty drains over time
    public void TimerTick(float duration)
    {
        durationRemaining -= duration;
    }
}
