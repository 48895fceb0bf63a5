/*
 * One toggle in a difficulty list. InitializeDifficulty binds it to a difficulty and a
 * ToggleGroup, and any change of the toggle writes that difficulty to QuestSelectionInformation.
 * Hovering spawns an information panel, which is destroyed when the pointer leaves.
 */
using GuildHall.QuestSelectionData;
using ReusableScripts.MonoBehaviours;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.QuestSlip
{
	[RequireComponent(typeof(Toggle))]
	public class DifficultyItem : UIBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
	{
		/// <summary>
		/// Holds the panel made on the latest pointer enter, for OnPointerExit to destroy.
		/// </summary>
		private DifficultyInformationDisplay _currentlyDisplayingDifficultyInformation;

		[SerializeField]
		private Transform _difficultyInformationDisplayParent;

		[SerializeField]
		private GameObject _difficultyInformationPrefab;

		private DifficultySetting.Difficulty _representingDifficulty;

		private Toggle _toggle;

		[SerializeField]
		private TextMeshProUGUI _toggleText;

		public DifficultySetting.Difficulty RepresentingDifficulty
		{
			get
			{
				return this._representingDifficulty;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			this._toggle = base.GetComponent<Toggle>();
		}

		/// <summary>
		/// Needs _toggle from Awake, so call it after Awake. Each call adds one more listener.
		/// </summary>
		public void InitializeDifficulty(DifficultySetting.Difficulty difficulty, ToggleGroup toggleGroup)
		{
			this._representingDifficulty = difficulty;
			// The listener discards the toggle's new value and always writes this item's
			// difficulty.
			this._toggle.onValueChanged.AddListener(delegate(bool x)
			{
				this.UpdateSelectedDifficulty();
			});
			this._toggle.@group = toggleGroup;
			this._toggleText.text = difficulty.DisplayName;
		}

		private void UpdateSelectedDifficulty()
		{
			SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedDifficulty = this._representingDifficulty;
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			// Makes a new prefab instance on every enter. Passing false to SetParent keeps its
			// local layout under the new parent rather than its world position.
			this._currentlyDisplayingDifficultyInformation = Object.Instantiate<GameObject>(this._difficultyInformationPrefab).GetComponent<DifficultyInformationDisplay>();
			this._currentlyDisplayingDifficultyInformation.transform.SetParent(this._difficultyInformationDisplayParent, false);
			this._currentlyDisplayingDifficultyInformation.DifficultySettingSelected(this._representingDifficulty);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			Object.Destroy(this._currentlyDisplayingDifficultyInformation.gameObject);
		}
	}
}
