/*
 * Holds the loot item for one equipment slot and the item type it accepts, and exposes UnityEvents
 * for hover and assignment. Setting LootItem, including to null, raises the assigned event with
 * the new value.
 */
using Loot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace GuildHall.EquipSlots
{
  [ExecuteInEditMode]
  public class SlotManager : UIBehaviour, IPointerEnterHandler, IPointerExitHandler
  {
    [SerializeField]
    private LootItemData _lootItem;

    [SerializeField]
    private UnityEngine.Events.UnityEvent _onHoverEnter;
    [SerializeField]
    private UnityEngine.Events.UnityEvent _onHoverExit;
    [SerializeField]
    private global::UnityEvent.LootItemDataEvent _onLootItemAssigned;

    [SerializeField]
    private ItemType _itemTypeAllowed = ItemType.Armor;
    public ItemType ItemTypeAllowed {
      get { return _itemTypeAllowed; }
    }

    public LootItemData LootItem {
      get { return _lootItem; }
      set
      {
        _lootItem = value;
        _onLootItemAssigned.Invoke(value);
      }
    }

    /*
     * IPointer enter/Exit events.
     */
    public void OnPointerEnter(PointerEventData eventData)
    {
      // Hover-enter is suppressed for empty slots, but hover-exit fires regardless.
      if (_lootItem == null) {
        return;
      }
      _onHoverEnter.Invoke();
    }
    public void OnPointerExit(PointerEventData eventData) { _onHoverExit.Invoke(); }
  }
}
