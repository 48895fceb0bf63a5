/*
 * Declares a singleton registry for consumable items, with no members of its own.
 */
using UnityEngine;

using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;

using DataStorage.Inventory;
using SolroRel.Adventures;

namespace Loot.ConsumableItem
{
    public class ConsumableItemRegistry : Singleton<ConsumableItemRegistry>
    {

    }
}
