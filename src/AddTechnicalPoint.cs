/*
 * Adds the configured number of technical points and saves right away, so the change persists.
 */
using HutongGames.PlayMaker;

[ActionCategory("StarRaid")]
public class AddTechnicalPoint : FsmStateAction
{
	public FsmInt Amount;

	public override void OnEnter()
	{
		SaveLoadManager.addTechnicalPoint(this.Amount.Value);
		SaveLoadManager.SaveSaveData();
		base.Finish();
	}
}
