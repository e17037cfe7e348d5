/*
 * Toggles one boolean preference and keeps a button's label and tint in step with the stored
 * value. The value is read fresh from Prefs each time and counts as on when unset, so isOn only
 * mirrors the last read. OnEnable and each click call UpdateButton, and a click also passes the
 * new state to SoundManager for the BGM and SFX keys.
 */
using UnityEngine;

public class SettingOnOffButton : MonoBehaviour
{
	public PrefsKeys settingOnOffType;

	bool isOn = false;

    public void OnSettingOnOffButton()
    {
        // Inverts the stored value, and unset counts as on, so the first click on a fresh install
        // turns the setting off.
        isOn = !Prefs.GetBoolean(settingOnOffType, true);
        Prefs.SetBoolean(settingOnOffType, isOn);
		UpdateButton ();

        // Only BGM and SFX reach SoundManager here; any other key, such as Vibrate, is only saved.
        switch (settingOnOffType)
        {
            case PrefsKeys.SettingBGM:
                SoundManager.Instance.SetEnableBGM(isOn);
                break;

            case PrefsKeys.SettingSFX:
                SoundManager.Instance.SetEnableSFX(isOn);
                break;
        }
    }

    void OnEnable()
    {
        UpdateButton();
    }

    public void UpdateButton()
    {
        // Reads from Prefs rather than trusting isOn, so the label always matches what is stored
        // for the key.
        isOn = Prefs.GetBoolean(settingOnOffType, true);
        string labelText = null;

        if (isOn)
        {
            if (PrefsKeys.SettingBGM == settingOnOffType)
            {
                labelText = StringDatabase.GetString("UI_BGM") + " " + StringDatabase.GetString("UI_SettingOn");
            }
            else if (PrefsKeys.SettingSFX == settingOnOffType)
            {
                labelText = StringDatabase.GetString("UI_SFX");
                labelText = labelText + " " + StringDatabase.GetString("UI_SettingOn");
            }
            else if (PrefsKeys.Vibrate == settingOnOffType)
            {
                labelText = StringDatabase.GetString("UI_Vibrate");
                labelText = labelText + " " + StringDatabase.GetString("UI_SettingOn");
            }
            else
            {
                // Keys with no label text get an empty label but still take the on or off tint.
                labelText = "";
            }

            GetComponentInChildren<UISprite>().color = Assets.Scripts.Util.FMUtil.ColorPercentFromBinary(0, 192, 255, 210);
        }
        else
        {
            if (PrefsKeys.SettingBGM == settingOnOffType)
            {
                labelText = StringDatabase.GetString("UI_BGM") + " " + StringDatabase.GetString("UI_SettingOff");
            }
            else if (PrefsKeys.SettingSFX == settingOnOffType)
            {
                labelText = StringDatabase.GetString("UI_SFX");
                labelText = labelText + " " + StringDatabase.GetString("UI_SettingOff");
            }
            else if (PrefsKeys.Vibrate == settingOnOffType)
            {
                labelText = StringDatabase.GetString("UI_Vibrate");
                labelText = labelText + " " + StringDatabase.GetString("UI_SettingOff");
            }
            else
            {
                labelText = "";
            }

            GetComponentInChildren<UISprite>().color = Assets.Scripts.Util.FMUtil.ColorPercentFromBinary(160, 160, 160, 255);
        }

        GetComponentInChildren<UILabel>().text = labelText;
    }
}
