using UnityEngine;

/// <summary>
/// Drives the unit toward Destination.TargetPos each FixedUpdate. Speeds are in units per second,
/// RotateSpeed in radians per second. TowardAngle is the heading of transform.up in
/// AttributeUtil.getAngle degrees.
/// </summary>
[AddComponentMenu("StarRaid/Movement")]
public class Movement : MonoBehaviour
{
    // FowardMove sails along the heading while turning to the destination.
    public enum MOVE
    {
        FowardMove
    }

    public float MoveSpeed;
    public float RotateSpeed;
    public float Acceleration;
    public float Deceleration;
    public MOVE CurrentMove = MOVE.FowardMove;
    public bool IsStuned;
    public float TowardAngle;

    private float mSpeed;
    private Unit mUnit;

    void Awake()
    {
        mUnit = GetComponent<Unit>();
        TowardAngle = AttributeUtil.getAngle(Vector3.zero, transform.up);
    }

    void FixedUpdate()
    {
        if (IsStuned || mUnit.IsHalt) {
            mSpeed = 0f;
            return;
        }

        float dt = Time.fixedDeltaTime;
        Destination dest = mUnit.destination;
        Vector3 pos = transform.position;
        float distance = Vector2.Distance(dest.TargetPos, pos);
        float goalAngle = dest.UseLookAngle ? dest.LookAngle : TowardAngle;
        float goalSpeed = 0f;

        if (distance > dest.DistanceTolerance) {
            goalAngle = AttributeUtil.getAngle(pos, dest.TargetPos);
            // Never faster than allows stopping on the spot with Deceleration; slows while the
            // destination is off the bow and stops to turn when it is abeam.
            goalSpeed = Mathf.Min(MoveSpeed, Mathf.Sqrt(2f * Deceleration * distance))
                * Mathf.Max(0f, Mathf.Cos(deltaAngle(TowardAngle, goalAngle) * Mathf.Deg2Rad));
        }

        if (distance <= dest.DistanceTolerance) {
            mSpeed = 0f;
        } else if (mSpeed < goalSpeed) {
            mSpeed = Mathf.Min(goalSpeed, mSpeed + Acceleration * dt);
        } else {
            mSpeed = Mathf.Max(goalSpeed, mSpeed - Deceleration * dt);
        }

        float turn = deltaAngle(TowardAngle, goalAngle);
        float maxTurn = RotateSpeed * 180f / Mathf.PI * dt;
        if (turn != 0f) {
            TowardAngle = Mathf.Repeat(TowardAngle + Mathf.Clamp(turn, -maxTurn, maxTurn), 360f);
            transform.rotation = Quaternion.AngleAxis(TowardAngle - 90f, Vector3.forward);
        }

        float step = mSpeed * dt;
        if (step <= 0f) {
            return;
        }
        if (step >= distance) {
            setPosition(new Vector3(dest.TargetPos.x, dest.TargetPos.y, pos.z));
            return;
        }
        Vector3 dir = transform.up;
        dir.z = 0f;
        transform.position = pos + dir.normalized * step;
    }

    // Signed shortest turn from one heading to another, in (-180, 180].
    float deltaAngle(float from, float to)
    {
        float delta = Mathf.Repeat(to - from, 360f);
        return delta > 180f ? delta - 360f : delta;
    }

    public void setPosition(Vector3 pos)
    {
        transform.position = pos;
        mSpeed = 0f;
    }

    public void setMoveType(int type)
    {
        CurrentMove = (MOVE)type;
    }
}
