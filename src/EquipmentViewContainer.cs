/*
 * Drives the lobby's equipment shop from the tab buttons down to the player's save. A tab button
 * calls OnSelectedMainTab, which rebuilds the grid from GameDataBase and wires each icon's click
 * to OnSelectedItem. The buy, equip and repair handlers then act on the shared selectedItem,
 * change Common.mainUserInfo, save it and call UpdateItems to redraw the icons, buttons and coin
 * labels. Ownership lives in the save as values: a rifle durability or bullet count of -1 means
 * not owned, and sights and gear are flags. A tab must be selected before any handler runs, since
 * they all read selectedItem.
 */
using System.Collections.Generic;
using Assets.Scripts.Util;
using UnityEngine;

/// <summary>
/// The lobby's equipment shop tab (rifle, bullet, sights, gear, help items): lists the tab's items,
/// buys, equips and repairs the selected one and shows its abilities.
/// </summary>
public class EquipmentViewContainer : MonoBehaviour
{
    public GameObject abilityHelpInfoPopup;

    public MainMenuTab selectedMainTab = MainMenuTab.Rifle;

    /// <summary>
    /// Tab buttons in MainMenuTab order, named as the tab, each with a SelectedBG child.
    /// </summary>
    public GameObject[] mainTabButtons;
    public UIGrid itemGrid;
    public UIScrollView scrollView;
    public UILabel goldLabel;
    public UILabel cashLabel;
    public UILabel noWindItemCountLabel;
    public UILabel zoomItemCountLabel;
    public UILabel itemNameLabel;
    public UILabel durabilityLabel;
    public GameObject buyButton;
    public GameObject equipButton;
    public GameObject abilityButton;
    public GameObject repairButton;
    public UILabel repairPriceLabel;

    public GameObject selectedItem;
    /// <summary>
    /// Set by Pay when the price could not be met, so OnCharge opens the shop on that currency.
    /// </summary>
    private ShopData.ChargeType chargeType;

    /// <summary>
    /// Selects the tab named by the object (a MainMenuTab name), lists its items and selects the
    /// equipped one (the first help item).
    /// </summary>
    public void OnSelectedMainTab(GameObject selectedTab)
    {
        selectedMainTab = EnumUtil<MainMenuTab>.Parse(selectedTab.name);
        for (int i = 0; i < mainTabButtons.Length; i++)
        {
            // Button i stands for the tab with enum value i, so the array must follow MainMenuTab
            // order.
            mainTabButtons[i].transform.Find("SelectedBG").gameObject.SetActive(i == (int)selectedMainTab);
        }

        foreach (Transform child in itemGrid.GetChildList())
        {
            NGUITools.Destroy(child.gameObject);
        }
        // The help item tab uses its own row prefab and component throughout.
        bool isHelpItem = selectedMainTab == MainMenuTab.HelpItem;
        GameObject prefab = Common.ResourceLoad(isHelpItem ? "Prefabs/UI/HelpItemContainer" : "Prefabs/UI/ItemIconContainer", FileType.prefab) as GameObject;
        // Cleared so the loop below takes the first item as its default.
        selectedItem = null;
        foreach (ItemData data in GetItems(selectedMainTab))
        {
            GameObject obj = NGUITools.AddChild(itemGrid.gameObject, prefab);
            if (isHelpItem)
            {
                obj.name = data.index.ToString();
                obj.GetComponent<HelpItemContainer>().SetHelpItemData((HelpItemData)data);
            }
            else
            {
                obj.GetComponent<ItemIconContainer>().SetItemIcon(data, IsOwned(selectedMainTab, data.index), IsEquipped(selectedMainTab, data.index));
            }
            UIHelper.AddOnClickEventForNGUI(this, obj.GetComponent<UIButton>(), "OnSelectedItem", obj);
            // The first item is the default, replaced by an equipped one; help items are never
            // equipped, so the first help item stays selected.
            if (selectedItem == null || IsEquipped(selectedMainTab, data.index))
            {
                selectedItem = obj;
            }
        }
        // Lets the grid lay out the new children; the scroll view then goes back to its start.
        itemGrid.repositionNow = true;
        scrollView.ResetPosition();

        UpdateUserCoin();
        OnSelectedItem(selectedItem);
    }

