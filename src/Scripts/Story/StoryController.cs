/*
 * Shows story slides before an encounter, after it, and on demand from a queued prefab. Initialize
 * loads the pre- and post-encounter prefabs from a TileStoryScript in the scene. Each Create
 * method instantiates its stored prefab under _storyModuleRoot, clears the stored reference so the
 * prefab is used once, hooks the module's completion event to the next step, and shows the first
 * slide. One instance is published through Instance between Awake and OnDestroy.
 */
using UnityEngine;
using SolroRel.Combat;
using SolroRel.UnitGroups;
using SolroRel.Units;

namespace SolroRel.Story {
    public class StoryController : MonoBehaviour {
        GameObject _preEncounterStoryModulePrefab;
        GameObject _postEncounterStoryModulePrefab;
        /// <summary>
        /// Set by QueueUpStoryModule and consumed by CreateQueuedStoryModule; a second queue before
        /// consumption replaces the first.
        /// </summary>
        GameObject _queuedStoryModulePrefab;

        [SerializeField] RectTransform _storyModuleRoot;

        private static StoryController _instance = null;
        public static StoryController Instance {
            get {
                return _instance;
            }
        }
        /// <summary>
        /// The Has properties turn false once the matching Create method has run, since each Create
        /// method nulls its prefab.
        /// </summary>
        public bool HasPreEncounterStoryModule {
            get {
                return _preEncounterStoryModulePrefab != null;
            }
        }
        public bool HasPostEncounterStoryModule {
            get {
                return _postEncounterStoryModulePrefab != null;
            }
        }
        public bool HasQueuedStoryModule {
            get {
                return _queuedStoryModulePrefab != null;
            }
        }

        void Awake() {
            useGUILayout = false;
            _instance = this;
        }

        public void Initialize() {
            // Get a reference to our tile story script.
            TileStoryScript storyScript = FindObjectOfType<TileStoryScript>();
            // With no TileStoryScript in the scene, both prefabs stay null and neither
            // HasPreEncounterStoryModule nor HasPostEncounterStoryModule reports true.
            if (storyScript) {
                _preEncounterStoryModulePrefab = storyScript.PreEncounterStoryModule;
                _postEncounterStoryModulePrefab = storyScript.PostEncounterStoryModule;
            }
        }

        public void CreatePreEncounterStoryModule() {
            StoryModule preEncounterAnimation = InstantiateStoryModulePrefab(_preEncounterStoryModulePrefab);
            // Nulled right after instantiating, so HasPreEncounterStoryModule is false from here
            // on, even while the module is still playing.
            _preEncounterStoryModulePrefab = null;

            // Register a callback so after the single animation is done, we start the encounter.
            preEncounterAnimation.OnStoryModuleCompleted += GameController.Instance.StartEncounter;

            preEncounterAnimation.ShowNextSlide();
        }

        public void CreatePostEncounterStoryModule() {
            // display the victory text next
            StoryModule postEncounterAnimation = InstantiateStoryModulePrefab(_postEncounterStoryModulePrefab);
            _postEncounterStoryModulePrefab = null;
            // Register another callback so we can do something else when this story module is done.
            postEncounterAnimation.OnStoryModuleCompleted += GameController.Instance.EndEncounter;

            postEncounterAnimation.ShowNextSlide();
        }

        event CombatEnd _queuedStoryModuleCallback;

        public void CreateQueuedStoryModule(CombatEnd combatEnd) {
            // Plain assignment replaces any earlier callback, so only the latest CombatEnd runs
            // when this module completes.
            _queuedStoryModuleCallback = combatEnd;
            // Create a <story module> animation.
            StoryModule storyModule = InstantiateStoryModulePrefab(_queuedStoryModulePrefab);
            _queuedStoryModulePrefab = null;

            // Register another callback so we can do something else when this story module is done.
            storyModule.OnStoryModuleCompleted += StoryModuleCompleted;

            storyModule.ShowNextSlide();
        }

        /// <summary>
        /// Runs the CombatEnd stored by CreateQueuedStoryModule; the field is not reset here, so it
        /// keeps that callback until the next CreateQueuedStoryModule.
        /// </summary>
        void StoryModuleCompleted() {
            if (_queuedStoryModuleCallback != null) {
                _queuedStoryModuleCallback();
            }
            else {
                Debug.LogWarning("Warning! We ended a queue story module without a callback!");
            }
        }

        public void QueueUpStoryModule(GameObject storyModulePrefab) {
            Debug.Log(string.Format("<color=cyan>Queued up story module - {0}</color>", storyModulePrefab.name));
            if (_queuedStoryModulePrefab) {
                Debug.LogWarning("Warning! Overwriting our _queuedStoryModulePrefab!");
            }

            _queuedStoryModulePrefab = storyModulePrefab;

            // When the combat controller has no pending actions, a 1.0 second wait action is
            // added, so the queue holds at least one entry.
            if (CombatController.PendingActionsCount == 0) {
                CombatController.AddWaitAction(1.0f);
            }
        }

        // Create an instance of a <story module> animation and place it on the canvas.
        StoryModule InstantiateStoryModulePrefab(GameObject storyModPrefab) {
            // Created at the origin, then reparented with worldPositionStays false, so its
            // RectTransform values are taken relative to _storyModuleRoot.
            GameObject animationPrefab = Instantiate(storyModPrefab, Vector3.zero, Quaternion.identity);
            RectTransform animationRT = animationPrefab.GetComponent<RectTransform>();
            animationRT.SetParent(_storyModuleRoot, false);

            return animationPrefab.GetComponent<StoryModule>();
        }

        void OnDestroy() {
            _instance = null;
        }
    }
}
