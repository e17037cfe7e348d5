using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Firebase.Analytics;
using EasyMobile;
using System;

public class SettingContainer : MonoBehaviour
{
    public UILabel languageTypeDescLabel;
    public UILabel lastSaveTimeLabel;
    public UILabel clientVersionLabel;

    public UIButton languageTypeButton;
	public UIButton googleLoginButton;
	public UIButton aosSupportButton;
	public UIButton iosSupportButton;
    public GameObject loadingObject;

	public GameObject languageTypeSelect;
	public GameObject languageTypeSelectButtonPrefab;

	public GameObject debugButtonGroup;
    public GameObject gdprCheckButton;

    public UIScrollView languageTypeScrollView;
    public UIGrid languageTypeGrid;
    List<GameObject> languageTypeContainers;
    public UIGrid bottomButtuns;

    public GDPRController gdprController;

    private string userUUID = string.Empty;
    private string csUserUUID = string.Empty;

    void Awake()
    {
        languageTypeContainers = new List<GameObject>();
        debugButtonGroup.SetActive(false);

        if (Common.isGDPRCountry || Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false))
        {
            gdprCheckButton.SetActive(true);
        }
        else
        {
            gdprCheckButton.SetActive(false);
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

	void OnEnable()
	{
		this.GetComponent<UIPanel>().alpha = 0f;
		UIHelper.ResetForwardTweener (this.gameObject, true);

		clientVersionLabel.text = "VER." + PlatformToolsManager.Instance.clientVersion + " " + PlatformToolsManager.Instance.clientVersionCode;
		languageTypeDescLabel.text = StringDatabase.GetString("UI_LanguageType_" + Common.GetSystemLanguage().ToString());

        if(languageTypeSelect.activeInHierarchy)
        {
            OnCloseLanguageTypeSelect();
        }

        userUUID = Common.mainUserInfo.userUUID;

        if (userUUID == "" || userUUID == string.Empty)
        {
            Common.mainUserInfo.userUUID = PlatformToolsManager.Instance.GetDeviceUUID();
            Common.mainUserInfo.SaveData();
            userUUID = Common.mainUserInfo.userUUID;
        }

        csUserUUID = userUUID.Length > 12 ? userUUID.Substring((userUUID.Length - 12), 12) : userUUID;

#if UNITY_IOS
		googleLoginButton.gameObject.SetActive(true);
		aosSupportButton.gameObject.SetActive(true);
		iosSupportButton.gameObject.SetActive(false);
#elif UNITY_ANDROID
		googleLoginButton.gameObject.SetActive(true);
		aosSupportButton.gameObject.SetActive(true);
		iosSupportButton.gameObject.SetActive(false);
#else
		googleLoginButton.gameObject.SetActive(false);
		aosSupportButton.gameObject.SetActive(false);
		iosSupportButton.gameObject.SetActive(false);
#endif

        aosSupportButton.transform.Find("UserUUIDLabel").GetComponent<UILabel>().text = "User ID : " + csUserUUID;
        GoogleLoginButtonUpdate();

        SaveDateReset();

        bottomButtuns.transform.Find("FaceBookButton").gameObject.SetActive(isViewFacebookButton);
        bottomButtuns.transform.Find("YoutubeButton").gameObject.SetActive(!isViewFacebookButton);
        isViewFacebookButton = !isViewFacebookButton;
        bottomButtuns.repositionNow = true;
    }

    public void Initialize(GameObject loadingObject = null)
	{
        if(null != loadingObject)
        {
            this.loadingObject = loadingObject;
        }

        if(!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
	}

	public void OnClickCloseSetting()
	{
        loadingObject = null;
		this.gameObject.SetActive(false);
	}

	// cloud save
    public void OnGameCloudSave()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
		{
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork")
           ,PopupType.MB_OK,null,"OnConfirm","OnCancel");
        }
        else
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_CloudGameSaveTitle"), StringDatabase.GetString("UI_CloudGameSaveDesc")
               , PopupType.MB_OKCancle, gameObject, "StartGameCloudSave");
        }
	}

	public void StartGameCloudSave()
	{
        SetLoading();
        CloudSaveManager.Instance.CloudSave(gameObject, "SetLoading", false);
    }

    public void OnGameCloudLoad()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork")
           , PopupType.MB_OK, null, "OnConfirm", "OnCancel");
        }
        else
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_CloudGameLoadTitle"), StringDatabase.GetString("UI_CloudGameLoadDesc")
              , PopupType.MB_OKCancle, gameObject, "StartGameCloudLoad");
        }
	}

	public void StartGameCloudLoad()
	{
        SetLoading();
        CloudSaveManager.Instance.CloudLoad(gameObject, "SetLoading");
    }

    public void SetLoading()
    {
        if(null != loadingObject)
        {
            if(loadingObject.gameObject.activeInHierarchy)
            {
                loadingObject.SetActive(false);
            }
            else
            {
                loadingObject.SetActive(true);
            }
        }

        SaveDateReset();
    }

	public void OnLanguageTypeSelect()
	{
        languageTypeSelect.SetActive(true);

		string[] languageArray = System.Enum.GetNames(typeof(LanguageType));

		for(int i =0; i < languageArray.Length; i++)
		{
			if(LanguageType.Size != Assets.Scripts.Util.EnumUtil<LanguageType>.Parse(languageArray[i]))
			{
				GameObject languageButton = NGUITools.AddChild(languageTypeGrid.gameObject, languageTypeSelectButtonPrefab);
				languageButton.GetComponent<LanguageTypeSelectButton>().SetData(languageArray[i], this.gameObject, "OnChangelanguage");

                languageTypeContainers.Add(languageButton);
            }
		}

        languageTypeGrid.Reposition();
        languageTypeScrollView.ResetPosition();
    }

	public void OnCloseLanguageTypeSelect()
	{
		languageTypeSelect.SetActive(false);

        foreach(GameObject g in languageTypeContainers)
        {
            NGUITools.Destroy(g);
        }

        languageTypeContainers.Clear();
    }

	public void OnChangelanguage(string languageType)
	{
		Prefs.SetString(PrefsKeys.Language, languageType);
		GameManager.Instance.GameRestart();
	}

    private void SaveDateReset()
    {
        if (Common.mainUserInfo.GetSaveDateTime() == DateTime.MinValue)
        {
            lastSaveTimeLabel.gameObject.SetActive(false);
        }
        else
        {
            lastSaveTimeLabel.gameObject.SetActive(true);
            lastSaveTimeLabel.text = string.Format(StringDatabase.GetString("UI_LastSaveDate"), (Common.mainUserInfo.GetSaveDateTime()).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
	
	public void OnMoveVelrovo()
	{
		Application.OpenURL("https://store.example/developer");
    }

    public void OnMoveVelrovoFanButton()
    {
        Application.OpenURL("https://social.example/fanpage");
    }

    public void OnMoveVelrovoYoutube()
    {
        Application.OpenURL("https://video.example/channel");
    }

    public bool isViewFacebookButton = true;

    public void OnMoreGame()
	{
        MainLobbyController._instance.OnClickMoreGame();
	}

    // REWARD CUSTOM CODE -----------------------------------------------------------
    int supportRewardRequest;
    public void OnSupportPopUp()
    {       
        PopupDialogController.Create(StringDatabase.GetString("UI_VelrovoReward"), StringDatabase.GetString("UI_VelrovoRewardDesc")
         , PopupType.MB_OKCancle, gameObject, "OnSendVelrovoRewardCheck", "", StringDatabase.GetString("UI_VelrovoRewardCheck"));
    }    

    public void OnSendVelrovoRewardCheck()
    {
        supportRewardRequest = 0;
		SetLoading ();
        string strURL = GameDataBase.GetInstance().velrovoGameID_URL;
        WWWForm form = new WWWForm();
		form.AddField("idx", csUserUUID);
        form.AddField("gameid", GameDataBase.GetInstance().velrovoGameID);
        WWW www = new WWW(strURL, form);
        StartCoroutine(WaitForRequest(www));
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            supportRewardRequest = int.Parse(www.text);

            if (supportRewardRequest <= 0)
            {
				SetLoading();
				PopupDialogController.Create(StringDatabase.GetString("UI_VelrovoRewardFailTitle"), StringDatabase.GetString("UI_VelrovoRewardFailDesc")
					, PopupType.MB_OK, null, "OnConfirm", "OnCancel");
            }
            else
            {
                Common.mainUserInfo.SetUserCash(supportRewardRequest, "VelrovoReward");
                
                if (null != MainLobbyController._instance)
                {
                    MainLobbyController._instance.UpdateUserInfo();
                }

                if(GameServices.IsInitialized())
                {
                    CloudSaveManager.Instance.CloudSave(this.gameObject, "EndCloudSave", true);
                }
                else
                {
                    SetLoading();

                    PopupDialogController.Create(StringDatabase.GetString("UI_VelrovoRewardSuccessTitle"), string.Format(StringDatabase.GetString("UI_VelrovoRewardSuccessDesc"), supportRewardRequest)
                        , PopupType.MB_OK, null, "OnConfirm", "OnCancel");
                }
            }

            www.Dispose();
        }
        else
        {
            SetLoading();
            PopupDialogController.Create(StringDatabase.GetString("UI_VelrovoRewardFailTitle"), StringDatabase.GetString("UI_VelrovoRewardFailDesc")
                , PopupType.MB_OK, null, "OnConfirm", "OnCancel");

            www.Dispose();
        }
    }

    public void EndCloudSave(string endCloudSaveResultDesc)
    {
        SetLoading();
        PopupDialogController.Create(StringDatabase.GetString("UI_VelrovoRewardSuccessTitle"), 
            string.Format(StringDatabase.GetString("UI_VelrovoRewardSuccessDesc"), supportRewardRequest) + " \n" + endCloudSaveResultDesc
            , PopupType.MB_OK, null, "OnConfirm", "OnCancel");
    }
    //-------------------------------------------------------------------------------

    public void GoogleLoginButtonUpdate()
    {
		string labelStr = null;

		if(GameServices.IsInitialized())
		{
			labelStr = StringDatabase.GetString ("UI_GoogleLogout");
			googleLoginButton.transform.GetComponentInChildren<UISprite> ().color = Assets.Scripts.Util.FMUtil.ColorPercentFromBinary (0, 192, 255, 210);
		}
		else
		{
			labelStr = StringDatabase.GetString ("UI_GoogleLogin");
			googleLoginButton.transform.GetComponentInChildren<UISprite> ().color = Assets.Scripts.Util.FMUtil.ColorPercentFromBinary (160, 160, 160, 255);
		}

		googleLoginButton.transform.Find ("Label").GetComponent<UILabel> ().text = labelStr;
	}
		

	public void OnGoogleLoginOut()
	{
        // on login, sdk has been initialized
        if(GameServices.IsInitialized())
        {
            // signOut
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_GoogleLogoutDesc")
                , PopupType.MB_OKCancle, gameObject, "GoogleLogout");
        }
        else
        {   
            if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            {
                PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork")
               , PopupType.MB_OK, null, "OnConfirm", "OnCancel");
            }
            else
            {
                // login progress
                LoginManager.Instance.LoginCheck(loadingObject, this.gameObject, "StartGoogleLoginCloudSave", false);

            }
        }
	}

    public void StartGoogleLoginCloudSave()
    {
        // login fail
        if (!GameServices.IsInitialized())
        {
            return;
        }

        // clound saved
        StartGameCloudSave();

        // google login button change
        GoogleLoginButtonUpdate();

    }

    public void GoogleLogout()
    {
        // click logout button
        LoginManager.Instance.LogOut(loadingObject, gameObject, "GoogleLogoutComplete");
    }

    public void GoogleLogoutComplete()
    {
        // google login button change
        GoogleLoginButtonUpdate();
    }

    public void OnClickGDPRButton()
    {
        gdprController.OnStartGDPRCheck(false);
    }

    // Debug
    #region Debug
    public void OnInitLevel()
    {
        Common.mainUserInfo.level = 1;
        Common.mainUserInfo.expValue = 0;
        Common.mainUserInfo.SaveData();
		ResetMainLobbyDebug();
    }
    public void OnMaxLevel()
    {
        Common.mainUserInfo.level = GameDataBase.GetInstance().levelDatase[GameDataBase.GetInstance().levelDatase.Count].level;
        Common.mainUserInfo.expValue = GameDataBase.GetInstance().levelDatase[GameDataBase.GetInstance().levelDatase.Count].exp;
        Common.mainUserInfo.SaveData();
		ResetMainLobbyDebug();
	}

    public void OnInitStage()
    {
        Common.mainUserInfo.currentStageIndex = 0;
        for(int i = 0; i< Common.mainUserInfo.currentMedalTypes.Length; i++)
        {
            Common.mainUserInfo.currentMedalTypes[i] = MedalType.Size;
        }
        Common.mainUserInfo.SaveData();
        ResetMainLobbyDebug();
    }
    public void OnAllStageClear()
    {
        Common.mainUserInfo.currentStageIndex = GameDataBase.GetInstance().stageDatase.Count;
        for (int i = 0; i < Common.mainUserInfo.currentMedalTypes.Length; i++)
        {
            Common.mainUserInfo.currentMedalTypes[i] = MedalType.BronzeMedal;
        }
        Common.mainUserInfo.SaveData();
        ResetMainLobbyDebug();
    }

    public void OnAddCash()
    {
        Common.mainUserInfo.SetUserCash(100000, "DebugAddDia");
		ResetMainLobbyDebug();
	}

    public void OnAddGold()
    {
        Common.mainUserInfo.SetUserGold(100000, "DebugAddGold");
		ResetMainLobbyDebug();
	}

    public void OnInitItem()
    {
        Common.mainUserInfo.currentRiffleIndex = 0;
        Common.mainUserInfo.currentScopeIndex = 0;
        Common.mainUserInfo.currentBulletIndex = 0;
        Common.mainUserInfo.currentArmIndex = 0;
        for(int i = 0; i< Common.maxItemCount; i++)
        {
            if(i == 0)
            {
                Common.mainUserInfo.riffleDurability[i] = 100;
                Common.mainUserInfo.scope[i] = true;
                Common.mainUserInfo.bulletCount[i] = 100;
                Common.mainUserInfo.arm[i] = true;
            }
            else
            {
                Common.mainUserInfo.riffleDurability[i] = -1;
                Common.mainUserInfo.scope[i] = false;
                Common.mainUserInfo.bulletCount[i] = 0;
                Common.mainUserInfo.arm[i] = false;
            }
        }

		Common.mainUserInfo.SaveData();
		ResetMainLobbyDebug();
	}

    public void OnAddAllItem()
    {
        for (int i = 0; i < Common.maxItemCount; i++)
        {
            if (GameDataBase.GetInstance().rifleDatase.Count > i)
            {
                Common.mainUserInfo.riffleDurability[i] = 100;
            }

            if (GameDataBase.GetInstance().scopeDatase.Count > i)
            {
                Common.mainUserInfo.scope[i] = true;
            }

            if (GameDataBase.GetInstance().bulletDatase.Count > i)
            {
                Common.mainUserInfo.bulletCount[i] = 100;
            }

            if (GameDataBase.GetInstance().armDatase.Count > i)
            {
                Common.mainUserInfo.arm[i] = true;
            }
        }
        Common.mainUserInfo.SaveData();
		ResetMainLobbyDebug();
	}

    public void OnAddHelpItem()
    {
        Common.mainUserInfo.zoomItemCount = 99;
        Common.mainUserInfo.noWindItemCount = 99;
    }

    void ResetMainLobbyDebug()
    {
		MainLobbyController._instance.UpdateUserInfo ();
        MainLobbyController._instance.stageListReset = true;

		if (GameObject.Find ("Stage") == null)
        {
			MainLobbyController._instance.SelectedMainLobbyButton (new GameObject ("Stage").gameObject);
		} else {
			MainLobbyController._instance.SelectedMainLobbyButton (GameObject.Find ("Stage").gameObject);
        }

    }

    public void MultiAIWait1Sec()
    {
        MultiAIManager.Instance.multiAIWaitingTime = 1;
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), "Multi AI play wait time \n 1 second changed"
           , PopupType.MB_OK, null, "OnConfirm", "OnCancel");
    }

    public void MultiAIWait5Sec()
    {
        MultiAIManager.Instance.multiAIWaitingTime = 5;
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), "Multi AI play wait time \n 5 second changed"
         , PopupType.MB_OK, null, "OnConfirm", "OnCancel");
    }

    public void MultiAIWait10Sec()
    {
        MultiAIManager.Instance.multiAIWaitingTime = 10;
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), "Multi AI play wait time \n 10 second changed"
         , PopupType.MB_OK, null, "OnConfirm", "OnCancel");
    }

    public void MultiAIWait15Sec()
    {
        MultiAIManager.Instance.multiAIWaitingTime = 15;
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), "Multi AI play wait time \n 15 second changed"
         , PopupType.MB_OK, null, "OnConfirm", "OnCancel");
    }
    #endregion Debug
}
