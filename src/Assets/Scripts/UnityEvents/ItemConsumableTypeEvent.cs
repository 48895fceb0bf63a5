/*
 * Lets an item type and consumable type pair be wired in the Inspector.
 */
using Loot;
using Loot.Consumables;
using UnityEngine.Events;

namespace UnityEvent
{
    [System.Serializable]
    public class ItemConsumableTypeEvent : UnityEvent<ItemType, ConsumableType>
    {
    }
}
