/*
 * Describes a consumable loot item: its consumable type, how many fit in one stack and the status
 * effects it carries. The item type is pinned to Consumable. Copy builds a new ScriptableObject
 * instance whose effect list holds freshly built StatusEffectData objects, so editing the copy's
 * effects leaves the source untouched.
 */
namespace Loot.Consumables
{
    using System;
    using System.Collections.Generic;
    using CharacterData.Effects;
    using EditorData;
    using UnityEngine;

    [Serializable]
    public class ConsumableItemData : LootItemData, IDataItem, ILootRegistryItem
    {
        [SerializeField] ConsumableType _consumableType = ConsumableType.Assignment;
        [SerializeField] int _stackLimit = 1;
        [SerializeField] List<StatusEffectData> _statusEffectData = new List<StatusEffectData>();

        public ConsumableType ConsumableType
        {
            get
            {
                return _consumableType;
            }

            set
            {
                _consumableType = value;
            }
        }

        /// <summary>
        /// The getter ignores the stored field and always reports Consumable. The setter only
        /// writes when given Consumable, so assigning any other type is silently dropped.
        /// </summary>
        public override ItemType ItemType
        {
            get
            {
                return Loot.ItemType.Consumable;
            }

            set
            {
                if(!value.Equals(Loot.ItemType.Consumable))
                {
                    return;
                }

                _itemType = value;
            }
        }

        public int StackLimit
        {
            get
            {
                return _stackLimit;
            }

            set
            {
                _stackLimit = value;
            }
        }

        public List<StatusEffectData> StatusEffectData
        {
            get
            {
                // A null list is replaced with an empty one on read, so callers can add to the
                // result without a null check.
                return _statusEffectData ?? (_statusEffectData = new List<StatusEffectData>());
            }

            set
            {
                _statusEffectData = value;
            }
        }

        /// <summary>
        /// Name, description, image, type and stack limit are copied by value, and the effect list
        /// is rebuilt through the StatusEffectData copy constructor. The unique identifier is not
        /// set here, so the new instance keeps whatever CreateInstance gave it.
        /// </summary>
        public IDataItem Copy()
        {
            ConsumableItemData copy = CreateInstance<ConsumableItemData>();

            copy._name = _name;
            copy._description = _description;
            copy._image = _image;

            copy._consumableType = _consumableType;
            copy._stackLimit = _stackLimit;

            List<StatusEffectData> newStatusEffects = new List<StatusEffectData>();

            foreach(StatusEffectData current in _statusEffectData)
            {
                newStatusEffects.Add(new StatusEffectData(current));
            }

            copy._statusEffectData = newStatusEffects;

            return copy;
        }

        /// <summary>
        /// Both explicit interface members forward to the inherited Name and UniqueIdentifier, so
        /// IDataItem and ILootRegistryItem callers see the same values as direct callers.
        /// </summary>
        string IDataItem.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        string ILootRegistryItem.UniqueIdentifier
        {
            get { return this.UniqueIdentifier; }
            set { this.UniqueIdentifier = value; }
        }
    }
}
