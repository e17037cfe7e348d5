using UnityEngine;

/// <summary>
/// Scene 0_Intro: IntroLoading with its groups, labels and cameras, the Korean privacy dialog and
/// the GDPR consent.
/// </summary>
public static class IntroScene
{
    public static void Build()
    {
        UIRoot uiRoot = Ui.Add<UIRoot>(null, "UI Root");
        Transform root = uiRoot.transform;
        IntroLoading intro = root.gameObject.AddComponent<IntroLoading>();
        intro.uiRoot = uiRoot;
        intro.camera = Ui.Node(null, "Main Camera");
        intro.guiCamera = Ui.Node(root, "Camera");
        intro.versionLabel = Ui.Label(root, "VersionLabel");

        intro.introUIGroup = Ui.Node(root, "IntroGroup");
        intro.initLoadingUIGroup = Ui.Node(root, "LoadingGroup");
        intro.loadingLabel = Ui.Label(intro.initLoadingUIGroup.transform, "LoadingLabel");
        intro.loadingLabelDesc = Ui.Label(intro.initLoadingUIGroup.transform, "LoadingDescLabel");

        // Both terms must be ticked; each toggle shows its Selected mark while on.
        intro.applyTextDialog = Ui.Node(root, "PrivacyDialog", false);
        Transform top = Ui.Button(intro.applyTextDialog.transform, "TopToggle", intro, "OnApplyPrivateTop").transform;
        intro.topSelected = Ui.Sprite(top, "Selected", false).gameObject;
        Transform bottom = Ui.Button(intro.applyTextDialog.transform, "BottomToggle", intro, "OnApplyPrivateBottom").transform;
        intro.bottomSelected = Ui.Sprite(bottom, "Selected", false).gameObject;

        intro.gdprController = Gdpr(root, Ui.Node(root, "LoadingTopPanel", false));
    }

    /// <summary>The GDPR consent: the intro and settings check panels and the quit notice.</summary>
    public static GDPRController Gdpr(Transform parent, GameObject loadingTopPanel)
    {
        GDPRController gdpr = Ui.Add<GDPRController>(parent, "GDPR");
        Transform t = gdpr.transform;
        gdpr.loadingTopPanel = loadingTopPanel;
        gdpr.debugLabel = Ui.Label(t, "DebugLabel", false);

        gdpr.introGDPRCheckObject = ConsentPanel(gdpr, "IntroGDPRCheck");
        // A close on the intro panel refuses, as OnDisagree does there (inferred: no other handler).
        gdpr.introCloseButton = Ui.Button(gdpr.introGDPRCheckObject.transform, "CloseButton", gdpr, "OnDisagree").gameObject;
        gdpr.settingGDPRCheckObject = ConsentPanel(gdpr, "SettingGDPRCheck");
        gdpr.settingCloseButton = Ui.Button(gdpr.settingGDPRCheckObject.transform, "CloseButton", gdpr, "OnCloseSettingGDPRCheckObject").gameObject;

        gdpr.settingGDPRAppCloseObject = Ui.Node(t, "GDPRAppClose", false);
        Ui.Button(gdpr.settingGDPRAppCloseObject.transform, "AppQuitButton", gdpr, "OnClickAppQuit");
        Ui.Button(gdpr.settingGDPRAppCloseObject.transform, "AppQuitCancelButton", gdpr, "OnClickCloseAppQuit");
        return gdpr;
    }

    static GameObject ConsentPanel(GDPRController gdpr, string name)
    {
        GameObject panel = Ui.Node(gdpr.transform, name, false);
        Ui.Button(panel.transform, "AgreeButton", gdpr, "OnAgrre");
        Ui.Button(panel.transform, "DisagreeButton", gdpr, "OnDisagree");
        Ui.Button(panel.transform, "LearnMoreButton", gdpr, "OnClickLearnMoreButton");
        return panel;
    }
}
