/*
 * Animates the UILabel on the same object, counting up from 0 to a target over a given time, then
 * optionally messages a listener.
 */
using System.Collections;
using UnityEngine;

public class IncreaseCountLabel : MonoBehaviour
{
	private UILabel countLabel;

	void Awake()
	{
		countLabel = GetComponent<UILabel>();
	}

	public IEnumerator StartCounter(int endValue, float playTime, GameObject endEventListener = null, string endFunction = "", float eventDelayTime = 0)
	{
		float currentTime = 0f;
		int tempValue = 0; //스트링 튜닝을 줄이기 위치 int값 처리
		while (currentTime < playTime)
		{
			// The value is truncated each frame; the first frame shows 0.
			tempValue = (int)Mathf.Lerp(0f, endValue, currentTime / playTime);
			countLabel.text = tempValue.ToString("#,0");

			currentTime += Time.deltaTime;

			yield return null;
		}

		countLabel.text = endValue.ToString("#,0");
		
		// The listener receives endFunction by SendMessage only after eventDelayTime; with no
		// listener the coroutine ends at once.
		if (null != endEventListener)
		{
			yield return new WaitForSeconds(eventDelayTime);
			
			endEventListener.SendMessage(endFunction);
		}
	}
}
