using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Loading
{
    /// <summary>
    ///      Creates a loading screen.
    /// </summary>

    public class CreateLoadingScreen : UIBehaviour
    {
        #region Serialized Fields

        /// <summary>
        ///      The prefab for the screen.
        /// </summary>
        
        [SerializeField] private GameObject _loadingScreenPrefab;
        
        /// <summary>
        ///      The parent for the prefab being created.
        /// </summary>

        [SerializeField] private Transform _parentObject;
        #endregion

        /// <summary>
        ///      Creates the loading screen.
        /// </summary>

        public void CreateScreen()
        {
            GameObject loadingScreen = Instantiate(_loadingScreenPrefab);

            loadingScreen.transform.SetParent(_parentObject, false);
        }
    }
}
