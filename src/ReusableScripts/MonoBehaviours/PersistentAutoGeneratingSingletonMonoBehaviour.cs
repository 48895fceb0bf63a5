namespace ReusableScripts.MonoBehaviours {
    using UnityEngine;

    /// <summary>
    /// An AutoGeneratingSingletonMonoBehaviour that survives scene loads.
    /// </summary>
    public abstract class PersistentAutoGeneratingSingletonMonoBehaviour<T> : AutoGeneratingSingletonMonoBehaviour<T> where T : MonoBehaviour {
        protected override bool _isPersistent {
            get { return true; }
        }
    }
}
