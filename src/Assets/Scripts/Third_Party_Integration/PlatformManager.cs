/*
 * Abstract base that lets a Unity component serve as an ISocialPlatform. Every interface member is
 * abstract, so each concrete manager supplies its own behaviour for authentication, achievements,
 * leaderboards and UI. It also gives subclasses one shared definition of the known achievements,
 * each pairing an identifier with the stat that drives it and the target that stat must reach.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;


namespace ThirdPartyIntegration
{
    public abstract class PlatformManager : MonoBehaviour, ISocialPlatform
    {
        /// <summary>
        /// Each manager instance builds its own list with two entries: one completing at NumWins 1
        /// and one at FeetTraveled 500.
        /// </summary>
        protected List<Achievement> _achievements = new List<Achievement>()
        {
            new Achievement(AchievementIdentifier.ACH_WIN_ONE_GAME, "NumWins", 1f),
            new Achievement(AchievementIdentifier.ACH_TRAVEL_FAR_SINGLE, "FeetTraveled", 500f)
        };

        #region ISocialPlatform implementation
        public abstract void Authenticate(ILocalUser user, Action<bool> callback);

        public abstract IAchievement CreateAchievement();

        public abstract ILeaderboard CreateLeaderboard();

        public abstract bool GetLoading(ILeaderboard board);

        public abstract void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);

        public abstract void LoadAchievements(Action<IAchievement[]> callback);

        public abstract void LoadFriends(ILocalUser user, Action<bool> callback);

        public abstract void LoadScores(String leaderboardId, Action<IScore[]> callback);

        public abstract void LoadScores(ILeaderboard board, Action<bool> callback);

        public abstract void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);

        public abstract void ReportProgress(string achievementId, double progress, Action<bool> callback);

        public abstract void ReportScore(Int64 score, string board, Action<bool> callback);

        public abstract void ShowAchievementsUI();

        public abstract void ShowLeaderboardUI();

        public abstract ILocalUser localUser { get; }
        #endregion
    }
}
