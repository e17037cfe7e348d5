/*
 * Drives a new player from the intro scene into the lobby and through it. It covers the loading
 * texts and the lobby's labels, the Korean terms toggles and the EU consent that hold the loading
 * back, the lobby tabs, the stage map's popup and the back key. Most tests run the game in-process
 * through Play and Host. The two paths that quit the game run the built Start.dll as a child
 * process through RunStart instead: they feed it text commands and read what it prints, so the
 * quit ends that process and not the test run. AnswerOnce checks that an answered prompt is
 * remembered across a restart on the same data folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs 1-6: the launch to the lobby, the lobby's tabs, the stage map and the back key.
public class LobbyTests : GameTest
{
    // The answer reaches the lobby; a new run of the same player goes straight there.
    static void AnswerOnce(string button)
    {
        // Play.Restart keeps the data folder. The second load of 0_Intro reaching the lobby within
        // 8 s shows the answer was saved and the prompt was not asked again.
        Play.Tap(button);
        Host.Wait(8f);
        Assert.True(Play.Shows("UserLevelLabel: 1"));
        Play.Restart();
        Play.Load("0_Intro");
        Host.Wait(8f);
        Assert.True(Play.Shows("UserLevelLabel: 1"));
    }

    // The built start as a child process fed the commands; it must end by itself (the game quits).
    static string RunStart(string country, string commands)
    {
        // Through GAME_DATA_DIR the child gets its own new data folder, so it starts as a new
        // player, apart from the in-process tests. GAME_COUNTRY sets its country, DE for the
        // consent test.
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Start.dll"));
        info.RedirectStandardInput = info.RedirectStandardOutput = info.RedirectStandardError = true;
        info.Environment["GAME_DATA_DIR"] = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        info.Environment["GAME_COUNTRY"] = country;
        using (Process start = Process.Start(info))
        {
            // Every command is written at once, one per line, before the child is waited on.
            start.StandardInput.Write(commands);
            start.StandardInput.Flush();
            // Both output streams are read asynchronously before the wait, so a full pipe cannot
            // stop the child from exiting; only standard output is returned. A child still running
            // after 60 s is killed, and the assertion then fails.
            System.Threading.Tasks.Task<string> output = start.StandardOutput.ReadToEndAsync();
            start.StandardError.ReadToEndAsync();
            bool ended = start.WaitForExit(60000);
            if (!ended)
                start.Kill();
            Assert.True(ended, "the start did not end");
            return output.Result;
        }
    }

    [Fact]
    public void LaunchShowsTheLoadingTextsThenTheLobbyWithThePlayer()
    {
        // Launch returns the new player's data folder. At 3.5 s the loading text shows and no
        // agree button does, since US gets no consent prompt. By 8.5 s the lobby shows a level 1
        // player with 0 of 100 exp, no gold or cash, the lobby music, and a logged banner ad.
        string dir = Play.Launch();
        Host.Wait(3.5f);
        Assert.True(Play.Shows("label LoadingDescLabel: Loading player data"));
        Assert.False(Play.Shows("button AgreeButton"));
        Host.Wait(5f);
        foreach (string line in new[] { "UserLevelLabel: 1", "UserExpLabel: 0/100", "GoldLabel: 0", "CashLabel: 0", "sound SoundManager: bgm_lobby" })
            Assert.True(Play.Shows(line), line);
        Assert.Contains(Play.log, line => line.StartsWith("Banner ad") && line.EndsWith("shown"));
        // The launch writes files named moregame_bg and archery into that data folder.
        Assert.True(File.Exists(Path.Combine(dir, "moregame_bg")) && File.Exists(Path.Combine(dir, "archery")));
    }

    [Fact]
    public void KoreanTermsHoldTheLoadingUntilBothTogglesAreOn()
    {
        // In Korean two terms toggles appear. With only the top one on, the bottom toggle still
        // shows 5 s later and the lobby does not, so the loading waits for both.
        Play.Launch("Korean");
        Host.Wait(5f);
        Play.Tap("TopToggle");
        Host.Wait(5f);
        Assert.True(Play.Shows("button BottomToggle"));
        Assert.False(Play.Shows("UserLevelLabel"));
        AnswerOnce("BottomToggle");
    }

    [Fact]
    public void GdprConsentInTheEuAgreeGoesOnOnceDisagreeQuits()
    {
        // With country DE the loading text is not showing 5 s in, because the consent prompt comes
        // first; AnswerOnce then shows that agreeing is remembered.
        Play.Launch("English", "DE");
        Host.Wait(5f);
        Assert.False(Play.Shows("LoadingDescLabel: Loading player data"));
        AnswerOnce("AgreeButton");

        // Disagreeing quits, so it runs in the child process: wait 5 s, print the view with show,
        // tap DisagreeButton, wait. The printed view must hold the button, and RunStart already
        // asserts that the child ended.
        string output = RunStart("DE", "wait 5\nshow\ntap DisagreeButton\nwait 1\n");
        Assert.Contains("button DisagreeButton", output);
    }

    [Fact]
    public void LobbyTabsShowTheirContainerAndHideTheLast()
    {
        Play.Launch();
        Host.Wait(8f);
        MainLobbyController lobby = MainLobbyController._instance;
        Dictionary<string, GameObject> views = new Dictionary<string, GameObject>
        {
            { "TimeRace", lobby.timeRaceViewContainer.gameObject },
            { "Multi", lobby.multiViewContainer.gameObject },
            { "Equipment", lobby.equipmentViewContainer.gameObject },
            { "Stage", lobby.lobbyViewContainer.gameObject },
        };
        // After each tab's tap, only that tab's container is active, so the one shown before is
        // hidden.
        foreach (string tab in views.Keys)
        {
            Play.Tap(tab);
            Host.Wait(1f);
            foreach (KeyValuePair<string, GameObject> view in views)
                Assert.Equal(view.Key == tab, view.Value.activeSelf);
        }
    }

    [Fact]
    public void StageMapOpensStageZeroAndItsPopupClosesByButtonOrBackKey()
    {
        Play.Launch();
        Host.Wait(8f);
        // A new player has only stage 0 open: every other entry in stageDatase shows a LockSprite,
        // and the open stage is labelled 1.
        Assert.Equal(GameDataBase.GetInstance().stageDatase.Count - 1, Regex.Matches(Host.Show(), "sprite LockSprite").Count);
        Assert.True(Play.Shows("label StageIndexLabel: 1"));
        Play.Tap("0");
        Host.Wait(1f);
        // Stage 0's popup lists thresholds of 10, 20 and 30, prizes of 150, 300 and 450, and 20
        // exp, the same amounts InGameRuleTests gets when it clears this stage.
        foreach (string line in new[] { "StageTitle: STAGE 1", "GoldScoreLabel: 30", "SilverScoreLabel: 20", "BronzeScoreLabel: 10",
            "GoldPrizeLabel: 450", "SilverPrizeLabel: 300", "BronzePrizeLabel: 150", "ExpLabel: +20" })
            Assert.True(Play.Shows(line), line);
        Play.Tap("CloseButton");
        Host.Wait(1f);
        Assert.False(Play.Shows("StageTitle"));
        Play.Tap("0");
        Host.Wait(1f);
        // After reopening, the Escape key closes the popup just as CloseButton did.
        Host.Key(KeyCode.Escape);
        Host.Wait(1f);
        Assert.False(Play.Shows("StageTitle"));
    }

    [Fact]
    public void BackKeyClosesSettingsAndShopThenAsksToQuitAndConfirmEndsTheStart()
    {
        Play.Launch();
        Host.Wait(8f);
        MainLobbyController lobby = MainLobbyController._instance;
        Play.Tap("SettingButton");
        Host.Wait(1f);
        Assert.True(lobby.settingContainer.gameObject.activeSelf);
        // Escape closes the settings popup and then the gold shop without asking to quit, so an
        // open popup is closed before any quit question.
        Host.Key(KeyCode.Escape);
        Host.Wait(1f);
        Assert.False(lobby.settingContainer.gameObject.activeSelf);
        Play.Tap("_Gold");
        Host.Wait(1f);
        Assert.True(lobby.chargeShopContainer.gameObject.activeSelf);
        Host.Key(KeyCode.Escape);
        Host.Wait(1f);
        Assert.False(lobby.chargeShopContainer.gameObject.activeSelf);
        Assert.False(Play.Shows("Quit the game?"));

        // With nothing open, Escape asks to quit, and confirming ends the game, so this part runs
        // in the child process. The printed view holds the question, and RunStart asserts that the
        // process ended.
        string output = RunStart("US", "wait 8\nkey Escape\nshow\ntap ConfirmButton\nwait 1\n");
        Assert.Contains("label ContextLabel: Quit the game?", output);
    }
}
