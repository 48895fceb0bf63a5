namespace ReusableScripts.MonoBehaviours {
    using UnityEngine;

    /// <summary>
    /// A SingletonMonoBehaviour that creates its own game object, named _gameObjectName, the first time
    /// Instance is asked for and none exists.
    /// </summary>
    public abstract class AutoGeneratingSingletonMonoBehaviour<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour {
        protected abstract string _gameObjectName { get; }

        public new static T Instance {
            get {
                if (InstanceIsNull) {
                    var generated = new GameObject().AddComponent<T>();
                    generated.name = (generated as AutoGeneratingSingletonMonoBehaviour<T>)._gameObjectName;
                }

                return SingletonMonoBehaviour<T>.Instance;
            }
        }
    }
}
