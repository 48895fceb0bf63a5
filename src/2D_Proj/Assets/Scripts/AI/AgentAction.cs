/*
 * Abstract serializable base for AI agent actions that keeps an action type, a goal type and a
 * move preference in Unity-serialized fields. Each subclass decides how the move preference is
 * exposed.
 */
using System;
using UnityEngine;

namespace SolroRel.AI {
    [Serializable]
    public abstract class AgentAction {

        [SerializeField]
        protected AgentMovePreference _movePreference;

        public abstract AgentMovePreference MovePreference { get; set; }
        public AgentActionType ActionType { get { return _actionType; } set { _actionType = value; } }
        public GoalType GoalType { get { return _goalType; } set { _goalType = value; } }

        [SerializeField]
        private AgentActionType _actionType;
        [SerializeField]
        private GoalType _goalType;

        public AgentAction(AgentActionType actionType, GoalType goalType, AgentMovePreference? movePreference = null) {
            _actionType = actionType;
            _goalType = goalType;
            // An omitted preference falls back to None.
            _movePreference = movePreference.HasValue ? movePreference.Value : AgentMovePreference.None;
        }

    }
}
