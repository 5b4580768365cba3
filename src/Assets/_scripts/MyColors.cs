/*
 * Holds the rarity colors plus an empty color as Color values, set once by the static constructor,
 * the only place where readonly static fields can be assigned. The hex strings match those in
 * DisplayConversions.FormatRarityString. The bool that each TryParseHtmlString call returns is
 * discarded.
 */
using UnityEngine;

public static class MyColors
{
	public static readonly Color crappy;
	public static readonly Color common;
	public static readonly Color uncommon;
	public static readonly Color rare;
	public static readonly Color uber;
	public static readonly Color epic;
	public static readonly Color legendary;
	public static readonly Color mythic;
	public static readonly Color divine;
	public static readonly Color awesome;
	/// <summary>
	/// empty has no Rarity counterpart and no matching color in FormatRarityString.
	/// </summary>
	public static readonly Color empty;

    static MyColors()
    {
		common = Color.white;
		epic = Color.red;
		ColorUtility.TryParseHtmlString("#9A6324", out crappy);
		ColorUtility.TryParseHtmlString("#A9A9A9", out uncommon);
		ColorUtility.TryParseHtmlString("#1E90FF", out rare);
		ColorUtility.TryParseHtmlString("#32CD32", out uber);
		ColorUtility.TryParseHtmlString("#CB1EF5", out legendary);
		ColorUtility.TryParseHtmlString("#FFE119", out mythic);
		ColorUtility.TryParseHtmlString("#FABED4", out divine);
		ColorUtility.TryParseHtmlString("#42D4F4", out awesome);
		ColorUtility.TryParseHtmlString("#363E6F", out empty);
	}
}
