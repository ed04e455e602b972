// Stand-in for the Google Play Games plugin for Unity (GooglePlayGames): what it has beyond Unity's Social API,
// on a device without a Play Games account (unless a test's own call signs a player in, for the saved games of
// SavedGame.cs); each call is printed and answers no. Part of stubs/, see README.md.
using System;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
        readonly ISavedGameClient savedGame = new SavedGameClient();

        /// <summary>Only a test's own call sets this: a Play Games player is signed in, until SignOut.</summary>
        public static bool SignedInForTests;

        public static PlayGamesPlatform Instance { get { return instance; } }

        /// <summary>The player's saved games (see SavedGame.cs).</summary>
        public ISavedGameClient SavedGame { get { return savedGame; } }

        public void SignOut()
        {
            Console.WriteLine("[PlayGames] SignOut()");
            SignedInForTests = false;
        }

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
