// Stand-in for NGUI's UITexture (NGUI, not rebuilt): the texture the scripts set.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;

    internal override string Describe()
    {
        return "texture " + name;
    }
}
