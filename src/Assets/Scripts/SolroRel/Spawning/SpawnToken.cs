/*
 * Holds the identity, faction, rank and level of one enemy to spawn. These are read once from an
 * IEnemySummaryData in the constructor and kept in readonly fields, so a token cannot change after
 * it is built.
 */
using CharacterData.Enemy;
using SolroRel.Units;

namespace SolroRel.Spawning
{
    public class SpawnToken
    {
        private readonly Faction _faction;
        private readonly UnitRank _rank;
        private readonly int _unitLevel;

        private readonly string _unitID = string.Empty;
        private readonly string _unitName = string.Empty;
        
        /// <summary>
        /// A null summary throws a NullReferenceException here.
        /// </summary>
        public SpawnToken(IEnemySummaryData enemySummaryData)
        {
            _unitID = enemySummaryData.Identifier;
            _unitName = enemySummaryData.Name;
            _faction = enemySummaryData.Faction;
            _rank = enemySummaryData.Rank;
            _unitLevel = enemySummaryData.Level;
        }

        public string UnitID { get { return _unitID; } }
        public string UnitName { get { return _unitName; } }
        public Faction Faction { get { return _faction; } }
        public UnitRank Rank { get { return _rank; } }
        public int UnitLevel { get { return _unitLevel; } }
    }
}
