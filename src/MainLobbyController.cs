/*
 * Runs the main lobby screen: it switches between the stage, time-race, multiplayer and equipment
 * tabs, shows the player's level, experience and currency, and starts matches by filling a
 * StageData and loading its map scene. Start picks the first tab from the last play mode or from
 * MoveOpenMenuManager.moveMainLobbyMenu, then resets that request. Many flows pass this object and
 * a method name to popups, cloud save or login, which call back by that name once the user answers
 * or the work ends. A rewarded-video cooldown is polled each FixedUpdate until it ends, which
 * swaps the free-coin and mini-game buttons. loadingTopPanel marks busy work and blocks the back
 * key.
 */
using Assets.Scripts.Util;
using CodeStage.AntiCheat.ObscuredTypes;
using EasyMobile;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainLobbyController : MonoBehaviour
{
    /// <summary>
    /// Name of the method the cloud-save result popup calls on OK, so a leaderboard or achievement
    /// request made before login resumes after login and save.
    /// </summary>
    private string moveSocialMenu = "";

    /// <summary>
    /// Set in Awake to the most recent lobby instance.
    /// </summary>
    public static MainLobbyController _instance;

    public GameObject loadingTopPanel;

    /// <summary>
    /// Indexed by the integer value of SelectedLobbyType, so its order must match that enum.
    /// </summary>
    public GameObject[] mainLobbyButtons;

    public GameObject currentViewTab;

    public GameObject miniGameButton;

    public LobbyStageViewContainer lobbyViewContainer;

    public LobbyTimeRaceViewContainer timeRaceViewContainer;

    public LobbyMultiViewContainer multiViewContainer;

    public EquipmentViewContainer equipmentViewContainer;

    public SettingContainer settingContainer;

    public ChargeShopContainer chargeShopContainer;

    public PackageShopContainer packageShopContainer;

    /// <summary>
    /// Size means no tab is selected yet; Awake sets it so the first SelectedMainLobbyButton call
    /// always runs and skips resetting a previous button.
    /// </summary>
    public SelectedLobbyType selectedLobbyType;

    public UIPanel crossPromotionBannerPanel;

    public UITexture crossPromotionBannerTexture;

    /// <summary>
    /// One-shot flag: when set, SelectedMainLobbyButton rebuilds the tab even if it is already
    /// selected, then clears the flag.
    /// </summary>
    public bool stageListReset;

    public UILabel userLevelLabel;

    public UILabel userExpLabel;

    public UILabel goldLabel;

    public UILabel cashLabel;

    public UILabel rewardVideoRemainTimeLabel;

    public UIProgressBar userExpProgressLabel;

    public GameObject freeCoinButton;

    /// <summary>
    /// True while the reward-video cooldown has ended; while false, FixedUpdate keeps recomputing
    /// the remaining time.
    /// </summary>
    private bool isPossibleShowRewardVideo;

    /// <summary>
    /// Whether the last ad paid the full reward; it picks the success or fail popup text.
    /// </summary>
    private bool isRewardAdsSuccess;

    /// <summary>
    /// Gold granted by the last ad result, kept from OnAdCallback until AddRewardAds pays it out.
    /// </summary>
    private int rewardVideoPrice;

    public UIRoot uiRoot;

    public UIAnchor topAnchor;

    public UIAnchor topLeftAnchor;

    public UIAnchor topRightAnchor;

    public UIAnchor bottomAnchor;

    public UIAnchor crossBannertopRightAnchor;

    public GameObject iPhoneXPanel;

    public UISprite admobBannerBG;

    public GameObject crossMainBanner;

    private void Awake()
    {
        // An empty stage database means the game data have not been loaded in this process, so
        // prefs, data and a fresh user record are set up here first.
        if (GameDataBase.GetInstance().stageDatase.Count <= 0)
        {
            Prefs.Initialize();
            GameDataBase.GetInstance().LoadData();
            Common.mainUserInfo = new UserInfo();
        }
        // Only the stage view starts active; the selected tab is set to none so Start's first
        // selection does a full switch.
        selectedLobbyType = SelectedLobbyType.Size;
        lobbyViewContainer.gameObject.SetActive(true);
        timeRaceViewContainer.gameObject.SetActive(false);
        multiViewContainer.gameObject.SetActive(false);
        equipmentViewContainer.gameObject.SetActive(false);
        settingContainer.gameObject.SetActive(false);
        _instance = this;
        isRewardAdsSuccess = false;
        rewardVideoPrice = 0;
        // The free-coin text takes the reward amount from the game database, formatted with
        // thousands separators.
        freeCoinButton.transform.Find("FreeCoinDescLabel").GetComponent<UILabel>().text = string.Format(StringDatabase.GetString("UI_FreeCoinDesc"), FMUtil.FormatComma(GameDataBase.GetInstance().rewardVideoPrice));
        // On notch devices the UI fits width and moves the top anchors down and the bottom anchor
        // up to clear the screen edges; other devices fit height with no offsets.
        if (PlatformToolsManager.Instance.isiPhoneXDevice)
        {
            uiRoot.fitWidth = true;
            uiRoot.fitHeight = false;
            iPhoneXPanel.SetActive(true);
            topAnchor.pixelOffset = new Vector2(0f, -110f);
            topLeftAnchor.pixelOffset = new Vector2(0f, -110f);
            topRightAnchor.pixelOffset = new Vector2(0f, -110f);
            bottomAnchor.pixelOffset = new Vector2(0f, 100f);
            crossBannertopRightAnchor.pixelOffset = new Vector2(0f, -220f);
        }
        else
        {
            uiRoot.fitWidth = false;
            uiRoot.fitHeight = true;
            iPhoneXPanel.SetActive(false);
        }
        if (!GameManager.Instance.isBillingInitialize)
        {
            GameManager.Instance.OnBillingInitialize();
        }
    }

    private void Start()
    {
        Common.GetCountryCode();
        MultiAIManager.Instance.isMultiAIStart = false;
        if (!SoundManager.Instance.IsPlayBGM())
        {
            SoundManager.Instance.PlayBGM(BGMSound.bgm_lobby);
        }
        // Hides the selection icon of every button from Stage up to, but not including, Size
        // before a tab is chosen.
        for (SelectedLobbyType lobbyType = SelectedLobbyType.Stage; lobbyType < SelectedLobbyType.Size; lobbyType++)
        {
            mainLobbyButtons[(int)lobbyType].transform.Find("ICONGroup").gameObject.SetActive(false);
        }
        // After stage index 15, once per app session, may auto-open a lobby menu. It draws roll in
        // 1..99 and picks the first entry whose cumulative probability is at least roll, so the
        // probabilities must be sorted ascending. If none matches, no menu is forced.
        if (MoveOpenMenuManager.Instance.moveMainLobbyMenu == MainLobbyMenu.Size && Common.mainUserInfo.currentStageIndex >= 15 && !Common.isRandomShowedMainMenu)
        {
            int roll = UnityEngine.Random.Range(1, 100);
            for (int i = 0; i < Common.randomShowMainMenu.Length; i++)
            {
                if (Common.randomShowMainMenuProbability[i] >= roll)
                {
                    MoveOpenMenuManager.Instance.moveMainLobbyMenu = Common.randomShowMainMenu[i];
                    break;
                }
            }
        }
        // Set even when no roll was made, so the random menu is tried at most once per session.
        Common.isRandomShowedMainMenu = true;
        // The tab choice follows the last play mode first, then any menu request; a GameObject
        // made here only carries the name that SelectedMainLobbyButton parses.
        if (GamePlayMode.Single_Mode == GameManager.Instance.gamePlayMode || MoveOpenMenuManager.Instance.moveMainLobbyMenu == MainLobbyMenu.TimeRace)
        {
            SelectedMainLobbyButton(new GameObject("TimeRace"));
        }
        else if (GamePlayMode.Multi_1 <= GameManager.Instance.gamePlayMode && GameManager.Instance.gamePlayMode <= GamePlayMode.OfflineBattle || MoveOpenMenuManager.Instance.moveMainLobbyMenu == MainLobbyMenu.Multi)
        {
            SelectedMainLobbyButton(new GameObject("Multi"));
        }
        else if (MoveOpenMenuManager.Instance.moveMainLobbyMenu == MainLobbyMenu.ItemShop)
        {
            SelectedMainLobbyButton(new GameObject("Equipment"));
        }
        else if (GameObject.Find("Stage") == null || MoveOpenMenuManager.Instance.moveMainLobbyMenu == MainLobbyMenu.Stage)
        {
            SelectedMainLobbyButton(new GameObject("Stage"));
        }
        else
        {
            SelectedMainLobbyButton(GameObject.Find("Stage").gameObject);
        }
        // Clears the request so a later return to the lobby does not reopen the same menu.
        MoveOpenMenuManager.Instance.moveMainLobbyMenu = MainLobbyMenu.Size;
        UpdateUserInfo();
        crossPromotionBannerPanel.gameObject.SetActive(false);
        // Runs before isFirstPlay is cleared below, so on a first launch it sees true and skips
        // the more-games panel.
        CheckFirstShowMoreGame();
        // MinValue means no reward video has been watched, so the free-coin button is offered at
        // once; otherwise FixedUpdate works out the remaining cooldown.
        if (Common.mainUserInfo.GetShowRewardVideoTime() == DateTime.MinValue)
        {
            isPossibleShowRewardVideo = true;
            rewardVideoRemainTimeLabel.gameObject.SetActive(false);
            freeCoinButton.gameObject.SetActive(true);
            miniGameButton.gameObject.SetActive(false);
        }
        else
        {
            isPossibleShowRewardVideo = false;
        }
        // Resets the play mode after it has been used to pick the tab.
        GameManager.Instance.gamePlayMode = GamePlayMode.Size;
        packageShopContainer.PackageShopInitialize();
        if (Prefs.GetBoolean(PrefsKeys.isFirstPlay, true))
        {
            Prefs.SetBoolean(PrefsKeys.isFirstPlay, false);
        }
    }

    private void CrossPromotionBanner()
    {
        // Shows the promotion only when an image is loaded, not yet shown and its URL is set;
        // otherwise the ad banner is shown in its place.
        if (null != GameManager.Instance.crossPromotionBannerImage && !GameManager.Instance.crossPromotionBannerShowed && GameManager.Instance.crossPromotionBannerImage_url != "")
        {
            crossPromotionBannerTexture.mainTexture = GameManager.Instance.crossPromotionBannerImage;
            crossPromotionBannerPanel.gameObject.SetActive(true);
        }
        else
        {
            crossPromotionBannerPanel.gameObject.SetActive(false);
            AdMobMediationManager.Instance.ShowBanner();
        }
    }

    private void FixedUpdate()
    {
        // Polling stops once the cooldown ends and resumes when AddRewardAds clears the flag.
        if (!isPossibleShowRewardVideo)
        {
            UpdateRewardAdsTime();
        }
    }

    private void UpdateRewardAdsTime()
    {
        // Remaining time is the last watch time plus timePerRewardVideo minutes, minus now; both
        // sides are UTC.
        TimeSpan timeSpan = Common.mainUserInfo.GetShowRewardVideoTime().AddMinutes(GameDataBase.GetInstance().timePerRewardVideo) - DateTime.UtcNow;
        // Whole minutes in total and the seconds component; both are zero or negative once the
        // cooldown has passed.
        if ((int)timeSpan.TotalMinutes <= 0 && timeSpan.Seconds <= 0)
        {
            isPossibleShowRewardVideo = true;
            rewardVideoRemainTimeLabel.gameObject.SetActive(false);
            miniGameButton.gameObject.SetActive(false);
            freeCoinButton.gameObject.SetActive(true);
        }
        else
        {
            isPossibleShowRewardVideo = false;
            // Minutes in total, so an hour or more reads e.g. 65:00.
            rewardVideoRemainTimeLabel.text = $"{(int)timeSpan.TotalMinutes:D2}:{timeSpan.Seconds:D2}";
            rewardVideoRemainTimeLabel.gameObject.SetActive(true);
            miniGameButton.gameObject.SetActive(true);
            freeCoinButton.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While loading is shown the back key does nothing, so no screen can close halfway
            // through a load or purchase.
            if (loadingTopPanel.activeInHierarchy || chargeShopContainer.loadingTopPanel.activeInHierarchy)
            {
                return;
            }
            // The back key closes only the first open layer found, top-most first, so this order
            // decides which screen closes; with none open it asks to quit.
            PopupDialogController popupDialogController = UnityEngine.Object.FindObjectOfType<PopupDialogController>();
            // A local lookup that shadows the field; it is null when no equipment view is active,
            // hence the null check below.
            EquipmentViewContainer equipmentViewContainer = UnityEngine.Object.FindObjectOfType<EquipmentViewContainer>();
            MoreGameContainer moreGameContainer = UnityEngine.Object.FindObjectOfType<MoreGameContainer>();
            if (popupDialogController != null)
            {
                popupDialogController.AndroidBackKey();
            }
            else if (moreGameContainer != null)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                moreGameContainer.OnClose();
            }
            else if (crossPromotionBannerPanel.gameObject.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                OnClickCrossPromotionBannerClose();
            }
            else if (packageShopContainer.gameObject.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                packageShopContainer.OnClose();
            }
            else if (settingContainer.gdprController.settingGDPRAppCloseObject.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                settingContainer.gdprController.OnClickCloseAppQuit();
            }
            else if (settingContainer.gdprController.settingGDPRCheckObject.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                settingContainer.gdprController.OnCloseSettingGDPRCheckObject();
            }
            else if (settingContainer.languageTypeSelect.gameObject.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                settingContainer.OnCloseLanguageTypeSelect();
            }
            else if (settingContainer.gameObject.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                settingContainer.OnClickCloseSetting();
            }
            else if (chargeShopContainer.gameObject.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                chargeShopContainer.OnClose();
            }
            else if (lobbyViewContainer.stageInfoPopup.gameObject.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                lobbyViewContainer.OnCloseStagePopup();
            }
            else if (equipmentViewContainer != null && equipmentViewContainer.abilityHelpInfoPopup.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                equipmentViewContainer.OnCloseAbilityInfoPopup();
            }
            else if (multiViewContainer.leaveRoomButton.activeInHierarchy)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                multiViewContainer.OnLeaveRoom();
            }
            else
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                // OK on this popup calls OnConfirmApplicationQuit by name.
                PopupDialogController.Create(StringDatabase.GetString("UI_ApplicationQuitTitle"), StringDatabase.GetString("UI_ApplicationQuitMsg"), PopupType.MB_OKCancle, base.gameObject, "OnConfirmApplicationQuit", "", "", true);
            }
        }
    }

    public void UpdateUserInfo()
    {
        userLevelLabel.text = Common.mainUserInfo.level.ToString();
        userExpLabel.text = Common.mainUserInfo.expValue.ToString();
        goldLabel.text = FMUtil.FormatComma(Common.mainUserInfo.gold);
        cashLabel.text = FMUtil.FormatComma(Common.mainUserInfo.cash);
        // At max level the label reads MAX with a full bar, and the ratio below is skipped.
        if (GameDataBase.GetInstance().IsMaxLevel(Common.mainUserInfo.level))
        {
            userExpLabel.text = "MAX";
            userExpProgressLabel.value = 1f;
            return;
        }
        // The values shown come from the database, not raw experience; for example 30 out of 120
        // shows "30/120" and a bar at 0.25.
        float exp = GameDataBase.GetInstance().DisplayExp(Common.mainUserInfo.level, Common.mainUserInfo.expValue);
        float nextExp = GameDataBase.GetInstance().DisplayNextExp(Common.mainUserInfo.level);
        userExpLabel.text = $"{exp}/{nextExp}";
        userExpProgressLabel.value = exp / nextExp;
    }

    public void SelectedMainLobbyButton(GameObject selectedButton)
    {
        // The button's name must parse to a SelectedLobbyType; picking the open tab again does
        // nothing unless stageListReset is set.
        if (!stageListReset && selectedLobbyType == EnumUtil<SelectedLobbyType>.Parse(selectedButton.name))
        {
            return;
        }
        // The previous button plays its tween forward and loses its icon; the new one plays in
        // reverse and gains it.
        if (selectedLobbyType != SelectedLobbyType.Size)
        {
            GameObject previousButton = mainLobbyButtons[(int)selectedLobbyType];
            UIHelper.ResetForwardTweener(previousButton);
            previousButton.transform.Find("ICONGroup").gameObject.SetActive(false);
        }
        selectedLobbyType = EnumUtil<SelectedLobbyType>.Parse(selectedButton.name);
        GameObject currentButton = mainLobbyButtons[(int)selectedLobbyType];
        UIHelper.ResetReverseTweener(currentButton);
        currentButton.transform.Find("ICONGroup").gameObject.SetActive(true);
        // The old tab is hidden before the new one is chosen; a name matching none of the four
        // tabs leaves currentViewTab pointing at that hidden tab.
        if (null != currentViewTab)
        {
            currentViewTab.SetActive(false);
        }
        if (selectedLobbyType == SelectedLobbyType.Stage)
        {
            lobbyViewContainer.ResetViewContainer();
            currentViewTab = lobbyViewContainer.gameObject;
            currentViewTab.SetActive(true);
        }
        else if (SelectedLobbyType.TimeRace == selectedLobbyType)
        {
            currentViewTab = timeRaceViewContainer.gameObject;
            currentViewTab.SetActive(true);
        }
        else if (SelectedLobbyType.Multi == selectedLobbyType)
        {
            currentViewTab = multiViewContainer.gameObject;
            currentViewTab.SetActive(true);
        }
        else if (SelectedLobbyType.Equipment == selectedLobbyType)
        {
            currentViewTab = equipmentViewContainer.gameObject;
            currentViewTab.SetActive(true);
            // Opens the Rifle sub-tab; when no object named Rifle exists, a new one supplies just
            // the name.
            if (GameObject.Find("Rifle") == null)
            {
                equipmentViewContainer.OnSelectedMainTab(new GameObject("Rifle"));
            }
            else
            {
                equipmentViewContainer.OnSelectedMainTab(GameObject.Find("Rifle").gameObject);
            }
        }
        // The entry tween plays only when the new tab is actually visible.
        if (currentViewTab.activeInHierarchy)
        {
            UIHelper.ResetForwardTweener(currentViewTab, true);
        }
        if (stageListReset)
        {
            stageListReset = false;
        }
    }

    public void OnEnterStage(StageData selectedStageData)
    {
        // The mode is set before loading so the next scene and the lobby's later Start can read
        // it.
        GameManager.Instance.gamePlayMode = GamePlayMode.Single_Stage;
        StartCoroutine(ChangeScene(selectedStageData));
    }

    public void OnStartSingleMode()
    {
        StageData stageData = new StageData();
        GameManager.Instance.gamePlayMode = GamePlayMode.Single_Mode;
        // Reads Common.singleModeData as already filled; unlike OnStartMiniGame it does not assign
        // it here.
        stageData.mapSceneName = Common.singleModeData.mapSceneName;
        stageData.windMin = Common.singleModeData.windMin;
        stageData.windMax = Common.singleModeData.windMax;
        // Random.Range with int bounds excludes the upper one, so the suffix is "_0" or "_1",
        // picking one of two prefab variants.
        stageData.stagePrefName = Common.singleModeData.stagePrefName + "_" + UnityEngine.Random.Range(0, 2);
        stageData.limitTime = Common.singleModeData.limitTime;
        stageData.limitBullet = Common.singleModeData.limitBullet;
        stageData.distStart = Common.singleModeData.distStart;
        stageData.distEnd = Common.singleModeData.distEnd;
        stageData.isRushMode = true;
        StartCoroutine(ChangeScene(stageData));
    }

    public void OnStartMultiGame(GamePlayMode playMode)
    {
        StageData stageData = new StageData();
        // Sets map and wind range per mode; Multi_3 to Multi_5 share the same settings, and any
        // other mode keeps StageData's defaults.
        switch (playMode)
        {
            case GamePlayMode.Multi_1:
                stageData.mapSceneName = "InDoorStadiumMap";
                stageData.windMin = 1f;
                stageData.windMax = 1.2f;
                break;
            case GamePlayMode.Multi_2:
                stageData.mapSceneName = "OutDoorStadiumMap";
                stageData.windMin = 1.5f;
                stageData.windMax = 2f;
                break;
            case GamePlayMode.Multi_3:
                stageData.mapSceneName = "NightCityMap";
                stageData.windMin = 2f;
                stageData.windMax = 2.5f;
                break;
            case GamePlayMode.Multi_4:
                stageData.mapSceneName = "NightCityMap";
                stageData.windMin = 2f;
                stageData.windMax = 2.5f;
                break;
            case GamePlayMode.Multi_5:
                stageData.mapSceneName = "NightCityMap";
                stageData.windMin = 2f;
                stageData.windMax = 2.5f;
                break;
        }
        // Reads the current gamePlayMode, not the playMode argument. Modes past Multi_2 share
        // the Multi_3 stage prefab, and lower values use "Stage_" plus the mode name.
        if (GameManager.Instance.gamePlayMode > GamePlayMode.Multi_2)
        {
            stageData.stagePrefName = "Stage_" + GamePlayMode.Multi_3;
        }
        else
        {
            // An enum formats as its name, so Multi_1 gives "Stage_Multi_1", while Multi_4 takes
            // the branch above and gives "Stage_Multi_3".
            stageData.stagePrefName = "Stage_" + GameManager.Instance.gamePlayMode;
        }
        // A bullet limit of 9999 stands in for unlimited ammo in these matches.
        stageData.limitBullet = 9999;
        StartCoroutine(ChangeScene(stageData));
    }

    public void StartOfflineBattle()
    {
        StageData stageData = new StageData();
        stageData.mapSceneName = "OutDoorStadiumMap";
        // Uses the Multi_2 map, prefab and wind; gamePlayMode is not changed here.
        stageData.stagePrefName = "Stage_Multi_2";
        stageData.windMin = 1.5f;
        stageData.windMax = 2f;
        stageData.limitBullet = 9999;
        // Sets the current stage right away, and ChangeScene sets it again before the scene
        // activates.
        Common.nowStageData = stageData;
        StartCoroutine(ChangeScene(stageData));
    }

    public void OnStartMiniGame()
    {
        // Loads the mini-game settings into Common.singleModeData, so it also becomes the data
        // OnStartSingleMode reads later.
        Common.singleModeData = GameDataBase.GetInstance().singleMiniDatase;
        StageData stageData = new StageData();
        GameManager.Instance.gamePlayMode = GamePlayMode.Single_Mini;
        stageData.mapSceneName = Common.singleModeData.mapSceneName;
        stageData.windMin = Common.singleModeData.windMin;
        stageData.windMax = Common.singleModeData.windMax;
        stageData.stagePrefName = Common.singleModeData.stagePrefName;
        stageData.limitTime = Common.singleModeData.limitTime;
        stageData.limitBullet = Common.singleModeData.limitBullet;
        stageData.distStart = Common.singleModeData.distStart;
        stageData.distEnd = Common.singleModeData.distEnd;
        stageData.isRushMode = true;
        // Records the open tab as a menu request so the lobby's Start reopens it when play returns
        // here; no tab falls back to Stage.
        if (selectedLobbyType == SelectedLobbyType.Stage)
        {
            MoveOpenMenuManager.Instance.moveMainLobbyMenu = MainLobbyMenu.Stage;
        }
        else if (SelectedLobbyType.TimeRace == selectedLobbyType)
        {
            MoveOpenMenuManager.Instance.moveMainLobbyMenu = MainLobbyMenu.TimeRace;
        }
        else if (SelectedLobbyType.Multi == selectedLobbyType)
        {
            MoveOpenMenuManager.Instance.moveMainLobbyMenu = MainLobbyMenu.Multi;
        }
        else if (SelectedLobbyType.Equipment == selectedLobbyType)
        {
            MoveOpenMenuManager.Instance.moveMainLobbyMenu = MainLobbyMenu.ItemShop;
        }
        else
        {
            MoveOpenMenuManager.Instance.moveMainLobbyMenu = MainLobbyMenu.Stage;
        }
        StartCoroutine(ChangeScene(stageData));
    }

    private IEnumerator ChangeScene(StageData stageData)
    {
        // The loading panel stays up while the scene loads, which also blocks the back key in
        // Update.
        loadingTopPanel.SetActive(true);
        AsyncOperation asyncSceneOper = SceneManager.LoadSceneAsync(stageData.mapSceneName, LoadSceneMode.Single);
        // With activation held, Unity stops loading progress at 0.9, so the check below means
        // loading is done apart from activation.
        asyncSceneOper.allowSceneActivation = false;
        while (!asyncSceneOper.isDone)
        {
            if (asyncSceneOper.progress >= 0.9f)
            {
                // The stage data are stored just before activation so the new scene can read them;
                // the loop then exits and the scene finishes on its own.
                Common.nowStageData = stageData;
                asyncSceneOper.allowSceneActivation = true;
                SoundManager.Instance.StopBGM();
                break;
            }
            yield return null;
        }
    }

    public void OnClickCrossPromotionBanner()
    {
        // Opening the link also counts as closing the banner.
        Application.OpenURL(GameManager.Instance.crossPromotionBannerLink_url);
        OnClickCrossPromotionBannerClose();
    }

    public void OnClickCrossPromotionBannerClose()
    {
        crossPromotionBannerPanel.gameObject.SetActive(false);
        // Marks the promotion shown and clears its image and URLs, so CrossPromotionBanner will
        // not show it again in this session.
        GameManager.Instance.crossPromotionBannerShowed = true;
        GameManager.Instance.crossPromotionBannerImage_url = "";
        GameManager.Instance.crossPromotionBannerImage = null;
        GameManager.Instance.crossPromotionBannerLink_url = "";
        AdMobMediationManager.Instance.ShowBanner();
    }

    public void OnChargeButton(GameObject button)
    {
        // The button's name must parse to a ShopData.ChargeType; UpdateUserInfo is named as the
        // callback to refresh the currency labels.
        chargeShopContainer.SetShopData(EnumUtil<ShopData.ChargeType>.Parse(button.name), base.gameObject, "UpdateUserInfo", false);
    }

    /// <summary>
    /// Login callback for leaderboard and achievement requests: after a successful login it saves
    /// to the cloud, and EndSocialCloudSave then resumes the request.
    /// </summary>
    public void StartSocialCloudSave()
    {
        // If login did not initialize game services, nothing more happens.
        if (!GameServices.IsInitialized())
        {
            return;
        }
        loadingTopPanel.SetActive(true);
        CloudSaveManager.Instance.CloudSave(base.gameObject, "EndSocialCloudSave", true);
    }

    public void EndSocialCloudSave(string endCloudSaveResultDesc)
    {
        loadingTopPanel.SetActive(false);
        // OK calls the method stored in moveSocialMenu, which opens the leaderboard or
        // achievements.
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), endCloudSaveResultDesc, PopupType.MB_OK, base.gameObject, moveSocialMenu, "OnCancel", "", false);
    }

    public void OnShowLeaderboard()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
            return;
        }
        // Already signed in: open at once; otherwise store the target and log in first, which
        // leads through StartSocialCloudSave.
        if (GameServices.IsInitialized())
        {
            StartShowLeaderboard();
            return;
        }
        moveSocialMenu = "StartShowLeaderboard";
        LoginManager.Instance.LoginCheck(loadingTopPanel, base.gameObject, "StartSocialCloudSave", false);
    }

    public void StartShowLeaderboard()
    {
        GameServices.ShowLeaderboardUI();
        // Refreshes the settings login button, since the sign-in state may have changed.
        settingContainer.GoogleLoginButtonUpdate();
    }

    public void OnShowAchievement()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
            return;
        }
        if (GameServices.IsInitialized())
        {
            StartShowAchievement();
            return;
        }
        // Same path as OnShowLeaderboard, ending in the achievements screen.
        moveSocialMenu = "StartShowAchievement";
        LoginManager.Instance.LoginCheck(loadingTopPanel, base.gameObject, "StartSocialCloudSave", false);
    }

    public void StartShowAchievement()
    {
        GameServices.ShowAchievementsUI();
        settingContainer.GoogleLoginButtonUpdate();
    }

    public void ShowRewardedVideoAd()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
        }
        else if (isPossibleShowRewardVideo)
        {
            loadingTopPanel.SetActive(true);
            isRewardAdsSuccess = false;
            rewardVideoPrice = 0;
            // OnAdCallback gets the result, and SetLoading is passed as the loading toggle.
            AdMobMediationManager.Instance.ShowRewardBasedVideo(OnAdCallback, SetLoading);
        }
    }

    public void OnAdCallback(AdMobMediationManager.AdsResult adResult, string msg)
    {
        // A full reward pays the database price; a close pays nothing, starts no cooldown and only
        // hides loading; any other result pays half, rounded down by integer division, for example
        // 75 gives 37.
        if (adResult == AdMobMediationManager.AdsResult.Rewarded)
        {
            isRewardAdsSuccess = true;
            rewardVideoPrice = GameDataBase.GetInstance().rewardVideoPrice;
            StartCoroutine(AddRewardAds());
        }
        else if (adResult == AdMobMediationManager.AdsResult.Closed)
        {
            isRewardAdsSuccess = false;
            rewardVideoPrice = 0;
            loadingTopPanel.SetActive(false);
        }
        else
        {
            isRewardAdsSuccess = false;
            rewardVideoPrice = GameDataBase.GetInstance().rewardVideoPrice / 2;
            StartCoroutine(AddRewardAds());
        }
    }

    public IEnumerator AddRewardAds()
    {
        // The short wait comes before payout; the cooldown then starts from now, and FixedUpdate
        // resumes counting because the flag is false.
        yield return new WaitForSeconds(0.5f);
        isPossibleShowRewardVideo = false;
        Common.mainUserInfo.SetShowRewardVideoTime(DateTime.UtcNow);
        Common.mainUserInfo.SetUserGold(rewardVideoPrice, "ShowGoldRewardVideo");
        UpdateUserInfo();
        // Without game services the result popup shows at once; with them a cloud save runs first,
        // and RewardAdsEndCloudSave shows the popup with the save result added.
        if (!GameServices.IsInitialized())
        {
            loadingTopPanel.SetActive(false);
            if (isRewardAdsSuccess)
            {
                PopupDialogController.Create(StringDatabase.GetString("UI_AdRewardSuccessTitle"), string.Format(StringDatabase.GetString("UI_AdRewardSuccessDesc"), FMUtil.FormatComma(rewardVideoPrice)), PopupType.MB_OK, base.gameObject, "RewardAdsEndBGMCheck", "", "", false);
            }
            else
            {
                PopupDialogController.Create(StringDatabase.GetString("UI_VideoAdFailTitle"), string.Format(StringDatabase.GetString("UI_VideoAdFailDesc"), FMUtil.FormatComma(rewardVideoPrice)), PopupType.MB_OK, base.gameObject, "RewardAdsEndBGMCheck", "", "", false);
            }
        }
        else
        {
            CloudSaveManager.Instance.CloudSave(base.gameObject, "RewardAdsEndCloudSave", true);
        }
    }

    public void RewardAdsEndCloudSave(string endCloudSaveResultDesc)
    {
        loadingTopPanel.SetActive(false);
        // Same popups as AddRewardAds, with the cloud-save result on a new line.
        if (isRewardAdsSuccess)
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_AdRewardSuccessTitle"), string.Format(StringDatabase.GetString("UI_AdRewardSuccessDesc"), FMUtil.FormatComma(rewardVideoPrice)) + " \n" + endCloudSaveResultDesc, PopupType.MB_OK, base.gameObject, "RewardAdsEndBGMCheck", "", "", false);
        }
        else
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_VideoAdFailTitle"), string.Format(StringDatabase.GetString("UI_VideoAdFailDesc"), FMUtil.FormatComma(rewardVideoPrice)) + " \n" + endCloudSaveResultDesc, PopupType.MB_OK, base.gameObject, "RewardAdsEndBGMCheck", "", "", false);
        }
    }

    /// <summary>
    /// Named as the OK callback of the reward popups; it takes no action.
    /// </summary>
    public void RewardAdsEndBGMCheck()
    {
    }

    public void OnGameCloudSave()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
            return;
        }
        // Saving starts only after the user confirms with OK.
        PopupDialogController.Create(StringDatabase.GetString("UI_CloudGameSaveTitle"), StringDatabase.GetString("UI_CloudGameSaveDesc"), PopupType.MB_OKCancle, base.gameObject, "StartGameCloudSave", "", "", false);
    }

    public void StartGameCloudSave()
    {
        loadingTopPanel.SetActive(true);
        // SetLoading is the callback and toggles the panel, hiding it again when the save ends.
        CloudSaveManager.Instance.CloudSave(base.gameObject, "SetLoading", false);
    }

    /// <summary>
    /// Toggles rather than sets, so each call reverses the current state; a stray extra call leaves
    /// the panel in the opposite state.
    /// </summary>
    public void SetLoading()
    {
        if (loadingTopPanel.gameObject.activeInHierarchy)
        {
            loadingTopPanel.SetActive(false);
        }
        else
        {
            loadingTopPanel.SetActive(true);
        }
    }

    public void OnClickSetting()
    {
        settingContainer.Initialize(loadingTopPanel);
    }

    public void CheckFirstShowMoreGame()
    {
        // On a first launch the more-games panel is marked shown and the promotion closed, which
        // also brings up the ad banner.
        if (Prefs.GetBoolean(PrefsKeys.isFirstPlay, defaultValue: true))
        {
            GameManager.Instance.isFirstShowMoreGame = true;
            OnClickCrossPromotionBannerClose();
        }
        else if (MoreGameManager.Instance.moreGamePackages.Count <= 0 || GameManager.Instance.isFirstShowMoreGame)
        {
            GameManager.Instance.isFirstShowMoreGame = true;
            CrossPromotionBanner();
        }
        else
        {
            // Otherwise the promotion is dropped for the session in favour of the more-games
            // panel.
            GameManager.Instance.crossPromotionBannerShowed = true;
            GameManager.Instance.crossPromotionBannerImage_url = "";
            GameManager.Instance.crossPromotionBannerImage = null;
            GameManager.Instance.crossPromotionBannerLink_url = "";
            // The panel is built only when its download has finished; if not, nothing shows this
            // time and the check runs again on the next lobby start.
            if (MoreGameManager.Instance.isDownloadComplete)
            {
                GameManager.Instance.isFirstShowMoreGame = true;
                GameObject centerAnchor = base.transform.Find("CenterAnchor").gameObject;
                // The panel is placed under CenterAnchor with its scale and position reset so it
                // sits centered at normal size; OnCloseMoreGame is its close callback.
                GameObject moreGameContainer = UnityEngine.Object.Instantiate(Common.ResourceLoad("Prefabs/UI/MoreGameContainer", FileType.prefab, true), Vector3.zero, Quaternion.identity, centerAnchor.transform) as GameObject;
                moreGameContainer.transform.localScale = Vector3.one;
                moreGameContainer.transform.localPosition = Vector3.zero;
                moreGameContainer.GetComponent<MoreGameContainer>().SetMoreGame(base.gameObject, "OnCloseMoreGame");
            }
        }
    }

    public void OnCloseMoreGame()
    {
        GameManager.Instance.isFirstShowMoreGame = true;
        // The ad banner, hidden while the panel was open, is shown again.
        AdMobMediationManager.Instance.ShowBanner();
    }

    public void OnClickMoreGame()
    {
        loadingTopPanel.SetActive(true);
        StartCoroutine(MoreGame());
    }

    public IEnumerator MoreGame()
    {
        // Waits for the package list to load before deciding what to show.
        yield return StartCoroutine(MoreGameManager.Instance.Initialize());
        loadingTopPanel.SetActive(false);
        if (MoreGameManager.Instance.moreGamePackages.Count <= 0)
        {
            // With no packages, falls back to the platform's own more-games page.
            PlatformToolsManager.Instance.OpenMoregame();
            yield break;
        }
        AdMobMediationManager.Instance.HideBanner();
        GameObject centerAnchor = base.transform.Find("CenterAnchor").gameObject;
        GameObject moreGameContainer = UnityEngine.Object.Instantiate(Common.ResourceLoad("Prefabs/UI/MoreGameContainer", FileType.prefab, true), Vector3.zero, Quaternion.identity, centerAnchor.transform) as GameObject;
        moreGameContainer.transform.localScale = Vector3.one;
        moreGameContainer.transform.localPosition = Vector3.zero;
        moreGameContainer.GetComponent<MoreGameContainer>().SetMoreGame(base.gameObject, "OnCloseMoreGame");
    }

    /// <summary>
    /// Called by name from the quit popup's OK button.
    /// </summary>
    private void OnConfirmApplicationQuit()
    {
        // Disposes each thread object of this process, then kills the process; nothing is killed
        // if the thread collection is null.
        ProcessThreadCollection threads = Process.GetCurrentProcess().Threads;
        if (threads != null)
        {
            foreach (ProcessThread thread in threads)
            {
                if (thread != null)
                {
                    thread.Dispose();
                }
            }
            if (Process.GetCurrentProcess() != null)
            {
                Process.GetCurrentProcess().Kill();
            }
        }
    }

    /// <summary>
    /// Hides the loading panel when an interstitial ad closes.
    /// </summary>
    public void CloseInterstitial()
    {
        loadingTopPanel.SetActive(false);
    }
}
