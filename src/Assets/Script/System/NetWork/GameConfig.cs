/*
 * Loads the settings from PlayerPrefs when constructed, defaulting to the device language, full
 * volumes and both sounds on; Save writes them back. The on-flags are stored as 1 or 0, so any
 * other stored number reads as off.
 */
using UnityEngine;

public class GameConfig
{
    const string KEY_LANGUAGE = "Config_Language";
    const string KEY_SOUND_VOLUME = "Config_SoundVolume";
    const string KEY_BGM_VOLUME = "Config_BgmVolume";
    const string KEY_SOUND_ON = "Config_SoundOn";
    const string KEY_BGM_ON = "Config_BgmOn";

    public SystemLanguage Language;
    public float SoundVolume;
    public float BgmVolume;
    public bool IsOnSound;
    public bool IsOnBgm;

    public GameConfig()
    {
        Language = (SystemLanguage)PlayerPrefs.GetInt(KEY_LANGUAGE, (int)Application.systemLanguage);
        SoundVolume = PlayerPrefs.GetFloat(KEY_SOUND_VOLUME, 1f);
        BgmVolume = PlayerPrefs.GetFloat(KEY_BGM_VOLUME, 1f);
        IsOnSound = PlayerPrefs.GetInt(KEY_SOUND_ON, 1) == 1;
        IsOnBgm = PlayerPrefs.GetInt(KEY_BGM_ON, 1) == 1;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(KEY_LANGUAGE, (int)Language);
        PlayerPrefs.SetFloat(KEY_SOUND_VOLUME, SoundVolume);
        PlayerPrefs.SetFloat(KEY_BGM_VOLUME, BgmVolume);
        PlayerPrefs.SetInt(KEY_SOUND_ON, IsOnSound ? 1 : 0);
        PlayerPrefs.SetInt(KEY_BGM_ON, IsOnBgm ? 1 : 0);
        // Writes the preferences out at once instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
