/*
 * Gathers app and device information for the client and wraps a few Android calls: version
 * strings, package lookups, locale, network country and opening the store page. A lazily created
 * singleton holds the results. Initialize must run before clientVersion and clientVersionCode are
 * read, since both stay empty until then. Most methods go through the Java bridge, starting from
 * the current Unity activity exposed by com.unity3d.player.UnityPlayer. Each Java reference is
 * wrapped in a using block so it is released when that block ends.
 */
using UnityEngine;
using DoozyUI;

/// <summary>
/// 클라이언트 버전과 관련된 정보를 가짐
/// 게임 플랫폼에따라 호출되는 namespace가 다를경우 이곳에서 정보없을 차리할것
/// </summary>
public class PlatformToolsManager : MonoBehaviour {
    /// <summary>
    /// Set only by the Instance getter and stays null until the first access.
    /// </summary>
    private static PlatformToolsManager _instance;
    public static PlatformToolsManager Instance
    {
        // The first access builds a new GameObject carrying this component and marks it
        // DontDestroyOnLoad, so the one instance survives scene loads. An instance already placed
        // in a scene is not looked up; _instance is assigned only here.
        get {
            if (_instance == null) {
                GameObject platformToolsManager = new GameObject("PlatformToolsManager");
                _instance = platformToolsManager.AddComponent<PlatformToolsManager>();
                DontDestroyOnLoad(platformToolsManager);
            }
            return _instance;
        }
    }

    /// <summary>
    /// app 시작전 tool들 초기화
    /// </summary>
    public void Initialize() {
        // Both values are read once and cached in the public fields below, so later reads do not
        // cross the Java bridge again.
        clientVersion = GetAppBundleVersion();
        clientVersionCode = GetAppBuildCode();
        // Reset to false here, and nothing else in this class sets it.
        isiPhoneXDevice = false;
    }
    
    public string clientVersion = "";
    public string clientVersionCode = "";
    
    /// <summary>
    /// 앱 버전
    /// </summary>
    public string GetAppBundleVersion() {
        return Application.version;
    }

    /// <summary>
    /// 앱 빌드 번호
    /// </summary>
    public string GetAppBuildCode() {
        // Stays empty if the nested Java calls end before the assignment.
        string buildVersionCode = "";
        // The PackageManager is reached through the application context of the current activity.
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                using (AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getApplicationContext").Call<AndroidJavaObject>("getPackageManager")) {
                // Resolves the PackageInfo for this app's own package name. versionCode is an int
                // field on it, so a value of 42 is returned as "42".
                using (AndroidJavaObject info = PackageManager.Call<AndroidJavaObject>("getPackageInfo", currentActivity.Call<string>("getPackageName"), PackageManager.GetStatic<int>("GET_ACTIVITIES"))) {
                        buildVersionCode = info.Get<int>("versionCode").ToString();
                        }
                    }
                }
            }
        return buildVersionCode;
    }

    /// <summary>
    /// 앱 bundle 아이디
    /// </summary>
    public string GetAppBundleIdentifier() {
        string bundleIdentifier = "";
        // The package name is taken from the current activity through the same chain of objects
        // used for the build code.
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                using (AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getApplicationContext").Call<AndroidJavaObject>("getPackageManager")) {
                    using (AndroidJavaObject info = PackageManager.Call<AndroidJavaObject>("getPackageInfo", currentActivity.Call<string>("getPackageName"), PackageManager.GetStatic<int>("GET_ACTIVITIES"))) {
                        bundleIdentifier = currentActivity.Call<string>("getPackageName");
                    }
                }
            }
        }
        return bundleIdentifier;
    }

    /// <summary>
    /// 앱 설치 여부
    /// </summary>
    public bool IsAppInstalled(string bundleID) {
        AndroidJavaObject launchIntent = null;
        // The return happens inside the using blocks, so the activity and PackageManager
        // references are disposed after the null check on either path.
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                using (AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getApplicationContext").Call<AndroidJavaObject>("getPackageManager")) {
                    try {
                        // A missing package yields a null intent, and an exception leaves it null
                        // as well; both report the app as not installed.
                        launchIntent = PackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
                    } catch (System.Exception e) {
                        Debug.Log("exception" + e.Message);
                    }
        if (launchIntent == null) {
                        return false;
                    } else {
                        return true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Access an unique device identifier.
    /// (previously UDID, iOS only, now deprected)
    /// </summary>
    public string GetDeviceUUID() {
        // A new random GUID is made on every call and upper-cased, in the 8-4-4-4-12 hex form.
        // Nothing is stored, so two calls give different values.
        return System.Guid.NewGuid().ToString().ToUpper();
    }

    /// <summary>
    /// 현재 기기의 언어
    /// </summary>
    public static string GetCurrentLanguage() {
        string language = "";
        using (AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale")) {
            using (AndroidJavaObject locale = localeClass.CallStatic<AndroidJavaObject>("getDefault")) {
                // Locale.toString joins language and country with an underscore, for example
                // "ko_KR", or gives just "en" when no country is set.
                language = locale.Call<string>("toString");
            }
            return language;
        }
    }

    /// <summary>
    /// marketLink 형식으로 하면 마켓으로 바로 이동하지 않악서 느린 웹페이지 방식으로 연결됨
    /// Call("startActivity") 이렇게 해서 Activity를 실행해서 호출해야한다
    /// 여기서 Application으로 설정해서하면 Crash가 발생함
    /// </summary>
    public void OpenMoregame() {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                using (AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getApplicationContext").Call<AndroidJavaObject>("getPackageManager")) {

                    // Without the Play Store app, it falls back to the browser URL.
                    if (!IsAppInstalled("com.android.vending")) {
                        Application.OpenURL("http://play.google.com/store/apps/dev?id=0000000000000000000");
                    } else {
                        using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri")) {
                            using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "http://play.google.com/store/apps/dev?id=0000000000000000000")) {

                                // Reusing the store's own launch intent makes that app the
                                // handler. The action, category and page data are then set on it
                                // before the activity starts it.
                                using (AndroidJavaObject intent = PackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.android.vending")) {
                                    intent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                                    intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.BROWSABLE");
                                    intent.Call<AndroidJavaObject>("setData", uriObject);
                                    currentActivity.Call("startActivity", intent);
                                }
                            }
                        }
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// OS에서 사용하는 모델명
    /// XXXX : 이런 형식으로 불러오기 때문에 사용불가
    /// </summary>
    public static string GetDeviceModelName() {
        // Always returns an empty string.
        return "";
    }

    /// <summary>
    /// 설치된 국가 확인
    /// </summary>
    public string GetGDPRCoumtryCode() {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                // "phone" is the system service name that returns the TelephonyManager.
                using (AndroidJavaObject telephonyManager = currentActivity.Call<AndroidJavaObject>("getSystemService", "phone")) {
                    // getNetworkCountryIso gives the lowercase ISO 3166-1 code of the registered
                    // network, for example "kr". It can be empty when no network is registered.
                    string region = telephonyManager.Call<string>("getNetworkCountryIso");
                    return region;
                }
            }
        }
    }

    //iPhone Detect Function for Anchor UI
    public bool isiPhoneXDevice;

}
