using GuildHall.Communications;
using GuildHall.MetaStateData;
using Loot;
using Loot.Backpack;
using Loot.Consumables;
using ReusableScripts.MonoBehaviours;
using UnityEngine;

namespace GuildHall.Communications
{
	/// <summary>
	/// This class is responsible for handling the logic involved with communicating between the communication hub and the quest slip.
	/// </summary>
	public class QuestSlipCommunication : MonoBehaviour
	{
		[SerializeField]
		private UnityEvent.LootItemDataEvent _onBackpackEquipped;

		[SerializeField]
		private UnityEvent.DifficultySettingEvent _onDifficultySettingChanged;

		[SerializeField]
		private UnityEngine.Events.UnityEvent _onEquippedConsumableItemsChanged;

		[SerializeField]
		private UnityEvent.HeroBuildEvent _onHeroAddedToQuest;

		[SerializeField]
		private UnityEvent.HeroBuildEvent _onHeroRemovedFromQuest;

		[SerializeField]
		private UnityEvent.LevelDataEvent _onLevelSelected;

		[SerializeField]
		private GameObject _readyButton;

		[SerializeField] // Anyone can sub to this event.
		private UnityEvent.LootItemDataEvent _lootItemsUpdated;

		[SerializeField]
		private UnityEvent.BoolEvent _onCanvasGroupInteractability = new UnityEvent.BoolEvent();

		private void Awake()
		{
			// Subscribes to meta scene state changes.
			CommunicationHub.Instance.OnMetaSceneStateChanged.AddListener(ChangeMetaSceneState);

			// Whenever we equip or unequip a consumable item, change our state.
			CommunicationHub.Instance.OnConsumableItemEquipped.AddListener((x, y) => _onEquippedConsumableItemsChanged.Invoke());
			CommunicationHub.Instance.OnConsumableItemUnequipped.AddListener((x, y) => _onEquippedConsumableItemsChanged.Invoke());

			// If a backpack is removed or equipped, tell listeners.
			CommunicationHub.Instance.OnBackpackEquipped.AddListener(BackpackEquipCheck);
			CommunicationHub.Instance.OnBackpackUnequipped.AddListener(BackpackUnequipped);

			// If the level is selected, invoke this event.
			CommunicationHub.Instance.OnQuestSelected.AddListener(_onLevelSelected.Invoke);

			// If the level is selected, update our ready value.
			CommunicationHub.Instance.OnQuestSelected.AddListener(x => UpdateReadyButton());

			// If a hero is added to the quest, update the listeners.
			CommunicationHub.Instance.OnHeroAddedToQuest.AddListener(_onHeroAddedToQuest.Invoke);
			CommunicationHub.Instance.OnHeroAddedToQuest.AddListener(x => UpdateReadyButton());

			// If a hero is removed from the quest, update the listeners.
			CommunicationHub.Instance.OnHeroRemovedFromQuest.AddListener(_onHeroRemovedFromQuest.Invoke);
			CommunicationHub.Instance.OnHeroRemovedFromQuest.AddListener(x => UpdateReadyButton());

			CommunicationHub.Instance.OnDifficultySettingAssigned.AddListener(x =>
			{
				_onDifficultySettingChanged.Invoke(x);

				UpdateReadyButton();
			});

			CommunicationHub.Instance.OnHeroItemEquipped.AddListener(_lootItemsUpdated.Invoke);

			CommunicationHub.Instance.OnHeroItemUnequipped.AddListener(_lootItemsUpdated.Invoke);
		}

		private void BackpackEquipCheck(LootItemData lootItem)
		{
			if (lootItem is BackpackItemData)
			{
				_onBackpackEquipped.Invoke(lootItem);
			}
		}

		private void BackpackUnequipped(LootItemData lootItem)
		{
			_onBackpackEquipped.Invoke(null);
		}

		private void ChangeMetaSceneState(Scene.MetaSceneState sceneState)
		{
			_onCanvasGroupInteractability.Invoke((sceneState != Scene.MetaSceneState.HeroBuilder && sceneState != Scene.MetaSceneState.ItemShop));
		}

		private void UpdateReadyButton()
		{
			_readyButton.SetActive
			(
				SingletonMonoBehaviour<QuestSelectionData.QuestSelectionInformation>.Instance.SelectedQuest != null &&
				SingletonMonoBehaviour<QuestSelectionData.QuestSelectionInformation>.Instance.SelectedHeroes.Count > 0 &&
				SingletonMonoBehaviour<QuestSelectionData.QuestSelectionInformation>.Instance.SelectedDifficulty != null &&
				!(SingletonMonoBehaviour<QuestSelectionData.QuestSelectionInformation>.Instance.SelectedHeroes.Count < SingletonMonoBehaviour<QuestSelectionData.QuestSelectionInformation>.Instance.SelectedQuest.MinimumHeroes)	
			);
		}
	}
}
