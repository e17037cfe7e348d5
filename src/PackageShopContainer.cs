/*
 * Shows a scrollable grid of packages the user does not yet own, opened at random by
 * PackageShopInitialize or directly by SetPackageShop. Each item is built from a prefab and calls
 * OnPurchase on this object by name. The chosen package is kept in purchasePackageData, which
 * StartPurchase hands to InAppManager with success, fail and cancel callbacks. On success the
 * rewards go to Common.mainUserInfo, then either a cloud save runs and EndCloudSave rebuilds the
 * list, or the list is rebuilt at once.
 */
using UnityEngine;

public class PackageShopContainer : MonoBehaviour {
    public UIGrid itemGrid;
    public UIScrollView scrollView;
    /// <summary>
    /// Package in the current purchase: set by OnPurchase, read by StartPurchase and
    /// PurchasePackageCompleteAddItem, and cleared on fail, on cancel, or once a cloud save starts.
    /// It must still be set when SuccessPurchase runs.
    /// </summary>
    public PackageData purchasePackageData;

    public GameObject eventListenerObject;
    public string listenerFuncName;

    public GameObject mainObject;

    public void PackageShopInitialize() {
        // The default of true means a missing key counts as first play, so the shop never pops up
        // then.
        if (Prefs.GetBoolean(PrefsKeys.isFirstPlay, true)) return;

        int ownedPackageCount = 0;
        for (int i = 0; i < GameDataBase.GetInstance().packageDatase.Count; i++) {
            if(Common.mainUserInfo.package[(int)GameDataBase.GetInstance().packageDatase[i].index]) ownedPackageCount += 1;
        }
        // Ownership is read from the package flags by each package's index; if every package is
        // owned there is nothing to offer.
        if (GameDataBase.GetInstance().packageDatase.Count == ownedPackageCount) return;

        // The integer overload excludes the maximum, so rand is 1 to 99; with a probability of 30,
        // rolls 1 to 30 show the shop, about 30 in 99.
        int rand = UnityEngine.Random.Range(1, 100);
        if (rand > Common.randomShowPackageProbability) return;
        
        // SetPackageShop turns mainObject back on at its start.
        mainObject.SetActive(false);
        if (!gameObject.activeInHierarchy) gameObject.SetActive(true);
        SetPackageShop();
    }

    public void SetPackageShop()
    {
        if (!mainObject.activeInHierarchy) mainObject.SetActive(true);

        DestroyItems();

        int itemCount = 0;
        for (int i = 0; i < GameDataBase.GetInstance().packageDatase.Count; i++) {
            // Only packages flagged isShow and not yet owned get an item.
            if (GameDataBase.GetInstance().packageDatase[i].isShow && (!Common.mainUserInfo.package[(int)GameDataBase.GetInstance().packageDatase[i].index])) {

                GameObject go = Common.ResourceLoad("Prefabs/UI/PackageItemContainer", FileType.prefab, true) as GameObject;
                // The item calls "OnPurchase" on this gameObject by name, so renaming that method
                // breaks the link.
                NGUITools.AddChild(itemGrid.gameObject, go).GetComponent<PackageItemContainer>().SetItem(GameDataBase.GetInstance().packageDatase[i], gameObject, "OnPurchase");
                itemCount += 1;
            }
        }

        itemGrid.repositionNow = true;
        scrollView.ResetPosition();

        // Closes the whole container when nothing is left to show, for example after the last
        // package is bought.
        if (itemCount <= 0) OnClose();
    }

    public void DestroyItems()
    {
        int itemCount = itemGrid.GetChildList().Count;
        for (int i = 0; i < itemCount; i++){
            GameObject item = itemGrid.GetChild(i).gameObject;
            itemGrid.RemoveChild(item.transform);
            Destroy(item);
        }
        itemGrid.GetChildList().Clear();
        itemGrid.repositionNow = true;
        scrollView.ResetPosition();
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }


    public void OnPurchase(PackageData packageData)
    {
        purchasePackageData = null;
        purchasePackageData = packageData;

        if (purchasePackageData == null) return;

        // An already owned package is not charged again; the list is rebuilt to drop it and a
        // notice is shown.
        if (Common.mainUserInfo.package[(int)purchasePackageData.index])
        {
            SetPackageShop();
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_ReBuyPackageDesc"), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
        }
        else
        {
            StartPurchase();
        }
    }

    public void StartPurchase()
    {
        // The loading panel stays up until one of the three callbacks, or EndCloudSave, hides it.
        MainLobbyController._instance.loadingTopPanel.SetActive(true);
        InAppManager.Instance.StartPurchasePackage(purchasePackageData, SuccessPurchase, FailPurchase, CancelPurchase);
    }

    public void SuccessPurchase()
    {
        // When game services are initialized, a cloud save runs and EndCloudSave finishes the
        // flow; otherwise the flow finishes here.
        if (EasyMobile.GameServices.IsInitialized())
        {
            PurchasePackageCompleteAddItem();
            CloudSaveManager.Instance.CloudSave(gameObject, "EndCloudSave", true);
            purchasePackageData = null;
        }
        else
        {
            PurchasePackageCompleteAddItem();
            MainLobbyController._instance.loadingTopPanel.SetActive(false);
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_BuyDialogSuccess"), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
            SetPackageShop();
        }
    }
 
    public void FailPurchase()
    {
        MainLobbyController._instance.loadingTopPanel.SetActive(false);
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_PurchaseFail"), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
        purchasePackageData = null;
    }

    public void CancelPurchase()
    {
        MainLobbyController._instance.loadingTopPanel.SetActive(false);
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_PurchaseCancel"), PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
        purchasePackageData = null;
    }


    /// <summary>
    /// Called by name from CloudSaveManager; the save result text is appended to the success
    /// message.
    /// </summary>
    public void EndCloudSave(string endCloudSaveResultDesc)
    {
        SetPackageShop();
        MainLobbyController._instance.loadingTopPanel.SetActive(false);
        PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_BuyDialogSuccess") + " \n" + endCloudSaveResultDesc, PopupType.MB_OK, null, "OnConfirm", "OnCancel", "", false);
    }

    public void PurchasePackageCompleteAddItem()
    {
        // Marked owned first, so the next SetPackageShop leaves it out; each reward is added only
        // when positive.
        Common.mainUserInfo.package[(int)purchasePackageData.index] = true;

        if (purchasePackageData.winditemvalue > 0)
            Common.mainUserInfo.noWindItemCount += purchasePackageData.winditemvalue;

        if (purchasePackageData.zoomitemvalue > 0)
            Common.mainUserInfo.zoomItemCount += purchasePackageData.zoomitemvalue;

        if (purchasePackageData.goldvalue > 0)
            Common.mainUserInfo.SetUserGold(purchasePackageData.goldvalue, "PackageShopGold_" + purchasePackageData.index);
            
        if (purchasePackageData.cashvalue > 0)
            Common.mainUserInfo.SetUserCash(purchasePackageData.cashvalue, "PackageShopCash_" + purchasePackageData.index);

        MainLobbyController._instance.UpdateUserInfo();
    }
}
