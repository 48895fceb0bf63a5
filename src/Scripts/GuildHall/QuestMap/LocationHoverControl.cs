/*
 * Passes pointer enter and exit on this UI element to two events wired in the inspector, without
 * the pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace GuildHall.QuestMap
{
	public class LocationHoverControl : UIBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField]
		private UnityEngine.Events.UnityEvent _onHoverEnter;

		[SerializeField]
		private UnityEngine.Events.UnityEvent _onHoverExit;

		public void OnPointerEnter(PointerEventData eventData)
		{
			this._onHoverEnter.Invoke();
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			this._onHoverExit.Invoke();
		}
	}
}
