/*
 * A get/set holder that attaches a LootItemData to a GameObject for other components to read.
 */
using Loot;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Inventory
{
    public class InventoryItemDataTransport : MonoBehaviour
    {
        private LootItemData _lootItemData;

        public LootItemData LootItemData
        {
            get { return _lootItemData; }
            set { _lootItemData = value; }
        }
    }
}
