/*
 * Test controller that starts the ad, platform, preference, sound, data and user systems in Start,
 * then sends each button handler on to AdMobMediationManager for banners, interstitials and
 * rewarded video. Rewarded results come back through OnAdCallback, which stores an outcome and an
 * amount in two fields. The AddRewardAds coroutine reads those fields half a second later to
 * choose its popup. SetLoading is passed along with the rewarded call and toggles loadingTopPanel,
 * and both the callback and the coroutine switch that panel off again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class AdMobMediationTest : MonoBehaviour
{
    public UILabel m_Status;
    public GameObject loadingTopPanel;
    
    private bool isRewardAdsSuccess = false;
    private int rewardVideoPrice = 0;

    void Awake()
    {
        

    }

    // Use this for initialization
    void Start()
    {
        //------------------------------------------------------------------
        AdMobMediationManager.Instance.Initialize();
        // Each run of Start sets the interstitial shown count back to zero, right after the ad
        // manager is initialized.
        GameManager.Instance.showedInterstitialAdCount =0;
        PlatformToolsManager.Instance.Initialize();

        //------------------------------------------------------------------
        // 인게임 필요한 것들.

        Prefs.Initialize();
        SoundManager.Instance.InitializeBGM();
        GameDataBase.GetInstance().LoadData();

        //------------------------------------------------------------------
        Common.mainUserInfo = new UserInfo();
        Common.mainUserInfo.LoadData();
    }

    public void OnRequestSmallBanner()
    {
        AdMobMediationManager.Instance.LoadBanner();
    }

    public void OnRequestMiddleBanner() {
        AdMobMediationManager.Instance.RequestMiddleBanner();
    }

    public void OnRequestInterstitial()
    {
        AdMobMediationManager.Instance.LoadInterstitial();
    }

    public void OnShowInterstitial()
    {
        // InterstitialClose is passed as the close callback, and all it does is show an OK popup.
        AdMobMediationManager.Instance.ShowInterstitial(InterstitialClose);
    }
    public void InterstitialClose()
    {
        PopupDialogController.Create("Interstitial Close", "Interstitial Close", PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
    }
    public void OnHideBanner()
    {
        AdMobMediationManager.Instance.HideBanner();
    }

    public void OnDestroyBanner()
    {
        AdMobMediationManager.Instance.DestroyBanner();
    }

    public void OnReqeustRewarded()
    {
        AdMobMediationManager.Instance.LoadRewarded();
    }

    public void OnShowRewardBasedVideo()
    {
        AdMobMediationManager.Instance.ShowRewardBasedVideo(OnAdCallback, SetLoading);
    }

    /// <summary>
    /// Rewarded means success worth 2000. Closed shows no popup and only hides the loading panel.
    /// Any other result counts as a failure that still reports 1000.
    /// </summary>
    public void OnAdCallback(AdMobMediationManager.AdsResult adResult, string msg)
    {
        if (adResult == AdMobMediationManager.AdsResult.Rewarded)
        {
            isRewardAdsSuccess = true;
            rewardVideoPrice = 2000;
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
            rewardVideoPrice = 1000;
            StartCoroutine(AddRewardAds());
        }
    }

    public IEnumerator AddRewardAds() {
        // Waits 0.5 seconds of scaled game time, then shows a success or fail popup with
        // rewardVideoPrice, for example "Vidio Reward : 2000" after a Rewarded result.
        yield return new WaitForSeconds(0.5f);
        loadingTopPanel.SetActive(false);
        if (isRewardAdsSuccess) {
            PopupDialogController.Create("Show Vidio Success", "Vidio Reward : " + rewardVideoPrice.ToString(), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
        }
        else {
            PopupDialogController.Create("Show Vidio Fail", "Vidio Reward : " + rewardVideoPrice.ToString(), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
        }
    }
    

    public void SetLoading()
    {
        // The toggle tests activeInHierarchy rather than the panel's own flag, so a panel under an
        // inactive parent is set active on every call.
        if (loadingTopPanel.gameObject.activeInHierarchy)
            loadingTopPanel.SetActive(false);
        else
            loadingTopPanel.SetActive(true);
    }

    public void FaceBook()
    {    
        SceneManager.LoadScene("AdViewScene");
    }

}
