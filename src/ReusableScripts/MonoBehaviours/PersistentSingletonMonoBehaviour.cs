namespace ReusableScripts.MonoBehaviours {
    using UnityEngine;

    /// <summary>
    /// A SingletonMonoBehaviour that survives scene loads.
    /// </summary>
    public abstract class PersistentSingletonMonoBehaviour<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour {
        protected override bool _isPersistent {
            get { return true; }
        }
    }
}
