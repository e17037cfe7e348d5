/*
 * Fills one shop row for a help item: a level lock when the user's level is below the item's
 * limit, the formatted count, a price in gold or dia with a matching icon, and one of two type
 * badges chosen by parsing the item's prefName. SetHelpItemData can run again on the same row,
 * because it clears the selection line and both badges first.
 */
using UnityEngine;
using Assets.Scripts.Util;

public class HelpItemContainer : MonoBehaviour 
{
	public HelpItemData helpItemData;
	public GameObject limitedBG;
	public GameObject selectedLine;
	public UILabel priceLabel;
	public UILabel itemCountLabel;
	public UILabel limitedLevelLabel;
	public UISprite priceIcon;
	public GameObject diableWindItem;
	public GameObject zoomItem;

	/// <summary>
	/// 버튼 값 설정
	/// </summary>
	public void SetHelpItemData(HelpItemData helpItemData)
	{
		this.helpItemData = helpItemData;
		selectedLine.SetActive(false);
		diableWindItem.SetActive(false);
		zoomItem.SetActive(false);

		// Strictly greater, so an item whose limitLevel equals the user's level is not locked.
		if (helpItemData.limitLevel > Common.mainUserInfo.level)
		{
			limitedBG.SetActive(true);
			limitedLevelLabel.text = string.Format("LV.{0}", helpItemData.limitLevel);
		}
		else
		{
			limitedBG.SetActive(false);
		}
		
		itemCountLabel.text = FMUtil.FormatComma(helpItemData.count);
		
		int price = 0;
		
		// Gold takes priority when both prices are set. With neither price set the icon is hidden
		// and the label reads 0.
		priceIcon.gameObject.SetActive(true);
		if(helpItemData.gold > 0)
		{
			price = helpItemData.gold;
			priceIcon.spriteName = "coin";
		}
		else if(helpItemData.dia > 0)
		{
			price = helpItemData.dia;
			priceIcon.spriteName = "cash";
		}
		else
		{
			priceIcon.gameObject.SetActive(false);
		}
		
		priceLabel.text = FMUtil.FormatComma(price);

		// DiableWind or Zoom turns on only its own badge; both were already cleared above, so the
		// default branch repeats that reset.
		switch (EnumUtil<HelpItemType>.Parse(helpItemData.prefName))
		{
			case HelpItemType.DiableWind:
			{
				diableWindItem.SetActive(true);
				break;
			}

			case HelpItemType.Zoom:
			{
				zoomItem.SetActive(true);
				break;
			}
				
			default:
				diableWindItem.SetActive(false);
				zoomItem.SetActive(false);
				break;
		}
	}

	void Start()
	{
	
	}
	
	void Update()
	{

	}
}
