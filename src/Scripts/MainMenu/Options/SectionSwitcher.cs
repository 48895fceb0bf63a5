/*
 * Switches between the tabs of the options panel. Awake shows the gameplay section, and each of
 * the four buttons replaces the shown section with a fresh instance of its prefab under the
 * content parent. The previous section is destroyed before the next is created, so only one is
 * kept. The listeners are lambdas, so OnDestroy clears them with RemoveAllListeners.
 */
namespace MainMenu.Options {
    using ReusableScripts.MonoBehaviours;

    using UnityEngine;
    using UnityEngine.UI;

    public class SectionSwitcher : AdvancedMonoBehaviour {
        #region Serialize Fields

        [SerializeField]
        private Transform _contentParent;
        /// <summary>
        /// The section instance on display. It is replaced on every button press.
        /// </summary>
        private GameObject _currentSelectedSection;
        [SerializeField]
        private UnityEngine.UI.Button _gameplaySectionButton;
        [SerializeField]
        private GameObject _gameplaySectionPrefab;
        [SerializeField]
        private UnityEngine.UI.Button _inputSectionButton;
        [SerializeField]
        private GameObject _inputSectionPrefab;
        [SerializeField]
        private UnityEngine.UI.Button _soundSectionButton;
        [SerializeField]
        private GameObject _soundSectionPrefab;
        [SerializeField]
        private UnityEngine.UI.Button _videoSectionButton;
        [SerializeField]
        private GameObject _videoSectionPrefab;

        #endregion Serialize Fields

        protected override void AdvancedAwake() {
            // Gameplay is the default section and is spawned before any button is wired.
            _currentSelectedSection = Instantiate(_gameplaySectionPrefab);
            _currentSelectedSection.transform.SetParent(_contentParent, false);

            // Each lambda passes the value of the nested Button enum for its tab.
            _gameplaySectionButton.onClick.AddListener(() => {
                                                           ButtonSelected(Button.Gameplay);
                                                       });

            _videoSectionButton.onClick.AddListener(() => {
                                                        ButtonSelected(Button.Video);
                                                    });

            _soundSectionButton.onClick.AddListener(() => {
                                                        ButtonSelected(Button.Sound);
                                                    });

            _inputSectionButton.onClick.AddListener(() => {
                                                        ButtonSelected(Button.Input);
                                                    });
        }

        private void OnDestroy() {
            _gameplaySectionButton.onClick.RemoveAllListeners();
            _videoSectionButton.onClick.RemoveAllListeners();
            _soundSectionButton.onClick.RemoveAllListeners();
            _inputSectionButton.onClick.RemoveAllListeners();
        }

        private void ButtonSelected(Button button) {
            // Pressing the tab already shown still destroys it and spawns a fresh instance, which
            // resets that section.
            Destroy(_currentSelectedSection);

            GameObject prefabToInstantiate = null;

            switch (button) {
                case Button.Gameplay:
                    prefabToInstantiate = _gameplaySectionPrefab;
                    break;

                case Button.Input:
                    prefabToInstantiate = _inputSectionPrefab;
                    break;

                case Button.Sound:
                    prefabToInstantiate = _soundSectionPrefab;
                    break;

                case Button.Video:
                    prefabToInstantiate = _videoSectionPrefab;
                    break;
            }

            _currentSelectedSection = Instantiate(prefabToInstantiate);
            _currentSelectedSection.transform.SetParent(_contentParent, false);
        }

        /// <summary>
        /// Inside this class the name Button means this enum. That is why the button fields spell
        /// out UnityEngine.UI.Button.
        /// </summary>
        private enum Button {
            Gameplay,
            Video,
            Sound,
            Input
        }
    }
}
