using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs a stage or a match in the map scene: flow state, HUD, wind, results and the packets of a
/// match. Common.InGmaeManager points at it while it lives.
/// </summary>
public class InGameManager : MonoBehaviour
{
    public InGameFlowState gameFlowState = InGameFlowState.Initilaize;

    public PlayerManager mainPlayer;
    /// <summary>
    /// The rival's rig in a match: the AI's, or player 2's in an offline battle.
    /// </summary>
    public PlayerManager rivalPlayer;
    public StageControllerBase stageController;

    /// <summary>
    /// The stage's wind; each shot takes it twice, less the bullet's resistance.
    /// </summary>
    public Vector3 windVector;
    /// <summary>
    /// Set by the gun when used-up special bullets were replaced by the default bullet.
    /// </summary>
    public bool isChangeDefaltBullet;

    public GameObject magzineInfoUI;
    public UIWidget bulletRemainCountGroup;
    public UIProgressBar remainScopeTimeGameZoomUI;
    public UIWidget warringAlertUI;

    public UIGrid leftButtonsGrid;
    public GameObject changeWeaponButton;
    public GameObject disableWindUseItemButton;
    public GameObject zoomUseItemButton;
    public GameObject exitButton;
    public GameObject loadingTopPanel;

    public GameObject tutorial_1_EquipRifle_Desc;
    public GameObject tutorial_2_Aim_Desc;
    public GameObject tutorial_3_Shot_Desc;

    public StageInfoTopInfoContainer stageInfoTopInfoContainer;
    public SingleModeTopInfoContainer singleModeTopInfoContainer;
    public MultiTurnBaseTopInfoContaier multiTurnBaseTopInfoContaier;
    public MultiResultController multiResultController;
    public GameObject hudGroup;
    public UILabel windLabel;
    public UILabel remainTimeLabel;
    public UILabel comboLabel;
    public UILabel noticeLabel;
    public GameObject finishEffect;
    /// <summary>
    /// Holds StateSprite, ScoreLabel, BestScoreLabel, MedalSprite, GoldLabel, ExpLabel and the
    /// confirm button.
    /// </summary>
    public GameObject resultPopup;

    private Vector3 stageWindVector;
    private bool isUseZoomItem;
    private bool isUseNoWindItem;
    private int bonusGold;
    private int bonusCash;

    void Awake()
    {
        Common.InGmaeManager = this;
    }

    /// <summary>
    /// Builds the stage from its prefab, sets up the player, the wind and the top info, plays the
    /// camera's entrance and hands the control to the player.
    /// </summary>
    IEnumerator Start()
    {
        StageData stageData = Common.nowStageData;
        GameObject stage = Instantiate(Common.ResourceLoad(ResourcePath.StageLevelDataPath + "/" + stageData.stagePrefName, FileType.prefab)) as GameObject;
        stageController = stage.GetComponent<StageControllerBase>();
        stageController.Initialize();
        if (stageController.isRandomStage && stageData.distEnd > 0)
        {
            stageController.minDist = stageData.distStart;
            stageController.maxDist = stageData.distEnd;
        }

        mainPlayer.userInfo = Common.mainUserInfo;
        mainPlayer.Initilaize();
        mainPlayer.ResetPlayer(stageData.limitBullet);
        rivalPlayer.gameObject.SetActive(IsMatch());
        if (IsMatch())
        {
            rivalPlayer.userInfo = Common.rivalUserInfo;
            rivalPlayer.Initilaize();
            rivalPlayer.ResetPlayer(stageData.limitBullet);
            Common.mainUserInfo.SetUserGold(-GameManager.Instance.multiStartNeedPrice, "MultiStart");
            ShowExitButton();
        }

        DrawWind();
        RefreshItemCount();
        InitializeTopInfo();
        remainTimeLabel.gameObject.SetActive(stageData.limitTime != 0);
        tutorial_1_EquipRifle_Desc.SetActive(IsTutorial());

        yield return StartCoroutine(mainPlayer.StartDirection());

        gameFlowState = InGameFlowState.Start;
        StartCoroutine(stageController.LogicUpdate());
        if (IsMatch())
        {
            StartCoroutine(StartMatch());
            yield break;
        }
        gameFlowState = InGameFlowState.Wait;
        mainPlayer.isPlayerControl = true;
    }

