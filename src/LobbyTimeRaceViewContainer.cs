/*
 * Fills the single-mode lobby list on start. It shows the player's total best score, empties the
 * scroll view grid, then adds one mini-game button followed by one button per single-mode data
 * entry and lays the grid out. Buttons report touches back to this object by method name, and each
 * handler forwards to the lobby controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class LobbyTimeRaceViewContainer : MonoBehaviour
{
	public GameObject	loadingTopPanel;
	public UIScrollView	singleModeScollView;
	public UILabel		totalBestScoreLabel;

	// Use this for initialization
	void	Start()
	{
		if (Common.mainUserInfo == null)
		{
			// Without user info the total reads 0; the '#,##0' format below also prints a zero
			// score as 0 rather than empty.
			totalBestScoreLabel.text = "0";
		}
		else
		{
			totalBestScoreLabel.text = Common.mainUserInfo.GetTotalSingleModeScore().ToString("#,##0");
		}

		UIGrid	grid = singleModeScollView.GetComponentInChildren<UIGrid>();
		foreach (Transform child in grid.GetChildList())
		{
			grid.RemoveChild(child);
		}

		// The mini-game button is added to the grid before any mode button.
		SingleModeButtonController	miniButton = (Instantiate(Common.ResourceLoad("Prefabs/UI/SingleModeButton", FileType.prefab, true), Vector3.zero, Quaternion.identity, singleModeScollView.gameObject.GetComponentInChildren<UIGrid>().transform) as GameObject).GetComponent<SingleModeButtonController>();
		miniButton.eventListener = gameObject;
		miniButton.touchedEventFuncName = "OnStartMiniGame";
		miniButton.SetMiniGameButton();

		foreach (KeyValuePair<int, SingleModeData> item in GameDataBase.GetInstance().singleModeDatase)
		{
			SingleModeButtonController	button = (Instantiate(Common.ResourceLoad("Prefabs/UI/SingleModeButton", FileType.prefab, true), Vector3.zero, Quaternion.identity, singleModeScollView.gameObject.GetComponentInChildren<UIGrid>().transform) as GameObject).GetComponent<SingleModeButtonController>();
			button.eventListener = gameObject;
			button.touchedEventFuncName = "OnEnterSingleMode";
			button.SetButton(item.Value);
		}
		grid.enabled = true;
		grid.Reposition();
		singleModeScollView.ResetPosition();
	}

	public void	OnEnterSingleMode(SingleModeData singleModeData)
	{
		// Stored before the controller call, so the chosen data is already in place when the mode
		// starts.
		Common.singleModeData = singleModeData;
		MainLobbyController._instance.OnStartSingleMode();
	}

	public void OnStartMiniGame()
	{
		MainLobbyController._instance.OnStartMiniGame();
	}
}
