/*
 * Saves the player's UserInfo to the EasyMobile saved-games service and restores it, using one
 * fixed slot name for both. Saving serializes Common.mainUserInfo to a string and copies its chars
 * into bytes. Loading reads the bytes back, rebuilds the string, deserializes it and replaces
 * Common.mainUserInfo. Both paths first check network reachability. They then either start their
 * coroutine at once or ask LoginManager to log in and call back by method name; the coroutine
 * waits three seconds before opening the slot. Every result goes through OnEventListener, which
 * uses the stored listener object and method name once and then clears them, so each CloudSave or
 * CloudLoad call must supply them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EasyMobile;

public class CloudSaveManager : MonoBehaviour
{
	#region Definitions
	/// <summary>
	/// Cached instance; the Instance getter first looks for one in the scene, then creates a
	/// persistent GameObject to host it.
	/// </summary>
	private static CloudSaveManager _instance;
	/// <summary>
	/// Set true when a slot open starts; only OnLoadComplete and OnMessageClose set it back to
	/// false.
	/// </summary>
	public bool cloudSaveLoading = false;
	#endregion
	
	#region Event Listener
	private GameObject eventListenerObject;
	private string listenerFuncName = "";
	/// <summary>
	/// Slot name shared by save and load, so both act on the same cloud record.
	/// </summary>
	private string saveData = "savedata";
	/// <summary>
	/// Filled by CloudSave before any login wait, so the cloud copy reflects the data at the moment
	/// of the call.
	/// </summary>
	private byte[] saveDataByte;
	/// <summary>
	/// Set only after a successful read; it makes the result popup name OnLoadComplete instead of
	/// OnMessageClose.
	/// </summary>
	private bool dataLoad = false;
	/// <summary>
	/// When true, the listener receives only the description string and no popup is shown;
	/// OnEventListener resets it after each report.
	/// </summary>
	private bool isPurchase = false;
	#endregion
	
	#region Singleton Method
	public static CloudSaveManager Instance{
		get{
			if(null == _instance){
				_instance = FindObjectOfType(typeof(CloudSaveManager)) as CloudSaveManager;
					
				if(!_instance){
					GameObject container = new GameObject();
					container.name = "CloudSaveManager";
					_instance = container.AddComponent(typeof(CloudSaveManager)) as CloudSaveManager;
					DontDestroyOnLoad(container);
				}
			}
			return _instance;
		}
	}
	#endregion
	
	#region Unity Basic Method
	public void Initialize() {}
	#endregion
	
	#region Cloud Save
	public void CloudSave(GameObject eventListenerObject, string listenerFuncName, bool isPurchase = false)
	{
		this.eventListenerObject = eventListenerObject;
		this.listenerFuncName = listenerFuncName;
		this.isPurchase = isPurchase;


		
		// With no network the failure is reported at once and no login or write is attempted.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
				OnEventListener(StringDatabase.GetString("UI_CloudGameSaveTitle"), StringDatabase.GetString("UI_CloudGameSavedFailedDesc"));
				return;
		}

		if (isPurchase == true)
			this.isPurchase = isPurchase;

		// Chars are serialized now; the write later in the coroutine sends these same bytes.
		saveDataByte = GetBytes(CreateSaveDataToString());

		if (GameServices.IsInitialized()) 
		{
			StartCoroutine(CoroutineLoginAndSaveFromCloud());
		}
		else 
		{
			// Passes this object and the method name LoginAndSaveFromCloud for the login flow to
			// call back.
			LoginManager.Instance.LoginCheck (null, gameObject, "LoginAndSaveFromCloud", false);
		}
	}

	public void LoginAndSaveFromCloud()
	{
		StartCoroutine(CoroutineLoginAndSaveFromCloud());
	}

	void DoOpenSavedGame(string name, Action<SavedGame, string> callback)
	{
		GameServices.SavedGames.OpenWithAutomaticConflictResolution(name, callback);
	}
	
	public IEnumerator CoroutineLoginAndSaveFromCloud()
	{
		// If GameServices is still not initialized after the three-second wait, the save is
		// reported as failed.
		yield return new WaitForSeconds(3.0f);
		
		
		if (!GameServices.IsInitialized())
		{
				OnEventListener(StringDatabase.GetString("UI_CloudGameSaveTitle"), StringDatabase.GetString("UI_CloudGameSavedFailedDesc"));
		}
		else
		{
			cloudSaveLoading = true;
			
			DoOpenSavedGame(saveData, (initGame, initError) => {
				if (string.IsNullOrEmpty(initError)) {
					// Writes only when the open returned no error; the automatic-conflict open
					// picks the version to write over.
					GameServices.SavedGames.WriteSavedGameData(initGame, saveDataByte, OnSavedGameUpdated);
				} else {
					OnEventListener(StringDatabase.GetString("UI_CloudGameSaveFailed"), StringDatabase.GetString("UI_CloudGameSavedFailedDesc"));
				}
			});
		}
	}
	
	void OnSavedGameUpdated(SavedGame game, string error)
	{
		if (string.IsNullOrEmpty(error)) {
			// The save time is stamped after the bytes were serialized, so only the local copy
			// holds this timestamp.
			Common.mainUserInfo.SetSaveDateTime(DateTime.UtcNow);
			Common.mainUserInfo.SaveData();
			OnEventListener(StringDatabase.GetString("UI_CloudGameSaveComplete"), StringDatabase.GetString("UI_CloudGameSaved"));
		}
		else {
			OnEventListener(StringDatabase.GetString("UI_CloudGameSaveFailed"), StringDatabase.GetString("UI_CloudGameSavedFailedDesc"));
		}
	}
	#endregion
	
	#region CloudLoad
	 public void CloudLoad(GameObject eventListenerObject, string listenerFuncName)
	{
		this.eventListenerObject = eventListenerObject;
		this.listenerFuncName = listenerFuncName;
		
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
				OnEventListener(StringDatabase.GetString("UI_CloudGameLoadTitle"), StringDatabase.GetString("UI_CloudGameLoadFailedDesc"));
				return;
		}

		if (GameServices.IsInitialized())
		{
			StartCoroutine(CoroutineLoginAndLoadFromCloud());
		}
		else 
		{
			// The name LoginAndLoadFromCloud is the callback the login flow invokes.
			LoginManager.Instance.LoginCheck (null, gameObject, "LoginAndLoadFromCloud", false);
		}
	}

	public void LoginAndLoadFromCloud()
	{
		StartCoroutine(CoroutineLoginAndLoadFromCloud());
	}

	public IEnumerator CoroutineLoginAndLoadFromCloud()
	{
		yield return new WaitForSeconds(3.0f);
		
		if (!GameServices.IsInitialized())
		{
				OnEventListener(StringDatabase.GetString("UI_CloudGameLoadTitle"), StringDatabase.GetString("UI_CloudGameLoadFailedDesc"));
		}
		else
		{
			cloudSaveLoading = true;
			
			DoOpenSavedGame(saveData, (initGame, initError) => {
				// Reading needs both a non-null game and an empty error.
				if (initGame != null && string.IsNullOrEmpty(initError)) {
					if (string.IsNullOrEmpty(initError)) {
						GameServices.SavedGames.ReadSavedGameData(initGame, OnSavedGameRead);
					} else {
						OnEventListener(StringDatabase.GetString("UI_CloudGameLoadFailed"), StringDatabase.GetString("UI_CloudGameLoadFailedDesc"));
					}
				} else {
					OnEventListener(StringDatabase.GetString("UI_CloudGameLoadFailed"), StringDatabase.GetString("UI_CloudGameLoadFailedDesc"));
				}
			});
		}
	}
	
	void OnSavedGameRead(SavedGame game, byte[] data, string error)
	{
		// A zero-length read counts as failure, so an empty slot never replaces local data.
		if (!string.IsNullOrEmpty(error) || data.Length == 0) {
			OnEventListener(StringDatabase.GetString("UI_CloudGameLoadFailed"), StringDatabase.GetString("UI_CloudGameLoadFailedDesc"));
			return;
		}
		
		string loadData = GetString(data);
		
		SaveLoadDataByString(loadData);
		// Set before OnEventListener so the completion popup is given OnLoadComplete.
		dataLoad = true;
		
		OnEventListener( StringDatabase.GetString("UI_CloudGameLoadComplete"), StringDatabase.GetString("UI_CloudGameLoadCompleteDesc"));	
	}
	
	/// <summary>
	/// Clears the load state and restarts the game through GameManager, which reloads the intro
	/// scene.
	/// </summary>
	public void OnLoadComplete()
	{
		cloudSaveLoading = false;
		saveDataByte = null;
		dataLoad = false;
		GameManager.Instance.GameRestart();
	}
	
	public void OnMessageClose()
	{
		cloudSaveLoading = false;
	}

	#endregion
	
	#region Common Method
	public void OnEventListener(string title, string desc)
	{
		// Nothing is sent when no listener object or method name is stored, but isPurchase is
		// still reset.
		if(eventListenerObject != null && !string.IsNullOrEmpty(listenerFuncName))
		{
			if(isPurchase)
			{
				eventListenerObject.SendMessage(listenerFuncName, desc, SendMessageOptions.DontRequireReceiver);
				eventListenerObject = null;
				listenerFuncName = "";
			}
			else
			{
				if (dataLoad)
				{
					PopupDialogController.Create(title,desc,PopupType.MB_OK,this.gameObject,"OnLoadComplete","OnCancel");
				}
				else
				{
					PopupDialogController.Create(title,desc,PopupType.MB_OK,this.gameObject,"OnMessageClose","OnCancel");
				}
			
				eventListenerObject.SendMessage(listenerFuncName, this, SendMessageOptions.DontRequireReceiver);
				eventListenerObject = null;
				listenerFuncName = "";
			}
		}
		
		isPurchase = false;
	}
		
	string CreateSaveDataToString()
	{
		return Serializer.ObjectToStringSerialize(Common.mainUserInfo);
	}

	byte[] CreateSaveDataToByte()
	{
		return Serializer.ObjectToByteArraySerialize(Common.mainUserInfo);
	}
	
	void SaveLoadDataByString(string loadData)
	{
		Common.mainUserInfo = Serializer.Deserialize<UserInfo>(loadData);
		Common.mainUserInfo.SaveData();
	}

	void SaveLoadDataByByte(byte[] loadData)
	{
		Common.mainUserInfo = Serializer.Deserialize<UserInfo>(loadData);
		Common.mainUserInfo.SaveData();
	}

	byte[] GetBytes(string str) 
	{
		// Two bytes per char in memory order; for example, "ab" becomes 4 bytes.
		byte[] bytes = new byte[str.Length * sizeof(char)];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
		return bytes;
	}
	
	string GetString(byte[] bytes)
	{
		char[] chars;
		// An odd byte count gets one extra char whose unfilled byte stays zero; for example, 5
		// bytes become 3 chars.
		if (bytes.Length % 2 != 0) // Length is not even 
			chars = new char[bytes.Length / 2 + 1];
		else
			chars = new char[bytes.Length / 2];
		
		System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		return new string(chars);
	}
	#endregion
}
