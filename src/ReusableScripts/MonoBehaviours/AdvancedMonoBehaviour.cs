namespace ReusableScripts.MonoBehaviours {
    using UnityEngine;

    /// <summary>
    /// A MonoBehaviour whose subclasses do their awake work in AdvancedAwake.
    /// </summary>
    public abstract class AdvancedMonoBehaviour : MonoBehaviour {
        private void Awake() {
            AdvancedAwake();
        }

        protected virtual void AdvancedAwake() {
        }
    }
}
