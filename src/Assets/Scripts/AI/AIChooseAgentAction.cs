using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using SolroRel.Pathfinding;
using SolroRel.GridSystem;
using SolroRel.Zones;
using SolroRel.Abilities;
using SolroRel.Units;
using SolroRel.Targeting;
using SolroRel.AI.Priority;

/// <summary>
/// Handles an Agent network and AgentActions.
/// </summary>
namespace SolroRel.AI
{
    /// <summary>
    /// Chooses an Agent action to attempt using a Action Priority Queue
    /// </summary>
    public class AIChooseAgentAction
    {
        /// <summary>
        /// All units should have at least one move action.
        /// </summary>
        IAgentAction[] defaultMoveWalkActions =
        {
            new MovementAgentAction
            (
                AgentActionType.MoveToTarget,
                GoalType.Offensive,
                AgentMovePreference.BeforeAction
            ),
            new MovementAgentAction
            (
                AgentActionType.MoveToNearestAlly,
                GoalType.Defensive,
                AgentMovePreference.AfterAction
            ),
            new MovementAgentAction
            (
                AgentActionType.Sit,
                GoalType.Offensive,
                AgentMovePreference.AfterAction
            )
        };

        /// <summary>
        /// All units should have at least one offensive action.
        /// </summary>
        IAgentAction defaultOffensiveAction = new AimedAgentAction
            (
                AgentActionType.AttackTarget,
                GoalType.Offensive
            );

        /// <summary>
        /// All units should have at least one support action.
        /// </summary>
        IAgentAction defaultSupportiveAction = new AimedAgentAction
            (
                AgentActionType.SupportAlly,
                GoalType.Defensive
            );

        /// <summary>
        /// All units should have at least one spawn action.
        /// </summary>
        IAgentAction defaultSpawningAction = new AimedAgentAction
            (
                AgentActionType.SpawnNearTarget,
                GoalType.Defensive
            );

        /// <summary>
        /// All units should have at least one move aim action.
        /// </summary>
        IAgentAction defaultMoveAimAction = new AimedAgentAction
            (
                AgentActionType.MoveToTarget,
                GoalType.Offensive
            );

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AIChooseAgentAction()
        {}

        /// <summary>
        /// Attempts to choose a move.
        /// </summary>
        /// <param name="unit">Unit in question.</param>
        /// <param name="ability">AbilityComponent being used.</param>
        /// <param name="goal">Goal in question.</param>
        /// <param name="targetInRangeStatus">Status of in range chesk.</param>
        /// <returns>IAgentAction with highest priority.</returns>
        public IAgentAction ChooseMove(IUnitScript unit, IAbilityComponent ability, Goal goal, TargetInRangeStatus targetInRangeStatus)
        {
            // If unit is scattering, only actions are to move towards party members.
            if (unit.Scattering)
            {
                // Scattering skips scoring entirely. Goal and range status are ignored, and a new
                // action is built on each call.
                return new MovementAgentAction
                (
                    AgentActionType.MoveToNearestSquadLeader,
                    GoalType.Defensive,
                    AgentMovePreference.AfterAction
                );
            }

            List<IAgentAction> moveActions = GetMoveActions(unit);

            // Scores are kept on the wrappers rather than on the actions, so shared default
            // actions carry no priority from one call to the next.
            List<PrioritizedAction> prioritizedActions = CreatePrioritizedActions(moveActions);

            // ref is required because the sort replaces the list instead of reordering it in
            // place. Without ref the caller would keep the unsorted list and return whichever
            // action came first. OrderByDescending is stable, so ties keep their input order.
            PrioritizeMoveActions(ref prioritizedActions, unit, goal, (targetInRangeStatus == TargetInRangeStatus.PrimaryTargetInRange));

            return HighestPriorityValidAction(prioritizedActions);
        }

        /// <summary>
        /// Attempts to choose an action.
        /// </summary>
        /// <param name="unit">Unit in question.</param>
        /// <param name="ability">AbilityComponent being used.</param>
        /// <param name="goal">Goal in question.</param>
        /// <returns>IAgentAction with highest priority.</returns>
        public IAgentAction ChooseAction(IUnitScript unit, IAbilityComponent ability, Goal goal)
        {
            List<IAgentAction> aimedActions = GetAimedActions(unit, ability.Type);

            List<PrioritizedAction> prioritizedActions = CreatePrioritizedActions(aimedActions);

            // ref is needed here for the same reason: the sort reassigns the list.
            PrioritizeActions(ref prioritizedActions, unit, ability, goal);

            return HighestPriorityValidAction(prioritizedActions);
        }

