using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    static NetworkManager Net { get { return NetworkManager.Instance; } }

    // A new player with gold on the lobby's Multi tab.
    static void MultiTab(int gold)
    {
        Play.Lobby();
        Common.mainUserInfo.gold = gold;
        Play.Tap("Multi");
    }

    // The shot of the player whose turn it is, at a point of its target (TargetCore/<n>), without
    // wind; then the flight and the hit shown.
    static void Shoot(string point)
    {
        InGameManager manager = InGame.Manager;
        PlayerManager player = Net.isMyTurn ? manager.mainPlayer : manager.rivalPlayer;
        Vector3 at = manager.stageController.transform.Find((Net.isMyTurn ? "NormalCircleTarget" : "NormalCircleTarget_Rival") + "/TargetCore/" + point).position;
        Host.MouseDown(640, 200);
        Host.Wait(2.5f);
        manager.windVector = Vector3.zero;
        player.transform.rotation = player.playerControlRotateValue = Quaternion.LookRotation(at - player.transform.position);
        Host.MouseUp(640, 200);
        Host.Wait(4f);
    }

    // Waits out the AI's turn (its shot comes 6 or 7 s in, then the flight and the hit).
    static void RivalTurn()
    {
        for (int i = 0; i < 200 && !Net.isMyTurn; i++)
            Host.Wait(0.1f);
        Assert.True(Net.isMyTurn);
    }

    [Fact]
    public void AMatchAgainstTheAIRivalInSetsAndAShootOffPaysTheWinner()
    {
        // Mode 2 opens at level 3; mode 1 refuses the rich and needs its entry fee of 250.
        MultiTab(0);
        Play.Tap("1");
        Assert.True(Play.Shows("label LimitedLabel: LV.3"));
        Play.Tap("0");
        Host.Wait(4);
        Assert.True(Play.Shows("label ContextLabel: You need 250 gold to enter. Buy gold?"));
        Play.Tap("CancelButton");
        Common.mainUserInfo.gold = 20000;
        Play.Tap("0");
        Assert.True(Play.Shows("label ContextLabel: Players with 20,000 gold or more cannot enter this match."));
        Play.Tap("ConfirmButton");
        Assert.False(Play.Shows("ContextLabel") || Play.Shows("LeaveRoomButton"));

        Common.mainUserInfo.gold = 1000;
        // A fixed draw, in which the AI does not match all three 10s of set 2.
        Random.InitState(1);
        Play.Tap("0");
        Assert.True(Play.Shows("button LeaveRoomButton"));
        Host.Wait(22);
        Assert.Equal(750, (int)Common.mainUserInfo.gold);
        string rival = "label NameLabel: " + Net.rivalPlayerID + "\ntexture IconTexture\nsprite FlagSprite: " + CountryCodeDatabase.GetNationalFlagName(Net.rivalCountryCode);
        Assert.True(Play.Shows(rival), rival);
        Assert.True(Play.Shows("label SetLabel: SET 1"));

        // Set 1: 8, a turn left to run out, 8 against the AI's 8s (it keeps pace with the last shot).
        Shoot("8");
        Assert.True(Play.Shows("label ScoreLabel: 8\n"));
        // The AI's shot leaves along the aim it has just taken.
        Transform aim = InGame.Manager.rivalPlayer.transform;
        Vector3 aimed = aim.forward;
        BulletController bullet = null;
        for (int i = 0; i < 1000 && bullet == null; i++)
        {
            aimed = aim.forward;
            Host.Frame();
            bullet = Object.FindObjectOfType<BulletController>();
        }
        Assert.True(Vector3.Dot(aimed, bullet.flyForwardDir.normalized) > 0.99999f);
        RivalTurn();
        Assert.Equal(8, Net.rivalScore);
        Assert.True(Play.Shows("label ScoreLabel: 8\nsprite TurnBG: "));
        Host.Wait(29f);
        Assert.True(Play.Shows("label TimmerLabel: 1"));
        Host.Wait(1f);
        Assert.False(Net.isMyTurn);
        // The AI's turn after the timed-out one has its timer running.
        Host.Wait(2f);
        Assert.True(Play.Shows("label TimmerLabel: 28"), Host.Show());
        RivalTurn();
        Shoot("8");
        RivalTurn();
        Assert.Equal(1, Net.turnWinInfo[0]);
        Assert.True(Play.Shows("sprite Trophy_0: trophy_lose\n"));

        // Set 2: 10s the AI may only match; set 3: 8s, even, so the sets are even: the shoot-off.
        for (int i = 0; i < 3; i++)
        {
            Shoot("10");
            RivalTurn();
        }
        Assert.Equal(0, Net.turnWinInfo[1]);
        for (int i = 0; i < 3; i++)
        {
            Shoot("8");
            RivalTurn();
        }
        Assert.True(Play.Shows("label SetLabel: SHOOT-OFF"));
        Shoot("12");
        RivalTurn();
        Host.Wait(1.5f);
        Assert.True(Play.Shows("label PrizeLabel: 500"));
        Host.Wait(7);
        Assert.True(Play.Shows("sprite P1WinnerEffect: \nsprite P1Coin: \nsprite P1Trophy_1: \nsprite P1Trophy_2: \nlabel P1ShootOffLabel: 0."));
        Assert.True(Play.Shows("sprite P2Flag: " + CountryCodeDatabase.GetNationalFlagName(Net.rivalCountryCode) + "\nsprite P2Trophy_0: \nsprite P2Trophy_2: \nlabel P2ShootOffLabel: "));
        Assert.False(Play.Shows("P2WinnerEffect"));

        // The fee of 250 was taken, the prize of 450 (500 less its 10% fee) paid.
        Play.Tap("CloseButton");
        Host.Wait(2);
        Assert.Null(InGame.Manager);
        Assert.True(Play.Shows("label GoldLabel: 1,200"));
        Assert.True(Play.Shows("button OfflineBattleButton"));
    }

    [Fact]
    public void AnOfflineBattleTakesTurnsOnOneScreenAndNamesTheWinnerWithoutGold()
    {
        MultiTab(300);
        Play.Tap("OfflineBattleButton");
        Host.Wait(4);
        Assert.True(Play.Shows("label NameLabel: PLAYER1\ntexture IconTexture\nlabel ScoreLabel: 0\nsprite TurnBG: "));
        Assert.True(Play.Shows("label NameLabel: PLAYER2\ntexture IconTexture\nlabel ScoreLabel: 0\nlabel OfflineBattleSetLabel: SET 1"));
        Assert.False(Play.Shows("TimmerLabel"));

        // Player 1's 10s against player 2's 8s: two sets to none.
        for (int i = 0; i < 6; i++)
        {
            Assert.True(Net.isMyTurn);
            Shoot("10");
            Assert.False(Net.isMyTurn);
            Shoot("8");
        }
        Host.Wait(3);
        Assert.True(Play.Shows("label P1NameLabel: PLAYER1\ntexture P1Icon\nsprite P1WinnerEffect: \nsprite P1Trophy_0: \nsprite P1Trophy_1: \nlabel P2NameLabel: PLAYER2\ntexture P2Icon\nsprite WinConfetti: \nbutton CloseButton"));
        Assert.False(Play.Shows("PrizeLabel"));
        Play.Tap("CloseButton");
        Host.Wait(2);
        Assert.True(Play.Shows("label GoldLabel: 300"));
    }

    [Fact]
    public void TheLeaveButtonAndTheBackKeyLeaveTheWaitRoom()
    {
        MultiTab(1000);
        Play.Tap("0");
        Host.Wait(4);
        Play.Tap("LeaveRoomButton");
        Left();
        Play.Tap("0");
        Host.Wait(1);
        Host.Key(KeyCode.Escape);
        Assert.False(Play.Shows("ContextLabel"));
        Left();
    }

    // The wait room is closed and no rival takes over after the AI's wait.
    static void Left()
    {
        Assert.False(Play.Shows("LeaveRoomButton"));
        Host.Wait(16);
        Assert.False(MultiAIManager.Instance.isMultiAIStart);
        Assert.True(InGame.Manager == null);
        Assert.True(Play.Shows("button OfflineBattleButton"));
    }

    [Fact]
    public void SetMatchAndShootOffWinners()
    {
        Assert.Equal(0, InGameManager.GetSetWinner(24, 16));
        Assert.Equal(1, InGameManager.GetSetWinner(16, 24));
        Assert.Equal(2, InGameManager.GetSetWinner(24, 24));

        // Sets: 0 the player's, 1 the rival's, 2 even, -1 not played.
        Assert.Equal(-1, InGameManager.GetMatchWinner(new[] { 1, -1, -1 }));
        Assert.Equal(1, InGameManager.GetMatchWinner(new[] { 1, 1, -1 }));
        Assert.Equal(-1, InGameManager.GetMatchWinner(new[] { 0, 2, -1 }));
        Assert.Equal(0, InGameManager.GetMatchWinner(new[] { 0, 2, 2 }));
        Assert.Equal(1, InGameManager.GetMatchWinner(new[] { 1, 0, 1 }));
        Assert.Equal(2, InGameManager.GetMatchWinner(new[] { 0, 1, 2 }));
        Assert.Equal(2, InGameManager.GetMatchWinner(new[] { 2, 2, 2 }));

        Assert.Equal(0, InGameManager.GetShootOffWinner(0.5f, 3f));
        Assert.Equal(1, InGameManager.GetShootOffWinner(float.MaxValue, 3f));
        Assert.Equal(-1, InGameManager.GetShootOffWinner(float.MaxValue, float.MaxValue));
        Assert.Equal(5f, InGameManager.GetShootOffDistance(new Vector3(6.03f, 2.44f, 14.99f), new Vector3(6f, 2.4f, 15.03f)), 3);
    }

    [Fact]
    public void EntryFeeAndPrizeByModeAndGlove()
    {
        Play.NewPlayer();
        GameDataBase.GetInstance().LoadData();
        Common.mainUserInfo = new UserInfo();
        // Per mode: half the prize less the glove's lose bonus; the prize less its rental fee plus
        // the glove's win bonus. Glove 0 has no bonus, glove 2 20% and 10%.
        int[] gloves = { 0, 2 };
        int[][] fees = { new[] { 250, 1000, 4000, 15000, 50000 }, new[] { 200, 800, 3200, 12000, 40000 } };
        int[][] prizes = { new[] { 450, 1800, 6800, 25500, 80000 }, new[] { 500, 2000, 7600, 28500, 90000 } };
        for (int glove = 0; glove < 2; glove++)
        {
            Common.mainUserInfo.currentArmIndex = gloves[glove];
            for (int mode = 0; mode < 5; mode++)
            {
                Assert.Equal(fees[glove][mode], GameManager.Instance.GetMultiPlayBettingPrice(mode));
                GameManager.Instance.MultiWinPrice(mode);
                Assert.Equal(prizes[glove][mode], GameManager.Instance.multiWinPrice);
            }
        }
    }
}
