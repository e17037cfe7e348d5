/*
 * Sets the render queue of this object's material and of its direct children's materials to
 * rQueue, once at Start. Grandchildren are untouched, and if this object has no renderer the
 * children are skipped too.
 */
using UnityEngine;

public class RenderFrontThanNGUI : MonoBehaviour {

	[SerializeField]
	int rQueue = 4000;

	// Use this for initialization
	void Start () 
	{
		if(null == GetComponent<Renderer>() || null == GetComponent<Renderer>().material)
			return;

		GetComponent<Renderer>().material.renderQueue = rQueue;
		
		Transform tr = transform;
		for(int loop = 0; loop < tr.childCount; ++loop)
		{
			if(null != tr.GetChild(loop).gameObject.GetComponent<Renderer>())
				tr.GetChild(loop).gameObject.GetComponent<Renderer>().material.renderQueue = rQueue;
		}
	}
}
