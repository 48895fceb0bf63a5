/*
 * Holds one LevelLocation and raises _onLocationChanged with the new value on every assignment
 * through CurrentLocation, even when the value is unchanged.
 */
using GuildHall.Communications;
using LevelData;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestList
{
	[ExecuteInEditMode]
	public class LocationAssignment : UIBehaviour
	{
		[SerializeField]
		private LevelLocation _currentLocation;

		[SerializeField]
		private UnityEvent.LevelLocationEvent _onLocationChanged;

		public LevelLocation CurrentLocation
		{
			get
			{
				return this._currentLocation;
			}
			set
			{
				// Edits to the serialized field that skip this setter raise no event.
				this._currentLocation = value;
				this._onLocationChanged.Invoke(value);
			}
		}
	}
}
