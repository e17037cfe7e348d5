// Stand-in for NGUI's UIPanel (NGUI, not rebuilt): the panel alpha the scripts set.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}
