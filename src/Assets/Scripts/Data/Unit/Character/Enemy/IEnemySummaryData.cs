/*
 * Extends the shared summary data with an enemy's faction, level and rank.
 */
using SolroRel.Units;

namespace CharacterData.Enemy
{
    public interface IEnemySummaryData : Unit.ISummaryData
    {
        Faction Faction { get; }
        int Level { get; }
        UnitRank Rank { get; }
    }
}
