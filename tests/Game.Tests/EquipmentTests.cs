/*
 * Plays the lobby's Equipment tab by tapping named objects and checks the shown labels, the
 * UserInfo fields that change and, after a restart, what UserInfo loads back. Gold, diamonds
 * (cash) and level are set directly on the live UserInfo, and each expected amount follows from
 * those starting values.
 */
using UnityEngine;
using Xunit;

public class EquipmentTests : GameTest
{
    // A new player in the lobby's Equipment tab, then given gold, diamonds and a level.
    static UserInfo Open(int gold, int cash, int level)
    {
        Play.Lobby();
        UserInfo user = Common.mainUserInfo;
        user.gold = gold;
        user.cash = cash;
        user.level = level;
        Play.Tap("Equipment");
        return user;
    }

    static void Select(string tab, int index)
    {
        // Tabs are addressed under EquipmentView, and items by their index used as the object name
        // under Grid.
        Play.Tap("EquipmentView/" + tab);
        Play.Tap("Grid/" + index);
    }

    [Fact]
    public void BuyEquipInspectRepairAndHelpItems()
    {
        UserInfo user = Open(0, 0, 1);
        Assert.True(Play.Shows("sprite ItemIconSprite: Rifle_0\nlabel OwnedLabel: "));
        Assert.True(Play.Shows("sprite ItemIconSprite: Rifle_2\nlabel LimitedLevelLabel: LV.4"));
        Assert.True(Play.Shows("label ItemNameLabel: Basic Rifle"));

        Select("HelpItem", 1);
        Play.Tap("BuyButton");
        // With no gold, the buy opens a prompt instead. Escape closes it, and the zoom item count
        // stays at the 3 the player starts with.
        Assert.True(Play.Shows("Not enough gold. Buy gold?"));
        Host.Key(KeyCode.Escape);
        Assert.False(Play.Shows("Not enough gold"));
        Assert.Equal(3, (int)user.zoomItemCount);

        user.gold = 1000;
        user.cash = 150;
        user.level = 4;
        Select("Rifle", 2);
        Assert.True(Play.Shows("label PriceLabel: 100\nsprite PriceIcon: cash"));
        Play.Tap("BuyButton");
        Play.Tap("EquipButton");
        Assert.Equal(2, (int)user.currentRiffleIndex);
        Assert.True(Play.Shows("sprite EquipmentBG: \nsprite ItemIconSprite: Rifle_2"));
        // Rifle_2 costs 100 diamonds, so 150 leaves 50.
        Assert.True(Play.Shows("label CashLabel: 50"));

        Play.Tap("AbilityButton");
        Assert.True(Play.Shows("sprite Power: \nlabel Value: +20%\nsprite ReloadSpeed: \nlabel Value: +20%\nbutton CloseButton"));
        Play.Tap("AbilityHelpInfoPopup/CloseButton");
        Assert.False(Play.Shows("sprite Power"));
        Play.Tap("AbilityButton");
        Host.Key(KeyCode.Escape);
        Assert.False(Play.Shows("sprite Power"));

        user.riffleDurability[2] = 95;
        Select("Rifle", 2);
        // Five points of wear on Rifle_2 cost 10 diamonds, taking 50 to 40.
        Assert.True(Play.Shows("label RepairPriceLabel: 10\nsprite PriceIcon: cash"));
        Play.Tap("RepairButton");
        Assert.Equal(100, user.riffleDurability[2]);

        Select("HelpItem", 1);
        Play.Tap("BuyButton");
        // One help item purchase adds 3 zoom items for 300 gold: 1000 becomes 700.
        Assert.Equal(6, (int)user.zoomItemCount);
        Assert.True(Play.Shows("label GoldLabel: 700\nlabel CashLabel: 40"));

        Play.Restart();
        GameDataBase.GetInstance().LoadData();
        UserInfo saved = new UserInfo();
        // A new UserInfo loads from saved data, so these checks prove the repair, equip, purchase
        // and spending were stored.
        saved.LoadData();
        Assert.Equal(100, saved.riffleDurability[2]);
        Assert.Equal(2, (int)saved.currentRiffleIndex);
        Assert.Equal(6, (int)saved.zoomItemCount);
        Assert.Equal(40, (int)saved.cash);
    }

    [Fact]
    public void LevelLockGoldOrDiamondPriceAndRepairPrice()
    {
        UserInfo user = Open(5000, 500, 2);
        // Level 2 opens Scope_1 but not Scope_2 (LV.5): no buy button, and no sale anyway.
        Select("Sights", 2);
        Assert.False(Play.Shows("button BuyButton"));
        // Calling the buy handler directly shows the level check is in the purchase itself, not
        // only in the hidden button.
        UnityEngine.Object.FindObjectOfType<EquipmentViewContainer>().OnBuyItem();
        Assert.False(user.scope[2]);

        // A gold price takes only gold, a diamond price only diamonds.
        Select("Sights", 1);
        Play.Tap("BuyButton");
        Assert.True(user.scope[1]);
        // Scope_1 costs 2000 gold, so 5000 becomes 3000 and diamonds are untouched.
        Assert.Equal(3000, (int)user.gold);
        Assert.Equal(500, (int)user.cash);
        user.level = 5;
        Select("Sights", 2);
        Play.Tap("BuyButton");
        Assert.Equal(3000, (int)user.gold);
        // At level 5, Scope_2 costs 80 diamonds, so 500 becomes 420.
        Assert.Equal(420, (int)user.cash);

        // Hunter Rifle: (100 - 91) / 2 whole wears of 20 gold each.
        user.riffleDurability[1] = 91;
        Select("Rifle", 1);
        Play.Tap("RepairButton");
        // Nine points of wear make 4 whole wears (9 / 2 in integers), and 4 × 20 = 80 gold takes
        // 3000 to 2920. Durability still returns to the full 100.
        Assert.Equal(2920, (int)user.gold);
        Assert.Equal(100, user.riffleDurability[1]);
    }
}
