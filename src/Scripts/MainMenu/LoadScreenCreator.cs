/*
 * Keeps at most one loading screen on display. CreateLoadScreen spawns the prefab under the
 * configured parent, calls Initialize(true) on it and remembers it. DestroyLoadScreen destroys the
 * remembered screen.
 */
namespace MainMenu {
    using SavingLoading.Loading;

    using UnityEngine;
    using UnityEngine.EventSystems;

    public class LoadScreenCreator : UIBehaviour {
        private GameObject _currentlyDisplayingLoadScreen;
        [SerializeField]
        private Transform _loadScreenParentTransform;
        [SerializeField]
        private GameObject _loadScreenPrefab;

        public void CreateLoadScreen() {
            // Unity's bool conversion treats a destroyed object as missing. Once the destroy takes
            // effect, a new screen can therefore be created.
            if (_currentlyDisplayingLoadScreen) {
                return;
            }

            GameObject loadingTransitionObject = Instantiate(_loadScreenPrefab);
            loadingTransitionObject.transform.SetParent(_loadScreenParentTransform, false);
            loadingTransitionObject.GetComponent<LoadingScreenManager>().Initialize(true);

            _currentlyDisplayingLoadScreen = loadingTransitionObject;
        }

        public void DestroyLoadScreen() {
            if (!_currentlyDisplayingLoadScreen) {
                return;
            }

            Destroy(_currentlyDisplayingLoadScreen);
        }
    }
}
