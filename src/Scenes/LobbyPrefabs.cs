/*
 * Registers builders for the UI prefabs in Prefabs/UI that the intro and lobby load. Register
 * passes each name through Add, which prefixes the folder and hands the path and its builder to
 * Ui.Prefab. Most builders add a controller component to the prefab root and fill its fields with
 * named child labels, sprites, textures and grids. Clicks are bound in two ways. Ui.Button creates
 * a child wired to a handler name on the controller, while Ui.Wire binds a handler on an object
 * that already exists: the prefab root itself, or a texture child.
 */
using System;
using UnityEngine;

/// <summary>
/// The UI prefabs the intro and lobby scripts load: the popup dialog, the stage map pieces, the
/// time-race button, the shop items, the more-games list and the language button.
/// </summary>
public static class LobbyPrefabs
{
    public static void Register()
    {
        Add("PopupDialogController", PopupDialog);
        // This prefab and MapBGLine each get one bare NGUI widget and no controller.
        Add("StageViewBackground", t => t.gameObject.AddComponent<UITexture>());
        Add("StagePointContainer", StagePoint);
        Add("MapBGLine", t => t.gameObject.AddComponent<UISprite>());
        Add("SingleModeButton", SingleModeButton);
        Add("ChargeItemContainer", ChargeItem);
        Add("PackageItemContainer", PackageItem);
        Add("MoreGameContainer", MoreGame);
        Add("MoreGameItemContainer", MoreGameItem);
        Add("LanguageTypeSelectButton", LanguageTypeButton);
    }

    /// <summary>
    /// The name is appended to the folder as given; for example, "ChargeItemContainer" becomes
    /// "Prefabs/UI/ChargeItemContainer".
    /// </summary>
    static void Add(string name, Action<Transform> build)
    {
        Ui.Prefab("Prefabs/UI/" + name, build);
    }

    static void PopupDialog(Transform t)
    {
        // The dialog gets its own UIPanel on its root, alongside the controller.
        t.gameObject.AddComponent<UIPanel>();
        PopupDialogController popup = t.gameObject.AddComponent<PopupDialogController>();
        popup.titleLabel = Ui.Label(t, "TitleLabel");
        popup.contextLabel = Ui.Label(t, "ContextLabel");
        popup.dialogButtons = Ui.Add<UIGrid>(t, "DialogButtons");
        // Each button carries its label: Create sets the Cancel label after hiding that button.
        foreach (string[] b in new[] { new[] { "ConfirmButton", "OnConfirm" }, new[] { "CancelButton", "OnCancel" }, new[] { "MoreGameButton", "OnMoreGame" } })
        {
            // Each pair gives the child's name first and the controller handler second. For
            // example, CancelButton calls OnCancel.
            Ui.Button(popup.dialogButtons.transform, b[0], popup, b[1]).gameObject.AddComponent<UILabel>();
        }
    }

    // The lobby adds the click (OnSelectedStage) and names each point by its stage index.
    static void StagePoint(Transform t)
    {
        t.gameObject.AddComponent<UIButton>();
        StagePointContainer point = t.gameObject.AddComponent<StagePointContainer>();
        point.credleGroundSprite = Ui.Sprite(t, "CradleGroundSprite");
        point.credleSprite = Ui.Sprite(t, "CradleSprite");
        point.stageIndex = Ui.Label(t, "StageIndexLabel");
        point.clearMedalSprite = Ui.Sprite(t, "ClearMedalSprite");
        point.lockSprite = Ui.Sprite(t, "LockSprite");
    }

