/*
 * An objective's progress, an encounter's victory result, and text that a display can show.
 */
namespace SolroRel.TileObjectives
{
    public enum ObjectiveState : int
    {
        Inactive = 0,
        Active = 1,
        Completed = 2,
        Failed = 3,
        Queued = 4
    }

    public enum VictoryState : int
    {
        None = 0,
        Victory = 1,
        Defeat = 2
    }

    public interface IDisplayText
    {
        string DisplayText { get; }
    }
}
