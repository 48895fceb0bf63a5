using System.Collections.Generic;
using System.Linq;
using DataStorage;
using SolroRel.Adventures;
using SolroRel.SceneTransitions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SavingLoading.Loading
{
    /// <summary>
    ///      Lists the save slots of a profile. Choosing one loads it and goes on where it was saved: in the guild hall,
    ///      or in the quest of a tile save. A profile without save slots starts a new game.
    /// </summary>

    public class SaveSlotsManager : UIBehaviour
    {
        #region Private Fields

        /// <summary>
        ///      The save slots shown for the current profile.
        /// </summary>

        private readonly List<GameObject> _saveSlotObjects = new List<GameObject>();

        #endregion

        #region Serialized Fields

        /// <summary>
        ///      The prefab for one save slot: a button with a text.
        /// </summary>

        [SerializeField] private GameObject _saveSlotPrefab;

        /// <summary>
        ///      The transform that the save slots are parented to.
        /// </summary>

        [SerializeField] private Transform _saveSlotsParent;

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        ///      Shows the save slots of a profile in place of the ones shown before.
        /// </summary>
        /// <param name="profile"> The profile whose save slots are shown.</param>

        public void PopulateSaveSlots(Profile profile)
        {
            foreach (GameObject curSaveSlotObject in _saveSlotObjects)
            {
                Destroy(curSaveSlotObject);
            }

            _saveSlotObjects.Clear();

            if (profile.SaveSlots.Count == 0)
            {
                CreateSaveSlot("New Game", string.Empty, () => StartNewGame(profile));
                return;
            }

            foreach (SaveSlot curSaveSlot in profile.SaveSlots.OrderBy(x => x.SaveSlotIdentifier))
            {
                SaveSlot saveSlot = curSaveSlot;
                string title = saveSlot.IsAutoSave ? "Auto Save" : string.Format("Save Slot {0}", saveSlot.SaveSlotIdentifier);

                CreateSaveSlot(title, string.Format("{0:g} - {1}", saveSlot.SaveTime, saveSlot.NextStoryName), () => LoadSaveSlot(saveSlot));
            }
        }

        /// <summary>
        ///      Creates one save slot button.
        /// </summary>

        private void CreateSaveSlot(string title, string details, UnityEngine.Events.UnityAction selected)
        {
            GameObject saveSlotObject = Instantiate(_saveSlotPrefab);
            saveSlotObject.name = title;
            saveSlotObject.transform.SetParent(_saveSlotsParent, false);

            saveSlotObject.GetComponentInChildren<TextMeshProUGUI>().text = string.IsNullOrEmpty(details) ? title : string.Format("{0} - {1}", title, details);
            saveSlotObject.GetComponent<Button>().onClick.AddListener(selected);

            _saveSlotObjects.Add(saveSlotObject);
        }

        /// <summary>
        ///      Starts a profile's first game: its auto save is made with the starting data, then loaded.
        /// </summary>

        private static void StartNewGame(Profile profile)
        {
            profile.SaveAutoSave(false, true);

            LoadSaveSlot(profile.SaveSlots.First(x => x.IsAutoSave));
        }

        /// <summary>
        ///      Loads a save slot, then enters the guild hall, or the encounter that a tile save was made in.
        /// </summary>

        private static void LoadSaveSlot(SaveSlot saveSlot)
        {
            saveSlot.Load();

            if (saveSlot.IsTileSave)
            {
                SceneTransition.LoadGameScene(AdventureManager.Instance.CurrentTileData.SceneName);
                return;
            }

            SceneTransition.Load(false, "Guild Hall");
        }
    }
}
