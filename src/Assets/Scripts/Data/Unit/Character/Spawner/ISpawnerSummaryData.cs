/*
 * Marker interface that adds no members to Unit.ISummaryData.
 */
namespace CharacterData.Spawner
{
    public interface ISpawnerSummaryData : Unit.ISummaryData
    {
    }
}