    /// <summary>
    /// The wind blows left or right with a power between the stage's limits.
    /// </summary>
    void DrawWind()
    {
        float windPower = Random.Range((float)Common.nowStageData.windMin, (float)Common.nowStageData.windMax);
        stageWindVector = windVector = new Vector3(Random.Range(0, 2) == 0 ? -windPower : windPower, 0f, 0f);
        RefreshWind();
    }

    void InitializeTopInfo()
    {
        GamePlayMode mode = GameManager.Instance.gamePlayMode;
        stageInfoTopInfoContainer.gameObject.SetActive(mode == GamePlayMode.Single_Stage);
        singleModeTopInfoContainer.gameObject.SetActive(mode == GamePlayMode.Single_Mode || mode == GamePlayMode.Single_Mini);
        multiTurnBaseTopInfoContaier.gameObject.SetActive(IsMatch());
        if (IsMatch())
        {
            multiTurnBaseTopInfoContaier.Initialize();
        }
        else if (mode == GamePlayMode.Single_Stage)
        {
            stageInfoTopInfoContainer.Initialize(string.Format(StringDatabase.GetString("UI_StageMission"), (int)Common.nowStageData.score0), Common.nowStageData.limitBullet);
        }
        else if (mode == GamePlayMode.Single_Mode)
        {
            singleModeTopInfoContainer.Initialize(Common.mainUserInfo.singleModeBestScore[Common.singleModeData.index]);
        }
        else if (mode == GamePlayMode.Single_Mini)
        {
            singleModeTopInfoContainer.InitializeMini(Common.nowStageData.limitBullet);
        }
    }

    /// <summary>
    /// The first stage of a new player teaches the raise, the aim and the shot.
    /// </summary>
    bool IsTutorial()
    {
        return GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage && Common.mainUserInfo.currentStageIndex == 0;
    }

    void Update()
    {
        if (gameFlowState == InGameFlowState.Initilaize || gameFlowState == InGameFlowState.End || gameFlowState == InGameFlowState.Network_End)
            return;

        PlayerManager player = CurrentPlayer();
        remainScopeTimeGameZoomUI.value = player.remainZoomTime / player.zoomTime;
        if (player.playerState == PlayerActionState.Wait)
        {
            remainScopeTimeGameZoomUI.gameObject.SetActive(false);
        }

        if (Common.nowStageData.limitTime != 0)
        {
            remainTimeLabel.text = Mathf.CeilToInt(Mathf.Max(stageController.remainTime, 0f)).ToString();
            warringAlertUI.gameObject.SetActive(stageController.remainTime < stageController.waringRemainTime && mainPlayer.playerState == PlayerActionState.Wait);
        }

        // A shot in flight finishes first; the time may run out while the player waits or aims.
        if (gameFlowState == InGameFlowState.Wait && stageController.isTimeOut && IsGameEnd())
        {
            StartCoroutine(EndGame());
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PopupDialogController popup = FindObjectOfType<PopupDialogController>();
            if (popup != null)
                popup.AndroidBackKey();
            else if (exitButton.activeInHierarchy)
                OnClickExit();
        }
    }

    void OnDestroy()
    {
        if (Common.InGmaeManager == this)
            Common.InGmaeManager = null;
    }

    /// <summary>
    /// Run by the bullet when it is fired: while it flies the player has no control.
    /// </summary>
    public IEnumerator SetGameState(InGameFlowState state)
    {
        gameFlowState = state;
        if (state == InGameFlowState.FlyBullet)
        {
            mainPlayer.isPlayerControl = false;
            rivalPlayer.isPlayerControl = false;
            multiTurnBaseTopInfoContaier.PauseTimmer();
        }
        yield break;
    }

