/*
 * Plays blessings and factions through the managers' button methods after building the needed
 * progress. WorldsBeaten completes overworld maps 1–6, and ShrineBuilt also opens the fortress and
 * builds building 40. An offering is paid either in a resource or in items, and Have, Cost and
 * Gain take the branch by whether resCost is null. Blessed funds and makes one of the two first
 * offerings; RunOut plays its time out. Between them they cover blessing renewal and expiry,
 * workers, resets, slots unlocked by feature level, and faction fees, experience, gifts and
 * bonuses. Each test ends by asserting that the engine logged no errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Blessings (offerings, active blessings, auto-renew, workers) and factions, played as a user would.
public class BlessingsFactionsTests
{
    /// <summary>
    /// Story boxes appear after a short delay, so the clock runs 1.5 s before any open box is
    /// closed.
    /// </summary>
    static void CloseStory()
    {
        EngineHost.Run(1.5f);
        EngineHost.Find<PlotPanel>()?.CloseBox();
    }

    // A new game whose first six worlds are beaten (offering costs come from their maps; factions make contact).
    static GameManager WorldsBeaten(string name)
    {
        GameManager GM = Play.NewGame(name);
        EngineHost.Find<PlotPanel>().CloseBox();
        for (int level = 1; level <= 6; level++)
        {
            // Each map has to be unlocked before it can be completed; completing it through
            // ConvertToOverworld credits the win as a played battle would.
            Map map = GM.player.maps.GetMap(MapType.overworld, level);
            map.Unlock();
            map.ConvertToOverworld().CompleteMap(GM);
        }
        CloseStory();
        return GM;
    }

    // ... then the fortress opens and the shrine is built, which unlocks blessings.
    static GameManager ShrineBuilt(string name)
    {
        GameManager GM = WorldsBeaten(name);
        GM.player.fortress.UnlockFortress(GM);
        CloseStory();
        // 1500 mullets pay for the shrine, and 250 s of play is enough to finish it.
        GM.player.GainResource(ResourceType.mullets, 1500, GM);
        GM.fortressMgr.GetBuildingSlot(40).PressManageButton();
        GM.fortressMgr.StartConstruction();
        EngineHost.Run(250);
        Assert.True(GM.player.GetFeature(Feature.blessings).unlocked);
        return GM;
    }

    /// <summary>
    /// GetComponentsInChildren keeps hierarchy order, so index 0, 1 or 2 is the first, second or
    /// third slot.
    /// </summary>
    static OfferingSlot[] Offerings(GameManager GM) => GM.blessingMgr.offeringBox.GetComponentsInChildren<OfferingSlot>();
    static BlessingSlot[] BlessingSlots(GameManager GM) => GM.blessingMgr.blessingSlotBox.GetComponentsInChildren<BlessingSlot>();

    /// <summary>
    /// Gives the amount the player holds of the offering's currency: the resource amount, or the
    /// inventory count of that item id in its type.
    /// </summary>
    static double Have(GameManager GM, Blessing b) => b.resCost != null ? GM.player.GetResource(b.resCost.type).amount
        : GM.inventoryMgr.GetItemCountFromInventory(b.itemCost.id, b.itemCost.GetData().type);
    /// <summary>
    /// A resource cost is counted as at least 1, so a cost of 0.4 counts as 1. An item cost is its
    /// quantity.
    /// </summary>
    static double Cost(Blessing b) => b.resCost != null ? Math.Max(1, b.resCost.amount) : b.itemCost.quantity;

    /// <summary>
    /// Gives times × the cost, so after paying once the player keeps times − 1 costs.
    /// </summary>
    static void Gain(GameManager GM, Blessing b, int times)
    {
        if (b.resCost != null) GM.player.GainResource(b.resCost.type, b.resCost.amount * times, GM, true); // above the warehouse's cap
        else GM.inventoryMgr.GainItem(new Item(b.itemCost.id, b.itemCost.quantity * times));
    }

    // the offering slot's button, then yes on the confirmation box
    static void MakeOffering(GameManager GM, OfferingSlot slot)
    {
        // The method name is spelled as the game declares it. It opens the confirmation panel, and
        // the offering is only made once the panel is confirmed.
        slot.ConfirmOferring();
        Assert.True(GM.blessingMgr.confirmationPanel.gameObject.activeSelf);
        GM.blessingMgr.ConfirmAction();
    }

    [Fact]
    public void AnOfferingIsChargedAndBlessesRefusedWhenUnaffordableOrFullAndResetsReroll()
    {
        GameManager GM = ShrineBuilt("Offerer");
        BlessingManager B = GM.blessingMgr;
        OfferingSlot slot = Offerings(GM)[1];
        B.OpenOfferingPanel();
        Assert.True(B.offeringPanel.gameObject.activeSelf);
        Assert.True(Offerings(GM)[2].lockImage.gameObject.activeSelf); // two offering slots at first
        Blessing offering = slot.offering;
        // Offering slots are zero-based: the second slot holds slot 1, and its types window below
        // is headed "Slot 2".
        Assert.Equal(1, offering.slot);
        // costMod runs from 1 to 5; the bounds leave room for float error.
        Assert.InRange(offering.costMod, 0.999f, 5.001f); // a roll from its floor to its ceiling costs 1 to 5 times as much

        B.ShowPossibleTypesWindow(1);
        Assert.Equal("Possible Blessings For Slot 2", B.typesHeaderText.text);
        Assert.Contains(CustomFunctions.GetGlobalModDescription(offering.bonusType), B.typesDesc.Select(t => t.text));
        B.HidePossibleTypesWindow();

        // Emptying the resource makes the offering unaffordable, so the refreshed panel disables
        // its button.
        if (offering.resCost != null) GM.player.SpendResource(offering.resCost.type, Have(GM, offering)); // spent elsewhere
        B.UpdateOfferingPanel();
        Assert.False(slot.offeringCostBox.button.interactable);

        // Holding two costs lets the button enable and leaves one cost after paying.
        Gain(GM, offering, 2);
        B.UpdateOfferingPanel();
        Assert.True(slot.offeringCostBox.button.interactable);
        double before = Have(GM, offering), modBefore = GM.GetGlobalModValue(offering.bonusType);
        MakeOffering(GM, slot);
        Assert.Equal(before - Cost(offering), Have(GM, offering), 6);
        Assert.Same(offering, Assert.Single(GM.player.blessings.activeBlessings));
        Assert.True(GM.GetGlobalModValue(offering.bonusType) > modBefore);
        // A blessing's value is 1 + bonusAmount × blessingPowerBonus; for example, 0.2 with power
        // 1.5 gives 1.3.
        Assert.Equal(1 + offering.bonusAmount * B.blessingPowerBonus, B.GetSpecificBlessingValue(offering.bonusType), 6);
        Assert.Same(offering, BlessingSlots(GM)[0].blessing);
        Assert.NotSame(offering, slot.offering); // a new offering takes its place
        // The made offering is replaced by a new one, so slots 0 and 1 still hold two offerings
        // between them.
        Assert.Equal(2, GM.player.blessings.availableBlessings.Count(b => b.slot < 2));

        // the one blessing slot is taken: every offering is refused, affordable or not
        Gain(GM, Offerings(GM)[0].offering, 2);
        // With the one blessing slot full, the panel shows the full box and disables both buttons,
        // even though slot 0 is funded.
        B.UpdateOfferingPanel();
        Assert.True(B.blessingsFullBox.gameObject.activeSelf);
        Assert.All(Offerings(GM).Take(2), s => Assert.False(s.offeringCostBox.button.interactable));

        Assert.False(slot.resetOffering.interactable); // no resets yet
        // GainBlessingReset adds one reset; the button stays disabled while none is held.
        B.GainBlessingReset(); // the 6-hour reset timer ran out
        B.UpdateOfferingPanel();
        Assert.True(slot.resetOffering.interactable);
        Blessing old = slot.offering;
        // A confirmed reset rerolls the offering, drops the old one from the available list and
        // uses up the reset.
        slot.ResetOffering();
        GM.blessingMgr.ConfirmAction();
        Assert.NotSame(old, slot.offering);
        Assert.DoesNotContain(old, GM.player.blessings.availableBlessings);
        Assert.Equal(0, GM.player.blessings.blessingResets);
        Assert.False(slot.resetOffering.interactable);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ResetsAreCappedAtTwentyAndBlessingLevelsOpenAnOfferingSlotAndAFaction()
    {
        GameManager GM = ShrineBuilt("Devout");
        // Resets stop at 20, so 25 gains leave 20.
        for (int i = 0; i < 25; i++) GM.blessingMgr.GainBlessingReset();
        Assert.Equal(20, GM.player.blessings.blessingResets);

        GameFeature blessings = GM.player.GetFeature(Feature.blessings);
        Assert.Equal(2, GM.blessingMgr.blessingAvailableSlots);
        while (blessings.level < 5) blessings.GainXP(blessings.XPforNextLevel - blessings.XP, GM, GM.blessingMgr.blessingParty);
        Assert.Equal(3, GM.blessingMgr.blessingAvailableSlots);
        GM.blessingMgr.OpenOfferingPanel();
        Assert.False(Offerings(GM)[2].lockImage.gameObject.activeSelf);
        // The unlocked third slot now holds an offering for slot index 2.
        Assert.Equal(2, Offerings(GM)[2].offering.slot);

        // Faction 9 does not exist until blessings reach level 10, when it appears as the Band of
        // Blessers.
        Assert.Null(GM.player.GetFaction(9));
        while (blessings.level < 10) blessings.GainXP(blessings.XPforNextLevel - blessings.XP, GM, GM.blessingMgr.blessingParty);
        Assert.Equal("Band of Blessers", GM.player.GetFaction(9).GetData().factionName);
        GM.factionMgr.ShowFactionPanel();
        // The list is zero-based, so index 8 is faction 9.
        Assert.True(GM.factionMgr.availableFactions[8].selectButton.interactable); // the list's ninth is faction 9
        Assert.Empty(EngineHost.Errors);
    }

    // the offering that comes first in the given order made, with its cost held the given number of times over
    static Blessing Blessed(GameManager GM, Func<Blessing, double> order, int costsHeld)
    {
        GM.blessingMgr.OpenOfferingPanel();
        // Only the first two slots are unlocked. OrderBy sorts ascending, so the key
        // −totalDuration picks the longest and totalDuration picks the shortest.
        OfferingSlot slot = Offerings(GM).Take(2).OrderBy(s => order(s.offering)).First();
        Blessing blessing = slot.offering;
        // The resource is drained first so that Gain sets the held amount exactly; for example,
        // costsHeld 10 leaves 9 costs after the offering.
        if (blessing.resCost != null) GM.player.SpendResource(blessing.resCost.type, Have(GM, blessing)); // spent elsewhere
        Gain(GM, blessing, costsHeld);
        GM.blessingMgr.UpdateOfferingPanel();
        MakeOffering(GM, slot);
        GM.blessingMgr.CloseOfferingPanel();
        return blessing;
    }

    // runs a blessing's time out, until it ends or renews: over many hours the tick's float sums leave a second or two
    static void RunOut(Blessing blessing, BlessingManager B)
    {
        // Remaining duration falls at 1/blessingDurationBonus per second, so with a bonus of 2,
        // 3600 left takes 7200 s and the run lasts 7202. The loop stops once the time reaches 0 or
        // totalDuration changes on renewal, and gives up after three runs.
        float total = blessing.totalDuration;
        for (int i = 0; i < 3 && blessing.durationRemaining > 0 && blessing.totalDuration == total; i++)
            EngineHost.Run(blessing.durationRemaining * B.blessingDurationBonus + 2);
    }

    [Fact]
    public void AnActiveBlessingShowsItsDetailsRunsDownAutoRenewsAndIsRejected()
    {
        GameManager GM = ShrineBuilt("Blessed");
        BlessingManager B = GM.blessingMgr;
        // what the third world's second battle does when it brings workers
        GM.player.Unlock(Unlocks.workers);
        GM.player.fortress.workers = 3;
        GM.headerMgr.SetupOnStartup();
        GM.fortressMgr.GetBuildingSlot(500).UnlockBuilding();

        // Removing a worker at zero leaves zero.
        B.AdjustWorkers(-1);
        Assert.Equal(0, B.blessingFeature.assignedWorkers);
        for (int i = 0; i < 4; i++) B.AdjustWorkers(1);
        Assert.Equal(3, B.blessingFeature.assignedWorkers); // only three workers to give
        B.AdjustWorkers(-1);
        Assert.Equal("2", B.workerText.text);

        // the longest of the two, so that it lasts long enough to be renewed
        Blessing blessing = Blessed(GM, b => -b.totalDuration, 10);
        BlessingSlot slot = BlessingSlots(GM)[0];
        slot.ShowBlessingDetails();
        Assert.True(B.blessingDetailsPanel.gameObject.activeSelf);
        Assert.Equal(blessing.name, B.detailsNameText.text);
        // Auto-renew controls stay hidden until the unlock and purchase 85 below.
        Assert.False(B.autoRenewButton.gameObject.activeSelf);
        Assert.False(B.automationBox.gameObject.activeSelf);

        GM.player.Unlock(Unlocks.autoBlessingRenew); // the mysterious way
        // 25 mullets6 pay for purchase 85, found among the active boxes on store tab 1.
        GM.player.GainResource(ResourceType.mullets6, 25, GM);
        GM.purchaseMgr.ShowDragonMulletStore();
        GM.purchaseMgr.SwitchTab(1);
        GM.purchaseMgr.automationBoxContainer.GetComponentsInChildren<PurchaseBox>()
            .First(b => b.gameObject.activeSelf && b.purchaseData?.id == 85).OneTimePurchase();
        GM.purchaseMgr.ConfirmPurchaseButtonPressed();
        Assert.Equal(1, GM.player.GetPurchase(85).purchased);
        GM.purchaseMgr.HideDragonMulletStore();

        slot.ShowBlessingDetails();
        Assert.True(B.autoRenewButton.gameObject.activeSelf);
        Assert.True(B.automationBox.gameObject.activeSelf);
        B.ToggleAutoRenew();
        Assert.True(blessing.autoRenew);
        Assert.Equal("ON", B.detailsAutoRenewText.text);
        // The threshold is typed into the field, and SetAutoRenewThreshold parses it into
        // renewThreshold.
        B.renewThresholdText.text = "1000000";
        B.SetAutoRenewThreshold();
        Assert.Equal(1000000, blessing.renewThreshold);

        float total = blessing.totalDuration, left = blessing.durationRemaining;
        EngineHost.Run(100);
        // In 100 s of play the remaining time falls by 100 / blessingDurationBonus, give or take a
        // second.
        Assert.InRange(left - blessing.durationRemaining, 99 / B.blessingDurationBonus, 101 / B.blessingDurationBonus);
        double have = Have(GM, blessing), cost = Cost(blessing);
        RunOut(blessing, B);
        Assert.Same(blessing, Assert.Single(GM.player.blessings.activeBlessings));
        // Renewal sets the duration to 0.9 of the previous total, raises Cost and charges the new
        // cost from the held amount.
        Assert.Equal(total * 0.9f, blessing.totalDuration, 1);
        Assert.True(Cost(blessing) > cost); // renewed at a higher cost, and charged it
        Assert.Equal(have - Cost(blessing), Have(GM, blessing), 6);

        slot.ShowBlessingDetails();
        // Rejecting also asks first. The 3 s of play lets the tick clear the slot, and the bonus
        // value returns to 1, the neutral multiplier.
        B.ConfirmRejectBlessing();
        B.ConfirmAction();
        EngineHost.Run(3);
        Assert.Empty(GM.player.blessings.activeBlessings);
        Assert.Equal("EMPTY", slot.effectText.text);
        Assert.Equal(1, B.GetSpecificBlessingValue(blessing.bonusType));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ABlessingThatCannotBeAffordedAgainIsNotRenewedAndItsBonusEnds()
    {
        GameManager GM = ShrineBuilt("Lapsed");
        BlessingManager B = GM.blessingMgr;
        GM.player.Unlock(Unlocks.autoBlessingRenew);
        // The shortest offering is made with exactly one cost held, so nothing is left to renew it
        // with.
        Blessing blessing = Blessed(GM, b => b.totalDuration, 1);
        BlessingSlots(GM)[0].ShowBlessingDetails();
        B.ToggleAutoRenew();
        Assert.Equal(0, Have(GM, blessing));
        Assert.True(B.GetSpecificBlessingValue(blessing.bonusType) > 1);

        // Auto-renew is on but unaffordable, so the blessing ends, its bonus returns to 1 and its
        // slot shows EMPTY.
        RunOut(blessing, B);
        Assert.Empty(GM.player.blessings.activeBlessings);
        Assert.Equal(1, B.GetSpecificBlessingValue(blessing.bonusType));
        Assert.Equal("EMPTY", BlessingSlots(GM)[0].effectText.text);
        Assert.True(GM.player.GetFeature(Feature.blessings).XP > 0); // blessed time gives blessing XP
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void JoiningAFactionPaysItsFeeAndBringsItsBenefitsAndDrawbacks()
    {
        GameManager GM = WorldsBeaten("Joiner");
        FactionManager F = GM.factionMgr;
        // Beating the sixth world unlocks factions.
        Assert.True(GM.player.IsUnlocked(Unlocks.factions)); // the sixth world made contact
        F.ShowFactionPanel();
        Assert.True(F.factionPanel.activeSelf);
        Assert.Equal("No Current Faction", F.curFactionName.text);
        // Only the first two factions can be selected at this point.
        Assert.True(F.availableFactions[1].selectButton.interactable);
        Assert.False(F.availableFactions[2].selectButton.interactable);

        F.availableFactions[0].SelectFaction();
        Assert.Equal("Comb Conglomerate", F.newFactionName.text);
        // The player does not yet hold the fee, so the button is disabled and a direct
        // ChangeFaction leaves no faction (id 0).
        Assert.False(F.changeFaction.interactable); // 10,000 mullets
        F.ChangeFaction();
        Assert.Equal(0, GM.player.currentFactionID);

        Resource mullets = GM.player.GetResource(ResourceType.mullets);
        GM.player.GainResource(ResourceType.mullets, 10000, GM);
        double before = mullets.amount;
        F.availableFactions[0].SelectFaction();
        Assert.True(F.changeFaction.interactable);
        F.ChangeFaction();
        // Joining takes exactly the 10000 fee and applies the comb faction's +4% mullets and −10%
        // ore.
        Assert.Equal(before - 10000, mullets.amount);
        Assert.Equal(1, GM.player.currentFactionID);
        Assert.Equal("Comb Conglomerate", F.curFactionName.text);
        Assert.Equal(1.04, GM.GetGlobalModValue(GlobalModTypes.mullets), 6);
        Assert.Equal(0.9, GM.GetGlobalModValue(GlobalModTypes.ore), 6);

        Faction faction = GM.player.GetFaction(1);
        double exp = faction.exp;
        EngineHost.Run(301);
        // Experience grows by 1/360 per second: 300 s gives about 0.833. The extra second of play
        // is absorbed by the two-digit check.
        Assert.Equal(exp + 300 / 360.0, faction.exp, 2);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AFactionLevelsUpWithItsGiftsAndRejoiningCostsMore()
    {
        GameManager GM = WorldsBeaten("Loyal");
        FactionManager F = GM.factionMgr;
        GM.player.GainResource(ResourceType.mullets, 10000, GM);
        F.ShowFactionPanel();
        F.availableFactions[0].SelectFaction();
        F.ChangeFaction();
        Faction comb = GM.player.GetFaction(1);

        // Five days of experience bring the faction to level 4; the sixth day reaches level 5 and
        // pays its 2-mullets6 gift.
        for (int day = 0; day < 5; day++) F.GainFactionExp(86400); // days of play
        Assert.Equal(4, comb.level);
        Resource dragon = GM.player.GetResource(ResourceType.mullets6);
        double dragons = dragon.amount;
        F.GainFactionExp(86400);
        Assert.Equal(5, comb.level);
        Assert.Equal(dragons + 2, dragon.amount); // its level 5 gift
        // The benefit scales with level: 1 + 0.03 × 5^0.85 ≈ 1 + 0.03 × 3.927 ≈ 1.118.
        Assert.Equal(1 + 0.03 * Math.Pow(5, 0.85), GM.GetGlobalModValue(GlobalModTypes.mullets2), 6); // its level 3 benefit
        F.UpdateCurrentFaction();
        Assert.Equal("5", F.curFactionLevelText.text);

        // The second faction's fee is paid in wood, so 5000 wood lets the change go through.
        GM.player.GainResource(ResourceType.wood, 5000, GM);
        F.availableFactions[1].SelectFaction();
        F.ChangeFaction();
        Assert.Equal(2, GM.player.currentFactionID);
        // Leaving the combs drops their mullets2 bonus back to 1 and applies the new faction's
        // −10% mullets.
        Assert.Equal(1, GM.GetGlobalModValue(GlobalModTypes.mullets2));
        Assert.Equal(0.9, GM.GetGlobalModValue(GlobalModTypes.mullets), 6); // the Smash Syndicate's drawback

        // back to the combs: twice the fee now, more than the 10,000 mullets that the player can hold
        GM.player.GainResource(ResourceType.mullets, 10000, GM);
        // Mullets stop at 10000, below the doubled fee of 20000, so the rejoin is refused and
        // nothing is charged.
        Assert.Equal(10000, GM.player.GetResource(ResourceType.mullets).amount);
        F.availableFactions[0].SelectFaction();
        Assert.False(F.changeFaction.interactable);
        F.ChangeFaction();
        Assert.Equal(2, GM.player.currentFactionID);
        Assert.Equal(10000, GM.player.GetResource(ResourceType.mullets).amount);
        Assert.Equal(5, comb.level); // its level was kept
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AnOfferingPaidInEquipmentTakesOnePieceOfThatKindAndRarity()
    {
        GameManager GM = ShrineBuilt("Outfitter");
        GM.blessingMgr.OpenOfferingPanel();
        OfferingSlot slot = Offerings(GM)[1];
        Blessing offering = slot.offering;
        // Clearing resCost and rolling equipment turns the offering's price into one piece of
        // equipment of a set id and rarity.
        offering.resCost = null;
        offering.DetermineEquipmentAndRarity(GM); // an equipment cost, as an offering's cost roll can give
        Equipment cost = offering.itemCost.ConvertToEquipment();
        // One extra piece of the same id, of awesome rarity, is given along with the matching
        // piece. After paying, exactly one piece of that id must remain, and it must be the
        // awesome one.
        GM.inventoryMgr.GainItem(new Equipment(cost.id, Rarity.awesome));
        GM.inventoryMgr.GainItem(new Equipment(cost.id, cost.rarity));
        GM.blessingMgr.UpdateOfferingPanel();
        MakeOffering(GM, slot);
        Assert.Same(offering, Assert.Single(GM.player.blessings.activeBlessings));
        Assert.Equal(Rarity.awesome, Assert.Single(GM.player.inv.equipment, e => e.id == cost.id).rarity);
        Assert.Empty(EngineHost.Errors);
    }
}
