using UnityEngine;

/// <summary>
/// Scene AdMobMediationTest (the ad test screen): AdMobMediationTest with the loading panel and
/// one button per handler.
/// </summary>
public static class AdTestScene
{
    public static void Build()
    {
        Transform root = Ui.Add<UIRoot>(null, "UI Root").transform;
        AdMobMediationTest test = root.gameObject.AddComponent<AdMobMediationTest>();
        foreach (string handler in new[] { "OnRequestSmallBanner", "OnRequestMiddleBanner", "OnHideBanner", "OnDestroyBanner",
            "OnRequestInterstitial", "OnShowInterstitial", "OnReqeustRewarded", "OnShowRewardBasedVideo", "FaceBook" })
        {
            Ui.Button(root, handler, test, handler);
        }
        test.loadingTopPanel = Ui.Node(root, "LoadingTopPanel", false);
    }
}
