using System.Collections.Generic;
using HutongGames.PlayMaker;

/// <summary>
/// Waits in its FSM state until the player selects a unit named UnitName, then finishes.
/// Selecting any other unit clears every waiting listener (GameManager.OnUnitTab).
/// </summary>
[ActionCategory("StarRaid")]
public class UnitSelectEventListener : FsmStateAction
{
    public FsmString UnitName;

    public override void OnEnter()
    {
        if (!GameManager.UnitSelectEventList.ContainsKey(UnitName.Value)) {
            GameManager.UnitSelectEventList[UnitName.Value] = new List<UnitSelectEventListener>();
        }
        GameManager.UnitSelectEventList[UnitName.Value].Add(this);
    }

    public void OnSelect()
    {
        Finish();
    }

    public static void Clear()
    {
        GameManager.UnitSelectEventList.Clear();
    }
}
