using System;
using System.Collections;
using System.Diagnostics;
using Assets.Scripts.Util;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// GDPR 시스템 체크 컨트롤러
/// </summary>
public class GDPRController : MonoBehaviour
{
	public UILabel debugLabel;

	//유럽 GDPR Check Server 종속 List
	private string[] gdprCountryCodes = {
		"gr",
		"nl",
		"dk",
		"de",
		"lv",
		"ro",
		"lu",
		"lt",
		"mt",
		"be",
		"bg",
		"se",
		"es",
		"sk",
		"si",
		"ie",
		"ee",
		"gb",
		"at",
		"it",
		"cz",
		"hr",
		"cy",
		"pt",
		"pl",
		"fr",
		"fi",
		"hu",
		"is",
		"li",
		"no"
	};

	//인트로 최초 진입시 컨트롤할 오브젝트들
	public GameObject introGDPRCheckObject;
	//세팅 진입시 컨트롤할 오브젝트들
	public GameObject settingGDPRCheckObject;
	//응답 거부시 강제 종료 안내창
	public GameObject settingGDPRAppCloseObject;
	//로딩 바 오브젝트
	public GameObject loadingTopPanel;
	//인트로 닫기 버튼
	public GameObject introCloseButton;
	//세팅 닫기 버튼
	public GameObject settingCloseButton;
	
	private Action onAgree;

	private bool isIntro = false;

	/// <summary>
	/// 초기화
	/// </summary>
	void Awake()
	{
		debugLabel.gameObject.SetActive(false);
		introGDPRCheckObject.SetActive(false);
		settingGDPRCheckObject.SetActive(false);
		settingGDPRAppCloseObject.SetActive(false);
	}

