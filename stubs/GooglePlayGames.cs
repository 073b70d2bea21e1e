// Stand-in for the Play Games sign-in and leaderboard service: the local user signs in at once,
// and each board keeps its best score. It is not the service.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

    public class PlayGamesPlatform : ISocialPlatform {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public ILocalUser localUser { get; } = new PlayGamesLocalUser();

        public static void Activate() { Social.Active = Instance; }

        public void ReportScore(long score, string board, Action<bool> callback) {
            scores[board] = Math.Max(score, best(board));
            callback(true);
        }

        public void ShowLeaderboardUI(string board) {
            Console.WriteLine("Leaderboard " + board + ": " + best(board));
        }

        long best(string board) {
            long score;
            scores.TryGetValue(board, out score);
            return score;
        }
    }

    public class PlayGamesLocalUser : ILocalUser {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback) {
            authenticated = true;
            callback(true);
        }
    }
}

namespace GooglePlayGames.BasicApi { }
