using GuildHall.MetaStateData;
using GuildHall.QuestSelectionData;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.SceneTransitions;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestSlip
{
	/// <summary>
	/// This class manages the functionality for the ready button. It will look to see if anything should happen when it is pressed.
	/// </summary>
	public class ReadyButton : UIBehaviour
	{
		[SerializeField]
		private GameObject _noGearWarning;

		public void ReadyButtonPressed()
		{
			// Save the game before we go into the level.
			DataStorage.ProfileManagement.Instance.CurrentActiveProfile.SaveAutoSave(false, false);

			// Instantiates an adventure manager when this button is pressed, then plays the game.
			GameObject adventureManagerObject = new GameObject("Adventure Manager");
			AdventureManager adventureManager = Instantiate(adventureManagerObject).AddComponent<AdventureManager>();

			Analytics.GARRALIAAnalytics.LevelStartAnalyticEvent
			(
				SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedQuest.Name,
				SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedDifficulty.DisplayName
			);

			adventureManager.BeginNewAdventure
			(
				SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedQuest,
				SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedHeroes.Select(x => x.HeroSendInformation).ToList(),
				SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedDifficulty,
				SingletonMonoBehaviour<QuestSelectionInformation>.Instance.EquippedBackpack,
				SingletonMonoBehaviour<QuestSelectionInformation>.Instance.EquippedConsumables.ToList()
			);

			SceneTransition.LoadGameScene(SingletonMonoBehaviour<AdventureManager>.Instance.CurrentTileData.SceneName);
		}

		public void UpdateNoGearWarning()
		{
			_noGearWarning.SetActive(SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedHeroes.Any(x => x.HeroLevel <= 0));
		}

	}
}
