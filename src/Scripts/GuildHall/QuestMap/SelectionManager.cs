/*
 * A click selects one map location and deselects all the others. A static list shared by all
 * instances tracks every live SelectionManager, and the selected one announces its location
 * through CommunicationHub.
 */
using System.Collections.Generic;
using GuildHall.Communications;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace GuildHall.QuestMap
{
	[RequireComponent(typeof(LocationIdentifier))]
	public class SelectionManager : UIBehaviour, IPointerClickHandler, IEventSystemHandler
	{
		/// <summary>
		/// Static, so it spans all instances. Awake adds each instance and OnDestroy removes it.
		/// </summary>
		private static List<SelectionManager> _selectionManagers = new List<SelectionManager>();

		private bool _isSelected;

		private LocationIdentifier _locationIdentifier;

		[SerializeField]
		private UnityEngine.Events.UnityEvent _onDeselected;

		[SerializeField]
		private UnityEngine.Events.UnityEvent _onSelected;

		public bool IsSelected
		{
			get
			{
				return this._isSelected;
			}
			set
			{
				// Assigning true always broadcasts and fires _onSelected, even if the location was
				// already selected. Assigning false fires _onDeselected.
				this._isSelected = value;
				if (value)
				{
					AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnQuestLocationSelected.Invoke(this._locationIdentifier.LevelLocation);
					this._onSelected.Invoke();
					return;
				}
				this._onDeselected.Invoke();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			this._locationIdentifier = base.GetComponent<LocationIdentifier>();
			SelectionManager._selectionManagers.Add(this);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			SelectionManager._selectionManagers.Remove(this);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// A click on the already selected location does nothing, so no repeated broadcast.
			if (this._isSelected)
			{
				return;
			}
			// This loop also deselects the clicked instance, so its _onDeselected fires just
			// before _onSelected.
			foreach (SelectionManager selectionManager in SelectionManager._selectionManagers)
			{
				selectionManager.IsSelected = false;
			}
			this.IsSelected = true;
		}
	}
}
