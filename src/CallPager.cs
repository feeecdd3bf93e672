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
		GameObject gameObject = NGUITools.AddChild(parent, this.TargetPager.Value);
		// The TargetPager prefab must carry a ButtonActions component.
		ButtonActions component = gameObject.GetComponent<ButtonActions>();
		component.DestroyEventName = this.DestroyEventName.Value;
		// Picks the owner FSM whose name matches the running FSM, so the pager reports back to the
		// calling state machine. With no match, FSM stays unset.
		PlayMakerFSM[] components = base.Owner.GetComponents<PlayMakerFSM>();
		for (int i = 0; i < components.Length; i++)
		{
			if (base.Fsm.Name.CompareTo(components[i].FsmName) == 0)
			{
				component.FSM = components[i];
				break;
			}
		}
		base.Finish();
	}
}
