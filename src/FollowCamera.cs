/*
 * Moves and turns a camera every physics step to track target. It picks one mode from its flags:
 * an eased offset swing, an eased zoom toward zoomTarget, turning in place, a damped follow, or a
 * fixed viewDist offset. A timed shake runs after the chosen mode, and its jitter is taken off
 * again at the start of the next step.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour { 
    public Transform target;
    public Vector3 viewDist;
    public float positionDamping = 3;
    public float rotationDamping = 100;
    public float zoomTime = 1.0f;
    public bool isZoomView;
    public bool isSlowFollow;
    public bool isStaticMove;
    public Transform zoomTarget;

    private float currentZoomTime;
    private float currentStaticMoveTime;
    private float currentShakeTime = 0;
    private Vector3 shakeOffset;

    public void ResetCamera()
    {
        currentStaticMoveTime = currentZoomTime = 0;
        isSlowFollow = isZoomView = isStaticMove = false;
    }

    void FixedUpdate () {
        //ターゲットがいないバグへの対策
        if(null == target)
            return;

        // The last step's jitter is taken off first, so a shake leaves no offset behind.
        transform.localPosition -= shakeOffset;
        shakeOffset = Vector3.zero;

        if (isStaticMove)
        {
            // Vector3.Lerp clamps its weight, so the offset grows to (-1, 1, 1.5) over 1.5 seconds
            // and then holds; at 0.75 s it is (-0.5, 0.5, 0.75).
            Vector3 currentPos = Vector3.Lerp(Vector3.zero, new Vector3(-1f, 1f, 1.5f), currentStaticMoveTime / 1.5f);
            transform.position = Vector3.Lerp(transform.position, target.transform.position + currentPos, Time.deltaTime * 8);
            transform.LookAt(target.transform);
            currentStaticMoveTime += Time.deltaTime;
        }
        else if (isZoomView)
        {
            // Returning here also skips the shake block, so no jitter is added on this step.
            if(null == zoomTarget)
                return;

            float t = EasingCurveCalc.easeInQuad(0, 1, currentZoomTime / zoomTime);
            transform.position = Vector3.Lerp(transform.position, zoomTarget.TransformPoint(0, 0, -2), t);
            currentZoomTime += Time.deltaTime;
            var wantedRotation = Quaternion.LookRotation(zoomTarget.position - transform.position, target.up);
            // Slerp clamps its weight: with the default damping of 100 and a 0.02 s step the
            // weight is 2, so the rotation lands straight on wantedRotation.
            transform.rotation = Quaternion.Slerp(zoomTarget.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        }
        else if (!isStaticMove && !isSlowFollow)
        {
            var wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        }
        else if (isSlowFollow && null == zoomTarget)
        {
            var wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
            // Subtracting (0, 0, -2) puts the goal 2 units along world +z from the target; each
            // step covers deltaTime times positionDamping of the remaining gap, 0.06 at 0.02 s and
            // the default 3.
            transform.position = Vector3.Lerp(transform.position, target.transform.position - new Vector3(0, 0, -2), Time.deltaTime * positionDamping);

        }
        else
        {
            // Reached only when isSlowFollow is set and zoomTarget is not null.
            transform.position = target.position + viewDist;
            transform.LookAt(target, target.up);
        }

        if(currentShakeTime > 0)
        {
            currentShakeTime -= Time.deltaTime;

            Vector3 pos = new Vector3(Random.Range(-0.1f, 0.1f),
                                      Random.Range(-0.1f, 0.1f),
                                      Random.Range(-0.1f, 0.1f));

            transform.localPosition += pos;
            // Stored so the next step can subtract exactly this jitter.
            shakeOffset = pos;

            transform.LookAt(target.transform.position + pos);
        }
    }

    public void ShakeCamera(float shakeTime)
    {
        currentShakeTime = shakeTime;
    }
}
