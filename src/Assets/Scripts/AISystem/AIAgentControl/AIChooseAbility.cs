/*
 * Picks which cast-triggered ability a unit will use, from the abilities it can currently cast
 * with its assigned dice. ChooseUnitAbility chooses at random and falls back to the standard
 * attack. ChooseInRangeAbility returns the first ability whose first component can reach one of
 * the given targets, or null. Both methods prefer abilities that have a dice casting requirement
 * over those that do not.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.Abilities;
using SolroRel.Targeting;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.AI
{
	public class AIChooseAbility
	{
		public AIChooseAbility()
		{
		}

		public IAbility ChooseUnitAbility(IUnitScript unit, Goal goal)
		{
			// The standard attack is the result when no OnCast ability is castable with the unit's
			// current dice.
			IAbility ability = null;
			ability = unit.StandardAttack;

			List<IAbility> allCastableAbilities = (from item in unit.GetAbilities(AbilityTriggerType.OnCast)
				where item.IsCastable(unit.AssignedDice)
				select item).ToList<IAbility>();

			// Abilities with a face requirement are ranked above plain castable ones, so any of
			// them is picked before a requirement-free ability.
			List<IAbility> abilitiesWithRequirements = (from item in allCastableAbilities
				where item.CastingRequirement != ActionDiceFace.None
				select item).ToList<IAbility>();

			if (abilitiesWithRequirements.Count > 0)
			{
				// Random.Range with int arguments excludes the upper bound, so the index always
				// falls in 0..Count-1.
				ability = abilitiesWithRequirements[Random.Range(0, abilitiesWithRequirements.Count)];
			}
			else if (allCastableAbilities.Count > 0)
			{
				ability = allCastableAbilities[Random.Range(0, allCastableAbilities.Count)];
			}

			return ability;
		}

		public IAbility ChooseInRangeAbility(IUnitScript unit, Goal goal, List<ITargetable> targets)
		{
			List<IAbility> allCastableAbilities = (from item in unit.GetAbilities(AbilityTriggerType.OnCast)
				where item.IsCastable(unit.AssignedDice)
				select item).ToList<IAbility>();

			List<IAbility> abilitiesWithRequirements = (from item in allCastableAbilities
				where item.CastingRequirement != ActionDiceFace.None
				select item).ToList<IAbility>();

			foreach (IAbility ability in abilitiesWithRequirements)
			{
				List<GridPoint> pointsFrom = TargetingHelper.GetGridPointsFrom(targets);
				// Only the ability's first component (GetFirst) is tested for range; the order of
				// GetAbilities decides the winner when several reach.
				if (TargetingHelper.AnyTargetPointsInRange(unit, ability.GetFirst(), pointsFrom))
				{
					return ability;
				}
			}
			// This second pass also rechecks the requirement abilities that already failed above,
			// since allCastableAbilities includes them.
			foreach (IAbility castableAbility in allCastableAbilities)
			{
				List<GridPoint> pointsFrom = TargetingHelper.GetGridPointsFrom(targets);
				if (TargetingHelper.AnyTargetPointsInRange(unit, castableAbility.GetFirst(), pointsFrom))
				{
					return castableAbility;
				}
			}
			// Null means nothing castable reaches any target, including when targets is empty.
			return null;
		}
	}
}
