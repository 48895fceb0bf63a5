/*
 * Turns a unit's death into a queued combat action. It always runs in the Instant phase, does no
 * preresolve work, calls the source's Death when resolved, and uses a fixed 0.5 default delay.
 */
using SolroRel.Abilities;
using SolroRel.Units;

namespace SolroRel.Combat
{
    public class DeathAction : CombatAction
    {
        public DeathAction(ICombatObject source)
        {
            this.source = source;
            combatPhase = CombatPhase.Instant;
        }

        public override CombatActionType ActionType
        {
            get { return CombatActionType.DeathAction; }
        }

        public override float DefaultDelayTime
        {
            get { return 0.5f; }
        }

        public override void Preresolve()
        {
        }

        public override void Resolve()
        {
            // source unit is triggering death animation and cleanup process
            source.Death();
        }
    }
}
