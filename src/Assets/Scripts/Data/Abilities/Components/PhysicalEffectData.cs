using System;
using SolroRel.Abilities.PhysicalEffects;

namespace CharacterData.AbilityComponent
{
    /// <summary>
    /// A physical effect, such as a push, that an ability has on its target.
    /// </summary>
    [Serializable]
    public class PhysicalEffectData
    {
        public PhysicalEffectID ID;
        public int Power = 1;
    }
}
