/*
 * Runs a charge shop panel that lists items of one charge type and handles buying them.
 * SetShopData opens the panel, highlights the tab for the given type and fills a grid with that
 * type's visible shop entries; each entry calls back OnPurchase. A _Dia purchase goes through
 * InAppManager, which reports back through SuccessPurchase, FailPurchase or CancelPurchase. A
 * _Gold purchase swaps cash for gold at once. The item being bought is kept in purchaseShopData
 * between OnPurchase and those callbacks.
 */
using Assets.Scripts.Util;
using UnityEngine;
using AssemblyCSharp.Scripts.Common;
using MiniJSON;
using EasyMobile;


public class ChargeShopContainer : MonoBehaviour {
	public UIGrid itemGrid;
	public UIScrollView scrollView;
	public UILabel goldLabel;
	public UILabel	cashLabel;
	public GameObject[] mainButtons;
	public GameObject loadingTopPanel;
	public ChargeItemContainer chargeItemContainer;
	/// <summary>
	/// Picks which shop entries SetItems shows, and its int value indexes mainButtons, so the
	/// button order must follow the ChargeType enum order.
	/// </summary>
	private ShopData.ChargeType chargeType;
	public GameObject eventListenerObject;
	public string listenerFuncName;
	public ShopData purchaseShopData;
	public bool objDestroy;
	public GameObject mainObject;

	void Awake(){
	}

	public void SetShopData(ShopData.ChargeType chargeType, GameObject eventListenerObject = null, string listenerFuncName = "", bool objDestroy = false){
		this.chargeType = chargeType;
		this.eventListenerObject = eventListenerObject;
		this.listenerFuncName = listenerFuncName;
		this.objDestroy = objDestroy;

        // mainObject is switched off here and back on in _SetShopData, after this object is made
        // active, so it is reactivated on every open.
        mainObject.SetActive(false);

        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        _SetShopData(chargeType, eventListenerObject, listenerFuncName, objDestroy);
	}

	private void _SetShopData(ShopData.ChargeType chargeType, GameObject eventListenerObject = null, string listenerFuncName = "", bool objDestroy = false){



        if (!mainObject.activeInHierarchy)
        {
            mainObject.SetActive(true);
        }
       

		// Every tab is first reset to unselected, then only the one at index chargeType is marked,
		// so exactly one tab shows as selected; each button needs children named SelectedBG and
		// UnSelectedBG.
		foreach(GameObject button in mainButtons){

			button.transform.Find("SelectedBG").gameObject.SetActive(false);
			button.transform.Find("UnSelectedBG").gameObject.SetActive(true);
		}

		mainButtons[(int)chargeType].transform.Find("SelectedBG").gameObject.SetActive(true);
		mainButtons[(int)chargeType].transform.Find("UnSelectedBG").gameObject.SetActive(false);


		goldLabel.text = FMUtil.FormatComma(Common.mainUserInfo.gold);
		cashLabel.text = FMUtil.FormatComma(Common.mainUserInfo.cash);
		SetItems();



	}

	public void OnSelectedMainTab(GameObject selectedTab)
	{
		// The tab's GameObject name must equal a ChargeType name, for example a tab named "_Gold"
		// selects ChargeType._Gold.
		chargeType = EnumUtil<ShopData.ChargeType>.Parse(selectedTab.name);

		foreach(GameObject button in mainButtons){

			button.transform.Find("SelectedBG").gameObject.SetActive(false);
			button.transform.Find("UnSelectedBG").gameObject.SetActive(true);
		}

		mainButtons[(int)chargeType].transform.Find("SelectedBG").gameObject.SetActive(true);
		mainButtons[(int)chargeType].transform.Find("UnSelectedBG").gameObject.SetActive(false);		
		SetItems();
	}



	public void OnClose(){
		gameObject.SetActive(false);

		// The listener is notified only when both an object and a function name were given, and a
		// missing receiver method raises no error.
		if(eventListenerObject != null && listenerFuncName != ""){
			eventListenerObject.SendMessage(listenerFuncName,SendMessageOptions.DontRequireReceiver);
		}
		// The panel is destroyed only after the listener has been notified.
		if(objDestroy){
			GameObject.Destroy(this.gameObject);
		}
	}

	public void SetItems(){

		// Old entries are removed first, so switching tabs does not stack items from the previous
		// type.
		DestroyItems();


		for(int i = 0; i < GameDataBase.GetInstance().shopDatase.Count ; i++){

			// Only entries of the current type with isShow set are added, and each gets this
			// object and the name "OnPurchase" as its callback target.
			if(chargeType == GameDataBase.GetInstance().shopDatase[i].type && GameDataBase.GetInstance().shopDatase[i].isShow == true){
				GameObject itemPrefab = Common.ResourceLoad("Prefabs/UI/ChargeItemContainer", FileType.prefab) as GameObject;
				NGUITools.AddChild(itemGrid.gameObject,itemPrefab).GetComponent<ChargeItemContainer>().SetItem(GameDataBase.GetInstance().shopDatase[i],this.gameObject,"OnPurchase");
			}

		}
		// Asks the grid to lay out its new children and scrolls the view back to its start.
		itemGrid.repositionNow = true;
		scrollView.ResetPosition();
	}

