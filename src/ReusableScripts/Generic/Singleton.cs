namespace ReusableScripts.Generic {
    /// <summary>
    /// A plain class with one instance, created on first use. The instance is reachable while its own
    /// constructor runs, so that what the constructor creates can already use it.
    /// </summary>
    public abstract class Singleton<T> where T : class, new() {
        private static T _instance;

        protected Singleton() {
            _instance = this as T;
        }

        public static T Instance {
            get {
                if (_instance == null) {
                    new T();
                }

                return _instance;
            }
        }
    }
}
