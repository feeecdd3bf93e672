using UnityEngine;

/// <summary>
/// Marks a unit as a homing missile: it steers through its Destination to the target it is given,
/// and Unit gives a target-less missile the nearest ship.
/// </summary>
public class MissileUnit : MonoBehaviour
{
    public void setTarget(Transform target)
    {
        Unit unit = GetComponent<Unit>();
        unit.AttackTarget = target;
        unit.destination.TargetObject = target;
    }
}
