/*
 * Shows one equipment item's icon with its price, an owned mark or a level lock, plus an equipped
 * background. SetItemIcon takes the owned and equipped flags from its caller. ResetItemIcon works
 * them out from the user's per-tab data but reuses the itemData stored by SetItemIcon, so
 * SetItemIcon must run first.
 */
using UnityEngine;
using Assets.Scripts.Util;

public class ItemIconContainer : MonoBehaviour
{
	public ItemData itemData;
	public GameObject selectedLine;
	public GameObject equipmentBG;
	public UISprite itemIconSprite;
	public UISprite kindOfBuySprite;
	public UILabel priceLabel;
	public UILabel ownedLabel;		// 장비 구매완료
	public UILabel limitedLevelLabel;		// 레벨제한으로 안열림

	public void SetItemIcon(ItemData itemData, bool isOwned = false, bool isEquipment = false)
	{
		this.itemData = itemData;
		// The GameObject name becomes the item index, e.g. index 7 gives "7".
		gameObject.name = itemData.index.ToString();
		itemIconSprite.spriteName = itemData.prefName;

		// The check uses >=, so meeting the limit exactly unlocks the item; a locked item hides
		// both the price and owned labels whatever isOwned says.
		if (Common.mainUserInfo.level >= itemData.limitLevel)
		{
			ownedLabel.gameObject.SetActive(isOwned);
			priceLabel.gameObject.SetActive(!isOwned);
			limitedLevelLabel.gameObject.SetActive(false);

			if (!isOwned)
			{
				// Any nonzero gold wins over dia; the "#,#" format writes nothing for 0, so an
				// item with gold 0 and dia 0 shows an empty price.
				if (itemData.gold != 0)
				{
					priceLabel.text = itemData.gold.ToString("#,#");
					priceLabel.GetComponentInChildren<UISprite>().spriteName = "coin";
				}
				else
				{
					priceLabel.text = itemData.dia.ToString("#,#");
					priceLabel.GetComponentInChildren<UISprite>().spriteName = "cash";
				}
			}
		}
		else
		{
			ownedLabel.gameObject.SetActive(false);
			priceLabel.gameObject.SetActive(false);
			limitedLevelLabel.gameObject.SetActive(true);
			limitedLevelLabel.text = "LV." + itemData.limitLevel.ToString();
		}

		equipmentBG.SetActive(isEquipment);
	}

	public void ResetItemIcon(MainMenuTab mainMenuTab, int itemIndex)
	{
		bool isOwned = false;
		bool isEquipment = false;

		//무입 장착 체크
		if (mainMenuTab == MainMenuTab.Rifle)
		{
			// Rifle and Bullet treat -1 or lower in the durability or count array as not owned,
			// while Sights and Gear read bool arrays; a tab other than these four leaves both
			// flags false.
			if (Common.mainUserInfo.riffleDurability[itemIndex] > -1)
				isOwned = true;

			if (Common.mainUserInfo.currentRiffleIndex == itemIndex)
				isEquipment = true;
		}
		//총알 장착 체크
		else if (mainMenuTab == MainMenuTab.Bullet)
		{
			if (Common.mainUserInfo.bulletCount[itemIndex] > -1)
				isOwned = true;

			if (Common.mainUserInfo.currentBulletIndex == itemIndex)
				isEquipment = true;
		}
		//조준경 장칙 체크
		else if (mainMenuTab == MainMenuTab.Sights)
		{
			if (Common.mainUserInfo.scope[itemIndex])
				isOwned = true;

			if (Common.mainUserInfo.currentScopeIndex == itemIndex)
				isEquipment = true;
		}
		//장갑 체크
		else if (mainMenuTab == MainMenuTab.Gear)
		{
			if (Common.mainUserInfo.arm[itemIndex])
				isOwned = true;

			if (Common.mainUserInfo.currentArmIndex == itemIndex)
				isEquipment = true;
		}

		// Same display rules as SetItemIcon, applied to the stored itemData rather than anything
		// looked up by itemIndex.
		if (Common.mainUserInfo.level >= itemData.limitLevel)
		{
			ownedLabel.gameObject.SetActive(isOwned);
			priceLabel.gameObject.SetActive(!isOwned);
			limitedLevelLabel.gameObject.SetActive(false);

			if (!isOwned)
			{
				if (itemData.gold != 0)
				{
					priceLabel.text = itemData.gold.ToString("#,#");
					priceLabel.GetComponentInChildren<UISprite>().spriteName = "coin";
				}
				else
				{
					priceLabel.text = itemData.dia.ToString("#,#");
					priceLabel.GetComponentInChildren<UISprite>().spriteName = "cash";
				}
			}
		}
		else
		{
			ownedLabel.gameObject.SetActive(false);
			priceLabel.gameObject.SetActive(false);
			limitedLevelLabel.gameObject.SetActive(true);
			limitedLevelLabel.text = "LV." + itemData.limitLevel.ToString();
		}
		
		equipmentBG.SetActive(isEquipment);
	}
}
