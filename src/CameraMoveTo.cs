/*
 * Sets the field scroll's move target to a game object's position, or to a fixed vector when no
 * object is given.
 */
using HutongGames.PlayMaker;

[ActionCategory("StarRaid")]
public class CameraMoveTo : FsmStateAction
{
	public FsmGameObject TargetObject;

	public FsmVector3 TargetPosition;

	public override void OnEnter()
	{
		// The object takes priority, so TargetPosition is read only when TargetObject is empty.
		if (this.TargetObject.Value != null)
		{
			FieldScroll.Instance.ToMovePos = this.TargetObject.Value.transform.position;
		}
		else
		{
			FieldScroll.Instance.ToMovePos = this.TargetPosition.Value;
		}
		base.Finish();
	}
}
