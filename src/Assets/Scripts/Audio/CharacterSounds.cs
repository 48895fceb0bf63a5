/*
 * A designer-made asset, created from the Unity Assets menu, that links eight character situations
 * to audio events. Each event is a private serialized field set in the Inspector and exposed
 * through a get-only property, so code that plays sounds can read the choice but not change it.
 * Any field left empty reads back as null.
 */
using UnityEngine;

namespace SolroRel.SFX
{
    /// <summary>
    /// Defines which sounds the character should produce depending on certain situations.
    /// </summary>

    [CreateAssetMenu(fileName = "New Character Sounds", menuName = "GARRALIA/Audio/Character Sounds")]
    public class CharacterSounds : ScriptableObject
    {
        /// <summary>
        /// Unity stores these values by field name, so renaming one of these fields drops the event
        /// already assigned on saved assets.
        /// </summary>
        [Header("Audio Events")]
        [SerializeField]
        private AudioEvent _attack;
        [SerializeField]        
        private AudioEvent _damageLow;
        [SerializeField]        
        private AudioEvent _damageHigh;
        [SerializeField]        
        private AudioEvent _death;
        [SerializeField]
        private AudioEvent _spawn;
        [SerializeField]
        private AudioEvent _scared;
        [SerializeField]
        private AudioEvent _bold;
        [SerializeField]
        private AudioEvent _dropped;

        /// <summary>
        /// Returns the stored event without checks, so callers must handle a null event when none
        /// was assigned.
        /// </summary>
        public AudioEvent Attack
        {
            get
            {
                return _attack;
            }
        }

        public AudioEvent DamageLow
        {
            get
            {
                return _damageLow;
            }
        }

        public AudioEvent DamageHigh
        {
            get
            {
                return _damageHigh;
            }
        }

        public AudioEvent Death
        {
            get
            {
                return _death;
            }
        }

        public AudioEvent Spawn
        {
            get
            {
                return _spawn;
            }
        }

        public AudioEvent Scared
        {
            get
            {
                return _scared;
            }
        }

        public AudioEvent Bold
        {
            get
            {
                return _bold;
            }
        }

        public AudioEvent Dropped
        {
            get
            {
                return _dropped;
            }
        }
    }
}
