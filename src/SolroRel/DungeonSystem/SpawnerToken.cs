using System;
using CharacterData.Spawner;
using UnityEngine;

namespace SolroRel.DungeonSystem
{
    /// <summary>
    /// A spawn point placed on an encounter's grid.
    /// </summary>
    [Serializable]
    public class SpawnerToken
    {
        public GridPoint GridPos;
        public bool Persistent;
        [SerializeField]
        private SpawnerSummaryData _summaryData;

        public ISpawnerSummaryData SummaryData { get { return _summaryData; } }
    }
}
