/*
 * Exercises the lobby's settings popup and the services behind it: sound and vibration prefs, a
 * language change with its restart, GDPR revoking, game-services sign-in, cloud save and restore,
 * leaderboards, the support reward and the page buttons, plus a UserInfo round trip through the
 * save serializer. Lobby launches a new player, answers the consent prompt for any country but US,
 * and keeps the data folder in dir. Settings opens the popup and lets a frame pass. ConfirmRestart
 * expects the confirm to bring back the intro and then waits for the lobby.
 */
using System;
using System.IO;
using System.Text;
using EasyMobile;
using UnityEngine;
using Xunit;

// Jobs 22-30: settings, language, GDPR, sign-in, cloud save, leaderboards, support reward, pages.
public class SettingTests : GameTest
{
    /// <summary>
    /// Set by Lobby; Job27 looks for the cloud save file under it.
    /// </summary>
    string dir;

    // A new player in the lobby.
    void Lobby(string country = "US")
    {
        dir = Play.Launch("English", country);
        Host.Wait(5);
        // Any country other than US is expected to raise the consent prompt, which must be agreed
        // before the lobby loads.
        if (country != "US")
            Play.Tap("AgreeButton");
        Host.Wait(15);
        Assert.NotNull(MainLobbyController._instance);
    }

    void Settings()
    {
        Play.Tap("SettingButton");
        Host.Frame();
    }

    // The popup's OK, then a restart runs the intro into the lobby again.
    static void ConfirmRestart()
    {
        Play.Tap("ConfirmButton");
        Host.Frame();
        // An IntroLoading object right after the confirm shows that the game went back to the
        // intro; 15 s later it is in the lobby again.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<IntroLoading>());
        Host.Wait(15);
    }

    [Fact]
    public void Job22_SettingsShowVersionAndPlayerId()
    {
        Lobby();
        Settings();
        string id = Common.mainUserInfo.userUUID;
        Assert.True(Play.Shows("label ClientVersionLabel: VER.1.0.0 0"));
        // The ID label shows only the last 12 characters of userUUID. Job29 uses the same 12 as
        // the support reward key.
        Assert.True(Play.Shows("label UserUUIDLabel: User ID : " + id.Substring(id.Length - 12)));
        Play.Tap("Setting/CloseButton");
        Assert.False(Play.Shows("ClientVersionLabel"));
    }

    [Fact]
    public void Job23_SoundAndVibrationFlip()
    {
        Lobby();
        Settings();
        // Each button's name is its PrefsKeys member plus Button. Reading with a default of true
        // after each tap shows the pref was written as false.
        foreach (PrefsKeys key in new[] { PrefsKeys.SettingBGM, PrefsKeys.SettingSFX, PrefsKeys.Vibrate })
        {
            Play.Tap(key + "Button");
            Assert.False(Prefs.GetBoolean(key, true));
        }
        Assert.True(Play.Shows("label Label: Music Off") && Play.Shows("label Label: Sound Off") && Play.Shows("label Label: Vibration Off"));
        Assert.False(SoundManager.Instance.isEnableBGM || SoundManager.Instance.isEnableSFX);
        // A second tap on music turns it back on, both in SoundManager and in the prefs.
        Play.Tap("SettingBGMButton");
        Assert.True(Play.Shows("label Label: Music On"));
        Assert.True(SoundManager.Instance.isEnableBGM && Prefs.GetBoolean(PrefsKeys.SettingBGM, false));
    }

    [Fact]
    public void Job24_LanguageRestartsTheGameInIt()
    {
        Lobby();
        Settings();
        Play.Tap("LanguageButton");
        // The Korean entry is the LanguageTypeSelectButton at index LanguageType.Korean + 1.
        Play.Tap("LanguageTypeSelectButton", (int)LanguageType.Korean + 1);
        Assert.True(Play.Shows("label ContextLabel: Change the language?"));
        ConfirmRestart();
        Settings();
        Assert.True(Play.Shows("label LanguageTypeDescLabel: 한국어"));
        Assert.True(Play.Shows("label Label: 배경음 켜기"));
        // No Korean column for UI_Vibrate: English.
        Assert.True(Play.Shows("label Label: Vibration 켜기"));
    }

