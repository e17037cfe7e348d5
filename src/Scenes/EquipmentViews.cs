/*
 * Builds the lobby's equipment screen as an object tree in code, and registers builders for the
 * two item prefabs that screen lists. Register hands each prefab path to Ui.Prefab along with a
 * builder. Each builder adds a UIButton and the container component to the prefab root, then fills
 * the container's fields with named child sprites and labels. Build creates the view under the
 * given parent and wires its tab, buy, equip, ability and repair buttons to handler names on the
 * view. It then assembles the ability popup, whose six stat rows are assigned to fields by array
 * position.
 */
using UnityEngine;

/// <summary>
/// The lobby's Equipment tab (EquipmentViewContainer with its ability popup) and the item prefabs
/// it lists: ItemIconContainer and HelpItemContainer.
/// </summary>
public static class EquipmentViews
{
    public static void Register()
    {
        Ui.Prefab("Prefabs/UI/ItemIconContainer", ItemIcon);
        Ui.Prefab("Prefabs/UI/HelpItemContainer", HelpItem);
    }

    public static EquipmentViewContainer Build(Transform parent)
    {
        EquipmentViewContainer view = Ui.Add<EquipmentViewContainer>(parent, "EquipmentView", false);
        Transform t = view.transform;
        // Tabs in MainMenuTab order, named as the tab.
        string[] tabs = { "Rifle", "Bullet", "Sights", "Gear", "HelpItem" };
        // The array is sized from tabs, so mainTabButtons[i] is always the button for tabs[i]; for
        // example, index 4 is HelpItem.
        view.mainTabButtons = new GameObject[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            view.mainTabButtons[i] = Ui.Button(t, tabs[i], view, "OnSelectedMainTab", true).gameObject;
            Ui.Sprite(view.mainTabButtons[i].transform, "SelectedBG");
        }
        view.goldLabel = Ui.Label(t, "GoldLabel");
        view.cashLabel = Ui.Label(t, "CashLabel");
        view.noWindItemCountLabel = Ui.Label(t, "NoWindItemCountLabel");
        view.zoomItemCountLabel = Ui.Label(t, "ZoomItemCountLabel");
        // A single call creates the grid and also hands back its scroll view through the out
        // parameter, so both fields are set here.
        view.itemGrid = Ui.List(t, "ScrollView", out view.scrollView);
        view.itemNameLabel = Ui.Label(t, "ItemNameLabel");
        view.durabilityLabel = Ui.Label(t, "DurabilityLabel");
        view.buyButton = Ui.Button(t, "BuyButton", view, "OnBuyItem").gameObject;
        view.equipButton = Ui.Button(t, "EquipButton", view, "OnEquipItem").gameObject;
        view.abilityButton = Ui.Button(t, "AbilityButton", view, "OnShowAbilityInfo").gameObject;
        view.repairButton = Ui.Button(t, "RepairButton", view, "OnRepairRifle").gameObject;
        // The price label is a child of the repair button rather than of the view, so it sits in
        // the button's subtree.
        view.repairPriceLabel = Ui.Label(view.repairButton.transform, "RepairPriceLabel");
        Ui.Sprite(view.repairPriceLabel.transform, "PriceIcon");

        // Only the popup's GameObject is kept on the view; the AbilityInfoPopup component is
        // reached through the local variable while its fields are filled.
        AbilityInfoPopup popup = Ui.Add<AbilityInfoPopup>(t, "AbilityHelpInfoPopup", false);
        view.abilityHelpInfoPopup = popup.gameObject;
        popup.abilityGroupsGrid = Ui.Add<UIGrid>(popup.transform, "AbilityGroups");
        // One row per stat, its value in a "Value" child.
        GameObject[] rows = new GameObject[6];
        string[] names = { "Power", "ReloadSpeed", "SubWind", "ZoomIn", "WinBonus", "LoseBonus" };
        // The loop bound comes from rows, so names must hold at least six entries. Adding a stat
        // means growing both arrays and adding an assignment below.
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = Ui.Sprite(popup.abilityGroupsGrid.transform, names[i]).gameObject;
            Ui.Label(rows[i].transform, "Value");
        }
        // The indices follow the order in names; for example, rows[2] was built as SubWind and
        // goes to subWind.
        popup.power = rows[0];
        popup.reloadSpeed = rows[1];
        popup.subWind = rows[2];
        popup.zoomIn = rows[3];
        popup.winBonus = rows[4];
        popup.loseBonus = rows[5];
        // The close button targets the view, not the popup, so its handler lives on
        // EquipmentViewContainer.
        Ui.Button(popup.transform, "CloseButton", view, "OnCloseAbilityInfoPopup");
        return view;
    }

    // The container adds the click (OnSelectedItem); SetItemIcon names the item by its index.
    static void ItemIcon(Transform t)
    {
        t.gameObject.AddComponent<UIButton>();
        ItemIconContainer icon = t.gameObject.AddComponent<ItemIconContainer>();
        icon.selectedLine = Ui.Sprite(t, "SelectedLine", false).gameObject;
        icon.equipmentBG = Ui.Sprite(t, "EquipmentBG", false).gameObject;
        icon.itemIconSprite = Ui.Sprite(t, "ItemIconSprite");
        // The price's coin or cash sprite is a child of its label.
        icon.priceLabel = Ui.Label(t, "PriceLabel");
        Ui.Sprite(icon.priceLabel.transform, "PriceIcon");
        icon.ownedLabel = Ui.Label(t, "OwnedLabel");
        icon.limitedLevelLabel = Ui.Label(t, "LimitedLevelLabel");
    }

    /// <summary>
    /// Unlike ItemIcon, the price icon here is a sibling of the price label and is kept in a field.
    /// </summary>
    static void HelpItem(Transform t)
    {
        t.gameObject.AddComponent<UIButton>();
        HelpItemContainer item = t.gameObject.AddComponent<HelpItemContainer>();
        item.diableWindItem = Ui.Sprite(t, "DiableWindItem").gameObject;
        item.zoomItem = Ui.Sprite(t, "ZoomItem").gameObject;
        item.itemCountLabel = Ui.Label(t, "ItemCountLabel");
        item.priceLabel = Ui.Label(t, "PriceLabel");
        item.priceIcon = Ui.Sprite(t, "PriceIcon");
        item.selectedLine = Ui.Sprite(t, "SelectedLine", false).gameObject;
        item.limitedBG = Ui.Sprite(t, "LimitedBG", false).gameObject;
        // The level label sits under limitedBG, so it belongs to that background's subtree.
        item.limitedLevelLabel = Ui.Label(item.limitedBG.transform, "LimitedLevelLabel");
    }
}
