/*
 * Picks random free squares near a centre point for a list of spawn tokens, then hands the tokens
 * and squares to the spawn controller. Preresolve must run before Resolve, because it fills
 * spawnPositions and allSquares. Resolve then sets a delay that grows with the number of tokens.
 */
using System.Collections.Generic;
using UnityEngine;
using SolroRel.Abilities;
using SolroRel.GridSystem;
using SolroRel.Spawning;
using SolroRel.Units;
using SolroRel.Zones;

namespace SolroRel.Combat
{
	public class SpawnAction : CombatAction
	{
		protected GameObject spawnEffectPrefab;
		protected List<SpawnToken> spawnTokens = new List<SpawnToken>();
		/// <summary>
		/// Preresolve fills this in the order the squares are picked. It may hold fewer entries
		/// than spawnTokens when the zone runs out of squares.
		/// </summary>
		protected List<GridPoint> spawnPositions = new List<GridPoint>();
		protected GridPoint spawnCenter = GridPoint.zero;
		
		public SpawnAction(ICombatObject source,
		                   List<SpawnToken> spawnTokens, GridPoint spawnCenter,
		                   GameObject spawnEffectPrefab)
		{
			this.source         = source;
			this.spawnTokens    = spawnTokens;
			this.spawnCenter    = spawnCenter;
			this.spawnEffectPrefab = spawnEffectPrefab;

			this.combatPhase   = CombatPhase.Normal;
			this.effectType    = AbilityType.Spawning;
		}

		public override CombatActionType ActionType { get { return CombatActionType.SpawnerAction; } }
		
		public override float DefaultDelayTime { get { return 0.6f; } }
		
		public override void Preresolve()
		{
			List<GridPoint> availableSquares = GridZoneController.GetSpawnZone(spawnCenter, 2);
			spawnPositions = new List<GridPoint>();
			
			// Each chosen square is removed from the pool, so no two tokens share a square. The
			// loop ends early if the zone empties.
			while((availableSquares.Count > 0) && (spawnPositions.Count < spawnTokens.Count))
			{
				GridPoint randomSquare = availableSquares[ Random.Range(0, availableSquares.Count) ];
				spawnPositions.Add(randomSquare);
				availableSquares.Remove(randomSquare);
			}

			List<ISquareScript> squares = new List<ISquareScript>();
			
			for(int i = 0; i < spawnPositions.Count; i++)
			{
				squares.Add( DungeonController.GetSquareScript(spawnPositions[i]) );
			}
			
			allSquares = squares.ToArray();
		}
		
		public override void Resolve()
		{
			SpawnController.Instance.ResolveSpawnAction(source, spawnTokens, spawnPositions, spawnEffectPrefab);
			
			float delayPerSpawn = 0.4f;//0.3f + 0.1f
			// This counts tokens rather than placed positions, so three tokens give 1.2 seconds.
			delayAfterResolve = (spawnTokens.Count * delayPerSpawn);
		}
	}
}
