using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds the views' objects in code: named children with their components and NGUI buttons
/// wired the way the inspector wires them.
/// </summary>
public static class Ui
{
    /// <summary>A prefab at that path: an object named as its file, filled by build.</summary>
    public static void Prefab(string path, Action<Transform> build)
    {
        Host.AddPrefab(path, () =>
        {
            GameObject go = new GameObject(Path.GetFileName(path));
            build(go.transform);
            return go;
        });
    }

    public static GameObject Node(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Node(parent, name, active).AddComponent<T>();
    }

    public static UILabel Label(Transform parent, string name, bool active = true)
    {
        return Add<UILabel>(parent, name, active);
    }

    public static UISprite Sprite(Transform parent, string name, bool active = true)
    {
        return Add<UISprite>(parent, name, active);
    }

    public static UITexture Texture(Transform parent, string name)
    {
        return Add<UITexture>(parent, name);
    }

    /// <summary>A button calling target.method(); passSelf hands the button's object as the argument.</summary>
    public static UIButton Button(Transform parent, string name, MonoBehaviour target, string method, bool passSelf = false, bool active = true)
    {
        return Wire(Node(parent, name, active).transform, target, method, passSelf);
    }

    /// <summary>Makes that object a button calling target.method().</summary>
    public static UIButton Wire(Component host, MonoBehaviour target, string method, bool passSelf = false)
    {
        UIButton button = host.gameObject.AddComponent<UIButton>();
        EventDelegate del = new EventDelegate(target, method);
        if (passSelf)
        {
            del.parameters[0].obj = button.gameObject;
        }
        button.onClick.Add(del);
        return button;
    }

    /// <summary>A scroll view holding a grid, as NGUI's lists are laid out.</summary>
    public static UIGrid List(Transform parent, string name, out UIScrollView scrollView)
    {
        scrollView = Add<UIScrollView>(parent, name);
        return Add<UIGrid>(scrollView.transform, "Grid");
    }
}
