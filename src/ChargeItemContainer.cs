/*
 * Shows one shop entry and handles its purchase click. SetItem must run first: it stores the
 * ShopData, the listener object and the method name, then fills the labels. Diamond entries are
 * priced with the in-app store's price string, and gold entries are priced in cash. A click either
 * asks for confirmation, offers to switch to the cash list when cash is short, or goes straight to
 * ByuItem, which hands the ShopData to the listener by SendMessage.
 */
using UnityEngine;

public class ChargeItemContainer : MonoBehaviour
{
    public GameObject bonusValue;
    public UISprite valueIcon;
    public UISprite priceIcon;
    public UILabel valueLabel;
    public UILabel bonusLabel;
    public UILabel priceCashLabel;
    public UILabel priceInAppLabel;

    private ShopData shopData;
    private GameObject eventListenerObject;
    private string listenerFuncName;


    public void SetItem(ShopData shopData, GameObject eventListenerObject, string listenerFuncName)
    {
        this.shopData = shopData;
        this.eventListenerObject = eventListenerObject;
        this.listenerFuncName = listenerFuncName;

        // The bonus badge shows only for a positive bonus, and its label shows bonusValue rather
        // than bonus.
        if (shopData.bonus > 0)
        {
            bonusValue.SetActive(true);
            bonusLabel.text = Assets.Scripts.Util.FMUtil.FormatComma(shopData.bonusValue);

        }
        else
        {
            bonusValue.SetActive(false);
        }

        if (shopData.type == ShopData.ChargeType._Dia)
        {
            valueIcon.spriteName = "cash";
            priceIcon.gameObject.SetActive(false);
            priceCashLabel.gameObject.SetActive(false);
            priceInAppLabel.gameObject.SetActive(true);
            string priceStr = "";
           

            // The store price is used only when the store has a price list containing this itemId
            // and the device has a network connection; otherwise the localized localPrice string
            // is shown.
            if (InAppManager.Instance.itemPrices.Count == 0 || !InAppManager.Instance.itemPrices.ContainsKey(shopData.itemId) || Application.internetReachability == NetworkReachability.NotReachable)
            {
                priceStr = StringDatabase.GetString(shopData.localPrice);
            }
            else
            {
                priceStr = InAppManager.Instance.itemPrices[shopData.itemId];
            }
            // Even a store price falls back to the localized string when it is null, empty,
            // "Error" or exactly "0.99 $".
            if (priceStr == null || priceStr == "0.99 $" || priceStr == "" || priceStr == string.Empty || priceStr == "Error")
            {
                priceInAppLabel.text = StringDatabase.GetString(shopData.localPrice);
            }
            else
            {
                priceInAppLabel.text = priceStr;
            }
        }
        else if (shopData.type == ShopData.ChargeType._Gold)
        {
            valueIcon.spriteName = "coin";
            priceIcon.gameObject.SetActive(true);
            priceCashLabel.gameObject.SetActive(true);
            priceInAppLabel.gameObject.SetActive(false);
            priceCashLabel.text = Assets.Scripts.Util.FMUtil.FormatComma(shopData.price);
        }
        valueLabel.text = Assets.Scripts.Util.FMUtil.FormatComma(shopData.totalValue);
    }

    public void OnClickBuyItem()
    {
        
        // A gold entry that costs more than the player's cash does not buy anything; it opens an
        // OK/Cancel dialog whose OK calls OnCashCharge on this object.
        if (shopData.type == ShopData.ChargeType._Gold && shopData.price > Common.mainUserInfo.cash)
        {
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"),
                   StringDatabase.GetString("UI_NotEnoughCashDesc"), PopupType.MB_OKCancle,
                                    gameObject, "OnCashCharge");
            return;
        }

        string buyMessage = "";

        if (shopData.type == ShopData.ChargeType._Gold)
        {          
            buyMessage = string.Format(StringDatabase.GetString("UI_ShopBuyGoldDesc"), Assets.Scripts.Util.FMUtil.FormatComma(shopData.totalValue));
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), buyMessage,
                                                      PopupType.MB_OKCancle, gameObject, "ByuItem");
        }
        else
        {
            // Diamond entries skip the confirmation dialog and go straight to the listener.
            ByuItem();
        }
    }

    public void ByuItem()
    {
        // Nothing is sent when no listener object is set or the method name is empty, and a
        // receiver without that method is ignored.
        if (null != eventListenerObject && "" != listenerFuncName)
            eventListenerObject.SendMessage(listenerFuncName, shopData, SendMessageOptions.DontRequireReceiver);
    }

    public void OnCashCharge()
    {
        // The listener object is expected to carry a ChargeShopContainer. That container is
        // switched to the diamond list while keeping its own listener, method name and destroy
        // setting.
        ChargeShopContainer controller = eventListenerObject.GetComponent<ChargeShopContainer>();
        
        controller.SetShopData(ShopData.ChargeType._Dia, controller.eventListenerObject, controller.listenerFuncName, controller.objDestroy);       
    }
}
