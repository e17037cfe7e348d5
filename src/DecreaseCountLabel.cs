/*
 * Counts a UILabel down from a start value to zero over a given time, one step per frame, then
 * optionally messages a listener.
 */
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
		float currentTime = 0f;

		int currentValue = 0;

		while(currentTime < playTime){

			// For example, startValue 1000 and playTime 2 show 750 at 0.5 seconds, and the int
			// cast truncates.
			currentValue = (int)Mathf.Lerp(startValue,0,(currentTime/playTime));

			countLabel.text = currentValue.ToString("#,0");
			currentTime += Time.deltaTime;
			yield return null;
		}
		// The last frame may stop above zero, so zero is set explicitly.
		countLabel.text = "0";

		if(null != endEventListener){
			endEventListener.SendMessage(endFunction);
		}
	}
}//end of class DecreaseCountLabel
