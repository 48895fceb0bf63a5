using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using SolroRel.Units;
using SolroRel.GridSystem;
using SolroRel.LineOfSightSystem;

namespace SolroRel.Abilities.PhysicalEffects
{
	/// <summary>
	/// Phsyical Effects like Push or Pull need to use this class.
	/// </summary>
	public class Push : PhysicalEffect
	{
		/// <summary>
		/// Maximum number of squares each unit is pushed.
		/// </summary>
		protected int distance = 1;
		
		public Push( int distance ) : base()
		{
			this.distance = distance;
			name = string.Format( "推动{0}", distance );
		}

        public int Distance
        {
            get { return distance; }
        }

        public override void Resolve( SolroRel.Combat.CombatAction combatAction )
        {
            if( !( combatAction.Source is IUnitScript ) )
                return;

            // The source unit requesting the push
            IUnitScript sourceUnit = (IUnitScript)combatAction.Source;

            // Need to push all targets away from the source unit
            // Return if we didn't hit any targets
            if( combatAction.targetSquares.Length == 0 )
                return;
            
            List<IUnitScript> targets = new List<IUnitScript>();
            for( int i = 0; i < combatAction.targetSquares.Length; i++ )
            {
                if( combatAction.targetSquares[ i ].IsOccupiedByUnit )
                    targets.Add( combatAction.targetSquares[ i ].OccupyingObject as IUnitScript );
            }

            // List is empty, so we didn't hit any targets
            if( targets.Count == 0 )
                return;

            GridPoint source = sourceUnit.GridPoint;
            Vector3 centerPos = sourceUnit.WorldPos;
            // The farthest units move first, so inner units can follow into squares the outer ones
            // vacate instead of being blocked by them.
            targets = targets.OrderByDescending( x => Vector3.Distance( centerPos, x.WorldPos ) ).ToList();

            for( int i = 0; i < targets.Count; i++ )
            {
                IUnitScript targetUnit = targets[ i ];

                // Clamping gives one step per axis, so a diagonal offset pushes diagonally: (3,-1)
                // becomes (1,-1).
                GridPoint direction = targetUnit.CurrentSquare.GridPoint - source;
                direction.x = Mathf.Clamp( direction.x, -1, 1 );
                direction.y = Mathf.Clamp( direction.y, -1, 1 );

                // Now we need to find the GridPoint to push this unit
                ISquareScript targetSquare = targetUnit.CurrentSquare;
                int pushDistance = distance;
                // Steps one square at a time and stops at the first missing, closed or
                // out-of-sight square, so a unit may move fewer squares than the distance, or
                // none.
                while( pushDistance > 0 )
                {
                    pushDistance--;
                    ISquareScript nextSquare = DungeonController.GetSquareScript( targetSquare.GridPoint + direction );
                    if( nextSquare != null && nextSquare.IsOpen && LineOfSight.HasLineOfSightFromTo( source, nextSquare.GridPoint ) )
                    {
                        targetSquare = nextSquare;
                    }
                    else
                    {
                        pushDistance = 0;
                    }
                }

                // If no step succeeded, targetSquare is still the unit's own square, so it is
                // cleared and re-occupied in place.
                if( targetSquare != null )
                {
                    // Remove the target from the old square
                    ISquareScript oldSquare = targetUnit.CurrentSquare;
                    oldSquare.ClearOccupation();

                    // Set the source to the new square
                    targetSquare.Occupy( targetUnit );
                    targetUnit.SetSquare( targetSquare );
                    Selvefen.Animation.Animate.LocalPosition( targetUnit.transform, targetUnit.CurrentSquare.WorldPos, .2f );
                    Debug.Log( string.Format( "\t战斗日志: {0} 将 {1} 推开了！", sourceUnit.Name, targetUnit.Name ) );
                }
            }
            // The delay matches the 0.2 s move animation.
            combatAction.SetDelayAfterResolve( .2f );

        }
	}
}
