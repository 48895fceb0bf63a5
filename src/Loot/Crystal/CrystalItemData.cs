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

        public IDataItem Copy()
        {
            var member = CreateInstance< CrystalItemData >();

            member._abilities            = new List< AbilityData >( _abilities );
            member._crystalColor         = _crystalColor;
            member._level                = _level;
            member.Rarity                = Rarity;
            member._name                 = _name;
            member._description          = _description;
            member._image                = _image;
            member._armorModification    = _armorModification;
            member._healthModification   = _healthModification;
            member._movementModification = _movementModification;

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
