// Stand-in for NGUI's UIGrid (NGUI, not rebuilt): lays out its active children in a row of cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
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
        return GetChildList()[index];
    }

    // As in NGUI the child stays in the hierarchy; the others are laid out without it.
    public void RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        list.Remove(t);
        Layout(list);
    }

    public void Reposition()
    {
        Layout(GetChildList());
    }

    void Layout(List<Transform> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localPosition = new Vector3(cellWidth * i, 0f, list[i].localPosition.z);
        }
    }
}