	/// <summary>
	/// GDPR 이벤트 초기화
	/// </summary>
	/// <param name="onAgree">체크 완료 후 넘겨줄 Action</param>
	/// <param name="isIntro">인트로차 체크인지</param>
	public IEnumerator Initialize(Action onAgree, bool isIntro)
	{
		// Stored for both the agree and the pass paths, so the caller's continuation runs whether
		// or not the consent dialog is shown.
		this.onAgree = onAgree;
		this.isIntro = isIntro;

		// The intro waits a full second before the check and a settings entry waits 0.1 seconds,
		// so the loading panel appears only after the screen has settled.
		if (isIntro)
		{
			yield return new WaitForSeconds(1f);
		}
		else
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		// The lobby's own loading panel takes priority when a lobby instance exists; the local
		// panel is used only outside the lobby.
		if (MainLobbyController._instance != null)
		{
			MainLobbyController._instance.loadingTopPanel.SetActive(true);
		}
		else
		{
			loadingTopPanel.SetActive(true);
		}

		bool isStartGDPR = false;

		//GDPR 국가코드가 없거나 UN이라면 통과
		if (Common.gdprCountryCode == "none" || Common.gdprCountryCode == "UN" || Common.gdprCountryCode == "" || Common.gdprCountryCode == string.Empty)
		{
			if (debugLabel.gameObject.activeInHierarchy)
			{
				debugLabel.text += "\nNone GDPR Country Code, Start Check EU Web Server : " + Common.gdprCountryCode;
			}

			PassGDPR();
		}
		else
		{
			//해당 국가코드에 종속되는지 체크 체크대로 메시지 띄우기
			for (int i = 0; i < gdprCountryCodes.Length; i++)
			{
				// Codes are compared case-insensitively, so both "DE" and "de" match the lowercase
				// list.
				if (string.Equals(gdprCountryCodes[i], Common.gdprCountryCode, StringComparison.OrdinalIgnoreCase))
				{
					isStartGDPR = true;
					break;
				}
			}

			yield return new WaitForSeconds(0.1f);
			
			if (debugLabel.gameObject.activeInHierarchy)
			{
				debugLabel.text += "\nCheck GDPR Country Code : " + Common.gdprCountryCode + " , " + isStartGDPR.ToString();
			}

			//발급키로 체크 되었을때 메시지 뛰우기
			if (isStartGDPR)
			{
				Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, true);
				Common.isGDPRCountry = true;

				// Consent is asked only once; a stored agreement sends an EU player straight
				// through on later launches.
				if (!Prefs.GetBoolean(PrefsKeys.isAgreeGDPR))
				{
					OnStartGDPRCheck(this.isIntro);
				}
				else
				{
					PassGDPR();
				}
			}
			else
			{
				// Common.isGDPRCountry is left unchanged on this path; only the stored preference
				// is cleared.
				Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, false);
				PassGDPR();
			}
		}
	}

	/// <summary>
	/// GDPR 메시지 시작 띄우기
	/// </summary>
	/// <param name="isIntro">인트로 진입에서 체크하는지</param>
	public void OnStartGDPRCheck(bool isIntro)
	{
		this.isIntro = isIntro;

		if (MainLobbyController._instance != null)
		{
			MainLobbyController._instance.loadingTopPanel.SetActive(false);
		}
		else
		{
			loadingTopPanel.SetActive(false);
		}

		if (isIntro)
		{
			introGDPRCheckObject.SetActive(true);
			settingGDPRCheckObject.SetActive(false);
		}
		else
		{
			introGDPRCheckObject.SetActive(false);
			settingGDPRCheckObject.SetActive(true);
		}

		// Both close buttons are shown regardless of mode, because only one of the two dialogs is
		// active at a time.
		introCloseButton.SetActive(true);
		settingCloseButton.SetActive(true);
	}
	
	/// <summary>
	/// GDPR 체크 동의 클릭
	/// </summary>
	public void OnAgrre()
	{
		if (introGDPRCheckObject.activeInHierarchy)
		{
			introGDPRCheckObject.SetActive(false);
		}

		if (settingGDPRCheckObject.activeInHierarchy)
		{
			settingGDPRCheckObject.SetActive(false);
		}

		// The agreement is saved before the callback runs, so a callback that re-enters the check
		// sees the player as having agreed.
		Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, true);

		if (onAgree != null) onAgree();
	}

	/// <summary>
	/// GDPR 체크 트랙킹 비동의 선택
	/// </summary>
	public void OnDisagree()
	{
		// Refusing during the intro quits at once, while refusing from settings first shows a
		// confirmation window.
		if (isIntro)
		{
			AppQuit();
		}
		else
		{
			settingGDPRAppCloseObject.SetActive(true);
		}
	}

	/// <summary>
	/// 세팅창 에서 닫기 버튼눌렀을때
	/// </summary>
	public void OnCloseSettingGDPRCheckObject()
	{
		if (settingGDPRCheckObject.activeInHierarchy)
		{
			settingGDPRCheckObject.SetActive(false);
		}
	}

	/// <summary>
	/// 세팅창 에서 앱 종료버튼 눌렀을때
	/// </summary>
	public void OnClickAppQuit()
	{
		AppQuit();
	}

	/// <summary>
	/// 세팅창 에서 앱 종료버튼 눌렀을때
	/// 본창으로 돌아가기
	/// </summary>
	public void OnClickCloseAppQuit()
	{
		settingGDPRAppCloseObject.SetActive(false);
	}

	/// <summary>
	/// GDPR 패스
	/// </summary>
	public void PassGDPR()
	{
		if (MainLobbyController._instance != null)
		{
			MainLobbyController._instance.loadingTopPanel.SetActive(false);
		}
		else
		{
			loadingTopPanel.SetActive(false);
		}

		if (introGDPRCheckObject.activeInHierarchy)
		{
			introGDPRCheckObject.SetActive(false);
		}

		if (settingGDPRCheckObject.activeInHierarchy)
		{
			settingGDPRCheckObject.SetActive(false);
		}

		if (onAgree != null) onAgree();
	}

	/// <summary>
	/// GDPR 체크창 에서 자세히보기 눌렀을때
	/// </summary>
	public void OnClickLearnMoreButton()
	{
		Application.OpenURL("http://gdprinfo.example:33364/GdprServer/aosdesc.html");
	}
	
	/// <summary>
	/// EU 웹서버 체크
	/// </summary>
	private IEnumerator CheckEUWebServer()
	{
		string url = "http://gdprinfo.example:33364/GdprServer/euip.aspx";
		float timer = 0;
		float timeOut = 3;
		bool failed = false;
		
		WWW www = new WWW(url);

		while (!www.isDone)
		{
			// The timeout is measured in frame time, so a stalled or paused frame loop stretches
			// the 3 second limit.
			if (timer > timeOut)
			{
				failed = true;
				break;
			}
					
			timer += Time.deltaTime;
			yield return null;
		}
				
		// A failure or timeout is treated as an EU location, so the player is asked for consent
		// rather than let through.
		if (failed || !String.IsNullOrEmpty(www.error))
		{
			UnityEngine.Debug.LogError("www.error=" + www.error);

			if (debugLabel.gameObject.activeInHierarchy)
			{
				debugLabel.text += "\nChecked EU Web Server WWW error OR TimeOut";
			}
					
			www.Dispose();

			Common.isGDPRCountry = true;
			Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, true);
			
			if (!Prefs.GetBoolean(PrefsKeys.isAgreeGDPR))
			{
				OnStartGDPRCheck(this.isIntro);
			}
			else
			{
				PassGDPR();
			}

			yield break;
		}

		if (debugLabel.gameObject.activeInHierarchy)
		{
			debugLabel.text += "\nChecked EU Web Server : " + www.text;
		}
		
		// Only the exact reply "Y" counts as EU; any other body, including an empty one, is
		// treated as outside the EU.
		if (www.text == "Y")
		{
			Common.isGDPRCountry = true;
			Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, true);

			if (!Prefs.GetBoolean(PrefsKeys.isAgreeGDPR))
			{
				OnStartGDPRCheck(this.isIntro);
			}
			else
			{
				PassGDPR();
			}
		}
		else //"N"
		{
			Common.isGDPRCountry = false;
			Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, false);
			PassGDPR();
		}
		
		www.Dispose();
	}

	/// <summary>
	/// 인트로 화면에서 BackKey 처리
	/// BackKey가 완료 단계상 최종마무리지점이 GDPR 체크창 에서 AppQuit() 발동 
	/// 해서 BackKey 관련 처리만 입력
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (isIntro)
			{
				//이전에 띄워진 팝업 무시
				if (MainLobbyController._instance != null && MainLobbyController._instance.loadingTopPanel.gameObject.activeInHierarchy)
				{
					return;
				}

				if (loadingTopPanel.gameObject.activeInHierarchy)
				{
					return;
				}
				
				//이전에 띄워진 팝업 무시
				PopupDialogController popupDialog = FindObjectOfType<PopupDialogController>();
				// An open popup takes the back key first, and the consent dialog only sees it once
				// no popup remains.
				if (popupDialog != null)
				{
					popupDialog.AndroidBackKey();
					
					return;
				}

				if (introGDPRCheckObject.activeInHierarchy)
				{
					SoundManager.Instance.PlaySFX("sys_back_button");

					//앱 종료
					AppQuit();
				}
			}
		}
	}

	/// <summary>
	/// 강제 종료
	/// </summary>
	public void AppQuit()
	{
		StartCoroutine(OnConfirmAppQuit());
	}

	private IEnumerator OnConfirmAppQuit()
	{
		// Consent is cleared before quitting, so the next launch asks again.
		Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, false);

		//시퀀스가 정상종료가 되지 않았을 때는 여기서 추가 처리해준다.
		if (MainLobbyController._instance != null)
		{
			MainLobbyController._instance.loadingTopPanel.SetActive(true);
		}
		else
		{
			loadingTopPanel.SetActive(true);
		}
		
		// The half-second wait keeps the loading panel visible briefly before the process is
		// ended.
		yield return new WaitForSeconds(0.5f);
		
		if (MainLobbyController._instance != null)
		{
			MainLobbyController._instance.loadingTopPanel.SetActive(false);
		}
		else
		{
			loadingTopPanel.SetActive(false);
		}

		ProcessThreadCollection threads;
		threads = Process.GetCurrentProcess().Threads;
		if (threads != null)
		{
			foreach (ProcessThread thread in threads)
			{
				if (thread != null)
				{
					thread.Dispose();
				}
			}

			if (Process.GetCurrentProcess() != null)
			{
				// Ends the process directly instead of returning control to Unity, so no shutdown
				// callbacks follow.
				Process.GetCurrentProcess().Kill();
			}
		}
	}
}
