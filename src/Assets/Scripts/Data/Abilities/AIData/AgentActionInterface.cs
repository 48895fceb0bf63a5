namespace SolroRel.AI
{
    public interface IAgentAction
    {
        // Type of the action assigned to this goal
        AgentActionType ActionType { get; }

        // Ai type of goal
        GoalType GoalType { get; }

        // When this action should be used in relation to this goal's movement option
        AgentMovePreference MovePreference { get; }
    }

    public enum AgentMovePreference
    {
        None,
        BeforeAction,
        AfterAction,
    }
}
