/*
 * A spawn action carries an enemy summary and resolves from a source object over an array of
 * squares.
 */
using CharacterData.Enemy;

namespace SolroRel.Abilities
{
    public interface ISpawnEffectAction
    {
        IEnemySummaryData MonsterSummaryData { get; }

        void Resolve(Units.ICombatObject source, ISquareScript[] squares);
    }
}
