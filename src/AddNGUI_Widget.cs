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
		GameObject gameObject;
		// With no parent given, the widget is added under HUDRoot.go.
		if (this.parent.Value != null)
		{
			gameObject = this.parent.Value;
		}
		else
		{
			gameObject = HUDRoot.go;
		}
		this.childInstance.Value = NGUITools.AddChild(gameObject, this.childReference.Value);
		// The enclosing table and grid are both told to re-layout because the new child changes
		// their contents. Either one may be absent.
		UITable uITable = NGUITools.FindInParents<UITable>(this.childInstance.Value);
		if (uITable != null)
		{
			uITable.repositionNow = true;
		}
		UIGrid uIGrid = NGUITools.FindInParents<UIGrid>(this.childInstance.Value);
		if (uIGrid != null)
		{
			uIGrid.repositionNow = true;
		}
		base.Finish();
	}
}
