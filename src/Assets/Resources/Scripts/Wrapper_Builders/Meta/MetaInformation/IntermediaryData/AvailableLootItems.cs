using DataStorage.Inventory;
using ReusableScripts.Generic;
using System.Collections.ObjectModel;

namespace Meta.MetaInformation
{
    public class AvailableLootItems
    {
        private ReadOnlyCollection<InventoryItem> _inventoryItems = null;

        /// <summary>
        /// Create an new available loot item container.
        /// </summary>
        public AvailableLootItems()
        {
            TriggerCollectionUpdate();
        }

        /// <summary>
        /// The loot item information that is currently available.
        /// </summary>
        public ReadOnlyCollection<InventoryItem> InventoryItems
        {
            get
            {
                TriggerCollectionUpdate();
                return _inventoryItems;
            }
        }

        /// <summary>
        /// Refreshes the loot information from the player inventory.
        /// </summary>
        private void TriggerCollectionUpdate()
        {
            _inventoryItems = Singleton<PlayerInventory>.Instance.InventoryItems;
        }
    }
}