	public void DestroyItems(){

		int count = itemGrid.GetChildList().Count;
		for(int i = 0; i < count; i++){
			GameObject item = itemGrid.GetChild(i).gameObject;
			itemGrid.RemoveChild(item.transform);
			GameObject.Destroy(item);
		}

		// After the loop the child list is emptied and the grid re-laid out, leaving an empty,
		// scrolled-to-start view.
		itemGrid.GetChildList().Clear();
		itemGrid.repositionNow = true;
		scrollView.ResetPosition();
	}

	public void OnPurchase(ShopData shopData)
	{
		purchaseShopData = shopData;

		if(purchaseShopData == null)
			return;

		// Purchases are refused while gamePlayMode's int value lies between Multi_1 and
		// OfflineBattle inclusive, which depends on the enum's order.
		if((int)GamePlayMode.Multi_1 <= (int)GameManager.Instance.gamePlayMode && (int)GameManager.Instance.gamePlayMode <= (int)GamePlayMode.OfflineBattle){
			PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_MultiplayingItemCanNotBuyDesc"), PopupType.MB_OK, null, "OnConfirm", "OnCancel");
			return;
		}

		// isPurchasing is raised before the store flow starts, and the result callbacks or
		// EndCloudSave lower it again.
		if(purchaseShopData.type == ShopData.ChargeType._Dia){
			GameManager.Instance.isPurchasing = true;
			
			//여기서 인앱으로 결제
			StartPurchase();
		}else if(purchaseShopData.type == ShopData.ChargeType._Gold){
			//코인 구입
			Common.mainUserInfo.SetUserCash((int)purchaseShopData.price * -1,"ChargeShopGold");
			// Gold is paid for in cash: the line above subtracts price and this adds totalValue.
			// For example, price 100 and totalValue 5000 take 100 cash and give 5000 gold.
			Common.mainUserInfo.SetUserGold((int)purchaseShopData.totalValue,"ChargeShopGold");    	
            // With game services ready, the loading panel shows while a cloud save runs, and
            // EndCloudSave later shows the success dialog. Otherwise success is shown at once.
            if (GameServices.IsInitialized())
            {
                loadingTopPanel.SetActive(true);
                CloudSaveManager.Instance.CloudSave(gameObject, "EndCloudSave", true);
            }
            else
            {
                PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_BuyDialogSuccess"), PopupType.MB_OK, null, "OnConfirm", "OnCancel");
            }
			MainLobbyController._instance.UpdateUserInfo();
            UpdateUserCoin();
			// The gold purchase finishes within this method, so the pending item is dropped here.
			purchaseShopData = null;
		}

	}


	public void StartPurchase(){
		loadingTopPanel.SetActive(true);
		// SuccessPurchase reads purchaseShopData.totalValue, so purchaseShopData must still hold
		// the item when a callback runs.
		InAppManager.Instance.StartPurchase(purchaseShopData, SuccessPurchase, FailPurchase, CancelPurchase);
	}

	public void SuccessPurchase()
    {			
        // Both branches add totalValue to cash. With game services, the cloud save's EndCloudSave
        // callback clears isPurchasing, hides the loading panel and shows success. Without them,
        // this branch does that directly.
        if (GameServices.IsInitialized())
        {
            Common.mainUserInfo.SetUserCash((int)purchaseShopData.totalValue, "ChargeShopCash");
            //구글플레이 게임 서비스에 저장
            CloudSaveManager.Instance.CloudSave(gameObject, "EndCloudSave");
            purchaseShopData = null;
        }
        else
        {
            GameManager.Instance.isPurchasing = false;
            loadingTopPanel.SetActive(false);
            Common.mainUserInfo.SetUserCash((int)purchaseShopData.totalValue, "ChargeShopCash");
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_BuyDialogSuccess"), PopupType.MB_OK, null, "OnConfirm", "OnCancel");
            MainLobbyController._instance.UpdateUserInfo();
            UpdateUserCoin();
        }
	}

	/// <summary>
	/// Clears the purchase state and loading panel and shows a failure message.
	/// </summary>
	public void FailPurchase()
	{
		GameManager.Instance.isPurchasing = false;
		loadingTopPanel.SetActive(false);

		PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),StringDatabase.GetString("UI_PurchaseFail") ,PopupType.MB_OK, null,"OnConfirm","OnCancel");
		purchaseShopData = null;
	}

	/// <summary>
	/// Does the same as FailPurchase but with the cancel message.
	/// </summary>
	public void CancelPurchase()
	{
		GameManager.Instance.isPurchasing = false;
		loadingTopPanel.SetActive(false);
		PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),StringDatabase.GetString("UI_PurchaseCancel") ,PopupType.MB_OK, null,"OnConfirm","OnCancel");
		purchaseShopData = null;
	}

	/// <summary>
	/// Callback named in CloudSave for both the gold and _Dia paths; the result text is appended to
	/// the success message on a new line.
	/// </summary>
	public void EndCloudSave(string endCloudSaveResultDesc){
		GameManager.Instance.isPurchasing = false;
		loadingTopPanel.SetActive(false);
		PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_BuyDialogSuccess") + " \n" + endCloudSaveResultDesc, PopupType.MB_OK, null, "OnConfirm", "OnCancel");
		MainLobbyController._instance.UpdateUserInfo();
		UpdateUserCoin();
	}

	/// <summary>
	/// Refreshes both labels from mainUserInfo after a balance change.
	/// </summary>
	public void UpdateUserCoin(){
		cashLabel.text = FMUtil.FormatComma(Common.mainUserInfo.cash);
		goldLabel.text = FMUtil.FormatComma(Common.mainUserInfo.gold);
	}
} //end of class ChargeShopContainer