    /// <summary>
    /// A bullet arrived: addScore is -1 for a miss, else the points hit; goldScore is a bonus hit.
    /// </summary>
    public void ReachedBullet(int addScore, GameObject bulletObject, int goldScore = 0)
    {
        gameFlowState = InGameFlowState.ReachedBullet;
        if (IsMatch())
        {
            ReachedMatchBullet(addScore, bulletObject);
            return;
        }
        GamePlayMode mode = GameManager.Instance.gamePlayMode;
        if (addScore > 0 || goldScore > 0)
        {
            if (addScore > 0)
            {
                stageController.currentScore += addScore;
                PlayShotVoice(addScore);
            }
            // The bonus layer of the board hit tells gold from cash.
            if (goldScore > 0 && bulletObject.GetComponent<BulletController>().beforeHitObject.layer == LayerMask.NameToLayer("BonusCash"))
                bonusCash += goldScore;
            else
                bonusGold += goldScore;

            mainPlayer.ComboCalc();
            if (mode == GamePlayMode.Single_Stage && addScore > 0)
                stageInfoTopInfoContainer.AddScore(addScore);
            else if (mode == GamePlayMode.Single_Mode)
                singleModeTopInfoContainer.AddScore(stageController.currentScore);
            else if (mode == GamePlayMode.Single_Mini)
                singleModeTopInfoContainer.AddScore(bonusGold);
        }
        else
        {
            mainPlayer.EndCombo();
            PlayShotVoice(addScore);
        }
        StartCoroutine(NextShot());
    }

    void PlayShotVoice(int addScore)
    {
        SoundManager.Instance.PlaySFX(addScore <= 0 ? "voice_missshot" : addScore < 10 ? "voice_" + addScore : "voice_high_" + Mathf.Min(addScore - 10, 5));
    }

    /// <summary>
    /// After the bullet camera has shown the hit: the end, or the player's next shot with the
    /// items' effects over and a used-up special bullet replaced.
    /// </summary>
    IEnumerator NextShot()
    {
        yield return new WaitForSeconds(1.8f);
        if (IsMatch())
        {
            CurrentPlayer().SetWaitPosition();
            NextTurn();
            yield break;
        }
        if (IsGameEnd())
        {
            StartCoroutine(EndGame());
            yield break;
        }

        mainPlayer.SetWaitPosition();
        if (stageController.CheckNextTarget())
        {
            StartCoroutine(stageController.GoNextTarget());
        }
        if (isUseNoWindItem)
        {
            isUseNoWindItem = false;
            windVector = stageWindVector;
            RefreshWind();
        }
        if (isUseZoomItem)
        {
            isUseZoomItem = false;
            mainPlayer.equipGunController.ChangeScope(Common.mainUserInfo.currentScopeIndex);
        }
        if (isChangeDefaltBullet)
        {
            isChangeDefaltBullet = false;
            mainPlayer.equipGunController.ChangeBullet(Common.mainUserInfo.currentBulletIndex);
            ShowNotice("UI_DefaultBulletEquipped");
        }
        tutorial_1_EquipRifle_Desc.SetActive(IsTutorial());
        ShowExitButton();
        gameFlowState = InGameFlowState.Wait;
        mainPlayer.isPlayerControl = true;
    }

    /// <summary>
    /// A stage ends by its controller's rule; the time race and the mini game when the time or
    /// the bullets run out.
    /// </summary>
    bool IsGameEnd()
    {
        if (GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage)
            return stageController.CheckEndGame(stageController.isTimeOut);

        if (stageController.isTimeOut || mainPlayer.equipGunController.remainBulletCount <= 0)
        {
            stageController.stageEndState = StageEndState.Success;
            return true;
        }
        return false;
    }

    IEnumerator EndGame()
    {
        gameFlowState = InGameFlowState.End;
        mainPlayer.isPlayerControl = false;
        stageController.isRemainTimeStop = true;
        stageController.AllStopMoveTarget(true);
        mainPlayer.SetWaitPosition();
        hudGroup.SetActive(false);
        finishEffect.SetActive(true);

        // The finish banner plays for a second; its end shows the result.
        yield return new WaitForSeconds(1f);
        OnForceEndProcess();
    }

