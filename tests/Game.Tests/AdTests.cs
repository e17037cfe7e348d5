/*
 * Drives the lobby and the ad test scene through the Play and Host helpers, checking both
 * on-screen text and the lines Play logs. The reward-video test backdates the watch time instead
 * of waiting out the cooldown. The more-games test relies on the web server's moregame.json for
 * the games and store addresses. The ad scene test runs a second time from a new player with
 * nothing requested.
 */
using System;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void RewardVideoPaysGoldAndItsCooldownShowsTheMiniGameUntilTheFreeCoinIsBack()
    {
        Play.Lobby();
        GameDataBase data = GameDataBase.GetInstance();
        Play.Tap("FreeCoinButton");
        Host.Wait(1);
        // Gold must equal exactly one reward, which holds only because the lobby's new player has
        // no gold before the tap.
        Assert.Equal((int)data.rewardVideoPrice, (int)Common.mainUserInfo.gold);
        Assert.True(Play.Shows(string.Format("label ContextLabel: " + StringDatabase.GetString("UI_AdRewardSuccessDesc"), data.rewardVideoPrice)));
        Play.Tap("ConfirmButton");
        // Right after the video, the remaining time reads one minute under the full cooldown as
        // two digits, and only the minutes are matched: a 30-minute cooldown shows "29:", a
        // 10-minute one "09:".
        Assert.True(Play.Shows(string.Format("label RewardVideoRemainTimeLabel: {0:D2}:", data.timePerRewardVideo - 1)));
        Assert.True(Play.Shows("button MiniGameButton") && !Play.Shows("button FreeCoinButton"));

        // The cooldown runs on the device clock: the video was watched that long ago.
        Common.mainUserInfo.SetShowRewardVideoTime(DateTime.UtcNow.AddMinutes(-data.timePerRewardVideo));
        // A tenth of a second lets the lobby update. It then finds the cooldown over, swaps the
        // buttons back and hides the timer.
        Host.Wait(0.1f);
        Assert.True(Play.Shows("button FreeCoinButton") && !Play.Shows("button MiniGameButton"));
        Assert.False(Play.Shows("label RewardVideoRemainTimeLabel"));
    }

    [Fact]
    public void MoreGamesListsTheWebReplacementsGamesForTheCountryEachWithItsImageAndStoreAddress()
    {
        Play.Launch("English", "KR");
        Host.Wait(10);
        Play.Tap("MoreGamesButton");
        Host.Wait(1);
        // Opening the list hides the banner ad. The check reads the last banner line logged, and
        // closing the list must log it shown again.
        Assert.EndsWith("hidden", Play.log.FindLast(l => l.StartsWith("Banner ad")));
        // The list's third game is denied in KR.
        MoreGameItemContainer[] items = UnityEngine.Object.FindObjectOfType<MoreGameContainer>().GetComponentsInChildren<MoreGameItemContainer>();
        Assert.Equal(2, items.Length);
        // The web server answers every /images/...png path with the same one-pixel PNG, so this
        // checks only that each item's image was fetched and set.
        Assert.All(items, item => Assert.NotNull(item.ItemBGTexture.mainTexture));
        Play.Tap("MoreGameItemContainer", 1);
        Play.Tap("MoreGameItemContainer", 2);
        Assert.Contains("OpenURL market://details?id=com.example.archery", Play.log);
        Assert.Contains("OpenURL market://details?id=com.example.darts", Play.log);
        Play.Tap("CloseButton");
        Assert.False(Play.Shows("button MoreGameItemContainer"));
        Assert.EndsWith("shown", Play.log.FindLast(l => l.StartsWith("Banner ad")));

        // On the next launch the list opens by itself at lobby start, for the same country.
        Play.Restart();
        // The ten seconds cover the intro reaching the lobby, where the list must open without a
        // tap and again hold two games.
        Play.Load("0_Intro");
        Host.Wait(10);
        items = UnityEngine.Object.FindObjectOfType<MoreGameContainer>().GetComponentsInChildren<MoreGameItemContainer>();
        Assert.Equal(2, items.Length);
    }

    [Fact]
    public void AdTestScreenRequestsAndShowsItsAdsAndTheRewardedVideoGrants2000()
    {
        Play.NewPlayer();
        Play.Load("AdMobMediationTest");
        Play.Tap("OnRequestSmallBanner");
        Play.Tap("OnHideBanner");
        Play.Tap("OnRequestInterstitial");
        Play.Tap("OnShowInterstitial");
        Host.Wait(1);
        Assert.Contains("Interstitial ad ca-app-pub-0000000000000000/0000000004 shown", Play.log);
        Assert.True(Play.Shows("label ContextLabel: Interstitial Close"));
        Play.Tap("ConfirmButton");
        Play.Tap("OnReqeustRewarded");
        Play.Tap("OnShowRewardBasedVideo");
        Host.Wait(1);
        Assert.True(Play.Shows("label ContextLabel: Vidio Reward : 2000"));
        Assert.Equal(2, Play.log.FindAll(l => l == "Request Small Banner.").Count);
        Assert.Contains("Hide Banner.", Play.log);

        // Anew, with nothing to show: the close path runs and its reload readies the Adx unit
        // alone, so the next show closes again.
        Play.NewPlayer();
        Play.Load("AdMobMediationTest");
        Play.Tap("OnShowInterstitial");
        Host.Wait(1);
        Play.Tap("ConfirmButton");
        Play.Tap("OnShowInterstitial");
        Host.Wait(1);
        Assert.True(Play.Shows("label ContextLabel: Interstitial Close"));
    }
}
