/*
 * The player's relic collection and relic feature upgrades, both serialized. It computes how many
 * relics may be active and enforces that in GetActiveRelics. It tracks upgrade points earned and
 * spent, creates missing feature upgrade records lazily on lookup, reports collection-wide
 * statistics, starts the equip cooldown on unequip and unlocks new relics.
 */
using System.Collections.Generic;

[System.Serializable]
public class Reliquary
{
	public List<Relic> relics = new List<Relic>();
	public List<FeatureUpgrade> relicUpgrades = new List<FeatureUpgrade>();

	/// <summary>
	/// Two flags, both true by default.
	/// </summary>
	public bool confirmActions = true, confirmUpgrades = true;

	/// <summary>
	/// The count is 1, plus 1 from feature level 5, plus upgrade 303's level, research 124,
	/// purchase 240 and quest upgrade 1200's level; looking up 303 creates its record if it is
	/// missing.
	/// </summary>
	public int ConfirmActiveSlots(GameManager GM)
	{
		int slots = 1;
		
		if(GM.relicMgr.relicFeature.level >= 5) slots++;

		slots += System.Convert.ToInt32(GetFeatureUpgrade(303).level)
			+ System.Convert.ToInt32(GM.player.researchLab.GetResearchBonus(124, GM))
			+ GM.player.GetPurchase(240).purchased
			+ GM.player.quester.GetQuestUpgrade(1200).level;
		
		return slots;
	}
	
	/// <summary>
	/// Relics marked active beyond the slot count are switched off in list order, so this call
	/// changes state and earlier relics keep their slots.
	/// </summary>
	public List<Relic> GetActiveRelics(GameManager GM)
	{
		int activeSlots = ConfirmActiveSlots(GM);
		List<Relic> active = new List<Relic>();

		foreach(Relic relic in relics)
		{
			if(relic.active == true)
			{
				if (active.Count < activeSlots)
				{
					active.Add(relic);
				}
				else
				{
					relic.active = false;
				}
			}
		}

		return active;
	}

	/// <summary>
	/// Spent points are the sum of the levels of all relic upgrades.
	/// </summary>
	public int GetAvailableUpgPoints(GameManager GM, GameFeature relicFeature)
	{
		int points = GetTotalUpgPoints(GM, relicFeature);
		int upgraded = 0;
		foreach(FeatureUpgrade upg in relicUpgrades) upgraded += upg.level;
		return points - upgraded;
	}

	/// <summary>
	/// Missing records are created and stored, so lookups can grow relicUpgrades.
	/// </summary>
	public FeatureUpgrade GetFeatureUpgrade(int id)
	{
		FeatureUpgrade featureUpgrade = relicUpgrades.Find(upg => upg.id == id);

		if(featureUpgrade == null)
		{
			featureUpgrade = new FeatureUpgrade(FeatureUpgradeData.GetFeatureUpgradeData(Feature.relics, id));
			relicUpgrades.Add(featureUpgrade);
		}

		return featureUpgrade;
	}
	
	/// <summary>
	/// Lazily creates the record the same way, but always fetches the definition, because
	/// UpdateValue needs it.
	/// </summary>
	public float GetFeatureUpgradeValue(int id)
	{
		FeatureUpgrade featureUpgrade = relicUpgrades.Find(upg => upg.id == id);
		FeatureUpgradeData data = FeatureUpgradeData.GetFeatureUpgradeData(Feature.relics, id);

		if (featureUpgrade == null)
		{
			featureUpgrade = new FeatureUpgrade(data);
			relicUpgrades.Add(featureUpgrade);
		}

		return featureUpgrade.UpdateValue(data);
	}
	
	/// <summary>
	/// This and the other aggregates return 0 for an empty collection.
	/// </summary>
	public float GetHighestActivationTime()
	{
		float highestActivationTime = 0;
		foreach (Relic relic in relics)
		{
			if (relic.totalActivatedTime > highestActivationTime)
			{
				highestActivationTime = relic.totalActivatedTime;
			}
		}
		return highestActivationTime;
	}
	
	public float GetHighestCurrentActivationTime()
	{
		float highestCurrentActivation = 0;
		foreach (Relic relic in relics)
		{
			if (relic.currentActivatedTime > highestCurrentActivation)
			{
				highestCurrentActivation = relic.currentActivatedTime;
			}
		}
		return highestCurrentActivation;
	}
	
	public int GetHighestTriggerTotal()
	{
		int highestTriggerTotal = 0;
		foreach (Relic relic in relics)
		{
			if (relic.triggers > highestTriggerTotal)
			{
				highestTriggerTotal = relic.triggers;
			}
		}
		return highestTriggerTotal;
	}

	public Relic GetRelic(int id)
	{
		return relics.Find(relic => relic.id == id);
	}
	
	public int GetTotalRelicLevels()
	{
		int count = 0;
		foreach (Relic relic in relics)
		{
			count += relic.level;
		}
		return count;
	}

	/// <summary>
	/// Feature level 12, a global modifier of 2 and 25 total relic levels give 12 + 2 + 2 + 2 = 18;
	/// Convert.ToInt16 rounds the modifier to the nearest whole number rather than flooring it.
	/// </summary>
	public int GetTotalUpgPoints(GameManager GM, GameFeature relicFeature)
	{
		int points = 0 + relicFeature.level + System.Convert.ToInt16(System.Math.Floor((double)relicFeature.level / 5)) + 
			System.Convert.ToInt16(GM.GetGlobalModValue(GlobalModTypes.relicUpgPoints, true, ModType.flat));

		int relicLevels = GetTotalRelicLevels();

		points += System.Convert.ToInt16(System.Math.Floor((double)relicLevels / 10));

		return points;
	}

	public int TotalTriggers()
	{
		int triggers = 0;
		foreach(Relic relic in relics)
		{
			triggers += relic.triggers;
		}
		return triggers;
	}

	public void UnequipRelic(int id, GameManager GM)
	{
		Relic relic = GetRelic(id);
		// Uses the same multiply-by-bonus pattern as Relic.Deactivate, so GetCurrentEquipCooldown
		// reports the real time left.
		relic.equipCooldown = relic.GetEquipCooldown(GM) * (float)GM.relicMgr.relicUnequipCooldownBonus;
		relic.assignedHero = null;
	}

	/// <summary>
	/// Tries the preferred id first if it exists and is not yet owned, otherwise takes the first
	/// unowned id in the display list, and returns null when every relic is owned.
	/// </summary>
	public Relic UnlockRelic(int preferred = 0)
	{
		if(preferred > 0)
		{
			RelicData preferredData = RelicDB.GetRelicData(preferred);
			if(preferredData != null)
			{
				Relic preferredRelic = GetRelic(preferredData.id);
				if(preferredRelic == null)
				{
					preferredRelic = new Relic(preferredData.id);
					relics.Add(preferredRelic);
					return preferredRelic;
				}
			}
		}

		List<int> ids = RelicDB.GetRelicDisplayList();

		foreach(int id in ids)
		{
			RelicData relicData = RelicDB.GetRelicData(id);
			if(relicData != null)
			{
				Relic relic = GetRelic(relicData.id);
				if(relic == null)
				{
					relic = new Relic(relicData.id);
					relics.Add(relic);
					return relic;
				}
			}
		}

		return null;
	}
}
