/*
 * Fires a tutorial trigger whenever the combat events report that a unit with Heroes allegiance
 * received damage. Reports about other units are ignored.
 */
using SolroRel.CombatEvent;
using SolroRel.Units;

namespace SolroRel.Tutorials
{
	public class HeroTookDamageTrigger : GenericTrigger
	{
		public override void Activate()
		{
			CombatEvents.OnUnitReceivedDamage += OnUnitReceivedDamage;
		}

		public override void Deactivate()
		{
			CombatEvents.OnUnitReceivedDamage -= OnUnitReceivedDamage;
		}

		private void OnUnitReceivedDamage(ICombatObject combatObject)
		{
			// Null reports are ignored before the allegiance is read.
			if (combatObject == null) { return; }

			if (combatObject.Allegiance == Allegiance.Heroes)
			{
				Trigger();
			}
		}
	}
}
