/*
 * Google Play Games ids kept as constants. PlayerController passes the leaderboard id to
 * ReportScore and ShowLeaderboardUI, and there is one achievement id per skin.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public static class GPGSIds{

    public const string achievement_skin_5_unlocked = "YOUR_ACHIEVEMENT_SKIN_5_ID";
    public const string achievement_skin_4_unlocked = "YOUR_ACHIEVEMENT_SKIN_4_ID";
    public const string achievement_skin_3_unlocked = "YOUR_ACHIEVEMENT_SKIN_3_ID";
    public const string achievement_skin_2_unlocked = "YOUR_ACHIEVEMENT_SKIN_2_ID";
    public const string achievement_skin_1_unlocked = "YOUR_ACHIEVEMENT_SKIN_1_ID";
    public const string leaderboard_leaderboard = "YOUR_LEADERBOARD_ID";
}
