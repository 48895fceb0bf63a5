/*
 * Moves the acting unit of a combat action to the first target square, provided the source is a
 * unit and that square is open. Board state is updated before any visuals start: the old square is
 * cleared, the target square is occupied, and the unit records its new square. A horizontal move
 * and a vertical animation run together over 0.3 seconds with smoke and a landing sound. The
 * action is then told to wait that long after resolving.
 */
using UnityEngine;

using SolroRel.Units;
using SolroRel.GridSystem;
using SolroRel.LineOfSightSystem;

using Selvefen.Animation;

namespace SolroRel.Abilities.PhysicalEffects
{
    public class Leap : PhysicalEffect
    {
        public Leap() : base()
        {
            name = string.Format( "Leap" );
        }

        public override void Resolve( SolroRel.Combat.CombatAction combatAction )
        {
            // Sources that are not units make the leap do nothing.
            if( !( combatAction.Source is IUnitScript ) )
                return;

            // The source unit requesting the leap
            IUnitScript sourceUnit = (IUnitScript)combatAction.Source;

            // Get the first available square to leap to
            ISquareScript targetSquare = combatAction.targetSquares[ 0 ];
            Vector3 targetPosition = targetSquare.WorldPos;

            // A target square that is not open aborts the leap before any occupancy changes, so
            // the unit stays where it was.
            if( !targetSquare.IsOpen )
                return;

            Debug.Log( string.Format( "{0} is leaping to {1}!", sourceUnit.Name, targetSquare.GridPoint.ToString() ) );

            // Remove the source from the old square
            ISquareScript oldSquare = sourceUnit.CurrentSquare;
            // The null check lets a unit with no current square still leap; there is simply
            // nothing to clear.
            if( oldSquare != null )
                oldSquare.ClearOccupation();

            // Set the source to the new square
            targetSquare.Occupy( sourceUnit );
            // Square and unit are both updated so each side agrees on where the unit stands.
            sourceUnit.SetSquare( targetSquare );

            // Visuals
            float totalTime = .3f;
            Animate.PositionXZ( sourceUnit.transform, targetPosition, totalTime, delay: 0f );
            // Runs for the same totalTime as the horizontal move, so the vertical animation and
            // the slide finish together.
            Animate.PositionY( sourceUnit.transform, 1.5f, 0f, totalTime, delay: 0, curve: AnimationHelper.BellCurve );
            VFX.VFXController.PlayEffectsAt( VFX.VFXType.SmokePuffGround, targetPosition + new Vector3( 0f, .1f, 0f ), totalTime );
            SFX.AudioController.PlaySoundEffect( SFX.SoundEffectID.UnitDropped, targetPosition, totalTime );

            // The post-resolve delay matches the 0.3-second animation, so the action waits for the
            // leap to finish before anything follows.
            combatAction.SetDelayAfterResolve( totalTime );
        }
    }
}
