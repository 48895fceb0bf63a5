/*
 * Crystal loot item that adds a crystal color and a list of abilities to the shared loot fields,
 * and it reports its type as Crystal. Abilities hands out the live list and creates it on first
 * access. The ILootAbilities view is a read-only snapshot. Copy builds a new asset with its own
 * ability list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterData.Ability;
using EditorData;
using SolroRel;
using UnityEngine;

namespace Loot.Crystal
{
    [Serializable]
    public class CrystalItemData : LootItemData, IDataItem, ILootAbilities, ILootRegistryItem
    {
        [SerializeField]
        List< AbilityData > _abilities;

        [SerializeField]
        CrystalColor _crystalColor;

        /// <summary>
        /// The abilities are copied into a new list on each call and cast to IAbilityData, so
        /// callers cannot change the stored list through it. Unlike Abilities, it does not create a
        /// missing list.
        /// </summary>
        ReadOnlyCollection< IAbilityData > ILootAbilities.Abilities
        {
            get
            {
                return _abilities.Cast< IAbilityData >().ToList().AsReadOnly();
            }
        }

        public List< AbilityData > Abilities
        {
            get { return _abilities ?? ( _abilities = new List< AbilityData >() ); }
        }

        public CrystalColor Color
        {
            get { return _crystalColor; }
            set
            {
                _crystalColor = value;
            }
        }

        public override ItemType ItemType
        {
            get { return ItemType.Crystal; }
            set
            {
                _itemType = value;
            }
        }

        /// <summary>
        /// The ability list is new, but its entries are shared. The unique identifier is not
        /// carried over.
        /// </summary>
        public IDataItem Copy()
        {
            var copy = CreateInstance< CrystalItemData >();

            copy._abilities            = new List< AbilityData >( _abilities );
            copy._crystalColor         = _crystalColor;
            copy._level                = _level;
            copy.Rarity                = Rarity;
            copy._name                 = _name;
            copy._description          = _description;
            copy._image                = _image;
            copy._armorModification    = _armorModification;
            copy._healthModification   = _healthModification;
            copy._movementModification = _movementModification;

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
