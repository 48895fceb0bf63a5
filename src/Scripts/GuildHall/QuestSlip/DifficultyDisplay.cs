/*
 * Shows this object only while it is given a non-null LevelData.
 */
using UnityEngine.EventSystems;

namespace GuildHall.QuestSlip
{
	public class DifficultyDisplay : UIBehaviour
	{
		public void UpdateDisplay(LevelData.LevelData levelData)
		{
			base.gameObject.SetActive(levelData != null);
		}
	}
}
