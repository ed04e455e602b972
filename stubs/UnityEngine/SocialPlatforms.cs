// Stand-in for the Unity engine (UnityEngine): Social and Game Center as on a device without an account; each call is printed and answers no. Part of stubs/, see README.md.
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        // The local user of a device without an account: never authenticated.
        sealed class LocalUser : ILocalUser
        {
            public string userName { get { return "Uninitialized"; } }
            public string id { get { return "0"; } }
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("[Social] localUser.Authenticate()");
                callback?.Invoke(false);
            }
        }

        static readonly ILocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            Console.WriteLine("[Social] LoadAchievements()");
            callback?.Invoke(new IAchievement[0]);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("[Social] ReportProgress(\"" + achievementID + "\", " + progress.ToString(CultureInfo.InvariantCulture) + ")");
            callback?.Invoke(false);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[Social] ReportScore(" + score + ", \"" + board + "\")");
            callback?.Invoke(false);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            Console.WriteLine("[Social] LoadScores(\"" + leaderboardID + "\")");
            callback?.Invoke(new IScore[0]);
        }

        public static void ShowAchievementsUI() { Console.WriteLine("[Social] ShowAchievementsUI()"); }
        public static void ShowLeaderboardUI() { Console.WriteLine("[Social] ShowLeaderboardUI()"); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today = 0, Week = 1, AllTime = 2 }

    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }

    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
            Console.WriteLine("[Social] GameCenterPlatform.ShowDefaultAchievementCompletionBanner(" + (value ? "true" : "false") + ")");
        }

        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
        {
            Console.WriteLine("[Social] GameCenterPlatform.ShowLeaderboardUI(\"" + leaderboardID + "\", " + timeScope + ")");
        }

        public static void ResetAllAchievements(Action<bool> callback)
        {
            Console.WriteLine("[Social] GameCenterPlatform.ResetAllAchievements()");
            callback?.Invoke(false);
        }
    }
}
