/*
 * Supplies the game's starting inventory: a singleton loads a ScriptableObject asset from
 * Resources, and that asset exposes its serialized loot item list read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Loot;
using ReusableScripts.Generic;
using UnityEngine;

namespace DataStorage.Inventory
{
    public class StartingInventoryAccess : Singleton<StartingInventoryAccess>
    {
        private const string _fileName = "Game Starting";

        public StartingInventory StartingInventory
        {
            // Loads again on every access, from the Resources path "Starting Inventory/Game
            // Starting"; Resources.Load returns null when no such asset exists.
            get { return Resources.Load<StartingInventory>( string.Format( "Starting Inventory/{0}" , _fileName ) ); }
        }
    }

    [System.Serializable]
    public class StartingInventory : ScriptableObject
    {
        [SerializeField] private List<LootItemData> _inventoryItems;

        public ReadOnlyCollection<LootItemData> InventoryItems
        {
            get { return _inventoryItems.AsReadOnly(); }
        }

        private void OnEnable()
        {
            // Gives a newly created asset a list so that InventoryItems never calls AsReadOnly on
            // null.
            if ( _inventoryItems == null )
            {
                _inventoryItems = new List<LootItemData>();
            }
        }
    }
}
