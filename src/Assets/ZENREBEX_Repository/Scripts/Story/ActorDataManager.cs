/*
 * Keeps a static instance of this asset. When enabled, it collects every loaded ActorData through
 * Resources.FindObjectsOfTypeAll and logs how many it found.
 */
using UnityEngine;

namespace SolroRel.Story
{
    /// <summary>
    /// Caches the actor data objects in the project
    /// </summary>
    [CreateAssetMenu(fileName = "New Actor Data Manager", menuName = "GARRALIA/Actor Data Manager")]
    public class ActorDataManager : ScriptableObject
    {
        private int _lastActorCount;

        [SerializeField]
        private ActorData[] _actorData = new ActorData[0];

        #region Singleton Properties

        private static ActorDataManager _instance = null;

        public static ActorDataManager Instance
        {
            get { return _instance; }
        }

        private void OnEnable()
        {
            // The first manager to be enabled becomes the instance. Any other returns early
            // without scanning.
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                return;
            }

            _actorData = Resources.FindObjectsOfTypeAll<ActorData>();

            // Logs only when the count differs from the previous scan, so re-enabling with the
            // same number of assets stays quiet.
            if (_actorData.Length != _lastActorCount)
            {
                Debug.Log(string.Format("Actor Data Manager found {0} Actor Data files.", _actorData.Length));
                _lastActorCount = _actorData.Length;
            }
        }

        private void OnDisable()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }

        #endregion
    }
}
