/*
 * Tracks a hero's experience in one activity and turns it into levels, rewards and display text.
 * GainExp is where growth happens: it first gives the same amount to the hero's relic charge. It
 * then adds the amount to a running exp total and raises level once for each cumulative threshold
 * the total passes, and fires one popup and one reward set per call. The level field then feeds
 * OozeCollecting's tier gates, GetLevelBonusMult's shrinking multiplier and the title band that
 * ReturnActivityTitle picks for ShowTooltip. The other switches map the activity value to a
 * description, a noun for the popup and an unlock test against player state.
 */
using UnityEngine;
using System;

/// <summary>
/// [Serializable] lets Unity and .NET serializers write the public fields, so level, exp and both
/// thresholds are saved together and have to stay consistent with each other when edited by hand.
/// </summary>
[Serializable]
public class Activity
{
        /// <summary>
        /// Decides which branch every switch below takes; a value with no case falls to that
        /// switch's default.
        /// </summary>
        public Activities activity;
        /// <summary>
        /// Starts at 1 from the activity constructor. Within this class it changes only in GainExp,
        /// which only ever increments it.
        /// </summary>
        public int level;
        /// <summary>
        /// Running total of all experience ever gained. Level-ups do not subtract from it, so it is
        /// compared against cumulative thresholds rather than per-level amounts.
        /// </summary>
        public double exp;
        /// <summary>
        /// The cumulative exp total at which the next level is reached, not the amount still
        /// missing; GetExpForNextLevel subtracts exp to get that.
        /// </summary>
        public double expNext;
        /// <summary>
        /// The threshold crossed at the latest level-up, so the span from expLast to expNext covers
        /// the current level; it stays 0 until the first level-up.
        /// </summary>
        public double expLast;

        /// <summary>
        /// Leaves every field at its default, so level and expNext are 0. A later GainExp of 0 or
        /// more would then enter the loop at once: level becomes 1, expLast 0, and expNext 0 +
        /// 1^1.5 × 220 = 220.
        /// </summary>
        public Activity()
        {
        }

        /// <summary>
        /// Starts a fresh activity at level 1 with the first threshold at 150. Later thresholds are
        /// built by adding steps to this value in GainExp, so changing 150 shifts every later
        /// threshold by the same amount.
        /// </summary>
        public Activity(Activities act)
        {
                activity = act;
                level = 1;
                exp = 0;
                expLast = 0;
                expNext = 150;
        }

        /// <summary>
        /// Adds experience and applies any level-ups in one pass. The hero argument supplies the
        /// relic charge target, the name in the popup and the talent recalculation, so it should be
        /// the hero whose progress this is.
        /// </summary>
        public void GainExp(double amount, GameManager GM, Hero hero)
        {
                // Records whether the loop ran at least once, so the rewards below fire once per
                // call no matter how many levels were gained.
                bool levelGained = false;
                // Relic charge is granted for the full amount before any level check, even when no
                // level is gained. The double amount is narrowed to float for this call.
                hero.GainRelicCharge(RelicChargeMode.activityXP, (float)amount, GM);

                exp += amount;
                // A while rather than an if handles large gains. From level 1 with exp 0 and
                // expNext 150, gaining 800 first reaches level 2 (expNext 150 + 2^1.5 × 220 ≈
                // 772.25). Since 800 ≥ 772.25 it also reaches level 3, with expNext ≈ 772.25 +
                // 3^1.5 × 220 ≈ 1915.4.
                while (exp >= expNext)
                {
                        level++;
                        // Must be read before expNext is raised, so that expLast holds the
                        // threshold that was just crossed.
                        expLast = expNext;
                        // The step uses the level that was just incremented, so steps grow faster
                        // than linearly: after reaching level 2 the step is 2^1.5 × 220 ≈ 622,
                        // after level 3 it is ≈ 1143, after level 4 it is 4^1.5 × 220 = 1760.
                        expNext += Math.Pow(level, 1.5) * 220;
                        levelGained = true;
                }

                // Rewards run after the loop, so the popup text and CalcTalentPoints both see the
                // final level rather than an intermediate one.
                if (levelGained)
                {
                        // The message ends with the noun from ReturnActivityAdjective, so a hero
                        // reaching level 3 in alchemy gets "… is now a level 3 Alchemist!". The
                        // icon path is built from the enum member name, so icon assets must be
                        // named to match each member.
                        GM.PopUpBox("Activity Level Gained", hero.name + " is now a level " + level + " " + ReturnActivityAdjective() + "!", 1, Feature.none, "icons/Activities/" + activity.ToString());
                        // Exactly one particle per call that gained a level, even if the loop
                        // raised several levels.
                        GM.player.GainResource(ResourceType.particles, 1, GM);
                        // Runs after level has changed, so any recalculation here reads the new
                        // level.
                        hero.CalcTalentPoints(GM);
                        // A fixed achievement id, checked only on calls that gained a level.
                        GM.cheevMgr.CheckCheevProgress(600);
                }
                
        }

