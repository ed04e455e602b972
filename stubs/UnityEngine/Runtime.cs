// Stand-in for the Unity engine (UnityEngine): Application (its network reachability and system language as the
// environment variables DANCING_LINE_NETWORK and DANCING_LINE_LANGUAGE say at boot), Screen, SystemInfo,
// PlayerPrefs (one file under persistentDataPath), Debug (to standard output), Handheld (the activity indicator,
// printed) and QualitySettings. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum DeviceType { Handheld = 1 }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        public static RuntimePlatform platform { get; private set; } = RuntimePlatform.Android;
        public static bool isEditor { get; private set; }
        public static string persistentDataPath { get; private set; }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.example.dancingline";
        /// <summary>Online (on a local network), unless DANCING_LINE_NETWORK names another NetworkReachability.</summary>
        public static NetworkReachability internetReachability { get; set; } = Enum.TryParse(Environment.GetEnvironmentVariable("DANCING_LINE_NETWORK"), out NetworkReachability network) ? network : NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>English, unless DANCING_LINE_LANGUAGE names the phone's language (its ISO 639-1 code, as the Java side gives it).</summary>
        public static SystemLanguage systemLanguage { get; set; } = LanguageOf(Environment.GetEnvironmentVariable("DANCING_LINE_LANGUAGE") ?? "en");

        internal static void Boot(RuntimePlatform platform, bool isEditor, string persistentDataPath)
        {
            Application.platform = platform;
            Application.isEditor = isEditor;
            Application.persistentDataPath = persistentDataPath;
            Directory.CreateDirectory(persistentDataPath);
        }

        // Unity's name of a language: its English name; Chinese is the simplified one
        static SystemLanguage LanguageOf(string isoCode)
        {
            SystemLanguage language;
            if (isoCode == "zh") return SystemLanguage.ChineseSimplified;
            return Enum.TryParse(new CultureInfo(isoCode).EnglishName, out language) ? language : SystemLanguage.Unknown;
        }

        public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
        public static void Quit() { Console.WriteLine("[Application] Quit"); Engine.RequestQuit(); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420f;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Linux host " + Environment.MachineName; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        /// <summary>The phone's memory in MB: this machine's, unless set (a test plays a phone with less).</summary>
        public static int systemMemorySize { get; set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int graphicsMemorySize { get { return 0; } }
        public static bool supportsShadows { get { return false; } }
    }

    // The phone's activity indicator (the spinning wheel over the app): each change is printed.
    public static class Handheld
    {
        public static void StartActivityIndicator() { Console.WriteLine("[Handheld] activity indicator shown"); }
        public static void StopActivityIndicator() { Console.WriteLine("[Handheld] activity indicator hidden"); }
    }

    public static class QualitySettings
    {
        static int level = 3;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }

        static void Set(string key, object value)
        {
            values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        static void Write(string level, object message, Object context)
        {
            Console.WriteLine((level == null ? "" : level + ": ") + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write(null, message, null); }
        public static void Log(object message, Object context) { Write(null, message, context); }
        public static void LogWarning(object message) { Write("Warning", message, null); }
        public static void LogWarning(object message, Object context) { Write("Warning", message, context); }
        public static void LogError(object message) { Write("Error", message, null); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args), null); }
        public static void LogException(Exception exception) { Write("Exception", exception, null); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
