using System;

namespace CharacterData.AbilityComponent
{
    [Serializable]
    public class SpawnEffectData
    {
    }
}
