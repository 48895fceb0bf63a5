/*
 * Each click on the required Button spawns another unparented instance of the options prefab. The
 * listener is removed on destroy.
 */
namespace MainMenu {
    using ReusableScripts.MonoBehaviours;

    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    public class OptionsButton : AdvancedMonoBehaviour {
        private Button _optionsButton;
        [SerializeField]
        private GameObject _optionsPrefab;

        protected override void AdvancedAwake() {
            _optionsButton = GetComponent<Button>();
            _optionsButton.onClick.AddListener(OptionsSelected);
        }

        private void OnDestroy() {
            _optionsButton.onClick.RemoveAllListeners();
        }

        private void OptionsSelected() {
            Instantiate(_optionsPrefab);
        }
    }
}
