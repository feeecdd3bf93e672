using UnityEngine;

/// <summary>
/// Keeps a beam's up axis on its Target while IsTrace is set.
/// </summary>
public class TargetTracer : MonoBehaviour
{
    public bool IsTrace;
    public Transform Target;

    void Update()
    {
        if (IsTrace && Target != null) {
            float angle = AttributeUtil.getAngle(transform.position, Target.position) - 90f;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
}
