/*
 * On pointer enter, broadcasts the slot's item through the hub's item-highlighted event, skipping
 * empty slots and hovers that happen while a drag is in progress.
 */
using GuildHall.Communications;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.EquipSlots
{
  [RequireComponent(typeof(SlotManager))]
  public class ItemSelection : UIBehaviour, IPointerEnterHandler
  {
    private SlotManager _slotManager;

    protected override void Awake()
    {
      base.Awake();
      _slotManager = GetComponent<SlotManager>();
    }

    /*
     * IPointerEnterHandler
     */
    public void OnPointerEnter(PointerEventData eventData)
    {
      if (_slotManager.LootItem == null || eventData.dragging) {
        return;
      }

      CommunicationHub.Instance.OnItemHighlighted.Invoke(_slotManager.LootItem);
    }
  }
}
