/*
 * Keeps the number of item-slot objects equal to the equipped backpack's slot count, then spreads
 * the equipped consumables over those slots one frame after a refresh is requested. Slots are
 * created from a prefab under a parent transform and tracked in a list. Removing a slot that holds
 * an item first raises the hub's unequip event with that slot's item and amount. On each refresh
 * every slot is emptied, and then each consumable is split into as many stacks as its stack limit
 * requires.
 */
using UnityEngine;
using System.Collections;
using GuildHall.QuestSelectionData;
using ReusableScripts.MonoBehaviours;
using System.Linq;
using GuildHall.Communications;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Loot.Backpack;

namespace GuildHall.ConsumableItems
{
    public class SlotManager : UIBehaviour
    {
        [SerializeField]
        private Transform _itemSlotParent = null;
        [SerializeField]
        private GameObject _itemSlotPrefab = null;
        private List<ItemSlot> _itemSlots = new List<ItemSlot>();

        /// <summary>
        /// 背包解除时所有道具槽移除。
        /// </summary>
        public void BackpackUnequipped()
        {
            // Always removes the first slot, because RemoveItemSlot shrinks the list on each pass.
            while (_itemSlots.Count > 0)
            {
                RemoveItemSlot(_itemSlots[0]);
            }
        }

        public void UpdateEquippedBackpack(Loot.LootItemData lootItem)
        {
            if (!(lootItem is BackpackItemData))
            {
                Debug.LogErrorFormat("{0} is not a backpack item.", lootItem);
                return;
            }

            BackpackItemData backpack = (BackpackItemData)lootItem;
            // Grows or shrinks the list until it matches SlotCount, and trims from the end of the
            // list.
            if (backpack.SlotCount > _itemSlots.Count)
            {
                while (backpack.SlotCount > _itemSlots.Count)
                {
                    AddItemSlot();
                }
            }
            else if (backpack.SlotCount < _itemSlots.Count)
            {
                while (backpack.SlotCount < _itemSlots.Count)
                {
                    RemoveItemSlot(_itemSlots[_itemSlots.Count - 1]);
                }
            }
        }

        /// <summary>
        /// 对任意道具数量进行操作时，增/删道具槽后，碎片化道具需要到下帧统一运行刷新。
        /// </summary>
        public void UpdateItemEquipSlots()
        {
            // The refresh runs one frame later through a coroutine, so slots added or destroyed in
            // this frame are settled before items are placed.
            StartCoroutine(WaitOneFrame());
        }

        /// <summary>
        /// 添加道具槽。
        /// </summary>
        private void AddItemSlot()
        {
            GameObject itemSlotObject = Instantiate(_itemSlotPrefab);
            itemSlotObject.transform.SetParent(_itemSlotParent, false);
            _itemSlots.Add(itemSlotObject.GetComponent<ItemSlot>());
        }

        /// <summary>
        /// 清除所有道具槽。
        /// </summary>
        private void ClearItemSlots()
        {
            foreach (ItemSlot slot in _itemSlots)
            {
                slot.UpdateItem(null);
            }
        }

        /// <summary>
        /// 按照要求移除道具槽。
        /// </summary>
        private void RemoveItemSlot(ItemSlot itemSlotToRemove)
        {
            // Items in a removed slot are handed back through the hub with that slot's own amount,
            // not the item's total.
            if (itemSlotToRemove.RepresentingItem != null)
            {
                CommunicationHub.Instance.OnConsumableItemUnequipped.Invoke(itemSlotToRemove.RepresentingItem, itemSlotToRemove.Amount);
            }

            Destroy(itemSlotToRemove.gameObject);
            // Destroy takes effect later in the frame, but the slot leaves the list at once so the
            // count checks see it as gone.
            _itemSlots.Remove(itemSlotToRemove);
        }

        /// <summary>
        /// 根据道具情况分箱到每一个道具槽。
        /// </summary>
        private void UpdateTheSlots()
        {
            // Every slot is emptied first, so items are placed again from scratch on each refresh.
            ClearItemSlots();

            if (QuestSelectionInformation.Instance.EquippedBackpack == null)
            {
                return;
            }

            foreach (KeyValuePair<Loot.LootItemData, int> kv in QuestSelectionInformation.Instance.EquippedConsumables.Select(x => new KeyValuePair<Loot.LootItemData, int>(x.Key, x.Value)))
            {
                Loot.Consumables.ConsumableItemData item = (Loot.Consumables.ConsumableItemData)kv.Key;
                // Slots needed equals count divided by StackLimit, rounded up, and never less than
                // one; 12 items with a limit of 5 give 3 slots, and 0 items still give 1.
                int slotCountForRepresentingItem = Mathf.Max(1, Mathf.CeilToInt((float)kv.Value / item.StackLimit));

                if (slotCountForRepresentingItem == 1)
                {
                    ItemSlot availableEmptySlot = _itemSlots.FirstOrDefault(x => x.RepresentingItem == null);
                    // With no free slot the method returns, so consumables later in the
                    // enumeration are not placed.
                    if (availableEmptySlot == null)
                    {
                        Debug.Log("There was no available slot found!");
                        return;
                    }

                    availableEmptySlot.UpdateItem(kv.Key, kv.Value);
                }
                else
                {
                    for (int i = 0; i < slotCountForRepresentingItem; ++i)
                    {
                        if (i == slotCountForRepresentingItem - 1)
                        {
                            // The last slot takes the remainder, or a full stack when the count
                            // divides evenly: 12 with a limit of 5 gives 5, 5, 2, and 10 gives 5,
                            // 5.
                            int remainder = kv.Value % item.StackLimit;
                            _itemSlots.First(x => x.RepresentingItem == null).UpdateItem(item, remainder == 0 ? item.StackLimit : remainder);
                        }
                        else
                        {
                            _itemSlots.First(x => x.RepresentingItem == null).UpdateItem(item, item.StackLimit);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 等待固定帧数。
        /// </summary>
        private IEnumerator WaitOneFrame()
        {
            yield return null;

            UpdateTheSlots();
        }
    }
}
