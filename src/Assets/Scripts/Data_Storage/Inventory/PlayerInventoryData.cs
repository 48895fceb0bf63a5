/*
 * Serializable holder for a player's inventory that copies the items passed to its constructor
 * into a public list.
 */
using System;
using System.Collections.Generic;

namespace DataStorage.Inventory
{
    [Serializable]
    public class PlayerInventoryData
    {
        public List<InventoryItem> InventoryItems;

        public PlayerInventoryData( params InventoryItem[] itemIdentifiers )
        {
            InventoryItems = new List<InventoryItem>( itemIdentifiers );
        }
    }
}
