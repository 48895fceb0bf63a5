/*
 * Describes a walking movement component whose power is the movement range and which does not
 * trigger defenses.
 */
using SolroRel.Units;

namespace SolroRel
{
	namespace Abilities
	{
		public class MoveWalk : AbilityComponent, IAbilityComponent
		{
			public MoveWalk(int movementRange, IAbility parentAbility, int componentIndex)
			{
				this.componentIndex = componentIndex;
				this.parentAbility = parentAbility;
				abilityType = AbilityType.MovementWalk;
				triggersDefenses = false;
				power = movementRange;
				// For example, a movement range of 3 gives the component name "Move3".
				componentName = string.Format("Move{0}", power);
			}
		}
	}
}
