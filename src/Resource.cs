/*
 * Tracks one stack of a game resource: which type it is, how much is held now, and how much was
 * ever added through Gain. Type-only lookups map the type to a display name, a sprite, a broad
 * super type and a global modifier, and ConvertToGlobalModType builds on GetSuperType so whole
 * families share one modifier. Gain clamps additions against the GameManager's resourceCap and
 * records them in the lifetime total. GainPercentage pays out a fraction of that total without any
 * cap, and Spend takes from the held amount. IncreaseTier rewrites the type in place, so later
 * lookups describe the next tier while the amounts carry over.
 */
using UnityEngine;
using System.Security.Cryptography;
using Random = UnityEngine.Random;
using System;

/// <summary>
/// Marked serializable so Unity can store the three public fields with the object; every method
/// reads or writes those fields directly.
/// </summary>
[System.Serializable]
public class Resource
{
    /// <summary>
    /// Selects the result of every lookup in the class; within this class only the constructors and
    /// IncreaseTier assign it.
    /// </summary>
    public ResourceType type;
    /// <summary>
    /// Current held quantity. Gain keeps it at or below GameManager.resourceCap only for its own
    /// additions; GainPercentage and the two-argument constructor can put it higher, and Spend can
    /// drive marketCredits below zero.
    /// </summary>
    public double amount;
    /// <summary>
    /// Lifetime total of what Gain actually added after clamping. Within this class it grows only
    /// through Gain: Spend never lowers it and GainPercentage neither adds to it nor reduces it.
    /// </summary>
    public double gainedAllTime;
    
    /// <summary>
    /// Leaves every field at its default: both amounts zero and type at the enum's zero value.
    /// </summary>
    public Resource()
    {
        
    }
    
    /// <summary>
    /// Starts a resource of the given type empty, with no lifetime gain.
    /// </summary>
    public Resource(ResourceType type)
    {
        this.type = type;
        amount = 0.0;
        gainedAllTime = 0.0;
    }
    
    /// <summary>
    /// Sets the starting amount without adding it to gainedAllTime, so a resource made with 50 has
    /// a GainPercentage base of zero until Gain is called; the amount is also not checked against
    /// any cap.
    /// </summary>
    public Resource(ResourceType type, double amount)
    {
        this.type = type;
        this.amount = amount;
    }

