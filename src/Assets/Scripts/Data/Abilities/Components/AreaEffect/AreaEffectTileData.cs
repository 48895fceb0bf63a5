using System;
using UnityEngine;

namespace CharacterData.AreaEffect
{
    /// <summary>
    /// A square of an authored area of effect, relative to the target, and the damage modifier there.
    /// </summary>
    [Serializable]
    public class AreaEffectTileData
    {
        public Vector2 LocalTileLocation;
        public int DamageModifier;
    }
}
