/*
 * Target board whose appear and disappear steps only fire the animator's Spawn and Destroy
 * triggers and then wait one frame.
 */
using UnityEngine;
using System.Collections;

public class HumanTargetBoard : TargetBoardBase {

	void Start () {
		base.Start();
	}

    public override IEnumerator AppearTargetBoard()
    {
        this.gameObject.GetComponent<Animator>().SetTrigger("Spawn");

        yield return null;
	}

	public override IEnumerator DisappearTargetBoard()
	{
        this.gameObject.GetComponent<Animator>().SetTrigger("Destroy");

        yield return null;
	}
}