        /// <summary>
        /// Awards ooze for a span of the given duration while the hero is ooze collecting. A single
        /// roll picks one resource tier for the whole span. The base amount is linear in duration,
        /// so many short calls and one long call give the same expected total.
        /// </summary>
        public void OozeCollecting(GameManager GM, Hero hero, float duration)
        {
                // Returns without effect for any other current activity, so callers can invoke it
                // every tick whatever the hero is doing.
                if (hero.activity != Activities.oozeCollecting)
                {
                        return;
                }
                // The yield is the hero's ooze-collecting level × duration / 180, read from the
                // hero's progress rather than from this object's level field. For example, level 6
                // over a duration of 30 gives 6 × 30 / 180 = 1.0.
                double amount = hero.GetActivityProgress(Activities.oozeCollecting).level * duration / 180f;
                // A matching passive adds its value as a fraction: a value of 0.5 turns 1.0 into
                // 1.5. Any other passive type leaves the amount unchanged.
                if (hero.passiveAbility.passiveType == HeroPassiveType.oozeCollectBoost)
                {
                        amount *= (1 + hero.passiveAbility.value);
                }

                // One roll decides the tier for the whole span; the chain below tests the rarest
                // tier first.
                double chance = CustomFunctions.GetRandomNumber(0, 1);

                // Each branch needs both a low enough roll and a high enough level on this object.
                // A roll that would win a tier the level has not reached falls through to the best
                // tier the level allows. At level 10, a roll of 0.02 fails the level 15 and level
                // 12 gates and pays ooze4 at amount / 50.
                if (chance < 0.025 && level >= 15)
                {
                        // Rarer tiers pay a smaller share of the base amount: ooze6 gets 1/100 of
                        // it, while ooze2 gets 1/10.
                        GM.player.GainResource(ResourceType.ooze6, (amount / 100), GM);
                }
                else if (chance < 0.05 && level >= 12)
                {
                        GM.player.GainResource(ResourceType.ooze5, (amount / 75), GM);
                }
                else if (chance < 0.075 && level >= 9)
                {
                        GM.player.GainResource(ResourceType.ooze4, (amount / 50), GM);
                }
                else if (chance < 0.1 && level >= 6)
                {
                        GM.player.GainResource(ResourceType.ooze3, (amount / 25), GM);
                }
                else if (chance < 0.15 && level >= 3)
                {
                        // From level 3 up, any roll under 0.15 that no higher tier claimed pays
                        // ooze2. Below level 3 every gate fails, so every roll reaches the base
                        // tier.
                        GM.player.GainResource(ResourceType.ooze2, (amount / 10), GM);
                }
                else
                {
                        // The base tier receives the full amount, so a collector below level 3
                        // earns nothing but this tier.
                        GM.player.GainResource(ResourceType.ooze, amount, GM);
                }
        }

        /// <summary>
        /// Remaining exp until the next level: with expNext 772.25 and exp 200 it returns 572.25.
        /// </summary>
        public double GetExpForNextLevel()
        {
                return expNext - exp;
        }

        /// <summary>
        /// Each level adds a bonus to the base amount of whatever "thing" it is
        /// we're bonusing; every further level's bonus shrinks by decreasePerLevel.
        /// </summary>
        /// <param name="bonusPerLevel"></param>
        /// <param name="decreasePerLevel"></param>
        /// <returns></returns>
        public double GetLevelBonusMult(double bonusPerLevel = 0.04, double decreasePerLevel = 0.93)
        {
                // Sums a geometric series of per-level bonuses on top of 1. With the defaults,
                // level 1 gives 1.04 and level 3 gives 1 + 0.04 + 0.0372 + 0.034596 = 1.111796. No
                // level can push the total past 1 + 0.04 / (1 − 0.93) ≈ 1.571.
                double bonus = bonusPerLevel;
                double total = 1;
                // The loop runs once per level, so a level of 0 or below returns exactly 1.
                for (int i = 0; i < level; i++)
                {
                        total += bonus;
                        // A decreasePerLevel of 1 or more stops the bonus from shrinking, so the
                        // total then keeps growing as level rises instead of levelling off.
                        bonus *= decreasePerLevel;
                }
                return total;
        }

