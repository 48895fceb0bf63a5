/*
 * Immutable serializable summary of one loot item (its name, identifier, rarity and type), as
 * stored in an item registry's list.
 */
using System;

namespace Loot.Armor
{
    [Serializable]
    public struct RegistryItem
    {
        [UnityEngine.SerializeField]
        private string _name;

        [UnityEngine.SerializeField]
        private string _identifier;

        [UnityEngine.SerializeField]
        private LootRarity _rarity;

        [UnityEngine.SerializeField]
        private ItemType _type;

        /// <summary>
        /// The fields are set only here, so a default-constructed value has a null name and
        /// identifier and the enum default of zero for rarity and type.
        /// </summary>
        public RegistryItem(string name, string identifier, LootRarity rarity, ItemType type)
        {
            _name       = name;
            _identifier = identifier;
            _rarity     = rarity;
            _type       = type;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Identifier
        {
            get { return _identifier; }
        }

        public LootRarity Rarity
        {
            get { return _rarity; }
        }

        public ItemType Type
        {
            get { return _type; }
        }
    }
}