    /// <summary>
    /// Picks the global modifier that applies to this resource. The super type is checked first:
    /// airship, dungeonDiver, salvage and plant resources map to their family-wide modifier and
    /// never reach the per-type switch, so garden7 yields allGardenResources. Basic, rare, particle
    /// and premium types fall through to the second switch, so ore3 yields ore3, while types
    /// without a case there, such as mullets6, marketCredits or particles, yield none.
    /// </summary>
    public GlobalModTypes ConvertToGlobalModType()
    {
        // GetSuperType runs its full membership tests on each call, and its answer decides which
        // of the two switches produces the result.
        switch (GetSuperType())
        {
            case ResourceSuperType.airship:
                return GlobalModTypes.allAirshipResources;
            case ResourceSuperType.dungeonDiver:
                return GlobalModTypes.allDungeonResources;
            case ResourceSuperType.salvage:
                return GlobalModTypes.allBlacksmithResources;
            case ResourceSuperType.plant:
                return GlobalModTypes.allGardenResources;
            default:
                // Breaking here, rather than returning, is what sends the remaining super types on
                // to the per-type lookup.
                break;
        }
        
        // Per-type modifiers exist for mullets through mullets5, every tier of the six other basic
        // families, and mathFragments; mullets5 arrives here as a rare type.
        switch (type)
        {
            case ResourceType.mullets: return GlobalModTypes.mullets;
            case ResourceType.mullets2: return GlobalModTypes.mullets2;
            case ResourceType.mullets3: return GlobalModTypes.mullets3;
            case ResourceType.mullets4: return GlobalModTypes.mullets4;
            case ResourceType.mullets5: return GlobalModTypes.mullets5;
            case ResourceType.mathFragments: return GlobalModTypes.mathFragments;
            case ResourceType.ooze: return GlobalModTypes.ooze;
            case ResourceType.ooze2: return GlobalModTypes.ooze2;
            case ResourceType.ooze3: return GlobalModTypes.ooze3;
            case ResourceType.ooze4: return GlobalModTypes.ooze4;
            case ResourceType.ooze5: return GlobalModTypes.ooze5;
            case ResourceType.ooze6: return GlobalModTypes.ooze6;
            case ResourceType.wood: return GlobalModTypes.wood;
            case ResourceType.wood2: return GlobalModTypes.wood2;
            case ResourceType.wood3: return GlobalModTypes.wood3;
            case ResourceType.wood4: return GlobalModTypes.wood4;
            case ResourceType.wood5: return GlobalModTypes.wood5;
            case ResourceType.wood6: return GlobalModTypes.wood6;
            case ResourceType.ore: return GlobalModTypes.ore;
            case ResourceType.ore2: return GlobalModTypes.ore2;
            case ResourceType.ore3: return GlobalModTypes.ore3;
            case ResourceType.ore4: return GlobalModTypes.ore4;
            case ResourceType.ore5: return GlobalModTypes.ore5;
            case ResourceType.ore6: return GlobalModTypes.ore6;
            case ResourceType.gems: return GlobalModTypes.gems;
            case ResourceType.gems2: return GlobalModTypes.gems2;
            case ResourceType.gems3: return GlobalModTypes.gems3;
            case ResourceType.gems4: return GlobalModTypes.gems4;
            case ResourceType.gems5: return GlobalModTypes.gems5;
            case ResourceType.gems6: return GlobalModTypes.gems6;
            case ResourceType.runestones: return GlobalModTypes.runestones;
            case ResourceType.runestones2: return GlobalModTypes.runestones2;
            case ResourceType.runestones3: return GlobalModTypes.runestones3;
            case ResourceType.runestones4: return GlobalModTypes.runestones4;
            case ResourceType.runestones5: return GlobalModTypes.runestones5;
            case ResourceType.runestones6: return GlobalModTypes.runestones6;
            case ResourceType.prints: return GlobalModTypes.prints;
            case ResourceType.prints2: return GlobalModTypes.prints2;
            case ResourceType.prints3: return GlobalModTypes.prints3;
            case ResourceType.prints4: return GlobalModTypes.prints4;
            case ResourceType.prints5: return GlobalModTypes.prints5;
            case ResourceType.prints6: return GlobalModTypes.prints6;
            case ResourceType.turds: return GlobalModTypes.turds;
            case ResourceType.turds2: return GlobalModTypes.turds2;
            case ResourceType.turds3: return GlobalModTypes.turds3;
            case ResourceType.turds4: return GlobalModTypes.turds4;
            case ResourceType.turds5: return GlobalModTypes.turds5;
            case ResourceType.turds6: return GlobalModTypes.turds6;
            
            // Covers every type not listed above, including mullets6, QuestCrest and the slot
            // types.
            default: return GlobalModTypes.none;
        }
    }
    
