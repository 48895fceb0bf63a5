/*
 * Forwards inventory-related events from the CommunicationHub singleton to serialized UnityEvents,
 * so the window's components can react without referencing the hub. Subscriptions are made once in
 * Awake, so the hub instance must be available by then. Scene-state changes are also turned into a
 * bool saying whether the window should accept input.
 */
using GuildHall.Scene;
using Loot;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace GuildHall.Communications
{
    /// <summary>
    /// Handles the communication between the inventory window and the communication hub
    /// </summary>
    public class InventoryWindowCommunication : UIBehaviour
    {
        #region Private Variables

        [SerializeField]
        private UnityEvent.ItemAmountEvent _onConsumableEquipped;
        [SerializeField]
        private UnityEvent.ItemAmountEvent _onConsumableUnequipped;

        [SerializeField]
        private UnityEvent.HeroBuildEvent _onHeroSelection;
        [SerializeField]
        private UnityEvent.LootItemDataEvent _onItemEquipped;
        [SerializeField]
        private UnityEvent.LootItemDataEvent _onItemSelectionChanged;
        [SerializeField]
        private UnityEvent.LootItemDataEvent _onItemUnequipped;
        [SerializeField]
        private UnityEvent.MetaSceneStateEvent _onMetaSceneChange;
        /// <summary>
        /// The only event created in code; the others rely on Unity's serialization to exist before
        /// Awake subscribes their Invoke methods.
        /// </summary>
        [SerializeField]
        private UnityEvent.BoolEvent _onCanvasGroupInteractable = new UnityEvent.BoolEvent();
        #endregion

        protected override void Awake()
        {
            base.Awake();
            CommunicationHub.Instance.OnItemHighlighted.AddListener(_onItemSelectionChanged.Invoke);
            CommunicationHub.Instance.OnHeroItemEquipped.AddListener(_onItemEquipped.Invoke);
            CommunicationHub.Instance.OnHeroItemUnequipped.AddListener(_onItemUnequipped.Invoke);
            CommunicationHub.Instance.OnConsumableItemEquipped.AddListener(_onConsumableEquipped.Invoke);
            CommunicationHub.Instance.OnConsumableItemUnequipped.AddListener(_onConsumableUnequipped.Invoke);
            CommunicationHub.Instance.OnHeroSelected.AddListener(_onHeroSelection.Invoke);
            CommunicationHub.Instance.OnMetaSceneStateChanged.AddListener(ChangeMetaSceneState);
            CommunicationHub.Instance.OnMetaSceneStateChanged.AddListener(_onMetaSceneChange.Invoke);
            // Backpack equip and unequip reuse the same outlets as regular hero items, so
            // listeners receive them through the same events.
            CommunicationHub.Instance.OnBackpackUnequipped.AddListener(_onItemUnequipped.Invoke);
            CommunicationHub.Instance.OnBackpackEquipped.AddListener(_onItemEquipped.Invoke);
        }

        private void ChangeMetaSceneState(MetaSceneState sceneState)
        {
            // Interactable only in the hero builder and item shop states; every other state passes
            // false.
            _onCanvasGroupInteractable.Invoke(sceneState == MetaSceneState.HeroBuilder ||
                                              sceneState == MetaSceneState.ItemShop);
        }
    }
}
