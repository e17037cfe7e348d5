/*
 * Builds the lobby's whole UI hierarchy in code and wires it to one MainLobbyController, which
 * sits on the UI Root object. Build first lays out the top bar's labels and buttons straight under
 * the root. It then creates a CenterAnchor node and hands it to one helper per container. Each
 * helper builds its subtree, wires its buttons to its own container component and returns that
 * component for Build to store on the controller. The LoadingTopPanel node is made before the
 * containers so the time race view and the settings container can both be given that same object.
 */
using UnityEngine;

/// <summary>
/// Scene 1_Lobby: MainLobbyController with its top bar, the tab buttons and every container it
/// opens (stage map, time race, multi, equipment, settings, charge and package shops).
/// </summary>
public static class LobbyScene
{
    public static void Build()
    {
        // A null parent puts the UI Root at the top of the scene, and the nodes built in this file
        // hang under its transform.
        UIRoot uiRoot = Ui.Add<UIRoot>(null, "UI Root");
        Transform root = uiRoot.transform;
        // The controller lives on the root object itself. The buttons below that pass lobby as
        // their target call methods on this one component, named by string.
        MainLobbyController lobby = root.gameObject.AddComponent<MainLobbyController>();
        lobby.uiRoot = uiRoot;
        lobby.iPhoneXPanel = Ui.Node(root, "iPhoneXPanel", false);

        lobby.userLevelLabel = Ui.Label(root, "UserLevelLabel");
        lobby.userExpLabel = Ui.Label(root, "UserExpLabel");
        lobby.userExpProgressLabel = Ui.Add<UIProgressBar>(root, "UserExpBar");
        lobby.goldLabel = Ui.Label(root, "GoldLabel");
        lobby.cashLabel = Ui.Label(root, "CashLabel");
        // Named as ShopData.ChargeType: the charge shop opens on that tab.
        Ui.Button(root, "_Gold", lobby, "OnChargeButton", true);
        // Both currency buttons go to the same OnChargeButton handler, so only the node name,
        // "_Gold" or "_Dia", tells them apart.
        Ui.Button(root, "_Dia", lobby, "OnChargeButton", true);

        // Tab buttons in SelectedLobbyType order; their names parse to the tab.
        string[] tabs = { "Stage", "TimeRace", "Multi", "Equipment" };
        // The array is sized from tabs, so adding a name to tabs adds a button. Index i follows
        // the tab order: mainLobbyButtons[1] is the TimeRace button.
        lobby.mainLobbyButtons = new GameObject[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            lobby.mainLobbyButtons[i] = Ui.Button(root, tabs[i], lobby, "SelectedMainLobbyButton", true).gameObject;
            Ui.Node(lobby.mainLobbyButtons[i].transform, "ICONGroup");
        }

        // Only the description label sits inside the free-coin button. The remaining-time label
        // below is a sibling under the root, so deactivating the button leaves that label's own
        // state untouched.
        lobby.freeCoinButton = Ui.Button(root, "FreeCoinButton", lobby, "ShowRewardedVideoAd").gameObject;
        Ui.Label(lobby.freeCoinButton.transform, "FreeCoinDescLabel");
        lobby.rewardVideoRemainTimeLabel = Ui.Label(root, "RewardVideoRemainTimeLabel", false);
        lobby.miniGameButton = Ui.Button(root, "MiniGameButton", lobby, "OnStartMiniGame", false, false).gameObject;
        Ui.Button(root, "SettingButton", lobby, "OnClickSetting");
        Ui.Button(root, "LeaderboardButton", lobby, "OnShowLeaderboard");
        Ui.Button(root, "AchievementButton", lobby, "OnShowAchievement");
        Ui.Button(root, "MoreGamesButton", lobby, "OnClickMoreGame");

        lobby.crossPromotionBannerPanel = Ui.Add<UIPanel>(root, "CrossPromotionBanner");
        Transform banner = lobby.crossPromotionBannerPanel.transform;
        lobby.crossPromotionBannerTexture = Ui.Texture(banner, "BannerTexture");
        // The banner texture itself is the click target for the banner. The close button is a
        // separate child of the same panel, so deactivating the panel takes both with it.
        Ui.Wire(lobby.crossPromotionBannerTexture, lobby, "OnClickCrossPromotionBanner");
        Ui.Button(banner, "CloseButton", lobby, "OnClickCrossPromotionBannerClose");

        // This node is stored on the controller and also kept in a local, because TimeRaceView and
        // Setting receive this same object. The charge shop, by contrast, builds its own panel
        // under itself.
        GameObject loadingTopPanel = lobby.loadingTopPanel = Ui.Node(root, "LoadingTopPanel", false);

        // The more-games list is placed under CenterAnchor; the containers sit there too.
        Transform center = Ui.Node(root, "CenterAnchor").transform;
        // Each helper returns the component it adds, and that component is what the controller
        // field holds. The stage info popup is also placed directly under CenterAnchor.
        lobby.lobbyViewContainer = StageView(center);
        lobby.timeRaceViewContainer = TimeRaceView(center, loadingTopPanel);
        lobby.multiViewContainer = MultiView(center);
        lobby.equipmentViewContainer = EquipmentViews.Build(center);
        lobby.packageShopContainer = PackageShop(center);
        lobby.chargeShopContainer = ChargeShop(center);
        lobby.settingContainer = Setting(center, loadingTopPanel);
    }

