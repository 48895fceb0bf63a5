using System;
using SolroRel.Abilities.TileEffects;

namespace CharacterData.AbilityComponent
{
    /// <summary>
    /// A tile effect that an ability leaves on the squares it hits.
    /// </summary>
    [Serializable]
    public class TileEffectData
    {
        public TileEffectID ID;
        public int Power = 1;
        public int Duration = 1;
    }
}
