/*
 * Picks spawn tokens from a pool using filter settings taken either from darkness-meter action
 * data or from a faction and rank pair. GetSpawnTokens returns one identifier match repeated, or
 * random picks from the pool narrowed by faction, rank and level.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Spawning
{
    public class SpawnActionFilter
    {
        private Faction _factionFilter;
        private UnitRank _rankFilter;
        private string _enemyIdentifier = string.Empty;
        /// <summary>
        /// A value of -1 means no level filtering; only values of zero or more narrow the pool.
        /// </summary>
        private int _levelFilter = -1;
        /// <summary>
        /// The number of tokens returned; a zero or negative value yields an empty array.
        /// </summary>
        private int _count = 1;

        public SpawnActionFilter(CharacterData.Spawner.DarknessMeterActionFilters darknessMeterFilters)
        {
            _enemyIdentifier = darknessMeterFilters.EnemeyIdentifier;
            _factionFilter = darknessMeterFilters.Faction;
            _rankFilter = darknessMeterFilters.Rank;
            _levelFilter = darknessMeterFilters.Level;
            _count = darknessMeterFilters.Quantity;
        }

        public SpawnActionFilter(Faction factionFilter, UnitRank rankFilter)
        {
            _enemyIdentifier = string.Empty;
            _factionFilter = factionFilter;
            _rankFilter = rankFilter;
            _levelFilter = -1;
            _count = 1;
        }

        public SpawnToken[] GetSpawnTokens(List<SpawnToken> spawnPool)
        {
            List<SpawnToken> spawnTokens = new List<SpawnToken> ();
            // A non-empty identifier overrides the faction, rank and level filters.
            if(!string.IsNullOrEmpty (_enemyIdentifier))
            {
                string identifier = _enemyIdentifier;
                SpawnToken foundToken = spawnPool.FirstOrDefault(x => x.UnitID == identifier);

                // A missing unit is only logged, so the returned array then holds _count null
                // entries.
                if (foundToken == null)
                    Debug.LogWarning(string.Format("Warning! Spawn Action Filter created a null token for Unit ID - {0}", identifier));

                for(int i = 0; i < _count; i++)
                {
                    spawnTokens.Add(foundToken);
                }

                return spawnTokens.ToArray();
            }

            Faction independentFactionFilter = _factionFilter;
            UnitRank independentRankFilter = _rankFilter;
            int independentLevelFilter = _levelFilter;

            List<SpawnToken> filteredSpawnPool = new List<SpawnToken>(spawnPool);

            // Faction.Player means no faction filtering here; otherwise a token passes if its
            // faction flags share any bit with the filter.
            if (independentFactionFilter != Faction.Player) 
            {
                filteredSpawnPool = filteredSpawnPool.Where (x => ((x.Faction & independentFactionFilter) != 0)).ToList ();
            }

            if (independentRankFilter != UnitRank.NONE) 
            {
                filteredSpawnPool = filteredSpawnPool.Where (x => ((x.Rank & independentRankFilter) != 0)).ToList ();
            }

            if (independentLevelFilter >= 0) 
            {
                filteredSpawnPool = filteredSpawnPool.Where (x => (x.UnitLevel == independentLevelFilter)).ToList ();
            }

            if (filteredSpawnPool.Count == 0) 
            {
                Debug.LogWarning(string.Format("SpawnActionFilter: Warning! Returning an empty array! (pool count {3}) ({0}, {1}, {2})", independentFactionFilter, independentRankFilter, independentLevelFilter, spawnPool.Count));
                return new SpawnToken[0];
            }

            // Picks are made with replacement, and integer Random.Range excludes its upper bound,
            // so each index is 0 to Count-1. With 3 tokens and a count of 5, at least one token is
            // returned more than once.
            for (int i = 0; i < _count; i++) 
            {
                int index = Random.Range (0, filteredSpawnPool.Count);
                spawnTokens.Add (filteredSpawnPool[index]);
            }

            return spawnTokens.ToArray ();
        }
    }
}
