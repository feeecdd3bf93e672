// Stand-in for NGUI: UITable, UIGrid and UICenterOnChild lay out and centre the active children.
using System.Collections.Generic;
using UnityEngine;

// One row, left to right, of cells sized by each child's widget (times its scale).
public class UITable : MonoBehaviour
{
    public bool repositionNow;

    void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        float x = 0f;
        foreach (Transform t in NGUITools.ActiveChildren(transform))
        {
            UIWidget w = t.GetComponentInChildren<UIWidget>();
            float cw = w != null ? w.width * t.localScale.x : 0f, ch = w != null ? w.height * t.localScale.y : 0f;
            t.localPosition = new Vector3(x + cw * 0.5f, -ch * 0.5f, t.localPosition.z);
            x += cw;
        }
    }
}

// Children on one line, cellWidth apart, left to right.
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow;

    void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        List<Transform> children = NGUITools.ActiveChildren(transform);
        for (int i = 0; i < children.Count; i++)
            children[i].localPosition = new Vector3(i * cellWidth, 0f, children[i].localPosition.z);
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
