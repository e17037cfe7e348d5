/*
 * Runs the intro scene, from startup settings through a consent gate to the lobby scene load.
 * Awake configures the UI fit, screen and frame rate, and Start initializes the managers and calls
 * ShowSplash. When no movie is pending, StartLoading shows the intro, then may block on the
 * privacy dialog, whose two toggle handlers set the ApplyPrivate pref. OnCheckGDPR either runs the
 * GDPR controller with OnAgreeGDPR as its callback or calls it directly. OnAgreeGDPR then runs the
 * animated label and the data and scene loading side by side.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroLoading : MonoBehaviour
{
    public GameObject introUIGroup = null;
    public GameObject initLoadingUIGroup = null;

    public UILabel loadingLabel = null;
    public UILabel versionLabel = null;
    public UILabel loadingLabelDesc = null;

    public GameObject camera = null;
    public GameObject guiCamera = null;

    /// <summary>
    /// Awake replaces this with an empty list, so a value set in the inspector is discarded.
    /// </summary>
    public List<string> playMovies = null;
    public int nowPlayMoiveIndex = 0;

    public GameObject applyTextDialog;

    public UIRoot uiRoot = null;
    public UIAnchor topRightAnchor = null;
    public GameObject BG = null;

    public GDPRController gdprController = null;

    //------------------------------------------
    void Awake()
    {
        Input.multiTouchEnabled = false;
        PlatformToolsManager.Instance.Initialize();        
        playMovies = new List<string>();
        ExtraSDKManager.Instance.Initialize();

        // Tall-notch devices fit to width and push the top-right anchor down 100 pixels; other
        // devices fit to height.
        if (PlatformToolsManager.Instance.isiPhoneXDevice)
        {
            uiRoot.fitWidth = true;
            uiRoot.fitHeight = false;
            topRightAnchor.pixelOffset = new Vector2(0, -100.0f);
            BG.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else
        {
            uiRoot.fitWidth = false;
            uiRoot.fitHeight = true;
        }

        Common.GetGDPRCountryCode();

        introUIGroup.SetActive(false);

        initLoadingUIGroup.SetActive(false);

        // Taller than 16:9 portrait triggers a reset with integer math; for example, height 2340
        // gives 2340/16 = 146, times 9 = 1314 wide.
        if ((float)Screen.height / Screen.width > 1920f / 1080f)
            Screen.SetResolution(Screen.height / 16 * 9, Screen.height, true);

        // vSync must be off, or targetFrameRate is ignored.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 35;
        Debug.Log(PlatformToolsManager.Instance.clientVersion + " " + PlatformToolsManager.Instance.clientVersionCode);

        versionLabel.text = "VER." + PlatformToolsManager.Instance.clientVersion + " " + PlatformToolsManager.Instance.clientVersionCode;
    }

    //------------------------------------------
    public void Start()
    {
        Prefs.Initialize();        
        LoginManager.Instance.Initialize();
        LocalStringDatabase.Initialize(Common.GetSystemLanguage());
        SocialManager.Instance.Initialize();
        ShowSplash();
    }

    //------------------------------------------
    public void OnApplyPrivateTop()
    {
        // Each tap flips the state. The pref is written only when both toggles are on, and turning
        // one off later does not clear it.
        isTopEnable = !isTopEnable;

        topSelected.SetActive(isTopEnable);
    
        if(isBottomEnable && isTopEnable)
        {
            Prefs.SetBoolean(PrefsKeys.ApplyPrivate, true);
        }
    }
    private bool isTopEnable = false;

    //------------------------------------------
    public void OnApplyPrivateBottom()
    {
        isBottomEnable = !isBottomEnable;

        bottomSelected.SetActive(isBottomEnable);

        if (isBottomEnable && isTopEnable)
        {
            Prefs.SetBoolean(PrefsKeys.ApplyPrivate, true);
        }
    }
    private bool isBottomEnable = false;

    public GameObject topSelected;
    public GameObject bottomSelected;

    //------------------------------------------
    public void OnCheckGDPR()
    {
        // The pref defaults to true, so a device with no stored answer is treated as an EU country
        // and gets the GDPR flow.
        if (Prefs.GetBoolean(PrefsKeys.is_GDPR_EU_Country, true) == true)
        {
            // The controller receives OnAgreeGDPR as its completion callback, so loading begins
            // only when that callback fires.
            StartCoroutine(gdprController.Initialize(OnAgreeGDPR, true));
        }
        else
        {
            Common.isGDPRCountry = false;
            OnAgreeGDPR();
        }
    }

    //------------------------------------------
    public void OnAgreeGDPR()
    {
        // Both coroutines run at the same time, so the dots animation keeps moving while
        // GameLoadingStart works between its yields.
        StartCoroutine(this.LoadingText());
        StartCoroutine(this.GameLoadingStart());
    }

    //------------------------------------------
    public IEnumerator StartLoading()
    {
        introUIGroup.SetActive(true);

        // The intro group stays visible for 2 seconds before the loading group replaces it.
        yield return new WaitForSeconds(2f);

        introUIGroup.SetActive(false);

        initLoadingUIGroup.SetActive(true);

        // Only Korean-language devices without a stored privacy agreement see the dialog. Other
        // devices skip straight to the GDPR check.
        if (Common.GetDeviceLangByAds() == "kr" && Prefs.GetBoolean(PrefsKeys.ApplyPrivate, false) == false)
        {
            applyTextDialog.SetActive(true);

            // The loop polls the pref once per frame and exits when both toggle handlers have been
            // switched on together.
            while(true)
            {
                if(Prefs.GetBoolean(PrefsKeys.ApplyPrivate, false))
                {
                    break;
                }
                yield return null;
            }
        }
        applyTextDialog.SetActive(false);
        OnCheckGDPR();
        yield return null;
    }

    //------------------------------------------
    public void EndLoginCheck()
    {
    }

    /// <summary>
    /// 크로스 이벤트 체크
    /// </summary>
    IEnumerator CheckCrossPromotion()
    {
        Debug.Log("Banner URL : " + GameDataBase.GetInstance().crossPromotionURL);

        // Fetches the promotion JSON. A request error leaves the banner URLs in GameManager
        // unchanged.
        using (WWW www = new WWW(GameDataBase.GetInstance().crossPromotionURL))
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                JsonData json = JsonMapper.ToObject(www.text);
                if (Assets.Scripts.Util.FMUtil.JsonDataContainsKey(json, "notilistcnt") && (int)json["notilistcnt"] > 0)
                {
                    // Each entry overwrites the same two GameManager fields, so only the last
                    // entry in notilist takes effect.
                    for (int i = 0; i < json["notilist"].Count; i++)
                    {
                        string identifier = (string)json["notilist"][i]["id"];
                        GameManager.Instance.crossPromotionBannerImage_url = (string)json["notilist"][i]["url"] + ".png";
                        GameManager.Instance.crossPromotionBannerLink_url = "market://details?id=" + identifier;
                    }
                }
            }

            www.Dispose();
        }

        Debug.Log("Banner URL : " + GameManager.Instance.crossPromotionBannerImage_url);

        // An empty image URL marks the banner as already shown, so there is nothing to display.
        // Otherwise the texture is downloaded and the shown flag is reset to false.
        if (GameManager.Instance.crossPromotionBannerImage_url != "")
        {
            GameManager.Instance.crossPromotionBannerShowed = false;
            WWW downloadWWW = new WWW(GameManager.Instance.crossPromotionBannerImage_url);
            yield return downloadWWW;

            if (string.IsNullOrEmpty(downloadWWW.error))
            {
                if (downloadWWW.texture != null)
                {
                    GameManager.Instance.crossPromotionBannerImage = downloadWWW.texture;
                }
            }

            downloadWWW.Dispose();
            downloadWWW = null;
        }
        else
        {
            GameManager.Instance.crossPromotionBannerShowed = true;
        }

        yield return null;
    }

    //------------------------------------------
    IEnumerator GameLoadingStart()
    {
        // The lobby BGM is started here only if nothing is playing. It is started again after
        // InitializeBGM below.
        if (!SoundManager.Instance.IsPlayBGM())
        {
            SoundManager.Instance.PlayBGM(BGMSound.bgm_lobby);
        }

        SoundManager.Instance.PlaySFX("std_shotready", 0f, false);

        loadingLabelDesc.text = LocalStringDatabase.GetString("Intro_Loading2");
        SoundManager.Instance.InitializeBGM();
        SoundManager.Instance.PlayBGM(BGMSound.bgm_lobby);

        // The calls from here to the 3-second wait run in a single frame. Only the last label text
        // set before a yield (Intro_Loading4) is drawn.
        GameDataBase.GetInstance().LoadData();

        loadingLabelDesc.text = LocalStringDatabase.GetString("Intro_Loading3");
        AdMobMediationManager.Instance.Initialize();

        loadingLabelDesc.text = LocalStringDatabase.GetString("Intro_Loading5");
        //userinfo load
        Common.mainUserInfo = new UserInfo();
        Common.mainUserInfo.LoadData();
        loadingLabelDesc.text = LocalStringDatabase.GetString("Intro_Loading4");

        MoveOpenMenuManager.Instance.Initialize();
        StartCoroutine(MoreGameManager.Instance.Initialize());

        // This wait gives the MoreGameManager coroutine started above time to run before the asset
        // preloading begins.
        yield return new WaitForSeconds(3f);

        loadingLabelDesc.text = LocalStringDatabase.GetString("Intro_Loading6");
        // Intro_Loading6 is replaced in the same frame, so only Intro_Loading7 is shown.
        loadingLabelDesc.text = LocalStringDatabase.GetString("Intro_Loading7");

        // Preloads default_bullethole_0 through default_bullethole_4.
        for (int i = 0; i < 5; i++)
        {
            Common.ResourceLoad("Prefabs/BulletHole/default_bullethole_" + i, FileType.prefab, true);
        }
        Common.ResourceLoad("Prefabs/Effect/BulletHit_Brick", FileType.prefab, true);

        loadingLabelDesc.text = LocalStringDatabase.GetString("Intro_Loading8");
        SoundManager.Instance.PreloadSFX("voice_missshot");
        // Preloads voice_1 to voice_9 and voice_high_0 to voice_high_5, inclusive.
        for (int i = 1; i <= 9; i++)
        {
            SoundManager.Instance.PreloadSFX("voice_" + i);
        }
        for (int i = 0; i <= 5; i++)
        {
            SoundManager.Instance.PreloadSFX("voice_high_" + i);
        }
        SoundManager.Instance.PreloadSFX("voice_headshot");
        SoundManager.Instance.PreloadSFX("voice_man_breath");
        SoundManager.Instance.PreloadSFX("std_target_default");
        Common.ResourceLoad("Prefabs/Effect/ReadyEffect", FileType.prefab, true);

        MultiAIManager.Instance.Initialize();
        AsyncOperation asyncSceneOper = SceneManager.LoadSceneAsync("1_Lobby");
        // With activation held back, Unity stops progress at 0.9 until allowSceneActivation
        // becomes true.
        asyncSceneOper.allowSceneActivation = false;
        while (!asyncSceneOper.isDone)
        {
            // The "#.#%" format multiplies by 100, so a progress of 0.456 displays as 45.6%.
            loadingLabelDesc.text = string.Format(LocalStringDatabase.GetString("Intro_Loading9"), asyncSceneOper.progress.ToString("#.#%"));

            // The exact 0.9f comparison matches the value Unity reports when the scene is ready.
            // Allowing activation then lets isDone become true and ends the loop.
            if (asyncSceneOper.progress == 0.9f)
            {
                loadingLabelDesc.text = LocalStringDatabase.GetString("Intro_Loading10");
                asyncSceneOper.allowSceneActivation = true;
            }
            yield return null;
        }

    }

    //------------------------------------------
    private IEnumerator LoadingText()
    {
        // The timer advances at twice real time, so one 0 to 3 cycle takes 1.5 seconds.
        float currentLoadingTime = 0.0f;
        while (true)
        {
            loadingLabel.text = LocalStringDatabase.GetString("Intro_Loading1");

            // The dot count is the number of integers below the remainder; for example, 2.4 % 3 =
            // 2.4 gives three dots and 0.5 gives one. The label therefore shows 0 to 3 dots.
            for (int i = 0; i < currentLoadingTime % 3; i++)
            {
                loadingLabel.text += ".";
            }

            yield return null;
            currentLoadingTime += Time.deltaTime * 2.0f;
        }
    }

    //------------------------------------------
    public void ShowSplash()
    {
        // Loading starts only when no movie is left to play.
        if (!this.PlayNextMovie())
        {
            StartCoroutine(this.StartLoading());
        }
    }

    //------------------------------------------
    private bool PlayNextMovie()
    {
        // Once the index reaches the end of the list, the main camera is turned off and the GUI
        // camera on. This method does not advance nowPlayMoiveIndex.
        if (playMovies.Count <= nowPlayMoiveIndex)
        {
            camera.SetActive(false);
            guiCamera.SetActive(true);
            return false;
        }
        else
        {
            camera.SetActive(true);
            guiCamera.SetActive(false);
            return true;
        }

    }
}
