// Stand-in for PlayMaker's PlayMakerFSM (not served by any registry): a state machine whose
// states, actions and transitions its scene gives it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public class State
    {
        public string name;
        public Action<PlayMakerFSM> actions;
        public Dictionary<string, string> transitions = new Dictionary<string, string>();

        public override string ToString() { return name; }
    }

    public List<State> states = new List<State>();
    public State activeState;

    void Start()
    {
        enter(states[0]);
    }

    void OnTriggerEnter(SphereCollider other)
    {
        SendEvent("TRIGGER ENTER");
    }

    public void SendEvent(string fsmEvent)
    {
        string next;
        if (activeState != null && activeState.transitions.TryGetValue(fsmEvent, out next))
        {
            enter(states.Find(s => s.name == next));
        }
    }

    // The actions run on entering; when they end, the state's FINISHED transition is followed.
    void enter(State state)
    {
        activeState = state;
        if (state.actions != null)
        {
            state.actions(this);
        }
        if (activeState == state)
        {
            SendEvent("FINISHED");
        }
    }
}
