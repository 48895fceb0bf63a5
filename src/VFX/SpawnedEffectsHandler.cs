using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using SolroRel.SFX;

namespace SolroRel.VFX
{
	public class SpawnedEffectsHandler : MonoBehaviour {

		private float _delayBeforeSpawn = 0;
		
		private AudioEvent _spawnAudioEvent;

		private UnityEngine.Events.UnityEvent _onComplete;

		private float _delayAfterSpawn = 1;

		private List<GameObject> _visualEffectsPrefabs = new List<GameObject>();
		
		private List<Vector3> _spawnLocations = new List<Vector3>(){Vector3.zero};
		
		private bool _staggerEffects = true;
		
		private float _delayBetweenSpawns = 0.3f;

		private bool _cleanUpEffects = true;
		
		private float _delayUntilCleanUp = 3;
		
		private List<GameObject> _effectsInstances = new List<GameObject>();

		/// <summary>
		/// Awake this instance - set the gameobject to not use GUILayout for better performance.
		/// </summary>
		void Awake(){
			useGUILayout = false;
		}

		public void Setup(float delayBeforeSpawn, float delayAfterSpawn, List<GameObject> visualEffectsPrefabs, List<Vector3> spawnLocations, bool staggerEffects, float delayBetweenSpawns,
		                  AudioEvent spawnAudioEvent, bool cleanUpEffects, float delayUntilCleanUp, UnityEngine.Events.UnityEvent onComplete){
			_delayBeforeSpawn 		= delayBeforeSpawn;
			_delayAfterSpawn		= delayAfterSpawn;
			// Copies the lists so the caller can change its own lists later without changing this
			// sequence.
			_visualEffectsPrefabs 	= new List<GameObject>(visualEffectsPrefabs);
			_spawnLocations 		= new List<Vector3>(spawnLocations);
			_staggerEffects 		= staggerEffects;
			_delayBetweenSpawns 	= delayBetweenSpawns;
			_spawnAudioEvent 		= spawnAudioEvent;
			_cleanUpEffects 		= cleanUpEffects;
			_delayUntilCleanUp 		= delayUntilCleanUp;
			_onComplete				= onComplete;
	
			StartCoroutine(RunSequence());
				
		}
		
		/// <summary>
		/// Runs the spawn effects sequence.
		/// </summary>
		/// <returns>The spawn sequence.</returns>
		private IEnumerator RunSequence(){
			// Spawning, the cleanup timer and the completion timer all start together once this
			// delay ends. The cleanup delay therefore counts from the first spawn, not the last.
			yield return new WaitForSeconds(_delayBeforeSpawn);
			
			StartCoroutine(CreateEffects());
			
			if(_cleanUpEffects){
				StartCoroutine(CleanUpEffects(_delayUntilCleanUp));
			}
			
				
			yield return new WaitForSeconds(_delayAfterSpawn);
				
			// call all objects that listen to onSpawnComplete
			if(_onComplete != null){
				_onComplete.Invoke();
			}
			
			// destroy this script on the object after the clean up time passes, or the delayAfterSpawn time has passed.
			float delayUntilDestroy = _cleanUpEffects && (_delayUntilCleanUp > _delayAfterSpawn) ? _delayUntilCleanUp - _delayAfterSpawn : 0;
			
			StartCoroutine(DestroySelf(delayUntilDestroy));
		}
		
		
		/// <summary>
		/// Creates the effects.
		/// </summary>
		/// <returns>The effects.</returns>
		private IEnumerator CreateEffects(){
			// if staggering the effects, there is a delay between each spawn location
			if(_staggerEffects){
				foreach(Vector3 location in _spawnLocations){
					foreach(GameObject effectsPrefab in _visualEffectsPrefabs){
						// Every prefab spawns at each location and plays the sound once per
						// prefab. The wait comes after each location, including the last one.
						_effectsInstances.Add(Instantiate(effectsPrefab, location, Quaternion.identity));	
						
						if(AudioController.Instance){
							AudioController.Instance.PlayAudioEvent(_spawnAudioEvent);
						}
					}
					
					yield return new WaitForSeconds(_delayBetweenSpawns);
				}
			}
			// not staggering the effects - just spawn them all at the same time
			else{
				foreach(Vector3 location in _spawnLocations){
					foreach(GameObject effectsPrefab in _visualEffectsPrefabs){
						_effectsInstances.Add(Instantiate(effectsPrefab, location, Quaternion.identity));	
					}
				}
				
				// Without staggering, the sound plays once for the whole batch.
				if(AudioController.Instance){
					AudioController.Instance.PlayAudioEvent(_spawnAudioEvent);
				}
			}
		}
		
		/// <summary>
		/// Cleans up the effects spawned by this script.
		/// Waits for a given time, then iterates through the list f gameobjects and destroys them.
		/// </summary>
		/// <returns>The effects.</returns>
		/// <param name="delay">Delay.</param>
		private IEnumerator CleanUpEffects(float delay){
			yield return new WaitForSeconds(delay);
			
			while(_effectsInstances.Count > 0){
				GameObject effectInstance = _effectsInstances[0];
				_effectsInstances.RemoveAt(0);
				
				// Instances destroyed elsewhere compare equal to null and are skipped.
				if(effectInstance != null){
					Destroy(effectInstance);
				}
			}
		}
		
		/// <summary>
		///  Destroys this script so it does not persist.
		/// </summary>
		/// <returns>The self.</returns>
		/// <param name="delay">Delay.</param>
		private IEnumerator DestroySelf(float delay){
			yield return new WaitForSeconds(delay);
			// Removes only this component. Spawned objects and the host GameObject stay, and this
			// component's coroutines stop.
			Destroy(this);
		}
		
		
	}
}
