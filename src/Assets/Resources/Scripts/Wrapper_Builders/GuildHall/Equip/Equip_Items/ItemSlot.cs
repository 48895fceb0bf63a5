/*
 * Represents one equipped-item slot: it stores an item and a count and passes the sprite, the
 * count text and a present flag to its serialized events. A slot that holds a consumable shows
 * that item, and any other input shows it as empty.
 */
using UnityEngine;
using Loot.Consumables;
using GuildHall.Communications;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems
{
    public class ItemSlot : UIBehaviour
    {
        private int _amount;
        [SerializeField]
        private UnityEvent.StringEvent _onItemCountUpdate = null;
        [SerializeField]
        private UnityEvent.SpriteEvent _onItemImageUpdate = null;
        [SerializeField]
        private UnityEvent.BoolEvent _onObjectPresent = null;
        private Loot.LootItemData _representingItem;

        public int Amount
        {
            get { return _amount; }
        }

        public Loot.LootItemData RepresentingItem
        {
            get { return _representingItem; }
        }

        public void UpdateItem(Loot.LootItemData lootItem, int amount = 1)
        {
            // Item and amount are stored before the type check, so a non-consumable item stays in
            // RepresentingItem and Amount even though the slot shows as empty.
            _representingItem = lootItem;
            _amount = amount;

            // A null item or a non-consumable item falls through to the empty display.
            if (lootItem == null || lootItem.Type != Loot.ItemType.Consumable)
            {
                FillOutNoItem();
                return;
            }

            FillOutItem(lootItem, amount);
        }

        private void FillOutItem(Loot.LootItemData lootItem, int amount)
        {
            _onObjectPresent.Invoke(true);
            _onItemCountUpdate.Invoke(amount.ToString());
            _onItemImageUpdate.Invoke(lootItem.Image);
        }

        private void FillOutNoItem()
        {
            _onObjectPresent.Invoke(false);
            // An empty slot shows the text "0" and a null sprite.
            _onItemCountUpdate.Invoke("0");
            _onItemImageUpdate.Invoke(null);
        }
    }
}
