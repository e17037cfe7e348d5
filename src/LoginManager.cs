/*
 * Runs EasyMobile game-services sign-in and sign-out from one persistent component. LoginCheck and
 * LogOut store an optional loading object and a listener object with a method name, start the
 * service call and set a progress flag. Update polls the service state each frame and, once it
 * changes, finishes through OnPlayerConnected or OnPlayerDisconnected. The offline, already-done,
 * success and login-failure paths all end in EndLoginWork, which hides the loading object,
 * messages the listener and clears the stored values.
 */
using UnityEngine;
using EasyMobile;

public class LoginManager : MonoBehaviour {

    #region Static Field

    private static LoginManager _instance;

    /// <summary>
    /// Returns the existing LoginManager from the scene, or creates a persistent one.
    /// </summary>
    public static LoginManager Instance
    {
        get {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(LoginManager)) as LoginManager;
                if (!_instance)
                {
                    GameObject obj = new GameObject();
                    obj.name = "LoginManager";
                    _instance = obj.AddComponent(typeof(LoginManager)) as LoginManager;
                    DontDestroyOnLoad(obj);
                }
            }
            return _instance;
        }
    }

    #endregion



    // 어드멥 초기화 여부
    bool resetAdmob;


    // 사용 변수

    GameObject loadingObject;
    /// <summary>
    /// These hold the receiver and method name given to LoginCheck or LogOut. EndLoginWork sends
    /// the message only when both are set.
    /// </summary>
    GameObject eventListenerObject;
    string listenerFuncName;

    // 구글 로그인 / 로그아웃 진행 여부
    bool isGameServicesSignProceeding;
    bool isGameServicesSignOutProceeding;


    void Start()
    {
        // Login failures are listened for during the component's lifetime and unsubscribed in
        // OnDestroy.
        GameServices.UserLoginFailed += OnPlayerLoginFailed;
    }

    void OnDestroy()
    {
        GameServices.UserLoginFailed -= OnPlayerLoginFailed;
    }

    // Update is called once per frame
    void Update()
    {
        // 구글 로그인 처리 완료
        if (isGameServicesSignProceeding && GameServices.IsInitialized())
        {
            // The flag is cleared before the handler runs, so the connect handling happens once
            // per started sign-in even though Update keeps polling.
            isGameServicesSignProceeding = false;
            this.OnPlayerConnected();
        }
        // 구골 로그인 로긋 아것 처리 완료
        if (isGameServicesSignOutProceeding && GameServices.IsInitialized() == false)
        {
            isGameServicesSignOutProceeding = false;
            this.OnPlayerDisconnected();
        }

    }



    /// <summary>
    /// 초기화 작업
    /// </summary>
    public void Initialize()
    {
        resetAdmob = false;

        loadingObject = null;
        eventListenerObject = null;
        listenerFuncName = "";

        isGameServicesSignProceeding = false;
        isGameServicesSignOutProceeding = false;
    }




    /// <summary>
    /// 로긴 체크 처리... 인터넷 연결 상황이 아닐 때는 빠져 나감.
    /// </summary>
    public void LoginCheck(GameObject loadingObject = null, GameObject eventListenerObject = null, string listenerFuncName = "", bool resetAdmob = false)
    {
        this.resetAdmob = resetAdmob;
        this.loadingObject = loadingObject;
        this.eventListenerObject = eventListenerObject;
        this.listenerFuncName = listenerFuncName;

        // 연결 해제시 리턴
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EndLoginWork();
            return;
        }


        // Sign-in starts only if the service is not initialized. Otherwise the player counts as
        // already signed in and the listener is notified at once.
        if (GameServices.IsInitialized() == false)
        {
            if (loadingObject != null)
                loadingObject.SetActive(true);

            GameServices.Init();
            isGameServicesSignProceeding = true;
        }
        else
        {
            EndLoginWork();
        }

    }


    /// <summary>
    /// 로긋 아웃
    /// </summary>
    public void LogOut(GameObject loadingObject = null, GameObject eventListenerObject = null, string listenerFuncName = "")
    {
        this.loadingObject = loadingObject;
        this.eventListenerObject = eventListenerObject;
        this.listenerFuncName = listenerFuncName;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EndLoginWork();
            return;
        }


        // Sign-out runs only while the service is initialized.
        if (GameServices.IsInitialized() == true)
        {
            if (loadingObject != null)
                loadingObject.SetActive(true);

            GameServices.SignOut();
            isGameServicesSignOutProceeding = true;
        }
        else
        {
            EndLoginWork();
        }

    }

    /// <summary>
    /// 로그인 성공시 게임 처리
    /// </summary>
    public void OnPlayerConnected()
    {
        // Cloud save is set up after each successful sign-in, before the listener is told.
        CloudSaveManager.Instance.Initialize();

        EndLoginWork();
    }

    /// <summary>
    /// 로그인 실패시 게임 처리 (취소 포함)
    /// </summary>
    void OnPlayerLoginFailed()
    {
        // Failures are ignored unless this manager started the sign-in, so the listener is not
        // called for failures it did not ask about.
        if (isGameServicesSignProceeding)
        {
            isGameServicesSignProceeding = false;
            EndLoginWork();
        }
    }

    /// <summary>
    /// 로그아웃 성공시 게임 처리
    /// </summary>
    public void OnPlayerDisconnected()
    {
        EndLoginWork();
    }


    

    public void EndLoginWork()
    {
        if (loadingObject != null)
            loadingObject.SetActive(false);

        // The listener receives this manager as the message argument. A missing receiver method is
        // tolerated.
        if (eventListenerObject != null && string.IsNullOrEmpty(listenerFuncName) == false )
            eventListenerObject.SendMessage(listenerFuncName, this, SendMessageOptions.DontRequireReceiver);

        this.resetAdmob = false;
        loadingObject = null;
        eventListenerObject = null;
        listenerFuncName = "";
    }
}
