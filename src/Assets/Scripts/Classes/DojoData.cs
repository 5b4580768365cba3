/*
 * Defines the dojo's training stations, each hero's progress on them and the static catalogue both
 * read from. A TrainingItem alternates between being trained (inUse) and being repaired after each
 * level-up. ApplyTrainingTime spends time on the current phase and, while in use, passes boosted
 * time to the slot's DojoProgress, which levels each trained stat on its own. Requirements grow
 * geometrically with level, and overshoot past zero is carried into the next requirement.
 * TrainingItemData builds a new catalogue entry on every lookup, so TrainingItem caches its copy
 * in data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dojo station with its own level and a two-phase cycle. The hero and catalogue references are
/// NonSerialized, so after loading they are refilled from the stored ids through LoadHeroByID and
/// GetData.
/// </summary>
[Serializable]
public class TrainingItem
{
    public int id;
    public int level;
    /// <summary>
    /// 0 means no hero; LoadHero sets it and RemoveHero clears it.
    /// </summary>
    public int assignedHeroId;
    [NonSerialized]
    public Hero assignedHero;
    [NonSerialized]
    public TrainingItemData data;
    /// <summary>
    /// Size of the current phase's requirement, whether training or repair.
    /// </summary>
    public float effortToNextLevel;
    /// <summary>
    /// Counts down toward zero; crossing zero ends the phase and a negative remainder is carried
    /// over.
    /// </summary>
    public float effortToNextLevelLeft;
    /// <summary>
    /// Phase of the cycle: inUse while training, repairing after a level-up, vacant with no hero.
    /// </summary>
    public DojoActivity currentActivity;

    /// <summary>
    /// With id still 0 no catalogue case matches, so data stays null; GetData looks it up again on
    /// its next call once id is set.
    /// </summary>
    public TrainingItem()
    {
        this.GetData();
    }

    /// <summary>
    /// id must be one of the catalogue ids, because data is read right away and an unknown id gives
    /// null. A new item starts at level 0 with the full base requirement left.
    /// </summary>
    public TrainingItem(int id)
    {
        this.id = id;
        this.GetData();
        this.effortToNextLevel = this.data.baseEffortToNextLevel;
        this.effortToNextLevelLeft = this.effortToNextLevel;
    }

    /// <summary>
    /// Returns how many hero stat levels were gained this tick. A vacant item spends nothing and
    /// returns 0; a repairing item only counts its repair down and also returns 0.
    /// </summary>
    public int ApplyTrainingTime(float duration, DojoSlot slot, GameManager GM)
    {
        int result = 0;
        if (this.currentActivity == DojoActivity.repairing)
        {
            // Repair time is scaled only by the manager-wide repair rate; hero bonuses do not
            // speed it up.
            duration *= slot.GM.dojoMgr.globalRepairRate;
            this.effortToNextLevelLeft -= duration;
            if (this.effortToNextLevelLeft <= 0f)
            {
                this.RepairsComplete(slot);
            }
        }
        else if (this.currentActivity == DojoActivity.inUse)
        {
            // An in-use item whose hero was removed falls back to vacant instead of training.
            if (this.assignedHeroId <= 0)
            {
                this.currentActivity = DojoActivity.vacant;
                return 0;
            }
            // The hero's activity, a dojoBoost passive and talent 1070 each multiply the time. The
            // talent is read through GetTalentBonus while the hero is in the dojo, and from its
            // stored calculatedValue otherwise.
            duration *= CustomFunctions.GetDojoActivityMult(this.assignedHero.activity, GM.dojoMgr.globalActivityBoost);
            if (this.assignedHero.passiveAbility.passiveType == HeroPassiveType.dojoBoost)
            {
                // A passive value of 0.5 makes the time count 1.5 times.
                duration *= 1f + (float)this.assignedHero.passiveAbility.value;
            }
            if (this.assignedHero.activity == Activities.dojo)
            {
                duration *= (float)this.assignedHero.GetTalent(1070).GetTalentBonus(this.assignedHero, false, 1, false);
            }
            else
            {
                duration *= (float)this.assignedHero.GetTalent(1070).calculatedValue;
            }
            // The same boosted time advances the station here and trains the hero below, so one
            // tick does both.
            this.effortToNextLevelLeft -= duration;
            if (this.effortToNextLevelLeft <= 0f)
            {
                this.LevelUp(slot);
            }
            // The hero gains more at higher station levels, using the level after any level-up
            // above. For example, 10 boosted units at level 2 become 10 × 1.1² = 12.1, which is
            // then scaled by the global training rate. Dojo feature XP gets twice that amount.
            float num = duration * (float)Math.Pow(1.1, (double)this.level);
            num *= slot.GM.dojoMgr.globalTrainingRate;
            result = slot.curHeroProgress.ApplyTrainingTime(num);
            slot.GM.dojoMgr.GainFeatureXP(num * 2f);
        }
        return result;
    }

    /// <summary>
    /// Lazy cache: the catalogue lookup runs only while data is null, so an unknown id stays null
    /// and is retried on each call.
    /// </summary>
    public TrainingItemData GetData()
    {
        if (this.data == null)
        {
            this.data = TrainingItemData.GetTrainingItemData(this.id);
        }
        return this.data;
    }

    /// <summary>
    /// Ends a training phase: raises the level and switches to repairing. The new requirement is a
    /// quarter of the base times repairTimeMult to the new level, less the overshoot. For base
    /// 43200 reaching level 1 with 100 overshoot: 10800 × 1.12 = 12096, leaving 11996.
    /// </summary>
    public void LevelUp(DojoSlot slot)
    {
        this.level++;
        this.GetData();
        this.currentActivity = DojoActivity.repairing;
        // effortToNextLevelLeft is at or below zero here, so this is the overshoot as a positive
        // amount.
        float num = this.effortToNextLevelLeft * -1f;
        this.effortToNextLevel = (float)((double)(this.data.baseEffortToNextLevel / 4f) * Math.Pow((double)this.data.repairTimeMult, (double)this.level));
        this.effortToNextLevelLeft = this.effortToNextLevel - num;
        // The slot's construction animation stays on until RepairsComplete turns it off.
        slot.underConstAnimation.gameObject.SetActive(true);
        slot.GM.cheevMgr.CheckCheevProgress(12100, 0.0);
    }

    /// <summary>
    /// Links the hero but starts training only from vacant; a station under repair stays repairing
    /// and goes to inUse when repairs end.
    /// </summary>
    public void LoadHero(Hero hero)
    {
        this.assignedHero = hero;
        this.assignedHeroId = hero.id;
        if (this.currentActivity == DojoActivity.vacant)
        {
            this.currentActivity = DojoActivity.inUse;
        }
    }

    /// <summary>
    /// Restores the hero reference from the stored id through the player; an id of 0 clears it.
    /// </summary>
    public void LoadHeroByID(GameManager GM)
    {
        if (this.assignedHeroId > 0)
        {
            this.assignedHero = GM.player.GetHero(this.assignedHeroId);
            return;
        }
        this.assignedHero = null;
    }

    /// <summary>
    /// Clears the hero but leaves a repairing station repairing; RepairsComplete will then set it
    /// to vacant.
    /// </summary>
    public void RemoveHero()
    {
        this.assignedHeroId = 0;
        this.assignedHero = null;
        if (this.currentActivity == DojoActivity.inUse)
        {
            this.currentActivity = DojoActivity.vacant;
        }
    }

    /// <summary>
    /// Ends a repair phase, going to inUse if a hero is linked or to vacant otherwise. It sets a
    /// new training requirement of base times levelupTimeMult to the current level. For base 43200
    /// at level 1: 43200 × 1.17 = 50544.
    /// </summary>
    public void RepairsComplete(DojoSlot slot)
    {
        float num = this.effortToNextLevelLeft * -1f;
        if (this.assignedHero != null)
        {
            this.currentActivity = DojoActivity.inUse;
        }
        else
        {
            this.currentActivity = DojoActivity.vacant;
        }
        // data can still be null here for an item built with the parameterless constructor when
        // GetData has not run since id was set.
        if (this.data == null)
        {
            this.data = TrainingItemData.GetTrainingItemData(this.id);
        }
        this.effortToNextLevelLeft = (float)((double)this.data.baseEffortToNextLevel * Math.Pow((double)this.data.levelupTimeMult, (double)this.level));
        this.effortToNextLevel = this.effortToNextLevelLeft - num;
        slot.underConstAnimation.gameObject.SetActive(false);
    }
}

/// <summary>
/// Per-hero training progress on one station, held as parallel lists with one entry per stat the
/// station trains. Index i in level and in both effort lists refers to trainedMod[i] of the
/// catalogue entry for id.
/// </summary>
[Serializable]
public class DojoProgress
{
    public int id;
    public List<int> level = new List<int>();
    public List<float> effortToNextLevel = new List<float>();
    public List<float> effortToNextLevelLeft = new List<float>();

    /// <summary>
    /// Leaves all lists empty, so ApplyTrainingTime does nothing until they are filled.
    /// </summary>
    public DojoProgress()
    {
    }

    /// <summary>
    /// Sizes the lists from trainedMod, so baseHeroEffortToLevel must have at least as many
    /// entries. Each stat starts at level 0 with its full base requirement left.
    /// </summary>
    public DojoProgress(int id)
    {
        this.id = id;
        TrainingItemData trainingItemData = TrainingItemData.GetTrainingItemData(id);
        for (int i = 0; i < trainingItemData.trainedMod.Count; i++)
        {
            this.level.Add(0);
            this.effortToNextLevel.Add(trainingItemData.baseHeroEffortToLevel[i]);
            this.effortToNextLevelLeft.Add(trainingItemData.baseHeroEffortToLevel[i]);
        }
    }

    /// <summary>
    /// Subtracts the same time from every stat and counts those that cross zero. Each stat levels
    /// at most once per call: if the carried overshoot is larger than the new requirement, the next
    /// level waits for the next call.
    /// </summary>
    public int ApplyTrainingTime(float duration)
    {
        int result = 0;
        for (int i = 0; i < this.effortToNextLevel.Count; i++)
        {
            this.effortToNextLevelLeft[i] -= duration;
            if (this.effortToNextLevelLeft[i] <= 0f)
            {
                this.LevelUp(i);
                result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Effect grows linearly with level: 0.25 per level at level 4 gives 1.0. Each call builds the
    /// catalogue entry again.
    /// </summary>
    public double GetEffect(int index)
    {
        return TrainingItemData.GetTrainingItemData(this.id).effectPerLevel[index] * (double)this.level[index];
    }

    /// <summary>
    /// Raises one stat's level, then sets its requirement to base × heroLevelTimeMult[index]^level
    /// minus the overshoot. For base 14400 reaching level 1 with 200 overshoot: 14400 × 1.17 =
    /// 16848, leaving 16648. index must also be valid in heroLevelTimeMult, which by default has
    /// two entries.
    /// </summary>
    public void LevelUp(int index)
    {
        List<int> list = this.level;
        int index2 = index;
        int num = list[index2];
        list[index2] = num + 1;
        TrainingItemData trainingItemData = TrainingItemData.GetTrainingItemData(this.id);
        // Positive overshoot, read before the requirement is reset.
        float num2 = this.effortToNextLevelLeft[index] * -1f;

        this.effortToNextLevel[index] = (float)((double)trainingItemData.baseHeroEffortToLevel[index] * Math.Pow((double)trainingItemData.heroLevelTimeMult[index], (double)this.level[index]));
        this.effortToNextLevelLeft[index] = this.effortToNextLevel[index];
        List<float> list2 = this.effortToNextLevelLeft;
        num = index;
        list2[num] -= num2;
    }
}

/// <summary>
/// Static catalogue of station definitions. GetTrainingItemData builds each entry fresh, and only
/// the fields set in each case differ from the defaults below.
/// </summary>
public class TrainingItemData
{
    public int id;
    public string name;
    public string desc;
    /// <summary>
    /// Station requirement at level 0. Later training phases scale it by levelupTimeMult, and
    /// repair phases use a quarter of it scaled by repairTimeMult.
    /// </summary>
    public float baseEffortToNextLevel;
    /// <summary>
    /// Per-stat hero requirement at level 0, parallel to trainedMod and effectPerLevel.
    /// </summary>
    public List<float> baseHeroEffortToLevel;
    public List<GlobalModTypes> trainedMod;
    public List<double> effectPerLevel;
    public bool trainedUnlock;
    public string unlockDesc;
    /// <summary>
    /// One modifier kind per trained stat; flat unless a case sets mult.
    /// </summary>
    public List<ModType> modType = new List<ModType>
    {
        ModType.flat
    };   
    /// <summary>
    /// No catalogue case overrides these growth factors, so every station shares them.
    /// </summary>
    public float levelupTimeMult = 1.17f;
    public float repairTimeMult = 1.12f;
    public List<float> heroLevelTimeMult = new List<float>
    {
        1.17f,
        1.17f
    };

    /// <summary>
    /// Unlock order for UnlockNextTrainingItem, which takes the first id not yet owned. The list is
    /// not sorted by id, and every id here has a case in GetTrainingItemData.
    /// </summary>
    public static List<int> GetUpgradeIdList()
    {
        return new List<int>
        {
          10,
          105,
          111,
          110,
          100,
          120,
          130,
          150,
          170,
          200,
          210,
          211,
          250,
          251,
          270,
          271,
          400,
          410
        };
    }

    /// <summary>
    /// Returns a new instance on each call, and null for any id without a case.
    /// </summary>
    public static TrainingItemData GetTrainingItemData(int id)
    {
        switch (id)
        {
            // Each case sets one trained stat, with a matching single-entry effect list and hero
            // requirement list.
            case 10:
                return new TrainingItemData
                {
                    id = id,
                    name = "Haul Heavy Flour Bags",
                    desc = "Nothing helps build the ability to take punishment like hauling heavy things.  Dough Joe needs these heavy bags of flour moved over there, pronto!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.maxHP
                    },
                    effectPerLevel = new List<double>
                    {
                        1.0
                    },
                    baseEffortToNextLevel = 43200f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        7200f
                    }
                };
            case 100:
                return new TrainingItemData
                {
                    id = id,
                    name = "Stir Thick Dough",
                    desc = "This thick, sticky dough needs stirring and you know that will build some strength like crazy!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.strength
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 80000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        14400f
                    }
                };
            case 105:
                return new TrainingItemData
                {
                    id = id,
                    name = "Grate Giant Cheese Wheel",
                    desc = "Grating giant cheese wheels is the perfect recipe for building toughness... and calluses!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.toughness
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 80000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        14400f
                    }
                };
            case 110:
                return new TrainingItemData
                {
                    id = id,
                    name = "Follow Complicated Recipe",
                    desc = "These recipes have a billion steps are are not in any known language - following them has to make you smarter for reals!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.intelligence
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 80000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        14400f
                    }
                };
            case 111:
                return new TrainingItemData
                {
                    id = id,
                    name = "Taste Testing",
                    desc = "Nothing strengthens the spirit quite like having to digest Dough Joe's latest culinary creations.  Eat that glop to sharpen that spirit!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.spirit
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 80000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        14400f
                    }
                };
            case 120:
                return new TrainingItemData
                {
                    id = id,
                    name = "ID Defective Cakes",
                    desc = "Dough Joe's famous sludge cakes have a flaw in that 1 out of 100 is fatal, but you can tell because it is a tad different.  Study the cakes and find the murderous one to train your perception!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.perception
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 80000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        14400f
                    }
                };
            case 130:
                return new TrainingItemData
                {
                    id = id,
                    name = "Catch Pizza Frisbees",
                    desc = "Dough Joe is chucking pizzas all over the yard - enhance your agility by catching them so they don't go to waste!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.agility
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 100000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        20000f
                    }
                };
            case 150:
                return new TrainingItemData
                {
                    id = id,
                    name = "Flipping Flapjacks",
                    desc = "Flipping pancakes take skill and talent... or in other words, aptitude.  Train your aptitude by flipping a bunch of flapjacks!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.aptitude
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 80000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        14400f
                    }
                };
            case 170:
                return new TrainingItemData
                {
                    id = id,
                    name = "Baking Senseless",
                    desc = "Test your luck by baking something without being able to see or smell!  The only way that turns out not terrible is by rolling a natutral 20!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.luck
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 80000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        14400f
                    }
                };
            case 200:
                return new TrainingItemData
                {
                    id = id,
                    name = "Glamour Baking",
                    desc = "Bake while looking absolutely fabulous!  Letting your hair down is a great way to increase mulletude while also contaminating the food you're cooking!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.mulletude
                    },
                    effectPerLevel = new List<double>
                    {
                        0.25
                    },
                    baseEffortToNextLevel = 80000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        14400f
                    }
                };
            case 210:
                return new TrainingItemData
                {
                    id = id,
                    name = "Stabbing Scones",
                    desc = "Practice stabbing enemies by stabbing scones and boost your base damage roll by a bit while you're at it",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.damage
                    },
                    effectPerLevel = new List<double>
                    {
                        0.1
                    },
                    baseEffortToNextLevel = 100000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        20000f
                    }
                };
            case 211:
                return new TrainingItemData
                {
                    id = id,
                    name = "Sopping Swords",
                    desc = "If you can block a sword with bread then you can block a sword with a shield!  So practice doing just that and improve your base block.",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.block
                    },
                    effectPerLevel = new List<double>
                    {
                        0.05
                    },
                    baseEffortToNextLevel = 100000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        20000f
                    }
                };
            // This case and the next three replace the default flat modifier kind with mult.
            case 250:
                return new TrainingItemData
                {
                    id = id,
                    name = "Sourdough Swordsmanship",
                    desc = "Forget using empty wrapping paper rolls - increase your regular damage by practicing with swords made of bread!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.damageRegular
                    },
                    effectPerLevel = new List<double>
                    {
                        0.005
                    },
                    baseEffortToNextLevel = 90000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        25000f
                    },
                    modType = new List<ModType>
                    {
                        ModType.mult
                    }
                };
            case 251:
                return new TrainingItemData
                {
                    id = id,
                    name = "Pita Protection",
                    desc = "Learn better defensive techniques through defending yourself with a giant chunk of pita bread!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.defendRegular
                    },
                    effectPerLevel = new List<double>
                    {
                        0.005
                    },
                    baseEffortToNextLevel = 90000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        25000f
                    },
                    modType = new List<ModType>
                    {
                        ModType.mult
                    }
                };
            case 270:
                return new TrainingItemData
                {
                    id = id,
                    name = "Need to Knead",
                    desc = "Knead that bread to help you inflict physical damage upon it and your enemies!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.damagePhysical
                    },
                    effectPerLevel = new List<double>
                    {
                        0.005
                    },
                    baseEffortToNextLevel = 110000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        30000f
                    },
                    modType = new List<ModType>
                    {
                        ModType.mult
                    }
                };
            case 271:
                return new TrainingItemData
                {
                    id = id,
                    name = "Feel the Focaccia",
                    desc = "Feel the focaccia flow through you... and the tree... and the rock... and use that to power your magical attacks!",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.damageMagical
                    },
                    effectPerLevel = new List<double>
                    {
                        0.005
                    },
                    baseEffortToNextLevel = 110000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        30000f
                    },
                    modType = new List<ModType>
                    {
                        ModType.mult
                    }
                };
            case 400:
                return new TrainingItemData
                {
                    id = id,
                    name = "Critical Cupcakes",
                    desc = "Bake some cupcakes that are so good, people will say they're the bomb.  Doing so will increase your base critical hit chance.",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.chanceCrit
                    },
                    effectPerLevel = new List<double>
                    {
                        0.01
                    },
                    baseEffortToNextLevel = 115000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        22500f
                    }
                };
            case 410:
                return new TrainingItemData
                {
                    id = id,
                    name = "Dodging Wrenches",
                    desc = "According to a well known proverb, if you can dodge a wrench, you can dodge a sword... or a fist... or a tentacle slap and increase your base dodge chance",
                    trainedMod = new List<GlobalModTypes>
                    {
                        GlobalModTypes.chanceDodge
                    },
                    effectPerLevel = new List<double>
                    {
                        0.01
                    },
                    baseEffortToNextLevel = 115000f,
                    baseHeroEffortToLevel = new List<float>
                    {
                        22500f
                    }
                };
        }
        return null;
    }

    /// <summary>
    /// Same linear formula as DojoProgress.GetEffect, but for any level passed in, so no progress
    /// object is needed; level 0 gives 0.
    /// </summary>
    public double CalculateEffect(int index, int level)
    {
        return this.effectPerLevel[index] * (double)level;
    }
}
