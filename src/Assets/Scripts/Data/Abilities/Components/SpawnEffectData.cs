using System;
using CharacterData.Enemy;

namespace CharacterData.AbilityComponent
{
    /// <summary>
    /// The enemy that an ability spawns on the squares it targets.
    /// </summary>
    [Serializable]
    public class SpawnEffectData
    {
        public EnemySummaryData Enemy;
    }
}
