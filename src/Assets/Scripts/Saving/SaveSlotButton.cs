using DataStorage;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SavingLoading.Saving
{
    /// <summary>
    ///      A button that saves the game into one save slot of a profile, or into a new save slot.
    /// </summary>

    [RequireComponent(typeof(Button))]
    public class SaveSlotButton : UIBehaviour
    {
        #region Private Fields

        /// <summary>
        ///      The profile that is saved into.
        /// </summary>

        private Profile _profile;

        /// <summary>
        ///      The save slot that is saved into, or null for a new save slot.
        /// </summary>

        private SaveSlot _saveSlot;

        #endregion

        #region Serialized Fields

        /// <summary>
        ///      The name of the save slot.
        /// </summary>

        [SerializeField] private TextMeshProUGUI _saveSlotNameText;

        /// <summary>
        ///      When the save slot was last saved.
        /// </summary>

        [SerializeField] private TextMeshProUGUI _saveTimeText;

        #endregion

        /// <summary>
        ///      Raised once the game has been saved.
        /// </summary>

        public readonly UnityEngine.Events.UnityEvent OnSave = new UnityEngine.Events.UnityEvent();

        //--------------------------------------------------------------------------------------------------------------

        #region UICallbacks

        protected override void Awake()
        {
            base.Awake();

            GetComponent<Button>().onClick.AddListener(Save);
        }

        #endregion

        /// <summary>
        ///      Initializes the button with the save slot it saves into.
        /// </summary>
        /// <param name="profile"> The profile that is saved into.</param>
        /// <param name="saveSlot"> The save slot that is saved into, or null for a new save slot.</param>

        public void Initialize(Profile profile, SaveSlot saveSlot)
        {
            _profile = profile;
            _saveSlot = saveSlot;

            _saveSlotNameText.text = saveSlot == null ? "New Save" : string.Format("Save Slot {0}", saveSlot.SaveSlotIdentifier);
            _saveTimeText.text = saveSlot == null ? string.Empty : saveSlot.SaveTime.ToString("g");
        }

        /// <summary>
        ///      Saves the game into the save slot.
        /// </summary>

        private void Save()
        {
            _saveSlot = _profile.SaveGameState(_saveSlot);

            OnSave.Invoke();
        }
    }
}
