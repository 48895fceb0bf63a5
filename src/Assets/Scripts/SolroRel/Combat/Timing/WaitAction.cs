/*
 * Pauses the combat sequence in whichever phase it was created for: it covers no squares and only
 * sets delayAfterResolve to the given duration.
 */
using SolroRel.Abilities;

namespace SolroRel.Combat
{
	public class WaitAction : CombatAction
	{
		protected float duration = 1f;
		
		public WaitAction(float duration, CombatPhase combatPhase)
		{
			this.duration = duration;
			this.combatPhase = combatPhase;
		}

		public override CombatActionType ActionType { get { return CombatActionType.WaitAction; } }
		
		public override float DefaultDelayTime { get { return 0; } }
		
		public override void Preresolve()
		{
		}
		
		public override void Resolve()
		{
			delayAfterResolve = duration;
		}
	}
}
