/*
 * Tracks the stage score against three star thresholds read from Common.nowStageData. It shows
 * "current/third threshold" in the label and fills the progress bar as a fraction of the third
 * threshold. It places each star marker along the bar in proportion to its threshold and lights
 * each star once as its threshold is reached. Initialize must run before AddScore, because the
 * thresholds stay zero until it does.
 */
using UnityEngine;

public class ScoreGageContainer : MonoBehaviour {

	int oneStarScore = 0;
	int twoStarScore = 0;
	int threeStarScore = 0;
	int currentScore = 0;
	enum StarStepType
	{
		Zero = 0,
		One,
		Two,
		Three,
		MAX
	};
	StarStepType starStep = StarStepType.Zero;

	public UILabel scoreLabel;
	public GameObject oneStar;
	public GameObject twoStar;
	public GameObject threeStar;
	public UIProgressBar scoreProgress;

	public void Initialize()
    {
		oneStarScore = (int)Common.nowStageData.score0;
		twoStarScore = (int)Common.nowStageData.score1;
		threeStarScore = (int)Common.nowStageData.score2;
		currentScore = 0;

		// The current score is wrapped in an NGUI color tag; for example, 1200 against 3000 shows
		// "1200/3000" with the first number colored.
		scoreLabel.text = string.Format("[FFB800FF]{0}[-]/{1}", currentScore.ToString(), threeStarScore.ToString());

		scoreProgress.value = 0.0f;

		ChangeStarColor(oneStar, true);
		ChangeStarColor(twoStar, true);
		ChangeStarColor(threeStar, true);

		// With a bar width of 600 and thresholds 1000/2000/3000, the markers land at x = 200, 400
		// and 600.
		oneStar.transform.localPosition = new Vector3(scoreProgress.backgroundWidget.width * (oneStarScore / (float)threeStarScore), 0.0f, 0.0f);
		twoStar.transform.localPosition = new Vector3(scoreProgress.backgroundWidget.width * (twoStarScore / (float)threeStarScore), 0.0f, 0.0f);
		threeStar.transform.localPosition = new Vector3(scoreProgress.backgroundWidget.width / 1.0f, 0.0f, 0.0f);

		Transform oneStarIcon = oneStar.gameObject.transform.Find("Star");
		Transform twoStarIcon = twoStar.gameObject.transform.Find("Star");
		Transform threeStarIcon = threeStar.gameObject.transform.Find("Star");

		threeStarIcon.localScale = twoStarIcon.localScale = oneStarIcon.localScale = new Vector3(0.2f, 0.2f, 0.2f);

		starStep = StarStepType.Zero;
	}

	public void AddScore(int addScore)
	{
		currentScore += addScore;
		scoreLabel.text = string.Format("[FFB800FF]{0}[-]/{1}", currentScore.ToString(), threeStarScore.ToString());

		UIHelper.ResetForwardTweener(scoreLabel.gameObject);
		// For example, 1500 of 3000 gives a bar value of 0.5.
		scoreProgress.value = currentScore / (float)threeStarScore;

        // The loop lets one large addition light several stars in order, each with its own sound.
        // starStep only moves forward, so no star lights twice. For example, going from Zero to
        // 2500 with thresholds 1000/2000/3000 lights stars one and two, then stops.
        while(true)
        {
			if (starStep < StarStepType.One && currentScore >= oneStarScore)
			{
				starStep++;
				ChangeStarColor(oneStar, false);
                SoundManager.Instance.PlaySFX("std_medal");
            }
			else if (starStep < StarStepType.Two && currentScore >= twoStarScore)
			{
				starStep++;
				ChangeStarColor(twoStar, false);
                SoundManager.Instance.PlaySFX("std_medal");
            }
            else if (starStep < StarStepType.Three && currentScore >= threeStarScore)
			{
				starStep++;
				ChangeStarColor(threeStar, false);
                SoundManager.Instance.PlaySFX("std_medal");
            }
            else
            {
				break;
            }
		}
	}

	/// <summary>
	/// Only isGray == false has an effect: it restarts the forward tweeners on every UISprite under
	/// the star group.
	/// </summary>
	private void ChangeStarColor(GameObject starGroup, bool isGray)
	{
		foreach(UISprite sprite in starGroup.GetComponentsInChildren<UISprite>())
		{
			if (!isGray)
				UIHelper.ResetForwardTweener(sprite.gameObject);
		}
	}
}
