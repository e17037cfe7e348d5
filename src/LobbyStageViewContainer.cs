/*
 * Builds and drives the lobby stage map. It lays out a scrolling strip of backgrounds 720 units
 * apart, each holding a snaking grid of stage point buttons joined by connector lines. Points and
 * lines are colored and locked from the player's current stage index. ResetViewContainer must run
 * first: it fills the backgrounds, stagePoints and lines collections that its own refresh path and
 * CheckOnOffStageBG later read. Clicking a point goes to OnSelectedStage, which fills and shows
 * the shared info popup and remembers the stage. OnStartStage then hands that stage to the lobby
 * controller, and OnCloseStagePopup hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class LobbyStageViewContainer : MonoBehaviour
{
	/// <summary>
	/// Backgrounds in creation order; entry i sits at x = 720 * i, which CheckOnOffStageBG and the
	/// centering code rely on.
	/// </summary>
	private List<GameObject>	backgrounds = new List<GameObject>();
	/// <summary>
	/// Entry i is the connector from stage i to stage i + 1, so there is one fewer line than stage
	/// points.
	/// </summary>
	private List<UISprite>		lines = new List<UISprite>();
	/// <summary>
	/// Set once the first ResetViewContainer pass has built everything, so later passes take the
	/// refresh-only branch.
	/// </summary>
	public bool					isInitContainer;

	/// <summary>
	/// Indexed by stage data index rather than by enumeration order, so stage indexes are expected
	/// to run from 0 to count - 1.
	/// </summary>
	private StagePointContainer[]	stagePoints;
	public GameObject	stageInfoPopup;
	/// <summary>
	/// Last stage clicked; it stays null until a point is selected, and OnStartStage sends whatever
	/// it holds.
	/// </summary>
	public StageData	selectedStageData;

	public void	OnEnable()
	{
		// Each enable starts the panel fully transparent.
		gameObject.GetComponent<UIPanel>().alpha = 0.0f;
	}

	/// <summary>
	/// First call builds backgrounds, points and lines; later calls only refresh point and line state
	/// and recenter, so stage data added after the first call is never laid out.
	/// </summary>
	public void ResetViewContainer()
	{
		// 20Stage 마다 다른 배경으로 바뀜
		int				initBackgroundIndex = 0;

		if (isInitContainer == true)	// 초기화 되어있으면, stagePoint 속성들만 갱신
		{
			foreach(StagePointContainer item in stagePoints)
			{
				// A point is locked when its stage index is past the current one; with current
				// index 5, stages 0 to 5 are open and 6 onward are locked.
				item.RefreshStagePoint(((int)item.stageData.index > (int)Common.mainUserInfo.currentStageIndex), Common.mainUserInfo.currentMedalTypes[(int)item.stageData.index]);
			}
			for (int i = 0; i < lines.Count; i++)
			{
				lines[i].color = ((i + 1) <= (int)(Common.mainUserInfo.currentStageIndex)) ? Color.white : Color.black;
			}
			// Background to center on at 20 stages per background, so current index 45 gives
			// background 2.
			initBackgroundIndex = (int)Common.mainUserInfo.currentStageIndex / 20;
			if ((int)Common.mainUserInfo.currentStageIndex >= GameDataBase.GetInstance().stageDatase.Count)
			{
				// When every stage is cleared the current index equals the stage count, one past the
				// last stage; center on the last stage's background.
				initBackgroundIndex = (GameDataBase.GetInstance().stageDatase.Count - 1) / 20;
			}

			gameObject.GetComponent<UICenterOnChild>().CenterOn(backgrounds[initBackgroundIndex].gameObject.transform);
			return;
		}

		Dictionary<int, StageData>	stageDatase = GameDataBase.GetInstance().stageDatase;

		GameObject		currentBackground = null;
		int				backgroundCount = 0;
		int				stagePointCount = 0;
		bool			isLeftSide = true;
		bool			isUpSide = true;

		stagePoints = new StagePointContainer[stageDatase.Count];

		foreach (KeyValuePair<int, StageData> item in stageDatase)
        {
			GameObject		currentStagePoint;
			StageData		iteratedStageData = item.Value;
			int				iteratedStageDataIndex = (int)iteratedStageData.index;

			// A new background starts whenever the map name differs from the previous stage's, so
			// a map name that reappears later gets a second background.
			if (null == currentBackground || currentBackground.name != (string)iteratedStageData.mapSceneName)
			{
				currentBackground = Instantiate(Common.ResourceLoad("Prefabs/UI/StageViewBackground", FileType.prefab, true), transform) as GameObject;
				currentBackground.name = (string)(iteratedStageData.mapSceneName);
				// Backgrounds run left to right 720 units apart, each lowered 60 units.
				currentBackground.transform.localPosition = (new Vector3(720.0f, 0.0f, 0.0f) * backgroundCount) + new Vector3(0.0f, -60.0f, 0.0f);
				currentBackground.transform.localScale = Vector3.one;
				currentBackground.GetComponent<UITexture>().mainTexture = Common.ResourceLoad("Graphics/MapLobbyBackground/" + (string)(iteratedStageData.mapSceneName), FileType.prefab, true) as Texture;
				backgrounds.Add(currentBackground);
				backgroundCount++;
			}
			currentStagePoint = Instantiate(Common.ResourceLoad("Prefabs/UI/StagePointContainer", FileType.prefab, true), currentBackground.transform) as GameObject;
			currentStagePoint.name = iteratedStageData.index.ToString();
			currentStagePoint.transform.localScale = Vector3.one;

			// Within a background, points fill 5 rows of 4, spaced 150 apart. Rows run
			// left-to-right or right-to-left by isLeftSide, and go top-down from y 300 or
			// bottom-up from y -300 by isUpSide. The slot comes from stagePointCount % 20, so
			// count 5 on an upper, right-to-left row lands at (225 - 150, 300 - 150) = (75, 150).
			if (isUpSide)
			{
				if (isLeftSide)
				{
					currentStagePoint.transform.localPosition = new Vector3(-225.0f, 300.0f, 0.0f) + new Vector3(150 * (stagePointCount % 4), -150 * ((stagePointCount % 20) / 4), 0.0f);
				}
				else
				{
					currentStagePoint.transform.localPosition = new Vector3(225.0f, 300.0f, 0.0f) + new Vector3(-150 * (stagePointCount % 4), -150 * ((stagePointCount % 20) / 4), 0.0f);
				}
			}
			else
			{
				if (isLeftSide)
				{
					currentStagePoint.transform.localPosition = new Vector3(-225.0f, -300.0f, 0.0f) + new Vector3(150 * (stagePointCount % 4), 150 * ((stagePointCount % 20) / 4), 0.0f);
				}
				else
				{
					currentStagePoint.transform.localPosition = new Vector3(225.0f, -300.0f, 0.0f) + new Vector3(-150 * (stagePointCount % 4), 150 * ((stagePointCount % 20) / 4), 0.0f);
				}
			}

			// The point object itself is the click argument; its name, set above to the stage
			// index, is parsed back in OnSelectedStage.
			UIHelper.AddOnClickEventForNGUI(this, currentStagePoint.GetComponent<UIButton>(), "OnSelectedStage", currentStagePoint);
			// The last flag marks the point equal to the current stage index; the locked rule
			// matches the refresh path.
			currentStagePoint.GetComponent<StagePointContainer>().SetStagePoint(iteratedStageData, ((int)(iteratedStageData.index) > (int)Common.mainUserInfo.currentStageIndex), Common.mainUserInfo.currentMedalTypes[iteratedStageDataIndex], ((int)(iteratedStageData.index) == (int)Common.mainUserInfo.currentStageIndex));
			stagePoints[iteratedStageDataIndex] = currentStagePoint.GetComponent<StagePointContainer>();

			stagePointCount++;
			// Every 4 points the row direction reverses, which produces the snake.
			if ((stagePointCount % 4) == 0)
			{
				isLeftSide = !isLeftSide;
			}
			// At 20 points both checks fire, so isLeftSide flips twice and stays as row 4 left it,
			// while isUpSide flips. The next group starts at (-225, -300) and climbs, beside the
			// previous group's last point at (225, -300).
			if ((stagePointCount % 20) == 0)
			{
				isUpSide = !isUpSide;
				isLeftSide = !isLeftSide;
			}
		}

		isInitContainer = true;

		int		stageViewLineCount = 0;
		isLeftSide = true;
		isUpSide = true;
		// Lines replay the same snake counters over stagePoints in stage index order. Each line is
		// parented to its point's background and shifted 75 units, half the point spacing, toward
		// the next point.
		foreach (StagePointContainer item in stagePoints)
		{
			if (stageViewLineCount == (stagePoints.Length - 1)) // 마지막 값은 처리 안함
			{
				break;
			}
			GameObject		currentLine = Instantiate(Common.ResourceLoad("Prefabs/UI/MapBGLine", FileType.prefab, true), item.gameObject.transform.parent) as GameObject;
			lines.Add(currentLine.GetComponent<UISprite>());

			// The fourth line of each row moves to the next row instead of sideways, so it is
			// turned 90 degrees and shifted down on upper groups and up on lower ones.
			if ((stageViewLineCount % 4) == 3)	// 위 아래로 움직이는 라인
			{
				// World position copies the point, so the localPosition offset that follows is
				// measured from that point within the shared parent.
				currentLine.transform.position = item.transform.position;
				if (isUpSide)
				{
					currentLine.transform.localPosition += new Vector3(0.0f, -75.0f, 0.0f);
				}
				else
				{
					currentLine.transform.localPosition += new Vector3(0.0f, 75.0f, 0.0f);
				}
				currentLine.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);
				currentLine.transform.localScale = new Vector3(1.0f, 1.70f, 1.0f);
			}
			else	// 좌우로 움직이는 라인
			{
				currentLine.transform.position = item.transform.position;
				currentLine.transform.localPosition += new Vector3(isLeftSide ? 75.0f : -75.0f, 0.0f, 0.0f);
				currentLine.transform.localScale = new Vector3(1.0f, 1.70f, 1.0f);
			}

			stageViewLineCount++;
			// The line leaving a group's 20th point (index 19) bridges to the next background. Its
			// rotation is cleared, and on an upper group the -75 then +75 y shifts cancel. That
			// leaves it 150 to the right of the point and 250 wide instead of 150.
			if (((stageViewLineCount % 20) == 0) && (stageViewLineCount != 0))
			{
				currentLine.transform.localRotation = Quaternion.identity;
				currentLine.transform.localPosition += new Vector3(150.0f, (isUpSide ? 75.0f : -75.0f), 0.0f);
				currentLine.GetComponent<UISprite>().width = 250;
			}
			else
			{
				currentLine.GetComponent<UISprite>().width = 150;
			}

			// The same flip rules as the point pass keep each line's direction in step with the
			// points.
			if ((stageViewLineCount % 4) == 0)
			{
				isLeftSide = !isLeftSide;
			}
			if ((stageViewLineCount % 20) == 0)
			{
				isUpSide = !isUpSide;
				isLeftSide = !isLeftSide;
			}

			// stageViewLineCount now equals this line's index + 1, so this is the same rule the
			// refresh path applies to line i.
			if (stageViewLineCount <= (int)(Common.mainUserInfo.currentStageIndex))
			{
				currentLine.GetComponent<UISprite>().color = Color.white;
			}
			else
			{
				currentLine.GetComponent<UISprite>().color = Color.black;
			}
		}

		initBackgroundIndex = (int)Common.mainUserInfo.currentStageIndex / 20;
		if ((int)Common.mainUserInfo.currentStageIndex >= GameDataBase.GetInstance().stageDatase.Count)
		{
			initBackgroundIndex = (GameDataBase.GetInstance().stageDatase.Count - 1) / 20;
		}
		gameObject.GetComponent<UIScrollView>().ResetPosition();
		// Drag amount is a 0..1 fraction across backgrounds, e.g. background 2 of 6 gives 0.4;
		// a single background gives 0.
		gameObject.GetComponent<UIScrollView>().SetDragAmount((float)initBackgroundIndex / ((float)Mathf.Max(1, backgrounds.Count - 1)), 0.0f, false);
	}

	public void	CheckOnOffStageBG()
	{
		// The container's x offset divided by the 720 spacing gives the background in view; Abs
		// covers the negative offsets from scrolling. With x = -2000, 2000 / 720 truncates to 2,
		// so backgrounds 0 to 6 stay active.
		int		currentBackgroundIndex = (int)(Mathf.Abs(transform.localPosition.x) / 720.0f);
		int		backgroundCount = backgrounds.Count;

		for (int i = 0; i < backgroundCount; i++)
		{
			// Only backgrounds within 4 of the one in view stay active; a range reaching below 0
			// or past the end just matches nothing there.
			if (i >= (currentBackgroundIndex-4) && i <= (currentBackgroundIndex+4))
			{
				backgrounds[i].SetActive(true);
			}
			else
			{
				backgrounds[i].SetActive(false);
			}
		}
	}

	public void OnSelectedStage(GameObject selectedObject)
	{
		// The point's name is its stage index, set when the point was built, so it parses straight
		// back to a dictionary key.
		selectedStageData = GameDataBase.GetInstance().stageDatase[int.Parse(selectedObject.name)];
		if (selectedStageData == null)
		{
			Debug.LogError("not found stage. " + selectedObject.name);
			return;
		}

		// A medal value of MedalType.Size hides the medal sprite. Any other value picks the sprite
		// named after it, with the ray effect shown only for GoldMedal.
		if (Common.mainUserInfo.currentMedalTypes[(int)(selectedStageData.index)] == MedalType.Size)
		{
			stageInfoPopup.transform.Find("LastMedalSprite").gameObject.SetActive(false);
		}
		else
		{
			stageInfoPopup.transform.Find("LastMedalSprite").GetComponent<UISprite>().spriteName = Common.mainUserInfo.currentMedalTypes[(int)(selectedStageData.index)].ToString();
			stageInfoPopup.transform.Find("LastMedalSprite").gameObject.SetActive(true);
			stageInfoPopup.transform.Find("LastMedalSprite/WinRay").gameObject.SetActive(Common.mainUserInfo.currentMedalTypes[(int)(selectedStageData.index)] == MedalType.GoldMedal);
		}

		// Stage indexes start at 0, so index 0 shows STAGE 1.
		stageInfoPopup.transform.Find("StageTitle").GetComponent<UILabel>().text = "STAGE " + ((int)selectedStageData.index + 1).ToString();
		// The '#,#' format prints 12000 as 12,000 and prints a zero as an empty string; the same
		// holds for the prize labels.
		stageInfoPopup.transform.Find("GoldScoreLabel").GetComponent<UILabel>().text = selectedStageData.score2.ToString("#,#");
		stageInfoPopup.transform.Find("SilverScoreLabel").GetComponent<UILabel>().text = selectedStageData.score1.ToString("#,#");
		stageInfoPopup.transform.Find("BronzeScoreLabel").GetComponent<UILabel>().text = selectedStageData.score0.ToString("#,#");

		// The popup is reused between selections, so each call resets the prize labels to shown
		// and the complete labels to hidden.
		stageInfoPopup.transform.Find("GoldPrizeLabel").gameObject.SetActive(true);
		stageInfoPopup.transform.Find("SilverPrizeLabel").gameObject.SetActive(true);
		stageInfoPopup.transform.Find("BronzePrizeLabel").gameObject.SetActive(true);
		stageInfoPopup.transform.Find("GoldCompleteLabel").gameObject.SetActive(false);
		stageInfoPopup.transform.Find("SilverCompleteLabel").gameObject.SetActive(false);
		stageInfoPopup.transform.Find("BronzeCompleteLabel").gameObject.SetActive(false);
		stageInfoPopup.transform.Find("GoldPrizeLabel").GetComponent<UILabel>().text = selectedStageData.rewardGold2.ToString("#,#");
		stageInfoPopup.transform.Find("SilverPrizeLabel").GetComponent<UILabel>().text = selectedStageData.rewardGold1.ToString("#,#");
		stageInfoPopup.transform.Find("BronzePrizeLabel").GetComponent<UILabel>().text = selectedStageData.rewardGold0.ToString("#,#");

		// Experience is shown only for the current stage and later ones. With current index 4,
		// stages 4 and up show '+1,500' for 1500, while stages 0 to 3 hide it.
		if ((int)Common.mainUserInfo.currentStageIndex <= (int)selectedStageData.index)
		{
			stageInfoPopup.transform.Find("ExpLabel").gameObject.SetActive(true);
			stageInfoPopup.transform.Find("ExpLabel").GetComponent<UILabel>().text = selectedStageData.rewardExp.ToString("+#,#");
		}
		else
		{
			stageInfoPopup.transform.Find("ExpLabel").gameObject.SetActive(false);
		}

		UIHelper.ResetForwardTweener(stageInfoPopup);
		stageInfoPopup.SetActive(true);
	}

	public void	OnStartStage()
	{
		// Sends the last selected stage, which is null if nothing was selected.
		MainLobbyController._instance.OnEnterStage(selectedStageData);
	}

	public void	OnCloseStagePopup()
	{
		stageInfoPopup.SetActive(false);
	}
}
