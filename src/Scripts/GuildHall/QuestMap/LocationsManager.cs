/*
 * On Start, raises _onLevelRegistered once for each quest in MetaInformation's AvailableQuests, in
 * the collection's order.
 */
using Meta.MetaInformation;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestMap
{
	public class LocationsManager : UIBehaviour
	{
		[SerializeField]
		private UnityEvent.LevelDataEvent _onLevelRegistered;

		protected override void Start()
		{
			base.Start();
			foreach (LevelData.LevelData levelData in Singleton<MetaInformation>.Instance.AvailableQuests)
			{
				this._onLevelRegistered.Invoke(levelData);
			}
		}
	}
}
