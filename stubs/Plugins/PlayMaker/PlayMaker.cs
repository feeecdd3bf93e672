// Stand-in for PlayMaker (HutongGames.PlayMaker): FSM variables, actions and a small state machine
// that enters states, runs their actions' OnEnter and follows events to other states.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    [Serializable] public class NamedVariable { public string Name; }
    [Serializable] public class FsmInt : NamedVariable { public int Value; public static implicit operator FsmInt(int v) { return new FsmInt { Value = v }; } }
    [Serializable] public class FsmFloat : NamedVariable { public float Value; public static implicit operator FsmFloat(float v) { return new FsmFloat { Value = v }; } }
    [Serializable] public class FsmBool : NamedVariable { public bool Value; public static implicit operator FsmBool(bool v) { return new FsmBool { Value = v }; } }
    [Serializable] public class FsmString : NamedVariable { public string Value = ""; public static implicit operator FsmString(string v) { return new FsmString { Value = v }; } }
    [Serializable] public class FsmVector3 : NamedVariable { public Vector3 Value; public static implicit operator FsmVector3(Vector3 v) { return new FsmVector3 { Value = v }; } }
    [Serializable] public class FsmGameObject : NamedVariable { public GameObject Value; public static implicit operator FsmGameObject(GameObject v) { return new FsmGameObject { Value = v }; } }
    [Serializable] public class FsmEvent { }

    // The FSM's named variables; a lookup of a name that isn't there gives null.
    [Serializable]
    public class FsmVariables
    {
        public List<NamedVariable> Variables = new List<NamedVariable>();
        public FsmGameObject FindFsmGameObject(string name) { return Variables.Find(v => v.Name == name) as FsmGameObject; }
        public FsmGameObject GetFsmGameObject(string name) { return FindFsmGameObject(name); }
    }

    [Serializable] public class Fsm { public string Name = "FSM"; }

    // A state: its actions, and the events that lead out of it (FINISHED once every action finished).
    [Serializable]
    public class FsmState
    {
        public string Name;
        public List<FsmStateAction> Actions = new List<FsmStateAction>();
        public List<FsmTransition> Transitions = new List<FsmTransition>();
    }
    [Serializable] public class FsmTransition { public string EventName, ToState; }

    // Kept with its derived actions in every copy of an FSM, as PlayMaker does.
    [Serializable]
    public abstract class FsmStateAction
    {
        public GameObject Owner { get; internal set; }
        public Fsm Fsm { get; internal set; }
        public bool Finished { get; private set; }
        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public void Finish() { Finished = true; }
        internal void Enter(PlayMakerFSM fsm) { Owner = fsm.gameObject; Fsm = fsm.Fsm; Finished = false; OnEnter(); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionCategoryAttribute : Attribute { public ActionCategoryAttribute(string category) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute { }
    public enum UIHint { Variable }
    [AttributeUsage(AttributeTargets.Field)]
    public class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }
}

// Runs its first state on Start; an event sent to it is kept in Events and, when the active state
// has a transition for it, enters that state.
public class PlayMakerFSM : MonoBehaviour
{
    public HutongGames.PlayMaker.Fsm Fsm = new HutongGames.PlayMaker.Fsm();
    public HutongGames.PlayMaker.FsmVariables FsmVariables = new HutongGames.PlayMaker.FsmVariables();
    public List<HutongGames.PlayMaker.FsmState> States = new List<HutongGames.PlayMaker.FsmState>();
    public List<string> Events = new List<string>();
    public string ActiveStateName;

    public string FsmName { get { return Fsm.Name; } set { Fsm.Name = value; } }

    void Start()
    {
        if (States.Count > 0) EnterState(States[0].Name);
    }

    void Update()
    {
        var state = States.Find(s => s.Name == ActiveStateName);
        if (state != null && state.Actions.TrueForAll(a => a.Finished)) Follow(state, "FINISHED");
    }

    public void SendEvent(string eventName)
    {
        Events.Add(eventName);
        Follow(States.Find(s => s.Name == ActiveStateName), eventName);
    }

    void Follow(HutongGames.PlayMaker.FsmState state, string eventName)
    {
        var t = state == null ? null : state.Transitions.Find(x => x.EventName == eventName);
        if (t != null) EnterState(t.ToState);
    }

    void EnterState(string name)
    {
        var state = States.Find(s => s.Name == name);
        ActiveStateName = name;
        if (state == null) return;
        foreach (var action in state.Actions)
        {
            action.Enter(this);
            if (ActiveStateName != name) return;
        }
    }
}
