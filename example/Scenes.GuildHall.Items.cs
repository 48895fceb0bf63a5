using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The inventory: the items, their filters and sorting.</summary>
        static void BuildInventoryWindow(Transform panel)
        {
        }

        /// <summary>The card of the item highlighted.</summary>
        static void BuildItemCard(Transform panel)
        {
        }

        /// <summary>The item bar: the backpack and its consumables.</summary>
        static void BuildBackpack(Transform panel)
        {
        }
    }
}
