/*
 * Serializable record of completed quests that copies the details passed to its constructor into a
 * public list.
 */
using System;
using System.Collections.Generic;

namespace DataStorage
{
    [Serializable]
    public class QuestCompletionData
    {
        public List<QuestCompletionDetails> CompletedQuests;

        public QuestCompletionData( params QuestCompletionDetails[] questsCompleted )
        {
            CompletedQuests = new List<QuestCompletionDetails>( questsCompleted );
        }
    }
}
