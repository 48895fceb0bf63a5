/*
 * Removes the item in the attached slot from the currently selected hero, then announces it
 * through the hub's unequipped event; an empty slot does nothing.
 */
using GuildHall.Communications;
using Meta.MetaInformation;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.EquipSlots
{
  [RequireComponent(typeof(SlotManager))]
  public class UnequipItem : UIBehaviour
  {
    private SlotManager _slotManager;

    protected override void Awake()
    {
      base.Awake();
      _slotManager = GetComponent<SlotManager>();
    }

    public void Unequip()
    {
      if (_slotManager.LootItem == null) {
        return;
      }

      // Assumes a hero is currently selected.
      MetaInformation.Instance.CurrentlySelectedHero.UnequipItem(_slotManager.LootItem);
      CommunicationHub.Instance.OnHeroItemUnequipped.Invoke(_slotManager.LootItem);
    }
  }
}