    /// <summary>
    /// Marks the item and shows what can be done with it: buy (not owned, level reached), equip
    /// (owned, not equipped), repair (a worn rifle) and its abilities.
    /// </summary>
    public void OnSelectedItem(GameObject item)
    {
        selectedItem = item;
        foreach (Transform child in itemGrid.GetChildList())
        {
            ItemIconContainer icon = child.GetComponent<ItemIconContainer>();
            // Help item rows have no ItemIconContainer, so their line comes from
            // HelpItemContainer.
            GameObject line = icon != null ? icon.selectedLine : child.GetComponent<HelpItemContainer>().selectedLine;
            line.SetActive(child.gameObject == item);
        }

        ItemData data = GetSelectedData();
        bool isHelpItem = selectedMainTab == MainMenuTab.HelpItem;
        // Help items are counted, not owned, so they can always be bought again once the level
        // allows.
        bool isOwned = !isHelpItem && IsOwned(selectedMainTab, data.index);
        itemNameLabel.text = data.name;
        buyButton.SetActive(!isOwned && Common.mainUserInfo.level >= data.limitLevel);
        equipButton.SetActive(isOwned && !IsEquipped(selectedMainTab, data.index));
        abilityButton.SetActive(!isHelpItem);

        bool isRifle = isOwned && selectedMainTab == MainMenuTab.Rifle;
        durabilityLabel.gameObject.SetActive(isRifle);
        // Repair is offered only for an owned rifle below its full durability.
        repairButton.SetActive(isRifle && IsWorn(data.index));
        if (isRifle)
        {
            int durability = Common.mainUserInfo.riffleDurability[data.index];
            durabilityLabel.text = durability + "%";
            if (repairButton.activeSelf)
            {
                RifleData rifleData = (RifleData)data;
                int gold = rifleData.GetRepairPriceGold(durability);
                // A gold price of 0 means the repair costs diamonds, shown with the cash sprite,
                // the same choice Pay makes.
                repairPriceLabel.text = FMUtil.FormatComma(gold != 0 ? gold : rifleData.GetRepairPriceDia(durability));
                repairPriceLabel.GetComponentInChildren<UISprite>().spriteName = gold != 0 ? "coin" : "cash";
            }
        }
    }

    public void OnBuyItem()
    {
        ItemData data = GetSelectedData();
        bool isHelpItem = selectedMainTab == MainMenuTab.HelpItem;
        // The buy button's own conditions, checked again so a call while it is hidden takes
        // nothing.
        if ((!isHelpItem && IsOwned(selectedMainTab, data.index)) || Common.mainUserInfo.level < data.limitLevel)
        {
            return;
        }
        // When Pay fails nothing is granted and the charge dialog is already showing.
        if (!Pay(data.gold, data.dia, "BuyItem"))
        {
            return;
        }

        UserInfo user = Common.mainUserInfo;
        int index = data.index;
        switch (selectedMainTab)
        {
            case MainMenuTab.Rifle:
                // Buying a rifle fills its durability from the data, which also marks it owned
                // (above -1); bullets get the data's count the same way.
                user.riffleDurability[index] = ((RifleData)data).durability;
                break;
            case MainMenuTab.Bullet:
                user.bulletCount[index] = ((BulletData)data).count;
                break;
            case MainMenuTab.Sights:
                user.scope[index] = true;
                break;
            case MainMenuTab.Gear:
                user.arm[index] = true;
                break;
            case MainMenuTab.HelpItem:
                // The help item's prefName picks the counter: DiableWind adds to no-wind items,
                // any other HelpItemType to zoom items.
                if (EnumUtil<HelpItemType>.Parse(data.prefName) == HelpItemType.DiableWind)
                    user.noWindItemCount += ((HelpItemData)data).count;
                else
                    user.zoomItemCount += ((HelpItemData)data).count;
                break;
        }
        user.SaveData();
        UpdateItems();
    }

    public void OnEquipItem()
    {
        int index = GetSelectedData().index;
        // The help item tab has no case here: its equip button is never shown, and a call still
        // only saves.
        switch (selectedMainTab)
        {
            case MainMenuTab.Rifle:
                Common.mainUserInfo.currentRiffleIndex = index;
                break;
            case MainMenuTab.Bullet:
                Common.mainUserInfo.currentBulletIndex = index;
                break;
            case MainMenuTab.Sights:
                Common.mainUserInfo.currentScopeIndex = index;
                break;
            case MainMenuTab.Gear:
                Common.mainUserInfo.currentArmIndex = index;
                break;
        }
        Common.mainUserInfo.SaveData();
        UpdateItems();
    }

    /// <summary>
    /// Restores the selected rifle's durability for RifleData's repair price.
    /// </summary>
    public void OnRepairRifle()
    {
        RifleData data = (RifleData)GetSelectedData();
        // The repair price depends on how worn the rifle is now.
        int durability = Common.mainUserInfo.riffleDurability[data.index];
        if (!Pay(data.GetRepairPriceGold(durability), data.GetRepairPriceDia(durability), "RepairRifle"))
        {
            return;
        }
        // Back to the full durability from RifleData.
        Common.mainUserInfo.riffleDurability[data.index] = data.durability;
        Common.mainUserInfo.SaveData();
        UpdateItems();
    }

    public void OnShowAbilityInfo()
    {
        abilityHelpInfoPopup.SetActive(true);
        // The ability button is hidden on the help item tab, so the selected item here has an
        // ItemIconContainer.
        abilityHelpInfoPopup.GetComponent<AbilityInfoPopup>().SetAbilityInfoPopup(selectedMainTab, selectedItem.GetComponent<ItemIconContainer>());
    }

    public void OnCloseAbilityInfoPopup()
    {
        abilityHelpInfoPopup.SetActive(false);
    }

