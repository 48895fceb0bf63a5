/*
 * Turns an agent's chosen action type into a concrete result. The result is a unit plus a target
 * grid point, and for aimed actions also the ability component to use. Each action type is sent to
 * a dedicated solver object, with the enemy or ally list that the type needs. An action type with
 * no mapping logs an error and returns null, so callers must handle a null result.
 */
using System.Collections.Generic;
using SolroRel.AI.ActionSolvers;
using SolroRel.Abilities;
using SolroRel.Targeting;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.AI
{
	public class SolvedMoveAction
	{
		public SolvedMoveAction(IUnitScript unit, GridPoint target)
		{
			this.unit = unit;
			this.target = target;
		}

		public IUnitScript unit;
		/// <summary>
		/// The GridPoint.zero default is replaced by the constructor, which sets every field.
		/// </summary>
		public GridPoint target = GridPoint.zero;
	}

	public class SolvedAimedAction
	{
		public SolvedAimedAction(IUnitScript unit, IAbilityComponent ability, GridPoint target)
		{
			this.unit = unit;
			this.ability = ability;
			this.target = target;
		}

		public IUnitScript unit;
		public IAbilityComponent ability;
		public GridPoint target = GridPoint.zero;
	}

	public static class AIActionInterpreter
	{
		public static SolvedMoveAction InterpretMoveAction(AgentActionType actionType, IUnitScript unit,
			List<ITargetable> enemyTargets, List<ITargetable> allyTargets, IAbilityComponent ability)
		{
			// Sit and MoveToNearestSquadLeader solve from the unit alone; MoveToNearestAlly uses
			// the ability but no target list.
			switch (actionType)
			{
				case AgentActionType.MoveToTarget:
					return new SolveMoveToTarget().Solve(unit, enemyTargets, ability);
				case AgentActionType.Sit:
					return new SolveSit().Solve(unit);
				case AgentActionType.MoveToNearestAlly:
					return new SolveMoveToNearestAlly().Solve(unit, ability);
				case AgentActionType.MoveToNearestSquadLeader:
					return new SolveMoveToNearestSquadLeader().Solve(unit);
				default:
					// MoveToAllies and every attack type reach here, because they are only handled
					// as aimed actions.
					Debug.LogError(string.Format("Interpret Move Action ERROR! Cannot solve for {0}", actionType));
					return null;
			}
		}

		public static SolvedAimedAction InterpretAimedAction(AgentActionType actionType, IUnitScript unit,
			List<ITargetable> enemyTargets, List<ITargetable> allyTargets, IAbilityComponent ability)
		{
			switch (actionType)
			{
				case AgentActionType.AttackTarget:
					return new SolveAttackTarget().Solve(unit, enemyTargets, ability);
				case AgentActionType.AttackTargetAOE:
					return new SolveAttackTargetAOE().Solve(unit, enemyTargets, ability);
				case AgentActionType.SupportAlly:
					return new SolveSupportAlly().Solve(unit, allyTargets, ability);
				case AgentActionType.SpawnNearTarget:
					// Spawning near a target reuses the attack solver against enemy targets, so
					// the spawn point is chosen the way an attack target is.
					return new SolveAttackTarget().Solve(unit, enemyTargets, ability);
				// Movement action types are also valid here, solved as jumps: toward enemies for
				// MoveToTarget and toward allies for the three ally and squad-leader types.
				case AgentActionType.MoveToTarget:
					return new SolveJumpToTarget().Solve(unit, enemyTargets, ability);
				case AgentActionType.MoveToNearestAlly:
					return new SolveJumpToTarget().Solve(unit, allyTargets, ability);
				case AgentActionType.MoveToAllies:
					return new SolveJumpToTarget().Solve(unit, allyTargets, ability);
				case AgentActionType.MoveToNearestSquadLeader:
					return new SolveJumpToTarget().Solve(unit, allyTargets, ability);
				default:
					Debug.LogError(string.Format("Interpret Aimed Action ERROR! Cannot solve for {0}", actionType));
					return null;
			}
		}
	}
}
