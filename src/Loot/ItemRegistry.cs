/*
 * Abstract base for item registries. Each subclass names its asset folder, and the serialized list
 * of registry entries is exposed read-only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Loot.Armor;
using UnityEngine;

namespace Loot
{
    [Serializable]
    public abstract class ItemRegistry : ScriptableObject
    {
        protected abstract string _assetsFolderPath { get; }

        [SerializeField]
        protected List<RegistryItem> _registryItems;

        public ReadOnlyCollection<RegistryItem> RegistryItems
        {
            get
            {
                // Creates the list on first access if serialization left it null. The returned
                // wrapper reflects later changes to that list.
                return ( _registryItems == null
                        ? _registryItems = new List<RegistryItem>()
                        : _registryItems ).AsReadOnly();
            }
        }
    }
}
