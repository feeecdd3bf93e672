/*
 * Turns touches on a player unit into orders. A press creates or reuses a target circle and trace
 * line. A drag moves the circle, snapping to a player flag ship under the finger. A release either
 * taps the unit itself, joins it to a flag ship's fleet, or sets a new destination. Attack
 * targeting keeps a separate red circle and line. The multiDrag methods drive the same circle from
 * a multi-selection, and clear destroys the move marker once the unit arrives or the component is
 * disabled.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour
{
    /// <summary>
    /// True between an accepted press and its release; FixedUpdate does not clear the marker while
    /// it is set.
    /// </summary>
    public bool IsTouchDown = false;
    /// <summary>
    /// Last world point chosen for the circle; after a move order it equals the destination's
    /// TargetPos, which FixedUpdate uses to detect arrival.
    /// </summary>
    private Vector3 mTargetCirclePos;
    private Transform mTargetCircle;
    private TargetCircle mTargetCircleScript;
    private Transform mTraceLine;
    public Transform AttackTargetCircle;
    public Transform AttackTraceLine;
    private Unit unit;
    private UnderShip underShip;

    //layer setting;
    //layer 들의 index는 Edity-> Project Settings -> Tag & Layers 에 셋팅

    private Vector3 mPressMousePos;

    /// <summary>
    /// TouchControl initialization.
    /// </summary>
    void Start()
    {
        unit = transform.GetComponent<Unit>();
        underShip = transform.GetComponent<UnderShip>();
    }

    /// <summary>
    /// The destination must still be the one this component set, so a destination changed elsewhere
    /// leaves the marker in place.
    /// </summary>
    void FixedUpdate()
    {
        if (!IsTouchDown && unit.destination.TargetPos == mTargetCirclePos && unit.destination.isArrival())
        {
            clear();
        }
    }

    /// <summary>
    /// Move visuals take the full color, but the attack visuals take only its alpha, so they stay
    /// red.
    /// </summary>
    public void setTraceLineColor(Color color)
    {
        if (mTraceLine != null)
        {
            mTraceLine.GetComponent<TraceLine>().setColor(color);
        }
        if (mTargetCircle != null)
        {
            mTargetCircle.GetComponent<TargetCircle>().setColor(color);
        }
        if (AttackTargetCircle != null)
        {
            AttackTargetCircle.GetComponent<TargetCircle>().setAlpha(color.a);
        }
        if (AttackTraceLine != null)
        {
            AttackTraceLine.GetComponent<TraceLine>().setAlpha(color.a);
        }
    }

    void OnPress(bool isPress)
    {
        if (isPress)
        {
            dragStart();
        }
        else
        {
            dragEnd();
        }
    }
    /// <summary>
    /// dragEnd uses the same guard, so a press ignored here is also ignored on release.
    /// </summary>
    void dragStart()
    {
        if (!GameManager.Instance.GameControlActive || unit.IsHalt)
        {
            return;
        }

        // A single-unit press replaces any current multi-selection.
        MultiSelection.clear();
        IsTouchDown = true;
        mPressMousePos = Input.mousePosition;

        Transform SelectCircle = Refs.Instance.RefSelectCircle;
        if (SelectCircle != null)
        {
            SelectCircle.GetComponent<SelectCircle>().SetTarget(transform);
        }

        if (mTargetCircle == null)
        {
            mTargetCircle = Instantiate(Refs.Instance.TargetCircle, transform.position, Quaternion.identity);
            mTargetCircleScript = mTargetCircle.GetComponent<TargetCircle>();
        }
        // Unlike OnDrag and dragEnd, z is not overwritten here.
        mTargetCirclePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mTargetCircle.GetComponent<Renderer>().enabled = true;
        if (mTargetCircleScript != null)
        {
            mTargetCircleScript.MoveTo = mTargetCirclePos;
            // Set while the finger is down and reset to false in dragEnd and multiDragEnd.
            mTargetCircleScript.DoNotMoveToUpdate = true;
        }

        if (mTraceLine == null)
        {
            mTraceLine = Instantiate(Refs.Instance.TraceLine, transform.position, Quaternion.identity);
            mTraceLine.GetComponent<TraceLine>().set(transform, mTargetCircle);
        }

        setTraceLineColor(Refs.Instance.TranceLineSelectedColor);

        GameManager.Instance.OnUnitTab(transform, mTargetCirclePos);
    }

    void OnDrag(Vector2 delta)
    {
        if (!GameManager.Instance.GameControlActive || unit.IsHalt)
        {
            return;
        }

        // 1 << 8 is 256, so the raycast sees only objects on layer 8, up to 100 units away.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 20.0f));
        RaycastHit hit;
        int layerMask = 1 << 8; //UnitLayer 8
        if(Physics.Raycast(ray,out hit, 100.0f, layerMask))
        {
            if (hit.collider.transform != transform)
            {                
                UnitValue target = hit.collider.transform.GetComponent<UnitValue>();
                if (target != null && target.Side == UnitValue.TeamSide.PLAYER)
                {
                    // Only player flag ships attract the circle; any other hit falls through to
                    // the free finger position.
                    if (target.Grade == UnitValue.ShipGrade.FLAG_SHIP)
                    {
                        mTargetCirclePos = target.transform.position;
                        // The circle sits at z 0.2 while dragging; dragEnd gives the destination z
                        // 0.
                        mTargetCirclePos.z = 0.2f;
                        mTargetCircleScript.MoveTo = mTargetCirclePos;
                        return;
                    }
                }
            }
        }

        mTargetCirclePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mTargetCirclePos.z = 0.2f;
        mTargetCircleScript.MoveTo = mTargetCirclePos;
    }
    void dragEnd()
    {
        if (!GameManager.Instance.GameControlActive || unit.IsHalt)
        {
            return;
        }

        bool _isTab = TabEventCreater.isInTapRange(mPressMousePos, Input.mousePosition);
        IsTouchDown = false;
        if (mTargetCircleScript != null)
        {
            mTargetCircleScript.DoNotMoveToUpdate = false;
        }

        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 20.0f));
        RaycastHit hit;
        int layerMask = 1 << 8; //UnitLayer 8
        if (Physics.Raycast(ray, out hit, 100.0f, layerMask))
        {
            // A tap on the unit itself removes the marker, and a unit not attached to a parent
            // ship gets itself as TargetObject.
            if (_isTab == true && hit.collider.transform == transform)
            {
                clear();
                if (unit.underShip == null || unit.underShip.ParentShip == null)
                {
                    unit.destination.TargetObject = transform;
                }
                return;
            }
            else if(hit.collider.transform != transform)
            {
                // Joining depends only on the FlagShip component, not on team side as OnDrag
                // checks.
                if (hit.collider.transform.GetComponent<FlagShip>() != null)
                {
                    setTargetFlagShip(hit.collider.transform);
                    return;
                }
            }
        }

        // A tap that did not land on a unit gives no order and leaves the marker as it is.
        if (_isTab == true)
        {
            return;
        }

        mTargetCirclePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mTargetCirclePos.z = 0;
        if (mTargetCircleScript != null)
        {
            mTargetCircleScript.UnitDestination = unit.destination;
        }
        
        // mTargetCirclePos must already hold the new point, because leaveFleetCheck measures from
        // it before TargetPos is assigned.
        unit.destination.TargetObject = null;
        leaveFleetCheck();
        unit.destination.TargetPos = mTargetCirclePos;
        // The unit is asked to face along the line from its current position to the new target.
        unit.destination.LookAngle = AttributeUtil.getAngle(transform.position, mTargetCirclePos);        
    }

    /// <summary>
    /// Builds a world rectangle covering the whole screen from its two corners, using Abs so width
    /// and height stay positive, then selects units with the same UnitName inside it.
    /// </summary>
    void OnDoubleClick()
    {
        Vector3 bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        Rect rect = new Rect(bottomLeft.x, bottomLeft.y, Mathf.Abs(bottomLeft.x - topRight.x), Mathf.Abs(bottomLeft.y - topRight.y));
        //Rect(x, y, width, height)
        MultiSelection.setSelect(rect, unit.unitValue.UnitName);
    }

    /// <summary>
    /// FlagShip의 leaveRange 를 벗어나는지 확인
    /// </summary>
    public void leaveFleetCheck()
    {
        // Units without UnderShip, or not under a parent ship, skip the check.
        if (underShip == null)
        {
            return;
        }

        if (underShip.ParentShip != null)
        {            
            FlagShip flagship = underShip.ParentShip.GetComponent<FlagShip>();
            if (flagship != null)
            {
                // For example, with a leave range of 10, a target 12 units from the flag ship
                // removes the unit from the fleet, while 8 units only updates its position in
                // formation.
                if (Vector3.Distance(flagship.transform.position, mTargetCirclePos) > flagship.getFleetLeaveRange())
                {
                    unit.ShowSpeechBubble("LEAVING_TO_FLAGSHIP");
                    unit.unitValue.ParentUniqueId = string.Empty;
                    flagship.removeUnderCommandUnit(transform);
                    LeaveFleetButton.Instance.setTargetUnit(null);
                }
                else
                {
                    flagship.updateRelativePos(transform, mTargetCirclePos);
                    return;
                }
            }
        }        
    }

    /// <summary>
    /// Choosing the current attack target again cancels it. Otherwise the unit always gets the
    /// attack target, but the red circle and line appear only when the target has a Destroyable
    /// with an ExposurePart.
    /// </summary>
    public void setTargetEnemy(Transform target)
    {
        if (AttackTargetCircle != null && AttackTargetCircle.GetComponent<TargetCircle>().Target == target)
        {            
            clearAttackTarget();
            unit.ShowSpeechBubble("CLEAR_ATTACK_TARGET");            
            return;
        }

        this.transform.GetComponent<Unit>().setAttackTarget(target);        
        Destroyable destroyable = target.GetComponent<Destroyable>();
        
        if (destroyable != null && destroyable.ExposurePart != null)
        {
            if (AttackTargetCircle == null)
            {
                AttackTargetCircle = Instantiate(Refs.Instance.TargetCircle, target.position, Quaternion.identity);
            }

            AttackTargetCircle.GetComponent<TargetCircle>().Target = target;

            if (AttackTraceLine == null)
            {
                AttackTraceLine = Instantiate(Refs.Instance.TraceLine, transform.position, Quaternion.identity);
                AttackTraceLine.GetComponent<TraceLine>().set(transform, AttackTargetCircle);
            }

            AttackTargetCircle.GetComponent<TargetCircle>().setColor(Color.red);
            AttackTraceLine.GetComponent<TraceLine>().setColor(Color.red);

            // The circle is scaled to the ExposurePart renderer's width on both x and y.
            AttackTargetCircle.localScale = new Vector3(destroyable.ExposurePart.GetComponent<Renderer>().bounds.size.x,
                destroyable.ExposurePart.GetComponent<Renderer>().bounds.size.x, 1.0f);

            // Requires the target to carry an EnemyTouchControl.
            target.GetComponent<EnemyTouchControl>().AimTouchList.Add(this);
            unit.ShowSpeechBubble("SET_ATTACK_TARGET");
        }
    }

    /// <summary>
    /// 함장의 지휘권에 속하게 하기
    /// </summary>
    public void setTargetFlagShip(uint flagshipIndex)
    {
        if (underShip == null)
        {
            return;
        }

        FlagShip flagship = FlagShip.getFlagShipByIndex(flagshipIndex);
        if (flagship == null)
        {
            return;
        }

        flagship.addUnderCommandUnit(transform);        
        unit.ShowSpeechBubble("ADDING_TO_FLAGSHIP");
        LeaveFleetButton.Instance.setTargetUnit(transform);
        clear();
    }

    /// <summary>
    /// 함장의 지휘권에 속하게 하기
    /// </summary>
    void setTargetFlagShip(Transform target)
    {
        if (underShip == null)
        {
            return;
        }

        FlagShip flagship = target.GetComponent<FlagShip>();
        if(flagship == null)
        {
            return;
        }

        flagship.addUnderCommandUnit(transform);
        unit.ShowSpeechBubble("ADDING_TO_FLAGSHIP");
        LeaveFleetButton.Instance.setTargetUnit(transform);
        clear();
    }

    /// <summary>
    /// Once destruction completes, Unity's null comparison treats these fields as empty, so
    /// setTargetEnemy builds new ones.
    /// </summary>
    public void clearAttackTarget ()
    {
        if (AttackTargetCircle != null)
        {
            Destroy(AttackTargetCircle.gameObject);
        }

        if (AttackTraceLine != null)
        {
            Destroy(AttackTraceLine.gameObject);
        }

        transform.GetComponent<Unit>().setAttackTarget(null);
    }

    public void OnDisable()
    {
        // every units call this call back at scene unload.
        clearAttackTarget();
        // The move marker is removed as well as the attack visuals.
        clear();
    }

    /// <summary>
    /// mTargetCircleScript still points at the destroyed circle, but dragStart and multiDragStart
    /// rebuild both because they test mTargetCircle.
    /// </summary>
    public void clear()
    {
        if (mTraceLine != null)
        {
            Destroy(mTraceLine.gameObject);
        }

        if (mTargetCircle != null)
        {
            Destroy(mTargetCircle.gameObject);
        }
    }


    /// <summary>
    /// MultiSelect Code
    /// </summary>
    public void multiDragStart(Vector3 pos)
    {
        if (unit.IsHalt)
        {
            return;
        }

        if (mTargetCircle == null)
        {
            mTargetCircle = Instantiate(Refs.Instance.TargetCircle, transform.position, Quaternion.identity);
            mTargetCircleScript = mTargetCircle.GetComponent<TargetCircle>();
        }
        mTargetCircle.GetComponent<Renderer>().enabled = true;
        mTargetCircleScript.DoNotMoveToUpdate = true;

        mTargetCirclePos = pos;
        mTargetCirclePos.z = 0.2f;
        mTargetCircleScript.MoveTo = mTargetCirclePos;
    }
    /// <summary>
    /// Relies on multiDragStart having created the circle.
    /// </summary>
    public void multiDrag(Vector3 pos)
    {
        if (unit.IsHalt)
        {
            return;
        }

        mTargetCirclePos = pos;
        mTargetCirclePos.z = 0.2f;
        mTargetCircleScript.MoveTo = mTargetCirclePos;
    }
    /// <summary>
    /// Ends like dragEnd except that z stays 0.2 and a non-null flagShip joins that fleet instead
    /// of moving.
    /// </summary>
    public void multiDragEnd (Vector3 pos, GameObject flagShip)
    {
        if (unit.IsHalt)
        {
            return;
        }

        if (mTargetCircleScript != null)
        {
            mTargetCircleScript.DoNotMoveToUpdate = false;
        }
        
        if(flagShip != null)
        {
            setTargetFlagShip(flagShip.transform);            
            return;
        }   


        mTargetCirclePos = pos;
        mTargetCirclePos.z = 0.2f;
        if (mTargetCircleScript != null)
        {
            mTargetCircleScript.MoveTo = mTargetCirclePos;
            mTargetCircleScript.UnitDestination = unit.destination;
        }
            
        unit.destination.TargetObject = null;
        leaveFleetCheck();
        unit.destination.TargetPos = mTargetCirclePos;
        unit.destination.LookAngle = AttributeUtil.getAngle(transform.position, mTargetCirclePos);
    }
}
