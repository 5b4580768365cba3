/*
 * Builds one quest: rolls its rarity, picks its target and how much progress it needs, prices its
 * reward, and later builds its text and icon. Set type before the Determine methods run.
 * DetermineValueRequired reads both type and rarity, so DetermineRarity has to run before it, and
 * DetermineValueRequired calls DetermineReward itself at the end. During play, the Apply methods
 * raise currentProgress when the quest's type matches, and also its typeID for kills and
 * resources. GetQuestDescription and GetQuestSprite read the same type, typeID, rarity and
 * progressRequired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable lets Unity and .NET serialization store the public fields, so every field below is
/// part of the quest's stored state.
/// </summary>
[Serializable]
public class Quest
{
    /// <summary>
    /// Selects the branch taken in each switch below. It decides how progressRequired is built,
    /// what typeID means, and which text and icon are shown.
    /// </summary>
    public QuestType type;
    /// <summary>
    /// What typeID means depends on type. For kill it is an enemy id, checked by ApplyKill. For
    /// resource it is a ResourceType value cast to int, checked by ApplyResource. For usable,
    /// material and equipment it is an item id used for the name and icon. Other types don't set it
    /// in DetermineValueRequired.
    /// </summary>
    public int typeID;
    /// <summary>
    /// Counts up from wherever the caller starts it. ApplyProgress overwrites it, while the other
    /// Apply methods add to it.
    /// </summary>
    public double currentProgress;
    /// <summary>
    /// The target progress. DetermineValueRequired always ends with Math.Ceiling, so a stored
    /// target is a whole number even when the formulas give fractions.
    /// </summary>
    public double progressRequired;
    /// <summary>
    /// Set by DetermineRarity and read afterwards through CustomFunctions.GetQuestRarityMod. That
    /// read scales both the target and the reward, so changing rarity after DetermineValueRequired
    /// leaves the two out of step.
    /// </summary>
    public Rarity rarity;
    /// <summary>
    /// For every type except login, DetermineReward floors this and lifts it to at least 1. For
    /// login, it comes from the fixed table and is then scaled and rounded.
    /// </summary>
    public double reward;
    public bool turnedIn;

    /// <summary>
    /// Replaces currentProgress with the amount given rather than adding to it, so the caller
    /// passes a running total, not an increment. For example, calling with 5 and then with 3 leaves
    /// 3.
    /// </summary>
    public void ApplyProgress(double amount)
    {
        currentProgress = amount;
    }

    /// <summary>
    /// The parameter is also named type and hides the field, so this.type is needed to compare
    /// against the quest's own type. Only the type is checked, not typeID, so any event of a
    /// matching type counts. The default step is one unit.
    /// </summary>
    public void ApplySpecificProgress(QuestType type, double progress = 1)
    {
        if (this.type == type) currentProgress += progress;
    }
    
    /// <summary>
    /// Counts a kill only for kill quests whose typeID equals the enemy id given. killAny quests
    /// are not matched here and need ApplySpecificProgress instead.
    /// </summary>
    public void ApplyKill(int enemyID, int amount = 1)
    {
        if (type == QuestType.kill && typeID == enemyID)
        {
            currentProgress += amount;
        }
    }

    public void ApplyResource(ResourceType res, double amount)
    {
        // ResourceType is cast to int because typeID stores the resource as an int. This is the
        // same cast DetermineValueRequired used when it wrote typeID.
        int resType = (int)res;
        if (type == QuestType.resource && typeID == resType)
        {
            currentProgress += amount;
        }
    }

    /// <summary>
    /// Rolls rarity through a chain of chances. maxRarity picks which table is filled, incUpgrade
    /// and the global quest-rarity modifier scale every entry, and the first entry whose roll
    /// succeeds fixes the rarity.
    /// </summary>
    public void DetermineRarity(int maxRarity, double incUpgrade, GameManager GM)
    {
        // Multiplicative global modifier for quest rarity. It multiplies each chance below
        // together with incUpgrade, so a value of 2 doubles every chance.
        double globalMod = GM.GetGlobalModValue(GlobalModTypes.questRarity, false, ModType.mult);

        // Ten slots, one per rarity value. Slot i maps to rarity value 9 - i. The last slot's 1.00
        // means the chain always ends on value 0 if nothing earlier succeeds. Slots the chosen
        // table leaves at 0 can only be hit by a draw below 0.
        List<double> rarityRolls = new List<double>(){0, 0, 0, 0, 0, 0, 0, 0, 0, 1.00};

        // Each case fills slot 9 - maxRarity upward, so maxRarity is the highest rarity value the
        // roll can reach. For example, case 3 fills slots 6–8 and so can reach values 3, 2 and 1.
        switch (maxRarity)
        {
            // Covers every maxRarity outside 0–8, such as 9 or more. It is the only table that
            // fills slot 0, so only it can produce rarity value 9.
            default:
                rarityRolls[0] = 0.01   * incUpgrade * globalMod;
                rarityRolls[1] = 0.025  * incUpgrade * globalMod;
                rarityRolls[2] = 0.050  * incUpgrade * globalMod;
                rarityRolls[3] = 0.10   * incUpgrade * globalMod;
                rarityRolls[4] = 0.15   * incUpgrade * globalMod;
                rarityRolls[5] = 0.18   * incUpgrade * globalMod;
                rarityRolls[6] = 0.22   * incUpgrade * globalMod;
                rarityRolls[7] = 0.24   * incUpgrade * globalMod;
                rarityRolls[8] = 0.27   * incUpgrade * globalMod;
                break;
            // Leaves slot 0 at zero, so with maxRarity 8 the best reachable result is value 8
            // (slot 1). The chances here are a little lower than in the default table.
            case 8:
                rarityRolls[1] = 0.020  * incUpgrade * globalMod;
                rarityRolls[2] = 0.045  * incUpgrade * globalMod;
                rarityRolls[3] = 0.090  * incUpgrade * globalMod;
                rarityRolls[4] = 0.140  * incUpgrade * globalMod;
                rarityRolls[5] = 0.160  * incUpgrade * globalMod;
                rarityRolls[6] = 0.200  * incUpgrade * globalMod;
                rarityRolls[7] = 0.220  * incUpgrade * globalMod;
                rarityRolls[8] = 0.250  * incUpgrade * globalMod;
                break;
            case 7:
                rarityRolls[2] = 0.040  * incUpgrade * globalMod;
                rarityRolls[3] = 0.080  * incUpgrade * globalMod;
                rarityRolls[4] = 0.120  * incUpgrade * globalMod;
                rarityRolls[5] = 0.140  * incUpgrade * globalMod;
                rarityRolls[6] = 0.160  * incUpgrade * globalMod;
                rarityRolls[7] = 0.180  * incUpgrade * globalMod;
                rarityRolls[8] = 0.200  * incUpgrade * globalMod;
                break;
            case 6:
                rarityRolls[3] = 0.05   * incUpgrade * globalMod;
                rarityRolls[4] = 0.10   * incUpgrade * globalMod;
                rarityRolls[5] = 0.12   * incUpgrade * globalMod;
                rarityRolls[6] = 0.14   * incUpgrade * globalMod;
                rarityRolls[7] = 0.17   * incUpgrade * globalMod;
                rarityRolls[8] = 0.20   * incUpgrade * globalMod;
                break;
            case 5:
                rarityRolls[4] = 0.06   * incUpgrade * globalMod;
                rarityRolls[5] = 0.10   * incUpgrade * globalMod;
                rarityRolls[6] = 0.12   * incUpgrade * globalMod;
                rarityRolls[7] = 0.16   * incUpgrade * globalMod;
                rarityRolls[8] = 0.20   * incUpgrade * globalMod;
                break;
            case 4:
                rarityRolls[5] = 0.07   * incUpgrade * globalMod;
                rarityRolls[6] = 0.10   * incUpgrade * globalMod;
                rarityRolls[7] = 0.14   * incUpgrade * globalMod;
                rarityRolls[8] = 0.20   * incUpgrade * globalMod;
                break;
            case 3:
                rarityRolls[6] = 0.09   * incUpgrade * globalMod;
                rarityRolls[7] = 0.14   * incUpgrade * globalMod;
                rarityRolls[8] = 0.20   * incUpgrade * globalMod;
                break;
            case 2:
                rarityRolls[7] = 0.10   * incUpgrade * globalMod;
                rarityRolls[8] = 0.20   * incUpgrade * globalMod;
                break;
            case 1:
                // With maxRarity 1 only slot 8 has a chance. With both multipliers at 1 that is a
                // 20% chance of value 1, and otherwise slot 9 gives value 0.
                rarityRolls[8] = 0.20   * incUpgrade * globalMod;
                break;
            case 0:
                // Zero skips the roll and sets crappy directly, with no draw and no modifiers.
                rarity = Rarity.crappy;
                return;
        }

        // Walks the slots in order from the rarest value down, with a fresh draw per slot, so a
        // slot is only reached when every earlier slot failed. In the default table with both
        // multipliers at 1, value 9 has a 1% chance and value 8 about 0.99 × 2.5% ≈ 2.5%. Any slot
        // whose scaled chance reaches 1 wins whenever the draw is below it.
        for (int i = 0; i < rarityRolls.Count; i++)
        {
            if (CustomFunctions.GetRandomNumber(0d, 1d) < rarityRolls[i])
            {
                // Maps slot index to rarity value, so slot 0 gives value 9 and slot 8 gives value
                // 1.
                rarity = (Rarity)(9 - i);
                return;
            }
        }
    }

    /// <summary>
    /// Prices the reward from the quest's tier, the basis and extraMult passed in
    /// (DetermineValueRequired passes questLevel and increaseMult), the rarity, and quest upgrade
    /// 6. percentile arrives in 0–2 from the range draw, and the square-root remap below turns 0
    /// into about 0.707, 1 into 1 and 2 into about 1.225.
    /// </summary>
    public void DetermineReward(GameManager GM, QuestTier tier, double percentile, double basis, double extraMult)
    {
        //fewer super high or low rewards
        percentile = Math.Sqrt(1 - (1 - percentile) / 2);

        // Tier base for the reward. Daily, weekly and monthly quests use 0.85, 1.5 and 2.5. Any
        // other tier keeps 1.
        double initial = 1;
        switch (tier)
        {
            case QuestTier.daily:
                initial = 0.85;
                break;
            case QuestTier.weekly:
                initial = 1.5;
                break;
            case QuestTier.monthly:
                initial = 2.5;
                break;
        }
        // Each factor is damped by its exponent, so large bases and multipliers raise the reward
        // slowly. Example: daily, basis 16 gives 16^0.15 ≈ 1.516, percentile 1, and extraMult √2
        // gives (√2)^0.4 ≈ 1.149. With the rarity mod and upgrade both at 1, 0.85 × 1.516 × 1.149
        // ≈ 1.48, which floors to 1.
        reward = Math.Floor(initial * Math.Pow(basis, 0.15) * percentile * Math.Pow(extraMult, 0.4) * CustomFunctions.GetQuestRarityMod(rarity) * GM.player.quester.GetQuestUpgrade(6).value);

        // The floor of 1 also catches zero results, such as an extraMult of 0, which makes the
        // whole product 0.
        if (reward < 1) reward = 1;
    }

    /// <summary>
    /// Sets progressRequired, sometimes typeID, and (through DetermineReward) reward, all from
    /// type, tier, rarity and the player's feature levels. Most branches pick a min–max range,
    /// widen it with a random weekly or monthly multiplier, draw a base from it and scale it by
    /// quest level, rarity and a feature multiplier. The common tail then applies the global
    /// requirement modifier, the reward and rounding up.
    /// </summary>
    public void DetermineValueRequired(QuestTier tier, GameManager GM)
    {
        // The quests feature's level and XP feed every branch through questLevel.
        GameFeature quests = GM.player.GetFeature(Feature.quests);

        // questLevel is 1 plus the quests feature level, plus the fraction returned by
        // GetXpPercentage. For example, level 3 with a fraction of 0.5 gives 4.5. Many branches
        // raise it to a small power, so growth in level changes targets only slowly.
        double questLevel = 1 + quests.level;
        questLevel += quests.GetXpPercentage();

        // Defaults for branches that never overwrite them. randomPercentile stays 1 (a neutral
        // reward factor after DetermineReward's remap) and increaseMult stays 1, for example for
        // intervene, login, equipment and common materials.
        double defaultMin = 1;
        double defaultMax = 1;

        double randomPercentile = 1;
        double increaseMult = 1;

        // Branches that share a case label share one formula. An unlisted type leaves
        // progressRequired unchanged, and that value still goes through the tail below.
        switch (type)
        {
            // Target scales with the alchemy feature level, 10% per level, besides quest level and
            // rarity.
            case QuestType.alchemyConvert:
                defaultMin = 1500;
                defaultMax = 3000;

                // Only weekly and monthly widen the range, and a daily tier keeps the base range.
                // The multiplier is drawn once and applied to both ends, so max stays twice min.
                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyConvertMult = CustomFunctions.GetRandomNumber(3, 5);
                        defaultMin *= weeklyConvertMult;
                        defaultMax *= weeklyConvertMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyConvertMult = CustomFunctions.GetRandomNumber(12, 15);
                        defaultMin *= monthlyConvertMult;
                        defaultMax *= monthlyConvertMult;
                        break;
                }
                double baseConvertRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                // Places the draw in its range on a 0–2 scale: min gives 0, the midpoint 1, max 2.
                // Example: range 1500–3000 and a draw of 2000 give 500 / 750 ≈ 0.667. Every branch
                // below reuses this formula.
                randomPercentile = (baseConvertRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                increaseMult = 1 + GM.player.GetFeature(Feature.alchemy).level * 0.1;

                // Example: questLevel 16 (16^0.25 = 2), a draw of 2000, alchemy level 5 (1.5) and
                // rarity mod 1 give 2 × 2000 × 1.5 = 6000.
                progressRequired = Math.Pow(questLevel, 0.25) * baseConvertRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // This target is a span of time (the description formats it as days, hours, minutes
            // and seconds), scaled by the blessings feature at 3% per level.
            case QuestType.blessed:
                defaultMin = 30000;
                defaultMax = 50000;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyBlessedMult = CustomFunctions.GetRandomNumber(2.5f, 4.5f);
                        defaultMin *= weeklyBlessedMult;
                        defaultMax *= weeklyBlessedMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyBlessedMult = CustomFunctions.GetRandomNumber(11, 14.5f);
                        defaultMin *= monthlyBlessedMult;
                        defaultMax *= monthlyBlessedMult;
                        break;
                }
                double baseBlessedRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseBlessedRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                increaseMult = 1 + GM.player.GetFeature(Feature.blessings).level * 0.03;

                // Uses the gentler exponent 0.15. Example: questLevel 16 gives about 1.516, so a
                // draw of 40000 with blessings level 10 (1.3) and rarity mod 1 gives about 78,800.
                progressRequired = Math.Pow(questLevel, 0.15) * 
                    baseBlessedRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);

                // Per-tier caps, applied before the global requirement modifier: 525,000 for
                // daily, about 3,675,000 for weekly (5,000,000 × 0.735) and about 14,700,000 for
                // monthly (21,000,000 × 0.7). Those products are computed with a float factor, so
                // the cap may differ from the round figure by a fraction.
                switch (tier)
                {
                    case QuestTier.daily:
                        if (progressRequired > 525000) progressRequired = 525000;
                        break;
                    case QuestTier.weekly:
                        if (progressRequired > 5000000 * 0.735f) progressRequired = 5000000 * 0.735f;
                        break;
                    case QuestTier.monthly:
                        if (progressRequired > 21000000 * 0.7f) progressRequired = 21000000 * 0.7f;
                        break;
                }

                break;
            // Five count-based activities share one 10–20 base range and one formula. Only
            // disposal uses the bazaar level for its multiplier, and the other four use the
            // apothecary level.
            case QuestType.brew:
            case QuestType.distill:
            case QuestType.donate:
            case QuestType.disposal:
            case QuestType.marketplacePurchase:
                defaultMin = 10;
                defaultMax = 20;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyBrewMult = CustomFunctions.GetRandomNumber(3, 5);
                        defaultMin *= weeklyBrewMult;
                        defaultMax *= weeklyBrewMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyBrewMult = CustomFunctions.GetRandomNumber(10, 14);
                        defaultMin *= monthlyBrewMult;
                        defaultMax *= monthlyBrewMult;
                        break;
                }
                double baseBrewRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseBrewRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                if (type == QuestType.disposal)
                {
                    increaseMult = 1 + GM.player.GetFeature(Feature.bazaar).level * 0.1;
                }
                else
                {
                    increaseMult = 1 + GM.player.GetFeature(Feature.apothecary).level * 0.1;
                }

                // The full feature multiplier raises the target. It is then replaced by its square
                // root, so DetermineReward gets a weaker factor. Example: apothecary level 10
                // gives 2, so the target is doubled while the reward's extraMult is √2 ≈ 1.414.
                progressRequired = Math.Pow(questLevel, 0.25) * baseBrewRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);
                increaseMult = Math.Pow(increaseMult, 0.5);
                break;
            // Only monthly widens this range. Weekly quests keep the daily 35–70 range. No feature
            // multiplier applies, so increaseMult stays 1.
            case QuestType.cancel:
            case QuestType.concentrate:
                defaultMin = 35;
                defaultMax = 70;

                if (tier == QuestTier.monthly)
                {
                    double monthlyMult = CustomFunctions.GetRandomNumber(3, 4);
                    defaultMin *= monthlyMult;
                    defaultMax *= monthlyMult;
                }
                double baseRespondRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseRespondRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseRespondRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Picks a consumable and asks for a count of it, scaled down for higher-level items.
            // The item's level bounds grow with tier: daily allows anything up to a level tied to
            // questLevel, while weekly and monthly also raise the floor.
            case QuestType.usable:
                double minLevel = 0;
                double maxLevel = 99;

                defaultMin = 5;
                defaultMax = 10;

                switch (tier)
                {
                    case QuestTier.daily:
                        // Daily leaves minLevel at 0 and multiplies questLevel rather than adding
                        // to it. Example: questLevel 4.5, a draw of 2 and rarity mod 1 allow items
                        // up to level 9.
                        maxLevel = questLevel * CustomFunctions.GetRandomNumber(1, 3) * CustomFunctions.GetQuestRarityMod(rarity);
                        break;
                    case QuestTier.weekly:
                        minLevel = CustomFunctions.GetRandomNumber(0, 3) * CustomFunctions.GetQuestRarityMod(rarity);
                        maxLevel = questLevel + CustomFunctions.GetRandomNumber(2, 4) * CustomFunctions.GetQuestRarityMod(rarity);
                        double weeklyUsableMult = CustomFunctions.GetRandomNumber(2, 3);
                        defaultMin *= weeklyUsableMult;
                        defaultMax *= weeklyUsableMult;
                        break;
                    case QuestTier.monthly:
                        minLevel = CustomFunctions.GetRandomNumber(1, 3) * CustomFunctions.GetQuestRarityMod(rarity);
                        maxLevel = questLevel + CustomFunctions.GetRandomNumber(3, 5) * CustomFunctions.GetQuestRarityMod(rarity);
                        double monthlyUsableMult = CustomFunctions.GetRandomNumber(7, 12);
                        defaultMin *= monthlyUsableMult;
                        defaultMax *= monthlyUsableMult;
                        break;
                }
                // GetRandomConsumable takes the upper bound first, then the lower one. The loop
                // below treats a returned id of 0 as no match.
                ItemData consumable = GM.inventoryMgr.GetRandomConsumable(maxLevel, minLevel);

                // Widens the window by 0.1 on each side per attempt until a consumable with a
                // nonzero id comes back, so typeID never ends as 0 here.
                while (consumable.id == 0)
                {
                    maxLevel += 0.1;
                    minLevel -= 0.1;
                    consumable = GM.inventoryMgr.GetRandomConsumable(maxLevel, minLevel);
                }

                typeID = consumable.id;
                double baseUsableRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseUsableRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                // Item level to the 0.4 power divides the target and is passed on as the reward
                // multiplier, so higher-level items need fewer copies but pay more. Example: level
                // 32 gives 32^0.4 = 4. With questLevel 16, a draw of 8 and rarity mod 1, the
                // target is 2 × 8 / 4 = 4.
                increaseMult = Math.Pow((double)consumable.level, 0.4);

                progressRequired = Math.Pow(questLevel, 0.25) * baseUsableRequired * CustomFunctions.GetQuestRarityMod(rarity) / increaseMult;
                break;
            // Blacksmith output counts share a range of 2–5, scaled by blacksmith level at 5% per
            // level.
            case QuestType.craft:
            case QuestType.fuse:
            case QuestType.gainEquipment:
                defaultMin = 2;
                defaultMax = 5;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(3, 5);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(9, 14);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }
                // Acquiring equipment needs more than crafting. Min triples and max grows 2.5×, so
                // the daily range 2–5 becomes 6–12.5 and the spread narrows relative to its size.
                if (type == QuestType.gainEquipment)
                {
                    defaultMin *= 3;
                    defaultMax *= 2.5f;
                }
                double baseEquipmentRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseEquipmentRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                increaseMult = 1 + GM.player.GetFeature(Feature.blacksmith).level * 0.05;

                progressRequired = Math.Pow(questLevel, 0.25) * baseEquipmentRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Combat-event counts share a range and a formula with no feature multiplier, so only
            // quest level, tier and rarity shape the target.
            case QuestType.crit:
            case QuestType.dodge:
            case QuestType.splashTimes:
            case QuestType.clickRoamers:
            case QuestType.deflect:
                defaultMin = 30;
                defaultMax = 60;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(5, 7);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(20, 25);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }
                double baseBattlesRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseBattlesRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseBattlesRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Target is a total delay time with the gentler 0.2 exponent on quest level.
            case QuestType.delay:
                defaultMin = 400;
                defaultMax = 600;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyDelayMult = CustomFunctions.GetRandomNumber(5, 7);
                        defaultMin *= weeklyDelayMult;
                        defaultMax *= weeklyDelayMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyDelayMult = CustomFunctions.GetRandomNumber(18, 23);
                        defaultMin *= monthlyDelayMult;
                        defaultMax *= monthlyDelayMult;
                        break;
                }
                double baseDelayRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseDelayRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.2) * baseDelayRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Scales with dungeon-diving level at 4% per level, and then, as for brewing, hands
            // only the square root of that multiplier to the reward.
            case QuestType.dungeonDives:
                defaultMin = 2;
                defaultMax = 4;
                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(3, 5);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(14, 21);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseDiveRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseDiveRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                increaseMult = 1 + GM.player.GetFeature(Feature.dungeonDiving).level * 0.04;

                progressRequired = Math.Pow(questLevel, 0.2) * baseDiveRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);
                increaseMult = Math.Pow(increaseMult, 0.5);
                break;
            // Success and failure counts of dungeon events share one range and formula.
            case QuestType.dungeonEventSuccess:
            case QuestType.dungeonEventFail:
                defaultMin = 20;
                defaultMax = 40;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(5, 6);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(12, 17);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseEventRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseEventRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseEventRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Ticket count uses the common pattern with no feature multiplier.
            case QuestType.dungeonTickets:
                defaultMin = 10;
                defaultMax = 20;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(4, 6);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(12, 18);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseDungeonTicketsRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseDungeonTicketsRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseDungeonTicketsRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Count of newly explored tiles, with no feature multiplier.
            case QuestType.dungeonTiles:
                defaultMin = 30;
                defaultMax = 60;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(5, 6);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(11, 17);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseDungeonTilesRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseDungeonTilesRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseDungeonTilesRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Enhance, reroll and salvage counts scale with blacksmith level at 3% per level and
            // use the 0.2 exponent.
            case QuestType.enhance:
            case QuestType.reroll:
            case QuestType.salvage:
                defaultMin = 2;
                defaultMax = 4;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(2.5f, 4);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(8, 12);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                // Salvage doubles both ends after the tier multiplier, so a daily salvage range is
                // 4–8.
                if (type == QuestType.salvage)
                {
                    defaultMax *= 2;
                    defaultMin *= 2;
                }
                
                double baseEnhancementRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseEnhancementRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                increaseMult = 1 + GM.player.GetFeature(Feature.blacksmith).level * 0.03;

                progressRequired = Math.Pow(questLevel, 0.2) * baseEnhancementRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Asks for one piece of equipment drawn from a random overworld map near the player's
            // frontier. The target is always 1 before the tail, and the item's level sets the
            // reward multiplier.
            case QuestType.equipment:

                // The highest completed overworld sets the top map. The lower bound is half of it
                // scaled by rarity, so rarer quests draw from later maps.
                int globalHighestMap = GM.player.maps.GetHighestCompletedOverworld().mapLevel;
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // one. Example: highest map 10 with rarity mod 1.5 gives 10 / 2 × 1.5 = 7.5, which
                // becomes 8.
                int globalMapMin = Convert.ToInt32(Math.Floor((double)globalHighestMap) / 2 * CustomFunctions.GetQuestRarityMod(rarity));
                // Keeps the lower bound at least one map below the top, so the range has two or
                // more maps. Example: highest 10 with mod 2 gives 10, which is clamped to 9.
                if (globalMapMin >= globalHighestMap) globalMapMin = globalHighestMap - 1;
                // Unity's integer Random.Range excludes its upper bound, so the + 1 makes the
                // highest completed map itself reachable. Range 8–10 yields 8, 9 or 10.
                int globalMap = UnityEngine.Random.Range(globalMapMin, globalHighestMap + 1);
                typeID = MapDB.GetMapData(MapType.overworld, globalMap).equipDrops.GetRandomDrop();

                ItemData placeholder = ItemDB.GetItemData(typeID);
                // Item level to the 0.4 power goes only to the reward, since the target stays 1.
                // The name placeholder matters only for the level read here.
                increaseMult = Math.Pow((double)placeholder.level, 0.4);
                
                // A target of 1 is at most 10, so the global requirement modifier in the tail
                // leaves it alone.
                progressRequired = 1;
                break;
            // Harvest target scales with garden level at 10% per level.
            case QuestType.harvest:
                defaultMin = 200;
                defaultMax = 400;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(4.5f, 6);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(15, 22);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseHarvestRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseHarvestRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                increaseMult = 1 + GM.player.GetFeature(Feature.garden).level * 0.1;

                progressRequired = Math.Pow(questLevel, 0.25) * baseHarvestRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Infinity-portal wave count with no feature multiplier.
            case QuestType.infintyBattles:
                defaultMin = 10;
                defaultMax = 20;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(3, 5);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(12, 18);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseInfinityRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseInfinityRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseInfinityRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // No range draw, so randomPercentile stays 1. The target is the square root of maxIP,
            // lightly scaled.
            case QuestType.intervene:
                increaseMult = Math.Sqrt(GM.player.interventions.maxIP);

                // Floored here and ceiled again in the tail. Example: maxIP 25 gives 5. With
                // questLevel 16 (16^0.1 ≈ 1.32) and rarity mod 1 that is 6.6, which floors to 6.
                // Since 6 ≤ 10, the global modifier is skipped.
                progressRequired = Math.Floor(Math.Pow(questLevel, 0.1) * increaseMult * CustomFunctions.GetQuestRarityMod(rarity));
                break;
            // Counts kills of one enemy type. The map choice repeats the equipment branch's rules,
            // and typeID becomes a random enemy seen on that map.
            case QuestType.kill:
                defaultMin = 10;
                defaultMax = 20;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(3, 5);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(10, 15);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseKillRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseKillRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseKillRequired * CustomFunctions.GetQuestRarityMod(rarity);

                // These variables were declared in the equipment section. Variables declared in a
                // switch section belong to the whole switch block, so they can be reused here, but
                // they must be assigned again first.
                globalHighestMap = GM.player.maps.GetHighestCompletedOverworld().mapLevel;
                globalMapMin = Convert.ToInt32(Math.Floor((double)globalHighestMap) / 2 * CustomFunctions.GetQuestRarityMod(rarity));
                if (globalMapMin >= globalHighestMap) globalMapMin = globalHighestMap - 1;

                globalMap = UnityEngine.Random.Range(globalMapMin, globalHighestMap + 1);
                MapData enemDrop = MapDB.GetMapData(MapType.overworld, globalMap);

                // typeID becomes an enemy id from the chosen map's encounter list. ApplyKill and
                // the kill description and icon all read it.
                typeID = CustomFunctions.GetRandomItemInList<int>(enemDrop.enemiesEncountered);
                break;
            // Counts kills of any enemy type, with no typeID.
            case QuestType.killAny:
                defaultMin = 400;
                defaultMax = 600;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(5, 6);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(16, 21);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseKillAnyRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseKillAnyRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseKillAnyRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Login quests use fixed tables for both target days and reward instead of formulas.
            // The tail skips DetermineReward for them and only scales the table reward.
            case QuestType.login:
                switch (tier)
                {
                    case QuestTier.weekly:
                        // Weekly targets are only 2–7 days, all at or below 10, so the global
                        // requirement modifier never changes them.
                        switch (rarity)
                        {
                            case Rarity.crappy:
                            case Rarity.common:
                                progressRequired = 2;
                                reward = 2;
                                break;
                            case Rarity.uncommon:
                            case Rarity.rare:
                                progressRequired = 3;
                                reward = 3;
                                break;
                            case Rarity.uber:
                                progressRequired = 4;
                                reward = 4;
                                break;
                            case Rarity.epic:
                                progressRequired = 5;
                                reward = 4;
                                break;
                            case Rarity.legendary:
                            case Rarity.mythic:
                                progressRequired = 6;
                                reward = 5;
                                break;
                            case Rarity.divine:
                            case Rarity.awesome:
                                progressRequired = 7;
                                reward = 6;
                                break;
                        }
                        break;
                    // Every tier except weekly uses this table, daily and monthly alike. Each
                    // rarity step adds 2 days and 1 reward, from 12 days and 3 up to 30 days and
                    // 12. These values are above 10, so the global modifier applies to them.
                    default:
                        switch (rarity)
                        {
                            case Rarity.crappy:
                                progressRequired = 12;
                                reward = 3;
                                break;
                            case Rarity.common:
                                progressRequired = 14;
                                reward = 4;
                                break;
                            case Rarity.uncommon:
                                progressRequired = 16;
                                reward = 5;
                                break;
                            case Rarity.rare:
                                progressRequired = 18;
                                reward = 6;
                                break;
                            case Rarity.uber:
                                progressRequired = 20;
                                reward = 7;
                                break;
                            case Rarity.epic:
                                progressRequired = 22;
                                reward = 8;
                                break;
                            case Rarity.legendary:
                                progressRequired = 24;
                                reward = 9;
                                break;
                            case Rarity.mythic:
                                progressRequired = 26;
                                reward = 10;
                                break;
                            case Rarity.divine:
                                progressRequired = 28;
                                reward = 11;
                                break;
                            case Rarity.awesome:
                                progressRequired = 30;
                                reward = 12;
                                break;
                        }
                        break;
                }
                
                break;
            // Asks the player to hand over a material from one overworld map. A rarity- and
            // tier-scaled chance swaps in a rare material, which needs a third of the count but
            // pays more.
            case QuestType.material:
                defaultMin = 5;
                defaultMax = 10;

                // Chance of trying for a rare material: 5% daily, 7.5% weekly, 10% monthly, each
                // times the rarity mod.
                double matThreshold = 0.05 * CustomFunctions.GetQuestRarityMod(rarity); 

                switch (tier)
                {
                    case QuestTier.weekly:
                        matThreshold = 0.075 * CustomFunctions.GetQuestRarityMod(rarity);
                        double weeklyMult = CustomFunctions.GetRandomNumber(3, 4);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        matThreshold = 0.1 * CustomFunctions.GetQuestRarityMod(rarity);
                        double monthlyMult = CustomFunctions.GetRandomNumber(8, 12);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseMatRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseMatRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseMatRequired * CustomFunctions.GetQuestRarityMod(rarity);
                
                globalHighestMap = GM.player.maps.GetHighestCompletedOverworld().mapLevel;

                // WeightedRange's weight falls as questLevel rises (1 / questLevel^0.25), and the
                // result is rounded with Convert.ToInt32. The lower bound of 0.51 rounds to map 1.
                globalMap = Convert.ToInt32(CustomFunctions.WeightedRange(0.51, globalHighestMap, 1 / Math.Pow(questLevel, 0.25)));
                MapData matDrop = MapDB.GetMapData(MapType.overworld, globalMap);
                // Cleared so the checks below can tell whether a rare material was found.
                typeID = 0;

                if (CustomFunctions.GetRandomNumber(0, 1) < matThreshold)
                {
                    typeID = matDrop.matDrops.GetRandomRareMatDrop();
                    if (typeID > 0)
                    {
                        increaseMult = 1.66;
                        // A positive rare id takes this path. Example: a target of 90 becomes 30,
                        // and the reward multiplier becomes 1.66.
                        progressRequired /= 3;
                    }
                }

                // Falls back to a common material when the rare roll failed or returned no id. In
                // that case increaseMult stays 1.
                if (typeID == 0)
                {
                    typeID = matDrop.matDrops.GetRandomCommonMatDrop();
                }
                break;
            // Completions of any overworld map, with no feature multiplier.
            case QuestType.overworldCompletions:
                defaultMin = 5;
                defaultMax = 10;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(4, 6);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(12, 17);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseOverworldComRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseOverworldComRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseOverworldComRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Research consumption scales strongly with research level (33% per level). Only the
            // 0.4 power of that multiplier reaches the reward: level 3 gives 1.99 on the target
            // but about 1.32 on the reward.
            case QuestType.research:
                defaultMin = 10000;
                defaultMax = 15000;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(4, 6);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(15, 23);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }
                double baseResearchRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseResearchRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                increaseMult = 1 + GM.player.GetFeature(Feature.research).level * 0.33;

                progressRequired = Math.Pow(questLevel, 0.25) * baseResearchRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);
                increaseMult = Math.Pow(increaseMult, 0.4);
                break;
            // Builds a weighted pool of resource families, where duplicates raise the odds, then
            // picks one family and a resource within it. With nothing unlocked and questLevel 6 or
            // lower the pool is 5 basic to 1 particle. With every feature unlocked and questLevel
            // above 7 it holds 18 entries.
            case QuestType.resource:
                List<ResourceSuperType> types = new List<ResourceSuperType>();

                for (int i = 0; i < 5; i++)
                {
                    types.Add(ResourceSuperType.basic);
                }

                types.Add(ResourceSuperType.particle);

                if (GM.player.GetFeature(Feature.blacksmith).unlocked)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        types.Add(ResourceSuperType.salvage);
                    }
                }

                if (questLevel > 6)
                {
                    types.Add(ResourceSuperType.premium);
                }

                if (questLevel > 7)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        types.Add(ResourceSuperType.rare);
                    }
                }

                if (GM.player.GetFeature(Feature.dungeonDiving).unlocked)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        types.Add(ResourceSuperType.dungeonDiver);
                    }
                }

                if (GM.player.GetFeature(Feature.garden).unlocked)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        types.Add(ResourceSuperType.plant);
                    }
                }

                if (GM.player.GetFeature(Feature.airships).unlocked)
                {
                    types.Add(ResourceSuperType.airship);
                }

                // Chooses uniformly from the list, so each family's chance is its entry count over
                // the pool size.
                ResourceSuperType chosen = CustomFunctions.GetRandomItemInList(types);

                switch (chosen)
                {
                    // Basic resources: 18 base entries weighted toward mullets, and more kinds
                    // join as questLevel passes 5, 8, 11 and 14, up to 26 entries in all.
                    case ResourceSuperType.basic:
                        List<ResourceType> resTypes = new List<ResourceType>();

                        for (int i = 0; i < 6; i++)
                        {
                            resTypes.Add(ResourceType.mullets);
                        }

                        for (int i = 0; i < 5; i++)
                        {
                            resTypes.Add(ResourceType.wood);
                        }

                        for (int i = 0; i < 4; i++)
                        {
                            resTypes.Add(ResourceType.ore);
                        }

                        for (int i = 0; i < 3; i++)
                        {
                            resTypes.Add(ResourceType.ooze);
                        }

                        if (questLevel > 5)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                resTypes.Add(ResourceType.gems);
                            }
                        }
                        if (questLevel > 8)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                resTypes.Add(ResourceType.runestones);
                            }
                        }
                        if (questLevel > 11)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                resTypes.Add(ResourceType.prints);
                            }
                        }
                        if (questLevel > 14)
                        {
                            resTypes.Add(ResourceType.turds);
                        }

                        ResourceType resChosen = CustomFunctions.GetRandomItemInList(resTypes);
                        typeID = (int)resChosen;
                        // resTier is the basic type's tier minus 1, so a first-tier basic resource
                        // has resTier 0.
                        int resTier = CustomFunctions.GetBasicResourceTypeTier(CustomFunctions.GetResourceBasicType(resChosen)) - 1;

                        defaultMin = 10000;
                        defaultMax = 20000;

                        switch (tier)
                        {
                            case QuestTier.weekly:
                                double weeklyMult = CustomFunctions.GetRandomNumber(4, 6);
                                defaultMin *= weeklyMult;
                                defaultMax *= weeklyMult;
                                break;
                            case QuestTier.monthly:
                                double monthlyMult = CustomFunctions.GetRandomNumber(12, 23);
                                defaultMin *= monthlyMult;
                                defaultMax *= monthlyMult;
                                break;
                        }

                        double basicResRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                        randomPercentile = (basicResRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                        // Uses a steep 0.9 exponent on quest level and halves the target per
                        // resTier. Example: questLevel 10 (10^0.9 ≈ 7.94), a draw of 15000, rarity
                        // mod 1 and resTier 2 give 7.94 × 15000 / 4 ≈ 29,790.
                        progressRequired = Math.Pow(questLevel, 0.9) * basicResRequired * CustomFunctions.GetQuestRarityMod(rarity) / Math.Pow(2, resTier);
                        // The reward multiplier is resTier^0.25. resTier 1 gives 1 and resTier 16
                        // gives 2. resTier 0 gives 0, and DetermineReward then returns its minimum
                        // of 1.
                        increaseMult = Math.Pow(resTier, 0.25);
                        break;
                    // Salvage resources: 12 base entries across the first three kinds, and higher
                    // kinds join as questLevel passes each threshold from 5 to 30.
                    case ResourceSuperType.salvage:
                        List<ResourceType> salvTypes = new List<ResourceType>();

                        for (int i = 0; i < 4; i++)
                        {
                            salvTypes.Add(ResourceType.salvage1);
                        }

                        for (int i = 0; i < 4; i++)
                        {
                            salvTypes.Add(ResourceType.salvage2);
                        }

                        for (int i = 0; i < 4; i++)
                        {
                            salvTypes.Add(ResourceType.salvage3);
                        }

                        if (questLevel > 5)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                salvTypes.Add(ResourceType.salvage5);
                            }
                        }
                        if (questLevel > 7)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                salvTypes.Add(ResourceType.salvage6);
                            }
                        }
                        if (questLevel > 9)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                salvTypes.Add(ResourceType.salvage7);
                            }
                        }
                        if (questLevel > 11)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                salvTypes.Add(ResourceType.salvage8);
                            }
                        }
                        if (questLevel > 13)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                salvTypes.Add(ResourceType.salvage9);
                            }
                        }
                        if (questLevel > 15)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                salvTypes.Add(ResourceType.salvage10);
                            }
                        }
                        if (questLevel > 17)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                salvTypes.Add(ResourceType.salvage11);
                            }
                        }
                        if (questLevel > 19)
                        {
                            salvTypes.Add(ResourceType.salvage12);
                        }
                        if (questLevel > 22)
                        {
                            salvTypes.Add(ResourceType.salvage13);
                        }
                        if (questLevel > 25)
                        {
                            salvTypes.Add(ResourceType.salvage14);
                        }
                        if (questLevel > 30)
                        {
                            salvTypes.Add(ResourceType.salvage15);
                        }

                        ResourceType salvChosen = CustomFunctions.GetRandomItemInList(salvTypes);
                        // resTier is reused from the basic section and set here to the salvage
                        // tier minus 1.
                        resTier = CustomFunctions.GetSalvageTier(salvChosen) - 1;
                        typeID = (int)salvChosen;

                        defaultMin = 25;
                        defaultMax = 40;

                        switch (tier)
                        {
                            case QuestTier.weekly:
                                double weeklyMult = CustomFunctions.GetRandomNumber(4, 6);
                                defaultMin *= weeklyMult;
                                defaultMax *= weeklyMult;
                                break;
                            case QuestTier.monthly:
                                double monthlyMult = CustomFunctions.GetRandomNumber(12, 23);
                                defaultMin *= monthlyMult;
                                defaultMax *= monthlyMult;
                                break;
                        }

                        double salvRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                        randomPercentile = (salvRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                        increaseMult = 1 + GM.player.GetFeature(Feature.blacksmith).level * 0.1;

                        // Target scales with blacksmith level and shrinks by 10% compounded per
                        // resTier. Example: questLevel 16 (2), a draw of 30, blacksmith level 5
                        // (1.5) and resTier 3 (1.1^3 ≈ 1.331) give 2 × 30 × 1.5 / 1.331 ≈ 67.6.
                        progressRequired = Math.Pow(questLevel, 0.25) * salvRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity) / Math.Pow(1.1, resTier);
                        // The reward gets the fourth root of the blacksmith multiplier times
                        // resTier. Example: (1.5 × 3)^0.25 ≈ 1.46.
                        increaseMult = Math.Pow(increaseMult * resTier, 0.25);
                        break;
                    // Rare resources: five base kinds, with two or three more joining at each
                    // questLevel step from 6 through 18.
                    case ResourceSuperType.rare:

                        List<ResourceType> rareTypes = new List<ResourceType>() 
                        { ResourceType.mullets2, ResourceType.ooze2, ResourceType.wood2, ResourceType.ore2, ResourceType.turds };

                        if (questLevel > 6)
                        {
                            rareTypes.Add(ResourceType.gems2);
                            rareTypes.Add(ResourceType.runestones2);
                        }
                        if (questLevel > 7)
                        {
                            rareTypes.Add(ResourceType.turds2);
                            rareTypes.Add(ResourceType.mullets3);
                        }
                        if (questLevel > 8)
                        {
                            rareTypes.Add(ResourceType.ooze3);
                            rareTypes.Add(ResourceType.wood3);
                        }
                        if (questLevel > 9)
                        {
                            rareTypes.Add(ResourceType.prints2);
                            rareTypes.Add(ResourceType.ore3);
                        }
                        if (questLevel > 10)
                        {
                            rareTypes.Add(ResourceType.mullets4);
                            rareTypes.Add(ResourceType.ooze4);
                            rareTypes.Add(ResourceType.gems3);
                        }
                        if (questLevel > 11)
                        {
                            rareTypes.Add(ResourceType.runestones3);
                            rareTypes.Add(ResourceType.prints3);
                            rareTypes.Add(ResourceType.turds3);
                        }
                        if (questLevel > 12)
                        {
                            rareTypes.Add(ResourceType.wood4);
                            rareTypes.Add(ResourceType.ore4);
                            rareTypes.Add(ResourceType.gems4);
                        }
                        if (questLevel > 13)
                        {
                            rareTypes.Add(ResourceType.runestones4);
                            rareTypes.Add(ResourceType.ooze5);
                            rareTypes.Add(ResourceType.prints4);
                        }
                        if (questLevel > 14)
                        {
                            rareTypes.Add(ResourceType.turds4);
                            rareTypes.Add(ResourceType.mullets5);
                            rareTypes.Add(ResourceType.wood5);
                        }
                        if (questLevel > 15)
                        {
                            rareTypes.Add(ResourceType.ore5);
                            rareTypes.Add(ResourceType.gems5);
                            rareTypes.Add(ResourceType.runestones5);
                        }
                        if (questLevel > 16)
                        {
                            rareTypes.Add(ResourceType.prints5);
                            rareTypes.Add(ResourceType.ooze6);
                            rareTypes.Add(ResourceType.wood6);
                        }
                        if (questLevel > 17)
                        {
                            rareTypes.Add(ResourceType.ore6);
                            rareTypes.Add(ResourceType.turds5);
                            rareTypes.Add(ResourceType.gems6);
                        }
                        if (questLevel > 18)
                        {
                            rareTypes.Add(ResourceType.runestones6);
                            rareTypes.Add(ResourceType.prints6);
                            rareTypes.Add(ResourceType.turds6);
                        }

                        ResourceType rareChosen = CustomFunctions.GetRandomItemInList(rareTypes);
                        // Here resTier is the resource's tier plus 1, unlike the minus 1 used by
                        // the other families.
                        resTier = CustomFunctions.GetResourceTier(rareChosen) + 1;

                        double basicTier = CustomFunctions.GetBasicResourceTypeTier(CustomFunctions.GetResourceBasicType(rareChosen));

                        typeID = (int)rareChosen;

                        defaultMin = 250000;
                        defaultMax = 400000;

                        switch (tier)
                        {
                            case QuestTier.weekly:
                                double weeklyMult = CustomFunctions.GetRandomNumber(4, 6);
                                defaultMin *= weeklyMult;
                                defaultMax *= weeklyMult;
                                break;
                            case QuestTier.monthly:
                                double monthlyMult = CustomFunctions.GetRandomNumber(14, 23);
                                defaultMin *= monthlyMult;
                                defaultMax *= monthlyMult;
                                break;
                        }

                        double rareRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                        randomPercentile = (rareRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                        // The huge base is divided by basicTier^1.9 and resTier^9, so higher tiers
                        // fall off very steeply. Example: questLevel 16 (16^0.9 ≈ 12.13), a draw
                        // of 300000, basicTier 2 (2^1.9 ≈ 3.73), resTier 2 (2^9 = 512) and rarity
                        // mod 1 give about 1,905.
                        progressRequired = rareRequired * Math.Pow(questLevel, 0.9) / Math.Pow(basicTier, 1.9) / Math.Pow(resTier, 9f) * CustomFunctions.GetQuestRarityMod(rarity);
                        // Reward multiplier is the fourth root of basicTier times resTier. Both at
                        // 2 give √2 ≈ 1.41.
                        increaseMult = Math.Pow(basicTier * resTier, 0.25);
                        break;
                    // The two premium currencies are equally likely. The quest is only in the pool
                    // when questLevel is above 6, so the square root of questLevel used below is
                    // more than about 2.45.
                    case ResourceSuperType.premium:

                        ResourceType premChosen = CustomFunctions.GetRandomItemInList(new List<ResourceType>() 
                        { ResourceType.mathFragments, ResourceType.marketCredits});
                        typeID = (int)premChosen;

                        defaultMin = 10;
                        defaultMax = 20;

                        switch (tier)
                        {
                            case QuestTier.weekly:
                                double weeklyMult = CustomFunctions.GetRandomNumber(4.5f, 6.5f);
                                defaultMin *= weeklyMult;
                                defaultMax *= weeklyMult;
                                break;
                            case QuestTier.monthly:
                                double monthlyMult = CustomFunctions.GetRandomNumber(14, 25);
                                defaultMin *= monthlyMult;
                                defaultMax *= monthlyMult;
                                break;
                        }

                        // Market credits need twice as many, so a daily range of 10–20 becomes
                        // 20–40.
                        if (premChosen == ResourceType.marketCredits)
                        {
                            defaultMin *= 2;
                            defaultMax *= 2;
                        }

                        double premRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                        randomPercentile = (premRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                        // No feature multiplier here, so increaseMult stays 1. Example: questLevel
                        // 16 (√16 = 4) and a draw of 15 give 60.
                        progressRequired = Math.Sqrt(questLevel) * CustomFunctions.GetQuestRarityMod(rarity) * premRequired;
                        break;
                    // Always asks for particles and always has an entry in the family pool.
                    case ResourceSuperType.particle:

                        defaultMin = 10;
                        defaultMax = 20;

                        switch (tier)
                        {
                            case QuestTier.weekly:
                                double weeklyMult = CustomFunctions.GetRandomNumber(4.5f, 6.5f);
                                defaultMin *= weeklyMult;
                                defaultMax *= weeklyMult;
                                break;
                            case QuestTier.monthly:
                                double monthlyMult = CustomFunctions.GetRandomNumber(14, 25);
                                defaultMin *= monthlyMult;
                                defaultMax *= monthlyMult;
                                break;
                        }

                        double partRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                        randomPercentile = (partRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                        typeID = (int)ResourceType.particles;

                        // Example: questLevel 16 gives 16^0.4 ≈ 3.03, so a draw of 15 needs about
                        // 45 with rarity mod 1.
                        progressRequired = Math.Pow(questLevel, 0.4) * CustomFunctions.GetQuestRarityMod(rarity) * partRequired;
                        break;
                    // Resource is drawn from the unique rewards of a random completed dungeon, and
                    // its diver tier lowers the target by 25% compounded per tier.
                    case ResourceSuperType.dungeonDiver:

                        defaultMin = 100;
                        defaultMax = 200;

                        switch (tier)
                        {
                            case QuestTier.weekly:
                                double weeklyMult = CustomFunctions.GetRandomNumber(4, 6);
                                defaultMin *= weeklyMult;
                                defaultMax *= weeklyMult;
                                break;
                            case QuestTier.monthly:
                                double monthlyMult = CustomFunctions.GetRandomNumber(12, 23);
                                defaultMin *= monthlyMult;
                                defaultMax *= monthlyMult;
                                break;
                        }

                        double divResRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                        randomPercentile = (divResRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                        // The dungeon-diving multiplier is not used in this family's target. It
                        // only feeds the reward multiplier below.
                        increaseMult = 1 + GM.player.GetFeature(Feature.dungeonDiving).level * 0.1;

                        Resource rec = CustomFunctions.GetRandomItemInList(GM.player.maps.GetRandomCompletedDungeon().uniqueDiveRewards);
                        ResourceType diverChosen = rec.type;
                        typeID = (int)diverChosen;
                        // resTier is the diver tier minus 1.
                        resTier = CustomFunctions.GetDiverResTier(diverChosen) - 1;

                        // Example: questLevel 16 (2), a draw of 150 and resTier 2 (1.25^2 =
                        // 1.5625) give 2 × 150 / 1.5625 = 192 with rarity mod 1.
                        progressRequired = Math.Pow(questLevel, 0.25) * divResRequired * CustomFunctions.GetQuestRarityMod(rarity) / Math.Pow(1.25, resTier);
                        // Reward multiplier is the square root of the diving multiplier times
                        // resTier. Level 5 (1.5) with resTier 2 gives √3 ≈ 1.73.
                        increaseMult = Math.Pow(increaseMult * resTier, 0.5);
                        break;
                    case ResourceSuperType.plant:

                        // garden1 is always in the list. One more entry is added for each plant
                        // index from 1 up to highestUnlockedPlant, so with 0 unlocked only garden1
                        // can be picked.
                        List<ResourceType> plants = new List<ResourceType>() { ResourceType.garden1 };

                        for (int i = 1; i <= GM.player.garden.highestUnlockedPlant; i++)
                        {
                            plants.Add(PlantData.GetPlantData(i).type);
                        }

                        ResourceType plantChosen = CustomFunctions.GetRandomItemInList(plants);
                        // resTier is the plant tier itself, with no offset, and it shrinks the
                        // target by 20% compounded per tier.
                        resTier = CustomFunctions.GetPlantResTier(plantChosen);
                        typeID = (int)plantChosen;

                        defaultMin = 100;
                        defaultMax = 200;

                        switch (tier)
                        {
                            case QuestTier.weekly:
                                double weeklyMult = CustomFunctions.GetRandomNumber(4.5f, 6.5f);
                                defaultMin *= weeklyMult;
                                defaultMax *= weeklyMult;
                                break;
                            case QuestTier.monthly:
                                double monthlyMult = CustomFunctions.GetRandomNumber(13, 25);
                                defaultMin *= monthlyMult;
                                defaultMax *= monthlyMult;
                                break;
                        }

                        double plantRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                        randomPercentile = (plantRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                        increaseMult = 1 + GM.player.GetFeature(Feature.garden).level * 0.1;

                        // Garden level raises the target at 10% per level, and the same multiplier
                        // feeds the reward below.
                        progressRequired = Math.Pow(questLevel, 0.25) * plantRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity) / Math.Pow(1.2, resTier);
                        increaseMult = Math.Pow(increaseMult * resTier, 0.25);
                        break;
                    case ResourceSuperType.airship:

                        // Six airship resources, each equally likely.
                        ResourceType shipChosen = CustomFunctions.GetRandomItemInList(new List<ResourceType>()
                        { ResourceType.airship1, ResourceType.airship2, ResourceType.airship3, ResourceType.airship5, ResourceType.airship4, ResourceType.airship6});
                        typeID = (int)shipChosen;

                        defaultMin = 20;
                        defaultMax = 40;

                        switch (tier)
                        {
                            case QuestTier.weekly:
                                double weeklyMult = CustomFunctions.GetRandomNumber(4.5f, 6.5f);
                                defaultMin *= weeklyMult;
                                defaultMax *= weeklyMult;
                                break;
                            case QuestTier.monthly:
                                double monthlyMult = CustomFunctions.GetRandomNumber(15, 25);
                                defaultMin *= monthlyMult;
                                defaultMax *= monthlyMult;
                                break;
                        }

                        double shipRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                        randomPercentile = (shipRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                        // The airships multiplier is not used in the target, but DetermineReward
                        // still receives it as extraMult.
                        increaseMult = 1 + GM.player.GetFeature(Feature.airships).level * 0.1;

                        progressRequired = Math.Pow(questLevel, 0.25) * CustomFunctions.GetQuestRarityMod(rarity) * shipRequired;
                        break;
                }
                break;
            // No tier scaling, so every tier draws from 2–4. It uses the square root of questLevel
            // instead of the fourth root.
            case QuestType.stance:
                defaultMin = 2;
                defaultMax = 4;

                double baseStanceRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseStanceRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                // Example: questLevel 16 (4), a draw of 3 and rarity mod 1 give 12, which the tail
                // divides by the global modifier since it is above 10.
                progressRequired = Math.Sqrt(questLevel) * baseStanceRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Afflicting enemies and buffing heroes share one range and formula.
            case QuestType.statusEnemies:
            case QuestType.statusSelf:
                defaultMin = 25;
                defaultMax = 50;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(5, 6);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(16, 23);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseStatusRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseStatusRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseStatusRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // The storage target is a span of time, formatted as such in the description, so its
            // base range is in the millions. It scales with apothecary level at 10% per level.
            case QuestType.storage:
                defaultMin = 4000000;
                defaultMax = 8000000;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(5, 6.5f);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(20, 26);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }

                double baseStorageRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseStorageRequired - defaultMin) / ((defaultMax - defaultMin) / 2);
                increaseMult = 1 + GM.player.GetFeature(Feature.apothecary).level * 0.1;

                progressRequired = Math.Pow(questLevel, 0.25) * baseStorageRequired * increaseMult * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Like stance, no tier scaling, so every tier draws from 10–20.
            case QuestType.targetEnemies:
                defaultMin = 10;
                defaultMax = 20;

                double baseTargetReq = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseTargetReq - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseTargetReq * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // The range runs from 1 up to questLevel itself, with no power of questLevel applied
            // afterwards. Example: questLevel 4.5 draws from 1–4.5, before the rarity mod.
            case QuestType.trade:
                defaultMin = 1;
                defaultMax = questLevel;
                
                double baseTradeRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseTradeRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = baseTradeRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Item uses in combat, with no feature multiplier.
            case QuestType.useItems:
                defaultMin = 12;
                defaultMax = 25;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(5, 6.5f);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(16, 23);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }
                double baseItemsRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseItemsRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseItemsRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
            // Skill uses in combat, with no feature multiplier.
            case QuestType.useSkills:
                defaultMin = 300;
                defaultMax = 500;

                switch (tier)
                {
                    case QuestTier.weekly:
                        double weeklyMult = CustomFunctions.GetRandomNumber(5, 6.5f);
                        defaultMin *= weeklyMult;
                        defaultMax *= weeklyMult;
                        break;
                    case QuestTier.monthly:
                        double monthlyMult = CustomFunctions.GetRandomNumber(16, 21);
                        defaultMin *= monthlyMult;
                        defaultMax *= monthlyMult;
                        break;
                }
                double baseSkillRequired = CustomFunctions.GetRandomNumber(defaultMin, defaultMax);

                randomPercentile = (baseSkillRequired - defaultMin) / ((defaultMax - defaultMin) / 2);

                progressRequired = Math.Pow(questLevel, 0.25) * baseSkillRequired * CustomFunctions.GetQuestRarityMod(rarity);
                break;
        }

        // Only targets above 10 are divided by the global requirement modifier, so small fixed
        // targets such as equipment's 1 or weekly login days are left alone. Example: a modifier
        // of 1.25 turns 60 into 48.
        if (progressRequired > 10)
        {
            progressRequired /= GM.GetGlobalModValue(GlobalModTypes.questRequirements, false, ModType.mult);
        }

        // Runs before the final ceiling, so the reward is priced on the unrounded target only
        // through percentile and multipliers, not the target itself. Login uses Math.Round on its
        // table value, which sends exact halves to the even integer (2.5 becomes 2).
        if (type != QuestType.login) DetermineReward(GM, tier, randomPercentile, questLevel, increaseMult);
        else reward = Math.Round(reward * GM.player.quester.GetQuestUpgrade(6).value);

        // Rounds up last, so every target ends as a whole number, such as 67.6 becoming 68.
        progressRequired = Math.Ceiling(progressRequired);
    }

    /// <summary>
    /// Builds the player-facing task text from type, typeID, rarity and the final progressRequired.
    /// Most types insert the target through ConvertNumberForDisplay, while large-count types use
    /// Display_KMBT and timed types use a days/hours/minutes/seconds format.
    /// </summary>
    public string GetQuestDescription(GameManager GM)
    {
        MapData mapToDrop;
        string message;
        switch (type)
        {
            // Any type without its own case falls here and returns a fixed placeholder message.
            default: return "No type description provided!";
            case QuestType.alchemyConvert:
                return "Convert " + DisplayConversions.Display_KMBT(progressRequired) + " total resources into something else at the Alchemist";
            case QuestType.blessed:
                // The target for this type is a duration, so it is cast to float for the time
                // formatter with three units shown. Delay below shows two.
                return "Be blessed for " +
                    DisplayConversions.FormatTime_D_H_M_S((float)progressRequired, 3) + " - multiple blessings each individually count towards this time";
            case QuestType.brew:
                return "Brew " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total consumables at the Apothecary";
            case QuestType.cancel:
                return "Cancel an enemy's skill " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.concentrate:
                return "Successfully continue using a skill after an enemy lands an attack on the user during skill windup " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.usable:
            case QuestType.material:
                // Usable and material quests store an item id in typeID, so the item's name is
                // looked up here. The text says the items will be taken from the inventory.
                return "Give me " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " " + ItemDB.GetItemData(typeID).name + 
                    "\n\nThis will remove them from your inventory";
            case QuestType.clickRoamers:
                return "Click " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " roamers either in combat or on the adventure map";
            case QuestType.craft:
                return "Craft " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total pieces of equipment at the Blacksmith";
            case QuestType.crit:
                return "Land a critical hit on an enemy " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.deflect:
                return "Deflect " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " enemy attacks";
            case QuestType.delay:
                return "Delay enemies for a total of " + DisplayConversions.FormatTime_D_H_M_S((float)progressRequired, 2);
            case QuestType.disposal:
                return "Dispose of " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " materials at the Bazaar";
            case QuestType.distill:
                return "Distill " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " (either dilute or concentrate) total consumables at the Apothecary";
            case QuestType.dodge:
                return "Dodge an enemy's attack " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.donate:
                return "Donate " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total consumables at the Apothecary";
            case QuestType.dungeonDives:
                return "Complete " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " dungeon dives";
            case QuestType.dungeonEventSuccess:
                return "Get a successful result from a dungeon event " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.dungeonEventFail:
                return "Get a failed result from a dungeon event " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.dungeonTickets:
                return "Collect " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " dungeon tickets over any number of dungeon dives";
            case QuestType.dungeonTiles:
                return "Explore " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " new dungeon tiles over any number of dungeon adventures";
            case QuestType.enhance:
                return "Enhance equipment " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total times at the Blacksmith";
            case QuestType.equipment:
                // The required rarity comes straight from the enum name, so renaming a Rarity
                // member changes this text.
                return "Give me a " + rarity.ToString() + " (or rarer) " + ItemDB.GetItemData(typeID).name +
                    "\n\nThis will remove it from your inventory";
            case QuestType.fuse:
                return "Create " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total pieces of equipment through fusion at the Blacksmith";
            case QuestType.gainEquipment:
                return "Acquire " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " new pieces of equipment through any means or source";
            case QuestType.harvest:
                return "Harvest " + DisplayConversions.Display_KMBT(progressRequired) + " total plants at the Garden";
            case QuestType.infintyBattles:
                return "Complete " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " waves in an infinity portal over any number of probes";
            case QuestType.intervene:
                return "Intervene " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.kill:
                // Scans overworld maps from 1 up to highestMapAvailable, inclusive, and stops at
                // the first one containing the enemy. A quest enemy not found there falls back to
                // the "no known overworlds" message.
                mapToDrop = null;
                for (int i = 1; i < GM.player.maps.highestMapAvailable + 1; i++)
                {
                    MapData map = MapDB.GetMapData(MapType.overworld, i);
                    if (map.HasEnemy(typeID))
                    {
                        mapToDrop = map;
                        break;
                    }
                }
                if (mapToDrop == null)
                {
                    message = "No known overworlds... good luck finding this thing!";
                }
                else
                {
                    message = "You can find these douches in World " + mapToDrop.mapLevel.ToString() + ".";
                }

                return "Kill " + DisplayConversions.Display_KMBT(progressRequired) + " " + 
                    EnemyDB.GetEnemyData(typeID).name + ".  " + message;
            case QuestType.killAny:
                return "Kill " + DisplayConversions.Display_KMBT(progressRequired) + " enemies of any variety";
            case QuestType.login:
                // Login targets are whole numbers after the final ceiling, so ToString prints no
                // fraction.
                return "Play the game on " + progressRequired.ToString() + " different days";
            case QuestType.marketplacePurchase:
                return "Buy " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total things at any stall in the Marketplace";
            case QuestType.overworldCompletions:
                return "Complete any combination of overworld maps " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.reroll:
                return "Reroll equipment " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total times at the Blacksmith";
            case QuestType.research:
                return "Consume " + DisplayConversions.Display_KMBT(progressRequired) + " total slurry on projects at the Research Lab";
            case QuestType.resource:
                // Rebuilds a Resource from the stored int only to get its display name. The
                // quantity 1 given to it does not affect the text.
                Resource r = new Resource((ResourceType)typeID, 1);
                return "Collect " + DisplayConversions.Display_KMBT(progressRequired) + " " + r.DisplayName()
                    + " from any source\n\nI will not take them when you collect your reward";
            case QuestType.salvage:
                return "Salvage " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total pieces of equipment at the Blacksmith";
            case QuestType.splashTimes:
                return "Splash damage onto " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total enemies during combat";
            case QuestType.stance:
                return "Change combat stances a total of " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times across all heroes";
            case QuestType.statusEnemies:
                return "Inflict status effects on enemies " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total times";
            case QuestType.statusSelf:
                return "Boost heroes with positive status effects " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " total times";
            case QuestType.storage:
                // The note about five-minute updates is fixed text. This class does nothing to
                // schedule those updates.
                return "Store consumables at the apothecary for " + DisplayConversions.FormatTime_D_H_M_S((float)progressRequired, 3) + 
                    " combined time (each stored item counts separately towards this)\nNote: Progress is calculated every 5 minutes.";
            case QuestType.targetEnemies:
                return "Target enemies in combat " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times";
            case QuestType.trade:
                return "Complete " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " materials trades with Babar at the Bazaar";
            case QuestType.useItems:
                return "Use any item " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times in combat";
            case QuestType.useSkills:
                return "Use any skill " + DisplayConversions.ConvertNumberForDisplay(progressRequired) + " times in combat";
        }
    }

    /// <summary>
    /// Maps the quest type to an icon. Most icons come from fixed Resources paths, some are built
    /// from typeID, and a few reuse global-modifier icons. Resources.Load returns null when nothing
    /// exists at a path, and so does the default case.
    /// </summary>
    public Sprite GetQuestSprite()
    {
        switch (type)
        {
            default:
                return null;
            case QuestType.alchemyConvert:
                return Resources.Load<Sprite>("Icons/UI/marketplace/alchemizer");
            case QuestType.blessed:
                return Resources.Load<Sprite>("Icons/Resources/blessing");
            case QuestType.brew:
                return Resources.Load<Sprite>("Icons/UI/apothecary/brew");
            case QuestType.cancel:
                return CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceCanx);
            case QuestType.concentrate:
                return CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceCanxRedux);
            case QuestType.usable:
                // Usable quests show the consumable's own image from ItemDB rather than a loaded
                // path.
                return ItemDB.GetItemData(typeID).image;
            case QuestType.clickRoamers:
                return Resources.Load<Sprite>("Icons/roamers/CombatDelay");
            case QuestType.craft:
                return Resources.Load<Sprite>("Icons/UI/blacksmith/anvil");
            case QuestType.crit:
                return CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceCrit);
            case QuestType.deflect:
                return CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceDeflect);
            case QuestType.delay:
                return Resources.Load<Sprite>("Icons/Battle/delay");
            case QuestType.disposal:
                return Resources.Load<Sprite>("Icons/UI/marketplace/disposal");
            case QuestType.distill:
                return Resources.Load<Sprite>("Icons/UI/apothecary/distiller");
            case QuestType.dodge:
                return CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceDodge);
            case QuestType.donate:
                return Resources.Load<Sprite>("Icons/UI/apothecary/donate");
            case QuestType.dungeonDives:
                return Resources.Load<Sprite>("Icons/Activities/dungeonDive");
            case QuestType.dungeonEventSuccess:
                return CustomFunctions.GetGlobalModIcon(GlobalModTypes.dungeonEventSuccess);
            case QuestType.dungeonEventFail:
                return CustomFunctions.GetGlobalModIcon(GlobalModTypes.dungeonEventFailRedux);
            case QuestType.dungeonTickets:
                return Resources.Load<Sprite>("Icons/Resources/ticket");
            case QuestType.dungeonTiles:
                // Unity's integer Random.Range excludes 15, so this picks tile sprite 1–14,
                // possibly a different one on each call.
                return Resources.Load<Sprite>("Maps/DungeonTiles/" + UnityEngine.Random.Range(1, 15).ToString());
            case QuestType.enhance:
                return Resources.Load<Sprite>("Icons/UI/blacksmith/enhance");
            case QuestType.equipment:
                // Equipment, kill and material icons are found by putting typeID into the folder
                // path, so they depend on assets named after those ids.
                return Resources.Load<Sprite>("Icons/Items/Equipment/" + typeID.ToString());
            case QuestType.fuse:
                return Resources.Load<Sprite>("Icons/UI/blacksmith/fusion");
            case QuestType.gainEquipment:
                return Resources.Load<Sprite>("Icons/UI/cheevs/5100");
            case QuestType.harvest:
                return Resources.Load<Sprite>("Icons/UI/Garden/harvestIcon");
            case QuestType.infintyBattles:
                return Resources.Load<Sprite>("Maps/Types/infinity");
            case QuestType.intervene:
                return Resources.Load<Sprite>("Icons/UI/intervention");
            case QuestType.kill:
                return Resources.Load<Sprite>("Enemies/" + typeID.ToString());
            case QuestType.killAny:
                return Resources.Load<Sprite>("Icons/UI/cheevs/50");
            case QuestType.login:
                return Resources.Load<Sprite>("Icons/UI/calendar");
            case QuestType.marketplacePurchase:
                return Resources.Load<Sprite>("Icons/UI/marketplace/bazaarPurchase");
            case QuestType.material:
                return Resources.Load<Sprite>("Icons/Items/Materials/" + typeID.ToString());
            case QuestType.overworldCompletions:
                return Resources.Load<Sprite>("Maps/Types/overworld");
            case QuestType.reroll:
                return Resources.Load<Sprite>("Icons/UI/die");
            case QuestType.research:
                return Resources.Load<Sprite>("Icons/Resources/research");
            case QuestType.resource:
                // Converts typeID back to ResourceType and uses the enum member's name as the file
                // name, so the asset names must match the enum names.
                ResourceType res = (ResourceType)typeID;
                return Resources.Load<Sprite>("Icons/Resources/" + res.ToString());
            case QuestType.salvage:
                return Resources.Load<Sprite>("Icons/UI/blacksmith/salvage");
            case QuestType.splashTimes:
                return Resources.Load<Sprite>("Icons/Battle/splash");
            case QuestType.stance:
                return Resources.Load<Sprite>("Icons/Battle/Stance/1");
            case QuestType.statusEnemies:
                return Resources.Load<Sprite>("Icons/Battle/afflict");
            case QuestType.statusSelf:
                return Resources.Load<Sprite>("Icons/Battle/buff");
            case QuestType.storage:
                return Resources.Load<Sprite>("Icons/UI/apothecary/locker");
            case QuestType.targetEnemies:
                return Resources.Load<Sprite>("Icons/Battle/targeted");
            case QuestType.trade:
                return Resources.Load<Sprite>("Icons/UI/marketplace/bazaarTrading");
            case QuestType.useItems:
                return Resources.Load<Sprite>("Icons/Battle/item");
            case QuestType.useSkills:
                return Resources.Load<Sprite>("Icons/Battle/skill");
        }
    }
}
