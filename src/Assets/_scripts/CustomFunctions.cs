/*
 * Static helpers shared across the game: random rolls, UI show and hide, progress bars, display
 * text and icon paths built from enum names, resource-tier arithmetic, combat and rarity formulas,
 * and random picks from modifier pools. Much of it works on enum member names. Words splits a name
 * into display words, Family and Number split a resource name at its trailing digits into family
 * and tier, and Pick parses space-separated pool specs with Enum.Parse. Renaming an enum member
 * therefore changes text, icon paths and pool contents, and a spec naming a missing member throws.
 * The only mutable static state is the scum time and counter behind GetRandomNumberNonScum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class CustomFunctions
{
    // ---- random numbers ----
    public static double GetRandomNumber() => System.Random.Shared.NextDouble();
    /// <summary>
    /// Uniform in [min, max). Swapped bounds still work and give a value in (max, min].
    /// </summary>
    public static double GetRandomNumber(double min, double max) => min + System.Random.Shared.NextDouble() * (max - min);

    /// <summary>
    /// Game time of the last non-scum roll. It starts at -1 so that even a first call at time 0
    /// resets the counter.
    /// </summary>
    static double scumTime = -1;
    /// <summary>
    /// Number of rolls already seeded at scumTime. It gives each call within one game time a
    /// different seed, in a repeatable order.
    /// </summary>
    static int scumCount;
    // seeded from the game clock, so reloading a save replays the same roll instead of a new one
    public static double GetRandomNumberNonScum(GameManager GM, double min, double max)
    {
        // Without a GameManager or player the time is 0, so all such calls share one seed
        // sequence.
        double t = GM != null && GM.player != null ? GM.player.gameTimer : 0;
        // A new game time restarts the count, so the same time and the same order of calls
        // reproduce the same rolls.
        if (t != scumTime) { scumTime = t; scumCount = 0; }
        // The seed mixes the time's bit pattern with the post-incremented counter; the first call
        // at a time XORs in 0 and uses the time hash alone. A fresh Random per call keeps the
        // result independent of any other roll made in between.
        var rng = new System.Random(BitConverter.DoubleToInt64Bits(t).GetHashCode() ^ (scumCount++ * 7919));
        return min + rng.NextDouble() * (max - min);
    }

    // mean of several rolls (bell-shaped around the middle); bump raises the result by that many percent
    public static double RandomWeightedTowardsMedian(double min, double max, int extraRolls = 0, float bump = 0)
    {
        // There are always at least three rolls, and a negative extraRolls counts as zero. More
        // rolls pull the mean closer to the middle of the range.
        int rolls = 3 + Math.Max(0, extraRolls);
        double sum = 0;
        for (int i = 0; i < rolls; i++) sum += GetRandomNumber(min, max);
        // Example: min 0, max 10 and three rolls of 2, 5 and 8 give a mean of 5; bump 10
        // multiplies that by 1.1 for 5.5. A positive bump can push the result past max.
        return sum / rolls * (1 + bump / 100.0);
    }

    // weight > 1 leans towards min, weight < 1 towards max
    public static double WeightedRange(double min, double max, double weight) => min + (max - min) * Math.Pow(GetRandomNumber(), weight);

    /// <summary>
    /// A null or empty list returns default(T), such as null for classes or the zero value of an
    /// enum, instead of throwing.
    /// </summary>
    public static T GetRandomItemInList<T>(IList<T> list) => list == null || list.Count == 0 ? default : list[System.Random.Shared.Next(list.Count)];

    // ---- showing and hiding ----
    public static void ShowObject(this GameObject go, float time = 0, bool leanTween = false)
    {
        // The pop-in runs only when a tween is asked for, the time is positive and the object is
        // hidden. An object that is already active is just kept active at its current scale.
        if (leanTween && time > 0 && !go.activeSelf)
        {
            // Starting from zero scale is what lets the tween grow the object into view.
            go.transform.localScale = new Vector3(0, 0, 0);
            go.SetActive(true);
            LeanTween.scale(go, new Vector3(1, 1, 1), time).setEase(LeanTweenType.easeInOutSine);
        }
        else go.SetActive(true);
    }

    /// <summary>
    /// Mirrors ShowObject: the tween shrinks an active object to zero and deactivates it only when
    /// the tween completes.
    /// </summary>
    public static void HideObject(this GameObject go, float time = 0, bool leanTween = false)
    {
        // After deactivating, the scale is set back to 1 so that a later ShowObject without a
        // tween shows the object at full size.
        if (leanTween && time > 0 && go.activeSelf)
            LeanTween.scale(go, new Vector3(0, 0, 0), time).setEase(LeanTweenType.easeInOutSine)
                .setOnComplete(() => { go.SetActive(false); go.transform.localScale = new Vector3(1, 1, 1); });
        else go.SetActive(false);
    }

    public static void SetButtonColor(Button button, Color color) => button.image.color = color;

    /// <summary>
    /// Returns the fraction of the way from last to next, clamped to 0..1. A zero or negative span
    /// reads as full rather than dividing by zero. Example: last 100, next 200 and current 150 give
    /// 0.5, and current 250 gives 1.
    /// </summary>
    public static float PercentToNextLevel(double last, double next, double current) =>
        next <= last ? 1f : Mathf.Clamp01((float)((current - last) / (next - last)));

    // showText writes the progress into the bar's label, as a percentage or as "done / needed"
    public static void SetExpBar(Slider bar, double last, double next, double current, bool showText = true, bool asPercent = false)
    {
        bar.value = PercentToNextLevel(last, next, current);
        // The label is the first TMP_Text found under the bar. With showText off, or with no
        // label, only the bar value changes.
        TMP_Text label = showText ? bar.GetComponentInChildren<TMP_Text>() : null;
        // The counts are relative to the start of the level: last 100, next 200 and current 150
        // show the KMBT forms of 50 and 100.
        if (label != null)
            label.text = asPercent ? DisplayConversions.Percentage(bar.value, 0)
                : DisplayConversions.Display_KMBT(current - last) + " / " + DisplayConversions.Display_KMBT(next - last);
    }

    // ---- words ----
    public static string PluralOrNot(double count, bool es = false) => count == 1 ? "" : es ? "es" : "s";
    /// <summary>
    /// Only an exact count of 1 takes the singular; 0 and fractions such as 1.5 take the plural, as
    /// in the sibling helpers.
    /// </summary>
    public static string IsOrAre(double count) => count == 1 ? "is" : "are";
    public static string HasOrHave(double count) => count == 1 ? "has" : "have";
    public static string WasOrWere(double count) => count == 1 ? "was" : "were";

    /// <summary>
    /// Whole-word replacements applied by Words after splitting. Keys are matched case-sensitively
    /// against the words that camelCase splitting produces, such as Acty from
    /// heroAdvSpeedActyBoost.
    /// </summary>
    static readonly Dictionary<string, string> abbreviations = new Dictionary<string, string>
    {
        ["Alch"] = "Alchemy", ["Apoth"] = "Apothecary", ["Art"] = "Artifact", ["Exped"] = "Expedition", ["Eff"] = "Efficiency",
        ["Upg"] = "Upgrade", ["Acty"] = "Activity", ["Adv"] = "Adventure", ["Redux"] = "Reduction", ["Xp"] = "XP",
        ["Inf"] = "Infinity", ["Purch"] = "Purchase", ["Reg"] = "Regular", ["Storge"] = "Storage", ["Canx"] = "Cancel",
        ["Fac"] = "Faction", ["Qty"] = "Quantity", ["Dupe"] = "Duplicate", ["Mat"] = "Material", ["Rez"] = "Resurrection",
        ["Manueverability"] = "Maneuverability", ["Overchange"] = "Overcharge", ["Competion"] = "Completion", ["Allstats"] = "All Stats",
    };

    // "heroAdvSpeedActyBoost" -> "Hero Adventure Speed Activity Boost"
    static string Words(string name)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < name.Length; i++)
        {
            char c = name[i];
            // A space goes before an uppercase letter that follows a non-uppercase one, and at
            // every switch between digits and non-digits. Runs of capitals stay together. So
            // only1hero becomes Only 1 hero and xpHero becomes Xp Hero.
            if (i > 0 && (char.IsUpper(c) && !char.IsUpper(name[i - 1]) || char.IsDigit(c) != char.IsDigit(name[i - 1]))) sb.Append(' ');
            sb.Append(i == 0 ? char.ToUpper(c) : c);
        }
        // Xp Hero then becomes XP Hero through the table; words not found in the table pass
        // through unchanged.
        return string.Join(" ", sb.ToString().Split(' ').Select(w => abbreviations.TryGetValue(w, out var full) ? full : w));
    }

    // modifiers named after a resource read as that resource's name
    public static string GetGlobalModDescription(GlobalModTypes mod)
    {
        // A modifier whose name is also a ResourceType member takes that resource's display name.
        // The empty string stands for no such member and sends the name on to Words.
        string resource = Enum.TryParse(mod.ToString(), out ResourceType type) ? new Resource(type).DisplayName() : "";
        return resource != "" ? resource : Words(mod.ToString());
    }

    public static string GetFeatureDisplayName(Feature feature) => Words(feature.ToString());

    public static string GetEquipmentSlotDescription(EquipSlot slot) => Words(slot.ToString());

    /// <summary>
    /// Each text receives the absolute value as a whole-number percentage in {0}, so -0.25 and 0.25
    /// read the same. Texts without {0}, including the Words fallback for unlisted modifiers,
    /// ignore the value.
    /// </summary>
    public static string GetMapModDesc(MapModifier mod, double value) => string.Format(mod switch
    {
        MapModifier.strongerEnemies => "Enemies are {0} stronger",
        MapModifier.strongerBosses => "Bosses are {0} stronger",
        MapModifier.lowerHpRegen => "Hero HP regeneration is {0} lower",
        MapModifier.fewerEvents => "{0} fewer events",
        MapModifier.fewerRoamers => "{0} fewer roamers",
        MapModifier.slowerSkillCooldown => "Skill cooldowns are {0} slower",
        MapModifier.slowerSkillExecution => "Skills execute {0} slower",
        MapModifier.slowerSkillRecovery => "Recovery after skills is {0} slower",
        MapModifier.slowerRegAttackRecovery => "Recovery after regular attacks is {0} slower",
        MapModifier.moreBosses => "Every wave ends with a boss",
        MapModifier.noBlock => "Heroes can't block",
        MapModifier.noItems => "Heroes can't use items",
        MapModifier.noSkills => "Heroes can't use skills",
        MapModifier.only1hero => "Only 1 hero may enter",
        MapModifier.only2heroes => "Only 2 heroes may enter",
        MapModifier.only3heroes => "Only 3 heroes may enter",
        MapModifier.only4heroes => "Only 4 heroes may enter",
        _ => Words(mod.ToString()),
    }, DisplayConversions.Percentage(Math.Abs(value), 0));

    public static string GenerateRandomHeroName(GameManager GM, bool initialHero)
    {
        string name = RandGen.GetRandomName();
        // The name is redrawn up to 50 times while it matches a current or available hero; after
        // that the last draw is kept even if it is taken. With initialHero set the check is
        // skipped and GM is never read.
        for (int i = 0; !initialHero && i < 50 && GM.player.heroes.Concat(GM.player.availableHeroes).Any(h => h.name == name); i++)
            name = RandGen.GetRandomName();
        return name;
    }

    /// <summary>
    /// Post-increment returns the player's current nextHeroID and advances it, so successive calls
    /// on the same player give increasing ids.
    /// </summary>
    public static int GetUniqueHeroID(Player player) => player.nextHeroID++;

    // ---- icons and colours ----
    static Sprite Icon(string path) => Resources.Load<Sprite>("Icons/" + path);
    /// <summary>
    /// Icon paths come from enum names, so a sprite must sit at Icons/Resources/&lt;type name&gt;;
    /// Resources.Load returns null for a missing one.
    /// </summary>
    public static Sprite GetResourceSprite(ResourceType type) => Icon("Resources/" + type);
    /// <summary>
    /// Modifiers named after a resource reuse that resource's icon; all others look under
    /// Icons/Bonuses.
    /// </summary>
    public static Sprite GetGlobalModIcon(GlobalModTypes mod) => Enum.TryParse(mod.ToString(), out ResourceType res) ? GetResourceSprite(res) : Icon("Bonuses/" + mod);
    public static Sprite GetRaritySprite(Rarity rarity) => Icon("Rarity/" + rarity);
    public static Sprite GetGlowImage(Rarity rarity) => Icon("Glow/" + rarity);
    public static Sprite GetMapEventSprite(EventType type) => Icon("MapEvents/" + type);
    public static Sprite GetMapModIcon(MapModifier mod) => Icon("MapModifiers/" + mod);
    public static Sprite GetFeatureIcon(Feature feature) => Icon("Features/" + feature);
    public static Sprite GetDamageTypeIcon(DamageType type) => Icon("DamageTypes/" + type);

    /// <summary>
    /// Any colour not listed falls back to cyan.
    /// </summary>
    public static Color GetArtifactColor(ArtifactColor color) => color switch
    {
        ArtifactColor.black => Color.black,
        ArtifactColor.blue => Color.blue,
        ArtifactColor.green => Color.green,
        ArtifactColor.orange => new Color(1f, 0.5f, 0f),
        ArtifactColor.purple => new Color(0.6f, 0.2f, 0.8f),
        ArtifactColor.red => Color.red,
        ArtifactColor.yellow => Color.yellow,
        ArtifactColor.white => Color.white,
        _ => Color.cyan,
    };

    // ---- time ----
    public static float TimeInSeconds(int days, int hours, int minutes, int seconds) => ((days * 24f + hours) * 60f + minutes) * 60f + seconds;
    /// <summary>
    /// Example: TimeInSeconds(2, 30) is ((0*24 + 2)*60 + 30)*60 = 9000 seconds.
    /// GetEffectiveDuration builds its offline cap the same way: a highest overworld level of 3
    /// gives 15 hours, or 54000 seconds, and a negative level counts as 0.
    /// </summary>
    public static float TimeInSeconds(int hours, int minutes) => TimeInSeconds(0, hours, minutes, 0);

    // offline time counts in full up to a cap that grows by an hour per completed overworld map
    public static float GetEffectiveDuration(float offlineSeconds, int highestOverworldLevel) =>
        Math.Min(offlineSeconds, TimeInSeconds(0, 12 + Math.Max(0, highestOverworldLevel), 0, 0));

    // ---- resources: names are family + tier ("wood", "wood2".."wood6", "garden1".."garden30") ----
    static string Family(ResourceType type) => type.ToString().TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
    /// <summary>
    /// Reads the tier from the trailing digits: wood gives 1, wood6 gives 6 and garden30 gives 30.
    /// Family strips only trailing digits, so digits inside a name stay part of the family.
    /// </summary>
    static int Number(ResourceType type) { string s = type.ToString(), f = Family(type); return s.Length > f.Length ? int.Parse(s.Substring(f.Length)) : 1; }
    /// <summary>
    /// Parallel to basicOrder: the same index gives a family's name prefix and its
    /// ResourceBasicType, so index 6 pairs prints with blueprints.
    /// </summary>
    static readonly string[] families = { "mullets", "wood", "ooze", "ore", "gems", "runestones", "prints", "turds" };
    /// <summary>
    /// This order sets the family tiers and the order of per-tier lists, from mullets first to
    /// turds last.
    /// </summary>
    static readonly ResourceBasicType[] basicOrder = { ResourceBasicType.mullets, ResourceBasicType.wood, ResourceBasicType.ooze, ResourceBasicType.ore, ResourceBasicType.gems, ResourceBasicType.runestones, ResourceBasicType.blueprints, ResourceBasicType.turds };
    // the basic families name their first tier without a number ("wood"), the others always number it ("salvage1")
    static ResourceType Typed(string family, int number) => Enum.Parse<ResourceType>(family + (number > 1 || !families.Contains(family) ? number.ToString() : ""));

    /// <summary>
    /// Families missing from the table, such as salvage or garden, map to other.
    /// </summary>
    public static ResourceBasicType GetResourceBasicType(ResourceType type)
    {
        int i = Array.IndexOf(families, Family(type));
        return i < 0 ? ResourceBasicType.other : basicOrder[i];
    }

    // 1 = cheapest family (mullets, wood) .. 7 = turds, the order of the alchemy and research choosers
    public static int GetBasicResourceTypeTier(ResourceBasicType basic) => basic == ResourceBasicType.mullets ? 1 : Math.Max(0, Array.IndexOf(basicOrder, basic));

    // 0-based tier within a family: wood 0 .. wood6 5
    public static int GetResourceTier(ResourceType type) => Number(type) - 1;
    /// <summary>
    /// A basic type outside basicOrder falls back to the mullets family, and the tier is clamped to
    /// 0..5. So ore with tier 2 gives ore3 and tier 9 gives ore6. Typed throws if the built name is
    /// not a ResourceType member.
    /// </summary>
    public static ResourceType GetResourceTypeTier(ResourceBasicType basic, int tier) => Typed(families[Math.Max(0, Array.IndexOf(basicOrder, basic))], Math.Clamp(tier, 0, 5) + 1);
    /// <summary>
    /// Always six entries, tiers 0 through 5 of one family.
    /// </summary>
    public static List<ResourceType> GetResourceTypeList(ResourceBasicType basic) => Enumerable.Range(0, 6).Select(t => GetResourceTypeTier(basic, t)).ToList();
    // the same tier of every family, mullets first
    public static List<ResourceType> GetResourceTierList(int tier) => basicOrder.Select(b => GetResourceTypeTier(b, tier)).ToList();
    /// <summary>
    /// Skips mullets, then takes tier 0, so the result is the unnumbered first tier of one of wood,
    /// ooze, ore, gems, runestones, prints or turds.
    /// </summary>
    public static ResourceType GetRandomBasicResourceType() => GetResourceTypeTier(GetRandomItemInList(basicOrder.Skip(1).ToList()), 0);

    // 1-based tiers of the numbered families
    public static int GetSalvageTier(ResourceType type) => Number(type);
    /// <summary>
    /// Like the salvage tier these are 1-based, read straight from the trailing number, unlike the
    /// 0-based GetResourceTier.
    /// </summary>
    public static int GetPlantResTier(ResourceType type) => Number(type);
    public static int GetDiverResTier(ResourceType type) => Number(type);
    public static int GetAirshipResTier(ResourceType type) => Number(type);
    /// <summary>
    /// The tier is clamped to 0..14 and shifted up by one, so 0 gives salvage1 and 20 gives
    /// salvage15.
    /// </summary>
    public static ResourceType GetSalvageMatFromTier(int tier) => Typed("salvage", Math.Clamp(tier, 0, 14) + 1);

    public static List<GlobalModTypes> GetResourceGlobalMods(ResourceType type)
    {
        var mods = new List<GlobalModTypes>();
        // The resource's own modifier comes first when it has one.
        GlobalModTypes own = new Resource(type).ConvertToGlobalModType();
        if (own != GlobalModTypes.none) mods.Add(own);
        string family = Family(type);
        // Next comes the family-wide modifier, named all plus the capitalised family, when such a
        // member exists: wood3 adds allWood and mullets2 adds allMullets.
        if (family.Length > 0 && Enum.TryParse("all" + char.ToUpper(family[0]) + family.Substring(1), out GlobalModTypes all)) mods.Add(all);
        return mods;
    }

    // research slurry per unit: x10 per tier; reserves take any family, weighted by family tier
    public static float DeterminePerResourcePoolValue(ResourceType type, bool reserves) =>
        (float)(Math.Pow(10, GetResourceTier(type)) * (reserves ? Math.Pow(2, GetBasicResourceTypeTier(GetResourceBasicType(type)) - 1) / 2 : 1));

    /// <summary>
    /// Each mullet tier is worth six times the one below: mullets gives 1, mullets2 gives 6 and
    /// mullets3 gives 36. In the pool value above, wood3 pools 100; as reserves it pools 100 *
    /// 2^(1-1) / 2 = 50, while turds-family resources take a factor of 2^6 / 2 = 32.
    /// </summary>
    public static double DeterminePerMulletFundingValue(ResourceType mullet) => Math.Pow(6, GetResourceTier(mullet));

    public static List<Resource> CalculateDailyRewards(int uniqueDaysPlayed, int loginStreak)
    {
        // Example: 10 unique days and a 14-day streak give 1000 mullets and 70 mullets2.
        var rewards = new List<Resource> { new Resource(ResourceType.mullets, 100.0 * uniqueDaysPlayed), new Resource(ResourceType.mullets2, 5.0 * loginStreak) };
        // Every seventh streak day adds mullets5 equal to the number of completed weeks, so day 14
        // adds 2. A streak of 0 adds nothing.
        if (loginStreak > 0 && loginStreak % 7 == 0) rewards.Add(new Resource(ResourceType.mullets5, loginStreak / 7));
        return rewards;
    }

    // ---- rarity (Rarity order: crappy .. divine, awesome) ----
    public static double GetQuestRarityMod(Rarity rarity) => Math.Pow(1.25, (int)rarity - 1);
    /// <summary>
    /// Linear in the rarity's position: position 0 gives 1 and position 4 gives 2. The quest mod
    /// above grows by 1.25 per position instead and equals 1 at position 1.
    /// </summary>
    public static double GetEquipStatPropRarityMod(Rarity rarity) => 1 + 0.25 * (int)rarity;
    public static double GetHeroRarityStatAdjust(Rarity rarity) => new Stat().HeroRarityStatAdjust(rarity);

    // ---- apothecary ----
    public static float CalculateBrewingTime(double level, double speedBonus) => (float)(20 * Math.Sqrt(Math.Max(1, level)) / speedBonus);
    /// <summary>
    /// Time grows with the square root of the level and shrinks with the speed bonus. At level 4
    /// with bonus 1, concentrating takes 60 seconds and diluting 30, and brewing at that level
    /// takes 40. Levels below 1 count as 1. In the conversion below, 9 items at bonus 1 give 3 when
    /// concentrating and 18 when diluting.
    /// </summary>
    public static float CalculateDistillingTime(double level, bool concentrating, double speedBonus) => (float)((concentrating ? 30 : 15) * Math.Sqrt(Math.Max(1, level)) / speedBonus);
    // concentrating turns 3 items into 1 of the next level, diluting 1 into 2 of the level below
    public static double CalculateDistillingConversionAmount(double amount, bool concentrating, double effBonus) => amount * effBonus * (concentrating ? 1 / 3.0 : 2);

    // ---- combat and chances ----
    public static float GetLuckModifier(double attackerLuck, double defenderLuck) => (float)Math.Pow(Math.Max(1, attackerLuck) / Math.Max(1, defenderLuck), 0.25);
    // the bonus shrinks the chance of not succeeding
    public static double GetLowerChance(double chance, double bonus) => Math.Clamp(1 - (1 - chance) / Math.Max(bonus, 0.0001), 0, 1);
    // a reduction (x below 1) made stronger or weaker by the multiplier
    public static double FlipValue(double value, double mult) => Math.Max(0, 1 - (1 - value) * mult);
    // miasma: the chances that a status spawns on the field, which scale as chances do
    public static bool IsMiasma(GlobalModTypes mod) => mod.ToString().StartsWith("spawn");

    /// <summary>
    /// Stats.all maps to allstats; any other stat maps to the modifier with the same name, or to
    /// none.
    /// </summary>
    public static GlobalModTypes ConvertStatToGlobalMod(Stats stat) =>
        stat == Stats.all ? GlobalModTypes.allstats : Enum.TryParse(stat.ToString(), out GlobalModTypes mod) ? mod : GlobalModTypes.none;
    // the game has no per-element global modifiers, so elements roll up to no modifier (x1)
    public static GlobalModTypes ConvertElementToGlobalModDamage(Element element) => GlobalModTypes.none;
    public static GlobalModTypes ConvertElementToGlobalModDamageRedux(Element element) => GlobalModTypes.none;

    /// <summary>
    /// Both tables feed IsStatusPositive and the random picks. A status found in neither table
    /// counts as not positive.
    /// </summary>
    static readonly StatusEffects[] positiveStatus = { StatusEffects.awesomified, StatusEffects.barrier, StatusEffects.blessed, StatusEffects.haste, StatusEffects.inspired, StatusEffects.lure, StatusEffects.regen, StatusEffects.sharpsight, StatusEffects.thorns };
    static readonly StatusEffects[] negativeStatus = { StatusEffects.berzerk, StatusEffects.bleed, StatusEffects.blind, StatusEffects.burn, StatusEffects.confused, StatusEffects.dazed, StatusEffects.fear, StatusEffects.frozen, StatusEffects.inept, StatusEffects.jinxed, StatusEffects.poison, StatusEffects.seal, StatusEffects.sleep, StatusEffects.slow, StatusEffects.stoned, StatusEffects.stupidified, StatusEffects.unbalanced };
    /// <summary>
    /// randomPositive counts as positive, but random and randomNegative do not.
    /// </summary>
    public static bool IsStatusPositive(StatusEffects status) => positiveStatus.Contains(status) || status == StatusEffects.randomPositive;
    /// <summary>
    /// random draws uniformly from the 26 listed statuses, 9 positive and 17 negative, so a
    /// negative status comes up more often. Any concrete status is returned unchanged.
    /// </summary>
    public static StatusEffects GetRandomStatus(StatusEffects status) => status switch
    {
        StatusEffects.randomPositive => GetRandomItemInList(positiveStatus),
        StatusEffects.randomNegative => GetRandomItemInList(negativeStatus),
        StatusEffects.random => GetRandomItemInList(positiveStatus.Concat(negativeStatus).ToList()),
        _ => status,
    };
    /// <summary>
    /// Built from the status name, so poison gives resistPoison; a status without a matching resist
    /// member gives none.
    /// </summary>
    public static GlobalModTypes GetResistanceFromStatusEffect(StatusEffects status) =>
        Enum.TryParse("resist" + char.ToUpper(status.ToString()[0]) + status.ToString().Substring(1), out GlobalModTypes mod) ? mod : GlobalModTypes.none;

    // ---- modifier pools: "name", "name:2" (needs level 2), "name@feature" (needs the feature unlocked) ----
    static List<T> Pick<T>(string spec, int level = 0, Player player = null) where T : struct, Enum
    {
        // Spec tokens are separated by spaces. Duplicates are kept out, and an unknown name throws
        // from Enum.Parse.
        var list = new List<T>();
        foreach (string token in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] part = token.Split(':', '@');
            // Level gate: name:2 is dropped while level is below 2.
            if (token.Contains(':') && level < int.Parse(part[1])) continue;
            // Feature gate: the token is dropped when there is no player or the named feature is
            // locked.
            if (token.Contains('@') && (player == null || !player.GetFeature(Enum.Parse<Feature>(part[1])).unlocked)) continue;
            T value = Enum.Parse<T>(part[0]);
            if (!list.Contains(value)) list.Add(value);
        }
        return list;
    }

    /// <summary>
    /// The trailing space lets further names be appended directly.
    /// </summary>
    const string statMods = "strength toughness intelligence spirit perception luck aptitude mulletude maxHP ";

    public static GlobalModTypes GetRandomModifier(Player player, bool combat = true, bool stats = true, bool agility = true, bool xp = false, bool rewards = false)
    {
        // agility joins only together with the stat block. xpFaction and xpAirship also need their
        // features unlocked.
        string spec = (stats ? statMods + (agility ? "agility " : "") : "")
            + (combat ? "damageAll defendAll damageRegular damageSkill damageCrit defendRegular defendSkill chanceCrit chanceDodge chanceDeflect chanceCanx speedSkill skillCooldown speedHealing " : "")
            + (xp ? "xpHero xpSkill xpClass xpActivity xpFaction@factions xpAirship@airships " : "")
            + (rewards ? "combatMullets combatOoze dropChanceAll " : "");
        // With every group switched off the spec is empty, and the stat pool is used instead.
        // Level 0 is passed, and none of these tokens carries a level gate.
        return GetRandomItemInList(Pick<GlobalModTypes>(spec.Length > 0 ? spec : statMods, 0, player));
    }

    /// <summary>
    /// Every slot can roll the stats and agility plus its own list. Slots without a case of their
    /// own take the last, defensive list.
    /// </summary>
    public static GlobalModTypes GetRandomEquipProperty(GameManager GM, EquipSlot slot) => GetRandomItemInList(Pick<GlobalModTypes>(statMods + "agility " + slot switch
    {
        EquipSlot.weapon => "damageAll damagePhysical damageMagical damagePsionic damageRegular damageCrit damageSplash damageAOE damageBoss damageSkill chanceCrit chanceSplash chanceCanx chanceFullPierce piercePercent speedAttackRecovery speedSkill inflictStatusChance inflictBerzerk inflictBleed inflictBlind inflictBurn inflictJinxed inflictPoison inflictSeal inflictSleep inflictSlow inflictStoned inflictConfused inflictDazed inflictFear inflictFrozen inflictStupidified",
        EquipSlot.head => "xpHero xpActivity xpSkill xpClass xpFeature xpAirship@airships skillCooldown skillRecovery targetingQuality resistConfused resistDazed resistFear resistStupidified",
        EquipSlot.feet => "chanceDodge speedAttackRecovery chanceBattleBoost chanceCombatSurprise chanceCombatAmbush heroAdvSpeedActyBoost diveSpeed@dungeonDiving resistSlow resistFrozen",
        EquipSlot.accessory => "itemEffectiveness heroItemCooldown itemUseSpeed itemRecoveryTime dropChanceAll combatMullets combatOoze combatRewards dungeonEventSuccess dungeonEventFailRedux heroTavernActyBoost heroSmithActyBoost heroAlchemyActyBoost heroApothActyBoost heroOozeCollectActyBoost heroBuildActyBoost heroArtifactActyBoost heroExpedActyBoost heroGatherActyBoost heroResearchActyBoost heroBlessingActyBoost heroGardenActyBoost heroDojoActyBoost studySpeed@library",
        _ => "defendAll defendPhysical defendMagical defendPsionic defendRegular defendCrit defendSplash defendAOE defendBoss defendSkill chanceDodge chanceDeflect chanceCritRedux chanceDeflectRedux chanceCanxRedux speedHealing speedRez resistAllStatus resistBerzerk resistBleed resistBlind resistBurn resistInept resistJinxed resistPoison resistSeal resistSleep resistSlow resistStoned resistUnbalanced resistConfused resistDazed resistFear resistFrozen resistStupidified",
    }, 0, GM.player));

    // what each blessing slot can roll (Blessing.DetermineRandomBlessingBonusType) and what each kind can be (Blessing.Determine*)
    static readonly string[] blessingSlots =
    {
        "stat resource damage damageReduction healing",
        "stat healing resource damage damageReduction xp:1 advCombat:2 misc:4 dropRate:5",
        "healing xp damage damageReduction advCombat:1 misc:2 dropRate:4 rarity:5",
        "misc feature xp advCombat:2 dropRate:3",
        "xp misc feature rarity advCombat:1 dropRate:2",
        "misc feature rarity airshipStuff advCombat dropRate",
    };
    /// <summary>
    /// The names each kind can offer, with the shrine level each one needs. The same shrine level
    /// gates both which kinds a slot offers and which names each kind offers.
    /// </summary>
    static readonly Dictionary<BlessingBonusType, string> blessingKinds = new Dictionary<BlessingBonusType, string>
    {
        [BlessingBonusType.stat] = "strength toughness intelligence spirit perception luck aptitude mulletude agility allstats:1", // no maxHP blessing
        [BlessingBonusType.resource] = "allMullets allOoze allWood allOre mathFragments allGems allRunestones allTurds allPrints platMulletChance:1 allBlacksmithResources:2 allDungeonResources:3 allGardenResources:4 allAirshipResources:5",
        [BlessingBonusType.damage] = "damageRegular damageSkill damageCrit itemEffectiveness damageBoss:1 chanceSplash:2 damageSplash:3 damageAOE:4 airshipDamage:5",
        [BlessingBonusType.damageReduction] = "defendRegular defendSkill defendCrit:1 chanceCritRedux:2",
        [BlessingBonusType.advCombat] = "chanceCrit chanceDodge speedSkill chanceCanx chanceDeflect chanceCanxRedux skillCooldown inflictStatusChance:1 heroItemCooldown:2 skillRecovery:3 speedAttackRecovery:4 speedAttackExecution:5",
        [BlessingBonusType.airshipStuff] = "airshipDamage airshipDefense airshipManueverability airshipRam airshipRepair",
        [BlessingBonusType.healing] = "speedHealing speedRez",
        [BlessingBonusType.feature] = "adventureSpeed allFortressProduction alchTransmuteSpeed alchTransmogrifySpeed apothBrewSpeed apothDistillSpeed craftingSpeed fusionSpeed artChargeAll expedSpeed researchSpeed researchEfficiency blessingPower buildSpeed diveBoost:1 studySpeed:2 gardenBoost:3 dojoTrainSpeed:4",
        [BlessingBonusType.xp] = "xpHero xpSkill xpClass xpActivity xpFeature xpFaction:1",
        [BlessingBonusType.misc] = "eventBoost workerEffectiveness roamerBoost dungeonEventSuccess:1 foremanLearnSpeed:2",
        [BlessingBonusType.dropRate] = "combatOoze combatMullets itemDupeChance dropChanceMat dropChanceUsable:1 dropChanceEquip:2 dropChanceAll:4",
        [BlessingBonusType.rarity] = "questRarity equipmentRarity craftRarity heroRarity",
    };

    public static List<GlobalModTypes> GetPossibleBlessingTypes(int slot, int shrineLevel, GameManager GM)
    {
        var types = new List<GlobalModTypes>();
        // The slot index is clamped to the six rows. Example: slot 1 at shrine level 2 offers
        // stat, healing, resource, damage, damageReduction, xp and advCombat, while misc and
        // dropRate wait for levels 4 and 5.
        foreach (BlessingBonusType kind in Pick<BlessingBonusType>(blessingSlots[Math.Clamp(slot, 0, blessingSlots.Length - 1)], shrineLevel))
        {
            // Two extras apply. misc gains chanceBattleBoost in slots 3 to 5, and xp gains
            // xpAirship from shrine level 2 when airships are unlocked.
            string spec = blessingKinds[kind]
                + (kind == BlessingBonusType.misc && slot > 2 ? " chanceBattleBoost" : "")
                + (kind == BlessingBonusType.xp && shrineLevel >= 2 ? " xpAirship@airships" : "");
            // The Where keeps a modifier offered by two kinds from appearing twice. airshipDamage,
            // offered by damage at level 5 and by airshipStuff, appears once.
            types.AddRange(Pick<GlobalModTypes>(spec, shrineLevel, GM.player).Where(t => !types.Contains(t)));
        }
        return types;
    }

    // ---- features and activities ----
    static readonly (string prefix, Feature feature)[] modFeatures =
    {
        ("alch", Feature.alchemy), ("apoth", Feature.apothecary), ("art", Feature.artifacts), ("bazaar", Feature.bazaar),
        ("blacksmith", Feature.blacksmith), ("craft", Feature.blacksmith), ("enhance", Feature.blacksmith), ("fusion", Feature.blacksmith),
        ("reroll", Feature.blacksmith), ("freeReroll", Feature.blacksmith), ("salvage", Feature.blacksmith), ("blessing", Feature.blessings),
        ("dojo", Feature.dojo), ("dive", Feature.dungeonDiving), ("numDivers", Feature.dungeonDiving), ("exped", Feature.expedition),
        ("build", Feature.fortress), ("concurrentBuild", Feature.fortress), ("worker", Feature.fortress), ("foreman", Feature.fortress),
        ("garden", Feature.garden), ("library", Feature.library), ("study", Feature.library), ("research", Feature.research),
    };
    // the feature whose manager caches bonuses computed from this modifier
    public static Feature GetRequiredFeatureUpdate(GlobalModTypes mod) =>
        modFeatures.Where(m => mod.ToString().StartsWith(m.prefix)).Select(m => m.feature).DefaultIfEmpty(Feature.none).First();

    /// <summary>
    /// Features named differently from their activity are mapped explicitly. The rest map to the
    /// activity with the identical name, and a feature with none gives idle.
    /// </summary>
    public static Activities GetActivityAssociatedWithFeature(Feature feature) => feature switch
    {
        Feature.blessings => Activities.blessing,
        Feature.fortress => Activities.build,
        Feature.dungeonDiving => Activities.dungeonDive,
        Feature.blacksmith => Activities.forge,
        Feature.factions => Activities.liaise,
        Feature.infinityPortals => Activities.maps,
        Feature.airships => Activities.sail,
        Feature.library => Activities.study,
        _ => Enum.TryParse(feature.ToString(), out Activities activity) ? activity : Activities.idle,
    };

    // how much dojo training a hero gets done while busy with an activity
    public static float GetDojoActivityMult(Activities activity, float globalActivityBoost) => globalActivityBoost * activity switch
    {
        Activities.dojo => 1.25f,
        Activities.adventure => 1f,
        Activities.dungeonDive => 0.8f,
        Activities.gather or Activities.build or Activities.expedition => 0.6f,
        Activities.forge or Activities.sail or Activities.garden or Activities.oozeCollecting => 0.5f,
        Activities.idle => 0.1f,
        _ => 0.3f,
    };

    /// <summary>
    /// The product of the dungeon's base dive time, the dive manager's hero XP bonus and the
    /// caller's bonus, with no rounding or floor.
    /// </summary>
    public static double GetDungeonDiveExpAmount(GameManager GM, int dungeonID, double bonus) =>
        MapDB.GetMapData(MapType.dungeon, dungeonID).baseDiveTime * GM.dungeonDiverMgr.diveHeroXpBonus * bonus;
}
