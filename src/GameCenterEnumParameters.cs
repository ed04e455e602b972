/*
 * Leaderboard scope choices; LeaderboardTimeScope numbers all 0, today 1 and week 2.
 */
using UnityEngine;

public enum LeaderboardScope {GlobalAllTime, GlobalWeek, GlobalDay, FriendsAllTime};

public enum LeaderboardTimeScope {all = 0, today, week};
