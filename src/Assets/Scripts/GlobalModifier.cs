/*
 * Gathers the bonuses that many game systems grant toward one GlobalModTypes key and combines them
 * into a flat total and a multiplier. GetAddValue or GetMultValue can first call BuildValue, which
 * clears the entry list and refills it. The refill reads artifacts, research, blessings, dungeon
 * diving, library, garden, relics, faction and then a per-key switch over achievements, particles,
 * purchases, fortress, quests and talents. DetermineBonusValue then sums the flat entries or
 * multiplies the mult entries, and GetMultValue passes the product through SoftcapValue. All of
 * this runs through the shared values list, so each rebuild replaces what the last one collected,
 * whichever type it was built for.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marked serializable so the engine can serialize its public fields. The parameterless constructor
/// supports that path, where the fields keep their initializers.
/// </summary>
[System.Serializable]
public class GlobalModifier
{
	/// <summary>
	/// The key every source is matched against. GlobalModTypes.none makes BuildValue return without
	/// touching the stored entries.
	/// </summary>
	public GlobalModTypes modifier;
	/// <summary>
	/// Sum of the flat entries from the last additive DetermineBonusValue pass. It is 0 when there
	/// are none.
	/// </summary>
	public double calcAddValue;
	/// <summary>
	/// Product of the mult entries from the last multiplicative pass, after the softcap when read
	/// through GetMultValue. It starts at 1, the neutral factor, so an untouched modifier changes
	/// nothing.
	/// </summary>
	public double calcMultValue = 1;
	/// <summary>
	/// One ModEntry per contributing source, with its kind, value, Feature and a display label. It
	/// is cleared by ResetValue at the start of each BuildValue, so it only ever holds one build's
	/// worth of entries.
	/// </summary>
	public List<ModEntry> values = new List<ModEntry>();

	/// <summary>
	/// Leaves modifier at its default and keeps the field initializers, including the empty list
	/// and calcMultValue of 1.
	/// </summary>
	public GlobalModifier() { }
	/// <summary>
	/// Sets the same starting state as the field initializers, but for the given key.
	/// </summary>
	public GlobalModifier(GlobalModTypes mod)
	{
		modifier = mod;
		values = new List<ModEntry>();
		calcMultValue = 1;
	}

	/// <summary>
	/// Records a multiplicative entry. A value of 1 is skipped because it would not change the
	/// product. A value of 0 is skipped because it would zero the whole multiplier. Every other
	/// value, including ones below 1 such as reciprocal cost reductions, is kept.
	/// </summary>
	public void AddMultValue(double value, Feature feature, string deets)
	{
		if(value != 0 && value != 1)
			values.Add(new ModEntry(ModType.mult, value, feature, deets));
	}
	/// <summary>
	/// Records a flat entry, skipping 0 because it would add nothing to the sum. Negative values
	/// are kept and lower the total.
	/// </summary>
	public void AddAddValue(double value, Feature feature, string deets)
	{
		if(value != 0)
			values.Add(new ModEntry(ModType.flat, value, feature, deets));

	}

	/// <summary>
	/// Rebuilds the entry list for this key from the current game state. The type argument only
	/// gates sources that come in both flat and mult forms: artifacts, research, dungeon diving,
	/// library, garden and faction. Blessings, relics and most of the per-key switch add mult
	/// entries whatever type is passed. Because of this, a list built for ModType.flat still holds
	/// some mult entries, and DetermineBonusValue filters those out by kind.
	/// </summary>
	public void BuildValue(GameManager GM, ModType type)
	{
		// Returns before ResetValue, so a none modifier keeps whatever entries it already had.
		if (modifier == GlobalModTypes.none)
			return;

		// Clears the list and both totals first, so sources from an earlier build, even one for
		// the other type, do not carry over.
		ResetValue();
		
		// Each feature block below runs only once the player has unlocked that feature. A locked
		// feature contributes no entries at all.
		if (GM.player.GetFeature(Feature.artifacts).unlocked == true)
		{
			foreach (Artifact artifact in GM.player.artifactory.artifacts)
			{
				ArtifactData dat = artifact.GetData();
				// Only artifacts whose data targets this key count. upgDisplayType 0 marks a flat
				// artifact and any other value a mult one. Each is added only when building for
				// the matching type.
				if (dat.bonusType == modifier)
				{
					if (type == ModType.flat && dat.upgDisplayType == 0)
					{
						AddAddValue(artifact.GetBonusValue(GM), Feature.artifacts, dat.name);
					}
					else if (type != ModType.flat && dat.upgDisplayType != 0)
					{
						AddMultValue(artifact.GetBonusValue(GM), Feature.artifacts, dat.name);
					}
				}
			}
		}

		// Research projects count only from level 1 up, and only in the pass whose type matches
		// the project's own modType.
		if(GM.player.GetFeature(Feature.research).unlocked == true)
		{
			foreach (Research pj in GM.player.researchLab.projects)
			{
				if (pj.level >= 1)
				{
					if (pj.GetData().bonusType == modifier)
					{
						if (pj.data.modType == ModType.mult && type == ModType.mult)
						{
							AddMultValue(pj.GetBonus(GM), Feature.research, pj.data.name);
						}
						else if (pj.data.modType == ModType.flat && type == ModType.flat)
						{
							AddAddValue(pj.GetBonus(GM), Feature.research, pj.data.name);
						}
					}
				}
			}
		}

		// Blessings are pooled into one mult entry rather than one entry each. For example, two
		// matching blessings of 0.2 and 0.3 give bonus 1.5 and count 2.
		if (GM.player.GetFeature(Feature.blessings).unlocked == true)
		{
			// Starts at 1 so the sum of bonusAmount becomes a multiplier directly.
			double bonus = 1;
			int count = 0;
			foreach (Blessing blessing in GM.player.blessings.activeBlessings)
			{
				if (blessing.bonusType == modifier)
				{
					bonus += blessing.bonusAmount;
					count++;
				}
			}
			// Only a net gain above 1 produces an entry. If amounts sum to zero or below, no
			// blessing entry is added.
			if (bonus > 1)
			{
				// Scales just the gain part by the manager's blessingPowerBonus, except for the
				// blessingPower key itself. For example, with a gain of 0.5 and blessingPowerBonus
				// 2, the result is 0.5 * 2 + 1 = 2.0.
				if (modifier != GlobalModTypes.blessingPower)
				{
					bonus = (bonus - 1) * GM.blessingMgr.blessingPowerBonus + 1;
				}
				// The label is the matching blessing count followed by " Blessing" and whatever
				// CustomFunctions.PluralOrNot returns for that count.
				AddMultValue(bonus, Feature.blessings, (count.ToString() + " Blessing" + CustomFunctions.PluralOrNot(count, false)));
			}
		}

		// Dungeon diving always contributes to the requested type, passing the key to the divers'
		// calculators. A neutral result of 1 for mult or 0 for flat is dropped by the Add methods.
		if (GM.player.GetFeature(Feature.dungeonDiving).unlocked == true)
		{
			if(type == ModType.mult)
			{
				AddMultValue(GM.player.dungeonDivers.CalculateMultBonus(modifier, GM), Feature.dungeonDiving, "Dungeon Diving Upgrades");
			}
			else
			{
				AddAddValue(GM.player.dungeonDivers.CalculateAddBonus(modifier), Feature.dungeonDiving, "Dungeon Diving Upgrades");
			}
		}

		// Books whose data type is hero are skipped. Other books count when their bonusType
		// matches the key and their modType matches the requested type.
		if (GM.player.GetFeature(Feature.library).unlocked == true)
		{
			foreach (Book book in GM.player.library.books)
			{
				if (book.GetData().type != BookType.hero && book.data.bonusType == modifier)
				{
					if (book.data.modType == ModType.mult && type == ModType.mult)
					{
						AddMultValue(book.DetermineBonus(GM), Feature.library, book.data.name);
					}
					else if (book.data.modType == ModType.flat && type == ModType.flat)
					{
						AddAddValue(book.DetermineBonus(GM), Feature.library, book.data.name);
					}
				}
			}
		}
		// Like dungeon diving, the garden is asked for the mult or the flat upgrade value for this
		// key, depending on the requested type.
		if (GM.player.GetFeature(Feature.garden).unlocked == true)
		{
			if (type == ModType.mult)
			{
				AddMultValue(GM.player.garden.GetUpgradeBonusValue(modifier), Feature.garden, "Garden Upgrades");
			}
			else
			{
				AddAddValue(GM.player.garden.GetUpgradeBonusFlatValue(modifier), Feature.garden, "Garden Upgrades");
			}
		}
		// Every active relic slot is asked for its bonus on this key, always as a mult entry and
		// in both passes.
		if (GM.player.GetFeature(Feature.relics).unlocked == true)
		{
			foreach (RelicSlot slot in GM.relicMgr.activeSlots)
			{
				// Empty slots are skipped, so GetBonus is only called on a present relic.
				if (slot.relic != null)
				{
					AddMultValue(slot.relic.GetBonus(modifier, GM), Feature.relics, "Relic " + slot.relic.id);
				}
			}
		}
		// A faction ID of 0 means no faction, so nothing is added. With a faction set, its
		// modifier value is added only when building the multiplier.
		if (GM.player.currentFactionID != 0)
		{
			if (type == ModType.mult)
			{
				AddMultValue(GM.factionMgr.currentFaction.GetData().GetModifierValue(GM.factionMgr.currentFaction, modifier, GM), Feature.factions, 
					"Faction " + GM.factionMgr.currentFaction.GetData().factionName);
			}
		}

		// The particles resource is read once here because many switch cases compare its amount
		// against fixed thresholds.
		Resource pPs = GM.player.GetResource(ResourceType.particles);
		// Per-key extras. Most are mult entries gated on an achievement tier, a particle
		// threshold, a purchase count or an infinity map wave. These run regardless of the type
		// argument, so the flat entries in here only count when the list is read additively. Keys
		// without a case get only the shared sources above.
		switch (modifier)
		{
			// Each completed tier of this achievement group adds its own tier bonus as a separate
			// factor, so completed tiers multiply together.
			case GlobalModTypes.xpActivity:
				AchievementGroupData ach25 = GM.GetAchievementData(600);
				if (GM.player.IsAchievementComplete(ach25, 2)) AddMultValue(ach25.GetTierBonus(2), Feature.achievements, ach25.groupName);
				if (GM.player.IsAchievementComplete(ach25, 4)) AddMultValue(ach25.GetTierBonus(4), Feature.achievements, ach25.groupName);
				if (GM.player.IsAchievementComplete(ach25, 6)) AddMultValue(ach25.GetTierBonus(6), Feature.achievements, ach25.groupName);
				if (GM.player.IsAchievementComplete(ach25, 8)) AddMultValue(ach25.GetTierBonus(8), Feature.achievements, ach25.groupName);
				if (GM.player.IsAchievementComplete(ach25, 10)) AddMultValue(ach25.GetTierBonus(10), Feature.achievements, ach25.groupName);
				break;
			case GlobalModTypes.alchAllCost:
				// Particle rewards apply once the stored amount reaches the threshold. If the
				// amount later drops below it, the next rebuild omits the entry.
				if (pPs.amount >= 1750) { AddMultValue(1.05, Feature.particles, "Reaching 1750 particles"); }
				break;
			case GlobalModTypes.alchTransmogrifyCost:
				AchievementGroupData ach23 = GM.GetAchievementData(4050);
				if (GM.player.IsAchievementComplete(ach23, 7)) AddMultValue(ach23.GetTierBonus(7), Feature.achievements, ach23.groupName);
				break;
			case GlobalModTypes.alchTransmogrifySpeed:
				AchievementGroupData ach22 = GM.GetAchievementData(4050);
				if (GM.player.IsAchievementComplete(ach22, 6)) AddMultValue(ach22.GetTierBonus(6), Feature.achievements, ach22.groupName);
				break;
			case GlobalModTypes.alchTransmuteCost:
				AchievementGroupData ach21 = GM.GetAchievementData(4050);
				if (GM.player.IsAchievementComplete(ach21, 5)) AddMultValue(ach21.GetTierBonus(5), Feature.achievements, ach21.groupName);
				break;
			case GlobalModTypes.alchTransmuteSpeed:
				AchievementGroupData ach20 = GM.GetAchievementData(4050);
				if (GM.player.IsAchievementComplete(ach20, 4)) AddMultValue(ach20.GetTierBonus(4), Feature.achievements, ach20.groupName);
				break;
			case GlobalModTypes.alchMaxVatCapacity:
				AchievementGroupData ach19 = GM.GetAchievementData(4050);
				if (GM.player.IsAchievementComplete(ach19, 2)) AddMultValue(ach19.GetTierBonus(2), Feature.achievements, ach19.groupName);
				break;
			case GlobalModTypes.dropChanceAll:
				// This fortress building's upgrade effect amount is added as a factor
				// unconditionally. Levels that return 1 or 0 are dropped by AddMultValue.
				AddMultValue(GM.player.fortress.GetBuilding(20).GetBuildingUpgradeEffectAmount(4), Feature.fortress, "Blacksmithery Building Upgrade 5");
				break;
			case GlobalModTypes.allGems:
				AchievementGroupData ach16 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach16, 4)) AddMultValue(ach16.GetTierBonus(4), Feature.achievements, ach16.groupName);
				// The talent roll-up across all heroes becomes one factor for this key.
				AddMultValue(GM.player.TalentBonusRollUp(GM.player.heroes, 3050), Feature.talents, "A Gem in the Rough Talent");
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(403), Feature.fortress, "Fortress Upgrade 403");
				// This reward needs wave 20 or higher on infinity map 4.
				if (GM.player.maps.GetMap(MapType.infinity, 4).highestWaveCompleted >= 20) AddMultValue(1.05, Feature.infinityPortals, "Infinity Portal 4 Reward");
				break;
			case GlobalModTypes.allMullets:
				AchievementGroupData ach15 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach15, 1)) AddMultValue(ach15.GetTierBonus(1), Feature.achievements, ach15.groupName);
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(400), Feature.fortress, "Fortress Upgrade 400");
				AddMultValue(GM.player.TalentBonusRollUp(GM.player.heroes, 3013), Feature.talents, "Mulletation Master Talent");
				break;
			case GlobalModTypes.allOoze:
				AchievementGroupData ach14 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach14, 5)) AddMultValue(ach14.GetTierBonus(5), Feature.achievements, ach14.groupName);
				if (GM.player.maps.GetMap(MapType.infinity, 1).highestWaveCompleted >= 40) AddMultValue(1.05, Feature.infinityPortals, "Infinity Portal 1 Reward");
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(406), Feature.fortress, "Fortress Upgrade 406");
				break;
			case GlobalModTypes.allOre:
				AchievementGroupData ach13 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach13, 3)) AddMultValue(ach13.GetTierBonus(3), Feature.achievements, ach13.groupName);
				AddMultValue(GM.player.TalentBonusRollUp(GM.player.heroes, 3040), Feature.talents, "Mining Rocks, Not Kicking Them Taelnt");
				if (GM.player.maps.GetMap(MapType.infinity, 3).highestWaveCompleted >= 20) AddMultValue(1.05, Feature.infinityPortals, "Infinity Portal 3 Reward");
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(402), Feature.fortress, "Fortress Upgrade 402");
				break;
			case GlobalModTypes.allPrints:
				AchievementGroupData ach12 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach12, 7)) AddMultValue(ach12.GetTierBonus(7), Feature.achievements, ach12.groupName);
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(400), Feature.fortress, "Fortress Upgrade 400");
				break;
			case GlobalModTypes.allRunestones:
				AchievementGroupData ach11 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach11, 6)) AddMultValue(ach11.GetTierBonus(6), Feature.achievements, ach11.groupName);
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(404), Feature.fortress, "Fortress Upgrade 404");
				AddMultValue(GM.player.TalentBonusRollUp(GM.player.heroes, 3060), Feature.talents, "Follow the Trail Talent");
				break;
			case GlobalModTypes.allTurds:
				AchievementGroupData ach10 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach10, 8)) AddMultValue(ach10.GetTierBonus(8), Feature.achievements, ach10.groupName);
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(407), Feature.fortress, "Fortress Upgrade 407");
				break;
			case GlobalModTypes.allWood:
				AchievementGroupData ach9 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach9, 2)) AddMultValue(ach9.GetTierBonus(2), Feature.achievements, ach9.groupName);
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(401), Feature.fortress, "Fortress Upgrade 401");
				AddMultValue(GM.player.TalentBonusRollUp(GM.player.heroes, 3030), Feature.talents, "Cutting Wood, Not Cheese");
				if (GM.player.maps.GetMap(MapType.infinity, 2).highestWaveCompleted >= 20) AddMultValue(1.05, Feature.infinityPortals, "Infinity Portal 2 Reward");
				break;
			case GlobalModTypes.apothBrewSpeed:
				AchievementGroupData ach7 = GM.GetAchievementData(5150);
				if (GM.player.IsAchievementComplete(ach7, 5)) AddMultValue(ach7.GetTierBonus(5), Feature.achievements, ach7.groupName);
				AchievementGroupData ach7B = GM.GetAchievementData(5230);
				if (GM.player.IsAchievementComplete(ach7B, 3)) AddMultValue(ach7B.GetTierBonus(3), Feature.achievements, ach7B.groupName);
				if (GM.player.IsAchievementComplete(ach7B, 6)) AddMultValue(ach7B.GetTierBonus(6), Feature.achievements, ach7B.groupName);
				break;
			case GlobalModTypes.apothBrewCost:
				AchievementGroupData ach6 = GM.GetAchievementData(5210);
				if (GM.player.IsAchievementComplete(ach6, 3)) AddMultValue(ach6.GetTierBonus(3), Feature.achievements, ach6.groupName);
				break;
			case GlobalModTypes.apothDistillEff:
				AchievementGroupData ach92 = GM.GetAchievementData(5160);
				if (GM.player.IsAchievementComplete(ach92, 6)) AddMultValue(ach92.GetTierBonus(6), Feature.achievements, ach92.groupName);
				break;
			case GlobalModTypes.apothDistillSpeed:
				AchievementGroupData ach93 = GM.GetAchievementData(5140);
				if (GM.player.IsAchievementComplete(ach93, 5)) AddMultValue(ach93.GetTierBonus(5), Feature.achievements, ach93.groupName);
				break;
			case GlobalModTypes.apothCreditBonus:
				AchievementGroupData ach5 = GM.GetAchievementData(5140);
				if (GM.player.IsAchievementComplete(ach5, 2)) AddMultValue(ach5.GetTierBonus(2), Feature.achievements, ach5.groupName);
				break;
			case GlobalModTypes.apothStockQty:
				AchievementGroupData ach4 = GM.GetAchievementData(5150);
				if (GM.player.IsAchievementComplete(ach4, 2)) AddMultValue(ach4.GetTierBonus(2), Feature.achievements, ach4.groupName);
				break;
			case GlobalModTypes.apothPurchDiscount:
				AchievementGroupData ach3 = GM.GetAchievementData(5160);
				if (GM.player.IsAchievementComplete(ach3, 3)) AddMultValue(ach3.GetTierBonus(3), Feature.achievements, ach3.groupName);
				break;
			case GlobalModTypes.apothStorageCost:
				AchievementGroupData ach2 = GM.GetAchievementData(5160);
				if (GM.player.IsAchievementComplete(ach2, 6)) AddMultValue(ach2.GetTierBonus(6), Feature.achievements, ach2.groupName);
				break;
			case GlobalModTypes.apothStorgeSpace:
				AchievementGroupData ach1 = GM.GetAchievementData(5190);
				if (GM.player.IsAchievementComplete(ach1, 3)) AddMultValue(ach1.GetTierBonus(3), Feature.achievements, ach1.groupName);
				break;
			case GlobalModTypes.apothUpgradePoints:
				AchievementGroupData ach0 = GM.GetAchievementData(5210);
				// This key takes its achievement reward as a flat amount, unlike most cases here.
				// It only counts when the list is read additively.
				if (GM.player.IsAchievementComplete(ach0, 6)) AddAddValue(ach0.GetTierBonus(6), Feature.achievements, ach0.groupName);
				break;
			case GlobalModTypes.artifactPower:
				AchievementGroupData ach26 = GM.GetAchievementData(6050);
				if (GM.player.IsAchievementComplete(ach26, 10)) AddMultValue(ach26.GetTierBonus(10), Feature.achievements, ach26.groupName);
				AddMultValue(GM.player.fortress.GetBuilding(25).GetBuildingUpgradeEffectAmount(4), Feature.fortress, "Artifactory Building Upgrade ID: 4");
				AddMultValue(GM.player.artifactory.GetFeatureUpgrade(1200).value, Feature.artifacts, "Artifact Feature Upgrade 1200");
				break;
			case GlobalModTypes.artChargeAll:
				AchievementGroupData ach27 = GM.GetAchievementData(6050);
				if (pPs.amount >= 700) AddMultValue(1.05, Feature.particles, "Reaching 700 Particles");
				if (GM.player.GetPurchase(151).purchased > 0) AddMultValue(1.1, Feature.mulleteria, "Dragon Mullet Purchase");
				if (GM.player.IsAchievementComplete(ach27, 1)) AddMultValue(ach27.GetTierBonus(1), Feature.achievements, ach27.groupName);
				AddMultValue(GM.player.artifactory.GetFeatureUpgrade(1000).value, Feature.artifacts, "Feature Upg Node 1000");
				AddMultValue(GM.player.fortress.GetBuilding(25).GetBuildingUpgradeEffectAmount(0), Feature.fortress, "Artifactory Building Upgrade ID: 0");
				break;
			case GlobalModTypes.artifactUpgCost:
				AchievementGroupData ach28 = GM.GetAchievementData(6050);
				AddMultValue(GM.player.artifactory.GetFeatureUpgrade(204).value, Feature.artifacts, "Artifact Feature Upgrade 204");
				AddMultValue(GM.player.artifactory.GetFeatureUpgrade(404).value, Feature.artifacts, "Artifact Feature Upgrade 404");
				// The reciprocal turns a tier bonus above 1 into a factor below 1. For example, a
				// tier bonus of 1.25 gives 0.8.
				if (GM.player.IsAchievementComplete(ach28, 2)) AddMultValue(1 / ach28.GetTierBonus(2), Feature.achievements, ach28.groupName);
				AddMultValue(GM.player.TalentBonusRollUp(GM.player.heroes, 1055), Feature.talents, "Combating Artiflation Talent");
				break;
			case GlobalModTypes.artSlotChargeSpeed:
				AddMultValue(GM.player.artifactory.GetFeatureUpgrade(203).value, Feature.artifacts, "Artifact Feature Upgrade 203");
				break;
			case GlobalModTypes.bazaarPurchQuality:
				AchievementGroupData ach29 = GM.GetAchievementData(5240);
				if (GM.player.IsAchievementComplete(ach29, 3)) AddMultValue(ach29.GetTierBonus(3), Feature.achievements, ach29.groupName);
				break;
			case GlobalModTypes.bazaarPurchQuantity:
				AchievementGroupData ach30 = GM.GetAchievementData(5240);
				if (GM.player.IsAchievementComplete(ach30, 5)) AddMultValue(ach30.GetTierBonus(5), Feature.achievements, ach30.groupName);
				break;
			case GlobalModTypes.bazaarPurchSelection:
				AchievementGroupData ach31 = GM.GetAchievementData(5140);
				if (GM.player.IsAchievementComplete(ach31, 5)) AddAddValue(ach31.GetTierBonus(5), Feature.achievements, ach31.groupName);
				break;
			case GlobalModTypes.bazaarTradeResetSpeed:
				AchievementGroupData ach32 = GM.GetAchievementData(5240);
				if (GM.player.IsAchievementComplete(ach32, 7)) AddMultValue(ach32.GetTierBonus(7), Feature.achievements, ach32.groupName);
				break;
			case GlobalModTypes.blacksmithAllCosts:
				AchievementGroupData ach33a = GM.GetAchievementData(5400);
				if (GM.player.IsAchievementComplete(ach33a, 6)) AddMultValue(ach33a.GetTierBonus(6), Feature.achievements, ach33a.groupName);
				AchievementGroupData ach33b = GM.GetAchievementData(5100);
				if (GM.player.IsAchievementComplete(ach33b, 2)) AddMultValue(ach33b.GetTierBonus(2), Feature.achievements, ach33b.groupName);
				if (pPs.amount >= 500) AddMultValue(1.05, Feature.particles, "Reaching 500 Particles");
				AddMultValue(GM.player.blacksmith.GetFeatureUpgValue(900), Feature.blacksmith, "Blacksmith Feature Upgrade 900");
				// Uses the reciprocal of the blacksmithery building effect, so an effect of 1.25
				// gives a factor of 0.8.
				AddMultValue(1 / GM.blacksmithMgr.blacksmithBuilding.GetBuildingUpgradeEffectAmount(3), Feature.fortress, "Blacksmithery Building Upgrade");
				break;
			case GlobalModTypes.blessingPower:
				AchievementGroupData ach35 = GM.GetAchievementData(9050);
				if (GM.player.IsAchievementComplete(ach35, 6)) AddMultValue(ach35.GetTierBonus(6), Feature.achievements, ach35.groupName);
				break;
			case GlobalModTypes.blessingCost:
				AchievementGroupData ach36 = GM.GetAchievementData(9050);
				if (GM.player.IsAchievementComplete(ach36, 2)) AddMultValue(ach36.GetTierBonus(2), Feature.achievements, ach36.groupName);
				break;
			case GlobalModTypes.blessingDuration:
				AchievementGroupData ach37 = GM.GetAchievementData(9050);
				if (GM.player.IsAchievementComplete(ach37, 11)) AddMultValue(ach37.GetTierBonus(11), Feature.achievements, ach37.groupName);
				if (GM.player.GetPurchase(192).purchased > 0) AddMultValue(1.1, Feature.mulleteria, "Dragon Mullet Purchase");
				if (pPs.amount >= 2000) AddMultValue(1.05, Feature.particles, "Reaching 2000 Particles");
				break;
			case GlobalModTypes.prints:
				AchievementGroupData ach38 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach38, 7)) AddMultValue(ach38.GetTierBonus(7), Feature.achievements, ach38.groupName);
				AddMultValue(GM.player.TalentBonusRollUp(GM.player.heroes, 3070), Feature.talents, "Printing Press Talent");
				break;
			case GlobalModTypes.buildEfficiency:
				AchievementGroupData ach39 = GM.GetAchievementData(3500);
				if (GM.player.IsAchievementComplete(ach39, 2)) AddMultValue(ach39.GetTierBonus(2), Feature.achievements, ach39.groupName);
				AddMultValue(GM.player.quester.GetQuestUpgrade(72).value, Feature.quests, "Quest Upgrade 72");
				break;
			case GlobalModTypes.buildingSpace:
				if (pPs.amount >= 2250) AddAddValue(100, Feature.particles, "Reaching 2250 Particles");
				// Convert.ToInt32 rounds the fortress value to the nearest whole number, with ties
				// going to the even neighbour, before it is added.
				AddAddValue(Convert.ToInt32(GM.player.fortress.GetFeatureUpgradeValue(200)), Feature.fortress, "Fortress Feature Upgrade");
				// Scales with how many times purchase 132 was bought. For example, 3 purchases add
				// 150, and 0 purchases adds nothing because of the zero filter.
				AddAddValue(GM.player.GetPurchase(132).purchased * 50, Feature.mulleteria, "Dragon Mullet Purchase");
				break;
			case GlobalModTypes.buildSpeed:
				if (pPs.amount >= 300) AddMultValue(1.05, Feature.particles, "Reaching 300 Particles");
				AddMultValue(GM.player.quester.GetQuestUpgrade(72).value, Feature.quests, "Quest Upgrade 72");
				if (GM.player.GetPurchase(57).purchased > 0) AddMultValue(1.1, Feature.mulleteria, "Dragon Mullet Purchase");
				break;
			case GlobalModTypes.craftRarity:
				AchievementGroupData ach40 = GM.GetAchievementData(5400);
				if (GM.player.IsAchievementComplete(ach40, 4)) AddMultValue(ach40.GetTierBonus(4), Feature.achievements, ach40.groupName);
				break;
			case GlobalModTypes.craftingSpeed:
				AchievementGroupData ach41 = GM.GetAchievementData(5400);
				if (GM.player.IsAchievementComplete(ach41, 2)) AddMultValue(ach41.GetTierBonus(2), Feature.achievements, ach41.groupName);
				break;
			case GlobalModTypes.diveSpeed:
				AchievementGroupData ach42 = GM.GetAchievementData(9550);
				if (pPs.amount >= 2500) AddMultValue(1.05, Feature.particles, "Reaching 2500 Particles");
				if (GM.player.IsAchievementComplete(ach42, 4)) AddMultValue(ach42.GetTierBonus(4), Feature.achievements, ach42.groupName);
				break;
			case GlobalModTypes.diveUpgPoints:
				AchievementGroupData ach43 = GM.GetAchievementData(9550);
				if (GM.player.IsAchievementComplete(ach43, 8)) AddMultValue(ach43.GetTierBonus(8), Feature.achievements, ach43.groupName);
				break;
			case GlobalModTypes.dungeonCooldown:
				AchievementGroupData ach44 = GM.GetAchievementData(1060);
				if (GM.player.IsAchievementComplete(ach44, 2)) AddMultValue(ach44.GetTierBonus(2), Feature.achievements, ach44.groupName);
				if (GM.player.IsAchievementComplete(ach44, 4)) AddMultValue(ach44.GetTierBonus(4), Feature.achievements, ach44.groupName);
				if (GM.player.IsAchievementComplete(ach44, 7)) AddMultValue(ach44.GetTierBonus(7), Feature.achievements, ach44.groupName);
				break;
			case GlobalModTypes.expedCost:
				if (pPs.amount >= 700) AddMultValue(1.05, Feature.particles, "Reaching 700 Particles");
				break;
			case GlobalModTypes.expedMaxDistance:
				AchievementGroupData ach45 = GM.GetAchievementData(7050);
				if (GM.player.IsAchievementComplete(ach45, 4)) AddMultValue(ach45.GetTierBonus(4), Feature.achievements, ach45.groupName);
				if (GM.player.GetPurchase(172).purchased > 0) AddMultValue(1.05, Feature.mulleteria, "Dragon Mullet Purchase");
				break;
			case GlobalModTypes.expedSpeed:
				AchievementGroupData ach46 = GM.GetAchievementData(7050);
				if (GM.player.IsAchievementComplete(ach46, 7)) AddMultValue(ach46.GetTierBonus(7), Feature.achievements, ach46.groupName);
				if (GM.player.GetPurchase(172).purchased > 0) AddMultValue(1.05, Feature.mulleteria, "Dragon Mullet Purchase");
				if (pPs.amount >= 900) AddMultValue(1.05, Feature.particles, "Reaching 900 Particles");
				break;
			case GlobalModTypes.expedSuccess:
				AchievementGroupData ach47 = GM.GetAchievementData(7100);
				if (GM.player.IsAchievementComplete(ach47, 5)) AddMultValue(ach47.GetTierBonus(5), Feature.achievements, ach47.groupName);
				if (GM.player.IsAchievementComplete(ach47, 11)) AddMultValue(ach47.GetTierBonus(11), Feature.achievements, ach47.groupName);
				break;
			case GlobalModTypes.foremanLearnSpeed:
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(300), Feature.fortress, "Fortress Upgrade 300");
				break;
			case GlobalModTypes.workerEffectiveness:
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(102), Feature.fortress, "Fortress Upgrade 102");
				break;
			case GlobalModTypes.workerMax:
				AddAddValue(GM.player.fortress.GetFeatureUpgradeValue(2021), Feature.fortress, "Fortress Upgrade 2021");
				break;
			case GlobalModTypes.freeRerollChance:
				AchievementGroupData ach91 = GM.GetAchievementData(5100);
				if (GM.player.IsAchievementComplete(ach91, 4)) AddMultValue(ach91.GetTierBonus(4), Feature.achievements, ach91.groupName);
				break;
			case GlobalModTypes.fusionCost:
				AchievementGroupData ach49 = GM.GetAchievementData(5300);
				if (GM.player.IsAchievementComplete(ach49, 4)) AddMultValue(ach49.GetTierBonus(4), Feature.achievements, ach49.groupName);
				break;
			case GlobalModTypes.fusionQuality:
				AchievementGroupData ach50 = GM.GetAchievementData(5300);
				if (GM.player.IsAchievementComplete(ach50, 6)) AddMultValue(ach50.GetTierBonus(6), Feature.achievements, ach50.groupName);
				break;
			case GlobalModTypes.fusionSpeed:
				AchievementGroupData ach51 = GM.GetAchievementData(5300);
				if (GM.player.IsAchievementComplete(ach51, 2)) AddMultValue(ach51.GetTierBonus(2), Feature.achievements, ach51.groupName);
				break;
			case GlobalModTypes.heroHireCost:
				AchievementGroupData ach52 = GM.GetAchievementData(505);
				// The reciprocal of the tavern upgrade effect. For example, an effect of 1.2 gives
				// a factor of about 0.833.
				AddMultValue(1 / GM.player.fortress.GetBuilding(55).GetBuildingUpgradeEffectAmount(2), Feature.fortress, "Tavern Building Upgrade");
				if (pPs.amount >= 100) AddMultValue(1.05, Feature.particles, "Reaching 100 Particles");
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(1002), Feature.fortress, "Fortress Upgrade 1002");
				// Walks tiers 0 to 6 in order and adds the reciprocal of each completed tier's
				// bonus.
				for (int i = 0; i < 7; i++)
				{
					// Stops at the first incomplete tier. If tier 2 is incomplete, tiers 3 to 6
					// are never checked, even if they are complete.
					if (!GM.player.IsAchievementComplete(ach52, i)) break;
					AddMultValue(1 / ach52.GetTierBonus(i), Feature.achievements, ach52.groupName);
				}
				break;
			case GlobalModTypes.heroRarity:
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(1003), Feature.fortress, "Fortress Upgrade 1003");
				break;
			case GlobalModTypes.infPortalEnemyGrowth:
				AchievementGroupData ach53 = GM.GetAchievementData(1500);
				if (GM.player.IsAchievementComplete(ach53, 7)) AddMultValue(ach53.GetTierBonus(7), Feature.achievements, ach53.groupName);
				AddMultValue(GM.player.fortress.GetBuilding(15).GetBuildingUpgradeEffectAmount(4), Feature.fortress, "Portal Room Building Upgrade 4");
				break;
			case (GlobalModTypes.infPortalEntryCost):
				AchievementGroupData ach54 = GM.GetAchievementData(1500);
				if (GM.player.IsAchievementComplete(ach54, 2)) AddMultValue(ach54.GetTierBonus(2), Feature.achievements, ach54.groupName);
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(2003), Feature.fortress, "Fortress Upgrade 2003");
				if (pPs.amount >= 3500) AddMultValue(1.05, Feature.particles, "Reaching 3500 Particles");
				AddMultValue(GM.player.fortress.GetBuilding(15).GetBuildingUpgradeEffectAmount(3), Feature.fortress, "Portal Room Building Upgrade 3");
				break;
			case GlobalModTypes.infPortalFewerEnemies:
				AchievementGroupData ach55 = GM.GetAchievementData(1500);
				if (GM.player.IsAchievementComplete(ach55, 4)) AddMultValue(ach55.GetTierBonus(4), Feature.achievements, ach55.groupName);
				break;
			case GlobalModTypes.interventionPointRegen:
				if (pPs.amount >= 1000) AddMultValue(1.05, Feature.particles, "Reaching 1000 Particles");
				break;
			case GlobalModTypes.itemEffectiveness:
				AchievementGroupData ach56 = GM.GetAchievementData(2100);
				if (GM.player.IsAchievementComplete(ach56, 3)) AddMultValue(ach56.GetTierBonus(3), Feature.achievements, ach56.groupName);
				break;
			case GlobalModTypes.itemDupeChance:
				AchievementGroupData ach57 = GM.GetAchievementData(2200);
				if (GM.player.IsAchievementComplete(ach57, 4)) AddMultValue(ach57.GetTierBonus(4), Feature.achievements, ach57.groupName);
				break;
			case GlobalModTypes.mathFragments:
				AchievementGroupData ach58 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach58, 10)) AddMultValue(ach58.GetTierBonus(10), Feature.achievements, ach58.groupName);
				break;
			case GlobalModTypes.platMulletChance:
				AchievementGroupData ach59 = GM.GetAchievementData(999999);
				if (GM.player.IsAchievementComplete(ach59, 9)) AddMultValue(ach59.GetTierBonus(9), Feature.achievements, ach59.groupName);
				break;
			case GlobalModTypes.prestigePoints:
				AchievementGroupData ach60 = GM.GetAchievementData(700);
				if (GM.player.IsAchievementComplete(ach60, 4)) AddMultValue(ach60.GetTierBonus(4), Feature.achievements, ach60.groupName);
				AchievementGroupData ach61 = GM.GetAchievementData(710);
				if (GM.player.IsAchievementComplete(ach61, 6)) AddMultValue(ach61.GetTierBonus(6), Feature.achievements, ach61.groupName);
				if (GM.player.IsAchievementComplete(ach61, 8)) AddMultValue(ach61.GetTierBonus(8), Feature.achievements, ach61.groupName);
				if (GM.player.IsAchievementComplete(ach61, 10)) AddMultValue(ach61.GetTierBonus(10), Feature.achievements, ach61.groupName);
				break;
			case GlobalModTypes.questFlushRegenSpeed:
				AddMultValue(GM.player.quester.GetQuestUpgrade(20).value, Feature.quests, "Quest Upgrade 20");
				break;
			case GlobalModTypes.questNewGenChance:
				AchievementGroupData ach62 = GM.GetAchievementData(250);
				if (GM.player.IsAchievementComplete(ach62, 3)) AddMultValue(ach62.GetTierBonus(3), Feature.achievements, ach62.groupName);
				break;
			case GlobalModTypes.questRarity:
				AchievementGroupData ach63 = GM.GetAchievementData(250);
				if (pPs.amount >= 3750) AddMultValue(1.05, Feature.particles, "Reaching 3750 Particles");
				if (GM.player.IsAchievementComplete(ach63, 5)) AddMultValue(ach63.GetTierBonus(5), Feature.achievements, ach63.groupName);
				break;
			case GlobalModTypes.questRequirements:
				AchievementGroupData ach64 = GM.GetAchievementData(250);
				AddMultValue(GM.player.quester.GetQuestUpgrade(7).value, Feature.quests, "Quest Upgrade 7");
				if (GM.player.IsAchievementComplete(ach64, 7)) AddMultValue(ach64.GetTierBonus(7), Feature.achievements, ach64.groupName);
				break;
			case GlobalModTypes.rerollQuality:
				AchievementGroupData ach65 = GM.GetAchievementData(5100);
				if (GM.player.IsAchievementComplete(ach65, 6)) AddMultValue(ach65.GetTierBonus(6), Feature.achievements, ach65.groupName);
				break;
			case GlobalModTypes.researchEfficiency:
				AchievementGroupData ach66 = GM.GetAchievementData(8050);
				if (GM.player.IsAchievementComplete(ach66, 6)) AddMultValue(ach66.GetTierBonus(6), Feature.achievements, ach66.groupName);
				if (GM.player.GetPurchase(181).purchased > 0) AddMultValue(1.05, Feature.mulleteria, "Dragon Mullet Purchase");
				break;
			case GlobalModTypes.researchSpeed:
				AchievementGroupData ach67 = GM.GetAchievementData(8050);
				if (GM.player.IsAchievementComplete(ach67, 5)) AddMultValue(ach67.GetTierBonus(5), Feature.achievements, ach67.groupName);
				if (GM.player.GetPurchase(181).purchased > 0) AddMultValue(1.05, Feature.mulleteria, "Dragon Mullet Purchase");
				if (pPs.amount >= 1250) AddMultValue(1.05, Feature.particles, "Reaching 1250 Particles");
				break;
			case GlobalModTypes.resourceCap:
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(1021), Feature.fortress, "Fortress Upgrade 1021");
				break;
			case GlobalModTypes.secretMapDiscoveryChance:
				AchievementGroupData ach68 = GM.GetAchievementData(1070);
				if (GM.player.IsAchievementComplete(ach68, 2)) AddMultValue(ach68.GetTierBonus(2), Feature.achievements, ach68.groupName);
				AddMultValue(GM.player.fortress.GetFeatureUpgradeValue(1070), Feature.fortress, "Fortress Upgrade 1070");
				break;
			case GlobalModTypes.secretMapEnemyNerf:
				AchievementGroupData ach70 = GM.GetAchievementData(1070);
				if (GM.player.IsAchievementComplete(ach70, 7)) AddMultValue(ach70.GetTierBonus(7), Feature.achievements, ach70.groupName);
				break;
			case GlobalModTypes.secretMapTravelSpeed:
				AchievementGroupData ach69 = GM.GetAchievementData(1070);
				if (GM.player.IsAchievementComplete(ach69, 4)) AddMultValue(ach69.GetTierBonus(4), Feature.achievements, ach69.groupName);
				// Reads the building upgrade directly and uses its effectAmount only once it has
				// at least one level.
				BuildingUpgrade bld15 = GM.player.fortress.GetBuilding(15).GetBuildingUpgrade(2);
				if(bld15.level > 0) AddMultValue(bld15.effectAmount, Feature.fortress, "Portal Room Building Upgrade");
				break;
			case GlobalModTypes.studySpeed:
				if (pPs.amount >= 3250) AddMultValue(1.05, Feature.particles, "Reaching 3250 Particles");
				if (GM.player.GetPurchase(200).purchased > 0) AddMultValue(1.1, Feature.mulleteria, "Dragon Mullet Purchase");
				break;
			case GlobalModTypes.talentPoints:
				if (pPs.amount >= 4500) AddAddValue(20, Feature.particles, "Reaching 4500 Particles");
				// The result of GetBuildingUpgradeEffectAmount is rounded to an int by
				// Convert.ToInt32 before being added as talent points.
				AddAddValue(Convert.ToInt32(GM.player.fortress.GetBuilding(65).GetBuildingUpgradeEffectAmount(3, true)), Feature.fortress, "Training Hall Building Upgrade");
				AddAddValue(GM.player.quester.GetQuestUpgrade(55).value, Feature.quests, "Quest Upgrade 55");
				if (GM.player.maps.GetMap(MapType.infinity, 4).highestWaveCompleted >= 30) AddAddValue(25, Feature.infinityPortals, "Infinity Portal 4 Reward");
				break;
			case GlobalModTypes.trialDifficulty:
				AchievementGroupData ach90 = GM.GetAchievementData(700);
				// Each completed tier adds the reciprocal of its bonus as a separate factor.
				if (GM.player.IsAchievementComplete(ach90, 6)) AddMultValue(1 / ach90.GetTierBonus(6), Feature.achievements, ach90.groupName);
				if (GM.player.IsAchievementComplete(ach90, 8)) AddMultValue(1 / ach90.GetTierBonus(8), Feature.achievements, ach90.groupName);
				if (GM.player.IsAchievementComplete(ach90, 10)) AddMultValue(1 / ach90.GetTierBonus(10), Feature.achievements, ach90.groupName);
				break;
			case GlobalModTypes.xpHero:
				if (pPs.amount >= 600) AddMultValue(1.05, Feature.particles, "Reaching 600 Particles");
				break;
			case GlobalModTypes.xpFaction:
				if (pPs.amount >= 5000) AddMultValue(1.05, Feature.particles, "Reaching 5500 Particles");
				AchievementGroupData ach72 = GM.GetAchievementData(450);
				if (GM.player.IsAchievementComplete(ach72, 3)) AddMultValue(ach72.GetTierBonus(3), Feature.achievements, ach72.groupName);
				if (GM.player.IsAchievementComplete(ach72, 7)) AddMultValue(ach72.GetTierBonus(7), Feature.achievements, ach72.groupName);
				break;
			case GlobalModTypes.xpClass:
				if (pPs.amount >= 6500) AddMultValue(1.05, Feature.particles, "Reaching 6500 Particles");
				AchievementGroupData ach73 = GM.GetAchievementData(530);
				if (GM.player.IsAchievementComplete(ach73, 2)) AddMultValue(ach73.GetTierBonus(2), Feature.achievements, ach73.groupName);
				if (GM.player.IsAchievementComplete(ach73, 5)) AddMultValue(ach73.GetTierBonus(5), Feature.achievements, ach73.groupName);
				break;
			case GlobalModTypes.dojoTrainSpeed:
				if (pPs.amount >= 5500) AddMultValue(1.05, Feature.particles, "Reaching 5500 Particles");
				break;
			// Has no extras, so only the shared feature sources above apply to this key.
			case GlobalModTypes.gardenBoost:
				break;
			case GlobalModTypes.gardenEngineeringSpeed:
				AchievementGroupData ach74 = GM.GetAchievementData(11100);
				if (GM.player.IsAchievementComplete(ach74, 4)) AddMultValue(ach74.GetTierBonus(4), Feature.achievements, ach74.groupName);
				if (pPs.amount >= 4000) AddMultValue(1.05, Feature.particles, "Reaching 4000 Particles");
				break;
			case GlobalModTypes.gardenHarvestAmount:
				AchievementGroupData ach75 = GM.GetAchievementData(11050);
				if (GM.player.IsAchievementComplete(ach75, 4)) AddMultValue(ach75.GetTierBonus(4), Feature.achievements, ach75.groupName);
				AchievementGroupData ach76 = GM.GetAchievementData(11060);
				if (GM.player.IsAchievementComplete(ach76, 2)) AddMultValue(ach76.GetTierBonus(2), Feature.achievements, ach76.groupName);
				AchievementGroupData ach77 = GM.GetAchievementData(11070);
				if (GM.player.IsAchievementComplete(ach77, 6)) AddMultValue(ach77.GetTierBonus(6), Feature.achievements, ach77.groupName);
				break;
			case GlobalModTypes.gardenPrepTime:
				AchievementGroupData ach78 = GM.GetAchievementData(11060);
				if (GM.player.IsAchievementComplete(ach78, 4)) AddMultValue(ach78.GetTierBonus(4), Feature.achievements, ach78.groupName);
				AchievementGroupData ach79 = GM.GetAchievementData(11070);
				if (GM.player.IsAchievementComplete(ach79, 2)) AddMultValue(ach79.GetTierBonus(2), Feature.achievements, ach79.groupName);
				break;
			case GlobalModTypes.gardenReplantTime:
				AchievementGroupData ach80 = GM.GetAchievementData(11100);
				if (GM.player.IsAchievementComplete(ach80, 6)) AddMultValue(ach80.GetTierBonus(6), Feature.achievements, ach80.groupName);
				break;
			case GlobalModTypes.gardenSoilSturdiness:
				AchievementGroupData ach81 = GM.GetAchievementData(11050);
				if (GM.player.IsAchievementComplete(ach81, 6)) AddMultValue(ach81.GetTierBonus(6), Feature.achievements, ach81.groupName);
				break;
			// Likewise relies only on the shared sources.
			case GlobalModTypes.libraryXpBoost:
				break;
			case GlobalModTypes.relicCharge:
				AchievementGroupData ach82 = GM.GetAchievementData(13110);
				AddMultValue(GM.player.reliquary.GetFeatureUpgradeValue(311), Feature.relics, "Relic Feature Upgrade 311");
				AddMultValue(GM.player.fortress.GetBuilding(50).GetBuildingUpgradeEffectAmount(3), Feature.fortress, "Fortress Bldg 50, Upg 3");
				if (GM.player.GetPurchase(241).purchased > 0) AddMultValue(1.05, Feature.mulleteria, "Dragon Mullet Purchase");
				if (GM.player.IsAchievementComplete(ach82, 8)) AddMultValue(ach82.GetTierBonus(8), Feature.achievements, ach82.groupName);
				break;
			case GlobalModTypes.relicDrawbackReduce:
				AchievementGroupData ach83 = GM.GetAchievementData(13200);
				AddMultValue(GM.player.reliquary.GetFeatureUpgradeValue(211), Feature.relics, "Relic Feature Upgrade 211");
				if (GM.player.GetPurchase(242).purchased > 0) AddMultValue(1.05, Feature.mulleteria, "Dragon Mullet Purchase");
				if (GM.player.IsAchievementComplete(ach83, 4)) AddMultValue(ach83.GetTierBonus(4), Feature.achievements, ach83.groupName);
				break;
			case GlobalModTypes.relicEquipCooldown:
				AchievementGroupData ach84 = GM.GetAchievementData(13110);
				AddMultValue(GM.player.reliquary.GetFeatureUpgradeValue(300), Feature.relics, "Relic Feature Upgrade 300");
				AddMultValue(GM.player.fortress.GetBuilding(50).GetBuildingUpgradeEffectAmount(0), Feature.fortress, "Fortress Bldg 50, Upg 0");
				if (GM.player.IsAchievementComplete(ach84, 4)) AddMultValue(ach84.GetTierBonus(4), Feature.achievements, ach84.groupName);
				break;
			case GlobalModTypes.relicPower:
				AchievementGroupData ach85 = GM.GetAchievementData(13200);
				AddMultValue(GM.player.reliquary.GetFeatureUpgradeValue(313), Feature.relics, "Relic Feature Upgrade 313");
				AddMultValue(GM.player.fortress.GetBuilding(50).GetBuildingUpgradeEffectAmount(4), Feature.fortress, "Fortress Bldg 50, Upg 4");
				if (GM.player.IsAchievementComplete(ach85, 8)) AddMultValue(ach85.GetTierBonus(8), Feature.achievements, ach85.groupName);
				break;
			case GlobalModTypes.relicProduction:
				AchievementGroupData ach86 = GM.GetAchievementData(13210);
				AddMultValue(GM.player.reliquary.GetFeatureUpgradeValue(213), Feature.relics, "Relic Feature Upgrade 213");
				AddMultValue(GM.player.fortress.GetBuilding(50).GetBuildingUpgradeEffectAmount(4), Feature.fortress, "Fortress Bldg 50, Upg 4");
				if (GM.player.IsAchievementComplete(ach86, 9)) AddMultValue(ach86.GetTierBonus(9), Feature.achievements, ach86.groupName);
				break;
			case GlobalModTypes.relicTriggerTime:
				AchievementGroupData ach87 = GM.GetAchievementData(13100);
				AddMultValue(GM.player.reliquary.GetFeatureUpgradeValue(101), Feature.relics, "Relic Feature Upgrade 101");
				AddMultValue(GM.player.fortress.GetBuilding(50).GetBuildingUpgradeEffectAmount(2), Feature.fortress, "Fortress Bldg 50, Upg 2");
				if (GM.player.IsAchievementComplete(ach87, 8)) AddMultValue(ach87.GetTierBonus(8), Feature.achievements, ach87.groupName);
				break;
			case GlobalModTypes.relicActivateCooldown:
				AchievementGroupData ach88 = GM.GetAchievementData(13100);
				AddMultValue(GM.player.reliquary.GetFeatureUpgradeValue(200), Feature.relics, "Relic Feature Upgrade 200");
				AddMultValue(GM.player.fortress.GetBuilding(50).GetBuildingUpgradeEffectAmount(0), Feature.fortress, "Fortress Bldg 50, Upg 0");
				if (GM.player.IsAchievementComplete(ach88, 4)) AddMultValue(ach88.GetTierBonus(4), Feature.achievements, ach88.groupName);
				break;
			case GlobalModTypes.relicUpgPoints:
				AchievementGroupData ach89 = GM.GetAchievementData(13210);
				// Each completed odd tier adds its bonus flat, so the four tier bonuses stack as a
				// sum.
				if (GM.player.IsAchievementComplete(ach89, 1)) AddAddValue(ach89.GetTierBonus(1), Feature.achievements, ach89.groupName);
				if (GM.player.IsAchievementComplete(ach89, 3)) AddAddValue(ach89.GetTierBonus(3), Feature.achievements, ach89.groupName);
				if (GM.player.IsAchievementComplete(ach89, 5)) AddAddValue(ach89.GetTierBonus(5), Feature.achievements, ach89.groupName);
				if (GM.player.IsAchievementComplete(ach89, 7)) AddAddValue(ach89.GetTierBonus(7), Feature.achievements, ach89.groupName);
				break;
			case GlobalModTypes.studyEffect:
				// Read from the library manager's building rather than through the player's
				// fortress, unlike the other building lookups.
				AddMultValue(GM.libraryMgr.libraryBldg.GetBuildingUpgradeEffectAmount(4), Feature.fortress, "Libary Bldg Upg 4");
				break;
		}
	}

	/// <summary>
	/// Recomputes one total from the current entries without rebuilding them. The additive branch
	/// starts at 0 and the multiplicative branch at 1, so an empty list yields 0 and 1. For
	/// example, entries mult 1.05, mult 1.2 and flat 10 give calcAddValue 10 and calcMultValue
	/// 1.26. Each branch updates only its own field.
	/// </summary>
	public void DetermineBonusValue(IncreaseType modType)
    {
		if (modType == IncreaseType.additive)
        {
			double value = 0;
			foreach(ModEntry entry in values)
            {
				// Flat entries only, so mult entries left in the list by the same build are
				// ignored here.
				if(entry.modType == ModType.flat)
                {
					value += entry.value;
                }
            }
			calcAddValue = value;
        }
		else if(modType == IncreaseType.multiplicative)
        {
			// Mult entries with value 0 are also skipped, so an entry placed straight into the
			// public list cannot zero the product.
			double value = 1;
			foreach (ModEntry entry in values)
			{
				if (entry.value != 0)
				{
					if (entry.modType == ModType.mult)
					{
						value *= entry.value;
					}
				}
			}
			calcMultValue = value;
        }
    }

	/// <summary>
	/// With update true it rebuilds the list for flat sources first. With update false it sums
	/// whatever list the last build left, which may come from a mult pass that skipped the
	/// type-gated flat sources.
	/// </summary>
	public double GetAddValue(bool update, GameManager GM)
    {
		if (update)
		{
			BuildValue(GM, ModType.flat);
		}
		// Always recomputed from the list, so the returned sum matches the current entries even
		// without a rebuild.
		DetermineBonusValue(IncreaseType.additive);
		return calcAddValue;
	}

	/// <summary>
	/// With update true it rebuilds for mult sources. With update false it multiplies the existing
	/// list, and a list built for flat lacks the artifact, research, dungeon, library, garden and
	/// faction mult entries. The additive result is never softcapped.
	/// </summary>
	public double GetMultValue(bool update, GameManager GM)
	{
        if (update)
        {
			BuildValue(GM, ModType.mult);
		}
		DetermineBonusValue(IncreaseType.multiplicative);
		// Runs after the fresh product is computed, so calling GetMultValue again does not apply
		// the cap twice. Calling SoftcapValue directly more than once would shrink the value again
		// each time.
		SoftcapValue();
		return calcMultValue;
	}

	/// <summary>
	/// Empties the entries and restores the neutral totals, 0 for add and 1 for mult.
	/// </summary>
	public void ResetValue()
    {
		values.Clear();
		calcAddValue = 0;
		calcMultValue = 1;
    }

	/// <summary>
	/// Damps calcMultValue above a per-key threshold, leaving values at or below it untouched. Most
	/// keys scale only the excess linearly, which keeps the curve continuous at the threshold. Keys
	/// without a case are never capped.
	/// </summary>
	public void SoftcapValue()
    {
		switch (modifier)
        {
			case GlobalModTypes.artChargeAll:
				if(calcMultValue > 10)
                {
					// For example, 12 becomes 10 + 2 * 0.8 = 11.6.
					calcMultValue = 10 + (calcMultValue - 10) * 0.8;
                }
				break;
			case GlobalModTypes.artifactPower:
				if (calcMultValue > 2)
				{
					calcMultValue = 2 + (calcMultValue - 2) * 0.6;
				}
				break;
			case GlobalModTypes.blessingPower:
				if (calcMultValue > 3)
				{
					calcMultValue = 3 + (calcMultValue - 3) * 0.7;
				}
				break;
			case GlobalModTypes.diveSpeed:
				if (calcMultValue > 30)
				{
					// The excess over 29 is raised to 0.8 instead of scaled. At exactly 30 this
					// gives 29 + 1 = 30, so there is no jump at the threshold. For example, 61
					// becomes 29 + 32^0.8 = 29 + 16 = 45.
					calcMultValue = 29 + Math.Pow((calcMultValue - 29), 0.80);
				}
				break;
			case GlobalModTypes.workerEffectiveness:
				if (calcMultValue > 2)
				{
					calcMultValue = 2 + (calcMultValue - 2) * 0.6;
				}
				break;
			case GlobalModTypes.xpHero:
				if (calcMultValue > 10)
				{
					calcMultValue = 10 + (calcMultValue - 10) * 0.8;
				}
				break;
			// These XP keys share one cap. For example, 5 becomes 3 + 2 * 0.7 = 4.4.
			case GlobalModTypes.xpActivity:
			case GlobalModTypes.xpSkill:
			case GlobalModTypes.xpFaction:
			case GlobalModTypes.xpClass:
			case GlobalModTypes.xpFeature:
				if (calcMultValue > 3)
				{
					calcMultValue = 3 + (calcMultValue - 3) * 0.7;
				}
				break;
		}
	}
}
