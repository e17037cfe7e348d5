/*
 * A button for one language choice: the current system language is highlighted and disabled, while
 * any other asks for confirmation in a popup before forwarding the choice to a listener.
 */
using UnityEngine;

public class LanguageTypeSelectButton : MonoBehaviour
{
	public UILabel language;

	GameObject eventListenerObject;
	string listenerFuncName;
	string languageType;

	bool selectedLanguage;

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetData(string languageType, GameObject eventListenerObject, string listenerFuncName)
	{
		this.languageType = languageType;
		this.eventListenerObject = eventListenerObject;
		this.listenerFuncName = listenerFuncName;
        
		this.language.text = StringDatabase.GetString("UI_LanguageType_"+languageType);

		// Compared with the string form of the system language; only on a match is
		// selectedLanguage set, otherwise it stays false and the button remains clickable.
		if (languageType == Common.GetSystemLanguage().ToString())
		{
			selectedLanguage = true;

			GetComponent<UIButton>().normalSprite = "lobbyButtonWhite";
			GetComponent<UIButton>().disabledSprite = "lobbyButtonWhite";
			GetComponent<UIButton>().hoverSprite = "lobbyButtonWhite";
			GetComponent<UIButton>().pressedSprite = "lobbyButtonWhite_down";

			GetComponentInChildren<UISprite>().color = Assets.Scripts.Util.FMUtil.ColorPercentFromBinary(0, 46, 214, 255);
            
			GetComponent<UIButton>().enabled = false;
		}
	}

	public void OnChangelanguage()
	{
		if (selectedLanguage)
		{
			return;
		}

		// Passes this object and the name Changelanguage to the popup as its target.
		PopupDialogController.Create(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_LanguageChangeMsg"), PopupType.MB_OKCancle, this.gameObject, "Changelanguage");
	}

	public void Changelanguage()
	{
		if (eventListenerObject != null && listenerFuncName != "")
		{
			// Sends languageType as the argument; DontRequireReceiver means no error if the
			// listener lacks the method.
			eventListenerObject.SendMessage(listenerFuncName, this.languageType, SendMessageOptions.DontRequireReceiver);
		}
	}
}
