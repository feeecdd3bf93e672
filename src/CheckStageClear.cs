/*
 * Looks up in save data whether the named stage is marked as cleared and writes the answer to
 * IsClear.
 */
using HutongGames.PlayMaker;

[ActionCategory("StarRaid")]
public class CheckStageClear : FsmStateAction
{
	[RequiredField]
	public FsmBool IsClear;

	public FsmString StageName;

	public override void OnEnter()
	{
		this.IsClear.Value = SaveLoadManager.isClearStage(this.StageName.Value);
		base.Finish();
	}
}
