using SolroRel.SFX;
using UnityEngine;

namespace SolroRel.AI
{
    /// <summary>
    /// Sits on a unit's graphics and plays the character's sounds; a unit spawned during an encounter
    /// is flagged to play its spawn sound as it enters the board.
    /// </summary>
    public class CharacterSoundScript : MonoBehaviour
    {
        [SerializeField]
        private CharacterSounds _characterSounds;

        private bool _playOnSpawnSound;

        public void SetPlayOnSpawnSoundFlag(bool playOnSpawnSound)
        {
            _playOnSpawnSound = playOnSpawnSound;
        }

        private void Start()
        {
            if (_playOnSpawnSound && _characterSounds != null && AudioController.Instance != null)
            {
                AudioController.Instance.PlayAudioEvent(_characterSounds.Spawn);
            }
        }
    }
}
