/*
 * Holds one book's descriptive, chapter-timing and per-level bonus settings as public fields with
 * no behavior.
 */
using UnityEngine;

public class BookData
{
    public int id;
    public string name;
    public BookType type;
    public string flavorText;
    public Sprite bookImage;
    public int numChapters;
    public double baseTimePerChapter;
    public GlobalModTypes bonusType;
    public ModType modType;
    public double bonusPerLevel;
    /// <summary>
    /// Stays xMultiplier unless another value is assigned.
    /// </summary>
    public UpgradeDisplayType upgradeDisplayType = UpgradeDisplayType.xMultiplier;
}
