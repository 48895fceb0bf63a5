/*
 * Fires a tutorial trigger every time the game controller reports that the dice phase was skipped.
 */
using SolroRel.CombatEvent;

namespace SolroRel.Tutorials
{
    public class SkippedDicePhaseTrigger : GenericTrigger
	{
		public override void Activate()
		{
			GameController.OnSkippedDicePhase += OnSkippedDicePhase;
		}

		public override void Deactivate()
		{
			GameController.OnSkippedDicePhase -= OnSkippedDicePhase;
		}

		private void OnSkippedDicePhase()
		{
			Trigger();
		}
	}
}
