/*
 * Armor loot item that adds an armor class, a list of abilities and a list of action die faces to
 * the shared loot fields. The public properties hand out the live lists and create them on first
 * access. The ILootAbilities and ILootDieFaces views are read-only. Copy duplicates the stats and
 * lists into a new asset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Assets._GARRALIA_Assets.Data_Entry_Storage.Items;
using CharacterData.Ability;
using EditorData;
using SolroRel;
using SolroRel.Units;
using UnityEngine;

namespace Loot.Armor
{
    [Serializable]
    public class ArmorItemData : LootItemData, IDataItem, ILootAbilities, ILootDieFaces, ILootRegistryItem
    {
        [SerializeField]
        private List<AbilityData> _abilities;

        [SerializeField]
        private ArmorClass _armorClass;

        [SerializeField]
        private List< ActionDiceFace > _dieFaces;

        /// <summary>
        /// A new list is built on each call, so the result is a snapshot of the abilities cast to
        /// IAbilityData. It reads the field directly and does not create a missing list the way
        /// Abilities does.
        /// </summary>
        ReadOnlyCollection< IAbilityData > ILootAbilities.Abilities
        {
            get
            {
                return _abilities.Cast< IAbilityData >().ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Wraps the live list, so later changes to the die faces show through this view.
        /// </summary>
        ReadOnlyCollection<ActionDiceFace> ILootDieFaces.DieFaces
        {
            get { return _dieFaces.AsReadOnly(); }
        }

        public List<AbilityData> Abilities
        {
            get { return _abilities ?? (_abilities = new List<AbilityData>()); }
        }

        public ArmorClass Class
        {
            get { return _armorClass; }
            set
            {
                _armorClass = value;
            }
        }

        public List<ActionDiceFace> DieFaces
        {
            get { return _dieFaces ?? (_dieFaces = new List<ActionDiceFace>()); }
        }

        /// <summary>
        /// Always reports Armor. The setter changes only the stored base field, which Level, Rarity
        /// and Type read.
        /// </summary>
        public override ItemType ItemType
        {
            get { return ItemType.Armor; }
            set
            {
                _itemType = value;
            }
        }

        public IDataItem Copy()
        {
            var copy = CreateInstance<ArmorItemData>();

            copy._name               = _name;
            copy._armorClass         = _armorClass;
            copy._abilities          = new List<AbilityData>( _abilities );
            copy._dieFaces           = new List<ActionDiceFace>( _dieFaces );
            copy._armorModification  = _armorModification;
            copy._movementModification = _movementModification;
            copy._healthModification = _healthModification;
            // Goes through the property because the rarity field is private to the base class. If
            // the stored type is Consumable, the getter yields null, the setter ignores it, and
            // the copy keeps its Common default.
            copy.Rarity   = Rarity;
            copy._level    = _level;
            copy._description = _description;
            copy._image  = _image;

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
