/*
 * Registers one shared builder for the three map scenes and builds their in-game scaffolding.
 * Build creates the InGameManager first, then two player rigs that share one bullet-follow camera.
 * It then makes a UI Root whose HUD, top info, match views and result popup are all assigned back
 * onto the manager. Player lays out each rig from Pose nodes at fixed local offsets and nests the
 * sniper gun under the wait pose.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The map scenes the lobby loads for a stage or a match (InDoorStadiumMap, OutDoorStadiumMap,
/// NightCityMap): the InGameManager with its HUD, top info and result, the player rig and the
/// rival's for a match. The stage itself comes from its prefab.
/// </summary>
public static class MapScenes
{
    public static void Register()
    {
        // All three names map to the same Build, so this code builds those scenes identically.
        foreach (string map in new[] { "InDoorStadiumMap", "OutDoorStadiumMap", "NightCityMap" })
        {
            Host.AddScene(map, Build);
        }
    }

    static void Build()
    {
        InGameManager manager = Ui.Add<InGameManager>(null, "InGameManager");
        // A single bullet camera is created here and passed into both Player calls, so the main
        // and rival rigs hold the same FollowCamera.
        FollowCamera bulletCamera = Ui.Add<FollowCamera>(null, "BulletFollowCamera", false);
        bulletCamera.viewDist = new Vector3(0f, 0.2f, -1f);
        manager.mainPlayer = Player("Player", Vector3.zero, bulletCamera);
        // The rival stands before its own target, 6 to the right.
        manager.rivalPlayer = Player("RivalPlayer", new Vector3(6f, 0f, 0f), bulletCamera);
        // Hud, TopInfo and MatchViews.Build all add their nodes under this one root and store them
        // on the manager.
        Transform root = Ui.Add<UIRoot>(null, "UI Root").transform;
        Hud(manager, root);
        TopInfo(manager, root);
        // MatchViews also wires the match result's close button to OnResultConfirm, the same
        // handler that the ResultConfirmButton below uses.
        MatchViews.Build(manager, root);

        manager.finishEffect = Ui.Sprite(root, "FinishEffect", false).gameObject;
        manager.resultPopup = Ui.Node(root, "ResultPopup", false);
        Transform result = manager.resultPopup.transform;
        Ui.Sprite(result, "StateSprite");
        foreach (string label in new[] { "ScoreLabel", "BestScoreLabel", "GoldLabel", "ExpLabel" })
        {
            Ui.Label(result, label);
        }
        Ui.Sprite(result, "MedalSprite");
        Ui.Button(result, "ResultConfirmButton", manager, "OnResultConfirm");
        manager.loadingTopPanel = Ui.Node(root, "LoadingTopPanel", false);
    }

    // A player facing +z: its camera, the gun carried between the wait and equip poses, the muzzle
    // on the aim line, and the bullet camera both players share.
    static PlayerManager Player(string name, Vector3 position, FollowCamera bulletCamera)
    {
        PlayerManager player = Ui.Add<PlayerManager>(null, name);
        Transform t = player.transform;
        t.position = position;
        player.playerCamera = Ui.Add<Camera>(t, "PlayerCamera");
        // MotionBlur comes from the Unity standard assets image effects imported above.
        player.playerCamera.gameObject.AddComponent<MotionBlur>();
        // Pose offsets are local, so they follow the player. The main rig's start camera ends up
        // at (0, 1, -3) in world space and the rival's at (6, 1, -3).
        player.startPlayerCameraPosition = Pose(t, "StartCameraPosition", new Vector3(0f, 1f, -3f));
        player.startPlayerReadyPosition = Pose(t, "ReadyCameraPosition", Vector3.zero);
        player.waitPosition = Pose(t, "WaitPosition", new Vector3(0.3f, -0.5f, 0.3f));
        player.equipPosition = Pose(t, "EquipPosition", new Vector3(0f, -0.1f, 0.4f));
        player.shootPosition = Pose(t, "ShootPosition", Vector3.zero);

        // The gun is parented to the wait pose, so it starts at (0.3, -0.5, 0.3) from the player.
        // Its own points below are offsets from the gun.
        GunBaseController gun = Ui.Add<SniperGunController>(player.waitPosition, "Gun");
        // The gun's player and playerManager fields both receive the same PlayerManager.
        gun.player = gun.playerManager = player;
        gun.playerCamera = player.playerCamera;
        gun.sightCamera = Ui.Add<Camera>(gun.transform, "SightCamera");
        gun.riflePoint = Pose(gun.transform, "RiflePoint", Vector3.zero);
        gun.scopePoint = Pose(gun.transform, "ScopePoint", new Vector3(0f, 0.1f, 0f));
        gun.armPoint = Pose(gun.transform, "ArmPoint", new Vector3(0f, -0.1f, -0.2f));
        player.equipGunController = gun;

        player.bulletFollowCamera = bulletCamera;
        return player;
    }

    /// <summary>
    /// The node is parented first and only then given its localPosition, so the position is
    /// relative to the parent, not a world point.
    /// </summary>
    static Transform Pose(Transform parent, string name, Vector3 position)
    {
        Transform t = Ui.Node(parent, name).transform;
        t.localPosition = position;
        return t;
    }

    static void Hud(InGameManager manager, Transform root)
    {
        manager.hudGroup = Ui.Node(root, "HUD");
        Transform hud = manager.hudGroup.transform;
        // The three item buttons are children of this UIGrid, which lays them out. Only the two
        // item buttons get a CountLabel.
        manager.leftButtonsGrid = Ui.Add<UIGrid>(hud, "LeftButtons");
        Transform left = manager.leftButtonsGrid.transform;
        manager.changeWeaponButton = Ui.Button(left, "ChangeWeaponButton", manager, "OnChangeWeapon", false, false).gameObject;
        manager.disableWindUseItemButton = Ui.Button(left, "NoWindItemButton", manager, "OnUseNoWindItem", false, false).gameObject;
        Ui.Label(manager.disableWindUseItemButton.transform, "CountLabel");
        manager.zoomUseItemButton = Ui.Button(left, "ZoomItemButton", manager, "OnUseZoomItem", false, false).gameObject;
        Ui.Label(manager.zoomUseItemButton.transform, "CountLabel");
        manager.exitButton = Ui.Button(hud, "ExitButton", manager, "OnClickExit").gameObject;

        manager.bulletRemainCountGroup = Ui.Add<UIWidget>(hud, "BulletRemainCountGroup");
        // The magazine info node sits inside the bullet count widget, so hiding that group hides
        // the nowBullet label too.
        manager.magzineInfoUI = Ui.Node(manager.bulletRemainCountGroup.transform, "MagazineInfo");
        Ui.Label(manager.magzineInfoUI.transform, "nowBullet");
        manager.remainScopeTimeGameZoomUI = Ui.Add<UIProgressBar>(hud, "ScopeTimeBar", false);
        manager.warringAlertUI = Ui.Sprite(hud, "WarningAlert", false);
        manager.windLabel = Ui.Label(hud, "WindLabel");
        manager.remainTimeLabel = Ui.Label(hud, "RemainTimeLabel");
        manager.comboLabel = Ui.Label(hud, "ComboLabel", false);
        manager.noticeLabel = Ui.Label(hud, "NoticeLabel", false);
        manager.noticeLabel.gameObject.AddComponent<AutoDeactive>().delayTime = 2f;

        // The hints are art: a sprite each.
        manager.tutorial_1_EquipRifle_Desc = Ui.Sprite(hud, "Tutorial_1_EquipRifle_Desc", false).gameObject;
        manager.tutorial_2_Aim_Desc = Ui.Sprite(hud, "Tutorial_2_Aim_Desc", false).gameObject;
        manager.tutorial_3_Shot_Desc = Ui.Sprite(hud, "Tutorial_3_Shot_Desc", false).gameObject;
    }

    static void TopInfo(InGameManager manager, Transform root)
    {
        // Both top infos are built on every map and both are stored on the manager. The stage one
        // holds the mission, bullet count and score gage, while the single-mode one holds a
        // SingleMode group and a MiniGame group.
        StageInfoTopInfoContainer stage = Ui.Add<StageInfoTopInfoContainer>(root, "StageInfoTopInfo", false);
        manager.stageInfoTopInfoContainer = stage;
        stage.missionLabel = Ui.Label(stage.transform, "MissionLabel");
        stage.remainBulletLabel = Ui.Label(stage.transform, "RemainBulletLabel");
        ScoreGageContainer gage = Ui.Add<ScoreGageContainer>(stage.transform, "ScoreGage");
        stage.scoreGageContainer = gage;
        gage.scoreLabel = Ui.Label(gage.transform, "ScoreLabel");
        gage.scoreProgress = Ui.Add<UIProgressBar>(gage.transform, "ScoreProgress");
        // The bar's background is a child widget fixed at 400 wide, and the three star nodes sit
        // alongside it on the gage.
        gage.scoreProgress.backgroundWidget = Ui.Add<UIWidget>(gage.scoreProgress.transform, "Background");
        gage.scoreProgress.backgroundWidget.width = 400;
        gage.oneStar = Star(gage.transform, "OneStar");
        gage.twoStar = Star(gage.transform, "TwoStar");
        gage.threeStar = Star(gage.transform, "ThreeStar");

        SingleModeTopInfoContainer single = Ui.Add<SingleModeTopInfoContainer>(root, "SingleModeTopInfo", false);
        manager.singleModeTopInfoContainer = single;
        single.singleMode = Ui.Node(single.transform, "SingleMode");
        single.bestScoreLabel = Ui.Label(single.singleMode.transform, "BestScoreLabel");
        single.nowScoreLabel = Ui.Label(single.singleMode.transform, "NowScoreLabel");
        // Each score label has a BG label as its child, so the backing moves and hides with the
        // number.
        Ui.Label(single.nowScoreLabel.transform, "BG");
        single.miniGame = Ui.Node(single.transform, "MiniGame");
        single.miniGameMowScoreLabel = Ui.Label(single.miniGame.transform, "MiniGameNowScoreLabel");
        Ui.Label(single.miniGameMowScoreLabel.transform, "BG");
        // This remaining-bullet label lives under MiniGame, apart from the stage top info's own
        // remainBulletLabel.
        single.remainBulletLabel = Ui.Label(single.miniGame.transform, "RemainBulletLabel");
    }

    /// <summary>
    /// Returns the wrapper node rather than the sprite, so the gage's star fields toggle the node
    /// that holds the Star sprite.
    /// </summary>
    static GameObject Star(Transform parent, string name)
    {
        GameObject star = Ui.Node(parent, name);
        Ui.Sprite(star.transform, "Star");
        return star;
    }
}
