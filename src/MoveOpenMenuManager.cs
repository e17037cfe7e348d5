/*
 * Checks whether the player's current level exactly matches the unlock level of a multiplayer mode
 * or a shop item, and records which lobby menu to move to. Initialize loads the three multiplayer
 * limit records and must run before CheckOpenMenu. The check methods store a pending menu.
 * OnMoveMenu or OnMoveItemOpenMenu then copies it into moveMainLobbyMenu, which otherwise stays
 * Size, meaning no move.
 */
using UnityEngine; 

public class MoveOpenMenuManager : MonoBehaviour
{
	private static MoveOpenMenuManager _instance;

	public static MoveOpenMenuManager Instance
	{
		get 
		{
			if (null == _instance)
			{
				_instance = (MoveOpenMenuManager)FindObjectOfType(typeof(MoveOpenMenuManager));
				
				if (!_instance)
				{
					GameObject container = new GameObject();
					container.name = "MoveOpenMenuManager";
					_instance = (MoveOpenMenuManager)container.AddComponent(typeof(MoveOpenMenuManager));
					DontDestroyOnLoad(container);
				}
			}
			return _instance;
		}
	}


    /// <summary>
    /// Size is the "no menu" value for all three fields. moveMainLobbyMenu is the public result;
    /// the other two hold the menu chosen by the last check until the player confirms.
    /// </summary>
    public MainLobbyMenu moveMainLobbyMenu      = MainLobbyMenu.Size;
    private MainLobbyMenu mainLobbyMenu         = MainLobbyMenu.Size;
    private MainLobbyMenu itemOpenMainLobbyMenu = MainLobbyMenu.Size;

    public MenuLimitedData rushModeLimitedData;
    public MenuLimitedData crazyModeLimitedData;

    public MenuLimitedData multi_1_LimitedData;
    public MenuLimitedData multi_2_LimitedData;
    public MenuLimitedData multi_3_LimitedData;    

    public void Initialize()
    {
        moveMainLobbyMenu         = MainLobbyMenu.Size;
        mainLobbyMenu             = MainLobbyMenu.Size;
        itemOpenMainLobbyMenu     = MainLobbyMenu.Size;

        multi_1_LimitedData       = GameDataBase.GetInstance().GetMenuLimitedData(GamePlayMode.Multi_1);
        multi_2_LimitedData       = GameDataBase.GetInstance().GetMenuLimitedData(GamePlayMode.Multi_2);
        multi_3_LimitedData       = GameDataBase.GetInstance().GetMenuLimitedData(GamePlayMode.Multi_3);
    }

   	public bool CheckOpenMenu()
	{
		bool isOpenMenu	= false;
        moveMainLobbyMenu       = MainLobbyMenu.Size;
        mainLobbyMenu           = MainLobbyMenu.Size;


        // The modes are checked in the order Multi_1, Multi_2, Multi_3, and only the first level
        // match opens a popup. The message is formatted with the matching prize, so 50000 shows as
        // "50,000" under "#,###". Confirming calls OnMoveMenu on this object by name.
        if (multi_1_LimitedData.level == Common.mainUserInfo.level)            
        {
            isOpenMenu          = true;
            mainLobbyMenu       = MainLobbyMenu.Multi;            
            PopupDialogController.Create(multi_1_LimitedData.title, string.Format(multi_1_LimitedData.message, Common.multiPrize[0].ToString("#,###")), PopupType.MB_OKCancle, this.gameObject, "OnMoveMenu", "", "" , false); 
        }
        else if (multi_2_LimitedData.level == Common.mainUserInfo.level)            
        {
            isOpenMenu          = true;
            mainLobbyMenu       = MainLobbyMenu.Multi;
            PopupDialogController.Create(multi_2_LimitedData.title, string.Format(multi_2_LimitedData.message, Common.multiPrize[1].ToString("#,###")), PopupType.MB_OKCancle, this.gameObject, "OnMoveMenu", "", "" , false); 
        }
        else if (multi_3_LimitedData.level == Common.mainUserInfo.level)
        {
            isOpenMenu          = true;
            mainLobbyMenu       = MainLobbyMenu.Multi;
            PopupDialogController.Create(multi_3_LimitedData.title, string.Format(multi_3_LimitedData.message, Common.multiPrize[2].ToString("#,###")), PopupType.MB_OKCancle, this.gameObject, "OnMoveMenu", "", "" , false);             
        } 

		return isOpenMenu;                
	}


    /// <summary>
    /// Returns true at the first rifle, scope, bullet, arm or help item whose limitLevel equals the
    /// user's level, and sets the pending menu to ItemShop. Unlike CheckOpenMenu it opens no popup,
    /// and it returns false when nothing matches.
    /// </summary>
    public bool CheckOpenItem()
    {
        moveMainLobbyMenu           = MainLobbyMenu.Size;
        itemOpenMainLobbyMenu       = MainLobbyMenu.Size;

        for (int i = 0 ; i < GameDataBase.GetInstance().rifleDatase.Count ; i ++) 
        {
            if (GameDataBase.GetInstance().rifleDatase[i].limitLevel == Common.mainUserInfo.level)
            {
                itemOpenMainLobbyMenu = MainLobbyMenu.ItemShop;
                return true;
            }
        }

        for (int i = 0 ; i < GameDataBase.GetInstance().scopeDatase.Count ; i ++) 
        {
            if (GameDataBase.GetInstance().scopeDatase[i].limitLevel == Common.mainUserInfo.level)
            {
                itemOpenMainLobbyMenu = MainLobbyMenu.ItemShop;
                return true;
            }
        }

        for (int i = 0 ; i < GameDataBase.GetInstance().bulletDatase.Count ; i ++) 
        {
            if (GameDataBase.GetInstance().bulletDatase[i].limitLevel == Common.mainUserInfo.level)
            {
                itemOpenMainLobbyMenu = MainLobbyMenu.ItemShop;
                return true;
            }
        }

        for (int i = 0 ; i < GameDataBase.GetInstance().armDatase.Count ; i ++) 
        {
            if (GameDataBase.GetInstance().armDatase[i].limitLevel == Common.mainUserInfo.level)
            {
                itemOpenMainLobbyMenu = MainLobbyMenu.ItemShop;
                return true;
            }
        }

        for (int i = 0 ; i < GameDataBase.GetInstance().helpItemDatase.Count ; i ++) 
        {
            if (GameDataBase.GetInstance().helpItemDatase[i].limitLevel == Common.mainUserInfo.level) 
            {
                itemOpenMainLobbyMenu = MainLobbyMenu.ItemShop;
                return true;      
            }
        }

        return false;
    }

 	/// <summary>
 	/// Serves as the popup's OK callback. If it is never called, moveMainLobbyMenu stays Size from
 	/// the last check. After setting the menu it hands control to OnResultConfirm on the in-game
 	/// manager.
 	/// </summary>
 	public void OnMoveMenu() 
	{
        moveMainLobbyMenu = mainLobbyMenu;        
        Common.InGmaeManager.OnResultConfirm();
    }


 	/// <summary>
 	/// Same as OnMoveMenu, but applies the menu chosen by CheckOpenItem.
 	/// </summary>
 	public void OnMoveItemOpenMenu() 
	{
        moveMainLobbyMenu = itemOpenMainLobbyMenu;        
        Common.InGmaeManager.OnResultConfirm();
    } 
}
