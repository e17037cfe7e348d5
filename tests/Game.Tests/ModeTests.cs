/*
 * Covers the time race and mini game started from the lobby's TimeRace tab, and the in-stage items
 * and weapon switch. The lobby tests tap through the real views and read results from labels and
 * Common.mainUserInfo; Confirm taps the result's confirm button and waits for the way back. The
 * item test maps a made-up stage directly, with windMin and windMax both 5, so the wind's push on
 * a hit can be measured.
 */
using UnityEngine;
using Xunit;

public class ModeTests : GameTest
{
    static void Confirm()
    {
        Play.Tap("ResultConfirmButton");
        Host.Wait(2);
    }

    [Fact]
    public void TimeRaceKeepsItsBestScoreOnTheTab()
    {
        Play.Lobby();
        Play.Tap("TimeRace");
        Host.Wait(1);
        // The third SingleModeButton clone, index 2, opens the race whose best score is stored in
        // slot 0.
        Play.Tap("SingleModeButton(Clone)", 2);
        Host.Wait(5);
        // The shot aims at the target board's own position so that it scores; the score is then
        // compared after the 60 s run.
        InGame.Shoot(InGame.Manager.stageController.GetComponentInChildren<TargetBoardBase>().transform.position);
        int score = InGame.Manager.stageController.currentScore;
        Assert.True(score > 0);
        Assert.True(Play.Shows("label NowScoreLabel: " + score));
        Host.Wait(60);
        Assert.True(Play.Shows("label BestScoreLabel: " + score));
        Confirm();
        Assert.Equal(score, Common.mainUserInfo.singleModeBestScore[0]);
        Assert.True(Play.Shows("label TotalBestScoreLabel: " + score));
    }

    [Fact]
    public void MiniGamePaysItsCoinsAndReturnsToTheTabItCameFrom()
    {
        Play.Lobby();
        Play.Tap("TimeRace");
        Host.Wait(1);
        // Index 1 opens the mini game; its one shot scores 50, which is paid as 50 gold after the
        // 30 s run.
        Play.Tap("SingleModeButton(Clone)", 1);
        Host.Wait(5);
        InGame.Shoot();
        Assert.True(Play.Shows("label MiniGameNowScoreLabel: 50"));
        Host.Wait(30);
        Assert.True(Play.Shows("label GoldLabel: +50"));
        Confirm();
        Assert.Equal(50, (int)Common.mainUserInfo.gold);
        Assert.True(Play.Shows("label TotalBestScoreLabel"));

        // Started instead from the Stage tab's free coin button, the mini game returns to the
        // stage map, where button 0 shows, and not to the TimeRace tab.
        Play.Tap("Stage");
        Play.Tap("FreeCoinButton");
        Host.Wait(1);
        Play.Tap("MiniGameButton");
        Host.Wait(35);
        Confirm();
        Assert.False(Play.Shows("label TotalBestScoreLabel"));
        Assert.True(Play.Shows("button 0"));
    }

    [Fact]
    public void ItemsChangeTheNextShotAndTheWeaponChangesToAnotherOwnedOne()
    {
        // With the wind fixed at 5, a centre shot drifts more than 0.1 sideways.
        InGameManager manager = InGame.Map(new StageData { stagePrefName = "Stage_Point_0", limitBullet = 9, score0 = 10, score1 = 50, score2 = 90, windMin = 5f, windMax = 5f }, GamePlayMode.Single_Stage);
        UserInfo user = Common.mainUserInfo;
        Vector3 centre = new Vector3(0f, 0f, 12f);
        Assert.True(Mathf.Abs(InGame.Shoot(centre).hittedPosition.x) > 0.1f);
        // The no-wind item costs one of the user's count, leaving 2. It shows 0.0 and removes the
        // drift for the next shot only; the stage's wind is 5 again afterwards.
        Play.Tap("NoWindItemButton");
        Assert.Equal(2, (int)user.noWindItemCount);
        Assert.True(Play.Shows("label WindLabel: 0.0"));
        Assert.Equal(0f, InGame.Shoot(centre).hittedPosition.x);
        Assert.Equal(5f, manager.windVector.magnitude, 3);

        Camera sight = manager.mainPlayer.equipGunController.sightCamera;
        // The zoom item also leaves 2. It narrows the sight camera to 2 for one shot, and after
        // that shot it is back at 4.
        Play.Tap("ZoomItemButton");
        Assert.Equal(2, (int)user.zoomItemCount);
        Assert.Equal(2f, sight.fieldOfView);
        InGame.Shoot();
        Assert.Equal(4f, sight.fieldOfView);

        // With rifle 1 at durability 1, ChangeWeaponButton equips it, and its gun object is
        // Rifle_1(Clone).
        user.riffleDurability[1] = 1;
        Play.Tap("ChangeWeaponButton");
        Assert.Equal(1, (int)user.currentRiffleIndex);
        Assert.Equal("Rifle_1(Clone)", manager.mainPlayer.equipGunController.gunResourceObject.name);
        Assert.True(Play.Shows("label NoticeLabel: Your rifle is worn out"));

        // A single special bullet of type 1 is fired; afterwards the user falls back to bullet 0,
        // and a notice says so.
        user.bulletCount[1] = 1;
        user.currentBulletIndex = 1;
        InGame.Shoot(null, 3f);
        Assert.Equal(0, (int)user.currentBulletIndex);
        Assert.True(Play.Shows("label NoticeLabel: Special bullets used up"));
    }
}