    /// <summary>
    /// Stacks the panel, scroll view and centring components on one node together with the
    /// container, so the container's object is the scroll view itself. The stage info popup is
    /// built under the parent rather than under that node, so it stays outside the scrolled
    /// content.
    /// </summary>
    static LobbyStageViewContainer StageView(Transform parent)
    {
        // The map's scroll view: backgrounds, stage points and lines are added at runtime.
        GameObject go = Ui.Node(parent, "StageView");
        go.AddComponent<UIPanel>();
        go.AddComponent<UIScrollView>();
        go.AddComponent<UICenterOnChild>();
        LobbyStageViewContainer view = go.AddComponent<LobbyStageViewContainer>();

        GameObject popup = view.stageInfoPopup = Ui.Node(parent, "StageInfoPopup", false);
        Transform p = popup.transform;
        // WinRay is nested under the medal sprite, so showing or hiding the medal takes the ray
        // with it.
        Ui.Node(Ui.Sprite(p, "LastMedalSprite").transform, "WinRay");
        foreach (string label in new[] { "StageTitle", "GoldScoreLabel", "SilverScoreLabel", "BronzeScoreLabel",
            "GoldPrizeLabel", "SilverPrizeLabel", "BronzePrizeLabel", "GoldCompleteLabel", "SilverCompleteLabel", "BronzeCompleteLabel", "ExpLabel" })
        {
            Ui.Label(p, label);
        }
        // The popup's buttons call the stage view container, not the lobby controller.
        Ui.Button(p, "StartButton", view, "OnStartStage");
        Ui.Button(p, "CloseButton", view, "OnCloseStagePopup");
        return view;
    }

    /// <summary>
    /// Takes the lobby's shared loading panel rather than making one. The scroll view comes back
    /// through the out field, and the list's own return value is dropped.
    /// </summary>
    static LobbyTimeRaceViewContainer TimeRaceView(Transform parent, GameObject loadingTopPanel)
    {
        LobbyTimeRaceViewContainer view = Ui.Add<LobbyTimeRaceViewContainer>(parent, "TimeRaceView", false);
        view.loadingTopPanel = loadingTopPanel;
        view.totalBestScoreLabel = Ui.Label(view.transform, "TotalBestScoreLabel");
        Ui.List(view.transform, "ScrollView", out view.singleModeScollView);
        return view;
    }

