using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using SolroRel.Units;
using SolroRel.GridSystem;
using SolroRel.LineOfSightSystem;

namespace SolroRel.Abilities.PhysicalEffects
{
	/// <summary>
	/// Phsyical Effects like Push or Pull need to use this class.
	/// </summary>
	public class Pull : PhysicalEffect
	{
		protected int distance = 1;
		
		public Pull( int distance ) : base()
		{
			this.distance = distance;
			name = string.Format( "Pull {0}", distance );
		}

        public int Distance
        {
            get { return distance; }
        }
        
        /// <summary>
        /// Moves every unit standing on a target square toward the source unit.
        /// </summary>
        public override void Resolve( SolroRel.Combat.CombatAction combatAction )
        {
            if( !( combatAction.Source is IUnitScript ) )
                return;

            // The source unit requesting the pull
            IUnitScript sourceUnit = (IUnitScript)combatAction.Source;

            // Need to pull all targets towards the source unit
            // Return if we didn't hit any targets
            if( combatAction.targetSquares.Length == 0 )
                return;
            
            List<IUnitScript> targets = new List<IUnitScript>();
            for( int i = 0; i < combatAction.targetSquares.Length; i++ )
            {
                // Empty target squares are skipped, and only occupied ones yield pull targets.
                if( combatAction.targetSquares[ i ].IsOccupiedByUnit )
                    targets.Add( combatAction.targetSquares[ i ].OccupyingObject as IUnitScript );
            }
            Debug.Log( string.Format( "Found {0} targets for Pull action.", targets.Count ) );

            // List is empty, so we didn't hit any targets
            if( targets.Count == 0 )
                return;

            // Calculate the pull for each unit, from closest to our source position to farthest
            GridPoint source = sourceUnit.GridPoint;
            Vector3 centerPos = sourceUnit.WorldPos;
            // The nearest units move first, so a square one of them vacates can become a landing
            // square for a unit farther out.
            targets = targets.OrderBy( x => Vector3.Distance( centerPos, x.WorldPos ) ).ToList();
            
            for( int i = 0; i < targets.Count; i++ )
            {
                IUnitScript targetUnit = targets[ i ];

                // List of available squares we can pull this unit to
                List<ISquareScript> validLandingSquares = GetValidLandingSquares( source, targetUnit.CurrentSquare.GridPoint );
                if( validLandingSquares.Count == 0 )
                    continue;

                // We currently only allow to pull by distance 1!

                GridPoint direction = targetUnit.CurrentSquare.GridPoint - source;
                // Clamping reduces the offset to one step per axis. For example, source (2,2) and
                // target (5,0) give (3,-2), which becomes (1,-1). The pull then aims at (3,1),
                // next to the source.
                direction.x = Mathf.Clamp( direction.x, -1, 1 );
                direction.y = Mathf.Clamp( direction.y, -1, 1 );
                GridPoint target = source + direction;
                // Grid x/y is compared against square world x/z, so this relies on the two lining
                // up.
                Vector3 pullTowardsPos = new Vector3( target.x, 0, target.y );


                // We need to pull the unit closer when possible
                // Find the square closest to our source position, towards the unit
                validLandingSquares = validLandingSquares.OrderBy( x => Vector3.Distance( pullTowardsPos, x.WorldPos ) ).ToList();

                // The candidate nearest the spot beside the source wins. The count check above
                // guarantees this index exists.
                ISquareScript landingSquare = validLandingSquares[ 0 ];
                
                if(landingSquare != null )
                {
                    // Remove the target from the old square
                    ISquareScript oldSquare = targetUnit.CurrentSquare;
                    // The unit is cleared from its old square before the new one is occupied, so
                    // it is never on two squares.
                    oldSquare.ClearOccupation();

                    // Set the source to the new square
                    landingSquare.Occupy( targetUnit );

                    // Set the new square and animate the movement
                    targetUnit.SetSquare( landingSquare );
                    Selvefen.Animation.Animate.LocalPosition( targetUnit.transform, targetUnit.CurrentSquare.WorldPos, .2f );
                    Debug.Log( string.Format( "\t战斗日志: {0} 将 {1} 拉近了！", sourceUnit.Name, targetUnit.Name ) );
                }
            }
            // The delay matches the 0.2 s move animation.
            combatAction.SetDelayAfterResolve( .2f );
        }

        /// <summary>
        /// Determines which squares along the combat axis, between the source and the target, are open 
        /// and have line of sight from the source to the target.
        /// </summary>
        /// <param name="sourceGridPoint"></param>
        /// <param name="targetGridPoint"></param>
        /// <returns></returns>
        private List<ISquareScript> GetValidLandingSquares( GridPoint sourceGridPoint, GridPoint targetGridPoint )
        {
            // Scans the inclusive rectangle spanned by the two points. Source (2,2) and target
            // (5,0) scan x 2..5 and y 0..2, which is 12 squares.
            List<ISquareScript> validLandingSquares = new List<ISquareScript>();

            int minX = Mathf.Min( sourceGridPoint.x, targetGridPoint.x );
            int maxX = Mathf.Max( sourceGridPoint.x, targetGridPoint.x );
            int minY = Mathf.Min( sourceGridPoint.y, targetGridPoint.y );
            int maxY = Mathf.Max( sourceGridPoint.y, targetGridPoint.y );

            for( int x = minX; x < maxX + 1; x++ )
            {
                for( int y = minY; y < maxY + 1; y++ )
                {
                    ISquareScript square = DungeonController.GetSquareScript( x, y );
                    if( square == null )
                        continue;

                    if( !square.IsOpen )
                        continue;

                    // Line of sight is measured from the source to each square, not from the
                    // target.
                    if( !LineOfSight.HasLineOfSightFromTo( sourceGridPoint, square.GridPoint ) )
                        continue;

                    validLandingSquares.Add( square );
                }
            }           

            return validLandingSquares;
        }
	}
}
