using DataStorage;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SavingLoading.Loading
{
    /// <summary>
    ///      This script goes on every individual profile button for profile management.
    /// </summary>

    public class ProfileButton : UIBehaviour
    {
        #region Static Fields

        /// <summary>
        ///      The profile that was last shown via the save slots.
        /// </summary>
        
        private static Profile _currentlySelectedProfile = null;

        #endregion

        #region Private Fields

        /// <summary>
        ///      True, if this element was initialized.
        /// </summary>
        
        private bool _initialized;

        /// <summary>
        ///      The profile this button is connected to.
        /// </summary>
        
        private Profile _profile;

        /// <summary>
        ///      The save slot manager used for populating save slots.
        /// </summary>

        private SaveSlotsManager _saveSlotManager;

        #endregion

        #region Serialized Fields

        /// <summary>
        ///      The name of the profile.
        /// </summary>
        
        [SerializeField] private TextMeshProUGUI _profileNameText;

        #endregion

        /// <summary>
        ///      The profile that was selected by this profile button.
        /// </summary>
        
        public Profile Profile
        {
            get
            {
                return _profile;
            }
        }

        //--------------------------------------------------------------------------------------------------------------

        #region UICallbacks

        protected override void OnDestroy()
        {
            base.OnDestroy();

            //Reset this static field if there were no profile buttons left.
            _currentlySelectedProfile = null;
        }

        #endregion

        /// <summary>
        ///      Initializes the profile button with all the relevant data.
        /// </summary>
        /// <param name="profile"> The profile that was used to initialize this profile button.</param>
        /// <param name="saveSlotManager"> The save slot manager that will be used for populating save slots.</param>

        public void InitializeButton(Profile profile, SaveSlotsManager saveSlotManager)
        {
            _profile = profile;

            //Save the save slot manager.
            _saveSlotManager = saveSlotManager;

            _profileNameText.text = _profile.Name;

            _initialized = true;
        }

        /// <summary>
        ///      Updates the save slots based on what profile this button is connected to.
        /// </summary>

        public void UpdateSaveSlots()
        {
            if (!_initialized)
            {
                Debug.LogError("Trying to update save slots before initializing the profile button.");
                return;
            }

            //No need to update anything if it is already up-to-date.
            if (_currentlySelectedProfile == _profile)
            {
                return;
            }

            _currentlySelectedProfile = _profile;
            //Set the save slot's content to this button.
            _saveSlotManager.PopulateSaveSlots(_profile);
        }
    }
}
