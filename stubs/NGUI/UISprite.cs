// Stand-in for NGUI's UISprite (NGUI, not rebuilt): the atlas sprite name and fill amount the scripts set.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;

    internal override string Describe()
    {
        return "sprite " + name + ": " + spriteName;
    }
}
