/*
 * Social platform that logs each call with Debug.Log and answers callbacks at once, with no
 * network work. Authentication, friend loading, progress reports and score reports report success.
 * Loads return empty arrays, except achievement descriptions, which pass null, and board-based
 * score loading, which reports false. Each read of localUser yields a new GenericLocalUser, and
 * blank achievements and leaderboards come from Unity's Social API.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace ThirdPartyIntegration.Generic
{
    public class GenericAchievementManager : PlatformManager
    {
        public override ILocalUser localUser
        {
            get
            {
                Debug.Log("Accessed local user.");
                // A fresh object on every read, so nothing persists between reads.
                return new GenericLocalUser();
            }
        }

        public override void Authenticate(ILocalUser user, Action<bool> callback)
        {
            // The user must be non-null because its id is read for the log. The callback runs
            // before this method returns.
            Debug.Log(String.Format("Authenticated user {0}", user.id));
            callback(true);
        }

        public override IAchievement CreateAchievement()
        {
            Debug.Log("Created a blank achievement");
            return Social.CreateAchievement();
        }

        public override ILeaderboard CreateLeaderboard()
        {
            Debug.Log("Created a blank leaderboard");
            return Social.CreateLeaderboard();
        }

        public override bool GetLoading(ILeaderboard board)
        {
            // The board must be non-null because its title is read. It never reports loading.
            Debug.Log(String.Format("Checked if board {0} is loading", board.title));
            return false;
        }

        public override void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
            Debug.Log("Loaded achievement descriptions");
            // Callers must handle a null array here, unlike the empty arrays the other loads pass.
            callback(null);
        }

        public override void LoadAchievements(Action<IAchievement[]> callback)
        {
            Debug.Log("Loaded achievements");
            callback(new IAchievement[] {});
        }

        public override void LoadFriends(ILocalUser user, Action<bool> callback)
        {
            Debug.Log(String.Format("Loaded friends of user {0}", user.userName));
            callback(true);
        }

        public override void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            Debug.Log(String.Format("Getting score from board {0}", leaderboardID));
            callback(new IScore[] { });
        }

        public override void LoadScores(ILeaderboard board, Action<bool> callback)
        {
            Debug.Log("Loading scores");
            // Reports failure, unlike the string overload, which succeeds with no scores.
            callback(false);
        }

        public override void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            Debug.Log("Loading mulitple users");
            callback(new IUserProfile[] {});
        }

        public override void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log(String.Format("Reported progress of {0} as {1}", achievementID, progress));
            callback(true);
        }

        public override void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log(String.Format("Sent score of {0} to board {1}", score, board));
            callback(true);
        }

        public override void ShowAchievementsUI()
        {
            Debug.Log("Showing Achievement UI");
        }

        public override void ShowLeaderboardUI()
        {
            Debug.Log("Showing leaderboard UI");
        }
    }
}
