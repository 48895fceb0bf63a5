/*
 * Builds the list of quests the player can start, working it out again from the level registry and
 * the completed quests each time the property is read. A level with no unlock restrictions is
 * always listed. Any other level is listed only when every restriction matches a completed quest.
 */
using LevelData;
using ReusableScripts.Generic;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Meta.MetaInformation
{
    public class AvailableQuestInformation
    {
        private List<LevelData.LevelData> _availableQuests = new List<LevelData.LevelData>();

        /// <summary>
        /// Create a new Available Quest container.
        /// </summary>
        public AvailableQuestInformation()
        {
        }

        public ReadOnlyCollection<LevelData.LevelData> AvailableQuests
        {
            get
            {
                UpdateCurrentlyUnlockedLevels();
                return _availableQuests.AsReadOnly();
            }
        }

        /// <summary>
        /// Sets the list of unlocked levels to only be those that have had their unlock requirements completed.
        /// </summary>
        private void UpdateCurrentlyUnlockedLevels()
        {
            // Cleared on each read, so a level whose requirement stops being met drops out.
            _availableQuests.Clear();

            foreach (LevelData.LevelData levelData in Singleton<LevelDataRegistry>.Instance.LevelDataInformation.Cast<LevelData.LevelData>())
            {
                if (levelData.UnlockRestrictions.Count != 0)
                {
                    // Every restriction's UniqueIdentifier must match some completed quest's
                    // QuestIdentifier; with restrictions A and B and only A completed, the level
                    // is skipped.
                    if (!levelData.UnlockRestrictions.All(x => Singleton<DataStorage.QuestCompletion>.Instance.CompletedQuests.Any(y => y.QuestIdentifier == x.UniqueIdentifier)))
                    {
                        continue;
                    }
                }

                _availableQuests.Add(levelData);
            }
        }
    }
}
