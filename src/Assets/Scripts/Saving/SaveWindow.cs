using System.Linq;
using DataStorage;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SavingLoading.Saving
{
	/// <summary>
	/// Save dialog with one button per manual save slot, plus a blank slot for a new save while
	/// fewer than three exist.
	/// </summary>
	public class SaveWindow : UIBehaviour
	{
		[SerializeField] private Profile _profile;

		[SerializeField] private GameObject _saveSlotButtonPrefab;
		[SerializeField] private Transform _saveSlotParent;
		
		[SerializeField] private GameObject _saveWindowGameObject;
		
		
		public GameObject SaveWindowGameObject => _saveWindowGameObject;

		protected override void Awake()
		{
			base.Awake();

			// Get current profile as default, can load any data here if required
			_profile = Singleton<ProfileManagement>.Instance.CurrentActiveProfile;

			// Create save slot objects
			BuildSaveSlots();
		}

		public void CloseWindow()
		{
			Destroy(_saveWindowGameObject ?? gameObject);
		}

		public void Initialize(Profile profile)
		{
			_profile = profile;

			// Rebuild save slot objects for the given profile
			foreach (SaveSlotButton existingButton in _saveSlotParent.GetComponentsInChildren<SaveSlotButton>(true))
			{
				// Removal happens at frame end, after BuildSaveSlots below has added the
				// replacements.
				Destroy(existingButton.gameObject);
			}

			BuildSaveSlots();
		}

		private void BuildSaveSlots()
		{
			// First add a SaveSlotButton for each SaveSlot that exists in this profile
			foreach (SaveSlot saveSlot in _profile.SaveSlots.Where(x => x.IsAutoSave == false))
			{
				CreateSaveSlot(_profile, saveSlot);
			}

			// If there are fewer than 3 save files on this profile, create a new save option (that doesn't have a SaveSlot instance yet)
			if (_profile.SaveSlots.Count(x => x.IsAutoSave == false) >= 3)
			{
				// Autosaves are excluded, so one manual save shows two buttons and three show
				// exactly three.
				return;
			}

			CreateSaveSlot(_profile, null);
		}

		private void CreateSaveSlot(Profile profile, SaveSlot saveSlot)
		{
			var saveSlotButtonObject = Instantiate(_saveSlotButtonPrefab);
			SaveSlotButton saveSlotButton = saveSlotButtonObject.GetComponent<SaveSlotButton>();
			// Keeps local position and scale so the button fits the slot parent's layout.
			saveSlotButton.transform.SetParent(_saveSlotParent, false);
			saveSlotButton.Initialize(profile, saveSlot);

			// Any successful save closes the window.
			saveSlotButton.OnSave.AddListener(CloseWindow);
		}
	}
}
