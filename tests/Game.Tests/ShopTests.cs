using System;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
    readonly List<string> lines = new List<string>();

    public ShopTests()
    {
        Host.log += lines.Add;
    }

    public void Dispose()
    {
        Host.log -= lines.Add;
        Assert.DoesNotContain(lines, l => l.Contains("Exception"));
    }

    // A new player in the lobby.
    internal static void Lobby()
    {
        Play.NewPlayer();
        Play.Load("0_Intro");
        Host.Wait(10);
    }

    internal static bool Popup(string key)
    {
        return Play.Shows("label ContextLabel: " + StringDatabase.GetString(key));
    }

    [Fact]
    public void ChargeShopSellsGoldForDiamondsAndBillingLeavesDiamondsUnpaid()
    {
        Lobby();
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
        }
    }

    [Fact]
    public void PackageShopOpensAtRandomAfterTheFirstPlayAndBillingLeavesItUnpaid()
    {
        Lobby();
        Assert.False(Play.Shows("button PackageItemContainer"));
        for (int i = 0; i < 40 && !Play.Shows("button PackageItemContainer"); i++)
            Play.Load("1_Lobby");
        Assert.True(Play.Shows("label TitleLabel: " + StringDatabase.GetString("PACKAGE_TITLE_1")));
        Play.Tap("PackageItemContainer", 1);
        Assert.True(Popup("UI_PurchaseFail"));
        Play.Tap("ConfirmButton");
        Assert.False(Common.mainUserInfo.package[0]);
        Play.Tap("PackageShop/Main/CloseButton");
        Assert.False(Play.Shows("button PackageItemContainer"));
    }
}
