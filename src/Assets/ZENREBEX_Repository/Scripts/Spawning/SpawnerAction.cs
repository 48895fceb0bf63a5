/*
 * Builds a spawn action from a DarknessMeterAction. The constructor copies its cost and on-death
 * flag and wraps each of its filters in a SpawnActionFilter. GetSpawnTokens later runs every
 * filter over a shared spawn pool.
 */
using CharacterData.Spawner;
using System.Collections.Generic;

namespace SolroRel.Spawning
{
    public class SpawnerAction : ISpawnerAction
    {
        protected bool                  triggerOnDeath          = false;
        protected int                   darknessCost            = 1;

        /// <summary>
        /// Starts empty and is replaced by ParseFilters, so an action with no filters returns an
        /// empty token array.
        /// </summary>
        protected SpawnActionFilter[]   spawnActionFilters      = new SpawnActionFilter[0];

        public SpawnerAction(DarknessMeterAction darknessMeterAction)
        {
            darknessCost        = darknessMeterAction.Cost;
            triggerOnDeath      = darknessMeterAction.IsOnDeath;

            ParseFilters(darknessMeterAction);
        }

        public int DarknessCost
        {
            get
            {
                return darknessCost;
            }
        }

        public bool TriggerOnDeath
        {
            get
            {
                return triggerOnDeath;
            }
        }

        private void ParseFilters(DarknessMeterAction darknessMeterAction)
        {
            spawnActionFilters = new SpawnActionFilter[darknessMeterAction.DarknessMeterFilters.Count];
            for (int i = 0; i < spawnActionFilters.Length; i++)
            {
                spawnActionFilters[i] = new SpawnActionFilter(darknessMeterAction.DarknessMeterFilters[i]);
            }
        }

        #region Methods

        public SpawnToken[] GetSpawnTokens(List<SpawnToken> spawnPool)
        {
            List<SpawnToken> spawnTokens = new List<SpawnToken>();

            foreach(SpawnActionFilter filter in spawnActionFilters)
            {
                // Results are joined in filter order. Nothing here removes duplicates, so a token
                // returned by two filters appears twice.
                spawnTokens.AddRange(filter.GetSpawnTokens(spawnPool));
            }

            return spawnTokens.ToArray();
        }

        #endregion
    }
}
