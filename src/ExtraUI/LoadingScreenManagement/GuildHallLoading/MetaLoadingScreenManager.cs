using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Loading
{
    /// <summary>
    ///      Manages the loading screen.
    /// </summary>

    public class MetaLoadingScreenManager : UIBehaviour
    {
        #region Serialized Fields

        /// <summary>
        ///      The window that is the parent to all the screens.
        /// </summary>

        [SerializeField] private GameObject _windowParentObject;

        #endregion

        /// <summary>
        ///      Closes the current loading window.
        /// </summary>

        public void CloseWindow()
        {
            Destroy(_windowParentObject);
        }
    }
}
