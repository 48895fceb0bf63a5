using System;
using SolroRel.Abilities.StatusEffects;

namespace CharacterData.Effects
{
    /// <summary>
    /// A status effect that an ability or consumable applies: which, how strong and for how many rounds.
    /// </summary>
    [Serializable]
    public class StatusEffectData
    {
        public StatusEffectID ID;
        public int Power = 1;
        public int Duration = 1;

        public StatusEffectData()
        {
        }

        public StatusEffectData(StatusEffectData statusEffectData)
        {
            ID = statusEffectData.ID;
            Power = statusEffectData.Power;
            Duration = statusEffectData.Duration;
        }
    }
}
