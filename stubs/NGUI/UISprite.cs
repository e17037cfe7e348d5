// Stand-in for NGUI's UISprite (NGUI, not rebuilt): the atlas sprite name the scripts set.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    public string spriteName;

    internal override string Describe()
    {
        return "sprite " + name + ": " + spriteName;
    }
}
