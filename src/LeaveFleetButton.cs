/*
 * Shows or hides a "leave fleet" control for the selected unit, and makes that unit leave its
 * flagship's command when pressed. setTargetUnit caches the target's UnitValue and picks the tween
 * direction. OnLeaveFleet reads that cached state, so setTargetUnit must run first.
 */
using UnityEngine;

public class LeaveFleetButton : MonoBehaviour 
{
    public static LeaveFleetButton Instance = null;

	public UIPlayTween PlayTween;
	public Transform Target;
	
	private UnitValue mTargetUnitValue = null;

	private void Awake()
	{
		Instance = this;
	}

	public void setTargetUnit(Transform target)
	{
		Target = target;
		
		if(Target != null)
		{
			mTargetUnitValue = Target.GetComponent<UnitValue>();
		}
		else
		{
			mTargetUnitValue = null;
		}
		
		// Play(true) covers a missing target or UnitValue, a platform or launch-vehicle grade, and
		// a unit whose underShip has no ParentShip. The next branch also covers units not under
		// any ship. Only a unit whose underShip has a ParentShip plays the tween in reverse.
		if(Target == null || mTargetUnitValue == null || mTargetUnitValue.Grade == UnitValue.ShipGrade.PLATFORM 
		|| mTargetUnitValue.Grade == UnitValue.ShipGrade.LAUNCHVEHICLE || (mTargetUnitValue.unit.underShip != null && mTargetUnitValue.unit.underShip.ParentShip == null))
		{
			PlayTween.Play (true);
		}
		else if(mTargetUnitValue.unit.underShip == null)
		{
			PlayTween.Play (true);
		}
		else
		{
			PlayTween.Play (false);
		}
	}
	
	public void OnLeaveFleet()
	{
		// Expects the cached unit to sit under a ship whose ParentShip carries a FlagShip
		// component.
		FlagShip flagship = mTargetUnitValue.unit.underShip.ParentShip.GetComponent<FlagShip> ();
		mTargetUnitValue.unit.ShowSpeechBubble ("LEAVING_TO_FLAGSHIP");
		
		flagship.removeUnderCommandUnit (Target);
	}
}
