/*
 * UpdateLocation sets which of the ListItemManager's quest items are active for one location.
 * SortItems then reorders only the items that are active in the hierarchy.
 */
using System.Linq;
using DataStorage;
using GuildHall.QuestList.ListItem;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestList
{
	[RequireComponent(typeof(ListItemManager))]
	public class QuestLocationFilter : UIBehaviour
	{
		private ListItemManager _listItemManager;

		protected override void Awake()
		{
			base.Awake();
			this._listItemManager = base.GetComponent<ListItemManager>();
		}

		public void UpdateLocation(LevelData.LevelLocation levelLocation)
		{
			foreach (QuestListItem questListItem in this._listItemManager.QuestItems)
			{
				// An item stays active only if its location matches and its identifier differs
				// from this one fixed string.
				questListItem.gameObject.SetActive(questListItem.LevelData.LevelLocation == levelLocation && questListItem.LevelData.UniqueIdentifier != "800d0863-35f8-494f-8093-c748030ed556");
			}
			this.SortItems();
		}

		private void SortItems()
		{
			// OrderBy on the bool puts quests not in CompletedQuests first, and ThenBy groups them
			// by QuestType. Moving each item to last sibling in this order puts the hidden items
			// before the sorted ones.
			foreach (QuestListItem questListItem in from x in (from x in this._listItemManager.QuestItems
			where x.gameObject.activeInHierarchy
			orderby Singleton<QuestCompletion>.Instance.CompletedQuests.Any((QuestCompletionDetails y) => y.QuestIdentifier == x.LevelData.UniqueIdentifier)
			select x).ThenBy((QuestListItem x) => x.LevelData.QuestType)
			select x)
			{
				questListItem.transform.SetAsLastSibling();
			}
		}
	}
}