    static void SingleModeButton(Transform t)
    {
        SingleModeButtonController button = t.gameObject.AddComponent<SingleModeButtonController>();
        // The whole prefab root is the clickable object, so no separate button child is created.
        Ui.Wire(t, button, "OnTouchedButton");
        button.bgTexture = Ui.Texture(t, "BGTexture");
        button.modeNameLabel = Ui.Label(t, "ModeNameLabel");
        button.bestScoreLabel = Ui.Label(t, "BestScoreLabel");
        button.lockButton = Ui.Sprite(t, "LockButton").gameObject;
        // The stage-limit label is a child of the lock sprite, so it sits in that sprite's
        // subtree.
        button.limitStageLabel = Ui.Label(button.lockButton.transform, "LimitStageLabel");
    }

    static void ChargeItem(Transform t)
    {
        ChargeItemContainer item = t.gameObject.AddComponent<ChargeItemContainer>();
        Ui.Wire(t, item, "OnClickBuyItem");
        item.valueIcon = Ui.Sprite(t, "ValueIcon");
        item.valueLabel = Ui.Label(t, "ValueLabel");
        // The bonus label sits under a plain node held in bonusValue, rather than directly under
        // the root.
        item.bonusValue = Ui.Node(t, "BonusValue");
        item.bonusLabel = Ui.Label(item.bonusValue.transform, "BonusLabel");
        item.priceIcon = Ui.Sprite(t, "PriceIcon");
        // Two price labels are built side by side: one for a cash price and one for an in-app
        // price.
        item.priceCashLabel = Ui.Label(t, "PriceCashLabel");
        item.priceInAppLabel = Ui.Label(t, "PriceInAppLabel");
    }

    static void PackageItem(Transform t)
    {
        PackageItemContainer item = t.gameObject.AddComponent<PackageItemContainer>();
        Ui.Wire(t, item, "OnClickBuyItem");
        item.mainTexture = Ui.Texture(t, "MainTexture");
        item.packageTitleLabel = Ui.Label(t, "TitleLabel");
        item.packageDescLabel = Ui.Label(t, "DescLabel");
        item.priceInAppLabel = Ui.Label(t, "PriceInAppLabel");
    }

    static void MoreGame(Transform t)
    {
        MoreGameContainer more = t.gameObject.AddComponent<MoreGameContainer>();
        // The item prefab is loaded from the same Prefabs/UI path that MoreGameItem is registered
        // under below.
        more.moreGameItemContainerPrefab = Resources.Load<GameObject>("Prefabs/UI/MoreGameItemContainer");
        more.mainBGTexture = Ui.Texture(t, "MainBGTexture");
        more.itemGrid = Ui.Add<UIGrid>(t, "Grid");
        more.startBGTexture = Ui.Texture(t, "StartBGTexture");
        // The field moreBGTexture holds the texture child named MoreButton. That texture is itself
        // the click target for OnClickMore, and the close texture works the same way with OnClose.
        more.moreBGTexture = Ui.Texture(t, "MoreButton");
        Ui.Wire(more.moreBGTexture, more, "OnClickMore");
        more.closeBGTexture = Ui.Texture(t, "CloseButton");
        Ui.Wire(more.closeBGTexture, more, "OnClose");
    }

    static void MoreGameItem(Transform t)
    {
        MoreGameItemContainer item = t.gameObject.AddComponent<MoreGameItemContainer>();
        Ui.Wire(t, item, "OnClickItem");
        item.backBGTexture = Ui.Texture(t, "BackBGTexture");
        item.ItemBGTexture = Ui.Texture(t, "ItemBGTexture");
        item.gotItButton = Ui.Node(t, "GotItButton");
        // The got-it texture is a child of the gotItButton node, not of the root.
        item.GotItTexture = Ui.Texture(item.gotItButton.transform, "GotItTexture");
    }

    static void LanguageTypeButton(Transform t)
    {
        LanguageTypeSelectButton button = t.gameObject.AddComponent<LanguageTypeSelectButton>();
        // The root is wired first and gets its UISprite afterwards; the label child named "Label"
        // is stored in the language field.
        Ui.Wire(t, button, "OnChangelanguage");
        t.gameObject.AddComponent<UISprite>();
        button.language = Ui.Label(t, "Label");
    }
}
