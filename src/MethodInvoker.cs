using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls methods a number of frames later.
/// </summary>
public class MethodInvoker : MonoBehaviour
{
    private static MethodInvoker instance;

    public static MethodInvoker Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MethodInvoker>();
            }
            return instance;
        }
    }

    public delegate void InvokedMethod(params object[] args);

    private class Call
    {
        public InvokedMethod method;
        public int frames;
    }

    private readonly List<Call> calls = new List<Call>();

    public void CallAfterFrames(InvokedMethod method, int frames)
    {
        calls.Add(new Call { method = method, frames = frames });
    }

    private void Update()
    {
        foreach (Call call in calls.ToArray())
        {
            call.frames--;
            if (call.frames <= 0)
            {
                calls.Remove(call);
                call.method();
            }
        }
    }
}