    /// <summary>
    /// Returns the player-facing name for the current type, so after IncreaseTier the same object
    /// reports the next tier's name. The names are fixed English strings held in this switch.
    /// </summary>
    public string DisplayName()
    {
        switch (type)
        {
            case ResourceType.mullets: return "Golden Mullets";
            case ResourceType.mullets2: return "Ginger Mullets";
            case ResourceType.mullets3: return "Ghost Mullets";
            case ResourceType.mullets4: return "Anime Mullets";
            case ResourceType.mullets5: return "Platinum Mullets";
            case ResourceType.mullets6: return "Dragon Mullets";
            case ResourceType.ooze: return "Ooze";
            case ResourceType.ooze2: return "Amoebic Ooze";
            case ResourceType.ooze3: return "Phlegm Ingot";
            case ResourceType.ooze4: return "Viscous Bile";
            case ResourceType.ooze5: return "Gelatinous Cube";
            case ResourceType.ooze6: return "Vile Ooze";
            case ResourceType.wood: return "Oak Logs";
            case ResourceType.wood2: return "Marrow Logs";
            case ResourceType.wood3: return "Leprilogs";
            case ResourceType.wood4: return "Frozen Logs";
            case ResourceType.wood5: return "Nether Logs";
            case ResourceType.wood6: return "Possessed Logs";
            case ResourceType.ore: return "Iron Ore";
            case ResourceType.ore2: return "Musgravite Ore";
            case ResourceType.ore3: return "Malachite Ore";
            case ResourceType.ore4: return "Azurite Ore";
            case ResourceType.ore5: return "Cinnabar Ore";
            case ResourceType.ore6: return "Brimstone Ore";
            case ResourceType.gems: return "Aqua Gems";
            case ResourceType.gems2: return "Lucent Jewels";
            case ResourceType.gems3: return "Auroralcite";
            case ResourceType.gems4: return "Sun Shards";
            case ResourceType.gems5: return "Dark Crystals";
            case ResourceType.gems6: return "Soulstones";
            case ResourceType.runestones: return "Ordinary Runestones";
            case ResourceType.runestones2: return "Mystic Runestones";
            case ResourceType.runestones3: return "Occult Runestones";
            case ResourceType.runestones4: return "Arcane Runestones";
            case ResourceType.runestones5: return "Hex Runestones";
            case ResourceType.runestones6: return "Crystal Runestones";
            case ResourceType.prints: return "Blueprints";
            case ResourceType.prints2: return "Map Prints";
            case ResourceType.prints3: return "Letter Prints";
            case ResourceType.prints4: return "Chart Prints";
            case ResourceType.prints5: return "Illuminati Prints";
            case ResourceType.prints6: return "Redprints";
            case ResourceType.turds: return "Turds";
            case ResourceType.turds2: return "Bubblegum Turds";
            case ResourceType.turds3: return "Alien Turds";
            case ResourceType.turds4: return "Turdcicles";
            case ResourceType.turds5: return "Flaming Turds";
            case ResourceType.turds6: return "Cubic Turdconia";
            
            // Non-tiered currencies and special resources follow; GetSuperType places these in the
            // rare or particle families.
            case ResourceType.mathFragments: return "Math Fragments";
            case ResourceType.marketCredits: return "Market Credits";
            case ResourceType.particles: return "Awesome Particles";
            case ResourceType.QuestCrest: return "Quest Crests";
            case ResourceType.airship1: return "Sprockets";
            case ResourceType.airship2: return "Sproings";
            case ResourceType.airship3: return "Canvas";
            case ResourceType.airship4: return "Floatstones";
            case ResourceType.airship5: return "Focusing Lens";
            case ResourceType.airship6: return "Power Spheres";
            case ResourceType.salvage1: return "Kraptonite";
            case ResourceType.salvage2: return "Amethysts";
            case ResourceType.salvage3: return "Aqua Slabs";
            case ResourceType.salvage4: return "Living Jade";
            case ResourceType.salvage5: return "Topaz Ore";
            case ResourceType.salvage6: return "Siliceous Schist";
            case ResourceType.salvage7: return "Orange Sapphire";
            case ResourceType.salvage8: return "Lazulite";
            case ResourceType.salvage9: return "Fire Diamonds";
            case ResourceType.salvage10: return "Fractured Moonstone";
            case ResourceType.salvage11: return "Hellstone";
            case ResourceType.salvage12: return "Unicorn Tear";
            case ResourceType.salvage13: return "Lifestone";
            case ResourceType.salvage14: return "Voidstone";
            case ResourceType.salvage15: return "Unvibemantium";
            case ResourceType.diving1: return "Berries";
            case ResourceType.diving2: return "Yarn";
            case ResourceType.diving3: return "Salt";
            case ResourceType.diving4: return "Brooms";
            case ResourceType.diving5: return "Lead";
            case ResourceType.diving6: return "Bells";
            case ResourceType.diving7: return "Coins";
            case ResourceType.diving8: return "Horseshoes";
            case ResourceType.diving9: return "Easter Eggs";
            case ResourceType.diving10: return "Chalices";
            case ResourceType.garden1: return "Cobbed Corn";
            case ResourceType.garden2: return "Mullet Blossoms";
            case ResourceType.garden3: return "Warty Mushroom";
            case ResourceType.garden4: return "Skull Fruit";
            case ResourceType.garden5: return "Fluffy Nuggs";
            case ResourceType.garden6: return "Booty Pepper";
            case ResourceType.garden7: return "Wheatloaf";
            case ResourceType.garden8: return "Popping Fruit";
            case ResourceType.garden9: return "Mullet Wood";
            case ResourceType.garden10: return "Garlick";
            case ResourceType.garden11: return "Eyeball Cabbage";
            case ResourceType.garden12: return "Dong Fruit";
            case ResourceType.garden13: return "Plumpkin";
            case ResourceType.garden14: return "Care Rots";
            case ResourceType.garden15: return "Waturdmelon";
            case ResourceType.garden16: return "Bass Fruit";
            case ResourceType.garden17: return "Gem Root";
            case ResourceType.garden18: return "Bernerners";
            case ResourceType.garden19: return "Key Thistle";
            case ResourceType.garden20: return "Hat Mushroom";
            case ResourceType.garden21: return "Cedarapple";
            case ResourceType.garden22: return "Tumor Gourd";
            case ResourceType.garden23: return "Moon Pepper";
            case ResourceType.garden24: return "Cakeroot";
            case ResourceType.garden25: return "Lady Blossom";
            case ResourceType.garden26: return "Onion Rings";
            case ResourceType.garden27: return "Wasp Jellyfish";
            case ResourceType.garden28: return "Cupcake";
            case ResourceType.garden29: return "Ruby Fruit";
            case ResourceType.garden30: return "Diamond Root";

            // The slot types have names here, but ConvertToGlobalModType maps them to none and
            // GetSuperType falls back to basic for them.
            case ResourceType.equipmentSlot: return "Equipment Slot";
            case ResourceType.materialSlot: return "Material Slot";
            case ResourceType.usableSlot: return "Usable Slot";
            // Any type without a case yields an empty string instead of throwing, so a new
            // ResourceType shows no name until a case is added here.
            default: return "";
        }
    }
    
