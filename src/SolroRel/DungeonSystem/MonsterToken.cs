using System;
using CharacterData.Enemy;
using CharacterData.Spawner;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.DungeonSystem
{
    /// <summary>
    /// A monster placed on an encounter's grid: a given enemy, or a random one of the faction and rank from the
    /// linked spawner's pool.
    /// </summary>
    [Serializable]
    public class MonsterToken
    {
        public GridPoint GridPos;
        public bool Random;
        public Faction Faction;
        public UnitRank Rank;
        [SerializeField]
        private EnemySummaryData _summaryData;
        [SerializeField]
        private SpawnerSummaryData _linkedSpawnerSummary;

        public IEnemySummaryData SummaryData { get { return _summaryData; } }
        public ISpawnerSummaryData LinkedSpawnerSummary { get { return _linkedSpawnerSummary; } }
    }
}
