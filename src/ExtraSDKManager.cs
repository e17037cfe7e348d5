/*
 * Sets up Firebase Analytics and forwards game events to it through a lazily created persistent
 * singleton. Initialize starts an asynchronous dependency check. Only when the check reports
 * Available does InitializeFirebase enable collection, set session limits and mark the manager as
 * initialized.
 */
using System;
using UnityEngine;
using Firebase.Analytics;

public class ExtraSDKManager : UnityEngine.MonoBehaviour 
{
	#region Definitions
	private static ExtraSDKManager _instance;
	private bool init = false;
	#endregion
	
	#region SingletonMethod
	public static ExtraSDKManager Instance 
	{
		get
		{
			if(null == _instance){
				_instance = FindObjectOfType(typeof(ExtraSDKManager)) as ExtraSDKManager;
						
				if(!_instance){
					GameObject container = new GameObject();
					container.name = "ExtraSDKManager";
			
					_instance = container.AddComponent(typeof(ExtraSDKManager)) as ExtraSDKManager;
					DontDestroyOnLoad(container);
				}
			}
			return _instance;
		}
	}
	#endregion

	/// <summary>
	/// Holds UnavailableOther until the asynchronous check returns its result.
	/// </summary>
	Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

	public void Initialize()
	{
		if(init) return;

		// Initialize returns immediately; init becomes true only inside InitializeFirebase, so
		// calls made before then start another check.
		Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
			dependencyStatus = task.Result;
			if (dependencyStatus == Firebase.DependencyStatus.Available)
			{
				InitializeFirebase();
			}
			else
			{
				UnityEngine.Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
			}
		});
	}

	void InitializeFirebase()
	{
		FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
		// A session must last 10 seconds to count and ends after 30 minutes of inactivity.
		FirebaseAnalytics.SetMinimumSessionDuration(new TimeSpan(0, 0, 10));
		FirebaseAnalytics.SetSessionTimeoutDuration(new TimeSpan(0, 30, 0));
		init = true;
	}

	public void LogEvent(string name, string itemName = "", BuyType virtualCurrencyName = BuyType.Size, string value = "")
	{
		// itemName is the parameter name and value is the parameter value of the single logged
		// parameter.
		FirebaseAnalytics.LogEvent(name, itemName, value);
	}



	public void LogEventBuy(string name, string itemName = "", BuyType virtualCurrencyName = BuyType.Size, ulong value = 0)
	{
		// When the currency is the enum's default value, the value is logged as 0.
		if (virtualCurrencyName == default(BuyType))
		{
			value = 0;
		}
		FirebaseAnalytics.LogEvent(
				FirebaseAnalytics.EventSpendVirtualCurrency,
				new Parameter[] {
					new Parameter (FirebaseAnalytics.ParameterItemName, itemName),
					new Parameter (FirebaseAnalytics.ParameterVirtualCurrencyName, virtualCurrencyName.ToString()),
					new Parameter (FirebaseAnalytics.ParameterValue, value)
				}
		);
	}
}
