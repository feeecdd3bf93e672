/*
 * Writes the local multiplayer slot into MultiNumber: 1 or 2 for the matching side, and 0 when
 * MultiManager is not initialised.
 */
using HutongGames.PlayMaker;
using SA.Common.Models;
using UnityEngine;

[ActionCategory("StarRaid")]
public class GetMultiPlayerNumber : FsmStateAction
{
	public FsmInt MultiNumber;
	public GetMultiPlayerNumber(){}
	public override void OnEnter(){
		int ret = 0;
		if (!MultiManager.isInit ()) {
			ret = 0;
		} else {
			// Any other side leaves ret at 0.
			if (MultiManager.Instance.MultiSide == UnitValue.TeamSide.MULTI_PLAYER1) {
				ret = 1;
			} else if (MultiManager.Instance.MultiSide == UnitValue.TeamSide.MULTI_PLAYER2) {
				ret = 2;
			}
		}
		MultiNumber.Value = ret;
		Finish ();
	}
}
