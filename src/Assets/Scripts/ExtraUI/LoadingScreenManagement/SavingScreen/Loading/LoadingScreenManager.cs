using UnityEngine;
using UnityEngine.EventSystems;

namespace SavingLoading.Loading
{
    /// <summary>
    ///      Manages basic functionality for the loading screen.
    /// </summary>

    public class LoadingScreenManager : UIBehaviour
    {
        #region Serialized Fields

        /// <summary>
        ///      The close button for the game object.
        /// </summary>
        
        [SerializeField] private GameObject _closeButton;

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        ///      Closes the loading window.
        /// </summary>

        public void CloseWindow()
        {
            Destroy(gameObject);
        }

        public void Initialize(bool isMainMenu)
        {
            _closeButton.SetActive(!isMainMenu);
        }
    }
}
