// Stand-in for the BelteVia (renamed NativeX) Unity plugin's session state (BelteVia.UnityPlugin.BelteViaSession): whether the SDK has started. Part of stubs/, see README.md.
namespace BelteVia.UnityPlugin
{
    public static class BelteViaSession
    {
        public static readonly object SessionLock = new object();

        static bool? initialized;

        /// <summary>Records the SDK's answer to its start; true if it changes the session (the first answer, or another one).</summary>
        public static bool onSDKInitialized(bool success)
        {
            bool changed = initialized != success;
            initialized = success;
            return changed;
        }

        /// <summary>Whether the SDK has started successfully.</summary>
        public static bool IsCompleteAndValid() { return initialized == true; }
    }
}