        /// <summary>
        /// Retrieves a list of all move actions.
        /// </summary>
        /// <param name="unit">Unit in question.</param>
        /// <returns>All available move actions for unit.</returns>
        private List<IAgentAction> GetMoveActions(IUnitScript unit)
        {
            // Copying keeps the fallback below from replacing or altering the unit's own
            // collection.
            List<IAgentAction> moveActions = new List<IAgentAction>(unit.GetAIMoveActions());

            if (moveActions.Count == 0)
            {
                // The defaults are used only when the unit supplies no move actions at all. They
                // are never merged with a non-empty set.
                moveActions = new List<IAgentAction>(defaultMoveWalkActions);
            }

            return moveActions;
        }

        /// <summary>
        /// Retrieves a list of all aimed actions.
        /// </summary>
        /// <param name="unit">Unit in question.</param>
        /// <param name="abilityType">Ability Type in question.</param>
        /// <returns>All available aimed actions for unit.</returns>
        private List<IAgentAction> GetAimedActions(IUnitScript unit, AbilityType abilityType)
        {
            // The copy is what gets the default appended, so the unit's own collection is left
            // unchanged.
            List<IAgentAction> aimedActions = new List<IAgentAction>(unit.GetAIAimedActions());
            // Only one default is considered, the one for this ability type. Other types add
            // nothing.
            AddDefaultAimedActionForAbilityType(aimedActions, abilityType);

            return aimedActions;
        }

        /// <summary>
        /// Adds default action type for aimed actions.
        /// </summary>
        /// <param name="aimedActions">Current aimed actions.</param>
        /// <param name="abilityType">Current ability.</param>
        private void AddDefaultAimedActionForAbilityType(List<IAgentAction> aimedActions, AbilityType abilityType)
        {
            if (abilityType == AbilityType.Offensive)
            {
                // A default is added only when no action of the same ActionType exists, so a
                // unit's own version takes its place. The default objects are shared fields and
                // are reused on every call.
                if (!aimedActions.Any(item => item.ActionType == AgentActionType.AttackTarget))
                {
                    aimedActions.Add(defaultOffensiveAction);
                }
            }
            else if (abilityType == AbilityType.Supportive)
            {
                if (!aimedActions.Any(item => item.ActionType == AgentActionType.SupportAlly))
                {
                    aimedActions.Add(defaultSupportiveAction);
                }
            }
            else if (abilityType == AbilityType.Spawning)
            {
                if (!aimedActions.Any(item => item.ActionType == AgentActionType.SpawnNearTarget))
                {
                    aimedActions.Add(defaultSpawningAction);
                }
            }
            else if (abilityType == AbilityType.MovementAim)
            {
                // This aimed MoveToTarget default is separate from the MoveToTarget entry in the
                // move defaults.
                if (!aimedActions.Any(item => item.ActionType == AgentActionType.MoveToTarget))
                {
                    aimedActions.Add(defaultMoveAimAction);
                }
            }
        }

        /// <summary>
        /// Creates a list of Prioritized Actions with the input actions.
        /// </summary>
        /// <param name="agentActions">Actions that are going to be prioritized.</param>
        /// <returns>List of prioritized actions.</returns>
        private List<PrioritizedAction> CreatePrioritizedActions(List<IAgentAction> agentActions)
        {
            List<PrioritizedAction> prioritizedActions = new List<PrioritizedAction>();
            for (int i = 0; i < agentActions.Count; i++)
            {
                prioritizedActions.Add(new PrioritizedAction(agentActions[i]));
            }

            return prioritizedActions;
        }

