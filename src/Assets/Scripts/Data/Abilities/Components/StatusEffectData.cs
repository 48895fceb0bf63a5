using System;

namespace CharacterData.Effects
{
    [Serializable]
    public class StatusEffectData
    {
        public StatusEffectData()
        {
        }

        public StatusEffectData(StatusEffectData statusEffectData)
        {
        }
    }
}
