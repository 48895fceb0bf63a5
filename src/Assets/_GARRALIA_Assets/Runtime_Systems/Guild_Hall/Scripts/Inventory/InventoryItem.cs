/*
 * Drives one inventory slot: it holds an ILoot item and reports count changes and the new-item
 * marker through inspector events. While MetaInformation reports the item equipped, the slot fades
 * and shows the wearing hero's card. Each live slot joins a static list in Awake and leaves it in
 * OnDestroy, and a button click makes it the static current selection. Pointer enter publishes
 * this item as the hub highlight; pointer exit falls back to what the selected hero or quest
 * selection has equipped in that category. LootItem must be set before hover or ItemEnabled is
 * used, because both read its Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataStorage.Inventory;
using GuildHall.Communications;
using GuildHall.MetaStateData;
using Loot;
using Loot.Consumables;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.Inventory
{
    [RequireComponent(typeof(Button))]
    public class InventoryItem : UIBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private Button _button;
        /// <summary>
        /// Shared by all slots: it holds the last slot clicked, is set only by the button listener
        /// from Awake, and is never cleared in this class.
        /// </summary>
        private static InventoryItem _currentlySelected;
        
        public static InventoryItem CurrentlySelected { get { return _currentlySelected; } }

        [SerializeField] private int _count = 1;
        public int Count
        {
            get
            {
                return _count;
            }
            // Raises _countUpdated on every assignment, even when the value is unchanged.
            set
            {
                _count = value;
                _countUpdated.Invoke(value);
            }
        }
        [SerializeField] private Image _characterEquipImage;
        [SerializeField] private Image _newItemImage;

        /// <summary>
        /// Write-only: true shows the new-item marker, but false does nothing. The marker is hidden
        /// only in OnPointerEnter.
        /// </summary>
        public bool NewItem
        {
            set
            {
                if (!value) return;
                _newItemImage.gameObject.SetActive(true);
            }
        }
        
        /// <summary>
        /// Static registry of live slots. Either the getter or the first Awake creates it lazily,
        /// and it is reset to null when the last slot is destroyed.
        /// </summary>
        private static List<InventoryItem> _inventoryItems;
        public static System.Collections.ObjectModel.ReadOnlyCollection<InventoryItem> InventoryItems
        {
            get
            {
                if (_inventoryItems == null)
                {
                    _inventoryItems = new List<InventoryItem>();
                }
                // Returns a read-only wrapper over the live list, so later adds and removes show
                // through it.
                return _inventoryItems.AsReadOnly();
            }
        }

        /// <summary>
        /// Starts true without running the setter, so neither alpha nor badge changes until
        /// ItemEnabled or LootItem is assigned.
        /// </summary>
        private bool _itemEnabled = true;

        public bool ItemEnabled
        {
            get { return _itemEnabled; }
            set
            {
                _itemEnabled = value;
                // Expects a CanvasGroup on this object; a disabled slot fades to 20% opacity.
                GetComponent<CanvasGroup>().alpha = value ? 1f : 0.2f;
                if (!_itemEnabled)
                {
                    // For equippable types, finds the first available hero whose matching slot
                    // holds an item with this unique identifier and shows that hero's card image.
                    // If no hero matches, the badge is left as it was.
                    switch (_lootItem.Type)
                    {
                        case ItemType.Weapon:
                            // The Where filter skips heroes with an empty weapon slot, so the
                            // identifier comparison never reads from null.
                            HeroBuild weaponBuildToUpdate = Singleton<MetaInformation>.Instance.AvailableHeroes.Where(x => x.EquippedWeaponItem != null).FirstOrDefault(x => x.EquippedWeaponItem.UniqueIdentifier == _lootItem.UniqueIdentifier);
                            if (weaponBuildToUpdate == null) break;
                            _characterEquipImage.sprite = weaponBuildToUpdate.HeroUnit.CharacterCardImage;
                            _characterEquipImage.gameObject.SetActive(true);
                            break;
                        case ItemType.Armor:
                            HeroBuild buildToUpdate = Singleton<MetaInformation>.Instance.AvailableHeroes.Where(x => x.EquippedArmorItem != null).FirstOrDefault(x => x.EquippedArmorItem.UniqueIdentifier == _lootItem.UniqueIdentifier);
                            if (buildToUpdate == null) break;
                            _characterEquipImage.sprite = buildToUpdate.HeroUnit.CharacterCardImage;
                            _characterEquipImage.gameObject.SetActive(true);
                            break;
                        case ItemType.Crystal:
                            HeroBuild crystalBuildToUpdate = Singleton<MetaInformation>.Instance.AvailableHeroes.Where(x => x.EquippedCrystalItem != null).FirstOrDefault(x => x.EquippedCrystalItem.UniqueIdentifier == _lootItem.UniqueIdentifier);
                            if (crystalBuildToUpdate == null) break;
                            _characterEquipImage.sprite = crystalBuildToUpdate.HeroUnit.CharacterCardImage;
                            _characterEquipImage.gameObject.SetActive(true);
                            break;
                        case ItemType.Trinket:
                            HeroBuild trinketBuildToUpdate = Singleton<MetaInformation>.Instance.AvailableHeroes.Where(x => x.EquippedTrinketItem != null).FirstOrDefault(x => x.EquippedTrinketItem.UniqueIdentifier == _lootItem.UniqueIdentifier);
                            if (trinketBuildToUpdate == null) break;
                            _characterEquipImage.sprite = trinketBuildToUpdate.HeroUnit.CharacterCardImage;
                            _characterEquipImage.gameObject.SetActive(true);
                            break;
                        // Other types have no hero slot, so the badge is hidden.
                        default:
                            _characterEquipImage.gameObject.SetActive(false);
                            break;
                    }
                }
                else
                {
                    // An enabled slot never shows a wearer badge.
                    _characterEquipImage.gameObject.SetActive(false);
                }
                // Raised after alpha and badge are updated, carrying the new enabled state.
                _onEnabled.Invoke(value);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            _button = GetComponent<Button>();
            // A click makes this slot the static current selection shared by every slot.
            _button.onClick.AddListener(() => { _currentlySelected = this; });
            // An earlier OnDestroy of the last slot may have released the list, so it is recreated
            // before adding.
            if (_inventoryItems == null)
            {
                _inventoryItems = new List<InventoryItem>();
            }
            _inventoryItems.Add(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Removes all runtime-added click listeners, not only the selection one from Awake.
            _button.onClick.RemoveAllListeners();
            _inventoryItems.Remove(this);
            // Dropping the empty list lets the next Awake or getter start fresh. For example, with
            // slots A and B, destroying A leaves [B], and destroying B sets the list to null.
            if (_inventoryItems.Count == 0)
            {
                _inventoryItems = null;
            }
        }

        /// <summary>
        /// Takes a slot out of the registry without destroying it. Its own OnDestroy later calls
        /// Remove again, which changes nothing for an absent entry.
        /// </summary>
        public static void RemoveInventoryItem(InventoryItem inventoryItem)
        {
            _inventoryItems.Remove(inventoryItem);
        }

        private ILoot _lootItem;
        [SerializeField] private UnityEvent.LootItemDataEvent _lootItemUpdated;
        [SerializeField] private UnityEvent.BoolEvent _onEnabled;
        [SerializeField] private UnityEvent.IntegerEvent _countUpdated;
        public ILoot LootItem
        {
            get
            {
                return _lootItem;
            }
            set
            {
                _lootItem = value;
                // The value must be a LootItemData, since the cast throws InvalidCastException for
                // any other ILoot type.
                _lootItemUpdated.Invoke((LootItemData) value);
                // Only weapon, armor, crystal and trinket items recompute the enabled state. Other
                // types keep whatever ItemEnabled already was, which is true by default.
                if (_lootItem.Type == ItemType.Armor || _lootItem.Type == ItemType.Crystal || _lootItem.Type == ItemType.Trinket || _lootItem.Type == ItemType.Weapon)
                {
                    // An item that MetaInformation reports as equipped disables the slot, which
                    // fades it and shows the wearer's card.
                    ItemEnabled = !Singleton<MetaInformation>.Instance.ItemCurrentlyEquipped((LootItemData)_lootItem);
                }
            }
        }
        [SerializeField] private UnityEngine.Events.UnityEvent _onHoverEnter;
        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hover is ignored while the pointer is dragging, so passing over slots during a drag
            // changes nothing.
            if (eventData.dragging) return;
            _onHoverEnter.Invoke();
            // The new-item marker and the stored seen flag are cleared only for types other than
            // consumables and backpacks.
            if (_lootItem.Type != ItemType.Consumable && _lootItem.Type != ItemType.Backpack)
            {
                _newItemImage.gameObject.SetActive(false);
                // Looks up the stored inventory entry by unique identifier; with no match, nothing
                // is marked seen.
                DataStorage.Inventory.InventoryItem item = Singleton<PlayerInventory>.Instance.InventoryItems.FirstOrDefault(x => x.ItemIdentifier == _lootItem.UniqueIdentifier);
                if (item != null)
                {
                    item.BeenSeenByPlayer = true;
                }
            }
            // Every hover, whatever the type, publishes this item as the highlighted one.
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnItemHighlighted.Invoke((LootItemData)_lootItem);
        }
 
        [SerializeField] private UnityEngine.Events.UnityEvent _onHoverExit;
        public void OnPointerExit(PointerEventData eventData)
        {
            _onHoverExit.Invoke();
            // The highlight goes back to what is equipped in the same category: the selected
            // hero's slot for gear, the quest selection's backpack for backpacks, and null for
            // anything else, such as consumables.
            switch (_lootItem.Type)
            {
                case ItemType.Weapon:
                    AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnItemHighlighted.Invoke(Singleton<MetaInformation>.Instance.CurrentlySelectedHero.EquippedWeaponItem);
                    break;
                case ItemType.Armor:
                    AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnItemHighlighted.Invoke(Singleton<MetaInformation>.Instance.CurrentlySelectedHero.EquippedArmorItem);
                    break;
                case ItemType.Crystal:
                    AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnItemHighlighted.Invoke(Singleton<MetaInformation>.Instance.CurrentlySelectedHero.EquippedCrystalItem);
                    break;
                case ItemType.Trinket:
                    AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnItemHighlighted.Invoke(Singleton<MetaInformation>.Instance.CurrentlySelectedHero.EquippedTrinketItem);
                    break;
                case ItemType.Backpack:
                    AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnItemHighlighted.Invoke(SingletonMonoBehaviour<QuestSelectionData.QuestSelectionInformation>.Instance.EquippedBackpack);
                    break;
                default:
                    AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnItemHighlighted.Invoke(null);
                    break;
            }
        }
    }
}