    static LobbyMultiViewContainer MultiView(Transform parent)
    {
        LobbyMultiViewContainer view = Ui.Add<LobbyMultiViewContainer>(parent, "MultiView", false);
        Transform t = view.transform;
        // Mode buttons named "0".."4": the name is the mode index.
        view.multiTypeButtons = new GameObject[5];
        // The loop fills this local array so the five fixed fields below can be set by index:
        // limited[0] goes to multi_1_LimitedLabel, and so on up to limited[4] for
        // multi_5_LimitedLabel.
        UILabel[] limited = new UILabel[5];
        for (int i = 0; i < 5; i++)
        {
            Transform button = Ui.Button(t, i.ToString(), view, "OnStartMultiPlay", true).transform;
            view.multiTypeButtons[i] = button.gameObject;
            Ui.Label(button, "PrizeLabel");
            // The entry and rental fee labels share their own OverseasGroup node, so the pair can
            // be shown or hidden as one.
            Transform overseas = Ui.Node(button, "OverseasGroup").transform;
            Ui.Label(overseas, "EntryFeeLabel");
            Ui.Label(overseas, "RentalFeeLabel");
            limited[i] = Ui.Label(button, "LimitedLabel");
        }
        view.multi_1_LimitedLabel = limited[0];
        view.multi_2_LimitedLabel = limited[1];
        view.multi_3_LimitedLabel = limited[2];
        view.multi_4_LimitedLabel = limited[3];
        view.multi_5_LimitedLabel = limited[4];
        Ui.Button(t, "OfflineBattleButton", view, "OnOfflineBattle");
        view.roomStatusLabel = Ui.Label(t, "RoomStatusLabel");
        view.coinEffect = Ui.Node(t, "CoinEffect");

        // The wait room node is stored on the view and is also the parent of both player slots,
        // the prize label and the leave button.
        Transform room = (view.waitRoomContainer = Ui.Node(t, "WaitRoom", false)).transform;
        view.player1_Icon = Ui.Texture(room, "Player1Icon");
        view.player1_NameLabel = Ui.Label(room, "Player1NameLabel");
        view.player1_flag = Ui.Sprite(room, "Player1Flag");
        view.player2_Icon = Ui.Texture(room, "Player2Icon");
        view.player2_NameLabel = Ui.Label(room, "Player2NameLabel");
        view.player2_flag = Ui.Sprite(room, "Player2Flag");
        view.player2_waitObjects = Ui.Node(room, "Player2Wait");
        view.player2_RollingSprite = Ui.Sprite(room, "Player2RollingSprite").gameObject;
        view.prizeLabel = Ui.Label(room, "PrizeLabel");
        // The wait room's prize label carries an IncreaseCountLabel, whereas the match result's
        // prize label gets a DecreaseCountLabel.
        view.prizeLabel.gameObject.AddComponent<IncreaseCountLabel>();
        view.leaveRoomButton = Ui.Button(room, "LeaveRoomButton", view, "OnLeaveRoom").gameObject;
        return view;
    }

    static PackageShopContainer PackageShop(Transform parent)
    {
        PackageShopContainer shop = Ui.Add<PackageShopContainer>(parent, "PackageShop", false);
        shop.mainObject = Ui.Node(shop.transform, "Main");
        // The package shop's list, scroll view and close button all live under Main rather than
        // under the shop node itself.
        shop.itemGrid = Ui.List(shop.mainObject.transform, "ScrollView", out shop.scrollView);
        Ui.Button(shop.mainObject.transform, "CloseButton", shop, "OnClose");
        return shop;
    }

    static ChargeShopContainer ChargeShop(Transform parent)
    {
        ChargeShopContainer shop = Ui.Add<ChargeShopContainer>(parent, "ChargeShop", false);
        Transform main = (shop.mainObject = Ui.Node(shop.transform, "Main")).transform;
        // Tabs in ShopData.ChargeType order, named as the type.
        shop.mainButtons = new GameObject[2];
        // mainButtons has a fixed size of two while the loop runs over tabs, so tabs must not hold
        // more than two names. "_Dia" is index 0 and "_Gold" is index 1.
        string[] tabs = { "_Dia", "_Gold" };
        for (int i = 0; i < tabs.Length; i++)
        {
            shop.mainButtons[i] = Ui.Button(main, tabs[i], shop, "OnSelectedMainTab", true).gameObject;
            Ui.Sprite(shop.mainButtons[i].transform, "SelectedBG");
            Ui.Sprite(shop.mainButtons[i].transform, "UnSelectedBG");
        }
        shop.goldLabel = Ui.Label(main, "GoldLabel");
        shop.cashLabel = Ui.Label(main, "CashLabel");
        shop.itemGrid = Ui.List(main, "ScrollView", out shop.scrollView);
        Ui.Button(main, "CloseButton", shop, "OnClose");
        // Unlike the time race view and the settings, the charge shop gets its own LoadingTopPanel
        // under the shop node, not the lobby's shared one.
        shop.loadingTopPanel = Ui.Node(shop.transform, "LoadingTopPanel", false);
        return shop;
    }

