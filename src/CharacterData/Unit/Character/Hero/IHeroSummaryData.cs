/*
 * Adds a hero's default name and editor name to the shared summary data.
 */
namespace CharacterData.Hero
{
    public interface IHeroSummaryData : Unit.ISummaryData
    {
        string DefaultName { get; }
        string EditorName { get; }
    }
}
