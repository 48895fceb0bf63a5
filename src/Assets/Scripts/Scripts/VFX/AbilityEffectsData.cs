using UnityEngine;

namespace SolroRel.VFX
{
    /// <summary>
    /// The visual and sound effects of an ability component.
    /// </summary>
    public class AbilityEffectsData : ScriptableObject
    {
    }
}
