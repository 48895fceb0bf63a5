/*
 * Connects the global CommunicationHub events to this scene's equip slots and to the UnityEvents
 * wired up in the inspector. Awake subscribes four listeners. Equip and unequip notifications are
 * passed straight to the serialized events, hero selection copies the selected hero's four
 * equipped items into the slot managers, and scene-state changes drive a bool event.
 * CommunicationHub.Instance must exist when Awake runs.
 */
using GuildHall.EquipSlots;
using GuildHall.Scene;
using Loot;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;

namespace GuildHall.Communications
{
  public class EquipSlotCommunication : MonoBehaviour
  {
    [SerializeField]
    private EquipSlotsManager _equipSlotsManager;
    [SerializeField]
    private global::UnityEvent.LootItemDataEvent _onItemEquipped;
    [SerializeField]
    private global::UnityEvent.LootItemDataEvent _onItemUnequipped;
    [SerializeField]
    private global::UnityEvent.BoolEvent _onCanvasGroupInteractable = new global::UnityEvent.BoolEvent();

    /*
     * Unity Methods
     */
    private void Awake()
    {
      // The delegate binds to the serialized event instance, so _onItemEquipped and
      // _onItemUnequipped must be assigned before Awake.
      CommunicationHub.Instance.OnHeroItemEquipped.AddListener(_onItemEquipped.Invoke);
      CommunicationHub.Instance.OnHeroItemUnequipped.AddListener(_onItemUnequipped.Invoke);
      CommunicationHub.Instance.OnHeroSelected.AddListener(UpdateHeroSelected);
      CommunicationHub.Instance.OnMetaSceneStateChanged.AddListener(MetaSceneStateChange);
    }

    private void MetaSceneStateChange(MetaSceneState newSceneState)
    {
      // Listeners get true only in the HeroBuilder state and false in every other state.
      _onCanvasGroupInteractable.Invoke(newSceneState == MetaSceneState.HeroBuilder);
    }

    /*
     * Private Methods
     */
    private void UpdateHeroSelected(MetaStateData.HeroBuild heroBuild)
    {
      // Items are read from MetaInformation.Instance.CurrentlySelectedHero, not from the heroBuild
      // argument, so that hero must already be updated when OnHeroSelected fires.
      _equipSlotsManager.ArmorSlotManager.LootItem = MetaInformation.Instance.CurrentlySelectedHero.EquippedArmorItem;
      _equipSlotsManager.CrystalSlotManager.LootItem = MetaInformation.Instance.CurrentlySelectedHero.EquippedCrystalItem;
      _equipSlotsManager.TrinketSlotManager.LootItem = MetaInformation.Instance.CurrentlySelectedHero.EquippedTrinketItem;
      _equipSlotsManager.WeaponSlotManager.LootItem = MetaInformation.Instance.CurrentlySelectedHero.EquippedWeaponItem;
    }
  }
}