        /// <summary>
        /// Builds rich-text tooltip markup: a sized, bold, small-caps heading with the display name
        /// and level, then the level title and the description on their own lines.
        /// </summary>
        public string ShowTooltip(bool isButton = false)
        {
                // The heading name comes from DisplayConversions, not from
                // ReturnActivityAdjective, so the heading and the level-up popup can use different
                // words for the same activity.
                string actName = DisplayConversions.ActivityName(activity);
                string levelTitle = ReturnActivityTitle();
                string actDesc = ReturnActivityDesc();

                string actTooltip = "<smallcaps><size=22><b>" + actName + "</smallcaps></b> - Level " + level + "</size>\n" +
                                        levelTitle + "\n" + actDesc;

                // The click hint is appended only when isButton is set, so tooltips on other
                // elements carry no click instruction.
                if (isButton)
                {
                    actTooltip += "\n\nClick to change this hero's activity";
                }

                return actTooltip;
        }

        /// <summary>
        /// Maps the activity and the current level to one of seven rank titles per activity.
        /// </summary>
        public string ReturnActivityTitle()
        {
                // Every case uses the same bands: up to 2, 3–4, 5–6, 7–8, 9–10, 11–15, and 16 or
                // more. A level of 0 or below lands in the first band. Changing the bands means
                // editing every case. For example, adventure at level 12 skips the first five
                // checks and returns the sixth title.
                switch(activity)
                {
                        case Activities.adventure:
                                if (level <= 2)
                                {
                                        return "Stumbler Bumbler";
                                }
                                else if (level <= 4)
                                {
                                        return "Monster Slapper";
                                }
                                else if (level <= 6)
                                {
                                        return "Monster Smasher";
                                }
                                else if (level <= 8)
                                {
                                        return "Monster Crusher";
                                }
                                else if (level <= 10)
                                {
                                        return "Monster Masher";
                                }
                                else if (level <= 15)
                                {
                                        return "Monster Annihilator";
                                }
                                // Reached only once all six checks fail, so every level from 16
                                // upward shares this top title.
                                return "Monster Exterminator";                                
                        
                        case Activities.alchemy:
                                if (level <= 2)
                                {
                                        return "Alchemy Idiot";
                                }
                                else if (level <= 4)
                                {
                                        return "Aspiring Alchemist";
                                }
                                else if (level <= 6)
                                {
                                        return "Dabbling Alchemist";
                                }
                                else if (level <= 8)
                                {
                                        return "Adequate Alchemist";
                                }
                                else if (level <= 10)
                                {
                                        return "Crafty Alchemist";
                                }
                                else if (level <= 15)
                                {
                                        return "Astounding Alchemist";
                                }
                                return "Alchemy Genius";
                        
                        case Activities.apothecary:
                                if (level <= 2)
                                {
                                        return "Potion Spiller";
                                }
                                else if (level <= 4)
                                {
                                        return "Potion Taster";
                                }
                                else if (level <= 6)
                                {
                                        return "Potion Mixer";
                                }
                                else if (level <= 8)
                                {
                                        return "Potion Dabbler";
                                }
                                else if (level <= 10)
                                {
                                        return "Potion Designer";
                                }
                                else if (level <= 15)
                                {
                                        return "Precocious Potioneer";
                                }
                                return "Potion Prodigy";

                        case Activities.artifacts:
                                if (level <= 2)
                                {
                                        return "Artifact Polisher";
                                }
                                else if (level <= 4)
                                {
                                        return "Alright Artifactician";
                                }
                                else if (level <= 6)
                                {
                                        return "Automonous Artifactician";
                                }
                                else if (level <= 8)
                                {
                                        return "Adept Artifactician";
                                }
                                else if (level <= 10)
                                {
                                        return "Artful Artifactician";
                                }
                                else if (level <= 15)
                                {
                                        return "Amazing Artifactician";
                                }
                                return "Awesome Artifactician";

                        case Activities.blessing:
                                if (level <= 2)
                                {
                                        return "Shrine Altar Boy";
                                }
                                else if (level <= 4)
                                {
                                        return "Shrine Acolyte";
                                }
                                else if (level <= 6)
                                {
                                        return "Shrine Priest";
                                }
                                else if (level <= 8)
                                {
                                        return "Shrine Vicar";
                                }
                                else if (level <= 10)
                                {
                                        return "Shrine Bishop";
                                }
                                else if (level <= 15)
                                {
                                        return "Shrine Cardinal";
                                }
                                return "Shrine Pope";

                        case Activities.build:
                                if (level <= 2)
                                {
                                        return "Construction Errand Boy";
                                }
                                else if (level <= 4)
                                {
                                        return "Construction Lackey";
                                }
                                else if (level <= 6)
                                {
                                        return "Construction Amatuer";
                                }
                                else if (level <= 8)
                                {
                                        return "Proficient Constructioneer";
                                }
                                else if (level <= 10)
                                {
                                        return "Construction Adept";
                                }
                                else if (level <= 15)
                                {
                                        return "Construction Savant";
                                }
                                return "Construction Virtuoso";                                
                        
                        case Activities.dojo:
                                if (level <= 2)
                                {
                                        return "Doughy Boy";
                                }
                                else if (level <= 4)
                                {
                                        return "Doughy Man";
                                }
                                else if (level <= 6)
                                {
                                        return "Dough Destroyer";
                                }
                                else if (level <= 8)
                                {
                                        return "Dough Thrower";
                                }
                                else if (level <= 10)
                                {
                                        return "The Doughinator";
                                }
                                else if (level <= 15)
                                {
                                        return "Dough Master";
                                }
                                return "Doughiest of Doughs";                                

                        case Activities.dungeonDive:
                                if (level <= 2)
                                {
                                        return "Dreadful Diver";
                                }
                                else if (level <= 4)
                                {
                                        return "Dastardly Diver";
                                }
                                else if (level <= 6)
                                {
                                        return "Dextrous Diver";
                                }
                                else if (level <= 8)
                                {
                                        return "Deft Diver";
                                }
                                else if (level <= 10)
                                {
                                        return "Daring Diver";
                                }
                                else if (level <= 15)
                                {
                                        return "Dynamite Diver";
                                }
                                return "Distinguished Diver";

                        case Activities.expedition:
                                if (level <= 2)
                                {
                                        return "Gets Lost Guy";
                                }
                                else if (level <= 4)
                                {
                                        return "Wandering Weenie";
                                }
                                else if (level <= 6)
                                {
                                        return "Special Scout";
                                }
                                else if (level <= 8)
                                {
                                        return "Decent Discoverer";
                                }
                                else if (level <= 10)
                                {
                                        return "Master Meanderer";
                                }
                                else if (level <= 15)
                                {
                                        return "Genius Galavanter";
                                }
                                return "World Traveler";                                
                        
                        case Activities.forge:
                                if (level <= 2)
                                {
                                        return "Coal Hauler";
                                }
                                else if (level <= 4)
                                {
                                        return "Bumbling Blacksmither";
                                }
                                else if (level <= 6)
                                {
                                        return "Decent Blacksmither";
                                }
                                else if (level <= 8)
                                {
                                        return "Proficient Blacksmither";
                                }
                                else if (level <= 10)
                                {
                                        return "Skilled Blacksmither";
                                }
                                else if (level <= 15)
                                {
                                        return "Master Blacksmither";
                                }
                                return "Superlative Blacksmither";

                        case Activities.garden:
                                if (level <= 2)
                                {
                                        return "Brown Thumb";
                                }
                                else if (level <= 4)
                                {
                                        return "Light Green Thumb";
                                }
                                else if (level <= 6)
                                {
                                        return "Goodish Gardener";
                                }
                                else if (level <= 8)
                                {
                                        return "Great Gardener";
                                }
                                else if (level <= 10)
                                {
                                        return "Green Thumb";
                                }
                                else if (level <= 15)
                                {
                                        return "Greenest Thumb";
                                }
                                return "Godly Gardener";

                        case Activities.gather:
                                if (level <= 2)
                                {
                                        return "Mullet Untangler";
                                }
                                else if (level <= 4)
                                {
                                        return "Wood Chopper";
                                }
                                else if (level <= 6)
                                {
                                        return "Ore Hauler";
                                }
                                else if (level <= 8)
                                {
                                        return "Gem Gatherer";
                                }
                                else if (level <= 10)
                                {
                                        return "Runestone Revealer";
                                }
                                else if (level <= 15)
                                {
                                        return "Blueprint Bagger";
                                }
                                return "Resource Amasser";

                        case Activities.idle:
                                if (level <= 2)
                                {
                                        return "Idling Idiot";
                                }
                                else if (level <= 4)
                                {
                                        return "Stupid Sluggard";
                                }
                                else if (level <= 6)
                                {
                                        return "Power Procrastinator";
                                }
                                else if (level <= 8)
                                {
                                        return "Incognito Idler";
                                }
                                else if (level <= 10)
                                {
                                        return "Capable Couch Potato";
                                }
                                else if (level <= 15)
                                {
                                        return "Stupendous Slacker";
                                }
                                return "Magnificent Malingerer";
                        
                        case Activities.liaise:
                                if (level <= 2)
                                {
                                        return "Networking Nincompoop";
                                }
                                else if (level <= 4)
                                {
                                        return "Crappy Collaborator";
                                }
                                else if (level <= 6)
                                {
                                        return "Amiable Ambassador";
                                }
                                else if (level <= 8)
                                {
                                        return "Nifty Negotiator";
                                }
                                else if (level <= 10)
                                {
                                        return "Amazing Advisor";
                                }
                                else if (level <= 15)
                                {
                                        return "Excellent Envoy";
                                }
                                return "Delightful Diplomat";
                        
                        case Activities.maps:
                                if (level <= 2)
                                {
                                        return "Map Doodler";
                                }
                                else if (level <= 4)
                                {
                                        return "Map Scribbler";
                                }
                                else if (level <= 6)
                                {
                                        return "Map Drawer";
                                }
                                else if (level <= 8)
                                {
                                        return "Map Artist";
                                }
                                else if (level <= 10)
                                {
                                        return "Marvelous Mapmaker";
                                }
                                else if (level <= 15)
                                {
                                        return "Map Maestro";
                                }
                                return "Master Mapmaker";

                        case Activities.oozeCollecting:
                                if (level <= 2)
                                {
                                        return "Ooze Hunter";
                                }
                                else if (level <= 4)
                                {
                                        return "Ooze Finder";
                                }
                                else if (level <= 6)
                                {
                                        return "Ooze Gatherer";
                                }
                                else if (level <= 8)
                                {
                                        return "Ooze Collector";
                                }
                                else if (level <= 10)
                                {
                                        return "Ooze Accumulator";
                                }
                                else if (level <= 15)
                                {
                                        return "Ooze Connoisseur";
                                }
                                return "Ooze Authority";                                
                        
                        case Activities.relics:
                                if (level <= 2)
                                {
                                        return "Memento Moron";
                                }
                                else if (level <= 4)
                                {
                                        return "Heirloom Hobbyist";
                                }
                                else if (level <= 6)
                                {
                                        return "Keepsake Keeper";
                                }
                                else if (level <= 8)
                                {
                                        return "Curio Collector";
                                }
                                else if (level <= 10)
                                {
                                        return "Souvenir Stockpiler";
                                }
                                else if (level <= 15)
                                {
                                        return "Antiquity Abstractor";
                                }
                                return "Relic Refiner";
                        
                        case Activities.research:
                                if (level <= 2)
                                {
                                        return "Lab Liability";
                                }
                                else if (level <= 4)
                                {
                                        return "Rookie Researcher";
                                }
                                else if (level <= 6)
                                {
                                        return "Regular Researcher";
                                }
                                else if (level <= 8)
                                {
                                        return "Reliable Researcher";
                                }
                                else if (level <= 10)
                                {
                                        return "Rocking Researcher";
                                }
                                else if (level <= 15)
                                {
                                        return "Righteous Researcher";
                                }
                                return "Crackerjack Researcher";
                        
                        case Activities.sail:
                                if (level <= 2)
                                {
                                        return "Stupid Swab";
                                }
                                else if (level <= 4)
                                {
                                        return "Mediocre Mate";
                                }
                                else if (level <= 6)
                                {
                                        return "Bothersome Boatswain";
                                }
                                else if (level <= 8)
                                {
                                        return "Quality Quatermaster";
                                }
                                else if (level <= 10)
                                {
                                        return "Sailing Savant";
                                }
                                else if (level <= 15)
                                {
                                        return "Pirate Prince";
                                }
                                return "Pirate King/Queen";

                        case Activities.study:
                                if (level <= 2)
                                {
                                        return "Studying Stooge";
                                }
                                else if (level <= 4)
                                {
                                        return "Average Analyst";
                                }
                                else if (level <= 6)
                                {
                                        return "Interested Inquisitor";
                                }
                                else if (level <= 8)
                                {
                                        return "Passable Professor";
                                }
                                else if (level <= 10)
                                {
                                        return "Super Scholar";
                                }
                                else if (level <= 15)
                                {
                                        return "Luminous Learner";
                                }
                                return "Stupendous Student";
                                
                        case Activities.tavern:
                                if (level <= 2)
                                {
                                        return "Scullery Maid";
                                }
                                else if (level <= 4)
                                {
                                        return "Tavern Wench";
                                }
                                else if (level <= 6)
                                {
                                        return "Wait Staff";
                                }
                                else if (level <= 8)
                                {
                                        return "Decent Barkeep";
                                }
                                else if (level <= 10)
                                {
                                        return "Shift Lead";
                                }
                                else if (level <= 15)
                                {
                                        return "Tavern Manager";
                                }
                                return "Franchisee";

                        // An activity with no case gets placeholder text instead of an exception.
                        default:
                                return "Need description";
                }
        }

