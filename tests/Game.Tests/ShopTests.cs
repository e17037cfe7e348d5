using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using Xunit;

public class ShopTests
{
    // A new player in the lobby; the list collects every printed line.
    internal static List<string> Lobby()
    {
        List<string> lines = new List<string>();
        Play.NewPlayer();
        Host.log += lines.Add;
        Play.Load("0_Intro");
        Host.Wait(10);
        return lines;
    }

    static bool Popup(string key)
    {
        return Play.Shows("label ContextLabel: " + StringDatabase.GetString(key));
    }

    [Fact]
    public void ChargeShopSellsGoldForDiamondsAndBillingLeavesDiamondsUnpaid()
    {
        List<string> lines = Lobby();
        // Signed in, as after a match: a purchase is saved to the cloud before its popup.
        GameServices.Init();
        try
        {
            Common.mainUserInfo.cash = 60;
            Play.Tap("_Gold");
            Play.Tap("ChargeItemContainer", 2);
            Play.Tap("ConfirmButton");
            Host.Wait(4);
            Assert.Equal(new[] { 10, 5500 }, new[] { (int)Common.mainUserInfo.cash, (int)Common.mainUserInfo.gold });
            Assert.True(Popup("UI_BuyDialogSuccess") && Play.Shows("label CashLabel: 10"));
            Play.Tap("ConfirmButton");

            Play.Tap("ChargeItemContainer", 2);
            Assert.True(Popup("UI_NotEnoughCashDesc"));
            Play.Tap("ConfirmButton");
            Play.Tap("ChargeItemContainer", 1);
            Assert.True(Popup("UI_PurchaseFail"));
            Play.Tap("ConfirmButton");

            // Paid at the store, the receipt check still refuses it.
            InAppPurchasing.testPurchaseSucceeds = true;
            Play.Tap("ChargeItemContainer", 1);
            Assert.Contains("InAppPurchasing: purchase of com.example.sniper.dia_100 completed", lines);
            Assert.True(Popup("UI_PurchaseFail"));
            Assert.Equal(10, (int)Common.mainUserInfo.cash);
        }
        finally
        {
            InAppPurchasing.testPurchaseSucceeds = false;
            GameServices.SignOut();
            Host.log -= lines.Add;
        }
        Assert.DoesNotContain(lines, l => l.Contains("Exception"));
    }
}
