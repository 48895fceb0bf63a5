/*
 * Relays hub events to events wired up in the inspector. Backpack equip and unequip pass the item
 * straight through. Consumable equip and unequip both become one argument-free change event. A
 * meta-scene state change becomes a bool for canvas-group interactability. Every subscription is
 * made once in Awake on the auto-created hub instance.
 */
using GuildHall.Scene;
using LevelData;
using Loot;
using ReusableScripts.MonoBehaviours;
using UnityEngine;

namespace GuildHall.Communications
{
    using UnityEvent;
    public class BackpackEquipCommunication : MonoBehaviour
    {
        [SerializeField] private LootItemDataEvent _onBackpackEquipped;
        [SerializeField] private LootItemDataEvent _onBackpackUnequipped;
        [SerializeField] private BoolEvent _onCanvasGroupInteractability;
        [SerializeField] private UnityEngine.Events.UnityEvent _onItemEquipChanged;
        private void Awake()
        {
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnBackpackEquipped.AddListener(_onBackpackEquipped.Invoke);
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnBackpackUnequipped.AddListener(_onBackpackUnequipped.Invoke);
            // Both arguments are dropped, so listeners only learn that consumable equipment
            // changed.
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnConsumableItemEquipped.AddListener((x, y) => { _onItemEquipChanged.Invoke(); });
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnConsumableItemUnequipped.AddListener((x, y) => { _onItemEquipChanged.Invoke(); });
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnMetaSceneStateChanged.AddListener(ChangeMetaSceneState);
        }

        private void ChangeMetaSceneState(MetaSceneState state)
        {
            // The canvas group is interactable only while the state is ItemShop; any other state
            // passes false.
            _onCanvasGroupInteractability.Invoke(state == MetaSceneState.ItemShop);
        }
    }
}
