using UnityEngine;

/// <summary>
/// Adds no behaviour of its own and forwards Start and Update to the base gun controller.
/// </summary>
public class AssertGunController : GunBaseController
{

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

}
