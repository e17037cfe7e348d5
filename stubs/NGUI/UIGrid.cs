// Stand-in for NGUI's UIGrid (NGUI, not rebuilt): lays out its active children in cells, maxPerLine to a row.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    // As in NGUI the child stays in the hierarchy; the others are laid out without it.
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t))
        {
            return false;
        }
        Layout(list);
        return true;
    }

    public virtual void Reposition()
    {
        Layout(GetChildList());
    }

    void Layout(List<Transform> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(cellWidth * x, -cellHeight * y, list[i].localPosition.z);
        }
    }
}
