/*
 * Inventory filter buttons, one per item or consumable category, share a static registry. A click
 * broadcasts the chosen filter to every registered button and then raises _buttonPressed with this
 * button's pair. Each button turns off the one that matches the active filter, so the current
 * choice shows as non-interactable. In Start a button whose category has nothing in the inventory
 * is disabled and stays disabled. Listeners are added in Start, after every Awake, so each button
 * is in the registry before the first click.
 */
using System.Collections.Generic;
using DataStorage.Inventory;
using Loot;
using Loot.Consumables;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEvent;

namespace GuildHall.Inventory
{
    [RequireComponent(typeof(Button))]
    public class FilterButton : UIBehaviour
    {
        /// <summary>
        /// The first Awake creates this list. OnDestroy sets it back to null when the last button
        /// is destroyed.
        /// </summary>
        private static List<FilterButton> _filterButtons;
        private Button _button;
        [SerializeField]
        private ItemConsumableTypeEvent _buttonPressed;
        [SerializeField]
        private ConsumableType _consumableType = ConsumableType.Assignment;

        [SerializeField]
        private ItemType _itemType = ItemType.Armor;

        /// <summary>
        /// Set false in Start when no inventory item matches. It is ANDed into FilterChanged so
        /// later filter changes never re-enable the button.
        /// </summary>
        private bool _hasItemsInField = true;

        protected override void Awake()
        {
            base.Awake();

            _button = GetComponent<Button>();
            if (_filterButtons == null)
            {
                _filterButtons = new List<FilterButton>();
            }
            _filterButtons.Add(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _button.onClick.RemoveAllListeners();
            _filterButtons.Remove(this);

            if (_filterButtons.Count == 0)
            {
                _filterButtons = null;
            }
        }

        protected override void Start()
        {
            base.Start();

            // Added before the _buttonPressed listener, so every button's state is updated before
            // that event runs.
            _button.onClick.AddListener(() => 
            { _filterButtons.ForEach(x => x.FilterChanged(_itemType, _consumableType)); });

            _button.onClick.AddListener(() => { _buttonPressed.Invoke(_itemType, _consumableType); });

            bool inventoryHasItems = false;
            // A consumable counts when its looked-up consumable type equals _consumableType,
            // whatever _itemType is. Any other item counts when its item type equals _itemType.
            // The loop stops at the first match.
            foreach (DataStorage.Inventory.InventoryItem invItem in MetaInformation.Instance.AvailableLootItems)
            {
                if (invItem.ItemType == ItemType.Consumable)
                {
                    ConsumableItemData itemData = Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(invItem.ItemIdentifier) as ConsumableItemData;
                    if (itemData.ConsumableType == _consumableType)
                    {
                        inventoryHasItems = true;
                        break;
                    }
                }
                else if (invItem.ItemType == _itemType)
                {
                    inventoryHasItems = true;
                    break;
                }
            }
            if (!inventoryHasItems)
            {
                _hasItemsInField = false;
                _button.interactable = false;
            }
        }

        private void FilterChanged(ItemType itemType, ConsumableType consumableType)
        {
            // Example: for an Armor button, choosing Armor gives false and disables it, while
            // choosing a Consumable filter enables it. Two Consumable buttons differ only by
            // consumable type.
            _button.interactable = (_itemType != itemType || (itemType == ItemType.Consumable && _consumableType != consumableType)) && _hasItemsInField;
        }
    }
}
