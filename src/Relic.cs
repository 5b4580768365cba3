/*
 * A relic the player owns. It keeps level, charge toward the next level, a trigger countdown, two
 * cooldowns and activation time, all serialized, while the RelicData definition and the derived
 * chargeRequired are rebuilt lazily through GetData and SetChargeRequired. Elapsed time comes in
 * through TriggerTime and Cooldown, and each completed activation period fires Trigger, which
 * grants production resources, relic feature XP and achievement checks. Bonus, drawback and
 * production figures come from the definition, the level and multipliers on the relic manager.
 * GainCharge can raise several levels at once.
 */
using System;
using UnityEngine;

[System.Serializable]

public class Relic
{
	/// <summary>
	/// Leaves data unset; GetData loads it on first use.
	/// </summary>
	public Relic() { }

	/// <summary>
	/// Because ResetTriggerTime adds to triggerTime instead of setting it, a new relic's countdown
	/// starts at exactly one activationTimeReqd.
	/// </summary>
	public Relic(int id)
	{
		data = RelicDB.GetRelicData(id);
		this.id = id;
		level = 0;
		charge = 0;
		SetChargeRequired();
		ResetTriggerTime();
	}

	public int id, level;
	
	public bool active;
	public float activeCooldown, equipCooldown;
	/// <summary>
	/// triggerTime counts down to the next Trigger, and a negative value means one or more triggers
	/// are due.
	/// </summary>
	public float triggerTime, charge;
	public int triggers;
	public float totalActivatedTime, currentActivatedTime;

	/// <summary>
	/// Not saved, so after loading it is 0 until GainCharge or SetChargeRequired rebuilds it.
	/// </summary>
	[NonSerialized]
	public float chargeRequired;

	[NonSerialized]
	private RelicData data;

	[NonSerialized]
	public Hero assignedHero;

	/// <summary>
	/// Calling GetData in the foreach ensures data is loaded before the switch reads the field
	/// directly. Relic bonuses scale only the part of each amount above 1: additive with base 2,
	/// 0.5 per level, level 2 and a bonus of 1.5 gives (2 + 1 − 1) × 1.5 + 1 = 4.
	/// </summary>
	public void Trigger(GameManager GM)
	{
		int resPos = 0;
		foreach(ResourceType type in GetData().productionRes)
		{
			double amount = 0;
			switch(data.productionIncreaseMethod)
			{
				case IncreaseType.additive:
					// resPos indexes baseProduction and productionPerLevel in step with
					// productionRes.
					amount = (data.baseProduction[resPos] + level * data.productionPerLevel[resPos] - 1) * GM.relicMgr.relicProductionBonus + 1;
					break;
				case IncreaseType.multiplicative:
					amount = (data.baseProduction[resPos] * Math.Pow(data.productionPerLevel[resPos], level) - 1) * GM.relicMgr.relicProductionBonus + 1;
					break;
				case IncreaseType.exponential:
					// The base is raised to productionPerLevel once per level, giving
					// base^(perLevel^level).
					double temp = data.baseProduction[resPos];
					for (int i = 0; i < level; i++)
					{
						temp = Math.Pow(temp, data.productionPerLevel[resPos]);
					}
					amount = (temp - 1) * GM.relicMgr.relicProductionBonus + 1;
					break;
			}
			GM.player.GainResource(new Resource(type, amount), GM, true);
			resPos++;
		}
		// Feature XP equals level + 1, so a new relic still grants 1.
		GM.relicMgr.GainRelicFeatureXP(level + 1);
		triggers++;
		GM.cheevMgr.CheckCheevProgress(13100);
		GM.cheevMgr.CheckCheevProgress(13110);
		// Adds one period instead of resetting, so any overshoot carries into the next cycle.
		ResetTriggerTime();
	}

	/// <summary>
	/// Activation totals grow by the raw amount, but the countdown falls by amount ×
	/// relicTriggerCycleBonus. With a period of 60, triggerTime 10, amount 125 and a bonus of 1,
	/// the countdown goes −115, then −55, then 5, so two triggers fire and 2 is returned.
	/// </summary>
	public int TriggerTime(float amount, GameManager GM)
	{
		int triggerCount = 0;
		currentActivatedTime += amount;
		totalActivatedTime += amount;
		triggerTime -= amount * (float)GM.relicMgr.relicTriggerCycleBonus;
		while(triggerTime < 0)
		{
			Trigger(GM);
			triggerCount++;
		}
		return triggerCount;
	}

