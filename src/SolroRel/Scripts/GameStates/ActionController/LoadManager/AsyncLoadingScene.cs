/*
 * Loading-screen behaviour. A caller stores scene names through the static SetLoadData, and when
 * this component starts it shows the current adventure tile or the logo and loads those scenes. In
 * async mode every scene starts loading additively with activation held back. A delay coroutine
 * runs alongside, and once it ends the scenes activate one by one, the first becomes active, the
 * static data resets and "LoadingScene" unloads. In the other mode, it waits for the delay, then
 * loads the first scene alone and adds the rest. The static fields carry the request across scene
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

using TMPro;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.PlayerSettingsData;

namespace SolroRel
{
    public class AsyncLoadScene : MonoBehaviour
    {
        [Header("UI Elements")]
        [SerializeField] private Image _backgroundImage;
        [SerializeField] private TextMeshProUGUI _tileName;
        [SerializeField] private TextMeshProUGUI _tileDescription;
        [SerializeField] private GameObject _tileInfoObject;
        [SerializeField, Space(8f)] private Image _logo;

        /// <summary>
        /// This is static so other code can check it without a reference. It turns true in Start
        /// and false once either loading path finishes.
        /// </summary>
        private static bool _loadingInProgress = false;
        public static bool LoadingInProgress { get { return _loadingInProgress; } }

        private const float MINIMUM_DELAY = 2.4f;

        /// <summary>
        /// SetLoadData sets this and Start consumes it. If it is unset, Start only warns and still
        /// loads whatever list is stored.
        /// </summary>
        private static bool _preparedToLoadScenes = false;

        private static string[] _scenesToLoad = new string[0];
        private static bool _loadAsync = true;

        private string _sceneToSetActive = string.Empty;

        AsyncOperation[] _asyncOperations = new AsyncOperation[0];
        /// <summary>
        /// Starts true. SetMinimumDelayFlag sets it false at once and true after the delay.
        /// </summary>
        private bool _minimumDelayIsOver = true;

        void Awake()
        {
            useGUILayout = false;
        }

        void Start()
        {
            if (!_preparedToLoadScenes)
            {
                Debug.LogWarning("Warning! We are trying to load scenes without preparing them first!");
            }
            else
            {
                _preparedToLoadScenes = false;
            }

            _loadingInProgress = true;

            ShowTileInfo();

            Resources.UnloadUnusedAssets();

            // An empty list falls back to loading "GameScene" alone.
            if (_scenesToLoad.Length == 0)
            {
                _scenesToLoad = new string[] { "GameScene" };
            }
            // The first listed scene becomes the active scene once loaded.
            _sceneToSetActive = _scenesToLoad[0];

            if (_loadAsync)
            {
                // StartCoroutine runs SetMinimumDelayFlag up to its first yield right away, so the
                // flag is already false when LoadAllScenesAsync begins waiting on it.
                StartCoroutine(SetMinimumDelayFlag(MINIMUM_DELAY));
                StartCoroutine(LoadAllScenesAsync(_scenesToLoad));
            }
            else
            {
                StartCoroutine(LoadAllScenes(_scenesToLoad, MINIMUM_DELAY));
            }

            AudioSource audioSource = GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.volume = PlayerSettings.SoundEffectsVolume;
                audioSource.Play();
            }
        }

        private void ShowTileInfo()
        {
            if (SingletonMonoBehaviour<AdventureManager>.Instance && SingletonMonoBehaviour<AdventureManager>.Instance.CurrentTileData != null)
            {
                var data = SingletonMonoBehaviour<AdventureManager>.Instance.CurrentTileData;
                _tileInfoObject.SetActive(true);
                _tileName.text = data.TileName;
                _tileDescription.text = data.TileDescription;

                // Without a tile image, the background keeps its serialized sprite.
                if (data.LoadingScreenImage)
                {
                    _backgroundImage.sprite = data.LoadingScreenImage;
                }

                _logo.enabled = false;
            }
            else
            {
                _logo.enabled = true;
                _tileInfoObject.SetActive(false);
            }
        }

        /// <summary>
        /// loadAsync defaults to true. The array reference itself is stored, and ClearAllData
        /// resets these values after loading.
        /// </summary>
        public static void SetLoadData(string[] scenesToLoad, bool loadAsync = true)
        {
            _scenesToLoad = scenesToLoad;
            _preparedToLoadScenes = true;
            _loadAsync = loadAsync;
        }

        IEnumerator LoadAllScenesAsync(string[] scenesToLoad)
        {
            _asyncOperations = new AsyncOperation[scenesToLoad.Length];

            for (int i = 0; i < scenesToLoad.Length; i++)
            {
                AsyncOperation asyncOp = SceneManager.LoadSceneAsync(scenesToLoad[i], LoadSceneMode.Additive);
                _asyncOperations[i] = asyncOp;
                // With activation off, the loads keep running in the background, but none of the
                // scenes switches in until the flag is set below.
                asyncOp.allowSceneActivation = false;
            }

            // The screen stays up for at least MINIMUM_DELAY (2.4 seconds), even if every load
            // finishes sooner.
            while (!_minimumDelayIsOver)
            {
                yield return null;
            }

            for (int i = 0; i < _asyncOperations.Length; i++)
            {
                AsyncOperation asyncOp = _asyncOperations[i];
                asyncOp.allowSceneActivation = true;
                // Yielding on the operation resumes only after that scene has activated, so the
                // scenes come in one at a time in list order.
                yield return asyncOp;

                if (i == 0)
                {
                    SceneManager.SetActiveScene(SceneManager.GetSceneByName(_sceneToSetActive));
                }
            }

            ClearAllData();
            _loadingInProgress = false;
            SceneManager.UnloadScene("LoadingScene");
        }

        IEnumerator LoadAllScenes(string[] scenesToLoad, float miniumDelay)
        {
            yield return new WaitForSeconds(miniumDelay);

            // Loading the first scene in single mode replaces the scenes that are already loaded,
            // and the remaining scenes are then added alongside it.
            SceneManager.LoadScene(scenesToLoad[0]);
            for (int i = 1; i < scenesToLoad.Length; i++)
            {
                SceneManager.LoadScene(scenesToLoad[i], LoadSceneMode.Additive);
            }

            // this should get cleared automatically, but doing it here a second time just for safety
            ClearAllData();
            _loadingInProgress = false;
        }

        IEnumerator SetMinimumDelayFlag(float delay)
        {
            _minimumDelayIsOver = false;
            yield return new WaitForSeconds(delay);
            _minimumDelayIsOver = true;
        }

        /// <summary>
        /// Restores the defaults of an empty list, not prepared and async mode, so the next load
        /// needs a new SetLoadData.
        /// </summary>
        private void ClearAllData()
        {
            _scenesToLoad = new string[0];
            _preparedToLoadScenes = false;
            _loadAsync = true;
        }
    }
}
