/*
 * Drives the top bar of a two-player match: two PlayerInfoContainer slots, index 0 for the local
 * player and 1 for the rival, and a turn countdown. ResetTimmer refills the timer and marks whose
 * turn it is, StartTimmer and PauseTimmer toggle the countdown, and FixedUpdate ticks it down and
 * messages the listener once it reaches zero.
 */
using UnityEngine;

public class MultiTurnBaseTopInfoContaier : MonoBehaviour
{
	public PlayerInfoContainer[] playerInfos;
	public UISprite timmerSprite;
	public UILabel timmerLabel;
	public UILabel setLabel;
	public UILabel offlineBattleSetLabel;
	public float currentTime;
	public bool isStartTimmer;
	public GameObject eventListener;
	public string eventListenerFunction;
	public GameObject timmer;
	public GameObject offLineBattleTimmer;

	public void Initialize()
	{
		// Offline battle hides the turn timer and passes empty flag names, so both flag sprites
		// are hidden.
		if (GamePlayMode.OfflineBattle == GameManager.Instance.gamePlayMode)
		{
			//턴 제현 없음
			timmer.SetActive(false);
			offLineBattleTimmer.SetActive(true);
			playerInfos[0].Initialize(NetworkManager.Instance.playerID, NetworkManager.Instance.playerImage as Texture2D, "");
			playerInfos[1].Initialize(NetworkManager.Instance.rivalPlayerID, NetworkManager.Instance.rivalPlayerImage as Texture2D, "");
		}
		else
		{
			timmer.SetActive(true);
			offLineBattleTimmer.SetActive(false);
			playerInfos[0].Initialize(NetworkManager.Instance.playerID, NetworkManager.Instance.playerImage as Texture2D, CountryCodeDatabase.GetNationalFlagName((string)Common.mainUserInfo.countryCode));
			playerInfos[1].Initialize(NetworkManager.Instance.rivalPlayerID, NetworkManager.Instance.rivalPlayerImage as Texture2D, CountryCodeDatabase.GetNationalFlagName(NetworkManager.Instance.rivalCountryCode));
		}
	}

	public void ResetScore(bool myPlayer, int addScore)
	{
		playerInfos[myPlayer == true ? 0 : 1].ResetScore(addScore);
	}

	public void SetShootOffValue(bool myPlayer, float value)
	{
		playerInfos[myPlayer == true ? 0 : 1].SetShootOffValue(value);
	}

	public void ResetShootOffValue(bool myPlayer)
	{
		playerInfos[myPlayer == true ? 0 : 1].ResetShootOffValue();
	}

	public void ResetTimmer(bool isMyPlayer)
	{
		timmerSprite.fillAmount = 1;
		timmerLabel.text = Common.multiMaxTime.ToString();
		currentTime = Common.multiMaxTime;
		isStartTimmer = false;

		playerInfos[0].SetTurn(isMyPlayer);
		playerInfos[1].SetTurn(!isMyPlayer);

	}
	public void StartTimmer()
	{
		isStartTimmer = true;
	}

	public void PauseTimmer()
	{
		isStartTimmer = false;
	}

	void FixedUpdate()
	{
		if (isStartTimmer)
		{
			currentTime -= Time.deltaTime;

			// Clamped to 0 so the fill amount and label never go negative.
			if (currentTime <= 0)
			{
				currentTime = 0;
			}

			timmerSprite.fillAmount = currentTime / Common.multiMaxTime;
			// Adding 0.4 before the "0" format shifts the rounding up, e.g. 2.2 seconds left shows
			// "3" rather than "2".
			timmerLabel.text = (currentTime + 0.4).ToString("0");

			// The listener is messaged once, and the timer then stays stopped until StartTimmer
			// runs again.
			if (currentTime <= 0)
			{
				//eventListenerFunction 에 실패 메시지 보내고
				eventListener.SendMessage(eventListenerFunction);
				
				//StopTimmer불러서 스탑시키기
				isStartTimmer = false;
			}


		}
	}
}
