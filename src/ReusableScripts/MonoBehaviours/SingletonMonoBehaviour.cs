namespace ReusableScripts.MonoBehaviours {
    using UnityEngine;

    /// <summary>
    /// A MonoBehaviour with one instance at a time, reachable through Instance once it has awoken.
    /// A second instance destroys itself.
    /// </summary>
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
        private static T _instance;

        public static T Instance {
            get { return _instance; }
        }

        public static bool InstanceIsNull {
            get { return _instance == null; }
        }

        protected virtual bool _isPersistent {
            get { return false; }
        }

        private void Awake() {
            if (_instance != null && _instance != this) {
                Destroy(gameObject);
                return;
            }

            _instance = this as T;
            if (_isPersistent) {
                DontDestroyOnLoad(gameObject);
            }

            AdvancedAwake();
        }

        protected virtual void AdvancedAwake() {
        }
    }
}
