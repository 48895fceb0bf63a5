/*
 * Shows or hides the inventory entries held by the sibling InventoryItemManagement and can pick
 * one to highlight. FilterItems activates only entries of the requested item type, and for
 * consumables only those of the requested consumable type. It remembers both values, so the
 * parameterless UpdateFilter repeats the last filter. FilterHeroItems sets a separate flag,
 * ItemEnabled, marking crystals, armor and weapons as usable or not for a hero build. When default
 * selection is on, the filter raises its completion event and then broadcasts the chosen item
 * through the CommunicationHub.
 */
using System;
using System.Linq;
using CharacterData.Hero;
using Extensions;
using GuildHall.Communications;
using GuildHall.ItemCard;
using GuildHall.MetaStateData;
using Loot;
using Loot.Consumables;
using Meta.MetaInformation;
using ReusableScripts.CustomAttributes;
using ReusableScripts.Generic;
using SolroRel;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Inventory
{
	/// <summary>
	/// This class sits on the object that holds the items that will be shown/hidden.
	/// </summary>
	[RequireComponent(typeof(InventoryItemManagement))]
	public class ItemFilter : UIBehaviour
	{
		#region Private Variables
		private InventoryItemManagement _inventoryItemManagement;
		[SerializeField]
		private UnityEvent.ItemTypeEvent _onFilterComplete;
		[SerializeField]
		private bool _selectItemDefault;
		#endregion

		public ConsumableType ConsumableFilterType
		{
			get { return _lastConsumableTypeFilter; }
		}

		/// <summary>
		/// These defaults are used when UpdateFilter() runs before any filter has been set.
		/// </summary>
		private ConsumableType _lastConsumableTypeFilter = ConsumableType.Assignment;
		private ItemType _lastItemTypeFilter = ItemType.Crystal;

		protected override void Awake()
		{
			base.Awake();
			_inventoryItemManagement = GetComponent<InventoryItemManagement>();
		}

		/// <summary>
		/// Goes through all items and shows them if they are by the current hero, hides them if they are resrticted.
		/// </summary>
		public void FilterHeroItems(HeroBuild heroBuild)
		{
			// With no hero, every entry except backpacks and consumables is marked usable; with a
			// hero, backpacks and consumables keep their current flag.
			if (heroBuild == null)
			{
				foreach (var item in _inventoryItemManagement.InventoryItems.Where(x =>
					x.LootItem.Type != ItemType.Backpack && x.LootItem.Type != ItemType.Consumable))
				{
					item.ItemEnabled = true;
				}
				return;
			}

			foreach (var item in _inventoryItemManagement.InventoryItems.Where(x => x.LootItem.Type == ItemType.Crystal))
			{
				// A crystal is usable only when the hero can use its color and MetaInformation
				// reports it as not already equipped.
				item.ItemEnabled = heroBuild.HeroUnit.UsableCrystalColors.Has(((Loot.Crystal.CrystalItemData) item.LootItem).Color) &&
                                   !MetaInformation.Instance.ItemCurrentlyEquipped((LootItemData) item.LootItem);
			}

			foreach (var item in _inventoryItemManagement.InventoryItems.Where(x => x.LootItem.Type == ItemType.Armor))
			{
				// Armor must match the hero's armor class exactly and must not already be
				// equipped.
				item.ItemEnabled = heroBuild.HeroUnit.ArmorClass == ((Loot.Armor.ArmorItemData) item.LootItem).Class &&
                                   !MetaInformation.Instance.ItemCurrentlyEquipped((LootItemData) item.LootItem);
			}

			foreach (var item in _inventoryItemManagement.InventoryItems.Where(x => x.LootItem.Type == ItemType.Weapon))
			{
				// Weapons use the same Has check as crystal colors rather than an equality test.
				item.ItemEnabled = heroBuild.HeroUnit.WeaponType.Has(((Loot.Weapon.WeaponItemData) item.LootItem).Type) &&
                                   !MetaInformation.Instance.ItemCurrentlyEquipped((LootItemData) item.LootItem);
			}
		}

		/// <param name="itemType">The type of item the filter will show</param>
		public void UpdateFilter(ItemType itemType, ConsumableType consumableType)
		{
			FilterItems(itemType, consumableType);
		}

		/// <summary>
		/// Filter with the last values.
		/// </summary>
		public void UpdateFilter()
		{
			FilterItems(_lastItemTypeFilter, _lastConsumableTypeFilter);
		}

		private void FilterItems(ItemType itemType, ConsumableType consumableType)
		{
			// These are stored first so that a later UpdateFilter() repeats this filter even when
			// this call returns early.
			_lastItemTypeFilter = itemType;
			_lastConsumableTypeFilter = consumableType;

			// The component is fetched here in case this runs before Awake has cached it.
			if (_inventoryItemManagement == null)
			{
				_inventoryItemManagement = GetComponent<InventoryItemManagement>();
			}

			// For example, Consumable with Assignment leaves only Assignment consumables active
			// and hides every other entry.
			foreach (var item in _inventoryItemManagement.InventoryItems)
			{
				// If the item's type equals the one the filter is looking for then show it, otherwise it should be hidden.
				item.gameObject.SetActive(item.LootItem.Type == itemType &&
					(item.LootItem.Type != ItemType.Consumable || ((Loot.Consumables.ConsumableItemData) item.LootItem).ConsumableType == consumableType));
			}

			// If selecting a default item is enabled, then we should select the item that's picked for the current hero first, otherwise
			// we use the first item in the list of items.
			if (!_selectItemDefault)
			{
				// Without default selection, no completion event or highlight is sent.
				return;
			}

			InventoryItem selectedItem = null;

			switch (itemType)
			{
				case ItemType.Weapon:
					// If the hero has an equipped weapon, it must appear among the inventory
					// entries, since First throws when nothing matches; no hero or no weapon gives
					// null.
					selectedItem = MetaInformation.Instance.CurrentlySelectedHero == null ||
					    MetaInformation.Instance.CurrentlySelectedHero.EquippedWeaponItem == null
						? null
						: _inventoryItemManagement.InventoryItems.Where(x => x.LootItem.Type == ItemType.Weapon)
							.First(x => (Loot.Weapon.WeaponItemData) x.LootItem == MetaInformation.Instance.CurrentlySelectedHero.EquippedWeaponItem);

					break;
				case ItemType.Armor:
					// Armor, crystal and trinket follow the same rule as weapons.
					selectedItem = MetaInformation.Instance.CurrentlySelectedHero == null ||
					    MetaInformation.Instance.CurrentlySelectedHero.EquippedArmorItem == null
						? null
						: _inventoryItemManagement.InventoryItems.Where(x => x.LootItem.Type == ItemType.Armor)
							.First(x => (Loot.Armor.ArmorItemData) x.LootItem == MetaInformation.Instance.CurrentlySelectedHero.EquippedArmorItem);

					break;
				case ItemType.Crystal:
					selectedItem = MetaInformation.Instance.CurrentlySelectedHero == null ||
					    MetaInformation.Instance.CurrentlySelectedHero.EquippedCrystalItem == null
						? null
						: _inventoryItemManagement.InventoryItems.Where(x => x.LootItem.Type == ItemType.Crystal)
							.First(x => (Loot.Crystal.CrystalItemData) x.LootItem == MetaInformation.Instance.CurrentlySelectedHero.EquippedCrystalItem);

					break;
				case ItemType.Trinket:
					selectedItem = MetaInformation.Instance.CurrentlySelectedHero == null ||
					    MetaInformation.Instance.CurrentlySelectedHero.EquippedTrinketItem == null
						? null
						: _inventoryItemManagement.InventoryItems.Where(x => x.LootItem.Type == ItemType.Trinket)
							.First(x => (Loot.Trinket.TrinketItemData) x.LootItem == MetaInformation.Instance.CurrentlySelectedHero.EquippedTrinketItem);

					break;
				case ItemType.Consumable:
					// Consumables take the first entry of the requested consumable type, or null,
					// regardless of the hero.
					selectedItem = _inventoryItemManagement.InventoryItems.Where(x => x.LootItem.Type == ItemType.Consumable)
						.FirstOrDefault(x => ((Loot.Consumables.ConsumableItemData) x.LootItem).ConsumableType == consumableType);
					break;
				case ItemType.Backpack:
					// Backpacks likewise take the first backpack entry, or null.
					selectedItem = _inventoryItemManagement.InventoryItems.FirstOrDefault(x => x.LootItem.Type == itemType);
					break;
				default:
					Debug.LogErrorFormat("The supplied item type is not supported. Item type is: {0}.", itemType.ToDisplay());
					// Any other item type is logged and rejected, so no events are raised for it.
					throw new ArgumentOutOfRangeException("itemType", itemType, null);
			}

			// Listeners learn the filtered type first; then the hub broadcasts the chosen item's
			// data, or null, as the highlighted item.
			_onFilterComplete.Invoke(itemType);
			CommunicationHub.Instance.OnItemHighlighted.Invoke(selectedItem == null ? null : (LootItemData) selectedItem.LootItem);
		}
	}
}
