/*
 * A singleton of typed UnityEvents that lets GuildHall classes pass loot items, item amounts, hero
 * builds, difficulty settings, scene states, quest locations and levels without holding references
 * to each other. Senders call Invoke on a field and listeners call AddListener on the same field.
 * For example, HeroBuild raises OnHeroItemEquipped and OnHeroItemUnequipped with the item that
 * changed.
 */
using ReusableScripts.MonoBehaviours;

namespace GuildHall.Communications
{
	#region Library Imports

	using MetaStateData;
	using UnityEngine;
	using UnityEvent;

	#endregion

	/// <summary>
	///   An object for communicating between classes in the GuildHall State.
	/// </summary>
	public class CommunicationHub : AutoGeneratingSingletonMonoBehaviour<CommunicationHub>
	{
		#region Fields

		public UnityEvent.LootItemDataEvent OnBackpackEquipped = new UnityEvent.LootItemDataEvent();
		/// <summary>
		/// Readonly keeps each event instance fixed, so listeners added to it cannot be lost by the
		/// field being replaced.
		/// </summary>
		public readonly LootItemDataEvent OnBackpackUnequipped = new LootItemDataEvent();
		public readonly ItemAmountEvent OnConsumableItemEquipped = new ItemAmountEvent();
		public readonly ItemAmountEvent OnConsumableItemUnequipped = new ItemAmountEvent();
		public readonly DifficultySettingEvent OnDifficultySettingAssigned = new DifficultySettingEvent();
		public readonly HeroBuildEvent OnHeroAddedToQuest = new HeroBuildEvent();
		public readonly LootItemDataEvent OnHeroItemEquipped = new LootItemDataEvent();
		public readonly LootItemDataEvent OnHeroItemUnequipped = new LootItemDataEvent();
		public readonly HeroBuildEvent OnHeroRemovedFromQuest = new HeroBuildEvent();
		public readonly HeroBuildEvent OnHeroSelected = new HeroBuildEvent();
		public readonly LootItemDataEvent OnItemHighlighted = new LootItemDataEvent();
		public readonly MetaSceneStateEvent OnMetaSceneStateChanged = new MetaSceneStateEvent();
		public readonly LevelLocationEvent OnQuestLocationSelected = new LevelLocationEvent();
		public readonly LevelDataEvent OnQuestSelected = new LevelDataEvent();

		#endregion

		#region Properties

		protected override string _gameObjectName
		{
			get { return "Communication Hub"; }
		}

		#endregion
	}
}
