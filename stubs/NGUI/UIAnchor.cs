// Stand-in for NGUI's UIAnchor (NGUI, not rebuilt): the pixel offset the scripts set for tall screens.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}
