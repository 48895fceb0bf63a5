/*
 * Defines a weapon loot item: a LootItemData with abilities, die faces, a prefab and a WeaponType.
 * Copy creates a fresh ScriptableObject instance and transfers these fields. It also carries over
 * the inherited level, rarity, name, description, image and stat modifications. Explicit interface
 * members expose the abilities and die faces read-only, and forward the name and unique identifier
 * to the base properties.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Assets._GARRALIA_Assets.Data_Entry_Storage.Items;
using CharacterData.Ability;
using EditorData;
using SolroRel;
using SolroRel.ItemSystems.Equipment;
using UnityEngine;

namespace Loot.Weapon
{
    [System.Serializable]
    public class WeaponItemData : LootItemData, IDataItem, ILootAbilities, ILootDieFaces, ILootRegistryItem
    {
        [SerializeField]
        private List<AbilityData> _abilities;

        public List<AbilityData> Abilities
        {
            get { return _abilities ?? (_abilities = new List<AbilityData>()); }
        }

        [SerializeField]
        private List<ActionDiceFace> _dieFaces;

        public List<ActionDiceFace> DieFaces
        {
            get { return _dieFaces ?? (_dieFaces = new List<ActionDiceFace>()); }
        }

        public override ItemType ItemType
        {
            get { return ItemType.Weapon; }
            // The setter stores the value, but the getter returns Weapon whatever the field holds.
            set { _itemType = value; }
        }

        [SerializeField]
        private GameObject _weaponPrefab;

        public GameObject WeaponPrefab
        {
            get { return _weaponPrefab; }
            set { _weaponPrefab = value; }
        }

        [SerializeField]
        private WeaponType _weaponType;

        public WeaponType Type
        {
            get { return _weaponType; }
            set { _weaponType = value; }
        }

        public IDataItem Copy()
        {
            WeaponItemData weapon = ScriptableObject.CreateInstance<WeaponItemData>();

            // New lists with the same entries, so list edits on the copy do not change the source.
            weapon._abilities = new List<AbilityData>(_abilities);
            weapon._dieFaces = new List<ActionDiceFace>(_dieFaces);
            weapon._level = _level;
            weapon.Rarity = Rarity;
            // The prefab reference is shared with the source, not duplicated.
            weapon._weaponPrefab = _weaponPrefab;
            weapon._weaponType = _weaponType;
            weapon._name = _name;
            weapon._description = _description;
            weapon._image = _image;
            weapon._armorModification = _armorModification;
            weapon._healthModification = _healthModification;
            weapon._movementModification = _movementModification;

            return weapon;
        }

        ReadOnlyCollection<IAbilityData> ILootAbilities.Abilities
        {
            // A fresh snapshot on each call, cast to IAbilityData.
            get { return _abilities.Cast<IAbilityData>().ToList().AsReadOnly(); }
        }

        ReadOnlyCollection<ActionDiceFace> ILootDieFaces.DieFaces
        {
            // A read-only wrapper over the live die-face list, so later changes made through
            // DieFaces are visible through it.
            get { return _dieFaces.AsReadOnly(); }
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
