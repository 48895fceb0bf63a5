/*
 * Pulls a set of units back into the source's unit group. Preresolve collects the squares of the
 * non-null targets into allSquares. Resolve plays the source's rally, adds each target to
 * Source.UnitGroup and clears scattering on unit targets, then waits a fixed 0.4 seconds.
 */
using SolroRel.UnitGroups;
using SolroRel.Units;

namespace SolroRel.Combat
{
    public class RallyAction : CombatAction
    {
        protected ICombatObject[] targets;

        public RallyAction(ICombatObject source, ICombatObject[] targets)
        {
            this.source = source;
            this.targets = targets;

            combatPhase = Abilities.CombatPhase.Instant;
            effectType = Abilities.AbilityType.Supportive;
        }

        public override CombatActionType ActionType { get { return CombatActionType.RallyAction; } }

        /// <summary>
        /// The start delay is 0.6 seconds at Normal game speed and 0.2 seconds at any other speed.
        /// </summary>
        public override float DefaultDelayTime { get { return (PlayerSettingsData.PlayerSettings.GameSpeed == PlayerSettingsData.GameSpeed.Normal) ? 0.6f : 0.2f; } }

        public override void Preresolve()
        {
            System.Collections.Generic.List<ISquareScript> squares = new System.Collections.Generic.List<ISquareScript>();
            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i] != null)
                {
                    squares.Add(targets[i].CurrentSquare);
                }
            }

            allSquares = squares.ToArray();
        }

        public override void Resolve()
        {
            // CallRally runs only when the source is a UnitScript, but any source still adds the
            // targets.
            if (Source is UnitScript)
            {
                (Source as UnitScript).CallRally();
            }

            for (int i = 0; i < targets.Length; i++)
            {
                Source.UnitGroup.AddMember(targets[i]);

                if (targets[i] is UnitScript)
                {
                    (targets[i] as UnitScript).SetScatterState(false);
                    (targets[i] as UnitScript).WasRallied();
                }
            }

            delayAfterResolve = 0.4f;
        }
    }
}
