using System;

namespace CharacterData.AreaEffect
{
    [Serializable]
    public class AreaEffectTileData
    {
    }
}
