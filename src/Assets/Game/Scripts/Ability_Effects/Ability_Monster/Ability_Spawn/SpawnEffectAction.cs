/*
 * Spawns one monster per target square, all from a single spawn token built from the stored enemy
 * summary. Each monster is created for the source's player and unit group. A target square that is
 * not open is replaced by the closest open square; if there is none, that target is skipped and
 * the loop moves on to the next one.
 */
using UnityEngine;

using SolroRel.Units;
using SolroRel.GridSystem;
using SolroRel.Spawning;

namespace SolroRel.Abilities
{
    public class SpawnEffectAction : ISpawnEffectAction
    {
        protected CharacterData.Enemy.IEnemySummaryData monsterSummaryData;

        /// <summary>
        /// The constructor takes the concrete EnemySummaryData but stores and exposes it only
        /// through the interface.
        /// </summary>
        public SpawnEffectAction( CharacterData.Enemy.EnemySummaryData monsterSummaryData )
        {
            this.monsterSummaryData = monsterSummaryData;
        }

        /// <summary>
        /// The MonsterSummaryData that defines the monster that will be spawned.
        /// </summary>
        public CharacterData.Enemy.IEnemySummaryData MonsterSummaryData
        {
            get { return monsterSummaryData; }
        }

        public void Resolve( ICombatObject source, ISquareScript[] squares )
        {
            SpawnToken token = new SpawnToken( monsterSummaryData );
            IPlayer player = source.Player;

            // An empty array only logs a warning; the loop below then runs zero times, so nothing
            // spawns.
            if( squares.Length == 0 )
            {
                Debug.LogWarning( string.Format( "Warning! Cannot resolve SpawnEffectAction because we weren't given any target squares!" ) );
            }

            for( int i = 0; i < squares.Length; i++ )
            {
                GridPoint gridPoint = squares[ i ].GridPoint;
                if( !squares[ i ].IsOpen )
                {
                    ISquareScript closestOpenSquare = DungeonController.GetClosestOpenSquare( gridPoint );
                    if( closestOpenSquare != null )
                    {
                        gridPoint = closestOpenSquare.GridPoint;
                    }
                    else
                    {
                        // No valid squares found. Start the next target...
                        continue;
                    }
                }

                // Both flags are passed as true for every spawn.
                SpawnController.SpawnMonsterFromToken( token, player, gridPoint, source.UnitGroup, true, true );
            }
        }
    }
}
