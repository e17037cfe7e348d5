using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide state: the player and the rival, the running stage, the in-game manager, tuning
/// values, and the resource, language and country helpers.
/// </summary>
public static class Common
{
    public static UserInfo mainUserInfo;
    public static UserInfo rivalUserInfo;

    /// <summary>
    /// The manager of the map scene being played; null in the lobby.
    /// </summary>
    public static InGameManager InGmaeManager;

    public static StageData nowStageData;
    public static SingleModeData singleModeData;

    /// <summary>
    /// The object target HP bars hang under in the running stage.
    /// </summary>
    public static GameObject AttachTargetObject;

    /// <summary>
    /// The device's network country code, "none" when the device reports none.
    /// </summary>
    public static string gdprCountryCode = "none";
    public static bool isGDPRCountry = false;

    public static bool isRandomShowedMainMenu = false;

    // Lobby menus that may open by themselves once a session; cumulative chances in percent.
    public static readonly MainLobbyMenu[] randomShowMainMenu = { MainLobbyMenu.TimeRace, MainLobbyMenu.Multi, MainLobbyMenu.ItemShop };
    public static readonly int[] randomShowMainMenuProbability = { 10, 20, 30 };

    // Chance in percent that the package shop opens at lobby start.
    public const int randomShowPackageProbability = 30;

    // Slots of the player's rifle, scope, bullet and arm arrays.
    public const int maxItemCount = 20;

    // Match prize and rental fee share per mode Multi_1..Multi_5.
    public static readonly int[] multiPrize = { 500, 2000, 8000, 30000, 100000 };
    public static readonly float[] multiPrizeRentalFee = { 0.1f, 0.1f, 0.15f, 0.15f, 0.2f };

    // Gold from which Multi_1 (easy) and Multi_2 (normal) are refused.
    public const int multiEasyLimitCoin = 20000;
    public const int multiNomalLimitCoin = 100000;

    // Seconds of a match turn.
    public const float multiMaxTime = 30f;

    // Shots per player in a match set.
    public const int multiSetTurnCount = 3;

    // Speed of the Reload clip before the rifle's bonus.
    public const float reloadDefaultSpeed = 1f;

    // Seconds between two hits that still continue a combo.
    public const float contiComboLimitTime = 10f;

    // Bullet speed in units per second.
    public const float defaultFlyBulletSpeed = 20f;
    public const float flyAdjustValue = 1f;

    // Scales the wind that piles up on the bullet each step.
    public const float windPowerAdjustValue = 0.005f;

    // Field of view of the sight camera before the scope's zoom is taken off.
    public const float defaultZoomValue = 4f;

    public static string PatchFileFullPathFromDisk
    {
        get { return ResourcePath.PatchFileFullPathFromDisk; }
    }

    static Dictionary<string, Object> cachedResources = new Dictionary<string, Object>();

    /// <summary>
    /// Resources.Load(path); with isCache the asset is kept until ResourceUnload(path). fileType
    /// is only a hint.
    /// </summary>
    public static Object ResourceLoad(string path, FileType fileType, bool isCache = false)
    {
        Object resource;
        if (cachedResources.TryGetValue(path, out resource) && resource != null)
            return resource;

        resource = Resources.Load(path);
        if (isCache && resource != null)
            cachedResources[path] = resource;
        return resource;
    }

    public static void ResourceUnload(string path)
    {
        cachedResources.Remove(path);
    }

    /// <summary>
    /// The language chosen in the settings, else the device's.
    /// </summary>
    public static LanguageType GetSystemLanguage()
    {
        LanguageType language;
        if (System.Enum.TryParse(Prefs.GetString(PrefsKeys.Language), out language) && language != LanguageType.Size)
            return language;
        return GetDeviceLang();
    }

    /// <summary>
    /// The device's language; English when the game has no text in it.
    /// </summary>
    public static LanguageType GetDeviceLang()
    {
        string name = Application.systemLanguage.ToString();
        if (name == "Chinese")
            name = "ChineseSimplified";

        LanguageType language;
        if (System.Enum.TryParse(name.Replace("Chinese", "Chinese_"), out language) && language != LanguageType.Size)
            return language;
        return LanguageType.English;
    }

    // The ad server's code per LanguageType ("kr" for Korean).
    static readonly string[] adsLanguageCodes = { "en", "kr", "jp", "cn", "tw", "pt", "es", "id", "fr", "de", "it", "ru", "th", "tr", "vn", "in" };

    public static string GetDeviceLangByAds()
    {
        return adsLanguageCodes[(int)GetDeviceLang()];
    }

    public static void GetGDPRCountryCode()
    {
        string code = PlatformToolsManager.Instance.GetGDPRCoumtryCode();
        gdprCountryCode = string.IsNullOrEmpty(code) ? "none" : code.ToUpper();
    }

    /// <summary>
    /// The player's flag country from the device, kept in the save; "UN" when the device reports
    /// none.
    /// </summary>
    public static void GetCountryCode()
    {
        string code = PlatformToolsManager.Instance.GetGDPRCoumtryCode();
        mainUserInfo.countryCode = string.IsNullOrEmpty(code) ? "UN" : code.ToUpper();
        mainUserInfo.SaveData();
    }
}
