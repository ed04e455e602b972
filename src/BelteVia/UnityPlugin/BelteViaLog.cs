/*
 * Prefixes plugin messages, sends them to the Unity console and, when a UI Text is attached,
 * appends them to it. Info output is dropped unless EnableDebugLog or forceOutput is set, while
 * warnings, errors and exceptions are always written.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace BelteVia.UnityPlugin {
	public static class BelteViaLog {
		public static bool EnableDebugLog = false;

	    private static Text _logWindow = null;

		public static void Info(string str, bool forceOutput = false) {
            if(EnableDebugLog || forceOutput) {
                string finalStr = "[BelteViaUnityPlugin]: " + str;
                Debug.Log(finalStr);

                LogWindowMsg(finalStr);
            }
		}

		public static void Warning(string str) {
            string finalStr = "[BelteViaUnityPlugin] warning: " + str;
			Debug.LogWarning(finalStr);

		    LogWindowMsg(finalStr);
		}

		public static void Error(string str) {
            string finalStr = "[BelteViaUnityPlugin] error: " + str;
			Debug.LogError(finalStr);

		    LogWindowMsg(finalStr);
		}

		public static void Exception(Exception ex) {
		    var trace = new StackTrace();
		    // Frame 1 is the method that called Exception(ex), so the message names the method
		    // that caught it.
		    MethodBase callingMethod = trace.GetFrame(1).GetMethod();
		    string exceptionStr = string.Format("caught exception in {0}.{1}", callingMethod.ReflectedType.Name, callingMethod.Name);
			Exception(exceptionStr, ex);
		}

		public static void Exception(string str, Exception ex) {
			Error(str);
			Debug.LogException(ex);
            // The console gets the full exception from LogException; the window gets only the
            // stack trace text.
            LogWindowMsg(ex.StackTrace);
		}

        public static void AttachLogWindow(Text logWindow) {
            _logWindow = logWindow;
        }

        public static void DetachLogWindow() {
            _logWindow = null;
        }

        private static void LogWindowMsg(string msg) {
            if(_logWindow != null) {
                // Each message is appended with a CRLF, and nothing here trims the accumulated
                // text.
                _logWindow.text += msg + "\r\n";
            }
        }
	}
}
