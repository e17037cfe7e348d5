using UnityEngine;

/// <summary>
/// Gun controller that adds nothing to the base class yet.
/// </summary>
public class SniperGunController : GunBaseController
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
