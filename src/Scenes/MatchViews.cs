using UnityEngine;

/// <summary>
/// The match views of the map scenes: the top info with the two players, the turn timer and the
/// set, and the match result with its close button. No art.
/// </summary>
public static class MatchViews
{
    public static void Build(InGameManager manager, Transform root)
    {
        MultiTurnBaseTopInfoContaier top = Ui.Add<MultiTurnBaseTopInfoContaier>(root, "MultiTopInfo", false);
        manager.multiTurnBaseTopInfoContaier = top;
        Transform t = top.transform;
        top.playerInfos = new PlayerInfoContainer[] { PlayerInfo(t, "Player1Info"), PlayerInfo(t, "Player2Info") };
        top.timmer = Ui.Node(t, "Timmer");
        top.timmerSprite = Ui.Sprite(top.timmer.transform, "TimmerSprite");
        top.timmerLabel = Ui.Label(top.timmer.transform, "TimmerLabel");
        top.setLabel = Ui.Label(top.timmer.transform, "SetLabel");
        top.offLineBattleTimmer = Ui.Node(t, "OfflineBattleTimmer");
        top.offlineBattleSetLabel = Ui.Label(top.offLineBattleTimmer.transform, "OfflineBattleSetLabel");
        top.eventListener = manager.gameObject;
        top.eventListenerFunction = "OnTurnTimeOut";

        MultiResultController result = Ui.Add<MultiResultController>(root, "MultiResult", false);
        manager.multiResultController = result;
        Transform r = result.transform;
        result.prizeGroup = Ui.Node(r, "PrizeGroup");
        result.prizeLabel = Ui.Label(result.prizeGroup.transform, "PrizeLabel");
        result.prizeLabel.gameObject.AddComponent<DecreaseCountLabel>();
        result.p1_name = Ui.Label(r, "P1NameLabel");
        result.p1_icon = Ui.Texture(r, "P1Icon");
        result.p1_flag = Ui.Sprite(r, "P1Flag");
        result.p1_winnerEffect = Mark(r, "P1WinnerEffect");
        result.p1_coin = Mark(r, "P1Coin");
        result.p1_trophys = Trophies(r, "P1");
        result.p2_name = Ui.Label(r, "P2NameLabel");
        result.p2_icon = Ui.Texture(r, "P2Icon");
        result.p2_flag = Ui.Sprite(r, "P2Flag");
        result.p2_winnerEffect = Mark(r, "P2WinnerEffect");
        result.p2_coin = Mark(r, "P2Coin");
        result.p2_trophys = Trophies(r, "P2");
        result.winConfetti = Mark(r, "WinConfetti");
        result.CloseButton = Ui.Button(r, "CloseButton", manager, "OnResultConfirm").gameObject;
    }

    // Name, icon, flag, set score, shoot-off distance, turn mark, emoticon and three trophies, each
    // with the BG a lost set hides.
    static PlayerInfoContainer PlayerInfo(Transform parent, string name)
    {
        PlayerInfoContainer info = Ui.Add<PlayerInfoContainer>(parent, name);
        Transform t = info.transform;
        info.nameLabel = Ui.Label(t, "NameLabel");
        info.iconTexture = Ui.Texture(t, "IconTexture");
        info.flagSprite = Ui.Sprite(t, "FlagSprite");
        info.scoreLabel = Ui.Label(t, "ScoreLabel");
        info.shootOffLabel = Ui.Label(t, "ShootOffLabel", false);
        info.isTurnBG = Mark(t, "TurnBG");
        info.emoticonSprite = Ui.Sprite(t, "EmoticonSprite");
        info.trophys = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // A won set's trophy; a lost set turns it to trophy_lose.
            info.trophys[i] = Mark(t, "Trophy_" + i);
            info.trophys[i].GetComponent<UISprite>().spriteName = "trophy";
            Ui.Sprite(info.trophys[i].transform, "BG");
        }
        return info;
    }

    // The result's three set trophies and, fourth, the shoot-off distance.
    static GameObject[] Trophies(Transform parent, string side)
    {
        GameObject[] trophys = new GameObject[4];
        for (int i = 0; i < 3; i++)
        {
            trophys[i] = Mark(parent, side + "Trophy_" + i);
        }
        trophys[3] = Ui.Label(parent, side + "ShootOffLabel", false).gameObject;
        return trophys;
    }

    static GameObject Mark(Transform parent, string name)
    {
        return Ui.Sprite(parent, name, false).gameObject;
    }
}
