/*
 * Top bar for single play and the mini game; each Initialize turns on its own panel and zeroes its
 * score. AddScore writes the given value, not a sum, to whichever panel is active and to its child
 * "BG" label, then replays its tween.
 */
using UnityEngine;
using Assets.Scripts;

public class SingleModeTopInfoContainer : MonoBehaviour
{
	public UILabel bestScoreLabel;
	public UILabel nowScoreLabel;
	public UILabel miniGameMowScoreLabel;
	public UILabel remainBulletLabel;

	public GameObject singleMode;
	public GameObject miniGame;

	public void Initialize(int bestScore)
	{
		singleMode.SetActive(true);
		miniGame.SetActive(false);
		bestScoreLabel.text = bestScore.ToString("#,0");
		nowScoreLabel.text = "0";
		nowScoreLabel.transform.Find("BG").GetComponent<UILabel>().text = "0";
	}
	
	public void InitializeMini(int remainBulletCount)
	{
		singleMode.SetActive(false);
		miniGame.SetActive(true);
		
		miniGameMowScoreLabel.text = "0";
		miniGameMowScoreLabel.transform.Find("BG").GetComponent<UILabel>().text = "0";
		
		remainBulletLabel.text = remainBulletCount.ToString();
	}

	
	
	public void AddScore(int addScore)
	{
		if (singleMode.activeInHierarchy)
		{
			// The child "BG" label and the main label receive the same text in one chained
			// assignment.
			nowScoreLabel.transform.Find("BG").GetComponent<UILabel>().text = nowScoreLabel.text = addScore.ToString("#,0");
			UIHelper.ResetForwardTweener(nowScoreLabel.gameObject, true);
		}
		else if (miniGame.activeInHierarchy)
		{
			miniGameMowScoreLabel.transform.Find("BG").GetComponent<UILabel>().text = miniGameMowScoreLabel.text = addScore.ToString("#,0");
			UIHelper.ResetForwardTweener(miniGameMowScoreLabel.gameObject, true);
		}
	}
}
