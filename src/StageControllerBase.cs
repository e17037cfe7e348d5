/*
 * Holds a stage's score, step, remaining time and end state, and decides when the stage ends.
 * Initialize resets these from Common.nowStageData. LogicUpdate then runs as a per-frame coroutine
 * that counts the time down and, in random stages, spawns new targets or opens fixed ones at
 * apearDelayTime intervals. Subclasses override CheckNextTarget and GoNextTarget for stages that
 * step through stageTarget_Group, and the pause and reset helpers reach every
 * TargetBoardContatiner below this object.
 */
using UnityEngine;
using System.Collections;

public class StageControllerBase : MonoBehaviour {

    public StageData stageData;

    public StageEndState stageEndState;

    public int currentScore;

    public int currentStep;

    public float nextTargetWaitSec;
    public float waringRemainTime = 10.0f;

    public TargetBoardBase[] stageTarget_Group;

    public float remainTime;

    public bool isTimeOut;

    public bool isCheckNoTarget;

    public bool isRemainTimeStop;

    public float apearDelayTime = 1.0f;

    public int randomMaxCount = 5;

    public bool isRandomStage;

    public float minDist;
    public float maxDist;
    public float randomWidth = 1.0f;

    public GameObject randomTargetResource;

    public GameObject[] randomFixTargetResources;



    public virtual bool CheckNextTarget()
    {
        return false;
    }

    public virtual IEnumerator GoNextTarget()
    {
        yield return null;
    }

    void Awake()
    {
    
    }

    /// <summary>
    /// Score thresholds come from Common.nowStageData, not from the stageData field. After a
    /// timeout, only a forced check gets past the first test, and Single_Mode never ends here. The
    /// checks run in order: out of bullets or timed out, then score at or above score2, then (in
    /// non-random stages only) no TargetBoardContatiner left. In the first and last cases the
    /// result depends on score0: with score0 at 100, running out of bullets with currentScore 80
    /// gives Fail, while 100 or more gives Success.
    /// </summary>
    public virtual bool CheckEndGame(bool isForceCheck = false)
    {
        if ( (true == isTimeOut && false == isForceCheck) || GamePlayMode.Single_Mode== GameManager.Instance.gamePlayMode)
            return false;

        if (Common.InGmaeManager.mainPlayer.equipGunController.remainBulletCount <= 0 || true == isTimeOut )
        {
            if (Common.nowStageData.score0 > currentScore)
            { 
                stageEndState = StageEndState.Fail;
            }
            else
            {
                stageEndState = StageEndState.Success;
            }
            return true;
        }


        if (currentScore >= Common.nowStageData.score2)
        {
            stageEndState = StageEndState.Success;
            return true;
        }


        if (false == isRandomStage && null == this.gameObject.GetComponentInChildren<TargetBoardContatiner>())
        {
            if (Common.nowStageData.score0 > currentScore)
            {
                stageEndState = StageEndState.Fail;
            }
            else
            {
                stageEndState = StageEndState.Success;
            }
            return true;
        }

        



        return false;
    }



    public void Initialize()
    {
        stageEndState = StageEndState.NotYet;
        currentScore = 0;
        currentStep = 0;
        // remainTime restarts at the stage's limitTime; with a limitTime of 0, LogicUpdate never
        // counts it down.
        remainTime = Common.nowStageData.limitTime;
    }

    public IEnumerator ReadyGame()
    {
        currentStep = 0;

        yield return null;
    }


    private float nextAppearTime = 0;
    private int nowRandomIndex = 0;

    public void ResetTargetBoardMovePosition()
    {
        this.ResetTargetBoardMovePosition(transform);
    }

    /// <summary>
    /// Walks the whole hierarchy depth first, so nested containers and the children of containers
    /// are reset too.
    /// </summary>
    private void ResetTargetBoardMovePosition(Transform rootTrans)
    {
        foreach (Transform child in rootTrans)
        {
            var container = child.GetComponent<TargetBoardContatiner>();
            if (container != null)
            {
                container.ResetMovePosition();
               
            }
            ResetTargetBoardMovePosition(child);
        }
    }

