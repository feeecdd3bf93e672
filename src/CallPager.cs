/*
 * Spawns a pager prefab under a parent or the HUD root, then gives its ButtonActions the destroy
 * event name and the PlayMakerFSM that is running this action.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("StarRaid")]
public class CallPager : FsmStateAction
{
	public FsmGameObject Parent;

	[RequiredField]
	public FsmGameObject TargetPager;

	[RequiredField]
	public FsmString DestroyEventName;

	public override void OnEnter()
	{
		GameObject parent;
		if (this.Parent.Value != null)
		{
			parent = this.Parent.Value;
		}
		else
		{
			parent = HUDRoot.go;
		}
		GameObject pager = NGUITools.AddChild(parent, this.TargetPager.Value);
		ButtonActions buttonActions = pager.GetComponent<ButtonActions>();
		buttonActions.DestroyEventName = this.DestroyEventName.Value;
		// The owner may hold several FSMs, so the first one whose name equals this action's FSM is
		// chosen; if none matches, FSM is left unassigned.
		PlayMakerFSM[] fsms = base.Owner.GetComponents<PlayMakerFSM>();
		for (int i = 0; i < fsms.Length; i++)
		{
			if (base.Fsm.Name.CompareTo(fsms[i].FsmName) == 0)
			{
				buttonActions.FSM = fsms[i];
				break;
			}
		}
		base.Finish();
	}
}
