/*
 * Pairs an element with a float value. GetActualValue returns the value as stored, while
 * GetEffectiveValue floors it at 0.1.
 */
using System;

[Serializable]
public class ElementalProperty
{
    public Element element;
    public float value;

    public ElementalProperty() { }

    public ElementalProperty(Element element, float value)
    {
        this.element = element;
        this.value = value;
    }

    public void AddToValue(float amount)
    {
        value += amount;
    }

    public float GetActualValue()
    {
        return value;
    }

    // used as a damage divisor, so it never reaches zero
    public float GetEffectiveValue()
    {
        // Example: a value of 0 or -0.5 gives 0.1, and 0.3 is returned unchanged.
        return value < 0.1f ? 0.1f : value;
    }
}
