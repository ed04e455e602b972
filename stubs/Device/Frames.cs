// Part of the stand-ins for the phone and the SDKs: what a native SDK does "later" (an ad that loads,
// a store that answers) happens in a coming frame of the stand-in's loop. Not a Unity type.
// Part of stubs/, see README.md.
using System;
using UnityEngine;

namespace Device
{
    public static class Frames
    {
        /// <summary>Runs the action in the next frame, after its Update.</summary>
        public static void Next(Action action) { Engine.AtFrame(Time.frameCount + 1, action); }

        /// <summary>Runs the action that many frames later.</summary>
        public static void Later(int frames, Action action) { Engine.AtFrame(Time.frameCount + Math.Max(1, frames), action); }

        /// <summary>Sends a message to the named object, as the native side's UnitySendMessage does, in the next frame.</summary>
        public static void SendMessage(string objectName, string method, string argument)
        {
            Next(() =>
            {
                GameObject target = GameObject.Find(objectName);
                if (target == null) Console.WriteLine("[UnitySendMessage] no object " + objectName + " for " + method);
                else target.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
            });
        }
    }
}
