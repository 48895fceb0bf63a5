/*
 * Keeps a row of ItemIcon slots under this object, sized to the equipped backpack's slot count,
 * and fills them with the equipped consumables split into stacks. The LootItemData overload of
 * UpdateBackpackEquipped checks the item type and forwards to the BackpackItemData overload, which
 * creates or destroys icons to match. ConsumableItemsChanged then empties every icon and refills
 * them from QuestSelectionInformation.EquippedConsumables, so the icons must exist before
 * consumables can be shown.
 */
using Loot.Consumables;
using ReusableScripts.MonoBehaviours;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Loot.Backpack;
using GuildHall.QuestSelectionData;

namespace GuildHall.QuestSlip
{
	/// <summary>
	/// This class manages the display for all of the items within the Quest Slip.
	/// </summary>
	public class ItemGridManager : UIBehaviour
	{
		[SerializeField]
		private GameObject _itemIconPrefab;

		/// <summary>
		/// Holds one entry per slot icon, in order; an icon whose ConsumableItem is null counts as
		/// a free slot.
		/// </summary>
		private List<ItemIcon> _itemIcons = new List<ItemIcon>();

		/// <summary>
		/// This method will be called if the consumables get updated.
		/// </summary>
		public void ConsumableItemsChanged()
		{
			foreach (var itemIcon in _itemIcons)
			{
				itemIcon.ClearIcon();
			}

			if (_itemIcons.Count == 0)
			{
				Debug.LogWarning("There are no item icons to display consumables.");
				return;
			}

			// Each consumable fills the first free icons in turn, so its stacks sit next to each
			// other.
			foreach (var consumableItem in SingletonMonoBehaviour<QuestSelectionInformation>.Instance.EquippedConsumables)
			{
				var consumableToDisplay = consumableItem.Key;
				// A count of 7 with a stack limit of 3 gives 7 / 3 = 2.33, rounded up to 3 icons;
				// Max keeps at least one icon even when the count is 0.
				var neededIcons = Mathf.Max(1, Mathf.CeilToInt(consumableItem.Value / (float)consumableToDisplay.StackLimit));

				if (neededIcons == 1)
				{
					var firstAvailableIcon = _itemIcons.FirstOrDefault(x => x.ConsumableItem == null);

					if (firstAvailableIcon == null)
					{
						Debug.Log("There was no available slot found!");
						// Returning here stops every remaining consumable too, not only this one.
						return;
					}

					firstAvailableIcon.UpdateItemSlot(consumableItem.Key, consumableItem.Value);
				}
				else
				{
					for (int i = 0; i < neededIcons; i++)
					{
						if (i == neededIcons - 1)
						{
							// The last icon takes the leftover, such as 7 % 3 = 1; a count of 6
							// leaves 0, so that icon shows a full stack of 3.
							var remainder = consumableItem.Value % consumableToDisplay.StackLimit;
							_itemIcons.First(x => x.ConsumableItem == null).UpdateItemSlot(consumableToDisplay, remainder == 0 ? consumableToDisplay.StackLimit : remainder);
						}
						else
						{
							_itemIcons.First(x => x.ConsumableItem == null).UpdateItemSlot(consumableToDisplay, consumableToDisplay.StackLimit);
						}
					}
				}

			}
		}

		/// <summary>
		/// This method updates the backpack that is presenting itself on the Quest Slip.
		/// </summary>
		public void UpdateBackpackEquipped(BackpackItemData backpack)
		{
			if (backpack == null)
			{
				for (int i = _itemIcons.Count - 1; i >= 0; i--)
				{
					// Destroy icons.
					Destroy(_itemIcons[i].gameObject);
					_itemIcons.RemoveAt(i);
				}

				return;
			}

			if (_itemIcons.Count == backpack.SlotCount)
			{
				return;
			}
			else if (_itemIcons.Count > backpack.SlotCount)
			{
				// Walks backward from the last icon down to index SlotCount, so RemoveAt never
				// shifts an index that is still to be visited; with 5 icons and 3 slots it removes
				// indices 4 and 3.
				for (int i = _itemIcons.Count - 1; i > backpack.SlotCount - 1; i--)
				{
					// Destroy icons.
					Destroy(_itemIcons[i].gameObject);
					_itemIcons.RemoveAt(i);
				}
			}
			else if (_itemIcons.Count < backpack.SlotCount)
			{
				var iconsToGenerate = backpack.SlotCount - _itemIcons.Count;
				for (int i = 0; i < iconsToGenerate; i++)
				{
					var itemIcon = Instantiate(_itemIconPrefab);

					// Passing false keeps the prefab's local layout instead of its world position.
					itemIcon.transform.SetParent(transform, false);

					var itemIconComponent = itemIcon.GetComponent<ItemIcon>();

					// A new icon starts empty so ConsumableItemsChanged can treat it as free.
					itemIconComponent.UpdateItemSlot(null, 0);

					_itemIcons.Add(itemIconComponent);
				}
			}
		}

		/// <summary>
		/// This method updates the backpack that is presenting itself on the Quest Slip.
		/// </summary>
		public void UpdateBackpackEquipped(Loot.LootItemData backpack)
		{
			// A null item clears all icons only when no backpack is still equipped; a null while
			// one is equipped changes nothing.
			if (backpack == null && SingletonMonoBehaviour<QuestSelectionInformation>.Instance.EquippedBackpack == null)
			{
				UpdateBackpackEquipped((BackpackItemData)null);
				return;
			}

			if (backpack != null && !(backpack is BackpackItemData))
			{
				throw new ArgumentException("The item passed in is not a backpack.");
			}

			if (backpack != null)
			{
				UpdateBackpackEquipped((BackpackItemData)backpack);
			}
		}

	}
}
