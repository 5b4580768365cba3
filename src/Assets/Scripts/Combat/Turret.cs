/*
 * Models a built turret that fires in salvos. The constructor sets the level from the builder's
 * skill 120 and fills its ammo. LoadData derives rate, accuracy and crit from the level and crit
 * boosts. Fire steps through rounds and salvos until OutOfAmmo, and both kinds of boost share one
 * cap of ten.
 */
using System;

//A turret built by a hero's skill; fires salvos of rounds until it runs out of ammo
[Serializable]
public class Turret : Character
{
    public int level;
    public int timesBoosted;
    public int critBoosts;
    public int salvosLeft;
    public int roundsLeft;
    public double power = 1;
    public float timeUntilNextAction;
    /// <summary>
    /// These are not serialized, so after loading they stay at zero until LoadData runs again.
    /// </summary>
    [NonSerialized] public int roundsPerSalvo;
    [NonSerialized] public float delayBetweenRounds;
    [NonSerialized] public float delayBetweenSalvos;
    [NonSerialized] public float hitChance;

    public Turret()
    {
        type = CombatantType.Turret;
    }

    public Turret(Hero builder, double power, double talentBonus)
    {
        id = builder.id;
        type = CombatantType.Turret;
        level = Math.Max(1, builder.GetSkill(120).level);
        this.power = power * talentBonus;
        status = CombatStatus.waitingForTurn;
        LoadData();
        // Integer division: level 1 gets 3 salvos and level 4 gets 5. The first shot waits a full
        // salvo delay.
        salvosLeft = 3 + level / 2;
        roundsLeft = roundsPerSalvo;
        timeUntilNextAction = delayBetweenSalvos;
    }

    //rebuilds the values that follow from the turret's level and boosts
    public void LoadData()
    {
        type = CombatantType.Turret;
        name = "Level " + level + " Turret";
        roundsPerSalvo = 3 + level / 3;
        delayBetweenRounds = 0.5f;
        // Level 1 waits 7.75 between salvos; the floor of 2 is reached at level 24, and hit chance
        // caps at level 15.
        delayBetweenSalvos = Math.Max(2f, 8f - 0.25f * level);
        hitChance = Math.Min(0.95f, 0.8f + 0.01f * level);
        critChance = 0.05f + 0.05f * critBoosts;
        damageType = DamageType.physical;
        attackElement = Element.none;
    }

    public void BoostCrit(GameManager GM)
    {
        if (timesBoosted >= 10) { return; }
        critBoosts++;
        timesBoosted++;
        LoadData();
        GetBattleHelperSlot(GM.exploreUI)?.UpdateBoost();
    }

    public void BoostTurret(GameManager GM)
    {
        if (timesBoosted >= 10) { return; }
        level++;
        timesBoosted++;
        // The salvo in progress keeps its rounds; a raised roundsPerSalvo applies from the next
        // salvo.
        salvosLeft += 2;
        LoadData();
        GetBattleHelperSlot(GM.exploreUI)?.UpdateBoost();
    }

    public void Fire()
    {
        // At level 1 this gives three rounds 0.5 apart, then a 7.75 wait and a refilled salvo, for
        // nine rounds over three salvos.
        roundsLeft--;
        if (roundsLeft > 0)
        {
            timeUntilNextAction = delayBetweenRounds;
            return;
        }
        salvosLeft--;
        roundsLeft = roundsPerSalvo;
        timeUntilNextAction = delayBetweenSalvos;
    }

    //fraction of the builder's attack that each round deals
    public double GetDamageRating()
    {
        return power * (0.3 + level * 0.03);
    }

    public Character GetOwner(GameManager GM)
    {
        return GM.player.GetHero(id);
    }

    public bool OutOfAmmo()
    {
        return salvosLeft <= 0;
    }
}
