// Stand-in for NGUI's UIGrid: lays its children out in cells, row by row (or column by column),
// in the chosen sort order.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool animateSmoothly;
    public bool hideInactive = true;
    public bool repositionNow;

    public Comparison<Transform> onCustomSort;

    /// <summary>The children to lay out, in sort order.</summary>
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform child in transform)
        {
            // activeSelf keeps the children of an inactive grid; NGUI tests activeInHierarchy,
            // which drops them.
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        switch (sorting)
        {
            case Sorting.Alphabetic:
                list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
                break;
            case Sorting.Horizontal:
                list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
                break;
            case Sorting.Vertical:
                list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
                break;
            case Sorting.Custom:
                if (onCustomSort != null)
                {
                    list.Sort(onCustomSort);
                }
                break;
        }
        return list;
    }

    public void AddChild(Transform trans)
    {
        trans.parent = transform;
        Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        var list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            int x = arrangement == Arrangement.Horizontal ? cell : line;
            int y = arrangement == Arrangement.Horizontal ? line : cell;
            var z = list[i].localPosition.z;
            // animateSmoothly is ignored: children jump to their cells, where NGUI springs them
            // there while playing.
            list[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, z);
        }
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }
}
