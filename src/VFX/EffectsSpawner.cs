using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using SolroRel.SFX;

namespace SolroRel.VFX
{
	/// <summary>
	/// An effects spawner mananger.
	/// Spawns an effect with an object; can be configured to stagger or overlap instances of the effect
	/// including the spawn location, the spawn sound, the spawned visual effect prefabs,
	/// the amount of time before the next effect is spawned, the amount of time to wait before cleaning up
	/// the spawned effect s, and  what will occure after the spawn Effect has run it's full sequence.
	/// </summary>
	public class EffectsSpawner : MonoBehaviour  
	{	
		[SerializeField]
		[HeaderAttribute("Timing")]
		private float _delayBeforeSpawn = 0;
		
		[SerializeField]
		private AudioEvent _spawnAudioEvent;

		[SerializeField]
		[HeaderAttribute("On Complete")]
		private UnityEngine.Events.UnityEvent _onComplete;

		[SerializeField]
		private float _delayAfterSpawn = 1;

		[SerializeField]
		[HeaderAttribute("On Spawn")]
		private List<GameObject> _visualEffectsPrefabs = new List<GameObject>();
		
		[SerializeField]
		private List<Vector3> _spawnLocations = new List<Vector3>(){Vector3.zero};
		
		[SerializeField] 
		private bool _staggerEffects = true;
		
		[SerializeField]
		private float _delayBetweenSpawns = 0.3f;
		

		[SerializeField]
		[HeaderAttribute("Clean Up")]
		private bool _cleanUpEffects = true;
		
		[SerializeField]
		private float _delayUntilCleanUp = 3;
		
		void Awake(){
			useGUILayout = false;
		}
		
		/// <summary>
		/// Starts the effects sequence.
		/// </summary>
		public void SpawnEffects(){
			SpawnedEffectsHandler spawnedEffectsHandler = gameObject.AddComponent<SpawnedEffectsHandler>();
			spawnedEffectsHandler.Setup(_delayBeforeSpawn, _delayAfterSpawn, _visualEffectsPrefabs, _spawnLocations, _staggerEffects, _delayBetweenSpawns, _spawnAudioEvent, _cleanUpEffects, _delayUntilCleanUp, _onComplete);
		}
	}
}
