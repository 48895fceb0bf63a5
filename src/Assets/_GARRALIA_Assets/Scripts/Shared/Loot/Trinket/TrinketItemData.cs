/*
 * Defines a trinket loot item: a LootItemData carrying ability and die-face lists, with its item
 * type fixed to Trinket. Copy builds a new ScriptableObject instance and transfers both its own
 * fields and the inherited ones. The explicit interface members expose the abilities, name and
 * unique identifier to the editor, ability and registry interfaces.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterData.Ability;
using SolroRel;
using UnityEngine;

namespace Loot.Trinket
{
    [System.Serializable]
    public class TrinketItemData : LootItemData, EditorData.IDataItem, ILootAbilities, ILootRegistryItem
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
            get { return ItemType.Trinket; }
            // The assigned value is ignored, and the stored field is always set to Trinket.
            set { _itemType = ItemType.Trinket; }
        }

        public EditorData.IDataItem Copy()
        {
            TrinketItemData trinket = ScriptableObject.CreateInstance<TrinketItemData>();

            // The copy receives new lists holding the same entries, so adding or removing entries
            // on either item leaves the other item's list unchanged.
            trinket._abilities = new List<AbilityData>(_abilities);
            trinket._dieFaces = new List<ActionDiceFace>(_dieFaces);
            trinket._level = _level;
            trinket.Rarity = Rarity;
            trinket._name = _name;
            trinket._description = _description;
            trinket._image = _image;
            trinket._armorModification = _armorModification;
            trinket._healthModification = _healthModification;
            trinket._movementModification = _movementModification;

            return trinket;
        }

        ReadOnlyCollection<IAbilityData> ILootAbilities.Abilities
        {
            // Builds a new IAbilityData list on each call, a snapshot of the abilities at that
            // moment.
            get { return _abilities.Cast<IAbilityData>().ToList().AsReadOnly(); }
        }

        string EditorData.IDataItem.Name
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
