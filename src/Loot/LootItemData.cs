/*
 * Shared base for loot item assets, holding descriptive text and an image, stat modifiers for
 * armor, health and movement, a level, a rarity and a unique identifier. The stored item type
 * decides how level and rarity read, so a Consumable reports level 0 and no rarity whatever was
 * saved. Subclasses fix the value their ItemType property reports, while Type returns the stored
 * field.
 */
using System;
using Assets._GARRALIA_Assets.Data_Entry_Storage.Items;
using UnityEngine;

namespace Loot
{
    [Serializable]
    public abstract class LootItemData : ScriptableObject, ILoot
    {
        [SerializeField]
        protected int _armorModification;

        [SerializeField]
        protected string _description;

        [SerializeField]
        protected int _healthModification;

        [SerializeField]
        protected Sprite _image;

        [SerializeField]
        protected ItemType _itemType;

        [SerializeField]
        protected int _level;

        /// <summary>
        /// The field is private, so subclasses set it through Rarity. New assets start as Common.
        /// </summary>
        [SerializeField]
        LootRarity _rarity = LootRarity.Common;

        [SerializeField]
        protected int _movementModification;

        [SerializeField]
        protected string _name;

        [SerializeField]
        protected string _uniqueIdentifier;

        public int ArmorModification
        {
            get { return _armorModification; }
            set
            {
                _armorModification = value;
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
            }
        }

        public int HealthModification
        {
            get { return _healthModification; }
            set
            {
                _healthModification = value;
            }
        }

        public Sprite Image
        {
            get { return _image; }
            set
            {
                _image = value;
            }
        }

        public int Level
        {
            // For example, a stored level of 3 reads as 0 when the stored type is Consumable and
            // as 3 for any other type.
            get { return _itemType == ItemType.Consumable ? 0 : _level; }
            set
            {
                _level = value;
            }
        }

        public int MovementModification
        {
            get { return _movementModification; }
            set
            {
                _movementModification = value;
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        public LootRarity? Rarity
        {
            get
            {
                return _itemType == ItemType.Consumable ? null : (LootRarity?)_rarity;
            }
            set
            {
                // Null is ignored, so assigning null keeps the current rarity rather than clearing
                // it.
                if(value.HasValue)
                {
                    _rarity = value.Value;
                }
            }
        }

        /// <summary>
        /// Reads the stored field, which may differ from ItemType when a subclass reports a fixed
        /// type.
        /// </summary>
        public ItemType Type
        {
            get { return _itemType; }
        }

        public string UniqueIdentifier
        {
            get { return _uniqueIdentifier; }
            set
            {
                _uniqueIdentifier = value;
            }
        }

        public abstract ItemType ItemType { get; set; }
    }
}
