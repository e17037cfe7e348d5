// Stand-in for NGUI's UIButton (NGUI, not rebuilt): runs its onClick list when clicked while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    // The button's own sprite shows the normal sprite.
    public string normalSprite
    {
        set { GetComponent<UISprite>().spriteName = value; }
    }

    // A click reaches the object as SendMessage("OnClick"), as from NGUI's UICamera.
    void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }

    internal override string Describe()
    {
        return enabled ? "button " + name : null;
    }
}
