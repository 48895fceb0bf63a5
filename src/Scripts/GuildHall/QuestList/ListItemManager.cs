/*
 * Builds one quest list entry for each available quest once, in Start, and keeps them in
 * `_questItems`. Other code reads them through the read-only `QuestItems` view. Entries start
 * hidden, so whatever shows them has to activate them later.
 */
using System.Collections.Generic;
using System.Linq;
using DataStorage;
using GuildHall.QuestList.ListItem;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestList
{
	public class ListItemManager : UIBehaviour
	{
		[SerializeField]
		private GameObject _listItemPrefab;

		[SerializeField]
		private Transform _listParent;

		/// <summary>
		/// Holds the entries in the same order as `AvailableQuests`, because they are added in that
		/// order.
		/// </summary>
		private readonly List<QuestListItem> _questItems = new List<QuestListItem>();

		public System.Collections.ObjectModel.ReadOnlyCollection<GuildHall.QuestList.ListItem.QuestListItem> QuestItems
		{
			get
			{
				// Callers can read the list but cannot add or remove entries.
				return this._questItems.AsReadOnly();
			}
		}

		protected override void Start()
		{
			base.Start();
			foreach (LevelData.LevelData levelData in Singleton<MetaInformation>.Instance.AvailableQuests)
			{
				QuestListItem questListItem = Object.Instantiate<GameObject>(this._listItemPrefab).GetComponent<QuestListItem>();
				// Passing false keeps the prefab's local layout values instead of its world
				// position, so the entry fits the parent's layout.
				questListItem.transform.SetParent(this._listParent, false);
				questListItem.LevelData = levelData;
				questListItem.gameObject.SetActive(false);
				// A quest counts as completed when any completion record has an identifier equal
				// to the quest's identifier. With no records, `Any` is false and no sign is shown.
				if (Singleton<QuestCompletion>.Instance.CompletedQuests.Any((QuestCompletionDetails x) => x.QuestIdentifier.Equals(levelData.UniqueIdentifier)))
				{
					questListItem.EnableCompletedSign();
				}
				this._questItems.Add(questListItem);
			}
		}
	}
}
