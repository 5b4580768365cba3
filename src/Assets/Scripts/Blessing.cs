/*
 * Rolls and manages one randomly generated blessing: a timed bonus of one GlobalModTypes kind, its
 * amount, a duration, and a cost paid in either a resource or an item.
 * GenerateRandomBlessingValues is the entry point. It sets slot and level, picks a bonus category
 * weighted by slot, and lets that category's method choose the exact bonus type, amount and
 * costMod. It then picks a cost kind by slot and finally derives the duration. Weighted picks add
 * an entry to a list several times. ExpirationTimerTick drains the duration, while
 * AttemptAutoRenew and ChargeForThisBlessing raise and spend the cost through the GameManager's
 * player and inventory manager.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Blessing
{
	/// <summary>
	/// Display name made from bonusType as the last step of GenerateRandomBlessingValues. It is not
	/// serialized, so a loaded blessing has no name until something sets it again.
	/// </summary>
	[System.NonSerialized]public string name;
	/// <summary>
	/// Rolled between a third of the blessings level and the full level. Because it is a float, the
	/// level/3, level/4 and level/5 terms in the range formulas divide without truncation: level 10
	/// gives 10/4 = 2.5.
	/// </summary>
	[System.NonSerialized]public float level;
	public GlobalModTypes bonusType;
    /// <summary>
    /// Stored as a fraction, because DetermineBonusAmount divides the rolled percentage by 100: a
    /// roll of 12 is stored as 0.12. CalculateCostMod and every cost formula multiply it back in.
    /// </summary>
    public double bonusAmount;
    /// <summary>
    /// Set once per roll and cut by 10% on each successful auto-renew. durationRemaining starts
    /// equal to it and is drained by ExpirationTimerTick.
    /// </summary>
    public float totalDuration;
    public float durationRemaining;
    public bool autoRenew;
    /// <summary>
    /// Upper limit for the raised cost during auto-renew; zero means no limit. It is compared with
    /// either a resource amount or an item quantity, whichever cost kind this blessing has.
    /// </summary>
    public double renewThreshold;
    /// <summary>
    /// The cost methods fill only one of resCost and itemCost. AttemptAutoRenew and
    /// ChargeForThisBlessing test resCost == null to decide which of the two to use.
    /// </summary>
    public Resource resCost = null;
    public Item itemCost = null;
	/// <summary>
	/// Lies between 1 and 5 when bonusAmount falls within its rolled range, as 5 raised to how far
	/// the amount sits between floor and ceiling. It scales every cost formula directly and the
	/// duration through its square root, so stronger rolls both cost more and last longer.
	/// </summary>
	[System.NonSerialized]public float costMod;
	/// <summary>
	/// level divided by the blessings level, so from 1/3 to 1 for a rolled blessing, or exactly 1
	/// when the blessings level is 0. It raises costs through the (1 + levelMod) factor and chooses
	/// the rarity in DetermineEquipmentAndRarity.
	/// </summary>
	[System.NonSerialized]public float levelMod;
	/// <summary>
	/// Selects the weighting tables in DetermineRandomBlessingBonusType and
	/// DetermineBlessingCostType. In DetermineMiscBonus, a value above 2 also adds
	/// chanceBattleBoost.
	/// </summary>
	public int slot;

    /// <summary>
    /// Leaves every field at its default; GenerateRandomBlessingValues is what fills a blessing in.
    /// </summary>
    public Blessing()
    {

    }

    /// <summary>
    /// Tries to renew the blessing for another, 10% shorter term. The stored cost is raised first,
    /// and then three checks run in order: affordability, the duration floor, and the player's
    /// threshold. Returns true only when the blessing was charged and its timer reset. Every
    /// outcome past the opt-out check shows a pop-up.
    /// </summary>
    public bool AttemptAutoRenew(GameManager GM)
    {
        // With auto-renew off, nothing is raised or shown and the call simply reports no renewal.
        if (autoRenew == false)
            return false;

        bool hasCost = false;
        double newCost;

        // Item costs grow by one unit up to 10, then by 10% rounded by Convert.ToInt32, which
        // rounds to nearest with halves going to even. So 10 becomes 11, 11 becomes 12 (from
        // 12.1), 15 becomes 16 (from 16.5), and 20 becomes 22. The raise is applied before the
        // affordability check and is kept even when renewal fails.
        if (resCost == null)
        {
            if (itemCost.quantity <= 10)
                itemCost.quantity += 1;
            else
                itemCost.quantity = System.Convert.ToInt32(itemCost.quantity * 1.1d);

            // Affordability is judged on the full raised cost, here and in the resource branch.
            // ChargeForThisBlessing later spends that cost divided by blessingCostReduxBonus.
            if (GM.player.CanAffordItem(itemCost, GM))
                hasCost = true;

            // newCost carries the raised cost in its own units, an item count or a resource
            // amount, for the threshold comparison below.
            newCost = itemCost.quantity;
        }
        else
        {
            // Resource costs grow by 10% on every attempt and keep the increase whatever the
            // outcome: 1000 becomes 1100, then 1210, then 1331.
            resCost.amount *= 1.1;

            if (GM.player.CanAffordResource(resCost))
                hasCost = true;

            newCost = resCost.amount;
        }

        if (hasCost == true)
        {
            // The duration floor is checked on the term before its 10% cut, scaled by the duration
            // bonus. With a bonus of 1 and a totalDuration of 4000, renewal passes and leaves
            // 3600. The next renewal also passes, since 3600 is not below 3600, and leaves 3240.
            // The one after that is refused.
            if ((float)totalDuration * GM.blessingMgr.blessingDurationBonus < 3600f)
            {
                GM.PopUpBox("Blessing NOT Auto-renewed", "A blessing could not be auto-renewed because it had gotten too short!", 2, Feature.blessings, "Icons/UI/exclamation");
                return false;
            }
            else if (newCost < renewThreshold || renewThreshold == 0)
            {
                GM.PopUpBox("Blessing Auto-renewed", "A blessing was auto-renewed at an increased cost.  Make sure to shut auto-renew off if it is getting too expensive!", 2, Feature.blessings, "Icons/UI/exclamation");
                // Charging happens before the duration is shortened. durationRemaining is then
                // reset to the new, shorter totalDuration: 5000 becomes 4500.
                ChargeForThisBlessing(GM, GM.blessingMgr.blessingCostReduxBonus);
                totalDuration = (float)((float)totalDuration * 0.9f);
                durationRemaining = totalDuration;
                return true;
            }
            else
            {
                GM.PopUpBox("Blessing NOT Auto-renewed", "A blessing was not auto-renewed because it exceeded the cost threshold you set!", 2, Feature.blessings, "Icons/UI/exclamation");
                return false;
            }
        }
        else
        {
            // Reached when auto-renew is on but the raised cost is unaffordable; the raised cost
            // stays stored and the method falls through to return false.
            GM.PopUpBox("Blessing NOT Auto-renewed", "A blessing could not be auto-renewed because you cannot afford it!  It is gone forever and the OMEGA MULLET is super annoyed!", 3, Feature.blessings, "Icons/UI/exclamation");
        }

        return false;
    }

    /// <summary>
    /// Multiplying bonusAmount by 100 turns the fraction back into the units of floor and ceiling.
    /// An amount at the floor gives 5^0 = 1, at the ceiling 5^1 = 5, and halfway 5^0.5 ≈ 2.24. For
    /// example, floor 9, ceiling 19 and bonusAmount 0.14 give an exponent of 0.5. Must run after
    /// bonusAmount is set, as every category method does.
    /// </summary>
    public void CalculateCostMod(float floor, float ceiling)
    {
        this.costMod = (float)Mathf.Pow(5, (float)(this.bonusAmount * 100 - floor) / (ceiling - floor));
    }

    /// <summary>
    /// Entry point for rolling a blessing. slot is set first because both type pickers read it.
    /// level and levelMod are set before the category methods because every range and cost formula
    /// reads them.
    /// </summary>
    public void GenerateRandomBlessingValues(int blessingsLevel, int whichSlot, GameManager GM)
    {
        this.slot = whichSlot;
		this.autoRenew = false;
		
		// Float division with the float Random.Range: a blessings level of 9 rolls a level from 3
		// to 9 and a levelMod from 1/3 to 1.
		float minLevel = blessingsLevel / 3f;
        this.level = Random.Range(minLevel, blessingsLevel);

        // Guards the division below. At blessings level 0 the rolled level is 0 and levelMod is
        // fixed at 1.
        if (blessingsLevel == 0)
            this.levelMod = 1;
        else
            this.levelMod = (float)this.level / (float)blessingsLevel;

        // Order matters. The bonus step sets bonusAmount and costMod, which the cost step
        // multiplies in and DetermineDuration takes the square root of. The name is made last,
        // from the final bonusType.
        this.DetermineRandomBlessingBonusType(GM);
        this.DetermineBlessingCostType(GM);
        this.DetermineDuration();
        this.name = RandGen.GenerateBlessingName(this.bonusType);
	}
	
	/// <summary>
	/// Drains durationRemaining by amount divided by blessingDurationBonus, so a bonus of 2 makes a
	/// blessing last twice as many ticks. Non-positive input changes nothing and returns 0. When
	/// the scaled amount exceeds what remains, the timer stops at 0 and the return is the remainder
	/// divided by the bonus; otherwise the scaled amount is returned. With a bonus of 2, a tick of
	/// 10 with 20 left leaves 15 and returns 5; with 3 left, it leaves 0 and returns 1.5.
	/// </summary>
	public float ExpirationTimerTick(float amount, GameManager GM)
    {
        if (amount <= 0)
            return 0;

        amount /= GM.blessingMgr.blessingDurationBonus;

        if (this.durationRemaining >= amount)
        {
            this.durationRemaining -= amount;
        }
        else
        {
            amount = this.durationRemaining / GM.blessingMgr.blessingDurationBonus;
            this.durationRemaining = 0;
        }

        return amount;
    }

    /// <summary>
    /// Scales what remains by the given factor. Passing the same bonus that ExpirationTimerTick
    /// divides by turns 15 remaining at bonus 2 into 30 in undivided tick units.
    /// </summary>
    public float ReturnTimeLeft(float heroBonus)
    {
        return this.durationRemaining * heroBonus;
    }

    /// <summary>
    /// Picks a bonus category from a slot-specific weighted list, then hands off to one category
    /// method that sets bonusType, bonusAmount and costMod. The category itself is not stored. The
    /// fortress upgrade's level is read once; it widens the lists here and gates types inside the
    /// category methods.
    /// </summary>
    public void DetermineRandomBlessingBonusType(GameManager GM)
    {
        BuildingUpgrade blessingUpgradeBuilding = GM.player.fortress.GetBuilding(40).GetBuildingUpgrade(3);

        BlessingBonusType bbt;

		List<BlessingBonusType> possibleBonusTypes = new List<BlessingBonusType>();
        // Each Add is one ticket, so repeated entries set the odds. Slot 0 has eight: stat 3/8,
        // resource 2/8, and damage, damageReduction and healing 1/8 each. Slot 1 starts with ten
        // and can reach fifteen at upgrade level 5, with advCombat getting a second ticket at
        // level 3. Any slot outside 0 to 4 uses the default list, the only one that holds
        // airshipStuff.
        switch (this.slot)
        {
            case 0:
                for (int i = 0; i < 3; i++)
                    possibleBonusTypes.Add(BlessingBonusType.stat);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingBonusType.resource);

                possibleBonusTypes.Add(BlessingBonusType.damage);
                possibleBonusTypes.Add(BlessingBonusType.damageReduction);
                possibleBonusTypes.Add(BlessingBonusType.healing);

                break;
            case 1:
                possibleBonusTypes.Add(BlessingBonusType.stat);
                possibleBonusTypes.Add(BlessingBonusType.healing);

                for (int i = 0; i < 4; i++)
                    possibleBonusTypes.Add(BlessingBonusType.resource);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingBonusType.damage);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingBonusType.damageReduction);

                if (blessingUpgradeBuilding.level >= 1)
                    possibleBonusTypes.Add(BlessingBonusType.xp);
                if (blessingUpgradeBuilding.level >= 2)
                    possibleBonusTypes.Add(BlessingBonusType.advCombat);
                if (blessingUpgradeBuilding.level >= 3)
                    possibleBonusTypes.Add(BlessingBonusType.advCombat);
                if (blessingUpgradeBuilding.level >= 4)
                    possibleBonusTypes.Add(BlessingBonusType.misc);
                if (blessingUpgradeBuilding.level >= 5)
                    possibleBonusTypes.Add(BlessingBonusType.dropRate);

                break;
            case 2:
                possibleBonusTypes.Add(BlessingBonusType.healing);
                possibleBonusTypes.Add(BlessingBonusType.xp);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingBonusType.damage);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingBonusType.damageReduction);

                if (blessingUpgradeBuilding.level >= 1)
                    possibleBonusTypes.Add(BlessingBonusType.advCombat);
                if (blessingUpgradeBuilding.level >= 2)
                    possibleBonusTypes.Add(BlessingBonusType.misc);
                if (blessingUpgradeBuilding.level >= 3)
                    possibleBonusTypes.Add(BlessingBonusType.advCombat);
                if (blessingUpgradeBuilding.level >= 4)
                    possibleBonusTypes.Add(BlessingBonusType.dropRate);
                if (blessingUpgradeBuilding.level >= 5)
                    possibleBonusTypes.Add(BlessingBonusType.rarity);

                break;
            case 3:
                possibleBonusTypes.Add(BlessingBonusType.misc);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingBonusType.feature);

                for (int i = 0; i < 3; i++)
                    possibleBonusTypes.Add(BlessingBonusType.xp);

                if (blessingUpgradeBuilding.level >= 2)
                    possibleBonusTypes.Add(BlessingBonusType.advCombat);
                if (blessingUpgradeBuilding.level >= 3)
                    possibleBonusTypes.Add(BlessingBonusType.dropRate);

                break;
            case 4:
                possibleBonusTypes.Add(BlessingBonusType.xp);
                possibleBonusTypes.Add(BlessingBonusType.misc);

                for (int i = 0; i < 3; i++)
                    possibleBonusTypes.Add(BlessingBonusType.feature);

                for (int i = 0; i < 3; i++)
                    possibleBonusTypes.Add(BlessingBonusType.rarity);

                if (blessingUpgradeBuilding.level >= 1)
                    possibleBonusTypes.Add(BlessingBonusType.advCombat);
                if (blessingUpgradeBuilding.level >= 2)
                    possibleBonusTypes.Add(BlessingBonusType.dropRate);

                break;
            default:
                possibleBonusTypes.Add(BlessingBonusType.misc);
                possibleBonusTypes.Add(BlessingBonusType.feature);
                possibleBonusTypes.Add(BlessingBonusType.rarity);
                possibleBonusTypes.Add(BlessingBonusType.airshipStuff);
                possibleBonusTypes.Add(BlessingBonusType.advCombat);
                possibleBonusTypes.Add(BlessingBonusType.dropRate);

                break;
        }

        // Unity's integer Random.Range excludes its upper bound, so Count yields an index from 0
        // to Count - 1. Every list above has at least four entries, and each category a list can
        // hold has a case below.
        bbt = possibleBonusTypes[Random.Range(0, possibleBonusTypes.Count)];

        switch (bbt)
        {
            case BlessingBonusType.advCombat:
                this.DetermineAdvancedCombatBonus(blessingUpgradeBuilding.level);
                break;
            case BlessingBonusType.airshipStuff:
                this.DetermineAirshipBonus();
                break;
            case BlessingBonusType.misc:
                this.DetermineMiscBonus(blessingUpgradeBuilding.level);
                break;
            case BlessingBonusType.damage:
                this.DetermineDamageBonus(blessingUpgradeBuilding.level);
                break;
            case BlessingBonusType.damageReduction:
                this.DetermineDamageReductionBonus(blessingUpgradeBuilding.level);
                break;
            case BlessingBonusType.dropRate:
                this.DetermineDropRateBonusChance(blessingUpgradeBuilding.level);
                break;
            case BlessingBonusType.feature:
                this.DetermineFeatureBonus(blessingUpgradeBuilding.level);
                break;
            case BlessingBonusType.healing:
                this.DetermineHPregenAmount();
                break;
            case BlessingBonusType.xp:
                this.DetermineXPbonus(GM, blessingUpgradeBuilding.level);
                break;
            case BlessingBonusType.rarity:
                this.DetermineRarityBonusChance();
                break;
            case BlessingBonusType.resource:
                this.DetermineRandomResourceBonus(blessingUpgradeBuilding.level);
                break;
            case BlessingBonusType.stat:
                this.DetermineRandomBlessingStat(blessingUpgradeBuilding.level);
                break;
        }
    }

    /// <summary>
    /// Needs level, levelMod and costMod, so it runs after the bonus is rolled. For level 10,
    /// levelMod 1 and costMod 2.24: 20 × 1 × 1.497 × 900 ≈ 26,940. The ±20% roll then gives about
    /// 21,550 to 32,330.
    /// </summary>
    public void DetermineDuration()
    {
        this.totalDuration = (this.level + 10) * Mathf.Sqrt(this.levelMod) * Mathf.Sqrt(this.costMod) * 900 * UnityEngine.Random.Range(0.8f, 1.2f);
        this.durationRemaining = this.totalDuration;
    }

    /// <summary>
    /// The helper's roll between floor and ceiling is divided by 100 to store a fraction: a roll of
    /// 12 becomes 0.12. Each category method passes the same floor and ceiling on to
    /// CalculateCostMod, so the amount and costMod share one scale.
    /// </summary>
    public double DetermineBonusAmount(double floor, double ceiling)
    {
        return CustomFunctions.RandomWeightedTowardsMedian(floor, ceiling, 0, 0) / 100;
    }
	
	//Stats
	public void DetermineRandomBlessingStat(int addlUpgBuildingLevel)
	{
		// floor and ceiling start at 0 and 1, and a bonusType with no case in the switch keeps
		// these values. Weights are strength, toughness, intelligence and spirit 5 each; aptitude
		// and perception 4; mulletude 3; agility and luck 2. That makes 35 tickets, plus one
		// allstats ticket from upgrade level 1.
		float floor = 0;
		float ceiling = 1;
		
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>();
		
		for (int i = 0; i < 5; i++)		
			possibleBonusTypes.Add(GlobalModTypes.strength);
			
		for (int i = 0; i < 5; i++)		
			possibleBonusTypes.Add(GlobalModTypes.toughness);
			
		for (int i = 0; i < 5; i++)		
			possibleBonusTypes.Add(GlobalModTypes.intelligence);
			
		for (int i = 0; i < 5; i++)		
			possibleBonusTypes.Add(GlobalModTypes.spirit);
			
		for (int i = 0; i < 4; i++)		
			possibleBonusTypes.Add(GlobalModTypes.aptitude);
			
		for (int i = 0; i < 4; i++)		
			possibleBonusTypes.Add(GlobalModTypes.perception);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.mulletude);
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.agility);
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.luck);
			
		if (addlUpgBuildingLevel >= 1)
			possibleBonusTypes.Add(GlobalModTypes.allstats);
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
	
		switch(this.bonusType)
        {
			case GlobalModTypes.strength:
			case GlobalModTypes.intelligence:
			case GlobalModTypes.aptitude:
			case GlobalModTypes.perception:
				// Ranges grow with level: at level 12, strength gets a floor of 9 and a ceiling of
				// 19, while allstats below gets 4.4 to 9.
				floor = (float)(6 + (this.level / 4));
				ceiling = (float)(15 + (this.level / 3));
				break;
			case GlobalModTypes.toughness:
			case GlobalModTypes.spirit:
				floor = (float)(8 + (this.level / 4));
				ceiling = (float)(18 + (this.level / 3));
				break;
			case GlobalModTypes.agility:
				floor = (float)(5 + (this.level / 4));
				ceiling = (float)(12 + (this.level / 3));
				break;
			case GlobalModTypes.luck:
			case GlobalModTypes.mulletude:
				floor = (float)(15 + (this.level / 4));
				ceiling = (float)(35 + (this.level / 3));
				break;
			case GlobalModTypes.allstats:
				floor = (float)(2 + (this.level / 5));
				ceiling = (float)(5 + (this.level / 3));
				break;
		}

        // Every category method ends with these two calls in this order, because CalculateCostMod
        // reads the bonusAmount just set.
        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//Resources
	public void DetermineRandomResourceBonus(int addlUpgBuildingLevel)
	{
		// Base weights are allMullets 5; allOoze, allWood and allOre 3 each; mathFragments,
		// allGems and allRunestones 2 each; allTurds and allPrints 1 each. That totals 22 tickets,
		// and upgrade levels 1 to 5 each add one more type.
		float floor = 0;
		float ceiling = 1;
		
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>();
		
		for (int i = 0; i < 5; i++)		
			possibleBonusTypes.Add(GlobalModTypes.allMullets);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.allOoze);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.allWood);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.allOre);
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.mathFragments);
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.allGems);
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.allRunestones);
			
		possibleBonusTypes.Add(GlobalModTypes.allTurds);
		possibleBonusTypes.Add(GlobalModTypes.allPrints);
			
		if (addlUpgBuildingLevel >= 1)
			possibleBonusTypes.Add(GlobalModTypes.platMulletChance);
			
		if (addlUpgBuildingLevel >= 2)
			possibleBonusTypes.Add(GlobalModTypes.allBlacksmithResources);
			
		if (addlUpgBuildingLevel >= 3)
			possibleBonusTypes.Add(GlobalModTypes.allDungeonResources);
			
		if (addlUpgBuildingLevel >= 4)
			possibleBonusTypes.Add(GlobalModTypes.allGardenResources);
			
		if (addlUpgBuildingLevel >= 5)
			possibleBonusTypes.Add(GlobalModTypes.allAirshipResources);
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		switch(this.bonusType)
        {
			case GlobalModTypes.allMullets:
			case GlobalModTypes.platMulletChance:
			case GlobalModTypes.mathFragments:
				// Resource ranges add level/3 and level/2, rather than the level/4 and level/3
				// used by most categories, so they climb faster: level 6 gives allMullets a range
				// of 7 to 15.
				floor = (float)(5 + (this.level / 3));
				ceiling = (float)(12 + (this.level / 2));
				break;
			case GlobalModTypes.allOoze:
			case GlobalModTypes.allGems:
				floor = (float)(3.5 + (this.level / 3));
				ceiling = (float)(10.5 + (this.level / 2));
				break;
			case GlobalModTypes.allWood:
				floor = (float)(4.5 + (this.level / 3));
				ceiling = (float)(11.5 + (this.level / 2));
				break;
			case GlobalModTypes.allOre:
				floor = (float)(4 + (this.level / 3));
				ceiling = (float)(11 + (this.level / 2));
				break;
			case GlobalModTypes.allRunestones:
				floor = (float)(3 + (this.level / 3));
				ceiling = (float)(10 + (this.level / 2));
				break;
			case GlobalModTypes.allPrints:
				floor = (float)(2.5 + (this.level / 3));
				ceiling = (float)(9.5 + (this.level / 2));
				break;
			case GlobalModTypes.allTurds:
				floor = (float)(2 + (this.level / 3));
				ceiling = (float)(9 + (this.level / 2));
				break;
			case GlobalModTypes.allBlacksmithResources:
			case GlobalModTypes.allDungeonResources:
			case GlobalModTypes.allGardenResources:
				floor = (float)(5 + (this.level / 4));
				ceiling = (float)(10 + (this.level / 3));
				break;
			case GlobalModTypes.allAirshipResources:
				floor = (float)(4 + (this.level / 4));
				ceiling = (float)(9 + (this.level / 3));
				break;
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//Combat Damage
	public void DetermineDamageBonus(int addlUpgBuildingLevel)
	{
		// The base list has ten tickets: damageRegular 4, damageSkill 3, damageCrit 2 and
		// itemEffectiveness 1. Upgrade levels 1 to 5 add damageBoss, chanceSplash, damageSplash,
		// damageAOE and airshipDamage in turn.
		float floor = 0;
		float ceiling = 1;
		
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>();
		
		for (int i = 0; i < 4; i++)		
			possibleBonusTypes.Add(GlobalModTypes.damageRegular);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.damageSkill);
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.damageCrit);
			
		possibleBonusTypes.Add(GlobalModTypes.itemEffectiveness);
			
		if (addlUpgBuildingLevel >= 1)
			possibleBonusTypes.Add(GlobalModTypes.damageBoss);
			
		if (addlUpgBuildingLevel >= 2)
			possibleBonusTypes.Add(GlobalModTypes.chanceSplash);
			
		if (addlUpgBuildingLevel >= 3)
			possibleBonusTypes.Add(GlobalModTypes.damageSplash);
			
		if (addlUpgBuildingLevel >= 4)
			possibleBonusTypes.Add(GlobalModTypes.damageAOE);
			
		if (addlUpgBuildingLevel >= 5)
			possibleBonusTypes.Add(GlobalModTypes.airshipDamage);
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		switch(this.bonusType)
        {
			case GlobalModTypes.damageRegular:
			case GlobalModTypes.airshipDamage:
				floor = (float)(5 + (this.level / 4));
				ceiling = (float)(12 + (this.level / 3));
				break;
			case GlobalModTypes.damageSkill:
			case GlobalModTypes.itemEffectiveness:
				floor = (float)(6 + (this.level / 4));
				ceiling = (float)(13 + (this.level / 3));
				break;
			case GlobalModTypes.damageCrit:
			case GlobalModTypes.damageSplash:
			case GlobalModTypes.damageAOE:
			case GlobalModTypes.damageBoss:
				floor = (float)(8 + (this.level / 4));
				ceiling = (float)(15 + (this.level / 3));
				break;
			case GlobalModTypes.chanceSplash:
				// chanceSplash has the widest range in this category, adding half of the level to
				// the floor and all of it to the ceiling: level 10 gives 35 to 60.
				floor = (float)(30 + (this.level / 2));
				ceiling = (float)(50 + (this.level));
				break;
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//Damage Reduction
	public void DetermineDamageReductionBonus(int addlUpgBuildingLevel)
	{
		// Seven base tickets: defendRegular 4 and defendSkill 3. defendCrit needs upgrade level 1
		// and chanceCritRedux needs level 2.
		float floor = 0;
		float ceiling = 1;
		
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>();
		
		for (int i = 0; i < 4; i++)		
			possibleBonusTypes.Add(GlobalModTypes.defendRegular);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.defendSkill);
			
		if (addlUpgBuildingLevel >= 1)
			possibleBonusTypes.Add(GlobalModTypes.defendCrit);
			
		if (addlUpgBuildingLevel >= 2)
			possibleBonusTypes.Add(GlobalModTypes.chanceCritRedux);
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		switch(this.bonusType)
        {
			case GlobalModTypes.defendRegular:
			case GlobalModTypes.defendSkill:
				floor = (float)(5 + (this.level / 4));
				ceiling = (float)(15 + (this.level / 3));
				break;
			case GlobalModTypes.defendCrit:
				floor = (float)(8 + (this.level / 4));
				ceiling = (float)(18 + (this.level / 3));
				break;
			case GlobalModTypes.chanceCritRedux:
				floor = (float)(10 + (this.level / 4));
				ceiling = (float)(25 + (this.level / 3));
				break;
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//Advanced Combat
	public void DetermineAdvancedCombatBonus(int addlUpgBuildingLevel)
	{
		// Nine base tickets, with chanceCrit and chanceDodge counted twice; upgrade levels 1 to 5
		// add one type each. Every type that can be listed falls into one of the two range groups
		// below.
		float floor = 0;
		float ceiling = 1;
		
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>();
		
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.chanceCrit);
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.chanceDodge);
			
		possibleBonusTypes.Add(GlobalModTypes.speedSkill);
		possibleBonusTypes.Add(GlobalModTypes.chanceCanx);
		possibleBonusTypes.Add(GlobalModTypes.chanceDeflect);
		possibleBonusTypes.Add(GlobalModTypes.chanceCanxRedux);
		possibleBonusTypes.Add(GlobalModTypes.skillCooldown);
			
		if (addlUpgBuildingLevel >= 1)
			possibleBonusTypes.Add(GlobalModTypes.inflictStatusChance);
			
		if (addlUpgBuildingLevel >= 2)
			possibleBonusTypes.Add(GlobalModTypes.heroItemCooldown);
			
		if (addlUpgBuildingLevel >= 3)
			possibleBonusTypes.Add(GlobalModTypes.skillRecovery);
			
		if (addlUpgBuildingLevel >= 4)
			possibleBonusTypes.Add(GlobalModTypes.speedAttackRecovery);
			
		if (addlUpgBuildingLevel >= 5)
			possibleBonusTypes.Add(GlobalModTypes.speedAttackExecution);
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		switch(this.bonusType)
        {
			case GlobalModTypes.chanceCrit:
			case GlobalModTypes.chanceDodge:
			case GlobalModTypes.chanceCanxRedux:
				floor = (float)(10 + (this.level / 4));
				ceiling = (float)(20 + (this.level / 3));
				break;
			case GlobalModTypes.chanceDeflect:
			case GlobalModTypes.chanceCanx:
			case GlobalModTypes.speedAttackRecovery:
			case GlobalModTypes.speedAttackExecution:
			case GlobalModTypes.speedSkill:
			case GlobalModTypes.skillCooldown:
			case GlobalModTypes.skillRecovery:
			case GlobalModTypes.heroItemCooldown:
			case GlobalModTypes.inflictStatusChance:
				floor = (float)(5 + (this.level / 4));
				ceiling = (float)(12 + (this.level / 3));
				break;
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//Airship
	public void DetermineAirshipBonus()
	{
		// Each of the five airship types is listed once and all share a single range, so only the
		// type varies before the amount is rolled.
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>()
        {
			GlobalModTypes.airshipDamage,
			GlobalModTypes.airshipDefense,
			GlobalModTypes.airshipManueverability,
			GlobalModTypes.airshipRam,
			GlobalModTypes.airshipRepair
		};
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		float floor = (float)(5 + (this.level / 4));
        float ceiling = (float)(12 + (this.level / 3));

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//HP Healing
	public void DetermineHPregenAmount()
	{
		float floor;
		float ceiling;

        // A draw below 0.75 from GetRandomNumber(0, 1) picks speedHealing with the higher base
        // range of 10 to 20. Otherwise speedRez is picked with a base range of 5 to 15; both add
        // the same level terms.
        if (CustomFunctions.GetRandomNumber(0, 1) < 0.75)
        {
            this.bonusType = GlobalModTypes.speedHealing;
			floor = (float)(10 + (this.level / 4));
			ceiling = (float)(20 + (this.level / 3));
		}
		else
		{
			this.bonusType = GlobalModTypes.speedRez;
			floor = (float)(5 + (this.level / 4));
			ceiling = (float)(15 + (this.level / 3));
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	//Features
	public void DetermineFeatureBonus(int addlUpgBuildingLevel)
	{
		float floor = 0;
		float ceiling = 1;
		
		// Thirteen types are listed once and buildSpeed twice, for fifteen base tickets.
		// diveBoost, studySpeed, gardenBoost and dojoTrainSpeed need upgrade levels 1 to 4 in
		// turn. allFortressProduction has the narrowest range, 3 to 5 before the level terms.
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>()
        {
			GlobalModTypes.adventureSpeed,
			GlobalModTypes.allFortressProduction,
			GlobalModTypes.alchTransmuteSpeed,
			GlobalModTypes.alchTransmogrifySpeed,
			GlobalModTypes.apothBrewSpeed,
			GlobalModTypes.apothDistillSpeed,
			GlobalModTypes.craftingSpeed,
			GlobalModTypes.fusionSpeed,
			GlobalModTypes.artChargeAll,
			GlobalModTypes.expedSpeed,
			GlobalModTypes.researchSpeed,
			GlobalModTypes.researchEfficiency,
			GlobalModTypes.blessingPower
		};
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.buildSpeed);
			
		if (addlUpgBuildingLevel >= 1)
			possibleBonusTypes.Add(GlobalModTypes.diveBoost);
			
		if (addlUpgBuildingLevel >= 2)
			possibleBonusTypes.Add(GlobalModTypes.studySpeed);
			
		if (addlUpgBuildingLevel >= 3)
			possibleBonusTypes.Add(GlobalModTypes.gardenBoost);
			
		if (addlUpgBuildingLevel >= 4)
			possibleBonusTypes.Add(GlobalModTypes.dojoTrainSpeed);
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		switch(this.bonusType)
        {
			case GlobalModTypes.allFortressProduction:
				floor = (float)(3 + (this.level / 4));
				ceiling = (float)(5 + (this.level / 3));
				break;
			case GlobalModTypes.researchSpeed:
			case GlobalModTypes.researchEfficiency:
			case GlobalModTypes.blessingPower:
			case GlobalModTypes.diveBoost:
				floor = (float)(3 + (this.level / 4));
				ceiling = (float)(7 + (this.level / 3));
				break;
			case GlobalModTypes.artChargeAll:
				floor = (float)(4 + (this.level / 4));
				ceiling = (float)(8 + (this.level / 3));
				break;
			case GlobalModTypes.adventureSpeed:
			case GlobalModTypes.buildSpeed:
			case GlobalModTypes.expedSpeed:
			case GlobalModTypes.studySpeed:
			case GlobalModTypes.gardenBoost:
			case GlobalModTypes.dojoTrainSpeed:
				floor = (float)(4 + (this.level / 4));
				ceiling = (float)(10 + (this.level / 3));
				break;
			case GlobalModTypes.craftingSpeed:
			case GlobalModTypes.fusionSpeed:
			case GlobalModTypes.alchTransmuteSpeed:
			case GlobalModTypes.alchTransmogrifySpeed:
			case GlobalModTypes.apothBrewSpeed:
			case GlobalModTypes.apothDistillSpeed:
				floor = (float)(9 + (this.level / 4));
				ceiling = (float)(15 + (this.level / 3));
				break;
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//XP
	public void DetermineXPbonus(GameManager GM, int addlUpgBuildingLevel)
	{
		// Fifteen base tickets, four of them xpHero. xpFaction adds two tickets at upgrade level
		// 1. xpAirship adds two only at level 2 and only when the player's airships feature is
		// unlocked. xpHero alone gets the higher ceiling of 20.
		float floor = 0;
		float ceiling = 1;
		
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>();
		
		for (int i = 0; i < 4; i++)		
			possibleBonusTypes.Add(GlobalModTypes.xpHero);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.xpSkill);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.xpClass);
			
		for (int i = 0; i < 3; i++)		
			possibleBonusTypes.Add(GlobalModTypes.xpActivity);
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.xpFeature);
			
		if (addlUpgBuildingLevel >= 1)
		{
			for (int i = 0; i < 2; i++)		
				possibleBonusTypes.Add(GlobalModTypes.xpFaction);
		}
			
		if (addlUpgBuildingLevel >= 2 && GM.player.GetFeature(Feature.airships).unlocked == true)
		{
			for (int i = 0; i < 2; i++)		
				possibleBonusTypes.Add(GlobalModTypes.xpAirship);
		}
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		switch(this.bonusType)
        {
			case GlobalModTypes.xpHero:
				floor = (float)(5 + (this.level / 4));
				ceiling = (float)(20 + (this.level / 3));
				break;
			case GlobalModTypes.xpSkill:
			case GlobalModTypes.xpClass:
			case GlobalModTypes.xpActivity:
			case GlobalModTypes.xpFeature:
			case GlobalModTypes.xpFaction:
			case GlobalModTypes.xpAirship:
				floor = (float)(5 + (this.level / 4));
				ceiling = (float)(15 + (this.level / 3));
				break;
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//Misc
	public void DetermineMiscBonus(int addlUpgBuildingLevel)
	{
		// Three base types. chanceBattleBoost joins only for slots above 2, and upgrade levels 1
		// and 2 add dungeonEventSuccess and foremanLearnSpeed.
		float floor = 0;
		float ceiling = 1;
		
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>()
        {
			GlobalModTypes.eventBoost,
			GlobalModTypes.workerEffectiveness,
			GlobalModTypes.roamerBoost
		};
			
		if (this.slot > 2)
			possibleBonusTypes.Add(GlobalModTypes.chanceBattleBoost);
			
		if (addlUpgBuildingLevel >= 1)
			possibleBonusTypes.Add(GlobalModTypes.dungeonEventSuccess);
			
		if (addlUpgBuildingLevel >= 2)
			possibleBonusTypes.Add(GlobalModTypes.foremanLearnSpeed);
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		switch(this.bonusType)
        {
			case GlobalModTypes.dungeonEventSuccess:
			case GlobalModTypes.workerEffectiveness:
			case GlobalModTypes.foremanLearnSpeed:
			case GlobalModTypes.eventBoost:
				floor = (float)(4 + (this.level / 4));
				ceiling = (float)(12 + (this.level / 3));
				break;
			case GlobalModTypes.chanceBattleBoost:
				// chanceBattleBoost adds half the level to the floor and the whole level to the
				// ceiling: level 10 gives 10 to 25.
				floor = (float)(5 + (this.level / 2));
				ceiling = (float)(15 + (this.level));
				break;
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//Drop Rates
	public void DetermineDropRateBonusChance(int addlUpgBuildingLevel)
	{
		// Four base types. dropChanceUsable needs upgrade level 1, dropChanceEquip level 2 and
		// dropChanceAll level 4; nothing is added at level 3.
		float floor = 0;
		float ceiling = 1;

		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>()
        {
			GlobalModTypes.combatOoze,
			GlobalModTypes.combatMullets,
			GlobalModTypes.itemDupeChance,
			GlobalModTypes.dropChanceMat
		};
			
		if (addlUpgBuildingLevel >= 1)
			possibleBonusTypes.Add(GlobalModTypes.dropChanceUsable);
			
		if (addlUpgBuildingLevel >= 2)
			possibleBonusTypes.Add(GlobalModTypes.dropChanceEquip);
			
		if (addlUpgBuildingLevel >= 4)
			possibleBonusTypes.Add(GlobalModTypes.dropChanceAll);
			
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		switch(this.bonusType)
        {
			case GlobalModTypes.itemDupeChance:
			case GlobalModTypes.dropChanceAll:
			case GlobalModTypes.dropChanceEquip:
				floor = (float)(5 + (this.level / 3));
				ceiling = (float)(15 + (this.level / 2));
				break;
			case GlobalModTypes.dropChanceUsable:
			case GlobalModTypes.dropChanceMat:
				floor = (float)(8 + (this.level / 3));
				ceiling = (float)(18 + (this.level / 2));
				break;
			case GlobalModTypes.itemStackSize:
				break;
			// combatOoze and combatMullets have no case of their own and take this default, the
			// widest range here: level 10 gives 12 to 31.
			default:
				floor = (float)(7 + (this.level / 2));
				ceiling = (float)(21 + (this.level));
				break;
		}

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}
	
	//Rarity
	public void DetermineRarityBonusChance()
	{
		// Five tickets, with heroRarity counted twice. All types share one range whose floor grows
		// by level/5: level 10 gives 7 to about 18.33.
		List<GlobalModTypes> possibleBonusTypes = new List<GlobalModTypes>()
        {
			GlobalModTypes.questRarity,
			GlobalModTypes.equipmentRarity,
			GlobalModTypes.craftRarity
		};
			
		for (int i = 0; i < 2; i++)		
			possibleBonusTypes.Add(GlobalModTypes.heroRarity);
		
		this.bonusType = CustomFunctions.GetRandomItemInList<GlobalModTypes>(possibleBonusTypes);
		
		float floor = (float)(5 + (this.level / 5));
        float ceiling = (float)(15 + (this.level / 3));

        this.bonusAmount = DetermineBonusAmount(floor, ceiling);
        this.CalculateCostMod(floor, ceiling);
	}

    /// <summary>
    /// Chooses what the blessing costs from a slot-weighted list and calls one cost method, which
    /// fills resCost or itemCost. The list starts with one basicResource ticket, so every slot can
    /// roll it. Slots without a case, including 6 and above, can roll only basicResource.
    /// </summary>
    public void DetermineBlessingCostType(GameManager GM)
    {
        List<BlessingCostType> possibleBonusTypes = new List<BlessingCostType>()
        {
            BlessingCostType.basicResource
        };

        switch (this.slot)
        {
            // Slot 0 totals eight tickets: basicResource 5, material 2 and consumable 1. Later
            // slots shift weight toward blacksmith resources, rare materials and plants; only slot
            // 5 can roll equipment, at 1 ticket in 9.
            case 0:
                for (int i = 0; i < 4; i++)
                    possibleBonusTypes.Add(BlessingCostType.basicResource);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.material);

                possibleBonusTypes.Add(BlessingCostType.consumable);

                break;
            case 1:
                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.basicResource);

                for (int i = 0; i < 3; i++)
                    possibleBonusTypes.Add(BlessingCostType.material);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.consumable);

                break;
            case 2:
                possibleBonusTypes.Add(BlessingCostType.basicResource);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.material);

                for (int i = 0; i < 3; i++)
                    possibleBonusTypes.Add(BlessingCostType.consumable);

                possibleBonusTypes.Add(BlessingCostType.blacksmithResource);

                break;
            case 3:
                possibleBonusTypes.Add(BlessingCostType.material);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.consumable);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.blacksmithResource);

                possibleBonusTypes.Add(BlessingCostType.rareMaterial);

                break;
            case 4:
                possibleBonusTypes.Add(BlessingCostType.consumable);

                for (int i = 0; i < 3; i++)
                    possibleBonusTypes.Add(BlessingCostType.blacksmithResource);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.rareMaterial);

                possibleBonusTypes.Add(BlessingCostType.plant);

                break;
            case 5:
                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.blacksmithResource);

                for (int i = 0; i < 3; i++)
                    possibleBonusTypes.Add(BlessingCostType.rareMaterial);

                for (int i = 0; i < 2; i++)
                    possibleBonusTypes.Add(BlessingCostType.plant);

                possibleBonusTypes.Add(BlessingCostType.equipment);

                break;
        }

        // material and rareMaterial share DetermineMaterialCostAmount and are told apart by its
        // rare flag.
        BlessingCostType bct = CustomFunctions.GetRandomItemInList<BlessingCostType>(possibleBonusTypes);

        switch (bct)
        {
            case BlessingCostType.basicResource:
                this.DetermineResourceCostAmount();
                break;
            case BlessingCostType.blacksmithResource:
                this.DetermineBlacksmithResourceCostAmount();
                break;
            case BlessingCostType.consumable:
                this.DetermineComsumableCostAmount(GM);
                break;
            case BlessingCostType.equipment:
                this.DetermineEquipmentAndRarity(GM);
                break;
            case BlessingCostType.material:
                this.DetermineMaterialCostAmount(GM, false);
                break;
            case BlessingCostType.plant:
                this.DeterminePlantCostAmount(GM);
                break;
            case BlessingCostType.rareMaterial:
                this.DetermineMaterialCostAmount(GM, true);
                break;
        }
    }

    //Basic Resource Cost
    public void DetermineResourceCostAmount()
    {
        // Picks a resource family, then a tier within that family gated by level, and sizes the
        // amount with one base formula scaled by a factor per tier.
        List<ResourceBasicType> possibleResourceTypes = new List<ResourceBasicType>();
        List<ResourceType> possibleResourceSubTypes = new List<ResourceType>();

        // Weights are mullets, wood and ore 3 each; ooze, gems and runestones 2 each; blueprints
        // and turds 1 each, for 17 tickets. A draw below 0.33 adds one 'other' ticket, making 18.
        for (int i = 0; i < 3; i++)
        {
            possibleResourceTypes.Add(ResourceBasicType.mullets);
            possibleResourceTypes.Add(ResourceBasicType.wood);
            possibleResourceTypes.Add(ResourceBasicType.ore);
        }

        for (int i = 0; i < 2; i++)
        {
            possibleResourceTypes.Add(ResourceBasicType.ooze);
            possibleResourceTypes.Add(ResourceBasicType.gems);
            possibleResourceTypes.Add(ResourceBasicType.runestones);
        }

        possibleResourceTypes.Add(ResourceBasicType.blueprints);
        possibleResourceTypes.Add(ResourceBasicType.turds);

        if (CustomFunctions.GetRandomNumber(0, 1) < 0.33)
            possibleResourceTypes.Add(ResourceBasicType.other);

        ResourceBasicType rbt = CustomFunctions.GetRandomItemInList<ResourceBasicType>(possibleResourceTypes);
        // The base amount grows by a factor of 1.2 per level. For bonusAmount 0.12, levelMod 0.8,
        // costMod 2 and level 10: 0.12 × 1.8 × 2 × 6.19 × 1000 ≈ 2,675 before the tier factor.
        // First-tier mullets multiply that by 50, to about 133,700.
        double resAmount = this.bonusAmount * (1 + this.levelMod) * this.costMod * System.Math.Pow(1.2, (double)this.level) * 1000;

        // Stays none only for a family without a case; every family in the list sets it below.
        ResourceType type = ResourceType.none;

        // Each family's sub-list gains higher tiers as level passes thresholds. Most tiers are
        // added again once the next threshold is passed, so the pool shifts upward. Each tier's
        // factor is smaller than the one before, so higher tiers cost fewer units.
        switch (rbt)
        {
            case ResourceBasicType.mullets:
                possibleResourceSubTypes.Add(ResourceType.mullets);

                // At level 12 the mullet tiers hold six tickets: one mullets, two mullets2, two
                // mullets3 and one mullets4. Since level is a float, a level of 2.5 already passes
                // the > 2 test.
                if (this.level > 2)
                    possibleResourceSubTypes.Add(ResourceType.mullets2);

                if (this.level > 5)
                {
                    possibleResourceSubTypes.Add(ResourceType.mullets2);
                    possibleResourceSubTypes.Add(ResourceType.mullets3);
                }

                if (this.level > 10)
                {
                    possibleResourceSubTypes.Add(ResourceType.mullets3);
                    possibleResourceSubTypes.Add(ResourceType.mullets4);
                }

                if (this.level > 15)
                    possibleResourceSubTypes.Add(ResourceType.mullets4);

                if (this.level > 20)
                    possibleResourceSubTypes.Add(ResourceType.mullets4);

                // Every family repeats this pattern: draw a tier from the sub-list, then apply
                // that tier's factor to the shared base amount.
                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);
                switch (type)
                {
                    case ResourceType.mullets:
                        resAmount *= 50;
                        break;
                    case ResourceType.mullets2:
                        resAmount *= 6.67;
                        break;
                    case ResourceType.mullets3:
                        resAmount *= 0.9;
                        break;
                    case ResourceType.mullets4:
                        resAmount *= 0.12;
                        break;
                }

                break;
            case ResourceBasicType.wood:
                possibleResourceSubTypes.Add(ResourceType.wood);

                if (this.level > 3)
                    possibleResourceSubTypes.Add(ResourceType.wood2);

                if (this.level > 7)
                {
                    possibleResourceSubTypes.Add(ResourceType.wood2);
                    possibleResourceSubTypes.Add(ResourceType.wood3);
                }

                if (this.level > 12)
                {
                    possibleResourceSubTypes.Add(ResourceType.wood3);
                    possibleResourceSubTypes.Add(ResourceType.wood4);
                }

                if (this.level > 18)
                {
                    possibleResourceSubTypes.Add(ResourceType.wood4);
                    possibleResourceSubTypes.Add(ResourceType.wood5);
                }

                if (this.level > 25)
                {
                    possibleResourceSubTypes.Add(ResourceType.wood5);
                    possibleResourceSubTypes.Add(ResourceType.wood6);
                }

                if (this.level > 30)
                    possibleResourceSubTypes.Add(ResourceType.wood6);

                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);
                switch (type)
                {
                    case ResourceType.wood:
                        resAmount *= 25;
                        break;
                    case ResourceType.wood2:
                        resAmount *= 3.33;
                        break;
                    case ResourceType.wood3:
                        resAmount *= 0.44;
                        break;
                    case ResourceType.wood4:
                        resAmount *= 0.06;
                        break;
                    case ResourceType.wood5:
                        resAmount *= 0.01;
                        break;
                    case ResourceType.wood6:
                        resAmount *= 0.0015;
                        break;
                }

                break;
            case ResourceBasicType.ore:
                possibleResourceSubTypes.Add(ResourceType.ore);

                if (this.level > 4)
                    possibleResourceSubTypes.Add(ResourceType.ore2);

                if (this.level > 8)
                {
                    possibleResourceSubTypes.Add(ResourceType.ore2);
                    possibleResourceSubTypes.Add(ResourceType.ore3);
                }

                if (this.level > 13)
                {
                    possibleResourceSubTypes.Add(ResourceType.ore3);
                    possibleResourceSubTypes.Add(ResourceType.ore4);
                }

                if (this.level > 19)
                {
                    possibleResourceSubTypes.Add(ResourceType.ore4);
                    possibleResourceSubTypes.Add(ResourceType.ore5);
                }

                if (this.level > 27)
                {
                    possibleResourceSubTypes.Add(ResourceType.ore5);
                    possibleResourceSubTypes.Add(ResourceType.ore6);
                }

                if (this.level > 32)
                    possibleResourceSubTypes.Add(ResourceType.ore6);

                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);
                switch (type)
                {
                    case ResourceType.ore:
                        resAmount *= 15;
                        break;
                    case ResourceType.ore2:
                        resAmount *= 2;
                        break;
                    case ResourceType.ore3:
                        resAmount *= 0.27;
                        break;
                    case ResourceType.ore4:
                        resAmount *= 0.036;
                        break;
                    case ResourceType.ore5:
                        resAmount *= 0.0048;
                        break;
                    case ResourceType.ore6:
                        resAmount *= 0.00063;
                        break;
                }

                break;
            case ResourceBasicType.ooze:
                possibleResourceSubTypes.Add(ResourceType.ooze);

                if (this.level > 5)
                    possibleResourceSubTypes.Add(ResourceType.ooze2);

                if (this.level > 9)
                {
                    possibleResourceSubTypes.Add(ResourceType.ooze2);
                    possibleResourceSubTypes.Add(ResourceType.ooze3);
                }

                if (this.level > 14)
                {
                    possibleResourceSubTypes.Add(ResourceType.ooze3);
                    possibleResourceSubTypes.Add(ResourceType.ooze4);
                }

                if (this.level > 20)
                {
                    possibleResourceSubTypes.Add(ResourceType.ooze4);
                    possibleResourceSubTypes.Add(ResourceType.ooze5);
                }

                if (this.level > 28)
                {
                    possibleResourceSubTypes.Add(ResourceType.ooze5);
                    possibleResourceSubTypes.Add(ResourceType.ooze6);
                }

                if (this.level > 33)
                    possibleResourceSubTypes.Add(ResourceType.ooze6);

                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);
                switch (type)
                {
                    case ResourceType.ooze:
                        resAmount *= 4;
                        break;
                    case ResourceType.ooze2:
                        resAmount *= 0.8;
                        break;
                    case ResourceType.ooze3:
                        resAmount *= 0.16;
                        break;
                    case ResourceType.ooze4:
                        resAmount *= 0.04;
                        break;
                    case ResourceType.ooze5:
                        resAmount *= 0.008;
                        break;
                    case ResourceType.ooze6:
                        resAmount *= 0.002;
                        break;
                }

                break;
            case ResourceBasicType.gems:
                possibleResourceSubTypes.Add(ResourceType.gems);

                if (this.level > 5)
                    possibleResourceSubTypes.Add(ResourceType.gems2);

                if (this.level > 9)
                {
                    possibleResourceSubTypes.Add(ResourceType.gems2);
                    possibleResourceSubTypes.Add(ResourceType.gems3);
                }

                if (this.level > 15)
                {
                    possibleResourceSubTypes.Add(ResourceType.gems3);
                    possibleResourceSubTypes.Add(ResourceType.gems4);
                }

                if (this.level > 21)
                {
                    possibleResourceSubTypes.Add(ResourceType.gems4);
                    possibleResourceSubTypes.Add(ResourceType.gems5);
                }

                if (this.level > 29)
                {
                    possibleResourceSubTypes.Add(ResourceType.gems5);
                    possibleResourceSubTypes.Add(ResourceType.gems6);
                }

                if (this.level > 34)
                    possibleResourceSubTypes.Add(ResourceType.gems6);

                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);
                switch (type)
                {
                    case ResourceType.gems:
                        resAmount *= 8;
                        break;
                    case ResourceType.gems2:
                        resAmount *= 1.07;
                        break;
                    case ResourceType.gems3:
                        resAmount *= 0.14;
                        break;
                    case ResourceType.gems4:
                        resAmount *= 0.019;
                        break;
                    case ResourceType.gems5:
                        resAmount *= 0.0025;
                        break;
                    case ResourceType.gems6:
                        resAmount *= 0.000338;
                        break;
                }

                break;
            case ResourceBasicType.runestones:
                possibleResourceSubTypes.Add(ResourceType.runestones);

                if (this.level > 5)
                    possibleResourceSubTypes.Add(ResourceType.runestones2);

                if (this.level > 10)
                {
                    possibleResourceSubTypes.Add(ResourceType.runestones2);
                    possibleResourceSubTypes.Add(ResourceType.runestones3);
                }

                if (this.level > 16)
                {
                    possibleResourceSubTypes.Add(ResourceType.runestones3);
                    possibleResourceSubTypes.Add(ResourceType.runestones4);
                }

                if (this.level > 22)
                {
                    possibleResourceSubTypes.Add(ResourceType.runestones4);
                    possibleResourceSubTypes.Add(ResourceType.runestones5);
                }

                if (this.level > 30)
                {
                    possibleResourceSubTypes.Add(ResourceType.runestones5);
                    possibleResourceSubTypes.Add(ResourceType.runestones6);
                }

                if (this.level > 35)
                    possibleResourceSubTypes.Add(ResourceType.runestones6);

                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);
                switch (type)
                {
                    case ResourceType.runestones:
                        resAmount *= 5;
                        break;
                    case ResourceType.runestones2:
                        resAmount *= 0.667;
                        break;
                    case ResourceType.runestones3:
                        resAmount *= 0.089;
                        break;
                    case ResourceType.runestones4:
                        resAmount *= 0.012;
                        break;
                    case ResourceType.runestones5:
                        resAmount *= 0.0016;
                        break;
                    case ResourceType.runestones6:
                        resAmount *= 0.000211;
                        break;
                }

                break;
            case ResourceBasicType.blueprints:
                possibleResourceSubTypes.Add(ResourceType.prints);

                if (this.level > 6)
                    possibleResourceSubTypes.Add(ResourceType.prints2);

                if (this.level > 11)
                {
                    possibleResourceSubTypes.Add(ResourceType.prints2);
                    possibleResourceSubTypes.Add(ResourceType.prints3);
                }

                if (this.level > 17)
                {
                    possibleResourceSubTypes.Add(ResourceType.prints3);
                    possibleResourceSubTypes.Add(ResourceType.prints4);
                }

                if (this.level > 23)
                {
                    possibleResourceSubTypes.Add(ResourceType.prints4);
                    possibleResourceSubTypes.Add(ResourceType.prints5);
                }

                if (this.level > 31)
                {
                    possibleResourceSubTypes.Add(ResourceType.prints5);
                    possibleResourceSubTypes.Add(ResourceType.prints6);
                }

                if (this.level > 37)
                    possibleResourceSubTypes.Add(ResourceType.prints6);

                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);
                switch (type)
                {
                    case ResourceType.prints:
                        resAmount *= 3;
                        break;
                    case ResourceType.prints2:
                        resAmount *= 0.4;
                        break;
                    case ResourceType.prints3:
                        resAmount *= 0.053;
                        break;
                    case ResourceType.prints4:
                        resAmount *= 0.0071;
                        break;
                    case ResourceType.prints5:
                        resAmount *= 0.00095;
                        break;
                    case ResourceType.prints6:
                        resAmount *= 0.000126;
                        break;
                }

                break;
            case ResourceBasicType.turds:
                possibleResourceSubTypes.Add(ResourceType.turds);

                if (this.level > 6)
                    possibleResourceSubTypes.Add(ResourceType.turds2);

                if (this.level > 11)
                {
                    possibleResourceSubTypes.Add(ResourceType.turds2);
                    possibleResourceSubTypes.Add(ResourceType.turds3);
                }

                if (this.level > 17)
                {
                    possibleResourceSubTypes.Add(ResourceType.turds3);
                    possibleResourceSubTypes.Add(ResourceType.turds4);
                }

                if (this.level > 23)
                {
                    possibleResourceSubTypes.Add(ResourceType.turds4);
                    possibleResourceSubTypes.Add(ResourceType.turds5);
                }

                if (this.level > 31)
                {
                    possibleResourceSubTypes.Add(ResourceType.turds5);
                    possibleResourceSubTypes.Add(ResourceType.turds6);
                }

                if (this.level > 37)
                    possibleResourceSubTypes.Add(ResourceType.turds6);

                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);
                switch (type)
                {
                    case ResourceType.turds:
                        resAmount *= 0.5;
                        break;
                    case ResourceType.turds2:
                        resAmount *= 0.072;
                        break;
                    case ResourceType.turds3:
                        resAmount *= 0.011;
                        break;
                    case ResourceType.turds4:
                        resAmount *= 0.0015;
                        break;
                    case ResourceType.turds5:
                        resAmount *= 0.00021;
                        break;
                    case ResourceType.turds6:
                        resAmount *= 0.00003;
                        break;
                }

                break;

            case ResourceBasicType.other:
                possibleResourceSubTypes.Add(ResourceType.mathFragments);
                possibleResourceSubTypes.Add(ResourceType.marketCredits);

                // Math fragments and market credits get one ticket each, with no level gate.
                type = CustomFunctions.GetRandomItemInList<ResourceType>(possibleResourceSubTypes);

                switch(type)
                {
                    case ResourceType.mathFragments:
                        resAmount *= 2;
                        break;
                    case ResourceType.marketCredits:
                        resAmount *= 3;
                        break;
                }

                break;
        }

        // No lower bound of 1 is applied to this amount, unlike the plant and blacksmith costs.
        this.resCost = new Resource(type, resAmount);
    }

    public void DeterminePlantCostAmount(GameManager GM)
    {
        // Integer Random.Range excludes its upper bound, hence the + 1: with highestUnlockedPlant
        // 4 the ID is 1 to 4. Dividing by plantID makes later plants cost fewer units: 0.12 × 1.8
        // × 2 × 10 × 100 = 432 for plant 1 and 108 for plant 4. Amounts below 1 are raised to 1.
        int plantID = Random.Range(1, GM.player.garden.highestUnlockedPlant + 1);
        ResourceType plantType = PlantData.GetPlantData(plantID).type;
        double resAmount = this.bonusAmount * (1 + this.levelMod) * this.costMod * this.level * 100 / plantID;

        if (resAmount < 1d)
            resAmount = 1d;

        this.resCost = new Resource(plantType, resAmount);
    }

    public void DetermineMaterialCostAmount(GameManager GM, bool rare)
    {
        // The drop is pulled from the drop data of a random map the player has completed.
        Map costMap = GetRandomMapToPullCostsFrom(GM);

        MapData costMapData = MapDB.GetMapData(costMap.mapType, costMap.mapLevel);

        double randomModifier = CustomFunctions.GetRandomNumber(0.9, 1.1);

        int id;

        // Rare drops take a third of the quantity: the 0.9 to 1.1 factor becomes 0.3 to about
        // 0.37.
        if (rare == true)
        {
            id = costMapData.matDrops.GetRandomRareMatDrop();
            randomModifier /= 3;
        }
        else
            id = costMapData.matDrops.GetRandomCommonMatDrop();

        // Math.Ceiling keeps the quantity at 1 or more for any positive product. With bonusAmount
        // 0.12, levelMod 0.8, costMod 2 and factor 1.0, 43.2 becomes 44; a rare drop's 14.4
        // becomes 15. Unlike the resource costs, level does not appear in this formula.
        int quantity = System.Convert.ToInt32(System.Math.Ceiling(this.bonusAmount * (1 + this.levelMod) * this.costMod * randomModifier * 100));
        this.itemCost = new Item(id, quantity);
    }

    public void DetermineComsumableCostAmount(GameManager GM)
    {
        Map costMap = GetRandomMapToPullCostsFrom(GM);

        int id = MapDB.GetMapData(costMap.mapType, costMap.mapLevel).usableDrops.GetRandomDrop();

        // Consumables use a 0.4 to 0.6 factor: the same example at 0.5 gives 21.6, rounded up to
        // 22.
        double randomModifier = CustomFunctions.GetRandomNumber(0.4, 0.6);

        int quantity = System.Convert.ToInt32(System.Math.Ceiling(this.bonusAmount * (1 + this.levelMod) * this.costMod * randomModifier * 100));
        this.itemCost = new Item(id, quantity);
    }

    //Blacksmith Resource Cost
    public void DetermineBlacksmithResourceCostAmount()
    {
        // Salvage tiers 0 to 2 have five tickets each at any level. Higher tiers join as level
        // reaches 3, 4, 5, 6, 8, 10, 12, 15, 18, 21, 25 and 30, with ticket counts falling from
        // four to one. At level 7 the pool holds 15 + 12 + 3 = 30 tickets.
        List<ResourceType> possibleResourceTypes = new List<ResourceType>();

        for (int i = 0; i < 5; i++)
            possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(0));

        for (int i = 0; i < 5; i++)
            possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(1));

        for (int i = 0; i < 5; i++)
            possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(2));

        // Tier gates here use >=, whereas the basic resource tiers use >.
        if (this.level >= 3)
        {
            for (int i = 0; i < 4; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(3));
        }

        if (this.level >= 4)
        {
            for (int i = 0; i < 4; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(4));
        }

        if (this.level >= 5)
        {
            for (int i = 0; i < 4; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(5));
        }

        if (this.level >= 6)
        {
            for (int i = 0; i < 3; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(6));
        }

        if (this.level >= 8)
        {
            for (int i = 0; i < 3; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(7));
        }

        if (this.level >= 10)
        {
            for (int i = 0; i < 3; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(8));
        }

        if (this.level >= 12)
        {
            for (int i = 0; i < 2; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(9));
        }

        if (this.level >= 15)
        {
            for (int i = 0; i < 2; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(10));
        }

        if (this.level >= 18)
        {
            for (int i = 0; i < 2; i++)
                possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(11));
        }

        if (this.level >= 21)
            possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(12));

        if (this.level >= 25)
            possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(13));

        if (this.level >= 30)
            possibleResourceTypes.Add(CustomFunctions.GetSalvageMatFromTier(14));

        ResourceType rt = possibleResourceTypes[Random.Range(0, possibleResourceTypes.Count)];

        // The base amount is linear in level rather than exponential as for basic resources: 0.12
        // × 1.8 × 2 × 10 × 100 = 432.
        double resAmount = this.bonusAmount * (1 + this.levelMod) * this.costMod * this.level * 100;

        // salvage2 through salvage15 divide the amount by a growing divisor, and any type without
        // a case keeps the full amount. For example, salvage4 turns 432 into 108.
        switch (rt)
        {
            case ResourceType.salvage2:
                resAmount = resAmount / 2;
                break;
            case ResourceType.salvage3:
                resAmount = resAmount / 3;
                break;
            case ResourceType.salvage4:
                resAmount = resAmount / 4;
                break;
            case ResourceType.salvage5:
                resAmount = resAmount / 5;
                break;
            case ResourceType.salvage6:
                resAmount = resAmount / 6;
                break;
            case ResourceType.salvage7:
                resAmount = resAmount / 8;
                break;
            case ResourceType.salvage8:
                resAmount = resAmount / 10;
                break;
            case ResourceType.salvage9:
                resAmount = resAmount / 12;
                break;
            case ResourceType.salvage10:
                resAmount = resAmount / 14;
                break;
            case ResourceType.salvage11:
                resAmount = resAmount / 16;
                break;
            case ResourceType.salvage12:
                resAmount = resAmount / 18;
                break;
            case ResourceType.salvage13:
                resAmount = resAmount / 20;
                break;
            case ResourceType.salvage14:
                resAmount = resAmount / 25;
                break;
            case ResourceType.salvage15:
                resAmount = resAmount / 30;
                break;
        }

        // Floor of 1, so a large divisor cannot leave a cost below one unit: 10 / 30 ≈ 0.33
        // becomes 1.
        if (resAmount < 1d)
            resAmount = 1d;

        this.resCost = new Resource(rt, resAmount);
    }

    public void DetermineEquipmentAndRarity(GameManager GM)
    {
        // Equipment is drawn from two levels below the highest completed overworld level.
        int mapLevel = GM.player.maps.GetHighestCompletedOverworldLevel() - 2;

        int eqID = GM.inventoryMgr.GetRandomEquipment(mapLevel).id;
        Rarity rar;

        // Rarity follows levelMod: 0.5 gives uncommon, 0.8 uber and 0.9 epic. A levelMod of
        // exactly 1 lands on common; GenerateRandomBlessingValues produces it when the rolled
        // level equals the blessings level or that level is 0. levelMod from that method is never
        // below 1/3, so on that path the lowest result is common.
        if (this.levelMod < 0.15f)
            rar = Rarity.crappy;
        else if (this.levelMod < 0.35f || this.levelMod >= 1f)
            rar = Rarity.common;
        else if (this.levelMod < 0.55f)
            rar = Rarity.uncommon;
        else if (this.levelMod < 0.73f)
            rar = Rarity.rare;
        else if (this.levelMod < 0.88f)
            rar = Rarity.uber;
        else
            rar = Rarity.epic;

        // Equipment is stored in itemCost, so it goes through the item branches of
        // AttemptAutoRenew and ChargeForThisBlessing.
        this.itemCost = new Equipment(eqID, rar);
    }

    /// <summary>
    /// Spends the blessing's cost reduced by costReduxBonus, working on a copy so the stored cost
    /// keeps its full value for later renewals. Returns true only when the player could afford the
    /// reduced cost and it was spent.
    /// </summary>
    public bool ChargeForThisBlessing(GameManager GM, double costReduxBonus)
    {
        if (this.resCost == null)
        {
            Item tempItem = new Item(this.itemCost.id, this.itemCost.quantity);
            // The int quantity is divided as a double and rounded up: 44 with a bonus of 1.25 is
            // 35.2, charged as 36.
            tempItem.quantity = System.Convert.ToInt32(System.Math.Ceiling(this.itemCost.quantity / costReduxBonus));
            tempItem.rarity = this.itemCost.rarity; // an equipment cost keeps its rarity, as its cost box counts it

            if (GM.player.CanAffordItem(tempItem, GM))
            {
                ItemType type = tempItem.GetData().type; // a new Item is no stack in the inventory: spend the quantity
                if (type == ItemType.consumable) GM.inventoryMgr.DestroyConsumable(tempItem.id, tempItem.quantity, Feature.blessings);
                else if (type == ItemType.material) GM.inventoryMgr.DestroyMaterial(tempItem.id, tempItem.quantity, Feature.blessings);
                else if (type == ItemType.equipment) for (int i = 0; i < tempItem.quantity; i++) GM.player.inv.equipment.Remove(GM.inventoryMgr.GetEquipmentFromInventory(tempItem.id, tempItem.rarity)); // as artifacts take theirs
                else GM.inventoryMgr.RemoveItem(tempItem);
                // Only an affordable item cost reaches this point.
                return true;
            }
        }
        else
        {
            Resource tempRes = new Resource(this.resCost.type, this.resCost.amount);
            // Resource costs divide the same way but are floored at 1 instead of rounded up: 1000
            // with a bonus of 1.25 costs 800.
            tempRes.amount /= costReduxBonus;

            if (tempRes.amount < 1d)
                tempRes.amount = 1d;

            if (GM.player.CanAffordResource(tempRes))
            {
                // SpendResource receives the reduced amount, the same one CanAffordResource just
                // checked.
                GM.player.SpendResource(tempRes.type, tempRes.amount);
                return true;
            }
        }

        // Reached when the reduced cost could not be afforded; nothing is spent.
        return false;
    }

    /// <summary>
    /// Collects every completed map from the overworld, dungeon and secret lists, each once, and
    /// picks one at random. DetermineMaterialCostAmount and DetermineComsumableCostAmount read drop
    /// tables from the map it returns.
    /// </summary>
    public Map GetRandomMapToPullCostsFrom(GameManager GM)
    {
        List<Map> mapsList = new List<Map>();

        foreach(Map m in GM.player.maps.overworlds)
        {
            if (m.mapComplete == true)
                mapsList.Add(m);
        }

        foreach (Map m in GM.player.maps.dungeons)
        {
            if (m.mapComplete == true)
                mapsList.Add(m);
        }

        foreach (Map m in GM.player.maps.secret)
        {
            if (m.mapComplete == true)
                mapsList.Add(m);
        }

        return CustomFunctions.GetRandomItemInList<Map>(mapsList);
    }
}
