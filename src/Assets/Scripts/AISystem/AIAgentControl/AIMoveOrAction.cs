/*
 * Decides whether an AI unit's next activation step is a move, an action or nothing. The decision
 * uses the unit's move and action flags for this turn and the range of the given ability component
 * against the first target.
 */
using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.Factions;
using SolroRel.Targeting;
using SolroRel.Units;

namespace SolroRel.AI
{
	public class AIMoveOrAction
	{
		public AIMoveOrAction()
		{
		}

		/// <summary>
		/// Given any target, a unit that has only moved acts, one that has only acted moves, and
		/// one that has done both gets None.
		/// </summary>
		public UnitActivationType ChooseActivationType(IUnitScript unit, IAbilityComponent abilityComponent,
			List<ITargetable> targets, TargetInRangeStatus inRangeStatus)
		{
			// With no targets the unit does nothing, even if it could still move or act.
			if (targets.Count == 0)
			{
				return UnitActivationType.None;
			}
			// Only the first target is checked directly; the rest of the list is ignored.
			ITargetable target = targets[0];
			if (unit.MovedThisTurn && !unit.PerformedActionThisTurn)
			{
				return UnitActivationType.Action;
			}
			if (!unit.MovedThisTurn && unit.PerformedActionThisTurn)
			{
				return UnitActivationType.Move;
			}
			if (unit.MovedThisTurn && unit.PerformedActionThisTurn)
			{
				return UnitActivationType.None;
			}
			if (!unit.MovedThisTurn && !unit.PerformedActionThisTurn)
			{
				// For a fresh unit: act if the target is in range, move if moving brings it into
				// range, act if any enemy is already in range, otherwise move toward the enemies.
				bool targetInRange = TargetingHelper.TargetPointInRange(unit, abilityComponent, target.GridPoint);
				if (targetInRange)
				{
					return UnitActivationType.Action;
				}
				bool targetInRangeAfterMoving = TargetingHelper.TargetPointInRangeAfterMoving(unit, abilityComponent, target.GridPoint);
				if (targetInRangeAfterMoving)
				{
					return UnitActivationType.Move;
				}
				List<ITargetable> allEnemyTargets = UnitHelper.GetAllEnemyTargets(unit.Allegiance);
				List<GridPoint> enemyPoints = TargetingHelper.GetGridPointsFrom(allEnemyTargets);
				bool anyTargetInRange = TargetingHelper.AnyTargetPointsInRange(unit, abilityComponent, enemyPoints);
				if (anyTargetInRange)
				{
					return UnitActivationType.Action;
				}
				return UnitActivationType.Move;
			}
			else
			{
				if (!unit.PerformedActionThisTurn)
				{
					return UnitActivationType.Action;
				}
				if (!unit.MovedThisTurn)
				{
					return UnitActivationType.Move;
				}
				return UnitActivationType.None;
			}
		}
	}
}
