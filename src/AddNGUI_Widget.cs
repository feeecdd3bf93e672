/*
 * Instantiates a prefab under a parent, or under HUDRoot.go when no parent is set, stores the new
 * instance in an FSM variable, and flags any enclosing UITable or UIGrid to lay out its children
 * again.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("StarRaid")]
public class AddNGUI_Widget : FsmStateAction
{
	public FsmGameObject parent;

	[RequiredField]
	public FsmGameObject childReference;

	[UIHint(UIHint.Variable)]
	public FsmGameObject childInstance;

	public override void Reset()
	{
		this.parent = null;
		this.childReference = null;
		this.childInstance = null;
	}

	public override void OnEnter()
	{
		GameObject parent;
		if (this.parent.Value != null)
		{
			parent = this.parent.Value;
		}
		else
		{
			parent = HUDRoot.go;
		}
		this.childInstance.Value = NGUITools.AddChild(parent, this.childReference.Value);
		// Both searches start at the new instance and walk up through its parents, so a layout on
		// any ancestor is picked up.
		UITable table = NGUITools.FindInParents<UITable>(this.childInstance.Value);
		if (table != null)
		{
			table.repositionNow = true;
		}
		UIGrid grid = NGUITools.FindInParents<UIGrid>(this.childInstance.Value);
		if (grid != null)
		{
			grid.repositionNow = true;
		}
		base.Finish();
	}
}
