/*
 * Loads the scene named in the inspector when the required Button on this object is clicked. The
 * listener is added in AdvancedAwake and removed on destroy.
 */
namespace MainMenu {
    using ReusableScripts.MonoBehaviours;

    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    public class LevelSelectionButton : AdvancedMonoBehaviour {
        private Button _levelSelectionButton;
        [SerializeField]
        private string _levelSelectionSceneName;

        protected override void AdvancedAwake() {
            _levelSelectionButton = GetComponent<Button>();
            _levelSelectionButton.onClick.AddListener(LevelSelectionPressed);
        }

        private void LevelSelectionPressed() {
            SceneManager.LoadScene(_levelSelectionSceneName);
        }

        private void OnDestroy() {
            // This also removes runtime listeners that other components added to the same button.
            _levelSelectionButton.onClick.RemoveAllListeners();
        }
    }
}
