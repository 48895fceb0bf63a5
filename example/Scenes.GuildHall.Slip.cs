using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The quest slip: the quest chosen, its heroes, the backpack, the difficulty and Ready.</summary>
        static void BuildQuestSlip(Transform panel)
        {
        }

        /// <summary>The heroes to choose for the quest.</summary>
        static void BuildHeroSelection(Transform panel)
        {
        }
    }
}