        /// <summary>
        /// Returns a fixed effect line and an italic flavour line, separated by a blank line.
        /// Unlike the title, the text does not depend on level.
        /// </summary>
        public string ReturnActivityDesc()
        {
                string actDesc;
                // Every case and the default assign actDesc before breaking, so the variable is
                // definitely assigned at the return.
                switch(activity)
                {
                case Activities.alchemy:
                        actDesc = "Increases resource conversion speed.  Increases alchemy feature XP gain.\n\n" +
                        "<i>Alchemy is nonsense and standing around should not help it go faster, but here we are.</i>";
                        break;
                case Activities.apothecary:
                        actDesc = "Increases brew and distill speed.  Increases apothecary feature XP gain.\n\n" +
                        "<i>Making potions is more demanding and requires more skill than you'd think.</i>";
                        break;
                case Activities.artifacts:
                        actDesc = "Increases charging speed and artifact power.  Increases artifact feature XP gain.\n\n" +
                        "<i>Dusting a bunch of weird junk is boring, but someone has to do it.</i>";
                        break;
                case Activities.blessing:
                        actDesc = "Increases the duration and bonus size of blessings.  Increases blessing feature XP gain.\n\n" +
                        "<i>Combing the OMEGA mullet's long flowing locks and sweeping the shrine area is strangley mollifying.</i>";

                        break;
                case Activities.build:
                        actDesc = "Speeds up construction and upgrading of buildings.  Increases fortress feature XP gain.\n\n" +
                        "<i>Fetching bricks, measuring once, and cutting twice is all in a days work.</i>";
                        break;
                case Activities.dojo:
                        actDesc = "Speeds up doughjough training considerably.  Increases doughjough feature XP gain.\n\n" +
                        "<i>Who knew training for extreme baking was such hard work?</i>";
                        break;
                case Activities.dungeonDive:
                        actDesc = "Sneak around dungeons solo to earn loot and points for upgrades.\n\n" +
                        "<i>The key is not to be noticed by monsters in dungeons.  Being noticed whilst alone is bad.</i>";
                        break;
                case Activities.forge:
                        actDesc = "Speeds up crafting and fusion time.  Increases blacksmith feature XP gain.\n\n" +
                        "<i>Lugging coal for the forge and polishing his favorite anvil is exhausting work.</i>";
                        break;
                case Activities.expedition:
                        actDesc = "Shortens exepdition duration and improves results.  Increases expedition feature XP gain.\n\n" +
                        "<i>Planning routes without a GPS is painful, and packing carts and wagons by hand is worse.</i>";
                        break;
                case Activities.adventure:
                        actDesc = "Wanders around fighting monsters and discovering loot.  The best way to gain character XP.\n\n" +
                        "<i>It is way more walking around with nothing happening than anything else.</i>";
                        break;
                case Activities.garden:
                        actDesc = "Decreases growth, replant, and crop cycle time.  Increases garden feature XP gain.\n\n" +
                        "<i>Using hoes in the dark is dirty work, but has never been so much fun.</i>";
                        break;
                case Activities.gather:
                        actDesc = "Increases resources generation speed for all production buildings.  Increases fortress feature XP gain.\n\n" +
                        "<i>Pushing wheelbarrows around full of mullets, wood, ore, and such is brutal.</i>";
                        break;
                case Activities.idle:
                        actDesc = "Sitting around doing a whole bunch of nothing.  Also does exactly jack squat.\n\n" +
                        "<i>Someone could get used to this life of luxury... well, except for the rats and slugs.</i>";
                        break;
                case Activities.liaise:
                        actDesc = "Keeps in touch with various factions, improving your relationship with them.  Increases faction XP for all factions simultaneously.\n\n" +
                        "<i>Diplomacy has always been an underrated skill... it is amazing how much you can get from listening to problems and engaging in targeted flattery.</i>";
                        break;
                case Activities.maps:
                        actDesc = "Slowly increases the odds of opening a new portal over time\n\n" +
                        "<i>Who knew that opening portals was such an intricate business?</i>";
                        break;
                case Activities.oozeCollecting:
                        actDesc = "Wanders around the fortress scraping (sometimes vile) ooze off the floors, walls, ceilings, sleeping people, just about everything, really.\n\n" +
                        "<i>So much ooze everywhere, where does it come from, where does it go?  I wish I knew the secret of the ooze.</i>";
                        break;
                case Activities.relics:
                        actDesc = "Shortens relic cooldown and activation timers.  Increases relic feature XP gain.\n\n" +
                        "<i>Watching a bunch of weird magical things just sit there passively doing weird magical things is, uh, magical</i>";
                        break;
                case Activities.research:
                        actDesc = "Speeds up research and reduces the amount of resources needed to complete it.  Increases research feature XP gain\n\n" +
                        "<i>Running around and fetching obscure texts to help prove theories that result in discoveries is unsung work.</i>";
                        break;
                case Activities.sail:
                        actDesc = "TBD - not sure what sailing is going to do.\n\n" +
                        "<i>LOL, wut?.</i>";
                        break;
                case Activities.study:
                        actDesc = "Increases study speed for all heroes.  Increases library feature XP gain.\n\n" +
                        "<i>Sit around in a library all day and you end up reading a lot... and can help other people I guess.</i>";
                        break;
                case Activities.tavern:
                        actDesc = "Gives Tavern XP over time - tavern levels increase the chances of better heroes showing up.\n\n" +
                        "<i>Waiting tables and fetching (and drinking) ale is honest work.</i>";
                        break;
		default:
			actDesc = "Missing Desc!";
			break;
                }
                return actDesc;
        }

