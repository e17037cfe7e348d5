// Stand-in for NGUI's UIScrollView (NGUI, not rebuilt): where the list is scrolled, as a 0..1 drag amount.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public Vector2 dragAmount;

    public void ResetPosition()
    {
        dragAmount = new Vector2(0f, 0f);
    }

    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragAmount = new Vector2(Mathf.Clamp(x, 0f, 1f), Mathf.Clamp(y, 0f, 1f));
    }
}
