/*
 * Turns a numeric purchase id into a newly built PurchaseData for the dragon mullet store, and
 * publishes three lists that group those ids. GetPurchaseData is one switch: each known id returns
 * its text, icon, currency, base cost, level count, any per-level cost increase and a gate, either
 * a Feature or an Unlocks value; any other id returns null. The lists hold only ids, so the text,
 * price and icon for a listed id come from GetPurchaseData. Each id in the automation and unlocks
 * lists has a case in the switch, and each case id is in exactly one of those two lists. None of
 * the consumable list's ids has a case.
 */
using System.Collections.Generic;

/// <summary>
/// Has no instance state. The lookup and the three lists are static, so nothing has to be
/// constructed or set up before either is used.
/// </summary>
public class PurchaseDatabase
{
    /// <summary>
    /// Builds a new PurchaseData on every call instead of handing back a shared one, so a caller
    /// can change the returned object without touching what other callers get. Every call also
    /// repeats the icon lookup for that entry. Any id without a case returns null. That includes
    /// negative ids and every id in purchaseConsumableIdList, so callers must check for null before
    /// reading fields.
    /// </summary>
    public static PurchaseData GetPurchaseData(int id)
    {
        // Each case returns at once, so no case falls through into the next, and case order has no
        // effect on which entry is found. The ids are sparse: 52, 54 and 56, for example, have no
        // case and get null.
        switch (id)
        {
            //VALUE STORE
            case 50:
                // Unity's Resources.Load looks the path up under a Resources folder and gives null
                // when no sprite of that type is there. A mistyped path therefore shows up as a
                // missing icon, not as an exception at this point. Every entry in this switch sets
                // purchaseType to dragonMullet.
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto deposit to explore bag",
                    descriptionLong = "When enabled, if an item drops that you have at least 1 of in your explore bag, it will go into your explore bag rather than your inventory.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/inventory/exploreBag"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // Shares its icon path and fortress gate with id 50, but it is a separate id with its
            // own price of 75. Buying one entry is therefore not represented by the other's data.
            case 51:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto refill explore bag",
                    descriptionLong = "When enabled, if you run out of an item in your adventure bag, it will be refilled from your inventory (if available).  Will not work in dungeons or inifinity portals.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/inventory/exploreBag"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 75,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // The 25% per second chance lives only in descriptionLong. No field in this entry
            // holds that rate, so the text has to be kept in step by hand with whatever applies
            // the chance.
            case 53:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto click roamers",
                    descriptionLong = "When enabled, ALL roamers (in & out of combat and resupply) will have a 25% chance of being clicked each second they're on the screen",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/cheevs/100090"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // As with id 53, the doubled speed and halved delay are stated only in the text. No
            // field in this entry carries either factor.
            case 55:
                return new PurchaseData()
                {
                    id = id,
                    description = "2x dungeon moving/event speed",
                    descriptionLong = "When purchased, movement speed in dungeons is doubled, and the delay between choosing an option and seeing the result is halved.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/Timer"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // Loads its icon from the same folder as id 130, but by a different file name ("3"
            // against "foreman5"). The two are separate sprite lookups.
            case 58:
                return new PurchaseData()
                {
                    id = id,
                    description = "Smart Foreman Training",
                    descriptionLong = "Enables an option to have foreman to switch to the quickest training when training is complete",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Foremen/3"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // Gated on Feature.blacksmith, not on anything inventory related, even though the
            // effect concerns full inventories. Shares the salvage icon path with id 70.
            case 60:
                return new PurchaseData()
                {
                    id = id,
                    description = "Salvage overflow equipment",
                    descriptionLong = "Equipment dropped when your inventory is full will be salvaged instead of discarded.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/blacksmith/salvage"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 1,
                    requiredFeature = Feature.blacksmith
                };
            // Same gate, cost and icon as id 60. Only the text and the id tell the two entries
            // apart.
            case 70:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto salvage specific equipment",
                    descriptionLong = "Allows you to choose specific items to be automatically salvaged when enemies drop them.  Enable it in the equipment database (Blacksmith).",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/blacksmith/salvage"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 1,
                    requiredFeature = Feature.blacksmith
                };
            // First entry in the value-store group with more than one level. It has 10 levels, a
            // base cost of 5 and costIncreasePerLevel of 5. Entries with a single level leave
            // costIncreasePerLevel at whatever default PurchaseData gives it. The "[0]" token in
            // both strings is stored literally; nothing in this method fills it in.
            case 71:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto salvage [0] equipment",
                    descriptionLong = "Allows you to choose to automatically salvage all dropped equipment at [0] rarity or lower",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Upgrades/20-2"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 5,
                    levels = 10,
                    costIncreasePerLevel = 5,
                    requiredFeature = Feature.blacksmith
                };
            // One of four alchemy-gated entries (72, 155, 156, 162). Only 72 and this file's
            // value-store cases sit before the upgrade section.
            case 72:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto claim alchemy resources",
                    descriptionLong = "When enabled, automatically claims resources from alchemy vats when conversion is completed",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/marketplace/alchemy_vat"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.alchemy
                };
            // Shares the donate icon path, the apothecary gate and the cost of 100 with id 252. Id
            // 253, the materials counterpart, is gated on Feature.bazaar and uses a different
            // icon.
            case 73:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto donate overflow usables",
                    descriptionLong = "Automatically donates usables for half credits that you would otherwise drop when your inventory is full",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/apothecary/donate"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 1,
                    requiredFeature = Feature.apothecary
                };
            // Shares the locker icon path and the apothecary gate with id 250, at half that
            // entry's cost.
            case 74:
                return new PurchaseData()
                {
                    id = id,
                    description = "Bulk Store Usables",
                    descriptionLong = "Allows you to send to storage all items in your inventory with at least 1 in storage already in 1 click",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/apothecary/locker"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.apothecary
                };
            // Identical in gate, cost and icon folder to id 76. Only the text and the sprite file
            // differ.
            case 75:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto Upgrade Artifacts",
                    descriptionLong = "Enables a toggle to automatically upgrade an artifact when it has enough charge and you can afford it.  Doesn't work offline, but will proc on log in.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/artifacts/artifactFlag"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.artifacts
                };
            // Gated on Feature.artifacts like ids 75, 150, 151 and 153. This gate decides
            // availability for the whole artifacts group listed here.
            case 76:
                return new PurchaseData()
                {
                    id = id,
                    description = "Eject & Replace Artifacts",
                    descriptionLong = "Enables a toggle to automatically eject an artifact from a charging slot when fully charged and replace it with another.  Doesn't work offline, but will proc on log in.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/artifacts/battery"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.artifacts
                };
            // Gated on Feature.blacksmith alongside ids 60, 70, 71, 160, 161, 255 and 257.
            case 77:
                return new PurchaseData()
                {
                    id = id,
                    description = "Save Quest Equipment",
                    descriptionLong = "Enables a toggle for the blacksmith to not automatically salvage a piece of equipment if it is needed for a current quest",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/blacksmith/saveQuest"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.blacksmith
                };
            // Loads "Icons/UI/expedition/distance". Id 172 loads "Icons/Expedition/distance", a
            // different path, so the two icons are looked up separately and can differ.
            case 79:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto Claim Expeditions",
                    descriptionLong = "Enables a toggle to automatically claim expedition rewards and set back out on a preferred expedition type if available, cheapest if not",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/expedition/distance"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.expedition
                };
            // At 150 this is the most expensive entry of the value-store group; every other
            // value-store case costs between 5 and 100.
            case 82:
                return new PurchaseData()
                {
                    id = id,
                    description = "Research Slurry Reserves",
                    descriptionLong = "Unlocks slurry reserves, which allows you to have slurry in reserve that will fill up slurry pool automatically when they run out",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/research/drainRate"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 150,
                    levels = 1,
                    requiredFeature = Feature.research
                };
            // Shares Feature.blessings with ids 190, 191 and 192. The cost threshold it describes
            // is held in the text only, not as a field here.
            case 85:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto Renew Blessing Threshold",
                    descriptionLong = "Enables a setting to stop auto-renewing blessings when the cost reaches an amount you specify",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/Blessings/offering"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.blessings
                };
            // Shares the books icon path and the library gate with id 202.
            case 88:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto Study Switcher",
                    descriptionLong = "Enables a toggle to tell heroes to start studying if they finish their book or don't have one set to study.  Doesn't work offline, but will proc on log in.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/library/books"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.library
                };
            // The only value-store entry gated on Feature.garden. Ids 210, 211 and 212 use the
            // same gate in the upgrade group.
            case 91:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto Harvester",
                    descriptionLong = "Enables a setting to have garden plots harvest their plants after a number of growth cycles you specify.  Doesn't work offline, but will proc on log in.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/Garden/harvestIcon"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.garden
                };
            // Ids from 250 upward sit after 91 in the switch but are still part of the value-store
            // group. They appear in purchaseAutomationIdList, not in the unlocks list.
            case 250:
                return new PurchaseData()
                {
                    id = id,
                    description = "Item Storage Moving Shortcut",
                    descriptionLong = "Right click on cost boxes that you cannot afford but have the item in storge to move the required amount to your inventory, if room exists",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/apothecary/locker"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.apothecary
                };
            // Loads its icon from "Maps/Types" instead of an "Icons" folder. Resources.Load treats
            // both alike as paths under Resources.
            case 251:
                return new PurchaseData()
                {
                    id = id,
                    description = "Rerun Secret Areas",
                    descriptionLong = "This upgrade allows you to rerun secret areas just like overworlds.  Once you die (and you will), you'll be revived in your default area if you have one.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Maps/Types/secret"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // Differs from id 73 only in text. Both are apothecary-gated, cost 100 and use the
            // same donate icon.
            case 252:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto donate specific usables",
                    descriptionLong = "Automatically donates specific usables that you specify for half credits.  Set it for items in the usable DB (Apothecary)",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/apothecary/donate"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 1,
                    requiredFeature = Feature.apothecary
                };
            // Uses Feature.bazaar, not apothecary as the usable-donation entries 73 and 252 do.
            case 253:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto donate overflow materials",
                    descriptionLong = "Automatically disposes materials for half ooze that you would otherwise drop when your inventory is full",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/marketplace/disposal"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 1,
                    requiredFeature = Feature.bazaar
                };
            // Like id 251, takes its icon from "Maps/Types" and is gated only on Feature.fortress.
            case 254:
                return new PurchaseData()
                {
                    id = id,
                    description = "Auto exit finished dungeons",
                    descriptionLong = "When auto exploring a dungeon, this will provide a setting to automatically exit the dungeon when complete and move to the default world (if one is set)",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Maps/Types/dungeon"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // Shares the anvil icon path and the blacksmith gate with id 160.
            case 255:
                return new PurchaseData()
                {
                    id = id,
                    description = "Craft maximum number at once",
                    descriptionLong = "Unlock an option to craft as many of a thing as you can with a single button click",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/blacksmith/anvil"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.blacksmith
                };
            // The only entry in the switch gated on Feature.armory.
            case 256:
                return new PurchaseData()
                {
                    id = id,
                    description = "Sell all equipment in armory",
                    descriptionLong = "Unlock an option to sell all your unlocked equipment in the armory in a single click",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/loot"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 1,
                    requiredFeature = Feature.armory
                };
            // Blacksmith-gated at 75, a higher cost than the 50 of id 255, whose text describes
            // the same craft-many action for crafting.
            case 257:
                return new PurchaseData()
                {
                    id = id,
                    description = "Fuse maximum number at once",
                    descriptionLong = "Unlock an option to start as many fusions as you can with a single button click",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/blacksmith/fusion"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 75,
                    levels = 1,
                    requiredFeature = Feature.blacksmith
                };
            //UPGRADE STORE
            case 57:    //building speed
                // The upgrade group starts here, and id 57 opens it despite being lower than many
                // value-store ids. Grouping follows purchaseUnlocksIdList, where 57 appears, not
                // the numeric range.
                return new PurchaseData()
                {
                    id = id,
                    description = "Building Speed Boost",
                    descriptionLong = "Permanent 10% increase to building speed, forever.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Bonuses/BuildSpeed"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // At 300 this ties with id 240 as the second most expensive entry. Only id 130 costs
            // more.
            case 100:     //hero slot
                return new PurchaseData()
                {
                    id = id,
                    description = "Hero Slot",
                    descriptionLong = "Allows you to hire 1 additional hero.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/Hero"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 300,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // Sets reqdUnlock instead of requiredFeature. Only ids 105, 110 and 140 do this, and
            // they leave requiredFeature at its default. Every other entry leaves reqdUnlock at
            // its default.
            case 105:     //skill slot
                return new PurchaseData()
                {
                    id = id,
                    description = "Skill Slot",
                    descriptionLong = "Allows you to equip 1 additional skill on all characters.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Battle/skill"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    reqdUnlock = Unlocks.skills
                };
            // Two levels, with a base cost of 25 and costIncreasePerLevel of 25. Shares the skill
            // icon path and the skills unlock gate with id 105.
            case 110:     //skill loadout
                return new PurchaseData()
                {
                    id = id,
                    description = "Skill Loadout Slot",
                    descriptionLong = "Gives you an additional slot to save skill setups.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Battle/skill"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 25,
                    levels = 2,
                    costIncreasePerLevel = 25,
                    reqdUnlock = Unlocks.skills
                };
            // Ids 115, 116 and 117 share cost 5, 5 levels and an increase of 5. They differ only
            // in text and icon.
            case 115:     //equipment
                return new PurchaseData()
                {
                    id = id,
                    description = "Equipment Slots",
                    descriptionLong = "Gives you 2 additional slots to hold equipment",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/inventory/equipmentStorage"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 5,
                    levels = 5,
                    costIncreasePerLevel = 5,
                    requiredFeature = Feature.fortress
                };
            // Same pricing and level count as ids 115 and 117. A change meant for all three
            // inventory kinds has to be made in each case.
            case 116:     //usable  
                return new PurchaseData()
                {
                    id = id,
                    description = "Usable Slots",
                    descriptionLong = "Gives you 2 additional slots to hold usables",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/inventory/consumablesStorage"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 5,
                    levels = 5,
                    costIncreasePerLevel = 5,
                    requiredFeature = Feature.fortress
                };
            // Last of the three inventory-slot entries with matching pricing.
            case 117:     //material
                return new PurchaseData()
                {
                    id = id,
                    description = "Material Slots",
                    descriptionLong = "Gives you 2 additional slots to hold materials",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/inventory/materialsStorage"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 5,
                    levels = 5,
                    costIncreasePerLevel = 5,
                    requiredFeature = Feature.fortress
                };
            // Four levels, starting at 50 with costIncreasePerLevel of 25. Shares the explore bag
            // icon path with ids 50 and 51.
            case 118:     //explore bag usable
                return new PurchaseData()
                {
                    id = id,
                    description = "Adventure Bag Slot",
                    descriptionLong = "Gives you 1 additional slot to hold usables in your adventure bag",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/inventory/exploreBag"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 4,
                    costIncreasePerLevel = 25,
                    requiredFeature = Feature.fortress
                };
            // At 500 this is the highest base cost in the switch.
            case 130:    //construction foreman
                return new PurchaseData()
                {
                    id = id,
                    description = "Hire Construction Foreman",
                    descriptionLong = "Unlocks a new construction foreman",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Foremen/foreman5"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 500,
                    levels = 1,
                    requiredFeature = Feature.fortress
                };
            // Three levels, with a base cost of 100 and an increase of 50. The icon comes from
            // "Backgrounds", not from an Icons folder.
            case 132:    //grid space
                return new PurchaseData()
                {
                    id = id,
                    description = "Building Space Boost",
                    descriptionLong = "Gives you 50 more space to build stuff in your fortress",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Backgrounds/RockWall"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 3,
                    costIncreasePerLevel = 50,
                    requiredFeature = Feature.fortress
                };
            // The third entry gated by reqdUnlock, here Unlocks.factions, so it ignores
            // requiredFeature.
            case 140:    //faction discovery
                return new PurchaseData()
                {
                    id = id,
                    description = "Faction Discovery",
                    descriptionLong = "Unlocks a new faction: The Questing Cartel faction that does neat stuff",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Factions/20"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    reqdUnlock = Unlocks.factions
                };
            // Single level at 250, gated on Feature.artifacts.
            case 150:    //artifact charge slot
                return new PurchaseData()
                {
                    id = id,
                    description = "Artifact Charger",
                    descriptionLong = "Unlocks an additional artifact charger, so you can charge 1 more artifact at a time",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/artifacts/green"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    requiredFeature = Feature.artifacts
                };
            // A flat 200 for one level, like the other single-level percentage boosts (57, 172,
            // 181, 192, 200, 211).
            case 151:    //artifact charge speed
                return new PurchaseData()
                {
                    id = id,
                    description = "Artifact Charge Speed Boost",
                    descriptionLong = "Permanent 10% increase to artifact charge speed, forever.",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/artifacts/prism"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.artifacts
                };
            // Five levels, with base 50 and increase 25, the same shape as id 202 apart from its
            // base of 75.
            case 153:    //new artifact availability
                return new PurchaseData()
                {
                    id = id,
                    description = "Discover an Artifact",
                    descriptionLong = "Unlock the next artifact instantly",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Resources/artifact"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 5,
                    costIncreasePerLevel = 25,
                    requiredFeature = Feature.artifacts
                };
            // Sits in the upgrade section of the switch but is listed in purchaseAutomationIdList,
            // not the unlocks list. Id 162 is the only other such case.
            case 155:    //alchemist early collect
                return new PurchaseData()
                {
                    id = id,
                    description = "Partial Alchemy Claims",
                    descriptionLong = "Allows you to claim converted resources from an alchemizer before it has completed conversion",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/marketplace/alchemizer"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.alchemy
                };
            // Shares the alchemizer icon path with id 155 but costs four times as much.
            case 156:    //alchemy: alchemizer
                return new PurchaseData()
                {
                    id = id,
                    description = "Alchemizer",
                    descriptionLong = "Unlocks an additional alchemizer at the alchemist, so you can convert 1 more resource at a time",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/marketplace/alchemizer"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.alchemy
                };
            // Apothecary-gated. Id 158 is its higher-priced counterpart at 100.
            case 157:    //apothecary : distiller
                return new PurchaseData()
                {
                    id = id,
                    description = "Distiller",
                    descriptionLong = "Unlocks an additional distiller at the apothecary, so you can distill more consumables",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/apothecary/distiller"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 75,
                    levels = 1,
                    requiredFeature = Feature.apothecary
                };
            // Apothecary-gated at 100. Distinct from id 157 only in text, icon and cost.
            case 158:    //apothecary : brewer
                return new PurchaseData()
                {
                    id = id,
                    description = "Brewer",
                    descriptionLong = "Unlocks an additional brewer at the apothecary, so you can brew more consumables",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/apothecary/brew"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 100,
                    levels = 1,
                    requiredFeature = Feature.apothecary
                };
            // Same anvil icon path as id 255, gated on blacksmith at 200.
            case 160:    //blacksmith forging location
                return new PurchaseData()
                {
                    id = id,
                    description = "Blacksmith Forge",
                    descriptionLong = "Unlocks an additional blacksmith forge, so you can craft 1 more piece of equipment at a time",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/blacksmith/anvil"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.blacksmith
                };
            // Two levels, with a base cost of 50 and an increase of 50. Reuses the
            // "Icons/Upgrades/20-2" sprite also used by id 71.
            case 161:    //blacksmith forging queue
                return new PurchaseData()
                {
                    id = id,
                    description = "Blacksmith Forging Queue",
                    descriptionLong = "Allows you to queue 1 additional item to be crafted when a forge becomes available",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Upgrades/20-2"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 2,
                    costIncreasePerLevel = 50,
                    requiredFeature = Feature.blacksmith
                };
            // Like id 155, it belongs to purchaseAutomationIdList even though it is written in the
            // upgrade section.
            case 162:    //alchemy: redo last conversion
                return new PurchaseData()
                {
                    id = id,
                    description = "Redo Last Alchemy Conversion",
                    descriptionLong = "Allows to set up anotehr alchemy conversion identical to the previous one done in a single click",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/marketplace/redoConversion"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 50,
                    levels = 1,
                    requiredFeature = Feature.alchemy
                };
            // Single-level 250 purchase, gated on Feature.expedition like ids 79, 171 and 172.
            case 170:    //expedition team
                return new PurchaseData()
                {
                    id = id,
                    description = "Expedition Team",
                    descriptionLong = "Unlocks an additional expedition team, so you can undertake 1 more expedition at a time",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Expedition/cart"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    requiredFeature = Feature.expedition
                };
            // Three levels, starting at 75 with costIncreasePerLevel of 75.
            case 171:    //expedition selections
                return new PurchaseData()
                {
                    id = id,
                    description = "Expedition to Choose From",
                    descriptionLong = "Increases the number of available expeditions to choose from by 1",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Expedition/maps"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 75,
                    levels = 3,
                    costIncreasePerLevel = 75,
                    requiredFeature = Feature.expedition
                };
            // Its icon path differs from the one id 79 loads, even though both sprites are named
            // distance.
            case 172:    //expedition speed boost
                return new PurchaseData()
                {
                    id = id,
                    description = "Exped Speed/Distance Boost",
                    descriptionLong = "Increases expedition speed and maximum distance by 5% each, permanently",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Expedition/distance"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.expedition
                };
            // Gated on Feature.research, shared with ids 82 and 181.
            case 180:    //research team
                return new PurchaseData()
                {
                    id = id,
                    description = "Research Team",
                    descriptionLong = "Unlocks an additional research team, so you can research 1 more thing at a time",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Resources/Research"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    requiredFeature = Feature.research
                };
            // Gets its sprite from CustomFunctions.GetGlobalModIcon by mod type, not from a path.
            // The store then shows whatever icon that function gives for researchSpeed. Ids 192,
            // 200, 211, 241 and 242 do the same.
            case 181:    //research boost 
                return new PurchaseData()
                {
                    id = id,
                    description = "Research Speed/Eff Boost",
                    descriptionLong = "Increases research speed and efficiency by 5% each, forever",
                    purchaseImage = CustomFunctions.GetGlobalModIcon(GlobalModTypes.researchSpeed),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.research
                };
            // Shares the blessing icon path with id 191 but costs 250 against 150.
            case 190:    //extra blessing active slot
                return new PurchaseData()
                {
                    id = id,
                    description = "Blessing Slot",
                    descriptionLong = "Allows you to have 1 additional blessing active at the same time",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Resources/blessing"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    requiredFeature = Feature.blessings
                };
            // Same icon path and gate as id 190. Only text and cost differ.
            case 191:    //extra blessing offering option
                return new PurchaseData()
                {
                    id = id,
                    description = "Available Blessing Option",
                    descriptionLong = "Allows you to have 1 additional blessing to choose from when selecting which blessing to make an offering for",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Resources/blessing"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 150,
                    levels = 1,
                    requiredFeature = Feature.blessings
                };
            // Icon comes from GetGlobalModIcon for blessingDuration, so it follows that function
            // rather than a fixed path.
            case 192:    //blessing duration boost
                return new PurchaseData()
                {
                    id = id,
                    description = "Blessing Duration Boost",
                    descriptionLong = "Increases offered blessing duration by 10%, forever",
                    purchaseImage = CustomFunctions.GetGlobalModIcon(GlobalModTypes.blessingDuration),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.blessings
                };
            // The only entry gated on Feature.dungeonDiving.
            case 195:    //max dungeon diving
                return new PurchaseData()
                {
                    id = id,
                    description = "+1 Max Dungeon Diver",
                    descriptionLong = "Increases the maximum number of heroes that can be set to dungeon diving by 1, permanently",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Activities/dungeonDive"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 150,
                    levels = 1,
                    requiredFeature = Feature.dungeonDiving
                };
            // Icon from GetGlobalModIcon for studySpeed. Cost 200 for a single level.
            case 200:    //library study time
                return new PurchaseData()
                {
                    id = id,
                    description = "Study Speed Boost",
                    descriptionLong = "Increases study speed for all heroes all the time by 10%, forever",
                    purchaseImage = CustomFunctions.GetGlobalModIcon(GlobalModTypes.studySpeed),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.library
                };
            // Five levels, with a base cost of 75 and an increase of 25. Shares the books icon
            // path with id 88.
            case 202:    //new book available
                return new PurchaseData()
                {
                    id = id,
                    description = "Discover a Book",
                    descriptionLong = "Unlock a new book to add to your library for heroes to study",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/library/books"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 75,
                    levels = 5,
                    costIncreasePerLevel = 25,
                    requiredFeature = Feature.library
                };
            // Single-level 250 purchase gated on Feature.garden.
            case 210:    //garden plot
                return new PurchaseData()
                {
                    id = id,
                    description = "Garden Plot",
                    descriptionLong = "Gives you 1 additional garden plot to grow plants in",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/Garden/dirtPlot"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    requiredFeature = Feature.garden
                };
            // Icon from GetGlobalModIcon for gardenHarvestAmount.
            case 211:    //garden output boost
                return new PurchaseData()
                {
                    id = id,
                    description = "Harvest Boost",
                    descriptionLong = "Increases the quantity of all plants grown by 10%, forever",
                    purchaseImage = CustomFunctions.GetGlobalModIcon(GlobalModTypes.gardenHarvestAmount),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 1,
                    requiredFeature = Feature.garden
                };
            // Three levels, starting at 150 with an increase of 50.
            case 212:    //new troll
                return new PurchaseData()
                {
                    id = id,
                    description = "Find a New Troll",
                    descriptionLong = "Unlock a new Troll for your garden",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/Garden/1"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 150,
                    levels = 3,
                    costIncreasePerLevel = 50,
                    requiredFeature = Feature.garden
                };
            // The only entry gated on Feature.dojo. Three levels, with base 200 and increase 50.
            case 220:    //new training task
                return new PurchaseData()
                {
                    id = id,
                    description = "Unlock a Training Task",
                    descriptionLong = "Unlock the next available task in the Doughjough for your heroes to train on",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/Dojo/250"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 200,
                    levels = 3,
                    costIncreasePerLevel = 50,
                    requiredFeature = Feature.dojo
                };
            // Ties with id 100 at 300, gated on Feature.relics like ids 241 and 242.
            case 240:    //relic expansion slot
                return new PurchaseData()
                {
                    id = id,
                    description = "Relic Pedestal",
                    descriptionLong = "Unlock another Relic Pedestal so you can have 1 more relic active at a time",
                    purchaseImage = UnityEngine.Resources.Load<UnityEngine.Sprite>("Icons/UI/relics/pedestal"),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 300,
                    levels = 1,
                    requiredFeature = Feature.relics
                };
            // Icon from GetGlobalModIcon for relicCharge. The 5% figure exists only in the text.
            case 241:    //relic passive charge
                return new PurchaseData()
                {
                    id = id,
                    description = "Relic Charge Boost",
                    descriptionLong = "Increase the charge that all relics receive by 5%, forever",
                    purchaseImage = CustomFunctions.GetGlobalModIcon(GlobalModTypes.relicCharge),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    requiredFeature = Feature.relics
                };
            // The 1.05 divisor is stated in descriptionLong only. No field in this entry holds it.
            case 242:    //relic hero drawback
                return new PurchaseData()
                {
                    id = id,
                    description = "Relic Drawback Reduction",
                    descriptionLong = "Divide the drawbacks of equipped relics on heroes by 1.05, forever",
                    purchaseImage = CustomFunctions.GetGlobalModIcon(GlobalModTypes.relicDrawbackReduce),
                    purchaseType = PurchaseType.dragonMullet,
                    cost = 250,
                    levels = 1,
                    requiredFeature = Feature.relics
                };
        }

        // Reached only when no case matched, so a null result always means the id is not described
        // here.
        return null;
    }
    /// <summary>
    /// Twelve ids in three blocks of four. None has a case in GetPurchaseData, so looking any of
    /// them up there returns null. The list is a public static mutable field, so a change made
    /// through it is seen by every reader.
    /// </summary>
    public static List<int> purchaseConsumableIdList = new List<int>(new int[] { 1000000, 1000001, 1000002, 1000003,
                                                                                    1000100, 1000101, 1000102, 1000103,
                                                                                    1000200, 1000201, 1000202, 1000203}); //dragon mullet
    /// <summary>
    /// 29 ids, the 27 value-store cases plus 155 and 162 from the upgrade section. They are not in
    /// numeric order, and the order here is separate from the order of cases in the switch.
    /// </summary>
    public static List<int> purchaseAutomationIdList = new List<int>(new int[] { 50, 51, 53, 254, 251, 55, 58, 60, 70, 71, 255, 257,
                                                                                77, 256, 72, 155, 162, 73, 252, 74, 250, 253, 75, 76, 79, 82, 85, 88, 91});   //dragon mullet
    /// <summary>
    /// 37 ids in ascending order. Together with the automation list, this covers every case in
    /// GetPurchaseData exactly once.
    /// </summary>
    public static List<int> purchaseUnlocksIdList = new List<int>(new int[] { 57, 100, 105, 110, 115, 116, 117, 118, 130, 132, 140,
                                                                                150, 151, 153, 156, 157, 158, 160, 161, 170, 171,
                                                                                172, 180, 181, 190, 191, 192, 195, 200, 202, 210,
                                                                                211, 212, 220, 240, 241, 242});   //dragon mullet
}