        /// <summary>
        /// Supplies the noun that GainExp puts at the end of the level-up popup message.
        /// </summary>
        public string ReturnActivityAdjective()
        {
                string activityName;
                switch(activity)
                {
                        case Activities.alchemy:
                                activityName = "Alchemist";
                                break;
                        case Activities.apothecary:
                                activityName = "Apothecary";
                                break;
                        case Activities.artifacts:
                                activityName = "Artificer";
                                break;
                        case Activities.blessing:
                                activityName = "Blesser";
                                break;
                        case Activities.build:
                                activityName = "Builder";
                                break; 
                        case Activities.dojo:
                                activityName = "Trainer";
                                break; 
                        case Activities.dungeonDive:
                                activityName = "Dungeon Diver";
                                break; 
                        case Activities.forge:
                                activityName = "Blacksmither";
                                break; 
                        case Activities.expedition:
                                activityName = "Expeditionist";
                                break;
                        case Activities.adventure:
                                activityName = "Adventurer";
                                break;  
                        case Activities.garden:
                                activityName = "Gardener";
                                break;
                        case Activities.gather:
                                activityName = "Gatherer";
                                break;
                        case Activities.idle:
                                activityName = "Idler";
                                break;
                        case Activities.liaise:
                                activityName = "Liaison";
                                break;
                        case Activities.maps:
                                activityName = "Portalogist";
                                break;       
                        case Activities.oozeCollecting:
                                activityName = "Ooze Collector";
                                break;  
                        case Activities.research:
                                activityName = "Researcher";
                                break;                                                                                                                                      
                        case Activities.relics:
                                activityName = "Relicker";
                                break;
                        case Activities.sail:
                                activityName = "Sailor";
                                break;
                        case Activities.study:
                                activityName = "Student";
                                break;
                        case Activities.tavern:
                                activityName = "Tavernkeeper";
                                break;      
		default:
			activityName = "Missing Desc!";
			break;
                }
                return activityName;
        }

