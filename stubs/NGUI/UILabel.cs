// Stand-in for NGUI's UILabel (NGUI, not rebuilt): the text the scripts set and read.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    internal override string Describe()
    {
        return "label " + name + ": " + mText;
    }
}
