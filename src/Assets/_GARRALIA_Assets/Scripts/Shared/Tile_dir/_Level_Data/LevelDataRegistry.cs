/*
 * Loads every LevelData asset under the Resources folder "Level Assets" once, in the singleton's
 * constructor. Queries are answered by checking levels against quest completion records. A level
 * counts as completed when a record's QuestIdentifier equals the level's UniqueIdentifier. Reading
 * CompletedQuests can itself trigger loading the quest save.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DataStorage;
using ReusableScripts.Generic;
using UnityEngine;

namespace LevelData
{
    public class LevelDataRegistry : Singleton<LevelDataRegistry>
    {
        private List<LevelData> _levelDataInformation;

        public LevelDataRegistry()
        {
            GatherLevelData();
        }

        public ReadOnlyCollection<ILevelData> LevelDataInformation
        {
            get { return _levelDataInformation.Cast<ILevelData>().ToList().AsReadOnly(); }
        }

        public LevelData[] GetAllLevelsNotCompleted()
        {
            return
                _levelDataInformation.Where(
                    x =>
                        Singleton<QuestCompletion>.Instance.CompletedQuests.All(
                            y => y.QuestIdentifier != x.UniqueIdentifier)).ToArray();
        }

        /// <summary>
        /// A level is unlocked when every entry in its UnlockRestrictions matches a completed
        /// quest. A level with no restrictions is therefore always unlocked, because All returns
        /// true on an empty sequence.
        /// </summary>
        public LevelData[] GetAllUnlockedLevels()
        {
            return
                _levelDataInformation.Where(
                    x =>
                        x.UnlockRestrictions.All(
                            y =>
                                Singleton<QuestCompletion>.Instance.CompletedQuests.Any(
                                    z => y.UniqueIdentifier == z.QuestIdentifier))).ToArray();
        }

        public LevelData[] GetAllUnlockedNotCompletedStories()
        {
            // Keeps levels that are both unlocked and not completed, and then only those of the
            // Story type. GetAllLevelsNotCompleted is recomputed for each candidate.
            return GetAllUnlockedLevels().Where(x => GetAllLevelsNotCompleted().Any(y => y.UniqueIdentifier == x.UniqueIdentifier))
                .Where(x => x.QuestType == QuestType.Story).ToArray();
        }

        public ILevelData GetLevelData(string uniqueIdentifier)
        {
            // First throws InvalidOperationException when no level has the given identifier.
            return _levelDataInformation.First(x => x.UniqueIdentifier == uniqueIdentifier);
        }

        private void GatherLevelData()
        {
            _levelDataInformation = new List<LevelData>(Resources.LoadAll<LevelData>("Level Assets"));
        }
    }
}
