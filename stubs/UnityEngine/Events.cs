// Stand-in for the Unity engine (UnityEngine.Events): UnityAction and UnityEvent, with listeners added in
// code or set as persistent calls (a target and a method name). Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public string argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in persistentCalls)
            {
                if (!call.target) continue;
                MethodInfo method = call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] callArgs = parameters.Length == 0 ? null
                    : call.argument != null ? new object[] { Convert.ChangeType(call.argument, parameters[0].ParameterType) }
                    : args;
                method.Invoke(call.target, callArgs);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> listener in listeners.ToArray()) listener(arg0);
        }
    }
}
