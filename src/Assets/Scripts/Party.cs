/*
 * Groups heroes assigned to one activity and derives party-wide numbers from them: an activity
 * effect multiplier, an XP bonus, summed or averaged stats and damage, and random or
 * condition-based hero picks for combat and events. The heroes list is the state most methods
 * read. AddPartyMember and RemovePartyMember are the mutating paths that also refresh the cached
 * partyEffect, so editing heroes directly leaves that value stale until CalculatePartyEffect runs
 * again. The bonus methods start from 1.0 and add each hero's contribution minus 1, so 1 means no
 * effect. Methods that average divide by the hero count and give NaN for an empty party.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Party
{
    /// <summary>
    /// This is null after the parameterless constructor, because only the Activities constructor
    /// creates the list. Every method here dereferences it.
    /// </summary>
    public List<Hero> heroes;
    /// <summary>
    /// Chooses which per-hero boost property and passive type CalculatePartyEffect applies.
    /// waitingForTrial skips that calculation entirely.
    /// </summary>
    public Activities activity;
    /// <summary>
    /// Cached result of the last CalculatePartyEffect run; 1.0 means no boost.
    /// </summary>
    public double partyEffect;

    public Party() { }
    public Party(Activities activity)
    {
        this.activity = activity;
        heroes = new List<Hero>();

    }
    /// <summary>
    /// A hero that already compares equal (==) to a member is ignored, so duplicates are never
    /// added. The effect is recalculated only when the list actually grows.
    /// </summary>
    public void AddPartyMember(Hero hero)
    {
        foreach (Hero currentHero in heroes)
        {
            if (hero == currentHero)
            {
                return;
            }
        }

        heroes.Add(hero);
        CalculatePartyEffect();

    }
    /// <summary>
    /// Mean of member levels, counting dead heroes. An empty party gives 0/0, which is NaN for a
    /// double.
    /// </summary>
    public double AverageRegularExpLevel()
    {
        double result = 0.0;

        foreach (Hero member in heroes)
        {
            result += member.level;
        }
        result = result / heroes.Count;


        return result;
    }
    /// <summary>
    /// Starts at 1.0 and adds, for each hero, the bonus part of that hero's activity-level
    /// multiplier, scaled by their matching passive and their activity boost. Example: a hero whose
    /// GetLevelBonusMult returns 1.20, with boost 1.1 and a matching passive of 0.5, adds 0.20 *
    /// 1.5 * 1.1 = 0.33, giving 1.33 for a solo party.
    /// </summary>
    public double CalculatePartyEffect()
    {
        //Init. Baseline will differ from activity to activity
        if(activity == Activities.waitingForTrial)
            return 1;

        // waitingForTrial returns 1 before this reset, so in that case partyEffect keeps whatever
        // value it already held.
        partyEffect = 1.0;

        // This is the curve parameter passed to GetLevelBonusMult. Activities whose case does not
        // set it use 0.04. Because the activity is the same for every hero, the value chosen on
        // the first pass holds for all of them.
        double expDiv = 0.04;
        double heroDiv = 1.0;

        foreach (Hero hero in heroes)
        {
            double heroActyBoost = 1.0;
            // Reset for each hero so one hero's passive never carries over to the next. A matching
            // passive adds its value, so 0.5 makes the divisor 1.5.
            heroDiv = 1.0;

            // Each case reads the hero's boost property for this activity and applies the passive
            // only when its type matches. Unlisted activities keep the boost and divisor at 1 and
            // expDiv at 0.04.
            switch (activity)
            {
                case Activities.alchemy:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroAlchemyActyBoost);
                    if (hero.passiveAbility.passiveType == HeroPassiveType.alchemyBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.apothecary:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroApothActyBoost);
                    expDiv = 0.05;
                    if (hero.passiveAbility.passiveType == HeroPassiveType.apothecaryBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.artifacts:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroArtifactActyBoost);
                    expDiv = 0.03;
                    if (hero.passiveAbility.passiveType == HeroPassiveType.artifactBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.blessing:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroBlessingActyBoost);
                    expDiv = 0.03;
                    if (hero.passiveAbility.passiveType == HeroPassiveType.blessingBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.build:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroBuildActyBoost);
                    expDiv = 0.03;
                    if (hero.passiveAbility.passiveType == HeroPassiveType.buildBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.expedition:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroExpedActyBoost);
                    if (hero.passiveAbility.passiveType == HeroPassiveType.expedBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.forge:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroSmithActyBoost);
                    if (hero.passiveAbility.passiveType == HeroPassiveType.craftBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.garden:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroGardenActyBoost);
                    expDiv = 0.02;
                    if (hero.passiveAbility.passiveType == HeroPassiveType.gardenBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.gather:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroGatherActyBoost);
                    expDiv = 0.01;
                    if (hero.passiveAbility.passiveType == HeroPassiveType.gatherBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.liaise:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroLiaiseActyBoost);
                    expDiv = 0.02;
                    if (hero.passiveAbility.passiveType == HeroPassiveType.factionBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.oozeCollecting:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroOozeCollectActyBoost);
                    if (hero.passiveAbility.passiveType == HeroPassiveType.oozeCollectBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.relics:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroRelicActyBoost);
                    if (hero.passiveAbility.passiveType == HeroPassiveType.relicBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.research:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroResearchActyBoost);
                    expDiv = 0.02;
                    if (hero.passiveAbility.passiveType == HeroPassiveType.researchBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                case Activities.tavern:
                    heroActyBoost *= hero.GetPropertyValue(GlobalModTypes.heroTavernActyBoost);
                    if (hero.passiveAbility.passiveType == HeroPassiveType.tavernBoost)
                        heroDiv += hero.passiveAbility.value;
                    break;
                default:
                    break;
            }

            // Only the part above 1 is scaled and summed, so a hero whose multiplier is exactly
            // 1.0 adds nothing whatever their boosts are.
            partyEffect += (hero.GetActivityProgress(activity).GetLevelBonusMult(expDiv, 0.93) - 1.0) * heroDiv * (float)heroActyBoost;
        }

        return partyEffect;
    }
    public double CalculatePartyXpBonus()
    {
        // Each hero adds a flat 0.05 plus the excess over 1 of their xpFeature property and buff.
        // Example: property 1.10 and buff 1.00 give 0.15 per hero, so two such heroes yield 1.30.
        // An empty party returns 1.0.
        double xpBonus = 1.0;

        foreach (Hero hero in heroes)
        {
            xpBonus += (0.05 + hero.GetPropertyValue(GlobalModTypes.xpFeature) - 1);  //the -1 is because the hero properties all default at 1 so +1 at each
            xpBonus += (hero.GetBuffValue(GlobalModTypes.xpFeature) - 1);  //as above
        }

        return xpBonus;
    }

    /// <summary>
    /// Passes the same mode and amount to every hero, dead or alive. The per-hero handling lives in
    /// Hero.GainRelicCharge.
    /// </summary>
    public void GainRelicCharge(RelicChargeMode mode, float amount, GameManager GM)
    {
        foreach (Hero hero in heroes)
        {
            hero.GainRelicCharge(mode, amount, GM);
        }
    }
    /// <summary>
    /// Sums hero.damage across all heroes, dead ones included. With average set, the sum is divided
    /// by the count, which gives NaN for an empty party.
    /// </summary>
    public float GetCombinedDamage(bool average = false)
    {
        float result = 0;

        foreach (Hero hero in heroes)
        {
            result += hero.damage;
        }

        if (average)
            result /= heroes.Count;

        return result;
    }

    /// <summary>
    /// Sums each hero's calculated stat value, dead heroes included. Averaging divides by
    /// GetPartySize.
    /// </summary>
    public double GetCombinedStat(Stats stat, bool average = false)
    {
        double combinedStat = 0.0;

        foreach (Hero hero in heroes)
        {
            combinedStat += hero.GetStat(stat).calculatedValue;
        }

        if (average)
        {
            return combinedStat / GetPartySize();
        }
        else
        {
            return combinedStat;
        }

    }
    /// <summary>
    /// This function returns a random hero in the party that has a particular status, or null if none has it.
    /// </summary>
    public Hero GetHeroWithStatusEffect(StatusEffects effect)
    {
        // Every matching hero is collected first so that the pick below is uniform among them.
        // Dead heroes are not excluded.
        List<Hero> withEffect = new List<Hero>();
        foreach (Hero hero in heroes)
        {
            if (hero.GetStatusEffect(effect) != null)
            {
                withEffect.Add(hero);
            }
        }

        if (withEffect.Count == 0)
        {
            return null;
        }
        else
        {
            int which;
            // Unity's integer Random.Range excludes the upper bound, so the index always stays
            // within the list.
            which = Random.Range(0, withEffect.Count);
            return withEffect[which];
        }
    }
    public List<Hero> GetLivingHeroes()
    {
        List<Hero> results = new List<Hero>();

        foreach (Hero hero in heroes)
        {
            if(hero.status != CombatStatus.dead)
                results.Add(hero);
        }

        return results;
    }
    public int GetPartySize()
    {
        return heroes.Count;
    }
    /// <summary>
    /// Only heroes whose current class id equals data.id contribute, and each adds its bonus minus
    /// 1. Two matching heroes with bonuses of 1.2 and 1.3 give 1.5, and no matches give 1.
    /// </summary>
    public double GetPassiveBonus(ClassData data, int which = 0)
    {
        double result = 1;

        foreach (Hero hero in heroes)
        {
            if (hero.currentClass.id == data.id)
            {
                result += data.GetPassiveBonus(which, hero.currentClass, hero) - 1;    //minus one because we assume a base of 1.0 for all bonuses and then add to it (1 = no effect)
            }
        }

        return result;
        
    }
    /// <summary>
    /// Dead heroes are counted too. An empty party returns 0.
    /// </summary>
    public int HowManyDoNotHaveStatusEffect(StatusEffects effect)
    {
        int result = 0;

        foreach (Hero hero in heroes)
        {
            if (hero.GetStatusEffect(effect) == null)
            {
                result++;
            }
        }

        return result;
    }

    public string RandomHeroName()
    {
        // Picks uniformly from all heroes, dead or alive. The party must not be empty, because
        // indexing an empty list throws.
        int which = Random.Range(0, heroes.Count);
        return heroes[which].name;
    }
    public Hero RandomPartyHero(bool weightToFront = false, bool deadOK = false)
    {
        // With exactly one hero, that hero is returned straight away, before the dead filter runs,
        // so it can be dead even when deadOK is false.
        if (heroes.Count == 0)
            return null;
        else if (heroes.Count == 1)
            return heroes[0];

        List<Hero> validTargets = new List<Hero>();

        // When deadOK is true, validTargets refers to the heroes list itself rather than a copy.
        if (!deadOK)
        {
            foreach (Hero target in heroes)
            {
                if (target.status != CombatStatus.dead)
                {
                    validTargets.Add(target);
                }
            }
        }
        else
            validTargets = heroes;

        // Front-weighted odds by number of targets: two targets get 55/45%, three get 38/33/29%,
        // four get 28/26/24/22%, and five get 24/22/20/18/16%. Six or more always return the first
        // target.
        if (weightToFront)
        {
            
            // Example with three targets: a roll of 0.50 passes the .38 check, falls within .71
            // and returns the second target.
            float targetChance = Random.Range(0f, 1f);  //this is how we determine which party member gets hit, adjusting numbers and checks adjusts the odds per party member.

            switch (validTargets.Count)
            {
                case 1:
                    return validTargets[0];
                case 2:
                    if (targetChance <= .55f)
                        return validTargets[0];
                    else
                        return validTargets[1];
                case 3:
                    if (targetChance <= .38f)
                        return validTargets[0];
                    else if (targetChance <= .71f)
                        return validTargets[1];
                    else
                        return validTargets[2];
                case 4:
                    if (targetChance <= .28f)
                        return validTargets[0];
                    else if (targetChance <= .54f)
                        return validTargets[1];
                    else if (targetChance <= .78f)
                        return validTargets[2];
                    else
                        return validTargets[3];
                case 5:
                    if (targetChance <= .24f)
                        return validTargets[0];
                    else if (targetChance <= .46f)
                        return validTargets[1];
                    else if (targetChance <= .66f)
                        return validTargets[2];
                    else if (targetChance <= .84f)
                        return validTargets[3];
                    else
                        return validTargets[4];
                default:
                    return validTargets[0];
            }
        }
        else
        {
            // Uniform pick among the filtered targets through the shared helper.
            return CustomFunctions.GetRandomItemInList(validTargets);
        }
    }
    public List<Hero> RandomPartyHeroes(int howMany, bool deadOK = false)
    {
        // When howMany covers the whole party, the heroes list itself is returned with dead
        // members included, whatever deadOK says. Changes made to that result therefore change the
        // party.
        if (howMany >= heroes.Count)
            return heroes;  //easy decision
        else if (howMany <= 0)
            return new List<Hero>();    //no list full of victims.

        List<Hero> validTargets = new List<Hero>();

        foreach (Hero target in heroes)
        {
            if(target.status != CombatStatus.dead || deadOK)
                validTargets.Add(target);
        }

        validTargets.Shuffle();

        List<Hero> returnList = new List<Hero>();

        // The bound also checks validTargets.Count, so if fewer eligible heroes exist than
        // requested, fewer are returned.
        for (int i = 0; i < howMany && i < validTargets.Count; i++)
        {
            returnList.Add(validTargets[i]);
        }

        return returnList;
    }
    public void RemovePartyMember(Hero hero)
    {
        // Removes the first matching entry. A hero not in the party leaves the list unchanged, but
        // the effect is still recalculated.
        heroes.Remove(hero);
        CalculatePartyEffect();
    }

    /// <summary>
    /// Sum of levels over all heroes, dead included. This is the same total that
    /// AverageRegularExpLevel divides by the count.
    /// </summary>
    public int TotalCombatLevels()
    {
        int result = 0;
        foreach (Hero current in heroes)
        {
            result += current.level;
        }
        return result;
    }
    public List<Hero> WhoHasBadStatus()
    {
        List<Hero> badStatus = new List<Hero>();

        foreach (Hero hero in heroes)
        {
            if (hero.status != CombatStatus.dead)
            {
                // A hero is added once for each qualifying effect, so the result can hold the same
                // hero more than once.
                foreach (StatusEffect effect in hero.statusEffects)
                {
                    if (effect.positive == false && effect.durationLeft > 5.0f)   //as long as the status has time left and it's a negative effect, add it to the list.  durationLeft as a condition means it ignores vortex and cower (and anything else with a limited time duration)
                    {
                        badStatus.Add(hero);
                    }
                }
            }
        }
        return badStatus;
    }
    public Hero WhoHasLowestHP()
    {
        Hero result = null;
        // Starting at 1 means only living heroes strictly below full health qualify. Ties keep the
        // earlier hero: with two heroes both at 0.6, the first is returned.
        float currentLowest = 1;

        foreach (Hero hero in heroes)
        {
            if (hero.status != CombatStatus.dead)
            {
                Stat health = hero.GetStat(Stats.maxHP);

                if (health.CurrentPercentage() < currentLowest)
                {
                    result = hero;
                    currentLowest = health.CurrentPercentage();
                }
            }
        }

        // Reached when every living hero is at full health or all heroes are dead. In that case it
        // falls back to a random living hero through RandomPartyHero.
        if (result == null)
        {
            result = RandomPartyHero(false, false);
        }

        return result;
    }
    public List<Hero> WhoNeedsHealed()
    {
        List<Hero> needHealed = new List<Hero>();

        foreach (Hero hero in heroes)
        {
            // A healThreshold of 0 or below disables healing for that hero. Otherwise, a living
            // hero at 0.4 with a threshold of 0.5 is listed.
            if (hero.status != CombatStatus.dead && hero.GetStat(Stats.maxHP).CurrentPercentage() < hero.healThreshold && hero.healThreshold > 0.0f)
            {
                needHealed.Add(hero);
            }
        }

        return needHealed;
    }
}
