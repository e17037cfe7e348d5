/*
 * Plays stages from the lobby map with in-game shots, then checks the result screen and the lobby
 * after it. StartStage opens a stage from its map point. PlayStageZero clears stage 0 with three
 * shots that reach its 30-point target, and two tests reuse it.
 */
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    static void StartStage(string point)
    {
        Play.Tap(point);
        Play.Tap("StartButton");
        // Gives the stage time to load before the first shot or check.
        Host.Wait(5);
    }

    static void PlayStageZero()
    {
        StartStage("0");
        Assert.True(Play.Shows("sprite Tutorial_1_EquipRifle_Desc"));
        InGame.Shoot();
        // One hit scores 10 of the 30 points the stage needs.
        Assert.True(Play.Shows("label ScoreLabel: [FFB800FF]10[-]/30"));
        InGame.Shoot();
        InGame.Shoot(null, 6f);
    }

    [Fact]
    public void StageZeroPaysItsGoldMedalAndOpensStageOneWhereAWideShotScoresNothing()
    {
        Play.Lobby();
        PlayStageZero();
        foreach (string line in new[] { "sprite StateSprite: Success", "label ScoreLabel: 30", "sprite MedalSprite: GoldMedal", "label GoldLabel: +450", "label ExpLabel: +20" })
            Assert.True(Play.Shows(line), line);
        Play.Tap("ResultConfirmButton");
        Host.Wait(2);
        foreach (string line in new[] { "label GoldLabel: 450", "label UserExpLabel: 20/100", "sprite ClearMedalSprite: GoldMedal", "button 1" })
            Assert.True(Play.Shows(line), line);

        StartStage("1");
        Assert.False(Play.Shows("Tutorial_1"));
        // A shot 5 units to the side scores nothing but still uses a bullet.
        InGame.Shoot(new Vector3(5f, 0f, 12f), 6f);
        Assert.Equal(0, InGame.Manager.stageController.currentScore);
        Assert.True(Play.Shows("label nowBullet: 4"));
    }

    [Fact]
    public void ExitAsksThenReturnsToTheLobbyWithoutPay()
    {
        Play.Lobby();
        StartStage("0");
        Play.Tap("ExitButton");
        Assert.True(Play.Shows("label ContextLabel: Leave the stage?"));
        // After Cancel, the player must have control again once the dialog closes.
        Play.Tap("CancelButton");
        Host.Wait(1);
        Assert.True(InGame.Manager.mainPlayer.isPlayerControl);
        Play.Tap("ExitButton");
        Play.Tap("ConfirmButton");
        Host.Wait(2);
        // Confirming removes the in-game manager and pays nothing, and the stage index does not
        // advance.
        Assert.Null(InGame.Manager);
        Assert.True(Play.Shows("label GoldLabel: 0"));
        Assert.Equal(0, (int)Common.mainUserInfo.currentStageIndex);
    }

    [Fact]
    public void ALevelUpToAMatchLevelOffersTheMultiTab()
    {
        Play.Lobby();
        Common.mainUserInfo.level = 2;
        Common.mainUserInfo.expValue = 290;
        // 290 exp plus the stage's 20 takes the player from level 2 to level 3, which opens a new
        // match.
        PlayStageZero();
        Assert.Equal(3, (int)Common.mainUserInfo.level);
        Assert.True(Play.Shows("label TitleLabel: New Match Open"));
        Play.Tap("ConfirmButton");
        Host.Wait(2);
        Assert.True(Play.Shows("label PrizeLabel: 500"));
    }
}
