/*
 * Holds one inventory entry (an identifier, an item type, a stored count and two player-visibility
 * flags) and round-trips it through .NET ISerializable. GetObjectData writes each field under a
 * fixed key, and the SerializationInfo constructor reads the same keys back, so the two must stay
 * in step. Count reports the stored number only for consumables.
 */
using System;
using Loot;
using UnityEngine;
using System.Runtime.Serialization;

namespace DataStorage.Inventory
{
    [Serializable]
    public class InventoryItem : ISerializable
    {
        /// <summary>
        /// These strings are the keys the values are stored under, so renaming one stops older
        /// saved data from loading.
        /// </summary>
        private const string _beenSeenByPlayerSerializationName = "Been Seen by Player";
        private const string _beenShownToPlayerSerializationName = "Been Shown to Player";
        private const string _countSerializationName = "Count";
        private const string _itemIdentifierSerializationName = "Item Identifier";
        private const string _itemTypeSerializationName = "Item Type";

        private bool _beenSeenByPlayer;
        private bool _beenShownToPlayer;
        private int _count;
        private string _itemIdentifier;
        private ItemType _itemType;

        /// <summary>
        /// Both visibility flags start false, and the count defaults to 1.
        /// </summary>
        public InventoryItem(string identifier, ItemType itemType, int count = 1)
        {
            _itemIdentifier = identifier;
            _count = count;
            _itemType = itemType;
        }

        /// <summary>
        /// The serializer calls this constructor, and each Get call throws if its key is absent
        /// from the stored data.
        /// </summary>
        public InventoryItem(SerializationInfo info, StreamingContext context)
        {
            _itemIdentifier = info.GetString(_itemIdentifierSerializationName);
            _count = info.GetInt32(_countSerializationName);
            _itemType = (ItemType) info.GetValue(_itemTypeSerializationName, typeof(ItemType));
            _beenShownToPlayer = info.GetBoolean(_beenShownToPlayerSerializationName);
            _beenSeenByPlayer = info.GetBoolean(_beenSeenByPlayerSerializationName);
        }

        public bool BeenSeenByPlayer
        {
            get => _beenSeenByPlayer;
            set => _beenSeenByPlayer = value;
        }

        public bool BeenShownToPlayer
        {
            get => _beenShownToPlayer;
            set => _beenShownToPlayer = value;
        }

        public int Count
        {
            // Non-consumables always report 1. For example, a non-consumable stored with _count 3
            // reads as 1, while the setter still stores any value given.
            get => _itemType == ItemType.Consumable ? _count : 1;
            set => _count = value;
        }

        public string ItemIdentifier
        {
            get => _itemIdentifier;
            set => _itemIdentifier = value;
        }

        public ItemType ItemType
        {
            get => _itemType;
            set => _itemType = value;
        }
        /// <summary>
        /// This writes the raw _count rather than Count, so the stored number is kept even for
        /// non-consumables.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(_itemIdentifierSerializationName, _itemIdentifier);
            info.AddValue(_countSerializationName, _count);
            info.AddValue(_itemTypeSerializationName, _itemType);
            info.AddValue(_beenShownToPlayerSerializationName, _beenShownToPlayer);
            info.AddValue(_beenSeenByPlayerSerializationName, _beenSeenByPlayer);
        }


    }
}
