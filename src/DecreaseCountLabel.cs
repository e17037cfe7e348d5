using System.Collections;
using Assets.Scripts.Util;
using UnityEngine;

public class DecreaseCountLabel : MonoBehaviour 
{
	UILabel countLabel;

	void Awake(){
		countLabel = GetComponent<UILabel>();
	}


	
	public IEnumerator StartCounter(int startValue, float playTime, GameObject endEventListener = null, string endFunction = "")
	{
		float currnetTime = 0f;

		int returnValue = 0;

		while(currnetTime < playTime){

			returnValue = (int)Mathf.Lerp(startValue,0,(currnetTime/playTime));

			countLabel.text = returnValue.ToString("#,0");
			currnetTime += Time.deltaTime;
			yield return null;
		}
		countLabel.text = "0";

		if(null != endEventListener){
			endEventListener.SendMessage(endFunction);
		}
	}
}//end of class DecreaseCountLabel
