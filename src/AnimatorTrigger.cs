/*
 * Fires a named trigger on the Animator of a target object, then finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("StarRaid")]
public class AnimatorTrigger : FsmStateAction
{
	[RequiredField]
	public FsmGameObject TargetAnimator;

	[RequiredField]
	public FsmString TriggerName;

	public override void OnEnter()
	{
		Animator animator = this.TargetAnimator.Value.GetComponent<Animator>();
		// A target without an Animator is skipped without error, and the action still finishes.
		if (animator != null)
		{
			this.TargetAnimator.Value.GetComponent<Animator>().SetTrigger(this.TriggerName.Value);
		}
		base.Finish();
	}
}
