using Assets.Scripts.Util;
using UnityEngine;

/// <summary>
/// NGUI helpers: click wiring, colours and tween replays.
/// </summary>
public static class UIHelper
{
    /// <summary>
    /// Adds target.methodName(param) to the button's onClick list.
    /// </summary>
    public static void AddOnClickEventForNGUI(MonoBehaviour target, UIButton button, string methodName, GameObject param)
    {
        EventDelegate onClick = new EventDelegate(target, methodName);
        onClick.parameters[0].obj = param;
        EventDelegate.Add(button.onClick, onClick);
    }

    public static Color ColorPercentFromBinary(int r, int g, int b, int a)
    {
        return FMUtil.ColorPercentFromBinary(r, g, b, a);
    }

    /// <summary>
    /// Replays the tweeners on target (and its active children when includeChildren) from the start.
    /// </summary>
    public static void ResetForwardTweener(GameObject target, bool includeChildren = false)
    {
        foreach (UITweener tweener in includeChildren ? target.GetComponentsInChildren<UITweener>() : target.GetComponents<UITweener>())
        {
            tweener.PlayForward();
            tweener.ResetToBeginning();
        }
    }

    /// <summary>
    /// Plays the tweeners on target backwards from their end.
    /// </summary>
    public static void ResetReverseTweener(GameObject target)
    {
        foreach (UITweener tweener in target.GetComponents<UITweener>())
        {
            tweener.PlayReverse();
            tweener.ResetToBeginning();
        }
    }
}
