using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using EasyMobile;
using UnityEngine.SocialPlatforms;
using LitJson;


/// <summary>
/// 네트워크 매니저
/// 실제 통신에 필요한 최소한의 기능만 유지관리함.
/// </summary>

// IRealTimeMultiplayerListener에 구현해야할 함수 인터페이스가 정의되어있다
// workspac > Assets > EasyMobile > Runtime > Scripts > Services > RealTime> IRealtimeMultiplayerListener.cs
public class NetworkManager : MonoBehaviour, IRealTimeMultiplayerListener{
	// 인스턴스
    private static NetworkManager _instance = null;
	/// <summary>
	/// Falls back to an existing NetworkManager in the scene before creating one, so a scene-placed
	/// instance is reused rather than duplicated.
	/// </summary>
	public static NetworkManager Instance {
		get {
			if( null == _instance ) {
				_instance = GameObject.FindObjectOfType<NetworkManager>();
				if( !_instance ) {
					GameObject objInst = new GameObject();
					objInst.name	= "NetworkManager";
					_instance	= objInst.AddComponent( typeof( NetworkManager ) ) as NetworkManager;
					// Only the object created here survives scene loads; an instance found in the
					// scene is left to its scene's lifetime.
					DontDestroyOnLoad( objInst );
				}
			}
			return _instance;
		}
	}// Instance

    public bool isConnected;

    public string playerProvidedID;
    public string rivalPlayerProvidedID;
    public string playerID;
    public string rivalPlayerID;
    /// <summary>
    /// 리얼타임으로 참가자들의 네트워크 정보를 갖고 있는 객체
    /// </summary>
    public Participant rivalPlayerParticipant;

    public Texture playerImage;
    public Texture rivalPlayerImage;
    public string rivalCountryCode = "";

    public int setTurn;
    public float turnCount;
    /// <summary>
    /// 처음 시작하는 플레이어(룸을 생성한 사람)
    /// </summary>
    public bool isFirstPlayer;


    public bool isMatchStarted;
    public bool isMyTurn;

    public int myScore;
    public int rivalScore;

    public float mainPlayerDMDist = -1f;
    public float rivalPlayerDMDist = -1f;

    public int[] turnWinInfo = new int[] { -1,-1,-1 };

    public bool isRivalLoadingComplete;

    public bool isDeathMatch;

    /// <summary>
    /// 내 이마지 로딩 완료후 이벤트
    /// </summary>
    public System.Action _OnLoadedLocalUserIamage = null;
    /// <summary>
    /// 대전상대가 연결한 이미지 로딩 완료후 이벤트
    /// </summary>
    public System.Action _OnLoadedRivalIamage = null;
    /// <summary>
    /// 대전상대가  연결 완료되었을때 이벤트
    /// </summary>
    public System.Action _OnPeerConnected = null;
    /// <summary>
    /// 룸 입장 완료후 호출 (bool success)
    /// </summary>
    public System.Action<bool> _OnRoomConnected = null;
    /// <summary>
    /// 대전상대 연결 끊겼을 때
    /// </summary>
    public System.Action _OnDisconnectedRival = null;
    /// <summary>
    /// 돌아가기 응답시 호출
    /// </summary>
    public System.Action _OnDisconnected = null;

    public bool isMyWin;
    // 패킷 헤더에 따른 수신 이벤트 델리게이터
    public static Dictionary<PacketHeader, System.Action<string> > packetEventHandlers = new Dictionary<PacketHeader, System.Action<string>>();
    

    public Participant myParticipant {
        get {
            return GameServices.RealTime.GetSelf();
        }
    }

    /// <summary>
    /// Unity LifeCycle Event : Awake
    /// </summary>
    void Awake() {
        InitializeNetwork();
    }
    
	/// <summary>
	/// Network 초기화
	/// </summary>
	void InitializeNetwork() {
        rivalPlayerID = "";
        // 빈적 없을때 초기화
        if (packetEventHandlers.Count == 0) {
            // Every header from StartPacket up to but not including Size gets a no-op
            // handler, so a known header never misses its dictionary entry.
            for (PacketHeader header = PacketHeader.StartPacket; header < PacketHeader.Size; ++header) {
                packetEventHandlers.Add(header, (recvpacket) => {
                });
            }
            // Registered after the no-op fill, so it overwrites the placeholder for
            // LoadingComplete.
            Instance.SetEventRecvFunction(PacketHeader.LoadingComplete, OnRecvLoadingComplete);

            ResetBattleInfo();
        }
    }
    
