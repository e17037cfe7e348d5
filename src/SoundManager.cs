using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music and the effects by clip name (Sound/BGM, Sound/SFX) and follows the
/// BGM and SFX settings. It keeps the state of what is sounding.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;

    public bool isEnableBGM = true;
    public bool isEnableSFX = true;

    /// <summary>
    /// The music track playing, "" when stopped; it is heard only while isEnableBGM.
    /// </summary>
    public string currentBGM = "";
    /// <summary>
    /// The last effect heard.
    /// </summary>
    public string lastSFX = "";
    /// <summary>
    /// Looping effects playing until StopSFX; heard only while isEnableSFX.
    /// </summary>
    public List<string> loopSFX = new List<string>();

    public static SoundManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;

                if (!_instance)
                {
                    GameObject container = new GameObject();
                    container.name = "SoundManager";

                    _instance = container.AddComponent(typeof(SoundManager)) as SoundManager;
                    DontDestroyOnLoad(container);
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        InitializeBGM();
    }

    /// <summary>
    /// Takes the stored BGM and SFX settings.
    /// </summary>
    public void InitializeBGM()
    {
        isEnableBGM = Prefs.GetBoolean(PrefsKeys.SettingBGM, true);
        isEnableSFX = Prefs.GetBoolean(PrefsKeys.SettingSFX, true);
    }

    public bool IsPlayBGM()
    {
        return isEnableBGM && currentBGM != "";
    }

    public void PlayBGM(BGMSound bgm)
    {
        currentBGM = bgm.ToString();
        Common.ResourceLoad(ResourcePath.BGMDataPath + "/" + currentBGM, FileType.mp3, true);
    }

    public void StopBGM()
    {
        currentBGM = "";
    }

    /// <summary>
    /// Mutes or unmutes the music; the track keeps playing.
    /// </summary>
    public void SetEnableBGM(bool enable)
    {
        isEnableBGM = enable;
    }

    public void SetEnableSFX(bool enable)
    {
        isEnableSFX = enable;
    }

    public void PreloadSFX(string fileName)
    {
        Common.ResourceLoad(ResourcePath.SFXDataPath + "/" + fileName, FileType.wav, true);
    }

    /// <summary>
    /// Plays the effect after delay seconds of game time; a looping one plays until StopSFX.
    /// </summary>
    public void PlaySFX(string fileName, float delay = 0, bool isLoop = false)
    {
        if (delay > 0f)
        {
            StartCoroutine(PlaySFXAfter(fileName, delay, isLoop));
            return;
        }

        PreloadSFX(fileName);
        if (isLoop && !loopSFX.Contains(fileName))
            loopSFX.Add(fileName);
        if (isEnableSFX)
            lastSFX = fileName;
    }

    IEnumerator PlaySFXAfter(string fileName, float delay, bool isLoop)
    {
        yield return new WaitForSeconds(delay);
        PlaySFX(fileName, 0f, isLoop);
    }

    public void StopSFX(string fileName)
    {
        loopSFX.Remove(fileName);
    }
}
