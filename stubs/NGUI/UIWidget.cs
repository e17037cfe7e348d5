// Stand-in for NGUI's UIWidget (NGUI, not rebuilt): the color, alpha and width the scripts set and read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}
