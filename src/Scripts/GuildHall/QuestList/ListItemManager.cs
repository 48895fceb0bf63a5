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

		private readonly List<QuestListItem> _questItems = new List<QuestListItem>();

		public System.Collections.ObjectModel.ReadOnlyCollection<GuildHall.QuestList.ListItem.QuestListItem> QuestItems
		{
			get
			{
				return this._questItems.AsReadOnly();
			}
		}

		protected override void Start()
		{
			base.Start();
			foreach (LevelData.LevelData levelData in Singleton<MetaInformation>.Instance.AvailableQuests)
			{
				QuestListItem component = Object.Instantiate<GameObject>(this._listItemPrefab).GetComponent<QuestListItem>();
				component.transform.SetParent(this._listParent, false);
				component.LevelData = levelData;
				component.gameObject.SetActive(false);
				if (Singleton<QuestCompletion>.Instance.CompletedQuests.Any((QuestCompletionDetails x) => x.QuestIdentifier.Equals(levelData.UniqueIdentifier)))
				{
					component.EnableCompletedSign();
				}
				this._questItems.Add(component);
			}
		}
	}
}
