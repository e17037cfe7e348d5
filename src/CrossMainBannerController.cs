/*
 * Shows one cross-promotion banner chosen at random from the first three CrossMainBannerType
 * values, fills its icon and titles from GameDataBase, and opens the banner's Google market URL on
 * click. UpdateCrossMainBannerRandom is a coroutine and must be started with StartCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Util;
using UnityEngine;


public class CrossMainBannerController : MonoBehaviour 
{
	void Awake(){
		// Clearing the field lets the first pick accept any type.
		crossMainBannerData = null;
	}

	CrossMainBannerData crossMainBannerData = new CrossMainBannerData();
	public UISprite icon;
	public UILabel titleLabel_1;
	public UILabel titleLabel_2;
	public UILabel titleLabel_3;

	public IEnumerator UpdateCrossMainBannerRandom(){
		int index;
		CrossMainBannerType type;
		// Range(0,3) on ints gives 0, 1 or 2, and the loop rerolls once per frame until the type
		// differs from the banner already shown.
		do{
			yield return new WaitForEndOfFrame();
			index = UnityEngine.Random.Range(0,3);
			type = (CrossMainBannerType)index;
			Debug.Log("########################################## index : " + index);
			Debug.Log("########################################## type : " + type);
		}while(crossMainBannerData != null && crossMainBannerData.type == type);

		crossMainBannerData = GameDataBase.GetInstance().GetCrossMainBannerData(type);

		icon.spriteName = crossMainBannerData.iconName;
		// TowerDefense and SlingShot use two title lines, and the other types show titleName_1 on
		// the single third label.
		if(crossMainBannerData.type == CrossMainBannerType.TowerDefense || crossMainBannerData.type == CrossMainBannerType.SlingShot) {
			titleLabel_1.gameObject.SetActive(true);
			titleLabel_2.gameObject.SetActive(true);
			titleLabel_3.gameObject.SetActive(false);
			titleLabel_1.text = crossMainBannerData.titleName_1;
			titleLabel_2.text = crossMainBannerData.titleName_2;
		}else{
			titleLabel_1.gameObject.SetActive(false);
			titleLabel_2.gameObject.SetActive(false);
			titleLabel_3.gameObject.SetActive(true);
			titleLabel_3.text = crossMainBannerData.titleName_1;
		}

	}


	public void OnClickBanner()
	{
        // Needs a banner loaded by the coroutine first.
        Application.OpenURL(crossMainBannerData.market_google_url);
	}
} //end of class CrossMainBannerController
