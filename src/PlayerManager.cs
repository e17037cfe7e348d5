/*
 * Runs the player's aim and shot cycle each frame. A press in the lower half of the screen starts
 * a drag. Holding it raises the gun from its wait pose over the reload clip's length, narrows the
 * camera to a scope view, and turns the player transform by how far the pointer is from where the
 * drag began. Releasing fires, or cancels back to the wait pose if the gun was not yet ready. In
 * the Multi_1 to Multi_5 modes, when it is not the local turn, the network is not connected and
 * the AI match has started, Update runs a timed AI instead. That AI fakes the same drag through
 * touchStartPoz, turns toward a target from MultiAIManager and fires through ForceShoot. The Force
 * methods let other code drive equip, cancel, shots and rotation, and each first stops the
 * rotation-smoothing coroutine so two writers never move the transform at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Component on the player root. Its own rotation is the aim, while equipGunController is moved and
/// reparented between waitPosition, equipPosition and zoomPoint.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public UserInfo userInfo;                                               // 유저 정보
    public GunBaseController equipGunController;                            // 착용 중인 총 정보
    /// <summary>
    /// While true, Update calls OnShoot on every frame that playerState is FireReady or
    /// FireZoomReady. It is set by OnContiShoot and the Space key, and cleared when a drag is
    /// released.
    /// </summary>
    public bool isContiShoot;                                               // 연사 중인지 체크

    /// <summary>
    /// Normal flow is Wait, then Equip while the gun rises, then FireReady. ZoomScope adds Zoom and
    /// FireZoomReady.
    /// </summary>
    public PlayerActionState playerState;
    /// <summary>
    /// Seconds spent in the equip motion, shared by Update, AIPlay and ForceEquipWeaponDirection.
    /// It is reset to 0 whenever the reload animation is started.
    /// </summary>
    public float stateChangeTime = 0f;

    public bool isZoomScope = false;    // 스코프 조준 중인지 체크

    /// <summary>
    /// Baseline the aim eases back to after recoil. Rotation stores its result here, and
    /// ResetPlayer sets it to the current rotation.
    /// </summary>
    public Quaternion playerControlRotateValue = Quaternion.identity;         // 플레이어 조준값
    /// <summary>
    /// Used only as the divisor of the recoil recovery rate in Update.
    /// </summary>
    public float bounceRemainTime = 0.2f;                                    // 화면 반동 시간
    public float recoveryBounce = 2f;

    /// <summary>
    /// Limits on quaternion components, not degrees, since they are compared against
    /// localRotation.y and .x. For a pure turn, a component of 0.16 is sin(θ/2), which is about
    /// 18.4 degrees, and 0.2 is about 23.1 degrees.
    /// </summary>
    private const float horiRotMaxValue = 0.16f;
    private const float vertRotMaxValue = 0.2f;

    /// <summary>
    /// Update does nothing past the camera swap unless this is true.
    /// </summary>
    public bool isPlayerControl = false;

    public float controlPower = 10f;                        // 조작 파워 수치
    public float subContorlPowerForZoom = 0.5f;             // 스코프 시 조작 파워 성능 저하량

    /// <summary>
    /// Scope time budget in seconds. It drains while FireReady, forces a release when it reaches 0,
    /// and raises turn speed once it falls below half of zoomTime.
    /// </summary>
    public float remainZoomTime;                            // 스코프 조준 시간
    public float refrashZoomTime;                           // 스코프 조준시간 갱신시간값

    /// <summary>
    /// Full scope budget. ResetPlayer and SetWaitPosition refill remainZoomTime to this.
    /// </summary>
    public float zoomTime = 16f;

    public int comboCount = 0;                              // 콤보 카운트
    public float lastComboHitTime = 0f;                     // 마지막 콤보 타격 시간

    /// <summary>
    /// Screen point where the drag began. The aim turns by the pointer's offset from it.
    /// Vector2.zero means no drag is active, and AIPlay uses that to start a new fake drag.
    /// </summary>
    private Vector2 touchStartPoz = Vector2.zero;           // 터치 시작 지점값
    public bool isTouchDragStart = false;
    public Transform startPlayerCameraPosition;   // 게임시작시 플레이어 카메라 위치
    public Transform startPlayerReadyPosition;    // 게임시작시 플레이어 준비상태 위치
    public Transform waitPosition;                // 대기 상태 시 총기 위치값
    public Transform equipPosition;               // 총기 착용한 기본 상태 위치 
    public Transform zoomPoint;             // 조준점 이동 시 위치값
    public Transform shootPosition;

    /// <summary>
    /// Euler angles of the aim at the latest shot or AI fire request. The AI hands it to
    /// ForceShoot.
    /// </summary>
    public Vector3 shootLastHitRotation;

    /// <summary>
    /// True once the gun is raised or the aim has moved. ZoomScope parks the gun back in the wait
    /// pose if it finds this false.
    /// </summary>
    private bool isMovePlayer = false;

    /// <summary>
    /// While this camera's object is active, Update disables playerCamera so only one camera
    /// renders.
    /// </summary>
    public FollowCamera bulletFollowCamera;
    public Camera playerCamera;                     // 플레이어 카메라
    public GameObject audioListener;

    /// <summary>
    /// AI turn state. The wait length in whole seconds, its timer, the ready and fire flags, the
    /// equip gate, and the chosen target number and point. A zero target number or zero point means
    /// none has been fetched yet.
    /// </summary>
    private int fireAIwaitingTime;
    private float fireAIwaitingTimer;
    private bool isAIReady = false;
    private bool isAIFire = false;
    private bool isAIEquipGun = false;
    private int aiTargetNo;
    private Vector3 aiTargetPosition = Vector3.zero;

    /// <summary>
    /// Degrees per second for the AI's turn toward its target, chosen once per turn. Both at 0
    /// means not yet chosen.
    /// </summary>
    private float aiMoveSpeed = 0f;
    private float aiMoveDelaySpeed = 0f;
    // Use this for initialization
    void Start()
    {
      
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initilaize()
    {
        ResetPlayerItem();
        // Motion blur starts off on the player camera.
        playerCamera.GetComponent<MotionBlur>().enabled = false;
        if (audioListener != null)
        {
            // The audio listener object follows the SFX setting, which defaults to on, so turning
            // sound off disables the whole listener.
            audioListener.SetActive(Prefs.GetBoolean(PrefsKeys.SettingSFX, true));
        }
    }

    public void ResetPlayerItem()
    {
        // Applies the user's stored arm, rifle, scope and bullet indices to the gun controller.
        equipGunController.ChangeArm((int)userInfo.currentArmIndex);
        equipGunController.ChangeRifle((int)userInfo.currentRiffleIndex);
        equipGunController.ChangeScope((int)userInfo.currentScopeIndex);
        equipGunController.ChangeBullet((int)userInfo.currentBulletIndex);
    }


    public void OnTestButton()
    {
        // Plays the intro camera move.
        StartCoroutine(StartDirection());
    }


    /// <summary>
    /// Moves the camera from the start pose to the ready pose over 1.5 seconds. At 0.75 s the blend
    /// factor is 0.5. Vector3.Slerp treats both positions as vectors from the world origin, so the
    /// path curves around it.
    /// </summary>
    public IEnumerator StartDirection()
    {
        float currentPlayTime = 0;
        while (currentPlayTime < 1.5f)
        {
            playerCamera.transform.position = Vector3.Slerp(startPlayerCameraPosition.position, startPlayerReadyPosition.position, currentPlayTime / 1.5f);
            playerCamera.transform.rotation = Quaternion.Slerp(startPlayerCameraPosition.transform.rotation, startPlayerReadyPosition.rotation, currentPlayTime / 1.5f);
            currentPlayTime += Time.deltaTime;
            yield return null;
        }

        // The last loop frame ends below factor 1, so the exact ready pose is set here.
        playerCamera.transform.position = startPlayerReadyPosition.position;
        playerCamera.transform.rotation = startPlayerReadyPosition.rotation;
    }

    /// <summary>
    /// 플레이어 상태 초기화 함수( 게임레이, 게임 오버 이후 )
    /// </summary>
    public void ResetPlayer(int stageTotalBulletCount)
    {
        // Puts the gun in the wait pose, takes the current rotation as the recoil baseline, enters
        // Wait and refills the scope budget before the gun is set up with the stage's bullet
        // count.
        equipGunController.transform.position = waitPosition.transform.position;
        equipGunController.transform.rotation = waitPosition.transform.rotation;
        playerControlRotateValue = transform.rotation;
        playerState = PlayerActionState.Wait;
        remainZoomTime = zoomTime;

        equipGunController.Initialize(stageTotalBulletCount);

        //조준 버튼 켜줘야함
        Common.InGmaeManager.changeWeaponButton.SetActive(true);
        // Asks the left button grid to lay its children out again after a button's visibility
        // changed.
        Common.InGmaeManager.leftButtonsGrid.repositionNow = true;

        // The wind and zoom item buttons are only shown in the three single-player modes.
        if(GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage || GameManager.Instance.gamePlayMode == GamePlayMode.Single_Mode || GameManager.Instance.gamePlayMode == GamePlayMode.Single_Mini)
        {
            Common.InGmaeManager.disableWindUseItemButton.SetActive(true);
            Common.InGmaeManager.zoomUseItemButton.SetActive(true);
        }

        Common.InGmaeManager.RefreshBulletRemainCount();
    }

    public void OnShoot()
    {
        // Tutorial stage 0 in Single_Stage: the shot hint is hidden once the player fires.
        if(Common.mainUserInfo.currentStageIndex == 0)
        {
            if (GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage)
            {
                //tutorial
                Common.InGmaeManager.tutorial_3_Shot_Desc.SetActive(false);
            }
        }

        // Vector3.zero is passed as the hit point here. ForceShoot passes a real one.
        equipGunController.OnShoot(Vector3.zero);
    }

    public void OnContiShoot(bool state)
    {
        isContiShoot = state;
    }

    /// <summary>
    /// Moves the gun to zoomPoint when zooming in, or to equipPosition when zooming out. The Zoom
    /// state guards against a second run while one is moving.
    /// </summary>
    private IEnumerator ZoomScope(bool isZoomIn)
    {
        if (playerState == PlayerActionState.Zoom)
            yield break;

        playerState = PlayerActionState.Zoom;
        Transform endTrans = zoomPoint;
        if (isZoomIn == true)
        {
        }
        else
        {
            endTrans = this.equipPosition;
        }

        // Unity's == on Vector3 and Quaternion allow a small tolerance, so this loop ends once the
        // 20-per-second Lerp has brought the gun close enough.
        while (equipGunController.transform.position != endTrans.position || equipGunController.transform.rotation != endTrans.rotation)
        {
            equipGunController.transform.position = Vector3.Lerp(equipGunController.transform.position, endTrans.position, Time.deltaTime * 20f);
            equipGunController.transform.rotation = Quaternion.Lerp(equipGunController.transform.rotation, endTrans.rotation, Time.deltaTime * 20f);

            // If no drag is holding the gun up, it is parked in the wait pose and the move ends
            // there without a new state.
            if (isMovePlayer == false)
            {
                equipGunController.transform.position = waitPosition.position;
                equipGunController.transform.rotation = waitPosition.rotation;
                equipGunController.gameObject.transform.parent = waitPosition.transform;
                yield break;
            }

            yield return null;
        }

        // Reparents the gun to where it came to rest and picks the matching ready state.
        if (isZoomIn == false)
        {
            equipGunController.gameObject.transform.parent = equipPosition.transform;
            playerState = PlayerActionState.FireReady;
        }
        else
        {
            equipGunController.gameObject.transform.parent = zoomPoint.transform;
            playerState = PlayerActionState.FireZoomReady;
        }
    }

    private void Update()
    {
        // Shows the player camera only while the bullet follow camera is off.
        if (bulletFollowCamera.gameObject.activeInHierarchy)
        {
            playerCamera.gameObject.SetActive(false);
        }
        else
        {
            playerCamera.gameObject.SetActive(true);
        }

        if (isPlayerControl == false)
            return;

        // These are the AI match modes, Multi_1 to Multi_5. The AI acts only when it is
        // not the local turn, the network is not connected, and the AI match has started.
        if(GamePlayMode.Multi_1 <= GameManager.Instance.gamePlayMode && GameManager.Instance.gamePlayMode <= GamePlayMode.Multi_5 && NetworkManager.Instance.isMyTurn == false && !NetworkManager.Instance.isConnected && MultiAIManager.Instance.isMultiAIStart == true)
        {
            // Starts a new AI turn when no wait is set, the timer is at zero and the AI is not
            // ready. The gun may not rise yet. Random.Range with ints excludes the upper bound, so
            // the wait is 6 or 7 seconds and the facing is pitch 3 with yaw -2 or +2.
            if (fireAIwaitingTime == 0 && fireAIwaitingTimer == 0 && !isAIReady)
            {
                isAIEquipGun = false;

                isAIReady = true;
                fireAIwaitingTime = UnityEngine.Random.Range(6, 8);
                float randomYaw = UnityEngine.Random.Range(0, 2) == 0 ? -2f : 2f;
                transform.rotation = Quaternion.Euler(new Vector3(3, randomYaw, 0));
            }

            // The scope budget drains only outside tutorial stage 0, except that Single_Mini and
            // OfflineBattle always drain it.
            if (Common.mainUserInfo.currentStageIndex != 0 || GamePlayMode.Single_Mini == GameManager.Instance.gamePlayMode || GamePlayMode.OfflineBattle == GameManager.Instance.gamePlayMode)
            {
                if (PlayerActionState.FireReady == playerState)
                {
                    remainZoomTime -= Time.deltaTime;
                }
            }

            // The fire request check runs before AIPlay, so AIPlay sees isAIFire on the same
            // frame.
            fireAIwaitingTimer += Time.deltaTime;
            // When the wait runs out, a fire request is raised. touchStartPoz is cleared here so
            // that AIPlay takes its release branch, not the aim branch. The aim is kept for the
            // shot, as the next frame's new turn turns the rival back to a start facing first.
            if(fireAIwaitingTimer > fireAIwaitingTime && isAIReady)
            {
                shootLastHitRotation = this.transform.rotation.eulerAngles;
                isAIReady = false;
                fireAIwaitingTimer = 0;
                touchStartPoz = Vector2.zero;
                isAIFire = true;
                fireAIwaitingTime = 0;
            }

            // AIPlay runs on every frame of the AI branch, including the turn's first frame.
            AIPlay();
         
           // Once 1.5 seconds of the wait have passed, AIPlay may start raising the gun. The timer
           // resets at each fire request, so this gate resets too.
           if(fireAIwaitingTimer > 1.5f)
            {
                isAIEquipGun = true;
            }
        }
        else
        {
            // Holding continuous fire shoots on every ready frame, so the gun controller's own
            // rules limit the rate.
            if (isContiShoot)
            {
                if (PlayerActionState.FireReady == playerState || PlayerActionState.FireZoomReady == playerState)
                {
                    OnShoot();
                }
            }

            // 발사 시 플레이어 조준에 대한 반동 
            if (playerState == PlayerActionState.FireReady && playerControlRotateValue != this.transform.rotation)
            {
                // With defaults of 2 and 0.2, the rate is 10 per second. At 60 fps that closes
                // about 17% of the remaining gap each frame.
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, playerControlRotateValue, Time.deltaTime * recoveryBounce / bounceRemainTime);
            }


            // Same scope drain rule as in the AI branch.
            if (Common.mainUserInfo.currentStageIndex != 0 || GamePlayMode.Single_Mini == GameManager.Instance.gamePlayMode || GamePlayMode.OfflineBattle == GameManager.Instance.gamePlayMode)
            {
                if (PlayerActionState.FireReady == playerState)
                {
                    remainZoomTime -= Time.deltaTime;
                }
            }


            // Mouse y is measured from the bottom, so only a press in the lower half of the screen
            // starts a drag.
            if (Input.GetMouseButtonDown(0) && Input.mousePosition.y < Screen.height * 0.5f)
            {
                isTouchDragStart = true;
                touchStartPoz = Input.mousePosition;
            }
            else if (Input.GetMouseButton(0) && (isTouchDragStart == true) && remainZoomTime > 0f)
            {
                // Equip phase. It runs each held frame until FireReady, and the aim code below
                // also runs during it.
                if (playerState == PlayerActionState.Wait || playerState == PlayerActionState.Equip)
                {
                    // 총기 착용동안 줌 아웃 방지
                    if (playerState == PlayerActionState.Wait)
                    {
                        // Only on the first frame out of Wait: both reload clips get the default
                        // speed plus the user's bonus, the animations start, and the timer resets.
                        equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].speed = equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].speed = Common.reloadDefaultSpeed + userInfo.GetAddReloadSpeed();
                        equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Play();
                        equipGunController.armResourceObject.GetComponent<Animation>().Play("Reload");
                        stateChangeTime = 0f;

                        // tutorial
                        Common.InGmaeManager.SendEquipWeapon();
                    }


                    // Real duration of the motion. A 1.2 s clip at speed 1.5 takes 0.8 s.
                    float reloadAniTime = equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].length / equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].speed;

                    playerState = PlayerActionState.Equip;
                    // The gun blends from the wait pose to the equip pose by elapsed time over
                    // duration. Position uses ease-out and rotation uses ease-in, so position
                    // leads.
                    equipGunController.transform.position = Vector3.Lerp(waitPosition.transform.position, equipPosition.transform.position, EasingCurveCalc.easeOutSine(0, 1, stateChangeTime / reloadAniTime));
                    equipGunController.transform.rotation = Quaternion.Lerp(waitPosition.transform.rotation, equipPosition.transform.rotation, EasingCurveCalc.easeInSine(0, 1, stateChangeTime / reloadAniTime));

                    // Once the clip time has passed, the main player zooms in here. Other players
                    // go straight to ready in the else branch.
                    if (stateChangeTime >= reloadAniTime)
                    {
                        if (Common.InGmaeManager.mainPlayer.isPlayerControl == true || GamePlayMode.OfflineBattle == GameManager.Instance.gamePlayMode)
                        {

                            // The breath sound plays only on the first zoom frame, while the view
                            // is still exactly 60. SetWaitPosition sets it back to 60.
                            if (playerCamera.fieldOfView == 60f)
                            {
                                SoundManager.Instance.PlaySFX("voice_man_breath", 0f, false);
                            }


                            // Eases the view toward 30 at 5 times (1 + reload bonus) per second.
                            // From 60 at 60 fps with no bonus, the first frame gives 57.5. The
                            // Lerp only nears 30, so the switch at 31 ends it.
                            if (playerCamera.fieldOfView >= 31f)
                            {
                                playerCamera.fieldOfView = Mathf.Lerp(playerCamera.fieldOfView, 30f, Time.deltaTime * 5f * (1f + userInfo.GetAddReloadSpeed()));
                            }
                            else
                            {
                                // Zoom is done. The gun snaps to the equip pose and is reparented
                                // there, the state becomes FireReady, and the ready effect, sound
                                // and optional vibration fire once.
                                playerCamera.fieldOfView = 30f;

                                equipGunController.transform.position = equipPosition.transform.position;
                                equipGunController.transform.rotation = equipPosition.transform.rotation;
                                playerState = PlayerActionState.FireReady;
                                equipGunController.gameObject.transform.parent = equipPosition.transform;

                                isMovePlayer = true;

                                // The ready effect is a child of the camera, placed 1.5 below and
                                // 1 ahead of it.
                                var readyEffect = UnityEngine.Object.Instantiate(Common.ResourceLoad("Prefabs/Effect/ReadyEffect", FileType.prefab, true), playerCamera.transform) as GameObject;
                                readyEffect.transform.localPosition = new Vector3(0, -1.5f, 1f);

                                SoundManager.Instance.PlaySFX("std_shotready", 0f, false);

                                // Vibration plays only if the setting is on. It defaults to off.
                                if (Prefs.GetBoolean(PrefsKeys.Vibrate, false))
                                {
                                    Vibration.Vibrate(100);
                                }


                                // On the rival's turn in multi modes, the remaining scope time bar
                                // is kept hidden.
                                if (!NetworkManager.Instance.isMyTurn && (GamePlayMode.Multi_1 <= GameManager.Instance.gamePlayMode && GameManager.Instance.gamePlayMode <= GamePlayMode.Multi_5))
                                {
                                    // 상대방 난사 할 때는 가로 조준선이 표시 안되도록 함
                                    Common.InGmaeManager.remainScopeTimeGameZoomUI.gameObject.SetActive(false);
                                }
                                else
                                {
                                    Common.InGmaeManager.remainScopeTimeGameZoomUI.gameObject.SetActive(true);
                                }

                                Common.InGmaeManager.warringAlertUI.gameObject.SetActive(false);

                                // Tutorial stage 0 in Single_Stage moves from the equip hint to
                                // the aim hint and shows the guide sphere.
                                if (Common.mainUserInfo.currentStageIndex == 0)
                                {
                                    if (GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage)
                                    {
                                        Common.InGmaeManager.stageController.transform.Find("TutorialPointSphere").gameObject.SetActive(true);
                                        Common.InGmaeManager.tutorial_1_EquipRifle_Desc.SetActive(false);
                                        Common.InGmaeManager.tutorial_2_Aim_Desc.SetActive(true);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Not the main player and not OfflineBattle: ready at once, with no
                            // view zoom, alert change or vibration.
                            equipGunController.transform.position = equipPosition.transform.position;
                            equipGunController.transform.rotation = equipPosition.transform.rotation;
                            playerState = PlayerActionState.FireReady;
                            equipGunController.gameObject.transform.parent = equipPosition.transform;

                            isMovePlayer = true;

                            var readyEffect = UnityEngine.Object.Instantiate(Common.ResourceLoad("Prefabs/Effect/ReadyEffect", FileType.prefab, true), playerCamera.transform) as GameObject;
                            readyEffect.transform.localPosition = new Vector3(0, -1.5f, 1f);

                            SoundManager.Instance.PlaySFX("std_shotready", 0f, false);
                        }

                    }
                    else
                    {
                        // The timer only advances while the motion is unfinished.
                        stateChangeTime += Time.deltaTime;
                    }
                }


                // Aim phase. It runs on every held frame, so the pointer's offset keeps turning
                // the aim like a joystick, not a one-time drag.
                Vector2 mousePos = Input.mousePosition;
                float controlBoost = 0f;
                if (Common.mainUserInfo.currentStageIndex != 0 || GamePlayMode.Single_Mini == GameManager.Instance.gamePlayMode || GamePlayMode.OfflineBattle == GameManager.Instance.gamePlayMode)
                {
                    // Below half the budget, the boost is (0.5 - remain/zoomTime) × 50. With
                    // zoomTime 16 and 4 s left, that gives 12.5, so a power of 10 becomes 22.5. It
                    // reaches 25 at 0 s.
                    controlBoost = remainZoomTime < (zoomTime * 0.5f) ? ((0.5f - (remainZoomTime / zoomTime)) * 50f) : 0f;
                }
                else
                {
                    controlBoost = 0f;
                }

                bool isScoreHitPoint = false;
                // Tutorial stage 0 in Single_Stage: a ray up to 50 units from shootPosition checks
                // whether the aim is on a ScoreHitPoint collider whose name contains "10".
                if (Common.mainUserInfo.currentStageIndex == 0)
                {
                    if (GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage)
                    {
                        Debug.DrawRay(shootPosition.position, shootPosition.forward * 50, Color.black, 0.0f, true);
                        RaycastHit hit;
                        if (Physics.Raycast(shootPosition.position, shootPosition.forward * 1.1f, out hit, 50f))
                        {
                            if (hit.collider.gameObject.tag.Contains("ScoreHitPoint") && hit.collider.gameObject.name.Contains("10"))
                            {
                                // On a hit, the hints move to the shot step, the aim is pinned at
                                // pitch -0.1, and this frame's turn is skipped.
                                isScoreHitPoint = true;

                                //tutorial
                                Common.InGmaeManager.tutorial_2_Aim_Desc.SetActive(false);
                                Common.InGmaeManager.tutorial_3_Shot_Desc.SetActive(true);
                                Common.InGmaeManager.stageController.transform.Find("TutorialPointSphere").gameObject.SetActive(false);
                                transform.rotation = Quaternion.Euler(-0.1f, 0, 0);
                            }
                        }
                    }
                }


                // 수평회전 = (수평입력값) * (조작 속도) * (스코프 확대 시) / (스크린 너비) / 2
                float horValue = ((mousePos.x - touchStartPoz.x) * (controlPower + controlBoost) / Screen.width / 2f * Time.deltaTime * 15);

                // 수직회전 = (수직입력값) * (조작 속도) * (스코프 확대 시) / (스크린 높이) / 2
                float verValue = ((mousePos.y - touchStartPoz.y) * (controlPower + controlBoost) / Screen.height / 2f * Time.deltaTime * 15);

                // In the tutorial, a frame already on the 10 ring does not turn, so the pinned aim
                // holds.
                if (isScoreHitPoint == false) Rotation(horValue, verValue);


                // The current aim angles are sent on every held frame.
                Common.InGmaeManager.SendMoveAim(this.transform.rotation.eulerAngles);

                // Marks the gun as held up for ZoomScope. The item, weapon and bullet count UI
                // stay hidden while aiming.
                isMovePlayer = true;

                //조준 버튼 끔
                Common.InGmaeManager.changeWeaponButton.SetActive(false);
                Common.InGmaeManager.disableWindUseItemButton.SetActive(false);
                Common.InGmaeManager.zoomUseItemButton.SetActive(false);
                Common.InGmaeManager.bulletRemainCountGroup.gameObject.SetActive(false);

                Common.InGmaeManager.leftButtonsGrid.repositionNow = true;
            }
            else
            {
                // Release path. It runs when the button comes up, or when the scope budget hits 0
                // while still held.
                if (isTouchDragStart == true)
                {
                    if (remainZoomTime <= 0f || Input.GetMouseButtonUp(0))
                    {
                        // In the tutorial, releasing while the ray hits anything not named with
                        // "10" is ignored and the drag stays active. A ray that hits nothing does
                        // not block it.
                        if (Common.mainUserInfo.currentStageIndex == 0)
                        {
                            if (GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage)
                            {
                                Debug.DrawRay(shootPosition.position, shootPosition.forward * 50, Color.black, 0.0f, true);
                                RaycastHit hit;
                                if (Physics.Raycast(shootPosition.position, shootPosition.forward * 1.1f, out hit, 50f))
                                {
                                    if (!hit.collider.gameObject.name.Contains("10"))
                                    {
                                        return;
                                    }
                                }
                            }
                        }



                        // Enabling the clip at time 0, sampling it, then disabling it poses the
                        // gun model at the reload start without playing it. The arm model gets the
                        // same treatment.
                        equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Stop();
                        equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].time = 0;
                        equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].enabled = true;
                        equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Sample();
                        equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].enabled = false;


                        equipGunController.armResourceObject.GetComponent<Animation>().Stop();
                        equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].time = 0;
                        equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].enabled = true;
                        equipGunController.armResourceObject.GetComponent<Animation>().Sample();
                        equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].enabled = false;


                        // If ready, a shot is fired, then a random kick of up to 1 degree on each
                        // axis is applied through Rotation. The kicked aim becomes the new recoil
                        // baseline and the recorded shot angle.
                        if (playerState == PlayerActionState.FireReady)
                        {
                            Common.InGmaeManager.exitButton.SetActive(false);
                            OnShoot();

                            Rotation(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));

                            shootLastHitRotation = this.transform.rotation.eulerAngles;

                        }
                        else
                        {
                            // If released before ready, the equip is cancelled. The exit button
                            // comes back only when offline and not in an AI match.
                            SetWaitPosition();

                            Common.InGmaeManager.SendEquipWeaponCancel();

                            if(!NetworkManager.Instance.isConnected)
                            {
                                Common.InGmaeManager.exitButton.SetActive(true);
                            }

                            if(MultiAIManager.Instance.isMultiAIStart == true)
                            {
                                Common.InGmaeManager.exitButton.SetActive(false);
                            }
                        }

                        // Clears the drag so the next press starts fresh and continuous fire
                        // stops.
                        touchStartPoz = Vector2.zero;
                        isMovePlayer = false;
                        isContiShoot = false;
                        isTouchDragStart = false;
                    }
                }
            }

            // Space starts continuous fire and ends this frame early, so the key-up check below
            // waits for a later frame.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                isContiShoot = true;
                return;
            }


            if (Input.GetKeyUp(KeyCode.Space))
            {
                isContiShoot = false;
            }
        }
    }

    /// <summary>
    /// Returns the gun to the wait pose under waitPosition. It resets the view to 60, which re-arms
    /// the breath sound, refills the scope budget, enters Wait and restores the buttons. It also
    /// turns off the bullet follow camera, so Update shows playerCamera again, and puts the camera
    /// back at the ready pose.
    /// </summary>
    public void SetWaitPosition()
    {
        equipGunController.transform.position = waitPosition.transform.position;
        equipGunController.transform.rotation = waitPosition.transform.rotation;
        equipGunController.gameObject.transform.parent = waitPosition.transform;

        playerCamera.fieldOfView = 60f;
        remainZoomTime = zoomTime;

        playerState = PlayerActionState.Wait;

        //조준 버튼 켜줘야함
        Common.InGmaeManager.changeWeaponButton.SetActive(true);
        Common.InGmaeManager.leftButtonsGrid.repositionNow = true;

        if (GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage || GameManager.Instance.gamePlayMode == GamePlayMode.Single_Mode || GameManager.Instance.gamePlayMode == GamePlayMode.Single_Mini)
        {
            Common.InGmaeManager.disableWindUseItemButton.SetActive(true);
            Common.InGmaeManager.zoomUseItemButton.SetActive(true);
        }

        bulletFollowCamera.gameObject.SetActive(false);
        Common.InGmaeManager.RefreshBulletRemainCount();

        playerCamera.transform.position = startPlayerReadyPosition.position;
        playerCamera.transform.rotation = startPlayerReadyPosition.rotation;
    }

    /// <summary>
    /// 플레이어 회전 시 회전 값 제한 및 반전
    /// </summary>
    public void Rotation(float hori, float vert)
    {
        // 수평 회전 시 제한값 방지
        Quaternion originRotValue = this.transform.rotation;
        transform.Rotate(Vector3.up, hori);
        float horiClampAngleValue = ClientUtil.ClampAngle(transform.localRotation.y, horiRotMaxValue, -horiRotMaxValue);
        if (horiClampAngleValue == horiRotMaxValue || horiClampAngleValue == -horiRotMaxValue)
        {
            this.transform.rotation = originRotValue;
        }

        // 수직 회전 시 제한값 방지
        originRotValue = this.transform.rotation;
        // A positive vert around the left axis tilts the view up, so dragging up aims higher.
        transform.Rotate(Vector3.left, vert);

        float vertClampAngleValue = ClientUtil.ClampAngle(transform.localRotation.x, vertRotMaxValue, -vertRotMaxValue);
        if (vertClampAngleValue == vertRotMaxValue || vertClampAngleValue == -vertRotMaxValue)
        {
            this.transform.rotation = originRotValue;
        }

        //Z값 고정
        Quaternion rotValue = transform.rotation;
        rotValue.z = 0;
        this.transform.rotation = rotValue;

        playerControlRotateValue = this.transform.rotation;
    }

    /// <summary>
    /// 콤보 체크
    /// </summary>
    public void ComboCalc()
    {
        if (lastComboHitTime + Common.contiComboLimitTime < Time.time)
        {
            comboCount = 0;
        }

        comboCount += 1;
        lastComboHitTime = Time.time;
        Common.InGmaeManager.RefrashComboCount(comboCount, false);
    }

    /// <summary>
    /// 콤보 끊김
    /// </summary>
    public void EndCombo()
    {
        comboCount = 0;
        Common.InGmaeManager.DisComboCount();
    }


    /// <summary>
    /// 강제로 착용 모션 시작
    /// </summary>
    public IEnumerator ForceEquipWeaponDirection()
    {
        if (playerState == PlayerActionState.Equip)
            yield break;
        

        StopForcePlayerRotation();

        equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].speed = equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].speed = Common.reloadDefaultSpeed + userInfo.GetAddReloadSpeed();
        equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Play();
        equipGunController.armResourceObject.GetComponent<Animation>().Play("Reload");
        stateChangeTime = 0f;

        float reloadAniTime = equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].length / equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].speed;
        // Loops one step per frame until the eased motion has run for the clip's duration.
        while (true)
        {
            playerState = PlayerActionState.Equip;
            equipGunController.transform.position = Vector3.Lerp(waitPosition.transform.position, equipPosition.transform.position, EasingCurveCalc.easeOutSine(0, 1, stateChangeTime / reloadAniTime));
            equipGunController.transform.rotation = Quaternion.Lerp(waitPosition.transform.rotation, equipPosition.transform.rotation, EasingCurveCalc.easeInSine(0, 1, stateChangeTime / reloadAniTime));

            if (stateChangeTime >= reloadAniTime)
            {
                equipGunController.transform.position = equipPosition.transform.position;
                equipGunController.transform.rotation = equipPosition.transform.rotation;
                playerState = PlayerActionState.FireReady;
                equipGunController.gameObject.transform.parent = equipPosition.transform;

                isMovePlayer = true;

                var readyEffect = UnityEngine.Object.Instantiate(Common.ResourceLoad("Prefabs/Effect/ReadyEffect", FileType.prefab, true), playerCamera.transform) as GameObject;
                readyEffect.transform.localPosition = new Vector3(0, -1.5f, 1f);

                Common.InGmaeManager.warringAlertUI.gameObject.SetActive(false);
                break;
            }
            else
            {
                stateChangeTime += Time.deltaTime;
            }

            yield return null;
        }
    }

    /// <summary>
    /// 강제로 조준 해제 후 초기화
    /// </summary>
    public void ForceEquipWeaponCancelDirection()
    {
        if (playerState != PlayerActionState.FireReady)
            return;

        StopForcePlayerRotation();

        equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Stop();
        equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].time = 0;
        equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].enabled = true;
        equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Sample();
        equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].enabled = false;


        equipGunController.armResourceObject.GetComponent<Animation>().Stop();
        equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].time = 0;
        equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].enabled = true;
        equipGunController.armResourceObject.GetComponent<Animation>().Sample();
        equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].enabled = false;

        playerState = PlayerActionState.Wait;
        SetWaitPosition();
    }

    /// <summary>
    /// 강제로 발사하기
    /// </summary>
    public void ForceShoot(Vector3 shootSnapRotation, Vector3 hitPosition)
    {
        StopForcePlayerRotation();

        transform.rotation = Quaternion.Euler(shootSnapRotation);
        equipGunController.OnShoot(hitPosition);

        Rotation(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
    }

    /// <summary>
    /// 플레이어 회전 값 강제 동기화
    /// </summary>
    public void ForcePlayerRotation(Vector3 snapRotation)
    {
        forcePlayerRotationValue = snapRotation;

        currentTime = 0f;
        if (deadReckoningPlayerRotCoro == null)
        {
            deadReckoningPlayerRotCoro = StartCoroutine(DeadReckoningPlayerRotation());
        }
    }

    /// <summary>
    /// Handle of the running smoothing coroutine, or null when none runs.
    /// </summary>
    Coroutine deadReckoningPlayerRotCoro;

    Vector3 forcePlayerRotationValue = Vector3.zero;

    /// <summary>
    /// Stopping the coroutine and clearing the handle lets the next ForcePlayerRotation start a
    /// fresh one.
    /// </summary>
    private void StopForcePlayerRotation()
    {
        if (deadReckoningPlayerRotCoro != null)
        {
            StopCoroutine(deadReckoningPlayerRotCoro);
        }

        deadReckoningPlayerRotCoro = null;
    }

    float currentTime;
    /// <summary>
    /// Each frame blends toward the target with t = currentTime / 0.25 × 0.1, which is 0.4 per
    /// second. That gives 0.04 after 0.1 s and reaches 1 at 2.5 s, and Quaternion.Lerp clamps any t
    /// above 1. It loops until StopForcePlayerRotation stops it.
    /// </summary>
    IEnumerator DeadReckoningPlayerRotation()
    {
        while (true)
        {
            yield return null;
            if (deadReckoningPlayerRotCoro != null)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(forcePlayerRotationValue), ((currentTime / 0.25f)*0.1f));
                currentTime += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Follows the touch path without input. With no drag active, it opens a drag at the screen
    /// center. While scope time remains, no fire is requested and equip is allowed, it raises the
    /// gun and aims. On a fire request, or when the budget runs out, it shoots or cancels, then
    /// clears the drag.
    /// </summary>
    private void AIPlay()
    {
        Common.InGmaeManager.exitButton.SetActive(false);
        // 난사 AI
        if (touchStartPoz == Vector2.zero)
        {
            isTouchDragStart = true;
            // The center start point only marks the drag as active. Aim offsets are built from it
            // below.
            touchStartPoz = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        }
        else if ((isTouchDragStart == true) && remainZoomTime > 0f && !isAIFire && isAIEquipGun)
        {
            if (playerState == PlayerActionState.Wait || playerState == PlayerActionState.Equip)
            {
                // 총기 착용동안 줌 아웃 방지
                if (playerState == PlayerActionState.Wait)
                {
                    // Same reload speed setup as the touch path, done only on the first frame out
                    // of Wait.
                    equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].speed = equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].speed = Common.reloadDefaultSpeed + userInfo.GetAddReloadSpeed();
                    equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Play();
                    equipGunController.armResourceObject.GetComponent<Animation>().Play("Reload");
                    stateChangeTime = 0f;
                }
     

                float reloadAniTime = equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].length / equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].speed;

                playerState = PlayerActionState.Equip;
                equipGunController.transform.position = Vector3.Lerp(waitPosition.transform.position, equipPosition.transform.position, EasingCurveCalc.easeOutSine(0, 1, stateChangeTime / reloadAniTime));
                equipGunController.transform.rotation = Quaternion.Lerp(waitPosition.transform.rotation, equipPosition.transform.rotation, EasingCurveCalc.easeInSine(0, 1, stateChangeTime / reloadAniTime));

                if (stateChangeTime >= reloadAniTime)
                {
                    equipGunController.transform.position = equipPosition.transform.position;
                    equipGunController.transform.rotation = equipPosition.transform.rotation;
                    playerState = PlayerActionState.FireReady;
                    equipGunController.gameObject.transform.parent = equipPosition.transform;

                    isMovePlayer = true;

                    var readyEffect = UnityEngine.Object.Instantiate(Common.ResourceLoad("Prefabs/Effect/ReadyEffect", FileType.prefab, true), playerCamera.transform) as GameObject;
                    readyEffect.transform.localPosition = new Vector3(0, -1.5f, 1f);

                    SoundManager.Instance.PlaySFX("std_shotready", 0f, false);
                }
                else
                {
                    stateChangeTime += Time.deltaTime;
                }
            }


            // Aiming begins only once the gun is FireReady.
            if (playerState == PlayerActionState.FireReady)
            {
                // Copied before the drift below, so the offset each frame equals that frame's
                // drift alone.
                Vector2 mousePos = touchStartPoz;

                // A target point is fetched when none is held, or when MultiAIManager's targetNo
                // is not positive.
                if(aiTargetPosition == Vector3.zero || MultiAIManager.Instance.targetNo <= 0)
                {
                    aiTargetPosition = MultiAIManager.Instance.GetAiTargetPosition();
                }

                if(aiTargetNo <= 0)
                {
                    aiTargetNo = MultiAIManager.Instance.GetTargetNo();
                }


                // The target is looked up by its number as a child name under the rival target's
                // core.
                Transform targetTransform = Common.InGmaeManager.stageController.transform.Find("NormalCircleTarget_Rival/TargetCore/" + aiTargetNo.ToString());
                GameObject targetObject = targetTransform != null ? targetTransform.gameObject : null;

                if( targetObject == null)
                {
                    // With no target object, the aim wanders. Each frame the start point shifts by
                    // 5 to 9 pixels, with int Random.Range excluding 10, at a turn factor of 10 to
                    // 14. The signs of the rotation's quaternion x and y choose the horizontal and
                    // vertical directions.
                    float controlBoost = remainZoomTime < (zoomTime * 0.5f) ? ((0.5f - (remainZoomTime / zoomTime)) * 50f) : 0f;


                    float drift = UnityEngine.Random.Range(5, 10);
                    float turnSpeed = UnityEngine.Random.Range(10, 15);

                    if (transform.rotation.x > 0f)
                        touchStartPoz.x -= drift;
                    else
                        touchStartPoz.x += drift;

                    if (transform.rotation.y > 0f)
                        touchStartPoz.y -= drift;
                    else
                        touchStartPoz.y += drift;

                    // 수평회전 = (수평입력값) * (조작 속도) * (스코프 확대 시) / (스크린 너비) / 2
                    float horValue = ((mousePos.x - touchStartPoz.x) * (controlPower + controlBoost) / Screen.width / 2f * Time.deltaTime * turnSpeed);

                    // 수직회전 = (수직입력값) * (조작 속도) * (스코프 확대 시) / (스크린 높이) / 2
                    float verValue = ((mousePos.y - touchStartPoz.y) * (controlPower + controlBoost) / Screen.height / 2f * Time.deltaTime * turnSpeed);

                    Rotation(horValue, verValue);
                }
                else
                {
                    // Speeds are chosen once per turn. A 7 s wait turns slower than a 6 s one, and
                    // target numbers above 10 turn faster. For example, 7 s with target 12 gives
                    // 2.5 and 1.0.
                    if (aiMoveSpeed <= 0 && aiMoveDelaySpeed <= 0)
                    {
                        if (fireAIwaitingTime > 6)
                        {
                            if (aiTargetNo > 10)
                            {
                                aiMoveSpeed = 2.5f;
                                aiMoveDelaySpeed = 1.0f;
                            }
                            else
                            {
                                aiMoveSpeed = 2.0f;
                                aiMoveDelaySpeed = 0.5f;
                            }

                        }
                        else
                        {
                            if (aiTargetNo > 10)
                            {
                                aiMoveSpeed = 2.7f;
                                aiMoveDelaySpeed = 1.2f;
                            }
                            else
                            {
                                aiMoveSpeed = 2.2f;
                                aiMoveDelaySpeed = 0.7f;
                            }
                        }
                    }


                    Debug.Log("====================== fireAIwaitingTime : " + fireAIwaitingTime + " ,aiTargetNo : " + aiTargetNo);
                    Quaternion rotationTo = Quaternion.LookRotation(targetObject.transform.position - transform.position);
                    // Each frame picks one of the two speeds at random, so the average turn rate
                    // is their midpoint, 1.75 degrees per second in that example.
                    float randomSpeed = UnityEngine.Random.Range(0, 2) == 0 ? Time.deltaTime * aiMoveDelaySpeed : Time.deltaTime * aiMoveSpeed;
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, rotationTo, randomSpeed);
                }

                // The weapon and item buttons and the bullet count are hidden on every aiming
                // frame, as in the touch path.
                isMovePlayer = true;
            }

            //조준 버튼 끔
            Common.InGmaeManager.changeWeaponButton.SetActive(false);
            Common.InGmaeManager.disableWindUseItemButton.SetActive(false);
            Common.InGmaeManager.zoomUseItemButton.SetActive(false);
            Common.InGmaeManager.bulletRemainCountGroup.gameObject.SetActive(false);
            Common.InGmaeManager.leftButtonsGrid.repositionNow = true;
        }
        else
        {
            if (isTouchDragStart == true)
            {
                // The fire flag is consumed here, so each request fires once.
                if (remainZoomTime <= 0f || isAIFire)
                {
                    isAIFire = false;



                    equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Stop();
                    equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].time = 0;
                    equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].enabled = true;
                    equipGunController.gunResourceObject.GetComponentInChildren<Animation>().Sample();
                    equipGunController.gunResourceObject.GetComponentInChildren<Animation>()["Reload"].enabled = false;


                    equipGunController.armResourceObject.GetComponent<Animation>().Stop();
                    equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].time = 0;
                    equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].enabled = true;
                    equipGunController.armResourceObject.GetComponent<Animation>().Sample();
                    equipGunController.armResourceObject.GetComponent<Animation>()["Reload"].enabled = false;


                    if (playerState == PlayerActionState.FireReady)
                    {
                        Common.InGmaeManager.exitButton.SetActive(false);
                        // The AI shot uses the aim kept at its fire request and the fetched target
                        // point. The state is then cleared so the next turn fetches a new target.
                        ForceShoot(shootLastHitRotation, aiTargetPosition);
                        aiTargetPosition = Vector3.zero;

                        // After the shot and kick, the kicked aim is recorded. The turn state is
                        // then cleared: the equip gate, target number and speeds reset, and the
                        // facing goes back to a start pose.
                        shootLastHitRotation = this.transform.rotation.eulerAngles;

                        isAIEquipGun = false;
                        aiTargetNo = 0;
                        float randomYaw = UnityEngine.Random.Range(0, 2) == 0 ? -2f : 2f;
                        transform.rotation = Quaternion.Euler(new Vector3(3, randomYaw, 0));
                        aiMoveSpeed = 0;
                        aiMoveDelaySpeed = 0;
                    }
                    else
                    {
                        // If the fire request came before the gun was ready, the AI returns to the
                        // wait pose. The exit button stays hidden while the AI match runs.
                        SetWaitPosition();

                        if (!NetworkManager.Instance.isConnected)
                        {
                            Common.InGmaeManager.exitButton.SetActive(true);
                        }

                        if (MultiAIManager.Instance.isMultiAIStart == true)
                        {
                            Common.InGmaeManager.exitButton.SetActive(false);
                        }
                    }

                    // Clearing touchStartPoz lets the next AIPlay call open a new drag.
                    touchStartPoz = Vector2.zero;
                    isMovePlayer = false;
                    isContiShoot = false;
                    isTouchDragStart = false;
                }
            }
        }
    }
}
