/*
 * Serves ads from AdMob and Unity Ads and passes their outcomes back to game code through stored
 * callbacks. Initialize copies unit ids from GameDataBase, subscribes to the AdMob rewarded video
 * events and starts the first load. AdLoadState then tracks that rewarded video from idle through
 * loading, loaded, shown or failed. ShowAD waits on that state. ShowVideoAD reuses the same state
 * to pick a random network each frame for up to waitingTime seconds, and falls back between Unity
 * Ads and the Vungle path. Interstitials keep their own flags, mute audio while showing and reload
 * after every close.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using System;

public class AdsManager : MonoBehaviour
{
	private static AdsManager _instance;
	/// <summary>
	/// Returns the scene's AdsManager, or creates one on a new persistent GameObject if none
	/// exists. The "== false" test uses Unity's object-to-bool conversion, which gives false for a
	/// missing or destroyed object.
	/// </summary>
	public static AdsManager Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = GameObject.FindObjectOfType<AdsManager>();
				if (_instance == false)
				{
					GameObject obj = new GameObject();
					obj.name = "AdsManager";
					_instance = obj.AddComponent(typeof(AdsManager)) as AdsManager;
					DontDestroyOnLoad(obj);
				}
				
			}
			return _instance;
		}
	}

	/// <summary>
	/// Seconds that PlayShowAd has spent waiting for a network to report ready. It is compared
	/// against waitingTime, which Initialize sets to 5.
	/// </summary>
	private float timer;
	private int waitingTime;

	/// <summary>
	/// Built by AdLoad and reused by LoadBanner and LoadInterstitial, so those loads rely on AdLoad
	/// having run its first branch.
	/// </summary>
	AdRequest request;
    AdRequest request_test;

	// AdMob
    BannerView bannerView;
    int stansAssetBaanerId;
    bool isShowStansAssetBaaner;
    
    InterstitialAd interstitial;

#region Common
	
	/// <summary>
	/// Shared by every show path. The latest ShowAD, ShowVideoAD or ShowInterstitial call replaces
	/// any pending callback, and each callback is cleared after its single invocation.
	/// </summary>
	System.Action<AdResult, string> resultCallback;
	System.Action closeCallback;
	
	bool setRewardEvent;

	/// <summary>
	/// Already is the default value and means idle. AdLoad only starts a request from this state,
	/// so setting the state back to Already is how the close and failure paths ask for a new load.
	/// </summary>
	private enum AdLoadState
	{
		Already,
		Loading,
		Loaded,
		Show,
		Failed,
	}
    AdLoadState adLoadState;
	
	private string adLoadFailMsg;
	/// <summary>
	/// True from a show request until the ad closes or fails to load.
	/// </summary>
	public bool isAdStart;

#endregion

	private string bannerId = string.Empty;
	private string interstitialId = string.Empty;
	private string videoId = string.Empty;

	/// <summary>
	/// Must run before any show call, because it fills the ids, the request and the event handlers
	/// that the rest of the class reads. The Android ids become the active banner, interstitial and
	/// AdColony ids.
	/// </summary>
	public void Initialize()
	{
		timer = 0;
		waitingTime = 5;
		IsPlayingBGM = false;
		IsPlayingSFX = false;
		vungleAdTimer = 0;
		isVungleAdStarted = false;
		isVungleAdStartedvideo = false;
		
		GoogleMobileAdSettings.Instance.Android_BannersUnitId = GameDataBase.GetInstance().admob_Android_Banner;
		GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId = GameDataBase.GetInstance().admob_Android_Interstitial;
		GoogleMobileAdSettings.Instance.IOS_BannersUnitId = GameDataBase.GetInstance().admob_IOS_Banner;
		GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId = GameDataBase.GetInstance().admob_IOS_Interstitial;
		
		unityAds_Android = GameDataBase.GetInstance().unityAds_Android;
		unityAds_Ios = GameDataBase.GetInstance().unityAds_IOS;
		
		adcolony_Android = GameDataBase.GetInstance().adColony_Android_AppID;
		adcolony_zoneString_Android = GameDataBase.GetInstance().adColony_Android_ZoneID;
        adcolony_Ios = GameDataBase.GetInstance().adColony_IOS_AppID;
		adcolony_zoneString_Ios = GameDataBase.GetInstance().adColony_IOS_ZoneID;
		
		vungle_Android = GameDataBase.GetInstance().vungle_Android;
		vungle_Ios = GameDataBase.GetInstance().vungle_IOS;
		
        bannerId = GoogleMobileAdSettings.Instance.Android_BannersUnitId;
		interstitialId = GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId;
		adcolony_appId = adcolony_Android;
		adcolony_zoneString = adcolony_zoneString_Android;
		
		// SetEvents already calls AdLoad on its first run, so this second AdLoad finds the state
		// past Already and only clears isLoadedInterstitial.
		SetEvents();
		AdLoad();
	}

	/// <summary>
	/// setRewardEvent stops repeated Initialize calls from subscribing the same handlers twice,
	/// which would run each rewarded handler once per subscription.
	/// </summary>
	private void SetEvents()
	{
		if (setRewardEvent == false)
		{
			setRewardEvent = true;
			RewardBasedVideoAd.Instance.OnAdLoaded += OnAdLoaded;
			RewardBasedVideoAd.Instance.OnAdFailedToLoad += OnAdFailedToLoad;
			RewardBasedVideoAd.Instance.OnAdRewarded += OnAdRewarded;
			RewardBasedVideoAd.Instance.OnAdClosed += OnAdClosed;

			AdLoad();
		}
	}

	/// <summary>
	/// Starts an AdMob rewarded load and initialises the AdMob and Unity Ads SDKs, but only from
	/// the Already state; from any other state the running load is left alone. In every case it
	/// marks the interstitial as not loaded.
	/// </summary>
	public void AdLoad()
	{
        if(adLoadState == AdLoadState.Already)
        {
			adLoadState = AdLoadState.Loading;

			request = new AdRequest.Builder().Build();
			RewardBasedVideoAd.Instance.LoadAd(request, videoId);

			GoogleMobileAd.Init();
			
			Advertisement.Initialize(unityAds_Android, false);
			
			adcolony_appId = adcolony_Android;
			adcolony_zoneString = adcolony_zoneString_Android;
        }
        isLoadedInterstitial = false;
	}

    public void LoadBanner()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}

        // A new BannerView is made on every call, so the old one is destroyed first to keep a
        // single banner alive.
        DestroyBanner();
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);
        bannerView.LoadAd(request);
	}

    public void ShowBanner()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable || bannerView == null)
        {
            return;
        }

        bannerView.Show();
    }

	public void HideBanner()
	{
		if (bannerView != null)
			bannerView.Hide();
	}

    public void DestroyBanner()
    {
        if (bannerView == null)
        {
            return;
        }

        bannerView.Destroy();
        bannerView = null;


    }

	public void LoadInterstitial()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}

		// Blocks a second request while one is pending or an ad is already waiting. A close or a
		// load failure clears these flags so the next load can start.
		if (isLoadedInterstitial || isInterstitialLoading)
		{
			return;
		}
		isLoadedInterstitial = false;
		isInterstitialLoading = true;
		
		// The previous ad object is released before its replacement takes the field. The loaded
		// and failed handlers are attached to the new object only.
		if (interstitial != null)
			interstitial.Destroy();
		interstitial = null;
		interstitial = new InterstitialAd(interstitialId);

		interstitial.OnAdLoaded += OnAdLoadedInterstitial;
		interstitial.OnAdFailedToLoad += OnAdFailedToLoadInterstitial;

		interstitial.LoadAd(request);
	}

    /// <summary>
    /// Stores closeCallback, records the current audio state and mutes it. It then shows the loaded
    /// ad, or, when offline or with nothing loaded, runs the close path at once so the caller's
    /// callback still fires.
    /// </summary>
    public void ShowInterstitial(System.Action closeCallback)
	{
		isPlayInterstitial = true;
        this.closeCallback = closeCallback;
		if (interstitial != null)
		{
			interstitial.OnAdClosed += OnCloseInterstitial;
		}
		// The counter is reset on every show request, including requests that end without an ad
		// being displayed.
		GameManager.Instance.showedInterstitialAdCount = 0;

		IsPlayingBGM = false;
		IsPlayingSFX = false;
		// These flags record which channels were on before muting, so CloseInterstitial only
		// re-enables the channels this call turned off.
		IsPlayingBGM = SoundManager.Instance.IsPlayBGM();
		IsPlayingSFX = Prefs.GetBoolean(PrefsKeys.SettingSFX, true);
		if (IsPlayingBGM)
		{
			SoundManager.Instance.SetEnableBGM(false);
		}
		if (IsPlayingSFX)
		{
			SoundManager.Instance.SetEnableSFX(false);
		}
		
		if (isLoadedInterstitial == false || Application.internetReachability == NetworkReachability.NotReachable)
		{
			OnCloseInterstitial();
		}
		else
		{
			interstitial.Show();
		}
	}

    public void OnCloseInterstitial(object sender = null, EventArgs args = null)
    {
		// isPlayInterstitial makes this run once per ShowInterstitial, even if both the direct
		// call and the ad's close event reach it.
		if (isPlayInterstitial == false) return;
		Debug.Log("OnCloseInterstitial");
		isPlayInterstitial = false;
        isLoadedInterstitial = false;
        if (interstitial != null)
        {
            interstitial.OnAdClosed -= OnCloseInterstitial;
        }
		
		StartCoroutine(CloseInterstitial());
    }
	/// <summary>
	/// Half a second after the close, it restores each muted channel to its saved preference
	/// (default on), runs and clears the close callback, and then requests the next interstitial.
	/// </summary>
	public IEnumerator CloseInterstitial()
	{
		Debug.Log("CloseInterstitial");
		yield return new WaitForSeconds(0.5f);
		
		if (IsPlayingBGM)
		{
			SoundManager.Instance.SetEnableBGM(Prefs.GetBoolean(PrefsKeys.SettingBGM, true));
		}
		if (IsPlayingSFX)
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
		// isLoadedInterstitial was cleared in OnCloseInterstitial, so this load goes ahead unless
		// another one is already pending.
		LoadInterstitial();
	}
	
    public bool isPlayInterstitial;
	
	public bool isLoadedInterstitial;
	public bool isInterstitialLoading;

#region Interstitial

    public void OnAdLoadedInterstitial(object sender, EventArgs args)
    {
		// Both handlers detach themselves, so a later load on the same object cannot report twice.
		isLoadedInterstitial = true;
		isInterstitialLoading = false;

		interstitial.OnAdLoaded -= OnAdLoadedInterstitial;
		interstitial.OnAdFailedToLoad -= OnAdFailedToLoadInterstitial;
		Debug.Log("OnAdLoadedInterstitial");
    }
	
    public void OnAdFailedToLoadInterstitial(object sender, EventArgs args)
    {
		isLoadedInterstitial = false;
		isInterstitialLoading = false;

		interstitial.OnAdLoaded -= OnAdLoadedInterstitial;
		interstitial.OnAdFailedToLoad -= OnAdFailedToLoadInterstitial;
		Debug.Log("OnAdFailedToLoadInterstitial");
    }
	
#endregion

	/// <summary>
	/// Offline, only closeCallback runs; resultCallback is never stored or called.
	/// </summary>
	public void ShowAD(System.Action<AdResult, string> resultCallback, System.Action closeCallback)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            closeCallback();
            return;
        }

        this.resultCallback = resultCallback;
        this.closeCallback = closeCallback;
		isAdStart = true;

        StartCoroutine(StartShowAd());
	}

	/// <summary>
	/// Polls each frame while the rewarded load is pending. If the state is Loaded, the ad is
	/// shown. Any other state reports LoadFail with the last AdMob error message.
	/// </summary>
	public IEnumerator StartShowAd()
	{
		while (adLoadState == AdLoadState.Loading)
		{
			yield return new WaitForEndOfFrame();
		}
		
		if (adLoadState == AdLoadState.Loaded)
		{
			adLoadState = AdLoadState.Show;
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance.Show();
		}
		else if (resultCallback != null)
		{
			isAdStart = false;
            resultCallback(AdResult.LoadFail, adLoadFailMsg);
            resultCallback = null;
			// Past the Loading loop and the Loaded test, the state can be neither, so this branch
			// always resets the state to Already and starts a new load.
			if (adLoadState != AdLoadState.Loaded && adLoadState != AdLoadState.Loading)
			{
				adLoadState = AdLoadState.Already;
				AdLoad();
			}
        }
	}

    public void OnAdLoaded(object sender, EventArgs args)
    {
		adLoadState = AdLoadState.Loaded;
    }

    /// <summary>
    /// Stores the SDK message so the next failed show can pass it to resultCallback.
    /// </summary>
    public void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		adLoadState = AdLoadState.Failed;
		adLoadFailMsg = args.Message;
		Debug.Log("admob : " + args.Message);
    }

    /// <summary>
    /// Runs the caller's close callback, then reloads. After a display the state is Show, so it
    /// goes back to Already and AdLoad requests the next ad.
    /// </summary>
    public void OnAdClosed(object sender, EventArgs args)
    {
		isAdStart = false;
		if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
		}

		if (adLoadState != AdLoadState.Loaded && adLoadState != AdLoadState.Loading)
		{
			adLoadState = AdLoadState.Already;
			AdLoad();
		}
    }

    /// <summary>
    /// Reports the reward through resultCallback; OnAdClosed reports the close separately.
    /// </summary>
    public void OnAdRewarded(object sender, Reward args)
    {
        Debug.Log("User rewarded with: " + args.Amount.ToString() + " " + args.Type);

        if (resultCallback != null)
        {
            resultCallback(AdResult.Rewarded, null);
            resultCallback = null;
        }
    }

	public enum AdResult
	{
		LoadFail,
		Rewarded,
		Closed,
	}

#region VideoAds -> UnityAds -> Adcolony -> Vungle

/// <summary>
/// Size is the number of networks. It serves as the exclusive upper bound for Random.Range, so
/// picks run from 0 to 2, and as the initial value it means no network has been chosen.
/// </summary>
private enum SelectAds
	{
		UnityAds,
		Adcolony,
		Vungle,
		Size,
	}
	
	private string unityAds_Android = string.Empty;
	private string unityAds_Ios = string.Empty;
	
	private string adcolony_Android = string.Empty;
	private string adcolony_zoneString_Android = string.Empty;
	
	private string adcolony_Ios = string.Empty;
	private string adcolony_zoneString_Ios = string.Empty;
	
	private string adcolony_appId = string.Empty;
	private string adcolony_zoneString = string.Empty;
	
	private string vungle_Android = string.Empty;
	private string vungle_Ios = string.Empty;
	/// <summary>
	/// Starts true, so the Vungle path counts as ready until adPlayableEvent reports otherwise.
	/// </summary>
	private bool vungle_Ready = true;
	private SelectAds selectAds = SelectAds.Size;

    /// <summary>
    /// Clears the three per-network failure flags so each attempt starts fresh. It then forces the
    /// state to Loading so that PlayShowAd starts polling.
    /// </summary>
    public void ShowVideoAD(System.Action<AdResult, string> resultCallback, System.Action closeCallback)
    {
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			isAdStart = false;
			closeCallback();
			return;
		}
		
		unityAdsShowFail = false;
		adcolonyShowFail = false;
		vungleShowFail = false;
		
		timer = 0;
		adLoadState = AdLoadState.Loading;
        this.resultCallback = resultCallback;
        this.closeCallback = closeCallback;
		isAdStart = true;

        StartCoroutine(PlayShowAd());
	}
	
	/// <summary>
	/// Each frame picks a network at random and tests whether it is ready. The first ready pick
	/// leaves the loop with that network still held in selectAds. An AdColony pick never counts as
	/// ready here.
	/// </summary>
	public IEnumerator PlayShowAd()
	{
		while (adLoadState == AdLoadState.Loading)
		{
			timer += Time.deltaTime;
			// Example: at 60 frames per second, deltaTime is about 0.0167, so the timer passes
			// waitingTime (5) after about 300 frames, reports LoadFail and leaves the loop. That
			// call clears the callback, so the else-if after the loop does not report a second
			// time.
			if (timer > waitingTime)
			{
				OnVideoAdFailedToLoad();
				timer = 0;
				break;
			}
			
			selectAds = (SelectAds)UnityEngine.Random.Range(0, (int)SelectAds.Size);
			
			switch (selectAds)
			{
				case SelectAds.UnityAds:
					if (Advertisement.IsReady(GameDataBase.GetInstance().unityAds_Android_Placement))
					{
						adLoadState = AdLoadState.Loaded;
					}
					else
					{
						adLoadState = AdLoadState.Loading;
					}
					break;
				case SelectAds.Adcolony:
					adLoadState = AdLoadState.Loading;
					break;
				case SelectAds.Vungle:
					if (vungle_Ready)
					{
						adLoadState = AdLoadState.Loaded;
					}
					else
					{
						adLoadState = AdLoadState.Loading;
					}
					break;
				default:
					adLoadState = AdLoadState.Loading;
					break;
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		if (adLoadState == AdLoadState.Loaded)
		{
			adLoadState = AdLoadState.Show;
			switch (selectAds)
			{
				case SelectAds.UnityAds:
					OnUnityAds();
					break;
				case SelectAds.Adcolony:
					OnAdcolony();
					break;
				case SelectAds.Vungle:
					OnVungle();
					break;
				default:
					OnVideoAdFailedToLoad();
					break;
			}
		}
		else if (this.resultCallback != null)
		{
			OnVideoAdFailedToLoad();
        }
	}

    /// <summary>
    /// Ends a failed video attempt with LoadFail and the stored message. It calls resultCallback
    /// without a null check, so it expects a callback to be pending.
    /// </summary>
    public void OnVideoAdFailedToLoad()
    {
		isAdStart = false;
        resultCallback(AdResult.LoadFail, adLoadFailMsg);
        resultCallback = null;
    }

    /// <summary>
    /// Used for a skipped Unity Ads video: the close callback runs, but no reward is reported.
    /// </summary>
    public void OnVideoAdClosed()
    {
		isAdStart = false;
		if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
		}
    }

    public void OnVideoAdRewarded()
    {
        if (resultCallback != null)
        {
            resultCallback(AdResult.Rewarded, null);
            resultCallback = null;
        }
    }

    // UnityAds

    public void OnUnityAds()
    {
        // If Unity Ads cannot show, the Vungle path is tried next. If Vungle already failed in
        // this attempt, the attempt fails.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleUnityAdsShowResult };
            Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			unityAdsShowFail = true;
            if (vungleShowFail == false)
            {
                OnVungle();
			}
			else
			{
				OnVideoAdFailedToLoad();
			}
        }
    }
	
	/// <summary>
	/// Finished grants the reward and Skipped only closes. Failed falls back to Vungle in the same
	/// way as a Unity Ads video that is not ready.
	/// </summary>
	void HandleUnityAdsShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                OnVideoAdRewarded();
                break;
            case ShowResult.Skipped:
                OnVideoAdClosed();
                break;
            case ShowResult.Failed:
				unityAdsShowFail = true;
                if (vungleShowFail == false)
                {
                    OnVungle();
				}
				else
				{
					OnVideoAdFailedToLoad();
				}
                break;
        }
    }
    
    //Adcolony
	
    public void OnAdcolony()
    {
	}
	
	/// <summary>
	/// Per-attempt failure marks, reset by ShowVideoAD. Each fallback checks them, so a network
	/// that has failed is not tried again and the fallback chain cannot loop.
	/// </summary>
	bool unityAdsShowFail;
	bool adcolonyShowFail;
	bool vungleShowFail;
	
	void OnVideoStarted() { }

    /// <summary>
    /// When the AdColony video was not shown, this falls back to Unity Ads first, then Vungle, and
    /// otherwise fails the attempt.
    /// </summary>
    private void OnVideoFinished(bool ad_shown)
    {
        if (ad_shown)
        {
			OnVideoAdRewarded();
		}
		else
		{
			adcolonyShowFail = true;
            if (unityAdsShowFail == false)
            {
                OnUnityAds();
			}
            else if (vungleShowFail == false)
            {
                OnVungle();
			}
			else
			{
				OnVideoAdFailedToLoad();
			}
		}
    }

    //Vungle
    public void OnVungle()
    {
        // When Vungle is ready, this only arms the FixedUpdate watchdog, and onAdStartedEvent must
        // follow within 5 seconds. When it is not ready, it falls back to Unity Ads unless Unity
        // Ads already failed.
        if (vungle_Ready)
        {
            vungleAdTimer = 0;
            isVungleAdStarted = true;
            isVungleAdStartedvideo = false;
        }
        else
        {
            vungleAdTimer = 0;
            isVungleAdStarted = false;
            isVungleAdStartedvideo = false;
			vungleShowFail = true;
            if (unityAdsShowFail == false)
            {
                OnUnityAds();
			}
			else
			{
				OnVideoAdFailedToLoad();
			}
        }
    }

	/// <summary>
	/// Counts seconds since OnVungle armed the watchdog. isVungleAdStarted means the watchdog is
	/// armed; isVungleAdStartedvideo means the video has begun.
	/// </summary>
	float vungleAdTimer;
	
	bool isVungleAdStarted;
	bool isVungleAdStartedvideo;
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime is the fixed step, so with a step of 0.02 s the timer
	/// passes 5 after about 250 steps and the attempt falls back.
	/// </summary>
	private void FixedUpdate()
	{
        if (isVungleAdStarted && !isVungleAdStartedvideo) // When video didn't show within 5 seconds after ad's out
        {
            vungleAdTimer += Time.deltaTime;
			
            if (vungleAdTimer > 5f)
            {
                vungleAdTimer = 0;
                isVungleAdStarted = false;
                isVungleAdStartedvideo = false;
				vungleShowFail = true;
                if (unityAdsShowFail == false)
                {
                    OnUnityAds();
				}
				else
				{
					OnVideoAdFailedToLoad();
				}
            }
		}
	}
	
	/// <summary>
	/// Marks the video as begun and resets the timer, which stops the watchdog from failing this
	/// attempt.
	/// </summary>
	void onAdStartedEvent()
    {
        isVungleAdStartedvideo = true;

        vungleAdTimer = 0;
    }
    /// <summary>
    /// Sets the readiness flag that PlayShowAd and OnVungle read.
    /// </summary>
    void adPlayableEvent(bool playable)
    {
        vungle_Ready = playable;
    }

#endregion

#region Sound Settings
	
	/// <summary>
	/// Set by ShowInterstitial to what was playing before muting, and cleared once
	/// CloseInterstitial has restored it.
	/// </summary>
	bool IsPlayingBGM;
	bool IsPlayingSFX;

#endregion
}