    /// <summary>
    /// Ends the finish banner (also from its animation event) and shows the result.
    /// </summary>
    public void OnForceEndProcess()
    {
        if (gameFlowState != InGameFlowState.End || resultPopup.activeSelf)
            return;

        finishEffect.SetActive(false);
        ShowResult();
    }

    /// <summary>
    /// A stage pays its medal's gold, and its exp when it was not cleared before, keeps the best
    /// medal and opens the next stage; the time race keeps its best score; the mini game pays the
    /// bonus it hit. The player is saved, and a level-up offers what it unlocked.
    /// </summary>
    void ShowResult()
    {
        UserInfo user = Common.mainUserInfo;
        StageData stageData = Common.nowStageData;
        int score = stageController.currentScore;
        int gold = bonusGold;
        int exp = 0;
        int level = user.level;
        Transform result = resultPopup.transform;
        result.Find("MedalSprite").gameObject.SetActive(false);
        result.Find("BestScoreLabel").gameObject.SetActive(false);

        if (GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage && stageController.stageEndState == StageEndState.Success)
        {
            int index = stageData.index;
            MedalType medal = GetMedal(stageData, score);
            gold = medal == MedalType.GoldMedal ? stageData.rewardGold2 : medal == MedalType.SilverMedal ? stageData.rewardGold1 : stageData.rewardGold0;
            if (user.currentStageIndex <= index)
                exp = stageData.rewardExp;
            if (user.currentMedalTypes[index] == MedalType.Size || user.currentMedalTypes[index] < medal)
                user.currentMedalTypes[index] = medal;
            if (user.currentStageIndex == index)
                user.currentStageIndex = index + 1;

            result.Find("MedalSprite").GetComponent<UISprite>().spriteName = medal.ToString();
            result.Find("MedalSprite").gameObject.SetActive(true);
        }
        else if (GameManager.Instance.gamePlayMode == GamePlayMode.Single_Mode)
        {
            int index = Common.singleModeData.index;
            user.singleModeBestScore[index] = Mathf.Max(user.singleModeBestScore[index], score);
            result.Find("BestScoreLabel").GetComponent<UILabel>().text = user.singleModeBestScore[index].ToString("#,0");
            result.Find("BestScoreLabel").gameObject.SetActive(true);
        }

        user.gold = user.gold + gold;
        user.cash = user.cash + bonusCash;
        AddExp(user, exp);
        user.SaveData();

        result.Find("StateSprite").GetComponent<UISprite>().spriteName = stageController.stageEndState.ToString();
        result.Find("ScoreLabel").GetComponent<UILabel>().text = score.ToString("#,0");
        result.Find("GoldLabel").GetComponent<UILabel>().text = gold.ToString("+#,0");
        result.Find("ExpLabel").GetComponent<UILabel>().text = exp.ToString("+#,0");
        resultPopup.SetActive(true);

        if (user.level > level && !MoveOpenMenuManager.Instance.CheckOpenMenu() && MoveOpenMenuManager.Instance.CheckOpenItem())
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_ItemOpenTitle"), StringDatabase.GetString("UI_ItemOpenDesc"), PopupType.MB_OKCancle, MoveOpenMenuManager.Instance.gameObject, "OnMoveItemOpenMenu", "");
        }
    }

    /// <summary>
    /// Bronze from score0, silver from score1, gold from score2; MedalType.Size below score0.
    /// </summary>
    public static MedalType GetMedal(StageData stageData, int score)
    {
        if (score >= stageData.score2)
            return MedalType.GoldMedal;
        if (score >= stageData.score1)
            return MedalType.SilverMedal;
        if (score >= stageData.score0)
            return MedalType.BronzeMedal;
        return MedalType.Size;
    }

    /// <summary>
    /// Adds exp and raises the level while the total reaches the next level's exp (LevelData).
    /// </summary>
    public static void AddExp(UserInfo user, int exp)
    {
        user.expValue = user.expValue + exp;
        GameDataBase data = GameDataBase.GetInstance();
        while (!data.IsMaxLevel(user.level) && user.expValue >= data.levelDatase[user.level + 1].exp)
        {
            user.level = user.level + 1;
        }
    }

    public void RefrashComboCount(int comboCount, bool flag)
    {
        comboLabel.text = string.Format(StringDatabase.GetString("UI_Combo"), comboCount);
        comboLabel.gameObject.SetActive(comboCount > 1);
        UIHelper.ResetForwardTweener(comboLabel.gameObject);
    }

    public void DisComboCount()
    {
        comboLabel.gameObject.SetActive(false);
    }

    public void RefreshBulletRemainCount()
    {
        string remain = mainPlayer.equipGunController.remainBulletCount.ToString();
        magzineInfoUI.transform.Find("nowBullet").GetComponent<UILabel>().text = remain;
        stageInfoTopInfoContainer.remainBulletLabel.text = remain;
        singleModeTopInfoContainer.remainBulletLabel.text = remain;
        bulletRemainCountGroup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Warns when the rifle cannot take another shot's wear: it wants a repair in the shop.
    /// </summary>
    public void CheckWeaponRepairAlert()
    {
        RifleData rifle = Common.mainUserInfo.GetEquipRifleData();
        if (rifle.useDurability > 0 && Common.mainUserInfo.riffleDurability[Common.mainUserInfo.currentRiffleIndex] < rifle.useDurability)
        {
            ShowNotice("UI_RifleRepairAlert");
        }
    }

    void ShowNotice(string key)
    {
        noticeLabel.text = StringDatabase.GetString(key);
        noticeLabel.gameObject.SetActive(true);
    }

    void RefreshWind()
    {
        string power = windVector.magnitude.ToString("0.0#", CultureInfo.InvariantCulture);
        windLabel.text = windVector.x < 0f ? "< " + power : windVector.x > 0f ? power + " >" : power;
    }

    void RefreshItemCount()
    {
        zoomUseItemButton.transform.Find("CountLabel").GetComponent<UILabel>().text = Common.mainUserInfo.zoomItemCount.ToString();
        disableWindUseItemButton.transform.Find("CountLabel").GetComponent<UILabel>().text = Common.mainUserInfo.noWindItemCount.ToString();
    }

    /// <summary>
    /// The zoom item halves the sight's field of view for the next shot.
    /// </summary>
    public void OnUseZoomItem()
    {
        if (isUseZoomItem || Common.mainUserInfo.zoomItemCount <= 0)
            return;

        Common.mainUserInfo.zoomItemCount--;
        Common.mainUserInfo.SaveData();
        isUseZoomItem = true;
        mainPlayer.equipGunController.sightCamera.fieldOfView *= 0.5f;
        RefreshItemCount();
    }

    /// <summary>
    /// The no-wind item calms the wind for the next shot.
    /// </summary>
    public void OnUseNoWindItem()
    {
        if (isUseNoWindItem || Common.mainUserInfo.noWindItemCount <= 0)
            return;

        Common.mainUserInfo.noWindItemCount--;
        Common.mainUserInfo.SaveData();
        isUseNoWindItem = true;
        windVector = Vector3.zero;
        RefreshWind();
        RefreshItemCount();
    }

    /// <summary>
    /// Takes up the next owned rifle.
    /// </summary>
    public void OnChangeWeapon()
    {
        UserInfo user = Common.mainUserInfo;
        int count = GameDataBase.GetInstance().rifleDatase.Count;
        for (int i = 1; i < count; i++)
        {
            int index = (user.currentRiffleIndex + i) % count;
            if (user.riffleDurability[index] > -1)
            {
                mainPlayer.equipGunController.ChangeRifle(index);
                user.SaveData();
                SendChangeWeapon();
                CheckWeaponRepairAlert();
                return;
            }
        }
    }

    /// <summary>
    /// Pauses the stage and asks whether to leave it; leaving pays nothing.
    /// </summary>
    public void OnClickExit()
    {
        PauseGame(true);
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_InGameExitDesc"), PopupType.MB_OKCancle, gameObject, "OnResultConfirm", "OnCancelExit");
    }

    public void OnCancelExit()
    {
        PauseGame(false);
    }

    void PauseGame(bool isPause)
    {
        stageController.isRemainTimeStop = isPause;
        stageController.AllStopMoveTarget(isPause);
        CurrentPlayer().isPlayerControl = !isPause;
    }

    /// <summary>
    /// Leaves the result for the lobby.
    /// </summary>
    public void OnResultConfirm()
    {
        if (IsMatch())
        {
            if (NetworkManager.Instance.isConnected)
                NetworkManager.Instance.LeaveRoom();
            NetworkManager.Instance.ResetBattleInfo();
        }
        SceneManager.LoadScene("1_Lobby");
    }

    public void SendEquipWeapon()
    {
        Packet_EquipWeapon packet = new Packet_EquipWeapon();
        packet.header = PacketHeader.EquipWeapon.ToString();
        NetworkManager.Instance.SendPacket(packet);
    }

    public void SendEquipWeaponCancel()
    {
        Packet_EquipWeaponCancel packet = new Packet_EquipWeaponCancel();
        packet.header = PacketHeader.EquipWeaponCancel.ToString();
        NetworkManager.Instance.SendPacket(packet);
    }

    public void SendMoveAim(Vector3 eulerAngles)
    {
        Packet_MoveAim packet = new Packet_MoveAim();
        packet.header = PacketHeader.MoveAim.ToString();
        packet.rotX = eulerAngles.x.ToString(CultureInfo.InvariantCulture);
        packet.rotY = eulerAngles.y.ToString(CultureInfo.InvariantCulture);
        packet.rotZ = eulerAngles.z.ToString(CultureInfo.InvariantCulture);
        NetworkManager.Instance.SendPacket(packet);
    }

    /// <summary>
    /// Tells the rival the player's equipment.
    /// </summary>
    public void SendChangeWeapon()
    {
        Packet_ChangeWeapon packet = new Packet_ChangeWeapon();
        packet.header = PacketHeader.ChangeWeapon.ToString();
        packet.rifleIndex = Common.mainUserInfo.currentRiffleIndex;
        packet.scopeIndex = Common.mainUserInfo.currentScopeIndex;
        packet.bulletIndex = Common.mainUserInfo.currentBulletIndex;
        packet.armIndex = Common.mainUserInfo.currentArmIndex;
        NetworkManager.Instance.SendPacket(packet);
    }

    void ShowExitButton()
    {
        exitButton.SetActive(!NetworkManager.Instance.isConnected && !MultiAIManager.Instance.isMultiAIStart);
    }

    bool IsMatch()
    {
        return GameManager.Instance.gamePlayMode >= GamePlayMode.Multi_1 && GameManager.Instance.gamePlayMode <= GamePlayMode.OfflineBattle;
    }

    /// <summary>
    /// The player whose turn it is: in a match the rival on its turns, else the player.
    /// </summary>
    PlayerManager CurrentPlayer()
    {
        return IsMatch() && !NetworkManager.Instance.isMyTurn ? rivalPlayer : mainPlayer;
    }

    /// <summary>
    /// Waits for the rival's scene (the AI and player 2 are there at once), then starts the first
    /// turn.
    /// </summary>
    IEnumerator StartMatch()
    {
        gameFlowState = InGameFlowState.Network_Wait;
        NetworkManager.Instance.SendLoadingCompelte();
        while (!NetworkManager.Instance.isRivalLoadingComplete)
        {
            yield return null;
        }

        NetworkManager.Instance.isMatchStarted = true;
        StartTurn();
    }

    /// <summary>
    /// A turn: new wind, the set or the shoot-off shown, the timer from full (none offline), and
    /// the view and the control to the player whose turn it is.
    /// </summary>
    void StartTurn()
    {
        NetworkManager network = NetworkManager.Instance;
        gameFlowState = InGameFlowState.Network_TurnStart;
        DrawWind();
        multiTurnBaseTopInfoContaier.setLabel.text = multiTurnBaseTopInfoContaier.offlineBattleSetLabel.text = network.isDeathMatch ? StringDatabase.GetString("UI_ShootOff") : string.Format(StringDatabase.GetString("UI_MultiSet"), network.setTurn + 1);
        multiTurnBaseTopInfoContaier.ResetTimmer(network.isMyTurn);
        if (GameManager.Instance.gamePlayMode != GamePlayMode.OfflineBattle)
        {
            multiTurnBaseTopInfoContaier.StartTimmer();
        }
        ShowExitButton();
        mainPlayer.playerCamera.enabled = network.isMyTurn;
        rivalPlayer.playerCamera.enabled = !network.isMyTurn;

        gameFlowState = InGameFlowState.Wait;
        mainPlayer.isPlayerControl = network.isMyTurn;
        rivalPlayer.isPlayerControl = !network.isMyTurn;
    }

    /// <summary>
    /// The turn timer ran out: the turn passes without a shot (a miss in the shoot-off).
    /// </summary>
    public void OnTurnTimeOut()
    {
        if (gameFlowState != InGameFlowState.Wait)
            return;

        gameFlowState = InGameFlowState.Network_TurnTimeOut;
        PlayerManager player = CurrentPlayer();
        player.isPlayerControl = false;
        player.SetWaitPosition();
        RecordShot(-1, null);
        // After the timer's step, which stops the timer once it has sent this message.
        Invoke("NextTurn", 0f);
    }

    void ReachedMatchBullet(int addScore, GameObject bulletObject)
    {
        PlayShotVoice(addScore);
        RecordShot(addScore, bulletObject == null ? null : bulletObject.GetComponent<BulletController>());
        // The AI keeps pace with the player's last shot.
        if (NetworkManager.Instance.isMyTurn)
        {
            MultiAIManager.Instance.mybeforScore = Mathf.Max(addScore, 0);
        }
        StartCoroutine(NextShot());
    }

    /// <summary>
    /// Scores a shot (-1 a miss) to the player whose turn it is: its points to the set, or in the
    /// shoot-off its distance from the 12-point centre.
    /// </summary>
    void RecordShot(int addScore, BulletController bullet)
    {
        NetworkManager network = NetworkManager.Instance;
        bool isMine = network.isMyTurn;
        int score = Mathf.Max(addScore, 0);
        if (network.isDeathMatch)
        {
            Transform centre = stageController.transform.Find((isMine ? "NormalCircleTarget" : "NormalCircleTarget_Rival") + "/TargetCore/12");
            float dist = addScore > 0 && bullet != null ? GetShootOffDistance(bullet.hittedPosition, centre.position) : float.MaxValue;
            if (isMine)
                network.mainPlayerDMDist = dist;
            else
                network.rivalPlayerDMDist = dist;
            multiTurnBaseTopInfoContaier.SetShootOffValue(isMine, dist);
        }
        else if (isMine)
        {
            network.myScore += score;
            multiTurnBaseTopInfoContaier.ResetScore(true, network.myScore);
        }
        else
        {
            network.rivalScore += score;
            multiTurnBaseTopInfoContaier.ResetScore(false, network.rivalScore);
        }
    }

    /// <summary>
    /// The turn passes. After the set's rounds the set is decided and shown as trophies, then the
    /// match; even sets go to the shoot-off, shot again while it is even.
    /// </summary>
    void NextTurn()
    {
        NetworkManager network = NetworkManager.Instance;
        network.turnCount += 0.5f;
        network.isMyTurn = !network.isMyTurn;
        if (network.turnCount < (network.isDeathMatch ? 1 : Common.multiSetTurnCount))
        {
            StartTurn();
            return;
        }

        network.turnCount = 0;
        int winner;
        if (network.isDeathMatch)
        {
            winner = GetShootOffWinner(network.mainPlayerDMDist, network.rivalPlayerDMDist);
        }
        else
        {
            int setWinner = GetSetWinner(network.myScore, network.rivalScore);
            network.turnWinInfo[network.setTurn] = setWinner;
            multiTurnBaseTopInfoContaier.playerInfos[0].SetWinTrophy(setWinner != 1);
            multiTurnBaseTopInfoContaier.playerInfos[1].SetWinTrophy(setWinner != 0);
            network.setTurn++;
            network.ResetScore();
            multiTurnBaseTopInfoContaier.ResetScore(true, 0);
            multiTurnBaseTopInfoContaier.ResetScore(false, 0);
            winner = GetMatchWinner(network.turnWinInfo);
            network.isDeathMatch = winner == 2;
        }

        if (winner == 0 || winner == 1)
        {
            StartCoroutine(EndMatch(winner == 0));
        }
        else
        {
            StartTurn();
        }
    }

    /// <summary>
    /// The match is over: the winning player is paid the prize (nothing offline) and the result
    /// plays; its close button leads back to the lobby.
    /// </summary>
    IEnumerator EndMatch(bool isMyWin)
    {
        gameFlowState = InGameFlowState.Network_End;
        mainPlayer.isPlayerControl = false;
        rivalPlayer.isPlayerControl = false;
        multiTurnBaseTopInfoContaier.PauseTimmer();
        NetworkManager.Instance.isMyWin = isMyWin;
        if (isMyWin)
        {
            Common.mainUserInfo.SetUserGold(GameManager.Instance.multiWinPrice, "MultiWin");
        }

        hudGroup.SetActive(false);
        multiTurnBaseTopInfoContaier.gameObject.SetActive(false);
        multiResultController.gameObject.SetActive(true);
        if (GameManager.Instance.gamePlayMode == GamePlayMode.OfflineBattle)
            yield return StartCoroutine(multiResultController.ShowResultOfflineBattle(isMyWin, NetworkManager.Instance.turnWinInfo));
        else
            yield return StartCoroutine(multiResultController.ShowResult(isMyWin, NetworkManager.Instance.turnWinInfo));
        multiResultController.CloseButton.SetActive(true);
    }

    /// <summary>
    /// 0 when the player's set score is higher, 1 when the rival's, 2 for an even set (a trophy
    /// each).
    /// </summary>
    public static int GetSetWinner(int myScore, int rivalScore)
    {
        return myScore > rivalScore ? 0 : myScore < rivalScore ? 1 : 2;
    }

    /// <summary>
    /// From the sets so far (-1 not played): 0 or 1 once that player's sets won can no longer be
    /// caught up, 2 when all are played and even (the shoot-off), else -1.
    /// </summary>
    public static int GetMatchWinner(int[] turnWinInfo)
    {
        int myWins = 0;
        int rivalWins = 0;
        int remainSets = 0;
        foreach (int setWinner in turnWinInfo)
        {
            if (setWinner == 0)
                myWins++;
            else if (setWinner == 1)
                rivalWins++;
            else if (setWinner == -1)
                remainSets++;
        }

        if (Mathf.Abs(myWins - rivalWins) > remainSets)
            return myWins > rivalWins ? 0 : 1;
        return remainSets == 0 ? 2 : -1;
    }

    /// <summary>
    /// The shoot-off goes to the shot nearer the centre; -1 when both are as near (both missed).
    /// </summary>
    public static int GetShootOffWinner(float mainDist, float rivalDist)
    {
        return mainDist < rivalDist ? 0 : rivalDist < mainDist ? 1 : -1;
    }

    /// <summary>
    /// A hit's distance in cm from the centre, across the target's face.
    /// </summary>
    public static float GetShootOffDistance(Vector3 hitPosition, Vector3 centre)
    {
        Vector3 offset = hitPosition - centre;
        offset.z = 0f;
        return offset.magnitude * 100f;
    }
}
