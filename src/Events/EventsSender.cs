using System.Collections.Generic;
using BRANODEX.Utils;
using Levels;
using LineCustomization;

namespace Events
{
    /// <summary>
    /// The game's analytics events, sent through the PluginManager's analytics.
    /// </summary>
    public static class EventsSender
    {
        public static void GetHPInterfaceReport(LevelBase level, string action)
        {
            InterfaceReport("Get HP interface", level, action);
        }

        public static void LevelUnlockInterfaceReport(LevelBase level, string action)
        {
            InterfaceReport("Level unlock interface", level, action);
        }

        public static void GetCoinsInterfaceReport(LevelBase level, string action)
        {
            InterfaceReport("Get coins interface", level, action);
        }

        public static void GetHeartsInterfaceReport(LevelBase level, string action)
        {
            InterfaceReport("Get hearts interface", level, action);
        }

        public static void LuckyBoxUIReport(string action, bool videoAvailable)
        {
            Send("Lucky box interface", new Dictionary<string, string> { { "action", action }, { "video_available", videoAvailable.ToString() } });
        }

        public static void EventCubeReport(LevelBase level, string action, string result)
        {
            Send("Event cube", new Dictionary<string, string> { { "level", LevelName(level) }, { "action", action }, { "result", result } });
        }

        public static void SpecialGemsActivityOpenReport(int openedGifts, string action, string result)
        {
            Send("Special gems activity", new Dictionary<string, string> { { "opened_gifts", openedGifts.ToString() }, { "action", action }, { "result", result } });
        }

        public static void CoinsProducedReport(int amount, EventsDataNames.CurrencyFields.ProduceSources source)
        {
            Send("Coins produced", new Dictionary<string, string> { { "amount", amount.ToString() }, { "source", source.ToString() } });
        }

        public static void LineSkinUnlockReport(UnlockLineSource source, int unlockedCount, string lineName)
        {
            Send("Line skin unlock", new Dictionary<string, string> { { "source", source.ToString() }, { "unlocked_count", unlockedCount.ToString() }, { "line", lineName } });
        }

        private static void InterfaceReport(string eventName, LevelBase level, string action)
        {
            Send(eventName, new Dictionary<string, string> { { "level", LevelName(level) }, { "action", action } });
        }

        private static string LevelName(LevelBase level)
        {
            return level != null ? level.Name : "none";
        }

        private static void Send(string eventName, Dictionary<string, string> parameters)
        {
            if (PMLogger.DEBUG) PMLogger.Log("Event " + eventName);
            PluginManager.LogEvent(eventName, parameters);
        }
    }
}
