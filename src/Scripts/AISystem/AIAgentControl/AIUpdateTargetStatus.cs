/*
 * Rates how well a unit's ability reaches its targets, in this order: the first listed target in
 * range now, then in range after moving, then any enemy of the unit's allegiance in range, else
 * none.
 */
using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.Factions;
using SolroRel.Targeting;
using SolroRel.Units;

namespace SolroRel.AI
{
	public class AIUpdateInRangeStatus
	{
		public AIUpdateInRangeStatus()
		{
		}

		public TargetInRangeStatus UpdateInRangeStatus(IUnitScript unit, IAbilityComponent abilityComponent, List<ITargetable> targets)
		{
			if (targets == null || targets.Count <= 0)
			{
				return TargetInRangeStatus.NoTargetsInRange;
			}
			// Only the first entry counts as the primary target, so the order of the list decides
			// which target that is.
			ITargetable target = targets[0];
			bool targetInRange = TargetingHelper.TargetPointInRange(unit, abilityComponent, target.GridPoint);
			if (targetInRange)
			{
				return TargetInRangeStatus.PrimaryTargetInRange;
			}
			bool targetInRangeAfterMoving = TargetingHelper.TargetPointInRangeAfterMoving(unit, abilityComponent, target.GridPoint);
			if (targetInRangeAfterMoving)
			{
				return TargetInRangeStatus.PrimaryTargetInRangeAfterMove;
			}
			// This fallback ignores the passed list, checks every enemy of the unit's allegiance,
			// and does not consider moving.
			List<ITargetable> allEnemyTargets = UnitHelper.GetAllEnemyTargets(unit.Allegiance);
			List<GridPoint> pointsFrom = TargetingHelper.GetGridPointsFrom(allEnemyTargets);
			bool anyTargetInRange = TargetingHelper.AnyTargetPointsInRange(unit, abilityComponent, pointsFrom);
			if (anyTargetInRange)
			{
				return TargetInRangeStatus.SecondaryTargetInRange;
			}
			return TargetInRangeStatus.NoTargetsInRange;
		}
	}
}
