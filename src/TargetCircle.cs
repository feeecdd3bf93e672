using UnityEngine;

/// <summary>
/// Marker of a unit's goal: it follows Target (an attack target), else its unit's destination
/// unless DoNotMoveToUpdate holds it, else it stands at MoveTo.
/// </summary>
public class TargetCircle : MonoBehaviour
{
    public Vector3 MoveTo;
    public bool DoNotMoveToUpdate;
    public Destination UnitDestination;
    public Transform Target;

    void Update()
    {
        if (Target != null) {
            MoveTo = Target.position;
        } else if (!DoNotMoveToUpdate && UnitDestination != null) {
            MoveTo = UnitDestination.TargetPos;
        }
        transform.position = MoveTo;
    }

    public void setColor(Color color)
    {
        GetComponent<Renderer>().material.color = color;
    }

    public void setAlpha(float alpha)
    {
        Color color = GetComponent<Renderer>().material.color;
        color.a = alpha;
        setColor(color);
    }
}
