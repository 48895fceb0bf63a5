using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Saving
{
    /// <summary>
    ///      Creates a saving screen.
    /// </summary>

    public class CreateSavingScreen : UIBehaviour
    {
        #region Serialized Fields

        /// <summary>
        ///      The parent to the UI element being created.
        /// </summary>

        [SerializeField] private Transform _parentObject;

        /// <summary>
        ///      The prefab for the saving screen.
        /// </summary>

        [SerializeField] private GameObject _savingScreenPrefab;

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        ///      Creates the saving screen.
        /// </summary>

        public void CreateScreen()
        {
            GameObject savingScreen = Instantiate(_savingScreenPrefab);

            savingScreen.transform.SetParent(_parentObject, false);
        }
    }
}
