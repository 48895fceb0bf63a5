/*
 * Names the categories of goal an AI agent can pursue.
 */
namespace SolroRel.AI
{
    public enum GoalType
    {
        Offensive,
        Defensive,
        Neutral,
        MapObjective
    }
}
