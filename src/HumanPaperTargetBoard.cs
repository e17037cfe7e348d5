/*
 * Target board that slides from startPosition to destPosition when it appears, firing the Spawn,
 * SpawnComplete and Destroy animator triggers along the way.
 */
using UnityEngine;
using System.Collections;

public class HumanPaperTargetBoard : TargetBoardBase {

    public Vector3 startPosition = Vector3.zero;
    public Vector3 destPosition;


    public float moveSpeed;

    void Awake()
    {
        // Snaps to the start point before base.Awake records the scale baseline; calling
        // base.Awake here is what still sets that baseline.
        transform.position = startPosition;
        base.Awake();
    }

    // Use this for initialization
    void Start () {
        base.Start();


    }
	
	
	public override IEnumerator AppearTargetBoard()
	{
        this.gameObject.transform.position = startPosition;

        this.gameObject.GetComponent<Animator>().SetTrigger("Spawn");


        // Lerping by deltaTime*moveSpeed moves a fixed share of the remaining distance each frame.
        // At moveSpeed 5 and 60 frames per second, that is about 8% per frame, so the loop stops
        // within 0.1 units and the rest is snapped.
        while (0.1f < Vector3.Distance(destPosition, transform.position))
        {
            transform.position = Vector3.Lerp(transform.position, destPosition, Time.deltaTime * moveSpeed);

            yield return null;
        }

        transform.position = destPosition;

        this.gameObject.GetComponent<Animator>().SetTrigger("SpawnComplete");

        yield return new WaitForSeconds(0.5f);
	}

	public override IEnumerator DisappearTargetBoard()
	{
        this.gameObject.GetComponent<Animator>().SetTrigger("Destroy");

        yield return null;
	}

    public override void OnDamagedTarget()
    {
    }
}