        /// <summary>
        /// Adds priority points to move actions.
        /// </summary>
        /// <param name="prioritizedActions">Actions to prioritize.</param>
        /// <param name="unit">Unit in question.</param>
        /// <param name="goal">Goal in question.</param>
        /// <param name="primaryTargetInRange">Primary target in range.</param>
        private void PrioritizeMoveActions(ref List<PrioritizedAction> prioritizedActions, IUnitScript unit, Goal goal, bool primaryTargetInRange)
        {
            // Each rule adds 10, so a move action scores 0 to 30 above its start. Say the goal is
            // Offensive, the unit has not acted and the primary target is out of range. With the
            // defaults, MoveToTarget gets 30, Sit 10 and MoveToNearestAlly 0. After acting with
            // the target in range, Sit gets 20 while MoveToTarget and MoveToNearestAlly tie at 10.
            for (int i = 0; i < prioritizedActions.Count; i++)
            {
                // If goal and action are aligned, move actions priority increases.
                if (prioritizedActions[i].action.GoalType == goal.Type)
                {
                    // Goal alignment is scored the same as each timing rule, so it can be
                    // outweighed by the other two bonuses together.
                    prioritizedActions[i].priority += 10;
                }

                // Move BeforeAction Action Types are favored if unit has not performed an action this turn.
                // Move AfterAction Action Types are favored if unit has performed an action this turn.
                if (prioritizedActions[i].action.MovePreference == AgentMovePreference.BeforeAction &&
                    !unit.PerformedActionThisTurn)
                {
                    prioritizedActions[i].priority += 10;
                }
                else if (prioritizedActions[i].action.MovePreference == AgentMovePreference.AfterAction &&
                         unit.PerformedActionThisTurn)
                {
                    prioritizedActions[i].priority += 10;
                }

                // MoveToTarget is favored while no Primary Target is in range.
                if (prioritizedActions[i].action.ActionType == AgentActionType.MoveToTarget &&
                    !primaryTargetInRange)
                {
                    prioritizedActions[i].priority += 10;
                }
            }

            // Coalesce priorities.
            prioritizedActions = prioritizedActions
                    .OrderByDescending(item => item.priority)
                    .ToList();
        }

        /// <summary>
        /// Adds priority points to actions.
        /// </summary>
        /// <param name="prioritizedActions">Actions to prioritize.</param>
        /// <param name="unit">Unit in question.</param>
        /// <param name="ability">AbilityComponent being used.</param>
        /// <param name="goal">Goal in question.</param>
        private void PrioritizeActions(ref List<PrioritizedAction> prioritizedActions, IUnitScript unit, IAbilityComponent ability, Goal goal)
        {
            for (int i = 0; i < prioritizedActions.Count; i++)
            {
                // If goal and action are aligned, action priority increases.
                if (prioritizedActions[i].action.GoalType == goal.Type)
                {
                    // In this method the goal bonus can tie with the AOE bonus but never beats the
                    // SupportAlly bonus.
                    prioritizedActions[i].priority += 10;
                }

                // AttackTargetAOE Bias for AOE Abilities
                if (ability.IsAreaOfEffect &&
                    prioritizedActions[i].action.ActionType == AgentActionType.AttackTargetAOE)
                {
                    prioritizedActions[i].priority += 10;
                }

                // SupportAlly Bias for Supportive Abilities
                if (ability.Type == AbilityType.Supportive &&
                    prioritizedActions[i].action.ActionType == AgentActionType.SupportAlly)
                {
                    // 50 is more than the 20 that the goal and AOE bonuses can add together. A
                    // SupportAlly action therefore outranks any other action that starts level
                    // with it, whatever the goal.
                    prioritizedActions[i].priority += 50;
                }

                Debug.Log(String.Format("action priority for {0} is ({1})", prioritizedActions[i].action.ActionType, prioritizedActions[i].priority));
            }

            // Coalesce priorities.
            prioritizedActions = prioritizedActions
                    .OrderByDescending(item => item.priority)
                    .ToList();
        }

        /// <summary>
        /// Finds first valid action in the priority list.
        /// </summary>
        /// <param name="prioritizedActions">Prioritized action list.</param>
        /// <returns>First valid action in the priority list.</returns>
        private IAgentAction HighestPriorityValidAction(List<PrioritizedAction> prioritizedActions)
        {
            if (prioritizedActions.Count > 0)
            {
                // The list arrives sorted by descending priority, so index 0 is the top score. An
                // empty list yields null. ChooseMove never reaches that case, but ChooseAction can
                // when the unit has no aimed actions and the ability type is none of the four with
                // a default.
                return prioritizedActions[0].action;
            }
            return null;
        }
    }
}
