/*
 * Lets a ship lead a group of follower units, and keeps a static registry of every enabled
 * FlagShip that can be searched by an index handed out in Start. Each follower's Transform sits in
 * UnderCommandUnitList, and its formation offset sits at the same index in
 * UnderCommandUnitRelativePos. Awake pre-fills the offset list, so it must run before any follower
 * is added. Offsets are stored in the fleet's own frame: they are rotated by the inverse of (look
 * angle − 90°) about z when recorded, and rotated back when followers are moved.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlagShip : MonoBehaviour 
{
    /// <summary>
    /// Shared counter that Start copies and then increments, so flagships get indices in the order
    /// their Start runs.
    /// </summary>
    private static uint GlobalFlagShipIndex = 0;

    private static List<FlagShip> FlagShipList = new List<FlagShip>();

    /// <summary>
    /// Linear search over enabled flagships only, since OnDisable removes them from the list;
    /// returns null when no index matches.
    /// </summary>
    public static FlagShip getFlagShipByIndex(uint flagShipIndex)
    {
        for (int i = 0; i < FlagShipList.Count; i++)
        {
            if (FlagShipList[i].FlagShipIndex == flagShipIndex)
            {
                return FlagShipList[i];
            }
        }

        return null;
    }
    
    // so actually Flagship just a normal ship, but it can have some follower

    [HideInInspector]
    public uint FlagShipIndex;

    public bool IsMoving;

    public List<Transform> UnderCommandUnitList = new List<Transform>();
    /// <summary>
    /// Read by list position, so entry i is the offset of UnderCommandUnitList[i].
    /// </summary>
    public List<Vector3> UnderCommandUnitRelativePos = new List<Vector3>();

    public Transform CombatCircle;

    public Unit mUnit;
    public GroupButton mGroupButton;
    private GroupTouchPanel mGroupTouchPanel;

    public int MaxUnderShipCount = 50;

    void Awake()
    {
        mUnit = GetComponent<Unit>();
        mGroupTouchPanel = GetComponent<GroupTouchPanel>();

        // Makes one offset slot per allowed follower, which is why the cap in
        // addUnderCommandUnitSpecificPos keeps IndexOf inside this list. Sine and cosine take two
        // independent random angles, so each component lies in [-3, 3] and the point is not bound
        // to a circle.
        for (int i = 0; i < MaxUnderShipCount; i++)
        {
            float rx = Mathf.Sin(Random.Range(0.0f, Mathf.PI * 2.0f));
            float ry = Mathf.Cos(Random.Range(0.0f, Mathf.PI * 2.0f));
            UnderCommandUnitRelativePos.Add(new Vector3(rx * 3f, ry * 3f, 0f));
        }
    }

    public void Start() 
    {
        float scale = 1.0f;

        Transform hull = transform.Find("hull");
        
        if (hull != null)
        {
            // The fleet circle is sized to 2.5 times the hull renderer's world width; without a
            // "hull" child it keeps scale 1.
            scale = hull.GetComponent<Renderer>().bounds.size.x * 2.5f;
        }

        // Needs Refs.Instance to exist by Start; the circle is parented so it travels with the
        // ship.
        Transform refCircle = Instantiate(Refs.Instance.FleetCircle, transform.position, Quaternion.identity);
        refCircle.transform.parent = transform;
        refCircle.transform.localScale = new Vector3(scale, scale, 1.0f);

        FlagShipIndex = GlobalFlagShipIndex;
        GlobalFlagShipIndex++;
    }

    void OnDestroy()
    {
        removeAllUnderCommandUnit();
    }

    public void OnEnable()
    {
        FlagShipList.Add(this);
    }

    public void OnDisable()
    {
        FlagShipList.Remove(this);
    }
    
    public void showRange(Color color)
    {
        CombatCircle = Instantiate(Refs.Instance.Circle, transform.position, Quaternion.identity);
        CombatCircle.transform.parent = transform;
        
        CombatCircle.GetComponent<Circle>().xradius = mUnit.search.SeekRange;
        CombatCircle.GetComponent<Circle>().yradius = mUnit.search.SeekRange;
        // The circle begins fully transparent, and the iTween call fades it to the given colour
        // over 0.5 s. The tween is named "showCircle" so hideRange can stop it by name.
        CombatCircle.GetComponent<Circle>().LineColor = new Color(color.r, color.g, color.b, 0.0f);
        CombatCircle.GetComponent<Renderer>().material.SetColor("_Color", new Color(color.r, color.g, color.b, 0.0f));

        iTween.ColorTo(CombatCircle.gameObject, iTween.Hash("color", color, "easeType", "linear", "loopType", "none", "time", 0.5f, "name", "showCircle"));
    }

    public void hideRange()
    {
        if (CombatCircle != null && CombatCircle.GetComponent<iTween>() != null)
        {
            iTween.StopByName("showCircle");
        }

        if (CombatCircle != null)
        {
            Destroy(CombatCircle.gameObject);
        }
    }


    public void underCommandUnitAlign()
    {
        foreach (Transform follower in UnderCommandUnitList)
        {
            UnderShip us = follower.GetComponent<UnderShip>();
            us.NeedAlign = true;
        }
    }

    /// <summary>
    /// Gives true when there are no followers.
    /// </summary>
    public bool isUnderCommandUnitAlignComplete()
    {
        foreach (Transform follower in UnderCommandUnitList)
        {
            Unit unit = follower.GetComponent<Unit>();
            if (!unit.destination.isArrival())
            {
                return false;
            }
        }

        return true;
    }


    public void underCommandUnitMove()
    {
        float lookAngle = getLookAngle();
        
        foreach (Transform follower in UnderCommandUnitList)
        {
            UnderShip us = follower.GetComponent<UnderShip>();

            // Turns the stored fleet-frame offset into world space. With look angle 90 there is no
            // rotation; with 180, an offset (1,0,0) becomes (0,1,0).
            Vector3 relativePos = Quaternion.AngleAxis(lookAngle - 90.0f, new Vector3(0.0f, 0.0f, 1.0f)) * us.RelativePos;

            us.setMove(mUnit.destination.TargetPos + relativePos);
        }
    }

    public void addUnderCommandUnit(Transform unit)
    {
        addUnderCommandUnitSpecificPos(unit, transform.position);
    }
    public void addUnderCommandUnitSpecificPos(Transform unit, Vector3 originPos)
    {
        // New units are ignored once the cap is reached or if they are already listed.
        if (UnderCommandUnitList.Count >= MaxUnderShipCount)
        {
            return;
        }


        if (UnderCommandUnitList.Contains(unit))
        {
            return;
        }

        UnderCommandUnitList.Add(unit);

        // 起始狀態是先以 relative(unit-planet) 記下 unit 的偏移狀態
        // 記下 relative 後再以 fleet lookangle 轉換回相對正向來解釋的相對 relative

        float distance = Vector3.Distance(unit.position, originPos);

        // RelativeP = inverse(LookAngle-90) * TargetP;
        Vector3 relativePos = Quaternion.AngleAxis(-(getLookAngle() - 90.0f), new Vector3(0.0f, 0.0f, 1.0f)) * (unit.position - originPos);
        

        if (distance <= getFleetLeaveRange() )
        {
            UnderCommandUnitRelativePos[UnderCommandUnitList.IndexOf(unit)] = relativePos;
        }
        else
        {
            // Only reached when the unit is farther than the leave range from originPos; the
            // offset is then taken as at most half the leave range long, toward relativePos.
            UnderCommandUnitRelativePos[UnderCommandUnitList.IndexOf(unit)] = Vector3.MoveTowards(Vector3.zero, relativePos, getFleetLeaveRange() * 0.5f);
        }

        // A unit taken from another flagship is removed from that flagship's list first, so it
        // belongs to only one fleet.
        Unit unitComponent = unit.GetComponent<Unit>();
        if (unitComponent.underShip.ParentShip != null)
        {
            unitComponent.underShip.ParentShip.GetComponent<FlagShip>().removeUnderCommandUnit(unit);
        }

        unitComponent.underShip.ParentShip = transform;
        // The unit's destination now follows this transform, using the offset just stored and the
        // fleet's current look angle.
        unitComponent.destination.LookAngle = getLookAngle();
        unitComponent.destination.TargetObject = transform;
        unitComponent.destination.OffsetWithAngle = UnderCommandUnitRelativePos[UnderCommandUnitList.IndexOf(unit)];

        unit.GetComponent<UnderShip>().showFleetCircle();

        if (mGroupButton != null)
        {
            unitComponent.chageGlowColor(mGroupButton.ButtonColor);
            mGroupButton.setCount(UnderCommandUnitList.Count);
        }
    }

    public void addMultiSelectedUnit()
    {
        // Offsets are measured from the selection's position rather than from the flagship. Units
        // beyond the cap are skipped, and the selection is cleared afterwards either way.
        List<Unit> selectedUnits = MultiSelection.getSelectedUnitList();
        Vector3 selectionPos = MultiSelection.getPosition();

        for (int i = 0; i < selectedUnits.Count; i++)
        {
            addUnderCommandUnitSpecificPos(selectedUnits[i].transform, selectionPos);
        }

        MultiSelection.clear();
    }

    public void removeUnderCommandUnit(Transform unit)
    {
        if (unit == null)
        {
            return;
        }

        UnderCommandUnitList.Remove(unit);
        UnderShip us = unit.GetComponent<UnderShip>();

        // The target is cleared only if it still points at this flagship, so a unit that was
        // already retargeted keeps its new target.
        if (us.GetComponent<Unit>().destination.TargetObject == transform)
        {
            us.GetComponent<Unit>().destination.TargetObject = null;
            us.hideFleetCircle();
        }

        if (mGroupButton != null)
        {
            if (us != null)
            {
                us.unit.revertGlowColor();
            }
            mGroupButton.setCount(UnderCommandUnitList.Count);
        }

        us.ParentShip = null;
    }

    public void removeAllUnderCommandUnit()
    {
        // Walks backwards because each removeUnderCommandUnit call shrinks the list.
        for (int i = UnderCommandUnitList.Count - 1; 0 <= i; i --)
        {
            removeUnderCommandUnit(UnderCommandUnitList[i]);
        }
    }

    public void updateRelativePos(Transform unit, Vector3 pos)
    {
        // The unit must already be in the list, because its IndexOf result picks the slot. The new
        // offset is measured from the flagship's own position and rotated into the fleet frame,
        // just as in addUnderCommandUnitSpecificPos.
        UnderCommandUnitRelativePos[UnderCommandUnitList.IndexOf(unit)] = Quaternion.AngleAxis(-(getLookAngle() - 90.0f), new Vector3(0.0f, 0.0f, 1.0f)) * (pos - transform.position);
        
        Unit unitComponent = unit.GetComponent<Unit>();
        unitComponent.destination.LookAngle = getLookAngle();
        unitComponent.destination.TargetObject = transform;
        unitComponent.destination.OffsetWithAngle = UnderCommandUnitRelativePos[UnderCommandUnitList.IndexOf(unit)];
    }

    public void launchTorpedo(Vector3 pos)
    {
        
    }

    /// <summary>
    /// The search range doubles as the distance within which a joining unit keeps its actual
    /// offset; without a Unit component it falls back to 10.
    /// </summary>
    public float getFleetLeaveRange()
    {
        if (mUnit != null)
        {
            return mUnit.search.SeekRange;
        }
        else
        {
            return 10.0f;
        }
    }

    /// <summary>
    /// Without a Unit component the angle comes from the GroupTouchPanel fetched in Awake, so one
    /// of the two components must be present.
    /// </summary>
    public float getLookAngle()
    {

        if (mUnit != null)
        {
            return mUnit.destination.LookAngle;
        }
        else
        {
            return mGroupTouchPanel.LookAngle;
        }
        
    }

    public int getFleetUnitCount()
    {
        return UnderCommandUnitList.Count;
    }
    public void setGroupButton(GroupButton groupButton)
    {
        mGroupButton = groupButton;
    }

}
