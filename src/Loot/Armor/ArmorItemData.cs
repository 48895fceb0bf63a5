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

        ReadOnlyCollection< IAbilityData > ILootAbilities.Abilities
        {
            get
            {
                return _abilities.Cast< IAbilityData >().ToList().AsReadOnly();
            }
        }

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
            var member = CreateInstance<ArmorItemData>();

            member._name               = _name;
            member._armorClass         = _armorClass;
            member._abilities          = new List<AbilityData>( _abilities );
            member._dieFaces           = new List<ActionDiceFace>( _dieFaces );
            member._armorModification  = _armorModification;
            member._movementModification = _movementModification;
            member._healthModification = _healthModification;
            member.Rarity   = Rarity;
            member._level    = _level;
            member._description = _description;
            member._image  = _image;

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