    public IEnumerator LogicUpdate()
    {
        while (true)
        {
            // Ends the coroutine for stage index 0 in Single_Stage mode, so that stage gets no
            // countdown or spawning from here.
            if (Common.mainUserInfo.currentStageIndex == 0 && GameManager.Instance.gamePlayMode == GamePlayMode.Single_Stage)
                yield break;

            if (StageEndState.NotYet == this.stageEndState)
            {
                // The countdown runs only for a nonzero limitTime while not stopped. isTimeOut is
                // recomputed each frame, so raising remainTime again clears it.
                if (0 != Common.nowStageData.limitTime && true != isRemainTimeStop)
                {
                    remainTime -= Time.deltaTime;
                    if (remainTime <= 0)
                        isTimeOut = true;
                    else
                        isTimeOut = false;
                }



                // While the flow is outside Wait and Start, the spawn time is kept ahead of now and
                // pushed forward each frame, holding spawning back, fixed targets too.
                if (Common.InGmaeManager.gameFlowState != InGameFlowState.Wait && Common.InGmaeManager.gameFlowState != InGameFlowState.Start)
                {
                    nextAppearTime = Mathf.Max(nextAppearTime, Time.time) + Time.deltaTime;
                }
                else if (isRandomStage && randomFixTargetResources.Length == 0 && gameObject.GetComponentsInChildren<TargetBoardBase>().Length < randomMaxCount)
                {
                    // This branch runs only when no fixed targets are set and the active
                    // TargetBoardBase objects below this one number fewer than randomMaxCount;
                    // nextAppearTime keeps spawns apearDelayTime apart.
                    if (nextAppearTime < Time.time)
                    {
                        Vector3 spawnPosition;

                        // The spawn point is in world space: x within ±randomWidth/2, y at 0 and z
                        // between minDist and maxDist. With randomWidth 4, x falls between -2 and
                        // 2.
                        spawnPosition.x = UnityEngine.Random.Range((randomWidth / 2)*-1, (randomWidth / 2));
                        spawnPosition.y = 0;
                        spawnPosition.z = UnityEngine.Random.Range(minDist, maxDist);

                        Instantiate(randomTargetResource, spawnPosition, Quaternion.identity, this.transform);

                        nextAppearTime = Time.time + apearDelayTime;
                    }

                }

                // Fixed targets share the same nextAppearTime, so opening one also delays the next
                // opening.
                if (isRandomStage && randomFixTargetResources != null && nextAppearTime < Time.time)
                {

                    var readyTargets = new System.Collections.Generic.List<GameObject>();

                    for (int i = 0; i < randomFixTargetResources.Length; i++)
                    {
                        if (randomFixTargetResources[i].GetComponent<TargetBoardContatiner>().IsReadyTarget())
                        {
                            readyTargets.Add(randomFixTargetResources[i]);
                        }
                    }


                    // Opens one random ready target only while the targets that are not ready
                    // number fewer than randomMaxCount. With 8 fixed targets of which 5 are ready,
                    // 3 are busy, so one more opens when randomMaxCount is 5.
                    if(readyTargets.Count>0 && randomFixTargetResources.Length - readyTargets.Count < randomMaxCount)
                    { 
                        readyTargets[UnityEngine.Random.Range(0, readyTargets.Count)].GetComponent<TargetBoardContatiner>().OpenTarget();


                        nextAppearTime = Time.time + apearDelayTime;
                    }
                }
           }

            yield return null;
        }

    }


    /// <summary>
    /// Pauses (true) or resumes (false) the tweens, iTweens and animators of every container that
    /// FMUtil.GetAllChilds finds below this object.
    /// </summary>
    public void AllStopMoveTarget(bool isStop)
    {
        var allTargets = new System.Collections.Generic.List<GameObject>();

        Assets.Scripts.Util.FMUtil.GetAllChilds(ref allTargets, gameObject, typeof(TargetBoardContatiner));

        for (int i = 0; i < allTargets.Count; i++)
        {
            allTargets[i].GetComponent<TargetBoardContatiner>().StopMoveTarget(isStop);
        }
    }


}
