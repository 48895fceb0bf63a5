/*
 * A tutorial slide that completes as soon as any unit ends its activation. It sets
 * allowInputCascade on while waiting.
 */
using SolroRel.CombatEvent;
using SolroRel.Units;

namespace SolroRel.Tutorials
{
	public class WaitForActivationEnd : TutorialSlide
	{
		public override void Activate()
		{
			base.Activate();

			allowInputCascade = true;

			CombatEvents.OnUnitEndedActivation += OnUnitEndedActivation;
		}

		public override void Deactivate()
		{
			base.Deactivate();

			CombatEvents.OnUnitEndedActivation -= OnUnitEndedActivation;
		}

		private void OnUnitEndedActivation(ICombatObject combatObject)
		{
			// The unit argument is not inspected, so the first activation end of any unit
			// completes the slide.
			Completed();
		}
	}
}
