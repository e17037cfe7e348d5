/*
 * Runs the lobby's online multiplayer panel. It labels each tier button with its prize and fees,
 * and blocks tiers by user level and gold. When a tier is chosen, it either runs login and cloud
 * save first or opens the waiting room and asks NetworkManager to join a room. After a room
 * connects, both clients exchange a random number to choose who starts, then their gear indices,
 * and a prize count-up hands off to the lobby to start the match. If no rival connects within
 * MultiAIManager's waiting time, Update switches to a local AI rival with random gear, while
 * isMatched and two timers decide which timeout applies; an offline two-player mode skips the
 * network entirely.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMobile;
using System;
using LitJson;
using Assets.Scripts.Util;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;

public class LobbyMultiViewContainer : MonoBehaviour {
    /// <summary>
    /// Tier buttons, indexed in step with Common.multiPrize and Common.multiPrizeRentalFee. Each
    /// needs children named PrizeLabel and OverseasGroup with EntryFeeLabel and RentalFeeLabel, or
    /// Find returns null and the OnEnable loop throws.
    /// </summary>
    public GameObject[] multiTypeButtons;
    /// <summary>
    /// The button last chosen. Its name is parsed as the tier number, and it is kept so the login
    /// and cloud-save callbacks can resume OnStartMultiPlay and so prize lookups after matching use
    /// the same tier.
    /// </summary>
    private GameObject selectedMultiModeObject;
    public GameObject waitRoomContainer;
    public UILabel roomStatusLabel;
    public GameObject leaveRoomButton;
    public UITexture player1_Icon;
    public UILabel player1_NameLabel;
    public UISprite player1_flag;
    public UITexture player2_Icon;
    public UILabel player2_NameLabel;
    public UISprite player2_flag;
    public GameObject player2_waitObjects;
    public GameObject player2_RollingSprite;
    public UILabel prizeLabel;
    public GameObject coinEffect;
    /// <summary>
    /// Seconds spent matched while the wait room is hidden; it is reset on match, leave and enable.
    /// </summary>
    private float multiInGameEnterWaitTimer = 0.0f;
    /// <summary>
    /// Seconds spent waiting for a human rival; once it passes MultiAIManager.multiAIWaitingTime an
    /// AI rival is used.
    /// </summary>
    private float WaitingAITimer = 0.0f;
    public UILabel multi_1_LimitedLabel;
    public UILabel multi_2_LimitedLabel;
    public UILabel multi_3_LimitedLabel;
    public UILabel multi_4_LimitedLabel;
    public UILabel multi_5_LimitedLabel;
    /// <summary>
    /// True once a rival is found, human or AI; it stops the AI wait timer in Update and enables
    /// the enter-game timeout.
    /// </summary>
    private bool isMatched = false;
    /// <summary>
    /// Timeout in seconds for multiInGameEnterWaitTimer, compared against Time.deltaTime sums.
    /// </summary>
    private int multiInGameEnterWaitingTime = 16;
    /// <summary>
    /// Tracks whether the looping search sound is playing, so SetFindRivalSound(true) does not
    /// start a second copy.
    /// </summary>
    private bool isFindRivalSound = false;
    /// <summary>
    /// Random number this client sent in the first-turn check; it is compared with the rival's
    /// number to choose who moves first.
    /// </summary>
    private int myFirstTurnCheckNum = 0;


    void Awake() {
    }

    void Start() {
    }

    void OnEnable() {
        // The entry fee is half the prize. The "#0%" format multiplies by 100, so a fee of 0.1
        // shows "10% OF PRIZE", and "#,###" shows 50000 with a group separator but shows 0 as an
        // empty string.
        for (int index = 0; index < multiTypeButtons.Length; ++index) {
            multiTypeButtons[index].transform.Find("PrizeLabel").GetComponent<UILabel>().text =
                Common.multiPrize[index].ToString("#,###");
            multiTypeButtons[index].transform.Find("OverseasGroup/EntryFeeLabel").GetComponent<UILabel>().text =
                (Common.multiPrize[index] / 2).ToString("#,###");
            multiTypeButtons[index].transform.Find("OverseasGroup/RentalFeeLabel").GetComponent<UILabel>().text =
                Common.multiPrizeRentalFee[index].ToString("#0%") + " OF PRIZE";
            multiTypeButtons[index].transform.Find("OverseasGroup").gameObject.SetActive(true);
        }

        waitRoomContainer.SetActive(false);
        roomStatusLabel.gameObject.SetActive(false);

        coinEffect.SetActive(false);

        // Shows a lock label with the required level on tiers the user has not reached. For
        // example, a requirement of 10 at level 7 shows "LV.10", while at level 10 the label hides
        // because the test is strictly greater.
        if (MoveOpenMenuManager.Instance.multi_1_LimitedData.level >
            Common.mainUserInfo.level) {
            multi_1_LimitedLabel.gameObject.SetActive(true);
            multi_1_LimitedLabel.text =
                "LV." + MoveOpenMenuManager.Instance.multi_1_LimitedData.level.ToString();
        }
        else {
            multi_1_LimitedLabel.gameObject.SetActive(false);
        }

        if (MoveOpenMenuManager.Instance.multi_2_LimitedData.level >
            Common.mainUserInfo.level) {
            multi_2_LimitedLabel.gameObject.SetActive(true);
            multi_2_LimitedLabel.text =
                "LV." + MoveOpenMenuManager.Instance.multi_2_LimitedData.level.ToString();
        }
        else {
            multi_2_LimitedLabel.gameObject.SetActive(false);
        }

        // The third requirement gates the third, fourth and fifth tier labels together, matching
        // the checks in OnStartMultiPlay for modes 5 to 7.
        if (MoveOpenMenuManager.Instance.multi_3_LimitedData.level >
            Common.mainUserInfo.level) {
            multi_3_LimitedLabel.gameObject.SetActive(true);
            multi_4_LimitedLabel.gameObject.SetActive(true);
            multi_5_LimitedLabel.gameObject.SetActive(true);
            multi_3_LimitedLabel.text =
                "LV." + MoveOpenMenuManager.Instance.multi_3_LimitedData.level.ToString();
            multi_4_LimitedLabel.text =
                "LV." + MoveOpenMenuManager.Instance.multi_3_LimitedData.level.ToString();
            multi_5_LimitedLabel.text =
                "LV." + MoveOpenMenuManager.Instance.multi_3_LimitedData.level.ToString();
        }
        else {
            multi_3_LimitedLabel.gameObject.SetActive(false);
            multi_4_LimitedLabel.gameObject.SetActive(false);
            multi_5_LimitedLabel.gameObject.SetActive(false);
        }

        // Clears the match flag so a match left over from the previous visit cannot start the
        // enter-game timeout.
        isMatched = false;

        multiInGameEnterWaitTimer = 0.0f;
    }

    void OnDisable() {
        // Stops the looping search sound when the panel hides, since it was started with looping
        // on.
        SetFindRivalSound(false);
    }

    /// <summary>
    /// The button name is a tier index, and adding 3 gives the GamePlayMode value passed to
    /// ConnectRoom, so name "0" maps to mode 3 and "4" to mode 7. The checks run in order: level
    /// lock, gold ceiling for the two lowest tiers, connectivity, game-services login, then entry
    /// price. Every failing check returns, and all but the level lock show a popup.
    /// </summary>
    public void OnStartMultiPlay(GameObject selected) {
        if ((int.Parse(selected.name) + 3) == 3 && MoveOpenMenuManager.Instance.multi_1_LimitedData.level >
            Common.mainUserInfo.level) {
            return;
        }

        if ((int.Parse(selected.name) + 3) == 4 && MoveOpenMenuManager.Instance.multi_2_LimitedData.level >
            Common.mainUserInfo.level) {
            return;
        }

        if ((int.Parse(selected.name) + 3) == 5 && MoveOpenMenuManager.Instance.multi_3_LimitedData.level >
            Common.mainUserInfo.level) {
            return;
        }

        if ((int.Parse(selected.name) + 3) == 6 && MoveOpenMenuManager.Instance.multi_3_LimitedData.level >
            Common.mainUserInfo.level) {
            return;
        }

        if ((int.Parse(selected.name) + 3) == 7 && MoveOpenMenuManager.Instance.multi_3_LimitedData.level >
            Common.mainUserInfo.level) {
            return;
        }

        // Runs before the gold and network checks, so even a rejected attempt clears the previous
        // battle info.
        NetworkManager.Instance.ResetBattleInfo();

        // The two lowest tiers have a gold ceiling: a user holding at least the limit gets a popup
        // and cannot enter. With a limit of 10,000, gold of 10,000 is rejected and 9,999 passes.
        if ((int.Parse(selected.name) + 3) == 3 && Common.multiEasyLimitCoin <= Common.mainUserInfo.gold) {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),
                string.Format(StringDatabase.GetString("UI_MultiPlayLimitCoin"),
                    FMUtil.FormatComma(Common.multiEasyLimitCoin)),
                PopupType.MB_OK, null, "", "", "", false);
            return;
        }

        if ((int.Parse(selected.name) + 3) == 4 && Common.multiNomalLimitCoin <= Common.mainUserInfo.gold) {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),
                string.Format(StringDatabase.GetString("UI_MultiPlayLimitCoin"),
                    FMUtil.FormatComma(Common.multiNomalLimitCoin)),
                PopupType.MB_OK, null, "", "", "", false);
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),
                StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"),
                PopupType.MB_OK, gameObject, "OnUnConnectInternetConfirm", "OnCancel", "", false);
            return;
        }

        // Stored before the login branch so EndCloudSaveStartMultiPlay can call back into this
        // method with the same button.
        selectedMultiModeObject = selected;
        // When not signed in, LoginCheck calls EndLoginCheck by name on this object. EndLoginCheck
        // continues only if services are initialized, running a cloud save and then re-entering
        // this method.
        if (!GameServices.IsInitialized()) {
            MainLobbyController._instance.loadingTopPanel.SetActive(true);
            LoginManager.Instance.LoginCheck(MainLobbyController._instance.loadingTopPanel, gameObject, "EndLoginCheck",
                true);
        }
        else {
            int needPrice =
                GameManager.Instance.GetMultiPlayBettingPrice(System.Convert.ToInt32(selected.name));
            
            // When gold is short of the stake, the popup offers OK and Cancel, with OnChargeButton
            // as its callback to open the gold shop.
            if (Common.mainUserInfo.gold < needPrice) {
                PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),
                    string.Format(StringDatabase.GetString("UI_MultiStartNeedPrice"),
                        FMUtil.FormatComma(needPrice)),
                    PopupType.MB_OKCancle,
                    gameObject, "OnChargeButton"
                    , "", "", false);
                return;
            }

            GameManager.Instance.MultiWinPrice(System.Convert.ToInt32(selected.name));
            coinEffect.SetActive(false);
            NetworkManager.Instance.rivalPlayerProvidedID = "";

            // Clears all search state before connecting, since this component may already have run
            // an earlier search or AI match.
            WaitingAITimer = 0.0f;
            MultiAIManager.Instance.isMultiAIStart = false;
            NetworkManager.Instance.ResetBattleInfo();

            isMatched = false;

            // These handlers are registered before ConnectRoom below, so they are in place for
            // whatever that call triggers.
            NetworkManager.Instance._OnDisconnectedRival = OnDisconnectedRival;
            NetworkManager.Instance._OnDisconnected = OnDisconnected;
            NetworkManager.Instance._OnRoomConnected = OnRoomConnected;
            NetworkManager.Instance._OnLoadedLocalUserIamage = OnLoadedLocalUserImage;
            NetworkManager.Instance._OnLoadedRivalIamage = OnLoadedRivalUserImage;
            NetworkManager.Instance.SetEventRecvFunction(PacketHeader.FirstStartCheckNo, OnRecvFirstStartCheckNO);
            NetworkManager.Instance.SetEventRecvFunction(PacketHeader.SendPlayerInfo, OnRecvPlayerInfo);

            leaveRoomButton.SetActive(true);

            // Falls back to the bundled blue icon; OnLoadedLocalUserImage swaps in the profile
            // texture when NetworkManager reports it loaded.
            if (null == NetworkManager.Instance.playerImage) {
                player1_Icon.mainTexture =
                    (Common.ResourceLoad("Graphics/Texture/man_icon_blue", FileType.prefab, true)) as Texture;
            }
            else {
                player1_Icon.mainTexture = NetworkManager.Instance.playerImage;
            }

            // Without a local user, both the display name and the provided id become "PLAYER_1".
            if (GameServices.LocalUser == null) {
                player1_NameLabel.text = NetworkManager.Instance.playerID = "PLAYER_1";
                NetworkManager.Instance.playerProvidedID = "PLAYER_1";
            }
            else {
                player1_NameLabel.text = NetworkManager.Instance.playerID =
                    GameServices.LocalUser.userName;
                NetworkManager.Instance.playerProvidedID = GameServices.LocalUser.id;
            }

            // The rival slot starts with the red placeholder, also stored in NetworkManager, and
            // shows no flag until the rival's country code arrives.
            NetworkManager.Instance.rivalPlayerImage = player2_Icon.mainTexture =
                (Common.ResourceLoad("Graphics/Texture/man_icon_red", FileType.prefab, true)) as Texture;
            player2_NameLabel.text = "";

            player1_flag.spriteName = CountryCodeDatabase.GetNationalFlagName(Common.mainUserInfo.countryCode);
            player2_flag.gameObject.SetActive(false);

            prizeLabel.text = Common.multiPrize[System.Convert.ToInt32(selected.name)].ToString("#,###");

            player2_RollingSprite.SetActive(true);
            player2_waitObjects.SetActive(true);

            // Joins a room for this tier's mode; the search loop and wait room then show while
            // Update counts toward the AI fallback.
            NetworkManager.Instance.ConnectRoom(
                (GamePlayMode)(System.Convert.ToInt32(selected.name) + 3));
            SetFindRivalSound(true);

            waitRoomContainer.SetActive(true);
        }
    }

    void OnLoadedLocalUserImage() {
        player1_Icon.gameObject.SetActive(false);
        player1_Icon.mainTexture =
            NetworkManager.Instance.playerImage;
        player1_Icon.gameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps the current texture if NetworkManager has no rival image, so the placeholder stays.
    /// </summary>
    void OnLoadedRivalUserImage() {
        player2_Icon.gameObject.SetActive(false);

        if (null != NetworkManager.Instance.rivalPlayerImage) {
            player2_Icon.mainTexture =
                NetworkManager.Instance.rivalPlayerImage;
        }

        player2_Icon.gameObject.SetActive(true);
    }

    void Update() {
        // Enter-game timeout: it runs only while matched with the wait room hidden, and after 16
        // seconds it leaves the room and clears the loading panel.
        if (gameObject.activeInHierarchy && !waitRoomContainer.activeInHierarchy && isMatched) {
            multiInGameEnterWaitTimer += Time.deltaTime;

            if (multiInGameEnterWaitTimer > multiInGameEnterWaitingTime) {
                OnLeaveRoom();
                multiInGameEnterWaitTimer = 0;

                if (MainLobbyController._instance.loadingTopPanel.activeInHierarchy) {
                    MainLobbyController._instance.loadingTopPanel.SetActive(false);
                }
            }
        }

        // AI fallback timer: it runs while the wait room shows, no rival is matched and no AI has
        // started. Setting isMultiAIStart before AIPlay stops this block from firing again.
        if (waitRoomContainer.activeInHierarchy && !MultiAIManager.Instance.isMultiAIStart && !isMatched) {
            WaitingAITimer += Time.deltaTime;

            if (WaitingAITimer > MultiAIManager.Instance.multiAIWaitingTime) {
                WaitingAITimer = 0;
                MultiAIManager.Instance.isMultiAIStart = true;

                AIPlay();
            }
        }
    }

    void OnRoomConnected(bool bSuccess) {
        // A failed connection changes nothing, so the wait room stays up and the AI timer keeps
        // counting.
        if (!bSuccess) {
            return;
        }

        // On success, both timers are zeroed and isMatched is set, which ends the AI wait in
        // Update.
        WaitingAITimer = 0.0f;
        multiInGameEnterWaitTimer = 0.0f;
        isMatched = true;
        MultiAIManager.Instance.isMultiAIStart = false;

        leaveRoomButton.SetActive(false);
        player2_waitObjects.SetActive(false);
        player2_RollingSprite.SetActive(false);

        SetFindRivalSound(false);

        // The rival is any connected participant whose id is not contained in this client's own
        // participant id; the test is a substring match, not equality.
        foreach (var participant in GameServices.RealTime.GetConnectedParticipants()) {
            Debug.LogError("[NetworkManager] " + participant.ToString());
            if (!NetworkManager.Instance.myParticipant.ParticipantId.Contains(participant.ParticipantId)) {
                NetworkManager.Instance.rivalPlayerParticipant = participant;
                NetworkManager.Instance.rivalPlayerID = participant.DisplayName;
                NetworkManager.Instance.rivalPlayerProvidedID = participant.ParticipantId;

                player2_NameLabel.text = NetworkManager.Instance.rivalPlayerID;

                if (null == NetworkManager.Instance.rivalPlayerImage) {
                    player2_Icon.mainTexture =
                        (Common.ResourceLoad("Graphics/Texture/man_icon_red", FileType.prefab, true)) as Texture;
                }
                else {
                    player2_Icon.mainTexture =
                        NetworkManager.Instance.rivalPlayerImage;
                }
            }
        }

        // The first-turn check is sent one second later, by method name through Invoke.
        Invoke("SendFirstCountryCode", 1f);
    }

    void SetFindRivalSound(bool isOn) {
        // Only starting is guarded; stopping always calls StopSFX, even when no loop is playing.
        if (isOn == true && isFindRivalSound == true)
            return;

        if (isOn)
            SoundManager.Instance.PlaySFX("sys_find_rival", 0, true);
        else
            SoundManager.Instance.StopSFX("sys_find_rival");

        isFindRivalSound = isOn;
    }

    /// <summary>
    /// Public so popups can call it by name. It sets the mode to GamePlayMode.Size and resets every
    /// search and match flag, so the next OnStartMultiPlay starts fresh.
    /// </summary>
    public void OnLeaveRoom() {
        NetworkManager.Instance.LeaveRoom();

        waitRoomContainer.SetActive(false);

        SetFindRivalSound(false);

        GameManager.Instance.gamePlayMode = GamePlayMode.Size;

        isMatched = false;
        WaitingAITimer = 0.0f;
        multiInGameEnterWaitTimer = 0.0f;
        MultiAIManager.Instance.isMultiAIStart = false;
    }

    /// <summary>
    /// Hides the wait room and shows a connection-closed popup whose callback is
    /// OnUnConnectInternetConfirm. Unlike OnLeaveRoom, it leaves isMatched and the timers as they
    /// are.
    /// </summary>
    void OnPlayerDisconnected() {
        waitRoomContainer.SetActive(false);

        SetFindRivalSound(false);

        GameManager.Instance.gamePlayMode = GamePlayMode.Size;

        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),
            StringDatabase.GetString("SYSTEM_MSG_ConnectionClosed"),
            PopupType.MB_OK, gameObject, "OnUnConnectInternetConfirm", "OnCancel", "", false);
    }

    /// <summary>
    /// The cloud-save step of the login path: the loading panel shows while CloudSaveManager saves,
    /// then EndCloudSave is called by name.
    /// </summary>
    public void StartCloudSave() {
        MainLobbyController._instance.loadingTopPanel.SetActive(true);
        CloudSaveManager.Instance.CloudSave(gameObject, "EndCloudSave", true);
    }

    /// <summary>
    /// The result text is not checked, so play resumes whatever the save reported.
    /// </summary>
    public void EndCloudSave(string endCloudSaveResultDesc) {
        MainLobbyController._instance.loadingTopPanel.SetActive(false);

        EndCloudSaveStartMultiPlay();
    }

    public void EndCloudSaveStartMultiPlay() {
        OnStartMultiPlay(selectedMultiModeObject);
    }

    /// <summary>
    /// LoginCheck callback; it either reports that game services could not connect or continues to
    /// the cloud save.
    /// </summary>
    public void EndLoginCheck() {
        if (!GameServices.IsInitialized()) {
            MainLobbyController._instance.loadingTopPanel.SetActive(false);
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),
                StringDatabase.GetString("SYSTEM_MSG_GooglePlayUnableConnect"),
                PopupType.MB_OK, gameObject, "OnUnConnectInternetConfirm", "OnCancel", "", false);
        }
        else {
            StartCloudSave();
        }
    }

    public void OnUnConnectInternetConfirm() {
        waitRoomContainer.SetActive(false);
    }

    public void SendFirstCountryCode() {
        FirstStartCheck_Packet packet = new FirstStartCheck_Packet();
        packet.header = PacketHeader.FirstStartCheckNo.ToString();
        // Random.Range with int arguments excludes the maximum, so checkNo falls in 0 to
        // int.MaxValue - 1. The avatar URL and country code travel with it so the rival can show
        // this player's icon and flag.
        packet.checkNo = myFirstTurnCheckNum = UnityEngine.Random.Range(0, int.MaxValue);
        packet.iconImageURL = GameServices.RealTime.GetSelf().Player.mPlayGamesUserProfile.AvatarURL;
        packet.countryCode = Common.mainUserInfo.countryCode;

        NetworkManager.Instance.SendPacket<FirstStartCheck_Packet>(packet);
    }

    private void OnRecvFirstStartCheckNO(string recvPacketStr) {
        var packet = JsonMapper.ToObject<FirstStartCheck_Packet>(recvPacketStr);

        NetworkManager.Instance.rivalCountryCode = packet.countryCode;
        player2_flag.spriteName =
            CountryCodeDatabase.GetNationalFlagName(NetworkManager.Instance.rivalCountryCode);
        player2_flag.gameObject.SetActive(true);

        NetworkManager.Instance.LoadRivalUserImage(packet.iconImageURL);

        // Whoever sent the larger number moves first. With 900 here and 400 from the rival,
        // isFirstPlayer and isMyTurn become true on this side, and the rival computes false from
        // the same pair.
        NetworkManager.Instance.isFirstPlayer = NetworkManager.Instance.isMyTurn =
            myFirstTurnCheckNum > packet.checkNo;

        // Answers the check by sending this client's gear, the next handshake step.
        OnSendPlayerInfo();
    }

    /// <summary>
    /// Sends the four equipment indices; the rival stores them in Common.rivalUserInfo through
    /// OnRecvPlayerInfo.
    /// </summary>
    public void OnSendPlayerInfo() {
        Packet_PlayerInfo packet = new Packet_PlayerInfo();
        packet.header = PacketHeader.SendPlayerInfo.ToString();
        packet.bulletIndex = Common.mainUserInfo.currentBulletIndex;
        packet.rifleIndex = Common.mainUserInfo.currentRiffleIndex;
        packet.scopeIndex = Common.mainUserInfo.currentScopeIndex;
        packet.armIndex = Common.mainUserInfo.currentArmIndex;

        NetworkManager.Instance.SendPacket<Packet_PlayerInfo>(packet);
    }

    /// <summary>
    /// Receiving the rival's gear is the last handshake step. The rival info is filled in, then the
    /// prize label counts up to the tier prize and IncreaseCountLabel is given this object and the
    /// name StartMultiPlay, the only route to that private method.
    /// </summary>
    public void OnRecvPlayerInfo(string recvPacketStr) {
        var packet = JsonMapper.ToObject<Packet_PlayerInfo>(recvPacketStr);

        if (null == Common.rivalUserInfo) {
            Common.rivalUserInfo = new UserInfo();
        }

        Common.rivalUserInfo.currentRiffleIndex = packet.rifleIndex;
        Common.rivalUserInfo.currentBulletIndex = packet.bulletIndex;
        Common.rivalUserInfo.currentScopeIndex = packet.scopeIndex;
        Common.rivalUserInfo.currentArmIndex = packet.armIndex;

        SoundManager.Instance.PlaySFX("sys_coin", 0, false);
        coinEffect.SetActive(true);

        StartCoroutine(prizeLabel.gameObject.GetComponent<IncreaseCountLabel>().StartCounter(
            Common.multiPrize[System.Convert.ToInt32(selectedMultiModeObject.name)], 1.0f,
            gameObject, "StartMultiPlay", 2f));
    }

    /// <summary>
    /// Starts the game in whatever mode GameManager holds at that moment.
    /// </summary>
    private void StartMultiPlay() {
        MainLobbyController._instance.OnStartMultiGame(GameManager.Instance.gamePlayMode);
    }

    /// <summary>
    /// Hides the wait room and stops the search sound but leaves isMatched and the timers
    /// untouched. If a match was made, Update's enter-game timeout then calls OnLeaveRoom after 16
    /// seconds.
    /// </summary>
    public void OnLeavedRoom_GK() {
        PopupDialogController.Create(StringDatabase.GetString("SYSTEM_MSG_Error"),
            StringDatabase.GetString("SYSTEM_MSG_BattleRoomOut"),
            PopupType.MB_OK, null, "OnLeaveRoom", "OnCancel", "", false);
        waitRoomContainer.SetActive(false);

        SetFindRivalSound(false);
    }

    /// <summary>
    /// The OK callback on this object is OnLeaveRoom, which leaves the room and resets the search
    /// state.
    /// </summary>
    public void OnDisconnected() {
        PopupDialogController.Create(StringDatabase.GetString("SYSTEM_MSG_Error"),
            StringDatabase.GetString("SYSTEM_MSG_DisconnectedServer"),
            PopupType.MB_OK, gameObject, "OnLeaveRoom", "OnCancel", "", false);
    }

    /// <summary>
    /// As with OnDisconnected, OK leads to OnLeaveRoom here.
    /// </summary>
    public void OnDisconnectedRival() {
        PopupDialogController.Create(StringDatabase.GetString("SYSTEM_MSG_Error"),
            StringDatabase.GetString("SYSTEM_MSG_DisconnectedRivalBattleAgain"),
            PopupType.MB_OK, gameObject, "OnLeaveRoom", "OnCancel", "", false);
    }

    public void OnConnectedRival() {
    }

    /// <summary>
    /// Opens the gold tab of the charge shop, with UpdateUserInfo on the lobby controller as the
    /// callback name.
    /// </summary>
    public void OnChargeButton() {
        MainLobbyController._instance.chargeShopContainer.SetShopData(ShopData.ChargeType._Gold,
            MainLobbyController._instance.gameObject, "UpdateUserInfo", false);
    }

    /// <summary>
    /// Leaves the network room and builds a fake matched rival. Setting isMatched keeps the AI wait
    /// block in Update from running again.
    /// </summary>
    private void AIPlay() {
        NetworkManager.Instance.LeaveRoom();

        isMatched = true;
        WaitingAITimer = 0.0f;

        leaveRoomButton.SetActive(false);
        player2_waitObjects.SetActive(false);
        player2_RollingSprite.SetActive(false);

        SetFindRivalSound(false);

        Common.rivalUserInfo = new UserInfo();

        // In Multi_1 the AI gets only a bullet index from 0 to 2 and index 0 for the rest. Other
        // tiers draw 0 to 4, and Range(0, 1) for the arm always gives 0 because the int maximum is
        // excluded.
        if (GameManager.Instance.gamePlayMode == GamePlayMode.Multi_1) {
            Common.rivalUserInfo.currentBulletIndex =
                UnityEngine.Random.Range(0,
                    3);
            Common.rivalUserInfo.currentRiffleIndex = 0;
            Common.rivalUserInfo.currentArmIndex = 0;
            Common.rivalUserInfo.currentScopeIndex = 0;
        }
        else {
            Common.rivalUserInfo.currentBulletIndex =
                UnityEngine.Random.Range(0,
                    5);
            Common.rivalUserInfo.currentRiffleIndex =
                UnityEngine.Random.Range(0,
                    5);
            Common.rivalUserInfo.currentArmIndex = 
                UnityEngine.Random.Range(0,
                1);
            Common.rivalUserInfo.currentScopeIndex =
                UnityEngine.Random.Range(0,
                    5);
        }

        // The AI's country, name and icon come from MultiAIManager, and NetworkManager keeps
        // copies like those filled during the online handshake.
        Common.rivalUserInfo.countryCode = MultiAIManager.Instance.GetAIPlaterCountryCode();
        NetworkManager.Instance.rivalCountryCode = Common.rivalUserInfo.countryCode;

        // Sets turn state as if this player won the first-turn check and the rival had finished
        // loading, with isConnected false.
        NetworkManager.Instance.turnCount = 0;
        NetworkManager.Instance.setTurn = 0;
        MultiAIManager.Instance.mybeforScore = 0;
        NetworkManager.Instance.isConnected = false;
        NetworkManager.Instance.isRivalLoadingComplete = true;
        NetworkManager.Instance.isMyTurn = true;
        NetworkManager.Instance.isFirstPlayer = true;

        NetworkManager.Instance.rivalPlayerID = MultiAIManager.Instance.GetAIPlaterName();
        NetworkManager.Instance.rivalPlayerImage = MultiAIManager.Instance.GetAIPlaterIcon();

        // Resets the first three turnWinInfo slots to -1, the same reset OnOfflineBattle performs.
        for (int i = 0; i < 3; i++) {
            NetworkManager.Instance.turnWinInfo[i] = -1;
        }

        player2_NameLabel.text = NetworkManager.Instance.rivalPlayerID;
        player2_Icon.mainTexture = NetworkManager.Instance.rivalPlayerImage;

        player2_flag.gameObject.SetActive(true);
        player2_flag.spriteName = CountryCodeDatabase.GetNationalFlagName(Common.rivalUserInfo.countryCode);

        SoundManager.Instance.PlaySFX("sys_coin", 0, false);
        coinEffect.SetActive(true);

        // The same prize count-up as a human match, but its callback is StartAIPlay with a 1
        // second argument.
        StartCoroutine(prizeLabel.gameObject.GetComponent<IncreaseCountLabel>().StartCounter(
            Common.multiPrize[System.Convert.ToInt32(selectedMultiModeObject.name)], 1.0f,
            gameObject, "StartAIPlay", 1f));
    }

    /// <summary>
    /// Waits two seconds, then starts the game; as an IEnumerator it only waits when run as a
    /// coroutine.
    /// </summary>
    public IEnumerator StartAIPlay() {
        yield return new WaitForSeconds(2f);
        MainLobbyController._instance.OnStartMultiGame(GameManager.Instance.gamePlayMode);
    }

    /// <summary>
    /// Sets up a two-player battle on one device with no stake or prize: the local side goes first,
    /// with fixed names and placeholder icons.
    /// </summary>
    public void OnOfflineBattle() {
        GameManager.Instance.multiWinPrice = 0;
        GameManager.Instance.multiStartNeedPrice = 0;
        GameManager.Instance.gamePlayMode = GamePlayMode.OfflineBattle;

        NetworkManager.Instance.turnCount = 0;
        NetworkManager.Instance.setTurn = 0;
        NetworkManager.Instance.isConnected = false;
        NetworkManager.Instance.isRivalLoadingComplete = true;
        NetworkManager.Instance.isMyTurn = true;
        NetworkManager.Instance.isFirstPlayer = true;

        NetworkManager.Instance.playerID = "PLAYER1";
        NetworkManager.Instance.playerImage =
            (Common.ResourceLoad("Graphics/Texture/man_icon_blue", FileType.prefab, true)) as Texture;
        NetworkManager.Instance.rivalPlayerID = "PLAYER2";
        NetworkManager.Instance.rivalPlayerImage =
            (Common.ResourceLoad("Graphics/Texture/man_icon_red", FileType.prefab, true)) as Texture;

        for (int i = 0; i < 3; i++) {
            NetworkManager.Instance.turnWinInfo[i] = -1;
        }

        // Assigns the same UserInfo object, so the rival and main entries share one instance and a
        // change through either is seen by both.
        Common.rivalUserInfo = Common.mainUserInfo;

        MainLobbyController._instance.StartOfflineBattle();
    }
}