	/// <summary>
	/// True only when a hero is assigned and that hero's id is positive.
	/// </summary>
	public bool AssignedToHero()
	{
		if(assignedHero == null) return false;
		if(assignedHero.id > 0) return true;
		return false;
	}

	/// <summary>
	/// The blank line between the two sections is added only when both appear. The time per
	/// production is divided by relicTriggerCycleBonus to match how TriggerTime speeds up the
	/// countdown.
	/// </summary>
	public string BonusTipString(GameManager GM)
	{
		string temp = "";

		if (GetData().bonusType.Count > 0)
		{
			temp += "<smallcaps>Activated Bonuses</smallcaps>\n";
			foreach (GlobalModTypes type in GetData().bonusType)
			{
				temp += DisplayConversions.Xmult(GetBonus(type, GM)) + " " + 
					CustomFunctions.GetGlobalModDescription(type) + "\n";
			}
		}

		if (GetData().productionRes.Count > 0)
		{
			if(temp != "")
			{
				temp += "\n";
			}
			temp += "<smallcaps>Relic Production</smallcaps>\n";
			foreach (ResourceType type in GetData().productionRes)
			{
				Resource createdResource = new Resource(type, GetProduction(type, GM));
				temp += DisplayConversions.Display_KMBT(createdResource.amount) + " " + createdResource.DisplayName()
					+ " produced per " + DisplayConversions.FormatTime_D_H_M_S(GetData().activationTimeReqd /
					(float)GM.relicMgr.relicTriggerCycleBonus) + "\n";
			}
		}

		return temp + "\n";
	}

	/// <summary>
	/// Each cooldown drains only while positive, at a rate scaled by its bonus, and may end
	/// slightly below zero.
	/// </summary>
	public void Cooldown(float amount, GameManager GM)
	{
		if(activeCooldown > 0) activeCooldown -= amount * (float)GM.relicMgr.relicActivateCooldownBonus;
		if(equipCooldown > 0)  equipCooldown  -= amount * (float)GM.relicMgr.relicUnequipCooldownBonus;
	}

	public void Deactivate(GameManager GM)
	{
		// Multiplying by the bonus cancels the division inside GetActivationCooldown, so the
		// stored value is 129,600 × 1.025^level. Cooldown drains it bonus times faster, and
		// GetCurrentActivationCooldown divides it back to show the real time left.
		activeCooldown = GetActivationCooldown(GM) * (float)GM.relicMgr.relicActivateCooldownBonus;
		currentActivatedTime = 0;
		active = false;
	}

	public string DrawbackTipString()
	{
		string temp = "";

		int i = 0;
		// Shows baseDrawback as stored, without the relicDrawbackReduction that GetDrawback
		// applies.
		foreach (GlobalModTypes type in GetData().heroDrawback)
		{
			temp += DisplayConversions.Xmult(GetData().baseDrawback[i]) + 
				" " + CustomFunctions.GetGlobalModDescription(type) + "\n";
			i++;
		}

		return temp;
	}

	/// <summary>
	/// Charge of another mode is ignored. With 100 for the first level, an additive increase of 50
	/// and 260 gained at level 0, the relic reaches level 1 (160 left, 150 needed), then level 2
	/// (10 left, 200 needed), and one pop-up reports the final level.
	/// </summary>
	public void GainCharge(RelicChargeMode mode, float amount, GameManager GM)
	{
		if(mode != GetData().chargeMode) return;
		charge += amount;
		if(chargeRequired <= 0) SetChargeRequired();
		int lvlUpgs = 0;
		while(charge >= chargeRequired)
		{
			level++;
			lvlUpgs++;
			charge -= chargeRequired;
			SetChargeRequired();
		}
		if(lvlUpgs > 0)
		{
			GM.PopUpBox("A Relic Leveled Up!", "The relic, " + data.name + " has reached level " + level,
				2, Feature.relics, "", data.icon);
		}
	}

	public float GetActivationCooldown(GameManager GM)
	{
		// 36 × 60 × 60 = 129,600 grown by 2.5% per level; at level 10 with a bonus of 1 this is
		// about 165,900.
		return Mathf.Pow((1f + .025f), level) * (36 * 60 * 60) / (float)GM.relicMgr.relicActivateCooldownBonus;
	}
	public float GetCurrentActivationCooldown(GameManager GM)
	{
		return activeCooldown / (float)GM.relicMgr.relicActivateCooldownBonus;
	}

