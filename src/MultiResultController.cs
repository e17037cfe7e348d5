/*
 * Plays the end-of-match result screen as coroutines. They reveal per-set trophies one second
 * apart, add a distance row in death matches, then show the winner effect and confetti. ShowResult
 * also fills names, icons, flags and the prize and ends on a coin count. ShowResultOfflineBattle
 * loads local icons and hides flags, coins and prize. Both read the per-set result array until -1
 * or three sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiResultController : MonoBehaviour
{
	public UILabel		prizeLabel;

	public GameObject	p1_winnerEffect;
	public GameObject	p2_winnerEffect;
	public GameObject	p1_coin;
	public GameObject	p2_coin;

	public UILabel		p1_name;
	public UILabel		p2_name;
	public UITexture	p1_icon;
	public UITexture	p2_icon;

	public UISprite		p1_flag;
	public UISprite		p2_flag;

	public GameObject[]	p1_trophys;
	public GameObject[]	p2_trophys;

	public GameObject	winConfetti;
	public GameObject	CloseButton;

	public GameObject	prizeGroup;

	private void	Awake()
	{
		// The close button starts hidden when the screen is created.
		CloseButton.SetActive(false);
	}

	public IEnumerator	ShowResult(bool isMainPlayerWin, int[] winSetTrophy, bool isRivalDisconnected = false)
	{
		SoundManager.Instance.PlaySFX("std_ingame_pvpresult");
		prizeGroup.SetActive(true);

		// A rival disconnect counts as a win whatever flag was passed in.
		if (true == isRivalDisconnected)
		{
			isMainPlayerWin = true;
		}
		// Play modes from Multi_1 up index multiPrize, so Multi_1 uses entry 0.
		int		prizeValue = Common.multiPrize[(int)GameManager.Instance.gamePlayMode - (int)GamePlayMode.Multi_1];

		p1_name.text = NetworkManager.Instance.playerID;
		p2_name.text = NetworkManager.Instance.rivalPlayerID;
		p1_icon.mainTexture = NetworkManager.Instance.playerImage;
		p2_icon.mainTexture = NetworkManager.Instance.rivalPlayerImage;

		p1_flag.spriteName = CountryCodeDatabase.GetNationalFlagName((string)Common.mainUserInfo.countryCode);
		p2_flag.spriteName = CountryCodeDatabase.GetNationalFlagName(NetworkManager.Instance.rivalCountryCode);

		// '#,###' prints 1500 as 1,500 and a zero prize as an empty string.
		prizeLabel.text = prizeValue.ToString("#,###");

		// Reads up to 3 set results and stops at the first -1, so the array needs at least 3
		// entries unless a -1 comes sooner.
		int		iIndex = 0;
		while (iIndex < 3)
		{
			if(winSetTrophy[iIndex] == -1) break;

			// A result of 1 hides the player's trophy and 0 hides the rival's; any other value,
			// such as 2, shows both.
			p1_trophys[iIndex].SetActive(!(winSetTrophy[iIndex] == 1));
			p2_trophys[iIndex].SetActive(! (winSetTrophy[iIndex] == 0));
			SoundManager.Instance.PlaySFX("std_ingame_ui_impact", 0.2f);
			yield return new WaitForSeconds(1.0f);
			iIndex++;
		}
		if (NetworkManager.Instance.isDeathMatch)
		{
			// Slot 3 shows the death-match distances. float.MaxValue prints MISS; otherwise
			// '0.##CM' prints 12.5 as 12.5CM and 12 as 12CM.
			p1_trophys[3].GetComponent<UILabel>().text = float.MaxValue == NetworkManager.Instance.mainPlayerDMDist? "MISS" : NetworkManager.Instance.mainPlayerDMDist.ToString("0.##CM");
			p2_trophys[3].GetComponent<UILabel>().text = float.MaxValue == NetworkManager.Instance.rivalPlayerDMDist? "MISS" : NetworkManager.Instance.rivalPlayerDMDist.ToString("0.##CM");

			p1_trophys[3].SetActive(true);
			p2_trophys[3].SetActive(true);
			SoundManager.Instance.PlaySFX("std_ingame_ui_impact", 0.2f);
			yield return new WaitForSeconds(1.0f);
		}
		yield return new WaitForSeconds(0.5f);

		p1_winnerEffect.SetActive(isMainPlayerWin);
		p2_winnerEffect.SetActive(!(isMainPlayerWin));

		SoundManager.Instance.PlaySFX("std_ingame_ui_impact", 0.3f);
		yield return new WaitForSeconds(0.3f);
		winConfetti.SetActive(true);
		yield return new WaitForSeconds(1.0f);

		p1_coin.SetActive(isMainPlayerWin);
		p2_coin.SetActive(!(isMainPlayerWin));

		// The counter runs as its own coroutine, and the 1.5 second wait below equals its
		// duration, so this coroutine ends when the count does.
		StartCoroutine(prizeLabel.GetComponent<DecreaseCountLabel>().StartCounter(prizeValue, 1.5f));
		SoundManager.Instance.PlaySFX("sys_coin");
		yield return new WaitForSeconds(1.5f);
	}

	public IEnumerator ShowResultOfflineBattle(bool isMainPlayerWin, int[] winSetTrophy)
	{
		SoundManager.Instance.PlaySFX("std_ingame_pvpresult");
		p1_name.text = NetworkManager.Instance.playerID;
		p2_name.text = NetworkManager.Instance.rivalPlayerID;
		p1_icon.mainTexture = Common.ResourceLoad("Graphics/Texture/man_icon_blue", FileType.prefab, true) as Texture;
		p2_icon.mainTexture = Common.ResourceLoad("Graphics/Texture/man_icon_red", FileType.prefab, true) as Texture;
		// 오프라인에서는 국기, 코인이 없음
		prizeGroup.SetActive(false);
		p1_flag.gameObject.SetActive(false);
		p2_flag.gameObject.SetActive(false);
		prizeLabel.gameObject.SetActive(false);
		p1_coin.SetActive(false);
		p2_coin.SetActive(false);

		
		int		iIndex = 0;
		while (iIndex < 3)
		{
			if (winSetTrophy[iIndex] == -1) break;

			// Same trophy rule as ShowResult: a result of 1 hides the player's trophy, 0 hides the
			// rival's, and a -1 ends the reveal.
			p1_trophys[iIndex].SetActive(!(winSetTrophy[iIndex] == 1));
			p2_trophys[iIndex].SetActive(!(winSetTrophy[iIndex] == 0));
			SoundManager.Instance.PlaySFX("std_ingame_ui_impact", 0.2f);
			yield return new WaitForSeconds(1.0f);
			iIndex++;
		}
		if (NetworkManager.Instance.isDeathMatch)
		{
			p1_trophys[3].GetComponent<UILabel>().text = float.MaxValue == NetworkManager.Instance.mainPlayerDMDist ? "MISS" : NetworkManager.Instance.mainPlayerDMDist.ToString("0.##CM");
			p2_trophys[3].GetComponent<UILabel>().text = float.MaxValue == NetworkManager.Instance.rivalPlayerDMDist ? "MISS" : NetworkManager.Instance.rivalPlayerDMDist.ToString("0.##CM");

			p1_trophys[3].SetActive(true);
			p2_trophys[3].SetActive(true);
			SoundManager.Instance.PlaySFX("std_ingame_ui_impact", 0.2f);
			yield return new WaitForSeconds(1.0f);
		}
		yield return new WaitForSeconds(0.5f);

		p1_winnerEffect.SetActive(isMainPlayerWin);
		p2_winnerEffect.SetActive(!(isMainPlayerWin));

		SoundManager.Instance.PlaySFX("std_ingame_ui_impact", 0.3f);
		yield return new WaitForSeconds(0.3f);
		winConfetti.SetActive(true);
		// Ends 0.5 seconds after the confetti, with no coin step.
		yield return new WaitForSeconds(0.5f);
	}
}
