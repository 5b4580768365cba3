   /*
    * Generates, advances and resolves one randomized expedition. The constructor rolls the level,
    * rarity, type (through DetermineExpeditionType when asked for any), distance, expiry and a
    * capped list of resource costs. AdvanceProgress then uses up distanceRemaining as time passes.
    * CompleteExpedition compares the failRoll fixed at creation with CalcSuccessChance, builds
    * type-specific rewards into the two reward lists, grants them through the GameManager and
    * awards feature XP scaled by distance. Rarity feeds costs, rewards and success chance through
    * DetermineRarityCostMult, so it must be set before the type is resolved. The remaining getters
    * map expedType and longDesc to display text.
    */
   using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Expedition
{

	/// <summary>
	/// Rolled in the constructor between 1 and a ceiling derived from the feature level, then
	/// clamped to 99. It scales distance, every cost, most reward ranges and the level-based
	/// bonuses to the resource pools.
	/// </summary>
	public int level;
	
	/// <summary>
	/// Set to 1–9 by the constructor, because Unity's integer Random.Range excludes its upper
	/// bound; nothing in this class reads it afterwards.
	/// </summary>
	public int terrainType = 0;
	public ExpedType expedType;
	/// <summary>
	/// Index 0–3 from the constructor; GetTypeLongDesc uses it to pick one flavour text for the
	/// current expedType.
	/// </summary>
	public int longDesc;
	public Rarity expedRarity;
	public double distance; //invisible until first calc for miles remaining
	/// <summary>
	/// Counted down by AdvanceProgress and set to exactly 0 on arrival; once it is 0 or below,
	/// elapsed time goes to timeComplete instead of timeUnderway.
	/// </summary>
	public double distanceRemaining;//invisible until first calc for miles remaining
	/// <summary>
	/// Drawn in the constructor from 14400–66400 and multiplied by the rarity multiplier, so rarer
	/// expeditions stay on offer longer.
	/// </summary>
	public float timeUntilExpiration;
	/// <summary>
	/// Only DetermineExpeditionType assigns this, so it stays 0 when the constructor receives a
	/// specific type; CompleteExpedition treats 0 as 0.85.
	/// </summary>
	public float baseSuccessChance;
	/// <summary>
	/// Time spent travelling, summed by AdvanceProgress; on the arrival call only the part of the
	/// duration actually needed is added.
	/// </summary>
	public float timeUnderway;
	/// <summary>
	/// Time accumulated by AdvanceProgress calls made after arrival.
	/// </summary>
	public float timeComplete;
	/// <summary>
	/// Drawn once at creation and compared with the success chance at completion; the expedition
	/// fails when this roll exceeds that chance, so the outcome is fixed by this roll plus whatever
	/// modifiers apply when it finishes.
	/// </summary>
	public double failRoll;
	
	
	/// <summary>
	/// Serialized cost list. The constructor adds the mullet cost first, which GetMulletCost
	/// depends on. AddCost merges repeated types and stops adding new types once 12 entries exist.
	/// </summary>
	public List<Resource> costToUndertake = new List<Resource>();
	/// <summary>
	/// The reward lists are left out of serialization. CompleteExpedition fills them on success and
	/// grants their contents right away.
	/// </summary>
	[System.NonSerialized]
	public List<Resource> expeditionResourceRewards = new List<Resource>();
	[System.NonSerialized]
	public List<Item> expeditionItemRewards = new List<Item>();
	

	/// <summary>
	/// Builds a fully rolled expedition. The order matters: rarity is rolled first, then the type
	/// (DetermineExpeditionType scales baseSuccessChance by expedRarity), then the type and level
	/// adjustments to the reward caps, and finally distance and costs, which all share one rarity
	/// multiplier. The featureLevel parameter gates the higher rarities and sets the level ceiling.
	/// </summary>
	public Expedition(ExpedType type, int featureLevel, GameManager GM)
	{
		//first set up the generic stuff with all expeditions
			//general description
		longDesc = UnityEngine.Random.Range(0,4);
		// Unity's integer Random.Range excludes the maximum, so this yields 1–9, just as the line
		// above yields 0–3.
		terrainType = UnityEngine.Random.Range(1,10);
		
		//fail roll num, lower it the better they'll do.. higher, the worst they do... tool num, NOT %chance
		failRoll = CustomFunctions.GetRandomNumberNonScum(GM,0.0,1.0);
		
		//setup the expedition level
		int maxHeroLevel = Convert.ToInt32(Math.Pow(featureLevel, 0.777)*2)+1;
		// The ceiling grows sublinearly with featureLevel. For featureLevel 10: 10^0.777 ≈ 5.98,
		// doubled to 11.97 and rounded by Convert.ToInt32 to 12, plus 1 gives 13, so the level is
		// drawn between 1 and 13.
		level = Convert.ToInt32(CustomFunctions.RandomWeightedTowardsMedian(1, maxHeroLevel, 0, 0));
		if (level > 99)
			level = 99;
		
		
		//set up the possible resources and level of rewards
		int minResourceRewards = 1;
		// The reward count range and the two pool caps start low and are raised by rarity, by the
		// special types and by the level thresholds. Further down, topResourceTier picks the
		// basic-type pool and topResourceType picks the tier pool.
		int maxResourceRewards = 1;
		int topResourceTier = 2;
		int topResourceType = 2;
		
		//rarity setup
		float rarityMod = (float)GM.GetGlobalModValue(GlobalModTypes.expedRarity, true, ModType.mult);
		// Each cutoff is 1 minus that rarity's share of rolls, and the share is widened by the
		// global rarity multiplier. With rarityMod 1 a roll has to exceed 0.35 for uncommon, 0.75
		// rare, 0.89 uber, 0.94 epic, 0.98 legendary, 0.995 mythic, 0.999 divine and 0.99975
		// awesome.
		float awesomeCutoff = 1f - 0.00025f*rarityMod;
		float divineCutoff = 1f - 0.001f*rarityMod;
		float mythicCutoff = 1f - 0.005f*rarityMod;
		float legendaryCutoff = 1f - 0.02f*rarityMod;
		float epicCutoff = 1f - 0.06f*rarityMod;
		float uberCutoff = 1f - 0.11f*rarityMod;
		float rareCutoff = 1f - 0.25f*rarityMod;
		float uncommonCutoff = 1f - 0.65f*rarityMod;
		
		//some expeditions can't have high rarity because it's a fixed reward
		if (featureLevel < 20)
			awesomeCutoff = 100f;
		// These feature-level gates raise a cutoff to 100, which the roll below (requested between
		// 0 and 1) can never exceed. Uncommon has no gate, so even featureLevel 1 can produce
		// common or uncommon.
		if (featureLevel < 16)
			divineCutoff = 100f;
		if (featureLevel < 14)
			mythicCutoff = 100f;
		if (featureLevel < 12)
			legendaryCutoff = 100f;
		if (featureLevel < 10)
			epicCutoff = 100f;
		if (featureLevel < 7)
			uberCutoff = 100f;
		if (featureLevel < 4)
			rareCutoff = 100f;
		
		// The bands are tested from the rarest down, and the first cutoff exceeded wins. Example
		// with rarityMod 1 and featureLevel 8: a roll of 0.95 skips the disabled awesome to epic
		// bands (all set to 100) and passes the uber cutoff 0.89, so the expedition is uber.
		double roll = CustomFunctions.GetRandomNumber(0,1);
		if (roll > awesomeCutoff)
		{
			// Higher rarities add to both ends of the reward count and raise the type cap. Awesome
			// gives a count range of 4–6 before the type and level adjustments.
			expedRarity = Rarity.awesome;
			minResourceRewards += 3;
			maxResourceRewards += 5;
			topResourceType = 7;
		}
		else if (roll > divineCutoff)
		{
			expedRarity = Rarity.divine;
			minResourceRewards += 3;
			maxResourceRewards += 4;
			topResourceType = 7;
		}
		else if (roll > mythicCutoff)
		{
			expedRarity = Rarity.mythic;
			minResourceRewards += 2;
			maxResourceRewards += 4;
			topResourceType = 6;
		}
		else if (roll > legendaryCutoff)
		{
			expedRarity = Rarity.legendary;
			minResourceRewards += 2;
			maxResourceRewards += 3;
			topResourceType = 6;
		}
		else if (roll > epicCutoff)
		{
			expedRarity = Rarity.epic;
			minResourceRewards += 1;
			maxResourceRewards += 3;
			topResourceType = 5;
		}
		else if (roll > uberCutoff)
		{
			expedRarity = Rarity.uber;
			minResourceRewards += 1;
			maxResourceRewards += 2;
			topResourceType = 4;
		}
		else if (roll > rareCutoff)
		{
			// Rare and uncommon only widen the maximum; the minimum stays 1.
			expedRarity = Rarity.rare;
			maxResourceRewards += 2;
			topResourceType = 3;
		}
		else if (roll > uncommonCutoff)
		{
			expedRarity = Rarity.uncommon;
			maxResourceRewards += 1;
			topResourceType = 2;
		}
		else
			expedRarity = Rarity.common;
		
		
		//determine type
		if (type == ExpedType.any)
			DetermineExpeditionType(GM);
		else
			expedType = type;
		
		//if some specific type, need to up some variables
		switch (expedType)
		{
		// expedType is final from here on. Sewer sets rarity to crappy after
		// DetermineExpeditionType has already scaled baseSuccessChance by the rolled rarity. It
		// also assigns maxResourceRewards outright, which drops any rarity bonus to it.
		case ExpedType.sewer:
			expedRarity = Rarity.crappy;
			topResourceType = 2;
			topResourceTier = 4;
			maxResourceRewards = 3;
			break;
		// The unlock-style types get larger pools and two to four extra cost entries on top of
		// their rarity bonuses.
		case ExpedType.tomb:
		case ExpedType.artifact:
		case ExpedType.craftRecipe:
		case ExpedType.research:
		case ExpedType.trollTower:
			topResourceType = 4;
			topResourceTier = 5;
			minResourceRewards += 2;
			maxResourceRewards +=4;
			break;
		}
		
		
		//level increase mods
		if (level >= 10) {
			topResourceType += 1;
			topResourceTier += 1;
			maxResourceRewards += 1;
		}
		if (level >= 20) {
			topResourceType += 1;
			topResourceTier += 1;
			maxResourceRewards += 1;
		}
		if (level >= 30) {
			topResourceType += 1;
			topResourceTier += 1;
			maxResourceRewards += 1;
		}
		if (level >= 40) {
			topResourceType += 1;
			topResourceTier += 1;
			maxResourceRewards += 1;
		}
		
		
		//resource cost to undertake
		double rarityMult = DetermineRarityCostMult() * CustomFunctions.GetRandomNumber(0.9, 1.1);
		// Example for level 10 and rarityMult 1.2: max 20+60 = 80, min 3+24 = 27, midpoint 53.5. A
		// rolled distance of 60 gives extraRes ≈ 1.12, so the mullet cost grows by 12% for the
		// longer trip.
		double maxDistance = 20 + level*5*rarityMult;
		double minDistance = 3 + level*2*rarityMult;
		double avgDistance = (maxDistance+minDistance)/2.0;
		distance = CustomFunctions.GetRandomNumber(minDistance, maxDistance);
		distanceRemaining = distance;
		
		//resource percentDuringTrip
		double extraRes = distance / avgDistance;
		
		//mullet
		
		ResourceType resType;
		double resAmount;
		double exponent;
		
		// The roll range grows with level and rarity, so higher expeditions are more likely to
		// charge a higher mullet tier: below 5 gives mullets, below 11 mullets2, below 18
		// mullets3, and anything else mullets4. At level 3 and rarityMult 1 the range tops out at
		// 3, so the cost is always base mullets.
		double mulletRoll = CustomFunctions.GetRandomNumber(0.0, (double)level*rarityMult);
		if (mulletRoll < 5)
		{
			resType = ResourceType.mullets;
			resAmount = CustomFunctions.GetRandomNumber(900,1000);
			exponent = 1.24;
		}
		else if (mulletRoll < 11)
		{
			resType = ResourceType.mullets2;
			resAmount = CustomFunctions.GetRandomNumber(150,200);
			exponent = 1.2;
		}
		else if (mulletRoll < 18)
		{
			resType = ResourceType.mullets3;
			resAmount = CustomFunctions.GetRandomNumber(30,50);
			exponent = 1.16;
		}
		else
		{
			resType = ResourceType.mullets4;
			resAmount = CustomFunctions.GetRandomNumber(8,12);;
			exponent = 1.12;
		}
		// Each tier has a smaller base amount and a gentler growth exponent. Example for level 4,
		// a 950 draw, extraRes 1, rarityMult 1 and expedCostMult 1: 950 × 1.24^2 ≈ 1461 mullets. A
		// larger expedCostMult divides the cost down.
		resAmount *= Math.Pow(exponent, Math.Sqrt(level))*extraRes*rarityMult/GM.expeditionMgr.expedCostMult;
		
		Resource mulletCost = new Resource(resType, resAmount);
		costToUndertake.Add (mulletCost);
										
		//time until expiration
		timeUntilExpiration = UnityEngine.Random.Range(14400f, 66400f)*(float)rarityMult;
		
		//base resources
		List<ResourceBasicType> resType2 = GetPossibleResourceTypes(topResourceTier);
		// Both pools may hold repeated entries, and repeats weight the random picks below.
		List<int> resTiers = GetPossibleResourceTiers(topResourceType);

		// Unity's integer Random.Range excludes its maximum, so a range of 1 to 3 adds 1 or 2 cost
		// draws. Repeated types merge in AddCost, so the final list can be shorter than the number
		// of draws.
		int numIterations = UnityEngine.Random.Range(minResourceRewards, maxResourceRewards);
		for (int i = 0; i < numIterations; i++)
		{
			ResourceBasicType basicResType = CustomFunctions.GetRandomItemInList<ResourceBasicType>(resType2);
			int resourceTier = CustomFunctions.GetRandomItemInList<int>(resTiers);
			ResourceType resourceType = CustomFunctions.GetResourceTypeTier(basicResType, resourceTier);
			// The base amount falls by a factor of 8 per tier and is divided by the basic type's
			// tier. Tier 0 of a basic type with tier 1 gives 50 with exponent 1.37; tier 2 of the
			// same type gives 50/64 ≈ 0.78 with exponent 1.31, and AddCost later raises that to at
			// least 1.
			double resourceAmount = 50 / Math.Pow(8,resourceTier) / CustomFunctions.GetBasicResourceTypeTier(basicResType);
			exponent = 1.4 - resourceTier*0.03 - CustomFunctions.GetBasicResourceTypeTier(basicResType)*0.03;
			AddCost(resourceType,resourceAmount, exponent, rarityMult, GM.expeditionMgr.expedCostMult);
		}
		
		
	}

	/// <summary>
	/// Leaves every field at its default: level 0, an empty cost list, rarity and type at their
	/// enum defaults and no rolled values.
	/// </summary>
	public Expedition()
	{
	
	}

	/// <summary>
	/// Scales a base amount by ±20% jitter, exponent^sqrt(level), the rarity multiplier and the
	/// inverse of the cost modifier, then merges it into costToUndertake. Example for level 9,
	/// amount 50, jitter 1, exponent 1.37, rarity 1 and costMod 1: 1.37^3 ≈ 2.57, so about 129 is
	/// added.
	/// </summary>
	public void AddCost(ResourceType resType, double amount, double exponent, double rarityCostMult, double costMod)
	{
		//resource cost to undertake
		double actTypeMod = CustomFunctions.GetRandomNumber(0.8, 1.2);
		double actualAmount = amount * actTypeMod * Math.Pow(exponent, Math.Sqrt(level)) * rarityCostMult / costMod;
		// Every cost entry is worth at least 1 unit, even for high tiers whose base amount is a
		// small fraction.
		if (actualAmount < 1)
			actualAmount = 1;
		
		bool foundIt = false;
		foreach(Resource res in costToUndertake)
		{
			if (res.type == resType)
			{
				res.amount += actualAmount;
				foundIt = true;
			}	
		}
		// Repeated types keep merging into their entry, but a new type is dropped without notice
		// once 12 entries exist.
		if (!foundIt && costToUndertake.Count < 12)
		{
			Resource newRes = new Resource(resType, actualAmount);
			costToUndertake.Add(newRes);
		}
	}

	/// <summary>
	/// Adds an item to the pending reward list, merging non-equipment by item id so that one
	/// stack's quantity grows instead of repeated entries appearing.
	/// </summary>
	public void AddExpeditionIteamReward(Item itemToAdd)
	{
		// Equipment is never merged; each piece goes into the list as its own entry.
		if (itemToAdd.GetData().type == ItemType.equipment)
		{
			expeditionItemRewards.Add(itemToAdd);
			return;
		}
		
		//make sure it doesn't already exist in some form, if it does update the guy instead...
		bool foundIt = false;
		// Only the quantity is added to the existing entry. The passed item is stored only when no
		// entry with its id exists.
		foreach (Item item in expeditionItemRewards)
		{
			if (item.id == itemToAdd.id)
			{
				item.quantity += itemToAdd.quantity;
				foundIt = true;
			}
		}
		
		if (!foundIt)
			expeditionItemRewards.Add(itemToAdd);
		
	}
	
	/// <summary>
	/// Adds a resource to the pending reward list, merging by resource type. Amounts below 1 are
	/// raised to 1 first.
	/// </summary>
	public void AddExpeditionResourceReward(Resource resource)
	{
		// The list is marked NonSerialized, so an instance restored from serialized data can
		// arrive with it null.
		if (expeditionResourceRewards == null)
			expeditionResourceRewards = new List<Resource>();
		
		// The clamp changes the caller's Resource object, so a description built afterwards from
		// res.amount shows the clamped value.
		if (resource.amount < 1)
			resource.amount = 1;
			
		//make sure it doesn't already exist in some form, if it does update the guy instead...
		bool foundIt = false;
		foreach (Resource res in expeditionResourceRewards)
		{
			if (res.type == resource.type)
			{
				res.amount += resource.amount;
				foundIt = true;
			}
		}
		
		if (!foundIt)
			expeditionResourceRewards.Add(resource);
	}
	
	//mostly used for the demo, that will advance them through the path instantly to the end...
	//return the difference between actual time undergone and the time they should have taken
	public float AdvanceProgress(float duration, double speed, ExpeditionTeam team)
	{
		// Durations are in seconds and speed is distance per hour, so the travel is
		// (duration/3600) × speed. The return value is the time actually used: the full duration
		// while still travelling, the part needed to arrive on the arrival call, and 0 after
		// arrival.
		float actTimePassed;
		
		// Once arrived, time only adds to timeComplete and the team's distance stays unchanged.
		if (distanceRemaining <= 0)
		{
			timeComplete += duration;
			return 0;
		}
			
		//how far would they travel for that duration
		double distanceToTravel = (duration/3600f)*speed;
		
		//see if that would put them further along than their destination, if not, do the simple update
		if (distanceToTravel < distanceRemaining)
		{
			// If the distance is not reached, the whole duration counts and the team's distance
			// grows by the full travel.
			distanceRemaining -= distanceToTravel;
			team.distanceTraveled += distanceToTravel;
			timeUnderway += duration;
			return duration;
		}

		//they will either overshoot or get exactly there, so just set the max thing here
		team.distanceTraveled += distanceRemaining;
		
		//calculate how much time they didn't need to get there
		float timeLeft = (float)(distanceToTravel-distanceRemaining)*3600f/(float)speed;
		distanceRemaining = 0;
		
		// Example with 7200 seconds at speed 10: the travel is 20, and with 5 remaining the 15
		// unneeded units equal 15 × 3600 / 10 = 5400 seconds, so 1800 seconds are used and
		// returned. Exact arrival gives 0 unneeded seconds.
		actTimePassed = duration - timeLeft;
		
		timeUnderway += actTimePassed;
		
		//return the actual time spent
		return actTimePassed;
		
	}
	
	/// <summary>
	/// Sums a rough value for the whole cost: each entry counts as amount × 10^tier × 2^(basic type
	/// tier − 1). Example: 100 units of tier 2 whose basic type has tier 3 contribute 100 × 100 × 4
	/// = 40000.
	/// </summary>
	public double CalcCostIndex()
	{
		double totIndex = 0;
		
		foreach(Resource cost in costToUndertake)
		{
			//first determine the tiers/types
			int tier = CustomFunctions.GetResourceTier(cost.type);
			int type = CustomFunctions.GetBasicResourceTypeTier(CustomFunctions.GetResourceBasicType(cost.type));
			
			double costIndex = cost.amount * Math.Pow(10,tier);
			costIndex *= Math.Pow(2, (type-1));
			totIndex += costIndex;
		}
		
		return totIndex;
		
	}

	public double CalcResourceRewards(ResourceType type)
	{
		//make variability correlate to distance
		
		//what is the ratio based on material?
		double mult = 1;
		
		// Per-resource multipliers for depot rewards; any type not listed, gems for example, keeps
		// 1.
		if (type == ResourceType.mullets)
			mult = 3.5;
		else if (type == ResourceType.wood)
			mult = 2.5;
		else if (type == ResourceType.ore)
			mult = 1.75;
		else if (type == ResourceType.ooze)
			mult = 1.5;
		else if (type == ResourceType.runestones)
			mult = 1.1;
		else if (type == ResourceType.prints)
			mult = 0.8;
		else if (type == ResourceType.mullets5)
			mult = 0.20;
		
		
		
		// Example: a draw of 200 for a level 5 uncommon expedition and ore gives 200 × 1.1 × 5 ×
		// 1.75 = 1925.
		return CustomFunctions.GetRandomNumber(100,301) * DetermineRarityCostMult() * level * mult;
	}

	/// <summary>
	/// Combines baseSuccessChance with the manager's success multiplier, a luck bonus from the
	/// expedition party and the team bonus, all raised to a power. Low base chances are multiplied
	/// up toward a 0.99 cap; higher ones have their failure share divided down toward a 0.01 floor.
	/// </summary>
	public double CalcSuccessChance(GameManager GM, double expedTeamBonus = 1.0)
	{
		// Luck gives a small bonus that grows with its square root: a combined luck of 1,000,000
		// gives sqrt = 1000 and luckMod 0.25, a 25% boost to the multiplier.
		double luckMod = Math.Sqrt(GM.heroMgr.GetParty(Activities.expedition).GetCombinedStat(Stats.luck)) / 4000.0;
		double chance = 0.9;
		if (baseSuccessChance < 0.25)
		{
			// Example: base 0.1 with a combined multiplier of 2 gives 0.1 × 2^0.9 ≈ 0.19.
			chance = baseSuccessChance*Math.Pow(GM.expeditionMgr.expedSuccessMult*(1+luckMod)*expedTeamBonus, 0.9);
			if (chance > 0.99)
				chance = 0.99;
		}
		else
		{
			// Example: base 0.8 with a combined multiplier of 1.5 gives a failure share of 0.2 /
			// 1.5^0.8 ≈ 0.145, so the chance is about 0.855. A multiplier below 1 enlarges the
			// failure share instead, though never past the caps.
			chance = 1f - baseSuccessChance;
			chance /= (float)Math.Pow(GM.expeditionMgr.expedSuccessMult*(1+luckMod)*expedTeamBonus, 0.8);
			if (chance < 0.01)
				chance = 0.01;
			chance = 1.0-chance;
			
		}
		
		return chance;
		
		
	}

	public float CalcTimeRemaining(double speed)
	{
		// Converts the remaining distance at speed per hour into seconds: 30 remaining at speed 10
		// gives 3 hours, or 10800.
		return (float)(distanceRemaining/speed*3600);
	}

	/// <summary>
	/// Resolves the expedition once. Returns 1 by default, or the id of what was unlocked for
	/// artifact, craftRecipe, tomb and trollTower; research returns 0 when nothing was found. On
	/// success the type-specific rewards are built, merged and granted. On either outcome the
	/// result text goes to the manager's tooltip and feature XP is awarded based on distance.
	/// </summary>
	public int CompleteExpedition(GameManager GM, ExpeditionTeam team)
	{
		//typical words you'd expect: 'Congrats, you found X! You get 10 million mullets!' or something to do with what they found
		//atypical words: 'Uh oh, there was an accident.  Maybe go get a shrink?  Meanwhile I'll be here closely observing you being a loser.'
		
		int result = 1;
		
		// One particle is granted on both success and failure.
		GM.player.GainResource(ResourceType.particles, 1.0, GM);
		
		//make sure the base success chance has a minimum
		if (baseSuccessChance == 0)
			baseSuccessChance = 0.85f;
		
		//get success chance
		double successChance = CalcSuccessChance(GM, team.GetSuccessChanceUpgradeBonus(GM));
		double rewards;
		string desc="";
		// The XP multiplier is lowered to 0.25 on failure and multiplied by 4 for joyrides,
		// whatever the outcome.
		double successMult = 1.0;
		
		//what was their fail/success determination
		if (failRoll > successChance)
		{
			//failure => send the fail message and set them for garbage?
			desc = RandGen.GetExpeditionFailMessage();
			// Failure still counts toward the team's failure tally and the failure achievement,
			// and it gives a relic charge.
			team.failedExpeds++;
			GM.cheevMgr.CheckCheevProgress(7100);
			GM.player.expeditions.CompleteExped(expedType, false); //mark the expedTypeno longer available
			successMult = 0.25;
			GM.expeditionMgr.expedParty.GainRelicCharge(RelicChargeMode.expedFailure, 1f, GM);
		}
		else
		{
			//send congrats/prize message, send rewards into overall store of player rewards
			GM.player.expeditions.CompleteExped(expedType, true); //mark the expedTypeno longer available
			GM.expeditionMgr.expedParty.GainRelicCharge(RelicChargeMode.expedSuccess, 1f, GM);
			
			team.completedExpeds++;
			GM.cheevMgr.CheckCheevProgress(7020);
			
			//determine number of rewards
			int numRewards = 1;
			// Unity's integer Random.Range excludes its maximum, so the counts are: common 1–2,
			// uncommon 1–3, rare 2–4, uber 2–5, epic 3–6, legendary 4–7, mythic 5–8, divine 5–9
			// and awesome 6–9. Crappy keeps 1, though the sewer case sets its own count.
			switch (expedRarity)
			{
			case Rarity.common:
				numRewards = UnityEngine.Random.Range(1,3);
				break;
			case Rarity.uncommon:
				numRewards = UnityEngine.Random.Range(1,4);
				break;
			case Rarity.rare:
				numRewards = UnityEngine.Random.Range(2,5);
				break;
			case Rarity.uber:
				numRewards = UnityEngine.Random.Range(2,6);
				break;
			case Rarity.epic:
				numRewards = UnityEngine.Random.Range(3,7);
				break;
			case Rarity.legendary:
				numRewards = UnityEngine.Random.Range(4,8);
				break;
			case Rarity.mythic:
				numRewards = UnityEngine.Random.Range(5,9);
				break;
			case Rarity.divine:
				numRewards = UnityEngine.Random.Range(5,10);
				break;
			case Rarity.awesome:
				numRewards = UnityEngine.Random.Range(6,10);
				break;
			}

			//sometimes after demo they'll get stuck, so this is the fix		
			while (expedType == ExpedType.mystery)
			{
				// The reroll repeats until a non-mystery type comes up; the pool always includes
				// non-mystery entries such as maps. The reroll also rewrites baseSuccessChance,
				// but success has already been decided above.
				DetermineExpeditionType(GM);
			}
				
			switch (expedType)
			{
			// Per-reward bands: 25% airship1, 21% airship2, 17% airship3, 16% airship4, 13%
			// airship6 and the last 8% airship5. Each amount's upper bound grows with level.
			case ExpedType.airshipParts:
				for (int i = 1; i<=numRewards; i++)
				{
					double roll = CustomFunctions.GetRandomNumber(0,1);
					if (roll < 0.25)
						AddExpeditionResourceReward(new Resource(ResourceType.airship1, CustomFunctions.GetRandomNumber(6, level*6) ) );
					else if (roll < 0.46)
						AddExpeditionResourceReward( new Resource(ResourceType.airship2, CustomFunctions.GetRandomNumber(5, level*5) ) );
					else if (roll < 0.63)
						AddExpeditionResourceReward( new Resource(ResourceType.airship3, CustomFunctions.GetRandomNumber(4, level*4) ) );
					else if (roll < 0.79)
						AddExpeditionResourceReward( new Resource(ResourceType.airship4, CustomFunctions.GetRandomNumber(3, level*3) ) );
					else if (roll < 0.92)
						AddExpeditionResourceReward( new Resource(ResourceType.airship6, CustomFunctions.GetRandomNumber(2, level*2) ) );
					else
						AddExpeditionResourceReward( new Resource(ResourceType.airship5, CustomFunctions.GetRandomNumber(1, level) ) );
				}
				
				desc = "Well, hey, you salvaged some parts from that wreckage that can be used.  Pretty sweet job by those expedition type people... just saying maybe give them a raise.";
				break;
			
			case ExpedType.artifact:
				// The cap on unlocked artifacts is checked first. UnlockNextArtifact can still
				// return null, and then the already-looted text is used.
				if (GM.player.expeditions.artifactsUnlocked < GM.player.expeditions.maxArtifactsUnlocked)
				{
					Artifact artifact = GM.player.artifactory.UnlockNextArtifact();
					if (artifact != null)
					{
						GM.player.expeditions.artifactsUnlocked += 1;
						ArtifactData aD = ArtifactDB.GetArtifactData(artifact.id);
						desc = "You found a new artifact!  The mystical and mighty " + aD.name + " has been added to your artifact shelf!";
						// The artifact id replaces the default 1 as the return value.
						result = artifact.id;
					}
					else
						desc = "You found where the artifact was, but it looks like a previous expedition got it already.  Whoops!";
				}
				else
					desc = "You found where the artifact was, but it looks like a previous expedition got it already.  Whoops!";
				break;
				
			case ExpedType.barn :
				desc += "You broke in to that barn and stole: ";
				
				//what should the max result be
				int maxPlant = GM.player.garden.highestUnlockedPlant;
					
				for (int i = 1; i<=numRewards; i++)
				{
					// Unity's integer Random.Range excludes maxPlant, so the highest unlocked
					// plant index itself is never picked.
					int plantIndex = UnityEngine.Random.Range(1,maxPlant);
					double plantAmount = CustomFunctions.WeightedRange(9,10*level*DetermineRarityCostMult(), 1.23);
					
					
					Resource res = new Resource(PlantData.GetPlantData(plantIndex).type, plantAmount);
					AddExpeditionResourceReward(res);
					
					// The text uses res.amount after AddExpeditionResourceReward, so it shows the
					// clamped amount; repeated plant types merge in the list but are listed
					// separately here.
					desc += res.amount.ToString("n0") + " " + res.DisplayName();
					
					if (i < numRewards)
						desc += " and ";
					else
						desc += ".  ";
				}
				break;
				
				
			case ExpedType.craftRecipe:
				// A positive id means an expedition-only recipe is still available; otherwise the
				// fallback text is used and the return value stays 1.
				int itemID = GM.expeditionMgr.GetExpedOnlyCraftReceipe();
				if (itemID > 0)
				{
					GM.player.inv.GetItemMetrics(itemID).UnlockCrafting();
					ItemData itemData = ItemDB.GetItemData(itemID);
					desc += "You found a tattered recipe on how to craft some " + itemData.name + "!  " + RandGen.GetExclamation();
					result = itemID;
				}
				else
					desc = "That blacksmithery had a cabinet full of craft recipes, but it was raided already!  Dang it all to heck!";
				break;
				
			case ExpedType.crestQuest:
				
				// The count starts at 1 and gains one weighted draw per reward, then is floored at
				// 2.
				double crestReward = 1.0;
				
				//generate the rewards
				for (int i = 1; i<=numRewards; i++)
				{
					crestReward += CustomFunctions.WeightedRange(0, level, 3);
				}
				
				if (crestReward < 2)
					crestReward = 2;
					
				Resource resCrest = new Resource(ResourceType.QuestCrest, crestReward);
				AddExpeditionResourceReward(resCrest);
					
				desc += "You found the ghost and it led you to the stash of " + resCrest.amount.ToString("n0") + " quest crests it hid before it died";
					
				break;
				
				
			case ExpedType.depot:
				desc += "You raided the crap out of that depot and gained: ";
				
				//generate the rewards
				for (int i = 1; i <= numRewards; i++)
				{
					// Each reward picks a basic resource by DetermineWhichResourceReward and sizes
					// it with CalcResourceRewards; repeated types merge into one reward entry.
					ResourceType resType = DetermineWhichResourceReward();
					rewards = CalcResourceRewards(resType);
					Resource res = new Resource(resType, rewards);
					AddExpeditionResourceReward(res);
					desc += res.amount.ToString("n0") + " " + res.DisplayName();
					
					if (i < numRewards)
						desc += " and ";
					else
						desc += ".  ";
				}
				
				break;

			// Joyrides give no resources; their value is the fourfold XP multiplier applied after
			// the switch.
			case ExpedType.joyride:
				desc += "You took a joyride out all over the place and gained nothing but some extra XP.  Woo freaking hoo.";

				break;
				
			case ExpedType.lair:
				desc += "You pillaged that monster lair and found ";
				
				//generate the rewards
				for (int i = 1; i <= numRewards; i++)
				{
					// Unity's integer Random.Range excludes level × 3, so a level 1 lair gives 1–2
					// of each material. The material pool is bounded by level × 0.75 and the
					// manager's rarity multiplier.
					int amount = UnityEngine.Random.Range(1, level*3);
					ItemData id = GM.inventoryMgr.GetRandomMaterial(0, level*0.75, GM.expeditionMgr.expedRarityMult);
					Item item = new Item(id.id, amount);
					
					AddExpeditionIteamReward(item);
					
					desc += amount.ToString() + " " + id.name;
					
					if (i < numRewards)
						desc += " and ";
					else
						desc += ".  ";
				}
				
				break;
						
				
			case ExpedType.maps:
				Resource resMathF = new Resource(ResourceType.mathFragments);
				
				
				//generate the rewards
				for (int i = 1; i <= numRewards; i++)
				{
					// Each reward adds (10+level … 30+level) × rarity × level. Example for level 5
					// and common rarity with draws 25 and 30: (25 + 30) × 5 = 275 is added across
					// two rewards.
					resMathF.amount += CustomFunctions.GetRandomNumber(10 + level, 30 + level) * DetermineRarityCostMult() * level;
				}
				
				AddExpeditionResourceReward(resMathF);
					
				desc += "Your lazy douche explorers rummaged forever and only came back with " + resMathF.amount.ToString("n0") + " math fragments.  What turds! ";

				break;
				
				
			case ExpedType.platMullets:
				// The stash starts at level × rarity and gains one weighted draw of up to that
				// size per reward, then is floored at 2.
				double rewardPlatMullets = level*DetermineRarityCostMult();
				
				//generate the rewards
				for (int i = 1; i <= numRewards; i++)
				{
					rewardPlatMullets += CustomFunctions.WeightedRange(0, level*DetermineRarityCostMult(), 1.5);
				}
				
				if (rewardPlatMullets < 2)
					rewardPlatMullets = 2;
					
				Resource resPlatMullet = new Resource(ResourceType.mullets5, rewardPlatMullets);
				AddExpeditionResourceReward(resPlatMullet);
					
				desc += "You didn't just sack that sanctuary, you ball sacked it and came away with "+ resPlatMullet.amount.ToString("n0") + " platinum mullets that the clergy had hoarded all for themselves.  Douchebag alert!";
				
				break;
				
			case ExpedType.research:
				//pick a random research project and unlock it
				result = 0;
				List<int> resIds = ResearchDB.GetUnlockedByExpedList();
				
				foreach (int id in resIds)
				{
					Research R = GM.player.researchLab.GetResearch(id);
					if (R == null)
					{
						GM.player.researchLab.UnlockResearch(id, GM, true);
						R = GM.player.researchLab.GetResearch(id);
						if (R != null)
						{
							desc = "That lab had tons of interesting stuff!  A huge collection of spores, molds, and fungus, but most importantly, enough data for a new research project, " + R.data.name + ".  It is available to research right meow!";
							result = R.id;
							// This break leaves the foreach, so only the first expedition research
							// not yet present in the lab is unlocked.
							break;
						}
					}
				}
				
				if (result == 0)
				{
					desc = "You searched that lab forever, but other than questionable organ-looking stuff in jars, you found nothing!";
				}
						
				
				break;
				
				
			case ExpedType.ritualSite:
				desc += "You discovered some junk laying around the ritual site: ";
				
				//generate the rewards
				for (int i = 1; i <= numRewards; i++)
				{
					// Integer division makes the level arguments fall with level: level 7 passes 3
					// and 1.
					ItemData id = GM.inventoryMgr.GetRandomConsumable(level/2, level/5);
					
					// Example: common rarity gives 1 or 2 of each consumable; awesome scales the
					// 1–2 draw by 2.8 and rounds up to 3–6.
					int amount = Mathf.CeilToInt(UnityEngine.Random.Range(1f, 2f)*DetermineRarityCostMult());
					
					Item item = new Item(id.id, amount);
					
					AddExpeditionIteamReward(item);
					
					desc += amount.ToString() + " " + id.name;
					
					if (i < numRewards)
						desc += " and ";
					else
						desc += ".  ";
				}
				desc += "Also, 10,000 farts.";
				
				break;
				
				
			case ExpedType.ruins:
				// Ruins give half the usual rewards, rounded down but at least one: a roll of 3
				// becomes 1.
				numRewards = (int)Math.Floor((double)numRewards/2);
				if (numRewards == 0)
					numRewards = 1;
				desc += "You found ";
				// The chance of a craft-only item rises 1% per level: level 20 gives 0.29. When it
				// hits, it uses up one of the rewards.
				double cutoff = 0.09 + ((double)level)/100;
				
				if (CustomFunctions.GetRandomNumber(0,1) < cutoff)
				{
						
					ItemData id = GM.inventoryMgr.GetRandomCraftOnlyItemData();
					Equipment actEquip = new Equipment(id.id, GM, CustomFunctions.GetRandomNumber(1, level), 0, 1, 1);
					AddExpeditionIteamReward(actEquip);
					numRewards--;
					
					desc += "a " + actEquip.rarity.FormatRarityString(id.name);
					
					if (numRewards > 0)
						desc += " and ";
					else
						desc += " just laying around in those ruins!  " + RandGen.GetExclamation();
					
				}
				if (numRewards > 0) // the finds that a crafted item leaves to the map drops
				{
					// Equipment comes only from the drop tables of overworld and dungeon maps
					// completed at least once.
					List<Map> maps0 = new List<Map>();
					
					foreach (Map m in GM.player.maps.overworlds)
						if (m.metrics.GetMetricValue(MetricType.completions) > 0)
							maps0.Add(m);
						
					foreach (Map m in GM.player.maps.dungeons)
						if (m.metrics.GetMetricValue(MetricType.completions) > 0)
							maps0.Add(m);
						
				
					for(int i = 0; i < numRewards; i++)
					{
						// The rarity argument grows slowly with level: level 32 gives 32^0.2 = 2.
						float rarityMod = Mathf.Pow((float)level, 0.2f);
						Map map = CustomFunctions.GetRandomItemInList<Map>(maps0);
						Equipment actEquip = new Equipment(MapDB.GetMapData(map.mapType, map.mapLevel).equipDrops.GetRandomDrop(), GM, CustomFunctions.GetRandomNumber(level/2, level), 0, rarityMod, 1);
						AddExpeditionIteamReward(actEquip);
					
						desc += "a " + actEquip.rarity.FormatRarityString(actEquip.GetData().name);
					
						if (i < numRewards - 1)
							desc += " and ";
					}
					
					desc += " just laying around in those ruins!  " + RandGen.GetExclamation();
				}
				break;
			
			case ExpedType.sewer:
				// The sewer ignores the rarity count and draws 1 to level rewards, because Unity's
				// integer Random.Range excludes level + 1.
				desc = "You found some crap...";
				
				List<Map> maps = new List<Map>();
					
				foreach (Map m in GM.player.maps.overworlds)
					if (m.metrics.GetMetricValue(MetricType.completions) > 0)
						maps.Add(m);
						
				foreach (Map m in GM.player.maps.dungeons)
					if (m.metrics.GetMetricValue(MetricType.completions) > 0)
						maps.Add(m);
				
				numRewards = UnityEngine.Random.Range(1,level+1);
				int numEquips = 0;
				
				//generate the rewards
				for (int i = 0; i < numRewards; i++)
				{
					double roll = CustomFunctions.GetRandomNumber(0,1);
					// Each reward splits 25% rare turds, 25% equipment from a completed map's
					// drops and 50% plain turds. Within rare turds the shares are 1% turds6, 3%
					// turds5, 12% turds4, 16% turds3 and 68% turds2.
					if (roll < 0.25)
					{
						double roll2 = CustomFunctions.GetRandomNumber(0,1);
						if (roll2 < 0.01)
							AddExpeditionResourceReward(new Resource(ResourceType.turds6, 1));
						else if (roll2 < 0.04)
							AddExpeditionResourceReward(new Resource(ResourceType.turds5, CustomFunctions.GetRandomNumber(1,2)));
						else if (roll2 < 0.16)
							AddExpeditionResourceReward(new Resource(ResourceType.turds4, CustomFunctions.GetRandomNumber(1,3)));
						else if (roll2 < 0.32)
							AddExpeditionResourceReward(new Resource(ResourceType.turds3, CustomFunctions.GetRandomNumber(1,4)));
						else
							AddExpeditionResourceReward(new Resource(ResourceType.turds2, CustomFunctions.GetRandomNumber(1,5)));
							
						// numEquips is only counted in the rare-turd branch, and it only switches
						// the wording between the first mention and later ones.
						if (numEquips == 0)
							desc += " and rare turds...";
						else
							desc += " and more rare turds...";
						
						numEquips++;
					}
					else if (roll < 0.5)
					{
						
						Map map = CustomFunctions.GetRandomItemInList<Map>(maps);
						int index = MapDB.GetMapData(map.mapType, map.mapLevel).equipDrops.GetRandomDrop();
					
						desc += " and some crappy junk...";
						Equipment actEquip = new Equipment(index, GM, CustomFunctions.GetRandomNumber(level/2, level), 3, 1, 1);
						AddExpeditionIteamReward(actEquip);
					}
					else
					{
						// Plain turds have an upper bound that grows with level: 5 to 22 at level
						// 10.
						double reward = CustomFunctions.GetRandomNumber(5, 12+level);
						AddExpeditionResourceReward(new Resource(ResourceType.turds, reward));
					}
				}
				
				desc += " and some turds.  Wow.  So worth it.";
				
				break;
				
			case ExpedType.stump:
				
				// The stump reward is tied to what was paid. GetMulletCost turns the mullet cost
				// into base mullets, and that is scaled by sqrt(rarity), a level-based draw from
				// 1.09 to level^1.12+0.18, and two small jitters. At level 1 the level draw only
				// ranges 1.09–1.18, so a 1000 mullet cost returns roughly 925–1360 mullets.
				double rewardVar = CustomFunctions.GetRandomNumber(0.85, 1.0);
				double rewardVar2 = CustomFunctions.GetRandomNumber(1.0, 1.15);
				double rewardVar3 = CustomFunctions.GetRandomNumber(1.09, Math.Pow(level, 1.12)+0.18);
				rewards = Math.Sqrt(DetermineRarityCostMult()) * GetMulletCost() * rewardVar3 * rewardVar * rewardVar2;
				Resource mulletStash = new Resource(ResourceType.mullets, rewards);
				AddExpeditionResourceReward(mulletStash);
				desc += "You found a huge stash of " + rewards.ToString("n0") + " mullets in that stump.  " + RandGen.GetExclamation();
				break;
			
			case ExpedType.tomb:
				// When the book cap is reached this gives the empty-tomb text. When UnlockNextBook
				// returns null, desc stays empty apart from the congratulations appended later.
				if (GM.player.expeditions.booksUnlocked < GM.player.expeditions.maxBooksUnlocked)
				{
					Book book = GM.player.library.UnlockNextBook(GM);
					if (book != null)
					{
						GM.player.expeditions.booksUnlocked += 1;
						desc = "That was a stupidly rich dude's tomb and all you found in there was a book!  Better than nothing, I guess.  The stupidly titled " + book.GetData().name + " has been added to your library!";
						result = book.id;
					}
				}
				else
				{
					desc = "You searched that tomb for hours and found nothing but bones, dust, and inflamed allergies.  What a stupid waste of time!";
				}
				break;
				
			case ExpedType.treasure:
				desc += "Your explorer's somehow found the hidden treasure and gained a bunch of rare resources!  It's a Christmas miracle!";
				
				// Each reward first picks a family: ooze 20%, wood 45%, ore 12%, gems 10%,
				// runestones 8%, and a last 5% also runestones with smaller ranges. Inside each
				// family tier 6 gets 2%, tier 5 6%, tier 4 12%, tier 3 20% and tier 2 60%.
				for (int i = 0; i < numRewards; i++)
				{
					double roll = CustomFunctions.GetRandomNumber(0,1);
					if (roll < 0.20)
					{
						roll = CustomFunctions.GetRandomNumber(0,1);
						if (roll < 0.02)
							AddExpeditionResourceReward(new Resource(ResourceType.ooze6, CustomFunctions.GetRandomNumber(1, level+1)));
						else if (roll < 0.08)
							AddExpeditionResourceReward(new Resource(ResourceType.ooze5, CustomFunctions.GetRandomNumber(1, level*1.5)));
						else if (roll < 0.20)
							AddExpeditionResourceReward(new Resource(ResourceType.ooze4, CustomFunctions.GetRandomNumber(2, level*2)));
						else if (roll < 0.40)
							AddExpeditionResourceReward(new Resource(ResourceType.ooze3, CustomFunctions.GetRandomNumber(3, 1+level*2.5)));
						else
							AddExpeditionResourceReward(new Resource(ResourceType.ooze2, CustomFunctions.GetRandomNumber(5, 3+level*3)));
					}
					else if (roll < 0.65)
					{
						roll = CustomFunctions.GetRandomNumber(0,1);
						if (roll < 0.02)
							AddExpeditionResourceReward(new Resource(ResourceType.wood6, CustomFunctions.GetRandomNumber(1, level)));
						else if (roll < 0.08)
							AddExpeditionResourceReward(new Resource(ResourceType.wood5, CustomFunctions.GetRandomNumber(1, level*1.4)));
						else if (roll < 0.20)
							AddExpeditionResourceReward(new Resource(ResourceType.wood4, CustomFunctions.GetRandomNumber(2, level*1.9)));
						else if (roll < 0.40)
							AddExpeditionResourceReward(new Resource(ResourceType.wood3, CustomFunctions.GetRandomNumber(3, 1+level*2.4)));
						else
							AddExpeditionResourceReward(new Resource(ResourceType.wood2, CustomFunctions.GetRandomNumber(5, 3+level*2.9)));					}
					else if (roll < 0.77)
					{
						roll = CustomFunctions.GetRandomNumber(0,1);
						if (roll < 0.02)
							AddExpeditionResourceReward(new Resource(ResourceType.ore6, CustomFunctions.GetRandomNumber(1, level-1)));
						else if (roll < 0.08)
							AddExpeditionResourceReward(new Resource(ResourceType.ore5, CustomFunctions.GetRandomNumber(1, level*1.3)));
						else if (roll < 0.20)
							AddExpeditionResourceReward(new Resource(ResourceType.ore4, CustomFunctions.GetRandomNumber(2, level*1.8)));
						else if (roll < 0.40)
							AddExpeditionResourceReward(new Resource(ResourceType.ore3, CustomFunctions.GetRandomNumber(3, 1+level*2.3)));
						else
							AddExpeditionResourceReward(new Resource(ResourceType.ore2, CustomFunctions.GetRandomNumber(5, 3+level*2.8)));
					}
					else if (roll < 0.87)
					{
						roll = CustomFunctions.GetRandomNumber(0,1);
						if (roll < 0.02)
							AddExpeditionResourceReward(new Resource(ResourceType.gems6, CustomFunctions.GetRandomNumber(0, level-1)));
						else if (roll < 0.08)
							AddExpeditionResourceReward(new Resource(ResourceType.gems5, CustomFunctions.GetRandomNumber(1, level*1.2)));
						else if (roll < 0.20)
							AddExpeditionResourceReward(new Resource(ResourceType.gems4, CustomFunctions.GetRandomNumber(2, level*1.7)));
						else if (roll < 0.40)
							AddExpeditionResourceReward(new Resource(ResourceType.gems3, CustomFunctions.GetRandomNumber(3, 1+level*2.2)));
						else
							AddExpeditionResourceReward(new Resource(ResourceType.gems2, CustomFunctions.GetRandomNumber(5, 3+level*2.6)));
					}
					else if (roll < 0.95)
					{
						roll = CustomFunctions.GetRandomNumber(0,1);
						if (roll < 0.02)
							AddExpeditionResourceReward(new Resource(ResourceType.runestones6, CustomFunctions.GetRandomNumber(0, level-2)));
						else if (roll < 0.08)
							AddExpeditionResourceReward(new Resource(ResourceType.runestones5, CustomFunctions.GetRandomNumber(1, level*1.1)));
						else if (roll < 0.20)
							AddExpeditionResourceReward(new Resource(ResourceType.runestones4, CustomFunctions.GetRandomNumber(2, level*1.5)));
						else if (roll < 0.40)
							AddExpeditionResourceReward(new Resource(ResourceType.runestones3, CustomFunctions.GetRandomNumber(2, 1+level*2)));
						else
							AddExpeditionResourceReward(new Resource(ResourceType.runestones2, CustomFunctions.GetRandomNumber(4, 3+level*2.5)));
					}
					else
					{
						roll = CustomFunctions.GetRandomNumber(0,1);
						if (roll < 0.02)
							AddExpeditionResourceReward(new Resource(ResourceType.runestones6, CustomFunctions.GetRandomNumber(0, level-3)));
						else if (roll < 0.08)
							AddExpeditionResourceReward(new Resource(ResourceType.runestones5, CustomFunctions.GetRandomNumber(1, level)));
						else if (roll < 0.20)
							AddExpeditionResourceReward(new Resource(ResourceType.runestones4, CustomFunctions.GetRandomNumber(2, 1+level*1.3)));
						else if (roll < 0.40)
							AddExpeditionResourceReward(new Resource(ResourceType.runestones3, CustomFunctions.GetRandomNumber(2, 1+level*1.6)));
						else
							AddExpeditionResourceReward(new Resource(ResourceType.runestones2, CustomFunctions.GetRandomNumber(3, 2+level*2.2)));
					}
				}
				break;
				
				
			case ExpedType.trollTower:
				// A garden upgrade index above 0 means a troll was unlocked; its data is looked up
				// before that check but only used inside it.
				if (GM.player.expeditions.trollsFound < GM.player.expeditions.maxTrollsFound)
				{
					int garInd = GM.player.garden.UnlockNextUpgrade();
					GardenUpgradeData gardData = GardenUpgradeData.GetGardenUpgradeData(garInd);
				
					if (garInd > 0)
					{
						desc += "Your expedition team didn't find a princess at the top of that tower, exactly, but instead found a troll named " + gardData.name + "!  Put it in your garden and feed it some plants!"; 
						GM.player.expeditions.trollsFound += 1;
						result = garInd;
					}
					else
						desc += "It looks like some (disgusting) person used to life at the top of this tower, but it has been vacant for some time now.  Dodged that bullet!";
				}
				else 
					desc += "It looks like some (disgusting) person used to life at the top of this tower, but it has been vacant for some time now.  Dodged that bullet!";
				break;
				
			case ExpedType.well:
				
				for (int i = 0; i < numRewards; i++)
				{
					// The salvage roll's range grows with level, which opens the higher salvage
					// tiers. Level 1 gives a range up to 0.55 (salvage1–4), level 10 up to about
					// 1.76 (up to salvage10), and level 20 up to about 3.8, which reaches
					// salvage14.
					double cutoff4 = -0.5 + Math.Pow(level, 1.4) / 20.0;
					double roll5 = CustomFunctions.GetRandomNumber(0,1+cutoff4);
					Resource salvage;
					if (roll5 <= 0.10f)
						salvage = new Resource(ResourceType.salvage1);
					else if (roll5 <= 0.20f)
						salvage = new Resource(ResourceType.salvage2);
					else if (roll5 <= 0.35f)
						salvage = new Resource(ResourceType.salvage3);
					else if (roll5 <= 0.55f)
						salvage = new Resource(ResourceType.salvage4);
					else if (roll5 <= 0.75f)
						salvage = new Resource(ResourceType.salvage5);
					else if (roll5 <= 0.95f)
						salvage = new Resource(ResourceType.salvage6);
					else if (roll5 <= 1.2f)
						salvage = new Resource(ResourceType.salvage7);
					else if (roll5 <= 1.45f)
						salvage = new Resource(ResourceType.salvage8);
					else if (roll5 <= 1.7f)
						salvage = new Resource(ResourceType.salvage9);
					else if (roll5 <= 1.95f)
						salvage = new Resource(ResourceType.salvage10);
					else if (roll5 <= 2.25f)
						salvage = new Resource(ResourceType.salvage11);
					else if (roll5 <= 2.6f)
						salvage = new Resource(ResourceType.salvage12);
					else if (roll5 <= 3.15f)
						salvage = new Resource(ResourceType.salvage13);
					else
						salvage = new Resource(ResourceType.salvage14);
					
					// The amount cap is 40 minus the square root of a 1–1000 draw, rounded up, so
					// it runs from 39 (draw 1) down to 9 (draw 1000). A draw of 400 gives a cap of
					// 20 and then an amount from 1 to 20.
					roll5 = CustomFunctions.GetRandomNumber(1, 1000);
					roll5 = 40.0f - (float)Math.Sqrt(roll5);
					int amountCutoff = (int)Math.Ceiling(roll5);
					roll5 = CustomFunctions.GetRandomNumber(1, amountCutoff);
					
					salvage.amount = roll5;
					AddExpeditionResourceReward(salvage);
				}
				desc += "You found some shiny junk at the bottom of the well: ";
				// Every merged entry is listed, each followed by " and ", which the fixed closing
				// phrase completes.
				foreach (Resource res in expeditionResourceRewards)
				{
					desc += res.amount.ToString("n0") + " " + res.DisplayName() + " and ";
				}
				desc += "a nice case of tetanus!";
				break;
			}
			
			//loop through rewards and add them
			foreach (Resource res in expeditionResourceRewards)
			{
				// Granting happens only here, on the success path, after every case has filled the
				// lists.
				GM.player.GainResource(res, GM, false);
			}
			
			foreach (Item item in expeditionItemRewards)
			{
				GM.inventoryMgr.GainItem(item, false, Feature.expedition, false);
			}
		
			
			desc += "  " + RandGen.GetCongrats();
			
		}
		//let the manager uploated their reporting
		GM.expeditionMgr.UpdateResultsTooltip(desc);
		
		// XP is distance × 12 × successMult. A 50-distance expedition gives 600 on success and 150
		// on failure; a joyride gives 2400 on success and 600 on failure.
		if (expedType == ExpedType.joyride)
			successMult *= 4.0;
		//won some xp
		GM.expeditionMgr.expedFeature.GainXP(distance*12 * (successMult), GM, GM.expeditionMgr.expedParty);

		//update feature UI
		GM.expeditionMgr.UpdateFeatureXP();
		
		return result;
	}
	
	/// <summary>
	/// Builds a weighted pool of types, picks expedType from it, then rolls baseSuccessChance for
	/// that type. Unlock-style types have low chances that shrink as more of their unlocks are
	/// found. The rarity then lowers the chance for ordinary types and raises it for unlock-style
	/// ones. expedRarity must already be set.
	/// </summary>
	public void DetermineExpeditionType(GameManager GM)
	{
		List<ExpedType> possibleTypes = new List<ExpedType>();
		
		//baseline types available from the start
		for (int i = 0; i < 5; i++)
		{
			// Entries are repeated to weight the pick. With nothing unlocked the pool holds 29
			// entries: 5 each of maps, depot and stump, 3 each of sewer and platMullets, and 2
			// each of joyride and mystery.
			possibleTypes.Add(ExpedType.maps);
			possibleTypes.Add(ExpedType.depot);
			possibleTypes.Add(ExpedType.stump);
		}
		
		for (int i = 0; i < 3; i++)
		{
			possibleTypes.Add(ExpedType.sewer);
			possibleTypes.Add(ExpedType.platMullets);
		}
		
		for (int i = 0; i < 2; i++)
		{
			possibleTypes.Add(ExpedType.joyride);
			possibleTypes.Add(ExpedType.mystery);
		}

		//available after unlock
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.lair))
			for (int i = 0; i < 4; i++)
			{
				// Each unlocked type adds its fixed number of copies, which dilutes the baseline
				// types.
				possibleTypes.Add(ExpedType.lair);
			}
		
		//available after unlock
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.ritualSite))
			for (int i = 0; i < 4; i++)
			{
				possibleTypes.Add(ExpedType.ritualSite);
			}
		
		//available after unlock
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.ruins))
			for (int i = 0; i < 3; i++)
			{
				possibleTypes.Add(ExpedType.ruins);
			}
		
		//available after unlock
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.treasure))
			for (int i = 0; i < 3; i++)
			{
				possibleTypes.Add(ExpedType.treasure);
			}
		
		//available after unlock
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.airshipParts))
			for (int i = 0; i < 2; i++)
			{
				possibleTypes.Add(ExpedType.airshipParts);
			}
		
		//available after unlock
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.well))
			for (int i = 0; i < 3; i++)
			{
				possibleTypes.Add(ExpedType.well);
			}
			
		//available after unlock
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.barn))
			for (int i = 0; i < 3; i++)
			{
				possibleTypes.Add(ExpedType.barn);
			}
		
		//available after unlock, but only if there is an expedition only crafting recipe
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.craftRecipe))
			if (GM.expeditionMgr.GetExpedOnlyCraftReceipe() > 0)
				possibleTypes.Add(ExpedType.craftRecipe);
		
		//available after unlock
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.crestQuest))
		{
			// crestQuest, tomb, artifact, research and trollTower start with one copy, and higher
			// levels of related features add more copies, up to four.
			possibleTypes.Add(ExpedType.crestQuest);
			if (GM.player.GetFeature(Feature.quests).level >= 6)
				possibleTypes.Add(ExpedType.crestQuest);
			if (GM.player.GetFeature(Feature.quests).level >= 12)
				possibleTypes.Add(ExpedType.crestQuest);
			if (GM.player.GetFeature(Feature.expedition).level >= 15)
				possibleTypes.Add(ExpedType.crestQuest);
		}
		
		//available after unlock, but only if there are books left to find
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.tomb))
			if (GM.player.expeditions.booksUnlocked < GM.player.expeditions.maxBooksUnlocked)
			{
				possibleTypes.Add(ExpedType.tomb);
				if (GM.player.GetFeature(Feature.expedition).level >= 8)
					possibleTypes.Add(ExpedType.tomb);
				if (GM.player.GetFeature(Feature.library).level >= 9)
					possibleTypes.Add(ExpedType.tomb);
				if (GM.player.GetFeature(Feature.library).level >= 12)
					possibleTypes.Add(ExpedType.tomb);
			}
			
		//available after unlock, but only if there are an artifacta left to find
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.artifact))
			if (GM.player.expeditions.artifactsUnlocked < GM.player.expeditions.maxArtifactsUnlocked)
			{
				possibleTypes.Add(ExpedType.artifact);
				if (GM.player.GetFeature(Feature.expedition).level >= 6)
					possibleTypes.Add(ExpedType.artifact);
				if (GM.player.GetFeature(Feature.expedition).level >= 9)
					possibleTypes.Add(ExpedType.artifact);
				if (GM.player.GetFeature(Feature.expedition).level >= 12)
					possibleTypes.Add(ExpedType.artifact);
			}
			
		//available after unlock, but only if there is a research only thing left to find
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.research))
			if (GM.player.researchLab.GetNumResearchToUnlock(UnlockType.expedition) > 0)
			{
				possibleTypes.Add(ExpedType.research);
				if (GM.player.GetFeature(Feature.expedition).level >= 10)
					possibleTypes.Add(ExpedType.research);
				if (GM.player.GetFeature(Feature.research).level >= 15)
					possibleTypes.Add(ExpedType.research);
				if (GM.player.GetFeature(Feature.research).level >= 20)
					possibleTypes.Add(ExpedType.research);
			}
				
		//available after unlock, but only if there is a troll location that is still undiscovered
		if (GM.expeditionMgr.IsTypeUnlocked(ExpedType.trollTower))
			if (GM.player.expeditions.trollsFound < 10)
			{
				possibleTypes.Add(ExpedType.trollTower);
				if (GM.player.GetFeature(Feature.expedition).level >= 12)
					possibleTypes.Add(ExpedType.trollTower);
				if (GM.player.GetFeature(Feature.garden).level >= 15)
					possibleTypes.Add(ExpedType.trollTower);
			}
		// With nothing unlocked, a uniform pick from this pool gives maps a 5 in 29 chance, about
		// 17%.
		expedType = CustomFunctions.GetRandomItemInList<ExpedType>(possibleTypes);
		
		//default to a different chance level, so non craft/tome/research/magic specific return 0
		int baseInt = 1;
		
		//determine base success
		switch (expedType)
		{
		// baseInt stays 1 for ordinary types; artifact, craftRecipe, research, tomb and trollTower
		// set it to 2, which flips how rarity affects the chance below.
		case ExpedType.airshipParts :
			baseSuccessChance = UnityEngine.Random.Range(0.5f, 0.8f);
			break;
		// Each artifact already found lowers the chance by 10%: three found turn 0.10 into 0.073.
		case ExpedType.artifact :
			baseSuccessChance = UnityEngine.Random.Range(0.05f, 0.15f);
			baseInt = 2;
			int numArtifacts = GM.player.expeditions.artifactsUnlocked;
			baseSuccessChance *= (float)Math.Pow(0.9, numArtifacts);
			break;
		case ExpedType.barn :
			baseSuccessChance = UnityEngine.Random.Range(0.5f, 0.7f);
			break;
		case ExpedType.craftRecipe :
			baseSuccessChance = UnityEngine.Random.Range(0.05f, 0.15f);
			baseInt = 2;
			break;
		case ExpedType.crestQuest :
			baseSuccessChance = UnityEngine.Random.Range(0.55f, 0.75f);
			break;
		case ExpedType.depot :
			baseSuccessChance = UnityEngine.Random.Range(0.8f, 0.9f);
			break;
		case ExpedType.joyride :
			baseSuccessChance = UnityEngine.Random.Range(0.95f, 0.99f);
			break;
		case ExpedType.lair :
			baseSuccessChance = UnityEngine.Random.Range(0.5f, 0.75f);
			break;
		case ExpedType.maps :
			baseSuccessChance = UnityEngine.Random.Range(0.8f, 0.9f);
			break;
		case ExpedType.mystery :
			baseSuccessChance = UnityEngine.Random.Range(0.0f, 0.9f);
			break;
		case ExpedType.platMullets :
			baseSuccessChance = UnityEngine.Random.Range(0.25f, 0.5f);
			break;
		case ExpedType.research :
			baseSuccessChance = UnityEngine.Random.Range(0.05f, 0.125f);
			baseInt = 2;
			
			// The chance shrinks by 10% for each expedition research already unlocked.
			baseSuccessChance *= (float)Math.Pow(0.9, GM.player.researchLab.GetNumbResUnlocked(UnlockType.expedition));
			break;
		case ExpedType.ritualSite :
			baseSuccessChance = UnityEngine.Random.Range(0.65f, 0.85f);
			break;
		case ExpedType.ruins :
			baseSuccessChance = UnityEngine.Random.Range(0.5f, 0.75f);
			break;
		case ExpedType.stump :
		case ExpedType.sewer :
			baseSuccessChance = UnityEngine.Random.Range(0.8f, 0.95f);
			break;
		case ExpedType.tomb:
			baseSuccessChance = UnityEngine.Random.Range(0.05f, 0.11f);
			baseInt = 2;
			//reduce the sucess chance depending on how many are left to find
			baseSuccessChance *= (float)Math.Pow(0.9, GM.player.expeditions.booksUnlocked);
			break;
		case ExpedType.treasure:
			baseSuccessChance = UnityEngine.Random.Range(0.25f, 0.6f);
			break;
		case ExpedType.trollTower :
			baseSuccessChance = UnityEngine.Random.Range(0.04f, 0.1f);			
			baseInt = 2;
			baseSuccessChance *= (float)Math.Pow(0.9, GM.player.expeditions.trollsFound);
			break;
		case ExpedType.well :
			baseSuccessChance = UnityEngine.Random.Range(0.65f, 0.85f);
			break;
			
		}
		

		// For ordinary types, rarer expeditions are harder. Example: a depot rolled at 0.85 with
		// legendary rarity becomes 0.6375. Common and crappy match no case and stay unchanged.
		if (baseInt == 1)
		{
			switch (expedRarity)
			{
				
				case Rarity.uncommon : baseSuccessChance *= 0.98f; break;
				case Rarity.rare : baseSuccessChance *= 0.95f; break;
				case Rarity.uber : baseSuccessChance *= 0.9f; break;
				case Rarity.epic : baseSuccessChance *= 0.85f; break;
				case Rarity.legendary : baseSuccessChance *= 0.75f; break;
				case Rarity.mythic : baseSuccessChance *= 0.7f; break;
				case Rarity.divine : baseSuccessChance *= 0.65f; break;
				case Rarity.awesome : baseSuccessChance *= 0.55f; break;
					
			}
		}
		else
		{
			// For unlock-style types, rarer expeditions are easier. Example: a tomb rolled at 0.08
			// with three books found gives 0.058, and legendary raises it to 0.07; such low values
			// fall into the low branch of CalcSuccessChance.
			switch(expedRarity)
			{
					case Rarity.uncommon : baseSuccessChance *= 1.01f; break;
					case Rarity.rare : baseSuccessChance *= 1.04f; break;
					case Rarity.uber : baseSuccessChance *= 1.08f; break;
					case Rarity.epic : baseSuccessChance *= 1.12f; break;
					case Rarity.legendary : baseSuccessChance *= 1.2f; break;
					case Rarity.mythic : baseSuccessChance *= 1.3f; break;
					case Rarity.divine : baseSuccessChance *= 1.4f; break;
					case Rarity.awesome : baseSuccessChance *= 1.5f; break;
			}
		}
	}
	
	/// <summary>
	/// Maps rarity to the multiplier used for distance, costs, expiry and several reward sizes,
	/// rising from 1.1 for uncommon to 2.8 for awesome.
	/// </summary>
	public float DetermineRarityCostMult()
	{
		float rarityCostMult;
		
		switch (expedRarity)
		{
		case Rarity.uncommon : rarityCostMult = 1.1f;
			break;
		case Rarity.rare : rarityCostMult = 1.2f;
			break;
		case Rarity.uber : rarityCostMult = 1.4f;
			break;
		case Rarity.epic : rarityCostMult = 1.6f;
			break;
		case Rarity.legendary : rarityCostMult = 1.8f;
			break;
		case Rarity.mythic : rarityCostMult = 2.0f;
			break;
		case Rarity.divine : rarityCostMult = 2.4f;
			break;
		case Rarity.awesome : rarityCostMult = 2.8f;
			break;
		// Common and crappy, and any other rarity not listed, use 1.
		default : rarityCostMult = 1.0f;
			break;
		}
			return rarityCostMult;
		
	}

	public ResourceType DetermineWhichResourceReward()
	{
		// Inclusive upper bounds give 23% wood, 20% ore, 19% ooze, 14% gems, 12% runestones and
		// 12% prints.
		double roll = CustomFunctions.GetRandomNumber(0,1);
		if (roll <= 0.23)
			return ResourceType.wood;
		else if (roll <= 0.43)
			return ResourceType.ore;
		else if (roll <= 0.62)
			return ResourceType.ooze;
		else if (roll <= 0.76)
			return ResourceType.gems;
		else if (roll <= 0.88)
			return ResourceType.runestones;
		else
			return ResourceType.prints;
			
	}
	
	/// <summary>
	/// Returns the first mullet-type cost converted to base mullets, multiplying by 10 per tier
	/// above the first: 40 mullets3 counts as 4000. Returns 0 if the cost holds no mullets, as with
	/// an instance built by the empty constructor.
	/// </summary>
	public double GetMulletCost()
	{
		foreach (Resource res in costToUndertake)
		{
			switch (res.type)
			{
			case ResourceType.mullets : return res.amount;
			case ResourceType.mullets2 : return 10*res.amount;
			case ResourceType.mullets3 : return 100*res.amount;
			case ResourceType.mullets4 : return 1000*res.amount;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Builds the tier pool that the constructor picks from, starting at {0, 0, 1} so low tiers
	/// dominate. Example for a cap of 5: {0,0,1,1,2,2,3,3,4}, where tier 4 is 1 of 9 entries. Caps
	/// of 7 to 9 add tier 4 and 5 entries again, weighting the pool toward them without adding a
	/// higher tier.
	/// </summary>
	public List<int> GetPossibleResourceTiers(int topResTier)
	{
		List<int> resTiers = new List<int>()
		{
			0,0,1
		};
		
		if (topResTier >= 3)
		{
			resTiers.Add (1);
			resTiers.Add (2);
		}
		if (topResTier >= 4)
		{
			resTiers.Add (2);
			resTiers.Add (3);
		}
		if (topResTier >= 5)
		{
			resTiers.Add (3);
			resTiers.Add (4);
		}
		if (topResTier >= 6)
		{
			resTiers.Add (4);
			resTiers.Add (5);
		}
		if (topResTier >= 7)
		{
			resTiers.Add (4);
			resTiers.Add (5);
		}
		if (topResTier >= 8)
		{
			resTiers.Add (4);
			resTiers.Add (5);
		}
		if (topResTier >= 9)
		{
			resTiers.Add (4);
			resTiers.Add (5);
		}
		
		return resTiers;
	}
	
	/// <summary>
	/// Builds the basic-type pool, with repeats acting as weights. Below 2 the list is empty; the
	/// constructor always passes at least 2. Example for 4: ooze, wood, ore, wood, ore, gems, so
	/// wood and ore are each 2 of 6.
	/// </summary>
	public List<ResourceBasicType> GetPossibleResourceTypes(int topResType)
	{
		List<ResourceBasicType> resType = new List<ResourceBasicType>();
					
		if (topResType >= 2)
		{
			resType.Add(ResourceBasicType.ooze);
			resType.Add(ResourceBasicType.wood);
		}

		if (topResType >= 3)
		{
			resType.Add(ResourceBasicType.ore);
			resType.Add(ResourceBasicType.wood);
		}
		if (topResType >= 4)
		{
			resType.Add(ResourceBasicType.ore);
			resType.Add(ResourceBasicType.gems);
		}
		if (topResType >= 5)
		{
			resType.Add(ResourceBasicType.gems);
			resType.Add(ResourceBasicType.runestones);
		}

		if (topResType >= 6)
		{
			resType.Add(ResourceBasicType.runestones);
			resType.Add(ResourceBasicType.blueprints);
		}
		if (topResType >= 7)
		{
			resType.Add(ResourceBasicType.blueprints);
			resType.Add(ResourceBasicType.turds);
		}
		if (topResType >= 8)
		{
			resType.Add(ResourceBasicType.blueprints);
			resType.Add(ResourceBasicType.turds);
			resType.Add(ResourceBasicType.ooze);
		}
		if (topResType >= 9)
		{
			resType.Add(ResourceBasicType.blueprints);
			resType.Add(ResourceBasicType.turds);
			resType.Add(ResourceBasicType.ooze);
		}

		return resType;
	}

	/// <summary>
	/// Short reward summary per type; an unlisted type gets a placeholder naming the enum value.
	/// </summary>
	public string GetRewardsDesc()
	{
		string result = "";
		
		switch(expedType)
		{
		case ExpedType.airshipParts : result = "Various Airship Parts";
			break;
		case ExpedType.artifact : result = "Discover an artifact";
			break;
		case ExpedType.barn : result = "Various plants";
			break;
		case ExpedType.craftRecipe : result = "Discover a crafting recipe";
			break;
		case ExpedType.crestQuest : result = "Find some Quest Crests";
			break;
		case ExpedType.depot : result = "Various basic tier 1 resources (oak logs, iron ore, etc)";
			break;
		case ExpedType.mystery : result = "Random rewards from an unlocked type";
			break;
		case ExpedType.joyride : result = "Jack Squat (extra XP though)";
			break;
		case ExpedType.lair : result = "Various materials (monster drops)";
			break;
		case ExpedType.maps : result = "Math fragments";
			break;
		case ExpedType.platMullets : result = "Platinum Mullets";
			break;
		case ExpedType.research : result = "Discover a research project";
			break;
		case ExpedType.ritualSite : result = "Various consumables";
			break;
		case ExpedType.ruins : result = "Equipment";
			break;
		case ExpedType.sewer : result = "Turds, crappy equipment";
			break;
		case ExpedType.stump : result = "Mullets";
			break;
		case ExpedType.tomb: result = "Discover a book";
			break;
		case ExpedType.treasure : result = "Various basic tier 2-6 resources";
			break;
		case ExpedType.trollTower : result = "Discover a Troll";
			break;
		case ExpedType.well : result = "Various blacksmith resources";
			break;
			default : result = "Rewards needed for: " + expedType.ToString();
				break;
		}
		
		return result;
	}

	/// <summary>
	/// Display title per type, with the same placeholder for unlisted types.
	/// </summary>
	public string GetTypeDesc()
	{
		string result = "";
		
		switch(expedType)
		{
		case ExpedType.airshipParts : result = "Plunder Airship Parts";
			break;
		case ExpedType.artifact : result = "Locate Lost Artifact";
			break;
		case ExpedType.barn : result = "Busted Barn Break in";
			break;
		case ExpedType.craftRecipe : result = "Burgle Blacksmithing Bastion";
			break;
		case ExpedType.crestQuest : result = "Harried Haunt Hunt";
			break;
		case ExpedType.depot : result = "Raid Resource Repository";
			break;
		case ExpedType.joyride : result = "Just a Joyride Jaunt";
			break;
		case ExpedType.lair : result = "Pillage Monster Lair";
			break;
		case ExpedType.maps : result = "Frolicking For Fragments";
			break;
		case ExpedType.mystery : result = "Mysterious Meanderings";
			break;	
		case ExpedType.platMullets : result = "Sack Stupidologist Sanctuary";
			break;	
		case ExpedType.research : result = "Loot Loathsome Laboratory";
			break;
		case ExpedType.ritualSite : result = "Ransack Ritual Site";
			break;
		case ExpedType.ruins : result = "Reconnoiter Rickety Ruins";
			break;
		case ExpedType.sewer : result = "Search Suspicious Sewer";
			break;
		case ExpedType.stump : result = "Hunt Hidden Hoard";
			break;
		case ExpedType.tomb: result = "Desecrate Decrepit Tomb";
			break;
		case ExpedType.treasure : result = "Unearth Unknown Treasure";
			break;
		case ExpedType.trollTower : result = "Scout Secluded Spire";
			break;
		case ExpedType.well : result = "Investigate Inactive Well";
			break;
		default : result = "Description needed for: " + expedType.ToString();
				break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns one of up to four flavour texts chosen by longDesc (0–3). In each inner switch the
	/// default covers 3 and any other value, so types with fewer cases, such as craftRecipe and
	/// trollTower, share their last text across more indices.
	/// </summary>
	public string GetTypeLongDesc()
	{
		switch(expedType)
		{
		case ExpedType.airshipParts : 
			
			switch(longDesc)
			{
				case 0 : return "A truck commonly used by Stupidologists to transport airship parts was seen broken down not too far from here.  Time to go see if they left anything behind.";
				case 1 : return "You've received a tip about where an unattended airship parts transport truck is going to be in the near future.  Time to take a little trip and make that truck a lot lighter.";
				case 2 : return "One of your heroes, before their heroic turn, once stole a truck full of sirship parts and drove it into a ditch.  Turns out, that turd-for-brains just remembered where they left, so let's take a trip, eh?";
					default : return "Why are all airship parts in trucks?  Why not cars or semi trailers?  Oh well, time to go find another random truck to feed your sproing and sprocket addiction.";
			} 
			
		case ExpedType.artifact : 
			switch(longDesc)
			{
				case 0 : return "Legends tell of a powerful artifact lost long ago when the world was new... well, newer, anyway.  Recent discoveries have provided clues to the whereabouts of this artifact.  Send a team to go find it.";
				case 1 : return "A drunk hero was found babbling about some dumb artifact in the middle of the road.  It sounds like complete nonsense, but it could be legit, so let's get searching for that thing, shall we?";
				case 2 : return "Either the idiot who told you a story was hallucinating or they saw an artifact not too far from here.  Time to look for it based on his lunatic ravings.";
					default : return "You've noticed some details that just don't add up about some babbling you've heard at the tavern recently.  The clues point to an artifact and you think you have figured out where.";
			}
			break;
			
		case ExpedType.barn :
			switch(longDesc)
			{
				case 0 : return "Word in the tavern is that there exists a barn some distance from here that has the potential to house some useful plants for us.  Those trolls are hungry, let's go check!";
				case 1 : return "Someone has apparently found the barn you were raised in, having no manners and all, and that barn should have some plants.  Let's go find the ancestral homeland!";
				case 2 : return "A strangely well kept barn was noticed on a recent expedition.  Most barns are decrepit these days, so this barn must have something worthwhile in it.  Time to go see.";
					default : return "A barn with light coming from it has been noticed a ways from here.  That means there must be something there, and that something should be our something, if you know what I mean.";
			}
			break;

		case ExpedType.craftRecipe : 
			switch(longDesc)
			{
				case 0 : return "Blacksmithing shops were common for a time until people starting making too many weapons and the Stupidologists destroyed most of them.  You think you know where one was and maybe it has clues on how to make better gear.  Time to find out.";
				case 1 : return "A deserted blacksmithing shop has been spotted in the distance on a previous expedition.  You should send a new team to see if anything was left behind that you can use in your fight against the Stupidologists.";
					default : return "A house you saw recently looked like it belonged to one of those doomsday preppers.  I bet there was something good stashed there, you should send a crew to check it out.";
			}
			break;
			
		case ExpedType.crestQuest: 
			switch(longDesc)
			{
				case 0 : return "Rumors swirl of an apparition terrorizing folk in a far off place.  The thing seems obsessed with guarding its treasure from the Stupidologists.  Perhaps if you can find it, you can convince it to lead you to the stash to help you in your fight.";
				case 1 : return "A mysterious ghost has been spotted far from here, but efforts to interact with it in any way have been futile.  Send a team to track it down - it is still here because it has unfinished business, and that unfinished business is probably treasure!";
				case 2 : return "A whiny wraith has been spotted out and about, always babbling on about its name, favorite color, and quest.  It must have died while questing - maybe if you're lucky it died after getting a bunch of quest crests and it'll lead you to them... if you don't get driven crazy by all the whining first.";
					default : return "A sarcastic spectre has been harrasing everyone who passes by in a far flung area a worker just told you about.  It tells everyone that can hear about how no one will ever find its stash.  Sounds like a challenge that you are up for.  Go tell that spectre about your various boils and warts until it gives up the location.";
			}
			break;
			
			
		case ExpedType.depot : 
			switch(longDesc)
			{
				case 0 : return "Explorers have found a Stupidologists depot building filled to the brim with a variety of resources.  It is lightly guarded and ripe for raiding.  Let's go snag what we can without getting into a fight and return with the spoils.";
				case 1 : return "After getting lost for days, an explorer found a shed with some reasources inside.  He was probably drunk, but it seems worth taking a look at";
				case 2 : return "Rumors tell of a building far from here used as storage for the resources vital to your expansion.  You should go see about stealing all that stuff.";
					default : return "A depot building has been discovered that appears to be key to Stupidologist operations.  You should go steall that stuff to mess up their plans and get richer while you are at it!";
			}
			break;
		case ExpedType.joyride : 
			switch(longDesc)
			{
				case 0 : return "This expedition team has been getting really bored lately with all the dumb tree stumps and resource shacks and requests a trip to go check out the local flora and fauna and maybe get wasted by one of those stumps";
				case 1 : return "Think party boat, but instead of a cool boat it is a lame wagon and you get the idea.  Wander around, get lost, have fun, learn lessons, that sort of thing.";
				case 2 : return "Not all who wander are lost, but these tools fully expect to both wander and get lost, but they'll be back with extra experience eventually.";
					default : return "When you live in this dumpster, blowing off some steam means climbing into a cart and wandering this toilet of a world for a while.";
			}
			break;
			
		case ExpedType.lair : 
			switch(longDesc)
			{
				case 0 : return "A monster has been seen eating many an adventuring hero and hording their possessions in its lair.  We're going to sneak in while it is out and loot us some stuff.  Give us the cash to fund our journey!";
				case 1 : return "An explorer spoke of a time he was knock out by a monster and drug to it's lair.  He woke us and run away, but not before noticing there was some nice stuff inside.  Sounds legit, let's go get some.";
				case 2 : return "A rando NPC too insignificant to get a name told one of your heroes about a monster lair they saw recently, we should send a team to go check it out!";
					default : return "You know what sounds awesome?  Sneaking into a powerful monster's lair and stealing its stuff.  Let's do that, we're feeling lucky.";
			}
			break;
			
			
		case ExpedType.maps : 
			switch(longDesc)
			{
				case 0 : return "A drunk rando showed up the tavern lately telling stories of an elementary school he holed up in for a while on his way here.  Perhaps you can find some math fragments there.";
				case 1 : return "Your adventurers took note of a school-looking building off in the distance during a recent jaunt.  Sounds like a place to fill up on some math fragments and make your portal master happy.";
				case 2 : return "An old worker who went to college for engineering way back before the fall believes they remember where that college is.  Time to take a trip there and hopefully collect some math fragments. ";
					default : return "A hero mentioned that they know of a place of learning that had lots of books in it.  They haven't been there in a long time, but since no one reads books anymore, they are probably still there, go check and harvest some math fragments.";
			}
			break;
			
		case ExpedType.mystery : 
			switch(longDesc)
			{
				case 0 : return "Some random drunk dude said 'something' was out there at this particular place.  He passed out and doesn't seem to plan on reviving anytime soon.  Why not go see what this something is?";
				case 1 : return "A worker was messing around with a ouija board and is totally sure it told them to go check out these coordinates because 'for sure' something is there.  Maybe go see?";
				case 2 : return "One of your douche heroes had a dream where there was some awesome stuff at this one place... but they can't remember exactly what this awesome stuff was.  I guess go waste some time?";
					default : return "When you just don't know what to do, blindfold yourself and spin in cicrles and head out to who knows where.  Maybe you'll find something cool.  Maybe you'll find something dumb.  Just call me maybe.";
			}
			break;
			
		case ExpedType.platMullets : 
			switch(longDesc)
			{
				case 0 : return "Rumor tells of a Stupidologist sanctuary some ways away that is extorting platinum mullets from the people.  Time to steal from those rich douches and give the proceeds to worthless drunk heroes!";
				case 1 : return "Apparently a Stupidologist sanctuary some distance from here has started to torrorize the populace with your exploits and are demanding platinum mullets for protection.  I think those sweet, sweet platinum mullets need liberation!";
				case 2 : return "A hero mentioned that on the way here he was harassed by some Stupidologists near a sanctuary and had to give up their last platinum mullet to escape.  Time to make those platinum mullets escape into your bank account, amirite?";
					default : return "A worker who recently showed up told a story about how they were imprisoned in a Supidologist sanctuary and how he once saw they had a cache of platinum mullets there.  It is clear what we need to do.";
			}
			break;
			
		case ExpedType.research : 
			switch(longDesc)
			{
				case 0 : return "A scrap of paper a hero found on the side of the road spoke of a research facility with clues to its location.  Perhaps you can find some clues for additional research projects of your there.  Better get a move on before the Stupidologists move it!";
				case 1 : return "An investigation has revealed the location of a once-secret but now deserted Stupidologist research lab.  In their arrogance, you bet they left something behind we can use for our projects.  Time to see if that bet will pay off.";
				case 2 : return "Stupidologists are not above experimenting on anything and anyone, but when their work is done, they move on.  A former lab's location has been revealed by a newly arrived worker.  Send a team and see what they can find.";
					default : return "In the land that OSHA forgot, laboratories are death traps.  This one is probably abondoned because it killed those who worked there.  So that's means it is unguarded!  Go plunder that booty!";
			}
			break;
			
		case ExpedType.ritualSite : 
			switch(longDesc)
			{
				case 0 : return "Stupidologists have a some weird rituals they perform at special sites.  These sites often have loot around them.  We've found a new one and we'd like to go investigate it.";
				case 1 : return "We found a pretty active ritual site that might not have anything to pilfer, but at least we could spell 'You Suck' on the stone table with our own poop.  Maybe we'll get lucky and also find something useful.";
				case 2 : return "A drunk hero at the tavern gave us a solid lead on the location of a new ritual site.  If we're careful we can sneak in, steal some stuff, and be gone before anyone is the wiser.";
					default : return "Stupidologists just finished construction of a new ritual site and security has not arrived yet so it is ripe for plunder.  Time to sneak in and steal stuff.";
			}
			break;
			
		case ExpedType.ruins : 
			switch(longDesc)
			{
				case 0 : return "Crumbled remains of structures from the old world abound.  One has been found that seems like it could have valuable items hidden within.  Please fund this expedition so we can go take a look.";
				case 1 : return "Everyone likes wandering around broken down buildings and breaking whatver windows are left and such. Yeah, there might be monsters, but that is part of the fun.  Let's go investigate a derelict building!";
				case 2 : return "You've heard about an old building that looks like it might have been an armory or a Wal-Mart of something, time to go check it out.";
					default : return "If we're lucky, these ruins will have boxes of twinkies in the basement.  If we're unlucky, we'll find a decent sword or something.  If we're super unlucky, we'll find syphillis.";
			}
			break;
			
			
		case ExpedType.sewer : 
			switch(longDesc)
			{
				case 0 : return "Most sewers just stink and that's it.  This sewer you are hearing about REALLY stinks.  And not just the smell - something is wrong with the aura of the place.  Time to investigate.";
				case 1 : return "It seems like it is time for a field trip to the place where turds go to die.  There might be some valuable turds and crappy equipment down there, so get moving!";
				case 2 : return "So this is what it has come to.  You are sending people who are your allies, who has chosen to follow your lead... into the sewers... for what?  What have you become?  Oh well, let's do this thing.";
					default : return "Aside from the smell... and all the turds... sewers are actually pretty rad places, full of secrets and treasure.  Grab those nose plugs and go find some of that!";
			}
			break;
			
		case ExpedType.stump : 
			switch(longDesc)
			{
				case 0 : return "Stories tell of a hero who hid his forture in a hollow tree before being captured and killed by Stupidologists.  We found a diary page that has given us enough clues to try a find this thing.";
				case 1 : return "An explorer once saw a tree in the distance that looked like it would be perfect to hide stuff in while peeing in the woods.  A bear chased him away and so he lost the tree, but now he thinks he knows where it is.";
				case 2 : return "We've received a rumor about an old tree stump with a golden glow.  That glow might be something useless, like actual gold, but it might be super worthwhile, like mullets - let's go see.";
					default : return "Yes, it is literally time to go check out a friggin tree stump because for some random reason it will have mullets inside it... maybe.  OK, let's go.";
			}
			break;
			
		case ExpedType.tomb:
			switch(longDesc)
			{
				case 0 : return "Stupidologists often bury their highest ranking members with valuables.  Explorers have found an out of the way tomb that seems like an easy mark.  Not an ideal task, but saving the world requires doing unclean things at times.";
				case 1 : return "Dead people definitely don't need stuff, but sometimes they're buried with stuff, which makes no sense.  Let's go take the stuff from the dead people that don't need stuff!";
				case 2 : return "We might have found an undisturbed tomb from the old world.  Such things could contain powerful objects or dazzling riches.  It is a gross job, but the fight against the stupidologists makes us desperate.";
					default : return "An explorer noticed something about a tomb they passed by that doesn't pass the smell test... and not just because it had a rotting corpse in it.  Go take a peek.";
			}
			break;
			
		case ExpedType.treasure :
			switch(longDesc)
			{
				case 0 : return "Explorers have heard many rumors of a hidden treasure in a far away land. They think they have enough clues to find it if you fund the trip.";
				case 1 : return "After a long night at the tavern, an explorer found an ale-soaked napkin with a map on it.  Must be treasure, let's go look!";
				case 2 : return "Shiny stuff!  Bling!  Moolah!  There is treasure to be had out there and we're going to go find it somehow some way.";
					default : return "A worker that just showed up spoke about the MOAT - Mother of all Treasures - and they have a rough sketch of where it was.  Get a move on!";
			}
			break;
			
		case ExpedType.trollTower : 
			switch(longDesc)
			{
				case 0 : return "A distress call has been heard coming from a tower in the distance.  Your explorers are convinced that it is a damsel in distress that needs rescuing, so sure, you authorize a trip out there.  What is the worst that can happen?";
					default : return "Some weirdo passing through the tavern talked about his girlfriend that he keeps locked up in a tower some distance form here.  That is a super jerk move, so get a crew together and go rescue her!";
			}
			break;
			
		case ExpedType.well :
			switch(longDesc)
			{
				case 0 : return "One of your explorers got a little sick while out on an excursion and barfed into an old well.  They just remembered that there was something shiny down at the bottom of it and described where it might be able to be found.  Time to check it out.";
				case 1 : return "A common place to hide valuables is the bottom of a well and a sharp-eyed explorer noticed a good candidate for just such a cache recently.  Better hurry before the Stupidologists find it!";
				case 2 : return "You have a lead on an old well that might have something in it.  If not, at least you can take a swig of dirty gross well water while you're there.";
					default : return "Well, well, well, it is time to go check out a well, but only if everyone is well and truly feeling well, I guess?";
			}
			break;
			
			// An unlisted type returns a placeholder naming the type and the longDesc index.
			default : return "No description for " + expedType.ToString() + " long desc #" + longDesc.ToString();
			break;
		}
		return "";
	}

	
}
