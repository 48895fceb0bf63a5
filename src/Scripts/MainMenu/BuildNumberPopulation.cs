/*
 * Fills the sibling TextMeshPro text with a fixed build number label. Awake caches the component
 * and Start writes the text.
 */
namespace MainMenu {
    using TMPro;

    using UnityEngine;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(TextMeshProUGUI))]
    public class BuildNumberPopulation : UIBehaviour {
        private TextMeshProUGUI _buildNumberText;

        protected override void Awake() {
            base.Awake();

            _buildNumberText = GetComponent<TextMeshProUGUI>();
        }

        protected override void Start() {
            base.Start();

            _buildNumberText.text = string.Format("Build Number: {0}", "1.1.1");
        }
    }
}
