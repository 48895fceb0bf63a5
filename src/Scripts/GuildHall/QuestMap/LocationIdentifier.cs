/*
 * Exposes, read-only, which LevelLocation this map element stands for. The inspector default is
 * Town.
 */
using LevelData;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestMap
{
	public class LocationIdentifier : UIBehaviour
	{
		[SerializeField]
		private LevelLocation _levelLocation = LevelLocation.Town;

		public LevelLocation LevelLocation
		{
			get
			{
				return this._levelLocation;
			}
		}
	}
}
