/*
 * Holds one modifier: its type, numeric value, source feature and a text description, marked
 * serializable.
 */
using System;

[Serializable]
public class ModEntry
{
    public ModType modType;
    public double value;
    public Feature feature;

    public string details;
    
    /// <summary>
    /// Sets no fields, so value stays zero and details stays null.
    /// </summary>
    public ModEntry() { }

    public ModEntry(ModType type, double value, Feature fromFeature, string details)
    {
        modType = type;
        this.value = value;
        feature = fromFeature;
        this.details = details;
    }
}
