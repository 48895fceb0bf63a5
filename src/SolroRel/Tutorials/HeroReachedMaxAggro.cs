/*
 * Fires a tutorial trigger when a unit of rank Hero reports an aggro gain that brings its aggro to
 * 9. Gains by units of other ranks are ignored.
 */
using SolroRel.CombatEvent;
using SolroRel.Units;

namespace SolroRel.Tutorials
{
    public class HeroReachedMaxAggro : GenericTrigger
	{
		public override void Activate()
		{
			CombatEvents.OnUnitGainedAggro += OnUnitGainedAggro;
		}

		public override void Deactivate()
		{
			CombatEvents.OnUnitGainedAggro -= OnUnitGainedAggro;
		}

		private void OnUnitGainedAggro(IUnitScript unitScript, int currentAggro)
		{
			if (unitScript == null || unitScript.Rank != UnitRank.Hero) { return; }

			// This is an exact match. A gain reported as 8 or as 10 does not fire; only the value
			// 9 does.
			if (currentAggro == 9)
			{
				Trigger();
			}
		}
	}
}
