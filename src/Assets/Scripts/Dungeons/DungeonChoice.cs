using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DungeonChoice
{
    public List<string> choiceDesc = new List<string>();   //description of the choice
    public List<string> successResultDesc;  //these go after the description and display to inform the player of what happened
    public List<string> neutralResultDesc;
    public List<string> failResultDesc;

    public List<Consequences> negConsequence = new List<Consequences>();    //negative (or bad) things that happen as a result of the choice
    public List<Consequences> posConsequence = new List<Consequences>();    //Positive (or good) things that happen as a result of the choice
    public List<Consequences> neutralConsequence = new List<Consequences>();    //neutral things that happen as a result of the choice

    public float successChance; //if you have a positive outlook on life, what is the chance of success?
    public float failChance;    //what is your pessimism worth? (add this to success to get a chance of a neutral, 1.0 would always be a failure, .5 would usually be a neutral unless you take success into account)
    /// <summary>
    /// CalculateFailChance sets this from calcSuccessChance and calcFailChance, not from the two
    /// raw fields.
    /// </summary>
    public float trueFailChance;     //Fail chance - success chance
    public float calcSuccessChance;  //if you have a positive outlook on life, what is the chance of success?
    public float calcFailChance;    //what is your pessimism worth? (add this to success to get a chance of a neutral, 1.0 would always be a failure, .5 would usually be a neutral unless you take success into account)

    //set these with functions below
    public void CalculateFailChance(double bonus, double chanceMod)
    {
        // Scales the designer fail chance by chanceMod and divides by bonus. For example,
        // failChance 0.5, chanceMod 1.2 and bonus 2 give 0.3. A zero bonus with a nonzero
        // numerator gives infinity, which takes the capped branch below.
        calcFailChance = (float)((failChance * chanceMod) / bonus);
        // This reads calcSuccessChance, so CalculateSuccessChance must run first. Above 1, every
        // non-success becomes a fail. Otherwise fail takes a share of what success leaves: success
        // 0.4 and calcFail 0.5 give (1 - 0.4) * 0.5 = 0.3.
        if (calcFailChance > 1.0f) { trueFailChance = 1.0f - calcSuccessChance; return; }
        else trueFailChance = (1.0f - calcSuccessChance) * calcFailChance;

    }
    public void CalculateSuccessChance(double bonus, double chanceMod)
    {
        calcSuccessChance = (float)CustomFunctions.GetLowerChance(successChance * chanceMod, bonus);

    }
    public List<Hero> affectedHeroes = new List<Hero>();   //affected heroes (but not chosen heroes).  used for encounters where multiple heroes are affected OR when heroes are prevented from being picked but still get something.

    public List<StatusEffect> heroStatusEffects = new List<StatusEffect>();    //Effects applied to the chosen hero.
    public List<Buff> heroBuffs = new List<Buff>(); //buffs applied to the hero

    public Stats statCheck;

    public List<StatusEffect> enemyStatusEffects = new List<StatusEffect>();    //Effects applied to the enemy monster
    public List<Buff> enemyBuffs = new List<Buff>();    //Buffs applied to the encountered monster.

    public int enemyID;
    public List<double> enemyStrength = new List<double>() { 1, 1, 1 }; //enemy strength multiplier on fail, neutral and success (ex: 3.0 on fail chance would indicate an enemy triple the expected strength if the chosen hero fails the check)
    public double damageValue;   //some consequences always deal damage, this is it
    public double auxValue = 1; //some consequence might use some additional param - this is it
    public float surpriseTime;  //if the outcome results in combat, this will determine how long the other side is surprised for
    public float ambushTime;    //if the other side is successful in combat (player surprised) it will determine the length of the surprise.

    public bool afterCombatMessage = false; //if it's won in combat, an after-combat message can appear (and shouldn't appear when lost)
    public string afterCombatMessageContent;   //will be about 30% as rewarding as if you cleared out the dungeon, plus it's not guaranteed (like, you shove the heavy rock off a ledge and you just hear it nailing a bunch of monsters)
    /// <summary>
    /// The index order here is success, neutral, fail, which is the reverse of enemyStrength.
    /// </summary>
    public List<bool> preserveEvent = new List<bool>() { false, false, false }; //if true, an event does indeed occur more than once at this particular location (success, neutral, fail will be the [0-2] locations of the list)
    public double GetEventStatRatio(GameManager GM, Hero choosingHero, Stats stat) //used mostly to calculate chance of dodging out of a dungeon with the sprint option
    {
        double enemyAverageStat = GM.dungeonMgr.dungeon.GetData().baseEnemyStats * CustomFunctions.GetRandomNumber(1.8, 2.1);//GetRandomNumber only multiplies argument by .9-1.1 so this means range is 1.6-2.2
        //make luck and mulletude less powerful in dungeon events
        if (stat == Stats.luck || stat == Stats.mulletude)
            enemyAverageStat *= 0.75;
        else if (stat == Stats.toughness)
            enemyAverageStat *= 1.10;   //if they are ever called to go up against your toughness make it favorable since you're on the plus side sometimes.

        // The square root flattens the stat ratio. A hero at 4x the enemy stat gets 2, and one at
        // a quarter of it gets 0.5.
        return System.Math.Sqrt(choosingHero.GetEffectiveStat(stat, GM) / enemyAverageStat);
    }
}
