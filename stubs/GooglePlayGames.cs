// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi), a sign-in
// service, plain: signing in succeeds, a frame later, only when the host has set an account name;
// achievements and scores are recorded while signed in.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>The account on this device, set by the host; null when there is none.</summary>
        public static string accountName;

        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public ILocalUser localUser => user;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>The answer comes in the next frame.</summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            Host.NextFrame(() =>
            {
                user.userName = accountName ?? "";
                user.authenticated = accountName != null;
                callback(user.authenticated);
            });
        }

        public void SignOut()
        {
            user.authenticated = false;
            user.userName = "";
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) achievements[achievementID] = progress;
            callback(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) scores[board] = score;
            callback(user.authenticated);
        }

        public void ShowAchievementsUI()
        {
            foreach (KeyValuePair<string, double> a in achievements) Debug.Log("Achievement " + a.Key + ": " + a.Value + "%");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName { get; internal set; } = "";
    }
}
