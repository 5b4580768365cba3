/*
 * Drives hero progression through the same handlers a click would call: talents, skills and
 * loadouts, the trial and reinmulletation, and dojo training. Each test starts a fresh game with
 * its plot boxes closed. Helpers then grant exactly the experience each hero or class level needs
 * and open the hero details panel on a named tab. The tests press buttons in order and assert on
 * hero state, panel text and whether buttons are interactable. Some tests reload through the title
 * screen to check saved state and offline time, and every test ends by expecting no engine errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Talents, skills and loadouts, the trial and reinmulletation, dojo training: each job through the handlers a click calls.
public class HeroProgressionTests
{
    /// <summary>
    /// Closes the open plot box and then runs the engine 1.2 seconds, repeating while a box is
    /// open, so a box that appears right after another closes is also dismissed before returning.
    /// </summary>
    static void CloseBoxes(GameManager GM)
    {
        while (GM.plotBoxOpen) { EngineHost.Find<PlotPanel>().CloseBox(); EngineHost.Run(1.2f); }
    }

    // Time passes in play: plot boxes are closed as they come, until done() or the time runs out.
    static void PlayFor(GameManager GM, float seconds, Func<bool> done = null)
    {
        // Time advances in 2-second steps, so the total rounds up to a multiple of 2; PlayFor(GM,
        // 10) runs five steps. done is checked before each step, so if it is already true nothing
        // runs.
        for (float t = 0; t < seconds && (done == null || !done()); t += 2) { CloseBoxes(GM); EngineHost.Run(2); }
    }

    /// <summary>
    /// Each test begins with the opening plot boxes already closed, so later clicks start from a
    /// screen with no box open.
    /// </summary>
    static GameManager NewGame()
    {
        GameManager GM = Play.NewGame();
        CloseBoxes(GM);
        return GM;
    }

    /// <summary>
    /// Selects the hero whose HeroManagerSlot is at index in the panel's child order, then switches
    /// the details panel to the tab named by the string, such as "talents" or "skills".
    /// </summary>
    static void ShowHeroDetails(GameManager GM, int index, string panel)
    {
        GM.heroMgr.heroPanel.GetComponentsInChildren<HeroManagerSlot>()[index].ShowMyDetails();
        GM.heroMgr.SwitchHeroDetailsPanel(panel);
    }

    /// <summary>
    /// Passing true includes inactive children, so talent slots that are hidden are found as well.
    /// </summary>
    static TalentSlot[] TalentSlots(GameManager GM) => GM.heroMgr.talentManager.upgradesContainer.GetComponentsInChildren<TalentSlot>(true);

    // Talents open in world 3, where the game unlocks them and resets every hero's talents.
    static Hero UnlockTalents(GameManager GM, int levels)
    {
        // The talents are unlocked and every hero's talents are reset, as world 3 does. With
        // levels at 0 the first hero keeps only its starting talent points.
        GM.player.Unlock(Unlocks.talents);
        foreach (Hero hero in GM.player.heroes) hero.ResetAllTalents(GM, false);
        Hero h = GM.player.heroes[0];
        // Each pass gives exactly h.expNext, which is one level per iteration; ten passes give ten
        // levels' worth of talent points.
        for (int i = 0; i < levels; i++) h.GainExp(h.expNext, GM, true);
        return h;
    }

    static Hero LearnClassSkills(GameManager GM, int classLevels)
    {
        Hero h = GM.player.heroes[0];
        // Each pass grants the experience for one class level and then closes any plot box the
        // level-up opened.
        for (int i = 0; i < classLevels; i++) { h.currentClass.GainClassExp(h.currentClass.expNext, h, GM); CloseBoxes(GM); }
        return h;
    }

    [Fact]
    public void TalentPointsBuyTalentLevelsAndAResetRefundsThem()
    {
        GameManager GM = NewGame();
        Hero h = UnlockTalents(GM, 10);
        TalentSlot[] slots = TalentSlots(GM);
        ShowHeroDetails(GM, 0, "talents");
        TalentManager tm = GM.heroMgr.talentManager;

        // Selecting talent 1000 and finding the upgrade button enabled shows that ten levels'
        // points cover its first level.
        slots.First(s => s.slotID == 1000).ClickTalent();
        Assert.True(tm.upgradeTalentButton.interactable);
        tm.UpgradeSelectedTalent();
        Assert.Equal(1, h.GetTalent(1000).level);
        Assert.True(h.GetTalent(1000).calculatedValue > 1);
        Assert.Equal(0, h.GetTalent(1010).level); // its requirement is met, so it unlocks
        int used = h.talentPointsUsed;
        Assert.True(used > 0);

        // QuickLevel buys a level straight from the slot, without selecting the talent and
        // pressing the upgrade button.
        slots.First(s => s.slotID == 1010).QuickLevel();
        Assert.Equal(1, h.GetTalent(1010).level);
        Assert.True(h.GetTalent(1010).calculatedValue > 1);
        Assert.True(h.talentPointsUsed > used);
        // The points shown are earned minus used, formatted with "n0" (grouped thousands, no
        // decimals).
        Assert.Equal((h.talentPointsEarned - h.talentPointsUsed).ToString("n0"), tm.pointsAvailableText.text);

        EngineHost.Run(1.2f);
        Assert.False(tm.resetPointsButton.interactable); // the unlock started the reset countdown

        GM = GM.ReloadThroughTitle(5); // loading sets each hero's class again, which clears the countdown (HeroManager.SetUpOnStartup)
        h = GM.player.heroes[0];
        ShowHeroDetails(GM, 0, "talents");
        EngineHost.Run(1.2f);
        Assert.Equal(1, h.GetTalent(1010).level);
        // After the reload and 1.2 seconds the reset button is enabled, and the bought levels
        // survived the save.
        Assert.True(GM.heroMgr.talentManager.resetPointsButton.interactable);
        // The reset refunds every point: 1000 returns to level 0, and 1010 returns to -1 because
        // the level on 1000 that unlocked it is gone.
        GM.heroMgr.talentManager.ResetTalentPoints();
        Assert.Equal(0, h.talentPointsUsed);
        Assert.Equal(0, h.GetTalent(1000).level);
        Assert.Equal(-1, h.GetTalent(1010).level);
        EngineHost.Run(1.2f);
        // The reset starts the countdown again, so the button is disabled once more.
        Assert.False(GM.heroMgr.talentManager.resetPointsButton.interactable);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TalentsThatAreUnaffordableOrLockedCannotBeBought()
    {
        GameManager GM = NewGame();
        Hero h = UnlockTalents(GM, 0);
        TalentSlot[] slots = TalentSlots(GM);
        ShowHeroDetails(GM, 0, "talents");
        TalentManager tm = GM.heroMgr.talentManager;

        Assert.False(slots.First(s => s.slotID == 1010).talentButton.interactable); // locked until 1000 has a level
        TalentSlot slot = slots.First(s => s.slotID == 1000);
        for (int i = 0; i < 4; i++) slot.QuickLevel(); // buys what the starting points afford
        int level = h.GetTalent(1000).level, used = h.talentPointsUsed;
        Assert.True(level < TalentDB.GetTalentData(1000).maxLevel);

        // This fifth QuickLevel costs more than the points left, so the level and the points used
        // must stay the same.
        slot.QuickLevel();
        Assert.False(tm.upgradeTalentButton.interactable);
        // The shown cost is parsed as a plain integer and must exceed the remaining points, earned
        // minus used.
        Assert.True(int.Parse(tm.upgradeCostText.text) > h.talentPointsEarned - h.talentPointsUsed);
        Assert.Equal(level, h.GetTalent(1000).level);
        Assert.Equal(used, h.talentPointsUsed);

        h.GetTalent(1000).level = TalentDB.GetTalentData(1000).maxLevel; // maxed: its cost reads -1
        // With the talent at its maximum level, QuickLevel must spend nothing.
        slot.QuickLevel();
        Assert.Equal(used, h.talentPointsUsed);

        // a chance talent triggers about as often as its screen shows: the bonus over 1
        Talent dive = h.GetTalent(5070);
        dive.level = 20;
        double chance = dive.GetTalentBonus(h) - 1;
        // 4000 rolls give a hit rate with a standard deviation of at most sqrt(0.25 / 4000), about
        // 0.008. The ±0.05 window is therefore more than six deviations wide.
        int hits = Enumerable.Range(0, 4000).Count(_ => dive.TalentRollSuccess(h));
        Assert.InRange(hits / 4000.0, chance - 0.05, chance + 0.05);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SkillsAreEquippedWithinTheSlotLimitAndLevelInCombat()
    {
        GameManager GM = NewGame();
        // Six class levels give the hero enough skills to fill and overflow the equipped slots.
        Hero h = LearnClassSkills(GM, 6);
        ShowHeroDetails(GM, 0, "skills");
        SkillManager sm = GM.skillMgr;
        // The equipped count reaching 2 after one EquipSkill means one skill was already equipped
        // beforehand.
        Assert.Equal(2, sm.maxEquippedSkills);

        sm.skillSlots[0].ClickSkillButton();
        Skill first = sm.selectedSkill;
        sm.EquipSkill();
        Assert.Equal(2, h.equippedSkills.Count);
        Assert.Contains(first, h.equippedSkills);

        // Both of the two slots are now full, so the test expects the button to be off and
        // EquipSkill to add nothing, leaving the skill now selected from slot 0 unequipped.
        sm.skillSlots[0].ClickSkillButton();
        Assert.False(sm.equipSkillButton.interactable);
        sm.EquipSkill();
        Assert.Equal(2, h.equippedSkills.Count);
        Assert.DoesNotContain(sm.selectedSkill, h.equippedSkills);

        // Unequipping frees a slot, but the skill stays among the learned ones. The next step
        // finds first again by its skill slot and re-equips it.
        sm.equippedSkillSlots[1].UnequipSkill();
        Assert.Single(h.equippedSkills);
        Assert.Contains(first, h.skills);

        sm.skillSlots.First(s => s.skill == first).ClickSkillButton();
        sm.EquipSkill();
        // Exploring overworld map 1 puts the hero into combat. PlayFor stops early once any
        // equipped skill passes level 1, or after 2400 seconds.
        GM.mapSelectionMgr.ShowMapDetails(GM.player.maps.GetMap(MapType.overworld, 1), true);
        GM.adventureMgr.ExploreMapButtonClick();
        PlayFor(GM, 2400, () => h.equippedSkills.Any(s => s.level > 1));

        Assert.Contains(h.equippedSkills, s => s.level > 1);
        // Every equipped skill must have gained experience, not only the one that levelled.
        Assert.All(h.equippedSkills, s => Assert.True(s.exp > 0));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ASavedLoadoutComesBack()
    {
        GameManager GM = NewGame();
        Hero h = LearnClassSkills(GM, 6);
        ShowHeroDetails(GM, 0, "skills");
        SkillManager sm = GM.skillMgr;
        sm.skillSlots[0].ClickSkillButton();
        sm.EquipSkill();
        // The ids are captured in their equipped order, because the later Assert.Equal compares
        // the sequences in order.
        int[] saved = h.equippedSkills.Select(s => s.id).ToArray();

        sm.ShowLoadoutPanel();
        // Loadout slot 1 is selected before saving, so the current skills go into that slot.
        sm.SlotButtonPressed(1);
        sm.SaveCurrentSkillsToLoadout();
        sm.equippedSkillSlots[1].UnequipSkill();
        // The s.skill != null filter skips empty skill slots; the first skill not in the saved set
        // replaces the removed one.
        sm.skillSlots.First(s => s.skill != null && !saved.Contains(s.skill.id)).ClickSkillButton();
        sm.EquipSkill();
        Assert.NotEqual(saved, h.equippedSkills.Select(s => s.id));

        // Pressing slot 2 and then slot 1 reselects slot 1 before loading it, so the restore reads
        // the saved loadout.
        sm.SlotButtonPressed(2);
        sm.SlotButtonPressed(1);
        sm.ReplaceSkillsWithLoadout();
        Assert.Equal(saved, h.equippedSkills.Select(s => s.id));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheTrialTakesTheSelectedHeroAloneAndFleeingPutsTheOthersBack()
    {
        GameManager GM = NewGame();
        // The tavern is unlocked directly and given 1000 mullets so the first candidate can be
        // hired without building it.
        GM.player.GetFeature(Feature.tavern).Unlock(GM);
        GM.tavern.SetUpOnStartup();
        GM.player.GainResource(ResourceType.mullets, 1000, GM);
        GM.tavern.ShowTavernPanel();
        GM.tavern.SelectHero(0);
        GM.tavern.HireHero();
        Hero h = GM.player.heroes[0], other = GM.player.heroes[1];
        // Slot 1 holds the hired hero. SetHeroActivity returns true and adds it to the adventure
        // party with the starter.
        GM.heroMgr.heroPanel.GetComponentsInChildren<HeroManagerSlot>()[1].ShowMyDetails();
        Assert.True(GM.heroMgr.SetHeroActivity(Activities.adventure));
        Assert.Equal(2, GM.adventureMgr.adventureParty.heroes.Count);

        GM.player.Unlock(Unlocks.prestige); // as the Prestige Sanctum's completion does
        GM.presitgeMgr.SetupOnStartup();
        GM.heroMgr.ShowPrestigePanel();
        // The prestige panel opens on the first hero, which is the one sent into the trial.
        Assert.Same(h, GM.presitgeMgr.selectedHero);
        GM.presitgeMgr.ShowEnterTrialPanel();
        GM.presitgeMgr.EnterTrial();

        Assert.Equal(MapType.trial, GM.adventureMgr.curMap.mapType);
        // The trial party holds only the selected hero, while the other waits with the
        // waitingForTrial activity.
        Assert.Equal(new[] { h }, GM.adventureMgr.adventureParty.heroes);
        Assert.Equal(Activities.waitingForTrial, other.activity);
        Assert.Equal(1, h.metrics.GetMetricValue(MetricType.trialAttempts));
        // Five 2-second steps run inside the trial before fleeing.
        PlayFor(GM, 10);

        // Fleeing and exiting the dungeon returns the waiting hero to the adventure party, and the
        // trial counts as not completed.
        GM.dungeonMgr.ConfirmFlee();
        GM.dungeonMgr.ExitDungeon();
        Assert.Equal(Activities.adventure, other.activity);
        Assert.Contains(other, GM.adventureMgr.adventureParty.heroes);
        Assert.Equal(0, h.metrics.GetMetricValue(MetricType.trialComplete));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AHeroWhoWonTheTrialIsReinmulletatedWithTheBoughtUpgrades()
    {
        GameManager GM = NewGame();
        Hero h = GM.player.heroes[0];
        // Sixty hero levels and twenty class levels give points to spend and class points to
        // reset.
        for (int i = 0; i < 60; i++) h.GainExp(h.expNext, GM, true);
        LearnClassSkills(GM, 20);
        GM.player.Unlock(Unlocks.prestige); // as the Prestige Sanctum's completion does
        GM.presitgeMgr.SetupOnStartup();
        PresitgeMgr pm = GM.presitgeMgr;
        GM.heroMgr.ShowPrestigePanel();
        PrestigeUpgradeBox box = pm.statUpgBoxes.First(b => b.upgradeType == PrestigeUpgradeType.strength);
        pm.ChangeHero(0);
        // Before the trial is won, the reinmulletate button is hidden.
        Assert.False(pm.reinmulletateButton.gameObject.activeSelf);
        box.AddLevel();
        Assert.Equal(0, box.currentLevelsSelected); // no points before the trial is won

        // The hero takes the trial, as often as it takes to win it.
        for (int attempt = 0; attempt < 8 && h.metrics.GetMetricValue(MetricType.trialComplete) <= 0; attempt++)
        {
            // Each attempt runs with automation on for up to 6000 seconds, until the trial map
            // closes whether it is won or lost. The loop stops after 8 attempts or once a
            // completion is recorded.
            pm.ShowEnterTrialPanel();
            pm.EnterTrial();
            GM.dungeonMgr.ToggleAutomation(1);
            PlayFor(GM, 6000, () => GM.adventureMgr.curMap == null);
        }
        Assert.Equal(1, h.metrics.GetMetricValue(MetricType.trialComplete));

        // Reopening the window refreshes the panel for the won trial. The remaining points then
        // come from the hero's levels alone.
        pm.ActivateWindow();
        Assert.Same(h, pm.selectedHero);
        Assert.True(pm.reinmulletateButton.gameObject.activeSelf);
        double levelPoints = pm.remainingPoints;
        Assert.True(levelPoints > 0);

        // the passive's last level may pass its maximum: it is paid for all the same
        HeroPassiveData passive = HeroPassiveData.GetHeroPassiveData(h.passiveAbility.passiveType);
        // The passive value is set half a level's increase below its highest value, so one more
        // level passes the maximum and a second is refused.
        h.passiveAbility.value = passive.GetHighestPossibleValue(h.heroRarity) - passive.GetPerLevelPassiveIncrease(h.heroRarity) / 2;
        pm.ChangeHero(0);
        pm.passiveUpgBox.AddLevel();
        pm.passiveUpgBox.AddLevel(); // room for one level only
        Assert.Equal(1, pm.passiveUpgBox.currentLevelsSelected);
        // The test expects that one passive level to cost 5 points; removing it restores the
        // earlier remaining points exactly.
        Assert.Equal(5, pm.currentlySpent);
        pm.passiveUpgBox.RemoveLevel();
        Assert.Equal(levelPoints, pm.remainingPoints);
        // Turning on the class reset adds its class points, so the total becomes the level points
        // plus classPointsGainedFromPrestige.
        pm.ChangeResetOnOff("class");
        Assert.True(pm.classPointsGainedFromPrestige > 0);
        double points = pm.remainingPoints;
        Assert.Equal(levelPoints + pm.classPointsGainedFromPrestige, points);

        // Three adds and one remove leave 2 strength levels, which the test expects to cost 21
        // points in all.
        box.AddLevel(); box.AddLevel(); box.AddLevel(); box.RemoveLevel();
        Assert.Equal(2, box.currentLevelsSelected);
        Assert.Equal(21, pm.currentlySpent);
        pm.ShowPrestigeConfirmPanel();
        pm.ReinmulletateHero();

        // The hero and its class both restart at level 1 and keep the bought strength level 2. The
        // points left over, the total minus 21, are stored in prestigePoints.
        Assert.Equal(1, h.level);
        Assert.Equal(1, h.currentClass.level);
        Assert.Equal(2, h.GetPrestigeUpgrade(PrestigeUpgradeType.strength).level);
        Assert.Equal(points - 21, h.metrics.GetMetricValue(MetricType.prestigePoints));
        Assert.Equal(1, h.metrics.GetMetricValue(MetricType.timesPrestiged));
        // The completion is cleared, so a further reinmulletation needs another won trial.
        Assert.Equal(0, h.metrics.GetMetricValue(MetricType.trialComplete));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DojoTrainingLevelsTheHeroAndTheTaskWearsAndIsRepaired()
    {
        GameManager GM = NewGame();
        GM.dojoMgr.InitializeDojo(); // as the dojo building's completion does
        GM.ChangeTabs(GM.dojoGroup);
        Hero h = GM.player.heroes[0];
        // Max HP is recorded before training, so the final check can show that dojo levels raised
        // it.
        double hp = h.GetStat(Stats.maxHP).calculatedValue;
        GM.dojoMgr.dojoSlots[0].ShowSelectHeroPanel();
        GM.dojoMgr.dojoHeroSlots[0].SelectThisHero();
        TrainingItem task = GM.player.dojo.trainingItems[0];
        // An assigned hero id on the task, together with the inUse activity, marks the task as
        // taken.
        Assert.Equal(h.id, task.assignedHeroId);
        Assert.Equal(DojoActivity.inUse, task.currentActivity);

        // a hero trains at one task at a time
        GM.dojoMgr.dojoSlots[1].ShowSelectHeroPanel();
        // Picking the same hero for the second task clears it from the first, where id 0 stands
        // for no hero.
        GM.dojoMgr.dojoHeroSlots[0].SelectThisHero();
        Assert.Equal(0, task.assignedHeroId);
        Assert.Equal(h.id, GM.player.dojo.trainingItems[1].assignedHeroId);
        GM.dojoMgr.dojoSlots[1].ShowSelectHeroPanel();
        // RemoveHero clears the task whose hero panel was opened last, here task 1.
        GM.dojoMgr.RemoveHero();
        Assert.Equal(0, GM.player.dojo.trainingItems[1].assignedHeroId);
        GM.dojoMgr.dojoSlots[0].ShowSelectHeroPanel();
        // The hero returns to task 0 for the rest of the test.
        GM.dojoMgr.dojoHeroSlots[0].SelectThisHero();

        // Sixty seconds of play must lower the effort still needed at index 0.
        float left = h.GetDojoProgress(task.id).effortToNextLevelLeft[0];
        EngineHost.Run(60);
        Assert.True(h.GetDojoProgress(task.id).effortToNextLevelLeft[0] < left);

        GM = GM.ReloadThroughTitle(50000); // offline time counts up to 12 hours
        h = GM.player.heroes[0];
        task = GM.player.dojo.trainingItems[0];
        // 50000 seconds is about 13.9 hours, more than the 12-hour cap. Training still brings the
        // hero to dojo level 1 and the task to level 1, after which the task goes into repair.
        Assert.Equal(1, h.GetDojoProgress(task.id).level[0]);
        Assert.Equal(1, task.level);
        Assert.Equal(DojoActivity.repairing, task.currentActivity);
        GM.CloseOfflineProgress();

        // A further 20000 seconds offline finishes the repair. The same hero is back on the task,
        // and max HP is above the recorded value.
        GM = GM.ReloadThroughTitle(20000);
        h = GM.player.heroes[0];
        task = GM.player.dojo.trainingItems[0];
        Assert.Equal(DojoActivity.inUse, task.currentActivity);
        Assert.Equal(h.id, task.assignedHeroId);
        Assert.True(h.GetStat(Stats.maxHP).calculatedValue > hp);
        Assert.Empty(EngineHost.Errors);
    }
}
