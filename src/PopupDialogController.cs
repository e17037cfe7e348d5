/*
 * Builds and runs a modal popup. Create instantiates the popup prefab under the scene's UIRoot,
 * chooses which buttons show, sets their captions, fills the title and body labels, and stores a
 * listener object with the method names to call. OnConfirm and OnCancel send the stored method
 * name to that listener by SendMessage and then destroy the popup. AndroidBackKey sends the back
 * key down one of those two paths, based on the popup type and whether a confirm listener is set.
 */
using UnityEngine;

public enum PopupType
{
	MB_OK,
	MB_OKCancle,
}

public class PopupDialogController : MonoBehaviour {

	public GameObject eventListnerObject;
	public string confirmEventFuncName = "OnConfirm";
	public string cancelEventFuncName = "OnCancel";
	public UIGrid	dialogButtons;
	public UILabel	titleLabel;
	public UILabel	contextLabel;

	private PopupType popupType = PopupType.MB_OK;

	void OnEnable()
	{
		// The panel starts fully transparent each time this object is enabled.
		gameObject.GetComponent<UIPanel>().alpha = 0.0f;
	}

	public static GameObject Create(string title, string context, PopupType popupType, GameObject eventListnerObject = null, string confirmFunction = "OnConfirm",
									string cancelFunction = "OnCancel", string confirmButtonName = "", bool exitGame = false )
	{
		// Needs a UIRoot in the scene; the popup is parented under it.
		Transform myParent = FindObjectOfType<UIRoot>().transform;

		GameObject objChild = Instantiate(Common.ResourceLoad("Prefabs/UI/PopupDialogController", FileType.prefab, true), myParent) as GameObject;
		objChild.GetComponent<PopupDialogController>().popupType = popupType;
		// Resets the local transform after parenting so the popup sits at the root's origin at
		// unit scale.
		objChild.transform.localScale = Vector3.one;
		objChild.transform.localPosition = Vector3.zero;
		objChild.transform.localRotation = Quaternion.identity;

		// Confirm is always shown and Cancel starts hidden; Cancel is shown again below only for
		// MB_OKCancle.
		objChild.GetComponent<PopupDialogController>().dialogButtons.transform.Find("ConfirmButton").gameObject.SetActive(true);
		objChild.GetComponent<PopupDialogController>().dialogButtons.transform.Find("CancelButton").gameObject.SetActive(false);
		if(exitGame)
            objChild.GetComponent<PopupDialogController>().dialogButtons.transform.Find("MoreGameButton").gameObject.SetActive(true);
        else
            objChild.GetComponent<PopupDialogController>().dialogButtons.transform.Find("MoreGameButton").gameObject.SetActive(false);
        // An empty caption falls back to the localized confirm string.
        if (confirmButtonName != "")
			objChild.GetComponent<PopupDialogController>().dialogButtons.transform.Find("ConfirmButton").GetComponentInChildren<UILabel>().text = confirmButtonName;
		else
			objChild.GetComponent<PopupDialogController>().dialogButtons.transform.Find("ConfirmButton").GetComponentInChildren<UILabel>().text = StringDatabase.GetString("UI_DialogBox_Confirm");
		objChild.GetComponent<PopupDialogController>().dialogButtons.transform.Find("CancelButton").GetComponentInChildren<UILabel>().text = StringDatabase.GetString("UI_DialogBox_Cancel");
		if(popupType == PopupType.MB_OKCancle)
			objChild.GetComponent<PopupDialogController>().dialogButtons.transform.Find("CancelButton").gameObject.SetActive(true);

		// Asks the grid to lay out the buttons again, because which ones are active has just
		// changed.
		objChild.GetComponent<PopupDialogController>().dialogButtons.repositionNow = true;
		objChild.GetComponent<PopupDialogController>().titleLabel.text = title;
		objChild.GetComponent<PopupDialogController>().contextLabel.text = context;
		// With the default null listener, both handlers only close the popup.
		objChild.GetComponent<PopupDialogController>().eventListnerObject = eventListnerObject;
		objChild.GetComponent<PopupDialogController>().confirmEventFuncName = confirmFunction;
		objChild.GetComponent<PopupDialogController>().cancelEventFuncName = cancelFunction;

		return objChild;
	}

	public void OnConfirm()
	{
		if( null != eventListnerObject && confirmEventFuncName != "")
		{
			eventListnerObject.SendMessage(confirmEventFuncName);
		}

		Destroy(gameObject);
	}

	public void OnCancel()
	{
		if ( null != eventListnerObject && cancelEventFuncName != "" )
		{
			eventListnerObject.SendMessage(cancelEventFuncName);
		}

		Destroy(gameObject);
	}

    public void OnMoreGame()
    {
        // With no lobby instance this returns early and the popup stays open.
        if(MainLobbyController._instance != null)
            MainLobbyController._instance.OnClickMoreGame();
        else
            return;
        Destroy(gameObject);
    }

	public void AndroidBackKey()
	{
		// OK/Cancel popups treat back as Cancel; OK-only popups treat it as Confirm when a confirm
		// callback exists, and otherwise just close through OnCancel.
		if(popupType == PopupType.MB_OKCancle)
		{
			SoundManager.Instance.PlaySFX("sys_back_button");
			OnCancel();
		}
		else 
		{
			if( null != eventListnerObject && confirmEventFuncName != "")
			{
				SoundManager.Instance.PlaySFX("sys_button");
				OnConfirm();
			}
			else
			{
				SoundManager.Instance.PlaySFX("sys_back_button");
				OnCancel();
			}
		}
	}
}
