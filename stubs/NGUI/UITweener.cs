// Stand-in for NGUI's UITweener (NGUI, not rebuilt): plays from -> to over duration on game time, forward or in reverse.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float mFactor = 0f;
    float mSign = 1f;

    void Update()
    {
        mFactor = Mathf.Clamp(mFactor + (duration > 0f ? Time.deltaTime / duration : 1f) * mSign, 0f, 1f);
        OnUpdate(mFactor);
        if (mSign > 0f ? mFactor >= 1f : mFactor <= 0f)
        {
            enabled = false;
        }
    }

    public void PlayForward()
    {
        mSign = 1f;
        enabled = true;
    }

    public void PlayReverse()
    {
        mSign = -1f;
        enabled = true;
    }

    // Back to the start of the current direction.
    public void ResetToBeginning()
    {
        mFactor = mSign < 0f ? 1f : 0f;
        OnUpdate(mFactor);
    }

    protected abstract void OnUpdate(float factor);
}
