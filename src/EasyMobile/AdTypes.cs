/*
 * Declares the enums that select ad networks and formats, banner placement, consent and region
 * status, notification options and in-app purchase stores. AdNetwork, InterstitialAdNetwork and
 * RewardedAdNetwork list the same networks in the same order, so their members carry equal
 * numbers. BannerAdNetwork keeps only some networks but pins each one to its AdNetwork number.
 * EEACountries starts with None, so its zero value names no country.
 */
namespace EasyMobile
{
    public enum AdChildDirectedTreatment
    {
        Unspecified,
        Yes,
        No
    }
}

namespace EasyMobile
{
    public enum AdNetwork 
    {
        None,
        AdColony, 
        AdMob,
        AudienceNetwork,
        Chartboost,
        Heyzap,
        IronSource,
        MoPub,
        TapJoy,
        UnityAds
    }
}

namespace EasyMobile
{
    // Screen orientations that ads should support.
    public enum AdOrientation
    {
        AdOrientationPortrait,
        AdOrientationLandscape,
        AdOrientationAll
    }
}

namespace EasyMobile
{
    public enum AdType
    {
        Banner,
        Interstitial,
        Rewarded
    }
}

namespace EasyMobile
{
    /// <summary>
    /// The gaps at 1 and 4 keep each member equal to its AdNetwork counterpart, for example MoPub
    /// is 7 in both, so a cast between the two enums lands on the same network.
    /// </summary>
    public enum BannerAdNetwork
    {
        None = 0,
        AdMob = 2,
        AudienceNetwork = 3,
        Heyzap = 5,
        IronSource = 6,
        MoPub = 7
    }
}

namespace EasyMobile
{
    public enum BannerAdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}

namespace EasyMobile
{
	public enum ClipPlayerScaleMode
	{
		None,
		AutoHeight,
		AutoWidth
	}
}

namespace EasyMobile
{
	public enum ConsentStatus
	{
		Unknown,
		Granted,
		Revoked
	}
}

namespace EasyMobile
{
	public enum EEACountries
	{
		None,
		AT,
		BE,
		BG,
		HR,
		CY,
		CZ,
		DK,
		EE,
		FI,
		FR,
		DE,
		GR,
		HU,
		IE,
		IT,
		LV,
		LT,
		LU,
		MT,
		NL,
		PL,
		PT,
		RO,
		SK,
		SI,
		ES,
		SE,
		GB,
		GF,
		PF,
		TF,
		EL,
		UK,
		IS,
		LI,
		NO,
		CH,
		AL,
		BA,
		MK,
		XK,
		ME,
		RS,
		TR
	}
}

namespace EasyMobile
{
	public enum EEARegionStatus
	{
		Unknown,
		InEEA,
		NotInEEA
	}
}

namespace EasyMobile
{
	/// <summary>
	/// Validation methods that can be carried out to check
	/// if the device is in one of the zones defined by the EEACountries enumeration.
	/// </summary>
	public enum EEARegionValidationMethods
	{
		GoogleService,
		Telephony,
		Timezone,
		Locale
	}
}

namespace EasyMobile
{
    /// <summary>
    /// IAPAndroidStore repeats IAPStore's first five members in the same order, so those share
    /// values 0 to 4. At 5, IAPAndroidStore has NotSpecified where IAPStore has MacAppStore, so
    /// casting between them at 5 does not match.
    /// </summary>
    public enum IAPAndroidStore
    {
        GooglePlay,
        AmazonAppStore,
        CloudMoolah,
        SamsungApps,
        XiaomiMiPay,
        NotSpecified
    }

    public enum IAPProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum IAPStore
    {
        GooglePlay,
        AmazonAppStore,
        CloudMoolah,
        SamsungApps,
        XiaomiMiPay,
        MacAppStore,
        AppleAppStore,
        WinRT,
        TizenStore,
        FacebookStore
    }
}

namespace EasyMobile
{
    public enum InterstitialAdNetwork
    {
        None,
        AdColony,
        AdMob,
        AudienceNetwork,
        Chartboost,
        Heyzap,
        IronSource,
        MoPub,
        TapJoy,
        UnityAds
    }
}

namespace EasyMobile
{
    /// <summary>
    /// The values are distinct powers of two so options combine with bitwise OR; Alert | Sound is
    /// 5, and 0 selects no option.
    /// </summary>
    [System.Flags]
    public enum NotificationAuthOptions 
    {
        Alert = 1,
        Badge = 2,
        Sound = 4
    }
}

namespace EasyMobile
{
    public enum NotificationRepeat
    {
        None,
        EveryMinute,
        EveryHour,
        EveryDay,
        EveryWeek,
    }
}

namespace EasyMobile
{
    public enum PushNotificationProvider
    {
        None,
        OneSignal,
        Firebase
    }
}

namespace EasyMobile
{
    public enum RewardedAdNetwork
    {
        None,
        AdColony,
        AdMob,
        AudienceNetwork,
        Chartboost,
        Heyzap,
        IronSource,
        MoPub,
        TapJoy,
        UnityAds
    }
}
