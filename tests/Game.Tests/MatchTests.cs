using UnityEngine;
using Xunit;

public class MatchTests
{
    static NetworkManager Net { get { return NetworkManager.Instance; } }

    // A new player with gold on the lobby's Multi tab.
    static void MultiTab(int gold)
    {
        InGame.Lobby();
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
        MultiTab(1000);
        // A fixed draw, in which the AI does not match all three 10s of set 2.
        Random.InitState(1);
        Play.Tap("0");
        Host.Wait(4);
        Assert.True(Play.Shows("button LeaveRoomButton"));
        Host.Wait(20);
        Assert.Equal(750, (int)Common.mainUserInfo.gold);
        string rival = "label NameLabel: " + Net.rivalPlayerID + "\ntexture IconTexture\nsprite FlagSprite: " + CountryCodeDatabase.GetNationalFlagName(Net.rivalCountryCode);
        Assert.True(Play.Shows(rival), rival);
        Assert.True(Play.Shows("label SetLabel: SET 1"));

        // Set 1: 8, a turn left to run out, 8 against the AI's 8s (it keeps pace with the last shot).
        Shoot("8");
        Assert.True(Play.Shows("label ScoreLabel: 8\n"));
        RivalTurn();
        Assert.True(Play.Shows("label ScoreLabel: 8\nsprite TurnBG: turn"));
        Host.Wait(29f);
        Assert.True(Play.Shows("label TimmerLabel: 1"));
        Host.Wait(1f);
        Assert.False(Net.isMyTurn);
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
        Assert.True(Play.Shows("sprite P1WinnerEffect: winner\nsprite P1Coin: coin\nsprite P1Trophy_1: trophy\nsprite P1Trophy_2: trophy\nlabel P1ShootOffLabel: 0."));
        Assert.True(Play.Shows("sprite P2Flag: " + CountryCodeDatabase.GetNationalFlagName(Net.rivalCountryCode) + "\nsprite P2Trophy_0: trophy\nsprite P2Trophy_2: trophy\nlabel P2ShootOffLabel: "));
        Assert.False(Play.Shows("P2WinnerEffect"));

        // The fee of 250 was taken, the prize of 450 (500 less its 10% fee) paid.
        Play.Tap("CloseButton");
        Host.Wait(2);
        Assert.Null(InGame.Manager);
        Assert.True(Play.Shows("label GoldLabel: 1,200"));
        Assert.True(Play.Shows("button OfflineBattleButton"));
        Assert.Empty(InGame.errors);
    }
}
