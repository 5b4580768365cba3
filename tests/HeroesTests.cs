/*
 * Exercises the Heroes tab, tavern hiring and class changes by calling the same handlers the
 * buttons call. Start opens a new game with a named starter and one plot box closed. BuildTavern
 * funds and builds fortress building 13 and opens it, so heroes can be hired. The tests then move
 * through the hero slots, details tabs and activity boxes, asserting on rosters, parties, hero
 * fields and displayed text. Several tests run engine time or reload through the title screen to
 * check ticking, cooldowns and offline arrivals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Heroes tab (details, activities, customising, firing, order, the hero tick), tavern hiring and classes.
public class HeroesTests
{
    static GameManager Start()
    {
        // The starter is named "Bob", and the one plot box the start opens is closed.
        GameManager GM = Play.NewGame("Bob");
        EngineHost.Find<PlotPanel>().CloseBox();
        return GM;
    }

    // Runs the game a second at a time, closing the plot boxes that early play keeps opening.
    static void RunPlaying(GameManager GM, int seconds)
    {
        // Each second, at most one plot box is closed after the engine runs.
        for (int i = 0; i < seconds; i++)
        {
            EngineHost.Run(1);
            if (GM.plotBoxOpen) EngineHost.Find<PlotPanel>().CloseBox();
        }
    }

    // Play unlocks the fortress (Combat calls UnlockFortress); the tavern is then built with mullets and opened.
    static void BuildTavern(GameManager GM, double mullets = 10000)
    {
        // Unlocking the fortress opens a plot box, which is closed before the mullets are granted
        // and the tab is switched.
        GM.player.fortress.UnlockFortress(GM);
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.player.GainResource(ResourceType.mullets, mullets, GM);
        GM.ChangeTabs(GM.fortressGroup);
        GM.fortressMgr.GetBuildingSlot(13).PressManageButton();
        GM.fortressMgr.StartConstruction();
        // Forty seconds lets construction finish; the tavern must then be level 1 before
        // GoToFeature opens it.
        EngineHost.Run(40);
        Assert.Equal(1, GM.player.fortress.GetBuilding(13).level);
        GM.fortressMgr.GetBuildingSlot(13).GoToFeature();
    }

    static Hero Hire(GameManager GM)
    {
        // The selected candidate is read before hiring and then returned.
        GM.tavern.SelectHero(0);
        Hero hero = GM.tavern.selectedHero;
        GM.tavern.HireHero();
        return hero;
    }

    static HeroManagerSlot[] HeroesTab(GameManager GM)
    {
        // The tavern panel is closed first, and the returned slots follow the roster's child
        // order.
        GM.tavern.CloseTavernPanel(true);
        GM.ChangeTabs(GM.heroesGroup);
        return GM.heroMgr.heroPanel.GetComponentsInChildren<HeroManagerSlot>();
    }

    /// <summary>
    /// Only active boxes are searched, and the first one whose activity matches is returned.
    /// </summary>
    static ActivityBox Box(GameManager GM, Activities activity) =>
        GM.heroMgr.activityBoxContainer.GetComponentsInChildren<ActivityBox>().First(b => b.gameObject.activeSelf && b.activity.activity == activity);

    [Fact]
    public void BrowsingShowsTheSelectedHeroAndFollowsTheSelection()
    {
        GameManager GM = Start();
        BuildTavern(GM);
        Hero starter = GM.player.heroes[0], hired = Hire(GM);
        HeroManagerSlot[] slots = HeroesTab(GM);

        slots[1].ShowMyDetails();
        Assert.Same(hired, GM.heroMgr.selectedHero);
        Assert.Equal(hired.name, GM.heroMgr.heroNameText.text);
        // Strength is shown in the attack text with "n0" formatting.
        Assert.Equal(hired.GetStat(Stats.strength).calculatedValue.ToString("n0"), GM.heroMgr.heroAttText.text);
        // The activity icon's sprite name shows the activity: "idle" for the new hire, "adventure"
        // for the starter.
        Assert.Equal("idle", GM.heroMgr.heroActivity.sprite.name);

        GM.heroMgr.SwitchHeroDetailsPanel("equipment");
        // The equipment tab shares the selection with the inventory manager, and it follows each
        // later change.
        Assert.Same(hired, GM.inventoryMgr.selectedHero);
        GM.heroMgr.ChangeHeroDetails(1); // past the last hero back to the first
        Assert.Same(starter, GM.heroMgr.selectedHero);
        Assert.Same(starter, GM.inventoryMgr.selectedHero);
        Assert.Equal(starter.name, GM.heroMgr.heroNameText.text);

        GM.heroMgr.SwitchHeroDetailsPanel("overview");
        Assert.Equal("adventure", GM.heroMgr.heroActivity.sprite.name);
        GM.heroMgr.ChangeHeroDetails(-1); // before the first to the last
        Assert.Same(hired, GM.heroMgr.selectedHero);

        // Closing the details clears the selection.
        GM.heroMgr.CloseHeroDetails();
        Assert.Null(GM.heroMgr.selectedHero);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AnActivityBoxMovesTheHeroIntoThatPartyWithinItsLimit()
    {
        GameManager GM = Start();
        BuildTavern(GM);
        Hero first = Hire(GM), second = Hire(GM);
        HeroManagerSlot[] slots = HeroesTab(GM);

        // Slot 1 holds the first hire; the second hire is in slot 2.
        slots[1].ShowMyDetails();
        GM.heroMgr.SwitchHeroDetailsPanel("activity");
        Box(GM, Activities.adventure).SelectActivity();
        Assert.Equal(Activities.adventure, first.activity);
        Assert.Contains(first, GM.adventureMgr.adventureParty.heroes);
        // Choosing build takes the hero out of the adventure party and into the build party.
        Box(GM, Activities.build).SelectActivity();
        Assert.Equal(Activities.build, first.activity);
        Assert.DoesNotContain(first, GM.adventureMgr.adventureParty.heroes);
        Assert.Contains(first, GM.heroMgr.GetParty(Activities.build).heroes);

        // without the Tavern North Wing's work shifts a building activity takes one hero
        GM.heroMgr.ChangeHeroDetails(1);
        Assert.Same(second, GM.heroMgr.selectedHero);
        Box(GM, Activities.build).SelectActivity();
        // The build party is full with one hero, so the second hire stays idle.
        Assert.Equal(Activities.idle, second.activity);
        Assert.Single(GM.heroMgr.GetParty(Activities.build).heroes);
    }

    [Fact]
    public void NoHeroJoinsOrLeavesTheAdventureInsideADungeon()
    {
        GameManager GM = Start();
        Hero starter = GM.player.heroes[0];
        GM.player.maps.GetMap(MapType.dungeon, 1).Unlock(); // as exploring the overworld finds it
        // Exploring dungeon 1 puts the starter inside a dungeon before the activity change is
        // attempted.
        GM.adventureMgr.selectedMap = GM.player.maps.GetMap(MapType.dungeon, 1);
        GM.adventureMgr.ExploreMapButtonClick();
        EngineHost.Find<PlotPanel>().CloseBox();
        Assert.Equal(MapType.dungeon, GM.adventureMgr.curMap.mapType);

        HeroesTab(GM)[0].ShowMyDetails();
        GM.heroMgr.SwitchHeroDetailsPanel("activity");
        // The change to idle is refused inside the dungeon, so the starter stays in the adventure
        // party.
        Box(GM, Activities.idle).SelectActivity();

        Assert.Equal(Activities.adventure, starter.activity);
        Assert.Contains(starter, GM.adventureMgr.adventureParty.heroes);
    }

    [Fact]
    public void CustomisingRenamesChangesTheAvatarLocksAndSetsThresholds()
    {
        GameManager GM = Start();
        BuildTavern(GM);
        Hero hired = Hire(GM);
        string starterName = GM.player.heroes[0].name;
        HeroesTab(GM)[1].ShowMyDetails();
        GM.heroMgr.SwitchHeroDetailsPanel("customize");

        string name = hired.name;
        // An empty name and the starter's name are both rejected, and the name stays unchanged.
        GM.heroMgr.heroNameTextInput.text = "";
        GM.heroMgr.ChangeHeroName();
        GM.heroMgr.heroNameTextInput.text = starterName;
        GM.heroMgr.ChangeHeroName();
        Assert.Equal(name, hired.name);
        GM.heroMgr.heroNameTextInput.text = "Zed";
        GM.heroMgr.ChangeHeroName();
        Assert.Equal("Zed", hired.name);
        // A random name replaces "Zed".
        GM.heroMgr.RandomHeroName();
        Assert.NotEqual("Zed", hired.name);

        GM.heroMgr.GenerateRandomNewAvatar();
        // The offered avatar number is read from the preview image's sprite name, then applied by
        // ChangeAvatar.
        int offered = int.Parse(GameObject.Find("ChangeAvatarImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
        GM.heroMgr.ChangeAvatar();
        Assert.Equal(offered, hired.avatar);

        GM.heroMgr.LockUnlockHero();
        Assert.True(hired.locked);
        Assert.Same(GM.heroMgr.lockedIcon, GM.heroMgr.lockedImage.sprite);

        // The HP threshold applies only to the selected hero; the starter keeps 0.4. The skill
        // setting is applied to every hero and shown as "20%".
        GM.heroMgr.HPThresholdSlider.value = 0.7f;
        GM.heroMgr.AdjustThreshold("HP");
        GM.heroMgr.skillVsItemSlider.value = 0.2f;
        GM.heroMgr.AdjustAllThreshold("skill");
        Assert.Equal(0.7f, hired.healThreshold);
        Assert.Equal(0.4f, GM.player.heroes[0].healThreshold);
        Assert.All(GM.player.heroes, h => Assert.Equal(0.2f, h.skillVsItemSetting));
        Assert.Equal("20%", GM.heroMgr.skillItemText.text);

        HeroesTab(GM)[0].ShowMyDetails(); // the starter adventures, one of fewer than five
        // The avatar still on offer is applied to the starter.
        GM.heroMgr.ChangeAvatar();
        Assert.Equal(offered, GM.player.heroes[0].avatar);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void FiringSendsAnIdleUnlockedHeroBackToTheTavernPool()
    {
        GameManager GM = Start();
        HeroesTab(GM)[0].ShowMyDetails();
        // The Fire button stays disabled while the hero is the only one.
        Assert.False(GM.heroMgr.fireButton.interactable); // the last hero stays

        BuildTavern(GM);
        Hero hired = Hire(GM);
        HeroManagerSlot[] slots = HeroesTab(GM);
        slots[0].ShowMyDetails();
        Assert.False(GM.heroMgr.fireButton.interactable); // busy adventuring
        slots[1].ShowMyDetails();
        GM.heroMgr.SwitchHeroDetailsPanel("customize");
        // Locking the hero disables firing; unlocking it enables firing again.
        GM.heroMgr.LockUnlockHero();
        GM.heroMgr.SwitchHeroDetailsPanel("overview");
        Assert.False(GM.heroMgr.fireButton.interactable); // locked
        GM.heroMgr.LockUnlockHero();
        Assert.True(GM.heroMgr.fireButton.interactable);

        // Firing removes the hero from the roster, returns it to the hire pool, empties its slot
        // and clears the selection.
        GM.heroMgr.FireHero();

        Assert.DoesNotContain(hired, GM.player.heroes);
        Assert.Contains(hired, GM.player.availableHeroes);
        Assert.Null(slots[1].hero);
        Assert.Null(GM.heroMgr.selectedHero);
    }

    [Fact]
    public void SwappingReordersTheRosterAndTheExploreFormation()
    {
        GameManager GM = Start();
        BuildTavern(GM);
        Hero starter = GM.player.heroes[0], hired = Hire(GM);
        HeroManagerSlot[] slots = HeroesTab(GM);
        slots[1].ShowMyDetails();
        GM.heroMgr.SwitchHeroDetailsPanel("activity");
        // Both heroes now adventure, with the starter in row 0 and the hire in row 1.
        Box(GM, Activities.adventure).SelectActivity();
        Assert.Equal(0, starter.formationRow);
        Assert.Equal(1, hired.formationRow);

        // Swapping slot 0 moves its hero down. The roster, the adventure party, the first battle
        // slot and the formation rows all follow the new order.
        slots[0].SwapMe();

        Assert.Equal(new[] { hired, starter }, GM.player.heroes);
        Assert.Same(hired, slots[0].hero);
        Assert.Equal(new[] { hired, starter }, GM.adventureMgr.adventureParty.heroes);
        Assert.Same(hired, GM.exploreUI.heroBattleSlots[0].character);
        Assert.Equal(0, hired.formationRow); // the default formation puts the first slot in front
        Assert.Equal(1, starter.formationRow);
        // After the swap, the test expects slot 1's swap button to be off.
        Assert.False(slots[1].swapButton.interactable);
    }

    [Fact]
    public void TheHeroTickHealsRunsDownEffectsResurrectsAndGivesActivityXp()
    {
        GameManager GM = Start();
        Hero hero = GM.player.heroes[0];
        Stat hp = hero.GetStat(Stats.maxHP);
        // The hero takes 30 damage, gets a 1.2 damage buff for 20 seconds and receives a 20-second
        // regen effect.
        hero.TakeDamage(30, 0, DamageSource.statusEffect, GM);
        hero.AddBuff(new Buff(GlobalModTypes.damage, 1.2, 20, 0, EffectSource.combatRoamer), GM);
        hero.ApplyStatusEffect(new StatusEffect(StatusEffects.regen, 20, false), 0, GM);
        double hurt = hp.amountLeft;

        // After 2 seconds HP has risen and the buff has between 17 and 19 seconds left.
        EngineHost.Run(2);
        Assert.True(hp.amountLeft > hurt);
        Assert.InRange(hero.buffs[0].buffDuration, 17, 19);
        // After 31 seconds in all, HP is full to six decimal places and the buff and effect are
        // gone, but no adventure experience has been given yet.
        EngineHost.Run(29);
        Assert.Equal(hp.calculatedValue, hp.amountLeft, 6);
        Assert.Empty(hero.buffs);
        Assert.Empty(hero.statusEffects);
        Assert.Equal(0, hero.GetActivityProgress(Activities.adventure).exp);
        // After 61 seconds in all, the hero has some adventure experience.
        EngineHost.Run(30);
        Assert.True(hero.GetActivityProgress(Activities.adventure).exp > 0);

        GM.adventureMgr.selectedMap = GM.player.maps.GetMap(MapType.overworld, 1);
        GM.adventureMgr.ExploreMapButtonClick();
        hero.Die(GM, null);
        int waited = 0;
        // The loop waits in one-second steps, up to 400 seconds, while the hero is dead; waited
        // counts the seconds spent.
        for (; waited < 400 && hero.status == CombatStatus.dead; waited++) RunPlaying(GM, 1);
        Assert.NotEqual(CombatStatus.dead, hero.status);
        Assert.True(waited >= 29, "rezzed after " + waited + " s"); // no sooner than its timer
        Assert.Equal(hp.calculatedValue, hp.amountLeft, 6);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HiringPaysTheLoweredCostAndTheHeroJoinsWithTheNextId()
    {
        GameManager GM = Start();
        BuildTavern(GM);
        // The tavern shows one active button for each hero in the pool.
        Assert.Equal(GM.player.availableHeroes.Count, GM.tavern.heroSlotContainer.GetComponentsInChildren<UnityEngine.UI.Button>().Count(b => b.gameObject.activeSelf));
        GM.tavern.SelectHero(1);
        Hero hero = GM.tavern.selectedHero;
        // The cost is the ceiling of 100 times (rarity index + 1) squared times the hire-cost
        // modifier. Rarity index 1 with a modifier of 1 gives 100 × 4 = 400.
        double cost = System.Math.Ceiling(100 * System.Math.Pow((int)hero.heroRarity + 1, 2) * GM.GetGlobalModValue(GlobalModTypes.heroHireCost));
        Assert.Equal(cost.ToString("n0"), GM.tavern.hireCostText.text);
        double mullets = GM.player.GetResource(ResourceType.mullets).amount;
        // The hire must take the next hero id and advance the counter by one.
        int nextId = GM.player.nextHeroID;

        GM.tavern.HireHero();

        Assert.Same(hero, GM.player.heroes[1]);
        Assert.DoesNotContain(hero, GM.player.availableHeroes);
        Assert.Equal(nextId, hero.id);
        Assert.Equal(nextId + 1, GM.player.nextHeroID);
        // The mullets must drop by exactly the cost, to six decimal places, and the count then
        // shows "2 / 3".
        Assert.Equal(mullets - cost, GM.player.GetResource(ResourceType.mullets).amount, 6);
        Assert.Equal(Activities.idle, hero.activity);
        Assert.Equal("2 / 3", GM.tavern.heroCountText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NewHeroesArriveAtTheTavernOverTimeAndTheOfflineSummaryCountsThem()
    {
        GameManager GM = Start();
        BuildTavern(GM);
        // A new tavern shows "3h 59m" until its next refresh.
        float wait = GM.tavern.GetRefreshTime();
        Assert.Equal("3h 59m", GM.tavern.refreshTimerText.text);
        Hero[] first = GM.player.availableHeroes.ToArray();

        // Reloading with 60 seconds more than the refresh time runs at least one refresh offline.
        GameManager loaded = GM.ReloadThroughTitle(wait + 60);

        // The summary reports 4 new heroes, and none of them shares an id with the earlier pool.
        Assert.Equal("4 new heroes arrived", loaded.offlineProgress.tavernResults.text);
        Assert.Equal(4, loaded.player.availableHeroes.Count);
        Assert.DoesNotContain(loaded.player.availableHeroes, h => first.Any(f => f.id == h.id));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HiringIsRefusedWhenTheRosterIsFullOrTheCostCannotBePaid()
    {
        GameManager GM = Start();
        BuildTavern(GM, 90); // 10 + 90 less the tavern's 50: short of any hire, which costs 100 and up
        GM.tavern.SelectHero(0);
        // 50 mullets cannot pay any hire, so the button is disabled and HireHero changes neither
        // the roster nor the mullets.
        Assert.Equal(50, GM.player.GetResource(ResourceType.mullets).amount);
        Assert.False(GM.tavern.hireButton.interactable);
        GM.tavern.HireHero();
        Assert.Single(GM.player.heroes);
        Assert.Equal(50, GM.player.GetResource(ResourceType.mullets).amount);

        GM.player.GainResource(ResourceType.mullets, 10000, GM);
        Hire(GM);
        Hire(GM);
        // After two hires the roster reaches its maximum of 3, so a further hire is refused and
        // the pool and mullets stay the same.
        Assert.Equal(3, GM.heroMgr.maxHeroes);
        GM.tavern.SelectHero(0);
        Assert.False(GM.tavern.hireButton.interactable);
        double mullets = GM.player.GetResource(ResourceType.mullets).amount;
        int pool = GM.player.availableHeroes.Count;
        GM.tavern.HireHero();
        Assert.Equal(3, GM.player.heroes.Count);
        Assert.Equal(pool, GM.player.availableHeroes.Count);
        Assert.Equal(mullets, GM.player.GetResource(ResourceType.mullets).amount);
    }

    [Fact]
    public void AClassChangeAppliesTheClassAndThenWaitsOutItsCooldown()
    {
        GameManager GM = Start();
        Hero hero = GM.player.heroes[0];
        // Each pass grants only the experience missing to the next class level.
        while (hero.currentClass.level < 3) // class level 3 of the first class unlocks classes 1-4
            hero.currentClass.GainClassExp(hero.currentClass.expNext - hero.currentClass.exp, hero, GM);
        EngineHost.Find<PlotPanel>().CloseBox();
        HeroesTab(GM)[0].ShowMyDetails();
        GM.heroMgr.SwitchHeroDetailsPanel("class");
        ClassSlot[] slots = GM.heroMgr.classManager.classSlots;
        Assert.False(slots[0].compareClassButton.interactable); // the current class
        Assert.False(slots[5].compareClassButton.interactable); // still locked
        double strength = hero.GetStat(Stats.strength).calculatedValue;

        // Slot 2 is unlocked and not the current class, so the change is allowed.
        slots[2].CompareClass();
        Assert.True(GM.heroMgr.classManager.changeClassButton.interactable);
        GM.heroMgr.classManager.ChangeClass();

        // The class id, class data, attack stat and header sprite all follow the change, and
        // strength falls.
        Assert.Equal(2, hero.currentClassID);
        Assert.Equal(2, hero.currentClassData.id);
        Assert.Equal(ClassDB.GetClass(2).damageStat, hero.attackStat);
        Assert.True(hero.GetStat(Stats.strength).calculatedValue < strength);
        Assert.Equal("2", GM.heroMgr.classHeaderImage.sprite.name);

        slots[0].CompareClass(); // back to level 3 of the first class: too soon
        Assert.False(GM.heroMgr.classManager.changeClassButton.interactable);
        GM.heroMgr.classManager.ChangeClass();
        Assert.Equal(2, hero.currentClassID);
        // After 301 seconds the cooldown has passed, so going back to the first class succeeds.
        EngineHost.Run(301);
        slots[0].CompareClass();
        GM.heroMgr.classManager.ChangeClass();
        Assert.Equal(0, hero.currentClassID);
        Assert.NotEqual(0, hero.equippedSkills[0].id); // its default skill comes with class level 2
        Assert.Empty(EngineHost.Errors);
    }
}
