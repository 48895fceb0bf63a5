/*
 * Groups loot items into five rarity tiers (common, uncommon, rare, ultra rare and mystic) inside
 * one asset that serves as both a data item and a loot registry item. OnEnable and the lazy list
 * properties make sure each tier list exists before ContainsItem or Copy read the fields directly.
 * ContainsItem searches all tiers by unique identifier. Copy produces a new pack whose new lists
 * hold the same item objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EditorData;
using Loot;
using UnityEngine;

namespace ItemPack
{
    [Serializable]
    public class ItemPack : ScriptableObject, IDataItem, ILootRegistryItem
    {
        [SerializeField]
        List<LootItemData> _commonLoot;

        [SerializeField]
        List<LootItemData> _mysticLoot;

        [SerializeField]
        string _name;

        [SerializeField]
        List<LootItemData> _rareLoot;

        [SerializeField]
        List<LootItemData> _ultraRareLoot;

        [SerializeField]
        List<LootItemData> _uncommonLoot;

        [SerializeField]
        string _uniqueIdentifier;

        public List<LootItemData> CommonLoot
        {
            get { return _commonLoot ?? (_commonLoot = new List<LootItemData>()); }
        }

        public List<LootItemData> MysticLoot
        {
            get { return _mysticLoot ?? (_mysticLoot = new List<LootItemData>()); }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        public List<LootItemData> RareLoot
        {
            get { return _rareLoot ?? (_rareLoot = new List<LootItemData>()); }
        }

        public List<LootItemData> UltraRareLoot
        {
            get { return _ultraRareLoot ?? (_ultraRareLoot = new List<LootItemData>()); }
        }

        public List<LootItemData> UncommonLoot
        {
            get { return _uncommonLoot ?? (_uncommonLoot = new List<LootItemData>()); }
        }

        public string UniqueIdentifier
        {
            get { return _uniqueIdentifier; }
            set
            {
                _uniqueIdentifier = value;
            }
        }

        /// <summary>
        /// Items match by string equality of their unique identifiers, not by reference, and the
        /// search stops at the first tier with a hit. It reads the raw fields, so it depends on
        /// OnEnable having replaced any null list.
        /// </summary>
        public bool ContainsItem(ILoot loot)

        {
            return _commonLoot.Any(x => x.UniqueIdentifier == loot.UniqueIdentifier) ||
                   _uncommonLoot.Any(x => x.UniqueIdentifier == loot.UniqueIdentifier) ||
                   _rareLoot.Any(x => x.UniqueIdentifier == loot.UniqueIdentifier) ||
                   _ultraRareLoot.Any(x => x.UniqueIdentifier == loot.UniqueIdentifier) ||
                   _mysticLoot.Any(x => x.UniqueIdentifier == loot.UniqueIdentifier);
        }

        /// <summary>
        /// Unity calls this when the asset is created or loaded, so tier lists missing from
        /// serialized data become empty lists instead of null.
        /// </summary>
        void OnEnable()
        {
            if(_commonLoot == null)
            {
                _commonLoot = new List<LootItemData>();
            }
            if(_uncommonLoot == null)
            {
                _uncommonLoot = new List<LootItemData>();
            }
            if(_rareLoot == null)
            {
                _rareLoot = new List<LootItemData>();
            }
            if(_ultraRareLoot == null)
            {
                _ultraRareLoot = new List<LootItemData>();
            }
            if(_mysticLoot == null)
            {
                _mysticLoot = new List<LootItemData>();
            }
        }

        /// <summary>
        /// Each tier list is a new List built from the old one, so adding or removing items in the
        /// copy leaves this pack unchanged, while the item assets themselves are shared. The unique
        /// identifier is not copied, so the copy starts without one.
        /// </summary>
        public IDataItem Copy()
        {
            var copy = CreateInstance< ItemPack >();

            copy._name         = _name;
            copy._uncommonLoot = new List<LootItemData>( _uncommonLoot );
            copy._commonLoot   = new List<LootItemData>( _commonLoot );
            copy._rareLoot     = new List<LootItemData>( _rareLoot );
            copy._ultraRareLoot = new List<LootItemData>( _ultraRareLoot );
            copy._mysticLoot   = new List<LootItemData>( _mysticLoot );

            return copy;
        }
    }
}
