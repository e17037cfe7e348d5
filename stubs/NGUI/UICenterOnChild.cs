// Stand-in for NGUI's UICenterOnChild (NGUI, not rebuilt): nothing reads where the scroll view is centered.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public void CenterOn(Transform target)
    {
    }
}
