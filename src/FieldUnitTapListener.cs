using System.Collections.Generic;
using HutongGames.PlayMaker;

/// <summary>
/// Waits in its FSM state for the player's next tap on the field, or on a unit when WaitUnitTap
/// is set, then finishes.
/// </summary>
[ActionCategory("StarRaid")]
public class FieldUnitTapListener : FsmStateAction
{
    public FsmBool WaitUnitTap;

    static List<FieldUnitTapListener> mWaitList = new List<FieldUnitTapListener>();

    public override void OnEnter()
    {
        if (!mWaitList.Contains(this)) {
            mWaitList.Add(this);
        }
    }

    public static void fieldTapTrigger()
    {
        trigger(false);
    }

    public static void unitTapTrigger()
    {
        trigger(true);
    }

    static void trigger(bool isUnitTap)
    {
        foreach (FieldUnitTapListener l in mWaitList.ToArray()) {
            if (l.WaitUnitTap.Value == isUnitTap) {
                mWaitList.Remove(l);
                l.Finish();
            }
        }
    }
}