    /// <summary>
    /// Sprite lookup is delegated to CustomFunctions.GetResourceSprite, keyed only by the current
    /// type; amount plays no part.
    /// </summary>
    public Sprite DisplaySprite()
    {
        return CustomFunctions.GetResourceSprite(this.type);
    }

    /// <summary>
    /// Adds up to gainAmount while respecting GM.resourceCap and returns what was really added,
    /// which also goes into gainedAllTime. With a cap of 100, amount 90 plus 25 is clamped to 10,
    /// leaving amount at 100 and returning 10; a further call then clamps to 0 and returns 0. GM is
    /// dereferenced for any positive gain, so it must be set whenever gainAmount is above zero.
    /// </summary>
    public double Gain(double gainAmount, GameManager GM)
    {
        // Zero or negative requests change nothing, so Gain can never lower amount or
        // gainedAllTime.
        if (gainAmount <= 0.0) return 0;

        // Amount can already exceed the cap through GainPercentage or the two-argument
        // constructor; such a stack is left untouched rather than trimmed, and Gain keeps
        // returning 0 until Spend brings it back to the cap or below.
        if (this.amount > GM.resourceCap) return 0;
        // Clamps to the remaining headroom; when amount equals the cap exactly this becomes 0, so
        // the call still runs but adds nothing.
        if (this.amount + gainAmount > GM.resourceCap) gainAmount = GM.resourceCap - this.amount;
        amount += gainAmount;
        // The lifetime total grows by the clamped value, not the requested one, so overflow cut
        // off by the cap never feeds GainPercentage.
        gainedAllTime += gainAmount;

        return gainAmount;
    }

