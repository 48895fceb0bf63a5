/*
 * Creates one difficulty item for each registered difficulty when Start runs. Each item is placed
 * under this object and linked to the shared toggle group.
 */
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.QuestSlip
{
	public class DifficultyPopulation : UIBehaviour
	{
		[SerializeField]
		private GameObject _difficultyUIPrefab;

		[SerializeField]
		private ToggleGroup _toggleGroup;

		protected override void Start()
		{
			base.Start();
			foreach (DifficultySetting.Difficulty difficulty in Singleton<DifficultySetting.DifficultySettingsRegistry>.Instance.Difficulties)
			{
				DifficultyItem difficultyItem = Object.Instantiate<GameObject>(this._difficultyUIPrefab).GetComponent<DifficultyItem>();
				difficultyItem.transform.SetParent(base.transform, false);
				// Sharing one ToggleGroup lets the group allow only one difficulty toggle to be on
				// at a time.
				difficultyItem.InitializeDifficulty(difficulty, this._toggleGroup);
			}
		}
	}
}
