// Stand-in for NGUI: UITable, UIGrid and UICenterOnChild lay out and centre the active children.
using System.Collections.Generic;
using UnityEngine;

// Cells sized by each child's widget (times its scale) plus padding on each side, left to right then
// downwards, a new row after `columns` cells (0: one row); Alphabetic sorts the children by name first.
public class UITable : MonoBehaviour
{
    public enum Sorting { None, Alphabetic }
    public int columns;
    public Vector2 padding;
    public Sorting sorting;
    public bool repositionNow;

    void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        List<Transform> children = NGUITools.ActiveChildren(transform);
        if (sorting == Sorting.Alphabetic) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        float x = 0f, y = 0f, rowHeight = 0f;
        for (int i = 0; i < children.Count; i++)
        {
            Transform t = children[i];
            UIWidget w = t.GetComponentInChildren<UIWidget>();
            float cw = w != null ? w.width * t.localScale.x : 0f, ch = w != null ? w.height * t.localScale.y : 0f;
            t.localPosition = new Vector3(x + padding.x + cw * 0.5f, -(y + padding.y + ch * 0.5f), t.localPosition.z);
            x += cw + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, ch + padding.y * 2f);
            if (columns > 0 && (i + 1) % columns == 0) { x = 0f; y += rowHeight; rowHeight = 0f; }
        }
    }
}

// Children on a grid of cellWidth x cellHeight, left to right, a new line after maxPerLine (0: one line).
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f, cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;

    void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        List<Transform> children = NGUITools.ActiveChildren(transform);
        for (int i = 0; i < children.Count; i++)
        {
            int col = maxPerLine > 0 ? i % maxPerLine : i, line = maxPerLine > 0 ? i / maxPerLine : 0;
            children[i].localPosition = new Vector3(col * cellWidth, -line * cellHeight, children[i].localPosition.z);
        }
    }
}

// Moves this object so the chosen child sits at the parent's origin (the view's centre).
public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        Vector3 centre = transform.parent != null ? transform.parent.position : Vector3.zero;
        Vector3 shift = centre - target.position;
        transform.position += new Vector3(shift.x, shift.y, 0f);
        centeredObject = target.gameObject;
    }
}