    /// <summary>
    /// Adds percentage times the lifetime total to amount and returns that product. Percentage is a
    /// fraction: with gainedAllTime at 1000, 0.05 adds 50. The cap is not consulted and
    /// gainedAllTime is not increased, so the payout can push amount past the cap and does not
    /// enlarge the base for later calls.
    /// </summary>
    public double GainPercentage(double percentage)
    {
        // Based on gainedAllTime rather than amount, so spending the stack does not lower the
        // payout.
        double addAmount = gainedAllTime * percentage;
        amount += addAmount;
        return addAmount;
    }
    
    /// <summary>
    /// Sorts the current type into a broad family by membership tests. Basic covers mullets up to
    /// tier 4 plus every tier of ooze, wood, ore, gems, runestones, prints and turds. The groups do
    /// not overlap, so the order of the checks does not change the result. ConvertToGlobalModType
    /// depends on the salvage, airship, plant and dungeonDiver answers to apply family-wide
    /// modifiers.
    /// </summary>
    public ResourceSuperType GetSuperType()
    {   
        if (type == ResourceType.mullets  ||
            type == ResourceType.mullets2||
            type == ResourceType.mullets3||
            type == ResourceType.mullets4||
            type == ResourceType.ooze ||
            type == ResourceType.ooze2 ||
            type == ResourceType.ooze3 ||
            type == ResourceType.ooze4 ||
            type == ResourceType.ooze5  ||
            type == ResourceType.ooze6 ||
            type == ResourceType.wood ||
            type == ResourceType.wood2 ||
            type == ResourceType.wood3 ||
            type == ResourceType.wood4 ||
            type == ResourceType.wood5 ||
            type == ResourceType.wood6 ||
            type == ResourceType.ore ||
            type == ResourceType.ore2 ||
            type == ResourceType.ore3 ||
            type == ResourceType.ore4 ||
            type == ResourceType.ore5 ||
            type == ResourceType.ore6 ||
            type == ResourceType.gems
            || type == ResourceType.gems2
            || type == ResourceType.gems3
            || type == ResourceType.gems4
            || type == ResourceType.gems5
            || type == ResourceType.gems6
            || type == ResourceType.runestones
            || type == ResourceType.runestones2
            || type == ResourceType.runestones3
            || type == ResourceType.runestones4
            || type == ResourceType.runestones5
                || type == ResourceType.runestones6
            || type == ResourceType.prints
            || type == ResourceType.prints2
            || type == ResourceType.prints3
            || type == ResourceType.prints4
            || type == ResourceType.prints5
                || type == ResourceType.prints6
            || type == ResourceType.turds
            || type == ResourceType.turds2
                || type == ResourceType.turds3
            || type == ResourceType.turds4
            || type == ResourceType.turds5
            || type == ResourceType.turds6
            )
        {
            // Mullets stop at tier 4 in this group; tiers 5 and 6 are sorted into rare and premium
            // below.
            return ResourceSuperType.basic;
        }
    
        // Rare groups mullets5 with three non-tiered currencies, so mullets5 does not share the
        // basic family with the lower mullets tiers.
        if ( type == ResourceType.mullets5 || type == ResourceType.marketCredits || type == ResourceType.mathFragments|| type == ResourceType.QuestCrest)
        {
            return ResourceSuperType.rare;
        }
        
        if (type == ResourceType.particles)
        {
            return ResourceSuperType.particle;
        }

        // mullets6 is the only premium type, and ConvertToGlobalModType has no modifier for it.
        if (type == ResourceType.mullets6)
        {
            return ResourceSuperType.premium;
        }
        
        // All fifteen salvage tiers form one family, which ConvertToGlobalModType maps to
        // allBlacksmithResources.
        if (type == ResourceType.salvage1 || type == ResourceType.salvage2|| type == ResourceType.salvage3|| type == ResourceType.salvage4
            || type == ResourceType.salvage5|| type == ResourceType.salvage6|| type == ResourceType.salvage7|| type == ResourceType.salvage8
            || type == ResourceType.salvage9|| type == ResourceType.salvage10
            || type == ResourceType.salvage11|| type == ResourceType.salvage12|| type == ResourceType.salvage13|| type == ResourceType.salvage14
            || type == ResourceType.salvage15)
        {
            return ResourceSuperType.salvage;
        }

        // The six airship types are split across this test and the next; both give airship, so all
        // six end in the same family.
        if (type == ResourceType.airship1 || type == ResourceType.airship2 || type == ResourceType.airship6)
        {
            return ResourceSuperType.airship;
        }
        
        if (type == ResourceType.airship3 || type == ResourceType.airship4 || type == ResourceType.airship5)
        {
            return ResourceSuperType.airship;
        }

        // All thirty garden tiers share the plant family and hence the single allGardenResources
        // modifier.
        if (type == ResourceType.garden1
            || type == ResourceType.garden2
            || type == ResourceType.garden3
            || type == ResourceType.garden4
            || type == ResourceType.garden5
            || type == ResourceType.garden6
            || type == ResourceType.garden7
            || type == ResourceType.garden8
            || type == ResourceType.garden9
            || type == ResourceType.garden10
            || type == ResourceType.garden11
            || type == ResourceType.garden12
            || type == ResourceType.garden13
            || type == ResourceType.garden14
            || type == ResourceType.garden15
            || type == ResourceType.garden16
            || type == ResourceType.garden17
            || type == ResourceType.garden18
            || type == ResourceType.garden19
            || type == ResourceType.garden20
            || type == ResourceType.garden21
            || type == ResourceType.garden22
            || type == ResourceType.garden23
            || type == ResourceType.garden24
            || type == ResourceType.garden25
            || type == ResourceType.garden26
            || type == ResourceType.garden27
            || type == ResourceType.garden28
            || type == ResourceType.garden29
            || type == ResourceType.garden30
            )
        {
            return ResourceSuperType.plant;
        }

        // The ten diving tiers map to dungeonDiver, which ConvertToGlobalModType turns into
        // allDungeonResources.
        if (type == ResourceType.diving1
            || type == ResourceType.diving2
            || type == ResourceType.diving3
            || type == ResourceType.diving4
            || type == ResourceType.diving5
            || type == ResourceType.diving6
            || type == ResourceType.diving7
            || type == ResourceType.diving8
            || type == ResourceType.diving9
            || type == ResourceType.diving10
        )
        {
            return ResourceSuperType.dungeonDiver;
        }

        // Fallback for anything unmatched, such as equipmentSlot, materialSlot and usableSlot,
        // which therefore count as basic alongside the tiered materials.
        return ResourceSuperType.basic;
    }
    
