/*
 * Serializable agent action that passes its action type, goal type and move preference on to
 * AgentAction. It overrides MovePreference to read and write the inherited field, and maps
 * IAgentAction's type members onto the base properties.
 */
using System;
using UnityEngine;

namespace SolroRel.AI
{
    [Serializable]
    public class MovementAgentAction : AgentAction, IAgentAction
    {
        public MovementAgentAction(AgentActionType actionType, GoalType goaltype, AgentMovePreference movePreference)
            : base(actionType, goaltype, movePreference)
        {
        }

        #region Base Overrides

        public override AgentMovePreference MovePreference
        {
            get { return _movePreference; }
            set { _movePreference = value; }
        }

        AgentActionType IAgentAction.ActionType
        {
            get { return ActionType; }
        }

        GoalType IAgentAction.GoalType
        {
            get { return GoalType; }
        }

        #endregion

    }

}