    /// <summary>
    /// Builds the settings panel: three preference toggles, the account, link and support buttons,
    /// the language picker and the GDPR view.
    /// </summary>
    static SettingContainer Setting(Transform parent, GameObject loadingTopPanel)
    {
        SettingContainer s = Ui.Add<SettingContainer>(parent, "Setting", false);
        s.gameObject.AddComponent<UIPanel>();
        Transform t = s.transform;
        s.clientVersionLabel = Ui.Label(t, "ClientVersionLabel");
        s.lastSaveTimeLabel = Ui.Label(t, "LastSaveTimeLabel");
        // Adds one on/off button per key, named from the enum value: PrefsKeys.SettingSFX gives
        // "SettingSFXButton".
        foreach (PrefsKeys key in new[] { PrefsKeys.SettingBGM, PrefsKeys.SettingSFX, PrefsKeys.Vibrate })
        {
            SettingOnOffButton onOff = Ui.Add<SettingOnOffButton>(t, key.ToString() + "Button");
            onOff.settingOnOffType = key;
            // The button is wired to a handler on itself, so each instance acts on the
            // settingOnOffType set just above.
            Ui.Wire(onOff, onOff, "OnSettingOnOffButton");
            onOff.gameObject.AddComponent<UISprite>();
            Ui.Label(onOff.transform, "Label");
        }

        // The description label is a child of the language button, built in one expression. The
        // button component itself is not kept.
        s.languageTypeDescLabel = Ui.Label(Ui.Button(t, "LanguageButton", s, "OnLanguageTypeSelect").transform, "LanguageTypeDescLabel");
        s.googleLoginButton = Ui.Button(t, "GoogleLoginButton", s, "OnGoogleLoginOut");
        // Its sprite is on the button itself: it is recoloured while the button is hidden.
        s.googleLoginButton.gameObject.AddComponent<UISprite>();
        Ui.Label(s.googleLoginButton.transform, "Label");
        Ui.Button(t, "CloudSaveButton", s, "OnGameCloudSave");
        Ui.Button(t, "CloudLoadButton", s, "OnGameCloudLoad");
        // Both support buttons share OnSupportPopUp, but only this first one carries the
        // UserUUIDLabel child.
        s.aosSupportButton = Ui.Button(t, "SupportButton", s, "OnSupportPopUp");
        Ui.Label(s.aosSupportButton.transform, "UserUUIDLabel");
        s.iosSupportButton = Ui.Button(t, "IosSupportButton", s, "OnSupportPopUp");
        s.gdprCheckButton = Ui.Button(t, "GDPRButton", s, "OnClickGDPRButton").gameObject;
        Ui.Button(t, "MoreGameButton", s, "OnMoreGame");
        Ui.Button(t, "DeveloperButton", s, "OnMoveVelrovo");
        // The two link buttons are children of this UIGrid, so the grid lays them out. The other
        // buttons sit directly under the settings node.
        s.bottomButtuns = Ui.Add<UIGrid>(t, "BottomButtons");
        Ui.Button(s.bottomButtuns.transform, "FaceBookButton", s, "OnMoveVelrovoFanButton");
        Ui.Button(s.bottomButtuns.transform, "YoutubeButton", s, "OnMoveVelrovoYoutube");
        Ui.Button(t, "CloseButton", s, "OnClickCloseSetting");
        s.debugButtonGroup = Ui.Node(t, "DebugButtonGroup", false);

        s.languageTypeSelect = Ui.Node(t, "LanguageTypeSelect", false);
        s.languageTypeGrid = Ui.List(s.languageTypeSelect.transform, "ScrollView", out s.languageTypeScrollView);
        Ui.Button(s.languageTypeSelect.transform, "CloseButton", s, "OnCloseLanguageTypeSelect");
        // Resources.Load returns null when nothing is at that path, which would leave the prefab
        // field null.
        s.languageTypeSelectButtonPrefab = Resources.Load<GameObject>("Prefabs/UI/LanguageTypeSelectButton");

        // The GDPR controller comes from the intro scene's builder. It is placed under the
        // settings node and given the lobby's shared loading panel.
        s.gdprController = IntroScene.Gdpr(t, loadingTopPanel);
        return s;
    }
}
