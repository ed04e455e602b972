// Stand-in for the BelteVia (renamed NativeX) Unity plugin's ad state machine (BelteVia.UnityPlugin.BelteViaStateMachine, AdCommand). Part of stubs/, see README.md.
using System;
using System.Collections.Generic;

namespace BelteVia.UnityPlugin
{
    public enum AdCommand
    {
        pubFetch,
        pubShow,
        sdkFetchComplete,
        sdkNoAdAvailable,
        sdkAdFetchFailed,
        sdkExpired,
        sdkShowing,
        sdkShowFailed,
        sdkUserRedirected,
        sdkDismissed
    }

    public class BelteViaStateMachine<TState, TCmd>
    {
        readonly Dictionary<(TState, TCmd), TState> transitions = new Dictionary<(TState, TCmd), TState>();

        public BelteViaStateMachine(TState initialState) { CurrentState = initialState; }

        public TState CurrentState { get; private set; }

        public void AddTransition(TState from, TCmd command, TState to) { transitions[(from, command)] = to; }

        public bool IsTransitionValid(TCmd command) { return transitions.ContainsKey((CurrentState, command)); }

        public TState MoveNext(TCmd command)
        {
            TState next;
            if (!transitions.TryGetValue((CurrentState, command), out next)) throw new InvalidOperationException("Invalid transition: " + CurrentState + " -> " + command);
            CurrentState = next;
            return next;
        }
    }
}
