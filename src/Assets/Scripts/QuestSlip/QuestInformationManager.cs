using LevelData;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestSlip
{
	/// <summary>
	/// This class manages updating the quest level data.
	/// </summary>
	public class QuestInformationManager : UIBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI _questDescription;

		[SerializeField]
		private TextMeshProUGUI _questName;

		/// <summary>
		/// This method will update the quest level data that is being presented within the quest slip.
		/// </summary>
		public void UpdateQuestSelection(LevelData.LevelData levelData)
		{
			_questName.text = levelData.Name;
			_questDescription.text = levelData.QuestSummary;
		}
	}
}
