// Stand-in for NGUI's UICenterOnChild (NGUI, not rebuilt): which child the scroll view is centered on.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        centeredObject = target != null ? target.gameObject : null;
    }
}
