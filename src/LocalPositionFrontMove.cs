/*
 * Slides the object along its starting forward direction by frontMoveValue units over
 * frontMoveSpendTime seconds, easing the blend weight, and then stops moving it.
 */
using UnityEngine;

public class LocalPositionFrontMove : MonoBehaviour {

    public float frontMoveSpendTime = 0.5f;
    public float frontMoveValue;

    private float currentPlayTime;
    private Vector3 targetPosition;
    private Vector3 startPosition;

    void Awake()
    {
    }

	void Start () {

        startPosition = this.gameObject.transform.position;

        targetPosition = startPosition + this.gameObject.transform.forward.normalized * frontMoveValue;
	}
	
	void Update () {
	
        // Once elapsed time passes frontMoveSpendTime, the object stays where the last step put
        // it.
        if(currentPlayTime > frontMoveSpendTime)
            return;

        transform.position = Vector3.Lerp(startPosition, 
                                          targetPosition, 
                                          EasingCurveCalc.easeInCubic(0, frontMoveSpendTime, currentPlayTime / frontMoveSpendTime));

        currentPlayTime += Time.deltaTime;
	}
}
