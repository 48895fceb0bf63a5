/*
 * Backpack loot item that adds a slot count and a per-tile health recovery amount to the shared
 * loot fields. It reports its type as Backpack, and Copy duplicates it into a new asset.
 */
using Assets._GARRALIA_Assets.Data_Entry_Storage.Items;
using EditorData;
using UnityEngine;

namespace Loot.Backpack
{
    public class BackpackItemData : LootItemData, IDataItem, ILoot, ILootRegistryItem
    {
        /// <summary>
        /// New assets start with one slot. The setters apply no range check.
        /// </summary>
        [SerializeField]
        private int _slotCount = 1;

        [SerializeField]
        private int _tileHealthRecovery;

        /// <summary>
        /// Always reports Backpack. The setter writes the base field that Level and Rarity check
        /// for Consumable.
        /// </summary>
        public override ItemType ItemType
        {
            get { return ItemType.Backpack; }
            set
            {
                _itemType = value;
            }
        }

        public int SlotCount
        {
            get { return _slotCount; }
            set
            {
                _slotCount = value;
            }
        }

        public int TileHealthRecovery
        {
            get
            {
                return _tileHealthRecovery;
            }
            set
            {
                _tileHealthRecovery = value;
            }
        }

        /// <summary>
        /// Copies every shown stat into a fresh instance. The unique identifier and the stored item
        /// type keep the new instance's defaults.
        /// </summary>
        public IDataItem Copy()
        {
            var copy = CreateInstance< BackpackItemData >();

            copy._name               = _name;
            copy._description        = _description;
            copy._image              = _image;
            copy._level              = _level;
            copy.Rarity              = Rarity;
            copy._armorModification  = _armorModification;
            copy._healthModification = _healthModification;
            copy._movementModification = _movementModification;
            copy._slotCount          = _slotCount;
            copy._tileHealthRecovery = _tileHealthRecovery;

            return copy;
        }

        string IDataItem.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        string ILootRegistryItem.UniqueIdentifier
        {
            get { return UniqueIdentifier; }
            set { UniqueIdentifier = value; }
        }
    }
}