    /// <summary>
    /// Shows the player's gold, cash and help items again, also after a purchase elsewhere.
    /// </summary>
    public void UpdateUserCoin()
    {
        goldLabel.text = FMUtil.FormatComma(Common.mainUserInfo.gold);
        cashLabel.text = FMUtil.FormatComma(Common.mainUserInfo.cash);
        noWindItemCountLabel.text = FMUtil.FormatComma(Common.mainUserInfo.noWindItemCount);
        zoomItemCountLabel.text = FMUtil.FormatComma(Common.mainUserInfo.zoomItemCount);
    }

    /// <summary>
    /// Opens the charge shop on the currency that was short.
    /// </summary>
    public void OnCharge()
    {
        // Hands the shop this object and UpdateUserCoin by name along with the currency.
        MainLobbyController._instance.chargeShopContainer.SetShopData(chargeType, gameObject, "UpdateUserCoin");
    }

    /// <summary>
    /// Takes the price in gold when it has one, otherwise in diamonds (nothing when both are 0).
    /// Too little takes nothing and offers the charge shop.
    /// </summary>
    private bool Pay(int gold, int dia, string reason)
    {
        // Gold decides when it is not 0: a price of 500 gold and 10 diamonds checks and takes gold
        // only; 0 gold and 10 diamonds with 5 cash is refused as short of diamonds.
        if (gold != 0 ? Common.mainUserInfo.gold < gold : Common.mainUserInfo.cash < dia)
        {
            chargeType = gold != 0 ? ShopData.ChargeType._Gold : ShopData.ChargeType._Dia;
            PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString(gold != 0 ? "UI_NotEnoughGoldDesc" : "UI_NotEnoughCashDesc"),
                PopupType.MB_OKCancle, gameObject, "OnCharge", "");
            return false;
        }
        if (gold != 0)
            Common.mainUserInfo.SetUserGold(-gold, reason);
        else
            Common.mainUserInfo.SetUserCash(-dia, reason);
        return true;
    }

    private void UpdateItems()
    {
        // Only item icons are reset; help item rows are left as they are.
        foreach (ItemIconContainer icon in itemGrid.GetComponentsInChildren<ItemIconContainer>())
        {
            icon.ResetItemIcon(selectedMainTab, icon.itemData.index);
        }
        // Reselects the same item so its buttons follow the new ownership, equipment and
        // durability.
        OnSelectedItem(selectedItem);
        UpdateUserCoin();
        // Redraws the lobby's view of the player as well.
        MainLobbyController._instance.UpdateUserInfo();
    }

    private ItemData GetSelectedData()
    {
        ItemIconContainer icon = selectedItem.GetComponent<ItemIconContainer>();
        return icon != null ? icon.itemData : selectedItem.GetComponent<HelpItemContainer>().helpItemData;
    }

    /// <summary>
    /// An owned rifle below its full durability.
    /// </summary>
    private bool IsWorn(int index)
    {
        int durability = Common.mainUserInfo.riffleDurability[index];
        // -1 marks a rifle not owned, so it is never worn: with a full durability of 100, 60 is
        // worn and 100 is not.
        return durability > -1 && durability < GameDataBase.GetInstance().GetRifleData(index).durability;
    }

    private static IEnumerable<ItemData> GetItems(MainMenuTab tab)
    {
        GameDataBase data = GameDataBase.GetInstance();
        switch (tab)
        {
            case MainMenuTab.Rifle: return data.rifleDatase.Values;
            case MainMenuTab.Bullet: return data.bulletDatase.Values;
            case MainMenuTab.Sights: return data.scopeDatase.Values;
            case MainMenuTab.Gear: return data.armDatase.Values;
            // Any other tab, HelpItem included, lists the help items.
            default: return data.helpItemDatase.Values;
        }
    }

    /// <summary>
    /// Ownership as ItemIconContainer reads it: durability or count above -1, or the flag.
    /// </summary>
    private static bool IsOwned(MainMenuTab tab, int index)
    {
        UserInfo user = Common.mainUserInfo;
        switch (tab)
        {
            // Only -1 means not owned, so a rifle worn to 0 or bullets used up to 0 are still
            // owned.
            case MainMenuTab.Rifle: return user.riffleDurability[index] > -1;
            case MainMenuTab.Bullet: return user.bulletCount[index] > -1;
            case MainMenuTab.Sights: return user.scope[index];
            case MainMenuTab.Gear: return user.arm[index];
            // Help items are never owned; they are counted in UserInfo instead.
            default: return false;
        }
    }

    private static bool IsEquipped(MainMenuTab tab, int index)
    {
        UserInfo user = Common.mainUserInfo;
        switch (tab)
        {
            case MainMenuTab.Rifle: return user.currentRiffleIndex == index;
            case MainMenuTab.Bullet: return user.currentBulletIndex == index;
            case MainMenuTab.Sights: return user.currentScopeIndex == index;
            case MainMenuTab.Gear: return user.currentArmIndex == index;
            // No help item is ever equipped.
            default: return false;
        }
    }
}
