// Stand-in for NGUI's UIWidget (NGUI, not rebuilt): the color, alpha and size the scripts set and read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = Mathf.Clamp(value, 0f, 1f); }
    }
}
