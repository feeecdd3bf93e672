/*
 * A PlayMaker state action that finishes as soon as its state is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("PlayService")]
public class ShowSavedGame : FsmStateAction
{
    public FsmEvent NewGameSaveRequest;
    public FsmEvent GameSaveLoaded;
    public FsmEvent Conflict;

    public override void OnEnter()
    {
        // Finishing marks this action done straight away.
        base.Finish();
    }
}
