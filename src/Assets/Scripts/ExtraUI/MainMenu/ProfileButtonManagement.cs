/*
 * Creates one profile button per profile in the ProfileManagement singleton during Awake, parents
 * each under this object and links it to the shared save slots manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SavingLoading.Loading
{
    /// <summary>
    ///      Manages profile buttons.
    /// </summary>
    
    public class ProfileButtonManagement : UIBehaviour
    {
        #region Serialized Fields

        /// <summary>
        ///      The prefab for the profile button.
        /// </summary>

        [SerializeField] private GameObject _profileButtonPrefab;

        /// <summary>
        ///      The save slots manager.
        /// </summary>
        
        [SerializeField] private SaveSlotsManager _saveSlotsManager;

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region UICallbacks

        protected override void Awake()
        {
            base.Awake();

            //Create the buttons.
            foreach (DataStorage.Profile curProfile in ReusableScripts.Generic.Singleton<DataStorage.ProfileManagement>.Instance.Profiles)
            {
                // The prefab must carry a ProfileButton component, since it is fetched straight
                // after instantiation.
                ProfileButton newProfileButton = Instantiate(_profileButtonPrefab).GetComponent<ProfileButton>();
                // Passing false keeps the prefab's local position and scale rather than its world
                // placement, so the button sits in this container.
                newProfileButton.transform.SetParent(transform, false);
                
                newProfileButton.InitializeButton(curProfile, _saveSlotsManager);
            }
        }
        #endregion
    }
}
