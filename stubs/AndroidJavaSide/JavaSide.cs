// Stand-in for the Android Java side of the phone: what it answers to the calls that the C# side makes
// through AndroidJavaClass/AndroidJavaObject. It knows the phone's installed packages (none, unless a
// test installs one), its country and language (DANCING_LINE_COUNTRY and DANCING_LINE_LANGUAGE, else US and en)
// and whether it is a TV (no, unless a test says so), runs what is posted to the UI
// thread, and stands in for the maker's native plugin com.tes.aidemandroidnative.Utils (its dialogs go
// through Device.NativeDialog and answer by UnitySendMessage) and its Audience Network rewarded video
// bridge (loads in the next frame, plays to its end, answers by UnitySendMessage). Every other call gets
// the type's default. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using Device;
using UnityEngine;

namespace AndroidJavaSide
{
    public static class Phone
    {
        /// <summary>Packages installed on the phone besides the game; empty when the engine boots.</summary>
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();
        public static string OSVersion = "10.0";
        public static int SDKVersion = 29;
        public static string Country = Environment.GetEnvironmentVariable("DANCING_LINE_COUNTRY") ?? "US";
        public static string Language = Environment.GetEnvironmentVariable("DANCING_LINE_LANGUAGE") ?? "en";
        /// <summary>A phone, unless a test makes it an Android TV.</summary>
        public static bool IsAndroidTV;
    }

    internal static class JavaSide
    {

        const string MakerPlugin = "com.tes.aidemandroidnative.Utils";
        const string MakerFANVideo = "com.tes.aidemandroidnative.FANRewardedVideo";
        static bool fanVideoLoaded;

        internal static bool Answer(string javaName, string method, object[] args, Type type, out object answer)
        {
            answer = null;
            switch (method)
            {
                case "runOnUiThread":
                    if (args.Length > 0 && args[0] is AndroidJavaRunnable runnable) runnable();
                    return true;
                case "getLaunchIntentForPackage":
                    answer = Phone.InstalledPackages.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent") : null;
                    return true;
            }
            if (javaName != null && javaName.StartsWith(MakerFANVideo)) return FANVideo(method, args, out answer);
            if (javaName == null || !javaName.StartsWith(MakerPlugin)) return false;
            switch (method)
            {
                case "GetOSVersion": answer = Phone.OSVersion; return true;
                case "GetSDKVersion": answer = Phone.SDKVersion; return true;
                case "getISOCountry": answer = Phone.Country; return true;
                case "getISOLanguage":
                case "GetDeviceLanguage": answer = Phone.Language; return true;
                case "IsAndroidTV": answer = Phone.IsAndroidTV; return true;
                case "GetAppVersion": answer = Application.version; return true;
                case "GetBundleIdentifier": answer = Application.identifier; return true;
                case "ShowPrompt":
                    string[] buttons = { (string)args[4], (string)args[5] };
                    int fields = args[3] == null ? 1 : 2;
                    NativeDialog.Show((string)args[0], (string)args[1], buttons, fields, (pressed, typed) =>
                    {
                        if (pressed == buttons[0]) Frames.SendMessage("AndroidUtilitiesManager", "onPromptPositiveButtonPressed", string.Join("ValvitixAndroidNative", typed));
                        else Frames.SendMessage("AndroidUtilitiesManager", "onPromptNegativeButtonPressed", null);
                    });
                    return true;
                case "ShowPopup":
                    string[] popupButtons = args[3] == null ? new[] { (string)args[2] } : new[] { (string)args[2], (string)args[3] };
                    NativeDialog.Show((string)args[0], (string)args[1], popupButtons, 0, (pressed, typed) => Frames.SendMessage("AndroidUtilitiesManager", "onPopupButtonPressed", pressed));
                    return true;
            }
            return false;
        }

        // The maker's Audience Network rewarded video: loads in the next frame, plays to its end when shown.
        static bool FANVideo(string method, object[] args, out object answer)
        {
            answer = null;
            switch (method)
            {
                case "isVideoReady":
                    answer = fanVideoLoaded;
                    return true;
                case "cacheVideo":
                    string loadReceiver = (string)args[1];
                    Frames.Next(() => { fanVideoLoaded = true; Frames.SendMessage(loadReceiver, "VideoDidLoad", null); });
                    return true;
                case "showVideo":
                    if (!fanVideoLoaded) return true;
                    fanVideoLoaded = false;
                    string receiver = (string)args[0];
                    Console.WriteLine("[FAN] rewarded video shown");
                    foreach (string message in new[] { "VideoWillLogImpression", "VideoDidComplete", "VideoWillClose", "VideoDidClose" })
                        Frames.SendMessage(receiver, message, null);
                    return true;
            }
            return false;
        }
    }
}
