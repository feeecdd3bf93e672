/// <summary>
/// Describes a movement destination: either a followed Transform or a fixed position, with an
/// optional offset, a keep-distance and a destination angle, set through the setTarget overloads
/// and read with getTargetPos.
/// </summary>
public class DestinationTarget
{
    public bool IsTargetObject;

    public UnityEngine.Transform Target;

    public UnityEngine.Vector3 TargetPos = new UnityEngine.Vector3(0, 0, 0);

    public float KeepDistance;

    public UnityEngine.Vector3 Offset = new UnityEngine.Vector3(0, 0, 0);

    public bool HasOffset;

    public float DestAngle = 1000;

    /// <summary>
    /// Only the target and flags change; TargetPos and Offset keep earlier values, and Offset is
    /// ignored while HasOffset is false.
    /// </summary>
    public void setTarget(UnityEngine.Transform target)
    {
        Target = target;
        IsTargetObject = true;
        HasOffset = false;
    }

    public void setTarget(UnityEngine.Transform target, UnityEngine.Vector3 offset)
    {
        Target = target;
        IsTargetObject = true;
        Offset = new UnityEngine.Vector3(offset.x, offset.y, offset.z);
        HasOffset = true;
    }

    public void setTarget(UnityEngine.Vector3 targetPos)
    {
        TargetPos = targetPos;
        IsTargetObject = false;
        Target = null;
        HasOffset = false;
    }

    public void setTarget(DestinationTarget target)
    {
        if (target != null)
        {
            Target = target.Target;
            TargetPos = target.TargetPos;
            KeepDistance = target.KeepDistance;
            IsTargetObject = target.IsTargetObject;
            HasOffset = target.HasOffset;
            Offset = target.Offset;
            DestAngle = target.DestAngle;
        }
        else {
            // A null source clears only Target; IsTargetObject and the other fields stay, so
            // getTargetPos then returns the last cached TargetPos.
            Target = null;
        }

    }

    /// <summary>
    /// Yields Continue once, then Success, without changing any field.
    /// </summary>
    public System.Collections.Generic.IEnumerator<React.NodeResult> setFollowTargetToAttacker()
    {
        yield return React.NodeResult.Continue;
        yield return React.NodeResult.Success;
    }

    public UnityEngine.Vector3 getTargetPos()
    {
        if (IsTargetObject && Target != null)
        {
            // Caching here means that after a followed Transform is destroyed, which Unity treats
            // as null, its last known position is still returned.
            TargetPos = Target.position;
        }

        if (HasOffset)
        {
            return TargetPos + Offset;
        }

        return TargetPos;
    }

    /// <summary>
    /// Compares only Target, TargetPos and KeepDistance; Offset, HasOffset and DestAngle are
    /// ignored.
    /// </summary>
    public bool IsSame(DestinationTarget target)
    {
        if (Target == target.Target && TargetPos == target.TargetPos && KeepDistance == target.KeepDistance)
        {
            return true;
        }
        else {
            return false;
        }
    }
}
