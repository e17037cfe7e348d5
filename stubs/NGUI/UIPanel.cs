// Stand-in for NGUI's UIPanel (NGUI, not rebuilt): the panel alpha the scripts and tweens set.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp(value, 0f, 1f); }
    }
}
