using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The hero builder's view of the hero chosen: stats, dice faces, attack pattern and model.</summary>
        static void BuildHeroInformation(Transform panel)
        {
        }

        /// <summary>The hero's four gear slots.</summary>
        static void BuildEquipSlots(Transform panel)
        {
        }

        /// <summary>The low bar of hero tokens, to choose the hero shown in the builder.</summary>
        static void BuildHeroTokens(Transform panel)
        {
        }
    }
}
