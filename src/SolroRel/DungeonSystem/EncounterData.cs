/*
 * Holds the hero, monster and spawner tokens that an encounter places; each array starts empty
 * rather than null.
 */
using System;

namespace SolroRel.DungeonSystem
{
    /// <summary>
    /// What an encounter places on its grid.
    /// </summary>
    [Serializable]
    public class EncounterData
    {
        public HeroToken[] HeroTokens = new HeroToken[0];
        public MonsterToken[] MonsterTokens = new MonsterToken[0];
        public SpawnerToken[] SpawnerTokens = new SpawnerToken[0];

        /// <summary>
        /// Makes a shallow copy, so the clone shares the same three token arrays.
        /// </summary>
        public EncounterData Clone
        {
            get { return (EncounterData)MemberwiseClone(); }
        }
    }
}
