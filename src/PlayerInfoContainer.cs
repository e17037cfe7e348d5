/*
 * Shows one player's name, avatar, flag, score, shoot-off result, turn highlight, emoticon and a
 * row of trophies. Initialize clears the score, flag and shoot-off and hides every trophy;
 * SetWinTrophy then reveals trophies in order, counting with trophyCount.
 */
using UnityEngine;

public class PlayerInfoContainer : MonoBehaviour
{
	public UILabel nameLabel;
	public UITexture iconTexture;
	public GameObject[] trophys;
	public UILabel scoreLabel;
	public UILabel shootOffLabel;
	public GameObject isTurnBG;
	public int trophyCount;
	public UISprite emoticonSprite;
	public UISprite flagSprite;
	
	void Awake()
	{
		emoticonSprite.gameObject.SetActive(false);
	}
	
	public void Initialize(string name, Texture2D icon, string flagName)
	{
		scoreLabel.text = "0";
		nameLabel.text = name;
		trophyCount = 0;
		// A null icon keeps whatever texture was already set.
		if (icon != null)
		{
			iconTexture.mainTexture = icon;
		}
		foreach (GameObject trophyObject in trophys)
		{
			trophyObject.SetActive(false);
		}
		
		if (flagName != "")
		{
			flagSprite.spriteName = flagName;
			flagSprite.gameObject.SetActive(true);
		}
		else
		{
			flagSprite.gameObject.SetActive(false);
		}
		
		shootOffLabel.gameObject.SetActive(false);
		shootOffLabel.text = "";
	}
	
	public void SetWinTrophy(bool isWin = true)
	{
		// Each call uses the slot at trophyCount and then advances it, so the first result fills
		// slot 0 and the second slot 1.
		UIHelper.ResetForwardTweener(trophys[trophyCount], true);
		
		if (!isWin)
		{
			trophys[trophyCount].GetComponent<UISprite>().spriteName = "trophy_lose";
			trophys[trophyCount].transform.Find("BG").gameObject.SetActive(false);
		}
		trophys[trophyCount].SetActive(true);
		trophyCount++;
	}

	public void ResetScore(int score)
	{
		scoreLabel.text = score.ToString("#,0");
	}

	public void SetShootOffValue(float value)
	{
		shootOffLabel.gameObject.SetActive(true);
		// float.MaxValue marks a miss; "MISS" has no digit placeholders, so the label reads MISS.
		// Other values show up to two decimals plus CM, e.g. 3.456 shows "3.46CM".
		if (value == float.MaxValue)
		{
			shootOffLabel.text = value.ToString("MISS");
		}
		else
		{
			shootOffLabel.text = value.ToString("0.##CM");
		}
	}

	public void ResetShootOffValue()
	{
		shootOffLabel.gameObject.SetActive(false);
	}

	public void SetTurn(bool isTurn)
	{
		isTurnBG.SetActive(isTurn);
	}
	
	public void SetEmoticon(int emoticonIndex)
	{
		emoticonSprite.spriteName = "Emoticon_" + emoticonIndex.ToString();
		UIHelper.ResetForwardTweener(emoticonSprite.gameObject, true);
		emoticonSprite.gameObject.SetActive(true);
	}
}
