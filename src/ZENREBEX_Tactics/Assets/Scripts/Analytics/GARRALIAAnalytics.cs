/*
 * Sends Unity Analytics custom events for level start, completion and quit, quest replay, and tile
 * completion and replay. Each public method writes its arguments into its own static dictionary
 * under fixed keys and passes that dictionary to Analytics.CustomEvent, so the dictionaries are
 * reused across calls rather than allocated per event. The methods are independent and can be
 * called in any order. Every event carries LevelName and Difficulty, and the tile and quest events
 * also carry TileIndex.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

using SolroRel.Adventures;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.Units;
using UnityEngine;

namespace Analytics
{
    public static class GARRALIAAnalytics
    {

        /// <summary>
        /// There is one dictionary per event, kept for the life of the app. Each call overwrites
        /// the same keys, so a dictionary only ever holds the values from its latest call.
        /// </summary>
        static Dictionary<string, object> _levelCompletedDictionary = new Dictionary<string, object>();
        static Dictionary<string, object> _levelQuitDictionary = new Dictionary<string, object>();
        static Dictionary<string, object> _levelStartDictionary = new Dictionary<string, object>();
        static Dictionary<string, object> _questReplayDictionary = new Dictionary<string, object>();
        static Dictionary<string, object> _tileCompleteDictionary = new Dictionary<string, object>();
        static Dictionary<string, object> _tileReplayDictionary = new Dictionary<string, object>();


        public static void LevelCompletedAnalyticEvent(string levelName, string difficultyName)
        {
            _levelCompletedDictionary["LevelName"] = levelName;
            _levelCompletedDictionary["Difficulty"] = difficultyName;
            UnityEngine.Analytics.Analytics.CustomEvent("LevelCompleted", _levelCompletedDictionary);
        }

        /// <summary>
        /// Reports under the event name "LevelQuit", not "LevelRetreat", so queries on the
        /// analytics side must use that name.
        /// </summary>
        public static void LevelRetreatAnalyticsEvent(string levelName, string difficultyName, int tileIndex)
        {
            _levelQuitDictionary["LevelName"] = levelName;
            _levelQuitDictionary["Difficulty"] = difficultyName;
            _levelQuitDictionary["TileIndex"] = tileIndex;
            UnityEngine.Analytics.Analytics.CustomEvent("LevelQuit", _levelQuitDictionary);
        }

        public static void LevelStartAnalyticEvent(string levelName, string difficultyName)
        {
            _levelStartDictionary["LevelName"] = levelName;
            _levelStartDictionary["Difficulty"] = difficultyName;
            UnityEngine.Analytics.Analytics.CustomEvent("LevelStarted", _levelStartDictionary);
        }

        public static void QuestReplayAnalyticsEvent(string levelName, string difficultyName, int tileIndex)
        {
            _questReplayDictionary["LevelName"] = levelName;
            _questReplayDictionary["Difficulty"] = difficultyName;
            _questReplayDictionary["TileIndex"] = tileIndex;
            UnityEngine.Analytics.Analytics.CustomEvent("QuestReplay", _questReplayDictionary);
        }
        
        /// <summary>
        /// The completed tile number is stored under the same "TileIndex" key that the replay
        /// events use.
        /// </summary>
        public static void TileCompleteAnalyticEvent(string levelName, string difficultyName, int tileCompleted)
        {
            _tileCompleteDictionary["LevelName"] = levelName;
            _tileCompleteDictionary["Difficulty"] = difficultyName;
            _tileCompleteDictionary["TileIndex"] = tileCompleted;
            UnityEngine.Analytics.Analytics.CustomEvent("TileComplete", _tileCompleteDictionary);
        }

        public static void TileReplayAnalyticEvent(string levelName, string difficultyName, int tileIndex)
        {
            _tileReplayDictionary["LevelName"] = levelName;
            _tileReplayDictionary["Difficulty"] = difficultyName;
            _tileReplayDictionary["TileIndex"] = tileIndex;
            UnityEngine.Analytics.Analytics.CustomEvent("TileReplay", _tileReplayDictionary);
        }



    }
}
