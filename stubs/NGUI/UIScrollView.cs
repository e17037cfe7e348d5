// Stand-in for NGUI's UIScrollView (NGUI, not rebuilt): nothing reads where the list is scrolled.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
    }
}
