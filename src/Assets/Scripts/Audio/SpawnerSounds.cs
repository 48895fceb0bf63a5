/*
 * A designer-made asset that links a spawner's damage, death and power gain to audio events,
 * exposed read-only. SpawnerSoundScript skips playback for any event left empty.
 */
using UnityEngine;

namespace SolroRel.SFX
{
    /// <summary>
    /// Defines which sounds the spawner should produce depending on certain situations.
    /// </summary>

    [CreateAssetMenu(fileName = "New Spawner Sounds", menuName = "GARRALIA/Audio/Spawner Sounds")]
    public class SpawnerSounds : ScriptableObject
    {
        /// <summary>
        /// Renaming these serialized fields drops the values already set on saved assets.
        /// </summary>
        [SerializeField]
        [Header("Audio Events")]
        private AudioEvent _damage;
        [SerializeField]
        private AudioEvent _death;
        [SerializeField]
        private AudioEvent _gainPower;

        public AudioEvent Damage
        {
            get
            {
                return _damage;
            }
        }

        public AudioEvent Death
        {
            get
            {
                return _death;
            }
        }

        public AudioEvent GainPower
        {
            get
            {
                return _gainPower;
            }
        }
    }
}
