/*
 * Lets an enabled inventory slot be dragged. Beginning a drag spawns a copy of a prefab under the
 * parent canvas and initializes it with the slot's item. Dragging moves that copy to the pointer,
 * and ending the drag destroys it. The copy lives in one static field shared by all slots and is
 * exposed as DraggingItem.
 */
using Loot;
using Loot.Backpack;
using Loot.Consumables;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Inventory
{
    [RequireComponent(typeof(InventoryItem))]
    public class InventoryItemDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private static GameObject _draggingGameObject;

        public static GameObject DraggingItem
        {
            get { return _draggingGameObject; }
        }

        /// <summary>
        /// Mirrors ItemEnabled, so a disabled slot can neither start nor move a drag.
        /// </summary>
        private bool _draggable
        {
            get
            {
                return _inventoryItem.ItemEnabled;
            }
        }
        [SerializeField] GameObject _dragObject;
        

        private InventoryItem _inventoryItem;
        public InventoryItem InventoryItem
        {
            get
            {
                return _inventoryItem;
            }
        }

        private void Awake()
        {
            _inventoryItem = GetComponent<InventoryItem>();
        }
        
        #region Implementations of IBeginDragHandler


        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!_inventoryItem.ItemEnabled) return;

            // Right-button drags are ignored. The pointer's screen position is used directly as
            // the copy's starting anchored position.
            if (eventData.button == PointerEventData.InputButton.Right || !_draggable) return;
            _draggingGameObject = Instantiate(_dragObject);
            _draggingGameObject.transform.SetParent(GetComponentInParent<Canvas>().transform, false);
            RectTransform rt = (RectTransform)_draggingGameObject.transform;
            rt.anchoredPosition = eventData.position;
            rt.GetComponent<DraggingItem>().Init((LootItemData) _inventoryItem.LootItem);
        }

        #endregion

        #region Implementations of IDragHandler

        public void OnDrag(PointerEventData eventData)
        {
            if (!_inventoryItem.ItemEnabled) return;

            if (eventData.button == PointerEventData.InputButton.Right || !_draggable) return;
            Vector2 pos;
            // Converts the screen point into the canvas's local space using the main camera, then
            // back to world space, so the copy follows the pointer.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponentInParent<Canvas>().transform as RectTransform, eventData.position, Camera.main, out pos);
            _draggingGameObject.transform.position = GetComponentInParent<Canvas>().transform.TransformPoint(pos);

        }

        #endregion

        #region Implementations of IEndDragHandler

        public void OnEndDrag(PointerEventData eventData)
        {
            // Only the right button is checked here, not ItemEnabled, so any other button clears
            // the shared copy, even for a disabled slot.
            if (eventData.button == PointerEventData.InputButton.Right) return;
            Destroy(_draggingGameObject);
            _draggingGameObject = null;
        }

        #endregion
        
    }
}
