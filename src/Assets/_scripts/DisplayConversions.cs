/*
 * Turns game values into strings for the UI. Enum members become labels, and numbers, times,
 * percentages, damage ranges and rates become compact text, often wrapped in TextMeshPro rich-text
 * tags such as <color> and <smallcaps>. Every method is static and keeps no state. The only calls
 * between them are ConvertNumberForDisplay to Exponent, FormatBonusForDisplay to Percentage and
 * Xmult, and FormatResistanceValue to Percentage. Number formats use the .NET "n" specifiers, so
 * group and decimal separators follow the current culture.
 */
using System;
using UnityEngine; 
using TMPro;

public static class DisplayConversions
{
    /// <summary>
    /// Gives each Activities member its verb label; waitingForTrial has no case and returns "Need
    /// description", as would any value outside the enum.
    /// </summary>
    public static string ActivityName(Activities activity)
    {
        string spot;
        switch (activity)
        {
            case Activities.alchemy:
                spot = "Alchemizing";
                break;
            case Activities.apothecary:
                spot = "Potioneering";
                break;
            case Activities.artifacts:
                spot = "Artificing";
                break;
            case Activities.blessing:
                spot = "Blessing";
                break;
            case Activities.build:
                spot = "Building";
                break;
            case Activities.dojo:
                spot = "Training";
                break;
            case Activities.dungeonDive:
                spot = "Dungeon Diving";
                break;
            case Activities.forge:
                spot = "Blacksmithing";
                break;
            case Activities.expedition:
                spot = "Expeditioning";
                break;
            case Activities.adventure:
                spot = "Adventuring";
                break;
            case Activities.garden:
                spot = "Gardening";
                break;
            case Activities.gather:
                spot = "Gathering";
                break;
            case Activities.idle:
                spot = "Idling";
                break;
            case Activities.liaise:
                spot = "Liaising";
                break;
            case Activities.maps:
                spot = "Portal Polishing";
                break;
            case Activities.oozeCollecting:
                spot = "Ooze Collecting";
                break;
            case Activities.relics:
                spot = "Relicking";
                break;
            case Activities.research:
                spot = "Researching";
                break;
            case Activities.sail:
                spot = "Sailing";
                break;
            case Activities.study:
                spot = "Studying";
                break;
            case Activities.tavern:
                spot = "Tavernkeeping";
                break;
            default:
                spot = "Need description";
                break;
        }
        return spot;
    }
    /// <summary>
    /// Values under 999999.5 get whole-number text, because "n0" would print 999999.5 and above
    /// with seven digits ("1,000,000"); from there Exponent takes over, so 1234567 gives "1.23e6".
    /// Negative values always take the "n0" branch, so Exponent is never reached with zero from
    /// here.
    /// </summary>
    public static string ConvertNumberForDisplay(double number)
    {
        if (number >= 999999.5)
        {
            return Exponent(number);
        }
        else
        {
            return number.ToString("n0");
        }
    }
    /// <summary>
    /// Only 1 to 3 get words; every other count, including 0 and negatives, becomes the number plus
    /// " times", e.g. 0 gives "0 times".
    /// </summary>
    public static string ConvertTimesToWords(int times)
    {
        string str;
        switch (times)
        {
            case 1:
                str = "once";
                break;
            case 2:
                str = "twice";
                break;
            case 3:
                str = "thrice";
                break;
            default:
                str = times.ToString() + " times";
                break;
        }
        return str;
    }
    /// <summary>
    /// Scientific notation with a two-decimal mantissa. The exponent is the floor of log10 of the
    /// magnitude and the value is divided by that power of ten, so 1234567 gives exponent 6,
    /// mantissa 1.234567 and "1.23e6". A negative input keeps its sign in the mantissa, e.g. -25000
    /// gives "-2.50e4".
    /// </summary>
    public static string Exponent(double value)
    {
        double exponent = Math.Floor(Math.Log10(Math.Abs(value)));
        double mantissa = value / Math.Pow(10, exponent);
        string spot = mantissa.ToString("F2") + "e" + exponent.ToString();

        return spot;
    }
    /// <summary>
    /// Abbreviates with K, M, B, T, Q or QQ, choosing the unit from floor(log10(|value|)). Within
    /// each group of three exponents it shows 2, 1, then 0 decimals, so the text stays about three
    /// digits long: 1234 gives "1.23K", 12345 "12.3K" and 123456 "123K". Magnitudes of 10^19 and
    /// more return "Yuuuge!".
    /// </summary>
    public static string Display_KMBT(double value)
    {
        // NaN is replaced by 1, so it prints as "1".
        if (Double.IsNaN(value))
            value = 1.0f;

        // Magnitudes up to 0.4 print "0", which also keeps zero away from Log10. Because of this
        // the smallest exponent that reaches the switch is -1 (0.4 < |value| < 1), and it shares
        // the plain "n0" case, e.g. 0.7 gives "1".
        if (value >= -0.4 && value <= 0.4)
			return "0";

		int exponent;
		// The exponent comes from the magnitude while the divisions below keep the sign, so -1234
		// gives "-1.23K". Convert.ToInt32 throws OverflowException when the logarithm is infinite.
		if (value < 0)
			exponent = Convert.ToInt32(Math.Floor(Math.Log10(-1.0 * value)));
		else
			exponent = Convert.ToInt32(Math.Floor(Math.Log10(value)));

		string retValue;
		switch (exponent)
		{
			case -1:
			case 0:
			case 1:
			case 2:
                retValue =  value.ToString("n0");
				break;
			case 3:
                retValue = (value / 1000).ToString("n2") + "K";
				break;
			case 4:
                retValue = (value / 1000).ToString("n1") + "K";
				break;
			case 5:
                retValue = (value / 1000).ToString("n0") + "K";
				break;
			case 6:
                retValue = (value / 1000000).ToString("n2") + "M";
				break;
			case 7:
                retValue = (value / 1000000).ToString("n1") + "M";
				break;
			case 8:
                retValue = (value / 1000000).ToString("n0") + "M";
				break;
			case 9:
                retValue = (value / 1000000000).ToString("n2") + "B";
                break;
			case 10:
                retValue = (value / 1000000000).ToString("n1") + "B";
				break;
			case 11:
                retValue = (value / 1000000000).ToString("n0") + "B";
				break;
			case 12:
                retValue = (value / 1000000000000).ToString("n2") + "T";
				break;
			case 13:
                retValue = (value / 1000000000000).ToString("n1") + "T";
				break;
			case 14:
                retValue = (value / 1000000000000).ToString("n0") + "T";
				break;
			case 15:
                retValue = (value / 1000000000000000).ToString("n2") + "Q";
				break;
			case 16:
                retValue = (value / 1000000000000000).ToString("n1") + "Q";
				break;
			case 17:
                retValue = (value / 1000000000000000).ToString("n0") + "Q";
				break;
			case 18:
                retValue = (value / 1000000000000000000).ToString("n2") + "QQ";
				break;            
			default:
				retValue = "Yuuuge!";
				break;

		}

		return retValue;
	}
    /// <summary>
    /// Display types other than percent and xMultiplier, such as flat, percentDecimal1 or time, all
    /// fall to a plain number with decimalPlaces decimals in both branches.
    /// </summary>
    public static string FormatBonusForDisplay(GlobalModTypes modType, double value, UpgradeDisplayType displayType, int decimalPlaces = 2)
    {
        string retVal;
        switch (modType)
        {
            // all these items have a lower value = better, so the displayed bonus needs to be the equivalent increase
            case GlobalModTypes.hireHeroRefreshRate:
            case GlobalModTypes.heroHireCost:
            case GlobalModTypes.trialDifficulty:
            case GlobalModTypes.fleeTimerRedux:
            case GlobalModTypes.dungeonCooldown:
            case GlobalModTypes.secretMapEnemyNerf:
            case GlobalModTypes.infPortalEntryCost:
            case GlobalModTypes.infPortalEnemyGrowth:
            case GlobalModTypes.blacksmithAllCosts:
            case GlobalModTypes.questRequirements:
            case GlobalModTypes.alchAllCost:
            case GlobalModTypes.alchTransmuteCost:
            case GlobalModTypes.alchTransmogrifyCost:
            case GlobalModTypes.apothPurchDiscount:
            case GlobalModTypes.apothStorageCost:
            case GlobalModTypes.apothBrewCost:
            case GlobalModTypes.bazaarPurchDiscount:
            case GlobalModTypes.artifactUpgCost:
            case GlobalModTypes.expedCost:
            case GlobalModTypes.blessingCost:
            case GlobalModTypes.gardenPrepTime:
            case GlobalModTypes.gardenReplantTime:
                // The reciprocal turns a reduction into its equivalent increase: a cost multiplier
                // of 0.8 becomes 1.25, shown as "125.00%" with percent or "1.25x" with
                // xMultiplier. This branch never adds a "+" sign, and a value of 0 gives an
                // infinite reciprocal.
                value = 1/value;
                switch (displayType)
                {
                    case UpgradeDisplayType.percent:
                        retVal = Percentage(value, decimalPlaces);
                        break;
                    case UpgradeDisplayType.xMultiplier:
                        retVal = Xmult(value, decimalPlaces);
                        break;
                    default:
                        retVal = value.ToString("n"+decimalPlaces.ToString());
                        break;
                }
                break;
            default:
                string prefix = "";
                // The "+" goes only on positive values and only in percent and plain output;
                // xMultiplier output never gets one. For example 0.15 as percent gives "+15.00%"
                // and 0 gives "0.00%".
                if (value > 0)
                {
                    prefix = "+";                    
                }
                switch (displayType)
                {
                    case UpgradeDisplayType.percent:
                        retVal = prefix + Percentage(value, decimalPlaces);
                        break;
                    case UpgradeDisplayType.xMultiplier:
                        retVal = Xmult(value, decimalPlaces);
                        break;
                    default:
                        retVal = prefix + value.ToString("n"+decimalPlaces.ToString());
                        break;
                }
                break;
        }
        return retVal;
        
    }
    /// <summary>
    /// Shows the new value in green if it rose and in red if it fell relative to before, and
    /// returns an empty string when the two are equal, so an unchanged value shows nothing at all.
    /// </summary>
    public static string FormatCompareDamage(float before, float after)
    {
        string newVal;
        // Decimals shrink as the value grows (2, 1, 0, then 2, 1, 0 again in thousands), and
        // anything from a million up shows in millions with one decimal. Negatives fall into this
        // first branch; as an example, after = 1234.5 gives "1.23K".
        if (after < 10)
        {
            newVal = after.ToString("n2");
        }
        else if (after >= 10 && after < 100)
        {
            newVal = after.ToString("n1");
        }
        else if (after >= 100 && after < 1000)
        {
            newVal = after.ToString("n0");
        }
        else if (after >= 1000 && after < 10000)
        {
            newVal = (after / 1000).ToString("n2") + "K";
        }
        else if (after >= 10000 && after < 100000)
        {
            newVal = (after / 1000).ToString("n1") + "K";
        }
        else if (after >= 100000 && after < 1000000)
        {
            newVal = (after / 1000).ToString("n0") + "K";
        }
        else
        {
            newVal = (after / 1000000).ToString("n1") + "M";
        }

        if (before < after)
        {
            return "<color=green>" + newVal + "</color>";
        }
        else if (before > after)
        {
            return "<color=red>" + newVal + "</color>";
        }
        return "";
    }
    /// <summary>
    /// Builds a "min - max" range around amount, with variance as a fraction on each side. The unit
    /// and decimals come from maxDamage so both ends share them: amount 10000 and variance 0.2 give
    /// 8000 and 12000, a maximum in the 10K band, and "8.0K - 12.0K". A variance above 1 makes the
    /// minimum negative.
    /// </summary>
    public static string FormatDamage(double amount, double variance)
    {
        double minDamage, maxDamage;
        minDamage = amount * (1 - variance);
        maxDamage = amount * (1 + variance);

        if (maxDamage < 10)
        {
            return minDamage.ToString("n2") + " - " + maxDamage.ToString("n2");
        }
        else if (maxDamage >= 10 && maxDamage < 100)
        {
            return minDamage.ToString("n1") + " - " + maxDamage.ToString("n1");
        }
        else if (maxDamage >= 100 && maxDamage < 1000)
        {
            return minDamage.ToString("n0") + " - " + maxDamage.ToString("n0");
        }
        else if (maxDamage >= 1000 && maxDamage < 10000)
        {
            return (minDamage / 1000).ToString("n2") + "K - " + (maxDamage / 1000).ToString("n2") + "K";
        }
        else if (maxDamage >= 10000 && maxDamage < 100000)
        {
            return (minDamage / 1000).ToString("n1") + "K - " + (maxDamage / 1000).ToString("n1") + "K";
        }
        else if (maxDamage >= 100000 && maxDamage < 1000000)
        {
            return (minDamage / 1000).ToString("n0") + "K - " + (maxDamage / 1000).ToString("n0") + "K";
        }
        else
        {
            return (minDamage / 1000000).ToString("n1") + "M - " + (maxDamage / 1000000).ToString("n1") + "M";
        }
    }
    /// <summary>
    /// Coarser bands than FormatDamage for a single average: under 100 one decimal, then none, then
    /// thousands with one decimal from 1000 to under 100000 (54321 gives "54.3K"), thousands with
    /// none, and millions with one decimal.
    /// </summary>
    public static string FormatDamageAverage(float average)
    {
        if (average < 100)
        {
            return average.ToString("n1");
        }
        else if (average >= 100 && average < 1000)
        {
            return average.ToString("n0");
        }
        else if (average >= 1000 && average < 100000)
        {
            return (average / 1000).ToString("n1") + "K";
        }
        else if (average >= 100000 && average < 1000000)
        {
            return (average / 1000).ToString("n0") + "K";
        }
        else
        {
            return (average / 1000000).ToString("n1") + "M";
        }
    }
    /// <summary>
    /// Wraps each element's name in a rich-text color tag; none and any value outside the enum get
    /// plain "No Elemental Alignment" with no tag.
    /// </summary>
    public static string FormatElementString(Element element)
    {
        string spot;
        switch (element)
        {
            case Element.air:
                spot = "<color=#a4f9e6>Air</color>";
                break;
            case Element.awesome:
                spot = "<color=#9b9b9b>Awesome</color>";
                break;
            case Element.earth:
                spot = "<color=#8b572a>Earth</color>";
                break;
            case Element.fire:
                spot = "<color=#d0021b>Fire</color>";
                break;
            case Element.holy:
                spot = "<color=#ffffff>Holy</color>";
                break;
            case Element.lightning:
                spot = "<color=#f8e71c>Lightning</color>";
                break;
            case Element.pizza:
                spot = "<color=#f4a504>Pizza</color>";
                break;
            case Element.stupid:
                spot = "<color=#fc88fc>Stupid</color>";
                break;
            case Element.@void:
                spot = "<color=#4a4a4a>Void</color>";
                break;
            case Element.water:
                spot = "<color=#4a90e2>Water</color>";
                break;
            default:
                spot = "No Elemental Alignment";
                break;
        }
        return spot;
    }
    /// <summary>
    /// Reads the input as a fraction below 1 and as a multiplier above 1: 0.05 gives "5.00%", 0.25
    /// gives "25.0%", 1.5 gives "+50%", and exactly 1 gives "No effect". Negative inputs take the
    /// first branch, e.g. -0.2 gives "-20.00%".
    /// </summary>
    public static string FormatImprovementPercentage(double percentage)
    {
        string spot;
        if (percentage < .1)
        {
            spot = (percentage * 100).ToString("n2") + "%";
        }
        else if (percentage < 1)
        {
            spot = (percentage * 100).ToString("n1") + "%";
        }
        else if (percentage > 1)
        {
            spot = "+" + ((percentage-1) * 100).ToString("n0") + "%";
        }
        else
        {
            spot = "No effect";
        }
        return spot;
    }
    /// <summary>
    /// Extension method that colors either the rarity name in small caps or overwriteString. Its
    /// hex codes match the colors set in MyColors, so a change to one belongs in the other.
    /// Rarity.awesome has no case and takes the default color, which is the same as
    /// MyColors.awesome.
    /// </summary>
    public static string FormatRarityString(this Rarity rarity, string overwriteString = "")
    {
        string inText;
        // Only the exact empty string selects the rarity name; a null overwriteString passes this
        // test and concatenates as nothing, giving an empty colored tag.
        if(overwriteString != "")
        {
            inText = overwriteString;
        }
        else
        {
            inText = "<smallcaps>" + rarity.ToString() + "</smallcaps>";
        }
        string colorCode;
        switch (rarity)
        {
            case Rarity.crappy:
                colorCode = "<color=#9A6324>" + inText + "</color>";
                break;
            case Rarity.common:
                colorCode = "<color=white>" + inText + "</color>";
                break;
            case Rarity.uncommon:
                colorCode = "<color=#a9a9a9>" + inText + "</color>";
                break;
            case Rarity.rare:
                colorCode = "<color=#1e90ff>" + inText+ "</color>";
                break;
            case Rarity.uber:
                colorCode = "<color=#32cd32>" + inText+ "</color>";
                break;
            case Rarity.epic:
                colorCode = "<color=red>" + inText+ "</color>";
                break;
            case Rarity.legendary:
                colorCode = "<color=#CB1EF5>" + inText+ "</color>";
                break;
            case Rarity.mythic:
                colorCode = "<color=#FFE119>" + inText + "</color>";
                break;
            case Rarity.divine:
                colorCode = "<color=#FABED4>" + inText + "</color>";
                break;
            default:
                colorCode = "<color=#42D4F4>" + inText + "</color>";
                break;
        }

        return colorCode;
    }
    /// <summary>
    /// Three modes are tested in order: comparison wins over forEquipment, and the multiplier mode
    /// at the end applies only when both flags are false.
    /// </summary>
    public static string FormatResistanceValue(float value, bool forEquipment = false, bool comparison = false)
    {
        // Comparison values are signed deltas. Zero gives an empty string, 0.125 gives
        // "<color=green>> +12.5%</color>", and negatives keep Percentage's minus sign in red; the
        // "> " is literal text after the tag.
        if (comparison)
        {
            if (value == 0)
            {
                return "";
            }
            else if(value > 0)
            {
                return "<color=green>> +" + Percentage(value, 1) + "</color>";
            }
            else
            {
                return "<color=red>> " + Percentage(value, 1) + "</color>";
            }
        }
        // Equipment values are signed fractions shown with no decimals. Negatives are shown as
        // their absolute value in red, so the color alone carries the sign.
        if (forEquipment)
        {
            if (value == 0)
            {
                return "";
            }
            else if (value > 0)
            {
                return "<color=green>" + Percentage(value, 0) + "</color>";
            }
            else
            {
                return "<color=red>" + Percentage(Math.Abs(value), 0) + "</color>";
            }
        }

        //otherwise
        if (value == 1)
        {
            return "<color=white>--</color>";
        }
        else if (value > 1)
        {
            // In the last mode value is a multiplier around 1: exactly 1 shows a white "--", 1.25
            // shows a green "25%", and 0.8 shows a red "20%" from 1 - 0.8.
            return "<color=green>" + Percentage(value-1, 0) + "</color>";
        }
        else
        {
            return "<color=red>" + Percentage(1-value, 0) + "</color>";
        }
    }
    /// <summary>
    /// none and any value outside the enum return an empty string, so callers get no label rather
    /// than a placeholder.
    /// </summary>
    public static string FormatSkillAlignment(SkillAlignment alignment)
    {
        string spot;
        switch (alignment)
        {
            case SkillAlignment.adjacent:
                spot = "Adjacent";
                break;
            case SkillAlignment.aligned:
                spot = "Aligned";
                break;
            case SkillAlignment.halfAligned:
                spot = "Half Aligned";
                break;
            case SkillAlignment.halfOpposed:
                spot = "Half Opposed";
                break;
            case SkillAlignment.native:
                spot = "Native";
                break;
            case SkillAlignment.opposed:
                spot = "Opposed";
                break;
            case SkillAlignment.none:
            default:
                spot = "";
                break;
        }
        return spot;
    }
    /// <summary>
    /// Puts the header in bold, size-22 small caps on its own line above the body. Both strings are
    /// inserted as given, so any rich-text tags they carry stay in effect.
    /// </summary>
    public static string FormatStandardTooltip(string header, string body)
    {
        string message = "<smallcaps><size=22><b>" + header + "</b></size></smallcaps>\n" + body;

        return message;
    }
    /// <summary>
    /// Splits seconds into 365-day years, days, hours, minutes and whole seconds. It then starts
    /// from the largest nonzero unit and shows at most numThingsToDisplay units from there. Zero
    /// units after the leading one are still printed, e.g. 3600 gives "1h 0m".
    /// </summary>
    public static string FormatTime_D_H_M_S(float timeToDisplay, int numThingsToDisplay = 2)
    {
        int datesPassed = 0;
        int daysPassed = 0;
        int hoursPassed = 0;
        // 31536000 is 365 * 86400. Each step removes its whole units so the next step sees only
        // the remainder, e.g. 90061 leaves 1 day, 1 hour, 1 minute and 1 second.
        if (timeToDisplay >= 31536000)
        {
            datesPassed = Mathf.FloorToInt(timeToDisplay / 31536000);

            timeToDisplay -= datesPassed * 86400 * 365;
        }
        if (timeToDisplay >= 86400)
        {
            daysPassed = Mathf.FloorToInt(timeToDisplay / 86400);

            timeToDisplay -= daysPassed * 86400;
        }
        if(timeToDisplay >= 3600)
        {
            hoursPassed = Mathf.FloorToInt(timeToDisplay / 3600);
            
            timeToDisplay -= hoursPassed * 3600;
        }
        
        // Fractions of a second are floored, so 59.9 prints "59s".
        int minutesPassed = Mathf.FloorToInt(timeToDisplay / 60);
        int secondsPassed = Mathf.FloorToInt(timeToDisplay % 60);

        // numThingsToDisplay counts down from the leading unit. Counts larger than the units
        // available show everything below it, while 1, 0 or negatives show only the leading unit;
        // 90061 with the default 2 gives "1d 1h".
        if (datesPassed > 0)
        {
            if (numThingsToDisplay >= 5)
            {
                return datesPassed.ToString() + "y " + daysPassed.ToString() + "d " + hoursPassed.ToString() + "h " + minutesPassed.ToString() + "m " + secondsPassed.ToString() + "s";
            }
            if (numThingsToDisplay == 4)
            {
                return datesPassed.ToString() + "y " + daysPassed.ToString() + "d " + hoursPassed.ToString() + "h " + minutesPassed.ToString() + "m";
            }
            if(numThingsToDisplay == 3)
            {
                return datesPassed.ToString() + "y " + daysPassed.ToString() + "d " + hoursPassed.ToString() + "h";
            }
            if(numThingsToDisplay == 2)
            {
                return datesPassed.ToString() + "y " + daysPassed.ToString() + "d";
            }
            else
            {
                return datesPassed.ToString() + "y";
            }
        }
        else if(daysPassed > 0)
        {
            if (numThingsToDisplay >= 4)
            {
                return daysPassed.ToString() + "d " + hoursPassed.ToString() + "h " + minutesPassed.ToString() + "m " + secondsPassed.ToString() + "s";
            }
            if (numThingsToDisplay == 3)
            {
                return daysPassed.ToString() + "d " + hoursPassed.ToString() + "h " + minutesPassed.ToString() + "m";
            }
            if(numThingsToDisplay == 2)
            {
                return daysPassed.ToString() + "d " + hoursPassed.ToString() + "h";
            }
            else
            {
                return daysPassed.ToString() + "d";
            }
        }
        else if (hoursPassed > 0)
        {
            if (numThingsToDisplay >= 3)
            {
                return hoursPassed.ToString() + "h " + minutesPassed.ToString() + "m " + secondsPassed.ToString() + "s";
            }
            if (numThingsToDisplay == 2)
            {
                return hoursPassed.ToString() + "h " + minutesPassed.ToString() + "m";
            }
            else
            {
                return hoursPassed.ToString() + "h";
            }
        }
        else if(minutesPassed > 0)
        {
            if (numThingsToDisplay >= 2)
            {
                return minutesPassed.ToString() + "m " + secondsPassed.ToString() + "s";
            }
            else
            {
                return minutesPassed.ToString()+"m";
            }
        }
        else
        {
            return secondsPassed.ToString() + "s";
        }
        
    }
    /// <summary>
    /// Adds 0.5 before the "n0" rounding, which lifts most fractional values to the next whole
    /// second, e.g. 2.3 becomes 2.8 and prints "3".
    /// </summary>
    public static string FormatTimeInSeconds(float timeToDisplay)
    {
        timeToDisplay += 0.5f;
        return timeToDisplay.ToString("n0");
    }
    /// <summary>
    /// Formats as hh:mm:ss with no days part, so hours can exceed 24. Minutes and seconds are
    /// floored, e.g. 3725 gives 1 hour, 2 minutes and 5 seconds, which prints "01:02:05".
    /// </summary>
    public static string FormatTimeWithColons(float timeToDisplay)
    {
        int hoursLeft = 0;
        if(timeToDisplay >= 3600)
        {
            hoursLeft = Mathf.FloorToInt(timeToDisplay / 3600);
            timeToDisplay -= hoursLeft * 3600;
        }
        
        int minutesLeft = Mathf.FloorToInt(timeToDisplay / 60);
        int secondsLeft = Mathf.FloorToInt(timeToDisplay % 60);

        string hoursDisplay;
        if (hoursLeft == 0)
        {
            hoursDisplay = "00";
        }
        else if (hoursLeft < 10)
        {
            hoursDisplay = "0" + hoursLeft.ToString();
        }
        else
        {
            // From 10 hours up the "n0" format is used, which adds group separators at 1000 hours
            // or more, e.g. "1,234".
            hoursDisplay = hoursLeft.ToString("n0");
        }

        string minutesDisplay;
        if(minutesLeft == 0)
        {
            minutesDisplay = "00";
        }
        else if(minutesLeft < 10)
        {
            minutesDisplay = "0" + minutesLeft.ToString();
        }
        else
        {
            minutesDisplay = minutesLeft.ToString("n0");
        }

        string secondsDisplay;
        if(secondsLeft == 0)
        {
            secondsDisplay = "00";
        }
        else if (secondsLeft < 10)
        {
            secondsDisplay = "0" + secondsLeft.ToString();
        }
        else
        {
            secondsDisplay = secondsLeft.ToString("n0");
        }

        return hoursDisplay + ":" + minutesDisplay + ":" + secondsDisplay;
    }
    /// <summary>
    /// Reads value as a fraction, e.g. 0.123 with one decimal gives "12.3%". Exactly 1 always
    /// returns "100%" whatever the decimal count.
    /// </summary>
    public static string Percentage(double value, int decimalPlaces = 1)
    {
        if (value == 1)
        {
            return "100%";
        }
        // With no decimals, values just under 1 would round up: 0.996 gives 99.6, which "n0" would
        // print as 100. These show ">99%" instead, so only exactly 1 reads as complete.
        if (value > .9949 && value < 1 && decimalPlaces == 0)
        {
            return ">99%";
        }

        return (value * 100).ToString("n" + decimalPlaces.ToString()) + "%";
    }
    /// <summary>
    /// Formats a per-second rate, optionally converted to per minute, hour or day, with the same
    /// shrinking-decimals unit scheme as Display_KMBT but only K to T. Zero and negative rates
    /// return "0" without any suffix.
    /// </summary>
    public static string Production(double value, TimePerSettings setting = TimePerSettings.none)
    {
        if (value <= 0)
        {
            return "0";
        }

        // Each of the four TimePerSettings members sets its own suffix, so "/sec" is kept only for
        // a value outside the enum; none gives no suffix at all.
        string formatOn = "/sec";
        switch (setting)
        {
            case TimePerSettings.none:
                formatOn = "";
                break;
            case TimePerSettings.perMinute:
                value *= 60f;
                formatOn = "/min";
                break;
            case TimePerSettings.perHour:
                value *= 60f * 60f;
                formatOn = "/hr";
                break;
            case TimePerSettings.perDay:
                value *= 60f * 60f * 24f;
                formatOn = "/day";
                break;
        }

        // The exponent is taken after scaling: 0.05 per second per hour is 180, exponent 2, which
        // gives "180.0/hr". Exponents of -4 or less mean under 0.001 and print as "<.001" plus the
        // suffix.
        int exponent = Convert.ToInt16(Math.Floor(Math.Log10(value)));

        if (exponent <= -4)
        {
            return "<.001" + formatOn;
        }

        
        string retVal;
        switch (exponent)
        {
            case -3:
                retVal = value.ToString("n3") + formatOn;
                break;
            case -2:
                retVal = value.ToString("n2") + formatOn;
                break;
            case -1:
                retVal = value.ToString("n2") + formatOn;
                break;
            case 0:
                retVal = value.ToString("n2") + formatOn;
                break;
            case 1:
                retVal = value.ToString("n1") + formatOn;
                break;
            case 2:
                retVal = value.ToString("n1") + formatOn;
                break;
            case 3:
                // From thousands up a space separates the unit from the suffix, so 2500 per second
                // with none prints "2.50K " with a trailing space; smaller rates have no space.
                retVal = (value / 1000).ToString("n2") + "K " + formatOn;
                break;
            case 4:
                retVal = (value / 1000).ToString("n1") + "K " + formatOn;
                break;
            case 5:
                retVal = (value / 1000).ToString("n0") + "K " + formatOn;
                break;
            case 6:
                retVal = (value / 1000000).ToString("n2") + "M " + formatOn;
                break;
            case 7:
                retVal = (value / 1000000).ToString("n1") + "M " + formatOn;
                break;
            case 8:
                retVal = (value / 1000000).ToString("n0") + "M " + formatOn;
                break;
            case 9:
                retVal = (value / 1000000000).ToString("n2") + "B " + formatOn;
                break;
            case 10:
                retVal = (value / 1000000000).ToString("n1") + "B " + formatOn;
                break;
            case 11:
                retVal = (value / 1000000000).ToString("n0") + "B " + formatOn;
                break;
            case 12:
                retVal = (value / 1000000000000).ToString("n2") + "T " + formatOn;
                break;
            case 13:
                retVal = (value / 1000000000000).ToString("n1") + "T " + formatOn;
                break;
            case 14:
                retVal = (value / 1000000000000).ToString("n0") + "T " + formatOn;
                break;
            default:
                // Exponent 15 and above returns this text without the suffix.
                retVal = "Too much!";
                break;
        }
        return retVal;
        
    }
    /// <summary>
    /// Labels each charge mode; hits and overworldsCompleted have no case and return "Derp!".
    /// </summary>
    public static string RelicChargeModeString(RelicChargeMode mode)
    {
        string retVal;

        switch (mode)
        {
            case RelicChargeMode.activityXP:
                retVal = "Activity XP";
                break;
            case RelicChargeMode.artifactCharge:
                retVal = "Artifact Charge";
                break;
            case RelicChargeMode.critsDealt:
                retVal = "Critical Hits Landed";
                break;
            case RelicChargeMode.critsReceived:
                retVal = "Critical Hits Received";
                break;
            case RelicChargeMode.damageDealt:
                retVal = "Damage Dealt";
                break;
            case RelicChargeMode.damageReceived:
                retVal = "Damage Received";
                break;
            case RelicChargeMode.deflectsEnemy:
                retVal = "Outgoing Attacks Deflected";
                break;
            case RelicChargeMode.deflectsHero:
                retVal = "Attacks Deflected";
                break;
            case RelicChargeMode.divesCompleted:
                retVal = "Dungeon Dives Completed";
                break;
            case RelicChargeMode.dodge:
                retVal = "Dodges";
                break;
            case RelicChargeMode.dungeonEventFail:
                retVal = "Dungeon Event Failures";
                break;
            case RelicChargeMode.dungeonEventNeutral:
                retVal = "Neutral Dungeon Events";
                break;
            case RelicChargeMode.dungeonEventSuccess:
                retVal = "Dungeon Event Successes";
                break;
            case RelicChargeMode.expedDistance:
                retVal = "Expedition Distance Traveled";
                break;
            case RelicChargeMode.expedFailure:
                retVal = "Expedition Failures";
                break;
            case RelicChargeMode.expedSuccess:
                retVal = "Expedition Successes";
                break;
            case RelicChargeMode.featureXP:
                retVal = "Feature XP";
                break;
            case RelicChargeMode.gainEquipment:
                retVal = "Equipment Gained";
                break;
            case RelicChargeMode.gainMaterial:
                retVal = "Materials Gained";
                break;
            case RelicChargeMode.gainUsable:
                retVal = "Usables Gained";
                break;
            case RelicChargeMode.heroXP:
                retVal = "Hero XP";
                break;
            case RelicChargeMode.hpHealed:
                retVal = "HP Healed";
                break;
            case RelicChargeMode.hpRegenerated:
                retVal = "HP Regenerated";
                break;
            case RelicChargeMode.kills:
                retVal = "Enemies Killed";
                break;
            case RelicChargeMode.miss:
                retVal = "Missed Attacks";
                break;
            case RelicChargeMode.plantsGrown:
                retVal = "Plants Grown";
                break;
            case RelicChargeMode.skillUse:
                retVal = "Skills Used";
                break;
            case RelicChargeMode.skillXP:
                retVal = "Skill XP";
                break;
            case RelicChargeMode.slurryConsumed:
                retVal = "Slurry Consumed";
                break;
            case RelicChargeMode.splashesDealt:
                retVal = "Outgoing Splash Instances";
                break;
            case RelicChargeMode.splashesReceived:
                retVal = "Incoming Splash Instances";
                break;
            default:
                retVal = "Derp!";
                break;
        }

        return retVal;
    }
    /// <summary>
    /// Short stat names; Stats.none and Stats.all have no case and return the fallback text.
    /// </summary>
    public static string StatDisplayText(Stats stat)
    {
        string retVal;
        switch(stat)
        {
            case Stats.maxHP:
                retVal = "Max HP";
                break;
            case Stats.agility:
                retVal = "Agility";
                break;
            case Stats.aptitude:
                retVal = "Aptitude";
                break;
            case Stats.block:
                retVal = "Block";
                break;
            case Stats.damage:
                retVal = "Damage";
                break;
            case Stats.intelligence:
                retVal = "Intelligence";
                break;
            case Stats.luck:
                retVal = "Luck";
                break;
            case Stats.mulletude:
                retVal = "Mulletude";
                break;
            case Stats.perception:
                retVal = "Perception";
                break;
            case Stats.spirit:
                retVal = "Spirit";
                break;
            case Stats.strength:
                retVal = "Strength";
                break;
            case Stats.toughness:
                retVal = "Toughness";
                break;
            default:
                retVal = "Borked Stat Yo!";
                break;
        }
        return retVal;
    }
    /// <summary>
    /// Tooltip text for every Stats member, including all and none; only values outside the enum
    /// get the empty default.
    /// </summary>
    public static string StatDescriptionText(Stats stat)
    {
        string retVal;
        switch (stat)
        {
            case Stats.maxHP:
                retVal = "How much you can be punched in the face before dying a grisly death";
                break;
            case Stats.strength:
                retVal = "Physical strength.  Primary damage stat for brawler/fighter classes.";
                break;
            case Stats.toughness:
                retVal = "Ability to withstand physical attacks.  Improves HP regeneration.";
                break;
            case Stats.intelligence:
                retVal = "Mental strength.  Primary damage stat for magus classes.  Increases magic-based attack/spell power.";
                break;
            case Stats.spirit:
                retVal = "Mental resilience/willpower.  Determines the ability to withstand magic-based attacks.  Decreases chance of action cancellation.";
                break;
            case Stats.agility:
                retVal = "Determines action/recovery time in combat";
                break;
            case Stats.aptitude:
                retVal = "Handyness & understanding of the physical world.  Primary damage stat for engineer classes.  Increases hit/crit chance and item/technique damage/effectiveness";
                break;
            case Stats.perception:
                retVal = "Threat/opportunity awareness.  Primary damage stat for rogue classes.  Improves dodge/canx chance and adventure travel speed";
                break;
            case Stats.luck:
                retVal = "How often things just seem to go your way.  Gives a bonus to many RNG rolls.";
                break;
            case Stats.mulletude:
                retVal = "Charisma, charm, swagger, panache.  Increases positive status effect duration and decreases negative status effect duration.";
                break;
            case Stats.damage:
                retVal = "(low) - (high) base damage dealt per attack";
                break;
            case Stats.block:
                retVal = "(low) - (high) base incoming damage blocked";
                break;
            case Stats.all:
                retVal = "All Stats";
                break;
            case Stats.none:
                retVal = "No stat";
                break;
            default:
                retVal = "";
                break;
        }
        return retVal;
    }
    /// <summary>
    /// Rounds to decimalPlaces with the "n" format, then parses the result back and prints it with
    /// the default format, which drops trailing zeros and group separators. For example 1.50 gives
    /// "1.5x", 2.00 gives "2x", and 1234.5 becomes "1,234.50" and then "1234.5x". Both steps use
    /// the current culture, so they agree with each other.
    /// </summary>
    public static string Xmult(double value, int decimalPlaces = 2)
    {
        return Double.Parse(value.ToString("n"+decimalPlaces.ToString())).ToString() + "x";
        
    }
}
