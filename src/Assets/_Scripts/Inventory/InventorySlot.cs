/*
 * Abstract base for inventory slot UI that tracks pointer state from Unity's event system. Enter
 * and exit say whether the pointer is over the slot, and down and up say whether it is held on it.
 * Subclasses override the handlers and read the two protected flags, so overrides must call base
 * to keep the flags current.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using ReusableScripts.MonoBehaviours;

namespace Inventory
{
    [RequireComponent(typeof(Image))]
    public abstract class InventorySlotDisplay : AdvancedMonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        protected bool _currentlyInBoundingArea;
        /// <summary>
        /// This is true from pointer down until pointer up. The event system sends the up event to
        /// the pressed object even when the release happens outside it.
        /// </summary>
        protected bool _currentlySelected;

        [SerializeField] protected Image _itemImage;

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            _currentlySelected = true;
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            _currentlyInBoundingArea = true;
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            _currentlyInBoundingArea = false;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            _currentlySelected = false;
        }

        protected override void AdvancedAwake()
        {
            
        }
    }
}
