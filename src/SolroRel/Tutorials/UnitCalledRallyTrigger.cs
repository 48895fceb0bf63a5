/*
 * Fires a tutorial trigger whenever any non-null unit calls a rally. No allegiance or rank check
 * is made.
 */
using SolroRel.CombatEvent;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Tutorials
{
    public class UnitCalledRallyTrigger : GenericTrigger
	{
		public override void Activate()
		{
			CombatEvents.OnUnitCalledRally += OnUnitCalledRally;
		}

		public override void Deactivate()
		{
			CombatEvents.OnUnitCalledRally -= OnUnitCalledRally;
		}

		private void OnUnitCalledRally(ICombatObject combatObject)
		{
			if (combatObject == null) { return; }
			Trigger();
		}
	}
}