	/// <summary>
	/// Uses the same three formulas as production, scaled by relicPowerBonus, and returns the
	/// neutral multiplier 1 when the relic lacks that bonus type.
	/// </summary>
	public double GetBonus(GlobalModTypes type, GameManager GM)
	{
		int i = 0;
		foreach(GlobalModTypes bonus in GetData().bonusType)
		{
			if (bonus == type)
			{
				switch (data.bonusIncreaseMethod)
				{
					case IncreaseType.additive:
						return (data.baseBonus[i] + level * data.bonusPerLevel[i] - 1) * GM.relicMgr.relicPowerBonus + 1;
					case IncreaseType.multiplicative:
						return (data.baseBonus[i] * Math.Pow(data.bonusPerLevel[i], level) - 1) * GM.relicMgr.relicPowerBonus + 1;
					case IncreaseType.exponential:
						double temp = data.baseBonus[i];
						for (int j = 0; j < level; j++)
						{
							temp = Math.Pow(temp, data.bonusPerLevel[i]);
						}
						return (temp - 1) * GM.relicMgr.relicPowerBonus + 1;
				}
			}
			i++;
		}
		return 1;
	}

	/// <summary>
	/// The reduction shrinks the gap below 1: a base of 0.8 with a reduction of 2 gives 1 − 0.2 / 2
	/// = 0.9.
	/// </summary>
	public double GetDrawback(GlobalModTypes type, GameManager GM)
	{
		int i = 0;
		foreach (GlobalModTypes bonus in GetData().heroDrawback)
		{
			if (bonus == type)
			{
				return 1 - ((1 - GetData().baseDrawback[i]) / GM.relicMgr.relicDrawbackReduction);
			}
			i++;
		}
		return 1;
	}
	
	public float GetCurrentEquipCooldown(GameManager GM)
	{
		return equipCooldown / (float)GM.relicMgr.relicUnequipCooldownBonus;
	}
	
	public float GetEquipCooldown(GameManager GM)
	{
		return Mathf.Pow((1f + .025f), level) * (36 * 60 * 60) / (float)GM.relicMgr.relicUnequipCooldownBonus;
	}

	/// <summary>
	/// Mirrors the per-resource formula in Trigger, but returns 0 rather than 1 for a resource the
	/// relic does not produce.
	/// </summary>
	public double GetProduction(ResourceType type, GameManager GM)
	{
		int i = 0;
		foreach(ResourceType res in GetData().productionRes)
		{
			if(res == type)
			{
				switch (data.productionIncreaseMethod)
				{
					case IncreaseType.additive:
						return (data.baseProduction[i] + level * data.productionPerLevel[i] - 1) * GM.relicMgr.relicProductionBonus + 1;
					case IncreaseType.multiplicative:
						return (data.baseProduction[i] * Math.Pow(data.productionPerLevel[i], level) - 1) * GM.relicMgr.relicProductionBonus + 1;
					case IncreaseType.exponential:
						double temp = data.baseProduction[i];
						for (int j = 0; j < level; j++)
						{
							temp = Math.Pow(temp, data.productionPerLevel[i]);
						}
						return (temp - 1) * GM.relicMgr.relicProductionBonus + 1;
				}
			}
			i++;
		}
		return 0;
	}

	public RelicData GetData()
	{
		if (data == null) data = RelicDB.GetRelicData(id);
		return data;
	}
	
	public void ResetTriggerTime()
	{
		triggerTime += (GetData().activationTimeReqd);
	}

	/// <summary>
	/// Rebuilt from scratch by applying the increase once per level; multiplicative from 100 by 1.5
	/// at level 2 gives 225.
	/// </summary>
	public void SetChargeRequired()
	{
		GetData();
		chargeRequired = data.chargeForFirstLevel;
		for (int i = 0; i < level; i++)
		{
			switch (data.chargeIncreaseMethod)
			{
				case IncreaseType.additive:
					chargeRequired += data.chargeIncreaseAmount;
					break;
				case IncreaseType.multiplicative:
					chargeRequired *= data.chargeIncreaseAmount;
					break;
				case IncreaseType.exponential:
					chargeRequired = Mathf.Pow(chargeRequired, data.chargeIncreaseAmount);
					break;
			}
		}
	}
}
