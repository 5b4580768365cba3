/*
 * Binds one UI toggle to one player setting of the chosen type. LoadSetting copies the setting's
 * state into the toggle without firing the toggle's event. ToggleSetting flips the setting and
 * tells the settings manager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SettingsBox : MonoBehaviour
{
    public GameManager GM;
    public Toggle settingToggle;
    public SettingType settingType;
    Setting setting;

    public void LoadSetting()
    {
        if ( settingType == SettingType.Unknown)
            return;
        setting = GM.player.settings.GetSetting(settingType);
        settingToggle.SetIsOnWithoutNotify( setting.IsEnabled() );
    }
    
    public void ToggleSetting()
    {
        if ( settingType == SettingType.Unknown)
            return;
        // setting is assigned only in LoadSetting, so LoadSetting must run before this.
        setting.Toggle();
        GM.settingsMgr.ToggleSetting(settingType);
    }
}
