/*
 * Controls one target group. It can move objectPivot with iTween along a path built from the
 * children of pathContainer, and it can pause and resume every tweener, iTween and Animator below
 * it. It reacts to a hit by being destroyed or closed, and for random stages it plays Open and
 * Close animator states with a reopen cooldown. The stage controller drives ResetMovePosition,
 * StopMoveTarget, OpenTarget and IsReadyTarget, and TargetBoardBase calls DamagedPostProcess after
 * each hit. reopenTime is the state shared between the hit handling and the readiness check.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetBoardContatiner : MonoBehaviour {


    public GameObject objectPivot;

    public GameObject pathContainer;

    public float moveSpeed =1;

    public iTween.EaseType easeType;

	public iTween.LoopType loopType;

    public bool isLocalMove;

    public bool isOrienttopath;

    public float moveStartDelayTime;

    public bool isWeakTarget;

    public GameObject targetHitEffect;

    public string targetHitSoundName;

    /// <summary>
    /// A value of 0 destroys the container right after a hit, a positive value destroys it after
    /// that many seconds, and the default -1 keeps it.
    /// </summary>
    public float damagedDestroyTime = -1.0f;
    public float aliveDelayTimeForRandomStage = 10.0f;

    public bool isCompleteAutoDestory;

    public Animator animator= null;
    private float reopenTime=0;

    /// <summary>
    /// Path points from the last ResetMovePosition; OnDrawGizmos also draws them.
    /// </summary>
    private List<Transform> pathTrans = new List<Transform>();


    void Awake()
    {
        // Cached so that Start, DamagedPostProcess and the random-stage methods can skip animator
        // work when no Animator is attached.
        this.animator = GetComponent<Animator>();
    }

	// Use this for initialization
	void Start () 
    {
        ResetMovePosition();




        if (null != this.animator)
        {
            this.animator.Play("Ready");
        }
	}


    public void ResetMovePosition()
    {
        // Everything is paused while the path is rebuilt and resumed at the end, so calling this
        // also restarts any motion the stage had paused.
        StopMoveTarget(true);

        if (null != this.pathContainer)
        {
            pathTrans.Clear();

            // Points follow hierarchy order, so the sibling order under pathContainer sets the
            // route.
            foreach (Transform child in pathContainer.transform.GetComponentsInChildren<Transform>())
            {
                //차일드를 다 넣으니 부모까지 들어옴
                if(pathContainer.transform != child)
                pathTrans.Add(child);


            }
            if (0 < pathTrans.Count)
            {

                // An existing iTween on the pivot is removed so the new move does not run
                // alongside the old one.
                if (null != this.objectPivot.GetComponent<iTween>())
                {
                    Destroy(this.objectPivot.GetComponent<iTween>());

                }

                this.objectPivot.transform.position = pathTrans[0].position;


                // The pivot starts at the first point. "speed" makes the duration follow the path
                // length, and OnCompletePath on this object runs when the path finishes.
                iTween.MoveTo(objectPivot, 
                    iTween.Hash("path", pathTrans.ToArray(),
                                          "speed", moveSpeed,
                                          "loopType", loopType,
                                          "easetype", easeType,
                                          "islocal",isLocalMove,
                                          "delay",moveStartDelayTime,
                                          "orienttopath",isOrienttopath,
                                          "oncomplete","OnCompletePath",
                                          "oncompletetarget",gameObject)
                                          );

            }
        }


        StopMoveTarget(false);
    }

    void OnDrawGizmos()
    {
        if(pathTrans.ToArray() != null)
        { 

        iTween.DrawPath(pathTrans.ToArray());
        }
    }
    

    /// <summary>
    /// 타겟및 인형이 움직이는 기믹을 중지
    /// </summary>
    /// <param name="isStop">현재 상태 정지..재시작을 위해서는 false</param>
    public void StopMoveTarget(bool isStop)
    {
        
        // Four passes reuse this list: UITweener enabled flags, TweenPosition enabled flags,
        // iTween pause or resume, and Animator speed. Each pass takes this object if it has the
        // component, plus the children FMUtil.GetAllChilds finds. An object listed twice just gets
        // the same setting twice.
        var uiTweners = new List<GameObject>();

        if ( 0 != gameObject.GetComponents<UITweener>().Length)
        {
            foreach (UITweener item in gameObject.GetComponents<UITweener>())
            {
                uiTweners.Add(item.gameObject);
            }
        }


        Assets.Scripts.Util.FMUtil.GetAllChilds(ref uiTweners, gameObject, typeof(UITweener));




        var tweenerObjects = uiTweners.ToArray();

        for (int i = 0; i < tweenerObjects.Length; i++)
        {
            tweenerObjects[i].GetComponent<UITweener>().enabled = (isStop) ? false : true;
        }
        uiTweners.Clear();


        if (0 != gameObject.GetComponents<TweenPosition>().Length)
        {
            foreach (UITweener item in gameObject.GetComponents<TweenPosition>())
            {
                uiTweners.Add(item.gameObject);
            }
        }

        Assets.Scripts.Util.FMUtil.GetAllChilds(ref uiTweners, gameObject, typeof(TweenPosition));


        var tweenPositionObjects = uiTweners.ToArray();

        for (int i = 0; i < tweenPositionObjects.Length; i++)
        {
            tweenPositionObjects[i].GetComponent<TweenPosition>().enabled = (isStop) ? false : true;
        }
        uiTweners.Clear();



        if ( 0 != gameObject.GetComponents<iTween>().Length)
        {
            foreach (iTween item in gameObject.GetComponents<iTween>())
            {
                uiTweners.Add(item.gameObject);
            }
        }

        Assets.Scripts.Util.FMUtil.GetAllChilds(ref uiTweners, gameObject, typeof(iTween));

        var iTweens = uiTweners.ToArray();

        for (int i = 0; i < iTweens.Length; i++)
        {

            if (false == isStop)
                iTween.Resume(iTweens[i]);
            else
                iTween.Pause(iTweens[i]);
        }
        uiTweners.Clear();

        if(null != gameObject.GetComponent<Animator>())
        { 
            uiTweners.Add(gameObject);
        }
        Assets.Scripts.Util.FMUtil.GetAllChilds(ref uiTweners, gameObject, typeof(Animator));

        var animators = uiTweners.ToArray();

        for (int i = 0; i < animators.Length; i++)
        {
            // Resuming sets speed 1, replacing any other animator speed.
            animators[i].GetComponent<Animator>().speed = (isStop) ? 0 : 1;
        }

    }

    public void DamagedPostProcess()
    {
        // Destruction follows damagedDestroyTime, and the animator part below still runs in the
        // same call.
        if (0 == damagedDestroyTime)
        {
            Destroy(this.gameObject);
        }
        else if (-1 < damagedDestroyTime)
        {
            Destroy(this.gameObject, damagedDestroyTime);
        }

        if (null != this.animator)
        {
            // Starts the reopen cooldown, 10 s by default: a hit at time 30 keeps IsReadyTarget
            // false until 40.
            reopenTime = Time.time + aliveDelayTimeForRandomStage;
            this.animator.Play("Close");

            // Sets speed 1 so Close plays even when the board was paused with speed 0, but only
            // once the state info already reports Close.
            if (this.animator.GetCurrentAnimatorStateInfo(0).IsName("Close"))
                this.animator.speed = 1.0f;
        }

    }

    //Callback
    public void OnCompletePath()
    {
        // The container destroys itself at the end of the path only when isCompleteAutoDestory is
        // set.
        if(isCompleteAutoDestory)
        { 
            Destroy(this.gameObject);
        }
    }

    //랜덤스테이지에서쓰는 애니메이션 컨트롤러용 타겟
    public bool OpenTarget()
    {
        if (null != this.animator)
        {
            this.animator.Play("Open");
        }

        // Always reports true, with or without an animator.
        return true;
    }
    public void CloseTarget()
    {
        if (null != this.animator)
        {
            this.animator.Play("Close");
        }
    }
    public bool IsReadyTarget()
    {
        if (null != this.animator)
        {
            // A target is not ready while in the Open state or during the cooldown; without an
            // animator it is always ready.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Open") || Time.time < reopenTime)
            {
                return false;
            }
        }

        return true;
    }
}
