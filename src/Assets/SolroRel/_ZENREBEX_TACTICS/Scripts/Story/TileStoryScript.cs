/*
 * Exposes two prefabs set in the Inspector for before and after an encounter, read-only.
 * TriggerStoryModule hands a given prefab to the StoryController singleton's queue.
 */
using UnityEngine;


namespace SolroRel.Story
{
	public class TileStoryScript : MonoBehaviour
	{
		[SerializeField]
		private GameObject _preEncounterStoryModule;

		[SerializeField]
		private GameObject _postEncounterStoryModule;

		public GameObject PreEncounterStoryModule
		{
			get { return _preEncounterStoryModule; }
		}

		public GameObject PostEncounterStoryModule
		{
			get { return _postEncounterStoryModule; }
		}

		private void Awake()
		{
			useGUILayout = false;
		}

		public void TriggerStoryModule(GameObject storyModulePrefab)
		{
			// With no live StoryController the prefab is silently dropped rather than queued.
			if (StoryController.Instance)
				StoryController.Instance.QueueUpStoryModule(storyModulePrefab);
		}
	}
}
