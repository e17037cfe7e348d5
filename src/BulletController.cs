/*
 * Moves a fired bullet in fixed steps, follows it with a FollowCamera and finds what it hits by
 * raycasts. It spawns holes, effects and sounds, then reports the score to Common.InGmaeManager.
 * ShotBullet must be called first: it stores direction, power, wind and the target point, places
 * the camera and switches the game state to FlyBullet. FixedUpdate compares lastHitPosition with
 * the (6,0,0) sentinel to pick a path. ForceFlyBulletFixedUpdate steers straight to a given point,
 * while the free path adds accumulated wind and can pass through weak boards. Both paths end the
 * same way: the bullet stops, its model is hidden, Time.timeScale is reset and the object is
 * destroyed after 1.8 seconds.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public bool lastBullet = false;
    /// <summary>
    /// (6,0,0) is the sentinel for no fixed target and selects the free-flight path in FixedUpdate.
    /// Any other value sends each step to ForceFlyBulletFixedUpdate.
    /// </summary>
    public Vector3 lastHitPosition = new Vector3(6f, 0f, 0f);
    public Vector3 startPoition = Vector3.zero;
    public float windSubRate = 0f;
    public bool isReachedToTarget = false;
    public Vector3 flyForwardDir = Vector3.zero;
    public Vector3 windDir = Vector3.zero;
    public GameObject bulletObject = null;
    public GameObject beforeHitObject = null;

    public Vector3 hittedPosition = Vector3.zero;
    public Vector3 beforePosition = Vector3.zero;

    public float currentFlyTime = 0.0f;

    public float bulletFlyTime = 2.0f;

    private bool isFlyPlaySound = false;

    private float bulletPower = 0f;

    //========================================================
    // Camera related
    public FollowCamera bulletFollowCamera = null;

    //========================================================
    int addScore = -1;
    /// <summary>
    /// Wind displacement that grows by windDir on every step and is added to the position on every
    /// step, so the sideways drift speeds up over the flight.
    /// </summary>
    Vector3 accWindDirPower = Vector3.zero;

    //========================================================
    float currentDirTime = 0.0f;

    void Awake()
    {
    }

    /// <summary>
    /// bulletFollowCamera must be assigned before this call, because it is positioned here. Calling
    /// it again resets the wind drift and the fly sound flag, but not isReachedToTarget, addScore
    /// or currentFlyTime.
    /// </summary>
    public void ShotBullet(Vector3 flyForwardDir, float bulletPower, Vector3 windDir, bool lastBullet, Vector3 lastHitPosition)
    {
        this.flyForwardDir = flyForwardDir;
        this.windDir = windDir;
        this.accWindDirPower = Vector3.zero;
        this.lastBullet = lastBullet;

        this.bulletPower = bulletPower;

        // Because of this offset, a caller passing Vector3.zero gets exactly the sentinel and the
        // free path. Passing (0,0,10) stores (6,0,10), the point the forced path moves toward.
        this.lastHitPosition = lastHitPosition + new Vector3(6f, 0f, 0f);

        isFlyPlaySound = false;

        if (lastBullet)
        {
            bulletFollowCamera.transform.position = transform.position + new Vector3(-0.5f, 0.5f, -0.5f);
        }
        else
        {
            bulletFollowCamera.transform.position = transform.position + new Vector3(-1.0f, 0.0f, 0.0f);
        }

        bulletFollowCamera.ResetCamera();

        beforePosition = startPoition = transform.position;

        bulletFollowCamera.target = this.transform;
        bulletFollowCamera.transform.LookAt(this.transform);

        StartCoroutine(Common.InGmaeManager.SetGameState(InGameFlowState.FlyBullet));
    }

    /// <summary>
    /// On the forced path the bullet goes straight to lastHitPosition without wind, and on arrival
    /// one raycast of 1 unit decides what was hit. Once isReachedToTarget is set, every later call
    /// returns at once, so currentFlyTime stops growing.
    /// </summary>
    void ForceFlyBulletFixedUpdate()
    {
        float moveTargetDist = Vector3.Distance(transform.position, startPoition);



        if (!isReachedToTarget)
        {

            // For the first 2 units from startPoition the bullet creeps. A last bullet on a stage
            // with limitTime 0 moves at 0.05 times flyForwardDir per second of step time; any
            // other shot is scaled by Common.flyAdjustValue.
            if (moveTargetDist < 2.0f)
            {
                // low speed start point
                if (lastBullet && Common.nowStageData.limitTime == 0)
                {
                    transform.position += flyForwardDir * Time.deltaTime * 0.05f;

                }
                else
                {
                    transform.position += flyForwardDir * Time.deltaTime * Common.flyAdjustValue;
                }
            }
            else
            {
                if (!isFlyPlaySound)
                {
                    isFlyPlaySound = true;
                    SoundManager.Instance.PlaySFX("std_ingame_flybullet");
                }

                // A higher timeScale makes fixed steps run more often per real second. For
                // example, bulletPower 0.8 gives 1 + 0.8 × 1.25 = 2.0, which is twice normal
                // speed.
                Time.timeScale = 1.0f + bulletPower * 1.25f;
                // MoveTowards never passes lastHitPosition, so the z test below is met on the step
                // that lands exactly on the target or earlier.
                transform.position = Vector3.MoveTowards(transform.position, lastHitPosition, Time.deltaTime * 20.0f * Common.flyAdjustValue);
            }
        }
        else
        {
            return;
        }

        bulletFollowCamera.gameObject.SetActive(true);

        // Beyond 3 units the camera switches to slow follow; closer in it stays static.
        if (moveTargetDist > 3.0f)
        {
            bulletFollowCamera.isStaticMove = false;
            bulletFollowCamera.isSlowFollow = true;

        }
        else
        {
            bulletFollowCamera.isStaticMove = true;
        }

        // Arrival is judged on z alone with a 0.01 margin. The ray starts 0.01 behind the bullet
        // so that a surface at the target point still falls within its 1 unit length.
        if (transform.position.z >= lastHitPosition.z - 0.01f)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position - new Vector3(0f, 0f, 0.01f), transform.forward, out hit, 1.0f))
            {

                beforeHitObject = hit.collider.gameObject;
                hittedPosition = lastHitPosition;

                if (hit.collider.gameObject.tag.Contains("ScoreHitPoint"))
                {
                    Common.InGmaeManager.mainPlayer.bulletFollowCamera.ShakeCamera(0.1f);
                    TargetBoardContatiner targetBoard = ClientUtil.FindParentsByType<TargetBoardContatiner>(hit.collider.gameObject.transform);

                    // addScore starts at -1 so a miss reports -1; a hit, even of value zero, resets
                    // it to 0 before the collider's numeric name is added.
                    if (addScore == -1 && int.Parse(hit.collider.gameObject.name) >= 0)
                    {
                        addScore = 0;
                    }
                    addScore += int.Parse(hit.collider.gameObject.name);

                    GameObject bulletHole = Instantiate(Common.ResourceLoad("Prefabs/BulletHole/default_bullethole_" + Random.Range(0, 5),
                        FileType.prefab), hit.point, Quaternion.identity, hit.collider.gameObject.transform.parent) as GameObject;


                    if (null == targetBoard || targetBoard.targetHitEffect == null)
                    {
                        Instantiate(Common.ResourceLoad("Prefabs/Effect/BulletHit_Brick", FileType.prefab), hit.point - new Vector3(0f, 0f, 0.3f), Quaternion.Euler(new Vector3(0f, 180f, 0f)));
                    }
                    else
                    {
                        Instantiate(targetBoard.targetHitEffect, hit.point - new Vector3(0f, 0f, 0.3f), Quaternion.Euler(new Vector3(0f, 180f, 0f)));
                    }


                    if (null == targetBoard || targetBoard.targetHitSoundName == null || targetBoard.targetHitSoundName.Length == 0)
                    {
                        SoundManager.Instance.PlaySFX("std_target_default");
                    }
                    else
                    {
                        SoundManager.Instance.PlaySFX(targetBoard.targetHitSoundName);
                    }



                    hit.collider.gameObject.transform.GetComponentInParent<TargetBoardBase>().DamagedTarget(addScore);
                    bulletHole.transform.localScale *= hit.collider.gameObject.transform.GetComponentInParent<TargetBoardBase>().bulletHoleScale;

                    if (null != targetBoard)
                    {
                        bulletFollowCamera.isZoomView = true;
                        bulletFollowCamera.zoomTarget = this.transform;
                    }
                }
                else
                {
                    beforeHitObject = null;

                    bulletFollowCamera.isZoomView = false;
                    bulletFollowCamera.isSlowFollow = false;

                }


            }

            // This runs whether or not the ray found anything. On a first flight with no
            // ScoreHitPoint hit, addScore is still -1, and that is what ReachedBullet receives.
            isReachedToTarget = true;
            bulletObject.SetActive(false);

            Time.timeScale = 1f;

            // The rigidbody is made kinematic with zero velocity so that physics does not move the
            // bullet during the 1.8 seconds before it is destroyed.
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            Destroy(gameObject, 1.8f);
            Common.InGmaeManager.ReachedBullet(addScore, gameObject);

        }

        currentFlyTime += Time.deltaTime;

    }

    void FixedUpdate()
    {
        // Without a camera the bullet never moves. Time.deltaTime here is the fixed step, because
        // this runs in FixedUpdate.
        if (bulletFollowCamera == null)
        {
            return;
        }

        //==========================================================
        // Force fly bullet
        if (lastHitPosition != new Vector3(6f, 0f, 0f))
        {
            // The forced path replaces the free path for this step, and the return keeps the two
            // from both moving the bullet.
            ForceFlyBulletFixedUpdate();

            return;
        }

        //==========================================================

        float rayLength = -1f;


        float moveTargetDist = Vector3.Distance(transform.position, startPoition);

        if (!isReachedToTarget)
        {


            // Inside 2 units rayLength stays -1. A distance can never be at most -1, so the loop
            // processes no hit until the bullet leaves this zone.
            if (moveTargetDist < 2.0f)
            {
                // low speed start point
                if (lastBullet && Common.nowStageData.limitTime == 0)
                {
                    if (!isFlyPlaySound)
                    {
                        isFlyPlaySound = true;
                        SoundManager.Instance.PlaySFX("std_ingame_Lastflybullet");
                    }
                    // The last bullet on a stage with limitTime 0 starts in slow motion at 0.7,
                    // with its own sound.
                    Time.timeScale = 0.7f;

                    transform.position += flyForwardDir * Time.deltaTime * 0.05f;

                }
                else
                {
                    Time.timeScale = 1f;
                    transform.position += flyForwardDir * Time.deltaTime * Common.flyAdjustValue;
                }
            }
            else
            {
                if (!isFlyPlaySound)
                {
                    isFlyPlaySound = true;
                    SoundManager.Instance.PlaySFX("std_ingame_flybullet");
                }
                Time.timeScale = 1.0f + bulletPower * 1.25f;

                beforePosition = transform.position;
                transform.position += flyForwardDir * Time.deltaTime * Common.flyAdjustValue;

                // Each step adds windDir × step time × Common.windPowerAdjustValue to the drift,
                // then moves by the whole drift. With an increment of 0.02, the steps drift 0.02,
                // 0.04 and 0.06, for 0.12 after three steps.
                accWindDirPower += windDir * Time.deltaTime * Common.windPowerAdjustValue;

                transform.position += accWindDirPower;

                // The ray covers exactly this step's travel, forward movement plus wind.
                rayLength = Vector3.Distance(beforePosition, transform.position);
            }
        }
        else
        {
            return;
        }

        bulletFollowCamera.gameObject.SetActive(true);

        if (moveTargetDist > 3.0f)
        {
            bulletFollowCamera.isStaticMove = false;
            bulletFollowCamera.isSlowFollow = true;

        }
        else
        {
            bulletFollowCamera.isStaticMove = true;
        }


        RaycastHit hit;
        Vector3 distVector = Vector3.zero;
        TargetBoardContatiner beforeTargetBoard = null;
        int goldScore = 0;
        bool isWeak = false;
        bool isFinished = false;
        //Debug Raycast
        Debug.DrawRay(transform.position, transform.forward, Color.green);
        beforeHitObject = null;
        // Casts along transform.forward from the new position. A non-weak board, a ScoreHitPoint
        // without a board or any untagged collider finishes the flight. A weak board moves the ray
        // origin and casts again. Breaking without isFinished leaves the bullet flying on the next
        // step.
        while (true)
        {
            // The loop stops when nothing is hit, when the target was already reached, or when the
            // ray origin has moved further than rayLength from the bullet.
            if (Physics.Raycast(transform.position + distVector, transform.forward, out hit, rayLength) && !isReachedToTarget && Vector3.Distance(transform.position, (transform.position + distVector)) <= rayLength)
            {
                // beforeHitObject is cleared at the start of each step, so only a repeat of the
                // same collider within this step ends the loop here.
                if (beforeHitObject != hit.collider.gameObject)
                {
                    beforeHitObject = hit.collider.gameObject;
                    isWeak = false;

                    // While connected, the hit point replaces lastHitPosition; a step that ends
                    // past weak boards only puts the sentinel back, so the bullet flies on.
                    if (NetworkManager.Instance.isConnected)
                    {
                        lastHitPosition = hit.point;
                    }

                    if (hit.collider.gameObject.tag.Contains("ScoreHitPoint"))
                    {
                        if (Prefs.GetBoolean(PrefsKeys.Vibrate))
                        {
                            Vibration.Vibrate(50);
                        }

                        Common.InGmaeManager.mainPlayer.bulletFollowCamera.ShakeCamera(0.1f);
                        TargetBoardContatiner targetBoard = ClientUtil.FindParentsByType<TargetBoardContatiner>(hit.collider.gameObject.transform);


                        if (null != targetBoard && targetBoard.isWeakTarget)
                        {

                            // A second hit on the same weak board in this step stops the loop
                            // unfinished, instead of scoring that board twice.
                            if (targetBoard == beforeTargetBoard)
                                break;
                        }

                        beforeTargetBoard = targetBoard;

                        if (null != targetBoard)
                        {
                            isWeak = targetBoard.isWeakTarget;
                        }

                        // A zero-value hit also resets addScore from -1, as on the forced path.
                        if (addScore == -1 && int.Parse(hit.collider.gameObject.name) >= 0)
                        {
                            addScore = 0;
                        }

                        // Collider names must parse as integers. Normal layers add the value to
                        // addScore. A collider on BonusGold or BonusCash sets goldScore instead,
                        // so a later bonus hit in the same step replaces an earlier one.
                        int curScore = int.Parse(hit.collider.gameObject.name);

                        //nomal Target & bonus Target
                        if (LayerMask.NameToLayer("BonusGold") != hit.collider.gameObject.layer && LayerMask.NameToLayer("BonusCash") != hit.collider.gameObject.layer)
                        {
                            // Example: a weak board named 5 and then a solid board named 10 in one
                            // step take addScore through -1, 0, 5 and 15, and ReachedBullet gets
                            // 15.
                            addScore += curScore;
                        }
                        else
                        {
                            goldScore = curScore;
                        }

                        GameObject bulletHole = Instantiate(Common.ResourceLoad("Prefabs/BulletHole/default_bullethole_" + Random.Range(0, 5),
                            FileType.prefab), hit.point, Quaternion.identity, hit.collider.gameObject.transform.parent) as GameObject;

                        hittedPosition = hit.point;

                        if (null == targetBoard || targetBoard.targetHitEffect == null)
                        {
                            Instantiate(Common.ResourceLoad("Prefabs/Effect/BulletHit_Brick", FileType.prefab), hit.point - new Vector3(0f, 0f, 0.3f), Quaternion.Euler(new Vector3(0f, 180f, 0f)));
                        }
                        else
                        {
                            Instantiate(targetBoard.targetHitEffect, hit.point - new Vector3(0f, 0f, 0.3f), Quaternion.Euler(new Vector3(0f, 180f, 0f)));
                        }

                        if (null == targetBoard || targetBoard.targetHitSoundName == null || targetBoard.targetHitSoundName.Length == 0)
                        {
                            SoundManager.Instance.PlaySFX("std_target_default");
                        }
                        else
                        {
                            SoundManager.Instance.PlaySFX(targetBoard.targetHitSoundName);
                        }

                        // DamagedTarget receives the running addScore, not this collider's own
                        // value, so the second board in the example above gets 15.
                        hit.collider.gameObject.transform.GetComponentInParent<TargetBoardBase>().DamagedTarget(addScore);
                        bulletHole.transform.localScale *= hit.collider.gameObject.transform.GetComponentInParent<TargetBoardBase>().bulletHoleScale;

                        if (null != targetBoard)
                        {
                            if (!isWeak)
                            {
                                bulletFollowCamera.isZoomView = true;
                                bulletFollowCamera.zoomTarget = this.transform;
                                isFinished = true;
                                break;
                            }

                            // A weak board lets the bullet pass. The next cast starts from the hit
                            // transform's position, and the loop ends once that origin lies more
                            // than rayLength from the bullet.
                            distVector = hit.transform.position - transform.position;
                        }
                        else
                        {
                            isFinished = true;
                            break;
                        }
                    }
                    else
                    {
                        // Any collider not tagged ScoreHitPoint stops the bullet without adding
                        // score and turns the zoom view off.
                        beforeHitObject = null;

                        bulletFollowCamera.isZoomView = false;
                        bulletFollowCamera.isSlowFollow = false;

                        isFinished = true;
                        break;
                    }
                }
                else
                    break;
            }
            else
                break;
        }

        // This is the same ending as the forced path, except that goldScore is also passed to
        // ReachedBullet.
        if (isFinished)
        {
            isReachedToTarget = true;
            bulletObject.SetActive(false);

            Time.timeScale = 1f;

            GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            Destroy(gameObject, 1.8f);
            Common.InGmaeManager.ReachedBullet(addScore, gameObject, goldScore);
        }
        else
        {
            lastHitPosition = new Vector3(6f, 0f, 0f);
        }

        currentDirTime += Time.deltaTime;
    }

    void OnDestroy()
    {
    }



}
