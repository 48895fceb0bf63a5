/*
 * A named enemy table with a category and its enemy summary entries.
 */
using System.Collections.ObjectModel;
using CharacterData.Enemy;

namespace CharacterData.Spawner
{
    public interface IEnemyTable
    {
        EnemyTableCategory Category { get; }
        ReadOnlyCollection<EnemySummaryData> Enemies { get; }
        string Name { get; }
    }
}
