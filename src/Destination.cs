/*
 * Steering target for one unit: each fixed step it refreshes a target position by following a
 * transform, holding a formation slot around a flagship, or heading straight ahead, then caches
 * the angle and planar distance to that point so isArrival and isLookTarget can read them.
 */
using UnityEngine;

[AddComponentMenu ("StarRaid/Destination")]
public class Destination : MonoBehaviour {
	public Transform TargetObject;
	public Vector3 TargetPos = Vector3.zero;
	public float TargetAngle;
	public float LookAngle;
	public float InitAngle;
	public Vector3 OffsetWithAngle = Vector3.zero;
	
	public float Distance;
	public float DistanceTolerance = 0.01f;
	
	public bool UseLookAngle = true;
	public Unit unit;
	public bool GoStraitIfTagetNull;
	
	
	
	void Awake() {
		
		if (TargetObject != null) {
			
			TargetPos = TargetObject.position;
		} else {
			
			TargetPos = transform.position;
		}
		
		unit = GetComponent<Unit>();
		
		// The look angle starts as the direction of the object's up vector, so an unrotated object
		// looks at 90 degrees.
		LookAngle = AttributeUtil.getAngle(Vector3.zero, transform.up);
		InitAngle = LookAngle;
	}

	void FixedUpdate () {
		
		if (TargetObject != null) {
			
			TargetPos = TargetObject.position;
			
			// Formation mode: the offset is rotated by the leader's look angle minus 90, so at a
			// look angle of 90 it is applied unrotated; while the leader has not arrived, the slot
			// is pulled toward the leader's own destination by twice this unit's move speed per
			// step.
			if (OffsetWithAngle != Vector3.zero && 
				TargetObject.GetComponent<FlagShip>() != null) {
				
				Unit targetUnit = TargetObject.GetComponent<Unit>();
				
				if (targetUnit != null) {
					
					if (!targetUnit.destination.isArrival()) {
						TargetPos = Vector3.MoveTowards(TargetPos, targetUnit.destination.TargetPos, unit.movement.MoveSpeed * 2f);
					}
					
					TargetPos += Quaternion.AngleAxis( targetUnit.destination.LookAngle - 90f, new Vector3(0,0,1)) * OffsetWithAngle;
					LookAngle = targetUnit.destination.LookAngle;
				} else {
					float targetlookangle = TargetObject.GetComponent<GroupTouchPanel>().LookAngle;
					
					TargetPos += Quaternion.AngleAxis( targetlookangle - 90f, new Vector3(0,0,1)) * OffsetWithAngle;
					LookAngle = targetlookangle;
				}
				
			}
		} else if (GoStraitIfTagetNull) {
			
			// Aims 1000 units ahead along up so the unit keeps moving forward.
			TargetPos = transform.position + transform.up * 1000;
		}

		TargetAngle = AttributeUtil.getAngle(transform.position, TargetPos);
		Distance = Vector2.Distance(TargetPos, transform.position);
	}
	
	public bool isTargetNull () {
		
		if (TargetObject == null) {
			return true;
		}
		
		return false;
	}
	
	public bool isArrival () {

		// Distance is still zero before the first FixedUpdate, so it is computed here on demand; z
		// is ignored.
		if (Distance == 0) {
			Distance = Vector2.Distance(TargetPos, transform.position);
		}
		if (Distance <= DistanceTolerance) {
			return true;
		} else {
			return false;
		}
	}
	
	public void setUseLookAngle (bool isUse) {
		
		UseLookAngle = isUse;
		
	}
	
	public void setDistanceTolerance (float tolerance) {
		DistanceTolerance = tolerance;
	}
	
	public bool isLookTarget () {
		
		if (Mathf.Abs(unit.movement.TowardAngle - LookAngle) < 0.5f)
		{
			return true;
		} else {
			return false;
		}
	}
}
