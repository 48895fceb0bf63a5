using Assets._GARRALIA_Assets.Data_Entry_Storage.Items;
using EditorData;
using UnityEngine;

namespace Loot.Backpack
{
    public class BackpackItemData : LootItemData, IDataItem, ILoot, ILootRegistryItem
    {
        [SerializeField]
        private int _slotCount = 1;

        [SerializeField]
        private int _tileHealthRecovery;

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

        public IDataItem Copy()
        {
            var member = CreateInstance< BackpackItemData >();

            member._name               = _name;
            member._description        = _description;
            member._image              = _image;
            member._level              = _level;
            member.Rarity              = Rarity;
            member._armorModification  = _armorModification;
            member._healthModification = _healthModification;
            member._movementModification = _movementModification;
            member._slotCount          = _slotCount;
            member._tileHealthRecovery = _tileHealthRecovery;

            return member;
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
