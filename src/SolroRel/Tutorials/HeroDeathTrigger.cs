/*
 * Fires a tutorial trigger whenever the combat events report the death of a unit whose allegiance
 * is Heroes. Deaths of units with any other allegiance are ignored.
 */
using SolroRel.CombatEvent;
using SolroRel.Units;

namespace SolroRel.Tutorials
{
	public class HeroDeathTrigger : GenericTrigger
	{
		public override void Activate()
		{
			CombatEvents.OnUnitHasDied += OnUnitHasDied;
		}

		public override void Deactivate()
		{
			CombatEvents.OnUnitHasDied -= OnUnitHasDied;
		}

		private void OnUnitHasDied(ICombatObject combatObject)
		{
			// Null reports are dropped before the allegiance is read.
			if (combatObject == null) { return; }

			if (combatObject.Allegiance == Allegiance.Heroes)
			{
				Trigger();
			}
		}
	}
}
