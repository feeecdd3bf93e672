using UnityEngine;

/// <summary>
/// A ship that can serve under a FlagShip. While ParentShip is set, its Destination follows the
/// flagship and RelativePos is its slot in the flagship's heading frame.
/// </summary>
public class UnderShip : MonoBehaviour
{
    public Transform ParentShip;
    public bool NeedAlign;
    public Unit unit;

    private Transform mFleetCircle;

    public Vector3 RelativePos
    {
        get { return unit.destination.OffsetWithAngle; }
    }

    void Awake()
    {
        unit = GetComponent<Unit>();
    }

    void FixedUpdate()
    {
        // Aligning sends the ship back to its slot after a setMove.
        if (NeedAlign && ParentShip != null) {
            unit.destination.TargetObject = ParentShip;
            NeedAlign = false;
        }
        // The fleet ring belongs to a ship serving under a flagship: it goes once ParentShip is gone.
        if (ParentShip == null) {
            hideFleetCircle();
        }
    }

    public void setMove(Vector3 pos)
    {
        unit.destination.TargetObject = null;
        unit.destination.TargetPos = pos;
    }

    public void showFleetCircle()
    {
        if (mFleetCircle != null) {
            return;
        }
        mFleetCircle = Instantiate(Refs.Instance.FleetCircle, transform.position, Quaternion.identity);
        mFleetCircle.parent = transform;
    }

    public void hideFleetCircle()
    {
        if (mFleetCircle != null) {
            Destroy(mFleetCircle.gameObject);
        }
    }
}
