// Stand-in for NGUI's UIBasicSprite (NGUI, not rebuilt): the fill amount shared by sprites and textures.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
    }
}