    /// <summary>
    /// Moves the type one step up its own family, in place, and returns true; amount and
    /// gainedAllTime stay as they are, so the held quantity now counts as the higher tier. For
    /// example wood5 becomes wood6 and returns true, while a second call on wood6 returns false and
    /// leaves the type alone. Chains end at mullets4, ooze6, wood6, ore6, gems6, runestones6,
    /// prints6, turds6, salvage15, garden30 and diving10.
    /// </summary>
    public bool IncreaseTier()
    {
        switch (type)
        {
            // Mullets chain only up to mullets4; mullets4 itself has no case and returns false.
            case (ResourceType.mullets):
                type = ResourceType.mullets2;
                break;
            case (ResourceType.mullets2):
                type = ResourceType.mullets3;
                break;
            case (ResourceType.mullets3):
                type = ResourceType.mullets4;
                break;
            case (ResourceType.ooze):
                type = ResourceType.ooze2;
                break;
            case (ResourceType.ooze2):
                type = ResourceType.ooze3;
                break;
            case (ResourceType.ooze3):
                type = ResourceType.ooze4;
                break;
            case (ResourceType.ooze4):
                type = ResourceType.ooze5;
                break;
            case (ResourceType.ooze5):
                type = ResourceType.ooze6;
                break;
            case (ResourceType.wood):
                type = ResourceType.wood2;
                break;
            case (ResourceType.wood2):
                type = ResourceType.wood3;
                break;
            case (ResourceType.wood3):
                type = ResourceType.wood4;
                break;
            case (ResourceType.wood4):
                type = ResourceType.wood5;
                break;
            case (ResourceType.wood5):
                type = ResourceType.wood6;
                break;
            case (ResourceType.ore):
                type = ResourceType.ore2;
                break;
            case (ResourceType.ore2):
                type = ResourceType.ore3;
                break;
            case (ResourceType.ore3):
                type = ResourceType.ore4;
                break;
            case (ResourceType.ore4):
                type = ResourceType.ore5;
                break;
            case (ResourceType.ore5):
                type = ResourceType.ore6;
                break;
            case (ResourceType.gems):
                type = ResourceType.gems2;
                break;
            case (ResourceType.gems2):
                type = ResourceType.gems3;
                break;
            case (ResourceType.gems3):
                type = ResourceType.gems4;
                break;
            case (ResourceType.gems4):
                type = ResourceType.gems5;
                break;
            case (ResourceType.gems5):
                type = ResourceType.gems6;
                break;
            case (ResourceType.runestones):
                type = ResourceType.runestones2;
                break;
            case (ResourceType.runestones2):
                type = ResourceType.runestones3;
                break;
            case (ResourceType.runestones3):
                type = ResourceType.runestones4;
                break;
            case (ResourceType.runestones4):
                type = ResourceType.runestones5;
                break;
            case (ResourceType.runestones5):
                type = ResourceType.runestones6;
                break;
            case (ResourceType.prints):
                type = ResourceType.prints2;
                break;
            case (ResourceType.prints2):
                type = ResourceType.prints3;
                break;
            case (ResourceType.prints3):
                type = ResourceType.prints4;
                break;
            case (ResourceType.prints4):
                type = ResourceType.prints5;
                break;
            case (ResourceType.prints5):
                type = ResourceType.prints6;
                break;
            case (ResourceType.turds):
                type = ResourceType.turds2;
                break;
            case (ResourceType.turds2):
                type = ResourceType.turds3;
                break;
            case (ResourceType.turds3):
                type = ResourceType.turds4;
                break;
            case (ResourceType.turds4):
                type = ResourceType.turds5;
                break;
            case (ResourceType.turds5):
                type = ResourceType.turds6;
                break;
            case (ResourceType.salvage1):
                type = ResourceType.salvage2;
                break;
            case (ResourceType.salvage2):
                type = ResourceType.salvage3;
                break;
            case (ResourceType.salvage3):
                type = ResourceType.salvage4;
                break;
            case (ResourceType.salvage4):
                type = ResourceType.salvage5;
                break;
            case (ResourceType.salvage5):
                type = ResourceType.salvage6;
                break;
            case (ResourceType.salvage6):
                type = ResourceType.salvage7;
                break;
            case (ResourceType.salvage7):
                type = ResourceType.salvage8;
                break;
            case (ResourceType.salvage8):
                type = ResourceType.salvage9;
                break;
            case (ResourceType.salvage9):
                type = ResourceType.salvage10;
                break;
            case (ResourceType.salvage10):
                type = ResourceType.salvage11;
                break;
            case (ResourceType.salvage11):
                type = ResourceType.salvage12;
                break;
            case (ResourceType.salvage12):
                type = ResourceType.salvage13;
                break;
            case (ResourceType.salvage13):
                type = ResourceType.salvage14;
                break;
            case (ResourceType.salvage14):
                type = ResourceType.salvage15;
                break;
            case (ResourceType.garden1):
                type = ResourceType.garden2;
                break;
            case (ResourceType.garden2):
                type = ResourceType.garden3;
                break;
            case (ResourceType.garden3):
                type = ResourceType.garden4;
                break;
             case (ResourceType.garden4):
                type = ResourceType.garden5;
                break;
            case (ResourceType.garden5):
                type = ResourceType.garden6;
                break;
            case (ResourceType.garden6):
                type = ResourceType.garden7;
                break;
            case (ResourceType.garden7):
                type = ResourceType.garden8;
                break;
            case (ResourceType.garden8):
                type = ResourceType.garden9;
                break;
            case (ResourceType.garden9):
                type = ResourceType.garden10;
                break;
            case (ResourceType.garden10):
                type = ResourceType.garden11;
                break;
            case (ResourceType.garden11):
                type = ResourceType.garden12;
                break;
             case (ResourceType.garden12):
                type = ResourceType.garden13;
                break;
            case (ResourceType.garden13):
                type = ResourceType.garden14;
                break;
            case (ResourceType.garden14):
                type = ResourceType.garden15;
                break;
              case (ResourceType.garden15):
                type = ResourceType.garden16;
                break;
            case (ResourceType.garden16):
                type = ResourceType.garden17;
                break;
            case (ResourceType.garden17):
                type = ResourceType.garden18;
                break;
            case (ResourceType.garden18):
                type = ResourceType.garden19;
                break;
            case (ResourceType.garden19):
                type = ResourceType.garden20;
                break;
            case (ResourceType.garden20):
                type =  ResourceType.garden21;
                break;
            case (ResourceType.garden21):
                type = ResourceType.garden22;
                break;
            case (ResourceType.garden22):
                type = ResourceType.garden23;
                break;
            case (ResourceType.garden23):
                type = ResourceType.garden24;
                break;
            case (ResourceType.garden24):
                type = ResourceType.garden25;
                break;
            case (ResourceType.garden25):
                type = ResourceType.garden26;
                break;
            case (ResourceType.garden26):
                type = ResourceType.garden27;
                break;
            case (ResourceType.garden27):
                type = ResourceType.garden28;
                break;
            case (ResourceType.garden28):
                type = ResourceType.garden29;
                break;
            case (ResourceType.garden29):
                type = ResourceType.garden30;
                break;
             case (ResourceType.diving1):
                type = ResourceType.diving2;
                break;
            case (ResourceType.diving2):
                type = ResourceType.diving3;
                break;
            case (ResourceType.diving3):
                type = ResourceType.diving4;
                break;
             case (ResourceType.diving4):
                type = ResourceType.diving5;
                break;
            case (ResourceType.diving5):
                type = ResourceType.diving6;
                break;
            case (ResourceType.diving6):
                type = ResourceType.diving7;
                break;
            case (ResourceType.diving7):
                type = ResourceType.diving8;
                break;
            case (ResourceType.diving8):
                type = ResourceType.diving9;
                break;
            case (ResourceType.diving9):
                type = ResourceType.diving10;
                break;
            // Top tiers and types outside any chain, such as mullets5, mullets6, the airship types
            // and the currencies, land here: the type is unchanged and false tells the caller
            // nothing happened.
            default: return false;
        }
        
        // Reached only after one of the cases has rewritten type.
        return true;
    }
    
    /// <summary>
    /// Removes up to spendAmount and returns the quantity actually taken; gainedAllTime is never
    /// touched, so spending does not shrink the GainPercentage base.
    /// </summary>
    public double Spend(double spendAmount)
    {
        // Market credits skip the balance check: the full request is always subtracted and
        // returned, so amount may go negative, e.g. 10 credits minus 25 leaves -15.
        if (type == ResourceType.marketCredits)
        {
            amount -= spendAmount;
            return spendAmount;
        }
        
        // An empty or already negative stack yields nothing and is left as it is.
        if (amount <= 0.0) return 0;

        // Enough on hand, so exactly the request is taken.
        if (amount >= spendAmount)
        {
            amount -= spendAmount;
            return spendAmount;
        }

        // Short stack: whatever is left is handed over and amount drops to zero, so with amount 30
        // a request for 50 returns 30. Callers comparing the return value to the request can
        // detect the shortfall.
        spendAmount = amount;
        amount = 0;
        return spendAmount;
    }
}