    [Fact]
    public void Job25_GdprRevokeAsksToCloseTheGame()
    {
        // In DE the GDPR button offers to revoke. Disagreeing asks to quit, and cancelling the
        // quit leaves the earlier agreement stored under isAgreeGDPR.
        Lobby("DE");
        Settings();
        Play.Tap("GDPRButton");
        Assert.True(Play.Shows("button DisagreeButton"));
        Play.Tap("DisagreeButton");
        Assert.True(Play.Shows("button AppQuitButton"));
        Play.Tap("AppQuitCancelButton");
        Host.Wait(1);
        Assert.False(Play.Shows("button AppQuitButton"));
        Assert.True(Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false));
    }

    [Fact]
    public void Job26_GoogleButtonSignsInAndOut()
    {
        Lobby();
        Settings();
        // Signing in initializes GameServices and turns the label to Sign Out. Signing out takes
        // its own confirm, after which GameServices is no longer initialized and the label reads
        // Sign In.
        Play.Tap("GoogleLoginButton");
        Host.Wait(4);
        Assert.True(GameServices.IsInitialized());
        Assert.True(Play.Shows("label Label: Sign Out"));
        Play.Tap("ConfirmButton");
        Play.Tap("GoogleLoginButton");
        Play.Tap("ConfirmButton");
        Host.Frame();
        Assert.False(GameServices.IsInitialized());
        Assert.True(Play.Shows("label Label: Sign In"));
    }

    [Fact]
    public void Job27_BackUpAndRestore()
    {
        Lobby();
        Settings();
        // Nothing backed up yet: the restore fails and keeps the player.
        Play.Tap("CloudLoadButton");
        Play.Tap("ConfirmButton");
        Host.Wait(4);
        Assert.True(Play.Shows("label TitleLabel: Load Failed") && Common.mainUserInfo != null);
        Play.Tap("ConfirmButton");

        // A save writes SavedGames/savedata under the player's folder and shows the save time with
        // the current year. Gold then set to 500 goes back to the saved 0 after the load, and the
        // restart that follows shows 0 in the lobby.
        Play.Tap("CloudSaveButton");
        Play.Tap("ConfirmButton");
        Host.Wait(4);
        Assert.True(File.Exists(Path.Combine(dir, "SavedGames", "savedata")));
        Assert.True(Play.Shows("label LastSaveTimeLabel: Last save: " + DateTime.Now.Year));
        Play.Tap("ConfirmButton");
        Common.mainUserInfo.SetUserGold(500, "test");

        Play.Tap("CloudLoadButton");
        Play.Tap("ConfirmButton");
        Host.Wait(4);
        Assert.Equal(0, (int)Common.mainUserInfo.gold);
        ConfirmRestart();
        Assert.True(Play.Shows("label GoldLabel: 0"));
    }

    [Fact]
    public void Job28_LeaderboardAndAchievementsSignInFirst()
    {
        // Opening the leaderboard signs in first. The log must hold exactly three such lines in
        // this order: the sign-in under the local user name, the leaderboard, then the
        // achievements.
        Lobby();
        Play.Tap("LeaderboardButton");
        Host.Wait(4);
        Play.Tap("ConfirmButton");
        Play.Tap("AchievementButton");
        Assert.Equal(new[] { "GameServices: signed in as " + Environment.UserName, "Leaderboards: no score reported", "Achievements: none unlocked" },
            Play.log.FindAll(l => l.StartsWith("GameServices: signed") || l.StartsWith("Leaderboards") || l.StartsWith("Achievements")));
    }

    [Fact]
    public void Job29_SupportRewardIsPaidOnce()
    {
        Lobby();
        Settings();
        string id = Common.mainUserInfo.userUUID;
        // The test web server holds 300 diamonds for this player's 12-character key. Cash reads
        // 300 after both claims, so the second claim adds nothing.
        WebServer.SetReward(id.Substring(id.Length - 12), 300);
        // The second claim finds nothing held: the failure popup.
        foreach (string popup in new[] { "label ContextLabel: You got 300 diamonds!", "label TitleLabel: No Reward" })
        {
            Play.Tap("SupportButton");
            Play.Tap("ConfirmButton");
            Host.Wait(1);
            Assert.True(Play.Shows(popup) && Play.Shows("label CashLabel: 300"));
            Play.Tap("ConfirmButton");
        }
    }

    [Fact]
    public void Job30_PageButtonsOpenTheirAddresses()
    {
        Lobby();
        Settings();
        // Each page button logs one OpenURL line; the assertion fixes their order and that no
        // other address was opened.
        Play.Tap("DeveloperButton");
        Play.Tap("FaceBookButton");
        Play.Tap("Setting/CloseButton");
        Settings();
        Play.Tap("YoutubeButton");
        Assert.Equal(new[] { "OpenURL https://store.example/developer", "OpenURL https://social.example/fanpage", "OpenURL https://video.example/channel" },
            Play.log.FindAll(l => l.StartsWith("OpenURL")));
    }

    [Fact]
    public void UserInfoSurvivesTheCloudSaveSerialization()
    {
        Play.NewPlayer();
        GameDataBase.GetInstance().LoadData();
        UserInfo user = new UserInfo();
        user.SetUserGold(1234, "test");
        user.userUUID = "player-id";
        // Stage 3's medal and a UTC save time are set away from their defaults, so the round trip
        // below has to carry them.
        user.currentMedalTypes[3] = MedalType.SilverMedal;
        user.SetSaveDateTime(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc));

        // As CloudSaveManager: Base64 text, sent as its UTF-16 code units.
        byte[] bytes = Encoding.Unicode.GetBytes(Serializer.ObjectToStringSerialize(user));
        // Every field checked must come back equal, and the riffleDurability arrays are compared
        // item by item.
        UserInfo back = Serializer.Deserialize<UserInfo>(Encoding.Unicode.GetString(bytes));
        Assert.Equal(1234, (int)back.gold);
        Assert.Equal("player-id", (string)back.userUUID);
        Assert.Equal(MedalType.SilverMedal, back.currentMedalTypes[3]);
        Assert.Equal(user.GetSaveDateTime(), back.GetSaveDateTime());
        Assert.Equal(user.riffleDurability, back.riffleDurability);
    }
}
