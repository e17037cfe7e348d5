/*
 * Draws one stage marker on the stage map from a StageData entry: number, cradle art, lock state
 * and earned medal. SetStagePoint does the full setup, and for the marker flagged as the last
 * stage it also spawns a ray effect beside it and a burst effect as its child. RefreshStagePoint
 * later updates only the lock and medal parts.
 */
using UnityEngine;

public class StagePointContainer : MonoBehaviour
{
	public StageData stageData;
	public UILabel stageIndex;

	public UISprite credleSprite;
	public UISprite credleGroundSprite;

	public UISprite clearMedalSprite;

	public UISprite lockSprite;

    public GameObject nowStageRay;

    /// <summary>
    /// cradleIndex selects from these three colors, so it must be 0 to 2.
    /// </summary>
    private Color[] stageIndexColor = new Color[] { Color.white, Color.cyan, Color.red };

    public void SetStagePoint(StageData stageData, bool isLock, MedalType medalType, bool isLastStage = false)
	{
		this.stageData = stageData;

		// The shown number is one-based, so stage index 0 displays as 1.
		stageIndex.text = ((int)stageData.index + 1).ToString ();
		stageIndex.color = stageIndexColor [stageData.cradleIndex];

		credleSprite.spriteName = "stagecradle_"+stageData.cradleIndex;
		credleGroundSprite.spriteName = "stage_"+stageData.mapSceneName;
		// Locked markers dim the ground sprite to quarter opacity and hide the number behind the
		// lock icon.
		credleGroundSprite.alpha = (isLock? 0.25f :1);

        lockSprite.gameObject.SetActive(isLock);
        stageIndex.gameObject.SetActive(!isLock);

        // MedalType.Size means no medal is earned yet; any other value names the medal sprite
        // directly.
        if (MedalType.Size != Common.mainUserInfo.currentMedalTypes[(int)stageData.index])
        {
            clearMedalSprite.gameObject.SetActive(true);
            clearMedalSprite.spriteName = Common.mainUserInfo.currentMedalTypes[(int)stageData.index].ToString();
        }
        else
        {
            clearMedalSprite.gameObject.SetActive(false);
        }

        if (isLock)
        {
            this.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            this.GetComponent<UIButton>().enabled = true;
        }

        // The ray is made a sibling of this marker, so Update copies this marker's position to it
        // every frame.
        if (isLastStage)
        {
            // now stage ray effect
            nowStageRay = Instantiate(Common.ResourceLoad("Prefabs/UI/NowStageRay", FileType.prefab), this.transform.position, Quaternion.identity, this.transform.parent) as GameObject;
            Instantiate(Common.ResourceLoad("Prefabs/UI/StarBangEffect", FileType.prefab), this.transform.position, Quaternion.identity, this.transform);
        }
    }

    public void Update()
    {
        if (null != nowStageRay)
        {
            nowStageRay.transform.position = this.transform.position;
        }
    }

    public void RefreshStagePoint(bool isLock, MedalType medalType)
    {
        credleGroundSprite.alpha = (isLock ? 0.25f : 1);

        lockSprite.gameObject.SetActive(isLock);
        stageIndex.gameObject.SetActive(!isLock);

        if (MedalType.Size != Common.mainUserInfo.currentMedalTypes[(int)stageData.index])
        {
            clearMedalSprite.gameObject.SetActive(true);
            clearMedalSprite.spriteName = Common.mainUserInfo.currentMedalTypes[(int)stageData.index].ToString();
        }
        else
        {
            clearMedalSprite.gameObject.SetActive(false);
        }

        if (isLock)
        {
            this.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            this.GetComponent<UIButton>().enabled = true;
        }
    }
}
