using UnityEngine;

/// <summary>
/// A line from a unit to its marker, redrawn each frame; hidden while either end is gone.
/// </summary>
public class TraceLine : MonoBehaviour
{
    Transform mFrom;
    Transform mTo;
    LineRenderer mLine;

    void Awake()
    {
        mLine = GetComponent<LineRenderer>();
        mLine.positionCount = 2;
    }

    public void set(Transform from, Transform to)
    {
        mFrom = from;
        mTo = to;
        LateUpdate();
    }

    void LateUpdate()
    {
        mLine.enabled = mFrom != null && mTo != null;
        if (mLine.enabled) {
            mLine.SetPosition(0, mFrom.position);
            mLine.SetPosition(1, mTo.position);
        }
    }

    public void setColor(Color color)
    {
        mLine.startColor = color;
        mLine.endColor = color;
    }

    public void setAlpha(float alpha)
    {
        Color color = mLine.startColor;
        color.a = alpha;
        setColor(color);
    }
}
