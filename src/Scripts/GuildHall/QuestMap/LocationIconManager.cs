/*
 * Activates this location's icon when a quest for the same location is registered, and passes that
 * quest on through _questAdded.
 */
using LevelData;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestMap
{
	[RequireComponent(typeof(LocationIdentifier))]
	public class LocationIconManager : UIBehaviour
	{
		private LocationIdentifier _locationIdentifier;

		[SerializeField]
		private UnityEvent.LevelDataEvent _questAdded;

		protected override void Awake()
		{
			base.Awake();
			this._locationIdentifier = base.GetComponent<LocationIdentifier>();
		}

		public void RegisterQuestData(LevelData.LevelData levelData)
		{
			// Awake does not run while the object is inactive, and this method is what activates
			// it, so the LocationIdentifier may have to be fetched here.
			if (this._locationIdentifier == null)
			{
				this._locationIdentifier = base.GetComponent<LocationIdentifier>();
			}
			if (levelData == null || levelData.LevelLocation != this._locationIdentifier.LevelLocation)
			{
				return;
			}
			base.gameObject.SetActive(true);
			this._questAdded.Invoke(levelData);
		}
	}
}
