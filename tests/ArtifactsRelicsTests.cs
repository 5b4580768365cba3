/*
 * Drives a new game through the same calls a player's buttons make and checks the artifact and
 * relic systems. Built opens the fortress, funds and constructs one building, then runs the clock
 * until it is done. Each test then works the artifact or relic manager: selecting, loading,
 * upgrading, assigning workers, activating or equipping. It asserts the resulting state, label
 * text and button interactivity. Some tests reload through the title screen with offline seconds
 * so charge builds up; a reload returns a new GameManager, so the managers must be fetched again.
 * Every test ends by requiring that the engine logged no errors.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Artifacts, chargers, the artifactory's upgrade nodes and workers, and relics, played as a user would.
public class ArtifactsRelicsTests
{
    // A new game whose fortress is open, with the artifactory (25) or the reliquary (50) built for mullets.
    static GameManager Built(int building)
    {
        // A new game opens on a story box that must be closed before other panels take input.
        GameManager GM = Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        // Unlocking the fortress can raise another story box a moment later, so the clock runs 1.5
        // s and that box is closed only if one appeared.
        GM.player.fortress.UnlockFortress(GM);
        EngineHost.Run(1.5f);
        EngineHost.Find<PlotPanel>()?.CloseBox();
        GM.fortressMgr.ActivateTab();
        // This pays for construction; the tests later reason about what is left after the build.
        GM.player.GainResource(ResourceType.mullets, 10000, GM);
        GM.fortressMgr.GetBuildingSlot(building).PressManageButton();
        GM.fortressMgr.StartConstruction();
        // Construction runs on the game clock: 185 s is enough for the artifactory (25), and any
        // other id waits 605 s as for the reliquary (50).
        EngineHost.Run(building == 25 ? 185 : 605);
        return GM;
    }

    /// <summary>
    /// Finds the shelf slot holding the player's red charger; First throws if no slot holds it.
    /// </summary>
    static ArtifactChargerSlot RedCharger(GameManager GM) => GM.artifactMgr.chargingShelfSlots.First(s => s.charger == GM.player.artifactory.GetCharger(ArtifactColor.red));

    /// <summary>
    /// Reads a private instance field by reflection so the tests can reach slot arrays that have no
    /// public accessor; a wrong name makes GetField return null and the call throw.
    /// </summary>
    static T Private<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    static double Mullets(GameManager GM) => GM.player.GetResource(ResourceType.mullets).amount;

    [Fact]
    public void ArtifactChargesInItsChargerThenItsUpgradeIsPaidAndRaisesLevelAndBonus()
    {
        GameManager GM = Built(25);
        ArtifactMgr AM = GM.artifactMgr;
        Assert.True(GM.player.GetFeature(Feature.artifacts).unlocked);
        GM.ChangeTabs(GM.artifactsGroup);
        AM.artifactShelfSlots[0].ShowDetails();
        Artifact brain = AM.selectedArtifact;
        Assert.Equal(80, brain.id);
        Assert.Equal("BRAINZ!", AM.detailsName.text);
        RedCharger(GM).ShowDetails();
        AM.LoadSelectedArtifact();

        // Six offline hours let the loaded artifact charge; the returned GameManager replaces the
        // old one, so AM and brain are looked up again below.
        GM = GM.ReloadThroughTitle(6 * 3600);
        GM.CloseOfflineProgress();
        AM = GM.artifactMgr;
        GM.ChangeTabs(GM.artifactsGroup);
        brain = GM.player.artifactory.GetArtifact(80);
        Assert.True(brain.charge >= brain.chargeForLevel);
        AM.artifactShelfSlots[0].ShowDetails();
        Assert.Equal("Ready to upgrade!", AM.detailsReadyOrNotText.text);
        // Construction spent part of the 10000, so the 10000-mullet upgrade is refused and the
        // artifact stays at level 1, its starting level.
        Assert.True(Mullets(GM) < 10000);
        Assert.False(AM.detailsUpgradeButton.interactable); // it costs 10000 mullets
        AM.UpgradeArtifact();
        Assert.Equal(1, brain.level);

        // No mullets are expected after the 10000-mullet upgrade, so this gain has to stop at the
        // 10000 that the player can hold.
        GM.player.GainResource(ResourceType.mullets, 10000, GM);
        AM.ShowDetailsPanel(brain);
        Assert.True(AM.detailsUpgradeButton.interactable);
        double bonus = brain.GetBonusValue(GM);
        // Charge beyond the level's need carries over: the check below expects charge minus
        // needed. The requirement also grows, from 5 at the start to 8 after this upgrade.
        float charge = brain.charge, needed = brain.chargeForLevel;
        AM.UpgradeArtifact();
        Assert.Equal(2, brain.level);
        Assert.Equal(0, Mullets(GM));
        Assert.True(brain.GetBonusValue(GM) > bonus);
        Assert.Equal(charge - needed, brain.charge, 2);
        Assert.Equal(8, brain.chargeForLevel);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ShelfPagesWrapAndTheFilterHidesUndiscoveredArtifacts()
    {
        GameManager GM = Built(25);
        ArtifactMgr AM = GM.artifactMgr;
        GM.ChangeTabs(GM.artifactsGroup);
        // The shelf slots show 18 artifacts a page: 47 artifacts fill pages of 18, 18 and 11,
        // hence three shelves.
        Assert.Equal("Shelf 1 of 3", AM.currentShelfText.text);
        // Paging back from the first shelf wraps to the last, which shows only the 47 − 36 = 11
        // leftover slots.
        AM.PrevPage();
        Assert.Equal("Shelf 3 of 3", AM.currentShelfText.text);
        Assert.Equal(47 - 36, AM.artifactShelfSlots.Count(s => s.gameObject.activeSelf));
        // Paging forward from the last shelf wraps to the first.
        AM.NextPage();
        Assert.Equal("Shelf 1 of 3", AM.currentShelfText.text);
        AM.NextPage();
        Assert.Equal("Shelf 2 of 3", AM.currentShelfText.text);

        // With undiscovered artifacts hidden, the six that are known fit on one shelf.
        AM.ToggleUnfoundArtifacts();
        Assert.Equal("Shelf 1 of 1", AM.currentShelfText.text);
        Assert.Equal(6, AM.artifactShelfSlots.Count(s => s.gameObject.activeSelf && s.artifact != null));
        Assert.True(AM.hideUndiscoveredArtToggle.isOn);

        // Hiding maxed artifacts removes nothing here, so the count stays six.
        AM.ToggleMaxArtifacts(); // none is at its last level yet
        Assert.True(AM.hideMaxedArtToggle.isOn);
        Assert.Equal(6, AM.artifactShelfSlots.Count(s => s.gameObject.activeSelf));
        // Turning both filters off again restores all three shelves.
        AM.ToggleUnfoundArtifacts();
        AM.ToggleMaxArtifacts();
        Assert.Equal("Shelf 1 of 3", AM.currentShelfText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ChargersChargeOverRunStoreLevelUpDischargeAndEject()
    {
        GameManager GM = Built(25);
        ArtifactMgr AM = GM.artifactMgr;
        GM.ChangeTabs(GM.artifactsGroup);
        ArtifactChargerSlot red = RedCharger(GM);
        AM.artifactShelfSlots[0].ShowDetails();
        red.ShowDetails();
        AM.LoadSelectedArtifact();
        Artifact brain = GM.player.artifactory.GetArtifact(80);
        // Thirty seconds of ticks charge the loaded artifact by a small amount.
        EngineHost.Run(30);
        Assert.True(brain.charge > 0.005f);
        // The fill bar shows charge as a fraction of the level's need; the tick updates it without
        // any call from the test.
        Assert.Equal(brain.charge / brain.chargeForLevel, red.fillBar.fillAmount, 4); // the tick refreshes the slot
        // Ejecting sets the charger's artifactId back to 0 and shows the load button again.
        AM.EjectSelectedArtifact();
        Assert.Equal(0, red.charger.artifactId);
        Assert.True(AM.chargerLoadArtButton.gameObject.activeSelf);

        // After nine offline hours the stored charge stands at 30000, level 0's maximum. A full
        // store is what lets the charger level up.
        GM = GM.ReloadThroughTitle(9 * 3600); // the empty charger stores charge
        GM.CloseOfflineProgress();
        AM = GM.artifactMgr;
        GM.ChangeTabs(GM.artifactsGroup);
        red = RedCharger(GM);
        Assert.Equal(30000, red.charger.storedCharge);
        red.ShowDetails();
        Assert.True(AM.chargerLevelUpButton.interactable);
        // A level-up consumes all stored charge and doubles the maximum storage to 60000.
        AM.LevelUpCharger();
        Assert.Equal(1, red.charger.level);
        Assert.Equal(0, red.charger.storedCharge);
        Assert.Equal(60000, red.charger.GetMaxStorage(GM));

        EngineHost.Run(60);
        float stored = red.charger.storedCharge;
        Assert.True(stored > 50);
        brain = GM.player.artifactory.GetArtifact(80);
        float before = brain.charge;
        AM.artifactShelfSlots[0].ShowDetails();
        red.ShowDetails();
        AM.LoadSelectedArtifact();
        // Discharging empties the store into the loaded artifact. For example, 60 stored must add
        // at least 60 × 0.5 / 3600 × 0.99 ≈ 0.0083 charge; the 0.99 allows for float error.
        AM.DischargeCharge();
        Assert.Equal(0, red.charger.storedCharge);
        Assert.True(brain.charge - before >= stored * 0.5f / 3600 * 0.99f);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ArtifactUpgradeNodesSpendPointsAndWorkersRaiseChargeSpeed()
    {
        GameManager GM = Built(25);
        ArtifactMgr AM = GM.artifactMgr;
        GM.ChangeTabs(GM.artifactsGroup);
        AM.artifactShelfSlots[0].ShowDetails();
        RedCharger(GM).ShowDetails();
        AM.LoadSelectedArtifact();
        // Ejecting at once leaves the charger empty, so the nine offline hours go into its store
        // and fill it.
        AM.EjectSelectedArtifact();
        GM = GM.ReloadThroughTitle(9 * 3600);
        GM.CloseOfflineProgress();
        AM = GM.artifactMgr;
        GM.ChangeTabs(GM.artifactsGroup);
        RedCharger(GM).ShowDetails();
        AM.LevelUpCharger(); // a charger level is an upgrade point
        AM.ShowFeatureOverlay();
        Assert.Equal("1", AM.currentUpgPointsText.text);

        // The nodes come back in hierarchy order; node 1 stays locked until node 0 is bought.
        FeatureUpgradeNode[] nodes = AM.upgradeNodeContainer.GetComponentsInChildren<FeatureUpgradeNode>();
        Assert.False(nodes[1].upgrade.unlocked);
        // UpgradeConfirmation only selects the node; ConfirmAction spends the point and levels it.
        nodes[0].UpgradeConfirmation();
        Assert.Same(nodes[0], AM.selectedUpgNode);
        AM.ConfirmAction();
        Assert.Equal(1, nodes[0].upgrade.level);
        // Node 0 is feature upgrade 100, and its first level sets the value to 1.05.
        Assert.Equal(1.05f, GM.player.artifactory.GetFeatureUpgrade(100).value, 4);
        Assert.True(nodes[1].upgrade.unlocked);
        Assert.Equal(0, AM.availableUpgPoints);

        // Workers must be unlocked before ChangeWorkerAmount accepts any.
        GM.UnlockWorkers();
        double speed = AM.allChargeSpeedMult;
        AM.ChangeWorkerAmount(1);
        Assert.Equal(1, AM.artifactFeature.assignedWorkers);
        Assert.Equal("1", AM.workersText.text);
        Assert.True(AM.allChargeSpeedMult > speed);
        AM.ChangeWorkerAmount(-1);
        Assert.Equal(0, AM.artifactFeature.assignedWorkers);
        // Removing the worker brings the multiplier back to its earlier value, to six digits.
        Assert.Equal(speed, AM.allChargeSpeedMult, 6);
        // A second ShowFeatureOverlay call hides the overlay, so the method toggles it.
        AM.ShowFeatureOverlay();
        Assert.False(AM.featureOverlayPanel.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ArtifactActionsAreRefusedWithoutChargeStorageTargetPointsOrWorkers()
    {
        GameManager GM = Built(25);
        ArtifactMgr AM = GM.artifactMgr;
        GM.ChangeTabs(GM.artifactsGroup);
        ArtifactChargerSlot red = RedCharger(GM);
        red.ShowDetails();
        // With nothing stored, the level-up button is disabled and a direct call changes nothing.
        Assert.False(AM.chargerLevelUpButton.interactable);
        AM.LevelUpCharger(); // the storage is not full
        Assert.Equal(0, red.charger.level);
        AM.LoadSelectedArtifact(); // no artifact picked
        Assert.Equal(0, red.charger.artifactId);

        AM.artifactShelfSlots[0].ShowDetails();
        // A new artifact has no charge, so its label names the whole need of 5.00 and no upgrade
        // cost is shown.
        Assert.StartsWith("Needs 5.00 more charge!", AM.detailsReadyOrNotText.text);
        Assert.False(AM.detailsUpgradeCostBox.gameObject.activeSelf);

        FeatureUpgradeNode node = AM.upgradeNodeContainer.GetComponentsInChildren<FeatureUpgradeNode>()[0];
        // Without points the node is not selected. Even forcing the confirmation box open and
        // confirming leaves its level at 0, so ConfirmAction checks the points itself.
        node.UpgradeConfirmation(); // no points
        Assert.NotSame(node, AM.selectedUpgNode);
        AM.ShowUpgradeConfirmationBox(node);
        AM.ConfirmAction();
        Assert.Equal(0, node.upgrade.level);

        AM.ChangeWorkerAmount(1); // no workers yet
        Assert.Equal(0, AM.artifactFeature.assignedWorkers);
        GM.UnlockWorkers();
        // Five requests assign only three, the workers available after unlocking; five removals
        // stop at zero.
        for (int i = 0; i < 5; i++) AM.ChangeWorkerAmount(1);
        Assert.Equal(3, AM.artifactFeature.assignedWorkers);
        for (int i = 0; i < 5; i++) AM.ChangeWorkerAmount(-1);
        Assert.Equal(0, AM.artifactFeature.assignedWorkers);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void RelicsActivateOnAFreePedestalTriggerAndProduceOverRunAndCoolDownWhenDeactivated()
    {
        GameManager GM = Built(50);
        RelicMgr RM = GM.relicMgr;
        // The finished reliquary unlocks relics with two of them, ids 1 and 2.
        Assert.True(GM.player.GetFeature(Feature.relics).unlocked);
        Assert.Equal(2, GM.player.reliquary.relics.Count);
        GM.ChangeTabs(GM.relicGroup);
        RelicSlot[] shelf = Private<RelicSlot[]>(RM, "inactiveSlots");
        Relic comb = GM.player.reliquary.GetRelic(1), club = GM.player.reliquary.GetRelic(2);

        shelf[0].ShowDetails();
        Assert.Same(comb, RM.selectedRelic);
        // ActivateRelic only opens a confirmation that names the relic; ConfirmAction places it on
        // the pedestal.
        RM.ActivateRelic();
        Assert.Contains("Activate " + comb.GetData().name, RM.confirmationText.text);
        RM.ConfirmAction();
        Assert.True(comb.active);
        Assert.Same(comb, RM.activeSlots[0].relic);
        // Once the comb moves to the pedestal, the shelf shifts and the club takes slot 0.
        Assert.Same(club, shelf[0].relic);
        shelf[0].ShowDetails();
        RM.ActivateRelic();
        // The only pedestal is taken, so confirming a second activation leaves the club inactive.
        RM.ConfirmAction(); // one pedestal only
        Assert.False(club.active);

        double mullets = Mullets(GM);
        // A little over an hour lets the active comb trigger once, for 50 mullets; the club on the
        // shelf never triggers.
        EngineHost.Run(3620);
        Assert.Equal(1, comb.triggers);
        Assert.Equal(mullets + 50, Mullets(GM));
        Assert.Equal(0, club.triggers);

        // an hour of the reliquary running earns an upgrade point
        RM.ToggleOverlay();
        // ToggleOverlay opened the panel; the hour of running gave exactly one point.
        Assert.Equal(1, RM.availableUpgPoints);
        FeatureUpgradeNode[] nodes = RM.upgradeNodeContainer.GetComponentsInChildren<FeatureUpgradeNode>();
        nodes[0].UpgradeConfirmation();
        RM.ConfirmAction();
        Assert.Equal(1, nodes[0].upgrade.level);
        Assert.True(nodes[1].upgrade.unlocked);
        // Buying node 0 raises the relic feature's XP gain to 1.1 and unlocks node 1.
        Assert.Equal(1.1, RM.relicFeatureXpGain, 4);
        // Called a second time, ToggleOverlay closes the panel.
        RM.ToggleOverlay();

        GM.UnlockWorkers();
        double cycle = RM.relicTriggerCycleBonus;
        RM.AdjustWorkers(1);
        Assert.Equal(1, RM.relicFeature.assignedWorkers);
        Assert.True(RM.relicTriggerCycleBonus > cycle);
        RM.AdjustWorkers(-1);
        Assert.Equal(0, RM.relicFeature.assignedWorkers);

        // Deactivating, once confirmed, starts the activation cooldown at its full length.
        RM.activeSlots[0].FastDeactivate();
        RM.ConfirmAction();
        Assert.False(comb.active);
        Assert.Equal(comb.GetActivationCooldown(GM), comb.activeCooldown);
        Assert.True(comb.activeCooldown > 0);
        Assert.Equal(0, RM.CurrentActive());
        RM.ShowDetailsPanel(comb);
        RM.ActivateRelic();
        // While the cooldown runs, a confirmed activation is refused.
        RM.ConfirmAction(); // still cooling down
        Assert.False(comb.active);
        float cooldown = comb.activeCooldown;
        // The tick lowers the cooldown over 30 s of play.
        EngineHost.Run(30);
        Assert.True(comb.activeCooldown < cooldown);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void RelicEquipsOnAHeroThenUnequipsWithACooldownAndEquippedOrActiveRelicsStayApart()
    {
        GameManager GM = Built(50);
        Inventory inv = GM.inventoryMgr;
        Hero hero = GM.player.heroes[0];
        Relic comb = GM.player.reliquary.GetRelic(1), club = GM.player.reliquary.GetRelic(2);
        inv.ShowInventory(hero);
        inv.ShowRelicPanel();
        RelicSlot[] bag = Private<RelicSlot[]>(inv, "relicSlots");
        Assert.Same(comb, bag[0].relic);

        // FastEquip puts the inventory in "equip" mode; ConfirmRelicEquip commits it, and hero's
        // equippedRelicID becomes the comb's id 1.
        bag[0].FastEquip();
        Assert.Equal("equip", inv.confirmationMode);
        inv.ConfirmRelicEquip();
        Assert.Equal(1, hero.equippedRelicID);
        Assert.Same(hero, comb.assignedHero);
        Assert.Same(comb, Private<RelicSlot>(inv, "equippedRelicSlot").relic);

        RelicMgr RM = GM.relicMgr;
        RM.ShowDetailsPanel(club);
        RM.ActivateRelic();
        RM.ConfirmAction();
        Assert.True(club.active);
        // The inventory is reopened with the club now active, and the equip is tried from bag slot
        // 1.
        inv.ShowInventory(hero);
        bag[1].FastEquip();
        // An active relic cannot be equipped, so the hero keeps the comb and the club has no hero.
        inv.ConfirmRelicEquip(); // active: not for a hero
        Assert.Equal(1, hero.equippedRelicID);
        Assert.Null(club.assignedHero);
        RM.ShowDetailsPanel(comb);
        RM.ActivateRelic();
        // An equipped relic cannot be activated either, so the two states never overlap.
        RM.ConfirmAction(); // equipped: not for a pedestal
        Assert.False(comb.active);

        // Unequipping also asks first, in "unequip" mode, naming the relic. Confirming clears the
        // hero's slot and starts the equip cooldown.
        Private<RelicSlot>(inv, "equippedRelicSlot").UnequipRelic();
        Assert.Equal("unequip", inv.confirmationMode);
        Assert.Contains(comb.GetData().name, Private<TMPro.TextMeshProUGUI>(inv, "confirmationText").text);
        inv.ConfirmRelicEquip();
        Assert.Equal(0, hero.equippedRelicID);
        Assert.Null(comb.assignedHero);
        Assert.Equal(comb.GetEquipCooldown(GM), comb.equipCooldown);
        Assert.True(comb.equipCooldown > 0);
        Assert.Empty(EngineHost.Errors);
    }
}
