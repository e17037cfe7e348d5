/*
 * Wraps the EasyMobile in-app purchasing API in one persistent component that starts the store,
 * buys shop and package items, checks receipts and grants restored packages. Initialize subscribes
 * to the store events and starts a coroutine that records owned non-consumables. StartPurchase and
 * StartPurchasePackage store the caller's success, fail and cancel actions and then ask the store
 * to buy. The store answers through OnPurchaseCompleted or OnPurchaseFailed, which call one stored
 * action and clear all three. A verified receipt with no pending action is granted through
 * RestoreAddItem, and EndCloudSave then reports and resets the restore totals.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using EasyMobile;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts.Util;

public class InAppManager : MonoBehaviour {

    #region Static Field

    private static InAppManager _instance;

    /// <summary>
    /// Looks for an existing InAppManager in the scene first. If there is none, it creates a
    /// GameObject that carries one and survives scene loads, so callers can reach the component
    /// without placing it in a scene themselves.
    /// </summary>
    public static InAppManager Instance
    {
        get {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(InAppManager)) as InAppManager;
                if (!_instance)
                {
                    GameObject obj = new GameObject();
                    obj.name = "InAppManager";
                    _instance = obj.AddComponent(typeof(InAppManager)) as InAppManager;
                    DontDestroyOnLoad(obj);
                }
            }
            return _instance;
        }
    }

    #endregion



    // 가격 정보

    public Dictionary<string, string> itemPrices = new Dictionary<string, string>();

    /// <summary>
    /// Holds the non-consumable products the store reports as owned. CheckOwnedProducts and
    /// OnPurchaseCompleted fill it, and each checks Contains before Add so no product appears
    /// twice. OnNonConsumableRestore reads it.
    /// </summary>
    List<IAPProduct> ownedProducts = new List<IAPProduct>();
    /// <summary>
    /// Holds the packages granted since the last EndCloudSave, which lists their descriptions in
    /// its popup and then empties the list.
    /// </summary>
    public List<PackageData> restorePackageDatas = new List<PackageData>();


    // VerifyServerURL link
    string verifyServerURL = "http://receipt.verify.example:8199/VerifyServer/Google201605.aspx";

    // AndroidJavaObject
    AndroidJavaObject drasafenPlugins;


    // 초기화 확인
    bool isInitialized;


    // 매입 아이템 정보
    private ShopData purchaseShopData;
    private PackageData purchasePackageData;

    // 매입 처리에 따른 이벤트
    Action successCallback;
    /// <summary>
    /// Together with successCallback, these fields hold the actions of the pending purchase. Every
    /// handler that calls one of them sets all three to null, and a null success action is how
    /// OnPurchaseCompleted tells a verified receipt apart from a requested purchase.
    /// </summary>
    Action failCallback;
    Action cancelCallback;

    // 복원 구매 카ash
    int restoreCashSum = 0;


    // 선택한 아이템 정보
    private IAPProduct selectedProduct;



    /// <summary>
    /// 초기화 작업
    /// </summary>
    void Awake()
    {
        // Keeps this component alive across scene loads so store events raised after a scene
        // change still reach it. It also starts the EasyMobile runtime if that has not happened
        // yet.
        DontDestroyOnLoad(this.gameObject);
        if (!RuntimeManager.IsInitialized())
            RuntimeManager.Init();
    }


    /// <summary>
    /// 기능 초기화
    /// </summary>
    public void Initialize()
    {
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Start InAppManager Initialize");

        // 초기화 처리 중이면 리턴
        if (isInitialized)
            return;


        // Drops any product cached by an earlier completion so it cannot be granted again through
        // RestoreAddItem.
        purchaseCompletedProduct = null;

        { 
            // 초기화 상태로 일단 변경
            isInitialized = false;

            // Init listeners.
            InAppPurchasing.InitializeSucceeded += InitializeSucceeded;
            InAppPurchasing.InitializeFailed += InitializeFailed;
            InAppPurchasing.PurchaseCompleted += OnPurchaseCompleted;
            InAppPurchasing.PurchaseFailed += OnPurchaseFailed;
            InAppPurchasing.RestoreCompleted += OnRestoreCompleted;
            InAppPurchasing.RestoreFailed += RestoreFailed;
            InAppPurchasing.PurchaseDeferred += PurchaseDeferred;
            InAppPurchasing.PromotionalPurchaseIntercepted += PromotionalPurchaseIntercepted;

            // Store start-up is asynchronous. isInitialized becomes true only later, in
            // InitializeSucceeded, so purchase calls made before then fail at once.
            InAppPurchasing.InitializePurchasing();



            // .AAR 호출. Receipt 검증 등
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The current Android activity is kept here because OnPurchaseCompleted makes the
            // receipt check through it.
            drasafenPlugins = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }


        // Waits for the store in the background so ownedProducts is filled before
        // OnNonConsumableRestore needs it.
        StartCoroutine(CheckOwnedProducts());

    }


    /// <summary>
    /// VDS 매입 처리
    /// </summary>
    /// <param name="purchaseShopData"></param>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    /// <param name="cancelCallback"></param>
    public void StartPurchase(ShopData purchaseShopData, Action successCallback, Action failCallback, Action cancelCallback)
    {
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Start StartPurchase : "+ isInitialized);
        
        // If the store is offline or not ready, the caller's fail action runs at once and the
        // previously stored actions are left as they are.
        if (isInitialized == false || (Application.internetReachability == NetworkReachability.NotReachable))
        {
            failCallback();
            return;
        }

        // These assignments replace any earlier pending actions, so a purchase already in flight
        // would report to the new ones.
        purchaseCompletedProduct = null;
        selectedProduct = null;
        this.purchaseShopData = purchaseShopData;
        this.successCallback = successCallback;
        this.failCallback = failCallback;
        this.cancelCallback = cancelCallback;

        // 구매 아이템 관리 : EM Setting 부터 로딩
        selectedProduct = InAppPurchasing.GetIAPProductById(purchaseShopData.itemId);


        // The item id is looked up among the products set up in the EasyMobile settings. An id
        // with no matching product fails at once, and the stored actions are cleared.
        if (selectedProduct != null)
        {
            Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Go Purchase : " + selectedProduct.Name);
            // The store is called with the product name, not with the item id that was used for
            // the lookup.
            InAppPurchasing.Purchase(selectedProduct.Name);
        }
        else
        {
            // 기설정 값에 없으면 failCallback 처리
            if (failCallback != null)
            {
                failCallback();
                this.successCallback = null;
                this.failCallback = null;
                this.cancelCallback = null;
            }
        }

    }



    /// <summary>
    /// 패키지 항목 임시로 VDS 매입처리
    /// </summary>
    /// <param name="purchasePackageData"></param>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    /// <param name="cancelCallback"></param>
    public void StartPurchasePackage(PackageData purchasePackageData, Action successCallback, Action failCallback, Action cancelCallback)
    {
        // 구매 프로세스 호출

        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Start PurchasePackage : " + isInitialized);
        // Uses the same readiness and network check as StartPurchase.
        if (isInitialized == false || (Application.internetReachability == NetworkReachability.NotReachable))
        {
            failCallback();
            return;
        }

        selectedProduct = null;
        this.purchasePackageData = purchasePackageData;
        this.successCallback = successCallback;
        this.failCallback = failCallback;
        this.cancelCallback = cancelCallback;

        // The package's item id goes through the same settings lookup, so a package with no
        // configured product fails in the same way.
        selectedProduct = InAppPurchasing.GetIAPProductById(purchasePackageData.itemId);

        if (selectedProduct != null)
        {
            Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Go Purchase : " + selectedProduct.Name);
            InAppPurchasing.Purchase(selectedProduct.Name);
        }
        else
        {
            if (failCallback != null)
            {
                failCallback();
                this.successCallback = null;
                this.failCallback = null;
                this.cancelCallback = null;
            }
        }
    }

    /// <summary>
    /// 비소모 상품 구입 복원.
    /// </summary>
    public void OnNonConsumableRestore()
    {
        // Matches every owned non-consumable against the package table and grants only packages
        // whose flag in the user's package array is still false. For example, if product p is
        // owned and package index 3 has item id p with package[3] false, the loading panel is
        // shown and RestoreAddItem sets package[3] to true, so a second restore skips it.
        if (isInitialized == false)
            return;

        // The totals are reset because EndCloudSave builds its message from them.
        restoreCashSum = 0;
        restorePackageDatas.Clear();

        // 관리중인 상품수 만큼 반복
        for (int i = 0; i < ownedProducts.Count; i++)
        {
            for (int j = 0; j < GameDataBase.GetInstance().packageDatase.Count; j++)
            {
                if (GameDataBase.GetInstance().packageDatase[j].itemId == ownedProducts[i].Id && Common.mainUserInfo.package[(int)GameDataBase.GetInstance().packageDatase[j].index] == false)
                {
                    // Shows the lobby's loading panel if it exists, and otherwise the in-game one.
                    // EndCloudSave hides the same panel.
                    if (MainLobbyController._instance.loadingTopPanel != null)
                        MainLobbyController._instance.loadingTopPanel.SetActive(true);
                    else if (Common.InGmaeManager.loadingTopPanel != null)
                        Common.InGmaeManager.loadingTopPanel.SetActive(true);


                    // Each grant calls EndCloudSave right away, so every restored package gets its
                    // own popup, and the list is emptied between grants.
                    RestoreAddItem(ownedProducts[i].Id, IAPProductType.NonConsumable);
                }
            }
        }

    }



    /// <summary>
    /// Grants the rewards tied to a store product id directly to the user's data. It serves
    /// restores and verified receipts that arrive with no pending purchase action.
    /// </summary>
    void RestoreAddItem(string productId, IAPProductType type)
    {
        // 비소모의 경우
        if (type == IAPProductType.NonConsumable)
        {
            for (int j = 0; j < GameDataBase.GetInstance().packageDatase.Count; j++)
            {
                // Only the first package with this item id is granted, because the method returns
                // after handling it.
                if (GameDataBase.GetInstance().packageDatase[j].itemId == productId)
                {
                    PackageData restorePackageData = GameDataBase.GetInstance().GetPackageDataByItemID(productId);


                    // 복원 구매처리
                    Common.mainUserInfo.package[restorePackageData.index] = true;

                    // A reward field is applied only when it is positive, so zero fields grant
                    // nothing. Gold and cash go through the user-info setters with a tag that
                    // names their source.
                    if (restorePackageData.goldvalue > 0)
                    {
                        // 재화 누적 작업 플레그 추가
                        Common.mainUserInfo.SetUserGold(restorePackageData.goldvalue, "PackageGold");
                    }
                    if (restorePackageData.cashvalue > 0)
                    {
                        // 재화 누적 작업 플레그 추가
                        Common.mainUserInfo.SetUserCash(restorePackageData.cashvalue, "PackageCash");
                    }
                    if (restorePackageData.winditemvalue > 0)
                        Common.mainUserInfo.noWindItemCount += restorePackageData.winditemvalue;
                    if (restorePackageData.zoomitemvalue > 0)
                        Common.mainUserInfo.zoomItemCount += restorePackageData.zoomitemvalue;


                    // The package is recorded before EndCloudSave so its description appears in
                    // the popup, which then empties the list.
                    restorePackageDatas.Add(restorePackageData);


                    EndCloudSave("");

                       // 호출했으니 리턴...
                    return;
                }

            }

        }
        // 소비성 상품인 경우
        else if (type == IAPProductType.Consumable)
        {
            // 캐쉬 충전 상품 복원 구매 진행
            for (int i = 0; i < GameDataBase.GetInstance().shopDatase.Count; i++)
            {
                // The first shop entry with this id adds its totalValue, truncated to int, to
                // restoreCashSum, and that running sum is what gets credited. For example, a
                // totalValue of 1200 with a sum of 0 credits 1200.
                if (GameDataBase.GetInstance().shopDatase[i].itemId == productId)
                {
                    // 상품 지급
                    restoreCashSum += (int)GameDataBase.GetInstance().GetShopDataByItemID(productId).totalValue;

                    if (restoreCashSum > 0)
                        Common.mainUserInfo.SetUserCash(restoreCashSum, "ChargeShopCash");


                    break;
                }
            }


            // 캐쉬 충전 아닌 다른 상품도 지급하기 위해 연계한다.
            for (int j = 0; j < GameDataBase.GetInstance().packageDatase.Count; j++)
            {
                // A consumable can also match a package. Only a package not yet owned is granted,
                // with the same reward fields as for non-consumables.
                if (GameDataBase.GetInstance().packageDatase[j].itemId == productId && Common.mainUserInfo.package[(int)GameDataBase.GetInstance().packageDatase[j].index] == false)
                {
                    PackageData packageData = GameDataBase.GetInstance().GetPackageDataByItemID(productId);

                    Common.mainUserInfo.package[packageData.index] = true;
                    if (packageData.goldvalue > 0)
                    {
                        // 재화 누적 작업 플레그 추가
                        Common.mainUserInfo.SetUserGold(packageData.goldvalue, "PackageGold");
                    }
                    if (packageData.cashvalue > 0)
                    {
                        // 재화 누적 작업 플레그 추가
                        Common.mainUserInfo.SetUserCash(packageData.cashvalue, "PackageCash");
                    }
                    if (packageData.winditemvalue > 0)
                        Common.mainUserInfo.noWindItemCount += packageData.winditemvalue;
                    if (packageData.zoomitemvalue > 0)
                        Common.mainUserInfo.zoomItemCount += packageData.zoomitemvalue;

                    restorePackageDatas.Add(packageData);

                    break;
                }
            }





            // One popup follows when either cash or a package was granted. An id that matches
            // nothing shows no popup.
            if (restoreCashSum > 0 || restorePackageDatas.Count > 0)
                EndCloudSave("");


        }

    
    }




    /// <summary>
    /// 인앱 초기화 처리 성공
    /// </summary>
    private void InitializeSucceeded()
    {
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> InAppManager Initialize Succeeded");
        // Marks the store as ready, then stores each configured product's localized price string
        // in itemPrices under the product's name. If any product has no metadata, isInitialized
        // goes back to false and the loop stops, which blocks later purchases.
        isInitialized = true;

        foreach (IAPProduct product in EM_Settings.InAppPurchasing.Products)
        {
            Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> EM_Settings.InAppPurchasing.Products : "+ product.Name);
            ProductMetadata meta = InAppPurchasing.GetProductLocalizedData(product.Name);
            

            if (meta != null)
            {
                Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Product : " + product.Name);
                Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Product Localized Title: " + meta.localizedTitle);
                Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Localized Price: " + meta.localizedPriceString);
                Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Product Localized Description: " + meta.localizedDescription);

                itemPrices.Add(product.Name, meta.localizedPriceString);
            }
            else
            {
                Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Fail InAppManager Initialize");

                isInitialized = false;
                 break;
            }
        }
    }


    /// <summary>
    /// Checks every half second until the store reports ready. It then adds each configured product
    /// that the store says is owned and non-consumable to ownedProducts, skipping products already
    /// listed.
    /// </summary>
    private IEnumerator CheckOwnedProducts()
    {
        while (!InAppPurchasing.IsInitialized())
            yield return new WaitForSeconds(0.5f);


        IAPProduct[] storeProdcucts = EM_Settings.InAppPurchasing.Products;
        if (storeProdcucts != null && storeProdcucts.Length > 0)
        {
            for (int i = 0; i < storeProdcucts.Length; i++)
            {
                IAPProduct product = storeProdcucts[i];

                if (InAppPurchasing.IsProductOwned(product.Name) == true )
                {
                    if (ownedProducts.Contains(product) == false)
                    {
                        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> owned Products : "+ product.Id);
                        // Consumables are left out even when the store reports them as owned.
                        if (product.Type == IAPProductType.NonConsumable)
                        {
                            ownedProducts.Add(product);
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// 인앱 초기화 처리 실패
    /// </summary>
    private void InitializeFailed()
    {
        // Leaves the manager uninitialized, so purchase and restore calls keep returning early.
        isInitialized = false;
    }


    // Cache something when the purchase is completed.
    IAPProduct purchaseCompletedProduct = null;
    /// <summary>
    /// 구입 완료.
    /// 영수증 검증 후 구입 정보 처리
    /// </summary>
    /// <param name="product"></param>
    /// <param name="receipt"></param>
    private void OnPurchaseCompleted(IAPProduct product, string receipt)
    {
        // The product has been successfully purchased.
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Purchase Completed : " + product.Id);
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> receipt length : " + (receipt != null ? receipt.Length : 0));
        
        // Cache the purchase completed product.
        purchaseCompletedProduct = product;

        // Parses the receipt JSON. If the receipt does not decode to an object, the pending
        // purchase fails and the cached product is cleared.
        Dictionary<string, object> dicReceipt = MiniJson.JsonDecode(receipt) as Dictionary<string, object>;
        if (dicReceipt == null)
        {
            // 파싱 에러로 처리 실패
            if (failCallback != null)
            {
                failCallback();
                successCallback = null;
                failCallback = null;
                cancelCallback = null;
            }

            selectedProduct = null;
            purchaseCompletedProduct = null;


            return;
        }

        string store = (string)dicReceipt["Store"];

        // Payload is itself a JSON string inside the receipt. It is decoded a second time to get
        // the json and signature values that are passed to the Java-side check.
        Dictionary<string, object> dicPayload = MiniJson.JsonDecode((string)dicReceipt["Payload"]) as Dictionary<string, object>;

        string json = (string)dicPayload["json"];
        string signature = (string)dicPayload["signature"];

        // Receipt 검증
        if (drasafenPlugins.Call<bool>("VelrovoReceiptVerify", verifyServerURL, GameDataBase.GetInstance().velrovoGameID, 0, json, signature, false))
        {
            // If the check passes and a success action is pending, that purchase is completed. If
            // no action is pending, the cached product is granted through RestoreAddItem instead.
            if (successCallback != null)
            {
                successCallback();
                successCallback = null;
                failCallback = null;
                cancelCallback = null;
            }
            else  if (purchaseCompletedProduct != null)
            {
                // 강제 처리 영수증 처리
                RestoreAddItem(purchaseCompletedProduct.Id, purchaseCompletedProduct.Type);
            }

            purchaseCompletedProduct = null;
            selectedProduct = null;




        }
        // 검증 실패
        else
        {
            // If the check fails, the pending fail action runs and everything is cleared, so
            // nothing is granted.
            if (failCallback != null)
            {
                failCallback();
                successCallback = null;
                failCallback = null;
                cancelCallback = null;
            }


            selectedProduct = null;
            purchaseCompletedProduct = null;
        }



        // Manage owned products.
        if (product.Type == IAPProductType.NonConsumable && InAppPurchasing.IsProductOwned(product.Name) == true)
        {
            // A non-consumable is added to ownedProducts whatever the check returned, as long as
            // the store reports it as owned.
            if (ownedProducts.Contains(product) == false)
            {
                Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Restore owned Products : "+ product.Id);
                ownedProducts.Add(product);
            }
        }

    }



    /// <summary>
    /// Takes a verification result as a string and applies the same outcomes as the check in
    /// OnPurchaseCompleted. Only the exact string OK counts as verified; any other value, including
    /// null, fails the pending purchase.
    /// </summary>
    public void HandleCheckVelrovoReceiptiOS(string handle)
    {
        if(handle == "OK")
        {
            if (successCallback != null)
            {
                successCallback();
                successCallback = null;
                failCallback = null;
                cancelCallback = null;
            }
            else if (purchaseCompletedProduct != null)
            {
                // 강제 처리 영수증 처리
                RestoreAddItem(purchaseCompletedProduct.Id, purchaseCompletedProduct.Type);
            }

            purchaseCompletedProduct = null;
            selectedProduct = null;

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


            purchaseCompletedProduct = null;
            selectedProduct = null;


        }
    }


    /// <summary>
    /// 구입이나 영수증 처리 실패.
    /// </summary>
    /// <param name="product"></param>
    /// <param name="failureReason"></param>
    private void OnPurchaseFailed(IAPProduct product, PurchaseFailureReason failureReason)
    {
        // Purchase failed, if the user cancelled show cancel message, otherwise show purcahse fail.
        if (failureReason == PurchaseFailureReason.UserCancelled)
        {
            // A user cancel calls only the cancel action, and any other reason calls the fail
            // action. In both cases all three actions are cleared, while purchaseCompletedProduct
            // is left unchanged.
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

        selectedProduct = null;


        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Purchased Failed " +
            "The purchase of product " + product.Name + " has failed. : " + failureReason.ToString());

    }

    /// <summary>
    /// 복원
    /// </summary>
    private void OnRestoreCompleted()
    {
        // The store's restore events only write to the log. Granting restored items is done by
        // OnNonConsumableRestore from ownedProducts.
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Restore Completed " +
            "Your purchases have been restored successfully.");
    }


    private void RestoreFailed()
    {
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Restore Failed");
    }

    private void PurchaseDeferred(IAPProduct product)
    {
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Purchase Deferred : " + product.Id);
    }

    private void PromotionalPurchaseIntercepted(IAPProduct product)
    {
        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Promotional Purchase Intercepted : " + product.Id);
    }




    /// <summary>
    /// Hides the loading panel, shows a popup that summarizes restoreCashSum and
    /// restorePackageDatas, and refreshes the lobby's user info. It then resets both, so each call
    /// reports only what was granted since the previous call.
    /// </summary>
    public void EndCloudSave(string endCloudSaveResultDesc)
    {
        if (MainLobbyController._instance.loadingTopPanel != null)
            MainLobbyController._instance.loadingTopPanel.SetActive(false);
        else if (Common.InGmaeManager.loadingTopPanel != null)
            Common.InGmaeManager.loadingTopPanel.SetActive(false);

        // Builds a comma-separated list: the cash text first if any cash was restored, then one
        // localized description per package, keyed by its index. For example, cash 1200 with
        // packages 2 and 5 gives the cash text, then PACKAGE_DESC_2, then PACKAGE_DESC_5, each
        // joined by ", ".
        string descResult = "";
        // 구매 이력 복원 완료 메시지
        if (restoreCashSum > 0 && descResult != "")
            descResult += string.Format(", "+StringDatabase.GetString("UI_RestorePurchasesCash"), FMUtil.FormatComma(restoreCashSum));
        else if (restoreCashSum > 0 && descResult == "")
            descResult += string.Format(StringDatabase.GetString("UI_RestorePurchasesCash"), FMUtil.FormatComma(restoreCashSum));
        
        foreach(PackageData restorePackageData in restorePackageDatas)
        {
            if (descResult != "")
                descResult += ", " + StringDatabase.GetString("PACKAGE_DESC_"+ restorePackageData.index);
            else if (descResult == "")
                descResult = StringDatabase.GetString("PACKAGE_DESC_" + restorePackageData.index);
        }

        // The caller's text goes on a new line after the summary. Every caller here passes an
        // empty string.
        PopupDialogController.Create(StringDatabase.GetString("UI_RestorePurchasesCompleteTitle"), string.Format(StringDatabase.GetString("UI_RestorePurchasesCompleteDesc"), descResult) + " \n" + endCloudSaveResultDesc, PopupType.MB_OK, null);



        if (MainLobbyController._instance != null)
            MainLobbyController._instance.UpdateUserInfo();

        restoreCashSum = 0;
        restorePackageDatas.Clear();

    }

}
