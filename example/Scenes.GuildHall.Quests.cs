using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The quest map: one location icon per place on the map.</summary>
        static void BuildQuestMap(Transform panel)
        {
        }

        /// <summary>The quest list of the location chosen.</summary>
        static void BuildQuestList(Transform panel)
        {
        }
    }
}
