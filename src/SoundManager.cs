using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music and the effects by clip name (Sound/BGM, Sound/SFX) and follows the
/// BGM and SFX settings: muted sources keep playing unheard.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;

    public bool isEnableBGM = true;
    public bool isEnableSFX = true;

    private AudioSource bgmSource;
    private AudioSource sfxSource;
    /// <summary>
    /// One source per looping effect, playing until StopSFX.
    /// </summary>
    private Dictionary<string, AudioSource> loopSources = new Dictionary<string, AudioSource>();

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
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        sfxSource = gameObject.AddComponent<AudioSource>();
        InitializeBGM();
    }

    /// <summary>
    /// Takes the stored BGM and SFX settings.
    /// </summary>
    public void InitializeBGM()
    {
        SetEnableBGM(Prefs.GetBoolean(PrefsKeys.SettingBGM, true));
        SetEnableSFX(Prefs.GetBoolean(PrefsKeys.SettingSFX, true));
    }

    public bool IsPlayBGM()
    {
        return isEnableBGM && bgmSource.isPlaying;
    }

    public void PlayBGM(BGMSound bgm)
    {
        bgmSource.clip = Common.ResourceLoad(ResourcePath.BGMDataPath + "/" + bgm, FileType.mp3, true) as AudioClip;
        bgmSource.Play();
    }

    public void StopBGM()
    {
        bgmSource.Stop();
    }

    /// <summary>
    /// Mutes or unmutes the music; the track keeps playing.
    /// </summary>
    public void SetEnableBGM(bool enable)
    {
        isEnableBGM = enable;
        bgmSource.mute = !enable;
    }

    public void SetEnableSFX(bool enable)
    {
        isEnableSFX = enable;
        sfxSource.mute = !enable;
        foreach (AudioSource source in loopSources.Values)
            source.mute = !enable;
    }

    public AudioClip PreloadSFX(string fileName)
    {
        return Common.ResourceLoad(ResourcePath.SFXDataPath + "/" + fileName, FileType.wav, true) as AudioClip;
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

        if (!isLoop)
        {
            sfxSource.PlayOneShot(PreloadSFX(fileName));
            return;
        }
        if (loopSources.ContainsKey(fileName))
            return;
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = PreloadSFX(fileName);
        source.loop = true;
        source.mute = !isEnableSFX;
        source.Play();
        loopSources.Add(fileName, source);
    }

    IEnumerator PlaySFXAfter(string fileName, float delay, bool isLoop)
    {
        yield return new WaitForSeconds(delay);
        PlaySFX(fileName, 0f, isLoop);
    }

    public void StopSFX(string fileName)
    {
        AudioSource source;
        if (loopSources.TryGetValue(fileName, out source))
        {
            source.Stop();
            Destroy(source);
            loopSources.Remove(fileName);
        }
    }
}
