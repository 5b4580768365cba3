/*
 * Holds one on/off flag for a SettingType; the typed constructor picks its default, Disable,
 * Enable and Toggle change it, and IsEnabled reads it.
 */
using UnityEngine;

[System.Serializable]
public class Setting
{
    public SettingType setting;
    
    /// <summary>
    /// The parameterless constructor relies on this initializer, so such settings start enabled.
    /// </summary>
    public bool value = true;
    
    public Setting()
    {
        
    }

    public Setting(SettingType setting)
    {
        this.setting = setting;
        switch (setting) // some things should be off by default
        {
            case SettingType.autoRunSecret:
            case SettingType.cheatsEnabled:
            case SettingType.autoRunOverworld:
            case SettingType.advBoostActive:
            case SettingType.autoClickRoamers:
                value = false;
                break;
            default:
                value = true;
                break;
        }
    }

    public void Disable()
    {
        value = false;
    }
    
    public void Enable()
    {
        value = true;
    }

    public bool IsEnabled()
    {
        return value;
    }

    /// <summary>
    /// Returns the new state after flipping.
    /// </summary>
    public bool Toggle()
    {
        value = !value;
        return value;
    }
    
}