    /// <summary>
    /// IRealTimeMultiplayerListener
    /// 룸 세팅 모니터링
    /// </summary>
    /// <param name="percent"></param>
    public void OnRoomSetupProgress(float percent) {
        Debug.Log("[NetworkManager] > OnRoomSetupProgress Percent: " + percent);
        // A new image-polling coroutine starts on every progress report, so several can run and
        // fire the loaded event more than once.
        StartCoroutine(LoadLocalUserImage());
    }

    /// <summary>
    /// Polls once per frame until the local user's image appears or limitTime seconds of frame time
    /// pass; at 15 seconds and 60 fps that is about 900 frames.
    /// </summary>
    IEnumerator LoadLocalUserImage(float limitTime = 15.0f) {
        float currentTime = 0;
        while (null == Social.localUser.image) {
            if (currentTime >= limitTime) {
                break;
            }
            currentTime += Time.deltaTime;
             yield return null;
         }

        if (null != Social.localUser.image) {
            playerImage = Social.localUser.image;
            if (_OnLoadedLocalUserIamage != null) {
                _OnLoadedLocalUserIamage.Invoke();
            }
        }
        else {
            Debug.Log("[NetworkManager] > not found player image");
        }
    }

    public void LoadRivalUserImage(string imageURL) {
        StartCoroutine(LoadRivalUserImage(imageURL, 15.0f));
    }

    /// <summary>
    /// limitTime is not read; the wait lasts as long as the download takes.
    /// </summary>
    IEnumerator LoadRivalUserImage(string imageURL, float limitTime) {
        WWW www = new WWW(imageURL);
        yield return www;
        rivalPlayerImage = www.texture;
        www.Dispose();
        if (rivalPlayerImage == null) {
            Debug.Log("[NetworkManager] > not found rival image");
        }
        else {
            Debug.Log("[NetworkManager] > download complete rival image");
        }
        // Fires whether or not a texture arrived, so listeners must check rivalPlayerImage for
        // null themselves.
        if (_OnLoadedRivalIamage != null) {
            _OnLoadedRivalIamage.Invoke();
        }
    }

    /// <summary>
    /// IRealTimeMultiplayerListener
    /// 룸 입장 콜백 : 연결 결과 처리
    /// </summary>
    public void OnRoomConnected(bool success) {
        Debug.Log("[NetworkManager] OnRoomConnected " + success);
        isConnected = success;
        if (_OnRoomConnected != null) {
            _OnRoomConnected.Invoke(success);
        }
    }

    /// <summary>
    /// IRealTimeMultiplayerListener
    /// </summary>
    public void OnPeersConnected(string[] participantIds) {
        foreach (string participant in participantIds) {
            Debug.Log("[NetworkManager] PeerConnected " + participant);
        }
        if (_OnPeerConnected != null) {
            _OnPeerConnected.Invoke();
        }
    }

    /// <summary>
    /// IRealTimeMultiplayerListener
    /// </summary>
    public void OnPeersDisconnected(string[] participantIds) {
        // A null list returns early without raising the rival-disconnect event.
        if (participantIds == null) {
            return;
        }

        foreach (string participant in participantIds) {
            Debug.Log("[NetworkManager] PeerDisconnected " + participant);
        }

        if (_OnDisconnectedRival != null) {
            _OnDisconnectedRival.Invoke();
        }
    }

    /// <summary>
    /// IRealTimeMultiplayerListener
    /// 룸에서 나갔을때
    /// </summary>
    public void OnLeftRoom() {
        // Guarded by isConnected so the disconnect event fires only once, even if leaving is
        // reported after LeaveRoom or ResetBattleInfo already cleared the flag.
        if(isConnected) {
            Debug.Log("[NetworkManager] OnLeftRoom");
            isConnected = false;
            if (_OnDisconnected != null) {
                _OnDisconnected.Invoke();
            }
        }
    }

    /// <summary>
    /// IRealTimeMultiplayerListener
    /// </summary>
    public void OnParticipantLeft(Participant participant) {
        Debug.Log("[NetworkManager] OnParticipantLeft ");
    }

    /// <summary>
    /// 퀵 매치로 룸 연결 요청 (게임 모드별로 Variant를 구분해서 보낸다)
    /// </summary>
    /// <param name="gamePlayMode">게임 모드</param>
    public void ConnectRoom(GamePlayMode gamePlayMode) {
        GameManager.Instance.gamePlayMode = gamePlayMode;
		uint gamePlayModeIndex = 0;
        // Modes past Multi_5 all share the Size index, so they are matched in a single pool.
        if (gamePlayMode > GamePlayMode.Multi_5) {
            gamePlayModeIndex = (uint)GamePlayMode.Size;
        }
		else {
            gamePlayModeIndex = (uint)gamePlayMode;
        }

		var request = new MatchRequest();
		request.MinPlayers = 2;
		request.MaxPlayers = 2;
		// Players are matched only with others sending the same Variant, so each mode gets its own
		// pool; a mode with index 3 sends Variant 103.
		request.Variant = (uint)(100 + gamePlayModeIndex);
        GameServices.RealTime.CreateQuickMatch(request, this);
		Debug.Log("[NetworkManager] RequestConnect Room : " + request.Variant);
	}
    

