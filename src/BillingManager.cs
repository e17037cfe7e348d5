/*
 * Handles in-app purchases and purchase restores, and grants restored goods to the player. A
 * purchase stores one set of success, fail and cancel callbacks, subscribes for a single result
 * and routes it to one of them. A restore is allowed only after a successful billing connection.
 * It listens to the iOS store events, adds up cash, gold and item counts from each restored
 * transaction, and grants them when the restore completes. It then saves to the cloud when signed
 * in and ends in EndCloudSave, which shows a summary and clears the totals.
 */
using SA.Common.Pattern;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using Assets.Scripts.Util;

public class BillingManager : MonoBehaviour
{
	private static BillingManager _instance;
	/// <summary>
	/// Returns the scene's BillingManager, or creates one on a new persistent GameObject when none
	/// exists.
	/// </summary>
	public static BillingManager Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = GameObject.FindObjectOfType<BillingManager>();
				if (_instance == false)
				{
					GameObject obj = new GameObject("BillingManager");
					_instance = obj.AddComponent(typeof(BillingManager)) as BillingManager;
					DontDestroyOnLoad(obj);
				}
				
			}
			return _instance;
		}
	}

	/// <summary>
	/// The item being bought; kept only until the purchase result arrives.
	/// </summary>
	private ShopData purchaseShopData;
	private PackageData purchasePackageData;
	
    /// <summary>
    /// Only one purchase can be pending at a time. A new StartPurchase call overwrites these, and a
    /// result clears all three once the chosen one has run.
    /// </summary>
    private System.Action successCallback;
    private System.Action failCallback;
    private System.Action cancelCallback;
	
	/// <summary>
	/// Running totals for the current restore. They are zeroed when a restore starts and again
	/// after EndCloudSave has shown them.
	/// </summary>
	int restoreCashSum;
	int restorePackageCashSum;
	int restorePackageGoldSum;
	int restorePackageNoWindSum;
	int restorePackageZoonSum;
	
	/// <summary>
	/// isRestored is set when any restored product matches a shop or package entry. isRecoveryStart
	/// blocks a second restore until OnRestoreComplete runs.
	/// </summary>
	bool isRestored;
	bool isInitialized;
	bool isRecoveryStart;
	
	/// <summary>
	/// Leaves isInitialized false; only a successful connection result sets it to true.
	/// </summary>
	public void Initialize()
	{
		if (isInitialized)
		{
			return;
		}

		isInitialized = false;
		isRestored = false;
	}

	private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
	{
        // Detaches itself so a later connection result does not run this handler again.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
		if (result.isSuccess)
		{
			isInitialized = true;
            Debug.Log("Billing Connected");
            ISN_Logger.Log("Billing Connected", LogType.Log);
		}
		else
		{
			isInitialized = false;
            Debug.Log("Billing Failed to connect");
            ISN_Logger.Log("Billing Failed to connect", LogType.Log);
        }
    }
	
	public void StartPurchase(ShopData purchaseShopData, System.Action successCallback, System.Action failCallback, System.Action cancelCallback)
	{
		this.purchaseShopData = purchaseShopData;
		this.successCallback = successCallback;
		this.failCallback = failCallback;
        this.cancelCallback = cancelCallback;
		StartPurchase(purchaseShopData.itemId);
	}
	
	public void StartPurchasePackage(PackageData purchasePackageData, System.Action successCallback, System.Action failCallback, System.Action cancelCallback)
	{
		this.purchasePackageData = purchasePackageData;
		this.successCallback = successCallback;
		this.failCallback = failCallback;
        this.cancelCallback = cancelCallback;
		StartPurchase(purchasePackageData.itemId);
	}
    
	private void StartPurchase(string productID)
	{
		// Subscribes before buying, so the result handler is already attached when the store
		// reports back.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
		UM_InAppPurchaseManager.Client.Purchase(productID);
	}
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		
		// Unsubscribing first limits each subscription to a single result.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
		// Success goes to the success callback, an iOS error code of 2 goes to the cancel
		// callback, and any other failure goes to the fail callback. The three are cleared only
		// when the chosen callback was set.
		if (result.isSuccess)
		{
            if(successCallback != null)
            {
                successCallback();
                successCallback = null;
                failCallback = null;
                cancelCallback = null;
            }
		}
        else if (result.IOS_PurchaseInfo.Error.Code == 2)
        {
            if (cancelCallback != null)
            {
                cancelCallback();
                successCallback = null;
                failCallback = null;
                cancelCallback = null;
            }
        }
        else
		{
            if (failCallback != null)
            {
                failCallback();
                successCallback = null;
                failCallback = null;
                cancelCallback = null;
            }
        }
		
		// Both items are cleared whatever the result.
		purchaseShopData = null;
		purchasePackageData = null;
	}

    public void OnRestoringPurchases ()
    {
		// Does nothing before the billing connection has succeeded, or while a restore is already
		// running.
		if (!isInitialized || isRecoveryStart) return;

                ISN_Logger.Log("OnRestoringPurchases", LogType.Log);
		isRecoveryStart = true;
		isRestored = false;
		restoreCashSum = 0;
		restorePackageCashSum = 0;
		restorePackageGoldSum = 0;
		restorePackageNoWindSum = 0;
		restorePackageZoonSum = 0;
		
		// Shows the loading panel on the lobby if one exists, otherwise in game. OnRestoreComplete
		// or EndCloudSave hides it again.
		if (MainLobbyController._instance != null)
        {
			MainLobbyController._instance.loadingTopPanel.SetActive(true);
		}
		else if (Common.InGmaeManager != null)
        {
			Common.InGmaeManager.loadingTopPanel.SetActive(true);
		}

		// These handlers stay attached for the whole restore and are detached in
		// OnRestoreComplete.
		IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
		IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;
	
		Singleton<IOSInAppPurchaseManager>.Instance.RestorePurchases();
    }
	
    private void OnRestoreComplete(IOSStoreKitRestoreResult res) {
		
		IOSInAppPurchaseManager.OnTransactionComplete -= OnTransactionComplete;
		IOSInAppPurchaseManager.OnRestoreComplete -= OnRestoreComplete;
		isRecoveryStart = false;
		// Grants only the totals that are positive. Example: two restored packages, each with
		// goldvalue 1000, give restorePackageGoldSum 2000 and a single SetUserGold call with 2000.
		if (isRestored)
		{
			if (restorePackageNoWindSum > 0)
            {
				Common.mainUserInfo.noWindItemCount += restorePackageNoWindSum;
			}
			if (restorePackageZoonSum > 0)
            {
				Common.mainUserInfo.zoomItemCount += restorePackageZoonSum;
			}
			if (restorePackageGoldSum > 0)
            {
				Common.mainUserInfo.SetUserGold(restorePackageGoldSum, "PackageGold");
			}
			if (restorePackageCashSum > 0)
            {
				Common.mainUserInfo.SetUserCash(restorePackageCashSum, "PackageCash");
			}
			if (restoreCashSum > 0)
            {
				Common.mainUserInfo.SetUserCash(restoreCashSum, "ChargeShopCash");
			}

            // The totals are not cleared here, because EndCloudSave still needs them for the
            // summary and zeroes them afterwards.
            isRestored = false;

            // When signed in, the save is given this object and the name EndCloudSave. Otherwise
            // EndCloudSave runs at once with an empty result text.
            if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
            {
                GameCloudSaveManager.Instance.SaveToCloud(this.gameObject, "EndCloudSave", true);
            }
            else
            {
                EndCloudSave(string.Empty);
            }

			if (res.IsSucceeded)
			{
				ISN_Logger.Log("Success Restore Compleated", LogType.Log);
            }
			else
			{
				ISN_Logger.Log("Error: "+ res.Error.Code+ " , " + res.Error.Message, LogType.Log);
			}
        }
        else
		{
			// Nothing matched, so only the loading panel is hidden and no summary is shown.
			if (MainLobbyController._instance != null)
			{
				MainLobbyController._instance.loadingTopPanel.SetActive(false);
			}
			else if (Common.InGmaeManager != null)
			{
				Common.InGmaeManager.loadingTopPanel.SetActive(false);
			}
		}
    }

	/// <summary>
	/// Runs for each transaction the store reports during a restore. Only Restored transactions add
	/// to the totals; Purchased and Deferred ones are only logged.
	/// </summary>
	private void OnTransactionComplete(IOSStoreKitResult result)
	{
                ISN_Logger.Log("OnTransactionComplete: " + result.ProductIdentifier, LogType.Log);
                ISN_Logger.Log("OnTransactionComplete: state: " + result.State, LogType.Log);
		switch (result.State)
		{
		    case InAppPurchaseState.Purchased:
				break;

		    case InAppPurchaseState.Restored:
				// The first shop entry whose itemId matches adds its totalValue, cast to int, to
				// the cash total. A product found in both lists is counted in both.
				for (int i=0;i< GameDataBase.GetInstance().shopDatase.Count;i++)
				{
					if (GameDataBase.GetInstance().shopDatase[i].itemId == result.ProductIdentifier)
					{
						isRestored = true;
						restoreCashSum += (int)GameDataBase.GetInstance().GetShopDataByItemID(result.ProductIdentifier).totalValue;
						break;
					}
				}
				for (int i=0;i< GameDataBase.GetInstance().packageDatase.Count;i++)
				{
					if (GameDataBase.GetInstance().packageDatase[i].itemId == result.ProductIdentifier)
					{
						isRestored = true;
						var package = GameDataBase.GetInstance().GetPackageDataByItemID(result.ProductIdentifier);
						if (package.winditemvalue > 0)
						{
							restorePackageNoWindSum += package.winditemvalue;
						}
						if (package.zoomitemvalue > 0)
						{
							restorePackageZoonSum += package.zoomitemvalue;
						}
						if (package.goldvalue > 0)
						{
							restorePackageGoldSum += package.goldvalue;
						}
						if (package.cashvalue > 0)
						{
							restorePackageCashSum += package.cashvalue;
						}
						// Marks the package as owned, using its index into mainUserInfo.package.
						Common.mainUserInfo.package[package.index] = true;
						break;
					}
				}
                break;
		
            case InAppPurchaseState.Deferred:
				//iOS 8 introduces Ask to Buy, which allows parents to approve any purchases initiated by children
				//You should update your UI to reflect this deferred state, and expect another Transaction Complete  to be called again with a new transaction state 
				//reflecting the parent’s decision or after the transaction times out. Avoid blocking your UI or gameplay while waiting for the transaction to be updated.
				break;
		
		    case InAppPurchaseState.Failed:
                //Transaction failed with error, you may access extended error data using IOS_StoreKitResult class if nessesery 
                ISN_Logger.Log("Transaction failed with error, code: " + result.Error.Code, LogType.Log);
                ISN_Logger.Log("Transaction failed with error, description: " + result.Error.Message, LogType.Log);
               break;
		}
        
        if (result.State == InAppPurchaseState.Failed) { 
            ISN_Logger.Log("Transaction Failed Error code: " + result.Error.Code + "\nError description:" + result.Error.Message, LogType.Log );
        } else {
            ISN_Logger.Log("Store Kit Response product " + result.ProductIdentifier + " state: " + result.State.ToString(), LogType.Log);
        }
        
    }

	/// <summary>
	/// Hides the loading panel and builds the summary from the totals. It shows the summary
	/// together with the cloud save result text, refreshes any open views that display the user's
	/// currency, and then resets the totals and isRestored.
	/// </summary>
	public void EndCloudSave(string endCloudSaveResultDesc)
	{
		if (MainLobbyController._instance != null)
		{
			MainLobbyController._instance.loadingTopPanel.SetActive(false);
		}
		else if (Common.InGmaeManager != null)
		{
			Common.InGmaeManager.loadingTopPanel.SetActive(false);
		}
		
		string restoreItems = string.Empty;
		if (restoreCashSum > 0)
		{
			// Entries after the charge-shop cash entry carry a ", " prefix. Item entries fill the
			// format with the item name from the string table and then the count.
			restoreItems += string.Format(StringDatabase.GetString("UI_RestorePurchasesCash"), FMUtil.FormatComma(restoreCashSum));
		}
		if (restorePackageCashSum > 0)
		{
			restoreItems += string.Format(", " + StringDatabase.GetString("UI_RestorePurchasesCash"), FMUtil.FormatComma(restorePackageCashSum));
		}
		if (restorePackageGoldSum > 0)
        {
			restoreItems += string.Format(", " + StringDatabase.GetString("UI_RestorePurchasesGold"), FMUtil.FormatComma(restorePackageGoldSum));
		}
		if (restorePackageNoWindSum > 0)
        {
			restoreItems += string.Format(", " + StringDatabase.GetString("UI_RestorePurchasesItem"), StringDatabase.GetString("HELP_0"), FMUtil.FormatComma(restorePackageNoWindSum));
		}
		if (restorePackageZoonSum > 0)
        {
			restoreItems += string.Format(", " + StringDatabase.GetString("UI_RestorePurchasesItem"), StringDatabase.GetString("HELP_4"), FMUtil.FormatComma(restorePackageZoonSum));
		}
		
		PopupDialogController.Create(StringDatabase.GetString("UI_RestorePurchasesCompleteTitle"), string.Format(StringDatabase.GetString("UI_RestorePurchasesCompleteDesc"), restoreItems) + " \n" + endCloudSaveResultDesc, PopupType.MB_OK, null, "OnConfirm", "OnCancel", string.Empty, false);
	
		
		if (MainLobbyController._instance != null)
		{
			MainLobbyController._instance.UpdateUserInfo();
		}
		// Each view is looked up in the scene and is refreshed only if it exists.
		ChargeShopContainer chargeShopContainer = GameObject.FindObjectOfType<ChargeShopContainer>();
		if (chargeShopContainer != null)
		{
			chargeShopContainer.UpdateUserCoin();
		}

		EquipmentViewContainer equipmentViewContainer = GameObject.FindObjectOfType<EquipmentViewContainer>();
		if (equipmentViewContainer != null)
		{
			equipmentViewContainer.UpdateUserCoin();
		}
		isRestored = false;
		restoreCashSum = 0;
		restorePackageCashSum = 0;
		restorePackageGoldSum = 0;
		restorePackageNoWindSum = 0;
		restorePackageZoonSum = 0;
	}
}
