/*
 * Holds the fixed stats of each garden crop tier and derives timings from them. GetPlantData
 * builds a new PlantData on every call for ids 1 to 30, with tier equal to the id and type set to
 * the garden resource of the same number, and returns null for any other id. The two static timing
 * helpers look up a tier's minimumGrowthDuration and scale it by a global bonus and a per-plot
 * bonus. desc is never assigned in this table, so it stays null.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class PlantData
{
    /// <summary>
    /// Always equal to the id passed to GetPlantData.
    /// </summary>
    public int tier;
    public ResourceType type;
    public string displayName;
    public string desc;
    public double baseGrowthAmount; //The amount of crop produced. 
    public float minimumGrowthDuration; //The shortest amount of time a plant can grow.

    /// <summary>
    /// Lookup by id. From tier 1 to tier 30, baseGrowthAmount falls from 10 to 0.5 while the
    /// TimeInSeconds arguments grow, so each higher tier has a lower growth amount and a longer
    /// minimum duration. Nothing is cached, so a change to a returned object does not affect later
    /// calls.
    /// </summary>
    public static PlantData GetPlantData(int id)
    {
        switch (id)
        {
            // Tiers 1 to 11 lower the growth amount by 0.5 per tier and raise the third
            // TimeInSeconds argument by 20 per tier. When that argument reaches 60 it resets to 0
            // and the second argument goes up by 1, as from tier 3 to tier 4.
            case 1:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden1,
                    displayName = "Cobbed Corn",
                    baseGrowthAmount = 10,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 1, 0, 0),
                };
            case 2:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden2,
                    displayName = "Mullet Blossom",
                    baseGrowthAmount = 9.5,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 1, 20, 0),
                };
            case 3:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden3,
                    displayName = "Warty Mushroom",
                    baseGrowthAmount = 9,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 1, 40, 0),
                };
            case 4:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden4,
                    displayName = "Skullberry",
                    baseGrowthAmount = 8.5,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 2, 0, 0),
                };
            case 5:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden5,
                    displayName = "Fluffy Nuggs",
                    baseGrowthAmount = 8,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 2, 20, 0),
                };
            case 6:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden6,
                    displayName = "Booty Pepper",
                    baseGrowthAmount = 7.5,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 2, 40, 0),
                };
            case 7:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden7,
                    displayName = "Wheatloaf",
                    baseGrowthAmount = 7,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 3, 0, 0),
                };
            case 8:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden8,
                    displayName = "Popped Fruit",
                    baseGrowthAmount = 6.5,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 3, 20, 0),
                };
            case 9:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden9,
                    displayName = "Mulletwood",
                    baseGrowthAmount = 6,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 3, 40, 0),
                };
            case 10:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden10,
                    displayName = "Garlick",
                    baseGrowthAmount = 5.5,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 4, 0, 0),
                };
            case 11:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden11,
                    displayName = "Eyeball Cabbage",
                    baseGrowthAmount = 5,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 4, 20, 0),
                };
            // From tier 12 the amount steps get smaller: about a third per tier from 12 to 14, a
            // quarter from 14 to 18, then 0.2 from 18 to 28. The duration keeps the same 20 step
            // in the third argument.
            case 12:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden12,
                    displayName = "Dong Fruit",
                    baseGrowthAmount = 4.667,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 4, 40, 0),
                };
            case 13:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden13,
                    displayName = "Jerk-O'-Lantern",
                    baseGrowthAmount = 4.333,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 5, 0, 0),
                };
            case 14:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden14,
                    displayName = "Care Rots",
                    baseGrowthAmount = 4,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 5, 20, 0),
                };
            case 15:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden15,
                    displayName = "Waturdmelon",
                    baseGrowthAmount = 3.75,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 5, 40, 0),
                };
            case 16:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden16,
                    displayName = "Bass Fruit",
                    baseGrowthAmount = 3.5,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 6, 0, 0),
                };
            case 17:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden17,
                    displayName = "Gem Root",
                    baseGrowthAmount = 3.25,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 6, 20, 0),
                };
            case 18:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden18,
                    displayName = "Bernerner",
                    baseGrowthAmount = 3,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 6, 40, 0),
                };
            case 19:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden19,
                    displayName = "Key Thistle",
                    baseGrowthAmount = 2.8,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 7, 0, 0),
                };
            case 20:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden20,
                    displayName = "Hat Mushroom",
                    baseGrowthAmount = 2.6,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 7, 20, 0),
                };
            case 21:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden21,
                    displayName = "Cedarapple",
                    baseGrowthAmount = 2.4,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 7, 40, 0),
                };
            case 22:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden22,
                    displayName = "Tumor Fruit",
                    baseGrowthAmount = 2.2,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 8, 0, 0),
                };
            case 23:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden23,
                    displayName = "Moon Pepper",
                    baseGrowthAmount = 2,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 8, 20, 0),
                };
            case 24:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden24,
                    displayName = "Cake Root",
                    baseGrowthAmount = 1.8,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 8, 40, 0),
                };
            case 25:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden25,
                    displayName = "Lady Blossom",
                    baseGrowthAmount = 1.6,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 9, 0, 0),
                };
            case 26:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden26,
                    displayName = "Onion Rings",
                    baseGrowthAmount = 1.4,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 9, 20, 0),
                };
            case 27:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden27,
                    displayName = "Wasp Jellyfish",
                    baseGrowthAmount = 1.2,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 9, 40, 0),
                };
            case 28:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden28,
                    displayName = "Cupcake",
                    baseGrowthAmount = 1,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 10, 0, 0),
                };
            // The last two tiers lower the amount by 0.25 each and lengthen the duration by 30 in
            // the third argument instead of 20, reaching (0, 11, 0, 0) at tier 30.
            case 29:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden29,
                    displayName = "Ruby Fruit",
                    baseGrowthAmount = 0.75,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 10, 30, 0),
                };
            case 30:
                return new PlantData()
                {
                    tier = id,
                    type = ResourceType.garden30,
                    displayName = "Diamond Root",
                    baseGrowthAmount = 0.5,
                    minimumGrowthDuration = CustomFunctions.TimeInSeconds(0, 11, 0, 0),
                };
            // Any id outside 1 to 30, including 0 and negative ids, gives null. Both timing
            // helpers read a field from the result directly, so such ids make them throw
            // NullReferenceException.
            default:
                return null;
        }
    }

    /// <summary>
    /// First growth time: the minimum duration divided by globalBonus, multiplied by plotBonus,
    /// then divided by 0.5, which doubles it. Example: a duration of 3600 with globalBonus 2 and
    /// plotBonus 1 gives 3600 / 2 * 1 / 0.5 = 3600. Both bonuses are cast to float first, and a
    /// globalBonus of 0 makes the result infinite for any positive duration.
    /// </summary>
    public static float GetEffectivePrepTime(int id, double globalBonus, double plotBonus)
    {
        return (GetPlantData(id).minimumGrowthDuration / (float)globalBonus * (float)plotBonus / 0.5f);
    }

    /// <summary>
    /// Same formula as GetEffectivePrepTime, but it divides by 1.5 instead of 0.5, so for equal
    /// inputs the replant time is one third of the prep time. Example: 3600 with both bonuses at 1
    /// gives 3600 / 1.5 = 2400, against 7200 from GetEffectivePrepTime.
    /// </summary>
    public static float GetEffectiveReplantTime(int id, double globalBonus, double plotBonus)
    {
        return (GetPlantData(id).minimumGrowthDuration / (float)globalBonus * (float)plotBonus / 1.5f);
    }
}
