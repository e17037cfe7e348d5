/*
 * Checks the single-player in-game rules: how a shot's landing point becomes score and combo, when
 * each mode ends, and what medal, gold, experience and level a finished stage gives. Each test
 * takes at least one stage through the Stage helper, then drives an InGameManager through the
 * InGame helpers and reads state from the manager and from Common.mainUserInfo. The user info
 * lives in the static Common, so after a Replay within one test the assertions still see the gold,
 * exp and medals from the earlier run.
 */
using UnityEngine;
using Xunit;

public class InGameRuleTests : GameTest
{
    /// <summary>
    /// Calls Initialize and then LoadData on the GameDataBase singleton before every lookup, so the
    /// stage comes from a fresh load; index must lie within stageDatase.
    /// </summary>
    static StageData Stage(int index)
    {
        GameDataBase.GetInstance().Initialize();
        GameDataBase.GetInstance().LoadData();
        return GameDataBase.GetInstance().stageDatase[index];
    }

    [Fact]
    public void ARingScoresItsNameTheInnermostFirstAndAMissNothing()
    {
        // Shots aim at points 12 units ahead on z in stage 1; the first lands at the centre and
        // scores 10.
        InGameManager manager = InGame.Map(Stage(1), GamePlayMode.Single_Stage);
        InGame.Shoot(new Vector3(0f, 0f, 12f));
        Assert.Equal(10, manager.stageController.currentScore);
        // A point 0.45 off the centre adds 9, making 10 + 9 = 19, and two hits in a row make
        // comboCount 2.
        InGame.Shoot(new Vector3(0.45f, 0f, 12f));
        Assert.Equal(19, manager.stageController.currentScore);
        Assert.Equal(2, manager.mainPlayer.comboCount);
        // A shot 3 units above the centre scores nothing: the total stays 19 and the combo drops
        // back to 0.
        InGame.Shoot(new Vector3(0f, 3f, 12f), 6f);
        Assert.Equal(19, manager.stageController.currentScore);
        Assert.Equal(0, manager.mainPlayer.comboCount);
        // All three shots used a bullet, hit or miss, so the gun shows 2 left.
        Assert.Equal(2, manager.mainPlayer.equipGunController.remainBulletCount);
    }

    [Fact]
    public void EachModeEndsByItsRule()
    {
        // A stage ends early on score2, else with its bullets: below score0 it fails and pays nothing.
        InGameManager manager = InGame.Map(Stage(0), GamePlayMode.Single_Stage, 0);
        // One 30-point hit reaches this stage's top threshold (GetMedal gives gold at 30), so the
        // stage ends early and shows Success after the 3.5 s wait.
        manager.ReachedBullet(30, null);
        Host.Wait(3.5f);
        Assert.True(Play.Shows("sprite StateSprite: Success"));
        // A fresh map of the same stage ended at 9, one below bronze, fails: the stage index stays
        // 0, no gold is paid and stage 0's medal stays MedalType.Size, the value GetMedal returns
        // below bronze.
        manager = InGame.Map(Stage(0), GamePlayMode.Single_Stage, 0);
        InGame.End(9);
        Assert.True(Play.Shows("sprite StateSprite: Fail"));
        Assert.Equal(0, (int)Common.mainUserInfo.currentStageIndex);
        Assert.Equal(0, (int)Common.mainUserInfo.gold);
        Assert.Equal(MedalType.Size, Common.mainUserInfo.currentMedalTypes[0]);

        // The time race ends when its time runs out, the mini game when its bullets do.
        Common.singleModeData = GameDataBase.GetInstance().singleModeDatase[0];
        // Single_Mode plays the race from singleModeData; with limitTime 60 the result popup is
        // still hidden at 50 s and shows by 62 s, so the timer ends it, not the 30 bullets.
        manager = InGame.Replay(new StageData { stagePrefName = "Stage_TimeRace_0_1", limitBullet = 30, limitTime = 60 }, GamePlayMode.Single_Mode);
        Host.Wait(50);
        Assert.False(manager.resultPopup.activeSelf);
        Host.Wait(12);
        Assert.True(manager.resultPopup.activeSelf);
        // Ending the mini game's run brings up the same result popup as the time race.
        manager = InGame.Replay(new StageData { stagePrefName = "Stage_MiniGame_0", limitBullet = 10, limitTime = 30 }, GamePlayMode.Single_Mini);
        InGame.End(-1);
        Assert.True(manager.resultPopup.activeSelf);
    }

    [Fact]
    public void MedalGoldAndExpFollowTheThresholdsTheBestMedalStaysAndLevelDataRaisesTheLevel()
    {
        StageData stage = Stage(0);
        // GetMedal compares a score with stage 0's thresholds: 9 gets nothing, 10 bronze, 29 is
        // still silver and 30 gold, so a score equal to a threshold earns that medal.
        Assert.Equal(MedalType.Size, InGameManager.GetMedal(stage, 9));
        Assert.Equal(MedalType.BronzeMedal, InGameManager.GetMedal(stage, 10));
        Assert.Equal(MedalType.SilverMedal, InGameManager.GetMedal(stage, 29));
        Assert.Equal(MedalType.GoldMedal, InGameManager.GetMedal(stage, 30));

        InGame.Map(stage, GamePlayMode.Single_Stage, 0);
        UserInfo user = Common.mainUserInfo;
        // Clearing stage 0 with 20, a silver, pays 300 gold and 20 exp and opens stage 1.
        InGame.End(20);
        Assert.Equal(300, (int)user.gold);
        Assert.Equal(20, (int)user.expValue);
        Assert.Equal(1, (int)user.currentStageIndex);
        InGame.Replay(stage, GamePlayMode.Single_Stage);
        // The replay at 10, a bronze, adds 150 gold for 450 in all but no exp. The stored medal
        // stays silver, so the lower medal does not replace the better one.
        InGame.End(10);
        Assert.Equal(450, (int)user.gold);
        Assert.Equal(20, (int)user.expValue);
        Assert.Equal(MedalType.SilverMedal, user.currentMedalTypes[0]);

        // AddExp sets the level from the level table. With the 20 already earned, 79 more keep
        // level 1, 201 more reach level 3, and a huge amount stops at the last level,
        // levelDatase.Count.
        InGameManager.AddExp(user, 79);
        Assert.Equal(1, (int)user.level);
        InGameManager.AddExp(user, 201);
        Assert.Equal(3, (int)user.level);
        InGameManager.AddExp(user, 10000000);
        Assert.Equal(GameDataBase.GetInstance().levelDatase.Count, (int)user.level);
    }

    [Fact]
    public void TimeRaceKeepsTheBestScore()
    {
        // Map sets up a manager and a user first. singleModeData 1 then makes the race write slot
        // 1 of singleModeBestScore.
        InGame.Map(Stage(0), GamePlayMode.Single_Stage);
        Common.singleModeData = GameDataBase.GetInstance().singleModeDatase[1];
        StageData race = new StageData { stagePrefName = "Stage_TimeRace_1_0", limitBullet = 30, limitTime = 60 };
        // Two runs end with their score set directly, 40 and then a worse 25. The stored best
        // stays 40, and the result label shows it.
        foreach (int score in new[] { 40, 25 })
        {
            InGameManager manager = InGame.Replay(race, GamePlayMode.Single_Mode);
            manager.stageController.currentScore = score;
            InGame.End(-1);
        }
        Assert.Equal(40, Common.mainUserInfo.singleModeBestScore[1]);
        Assert.True(Play.Shows("label BestScoreLabel: 40"));
    }
}
