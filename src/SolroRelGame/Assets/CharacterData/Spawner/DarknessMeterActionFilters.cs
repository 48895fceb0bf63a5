/*
 * Holds the filter settings for one darkness meter action and turns them into a list of enemy
 * summaries. GetEnemies reads the caller's list and has two paths. With a non-empty identifier, it
 * repeats one exact match. Otherwise it narrows the list by faction, rank and level, then draws
 * Quantity random picks. Faction.Player, UnitRank.None and a negative level each mean "don't
 * filter on this". Either path logs a warning when it returns an empty array.
 */
using System;
using System.Collections.Generic;
using SolroRel.Units;
using UnityEngine;
using System.Linq;


namespace CharacterData.Spawner
{
    [Serializable]
    public class DarknessMeterActionFilters
    {
        #region Member Variables - Private Variables

        #region Serialized Variables

        // Filter values.
        [SerializeField]
        private string _enemyIdentifier;
        [SerializeField]
        private Faction _factionFilter;
        [SerializeField]
        private int _levelFilter;
        [SerializeField]
        private int _quantity;
        [SerializeField]
        private UnitRank _rankFilter;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the values as given, with no range checks. A quantity of zero or less later
        /// yields an empty result.
        /// </summary>
        public DarknessMeterActionFilters(Faction faction, UnitRank rank, int level, string enemyIdentifier, int quantity)
        {
            _factionFilter = faction;
            _rankFilter = rank;
            _levelFilter = level;
            _enemyIdentifier = enemyIdentifier;
            _quantity = quantity;
        }
        /// <summary>
        /// Overload to override not requiring a string to be entered.
        /// </summary>
        /// <param name="faction"></param>
        /// <param name="rank"></param>
        /// <param name="level"></param>
        public DarknessMeterActionFilters(Faction faction, UnitRank rank, int level, int quantity)
            : this(faction, rank, level, null, quantity)
        {
        }
        /// <summary>
        /// Overload for a single enemy defined by ID
        /// </summary>
        /// <param name="enemyIdentifier"></param>
        public DarknessMeterActionFilters(string enemyIdentifier, int quantity = 1)
            : this(Faction.Player, UnitRank.None, -1, enemyIdentifier, quantity)
        {
        }

        #endregion

        #region Public Properties

        public string EnemeyIdentifier
        {
            get { return _enemyIdentifier; }
        }


        public Faction Faction
        {
            get { return _factionFilter; }
        }
        public int Level
        {
            get { return _levelFilter; }
        }
        public int Quantity
        {
            get { return _quantity; }
        }
        public UnitRank Rank
        {
            get { return _rankFilter; }
        }

        #endregion

        #region Public Methods

        public CharacterData.Enemy.EnemySummaryData[] GetEnemies(List<CharacterData.Enemy.EnemySummaryData> enemyList)
        {

            List<CharacterData.Enemy.EnemySummaryData> enemySummaryList = new List<CharacterData.Enemy.EnemySummaryData>();
            // A non-empty identifier takes precedence, and the faction, rank and level filters are
            // then ignored entirely.
            if (!string.IsNullOrEmpty(_enemyIdentifier))
            {
                string identifier = _enemyIdentifier;
                // Only the first summary with a matching Identifier is used, so duplicate
                // identifiers in the list are never reached.
                CharacterData.Enemy.EnemySummaryData enemySummaryData = enemyList.FirstOrDefault(x => x.Identifier == identifier);
                if (enemySummaryData != null)
                {
                    // The same summary instance is added Quantity times. For example, a quantity
                    // of 3 returns one enemy three times.
                    for (int i = 0; i < _quantity; i++)
                    {
                        enemySummaryList.Add(enemySummaryData);
                    }
                }

                if (enemySummaryList.Count == 0)
                {
                    Debug.LogWarning(string.Format("Warning! Darkness Meter Action Filter returning 0 enemies for the following: unit ID {0};", identifier));
                }
                return enemySummaryList.ToArray();
            }

            UnitRank rank = _rankFilter;
            int level = _levelFilter;
            // Works on a copy, and each filter below builds a new list, so the caller's list is
            // left unchanged.
            List<CharacterData.Enemy.EnemySummaryData> enemySummaries = new List<CharacterData.Enemy.EnemySummaryData>(enemyList);
            if (_factionFilter != Faction.Player)
            {
                // Uses a bitwise test, so an enemy passes when its faction shares at least one
                // flag bit with the filter value.
                enemySummaries = enemySummaries.Where(x => (x.Faction & _factionFilter) != 0).ToList();
            }

            if (rank != UnitRank.None)
            {
                enemySummaries = enemySummaries.Where(x => (x.Rank & rank) != 0).ToList();
            }

            // Only negative levels skip this filter. A level of 0 keeps just the level-0 enemies.
            if (level >= 0)
            {
                enemySummaries = enemySummaries.Where(x => x.Level == level).ToList();
            }

            if (enemySummaries.Count > 0)
            {
                for (int i = 0; i < _quantity; i++)
                {
                    // The int overload of Range excludes its upper bound, so index stays within 0
                    // to Count - 1. Draws are with replacement, so with two candidates and a
                    // quantity of 3 at least one enemy repeats.
                    int index = UnityEngine.Random.Range(0, enemySummaries.Count);
                    enemySummaryList.Add(enemySummaries[index]);
                }
            }

            if (enemySummaryList.Count == 0)
            {
                Debug.LogWarning(string.Format("Warning! Darkness Meter Action Filter returning 0 enemies for the following: rank {0}; level {1}", rank, level));
            }

            return enemySummaryList.ToArray();
        }

        #endregion
    }

}
