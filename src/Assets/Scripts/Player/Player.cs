/*
 * Holds one game's state as serializable fields: subsystems, heroes, resources, progress lists and
 * global buffs. Most getters look up an entry by id or type, creating and storing it when missing;
 * GetHero and GetFaction return null instead. Gains go through GainResource, which applies caps
 * before feeding quests. Cached global modifiers are rebuilt through GameManager in groups chosen
 * by mod name. CheckForNewThingsOnLoad fills in entries and collections a loaded game lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// All the state of one game: what a save holds
/// </summary>
[Serializable]
public class Player
{
    public string username;
    public float gameTimer, wipeoutTimer, boughtTime;
    public int loginStreak, lastLoginDay, uniqueDaysPlayed, nextHeroID = 1, currentFormation, currentFactionID;

    public Settings settings = new Settings();
    public PlayerInventory inv = new PlayerInventory();
    public Maps maps = new Maps();
    public Fortress fortress = new Fortress();
    public ResearchLab researchLab = new ResearchLab();
    public Bazaar bazaar = new Bazaar();
    public Apothecary apothecary = new Apothecary();
    public Library library = new Library();
    public Quester quester = new Quester();
    public Garden garden = new Garden();
    public Artifactory artifactory = new Artifactory();
    public Blessings blessings = new Blessings();
    public Reliquary reliquary = new Reliquary();
    public Metrics metrics = new Metrics();
    public Expeditions expeditions = new Expeditions();
    public DungeonDivers dungeonDivers = new DungeonDivers();
    public Alchemist alchemist = new Alchemist();
    public Armorer armorer = new Armorer();
    public Dojo dojo = new Dojo();
    public Blacksmith blacksmith = new Blacksmith();
    public Interventions interventions = new Interventions();

    public List<Hero> heroes = new List<Hero>();
    public List<Hero> availableHeroes = new List<Hero>();
    public Hero heldHero;
    public List<Character> combatHelpers = new List<Character>();
    public List<Faction> factions = new List<Faction>();
    public List<EnemyKillInfo> beastiary = new List<EnemyKillInfo>();

    public List<Resource> resources = new List<Resource>();
    public List<GameFeature> features = new List<GameFeature>();
    public List<Unlocks> unlocks = new List<Unlocks>();
    public List<Hint> hints = new List<Hint>();
    public List<PlotProgress> plotProgress = new List<PlotProgress>();
    public List<Purchase> purchases = new List<Purchase>();
    public List<AchievementGroup> achievements = new List<AchievementGroup>();
    public List<Buff> globalHeroBuffs = new List<Buff>();
    public List<Buff> globalEnemyBuffs = new List<Buff>();

    /// <summary>
    /// The countdown needs a timer above 0, so this -1 start never matches, and the first
    /// WipeoutTimeTime call after construction only records the timer.
    /// </summary>
    [NonSerialized] float lastWipeoutTimer = -1;

    public Player()
    {
    }

    public Player(string username, GameManager GM)
    {
        this.username = username;
        // This check pads the brewer list before brewers[0] is read below, and creates the feature
        // entries unlocked next.
        CheckForNewThingsOnLoad(GM);
        GetFeature(Feature.none).unlocked = true;
        GetFeature(Feature.adventure).unlocked = true;
        apothecary.brewers[0].unlocked = true; // brewing opens with the apothecary's level, its first brewer is there from the start
    }

    // ---- Resources ----

    public Resource GetResource(ResourceType type)
    {
        // A missing type is added as a new Resource, so each type asked for ends up with exactly
        // one entry.
        Resource res = resources.Find(r => r.type == type);
        if (res == null)
        {
            res = new Resource(type);
            resources.Add(res);
        }
        return res;
    }

    /// <returns>the amount actually gained (capped), negative when mullets were lost</returns>
    public double GainResource(ResourceType type, double amount, GameManager GM, bool ignoreCap = false, bool countForQuests = true)
    {
        Resource owned = GetResource(type);
        // NaN or 0 gains nothing. A negative amount becomes a spend of its absolute value, and the
        // result is the negated value Spend returns.
        if (double.IsNaN(amount) || amount == 0) return 0;
        if (amount < 0) return -owned.Spend(-amount);

        // ignoreCap adds directly to amount and gainedAllTime; otherwise Gain returns the capped
        // amount actually gained.
        if (ignoreCap)
        {
            owned.amount += amount;
            owned.gainedAllTime += amount;
        }
        else
        {
            amount = owned.Gain(amount, GM);
        }

        // A gain capped to 0 skips quest progress and the particle check.
        if (amount <= 0) return 0;
        if (countForQuests) quester.ApplyResourceProgress(type, amount);
        if (type == ResourceType.particles) GM.ParticleCheck();
        return amount;
    }

    public double GainResource(Resource res, GameManager GM, bool countForQuests = true)
    {
        return GainResource(res.type, res.amount, GM, false, countForQuests);
    }

    public Resource GainRandomResource(GameManager GM, double level, double boost, double luck = 0)
    {
        // The amount is drawn between level and 3 × level, then scaled by boost; e.g. level 10
        // with boost 2 gives 20 to 60 before any tier-up.
        Resource res = new Resource(CustomFunctions.GetRandomBasicResourceType(), CustomFunctions.GetRandomNumber(level, level * 3) * boost);
        double tierChance = 0.1 * (1 + luck);
        // Each tier-up divides the amount by 10 and halves the chance, so with luck 0 the chances
        // run 10%, 5%, 2.5%. The loop stops on a failed roll or when IncreaseTier returns false.
        while (CustomFunctions.GetRandomNumber(0, 1) < tierChance && res.IncreaseTier()) // each tier up is ten times rarer
        {
            res.amount /= 10;
            tierChance /= 2;
        }
        // The amount is floored with a minimum of 1, and the returned Resource then holds what was
        // actually gained after caps, which may be 0.
        res.amount = GainResource(res.type, Math.Max(1, Math.Floor(res.amount)), GM);
        return res;
    }

    public void SpendResource(ResourceType type, double amount)
    {
        GetResource(type).Spend(amount);
    }

    public bool CanAffordResource(Resource cost)
    {
        return GetResource(cost.type).amount >= cost.amount;
    }

    public bool CanAffordItem(Item item, GameManager GM, float mult = 1)
    {
        ItemType type = item.GetData().type;
        int owned;
        if (type == ItemType.equipment) owned = GM.inventoryMgr.GetEquipmentCountFromInventory(item.id, item.rarity); // a plain copy of an equipment cost holds its rarity, as CostBoxSimple reads it
        else if (type == ItemType.special) owned = inv.special.Where(i => i.id == item.id).Sum(i => (int)i.quantity);
        else owned = GM.inventoryMgr.GetItemCountFromInventory(item.id, type);
        // The needed quantity is scaled by mult and rounded up, e.g. 3 items at mult 1.5 need 5.
        return owned >= Math.Ceiling(item.quantity * mult);
    }

    public int CalculateMulletsDroppedWhileFleeing(GameManager GM)
    {
        // Because of the floor, fewer than 50 mullets drop none.
        return Convert.ToInt32(Math.Floor(GetResource(ResourceType.mullets).amount * 0.02)); // 2% of the mullets on hand
    }

    // ---- Progress ----

    public GameFeature GetFeature(Feature type)
    {
        GameFeature feature = features.Find(f => f.type == type);
        if (feature == null)
        {
            feature = new GameFeature(type);
            features.Add(feature);
        }
        return feature;
    }

    public bool IsUnlocked(Unlocks unlock)
    {
        return unlocks.Contains(unlock);
    }

    public void Unlock(Unlocks unlock)
    {
        if (!unlocks.Contains(unlock)) unlocks.Add(unlock);
    }

    public Hint GetHint(int id)
    {
        Hint hint = hints.Find(h => h.id == id);
        if (hint == null)
        {
            hint = new Hint(id);
            hints.Add(hint);
        }
        return hint;
    }

    public PlotProgress GetPlotProgress(int id)
    {
        PlotProgress plot = plotProgress.Find(p => p.id == id);
        if (plot == null)
        {
            plot = new PlotProgress(id);
            plotProgress.Add(plot);
            plotProgress.Sort((a, b) => a.id.CompareTo(b.id)); // the plot review lists them in story order
        }
        return plot;
    }

    /// <summary>A purchase that was never bought reads as 0 purchased</summary>
    public Purchase GetPurchase(int id)
    {
        Purchase purchase = purchases.Find(p => p.id == id);
        if (purchase == null)
        {
            purchase = new Purchase(id);
            purchases.Add(purchase);
        }
        return purchase;
    }

    public bool IsAchievementComplete(AchievementGroupData data, int tier)
    {
        if (data == null) return false;
        // A missing group or tier counts as not complete.
        Achievement cheev = achievements.Find(group => group.id == data.groupId)?.GetCheevTier(tier);
        return cheev != null && cheev.completed > 0;
    }

    public Hero GetHero(int id)
    {
        return heroes.Find(hero => hero.id == id);
    }

    /// <returns>null until the faction has made contact</returns>
    public Faction GetFaction(int id)
    {
        return factions.Find(faction => faction.id == id);
    }

    public EnemyKillInfo GetBeastiaryEntry(int enemyID, GameManager GM)
    {
        EnemyKillInfo entry = beastiary.Find(e => e.id == enemyID);
        if (entry == null)
        {
            EnemyData data = EnemyDB.GetEnemyData(enemyID);
            // Unknown enemies still get an entry, with the default family.
            entry = new EnemyKillInfo(enemyID, data == null ? default : data.family);
            beastiary.Add(entry);
        }
        return entry;
    }

    /// <summary>Base value plus what every hero's talent adds (flat) or multiplies in (mult)</summary>
    public double TalentBonusRollUp(List<Hero> heroList, int talentID, int whichBonus = 0, double baseValue = 1)
    {
        double total = baseValue;
        foreach (Hero hero in heroList)
        {
            Talent talent = hero.GetTalent(talentID);
            double value = talent.GetTalentBonus(hero, false, whichBonus);
            // Non-permanent talents with a flat bonus add their value; all others count as
            // multipliers and add value − 1. E.g. two heroes at 1.2 and 1.1 on base 1 give 1.3.
            bool flat = talent.data != null && !talent.data.permanent && talent.data.bonusModType[whichBonus] == ModType.flat;
            total += flat ? value : value - 1;
        }
        return total;
    }

    // ---- Global buffs ----

    public void AddBuff(Buff newBuff, bool onHeroes, GameManager GM)
    {
        List<Buff> buffs = onHeroes ? globalHeroBuffs : globalEnemyBuffs;
        Buff copy = newBuff.DuplicateBuff();
        // The stored buff is a copy. It merges with one of the same type and source only when both
        // have modAmount above 1 or both below 1; a modAmount of exactly 1 never matches, so it is
        // always added as new.
        Buff same = buffs.Find(b => b.buff == copy.buff && b.buffSource == copy.buffSource
            && (b.modAmount > 1 && copy.modAmount > 1 || b.modAmount < 1 && copy.modAmount < 1));
        if (same != null) same.StackBuff(copy);
        else buffs.Add(copy);
        // Each hero buff counts once here, whether it merged or was added.
        if (onHeroes) metrics.UpdateMetric(MetricType.buffsHad, 1);
    }

    public bool CheckCurrentBuffExists(GlobalModTypes type, bool onHeroes, EffectSource source, float minTimeLeft)
    {
        // A buff counts while its duration exceeds minTimeLeft or it has battles left.
        return (onHeroes ? globalHeroBuffs : globalEnemyBuffs).Exists(b => b.buff == type && b.buffSource == source && (b.buffDuration > minTimeLeft || b.battlesRemaining > 0));
    }

    public double GetGlobalHeroBuffValue(GlobalModTypes type)
    {
        // Buffs combine additively around 1: 1.5 and 0.8 give 1 + 0.5 − 0.2 = 1.3, and no buffs
        // give 1.
        return 1 + globalHeroBuffs.Where(b => b.buff == type).Sum(b => b.modAmount - 1);
    }

    public double GetGlobalEnemyBuffValue(GlobalModTypes type)
    {
        return 1 + globalEnemyBuffs.Where(b => b.buff == type).Sum(b => b.modAmount - 1);
    }

    // ---- Cached global modifiers: rebuild the ones that are later read without updating ----

    static void RebuildMods(GameManager GM, Func<string, bool> which)
    {
        foreach (GlobalModTypes mod in Enum.GetValues(typeof(GlobalModTypes)))
        {
            // The filter sees the enum member's name, so each group is chosen by name alone.
            if (!which(mod.ToString())) continue;
            GM.GetGlobalModValue(mod, true, ModType.flat);
            GM.GetGlobalModValue(mod, true, ModType.mult); // last, so the cached entries are the multipliers
        }
    }

    public void UpdateFrequentlyAccessedGlobalBonuses(GameManager GM)
    {
        string[] frequent = { "xp", "item", "dropChance", "worker", "hero", "adventureSpeed", "prestigePoints", "equipmentRarity", "quest", "study", "library", "roamerBoost", "trialDifficulty", "diveBoost", "platMulletChance" };
        // Any mod whose name starts with one of these strings is rebuilt.
        RebuildMods(GM, name => frequent.Any(name.StartsWith));
    }

    public void UpdateStatModifiers(GameManager GM)
    {
        // Stat mods are the ones named exactly like a Stats member, plus allstats and
        // startingHeroStats.
        RebuildMods(GM, name => Enum.TryParse(name, out Stats _) || name == "allstats" || name == "startingHeroStats");
    }

    public void UpdateCombatGlobalModifiers(GameManager GM)
    {
        string[] combat = { "damage", "defend", "chance", "inflict", "resist", "spawn", "speed", "proc", "piercePercent", "skill", "targetingQuality", "combat", "block", "fleeTimerRedux", "intervention" };
        RebuildMods(GM, name => combat.Any(name.StartsWith));
    }

    public void UpdateResourceModifiers(ResourceBasicType type, GameManager GM)
    {
        // blueprints maps to prints. Trailing digits 2–6 are trimmed, so prints2 matches too,
        // along with allPrints and allFortressProduction.
        string res = type == ResourceBasicType.blueprints ? "prints" : type.ToString();
        string all = "all" + char.ToUpper(res[0]) + res.Substring(1);
        RebuildMods(GM, name => name.TrimEnd('2', '3', '4', '5', '6') == res || name == all || name == "allFortressProduction");
    }

    /// <summary>The wipeout timer runs down while nothing else is running it</summary>
    public void WipeoutTimeTime(float duration)
    {
        // The countdown runs only when the timer is positive and unchanged since the last call;
        // e.g. a call that finds 10 again with duration 3 sets it to 7. If the timer changed in
        // between, the call only records the new value.
        if (wipeoutTimer > 0 && wipeoutTimer == lastWipeoutTimer)
        {
            wipeoutTimer = Math.Max(0, wipeoutTimer - duration);
        }
        lastWipeoutTimer = wipeoutTimer;
    }

    /// <summary>Adds what this game lacks: features, resources, maps and achievements added since it was saved</summary>
    public void CheckForNewThingsOnLoad(GameManager GM)
    {
        // Asking for every Feature and ResourceType creates any entries that are missing.
        foreach (Feature feature in Enum.GetValues(typeof(Feature))) GetFeature(feature);
        foreach (ResourceType type in Enum.GetValues(typeof(ResourceType))) GetResource(type);

        foreach (AchievementGroupData data in GM.achievementData)
        {
            // Groups with no entry are added whole; existing groups are handed the data to check.
            AchievementGroup group = achievements.Find(g => g.id == data.groupId);
            if (group == null) achievements.Add(new AchievementGroup(data));
            else group.CheckForAddedCheevs(data);
        }

        maps.AddNewMaps();
        while (apothecary.distillers.Count < Apothecary.maxDistillers) apothecary.distillers.Add(new Distiller());
        while (apothecary.brewers.Count < Apothecary.maxBrewers) apothecary.brewers.Add(new Brewer());

        // Collections that come back null, as a save without them can leave them, are set to empty
        // ones.
        fortress.foremen ??= new List<Foreman>();
        fortress.metrics ??= new Metrics();
        researchLab.researchTeams ??= new List<ResearchTeam>();
        researchLab.spentOnResearch ??= new List<Resource>();
        blessings.activeBlessings ??= new List<Blessing>();
        blessings.availableBlessings ??= new List<Blessing>();
        expeditions.expeditionTeams ??= new List<ExpeditionTeam>();
        expeditions.availableExpeditions ??= new List<Expedition>();
    }
}
