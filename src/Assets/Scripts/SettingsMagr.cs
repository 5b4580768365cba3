using UnityEngine;
using UnityEngine.UI;

//The settings tab: loads each SettingsBox from the player's Settings and applies what a toggled setting changes.
public class SettingsMagr : MonoBehaviour
{
    public GameManager GM;
    public Transform settingsBoxContainer;
    public SettingsBox[] settingsBoxes;
    public Slider volumeSlider;
    public GameObject debugButton;

    void Awake()
    {
        settingsBoxes = settingsBoxContainer.GetComponentsInChildren<SettingsBox>();
    }

    public void SetupOnStartup()
    {
        foreach (SettingsBox box in settingsBoxes)
        {
            box.LoadSetting();
        }
        volumeSlider.SetValueWithoutNotify(GM.player.settings.audioVolume);
        debugButton.SetActive(GM.player.settings.IsEnabled(SettingType.cheatsEnabled));
    }

    // The SettingsBox has already flipped the setting; this applies it
    public void ToggleSetting(SettingType type)
    {
        bool enabled = GM.player.settings.IsEnabled(type);
        switch (type)
        {
            case SettingType.showDPS:
                GM.adventureMgr.ShowDps(enabled);
                break;
            case SettingType.cheatsEnabled:
                debugButton.SetActive(enabled);
                break;
            case SettingType.autoClickRoamers:
            case SettingType.advBoostActive:
                GM.adventureMgr.UpdateSettingsButtons();
                break;
        }
        GM.PopUpMessage(type + (enabled ? " on" : " off"));
    }

    public void ChangeVolume()
    {
        GM.player.settings.UpdateVolume(volumeSlider.value);
        DataStorage.Volume = volumeSlider.value; // a load gives the player the volume last set
        BGMcontroller.Instance.ChangeVolume(volumeSlider.value);
    }
}
