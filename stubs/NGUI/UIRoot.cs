// Stand-in for NGUI's UIRoot (NGUI, not rebuilt): the fit settings the scripts set for the screen shape.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public bool fitWidth = false;
    public bool fitHeight = true;
}
