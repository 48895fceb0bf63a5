/*
 * Gives each AI agent a goal: an agent without one starts Offensive, and an Offensive agent below
 * half health is switched to a new Defensive goal.
 */
using System.Collections.Generic;

namespace SolroRel.AI
{
	public class AIAgentGoals
	{
		public AIAgentGoals()
		{
		}

		public void UpdateAgentGoals(List<AIAgent> agents)
		{
			foreach (AIAgent aiAgent in agents)
			{
				this.UpdateAgentGoals(aiAgent);
			}
		}

		public void UpdateAgentGoals(AIAgent agent)
		{
			if (agent.Goal == null)
			{
				agent.SetNewGoal(new Goal(GoalType.Offensive));
			}
			if (agent.Unit.HealthPercent < 0.5f && agent.Goal.Type == GoalType.Offensive)
			{
				agent.SetNewGoal(new Goal(GoalType.Defensive));
			}
		}
	}
}
