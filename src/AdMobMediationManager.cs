/*
 * Wraps the Google Mobile Ads Unity plugin in a lazily created singleton that loads and shows top
 * banners, interstitials and rewarded videos. Initialize sets the unit ids once and subscribes
 * handlers to the rewarded-video instance. It then requests a rewarded video and the Adx banner.
 * Banners and interstitials try an Adx unit first, and their Adx failure handlers request the
 * plain unit instead. Showing an interstitial mutes music and sound effects, and a coroutine
 * restores them half a second after close before it runs the caller's callback and starts the next
 * load. Both interstitial units share the isLoadedInterstitial and isInterstitialLoading flags,
 * and interstitials and rewarded video share closeCallback.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Initialize must run before LoadRewarded or ShowRewardBasedVideo, because _RewardBasedVideo is
/// only assigned there.
/// </summary>
public class AdMobMediationManager : MonoBehaviour
{
    /// <summary>
    /// Values reported through resultCallback: LoadFail when StartShowAd gives up waiting, Rewarded
    /// on a reward event, and Closed when the video closes before any other result was reported.
    /// </summary>
    public enum AdsResult
    {
        LoadFail,
        Rewarded,
        Closed
    }
    static AdMobMediationManager _instance;

    public static AdMobMediationManager Instance
    {
        get
        {
            // Unity overloads == for its objects, so a destroyed instance also counts as null and
            // is looked up again or recreated.
            if (null == _instance)
            {
                // An instance already placed in the scene is preferred. A new GameObject is
                // created only when none exists.
                _instance = FindObjectOfType(typeof(AdMobMediationManager)) as AdMobMediationManager;

                if (!_instance)
                {
                    var singletonObject = new GameObject("AdMobMediationManager");
                    _instance = singletonObject.AddComponent(typeof(AdMobMediationManager)) as AdMobMediationManager;
                    DontDestroyOnLoad(singletonObject);
                }
            }
            return _instance;
        }
    }

    private string bannerId = string.Empty;
    private string vidioAdLoadFailMsg = "";
    string _strAdSmallBannerUnitID_Adx = "";
    string _strAdSmallBannerUnitID = "";
    string _strAdMiddleBannerUnitID = "";
    string _strAdInterstitialUnitID_Adx = "";
    string _strAdInterstitialUnitID = "";
    string _strAdRewardedUnitID = "";

    private int stansAssetBaanerId = 0;
    private bool isShowStansAssetBaaner = false;

    /// <summary>
    /// timer gathers Time.deltaTime while StartShowAd waits, and waitingTime is that wait's limit
    /// in seconds.
    /// </summary>
    private float timer = 0;
    private int waitingTime = 5;
    /// <summary>
    /// Guards the one-time setup, so repeated Initialize calls don't add duplicate handlers to the
    /// shared rewarded-video instance.
    /// </summary>
    private bool isInitialized = false;

    /// <summary>
    /// resultCallback is set to null after its first report, and every caller checks for null, so a
    /// show reports at most one result.
    /// </summary>
    Action<AdsResult, string> resultCallback;
    Action closeCallback;

    /// <summary>
    /// True from the start of a show until its close handling runs. The OnClose methods return
    /// early while it is false, so the close work runs once per show even if both the event and the
    /// fallback path reach it.
    /// </summary>
    public bool isPlayInterstitial;
    /// <summary>
    /// Both interstitial units share these two flags, so a loaded or loading unit of either kind
    /// blocks new requests for both.
    /// </summary>
    public bool isLoadedInterstitial;
    public bool isInterstitialLoading;

    /// <summary>
    /// Record which sounds were on before an interstitial, so only those are turned back on
    /// afterwards.
    /// </summary>
    public bool IsPlayingBGM;
    public bool IsPlayingSFX;

    // Google ADX AD
    BannerView _SmallBannerView_Adx;
    
    // Google AD
    BannerView _SmallBannerView;
    public InterstitialAd _Interstitial_Adx;
    public InterstitialAd _Interstitial;
    private RewardBasedVideoAd _RewardBasedVideo;
    private bool isBannerLoaded_ADX;
    private bool isBannerLoaded;
    public void Initialize()
    {
        // Both values are reset on every call, not only on the first one.
        timer = 0;
        waitingTime = 5;

        if (!isInitialized)
        {
            Debug.Log("INITIALIZING AD SYSTEM");
            isInitialized = true;
            // Keeps the object across scene loads, also when Instance found it in the scene rather
            // than creating it.
            DontDestroyOnLoad(this.gameObject);
            
            //Banner
            _strAdSmallBannerUnitID_Adx = "ca-mb-app-pub-0000000000000000/0000000001";
            _strAdSmallBannerUnitID = "ca-app-pub-0000000000000000/0000000002";
            _strAdMiddleBannerUnitID = "";
            
            // Interstitial
            _strAdInterstitialUnitID_Adx = "ca-mb-app-pub-0000000000000000/0000000003";
            _strAdInterstitialUnitID = "ca-app-pub-0000000000000000/0000000004";
            
            // Video
            _strAdRewardedUnitID = "ca-app-pub-0000000000000000/0000000005";

            // The plugin hands out one shared rewarded-video object. Its handlers are attached
            // here under the isInitialized guard.
            _RewardBasedVideo = RewardBasedVideoAd.Instance;
            _RewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            _RewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            _RewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            _RewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            _RewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            _RewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            _RewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

            isBannerLoaded_ADX = false;
            isBannerLoaded = false;
        }
        
        // These run on every Initialize call. A second call therefore requests another rewarded
        // video and replaces the Adx banner view.
        LoadRewarded();
        LoadBannerAdx();
    }

    /// <summary>
    /// Builds a request with no targeting or extras. Every banner and interstitial load uses it.
    /// </summary>
    AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
    #region Banner
    public void LoadBannerAdx()
    {
        // When offline, no view is created and any earlier view and its loaded flag stay as they
        // were.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        // The earlier native banner is released before the field is overwritten with a new view.
        if (_SmallBannerView_Adx != null)
        {
            _SmallBannerView_Adx.Destroy();
        }
        _SmallBannerView_Adx = new BannerView(_strAdSmallBannerUnitID_Adx, AdSize.Banner, AdPosition.Top);
        _SmallBannerView_Adx.OnAdLoaded += HandleAdLoadedAdx;
        _SmallBannerView_Adx.OnAdFailedToLoad += HandleAdFailedToLoadAdx;
        _SmallBannerView_Adx.OnAdOpening += HandleAdOpenedAdx;
        _SmallBannerView_Adx.OnAdClosed += HandleAdClosedAdx;
        _SmallBannerView_Adx.OnAdLeavingApplication += HandleAdLeftApplicationAdx;
        // Create an empty ad request.
        _SmallBannerView_Adx.LoadAd(CreateAdRequest());

        // The view is hidden right after the request. It appears only when ShowBanner finds
        // isBannerLoaded_ADX set by HandleAdLoadedAdx.
        _SmallBannerView_Adx.Hide();

        Debug.Log("Request Small Banner.");
    }

    /// <summary>
    /// Requested from HandleAdFailedToLoadAdx as the fallback for a failed Adx banner. It follows
    /// the same pattern, with its own view, handlers and flag.
    /// </summary>
    public void LoadBanner()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        if (_SmallBannerView != null)
        {
            _SmallBannerView.Destroy();
        }
        _SmallBannerView = new BannerView(_strAdSmallBannerUnitID, AdSize.Banner, AdPosition.Top);
        _SmallBannerView.OnAdLoaded += HandleAdLoaded;
        _SmallBannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        _SmallBannerView.OnAdOpening += HandleAdOpened;
        _SmallBannerView.OnAdClosed += HandleAdClosed;
        _SmallBannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        // Create an empty ad request.
        _SmallBannerView.LoadAd(CreateAdRequest());

        _SmallBannerView.Hide();

        Debug.Log("Request Small Banner.");
    }

    /// <summary>
    /// The Adx banner is preferred. The plain one is shown only when the Adx banner isn't loaded,
    /// and nothing happens when neither is loaded.
    /// </summary>
    public void ShowBanner()
    {
        if (_SmallBannerView_Adx != null && isBannerLoaded_ADX == true)
        {
            _SmallBannerView_Adx.Show();
        }
        else if (_SmallBannerView != null && isBannerLoaded == true)
        {
            _SmallBannerView.Show();
        }
    }
    /// <summary>
    /// Hides both views without checking the loaded flags.
    /// </summary>
    public void HideBanner()
    {
        if (_SmallBannerView_Adx != null)
        {
            _SmallBannerView_Adx.Hide();
        }

        if (_SmallBannerView != null)
        {
            _SmallBannerView.Hide();
        }
        Debug.Log("Hide Banner.");
    }
    /// <summary>
    /// Destroys both banners and the plain interstitial. The fields and loaded flags keep their
    /// values.
    /// </summary>
    public void DestroyBanner()
    {
        if (_SmallBannerView_Adx != null)
        {
            _SmallBannerView_Adx.Destroy();
        }

        if (_SmallBannerView != null)
        {
            _SmallBannerView.Destroy();
        }

        if (_Interstitial != null)
        {
            _Interstitial.Destroy();
        }
        Debug.Log("Destroy Banner.");
    }

    #endregion

    #region Interstitial
    public void LoadInterstitialAdx()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        // Returns while any interstitial is loaded or loading, because both units share these
        // flags.
        if (isLoadedInterstitial || isInterstitialLoading == true)
        {
            return;
        }
        isLoadedInterstitial = false;
        // Set before the request, so a second call during the load returns at the guard above.
        isInterstitialLoading = true;

        if (_Interstitial_Adx != null)
        {
            _Interstitial_Adx.Destroy();
        }
        _Interstitial_Adx = null;

        _Interstitial_Adx = new InterstitialAd(_strAdInterstitialUnitID_Adx);

        // Both handlers remove these subscriptions again, so each request reports to this class
        // through only one of them.
        _Interstitial_Adx.OnAdLoaded += HandleInterstitialLoadedAdx;
        _Interstitial_Adx.OnAdFailedToLoad += HandleInterstitialFailedToLoadAdx;

        _Interstitial_Adx.LoadAd(CreateAdRequest());
        Debug.Log("Request Interstitial Adx.");
    }
    /// <summary>
    /// Every call ends in OnCloseInterstitialAdx, either through the ad's close event or directly
    /// when no ad can be shown. The caller's callback therefore always runs, half a second after
    /// close.
    /// </summary>
    public void ShowInterstitialAdx(Action closeCallback)
    {
        isPlayInterstitial = true;
        this.closeCallback = closeCallback;
        if (_Interstitial_Adx != null)
        {
            // Subscribed on each show and removed in OnCloseInterstitialAdx, so handlers don't
            // pile up across shows.
            _Interstitial_Adx.OnAdClosed += OnCloseInterstitialAdx;
        }
        // The counter is reset on every attempt, including one where no ad is ready.
        GameManager.Instance.showedInterstitialAdCount = 0;
        IsPlayingBGM = false;
        IsPlayingSFX = false;

        // Music state comes from SoundManager, while the effects state comes from the saved
        // setting.
        IsPlayingBGM = SoundManager.Instance.IsPlayBGM();
        IsPlayingSFX = Prefs.GetBoolean(PrefsKeys.SettingSFX, true);
        if (IsPlayingBGM == true)
        {
            SoundManager.Instance.SetEnableBGM(false);
        }
        if (IsPlayingSFX == true)
        {
            SoundManager.Instance.SetEnableSFX(false);
        }

        // Example: no unit has loaded, so isLoadedInterstitial is false. The close path runs at
        // once, sounds come back and closeCallback fires after 0.5 s, and a fresh Adx load starts.
        if (isLoadedInterstitial == false ||
            Application.internetReachability == NetworkReachability.NotReachable ||
            _Interstitial_Adx == null || _Interstitial_Adx.IsLoaded() == false)
        {
            OnCloseInterstitialAdx();
        }
        else
        {
            _Interstitial_Adx.Show();
        }
    }

    /// <summary>
    /// The default arguments let this run both as an EventHandler and as a direct call from
    /// ShowInterstitialAdx.
    /// </summary>
    public void OnCloseInterstitialAdx(object sender=null,EventArgs args=null)
    {
        if (isPlayInterstitial == false)
            return;
        Debug.Log("OnCloseInterstitialAdx");
        isPlayInterstitial = false;
        // Cleared so the LoadInterstitialAdx call at the end of the coroutine passes its guard.
        isLoadedInterstitial = false;
        if(_Interstitial_Adx != null)
        {
            _Interstitial_Adx.OnAdClosed -= OnCloseInterstitialAdx;
        }
        StartCoroutine(CloseInterstitialAdx());
    }
    public IEnumerator CloseInterstitialAdx()
    {
        Debug.Log("CloseInterstitialAdx");
        // The half-second delay comes before sound is restored and the caller is notified.
        yield return new WaitForSeconds(0.5f);
        if (IsPlayingBGM == true)
        {
            // Sound is restored to the saved setting rather than simply switched on, and only if
            // it was playing before the show.
            SoundManager.Instance.SetEnableBGM(Prefs.GetBoolean(PrefsKeys.SettingBGM, true));
        }
        if (IsPlayingSFX == true)
        {
            SoundManager.Instance.SetEnableSFX(Prefs.GetBoolean(PrefsKeys.SettingSFX, true));
        }
        IsPlayingBGM = false;
        IsPlayingSFX = false;
        if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
        }
        // Each close starts the next Adx load. If that load fails, its handler moves on to the
        // plain unit.
        LoadInterstitialAdx();
    }

    /// <summary>
    /// Called by HandleInterstitialFailedToLoadAdx after it clears both shared flags, so the guard
    /// lets the plain request go through.
    /// </summary>
    public void LoadInterstitial()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        if (isLoadedInterstitial || isInterstitialLoading == true)
        {
            return;
        }
        isLoadedInterstitial = false;
        isInterstitialLoading = true;

        if (_Interstitial != null)
        {
            _Interstitial.Destroy();
        }
        _Interstitial = null;

        _Interstitial = new InterstitialAd(_strAdInterstitialUnitID);
        _Interstitial.OnAdLoaded += HandleInterstitialLoaded;
        _Interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;

        _Interstitial.LoadAd(CreateAdRequest());
        Debug.Log("Request Interstitial.");
    }
    /// <summary>
    /// Mirrors ShowInterstitialAdx for the plain unit, with the same muting, shared closeCallback
    /// and immediate-close fallback.
    /// </summary>
    public void ShowInterstitial(Action closeCallback)
    {
        isPlayInterstitial = true;
        this.closeCallback = closeCallback;
        if (_Interstitial != null)
        {
            _Interstitial.OnAdClosed += OnCloseInterstitial;
        }
        GameManager.Instance.showedInterstitialAdCount = 0;
        IsPlayingBGM = false;
        IsPlayingSFX = false;

        IsPlayingBGM = SoundManager.Instance.IsPlayBGM();
        IsPlayingSFX = Prefs.GetBoolean(PrefsKeys.SettingSFX, true);
        if (IsPlayingBGM == true)
        {
            SoundManager.Instance.SetEnableBGM(false);
        }
        if (IsPlayingSFX == true)
        {
            SoundManager.Instance.SetEnableSFX(false);
        }

        if (isLoadedInterstitial == false ||
            Application.internetReachability == NetworkReachability.NotReachable ||
            _Interstitial == null || _Interstitial.IsLoaded() == false)
        {
            OnCloseInterstitial();
        }
        else
        {
            _Interstitial.Show();
        }
    }

    public void OnCloseInterstitial(object sender = null, EventArgs args = null)
    {
        if (isPlayInterstitial == false)
            return;
        Debug.Log("OnCloseInterstitial");
        isPlayInterstitial = false;
        isLoadedInterstitial = false;
        if (_Interstitial != null)
        {
            _Interstitial.OnAdClosed -= OnCloseInterstitial;
        }
        StartCoroutine(CloseInterstitial());
    }
    public IEnumerator CloseInterstitial()
    {
        Debug.Log("CloseInterstitial");
        yield return new WaitForSeconds(0.5f);
        if (IsPlayingBGM == true)
        {
            SoundManager.Instance.SetEnableBGM(Prefs.GetBoolean(PrefsKeys.SettingBGM, true));
        }
        if (IsPlayingSFX == true)
        {
            SoundManager.Instance.SetEnableSFX(Prefs.GetBoolean(PrefsKeys.SettingSFX, true));
        }
        IsPlayingBGM = false;
        IsPlayingSFX = false;
        if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
        }
        // After a plain interstitial closes, the next load still starts with the Adx unit.
        LoadInterstitialAdx();
    }
    #endregion

    #region Middle Banner
    /// <summary>
    /// Only logs a message, with no view created.
    /// </summary>
    public void RequestMiddleBanner()
    {
        Debug.Log("Request Middle Banner.");
    }
    #endregion

    #region Video
    public void LoadRewarded()
    {
        // When offline, nothing is requested. StartShowAd will then wait out its limit unless an
        // earlier load is ready.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        AdRequest request = new AdRequest.Builder().Build();
        _RewardBasedVideo.LoadAd(request, _strAdRewardedUnitID);

        Debug.Log("REQUEST REWARDED!");
    }

    /// <summary>
    /// Offline, only closeCallback runs and resultCallback is never called. Otherwise the outcome
    /// arrives later through resultCallback from StartShowAd or the video handlers.
    /// </summary>
    public void ShowRewardBasedVideo(Action<AdsResult, string> resultCallback, Action closeCallback)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            closeCallback();
            return;
        }

        // These replace any callbacks still pending from an earlier show.
        this.resultCallback = resultCallback;
        this.closeCallback = closeCallback;

        StartCoroutine(StartShowAd());
    }

    /// <summary>
    /// This polls every frame until the video is loaded or the wait runs out. For example, at 60
    /// fps the 5 s budget gives about 300 frames. The timer is reset on timeout and on a show, so
    /// each call gets the whole budget.
    /// </summary>
    public IEnumerator StartShowAd()
    {
        while (!_RewardBasedVideo.IsLoaded())
        {
            timer += Time.deltaTime;
            if (timer > waitingTime)
            {
                // LoadFail is reported here and resultCallback is cleared, so the null check below
                // does not report it a second time. The else branch still starts a reload. A show
                // that waited beside another may find it already reported.
                if (resultCallback != null)
                {
                    OnVideoAdFailedToLoad();
                }
                timer = 0;
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        // This is checked again after the loop, so both a timeout break and a load that never came
        // take the else branch.
        if (_RewardBasedVideo.IsLoaded())
        {
            timer = 0;
            _RewardBasedVideo.Show();
            Debug.Log("Reward based video ad is ready.");
        }
        else
        {
            if (resultCallback != null)
            {
                OnVideoAdFailedToLoad();
            }
            // A failed wait starts a new request, so a later show may find a video ready.
            LoadRewarded();
            Debug.Log("Reward based video ad is not ready yet Reload Start");
        }
    }
    /// <summary>
    /// Reports LoadFail with an empty message and then drops both callbacks. It calls
    /// resultCallback without a null check, so callers check first, as StartShowAd does.
    /// </summary>
    public void OnVideoAdFailedToLoad()
    {
        resultCallback(AdsResult.LoadFail, "");
        resultCallback = null;
        closeCallback = null;
    }
    #endregion

    #region Banner Callback handlers
    public void HandleAdLoadedAdx(object sender, EventArgs args)
    {
        // ShowBanner needs this flag before it shows the Adx banner.
        isBannerLoaded_ADX = true;
        Debug.Log("HandleAdLoaded event received Adx : " + args.ToString());
    }
    /// <summary>
    /// Only the Adx banner is torn down, and the plain unit is requested as the fallback.
    /// </summary>
    public void HandleAdFailedToLoadAdx(object sender, AdFailedToLoadEventArgs args)
    {
        if (_SmallBannerView_Adx != null)
        {
            _SmallBannerView_Adx.Destroy();
        }
        // Cleared so ShowBanner uses the plain banner once LoadBanner's request loads.
        isBannerLoaded_ADX = false;
        LoadBanner();
        Debug.Log("HandleFailedToReceiveAd event received with message Adx : " + args.Message);
    }
    public void HandleAdOpenedAdx(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received Adx : " + args.ToString());
    }
    public void HandleAdClosedAdx(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received Adx");
    }
    public void HandleAdLeftApplicationAdx(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received Adx");
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        // Lets ShowBanner fall back to the plain banner while the Adx one isn't loaded.
        isBannerLoaded = true;
        Debug.Log("HandleAdLoaded event received : " + args.ToString());
    }
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // No further retry starts here. The plain banner stays unavailable until another
        // LoadBanner call.
        isBannerLoaded = false;
        Debug.Log("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }
    public void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received : " + args.ToString());
    }
    public void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
    }
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received");
    }
    #endregion

    #region Interstitial Callback handlers
    public void HandleInterstitialLoadedAdx(object sender, EventArgs args)
    {
        // The flags mark a ready ad, so ShowInterstitialAdx can show it and further load calls
        // return early.
        isLoadedInterstitial = true;
        isInterstitialLoading = false;
        _Interstitial_Adx.OnAdLoaded -= HandleInterstitialLoadedAdx;
        _Interstitial_Adx.OnAdFailedToLoad -= HandleInterstitialFailedToLoadAdx;
        Debug.Log("HandleInterstitialLoaded event received Adx : " + args.ToString());
    }
    public void HandleInterstitialFailedToLoadAdx(object sender, AdFailedToLoadEventArgs args)
    {
        // Both flags are cleared first, so the LoadInterstitial call below passes its guard.
        isLoadedInterstitial = false;
        isInterstitialLoading = false;
        _Interstitial_Adx.OnAdLoaded -= HandleInterstitialLoadedAdx;
        _Interstitial_Adx.OnAdFailedToLoad -= HandleInterstitialFailedToLoadAdx;
        if (_Interstitial_Adx != null)
        {
            _Interstitial_Adx.Destroy();
            // Set to null so ShowInterstitialAdx takes its immediate-close path instead of using a
            // destroyed ad.
            _Interstitial_Adx = null;
        }
        LoadInterstitial();
        Debug.Log("HandleInterstitialFailedToLoad event received with message Adx : " + args.Message);
    }
    public void HandleInterstitialOpenedAdx(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialOpened event received Adx : " + args.ToString());
    }
    public void HandleInterstitialClosedAdx(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosed event received Adx");
    }
    public void HandleInterstitialLeftApplicationAdx(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLeftApplication event received Adx");
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        // Sets the same shared flags as the Adx handler, which ShowInterstitial checks before
        // showing.
        isLoadedInterstitial = true;
        isInterstitialLoading = false;
        _Interstitial.OnAdLoaded -= HandleInterstitialLoaded;
        _Interstitial.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
        Debug.Log("HandleInterstitialLoaded event received : " + args.ToString());
    }
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // No retry starts here. The next request comes from a later load call, such as the one
        // after each close.
        isLoadedInterstitial = false;
        isInterstitialLoading = false;
        _Interstitial.OnAdLoaded -= HandleInterstitialLoaded;
        _Interstitial.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
        Debug.Log("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialOpened event received : " + args.ToString());
    }
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosed event received");
    }
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLeftApplication event received");
    }
    #endregion

    #region Native Ads Callback handlers
    /// <summary>
    /// These native-ad handlers only write log messages.
    /// </summary>
    public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleNativeExpressAdAdLoaded event received");
    }

    public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log(
            "HandleNativeExpressAdFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleNativeExpressAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleNativeExpressAdAdOpened event received");
    }

    public void HandleNativeExpressAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleNativeExpressAdAdClosed event received");
    }

    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleNativeExpressAdAdLeftApplication event received");
    }
    #endregion

    #region RewardBasedVideo Callback handlers

    /// <summary>
    /// Only logs. StartShowAd learns of the load by polling IsLoaded.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLoaded event received " + args.ToString());
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    { 
        Debug.Log(
            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoClosed event received");
        // Reports Closed only when no result has been reported yet. After a reward or a LoadFail
        // the callback is already null, so closing adds no second report. closeCallback is cleared
        // here, not invoked.
        if (resultCallback != null)
        {
            resultCallback(AdsResult.Closed, null);
            resultCallback = null;
            closeCallback = null;
        }
        // A reload is scheduled after every close, whether or not a reward came first.
        StartCoroutine(RewardedDone());
    }

    /// <summary>
    /// Waits one second after the video finishes before it requests the next rewarded video.
    /// </summary>
    IEnumerator RewardedDone()
    {
        yield return new WaitForSeconds(1);
        LoadRewarded();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Type and amount are used only in the log message.
        string type = args.Type;
        double amount = args.Amount;
        // A reward usually arrives before the close event. Reporting here and clearing the
        // callback makes the close handler skip its Closed report.
        if (resultCallback != null)
        {
            resultCallback(AdsResult.Rewarded, null);
            resultCallback = null;
            closeCallback = null;
            StartCoroutine(RewardedDone());
        }
        Debug.Log("HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
