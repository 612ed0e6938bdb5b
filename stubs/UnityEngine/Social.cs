// Stand-in for the Unity engine (Social, UnityEngine.SocialPlatforms): the engine can't be had here; no platform, the user is never signed in and every report fails.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public enum UserState { Online = 0, OnlineAndAway = 1, OnlineAndBusy = 2, Offline = 3, Playing = 4 }

    public interface IAchievement
    {
        void ReportProgress(Action<bool> callback);
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; set; }
        string title { get; }
        Texture2D image { get; }
        string achievedDescription { get; }
        string unachievedDescription { get; }
        bool hidden { get; }
        int points { get; }
    }

    public interface IScore
    {
        void ReportScore(Action<bool> callback);
        string leaderboardID { get; set; }
        long value { get; set; }
        DateTime date { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
        bool loading { get; }
        string id { get; set; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
        string title { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        IAchievement CreateAchievement();
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
        void LoadFriends(ILocalUser user, Action<bool> callback);
        void LoadScores(ILeaderboard board, Action<bool> callback);
        bool GetLoading(ILeaderboard board);
    }

    // No game service here: sign-in never succeeds, reports never go anywhere.
    internal sealed class LocalUserStandIn : ILocalUser
    {
        public string userName => "";
        public string id => "0";
        public bool isFriend => false;
        public UserState state => UserState.Offline;
        public Texture2D image => null;
        public IUserProfile[] friends => new IUserProfile[0];
        public bool authenticated => false;
        public bool underage => false;
        /// <summary>
        /// Authenticate always reports false here and authenticated stays false, while Unity can
        /// sign the user in when the platform has a social service.
        /// </summary>
        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        public void Authenticate(Action<bool, string> callback) { callback?.Invoke(false, "No social platform"); }
        public void LoadFriends(Action<bool> callback) { callback?.Invoke(false); }
    }

    internal sealed class AchievementStandIn : IAchievement
    {
        public string id { get; set; } = "";
        public double percentCompleted { get; set; }
        public bool completed => false;
        public bool hidden => false;
        public DateTime lastReportedDate => DateTime.MinValue;
        public void ReportProgress(Action<bool> callback) { callback?.Invoke(false); }
    }

    internal sealed class SocialPlatformStandIn : ISocialPlatform
    {
        readonly LocalUserStandIn m_user = new LocalUserStandIn();
        public ILocalUser localUser => m_user;
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { callback?.Invoke(new IUserProfile[0]); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback?.Invoke(new IAchievementDescription[0]); }
        public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
        public IAchievement CreateAchievement() => new AchievementStandIn();
        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback?.Invoke(new IScore[0]); }
        /// <summary>
        /// CreateLeaderboard gives null in this stub, unlike Unity, which hands back a leaderboard
        /// object, so code that sets its id at once throws a NullReferenceException here.
        /// </summary>
        public ILeaderboard CreateLeaderboard() => null;
        /// <summary>
        /// Both UI calls do nothing in this stub, while Unity asks the active platform to show its
        /// achievements or leaderboard screen.
        /// </summary>
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void Authenticate(ILocalUser user, Action<bool> callback) { callback?.Invoke(false); }
        public void LoadFriends(ILocalUser user, Action<bool> callback) { callback?.Invoke(false); }
        public void LoadScores(ILeaderboard board, Action<bool> callback) { callback?.Invoke(false); }
        public bool GetLoading(ILeaderboard board) => false;
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform s_active;

        public static ISocialPlatform Active
        {
            get => s_active ?? (s_active = new SocialPlatformStandIn());
            set => s_active = value;
        }
        public static ILocalUser localUser => Active.localUser;
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) => Active.LoadUsers(userIDs, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) => Active.LoadAchievementDescriptions(callback);
        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) => Active.LoadScores(leaderboardID, callback);
        public static ILeaderboard CreateLeaderboard() => Active.CreateLeaderboard();
        public static IAchievement CreateAchievement() => Active.CreateAchievement();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
