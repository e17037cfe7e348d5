// Stand-in for NGUI's UIProgressBar (NGUI, not rebuilt): the value and background widget the scripts use.
using System.Globalization;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget backgroundWidget;
    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp(value, 0f, 1f); }
    }

    internal override string Describe()
    {
        return "bar " + name + ": " + mValue.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
