// Stand-in for Unity's legacy social API (UnityEngine.SocialPlatforms and UnityEngine.Social): the interfaces that a
// platform, its users and its achievements implement, and Social's blank achievement and leaderboard. No platform
// service is reached.
using System;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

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
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IAchievement
    {
        void ReportProgress(Action<bool> callback);
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
    }

    public interface IAchievementDescription { }

    public interface IScore { }

    public interface ILeaderboard
    {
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
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>A blank achievement, as Social's local platform creates it.</summary>
    public class Achievement : IAchievement
    {
        public string id { get; set; } = "unknown";
        public double percentCompleted { get; set; }
        /// <summary>
        /// In this stub, completed turns true once percentCompleted reaches 100. In Unity it is a
        /// separate flag, which a new achievement holds false whatever its percentage.
        /// </summary>
        public bool completed { get { return percentCompleted >= 100.0; } }
        public bool hidden { get { return false; } }
        public DateTime lastReportedDate { get { return DateTime.MinValue; } }
        /// <summary>
        /// In this stub, this always calls back false and reaches no platform. Unity passes the id
        /// and percentage on to the active platform's ReportProgress.
        /// </summary>
        public void ReportProgress(Action<bool> callback) { callback(false); }
    }

    /// <summary>A blank leaderboard, as Social's local platform creates it.</summary>
    public class Leaderboard : ILeaderboard
    {
        public string title { get { return string.Empty; } }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.IAchievement CreateAchievement() { return new SocialPlatforms.Impl.Achievement(); }
        public static SocialPlatforms.ILeaderboard CreateLeaderboard() { return new SocialPlatforms.Impl.Leaderboard(); }
    }
}