        /// <summary>
        /// Reports whether this activity is available by checking the player state it depends on.
        /// Most cases read a feature's unlocked flag; gather, liaise and oozeCollecting use other
        /// checks.
        /// </summary>
        public bool IsActivityUnlocked(GameManager GM)
        {
                switch(activity)
                {
                        case Activities.alchemy:
                                if (GM.player.GetFeature(Feature.alchemy).unlocked)
                                {
                                        return true;
                                }
                                return false;
                        case Activities.apothecary:
                                if (GM.player.GetFeature(Feature.apothecary).unlocked)
                                {
                                        return true;
                                }
                                return false;
                        case Activities.artifacts:
                                if (GM.player.GetFeature(Feature.artifacts).unlocked)
                                {
                                        return true;
                                }
                                return false;
                        case Activities.blessing:
                                if (GM.player.GetFeature(Feature.blessings).unlocked)
                                {
                                        return true;
                                }
                                return false;
                        // Build and tavern both test the fortress feature, so they always become
                        // available together.
                        case Activities.build:
                                if (GM.player.GetFeature(Feature.fortress).unlocked)
                                {
                                        return true;
                                }
                                return false; 
                        case Activities.dojo:
                                if (GM.player.GetFeature(Feature.dojo).unlocked)
                                {
                                        return true;
                                }
                                return false; 
                        case Activities.dungeonDive:
                                if (GM.player.GetFeature(Feature.dungeonDiving).unlocked)
                                {
                                        return true;
                                }
                                return false; 
                        case Activities.forge:
                                if (GM.player.GetFeature(Feature.blacksmith).unlocked)
                                {
                                        return true;
                                }
                                return false; 
                        case Activities.expedition:
                                if (GM.player.GetFeature(Feature.expedition).unlocked)
                                {
                                        return true;
                                }
                                return false;                       
                        case Activities.garden:
                                if (GM.player.GetFeature(Feature.garden).unlocked)
                                {
                                        return true;
                                }
                                return false;
                        // Gather depends on fortress building 1 having a level above 0, not on a
                        // feature flag.
                        case Activities.gather:
                                if (GM.player.fortress.GetBuilding(1).level > 0)
                                {
                                        return true;
                                }
                                return false;
                        // Liaise uses the factions unlock rather than a feature flag.
                        case Activities.liaise:
                                if (GM.player.IsUnlocked(Unlocks.factions))
                                {
                                        return true;
                                }
                                return false;
                        case Activities.maps:
                                if (GM.player.GetFeature(Feature.cartographer).unlocked)
                                {
                                        return true;
                                }
                                return false; 
                         // Ooze collecting depends on the infinity map fetched with argument 1,
                         // converted to its portal form, reporting threshold 2 as met.
                         case Activities.oozeCollecting:
                                if (GM.player.maps.GetMap(MapType.infinity, 1).ConvertToInfinityPortal().IsThresholdMet(2))
                                {
                                        return true;
                                }
                                return false; 
                        case Activities.relics:
                                if (GM.player.GetFeature(Feature.relics).unlocked)
                                {
                                        return true;
                                }
                                return false;
                        case Activities.research:
                                if (GM.player.GetFeature(Feature.research).unlocked)
                                {
                                        return true;
                                }
                                return false;
                        case Activities.sail:
                                if (GM.player.GetFeature(Feature.airships).unlocked)
                                {
                                        return true;
                                }
                                return false;

                        case Activities.study:
                                if (GM.player.GetFeature(Feature.library).unlocked)
                                {
                                        return true;
                                }
                                return false;
                        case Activities.tavern:
                                if (GM.player.GetFeature(Feature.fortress).unlocked)
                                {
                                        return true;
                                }
                                return false;      

                        // Adventure and idle have no case and reach this default, so they are
                        // always available, as is any other value without a case.
                        default:
                                return true;
                }
        }

}
