/*
 * Spawns enemy units onto the dungeon grid and looks up the data behind them. ResolveSpawnAction
 * starts a coroutine that takes spawn tokens and grid positions in pairs, in order. For each pair
 * it shows a spawner effect, waits, and builds the unit through SpawnMonsterFromToken. Unit data
 * comes from the enemy and spawner asset registries through the static helpers. The static methods
 * read the audio event from the one scene instance, which is stored in Awake and cleared in
 * OnDestroy.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using CharacterData.Enemy;
using CharacterData.Spawner;
using SolroRel.GridSystem;
using SolroRel.SFX;
using SolroRel.UnitGroups;
using SolroRel.VFX;
using SolroRel.Units;
using Unit.Registry;
using ReusableScripts.Generic;

namespace SolroRel.Spawning
{
	public class SpawnController : MonoBehaviour
	{
		//- FIELDS -
		#region Singleton Code
		static SpawnController _instance = null;
		/// <summary>
		/// Holds the last SpawnController that ran Awake. It is null before that and after
		/// OnDestroy.
		/// </summary>
		public static SpawnController Instance { get { return _instance; } }
		
		void Awake()
		{
			_instance = this;
		}
		#endregion
		
		#region Inspector Variables
		[Header("Audio Events")]
		[SerializeField] AudioEvent _spawnUnitAudioEvent;
		#endregion

		//- METHODS -
		#region Queuing Spawn Effects
		public void ResolveSpawnAction(ICombatObject source, List<SpawnToken> spawnTokens, List<GridPoint> spawnPositions, GameObject spawnEffectPrefab)
		{
            // The coroutine removes items from both lists it is given, so the caller's lists are
            // emptied as spawning goes on.
            StartCoroutine(SpawnFromTokensAtPostions(source, spawnTokens, spawnPositions, spawnEffectPrefab));
		}
		
		IEnumerator SpawnFromTokensAtPostions(ICombatObject source, List<SpawnToken> spawnTokens, List<GridPoint> spawnPositions, GameObject spawnEffectPrefab)
		{
            Debug.Log(string.Format("<color=purple>Spawn Controller attempting to spawn {0} units...</color>", spawnTokens.Count));

            // Each unit takes 0.3 + 0.1 = 0.4 seconds, so three tokens finish after about 1.2
            // seconds.
            float spawnTime = 0.3f;
			float afterSpawnDelay = 0.1f;
			
			// A count mismatch only logs a warning. The loop below stops when the shorter list
			// runs out, and the extra entries in the longer list are left unused.
			if(spawnTokens.Count != spawnPositions.Count)
			{
				Debug.LogWarning(string.Format("Warning! Attempting to spawn {0} tokens in {1} positions!", spawnTokens.Count, spawnPositions.Count));
			}
			
			// Token i is paired with position i. Removing index 0 each time keeps that pairing.
			while((spawnTokens.Count > 0) && (spawnPositions.Count > 0))
			{
				SpawnToken token = spawnTokens[0];
				spawnTokens.RemoveAt(0);

				GridPoint gridPos = spawnPositions[0];
				spawnPositions.RemoveAt(0);
				
				ISquareScript targetSquare = DungeonController.GetSquareScript(gridPos);
				
				VFXController.CreateSpawnerEffects(source, targetSquare);
				// The effect plays for spawnTime before the unit appears on the square.
				yield return new WaitForSeconds(spawnTime);

                // With no source there is no player, and SpawnMonsterFromToken returns after a
                // warning without spawning the unit.
                IPlayer player = null;
                if (source != null)
                {
                    player = source.Player;
                }

                // No group is given, so the unit starts ungrouped. It also cannot act this round.
                SpawnMonsterFromToken(token, player, gridPos, null, true, false);
				yield return new WaitForSeconds(afterSpawnDelay);
			}

            // Runs once, after every pair has been handled, so the groups are built from all the
            // units spawned by this action.
            UnitGroupController.CreateNewSpawnUnitGroups();
		}
		#endregion
		
		#region Spawn Units
		/// <summary>
		/// Only UnitID is used for the lookup; unitName appears only in error logs. A null token,
		/// null player or unknown ID logs a message and spawns nothing.
		/// </summary>
		public static void SpawnMonsterFromToken(SpawnToken token, IPlayer player, GridPoint gridPos, UnitGroup unitGroup, bool playSpawnSound, bool canActivateThisRound)
		{
			if(token == null)
			{
				Debug.LogWarning(string.Format("Warning! Spawn Monster From Token has a null token reference!"));
				return;
			}

            if(player == null)
            {
                Debug.LogWarning(string.Format("Warning! Spawn Monster From Token has a null player reference!"));
                return;
            }
			
			UnitData data = GetMonsterData(token.UnitName, token.UnitID);
			
			if(data == null)
			{
				Debug.LogError(string.Format("SpawnController.SpawnFromToken ERROR! data is null."));
				return;
			}
			
			UnitScript newUnit = UnitController.Instance.SpawnUnit(data, player, gridPos, unitGroup, playSpawnSound);
			
			if(canActivateThisRound)
			{
				// Calling ResetTurnProperties lets a unit spawned mid-round still activate this
				// round.
				newUnit.ResetTurnProperties();
			}
			
			// The audio event comes from the singleton instance, so this branch needs a live
			// SpawnController whenever playSpawnSound is true.
			if(playSpawnSound && _instance._spawnUnitAudioEvent)
			{
				AudioController.Instance.PlayAudioEvent(_instance._spawnUnitAudioEvent);
			}
		}

        public static void SpawnHero(HeroData heroData, IPlayer player, GridPoint gridPos, UnitGroup unitGroup)
		{
			// A null hero or player is ignored with no log. Heroes are always spawned without the
			// spawn sound.
			if(heroData == null || player == null)
			{
				return;
			}
			
			UnitController.Instance.SpawnUnit(heroData, player, gridPos, unitGroup, false);
		}
        #endregion

        #region Helper Methods
        public static UnitData GetMonsterData(string unitName, string unitID)
		{
			IEnemySummaryData summaryData = GetMonsterSummaryData(unitID);
			
			if(summaryData == null)
			{
                Debug.LogError(string.Format("SpawnController.GetUnitData ERROR! Could not find summary data for {0} ({1})", unitName, unitID));
				return null;
			}
			
			IEnemyUnitData monsterData = EnemyUnitAssetRegistry.Instance.GetUnitData(summaryData.Identifier);
			return UnitData.GetMonsterData(monsterData);
		}
		
		/// <summary>
		/// Scans a copy of the registry's summaries and returns the first one whose Identifier
		/// matches unitID exactly. It returns null when nothing matches, including when unitID is
		/// null.
		/// </summary>
		static IEnemySummaryData GetMonsterSummaryData(string unitID)
		{
			List<IEnemySummaryData> summaryData = new List <IEnemySummaryData>(EnemyUnitAssetRegistry.Instance.UnitSummaries);
			
			for(int i = 0; i < summaryData.Count; i++)
			{
				if(summaryData[i].Identifier.Equals(unitID))
				{
					return summaryData[i];
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Returns null only for a null summary. Otherwise it wraps whatever the spawner registry
		/// returns for that identifier.
		/// </summary>
		public static SpawnPointData GetSpawnerData(ISpawnerSummaryData spawnerSummaryData)
		{
            if (spawnerSummaryData == null)
            {
                Debug.LogError("SpawnController.GetSpawnerData ERROR! The given spawnerSummaryData was null.");
                return null;
            }

            ISpawnerUnitData spawnerUnitData = SpawnerUnitAssetRegistry.Instance.GetUnitData(spawnerSummaryData.Identifier);
			return new SpawnPointData(spawnerUnitData);
		}
		
		public static List<SpawnToken> GetSpawnPool(ISpawnerSummaryData spawnerSummaryData)
		{
			SpawnPointData spawnerData = GetSpawnerData(spawnerSummaryData);
			
			if(spawnerData != null)
			{
				// Returns a new list, so callers such as ResolveSpawnAction can remove tokens from
				// it without changing the spawner's own pool.
				return new List<SpawnToken>(spawnerData.SpawnPool);
			}
			
			return new List<SpawnToken>();
		}

        void OnDestroy()
        {
            _instance = null;
        }
        #endregion
	}
}
