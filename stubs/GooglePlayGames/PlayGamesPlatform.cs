// Stand-in for the Google Play Games plugin for Unity (GooglePlayGames): what it has beyond Unity's Social API,
// on a device without a Play Games account; each call is printed and answers no. Part of stubs/, see README.md.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Instance { get { return instance; } }

        /// <summary>Adds steps to an incremental achievement: no player is signed in, so it fails.</summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Console.WriteLine("[PlayGames] IncrementAchievement(\"" + achievementID + "\", " + steps + ")");
            callback?.Invoke(false);
        }

        /// <summary>Shows one leaderboard's window.</summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("[PlayGames] ShowLeaderboardUI(\"" + leaderboardId + "\")");
        }
    }
}
