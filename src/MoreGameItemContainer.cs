/*
 * Shows one suggested game in the more-games panel. It sets the shared and per-package textures
 * and shows the got-it button when the package's app is installed; a click opens the store details
 * page for that package id.
 */
using System;
using UnityEngine;

public class MoreGameItemContainer : MonoBehaviour
{
	public UITexture		backBGTexture;
	public UITexture		ItemBGTexture;
	public UITexture		GotItTexture;

	public GameObject		gotItButton;

	private MoreGamePackage	moreGamePackage;

	private GameObject		eventListenerObject;
	private String			listenerFuncName;

	public void	SetItem(MoreGamePackage moreGamePackage, GameObject eventListenerObject, String listenerFuncName)
	{
		this.moreGamePackage	= moreGamePackage;

		this.eventListenerObject= eventListenerObject;
		this.listenerFuncName	= listenerFuncName;

		backBGTexture.mainTexture = MoreGameManager.Instance.itemBackBGTexture;
		ItemBGTexture.mainTexture = moreGamePackage.itemBGTexture;
		GotItTexture.mainTexture  = MoreGameManager.Instance.gotItTexture;

		// Installation is checked by the package's Android id.
		gotItButton.SetActive(PlatformToolsManager.Instance.IsAppInstalled(moreGamePackage.aosPackage));
	}

	public void	OnClickItem()
	{
		Application.OpenURL("market://details?id=" + moreGamePackage.aosPackage);
	}
}
