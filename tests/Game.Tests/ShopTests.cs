/*
 * Drives the lobby shops by taps and checks balances and popups after each step. Play, Host and
 * InGame steer the running game, while Common.mainUserInfo and GameDataBase hold the state each
 * test seeds or reads. The first two tests go through the shop screens. The third calls the grant
 * methods directly, so it checks what a purchase gives without any store.
 */
using System;
using EasyMobile;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Matches a popup by its localized text in ContextLabel, so the check holds whatever the
    /// language table says.
    /// </summary>
    static bool Popup(string key)
    {
        return Play.Shows("label ContextLabel: " + StringDatabase.GetString(key));
    }

    [Fact]
    public void ChargeShopSellsGoldForDiamondsAndBillingLeavesDiamondsUnpaid()
    {
        Play.Lobby();
        // Signed in, as after a match: a purchase is saved to the cloud before its popup.
        GameServices.Init();
        // With 60 diamonds, item 2 can be bought once: it costs 50 and leaves 10, which the next
        // tap on it can no longer pay.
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
        // Item 1 is bought through the store, not with diamonds, and fails while no store purchase
        // succeeds.
        Play.Tap("ChargeItemContainer", 1);
        Assert.True(Popup("UI_PurchaseFail"));
        Play.Tap("ConfirmButton");

        // Paid at the store (until the next new player), the receipt check still refuses it.
        InAppPurchasing.testPurchaseSucceeds = true;
        Play.Tap("ChargeItemContainer", 1);
        Assert.Contains("InAppPurchasing: purchase of com.example.sniper.dia_100 completed", Play.log);
        Assert.True(Popup("UI_PurchaseFail"));
        // The refused receipt grants nothing, so cash stays at the 10 left from the gold buy.
        Assert.Equal(10, (int)Common.mainUserInfo.cash);
    }

    [Fact]
    public void PackageShopOpensAtRandomAfterTheFirstPlayAndBillingLeavesItUnpaid()
    {
        Play.Lobby();
        Assert.False(Play.Shows("button PackageItemContainer"));
        // The package shop opens at random on a lobby load, so the lobby is reloaded up to 40
        // times; if the shop never opens, the title assert fails.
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

    [Fact]
    public void BonusPackageGrantAndRewardCooldownFollowTheirRules()
    {
        ShopData charge = new ShopData { value = 250, bonus = 15 };
        // The asserts fit a 15 percent bonus: 15 percent of 250 is 37.5, kept as 37, and 250 plus
        // 37 gives 287.
        Assert.Equal(new[] { 287, 37 }, new[] { (int)charge.totalValue, (int)charge.bonusValue });

        Play.Lobby();
        GameDataBase data = GameDataBase.GetInstance();
        UserInfo user = Common.mainUserInfo;
        // What a verified receipt runs: the diamonds with their bonus.
        MainLobbyController._instance.chargeShopContainer.purchaseShopData = data.shopDatase[1];
        MainLobbyController._instance.chargeShopContainer.SuccessPurchase();
        Assert.Equal(550, (int)user.cash);

        PackageShopContainer shop = MainLobbyController._instance.packageShopContainer;
        shop.purchasePackageData = data.packageDatase[1];
        shop.PurchasePackageCompleteAddItem();
        // The second package adds 200 diamonds, taking cash from 550 to 750, and marks only its
        // own slot as owned.
        Assert.Equal(new[] { 23, 23, 20000, 750 }, new[] { (int)user.noWindItemCount, (int)user.zoomItemCount, (int)user.gold, (int)user.cash });
        Assert.True(user.package[1] && !user.package[0]);
        shop.OnPurchase(data.packageDatase[1]);
        Assert.True(Popup("UI_ReBuyPackageDesc"));

        // Back in the lobby with 90 s of the cooldown left.
        user.SetShowRewardVideoTime(DateTime.UtcNow.AddMinutes(-data.timePerRewardVideo).AddSeconds(90));
        Play.Load("1_Lobby");
        Host.Wait(0.1f);
        Assert.True(Play.Shows("label RewardVideoRemainTimeLabel: 01:") && Play.Shows("button MiniGameButton"));
    }
}
