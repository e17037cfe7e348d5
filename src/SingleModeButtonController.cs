/*
 * Fills a mode-select button from a SingleModeData entry, or as a fixed minigame entry, and
 * forwards taps to a configured listener by message name.
 */
using UnityEngine;

public class SingleModeButtonController : MonoBehaviour
{
	public SingleModeData singleModeData;
	public GameObject eventListener;
	public string touchedEventFuncName;
	public UILabel modeNameLabel;
	public UILabel bestScoreLabel;
	public UILabel limitStageLabel;

	public GameObject lockButton;

	public UITexture bgTexture;

	public void SetButton(SingleModeData singleModeData)
	{
		this.singleModeData = singleModeData;

		// Starts locked and not clickable, and unlocks only once the player's current stage index
		// reaches limitStage.
		lockButton.SetActive (true);
		limitStageLabel.text = "STAGE " + singleModeData.limitStage.ToString ();

		this.GetComponent<UIButton>().enabled = false;

		if (singleModeData.limitStage <= Common.mainUserInfo.currentStageIndex)
		{
			lockButton.SetActive (false);
			this.GetComponent<UIButton>().enabled = true;
		}

		modeNameLabel.text = StringDatabase.GetString("UI_SingleMode_" + singleModeData.index.ToString());
		// The mode's index doubles as its slot in the best-score array.
		bestScoreLabel.text = Common.mainUserInfo.singleModeBestScore[(int)singleModeData.index].ToString();
		bgTexture.mainTexture = Common.ResourceLoad ("Graphics/Texture/" + singleModeData.stagePrefName, FileType.prefab) as Texture;
	}

	public void SetMiniGameButton()
	{
		lockButton.SetActive (false);
		this.GetComponent<UIButton>().enabled = true;

		modeNameLabel.text = "MINIGAME";
		bestScoreLabel.gameObject.SetActive (false);

		bgTexture.mainTexture = Common.ResourceLoad("Graphics/Texture/Stage_MiniGame_" + 0, FileType.prefab) as Texture;
    }

    public void OnTouchedButton()
	{
		// SetMiniGameButton never assigns singleModeData, so in that case the listener receives
		// whatever value the field already holds.
		eventListener.SendMessage (touchedEventFuncName, singleModeData);
	}
}
