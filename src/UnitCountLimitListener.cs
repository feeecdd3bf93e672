using System.Collections.Generic;
using HutongGames.PlayMaker;

/// <summary>
/// Waits in its FSM state until GameManager counts Limit units of the tag Tag, then finishes.
/// With CountOnlyBuildComplete only finished player builds count, else every unit of the tag
/// including builds still waiting.
/// </summary>
[ActionCategory("StarRaid")]
public class UnitCountLimitListener : FsmStateAction
{
    public FsmString Tag;
    public FsmInt Limit;
    public bool CountOnlyBuildComplete;

    public override void OnEnter()
    {
        if (!GameManager.UnitCountLimitList.ContainsKey(Tag.Value)) {
            GameManager.UnitCountLimitList[Tag.Value] = new List<UnitCountLimitListener>();
        }
        if (!GameManager.UnitCountLimitList[Tag.Value].Contains(this)) {
            GameManager.UnitCountLimitList[Tag.Value].Add(this);
        }
        // The count may already be reached.
        GameManager.checkTagCount(Tag.Value);
    }

    public void onCurrentUnitCount(int count)
    {
        if (count >= Limit.Value) {
            Finish();
        }
    }
}
