// Stand-in for PlayMaker (PlayMakerFSM and HutongGames.PlayMaker): a plain replacement. An FSM here
// runs no states; it records the events sent to it, keeps its variables, and its active state is
// set by the host.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public readonly List<string> Events = new List<string>();

    public Fsm Fsm { get; } = new Fsm();

    public FsmVariables FsmVariables { get; } = new FsmVariables();

    public string ActiveStateName { get { return Fsm.ActiveStateName; } set { Fsm.ActiveStateName = value; } }

    public void SendEvent(string fsmEvent) { Events.Add(fsmEvent); }
}

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        public string ActiveStateName { get; set; } = "";
    }

    public class FsmFloat
    {
        public float Value { get; set; }
    }

    public class FsmString
    {
        public string Value { get; set; }
    }

    public class FsmVariables
    {
        readonly Dictionary<string, FsmFloat> floats = new Dictionary<string, FsmFloat>();
        readonly Dictionary<string, FsmString> strings = new Dictionary<string, FsmString>();

        public FsmFloat GetFsmFloat(string name)
        {
            if (!floats.ContainsKey(name)) floats[name] = new FsmFloat();
            return floats[name];
        }

        public FsmString GetFsmString(string name)
        {
            if (!strings.ContainsKey(name)) strings[name] = new FsmString();
            return strings[name];
        }
    }
}
