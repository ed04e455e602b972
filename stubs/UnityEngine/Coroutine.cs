// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions, resumed by the
// frame loop in Unity's phases. Part of stubs/, see README.md.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, FixedUpdate, EndOfFrame }

        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float waitUntil;
        int waitFrame;
        internal bool finished;

        Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(owner, routine, methodName);
            running.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == (object)owner && which(c)) c.Finish();
        }

        void Finish()
        {
            finished = true;
            running.Remove(this);
        }

        void Step()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (finished) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) Finish();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                if (current is Coroutine other && other.finished) continue;
                waitingFor = current;
                waitFrame = Time.frameCount;
                if (current is WaitForSeconds wait) waitUntil = Time.time + wait.seconds;
                return;
            }
        }

        bool Ready(Phase phase)
        {
            switch (waitingFor)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Phase.FixedUpdate && Time.frameCount > waitFrame;
            }
            if (phase != Phase.Update || Time.frameCount <= waitFrame) return false;
            switch (waitingFor)
            {
                case WaitForSeconds _: return Engine.Reached(waitUntil, Time.time);
                case Coroutine other: return other.finished;
                case WWW www: return www.isDone;
                case AsyncOperation operation: return operation.isDone;
                default: return true;
            }
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.finished && c.owner && c.Ready(phase)) c.Step();
            running.RemoveAll(c => c.finished || !c.owner);
        }
    }
}
