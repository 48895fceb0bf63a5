/*
 * Wraps a goal type, fixed at construction, that AI agents hold.
 */
namespace SolroRel.AI
{
	public class Goal
	{
		public Goal(GoalType goalType)
		{
			this.Type = goalType;
		}

		public readonly GoalType Type;
	}
}
