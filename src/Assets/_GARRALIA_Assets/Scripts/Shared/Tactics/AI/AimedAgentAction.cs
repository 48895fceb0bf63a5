/*
 * An agent action with no movement preference: the getter always returns None and the setter
 * discards any value. The explicit IAgentAction members forward ActionType and GoalType to the
 * base class values.
 */
using System;
using CharacterData.Ability;
using UnityEngine;

namespace SolroRel.AI
{
    [Serializable]
    public class AimedAgentAction : AgentAction, IAgentAction
    {
        public AimedAgentAction(AgentActionType actionType, GoalType goalType)
            : base(actionType, goalType)
        {
        }

        public override AgentMovePreference MovePreference
        {
            get { return AgentMovePreference.None; }
            set { }
        }

        AgentActionType IAgentAction.ActionType
        {
            get { return ActionType; }
        }

        GoalType IAgentAction.GoalType
        {
            get { return GoalType; }
        }
    }
}
