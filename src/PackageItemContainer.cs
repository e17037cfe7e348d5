/*
 * Fills one package shop entry from its data: a texture and title and description strings keyed by
 * the package index, plus a price label. The price prefers the store's figure and falls back to
 * the localized local price. A buy click sends the package data to the listener object by method
 * name.
 */
using System;
using UnityEngine;

public class PackageItemContainer : MonoBehaviour
{
	public UITexture			mainTexture;
	public UILabel				packageTitleLabel;
	public UILabel				packageDescLabel;
	public UILabel				priceInAppLabel;

	private PackageData			packageData;

	private GameObject			eventListenerObject;
	private String				listenerFuncName;

	public void	SetItem(PackageData packageData, GameObject eventListenerObject, String listenerFuncName)
	{
		this.packageData		= packageData;

		this.eventListenerObject= eventListenerObject;
		this.listenerFuncName	= listenerFuncName;

		// Resource paths and string keys append the index, so index 3 loads package3 and reads
		// PACKAGE_TITLE_3.
		mainTexture.mainTexture = Common.ResourceLoad("Graphics/Texture/package" + packageData.index, FileType.prefab, true) as Texture;
		packageTitleLabel.text	= StringDatabase.GetString("PACKAGE_TITLE_" + packageData.index);
		packageDescLabel.text	= StringDatabase.GetString("PACKAGE_DESC_" + packageData.index);

		String	strPrice		= "";
		// The store price is used only when prices are loaded, contain this item id, and the
		// network is reachable.
		if (InAppManager.Instance.itemPrices.Count == 0 ||
			false == InAppManager.Instance.itemPrices.ContainsKey((string)packageData.itemId) ||
			Application.internetReachability == NetworkReachability.NotReachable)
		{
			strPrice = StringDatabase.GetString((string)packageData.localPrice);
		}
		else
		{
			strPrice = InAppManager.Instance.itemPrices[(string)packageData.itemId];
		}
		
		// A null, empty or '0.99 $' price also falls back to the local price string.
		if (strPrice == null || strPrice == "0.99 $" || strPrice == "" || strPrice == string.Empty)
		{
			priceInAppLabel.text = StringDatabase.GetString((string)packageData.localPrice);
		}
		else
		{
			priceInAppLabel.text = strPrice;
		}
	}

	public void OnClickBuyItem()
	{
		ByuItem();
	}

	public void	ByuItem()
	{
		if (null != eventListenerObject)
		{
			// An empty function name sends nothing, and a receiver without that method is ignored.
			if (listenerFuncName != "")
				eventListenerObject.SendMessage(listenerFuncName, packageData, SendMessageOptions.DontRequireReceiver);
		}
	}
}