    /// <summary>
    /// IRealTimeMultiplayerListener
    /// </summary>
    public void OnRealTimeMessageReceived(string senderId, byte[] data) {
        // Process received message here.
        if (!isConnected || MultiAIManager.Instance.isMultiAIStart) {
            return;
        }
        string recvPacketStr = System.Text.Encoding.UTF8.GetString(data);

        JsonData packetData = JsonMapper.ToObject(recvPacketStr);

        // The header field is parsed by name into PacketHeader; a header that is present but
        // unregistered is logged and dropped.
        if (!packetEventHandlers.ContainsKey(Assets.Scripts.Util.EnumUtil<PacketHeader>.Parse((string)packetData["header"]))) {
            Debug.LogError("[NetworkManager] not found packetHeader : " + ((string)packetData["header"]));
            return;
        }
        packetEventHandlers[Assets.Scripts.Util.EnumUtil<PacketHeader>.Parse((string)packetData["header"])](recvPacketStr);
    }

	/// <summary>
	/// IRealTimeMultiplayerListener
	/// 연결이 끊긴 참가자는 항상 재초대한다
	/// </summary>
	public bool ShouldReinviteDisconnectedPlayer(Participant participant) {
		return true;
    }

    // Serialize the packet to JSON and send it to all participants
    public void SendPacket <T> (T packetBase) {
        if (!isConnected || MultiAIManager.Instance.isMultiAIStart) {
            return;
        }
        // The packet is serialized whole, so its header field must hold the PacketHeader name for
        // the receiver to route it.
        string sendPacketStr = JsonMapper.ToJson(packetBase);
        Debug.Log("[NetworkManager] SendPacket(" + sendPacketStr.Length + ")> " + sendPacketStr);
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

        // Sent to every participant with the reliable flag set.
        GameServices.RealTime.SendMessageToAll(true, encoding.GetBytes(sendPacketStr));
    }


    public void ResetBattleInfo() {
        // Clears per-match state, including isConnected, so it is meant for before or after a
        // match, not during one.
        isMyWin = isMyTurn = isFirstPlayer = false;

        rivalCountryCode = "";
        rivalPlayerID = "";

        turnCount = 0;
        setTurn = 0;
        ResetScore();
        Common.rivalUserInfo = null;

        isConnected = false;
        // -1 marks a turn with no result yet; the array has three slots.
        for(int turnInfoIndex = 0; turnInfoIndex < turnWinInfo.Length; turnInfoIndex++) {
            turnWinInfo[turnInfoIndex] = -1;
        }

        isMatchStarted = false;
        isDeathMatch = false;

        // -1 marks a death-match distance that has not been recorded yet.
        mainPlayerDMDist = rivalPlayerDMDist = -1.0f;
	}

    public void ResetScore() {
        myScore = rivalScore = 0;
    }
    
    public void LeaveRoom() {
        Debug.Log("[NetworkManager] Request LeaveRoom ");
        GameServices.RealTime.LeaveRoom();
        // Cleared right away rather than waiting for OnLeftRoom, so sends and receives stop at
        // once and the later OnLeftRoom skips its event.
        isConnected = false;
    }

    public void SetEventRecvFunction(PacketHeader packetHeader, System.Action<string> handlerFunction) {
        // Replaces any existing handler for the header; only one handler is kept per header.
        packetEventHandlers[packetHeader] = handlerFunction;
    }

    public void SendLoadingCompelte() {
        if (!isConnected || MultiAIManager.Instance.isMultiAIStart) {
            return;
        }

        Packet_LoadingCompelte loadingSendData = new Packet_LoadingCompelte();
        // The header is sent as the enum's name, matching how OnRealTimeMessageReceived parses it.
        loadingSendData.header = PacketHeader.LoadingComplete.ToString();

        Instance.SendPacket<Packet_LoadingCompelte>(loadingSendData);
    }

    public void OnRecvLoadingComplete(string recvPacketStr) {
        if (!isConnected || MultiAIManager.Instance.isMultiAIStart) {
            return;
        }
        // This flag is not cleared by ResetBattleInfo, so it carries over into the next match
        // unless reset elsewhere.
        isRivalLoadingComplete = true;

    }
}
