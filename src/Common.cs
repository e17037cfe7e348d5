using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide state: the player and the rival, the running stage, the in-game manager, tuning
/// values, and the resource, language and country helpers.
/// </summary>
public static class Common
{
    /// <summary>
    /// File kinds of the other version's asset-bundle loader (ObjectPoolManager).
    /// </summary>
    public enum FileType
    {
        prefab
    }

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

    // Lobby menus that may open by themselves once a session, with cumulative chances in percent
    // (ascending, compared with a draw of 1..99): about 10% each, else none.
    public static readonly MainLobbyMenu[] randomShowMainMenu = { MainLobbyMenu.TimeRace, MainLobbyMenu.Multi, MainLobbyMenu.ItemShop };
    public static readonly int[] randomShowMainMenuProbability = { 10, 20, 30 };

    // Chance in percent that the package shop opens at lobby start.
    public const int randomShowPackageProbability = 30;

    // Slots of the player's rifle, scope, bullet and arm arrays: more than any item table holds.
    public const int maxItemCount = 20;

    // Match prize per mode Multi_1..Multi_5; the entry fee is half the prize and the rental fee a
    // share of it.
    public static readonly int[] multiPrize = { 500, 2000, 8000, 30000, 100000 };
    public static readonly float[] multiPrizeRentalFee = { 0.1f, 0.1f, 0.15f, 0.15f, 0.2f };

    // Gold from which Multi_1 (easy) and Multi_2 (normal) are refused, so a rich player plays for more.
    public const int multiEasyLimitCoin = 20000;
    public const int multiNomalLimitCoin = 100000;

    // Seconds of a match turn: the 16 s scope time plus the raise and the flight.
    public const float multiMaxTime = 30f;

    // Rounds of a match set: each player shoots this many times, turn about.
    public const int multiSetTurnCount = 3;

    // Speed of the Reload clip before the rifle's bonus.
    public const float reloadDefaultSpeed = 1f;

    // Seconds between two hits that still continue a combo (a shot cycle takes several seconds).
    public const float contiComboLimitTime = 10f;

    // Bullet speed in units per second (times flyAdjustValue), the same 20 as the forced flight in
    // BulletController, so a target 20 units away is reached in 1 s.
    public const float defaultFlyBulletSpeed = 20f;
    public const float flyAdjustValue = 1f;

    // Scales the wind that piles up on the bullet each physics step: a shot's wind of 2 (a stage
    // wind of 1) moves a 1 s flight by about a quarter unit.
    public const float windPowerAdjustValue = 0.005f;

    // Field of view of the sight camera with the basic scope (zoom 0): a scope's zoom (0..3 in the
    // data, in tenths) narrows it by as many degrees, so the best scope leaves a quarter of it.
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
    public static Object ResourceLoad(string path, global::FileType fileType, bool isCache = false)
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
    /// The player's flag country from the device; "UN" when the device reports none.
    /// </summary>
    public static void GetCountryCode()
    {
        string code = PlatformToolsManager.Instance.GetGDPRCoumtryCode();
        mainUserInfo.countryCode = string.IsNullOrEmpty(code) ? "UN" : code.ToUpper();
    }
}
