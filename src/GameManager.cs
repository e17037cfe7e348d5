/*
 * Holds app-wide state such as languages, ad and cross-promotion flags, and multiplayer prices, in
 * a persistent singleton created on demand. Awake reads the device and system languages,
 * initializes the country-code data, keeps the screen awake and records the start time. Other
 * methods restart the game, compute multiplayer costs and winnings from Common.multiPrize and the
 * current arm's bonuses, and start billing once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour 
{
	#region Definitions
	private static GameManager _instance;

	public LanguageType deviceLanguage;
	public LanguageType defalutLanguage;

	public GamePlayMode gamePlayMode;
	public bool crossPromotionBannerShowed;
	public string crossPromotionBannerImage_url = "";
	public string crossPromotionBannerLink_url = "";
	public Texture2D crossPromotionBannerImage;
	public bool isFirstShowMoreGame;
	public int showedInterstitialAdCount;

	public int multiWinPrice;
	public int multiStartNeedPrice;

	public double systemTime;

	public bool isPurchasing = false;

	public bool isBillingInitialize = false;
	#endregion
	
	#region SingletonMethod
	public static GameManager Instance 
	{
		get
		{
			if(null == _instance){
				_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
						
				if(!_instance){
					GameObject container = new GameObject();
					container.name = "GameManager";
			
					_instance = container.AddComponent(typeof(GameManager)) as GameManager;
					DontDestroyOnLoad(container);
				}
			}
			return _instance;
		}
	}
	#endregion
	
	void Awake () 
	{
		deviceLanguage = Common.GetDeviceLang();
		defalutLanguage = Common.GetSystemLanguage();

		CountryCodeDatabase.Initialize();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Milliseconds since the Unix epoch in UTC, as a double.
		systemTime = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	
	#region GameRestart
	/// <summary>
	/// Hides the banner, reinitializes the game database and re-reads the system language before
	/// loading the intro scene.
	/// </summary>
	public void GameRestart()
	{
		AdMobMediationManager.Instance.HideBanner();
		GameDataBase.GetInstance().Initialize();
		defalutLanguage = Common.GetSystemLanguage();
		Application.LoadLevel("0_Intro");
	}
	#endregion

	/// <summary>
	/// The cost is half the prize, minus the loseBonus fraction; for example, prize 1000 with
	/// loseBonus 0.1 gives 500 - 50 = 450. A negative bettingNo returns 0, and the result is also
	/// stored in multiStartNeedPrice.
	/// </summary>
	public int GetMultiPlayBettingPrice(int bettingNo = 0)
	{
		multiStartNeedPrice = 0;

		if(bettingNo < 0)
			return multiStartNeedPrice;

		multiStartNeedPrice = Common.multiPrize[bettingNo] / 2;

		if(GameDataBase.GetInstance().GetArmData((int)Common.mainUserInfo.currentArmIndex).loseBonus > 0.0f && multiStartNeedPrice > 0)
		{
			multiStartNeedPrice -= Mathf.RoundToInt(multiStartNeedPrice * (float)GameDataBase.GetInstance().GetArmData((int)Common.mainUserInfo.currentArmIndex).loseBonus);
		}

		return multiStartNeedPrice;
	}

	/// <summary>
	/// The result goes only into multiWinPrice: prize - round(prize × fee rate) + round(prize ×
	/// winBonus). For example, 1000 with a fee rate of 0.1 and winBonus 0.2 gives 1000 - 100 + 200
	/// = 1100.
	/// </summary>
	public void MultiWinPrice(int bettingNo = 0)
	{
		multiWinPrice = 0;

		if(bettingNo < 0)
			return;

		int fee = Mathf.RoundToInt(Common.multiPrize[bettingNo] * Common.multiPrizeRentalFee[bettingNo]);

		int addPrice = 0;
		if(GameDataBase.GetInstance().GetArmData((int)Common.mainUserInfo.currentArmIndex).winBonus > 0.0f)
		{
			addPrice = Mathf.RoundToInt(Common.multiPrize[bettingNo] * (float)GameDataBase.GetInstance().GetArmData((int)Common.mainUserInfo.currentArmIndex).winBonus);
		}

		multiWinPrice = Common.multiPrize[bettingNo] - fee + addPrice;
	}

	public void OnBillingInitialize()
	{
		// The flag makes InAppManager initialize only on the first call.
		if(!isBillingInitialize)
		{
			isBillingInitialize = true;
			InAppManager.Instance.Initialize();
		}
	}
}
