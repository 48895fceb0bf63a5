/*
 * Equips the inventory entry this component sits on when Equip is called, choosing the route by
 * the loot item's type. Consumables go into the quest selection's equipped backpack. A backpack
 * becomes the equipped backpack. Every other type is equipped on the hero selected in the meta
 * information. Successful consumable, backpack, weapon, armor, crystal and trinket routes then
 * play a matching clip through the sibling PlaySound component.
 */
using System.Linq;
using GuildHall.QuestSelectionData;
using GuildHall.SoundManager;
using Loot;
using Loot.Consumables;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Inventory
{
    [RequireComponent(typeof(InventoryItem))]
    public class EquipItem : UIBehaviour
    {
        [SerializeField]
        private AudioClip _armorItemSoundEffect;

        [SerializeField]
        private AudioClip _classItemSoundEffect;

        [SerializeField]
        private AudioClip _consumableItemSoundEffect;
        /// <summary>
        /// Both references are fetched once in Awake, so Equip relies on the same GameObject
        /// carrying an InventoryItem and a PlaySound.
        /// </summary>
        private InventoryItem _inventoryItem;
        private PlaySound _playSoundItem;

        [SerializeField]
        private AudioClip _trinketItemSoundEffect;

        [SerializeField]
        private AudioClip _weaponItemSoundEffect;

        protected override void Awake()
        {
            base.Awake();

            _inventoryItem = GetComponent<InventoryItem>();
            _playSoundItem = GetComponent<PlaySound>();
        }

        public void Equip()
        {
            // The backpack and hero routes set ItemEnabled to false after equipping, so this check
            // keeps a second click from equipping the same entry again.
            if (!_inventoryItem.ItemEnabled)
                return;

            switch (_inventoryItem.LootItem.Type)
            {
                case ItemType.Consumable:

                    // Consumables have nowhere to go until a backpack is equipped, so nothing
                    // happens before that.
                    if (QuestSelectionInformation.Instance.EquippedBackpack == null)
                        return;

                    // Among all inventory entries sharing this item's UniqueIdentifier, the one
                    // with the largest Count is picked. On a tie the later entry wins, so counts
                    // 3, 7, 7 select the second 7. The picked entry may differ from the one that
                    // was clicked.
                    InventoryItem maxInvItem = InventoryItem.InventoryItems
                        .Where(x => x.LootItem.UniqueIdentifier == _inventoryItem.LootItem.UniqueIdentifier)
                        .Aggregate((x, curMax) => x.Count > curMax.Count ? x : curMax);

                    // The whole stack is moved or nothing is: if the quest selection cannot take
                    // all of Count, the call ends without any change.
                    if (!QuestSelectionInformation.Instance.CanAddItem(maxInvItem.LootItem as ConsumableItemData, maxInvItem.Count))
                        return;

                    QuestSelectionInformation.Instance.AddConsumableItem(maxInvItem.LootItem as ConsumableItemData, maxInvItem.Count);
                    // The moved stack is taken out of the shared inventory list before its
                    // GameObject is destroyed, so the list keeps no reference to the destroyed
                    // entry.
                    InventoryItem.RemoveInventoryItem(maxInvItem);
                    Destroy(maxInvItem.gameObject);

                    _playSoundItem.SoundClip = _consumableItemSoundEffect;
                    _playSoundItem.Play();
                    break;
                case ItemType.Backpack:
                    // Equipping a backpack needs no selected hero and replaces any backpack
                    // equipped before. It reuses the consumable clip.
                    QuestSelectionInformation.Instance.EquippedBackpack =
                        _inventoryItem.LootItem as Loot.Backpack.BackpackItemData;
                    _inventoryItem.ItemEnabled = false;

                    _playSoundItem.SoundClip = _consumableItemSoundEffect;
                    _playSoundItem.Play();
                    break;
                default:

                    // Weapons, armor, crystals, trinkets and any other remaining types go onto the
                    // currently selected hero, so the click is ignored when no hero is selected.
                    if (MetaInformation.Instance.CurrentlySelectedHero == null)
                        return;

                    MetaInformation.Instance.CurrentlySelectedHero.EquipItem((LootItemData)_inventoryItem.LootItem);
                    _inventoryItem.ItemEnabled = false;

                    // Types without a case here are still equipped and disabled, but they play no
                    // sound.
                    switch (_inventoryItem.LootItem.Type)
                    {
                        case ItemType.Weapon:
                            _playSoundItem.SoundClip = _weaponItemSoundEffect;
                            _playSoundItem.Play();
                            break;
                        case ItemType.Armor:
                            _playSoundItem.SoundClip = _armorItemSoundEffect;
                            _playSoundItem.Play();
                            break;
                        case ItemType.Crystal:
                            _playSoundItem.SoundClip = _classItemSoundEffect;
                            _playSoundItem.Play();
                            break;
                        case ItemType.Trinket:
                            _playSoundItem.SoundClip = _trinketItemSoundEffect;
                            _playSoundItem.Play();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Counts the slots a stack occupies, rounded up and never below one. For example, 25 items
        /// with StackLimit 10 need 3 slots, and 0 items still count as 1.
        /// </summary>
        private int NumberOfSlotsNeeded(ConsumableItemData consumableItem, int count)
        {
            return Mathf.Max(1, Mathf.CeilToInt(count / (float)consumableItem.StackLimit));
        }
    }
}
