/*
 * Holds the player's saved preferences: a list of toggleable Setting entries, the locked header
 * tab, combat priority and usage values, the remaining explore boost time and the audio volume.
 * GetSetting, IsEnabled and ToggleSetting share one rule: a SettingType missing from the list is
 * created with its defaults and appended, so asking about a setting also adds it to what gets
 * saved.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Settings
{
    public List<Setting> settings = new List<Setting>();
    public int lockedHeaderTab;
    public CombatPriority combatPriority;
    public int combatItemUse = 2;
    public int combatSkillUse = 2;

    public float advBoostTimeLeft = 3600;
    public float audioVolume = 0.5f;

    /// <summary>
    /// A zero or negative balance is reset to 0 before adding, so a leftover of -5 plus 60 gives
    /// 60, not 55; a zero or negative duration only performs that reset.
    /// </summary>
    public void GainExploreBoostTime(float duration)
    {
        if (advBoostTimeLeft <= 0)
        {
            advBoostTimeLeft = 0;
        }

        if (duration <= 0)
        {
            return;
        }
        advBoostTimeLeft += duration;
    }

    /// <summary>
    /// Depends only on the flag, not on the stored boost time.
    /// </summary>
    public float GetExploreBoostSpeed(bool enabled)
    {
        if (enabled)
        {
            return 1.5f;
        }
        return 1;
    }

    public Setting GetSetting(SettingType type)
    {
        Setting setting = settings.Find(setting => setting.setting == type);
        if (setting == null)
        {
            setting = new Setting(type);
            settings.Add(setting);
        }
        return setting;

    }

    public bool IsEnabled(SettingType type)
    {
        Setting setting = settings.Find(setting => setting.setting == type);
        if (setting == null)
        {
            setting = new Setting(type);
            settings.Add(setting);
        }
        return setting.IsEnabled();
    }

    public void SetLockedHeaderTab(int tab)
    {
        lockedHeaderTab = tab;
    }

    public bool ToggleSetting(SettingType type)
    {
        Setting setting = settings.Find(setting => setting.setting == type);
        if (setting == null)
        {
            setting = new Setting(type);
            settings.Add(setting);
        }
        return setting.Toggle();
    }

    public void UpdateVolume(float value)
    {
        audioVolume = value;
    }
}
